/*
 * Grants each connected device a license, taken either from an encrypted license file bound to
 * this computer's network adapter addresses or from a small pool of free licenses, and records
 * which source each device used. Load reads the single .lcs file into an untouched copy kept for
 * reporting and a working copy whose per-entry counts isLicensed decrements and ReturnLicensed
 * increments again. AvDevLicD maps device IDs to 1 for a free license or 2 for a file license, and
 * list_lock guards it along with the counts. A one-shot timer follows the expiry stored in the
 * file, then deletes the files, reloads the empty state and re-runs CheckLicense over every
 * device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUADETOR.Remoting.Message;
using QUADETOR.Lib;
using QUADETOR.Remoting.Structures;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using QUADETOR.Structures.SMP;
using log4net;
using System.Windows.Forms;
using System.Net.NetworkInformation;

namespace ENVIS.Online
{
    public class LicensedDeviceManagementOld
    {

        /// <summary>
        /// Shared by all instances, because it is static.
        /// </summary>
        public static readonly ILog ServiceLog = LogManager.GetLogger(typeof(LicensedDeviceManagementOld));
	/// <summary>
	/// Turns the raw bytes of a .lcs file into a LicStruct. Load and ReadAndCheckNewLicenseFile
	/// both go through it.
	/// </summary>
	private QUADETOR.Remoting.Structures.EncryptDecryptLicense LicenseEncrDecr;
        /// <summary>
        /// Guards LicensedDevicesList, ListOfUsedDevices, AvDevLicD and FreeDevicesCount. C# locks
        /// are re-entrant, so the nested lock blocks below do not deadlock on the same thread.
        /// </summary>
        private object list_lock = new object();
        /// <summary>
        /// Deep copy of the loaded license that is never decremented. GetTotalLic, GetVersions and
        /// GetLicensedDevices report from it.
        /// </summary>
        private QUADETOR.Remoting.Structures.LicStruct LicensedDevicesList = new QUADETOR.Remoting.Structures.LicStruct();
        /// <summary>
        /// Working copy of the loaded license. The third element of each uint[] entry is the
        /// remaining count, which changes in place as devices take and return licenses.
        /// </summary>
        private QUADETOR.Remoting.Structures.LicStruct ListOfUsedDevices = new QUADETOR.Remoting.Structures.LicStruct();
        private ServiceMainThread main;
        /// <summary>
        /// Size of the free pool. It is public and static, so a change affects every instance and
        /// every later reset of FreeDevicesCount.
        /// </summary>
        public static int TotalFreeDevs = 2;
        /// <summary>
        /// Free licenses still available. It stays between 0 and TotalFreeDevs through
        /// GetFromFreeDev and ReturnToFreeDev.
        /// </summary>
        private int FreeDevicesCount;
        /// <summary>
        /// Device ID to license source: 1 for the free pool, 2 for the license file. A missing ID
        /// reads as 0 in LicenseType.
        /// </summary>
        private Dictionary<int, int> AvDevLicD = new Dictionary<int, int>();
        /// <summary>
        /// Expiry read from the current license file, or DateTime.MaxValue when the file sets none.
        /// </summary>
        private DateTime VoidTime;
        private System.Threading.Timer VoidTimer;
        private string LicDirPath = "";
        /// <summary>
        /// Caps the due time passed to Timer.Change, so that a far-off expiry is clamped instead of
        /// being passed through.
        /// </summary>
        private const long MaxTimerDueTime = 4294967294;


        public LicensedDeviceManagementOld(ServiceMainThread mainT)
        {
            main = mainT;

            // The Timer(callback) constructor leaves the timer stopped until Load calls Change. It
            // also passes the timer itself as the callback state, which LicenseVoid casts back.
            VoidTimer = new System.Threading.Timer(LicenseVoid);

            LicenseEncrDecr = new QUADETOR.Remoting.Structures.EncryptDecryptLicense();
            FreeDevicesCount = TotalFreeDevs;
            string path = Application.StartupPath;
            // The License folder sits next to the startup folder, not inside it. For example, a
            // startup path ending in \bin gives a sibling \License folder.
            LicDirPath = Directory.GetParent(path).ToString() + "\\License";
        }


        /// <summary>
        /// Checks a candidate license file before it replaces the installed one. Unreadable files
        /// and files that decrypt to null fall through to the final true, so only a readable file
        /// with no matching MAC is rejected.
        /// </summary>
        private bool ReadAndCheckNewLicenseFile(string path)
        {
            try
            {

                byte[] DecryptedContents = File.ReadAllBytes(path);
                QUADETOR.Remoting.Structures.LicStruct licdev = null;
                licdev = LicenseEncrDecr.Decrypt_DeserializeLicense(DecryptedContents); 

                if (licdev != null)
                {
                    if (licdev.MACs != null)
                    {
                        
                        // True when any MAC listed in the file matches an adapter of this machine.
                        if (ContainsEqualMAC(licdev.MACs))
                            return true;
                        else
                            return false;
                    }
                    else
                    {
                        ServiceLog.Debug("PC check list in license file is empty");
                        return false; //jestli neprovede čtení a nemá licenci, nebude ji udílet
                    }
                }
            }
            catch { }
            return true; //Jestli se nepodaří načíst licenční soubor, nechá běžet službu normálně
        }

        /// <summary>
        /// Installs a license file and reloads state, reporting the outcome through message. The
        /// applicability check and the removal of old .lcs files only run when the License folder
        /// already exists. A freshly created folder accepts the file unchecked.
        /// </summary>
        public bool CopyLicenseFile(string path, out string message)
        {
            if (Directory.Exists(LicDirPath))
            {
                string[] fileNames = Directory.GetFiles(LicDirPath, "*.lcs", SearchOption.TopDirectoryOnly);

                // The old files are deleted only after the new file passes the check, so a
                // rejected file leaves the current license in place.
                if (ReadAndCheckNewLicenseFile(path))
                {
                    if (fileNames.Length != 0)
                    {
                        foreach (string filename in fileNames)
                        {
                            try
                            {
                                if (File.Exists(filename))
                                {
                                    // Failures here are swallowed. A file left behind with the
                                    // same name as the new one makes the File.Copy below throw,
                                    // because Copy does not overwrite.
                                    File.Delete(filename);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                else
                {
                    message = "Licence file is not applicable on this computer.";
                    return false;
                }
            }
            else
                Directory.CreateDirectory(LicDirPath);

            try
            {
                // Keeps only the part after the last backslash. When there is none, LastIndexOf
                // returns -1 and Substring(0) keeps the whole path.
                File.Copy(path, LicDirPath +"\\"+ path.Substring(path.LastIndexOf("\\")+1));
            }
            catch (Exception e)
            {
                ServiceLog.Error(e);
                message = "Some error occured while loading license file";
                return false;
            }
            // Load resets all counts and assignments, so devices hold no license until
            // CheckLicense or isLicensed runs again.
            Load();
            message = "License file loaded";
            return true;
        }

        /// <summary>
        /// Same idea without a message or applicability check. It uses the relative "License"
        /// folder, which resolves against the process's current directory, while DeleteLicenseFiles
        /// and Load work on LicDirPath.
        /// </summary>
        public bool CopyLicenseFile(string path)
        {
            if (Directory.Exists("License"))
            {
                DeleteLicenseFiles();
            }
            else
            {
                Directory.CreateDirectory("License");
            }
            try
            {
                File.Copy(path, "License\\" + path.Substring(path.LastIndexOf("\\") + 1));
            }
            catch (Exception e)
            {
                ServiceLog.Error(e);
                return false;
            }
            Load();
            return true;
        }

       

        /// <summary>
        /// Rebuilds all license state from disk. It runs at start-up, after a copy and on expiry.
        /// When the folder is missing it returns before resetting anything, so the previous state
        /// stays.
        /// </summary>
        public void Load()
        {
            if (!Directory.Exists(LicDirPath))
                return;

            string[] fileNames = Directory.GetFiles(LicDirPath, "*.lcs", SearchOption.TopDirectoryOnly);
            // From here the lists, the free pool and AvDevLicD are reset outside the lock, before
            // any file is read. With no .lcs file the result is an empty license and a full free
            // pool.
            LicensedDevicesList = null;
            ListOfUsedDevices = null;

            LicensedDevicesList = new QUADETOR.Remoting.Structures.LicStruct();
            ListOfUsedDevices = new QUADETOR.Remoting.Structures.LicStruct();

            FreeDevicesCount = TotalFreeDevs;
            AvDevLicD = null;
            AvDevLicD = new Dictionary<int, int>();

            lock (list_lock)
            {
                 if((fileNames != null) && (fileNames.Length != 0))
                {
                
                    // State is only loaded when exactly one .lcs file exists. With two or more,
                    // everything stays in the reset, empty state.
                    if(fileNames.Length < 2)
                    {
                        try
                        {
                            byte[] DecryptedContents = File.ReadAllBytes(fileNames[0]);
                            QUADETOR.Remoting.Structures.LicStruct licdev = null;
                            licdev = LicenseEncrDecr.Decrypt_DeserializeLicense(DecryptedContents);

                            lock (list_lock)
                            {
                                // The clone keeps the original counts for reporting, while licdev
                                // itself becomes the working list and gets decremented.
                                LicensedDevicesList = Clone(licdev);

                                VoidTime = GetTimeFromLic(licdev);

                                if (VoidTime != DateTime.MaxValue)
                                {
                                    // Schedules the first timer tick ten minutes before expiry.
                                    // For example, an expiry at 12:00 UTC with the time now 11:00
                                    // UTC gives 50 minutes, or 3,000,000 ms. A moment already past
                                    // gives a one-second delay.
                                    TimeSpan UntilStart = (VoidTime - DateTime.Now.AddMinutes(10).ToUniversalTime());
                                    UntilStart = UntilStart.TotalMilliseconds < 0 ? new TimeSpan(0, 0, 0, 1) : UntilStart;
                                    if (UntilStart.TotalMilliseconds > MaxTimerDueTime) UntilStart = TimeSpan.FromMilliseconds(MaxTimerDueTime);

                                    if (VoidTimer == null) VoidTimer = new System.Threading.Timer(LicenseVoid);
                                    // A period of 0 makes the timer fire once. LicenseVoid
                                    // reschedules it as needed.
                                    VoidTimer.Change((long)UntilStart.TotalMilliseconds, 0);
                                }

                                ListOfUsedDevices = licdev;
                            }
                            return;
                        }
                        catch (Exception ex)
                        {
                            ServiceLog.Error("Failed to read license file");
                            ServiceLog.Error(ex);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes every .lcs file in LicDirPath and ignores files that cannot be deleted. When the
        /// folder does not exist, nothing happens.
        /// </summary>
        private void DeleteLicenseFiles()
        {
            if (Directory.Exists(LicDirPath))
            {
                string[] fileNames = Directory.GetFiles(LicDirPath, "*.lcs", SearchOption.TopDirectoryOnly);
                if (fileNames.Length != 0)
                {
                    foreach (string filename in fileNames)
                    {
                        try
                        {
                            if (File.Exists(filename))
                            {
                                File.Delete(filename);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Timer callback. It rechecks the time instead of trusting the schedule, because Load
        /// fires it early and long delays are clamped.
        /// </summary>
        private void LicenseVoid(object state)
        {
            // Once expired, the timer is disposed and the files are removed. Load then finds no
            // file and resets to an empty license with a full free pool, and CheckLicense moves
            // every device onto the free pool or leaves it unlicensed.
            if (VoidTime.ToUniversalTime().Ticks < DateTime.Now.ToUniversalTime().Ticks)
            {
                ((System.Threading.Timer)state).Dispose();
                VoidTimer = null;
                DeleteLicenseFiles();
                Load();
                CheckLicense();
                return;
            }
            // Not yet expired: waits until two minutes past the expiry. For example, a tick ten
            // minutes early reschedules 12 minutes ahead, so the next tick normally takes the
            // expired branch.
            TimeSpan UntilStart =( VoidTime.ToUniversalTime() - DateTime.Now.AddMinutes(-2).ToUniversalTime());
            UntilStart = UntilStart.TotalMilliseconds < 0 ? new TimeSpan(0, 0, 0, 1) : UntilStart;
            if (UntilStart.TotalMilliseconds > MaxTimerDueTime) UntilStart = TimeSpan.FromMilliseconds(MaxTimerDueTime);

            if (VoidTimer != null)
                VoidTimer.Change((long)UntilStart.TotalMilliseconds, 0);
        }

        /// <summary>
        /// Finds the first ListVersionInfo entry starting with the marker and parses the rest with
        /// the "u" pattern (yyyy-MM-dd HH:mm:ssZ). A missing list, a missing entry or a parse
        /// failure all give DateTime.MaxValue, which Load treats as "no expiry". A null license
        /// gives default(DateTime).
        /// </summary>
        private DateTime GetTimeFromLic(QUADETOR.Remoting.Structures.LicStruct licdev)
        {
            
            if (licdev == null) return new DateTime();
            if (licdev.ListVersionInfo == null) return DateTime.MaxValue;
            string DateRAW = string.Empty;

            foreach (string tmp in licdev.ListVersionInfo)
            {
                if (tmp.StartsWith("#$VOIDTIME$#"))
                {
                    DateRAW = tmp;
                    break;
                }
            }

            if (DateRAW == string.Empty) return DateTime.MaxValue;
            
            DateRAW = DateRAW.Replace("#$VOIDTIME$#", "");
            DateTime Date;

            try
            {
                Date = DateTime.ParseExact(DateRAW, "u", null);
            
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
                Date = DateTime.MaxValue;
            }
            return Date;
        }

        /// <summary>
        /// Re-evaluates every device against the current license state. Returning all licenses
        /// first puts file counts and free slots back while AvDevLicD still says where each came
        /// from. Only then is the dictionary cleared and the pool refilled.
        /// </summary>
        public void CheckLicense()
        {
                Dictionary<int, DeviceManager> tmpdict = new Dictionary<int, DeviceManager>();
                tmpdict = main.DevList.GetDict();
                foreach (KeyValuePair<int, DeviceManager> kvp in tmpdict)
                {
                    ReturnLicensed(kvp.Value);
                }
                    lock (list_lock)
                    {
                         AvDevLicD.Clear();
                    }
                    FreeDevicesCount = TotalFreeDevs;

                    // Devices without an identification are skipped and stay unlicensed.
                    foreach (KeyValuePair<int, DeviceManager> kvp in tmpdict)
                    {
                        if (kvp.Value.ident != null)
                        {
                            isLicensed(kvp.Value);
                        }
                    }    
        }

        /// <summary>
        /// Deep copy by an XML round trip, so later in-place changes to count arrays in one copy do
        /// not reach the other.
        /// </summary>
        public QUADETOR.Remoting.Structures.LicStruct Clone(QUADETOR.Remoting.Structures.LicStruct obj)
        {
            QUADETOR.Remoting.Structures.LicStruct clone = null;

            using (MemoryStream mStrm = new MemoryStream())
            {
                XmlSerializer xmlS = new XmlSerializer(typeof(QUADETOR.Remoting.Structures.LicStruct));

                xmlS.Serialize(mStrm, obj);
                mStrm.Position = 0;
                clone = xmlS.Deserialize(mStrm) as QUADETOR.Remoting.Structures.LicStruct;
            }
            return clone;
        }

        public int GetTotalFreeLic()
        {
            return TotalFreeDevs;
        }

        public int GetRemainingFreeLic()
        {
            return FreeDevicesCount;
        }

        /// <summary>
        /// Returns two values: [0] is the sum of the count element over license-file entries
        /// shorter than four elements, taken from the untouched copy, and [1] is the free pool
        /// size. For entries {a,b,3} and {c,d,2} with a pool of 2, the result is {5,2}.
        /// </summary>
        public uint[] GetTotalLic()
        {

           uint[] total = { 0 ,0};
            lock (list_lock)
            {
                if (LicensedDevicesList != null)
                {
                    if (LicensedDevicesList.LicensedDevices != null)
                    {
                        foreach (uint[] dev in LicensedDevicesList.LicensedDevices)
                        {
                            if(dev.Length<4)
                                total[0] += dev[2];
                        }
                    }
                }
            }
                total[1] =  (uint)TotalFreeDevs ;
            return total;
        }

        /// <summary>
        /// Counts devices by their Licensed field: [0] for 0 with an identification present, [1]
        /// for 1 and [2] for 2. IDs of 0 or below are skipped. An exception is logged and the
        /// counts gathered so far are returned.
        /// </summary>
        public uint[] GetUsedLic()
        {
            uint[] total = { 0 ,0,0};
            try
            {
                            QUADETOR.Remoting.Structures.AvailableDevice tmpDev = null;
                            List<int> ids = main.DevList.GetAllDevIDs();
                            if (ids == null) 
                                return total;
                            lock (list_lock)
                            {
                                foreach (int id in ids)
                            {
                                tmpDev = null;
                                if (id > 0)
                                    tmpDev = main.DevList.GetSelectedDevice(id);
                                if (tmpDev != null)
                                {
                                   if ((tmpDev.Licensed == 0) && (tmpDev.Identify != null))
                                       total[0]++;
                                   else if (tmpDev.Licensed == 1)
                                       total[1]++;
                                   else if (tmpDev.Licensed == 2)
                                       total[2]++;
                                }
                            }
                            }
                        }
            catch (Exception e)
            {
                ServiceLog.Error(e);
            }
            return total;
        }

        public List<string> GetVersions()
        {
            lock (list_lock)
            {
                if (LicensedDevicesList != null)
                {
                    return LicensedDevicesList.ListVersionInfo;
                }
            }
            return null;
        }



        /// <summary>
        /// Decides whether a device may run and consumes one license for it. Any license it already
        /// holds is returned first, so calling this again does not take a second one. It prefers a
        /// matching entry in the license file (type 2) and otherwise falls back to the free pool
        /// (type 1).
        /// </summary>
        public bool isLicensed(DeviceManager devman)
        {
            lock (list_lock)
            {
                ReturnLicensed(devman);
                if (devman == null || devman.ident == null) return false;
                // COM devices never get a license, from either source.
                if (devman.ident.Identifycation.isDeviceType(EDeviceType.COM)) return false;

                uint SystemDevType = GetBaseDevType(devman.ident);
                if (SystemDevType == UInt16.MaxValue)
                    return false;
                // Lookup key: base type, property type, and a zero count slot that the matching
                // ignores.
                uint[] CurrentDevice = { SystemDevType, (uint)devman.ident.Identifycation.propsType, 0 };


                // isInLicenseList comes last on purpose. It decrements a count when it matches, so
                // short-circuiting keeps a count from being consumed when an earlier condition
                // already fails.
                if (ListOfUsedDevices == null
                      || ListOfUsedDevices.MACs == null
                      || ListOfUsedDevices.MACs.Count == 0
                      || ListOfUsedDevices.LicensedDevices == null
                      || ListOfUsedDevices.LicensedDevices.Count == 0
                      || !ContainsEqualMAC(ListOfUsedDevices.MACs)
                      || !isInLicenseList(CurrentDevice))
                {
                    if (ServiceLog.IsDebugEnabled)
                    {
                        if (ListOfUsedDevices.MACs == null) ServiceLog.Debug("$L@1");
                        else if (ListOfUsedDevices.MACs.Count == 0) ServiceLog.Debug("$L@2");

                        else if (ListOfUsedDevices.LicensedDevices == null) ServiceLog.Debug("$L@3");
                        else if (ListOfUsedDevices.LicensedDevices.Count == 0) ServiceLog.Debug("$L@4");
                    }
                    int id = main.DevList.GetDevID(devman.deviceUrl.UrlString);

                    // Free-pool fallback. It is only tried when the device has no nonzero entry in
                    // AvDevLicD. An existing entry leads to a false return without touching the
                    // pool.
                    if (!AvDevLicD.ContainsKey(id) || (AvDevLicD[id] == 0))
                    {
                        if (GetFromFreeDev())
                        {
                            lock (list_lock)
                            {
                                if (AvDevLicD.ContainsKey(id))
                                {
                                    AvDevLicD.Remove(id);
                                }
                                AvDevLicD.Add(id, 1);
                                return true;
                            }
                        }
                        else
                        {
                            ServiceLog.Debug("$L@N");
                            return false;
                        }
                    }
                    else
                    {
                        ServiceLog.Debug("$L@N2");
                    }

                    return false;
                }
                else
                {
                    lock (list_lock)
                    {
                        int id = main.DevList.GetDevID(devman.deviceUrl.UrlString);
                        if (AvDevLicD.ContainsKey(id))
                        {
                            AvDevLicD.Remove(id);
                        }
                        AvDevLicD.Add(id, 2);
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the first license entry that matches the device and still has a count above zero,
        /// and decrements that count in place. A matching entry at zero is logged and the search
        /// moves on to later entries.
        /// </summary>
        private bool isInLicenseList(uint[] device)
        {
            lock (list_lock)
            {
                if (ListOfUsedDevices == null || ListOfUsedDevices.LicensedDevices == null)
                {
                    ServiceLog.Error("$L@11");
                    return false;
                }
                foreach (uint[] dev in ListOfUsedDevices.LicensedDevices)
                {
                    // Entries match on equal base and property type; or when both property types,
                    // masked with 0xFFFFF000, equal 0x1000; or both equal 0x2000; or when both
                    // base types are 0x1118 and the device's property type is 0x50, 0x58 or 0x30.
                    // For example, an entry {5, 0x1003, 2} matches a device {7, 0x1ABC, 0} and
                    // drops to {5, 0x1003, 1}.
                    if ((dev[0] == device[0] && dev[1] == device[1])
                           || (((dev[1] & 0xFFFFF000u) == 0x1000u) && ((device[1] & 0xFFFFF000u) == 0x1000u))
                           || (((dev[1] & 0xFFFFF000u) == 0x2000u) && ((device[1] & 0xFFFFF000u) == 0x2000u))
                           || ((dev[0] == 0x1118u) && (device[0] == 0x1118u) && ((device[1] == 0x50) || (device[1] == 0x58) || (device[1] == 0x30))))
                    {
                        if (dev[2] > 0)
                        {
                            Console.WriteLine("ID: " + dev[0].ToString() + "ID2: " + dev[1].ToString() + "Count: " + dev[2].ToString());
                            dev[2]--;
                            Console.WriteLine("|----|");
                            Console.WriteLine("ID: " + dev[0].ToString() + "ID2: " + dev[1].ToString() + "Count: " + dev[2].ToString());
                            return true;
                        }
                        ServiceLog.Debug("$L@12");
                    }
                }
                ServiceLog.Debug("$L@13");
                return false;
            }
        }

        /// <summary>
        /// Returns the license source recorded for a device ID: 1 for the free pool, 2 for the
        /// file, 0 for none. This overload locks the dictionary instance itself, not list_lock.
        /// </summary>
        public int LicenseType(int id)
        {
            lock (AvDevLicD)
            {
                if (!AvDevLicD.ContainsKey(id))
                    return 0;
                return AvDevLicD[id];
            }
        }

        public int LicenseType(DeviceManager devman)
        {
            int id = main.DevList.GetDevID(devman.deviceUrl.UrlString);
            return LicenseType(id);
        }

        /// <summary>
        /// Messages without a header count as unlicensed.
        /// </summary>
        public int LicenseType(Msg Mes)
        {
            if (Mes.hd != null)
                return LicenseType(Mes.hd.Device);
            return 0;
        }

        /// <summary>
        /// Gives back the license a device holds. A free license goes back to the pool. A file
        /// license goes back to a matching entry's count. It returns false when the device's
        /// Licensed field is 0 or it has no AvDevLicD entry.
        /// </summary>
        public bool ReturnLicensed(DeviceManager devman)
        {
            if (devman == null)
                return false;

            int deviceID = main.DevList.GetDevID(devman.deviceUrl.UrlString);

            if (main.DevList.GetSelectedDevice(deviceID).Licensed == 0)
            {
                return false;
            }

            lock (list_lock)
            {
                int id = main.DevList.GetDevID(devman.deviceUrl.UrlString);
                if (AvDevLicD.ContainsKey(id))
                {
                    int type = AvDevLicD[id];
                    AvDevLicD.Remove(id);
                    // Type 1 returns here. Any other recorded type continues below and gives its
                    // count back to the license list.
                    if (type == 1)
                    {
                        return ReturnToFreeDev();
                    }
                }
                else
                    return false;
            }
            lock (list_lock)
            {
                uint SystemDevType = GetBaseDevType(devman.ident);

                if (SystemDevType == UInt16.MaxValue)
                    return false;

                uint[] CurrentDevice = { SystemDevType, (uint)devman.ident.Identifycation.propsType, 0 };

                if (ListOfUsedDevices == null || ListOfUsedDevices.LicensedDevices == null || ListOfUsedDevices.LicensedDevices.Count == 0)
                    return false;

                if (!ReturnToLicenseList(CurrentDevice))
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Never lets the pool grow past TotalFreeDevs, so extra returns are ignored. It always
        /// reports true.
        /// </summary>
        private bool ReturnToFreeDev()
        {
            lock (list_lock)
            {
                if (FreeDevicesCount < TotalFreeDevs)
                {
                    FreeDevicesCount++;
                }
                return true;
            }
        }

        /// <summary>
        /// Uses the same matching rule as isInLicenseList, so the two must change together. It
        /// increments the first matching entry with no upper bound.
        /// </summary>
        private bool ReturnToLicenseList(uint[] device)
        {
            lock (list_lock)
            {
                foreach (uint[] dev in ListOfUsedDevices.LicensedDevices)
                {
                    if ((dev[0] == device[0] && dev[1] == device[1])
                           || (((dev[1] & 0xFFFFF000u) == 0x1000u) && ((device[1] & 0xFFFFF000u) == 0x1000u))
                           || (((dev[1] & 0xFFFFF000u) == 0x2000u) && ((device[1] & 0xFFFFF000u) == 0x2000u))
                           || ((dev[0] == 0x1118u) && (device[0] == 0x1118u) && ((device[1] == 0x50) || (device[1] == 0x58) || (device[1] == 0x30))))
                    {
                        dev[2]++;
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Takes one free license when any are left and never goes below zero.
        /// </summary>
        private bool GetFromFreeDev()
        {
            lock (list_lock)
            {
                if (FreeDevicesCount > 0)
                {
                    FreeDevicesCount--;
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// True when any MAC from the license equals one of this machine's adapter addresses,
        /// compared byte by byte over the length of the license MAC. No adapters or an empty
        /// license list gives false.
        /// </summary>
        private bool ContainsEqualMAC(List<byte[]> MACs)
        {
            List<byte[]> localMACs = null;
            bool IsEqual = true;
            localMACs = GetMacs();
            
            if (localMACs == null || localMACs.Count == 0 || MACs == null || MACs.Count == 0)
            {
                ServiceLog.Debug("$L@55");
                return false;
            }

            for (int i = 0; i < MACs.Count; i++)
            {
                foreach (byte[] localbyte in localMACs)
                {
                    IsEqual = true;
                    for (int j = 0; j < MACs[i].Length; j++)
                    {
                        if (MACs[i][j] != localbyte[j])
                        {
                            IsEqual = false;
                            break;
                        }
                    }
                    if (IsEqual)
                        return true;
                }

                // List.Contains compares byte arrays by reference, so this only matches the same
                // array instance.
                if (localMACs.Contains(MACs[i]))
                    return true;
            }
            ServiceLog.Debug("$L@55");
            return false;
        }

        /// <summary>
        /// Collects hardware addresses of the adapter types SelectMac accepts. It makes up to three
        /// passes over the same adapter array, but only while the result is empty; a pass that
        /// throws is cleared and retried. When enumeration fails, the list stays empty, so no
        /// license file matches.
        /// </summary>
        public List<byte[]> GetMacs()
        {
            NetworkInterface[] adapters = null;
            try
            {
                adapters = NetworkInterface.GetAllNetworkInterfaces();
            }
            catch (NetworkInformationException e)
            {
                ServiceLog.Fatal(e);
            }
            List<byte[]> retval = new List<byte[]>();
            int retry = 0;

            if (adapters != null)
            {
                for (; retval.Count == 0 && retry < 3; retry++)
                {
                    try
                    {
                        foreach (NetworkInterface ni in adapters)
                        {
                            if (SelectMac(ni))
                            {
                                PhysicalAddress pa = ni.GetPhysicalAddress();
                                byte[] tmpMac = pa.GetAddressBytes();
                                // Skips addresses of one byte or less, such as the empty address
                                // some adapters report.
                                if (tmpMac.Length > 1)
                                    retval.Add(tmpMac);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        retval.Clear();
                        ServiceLog.Error(e);
                    }
                }
            }
            return retval;
        }

        public List<uint[]> GetLicensedDevices()
        {
            lock (list_lock)
            {
                if (LicensedDevicesList != null)
                {
                    return LicensedDevicesList.LicensedDevices;
                }
            }
            return null;
        }

        /// <summary>
        /// Sums file-licensed devices (type 2) per base type into {baseType, propsType, count}.
        /// Devices sharing a base type merge into the first such entry, and its property type stays
        /// that of the first device. A true addnew means an existing entry was merged into.
        /// </summary>
        public List<uint[]> GetUsedDevices()
        {
            List<uint[]> rtrnl = new List<uint[]>();
            Dictionary<int, DeviceManager> tmp = new Dictionary<int, DeviceManager>();
            tmp = main.DevList.GetDict();

            foreach (KeyValuePair<int, DeviceManager> kvp in tmp)
            {
                if (LicenseType(kvp.Key) == 2)
                {
                    if (kvp.Value != null && kvp.Value.ident != null)
                    {
                        uint base_type = GetBaseDevType(kvp.Value.ident);
                        if (base_type != UInt16.MaxValue)
                        {
                            uint[] tmpdev = new uint[3];
                            tmpdev[0] = base_type;
                            tmpdev[1] = (uint)kvp.Value.ident.Identifycation.propsType;
                            tmpdev[2] = 1;

                            bool addnew = false;
                            foreach (uint[] lst in rtrnl)
                            {
                                if (lst[0] == tmpdev[0])
                                {
                                    addnew = true;
                                    lst[2] += tmpdev[2];
                                }
                            }
                            if (addnew == false) rtrnl.Add(tmpdev);
                        }
                    }
                }
            }
            return rtrnl;
        }



        /// <summary>
        /// Returns the working list with its current remaining counts.
        /// </summary>
        public List<uint[]> DebugGetRemainingLic()
        {
            return ListOfUsedDevices.LicensedDevices;
        }

        public string DebugGetLicDict()
        {
            string Data = Environment.NewLine;
            Data += "---LicDict---";
            foreach (KeyValuePair<int, int> kvp in AvDevLicD)
            {
                Data += Environment.NewLine;
                Data += "ID: " + kvp.Key.ToString();
                Data += "Type: " + kvp.Value.ToString();
            }
            return Data;
        }

        /// <summary>
        /// Maps a device identification to the base type used as the first element of license
        /// entries. The checks run in order and the first hit wins, so several kinds share one
        /// base. Unlisted kinds fall back to the identification's own deviceType, and a null ident
        /// gives UInt32.MaxValue.
        /// </summary>
        public uint GetBaseDevType(SmpIdentify ident)
        {
            if (ident != null)
            {
                const ushort SHM_base = 0x0000;
                const ushort SHPRO_base = 0x0900;
                const ushort FPA_base = 0x0001;
                const ushort FPM_base = 0x0001;
                const ushort FPM_withSTR_base = 0x1000;
                const ushort SPA_base = 0x4000;
                const ushort SPA_heatbased_base = 0x8000;
                const ushort SPA_withSTR_base = 0x9000;
                const ushort SHM_sq_base = 0x0081;
                const ushort RD_base = 0x1118;

                if (ident.Identifycation.isDeviceType(EDeviceType.HF_ANALYSER))
                    return FPM_base;
                if (ident.Identifycation.isDeviceType(EDeviceType.VHF_ANALYSER))
                    return FPM_base;
                if (ident.Identifycation.isDeviceType(EDeviceType.UHF_ANALYSER))
                    return FPM_base;
                if (ident.Identifycation.isDeviceType(EDeviceType.SHM) || ident.Identifycation.isDeviceType(EDeviceType.SHM_VEHICLE))
                    return SHM_base;
                if (ident.Identifycation.isDeviceType(EDeviceType.SPECTRUM_ANALYSER))
                    return FPA_base;
                if (ident.Identifycation.isDeviceType(EDeviceType.FREE_SPECTRUM_ANALYSER))
                    return SPA_withSTR_base;
                if (ident.Identifycation.isDeviceType(EDeviceType.SPECTRUM_ANALYSER_ST_HEAT_BASED))
                    return SPA_heatbased_base;
                if (ident.Identifycation.isDeviceType(EDeviceType.FPM_UNLICENSED))
                    return FPM_withSTR_base;
                if (ident.Identifycation.isDeviceType(EDeviceType.SHM_PROTOTYPE))
                    return SHPRO_base;
                if (ident.Identifycation.isDeviceType(EDeviceType.FPA_ST))
                    return SPA_base;
                if (ident.Identifycation.isDeviceType(EDeviceType.FPA))
                    return SPA_base;
                if (ident.Identifycation.isDeviceType(EDeviceType.SHM_SQ))
                    return SHM_sq_base;
                if (ident.Identifycation.isDeviceType(EDeviceType.RD, EDeviceType.RD_PROTOTYPE))
                    return RD_base;
                if (ident.Identifycation.isDeviceType(EDeviceType.HDF))
                    return RD_base;
                if (ident.Identifycation.isDeviceType(EDeviceType.HD_FINDER))
                    return RD_base;

                return ident.Identifycation.deviceType;
            }
            return UInt32.MaxValue;
        }




        /// <summary>
        /// Only the listed physical, dial-up and wireless interface types supply license MACs.
        /// Others, such as loopback or tunnel interfaces, are ignored.
        /// </summary>
        private bool SelectMac(NetworkInterface ni)
        {
            if (ni.NetworkInterfaceType == NetworkInterfaceType.AsymmetricDsl
                || ni.NetworkInterfaceType == NetworkInterfaceType.BasicIsdn
                || ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet
                || ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet3Megabit
                || ni.NetworkInterfaceType == NetworkInterfaceType.FastEthernetFx
                || ni.NetworkInterfaceType == NetworkInterfaceType.FastEthernetT
                || ni.NetworkInterfaceType == NetworkInterfaceType.GenericModem
                || ni.NetworkInterfaceType == NetworkInterfaceType.GigabitEthernet
                || ni.NetworkInterfaceType == NetworkInterfaceType.Isdn
                || ni.NetworkInterfaceType == NetworkInterfaceType.PrimaryIsdn
                || ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211
                )
                return true;

            return false;
        }

        /// <summary>
        /// Generic version of Clone that works on any XML-serializable object. A null input gives
        /// null, and a type XmlSerializer cannot handle makes it throw.
        /// </summary>
        public static object DeepClone(object Original)
        {
            object retValue = null;
            if (Original == null)
                return retValue;
            using (MemoryStream mStrm = new MemoryStream())
            {
                XmlSerializer xmlS = new XmlSerializer(Original.GetType());
                xmlS.Serialize(mStrm, Original);
                mStrm.Position = 0;
                retValue = xmlS.Deserialize(mStrm);
            }
            return retValue;
        }
    }

}
