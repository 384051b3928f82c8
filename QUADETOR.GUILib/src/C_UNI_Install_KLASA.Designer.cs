using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Lib;
using QUADETOR.Structures;

namespace QUADETOR.GUILib
{
    // C_UNI_Install_KLASA: its constructors, Initialize, the connection-type list and the control
    // fields. The groups stand in a plain flow.
    public partial class C_UNI_Install_KLASA
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>Set while the panel fills its controls, so the change handlers do not react.</summary>
        private bool GUIchange;
        private bool bAdvanced;
        /// <summary>The General group, which holds InFM/InFS and ETHW.</summary>
        private int icg = -1;
        /// <summary>U1 angle in radians for the Y3 connections (FiI).</summary>
        private float FiI;
        private byte[] CrU;
        private byte[] CrI;
        private int Spp;
        private int Period;
        private string LastValue = "";
        private int SelectionStart;
        /// <summary>Highest harmonic order accepted for THDMO.</summary>
        private uint MHO = 50;
        /// <summary>One voltage input: Unom is a single value, not "phase / line".</summary>
        private bool NoLL;
        /// <summary>A fourth voltage and current input.</summary>
        private bool p4;
        /// <summary>The device keeps transformer ratios for the neutral (MTN_N).</summary>
        private bool showN;
        /// <summary>Current-range selection (cMode bits 1-3) is offered.</summary>
        private bool showCurrentRange;
        /// <summary>Aggregation, zero-level and other analyser settings are offered.</summary>
        private bool showUI = true;
        /// <summary>
        /// The flexible-probe panel; its class is not among the sources, so it is never shown and
        /// flexControl1 stays null.
        /// </summary>
        private bool showFlex;
        private AbstractSettingUniPanel flexControl1;

        public C_UNI_Install_KLASA()
        {
            InitializeComponent();
        }

        public C_UNI_Install_KLASA(DeviceManager devM, UniversalConfigs uni)
        {
            this.devM = devM;
            this.uni = uni;
            InitializeComponent();
        }

        public C_UNI_Install_KLASA(DeviceManager devM, UniversalConfigs uni, string n)
            : this(devM, uni)
        {
        }

        public override string GetName()
        {
            return global::Resources.GlobalTR.Install;
        }

        /// <summary>
        /// Finds the Install and General groups and reads from the configuration what this device
        /// has: the number of voltage inputs, the neutral ratios and the current ranges.
        /// </summary>
        public override void Initialize(List<AbstractSettingUniPanel> clist)
        {
            ic = uni.GetConfIC("Install");
            icg = uni.GetConfIC("General");
            int chU = uni.GetValue<int>(ic, "HW_U", 4);
            NoLL = chU < 2;
            p4 = chU >= 4;
            UniversalConfigs.InfoConfig conf = uni.GetConfBeIC(ic);
            showN = conf != null && conf.lDataInfo.Exists(d => d.name == "MTN_N");
            GUIchange = true;
            SetCTypeCB();
            GUIchange = false;
            base.Initialize(clist);
        }

        /// <summary>
        /// Fills the connection types the inputs allow (cType codes as in the config summary),
        /// keeping the selection when it is still offered.
        /// </summary>
        private void SetCTypeCB()
        {
            object sel = icbMeasureMethod.EditValue;
            int chU = uni == null ? 4 : uni.GetValue<int>(ic, "HW_U", 4);
            icbMeasureMethod.Properties.Items.Clear();
            icbMeasureMethod.Properties.Items.Add("1Y", 0, -1);
            if (chU >= 2)
                icbMeasureMethod.Properties.Items.Add("2Y", 1, -1);
            if (chU >= 3)
            {
                icbMeasureMethod.Properties.Items.Add("3Y", 2, -1);
                icbMeasureMethod.Properties.Items.Add("3D", 3, -1);
                icbMeasureMethod.Properties.Items.Add("3A", 4, -1);
            }
            if (p4)
                icbMeasureMethod.Properties.Items.Add("4Y", 5, -1);
            if (chU >= 3)
            {
                icbMeasureMethod.Properties.Items.Add("Y3-LN", 6, -1);
                icbMeasureMethod.Properties.Items.Add("Y3-LL", 7, -1);
            }
            if (sel != null)
                icbMeasureMethod.EditValue = sel;
        }

        private static LabelControl Label(string text)
        {
            LabelControl l = new LabelControl();
            l.Text = text;
            return l;
        }

        private static ComboBoxEdit Combo(bool editable, params object[] items)
        {
            ComboBoxEdit c = new ComboBoxEdit();
            if (!editable)
                c.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            c.Properties.Items.AddRange(items);
            return c;
        }

