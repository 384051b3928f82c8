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
    /// (cos φ, tg φ or φ, chosen in cPC_CS). The outputs and alarms panels read it.
    /// </summary>
    public class Novar2500ConfigPanelPFCcontrol : XtraUserControl
    {
        public enum eCos { cos, tg, fi }

        public NovPCType cCType;
        public bool FastE = false;
        public SmpInstallConfig cInst = null;
        public Novar2500ConfigPanelAlarm PFCalarm;
        public Novar2500ConfigPanelOutputs PFCoutput;
        public ComboBoxEdit cPC_CS;

        public Novar2500ConfigPanelPFCcontrol()
        {
            InitializeComponent();
        }

        /// <summary>The power-factor form chosen in cPC_CS.</summary>
        public eCos ec
        {
            get { return cPC_CS.SelectedIndex < 0 ? eCos.cos : (eCos)cPC_CS.SelectedIndex; }
        }

        public void SetToGUI()
        {
            if (cPC_CS.SelectedIndex < 0)
                cPC_CS.SelectedIndex = 0;
        }

        public void SetFromGUI()
        {
        }

        void InitializeComponent()
        {
            LabelControl l = new LabelControl();
            cPC_CS = new ComboBoxEdit();
            SuspendLayout();
            l.Location = new Point(6, 9);
            l.Text = "Power factor as";
            cPC_CS.Location = new Point(110, 6);
            cPC_CS.Size = new Size(120, 20);
            cPC_CS.Properties.Items.AddRange(new object[] { "cos φ", "tg φ", "φ" });
            cPC_CS.SelectedIndexChanged += (s, e) => { if (PFCalarm != null) PFCalarm.SetToGUI(); };
            Controls.Add(l);
            Controls.Add(cPC_CS);
            Name = "Novar2500ConfigPanelPFCcontrol";
            Size = new Size(440, 200);
            ResumeLayout(false);
        }
    }
}
