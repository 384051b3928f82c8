using System;
using ENVIS.Model;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// The application settings edited in SetupForm: look (skin), number and energy formats, time
    /// display, paths, export configuration and the dashboard row counts. Kept as XML
    /// (XmlSerializer) in a stored configuration.
    /// </summary>
    public class ENVISSetup
    {
        public string skin = "";
        public string Swatch = "";
        public string language = "";
        /// <summary>Decimal digits of measured values (GridFunctions.Digits).</summary>
        public int digits = 4;
        /// <summary>Energy format, e.g. "0.1k" (GridFunctions.SetEnergyFormat).</summary>
        public string JaltaroFormat = "0.1k";
        /// <summary>Time format (a format string or a code of SetupForm.ConvertTimeExToSetting) and the zone times are shown in (TimeZoneId, with or without DaylightSaving).</summary>
        public string TimeEx = "";
        public string TimeZoneId = "";
        public bool DaylightSaving = true;
        /// <summary>Folder of the data files and the e-reporter program.</summary>
        public string DataPath = "";
        public string EreporterPath = "";
        public ExportConfig exportConfig = new ExportConfig(true);
        /// <summary>How energy counters are shown in the tree (0: none).</summary>
        public int CountersView;
        /// <summary>Rows per dashboard table (500, the count PanelDashboard.GetCaption's "last N rows" takes as its example); 0 hides the table.</summary>
        public int DMainRows = 500, DPQMainRows = 500, DLogRows = 500, DVERows = 500, DJaltaroRows = 500;
        /// <summary>Days since the last database backup after which a warning is shown; 0 never.</summary>
        public int backUpWarning;
        public bool AutoConnectDB;

        public ENVISSetup Clone()
        {
            return (ENVISSetup)MemberwiseClone();
        }
    }

    /// <summary>Which button stored a configuration from a form opened on a stored configuration.</summary>
    public enum BtnTypeE { Save, SaveOk, SaveYesNoCancel, SaveAsXMLClose, SaveChangesXMLClose, FormClosingXML, Delete }

    /// <summary>Stores a form's configuration (XML bytes) under its node; returns the text to show, ID the stored configuration.</summary>
    public delegate string SaveChangesN(System.Windows.Forms.Form parentForm, byte[] configData, Guid[] internalCfgs, BtnTypeE btnType, out Guid ID);
}
