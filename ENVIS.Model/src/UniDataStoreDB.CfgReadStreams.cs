/*
 * Reads pack spans and configuration rows directly through the session's SQL connection and
 * transaction, and provides the two streams pack data passes through. GetDataRange and ReadCfgData
 * run parameterized commands on that connection. The private readers each drain one result set of
 * a shared reader, so they must be called in the order of the batch's SELECTs. MyMemoryStream
 * holds a small pack whole until CommitBinPack writes it back in one UPDATE. DBStreamX reads a
 * pack row in chunks with SUBSTRING and appends every write to [DataBuf].
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Microsoft.Data.SqlClient;
using QUADETOR.Types;

namespace ENVIS.Model
{
	public partial class UniDataStoreDB : UniDataStore
	{
		/// <summary>
		/// The SQL transaction the session's explicit transaction runs in; null outside one and
		/// when the session has no SQL Server connection.
		/// </summary>
		public static SqlTransaction GetTransaction(Session s)
		{
			// Each step is a null-conditional cast, so a missing session, a different data layer
			// or store type, or no open transaction all yield null.
			return ((s?.DataLayer as SimpleDataLayer)?.DataStore as ConnectionProviderSql)?.Transaction as SqlTransaction;
		}

		/// <summary>
		/// The span the stored packs of one archive cover inside the range; isnull tells that no
		/// pack lies in the range (the range is then returned as it was).
		/// </summary>
		public override DateRange GetDataRange(SmpMeasNameDB record, byte archive, DateRange range, Session s, object transaction, out bool isnull)
		{
			GetConnectionAndTransaction(s, out var con, out var tr);
			// A pack overlaps the range when it ends at or after its start and begins at or before
			// its end; MIN and MAX are taken over those rows only.
			using (var cmd = new SqlCommand("SELECT MIN(keyTime), MAX(endTime) FROM dbo.[UniArchiveBinPack] WHERE keymeasName=@r AND keyArchID=@a AND endTime>=@f AND keyTime<=@t", con, tr))
			{
				cmd.Parameters.Add("@r", SqlDbType.Int).Value = record.Id;
				cmd.Parameters.Add("@a", SqlDbType.TinyInt).Value = archive;
				cmd.Parameters.Add("@f", SqlDbType.DateTime2).Value = range.DateMin;
				cmd.Parameters.Add("@t", SqlDbType.DateTime2).Value = range.DateMax;
				using (var r = cmd.ExecuteReader())
				{
					// MIN and MAX over zero rows still return one row, but with NULLs, so the null
					// checks are what detect that no pack overlaps.
					if (r.Read() && !r.IsDBNull(0) && !r.IsDBNull(1))
					{
						isnull = false;
						DateTime min = r.GetDateTime(0), max = r.GetDateTime(1);
						// The span is clamped to the range. For example, range 1:00–2:00 and packs
						// covering 0:30–1:40 give 1:00–1:40.
						return new DateRange(min > range.DateMin ? min : range.DateMin, max < range.DateMax ? max : range.DateMax);
					}
				}
			}
			isnull = true;
			return range;
		}

		/// <summary>
		/// The configurations of dbo.ENVCfg with those ids (unknown ids are left out), each with
		/// its data and its sub-configurations (dbo.ENVCfgCfg), which the result holds as well.
		/// </summary>
		public override Dictionary<Guid, CfgData> ReadCfgData(HashSet<Guid> cID, Session session)
		{
			// A null set yields null, while an empty set yields an empty dictionary without
			// querying.
			if (cID == null)
				return null;
			var result = new Dictionary<Guid, CfgData>();
			if (cID.Count == 0)
				return result;
			GetConnectionAndTransaction(session, out SqlConnection sc, out SqlTransaction tr);
			// Holding the connection object as the lock serializes this batch with any other code
			// that locks the same connection.
			lock (sc)
			{
				using (var cmd = new SqlCommand(null, sc, tr))
				{
					var names = new List<string>();
					foreach (Guid id in cID)
					{
						// Each id gets its own parameter (@c0, @c1, …), and the names are joined
						// into the IN lists below.
						string p = "@c" + names.Count;
						cmd.Parameters.Add(p, SqlDbType.UniqueIdentifier).Value = id;
						names.Add(p);
					}
					string ids = string.Join(",", names);
					cmd.CommandText =
						"SELECT Id,Login,Root FROM dbo.ENVUser\r\n" +
						"SELECT ParentId,ChildId FROM dbo.ENVCfgCfg WHERE ParentId IN (" + ids + ")\r\n" +
						"SELECT Id,Type,Name,Result,Created,Modified,ModifiedS,CreatedBy,ModifiedBy,ModifiedSBy,Data,State FROM dbo.ENVCfg WHERE Id IN (" + ids + ") OR Id IN (SELECT ChildId FROM dbo.ENVCfgCfg WHERE ParentId IN (" + ids + "))";
					var users = new Dictionary<Guid, User>();
					var subs = new List<(Guid parent, Guid child)>();
					using (SqlDataReader dr = cmd.ExecuteReader())
					{
						// First result set: every user, so that creator and modifier ids can be
						// resolved to User objects.
						while (dr.Read())
							users.Add(dr.GetGuid(0), new User(dr.GetGuid(0), dr[1] as string) { root = dr[2] is Guid r ? r : Guid.Empty });
						dr.NextResult();
						while (dr.Read())
							subs.Add((dr.GetGuid(0), dr.GetGuid(1)));
						dr.NextResult();
						// Third result set: the requested configurations plus every direct child
						// of them, so children appear in the result too.
						while (dr.Read())
						{
							CfgData c = ReadCfgInfo(new CfgData(), users, dr);
							c.Data = dr[10] as byte[];
							c.State = dr[11] as byte[];
							// The indexer stores a row once even if it is both requested and a
							// child of another requested row.
							result[c.Id] = c;
						}
					}
					// Runs after the reader is closed. Children are linked to the same objects
					// held in result, and child ids with no ENVCfg row are dropped from SubCfgs.
					foreach (var g in subs.GroupBy(a => a.parent))
						if (result.TryGetValue(g.Key, out var c))
							c.SubCfgs = g.Select(a => result.TryGetValue(a.child, out var s) ? s : null).Where(a => a != null).ToArray();
				}
			}
			return result;
		}

		#region GetAllGroupInfos readers (result sets in the order of its command text)
		/// <summary>Id,Type,Name,Result,Created,Modified,ModifiedS,CreatedBy,ModifiedBy,ModifiedSBy of dbo.ENVCfg.</summary>
		private static Dictionary<Guid, CfgInfo> ReadCfgDir(Dictionary<Guid, User> users, SqlDataReader dr)
		{
			var ret = new Dictionary<Guid, CfgInfo>();
			while (dr.Read())
			{
				CfgInfo c = ReadCfgInfo(new CfgInfo(), users, dr);
				ret[c.Id] = c;
			}
			return ret;
		}

		/// <summary>The current row's Id,Type,Name,Result,Created,Modified,ModifiedS,CreatedBy,ModifiedBy,ModifiedSBy into c.</summary>
		private static T ReadCfgInfo<T>(T c, Dictionary<Guid, User> users, SqlDataReader dr) where T : CfgInfo
		{
			// An empty column or an id not among the loaded users gives null.
			User UserInColumn(int i) => dr[i] is Guid g && users.TryGetValue(g, out var u) ? u : null;
			// A NULL date becomes DateTime.MinValue.
			DateTime DateInColumn(int i) => dr[i] is DateTime d ? d : DateTime.MinValue;
			c.Id = dr.GetGuid(0);
			c.Type = (CfgTypeEnum)Convert.ToInt32(dr[1]);
			c.Name = dr[2] as string;
			// A NULL Result maps to eUnknown instead of being converted.
			c.Result = dr[3] is DBNull ? CfgResultEnum.eUnknown : (CfgResultEnum)Convert.ToInt32(dr[3]);
			c.Created = DateInColumn(4);
			c.Modified = DateInColumn(5);
			c.ModifiedS = DateInColumn(6);
			c.CreatedBy = UserInColumn(7);
			c.ModifiedBy = UserInColumn(8);
			c.ModifiedSBy = UserInColumn(9);
			return c;
		}

		/// <summary>GroupId,CfgId of dbo.ENVCfgGroup; each link counts one clone of the configuration.</summary>
		private static void ReadCfgGroups(Dictionary<Guid, CfgInfo> cfgs, SqlDataReader dr, Dictionary<Guid, GroupInfo> groups)
		{
			while (dr.Read())
			{
				// Links whose group or configuration was not loaded are skipped.
				if (groups.TryGetValue(dr.GetGuid(0), out var g) && cfgs.TryGetValue(dr.GetGuid(1), out var c))
				{
					g.AddCfg(c);
					// The clone count rises once per group link, so a configuration in three
					// groups ends with three more.
					c.CurrentClones++;
				}
			}
		}

		/// <summary>GroupId,UserId,RoleId of dbo.ENVUserRelation.</summary>
		private static void ReadUserGroups(Dictionary<Guid, User> users, SqlDataReader dr, Dictionary<Guid, GroupInfo> groups)
		{
			while (dr.Read())
			{
				if (groups.TryGetValue(dr.GetGuid(0), out var g) && users.TryGetValue(dr.GetGuid(1), out var u))
					(g.Roles ??= new List<RoleUser>()).Add(new RoleUser(dr.IsDBNull(2) ? Guid.Empty : dr.GetGuid(2), u));
			}
		}

		/// <summary>GroupId,UserGroupId,RoleId of dbo.ENVUserGroupRole.</summary>
		private static void ReadUserGGroups(SqlDataReader dr, Dictionary<Guid, GroupInfo> groups)
		{
			// Pairs are collected per group first, so each group's array is rebuilt once rather
			// than once per row.
			var ug = new Dictionary<GroupInfo, List<(Guid, Guid)>>();
			while (dr.Read())
			{
				if (groups.TryGetValue(dr.GetGuid(0), out var g))
				{
					if (!ug.TryGetValue(g, out var l))
						ug.Add(g, l = new List<(Guid, Guid)>());
					l.Add((dr.GetGuid(1), dr.GetGuid(2)));
				}
			}
			foreach (var kv in ug)
				kv.Key.UGRoles = (kv.Key.UGRoles ?? new (Guid, Guid)[0]).Concat(kv.Value).ToArray();
		}
		#endregion

		/// <summary>A group as GetGroups reads it from the database.</summary>
		private class GroupRow
		{
			public Guid Id;
			public string Name;
			public HashSet<Guid> Subgroups;
			public HashSet<Guid> CfgIDs;
			/// <summary>Role to its users.</summary>
			public Dictionary<Guid, List<Guid>> Roles;
			public HashSet<ArchiveFilter> Filters;

			public GroupRow(Guid id, string name)
			{
				Id = id;
				Name = name;
			}
			/// <summary>
			/// The collections stay null until their first Add.
			/// </summary>
			public void AddSubGroup(Guid g) => (Subgroups ??= new HashSet<Guid>()).Add(g);
			public void AddCfg(Guid c) => (CfgIDs ??= new HashSet<Guid>()).Add(c);
			public void AddRole(Guid role, Guid user)
			{
				Roles ??= new Dictionary<Guid, List<Guid>>();
				if (!Roles.TryGetValue(role, out var l))
					Roles.Add(role, l = new List<Guid>());
				l.Add(user);
			}
			public void AddFilter(ArchiveFilter f) => (Filters ??= new HashSet<ArchiveFilter>()).Add(f);
		}

		/// <summary>A memory copy of a small pack, written back whole by CommitBinPack; it refuses to grow past its maximum.</summary>
		private class MyMemoryStream : MemoryStream
		{
			private readonly int max;
			/// <summary>
			/// The initial buffer is capped at 1 MiB. For example, a capacity of 33,000,000
			/// allocates 1,048,576 bytes and grows on demand.
			/// </summary>
			public MyMemoryStream(int capacity, int max) : base(Math.Min(capacity, 1024 * 1024))
			{
				this.max = max;
			}
			public override void Write(byte[] buffer, int offset, int count)
			{
				// The check runs before writing, so an oversize write leaves the content
				// unchanged. Position plus count is computed as a long, so it cannot wrap.
				if (Position + count > max)
					throw new IOException("Pack is too large to be kept in memory");
				base.Write(buffer, offset, count);
			}
		}

		/// <summary>
		/// The data of one pack row in dbo.UniArchiveBinPack ([Data] followed by [DataBuf], or
		/// [DataBuf] alone) read in chunks by SUBSTRING; writes append to [DataBuf].
		/// </summary>
		private class DBStreamX : Stream
		{
			private readonly string where;
			private readonly Session s;
			private readonly bool isDataColumn;
			private long pos;
			/// <summary>
			/// A value of -1 means the length is not yet known; Length queries it once and caches
			/// it.
			/// </summary>
			private long len = -1;

			public DBStreamX(string where, Session s, byte[] txContext, bool isDataColumn, UniDataStoreDB ds)
			{
				this.where = where;
				this.s = s;
				this.isDataColumn = isDataColumn;
			}

			/// <summary>
			/// With the data column, reads see [Data] followed by [DataBuf]; otherwise they see
			/// [DataBuf] alone. A NULL part counts as empty.
			/// </summary>
			private string Col => isDataColumn ? "(ISNULL([Data],0x)+ISNULL([DataBuf],0x))" : "ISNULL([DataBuf],0x)";

			private SqlCommand Cmd(string sql)
			{
				// Commands join the session's transaction, so reads see appends made earlier in
				// it.
				return new SqlCommand(sql, s.Connection as SqlConnection, GetTransaction(s));
			}

			public override bool CanRead => true;
			public override bool CanSeek => true;
			public override bool CanWrite => true;

			public override long Length
			{
				get
				{
					if (len < 0)
						using (var cmd = Cmd("SELECT DATALENGTH(" + Col + ") FROM dbo.[UniArchiveBinPack] WHERE " + where))
						{
							object o = cmd.ExecuteScalar();
							// DATALENGTH returns bigint for max-size columns and int otherwise; a
							// NULL or missing row counts as 0.
							len = o is long l ? l : o is int i ? i : 0;
						}
					return len;
				}
			}

			public override long Position { get => pos; set => pos = value; }

			public override int Read(byte[] buffer, int offset, int count)
			{
				if (count <= 0 || pos >= Length)
					return 0;
				using (var cmd = Cmd("SELECT SUBSTRING(" + Col + ",@o,@c) FROM dbo.[UniArchiveBinPack] WHERE " + where))
				{
					// SUBSTRING is 1-based, so with pos 0 and count 4096 the call returns bytes 1
					// through 4096.
					cmd.Parameters.Add("@o", SqlDbType.BigInt).Value = pos + 1;
					cmd.Parameters.Add("@c", SqlDbType.Int).Value = count;
					byte[] b = cmd.ExecuteScalar() as byte[];
					if (b == null)
						return 0;
					// Near the end of the data the result can be shorter than count, and only that
					// many bytes are reported.
					Array.Copy(b, 0, buffer, offset, b.Length);
					pos += b.Length;
					return b.Length;
				}
			}

			public override void Write(byte[] buffer, int offset, int count)
			{
				// Appending is only allowed at the end, which is why the pack stream seeks to End
				// before use.
				if (pos != Length)
					throw new NotSupportedException("Pack data can only be appended");
				// Only the requested slice is sent, not the whole caller buffer.
				byte[] b = new byte[count];
				Array.Copy(buffer, offset, b, 0, count);
				using (var cmd = Cmd("UPDATE dbo.[UniArchiveBinPack] SET [DataBuf]=ISNULL([DataBuf],0x)+@b WHERE " + where))
				{
					cmd.Parameters.Add("@b", SqlDbType.VarBinary, -1).Value = b;
					cmd.ExecuteNonQuery();
				}
				pos += count;
				// The cached length was already loaded by the check above, so adding count keeps
				// it in step with the row.
				len += count;
			}

			public override long Seek(long offset, SeekOrigin origin)
			{
				// An End-relative seek may query the length.
				pos = origin == SeekOrigin.Begin ? offset : origin == SeekOrigin.Current ? pos + offset : Length + offset;
				return pos;
			}

			/// <summary>
			/// Nothing is buffered here, because each Write has already executed its UPDATE.
			/// </summary>
			public override void Flush() { }
			public override void SetLength(long value) { throw new NotSupportedException(); }
		}
	}
}
