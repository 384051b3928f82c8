/*
 * Locates archive records on a metering device by time and writes downloaded records to files or
 * the database. ArchiveFinder reads one record's timestamp per device request and searches the
 * record index space. It estimates jumps from the recording period, falls back to bisection, and
 * runs a separate forward scan for the oldest record of a cycling archive. ArchiveDownloadTaskList
 * holds the address ranges to download, splits large ranges and orders them newest first.
 * Cbw_download_Archive forwards each storage step to a file or database writer; the file writer
 * needs PripravUkladani first, then SpracujConfigy and the records, and UkonciSoubor last to flush
 * combiners and close files.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Exceptions;
using ENVIS.DAL;
using ENVIS.Model;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using log4net;
using Meziantou.Framework.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Resources;

namespace ENVIS.Business
{
  public partial class ServiceBll
  {
    #region ArchiveFinder
    public partial class ArchiveFinder
    {
            /// <summary>
            /// Sends a one-record archive request for the index returned by TransformRec and
            /// decodes that record's timestamp as a big-endian date. The byte offset of the
            /// timestamp depends on the record layout, chosen below from IsUniversal and
            /// ArchiveType.
            /// </summary>
            public DateTime GetTimeOfRec(int rec)
      {
        rec = TransformRec(rec);
        try
        {
          MessageQuadetorLong request = MessageQuadetorLong.getArchive((byte)DeviceAddress2, (byte)ArchiveType, (uint)rec, 1, 1);
          // The request is encrypted with encryptM, sent over Channel, and the reply decrypted
          // with the same key; a reply that decrypts to anything but exactly one message is
          // rejected below.
          List<MessageQuadetorLong> reply = MessageQuadetorLong.DecryptData(Channel.communicate(null, request.EncryptData(encryptM), null), encryptM);

          // Any missing or malformed reply, and any exception, gives QuadetorInvalidTime. Callers
          // detect failure by that value alone.
          if (reply == null || reply.Count != 1 || reply[0] == null)
            return QUADETORTime.QuadetorInvalidTime;
          if (IsUniversal)
            return reply[0].read_DateTime_BE(21);
          switch (ArchiveType)
          {
            case 3: return reply[0].read_DateTime_BE(22);
            case 5: return reply[0].read_DateTime_BE(21);
            case 9: return reply[0].read_DateTime_BE(28);
            case 8: return reply[0].read_DateTime_BE(28);
            default: return reply[0].read_DateTime_BE(20);
          }
        }
        catch
        {
          // Communication and decoding errors are swallowed here, so the search methods see the
          // same sentinel as for an empty reply.
          return QUADETORTime.QuadetorInvalidTime;
        }
      }

      /// <summary>
      /// Reads the time of _CurRec and sets ErrorTime for the sentinel or for any time not after
      /// 2002-01-01; rec only decides whether the start-of-archive check applies, and every caller
      /// here passes _CurRec. ErrorTime is only ever set here, never cleared, so callers reset it
      /// before each call.
      /// </summary>
      public DateTime TryGetTimeOfRec(int rec)
      {
        DateTime ret = GetTimeOfRec(_CurRec);
        if (ret == QUADETORTime.QuadetorInvalidTime || ret.Subtract(new DateTime(2002, 01, 01)).TotalSeconds <= 0)
          ErrorTime = true;

        // For a cycling archive, an index in the lowest 1% (below 10,000 when MaxRec is 1,000,000)
        // whose time is invalid or not older than MaxRecTime is replaced by the oldest valid
        // record found by FindFirstRec. FindingFrst keeps FindFirstRec's own probes from
        // re-entering this block.
        if (!FindingFrst && isCycling && rec < MaxRec * 0.01)
        {
          if (ErrorTime || ret.Subtract(MaxRecTime).TotalSeconds >= 0)
          {
            // FindFirstRec moves _CurRec and _MinIndex, so the caller's search position changes as
            // a side effect. The year-2100 limit lets any valid time qualify.
            FindFirstRec(FindTime, (int)(MaxRec * 0.0005), new DateTime(2100, 01, 01));
            if (FrstRecDefine)
            {
              ret = FrstRecTime;
              ErrorTime = false;
            }
            else
              ErrorTime = true;
          }
        }
        return ret;
      }

      /// <summary>
      /// Finds the lowest index whose time is valid and earlier than MaxTime, and caches it in
      /// FrstRecIndex and FrstRecTime. The work is done once: later calls reuse the cache, and a
      /// failed search latches CantFindFrst so it is never retried.
      /// </summary>
      public void FindFirstRec(DateTime time, int minIndex, DateTime MaxTime)
      {
        FindingFrst = true;
        if (FrstRecDefine)
        {
          _CurRec = FrstRecIndex;
          CurRecTime = FrstRecTime;
          if (_MinIndex < FrstRecIndex)
            _MinIndex = FrstRecIndex;
          FindingFrst = false;
          return;
        }
        if (CantFindFrst)
        {
          FindingFrst = false;
          return;
        }
        _CurRec = minIndex;
        _MinIndex = 0;
        int MaxIndex = _MaxIndex;
        DateTime temp;
        bool isfound = false;
        // Probe stride is 0.05% of MaxRec with a floor of 100: MaxRec 1,000,000 gives 500, and
        // MaxRec 100,000 gives 50, raised to 100.
        float step = 0.0005f;
        float MulStep = MaxRec * step;
        if (MulStep < 100)
          MulStep = 100;
        // Probes up to ten indexes forward from minIndex. The first valid time before MaxTime
        // becomes the upper bound, and the last failed probe stays in _MinIndex as the lower
        // bound, which is 0 if the first probe already succeeds.
        for (int i = 0; i < 10; i++)
        {
          this.ErrorTime = false;
          temp = TryGetTimeOfRec(_CurRec);
          if (!this.ErrorTime)
          {
            if (temp.Subtract(MaxTime).TotalSeconds < 0)
            {
              MaxIndex = _CurRec;
              CurRecTime = temp;
              isfound = true;
              break;
            }
          }
          if (i == 5)
            step *= 3;
          if (i == 8)
            step *= 10;
          _MinIndex = _CurRec;
          _CurRec += (int)MulStep;

        }
        if (isfound)
        {
          // A probe that is valid and not later than the searched time is accepted as is, without
          // narrowing toward a lower index.
          if (CurRecTime.Subtract(new DateTime(2002, 01, 01)).TotalSeconds >= 0)
            if (CurRecTime.Subtract(time).TotalSeconds <= 0)
            {
              _CurRec = MaxIndex;
              _MinIndex = MaxIndex;
              FrstRecDefine = true;
              FrstRecIndex = _CurRec;
              FrstRecTime = CurRecTime;
              FindingFrst = false;
              return;
            }
          int last_CurRec = -1;
          // Bisects between the last failed probe and the first good one, at most ten halvings and
          // stopping early once the midpoint repeats. A valid time before MaxTime moves the upper
          // bound down; anything else moves the lower bound up, so MaxIndex ends on the lowest
          // good index seen.
          for (int i = 0; i < 10; i++)
          {
            _CurRec = (_MinIndex + MaxIndex) / 2;
            if (_CurRec == last_CurRec)
              break;
            last_CurRec = _CurRec;
            this.ErrorTime = false;
            temp = TryGetTimeOfRec(_CurRec);
            if (!this.ErrorTime)
            {
              if (temp.Subtract(MaxTime).TotalSeconds < 0)
              {
                MaxIndex = _CurRec;
                CurRecTime = temp;
                continue;
              }
            }
            _MinIndex = _CurRec;
          }
          _CurRec = MaxIndex;
          _MinIndex = MaxIndex;
          FrstRecDefine = true;
          FrstRecIndex = _CurRec;
          FrstRecTime = CurRecTime;
        }
        else
        {
          // Latched: every later FindFirstRec returns at once, and TryGetTimeOfRec then leaves
          // ErrorTime set for the start-of-archive case.
          CantFindFrst = true;
        }
        FindingFrst = false;
      }

      /// <summary>
      /// Makes one probe toward time and reports whether it landed on the record covering it. With
      /// a measured period the index moves by the time gap divided by the period: CurRecTime 10:00,
      /// target 09:00 and ActPerioda 60 s give difRec 60, so the probe goes 60 records back. With
      /// ActPerioda 0 the probe bisects the current bounds.
      /// </summary>
      public bool TryFindAt(DateTime time)
      {
        if (ActPerioda != 0)
        {
          TimeSpan span = CurRecTime.Subtract(time);
          int difRec = (int)Math.Round(span.TotalSeconds / ActPerioda);
          _CurRec -= difRec;
        }
        else
        {
          _CurRec = (_MaxIndex + _MinIndex) / 2;
        }
        // Clamping keeps the probe inside the bounds FindRec has narrowed, however far off the
        // estimate is.
        if (_CurRec < _MinIndex)
          _CurRec = _MinIndex;
        else if (_CurRec > _MaxIndex)
          _CurRec = _MaxIndex;
        CurRecTime = TryGetTimeOfRec(_CurRec);
        TimeSpan delta = CurRecTime.Subtract(time);
        // A hit means time <= record time < time + Perioda. With Perioda 0 the record must instead
        // lie within 0.3 s at or after time, since the second test cannot match.
        if (Perioda == 0 && delta.TotalSeconds >= 0 && delta.TotalSeconds < 0.3)
          return true;
        if (delta.TotalSeconds >= 0 && delta.TotalSeconds < Perioda)
          return true;
        return false;
      }

      /// <summary>
      /// Searches for the record at or just after time, starting from the newest index, and leaves
      /// the result in _CurRec and CurRecTime. Each of up to 20 rounds makes one estimate-based
      /// probe and, when Perioda is nonzero, a second probe from the same start using the period
      /// measured from the first jump. It returns false only if the rounds run out before a hit or
      /// before the bounds meet.
      /// </summary>
      public bool FindRec(DateTime time)
      {
        FindTime = time;
        if (isCycling)
        {
          _CurRec = MaxRec - 2;
        }
        else
        {
          _CurRec = MaxRec - 1;
        }

        CurRecTime = TryGetTimeOfRec(_CurRec);
        // MaxRecTime holds the newest record's time; TryGetTimeOfRec compares near-start records
        // against it, and its FindFirstRec call uses FindTime set above.
        MaxRecTime = CurRecTime;
        ActPerioda = Perioda;
        _MaxIndex = _CurRec;
        int originalRec = _CurRec;
        int dif = 0;
        DateTime prevTime = CurRecTime;
        PocetPokusu = 0;
        for (int i = 0; i < 20; i++)
        {
          prevTime = CurRecTime;
          originalRec = _CurRec;
          ActPerioda = Perioda;
          PocetPokusu++;
          this.ErrorTime = false;
          if (TryFindAt(time))
          {
            return true;
          }
          // After a miss the bounds move past the probed index: a record older than time raises
          // _MinIndex above it, otherwise _MaxIndex drops below it.
          TimeSpan delta = CurRecTime.Subtract(time);
          if (delta.TotalSeconds < 0)
          {
            if (_MinIndex <= _CurRec)
              _MinIndex = _CurRec + 1;
          }
          else
          {
            if (_MaxIndex > _CurRec)
              _MaxIndex = _CurRec - 1;
          }
          // Once the bounds meet there is no exact hit, and the result is _MinIndex, the lowest
          // index not known to be older than time. It is clamped to the last index and its time
          // reread if the position moved; this still counts as success.
          if (_MaxIndex <= _MinIndex)
          {
            if (_MinIndex > MaxRec - 1)
              _MinIndex = MaxRec - 1;
            if (_CurRec != _MinIndex)
            {
              _CurRec = _MinIndex;
              CurRecTime = GetTimeOfRec(_CurRec);
            }
            return true;
          }
          if (Perioda != 0)
          {
            // Measures the period actually seen in the last jump: the time difference between the
            // new and previous positions divided by the index difference. A jump of -60 records
            // that moved time by -3600 s gives 60 s per record. A value over three times Perioda
            // is dropped to 0 so the next probe bisects instead, except while _MaxIndex equals
            // MaxRec.
            dif = _CurRec - originalRec;
            TimeSpan prevDate = CurRecTime.Subtract(prevTime);
            ActPerioda = (float)prevDate.TotalSeconds / dif;
            if (ActPerioda > 3 * Perioda && _MaxIndex != MaxRec)
            {
              ActPerioda = 0;
            }
            // The second probe restarts from the pre-jump position with the measured period, while
            // the bounds keep the narrowing from the first probe.
            _CurRec = originalRec;
            CurRecTime = prevTime;
            PocetPokusu++;
            this.ErrorTime = false;
            if (TryFindAt(time))
            {
              return true;
            }
            delta = CurRecTime.Subtract(time);
            if (delta.TotalSeconds < 0)
            {
              if (_MinIndex <= _CurRec)
                _MinIndex = _CurRec + 1;
            }
            else
            {
              if (_MaxIndex > _CurRec)
                _MaxIndex = _CurRec - 1;
            }
            if (_MaxIndex <= _MinIndex)
            {
              if (_MinIndex > MaxRec - 1)
                _MinIndex = MaxRec - 1;
              if (_CurRec != _MinIndex)
              {
                _CurRec = _MinIndex;
                CurRecTime = GetTimeOfRec(_CurRec);
              }
              return true;
            }
          }
        }
        return false;
      }
    }
    #endregion

    #region ArchiveDownloadTaskList
    /// <summary>
    /// Ordered list of record-address ranges to download for one archive, with progress counters
    /// for the whole list and for the current task. ArchiveLength must be set before AddTask, since
    /// each task copies it and RearangeList divides by it.
    /// </summary>
    public class ArchiveDownloadTaskList
    {
      public string Caption = Resources.Translation.Progress;
      public AbstractChannel Channel;
      public byte DeviceAddress;
      public ServiceBll service;
      public EnvisBusiness bllToStoreData;
      public int ArchiveLength;
      public DownloadManager DownloadManager;

      public ArchiveDownloadTaskList(AbstractChannel cm, byte DeviceAddress, ServiceBll service, EnvisBusiness bllToStoreData)
      {
        this.Channel = cm;
        this.DeviceAddress = DeviceAddress;
        this.service = service;
        this.bllToStoreData = bllToStoreData;
      }

      /// <summary>
      /// Takes channel, address, service and storage object from the download manager's device;
      /// only this constructor sets DownloadManager, which RearangeList reads.
      /// </summary>
      public ArchiveDownloadTaskList(DownloadManager dowMan)
      {
        this.DownloadManager = dowMan;
        Channel = dowMan.devM.cm;
        DeviceAddress = dowMan.devM.deviceUrl.deviceAddress;
        service = dowMan.devM.ServiceBll as ServiceBll;
        bllToStoreData = dowMan.devM.envisBusiness as EnvisBusiness;
      }

      public List<WorkerInput> wi_List = new List<WorkerInput>();
      public CAdvancedArchiveInformation Ainfo;
      public object DStats;
      public int TotalRecords;
      public int CompletedRecords;

      public void AddTask(WorkerInput wi)
      {
        wi.ArchiveLength = ArchiveLength;
        wi_List.Add(wi);
        // Counts stop minus start for each task, the same difference NextTask uses for the
        // per-task total.
        TotalRecords += (int)(wi.interval.stopAddress - wi.interval.startAddress);
      }
      
      public WorkerInput CurentTask;
      int IndexCurentTask;
      public int CurentTask_TotalRecords;
      public int CurentTask_CompletedRecords;
      /// <summary>
      /// Cursor over wi_List: the first call selects index 0, each later call advances, and past
      /// the end it clears CurentTask and returns false. Because CurentTask is then null, the
      /// following call starts again from index 0. Per-task counters reset on every move.
      /// </summary>
      public bool NextTask()
      {
        if (wi_List.Count == 0)
        {
          CurentTask = null;
          return false;
        }
        if (CurentTask == null)
        {
          CurentTask = wi_List[0];
          IndexCurentTask = 0;
          CurentTask_TotalRecords = (int)(CurentTask.interval.stopAddress - CurentTask.interval.startAddress);
          CurentTask_CompletedRecords = 0;
          return true;
        }
        IndexCurentTask++;
        if (IndexCurentTask >= wi_List.Count)
        {
          CurentTask = null;
          return false;
        }
        CurentTask = wi_List[IndexCurentTask];
        this.CurentTask_TotalRecords = (int)(this.CurentTask.interval.stopAddress - this.CurentTask.interval.startAddress);
        this.CurentTask_CompletedRecords = 0;
        return true;
      }

      /// <summary>
      /// Resets position and completed counts but leaves TotalRecords. CurentTask becomes the first
      /// task at index 0, so the next NextTask moves on to the second task.
      /// </summary>
      public void SetTaskListToStart()
      {
        IndexCurentTask = 0;
        IndexCurentTask = 0;
        CurentTask_CompletedRecords = 0;
        CompletedRecords = 0;
        if (wi_List.Count != 0)
          CurentTask = wi_List[0];
        else
          CurentTask = null;
      }

      public int SortWorker(TupleC<WorkerInput, long> a, TupleC<WorkerInput, long> b) { return a.Item2.CompareTo(b.Item2); }

      /// <summary>
      /// Splits oversized tasks and orders the result so the ranges nearest to Ainfo.Rec_Last come
      /// first. It also recomputes ArchiveCnt of the download item for DownloadManager.Archive as
      /// the sum of the tasks' archive counts.
      /// </summary>
      public void RearangeList()
      {
        CDownloadItem item = DownloadManager.downloadItem.GetItemByArchNumber(DownloadManager.Archive);
        if (item == null)
          item = new CDownloadItem();
      
        item.ArchiveCnt = 0;
        List<WorkerInput> listNovy = new List<WorkerInput>();
        int WIStop, auxStop, auxStart, delka;
        for (int i = 0; i < wi_List.Count; i++)
        {
          item.ArchiveCnt += (int)wi_List[i].interval.archiveCount;
          // A task over 12 MiB of record data is cut into inclusive chunks of 10 MiB worth of
          // records. ArchiveLength 1024 gives delka 10240, so the range 0 to 25000 becomes
          // 0-10239, 10240-20479 and 20480-25000.
          if ((wi_List[i].interval.archiveCount * ArchiveLength) > 12 * 1024 * 1024)
          {
            delka = 10485760 / ArchiveLength; // 10 * 1024 * 1024 / ArchiveLength;
            auxStart = (int)wi_List[i].interval.startAddress;
            WIStop = (int)wi_List[i].interval.stopAddress;
            for (int y = 0; y < 10000000; y++)
            {
              auxStop = auxStart + delka - 1;
              if (auxStop > WIStop)
                auxStop = WIStop;
              listNovy.Add(new WorkerInput(wi_List[i], auxStart, auxStop));
              auxStart += delka;
              if (auxStop >= WIStop)
                break;
            }
          }
          else
            listNovy.Add(wi_List[i]);
        }
        List<TupleC<WorkerInput, long>> listExt = new List<TupleC<WorkerInput, long>>();
        long diff = 0;
        for (int i = 0; i < listNovy.Count; i++)
        {
          // Sort key is how far a chunk starts behind the newest record in the ring: Rec_Last
          // minus start, or wrapped through Rec_MAX when start lies after Rec_Last. With Rec_Last
          // 100 and Rec_MAX 1000, start 50 gives 50 and start 900 gives 200, so the start-50 chunk
          // comes first. List.Sort is not stable, so chunks with equal keys may swap.
          if ((long)((ulong)listNovy[i].interval.startAddress) <= Ainfo.Rec_Last)
          {
            diff = Ainfo.Rec_Last - listNovy[i].interval.startAddress;
          }
          else
          {
            diff = Ainfo.Rec_Last + (Ainfo.Rec_MAX - listNovy[i].interval.startAddress);
          }
          listExt.Add(new TupleC<WorkerInput, long>(listNovy[i], diff));
        }
        listExt.Sort(SortWorker);
        listNovy.Clear();
        for (int i = 0; i < listExt.Count; i++)
        {
          listNovy.Add(listExt[i].Item1);
        }
        wi_List = listNovy;
      }
    }
    #endregion

    #region Cbw_download_Archive
    /// <summary>
    /// Chooses file or database storage once in the constructor and creates only the matching
    /// writer; every member forwards to that writer, and the other field stays null.
    /// </summary>
    public class Cbw_download_Archive
    {
            Cbw_download_Archive.EtypUkladani Ukladani;
            Cbw_download_UkladaniDoSouboru DW_To_File;
            Cbw_download_UkladaniDoDatabaze databaseWriter;
            public enum EtypUkladani
            {
                Databaze,
                Soubor
            }   
            public Cbw_download_Archive(Cbw_download_Archive.EtypUkladani Ukladani, DeviceInformation DevInfo)
            {
                this.Ukladani = Ukladani;
                if (Ukladani == Cbw_download_Archive.EtypUkladani.Soubor)
                    this.DW_To_File = new Cbw_download_UkladaniDoSouboru(DevInfo);
                else
                    this.databaseWriter = new Cbw_download_UkladaniDoDatabaze(DevInfo);
            }
      public SmpArcConfigDB arcConfig
            {
                get
                {
                    if (Ukladani == Cbw_download_Archive.EtypUkladani.Soubor)
                        return DW_To_File.arcConfig;
                    else
                        return databaseWriter.arcConfig;
                }
            }
            public void PripravUkladani(WorkerInput wi)
            {
                if (Ukladani == Cbw_download_Archive.EtypUkladani.Soubor)
                    DW_To_File.PripravUkladani(wi);
                else
                    databaseWriter.PripravUkladani(wi);
            }
            public bool SpracujConfigy()
            {
                if (Ukladani == Cbw_download_Archive.EtypUkladani.Soubor)
                    return DW_To_File.SpracujConfigy();
                else
                    return databaseWriter.SpracujConfigy();
            }
            public bool SaveRecord2(SmpArchiveBase archive)
            {
                if (Ukladani == Cbw_download_Archive.EtypUkladani.Soubor)
                    return DW_To_File.SaveRecord5(archive);
                else
                    return databaseWriter.SaveRecord3(archive);
            }
            public bool UkonciSoubor()
            {
                if (Ukladani == Cbw_download_Archive.EtypUkladani.Soubor)
                    return DW_To_File.UkonciSoubor();
                else
                    return databaseWriter.UkonciSoubor();
            }
      public void dropAndReloadSession()
      {
        if (Ukladani == Cbw_download_Archive.EtypUkladani.Soubor)
          DW_To_File.dropAndReloadSession();
        else
          databaseWriter.dropAndReloadSession();
      }
    }
    #endregion

    #region Cbw_download_UkladaniDoSouboru
    /// <summary>
    /// Writes downloaded records to a binary export that is finally added to a zip file, or to an
    /// XLS/CSV export, chosen per task by wi.filterIndex. Archive type 12 gets one exporter per
    /// slot in uniExport; other types use a single exporter and pass oscillogram, event-trend and
    /// VLNY records through combiner objects whose non-null output is written.
    /// </summary>
    public class Cbw_download_UkladaniDoSouboru
    {
            ArchiveDownloadTaskList TaskList;
            DeviceInformation DevInfo;
      ExportBin exportBin;
      ExportToXlsCsv export;
      PQOscilogramCombiner CombPQOsc;
      PQTrendCombiner CombPQTrend;
      RawDataCombiner CombRaw;
      EFileType TypSouboru;
      WorkerInput wi;
      public SmpArcConfigDB arcConfig;
      public UniExportCls[] uniExport;
      public class UniExportCls
      {
        public ExportBin export;
        public ExportToXlsCsv exportXLS;
        public QUADETOR.Lib.TypeBuildDesc TypeBuildDescription;
        public Type ArchiveType2;
        public SmpMeasNameDB record;
        public UniExportCls() { }
        /// <summary>
        /// Builds the exporter for one slot. A missing definition at ind is built from the meter
        /// configuration and stored in adefs, so slots sharing an archive index reuse it. Each slot
        /// gets its own universal identification and measurement name; when the source record's Id
        /// is nonzero the new Id is id + rec.Id + 1, so slot 3 with Id 40 gives 44.
        /// </summary>
        public static UniExportCls Create(int adr, byte ind, ArchiveDefinition[] adefs, DeviceInformation DevInfo, int id, EFileType TypSouboru, string fileName)
        {
          DownloadManager dowman = DevInfo.dowMan;
          DevExpress.Xpo.Session session = dowman.session;
          SmpMeasNameDB rec = dowman.RecPath as SmpMeasNameDB;
          SMPmmConfig mm = DevInfo.MeterConfig;
          ArchiveDefinition adef = adefs[ind];
          if (adef == null)
          {
            QUADETOR.Lib.TypeBuildDesc tbd = mm.GetMUDSByIndex(ind);
            if (tbd != null)
            {
              adef = new ArchiveDefinition(tbd, session);
              adefs[ind] = adef;
            }
          }
          SmpIdentifyDB identify = new SmpIdentifyDB(session);
          identify.Identifycation = CIdentification.Universal;
          identify.ArchiveDef = adef;
          identify.DeviceNo = (uint)adr;
          identify.DeviceAddr = (byte)adr;
          identify.objekt = rec.identifyDB.objekt;
          SmpMeasNameDB mn = new SmpMeasNameDB(rec.measName, session, identify);
          if (rec.Id != 0)
            mn.Id = id + rec.Id + 1;
          Stream st = new FileStream(SystemInfo.GetTempPath() + Path.GetRandomFileName(), FileMode.Create);
          ArchDescriptionDB archDes = new ArchDescriptionDB(0, identify);
          // An empty instance of the archive type is serialized only to obtain the record length
          // the binary exporter is given.
          ByteArray archiveTmpl = ((UniversalArchiveBase)Activator.CreateInstance(archDes.archType, session)).toByteArray(true);
          ExportBin export = null;
          ExportToXlsCsv exportXLS = null;
          if (TypSouboru == EFileType.bin)
          {
            export = new ExportBinSort(st, new MemoryStream(), mn, archDes, 0, (ushort)archiveTmpl.bytes.Length);
          }
          else
          {
            // CSV/XLS output goes to a separate file per slot beside fileName: out\data.csv with
            // definition name A and slot 3 gives out\data_A_3.csv.
            exportXLS = new ExportToXlsCsv(Path.GetDirectoryName(fileName) + "\\" + Path.GetFileNameWithoutExtension(fileName) + "_" + adef.Name + "_" + id + Path.GetExtension(fileName), TypSouboru, new ExportConfig(true));
          }
          return new UniExportCls()
          {
            export = export,
            exportXLS = exportXLS,
            ArchiveType2 = archDes.archType,
            TypeBuildDescription = adef.tbd,
            record = mn
          };
        }
      }
      public Cbw_download_UkladaniDoSouboru(DeviceInformation DevInfo)
      {
        this.DevInfo = DevInfo;
        this.TaskList = DevInfo.TaskList;
      }
      /// <summary>
      /// Opens the exporters for wi; SpracujConfigy, SaveRecord5 and UkonciSoubor all use wi,
      /// TypSouboru and the objects created here, so this must run first.
      /// </summary>
      public void PripravUkladani(WorkerInput wi)
      {
        this.wi = wi;
        TypSouboru = wi.filterIndex;
        if (wi.archiveType == 12)
        {
          // Each of the 50 slots passes the values at i in tmm.dA and tmm.dC as address and
          // archive index to UniExportCls.Create; an index of 10 or more leaves the slot null. The
          // same array is also stored on the download manager.
          uniExport = new UniExportCls[50];
          DevInfo.dowMan.UniExport = uniExport;
          ArchiveDefinition[] defs = new ArchiveDefinition[10];
          SMPmmConfig.TMM tmm = DevInfo.MeterConfig.MM;
          for (int i = 0; i < 50; i++)
          {
            int adr = tmm.dA[i];
            byte indexArch = tmm.dC[i];
            if (indexArch >= 10)
              continue;
            UniExportCls unie = UniExportCls.Create(adr, indexArch, defs, DevInfo, i, TypSouboru, wi.fileName);
            uniExport[i] = unie;
          }
          return;
        }
        if (TypSouboru == EFileType.bin)
        {
          CArchiveFinderInformation finderInformation = DevInfo.Information(wi.archiveType);
          // The binary exporter is sized by record count: MMaxRec for cycling archives, StopRec -
          // StartRec + 1 otherwise, or 1000 when no finder information exists.
          int count = 1000;
          if (finderInformation != null)
            count = finderInformation.isCycling ? finderInformation.MMaxRec : finderInformation.StopRec - finderInformation.StartRec + 1;
          string tmpname = SystemInfo.GetTempPath() + Path.GetRandomFileName();
          Stream st = new FileStream(tmpname, FileMode.Create);

          exportBin = ExportBinSort.CreateExportClass(st, DevInfo.mName, true, wi.archiveType, count, (UInt16)wi.ArchiveLengthSaved);
        }
        else
        {
          export = new ExportToXlsCsv(wi.fileName, TypSouboru, new ExportConfig(true));
        }
        
      }

      /// <summary>
      /// Routes each entry of a Modbus master record to the slot given by its AddrI, skipping
      /// addresses of 50 or more and slots without an exporter. The raw bytes are decoded with the
      /// slot's type description, stamped with the slot's measurement name and the entry's time,
      /// and written; entries that do not decode are skipped.
      /// </summary>
      private bool SaveMMArchive(SMPArchiveModbusMaster mma)
      {
        DevExpress.Xpo.Session dbSession = DevInfo.dowMan.session;
        foreach (SMPArchiveModbusMaster.cData data in mma.list)
        {
          byte addr = data.AddrI;
          if (addr >= 50)
            continue;
          UniExportCls unie = uniExport[addr];
          if (unie == null)
            continue;
          UniversalArchiveBase arch = StoreUniversalArchiveC.ConvertData(new ByteArray(data.data), unie.TypeBuildDescription, dbSession, unie.ArchiveType2) as UniversalArchiveBase;

          if (arch == null)
            continue;
          arch.key.measName = unie.record;
          arch.key.Time = data.Time;
          if (TypSouboru == EFileType.bin)
            unie.export.WriteRecord(arch);
          else
            unie.exportXLS.AddCellsData(arch);
        }
        return true;
      }
      /// <summary>
      /// Writes headers or configuration before any record. A WrongReplyException is logged as an
      /// error, any other exception as fatal, and both give false.
      /// </summary>
      public bool SpracujConfigy()
      {
        try
        {
          if (TypSouboru != EFileType.bin)
          {
            if (wi.archiveType == 12)
            {
              foreach (UniExportCls unie in uniExport)
              {
                if (unie == null)
                  continue;
                // The record count passed for universal slots is int.MaxValue - 1 rather than a
                // task total.
                unie.exportXLS.SetProps(unie.ArchiveType2, null, int.MaxValue - 1, unie.record.MeasurementPath, unie.record.identifyDB);
                unie.exportXLS.AddExportColumns();
              }
            }
            else
            {
              // A user archive configuration, when given, is combined with the device's
              // configuration by the & operator; otherwise the device configuration is used alone.
              // TotalRecords from the task list is passed as the record count.
              SmpArcConfig arcConfigforExport = wi.userArcConfig != null ? wi.userArcConfig & DevInfo.arcConfigDeviceDB : DevInfo.arcConfigDeviceDB;
              export.SetProps(ArchDescriptionDB.GetArchiveType(wi.archiveType, DevInfo.mName), arcConfigforExport, TaskList.TotalRecords, DevInfo.mName.MeasurementPath, DevInfo.ident);
              export.AddExportColumns();
              new SmpConfigsDB(DevInfo.arcConfigDeviceDB, DevInfo.configDB, DevInfo.installConfigDB, DevInfo.outputConfigDB, DevInfo.pqSettingDB, DevInfo.jaltaroTarifDB, null, DevInfo.BwSession);
            }
          }
          else
          {
            if (wi.archiveType == 12)
            {
              foreach (UniExportCls unie in uniExport)
              {
                if (unie == null)
                  continue;
                unie.export.WriteConfig();
              }
            }
            else
              exportBin.WriteConfig(DevInfo.configs);
          }
        }
        catch (WrongReplyException ex)
        {
          log.Error(ex.Message, ex);
          return false;
        }
        catch (Exception ex)
        {
          log.Fatal("Unsupported exception!", ex);
          return false;
        }
        return true;
      }

      /// <summary>
      /// Writes one downloaded record. Main archives first take the device's archive configuration.
      /// Oscillogram, event-trend and VLNY records go to their combiner, created on first use, and
      /// only a non-null combiner result is written, unconverted; other records are converted with
      /// ModelFunc.ArchiveToArchiveDB first. Any exception is logged and gives false.
      /// </summary>
      public bool SaveRecord5(SmpArchiveBase archive)
      {
        try
        {
          if (archive is SmpArchiveMain)
            (archive as SmpArchiveMain).ChangeArcConfig(DevInfo.arcConfigDeviceDB);
          bool storeStandard = true;
          if (archive is SmpArchivePqOscilogram)
          {
            storeStandard = false;
            if (CombPQOsc == null)
              CombPQOsc = new PQOscilogramCombiner();
            archive = CombPQOsc.Add(archive as SmpArchivePqOscilogram, DevInfo.mName, DevInfo.configs);
          }
          else if (archive is SmpArchivePqEventTrendArchive)
          {
            storeStandard = false;
            if (CombPQTrend == null)
              CombPQTrend = new PQTrendCombiner();
            archive = CombPQTrend.Add(archive as SmpArchivePqEventTrendArchive, DevInfo.mName, DevInfo.configs);
          }
          else if (archive is SmpArchiveVLNY)
          {
            storeStandard = false;
            if (CombRaw == null)
              CombRaw = new RawDataCombiner();
            archive = CombRaw.Add(archive as SmpArchiveVLNY, DevInfo.mName, DevInfo.configs);
          }
          else if (archive is SMPArchiveModbusMaster)
          {
            return SaveMMArchive(archive as SMPArchiveModbusMaster);
          }
          if (archive != null)
          {
            if (TypSouboru != EFileType.bin)
            {
              export.AddCellsData(storeStandard ? ModelFunc.ArchiveToArchiveDB(archive, DevInfo.configs, DevInfo.mName) : archive);
            }
            else
            {
              exportBin.WriteRecord(storeStandard ? ModelFunc.ArchiveToArchiveDB(archive, DevInfo.configs, DevInfo.mName) as QuadetorStructure : archive);
            }
          }
        }
        catch (Exception ex)
        {
          log.Debug("Unexpected exception", ex);
          log.Fatal("Unexpected exception");
          return false;
        }
        return true;
      }
      /// <summary>
      /// Completes the output: a combiner called with null may return one more record, which is
      /// written before closing. Only the first existing combiner in the order trend, oscillogram,
      /// VLNY is called. Binary exports are finished and then added to the zip at wi.fileName. Any
      /// exception is logged and gives false.
      /// </summary>
      public bool UkonciSoubor()
      {
        try
        {
          QuadetorStructure oldest = null;
          if (CombPQTrend != null)
            oldest = CombPQTrend.Add((SmpArchivePqEventTrendArchiveDB)null);
          else if (CombPQOsc != null)
            oldest = CombPQOsc.Add((SmpArchivePqOscilogramDB)null);
          else if (CombRaw != null)
            oldest = CombRaw.Add(null, DevInfo.mName, DevInfo.configs);
          if (TypSouboru != EFileType.bin)
          {
            if (wi.archiveType == 12)
            {
              foreach (UniExportCls unie in uniExport)
              {
                if (unie == null)
                  continue;
                unie.exportXLS.Close();
              }
            }
            else
            {
              if (oldest != null)
                export.AddCellsData(oldest);
              export.Close();
            }
          }
          else
          {
            if (wi.archiveType == 12)
            {
              foreach (UniExportCls unie in uniExport)
              {
                if (unie == null)
                  continue;
                unie.export.Finish();
                unie.export.AddToZipFile(true, wi.fileName);
              }
            }
            else
            {
              if (oldest != null)
                exportBin.WriteRecord(oldest);
              exportBin.Finish();
              exportBin.AddToZipFile(true, wi.fileName);
            }
          }
          return true;
        }
        catch (Exception ex)
        {
          log.Error(ex);
        }
        return false;
      }
      public void dropAndReloadSession()
      {
      }
    }
    #endregion

    #region Cbw_download_UkladaniDoDatabaze
    public partial class Cbw_download_UkladaniDoDatabaze
    {
      ArchiveDownloadTaskList TaskList;
      DeviceInformation DevInfo;
      public SmpArcConfigDB arcConfig;

      public Cbw_download_UkladaniDoDatabaze(DeviceInformation DevInfo)
      {
        this.DevInfo = DevInfo;
        this.TaskList = DevInfo.TaskList;
      }
      public void PripravUkladani(WorkerInput wi)
      {
      }
      /// <summary>
      /// Writes nothing; it only reads DevInfo.configs and DevInfo.mName, so an exception while
      /// obtaining them is logged and gives false, as in the file writer.
      /// </summary>
      public bool SpracujConfigy()
      {
        try
        {
          var c = DevInfo.configs;
          var n = DevInfo.mName;
        }
        catch (WrongReplyException ex)
        {
          log.Error(ex.Message, ex);
          return false;
        }
        catch (Exception ex)
        {
          log.Fatal("Unsupported exception!", ex);
          return false;
        }
        return true;
      }
      
      /// <summary>
      /// Queues the record for background storage and returns true at once, so database failures
      /// are not reported here. The first call creates DevInfo.AsyncStoreToDB and starts its
      /// AsynchronousStoreToDB on the thread pool; later calls reuse it.
      /// </summary>
      public bool SaveRecord3(SmpArchiveBase archive)
      {
        if (DevInfo.AsyncStoreToDB == null)
        {
          DevInfo.AsyncStoreToDB = new CasynchronousStoreToDB_SMP(DevInfo);
          ThreadPool.QueueUserWorkItem(new WaitCallback(DevInfo.AsyncStoreToDB.AsynchronousStoreToDB), null);
        }
        if (archive is SmpArchiveMain)
          (archive as SmpArchiveMain).ChangeArcConfig(DevInfo.arcConfigDeviceDB);
        // Additions lock on the list object itself, so code reading archiveList on the background
        // thread must lock the same object to be excluded.
        lock (DevInfo.AsyncStoreToDB.archiveList)
        {
          DevInfo.AsyncStoreToDB.archiveList.Add(archive);
        }
        return true;
      }
    }
    #endregion

  }
}
