/*
 * Keeps a set of arc patch operations, one per device, keyed by the device URL string, and writes
 * the whole set to an XML file in the configs folder after most changes. Public methods usually
 * take a numeric device ID, turn it into a DeviceUrl through main.DevList, and pass the URL string
 * to an overload that does the work. Load reads the file and hands the result to
 * LoadFromStructure, which merges it into the dictionary and saves again. Add either merges
 * archive types into an existing entry or inserts a new one. StartStop, Stop and SetProgress
 * change the pause flag and Progress, and Exists and isEnabled report whether an entry is active.
 */
using QUADETOR.Communication;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using QUADETOR.Types;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace ENVIS.Online
{
    public class ArcPatchList
    {
        /// <summary>
        /// Supplies the configs folder used by Save and Load, and the device list used to turn
        /// device IDs into URLs.
        /// </summary>
        private ServiceMainThread main;
        /// <summary>
        /// Keyed by DeviceUrl.UrlString, so each device URL holds at most one ArcPatch.
        /// </summary>
        private Dictionary<string, ArcPatch> Dict_Loops = new Dictionary<string, ArcPatch>();
        /// <summary>
        /// Guards Dict_Loops and the file write in Save, which runs while this lock is held.
        /// </summary>
        private object LockDict = new object();
        private const string FILENAME = "ArcPatchs.xml";

        public static readonly ILog ServiceLog = LogManager.GetLogger(typeof(ArcPatchList));

        public ArcPatchList(ServiceMainThread mainT)
        {
            main = mainT;
        }

        /// <summary>
        /// Saves to XML file
        /// </summary>
        public void Save()
        {
            List<ArcPatch> temp = new List<ArcPatch>();

            // Save is also called from methods that already hold LockDict; Monitor locks are
            // reentrant on the same thread, so the nested lock does not deadlock.
            lock (LockDict)
            {
                foreach (ArcPatch loop in Dict_Loops.Values)
                {
                    temp.Add(loop);
                }

                try
                {
                    // The list is wrapped in a MsgBody with only ListArcPatch set, which is the
                    // shape Load deserializes and hands to LoadFromStructure.
                    XmlSerializer xml = new XmlSerializer(typeof(MsgBody));
                    MsgBody body = new MsgBody()
                    {
                        ListArcPatch = temp
                    };
                    main.CheckAndCreateFolder(main.ConfigsFolderName);
                    // The path is built by plain concatenation, so it relies on ConfigsFolderName
                    // ending with a separator. Passing false overwrites the file, and it is
                    // written as Unicode, the same encoding Load reads with.
                    using (StreamWriter writer = new StreamWriter(main.ConfigsFolderName + FILENAME, false, Encoding.Unicode))
                    {
                        xml.Serialize(writer, body);
                        writer.Flush();
                    }
                    ServiceLog.Info("List of arc patch operations saved");
                }
                catch (System.IO.IOException e)
                {
                    // Errors are logged and swallowed, so callers of Save get no sign that the
                    // file was not written.
                    ServiceLog.Error("Error while saving list of arc patch  loops" + e);
                    return;
                }
                catch (Exception e)
                {
                    ServiceLog.Fatal("Unsuported exception", e);
                    return;
                }
            }
        }

        /// <summary>
        /// Loads from an XML file
        /// </summary>
        public void Load()
        {
            try
            {
                lock (LockDict)
                {
                    // When the file is missing, nothing is loaded and nothing is logged.
                    if (File.Exists(main.ConfigsFolderName + FILENAME))
                    {
                        XmlSerializer xml = new XmlSerializer(typeof(MsgBody));
                        TextReader stramReader = null;
                        MsgBody body = null;
                        using (StreamReader reader = new StreamReader(main.ConfigsFolderName + FILENAME, Encoding.Unicode))
                        {
                            stramReader = reader;
                            // XmlSerializer reports malformed content as
                            // InvalidOperationException, which is caught by the first handler
                            // below.
                            body = (MsgBody)xml.Deserialize(stramReader);
                            stramReader.Close();
                        }
                        // Entries are merged into whatever the dictionary already holds, not
                        // swapped in for it, and LoadFromStructure then writes the file back.
                        LoadFromStructure(body);
                        ServiceLog.Info("List of arc patch operations loaded");
                    }
                }
            }
            catch (System.InvalidOperationException e)
            {
                ServiceLog.Error("Wrong format of ArcLoops.xml", e);
            }
            catch (System.IO.IOException e)
            {
                ServiceLog.Error(FILENAME + " read error", e);
            }
            catch (Exception e)
            {
                ServiceLog.Fatal("Unsuported exception", e);
            }
        }

        public void LoadFromStructure(MsgBody bd)
        {
            lock (LockDict)
            {
                if (bd != null && bd.ListArcPatch != null)
                {
                    foreach (ArcPatch loop in bd.ListArcPatch)
                    {
                        try
                        {
                            // Dictionary.Add throws on a URL that is already present, and on a
                            // null DevUrl. The catch is per item, so the first entry for a URL
                            // wins and the rest of the list still loads.
                            Dict_Loops.Add(loop.DevUrl.UrlString, loop);
                        }
                        catch (Exception e)
                        {
                            ServiceLog.Error(e);
                        }

                    }


                }
                // Runs even when bd or its list is null, so the current contents are written back
                // either way.
                Save();
            }
        }

        /// <summary>
        /// Returns -1 when arc is null or the device ID has no URL, 0 when the data was merged into
        /// an existing entry, and 1 when a new entry was inserted.
        /// </summary>
        public int Add(ArcPatch arc, int DevID)
        {
            DeviceUrl url = main.DevList.GetDeviceUrl(DevID);

            if (arc == null)
            {
                return -1;
            }

            if (url == null)
            {
                return -1;
            }

            // The resolved URL replaces whatever DevUrl the caller set. This happens in both the
            // merge and the insert case.
            arc.DevUrl = url;

            lock (LockDict)
            {
                if (Dict_Loops.ContainsKey(url.UrlString))
                {
                    // On a merge, the incoming repeat time replaces the stored one.
                    Dict_Loops[url.UrlString].LoopRepeatTime = arc.LoopRepeatTime;

                    // Database entries are matched on both SQLServerName and DBName. Example:
                    // stored {X: A} plus incoming {X: A,B; Y: C} gives {X: A,B; Y: C}. X gains B
                    // without a duplicate A, and Y is appended whole.
                    foreach (var arcType in arc.ArcTypeDB)
                    {
                        bool bAddNew = false;

                        foreach (var itemArcTypeDB in Dict_Loops[url.UrlString].ArcTypeDB)
                        {
                            if (itemArcTypeDB.DB.SQLServerName == arcType.DB.SQLServerName && itemArcTypeDB.DB.DBName == arcType.DB.DBName)
                            {
                                foreach (EArchiveType newArc in arcType.ArcType)
                                {
                                    // bAddNew becomes true only once a matching database entry has
                                    // at least one incoming type to merge; otherwise the incoming
                                    // entry is appended as its own item.
                                    bAddNew = true;

                                    if (!itemArcTypeDB.ArcType.Contains(newArc))
                                    {
                                        itemArcTypeDB.ArcType.Add(newArc);
                                    }
                                }

                                break;
                            }
                        }

                        if (!bAddNew)
                        {
                            Dict_Loops[url.UrlString].ArcTypeDB.Add(arcType);
                        }
                    }

                    Save();

                    return 0;
                }
                else
                {
                    // The caller's object itself is stored, so later changes to it by the caller
                    // show up in the list.
                    Dict_Loops.Add(url.UrlString, arc);
                    Save();

                    return 1;
                }
            }
        }

        /// <summary>
        /// Turns each stored URL back into a device ID. Only IDs greater than zero are kept, so
        /// URLs that no longer map to a device are left out.
        /// </summary>
        public List<int> GetUsedDevIDs()
        {
            List<int> temp = new List<int>();
            lock (LockDict)
            {
                foreach (string url in Dict_Loops.Keys)
                {
                    int id = main.DevList.GetDevID(url);

                    if (id > 0)
                    {
                        temp.Add(id);
                    }
                }
            }
            return temp;
        }

        /// <summary>
        /// Returns the stored object itself, not a copy. Changes the caller makes to it apply to
        /// the list directly.
        /// </summary>
        public ArcPatch GetSetting(int DeviceID)
        {
            DeviceUrl url = main.DevList.GetDeviceUrl(DeviceID);

            if (url == null)
            {
                return null;
            }

            lock (LockDict)
            {
                if (Dict_Loops.ContainsKey(url.UrlString))
                {
                    return Dict_Loops[url.UrlString];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns false when the device ID has no URL.
        /// </summary>
        public bool Remove(int DevID)
        {
            DeviceUrl url = main.DevList.GetDeviceUrl(DevID);

            if (url != null)
                return Remove(url.UrlString);

            return false;
        }

        /// <summary>
        /// Returns true only when an entry was present and removed. The file is saved only in that
        /// case.
        /// </summary>
        public bool Remove(string urlstring)
        {
            try
            {
                lock (LockDict)
                {
                    if (Dict_Loops.ContainsKey(urlstring))
                    {
                        Dict_Loops.Remove(urlstring);
                        Save();
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                ServiceLog.Error(e);
            }
            return false;
        }

        public bool RemoveByDB(int DevID, string DB)
        {
            DeviceUrl url = main.DevList.GetDeviceUrl(DevID);

            if (url != null)
                return RemoveByDB(url.UrlString, DB);

            return false;
        }

        /// <summary>
        /// Removes the first database entry whose DBName matches; SQLServerName is not compared. A
        /// null DB throws at the Length check, which is caught and logged, so the method returns
        /// false.
        /// </summary>
        public bool RemoveByDB(string urlstring, string DB)
        {
            try
            {
                if (DB.Length <= 0)
                {
                    return false;
                }

                lock (LockDict)
                {
                    if (Dict_Loops.ContainsKey(urlstring))
                    {
                        if (Dict_Loops[urlstring].ArcTypeDB != null)
                        {
                            ArcPatchArcTypesDB delArcTypeDB = null;

                            foreach (var itemArcTypeDB in Dict_Loops[urlstring].ArcTypeDB)
                            {
                                if (itemArcTypeDB.DB.DBName == DB)
                                {
                                    delArcTypeDB = itemArcTypeDB;
                                    break;
                                }
                            }

                            if (delArcTypeDB != null)
                            {
                                Dict_Loops[urlstring].ArcTypeDB.Remove(delArcTypeDB);
                                Save();
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ServiceLog.Error(e);
            }
            // Returns false on every path except a successful removal.
            return false;
        }

        public void StartStop(int DevID, string DB)
        {
            DeviceUrl url = main.DevList.GetDeviceUrl(DevID);

            if (url != null)
                StartStop(url.UrlString, DB);
        }

        /// <summary>
        /// Does nothing when the device ID has no URL.
        /// </summary>
        public void StartStop(int DevID)
        {
            DeviceUrl url = main.DevList.GetDeviceUrl(DevID);

            if (url != null)
                StartStop(url.UrlString);
        }

        /// <summary>
        /// Flips isPaused and sets Progress to match. Pausing sets STOPPED_BY_USER, except that an
        /// entry that is CONNECTING stays CONNECTING. Resuming always sets ONLINE.
        /// </summary>
        public void StartStop(string urlstring)
        {
            try
            {
                lock (LockDict)
                {
                    if (Dict_Loops.ContainsKey(urlstring))
                    {
                        Dict_Loops[urlstring].isPaused = !Dict_Loops[urlstring].isPaused;
                        if (Dict_Loops[urlstring].isPaused && Dict_Loops[urlstring].Progress != Progress.CONNECTING)
                        {
                            Dict_Loops[urlstring].Progress = Progress.STOPPED_BY_USER;
                        }
                        else if (Dict_Loops[urlstring].isPaused)
                        {
                            Dict_Loops[urlstring].Progress = Progress.CONNECTING;
                        }
                        else
                        {
                            Dict_Loops[urlstring].Progress = Progress.ONLINE;
                        }

                        Save();
                    }
                }
            }
            catch (Exception e)
            {
                ServiceLog.Error(e);
            }
        }

        /// <summary>
        /// An empty DB returns before the lock is taken. The lookup matches DBName only and stops
        /// at the first match.
        /// </summary>
        public void StartStop(string urlstring, string DB)
        {
            try
            {
                if (DB.Length <= 0)
                {
                    return;
                }

                lock (LockDict)
                {
                    if (Dict_Loops.ContainsKey(urlstring))
                    {
                        if (Dict_Loops[urlstring].ArcTypeDB != null)
                        {
                            ArcPatchArcTypesDB tempArcTypeDB = null;

                            foreach (var itemArcTypeDB in Dict_Loops[urlstring].ArcTypeDB)
                            {
                                if (itemArcTypeDB.DB.DBName == DB)
                                {
                                    tempArcTypeDB = itemArcTypeDB;
                                    break;
                                }
                            }

                            if (tempArcTypeDB != null)
                            {
                                Save();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ServiceLog.Error(e);
            }

            return;
        }

        /// <summary>
        /// True only when the entry exists, is not paused, and has at least one database entry. A
        /// null ArcTypeDB counts as none.
        /// </summary>
        public bool Exists(string urlstring)
        {
            lock (LockDict)
            {
                if (Dict_Loops.ContainsKey(urlstring))
                {
                    if (Dict_Loops[urlstring].isPaused)
                    {
                        return false;
                    }

                    if (Dict_Loops[urlstring].ArcTypeDB != null)
                    {
                        if (Dict_Loops[urlstring].ArcTypeDB.Count > 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns false when the device ID has no URL.
        /// </summary>
        public bool Exists(int DevID)
        {
            DeviceUrl url = main.DevList.GetDeviceUrl(DevID);

            if (url != null)
                return Exists(url.UrlString);

            return false;
        }

        /// <summary>
        /// Progress reports change only the in-memory state; nothing is saved here, so they reach
        /// the file with the next Save.
        /// </summary>
        public void SetProgress(int DeviceID, Progress progress)
        {
            DeviceUrl url = main.DevList.GetDeviceUrl(DeviceID);
            if (url == null)
                return;


            string urlstring = url.UrlString;
            try
            {
                lock (LockDict)
                {
                    if (Dict_Loops.ContainsKey(urlstring))
                    {
                        // While the entry is paused, the reported progress is ignored and Progress
                        // is held at CONNECTING. This also replaces STOPPED_BY_USER.
                        if (!Dict_Loops[urlstring].isPaused)
                        {
                            Dict_Loops[urlstring].Progress = progress;
                        }
                        else
                        {
                            if (Dict_Loops[urlstring].Progress != Progress.CONNECTING)
                            {
                                Dict_Loops[urlstring].Progress = Progress.CONNECTING;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ServiceLog.Error(e);
            }
        }


        /// <summary>
        /// Moves the operations of the old device to the new device
        /// </summary>
        /// <param name="Old">Url of the old device</param>
        /// <param name="New">Url of the new device</param>
        public void AsignOpsToNewDevice(DeviceUrl Old, DeviceUrl New)
        {
            try
            {
                lock (LockDict)
                {
                    string urlo = Old.UrlString;
                    string urln = New.UrlString;
                    ArcPatch op;
                    // The ArcPatch object is moved from the old URL to the new one and its DevUrl
                    // is updated to the new device.
                    if (Dict_Loops.TryGetValue(urlo, out op))
                    {
                        op.DevUrl = New;
                        Dict_Loops.Remove(urlo);
                        if (Dict_Loops.ContainsKey(urln))
                        {
                            Dict_Loops[urln] = op;
                        }
                        else
                        {
                            Dict_Loops.Add(urln, op);
                        }
                    }
                    else
                    {
                        // When the old device has no entry, any entry under the new URL is
                        // dropped, so the new device ends up with no operations.
                        if (Dict_Loops.ContainsKey(urln))
                        {
                            Dict_Loops.Remove(urln);
                        }
                    }

                }
                // Called after the lock is released; Save takes LockDict itself. A null Old or New
                // throws inside the try and is logged, and in that case nothing is saved.
                Save();
            }
            catch (Exception e)
            {
                ServiceLog.Error(e);
            }
        }

        /// <summary>
        /// Unlike StartStop, this only pauses and never resumes. Calling it on an entry that is
        /// already paused is harmless.
        /// </summary>
        public void Stop(int DevID)
        {
            try
            {
                DeviceUrl url = main.DevList.GetDeviceUrl(DevID);
                if (url == null)
                    return;

                string urlstring = url.UrlString;

                lock (LockDict)
                {
                    if (Dict_Loops.ContainsKey(urlstring))
                    {
                        Dict_Loops[urlstring].isPaused = true;
                        // isPaused is true at this point, so Progress becomes STOPPED_BY_USER
                        // unless it is CONNECTING, in which case it stays CONNECTING.
                        if (Dict_Loops[urlstring].isPaused && Dict_Loops[urlstring].Progress != Progress.CONNECTING)
                        {
                            Dict_Loops[urlstring].Progress = Progress.STOPPED_BY_USER;
                        }
                        else if (Dict_Loops[urlstring].isPaused)
                        {
                            Dict_Loops[urlstring].Progress = Progress.CONNECTING;
                        }
                        else
                        {
                            Dict_Loops[urlstring].Progress = Progress.ONLINE;
                        }

                        Save();
                    }
                }
            }
            catch (Exception e)
            {
                ServiceLog.Error(e);
            }

        }

        internal bool isEnabled(int DevID)
        {
            // Finds the URL through GetSelectedDeviceUrlString, not GetDeviceUrl, and treats a
            // null or empty result as disabled.
            String urlString = main.DevList.GetSelectedDeviceUrlString(DevID);
            
            if (String.IsNullOrEmpty(urlString))
                return false;
            
            // Exists already returns false for a paused entry, so the result is true only for an
            // entry that is present, not paused, and has database entries.
            if (Exists(urlString) && !Dict_Loops[urlString].isPaused)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A new list is built under the lock, but its items are the stored ArcPatch objects
        /// themselves.
        /// </summary>
        internal List<ArcPatch> GetBackup()
        {
            List<ArcPatch> temp = new List<ArcPatch>();
            lock (LockDict)
            {
                foreach (ArcPatch loop in Dict_Loops.Values)
                {
                    temp.Add(loop);
                }
            }
            return temp;
        }
    }
}
