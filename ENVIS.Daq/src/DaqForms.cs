/*
 * Windows Forms windows that work with a metering device through a DeviceManager. They cover
 * device values, raw and AT terminals, TCP and UDP debug tools, a repeated identification test, an
 * XML editor of device structures, archive downloads, a wizard and management windows. Reads and
 * writes go through the DeviceManager or through ServiceFacade.instance.DeviceProvider, and
 * settings such as ports and file names are kept with RegENVIS under "DAQ" keys. DaqDownload.Start
 * stores its DownloadManager in devM.dowMan, which the download windows read back in their
 * completion handlers through DaqDownload.Result. MultipleDownloadForm chains devices by calling
 * Next again from each download's completion handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ENVIS.Business;
using QUADETOR.Communication;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Resources;

namespace ENVIS.Daq
{
    /// <summary>A small "please wait" window: label1 says what is going on.</summary>
    public class MessageForm : XtraForm
    {
        /// <summary>
        /// Public so the caller sets the text; it fills the window and is centred both ways.
        /// </summary>
        public Label label1;

        /// <summary>
        /// The border is fixed and there is no control box, so the user cannot close the window
        /// from its title bar; the code that shows it must close it.
        /// </summary>
        public MessageForm()
        {
            label1 = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ClientSize = new Size(360, 110);
        }
    }

    /// <summary>
    /// A window of device values: empty (a host for a panel, as the METEX graph), or the values of a structure by
    /// name (electricity meter data, status, identification...). With refresh, the structure is read from the
    /// device again every second, so the values follow the device.
    /// </summary>
    public class FormDeviceActData : XtraForm
    {
        /// <summary>
        /// The constructor that takes a kind maps MAIN to SmpActData and every other value, ALIP
        /// and JALTARO alike, to SmpJaltaroActData.
        /// </summary>
        public enum EWinType { MAIN, ALIP, JALTARO }

        /// <summary>
        /// Null when the empty constructor is used; the refresh timer is then never created,
        /// because it needs a device manager.
        /// </summary>
        readonly DeviceManager devM;
        /// <summary>
        /// The structure type that every refresh reads; it stays null when neither a type nor data
        /// was given.
        /// </summary>
        readonly Type type;
        /// <summary>
        /// Created only when refreshing applies, and stopped and disposed when the window closes.
        /// </summary>
        readonly Timer timer;
        /// <summary>
        /// Replaced as a whole on every Show, never updated in place.
        /// </summary>
        SettingFormManaged.StructureGrid grid;

        /// <summary>
        /// Sets only size and position; the other constructors chain to it, so these settings are
        /// made once.
        /// </summary>
        public FormDeviceActData()
        {
            ClientSize = new Size(640, 480);
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>The actual data of the kind wt, read from the device and refreshed.</summary>
        public FormDeviceActData(DeviceManager devM, EWinType wt)
            : this(devM, wt == EWinType.MAIN ? (object)typeof(SmpActData) : typeof(SmpJaltaroActData), true)
        {
            // Replaces the structure-type title that the chained constructor set.
            Text = wt.ToString();
        }

        /// <summary>The values of data (a structure, or a structure type read from the device); refresh: read again every second.</summary>
        public FormDeviceActData(DeviceManager devM, object data, bool refresh) : this()
        {
            this.devM = devM;
            // A Type argument is used as it is; for data, its runtime type is used. With null
            // data, type stays null, so the title is empty and no timer starts.
            type = data as Type ?? (data != null ? data.GetType() : null);
            // A type alone is read at once, so the window is not empty until the first tick; if
            // that read fails, Show gets null and adds no grid.
            if (data is Type)
                data = Read();
            Text = type != null ? type.Name : "";
            Show(data);
            // Only QuadetorStructure types can be read again, so any other data is shown once as a
            // snapshot.
            if (refresh && devM != null && type != null && typeof(QuadetorStructure).IsAssignableFrom(type))
            {
                // This is the Windows Forms timer, so Tick runs on the UI thread and Show can
                // replace controls directly; each read runs synchronously on that thread.
                timer = new Timer() { Interval = 1000 };
                timer.Tick += delegate { Show(Read()); };
                timer.Start();
                // Stopping the timer on close keeps ticks from reading the device and adding
                // controls after the window is gone.
                FormClosed += delegate { timer.Stop(); timer.Dispose(); };
            }
        }

        /// <summary>
        /// Returns null on any failure after logging it; Show ignores null, so a failed refresh
        /// keeps the last values on screen.
        /// </summary>
        object Read()
        {
            try
            {
                return ServiceFacade.instance.DeviceProvider.GetSmpData(devM.deviceUrl, type, devM.encryptM, devM);
            }
            catch (Exception ex)
            {
                Zapamatuj.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// The old grid is removed and disposed before the new one is added, so one grid at a time
        /// fills the window and old controls do not pile up.
        /// </summary>
        void Show(object data)
        {
            if (data == null)
                return;
            if (grid != null)
            {
                Controls.Remove(grid);
                grid.Dispose();
            }
            grid = new SettingFormManaged.StructureGrid(data, false) { Dock = DockStyle.Fill };
            Controls.Add(grid);
        }
    }

    /// <summary>
    /// A raw terminal on the device's channel (the connection panel's address): the typed text (or hex bytes
    /// written as "#01 02 ...") is sent as it is and the answer is shown in hex and text.
    /// </summary>
    public class TerminalForm : XtraForm
    {
        /// <summary>
        /// The device manager supplies the encryption manager for opening and closing the channel.
        /// </summary>
        protected readonly DeviceManager devM;
        protected readonly DeviceUrl url;
        protected readonly TextBox tSend;
        protected readonly TextBox tLog;
        /// <summary>
        /// Opened on the first Send, reused while open, reopened when found closed, and closed when
        /// the window closes.
        /// </summary>
        AbstractChannel channel;

        public TerminalForm(DeviceManager devM, DeviceUrl url, string caption)
        {
            this.devM = devM;
            this.url = url;
            Text = caption + " " + url;
            tLog = new TextBox() { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical, ReadOnly = true, Font = new Font(FontFamily.GenericMonospace, 9) };
            tSend = new TextBox() { Dock = DockStyle.Bottom };
            // SuppressKeyPress keeps Enter from reaching the text box, so only Send handles it.
            tSend.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.SuppressKeyPress = true; Send(tSend.Text); } };
            Button bSend = new Button() { Text = GlobalTR.Send, Dock = DockStyle.Bottom };
            bSend.Click += delegate { Send(tSend.Text); };
            // Docked controls are laid out from the last added back to the first, so bSend sits at
            // the very bottom, tSend just above it, and tLog fills the rest.
            Controls.Add(tLog);
            Controls.Add(tSend);
            Controls.Add(bSend);
            ClientSize = new Size(600, 400);
            // This calls the private Close(AbstractChannel) overload, not Form.Close, so the open
            // channel is released with the window.
            FormClosed += delegate { Close(channel); };
        }

        /// <summary>
        /// "#01 0a FF" gives the bytes 01, 0A, FF; only spaces separate the tokens. A token that is
        /// not hex, or is above FF, throws, and Send logs the error. "#" alone gives an empty
        /// array, and text without '#' is sent as ASCII.
        /// </summary>
        protected virtual byte[] ToBytes(string text)
        {
            if (text.StartsWith("#"))
            {
                List<byte> b = new List<byte>();
                foreach (string h in text.Substring(1).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    b.Add(Convert.ToByte(h, 16));
                return b.ToArray();
            }
            return Encoding.ASCII.GetBytes(text);
        }

        /// <summary>
        /// The bytes are converted before the channel is opened, so bad input fails without
        /// touching the channel.
        /// </summary>
        protected void Send(string text)
        {
            try
            {
                byte[] data = ToBytes(text);
                if (channel == null || !channel.isOpen)
                {
                    channel = CommunicationChannelFactory.GetAbstractChannel(url);
                    channel.open(devM.encryptM);
                }
                // The sent bytes are logged in BitConverter form, for example "> 01-0A-FF".
                tLog.AppendText("> " + BitConverter.ToString(data) + Environment.NewLine);
                List<MessageRaw> answer = channel.communicate(new MessageRaw(data), 300);
                // A null answer logs nothing; otherwise each answer gets one line with its hex
                // form and then the same bytes as ASCII text.
                if (answer != null)
                    foreach (MessageRaw a in answer)
                        tLog.AppendText("< " + BitConverter.ToString(a.bytes) + "  " + Encoding.ASCII.GetString(a.bytes) + Environment.NewLine);
            }
            catch (Exception ex)
            {
                // Every failure, whether in conversion, opening or communication, becomes a "!"
                // line, and the window stays usable.
                tLog.AppendText("! " + ex.Message + Environment.NewLine);
            }
        }

        /// <summary>
        /// Errors are swallowed because this runs while the window closes and there is nowhere left
        /// to report them.
        /// </summary>
        void Close(AbstractChannel c)
        {
            try
            {
                if (c != null)
                    c.close(devM.encryptM);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>The AT-command terminal of a modem behind the device: each line goes out with a carriage return.</summary>
    public class ATdebugForm : TerminalForm
    {
        /// <summary>
        /// The title reads "AT" followed by the URL.
        /// </summary>
        public ATdebugForm(DeviceManager devM, DeviceUrl url) : base(devM, url, "AT")
        {
        }

        /// <summary>
        /// Every line gets a carriage return and there is no '#' hex mode: "AT" goes out as
        /// 41-54-0D.
        /// </summary>
        protected override byte[] ToBytes(string text)
        {
            return Encoding.ASCII.GetBytes(text + "\r");
        }
    }

    /// <summary>Server debug: listens on a TCP port of this PC and shows what connecting devices send.</summary>
    public class ServerDebugForm : XtraForm
    {
        readonly TextBox tPort, tLog;
        /// <summary>
        /// Replaced on every Start; the window's close handler stops the current one.
        /// </summary>
        TcpListener listener;

        public ServerDebugForm()
        {
            Text = "Server";
            // The last port used comes from the registry, with "2101" as its default.
            tPort = new TextBox() { Dock = DockStyle.Top, Text = RegENVIS.Read("DAQ", "ServerPort", "2101") };
            Button bStart = new Button() { Dock = DockStyle.Top, Text = GlobalTR.Start };
            tLog = new TextBox() { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical, ReadOnly = true };
            bStart.Click += delegate { Start(); };
            Controls.Add(tLog);
            Controls.Add(bStart);
            Controls.Add(tPort);
            ClientSize = new Size(520, 380);
            // Stopping the listener makes a pending accept end with an exception, and Accepted
            // logs that exception's message.
            FormClosed += delegate { if (listener != null) listener.Stop(); };
        }

        /// <summary>
        /// The previous listener is stopped first, so the same port can be bound again.
        /// </summary>
        void Start()
        {
            if (listener != null)
                listener.Stop();
            // The port is parsed before it is saved, so text that is not a number throws here and
            // is never written to the registry.
            int port = Convert.ToInt32(tPort.Text);
            RegENVIS.writeString("DAQ", "ServerPort", tPort.Text);
            listener = new TcpListener(System.Net.IPAddress.Any, port);
            listener.Start();
            tLog.AppendText("Listening on " + port + Environment.NewLine);
            // The accept runs asynchronously, so Accepted runs on a thread-pool thread, not the UI
            // thread.
            listener.BeginAcceptTcpClient(Accepted, listener);
        }

        /// <summary>
        /// The next accept is armed as soon as a client arrives, so other devices can connect while
        /// this callback blocks reading the first one.
        /// </summary>
        void Accepted(IAsyncResult ar)
        {
            TcpListener l = ar.AsyncState as TcpListener;
            try
            {
                TcpClient c = l.EndAcceptTcpClient(ar);
                Log("Connected: " + c.Client.RemoteEndPoint);
                l.BeginAcceptTcpClient(Accepted, l);
                NetworkStream s = c.GetStream();
                byte[] buf = new byte[4096];
                int n;
                // Read returns 0 only when the remote side closes, and that ends the loop; each
                // chunk of up to 4096 bytes is logged in hex, for example "01-02-FF".
                while ((n = s.Read(buf, 0, buf.Length)) > 0)
                    Log(BitConverter.ToString(buf, 0, n));
                Log("Closed");
            }
            catch (Exception ex)
            {
                Log(ex.Message);
            }
        }

        /// <summary>
        /// Called from pool threads, so the text is posted to the UI thread with BeginInvoke; once
        /// the window is disposed, messages are dropped.
        /// </summary>
        void Log(string s)
        {
            if (IsDisposed)
                return;
            BeginInvoke(new Action(() => tLog.AppendText(s + Environment.NewLine)));
        }
    }

    /// <summary>Communication test: identifies the device again and again and counts the answers, failures and the time of each.</summary>
    public class CommunicationTest : XtraForm
    {
        readonly DeviceUrl url;
        readonly TextBox tLog;
        readonly BackgroundWorker bw;
        /// <summary>
        /// Updated only on the worker thread and never reset, so a second Start goes on counting
        /// from the earlier totals.
        /// </summary>
        int ok, fail;

        public CommunicationTest(DeviceUrl url)
        {
            this.url = url;
            Text = GlobalTR.Communication + " " + GlobalTR.Test + " " + url;
            tLog = new TextBox() { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical, ReadOnly = true };
            Button bStart = new Button() { Dock = DockStyle.Top, Text = GlobalTR.Start };
            Button bStop = new Button() { Dock = DockStyle.Top, Text = GlobalTR.Stop };
            bw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            bw.DoWork += bw_DoWork;
            // ProgressChanged runs on the UI thread, so the worker's text can be appended here.
            bw.ProgressChanged += (s, e) => tLog.AppendText((string)e.UserState + Environment.NewLine);
            // A click while the test runs is ignored, so two loops never run at once.
            bStart.Click += delegate { if (!bw.IsBusy) bw.RunWorkerAsync(); };
            bStop.Click += delegate { bw.CancelAsync(); };
            Controls.Add(tLog);
            Controls.Add(bStop);
            Controls.Add(bStart);
            ClientSize = new Size(480, 360);
            // Cancellation is only a flag; the loop stops after its current attempt and pause.
            FormClosing += delegate { bw.CancelAsync(); };
        }

        /// <summary>
        /// Each round identifies the device once, counts the result, reports a line and waits 500
        /// ms, so one round lasts the reply time plus 500 ms.
        /// </summary>
        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!bw.CancellationPending)
            {
                DateTime t = DateTime.Now;
                // The "as" cast makes a failed read and a result of another type both count as
                // failures.
                SmpIdentify ident = ServiceFacade.instance.DeviceProvider.GetSmpData(url, typeof(SmpIdentify)) as SmpIdentify;
                if (ident != null) ok++; else fail++;
                // A line reads, for example, "12/3  85 ms  <identify string>": successes,
                // failures, the duration of this attempt and the device's answer, or "FAIL".
                bw.ReportProgress(0, String.Format("{0}/{1}  {2} ms  {3}", ok, fail, (int)(DateTime.Now - t).TotalMilliseconds, ident != null ? ident.IdentifyString : "FAIL"));
                System.Threading.Thread.Sleep(500);
            }
        }
    }

    /// <summary>
    /// XML editor of a device structure: reads the chosen structure, shows it as XML, and writes the edited XML
    /// back to the device.
    /// </summary>
    public class XMLcomEditor : XtraForm
    {
        /// <summary>
        /// The order of this array is the order of the combo items, so the combo index picks the
        /// type.
        /// </summary>
        static readonly Type[] Types = { typeof(SmpConfig), typeof(SmpInstallConfig), typeof(SmpArcConfig), typeof(SmpNotebook), typeof(SmpRTCTime) };
        readonly DeviceManager devM;
        readonly ComboBox cType;
        readonly TextBox tXml;

        public XMLcomEditor(DeviceManager devM)
        {
            this.devM = devM;
            Text = "XML";
            cType = new ComboBox() { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (Type t in Types)
                cType.Items.Add(t.Name);
            cType.SelectedIndex = 0;
            Button bRead = new Button() { Dock = DockStyle.Top, Text = GlobalTR.Read };
            Button bWrite = new Button() { Dock = DockStyle.Bottom, Text = GlobalTR.Write };
            tXml = new TextBox() { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false };
            bRead.Click += delegate { Read(); };
            bWrite.Click += delegate { Write(); };
            Controls.Add(tXml);
            Controls.Add(bRead);
            Controls.Add(cType);
            Controls.Add(bWrite);
            ClientSize = new Size(600, 500);
        }

        /// <summary>
        /// Depends on the combo items having been added in the same order as Types.
        /// </summary>
        Type Selected { get { return Types[cType.SelectedIndex]; } }

        void Read()
        {
            // On null, the error text goes into the editor in place of XML.
            QuadetorStructure s = devM.GetData(Selected);
            if (s == null)
            {
                tXml.Text = GlobalTR.Error + " " + devM.Error;
                return;
            }
            using (StringWriter w = new StringWriter())
            {
                // The serializer is built for the selected type, which is the declared type of the
                // read structure.
                new System.Xml.Serialization.XmlSerializer(Selected).Serialize(w, s);
                tXml.Text = w.ToString();
            }
        }

        void Write()
        {
            // The XML is read as the type selected now, so XML read as one type and written after
            // choosing another, or malformed XML, makes Deserialize throw, and this handler does
            // not catch it.
            object s;
            using (StringReader r = new StringReader(tXml.Text))
                s = new System.Xml.Serialization.XmlSerializer(Selected).Deserialize(r);
            // The device manager's own error text is shown when the write fails.
            AdvancedMessageBox.Show(this, devM.SetData(s) ? GlobalTR.Completed : GlobalTR.Error + " " + devM.Error, Text);
        }
    }

    /// <summary>UDP sender: sends the typed text to an address and port.</summary>
    public class UDPSenderFrom : XtraForm
    {
        public UDPSenderFrom()
        {
            Text = "UDP Sender";
            TextBox tIP = new TextBox() { Dock = DockStyle.Top, Text = RegENVIS.Read("DAQ", "UDPSenderIP", "127.0.0.1") };
            TextBox tPort = new TextBox() { Dock = DockStyle.Top, Text = RegENVIS.Read("DAQ", "UDPSenderPort", "2323") };
            TextBox tData = new TextBox() { Dock = DockStyle.Fill, Multiline = true };
            Button bSend = new Button() { Dock = DockStyle.Bottom, Text = GlobalTR.Send };
            // Address and port are saved before sending, so they are kept even when the send
            // fails.
            bSend.Click += delegate
            {
                RegENVIS.writeString("DAQ", "UDPSenderIP", tIP.Text);
                RegENVIS.writeString("DAQ", "UDPSenderPort", tPort.Text);
                // Each click uses a new client and disposes it; the text goes out as one ASCII
                // datagram, and a port that is not a number throws before anything is sent.
                using (UdpClient c = new UdpClient())
                {
                    byte[] d = Encoding.ASCII.GetBytes(tData.Text);
                    c.Send(d, d.Length, tIP.Text, Convert.ToInt32(tPort.Text));
                }
            };
            Controls.Add(tData);
            Controls.Add(tPort);
            Controls.Add(tIP);
            Controls.Add(bSend);
            ClientSize = new Size(400, 260);
        }
    }

    /// <summary>
    /// Downloads archives of one device into a data file in the background (the way e_get does), reporting to
    /// a progress window; done calls back with the download's result.
    /// </summary>
    public static class DaqDownload
    {
        /// <summary>Starts the download of archives (all the device lists for null) of devM into file (.cea, .csv, .xls).</summary>
        public static DownloadManager Start(DeviceManager devM, string file, List<int> archives, BackgroundWorker bw)
        {
            // With null archives, every list entry with a defined archive type is taken, and the
            // type's value, cut to a byte, is its number.
            if (archives == null)
            {
                archives = new List<int>();
                for (int i = 0; i < devM.aList.list.Count; i++)
                    if (devM.aList.list[i] != null && devM.aList.list[i].ArchiveType != EArchiveType.Undefined)
                        archives.Add((byte)devM.aList.list[i].ArchiveType);
            }
            // For example, "Data.CSV" gives ".csv" and so CSV; any extension other than .csv or
            // .xls, ".txt" included, gives CEA.
            string ext = Path.GetExtension(file).ToLowerInvariant();
            EFileType ft = ext == ".csv" ? EFileType.CSV : ext == ".xls" ? EFileType.XLS : EFileType.CEA;
            // Stored on the device manager, replacing any earlier download; the completion
            // handlers of the download windows read it back from there.
            devM.dowMan = new DownloadManager(devM, bw, EZpusobStahovani.AllData, EDestinationStahovani.File, archives);
            devM.dowMan.Dest_Set(file, ft);
            // Uses the default XPO session.
            devM.dowMan.RecPath = new ENVIS.Model.SmpMeasNameDB(devM.notebookSMP, devM.ident, DevExpress.Xpo.Session.DefaultSession);
            // The root item holds one child per archive, followed by the fixed status rows.
            CDownloadItem root = new CDownloadItem();
            devM.dowMan.downloadItem = root;
            root.dowM = devM.dowMan;
            root.sStatus = "";
            root.sProgress = "";
            root.eStatus = CDownloadItem.Estatus.Init;
            root.list = new List<CDownloadItem>();
            // Each archive number is looked up in the device's archive list for its display name.
            foreach (int a in archives)
                Add(root, a, devM.aList.GetByNumber(a).ArchiveName);
            // These rows get the numbers -1, -2 and so on down to -12, so StoredRecords is -1, the
            // row that Result reads.
            string[] extra = { GlobalTR.StoredRecords, GlobalTR.Info, "COM_ERR", "BAD_BA_NULL", "BAD_BA_DATA", "BAD_BA_EMPTY", "BAD_BA_Time", "BAD_BA_Time2", "BAD_BA_Len", "BAD_BA_SUM", "STORE_ALREADY_AT_DB", "STORE_ERR" };
            for (int i = 0; i < extra.Length; i++)
                Add(root, -1 - i, extra[i]);
            // The download gets the caller's worker, through which its progress and completion
            // reach the caller's handlers.
            ServiceBll.serviceBll.DownloadArchive(devM.dowMan);
            return devM.dowMan;
        }

        static void Add(CDownloadItem root, int number, string dest)
        {
            // Each child points both to the root and to the root's download manager, and starts
            // with empty texts and zero counts.
            CDownloadItem il = new CDownloadItem();
            il.parent = root;
            il.ArchiveNumber = number;
            il.dowM = root.dowM;
            il.sDest = dest;
            il.sStatus = "";
            il.sProgress = "";
            il.vProgress = 0;
            il.ArchiveCnt = 0;
            root.list.Add(il);
        }

        /// <summary>The text of a finished download: its result and the records stored.</summary>
        public static string Result(DownloadManager dm)
        {
            // Looks up the -1 row, StoredRecords, that Start created; if it is missing, only the
            // manager's result is returned.
            CDownloadItem stored = dm.downloadItem != null ? dm.downloadItem.GetItemByArchNumber(-1) : null;
            // For example, "<result>  <StoredRecords>: <its progress text>".
            return dm.Result + (stored != null ? "  " + stored.sDest + ": " + stored.sProgress : "");
        }
    }

    /// <summary>DOWNLOAD: every archive of the connected device into the file chosen here.</summary>
    public class DownloadForm : XtraForm
    {
        readonly DeviceManager devM;
        readonly TextBox tFile;
        readonly Label lState;
        readonly Button bStart;

        public DownloadForm(DeviceManager devM, Form owner)
        {
            this.devM = devM;
            Owner = owner;
            Text = GlobalTR.Download + " " + devM.deviceUrl;
            // The last file used is read from the registry, with data.cea in Documents as the
            // default.
            tFile = new TextBox() { Dock = DockStyle.Top, Text = RegENVIS.Read("DAQ\\Download", "FileName", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "data.cea")) };
            Button bBrowse = new Button() { Dock = DockStyle.Top, Text = "..." };
            bBrowse.Click += delegate
            {
                // The chosen filter does not change the name; the file type is later taken from
                // the extension alone.
                using (SaveFileDialog d = new SaveFileDialog() { Filter = "ENVIS (*.cea)|*.cea|CSV (*.csv)|*.csv|Excel (*.xls)|*.xls", FileName = tFile.Text })
                    if (d.ShowDialog(this) == DialogResult.OK)
                        tFile.Text = d.FileName;
            };
            bStart = new Button() { Dock = DockStyle.Top, Text = GlobalTR.Download };
            bStart.Click += delegate { Start(); };
            lState = new Label() { Dock = DockStyle.Fill };
            Controls.Add(lState);
            Controls.Add(bStart);
            Controls.Add(bBrowse);
            Controls.Add(tFile);
            ClientSize = new Size(480, 160);
        }

        /// <summary>The file the download goes to.</summary>
        public string FileName { get { return tFile.Text; } set { tFile.Text = value; } }

        /// <summary>The last download, when finished.</summary>
        public DownloadManager Finished;

        public void Start()
        {
            // The name is saved before the download starts, so it is kept even if the download
            // fails.
            RegENVIS.writeString("DAQ\\Download", "FileName", tFile.Text);
            // Disabled until completion, because a second start would replace devM.dowMan while
            // the first download runs.
            bStart.Enabled = false;
            BackgroundWorker bw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            // Text sent as UserState takes precedence; otherwise the percent is shown, for example
            // "42 %".
            bw.ProgressChanged += (s, e) => lState.Text = e.UserState != null ? e.UserState.ToString() : e.ProgressPercentage + " %";
            // Runs on the UI thread and reads devM.dowMan, which DaqDownload.Start set, so it can
            // update the label and button directly.
            bw.RunWorkerCompleted += (s, e) =>
            {
                Finished = devM.dowMan;
                lState.Text = DaqDownload.Result(devM.dowMan);
                bStart.Enabled = true;
            };
            lState.Text = GlobalTR.Downloading + "...";
            // The worker is not started here; it is passed to the download together with its
            // handlers.
            DaqDownload.Start(devM, tFile.Text, null, bw);
        }
    }

    /// <summary>MULTIPLEDOWNLOAD: devices (one URL a line) downloaded one after another, each into its own file in a folder.</summary>
    public class MultipleDownloadForm : XtraForm
    {
        readonly DeviceManager main;
        readonly TextBox tUrls, tFolder, tLog;

        public MultipleDownloadForm(DeviceManager devM)
        {
            main = devM;
            Text = GlobalTR.Download;
            tUrls = new TextBox() { Dock = DockStyle.Top, Multiline = true, Height = 100, Text = devM.deviceUrl != null ? devM.deviceUrl.ToString() : "" };
            tFolder = new TextBox() { Dock = DockStyle.Top, Text = RegENVIS.Read("DAQ\\Download", "Folder", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)) };
            Button bStart = new Button() { Dock = DockStyle.Top, Text = GlobalTR.Download };
            tLog = new TextBox() { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            // Every line of the box becomes one queued entry, and the folder is saved before the
            // first device.
            bStart.Click += delegate { RegENVIS.writeString("DAQ\\Download", "Folder", tFolder.Text); Next(new Queue<string>(tUrls.Lines)); };
            Controls.Add(tLog);
            Controls.Add(bStart);
            Controls.Add(tFolder);
            Controls.Add(tUrls);
            ClientSize = new Size(520, 400);
        }

        /// <summary>
        /// Takes entries until one download starts and then returns; that download's completion
        /// calls Next with the same queue, so devices run one after another.
        /// </summary>
        void Next(Queue<string> urls)
        {
            while (urls.Count > 0)
            {
                string u = urls.Dequeue().Trim();
                if (u.Length == 0)
                    continue;
                // A new manager for each device, so each download has its own dowMan and
                // connection.
                DeviceManager devM = new DeviceManager(ServiceFacade.serviceBll.deviceOperation, ENVIS.Facade.EnvisFacade.GetMRetisBll, ServiceFacade.serviceBll, ENVIS.Facade.EnvisFacade.Instance, null, "ENVIS.Daq", "2.5.24.17692");
                devM.AssignDevice(new DeviceUrl(u));
                // Login name and PIN are copied from the main window's manager, so every device is
                // opened with the same user.
                devM.encryptM.LogedUserName = main.encryptM.LogedUserName;
                devM.encryptM.LogedUserPin = main.encryptM.LogedUserPin;
                // The checks run in order: connect, then identify, then check that ident was set.
                // Any failure logs the manager's error, disconnects, and goes on to the next line.
                if (!devM.Connect(false, false) || devM.IdentifyDevice(false, false) == null || devM.ident == null)
                {
                    tLog.AppendText(u + ": " + devM.Error + Environment.NewLine);
                    devM.Disconnect(false);
                    continue;
                }
                // The name is the device number plus a time stamp in the pattern yyyyMMdd_HHmmss
                // with ".cea", passed through CorrectFileName with '_'.
                string file = Path.Combine(tFolder.Text, QUADETORConvert.CorrectFileName(devM.ident.DeviceNo + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".cea", '_'));
                BackgroundWorker bw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                // u, file and devM are declared inside the loop, so this handler keeps this
                // device's values.
                bw.RunWorkerCompleted += (s, e) =>
                {
                    tLog.AppendText(u + " -> " + file + ": " + DaqDownload.Result(devM.dowMan) + Environment.NewLine);
                    // The device is disconnected before the next one starts, so only one
                    // connection is open at a time.
                    devM.Disconnect(false);
                    Next(urls);
                };
                tLog.AppendText(u + ": " + GlobalTR.Downloading + "..." + Environment.NewLine);
                DaqDownload.Start(devM, file, null, bw);
                return;
            }
        }
    }

    /// <summary>Progress of the automatic archive download (-PATCH): a FormProgress with the download's summary.</summary>
    public class AdvancedProgressForm : FormProgress
    {
        /// <summary>
        /// Public and not assigned here.
        /// </summary>
        public DownloadProgressSummary MainSummary;

        /// <summary>
        /// Passes the caption and null to FormProgress.
        /// </summary>
        public AdvancedProgressForm(string caption) : base(caption, null)
        {
        }
    }

    /// <summary>The HWAPR window, opened once the device took its init command.</summary>
    public class HWAPR_Form : XtraForm
    {
        /// <summary>
        /// A fixed label; the window does no device work.
        /// </summary>
        public HWAPR_Form()
        {
            Text = "HWAPR";
            Controls.Add(new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "HWAPR: " + GlobalTR.Completed });
            ClientSize = new Size(320, 100);
        }
    }

    /// <summary>
    /// Wizard of the first steps: connect the device (connection panel), look at its actual data, download its
    /// archives (download panel); each step runs the main window's own control.
    /// </summary>
    public class DaqWizard : XtraForm
    {
        /// <summary>
        /// Holds no state; each button works on the controls it was given.
        /// </summary>
        public DaqWizard(ConnectionPanel connection, TesterMainForm main, SimpleButton actData, DownloadPanel download)
        {
            Text = GlobalTR.Wizard;
            Owner = main;
            Button b1 = new Button() { Dock = DockStyle.Top, Height = 40, Text = "1. " + GlobalTR.Connect };
            Button b2 = new Button() { Dock = DockStyle.Top, Height = 40, Text = "2. " + GlobalTR.ActData };
            Button b3 = new Button() { Dock = DockStyle.Top, Height = 40, Text = "3. " + GlobalTR.Download };
            // Shows the connection panel and calls its connect handler directly, as if the user
            // had clicked it.
            b1.Click += delegate { connection.Visible = true; connection.btn_connect_Click(this, EventArgs.Empty); };
            // Clicks the main window's button only while that button is visible and enabled.
            b2.Click += delegate { if (actData.Visible && actData.Enabled) actData.PerformClick(); };
            b3.Click += delegate { download.Visible = true; download.BringToFront(); };
            // Added in reverse, because docking starts with the last control added, so b1 ends up
            // at the top.
            Controls.Add(b3);
            Controls.Add(b2);
            Controls.Add(b1);
            ClientSize = new Size(300, 130);
        }
    }

    /// <summary>Management of a universal device: its clock, reset to default and device reset, module activation.</summary>
    public class ManagementFormUNI : XtraForm
    {
        /// <summary>
        /// The clock opens a modal InstrumentTimeForm that is disposed afterwards; the other
        /// buttons open pages of the main window by name.
        /// </summary>
        public ManagementFormUNI(TesterMainForm main, DeviceManager devM)
        {
            Text = GlobalTR.Management;
            Button bTime = new Button() { Dock = DockStyle.Top, Height = 36, Text = GlobalTR.InstrumentTime };
            Button bModules = new Button() { Dock = DockStyle.Top, Height = 36, Text = GlobalTR.ModuleActivation };
            Button bDefault = new Button() { Dock = DockStyle.Top, Height = 36, Text = GlobalTR.ResetToDefault };
            Button bReset = new Button() { Dock = DockStyle.Top, Height = 36, Text = GlobalTR.DeviceReset };
            bTime.Click += delegate { using (InstrumentTimeForm f = new InstrumentTimeForm(devM)) f.ShowDialog(this); };
            bModules.Click += delegate { main.OpenPage("Modules"); };
            bDefault.Click += delegate { main.OpenPage("ResetToDefault"); };
            bReset.Click += delegate { main.OpenPage("DeviceReset"); };
            // Reverse order again, so the time button is at the top.
            Controls.Add(bReset);
            Controls.Add(bDefault);
            Controls.Add(bModules);
            Controls.Add(bTime);
            ClientSize = new Size(280, 150);
        }
    }

    /// <summary>Instrument time: the device clock read from it against the PC clock; Set writes the PC's time.</summary>
    public class InstrumentTimeForm : XtraForm
    {
        readonly DeviceManager devM;
        readonly Label lDevice, lPC;

        public InstrumentTimeForm(DeviceManager devM)
        {
            this.devM = devM;
            Text = GlobalTR.InstrumentTime;
            lDevice = new Label() { Dock = DockStyle.Top, Height = 24 };
            lPC = new Label() { Dock = DockStyle.Top, Height = 24 };
            Button bRead = new Button() { Dock = DockStyle.Bottom, Text = GlobalTR.Read };
            Button bSet = new Button() { Dock = DockStyle.Bottom, Text = GlobalTR.Set };
            bRead.Click += delegate { ReadTime(); };
            bSet.Click += delegate { SetTime(); };
            // Docking order puts lDevice at the top above lPC, and bSet at the bottom below bRead.
            Controls.Add(lPC);
            Controls.Add(lDevice);
            Controls.Add(bRead);
            Controls.Add(bSet);
            ClientSize = new Size(360, 120);
            // The first read runs in the constructor and blocks until the device answers or fails.
            ReadTime();
        }

        /// <summary>The device's clock, or null when it does not answer.</summary>
        public SmpRTCTime ReadTime()
        {
            // The PC time is taken after the device answers, so the two differ by at least the
            // reply time.
            SmpRTCTime t = devM.GetData<SmpRTCTime>();
            lPC.Text = "PC: " + DateTime.Now;
            // The device keeps UTC and it is shown in local time; on failure, the manager's error
            // is shown instead.
            lDevice.Text = GlobalTR.InstrumentTime + ": " + (t != null ? t.deviceDateUTC.ToLocalTime().ToString() : GlobalTR.Error + " " + devM.Error);
            return t;
        }

        /// <summary>Sets the device clock to the PC's UTC time.</summary>
        public bool SetTime()
        {
            // The UTC time is taken before sending, so the delay of the write is not added to it.
            bool ok = devM.SetData(new SmpRTCTime { deviceDateUTC = DateTime.UtcNow });
            // Reading again shows the device's clock after the attempt whether or not the write
            // succeeded; the write's own result is returned.
            ReadTime();
            return ok;
        }
    }
}
