/*
 * Holds an energy report page's settings (table, chart, total-detail and interval choices plus a
 * fixed list of quantity selections) and stores them under a key through RegENVIS. Both
 * constructors go through Load, which sets defaults for a null key and otherwise reads each value
 * with a fallback. Either way it rebuilds Quants and then loads the PageSetup base. Save writes
 * the same values back, and CheckAndFix resets an out-of-range chart count.
 */
using System;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Lib;

namespace ENVIS.Facade
{
    [System.Xml.Serialization.XmlRoot(Namespace = "EnergyReportN")]
    public class EnergyReportNSetting : PageSetup
    {
        public int Charts;
        public QUADETOR.Structures.ReportIntervalEnum Interval = QUADETOR.Structures.ReportIntervalEnum.Hours;
        public bool Tables;
        public bool TotalDetail;
        public QuantSetting[] Quants;

        public EnergyReportNSetting()
        {
            this.Load(null);
        }

        public EnergyReportNSetting(string key)
        {
            this.Load(key);
        }

        public override void Save(string key)
        {
            // Nothing is written, not even the base settings, when the key or Quants is null.
            if (key != null && this.Quants != null)
            {
                // Booleans are stored as 1 or 0, matching the "== 1" tests in Load.
                RegENVIS.writeInt(key, "Tables", this.Tables ? 1 : 0);
                RegENVIS.writeInt(key, "Charts", Charts);
                RegENVIS.writeInt(key, "TotalDetail", this.TotalDetail ? 1 : 0);
                RegENVIS.writeInt(key, "Interval", (int)this.Interval);
                // Each quantity entry saves itself under the same key.
                foreach (QuantSetting v in this.Quants)
                {
                    v.Save(key);
                }
                base.Save(key);
            }
        }

        public override void Load(string key)
        {
            if (key == null)
            {
                this.Tables = true;
                this.Charts = 0;
                this.TotalDetail = true;
                this.Interval = QUADETOR.Structures.ReportIntervalEnum.Hours;
            }
            else
            {
                this.Tables = RegENVIS.Read(key, "Tables", 1) == 1;
                this.Charts = RegENVIS.Read(key, "Charts", 0);
                this.TotalDetail = RegENVIS.Read(key, "TotalDetail", 1) == 1;
                // The stored int is narrowed to byte before the enum cast, so a stored 258 becomes
                // 2.
                this.Interval = (QUADETOR.Structures.ReportIntervalEnum)(byte)RegENVIS.Read(key, "Interval", 2);
            }
            // The list is rebuilt on every Load with a fixed order and count, and each entry
            // receives the same key as this setting.
            this.Quants = new QuantSetting[]
            {
                new QuantSetting("3EP+", "Wh", key, true, true),
                new QuantSetting("EP+ (phases)", "Wh", key, false, true),
                new QuantSetting("3EP+ (tariffs)", "Wh", key, false, true),
                new QuantSetting("3EP-", "Wh", key, true, true),
                new QuantSetting("EP- (phases)", "Wh", key, false, true),
                new QuantSetting("3EP- (tariffs)", "Wh", key, false, true),
                new QuantSetting("3EQL", "varh", key, false, false),
                new QuantSetting("EQL (phases)", "varh", key, false, false),
                new QuantSetting("3EQL (tariffs)", "varh", key, false, false),
                new QuantSetting("3EQC", "varh", key, false, false),
                new QuantSetting("EQC (phases)", "varh", key, false, false),
                new QuantSetting("3EQC (tariffs)", "varh", key, false, false),
                new QuantSetting("Rq", "varh", key, false, false),
                new QuantSetting("Rq (phases)", "varh", key, false, false),
                new QuantSetting("Rq (tariffs)", "varh", key, false, false),
                new QuantSetting("∑EP+", "Wh", key, false, true),
                new QuantSetting("∑EP-", "Wh", key, false, true),
                new QuantSetting("∑EQL", "varh", key, false, false),
                new QuantSetting("∑EQC", "varh", key, false, false),
            };
            base.Load(key);
        }

        public QuantSetting[] GetSelectedQuants()
        {
            // Returns a new array of only the enabled entries, which is empty if none are enabled.
            return Array.FindAll(this.Quants, a => a.Enabled);
        }

        public override void CheckAndFix()
        {
            // Charts values 0 to 4 are kept; -1 or 5 becomes 0.
            if (this.Charts < 0 || this.Charts > 4)
                this.Charts = 0;
        }
    }
}