        private static SpinEdit Spin(decimal min, decimal max, bool isFloat)
        {
            SpinEdit s = new SpinEdit();
            s.Properties.IsFloatValue = isFloat;
            s.Properties.MinValue = min;
            s.Properties.MaxValue = max;
            return s;
        }

        /// <summary>Lays out label/editor pairs in rows inside a group and sizes the group to them.</summary>
        private static void Rows(Control parent, params Control[] controls)
        {
            int y = parent is GroupControl ? 24 : 4;
            for (int i = 0; i < controls.Length; i++)
            {
                Control c = controls[i];
                if (c is LabelControl && i + 1 < controls.Length && !(controls[i + 1] is LabelControl) && !(controls[i + 1] is GroupControl))
                {
                    c.Location = new System.Drawing.Point(8, y + 3);
                    parent.Controls.Add(c);
                    c = controls[++i];
                    c.Location = new System.Drawing.Point(180, y);
                    if (c.Width < 120)
                        c.Width = 120;
                }
                else
                {
                    c.Location = new System.Drawing.Point(8, y);
                    if (c is GroupControl || c is PanelControl)
                        c.Width = parent.Width - 16;
                }
                parent.Controls.Add(c);
                y += c.Height + 4;
            }
            parent.Height = y + 4;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControl2 = new GroupControl();
            this.gcCT = new GroupControl();
            this.gcVTN = new GroupControl();
            this.gcCTN = new GroupControl();
            this.gcRCM = new GroupControl();
            this.gUVN = new GroupControl();
            this.gAdvanced = new GroupControl();
            this.groupControl1 = new GroupControl();
            this.groupControl3 = new GroupControl();
            this.pWTWC = new PanelControl();
            this.icbMeasureMethod = new ImageComboBoxEdit();
            this.cmbVoltCon = Combo(false, global::Resources.GlobalTR.Direct, global::Resources.GlobalTR.VTRatio);
            this.cmbCurrCon = Combo(false, global::Resources.GlobalTR.Direct, global::Resources.GlobalTR.PrimaryCT + " / " + global::Resources.GlobalTR.SecondaryCT);
            this.cmbDefFreq = Combo(false, "Auto", "50 Hz", "60 Hz");
            this.tUnom = new TextEdit();
            this.lInom = Label("Inom");
            this.numInom = Spin(0, 100000, true);
            this.lA = Label("A");
            this.lPnom = Label("Pnom");
            this.numPnom = Spin(0, 1000000, true);
            this.lkVA = Label("kVA");
            this.numMTN = Spin(1, uint.MaxValue, false);
            this.numMTNs = Spin(1, uint.MaxValue, false);
            this.numSMPU = Spin(0, 1000000, true);
            this.numMTN_N = Spin(1, uint.MaxValue, false);
            this.numMTNs_N = Spin(1, uint.MaxValue, false);
            this.numSMPU_N = Spin(0, 1000000, true);
            this.numMTP = Spin(1, ushort.MaxValue, false);
            this.numMTPs = Spin(1, ushort.MaxValue, false);
            this.numSMPI = Spin(0, 1000000, true);
            this.numMTP_N = Spin(1, ushort.MaxValue, false);
            this.numMTPs_N = Spin(1, ushort.MaxValue, false);
            this.numSMPI_N = Spin(0, 1000000, true);
            this.numMT_RCM = Spin(1, uint.MaxValue, false);
            this.numMTs_RCM = Spin(1, uint.MaxValue, false);
            this.cRCT = Combo(true, global::Resources.GlobalTR.RCTRatio);
            this.lRCT = Label(global::Resources.GlobalTR.MultiplierRCT + ":");
            this.lRCTRatio = Label(global::Resources.GlobalTR.RCTRatio + ":");
            this.lRCTlomeno = Label("/");
            this.lU1Angle = Label("U1");
            this.cU1Angle = Combo(false);
            this.cUVN = new CheckEdit();
            this.cUVNUpn = Combo(true, "22000");
            this.cUVNUsn = Combo(true, "400", "420");
            this.cUVNSn = Combo(true, "50", "63", "100", "160", "250", "400", "630");
            this.cUVNP0 = Combo(true);
            this.cUVNPk = Combo(true);
            this.cUVNi0 = Combo(true);
            this.cUVNuk = Combo(true);
            this.cUVNUo = Combo(true);
            this.cUVNIsn = Combo(true);
            this.numUVNo = Spin(-1, 10, true);
            this.numUVNp = Spin(0, 1000000, true);
            this.tUVNct = new TextEdit();
            this.tUVNnt = new TextEdit();
            this.tUVNntr = new TextEdit();
            this.tUVNp = new TextEdit();
            this.tUVNmrp = new TextEdit();
            this.numWTWC = Spin(0, 1000000, true);
            this.cAdvanced = new CheckEdit();
            this.bCrossR = new SimpleButton();
            this.lCR = Label("Current range");
            this.cCR = Combo(false, "Auto", "1", "2", "3");
            object[] ch = { "ch. 1", "ch. 2", "ch. 3", "ch. 4", "-ch. 1", "-ch. 2", "-ch. 3", "-ch. 4" };
            this.lChU1 = Label("U1");
            this.lChU2 = Label("U2");
            this.lChU3 = Label("U3");
            this.lChU4 = Label("U4");
            this.lChI1 = Label("I1");
            this.lChI2 = Label("I2");
            this.lChI3 = Label("I3");
            this.lChI4 = Label("I4");
            this.cUL1 = Combo(false, ch);
            this.cUL2 = Combo(false, ch);
            this.cUL3 = Combo(false, ch);
            this.cUL4 = Combo(false, ch);
            this.cIL1 = Combo(false, ch);
            this.cIL2 = Combo(false, ch);
            this.cIL3 = Combo(false, ch);
            this.cIL4 = Combo(false, ch);
            this.labelControl8 = Label(global::Resources.GlobalTR.Aggregation);
            this.rAgregation = new RadioGroup();
            this.lDIS = Label("DIS");
            this.cDIS = Combo(false, "0", "1", "2");
            this.labelControl14 = Label(global::Resources.GlobalTR.Frequency);
            this.cFchannel = Combo(false, "U1", "U2", "U3", "U4");
            this.lZLU = Label("ZLU");
            this.numZLU = Spin(-1, 100, true);
            this.lZLU2 = Label("%");
            this.lZLI = Label("ZLI");
            this.numZLI = Spin(-1, 100, true);
            this.lZLI2 = Label("%");
            this.lTHDMO = Label(global::Resources.GlobalTR.THD);
            this.cTHDMO = Combo(true, "40", "50");
            this.lorder = Label("order");
            this.labelControl29 = Label("3P");
            this.c3P = Combo(false, "0", "1");
            this.lSamplingRate = Label("Sampling");
            this.cSamplingRate = Combo(false);
            this.lSamplingRate2 = Label("samples x periods");
            this.lDIF = Label("DIF");
            this.cDIF = Combo(true, "0.5", "1", "5");
            this.lDIF2 = Label("s");
            this.lETHW = Label("ETHW");
            this.cETHW = Combo(true, global::Resources.GlobalTR.Off, "1", "2", "5");
            this.lETHWs = Label("s");
            this.SuspendLayout();
            this.Size = new System.Drawing.Size(560, 900);
            foreach (Control g in new Control[] { groupControl2, gcCT, gcVTN, gcCTN, gcRCM, gUVN, gAdvanced, groupControl1, groupControl3, pWTWC })
                g.Width = 540;
            this.tUnom.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
            this.tUnom.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.cmbVoltCon.SelectedIndexChanged += new System.EventHandler(this.cmbVoltCon_SelectedIndexChanged);
            this.cmbCurrCon.SelectedIndexChanged += new System.EventHandler(this.cmbCurrCon_SelectedIndexChanged);
            this.icbMeasureMethod.SelectedIndexChanged += new System.EventHandler(this.icbMeasureMethod_SelectedIndexChanged);
            this.cmbDefFreq.SelectedIndexChanged += new System.EventHandler(this.cmbDefFreq_SelectedIndexChanged);
            this.bCrossR.Text = "Reset";
            this.bCrossR.Click += new System.EventHandler(this.bCrossR_Click);
            this.cAdvanced.Properties.Caption = global::Resources.GlobalTR.Advanced;
            this.cAdvanced.CheckedChanged += new System.EventHandler(this.cAdvanced_CheckedChanged);
            this.cUVN.Properties.Caption = "UVN";
            this.cUVN.CheckedChanged += new System.EventHandler(this.cUVN_CheckedChanged);
            this.numUVNo.EditValueChanged += new System.EventHandler(this.numUVNo_EditValueChanged);
            this.cUVNUpn.EditValueChanged += new System.EventHandler(this.numUVNo_EditValueChanged);
            this.cUVNUsn.EditValueChanged += new System.EventHandler(this.numUVNo_EditValueChanged);
            this.cUVNIsn.EditValueChanged += new System.EventHandler(this.cUVNIsn_EditValueChanged);
            this.cUVNSn.EditValueChanged += new System.EventHandler(this.cUVNIsn_EditValueChanged);
            this.cUVNUo.SelectedIndexChanged += new System.EventHandler(this.cUVNUo_SelectedIndexChanged);
            this.cRCT.EditValueChanged += new System.EventHandler(this.cRCT_EditValueChanged);
            this.cTHDMO.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.cTHDMO_EditValueChanging);
            this.labelControl14.Click += new System.EventHandler(this.labelControl14_Click);
            this.rAgregation.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
                new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "0"),
                new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "1")});
            this.rAgregation.Height = 26;
            // 
            // groups
            // 
            this.gcVTN.Text = global::Resources.GlobalTR.PrimaryVT + " N";
            Rows(gcVTN, Label(global::Resources.GlobalTR.PrimaryVT), numMTN_N, Label(global::Resources.GlobalTR.SecondaryVT), numMTNs_N, Label(global::Resources.GlobalTR.MultiplierVT), numSMPU_N);
            this.gcCTN.Text = global::Resources.GlobalTR.PrimaryCT + " N";
            Rows(gcCTN, Label(global::Resources.GlobalTR.PrimaryCT), numMTP_N, Label(global::Resources.GlobalTR.SecondaryCT), numMTPs_N, Label(global::Resources.GlobalTR.MultiplierCT), numSMPI_N);
            this.gcCT.Text = global::Resources.GlobalTR.PrimaryCT;
            Rows(gcCT, cmbCurrCon, Label(global::Resources.GlobalTR.PrimaryCT), numMTP, Label(global::Resources.GlobalTR.SecondaryCT), numMTPs, Label(global::Resources.GlobalTR.MultiplierCT), numSMPI);
            this.groupControl2.Text = global::Resources.GlobalTR.Install;
            Rows(groupControl2, Label(global::Resources.GlobalTR.ConnectionType), icbMeasureMethod, lU1Angle, cU1Angle, Label(global::Resources.GlobalTR.NominalFrequency), cmbDefFreq,
                Label(global::Resources.GlobalTR.NominalVoltage), tUnom, lInom, numInom, lA, lPnom, numPnom, lkVA, Label(global::Resources.GlobalTR.VTRatio), cmbVoltCon,
                Label(global::Resources.GlobalTR.PrimaryVT), numMTN, Label(global::Resources.GlobalTR.SecondaryVT), numMTNs, Label(global::Resources.GlobalTR.MultiplierVT), numSMPU,
                gcVTN, gcCT, gcCTN);
            this.gcRCM.Text = global::Resources.GlobalTR.PrimaryRCT;
            Rows(gcRCM, Label(global::Resources.GlobalTR.PrimaryRCT), numMT_RCM, lRCTRatio, numMTs_RCM, lRCT, cRCT, lRCTlomeno);
            this.gUVN.Text = "UVN";
            Rows(gUVN, cUVN, Label("Upn"), cUVNUpn, Label("Usn"), cUVNUsn, Label("Sn"), cUVNSn, Label("Isn"), cUVNIsn, Label("P0"), cUVNP0, Label("Pk"), cUVNPk,
                Label("i0"), cUVNi0, Label("uk"), cUVNuk, Label("Uo"), cUVNUo, Label("o"), numUVNo, Label("Up"), numUVNp,
                Label("CT"), tUVNct, Label("NT"), tUVNnt, Label("NTR"), tUVNntr, Label("P"), tUVNp, Label("MRP"), tUVNmrp);
            Rows(pWTWC, Label(global::Resources.GlobalTR.NominalPowerSn), numWTWC);
            this.groupControl1.Text = global::Resources.GlobalTR.Aggregation;
            Rows(groupControl1, labelControl8, rAgregation, lZLU, numZLU, lZLU2, lZLI, numZLI, lZLI2);
            this.groupControl3.Text = global::Resources.GlobalTR.THD;
            Rows(groupControl3, lTHDMO, cTHDMO, lorder, labelControl29, c3P, lDIS, cDIS, labelControl14, cFchannel);
            this.gAdvanced.Text = global::Resources.GlobalTR.Advanced;
            Rows(gAdvanced, cAdvanced, bCrossR, lCR, cCR, lChU1, cUL1, lChU2, cUL2, lChU3, cUL3, lChU4, cUL4, lChI1, cIL1, lChI2, cIL2, lChI3, cIL3, lChI4, cIL4,
                lSamplingRate, cSamplingRate, lSamplingRate2, lDIF, cDIF, lDIF2, lETHW, cETHW, lETHWs, groupControl1, groupControl3);
            // 
            // C_UNI_Install_KLASA
            // 
            this.AutoScroll = true;
            Rows(this, groupControl2, gcRCM, gUVN, pWTWC, gAdvanced);
            this.Name = "C_UNI_Install_KLASA";
            this.ResumeLayout(false);
        }

        private GroupControl groupControl1;
        private GroupControl groupControl2;
        private GroupControl groupControl3;
        private GroupControl gcCT;
        private GroupControl gcVTN;
        private GroupControl gcCTN;
        private GroupControl gcRCM;
        private GroupControl gUVN;
        private GroupControl gAdvanced;
        private PanelControl pWTWC;
        private ImageComboBoxEdit icbMeasureMethod;
        private ComboBoxEdit cmbVoltCon;
        private ComboBoxEdit cmbCurrCon;
        private ComboBoxEdit cmbDefFreq;
        private TextEdit tUnom;
        private LabelControl lInom;
        private SpinEdit numInom;
        private LabelControl lA;
        private LabelControl lPnom;
        private SpinEdit numPnom;
        private LabelControl lkVA;
        private SpinEdit numMTN;
        private SpinEdit numMTNs;
        private SpinEdit numSMPU;
        private SpinEdit numMTN_N;
        private SpinEdit numMTNs_N;
        private SpinEdit numSMPU_N;
        private SpinEdit numMTP;
        private SpinEdit numMTPs;
        private SpinEdit numSMPI;
        private SpinEdit numMTP_N;
        private SpinEdit numMTPs_N;
        private SpinEdit numSMPI_N;
        private SpinEdit numMT_RCM;
        private SpinEdit numMTs_RCM;
        private ComboBoxEdit cRCT;
        private LabelControl lRCT;
        private LabelControl lRCTRatio;
        private LabelControl lRCTlomeno;
        private LabelControl lU1Angle;
        private ComboBoxEdit cU1Angle;
        private CheckEdit cUVN;
        private ComboBoxEdit cUVNUpn;
        private ComboBoxEdit cUVNUsn;
        private ComboBoxEdit cUVNSn;
        private ComboBoxEdit cUVNP0;
        private ComboBoxEdit cUVNPk;
        private ComboBoxEdit cUVNi0;
        private ComboBoxEdit cUVNuk;
        private ComboBoxEdit cUVNUo;
        private ComboBoxEdit cUVNIsn;
        private SpinEdit numUVNo;
        private SpinEdit numUVNp;
        private TextEdit tUVNct;
        private TextEdit tUVNnt;
        private TextEdit tUVNntr;
        private TextEdit tUVNp;
        private TextEdit tUVNmrp;
        private SpinEdit numWTWC;
        private CheckEdit cAdvanced;
        private SimpleButton bCrossR;
        private LabelControl lCR;
        private ComboBoxEdit cCR;
        private LabelControl lChU1;
        private LabelControl lChU2;
        private LabelControl lChU3;
        private LabelControl lChU4;
        private LabelControl lChI1;
        private LabelControl lChI2;
        private LabelControl lChI3;
        private LabelControl lChI4;
        private ComboBoxEdit cUL1;
        private ComboBoxEdit cUL2;
        private ComboBoxEdit cUL3;
        private ComboBoxEdit cUL4;
        private ComboBoxEdit cIL1;
        private ComboBoxEdit cIL2;
        private ComboBoxEdit cIL3;
        private ComboBoxEdit cIL4;
        private LabelControl labelControl8;
        private RadioGroup rAgregation;
        private LabelControl lDIS;
        private ComboBoxEdit cDIS;
        private LabelControl labelControl14;
        private ComboBoxEdit cFchannel;
        private LabelControl lZLU;
        private SpinEdit numZLU;
        private LabelControl lZLU2;
        private LabelControl lZLI;
        private SpinEdit numZLI;
        private LabelControl lZLI2;
        private LabelControl lTHDMO;
        private ComboBoxEdit cTHDMO;
        private LabelControl lorder;
        private LabelControl labelControl29;
        private ComboBoxEdit c3P;
        private LabelControl lSamplingRate;
        private ComboBoxEdit cSamplingRate;
        private LabelControl lSamplingRate2;
        private LabelControl lDIF;
        private ComboBoxEdit cDIF;
        private LabelControl lDIF2;
        private LabelControl lETHW;
        private ComboBoxEdit cETHW;
        private LabelControl lETHWs;
    }
}
