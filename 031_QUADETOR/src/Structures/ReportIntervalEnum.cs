namespace QUADETOR.Structures
{
    /// <summary>
    /// Interval of a report or aggregation, as ReportInterval uses it (same members as
    /// ENVIS.Model.ReportIntervalEnum).
    /// </summary>
    public enum ReportIntervalEnum : byte
    {
        Second,
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Quarter,
        Year,
        AllData,
        Custom,
        Hour6,
        Minute6,
        Minute15,
        Hour2,
        Hour4,
        Hour8,
        Month2,
        Month6,
        Year2,
        Year5,
        Year10,
        Year25,
        Minute5,
        Minute30,
        EXPORTED,
        CONFIGHT
    }
}
