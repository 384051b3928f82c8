/*
 * Holds the EMC-LF report options and moves them to and from the registry through RegENVIS. Load
 * with a null key sets built-in defaults. With a key it reads each value and falls back to those
 * same defaults. Save writes every flag as 1 or 0, along with the standard index and the plugin
 * names. Both methods finish by calling the base PageSetup.
 */
using QUADETOR.Lib;
using System.Xml.Serialization;

namespace EMC_LFReport.eplug
{
    /// <summary>
    /// Options of the EMC-LF report page (SettingPanel); kept under the report's registry key.
    /// Fields stay public so XML serialization under this namespace can read and write them.
    /// </summary>
    [XmlRoot(Namespace="EMC_LFReport")]
    public class Setting : QUADETOR.GUILib.TT.Reports.PageSetup
    {
        public bool UsePQMain;
        public bool Class1;
        public bool Class2;
        public bool Class3;
        public bool Summary;
        public bool Details;
        public bool HarmTable;
        public bool HideOK;
        /// <summary>
        /// Standard: 0 = EN 61000-2-2, 1 = EN 61000-2-4, 2 = EN 61000-2-12.
        /// </summary>
        public int EN;
        public string[] plugs;
        #region ... Constructor ...
        /// <summary>
        /// Constructor
        /// </summary>
        public Setting(string key)
            : base()
        {
            // With a null key this gives the same defaults as the parameterless constructor.
            Load(key);
        }

        /// <summary>
        /// The parameterless constructor applies defaults only.
        /// </summary>
        public Setting()
        {
            Load(null);
        }
        #endregion ... Constructor ...

        public override void Save(string key)
        {
            // A null key writes nothing, not even the base class's values.
            if (key == null)
                return;
            RegENVIS.writeInt(key, "UsePQMain", UsePQMain ? 1 : 0);
            RegENVIS.writeInt(key, "Class1", Class1 ? 1 : 0);
            RegENVIS.writeInt(key, "Class2", Class2 ? 1 : 0);
            RegENVIS.writeInt(key, "Class3", Class3 ? 1 : 0);
            RegENVIS.writeInt(key, "Summary", Summary ? 1 : 0);
            RegENVIS.writeInt(key, "Details", Details ? 1 : 0);
            RegENVIS.writeInt(key, "HarmTable", HarmTable ? 1 : 0);
            RegENVIS.writeInt(key, "HideOK", HideOK ? 1 : 0);
            RegENVIS.writeInt(key, "EN", EN);
            RegENVIS.writeStringArray(key, "Plugs", plugs);
            base.Save(key);
        }

        public override void Load(string key)
        {
            if (key == null)
            {
                UsePQMain = true;
                Class1 = false;
                Class2 = true;
                Class3 = false;
                Summary = true;
                Details = true;
                HarmTable = true;
                HideOK = false;
                EN = 1;
                plugs = new string[0];
            }
            else
            {
                // Only a stored 1 counts as true. Any other number, such as 2, reads as false
                // whatever the default.
                UsePQMain = RegENVIS.Read(key, "UsePQMain", 1) == 1;
                Class1 = RegENVIS.Read(key, "Class1", 0) == 1;
                Class2 = RegENVIS.Read(key, "Class2", 1) == 1;
                Class3 = RegENVIS.Read(key, "Class3", 0) == 1;
                Summary = RegENVIS.Read(key, "Summary", 1) == 1;
                Details = RegENVIS.Read(key, "Details", 1) == 1;
                HarmTable = RegENVIS.Read(key, "HarmTable", 1) == 1;
                HideOK = RegENVIS.Read(key, "HideOK", 0) == 1;
                // EN is taken as the stored integer, with 1 as the fallback passed to Read.
                EN = RegENVIS.Read(key, "EN", 1);
                // The fallback for Plugs is an empty array rather than null.
                plugs = RegENVIS.Read(key, "Plugs", new string[0]);
            }
            // The base part is loaded last in both branches, also when key is null.
            base.Load(key);
        }
    }
}
