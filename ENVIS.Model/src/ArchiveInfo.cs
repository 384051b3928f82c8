/*
 * Holds the size and time span of an archive: a record count and a date range, plus an optional
 * name, a free-form tag object and a show flag. The three-argument constructor chains to the
 * two-argument one, which sets the count and range through their properties, and then adds the
 * name.
 */
using System;
using QUADETOR.Types;

namespace ENVIS.Model
{
    public partial class ArchiveInfo
    {
        public object Tag;
        public String Name;
        private int m_recordCount = 0;
        private QUADETOR.Types.DateRange m_dateRange;
        public bool show = false;

        public ArchiveInfo(int recordCount, DateRange dateRange, String name)
            : this(recordCount, dateRange)
        {
            Name = name;
        }

        public ArchiveInfo(int recordCount, DateRange dateRange)
        {
            DateRange = dateRange;
            RecordCount = recordCount;
        }

        /// <summary>
        /// Leaves the count at zero and every other member at its default, for callers that set the
        /// fields afterwards.
        /// </summary>
        public ArchiveInfo()
        {
        }

        public int RecordCount
        {
            get
            {
                return m_recordCount;
            }
            set
            {
                m_recordCount = value;
            }
        }

        public DateRange DateRange
        {
            get
            {
                return this.m_dateRange;
            }
            set
            {
                m_dateRange = value;
            }
        }
    }
}
