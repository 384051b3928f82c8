/*
 * Stores and looks up archive definitions, configurations and status records in SQL Server through
 * an XPO session, with each configuration or status keyed by measurement name and time. The
 * constructor checks the schema and the connection string to decide whether SQL file streaming can
 * be used. Configuration and status lookups follow the same pattern. A time-range query is widened
 * with the nearest record before the range, and if the range is empty it falls back to the nearest
 * record on either side. Large binary columns are copied to a stream in fixed-size chunks using
 * repeated SUBSTRING queries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Data;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using RwMath;
using System.ComponentModel;
using QUADETOR.Types;
using DevExpress.Xpo.DB;
using QUADETOR;

namespace ENVIS.Model {
	public partial class UniDataStoreDB : UniDataStore {
		/// <summary>
		/// True only when the UniArchiveBinPack.Data column exists and the connection string
		/// contains the exact, case-sensitive text "Integrated Security=True".
		/// </summary>
		internal bool canUseSqlFileStreaming;
		readonly bool isDataColumn;
		/// <summary>
		/// Chains to the full constructor with an empty user Guid and null credentials.
		/// </summary>
		public UniDataStoreDB(Session s) : this(s, Guid.Empty, null, null) { }
		public Session s;
		List<int> sesL = new List<int>();
		public Stopwatch sw = new Stopwatch();
		public SaveRecordD saveRecordD;
		public int cntr;
		public UniDataStoreDB(Session s, Guid envisUser, string eUser, string ePsw) : base(envisUser, eUser, ePsw) {
			this.s = s;
			object co = s.ExecuteScalar("SELECT 1 FROM [INFORMATION_SCHEMA].[COLUMNS] WHERE TABLE_NAME = 'UniArchiveBinPack' and COLUMN_NAME = 'Data' and TABLE_SCHEMA='dbo'");
			// The probe returns the int 1 when the column exists and null when it does not, so a
			// missing column leaves isDataColumn false.
			isDataColumn = co is int icols && icols == 1;
			canUseSqlFileStreaming = isDataColumn && s.ConnectionString.Contains(@"Integrated Security=True");
		}
		#region UniArchiveDefinition
		/// <summary>
		/// Deduplicates definitions. It first narrows by CRC and then confirms with an exact text
		/// match of TypeXML, because different XML can share a CRC. On a match, nua's tbd is copied
		/// onto the stored object, which is returned, and nua is not saved. Otherwise nua is saved
		/// and returned.
		/// </summary>
		public override UniArchiveDefinition SaveArchiveDef(UniArchiveDefinition nua) {
			Session s = nua.Session;
			// The raw command runs on the same connection and transaction that
			// GetConnectionAndTransaction obtains for the session.
			GetConnectionAndTransaction(s, out var con, out var sqlTransaction);
			// Both sides are cast to nvarchar(max) because SQL Server cannot compare xml values
			// with "=".
			using var cmd = new SqlCommand(@"DECLARE @XmlS nvarchar(max) = cast(@Xml as nvarchar(max));SELECT TOP 1 Id FROM dbo.UniArchiveDefinition WHERE CRC=@crc and cast(TypeXML as nvarchar(max))=@XmlS;", con, sqlTransaction);
			// Precision 10 with scale 0 holds the full uint range (up to 4294967295, ten digits).
			cmd.Parameters.Add(new SqlParameter("@crc", SqlDbType.Decimal) { Precision = 10, Scale = 0, Value = nua.CRC });
			cmd.Parameters.Add("@Xml", SqlDbType.Xml).Value = nua.TypeXML;
			if (cmd.ExecuteScalar() is int id) {
				var old = s.GetObjectByKey<UniArchiveDefinition>(id);
				old.tbd = nua.tbd;
				return old;
			} else {
				nua.Save();
				return nua;
			}
		}
		#endregion //UniArchiveDefinition
		#region Conf
		/// <summary>
		/// Exact match on both time and measurement Id; returns null when no such configuration
		/// exists.
		/// </summary>
		protected override UniConfig FindConf(SmpMeasNameDB rec, DateTime time, Session s) {
			BinaryOperator cond = new BinaryOperator(nameof(UniConfig.key) + ".Time", time);
			cond &= new BinaryOperator(nameof(UniConfig.key) + ".measName", rec.Id);
			return s.FindObject<UniConfig>(cond);
		}
		/// <summary>
		/// Returns every blob with this CRC, since more than one can share it. The collection is
		/// copied into a list and then disposed.
		/// </summary>
		protected override List<UniConfigBin> FindConfData(uint CRC, Session s) {
			BinaryOperator cond = new BinaryOperator("CRC", CRC);
			var tmp = new XPCollection<UniConfigBin>(s, cond);
			List<UniConfigBin> lst = new List<UniConfigBin>(tmp);
			tmp.Dispose();
			return lst;
		}
		protected override UniConfigBin SaveConfDataDS(UniConfigBin cfg) {
			cfg.Save();
			return cfg;
		}
		protected override UniConfig SaveConfDS(UniConfig cfg) {
			cfg.Save();
			return cfg;
		}
		/// <summary>
		/// A null range returns a live, ascending collection of all configurations for the
		/// measurement. Otherwise it returns the configurations inside [DateMin, DateMax], preceded
		/// by the one in effect at DateMin. Example: configurations at 08:00 and 10:00 with range
		/// 09:00–11:00 give 08:00 and 10:00.
		/// </summary>
		public override IList<UniConfig> GetConfs(SmpMeasNameDB rec, DateRange range, Session s) {
			BinaryOperator cond = new BinaryOperator(nameof(UniConfig.key) + ".measName", rec.Id);
			if (range == null) {
				return new XPCollection<UniConfig>(s, cond, new SortProperty(nameof(UniConfig.key) + ".Time", DevExpress.Xpo.DB.SortingDirection.Ascending));
			}
			var condMin = new BinaryOperator(nameof(UniConfig.key) + ".Time", range.DateMin, BinaryOperatorType.GreaterOrEqual);
			var condMax = new BinaryOperator(nameof(UniConfig.key) + ".Time", range.DateMax, BinaryOperatorType.LessOrEqual);
			List<UniConfig> lst = new List<UniConfig>();
			// The cursor fetches objects from the database ten at a time rather than all at once.
			var xpc = new XPCursor(s, typeof(UniConfig), cond & condMin & condMax, new SortProperty(nameof(UniConfig.key) + ".Time", DevExpress.Xpo.DB.SortingDirection.Ascending)) {
				PageSize = 10
			};
			var itr = xpc.GetEnumerator();
			if (itr.MoveNext()) {
				// When the first in-range configuration is exactly at DateMin, it is already the
				// one in effect, so no predecessor is added.
				if ((itr.Current as UniConfig).key.Time > range.DateMin) {
					condMin = new BinaryOperator(nameof(UniConfig.key) + ".Time", range.DateMin, BinaryOperatorType.Less);
					using (var tmp = new XPCollection<UniConfig>(s, cond & condMin, new SortProperty(nameof(UniConfig.key) + ".Time", DevExpress.Xpo.DB.SortingDirection.Descending))) {
						tmp.TopReturnedObjects = 1;
						if (tmp.Count > 0)
							lst.Add(tmp[0]);
					}
				}
				do {
					lst.Add(itr.Current as UniConfig);
				} while (itr.MoveNext());
			}
			// Nothing lies in the range, so the latest configuration before DateMin is used. If
			// none exists, the earliest one after DateMax is used instead. The result can still be
			// empty.
			if (lst.Count == 0) {
				condMin = new BinaryOperator(nameof(UniConfig.key) + ".Time", range.DateMin, BinaryOperatorType.Less);
				using (var tmp = new XPCollection<UniConfig>(s, cond & condMin, new SortProperty(nameof(UniConfig.key) + ".Time", DevExpress.Xpo.DB.SortingDirection.Descending))) {
					tmp.TopReturnedObjects = 1;
					if (tmp.Count > 0)
						lst.Add(tmp[0]);
				}
				if (lst.Count == 0) {
					condMax = new BinaryOperator(nameof(UniConfig.key) + ".Time", range.DateMax, BinaryOperatorType.Greater);
					using (var tmp = new XPCollection<UniConfig>(s, cond & condMax, new SortProperty(nameof(UniConfig.key) + ".Time", DevExpress.Xpo.DB.SortingDirection.Ascending))) {
						tmp.TopReturnedObjects = 1;
						if (tmp.Count > 0)
							lst.Add(tmp[0]);
					}
				}
			}
			return lst;
		}
		/// <summary>
		/// Returns the latest configuration at or before time. If none exists, it returns the
		/// earliest one after time, and null when the measurement has no configurations at all.
		/// </summary>
		public override UniConfig GetConf(SmpMeasNameDB rec, DateTime time, Session s) {
			BinaryOperator cond = new BinaryOperator(nameof(UniConfig.key) + ".measName", rec.Id);
			using (var tmp = new XPCollection<UniConfig>(s, cond & new BinaryOperator(nameof(UniConfig.key) + ".Time", time, BinaryOperatorType.LessOrEqual), new SortProperty(nameof(UniConfig.key) + ".Time", DevExpress.Xpo.DB.SortingDirection.Descending))) {
				tmp.TopReturnedObjects = 1;
				if (tmp.Count >= 1)
					return tmp[0];
			}
			using (var tmp = new XPCollection<UniConfig>(s, cond & new BinaryOperator(nameof(UniConfig.key) + ".Time", time, BinaryOperatorType.Greater), new SortProperty(nameof(UniConfig.key) + ".Time", DevExpress.Xpo.DB.SortingDirection.Ascending))) {
				tmp.TopReturnedObjects = 1;
				if (tmp.Count >= 1)
					return tmp[0];
			}
			return null;
		}
		/// <summary>
		/// Same choice as the other GetConf overload. In addition, nextCfgTime receives the time of
		/// the following configuration, or DateTime.MaxValue when there is none or nothing was
		/// found.
		/// </summary>
		public override UniConfig GetConf(SmpMeasNameDB rec, DateTime time, out DateTime nextCfgTime, Session s) {
			BinaryOperator cond = new BinaryOperator(nameof(UniConfig.key) + ".measName", rec.Id);
			using (var tmp = new XPCollection<UniConfig>(s, cond & new BinaryOperator(nameof(UniConfig.key) + ".Time", time, BinaryOperatorType.LessOrEqual), new SortProperty(nameof(UniConfig.key) + ".Time", DevExpress.Xpo.DB.SortingDirection.Descending))) {
				tmp.TopReturnedObjects = 1;
				if (tmp.Count > 0) {
					// The time is written into the SQL literal only to millisecond precision, so
					// any finer ticks in time are dropped from the comparison.
					var nt = s.ExecuteScalar(@"SELECT TOP 1 [keyTime] FROM dbo.[UniConfig] WHERE keymeasName={0} and [keyTime]>'{1:yyyy-MM-dd HH':'mm':'ss.fff}' ORDER BY [keyTime]".FormatWith(rec.Id, time));
					nextCfgTime = nt is DateTime dt ? dt : DateTime.MaxValue;
					return tmp[0];
				}
			}
			using (var tmp = new XPCollection<UniConfig>(s, cond & new BinaryOperator(nameof(UniConfig.key) + ".Time", time, BinaryOperatorType.Greater), new SortProperty(nameof(UniConfig.key) + ".Time", DevExpress.Xpo.DB.SortingDirection.Ascending))) {
				tmp.TopReturnedObjects = 1;
				if (tmp.Count > 0) {
					// In this branch the returned configuration lies after time, so the next one
					// is searched after that configuration's own time.
					var nt = s.ExecuteScalar(@"SELECT TOP 1 [keyTime] FROM dbo.[UniConfig] WHERE keymeasName={0} and [keyTime]>'{1:yyyy-MM-dd HH':'mm':'ss.fff}' ORDER BY [keyTime]".FormatWith(rec.Id, tmp[0].key.Time));
					nextCfgTime = nt is DateTime dt ? dt : DateTime.MaxValue;
					return tmp[0];
				}
			}
			nextCfgTime = DateTime.MaxValue;
			return null;
		}
		#endregion //Conf
		#region Status
		/// <summary>
		/// Unlike FindConf, this matches the measurement object rather than its Id, and it queries
		/// through rec's session.
		/// </summary>
		protected override UniStatus FindStatus(SmpMeasNameDB rec, DateTime time) {
			BinaryOperator cond = new BinaryOperator(nameof(UniStatus.key) + ".Time", time);
			cond &= new BinaryOperator(nameof(UniStatus.key) + ".measName", rec);
			return rec.Session.FindObject<UniStatus>(cond);
		}
		/// <summary>
		/// Returns every status blob with this CRC. The collection is copied into a list and then
		/// disposed.
		/// </summary>
		protected override List<UniStatusBin> FindStatusData(uint CRC, Session s) {
			BinaryOperator cond = new BinaryOperator("CRC", CRC);
			var tmp = new XPCollection<UniStatusBin>(s, cond);
			List<UniStatusBin> lst = new List<UniStatusBin>(tmp);
			tmp.Dispose();
			return lst;
		}
		protected override UniStatusBin SaveStatusDataDS(UniStatusBin cfg) {
			cfg.Save();
			return cfg;
		}
		protected override UniStatus SaveStatusDS(UniStatus cfg) {
			cfg.Save();
			return cfg;
		}
		/// <summary>
		/// Returns at most MaxCnt records, the oldest first when asc is true and the newest first
		/// otherwise. It queries through the instance field s, not through rec's session.
		/// </summary>
		public override IList<UniStatus> GetStatus(SmpMeasNameDB rec, int MaxCnt, bool asc) {
			BinaryOperator cond = new BinaryOperator(nameof(UniStatus.key) + ".measName", rec.Id);
			var xpc = new XPCollection<UniStatus>(s, cond, new SortProperty(nameof(UniStatus.key) + ".Time", asc ? DevExpress.Xpo.DB.SortingDirection.Ascending : DevExpress.Xpo.DB.SortingDirection.Descending));
			xpc.TopReturnedObjects = MaxCnt;
			return xpc;
		}

		/// <summary>
		/// Latest status at or before time. Unlike GetConf, there is no fallback to a later record,
		/// so it returns null when none exists.
		/// </summary>
		public override UniStatus GetStatus(SmpMeasNameDB rec, DateTime time){
			BinaryOperator cond = new BinaryOperator(nameof(UniStatus.key) + ".measName", rec.Id);
			cond &= new BinaryOperator(nameof(UniStatus.key) + ".Time", time, BinaryOperatorType.LessOrEqual);
			var xpc = new XPCollection<UniStatus>(s, cond, new SortProperty(nameof(UniStatus.key) + ".Time", DevExpress.Xpo.DB.SortingDirection.Descending));
			xpc.TopReturnedObjects = 1;
			if(xpc.Count < 1)
				return null;
			return xpc[0];
		}
		/// <summary>
		/// Same range widening and empty-range fallbacks as GetConfs, applied to status records.
		/// </summary>
		public override IList<UniStatus> GetStatus(SmpMeasNameDB rec, DateRange range, Session s) {
			BinaryOperator cond = new BinaryOperator(nameof(UniStatus.key) + ".measName", rec.Id);
			if (range == null) {
				return new XPCollection<UniStatus>(s, cond, new SortProperty(nameof(UniStatus.key) + ".Time", DevExpress.Xpo.DB.SortingDirection.Ascending));
			}
			var condMin = new BinaryOperator(nameof(UniStatus.key) + ".Time", range.DateMin, BinaryOperatorType.GreaterOrEqual);
			var condMax = new BinaryOperator(nameof(UniStatus.key) + ".Time", range.DateMax, BinaryOperatorType.LessOrEqual);
			List<UniStatus> lst = new List<UniStatus>();
			var xpc = new XPCursor(s, typeof(UniStatus), cond & condMin & condMax, new SortProperty(nameof(UniStatus.key) + ".Time", DevExpress.Xpo.DB.SortingDirection.Ascending)) {
				PageSize = 10
			};
			var itr = xpc.GetEnumerator();
			if (itr.MoveNext()) {
				if ((itr.Current as UniStatus).key.Time > range.DateMin) {
					condMin = new BinaryOperator(nameof(UniStatus.key) + ".Time", range.DateMin, BinaryOperatorType.Less);
					using (var tmp = new XPCollection<UniStatus>(s, cond & condMin, new SortProperty(nameof(UniStatus.key) + ".Time", DevExpress.Xpo.DB.SortingDirection.Descending))) {
						tmp.TopReturnedObjects = 1;
						if (tmp.Count > 0)
							lst.Add(tmp[0]);
					}
				}
				do {
					lst.Add(itr.Current as UniStatus);
				} while (itr.MoveNext());
			}
			if (lst.Count == 0) {
				condMin = new BinaryOperator(nameof(UniStatus.key) + ".Time", range.DateMin, BinaryOperatorType.Less);
				using (var tmp = new XPCollection<UniStatus>(s, cond & condMin, new SortProperty(nameof(UniStatus.key) + ".Time", DevExpress.Xpo.DB.SortingDirection.Descending))) {
					tmp.TopReturnedObjects = 1;
					if (tmp.Count > 0)
						lst.Add(tmp[0]);
				}
				if (lst.Count == 0) {
					condMax = new BinaryOperator(nameof(UniStatus.key) + ".Time", range.DateMax, BinaryOperatorType.Greater);
					using (var tmp = new XPCollection<UniStatus>(s, cond & condMax, new SortProperty(nameof(UniStatus.key) + ".Time", DevExpress.Xpo.DB.SortingDirection.Ascending))) {
						tmp.TopReturnedObjects = 1;
						if (tmp.Count > 0)
							lst.Add(tmp[0]);
					}
				}
			}
			return lst;
		}
		#endregion //Status
		/// <summary>
		/// Deletes every status row for the measurement directly in SQL. Objects already loaded in
		/// sessions are not updated.
		/// </summary>
		public override void ClearStatus(SmpMeasNameDB rec) {
			rec.Session.ExecuteNonQuery(@"DELETE FROM dbo.[UniStatus] WHERE keymeasName={0};".FormatWith(rec.Id));
		}
		/// <summary>
		/// Removes status blobs that no UniStatus row references through either its Data or its
		/// Description column. The table-existence check lets this run before UniStatusBin has been
		/// created.
		/// </summary>
		public override void DeleteUnusedStatus(Session s) {
			s.ExecuteNonQuery(@"IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'UniStatusBin' and TABLE_SCHEMA='dbo') DELETE FROM dbo.[UniStatusBin] WHERE (SELECT COUNT(1) FROM dbo.[UniStatus] WHERE dbo.[UniStatusBin].Id = dbo.[UniStatus].Data or dbo.[UniStatusBin].Id = dbo.[UniStatus].Description) = 0;");
		}

		/// <summary>
		/// Builds a criterion that matches the measurement, the archive definition, the archive ID
		/// and the period together.
		/// </summary>
		private CriteriaOperator GetCO(SmpMeasNameDB rec, UniArchiveDefinition uad, byte archID, uint period) {
			return new BinaryOperator("key.measName.Id", rec.Id) &
				new BinaryOperator("ArchDef.Id", uad.Id) &
				new BinaryOperator("key.ArchID", archID) &
				new BinaryOperator("Period", period);
		}
		public const long quadetorF = 96899663134720;
		public const long quadetorT = 96899679911935;
		DateTime LastInfoUpdate = DateTime.MinValue;
		DateTime lt = new DateTime(2000, 1, 1);
		/// <summary>
		/// Copies a binary column into writeStream in BufLen-byte chunks and stops after the first
		/// short chunk. Example: with BufLen 1000 and 2500 bytes, it reads 1000, 1000 and then 500
		/// bytes and stops. A length that is an exact multiple needs one extra query, which returns
		/// an empty array. A null value or a missing row ends the loop before anything is written.
		/// </summary>
		public void WriteDBDataToStream(Stream writeStream, string COLNAME, int BufLen, string TABLE, string WHERE) {
			int dataIndex = 0;
			byte[] reads;
			int read = BufLen;
			int i = 0;
			while (read == BufLen) {
				// SUBSTRING is 1-based, hence dataIndex + 1. Closing brackets in the column and
				// table names are doubled to fit the [ ] quoting, while WHERE is inserted
				// verbatim.
				object rd = s.ExecuteScalar(@"SELECT SUBSTRING([{0}],{1},{2}) FROM dbo.[{3}] WHERE {4}".FormatWith(COLNAME?.Replace("]", "]]"), dataIndex + 1, BufLen, TABLE?.Replace("]", "]]"), WHERE));
				if (!(rd is byte[]))
					break;
				reads = rd as byte[];
				read = reads.Length;
				dataIndex += read;
				writeStream.Write(reads, 0, read);
				i++;
				// Every 40 chunks a full garbage collection runs to release the byte arrays
				// already written.
				if (i % 40 == 0)
					GC.Collect();
			}
			writeStream.Flush();
		}
	}
}
