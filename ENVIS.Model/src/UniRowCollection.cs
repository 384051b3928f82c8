/*
 * Presents stored archive rows of one record as RowCollection sequences. UniRowCollection streams
 * rows lazily from the store's binary packs and attaches the configuration valid at each row's
 * time. It can begin a transaction at construction, which Dispose commits. The configuration and
 * status collections instead load everything into a list in their constructors and wrap each entry
 * as a UniArchiveBase with the source object in Tag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace ENVIS.Model
{
	/// <summary>
	/// Rows of one universal archive of a record over a range, read pack by pack from a store
	/// (file or database), oldest first. Each row gets the configuration in force at its time.
	/// MaxRows 0 means no limit; Last takes the newest MaxRows rows instead of the oldest.
	/// </summary>
	public class UniRowCollection : RowCollection
	{
		UniDataStore uds;
		SmpMeasNameDB record;
		byte arch;
		DateRange range;
		Session s;
		int MaxRows;
		bool Last;
		/// <summary>
		/// Passed to GetStreamToRead; this is either the context given or the transaction begun in
		/// the constructor.
		/// </summary>
		object txContext;
		/// <summary>
		/// True while this instance owns a transaction it began; Dispose clears it so the commit
		/// happens once.
		/// </summary>
		bool startTr;
		/// <summary>
		/// -1 until Count first enumerates; the number is cached after that and not refreshed.
		/// </summary>
		int _Count = -1;
		/// <summary>
		/// Caches the Last-mode result so the store is read only once for it.
		/// </summary>
		List<QuadetorStructure> lastRows;

		public UniRowCollection(UniDataStore uds, SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, Session s)
			: this(uds, record, archive, range, s, 0, false, false)
		{
		}

		public UniRowCollection(UniDataStore uds, SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, Session s, int MaxRows, bool Last, bool AdjustRange)
			: this(uds, record, archive, range, s, MaxRows, Last, AdjustRange, null, true)
		{
		}

		public UniRowCollection(UniDataStore uds, SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, Session s, int MaxRows, bool Last, bool AdjustRange, object txContext, bool startTr)
		{
			this.uds = uds;
			this.record = record;
			this.arch = (byte)archive.ArchNum;
			this.range = range;
			this.s = s;
			// A negative limit is treated as 0, which means no limit.
			this.MaxRows = MaxRows < 0 ? 0 : MaxRows;
			this.Last = Last;
			this.startTr = startTr;
			// With startTr, the passed txContext is replaced by the newly begun transaction.
			if (startTr)
				txContext = uds.BeginTransaction(s);
			this.txContext = txContext;
		}

		public override bool Descending
		{
			get { return false; }
		}

		public override int Count
		{
			get
			{
				if (_Count < 0)
				{
					int n = 0;
					foreach (var r in this)
						n++;
					_Count = n;
				}
				return _Count;
			}
		}

		public override IEnumerator<QuadetorStructure> GetEnumerator()
		{
			// In Last mode, all rows in range are read without a limit while a queue keeps the
			// newest MaxRows. For example, 10 rows with MaxRows 3 keep rows 8 to 10.
			if (Last && MaxRows > 0)
			{
				if (lastRows == null)
				{
					var q = new Queue<QuadetorStructure>();
					foreach (var r in ReadRows(0))
					{
						q.Enqueue(r);
						if (q.Count > MaxRows)
							q.Dequeue();
					}
					lastRows = q.ToList();
					isLast = true;
				}
				foreach (var r in lastRows)
					yield return r;
				yield break;
			}
			foreach (var r in ReadRows(MaxRows))
				yield return r;
		}

		/// <summary>
		/// Reads packs in the order GetBinPacks yields them and keeps rows within [dMin,dMax]. When
		/// a row beyond the max-th exists, it sets isLast false and stops.
		/// </summary>
		private IEnumerable<QuadetorStructure> ReadRows(int max)
		{
			DateTime dMin = range == null ? DateTime.MinValue : range.DateMin;
			DateTime dMax = range == null ? DateTime.MaxValue : range.DateMax;
			int n = 0;
			UniConfig cfg = null;
			ConfigBase cfgB = null;
			DateTime nextCfg = DateTime.MinValue;
			isLast = true;
			foreach (var pack in uds.GetBinPacks(record, arch, range, s))
			{
				// Empty packs and packs with no archive definition are skipped.
				if (pack.Count == 0 || pack.ArchDef == null)
					continue;
				Stream stream = uds.GetStreamToRead(pack, s, txContext);
				try
				{
					pack.Prepare(stream);
					// A pack starting before the range is entered at the position FindGreater
					// finds for dMin; other packs are read from the start of their stream.
					if (pack.key.Time < dMin)
					{
						DateTime t = dMin;
						pack.SeekToRow(pack.FindGreater(ref t, stream), stream);
					}
					else
						stream.Seek(0, SeekOrigin.Begin);
					UniArchiveBase row;
					while ((row = pack.ReadRow(stream)) != null)
					{
						if (row.Time < dMin)
							continue;
						// A row after dMax ends reading of this pack only; later packs are still
						// opened.
						if (row.Time > dMax)
							break;
						if (max > 0 && n >= max)
						{
							isLast = false;
							yield break;
						}
						// The configuration is looked up only when a row reaches nextCfg, the time
						// the current one stops applying. When no configuration exists, nextCfg
						// becomes MaxValue, so no further lookups are made.
						if (row.Time >= nextCfg)
						{
							cfg = uds.GetConf(record, row.Time, out nextCfg, s);
							cfgB = cfg == null ? null : new ConfigBase(cfg.ToUniversalConfigs());
							if (cfg == null)
								nextCfg = DateTime.MaxValue;
						}
						row.Cfg = cfgB;
						n++;
						yield return row;
					}
				}
				finally
				{
					// Runs even if the caller stops enumerating early, so the stream is always
					// closed and the pack's reference cleared.
					stream.Close();
					pack.stream = null;
				}
			}
		}

		public override void Dispose()
		{
			// Commits only a transaction this instance began, and only once.
			if (s != null && startTr)
			{
				startTr = false;
				uds.CommitTransaction(s);
			}
		}
	}

	/// <summary>The configurations of a record over a range (archive 200), one row each.</summary>
	public class UniCfgRowCollection : RowCollection
	{
		List<QuadetorStructure> rows;

		public UniCfgRowCollection(UniDataStore uds, SmpMeasNameDB record, DateRange range, Session s)
		{
			rows = new List<QuadetorStructure>();
			// Each configuration becomes one row timed at its key, with the converted ConfigBase
			// in Cfg and the UniConfig itself in Tag.
			foreach (UniConfig c in uds.GetConfs(record, range, s))
				rows.Add(new UniArchiveBase(s) { Time = c.key.Time, Cfg = new ConfigBase(c.ToUniversalConfigs()), Tag = c });
			isLast = true;
		}

		public override bool Descending { get { return false; } }
		public override int Count { get { return rows.Count; } }
		public override IEnumerator<QuadetorStructure> GetEnumerator() { return rows.GetEnumerator(); }
	}

	/// <summary>The status entries of a record over a range (archive 201), one row each.</summary>
	public class UniStatusRowCollection : RowCollection
	{
		List<QuadetorStructure> rows;

		public UniStatusRowCollection(UniDataStore uds, SmpMeasNameDB record, DateRange range, Session s)
		{
			rows = new List<QuadetorStructure>();
			// Status rows get no Cfg; the UniStatus is carried in Tag.
			foreach (UniStatus c in uds.GetStatus(record, range, s))
				rows.Add(new UniArchiveBase(s) { Time = c.key.Time, Tag = c });
			isLast = true;
		}

		public override bool Descending { get { return false; } }
		public override int Count { get { return rows.Count; } }
		public override IEnumerator<QuadetorStructure> GetEnumerator() { return rows.GetEnumerator(); }
	}
}
