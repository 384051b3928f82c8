/*
 * Downloads measurement data from a connected device and stores it through EnvisBusiness, and
 * works out which time spans of an archive are already stored and which are missing. Each Download
 * method is a BackgroundWorker DoWork handler that receives a DownloadManager as its argument and
 * returns its outcome only through dm.Result. The NRC, SMD and universal handlers report through
 * dm.summary1, while the REST handler reports through dm.downloadItem. The interval methods query
 * stored records by measurement name and time, join or split them into DateRange lists, and hand
 * gap checks to the CompareIntervals helpers. The remaining static methods wrap server
 * enumeration, datastore information and schema update.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using ENVIS.Model;
using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.SMO;
using QUADETOR.Structures;
using QUADETOR.Structures.Comar;
using QUADETOR.Structures.NRC;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Types;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace ENVIS.Business
{
  public partial class ServiceBll
  {

    #region SMP
    #region NRC
    /// <summary>
    /// e.Argument must be a DownloadManager. The object, identify and measurement-name parents are
    /// added first, then the config, then one status record that refers to both. Each early return
    /// leaves Result as UndefinedError, and Completed_OK is set only after the try block ends
    /// normally.
    /// </summary>
    public void DownloadAndSaveNRCArchive(Object sender, DoWorkEventArgs e)
    {
      DownloadManager dm = e.Argument as DownloadManager;
      DeviceManager devM = dm.devM;

      // The summary counts one operation, and OperationsCompleted reaches it only on success.
      dm.summary1 = new DownloadProgressSummary(1, dm);

      // dm.bw may be null; the download still runs, but no progress is reported.
      if (dm.bw != null)
        dm.bw.ReportProgress(0, dm.summary1);

      try
      {
        #region DATA

        // One UTC timestamp is taken up front and becomes the stored record's download time.
        DateTime downloadTime = DateTime.Now.ToUniversalTime();
        SmpObjectDB objekt = new SmpObjectDB(devM.notebookSMP.objekt, dm.session);
        // The instance returned by AddObject, not the one constructed above, becomes the identify
        // record's parent.
        objekt = (devM.envisBusiness as EnvisBusiness).AddObject(objekt);

        SmpIdentifyDB iden = new SmpIdentifyDB(devM.ident.toByteArray(), dm.session, objekt);
        iden.DeviceNo = devM.ident.DeviceNo;
        iden = (devM.envisBusiness as EnvisBusiness).AddIdentify(iden);

        (devM.envisBusiness as EnvisBusiness).addDeviceUrl(devM.deviceUrl.UrlString, iden);

        SmpMeasNameDB mName = new SmpMeasNameDB(devM.notebookSMP.measName, dm.session, iden);
        // A null measurement name ends the download before any device data is read.
        mName = (devM.envisBusiness as EnvisBusiness).AddMeasName(mName);
        if (mName == null)
        {
          dm.Result = DownloadManager.EDownloadResul.UndefinedError;
          return;
        }

        NRCconfig nrcConf = devM.GetData<NRCconfig>();
        // Without a config, no status record is written, because the record must refer to a stored
        // config.
        if (nrcConf == null)
        {
          dm.Result = DownloadManager.EDownloadResul.UndefinedError;
          return;
        }
        NRCConfigDB nrcConfDB = new NRCConfigDB(nrcConf.toByteArray(), dm.session);
        // The as cast also yields null if AddConfigs returns another config type, and that case
        // aborts the same way.
        nrcConfDB = (devM.envisBusiness as EnvisBusiness).AddConfigs(nrcConfDB) as NRCConfigDB;
        if (nrcConfDB == null)
        {
          dm.Result = DownloadManager.EDownloadResul.UndefinedError;
          return;
        }

        NRCstatus nrcStatus = devM.GetData<NRCstatus>();
        if (nrcStatus == null)
        {
          dm.Result = DownloadManager.EDownloadResul.UndefinedError;
          return;
        }
        NRCstatusDB nrcRecordDB = new NRCstatusDB(nrcStatus.toByteArray(), mName, nrcConfDB, downloadTime, 0, dm.session);

        // A failed insert only increments BadRecords, so the result below is still Completed_OK.
        if ((devM.envisBusiness as EnvisBusiness).AddXPliteObject(nrcRecordDB))
          dm.downloadReport.RecordsStored++;
        else
          dm.downloadReport.BadRecords++;

        #endregion

        dm.summary1.OperationsCompleted++;
        dm.summary1.Caption = "NRC Finished";
        if (dm.bw != null)
          dm.bw.ReportProgress(0, dm.summary1);
      }
      catch (Exception ex)
      {
        // Any exception thrown in the try block, including one from the parent adds, ends here
        // with an error caption and UndefinedError.
        log.Debug("Error in DownloadAndSaveNZRArchive", ex);

        dm.summary1.Caption = "NRC Error";
        if (dm.bw != null)
          dm.bw.ReportProgress(0, dm.summary1);
        dm.Result = DownloadManager.EDownloadResul.UndefinedError;
        return;
      }

      dm.Result = DownloadManager.EDownloadResul.Completed_OK;
    }
    #endregion NRC

    #region SMD
    /// <summary>
    /// This handler follows the same steps as the NRC handler, with SMCconfig as the config and
    /// SMCActData as the single stored record.
    /// </summary>
    public void DownloadAndSaveSMDArchive(Object sender, DoWorkEventArgs e)
    {
      DownloadManager dm = e.Argument as DownloadManager;
      DeviceManager devM = dm.devM;

      dm.summary1 = new DownloadProgressSummary(1, dm);

      if (dm.bw != null)
        dm.bw.ReportProgress(0, dm.summary1);

      try
      {
        #region DATA

        DateTime downloadTime = DateTime.Now.ToUniversalTime();
        SmpObjectDB objekt = new SmpObjectDB(devM.notebookSMP.objekt, dm.session);
        objekt = (devM.envisBusiness as EnvisBusiness).AddObject(objekt);

        SmpIdentifyDB iden = new SmpIdentifyDB(devM.ident.toByteArray(), dm.session, objekt);
        iden.DeviceNo = devM.ident.DeviceNo;
        iden = (devM.envisBusiness as EnvisBusiness).AddIdentify(iden);

        (devM.envisBusiness as EnvisBusiness).addDeviceUrl(devM.deviceUrl.UrlString, iden);

        SmpMeasNameDB mName = new SmpMeasNameDB(devM.notebookSMP.measName, dm.session, iden);
        mName = (devM.envisBusiness as EnvisBusiness).AddMeasName(mName);
        if (mName == null)
        {
          dm.Result = DownloadManager.EDownloadResul.UndefinedError;
          return;
        }

        SMCconfig smdConf = devM.GetData<SMCconfig>();
        if (smdConf == null)
        {
          dm.Result = DownloadManager.EDownloadResul.UndefinedError;
          return;
        }
        SMCConfigDB smdConfDB = new SMCConfigDB(smdConf.toByteArray(), dm.session);
        smdConfDB = (devM.envisBusiness as EnvisBusiness).AddConfigs(smdConfDB) as SMCConfigDB;
        if (smdConfDB == null)
        {
          dm.Result = DownloadManager.EDownloadResul.UndefinedError;
          return;
        }

        SMCActData smdStatus = devM.GetData<SMCActData>();
        if (smdStatus == null)
        {
          dm.Result = DownloadManager.EDownloadResul.UndefinedError;
          return;
        }

        // The record is linked to the measurement name and the stored config, and is stamped with
        // the download time taken above.
        SMCActDataDB smdRecordDB = new SMCActDataDB(smdStatus.toByteArray(), mName, smdConfDB, downloadTime, 0, dm.session);
        if ((devM.envisBusiness as EnvisBusiness).AddXPliteObject(smdRecordDB))
          dm.downloadReport.RecordsStored++;
        else
          dm.downloadReport.BadRecords++;

        #endregion

        dm.summary1.OperationsCompleted++;
        dm.summary1.Caption = "SMD Finished";
        if (dm.bw != null)
          dm.bw.ReportProgress(0, dm.summary1);
      }
      catch (Exception ex)
      {
        log.Debug("Error in DownloadAndSaveSMDArchive", ex);

        dm.summary1.Caption = "SMD Error";
        if (dm.bw != null)
          dm.bw.ReportProgress(0, dm.summary1);
        dm.Result = DownloadManager.EDownloadResul.UndefinedError;
        return;
      }

      dm.Result = DownloadManager.EDownloadResul.Completed_OK;
    }
    #endregion SMD
    #endregion SMP

    /// <summary>
    /// Unlike the SMP handlers, the parents come from dm.RecPath, which must be an SmpMeasNameDB,
    /// and one record is read through DownloadDataFromDevice for the device's MUDS.
    /// </summary>
    public void DownloadAndSaveUniversalArchive(Object sender, DoWorkEventArgs e)
    {
      DownloadManager dm = e.Argument as DownloadManager;
      DeviceManager devM = dm.devM;

      dm.summary1 = new DownloadProgressSummary(1, dm);

      if (dm.bw != null)
        dm.bw.ReportProgress(0, dm.summary1);

      try
      {
        #region DATA

        DateTime downloadTime = DateTime.Now.ToUniversalTime();

        // The archive definition derived from devM.MUDS is attached to the new identify record
        // below.
        ArchiveDefinition archiveDefinition = ArchiveDefinition.SaveToDBCorrectName(dm.session, devM.MUDS);

        // The measurement name is cloned into dm.session, the session in which the identify record
        // and the data record are also created.
        SmpMeasNameDB mName = (dm.RecPath as SmpMeasNameDB).Clone(dm.session, true);

        SmpIdentifyDB iden = new SmpIdentifyDB(devM.ident.toByteArray(), dm.session);
        iden.ArchiveDef = archiveDefinition;
        iden.DeviceNo = devM.ident.DeviceNo;
        // The new identify record keeps the object of the cloned name's old identify record and
        // then replaces that record as the clone's parent.
        iden.objekt = mName.identifyDB.objekt;
        mName.identifyDB = iden;

        // From here on, mName is the instance returned by AddRecordAndParents.
        mName = (devM.envisBusiness as EnvisBusiness).AddRecordAndParents(mName);

        (devM.envisBusiness as EnvisBusiness).addDeviceUrl(devM.deviceUrl.UrlString, mName.identifyDB);

        if (mName == null)
        {
          log.Error("mName == NULL in DownloadAndSaveUniversalArchive");
          dm.Result = DownloadManager.EDownloadResul.UndefinedError;
          return;
        }

        object data = DownloadDataFromDevice.GetData(devM, devM.MUDS, dm.session);
        if (data == null)
        {
          log.Error("data == NULL in DownloadAndSaveUniversalArchive");
          dm.Result = DownloadManager.EDownloadResul.UndefinedError;
          return;
        }
        // GetData returns an object, and only a UniversalArchiveBase can be keyed and stored.
        UniversalArchiveBase dataDB = data as UniversalArchiveBase;
        if (dataDB == null)
        {
          log.Error("dataDB == NULL in DownloadAndSaveUniversalArchive");
          dm.Result = DownloadManager.EDownloadResul.UndefinedError;
          return;
        }

        // The key is filled just before storing, so the record points at the stored measurement
        // name and the download time.
        dataDB.key.measName = mName;
        dataDB.key.Time = downloadTime;

        if ((devM.envisBusiness as EnvisBusiness).AddXPliteObject(dataDB))
          dm.downloadReport.RecordsStored++;
        else
          dm.downloadReport.BadRecords++;

        #endregion

        dm.summary1.OperationsCompleted++;
        dm.summary1.Caption = "UNIVERSAL Finished";
        if (dm.bw != null)
          dm.bw.ReportProgress(0, dm.summary1);
      }
      catch (Exception ex)
      {
        log.Debug("Error in DownloadAndSaveUniversalArchive", ex);

        dm.summary1.Caption = "UNIVERSAL Error";
        if (dm.bw != null)
          dm.bw.ReportProgress(0, dm.summary1);
        dm.Result = DownloadManager.EDownloadResul.UndefinedError;
        return;
      }

      dm.Result = DownloadManager.EDownloadResul.Completed_OK;
    }

    /// <summary>
    /// SREST is built from dm and holds the archive list. For each archive that REST.Download
    /// accepts, the measurement name is saved, and then regular rows (data) and event rows (dataE)
    /// are written through REST.appender. Progress is reported by passing the whole
    /// DownloadManager.
    /// </summary>
    public void DownloadAndSaveRESTArchive(Object sender, DoWorkEventArgs e)
    {
      DownloadManager dm = e.Argument as DownloadManager;
      DeviceManager devM = dm.devM;
      BackgroundWorker bw = dm.bw;

      // status is not changed in this method, so eStatus ends as Ok on the normal path.
      CDownloadItem.Estatus status = CDownloadItem.Estatus.Ok;

      Session session = dm.session;

      // An existing downloadItem is reused, so its Stop flag and ArchiveDownloaded count carry
      // over. A new item is created only when none exists.
      if (dm.downloadItem == null)
        dm.downloadItem = new CDownloadItem();
      dm.downloadItem.sStatus = Resources.Translation.Downloading;
      dm.downloadItem.sProgress = "";
      dm.downloadItem.vProgress = 0.0f;
      dm.downloadItem.eStatus = CDownloadItem.Estatus.Processing;

      if (bw != null)
        bw.ReportProgress(0, dm);

      // This counts archives whose Download returned true, even those with no rows. A count of
      // zero turns the final result into an error.
      int countArchiveDownloaded = 0;

      UniversalArchiveDownloader.StoreClass.SREST REST = null;
      try
      {
        #region DATA

        REST = new UniversalArchiveDownloader.StoreClass.SREST(dm);

        for (int i = 0; i < REST.list.Count; i++)
        {
          // The flags are checked before each archive. A break still runs the finishing code
          // below, so a stopped run with at least one archive downloaded keeps Completed_OK or the
          // skip reason.
          if (dm.Stop || dm.SkipDownload || dm.downloadItem.Stop)
            break;
          dm.downloadItem.ArchiveNumber = i;
          UniversalArchiveDownloader.StoreClass.SREST.Archive archive = REST.list[i];
          if (REST.Download(archive))
          {
            countArchiveDownloaded++;
            REST.SaveMeasName(archive.MeasName);
            // data and dataE map a Unix time key to one float per property. Each float is matched
            // by index with Lprop or LpropE.
            if (archive.data.Count > 0)
            {
              // Each batch is opened with PrepareSave for its type, archive kind and period, and
              // is closed with appender.Finish(true). The event batch repeats this pair with
              // EventArchive.
              REST.PrepareSave(archive.TypeDescription, EArchiveType.Later, archive.period);
              // One record instance is reused for every row. Its Time and properties are
              // overwritten, and it is serialized with toByteArray before the next row.
              UniArchiveBase rec = (Activator.CreateInstance(archive.TypeDescription.Get(), session) as UniArchiveBase);

              foreach (KeyValuePair<long, float[]> it in archive.data)
              {
                try
                {
                  rec.Time = QUADETORTime.FromUnixTime(it.Key);
                  // The loop runs over the value array's length, so Lprop needs at least that many
                  // entries.
                  for (int j = 0; j < it.Value.Length; j++)
                    archive.Lprop[j].SetValue(rec, it.Value[j]);
                  bool inserted;
                  // ArchiveDownloaded grows only when AddRow returns true, and the inserted flag
                  // is not read.
                  if (REST.appender.AddRow(rec.toByteArray(), out inserted))
                    dm.downloadItem.ArchiveDownloaded++;
                }
                catch
                {
                  // An exception on one row drops the rest of this batch, but the rows already
                  // added are still finished below.
                  break;
                }
              }

              try
              {
                // A failing Finish is only logged, and the remaining archives still download.
                REST.appender.Finish(true);
              }
              catch (Exception err)
              {
                log.Error(err);
              }
            }
            if (archive.dataE.Count > 0)
            {

              REST.PrepareSave(archive.ExtraTypeDescription, EArchiveType.EventArchive, archive.period);
              UniArchiveBase rec = (Activator.CreateInstance(archive.ExtraTypeDescription.Get(), session) as UniArchiveBase);

              foreach (KeyValuePair<long, float[]> it in archive.dataE)
              {
                try
                {
                  rec.Time = QUADETORTime.FromUnixTime(it.Key);
                  for (int j = 0; j < it.Value.Length; j++)
                    archive.LpropE[j].SetValue(rec, it.Value[j]);
                  bool inserted;
                  if (REST.appender.AddRow(rec.toByteArray(), out inserted))
                    dm.downloadItem.ArchiveDownloaded++;
                }
                catch
                {
                  break;
                }
              }

              try
              {
                REST.appender.Finish(true);
              }
              catch (Exception err)
              {
                log.Error(err);
              }
            }
          }
        }

        try
        {
          // The data store is finished once, after all archives, and an error there is only
          // logged.
          if (REST.dataStore != null)
            REST.dataStore.Finish();
        }
        catch (Exception err)
        {
          log.Error(err);
        }

        dm.UseLastTasklist = false;
        dm.Result = DownloadManager.EDownloadResul.Completed_OK;
        if (dm.SkipDownload)
        {
          // A skip replaces Completed_OK with the reason that GetSkipReasson returns.
          dm.Result = dm.GetSkipReasson();
        }
        dm.downloadItem.sStatus = "OK";
        dm.downloadItem.eStatus = status;
        // Both counts are the list size. For example, 3 archives and 250 accepted rows give "A:3/3
        // R:250", even if the loop stopped early.
        dm.downloadItem.sProgress = "A:" + REST.list.Count.ToString() +
          "/" + REST.list.Count.ToString() +
          " R:" + dm.downloadItem.ArchiveDownloaded.ToString();
        dm.downloadItem.vProgress = 100.0f;
        if (bw != null)
          bw.ReportProgress(0, dm);
        #endregion
      }
      catch (Exception ex)
      {
        // On failure the data store is finished. If that throws, Close is attempted and its
        // exception is swallowed. The result is UndefinedError either way.
        log.Error(ex);

        #region 
        // REST is null when the SREST constructor itself threw, and then there is no store to
        // close.
        if (REST != null)
        {
          try
          {
            if (REST.dataStore != null)
              REST.dataStore.Finish();
          }
          catch
          {
            try
            {
              REST.dataStore.Close();
            }
            catch
            {
            }
          }
        }

        #endregion
        if (bw != null)
          bw.ReportProgress(0, dm);
        dm.Result = DownloadManager.EDownloadResul.UndefinedError;
        return;
      }
      // This runs only on the normal path. If no archive was downloaded, the result becomes
      // Error, even after a skip; otherwise the result set above (success or the skip reason) stays.
      if (countArchiveDownloaded == 0)
        dm.Result = DownloadManager.EDownloadResul.UndefinedError;
    }

    /// <summary>
    /// The record is converted with its configs and measurement name. A null conversion or any
    /// exception returns false, and the exception is logged as fatal. A new EnvisBusiness instance
    /// does the insert.
    /// </summary>
    public bool storeArchiveToDB(SmpMeasNameDB measureName, SmpConfigsDB configs, SmpArchiveBase archiveRecord)
    {
      try
      {
        XPLiteObject arch = ModelFunc.ArchiveToArchiveDB(archiveRecord, configs, measureName);
        if (arch == null)
          return false;
        return (new EnvisBusiness().AddXPliteObject(arch));
      }
      catch (Exception e)
      {
        log.Fatal("Unexpected exception.", e);
        return false;
      }
    }

    public bool storeArchiveToDB(ByteArray ba, byte archiveNum, SmpMeasNameDB meas, QuadetorStructure configs)
    {
      // Unlike the overload above, exceptions from CreateArchive or from the insert are not caught
      // here.
      QuadetorStructure arch = ModelFunc.CreateArchive(ba, archiveNum, meas, configs);
      if (arch == null)
        return false;
      return (new EnvisBusiness().AddXPliteObject(arch));
    }

    /// <summary>
    /// Returns all Uni Archive intervals from database.
    /// </summary>
    /// <param name="range">The time range, do not specify, if you want all intervals. </param>
    /// <returns>All Uni Archive intervals from database.</returns>
    public static List<DateRange> getIntervalsUni(Session s, byte arch, SmpMeasNameDB rec, DateRange range)
    {
      // Only bin packs for this measurement name and archive with Period > 0 are selected. With a
      // range, a pack is selected only when its endTime is after the range start and its key.Time
      // is before the range end, so only overlapping packs match. Sorting by start time lets
      // neighbouring packs be joined.
      CriteriaOperator cr = new BinaryOperator("key.measName", rec.Id);
      cr = cr & new BinaryOperator("key.ArchID", arch);
      // Without a range, min and max are the DateTime extremes, so the clipping below never
      // changes a range.
      DateTime min = DateTime.MinValue;
      DateTime max = DateTime.MaxValue;
      if (range != null)
      {
        min = range.DateMin;
        max = range.DateMax;
        cr = cr & new BinaryOperator("endTime", min, BinaryOperatorType.Greater);
        cr = cr & new BinaryOperator("key.Time", max, BinaryOperatorType.Less);
      }
      cr = cr & new BinaryOperator("Period", 0, BinaryOperatorType.Greater);

      XPCollection<UniArchiveBinPack> listIntervals = new XPCollection<UniArchiveBinPack>(s, cr, new SortProperty("key.Time", SortingDirection.Ascending));

      List<TimeIndex> ti;
      int ticount;
      int j;
      DateRange nDateRange;
      List<DateRange> tStamps = new List<DateRange>();
      DateTime prev = DateTime.MinValue;
      uint period = 0;

      int gArch = 0;

      foreach (UniArchiveBinPack storedInterval in listIntervals)
      {
        // The time indexes come in pairs: an even position starts a stored interval and the next
        // position ends it, which is why the loop below steps by two.
        ti = storedInterval.GetTimeIndexes();
        ticount = ti.Count;

        //Pripojovanie intervalov medzi sebou ak su spojite
        if (gArch == storedInterval.ArchDef.Id &&
           gArch == storedInterval.ArchDef.Id)
        {
          if (tStamps.Count > 0)
          {
            // The gap is compared in milliseconds against 1.5 periods. With period 60000, a
            // previous end of 10:00:00 and a start of 10:01:20, the gap is 80000 ms, which is at
            // most 90000. The last stored range is then removed, and its start is moved onto this
            // pack's first index, so the two merge.
            if ((ti[0].Time - prev).TotalMilliseconds <= (1.5 * period))
            {
              j = tStamps.Count - 1;
              ti[0] = new TimeIndex(tStamps[j].DateMin, ti[0].index);
              tStamps.RemoveAt(j);
            }
          }
        }
        else
        {
          // A pack whose ArchDef Id differs from the previous one is never joined. It resets gArch
          // and the period that later joins of that definition use.
          gArch = storedInterval.ArchDef.Id;
          period = storedInterval.Period;
        }

        // The unclipped end of this pack's last interval is kept for the next pack's gap check.
        prev = ti[ti.Count - 1].Time;

        //vyfiltrovanie platneho obdobia intervalov
        j = 0;
        while (j < ticount)
        {
          nDateRange = new DateRange(ti[j].Time, ti[j + 1].Time);
          // Pairs that overlap [min, max] are kept and clipped. With a range of 10:00–11:00, the
          // pair 09:30–10:15 becomes 10:00–10:15 and the pair 11:05–11:30 is dropped.
          if (!(nDateRange.DateMax < min || nDateRange.DateMin > max))
          {
            if (nDateRange.DateMin < min)
              nDateRange.DateMin = min;
            if (nDateRange.DateMax > max)
              nDateRange.DateMax = max;
            tStamps.Add(nDateRange);
          }
          j = j + 2;
        }
      }

      return tStamps;
    }

    /// <summary>
    /// Returns all Uni Archive empty intervals from database.
    /// </summary>
    /// <param name="range">The time range, do not specify, if you want all intervals. </param>
    /// <returns>All Uni Archive empty intervals from database.</returns>
    public static List<DateRange> getEmptyIntervalsUni(Session s, byte arch, SmpMeasNameDB rec, DateRange range)
    {
      // Relies on the ascending order of getIntervalsUni and takes each gap between one stored
      // range's end and the next one's start. For a range of 10:00–12:00 with stored spans
      // 10:00–10:30 and 11:00–12:00, the only empty interval is 10:30–11:00.
      List<DateRange> tStamps = getIntervalsUni(s, arch, rec, range);

      List<DateRange> tEmptyStamps = new List<DateRange>();
      DateTime min = range == null ? DateTime.MinValue : range.DateMin;
      DateTime max = range == null ? DateTime.MaxValue : range.DateMax;
      DateTime prev = min;
      foreach (DateRange tStamp in tStamps)
      {
        if (tStamp.DateMin != prev)
          tEmptyStamps.Add(new DateRange(prev, tStamp.DateMin));
        prev = tStamp.DateMax;
      }
      // A trailing gap is added only when the last stored range stops before the bound. Without a
      // range, the bounds are DateTime.MinValue and DateTime.MaxValue.
      if (prev != max)
        tEmptyStamps.Add(new DateRange(prev, max));

      // The debug text is built only when debug logging is on.
      if (log.IsDebugEnabled)
      {
        StringBuilder sb = new StringBuilder(string.Format("Empty Intervals for {0} <{1}> :", arch, range));
        foreach (DateRange tStamp in tEmptyStamps)
          sb.Append("\r\n" + tStamp.ToString());

        log.Debug(sb.ToString());
      }

      return tEmptyStamps;
    }

    /// <summary>
    /// Gets List of empty archive intervals in database
    /// </summary>
    /// <param name="session">The session.</param>
    /// <param name="archType">The archiveView type managed by framework.</param>
    /// <param name="measName">The measurement name object to the which the archive belongs.</param>
    /// <param name="startTime">The interval start time.</param>
    /// <param name="endTime">The interval end time.</param>
    /// <returns>Empty list if everything is downloaded</returns>
    public static List<DateRange> getEmptyIntervals(Session session, Type archType, SmpMeasNameDB measName, DateTime startTime, DateTime endTime)
    {
      try
      {
        // null means the type is unusable or an exception occurred, while an empty list means no
        // gap was found.
        if (!archType.IsSubclassOf(typeof(XPLiteObject)))
          return null;
        List<DateRange> EmptyIntervals = new List<DateRange>();

        // The criteria combine the measurement name with the type's time window. For
        // SmyzArchiveDataDB, records are further limited to key.archType TypeComunic.
        CriteriaOperator cr = ModelFunc.GetCriteriaOperator(measName);
        cr &= ModelFunc.GetCriteriaOperator(archType, startTime, endTime);
        if (archType == typeof(SmyzArchiveDataDB))
          cr &= new BinaryOperator("key.archType", BinaryExchangeType.TypeComunic);

        XPCursor xpS = new XPCursor(session, archType, cr);

        // The cursor loads matching records in pages of 100.
        xpS.PageSize = 100;

        if (xpS.Count > 0)
        {

          DateTime lastTime;
          DateTime prevTime = startTime;
          int recInterval;
          int prevInterval = 1;
          bool first = true;

          object lastObj = null;
          foreach (object item in xpS)
          {
            // The period is read from each record, so every gap is measured with the step that
            // applies to that record.
            recInterval = getRecordPeriod(archType, item as XPLiteObject);

            lastTime = (DateTime)((item as XPLiteObject).GetMemberValue("key.Time"));

            // The first record is checked against startTime with the looser leading tolerance. A
            // later pair is checked only when both records have the same period, so a change of
            // period skips that gap.
            if (first)
            {
              first = false;
              prevInterval = recInterval;
              CompareIntervalsFL(ref EmptyIntervals, prevTime, lastTime, recInterval, true);
            }
            else if (recInterval == prevInterval)
              CompareIntervals(ref EmptyIntervals, prevTime, lastTime, recInterval);

            // A SmpSimonMainDBBase record with a valid endTime covers up to that endTime, so the
            // next gap is measured from there. Other records are measured from their own time.
            if (archType.IsSubclassOf(typeof(SmpSimonMainDBBase)))
              prevTime = ((item as SmpSimonMainDBBase).endTime > QUADETORTime.QuadetorInvalidTime ? (item as SmpSimonMainDBBase).endTime : lastTime);
            else
              prevTime = lastTime;
            prevInterval = recInterval;

            lastObj = item;
          }

          if (lastObj != null)
          {
            prevTime = (DateTime)((lastObj as XPLiteObject).GetMemberValue("key.Time"));

            if (archType.IsSubclassOf(typeof(SmpSimonMainDBBase)))
              prevTime = ((lastObj as SmpSimonMainDBBase).endTime > QUADETORTime.QuadetorInvalidTime ? (lastObj as SmpSimonMainDBBase).endTime : prevTime);

            // The trailing gap runs from the last record's end to endTime and uses that record's
            // period.
            CompareIntervalsFL(ref EmptyIntervals, prevTime, endTime, getRecordPeriod(archType, lastObj as XPLiteObject), false);
          }
        }
        else
        {
          EmptyIntervals.Add(new DateRange(startTime, endTime));
        }

        return EmptyIntervals;
      }
      catch (Exception ex)
      {
        log.Error("error in getEmptyIntervals", ex);
        return null;
      }
    }

    private static int getRecordPeriod(Type archType, XPLiteObject obj)
    {
      // Every type other than SmyzArchiveDataDB is cast to SmpSimonMainDBBase and takes
      // RecInterval from its archive config.
      if (archType == typeof(SmyzArchiveDataDB))
        return ((obj as SmyzArchiveDataDB).status as SmyzStatus).RecorPeriod;
      else
        return (obj as SmpSimonMainDBBase).conf.arcConfig.RecInterval;
    }

    /// <summary>
    /// Gets List of empty intervals for Archive View
    /// </summary>
    /// <param name="EmptyIntervals">The Empty Intervals list to be replenish.</param>
    /// <param name="tP">The last record time of previous interval.</param>
    /// <param name="t">The first record time of current interval.</param>
    /// <param name="recInterval">The records time step in the interval in seconds.</param>
    private static void CompareIntervals(ref List<DateRange> EmptyIntervals, DateTime tP, DateTime t, int recInterval)
    {
      TimeSpan rectimePlus;
      // The tolerance is 1.1 times the interval plus 2 seconds, truncated to whole seconds, in
      // ticks of 10,000,000 per second. A 60-second interval gives 68 s, and a negative interval
      // gives 1 s.
      if (recInterval < 0)
        rectimePlus = new TimeSpan(10000000);
      else
        rectimePlus = new TimeSpan(10000000L * (long)((recInterval * 1.1f) + 2)); // + 2 s
      // With a 60-second interval, records at 10:00:00 and 10:01:10 are 70 s apart, which exceeds
      // 68 s. This adds the empty range 10:00:00.001–10:01:09.999, which excludes both record
      // times.
      if ((t - tP) > rectimePlus)
      { // Od dalsieho merania + 1ms
        EmptyIntervals.Add(new DateRange(tP.AddMilliseconds(1), t.AddMilliseconds(-1)));
      }
    }

    /// <summary>
    /// Gets List of empty intervals at the first and last record
    /// </summary>
    /// <param name="EmptyIntervals">The Empty Intervals list to be replenish.</param>
    /// <param name="tP">The last record time of previous interval.</param>
    /// <param name="t">The first record time of current interval.</param>
    /// <param name="recInterval">The records time step in the interval in seconds.</param>
    /// <param name="first">if set to <c>true</c> [first].</param>
    private static void CompareIntervalsFL(ref List<DateRange> EmptyIntervals, DateTime tP, DateTime t, int recInterval, bool first)
    {
      TimeSpan rectimePlus;
      // The edge tolerance is tighter: 0.95 times the interval, truncated to whole seconds, which
      // is roughly 57 s for a 60-second interval. A negative interval gives 1,900,000 ticks, which
      // is 0.19 s.
      if (recInterval < 0)
        rectimePlus = new TimeSpan(1900000);
      else
        rectimePlus = new TimeSpan(10000000L * (long)(recInterval * 0.95f));

      // A leading gap runs from tP up to 1 ms before the first record. A trailing gap starts 1 ms
      // after the last record and runs to t.
      if (first)
      {
        if ((t - tP) > rectimePlus)
        {
          EmptyIntervals.Add(new DateRange(tP, t.AddMilliseconds(-1)));
        }
      }
      else
      {
        if ((t - tP) > rectimePlus)
        {
          EmptyIntervals.Add(new DateRange(tP.AddMilliseconds(1), t));
        }
      }
    }

    #region SMO
    /// <summary>
    /// Gets the server enumeration.
    /// </summary>
    /// <param name="fastLocal">if set to <c>true</c> [fast local].</param>
    public static List<string> getServerEnumeration(bool fastLocal, bool onlyLocal)
    {
      // Both flags are passed unchanged to SmoHelper.
      return SmoHelper.getServerEnumeration(fastLocal, onlyLocal);
    }

    /// <summary>
    /// Gets the datastore information.
    /// </summary>
    public static DbInformation getDatastoreInfo()
    {
      return ENVIS.DAL.RetisDAL.getDatastoreInfo();
    }
    #endregion SMO

    public static bool UpdateSchema()
    {
      try
      {
        // The schema is updated for the ServiceBll.DBTables list. Any exception returns false,
        // after logging the message as an error and the full exception at debug level.
        ENVIS.Model.DataLayerHelper.DALSession.UpdateSchema(ServiceBll.DBTables);
        return true;
      }
      catch (Exception ex)
      {
        log.Error(ex.Message);
        log.Debug(ex);
        return false;
      }
    }
  }
}
