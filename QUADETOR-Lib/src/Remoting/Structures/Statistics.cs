/*
 * Records service statistics: start and last times, a list of down-time ranges and the last
 * database size, with TimeRange describing one interval.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Statistika sluzby
    /// </summary>
    public class Statistics
    {
        public DateTime StartTime { get; set; }

        public DateTime LastTime { get; set; }

        /// <summary>
        /// Items are written as repeated ListOfDownTimes elements directly under Statistics,
        /// without a wrapper element.
        /// </summary>
        [XmlElement("ListOfDownTimes")]
        public List<TimeRange> DownTime { get; set; }

        public double LastDBSize { get; set; }

        public bool ExpectedShutdown { get; set; }
    }

    public class TimeRange
    {
        public DateTime FromTime { get; set; }
        public DateTime ToTime { get; set; }

        public TimeRange()
        {
        }

        public TimeRange(DateTime From, DateTime To)
        {
            FromTime = From;
            ToTime = To;
        }

        /// <summary>
        /// Negative when ToTime precedes FromTime; one minute gives 600,000,000 ticks.
        /// </summary>
        [XmlIgnore]
        public long RangeTicks { get { return (ToTime - FromTime).Ticks; }}


        public override string ToString()
        {
            return FromTime.ToString() + " - " + ToTime.ToString();
        }

        /// <summary>
        /// Same layout as ToString, with format applied to both ends.
        /// </summary>
        public string ToString(string format)
        {
            return FromTime.ToString(format) + " - " + ToTime.ToString(format);
        }
    }
}
