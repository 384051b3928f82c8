using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Structures.Novar;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// One output (step) of the power-factor controller: its number, its type and power (the six
    /// CLVal bands, Q1..Q3 and P1..P3 in var, in a Novar2500ConfigPowerItem) and whether it is a
    /// fixed step (bit of FixedSteps).
    /// </summary>
    public class Novar2500StepItem : XtraUserControl
    {
        public LabelControl lNumber;
        Novar2500ConfigPowerItem power;
        float[] shown;
        CheckEdit cFixed;
        int index;
        NovPCType c;
        bool readOnly;

        public Novar2500StepItem()
        {
            InitializeComponent();
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                GuiHelper.setControlsReadOnly(power.Controls, value, 1);
                cFixed.Properties.ReadOnly = value;
            }
        }

        /// <summary>Shows step index of c; steps past NOVAR_Outputs are hidden.</summary>
        public void SetValue(int index, NovPCType c, float TU, float TI, int NOVAR_Outputs, QUADETOR.Lib.DeviceManager devM)
        {
            this.index = index;
            this.c = c;
            Visible = index < NOVAR_Outputs;
            if (c == null)
                return;
            power.TU = TU;
            power.TI = TI;
            power.SetValue(new[] { c.CLVal[0, index], c.CLVal[1, index], c.CLVal[2, index], c.CLVal[3, index], c.CLVal[4, index], c.CLVal[5, index] }, c, null);
            shown = power.GetValue(c);
            cFixed.Checked = (c.FixedSteps & (1u << index)) != 0;
        }

        /// <summary>Writes the step back into the structure it was shown from.</summary>
        public void GetValue()
        {
            if (c == null || readOnly)
                return;
            float[] val = power.GetValue(c);
            // An unedited step keeps its bands, which its type and kvar give back only approximately.
            if (!val.SequenceEqual(shown))
                for (int b = 0; b < 6; b++)
                    c.CLVal[b, index] = val[b];
            if (cFixed.Checked)
                c.FixedSteps |= 1u << index;
            else
                c.FixedSteps &= ~(1u << index);
        }

        void InitializeComponent()
        {
            lNumber = new LabelControl();
            power = new Novar2500ConfigPowerItem();
            cFixed = new CheckEdit();
            SuspendLayout();
            lNumber.Location = new Point(3, 6);
            lNumber.Size = new Size(40, 13);
            power.Location = new Point(46, 0);
            // Beside the power item as it is sized (it scales with its font, 92 px at 6x13 gives 142).
            cFixed.Location = new Point(power.Right + 4, 3);
            cFixed.Size = new Size(60, 20);
            cFixed.Properties.Caption = "Fixed";
            Controls.Add(lNumber);
            Controls.Add(power);
            Controls.Add(cFixed);
            Name = "Novar2500StepItem";
            Size = new Size(cFixed.Right + 3, 46);
            ResumeLayout(false);
        }
    }
}
