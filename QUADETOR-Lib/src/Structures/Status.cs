namespace QUADETOR.Structures
{
    /// <summary>
    /// Device status summary of the universal configuration.
    /// </summary>
    public class Status
    {
        /// <summary>
        /// The universal configuration defines no status block of its own for the summary, so no
        /// row is produced (null, as NAND.GetSummary gives when it has nothing to show).
        /// </summary>
        public static ConfigSummaryString.SummaryRow GetSummary(UniversalConfigs uni)
        {
            return null;
        }
    }

    /// <summary>
    /// Communication counters summary of the universal configuration.
    /// </summary>
    public class CommInfo
    {
        /// <summary>
        /// No communication-counter block is defined for the summary, so no row is produced.
        /// </summary>
        public static ConfigSummaryString.SummaryRow GetSummary(UniversalConfigs uni)
        {
            return null;
        }
    }
}
