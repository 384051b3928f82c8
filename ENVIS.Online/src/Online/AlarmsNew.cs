/*
 * Keeps the limit alarms, stores them as XML in the configs folder, and runs one background thread
 * that checks each alarm against its device's current reading. The request methods and the loop
 * share the Alarms list and the LastCheck times, both guarded by Lock. Add and Remove write the
 * whole list after every change, but Evaluate changes alarm state without saving. Load has to be
 * called once, because it is what starts the checking thread.
 */
using QUADETOR.Communication;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using log4net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Serialization;

namespace ENVIS.Online
{
    /// <summary>
    /// The alarms on actual values (ServiceMainThread.AlarmsNew; ALARM_* requests of the client's alarm
    /// table), written from its callers. An alarm (AlarmC_NEW) watches one quantity of one device: every
    /// Period seconds it reads the actual value (ActualData) and compares it with TriggerValue by its
    /// Operator (0 '&lt;', 1 '&gt;'); it is raised when the limit is crossed and cleared when the value is
    /// back by more than Treshold (the hysteresis). Raising it (and clearing it, when ReportMode is not 0)
    /// mails its message to its e-mail groups and sends it as an SNMP trap to the alarm settings' trap
    /// list. IsHist marks an alarm that was raised since it was set. Kept in AlarmsNew.xml.
    /// </summary>
    public class AlarmsNew
    {
        private ServiceMainThread main;
        private List<AlarmC_NEW> Alarms = new List<AlarmC_NEW>();
        /// <summary>
        /// Keyed by alarm object. A missing entry reads as DateTime.MinValue, so a new alarm is due
        /// on the first pass.
        /// </summary>
        private readonly Dictionary<AlarmC_NEW, DateTime> LastCheck = new Dictionary<AlarmC_NEW, DateTime>();
        private object Lock = new object();
        private const string FILENAME = "AlarmsNew.xml";
        private Thread loop;

        public static readonly ILog ServiceLog = LogManager.GetLogger(typeof(AlarmsNew));

        public AlarmsNew(ServiceMainThread mainT)
        {
            main = mainT;
        }

        #region File

        public void Load()
        {
            try
            {
                // The folder name is joined without a separator, so it must already end with one.
                string fn = main.ConfigsFolderName + FILENAME;
                if (File.Exists(fn))
                {
                    XmlSerializer xml = new XmlSerializer(typeof(MsgBody));
                    MsgBody body;
                    using (StreamReader reader = new StreamReader(fn, Encoding.Unicode))
                        body = (MsgBody)xml.Deserialize(reader);
                    // The list is replaced only when the file produced one; otherwise the list
                    // held so far stays.
                    lock (Lock)
                        if (body != null && body.ListAlarmC != null)
                            Alarms = body.ListAlarmC;
                    ServiceLog.Info(Alarms.Count + " alarms loaded");
                }
            }
            catch (Exception e)
            {
                ServiceLog.Error("Wrong format of " + FILENAME, e);
            }
            // Called outside the try, so the loop starts even when the file is missing or
            // malformed. Start's null check keeps a second Load from starting a second thread.
            Start();
        }

        public void Save()
        {
            lock (Lock)
            {
                try
                {
                    XmlSerializer xml = new XmlSerializer(typeof(MsgBody));
                    main.CheckAndCreateFolder(main.ConfigsFolderName);
                    using (StreamWriter writer = new StreamWriter(main.ConfigsFolderName + FILENAME, false, Encoding.Unicode))
                        xml.Serialize(writer, new MsgBody { ListAlarmC = Alarms });
                }
                catch (Exception e)
                {
                    ServiceLog.Error("Error while saving alarms", e);
                }
            }
        }

        #endregion

        #region Requests

        /// <summary>The alarms of the request's device.</summary>
        public List<AlarmC_NEW> GetAlarms(Msg Mes)
        {
            // The ID is turned into a URL and alarms are matched with isSameDevice, so an alarm
            // follows the device rather than the numeric ID.
            DeviceUrl url = main.DevList.GetDeviceUrl(Mes.hd.Device);
            lock (Lock)
                return url == null ? new List<AlarmC_NEW>() : Alarms.Where(a => a.DevUrl != null && a.DevUrl.isSameDevice(url)).ToList();
        }

        /// <summary>A new alarm of the request's device, with the quantities and e-mail groups to pick from.</summary>
        public AlarmC_NEW GetForNew(Msg Mes)
        {
            return GetForNew(Mes.hd.Device);
        }

