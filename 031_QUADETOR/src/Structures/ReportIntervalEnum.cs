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
        CONFIGHT,
        // names the reports (017, 027) use besides the above
        _10Min,
        DayNT,
        DayVT,
        klic24,
        Min,
        Max,
        Min240,
        Min480,
        Min960,
        Minvl60,
        TenDays,
        TwoWeek,
        OwnRange,
        ContTab,
        ContGraf,
        ALL,
        Cumulative,
        minut,
        Whole,
        Total,
        // other spellings of the intervals above
        _1Min = Minute,
        _15Min = Minute15,
        _1Hour = Hour,
        Hours = Hour,
        _2Hour = Hour2,
        _4Hour = Hour4,
        _6Hour = Hour6,
        _8Hour = Hour8,
        Days = Day,
        Months = Month
    }
}
