/*
 * Keeps the device list and the selected device's operations in step with the service by
 * exchanging requests and answers. Requests go out with queues.Send, most of them carrying the ID
 * of the first selected device. Answers arrive on the queue thread in ReceiveMsg, which either
 * parks them for a blocking Await with the same message ID or posts them to Dispatch on the
 * window's thread. Dispatch refreshes the two tables or hands the answer to the panel that a menu
 * command opened and stored in a field. A 1 s timer drives the service check and the periodic
 * refresh of the list and operations.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Client.Panels;
using Client.Resources;
using DevExpress.XtraEditors;
using QUADETOR.Communication;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using log4net;

namespace Client
{
    /// <summary>
    /// The online client's main window: the service's device list with its toolbar (add, edit, remove,
    /// identify, status, time), the operations of the selected device below it, and the menus that open
    /// the panels (alarms, time synchronization, actual data, weather, topology, schedule, device
    /// configuration, MQTT). Every command is a request to the ENVIS.Online service through queues; the
    /// answers come back in ReceiveMsg and go to the panel that asked.
    /// </summary>
    public partial class Devices_Form : XtraForm
    {
        public static readonly ILog log = LogManager.GetLogger(typeof(Devices_Form));

        /// <summary>
        /// This name is shown until GETVERSION supplies ServiceVersion, and it is always used in
        /// the cannot-be-reached text.
        /// </summary>
        public const string ServiceName = "ENVIS.Online 2.5";

        /// <summary>
        /// Opened in the constructor and closed in OnFormClosed. Every paired answer goes to
        /// ReceiveMsg.
        /// </summary>
        public queues queues;

        /// <summary>The devices selected in the device table (their service IDs).</summary>
        public SlcDevices SlcDevice = new SlcDevices();

        /// <summary>The service's device list as last received.</summary>
        public List<AvailableDevice> DevL = new List<AvailableDevice>();

        /// <summary>
        /// Changed only in SetServiceState. It gates the 10 s refresh and enables the device
        /// toolbar.
        /// </summary>
        public bool ServiceFound;
        /// <summary>
        /// The GETVERSION answer's version text, or null until that answer arrives.
        /// </summary>
        public string ServiceVersion;

        public DeviceTablePanel DevicesPanel;
        public OperationsPanel OperPanel;
        public ToolStrip TS_Devices;
        public ToolStripButton TS_BTN_Add, TS_BTN_Edit, TS_BTN_Remove, TS_BTN_Identify, TS_BTN_Status, TS_BTN_Time;
        public MenuStrip MS_Main;
        public ToolStripStatusLabel LBL_Service;
        public ToolStripStatusLabel LBL_Message;
        private StatusStrip SS_Status;
        private SplitContainer SC_Main;
        private Timer timerService;
        /// <summary>
        /// Counts timer ticks, so with the 1000 ms interval it counts seconds. Its multiples of 5
        /// and 10 schedule the periodic requests.
        /// </summary>
        private int ticks;
        /// <summary>
        /// True while FillDevices rebuilds the grid. DeviceTable_SelectionChanged then ignores the
        /// grid's own selection events.
        /// </summary>
        private bool filling;

        // Panels open at the moment, which the answers are handed to.
        public PNL_AlarmTable AlarmTable;
        public TimeSyncOpsForm TimeSyncForm;
        public AdjustTimeForm AdjustForm;
        public FRM_Topology TopologyForm;
        public DevConfigForm ConfigForm;
        public PNL_MQTT MQTTPanel;
        public PNL_ActualWeather WeatherPanel;
        /// <summary>
        /// Several actual data windows can be open at once. Each answer goes only to the panel with
        /// a matching msgID, and a panel leaves this list when its window closes.
        /// </summary>
        public List<PNL_ActualData> ActualDataPanels = new List<PNL_ActualData>();
        /// <summary>
        /// Holds the operations of the first selected device as last received. Schedule_Click draws
        /// its bars from this list.
        /// </summary>
        private List<RunningArcloop> loops = new List<RunningArcloop>();

        // Answers a dialog waits for (Create_FRM_AppSetup).
        private Dictionary<int, Msg> awaited = new Dictionary<int, Msg>();

        public Devices_Form()
        {
            // The controls must exist first, because SetServiceState below writes to the status
            // labels and the toolbar.
            InitializeComponent();
            // ReceiveMsg is called for every answer the pairing matches, on the queue thread, not
            // the window's thread.
            queues = new queues(ReceiveMsg);
            try
            {
                // A failure to open is only logged. The window still comes up and shows the
                // service as unreachable.
                queues.Open();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            SetServiceState(false);
            // The timer starts before the first check, so an unanswered first AREYOUTHERE is
            // noticed when it expires.
            timerService.Enabled = true;
            // Checks once right away rather than waiting five ticks for the first check.
            CheckService();
        }

        #region Service

        /// <summary>
        /// Asks whether the service is there (AREYOUTHERE, which Message_Pairing lets wait 5 s). Without
        /// the service's queue the request can't even be sent and the service is reported unreachable.
        /// </summary>
        private void CheckService()
        {
            if (queues.Pairing.Reply(Requests.AREYOUTHERE))
                return;
            // A missing service queue or a failed send (negative ID) marks the service lost at
            // once, without waiting for the 5 s expiry.
            if (!queues.ServiceQueueExists() || queues.Send(Requests.AREYOUTHERE) < 0)
                SetServiceState(false);
        }

        private void timerService_Tick(object sender, EventArgs e)
        {
            ticks++;
            // An AREYOUTHERE without answer in its 5 s: the service is not there (any more).
            if (queues.RemoveExpired().Contains(Requests.AREYOUTHERE))
                SetServiceState(false);
            // Every 5 s the service is asked again. Only a reply, handled in Dispatch, marks it
            // found.
            if (ticks % 5 == 0)
                CheckService();
            // Every 10 s, and only while the service answers, the list is refreshed along with the
            // first selected device's operations, so the lower table stays current.
            if (ServiceFound && ticks % 10 == 0)
            {
                queues.Send(Requests.GETDEVICELIST);
                if (SlcDevice.Count > 0)
                    queues.Send(Requests.ARCLOOPSTATS, SlcDevice.GetByIndex(0));
            }
        }

        private void SetServiceState(bool found)
        {
            // was records the previous state. The message is cleared only when the service comes
            // back, and the warning is logged only once when it is lost, not on every failed
            // check.
            bool was = ServiceFound;
            ServiceFound = found;
            if (found)
            {
                // Until GETVERSION answers, ServiceVersion is null and the constant name is shown
                // instead.
                LBL_Service.Text = string.Format(Translation.ServiceFound, ServiceVersion ?? ServiceName);
                LBL_Service.ForeColor = Color.DarkGreen;
                if (!was)
                    LBL_Message.Text = "";
            }
            else
            {
                LBL_Service.Text = string.Format(Translation.ServiceCannotBeReached, ServiceName);
                LBL_Service.ForeColor = Color.Red;
                if (was)
                    log.Warn(LBL_Service.Text);
            }
            // Only the device toolbar follows the service state; the menus stay enabled.
            TS_Devices.Enabled = found;
        }

        public void ShowMessage(string text)
        {
            // A null or empty text keeps the previous message, so answers without ServiceMessage
            // don't blank the bar.
            if (string.IsNullOrEmpty(text))
                return;
            LBL_Message.Text = text;
            log.Info(text);
        }

        #endregion Service

        #region Answers

        /// <summary>An answer paired by Message_Pairing (queue thread): handled on the window's thread.</summary>
        public void ReceiveMsg(Msg Mes)
        {
            // An answer that Await registered is stored under its msgID and never dispatched.
            // Await polls the same dictionary under the same lock.
            lock (awaited)
            {
                if (awaited.ContainsKey(Mes.hd.msgID))
                {
                    awaited[Mes.hd.msgID] = Mes;
                    return;
                }
            }
            try
            {
                // BeginInvoke needs a window handle. Answers that arrive before the handle exists
                // or after disposal are dropped.
                if (IsHandleCreated && !IsDisposed)
                    BeginInvoke((MethodInvoker)(() => Dispatch(Mes)));
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        private void Dispatch(Msg Mes)
        {
            try
            {
                // A missing body becomes an empty one, so every case below reads null properties
                // instead of failing on bd.
                MsgBody bd = Mes.bd ?? new MsgBody();
                switch (Mes.hd.Req)
                {
                    case Requests.AREYOUTHERE:
                        // The follow-up runs only on the first reply after the service was absent,
                        // so version and list are asked for once per reconnect.
                        if (!ServiceFound)
                        {
                            SetServiceState(true);
                            queues.Send(Requests.GETVERSION);
                            queues.Send(Requests.GETDEVICELIST);
                        }
                        break;
                    case Requests.GETVERSION:
                        // SetServiceState is called again so the status label switches from the
                        // constant name to the received version.
                        ServiceVersion = bd.VersionInfoString;
                        SetServiceState(true);
                        break;
                    // Each of these answers carries the device list. A null list leaves table and
                    // selection as they were, because FillDevices returns early.
                    case Requests.GETDEVICELIST:
                    case Requests.ADDDEVICE:
                    case Requests.EDITDEVICE:
                    case Requests.REMOVEDEVICE:
                        ShowMessage(bd.ServiceMessage);
                        FillDevices(bd.ListAvailableDevice);
                        break;
                    case Requests.IDENTIFY:
                        // IDENTIFY's answer carries no list, so the list is asked for again to
                        // show the device as now identified.
                        ShowMessage(bd.ServiceMessage);
                        queues.Send(Requests.GETDEVICELIST);
                        break;
                    case Requests.BEGINEDITDEVICE:
                        EditDevice(bd.AvailableDevice);
                        break;
                    case Requests.GETSTATUS:
                        // ShowDialog keeps pumping messages, so answers posted by BeginInvoke are
                        // still dispatched while this window is open.
                        using (var f = new PropertiesForm(global::Resources.GlobalTR.Status, bd.SmpStatus, false))
                            f.ShowDialog(this);
                        break;
                    case Requests.GETTIME:
                        ShowTime(bd);
                        break;
                    case Requests.ADJUSTTIME:
                    case Requests.SETTIME:
                        ShowMessage(bd.ServiceMessage);
                        // The panel fields keep closed forms, so each panel case checks IsDisposed
                        // and skips an answer whose window is gone.
                        if (AdjustForm != null && !AdjustForm.IsDisposed)
                            AdjustForm.PANEL_AdjTime.ShowResult(bd.ServiceMessage);
                        break;
                    case Requests.ARCLOOPSTATS:
                        FillOperations(bd.ListRunningArcloop);
                        break;
                    case Requests.ARCLOOP:
                    case Requests.EDITLOOP:
                    case Requests.STARTLOOP:
                    case Requests.STOPLOOP:
                    case Requests.REMOVEARCLOOP:
                        ShowMessage(bd.ServiceMessage);
                        // Only the message is taken from these answers. The table is refreshed by
                        // asking again for the first selected device's operations.
                        if (SlcDevice.Count > 0)
                            queues.Send(Requests.ARCLOOPSTATS, SlcDevice.GetByIndex(0));
                        break;
                    case Requests.BEGINEDITLOOP:
                        ShowMessage(bd.ServiceMessage);
                        // The device comes from the answer's header, not the current selection,
                        // which may have changed while waiting.
                        if (bd.RunningArcloop != null)
                            EditLoop(Mes.hd.Device, bd.RunningArcloop);
                        break;
                    case Requests.ALARM_GETALLARMS:
                    case Requests.ALARM_SETALARM:
                    case Requests.ALARM_NEWALARMREMOVE:
                        if (AlarmTable != null && !AlarmTable.IsDisposed)
                            AlarmTable.FillPanel(Mes);
                        break;
                    case Requests.ALARM_GETNEWALARM:
                    case Requests.ALARM_GETNEWALARMEDIT:
                        if (AlarmTable != null && !AlarmTable.IsDisposed && bd.AlarmC != null)
                        {
                            // Both answers open the same configuration panel; edit is true only
                            // for GETNEWALARMEDIT.
                            AlarmTable.pnL_AlarmConfig1.edit = Mes.hd.Req == Requests.ALARM_GETNEWALARMEDIT;
                            AlarmTable.pnL_AlarmConfig1.AlarmConfig = bd.AlarmC;
                            AlarmTable.pnL_AlarmConfig1.Visible = true;
                        }
                        break;
                    case Requests.GETTIMESYNCLIST:
                        if (TimeSyncForm != null && !TimeSyncForm.IsDisposed)
                            TimeSyncForm.timeSyncOpsPanel1.FillPanel(bd.ListAvailableDevice ?? new List<AvailableDevice>(), bd.ListTimeSync);
                        break;
                    case Requests.GETACTDATA:
                        // Each PNL_ActualData keeps the ID of its own request, so every open panel
                        // gets only its own answers.
                        foreach (PNL_ActualData p in ActualDataPanels)
                            if (p.msgID == Mes.hd.msgID)
                                p.FillData(bd.ListInfoData ?? new List<InfoDataMB>());
                        break;
                    case Requests.DEBUG_GETDATATOPOLOGY:
                        if (TopologyForm != null && !TopologyForm.IsDisposed)
                            TopologyForm.pnL_Topology1.Fill(Mes);
                        break;
                    case Requests.DEBUG_TOPOLOGYLIST:
                        if (TopologyForm != null && !TopologyForm.IsDisposed)
                            TopologyForm.pnL_Topology1.initFill(Mes);
                        break;
                    case Requests.MQTT_GETSETTING:
                        if (MQTTPanel != null && !MQTTPanel.IsDisposed && bd.MQTTSettting != null)
                            MQTTPanel.MQTTConfig = bd.MQTTSettting;
                        break;
                    case Requests.GETSMPCONFIG:
                        if (ConfigForm != null && !ConfigForm.IsDisposed)
                        {
                            // The modem string is picked from the answer's structures by type. It
                            // is null when the answer has none, or no list at all.
                            SmpModemInitString modem = bd.ListQuadetorStructure?.OfType<SmpModemInitString>().FirstOrDefault();
                            ConfigForm.CreateSmpConfigPanel(bd.SmpIdentify, bd.SmpConfig, modem, bd.DeviceUrl, false);
                        }
                        break;
                    case Requests.SETSMPCONFIG:
                    case Requests.SETCONFIG:
                        ShowMessage(bd.ServiceMessage);
                        break;
                    case Requests.ERROR:
                        ShowMessage(bd.ServiceMessage);
                        break;
                    default:
                        // Handles any WEATHER_ answer. The single configuration's LastWeather is
                        // preferred, else the first non-null one in the list; with the first entry
                        // empty and the second set, the second is shown.
                        if (Mes.hd.Req != null && Mes.hd.Req.StartsWith(Requests.WEATHER_) && WeatherPanel != null && !WeatherPanel.IsDisposed)
                        {
                            weatherdata w = bd.WeatherConfiguration?.LastWeather ?? bd.ListWeatherConfiguration?.Select(c => c.LastWeather).FirstOrDefault(c => c != null);
                            if (w != null)
                                WeatherPanel.weather = w;
                        }
                        ShowMessage(bd.ServiceMessage);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failing case is logged with the request name rather than left to reach the
                // window's message loop.
                log.Error(string.Format("Answer {0} not shown", Mes.hd.Req), ex);
            }
        }

        #endregion Answers

        #region Devices

        public AvailableDevice GetDeviceFromL(int DevID)
        {
            // Takes the same lock FillDevices holds while replacing DevL. Returns null for an ID
            // not in the list.
            lock (DevL)
            {
                return DevL.FirstOrDefault(d => d.DevIdentNmbr == DevID);
            }
        }

        private static string Location(DeviceUrl url)
        {
            if (url == null)
                return "";
            // TCP devices show IP:port and serial devices their port name; a missing URL gives an
            // empty cell.
            return url.isTCP ? string.Format("{0}:{1}", url.IP, url.Tcp_Port) : url.ComName;
        }

        private static string Licence(int licensed)
        {
            // 2 means licensed and 1 means trial; any other value, 0 included, shows as
            // unlicensed.
            return licensed == 2 ? global::Resources.GlobalTR.License : licensed == 1 ? "Trial" : "Unlicensed";
        }

        public void FillDevices(List<AvailableDevice> list)
        {
            // An answer without a list leaves the table, the selection and the title unchanged.
            if (list == null)
                return;
            lock (DevL)
            {
                DevL.Clear();
                DevL.AddRange(list);
            }
            // The selected IDs are copied before the rows go, so the same devices can be
            // reselected in the new rows.
            List<int> selected = new List<int>();
            for (int i = 0; i < SlcDevice.Count; i++)
                selected.Add(SlcDevice.GetByIndex(i));
            DataGridView t = DevicesPanel.DeviceTable;
            // The refill keeps the selection: the grid's selection events while it is emptied and
            // filled again are not the user's (Mono selects the first row added, its current cell,
            // before its Tag is set, and Selected set below on a row already selected raises none).
            filling = true;
            t.Rows.Clear();
            foreach (AvailableDevice ad in list)
            {
                DeviceUrl url = ad.DeviceUrl;
                // The device-type flags are not in the service's XML: made again from the identify numbers.
                ad.Identify?.Identifycation.SetByIdent(ad.Identify);
                string type = ad.Identify != null ? ad.Identify.Identifycation.GetDeviceTypeString(false) : "-----";
                // Cell order must match DeviceTablePanel's columns. The baud rate is blank for TCP
                // devices, and the counts column reads running/waiting/paused, e.g. 2/1/0.
                int r = t.Rows.Add(ad.DevIdentNmbr.ToString(), type, url != null ? url.deviceAddress.ToString() : "", Location(url),
                    url != null && !url.isTCP ? url.BoundRate.ToString() : "", url?.TimeOut_Connection.ToString(), url?.TimeOut_Byte.ToString(),
                    ad.Notebook?.measName, ad.Notebook?.objekt, Licence(ad.Licensed), ad.ErrorCode, ad.SucDown.ToString(), ad.TotDown.ToString(),
                    ad.DownSucRate, ad.DevSerNr.ToString(), string.Format("{0}/{1}/{2}", ad.kRunning, ad.kWaiting, ad.kPaused), ad.PacketSizeS);
                // Tag holds the device, so the selection handler maps rows back to IDs without
                // parsing cells.
                t.Rows[r].Tag = ad;
                t.Rows[r].Selected = selected.Contains(ad.DevIdentNmbr);
            }
            filling = false;
            // Selected devices that are no longer in the list drop out. With 3 and 7 selected and
            // 7 removed, only 3 stays selected.
            SlcDevice.Set(selected.Where(id => list.Exists(a => a.DevIdentNmbr == id)));
            DevicesPanel.ShowHideLabel(false);
            Text = string.Format("{0} - {1} ({2})", VersionInformation.AssemblyName, global::Resources.GlobalTR.Devices, list.Count);
        }

        private void DeviceTable_SelectionChanged(object sender, EventArgs e)
        {
            if (filling)
                return;
            // IDs are collected in row order, so ids[0] is the topmost selected row, and its
            // operations are the ones asked for.
            List<int> ids = new List<int>();
            foreach (DataGridViewRow row in DevicesPanel.DeviceTable.Rows)
                if (row.Selected && row.Tag is AvailableDevice ad)
                    ids.Add(ad.DevIdentNmbr);
            SlcDevice.Set(ids);
            // With nothing selected, or with the service gone, the operations table is emptied
            // rather than left showing another device.
            if (ids.Count > 0 && ServiceFound)
                queues.Send(Requests.ARCLOOPSTATS, ids[0]);
            else
                FillOperations(null);
        }

        private bool DeviceSelected()
        {
            // Guards every single-device command. It returns false and puts a message in the
            // status bar when nothing is selected.
            if (SlcDevice.Count > 0)
                return true;
            ShowMessage(Translation.NoDeviceSelected);
            return false;
        }

        private void AddDevice_Click(object sender, EventArgs e)
        {
            using (var f = new DeviceUrlForm(Translation.AddDevice, null))
            {
                if (f.ShowDialog(this) != DialogResult.OK)
                    return;
                // The dialog has already closed by now. An invalid URL is reported by ParseUrl and
                // nothing is sent, so the user must start again.
                DeviceUrl url = ParseUrl(f.TB_Url.Text.Trim());
                if (url == null)
                    return;
                MsgBody bd = new MsgBody();
                bd.AvailableDevice = new AvailableDevice(url);
                // The ADDDEVICE answer carries the device list, and Dispatch refills the table
                // with it.
                queues.Send(Requests.ADDDEVICE, bd);
            }
        }

        private void EditDevice_Click(object sender, EventArgs e)
        {
            // Editing takes two steps: this request fetches the device, and its answer opens the
            // dialog in EditDevice.
            if (DeviceSelected())
                queues.Send(Requests.BEGINEDITDEVICE, SlcDevice.GetByIndex(0));
        }

        /// <summary>BEGINEDITDEVICE's answer: the device as the service holds it, to edit and send back (EDITDEVICE).</summary>
        private void EditDevice(AvailableDevice ad)
        {
            if (ad == null)
                return;
            using (var f = new DeviceUrlForm(Translation.EditDevice, ad.DeviceUrl?.UrlString))
            {
                if (f.ShowDialog(this) != DialogResult.OK)
                    return;
                // With an invalid URL, ad.DeviceUrl stays null and no EDITDEVICE is sent.
                ad.DeviceUrl = ParseUrl(f.TB_Url.Text.Trim());
                if (ad.DeviceUrl == null)
                    return;
                MsgBody bd = new MsgBody();
                bd.AvailableDevice = ad;
                // The device ID travels as the third argument, as in every per-device request
                // here.
                queues.Send(Requests.EDITDEVICE, bd, ad.DevIdentNmbr);
            }
        }

        /// <summary>The URL the user typed, or null (said in the status bar) when it is not a valid device URL.</summary>
        private DeviceUrl ParseUrl(string url)
        {
            try
            {
                // The DeviceUrl constructor does the parsing and throws on bad text. The exception
                // is logged only at debug level.
                return new DeviceUrl(url);
            }
            catch (Exception ex)
            {
                log.Debug(ex);
                ShowMessage(string.Format(global::Resources.GlobalTR.TheUrl0IsNotValid, url));
                return null;
            }
        }

        private void RemoveDevice_Click(object sender, EventArgs e)
        {
            if (!DeviceSelected())
                return;
            // The confirmation names the device from the local list, or only its ID when the list
            // lacks it.
            AvailableDevice ad = GetDeviceFromL(SlcDevice.GetByIndex(0));
            if (MessageBox.Show(this, string.Format("{0}: {1}?", Translation.RemoveDevice, ad != null ? ad.ToString() : SlcDevice.GetByIndex(0).ToString()),
                Translation.RemoveDevice, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                queues.Send(Requests.REMOVEDEVICE, SlcDevice.GetByIndex(0));
        }

        private void Identify_Click(object sender, EventArgs e)
        {
            if (DeviceSelected())
                queues.Send(Requests.IDENTIFY, SlcDevice.GetByIndex(0));
        }

        private void Status_Click(object sender, EventArgs e)
        {
            if (DeviceSelected())
                queues.Send(Requests.GETSTATUS, SlcDevice.GetByIndex(0));
        }

        private void Time_Click(object sender, EventArgs e)
        {
            if (DeviceSelected())
                queues.Send(Requests.GETTIME, SlcDevice.GetByIndex(0));
        }

        /// <summary>GETTIME's answer: in the adjust-time panel when it is open, else in its own window.</summary>
        private void ShowTime(MsgBody bd)
        {
            // The device clock comes from the RTC structure in local time; it is null when the
            // answer has none.
            DateTime? time = bd.SmpRTCTime != null ? bd.SmpRTCTime.deviceDateLocal : (DateTime?)null;
            if (AdjustForm != null && !AdjustForm.IsDisposed)
            {
                AdjustForm.PANEL_AdjTime.ShowDeviceTime(time);
                AdjustForm.PANEL_AdjTime.ShowResult(bd.ServiceMessage);
                return;
            }
            if (time == null)
            {
                ShowMessage(bd.ServiceMessage);
                return;
            }
            // The difference is device time minus PC time. A device showing 12:00:03 against
            // 12:00:00 here gives 3.0 s, and the value is negative when the device is behind.
            ShowMessage(string.Format("{0}: {1:dd/MM/yyyy HH:mm:ss}  ({2}: {3:0.0} s)", global::Resources.GlobalTR.DeviceTime, time.Value,
                global::Resources.GlobalTR.TimeDifference, (time.Value - DateTime.Now).TotalSeconds));
        }

        #endregion Devices

        #region Operations

        public void FillOperations(List<RunningArcloop> list)
        {
            // A null list, as when no device is selected, becomes empty. That clears the table and
            // the schedule's source.
            loops = list ?? new List<RunningArcloop>();
            DataGridView t = OperPanel.OperationsTable;
            t.Rows.Clear();
            foreach (RunningArcloop rl in loops)
            {
                ArcDown ad = rl.ArcDown;
                // Entries without ArcDown get no row but stay in loops.
                if (ad == null)
                    continue;
                LoopStats st = rl.LoopStats;
                // OpType 1 shows as actual data and every other operation by its archive type.
                // Statistics cells stay blank when LoopStats is missing.
                int r = t.Rows.Add(ad.LoopID.ToString(), ad.OpType == 1 ? global::Resources.GlobalTR.ActualData : ad.ArcType.ToString(), ad.DownMethod.ToString(),
                    ad.DB?.ToString(), ad.DownDest.ToString(), ad.LoopRepeatTime.ToString(), st?.IDT.ToString(), st?.Progress.ToString(),
                    st?.SucDownload.ToString(), st?.TotalDownload.ToString(), ad.ToFile?.ToString(), st?.StatusResult);
                t.Rows[r].Tag = rl;
            }
        }

        private RunningArcloop SelectedLoop()
        {
            DataGridView t = OperPanel.OperationsTable;
            // The first selected row that holds a loop wins. Without one, the current cell's row
            // is used, which may give null.
            foreach (DataGridViewRow row in t.SelectedRows)
                if (row.Tag is RunningArcloop rl)
                    return rl;
            return t.CurrentRow?.Tag as RunningArcloop;
        }

        private void AddLoop_Click(object sender, EventArgs e)
        {
            if (!DeviceSelected())
                return;
            // Defaults for a new operation: start now, repeat every 15 (minutes, as the schedule
            // reads it), download method OnlyLast.
            ArcDown ad = new ArcDown();
            ad.StartTime = DateTime.Now;
            ad.LoopRepeatTime = 15;
            ad.DownMethod = EZpusobStahovani.OnlyLast;
            // The dialog edits ad itself. The operation is sent only after OK.
            using (var f = new PropertiesForm(global::Resources.GlobalTR.NewOperation, ad, true))
            {
                if (f.ShowDialog(this) != DialogResult.OK)
                    return;
            }
            MsgBody bd = new MsgBody();
            bd.ArcDown = ad;
            queues.Send(Requests.ARCLOOP, bd, SlcDevice.GetByIndex(0));
        }

        private void EditLoop_Click(object sender, EventArgs e)
        {
            RunningArcloop rl = SelectedLoop();
            // Nothing happens, not even a message, when no operation is chosen. The selection
            // check comes only after that.
            if (rl == null || !DeviceSelected())
                return;
            MsgBody bd = new MsgBody();
            bd.ArcDown = rl.ArcDown;
            bd.RunningArcloop = rl;
            queues.Send(Requests.BEGINEDITLOOP, bd, SlcDevice.GetByIndex(0));
        }

        /// <summary>BEGINEDITLOOP's answer: the operation as the service runs it, to edit and send back (EDITLOOP).</summary>
        private void EditLoop(int device, RunningArcloop rl)
        {
            if (rl.ArcDown == null)
                return;
            using (var f = new PropertiesForm(global::Resources.GlobalTR.EditOperation, rl.ArcDown, true))
            {
                if (f.ShowDialog(this) != DialogResult.OK)
                    return;
            }
            MsgBody bd = new MsgBody();
            bd.ArcDown = rl.ArcDown;
            bd.RunningArcloop = rl;
            queues.Send(Requests.EDITLOOP, bd, device);
        }

        private void StartStopLoop_Click(object sender, EventArgs e)
        {
            RunningArcloop rl = SelectedLoop();
            if (rl == null || !DeviceSelected())
                return;
            MsgBody bd = new MsgBody();
            bd.RunningArcloop = rl;
            bd.ArcDown = rl.ArcDown;
            // The paused flag picks the command: a paused operation is started, and any other,
            // including one without ArcDown, is stopped.
            queues.Send(rl.ArcDown != null && rl.ArcDown.isPaused ? Requests.STARTLOOP : Requests.STOPLOOP, bd, SlcDevice.GetByIndex(0));
            // The service doesn't answer STARTLOOP / STOPLOOP: the operations are asked for again.
            queues.Send(Requests.ARCLOOPSTATS, SlcDevice.GetByIndex(0));
        }

        private void RemoveLoop_Click(object sender, EventArgs e)
        {
            if (SelectedLoop() == null || !DeviceSelected())
                return;
            // REMOVEARCLOOP takes the IDs of the operations to remove (ListInt) and isn't answered.
            MsgBody bd = new MsgBody();
            bd.ListInt = new List<int>();
            foreach (DataGridViewRow row in OperPanel.OperationsTable.SelectedRows)
                if (row.Tag is RunningArcloop rl && rl.ArcDown != null)
                    bd.ListInt.Add(rl.ArcDown.LoopID);
            // Without selected rows (only a current cell), the current row's operation is removed.
            if (bd.ListInt.Count == 0)
                bd.ListInt.Add(SelectedLoop().ArcDown.LoopID);
            queues.Send(Requests.REMOVEARCLOOP, bd, SlcDevice.GetByIndex(0));
            // The table is refreshed right away, since no answer to the removal comes back.
            queues.Send(Requests.ARCLOOPSTATS, SlcDevice.GetByIndex(0));
        }

        #endregion Operations

        #region Panels

        private Form ShowInForm(Control panel, string title, Size size)
        {
            // The panel fills a modeless window owned by this one. The Form is returned so callers
            // can hook FormClosed or add controls.
            Form f = new XtraForm { Text = title, ClientSize = size, StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false };
            panel.Dock = DockStyle.Fill;
            f.Controls.Add(panel);
            f.Show(this);
            return f;
        }

        private void Alarms_Click(object sender, EventArgs e)
        {
            if (!DeviceSelected())
                return;
            // A new panel is made each time, and the field points at the latest one, so only that
            // panel gets the alarm answers. The same holds for every panel field below.
            AlarmTable = new PNL_AlarmTable(this);
            ShowInForm(AlarmTable, global::Resources.GlobalTR.AlarmsConfiguration, new Size(900, 480));
            queues.Send(Requests.ALARM_GETALLARMS, SlcDevice.GetByIndex(0));
        }

        private void TimeSync_Click(object sender, EventArgs e)
        {
            TimeSyncForm = new TimeSyncOpsForm();
            TimeSyncForm.timeSyncOpsPanel1.BTN_Save.Click += TimeSyncSave_Click;
            TimeSyncForm.Show(this);
            queues.Send(Requests.GETTIMESYNCLIST);
        }

        /// <summary>Time synchronization Save: each listed device's setting (checked: its interval; unchecked: none) to the service.</summary>
        private void TimeSyncSave_Click(object sender, EventArgs e)
        {
            TimeSyncOpsPanel p = TimeSyncForm.timeSyncOpsPanel1;
            List<int> synced = p.GetSyncedDevices();
            foreach (int id in p.GetDevices())
            {
                MsgBody bd = new MsgBody();
                TimeSync ts = p.GetSetting(id);
                // A device left unchecked, or one without a setting, gets a body without TimeSync.
                // A checked one carries its setting and the URL from the local list, which is null
                // if the device is gone.
                if (ts != null && synced.Contains(id))
                {
                    ts.DeviceUrl = GetDeviceFromL(id)?.DeviceUrl;
                    bd.TimeSync = ts;
                }
                queues.Send(Requests.SETTIMESYNCOPS, bd, id);
            }
            // The list is asked for again, so the panel shows what the service now holds.
            queues.Send(Requests.GETTIMESYNCLIST);
        }

        private void AdjustTime_Click(object sender, EventArgs e)
        {
            if (!DeviceSelected())
                return;
            // id is fixed when the window opens, so its buttons keep acting on that device even
            // after the selection changes.
            int id = SlcDevice.GetByIndex(0);
            AdjustForm = new AdjustTimeForm();
            AdjustTimePanel p = AdjustForm.PANEL_AdjTime;
            p.LBL_Device.Text = GetDeviceFromL(id)?.ToString();
            p.BTN_GetTime.Click += (s, a) => queues.Send(Requests.GETTIME, id);
            p.BTN_Adjust.Click += (s, a) => queues.Send(Requests.ADJUSTTIME, id);
            p.BTN_SetTime.Click += (s, a) =>
            {
                MsgBody bd = new MsgBody();
                bd.SmpRTCTime = new SmpRTCTime();
                // The picked time is local and goes out as UTC. On a PC at UTC+1, 10:00 is sent as
                // 09:00.
                bd.SmpRTCTime.deviceDateUTC = p.DTP_Time.Value.ToUniversalTime();
                queues.Send(Requests.SETTIME, bd, id);
            };
            AdjustForm.Show(this);
            // The first read; its answer fills the panel through ShowTime.
            queues.Send(Requests.GETTIME, id);
        }

        private void ActualData_Click(object sender, EventArgs e)
        {
            if (!DeviceSelected())
                return;
            AvailableDevice ad = GetDeviceFromL(SlcDevice.GetByIndex(0));
            // Actual data needs a device that is in the list, identified, and has a notebook.
            // Otherwise the status bar points to Identify.
            if (ad == null || ad.Identify == null || ad.Notebook == null)
            {
                ShowMessage(global::Resources.GlobalTR.Identify + ": " + (ad != null ? ad.ToString() : ""));
                return;
            }
            PNL_ActualData p = new PNL_ActualData(ad, this);
            ActualDataPanels.Add(p);
            Form f = ShowInForm(p, global::Resources.GlobalTR.ActualData + " - " + ad, new Size(520, 600));
            f.FormClosed += (s, a) => ActualDataPanels.Remove(p);
        }

        private void Weather_Click(object sender, EventArgs e)
        {
            WeatherPanel = new PNL_ActualWeather();
            ShowInForm(WeatherPanel, global::Resources.GlobalTR.ActualWeather, new Size(760, 520));
            queues.Send(Requests.WEATHER_GETALL);
        }

        private void Topology_Click(object sender, EventArgs e)
        {
            if (!DeviceSelected())
                return;
            TopologyForm = new FRM_Topology();
            TopologyForm.pnL_Topology1.main = this;
            TopologyForm.Text = global::Resources.GlobalTR.Topology;
            TopologyForm.Show(this);
            queues.Send(Requests.DEBUG_TOPOLOGYLIST);
        }

        /// <summary>
        /// The schedule: one row per device on the 24 h time base, a bar for each of its operations
        /// from its start time, repeated every repeat time.
        /// </summary>
        private void Schedule_Click(object sender, EventArgs e)
        {
            if (!DeviceSelected())
                return;
            Panels.Sched.PNL_TimeBase tb = new Panels.Sched.PNL_TimeBase { Dock = DockStyle.Top };
            Panels.Sched.PNL_Dev p = new Panels.Sched.PNL_Dev { Dock = DockStyle.Top };
            p.l_devname.Text = GetDeviceFromL(SlcDevice.GetByIndex(0))?.ToString();
            Form f = new XtraForm { Text = Translation.Schedule, ClientSize = new Size(1000, 300), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false };
            f.Controls.Add(p);
            f.Controls.Add(tb);
            f.Show(this);
            f.PerformLayout();
            // Only the first selected device's operations are drawn, from loops as last received,
            // even though one device row is made.
            foreach (RunningArcloop rl in loops)
            {
                if (rl.ArcDown == null)
                    continue;
                Control row = p.CreateNewTaskPanel(rl.ArcDown.ArcType.ToString());
                TimeSpan start = rl.ArcDown.StartTime.TimeOfDay;
                // The repeat time is read as minutes, at least 1. Without that floor, a 0 would
                // keep the loop below from ever advancing.
                TimeSpan rep = TimeSpan.FromMinutes(Math.Max(1, rl.ArcDown.LoopRepeatTime));
                // Bars run from the start time of day up to midnight. A start of 22:30 with a
                // 45-minute repeat gives bars at 22:30 and 23:15 only, each min(repeat, 5) minutes
                // long.
                for (TimeSpan t = start; t < TimeSpan.FromDays(1); t += rep)
                    p.CreateLabel(rl.ArcDown.LoopID.ToString(), tb, row, t, TimeSpan.FromMinutes(Math.Min(rep.TotalMinutes, 5)));
            }
        }

        private void DevConfig_Click(object sender, EventArgs e)
        {
            if (!DeviceSelected())
                return;
            int id = SlcDevice.GetByIndex(0);
            ConfigForm = new DevConfigForm();
            ConfigForm.Text = Translation.DeviceConfiguration + " - " + GetDeviceFromL(id);
            ConfigForm.BTN_receive.Click += (s, a) => queues.Send(Requests.GETSMPCONFIG, id);
            // Send writes the shown configuration and modem string (the service's SETSMPCONFIG takes both).
            ConfigForm.BTN_send.Click += (s, a) =>
            {
                // Nothing is sent while no configuration panel is shown.
                if (ConfigForm.PANEL_SmpConfig != null)
                    queues.Send(Requests.SETSMPCONFIG, new MsgBody { SmpConfig = ConfigForm.PANEL_SmpConfig.config, SmpModemInitString = ConfigForm.PANEL_SmpConfig.modemInitString }, id);
            };
            ConfigForm.Show(this);
            queues.Send(Requests.GETSMPCONFIG, id);
        }

        private void MQTT_Click(object sender, EventArgs e)
        {
            // panel keeps this window's own panel for its Save button, even after a later window
            // replaces MQTTPanel.
            PNL_MQTT panel = MQTTPanel = new PNL_MQTT(this);
            Form f = ShowInForm(MQTTPanel, global::Resources.GlobalTR.MQTTConfiguration, new Size(640, 520));
            Button save = new Button { Text = global::Resources.GlobalTR.Save, Dock = DockStyle.Bottom, Name = "BTN_SaveMQTT" };
            save.Click += (s, a) =>
            {
                MsgBody bd = new MsgBody();
                bd.MQTTSettting = panel.MQTTConfig;
                queues.Send(Requests.MQTT_SETSETTING, bd);
            };
            f.Controls.Add(save);
            // The MQTT_GETSETTING answer is what fills the panel, in Dispatch.
            MQTTPanel.GetSetting();
        }

        /// <summary>The SMTP configuration link of the export panel: the application setup on its SMTP page.</summary>
        public void alarmsettingsmtplink_Click(object sender, EventArgs e)
        {
            Create_FRM_AppSetup(1);
        }

        /// <summary>
        /// The application setup the alarm panel opens: page 1 the SMTP settings (GETMAILNTF /
        /// SETMAILNTF), page 2 the e-mail groups (GETMAILGROUPS / MAILGROUPSETTING). Returns the e-mail
        /// groups as they stand after it closes with OK, or null when it was cancelled or the service
        /// didn't answer.
        /// </summary>
        public List<EmailGroupS> Create_FRM_AppSetup(int page)
        {
            // The groups are fetched for both pages. Page 1 returns them unchanged after saving
            // the SMTP settings.
            Msg groups = Await(Requests.GETMAILGROUPS, new MsgBody());
            List<EmailGroupS> list = groups?.bd?.ListEmailGroups ?? new List<EmailGroupS>();
            if (page == 1)
            {
                Msg mail = Await(Requests.GETMAILNTF, new MsgBody());
                // With no SMTP answer within 5 s, nothing opens.
                if (mail == null)
                    return null;
                MailStruct ms = mail.bd?.MailStruct ?? new MailStruct();
                using (var f = new PropertiesForm(global::Resources.GlobalTR.SMTPConfiguration, ms, true))
                {
                    if (f.ShowDialog(this) != DialogResult.OK)
                        return null;
                }
                MsgBody bd = new MsgBody();
                bd.MailStruct = ms;
                queues.Send(Requests.SETMAILNTF, bd);
                return list;
            }
            else
            {
                // Any page other than 1 is the groups page, and it opens only if the groups answer
                // arrived.
                if (groups == null)
                    return null;
                // The list is wrapped as a property so the properties dialog can edit it, and it
                // is read back from the holder after OK.
                var holder = new EmailGroupsHolder { EmailGroups = list };
                using (var f = new PropertiesForm(global::Resources.GlobalTR.EmailGroups, holder, true))
                {
                    if (f.ShowDialog(this) != DialogResult.OK)
                        return null;
                }
                MsgBody bd = new MsgBody();
                bd.ListEmailGroups = holder.EmailGroups;
                queues.Send(Requests.MAILGROUPSETTING, bd);
                return holder.EmailGroups;
            }
        }

        public class EmailGroupsHolder
        {
            public List<EmailGroupS> EmailGroups { get; set; }
        }

        /// <summary>Sends a request and waits (keeping the window alive) up to 5 s for its answer.</summary>
        private Msg Await(string req, MsgBody bd)
        {
            int id;
            lock (awaited)
            {
                // Sending and registering happen under the lock ReceiveMsg also takes. An answer
                // arriving right after Send therefore still finds its ID and is not dispatched.
                id = queues.Send(req, bd);
                if (id < 0)
                    return null;
                if (!awaited.ContainsKey(id))
                    awaited[id] = null;
            }
            DateTime end = DateTime.Now.AddSeconds(5);
            // Polls every 20 ms for up to 5 s. DoEvents keeps the window painting and lets other
            // posted answers run meanwhile, so a handler may enter Await again.
            while (DateTime.Now < end)
            {
                lock (awaited)
                {
                    if (awaited[id] != null)
                    {
                        Msg m = awaited[id];
                        awaited.Remove(id);
                        return m;
                    }
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // On timeout the slot goes away, so a late answer is dispatched normally, and Pairing
            // is told the ID expired.
            lock (awaited)
                awaited.Remove(id);
            queues.Pairing.Expired(id);
            ShowMessage(string.Format(Translation.ServiceCannotBeReached, ServiceName));
            return null;
        }

        #endregion Panels

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The timer stops first, so no tick sends through the queues after they are closed.
            timerService.Enabled = false;
            queues.Close();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Builds the menus, toolbar, status bar and split tables in code; the timer's 1000 ms
        /// interval is what makes ticks count seconds. SC_Main is added first because WinForms
        /// docks later-added controls first: the strips take the edges and the split area fills the
        /// rest, with the menu above the toolbar.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            timerService = new Timer { Interval = 1000 };
            timerService.Tick += timerService_Tick;

            MS_Main = new MenuStrip { Name = "MS_Main" };
            ToolStripMenuItem devices = new ToolStripMenuItem(global::Resources.GlobalTR.Devices) { Name = "MI_Devices" };
            devices.DropDownItems.Add(new ToolStripMenuItem(Translation.AddDevice, null, AddDevice_Click) { Name = "MI_AddDevice" });
            devices.DropDownItems.Add(new ToolStripMenuItem(Translation.EditDevice, null, EditDevice_Click) { Name = "MI_EditDevice" });
            devices.DropDownItems.Add(new ToolStripMenuItem(Translation.RemoveDevice, null, RemoveDevice_Click) { Name = "MI_RemoveDevice" });
            devices.DropDownItems.Add(new ToolStripSeparator());
            devices.DropDownItems.Add(new ToolStripMenuItem(global::Resources.GlobalTR.Exit, null, (s, e) => Close()) { Name = "MI_Exit" });
            ToolStripMenuItem ops = new ToolStripMenuItem(Translation.Operations) { Name = "MI_Operations" };
            ops.DropDownItems.Add(new ToolStripMenuItem(global::Resources.GlobalTR.AlarmsConfiguration, null, Alarms_Click) { Name = "MI_Alarms" });
            ops.DropDownItems.Add(new ToolStripMenuItem(global::Resources.GlobalTR.TimeSynchronization, null, TimeSync_Click) { Name = "MI_TimeSync" });
            ops.DropDownItems.Add(new ToolStripMenuItem(global::Resources.GlobalTR.AdjustTime, null, AdjustTime_Click) { Name = "MI_AdjustTime" });
            ops.DropDownItems.Add(new ToolStripMenuItem(Translation.Schedule, null, Schedule_Click) { Name = "MI_Schedule" });
            ops.DropDownItems.Add(new ToolStripMenuItem(Translation.DeviceConfiguration, null, DevConfig_Click) { Name = "MI_DevConfig" });
            ToolStripMenuItem view = new ToolStripMenuItem(global::Resources.GlobalTR.View) { Name = "MI_View" };
            view.DropDownItems.Add(new ToolStripMenuItem(global::Resources.GlobalTR.ActualData, null, ActualData_Click) { Name = "MI_ActualData" });
            view.DropDownItems.Add(new ToolStripMenuItem(global::Resources.GlobalTR.ActualWeather, null, Weather_Click) { Name = "MI_Weather" });
            view.DropDownItems.Add(new ToolStripMenuItem(global::Resources.GlobalTR.Topology, null, Topology_Click) { Name = "MI_Topology" });
            ToolStripMenuItem settings = new ToolStripMenuItem(global::Resources.GlobalTR.Settings) { Name = "MI_Settings" };
            settings.DropDownItems.Add(new ToolStripMenuItem(global::Resources.GlobalTR.MQTTConfiguration, null, MQTT_Click) { Name = "MI_MQTT" });
            settings.DropDownItems.Add(new ToolStripMenuItem(global::Resources.GlobalTR.SMTPConfiguration, null, alarmsettingsmtplink_Click) { Name = "MI_SMTP" });
            settings.DropDownItems.Add(new ToolStripMenuItem(global::Resources.GlobalTR.EmailGroups, null, (s, e) => Create_FRM_AppSetup(2)) { Name = "MI_EmailGroups" });
            MS_Main.Items.AddRange(new ToolStripItem[] { devices, ops, view, settings });

            TS_Devices = new ToolStrip { Name = "TS_Devices" };
            TS_BTN_Add = new ToolStripButton(global::Resources.GlobalTR.Add, null, AddDevice_Click, "TS_BTN_Add");
            TS_BTN_Edit = new ToolStripButton(global::Resources.GlobalTR.Edit, null, EditDevice_Click, "TS_BTN_Edit");
            TS_BTN_Remove = new ToolStripButton(global::Resources.GlobalTR.Remove, null, RemoveDevice_Click, "TS_BTN_Remove");
            TS_BTN_Identify = new ToolStripButton(global::Resources.GlobalTR.Identify, null, Identify_Click, "TS_BTN_Identify");
            TS_BTN_Status = new ToolStripButton(global::Resources.GlobalTR.Status, null, Status_Click, "TS_BTN_Status");
            TS_BTN_Time = new ToolStripButton(global::Resources.GlobalTR.Time, null, Time_Click, "TS_BTN_Time");
            TS_Devices.Items.AddRange(new ToolStripItem[] { TS_BTN_Add, TS_BTN_Edit, TS_BTN_Remove, new ToolStripSeparator(), TS_BTN_Identify, TS_BTN_Status, TS_BTN_Time });

            SS_Status = new StatusStrip();
            LBL_Service = new ToolStripStatusLabel { Name = "LBL_Service" };
            LBL_Message = new ToolStripStatusLabel { Name = "LBL_Message", Spring = true, TextAlign = ContentAlignment.MiddleLeft };
            SS_Status.Items.AddRange(new ToolStripItem[] { LBL_Service, LBL_Message });

            DevicesPanel = new DeviceTablePanel { Dock = DockStyle.Fill, Name = "DevicesPanel" };
            DevicesPanel.DeviceTable.SelectionChanged += DeviceTable_SelectionChanged;
            OperPanel = new OperationsPanel { Dock = DockStyle.Fill, Name = "OperPanel" };
            OperPanel.TS_BTN_AddLoop.Click += AddLoop_Click;
            OperPanel.TS_BTN_EditLoop.Click += EditLoop_Click;
            OperPanel.TS_BTN_RemoveLoop.Click += RemoveLoop_Click;
            OperPanel.TS_BTN_Alarms.Click += Alarms_Click;
            OperPanel.OperationsTable.CellDoubleClick += (s, e) => StartStopLoop_Click(s, e);
            ContextMenuStrip loopMenu = new ContextMenuStrip();
            loopMenu.Items.Add(global::Resources.GlobalTR.Start + " / " + global::Resources.GlobalTR.Stop, null, StartStopLoop_Click).Name = "MI_StartStopLoop";
            OperPanel.OperationsTable.ContextMenuStrip = loopMenu;

            SC_Main = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal, Name = "SC_Main" };
            SC_Main.Panel1.Controls.Add(DevicesPanel);
            SC_Main.Panel2.Controls.Add(OperPanel);

            Controls.Add(SC_Main);
            Controls.Add(TS_Devices);
            Controls.Add(MS_Main);
            Controls.Add(SS_Status);
            MainMenuStrip = MS_Main;
            ClientSize = new Size(1100, 700);
            SC_Main.SplitterDistance = 380;
            Name = "Devices_Form";
            Text = VersionInformation.AssemblyName;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
