using System;
using System.Collections.Generic;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Database export request and its settings. (XML message payload)
    /// </summary>
    [Serializable]
    public class DBExport
    {
        // Members as the online service (ENVIS.Online DatabaseExport) and client (ENVIS.Online.Client PNL_DBExport2019) use them.
        public long ID;
        public bool Enabled;
        public bool Exp2019;
        /// <summary>In-database export configuration (ENVIS.Model's CfgData) of an export read from SQL; not sent.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public object DBSetting;
        /// <summary>Hours between exports; -1 day, -2 week, -3 month, -4 quarter, -5 year.</summary>
        public int BackInterval;
        public DateTime BackupTime;
        public DateTime LastTime;
        public DateTime NextTime;
        public object LastResult;
        public List<string[]> LastFiles;
        public string LastFileName;
        public QUADETOR.Types.DateRange Range;
        public int KeepBackups;
        public int Offset;
        public List<string> EmailAddrList;
        public List<SNMPTrapSetting> SNMPTrapAddrList;
        public string filename;
        public bool isCompresed;
        public QUADETOR.Types.EFileType FileType;
        public TypeOfObject PluginType;
        public List<string> ExportSet;
        public List<string> UserSet;
        public bool InstrumentList;
        public bool AllArchives;
        public List<MnameObject> ListMnameObject;
        public QUADETOR.Structures.SMP.SmpArchiveTypes[] SmpArchiveTypes;
        public QUADETOR.Structures.SMP.SmpArcConfig SmpArcConfig;
        public ToDB ToDB;
        public string CsvXlsHeaderString;
        public uint AgregationInterval;
        public uint AgregationIntervalPQ;
        public uint AgregationIntervalELM;
        public QUADETOR.Types.EEnergyAggType EnergyAggType;
        public bool roundTime;
        public bool syncTick;
        public int average;
        public bool conversations;

        /// <summary>Length of one export period (BackInterval).</summary>
        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan Interval
        {
            get
            {
                switch (BackInterval)
                {
                    case -1: return TimeSpan.FromDays(1);
                    case -2: return TimeSpan.FromDays(7);
                    case -3: return TimeSpan.FromDays(30);
                    case -4: return TimeSpan.FromDays(91);
                    case -5: return TimeSpan.FromDays(365);
                    default: return TimeSpan.FromHours(BackInterval);
                }
            }
        }
    }
}
