/*
 * Collects where and how to reach a device, turns that choice into a DeviceUrl and back again, and
 * raises events for the host to act on. The selected tab of comTabPanel, COM or TCP, decides which
 * controls make up the address; the device-type combo adds a prefix for every type except
 * QUADETOR, ALIP, SERVER and an empty entry. FindAddress and FindSpeed search the serial port
 * through Answers, where each probe opens a new channel, sends an identify message and closes the
 * channel again. LocatorForm is one shared window that lists network modules from a UDP broadcast
 * and writes the chosen IP into the panel's TCP tab, pressing Connect as well if asked to.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.ESmodule;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Where the device is: its type, a serial port and speed or an IP address and port, and its
    /// bus address. Connect asks the host to connect (or to cancel while connecting); command
    /// names the tool the host is asked to open by Command (SERVER, LOCATE, TERMINAL, DOWNLOAD...).
    /// </summary>
    public class ConnectionPanel : XtraUserControl
    {
        /// <summary>
        /// All three events carry EventArgs.Empty; handlers read what they need from the panel
        /// itself, such as deviceUrl or command.
        /// </summary>
        public event EventHandler Connect;
        public event EventHandler Stop;
        public event EventHandler Command;

        /// <summary>The tool asked for by the last Command.</summary>
        public string command;
        /// <summary>
        /// Within this class only DoDisconnect writes it, and it sets the value back to
        /// disconnected.
        /// </summary>
        public DeviceManager.EConnectionState ConState = DeviceManager.EConnectionState.Disconect;
        /// <summary>Description of a Modbus meter, when the device type is one.</summary>
        public QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource KWZ_UDS;
        public TypeBuildDesc MUDS;
        public bool ShowLinks { get; set; }

        public ComboBoxEdit cmb_deviceType, cb_serialPorts, cb_PortSpeed, cbox_Address;
        public TextEdit ctcpPort;
        public SpinEdit num_DevAddr;
        public XtraTabControl comTabPanel;
        public SimpleButton btn_connect, btn_stop;

        /// <summary>
        /// Kept in descending order, which is also the order of the speed list and the order in
        /// which FindSpeed tries the speeds after its first choice.
        /// </summary>
        static readonly int[] Speeds = new int[] { 115200, 57600, 38400, 19200, 9600 };

        public ConnectionPanel()
        {
            cmb_deviceType = new ComboBoxEdit() { Location = new Point(4, 4), Width = 110 };
            cmb_deviceType.Properties.Items.AddRange(new object[] { "QUADETOR", "QUADETOR_SHORT", "KWZ", "ZPA", "MBUS", "MODBUS", "REST", "ALIP", "SERVER" });
            // Index 0 selects QUADETOR, a type that adds no prefix to the URL.
            cmb_deviceType.SelectedIndex = 0;
            comTabPanel = new XtraTabControl() { Location = new Point(118, 0), Size = new Size(330, 80) };
            XtraTabPage pCom = new XtraTabPage() { Text = "COM" };
            XtraTabPage pTcp = new XtraTabPage() { Text = "TCP" };
            comTabPanel.TabPages.Add(pCom);
            comTabPanel.TabPages.Add(pTcp);
            cb_serialPorts = new ComboBoxEdit() { Location = new Point(4, 4), Width = 120 };
            cb_PortSpeed = new ComboBoxEdit() { Location = new Point(130, 4), Width = 100 };
            foreach (int s in Speeds)
                cb_PortSpeed.Properties.Items.Add(s.ToString());
            // The default is set as text, so it shows even though no list item is selected.
            cb_PortSpeed.Text = "115200";
            pCom.Controls.Add(cb_serialPorts);
            pCom.Controls.Add(cb_PortSpeed);
            cbox_Address = new ComboBoxEdit() { Location = new Point(4, 4), Width = 180 };
            ctcpPort = new TextEdit() { Location = new Point(190, 4), Width = 70, Text = "502" };
            pTcp.Controls.Add(cbox_Address);
            pTcp.Controls.Add(ctcpPort);
            num_DevAddr = new SpinEdit() { Location = new Point(452, 4), Width = 60 };
            // This range fits the byte cast in CreateDeviceUrl without wrapping.
            num_DevAddr.Properties.MinValue = 0;
            num_DevAddr.Properties.MaxValue = 255;
            num_DevAddr.Value = 1;
            btn_connect = new SimpleButton() { Location = new Point(520, 4), Width = 90, Text = global::Resources.GlobalTR.Connect };
            btn_stop = new SimpleButton() { Location = new Point(520, 36), Width = 90, Text = global::Resources.GlobalTR.Stop };
            btn_connect.Click += btn_connect_Click;
            btn_stop.Click += delegate { if (Stop != null) Stop(this, EventArgs.Empty); };
            Controls.AddRange(new Control[] { cmb_deviceType, comTabPanel, num_DevAddr, btn_connect, btn_stop });
            Size = new Size(618, 88);
            // Fills the serial port list once at construction; the Usb_ methods list the ports
            // again later.
            Usb_DeviceAdded();
        }

        public DeviceUrl deviceUrl
        {
            // Builds a new DeviceUrl on every read and never stores it.
            get { return CreateDeviceUrl(false); }
        }

        /// <summary>The address the controls show; store: it is also remembered for the next start.</summary>
        public DeviceUrl CreateDeviceUrl(bool store)
        {
            string url;
            byte addr = (byte)num_DevAddr.Value;
            // Index 1 is the TCP page because the pages were added COM first; any other index,
            // including none selected, builds a COM address.
            if (comTabPanel.SelectedTabPageIndex == 1)
                url = "tcp://" + cbox_Address.Text + (string.IsNullOrEmpty(ctcpPort.Text) ? "" : ":" + ctcpPort.Text) + "/" + addr;
            else
                url = "com://" + cb_serialPorts.Text + ":" + cb_PortSpeed.Text + "/" + addr;
            string type = cmb_deviceType.Text;
            if (type != "QUADETOR" && type != "ALIP" && type != "SERVER" && !string.IsNullOrEmpty(type))
                url = "-ID:" + type + "$" + url;
            DeviceUrl u = new DeviceUrl(url);
            // With store set, the URL string is also written under the key ConnectionPanel_Url.
            if (store)
                Zapamatuj.WriteReg("ConnectionPanel_Url", u.ToString());
            return u;
        }

        public void SetGuiByDeviceUrl(DeviceUrl url)
        {
            // A null URL leaves every control as it was; the device-type combo is never changed by
            // this method.
            if (url == null)
                return;
            num_DevAddr.Value = url.deviceAddress;
            // TCP, UDP and TLS addresses all go to the TCP tab.
            if (url.isTCP || url.isUDP || url.isTLS)
            {
                comTabPanel.SelectedTabPageIndex = 1;
                cbox_Address.Text = url.IP;
                // Port 0 is shown as an empty field, which CreateDeviceUrl then leaves out of the
                // URL it builds.
                ctcpPort.Text = url.Tcp_Port == 0 ? "" : url.Tcp_Port.ToString();
            }
            else
            {
                comTabPanel.SelectedTabPageIndex = 0;
                cb_serialPorts.Text = url.ComName;
                // A URL without a speed keeps the speed already shown.
                if (url.BoundRate > 0)
                    cb_PortSpeed.Text = url.BoundRate.ToString();
            }
        }

        /// <summary>
        /// Public so that LocatorForm can press Connect for the user.
        /// </summary>
        public void btn_connect_Click(object sender, EventArgs e)
        {
            if (Connect != null)
                Connect(this, EventArgs.Empty);
        }

        /// <summary>Shows the panel as disconnected (cancel: a connection attempt was cancelled).</summary>
        public void DoDisconnect(bool cancel)
        {
            ConState = DeviceManager.EConnectionState.Disconect;
            // Puts the connect caption back on the button.
            btn_connect.Text = global::Resources.GlobalTR.Connect;
        }

        public void ShowConnectionSetting()
        {
            Visible = true;
            comTabPanel.Visible = true;
        }

        public void OnCommand(string cmd)
        {
            // command is stored before the event is raised, so handlers read the new value.
            command = cmd;
            if (Command != null)
                Command(this, EventArgs.Empty);
        }

        /// <summary>Lists the serial ports again when one went away.</summary>
        public void Usb_DeviceRemoved()
        {
            Usb_DeviceAdded();
        }

        public void Usb_DeviceAdded()
        {
            // Keeps the current text and puts it back after the list is rebuilt, even if that port
            // is no longer listed; only an empty text selects the first port found.
            string sel = cb_serialPorts.Text;
            cb_serialPorts.Properties.Items.Clear();
            try
            {
                foreach (string p in SerialPort.GetPortNames())
                    cb_serialPorts.Properties.Items.Add(p);
            }
            catch (Exception ex)
            {
                // When the port query throws, the exception is logged and the list stays empty.
                Zapamatuj.LogException(ex);
            }
            if (!string.IsNullOrEmpty(sel))
                cb_serialPorts.Text = sel;
            else if (cb_serialPorts.Properties.Items.Count > 0)
                cb_serialPorts.SelectedIndex = 0;
        }

        /// <summary>The first bus address (1..255) at which the device on the serial port answers its identification; 0 for none.</summary>
        public int FindAddress()
        {
            int speed;
            if (!int.TryParse(cb_PortSpeed.Text, out speed))
                speed = 115200;
            // Address 0 is never tried; in the worst case there are 255 probes, each with its own
            // open and close, all on the calling thread.
            for (int a = 1; a <= 255; a++)
                if (Answers(cb_serialPorts.Text, speed, (byte)a))
                    return a;
            return 0;
        }

        /// <summary>The port speed at which the device at address answers, trying first first; 0 for none.</summary>
        public int FindSpeed(int address, int first)
        {
            // For example, first 9600 gives the order 9600, 115200, 57600, 38400, 19200; a first
            // that is not in Speeds is still tried first, so six speeds are probed.
            List<int> l = new List<int>(Speeds);
            l.Remove(first);
            l.Insert(0, first);
            foreach (int s in l)
                if (Answers(cb_serialPorts.Text, s, (byte)address))
                    return s;
            return 0;
        }

        static bool Answers(string port, int speed, byte address)
        {
            CommIO channel = null;
            // Any exception counts as no answer, and the finally block closes the channel even
            // after a return from inside the try.
            try
            {
                channel = new CommIO(port, speed, 8);
                channel.setTimeOuts(200);
                channel.open(null);
                if (!channel.isOpen)
                    return false;
                List<MessageQuadetorShort> r = channel.communicate(MessageQuadetorShort.getIdentify(address), null);
                // Any non-empty reply list counts as an answer; its content is not checked.
                return r != null && r.Count > 0;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (channel != null)
                    channel.close(null);
            }
        }
    }

    /// <summary>
    /// Ethernet modules found on the local network (UDP locator broadcast): the list is filled by
    /// the Locate button; a double click puts the module's IP into the connection panel.
    /// </summary>
    public class LocatorForm : XtraForm
    {
        /// <summary>The open locator window, or null.</summary>
        public static LocatorForm Locator;

        /// <summary>
        /// panel may be null; a double click then does nothing.
        /// </summary>
        readonly ConnectionPanel panel;
        readonly IQuadetorDeviceOperations deviceOperation;
        readonly bool connect;
        readonly ListBox list;

        /// <summary>
        /// Private: windows are made only through Create, which keeps Locator pointing at the one
        /// open instance.
        /// </summary>
        LocatorForm(ConnectionPanel panel, IQuadetorDeviceOperations deviceOperation, bool connect)
        {
            this.panel = panel;
            this.deviceOperation = deviceOperation;
            this.connect = connect;
            Text = "Locator";
            list = new ListBox() { Dock = DockStyle.Fill };
            list.DoubleClick += list_DoubleClick;
            SimpleButton bLocate = new SimpleButton() { Text = "Locate", Dock = DockStyle.Bottom };
            // The button reuses the Locate handler with null arguments, which it does not read.
            bLocate.Click += delegate { barButtonItem4_ItemClick(null, null); };
            Controls.Add(list);
            Controls.Add(bLocate);
            ClientSize = new Size(360, 300);
            // Clears Locator only when it still points at this window, so closing an older
            // instance cannot drop a newer one.
            FormClosed += delegate { if (Locator == this) Locator = null; };
        }

        public static void Create(ConnectionPanel panel, IQuadetorDeviceOperations deviceOperation)
        {
            Create(panel, null, deviceOperation, false);
        }

        /// <summary>Opens the locator (once); connect: a chosen module is also connected to.</summary>
        public static void Create(ConnectionPanel panel, Form owner, IQuadetorDeviceOperations deviceOperation, bool connect)
        {
            // An open window is reused, so the panel, operations and connect flag given by later
            // calls are ignored until that window is closed or disposed.
            if (Locator == null || Locator.IsDisposed)
                Locator = new LocatorForm(panel, deviceOperation, connect);
            if (owner != null)
                Locator.Owner = owner;
            Locator.Show();
            Locator.BringToFront();
        }

        /// <summary>Locate: broadcasts the locator probe and lists the modules that answer.</summary>
        public void barButtonItem4_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Clears the list first, so each Locate replaces the earlier results instead of adding
            // to them.
            list.Items.Clear();
            foreach (ESLocator l in UdpIO.Locator_Locate())
                list.Items.Add(new Item(l));
        }

        void list_DoubleClick(object sender, EventArgs e)
        {
            Item i = list.SelectedItem as Item;
            // Without a selection or a panel, a double click does nothing.
            if (i == null || panel == null)
                return;
            // Switches the panel to the TCP tab so that CreateDeviceUrl builds the URL from this
            // IP.
            panel.comTabPanel.SelectedTabPageIndex = 1;
            panel.cbox_Address.Text = i.Locator.IPs;
            if (connect)
                panel.btn_connect_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Wraps a locator answer so that the list box shows its GetString text.
        /// </summary>
        class Item
        {
            public readonly ESLocator Locator;

            public Item(ESLocator l)
            {
                Locator = l;
            }

            public override string ToString()
            {
                return Locator.GetString();
            }
        }
    }
}
