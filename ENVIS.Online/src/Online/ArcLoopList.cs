/*
 * Holds the download loops in one list guarded by LockList and writes the whole list to an XML
 * file after each structural change. A request (Msg) is matched to a loop by its header's device
 * ID, which DevList turns into a DeviceUrl, and by a loop ID from its body. An unknown device or a
 * removed loop therefore finds nothing, and most setters then do nothing. Lookups return the held
 * RunningArcloop objects rather than copies, so request handlers and loop threads change the same
 * instances.
 */
using DevExpress.Xpo;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures.KM_GPRS;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace ENVIS.Online
{
    /// <summary>
    /// The archive-download loops (ServiceMainThread.ArcList), written from its callers: each loop is
    /// a RunningArcloop (its ArcDown parameters, statistics and device URL), kept in ArcLoops.xml in
    /// the config folder as ArcPatchList keeps its jobs. A loop is named by its device and its
    /// ArcDown.LoopID; its thread (DownloadingLoop) reads it back on every pass, so a removed loop
    /// ends its thread. "Status" is the pause flag (ArcDown.isPaused): LoopStatus true = paused.
    /// </summary>
    public class ArcLoopList
    {
        /// <summary>
        /// Supplies the device list, the config folder and the channel locks used to resolve and
        /// disconnect devices.
        /// </summary>
        private ServiceMainThread main;
        /// <summary>
        /// Every read or change of the list itself takes LockList.
        /// </summary>
        private List<RunningArcloop> Loops = new List<RunningArcloop>();
        private object LockList = new object();
        /// <summary>
        /// Joined to ConfigsFolderName by plain concatenation, so that folder name has to end with
        /// a path separator.
        /// </summary>
        private const string FILENAME = "ArcLoops.xml";

        public static readonly ILog ServiceLog = LogManager.GetLogger(typeof(ArcLoopList));

        public ArcLoopList(ServiceMainThread mainT)
        {
            main = mainT;
        }

        #region File

        public void Save()
        {
            lock (LockList)
            {
                try
                {
                    // The loops are wrapped in a MsgBody, so the file has the same shape as a
                    // backup body and Load can pass it straight to LoadFromStructure.
                    XmlSerializer xml = new XmlSerializer(typeof(MsgBody));
                    MsgBody body = new MsgBody() { ListRunningArcloop = new List<RunningArcloop>(Loops) };
                    main.CheckAndCreateFolder(main.ConfigsFolderName);
                    // Overwrites the file in UTF-16; Load reads it back with the same encoding.
                    using (StreamWriter writer = new StreamWriter(main.ConfigsFolderName + FILENAME, false, Encoding.Unicode))
                    {
                        xml.Serialize(writer, body);
                        writer.Flush();
                    }
                    ServiceLog.Info("List of operations saved");
                }
                catch (IOException e)
                {
                    ServiceLog.Error("Error while saving list of loops" + e);
                }
                catch (Exception e)
                {
                    ServiceLog.Fatal("Unsuported exception", e);
                }
            }
        }

        public void Load()
        {
            try
            {
                // A missing file is not an error, and the list stays as it is.
                if (File.Exists(main.ConfigsFolderName + FILENAME))
                {
                    XmlSerializer xml = new XmlSerializer(typeof(MsgBody));
                    MsgBody body;
                    using (StreamReader reader = new StreamReader(main.ConfigsFolderName + FILENAME, Encoding.Unicode))
                    {
                        body = (MsgBody)xml.Deserialize(reader);
                    }
                    // Merges into the held list instead of replacing it, so loading twice adds
                    // nothing new.
                    LoadFromStructure(body);
                    ServiceLog.Info("List of operations loaded");
                }
            }
            catch (InvalidOperationException e)
            {
                // XmlSerializer reports malformed or mismatching XML as InvalidOperationException.
                // Deserializing happens before the merge, so a damaged file leaves the list
                // unchanged.
                ServiceLog.Error("Wrong format of " + FILENAME, e);
            }
            catch (IOException e)
            {
                ServiceLog.Error(FILENAME + " read error", e);
            }
            catch (Exception e)
            {
                ServiceLog.Fatal("Unsuported exception", e);
            }
        }

        /// <summary>Adds the loops of a backup (or of the file); a loop already held (same device and loop ID) is skipped.</summary>
        public void LoadFromStructure(MsgBody bd)
        {
            if (bd == null || bd.ListRunningArcloop == null)
                return;
            lock (LockList)
            {
                foreach (RunningArcloop r in bd.ListRunningArcloop)
                {
                    // Entries without parameters or a device address can't be matched, so they are
                    // dropped.
                    if (r == null || r.ArcDown == null || r.DevUrl == null)
                        continue;
                    // Loop IDs are kept as stored, not renumbered; GetNextLoopID later continues
                    // above the highest one.
                    if (Loops.Any(a => a.DevUrl.isSameDevice(r.DevUrl) && a.ArcDown.LoopID == r.ArcDown.LoopID))
                        continue;
                    // Every held loop gets a LoopStats, because the setters below use it without a
                    // null check.
                    if (r.LoopStats == null)
                        r.LoopStats = new LoopStats();
                    Loops.Add(r);
                }
            }
        }

        public List<RunningArcloop> GetToBackup()
        {
            lock (LockList)
                return new List<RunningArcloop>(Loops);
        }

        #endregion

        #region Finding

        /// <summary>
        /// Takes the loop ID from ArcDown, then RunningArcloop.ArcDown, then ArcLoopID. A request
        /// without a body gives 0.
        /// </summary>
        private static int LoopIdOf(Msg Mes)
        {
            if (Mes.bd == null)
                return 0;
            if (Mes.bd.ArcDown != null)
                return Mes.bd.ArcDown.LoopID;
            if (Mes.bd.RunningArcloop != null && Mes.bd.RunningArcloop.ArcDown != null)
                return Mes.bd.RunningArcloop.ArcDown.LoopID;
            return Mes.bd.ArcLoopID;
        }

        private bool IsOfDevice(RunningArcloop r, int DevID)
        {
            // The device is resolved on every call, so a device DevList doesn't know matches no
            // loop.
            DeviceUrl url = main.DevList.GetDeviceUrl(DevID);
            return url != null && r.DevUrl != null && r.DevUrl.isSameDevice(url);
        }

        private RunningArcloop Find(int DevID, int LoopID)
        {
            lock (LockList)
                return Loops.FirstOrDefault(a => a.ArcDown.LoopID == LoopID && IsOfDevice(a, DevID));
        }

        private RunningArcloop Find(Msg Mes)
        {
            if (Mes == null || Mes.hd == null)
                return null;
            return Find(Mes.hd.Device, LoopIdOf(Mes));
        }

        private int GetNextLoopID()
        {
            lock (LockList)
                return Loops.Count == 0 ? 1 : Loops.Max(a => a.ArcDown.LoopID) + 1;
        }

        /// <summary>The loop's parameters in a fresh request of its device, or null when it was removed.</summary>
        public Msg GetLoop(Msg Mes)
        {
            RunningArcloop r = Find(Mes);
            if (r == null)
                return null;
            // Reuses the header and puts the held ArcDown, by reference, in a new body.
            return new Msg { hd = Mes.hd, bd = new MsgBody { ArcDown = r.ArcDown } };
        }

        public RunningArcloop GetLoopByID(Msg Mes)
        {
            return Find(Mes);
        }

        public List<RunningArcloop> GetAllLoops()
        {
            lock (LockList)
                return new List<RunningArcloop>(Loops);
        }

        public List<RunningArcloop> GetRLoopsDevice(Msg Mes)
        {
            return GetRLoopsDevice(Mes.hd.Device);
        }

        public List<RunningArcloop> GetRLoopsDevice(int DevID)
        {
            lock (LockList)
                return Loops.Where(a => IsOfDevice(a, DevID)).ToList();
        }

        /// <summary>Adds the loops of the device, by loop ID, to the dictionary.</summary>
        public void AddLoopsByDevID(Dictionary<long, RunningArcloop> loops, int DevID)
        {
            foreach (RunningArcloop r in GetRLoopsDevice(DevID))
                loops[r.ArcDown.LoopID] = r;
        }

        public (int DevCount, int LoopCount) GetCount()
        {
            lock (LockList)
                return (Loops.Select(a => a.DevUrl.UrlString).Distinct().Count(), Loops.Count);
        }

        #endregion

        #region Adding and removing

        /// <summary>
        /// Adds the loop the request carries for its device, under a new loop ID (written back into
        /// the request). A loop of the device with the same kind, archive and target is refused.
        /// </summary>
        public bool AddLoop(Msg Mes)
        {
            return AddLoop(Mes, new LoopStats());
        }

        public bool AddLoop(Msg Mes, LoopStats stats)
        {
            if (Mes == null || Mes.bd == null || Mes.bd.ArcDown == null)
                return false;
            // Mes.hd is dereferenced without a check, so a request without a header throws instead
            // of returning false.
            DeviceUrl url = main.DevList.GetDeviceUrl(Mes.hd.Device);
            if (url == null)
                return false;
            ArcDown ad = Mes.bd.ArcDown;
            lock (LockList)
            {
                foreach (RunningArcloop r in Loops)
                {
                    // A loop is a duplicate when kind, archive, destination and target all match.
                    // Null files or databases on both sides count as the same target.
                    if (r.DevUrl.isSameDevice(url) && r.ArcDown.OpType == ad.OpType && r.ArcDown.ArcType == ad.ArcType
                        && r.ArcDown.DownDest == ad.DownDest && SameTarget(r.ArcDown, ad))
                        return false;
                }
                // The ID is written into the request's own ArcDown, which is also the object
                // stored, so the caller sees the assigned ID. Calling GetNextLoopID under the held
                // lock works because lock is re-entrant on the same thread.
                ad.LoopID = GetNextLoopID();
                // A null stats argument gets a fresh LoopStats, so no held loop has null
                // statistics.
                Loops.Add(new RunningArcloop(ad, url) { LoopStats = stats ?? new LoopStats() });
            }
            // Runs after the lock is released; Save takes the lock itself.
            Save();
            ServiceLog.Info(string.Format("Operation {0} added, Device {1}", ad.LoopID, Mes.hd.Device));
            return true;
        }

        private static bool SameTarget(ArcDown a, ArcDown b)
        {
            // Two loops to the same file but with different database names are different targets.
            string fa = a.ToFile?.FileName, fb = b.ToFile?.FileName;
            string da = a.DB?.DBName, db = b.DB?.DBName;
            string sa = a.DB?.SQLServerName, sb = b.DB?.SQLServerName;
            return fa == fb && da == db && sa == sb;
        }

        /// <summary>Adds the loops of a backup that belong to the device at <paramref name="url"/>.</summary>
        public void AddLoops(DeviceUrl url, MsgBody bd)
        {
            if (bd == null || bd.ListRunningArcloop == null || url == null)
                return;
            lock (LockList)
            {
                foreach (RunningArcloop r in bd.ListRunningArcloop)
                {
                    if (r == null || r.ArcDown == null || r.DevUrl == null || !r.DevUrl.isSameDevice(url))
                        continue;
                    // A backup loop whose ID this device already holds is skipped.
                    if (Loops.Any(a => a.DevUrl.isSameDevice(url) && a.ArcDown.LoopID == r.ArcDown.LoopID))
                        continue;
                    // The loop takes the given URL object in place of the one read from the
                    // backup.
                    r.DevUrl = url;
                    if (r.LoopStats == null)
                        r.LoopStats = new LoopStats();
                    Loops.Add(r);
                }
            }
        }

        /// <summary>Edits a loop in place: its thread reads the new parameters on its next pass.</summary>
        public bool EditLoop(Msg Mes)
        {
            if (Mes == null || Mes.bd == null || Mes.bd.ArcDown == null)
                return false;
            lock (LockList)
            {
                // LoopIdOf prefers the new ArcDown's own LoopID, so the replacement keeps the ID
                // it was found by.
                RunningArcloop r = Find(Mes);
                if (r == null)
                    return false;
                // Swaps the whole parameter object, including its pause and download-now flags;
                // LoopStats stays.
                r.ArcDown = Mes.bd.ArcDown;
            }
            Save();
            return true;
        }

        public void RemoveLoop(Msg Mes)
        {
            RemoveLoop(Mes.hd.Device, new List<int> { LoopIdOf(Mes) });
        }

        public void RemoveLoop(int DevID, List<int> LoopIDs)
        {
            // A null list changes nothing and skips the save; an empty list removes nothing but
            // still saves.
            if (LoopIDs == null)
                return;
            lock (LockList)
                Loops.RemoveAll(a => LoopIDs.Contains(a.ArcDown.LoopID) && IsOfDevice(a, DevID));
            Save();
        }

        public void RemoveAllLoop(int DevID)
        {
            lock (LockList)
                Loops.RemoveAll(a => IsOfDevice(a, DevID));
            Save();
        }

        /// <summary>Removes the device's loops that download into a database; true when it has no other loop left.</summary>
        public bool RemoveAllDBLoop(int DevID)
        {
            lock (LockList)
            {
                // Only the device's database loops are removed, and its file loops stay. Save
                // re-enters the lock that is already held.
                Loops.RemoveAll(a => IsOfDevice(a, DevID) && a.ArcDown.isDB);
                Save();
                // For a device DevList can't resolve, nothing is removed and the result is true.
                return !Loops.Any(a => IsOfDevice(a, DevID));
            }
        }

        public void AsignLoopsToNewDevice(DeviceUrl Old, DeviceUrl New)
        {
            lock (LockList)
                foreach (RunningArcloop r in Loops)
                    if (r.DevUrl != null && r.DevUrl.isSameDevice(Old))
                        r.DevUrl = New;
            Save();
        }

        #endregion

        #region State

        /// <summary>True when the loop is paused (or no longer held).</summary>
        public bool LoopStatus(Msg Mes)
        {
            RunningArcloop r = Find(Mes);
            return r == null || r.ArcDown.isPaused;
        }

        /// <summary>Flips the loop's pause flag.</summary>
        public void SetStatus(Msg Mes)
        {
            RunningArcloop r = Find(Mes);
            if (r == null)
                return;
            r.ArcDown.isPaused = !r.ArcDown.isPaused;
            // Pausing marks the progress as Paused, and resuming leaves Progress unchanged.
            if (r.ArcDown.isPaused)
                r.LoopStats.Progress = Progress.Paused;
            Save();
        }

        /// <summary>Pauses every loop of the device when one runs, else starts them all.</summary>
        public void SetStatusAll(Msg Mes)
        {
            List<RunningArcloop> l = GetRLoopsDevice(Mes.hd.Device);
            // Of three loops with one running, all three are paused; when all are paused, the next
            // call resumes them all. A device with no loops gets nothing changed.
            bool pause = l.Any(a => !a.ArcDown.isPaused);
            foreach (RunningArcloop r in l)
                r.ArcDown.isPaused = pause;
            Save();
        }

        public void StartAll(Msg Mes)
        {
            foreach (RunningArcloop r in GetRLoopsDevice(Mes.hd.Device))
                r.ArcDown.isPaused = false;
            Save();
        }

        public void StopAll(Msg Mes)
        {
            StopAll(Mes.hd.Device);
        }

        public void StopAll(int DevID)
        {
            foreach (RunningArcloop r in GetRLoopsDevice(DevID))
                r.ArcDown.isPaused = true;
            Save();
        }

        public Progress GetProgress(Msg Mes)
        {
            RunningArcloop r = Find(Mes);
            // A removed loop reports Terminated.
            return r == null ? Progress.Terminated : r.LoopStats.Progress;
        }

        public void SetProgress(Msg Mes, Progress progress)
        {
            RunningArcloop r = Find(Mes);
            if (r != null)
                r.LoopStats.Progress = progress;
        }

        /// <summary>Time of the loop's last run (DateTime.MinValue before the first).</summary>
        public DateTime GetTime(Msg Mes)
        {
            RunningArcloop r = Find(Mes);
            return r == null ? DateTime.MinValue : r.LoopStats.IDT;
        }

        public void SetTime(Msg Mes)
        {
            RunningArcloop r = Find(Mes);
            // Stamps local time. Save runs whether or not the loop was found.
            if (r != null)
                r.LoopStats.IDT = DateTime.Now;
            Save();
        }

        public void SetResult(Msg Mes, DownloadManager.EDownloadResul result)
        {
            RunningArcloop r = Find(Mes);
            if (r == null)
                return;
            r.LoopStats.StatusResultEnum = result;
            // Keeps both the enum and its translated text; the status overload below sets only the
            // text.
            r.LoopStats.StatusResult = EnumExt.Translate(result);
        }

        public void SetResult(Msg Mes, Autoscan_SMM_Data.EStatus status)
        {
            RunningArcloop r = Find(Mes);
            if (r != null)
                r.LoopStats.StatusResult = status.ToString();
        }

        public void DownloadStatistics(Msg Mes, bool success)
        {
            RunningArcloop r = Find(Mes);
            if (r == null)
                return;
            // Counts for the current report period, which SaveStatsLastReport moves aside.
            r.LoopStats.TotalDownload++;
            if (success)
                r.LoopStats.SucDownload++;
            r.LoopStats.LastDownload = success;
        }

        /// <summary>Keeps the counts of the period just reported (the state mail) and starts new ones.</summary>
        public void SaveStatsLastReport()
        {
            lock (LockList)
                foreach (RunningArcloop r in Loops)
                {
                    r.LoopStats.SucDownloadLastReport = r.LoopStats.SucDownload;
                    r.LoopStats.TotalDownloadLastReport = r.LoopStats.TotalDownload;
                    r.LoopStats.SucDownload = 0;
                    r.LoopStats.TotalDownload = 0;
                }
        }

        public void ResetStats(Msg Mes)
        {
            // Clears both the current and the last-reported counts for this device only, without
            // saving.
            foreach (RunningArcloop r in GetRLoopsDevice(Mes.hd.Device))
            {
                r.LoopStats.SucDownload = 0;
                r.LoopStats.TotalDownload = 0;
                r.LoopStats.SucDownloadLastReport = 0;
                r.LoopStats.TotalDownloadLastReport = 0;
            }
        }

        public void SaveSession(Msg Mes, Session session)
        {
            RunningArcloop r = Find(Mes);
            if (r != null)
                r.Session = session;
        }

        /// <summary>Sets the loop's "download now" flag, which ends its wait.</summary>
        public void SkipWaitSet(Msg Mes)
        {
            RunningArcloop r = Find(Mes);
            if (r != null)
                r.ArcDown.Now = true;
        }

        public void SkipWaitReset(Msg Mes)
        {
            RunningArcloop r = Find(Mes);
            if (r != null)
                r.ArcDown.Now = false;
        }

        #endregion

        #region Devices

        /// <summary>True when every loop of every device on the device's channel is paused.</summary>
        public bool isAllPausedOnSameCommChannel(int DevID)
        {
            DeviceManager dm = main.DevList.GetDevMgr(DevID);
            // A device DevList doesn't know gives false. A device on the channel with no loops
            // counts as paused.
            if (dm == null)
                return false;
            foreach (int id in main.DevList.GetDevIDOnSameCM(dm))
                if (GetRLoopsDevice(id).Any(a => !a.ArcDown.isPaused))
                    return false;
            return true;
        }

        public void DisconnectDevice(int DevID)
        {
            DeviceManager dm = main.DevList.GetDevMgr(DevID);
            // Does nothing when DisconnectionDebug is set or the device is unknown.
            if (dm == null || main.DisconnectionDebug)
                return;
            try
            {
                // Holding the channel lock keeps the disconnect from running while other work on
                // the same channel holds it. Errors are logged and not rethrown.
                lock (main.GetCmChannelLockProperty(dm.deviceUrl))
                    dm.Disconnect(false);
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
        }

        #endregion
    }
}
