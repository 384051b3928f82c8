/*
 * Keeps an in-memory history of measured-value snapshots for each device, and a saved alarm
 * configuration for each device. GetData returns a cached snapshot while it is younger than the
 * caller's age limit. Otherwise it locks the device's channel object, connects if needed, reads
 * through SmpActDataC and appends the "Act" values as a timestamped ActualDataStructure. Each
 * device's history is a LimitedListActualDataStructure; on every append it sorts by time, thins
 * the 60–120 minute band and drops entries older than its limit. AlarmsList maps device URL
 * strings to AlarmsStruct objects and writes them, with the shared AlarmsSetting, to Alarms.xml in
 * the config folder as a serialized MsgBody.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.Communication;
using QUADETOR.Remoting;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using static QUADETOR.Structures.UniversalConfigs;

namespace ENVIS.Online
{
    /// <summary>
    /// Caches measured values per numeric device ID. Data and last are guarded by the static
    /// ZamekData lock, which every ActualData instance shares.
    /// </summary>
    public class ActualData
    {
        private ServiceMainThread Main;
        /// <summary>
        /// Snapshot history per device ID. Entries are created on the first request, so a key may
        /// exist with an empty list.
        /// </summary>
        private Dictionary<int, LimitedListActualDataStructure<ActualDataStructure>> Data = new Dictionary<int, LimitedListActualDataStructure<ActualDataStructure>>();

        public ActualData(ServiceMainThread main)
        {
            Main = main;
        }

        public static readonly ILog ServiceLog = LogManager.GetLogger(typeof(ActualData));
        private static object ZamekData = new object();
        /// <summary>
        /// Time and outcome of recorded fetch attempts per device, written by SetLast. isDataOld
        /// uses a failed entry here to hold back new attempts.
        /// </summary>
        private Dictionary<int, Res> last = new Dictionary<int, Res>();




        /// <summary>
        /// Checked before a fetch starts and cleared after each attempt. While it is true, GetData
        /// returns null without contacting the device.
        /// </summary>
        private bool downloading;

        private BackgroundWorker bw = new BackgroundWorker();

        /// <summary>
        /// Returns the newest "Act" values for a device and fetches only when the cache is stale;
        /// dataage is the maximum accepted age in milliseconds. Returns null for an unknown device,
        /// after a recent failure, while downloading is set, or when the fetch fails.
        /// </summary>
        public List<InfoDataMB> GetData(int DeviceID, long dataage)
        {
            if (Main != null)
            {
                // Unknown device IDs are rejected before any cache entry is created.
                DeviceManager devmgr = Main.DevList.GetDevMgr(DeviceID);
                if (devmgr == null)
                {
                    return null;
                }
                int old;
                lock (ZamekData)
                {
                    // Makes sure a list exists so that isDataOld and G_Last can index it.
                    if (!Data.ContainsKey(DeviceID))
                    {
                        Data.Add(DeviceID, new LimitedListActualDataStructure<ActualDataStructure>());
                    }
                    if (Data[DeviceID] == null)
                    {
                        Data[DeviceID] = new LimitedListActualDataStructure<ActualDataStructure>();
                    }
                    // 1 means stale or missing, 0 means fresh and -1 means a failure still inside
                    // the age window. For example, dataage 5000 with a failure 2 s ago gives -1,
                    // so the device is not polled again yet.
                    old = isDataOld(DeviceID, dataage);
                    if (old == 0)
                    {
                        // A fresh snapshot from a failed fetch carries null data, which is
                        // returned as is. If G_Last is null, the code falls through to a fetch.
                        ActualDataStructure item = Data[DeviceID].G_Last;
                        if (item != null)
                        {
                            return item.ActualData;
                        }
                    }
                    else if (old < 0)
                    {
                        return null;
                    }
                }
                // The device read runs outside ZamekData, so cache lookups for other devices are
                // not blocked during communication.
                try
                {
                    if (!downloading)
                    {
                        // Lock object obtained per device URL. Holding it serialises this read
                        // with any other code that locks the same object.
                        Object ob = Main.GetCmChannelLockProperty(devmgr.deviceUrl);
                        lock (ob)
                        {
                            try
                            {
                                // A disconnected device gets one connection attempt; if it is
                                // still disconnected, the attempt is recorded as failed.
                                if (devmgr.ConnectedState == DeviceManager.EConnectionState.Disconect)
                                {
                                    devmgr.Connect(false, false);
                                }
                                if (devmgr.ConnectedState != DeviceManager.EConnectionState.Disconect)
                                {
                                    SmpActDataC cfg = null;
                                    cfg = new SmpActDataC(devmgr);
                                    // Turns off the Wave part of the update before UpdateData
                                    // runs.
                                    cfg.cUpd.Wave = false;
                                    cfg.UpdateData();
                                    // FunkcniKomunikace picks between two paths: one stores the
                                    // extracted values, the other stores a snapshot with null
                                    // data.
                                    if (cfg.FunkcniKomunikace)
                                    {
                                        lock (ZamekData)
                                        {
                                            if (Data != null)
                                            {
                                                if (!Data.ContainsKey(DeviceID))
                                                {
                                                    Data.Add(DeviceID, new LimitedListActualDataStructure<ActualDataStructure>());
                                                }
                                                // Sets cfg's configuration and identification
                                                // members to null; only cfg.UNI is read afterwards.
                                                ClearConfigsAndIdentifyFromData(ref cfg);
                                                List<InfoDataMB> data = new List<InfoDataMB>();
                                                // Only the first InfoConfig named "Act" is copied.
                                                // If there is none, the stored list is empty rather
                                                // than null.
                                                if (cfg.UNI != null && cfg.UNI.lInfoConfig != null)
                                                {
                                                    foreach (InfoConfig conf in cfg.UNI.lInfoConfig)
                                                    {
                                                        if (conf.name == "Act")
                                                        {
                                                            foreach (InfoData info in conf.lDataInfo)
                                                            {
                                                                data.Add(new InfoDataMB(info));
                                                            }
                                                            break;
                                                        }
                                                    }
                                                }
                                                // The snapshot is stamped with the local arrival
                                                // time, which isDataOld and the list's pruning
                                                // compare against DateTime.Now.
                                                Data[DeviceID].G_Add(new ActualDataStructure(DateTime.Now, data));
                                                downloading = false;

                                                // Returns while still inside both locks; the lock
                                                // statements release them on exit.
                                                return data;
                                            }
                                        }
                                        SetLast(DeviceID, true);
                                    }
                                    else
                                    {
                                        // A failed read both records a failed attempt and appends
                                        // a null-data snapshot, so the history gets an entry for
                                        // that moment.
                                        lock (ZamekData)
                                        {
                                            SetLast(DeviceID, false);
                                            if (!Data.ContainsKey(DeviceID))
                                            {
                                                Data.Add(DeviceID, new LimitedListActualDataStructure<ActualDataStructure>());
                                            }
                                            Data[DeviceID].G_Add(new ActualDataStructure(DateTime.Now, null));
                                        }
                                    }
                                }
                                else
                                {
                                    SetLast(DeviceID, false);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors are logged and the method falls through to return null.
                                ServiceLog.Error(ex);
                            }
                            downloading = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ServiceLog.Error(ex);
                    downloading = false;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the configuration and identification members of the given object to null; a null
        /// argument is left alone.
        /// </summary>
        public void ClearConfigsAndIdentifyFromData(ref SmpActDataC actDataC)
        {
            if (actDataC != null)
            {
                actDataC.arcConfig = null;
                actDataC.config = null;
                actDataC.configNRC = null;
                actDataC.configSMC = null;
                actDataC.configSMCoutput = null;
                actDataC.ident = null;
            }
        }

        /// <summary>Records the time and result of a fetch attempt for one device.</summary>
        private void SetLast(int DeviceID, bool result)
        {
            // The caller may already hold ZamekData, as in GetData's failure branch; C# monitors
            // are re-entrant on the same thread.
            lock (ZamekData)
            {
                if (!last.ContainsKey(DeviceID))
                {
                    last.Add(DeviceID, new Res(DateTime.Now, result));
                }
                else
                {
                    last[DeviceID].last = DateTime.Now;
                    last[DeviceID].result = result;
                }
            }
        }

        /// <summary>
        /// Result of the last recorded fetch attempt for one device: when it happened and whether
        /// it succeeded.
        /// </summary>
        public class Res
        {
            public DateTime last { get; set; }
            public bool result { get; set; }
            public Res(DateTime time, bool res)
            {
                this.last = time;
                this.result = res;
            }

        }

        /// <summary>
        /// Decides whether GetData serves the cache (0), fetches (1) or gives up (-1). It must be
        /// called while holding ZamekData, and any exception counts as stale.
        /// </summary>
        private int isDataOld(int DeviceID, long DataAge)
        {
            try
            {
                if (last.ContainsKey(DeviceID) && !last[DeviceID].result)
                {
                    // A failure blocks only while it is younger than DataAge. Passing
                    // long.MaxValue turns the block off and also makes any existing snapshot count
                    // as fresh below.
                    if (DateTime.Now.Subtract(last[DeviceID].last).TotalMilliseconds < DataAge && DataAge != long.MaxValue)
                    {
                        return -1;
                    }
                }
                if (!Data.ContainsKey(DeviceID))
                {
                    return 1;
                }
                if (Data[DeviceID] == null)
                {
                    return 1;
                }
                ActualDataStructure actualDataStructure = Data[DeviceID].G_Last;
                if (actualDataStructure == null)
                {
                    return 1;
                }
                // For example, DataAge 1000 with a snapshot 1500 ms old returns 1.
                if (DateTime.Now.Subtract(actualDataStructure.LastUpdateTime).TotalMilliseconds > DataAge)
                {
                    return 1;
                }
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Returns float.NegativeInfinity when the device has no entry or no snapshot. Exceptions
        /// are logged and also give NegativeInfinity.
        /// </summary>
        public float GetValue(int DevID, AlarmsTypes.AlarmTypes datatype, ref bool Digital)
        {
            float ret = float.NegativeInfinity;
            SmpActDataC data = null;
            try
            {
                lock (ZamekData)
                {
                    if (!Data.ContainsKey(DevID))
                    {
                        return float.NegativeInfinity;
                    }
                    if (Data[DevID].G_Last == null)
                    {
                        return float.NegativeInfinity;
                    }
                }
                if (data == null)
                {
                    return float.NegativeInfinity;
                }
                // Alarm types 201–299 address digital pins: type 201 maps to pin 0, and type 204
                // to pin 3 with mask 8. Other types throw NotImplementedException, which the catch
                // below logs.
                if (((int)datatype > 200) && ((int)datatype < 300))
                {
                    Digital = true;
                    int pin = (int)datatype - 201;
                    ushort pom = (ushort)(1 << pin);
                    if (((data.inputOutput & pom) == 1))
                    {
                        ret = 1;
                    }
                    else
                    {
                        ret = 0;
                    }
                }
                else
                {
                    throw new NotImplementedException();
                }
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
            return ret;
        }

        /// <summary>
        /// Returns the device's snapshots from the last range minutes, newest first, plus at most
        /// one older entry. Returns null when the device has never been requested. The list is new,
        /// but the snapshot objects are shared.
        /// </summary>
        public List<ActualDataStructure> ActDataList(int id, int range)
        {
            lock (ZamekData)
            {
                if (Data.ContainsKey(id))
                {
                    return Data[id].G_TimeLimitedList(range);
                }
                return null;
            }
        }

        /// <summary>
        /// Drops every device's history. last is kept, so a recent failure still blocks fetching.
        /// </summary>
        public void ClearAll()
        {
            lock (ZamekData)
            {
                Data.Clear();
            }
        }

        /// <summary>
        /// Writes up to the last 1440 minutes (24 hours) of device p's snapshots to a timestamped
        /// Unicode XML file and returns its path. Returns "Data null" when the device has no entry,
        /// and the exception message on failure, so the caller gets text in every case.
        /// </summary>
        internal string ToFile(int p)
        {
            try
            {
                List<ActualDataStructure> lst = ActDataList(p, 1440);
                if (lst == null)
                {
                    return "Data null";
                }
                // The file name has second resolution, so a second export within the same second
                // overwrites the first file.
                string path = String.Format("{0}ActualDataExport_{1}.xml", Main.ConfigsFolderName, DateTime.Now.ToString("dd_MM_yy_HH_mm_ss"));
                Main.CheckAndCreateFolder(Main.ConfigsFolderName);
                using (StreamWriter sw = new StreamWriter(path, false, Encoding.Unicode))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(List<ActualDataStructure>));
                    ser.Serialize(sw, lst);
                    sw.Flush();
                }
                return path;

            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }

    /// <summary>
    /// One timestamped snapshot of a device's values; ActualData is null for a failed fetch.
    /// Ordering compares LastUpdateTime only.
    /// </summary>
    public class ActualDataStructure : IComparable
    {

        public DateTime LastUpdateTime { get; set; }
        public List<InfoDataMB> ActualData { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to handle this type in ToFile.
        /// </summary>
        public ActualDataStructure()
        { }

        public ActualDataStructure(DateTime time, List<InfoDataMB> data)
        {
            this.LastUpdateTime = time;
            this.ActualData = data;
        }
  
        /// <summary>
        /// Equal timestamps compare as 0, so List.Sort may put such snapshots in either order. Any
        /// other type, including null, throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is ActualDataStructure && obj is ActualDataStructure)
                return this.LastUpdateTime.CompareTo((obj as ActualDataStructure).LastUpdateTime);
		    throw new ArgumentException("Object is not an ActualDataStructure");
        }

 

    }

    /// <summary>
    /// Time-ordered snapshot history bounded by age rather than count. _Limit is in minutes, so the
    /// default 1500 keeps 25 hours.
    /// </summary>
    public class LimitedListActualDataStructure<T> : List<T> where T : ActualDataStructure
    {
        private int _Limit = 1500;

        public int G_Limit
        {
            get
            {
                return _Limit;
            }
            set
            {
                _Limit = value;
            }
        }

        public LimitedListActualDataStructure() { }

        public LimitedListActualDataStructure(int Limit)
        {
            _Limit = Limit;
        }

		/// <summary>
		/// Sorts the whole list on each read so that the last element is the newest; returns null
		/// for an empty list.
		/// </summary>
		public ActualDataStructure G_Last
		{
			get
			{
				if (this.Count > 0)
				{
					this.Sort();
					return this[this.Count - 1] as ActualDataStructure;
				}
				return null;
			}
		}

		/// <summary>
		/// Newest timestamp, or DateTime.MinValue when the list is empty.
		/// </summary>
		public DateTime G_MaxTime
		{
			get
			{
				if (this.Count > 0)
				{
					this.Sort();
					return this[this.Count - 1].LastUpdateTime;
				}
				return DateTime.MinValue;
			}
		}

		/// <summary>
		/// Oldest timestamp, or DateTime.MaxValue when the list is empty.
		/// </summary>
		public DateTime G_MinTime
		{
			get
			{
				if (this.Count > 0)
				{
					this.Sort();
					return this[0].LastUpdateTime;
				}
				return DateTime.MaxValue;
			}
		}

		/// <summary>
		/// Walks backward from the end and relies on the ascending order that G_Add keeps by
		/// sorting before each append. Collects entries newer than now minus minutes, newest first,
		/// then adds the first entry at or before that cutoff unless it sits at index 0.
		/// </summary>
		public List<ActualDataStructure> G_TimeLimitedList(int minutes)
		{
            List<ActualDataStructure> output = new List<ActualDataStructure>();
			if (this != null && this.Count > 0)
			{
				// For example, minutes 60 at 12:00 gives a cutoff of 11:00; an entry stamped
				// exactly 11:00 is not inside the window.
				DateTime DtMin = DateTime.Now.AddMinutes(-(double)minutes);
				int i = Count - 1;
				while (this[i].LastUpdateTime > DtMin)
				{
					output.Add(this[i] as ActualDataStructure);
					i--;
					if (i < 0)
					{
						break;
					}
				}
				if (i > 0)
				{
					output.Add(this[i] as ActualDataStructure);
				}
			}

			return output;
		}

		public DateTime LastFiltering { get; set; }

		/// <summary>
		/// Sorts, thins and ages out the existing entries, then appends item without sorting it in.
		/// Items carrying the current time therefore land last.
		/// </summary>
		public void G_Add(T item)
		{
			if (Count > 0)
			{
				this.Sort();
				DateTime DtHours = DateTime.Now.AddMinutes(-120);
				DateTime DtLast = DateTime.Now.AddMinutes(-60);
				DateTime Dtlimit = DateTime.Now.AddMinutes(-_Limit);
				int indexLast = -1;
				int indexhours = -1;
				// Thinning runs at most once an hour, and only when the oldest entry is more than
				// two hours old.
				if (LastFiltering < DateTime.Now.AddHours(-1) && this[0].LastUpdateTime < DtHours)
				{
					LastFiltering = DateTime.Now;

					LastFiltering = DateTime.Now;
					// indexLast becomes the first entry newer than 60 minutes, and indexhours the
					// first entry at most 120 minutes old. If either stays -1, the thinning loop
					// below does nothing.
					for (int i = 0; i < Count; i++)
					{
						if (this[i].LastUpdateTime > DtLast)
						{
							if (indexLast < 0)
							{
								indexLast = i;
							}
						}
						if (this[i].LastUpdateTime >= DtHours)
						{
							if (indexhours < 0)
							{
								indexhours = i;
							}
						}
					}
					// Thins the 60–120 minute band to every twelfth entry, with keep tracking
					// where the next survivor sits as removals shift entries left. For example,
					// with indexhours 10 and indexLast 50, iterations 10 and 11 remove at index
					// 10. Iteration 12 keeps the entry originally at index 12, so only original
					// indexes 12, 24, 36 and 48 survive.
					int keep = indexhours;
					for (int i = indexhours; i < indexLast; i++)
					{
						if (i % 12 == 0)
						{
							keep++;
						}
						else
						{
							RemoveAt(keep);
						}
					}
				}
				// Removes entries older than _Limit minutes from the front; with the default 1500,
				// that is anything older than 25 hours.
				while (Count > 0 && this[0].LastUpdateTime < Dtlimit)
				{
					RemoveAt(0);
				}
			}
			base.Add(item);
		}
	}

	/// <summary>
	/// Holds the alarm definitions for each device. Access is serialised through Zamek, which Save
	/// and Alarm_set also take, re-entrantly when called from inside another locked method.
	/// </summary>
	public class AlarmsList
	{
        private ServiceMainThread main;

        /// <summary>
        /// Shared notification settings that are saved with the alarms. Only Alarm_set assigns it,
        /// and it stores a copy of the incoming object.
        /// </summary>
        private AlarmsSetting Alarm_inf;

        /// <summary>
        /// Keyed by DeviceUrl.UrlString, so a device's alarms follow its URL rather than its
        /// numeric ID.
        /// </summary>
        private Dictionary<string, AlarmsStruct> AlarmDict = new Dictionary<string, AlarmsStruct>();

        private Object Zamek = new Object();

        public static readonly ILog ServiceLog = LogManager.GetLogger(typeof(AlarmsList));

        public AlarmsList(ServiceMainThread mainT)
        {
            main = mainT;
        }

        /// <summary>
        /// Merges a MsgBody into the dictionary. Each alarm's live values are reset to NaN and 255,
        /// URLs that DevList maps to ID 0 are dropped, and known ones replace any existing entry
        /// before the result is saved. A null body or list changes and writes nothing.
        /// </summary>
        public void LoadStructure(MsgBody bd)
        {
            lock (Zamek)
            {
                if (bd != null)
                {
                    if (bd.ListAlarmsStruct != null)
                    {
                        foreach (var alarmsStruct in bd.ListAlarmsStruct)
                        {
                            if (alarmsStruct.DevUrl != null)
                            {
                                if (alarmsStruct.Alarms != null)
                                {
                                    foreach (Alarms alarm in alarmsStruct.Alarms)
                                    {
                                        alarm.ActualValue = Single.NaN;
                                        alarm.ActualValueDigital = 255;
                                    }
                                }
                                if (main.DevList.GetDevID(alarmsStruct.DevUrl.UrlString) != 0)
                                {
                                    if (AlarmDict.ContainsKey(alarmsStruct.DevUrl.UrlString))
                                    {
                                        AlarmDict[alarmsStruct.DevUrl.UrlString] = alarmsStruct;
                                    }
                                    else
                                    {
                                        AlarmDict.Add(alarmsStruct.DevUrl.UrlString, alarmsStruct);
                                    }
                                }
                            }
                        }
                        if (bd.AlarmsSetting != null)
                        {
                            // The Alarm_set setter saves as well, so the file is written here and
                            // again by the next line.
                            this.Alarm_set = bd.AlarmsSetting;
                        }
                        this.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Restores the alarms from Alarms.xml, if it exists, through LoadStructure, which saves
        /// the file again. Format, IO and other errors are logged, and the "loaded" message is
        /// logged in every case.
        /// </summary>
        public void Load()
        {
            try
            {
                if (File.Exists(String.Format("{0}Alarms.xml", main.ConfigsFolderName)))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(MsgBody));
                    MsgBody newbd;
                    using (StreamReader sr = new StreamReader(String.Format("{0}Alarms.xml", main.ConfigsFolderName), Encoding.Unicode))
                    {
                        newbd = (MsgBody)ser.Deserialize(sr);
                    }
                    LoadStructure(newbd);
                }
            }
            catch (InvalidOperationException ex)
            {
                ServiceLog.Error("Wrong format of Alarms.xml", ex);
            }
            catch (IOException ex)
            {
                ServiceLog.Error("Alarms.xml read error", ex);
            }
            catch (Exception ex)
            {
                ServiceLog.Fatal("Unsuported exception", ex);
            }
            ServiceLog.Info("List of alarms loaded");
        }


        /// <summary>
        /// Copies the dictionary's values and writes them with Alarm_inf as a MsgBody, overwriting
        /// Alarms.xml in Unicode. Errors are logged, not thrown.
        /// </summary>
        public void Save()
        {
            List<AlarmsStruct> lst = new List<AlarmsStruct>();
            lock (Zamek)
            {
                foreach (KeyValuePair<string, AlarmsStruct> kvp in AlarmDict)
                {
                    lst.Add(kvp.Value);
                }
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(MsgBody));
                    MsgBody bd = new MsgBody();
                    bd.AlarmsSetting = Alarm_inf;
                    bd.ListAlarmsStruct = lst;
                    main.CheckAndCreateFolder(main.ConfigsFolderName);
                    using (StreamWriter sw = new StreamWriter(String.Format("{0}Alarms.xml", main.ConfigsFolderName), false, Encoding.Unicode))
                    {
                        ser.Serialize(sw, bd);
                        sw.Flush();
                    }
                    ServiceLog.Info("List of alarms saved");
                }
                catch (IOException ex)
                {
                    ServiceLog.Error("Error while saving list alarms" + ex);
                }
                catch (Exception ex)
                {
                    ServiceLog.Fatal("Unsuported exception", ex);
                }
            }
        }

        /// <summary>
        /// Removes the entry only from memory; Alarms.xml keeps it until the next Save.
        /// </summary>
        public void RemoveAlarms(string deviceurl)
        {
            lock (Zamek)
            {
                if (AlarmDict.ContainsKey(deviceurl))
                {
                    AlarmDict.Remove(deviceurl);
                }
            }
        }

        /// <summary>
        /// Resolves the ID to its URL first; an unknown ID does nothing.
        /// </summary>
        public void RemoveAlarms(int DevID)
        {
            DeviceUrl url = main.DevList.GetDeviceUrl(DevID);
            if (url != null)
                lock (Zamek)
                {
                    if (AlarmDict.ContainsKey(url.UrlString))
                    {
                        AlarmDict.Remove(url.UrlString);
                    }
                }
        }

        /// <summary>
        /// Setting builds a fresh AlarmsSetting that reuses the incoming address lists and rebuilds
        /// SMSLimit, using SMSLimit(2) when none is given. Null clears the setting, and every set,
        /// including null, triggers Save.
        /// </summary>
        public AlarmsSetting Alarm_set
        {
            get { return Alarm_inf; }

            set
            {
                lock (Zamek)
                {
                    if (value != null)
                    {
                        Alarm_inf = new AlarmsSetting();
                        Alarm_inf.EmailAddrList = value.EmailAddrList;
                        Alarm_inf.SNMPTrapAddrList = value.SNMPTrapAddrList;
                        Alarm_inf.SMSEmailAddrList = value.SMSEmailAddrList;
                        if (value.SMSLimit != null)
                        {
                            Alarm_inf.SMSLimit = new SMSLimit(value.SMSLimit.MaxSMSPerHour);
                        }
                        else
                        {
                            Alarm_inf.SMSLimit = new SMSLimit(2);
                        }
                    }
                    else
                    {
                        Alarm_inf = null;
                    }
                }
                Save();
            }
        }

        /// <summary>
        /// Moves a device's alarms from oldurl's key to newurl's, rewrites DevUrl and replaces
        /// anything already stored for newurl. It saves even when oldurl had no entry, and returns
        /// false only when an exception occurs, such as a null URL.
        /// </summary>
        public bool AsignLoopsToNewDevice(DeviceUrl oldurl, DeviceUrl newurl)
        {
            try
            {
                AlarmsStruct currentalarm = null;
                lock (Zamek)
                {
                    if (AlarmDict.ContainsKey(oldurl.UrlString))
                    {
                        currentalarm = AlarmDict[oldurl.UrlString];
                        AlarmDict.Remove(oldurl.UrlString);
                        currentalarm.DevUrl = newurl;
                    }
                    if (currentalarm != null)
                    {
                        if (!AlarmDict.ContainsKey(newurl.UrlString))
                        {
                            AlarmDict.Add(newurl.UrlString, new AlarmsStruct());
                        }
                        AlarmDict[newurl.UrlString] = currentalarm;
                    }
                }
                Save();
                return true;
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Stores the message's AlarmsStruct for the device the message selects, resetting live
        /// values and binding DevUrl to that device. Returns false when no device is selected or
        /// the message has no AlarmsStruct; in the latter case, an empty entry created here stays
        /// in memory unsaved.
        /// </summary>
        public bool AddToList(Msg Mes)
        {
            AvailableDevice dev = new AvailableDevice();
            dev = main.DevList.GetSelectedDevice(Mes);
            if (dev == null)
            {
                return false;
            }
            lock (Zamek)
            {
                bool ent = false;
                if (!AlarmDict.ContainsKey(dev.DeviceUrl.UrlString))
                {
                    AlarmDict.Add(dev.DeviceUrl.UrlString, new AlarmsStruct());
                    ent = true;
                }
                if (Mes.bd != null && Mes.bd.AlarmsStruct != null)
                {
                    Mes.bd.AlarmsStruct.DevUrl = dev.DeviceUrl;
                    if (Mes.bd.AlarmsStruct.Alarms != null)
                    {
                        foreach (Alarms alarm in Mes.bd.AlarmsStruct.Alarms)
                        {
                            alarm.ActualValue = Single.NaN;
                            alarm.ActualValueDigital = 255;
                        }
                    }
                    AlarmDict[dev.DeviceUrl.UrlString] = Mes.bd.AlarmsStruct;
                }
                else
                {
                    return false;
                }
                Save();
                if (ent)
                {
                    new System.Threading.Thread(new System.Threading.ThreadStart(delegate
                    {
                    })) { IsBackground = true }.Start();
                }
                return true;
            }

        }

        /// <summary>
        /// Stamps LastCheckTime in ticks. A device without an alarm entry makes the indexer throw
        /// KeyNotFoundException to the caller.
        /// </summary>
        public void SetCheckTime(int DevID)
        {
            AvailableDevice dev = new AvailableDevice();
            dev = main.DevList.GetSelectedDevice(DevID);
            if (dev == null)
            {
                return;
            }
            lock (Zamek)
            {
                AlarmDict[dev.DeviceUrl.UrlString].LastCheckTime = DateTime.Now.Ticks;
            }
        }

        /// <summary>
        /// A null message or header is ignored; otherwise the header's device ID is used.
        /// </summary>
        public void DisableAll(Msg Mes)
        {
            if (Mes == null)
                return;
            if (Mes.hd == null)
                return;
            DisableAll(Mes.hd.Device);
        }

        /// <summary>
        /// Clears live values (255 and NaN) for every alarm of the device; the saved file is not
        /// touched.
        /// </summary>
        public void DisableAll(int DevID)
        {
            DeviceUrl dev = main.DevList.GetDeviceUrl(DevID);
            if (dev == null)
            {
                return;
            }
            if (AlarmDict.ContainsKey(dev.UrlString))
            {
                if (AlarmDict[dev.UrlString].Alarms != null)
                {
                    foreach (Alarms alarm in AlarmDict[dev.UrlString].Alarms)
                    {
                        alarm.ActualValueDigital = 255;
                        alarm.ActualValue = Single.NaN;
                    }
                }
            }
        }

        public void Disable(Msg Mes)
        {
            DeviceUrl dev = main.DevList.GetDeviceUrl(Mes.hd.Device);
            if (dev == null)
            {
                return;
            }
            lock (Zamek)
            {
                if (AlarmDict.ContainsKey(dev.UrlString) && AlarmDict[dev.UrlString].Alarms != null)
                {
                    foreach (Alarms param in Mes.bd.AlarmsStruct.Alarms)
                    {
                        foreach (Alarms alarm in AlarmDict[dev.UrlString].Alarms)
                        {
                        }
                    }
                }
            }
            Save();
        }

        /// <summary>
        /// Returns a new list holding the stored AlarmsStruct objects themselves, not copies.
        /// </summary>
        public List<AlarmsStruct> GetAllAlarms()
        {
            List<AlarmsStruct> lst = new List<AlarmsStruct>();
            lock (Zamek)
            {
                foreach (KeyValuePair<string, AlarmsStruct> kvp in AlarmDict)
                {
                    lst.Add(kvp.Value);
                }
            }
            return lst;
        }

        public void SetActualValue(int DevID, AlarmsTypes.AlarmTypes type, float value)
        {
            try
            {
                lock (Zamek)
                {
                    AvailableDevice devinf = main.DevList.GetSelectedDevice(DevID);
                    if (devinf != null && devinf.DeviceUrl != null)
                    {
                        string urlstr = devinf.DeviceUrl.UrlString;

                        foreach (Alarms alem in AlarmDict[urlstr].Alarms)
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
        }

        public void SetActualValue(int DevID, AlarmsTypes.AlarmTypes type, byte value)
        {
            try
            {
                lock (Zamek)
                {
                    AvailableDevice devinf = main.DevList.GetSelectedDevice(DevID);
                    if (devinf != null && devinf.DeviceUrl != null)
                    {
                        string urlstr = devinf.DeviceUrl.UrlString;

                        foreach (Alarms alem in AlarmDict[urlstr].Alarms)
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
        }

        /// <summary>
        /// Resets live values to 255 and NegativeInfinity, unlike LoadStructure and DisableAll,
        /// which use NaN. A device with no entry or no alarm list causes an exception, which is
        /// logged.
        /// </summary>
        public void ResetActualValues(int DevID)
        {
            try
            {
                lock (Zamek)
                {
                    AvailableDevice devinf = main.DevList.GetSelectedDevice(DevID);
                    if (devinf != null && devinf.DeviceUrl != null)
                    {
                        string urlstr = devinf.DeviceUrl.UrlString;

                        foreach (Alarms alem in AlarmDict[urlstr].Alarms)
                        {
                            alem.ActualValueDigital = 255;
                            alem.ActualValue = Single.NegativeInfinity;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
        }

        /// <summary>
        /// True when the device has an entry with at least one alarm; isEnabled additionally
        /// requires isAllDisabled to be false.
        /// </summary>
        public bool ExistsAlarm(int DevID)
        {
            string strurl = main.DevList.GetSelectedDeviceUrlString(DevID);
            lock (Zamek)
            {
                if (AlarmDict.ContainsKey(strurl))
                {
                    if (AlarmDict[strurl].Alarms != null)
                    {
                        if (AlarmDict[strurl].Alarms.Count > 0)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public bool isEnabled(int DevID)
        {
            string strurl = main.DevList.GetSelectedDeviceUrlString(DevID);
            lock (Zamek)
            {
                if (AlarmDict.ContainsKey(strurl))
                {
                    if (AlarmDict[strurl].Alarms != null)
                    {
                        if (AlarmDict[strurl].Alarms.Count > 0)
                        {
                            if (!AlarmDict[strurl].isAllDisabled)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Resolves message, then device ID, then URL string. A null message or header, ID 0, an
        /// unknown device and a missing URL all give null.
        /// </summary>
        public AlarmsStruct GetAlarm(Msg Mes)
        {
            if (Mes != null)
            {
                if (Mes.hd != null)
                {
                    return GetAlarm(Mes.hd.Device);
                }
            }
            return null;
        }

        public AlarmsStruct GetAlarm(int ID)
        {
            if (ID != 0)
            {
                AvailableDevice addev = main.DevList.GetSelectedDevice(ID);
                if (addev != null)
                {
                    if (addev.DeviceUrl != null)
                    {
                        string devurlstr = addev.DeviceUrl.UrlString;
                        return GetAlarm(devurlstr);
                    }
                }
            }
            return null;
        }

        public AlarmsStruct GetAlarm(string devurlstr)
        {
            try
            {
                lock (Zamek)
                {
                    if (AlarmDict.ContainsKey(devurlstr))
                    {
                        return AlarmDict[devurlstr];
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                ServiceLog.Error(ex);
            }
            return null;
        }

        /// <summary>
        /// Copies the dictionary's values into a new list for backup while holding the lock.
        /// </summary>
        internal List<AlarmsStruct> GetToBackup()
        {
            lock (Zamek)
            {
                List<AlarmsStruct> lst = new List<AlarmsStruct>();
                if (AlarmDict == null)
                {
                    return null;
                }
                foreach (KeyValuePair<string, AlarmsStruct> kvp in AlarmDict)
                {
                    lst.Add(kvp.Value as AlarmsStruct);
                }
                return lst;
            }
        }
    }
}
