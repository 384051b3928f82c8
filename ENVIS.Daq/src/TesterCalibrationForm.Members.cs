// Members of the factory calibration form that none of its parts declares: constructors, device and provider, protocol INI files, box labels, bench addresses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ENVIS.DAL;
using QUADETOR.Communication;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Lib;
using QUADETOR.Structures;

namespace ENVIS.Daq
{
    public partial class TesterCalibrationForm : XtraForm
    {
        #region Device

        /// <summary>
        /// Address of the device the form works with (the main form's connection).
        /// </summary>
        private DeviceUrl deviceUrl;
        /// <summary>
        /// The data layer's device driver; the constants are written through it with the device's encryption.
        /// </summary>
        private QuadetorDeviceOperations DeviceProvider;

        public TesterCalibrationForm(DeviceUrl deviceUrl, IQuadetorDeviceOperations deviceProvider, DeviceManager devM, TesterMainForm main)
        {
            InitializeComponent();
            this.deviceUrl = deviceUrl;
            this.DeviceProvider = deviceProvider as QuadetorDeviceOperations;
            this.devM = devM;
            // The box-label items are typed into their grid (its combo columns), a new one on the last row.
            gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            gCKrabicka.DataSource = KrabickaItems;
            // The form opens connected (its button offers Disconnect): a device the main form handed over unconnected
            // (device type Calibration) is connected and identified here, as CDevices.ConnectTo does.
            if (devM.ConnectedState != DeviceManager.EConnectionState.Connected && devM.Connect(false, false))
                devM.IdentifyDevice(false, false);
            if (devM.ConnectedState != DeviceManager.EConnectionState.Connected)
                bConnect.Text = "Connect";
        }

        /// <summary>
        /// The form over a device manager alone (the connection panel's CONSTANTS command), not shown.
        /// </summary>
        public TesterCalibrationForm(DeviceManager devM)
        {
            InitializeComponent();
            this.devM = devM;
            this.deviceUrl = devM.deviceUrl;
        }

