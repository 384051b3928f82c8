using System;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib.TT.Reports
{
    /// <summary>Settings of one report page; each report keeps its own under a registry key.</summary>
    public class PageSetup
    {
        /// <summary>The page is part of the report.</summary>
        public bool Enabled = true;

        public virtual void Save(string key)
        {
        }

        public virtual void Load(string key)
        {
        }

        /// <summary>Brings values read from older settings into their allowed ranges.</summary>
        public virtual void CheckAndFix()
        {
        }
    }

    /// <summary>
    /// The settings panel of one report in the report window: its caption, its settings (setting),
    /// loaded from the registry key regKey, and the two ways between controls and settings.
    /// </summary>
    public class ReportPage : XtraUserControl
    {
        /// <summary>Registry key of the report's settings, set by the report window before LoadSetting.</summary>
        public string regKey;
        /// <summary>The tab of the report window that holds this page, null while it has none.</summary>
        public DevExpress.XtraTab.XtraTabPage parentTab;

        public virtual string caption
        {
            get { return Name; }
        }

        /// <summary>The settings as the controls show them.</summary>
        public virtual PageSetup setting { get; set; }

        /// <summary>Reads the settings from regKey.</summary>
        public virtual void LoadSetting()
        {
            if (setting != null)
                setting.Load(regKey);
        }

        /// <summary>Takes the settings from the controls; store: also writes them under regKey.</summary>
        public virtual void Save(bool store)
        {
            RefreshSetting();
            if (store && setting != null)
                setting.Save(regKey);
        }

        /// <summary>Controls to settings.</summary>
        public virtual void RefreshSetting()
        {
        }

        /// <summary>Settings to controls.</summary>
        public virtual void RefreshUI()
        {
        }

        public override string ToString()
        {
            return caption;
        }
    }
}
