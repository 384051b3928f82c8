using System;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Bits of a main-archive record's flags word (bit 0 first, as FlagsConverter names them).
    /// </summary>
    [Flags]
    public enum SmpRecordFlags
    {
        PowerFailed = 1,
    }
}
