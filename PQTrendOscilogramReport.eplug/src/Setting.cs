namespace PQTrendOscilogramReport
{
    using System.Xml.Serialization;
    using QUADETOR.GUILib.TT.Reports;
    using QUADETOR.Lib;

    /// <summary>
    /// Settings of the PQ trend and oscillogram report, as SettingPanel shows them. Show and
    /// TrendSource are the list indices of the panel's combos; GraphsPerPage is 1..4.
    /// </summary>
    [XmlRoot(Namespace = "PQTrendOscilogramReport")]
    public class Setting : PageSetup
    {
        public int Show;
        public int TrendSource;
        public int GraphsPerPage;
        public int OscBefore;
        public int OscAfter;
        public int OscLen;
        public int TrendBefore;
        public int TrendAfter;
        public int TrendLen;

        public Setting()
        {
            Load(null);
        }

        public Setting(string key)
        {
            Load(key);
        }

        public override void Save(string key)
        {
            // Without a key nothing is written.
            if (key == null) return;
            RegENVIS.writeInt(key, "Show", this.Show);
            RegENVIS.writeInt(key, "TrendSource", this.TrendSource);
            RegENVIS.writeInt(key, "GraphsPerPage", this.GraphsPerPage);
            RegENVIS.writeInt(key, "OscBefore", this.OscBefore);
            RegENVIS.writeInt(key, "OscAfter", this.OscAfter);
            RegENVIS.writeInt(key, "OscLen", this.OscLen);
            RegENVIS.writeInt(key, "TrendBefore", this.TrendBefore);
            RegENVIS.writeInt(key, "TrendAfter", this.TrendAfter);
            RegENVIS.writeInt(key, "TrendLen", this.TrendLen);
            base.Save(key);
        }

        public override void Load(string key)
        {
            // The defaults are the panel's designer values: oscillograms and trends, one chart per
            // page, 100 before and after the event, charts of 1000 (oscillogram) and 600 (trend).
            // Without a key only the defaults are taken.
            bool reg = key != null;
            this.Show = reg ? RegENVIS.Read(key, "Show", 0) : 0;
            this.TrendSource = reg ? RegENVIS.Read(key, "TrendSource", 0) : 0;
            this.GraphsPerPage = reg ? RegENVIS.Read(key, "GraphsPerPage", 1) : 1;
            this.OscBefore = reg ? RegENVIS.Read(key, "OscBefore", 100) : 100;
            this.OscAfter = reg ? RegENVIS.Read(key, "OscAfter", 100) : 100;
            this.OscLen = reg ? RegENVIS.Read(key, "OscLen", 1000) : 1000;
            this.TrendBefore = reg ? RegENVIS.Read(key, "TrendBefore", 100) : 100;
            this.TrendAfter = reg ? RegENVIS.Read(key, "TrendAfter", 100) : 100;
            this.TrendLen = reg ? RegENVIS.Read(key, "TrendLen", 600) : 600;
            base.Load(key);
        }
    }
}
