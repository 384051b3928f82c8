/*
 * Serves a background service's requests on a single partial class: it keeps a statistics XML
 * file, answers light queries about licences, plugins, MAC addresses and log files, and runs one
 * archive-patching worker thread per device. Statistics go through a UTF-16 XML file under
 * ConfigsFolderName that is recreated with default contents when missing or unreadable. Most
 * request handlers fill the incoming Msg body and send it back through queues.SerializeAndSend.
 * Archive patching is driven by the shared ArcPatching settings store: request handlers add, pause
 * or remove entries there, and each ArcPatchingLoop thread rereads its device's entry and exits
 * once the entry is gone.
 */
using System;
using System.Collections.Generic;
using System.Text;
using QUADETOR;
using QUADETOR.Services;
using QUADETOR.Types;
using QUADETOR.Lib;
using QUADETOR.Remoting;
using QUADETOR.Remoting.Object;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;


using System.Threading;
using System.IO;
using ENVIS.Business;

using System.Security.Cryptography;
using ENVIS.Facade;

using ENVIS.Model;
using System.Xml.Serialization;


namespace ENVIS.Online
{
    public partial class ServiceMainThread
    {
        #region Events
        public event EventHandler StopLoopsEvent;
        #endregion

        #region Handling statistic file
        /// <summary>
        /// Serializes Stats over the whole Temp.xml file; the file is first created with default
        /// contents if missing, and the method returns without writing when that creation fails.
        /// All errors are logged and swallowed, so callers get no signal that the save failed.
        /// </summary>
        private void SaveStats(Statistics Stats)
        {

            if (!File.Exists(string.Format(@"{0}Temp.xml", ConfigsFolderName)))
            {
                if (!CreateStatFile())
                {
                    return;
                }
            }

            // The write must stay UTF-16 (Encoding.Unicode) because LoadStats reads with the same
            // encoding.
            XmlSerializer XmlFormatter = new XmlSerializer(typeof(Statistics));

            try
            {
                // StatLock serializes writers so two saves cannot interleave their output in the
                // same file.
                lock (StatLock)
                {
                    CheckAndCreateFolder(ConfigsFolderName);

                    // append is false, so every save fully replaces the previous contents.
                    using (StreamWriter fs = new StreamWriter(string.Format(@"{0}Temp.xml", ConfigsFolderName), false, System.Text.Encoding.Unicode))
                    {

                        XmlFormatter.Serialize(fs, Stats);
                        fs.Flush();
                    }
               }
            }
            catch (System.ObjectDisposedException err)
            {
                ServiceLog.Error("Object disposed: ", err);
            }
            catch (System.IO.IOException errXml)
            {
                ServiceLog.Error("IO Exception: ", errXml);
            }
            catch (System.Text.EncoderFallbackException err1)
            {
                ServiceLog.Error("Encoder Fallback Exception: ", err1);
            }
            catch (Exception err2)
            {
                ServiceLog.Error("Unsuported exception: ", err2);
            }

        }
        /// <summary>
        /// Returns the deserialized statistics, or null when the file can neither be created nor
        /// read; callers must handle null. A missing file is first created with a default
        /// Statistics object, so it then loads as defaults.
        /// </summary>
        private Statistics LoadStats()
        {

            if (!File.Exists(string.Format(@"{0}Temp.xml", ConfigsFolderName)))
            {

                if (!CreateStatFile())
                {
                    return null;
                }
            }


            try
            {
                using (StreamReader fs = new StreamReader(string.Format(@"{0}Temp.xml", ConfigsFolderName), System.Text.Encoding.Unicode))
                {
                    XmlSerializer XmlFormatter = new XmlSerializer(typeof(Statistics));
                    return (Statistics)XmlFormatter.Deserialize(fs);
                }   
            }
            catch (System.InvalidOperationException err1)
            {
                ServiceLog.Error("Invalid operation: ", err1);

                CreateStatFile();
                
                return null;
            }
            catch (Exception err2)
            {

                ServiceLog.Error("Unsuported exception: ", err2);

                return null;
            }

        }
        /// <summary>
        /// Writes a default Statistics object to Temp.xml, creating the folder first, and returns
        /// true on success. IO errors return false without logging, and the other listed exceptions
        /// return false after logging.
        /// </summary>
        private bool CreateStatFile()
        {
            try
            {
                CheckAndCreateFolder(ConfigsFolderName);

                using (StreamWriter fs = new StreamWriter(string.Format(@"{0}Temp.xml", ConfigsFolderName), false, System.Text.Encoding.Unicode))
                {
                    Statistics Stats = new Statistics();

                    XmlSerializer XmlFormatter = new XmlSerializer(typeof(Statistics));

                    XmlFormatter.Serialize(fs, Stats);
                    fs.Flush();

                    return true;
                }
            }
            catch (System.ObjectDisposedException err)
            {
                ServiceLog.Error("Object disposed: ", err);
            }
            catch (System.IO.IOException)
            {
            }
            catch (System.Text.EncoderFallbackException err1)
            {
                ServiceLog.Error("Encoder Fallback Exception: ", err1);
            }
            catch (Exception err2)
            {
                ServiceLog.Error("Unsuported exception: ", err2);
            }
            return false;
        }
        #endregion
        #region Get funcitons (light)
        /// <summary>
        /// Reloads licence data before reading it, so the day count and plugin licences reflect the
        /// current state. Unlike the other handlers, this one fills Mes.bd but does not send the
        /// reply itself.
        /// </summary>
        private void GetDevicesForLicForm(Msg Mes)
        {
            LicDevManage.LoadNew();
                
            Mes.bd = new MsgBody();
            Mes.bd.ListAvailableDevice = DevList.GetList();
            Mes.bd.Int = LicDevManage.TrialGetDaysLeft();
            Mes.bd.ListString= LicDevManage.GetPluginLics();
        }
        /// <summary>
        /// Loads plugins of the six listed interfaces from a "plugins" folder next to the parent of
        /// the startup directory, for example C:\App\bin gives C:\App\plugins\, and runs the
        /// licence check on each one. The reply carries the list created below.
        /// </summary>
        private void GetNonlicensedPlugins(Msg Mes)
        {
            List<uint[]> temp = new List<uint[]> { };

            PluginCollection.AddPluginsInterface(new Type[] { 
                typeof(IExportPlugin),
                typeof(IValueListFunction),
                typeof(IReportPlugin),
                typeof(IBasePanelPlugin),
                typeof(IOnlineGadgetsPlugin),
                typeof(IOnlineReportsPlugin)
            });
            PluginCollection.LoadPlugins(System.IO.Directory.GetParent(System.Windows.Forms.Application.StartupPath).ToString() + "\\plugins\\");
            List<PluginInfo> PlugInList = PluginCollection.GetAllPlugins();
            VerifyPluginLicense PlugInChecker = new VerifyPluginLicense();
            List<Type> ReturnedPlugInList = new List<Type>();

            foreach (PluginInfo PlugEntry in PlugInList)
            {
                PlugInChecker.isPluginLicensed(PlugEntry.Plugin);
            }


            Mes.bd = new MsgBody();
            Mes.bd.ListUintArray= temp;

            queues.SerializeAndSend(Mes);
        }
        

