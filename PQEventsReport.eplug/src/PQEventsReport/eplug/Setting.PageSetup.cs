/*
 * Holds the PQ events report options (selected event codes, the two phase flags, and a minimum and
 * maximum interval in milliseconds) and stores them through RegENVIS under a key the caller gives,
 * then passes on to the PageSetup base. A null key gives built-in defaults on load and skips
 * saving.
 */
namespace PQEventsReport.eplug
{
    using System.Xml.Serialization;
    using QUADETOR.GUILib.TT.Reports;
    using QUADETOR.Lib;

    [XmlRoot(Namespace = "PQEventsReport")]
    public class Setting : PageSetup
    {
        public byte[] selEvents;
        public bool Phases3;
        public bool Phases1;
        public int Interval;
        public int MaxInterval;

        public Setting()
        {
            Load(null);
        }

        public Setting(string key)
        {
            Load(key);
        }

        public void Set(byte[] events, bool phase3, bool phase1, int interval, int maxInterval)
        {
            MaxInterval = maxInterval;
            Interval = interval;
            Phases1 = phase1;
            Phases3 = phase3;
            selEvents = events;
        }

        /// <summary>
        /// Booleans are stored as 1 or 0; with a null key nothing is written, base.Save included.
        /// </summary>
        public override void Save(string key)
        {
            if (key == null) return;
            RegENVIS.writeBytes(key, "Events", this.selEvents);
            RegENVIS.writeInt(key, "Phase3", this.Phases3 ? 1 : 0);
            RegENVIS.writeInt(key, "Phase1", this.Phases1 ? 1 : 0);
            RegENVIS.writeInt(key, "Interval", this.Interval);
            RegENVIS.writeInt(key, "MaxInterval", this.MaxInterval);
            base.Save(key);
        }

        public override void Load(string key)
        {
            if (key == null)
            {
                this.selEvents = new byte[] { 1, 2, 3, 5 };
                this.Phases3 = true;
                this.Phases1 = true;
                // Intervals are in milliseconds: 180000 is 180 s, and 86401000 is 86401 s, one
                // past the 86400 s that the panel displays as ∞.
                this.Interval = 180000;
                this.MaxInterval = 86401000;
            }
            else
            {
                // Each read falls back to the same value as the null-key branch, so a missing
                // entry matches a fresh Setting.
                this.selEvents = RegENVIS.Read(key, "Events", new byte[] { 1, 2, 3, 5 });
                this.Phases3 = (RegENVIS.Read(key, "Phase3", 1) == 1);
                this.Phases1 = (RegENVIS.Read(key, "Phase1", 1) == 1);
                this.Interval = RegENVIS.Read(key, "Interval", 180000);
                this.MaxInterval = RegENVIS.Read(key, "MaxInterval", 86401000);
            }
            base.Load(key);
        }
    }
}
