/*
 * Raw-SQL helpers for UniDataStoreDB that run on the connection and transaction obtained for an
 * XPO session. Device-log queries merge ENVDevLog times into continuous spans and read a log
 * file's bytes, returning null when SQL Server reports error 208, whether it arrives directly or
 * wrapped in SchemaCorrectionNeededException. ReadGroupTree builds GroupInfo nodes from reader
 * rows, links children under their parents in a second pass, then counts each child's parent
 * links. A stored batch removes a group subtree only when nothing outside it still refers to it.
 * AddIntRangesCondition turns integer ranges into a SQL condition and adds it to a WhereBuilder.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.Data.SqlClient;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Exceptions;
using QUADETOR.Types;
using DevExpress.Data.Filtering;
using System.Text.RegularExpressions;
using System.Linq;
using System.Runtime.InteropServices;
using log4net;
using System.Collections.Concurrent;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using System.Security.Cryptography;
using static QUADETOR.Types.QUADETORConvert;
namespace ENVIS.Model
{
    public partial class UniDataStoreDB:UniDataStore
    {
        /// <summary>
        /// Turns a Guid into a quoted SQL literal for inline SQL text, with Guid.Empty mapped to
        /// the unquoted keyword null.
        /// </summary>
        internal static string QuotedGuidOrNull(Guid g)
        {
            return g == Guid.Empty ? "null" : "'" + g + "'";
        }
        /// <summary>
        /// Same mapping as QuotedGuidOrNull: Guid.Empty becomes null, and any other value becomes a
        /// quoted literal.
        /// </summary>
        internal static string SqlGuidOrNull(Guid g)
        {
            return g == Guid.Empty ? "null" : "'" + g + "'";
        }
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL string literal; a
        /// null string becomes NULL.
        /// </summary>
        internal static string SqlStringOrNull(string n)
        {
            return n == null ? "NULL" : "'" + n.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Returns log coverage as spans split at gaps longer than minSpaceInHours, or null when
        /// the log table does not exist.
        /// </summary>
        public List<DateRange> GetDeviceLogsIntervals(int minSpaceInHours,DevExpress.Xpo.Session session)
        {
            // The command below is bound to the connection and transaction obtained here for
            // session.
            GetConnectionAndTransaction(session, out var con, out var tr);
            try
            {
                var lst = new List<DateRange>();
                // Each row of the second result is a gap longer than minSpaceInHours: Prev ends one
                // span and Time starts the next. DATEDIFF counts hour boundaries crossed, so with
                // 5, a gap from 10:00 to 20:00 gives the row (10:00, 20:00). minSpaceInHours is
                // put into the SQL text directly as an int.
                using (var cmd = new SqlCommand($"SELECT MIN(Time),MAX(Time) FROM dbo.ENVDevLog;SELECT Prev,Time FROM (SELECT TIME,LAG(Time) OVER(ORDER BY Time ASC) AS Prev FROM dbo.ENVDevLog) a WHERE DATEDIFF(hour,Prev,Time)>{minSpaceInHours}", con, tr))
                {
                    using (var r = cmd.ExecuteReader())
                    {
                        // With no logs the list stays empty. The first span starts at the first
                        // log's Time.
                        if (r.Read() && !r.IsDBNull(0))
                        {
                            var start = r.GetDateTime(0);
                            var last = r.GetDateTime(1);
                            // Each gap closes the current span at its Prev and opens the
                            // next one at its Time.
                            if (r.NextResult())
                            {
                                while (r.Read())
                                {
                                    var end = r.GetDateTime(0);
                                    lst.Add(new DateRange(start, end));
                                    start = r.GetDateTime(1);
                                }
                            }
                            // MAX(Time) from the first result closes the last open span.
                            lst.Add(new DateRange(start, last));
                        }
                    }
                }
                return lst;
            }
            catch (SchemaCorrectionNeededException x)
            {
                // Error 208 is SQL Server's invalid object name, so a missing table gives null,
                // while an existing but empty table gives an empty list.
                if (x.InnerException is SqlException se && se.Number == 208)//na databazi nejsou tabulky
                {
                    return null;
                }
                throw;
            }
            catch (SqlException ex2)
            {
                // Same check for a SqlException that arrives unwrapped.
                if (ex2.Number == 208)//na databazi nejsou tabulky
                {
                    return null;
                }
                throw;
            }
        }
        /// <summary>
        /// Reads the Data column of one ENVDevLogFile row, with the id passed as a parameter. The
        /// result is null when no row matches, when Data is DBNull (the as cast fails) or when the
        /// table is missing.
        /// </summary>
        public byte[] GetDeviceLogFileData(Guid id, DevExpress.Xpo.Session session)
        {
            GetConnectionAndTransaction(session, out var con, out var tr);
            try
            {
                using (var cmd = new SqlCommand("SELECT Data FROM dbo.ENVDevLogFile WHERE Id=@id", con, tr))
                {
                    cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Value = id;
                    return cmd.ExecuteScalar() as byte[];
                }
            }
            catch (SchemaCorrectionNeededException x)
            {
                if(x.InnerException is SqlException se && se.Number == 208)//na databazi nejsou tabulky
                {
                    return null;
                }
                throw;
            }
            catch(SqlException ex2)
            {
                if (ex2.Number == 208)//na databazi nejsou tabulky
                {
                    return null;
                }
                throw;
            }
        }
        
        public static Version CurrentVersion = new Version(1, 2, 0, 14671);
        static bool secondTryU = true;
        static readonly string cmdDelUnusedChildGroups = @"DECLARE @all TABLE(Id uniqueidentifier PRIMARY KEY);
INSERT INTO @all VALUES (@id);
WHILE 1 = 1
BEGIN
	INSERT INTO @all SELECT DISTINCT ChildId FROM dbo.ENVGroupTree t JOIN @all v ON t.ParentId = v.Id LEFT JOIN @all v2 ON v2.Id = t.ChildId WHERE v2.Id IS NULL
    IF @@ROWCOUNT = 0 BREAK;
END

IF NOT EXISTS(SELECT 1 FROM dbo.ENVGroupTree t LEFT JOIN @all al ON t.ParentId = al.Id WHERE t.ChildId = @id AND al.Id IS NULL) AND NOT EXISTS (SELECT 1 FROM dbo.ENVUser WHERE Root = @id)
BEGIN
DECLARE @tbl table (Id uniqueidentifier);
DECLARE @tbl2 table (Id uniqueidentifier);
DECLARE @cur table (Id uniqueidentifier);
DECLARE @cur2 table (Id uniqueidentifier);
DECLARE @idC uniqueidentifier
INSERT INTO @tbl VALUES(@id)
WHILE (SELECT COUNT(1) FROM @tbl)>0
BEGIN
DELETE FROM @tbl2
INSERT INTO @tbl2 SELECT ChildId FROM dbo.ENVGroupTree a INNER JOIN @tbl b ON a.ParentId=b.Id
DELETE dbo.ENVGroupTree FROM dbo.ENVGroupTree g INNER JOIN @tbl a ON a.Id=g.ChildId
DELETE dbo.ENVGroup FROM dbo.ENVGroup g INNER JOIN @tbl a ON a.Id=g.Id
DELETE FROM @tbl

DECLARE cur CURSOR FOR SELECT a.Id FROM @tbl2 a LEFT JOIN dbo.ENVGroupTree c ON a.Id = c.ChildId LEFT JOIN dbo.ENVUser d ON a.Id = d.Root WHERE d.Root IS NULL;
OPEN cur
FETCH NEXT FROM cur INTO @idC
WHILE @@FETCH_STATUS = 0
BEGIN
 IF NOT EXISTS (SELECT 1 FROM dbo.ENVGroupTree WHERE ChildId=@idC) INSERT INTO @tbl VALUES(@idC)--kdyz neexistuje parent tak se muze vymazat
 ELSE
 BEGIN--pokud nejaky existuje tak se musi zjistit jestli existuje nejaky predek mimo mazanou oblast
  DELETE FROM @cur
  INSERT INTO @cur SELECT ParentId FROM dbo.ENVGroupTree WHERE ChildId=@idC and ParentId!=@idC
  WHILE (SELECT COUNT(1) FROM @cur)>0
  BEGIN
   IF EXISTS(SELECT 1 FROM @cur c WHERE NOT EXISTS (SELECT 1 FROM @all a WHERE a.Id = c.Id)) GOTO nemazat
   DELETE FROM @cur2
   INSERT INTO @cur2 SELECT ParentId FROM dbo.ENVGroupTree WHERE ChildId IN (SELECT Id FROM @cur) and ParentId!=@idC
   IF (SELECT COUNT(1) FROM @cur2)=0 BREAK

   IF EXISTS(SELECT 1 FROM @cur2 c WHERE NOT EXISTS (SELECT 1 FROM @all a WHERE a.Id = c.Id)) GOTO nemazat
   DELETE FROM @cur
   INSERT INTO @cur SELECT ParentId FROM dbo.ENVGroupTree WHERE ChildId IN (SELECT Id FROM @cur2) and ParentId!=@idC
  END
  INSERT INTO @tbl VALUES(@idC)
  nemazat:
 END
 FETCH NEXT FROM cur INTO @idC
END
CLOSE cur;
DEALLOCATE cur;

END
DELETE dbo.ENVCfgCfg FROM dbo.ENVCfg c LEFT JOIN dbo.ENVCfgGroup g ON c.Id = g.CfgId LEFT JOIN dbo.ENVCfgCfg x ON c.Id=x.ParentId WHERE g.CfgId IS NULL
DELETE dbo.ENVCfg FROM dbo.ENVCfg c LEFT JOIN dbo.ENVCfgGroup g ON c.Id = g.CfgId LEFT JOIN dbo.ENVCfgCfg x ON c.Id=x.ChildId WHERE g.CfgId IS NULL and x.ChildId is null
END";
        /// <summary>
        /// Adds one to CurrentClones of a link's child for each link it appears in, so a group
        /// under two parents gains 2. Links whose child is not in dir are ignored, and counts add
        /// to existing values.
        /// </summary>
        static internal void CountGroupClones(Dictionary<Guid, GroupInfo> dir, List<GroupLink> linksI)
        {
            foreach (var gl in linksI)
            {
                if (dir.TryGetValue(gl.Child, out var child))
                {
                    child.CurrentClones++;
                }
            }
        }
        /// <summary>
        /// Expects rows of (group Id, nullable parent Id, Name), one per parent link, so a group
        /// with two parents appears twice and reuses its dir entry. Tag holds the parent ids until
        /// the second pass. Returns the node from the last row with a null parent, or null if there
        /// is none.
        /// </summary>
        static internal GroupInfo ReadGroupTree(SqlDataReader r, Dictionary<Guid, GroupInfo> dir, out List<Group> groupsI, out List<GroupLink> linksI)
        {
            object o;
            Guid groupId, pi;
            string name;
            GroupInfo p, rg = null;
            groupsI = new List<Group>();
            linksI = new List<GroupLink>();

            while (r.Read())
            {
                groupId = r.GetGuid(0);
                o = r[1];
                name = r.GetString(2);
                if (!dir.TryGetValue(groupId, out GroupInfo c))
                {
                    c = new GroupInfo() { ID = groupId, Name = name, Subgroups = new List<GroupInfo>(), Tag = new List<Guid>() };
                    dir.Add(groupId, c);
                }
                if (o == null || o is DBNull)
                {
                    rg = c;
                }
                else
                {
                    pi = (Guid)o;
                    (c.Tag as List<Guid>).Add(pi);
                    linksI.Add(new GroupLink() { Parent = pi, Child = groupId });
                }
            }
            // Second pass: each node is added to the Subgroups of every parent found in dir.
            // Parents missing from dir are skipped here, but their links stay in linksI.
            foreach (var c in dir.Values)
            {
                if (c.Tag is List<Guid> l)
                {
                    foreach (var i in l)
                    {
                        if (dir.TryGetValue(i, out p))
                        {
                            p.Subgroups.Add(c);
                        }
                    }
                    // Clears Tag so the parent-id list does not stay on the finished node.
                    c.Tag = null;
                }
                // groupsI gets one entry per dir node, including nodes that were already in dir
                // before this call.
                groupsI.Add(new Group(c.ID, c.Name));
            }
            CountGroupClones(dir, linksI);
            return rg;
        }

        static bool secondTryUG = true;
        public enum MacState
        {

            RangeIsFULL = -1,
            DeviceNotExist = 0,
            Existing = 1,
            FromSameCPUID = 2,
            FromSameDevType = 3,
            New = 4,
        }
        /// <summary>
        /// Times holds start and end pairs at even and odd indexes, so its count must be even.
        /// </summary>
        class ArchInfo
        {
            public byte archID;
            public List<DateTime> Times;
            public uint Count;
            public override string ToString()
            {
                return $"archID={archID}, Count={Count}, Times={Times?.Count}";
            }
            /// <summary>
            /// With no dr, each pair is returned as it is. Otherwise pairs wholly outside dr are
            /// dropped and the rest are clipped. Example: dr 10:00–18:00 turns 08:00–12:00 into
            /// 10:00–12:00 and drops 19:00–20:00.
            /// </summary>
            public List<DateRange> GetRanges(DateRange dr)
            {
                var ranges = new List<DateRange>();
                var c = Times.Count;

                if (dr == null)
                {
                    for (int i = 0; i < c; i += 2)
                    {
                        ranges.Add(new DateRange(Times[i], Times[i + 1]));
                    }
                }
                else
                {
                    DateTime drmin = dr.DateMin, drmax = dr.DateMax;
                    for (int i = 0; i < c; i += 2)
                    {
                        var d0 = Times[i];
                        var d1 = Times[i + 1];
                        if (d1 < drmin || d0 > drmax) { continue; }
                        if (d0 < drmin) d0 = drmin;
                        if (d1 > drmax) d1 = drmax;
                        ranges.Add(new DateRange(d0, d1));
                    }
                }

                return ranges;
            }
        }
        class RecH
        {
            public SmpMeasNameDB rec;
        }

        /// <summary>
        /// where stays null until the first condition is added; later conditions are joined with "
        /// and ".
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct WhereBuilder
        {
            public string where;
        }

        /// <summary>
        /// Null intervals, or no intervals, leave a.where unchanged. Example: if the fused list is
        /// (0,1),(5,20) and name is X, the result is "X is null or (X&gt;=5 and X&lt;=20) or X in
        /// (0,1)".
        /// </summary>
        static void AddIntRangesCondition(IEnumerable<(int, int)> intervals, string name, ref UniDataStoreDB.WhereBuilder a)
        {
            if (intervals != null)
            {
                intervals = intervals.RangesFuse();
                string s = null;
                int t, s0, s1;
                var inValues = new List<int>();
                foreach (var v in intervals)
                {

                    s0 = v.Item1;
                    s1 = v.Item2;
                    // Reversed bounds are swapped so s0 is always the lower one.
                    if (s1 < s0)
                    {
                        t = s0; s0 = s1; s1 = t;
                    }
                    // A range starting at 0 also matches rows where the column is NULL.
                    if (s0 == 0)
                    {
                        s += name + " is null or ";
                    }
                    // Ranges covering up to three values go into the IN list; wider ones become a
                    // >= and <= pair.
                    t = s1 - s0;
                    if (t == 0) { inValues.Add(s0); continue; }
                    else if (t == 1) { inValues.Add(s0); inValues.Add(s1); continue; }
                    else if (t == 2) { inValues.Add(s0); inValues.Add(s0 + 1); inValues.Add(s1); continue; }
                    s += string.Format("({0}>={1} and {0}<={2}) or ", name, s0, s1);
                }
                // With no IN values, the last " or " (4 characters) is cut off; otherwise the
                // equality or IN clause fills that trailing " or ".
                if (inValues.Count == 0)
                {
                    if (s != null)
                    {
                        s = s.Remove(s.Length - 4);
                    }
                }
                else if (inValues.Count == 1)
                {
                    s += string.Format("{0}={1}", name, inValues[0]);
                }
                else
                {
                    s += name + " in (" + string.Join(",", inValues) + ")";
                }
                if (s != null)
                {
                    if (a.where == null)
                    {
                        a.where = "(" + s + ")";
                    }
                    else
                    {
                        a.where = a.where + " and (" + s + ")";
                    }
                }
            }
        }
    }
}
