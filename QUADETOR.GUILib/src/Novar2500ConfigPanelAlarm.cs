/*
 * Stacks 17 Novar2500AlarmItem rows in a scrolling column and moves alarm settings between them
 * and cCType, with row i always showing and editing alarm i. Both directions do nothing until
 * cCType is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Structures.Novar;
using QUADETOR.Structures.SMP;

namespace QUADETOR.GUILib
{
    /// <summary>The controller's 17 alarms, one Novar2500AlarmItem row each.</summary>
    public class Novar2500ConfigPanelAlarm : XtraUserControl
    {
        const int AlarmCount = 17;

        public int NOVAR_Outputs = 18;
        public float TU = 1, TI = 1;
        public NovPCType cCType;
        public bool FastE = false;
        public SmpInstallConfig cInst = null;
        public Novar2500ConfigPanelPFCcontrol PFCbasic;
        /// <summary>
        /// Filled by InitializeComponent in the constructor, so every slot holds a row before
        /// SetToGUI or SetFromGUI run.
        /// </summary>
        Novar2500AlarmItem[] items = new Novar2500AlarmItem[AlarmCount];

        public Novar2500ConfigPanelAlarm()
        {
            InitializeComponent();
        }

        public void SetToGUI()
        {
            if (cCType == null)
                return;
            for (int i = 0; i < items.Length; i++)
                items[i].SetValue(i, cCType, TU, TI, NOVAR_Outputs, PFCbasic);
        }

        public void SetFromGUI()
        {
            if (cCType == null)
                return;
            for (int i = 0; i < items.Length; i++)
                items[i].GetValue(i, cCType);
        }

        void InitializeComponent()
        {
            FlowLayoutPanel flow = new FlowLayoutPanel();
            SuspendLayout();
            flow.Dock = DockStyle.Fill;
            flow.FlowDirection = FlowDirection.TopDown;
            flow.WrapContents = false;
            flow.AutoScroll = true;
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = new Novar2500AlarmItem();
                flow.Controls.Add(items[i]);
            }
            Controls.Add(flow);
            Name = "Novar2500ConfigPanelAlarm";
            Size = new Size(700, 500);
            ResumeLayout(false);
        }
    }
}
