/*
 * Runs each archive-download job on its own thread. DownloadingLoop waits for a licensed device
 * and an unpaused job, then copies the job's parameters from ArcList into a reused
 * DownloadManager. It downloads under a per-channel lock, records the result and statistics, and
 * sleeps until the next wake-up time. ArcList is the shared job store: each pass re-reads it, and
 * the thread ends when the job is missing or its stored run time no longer matches the one this
 * thread last wrote. The other methods add, edit, start, stop and remove jobs on request and reply
 * through queues; they also build plain-text device reports and the serial port list.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Xml.Serialization;
using DevExpress.Xpo;
using System.ComponentModel;
using System.Messaging;
using System.ComponentModel.Design;

using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.Remoting;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using QUADETOR.Types;
using QUADETOR.Types.Act;
using QUADETOR.Types.Mem;
using QUADETOR.Communication;
using QUADETOR.Structures.KM_GPRS;
using static QUADETOR.Structures.UniversalConfigs;
using static QUADETOR.Structures.UniversalConfigs.InfoDataDownload;

using ENVIS.DAL;
using ENVIS.Business;
using ENVIS.Model;
using ENVIS.Facade; 
using System.Dynamic;
using System.CodeDom;
using System.Linq;
using System.IO.Compression;
using QUADETOR.Structures.SMMmemory;
using ENVIS.Business.ProcessBll;

namespace ENVIS.Online
{
    public partial class ServiceMainThread
    {
        //////////////////////////////////////////////////////////////////////////
        public void DownloadingLoop(Msg Ms)
        {
            // Drives one job until it is removed, its device disappears or the service closes;
            // each pass of the outer loop is one download followed by a wait. AddArcloop runs this
            // on the calling thread and SetLoop on a new background thread.
            SetLanguage();
            try
            {
                // Setting the name can throw, for example when the thread already has one, and the
                // failure is ignored because the name only labels the thread.
                Thread.CurrentThread.Name = String.Format("Archiv_{0}_{1}", Ms.hd.Device, Ms.bd.ArcDown.LoopID);
            }
            catch
            {
            }

            /////////////////////////////////////
            Msg MsBody = Ms;
            // The download manager is created on the first pass and then reused, so its session
            // and task list carry over between runs; every pass reassigns the job's parameters to
            // it.
            DeviceManager DevMan;
            DownloadManager DownMan = null;

            /////////////////////////////////////
            EZpusobStahovani TypStahovani;
            EDestinationStahovani DestStahovani;
            Int32 Archive;
            String FileName;
            EFileType FileType;
            String DB;
            String Server;
            String User;
            String Password;
            int optype = 0;
            TimeSpan timespan;
            // Snapshot of the job's stored run time. If ArcList later holds a different value, the
            // job is treated as removed or replaced and the thread stops.
            DateTime LastRunTime = ArcList.GetTime(MsBody);
            DateTime StartTime = default(DateTime);
            Autoscan_SMM_Data AsDat = null;
            int TimeToLive = 0;
            int ByteLimit = 0;
            var reslist = new List<ResArchive>();
            String restobj = "";
            String restmes = "";
            // With a fixed daily start time, the first pass only computes the wake-up time and
            // does not download. The flag is set true again whenever the start time changes.
            bool firstrun = true;
            ///////////////////////////////////////////////////////
            while (true)
            {

                ServiceLog.Debug("Operation starting");

                // The manager is fetched again on each pass because the device can be removed or
                // replaced while the thread sleeps.
                DevMan = DevList.GetDevMgr(MsBody.hd.Device);

                if (DevMan == null)
                {
                    DevMan = DevList.GetDevMgr(MsBody.hd.Device);
                    if (DevMan == null)
                    {
                        ServiceLog.Debug("Failed to get DeviceManager(DevMan==null), device removed?, returning");
                        return;
                    }
                }

                // LoopExists only checks that the job is present; the current parameters are read
                // later by GetLoop.
                if(LoopExists(MsBody) == false)
                {
                    return;
                }

                ServiceLog.Debug("Checking license");
                // Blocks here, polling every ten seconds, until the device is licensed. Progress
                // shows Ques while the device is not identified, keeping a Terminated state, and
                // Unlicensed otherwise.
                while (!LicDevManage.isLicensedNew(DevMan))
                {
                    DevMan = DevList.GetDevMgr(MsBody.hd.Device);

                    if (DevMan == null)
                    {
                        ServiceLog.Debug("Failed to get DeviceManager(DevMan==null),device removed?, returning");
                        return;
                    }

                    if (DevMan.ident == null)
                    {
                        if (ArcList.GetProgress(MsBody) != Progress.Terminated)
                        {
                            ArcList.SetProgress(MsBody, Progress.Ques);
                        }
                    }
                    else
                    {
                        ArcList.SetProgress(MsBody, Progress.Unlicensed);
                    }

                    Thread.Sleep(new TimeSpan(0, 0, 10));

                    if (LoopExists(MsBody) == false)
                    {
                        return;
                    }
                }

                ServiceLog.Debug("License is OK");
                ServiceLog.Debug("Checking if loop is paused");

                // LoopStatus returning true means the job is paused. A paused job shows Downloaded
                // and polls every five seconds, or polls every fifteen seconds without touching
                // the state when it is Terminated.
                while (ArcList.LoopStatus(MsBody))
                {
                    if (ArcList.GetProgress(MsBody) != Progress.Terminated)
                    {
                        ArcList.SetProgress(MsBody, Progress.Downloaded);
                        Thread.Sleep(new TimeSpan(0, 0, 5));
                    }
                    else
                    {
                        Thread.Sleep(new TimeSpan(0, 0, 15));
                    }

                    if (LoopExists(MsBody) == false)
                    {
                        return;
                    }
                }

                // Parameters are read only after any pause ends, so edits made while paused take
                // effect in this pass.
                MsBody = ArcList.GetLoop(MsBody);
                if (MsBody == null)
                {
                    ServiceLog.Debug("Failed to get loop parameters (Msg==null),Loop removed?, returning");
                    return;
                }

                ServiceLog.Debug("Loop is not paused");

                // StartTime still holds the previous pass's value at this point, so a changed
                // start time restarts first-pass scheduling.
                if(StartTime != MsBody.bd.ArcDown.StartTime)
                {
                    firstrun = true;
                }

                ArcList.SetProgress(MsBody, Progress.Start);

                var timerange = MsBody.bd.ArcDown.TimeRange;

                TypStahovani = MsBody.bd.ArcDown.DownMethod;
                DestStahovani = MsBody.bd.ArcDown.DownDest;
                Archive = (Int32)(MsBody.bd.ArcDown.ArcType);
                FileName = MsBody.bd.ArcDown.ToFile.FileName;
                FileType = MsBody.bd.ArcDown.ToFile.FileType;

                DB = MsBody.bd.ArcDown.DB.DBName;
                Server = MsBody.bd.ArcDown.DB.SQLServerName;
                User = MsBody.bd.ArcDown.DB.UserID;
                Password = MsBody.bd.ArcDown.DB.PasswordD;

                optype = MsBody.bd.ArcDown.OpType;

                // LoopRepeatTime is in seconds; for example 3600 gives a one-hour interval, and 0
                // gives a zero interval that is handled after the download.
                timespan = new TimeSpan(0, 0, MsBody.bd.ArcDown.LoopRepeatTime);
                StartTime = MsBody.bd.ArcDown.StartTime;

                TimeToLive = MsBody.bd.ArcDown.TimeToLive;
                // A limit of 0 falls back to 200; the value is turned into megabytes when assigned
                // to StopDownloadAtSize.
                ByteLimit = MsBody.bd.ArcDown.bytelimit == 0 ? 200 : MsBody.bd.ArcDown.bytelimit;
                reslist = MsBody.bd.ArcDown.ResArchiveList;

                restmes = MsBody.bd.ArcDown.RestMeas;
                restobj = MsBody.bd.ArcDown.RestObj;
                try
                {
                    BackgroundWorker bw = null;

                    if (DownMan == null)
                    {
                        ServiceLog.Debug("Creating new download manager");
                        DownMan = new DownloadManager(
                            DevMan,
                            bw,
                            TypStahovani,
                            DestStahovani,
                            Archive);
                    }

                    // Without a time range, time1 and time2 keep whatever the manager already
                    // holds.
                    if (timerange != null)
                    {
                        DownMan.time1 = timerange.FromTime;
                        DownMan.time2 = timerange.ToTime;
                    }

                    // Stop and StopDownloadSkip are cleared because an earlier pass may have set
                    // Stop to cancel on pause, removal or shutdown.
                    DownMan.Stop = false;
                    DownMan.StopDownloadSkip = false;
                    DownMan.devM = DevMan;
                    DownMan.Archive = (Byte)Archive;

                    DownMan.TypStahovani = TypStahovani;
                    DownMan.DestStahovani = DestStahovani;
                    DownMan.Dest_Set(FileName, FileType);
                    DownMan.Dest_Set(Server, DB, User, Password);
                    // RecPath is set again only for REST downloads from SMM devices below, so
                    // clearing it keeps an earlier value out of other runs.
                    DownMan.RecPath = null;
                    DownMan.UseLastTasklist = false;

                    if (AsDat != null)
                    {
                        DownMan.ASCdata = AsDat;
                    }
                }
                catch (Exception exb)
                {
                    ServiceLog.Error(exb);
                }


                // Downloads when no fixed start time is set (year before 2001) or on any pass
                // after the first; otherwise this pass only schedules the first wake-up.
                if (StartTime.Year < 2001 || firstrun == false)
                {
                    try
                    {
                        ServiceLog.Debug("Download starting");


                        // This break leaves the outer loop, so shutdown ends the thread without
                        // saving the session.
                        if (Closing)
                        {
                            ServiceLog.Debug("Application is turning off, returning");
                            break;
                        }

                        // All jobs on the same TCP address and port, or the same COM port, share
                        // one lock object, so their downloads over that channel never overlap.
                        lock (GetCmChannelLockProperty(DownMan.devM.deviceUrl))
                        {
                            try
                            {
                                // Checked again after taking the lock, because waiting for another
                                // job's download can last long enough for this job to be removed.
                                if (LoopExists(MsBody) == false)
                                {
                                    break;
                                }

                                ArcList.SetProgress(MsBody, Progress.Down);

                                // Operation type 1 selects actual-value categories from the job's
                                // filter. With no filter, or with every filter flag off, no
                                // dictionary is passed.
                                if (optype == 1)
                                {
                                    if (MsBody.bd.ArcDown.actDataFilter == null || (!MsBody.bd.ArcDown.actDataFilter.Harmonics && !MsBody.bd.ArcDown.actDataFilter.MainData && !MsBody.bd.ArcDown.actDataFilter.MM))
                                    {
                                        DownMan.ActDictList = null;
                                    }
                                    else
                                    {
                                        // The cached category list is rebuilt when the two
                                        // configuration-change values differ or the cache is
                                        // empty. The next check covers the case where the rebuild
                                        // leaves no list.
                                        if (DevMan.GetCnfgchange(false) != DevMan.GetCnfgchange(true) || DevMan.ListOfActData == null || DevMan.ListOfActData.list == null || DevMan.ListOfActData.list.Count <= 0)
                                        {
                                            DevMan.ListOfActData = null;
                                            ServiceBll.serviceBll.GetUniActDictList(DevMan, EDataType.ActData);
                                        }
                                        if (DevMan.ListOfActData != null && DevMan.ListOfActData.list != null && DevMan.ListOfActData.list.Count > 0)
                                        {
                                            foreach (ActDictList.ActDictItem act in DevMan.ListOfActData.list)
                                            {
                                                if (act.Category == EActType.Act)
                                                {
                                                    act.Download = MsBody.bd.ArcDown.actDataFilter.MainData;
                                                }
                                                else if (act.Category == EActType.mdAvarageData)
                                                {
                                                    act.Download = MsBody.bd.ArcDown.actDataFilter.MainData;
                                                }
                                                else if (act.Category == EActType.MM)
                                                {
                                                    act.Download = MsBody.bd.ArcDown.actDataFilter.MM;
                                                }
                                                else if (act.Category == EActType.Harm)
                                                {
                                                    act.Download = MsBody.bd.ArcDown.actDataFilter.Harmonics;

                                                    if (act.Download)
                                                    {
                                                        // pH holds one flag per harmonic index, and indices
                                                        // 0 to maxorder inclusive are enabled. For example,
                                                        // HarmOrder 3 on a 50-entry array enables 0–3 and
                                                        // disables 4–49, while Int32.MaxValue enables all.
                                                        if (act.pH != null && act.pH.Length > 0)
                                                        {
                                                            int maxorder = MsBody.bd.ArcDown.actDataFilter.HarmOrder;

                                                            if (MsBody.bd.ArcDown.actDataFilter.HarmOrder == Int32.MaxValue)
                                                            {
                                                                maxorder = act.pH.Length;
                                                            }
                                                            for (int x = 0;x< act.pH.Length; x++)
                                                            {
                                                                if (x <= maxorder)
                                                                {
                                                                    act.pH[x] = true;
                                                                }
                                                                else
                                                                {
                                                                    act.pH[x] = false;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (act.Category == EActType.Device)
                                                {
                                                    // A device item named EMIE is never downloaded,
                                                    // whatever the filter says.
                                                    if (act.Name == "EMIE")
                                                    {
                                                        act.Download = false;
                                                    }
                                                    else
                                                    {
                                                        act.Download = MsBody.bd.ArcDown.actDataFilter.MainData;
                                                    }
                                                }

                                            }
                                        }
                                        // Assigned even when the rebuild produced nothing, so the
                                        // manager sees exactly the device's current list.
                                        DownMan.ActDictList = DevMan.ListOfActData;
                                    }

                                }

                                // Operation type 3 works the same way for averaged data. Act and
                                // Device items are downloaded when any of main data, minimum or
                                // maximum is requested.
                                if (optype == 3)
                                {
                                    if (MsBody.bd.ArcDown.avgDataFilter == null || (!MsBody.bd.ArcDown.avgDataFilter.Min && !MsBody.bd.ArcDown.avgDataFilter.Max && !MsBody.bd.ArcDown.avgDataFilter.MainData && !MsBody.bd.ArcDown.avgDataFilter.MM))
                                    {
                                        DownMan.AvgDictList = null;
                                    }
                                    else
                                    {
                                        if (DevMan.GetCnfgchange(false) != DevMan.GetCnfgchange(true) || DevMan.ListOfAvgData == null || DevMan.ListOfAvgData.list == null || DevMan.ListOfAvgData.list.Count <= 0)
                                        {
                                            DevMan.ListOfAvgData = null;
                                            ServiceBll.serviceBll.GetUniActDictList(DevMan, EDataType.AvgData);
                                        }
                                        if (DevMan.ListOfAvgData != null && DevMan.ListOfAvgData.list != null && DevMan.ListOfAvgData.list.Count > 0)
                                        {
                                            foreach (ActDictList.ActDictItem avg in DevMan.ListOfAvgData.list)
                                            {
                                                if (avg.Category == EActType.Act)
                                                {
                                                    avg.Download = MsBody.bd.ArcDown.avgDataFilter.MainData | MsBody.bd.ArcDown.avgDataFilter.Min | MsBody.bd.ArcDown.avgDataFilter.Max;
                                                }
                                                else if (avg.Category == EActType.MM)
                                                {
                                                    avg.Download = MsBody.bd.ArcDown.avgDataFilter.MM;
                                                }
                                                else if (avg.Category == EActType.Device)
                                                {
                                                    avg.Download = MsBody.bd.ArcDown.avgDataFilter.MainData | MsBody.bd.ArcDown.avgDataFilter.Min | MsBody.bd.ArcDown.avgDataFilter.Max;
                                                }
                                            }
                                            // These flags are set only when the list has items, so
                                            // an empty list leaves the reused manager's previous
                                            // Avg, Min and Max in place.
                                            DownMan.Avg = MsBody.bd.ArcDown.avgDataFilter.MainData;
                                            DownMan.Min = MsBody.bd.ArcDown.avgDataFilter.Min;
                                            DownMan.Max = MsBody.bd.ArcDown.avgDataFilter.Max;
                                        }
                                        // Overrides the archive number set from the job's archive
                                        // type earlier in this pass.
                                        DownMan.Archive = 18;
                                        DownMan.AvgDictList = DevMan.ListOfAvgData;
                                    }
                                }

                                try
                                {
                                    // For SMM devices with REST identification, the measurement
                                    // record and notebook come from the job's RestMeas and
                                    // RestObj. The job's saved Save and Save2 choices are then
                                    // copied onto the device's REST archive items.
                                    if (DevMan.identREST != null && ((CIdentificationI)DevMan.ident.Identifycation).isDeviceType(EDeviceType.SMM))
                                    {
                                        var id = new SmpMeasNameDB(restmes, DevMan.ident, DevExpress.Xpo.Session.DefaultSession);
                                        id.identifyDB.objekt.objekt = restobj;

                                        DownMan.RecPath = id;
                                        DownMan.SetNewNotebook(restmes, id.identifyDB.objekt.objekt);

                                        DownMan.identREST = DevMan.identREST;
                                        if (reslist != null && reslist.Count > 0)
                                        {
                                            foreach (var item in reslist)
                                            {
                                                foreach (var it in item.list)
                                                {
                                                    // Entries with both flags clear copy nothing, so
                                                    // matching archive items keep their earlier flags.
                                                    // Items are matched first by archive name and then
                                                    // by address, and the first item with a matching
                                                    // address takes the flags.
                                                    if (it.Save || it.Save2)
                                                    {
                                                        foreach (var ard in DownMan.identREST.arch)
                                                        {
                                                            if (item.name == ard.name)
                                                            {
                                                                foreach (var ari in ard.list)
                                                                {
                                                                    if (ari.adr == it.adr)
                                                                    {
                                                                        ari.Save = it.Save;
                                                                        ari.Save2 = it.Save2;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }



                                // Errors in the REST setup are swallowed above, so the download
                                // goes ahead without it.
                                ArcList.SetProgress(MsBody, Progress.None);

                                // TimeToLive is in minutes; for example 30 stops the download 30
                                // minutes from now. With 0, StopDownloadAt keeps its earlier value
                                // on the reused manager.
                                if (TimeToLive > 0)
                                {
                                    DownMan.StopDownloadAt = DateTime.Now.Add(new TimeSpan(0, TimeToLive, 0));
                                }
                                if (optype == 1)
                                {
                                    // For type 1 the repeat time is also handed to the manager as
                                    // its recording interval.
                                    DownMan.RecInterval = MsBody.bd.ArcDown.LoopRepeatTime;
                                }
                                do
                                {
                                    // Reset on every round together with the size counter; the
                                    // default limit of 200 gives 200 × 1024 × 1024 = 209,715,200
                                    // bytes.
                                    DownMan.StopDownloadAtSize = ByteLimit * 1024 * 1024;
                                    DownMan.DownloadedSize = 0;
                                    bool startedByMe = false;

                                    // Except for type 1, each round gets a fresh BackgroundWorker
                                    // that this thread supervises. For type 1, whatever worker
                                    // DownloadArchive sets up is not polled by the loop below.
                                    if (optype != 1)
                                    {
                                        if (DownMan.bw != null)
                                        {
                                            DownMan.bw.Dispose();
                                        }
                                        DownMan.bw = null;
                                        DownMan.bw = new BackgroundWorker();
                                        DownMan.bw.WorkerReportsProgress = true;
                                        DownMan.bw.WorkerSupportsCancellation = true;
                                        startedByMe = true;
                                    }
                                    // The boolean argument is true only for operation types 1 and
                                    // 3; the repeat interval is passed as well.
                                    ServiceFacade.serviceBll.DownloadArchive(DownMan, optype == 1 || optype == 3, timespan);
                                    if (DownMan.bw != null)
                                    {
                                        // While the result is still Connection and the worker has
                                        // not started, the thread keeps sleeping; it then allows
                                        // half a second more before polling.
                                        while (DownMan.Result == DownloadManager.EDownloadResul.Connection && DownMan.bw.IsBusy == false)
                                        {

                                            Thread.Sleep(ServiceMainThread.seconds);
                                        }
                                        Thread.Sleep(500);
                                        if (startedByMe)
                                        {
                                            // Polls every five seconds. Removal sets Stop and ends
                                            // the thread at once, while a pause or a service
                                            // shutdown sets Stop and keeps polling until the
                                            // worker finishes.
                                            while (DownMan.bw.IsBusy)
                                            {
                                                Thread.Sleep(5000);
                                                if (DownMan.Stop == false)
                                                {
                                                    if (LoopExists(MsBody) == false) // loop was removed from ArcList, stopping
                                                    {

                                                        DownMan.Stop = true;
                                                        return;
                                                    }
                                                    else if (ArcList.LoopStatus(MsBody)) // if loop status is paused
                                                    {

                                                        DownMan.Stop = true;
                                                        ServiceLog.Debug("Canceling download, operation stopped");

                                                    }
                                                }
                                                if (Closing && !DownMan.Stop) // if windows service is shutting down terminate operation
                                                {
                                                    DownMan.Stop = true;
                                                }


                                            }
                                        }
                                    }

                                    // A repeated round reuses the previous task list. Rounds
                                    // repeat only while the result is RepeatFirstTask and the job
                                    // is neither paused nor shutting down; type 1 never repeats.
                                    DownMan.UseLastTasklist = true;
                                    if (LoopExists(MsBody) == false)
                                    {
                                        return;
                                    }
                                }
                                while (!ArcList.LoopStatus(MsBody) && !Closing && DownMan.Result == DownloadManager.EDownloadResul.RepeatFirstTask && optype != 1);
                            }
                            catch (Exception ex)
                            {
                                ServiceLog.Error(ex);
                            }
                            // Disposed even after an error, so the next pass starts without a
                            // leftover worker.
                            if (DownMan.bw != null)
                            {
                                DownMan.bw.Dispose();
                            }
                            DownMan.bw = null;
                        }
                        ServiceLog.Debug("Download Completed");
                    }
                    catch (Exception ex1)
                    {
                        ServiceLog.Debug("Error occured while downloading");
                        ServiceLog.Error(ex1);
                    }

                    try
                    {
                        // multiple opearations with single file(DownMan.session)
                        ServiceLog.Debug("Saving session");
                        // The session is saved whether or not the download succeeded.
                        ArcList.SaveSession(MsBody, DownMan.session);
                    }
                    catch (Exception exs)
                    {
                        ServiceLog.Debug("Saving session failed");
                        ServiceLog.Error(exs);
                    }

                    ServiceLog.Debug("Checking if running(Autoscan)");
                }

                try
                {
                    if (StartTime.Year < 2001 || firstrun == false)
                    {

                        // Only Completed_OK counts as a success in the statistics; every other
                        // result counts as a failure.
                        if (DownMan.Result == DownloadManager.EDownloadResul.Completed_OK)
                        {
                            ArcList.DownloadStatistics(MsBody, true);
                        }
                        else
                        {
                            ArcList.DownloadStatistics(MsBody, false);

                        }
                    }
                    // With autoscan data, the autoscan status is stored as the result. Otherwise
                    // the download result is stored, except after a first pass that did not
                    // download.
                    if (AsDat != null)
                    {
                        ArcList.SetResult(MsBody, DownMan.ASCdata.Status);
                    }
                    else if (firstrun == false)
                    {
                        ArcList.SetResult(MsBody, DownMan.Result);
                    }

                    // The stored time is the marker this thread writes itself, so a different
                    // value means the job changed hands during this pass.
                    if (LastRunTime != ArcList.GetTime(MsBody)) // loop was removed from ArcList, stopping
                    {
                        ServiceLog.Debug("Loop was removed, returning");
                        break;
                    }
                    ArcList.SetTime(MsBody);
                    LastRunTime = ArcList.GetTime(MsBody);    //overeni

                    // Example: a repeat time of 0 on a repeating job removes the job after one
                    // run, while a one-time job is kept.
                    if (timespan.Ticks == 0 && MsBody.bd.ArcDown.DownMethod != EZpusobStahovani.OneTime) // remove loop if repeat time is 00:00:00 and the operation is not one-time
                    {
                        ServiceLog.Debug("Loop repeat time = 0, removing loop, returning");
                        ArcList.RemoveLoop(MsBody);
                        break;
                    }

                    ArcList.SetProgress(MsBody, Progress.Waiting);  // Waiting

                    TimeSpan minwait = new TimeSpan(0, 0, 5);
                    TimeSpan wait = default(TimeSpan);
                    ServiceLog.Debug("Operation is waiting");
                    // Without a fixed start time, the next run is one interval after the last one;
                    // for example a run at 10:00 with 3600 s wakes at 11:00.
                    DateTime wakeup = LastRunTime + timespan;
                    if(StartTime.Year > 2001)
                    {
                        DateTime dt = DateTime.Now;
                        // With a fixed start, stepping begins at yesterday's start time and
                        // advances until it is no longer in the past. For example, start 06:00,
                        // interval 3600 s and now 14:20 step from yesterday 06:00 to today 15:00.
                        wakeup = new DateTime(dt.Year, dt.Month, dt.Day, StartTime.Hour, StartTime.Minute, StartTime.Second).AddDays(-1);
                        // If the repeat interval is zero, the wake-up time steps a day at a time
                        // instead. The zero-interval check above removes only jobs that are not
                        // one-time.
                        while (wakeup < DateTime.Now)
                        {
                            wakeup = timespan.Ticks > 0 ? wakeup.AddSeconds(timespan.TotalSeconds) : wakeup.AddDays(1);
                        }

                    }
                    // From here on every pass downloads unless the start time changes.
                    firstrun = false;
                    while (wakeup > DateTime.Now) // waiting
                    {

                        // Parameters are re-read on every wait cycle, so edits, pauses and the
                        // download-now flag take effect during the wait.
                        MsBody = ArcList.GetLoop(MsBody);
                        if (MsBody == null)
                        {
                            ServiceLog.Debug("Failed to get loop parameters (Msg==null),Loop removed?, returning");
                            return;
                        }
                        // The flag is reset in ArcList before leaving, so one request causes only
                        // one early run.
                        if (MsBody.bd.ArcDown.Now) // if download now flag is set, exit waiting
                        {
                            ServiceLog.Debug("Waiting skipped");
                            ArcList.SkipWaitReset(MsBody);
                            break;

                        }
                        else if (MsBody.bd.ArcDown.LoopRepeatTime != timespan.TotalSeconds || 
                                 MsBody.bd.ArcDown.StartTime != StartTime) // if repeat time changed, recompute wake-up time
                        {
                            // Uses the same rule as the first computation, except that stepping
                            // starts at today's start time rather than yesterday's.
                            ServiceLog.Debug("Repeattime changed by user");
                            timespan = new TimeSpan(0, 0, MsBody.bd.ArcDown.LoopRepeatTime);
                            StartTime = MsBody.bd.ArcDown.StartTime;

                            wakeup = LastRunTime + timespan;
                            if (StartTime.Year > 2001)
                            {
                                DateTime dt = DateTime.Now;
                                wakeup = new DateTime(dt.Year, dt.Month, dt.Day, StartTime.Hour, StartTime.Minute, StartTime.Second);
                                while (wakeup < DateTime.Now)
                                {
                                    wakeup = timespan.Ticks > 0 ? wakeup.AddSeconds(timespan.TotalSeconds) : wakeup.AddDays(1);
                                }
                            }
                        }

                        // A pause during the wait holds here without recomputing the wake-up time,
                        // so a run that fell due while paused starts soon after the pause ends.
                        while (ArcList.LoopStatus(MsBody))
                        {
                            if(ArcList.GetProgress(MsBody) != Progress.Terminated)
                            {
                                ArcList.SetProgress(MsBody, Progress.Downloaded);
                                Thread.Sleep(new TimeSpan(0, 0, 5));
                            }
                            else
                            {
                                Thread.Sleep(new TimeSpan(0, 0, 15));
                            }

                            MsBody = ArcList.GetLoop(MsBody);
                            if (MsBody == null)
                            {
                                ServiceLog.Debug("Failed to get loop parameters (Msg==null),Loop removed?, returning");
                                return;
                            }
                        }

                        // Once the wake-up time is more than five seconds past, the remaining wait
                        // is negative and waiting ends. Otherwise the thread sleeps five seconds
                        // and checks again, so a run starts at most about five seconds late.
                        if (wakeup + minwait < DateTime.Now)
                        {
                            wait = wakeup - minwait - DateTime.Now;
                            if (wait.TotalMilliseconds < 0)
                            {
                                ServiceLog.Debug("Waiting ended");
                                break;
                            }
                            Thread.Sleep(wait);

                        }
                        else
                        {
                            Thread.Sleep(minwait);
                        }
                    }
                    // Checked again because the job may have been replaced during a long wait.
                    if (LastRunTime != ArcList.GetTime(MsBody)) // loop was removed from ArcList, stopping
                    {
                        ServiceLog.Debug("Loop was removed, returning");
                        break;
                    }
                }
                catch (Exception exk)
                {
                    // Errors here are logged and the outer loop starts its next pass straight
                    // away.
                    ServiceLog.Error(exk);
                }

            }

            return;
        }

        /// <summary>
        /// Returns the lock object for a device's communication channel, keyed by IP followed by
        /// port for TCP or by COM name otherwise. The first request for a key creates the object,
        /// and later requests get the same one. The dictionary itself is locked so two threads
        /// cannot add the same key.
        /// </summary>
        public object GetCmChannelLockProperty(DeviceUrl x)
        {
            string key;

            if (x.isTCP)
            {
                key = x.IP + x.Tcp_Port.ToString();
            }
            else
            { 
                key = x.ComName; 
            }

            lock (CmChanLockDict)
            {
                object buf;
                if (CmChanLockDict.TryGetValue(key, out var lockP))
                {
                    buf = lockP;
                }
                else
                {
                    var newLockP = new object();
                    CmChanLockDict.Add(key, newLockP);
                    buf = newLockP;
                }
                return buf;
            }
        }
        /// <summary>
        /// True while ArcList still holds the job; assigning the fetched message to the parameter
        /// does not change the caller's message.
        /// </summary>
        private bool LoopExists(Msg Mes)
        {
            Mes = ArcList.GetLoop(Mes);
            if (Mes == null)  // loop was removed from ArcList, stopping
            {
                ServiceLog.Debug("Loop parameters not found");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the job and, on success, replies with a message naming its kind, then runs
        /// DownloadingLoop on this same thread, so the call returns only when the job ends. A job
        /// that cannot be added gets an OperationAlreadyExists reply instead.
        /// </summary>
        public void AddArcloop(Msg Mes)
        {
            if (ArcList.AddLoop(Mes))
            {
                if (Mes.bd != null && Mes.bd.ArcDown != null)
                {
                    if (Mes.bd.ArcDown.OpType == 0)
                    {
                        // Only operation types 0, 1, 2 and 4 get a label; for any other type
                        // ServiceMessage is left as received.
                        Mes.bd.ServiceMessage = String.Format("{1} [{0}]",
                                                Mes.bd.ArcDown.ArcType.ToString(),
                                                Resources.GlobalTR.OperationSuccessfullyAddedToList);
                    }
                    else if (Mes.bd.ArcDown.OpType == 1)
                    {
                        Mes.bd.ServiceMessage = String.Format("{1} [{0}]",
                                                Resources.GlobalTR.ActData,
                                                Resources.GlobalTR.OperationSuccessfullyAddedToList);
                    }
                    else if (Mes.bd.ArcDown.OpType == 2)
                    {
                        Mes.bd.ServiceMessage = String.Format("{1} [{0}]",
                                                "AutoScan",
                                                Resources.GlobalTR.OperationSuccessfullyAddedToList);
                    }
                    else if (Mes.bd.ArcDown.OpType == 4)
                    {
                        Mes.bd.ServiceMessage = String.Format("{1} [{0}]",
                                                "REST",
                                                Resources.GlobalTR.OperationSuccessfullyAddedToList);
                    }
                }

                queues.SerializeAndSend(Mes);

                DownloadingLoop(Mes);
            }
            else
            {
                // The label stays empty for a rejected job whose type is not 0, 1, 2 or 4.
                string str = "";
                if (Mes.bd.ArcDown != null)
                {
                    if (Mes.bd.ArcDown.OpType == 0)
                    {
                        str = Mes.bd.ArcDown.ArcType.ToString();
                    }
                    else if (Mes.bd.ArcDown.OpType == 1)
                    {
                        str = Resources.GlobalTR.ActData;
                    }
                    else if (Mes.bd.ArcDown.OpType == 2)
                    {
                        str = "AutoScan";
                    }
                    else if (Mes.bd.ArcDown.OpType == 4)
                    {
                        str = "REST";
                    }
                }

                Mes.bd.ServiceMessage = String.Format("{1} [{0}]",
                                        str,
                                        Resources.GlobalTR.OperationAlreadyExists);
                queues.SerializeAndSend(Mes);
            }
        }

        /// <summary>
        /// Start downloading threads  for unfinish operations
        /// called at beggining
        /// </summary>
        private void StartLoops()
        {
            // Each stored job is started on a background thread running Work with a new message,
            // so these threads do not keep the process alive. Jobs whose device URL resolves to 0
            // are not started.
            if (ArcList.GetAllLoops().Count > 0)
            {
                foreach (RunningArcloop run in ArcList.GetAllLoops())
                {
                    Msg Mes = new Msg();
                    Mes.bd = new MsgBody();
                    Mes.hd = new MsgHead();
                    Mes.hd.Req = "LOADEDARCLOOP";
                    Mes.hd.Device = DevList.GetDevID(run.DevUrl.UrlString);

                    if (Mes.hd.Device != 0)
                    {
                        Mes.bd.ArcDown = run.ArcDown;
                        // Mes is declared inside the loop, so each lambda captures its own
                        // message.
                        Thread DownloadThread = new Thread(() => Work(Mes));
                        DownloadThread.IsBackground = true; // ServiceTask
                        DownloadThread.Start();
                    }
                }
                if (ServiceLog.IsInfoEnabled)
                {
                    // The logged count covers all stored jobs, including those skipped for an
                    // unresolved device.
                    ServiceLog.Info(ArcList.GetAllLoops().Count.ToString() + " operations loaded");
                }
            }
        }

        /// <summary>
        /// Removes the listed jobs of the header's device; a missing message, header, body or ID
        /// list makes the call do nothing.
        /// </summary>
        private void RemoveArcLoop(Msg Mes)
        {
            if (Mes == null)
            {
                return;
            }
            if (Mes.hd == null)
            {
                return;
            }
            if (Mes.bd == null)
            {
                return;
            }
            if (Mes.bd.ListInt == null)
            {
                return;
            }
            ArcList.RemoveLoop(Mes.hd.Device, Mes.bd.ListInt);
        }
        private void RemoveAllLoop(Msg Mes)
        {

            if (Mes != null && Mes.hd != null)
            {
                ArcList.RemoveAllLoop(Mes.hd.Device);
            }
        }
        private void StartStopAllLoop(Msg Mes)
        {
            ArcList.SetStatusAll(Mes);
        }
        private void StartAllLoop(Msg Mes)
        {
            ArcList.StartAll(Mes);
        }
        private void StopAllLoop(Msg Mes)
        {
            ArcList.StopAll(Mes);
        }

        /// <summary>
        /// Copies the job data from RunningArcloop and calls SetStatus only when the job is paused,
        /// so starting a running job changes nothing. StopLoop is the mirror case.
        /// </summary>
        public void StartLoop(Msg Mes)
        {
            Mes.bd.ArcDown = Mes.bd.RunningArcloop.ArcDown;
            if (ArcList.LoopStatus(Mes))
            {
                ArcList.SetStatus(Mes);
            }
        }
        public void StopLoop(Msg Mes)
        {
            Mes.bd.ArcDown = Mes.bd.RunningArcloop.ArcDown;
            if (ArcList.LoopStatus(Mes) == false)
            {
                ArcList.SetStatus(Mes);
            }
        }

        /// <summary>
        /// One-time jobs are removed, re-added and given a new DownloadingLoop thread carrying the
        /// new settings. Other jobs are edited in place and keep their thread, which picks up the
        /// change on its next read. Any path that does not return early ends with an
        /// OperationEditingFailed reply.
        /// </summary>
        private void SetLoop(Msg Mes)
        
        {
            if (Mes != null)
            {
                if (Mes.bd != null)
                {
                    if (Mes.bd.ArcDown != null)
                    {
                        if (Mes.bd.ArcDown.DownMethod == EZpusobStahovani.OneTime)
                        {
                            ArcList.RemoveLoop(Mes);
                            if (ArcList.AddLoop(Mes))
                            {
                                Mes.bd.ServiceMessage = Resources.GlobalTR.OperationSuccessfullyEdited;
                                queues.SerializeAndSend(Mes);

                                Thread DownloadThread = new Thread(() => DownloadingLoop(Mes));
                                DownloadThread.IsBackground = true; // ServiceTask
                                DownloadThread.Start();

                                return;
                            }
                            else
                            {
                                Mes.bd.ServiceMessage = Resources.GlobalTR.OperationEditingFailed;
                                queues.SerializeAndSend(Mes);
                            }
                        }
                        else
                        {
                            if (ArcList.EditLoop(Mes))
                            {
                                queues.SerializeAndSend(Mes);
                                return;
                            }
                        }
                    }
                }
            }
            Mes.bd.ServiceMessage = Resources.GlobalTR.OperationEditingFailed;
            queues.SerializeAndSend(Mes);
        }
        /// <summary>
        /// Looks up the job to edit and sends it back; when there is none, the reply carries
        /// OperationNotFound.
        /// </summary>
        public void BeginEditLoop(Msg Mes)
        {
            Mes.bd.RunningArcloop = ArcList.GetLoopByID(Mes);
            if (Mes.bd.RunningArcloop == null)
            {
                Mes.bd.ServiceMessage = Resources.GlobalTR.OperationNotFound;
            }
            queues.SerializeAndSend(Mes);
        }
        /// <summary>
        /// Returns null instead of throwing when the port list cannot be read, so ReturnCOM can
        /// send a null list.
        /// </summary>
        public string[] AvailableCOM()
        {
            string[] ports;
            try
            {
                ports = SerialPort.GetPortNames();
            }
            catch (Win32Exception exc)
            {
                ServiceLog.Error("Error while getting list of COM ports: " + exc);
                return null;
            }
            return ports;
        }
        public void ReturnCOM(Msg Mes)
        {
            Mes.bd.COMPorts = AvailableCOM();
            queues.SerializeAndSend(Mes);
        }

        /// <summary>
        /// Builds one text block per managed device: object, measurement, device type and number
        /// (or a not-identified note), location as IP and port or COM name, and bus address. Each
        /// block is followed by the device's job list. Devices with no manager are left out.
        /// </summary>
        public string SNMPReport()
        {

            List<AvailableDevice> devicelist = null;
            devicelist = DevList.GetList();

            string returnstr = "";
            if (devicelist != null)
            {
                foreach (AvailableDevice device in devicelist)
                {
                    string strdev = "";
                    DeviceManager CurrentMan = null;
                    CurrentMan = DevList.GetDevMgr(device.DevIdentNmbr);
                    // Object and measurement show "-" when the device has no notebook.
                    string nabidka = "-";
                    string mereni = "-";
                    if (CurrentMan != null)
                    {
                        if (CurrentMan.ident != null)
                        {
                            if (CurrentMan.notebookSMP != null)
                            {
                                nabidka = CurrentMan.notebookSMP.objekt.ToString();
                                mereni = CurrentMan.notebookSMP.measName.ToString();
                            }
                            strdev += string.Format("{4} {0}\\{1}\\{2} ({3})", nabidka, mereni, ((CIdentificationI)CurrentMan.ident.Identifycation).GetDeviceTypeString(false), CurrentMan.ident.DeviceNo.ToString(), Resources.GlobalTR.Device);
                        }
                        else
                        {
                            strdev += string.Format("{0} {1} ", Resources.GlobalTR.Device, Resources.GlobalTR.DeviceNotIdentified);
                        }
                        strdev += string.Format("{0} ", Resources.GlobalTR.Location);
                        if (CurrentMan.deviceUrl.isTCP)
                        {
                            strdev += string.Format("{0} {1} ", CurrentMan.deviceUrl.IP, CurrentMan.deviceUrl.Tcp_Port);
                        }
                        else
                        {
                            strdev += string.Format(" {0} ", CurrentMan.deviceUrl.ComName);
                        }
                        strdev += string.Format("{0} ", Resources.GlobalTR.Address);
                        strdev += string.Format("{0}", CurrentMan.deviceUrl.deviceAddress);
                        strdev += Environment.NewLine;
                        string loopstr = "";
                        loopstr += GetLoopListStringSNMP(device.DevIdentNmbr, CurrentMan);
                        returnstr += strdev + loopstr;
                        returnstr += Environment.NewLine;

                    }

                }
            }
            return returnstr;
        }

        /// <summary>
        /// Builds the same device lines as SNMPReport but without job lists, and joins IP and port
        /// with a colon.
        /// </summary>
        public string GetDevListStringSNMP()
        {

            List<AvailableDevice> devicelist = null;
            devicelist = DevList.GetList();

            string returnstr = "";
            if (devicelist != null)
            {
                foreach (AvailableDevice device in devicelist)
                {
                    string strdev = "";
                    DeviceManager CurrentMan = null;
                    CurrentMan = DevList.GetDevMgr(device.DevIdentNmbr);
                    string nabidka = "-";
                    string mereni = "-";
                    if (CurrentMan != null)
                    {
                        if (CurrentMan.ident != null)
                        {
                            if (CurrentMan.notebookSMP != null)
                            {
                                nabidka = CurrentMan.notebookSMP.objekt.ToString();
                                mereni = CurrentMan.notebookSMP.measName.ToString();
                            }
                            strdev += string.Format("{4} {0}\\{1}\\{2} ({3})", nabidka, mereni, ((CIdentificationI)CurrentMan.ident.Identifycation).GetDeviceTypeString(false), CurrentMan.ident.DeviceNo.ToString(), Resources.GlobalTR.Device);
                        }
                        else
                        {
                            strdev += string.Format("{0} {1} ", Resources.GlobalTR.Device, Resources.GlobalTR.DeviceNotIdentified);
                        }
                        strdev += string.Format(" {0} ", Resources.GlobalTR.Location);
                        if (CurrentMan.deviceUrl.isTCP)
                        {
                            strdev += string.Format("{0}:{1} ", CurrentMan.deviceUrl.IP, CurrentMan.deviceUrl.Tcp_Port);
                        }
                        else
                        {
                            strdev += string.Format("{0} ", CurrentMan.deviceUrl.ComName);
                        }
                        strdev += string.Format("{0} ", Resources.GlobalTR.Address);
                        strdev += string.Format("{0}", CurrentMan.deviceUrl.deviceAddress);
                        strdev += Environment.NewLine;
                        returnstr += strdev;

                        returnstr += Environment.NewLine;

                    }

                }
            }
            return returnstr;
        }
    }
}
