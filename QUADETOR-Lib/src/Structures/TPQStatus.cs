using QUADETOR.Structures.SMP;
using System;
using System.Collections.Generic;

namespace QUADETOR.Structures
{
    /// <summary>
    /// Výsledný stav PQ za 10 minut
    /// </summary>
    public class TPQStatus
    {
        /// <summary>
        /// Čas začátku vyhodnocované 10minutovky
        /// </summary>
        public DateTime StartTime;

        /// <summary>
        /// Čas konce vyhodnocované 10minutovky
        /// </summary>
        public DateTime EndTime;
        /// <summary>
        /// The status for this 10-minute interval uses the same enum as the weekly result.
        /// </summary>
        public EPQStatusTydne Status;
    }

    /// <summary>
    /// Pairs the 10-minute results with the weekly results built from the same data.
    /// </summary>
    public class PqStatistics
    {
        /// <summary>
        /// Výsledné stavy v 10minutoých cyklech
        /// </summary>
        public List<TPQStatus> PQStatus;

        /// <summary>
        /// Výsledné stavy v týdnech
        /// </summary>
        public List<TWeekStatus> WeekStatus;

        /// <summary>
        /// The lists are stored as given, not copied, so later changes by the caller show through.
        /// </summary>
        public PqStatistics(List<TPQStatus> pqStatus, List<TWeekStatus> weekStatus)
        {
            PQStatus = pqStatus;
            WeekStatus = weekStatus;
        }
    }
}
