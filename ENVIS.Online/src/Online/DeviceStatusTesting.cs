/*
 * Keeps one DeviceStatus per device, keyed by the device's URL string, saves the whole set as a
 * MsgBody XML file in the configs folder, and runs a background thread that checks devices when
 * they are due. Load must run first: it fills the dictionary from the file and starts the loop
 * once. SetSetting, EnableDisable, Remove and AsignOpsToNewDevice write their changes back at once
 * through Save. The loop changes LastTime, LastResult and FailCount in place and does not save.
 * Device IDs from requests are always turned into URLs through main.DevList, so an ID the device
 * list no longer knows finds nothing.
 */
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Serialization;

namespace ENVIS.Online
{
    /// <summary>
    /// The device check (ServiceMainThread.DevStatusTesting; DEVMAINTENANCE_* requests), written from
    /// its callers: per device a DeviceStatus that, while enabled, connects to and identifies the
    /// device every Period minutes and records whether it answered; the state mail lists the result.
    /// Kept in DevStatus.xml.
    /// </summary>
    public class DeviceStatusTesting
    {
        private ServiceMainThread main;
        /// <summary>
        /// Keyed by DevUrl.UrlString. Every read or write of the dictionary itself goes through
        /// Lock, but the loop changes the DeviceStatus objects it holds outside Lock.
        /// </summary>
        private Dictionary<string, DeviceStatus> Dict = new Dictionary<string, DeviceStatus>();
        private object Lock = new object();
        private const string FILENAME = "DevStatus.xml";
        private Thread loop;

        public static readonly ILog ServiceLog = LogManager.GetLogger(typeof(DeviceStatusTesting));

        public DeviceStatusTesting(ServiceMainThread mainT)
        {
            main = mainT;
        }

        public void Load()
        {
            try
            {
                // ConfigsFolderName is used as a prefix with no separator added, so it must
                // already end in one.
                string fn = main.ConfigsFolderName + FILENAME;
                if (File.Exists(fn))
                {
                    XmlSerializer xml = new XmlSerializer(typeof(MsgBody));
                    MsgBody body;
                    using (StreamReader reader = new StreamReader(fn, Encoding.Unicode))
                        body = (MsgBody)xml.Deserialize(reader);
                    // A body without ListDeviceStatus leaves the dictionary unchanged. A parse
                    // error is logged below, and the loop still starts.
                    LoadFromStructure(body?.ListDeviceStatus);
                }
            }
            catch (Exception e)
            {
                ServiceLog.Error("Wrong format of " + FILENAME, e);
            }
            // The guard means a repeated Load only merges entries and never starts a second
            // checking thread.
            if (loop == null)
            {
                loop = new Thread(Loop) { IsBackground = true, Name = "DevStatusTesting" };
                loop.Start();
            }
        }

        public void Save()
        {
            // Lock is held for the whole write, so the file matches one state of the dictionary;
            // every entry is written and the old file is overwritten.
            lock (Lock)
            {
                try
                {
                    XmlSerializer xml = new XmlSerializer(typeof(MsgBody));
                    main.CheckAndCreateFolder(main.ConfigsFolderName);
                    using (StreamWriter writer = new StreamWriter(main.ConfigsFolderName + FILENAME, false, Encoding.Unicode))
                        xml.Serialize(writer, new MsgBody { ListDeviceStatus = Dict.Values.ToList() });
                }
                catch (Exception e)
                {
                    ServiceLog.Error("Error while saving device checks", e);
                }
            }
        }

        public void LoadFromStructure(List<DeviceStatus> list)
        {
            if (list == null)
                return;
            // Null entries, entries without a URL and URLs already present are skipped, so
            // existing settings win over the list. Nothing is saved here, so entries added by a
            // restore reach the file on the next Save.
            lock (Lock)
                foreach (DeviceStatus s in list)
                    if (s != null && s.DevUrl != null && !Dict.ContainsKey(s.DevUrl.UrlString))
                        Dict.Add(s.DevUrl.UrlString, s);
        }

        public List<DeviceStatus> GetToBackup()
        {
            lock (Lock)
                return Dict.Values.ToList();
        }

        private DeviceStatus Get(int DevID)
        {
            // An unknown device ID gives null, which Exists, isEnabled and the mail helpers read
            // as no check configured.
            string url = main.DevList.GetDeviceUrl(DevID)?.UrlString;
            if (url == null)
                return null;
            lock (Lock)
                return Dict.TryGetValue(url, out DeviceStatus s) ? s : null;
        }

        public DeviceStatus GetSetting(Msg Mes)
        {
            return Get(Mes.hd.Device);
        }