        public AlarmC_NEW GetForNew(int DevID)
        {
            DeviceUrl url = main.DevList.GetDeviceUrl(DevID);
            if (url == null)
                return null;
            AlarmC_NEW a = new AlarmC_NEW { DevID = DevID, DevUrl = url };
            Fill(a, DevID);
            return a;
        }

        /// <summary>Adds the choice lists to the alarm the request carries, for the edit form.</summary>
        public void GetForEdit(Msg Mes)
        {
            if (Mes.bd == null || Mes.bd.AlarmC == null)
                return;
            Fill(Mes.bd.AlarmC, Mes.hd.Device);
        }

        private void Fill(AlarmC_NEW a, int DevID)
        {
            List<InfoDataMB> data = main.ActData.GetData(DevID, 2000L);
            // Quantity names come from the device's current data; the list is empty when no data
            // is returned.
            a.AllQuantity = data == null ? new List<string>() : data.Select(d => d.Velicina).ToList();
            a.AllEmailGroupAlarm = main.SendMail != null ? main.SendMail.GetMailGroups() : new List<EmailGroupS>();
        }

        /// <summary>Stores the alarm the request carries for its device (replacing one on the same quantity).</summary>
        public bool Add(Msg Mes)
        {
            if (Mes.bd == null || Mes.bd.AlarmC == null)
                return false;
            DeviceUrl url = main.DevList.GetDeviceUrl(Mes.hd.Device);
            if (url == null)
                return false;
            AlarmC_NEW a = Mes.bd.AlarmC;
            a.DevUrl = url;
            a.DevID = Mes.hd.Device;
            // A new or edited alarm starts cleared, so its next due check can raise it afresh.
            a.IsAlarm = false;
            a.IsHist = false;
            lock (Lock)
            {
                int i = Alarms.FindIndex(x => x.Equals(a));
                if (i >= 0)
                {
                    // Replacing keeps the stored OpID, so the alarm's number stays stable across
                    // edits.
                    a.OpID = Alarms[i].OpID;
                    Alarms[i] = a;
                }
                else
                {
                    // A new OpID is one above the highest, and gaps are never reused: with OpIDs
                    // 1, 2 and 5 the next is 6.
                    a.OpID = Alarms.Count == 0 ? 1 : Alarms.Max(x => x.OpID) + 1;
                    Alarms.Add(a);
                }
            }
            // Save takes Lock itself, so it is called after the lock above is released.
            Save();
            ServiceLog.Info(string.Format("Alarm {0} set: {1}", a.OpID, a.Quantity));
            return true;
        }

        public bool Remove(Msg Mes)
        {
            if (Mes.bd == null || Mes.bd.AlarmC == null)
                return false;
            AlarmC_NEW a = Mes.bd.AlarmC;
            DeviceUrl url = main.DevList.GetDeviceUrl(Mes.hd.Device);
            if (a.DevUrl == null)
                a.DevUrl = url;
            int n;
            lock (Lock)
                n = Alarms.RemoveAll(x => x.Equals(a));
            // Saves even when nothing matched; the return value tells the caller whether any alarm
            // was removed.
            Save();
            return n > 0;
        }

        /// <summary>The stored state of the alarm: raised now.</summary>
        public bool isAlarm(AlarmC_NEW a)
        {
            lock (Lock)
                return Alarms.FirstOrDefault(x => x.Equals(a))?.IsAlarm ?? false;
        }

        /// <summary>The stored state of the alarm: raised since it was set.</summary>
        public bool isHist(AlarmC_NEW a)
        {
            lock (Lock)
                return Alarms.FirstOrDefault(x => x.Equals(a))?.IsHist ?? false;
        }

        #endregion

        #region Evaluation

        private void Start()
        {
            if (loop != null)
                return;
            // A background thread, so it does not keep the process alive when the service stops.
            loop = new Thread(Loop) { IsBackground = true, Name = "AlarmsNew" };
            loop.Start();
        }

