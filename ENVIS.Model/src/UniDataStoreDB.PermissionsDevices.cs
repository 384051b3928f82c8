/*
 * Reads and writes the permission, role, group-membership and device tables of the SQL Server
 * store through the connection and transaction that GetConnectionAndTransaction returns for each
 * call. HasPermission and GetRoles read the user, role and permission relations, and
 * ChangeUserRoleForGroup and ChangeRoles replace them with MERGE batches. The device methods keep
 * device rows and the MAC address ranges they draw from. Several batches lock their table with
 * TABLOCKX so that concurrent callers inside a transaction are serialized. ChangeUserRoleForGroup
 * and SaveDevice retry once after a one-time schema change.
 */
namespace ENVIS.Model;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Microsoft.Data.SqlClient;
using System.Data;
using System.Globalization;

public partial class UniDataStoreDB : UniDataStore
{
	/// <summary>
	/// Returns null when a is null and a plain copy of a when b is null; otherwise returns the set
	/// difference, which, like Except, also drops duplicates within a.
	/// </summary>
	private T[] ExceptNA<T>(IEnumerable<T> a, IEnumerable<T> b)
	{
		if (a == null)
			return null;

		if (b == null)
			return a.ToArray();

		return a.Except(b).ToArray();
	}
	public override bool HasPermission(Guid[] groupPath, Guid user, Guid permission, Session session)
	{
		GetConnectionAndTransaction(s, out SqlConnection c, out SqlTransaction t);

		// The path is read from index 0 upward, with each entry taken as the child of the next, as
		// the ENVGroupTree check below shows.
		if (groupPath == null)
			return false;
		int len = groupPath.Length - 1;
		if (len < 0)
			return false;

		var b = new StringBuilder();
		string g;
		// For a path longer than one group, the whole batch runs only if every adjacent pair is a
		// ChildId/ParentId link; if the chain is broken, no result set comes back and the method
		// returns false.
		if (len > 0)
		{
			g = $" IN (@{string.Join(",@", Enumerable.Range(0, len + 1))})";
			b.Append("IF (");
			b.Append(string.Join("\r\nand ", Enumerable.Range(0, len).Select(i => $"EXISTS(SELECT 1 FROM ENVGroupTree WHERE ChildId=@{i} and ParentId=@{i + 1})")));
			b.AppendLine(")");
			b.AppendLine("BEGIN");
		}
		else
			g = "=@0";
		// Four result sets follow: role grants for the user's own memberships, role-less
		// memberships, and then the same two through user groups. The last two appear only when
		// ENVUserGroupRole exists, so NextResult may return false.
		b.Append("SELECT DISTINCT GroupId,[Deny] FROM (SELECT DISTINCT GroupId,RoleId FROM dbo.ENVUserRelation WHERE UserId=@u and GroupID");
		b.Append(g);
		b.AppendLine(") a JOIN (SELECT DISTINCT RoleId,[Deny] FROM dbo.ENVPermissionRelation WHERE PermissionId=@p) b ON a.RoleId=b.RoleId");
		b.Append("SELECT DISTINCT GroupId FROM dbo.ENVUserRelation WHERE UserId = @u and RoleId is NULL and GroupID");
		b.AppendLine(g);
		b.Append("IF OBJECT_ID('dbo.ENVUserGroupRole', 'U') IS NOT NULL SELECT DISTINCT GroupId,[Deny] FROM (SELECT DISTINCT GroupId,RoleId FROM dbo.ENVUserGroupRole WHERE (UserGroupId IN (SELECT GroupId FROM dbo.ENVUserGroupRealation WHERE UserId=@u) or UserGroupId is null) and GroupID");
		b.Append(g);
		b.AppendLine(") a JOIN (SELECT DISTINCT RoleId,[Deny] FROM dbo.ENVPermissionRelation WHERE PermissionId=@p) b ON a.RoleId=b.RoleId");
		b.Append("IF OBJECT_ID('dbo.ENVUserGroupRole', 'U') IS NOT NULL SELECT DISTINCT GroupId FROM dbo.ENVUserGroupRole WHERE RoleId is NULL and (UserGroupId IN (SELECT GroupId FROM dbo.ENVUserGroupRealation WHERE UserId=@u) or UserGroupId is null) and GroupID");
		b.AppendLine(g);
		if (len > 0)
			b.AppendLine("END");
		using var command = new SqlCommand(b.ToString(), c, t);
		command.Parameters.Add("@u", SqlDbType.UniqueIdentifier).Value = user;
		command.Parameters.Add("@p", SqlDbType.UniqueIdentifier).Value = permission;
		for (int i = 0; i <= len; i++)
			command.Parameters.Add("@" + i, SqlDbType.UniqueIdentifier).Value = groupPath[i];
		using var r = command.ExecuteReader();
		var a = new Dictionary<Guid, bool>();
		var h = new HashSet<Guid>();
		Guid gr2;
		bool v;
		bool allowed;
		Guid gr;
		foreach (IDataRecord i in r)
		{
			gr = (Guid)i[0];
			// A group that receives both allow and deny rows ends up as deny, because a true Deny
			// value is never turned back to false.
			if (a.TryGetValue(gr, out v))
			{
				if (!v && (bool)i[1])
					a[gr] = true;
			}
			else
				a.Add(gr, (bool)i[1]);
		}
		if (r.NextResult())
		{
			foreach (IDataRecord i in r)
				h.Add((Guid)i[0]);
		}
		if (r.NextResult())
		{
			foreach (IDataRecord i in r)
			{
				gr = (Guid)i[0];
				if (a.TryGetValue(gr, out v))
				{
					if (!v && (bool)i[1])
						a[gr] = true;
				}
				else
					a.Add(gr, (bool)i[1]);
			}
		}
		if (r.NextResult())
		{
			foreach (IDataRecord i in r)
				h.Add((Guid)i[0]);
		}
		// The closest group with a role decision wins. For the path [A,B,C], where A has nothing
		// and B has one allow and one deny row, the method returns false at B. A role-less
		// membership met first stops the walk, which also gives false.
		for (int i = 0; i <= len; i++)
		{
			gr2 = groupPath[i];
			if (a.TryGetValue(gr2, out allowed))
			{
				return !allowed;
			}
			else if (h.Contains(gr2))
				break;
		}
		return false;
	}
	public override Role[] GetRoles(ICollection<Guid> roleIDs, Session session)
	{
		GetConnectionAndTransaction(s, out SqlConnection c, out SqlTransaction t);
		// A null or empty collection loads every role, a single ID is passed as a parameter, and
		// larger sets are written into an IN list.
		var rs = roleIDs == null ? 0 : roleIDs.Count;
		string query;
		if (rs == 0)
			query = "SELECT Id, Name, Note FROM dbo.ENVRole;SELECT RoleId,PermissionId, [Deny] FROM dbo.ENVPermissionRelation WHERE RoleId is not null and PermissionId is not null";
		else if (rs == 1)
			query = "SELECT Id, Name, Note FROM dbo.ENVRole WHERE Id=@a;SELECT RoleId,PermissionId, [Deny] FROM dbo.ENVPermissionRelation WHERE RoleId=@a and PermissionId is not null";
		else
		{
			var where = $" IN ('{string.Join("','", roleIDs)}')";
			query = $"SELECT Id, Name, Note FROM dbo.ENVRole WHERE Id{where};SELECT RoleId,PermissionId, [Deny] FROM dbo.ENVPermissionRelation WHERE PermissionId is not null and RoleId{where}";
		}
		using var command = new SqlCommand(query, c, t);
		if (rs == 1)
			command.Parameters.Add("@a", SqlDbType.UniqueIdentifier).Value = roleIDs.First();
		var d = new Dictionary<Guid, Role>();
		Guid k;
		using var r = command.ExecuteReader();
		foreach (IDataRecord i in r)
		{
			k = (Guid)i[0];
			d.Add(k, new Role(k, i[1] as string, i[2] as string));
		}
		// The second result set attaches each relation to its already loaded role, and the Deny
		// flag picks PermissionsDeny or Permissions.
		if (r.NextResult())
			foreach (IDataRecord i in r)
			{
				k = (Guid)i[0];
				if ((bool)i[2])
					d[k].PermissionsDeny.Add(new Permission((Guid)i[1]));
				else
					d[k].Permissions.Add(new Permission((Guid)i[1]));
			}
		return d.Values.ToArray();
	}
	public override Guid GetRoot(Guid user, Session session)
	{
		GetConnectionAndTransaction(s, out SqlConnection c, out SqlTransaction t);
		using var command = new SqlCommand("SELECT Root FROM dbo.ENVUser WHERE Id=@g", c, t);
		command.Parameters.Add("@g", SqlDbType.UniqueIdentifier).Value = user;
		// Gives Guid.Empty both when the user row is missing and when Root is NULL, since neither
		// result is a Guid.
		return command.ExecuteScalar() is Guid g ? g : Guid.Empty;
	}
	public override void ChangeUserRoleForGroup(Guid gGroup, IEnumerable<(Guid gUser, Guid gRole)> remove, IEnumerable<(Guid gUser, Guid gRole)> add, Session session)
	{
		GetConnectionAndTransaction(session, out SqlConnection c, out SqlTransaction t);
		// Both lists use the same row shape (group, user, role); SqlGuidOrNull renders the role ID, and the
		// MERGE matches a NULL role against a NULL role so plain memberships also match.
		var removeText = remove != null ? string.Join(",", remove.Select(a => $"(@g,'{a.gUser}',{SqlGuidOrNull(a.gRole)})")) : null;
		var addText = add != null ? string.Join(",", add.Select(a => $"(@g,'{a.gUser}',{SqlGuidOrNull(a.gRole)})")) : null;
		string query;
		// When both lists are null or empty, no command is sent. When both have rows, the removals
		// run before the additions in the same batch.
		if (string.IsNullOrEmpty(removeText))
		{
			if (string.IsNullOrEmpty(addText))
				return;
			query = "MERGE INTO dbo.ENVUserRelation AS t USING (VALUES " + addText + ") AS s(g, u, r) ON t.GroupId = s.g AND t.UserId = s.u AND ((t.RoleId = s.r) OR (t.RoleId IS NULL AND s.r IS NULL)) WHEN NOT MATCHED THEN INSERT (GroupId, UserId, RoleId) VALUES (s.g, s.u, s.r);";
		}
		else if (string.IsNullOrEmpty(addText))
			query = "MERGE INTO dbo.ENVUserRelation AS t USING (VALUES " + removeText + ") AS s(g, u, r) ON t.GroupId = s.g AND t.UserId = s.u AND ((t.RoleId = s.r) OR (t.RoleId IS NULL AND s.r IS NULL)) WHEN MATCHED THEN DELETE;";
		else
			query = "MERGE INTO dbo.ENVUserRelation AS t USING (VALUES " + removeText + ") AS s(g, u, r) ON t.GroupId = s.g AND t.UserId = s.u AND ((t.RoleId = s.r) OR (t.RoleId IS NULL AND s.r IS NULL)) WHEN MATCHED THEN DELETE;" +
				"MERGE INTO dbo.ENVUserRelation AS t USING (VALUES " + addText + ") AS s(g, u, r) ON t.GroupId = s.g AND t.UserId = s.u AND ((t.RoleId = s.r) OR (t.RoleId IS NULL AND s.r IS NULL)) WHEN NOT MATCHED THEN INSERT (GroupId, UserId, RoleId) VALUES (s.g, s.u, s.r);";
		while (true)
		{
			try
			{
				using var c2 = new SqlCommand(query, c, t);
				c2.Parameters.Add("@g", SqlDbType.UniqueIdentifier).Value = gGroup;
				c2.ExecuteNonQuery();
			}
			catch (SqlException e)
			{
				// SQL Server error 515 is a NULL insert into a non-nullable column. Only while
				// secondTryU is set does the method clear it, try to make RoleId nullable while
				// ignoring any failure there, and resend the batch. A second 515 is then rethrown.
				if (!(secondTryU && e.Number == 515))
					throw;
				secondTryU = false;
				try
				{
					using var c2 = new SqlCommand("ALTER TABLE ENVUserRelation ALTER COLUMN RoleId uniqueidentifier NULL;", c, t);
					c2.ExecuteNonQuery();
				}
				catch { }
				continue;
			}
			break;
		}
	}
	public override void ChangeRoles(IEnumerable<Role> roles, Session session)
	{
		GetConnectionAndTransaction(session, out SqlConnection c, out SqlTransaction t);
		var f = string.Join("','", roles.Select(a => a.Id));
		// An empty role sequence returns here without touching the database.
		if (string.IsNullOrEmpty(f))
			return;
		// Every existing relation of the listed roles is deleted first, so the INSERT at the end
		// rebuilds them without duplicates. Permission and role rows are merged before the
		// relation rows are written.
		var query = $"DELETE FROM dbo.ENVPermissionRelation WHERE RoleId IN ('{f}');\r\n";
		var pm = roles.SelectMany(a => a.Permissions.Concat(a.PermissionsDeny)).Distinct().ToArray();
		var ci = CultureInfo.CurrentUICulture;
		string rp;
		try
		{
			// The texts from GetText are built under the invariant UI culture, and the finally
			// block restores the caller's culture even when GetText throws.
			CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
			rp = string.Join(",", pm.Select(p => { var text = p.GetText(true); return $"('{p.Id}',{SqlStringOrNull(text.Item1)},{SqlStringOrNull(text.Item2)})"; }));
		}
		finally
		{
			CultureInfo.CurrentUICulture = ci;
		}
		// For permissions that already exist, only rows whose Note is still NULL are updated; new
		// IDs are inserted.
		if (!string.IsNullOrEmpty(rp))
			query += "MERGE INTO dbo.ENVPermission AS t USING (VALUES " + rp + ") AS s(i, n, d) ON t.Id = s.i WHEN MATCHED AND t.Note is null THEN UPDATE SET t.Note=s.n WHEN NOT MATCHED THEN INSERT(Id, Name, Note) VALUES (s.i, s.n, s.d);\r\n";
		var rr = string.Join(",", roles.Select(r => $"('{r.Id}',{SqlStringOrNull(r.Name)},{SqlStringOrNull(r.Description)})"));
		if (!string.IsNullOrEmpty(rr))
			query += "MERGE INTO dbo.ENVRole AS t USING (VALUES " + rr + ") AS s(i, n, d) ON t.Id = s.i WHEN MATCHED THEN UPDATE SET t.Name=s.n, t.Note=s.d WHEN NOT MATCHED THEN INSERT(Id, Name, Note) VALUES (s.i, s.n, s.d);\r\n";
		// Each relation row holds the permission, the role and 0 for allow or 1 for deny.
		var rl = string.Join(",", roles
			.SelectMany(r => r.Permissions.Select(p => $"('{p.Id}','{r.Id}',0)")
			.Concat(r.PermissionsDeny.Select(p => $"('{p.Id}','{r.Id}',1)"))));
		if (!string.IsNullOrEmpty(rl))
			query += "INSERT INTO dbo.ENVPermissionRelation(PermissionId,RoleId,[Deny]) VALUES " + rl + ";\r\n";
		if (query != null)
		{
			using var command = new SqlCommand(query, c, t);
			command.ExecuteNonQuery();
		}
	}