        /// <summary>Stores the check the request carries for its device; a request without one removes it.</summary>
        public void SetSetting(Msg Mes)
        {
            // The stored status takes its URL from the device list, replacing any URL the request
            // carried, so the key and DevUrl always agree.
            DeviceUrl url = main.DevList.GetDeviceUrl(Mes.hd.Device);
            if (url == null)
                return;
            lock (Lock)
            {
                if (Mes.bd == null || Mes.bd.DeviceStatus == null)
                    Dict.Remove(url.UrlString);
                else
                {
                    DeviceStatus s = Mes.bd.DeviceStatus;
                    s.DevUrl = url;
                    Dict[url.UrlString] = s;
                }
            }
            Save();
        }

        public bool Exists(int DevID)
        {
            return Get(DevID) != null;
        }

        public bool isEnabled(int DevID)
        {
            DeviceStatus s = Get(DevID);
            return s != null && s.Enabled;
        }

        public void EnableDisable(long DevID)
        {
            DeviceStatus s = Get((int)DevID);
            if (s != null)
            {
                // This toggles the value rather than setting it. It is changed outside Lock, and
                // then the whole set is saved.
                s.Enabled = !s.Enabled;
                Save();
            }
        }

        public void EnableDisable(int DevID, bool enable)
        {
            DeviceStatus s = Get(DevID);
            if (s != null)
            {
                s.Enabled = enable;
                Save();
            }
        }

        public void Remove(int DevID)
        {
            string url = main.DevList.GetDeviceUrl(DevID)?.UrlString;
            if (url == null)
                return;
            lock (Lock)
                Dict.Remove(url);
            Save();
        }

        public void AsignOpsToNewDevice(DeviceUrl Old, DeviceUrl New)
        {
            lock (Lock)
            {
                // Nothing happens when the old URL has no check. An entry already stored under the
                // new URL is overwritten.
                if (Old == null || New == null || !Dict.TryGetValue(Old.UrlString, out DeviceStatus s))
                    return;
                Dict.Remove(Old.UrlString);
                s.DevUrl = New;
                Dict[New.UrlString] = s;
            }
            Save();
        }

        public string GetDeviceStatusHTMLStringForMail(int DevID)
        {
            DeviceStatus s = Get(DevID);
            if (s == null)
                return "";
            // Writes one single-row table per device: the URL, the last check time or '-' if it
            // was never checked, and 'OK' or 'Error (n)' with n consecutive failures, e.g. 'Error
            // (3)'.
            return string.Format("<table><tr><td>{0}</td><td>{1}</td><td>{2}</td></tr></table>",
                s.DevUrl.UrlString, s.LastTime == DateTime.MinValue ? "-" : s.LastTime.ToString(), s.LastResult ? "OK" : "Error (" + s.FailCount + ")");
        }

        public string GetDevicesStatusHTMLStringForMail()
        {
            string r = "";
            // Devices without a check add an empty string, so the result may be empty.
            foreach (int id in main.DevList.GetAllDevIDs())
                r += GetDeviceStatusHTMLStringForMail(id);
            return r;
        }

        private void Loop()
        {
            while (!main.Closing)
            {
                List<DeviceStatus> due;
                lock (Lock)
                    due = Dict.Values.Where(s => s.Enabled && (DateTime.Now - s.LastTime).TotalMinutes >= Math.Max(1, s.Period)).ToList();
                // Checks run on this snapshot outside Lock, so a slow connection does not block
                // setting changes or Save.
                foreach (DeviceStatus s in due)
                    Check(s);
                Thread.Sleep(5 * ServiceMainThread.seconds);
            }
        }

        private void Check(DeviceStatus s)
        {
            // The device manager is found from the stored URL. Without one, the status keeps its
            // old LastTime and is retried on the next pass.
            int id = main.DevList.GetDevID(s.DevUrl.UrlString);
            DeviceManager dm = main.DevList.GetDevMgr(id);
            if (dm == null)
                return;
            bool ok = false;
            try
            {
                // Taking the device's channel lock keeps this connect and identify from
                // interleaving with other traffic on the same communication channel.
                lock (main.GetCmChannelLockProperty(dm.deviceUrl))
                    ok = dm.Connect(false, false) && dm.IdentifyDevice(false, false) != null;
            }
            catch (Exception ex)
            {
                // An exception leaves ok false, so it counts as a failed check.
                ServiceLog.Debug(ex);
            }
            s.LastTime = DateTime.Now;
            s.LastResult = ok;
            // FailCount counts consecutive failures and goes back to zero on the first success.
            s.FailCount = ok ? 0 : s.FailCount + 1;
            ServiceLog.Info(string.Format("Device check {0}: {1}", s.DevUrl.UrlString, ok ? "OK" : "failed"));
        }
    }
}
