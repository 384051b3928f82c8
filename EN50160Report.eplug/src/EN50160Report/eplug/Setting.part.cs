/*
 * Holds the report's display and limit options and persists them as named values under a
 * caller-given key through RegENVIS, with the inherited page setup saved and loaded after the
 * fields here. Load with a null key fills in defaults, and both constructors go through Load, so a
 * new instance never starts with unset fields. Booleans are stored as 1 or 0.
 */
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using System.Xml.Serialization;

namespace EN50160Report.eplug
{
    /// <summary>
    /// XmlSerializer needs the public parameterless constructor below; it starts from the null-key
    /// defaults before the XML values are applied.
    /// </summary>
    [XmlRoot(Namespace="EN50160Report")]
    public class Setting : QUADETOR.GUILib.TT.Reports.PageSetup
    {
        public bool UsePQMain;
        public bool UseCustomLimits;
        public bool ShowGraph;
        public bool ShowGraphLegend;
        public bool ShowTable;
        public bool ShowHarmTable;
        public bool ShowDISDIP;
        public string ZeroValue;
        /// <summary>
        /// Neither Save nor Load touches this field, so it keeps whatever was last assigned.
        /// </summary>
        public SmpPqSettings pqConf;
        public string[] plugs;
        public ushort MaxUnder;
        public ushort MaxOver;
        public byte Sort;
        public byte Selection;
        public bool HideOK;
        public bool ShowSumPQ;
        public bool ShowSumUnder;
        public bool ShowSumOver;
        public bool Summary;
        public bool Details;
        #region ... Constructor ...
        /// <summary>
        /// Constructor
        /// </summary>
        public Setting(string key)
            : base()
        {
            Load(key);
        }

        public Setting()
        {
            Load(null);
        }
        #endregion ... Constructor ...

        /// <summary>
        /// A null key returns at once, so nothing is written, not even the base page setup.
        /// </summary>
        public override void Save(string key)
        {
            if (key == null)
                return;
            RegENVIS.writeInt(key, "UsePQMain", UsePQMain ? 1 : 0);
            RegENVIS.writeInt(key, "UseCustomLimits", UseCustomLimits ? 1 : 0);
            RegENVIS.writeInt(key, "ShowGraph", ShowGraph ? 1 : 0);
            RegENVIS.writeInt(key, "ShowGraphLegend", ShowGraphLegend ? 1 : 0);
            RegENVIS.writeInt(key, "ShowTable", ShowTable ? 1 : 0);
            RegENVIS.writeInt(key, "ShowHarmTable", ShowHarmTable ? 1 : 0);
            // ShowDISDIP is stored under the name "ShowEvents", and Load reads the same name; both
            // places must change together.
            RegENVIS.writeInt(key, "ShowEvents", ShowDISDIP ? 1 : 0);
            RegENVIS.writeString(key, "ZeroValue", ZeroValue);
            // Plugs is written as an array; Load falls back to an empty array when the value is
            // absent.
            RegENVIS.writeStringArray(key, "Plugs", plugs);
            // MaxUnder and MaxOver are widened to int here and narrowed back to ushort in Load.
            RegENVIS.writeInt(key, "MaxUnder", MaxUnder);
            RegENVIS.writeInt(key, "MaxOver", MaxOver);
            RegENVIS.writeInt(key, "Sort", Sort);
            RegENVIS.writeInt(key, "Selection", Selection);
            RegENVIS.writeInt(key, "HideOK", HideOK ? 1 : 0);
            RegENVIS.writeInt(key, "ShowSumPQ", ShowSumPQ ? 1 : 0);
            RegENVIS.writeInt(key, "ShowSumUnder", ShowSumUnder ? 1 : 0);
            RegENVIS.writeInt(key, "ShowSumOver", ShowSumOver ? 1 : 0);
            RegENVIS.writeInt(key, "Summary", Summary ? 1 : 0);
            RegENVIS.writeInt(key, "Details", Details ? 1 : 0);
            base.Save(key);

        }

        /// <summary>
        /// The null-key defaults must match the fallback values passed to each Read in the other
        /// branch. Otherwise a fresh instance and one loaded from an empty key would differ.
        /// </summary>
        public override void Load(string key)
        {
            if (key == null)
            {
                UsePQMain = true;
                UseCustomLimits = false;
                ShowGraph = true;
                ShowGraphLegend = true;
                ShowTable = true;
                ShowHarmTable = true;
                ShowDISDIP = true;
                ZeroValue = "- -";
                plugs = new string[0];
                MaxUnder = 10;
                MaxOver = 10;
                Sort = 0;
                Selection = 0;
                HideOK = false;
                ShowSumPQ = true;
                ShowSumUnder = true;
                ShowSumOver = true;
                Summary = true;
                Details = true;
            }
            else
            {
                // Only a stored 1 reads back as true, so any other stored number, for example 2,
                // gives false.
                UsePQMain = RegENVIS.Read(key, "UsePQMain", 1) == 1;
                UseCustomLimits = RegENVIS.Read(key, "UseCustomLimits", 0) == 1;
                ShowGraph = RegENVIS.Read(key, "ShowGraph", 1) == 1;
                ShowGraphLegend = RegENVIS.Read(key, "ShowGraphLegend", 1) == 1;
                ShowTable = RegENVIS.Read(key, "ShowTable", 1) == 1;
                ShowHarmTable = RegENVIS.Read(key, "ShowHarmTable", 1) == 1;
                ShowDISDIP = RegENVIS.Read(key, "ShowEvents", 1) == 1;
                ZeroValue = RegENVIS.Read(key, "ZeroValue", "- -");
                plugs = RegENVIS.Read(key, "Plugs", new string[0]);
                // The casts assume stored values fit. In an unchecked context, a Sort stored as
                // 300 would come back as 44, which is 300 minus 256.
                MaxUnder = (ushort)(RegENVIS.Read(key, "MaxUnder", 10));
                MaxOver = (ushort)(RegENVIS.Read(key, "MaxOver", 10));
                Sort = (byte)(RegENVIS.Read(key, "Sort", 0));
                Selection = (byte)(RegENVIS.Read(key, "Selection", 0));
                HideOK = RegENVIS.Read(key, "HideOK", 0) == 1;
                ShowSumPQ = RegENVIS.Read(key, "ShowSumPQ", 1) == 1;
                ShowSumUnder = RegENVIS.Read(key, "ShowSumUnder", 1) == 1;
                ShowSumOver = RegENVIS.Read(key, "ShowSumOver", 1) == 1;
                Summary = RegENVIS.Read(key, "Summary", 1) == 1;
                Details = RegENVIS.Read(key, "Details", 1) == 1;
            }
            base.Load(key);
        }

    }
}
