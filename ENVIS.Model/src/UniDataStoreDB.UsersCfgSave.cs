/*
 * Stores and reads user accounts, groups and saved configurations in a SQL Server database.
 * InitUserGroupsTables creates the schema; the other methods query or update it. Each instance
 * method runs its commands on the connection and transaction that GetConnectionAndTransaction
 * returns for the XPO session, so its work takes part in that session's transaction.
 * Configurations are written through SaveCfg and renamed through ModCfgName. GetGroups reads a
 * whole set of groups, with their sub-groups, configurations, roles and filters, in a single round
 * trip.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using static ENVIS.Model.UniDataStore;
using Microsoft.Data.SqlClient;
using DevExpress.Xpo;
using ENVIS.Model.Properties;
using DevExpress.Xpo.DB;


namespace ENVIS.Model
{
	public partial class UniDataStoreDB : UniDataStore
	{
		public bool ChangePassword(Guid userID, string userName, string newPassword, bool changeSysPassword, DevExpress.Xpo.Session session)
		{
			// The command below runs on this connection and transaction, so the update commits or
			// rolls back with the rest of the session's work.
			GetConnectionAndTransaction(session, out var sc, out var tr);
			string s;
			if (changeSysPassword)
			{
				// The OUTPUT clause copies each updated row into @up, so @r counts the rows
				// matching both Id and Login. The SQL Server login is altered only when exactly
				// one row matched. In that case SELECT 1 is the first result set, and
				// ExecuteScalar reads it; otherwise the scalar is @r, which is 0 when the id and
				// login did not match.
				s = "DECLARE @up table(Password binary(32))\r\nUPDATE dbo.ENVUser SET Password=@p OUTPUT deleted.Password INTO @up WHERE Id=@id and Login=@n\r\nDECLARE @r int=(SELECT COUNT(1) FROM @up)\r\nIF @r=1\r\nBEGIN\r\nDeclare @s nvarchar(MAX)='ALTER LOGIN '+QUOTENAME(@n)+' WITH PASSWORD ='+QUOTENAME(@psw,'''');\r\nEXEC(@s);\r\nSELECT 1;\r\nEND\r\nSELECT @r";
			}
			else
			{
				// Updates only the stored hash and returns how many rows matched the Id and Login
				// pair.
				s = "DECLARE @up table(Password binary(32))\r\nUPDATE dbo.ENVUser SET Password=@p OUTPUT deleted.Password INTO @up WHERE Id=@id and Login=@n\r\nSELECT COUNT(1) FROM @up\r\n";
			}
			using (var cmd = new SqlCommand(s, sc, tr))
			{
				cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Value = userID;
				cmd.Parameters.Add("@n", SqlDbType.NVarChar, 128).Value = userName;
				// The table keeps only the 32-byte hash from HashPsw. The plain password in @psw
				// is used only by the ALTER LOGIN branch.
				cmd.Parameters.Add("@p", SqlDbType.Binary, 32).Value = HashPsw(userName, newPassword);
				cmd.Parameters.Add("@psw", SqlDbType.NVarChar, 128).Value = newPassword;
				int count;
				object scalar = cmd.ExecuteScalar();
				// COUNT returns int, so a non-int scalar such as null counts as failure. The
				// method succeeds only when the count is exactly 1.
				bool success = scalar is int;
				if (success)
				{
					count = (int)scalar;
					success = count == 1;
				}
				return success;
			}
		}

		/// <summary>
		/// Runs one batch that creates each table only when OBJECT_ID finds no table of that name.
		/// Repeated calls skip existing tables and never change their columns. Tables are created
		/// before the tables that reference them. ENVFilter and ENVDBUpdates also reference
		/// dbo.SmpMeasNameDB and dbo.DatabaseUpdates, which must already exist when those tables
		/// are created.
		/// </summary>
		public static void InitUserGroupsTables(DevExpress.Xpo.Session s, bool isFS)
		{
			// When isFS is set, the Data columns of ENVFile and ENVDevLogFile become FILESTREAM
			// columns. Both tables declare a ROWGUIDCOL Id.
			string newTable = isFS ? " FILESTREAM" : "";
			string sql = "\r\nIF OBJECT_ID('dbo.ENVGroup', 'U') IS NULL CREATE TABLE dbo.[ENVGroup](Id uniqueidentifier NOT NULL PRIMARY KEY, Name nvarchar(128) NULL)\r\nIF OBJECT_ID('dbo.ENVGroupTree', 'U') IS NULL CREATE TABLE dbo.[ENVGroupTree](\r\n\tParentId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVGroup](Id) ON DELETE CASCADE,\r\n\tChildId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVGroup](Id),\r\n\tINDEX IX_ENVGroupTree_ParentId CLUSTERED (ParentId),\r\n\tINDEX IX_ENVGroupTree_ChildId NONCLUSTERED (ChildId))\r\n\r\nIF OBJECT_ID('dbo.ENVUser', 'U') IS NULL CREATE TABLE dbo.[ENVUser](\r\n\tId uniqueidentifier NOT NULL PRIMARY KEY,\r\n\tLogin nvarchar(128) NOT NULL UNIQUE,\r\n\tPassword binary(32) NOT NULL,\r\n\tEmail nvarchar(320) NULL,\r\n\tEmailVerified datetime2 NULL,\r\n\tPhone nvarchar(20) NULL,\r\n\tPhoneVerified datetime2 NULL,\r\n\tName nvarchar(256) NULL,\r\n\tWeb nvarchar(256) NULL,\r\n\tAddress nvarchar(512) NULL,\r\n\tRegistered datetime2 NULL,\r\n\tUpdateCredentials datetime2 NULL,\r\n\tLastLogin datetime2 NULL,\r\n\tStatus tinyint NULL,\r\n\tRoot uniqueidentifier NULL FOREIGN KEY REFERENCES dbo.ENVGroup(Id))\r\n\r\nIF OBJECT_ID('dbo.ENVRole', 'U') IS NULL CREATE TABLE dbo.[ENVRole](Id uniqueidentifier NOT NULL PRIMARY KEY, Name nvarchar(128) NOT NULL, Note nvarchar(256) NULL)\r\nIF OBJECT_ID('dbo.ENVPermission', 'U') IS NULL CREATE TABLE dbo.[ENVPermission](Id uniqueidentifier NOT NULL PRIMARY KEY, Name nvarchar(128) NOT NULL UNIQUE, Note nvarchar(256) NULL)\r\nIF OBJECT_ID('dbo.ENVPermissionRelation', 'U') IS NULL CREATE TABLE dbo.[ENVPermissionRelation](\r\n\tPermissionId uniqueidentifier NULL FOREIGN KEY REFERENCES dbo.ENVPermission(Id) ON DELETE CASCADE,\r\n\tRoleId uniqueidentifier NULL FOREIGN KEY REFERENCES dbo.ENVRole(Id) ON DELETE CASCADE,\r\n\t[Deny] bit NOT NULL DEFAULT 0)\r\n\r\nIF OBJECT_ID('dbo.ENVUserRelation', 'U') IS NULL CREATE TABLE dbo.[ENVUserRelation](\r\n\tGroupId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVGroup](Id) ON DELETE CASCADE,\r\n\tUserId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVUser](Id) ON DELETE CASCADE,\r\n\tRoleId uniqueidentifier NULL FOREIGN KEY REFERENCES dbo.[ENVRole](Id) ON DELETE CASCADE)\r\n--PRIMARY KEY CLUSTERED (GroupId ASC, UserId ASC, RoleId ASC))\r\n\r\nIF OBJECT_ID('dbo.ENVFilter', 'U') IS NULL CREATE TABLE dbo.[ENVFilter](\r\n\tId uniqueidentifier NOT NULL PRIMARY KEY,\r\n\tGroupId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.ENVGroup(Id) ON DELETE CASCADE,\r\n\tRecordId int NOT NULL FOREIGN KEY REFERENCES dbo.SmpMeasNameDB(Id) ON DELETE CASCADE,\r\n\tArchive tinyInt,\r\n\tData varbinary(max))\r\n\r\nIF OBJECT_ID('dbo.ENVFile', 'U') IS NULL CREATE TABLE dbo.[ENVFile](\r\n\tId uniqueidentifier ROWGUIDCOL NOT NULL PRIMARY KEY,\r\n\tData varbinary(max)" + newTable + " NULL,\r\n\tName nvarchar(256) NOT NULL,\r\n\tDescription nvarchar(256) NOT NULL,\r\n\tCreated datetime2,\r\n\tModified datetime2)\r\n\r\nIF OBJECT_ID('dbo.ENVFileRelation', 'U') IS NULL CREATE TABLE dbo.[ENVFileRelation](\r\n\tGroupId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVGroup](Id) ON DELETE CASCADE,\r\n\tFileId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVFile](Id) ON DELETE CASCADE)\r\n\r\nIF OBJECT_ID('dbo.ENVCfg', 'U') IS NULL CREATE TABLE dbo.[ENVCfg](\r\n\tId uniqueidentifier ROWGUIDCOL NOT NULL PRIMARY KEY,\r\n\tType int NOT NULL,\r\n\tName nvarchar(128) NOT NULL,\r\n\tData varbinary(max) NULL,\r\n\tState varbinary(max) NULL,\r\n\tResult int NOT NULL,\r\n\tCreated datetime2 NOT NULL,\r\n\tCreatedBy uniqueidentifier FOREIGN KEY REFERENCES dbo.[ENVUser](Id) ON DELETE SET NULL,\r\n\tModified datetime2 NOT NULL,\r\n\tModifiedBy uniqueidentifier FOREIGN KEY REFERENCES dbo.[ENVUser](Id),\r\n\tModifiedS datetime2 NOT NULL,\r\n\tModifiedSBy uniqueidentifier FOREIGN KEY REFERENCES dbo.[ENVUser](Id),\r\n)\r\n\r\nIF OBJECT_ID('dbo.ENVCfgGroup', 'U') IS NULL CREATE TABLE dbo.[ENVCfgGroup](\r\n\tGroupId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVGroup](Id) ON DELETE CASCADE,\r\n\tCfgId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVCfg](Id) ON DELETE CASCADE)\r\n\r\nIF OBJECT_ID('dbo.ENVCfgCfg', 'U') IS NULL CREATE TABLE dbo.[ENVCfgCfg](\r\n\tParentId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVCfg](Id) ON DELETE CASCADE,\r\n\tChildId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVCfg](Id))\r\n\r\nIF OBJECT_ID('dbo.ENVCfgUser', 'U') IS NULL CREATE TABLE dbo.[ENVCfgUser](\r\n\tUserId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVUser](Id) ON DELETE CASCADE,\r\n\tCfgId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVCfg](Id) ON DELETE CASCADE)\r\n\r\nIF OBJECT_ID('dbo.ENVDevice', 'U') IS NULL CREATE TABLE dbo.[ENVDevice](\r\n\tId uniqueidentifier NOT NULL PRIMARY KEY,\r\n\tIdCPU uniqueidentifier NULL,\r\n\tPropsType int NULL,\r\n\tDeviceType int NULL,\r\n\tSN int NOT NULL,\r\n\tData varbinary(200) NULL,\r\n\tSName nvarchar(50) NOT NULL,\r\n\tName nvarchar(200) NULL,\r\n\tTime datetime2 NULL,\r\n\tArchives bigint NULL,\r\n\tMAC bigint NULL)\r\n\r\nIF OBJECT_ID('dbo.ENVDevOrg', 'U') IS NULL CREATE TABLE dbo.[ENVDevOrg](\r\n\tId int NOT NULL PRIMARY KEY,\r\n\tFirma nvarchar(255) NOT NULL)\r\n\r\nIF OBJECT_ID('dbo.ENVDevZakazky', 'U') IS NULL CREATE TABLE dbo.[ENVDevZakazky](\r\n\tId int IDENTITY(1,1) NOT NULL PRIMARY KEY,\r\n\tCisloZakazky nvarchar(15) NOT NULL,\r\n\tOrgId int NOT NULL)\r\n\r\nIF OBJECT_ID('dbo.ENVDevLog', 'U') IS NULL CREATE TABLE dbo.[ENVDevLog](\r\n\tTime datetime2 NOT NULL PRIMARY KEY,\r\n\tDeviceId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVDevice](Id) ON DELETE CASCADE,\r\n\tText nvarchar(1000) NOT NULL,\r\n\tUserId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVUser](Id) ON DELETE CASCADE,\r\n\tOnline bit NULL,\r\n\tSeverity tinyint NULL,\r\n\tPriority tinyint NULL,\r\n\tZakazkyId int NULL FOREIGN KEY REFERENCES dbo.[ENVDevZakazky](Id),\r\n\tSessionId uniqueidentifier NULL,\r\n\tSubId uniqueidentifier NULL)\r\n\r\nIF OBJECT_ID('dbo.ENVDevLogFile', 'U') IS NULL CREATE TABLE dbo.[ENVDevLogFile](\r\n\tId uniqueidentifier ROWGUIDCOL NOT NULL PRIMARY KEY,\r\n\tRowTime datetime2 NOT NULL FOREIGN KEY REFERENCES dbo.[ENVDevLog](Time) ON DELETE CASCADE,\r\n\tData varbinary(max)" + newTable + " NULL,\r\n\tName nvarchar(256) NOT NULL)\r\n\r\nIF OBJECT_ID('dbo.ENVDevLogFLink', 'U') IS NULL CREATE TABLE dbo.[ENVDevLogFLink](\r\n\tFileId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVDevLogFile](Id),\r\n\tRowTime datetime2 NOT NULL FOREIGN KEY REFERENCES dbo.[ENVDevLog](Time) ON DELETE CASCADE)\r\n\r\nIF OBJECT_ID('dbo.ENVDevMACRange', 'U') IS NULL CREATE TABLE dbo.[ENVDevMACRange](\r\n\t[From] bigint NOT NULL,\r\n\t[To] bigint NOT NULL PRIMARY KEY,\r\n\tTime datetime2 NOT NULL,\r\n\tUserId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.[ENVUser](Id) ON DELETE CASCADE)\r\n\r\nIF OBJECT_ID('dbo.ENVDBUpdates', 'U') IS NULL CREATE TABLE dbo.[ENVDBUpdates](\r\n\t[Time] datetime2 NOT NULL PRIMARY KEY,\r\n\t[Major] int NOT NULL,\r\n\t[Minor] int NOT NULL,\r\n\t[Build] int NOT NULL,\r\n\t[Revision] int NOT NULL,\r\n\t[UserId] uniqueidentifier NULL FOREIGN KEY REFERENCES dbo.[ENVUser](Id) ON DELETE CASCADE,\r\n\t[Software] int NOT NULL FOREIGN KEY REFERENCES dbo.[DatabaseUpdates]([key]) ON DELETE CASCADE)\r\n\r\nIF OBJECT_ID('dbo.ENVUserGroup', 'U') IS NULL CREATE TABLE dbo.[ENVUserGroup](\r\n\tId uniqueidentifier NOT NULL PRIMARY KEY,\r\n\tName nvarchar(128) NOT NULL)\r\n\r\nIF OBJECT_ID('dbo.ENVUserGroupRealation', 'U') IS NULL CREATE TABLE dbo.[ENVUserGroupRealation](\r\n\tUserId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.ENVUser(Id) ON DELETE CASCADE,\r\n\tGroupId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.ENVUserGroup(Id) ON DELETE CASCADE)\r\n\r\nIF OBJECT_ID('dbo.ENVUserGroupRole', 'U') IS NULL CREATE TABLE dbo.[ENVUserGroupRole](\r\n\tGroupId uniqueidentifier NOT NULL FOREIGN KEY REFERENCES dbo.ENVGroup(Id) ON DELETE CASCADE,\r\n\tUserGroupId uniqueidentifier NULL FOREIGN KEY REFERENCES dbo.ENVUserGroup(Id) ON DELETE CASCADE,\r\n\tRoleId uniqueidentifier NULL FOREIGN KEY REFERENCES dbo.ENVRole(Id) ON DELETE CASCADE)\r\n";
			s.ExecuteNonQuery(sql);
		}

		/// <summary>
		/// Expects column 0 to be the user Id, column 1 the login and column 2 the nullable root
		/// group. Reads until the reader is exhausted.
		/// </summary>
		private Dictionary<Guid, User> ReadUserDir(SqlDataReader r)
		{
			Dictionary<Guid, User> users = new Dictionary<Guid, User>();
			while (r.Read())
			{
				Guid key = r.GetGuid(0);
				User user = new User(key, r.GetString(1));
				Guid root;
				object rootValue = r[2];
				// A NULL root comes back as DBNull, not as a Guid, so it is stored as Guid.Empty.
				bool hasRoot = rootValue is Guid;
				if (hasRoot)
				{
					root = (Guid)rootValue;
				}
				else
				{
					root = Guid.Empty;
				}
				user.root = root;
				// Dictionary.Add throws ArgumentException if the same Id appears twice in the
				// reader.
				users.Add(key, user);
			}
			return users;
		}

		public override bool CanCreateUser(DevExpress.Xpo.Session session)
		{
			try
			{
				GetConnectionAndTransaction(session, out var sc, out var tr);
				// HAS_PERMS_BY_NAME and IS_MEMBER each return 1, 0 or NULL. The bitwise AND yields
				// 1 only when the caller both may alter logins and is in db_owner. For example, 1
				// & 0 gives 0.
				using (var cmd = new SqlCommand("SELECT HAS_PERMS_BY_NAME(null, null, 'ALTER ANY LOGIN') & IS_MEMBER('db_owner')", sc, tr))
				{
					int value;
					object scalar = cmd.ExecuteScalar();
					// A NULL result arrives as DBNull rather than int and is treated as not
					// granted.
					bool granted = scalar is int;
					if (granted)
					{
						value = (int)scalar;
						granted = value == 1;
					}
					else
					{
						granted = false;
					}

					return granted;
				}
			}
			catch(Exception ex)
			{
				// Offline errors are rethrown so the caller can react to the lost connection. Any
				// other error is logged and reported as false.
				if (IsOfflineEx(ex))
				{
					throw;
				}
				log.Error(ex);
			}
			return false;
		}

		/// <summary>
		/// Looks up users by Id. Each Guid is written into the IN list as a quoted literal. Ids
		/// with no matching row are simply absent from the result, and rows come back in whatever
		/// order the server returns them.
		/// </summary>
		public override UserK[] GetUserK(IEnumerable<Guid> users, DevExpress.Xpo.Session session)
		{
			GetConnectionAndTransaction(session, out var sc, out var tr);
			string t = "SELECT Id,Login,Password FROM dbo.[ENVUser] where Id in ('" + string.Join("','", users) + "')";
			List<UserK> res = new List<UserK>();
			Guid id;
			using (var cmd = new SqlCommand(t, sc, tr))
			{
				using (var SD = cmd.ExecuteReader())
				{
					while (SD.Read())
					{
						id = (Guid)SD[0];
						// A NULL login or password becomes null through the as casts.
						res.Add(new UserK(id, SD[1] as string, SD[2] as byte[]));
					}
				}
			}
			return res.ToArray();
		}


		public override UserK[] GetUserK(IEnumerable<string> users, DevExpress.Xpo.Session session)
		{
			GetConnectionAndTransaction(session, out var sc, out var tr);
			List<UserK> res = new List<UserK>();
			Guid id;
			using (var cmd = new SqlCommand(null, sc, tr))
			{
				List<string> names = new List<string>();
				foreach (string user in users)
				{
					string p = "@u" + names.Count;
					// A null name is sent as an empty string, so it matches only a row whose Login
					// is empty.
					cmd.Parameters.Add(p, SqlDbType.NVarChar, 128).Value = user ?? "";
					names.Add(p);
				}
				// With no names the list becomes IN (NULL), which matches no row, so an empty
				// array is returned without a special case.
				cmd.CommandText = "SELECT Id,Login,Password FROM dbo.[ENVUser] where Login in (" + (names.Count > 0 ? string.Join(",", names) : "NULL") + ")";
				using (var SD = cmd.ExecuteReader())
				{
					while (SD.Read())
					{
						id = (Guid)SD[0];
						res.Add(new UserK(id, SD[1] as string, SD[2] as byte[]));
					}
				}
			}
			return res.ToArray();
		}

		private Dictionary<Guid, GroupRow> GetGroups(IEnumerable<Guid> ids, DevExpress.Xpo.Session session)
		{
			string name = "DECLARE @i table (Id uniqueidentifier)\r\nINSERT INTO @i VALUES ('" + string.Join("'),('", ids) + "')\r\nSELECT Id,Name FROM dbo.ENVGroup WHERE Id IN (SELECT Id FROM @i)\r\nSELECT ParentId,ChildId FROM dbo.ENVGroupTree WHERE ParentId IN (SELECT Id FROM @i)\r\nSELECT GroupId,CfgId FROM dbo.ENVCfgGroup WHERE GroupId IN (SELECT Id FROM @i)\r\nSELECT GroupId,RoleId,UserId FROM dbo.ENVUserRelation WHERE GroupId IN (SELECT Id FROM @i)\r\nSELECT GroupId,RecordId,Archive,Data FROM dbo.ENVFilter WHERE GroupId IN (SELECT Id FROM @i)";
			GetConnectionAndTransaction(session, out var sc, out var tr);
			Dictionary<Guid, GroupRow> r = new Dictionary<Guid, GroupRow>();
			using (var cmd = new SqlCommand(name, sc, tr))
			{
				using (var sr = cmd.ExecuteReader())
				{
					while (sr.Read())
					{
						Guid t = (Guid)sr[0];
						// ENVGroup.Id is the primary key, so each group appears once here.
						// Duplicate input ids are collapsed by the IN.
						r.Add(t, new GroupRow(t, sr[1] as string));
					}
					if (sr.NextResult())
					{
						while (sr.Read())
						{
							Guid t = (Guid)sr[0];
							// Rows for groups not present in the first result set are skipped.
							if (r.TryGetValue(t, out var g))
							{
								g.AddSubGroup((Guid)sr[1]);
							}
						}
						if (sr.NextResult())
						{
							while (sr.Read())
							{
								Guid t = (Guid)sr[0];
								if (r.TryGetValue(t, out var g))
								{
									g.AddCfg((Guid)sr[1]);
								}
							}
							if (sr.NextResult())
							{
								while (sr.Read())
								{
									Guid t = (Guid)sr[0];
									if (r.TryGetValue(t, out var g))
									{
										// ENVUserRelation.RoleId is nullable, so a missing role is
										// passed as Guid.Empty.
										g.AddRole((sr[1] as Guid?) ?? Guid.Empty, (Guid)sr[2]);
									}
								}
								if (sr.NextResult())
								{
									while (sr.Read())
									{
										Guid t = (Guid)sr[0];
										if (r.TryGetValue(t, out var g))
										{
											// A NULL RecordId falls back to -1 and a NULL Archive
											// falls back to byte.MaxValue. The filter data may be
											// null.
											g.AddFilter(new ArchiveFilter(t, (sr[1] as int?) ?? -1, (sr[2] as byte?) ?? byte.MaxValue, sr[3] as byte[]));
										}
									}
								}
							}
						}
					}
				}

			}
			return r;
		}

		private Guid SaveCfg(CfgData cfg, bool newID, SqlConnection sc, SqlTransaction tr)
		{
			using (var cmd = new SqlCommand((newID ? "DECLARE @c uniqueidentifier = NEWID();" : null) + "INSERT INTO dbo.ENVCfg(Id,Type,Name,Data,State,Result,Created,CreatedBy,Modified,ModifiedBy,ModifiedS,ModifiedSBy) VALUES(@c,@y,@n,@d,@s,@r,@t,@u,@tm,@um,@ts,@us);SELECT @c", sc, tr))
			{
				if (!newID)
				{
					cmd.Parameters.Add("@c", SqlDbType.UniqueIdentifier).Value = cfg.Id;
				}

				cmd.Parameters.Add("@y", SqlDbType.Int).Value = (int)cfg.Type;
				cmd.Parameters.Add("@n", SqlDbType.NVarChar, 128).Value = cfg.Name;
				// Data and State pass through ZIP and then GetSQL before being bound as varbinary.
				cmd.Parameters.Add("@d", SqlDbType.VarBinary).Value = GetSQL(ZIP(cfg.Data));
				cmd.Parameters.Add("@s", SqlDbType.VarBinary).Value = GetSQL(ZIP(cfg.State));
				cmd.Parameters.Add("@r", SqlDbType.Int).Value = (int)cfg.Result;
				cmd.Parameters.Add("@t", SqlDbType.DateTime2).Value = cfg.Created;
				cmd.Parameters.Add("@u", SqlDbType.UniqueIdentifier).Value = GetSQLID(cfg.CreatedBy);
				cmd.Parameters.Add("@tm", SqlDbType.DateTime2).Value = cfg.Modified;
				cmd.Parameters.Add("@um", SqlDbType.UniqueIdentifier).Value = GetSQLID(cfg.ModifiedBy);
				cmd.Parameters.Add("@ts", SqlDbType.DateTime2).Value = cfg.ModifiedS;
				cmd.Parameters.Add("@us", SqlDbType.UniqueIdentifier).Value = GetSQLID(cfg.ModifiedSBy);
				return (Guid)cmd.ExecuteScalar();
			}
		}

		private byte[] ZIP(byte[] data)
		{
			return data;
		}

		/// <summary>
		/// Data that starts with the three marker bytes and has more than three bytes is inflated
		/// from offset 3 onward as a raw Deflate stream. Any other data, including data of three
		/// bytes or fewer, is returned as it is, and null stays null.
		/// </summary>
		private byte[] UNZIP(byte[] data)
		{
			if (data == null)
			{
				return null;
			}
			if (data.Length > 3 && data[0] == 90 && data[1] == 73 && data[2] == 80)
			{
				using (MemoryStream target = new MemoryStream(data))
				{
					target.Seek(3L, SeekOrigin.Begin);
					using (DeflateStream deflateStream = new DeflateStream(target, CompressionMode.Decompress))
					{
						using (MemoryStream memoryStream = new MemoryStream())
						{
							deflateStream.CopyTo(memoryStream);
							return memoryStream.ToArray();
						}
					}
				}
			}
			return data;
		}

		/// <summary>
		/// Changes only the Name of an existing configuration. If no row has that Id, nothing is
		/// updated and no error is raised.
		/// </summary>
		private void ModCfgName(CfgData cfg, SqlConnection sc, SqlTransaction tr)
		{
			using (var cmd = new SqlCommand("UPDATE dbo.ENVCfg SET Name = @n WHERE Id=@c", sc, tr))
			{
				cmd.Parameters.Add("@c", SqlDbType.UniqueIdentifier).Value = cfg.Id;
				cmd.Parameters.Add("@n", SqlDbType.NVarChar, 128).Value = cfg.Name;
				cmd.ExecuteNonQuery();
			}
		}
	}
}
