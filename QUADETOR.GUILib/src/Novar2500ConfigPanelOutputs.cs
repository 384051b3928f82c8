/*
 * Holds eighteen Novar2500StepItem rows, o1 to o18, in a scrolling column. SetToGUI fills row i
 * from cCType, labels it K(i+1) and hides rows past NOVAR_Outputs. SetFromGUI has every row store
 * its values, and Alarms counts the set bits of cCType.AlarmCQ.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Structures.Novar;
using QUADETOR.Structures.SMP;

namespace QUADETOR.GUILib
{
    /// <summary>The controller's 18 outputs (steps) o1..o18, one Novar2500StepItem each.</summary>
    public class Novar2500ConfigPanelOutputs : XtraUserControl
    {
        public int NOVAR_Outputs = 18;
        public QUADETOR.Lib.DeviceManager devM = null;
        public float TU = 1, TI = 1;
        public NovPCType cCType;
        public bool FastE = false;
        public SmpInstallConfig cInst = null;
        public Novar2500ConfigPanelPFCcontrol PFCbasic;
        public Novar2500StepItem o1, o2, o3, o4, o5, o6, o7, o8, o9, o10, o11, o12, o13, o14, o15, o16, o17, o18;

        public Novar2500ConfigPanelOutputs()
        {
            InitializeComponent();
        }

        Novar2500StepItem[] Items
        {
            // Builds a fresh array in output order on each call; that order gives each row its
            // index. InitializeComponent must create all eighteen rows before it calls this.
            get { return new[] { o1, o2, o3, o4, o5, o6, o7, o8, o9, o10, o11, o12, o13, o14, o15, o16, o17, o18 }; }
        }

        /// <summary>Outputs switched as alarm relays (bits of AlarmCQ).</summary>
        public int Alarms
        {
            get
            {
                int n = 0;
                // Counts over all 32 bits; e.g. AlarmCQ = 5 has bits 0 and 2 set, giving 2. With
                // no cCType the count is 0.
                if (cCType != null)
                    for (int i = 0; i < 32; i++)
                        if ((cCType.AlarmCQ & (1u << i)) != 0)
                            n++;
                return n;
            }
        }

        public void SetToGUI()
        {
            Novar2500StepItem[] items = Items;
            for (int i = 0; i < items.Length; i++)
            {
                bool shown = GuiHelper.GetVisibleState(items[i]);
                items[i].SetValue(i, cCType, TU, TI, NOVAR_Outputs, devM);
                // Only rows below NOVAR_Outputs can show; with NOVAR_Outputs = 12, K13 to K18 are
                // hidden whatever their earlier state.
                items[i].Visible = shown && i < NOVAR_Outputs;
                items[i].lNumber.Text = "K" + (i + 1);
            }
        }

        public void SetFromGUI()
        {
            foreach (Novar2500StepItem o in Items)
                o.GetValue();
        }

        void InitializeComponent()
        {
            FlowLayoutPanel flow = new FlowLayoutPanel();
            SuspendLayout();
            flow.Dock = DockStyle.Fill;
            flow.FlowDirection = FlowDirection.TopDown;
            flow.AutoScroll = true;
            o1 = new Novar2500StepItem(); o2 = new Novar2500StepItem(); o3 = new Novar2500StepItem(); o4 = new Novar2500StepItem();
            o5 = new Novar2500StepItem(); o6 = new Novar2500StepItem(); o7 = new Novar2500StepItem(); o8 = new Novar2500StepItem();
            o9 = new Novar2500StepItem(); o10 = new Novar2500StepItem(); o11 = new Novar2500StepItem(); o12 = new Novar2500StepItem();
            o13 = new Novar2500StepItem(); o14 = new Novar2500StepItem(); o15 = new Novar2500StepItem(); o16 = new Novar2500StepItem();
            o17 = new Novar2500StepItem(); o18 = new Novar2500StepItem();
            flow.Controls.AddRange(Items);
            Controls.Add(flow);
            Name = "Novar2500ConfigPanelOutputs";
            Size = new Size(440, 500);
            ResumeLayout(false);
        }
    }
}
