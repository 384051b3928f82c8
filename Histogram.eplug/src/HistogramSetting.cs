/*
 * Bundles histogram display options (date range, bar count, type, bar type, zoom-to-limits and
 * auto-grouping) into one object filled through its constructor.
 */
using QUADETOR.Types;
using System;

namespace Histogram
{
    public class HistogramSetting
    {
        public bool ZoomLimits;
        public byte Type;
        public int BarsCount;
        public DateRange Range;
        public bool AutoGroup;
        public int barType;

        /// <summary>
        /// Copies each argument into its same-named field without checks, so any BarsCount,
        /// including zero or negative, is kept as given.
        /// </summary>
        public HistogramSetting(DateRange Range, int BarsCount, byte Type, bool ZoomLimits, bool AutoGroup, int barType) {
            this.barType = barType;
            this.ZoomLimits = ZoomLimits;
            this.Range = Range;
            this.BarsCount = BarsCount;
            this.Type = Type;
            this.AutoGroup = AutoGroup;
        }
        
        
    }
}
