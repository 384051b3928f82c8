using System;
using System.Drawing;
using DevExpress.XtraEditors;
using QUADETOR.Structures;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Which voltage and current channels the UDP sampler sends: the Sampler group's "U" and "I"
    /// values, one bit per channel (7 = channels 1 to 3).
    /// </summary>
    public class SamplerControl : XtraUserControl
    {
        /// <summary>
        /// Index i is channel i+1 and bit i of its mask.
        /// </summary>
        readonly CheckEdit[] cU = new CheckEdit[4];
        readonly CheckEdit[] cI = new CheckEdit[4];

        public SamplerControl()
        {
            SuspendLayout();
            for (int i = 0; i < 4; i++)
            {
                cU[i] = new CheckEdit();
                cU[i].Properties.Caption = "U" + (i + 1);
                cU[i].Location = new Point(3 + i * 60, 3);
                cU[i].Width = 55;
                Controls.Add(cU[i]);
                cI[i] = new CheckEdit();
                cI[i].Properties.Caption = "I" + (i + 1);
                cI[i].Location = new Point(3 + i * 60, 28);
                cI[i].Width = 55;
                Controls.Add(cI[i]);
            }
            Name = "SamplerControl";
            Size = new Size(250, 55);
            ResumeLayout(false);
        }

        public void SetToGUI(UniversalConfigs uni)
        {
            int ic = uni.GetConfIC("Sampler");
            // A negative index means there is no Sampler group: the control is disabled and its
            // boxes keep their state.
            Enabled = ic >= 0;
            if (ic < 0)
                return;
            ushort u = uni.GetValue<ushort>(ic, "U", 0);
            ushort c = uni.GetValue<ushort>(ic, "I", 0);
            for (int i = 0; i < 4; i++)
            {
                // E.g. U = 5 checks U1 and U3; bits above 3 are not shown.
                cU[i].Checked = (u & (1 << i)) != 0;
                cI[i].Checked = (c & (1 << i)) != 0;
            }
        }

        public void SetFromGUI(UniversalConfigs uni)
        {
            int ic = uni.GetConfIC("Sampler");
            if (ic < 0)
                return;
            // The masks are rebuilt from the boxes alone, e.g. I1 and I2 checked gives 3, so any
            // higher bits are written back as 0.
            int u = 0, c = 0;
            for (int i = 0; i < 4; i++)
            {
                if (cU[i].Checked)
                    u |= 1 << i;
                if (cI[i].Checked)
                    c |= 1 << i;
            }
            uni.SetValue<ushort>(ic, "U", u);
            uni.SetValue<ushort>(ic, "I", c);
        }
    }
}
