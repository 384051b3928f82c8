/*
 * Keeps one time-synchronisation setting per device, held in memory by device URL string. The
 * settings are written to DevOptions.xml in the configs folder as a serialized MsgBody whose
 * ListTimeSync carries every entry. Requests resolve a device through main.DevList, then add,
 * replace, toggle or remove its entry under the Zamek lock and call Save, which rewrites the whole
 * file after each change. Load reads the file back and hands it to LoadFromStructure, which merges
 * entries for devices DevList still knows and saves again. Save and GetAll take the same lock as
 * their callers; C# locks are reentrant, so calling them while it is held is allowed.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace ENVIS.Online
{
    public class TimeSyncOps
    {
        public static readonly ILog ServiceLog = LogManager.GetLogger(typeof(TimeSyncOps));

        /// <summary>
        /// Owner that supplies the device list and the configs folder; set once in the constructor.
        /// </summary>
        private ServiceMainThread main;
        /// <summary>
        /// Keyed by DeviceUrl.UrlString. Every read and write of it happens inside lock (Zamek).
        /// </summary>
        private Dictionary<string, QUADETOR.Remoting.Structures.TimeSync> Dict = new Dictionary<string, QUADETOR.Remoting.Structures.TimeSync>();
        private object Zamek = new object();

        public TimeSyncOps(ServiceMainThread mainT)
        {
            main = mainT;
        }

        /// <summary>
        /// Stores the message body's TimeSync for the selected device only if that device has no
        /// entry yet; an existing entry is left unchanged. Returns true whenever the device, its
        /// URL and the body's TimeSync are all present, whether or not anything was added, and
        /// false otherwise.
        /// </summary>
        public bool AddOperation(QUADETOR.Remoting.Message.Msg Mes)
        {
            QUADETOR.Remoting.Structures.AvailableDevice AD = new QUADETOR.Remoting.Structures.AvailableDevice();
            AD = main.DevList.GetSelectedDevice(Mes);
			if (AD != null)
			{
				if (AD.DeviceUrl != null)
				{
					if (Mes.bd != null)
					{
						if (Mes.bd.TimeSync != null)
						{
							lock (Zamek)
							{
								if (!Dict.ContainsKey(AD.DeviceUrl.UrlString))
								{
									QUADETOR.Remoting.Structures.TimeSync TS = new QUADETOR.Remoting.Structures.TimeSync(AD.DeviceUrl, Mes.bd.TimeSync);
									Dict.Add(AD.DeviceUrl.UrlString, TS);
									Save();
								}
							}
							return true;
						}
						else
							return false;
					}
					else
						return false;
				}
				else
					return false;
			}
			else
				return false;
        }

        /// <summary>
        /// Counterpart of AddOperation: replaces an existing entry and saves. It creates no entry
        /// when none exists, yet still returns true in that case.
        /// </summary>
        public bool EditOperation(QUADETOR.Remoting.Message.Msg Mes)
        {
            QUADETOR.Remoting.Structures.AvailableDevice AD = new QUADETOR.Remoting.Structures.AvailableDevice();
            AD = main.DevList.GetSelectedDevice(Mes);
			if (AD != null)
			{
				if (AD.DeviceUrl != null)
				{
					if (Mes.bd != null)
					{
						if (Mes.bd.TimeSync != null)
						{
							lock (Zamek)
							{
								if (Dict.ContainsKey(AD.DeviceUrl.UrlString))
								{
									QUADETOR.Remoting.Structures.TimeSync TS = new QUADETOR.Remoting.Structures.TimeSync(AD.DeviceUrl, Mes.bd.TimeSync);
									Dict[AD.DeviceUrl.UrlString] = TS;
									Save();
								}
							}
							return true;
						}
						else
							return false;
					}
					else
						return false;
				}
				else
					return false;
			}
			else
				return false;
        }

        public bool Exists(QUADETOR.Remoting.Message.Msg Mes)
        {
			// False for a missing message or header; otherwise the answer comes from the other
			// Exists overload, given the header's Device value.
			return Mes != null && Mes.hd != null && Exists(Mes.hd.Device);
        }

        /// <summary>
        /// Overwrites the file (append is false) with UTF-16 text, so Load must read it with the
        /// same encoding. I/O and other errors are only logged, so callers learn nothing of a
        /// failed write and the in-memory entries stay as they are.
        /// </summary>
        public void Save()
        {
            QUADETOR.Remoting.Message.MsgBody bd = new QUADETOR.Remoting.Message.MsgBody();
            bd.ListTimeSync = new List<QUADETOR.Remoting.Structures.TimeSync>();
            lock (Zamek)
            {
                try
                {
                    // Makes sure the configs folder exists before the writer opens a file in it.
                    main.CheckAndCreateFolder(main.ConfigsFolderName);
                    using (StreamWriter sw = new StreamWriter(string.Format(@"{0}\DevOptions.xml", main.ConfigsFolderName), false, Encoding.Unicode))
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(QUADETOR.Remoting.Message.MsgBody));
                        // GetAll takes Zamek again, which is allowed because this thread already
                        // holds it.
                        bd.ListTimeSync = this.GetAll();
                        xs.Serialize(sw, bd);
                        sw.Flush();
                    }
                    return;
                }
                catch (IOException ex)
                {
                    ServiceLog.Error("Error while saving list of devices" + ex);
                    return;
                }
                catch (Exception ex)
                {
                    ServiceLog.Fatal("Unsuported exception", ex);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns a new list of the stored entries, so callers can iterate over it without holding
        /// the lock.
        /// </summary>
        public List<QUADETOR.Remoting.Structures.TimeSync> GetAll()
        {
            lock (Zamek)
            {
                List<QUADETOR.Remoting.Structures.TimeSync> ret = new List<QUADETOR.Remoting.Structures.TimeSync>();
                foreach (KeyValuePair<string, QUADETOR.Remoting.Structures.TimeSync> kvp in Dict)
                {
                    ret.Add(kvp.Value);
                }
                return ret;
            }
        }

        /// <summary>
        /// A missing file is only logged at debug level and leaves Dict as it is. A file that
        /// XmlSerializer cannot read ends in an InvalidOperationException, which is logged, and
        /// nothing is loaded.
        /// </summary>
        public void Load()
        {
            try
            {
                if (File.Exists(string.Format(@"{0}DevOptions.xml", main.ConfigsFolderName)))
                {
                    QUADETOR.Remoting.Message.MsgBody bd = null;
                    XmlSerializer xs = new XmlSerializer(typeof(QUADETOR.Remoting.Message.MsgBody));
                    using (StreamReader sr = new StreamReader(string.Format(@"{0}DevOptions.xml", main.ConfigsFolderName), Encoding.Unicode))
                    {
                        bd = (QUADETOR.Remoting.Message.MsgBody)xs.Deserialize(sr);
                    }
                    // Passing the data through LoadFromStructure applies its device checks and its
                    // follow-up Save to the file contents as well.
                    LoadFromStructure(bd);
                }
                else
                    ServiceLog.Debug("File DevOptions.xml not found");
            }
            catch (IOException ex)
            {
                ServiceLog.Error("DevOptions.xml read error" + ex);
            }
            catch (InvalidOperationException)
            {
                // uzycie zlego formatu pliku powoduje utrate wszystkich zapamietanych ustawien
                ServiceLog.Error("Failed to load saved structure. Wrong format of DevOptions.xml");
            }
            catch (Exception ex)
            {
                ServiceLog.Fatal("Unsuported exception", ex);
            }
        }

        /// <summary>
        /// Merges rather than replaces. An entry is kept only if its URL maps to a non-zero ID in
        /// DevList and no entry for that URL exists yet, so among duplicates in the list the first
        /// one wins. A failure on one entry is logged and the remaining entries still load.
        /// </summary>
        public void LoadFromStructure(QUADETOR.Remoting.Message.MsgBody bd)
        {
            lock (Zamek)
            {
                if (bd != null && bd.ListTimeSync != null)
                {
                    foreach (QUADETOR.Remoting.Structures.TimeSync TS in bd.ListTimeSync)
                    {
                        try
                        {
                            if (TS != null && TS.DeviceUrl != null && main.DevList.GetDevID(TS.DeviceUrl.UrlString) != 0)
                            {
                                if (!Dict.ContainsKey(TS.DeviceUrl.UrlString))
                                {
                                    Dict.Add(TS.DeviceUrl.UrlString, TS);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ServiceLog.Error(ex);
                        }
                    }
                }
                // Saving here writes Dict back to the file, so entries that were skipped for
                // unknown devices are gone from disk afterwards.
                this.Save();
            }
        }

        /// <summary>
        /// Returns null when the device or its URL is missing, or when no entry is stored for that
        /// URL.
        /// </summary>
        public QUADETOR.Remoting.Structures.TimeSync Get(QUADETOR.Remoting.Structures.AvailableDevice AD)
        {
            lock (Zamek)
            {
                if (AD != null && AD.DeviceUrl != null)
                {
                    if (Dict.ContainsKey(AD.DeviceUrl.UrlString))
                    {
                        return Dict[AD.DeviceUrl.UrlString];
                    }
                    else
                        return null;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Resolves the device by ID through DevList and reuses the AvailableDevice lookup, so a
        /// null device ends in null like any other miss.
        /// </summary>
        public QUADETOR.Remoting.Structures.TimeSync Get(int ID)
        {
            QUADETOR.Remoting.Structures.AvailableDevice AD = new QUADETOR.Remoting.Structures.AvailableDevice();
            AD = main.DevList.GetSelectedDevice(ID);
            return Get(AD);
        }

        public QUADETOR.Remoting.Structures.TimeSync Get(QUADETOR.Remoting.Message.Msg Mes)
        {
            QUADETOR.Remoting.Structures.AvailableDevice AD = new QUADETOR.Remoting.Structures.AvailableDevice();
            AD = main.DevList.GetSelectedDevice(Mes);
            return Get(AD);
        }

        /// <summary>
        /// Returns true for a device with a URL whether or not an entry existed. Only a null device
        /// or URL, or an ArgumentNullException, gives false.
        /// </summary>
        public Boolean Remove(QUADETOR.Remoting.Structures.AvailableDevice AD)
        {
            lock (Zamek)
            {
                if (AD != null && AD.DeviceUrl != null)
                {
                    try
                    {
                        if (Dict.ContainsKey(AD.DeviceUrl.UrlString))
                        {
                            Dict.Remove(AD.DeviceUrl.UrlString);
                        }
                        return true;
                    }
                    catch (ArgumentNullException ex)
                    {
                        ServiceLog.Error("Failed to remove time sync op for selected device", ex);
                    }
                    finally
                    {
                        // The finally block saves on both the success path and the
                        // logged-exception path, before the result reaches the caller.
                        Save();
                    }
                }
                return false;
            }
        }

        public Boolean Remove(QUADETOR.Remoting.Message.Msg Mes)
        {
            // Resolves the device first, then follows the removal, saving and return rules of
            // Remove(AvailableDevice).
            QUADETOR.Remoting.Structures.AvailableDevice AD = main.DevList.GetSelectedDevice(Mes);
            return Remove(AD);
        }

        public Boolean Remove(int ID)
        {
            // Same as the message overload, but resolves the device by ID.
            QUADETOR.Remoting.Structures.AvailableDevice AD = main.DevList.GetSelectedDevice(ID);
            return Remove(AD);
        }

        public Boolean Exists(int DevID)
        {
            // True only when an entry exists for the device's URL and that entry is not null.
            String Url = main.DevList.GetSelectedDeviceUrlString(DevID);
            lock (Zamek)
            {
                if (Dict.ContainsKey(Url) && Dict[Url] != null)
                {
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Makes the new URL mirror the old one. If the old URL has an entry, a copy built for
        /// newurl replaces or joins the entry at the new URL while the old entry stays; if the old
        /// URL has none, any entry at the new URL is removed. Save runs after the lock is released
        /// and takes the lock itself.
        /// </summary>
        public bool AsignOpsToNewDevice(QUADETOR.Communication.DeviceUrl oldurl, QUADETOR.Communication.DeviceUrl newurl)
        {
            try
            {
                lock (Zamek)
                {
                    string oldurlstring = oldurl.UrlString;
                    string newurlstring = newurl.UrlString;
                    QUADETOR.Remoting.Structures.TimeSync oldOps;
                    if (Dict.TryGetValue(oldurlstring, out oldOps))
                    {
                        if (Dict.ContainsKey(newurlstring))
                        {
                            Dict[newurlstring] = new QUADETOR.Remoting.Structures.TimeSync(newurl, oldOps);
                        }
                        else
                        {
                            Dict.Add(newurlstring, new QUADETOR.Remoting.Structures.TimeSync(newurl, oldOps));
                        }
                    }
                    else
                    {
                        if (Dict.ContainsKey(newurlstring))
                        {
                            Dict.Remove(newurlstring);
                        }
                    }
                }
                Save();
                return true;
            }
            catch (Exception e)
            {
                // Any failure, a null URL included, is logged and reported as false; a failure
                // before Save leaves the file untouched.
                TimeSyncOps.ServiceLog.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Flips Enabled for the device manager's URL and saves. Nothing changes and nothing is
        /// saved when the manager, its URL or the entry is missing.
        /// </summary>
        public void EnableDisable(int p)
        {
            QUADETOR.Lib.DeviceManager devmngr = null;
            devmngr = this.main.DevList.GetDevMgr(p);
            if (devmngr != null)
            {
                lock (Zamek)
                {
                    if (devmngr.deviceUrl != null && Dict.ContainsKey(devmngr.deviceUrl.UrlString))
                    {
                        Dict[devmngr.deviceUrl.UrlString].Enabled = !Dict[devmngr.deviceUrl.UrlString].Enabled;
                        Save();
                    }
                }
            }
        }

        /// <summary>
        /// Like EnableDisable, but always leaves Enabled false, so calling it twice has the same
        /// effect as calling it once.
        /// </summary>
        public void Disable(int p)
        {
            QUADETOR.Lib.DeviceManager devmngr = null;
            devmngr = this.main.DevList.GetDevMgr(p);
            if (devmngr != null)
            {
                lock (Zamek)
                {
                    if (devmngr.deviceUrl != null && Dict.ContainsKey(devmngr.deviceUrl.UrlString))
                    {
                        Dict[devmngr.deviceUrl.UrlString].Enabled = false;
                        Save();
                    }
                }
            }
        }

        public Boolean isEnabled(Int32 DevID)
        {
            // A device with no stored entry counts as disabled.
            String Url = main.DevList.GetSelectedDeviceUrlString(DevID);
            lock (Zamek)
            {
                if (Dict.ContainsKey(Url))
                {
                    return Dict[Url].Enabled;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns the same snapshot as GetAll.
        /// </summary>
        internal List<QUADETOR.Remoting.Structures.TimeSync> GetToBackup()
        {
            List<QUADETOR.Remoting.Structures.TimeSync> ret = new List<QUADETOR.Remoting.Structures.TimeSync>();
            return this.GetAll();
        }
    }
}