        /// <summary>
        /// Replies with the MAC list used for a licence request; an empty or null result turns the
        /// header request into "ERROR" with a localized message, so the client can tell failure
        /// apart from data.
        /// </summary>
        private void GetMACandLicDevices(Msg Mes)
        {
   
            List<byte[]> Maclst = null;
            Maclst = Fce.GetMacs(false);

            Mes.bd = new MsgBody();
            if ((Maclst != null) && (Maclst.Count>0))
            {
                Mes.bd.ListByteArray = Maclst;
            }
            else
            {
                Mes.hd.Req = "ERROR";
                Mes.bd.ServiceMessage = Resources.GlobalTR.UnableToCreateLicenseRequest;
            }
            queues.SerializeAndSend(Mes);
        }

        /// <summary>
        /// Logs each device entry as "[dev[0]/dev[1]]", so every array needs at least two elements.
        /// Any exception is swallowed so that diagnostic logging never breaks the caller, and a
        /// null list logs an empty string.
        /// </summary>
        private void WriteDevsToLog(List<uint[]> list, string txt)
        {
            try
            {
                string temp = "";
                if (list != null) {
                    temp += txt + Environment.NewLine;
                    temp += @"[Dev.Type/Props.Type]" + Environment.NewLine;
                    foreach (uint[] dev in list) {
                        temp += @"[" + (dev[0]).ToString() + "/" + (dev[1]).ToString() + @"]" + Environment.NewLine;
                    }
                }
                ServiceLog.Debug(temp);
            }
            catch { }
        }