	/// <summary>
	/// Walks the inner-exception chain and returns true on the first SqlException with that
	/// ErrorCode and Number 0; a chain without one returns false.
	/// </summary>
	public static bool IsOfflineEx(Exception ex)
	{
		do
		{
			if (ex is SqlException e && e.ErrorCode == -2146232060 && e.Number == 0)
				return true;
			ex = ex.InnerException;
		} while (ex != null);
		return false;
	}

	public long GetMAC(Guid device, long from, long to, out MacState state, Session session)
	{
		GetConnectionAndTransaction(session, out SqlConnection c, out SqlTransaction t);
		// The returned state is 0 when the device is missing and 1 when it already has a MAC.
		// States 2 and 3 reuse the highest MAC of a device with the same CPU, or with the same
		// PropsType and DeviceType, and store it on the device. Otherwise the next free MAC in
		// [from,to] is assigned with state 4, or -1 is returned when the range is full. For
		// example, with from 100, to 200 and a highest used value of 150, the device gets 151.
		using var command = new SqlCommand(@"DECLARE @idCPU uniqueidentifier
DECLARE @b int=0;
DECLARE @m bigint
DECLARE @pt int, @dt int, @sn int;
SELECT @m=MAC, @idCPU=IdCPU,@pt=PropsType,@dt=DeviceType,@sn=SN,@b=1 FROM dbo.ENVDevice with(TABLOCKX) WHERE Id=@id
IF (@b=0) SELECT 0,CAST(0 AS bigint)
ELSE IF (@m>0) SELECT 1,@m
ELSE BEGIN
	IF (@idCPU is not null) SELECT @m=max(MAC),@b=2 FROM dbo.ENVDevice WHERE IdCPU=@idCPU and MAC>0
	IF (@pt>0 and @dt>0 and @sn>0 and (@m is null or @m=0)) SELECT @m=max(MAC),@b=3 FROM dbo.ENVDevice WHERE PropsType=@pt and DeviceType=@dt and MAC>0
	IF (@m>0)
	BEGIN
		UPDATE dbo.ENVDevice SET MAC = @m WHERE Id=@id
		SELECT @b,@m
	END
	ELSE BEGIN
		SELECT @m = max(MAC) FROM dbo.ENVDevice WHERE MAC>=@f and MAC<=@t
		IF (@m>=@t) SELECT -1,@m
		ELSE
		BEGIN
			IF(@m>0) SET @m = @m + 1 ELSE SET @m = @f
			UPDATE dbo.ENVDevice SET MAC = @m WHERE Id=@id
			SELECT 4,@m
		END
	END
END", c, t);
		command.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Value = device;
		command.Parameters.Add("@f", SqlDbType.BigInt).Value = from;
		command.Parameters.Add("@t", SqlDbType.BigInt).Value = to;
		using var d = command.ExecuteReader();
		d.Read();
		state = (MacState)d.GetInt32(0);
		var m = d.GetInt64(1);
		// The MAC is returned only when state is above DeviceNotExist; otherwise the result is -1.
		return state > MacState.DeviceNotExist ? m : -1;
	}
	/// <summary>
	/// Reserves Count consecutive addresses after the highest range end handed out so far, starting
	/// at quadetorF when none exists; with a previous end of 1000 and Count 5 it stores and returns
	/// (1001, 1005).
	/// </summary>
	public (long from, long to) GetNewMacRange(Guid user, int Count, Session session)
	{
		if (Count < 1)
			throw new ArgumentOutOfRangeException(nameof(Count), "Count<1!");
		GetConnectionAndTransaction(session, out SqlConnection c, out SqlTransaction t);
		// Invariant formatting writes quadetorF and quadetorT without culture separators. TABLOCKX
		// keeps two callers from reading the same MAX([To]) inside their transactions.
		using (var command = new SqlCommand(FormattableString.Invariant($@"DECLARE @f bigint;
SELECT @f=MAX([To]) FROM dbo.ENVDevMACRange with(TABLOCKX);
if (@f is NULL) SET @f={quadetorF - 1};
if (@f+@c>{quadetorT}) SELECT CAST(-1 AS bigint),CAST(-1 AS bigint)
ELSE BEGIN
INSERT INTO dbo.ENVDevMACRange([From],[To],Time,UserId) VALUES(@f+1,@f+@c,SYSUTCDATETIME(),@u);
SELECT @f+1,@f+@c;END"), c, t))
		{
			command.Parameters.Add("@c", SqlDbType.Int).Value = Count;
			command.Parameters.Add("@u", SqlDbType.UniqueIdentifier).Value = user;
			using (var d = command.ExecuteReader())
			{
				d.Read();
				var f = d.GetInt64(0);
				var m = d.GetInt64(1);
				// A reservation that would end past quadetorT comes back as -1 and is turned into
				// an exception here, and nothing is inserted.
				if (f == -1)
					throw new Exception("Out of QUADETOR MAC Range");
				return (f, m);
			}
		}
	}
	public bool AddMacToRange(Guid user, long MAC, Session session)
	{
		if (MAC < quadetorF || MAC > quadetorT)
			throw new ArgumentOutOfRangeException(nameof(MAC), MAC, $"MAC must be between quadetorF={quadetorF} and quadetorT={quadetorT}");
		GetConnectionAndTransaction(session, out SqlConnection c, out SqlTransaction t);
		// A MAC that already lies in any user's range changes nothing. Otherwise, one of this
		// user's ranges starting at MAC+1 or ending at MAC-1 is widened, or else a new one-address
		// range is added. For example, 1001–1005 with MAC 1000 becomes 1000–1005.
		using var command = new SqlCommand(@"DECLARE @us uniqueidentifier;DECLARE @t bigint;
SELECT @us=UserId FROM dbo.ENVDevMACRange with(TABLOCKX) WHERE [From]<=@m and [To]>=@m
IF(@us is NULL) BEGIN
SELECT @t=[To] FROM dbo.ENVDevMACRange WHERE [From]=@m+1 and UserId=@u
IF(@t is NULL) BEGIN
SELECT @t=[To] FROM dbo.ENVDevMACRange WHERE [To]=@m-1 and UserId=@u
IF(@t is NULL) INSERT INTO dbo.ENVDevMACRange([From],[To],Time,UserId) VALUES(@m,@m,SYSUTCDATETIME(),@u)
ELSE UPDATE dbo.ENVDevMACRange SET [To]=@m WHERE [To]=@t
END ELSE UPDATE dbo.ENVDevMACRange SET [From]=@m WHERE [To]=@t
END", c, t);
		command.Parameters.Add("@m", SqlDbType.BigInt).Value = MAC;
		command.Parameters.Add("@u", SqlDbType.UniqueIdentifier).Value = user;
		// ExecuteNonQuery counts only the INSERT or UPDATE rows, so the result is true only when a
		// range was written.
		return command.ExecuteNonQuery() > 0;
	}
	public bool SaveDeviceByIdent(Guid device, SmpIdentify ident, ulong archvies, Session session, long MAC = long.MaxValue)
	{
		// The device GUID is split into a CPU GUID and a millisecond count, and that count becomes
		// the stored time.
		var cpu = QUADETORConvert.GetUUIDTime(device, out uint ms);
		var time = QUADETORTime.milisecondsToTime(ms);
		return SaveDevice(device, cpu, (int)ident.Identifycation.propsType, ident.Identifycation.deviceType, (int)ident.DeviceNo, ident.toByteArray().bytes, ident.IdentifyString, ident.IdentifyStringL, time, archvies, session, MAC);
	}
	public bool SaveDevice(Guid device, Guid cpu, int propsType, int deviceType, int sn, byte[] data, string sname, string name, DateTime time, ulong archives, Session session, long MAC = long.MaxValue)
	{
		GetConnectionAndTransaction(session, out SqlConnection c, out SqlTransaction t);
		// f allows only one schema repair, and e holds the @r result of the merge.
		bool f = true, e;
		while (true)
			try
			{
				using var c2 = new SqlCommand(@"declare @r bit = 0
merge dbo.ENVDevice with(TABLOCKX) as target using (values(@sn)) as source(sn) on target.Id = @id
when matched then update set IdCPU=@c,PropsType=@pt,DeviceType=@dt,SN=@sn,Data=@d,SName=@ns,Name=@n,Time=@t,Archives=@a,MAC=@m,@r=1
when not matched then insert(Id,IdCPU,PropsType,DeviceType,SN,Data,SName,Name,Time,Archives,MAC) values(@id,@c,@pt,@dt,@sn,@d,@ns,@n,@t,@a,@m);SELECT @r", c, t);
				c2.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Value = device;
				// Sentinel arguments are stored as NULL: Guid.Empty for cpu, 0 for either type,
				// DateTime.MinValue for time, ulong.MaxValue for archives and long.MaxValue for
				// MAC. archives values above long.MaxValue wrap to negative in the cast.
				c2.Parameters.Add("@c", SqlDbType.UniqueIdentifier).Value = cpu == Guid.Empty ? DBNull.Value : cpu;
				c2.Parameters.Add("@pt", SqlDbType.Int).Value = propsType == 0 ? DBNull.Value : propsType;
				c2.Parameters.Add("@dt", SqlDbType.Int).Value = deviceType == 0 ? DBNull.Value : deviceType;
				c2.Parameters.Add("@sn", SqlDbType.Int).Value = sn;
				c2.Parameters.Add("@d", SqlDbType.VarBinary, 200).Value = GetSQL(data);
				c2.Parameters.Add("@ns", SqlDbType.NVarChar, 50).Value = GetSQL(sname);
				c2.Parameters.Add("@n", SqlDbType.NVarChar, 200).Value = GetSQL(name);
				c2.Parameters.Add("@t", SqlDbType.DateTime2).Value = time == DateTime.MinValue ? DBNull.Value : time;
				c2.Parameters.Add("@a", SqlDbType.BigInt).Value = archives == ulong.MaxValue ? DBNull.Value : (long)archives;
				c2.Parameters.Add("@m", SqlDbType.BigInt).Value = MAC == long.MaxValue ? DBNull.Value : MAC;
				// True means an existing row was updated, and false means a new row was inserted.
				e = (bool)c2.ExecuteScalar();
				break;
			}
			catch (DevExpress.Xpo.DB.Exceptions.SchemaCorrectionNeededException ex)
			{
				// SQL Server error 208 is an invalid object name. Whether it arrives wrapped by
				// XPO or as a bare SqlException, the tables are created once through
				// InitUserGroupsTables and the merge is retried. A second 208 is rethrown.
				if (ex.InnerException is SqlException ee && ee.Number == 208 && f)
				{
					f = false;
					InitUserGroupsTables(session, isDataColumn);
					continue;
				}
				throw;
			}
			catch (SqlException ee)
			{
				if (ee.Number == 208 && f)
				{
					f = false;
					InitUserGroupsTables(session, isDataColumn);
					continue;
				}
				throw;
			}
		return e;
	}
}
