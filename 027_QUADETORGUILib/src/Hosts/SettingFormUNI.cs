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
    /// Tabbed settings window of a universal-config device: one tab per AbstractSettingUniPanel whose
    /// config group exists, tagged with the group (ic) as C_UNI_Summary looks the tabs up.
    /// OK writes every panel back into the config that GetCFG returns.
    /// </summary>
    public partial class SettingFormUNI : XtraForm
    {
        public XtraTabControl TabControl;
        public List<AbstractSettingUniPanel> clist = new List<AbstractSettingUniPanel>();
        public bool DisconnectOnSend;

        UniversalConfigs uni;
        /// <summary>Stands for the device whose stored config is edited: its identity and config, no connection.</summary>
        DeviceManager devM;
        SmpIdentify ident;
        string measPath;
        UInt64 archives;
        bool editable;
        SimpleButton bOK;
        SimpleButton bCancel;

        /// <summary>A config group and the panel that edits it.</summary>
        class PanelOf
        {
            public string group;
            public Type type;
            public Func<DeviceManager, UniversalConfigs, string, AbstractSettingUniPanel> make;

            public PanelOf(string group, Type type, Func<DeviceManager, UniversalConfigs, string, AbstractSettingUniPanel> make)
            {
                this.group = group;
                this.type = type;
                this.make = make;
            }
        }

        /// <summary>The panels in tab order.</summary>
        static readonly PanelOf[] Panels =
        {
            new PanelOf("Install", typeof(C_UNI_Install_KLASA), (d, u, n) => new C_UNI_Install_KLASA(d, u, n)),
            new PanelOf("Communication", typeof(C_UNI_Comm), (d, u, n) => new C_UNI_Comm(d, u, n)),
            new PanelOf("PowerQuality", typeof(C_UNI_MainPQ), (d, u, n) => new C_UNI_MainPQ(d, u, n)),
            new PanelOf("Unbalance", typeof(C_UNI_UNB), (d, u, n) => new C_UNI_UNB(d, u, n)),
            new PanelOf("ModbusMaster", typeof(C_UNI_MM), (d, u, n) => new C_UNI_MM(d, u, n)),
            new PanelOf("Users", typeof(C_UNI_Users), (d, u, n) => new C_UNI_Users(d, u, n)),
            new PanelOf("InputOutput", typeof(C_UNI_IO), (d, u, n) => new C_UNI_IO(d, u)),
            new PanelOf("Archive", typeof(C_UNI_MainArchive), (d, u, n) => new C_UNI_MainArchive(d, u)),
            new PanelOf("Elmeter", typeof(C_UNI_Jaltaro), (d, u, n) => new C_UNI_Jaltaro(d, u)),
            new PanelOf("Modules", typeof(C_UNI_Modules), (d, u, n) => new C_UNI_Modules(d, u)),
            new PanelOf("General", typeof(C_UNI_Notes), (d, u, n) => new C_UNI_Notes(d, u)),
        };

        public SettingFormUNI(UniversalConfigs cfg, SmpIdentify ident, string measPath, Type firstPanel, bool editable, UInt64 archives)
        {
            this.uni = new UniversalConfigs(cfg);
            this.ident = ident;
            this.devM = new DeviceManager();
            devM.ident = ident;
            devM.uni = uni;
            this.measPath = measPath;
            this.editable = editable;
            this.archives = archives;
            InitializeComponent();
            Text = measPath;

            PanelOf first = Array.Find(Panels, p => p.type == firstPanel && uni.GetConfIC(p.group) >= 0);
            if (first != null)
                AddPanel(first.make(devM, uni, first.group), uni.GetConfIC(first.group));
            else if (firstPanel != null)
                AddPanel(Activator.CreateInstance(firstPanel) as AbstractSettingUniPanel, -1);
            foreach (PanelOf p in Panels)
            {
                int ic = uni.GetConfIC(p.group);
                if (ic < 0 || p.type == firstPanel)
                    continue;
                AddPanel(p.make(devM, uni, p.group), ic);
            }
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
