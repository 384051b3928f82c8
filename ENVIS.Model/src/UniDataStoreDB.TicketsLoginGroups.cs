/*
 * Implements the SQL Server side of tickets, user login and the group tree on a DevExpress XPO
 * session, mostly through plain SQL commands run on the session's connection and transaction.
 * Ticket methods insert rows into dbo.UniTicket, refresh a ticket only when its EditTime changed,
 * and count tickets per record and archive. Login checks a user and password hash and stamps the
 * last login time. GetAllGroupInfos reads eight result sets from one batch, in a fixed order, to
 * build the group tree with configurations, users and filters, and returns a root node with no ID.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Data.OleDb;
using MeasLib;
using System.Data;
using DevExpress.Xpo;
using System.Security.Cryptography;
using Microsoft.Data.SqlClient;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Exceptions;
using QUADETOR.Lib.DT;
using QUADETOR.ENVProgramm.DataEngine3.Report;
using QUADETOR.ENVProgramm.DataEngine.RPC;

namespace ENVIS.Model
{
	public partial class UniDataStoreDB : UniDataStore
	{
		/// <summary>
		/// Returns true when the ticket was deleted or reloaded, and false when the stored EditTime
		/// equals the ticket's, so callers redraw only on change. The commit in finally also runs
		/// on both early returns.
		/// </summary>
		public override bool ReloadTicket(Ticket ticket, out bool deleted)
		{
			deleted = false;
			BeginTransaction(s);
			try
			{
				var cmds = $"SELECT EditTime FROM dbo.UniTicket WHERE Id = {ticket.Id}";
				object res = s.ExecuteScalar(cmds);
				// A missing row or a NULL EditTime counts as deleted.
				if (!(res is DateTime t)) {
					deleted = true;
					return true;
				}
				if (t == ticket.EditTime)
					return false;
				ticket.EditTime = t;
					cmds = $"SELECT Archive,[Column],[From],[To],Graph,Time,[User],Title,Message,Status,CommentsXML FROM dbo.UniTicket WHERE Id = {ticket.Id}";
					object[] vals = s.ExecuteQuery(cmds).ResultSet[0].Rows[0].Values;
					// Columns that come back NULL leave Archive, From, To, Time and Status
					// unchanged, while the string and byte-array fields become null.
					if (vals != null && vals.Length == 11)
                    {
						if (vals[0] is byte)
							ticket.Archive = (byte)vals[0];
						ticket.Column = vals[1] as string;
						if (vals[2] is DateTime)
							ticket.From = (DateTime)vals[2];
						if (vals[3] is DateTime)
							ticket.To = (DateTime)vals[3];
						ticket.Graph = vals[4] as byte[];
						if (vals[5] is DateTime)
							ticket.Time = (DateTime)vals[5];
						ticket.User = vals[6] as string;
						ticket.Title = vals[7] as string;
						ticket.Message = vals[8] as string;
						if (vals[9] is byte)
							ticket.Status = (TicketStatus)(byte)vals[9];
						ticket.CommentsFromXML(vals[10] as string);
                    }
			}
			finally
			{
				CommitTransaction(s);
			}
			return true;
		}

		/// <summary>
		/// Tickets match by database Id alone, whatever the other field values are.
		/// </summary>
		public override bool TicketEqual(Ticket a, Ticket b)
		{
			return a.Id == b.Id;
		}

		/// <summary>
		/// Returns true and sets ticket.Id from OUTPUT INSERTED.Id when a row is written. With
		/// Check set, nothing is inserted if a ticket with the same Time exists, ExecuteScalar
		/// returns null and the method returns false.
		/// </summary>
		public override bool ImportTicket(Ticket ticket, Session s, bool Check)
		{
			GetConnectionAndTransaction(s, out SqlConnection sc, out SqlTransaction tr);
			string sql;
			// Time and EditTime are written with seven fractional digits so the duplicate test on
			// Time can match exactly; From and To keep milliseconds only.
			if (Check)
				sql = string.Format("IF ((SELECT COUNT(1) FROM dbo.UniTicket WHERE Time='{4:yyyy-MM-dd HH':'mm':'ss.fffffff}')=0) INSERT INTO dbo.UniTicket(measName,Archive,[Column],[From],[To],Graph,Time,EditTime,[User],Title,Message,Status,CommentsXML) OUTPUT INSERTED.Id VALUES({0},{1},@p0,'{2:yyyy-MM-dd HH':'mm':'ss.fff}','{3:yyyy-MM-dd HH':'mm':'ss.fff}',@g,'{4:yyyy-MM-dd HH':'mm':'ss.fffffff}','{5:yyyy-MM-dd HH':'mm':'ss.fffffff}',@p1,@p2,@p3,{6},@p4);",
					ticket.Record == null ? "null" : ticket.Record.Id.ToString(),
					ticket.Archive,
					ticket.From,
					ticket.To,
					ticket.Time, ticket.EditTime,
					(byte)ticket.Status);
			else
				sql = string.Format("INSERT INTO dbo.UniTicket(measName,Archive,[Column],[From],[To],Graph,Time,EditTime,[User],Title,Message,Status,CommentsXML) OUTPUT INSERTED.Id VALUES({0},{1},@p0,'{2:yyyy-MM-dd HH':'mm':'ss.fff}','{3:yyyy-MM-dd HH':'mm':'ss.fff}',@g,'{4:yyyy-MM-dd HH':'mm':'ss.fffffff}','{5:yyyy-MM-dd HH':'mm':'ss.fffffff}',@p1,@p2,@p3,{6},@p4);",
					ticket.Record == null ? "null" : ticket.Record.Id.ToString(),
					ticket.Archive,
					ticket.From,
					ticket.To,
					ticket.Time, ticket.EditTime,
					(byte)ticket.Status);
			using (SqlCommand command = new SqlCommand(sql, sc, tr))
			{
				// Text, XML and graph values go in as typed parameters. The dates and numbers
				// above are formatted into the SQL text.
				command.Parameters.Add("@p0", SqlDbType.NVarChar).Value = GetSQL(ticket.Column);
				command.Parameters.Add("@p1", SqlDbType.NVarChar).Value = GetSQL(ticket.User);
				command.Parameters.Add("@p2", SqlDbType.NVarChar).Value = GetSQL(ticket.Title);
				command.Parameters.Add("@p3", SqlDbType.NVarChar).Value = GetSQL(ticket.Message);
				command.Parameters.Add("@p4", SqlDbType.Xml).Value = GetSQL(ticket.CommentsToXML());
				command.Parameters.Add("@g", SqlDbType.VarBinary).Value = GetSQL(ticket.Graph);
				object result = command.ExecuteScalar();
				if (result is int i)
				{
					ticket.Id = i;
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// tableGraf 1 counts tickets without a graph, 2 counts those with one, and any other value
		/// counts all tickets of the record and archive.
		/// </summary>
		public override int GetTicketCount(SmpMeasNameDB record, byte archive, int tableGraf)
		{
			Session s = record.Session;
			string sqlCmd;
			if (tableGraf == 1)
				sqlCmd = $"SELECT Count(1) FROM dbo.UniTicket WHERE measName = {record.Id} and Archive = {archive} and [Graph] is null";
			else if (tableGraf == 2)
				sqlCmd = $"SELECT Count(1) FROM dbo.UniTicket WHERE measName = {record.Id} and Archive = {archive} and [Graph] is not null";
            else
				sqlCmd = $"SELECT Count(1) FROM dbo.UniTicket WHERE measName = {record.Id} and Archive = {archive}";

			return (Int32)s.ExecuteScalar(sqlCmd);
		}

        /// <summary>
        /// Opens the session's connection if it is closed, so raw SqlCommands can run on it inside
        /// the session's own transaction.
        /// </summary>
        void GetConnectionAndTransaction(Session session, out SqlConnection sc, out SqlTransaction tr)
        {
			sc = session.Connection as SqlConnection;
			if (sc.State == System.Data.ConnectionState.Closed)
				sc.Open();
			tr = GetTransaction(session);
		}

		/// <summary>
		/// A single UPDATE finds the user and stamps LastLogin, and OUTPUT returns Id and Status.
		/// No matching row gives Guid.Empty.
		/// </summary>
		public override Guid Login(string ENVISUser, byte[] ENVISPasswordHash, Session session)
		{
			GetConnectionAndTransaction(session, out SqlConnection sc, out SqlTransaction tr);
			try
			{
				using (SqlCommand command = new SqlCommand("UPDATE dbo.ENVUser SET LastLogin=GETUTCDATE() OUTPUT INSERTED.Id,INSERTED.Status WHERE Login = @User and Password = @Psw", sc, tr))
				{
					command.Parameters.Add("@User", System.Data.SqlDbType.NVarChar, 128).Value = ENVISUser;
					command.Parameters.Add("@Psw", System.Data.SqlDbType.Binary, 32).Value = ENVISPasswordHash;
					using (SqlDataReader dr = command.ExecuteReader())
					{
						if (dr.Read())
						{
							object v = dr[1];
							if (v is byte b)
							{
								// Status 1 throws even though the UPDATE has already run in the
								// transaction.
								if (b == (Byte)1)
									throw new Exception(global::Resources.GlobalTR.UserIsDeactiveted);
							}
							v = dr[0];
							return v is Guid id ? id : Guid.Empty;
						}
					}
					return Guid.Empty;
				}
			}
            catch (SchemaCorrectionNeededException ex)
            {
				SqlException exc = ex.InnerException as SqlException;
				// SQL error 208 (invalid object name) means the user table does not exist, which
				// is treated as a failed login rather than an error.
				if (exc != null && exc.Number == 208)
					return Guid.Empty;
                throw;
            }
            catch (SqlException ex)
			{
				if (ex.Number == 208)
					return Guid.Empty;
				throw;
			}
		}

		/// <summary>
		/// Returns null with users null if the batch yields fewer result sets than expected.
		/// </summary>
		public override GroupInfo GetAllGroupInfos(Guid rootID, Session session, out List<User> users)
		{
			users = null;
			SqlConnection sc;
			SqlTransaction tr;
			GetConnectionAndTransaction(session, out sc, out tr);
			const string cmdText =
				"SELECT Id,Login,Root FROM dbo.ENVUser\r\n" +
				"SELECT Id,Name FROM dbo.ENVGroup\r\n" +
				"SELECT ParentId,ChildId FROM dbo.ENVGroupTree\r\n" +
				"SELECT Id,Type,Name,Result,Created,Modified,ModifiedS,CreatedBy,ModifiedBy,ModifiedSBy FROM dbo.ENVCfg\r\n" +
				"SELECT GroupId,CfgId FROM dbo.ENVCfgGroup\r\n" +
				"SELECT GroupId,UserId,RoleId FROM dbo.ENVUserRelation\r\n" +
				"IF OBJECT_ID('dbo.ENVUserGroupRole', 'U') IS NULL SELECT 1 WHERE 1!=1 ELSE SELECT GroupId,UserGroupId,RoleId FROM dbo.ENVUserGroupRole\r\n" +
				"SELECT GroupId,RecordId,Archive,Data FROM dbo.ENVFilter";
			// Locking the connection keeps other threads from running commands on it while this
			// batch's reader is open.
			lock (sc)
			{
				using (SqlCommand command = new SqlCommand(cmdText, sc, tr))
				{
					Dictionary<Guid, GroupInfo> groups = new Dictionary<Guid, GroupInfo>();
					Dictionary<Guid, User> userDict = new Dictionary<Guid, User>();
					HashSet<Guid> userRoots = new HashSet<Guid>() { rootID };
					Dictionary<int, RecH> recSet = new Dictionary<int, RecH>();
					try
					{
						using (SqlDataReader dr = command.ExecuteReader())
						{
							while (dr.Read())
							{
								Guid id = (Guid)dr[0];
								object v = dr[2];
								Guid uroot = v is Guid guid ? guid : Guid.Empty;
								userDict.Add(id, new User(id, dr[1] as string) { root = uroot });
								if (uroot != Guid.Empty)
									userRoots.Add(uroot);
							}
							if (!dr.NextResult())
								return null;

							while (dr.Read())
							{
								Guid id = (Guid)dr[0];
								groups.Add(id, new GroupInfo() { ID = id, Name = dr[1] as string });
							}
							if (!dr.NextResult())
								return null;

							while (dr.Read())
							{
								Guid gr1 = (Guid)dr[0];
								Guid gr2 = (Guid)dr[1];

								GroupInfo gint = groups[gr1];
								GroupInfo gsub = groups[gr2];
								gint.AddSubGroup(gsub);

								// Tag true marks a group that has a parent, and CurrentClones
								// counts how many places it appears in the tree.
								gsub.Tag = true;
								gsub.CurrentClones++;
							}

							//level 1
							List<GroupInfo> ret = groups.Values
								.Where(a => !(a.Tag is bool))
								.ToList();

							// Groups with no parent become top-level nodes; SetUsed marks each one
							// and all of its descendants as reached.
							foreach (GroupInfo h in ret)
							{
								SetUsed(h);
								h.CurrentClones++;
							}

							//other
							List<GroupInfo> rest = groups.Values
								.Where(a => !(a.Tag is byte))
								.ToList();

							// Groups still unreached only have parents inside cycles. Sorting them
							// deepest first, then by name, lets the deepest node become top level
							// and absorb the rest of its cycle.
							foreach (GroupInfo gi in rest)
								gi.SetMaxDepth();

							rest.Sort((a, b) =>
							{
								int result = a.MaxDepth.CompareTo(b.MaxDepth);
								if (result != 0)
									return -result;

								return a.Name.CompareTo(b.Name);
							});

							foreach (GroupInfo gr in rest)
							{
								// Checked again because SetUsed on an earlier group in this loop
								// may already have reached this one.
								if (!(gr.Tag is byte))
								{
									gr.CurrentClones++;
									ret.Add(gr);
									SetUsed(gr);
								}
							}

							// Tag is cleared so later code does not see these marks.
							foreach (KeyValuePair<Guid, GroupInfo> kvp in groups)
								kvp.Value.Tag = null;

							//cfg folders
							if (!dr.NextResult())
								return null;

							Dictionary<Guid, CfgInfo> cfgInfos = ReadCfgDir(userDict, dr);

							//cfg
							if (!dr.NextResult())
								return null;
							ReadCfgGroups(cfgInfos, dr, groups);

							//GI
							GroupInfo roots = new GroupInfo() { Subgroups = ret };
							// The byte-tag test ends the recursion, so subgroup cycles cannot
							// recurse forever.
							void SetUsed(GroupInfo gi)
							{
								if (gi.Tag is byte)
									return;
								gi.Tag = (Byte)0;
								if (gi.Subgroups != null)
									foreach (GroupInfo subg in gi.Subgroups)
										SetUsed(subg);
							}
							//GI

							foreach (var cfg in cfgInfos.Values.Where(a => a.CurrentClones == 0))
								roots.AddCfg(cfg);
							//cfg

							if (!dr.NextResult())
								return null;
							ReadUserGroups(userDict, dr, groups);

							//User rel
							if (!dr.NextResult())
								return null;
							ReadUserGGroups(dr, groups);

							if (!dr.NextResult())
								return null;

							GroupInfo groupInfo;
							while (dr.Read())
							{
								Guid gr = dr.GetGuid(0);
								int recId = dr.GetInt32(1);
								object v = dr.GetValue(2);
								// A NULL archive becomes Byte.MaxValue.
								byte arciveType = (v is byte b) ? b : Byte.MaxValue;
								Byte[] data = dr[3] as Byte[];
								// The first filter row per group sets RecId; every row is kept
								// as a filter.
								if (groups.TryGetValue(gr, out groupInfo))
								{
									// RecId -1 means unset: the first filter row of a group sets
									// RecId, and every row is kept as a filter. Rows whose group
									// is unknown are skipped.
									if (groupInfo.RecId == -1)
										groupInfo.RecId = recId;
									ArchiveFilter af = new ArchiveFilter(gr, recId, arciveType, data);
									if (groupInfo.Filters == null)
										groupInfo.Filters = new List<ArchiveFilter> { af };
									else
										groupInfo.Filters.Add(af);
									// recSet collects each record id once, so each record is
									// loaded only once in finally.
									if (!recSet.ContainsKey(recId))
										recSet.Add(recId, new RecH());
								}
							}
							users = userDict.Values.ToList();
							return roots;
						}
					}
					finally
					{
						// Runs after the reader is disposed, and also on early return or
						// exception, loading every referenced record through the session and
						// giving groups and filters their records.
						foreach (var kvp in recSet)
							kvp.Value.rec = session.GetObjectByKey<SmpMeasNameDB>(kvp.Key);
						foreach (GroupInfo gi in groups.Values)
						{
							if (gi.RecId != -1)
								gi.Record = recSet[gi.RecId].rec;
							if (gi.Filters != null)
								foreach (var f in gi.Filters)
									if (f.recID != -1)
										f.record = recSet[f.recID].rec;
						}
					}
				}
			}
		}
	}
}
