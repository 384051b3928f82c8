using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace QUADETOR.GUILib
{
    // First half of C_UNI_Comm: its constructors, Initialize, InitializeComponent and the control fields the other
    // pieces use. The groups stand in a plain flow, one below the other.
    public partial class C_UNI_Comm
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>True while the panel itself sets controls, so handlers do not react.</summary>
        private bool GUI;
        private C_UNI_Pin pin;
        private ESLocatorGet data;
        private int ES_Time;
        private int ES_Check_Time;
        private bool UsePSK;
        private bool EmptyPSK;
        private byte[] PSK;
        private Row[] dataTable = new Row[]
        {
            new Row("QUADETOR", false, false, false, false),
            new Row("Modbus", false, false, false, false),
            new Row("MQTT", false, false, false, false),
            new Row("Bootloader", false, false, false, false),
        };

        public C_UNI_Comm()
        {
            InitializeComponent();
        }

        public C_UNI_Comm(DeviceManager devM, UniversalConfigs uni)
        {
            this.devM = devM;
            this.uni = uni;
            InitializeComponent();
        }

        public C_UNI_Comm(DeviceManager devM, UniversalConfigs uni, string n)
            : this(devM, uni)
        {
        }

        public override string GetName()
        {
            return global::Resources.GlobalTR.Communication;
        }

        /// <summary>
        /// Finds the Communication group and marks (Tag) each group whose first value the device
        /// has; SetToGUI and SetFromGUI touch only marked groups. Unmarked groups are hidden.
        /// </summary>
        public override void Initialize(List<AbstractSettingUniPanel> clist)
        {
            ic = uni.GetConfIC("Communication");
            pin = new C_UNI_Pin(devM);
            pin.pin = uni.GetValue<ushort>(ic, "Pin", 0);
            Mark(G1, "Speed_0");
            Mark(G2, "Speed_1");
            Mark(G3, "Speed_2");
            Mark(G4, "IPAddress");
            Mark(G5, "COM_MM");
            Mark(G6, "ES_Mode_1");
            Mark(G7, "ES_Mode_2");
            Mark(GSNMP, "SNMPcfg");
            Mark(GMQTTP, "MQTT_cfg");
            Mark(GE, "EMAIL");
            Mark(GENC, "ENC_cfg");
            Mark(GENABLE, "Control");
            gridControl1.DataSource = dataTable;
            base.Initialize(clist);
        }

        private void Mark(GroupControl g, string firstValue)
        {
            UniversalConfigs.InfoConfig conf = uni.GetConfBeIC(ic);
            bool has = conf != null && conf.lDataInfo.Exists(d => d.name == firstValue);
            g.Tag = has ? firstValue : null;
            g.Visible = has;
        }

        private static LabelControl Label(string text)
        {
            LabelControl l = new LabelControl();
            l.Text = text;
            return l;
        }

        private static ComboBoxEdit Combo(params object[] items)
        {
            ComboBoxEdit c = new ComboBoxEdit();
            c.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            c.Properties.Items.AddRange(items);
            return c;
        }

        private static SpinEdit Spin(decimal max)
        {
            SpinEdit s = new SpinEdit();
            s.Properties.IsFloatValue = false;
            s.Properties.MaxValue = max;
            return s;
        }

        /// <summary>Lays the controls out in rows of label and editor inside the group.</summary>
        private static void Flow(Control parent, params Control[] controls)
        {
            int y = 22;
            for (int i = 0; i < controls.Length; i++)
            {
                Control c = controls[i];
                if (c is LabelControl && i + 1 < controls.Length && !(controls[i + 1] is LabelControl))
                {
                    c.Location = new System.Drawing.Point(8, y + 3);
                    parent.Controls.Add(c);
                    i++;
                    c = controls[i];
                    c.Location = new System.Drawing.Point(160, y);
                    c.Width = c is GroupControl || c is DevExpress.XtraGrid.GridControl ? parent.Width - 170 : 200;
                }
                else
                {
                    c.Location = new System.Drawing.Point(8, y);
                    if (c is GroupControl || c is DevExpress.XtraGrid.GridControl || c is CheckedListBoxControl)
                        c.Width = parent.Width - 16;
                }
                parent.Controls.Add(c);
                y += c.Height + 4;
            }
            parent.Height = y + 4;
        }

        private void SerialGroup(GroupControl g, string text, ComboBoxEdit speed, ComboBoxEdit parity, ComboBoxEdit dataBits, ComboBoxEdit stopBits, ComboBoxEdit protocol)
        {
            g.Text = text;
            speed.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            speed.KeyPress += new KeyPressEventHandler(this.cbSpeed_KeyPress);
            parity.SelectedIndexChanged += new System.EventHandler(this.cbParity_SelectedIndexChanged);
            dataBits.SelectedIndexChanged += new System.EventHandler(this.cbParity_SelectedIndexChanged);
            stopBits.SelectedIndexChanged += new System.EventHandler(this.cbParity_SelectedIndexChanged);
            protocol.SelectedIndexChanged += new System.EventHandler(this.cbProtocol_SelectedIndexChanged);
            Flow(g, Label("Speed [Bd]"), speed, Label("Parity"), parity, Label("Data bits"), dataBits,
                Label("Stop bits"), stopBits, Label("Preset"), protocol);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.timerES = new System.Windows.Forms.Timer(this.components);
            this.cLocked = new CheckEdit();
            this.numAddress = Spin(255);
            this.numDefPorts = Label("Default ports");
            this.G1 = new GroupControl();
            this.G2 = new GroupControl();
            this.G3 = new GroupControl();
            this.G4 = new GroupControl();
            this.G5 = new GroupControl();
            this.G6 = new GroupControl();
            this.G7 = new GroupControl();
            this.GE = new GroupControl();
            this.GENABLE = new GroupControl();
            this.GENC = new GroupControl();
            this.GMQTTP = new GroupControl();
            this.GSNMP = new GroupControl();
            object[] speeds = { "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200", "230400" };
            object[] parities = { "None", "Even", "Odd" };
            object[] dataBits = { "8", "9" };
            object[] stopBits = { "1", "2" };
            object[] presets = { "", "8N1", "8E1" };
            this.cbSpeed = Combo(speeds);
            this.cbParity = Combo(parities);
            this.cbDataBits = Combo(dataBits);
            this.cbStopBits = Combo(stopBits);
            this.cbProtocol = Combo(presets);
            this.cbSpeed2 = Combo(speeds);
            this.cbParity2 = Combo(parities);
            this.cbDataBits2 = Combo(dataBits);
            this.cbStopBits2 = Combo(stopBits);
            this.cbProtocol2 = Combo(presets);
            this.cbSpeed3 = Combo(speeds);
            this.cbParity3 = Combo(parities);
            this.cbDataBits3 = Combo(dataBits);
            this.cbStopBits3 = Combo(stopBits);
            this.cbProtocol3 = Combo(presets);
            this.cbMM = Combo();
            this.cETH_DHCP = new CheckEdit();
            this.textIpAddress = new TextEdit();
            this.textIpMask = new TextEdit();
            this.textIpGateway = new TextEdit();
            this.lDNS = Label("DNS");
            this.textIpDNS = new TextEdit();
            this.num_QuadetorPort = Spin(65535);
            this.num_ModbusPort = Spin(65535);
            this.num_WebPort = Spin(65535);
            this.cSNMPenabled = new CheckEdit();
            this.cSNMPenabled1 = new CheckEdit();
            this.cSNMPenabled2 = new CheckEdit();
            this.sSNMPport = Spin(65535);
            this.tSNMPaddr1 = new TextEdit();
            this.tSNMPaddr2 = new TextEdit();
            this.cMQTTenabled = new CheckEdit();
            this.tGUID = new TextEdit();
            this.cEmail = new CheckEdit();
            this.cLogEmail = new CheckEdit();
            this.lServerAddr = Label("SMTP server");
            this.tServerAddr = new TextEdit();
            this.lEport = Label("Port");
            this.num_EPort = Spin(65535);
            this.lUserName = Label("User name");
            this.tUserName = new TextEdit();
            this.lPassword = Label("Password");
            this.tPassword = new TextEdit();
            this.lFromEmail = Label("From");
            this.tFromEmail = new TextEdit();
            this.lToEmail = Label("To");
            this.tToEmail = new TextEdit();
            this.labelControl39 = Label("Authentication");
            this.c_EAuthentication = Combo("None", "Login");
            this.labelControl40 = Label("Encryption");
            this.c_EEncryption = Combo("None");
            this.labelControl35 = Label("Send");
            this.c_Eint = Combo("Off", "Interval", "Day");
            this.labelControl37 = Label("Interval");
            this.num_Eint = Spin(65535);
            this.labelControl38 = Label("Minute");
            this.num_EMin = Spin(59);
            this.labelControl41 = Label("State");
            this.lDNSc = Label("N/A");
            this.b_EtestEmail = new SimpleButton();
            this.cESe1 = new CheckEdit();
            this.cESconvert1 = new CheckEdit();
            this.num_ESPort1 = Spin(65535);
            this.cESe2 = new CheckEdit();
            this.cESconvert2 = new CheckEdit();
            this.num_ESPort2 = Spin(65535);
            this.sESstart = Spin(255);
            this.sESstop = Spin(255);
            this.sESspeed = Combo(speeds);
            this.bESLocator = new SimpleButton();
            this.lESlStatus = Label("");
            this.cENCuid = new TextEdit();
            this.lENCpsk = Label("");
            this.bENCkey = new SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colETH = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUSB = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCOM1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCOM2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cENABLED = new CheckedListBoxControl();
            this.SuspendLayout();
            this.Size = new System.Drawing.Size(560, 800);
            foreach (GroupControl g in new GroupControl[] { G1, G2, G3, G4, G5, G6, G7, GE, GENABLE, GENC, GMQTTP, GSNMP })
                g.Width = 540;
            GE.Width = GSNMP.Width = GMQTTP.Width = 520;
            // 
            // top
            // 
            this.cLocked.Properties.Caption = "Locked";
            this.cLocked.CheckedChanged += new System.EventHandler(this.cLocked_CheckedChanged);
            // 
            // serial ports, Modbus master
            // 
            SerialGroup(G1, "COM1", cbSpeed, cbParity, cbDataBits, cbStopBits, cbProtocol);
            SerialGroup(G2, "COM2", cbSpeed2, cbParity2, cbDataBits2, cbStopBits2, cbProtocol2);
            SerialGroup(G3, "COM3", cbSpeed3, cbParity3, cbDataBits3, cbStopBits3, cbProtocol3);
            this.G5.Text = "Modbus master";
            Flow(G5, Label("Port"), cbMM);
            // 
            // SNMP, MQTT, e-mail inside ETH
            // 
            this.GSNMP.Text = "SNMP";
            this.cSNMPenabled.Properties.Caption = "SNMP";
            this.cSNMPenabled1.Properties.Caption = "Trap 1";
            this.cSNMPenabled2.Properties.Caption = "Trap 2";
            Flow(GSNMP, cSNMPenabled, Label("Port"), sSNMPport, cSNMPenabled1, Label("Address 1"), tSNMPaddr1, cSNMPenabled2, Label("Address 2"), tSNMPaddr2);
            this.GMQTTP.Text = "MQTT";
            this.cMQTTenabled.Properties.Caption = "MQTT";
            this.tGUID.Properties.ReadOnly = true;
            Flow(GMQTTP, cMQTTenabled, Label("GUID"), tGUID);
            this.GE.Text = "E-mail";
            this.cEmail.Properties.Caption = "E-mail";
            this.cEmail.CheckedChanged += new System.EventHandler(this.cEmail_CheckedChanged);
            this.cLogEmail.Properties.Caption = "Log";
            this.c_EAuthentication.SelectedIndexChanged += new System.EventHandler(this.c_EAuthentication_SelectedIndexChanged);
            this.tPassword.Properties.PasswordChar = '*';
            this.lDNSc.Click += new System.EventHandler(this.lDNSc_Click);
            this.b_EtestEmail.Text = "Test e-mail";
            this.b_EtestEmail.Click += new System.EventHandler(this.b_EtestEmail_Click);
            Flow(GE, cEmail, cLogEmail, lServerAddr, tServerAddr, lEport, num_EPort, lUserName, tUserName, lPassword, tPassword,
                lFromEmail, tFromEmail, lToEmail, tToEmail, labelControl39, c_EAuthentication, labelControl40, c_EEncryption,
                labelControl35, c_Eint, labelControl37, num_Eint, labelControl38, num_EMin, labelControl41, lDNSc, b_EtestEmail);
            this.G4.Text = "ETH";
            this.cETH_DHCP.Properties.Caption = "DHCP";
            this.cETH_DHCP.CheckedChanged += new System.EventHandler(this.cETH_DHCP_CheckedChanged);
            Flow(G4, cETH_DHCP, Label("IP address"), textIpAddress, Label("Mask"), textIpMask, Label("Gateway"), textIpGateway,
                lDNS, textIpDNS, Label("QUADETOR port"), num_QuadetorPort, Label("Modbus port"), num_ModbusPort, Label("Web port"), num_WebPort,
                GSNMP, GMQTTP, GE);
            // 
            // ES modules and RS-485 locator
            // 
            this.G6.Text = "ES 1";
            this.cESe1.Properties.Caption = "Enabled";
            this.cESconvert1.Properties.Caption = "Convert";
            this.bESLocator.Text = "Locator";
            this.bESLocator.Click += new System.EventHandler(this.bESLocator_Click);
            this.timerES.Interval = 1000;
            this.timerES.Tick += new System.EventHandler(this.timerES_Tick);
            Flow(G6, cESe1, cESconvert1, Label("Port"), num_ESPort1, Label("First address"), sESstart, Label("Last address"), sESstop,
                Label("Speed [Bd]"), sESspeed, bESLocator, lESlStatus);
            this.G7.Text = "ES 2";
            this.cESe2.Properties.Caption = "Enabled";
            this.cESconvert2.Properties.Caption = "Convert";
            Flow(G7, cESe2, cESconvert2, Label("Port"), num_ESPort2);
            // 
            // encryption
            // 
            this.GENC.Text = "Encryption";
            this.cENCuid.Properties.ReadOnly = true;
            this.bENCkey.Text = "Key...";
            this.bENCkey.Click += new System.EventHandler(this.bENCkey_Click);
            this.colETH.Caption = "ETH";
            this.colETH.FieldName = "ETH";
            this.colETH.Visible = true;
            this.colUSB.Caption = "USB";
            this.colUSB.FieldName = "USB";
            this.colUSB.Visible = true;
            this.colCOM1.Caption = "COM1";
            this.colCOM1.FieldName = "COM1";
            this.colCOM1.Visible = true;
            this.colCOM2.Caption = "COM2";
            this.colCOM2.FieldName = "COM2";
            this.colCOM2.Visible = true;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.colETH, this.colUSB, this.colCOM1, this.colCOM2 });
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gridView1_CustomDrawRowIndicator);
            this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView1_CustomDrawCell);
            this.gridView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridView1_ShowingEditor);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Height = 130;
            Flow(GENC, Label("UID"), cENCuid, Label("Key"), lENCpsk, bENCkey, gridControl1);
            // 
            // interfaces
            // 
            this.GENABLE.Text = "Interfaces";
            this.cENABLED.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
                new DevExpress.XtraEditors.Controls.CheckedListBoxItem("ETH"),
                new DevExpress.XtraEditors.Controls.CheckedListBoxItem("USB"),
                new DevExpress.XtraEditors.Controls.CheckedListBoxItem("COM1"),
                new DevExpress.XtraEditors.Controls.CheckedListBoxItem("COM2")});
            this.cENABLED.Height = 80;
            Flow(GENABLE, cENABLED);
            // 
            // C_UNI_Comm
            // 
            this.AutoScroll = true;
            Flow(this, cLocked, Label("Device address"), numAddress, numDefPorts, G1, G2, G3, G5, G4, G6, G7, GENC, GENABLE);
            this.Name = "C_UNI_Comm";
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private System.Windows.Forms.Timer timerES;
        private CheckEdit cLocked;
        private SpinEdit numAddress;
        private LabelControl numDefPorts;
        private GroupControl G1;
        private GroupControl G2;
        private GroupControl G3;
        private GroupControl G4;
        private GroupControl G5;
        private GroupControl G6;
        private GroupControl G7;
        private GroupControl GE;
        private GroupControl GENABLE;
        private GroupControl GENC;
        private GroupControl GMQTTP;
        private GroupControl GSNMP;
        private ComboBoxEdit cbSpeed;
        private ComboBoxEdit cbParity;
        private ComboBoxEdit cbDataBits;
        private ComboBoxEdit cbStopBits;
        private ComboBoxEdit cbProtocol;
        private ComboBoxEdit cbSpeed2;
        private ComboBoxEdit cbParity2;
        private ComboBoxEdit cbDataBits2;
        private ComboBoxEdit cbStopBits2;
        private ComboBoxEdit cbProtocol2;
        private ComboBoxEdit cbSpeed3;
        private ComboBoxEdit cbParity3;
        private ComboBoxEdit cbDataBits3;
        private ComboBoxEdit cbStopBits3;
        private ComboBoxEdit cbProtocol3;
        private ComboBoxEdit cbMM;
        private CheckEdit cETH_DHCP;
        private TextEdit textIpAddress;
        private TextEdit textIpMask;
        private TextEdit textIpGateway;
        private LabelControl lDNS;
        private TextEdit textIpDNS;
        private SpinEdit num_QuadetorPort;
        private SpinEdit num_ModbusPort;
        private SpinEdit num_WebPort;
        private CheckEdit cSNMPenabled;
        private CheckEdit cSNMPenabled1;
        private CheckEdit cSNMPenabled2;
        private SpinEdit sSNMPport;
        private TextEdit tSNMPaddr1;
        private TextEdit tSNMPaddr2;
        private CheckEdit cMQTTenabled;
        private TextEdit tGUID;
        private CheckEdit cEmail;
        private CheckEdit cLogEmail;
        private LabelControl lServerAddr;
        private TextEdit tServerAddr;
        private LabelControl lEport;
        private SpinEdit num_EPort;
        private LabelControl lUserName;
        private TextEdit tUserName;
        private LabelControl lPassword;
        private TextEdit tPassword;
        private LabelControl lFromEmail;
        private TextEdit tFromEmail;
        private LabelControl lToEmail;
        private TextEdit tToEmail;
        private LabelControl labelControl35;
        private LabelControl labelControl37;
        private LabelControl labelControl38;
        private LabelControl labelControl39;
        private LabelControl labelControl40;
        private LabelControl labelControl41;
        private ComboBoxEdit c_EAuthentication;
        private ComboBoxEdit c_EEncryption;
        private ComboBoxEdit c_Eint;
        private SpinEdit num_Eint;
        private SpinEdit num_EMin;
        private LabelControl lDNSc;
        private SimpleButton b_EtestEmail;
        private CheckEdit cESe1;
        private CheckEdit cESconvert1;
        private SpinEdit num_ESPort1;
        private CheckEdit cESe2;
        private CheckEdit cESconvert2;
        private SpinEdit num_ESPort2;
        private SpinEdit sESstart;
        private SpinEdit sESstop;
        private ComboBoxEdit sESspeed;
        private SimpleButton bESLocator;
        private LabelControl lESlStatus;
        private TextEdit cENCuid;
        private LabelControl lENCpsk;
        private SimpleButton bENCkey;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colETH;
        private DevExpress.XtraGrid.Columns.GridColumn colUSB;
        private DevExpress.XtraGrid.Columns.GridColumn colCOM1;
        private DevExpress.XtraGrid.Columns.GridColumn colCOM2;
        private CheckedListBoxControl cENABLED;
    }
}
