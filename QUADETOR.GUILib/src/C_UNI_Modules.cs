using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QUADETOR.Lib;
using QUADETOR.Structures;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// The device's software modules (Modules group): one tile per module showing whether it is
    /// enabled, disabled or not supported. A module is enabled when its Supported bit is set and
    /// its Active bit is clear, as in the config summary.
    /// </summary>
    public class C_UNI_Modules : AbstractSettingUniPanel
    {
        /// <summary>Module names and their bit in Supported/Active.</summary>
        public static readonly KeyValuePair<string, int>[] Modules =
        {
            new KeyValuePair<string, int>("HDO", 0),
            new KeyValuePair<string, int>("GO", 1),
            new KeyValuePair<string, int>("MM", 2),
            new KeyValuePair<string, int>("PQ", 5),
            new KeyValuePair<string, int>("SAMP", 6),
            new KeyValuePair<string, int>("ES", 7),
            new KeyValuePair<string, int>("ComS", 9),
            new KeyValuePair<string, int>("SH", 10),
            new KeyValuePair<string, int>("IEC", 11),
            new KeyValuePair<string, int>("PMU", 12),
            new KeyValuePair<string, int>("MQTT", 13),
        };

        FlowLayoutPanel flow;

        public C_UNI_Modules()
        {
            InitializeComponent();
        }

        public C_UNI_Modules(DeviceManager devM, UniversalConfigs uni)
        {
            this.devM = devM;
            this.uni = uni;
            InitializeComponent();
            ic = uni.GetConfIC("Modules");
        }

        public override string GetName()
        {
            return global::Resources.GlobalTR.Modules;
        }

        /// <summary>The state of the module at bit p, as a C_Modules_Item.Estate value.</summary>
        public static int GetState(int supported, int active, int p)
        {
            if ((supported & (1 << p)) == 0)
                return (int)C_Modules_Item.Estate.NotSupported;
            return (active & (1 << p)) == 0 ? (int)C_Modules_Item.Estate.Enabled : (int)C_Modules_Item.Estate.Disabled;
        }

        public override void SetToGUI(UniversalConfigs uni)
        {
            if (uni == null)
                return;
            int active = uni.GetValue<int>(ic, "Active", 0);
            int supported = uni.GetValue<int>(ic, "Supported", 0);
            flow.Controls.Clear();
            foreach (var m in Modules)
                flow.Controls.Add(new C_Modules_Item(m.Key, (C_Modules_Item.Estate)GetState(supported, active, m.Value)));
        }

        void InitializeComponent()
        {
            flow = new FlowLayoutPanel();
            SuspendLayout();
            flow.Dock = DockStyle.Fill;
            flow.AutoScroll = true;
            Controls.Add(flow);
            Name = "C_UNI_Modules";
            Size = new Size(500, 300);
            ResumeLayout(false);
        }
    }
}