        private void MessageOK(string text)
        {
            AdvancedMessageBox.Show(text, null, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void MessageErr(string text)
        {
            AdvancedMessageBox.Show(text, null, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Download window of the Parallel page's archive download, made once.
        /// </summary>
        private TDownloaderFrom TDF;

        #endregion

        #region Protocol (INI)

        /// <summary>
        /// Current divider of the protocol: the calibrator gets the point's current divided by it (the turns of a current coil).
        /// </summary>
        private float Tik = 1.0f;
        /// <summary>
        /// True when the protocol is made from an INI file that holds the measured values (no calibrator, no device).
        /// </summary>
        private bool bINItoPDF = false;
        /// <summary>
        /// Points of the single-device protocol (CreateProtokol2_DoWork); they come back with the measured values.
        /// </summary>
        private List<CprValues> ReportList = new List<CprValues>();
        /// <summary>
        /// Header of the last INI file read (ReadINIFile): the protocol of an INI-to-PDF run takes it.
        /// </summary>
        private INIdata dataini = new INIdata();

        /// <summary>
        /// Header of a protocol INI file ([Protokol] section).
        /// </summary>
        public class INIdata
        {
            public string MeasureName = "";
            public DateTime Time = DateTime.Now;
            public string Temperature = "";
            public string CalibratorName = "";
            public string WorkerName = "";
        }

        const string INIHeader = "Protokol";
        const string INIPoint = "Bod";

        static string INIFloat(float f)
        {
            return f.ToString("R", CultureInfo.InvariantCulture);
        }

        static string INIFloats(float[] f)
        {
            string s = "";
            for (int i = 0; i < f.Length; i++)
                s += (i > 0 ? ";" : "") + INIFloat(f[i]);
            return s;
        }

        static float[] INIReadFloats(TINI ini, string blok, string key, int count)
        {
            float[] f = new float[count];
            string[] s = ini.ReadString(blok, key, "").Split(';');
            for (int i = 0; i < count; i++)
                f[i] = i < s.Length ? Zapamatuj.ToFloat(s[i]) : float.NaN;
            return f;
        }

        /// <summary>
        /// Reads the points of a protocol INI file: one section [Bod0], [Bod1]... a point, with its quantity (Val), action text,
        /// set values and tolerances; a file written by CreateINIFile also holds the measured values (the point counts as measured)
        /// and the header [Protokol], which goes to dataini. An empty list when the file has no point.
        /// </summary>
        public List<CprValues> ReadINIFile(string file)
        {
            List<CprValues> list = new List<CprValues>();
            TINI ini = new TINI(file);
            INIdata d = new INIdata();
            d.MeasureName = ini.ReadString(INIHeader, "MeasureName", "");
            DateTime.TryParse(ini.ReadString(INIHeader, "Time", ""), CultureInfo.InvariantCulture, DateTimeStyles.None, out d.Time);
            d.Temperature = ini.ReadString(INIHeader, "Temperature", "");
            d.CalibratorName = ini.ReadString(INIHeader, "CalibratorName", "");
            d.WorkerName = ini.ReadString(INIHeader, "WorkerName", "");
            dataini = d;

            for (int n = 0; ini.lines.Contains("[" + INIPoint + n + "]"); n++)
            {
                string b = INIPoint + n;
                CprValues v = new CprValues();
                v.Val = (CprValues.EVal)Enum.Parse(typeof(CprValues.EVal), ini.ReadString(b, "Val", "U"), true);
                v.Akce = ini.ReadString(b, "Akce", "");
                v.F = Zapamatuj.ToFloat(ini.ReadString(b, "F", "50"));
                v.U = Zapamatuj.ToFloat(ini.ReadString(b, "U", "0"));
                v.I = Zapamatuj.ToFloat(ini.ReadString(b, "I", "0"));
                v.Fi = Zapamatuj.ToFloat(ini.ReadString(b, "Fi", "0"));
                v.Nesym = Zapamatuj.ToFloat(ini.ReadString(b, "Nesym", "0"));
                v.UtolRel = Zapamatuj.ToFloat(ini.ReadString(b, "UtolRel", "0"));
                v.UtolAbs = Zapamatuj.ToFloat(ini.ReadString(b, "UtolAbs", "0"));
                v.ItolRel = Zapamatuj.ToFloat(ini.ReadString(b, "ItolRel", "0"));
                v.ItolAbs = Zapamatuj.ToFloat(ini.ReadString(b, "ItolAbs", "0"));
                v.FItolAbs = Zapamatuj.ToFloat(ini.ReadString(b, "FItolAbs", "0"));
                v.Measured = ini.ReadBool(b, "Measured", false);
                if (v.Measured)
                {
                    v.ValuesU = INIReadFloats(ini, b, "ValuesU", 3);
                    v.ValuesI = INIReadFloats(ini, b, "ValuesI", 3);
                    v.ValuesFi = INIReadFloats(ini, b, "ValuesFi", 3);
                    float[] h = INIReadFloats(ini, b, "ValuesH", 15);
                    v.ValuesH = new float[3, 5];
                    for (int i = 0; i < 15; i++)
                        v.ValuesH[i / 5, i % 5] = h[i];
                }
                list.Add(v);
            }
            ini.Dispose();
            return list;
        }

        /// <summary>
        /// Writes the protocol's INI file: the header (measure name, time, temperature, calibrator, worker) and every point with
        /// its set values, tolerances and measured values, so ReadINIFile gives the same protocol back (INI to PDF).
        /// </summary>
        public void CreateINIFile(string file, List<CprValues> list, string measureName, DateTime time, string temperature, string calibratorName, string workerName)
        {
            TINI ini = new TINI(file);
            ini.Clear();
            ini.WriteString(INIHeader, "MeasureName", measureName);
            ini.WriteString(INIHeader, "Time", time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            ini.WriteString(INIHeader, "Temperature", temperature);
            ini.WriteString(INIHeader, "CalibratorName", calibratorName);
            ini.WriteString(INIHeader, "WorkerName", workerName);
            for (int n = 0; n < list.Count; n++)
            {
                string b = INIPoint + n;
                CprValues v = list[n];
                ini.WriteString(b, "Val", v.Val.ToString());
                ini.WriteString(b, "Akce", v.Akce);
                ini.WriteString(b, "F", INIFloat(v.F));
                ini.WriteString(b, "U", INIFloat(v.U));
                ini.WriteString(b, "I", INIFloat(v.I));
                ini.WriteString(b, "Fi", INIFloat(v.Fi));
                ini.WriteString(b, "Nesym", INIFloat(v.Nesym));
                ini.WriteString(b, "UtolRel", INIFloat(v.UtolRel));
                ini.WriteString(b, "UtolAbs", INIFloat(v.UtolAbs));
                ini.WriteString(b, "ItolRel", INIFloat(v.ItolRel));
                ini.WriteString(b, "ItolAbs", INIFloat(v.ItolAbs));
                ini.WriteString(b, "FItolAbs", INIFloat(v.FItolAbs));
                ini.WriteBool(b, "Measured", true);
                ini.WriteString(b, "ValuesU", INIFloats(v.ValuesU));
                ini.WriteString(b, "ValuesI", INIFloats(v.ValuesI));
                ini.WriteString(b, "ValuesFi", INIFloats(v.ValuesFi));
                float[] h = new float[15];
                for (int i = 0; i < 15; i++)
                    h[i] = v.ValuesH[i / 5, i % 5];
                ini.WriteString(b, "ValuesH", INIFloats(h));
            }
            ini.Save();
            ini.Dispose();
        }

        /// <summary>
        /// Saves the device's calibration constants next to the protocol, as the structure's XML (the constants' files):
        /// uc when given, else what the device gives (older constants).
        /// </summary>
        public void SaveToFile(DeviceManager dm, UniversalConstants uc, string file)
        {
            QuadetorStructure c = uc ?? dm.GetUniversalConstants() as QuadetorStructure;
            if (c == null)
                return;
            using (FileStream fs = new FileStream(file, FileMode.Create))
                QuadetorStructure.saveStructureToStream(fs, c);
        }

        #endregion

        #region Box labels

        /// <summary>
        /// One line of the box-label list: number range, type, size and texts of the labels.
        /// </summary>
        public partial class Krabicka_Item
        {
            public string Type { get; set; }
            public string Rozmer { get; set; }
            public string PD { get; set; }
            public string Language { get; set; }
            public string Firma { get; set; }
            public string FW { get; set; }
            public string Datum { get; set; }
            public int CislaOD { get; set; }
            public int CislaDO { get; set; }
            /// <summary>
            /// Label cell the item starts at on the sheet (set when the labels are made).
            /// </summary>
            public int StartPos { get; set; }
            /// <summary>
            /// Labels of the item: the serial numbers CislaOD..CislaDO.
            /// </summary>
            public int Count { get { return CislaDO - CislaOD + 1; } }
        }

        /// <summary>
        /// The box-label items; CreateKrabickaFromStitek makes the labels of one of them.
        /// </summary>
        private BindingList<Krabicka_Item> KrabickaItems = new BindingList<Krabicka_Item>();
        /// <summary>
        /// Report the first item starts and the later ones add to.
        /// </summary>
        private XtraReport_TT reportKrabicka;
        /// <summary>
        /// Vertical offset and page multiplier the last item ended with (0: nothing placed yet).
        /// </summary>
        private float Krabicka_yp = 0;
        private int Krabicka_k = 1;

        #endregion

        #region Parallel page

        /// <summary>
        /// The devices of the bench from the Parallel page: the interface (E/C: ETH, COM, 485), serial numbers (SN: numbers or
        /// ranges a-b, separated by ',' ';' or spaces), the first address (ETH: the n-th device at the last byte plus n), the netmask,
        /// DHCP, the props type, the COM ports and the 485 speed. The count is the serial numbers' (COM: the ports').
        /// Null when the serial numbers, the address or the ports cannot be read. The addresses are not written into the devices:
        /// no command of the project sets them, so the devices must have them already.
        /// </summary>
        public CpSetIP pSetIP()
        {
            if (InvokeRequired)
                return (CpSetIP)Invoke(new Func<CpSetIP>(pSetIP));

            CpSetIP c = new CpSetIP();
            c.eth = cPec.SelectedIndex == 0;
            c.c485 = cPec.SelectedIndex == 2;
            c.dhcp = (byte)(cPdhcp.Checked ? 1 : 0);
            c.pt = cPpt.SelectedIndex;
            int speed = Zapamatuj.ToInt(tPspeed.Text);
            if (speed > 0)
                c.speed = speed;
            int[] sns = ReadNumbers(tPsn.Text);
            int[] coms = ReadNumbers(tPcom.Text);
            if (!c.eth)
            {
                if (coms.Length == 0)
                    return null;
                c.coms = coms;
            }
            if (c.eth || c.c485)
            {
                if (sns.Length == 0)
                    return null;
                c.sns = sns;
            }
            else
            {
                // One device a port; the serial numbers shown count on from the first one given.
                c.sns = new int[coms.Length];
                for (int i = 0; i < coms.Length; i++)
                    c.sns[i] = (sns.Length > 0 ? sns[0] : 0) + i;
            }
            c.cnt = c.sns.Length;
            c.sn = c.sns[0];
            if (c.eth)
            {
                uint ip = Zapamatuj.IPFromStr(tPip.Text);
                if (ip == 0)
                    return null;
                for (int i = 0; i < 4; i++)
                    c.ip[i] = (int)((ip >> (24 - 8 * i)) & 0xFF);
                uint mask = Zapamatuj.IPFromStr(tPmask.Text);
                if (mask != 0)
                    for (int i = 0; i < 4; i++)
                        c.mask[i] = (int)((mask >> (24 - 8 * i)) & 0xFF);
            }
            return c;
        }

        /// <summary>
        /// Whole numbers of a text: single numbers and ranges a-b, separated by ',' ';' or spaces.
        /// </summary>
        static int[] ReadNumbers(string s)
        {
            List<int> l = new List<int>();
            foreach (string p in (s ?? "").Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] r = p.Split('-');
                int a, b;
                if (!int.TryParse(r[0], out a))
                    continue;
                if (r.Length < 2 || !int.TryParse(r[1], out b))
                    b = a;
                for (int i = a; i <= b; i++)
                    l.Add(i);
            }
            return l.ToArray();
        }

        /// <summary>
        /// The run's device group: d, else the one the parallel task carries (tag4).
        /// </summary>
        public partial class CPCalibrate
        {
            public CDevices devices
            {
                get { return d ?? (pt == null ? null : pt.tag4 as CDevices); }
                set { d = value; }
            }
        }

        #endregion
    }
}
