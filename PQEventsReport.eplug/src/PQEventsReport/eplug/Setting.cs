namespace PQEventsReport.eplug
{
    /// <summary>
    /// Trida pro nastaveni reportu
    /// </summary>
    public class Setting
    {
        /// <summary>
        /// Minimum event duration in milliseconds; events shorter than this are left out of the
        /// counts and duration sums.
        /// </summary>
        public int Interval;

        /// <summary>
        /// Maximum event duration in milliseconds; values above 24 h are treated as unlimited by
        /// the report.
        /// </summary>
        public int MaxInterval;

        /// <summary>
        /// Vyhodnotit 1F
        /// </summary>
        public bool Phases1;

        /// <summary>
        /// Vyhodnotit 3F
        /// </summary>
        public bool Phases3;

        /// <summary>
        /// Event type codes to evaluate; an empty or null array makes the report skip every record.
        /// </summary>
        public byte[] selEvents;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="source"></param>
        public Setting(string source)
        {
        }
    }
}
