/*
 * Holds the settings for writing exported data: separator, number and time formats, culture, file
 * naming, time zone and plugin options. They are loaded either from RegENVIS or from setDefault,
 * which uses the same literal values. XmlSerializer persists the public members. culture is
 * XmlIgnore and travels only through decimalInd. Plugin settings travel through PluginConfigSer,
 * with the plugin's runtime type added as an extra serializer type. Compare and Clone let callers
 * detect and copy edits.
 */
using System.Globalization;
using System.Xml.Serialization;
using System.IO;
using System;

using QUADETOR.Structures;
using ENVIS.Model;
using System.ComponentModel;
using System.Linq;
using QUADETOR.Types;

namespace ENVIS.Model
{
    public class ExportConfig
    {
        public string timeFormat;
        public string timeFormatEx;
        /// <summary>
        /// Index 0 is semicolon, 1 is comma and 2 is tab; separatorInd selects one of them.
        /// </summary>
        private string[] separators = new string[] { ";", ",", "\t" };
        [DefaultValue(0)]
        public byte separatorInd;
        public string separator
        {
            get
            {
                // An out-of-range index is clamped to the last entry and written back, e.g.
                // separatorInd 5 becomes 2 and yields tab.
                if (separatorInd >= separators.Length)
                {
                    separatorInd = (byte)(separators.Length - 1);
                }
                return separators[separatorInd];
            }
        }

        /// <summary>
        /// Derived from culture: null or cs-CZ gives 0, and any other culture gives 1. Setting it
        /// replaces culture with cs-CZ for 0 and en-US otherwise, without user overrides, so this
        /// property is how XML carries the culture.
        /// </summary>
        [DefaultValue((byte)0)]
        public byte decimalInd
        {
            get
            {
                if (culture == null)
                {
                    return 0;
                }
                if (culture.Name == "cs-CZ")
                {
                    return 0;
                }
                return 1;
            }
            set
            {
                culture = new CultureInfo(value == 0 ? "cs-CZ" : "en-US", false);
            }
        }
        public string NullStr;
        public string NaNStr;
        public string numberFormat;
        [DefaultValue(0)]
        public int MaxXls;
        public string FileName;
        public string Plugin;
        public string FilePath;
        [DefaultValue(false)]
        public bool Compress;
        [DefaultValue(false)]
        public bool CreateEmptyFiles;
        [XmlIgnore]
        public IExportSetting PluginConfig;
        [XmlIgnore]
        public CultureInfo culture;
        public string Header;
        [DefaultValue(true)]
        public bool BOM = true;
        [XmlIgnore]
        public AgregateCfg Agregate;
        public bool AddEmptyProps;
        public bool DaylightSaving = true;
        public string TimeZoneID;
        /// <summary>
        /// Returns null to mean local time when DaylightSaving and nullForLocal are both set and
        /// the zone is unset or equal to the local one. Otherwise it resolves TimeZoneID, falling
        /// back to the local zone. When DaylightSaving is off, it wraps that zone in a custom zone
        /// with the same id, offset and rules but with daylight saving disabled. An unknown id
        /// makes FindSystemTimeZoneById throw.
        /// </summary>
        public TimeZoneInfo GetTimeZone(bool nullForLocal = true)
        {
            TimeZoneInfo tz = null;
            if (!string.IsNullOrEmpty(TimeZoneID))
            {
                tz = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneID);
            }
            if (DaylightSaving && nullForLocal)
            {
                if (tz == null || tz.Id == TimeZoneInfo.Local.Id)
                {
                    return null;
                }
            }
            if (tz == null)
            {
                tz = TimeZoneInfo.Local;
            }
            if (!DaylightSaving)
            {
                tz = TimeZoneInfo.CreateCustomTimeZone(tz.Id, tz.BaseUtcOffset, tz.DisplayName, tz.StandardName, tz.DaylightName, tz.GetAdjustmentRules(), true);
            }
            return tz;
        }

        public ExportConfig()
        {
        }

        /// <summary>
        /// Uses the same literals the registry constructor passes to RegENVIS. Plugin, FilePath,
        /// Header and PluginConfig are left unchanged.
        /// </summary>
        public void setDefault()
        {
            timeFormat = "";
            timeFormatEx = "F";
            separatorInd = 0;
            numberFormat = "0.00";
            NullStr = "";
            NaNStr = "- -";
            culture = new CultureInfo("cs-CZ");
            MaxXls = 10000;
            FileName = "%DTB yyyy-MM-dd-HH%h_%RPATH%";
            BOM = true;
            AddEmptyProps = false;
            DaylightSaving = true;
            TimeZoneID = null;
        }

