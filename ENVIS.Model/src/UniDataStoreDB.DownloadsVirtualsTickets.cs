/*
 * Persists and queries archive bookkeeping in SQL Server through an XPO Session: download state
 * records (DState), deletion of stored archive packs by date, per-record time indexes built from
 * pack headers, virtual archive parameters, and user tickets. Some methods build XPO criteria and
 * let XPO load objects, while others send SQL text with ids and dates formatted straight into it.
 * Transactions come from the base helpers BeginTransaction, CommitTransaction and
 * RollBackTransaction. For tickets, the server's SYSUTCDATETIME value stored in EditTime acts as a
 * version stamp: deletes and updates succeed only while the caller's EditTime still matches the
 * stored one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using QUADETOR.Lib.Server;
using QUADETOR.Lib.Server.SQL;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Utils;
using QUADETOR.Xml;
using Microsoft.Data.SqlClient;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo;

namespace ENVIS.Model
{
  /// <summary>
  /// Универсальный диспетчер доступа к данным архивов универсального сервера
  /// </summary>
  public partial class UniDataStoreDB : UniDataStore
  {
    /// <summary>
    /// Reports whether any DState row exists for the given object and archive. The object may be a
    /// measurement name, an identify node or an object, and the criteria path climbs to match each
    /// level. Ranges overlap only when endTime is strictly after DateMin and start is at or before
    /// DateMax, so a state ending exactly at DateMin does not count here. LoadDownloadInfo uses
    /// &gt;= for the same test.
    /// </summary>
    public override bool ExistSomeDownloadInfo(IInstrumentList objekt, byte arch, DateRange range, Session s)
    {
      CriteriaOperator crit;
      if (objekt is SmpMeasNameDB)
        crit = new BinaryOperator("key.measName", (objekt as SmpMeasNameDB).Id);
      else if (objekt is SmpIdentifyDB)
        crit = new BinaryOperator("key.measName.identifyDB", (objekt as SmpIdentifyDB).Id);
      else if (objekt is SmpObjectDB)
        crit = new BinaryOperator("key.measName.identifyDB.objekt", (objekt as SmpObjectDB).Id);
      else
        crit = null;

      crit &= new BinaryOperator("key.ArchID", arch);
      if (range != null)
      {
        crit &= new BinaryOperator("endTime", range.DateMin, BinaryOperatorType.Greater);
        crit &= new BinaryOperator("key.Time", range.DateMax, BinaryOperatorType.LessOrEqual);
      }

      return s.FindObject<DState>(crit) != null;
    }

    /// <summary>
    /// Returns the DState objects of one record and archive that overlap the range, or all of them
    /// when range is null.
    /// </summary>
    public override IEnumerable LoadDownloadInfo(SmpMeasNameDB record, byte arch, DateRange range, Session s)
    {
      CriteriaOperator crit = new BinaryOperator("key.measName", record.Id);

      crit &= new BinaryOperator("key.ArchID", arch);
      if (range != null)
      {
        crit &= new BinaryOperator("endTime", range.DateMin, BinaryOperatorType.GreaterOrEqual);
        crit &= new BinaryOperator("key.Time", range.DateMax, BinaryOperatorType.LessOrEqual);
      }

      // The cursor fetches 1000 objects per round trip as it is enumerated, so callers must
      // enumerate while the session is still usable.
      XPCursor dstates = new XPCursor(s, typeof(DState), crit, Array.Empty<SortProperty>());
      dstates.PageSize = 1000;
      return dstates;
    }

    /// <summary>
    /// A null range removes all states of the record and archive. Otherwise it removes those
    /// overlapping the range, with the bounds at millisecond precision. The IF EXISTS guard turns
    /// the delete into a no-op when the DState table has not been created.
    /// </summary>
    public override void RemoveDownloadInfo(SmpMeasNameDB record, byte arch, DateRange range, Session s)
    {
      if (range == null)
        s.ExecuteNonQuery(string.Format("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'Dstate' and TABLE_SCHEMA='dbo') DELETE FROM dbo.DState WHERE keymeasName={0} AND keyArchID={1}", record.Id, arch));
      else
        s.ExecuteNonQuery(string.Format("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'Dstate' and TABLE_SCHEMA='dbo') DELETE FROM dbo.DState WHERE keymeasName={0} AND keyArchID={1} AND [endTime]>='{2:yyyy-MM-dd HH':'mm':'ss.fff}' AND keyTime<='{3:yyyy-MM-dd HH':'mm':'ss.fff}'", record.Id, arch, range.DateMin, range.DateMax));
    }

    /// <summary>
    /// Each state is saved through its own session; no transaction is opened here.
    /// </summary>
    public override void SaveDownloadInfo(List<DState> dstats)
    {
      foreach (DState ds in dstats)
        ((XPBaseObject)ds).Save();
    }

    /// <summary>
    /// Removes archive data of one record between two instants. Whole packs lying inside the range
    /// are deleted in one SQL statement, and packs crossing a bound are trimmed by RemoveByTimeDB.
    /// Equal bounds (all == true) mean a single instant: no transaction is begun and the range is
    /// not narrowed first.
    /// </summary>
    public override void RemoveByDate(SmpMeasNameDB record, byte archive, DateRange range)
    {
      try
      {
        bool all = range.DateMax == range.DateMin;

        if (!all)
        {
          // For a real span the range is narrowed to the data that actually exists. A null or
          // inverted result means there is nothing to remove, so the transaction is closed and the
          // method returns.
          object transaction = BeginTransaction(s);
          range = GetDataRange(record, archive, range, s,transaction, out bool isnull);
          if (range == null || range.DateMin>range.DateMax)
          {
            CommitTransaction(s);
            return;
          }
        }

        // Deletes only packs that start at or after DateMin and end at or before DateMax. With
        // range 10:00–12:00, a pack spanning 10:30–11:30 goes, while one spanning 11:30–12:30
        // stays for trimming below.
        string sqlcommand = $"DELETE FROM dbo.[UniArchiveBinPack] WHERE keymeasName={record.Id} AND keyArchID = {archive} AND keyTime >= '{range.DateMin:yyyy-MM-dd HH':'mm':'ss.fff}' AND endTime <= '{range.DateMax:yyyy-MM-dd HH':'mm':'ss.fff}'";
        int affectedrows = s.ExecuteNonQuery(sqlcommand);

        // At a single instant, a pack that started and ended at that instant was the whole target,
        // so nothing is left to trim.
        if (all && affectedrows > 0)
        {
          if (!all)
            CommitTransaction(s);
          return;
        }

        DateTime min = QUADETORConvert.RoundDownMSDateTime2ToDateTime(range.DateMin);
        DateTime max = QUADETORConvert.RoundDownMSDateTime2ToDateTime(range.DateMax);

        // Selects the packs that still touch the range at either end, both bounds inclusive. After
        // the delete these are packs crossing a bound, or, at a single instant, packs containing
        // it.
        CriteriaOperator crit = new BinaryOperator("key.measName", record.Id);
        crit  &= new BinaryOperator("key.Time", max, BinaryOperatorType.LessOrEqual) & new BinaryOperator("endTime", min, BinaryOperatorType.GreaterOrEqual);
        crit &= new BinaryOperator("key.ArchID", archive);
        XPCollection<UniArchiveBinPack> bp = new XPCollection<UniArchiveBinPack>(s, crit, Array.Empty<SortProperty>());
        if (bp.Count == 0)
        {
          if (!all)
            CommitTransaction(s);
          return;
        }

        // For archive 19 at a single instant, a pack ending exactly at that instant loses its last
        // record through SQL alone. DataBuf.WRITE with an empty value cuts the last Len bytes,
        // Count drops by one, and endTime moves back 1 ms. For example, Count 5, Len 8 and a
        // 40-byte buffer leave bytes 0–31 and Count 4.
        if (archive == 19 && all)
        {
          DateTime maxDate = range.DateMax;
          foreach (UniArchiveBinPack pack in bp)
            if (pack.endTime == maxDate)
            {
              var til = pack.tiL;
              // When the last time-index entry points at the removed record (index == Count - 1),
              // its 12-byte entry at the end of TimeIndexes is cut as well.
              if (til != null && til.Count > 0 && til[til.Count - 1].index == pack.Count - 1)
                sqlcommand = $"UPDATE dbo.UniArchiveBinPack SET DataBuf.WRITE(0x,Datalength(DataBuf)-{pack.Len}, {pack.Len}), Count=Count-1, TimeIndexes.WRITE(0x,Datalength(TimeIndexes)-12, 12), endTime='{pack.endTime.AddMilliseconds(-1):yyyy-MM-dd HH':'mm':'ss.fff}' WHERE keymeasName={record.Id} and keyTime='{pack.key.Time:yyyy-MM-dd HH':'mm':'ss.fff}' and keyArchID={pack.key.ArchID} and Datalength(DataBuf)>0";
              else
                sqlcommand = $"UPDATE dbo.UniArchiveBinPack SET DataBuf.WRITE(0x,Datalength(DataBuf)-{pack.Len}, {pack.Len}), Count=Count-1, endTime='{pack.endTime.AddMilliseconds(-1):yyyy-MM-dd HH':'mm':'ss.fff}' WHERE keymeasName={record.Id} and keyTime='{pack.key.Time:yyyy-MM-dd HH':'mm':'ss.fff}' and keyArchID={pack.key.ArchID} and Datalength(DataBuf)>0";
              // No row updated means the guard on an empty buffer or the key did not match, so
              // trimming falls back to the object method.
              if (s.ExecuteNonQuery(sqlcommand) == 0)
                pack.RemoveByTimeDB(range); // обрезать данные, если пакет шире диапазона
            }
            else
            {
              pack.RemoveByTimeDB(range); // обрезать данные, если пакет шире диапазона
            }
        }
        else
          foreach (UniArchiveBinPack pack in bp)
            pack.RemoveByTimeDB(range); // обрезать данные, если пакет шире диапазона

        // Commits only when this call began the transaction.
        if (!all)
          CommitTransaction(s);
      }
      catch
      {
        // Any failure rolls back and rethrows, so callers see the original exception.
        RollBackTransaction(s);
        throw;
      }
    }

    /// <summary>
    /// Builds, for every record, an array indexed by archive id whose entries hold the total value
    /// count and a list of times read from the packs' TimeIndexes. Only packs with a nonzero Period
    /// are read. Rows arrive sorted by record, archive and start time, so each record and archive
    /// pair forms one consecutive group that is collected while streaming.
    /// </summary>
    private Dictionary<int, ArchInfo[]> GetArchivesInfo(Session s)
    {
      // The array length is the largest SmpArchiveTypes value plus one, so any archive id up to
      // that value can index it directly.
      int maxArch = (int)Enum.GetValues(typeof(SmpArchiveTypes)).Cast<SmpArchiveTypes>().Max() + 1;
      SqlConnection conn = s.Connection as SqlConnection;

      object[] row = new object[6];

      Dictionary<int, ArchInfo[]> res = new Dictionary<int, ArchInfo[]>();
      byte lastarch = 0xFF;

      int currentRecordId;
      int lastRecordId = -1;
      int archDefId;
      int lastArchDefId = -1;
      ByteArray ba;

      List<DateTime> TimesList = null;
      DateTime dt;
      ArchInfo[] ais = null;
      uint cnt = 0;
      int count;

      int lastPeriod = -1;

      ArchInfo ai = null;
      using (SqlCommand cmd = new SqlCommand("SELECT [keymeasName],[keyArchID],[TimeIndexes],[Count],[ArchDef],[Period] FROM dbo.[UniArchiveBinPack] WHERE Period!=0 order by keymeasName asc, keyArchID asc, keyTime asc", conn))
      {
        using (SqlDataReader rdr = cmd.ExecuteReader())
        {
          while (rdr.Read())
          {
            rdr.GetValues(row);
            currentRecordId = (int)row[0];
            var archid = (byte)row[1];
            // When the record or archive changes, the finished ArchInfo gets its times and count,
            // and a new one is started with an empty list.
            if (currentRecordId != lastRecordId || archid != lastarch)
            {
              if (currentRecordId != lastRecordId)
              {
                if (!res.TryGetValue(currentRecordId, out ais))
                {
                  ais = new ArchInfo[maxArch];
                  res.Add(currentRecordId, ais);
                }
                lastRecordId = currentRecordId;
              }

              if (ai != null)
              {
                ai.Times = TimesList;
                ai.Count = cnt;
              }
              ai = new ArchInfo() { archID = archid };
              ais[archid] = ai;
              TimesList = new List<DateTime>();
              cnt = 0;
              lastarch = archid;

              // Resetting lastPeriod makes the next pack store its period and archive definition
              // afresh. A merge cannot happen anyway while TimesList is empty.
              lastPeriod = -1;
            }

            // Count and Period come back as decimal, so they are unboxed as decimal before
            // narrowing.
            cnt += (uint)(decimal)row[3];
            var tidx = (byte[])row[2];
            count = tidx.Length;
            ba = new ByteArray(tidx);
            archDefId = (int)row[4];
            int period = (int)(decimal)row[5];

            // TimesList entries are 12 bytes long, with a big-endian DateTime at byte 4 of each.
            // The first entry is at offset 4, the next at 16, then 28, and so on.
            dt = ba.read_DateTime_BE(4);
            // A pack continues the previous one when the period and archive definition match and
            // its first time lies within 1.5 periods of the last stored time. With a period of
            // 60000 ms, a last time of 10:00 and a first time of 10:01, the gap is 60000 ≤ 90000,
            // so they merge.
            if (period == lastPeriod && archDefId == lastArchDefId)
            {
              int tlp = TimesList.Count;
              if (tlp > 0 && (dt - TimesList[tlp - 1]).TotalMilliseconds <= 1.5 * period)
              {
                // On a merge, the pack's first entry is not added. The last stored time is
                // replaced by the pack's second entry, and the rest follow from offset 28.
                TimesList[tlp - 1] = ba.read_DateTime_BE(16);
                for (int i = 28; i < count; i += 12)
                  TimesList.Add(ba.read_DateTime_BE(i));
                continue;
              }
            }
            else
            {
              lastPeriod = period;
              lastArchDefId = archDefId;
            }

            TimesList.Add(dt);
            for (int i = 16; i < count; i += 12)
              TimesList.Add(ba.read_DateTime_BE(i));
          }
        }
        // The final group never meets a change of key inside the loop, so it is completed here.
        if (ai != null)
        {
          ai.Times = TimesList;
          ai.Count = cnt;
        }
      }
      return res;
    }

    /// <summary>Получить параметры виртуального архива</summary>
    public override VirtualArch GetVirtualArchive(SmpMeasNameDB record, byte archive, Session s)
    {
      // Looks up by the composite key of record and archive; XPO returns null when no such row
      // exists.
      return s.GetObjectByKey<VirtualArch>(new VirtualArchKey { ArchID = archive, measName = record });
    }

    public override IList<VirtualArch> GetVirtualArchives(SmpMeasNameDB record, Session s)
    {
      // The collection is filtered by record id and loads from the database when first accessed.
      XPCollection<VirtualArch> varchs = new XPCollection<VirtualArch>(s);
      varchs.Criteria = new BinaryOperator("key.measName", record.Id);
      return varchs;
    }

    /// <summary>Записать параметры виртуального архива</summary>
    public override VirtualArch SaveVirtualArchive(VirtualArch varch)
    {
      // Saves the given object when no stored object has the same key, or when the stored object
      // is this same instance. If another instance is stored, only UsedRecs is copied onto it, and
      // only when both share the same ArchDef; otherwise null is returned. Exceptions are logged
      // and also yield null, so callers must treat null as failure.
      try
      {
        VirtualArch va = varch.Session.GetObjectByKey<VirtualArch>(varch.key);
        if (va == null || va == varch)
        {
          varch.Save();
          return varch;
        }

        if (va.ArchDef != varch.ArchDef)
          return null;

        va.UsedRecs = varch.UsedRecs;
        va.Save();
        return va;
      }
      catch (Exception e)
      {
        log.Error(e);
        return null;
      }
    }

    public override void RemoveVirtualArchive(SmpMeasNameDB record, int archive, Session s)
    {
      // A negative archive removes every virtual archive of the record.
      if (archive >= 0)
        s.ExecuteNonQuery("DELETE FROM dbo.[VirtualArch] WHERE keymeasName=" + record.Id.ToString() + " and keyArchID=" + archive.ToString());
      else
        s.ExecuteNonQuery("DELETE FROM dbo.[VirtualArch] WHERE keymeasName=" + record.Id.ToString());
    }

    /// <summary>
    /// Collects the table tickets (Graph is null) of one record and archive from the record's own
    /// session. They are grouped under a TicketKey built from each ticket, so tickets sharing a key
    /// end up in one list.
    /// </summary>
    public override Dictionary<TicketKey, List<Ticket>> GetTableTickets(SmpMeasNameDB record, byte archive)
    {
      Session s = record.Session;
      CriteriaOperator crit = new BinaryOperator("measName.Id", record.Id);
      crit &= new BinaryOperator("Archive", archive);
      crit &= new DevExpress.Data.Filtering.NullOperator("Graph");

      Dictionary<TicketKey, List<Ticket>> dic = new Dictionary<TicketKey, List<Ticket>>();

      XPCursor cur = new XPCursor(s, typeof(UniTicket), crit, Array.Empty<SortProperty>());
      cur.PageSize = 1000;
      foreach (UniTicket rec in cur)
      {
        Ticket newTicket = rec.GetTicket();
        TicketKey newKey = new TicketKey(newTicket);
        if (!dic.TryGetValue(newKey, out List<Ticket> list))
        {
          list = new List<Ticket>();
          dic.Add(newKey, list);
        }
        list.Add(newTicket);
      }
      return dic;
    }

    public override List<Ticket> GetTableTickets(SmpMeasNameDB record, byte archive, string Column, DateTime From, DateTime To)
    {
      Session s = record.Session;
      // Matches column, From and To exactly, with dates at millisecond precision. Single quotes in
      // Column are doubled so the name stays inside its SQL string literal.
      string sqlcommand = $"SELECT Id,EditTime,Time,[User],Title,Message,Status,CommentsXML FROM dbo.UniTicket WHERE measName = {record.Id} and Archive = {archive} and [Column] = '{Column?.Replace("'", "''")}' and [From] = '{From:yyyy-MM-dd HH':'mm':'ss.fff}' and [To] = '{To:yyyy-MM-dd HH':'mm':'ss.fff}' and [Graph] is null";
      SelectedData res = s.ExecuteQuery(sqlcommand);

      List<Ticket> retList = new List<Ticket>();
      if (res.ResultSet[0].Rows.Length == 0)
        return retList;
      foreach (SelectStatementResultRow record1 in res.ResultSet[0].Rows)
      {
        object[] values = record1.Values;
        // Rows without the expected eight values are skipped. Columns holding DBNull fail the type
        // checks, so those ticket fields keep their defaults.
        if (values != null && values.Length == 8)
        {
          Ticket tiket = new Ticket() { Record = record, Archive = archive, Column = Column, From = From, To = To };
          if (values[0] is int)
            tiket.Id = (int)values[0];
          if (values[1] is DateTime)
            tiket.EditTime = (DateTime)values[1];
          if (values[2] is DateTime)
            tiket.Time = (DateTime)values[2];

          tiket.User = values[3] as string;
          tiket.Title = values[4] as string;
          tiket.Message = values[5] as string;
          if (values[6] is byte)
            tiket.Status = (TicketStatus)(byte)values[6];
          tiket.CommentsFromXML(values[7] as string);
          retList.Add(tiket);
        }
      }
      return retList;
    }

    /// <summary>
    /// Combines only the filters that are given. A null or empty record list, archive -1, a
    /// TicketStatus.All status and a null range each add no condition. tableGraf 1 keeps table
    /// tickets (no Graph), 2 keeps graph tickets, and any other value keeps both.
    /// </summary>
    public override List<Ticket> GetTickets(Session s, List<SmpMeasNameDB> records, int archive, int tableGraf, DateRange range, TicketsOrderE rangeFilter, TicketStatus status, string reader, bool readed, int maxCount, TicketsOrderE order, bool ascending)
    {
      CriteriaOperator crit = null;

      if (records != null)
      {
        int count = records.Count;
        if (count == 1)
          crit = new BinaryOperator("measName", records[0]);
        else if (count > 1)
          crit = new InOperator("measName", records);
      }
      if (archive != -1)
        crit &= new BinaryOperator("Archive", (byte)archive);
      if (tableGraf == 1)
        crit &= new DevExpress.Data.Filtering.NullOperator("Graph");
      else if (tableGraf == 2)
        crit &= new DevExpress.Data.Filtering.NotOperator(new DevExpress.Data.Filtering.NullOperator("Graph"));
      if (status != TicketStatus.All)
        crit &= new BinaryOperator("Status", status);
      if (range != null)
      {
        // The range applies to EditTime unless rangeFilter selects creation time or the From time.
        // BetweenOperator includes both ends.
        string rngField = "EditTime";
        if (rangeFilter == TicketsOrderE.CreateTime)
          rngField = "Time";
        else if (rangeFilter == TicketsOrderE.FromTime)
          rngField = "From";
        crit &= new DevExpress.Data.Filtering.BetweenOperator(rngField, range.DateMin, range.DateMax);
      }

      SortingDirection direct = ascending ? SortingDirection.Ascending : SortingDirection.Descending;
      SortProperty sort = null;
      // Order values not listed here leave the cursor unsorted.
      switch (order)
      {
        case TicketsOrderE.EditTime:
          sort = new SortProperty("EditTime", direct);
          break;
        case TicketsOrderE.CreateTime:
          sort = new SortProperty("Time", direct);
          break;
        case TicketsOrderE.FromTime:
          sort = new SortProperty("From", direct);
          break;
        case TicketsOrderE.Title:
          sort = new SortProperty("Title", direct);
          break;
      }

      List<Ticket> retTickets = new List<Ticket>();
      XPCursor cur;
      if (sort != null)
      {
        cur = new XPCursor(s, typeof(UniTicket), crit, new SortProperty[] { sort });
        cur.PageSize = 1000;
        // TopReturnedObjects caps the result at maxCount tickets.
        cur.TopReturnedObjects = maxCount;
      }
      else
      {
        cur = new XPCursor(s, typeof(UniTicket), crit, Array.Empty<SortProperty>());
        cur.PageSize = 1000;
        cur.TopReturnedObjects = maxCount;
      }
      foreach (UniTicket rec in cur)
        retTickets.Add(rec.GetTicket());
      return retTickets;
    }

    public override List<Ticket> GetTickets(SmpMeasNameDB record, byte archive, DateTime CreateTime)
    {
      Session s = record.Session;
      // Creation times are compared at full seven-digit datetime2 precision. Time is written from
      // SYSUTCDATETIME in SaveNewTicket, so millisecond rounding would miss the stored value.
      string sqlcommand = $"SELECT Id,[Column],[From],[To],[Graph],EditTime,[User],Title,Message,Status,CommentsXML FROM dbo.UniTicket WHERE measName = {record.Id} and Archive = {archive} and [Time] = '{CreateTime:yyyy-MM-dd HH':'mm':'ss.fffffff}'";
      SelectedData res = s.ExecuteQuery(sqlcommand);

      List<Ticket> retList = new List<Ticket>();
      if (res.ResultSet[0].Rows.Length == 0)
        return retList;
      foreach (SelectStatementResultRow record1 in res.ResultSet[0].Rows)
      {
        object[] values = record1.Values;
        if (values != null && values.Length == 11)
        {
          Ticket tiket = new Ticket() { Record = record, Archive = archive, Time = CreateTime };
          if (values[0] is int)
            tiket.Id = (int)values[0];
          tiket.Column = values[1] as string;
          if (values[2] is DateTime)
            tiket.From = (DateTime)values[2];
          if (values[3] is DateTime)
            tiket.To = (DateTime)values[3];
          tiket.Graph = values[4] as byte[];
          if (values[5] is DateTime)
            tiket.EditTime = (DateTime)values[5];
          tiket.User = values[6] as string;
          tiket.Title = values[7] as string;
          tiket.Message = values[8] as string;
          if (values[9] is byte)
            tiket.Status = (TicketStatus)(byte)values[9];
          tiket.CommentsFromXML(values[10] as string);
          retList.Add(tiket);
        }
      }
      return retList;
    }

    /// <summary>
    /// The helpers map null to DBNull.Value because an SqlParameter whose Value is null is sent as
    /// not supplied rather than as SQL NULL.
    /// </summary>
    private object GetSQL(string str)
    {
      if (str != null)
        return str;
      return DBNull.Value;
    }

    private object GetSQL(byte[] data)
    {
      if (data != null)
        return data;
      return DBNull.Value;
    }

    private object GetSQLID(User u)
    {
      if (u != null)
        return u.ID;
      return DBNull.Value;
    }

    /// <summary>
    /// Deletes the ticket only while its stored EditTime still equals the caller's. It returns true
    /// when the row was deleted or no longer exists. If the row was edited meanwhile, the ticket is
    /// refreshed with the stored values and false is returned, so the caller can show the newer
    /// version.
    /// </summary>
    public override bool RemoveTicket(Ticket ticket, DevExpress.Xpo.Session s)
    {
      string str = $"DELETE FROM dbo.UniTicket WHERE Id = {ticket.Id} and EditTime = '{ticket.EditTime:yyyy-MM-dd HH':'mm':'ss.fffffff}'";
      if (s.ExecuteNonQuery(str) > 0)
        return true;
      str = $"SELECT Archive,[Column],[From],[To],Graph,Time,EditTime,[User],Title,Message,Status,CommentsXML FROM dbo.UniTicket WHERE Id = {ticket.Id}";
      SelectStatementResultRow[] res = s.ExecuteQuery(str).ResultSet[0].Rows;
      if (res.Length == 0)
        return true;
      object[] values = res[0].Values;
      if (values != null && values.Length == 12)
      {
        if (values[0] is byte)
          ticket.Archive = (byte)values[0];
        ticket.Column = values[1] as string;
        if (values[2] is DateTime)
          ticket.From = (DateTime)values[2];
        if (values[3] is DateTime)
          ticket.To = (DateTime)values[3];
        ticket.Graph = values[4] as byte[];
        if (values[5] is DateTime)
          ticket.Time = (DateTime)values[5];
        if (values[6] is DateTime)
          ticket.EditTime = (DateTime)values[6];
        ticket.User = values[7] as string;
        ticket.Title = values[8] as string;
        ticket.Message = values[9] as string;
        if (values[10] is byte)
          ticket.Status = (TicketStatus)(byte)values[10];
        ticket.CommentsFromXML(values[11] as string);
        return false;
      }
      return true;
    }

    public override void SaveNewTicket(Ticket ticket, DevExpress.Xpo.Session s)
    {
      // The insert runs on the session's own connection and transaction, so it commits or rolls
      // back with the rest of the session's work.
      GetConnectionAndTransaction(s, out SqlConnection conn, out SqlTransaction trans);
      // One server time @t becomes both Time and EditTime. OUTPUT INSERTED.Id returns the new Id
      // as the first result set, and SELECT @t returns that time as the second. A ticket without a
      // record stores NULL in measName.
      using (SqlCommand cmd = new SqlCommand($"DECLARE @t datetime2=SYSUTCDATETIME(); INSERT INTO dbo.UniTicket(measName,Archive,[Column],[From],[To],Graph,Time,EditTime,[User],Title,Message,Status,CommentsXML) OUTPUT INSERTED.Id VALUES({(ticket.Record == null ? "null" : (object)ticket.Record.Id)},{ticket.Archive},@p0,'{ticket.From:yyyy-MM-dd HH':'mm':'ss.fff}','{ticket.To:yyyy-MM-dd HH':'mm':'ss.fff}',@g,@t,@t,@p1,@p2,@p3,{(byte)ticket.Status},@p4);SELECT @t", conn, trans))
      {
        cmd.Parameters.Add("@p0", System.Data.SqlDbType.NVarChar).Value = GetSQL(ticket.Column);
        cmd.Parameters.Add("@p1", System.Data.SqlDbType.NVarChar).Value = GetSQL(ticket.User);
        cmd.Parameters.Add("@p2", System.Data.SqlDbType.NVarChar).Value = GetSQL(ticket.Title);
        cmd.Parameters.Add("@p3", System.Data.SqlDbType.NVarChar).Value = GetSQL(ticket.Message);
        cmd.Parameters.Add("@p4", System.Data.SqlDbType.Xml).Value = GetSQL(ticket.CommentsToXML());
        cmd.Parameters.Add("@g", System.Data.SqlDbType.VarBinary).Value = GetSQL(ticket.Graph);
        SqlDataReader rdr = cmd.ExecuteReader();
        if (rdr.Read())
        {
          ticket.Id = rdr.GetInt32(0);
          if (rdr.NextResult() && rdr.Read())
          {
            ticket.EditTime = rdr.GetDateTime(0);
            ticket.Time = ticket.EditTime;
          }
        }
        rdr.Close();
      }
    }

    /// <summary>
    /// Runs inside a transaction that the finally block commits on every exit, including early
    /// returns and exceptions. An existing row is overwritten only when overwriteWithSameEditTime
    /// is set and its stored EditTime equals the ticket's. If another edit happened first, the
    /// ticket is refreshed from the row and false is returned.
    /// </summary>
    public override bool SaveTicketChange(Ticket ticket, bool overwriteWithSameEditTime, ref bool saveDeleted, DevExpress.Xpo.Session s)
    {
      BeginTransaction(s);
      try
      {
        string str = $"SELECT EditTime FROM dbo.UniTicket WHERE Id = {ticket.Id}";
        object res = s.ExecuteScalar(str);
        if (res is DateTime)
        {
          // With overwriteWithSameEditTime false, an existing row is never changed and the ticket
          // is not refreshed.
          if (!overwriteWithSameEditTime)
            return false;
          DateTime serverEditTime = (DateTime)res;
          if (serverEditTime == ticket.EditTime)
          {
            // The update stamps a new server time and returns it, so the ticket's EditTime becomes
            // the version of its next change.
            str = $"DECLARE @t datetime2=SYSUTCDATETIME(); UPDATE dbo.UniTicket SET EditTime=@t,[User]=@p0,Title=@p1,Message=@p2,Status={(byte)ticket.Status},CommentsXML=@p3,Graph=@p4,[From]='{ticket.From:yyyy-MM-dd HH':'mm':'ss.fff}',[To]='{ticket.To:yyyy-MM-dd HH':'mm':'ss.fff}' WHERE Id = {ticket.Id};SELECT @t";
            SqlConnection conn = s.Connection as SqlConnection;
            using (SqlCommand cmd = conn.CreateCommand())
            {
              cmd.Transaction = (SqlTransaction)GetTransaction(s);
              cmd.CommandText = str;
              cmd.Parameters.Add("@p0", System.Data.SqlDbType.NVarChar).Value = GetSQL(ticket.User);
              cmd.Parameters.Add("@p1", System.Data.SqlDbType.NVarChar).Value = GetSQL(ticket.Title);
              cmd.Parameters.Add("@p2", System.Data.SqlDbType.NVarChar).Value = GetSQL(ticket.Message);
              cmd.Parameters.Add("@p3", System.Data.SqlDbType.Xml).Value = GetSQL(ticket.CommentsToXML());
              cmd.Parameters.Add("@p4", System.Data.SqlDbType.VarBinary).Value = GetSQL(ticket.Graph);
              res = cmd.ExecuteScalar();
              if (res is DateTime)
                ticket.EditTime = (DateTime)res;
            }
            return true;
          }
          else
          {
            // The stored EditTime is copied first, so after refreshing, a retry with
            // overwriteWithSameEditTime set succeeds unless the row changes again.
            ticket.EditTime = serverEditTime;
            str = $"SELECT Archive,[Column],[From],[To],Graph,Time,[User],Title,Message,Status,CommentsXML FROM dbo.UniTicket WHERE Id = {ticket.Id}";
            res = s.ExecuteQuery(str).ResultSet[0].Rows[0].Values;
            object[] values = res as object[];
            if (values != null && values.Length == 11)
            {
              if (values[0] is byte)
                ticket.Archive = (byte)values[0];
              ticket.Column = values[1] as string;
              if (values[2] is DateTime)
                ticket.From = (DateTime)values[2];
              if (values[3] is DateTime)
                ticket.To = (DateTime)values[3];
              ticket.Graph = values[4] as byte[];
              if (values[5] is DateTime)
                ticket.Time = (DateTime)values[5];
              ticket.User = values[6] as string;
              ticket.Title = values[7] as string;
              ticket.Message = values[8] as string;
              if (values[9] is byte)
                ticket.Status = (TicketStatus)(byte)values[9];
              ticket.CommentsFromXML(values[10] as string);
            }
            return false;
          }
        }
        else
        {
          // запись удалена на сервере
          if (saveDeleted)
          {
            SaveNewTicket(ticket, s);
            return true;
          }
          saveDeleted = true;
          return false;
        }
      }
      finally
      {
        CommitTransaction(s);
      }
    }
  }
}
