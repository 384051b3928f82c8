using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Tabbed settings window of a universal-config device: one tab per page the device lists in its GUI_<i>
    /// slots (config index 0, as ConfigSummaryString reads them), each panel handed n = "GUI_<i>" to read its
    /// flag word GUI_<i>S; tabs tagged with the group (ic) as C_UNI_Summary looks the tabs up; the summary last.
    /// OK writes every panel back into the config that GetCFG returns.
    /// </summary>
    public partial class SettingFormUNI : XtraForm
    {
        public XtraTabControl TabControl;
        public List<AbstractSettingUniPanel> clist = new List<AbstractSettingUniPanel>();
        public bool DisconnectOnSend;

        UniversalConfigs uni;
        /// <summary>The connected device's manager, or one that stands for the device whose stored config is edited: its identity and config, no connection.</summary>
        DeviceManager devM;
        SmpIdentify ident;
        string measPath;
        UInt64 archives;
        bool editable;
        SimpleButton bOK;
        SimpleButton bCancel;

        /// <summary>A config group, the GUI numbers of its page and the panel that edits it.</summary>
        class PanelOf
        {
            public string group;
            public Type type;
            public Func<DeviceManager, UniversalConfigs, string, AbstractSettingUniPanel> make;
            /// <summary>The page's numbers in the GUI slots (ConfigSummaryString, C_UNI_Export); none: shown when its group exists.</summary>
            public int[] gui;
            /// <summary>A further rule for showing the page, or null.</summary>
            public Func<UniversalConfigs, bool> shown;

            public PanelOf(string group, Type type, Func<DeviceManager, UniversalConfigs, string, AbstractSettingUniPanel> make, params int[] gui)
            {
                this.group = group;
                this.type = type;
                this.make = make;
                this.gui = gui;
            }
        }

        /// <summary>The panels in tab order.</summary>
        static readonly PanelOf[] Panels =
        {
            new PanelOf("Install", typeof(C_UNI_Install_KLASA), (d, u, n) => new C_UNI_Install_KLASA(d, u, n), 10, 1),
            new PanelOf("Communication", typeof(C_UNI_Comm), (d, u, n) => new C_UNI_Comm(d, u, n), 3),
            new PanelOf("PowerQuality", typeof(C_UNI_MainPQ), (d, u, n) => new C_UNI_MainPQ(d, u, n), 8),
            new PanelOf("Unbalance", typeof(C_UNI_UNB), (d, u, n) => new C_UNI_UNB(d, u, n)),
            new PanelOf("ModbusMaster", typeof(C_UNI_MM), (d, u, n) => new C_UNI_MM(d, u, n)),
            // IEC 104 and UDP push take over the Modbus master's pIEC104 / pUDP: shown when the device keeps IEC 104
            // settings (104_Ver, C_UNI_MM.SetToGUI104) / when the ComS module (UDP push) is enabled (as C_UNI_Export offers a module's page).
            new PanelOf("ModbusMaster", typeof(C_UNI_IEC104), (d, u, n) => new C_UNI_IEC104(d, u, n))
            {
                shown = u => u.GetValue<int>(u.GetConfIC("ModbusMaster"), "104_Ver", 0) >= 1
            },
            new PanelOf("ModbusMaster", typeof(C_UNI_ComSender), (d, u, n) => new C_UNI_ComSender(d, u, n))
            {
                shown = u => C_UNI_Modules.GetState(u.GetValue<int>(u.GetConfIC("Modules"), "Supported", 0), u.GetValue<int>(u.GetConfIC("Modules"), "Active", 0), 9) == (int)C_Modules_Item.Estate.Enabled
            },
            new PanelOf("Users", typeof(C_UNI_Users), (d, u, n) => new C_UNI_Users(d, u, n)),
            new PanelOf("InputOutput", typeof(C_UNI_IO), (d, u, n) => new C_UNI_IO(d, u), 7),
            new PanelOf("Archive", typeof(C_UNI_MainArchive), (d, u, n) => new C_UNI_MainArchive(d, u), 4),
            new PanelOf("Elmeter", typeof(C_UNI_Jaltaro), (d, u, n) => new C_UNI_Jaltaro(d, u), 5),
            new PanelOf("Device", typeof(C_UNI_PFC), (d, u, n) => new C_UNI_PFC(d, u), 16),
            new PanelOf("Modules", typeof(C_UNI_Modules), (d, u, n) => new C_UNI_Modules(d, u), 9),
            new PanelOf("General", typeof(C_UNI_Notes), (d, u, n) => new C_UNI_Notes(d, u), 20),
        };

        /// <summary>
        /// The name ("GUI_<i>") of the first GUI slot that lists one of the page's numbers, the group's name for a
        /// page without numbers whose group exists, or null when the device does not have the page.
        /// </summary>
        static string SlotOf(UniversalConfigs uni, PanelOf p)
        {
            if (uni.GetConfIC(p.group) < 0 || (p.shown != null && !p.shown(uni)))
                return null;
            if (p.gui.Length == 0)
                return p.group;
            for (int i = 0; i < 20; i++)
                if (Array.IndexOf(p.gui, uni.GetValue<int>(0, "GUI_" + i, 0)) >= 0)
                    return "GUI_" + i;
            return null;
        }

        public SettingFormUNI(UniversalConfigs cfg, SmpIdentify ident, string measPath, Type firstPanel, bool editable, UInt64 archives)
            : this(cfg, ident, measPath, firstPanel, editable, archives, null)
        {
        }

        /// <summary>connected: the manager of the connected device whose config is edited (ENVIS.Daq), or null for a stored config.</summary>
        public SettingFormUNI(UniversalConfigs cfg, SmpIdentify ident, string measPath, Type firstPanel, bool editable, UInt64 archives, DeviceManager connected)
        {
            this.uni = new UniversalConfigs(cfg);
            this.ident = ident;
            this.devM = connected ?? new DeviceManager { ident = ident, uni = uni };
            this.measPath = measPath;
            this.editable = editable;
            this.archives = archives;
            InitializeComponent();
            Text = measPath;

            PanelOf first = Array.Find(Panels, p => p.type == firstPanel && SlotOf(uni, p) != null);
            if (first != null)
                AddPanel(first.make(devM, uni, SlotOf(uni, first)), uni.GetConfIC(first.group));
            else if (firstPanel != null)
                AddPanel(Activator.CreateInstance(firstPanel) as AbstractSettingUniPanel, -1);
            foreach (PanelOf p in Panels)
            {
                string n = SlotOf(uni, p);
                if (n == null || p.type == firstPanel)
                    continue;
                AddPanel(p.make(devM, uni, n), uni.GetConfIC(p.group));
            }
            C_UNI_Summary summary = new C_UNI_Summary(devM, uni, clist, this);
            AddPanel(summary, -1);
            TabControl.SelectedPageChanged += delegate
            {
                if (TabControl.SelectedTabPage == summary.Parent)
                    summary.SetToGUI2();
            };
            foreach (AbstractSettingUniPanel p in clist)
            {
                p.Initialize(clist);
                p.SetToGUI(uni);
                p.Changed = false;
                if (!editable)
                    GuiHelper.setControlsReadOnly(p.Controls, true, 0);
            }
        }

        void AddPanel(AbstractSettingUniPanel p, int ic)
        {
            if (p == null)
                return;
            p.uni = uni;
            p.devM = devM;
            if (ic >= 0)
                p.ic = ic;
            p.Dock = DockStyle.Fill;
            XtraTabPage page = new XtraTabPage();
            page.Text = p.GetName();
            page.Tag = p.ic;
            page.Controls.Add(p);
            TabControl.TabPages.Add(page);
            clist.Add(p);
        }

        /// <summary>The config with every panel's values written into it.</summary>
        public UniversalConfigs GetCFG()
        {
            foreach (AbstractSettingUniPanel p in clist)
                p.SetFromGUI(uni);
            return uni;
        }

        void InitializeComponent()
        {
            TabControl = new XtraTabControl();
            bOK = new SimpleButton();
            bCancel = new SimpleButton();
            PanelControl buttons = new PanelControl();
            SuspendLayout();
            TabControl.Dock = DockStyle.Fill;
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            bOK.Text = "OK";
            bOK.DialogResult = DialogResult.OK;
            bOK.Enabled = editable;
            bOK.Location = new System.Drawing.Point(8, 6);
            bCancel.Text = "Cancel";
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Location = new System.Drawing.Point(96, 6);
            buttons.Controls.Add(bOK);
            buttons.Controls.Add(bCancel);
            Controls.Add(TabControl);
            Controls.Add(buttons);
            AcceptButton = bOK;
            CancelButton = bCancel;
            ClientSize = new System.Drawing.Size(900, 640);
            Name = "SettingFormUNI";
            ResumeLayout(false);
        }
    }
}
