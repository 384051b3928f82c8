/*
 * Defines UniversalArchiveBase, a non-persistent archive record keyed by a UTC time and
 * measurement name, which converts that time and a read-error counter to and from a byte array.
 * ArchiveStats holds one ArchiveInfo per archive kind, each created empty and replaceable through
 * its property.
 */
using System;
using DevExpress.Xpo;
using QUADETOR;
using QUADETOR.Structures;
using System.Xml.Serialization;
using log4net.Core;
using QUADETOR.DataSets;
using QUADETOR.DPA;
using DevExpress.Data.Filtering;
using QUADETOR.Controls.Graph;
using QUADETOR.GraphExp;

namespace ENVIS.Model
{
	[NonPersistent]
	public class UniversalArchiveBase : QuadetorStructure
	{
		/// <summary>
		/// Composite key; Time is held in UTC and TimeLocal converts it both ways.
		/// </summary>
		[Key, Persistent]
		public UAKey key;

		[NonPersistent]
		[QuantityDescript("record time", "s", "time")]
		public DateTime TimeLocal
		{
			get
			{
				return key.Time.ToLocalTime();
			}
			set
			{
				key.Time = value.ToUniversalTime();
			}
		}

		/// <summary>
		/// While readErrorCount is at most ReadErrorCountMax the period is Int32.MaxValue; only
		/// past that limit does it become 1.
		/// </summary>
		public override int GetRecordPeriod()
		{
			if (readErrorCount <= ReadErrorCountMax)
				return Int32.MaxValue;
			else
				// чтобы можно было дочитать
				return 1;
		}
		public override QUADETOR.Types.DateRange GetDateRange()
		{
			// A single record covers a zero-length range at its own timestamp.
			return new QUADETOR.Types.DateRange(key.Time, key.Time);
		}

		/// <summary>
		/// Stored in one byte, so the count is limited to 0 to 255.
		/// </summary>
		public byte readErrorCount;

		public UniversalArchiveBase(Session session) : base(session) { }

		public override void fromByteArray(ByteArray structure)
		{
			// The counter is reset so decoding starts at byte 0 whatever was read before: a
			// big-endian time, then the error count.
			structure.counter = 0;
			key.Time = structure.read_DateTime_BE();
			readErrorCount = structure.read_u8();
		}
		public override ByteArray toByteArray()
		{
			// The appends follow the same order fromByteArray reads; measName is not written.
			ByteArray res = new ByteArray(9);

			res.append_DateTime_BE(key.Time);
			res.append_u8(readErrorCount);
			return res;
		}
	}



	public struct UAKey
	{
		public DateTime Time;
		public SmpMeasNameDB measName;

		public UAKey(DateTime Time, SmpMeasNameDB Record)
		{
			this.Time = Time;
			this.measName = Record;
		}
	}

	// Класс для получения статистических данных о файле арзиева

	public class ArchiveStats
	{
		ArchiveInfo m_mainArchive = null;
		ArchiveInfo m_pqmainArchive = null;
		ArchiveInfo m_jaltaroArchive = null;
		ArchiveInfo m_pqeventsArchive = null;
		ArchiveInfo m_logArchive = null;

		ArchiveInfo m_Sprofile = null;
		ArchiveInfo m_Mprofile = null;

		ArchiveInfo m_PmaxArchive = null;
		ArchiveInfo m_PqOscilogram = null;
		ArchiveInfo m_PqEventTrendArchive = null;

		/// <summary>
		/// Every slot starts as an empty ArchiveInfo, so getters return non-null until a setter
		/// stores another value, null included.
		/// </summary>
		public ArchiveStats()
			: base()
		{
			m_mainArchive = new ArchiveInfo();
			m_pqeventsArchive = new ArchiveInfo();
			m_pqmainArchive = new ArchiveInfo();
			m_jaltaroArchive = new ArchiveInfo();
			m_logArchive = new ArchiveInfo();

			m_Sprofile = new ArchiveInfo();
			m_Mprofile = new ArchiveInfo();

			m_PmaxArchive = new ArchiveInfo();
			m_PqOscilogram = new ArchiveInfo();
			m_PqEventTrendArchive = new ArchiveInfo();
		}

		public ArchiveInfo LogArchive
		{
			set
			{
				m_logArchive = value;
			}
			get
			{
				return m_logArchive;
			}
		}

		public ArchiveInfo MainArchive
		{
			set
			{
				m_mainArchive = value;
			}
			get
			{
				return m_mainArchive;
			}
		}

		public ArchiveInfo PQMainArchive
		{
			set
			{
				m_pqmainArchive = value;
			}
			get
			{
				return m_pqmainArchive;
			}
		}

		public ArchiveInfo JaltaroArchive
		{
			set
			{
				m_jaltaroArchive = value;
			}
			get
			{
				return m_jaltaroArchive;
			}
		}

		public ArchiveInfo PQEventsArchive
		{
			set
			{
				m_pqeventsArchive = value;
			}
			get
			{
				return m_pqeventsArchive;
			}
		}

		public ArchiveInfo Sprofile
		{
			set
			{
				m_Sprofile = value;
			}
			get
			{
				return m_Sprofile;
			}
		}

		public ArchiveInfo Mprofile
		{
			set
			{
				m_Mprofile = value;
			}
			get
			{
				return m_Mprofile;
			}
		}

		public ArchiveInfo PmaxArchive
		{
			set
			{
				m_PmaxArchive = value;
			}
			get
			{
				return m_PmaxArchive;
			}
		}

		public ArchiveInfo PqOscilogram
		{
			set
			{
				m_PqOscilogram = value;
			}
			get
			{
				return m_PqOscilogram;
			}
		}

		public ArchiveInfo PqEventTrendArchive
		{
			set
			{
				m_PqEventTrendArchive = value;
			}
			get
			{
				return m_PqEventTrendArchive;
			}
		}
	}
}
