/*
 * Shows and edits the GSC settings of a NovPCType for two tariffs, each with a mode combo box and
 * a setpoint panel. SetToGUI copies the fields of cCType into the controls, and SetFromGUI writes
 * the controls back into the same object. The setpoint array holds tariff 1 at indices 0–7 and
 * tariff 2 at 8–15, with X breakpoints at even indices and Y values at odd ones. cCType must be
 * assigned before either method is called.
 */
using DevExpress.XtraEditors;
using QUADETOR.Lib;
using System.Windows.Forms;

namespace QUADETOR.GUILib
{
    public partial class Novar2500GSC : UserControl
    {
        /// <summary>
        /// The settings object both methods read and write; SetToGUI returns at once while it is
        /// null.
        /// </summary>
        public QUADETOR.Structures.Novar.NovPCType cCType;
        /// <summary>
        /// True only while SetToGUI is writing values into the controls.
        /// </summary>
        bool GUIchange;

        public Novar2500GSC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// If max is below min, the range collapses to min, so (5, 2) gives 5..5.
        /// </summary>
        private void SetSpinRange(SpinEdit   p, decimal min, decimal max)
        {
            if (max < min)
                max = min;
            p.Properties.MinValue = min;
            p.Properties.MaxValue = max;

        }

        public void SetToGUI()
        {
            try
            {
                if (cCType == null)
                    return;
                // The flags are raised on this control and on both panels before any value is
                // written, and they are cleared after the try block even when an exception is
                // swallowed.
                GUIchange = true;
                novar2500GSCSetpoint1.GUIchange = true;
                novar2500GSCSetpoint2.GUIchange = true;
                Enabled = cCType.GSC_presented;
                // The low nibble of GSupportType is the mode index, so 0x23 selects index 3,
                // "cos(P)".
                cMode1.SelectedIndex = cCType.GSC_GSupportType[0] & 0x0f;
                cMode2.SelectedIndex = cCType.GSC_GSupportType[1] & 0x0f;

                // Every spin range is reset to 0..0 before any value is loaded.
                SetSpinRange(novar2500GSCSetpoint1.tX1, 0, 0);
                SetSpinRange(novar2500GSCSetpoint1.tX2, 0, 0);
                SetSpinRange(novar2500GSCSetpoint1.tX3, 0, 0);
                SetSpinRange(novar2500GSCSetpoint1.tX4, 0, 0);
                SetSpinRange(novar2500GSCSetpoint1.tY1, 0, 0);
                SetSpinRange(novar2500GSCSetpoint1.tY4, 0, 0);
                SetSpinRange(novar2500GSCSetpoint1.tTV, 0, 0);

                SetSpinRange(novar2500GSCSetpoint2.tX1, 0, 0);
                SetSpinRange(novar2500GSCSetpoint2.tX2, 0, 0);
                SetSpinRange(novar2500GSCSetpoint2.tX3, 0, 0);
                SetSpinRange(novar2500GSCSetpoint2.tX4, 0, 0);
                SetSpinRange(novar2500GSCSetpoint2.tY1, 0, 0);
                SetSpinRange(novar2500GSCSetpoint2.tY4, 0, 0);
                SetSpinRange(novar2500GSCSetpoint2.tTV, 0, 0);

                // Even indices 0, 2, 4 and 6 feed X1 to X4, index 1 feeds Y1 and index 7 feeds Y4;
                // indices 3 and 5 have no field.
                GuiHelper.setNumValueTT(novar2500GSCSetpoint1.tX1, cCType.GSC_Setpoint[0]);
                GuiHelper.setNumValueTT(novar2500GSCSetpoint1.tX2, cCType.GSC_Setpoint[2]);
                GuiHelper.setNumValueTT(novar2500GSCSetpoint1.tX3, cCType.GSC_Setpoint[4]);
                GuiHelper.setNumValueTT(novar2500GSCSetpoint1.tX4, cCType.GSC_Setpoint[6]);
                GuiHelper.setNumValueTT(novar2500GSCSetpoint1.tY1, cCType.GSC_Setpoint[1]);
                GuiHelper.setNumValueTT(novar2500GSCSetpoint1.tY4, cCType.GSC_Setpoint[7]);
                GuiHelper.setNumValueTT(novar2500GSCSetpoint1.tTV, cCType.GSC_TargetVoltage[0]);

                GuiHelper.setNumValueTT(novar2500GSCSetpoint2.tX1, cCType.GSC_Setpoint[8]);
                GuiHelper.setNumValueTT(novar2500GSCSetpoint2.tX2, cCType.GSC_Setpoint[10]);
                GuiHelper.setNumValueTT(novar2500GSCSetpoint2.tX3, cCType.GSC_Setpoint[12]);
                GuiHelper.setNumValueTT(novar2500GSCSetpoint2.tX4, cCType.GSC_Setpoint[14]);
                GuiHelper.setNumValueTT(novar2500GSCSetpoint2.tY1, cCType.GSC_Setpoint[9]);
                GuiHelper.setNumValueTT(novar2500GSCSetpoint2.tY4, cCType.GSC_Setpoint[15]);
                GuiHelper.setNumValueTT(novar2500GSCSetpoint2.tTV, cCType.GSC_TargetVoltage[1]);

                // Runs only after both tariffs are fully loaded.
                novar2500GSCSetpoint1.LimitBreakpointsAndRedraw();
                novar2500GSCSetpoint2.LimitBreakpointsAndRedraw();

            }
            catch
            {
            }
            // Reached both after success and after a swallowed exception.
            novar2500GSCSetpoint1.GUIchange = false;
            novar2500GSCSetpoint2.GUIchange = false;
            GUIchange = false;

        }
        /// <summary>
        /// There is no null check here, and a swallowed exception leaves any fields written before
        /// it in place.
        /// </summary>
        public void SetFromGUI()
        {
            try
            {
                // Clears only the low nibble and keeps the high nibble, so 0xA2 with index 4
                // becomes 0xA0 | 0x04 = 0xA4.
                cCType.GSC_GSupportType[0] &= 0xF0;
                cCType.GSC_GSupportType[1] &= 0xF0;
                cCType.GSC_GSupportType[0] |= (byte)(cMode1.SelectedIndex & 0x0F);
                cCType.GSC_GSupportType[1] |= (byte)(cMode2.SelectedIndex & 0x0F);

                // Each value is parsed from the editor's Text with Zapamatuj.ToFloat.
                cCType.GSC_Setpoint[0] = Zapamatuj.ToFloat(novar2500GSCSetpoint1.tX1.Text);
                cCType.GSC_Setpoint[2] = Zapamatuj.ToFloat(novar2500GSCSetpoint1.tX2.Text);
                cCType.GSC_Setpoint[4] = Zapamatuj.ToFloat(novar2500GSCSetpoint1.tX3.Text);
                cCType.GSC_Setpoint[6] = Zapamatuj.ToFloat(novar2500GSCSetpoint1.tX4.Text);
                cCType.GSC_Setpoint[1] = Zapamatuj.ToFloat(novar2500GSCSetpoint1.tY1.Text);
                // Y2 and Y3 have no editor, so they are always stored as 0.
                cCType.GSC_Setpoint[3] = 0;
                cCType.GSC_Setpoint[5] = 0;
                cCType.GSC_Setpoint[7] = Zapamatuj.ToFloat(novar2500GSCSetpoint1.tY4.Text);
                cCType.GSC_TargetVoltage[0] = Zapamatuj.ToFloat(novar2500GSCSetpoint1.tTV.Text);


                // Tariff 2 uses the same layout shifted by 8.
                cCType.GSC_Setpoint[8] = Zapamatuj.ToFloat(novar2500GSCSetpoint2.tX1.Text);
                cCType.GSC_Setpoint[10] = Zapamatuj.ToFloat(novar2500GSCSetpoint2.tX2.Text);
                cCType.GSC_Setpoint[12] = Zapamatuj.ToFloat(novar2500GSCSetpoint2.tX3.Text);
                cCType.GSC_Setpoint[14] = Zapamatuj.ToFloat(novar2500GSCSetpoint2.tX4.Text);
                cCType.GSC_Setpoint[9] = Zapamatuj.ToFloat(novar2500GSCSetpoint2.tY1.Text);
                cCType.GSC_Setpoint[11] = 0;
                cCType.GSC_Setpoint[13] = 0;
                cCType.GSC_Setpoint[15] = Zapamatuj.ToFloat(novar2500GSCSetpoint2.tY4.Text);
                cCType.GSC_TargetVoltage[1] = Zapamatuj.ToFloat(novar2500GSCSetpoint2.tTV.Text);
            }
            catch
            {
            }
        }
    }
}