        public ExportConfig(bool ReadReg)
        {
            if (ReadReg)
            {
                timeFormat = QUADETOR.Lib.RegENVIS.Read("TimeFormat", "");
                timeFormatEx = QUADETOR.Lib.RegENVIS.Read("Setting", "TimeFormatEx", "F");
                separatorInd = (byte)QUADETOR.Lib.RegENVIS.Read("Setting", "SeparatorID", 0);
                numberFormat = QUADETOR.Lib.RegENVIS.Read("Setting", "NumberFormat", "0.00");
                NullStr = QUADETOR.Lib.RegENVIS.Read("Setting", "NullStr", "");
                NaNStr = QUADETOR.Lib.RegENVIS.Read("Setting", "NaNStr", "- -");
                // Any value other than 0 or 1, including the 2 passed here, gives cs-CZ.
                int dec = QUADETOR.Lib.RegENVIS.Read("Setting", "DecimalID", 2);
                if ((dec > 1) || (dec < 0))
                {
                    culture = new CultureInfo("cs-CZ");
                }
                else
                {
                    culture = new CultureInfo(dec == 0 ? "cs-CZ" : "en-US");
                }
                int maxrows = QUADETOR.Lib.RegENVIS.Read("Setting", "MaxXlsRows", 10000);
                // Clamped to 1..65534: e.g. 70000 becomes 65534, and 0 or a negative value becomes
                // 10000.
                MaxXls = maxrows > 65534 ? 65534 : maxrows < 1 ? 10000 : maxrows;
                FileName = QUADETOR.Lib.RegENVIS.Read("Setting", "ExportFileName", "%DTB yyyy-MM-dd-HH%h_%RPATH%");
                BOM = QUADETOR.Lib.RegENVIS.Read("Setting", "BOM", 1) == 1;
                AddEmptyProps = QUADETOR.Lib.RegENVIS.Read("Setting", "AddEmpty", 0) == 1;
                TimeZoneID = QUADETOR.Lib.RegENVIS.Read("Setting", "TimeZoneID", (string)null);
                DaylightSaving = QUADETOR.Lib.RegENVIS.Read("Setting", "DaylightSaving", 1) == 1;
            }
            else
            {
                setDefault();
            }
        }


        #region PluginConfig from XML
        /// <summary>
        /// Typed as object so XmlSerializer can write the plugin's concrete type, which Serialize
        /// lists as an extra type; a deserialized value that is not an IExportSetting becomes null.
        /// </summary>
        public object PluginConfigSer
        {
            set
            {
                PluginConfig = value as IExportSetting;
            }
            get
            {
                return PluginConfig;
            }
        }
        #endregion PluginConfig from XML

        public void Serialize(Stream stream)
        {
            XmlSerializer serializer;
            if (PluginConfig == null)
            {
                serializer = new XmlSerializer(typeof(ExportConfig));
            }
            else
            {
                // The plugin's runtime type has to be passed, or XmlSerializer cannot write the
                // object held in PluginConfigSer.
                serializer = new XmlSerializer(typeof(ExportConfig), new Type[] { PluginConfig.GetType() });
            }
            serializer.Serialize(stream, this);
        }

        public string SerializeToString()
        {
            XmlSerializer serializer;
            if (PluginConfig == null)
            {
                serializer = new XmlSerializer(typeof(ExportConfig));
            }
            else
            {
                serializer = new XmlSerializer(typeof(ExportConfig), new Type[] { PluginConfig.GetType() });
            }
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.Serialize(ms, this);
                // Rewinds so the reader starts at the XML that was just written.
                ms.Position = 0;
                using (var sr = new StreamReader(ms))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        public ExportConfig Clone()
        {
            // Shallow copy: culture, PluginConfig and Agregate stay shared with the original, so
            // changing those objects through the copy changes the original too.
            return this.MemberwiseClone() as ExportConfig;
        }

        public bool Compare(ExportConfig cfg)
        {
            if (cfg == null)
            {
                return false;
            }
            // Culture is compared only through decimalInd, and Agregate is not compared.
            if ((Compress != cfg.Compress) || (CreateEmptyFiles != cfg.CreateEmptyFiles) || (decimalInd != cfg.decimalInd) || (FileName != cfg.FileName) ||
                (FilePath != cfg.FilePath) || (Header != cfg.Header) || (MaxXls != cfg.MaxXls) || (numberFormat != cfg.numberFormat) || (Plugin != cfg.Plugin) ||
                (separatorInd != cfg.separatorInd) || (timeFormat != cfg.timeFormat) || (BOM != cfg.BOM) || (AddEmptyProps != cfg.AddEmptyProps) ||
                (timeFormatEx != cfg.timeFormatEx) || (NullStr != cfg.NullStr) || (NaNStr != cfg.NaNStr) || (TimeZoneID != cfg.TimeZoneID) || (DaylightSaving != cfg.DaylightSaving))
            {
                return false;
            }
            // The same reference, including both null, counts as equal; otherwise both must be
            // set, and the plugin's own Compare decides.
            if (PluginConfig != cfg.PluginConfig)
            {
                if ((PluginConfig == null) || (cfg.PluginConfig == null))
                {
                    return false;
                }
                return PluginConfig.Compare(cfg.PluginConfig);
            }
            return true;
        }
    }
}
