/*
 * Edits the power-factor regulation settings of the NovPCType in cCType: SetToGUI copies its
 * fields into spin editors built row by row in InitializeComponent, and SetFromGUI writes them
 * back. The two required power factors are stored as angles in radians but shown as cos φ, tg φ or
 * φ, as chosen in the combo. reqPF caches both angles and shown records the form the editors
 * display, so changing the form or saving an unedited value keeps the exact angle. SetToGUI should
 * run before SetFromGUI so that reqPF and shown match what the editors hold.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Structures.Novar;
using QUADETOR.Structures.SMP;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Control of the power-factor controller: in which form the power factor is entered and shown
    /// (cos φ, tg φ or φ, chosen in cPC_CS; the outputs and alarms panels read it), and the
    /// regulation settings of cCType no other tab holds, one editor each.
    /// </summary>
    public class Novar2500ConfigPanelPFCcontrol : XtraUserControl
    {
        /// <summary>
        /// ec casts the combo's SelectedIndex to this enum, so the member order must match the
        /// items "cos φ", "tg φ", "φ".
        /// </summary>
        public enum eCos { cos, tg, fi }

        public NovPCType cCType;
        public bool FastE = false;
        public SmpInstallConfig cInst = null;
        public Novar2500ConfigPanelAlarm PFCalarm;
        public Novar2500ConfigPanelOutputs PFCoutput;
        public ComboBoxEdit cPC_CS;
        SpinEdit seRegMode, seAvgRegTime, seDischargeTime1, seDischargeTime2, seChokePFMargin;
        SpinEdit seRP1Mode, seRP1ReqPF, seRP1SwitchDelay1, seRP1SwitchDelay2, seRP1ReqCosBandWidth;
        SpinEdit seRP2Mode, seRP2ReqPF, seRP2SwitchDelay1, seRP2SwitchDelay2, seRP2ReqCosBandWidth;
        /// <summary>
        /// The form in which seRP1ReqPF and seRP2ReqPF currently display their values. It is
        /// updated only after both editors have been refilled.
        /// </summary>
        eCos shown = eCos.cos;
        /// <summary>
        /// Exact angles in rad for RP1 (0) and RP2 (1), kept so that rounding to the shown form
        /// does not drift an unedited value.
        /// </summary>
        float[] reqPF = new float[2];
        /// <summary>
        /// Row 0 holds the form combo, so editor rows start at 1.
        /// </summary>
        int row = 1;

        public Novar2500ConfigPanelPFCcontrol()
        {
            InitializeComponent();
        }

        /// <summary>The power-factor form chosen in cPC_CS.</summary>
        public eCos ec
        {
            get { return cPC_CS.SelectedIndex < 0 ? eCos.cos : (eCos)cPC_CS.SelectedIndex; }
        }

        /// <summary>
        /// ReqPF, an angle in rad (as the alarms' PF limits are angles, in 1/300 rad), in the form f,
        /// rounded as Novar2500AlarmItem.GetPFvalue does: 0.3176 rad is cos 0.95, tg 0.33 or φ 18.2.
        /// </summary>
        static double PFToForm(float rad, eCos f)
        {
            switch (f)
            {
                case eCos.cos:
                    // The sign follows the angle: -0.3176 rad shows as -0.95, because cos alone
                    // would give +0.95 for both signs.
                    if (rad >= 0)
                        return Math.Round(Math.Cos(rad), 2);
                    else
                        return -Math.Round(Math.Cos(-rad), 2);
                case eCos.tg:
                    return Math.Round(Math.Tan(rad), 2);
                case eCos.fi:
                    return Math.Round(rad / Math.PI * 180, 1);
            }
            return 0;
        }

        /// <summary>The inverse of PFToForm, as Novar2500AlarmItem.SetPFvalue: a negative cos gives a negative angle.</summary>
        static float PFFromForm(decimal v2, eCos f)
        {
            // The value is rounded to 2 decimals in every form, so a φ of 18.25 stays 18.25.
            double v = Math.Round((double)v2, 2);
            switch (f)
            {
                case eCos.cos:
                    if (v >= 0)
                        return (float)Math.Acos(v);
                    else
                        return (float)-Math.Acos(-v);
                case eCos.tg:
                    return (float)Math.Atan(v);
                case eCos.fi:
                    return (float)(v * Math.PI / 180);
            }
            return 0;
        }

        /// <summary>
        /// ReqPF of RP1 (i 0) or RP2 (i 1), in rad: the one shown while se still shows it in the form
        /// it was shown in, else se's value read in that form; so showing another form changes nothing.
        /// </summary>
        float ReqPF(SpinEdit se, int i)
        {
            // Example: 0.3176 shows as cos 0.95, and acos 0.95 is 0.31756. An untouched editor
            // therefore returns the cached 0.3176 rather than 0.31756.
            if ((double)se.Value != PFToForm(reqPF[i], shown))
                reqPF[i] = PFFromForm(se.Value, shown);
            return reqPF[i];
        }

        public void SetToGUI()
        {
            // With no form chosen, the first form (cos φ) is used.
            if (cPC_CS.SelectedIndex < 0)
                cPC_CS.SelectedIndex = 0;
            // With no structure, the editors keep what they showed before.
            if (cCType == null)
                return;
            GuiHelper.setNumValueTT(seRegMode, cCType.RegMode);
            GuiHelper.setNumValueTT(seAvgRegTime, cCType.AvgRegTime);
            GuiHelper.setNumValueTT(seRP1Mode, cCType.RP1.Mode);
            reqPF[0] = cCType.RP1.ReqPF;
            // This is filled in the current form ec, and shown is set to match only at the end.
            GuiHelper.setNumValueTT(seRP1ReqPF, PFToForm(reqPF[0], ec));
            GuiHelper.setNumValueTT(seRP1SwitchDelay1, cCType.RP1.SwitchDelay1);
            GuiHelper.setNumValueTT(seRP1SwitchDelay2, cCType.RP1.SwitchDelay2);
            GuiHelper.setNumValueTT(seRP1ReqCosBandWidth, cCType.RP1.ReqCosBandWidth);
            GuiHelper.setNumValueTT(seRP2Mode, cCType.RP2.Mode);
            reqPF[1] = cCType.RP2.ReqPF;
            GuiHelper.setNumValueTT(seRP2ReqPF, PFToForm(reqPF[1], ec));
            GuiHelper.setNumValueTT(seRP2SwitchDelay1, cCType.RP2.SwitchDelay1);
            GuiHelper.setNumValueTT(seRP2SwitchDelay2, cCType.RP2.SwitchDelay2);
            GuiHelper.setNumValueTT(seRP2ReqCosBandWidth, cCType.RP2.ReqCosBandWidth);
            GuiHelper.setNumValueTT(seDischargeTime1, cCType.DischargeTime1);
            GuiHelper.setNumValueTT(seDischargeTime2, cCType.DischargeTime2);
            GuiHelper.setNumValueTT(seChokePFMargin, cCType.ChokePFMargin);
            shown = ec;
        }

        public void SetFromGUI()
        {
            if (cCType == null)
                return;
            // The casts cannot overflow, because AddRow bounds each integer editor to the range of
            // its field type.
            cCType.RegMode = (UInt32)seRegMode.Value;
            cCType.AvgRegTime = (Byte)seAvgRegTime.Value;
            cCType.RP1.Mode = (Byte)seRP1Mode.Value;
            // This goes through ReqPF, so the stored angle changes only if the user edited the
            // shown number.
            cCType.RP1.ReqPF = ReqPF(seRP1ReqPF, 0);
            cCType.RP1.SwitchDelay1 = (UInt16)seRP1SwitchDelay1.Value;
            cCType.RP1.SwitchDelay2 = (UInt16)seRP1SwitchDelay2.Value;
            cCType.RP1.ReqCosBandWidth = (float)seRP1ReqCosBandWidth.Value;
            cCType.RP2.Mode = (Byte)seRP2Mode.Value;
            cCType.RP2.ReqPF = ReqPF(seRP2ReqPF, 1);
            cCType.RP2.SwitchDelay1 = (UInt16)seRP2SwitchDelay1.Value;
            cCType.RP2.SwitchDelay2 = (UInt16)seRP2SwitchDelay2.Value;
            cCType.RP2.ReqCosBandWidth = (float)seRP2ReqCosBandWidth.Value;
            cCType.DischargeTime1 = (UInt16)seDischargeTime1.Value;
            cCType.DischargeTime2 = (UInt16)seDischargeTime2.Value;
            cCType.ChokePFMargin = (float)seChokePFMargin.Value;
        }

        /// <summary>One labelled editor on the next row; min = max = 0 leaves it unbounded.</summary>
        SpinEdit AddRow(string text, decimal min, decimal max, bool isFloat)
        {
            LabelControl l = new LabelControl();
            SpinEdit se = new SpinEdit();
            // Rows are 26 px apart, and the label sits 3 px lower than its editor so the text
            // lines up. Row 1 puts the label at 35 and the editor at 32.
            l.Location = new Point(6, 9 + 26 * row);
            l.Text = text;
            se.Location = new Point(150, 6 + 26 * row++);
            se.Size = new Size(120, 20);
            se.Properties.MinValue = min;
            se.Properties.MaxValue = max;
            se.Properties.IsFloatValue = isFloat;
            Controls.Add(l);
            Controls.Add(se);
            return se;
        }

        /// <summary>
        /// The combo is placed at row 0. The 15 editor rows end at 416 px, inside the 440 px
        /// height.
        /// </summary>
        void InitializeComponent()
        {
            LabelControl l = new LabelControl();
            cPC_CS = new ComboBoxEdit();
            SuspendLayout();
            l.Location = new Point(6, 9);
            l.Text = "Power factor as";
            cPC_CS.Location = new Point(150, 6);
            cPC_CS.Size = new Size(120, 20);
            cPC_CS.Properties.Items.AddRange(new object[] { "cos φ", "tg φ", "φ" });
            cPC_CS.SelectedIndexChanged += (s, e) =>
            {
                // The ReqPF editors go from the form they showed to the one chosen.
                GuiHelper.setNumValueTT(seRP1ReqPF, PFToForm(ReqPF(seRP1ReqPF, 0), ec));
                GuiHelper.setNumValueTT(seRP2ReqPF, PFToForm(ReqPF(seRP2ReqPF, 1), ec));
                shown = ec;
                if (PFCalarm != null) PFCalarm.SetToGUI();
            };
            Controls.Add(l);
            Controls.Add(cPC_CS);
            seRegMode = AddRow("RegMode", 0, UInt32.MaxValue, false);
            seAvgRegTime = AddRow("AvgRegTime", 0, Byte.MaxValue, false);
            seRP1Mode = AddRow("RP1 Mode", 0, Byte.MaxValue, false);
            seRP1ReqPF = AddRow("RP1 ReqPF", 0, 0, true);
            seRP1SwitchDelay1 = AddRow("RP1 SwitchDelay1", 0, UInt16.MaxValue, false);
            seRP1SwitchDelay2 = AddRow("RP1 SwitchDelay2", 0, UInt16.MaxValue, false);
            seRP1ReqCosBandWidth = AddRow("RP1 ReqCosBandWidth", 0, 0, true);
            seRP2Mode = AddRow("RP2 Mode", 0, Byte.MaxValue, false);
            seRP2ReqPF = AddRow("RP2 ReqPF", 0, 0, true);
            seRP2SwitchDelay1 = AddRow("RP2 SwitchDelay1", 0, UInt16.MaxValue, false);
            seRP2SwitchDelay2 = AddRow("RP2 SwitchDelay2", 0, UInt16.MaxValue, false);
            seRP2ReqCosBandWidth = AddRow("RP2 ReqCosBandWidth", 0, 0, true);
            seDischargeTime1 = AddRow("DischargeTime1", 0, UInt16.MaxValue, false);
            seDischargeTime2 = AddRow("DischargeTime2", 0, UInt16.MaxValue, false);
            seChokePFMargin = AddRow("ChokePFMargin", 0, 0, true);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "Novar2500ConfigPanelPFCcontrol";
            Size = new Size(440, 440);
            ResumeLayout(false);
        }
    }
}
