/*
 * Downloads archive records from a device and saves them either to the database or to files,
 * driven by a DownloadManager passed as the BackgroundWorker argument.
 * DownloadAndSaveSmyArchive_ALL loops over the selected archives. For each one it writes the
 * archive number and target file name into the shared DownloadManager and calls
 * DownloadAndSaveSmyArchive. That method turns the requested download mode into record ranges and
 * queues them as tasks, which bw_download_DoWork_Archive_SMY fetches in batches and hands to a
 * store object record by record. The Novar and PA33 handlers only create or reinitialise the
 * device information and check which of its parts came back. Every handler reports through
 * DownloadManager.Result rather than by return value or exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Types;
using log4net;
using Resources;
using DevExpress.Xpo;
using ENVIS.Model;
using ENVIS.DAL;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        #region Metody bll_download
        /// <summary>
        /// Top-level handler for a multi-archive download. The DownloadManager carries the session,
        /// worker, progress summary, mode and destination. Progress is reported as a running
        /// "Operation n/IndexMax" caption plus a shared progress summary. In directory mode each
        /// archive goes to a temporary folder that is zipped into the requested file at the end. In
        /// database mode it waits for the asynchronous store to drain before reporting
        /// Completed_OK.
        /// </summary>
        public void DownloadAndSaveSmyArchive_ALL(Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            QUADETOR.Lib.DownloadManager dMan = e.Argument as QUADETOR.Lib.DownloadManager;

            // The original target name is captured first because the archive loop below overwrites
            // dMan.FileName with a per-archive path on every pass.
            string fileNameOrginal = dMan.FileName.Substring(0);


            Session session = dMan.session;

            #region DeviceInformationSMY
            // The device information object is kept on the DownloadManager and reused across
            // calls: it is created on first use and reinitialised with the current UTC time
            // afterwards.
            if (dMan.deviceInformationSMY == null)
            {
                dMan.deviceInformationSMY = new DeviceInformationSMY(dMan, DateTime.Now.ToUniversalTime());
            }
            else
            {
                (dMan.deviceInformationSMY as DeviceInformationSMY).Reinit(dMan, DateTime.Now.ToUniversalTime());
            }
            DeviceInformationSMY devInfoSMY = dMan.deviceInformationSMY as DeviceInformationSMY;
            devInfoSMY.WaitForDB = false;
            #endregion

            System.ComponentModel.BackgroundWorker bw = dMan.bw;

            DownloadProgressSummary DownLoadInfoSummary = dMan.summary1;

            EZpusobStahovani ZpusobStahovani = dMan.TypStahovani;

            var _envisBll = dMan.devM.envisBusiness;

            DownloadProgressSummary DownLoadInfoSummaryERROR;

            // A missing identY means the device did not identify itself. The error is shown on a
            // fresh one-operation summary and the method ends with NotConnected before any archive
            // is touched.
            if (devInfoSMY.identY == null)
            {
                DownLoadInfoSummaryERROR = new DownloadProgressSummary(1, dMan)
                {
                    ErrorMessage = GlobalTR.ErrorWithCommunication
                };
                if (bw != null)
                {
                    bw.ReportProgress(0, DownLoadInfoSummaryERROR);
                }

                dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.NotConnected;
                return;
            }

            string strExtraInfo = devInfoSMY.identDB.Identifycation.GetDeviceTypeString(true) + ",   "
                + Resources.Translation.DevNumber + ": " + devInfoSMY.identY.DeviceNo.ToString();
            int Index = 0, IndexMax;

            long strideNewArchivePART = 0;

            // In directory mode no database store target is set on the device information, so
            // records are not routed to the database.
            if (dMan.DestStahovani == EDestinationStahovani.TO_DIRECTORY)
            {
                devInfoSMY.bllToStoreData = null;
            }

            QUADETOR.Types.ArchiveList listAr_old = new ArchiveList(devInfoSMY.identDB.Identifycation);

            bool downLoadMinMax = false;
            // Keeps only the archives whose type number appears in ArchiveNumbers. The index
            // advances only when nothing is removed, because removing an item shifts the next one
            // into the current slot. When ArchiveNumbers is null, every archive of the device
            // stays and downLoadMinMax stays false.
            if (dMan.ArchiveNumbers != null)
            {
                int i = 0;
                while (i < listAr_old.list.Count)
                {
                    ArchiveDescription archiveDescr = listAr_old.list[i];
                    if (!dMan.ArchiveNumbers.Contains((int)archiveDescr.ArchiveType))
                    {
                        listAr_old.list.Remove(archiveDescr);
                    }
                    else
                    {
                        i++;
                    }
                }

                // Requesting archive 0 switches the progress bar from one step per archive to the
                // weighted scheme used after each download in the loop below.
                downLoadMinMax = dMan.ArchiveNumbers.Contains(0);
            }

            if (dMan.DestStahovani == EDestinationStahovani.TO_DIRECTORY)
            {
                DownLoadInfoSummary.ResetProgress((uint)listAr_old.list.Count + 1);//+1, aby zbyl jeden progresbar na koprimi do archivu
                // IndexMax counts one caption step per archive, plus one for compression and one
                // for "Finished" in directory mode. Example with three archives to a directory:
                // captions run 1/5 to 3/5, then compression shows 4/5 and the end shows 5/5. In
                // database mode the last archive shows 4/4.
                IndexMax = listAr_old.list.Count + 2;
            }
            else
            {
                DownLoadInfoSummary.ResetProgress((uint)listAr_old.list.Count);
                IndexMax = listAr_old.list.Count + 1;
            }

            DownLoadInfoSummary.Caption = strExtraInfo + "\n" + Resources.Translation.Operation + " " + (Index + 1).ToString() + "/" + IndexMax.ToString();
            if (bw != null)
            {
                bw.ReportProgress(0, DownLoadInfoSummary);
            }

            string TempPath, strArchiveNovy;
            EFileType FilterIndex;
            string extension;

            // The temporary folder name joins the device number and the current date and time
            // parts, each written without zero padding.
            TempPath = SystemInfo.GetTempPath() + @"\Temp Archive download nr(" + devInfoSMY.identY.DeviceNo.ToString() + ")_" + DateTime.Now.Year.ToString()
                + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString()
                + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + DateTime.Now.Millisecond.ToString();
            FilterIndex = dMan.FilterIndex;
            extension = ".xls";
            int Archiv = 0;
            bool repeat = false;

            if (dMan.DestStahovani == EDestinationStahovani.TO_DIRECTORY)
            {
                // SCI output is written straight into the target file, so only the other formats
                // need a temporary folder. An old folder of the same name is deleted, with a 500
                // ms pause, before the folder is created again.
                if (FilterIndex != EFileType.SCI)
                {
                    do
                    {
                        try
                        {
                            repeat = false;
                            if (Directory.Exists(TempPath))
                            {
                                Directory.Delete(TempPath, true);
                                System.Threading.Thread.Sleep(500);
                            }
                            Directory.CreateDirectory(TempPath);
                        }
                        catch (Exception exc)
                        {
                            log.Error(exc.Message, exc);
                            // On failure the user is asked whether to retry. Declining ends the
                            // download with ProblemWithFile. When no question delegate is set,
                            // repeat stays false and the download continues without the folder.
                            if (tryAgainQuestionDelegate != null)
                            {
                                if (tryAgainQuestionDelegate(Resources.Translation.Question, GlobalTR.ErrorWithTemporaryFolderTryAgain))
                                {
                                    repeat = true;
                                }
                                else
                                {
                                    dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.ProblemWithFile;
                                    return;
                                }
                            }
                        }
                    }
                    while (repeat);

                }

                extension = "." + FilterIndex.ToString();
            }
            for (int i = 0; i < listAr_old.list.Count; i++)
            {
                // Each archive file gets its own "_dd.MM.yy HH_mm" suffix, taken at the moment
                // that archive starts.
                string strTime = "_" + DateTime.Now.ToString("dd.MM.yy HH_mm");

                Archiv = (int)listAr_old.list[i].ArchiveType;


                // Non-SCI formats get one file per archive inside the temporary folder, named
                // after the archive and using the chosen format's extension. SCI sends every
                // archive to the same original file name.
                if (FilterIndex != EFileType.SCI)
                {
                    strArchiveNovy = TempPath + @"\" + listAr_old.list[i].ArchiveName + strTime + extension;
                }
                else
                {
                    strArchiveNovy = fileNameOrginal;
                }

                DownLoadInfoSummary.Caption = strExtraInfo + "\n" + Resources.Translation.Operation + " " + (Index + 1).ToString() + "/" + IndexMax.ToString() + " - " + listAr_old.list[i].ArchiveName;
                if (bw != null)
                {
                    bw.ReportProgress(0, DownLoadInfoSummary);
                }

                // DownloadAndSaveSmyArchive reads the archive number and file name from the shared
                // DownloadManager, so both must be set before the call.
                dMan.Archive = (byte)Archiv;
                dMan.FileName = strArchiveNovy;


                DownloadAndSaveSmyArchive(this, new System.ComponentModel.DoWorkEventArgs(dMan));

                Index++;

                // With the weighted scheme, archive 0 sets the bar to 8000 of 10000. Every other
                // archive then adds 2000/(Count-1) in integer division. Example: five archives in
                // the list, so each of the four others adds 500.
                if (downLoadMinMax)
                {
                    if (Archiv == 0)
                    {
                        DownLoadInfoSummary.OperationCount = 1000 * 10;
                        DownLoadInfoSummary.OperationsCompleted = 8000;
                        strideNewArchivePART = 0;
                    }
                    else
                    {
                        strideNewArchivePART = 1 * 2000 / (listAr_old.list.Count - 1);
                        DownLoadInfoSummary.OperationsCompleted += (int)strideNewArchivePART;
                    }
                }
                else
                {
                    DownLoadInfoSummary.OperationsCompleted += 1;
                }

                DownLoadInfoSummary.Caption = strExtraInfo + "\n" + Resources.Translation.Operation + " " + (Index + 1).ToString() + "/" + IndexMax.ToString() + " - " + listAr_old.list[i].ArchiveName;
                if (bw != null)
                {
                    bw.ReportProgress(0, DownLoadInfoSummary);
                }

                #region Stop

                if (bw.CancellationPending)
                {
                    break;
                }
                #endregion
            }


            // After a cancel, the partly filled temporary folder is removed in directory mode and
            // the result is StopedByUser.
            if (bw.CancellationPending)
            {
                dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.StopedByUser;
                if (dMan.DestStahovani == EDestinationStahovani.TO_DIRECTORY)
                {
                    DeleteFolder(dMan, TempPath);
                }
                return;
            }

            if (dMan.DestStahovani == EDestinationStahovani.TO_DIRECTORY)
            {
                DownLoadInfoSummary.Caption = strExtraInfo + "\n" + Resources.Translation.Operation + " " + (Index + 1).ToString()
                    + "/" + IndexMax.ToString() + " - " + Resources.Translation.Compresing + ": " + System.IO.Path.GetFileName(fileNameOrginal);
                if (bw != null)
                {
                    bw.ReportProgress(0, DownLoadInfoSummary);
                }

                // A separate one-operation summary is shown while compressing and is advanced once
                // the step is done.
                DownLoadInfoSummaryERROR = new DownloadProgressSummary(1, dMan);
                DownLoadInfoSummaryERROR.TT_Enabled = true;
                DownLoadInfoSummaryERROR.Caption = Resources.Translation.Compresing + ":" + System.IO.Path.GetFileName(fileNameOrginal);

                if (bw != null)
                {
                    bw.ReportProgress(0, DownLoadInfoSummaryERROR);
                }


                // The temporary folder is zipped into the original target path, with the same
                // retry-or-abort question as when the folder was created. The folder is deleted
                // both after success and when the user gives up.
                if (FilterIndex != EFileType.SCI) // do zipu je potreba data vydumpovat
                {
                    do
                    {
                        try
                        {
                            repeat = false;
                            CompressDir(TempPath, fileNameOrginal);
                        }
                        catch (Exception exc)
                        {
                            log.Error(exc.Message, exc);
                            if (tryAgainQuestionDelegate != null)
                            {
                                if (tryAgainQuestionDelegate(Resources.Translation.Question, GlobalTR.ErrorWhileCompressingTryAgain))
                                {
                                    repeat = true;
                                }
                                else
                                {
                                    dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.ProblemWithFile;
                                    DeleteFolder(dMan, TempPath);
                                    return;
                                }
                            }
                        }
                    }
                    while (repeat);
                    DeleteFolder(dMan, TempPath);
                }

                DownLoadInfoSummaryERROR.OperationsCompleted += 1;
                if (bw != null)
                {
                    bw.ReportProgress(0, DownLoadInfoSummaryERROR);
                }

                // This is the extra progress step reserved for the archive copy. Index is advanced
                // so the final caption shows IndexMax.
                DownLoadInfoSummary.OperationsCompleted += 1;
                Index += 1;

                DownLoadInfoSummary.Caption = strExtraInfo + "\n" + Resources.Translation.Operation + " " + (Index + 1).ToString() + "/" + IndexMax.ToString() + " - " + GlobalTR.Finished;
                if (bw != null)
                {
                    bw.ReportProgress(0, DownLoadInfoSummary);
                }
            }
            else
            {
                // In database mode records may still be queued for asynchronous storage. The store
                // is told to close once its queue is empty, and this thread polls every 200 ms
                // until it reports the end, so Completed_OK is only set after all records are
                // stored.
                if (devInfoSMY.AsyncStoreToDB != null && devInfoSMY.AsyncStoreToDB.KonecAsynchronous == false)
                {
                    devInfoSMY.AsyncStoreToDB.CloseWhenAllIsDone = true;
                    while (devInfoSMY.AsyncStoreToDB.KonecAsynchronous == false)
                    {
                        Thread.Sleep(200);
                    }
                }
            }

            dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.Completed_OK;
            return;
        }

        /// <summary>
        /// Downloads one archive, dMan.Archive, by working out a record range into the finder
        /// information ARFND (start, stop, max, current record, cycling flag). It then turns that
        /// range into one or two tasks and runs them with bw_download_DoWork_Archive_SMY. Archive 0
        /// takes its range from the device status and the download mode. Archives 1 and 2 use a
        /// fixed range once the device's profile time is valid, and archive 6 reads a single
        /// record.
        /// </summary>
        public void DownloadAndSaveSmyArchive(Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            QUADETOR.Lib.DownloadManager dMan = e.Argument as QUADETOR.Lib.DownloadManager;

            System.ComponentModel.BackgroundWorker bw = dMan.bw;

            byte Archive = dMan.Archive;
            CArchiveFinderInformation ARFND = new CArchiveFinderInformation();

            ArchiveDownloadTaskList taskList = new ArchiveDownloadTaskList(dMan);

            WorkerInput wIn;
            // This summary has two operations: gathering information and locating the archive.
            // Each is completed by one of the increments below.
            DownloadProgressSummary DownLoadInfoSummary = new DownloadProgressSummary(2, dMan);

            Session session = dMan.session;

            DownLoadInfoSummary.TT_Enabled = true;
            DownLoadInfoSummary.Caption = Resources.Translation.DownloadingInformation;

            if (bw != null)
            {
                bw.ReportProgress(0, DownLoadInfoSummary);
            }

            DownLoadInfoSummary.OperationsCompleted += 1;
            DownLoadInfoSummary.Caption = GlobalTR.FindingArchive;

            if (bw != null)
            {
                bw.ReportProgress(0, DownLoadInfoSummary);
            }


            // Only archive 0 reads the status block. The record counters in it define MaxRec and
            // the current record, which every mode below uses as bounds.
            if (Archive == 0) //SMYZ
            {
                SmyzStatus status;

                status = deviceOperation._GetSmyData(
                        dMan.devM.cm,
                        dMan.devM.deviceUrl.deviceAddress,
                        typeof(SmyzStatus),
                        null) as SmyzStatus;

                // A missing status ends the call with MEMORY_ERROR, not NotConnected, after
                // showing a communication error.
                if (status == null)
                {
                    DownloadProgressSummary DownLoadInfoSummaryERROR = new DownloadProgressSummary(1, dMan);
                    DownLoadInfoSummaryERROR.ErrorMessage = GlobalTR.ErrorWithCommunication;

                    if (bw != null)
                    {
                        bw.ReportProgress(0, DownLoadInfoSummaryERROR);
                    }

                    dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.MEMORY_ERROR;
                    return;
                }


                SmyArchiveFinder archiveFinder = new SmyArchiveFinder(status, dMan.devM);

                // When the stored record count equals the maximum, the archive is marked cycling.
                // From then on a start record above the stop record is a valid range, split into
                // two pieces further down.
                if (status.MaxRecs == status.NoRecs)
                {
                    ARFND.isCycling = true;
                }

                ARFND.MaxRec = (int)status.MaxRecs;
                ARFND.StopRec = (int)status.CurrRecNo;
                ARFND.CurRec = (int)(status.CurrRecNo);


                // For new data on a cycling archive the range runs from the record after the
                // current one up to the current one. Example: CurrRecNo 500 gives start 501 and
                // stop 500, which the split below turns into 502..MaxRec and 0..500. A non-cycling
                // archive is read from 0 up to the current record.
                if (dMan.TypStahovani == EZpusobStahovani.NEW_DATA)
                {
                    if (ARFND.isCycling)
                    {
                        ARFND.StartRec = ARFND.StopRec + 1;
                    }
                    else
                    {
                        ARFND.StartRec = 0;
                        ARFND.StopRec = (int)status.CurrRecNo;
                    }
                }

                // Both bounds are looked up by time, each shifted back an hour when it falls in
                // daylight saving time. StopRec is incremented because the worker's loop treats
                // the stop address as exclusive, so the record found for time2 is still read. Both
                // bounds are then clamped to MaxRec, and for a non-cycling archive the stop is
                // also clamped to the current record.
                if (dMan.TypStahovani == EZpusobStahovani.BY_DATE)
                {
                    DateTime date = dMan.time1;
                    if (date.IsDaylightSavingTime())
                    {
                        date = date.AddHours(-1);
                    }
                    ARFND.StartRec = archiveFinder.GetRecByTime(date);
                    date = dMan.time2;
                    if (date.IsDaylightSavingTime())
                    {
                        date = date.AddHours(-1);
                    }
                    ARFND.StopRec = archiveFinder.GetRecByTime(date);
                    ARFND.StopRec++;
                    if (ARFND.StartRec > ARFND.MaxRec) ARFND.StartRec = ARFND.MaxRec;
                    if (ARFND.StopRec > ARFND.MaxRec) ARFND.StopRec = ARFND.MaxRec;
                    if (ARFND.isCycling == false)
                    {
                        if (ARFND.StopRec > ARFND.CurRec)
                        {
                            ARFND.StopRec = (int)status.CurrRecNo;
                        }
                    }
                }


                // For "to now" the object, identification and measurement name are registered
                // through EnvisBusiness, and the returned instances are used from then on. The
                // last time already stored for this archive and measurement picks the start
                // record. When nothing is stored yet (MinValue), StartRec is left as it was.
                // StopRec stays at the current record set above.
                if (dMan.TypStahovani == EZpusobStahovani.TO_NOW)
                {
                    SmyzNotebook noteBook;

                    noteBook = deviceOperation._GetSmyData(
                            dMan.devM.cm,
                            dMan.devM.deviceUrl.deviceAddress,
                            typeof(SmyzNotebook),
                            0) as SmyzNotebook;

                    SmyzIdentify identify;
                    identify = deviceOperation._GetSmyData(
                            dMan.devM.cm,
                            dMan.devM.deviceUrl.deviceAddress,
                            typeof(SmyzIdentify),
                            0) as SmyzIdentify;

                    if (noteBook == null || identify == null)
                    {
                        dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.NotConnected;
                        return;
                    }

                    SmpObjectDB objektDB = new SmpObjectDB(noteBook.objekt, session);

                    objektDB = (dMan.devM.envisBusiness as EnvisBusiness).AddObject(objektDB);


                    SmpIdentifyDB identDB = new SmpIdentifyDB(identify, session, objektDB);

                    identDB = (dMan.devM.envisBusiness as EnvisBusiness).AddIdentify(identDB);

                    SmpMeasNameDB mNameDB = new SmpMeasNameDB(noteBook.nazevMereni, session, identDB);

                    mNameDB = (dMan.devM.envisBusiness as EnvisBusiness).AddMeasName(mNameDB);


                    DateTime time = ModelFunc.GetLastTimeInDB(new ArchDescriptionDB(Archive, identDB.Identifycation), ModelFunc.GetCriteriaOperator(mNameDB), session);

                    if (time != DateTime.MinValue)
                    {
                        ARFND.StartRec = archiveFinder.GetRecByTime(time);
                    }
                    if (ARFND.StartRec > ARFND.MaxRec)
                    {
                        ARFND.StartRec = ARFND.MaxRec;
                    }
                }
                // Looks for gaps in the stored data between the archive's first and last record
                // times, with the lower bound moved back one second. No gaps means nothing to
                // download, so the call completes at once with Completed_OK.
                if (dMan.TypStahovani == EZpusobStahovani.EMPTY_ITEMS)
                {
                    SmyzNotebook noteBook;

                    noteBook = deviceOperation._GetSmyData(dMan.devM.cm, dMan.devM.deviceUrl.deviceAddress, typeof(SmyzNotebook), 0) as SmyzNotebook;

                    SmyzIdentify identify;
                    identify = deviceOperation._GetSmyData(
                        dMan.devM.cm,
                        dMan.devM.deviceUrl.deviceAddress,
                        typeof(SmyzIdentify),
                        0) as SmyzIdentify;

                    if (noteBook == null || identify == null)
                    {
                        dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.NotConnected;
                        return;
                    }

                    SmpObjectDB objektDB = new SmpObjectDB(noteBook.objekt, session);

                    objektDB = (dMan.devM.envisBusiness as EnvisBusiness).AddObject(objektDB);


                    SmpIdentifyDB identDB = new SmpIdentifyDB(identify, session, objektDB);

                    identDB = (dMan.devM.envisBusiness as EnvisBusiness).AddIdentify(identDB);

                    SmpMeasNameDB mNameDB = new SmpMeasNameDB(noteBook.nazevMereni, session, identDB);

                    mNameDB = (dMan.devM.envisBusiness as EnvisBusiness).AddMeasName(mNameDB);


                    List<DateRange> listInterval;
                    listInterval = getEmptyIntervals(session, typeof(SmyzArchiveDataDB), mNameDB, archiveFinder.First.time.AddSeconds(-1), archiveFinder.Last.time);

                    if (listInterval.Count == 0)
                    {
                        DownLoadInfoSummary.OperationsCompleted += 1;
                        DownLoadInfoSummary.Caption = Resources.Translation.AllDataAreDownloaded;
                        if (bw != null)
                        {
                            bw.ReportProgress(0, DownLoadInfoSummary);
                        }

                        dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.Completed_OK;

                        return;
                    }

                    if (ARFND.isCycling)
                    {
                        ARFND.StopRec = ARFND.MaxRec - 1 + ARFND.CurRec;
                    }
                    // Each gap becomes its own task in a fresh task list. Its time bounds are
                    // converted to records, with the stop incremented for the exclusive loop bound
                    // and both clamped to MaxRec. On a cycling archive a gap whose start record
                    // lies after its stop record is split into StartRec..MaxRec and 0..StopRec.
                    taskList = new ArchiveDownloadTaskList(dMan);
                    for (int i = 0; i < listInterval.Count; i++)
                    {
                        ARFND.StartRec = archiveFinder.GetRecByTime(listInterval[i].DateMin);
                        ARFND.StopRec = archiveFinder.GetRecByTime(listInterval[i].DateMax);
                        ARFND.StopRec++;
                        if (ARFND.StartRec > ARFND.MaxRec) ARFND.StartRec = ARFND.MaxRec;
                        if (ARFND.StopRec > ARFND.MaxRec) ARFND.StopRec = ARFND.MaxRec;
                        if (ARFND.isCycling)
                        {
                            if (ARFND.StartRec > ARFND.StopRec)
                            {
                                wIn = new WorkerInput(dMan, ARFND, Archive, new ArchiveInterval((uint)ARFND.StartRec, (uint)ARFND.MaxRec), DownLoadInfoSummary.AdditionText);
                                taskList.AddTask(wIn);
                                wIn = new WorkerInput(dMan, ARFND, Archive, new ArchiveInterval(0, (uint)ARFND.StopRec), DownLoadInfoSummary.AdditionText);
                                taskList.AddTask(wIn);
                            }
                            else
                            {
                                wIn = new WorkerInput(dMan, ARFND, Archive, new ArchiveInterval((uint)ARFND.StartRec, (uint)ARFND.StopRec), DownLoadInfoSummary.AdditionText);
                                taskList.AddTask(wIn);
                            }
                        }
                        else
                        {
                            wIn = new WorkerInput(dMan, ARFND, Archive, new ArchiveInterval((uint)ARFND.StartRec, (uint)ARFND.StopRec), DownLoadInfoSummary.AdditionText);
                            taskList.AddTask(wIn);
                        }
                    }

                    DownLoadInfoSummary.OperationsCompleted += 1;
                    DownLoadInfoSummary.Caption = Resources.Translation.ArchiveDownload;
                    bw.ReportProgress(0, DownLoadInfoSummary);

                    // A stop request here returns before any records are read and leaves
                    // dMan.Result unchanged.
                    if (dMan.Stop)
                    {
                        return;
                    }

                    taskList.SetTaskListToStart();
                    bw_download_DoWork_Archive_SMY(bw, new System.ComponentModel.DoWorkEventArgs(taskList));

                    dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.Completed_OK;
                    return;
                }
                // Explicit record numbers from the DownloadManager are clamped to MaxRec. For a
                // non-cycling archive the stop is also clamped to the current record, using the
                // same rule as the by-date mode.
                if (dMan.TypStahovani == EZpusobStahovani.BY_RECORDS)
                {
                    ARFND.StartRec = dMan.StartRec;
                    ARFND.StopRec = dMan.StopRec;
                    ARFND.CurRec = (int)status.CurrRecNo;
                    if (ARFND.StartRec > ARFND.MaxRec) ARFND.StartRec = ARFND.MaxRec;
                    if (ARFND.StopRec > ARFND.MaxRec) ARFND.StopRec = ARFND.MaxRec;
                    if (ARFND.isCycling == false)
                    {
                        if (ARFND.StopRec > ARFND.CurRec)
                        {
                            ARFND.StopRec = (int)status.CurrRecNo;
                        }
                    }
                }
            }
            // The profile archives have a fixed, non-cycling range set from the constants below.
            // The range is only used when the relevant profile time from the device has a year of
            // 2000 or later; otherwise the call ends with INVALID_DATA.
            if (Archive == 1)
            {
                SmyzProfileTimes TimeDefProfilData;
                TimeDefProfilData = deviceOperation._GetSmyData(
                     dMan.devM.cm,
                    dMan.devM.deviceUrl.deviceAddress,
                    typeof(SmyzProfileTimes),
                    null) as SmyzProfileTimes;

                if (TimeDefProfilData == null)
                {
                    dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.NotConnected;
                    return;
                }
                if (TimeDefProfilData.TimeDefProfil.Year >= 2000)
                {
                    ARFND.isCycling = false;
                    ARFND.StartRec = 0;
                    ARFND.StopRec = (1440);
                    ARFND.MaxRec = (1440);
                }
                else
                {
                    dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.INVALID_DATA;
                    return;
                }
            }
            if (Archive == 2)
            {
                SmyzProfileTimes TimeFullProfilData;
                TimeFullProfilData = deviceOperation._GetSmyData(
                     dMan.devM.cm,
                    dMan.devM.deviceUrl.deviceAddress,
                    typeof(SmyzProfileTimes),
                    null) as SmyzProfileTimes;

                if (TimeFullProfilData == null)
                {
                    dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.NotConnected;
                    return;
                }
                if (TimeFullProfilData.TimeFullProfil.Year >= 2000)
                {
                    ARFND.isCycling = false;
                    ARFND.StartRec = 0;
                    ARFND.StopRec = (1440);
                    ARFND.MaxRec = (1440);
                }
                else
                {
                    dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.INVALID_DATA;
                    return;
                }
            }
            // Archive 6 is read as the single record at address 0.
            if (Archive == 6)
            {
                ARFND.isCycling = false;
                ARFND.StartRec = 0;
                ARFND.StopRec = (1);
                ARFND.MaxRec = 1;
            }
            DownLoadInfoSummary.OperationsCompleted += 1;
            DownLoadInfoSummary.Caption = Resources.Translation.ArchiveDownload;
            if (bw != null)
            {
                bw.ReportProgress(0, DownLoadInfoSummary);
            }

            if (dMan.Stop)
            {
                return;
            }

            // A cycling range whose start lies after its stop is split at MaxRec into two tasks.
            // When start is exactly one above stop, as produced by the new-data mode, start is
            // moved up one more record before the split.
            if (ARFND.isCycling && ARFND.StartRec > ARFND.StopRec)
            {
                if (ARFND.StartRec - ARFND.StopRec == 1)//SMYZ
                {
                    ARFND.StartRec++;
                }
                wIn = new WorkerInput(dMan, ARFND, Archive, new ArchiveInterval((uint)ARFND.StartRec, (uint)ARFND.MaxRec), DownLoadInfoSummary.AdditionText);
                taskList.AddTask(wIn);
                wIn = new WorkerInput(dMan, ARFND, Archive, new ArchiveInterval(0, (uint)ARFND.StopRec), DownLoadInfoSummary.AdditionText);
                taskList.AddTask(wIn);

                taskList.SetTaskListToStart();
                bw_download_DoWork_Archive_SMY(bw, new System.ComponentModel.DoWorkEventArgs(taskList));
                dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.Completed_OK;
                return;
            }

            if (dMan.Stop)
            {
                return;
            }
            // Every other case downloads one contiguous task from StartRec up to StopRec, with
            // StopRec exclusive.
            wIn = new WorkerInput(dMan, ARFND, Archive, new ArchiveInterval((uint)ARFND.StartRec, (uint)ARFND.StopRec), DownLoadInfoSummary.AdditionText);

            taskList.AddTask(wIn);

            taskList.SetTaskListToStart();


            bw_download_DoWork_Archive_SMY(bw, new System.ComponentModel.DoWorkEventArgs(taskList));

            dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.Completed_OK;

        }

        /// <summary>
        /// Worker that runs every task in the list. For each task it walks the record addresses in
        /// batches, asks the device for each batch with up to three attempts, and saves every
        /// returned record through the store object. Bad or partial replies and store failures are
        /// recorded on the progress summary, which is also set as e.Result.
        /// </summary>
        public void bw_download_DoWork_Archive_SMY(Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ArchiveDownloadTaskList taskList = e.Argument as ArchiveDownloadTaskList;
            if (taskList == null)
            {
                log.Fatal("Incorrect parameter " + sender?.ToString() + ", " + e.Argument?.ToString());
                return;
            }

            // Rewinds to the first task, because the store is prepared from it and its archive
            // type picks the batch parameters for the whole run.
            taskList.SetTaskListToStart();
            WorkerInput wIn = taskList.CurentTask;

            // Both summaries are sized by the total record count of all tasks. The device summary
            // is passed by reference to every archive read.
            DownloadProgressSummary DownLoadInfo = new DownloadProgressSummary((uint)taskList.TotalRecords, (QUADETOR.Lib.DownloadManager)null);
            DownloadProgressSummary DownLoadInfoDevice = new DownloadProgressSummary((uint)taskList.TotalRecords, (QUADETOR.Lib.DownloadManager)null);

            System.ComponentModel.BackgroundWorker bw = sender as System.ComponentModel.BackgroundWorker;
            if (bw != null)
            {
                bw.ReportProgress(0, DownLoadInfo);
            }

            Cbw_download_UkladaniDoDatabaze_SMY store = new Cbw_download_UkladaniDoDatabaze_SMY(taskList);
            store.PripravUkladani(wIn);
            // When the store cannot process the configuration, the output is closed and the empty
            // summary is returned before any record is read.
            if (!store.SpracujConfigy(taskList.DownloadManager))
            {
                e.Result = DownLoadInfo;
                store.UkonciSoubor();
                return;
            }

            int recordLength = 0;
            int recordsPerRequest = 0;
            DateTime profileTime = default(DateTime);

            // Record length and batch size depend on the archive type. For archive 0 the batch
            // size is 240 divided by the status record length, using integer division, so a length
            // of 24 gives 10 records per request. For the profile archives the profile time is
            // read again from the device and passed to every archive read.
            switch (taskList.CurentTask.archiveType)
            {
                case 0:
                    recordLength = store.statusDB.GetArchiveLength(0);
                    recordsPerRequest = 240 / recordLength;
                    break;
                case 1:
                    recordLength = 17;
                    recordsPerRequest = 8;
                    profileTime = (deviceOperation._GetSmyData(taskList.Channel, taskList.DeviceAddress, typeof(SmyzProfileTimes), null) as SmyzProfileTimes).TimeDefProfil;
                    break;
                case 2:
                    recordLength = 17;
                    recordsPerRequest = 8;
                    profileTime = (deviceOperation._GetSmyData(taskList.Channel, taskList.DeviceAddress, typeof(SmyzProfileTimes), null) as SmyzProfileTimes).TimeFullProfil;
                    break;
                case 6:
                    recordLength = 1;
                    recordsPerRequest = 1;
                    break;
            }

            List<QUADETOR.Structures.QuadetorStructure> records;
            bool skipBadRecords = false;
            bool skipCurrent = false;
            bool canceled = false;

            do
            {
                if (bw != null)
                {
                    bw.ReportProgress(0, DownLoadInfo);
                }

                wIn = taskList.CurentTask;
                wIn.replyCount = 1;
                wIn.archiveCount = (ushort)recordsPerRequest;

                // Addresses run from the task's start up to, but not including, its stop. Near the
                // end the batch is shrunk to what is left. Example: stop 25 with 10 per request
                // reads 10 at 0, 10 at 10, then 5 at 20. The shrunken size is kept for the batches
                // and tasks that follow.
                for (uint address = wIn.interval.startAddress; address < wIn.interval.stopAddress; address += (uint)recordsPerRequest)
                {
                    store.dropAndReloadSession();
                    try
                    {
                        if (address + recordsPerRequest >= wIn.interval.stopAddress)
                        {
                            recordsPerRequest = (int)(wIn.interval.stopAddress - address);
                        }
                        wIn.archiveCount = (ushort)recordsPerRequest;

                        int attempts = 3;
                        skipCurrent = true;
                        // Anything but a full batch of StepSize records counts as a bad reply,
                        // which is logged and followed by a one-second pause. After the third
                        // failure the user may choose: 0 retries three more times, 1 skips all
                        // further bad records, 2 skips this batch, and 3 also marks the whole
                        // archive as skipped. Inside a do-while, continue jumps to the loop
                        // condition rather than to the top.
                        do
                        {
                            records = deviceOperation.getSmyArchive(taskList.Channel, wIn.deviceAddress, wIn.archiveType, address, recordsPerRequest, recordLength,
                                ref DownLoadInfoDevice, store.confDB, store.measName, store.statusDB, store.status, profileTime);

                            if (records == null || records.Count != wIn.StepSize)
                            {
                                log.Error(Resources.Translation.DeviceIsNotAnsweringCorrectly);
                                Thread.Sleep(1000);
                                attempts--;
                                if (attempts == 0 && !skipBadRecords && TryAgainSkipBadRecordsSkipWholeArchiveQuestion != null)
                                {
                                    switch (TryAgainSkipBadRecordsSkipWholeArchiveQuestion(Resources.Translation.DeviceIsNotAnsweringCorrectly, Resources.Translation.TryAgainDownloadSameRecordsSkipAllBadArchivesOrSkipCurrentArchive))
                                    {
                                        case 0:
                                            attempts = 3;
                                            continue;
                                        case 1:
                                            skipBadRecords = true;
                                            continue;
                                        case 2:
                                            skipCurrent = true;
                                            continue;
                                        case 3:
                                            skipBadRecords = true;
                                            DownLoadInfo.SkipArchive = true;
                                            break;
                                    }
                                }
                            }
                        }
                        while (records == null && attempts > 0 && !skipCurrent);

                        // With no skip option chosen and still no data, the batch loop for this
                        // task ends and the worker moves on to the next task.
                        if (!skipBadRecords && !skipCurrent && records == null)
                        {
                            log.Debug("Repeatedly not able to communicate with the device.");
                            break;
                        }

                        // In skip mode, a cancel or a skipped archive ends this task. A missing
                        // reply records the whole batch as bad and moves on. A short reply records
                        // the missing part as bad. Example: address 100, StepSize 8 and 5 records
                        // gives the bad range 100..102; the 5 records received are still saved.
                        if (records == null || records.Count != wIn.StepSize)
                        {
                            if (skipBadRecords || skipCurrent)
                            {
                                if (bw != null && bw.CancellationPending)
                                {
                                    break;
                                }
                                if (DownLoadInfo.SkipArchive)
                                {
                                    DownLoadInfo.SkipArchive = false;
                                    skipBadRecords = false;
                                    break;
                                }
                                if (records == null)
                                {
                                    DownLoadInfo.OperationsCompleted += (int)wIn.StepSize;
                                    DownLoadInfo.AddBadReply(new ArchiveInterval(address, address + wIn.StepSize - 1u));
                                    if (bw != null)
                                    {
                                        bw.ReportProgress(0, DownLoadInfo);
                                    }
                                    continue;
                                }
                                DownLoadInfo.AddBadReply(new ArchiveInterval(address, (uint)(address + wIn.StepSize - records.Count - 1)));
                            }
                        }

                        // Progress advances by the full batch size even when the reply was short.
                        // Each record that fails to save is noted by its address, which is the
                        // batch address plus its index.
                        DownLoadInfo.OperationsCompleted += (int)wIn.StepSize;
                        for (int k = 0; k < records.Count; k++)
                        {
                            if (bw != null && bw.CancellationPending)
                            {
                                break;
                            }
                            if (!store.SaveRecord4(records[k]))
                            {
                                DownLoadInfo.AddStoreError((uint)(address + k));
                            }
                        }

                        taskList.CompletedRecords += (int)wIn.StepSize;
                        taskList.CurentTask_CompletedRecords += (int)wIn.StepSize;
                        if (bw != null)
                        {
                            bw.ReportProgress(0, DownLoadInfo);
                        }
                        if (bw != null && bw.CancellationPending)
                        {
                            break;
                        }
                        if (DownLoadInfo.SkipArchive)
                        {
                            DownLoadInfo.SkipArchive = false;
                            break;
                        }
                    }
                    catch (Exception exc)
                    {
                        e.Result = DownLoadInfo;
                        log.Fatal("Unhandled exception", exc);
                        store.UkonciSoubor();
                        if (bw != null)
                        {
                            bw.ReportProgress(0, DownLoadInfo);
                        }
                        return;
                    }
                }

                // Cancellation is checked once per task. When it is set the outer loop stops after
                // this task; otherwise NextTask moves on until no task is left.
                if (bw != null)
                {
                    bw.ReportProgress(0, DownLoadInfo);
                    if (bw.CancellationPending)
                    {
                        canceled = true;
                    }
                }
                taskList.NextTask();
            }
            while (taskList.CurentTask != null && !canceled);

            // The output is closed here after all tasks or after a cancel, and in the batch's catch
            // above when a batch throws.
            store.UkonciSoubor();
            e.Result = DownLoadInfo;
            if (bw != null)
            {
                bw.ReportProgress(0, DownLoadInfo);
            }
        }

        /// <summary>
        /// Creates or reinitialises the device information with a new session, handing it back
        /// through the ref parameter so a later call can reuse it. Returns true only when identY,
        /// mName and novStateDB are all present.
        /// </summary>
        public bool DownloadAndSaveNovarArchive(string DeviceUrlString, EnvisBusiness bllToStoreData, byte DeviceAddress, QUADETOR.Communication.AbstractChannel cm, bool SaveToFile, string fileName, int find, ref object deviceInformationSMY)
        {

            Session session = new Session();

            DateTime actual = DateTime.Now.ToUniversalTime();

            DeviceInformationSMY Device = deviceInformationSMY as DeviceInformationSMY;
            if (Device == null)
            {
                Device = new DeviceInformationSMY(this, cm, DeviceAddress, session, bllToStoreData, DeviceUrlString, actual);
                deviceInformationSMY = Device;
            }
            else
            {
                Device.Reinit(this, cm, DeviceAddress, session, bllToStoreData, DeviceUrlString, actual);
            }
            if (Device.identY == null)
            {
                return false;
            }
            if (Device.mName == null)
            {
                return false;
            }
            if (Device.novStateDB == null)
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Worker-event form of the Novar setup, reusing the device information stored on the
        /// DownloadManager. A missing identY gives NotConnected, and a missing measurement name or
        /// Novar state gives MEMORY_ERROR. Either stop check returns without setting a result.
        /// </summary>
        public void DownloadAndSaveNovarArchive(Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            QUADETOR.Lib.DownloadManager dMan = e.Argument as QUADETOR.Lib.DownloadManager;

            DateTime actual = DateTime.Now.ToUniversalTime();


            DeviceInformationSMY Device = dMan.deviceInformationSMY as DeviceInformationSMY;
            if (Device == null)
            {
                Device = new DeviceInformationSMY(dMan, actual);
                dMan.deviceInformationSMY = Device;
            }
            else
            {
                Device.Reinit(dMan, actual);
            }
            if (dMan.Stop) return;


            if (Device.identY == null)
            {
                dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.NotConnected;
                return;
            }
            if (Device.mName == null)
            {
                dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.MEMORY_ERROR;
                return;
            }
            if (dMan.Stop) return;
            if (Device.novStateDB == null)
            {
                dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.MEMORY_ERROR;
                return;
            }


            dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.Completed_OK;

        }

        /// <summary>
        /// Same setup and checks for a PA33 device, except that the configuration and actual-data
        /// objects must both be present in place of the Novar state. A missing one gives
        /// MEMORY_ERROR.
        /// </summary>
        public void DownloadAndSavePA33Archive(Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            QUADETOR.Lib.DownloadManager dMan = e.Argument as QUADETOR.Lib.DownloadManager;

            DateTime actual = DateTime.Now.ToUniversalTime();


            DeviceInformationSMY Device = dMan.deviceInformationSMY as DeviceInformationSMY;
            if (Device == null)
            {
                Device = new DeviceInformationSMY(dMan, actual);
                dMan.deviceInformationSMY = Device;
            }
            else
            {
                Device.Reinit(dMan, actual);
            }
            if (dMan.Stop) return;


            if (Device.identY == null)
            {
                dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.NotConnected;
                return;
            }
            if (Device.mName == null)
            {
                dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.MEMORY_ERROR;
                return;
            }
            if (dMan.Stop) return;
            if (Device.PA33ConfigDB == null)
            {
                dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.MEMORY_ERROR;
                return;
            }
            if (Device.PA33ActDataDB == null)
            {
                dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.MEMORY_ERROR;
                return;
            }

            dMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.Completed_OK;

        }
        #endregion
    }

}