        private void Loop()
        {
            main.SetLanguage();
            while (!main.Closing)
            {
                // Due alarms are collected under the lock and evaluated outside it, so slow device
                // reads, mails and traps do not block request handlers.
                List<AlarmC_NEW> due = new List<AlarmC_NEW>();
                lock (Lock)
                    foreach (AlarmC_NEW a in Alarms)
                    {
                        LastCheck.TryGetValue(a, out DateTime last);
                        // A Period below 1 counts as 1 second. With Period 60, an alarm checked at
                        // 10:00:00 is due again on the first pass at or after 10:01:00. The real
                        // spacing is also rounded up by the sleep between passes.
                        if ((DateTime.Now - last).TotalSeconds >= Math.Max(1, a.Period))
                            due.Add(a);
                    }
                foreach (AlarmC_NEW a in due)
                {
                    try
                    {
                        Evaluate(a);
                    }
                    catch (Exception ex)
                    {
                        ServiceLog.Error(ex);
                    }
                    lock (Lock)
                        LastCheck[a] = DateTime.Now;
                }
                Thread.Sleep(ServiceMainThread.seconds);
            }
        }

        /// <summary>Reads the alarm's quantity and raises or clears the alarm.</summary>
        public void Evaluate(AlarmC_NEW a)
        {
            int DevID = main.DevList.GetDevID(a.DevUrl.UrlString);
            // 0 means the URL matches no device in the list; the check is skipped without changing
            // state.
            if (DevID == 0)
                return;
            List<InfoDataMB> data = main.ActData.GetData(DevID, Math.Max(1, a.Period) * 1000L);
            InfoDataMB d = data?.FirstOrDefault(x => x.Velicina == a.Quantity);
            // If the quantity is not among the device's data, ActValue and the alarm state stay as
            // they were.
            if (d == null)
                return;
            float v = d.ActValue;
            a.ActValue = v;
            // Example with TriggerValue 100 and Treshold 5. With Operator 1, it is raised above
            // 100 and cleared below 95. With any other Operator, it is raised below 100 and
            // cleared above 105. Values inside the band keep the current state.
            bool over = a.Operator == 1 ? v > a.TriggerValue : v < a.TriggerValue;
            bool back = a.Operator == 1 ? v < a.TriggerValue - a.Treshold : v > a.TriggerValue + a.Treshold;
            if (!a.IsAlarm && over)
            {
                a.IsAlarm = true;
                // IsHist is set only here and is never reset on clear; only Add resets it.
                a.IsHist = true;
                ServiceLog.Info(string.Format("Alarm {0} raised: {1} = {2}", a.Name, a.Quantity, v));
                Report(a, v, true);
            }
            else if (a.IsAlarm && back)
            {
                a.IsAlarm = false;
                ServiceLog.Info(string.Format("Alarm {0} cleared: {1} = {2}", a.Name, a.Quantity, v));
                // Raising always reports, but clearing reports only when ReportMode is non-zero.
                if (a.ReportMode != 0)
                    Report(a, v, false);
            }
        }

        private void Report(AlarmC_NEW a, float value, bool raised)
        {
            // Fills the placeholders, using invariant culture so numbers use a dot. For example,
            // "%Q% %O% %L% now %A%" with quantity U1, Operator 1, limit 250 and value 252.5 gives
            // "U1 > 250 now 252.5". A null Message gives empty text.
            string text = (a.Message ?? "")
                .Replace("%Q%", a.Quantity)
                .Replace("%O%", a.Operator == 1 ? ">" : "<")
                .Replace("%L%", a.TriggerValue.ToString(CultureInfo.InvariantCulture))
                .Replace("%A%", value.ToString(CultureInfo.InvariantCulture));
            // The subject carries the device's URL string, which is empty when the device is no
            // longer in the list.
            string subject = string.Format("{0}: {1} ({2})", a.Name, raised ? "ON" : "OFF", main.DevList.GetSelectedDeviceUrlString(main.DevList.GetDevID(a.DevUrl.UrlString)));
            if (main.SendMail != null && a.EmailGroupAlarm != null && a.EmailGroupAlarm.Count > 0)
            {
                string err = "";
                main.SendMail.SendMail(a.EmailGroupAlarm, null, text, subject, ref err);
            }
            List<SNMPTrapSetting> traps = main.AlrmList?.Alarm_set?.SNMPTrapAddrList;
            // The trap targets come from the global alarm settings, not from the alarm. No trap is
            // sent when that list is empty or the SNMP component is absent.
            if (main.SNMP != null && traps != null && traps.Count > 0)
            {
                // The trap goes out as an SNMP_SENDTRAP message handled by the SNMP component,
                // with subject and text joined as its string.
                Msg m = new Msg { hd = new MsgHead { Req = Requests.SNMP_SENDTRAP }, bd = new MsgBody { ListSNMPTrapSetting = traps, String = subject + ": " + text } };
                main.SNMP.ProcessMessage(m, false, false);
            }
        }

        #endregion
    }
}
