using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Structures.Novar;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// One output (step) of the power-factor controller: its number, its reactive power (CLVal row 0,
    /// in var) and whether it is a fixed step (bit of FixedSteps).
    /// </summary>
    public class Novar2500StepItem : XtraUserControl
    {
        public LabelControl lNumber;
        SpinEdit seQ;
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
                seQ.Properties.ReadOnly = value;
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
            seQ.Value = (decimal)c.CLVal[0, index];
            cFixed.Checked = (c.FixedSteps & (1u << index)) != 0;
        }

        /// <summary>Writes the step back into the structure it was shown from.</summary>
        public void GetValue()
        {
            if (c == null || readOnly)
                return;
            c.CLVal[0, index] = (float)seQ.Value;
            if (cFixed.Checked)
                c.FixedSteps |= 1u << index;
            else
                c.FixedSteps &= ~(1u << index);
        }

        void InitializeComponent()
        {
            lNumber = new LabelControl();
            seQ = new SpinEdit();
            cFixed = new CheckEdit();
            SuspendLayout();
            lNumber.Location = new Point(3, 6);
            lNumber.Size = new Size(40, 13);
            seQ.Location = new Point(46, 3);
            seQ.Size = new Size(90, 20);
            seQ.Properties.MinValue = -100000000;
            seQ.Properties.MaxValue = 100000000;
            cFixed.Location = new Point(140, 3);
            cFixed.Size = new Size(60, 20);
            cFixed.Properties.Caption = "Fixed";
            Controls.Add(lNumber);
            Controls.Add(seQ);
            Controls.Add(cFixed);
            Name = "Novar2500StepItem";
            Size = new Size(205, 26);
            ResumeLayout(false);
        }
    }
}