        /// <summary>
        /// The client sends a name whose part before the first '$' is the log file name, for
        /// example "Log.2.txt$abc" becomes "&lt;logDir&gt;\Log.2.txt". A name without '$' makes
        /// Substring throw, which lands in the catch block. getlog_lock serializes concurrent
        /// requests.
        /// </summary>
        private void GetLogFile(Msg Mes)
        {
            lock (getlog_lock)
            {
                try
                {
                    string orig = Mes.bd.ListofStrings[0];
                    string logDir = GetLog4NetLogDir();
                    string name = string.Format(@"{0}\{1}", logDir, orig.Substring(0, orig.IndexOf('$')));
                    // The trailing separator means a sibling folder such as "logs2" cannot pass a
                    // prefix check meant for "logs"; after GetFullPath resolves "..", any path
                    // outside the directory is rejected.
                    string logDirFull = Path.GetFullPath(logDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    if (!Path.GetFullPath(name).StartsWith(logDirFull, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new ArgumentException("Log file is not located in the log directory.");
                    }
                    Mes.bd.ListofStrings.Clear();
                    Mes.bd.ListofStrings.Add(name);
                }
                catch (Exception e)
                {
                    // On any failure the reply still goes out, with a null list and a localized
                    // message instead of the path.
                    ServiceLog.Error(e);
                    Mes.bd.ServiceMessage = Resources.GlobalTR.FailedToGetLogFiles;
                    Mes.bd.ListofStrings = null;
                }
                queues.SerializeAndSend(Mes);
            }
        }
        /// <summary>
        /// Sorting order for rolling log names. Names with more than two dot-separated parts
        /// compare by the numeric second part, so "Log.9.txt" comes before "Log.10.txt" (9 vs 10).
        /// Otherwise a different part count decides, so "Log.txt" (2 parts) precedes "Log.2.txt" (3
        /// parts). Equal counts with non-numeric parts fall back to the culture-aware string
        /// comparison.
        /// </summary>
        private int strcmp(string a, string b)
        {
            // null-safe      
            if (a == null)
            {
                if (b != null)
                    return -1; // nulls go first      
                else
                    return 0;  // two nulls are equal    
            }
            else if (b == null)
            {
                return 1; // nulls go first    
            }

            string[] aSplit = a.Split(new char[] { '.' });
            string[] bSplit = b.Split(new char[] { '.' });

            int aL = aSplit.Length;
            int bL = bSplit.Length;

            if (aL > 2 && bL > 2)
            {
                int ai, bi;
                if (Int32.TryParse(aSplit[1], out ai) && Int32.TryParse(bSplit[1], out bi))
                {
                    return ai.CompareTo(bi);
                }
                // can't parse numbers, use regular comparison    
            }
            else if (aL != bL)
            {
                return aL.CompareTo(bL);
            }

            // compare as strings as a fallback    
            return a.CompareTo(b);
        }
        /// <summary>
        /// Returns the bare file names of "Log*.txt" files in the rolling log file's directory,
        /// sorted with strcmp. It returns an empty list when none exist and null on any error.
        /// </summary>
        private List<string> GetListOfLogs()
        {
            List<string> logs = new List<string>();
            try
            {
                string[] fileEntries = Directory.GetFiles(Path.GetDirectoryName(LogFnc.GetLogRollingFileName(ServiceLog)),"Log*.txt");
                if (fileEntries != null && fileEntries.Length > 0)
                {
                    for (int i = 0, j = fileEntries.Length; i < j; i++)
                    {
                        logs.Add(Path.GetFileName(fileEntries[i]));
                    }
                    logs.Sort(strcmp);
                }
                return logs;
            }
            catch (Exception e)
            {
                ServiceLog.Error(e);
                return null;
            }
        }

        #endregion

        #region Arcpatching

        /// <summary>
        /// Starts one background thread per device that already has a patching entry. Background
        /// threads do not keep the process alive at shutdown. Since C# 5, each foreach iteration
        /// has its own DevId, so each lambda captures a different device.
        /// </summary>
        public void StartPatchTasks()
        {
            List<int> UsedDevIDs = ArcPatching.GetUsedDevIDs();
            if (UsedDevIDs == null) return;
            
            Thread ArcPatch = null;
            foreach (int DevId in UsedDevIDs)
            {
                ArcPatch = new Thread(new ThreadStart(delegate() { ArcPatchingLoop(DevId); }));
                ArcPatch.IsBackground = true;
                // Thread.Name can be set only once; the try keeps a naming failure from preventing
                // the start.
                try
                {
                    ArcPatch.Name = string.Format("ArcPatch_{0}", DevId);
                }
                catch (Exception) { }
                ArcPatch.Start();
            }
        }
       

        /// <summary>
        /// A negative result from Add means failure and 0 means the entry was stored with no new
        /// thread needed. A positive value starts a worker for the device. Both outcomes send a
        /// reply with a localized message.
        /// </summary>
        public void AddArcPatch(Msg Mes)
        {
            if (Mes.bd == null) return;
            if (ArcPatching == null) return;

            int ret = ArcPatching.Add(Mes.bd.ArcPatch, Mes.hd.Device);
            if (ret>=0) //nebyla chyba pri pridani
            {
                if (ret > 0) //kdyz status je 1 ale nebezel thread, nastartuje se
                {
                    Thread ArcPatch = new Thread(new ThreadStart(delegate() { ArcPatchingLoop(Mes.hd.Device); }));
                    ArcPatch.IsBackground = true;
                    try
                    {
                        ArcPatch.Name = string.Format("ArcPatch_{0}", Mes.hd.Device);
                    }
                    catch (Exception) { }
                    ArcPatch.Start();
                }
                //odpoved
                Mes.bd.ServiceMessage = string.Format(Resources.GlobalTR.OperationSuccessfullyAddedToList, new object[] { });
                queues.SerializeAndSend(Mes);
            }
            else //pri pridani nastala chyba
            {
                Mes.bd.ServiceMessage = string.Format(Resources.GlobalTR.Error, new object[] { });
                queues.SerializeAndSend(Mes);
            }

        }

        /// <summary>
        /// Toggles the paused state in the store; the running loop notices it on its next pause
        /// check. No reply is sent.
        /// </summary>
        public void StartStopArcPatch(Msg Mes)
        {
            if (Mes.bd == null) return;
            if (ArcPatching == null) return;

            ArcPatching.StartStop(Mes.hd.Device);
        }

        /// <summary>
        /// Removes the device entry matching the database name in Mes.bd.String. A worker exits
        /// when GetSetting returns null for its device.
        /// </summary>
        public void RemoveArcPatch(Msg Mes)
        {
            if (Mes.bd == null) return;
            if (ArcPatching == null) return;

            ArcPatching.RemoveByDB(Mes.hd.Device, Mes.bd.String);
        }

        public void RemoveAllArcPatch(Msg Mes)
        {
            if (ArcPatching == null) return;

            ArcPatching.Remove(Mes.hd.Device);
        }

        /// <summary>
        /// Runs forever for one device until its settings entry or device manager disappears. Each
        /// pass waits while the device is unlicensed, then waits while paused. It then downloads
        /// every configured archive type into its SQL database, marks progress OK and sleeps for
        /// LoopRepeatTime seconds in short slices. Progress values written to ArcPatching let
        /// clients watch the state.
        /// </summary>
        public void ArcPatchingLoop(int DeviceID)
        {
            ArcPatch ap = null;
            EZpusobStahovani down;
            DeviceManager devMan = null;
            EDestinationStahovani dest;
            DownloadManager archiveDownload = null;

            // The default of one minute is used only if an exception occurs before the repeat time
            // is read on the first pass.
            TimeSpan sleeptime = new TimeSpan(0, 1, 0);
            List<DownloadManager> downloadops = new List<DownloadManager>();

            while (true)
            {
                try
                {
                    devMan = DevList.GetDevMgr(DeviceID);
                    if (devMan == null)
                    {
                        ArcPatching.Remove(ap.DevUrl.UrlString);
                        ServiceLog.Debug("Failed to get DeviceManager(DevMan==null), device removed?, returning");
                        return;
                    }

                    // While the device lacks a licence, the loop honours pause and removal,
                    // refreshes the device manager and reports BadUrl or OpenDev. It retries every
                    // 10 seconds and never downloads.
                    while (!LicDevManage.isLicensedNew(devMan))
                    {
                        //kontrola zda se nema pozastavit
                        do
                        {
                            //nacitani parametru
                            ap = ArcPatching.GetSetting(DeviceID);
                            if (ap == null)
                            {
                                ServiceLog.Debug(string.Format("Arcpatching operation removed (not exists), Device {0}", DeviceID));
                                return;
                            }

                            if (ap.isPaused)
                            {
                                ArcPatching.SetProgress(DeviceID, Progress.Paused);
                                Thread.Sleep(seconds * 1);
                            }

                        } while (ap.isPaused);

                        #region Trying open device and checking it


                        // The device manager is fetched twice before giving up, so a single null
                        // lookup does not end the thread.
                        devMan = DevList.GetDevMgr(DeviceID);
                        if (devMan == null)
                        {
                            devMan = DevList.GetDevMgr(DeviceID);
                            if (devMan == null)
                            {
                                ServiceLog.Debug("Failed to get DeviceManager(DevMan==null),device removed?, returning");
                                return;
                            }
                        }
                        if (devMan.ident == null)
                        {
                            ArcPatching.SetProgress(DeviceID, Progress.BadUrl);
                        }
                        else
                        {
                            ArcPatching.SetProgress(DeviceID, Progress.OpenDev);
                        }

                        ap = ArcPatching.GetSetting(DeviceID);
                        if (ap == null)
                        {
                            ServiceLog.Debug(string.Format("Arcpatching operation removed (not exists), Device {0}", DeviceID));
                            return;
                        }

                        //odpocinek
                        Thread.Sleep(new TimeSpan(0, 0, 10));



                        #endregion
                    }

                    //kontrola zda se nema pozastavit
                    do
                    {                        
                        //nacitani parametru
                        ap = ArcPatching.GetSetting(DeviceID);
                        if (ap == null)
                        {
                            ServiceLog.Debug(string.Format("Arcpatching operation removed (not exists), Device {0}", DeviceID));
                            return;
                        }

                        if (ap.isPaused)
                        {
                            ArcPatching.SetProgress(DeviceID, Progress.Paused);
                            Thread.Sleep(seconds * 1);
                        }              

                    } while (ap.isPaused);


                    
                    // LoopRepeatTime is in seconds; it also sets how long the sleep phase below
                    // lasts.
                    sleeptime = new TimeSpan(0,0,ap.LoopRepeatTime);
                    dest = EDestinationStahovani.DOWN_SQL;
                    down = ap.DownMethod;

                    downloadops.Clear();
                    // One DownloadManager is built for each archive type of each database entry;
                    // for example, two databases with three types each give six downloads.
                    foreach (ArcPatchArcTypesDB ArcItem in ap.ArcTypeDB)
                    {
                        string dbt_SQLServer = ArcItem.DB.SQLServerName;
                        string dbt_DBName = ArcItem.DB.DBName;
                        string dbt_DBUserID = ArcItem.DB.UserID;
                        string dbt_DBPwd = ArcItem.DB.PasswordD;
                        foreach (EArchiveType ArcType in ArcItem.ArcType)
                        {
                            archiveDownload = new DownloadManager(devMan, null, down, dest, (int)ArcType);
                            archiveDownload.Dest_Set(dbt_SQLServer, dbt_DBName, dbt_DBUserID, dbt_DBPwd);
                            downloadops.Add(archiveDownload);
                        }
                    }

                    ArcPatching.SetProgress(DeviceID, Progress.Working);
                    // Each download has its own try, so one failing archive or database does not
                    // stop the remaining ones.
                    foreach (DownloadManager ops in downloadops)
                    {
                        try
                        {
                            ServiceFacade.serviceBll.DownloadArchive(ops);
                        }
                        catch (Exception exer)
                        {
                            ServiceLog.Error(exer);
                        }
                    }  

                }
                catch (Exception t)
                {
                    ServiceLog.Error(t);
                }                

                //pauza

                ArcPatching.SetProgress(DeviceID, Progress.OK);
                TimeSpan SleepTimeCut = new TimeSpan(0, 0, 5);
                TimeSpan SleepRemainPrd = new TimeSpan();
                DateTime SleepStartTime = DateTime.Now;
                // Sleeps in 5-second slices instead of one long sleep, so removal, pausing and
                // repeat-time changes are noticed within about 5 seconds. With a repeat time of 60
                // this is about twelve 5-second slices.
                while ((SleepStartTime + sleeptime) > DateTime.Now)
                {
                    ap = ArcPatching.GetSetting(DeviceID);
                    if (ap == null)
                    {
                        ServiceLog.Debug(string.Format("Arcpatching operation removed (not exists), Device {0}", DeviceID));
                        return;
                    }

                    //Detect if repeattime

                    if (ap.LoopRepeatTime != sleeptime.TotalSeconds)
                    {
                        ServiceLog.Debug("Repeattime changed by user");
                        sleeptime = new TimeSpan(0, 0, ap.LoopRepeatTime);

                        //is end of loop?
                        if ((SleepStartTime + sleeptime) < DateTime.Now)
                        {
                            //is, leave sleep
                            ServiceLog.Debug("Waiting ended");
                            break;
                        }
                    }

                    //Control state of loop
                    do
                    {
                        ap = ArcPatching.GetSetting(DeviceID);
                        if (ap == null)
                        {
                            ServiceLog.Debug(string.Format("Arcpatching operation removed (not exists), Device {0}", DeviceID));
                            return;
                        }

                        if (ap.isPaused)
                        {
                            ArcPatching.SetProgress(DeviceID, Progress.Paused);
                            Thread.Sleep(seconds * 2);
                        }
                    } while (ap.isPaused);
                    
                    //Sleep

                    if ((SleepStartTime + sleeptime + SleepTimeCut) < DateTime.Now)
                    {
                        SleepRemainPrd = (SleepStartTime + sleeptime) - DateTime.Now;
                        if (SleepRemainPrd.TotalMilliseconds < 0)
                        {   //is end of loop
                            ServiceLog.Debug("Waiting ended");
                            break;
                        }
                        else
                        {
                            Thread.Sleep(SleepRemainPrd);
                        }
                    }
                    else
                    {
                        Thread.Sleep(SleepTimeCut);
                    }
                }
               
            }
        }

        #endregion

        #region getArcLoopsStats*Old
        /// <summary>
        /// Gathers the per-device state of every subsystem that exists into one reply: arc loops,
        /// patching, time sync, status testing, alarms and gadgets. Absent subsystems leave their
        /// fields unset. Any exception is logged and no reply is sent.
        /// </summary>
        public void GetArcloopStats(Msg Mes)
        {
            try
            {
                if (ArcList != null)
                {
                    Mes.bd.ListRunningArcloop = ArcList.GetRLoopsDevice(Mes);
                }

                if (ArcPatching != null)
                {
                    Mes.bd.ArcPatch = ArcPatching.GetSetting(Mes.hd.Device);
                }

                if (TimeSyncOps != null)
                {
                    Mes.bd.TimeSync = TimeSyncOps.Get(Mes.hd.Device);
                }

                if (DevStatusTesting != null)
                {
                    Mes.bd.DeviceStatus = DevStatusTesting.GetSetting(Mes);
                }

                if (AlrmList != null)
                {
                    Mes.bd.AlarmsStruct = AlrmList.GetAlarm(Mes.hd.Device);
                }
                
                if (Gadget != null)
                {
                    // Gadget data is fetched by sending the gadget processor its own request
                    // message; arrays are copied only when it returns a body.
                    Msg Mes2 = new Msg
                    {
                        hd = new MsgHead { Device = Mes.hd.Device, Req = "GADGET_GETBYDEVICE" },
                        bd = new MsgBody()
                    };
                    Mes2 = Gadget.ProcessMessage(Mes2, false, true);
                    if (Mes2 != null && Mes2.bd != null) {
                        Mes.bd.Gadget_GraphConfigArray = Mes2.bd.Gadget_GraphConfigArray;
                        Mes.bd.Gadget_ActDataConfigArray = Mes2.bd.Gadget_ActDataConfigArray;
                    }
                }


                queues.SerializeAndSend(Mes);
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
        }



        #endregion

    }
}
