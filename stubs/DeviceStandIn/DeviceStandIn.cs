// Stand-in for one analyser on this machine (loopback TCP), speaking the device's long frames through QUADETOR-Lib's own structures; no real device, no encryption.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

namespace DeviceStandIn
{
    /// <summary>
    /// One analyser: answers identify (0x01), notebook read/write (0x1F/0x20), status with archive
    /// configuration (0x14), install configuration (0x26/0x27), configuration (0x4E/0x4F), archive
    /// configuration write (0x23), the other settings writes (0x29, 0x31, 0x33, 0x37, 0x48, 0x53, 0x54,
    /// read back by their read command once written), clock read/set (0x11/0x10, time adjust 0x12), archive reads (0x16),
    /// resets (0x5F: restart, erase, upgrade), the bootloader (0x50/0x51), the ES module's
    /// locator (0x49), the electricity meter's values (0x34, from the counters of group El), its Wi-Fi module's AT
    /// command (0x60, StandInWifi.cs), and every other request
    /// with the protocol's error reply (type | 0x80).
    /// Each archive holds one record per archive interval from the start time; its values follow
    /// from the record's time (see FieldValue). It never asks for an encryption handshake.
    /// As a universal device (SoftwareModules bit 7, the default) it also answers the universal
    /// configuration (0x70, written with 0x71), actual values (0x72), status (0x76) and archive
    /// description (0x74) and the record-by-time query, and its archives take the universal layout
    /// (Length, Time, quantities): the download to a data file goes that way. With Universal false
    /// it is a classic device with the main archive only (the other archives of its type answer empty).
    /// With a login (LoginPin) set, a request carrying another PIN is refused with error 8.
    /// Its calibration constants and calibration-mode measurement frames (0x54/0x55) and flex constants (0x56/0x57):
    /// see StandInCalibration.cs.
    /// </summary>
    public partial class StandIn
    {
        /// <summary>
        /// Error code sent in byte 4 of an error reply for a request this device does not serve.
        /// </summary>
        public const byte ErrUnknownCommand = 1;

        /// <summary>
        /// Error code of a request whose PIN does not match the login (no permission).
        /// </summary>
        public const byte ErrPermission = 8;

        /// <summary>
        /// The logged user's PIN the device expects (EncryptionManager.LogedUserPin: the first four
        /// bytes of MD5(user + PIN), little-endian), or null when it takes any. A request carries
        /// LogedUserPin + DeviceNo.
        /// </summary>
        public uint? LoginPin;

        /// <summary>
        /// Set after a restart: the connections are closed once the answer is out.
        /// </summary>
        volatile bool DropConnections;

        /// <summary>
        /// Universal actual values (0x72), read afresh at every request.
        /// </summary>
        public UniversalConfigs UniAct;

        /// <summary>
        /// Resets taken (0x5F), by code, in order.
        /// </summary>
        public readonly List<uint> Resets = new List<uint>();

        /// <summary>
        /// Capacity of the main archive in records. The archive is linear: it never wraps.
        /// </summary>
        public const uint MainMaxRecs = 1000000;

        /// <summary>
        /// Command of the record-by-time query (MessageQuadetorLong.setRecByTime).
        /// </summary>
        public const byte CmdRecByTime = (byte)SmpDevice.SmpCommandTypes.get_rec_by_time;

        readonly TcpListener listener;
        Thread acceptThread;
        volatile bool stopping;
        readonly List<TcpClient> clients = new List<TcpClient>();

        /// <summary>
        /// Identify answer (0x01): an SMPQ; SoftwareModules bit 7 follows Universal.
        /// </summary>
        public SmpIdentify Identify;
        public SmpNotebook Notebook;
        public SmpArcConfig ArcConfig;
        public SmpInstallConfig InstallConfig;
        public SmpConfig Config;

        /// <summary>
        /// Universal configuration (0x70), status (0x76) and archive description (0x74).
        /// </summary>
        public UniversalConfigs UniConfig;
        public UniversalConfigs UniStatus;
        public UniversalConfigs UniArchive;

        bool universal;

        /// <summary>
        /// Identifies as a Novar 2500 (-novar) with the PFC settings in its configuration.
        /// </summary>
        public readonly bool Novar;

        /// <summary>
        /// Time of record 0 (UTC). Record i is taken at StartUtc + i * RecInterval seconds.
        /// </summary>
        public DateTime StartUtc;

        /// <summary>
        /// Device clock minus PC clock, changed by a clock set (0x10).
        /// </summary>
        public TimeSpan ClockOffset = TimeSpan.Zero;

        public StandIn(int port, DateTime startUtc) : this(port, startUtc, true)
        {
        }

        public StandIn(int port, DateTime startUtc, bool universal) : this(port, startUtc, universal, false)
        {
        }

        /// <summary>
        /// With novar, a universal Novar 2500 power-factor controller (PropsType Novar, device type 0x1204: the model
        /// DT2_M_2500 with 18 outputs, DT2_M_18) whose configuration carries the PFC settings (CreateNovarPages).
        /// </summary>
        public StandIn(int port, DateTime startUtc, bool universal, bool novar)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            StartUtc = new DateTime(startUtc.Ticks - startUtc.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc);

            Novar = novar;
            Identify = new SmpIdentify { DeviceNo = 666, SoftwareModules = 0x05, SoftwareVersion = 100, HardwareVersion = 1, BootloaderVersion = BootloaderVersion, Identifycation = novar ? new CIdentification((ushort)EPropsType.Novar, 0x1204) : CIdentification.SMQ };
            Universal = universal;
            Defaults();
            CreateConstants(EDeviceType.T_F4_V);
        }

        /// <summary>
        /// The settings the device starts with, and returns to on the factory reset (RESET_ERASE_ALL, FactoryDefaultInit):
        /// notebook, archive, install and other configurations, the structures kept as written and the universal
        /// configuration; the archives start at StartUtc.
        /// </summary>
        void Defaults()
        {
            Notebook = new SmpNotebook { objekt = "StandIn", measName = "Loopback" };
            // U L1..L3 and I L1..L3, one feeder, no other quantities: 15 header + 6 + 6 + 2 CRC = 29 bytes.
            ArcConfig = new SmpArcConfig { RecInterval = 60, uLN = SmpArcConfig.MPhase1 | SmpArcConfig.MPhase2 | SmpArcConfig.MPhase3, iL = SmpArcConfig.MPhase1 | SmpArcConfig.MPhase2 | SmpArcConfig.MPhase3, MainStartRecTime = StartUtc };
            // The classic device's currents (up to 33 A, ClassicRecord) need a current transformer ratio: 25/5 A.
            InstallConfig = new SmpInstallConfig { MTN = 1, MTP = (ushort)(universal ? 1 : 5), MTPN = 1, MTNN = 1 };
            Config = new SmpConfig();
            lock (Written)
            {
                Written.Clear();
                Written[0x28] = new SmpModemInitString().toByteArray().bytes;
                if (!universal)
                {
                    // The classic download (ENVIS.Business DeviceInformation) also reads the outputs (0x30: four events, none
                    // set), the electricity meter (0x32: a 15-minute interval) and the PQ settings (0x52).
                    Written[0x30] = new byte[SmpOutputConfig.GetLength()];
                    Written[0x32] = new SmpElectricityMeterConfig { interval = 1 }.toByteArray().bytes;
                    Written[0x52] = new SmpPqSettings().toByteArray().bytes;
                }
            }
            CreateArchives();
            CreateUniversal();
        }

        /// <summary>
        /// SoftwareModules bit 7: the client reads the universal configuration and downloads through it.
        /// </summary>
        public bool Universal
        {
            get { return universal; }
            set
            {
                universal = value;
                if (value)
                    Identify.SoftwareModules |= 1 << 7;
                else
                    Identify.SoftwareModules &= unchecked((ushort)~(1 << 7));
            }
        }

        /// <summary>
        /// Main archive group index in the archive description; ArchPeriod_1 gives its interval.
        /// </summary>
        const int MainArchiveIc = 1;

        /// <summary>
        /// Group "Identify" of the universal configuration.
        /// </summary>
        const int IdentifyIc = 5;

        /// <summary>
        /// Group "Archive" of the universal configuration (its "Notebook": the 64-byte SmpNotebook).
        /// </summary>
        const int ArchiveIc = 6;

        void CreateUniversal()
        {
            UniConfig = new UniversalConfigs();
            AddGroup(UniConfig, 0, "Device");
            AddItem(UniConfig, "CommBufLen", 0, UniversalConfigs.Etyp.ET_u32, 0, (uint)7200);
            AddItem(UniConfig, "ArcReplyCnt", 0, UniversalConfigs.Etyp.ET_u8, 0, (byte)4);
            foreach (StandInArchive a in Archives)
                AddItem(UniConfig, "ArchPeriod_" + a.Ic, 0, UniversalConfigs.Etyp.ET_u32, 0, (uint)(a.Interval * 1000));
            // When the configuration was set (ms since 2000): the start of the records.
            AddItem(UniConfig, "CfgSetTime", 0, UniversalConfigs.Etyp.ET_u64, 0, QUADETOR.Types.QUADETORTime.timeToMiliseconds(StartUtc));
            // Feature flags (DevV.B1): bit 7, the device keeps a real-time clock, so its configuration time counts; bit 15,
            // it has a Wi-Fi module (answering at_command, StandInWifi.cs); bit 21, it keeps its archives in NAND memory
            // (with the clock, the meter window shows its periods and consumptions). DevV.B2 bit 11 (isComS): it pushes
            // values over UDP (the Modbus master's UDP settings).
            AddGroup(UniConfig, 4, "DevV");
            AddItem(UniConfig, "B1", 4, UniversalConfigs.Etyp.ET_u32, 0, (uint)(1 << 7 | 1 << 15 | 1 << 21));
            AddItem(UniConfig, "B2", 4, UniversalConfigs.Etyp.ET_u32, 0, (uint)(1 << 11));
            AddGroup(UniConfig, 1, "Identification");
            AddItem(UniConfig, "ProjectVersion", 1, UniversalConfigs.Etyp.ET_string, 16, "1.0.0");
            AddItem(UniConfig, "SoftwareVersion", 1, UniversalConfigs.Etyp.ET_u16, 0, (ushort)Identify.SoftwareVersion);
            AddGroup(UniConfig, 2, "Message");
            AddItem(UniConfig, "Cnfgchange", 2, UniversalConfigs.Etyp.ET_u8, 0, (byte)1);
            // Settings a configuration write changes (0x71) and a later read gives back.
            AddGroup(UniConfig, 3, "Setting");
            AddItem(UniConfig, "UNom", 3, UniversalConfigs.Etyp.ET_float, 0, 230f);
            AddItem(UniConfig, "CTRatio", 3, UniversalConfigs.Etyp.ET_u16, 0, (ushort)1);
            AddItem(UniConfig, "Label", 3, UniversalConfigs.Etyp.ET_string, 16, "StandIn");
            // The ES module's TCP ports of its serial lines COM1..COM3 (e_get locator-es= prints them).
            AddGroup(UniConfig, 4, "Communication");
            for (int n = 1; n <= 3; n++)
                AddItem(UniConfig, "ES_Port_" + n, 4, UniversalConfigs.Etyp.ET_u16, 0, (ushort)(10000 + n));
            // The identify answer's fields, which the configuration carries and the MQTT store (ENVIS.Business SaveConfigs) makes
            // the record's SmpIdentify from.
            AddGroup(UniConfig, IdentifyIc, "Identify");
            AddItem(UniConfig, "DeviceNo", IdentifyIc, UniversalConfigs.Etyp.ET_u16, 0, (ushort)Identify.DeviceNo);
            AddItem(UniConfig, "DeviceType", IdentifyIc, UniversalConfigs.Etyp.ET_u16, 0, Identify.Identifycation.deviceType);
            AddItem(UniConfig, "PropsType", IdentifyIc, UniversalConfigs.Etyp.ET_u16, 0, (ushort)Identify.Identifycation.propsType);
            AddItem(UniConfig, "SoftwareVersion", IdentifyIc, UniversalConfigs.Etyp.ET_u16, 0, Identify.SoftwareVersion);
            AddItem(UniConfig, "HardwareVersion", IdentifyIc, UniversalConfigs.Etyp.ET_u16, 0, Identify.HardwareVersion);
            AddItem(UniConfig, "SoftwareModules", IdentifyIc, UniversalConfigs.Etyp.ET_u16, 0, Identify.SoftwareModules);
            AddItem(UniConfig, "DeviceAddr", IdentifyIc, UniversalConfigs.Etyp.ET_u8, 0, Identify.DeviceAddr);
            AddItem(UniConfig, "BootloaderVersion", IdentifyIc, UniversalConfigs.Etyp.ET_u8, 0, Identify.BootloaderVersion);
            AddGroup(UniConfig, ArchiveIc, "Archive");
            AddItem(UniConfig, "Notebook", ArchiveIc, UniversalConfigs.Etyp.ET_u8Array, SmpNotebook.GetLength(), Notebook.toByteArray().bytes);

            UniStatus = new UniversalConfigs();
            AddGroup(UniStatus, 0, "Status");
            AddItem(UniStatus, "State", 0, UniversalConfigs.Etyp.ET_u8, 0, (byte)0);

            CreateArchiveDescription();
            CreateConfigPages();

            // The electricity meter's phases and tariffs (the configuration's "Elmeter" group; QUADETOR-Lib SmpActDataC and
            // ENVIS.Business ServiceBll.DownloadAct read Icnt/Tcnt there).
            AddGroup(UniConfig, ElmeterIc, "Elmeter");
            AddItem(UniConfig, "Icnt", ElmeterIc, UniversalConfigs.Etyp.ET_u8, 0, (byte)ElmeterIcnt);
            AddItem(UniConfig, "Tcnt", ElmeterIc, UniversalConfigs.Etyp.ET_u8, 0, (byte)ElmeterTcnt);

            // Actual values by the names the universal readers take them (ENVIS.Business ServiceBll.CreateRow, QUADETOR-Lib SmpActDataC): group
            // "Act" with the phase quantities as single values and the currents and powers as arrays (L1, L2, L3,
            // then the three-phase sum), group "El" with the energy counters (tariff by tariff, the phases side by side).
            UniAct = new UniversalConfigs();
            AddGroup(UniAct, 0, "Act");
            foreach (string n in new[] { "U1", "U2", "U3", "U12", "U23", "U31", "THDu1", "THDu2", "THDu3", "Ufh1", "Ufh2", "Ufh3", "FiU1", "FiU2", "FiU3", "F", "F200", "PHO", "UnbU" })
                AddItem(UniAct, n, 0, UniversalConfigs.Etyp.ET_float, 0, 0f);
            foreach (string n in new[] { "I", "P", "Q", "S", "PF", "D", "THDi", "Ifh", "Ifi" })
                AddItem(UniAct, n, 0, UniversalConfigs.Etyp.ET_floatArray, 4, new float[4]);
            AddGroup(UniAct, 1, "El");
            AddItem(UniAct, "Mode", 1, UniversalConfigs.Etyp.ET_u8, 0, (byte)0);
            // When the counters were cleared (ms since 2000, as the device's other times; QUADETOR-Lib SmpActDataC reads it).
            AddItem(UniAct, "TimeClear", 1, UniversalConfigs.Etyp.ET_u64, 0, QUADETORTime.timeToMiliseconds(CountersFrom));
            foreach (string n in new[] { "EPi", "EPe", "ELi", "ELe", "ECi", "ECe" })
                AddItem(UniAct, n, 1, UniversalConfigs.Etyp.ET_floatArray, ElmeterIcnt * ElmeterTcnt, new float[ElmeterIcnt * ElmeterTcnt]);
            // Group "Wave" (the act data panel's wave page): one period of U1..U3 and I1..I3, the waveform archive's samples.
            AddGroup(UniAct, 2, "Wave");
            foreach (StandInField f in GetArchive((int)EArchiveType.VLNYArchive).Fields)
                if (f.Typ == UniversalConfigs.Etyp.ET_floatArray)
                {
                    float[] w = new float[f.Count];
                    for (int k = 0; k < w.Length; k++)
                        w[k] = (float)WaveSample(f, k);
                    AddItem(UniAct, f.Name, 2, f.Typ, f.Count, w);
                }
        }

        /// <summary>
        /// Group "Elmeter" of the universal configuration; the meter counts three phases in two tariffs.
        /// </summary>
        const int ElmeterIc = 7;
        const int ElmeterIcnt = 3;
        const int ElmeterTcnt = 2;

        /// <summary>
        /// Actual values at a moment, by a rule of the stand-in's own: voltages and currents that move from one second to
        /// the next (a sine of one minute), current 0.3 rad behind the voltage, powers from them, the energy counters
        /// growing with the time since 2026-01-01 (two thirds in tariff 1, one third in tariff 2).
        /// </summary>
        public static void ActualValues(UniversalConfigs act, DateTime utc)
        {
            double s = Math.Sin(2 * Math.PI * (utc.Second + utc.Millisecond / 1000.0) / 60);
            const double phi = 0.3;
            float[] I = new float[4], P = new float[4], Q = new float[4], S = new float[4], PF = new float[4], D = new float[4];
            float[] THDi = new float[4], Ifh = new float[4], Ifi = new float[4];
            for (int ph = 0; ph < 3; ph++)
            {
                double u = 230 + 3 * s + ph * 0.5, i = 10 + 2 * s + ph * 0.1, fiU = -ph * 2 * Math.PI / 3;
                act.SetValue<float>(0, "U" + (ph + 1), (float)u);
                act.SetValue<float>(0, new[] { "U12", "U23", "U31" }[ph], (float)(u * Math.Sqrt(3)));
                act.SetValue<float>(0, "THDu" + (ph + 1), (float)(2 + 0.5 * s + ph * 0.1));
                act.SetValue<float>(0, "Ufh" + (ph + 1), (float)(u * 0.999));
                act.SetValue<float>(0, "FiU" + (ph + 1), (float)fiU);
                I[ph] = (float)i;
                P[ph] = (float)(u * i * Math.Cos(phi));
                Q[ph] = (float)(u * i * Math.Sin(phi));
                S[ph] = (float)(u * i);
                PF[ph] = (float)Math.Cos(phi);
                THDi[ph] = (float)(8 + s + ph * 0.2);
                Ifh[ph] = (float)(i * 0.99);
                Ifi[ph] = (float)(fiU - phi);
                P[3] += P[ph];
                Q[3] += Q[ph];
                S[3] += S[ph];
            }
            // the fourth current: the neutral, the sum of the three phasors
            double re = 0, im = 0;
            for (int ph = 0; ph < 3; ph++)
            {
                re += I[ph] * Math.Cos(Ifi[ph]);
                im += I[ph] * Math.Sin(Ifi[ph]);
            }
            I[3] = (float)Math.Sqrt(re * re + im * im);
            PF[3] = P[3] / S[3];
            THDi[3] = Ifh[3] = Ifi[3] = float.NegativeInfinity;
            act.SetValue<float[]>(0, "I", I);
            act.SetValue<float[]>(0, "P", P);
            act.SetValue<float[]>(0, "Q", Q);
            act.SetValue<float[]>(0, "S", S);
            act.SetValue<float[]>(0, "PF", PF);
            act.SetValue<float[]>(0, "D", D);
            act.SetValue<float[]>(0, "THDi", THDi);
            act.SetValue<float[]>(0, "Ifh", Ifh);
            act.SetValue<float[]>(0, "Ifi", Ifi);
            act.SetValue<float>(0, "F", (float)(50 + 0.05 * s));
            act.SetValue<float>(0, "F200", (float)(50 + 0.06 * s));
            act.SetValue<float>(0, "PHO", 1f);
            act.SetValue<float>(0, "UnbU", (float)(0.5 + 0.1 * s));
            string[] names = { "EPi", "EPe", "ELi", "ELe", "ECi", "ECe" };
            for (int n = 0; n < names.Length; n++)
            {
                float[] e = new float[ElmeterIcnt * ElmeterTcnt];
                for (int t = 0; t < ElmeterTcnt; t++)
                    for (int ph = 0; ph < ElmeterIcnt; ph++)
                        e[t * ElmeterIcnt + ph] = (float)Counter(n, t, ph, utc);
                act.SetValue<float[]>(1, names[n], e);
            }
        }

        /// <summary>
        /// When the energy counters were zero (and the meter's values were cleared).
        /// </summary>
        static readonly DateTime CountersFrom = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        static readonly double[] CounterRate = { 2.0, 0.01, 0.6, 0.005, 0.02, 0.001 };

        /// <summary>
        /// Energy counter n (EPi, EPe, ELi, ELe, ECi, ECe) of tariff t and phase ph at utc, in kWh / kvarh: about 2 kW per
        /// phase imported since CountersFrom.
        /// </summary>
        static double Counter(int n, int t, int ph, DateTime utc)
        {
            double h = (utc - CountersFrom).TotalHours;
            return h * CounterRate[n] * (t == 0 ? 2.0 / 3 : 1.0 / 3) * (1 + ph * 0.01);
        }

        /// <summary>
        /// The electricity meter's values as the classic read (0x34, MessageQuadetorLong.getJaltaroActData) gives them:
        /// the 369 bytes of SmpJaltaroActData in the order its reader takes them. Record address 0, the install
        /// configuration's transformer ratios, then the counters of group El in Wh / varh — per phase I (EPi), E (EPe),
        /// L (ELi + ELe), C (ECi + ECe) over the tariffs, per tariff (IT, ET, LT, CT) the phases' sum, a third tariff
        /// counting nothing — now and, as LM_*, at the start of this month; the device time, the counters' clear time
        /// (CountersFrom) and the average-power maxima, of which the stand-in keeps none (0 at the clear time).
        /// </summary>
        ByteArray MeterActData()
        {
            DateTime now = DateTime.UtcNow + ClockOffset;
            ByteArray ba = new ByteArray(369);
            ba.append_u8(0);
            ba.append_u16_BE(InstallConfig.MTN);
            ba.append_u16_BE(InstallConfig.MTNN);
            ba.append_u16_BE(InstallConfig.MTP);
            ba.append_u16_BE(InstallConfig.MTPN);
            int[][] counters = { new[] { 0 }, new[] { 1 }, new[] { 2, 3 }, new[] { 4, 5 } };
            foreach (DateTime at in new[] { now, new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc) })
            {
                foreach (int[] q in counters)
                    for (int ph = 0; ph < 3; ph++)
                    {
                        double wh = 0;
                        foreach (int n in q)
                            for (int t = 0; t < ElmeterTcnt; t++)
                                wh += Counter(n, t, ph, at) * 1000;
                        ba.append_u32_BE((uint)wh);
                    }
                foreach (int[] q in counters)
                    for (int t = 0; t < 3; t++)
                    {
                        double wh = 0;
                        if (t < ElmeterTcnt)
                            foreach (int n in q)
                                for (int ph = 0; ph < ElmeterIcnt; ph++)
                                    wh += Counter(n, t, ph, at) * 1000;
                        ba.append_u32_BE((uint)wh);
                    }
            }
            ba.append_u64_BE(QUADETORTime.timeToMiliseconds(now));
            ba.append_u64_BE(QUADETORTime.timeToMiliseconds(CountersFrom));
            for (int p = 0; p < 4 * 3; p++)
            {
                ba.append_float_BE(0f);
                ba.append_u64_BE(QUADETORTime.timeToMiliseconds(CountersFrom));
            }
            ba.append_u64_BE(QUADETORTime.timeToMiliseconds(CountersFrom));
            return ba;
        }

        static void AddGroup(UniversalConfigs uc, int idx, string name)
        {
            uc.lInfoConfig.Add(new UniversalConfigs.InfoConfig(idx, 0, name));
        }

        static void AddItem(UniversalConfigs uc, string name, int ic, UniversalConfigs.Etyp typ, int pb, object val)
        {
            UniversalConfigs.InfoData d = new UniversalConfigs.InfoData(name, (byte)ic, (byte)typ, (ushort)pb, 1);
            d.val = val;
            uc.lInfoData.Add(d);
            uc.GetConfBeIC(ic).lDataInfo.Add(d);
        }

        /// <summary>
        /// The firmware version identify and the configuration (SoftwareVersion) report.
        /// </summary>
        public void SetSoftwareVersion(ushort version)
        {
            Identify.SoftwareVersion = version;
            UniConfig.SetValue<ushort>(1, "SoftwareVersion", version);
            UniConfig.SetValue<ushort>(IdentifyIc, "SoftwareVersion", version);
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            listener.Start();
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "DeviceStandIn accept" };
            acceptThread.Start();
        }

        public void Stop()
        {
            stopping = true;
            try { listener.Stop(); } catch { }
            CloseClients();
        }

        void CloseClients()
        {
            lock (clients)
            {
                foreach (TcpClient c in clients)
                {
                    try { c.Close(); } catch { }
                }
                clients.Clear();
            }
        }

        #region archive
        /// <summary>
        /// Records written up to the given time: one at the start time and one more per interval since.
        /// </summary>
        public int RecordCount(DateTime utcNow)
        {
            if (utcNow < StartUtc)
                return 0;
            long n = (long)((utcNow - StartUtc).TotalSeconds / ArcConfig.RecInterval) + 1;
            return (int)Math.Min(n, MainMaxRecs);
        }

        public DateTime RecordTime(int index)
        {
            return StartUtc.AddSeconds((double)index * ArcConfig.RecInterval);
        }

        /// <summary>
        /// Voltage of phase 0..2 in a record, in hundredths of a volt: 230 V with a swing of up to
        /// 5 V over each hour and 0.5 V between phases.
        /// </summary>
        public static ushort Voltage(DateTime time, int phase)
        {
            int minute = time.Minute;
            return (ushort)(23000 + (minute < 30 ? minute : 60 - minute) * 16 + phase * 50);
        }

        /// <summary>
        /// Current of phase 0..2 in a record, in milliamperes: 10 A plus 1 A per hour of the day.
        /// </summary>
        public static ushort Current(DateTime time, int phase)
        {
            return (ushort)(10000 + time.Hour * 1000 + time.Minute * 10 + phase * 100);
        }

        /// <summary>
        /// Bytes of one main archive record.
        /// </summary>
        public int RecordLength
        {
            get { return universal ? 2 + 8 + 6 * 4 : ArcConfig.getArchiveLength(); }
        }

        /// <summary>
        /// Main archive record i as the device sends it.
        /// </summary>
        public ByteArray Record(int index)
        {
            return universal ? UniversalRecord(index) : ClassicRecord(index);
        }

        /// <summary>
        /// Main archive record i in the universal layout of its description (version 0): Length (u16),
        /// Time (ms, u64), U1..U3 in V and I1..I3 in A (float), all big-endian.
        /// </summary>
        public ByteArray UniversalRecord(int index)
        {
            DateTime time = RecordTime(index);
            ByteArray rec = new ByteArray(RecordLength);
            rec.counter = 0;
            rec.append_u16_BE((ushort)RecordLength);
            rec.append_DateTime_BE(time);
            for (int ph = 0; ph < 3; ph++)
                rec.append_float_BE(Voltage(time, ph) / 100f);
            for (int ph = 0; ph < 3; ph++)
                rec.append_float_BE(Current(time, ph) / 1000f);
            return rec;
        }

        /// <summary>
        /// Main archive record i in the layout SmpArchiveMain reads: status byte 0, time (ms, BE),
        /// overflow, underflow, flags, IO, then U L1..L3 and I L1..L3 (u16 BE), then the CRC. The
        /// values are in the scale the classic reader takes them (ENVIS.Model SmpArchiveMainUDB, SmpArchiveMainIDB):
        /// U = raw * MTN / 40 V, I = raw * MTP / 5000 A, with the install configuration's ratios.
        /// </summary>
        public ByteArray ClassicRecord(int index)
        {
            DateTime time = RecordTime(index);
            ByteArray rec = new ByteArray(ArcConfig.getArchiveLength());
            rec.counter = 0;
            rec.append_u8(0);
            rec.append_DateTime_BE(time);
            rec.append_u8(0);
            rec.append_u8(0);
            rec.append_u16_BE((ushort)0);
            rec.append_u16_BE((ushort)0);
            for (int ph = 0; ph < 3; ph++)
                rec.append_u16_BE((ushort)Math.Round(Voltage(time, ph) / 100.0 * 40 / InstallConfig.MTNc));
            for (int ph = 0; ph < 3; ph++)
                rec.append_u16_BE((ushort)Math.Round(Current(time, ph) / 1000.0 * 5000 / InstallConfig.MTPc));
            rec.genCrc();
            return rec;
        }

        /// <summary>
        /// The 15 status bytes in front of the records of an archive answer: archive type, six
        /// reserved bytes, capacity (u32 BE) and write position (u32 BE, records written).
        /// </summary>
        ByteArray ArchiveStatus(byte archiveType, int written)
        {
            ByteArray st = new ByteArray(15);
            st.append_u8(0, archiveType);
            st.append_u32_BE(7, MainMaxRecs);
            st.append_u32_BE(11, (uint)written);
            return st;
        }

        SmpStatus Status()
        {
            DateTime now = DateTime.UtcNow;
            int written = RecordCount(now);
            SmpStatus status = new SmpStatus { ArcConfig = ArcConfig };
            status.MainMaxRecs = MainMaxRecs;
            status.MainCurRecNo = written;
            status.MainStartRecTime = StartUtc;
            status.MainLastRecTime = written > 0 ? RecordTime(written - 1) : StartUtc;
            return status;
        }
        #endregion

        #region communication
        void AcceptLoop()
        {
            while (!stopping)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch
                {
                    return;
                }
                lock (clients)
                    clients.Add(client);
                Thread t = new Thread(() => Serve(client)) { IsBackground = true, Name = "DeviceStandIn client" };
                t.Start();
            }
        }

        /// <summary>
        /// Reads long frames one after another. Bytes that do not make a whole frame with a good CRC
        /// (a short frame, noise) are dropped once nothing more arrives for a moment, and get no answer.
        /// </summary>
        void Serve(TcpClient client)
        {
            List<byte> buf = new List<byte>();
            byte[] chunk = new byte[16384];
            try
            {
                NetworkStream ns = client.GetStream();
                Socket sock = client.Client;
                while (!stopping)
                {
                    // Nothing for 300 ms: whatever part of a frame has come is dropped.
                    if (!sock.Poll(300000, SelectMode.SelectRead))
                    {
                        buf.Clear();
                        continue;
                    }
                    if (sock.Available == 0)
                        break;
                    int n = ns.Read(chunk, 0, chunk.Length);
                    if (n <= 0)
                        break;
                    for (int i = 0; i < n; i++)
                        buf.Add(chunk[i]);
                    while (buf.Count >= 6)
                    {
                        int len = buf[1] * 256 + buf[2];
                        if (buf.Count < len + 6)
                            break;
                        MessageQuadetorLong request = new MessageQuadetorLong(buf.GetRange(0, len + 6).ToArray());
                        buf.RemoveRange(0, len + 6);
                        if (!request.checkCrc())
                        {
                            buf.Clear();
                            break;
                        }
                        List<MessageQuadetorLong> answers;
                        lock (this)
                            answers = Answer(request);
                        foreach (MessageQuadetorLong answer in answers)
                            ns.Write(answer.bytes, 0, answer.bytes.Length);
                        if (DropConnections)
                        {
                            // A restart: every connection ends once the answer is out.
                            DropConnections = false;
                            Thread.Sleep(50);
                            CloseClients();
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (!stopping)
                    Console.WriteLine("DeviceStandIn: connection ended: " + ex.Message);
            }
            finally
            {
                lock (clients)
                    clients.Remove(client);
                try { client.Close(); } catch { }
            }
        }

        /// <summary>
        /// The answers to one request, built the way CommIO's built-in fake answers: same address and
        /// type, the structure's bytes as body, a 1-byte body 0 for a write.
        /// </summary>
        public List<MessageQuadetorLong> Answer(MessageQuadetorLong request)
        {
            List<MessageQuadetorLong> answers = new List<MessageQuadetorLong>();
            byte addr = request.deviceAddress;
            byte type = request.messageType;
            if (CarriesPin(type) && !PinOk(request))
            {
                answers.Add(Error(addr, type, ErrPermission));
                return answers;
            }
            // In the bootloader only identify, the bootloader commands and the resets are served.
            if (BootMode != EBootMode.Application && type != 0x01 && type != 0x50 && type != 0x51 && type != 0x5F)
            {
                answers.Add(Error(addr, type));
                return answers;
            }
            switch (type)
            {
                case 0x01:
                    answers.Add(MessageQuadetorLong.createQuadetorLongMessage(addr, type, Identify.toByteArray()));
                    break;
                case 0x1F:
                    answers.Add(MessageQuadetorLong.createQuadetorLongMessage(addr, type, Notebook.toByteArray()));
                    break;
                case 0x20:
                    answers.Add(Write(request, SmpNotebook.GetLength(), ba => { Notebook = new SmpNotebook(ba); UniConfig.SetValue<byte[]>(ArchiveIc, "Notebook", Notebook.toByteArray().bytes); }));
                    break;
                case 0x14:
                    answers.Add(MessageQuadetorLong.createQuadetorLongMessage(addr, type, Status().toByteArray()));
                    break;
                case 0x23:
                    answers.Add(Write(request, 33, ba => ArcConfig = new SmpArcConfig(ba)));
                    break;
                case 0x26:
                    answers.Add(MessageQuadetorLong.createQuadetorLongMessage(addr, type, InstallConfig.toByteArray()));
                    break;
                case 0x27:
                    answers.Add(Write(request, InstallConfig.toByteArray().bytes.Length, ba => InstallConfig = new SmpInstallConfig(ba)));
                    break;
                case 0x4E:
                    answers.Add(MessageQuadetorLong.createQuadetorLongMessage(addr, type, Config.toByteArray()));
                    break;
                case 0x4F:
                    answers.Add(Write(request, Config.toByteArray().bytes.Length, ba => Config = new SmpConfig(ba)));
                    break;
                case 0x11:
                    answers.Add(MessageQuadetorLong.createQuadetorLongMessage(addr, type, new SmpRTCTime { deviceDateUTC = DateTime.UtcNow + ClockOffset }.toByteArray()));
                    break;
                case 0x10:
                    // A write carries the PIN and four reserved bytes first; the structure starts at frame offset 12.
                    if (request.messageLength >= 8 + 10)
                    {
                        SmpRTCTime set = new SmpRTCTime(request.read_ByteArray(12, 12 + 10));
                        ClockOffset = set.deviceDateUTC - DateTime.UtcNow;
                        answers.Add(MessageQuadetorLong.createQuadetorLongMessage(addr, type, new ByteArray(1)));
                    }
                    else
                        answers.Add(Error(addr, type));
                    break;
                case 0x12:
                    // AdjustTimeUNI (e_get time-adjust=): PIN and four reserved bytes, then code (u16) and the UTC time.
                    if (request.messageLength >= 8 + 10)
                    {
                        ClockOffset = request.read_DateTime_BE(14) - DateTime.UtcNow;
                        answers.Add(MessageQuadetorLong.createQuadetorLongMessage(addr, type, new ByteArray(1)));
                    }
                    else if (request.messageLength == 8)
                    {
                        // SmpAdjustTime/SmpAdjustTime2 (the online service's adjust time of a classic device): the PC's local
                        // time alone; the status byte answers 0x00 (Full) when it was taken, 0x80 (Error) for no valid time.
                        DateTime t = request.read_DateTime_BE(4);
                        if (t != QUADETORTime.QuadetorInvalidTime)
                            ClockOffset = DateTime.SpecifyKind(t, DateTimeKind.Local).ToUniversalTime() - DateTime.UtcNow;
                        answers.Add(MessageQuadetorLong.createQuadetorLongMessage(addr, type, new ByteArray(new byte[] { (byte)(t != QUADETORTime.QuadetorInvalidTime ? 0x00 : 0x80) })));
                    }
                    else
                        answers.Add(Error(addr, type));
                    break;
                case 0x16:
                    answers.AddRange(ArchiveAnswers(request));
                    break;
                case 0x50:
                    answers.Add(MessageQuadetorLong.createQuadetorLongMessage(addr, type, BootloaderData(request)));
                    break;
                case 0x51:
                    answers.Add(MessageQuadetorLong.createQuadetorLongMessage(addr, type, BootloaderVersionAnswer()));
                    break;
                case 0x49:
                    answers.Add(MessageQuadetorLong.createQuadetorLongMessage(addr, type, EsLocatorAnswer(request)));
                    break;
                case 0x5F:
                    answers.Add(ResetAnswer(request));
                    break;
                case 0x70:
                case 0x72:
                case 0x74:
                case 0x76:
                    answers.Add(universal ? UniversalAnswer(request) : Error(addr, type));
                    break;
                case 0x71:
                    answers.Add(universal ? UniversalWrite(request) : Error(addr, type));
                    break;
                case CmdRecByTime:
                    answers.Add(universal ? RecByTimeAnswer(request) : Error(addr, type));
                    break;
                case 0x29:
                case 0x31:
                case 0x33:
                case 0x37:
                case 0x48:
                case 0x53:
                    // Other settings structures: kept as written and given back by their read.
                    if (request.messageLength <= 8)
                        answers.Add(Error(addr, type));
                    else
                    {
                        lock (Written)
                            Written[ReadOf(type)] = request.read_ByteArray(12, 4 + request.messageLength).bytes;
                        answers.Add(MessageQuadetorLong.createQuadetorLongMessage(addr, type, new ByteArray(1)));
                    }
                    break;
                case 0x54:
                    answers.Add(CalibrationWrite(request));
                    break;
                case 0x55:
                    answers.Add(CalibrationRead(request));
                    break;
                case 0x56:
                    answers.Add(MessageQuadetorLong.createQuadetorLongMessage(addr, type, new ByteArray(FlexConstantsBytes)));
                    break;
                case 0x57:
                    answers.Add(FlexWrite(request));
                    break;
                case 0x58:
                    answers.Add(IoStepRead(request));
                    break;
                case 0x59:
                    answers.Add(IoStepWrite(request));
                    break;
                case 0x34:
                    answers.Add(MessageQuadetorLong.createQuadetorLongMessage(addr, type, MeterActData()));
                    break;
                case (byte)SmpDevice.SmpCommandTypes.at_command:
                    answers.Add(AtCommand(request));
                    break;
                default:
                    byte[] kept;
                    lock (Written)
                        Written.TryGetValue(type, out kept);
                    answers.Add(kept != null ? MessageQuadetorLong.createQuadetorLongMessage(addr, type, new ByteArray(kept)) : Error(addr, type));
                    break;
            }
            return answers;
        }

        /// <summary>
        /// Settings structures written with 0x29, 0x31, 0x33, 0x37, 0x48 and 0x53, by the command
        /// that reads them back (modem string, outputs, meter, profile, screen, PQ settings).
        /// The modem string (read with the configuration, SmpConfigPanel) is there from the start: empty.
        /// </summary>
        public readonly Dictionary<byte, byte[]> Written = new Dictionary<byte, byte[]>();

        static byte ReadOf(byte set)
        {
            switch (set)
            {
                case 0x29: return 0x28;
                case 0x31: return 0x30;
                case 0x33: return 0x32;
                case 0x37: return 0x36;
                case 0x48: return 0x47;
                default: return 0x52;
            }
        }

        /// <summary>
        /// Devices behind the ES module's serial lines COM1..COM3, by address.
        /// </summary>
        public int[][] EsSlaves = { new[] { 2, 5 }, new[] { 7 }, new int[0] };

        /// <summary>
        /// ES locator (0x49, ESLocatorGet): lines count, state, step, then per line the number of
        /// devices found and 32 address bytes. A request body (command, first and last address)
        /// limits the addresses; without one every address counts.
        /// </summary>
        ByteArray EsLocatorAnswer(MessageQuadetorLong request)
        {
            int first = 0, last = 255;
            if (request.messageLength >= 3)
            {
                first = request.read_u8(5);
                last = request.read_u8(6);
            }
            ByteArray ba = new ByteArray(3 + EsSlaves.Length * 33);
            ba.append_u8((byte)EsSlaves.Length);
            ba.append_u8(0);
            ba.append_u8(0);
            foreach (int[] line in EsSlaves)
            {
                int[] found = Array.FindAll(line, a => a >= first && a <= last);
                ba.append_u8((byte)found.Length);
                for (int j = 0; j < 32; j++)
                    ba.append_u8((byte)(j < found.Length ? found[j] : 0));
            }
            return ba;
        }

        /// <summary>
        /// Requests whose body starts with the PIN: the writes (MessageQuadetorLong.setData), the
        /// time adjust, the resets and the universal family 0x70..0x7D.
        /// </summary>
        static bool CarriesPin(byte type)
        {
            switch (type)
            {
                case 0x10: case 0x12: case 0x20: case 0x23: case 0x27: case 0x29: case 0x31: case 0x33:
                case 0x37: case 0x48: case 0x4F: case 0x53: case 0x54: case 0x57: case 0x59: case 0x5F:
                    return true;
            }
            return type >= 0x70 && type <= 0x7D;
        }

        bool PinOk(MessageQuadetorLong request)
        {
            if (LoginPin == null)
                return true;
            if (request.messageLength < 4)
                return false;
            return request.read_u32_BE(4) == unchecked(LoginPin.Value + (uint)Identify.DeviceNo);
        }

        /// <summary>
        /// The login PIN as the client makes it from user name and PIN (e_get u=/p=): the first four
        /// bytes of MD5(user + PIN), little-endian.
        /// </summary>
        public static uint UserPin(string user, string pin)
        {
            byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.ASCII.GetBytes(user + pin));
            return (uint)hash[0] + ((uint)hash[1] << 8) + ((uint)hash[2] << 16) + ((uint)hash[3] << 24);
        }

        /// <summary>
        /// A structure write: PIN, four reserved bytes, then the structure from frame offset 12; the
        /// structure replaces the one kept and a 1-byte body 0 answers.
        /// </summary>
        MessageQuadetorLong Write(MessageQuadetorLong request, int length, Action<ByteArray> keep)
        {
            if (request.messageLength < 8 + length)
                return Error(request.deviceAddress, request.messageType);
            try
            {
                keep(request.read_ByteArray(12, 12 + length));
            }
            catch (Exception ex)
            {
                Console.WriteLine("DeviceStandIn: write 0x" + request.messageType.ToString("X2") + " refused: " + ex.Message);
                return Error(request.deviceAddress, request.messageType);
            }
            return MessageQuadetorLong.createQuadetorLongMessage(request.deviceAddress, request.messageType, new ByteArray(1));
        }

        /// <summary>
        /// Reset (0x5F): PIN, four reserved bytes, the code (u32 BE). A restart drops the
        /// connections, an erase empties every archive (records start again from now) and the erase of all
        /// (FactoryDefaultInit) also returns the settings to those it starts with (Defaults), the upgrade
        /// codes enter the bootloader; other codes are taken and change nothing.
        /// </summary>
        MessageQuadetorLong ResetAnswer(MessageQuadetorLong request)
        {
            byte addr = request.deviceAddress;
            if (request.messageLength < 12)
                return Error(addr, request.messageType);
            uint code = request.read_u32_BE(12);
            lock (Resets)
                Resets.Add(code);
            switch ((SmpDevice.SmpResetCodes)code)
            {
                case SmpDevice.SmpResetCodes.RESET_DEVICE:
                    DropConnections = true;
                    break;
                case SmpDevice.SmpResetCodes.RESET_ERASE_ALL:
                case SmpDevice.SmpResetCodes.RESET_MAIN:
                    StartUtc = new DateTime(DateTime.UtcNow.Ticks - DateTime.UtcNow.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc);
                    ArcConfig.MainStartRecTime = StartUtc;
                    if ((SmpDevice.SmpResetCodes)code == SmpDevice.SmpResetCodes.RESET_ERASE_ALL)
                    {
                        // The configuration changed: its change counter moves on from the one before.
                        int changes = UniConfig.GetValue<int>(UniConfig.GetConfIC("Message"), "Cnfgchange", 0);
                        Defaults();
                        UniConfig.SetValue<byte>(UniConfig.GetConfIC("Message"), "Cnfgchange", (byte)(changes + 1));
                    }
                    break;
                case SmpDevice.SmpResetCodes.RESET_TO_UPGRADE:
                case SmpDevice.SmpResetCodes.RESET_TO_UPGRADE_NAND:
                case SmpDevice.SmpResetCodes.RESET_TO_UPGRADE_NAND2:
                case SmpDevice.SmpResetCodes.RESET_TO_UPGRADE_NAND_RESET:
                    if (!UpgradeReset(code))
                        return Error(addr, request.messageType);
                    break;
            }
            return MessageQuadetorLong.createQuadetorLongMessage(addr, request.messageType, new ByteArray(1));
        }

        /// <summary>
        /// Universal write (0x71, rezim 3, then rezim 4 to apply): the 17-byte request head (PIN, type, mode, start, index,
        /// count) and the values of items start..start+count-1, taken into the configuration the
        /// way the client reads a data answer (ProcesData); the change counter moves on.
        /// </summary>
        MessageQuadetorLong UniversalWrite(MessageQuadetorLong request)
        {
            byte addr = request.deviceAddress;
            if (request.messageLength < 17)
                return Error(addr, request.messageType);
            // Mode 4 applies the groups written (their indexes, 255 last): the values are in use already.
            if (request.read_u8(12) == 4)
                return MessageQuadetorLong.createQuadetorLongMessage(addr, request.messageType, new ByteArray(1));
            if (request.read_u8(12) != 3)
                return Error(addr, request.messageType);
            int start = request.read_u16_BE(13);
            int count = request.read_u16_BE(17);
            ByteArray data = request.read_ByteArray(4 + 17, 4 + request.messageLength);
            ByteArray ba = new ByteArray(6 + data.bytes.Length);
            ba.append_u16_BE((ushort)start);
            ba.append_u16_BE((ushort)count);
            // The third word of a data answer is the total the items run to.
            ba.append_u16_BE((ushort)(start + count));
            ba.append_ByteArray(data);
            lock (UniConfig)
            {
                if (start + count > UniConfig.lInfoData.Count || UniConfig.ProcesData(ba) == UniversalConfigs.EUpdateStatus.Error)
                    return Error(addr, request.messageType);
                // Archive/Notebook is the notebook itself: the notebook read (0x1F) gives what was written here.
                Notebook = new SmpNotebook(new ByteArray(UniConfig.GetValue<byte[]>(ArchiveIc, "Notebook")));
                int cnf = UniConfig.GetConfIC("Message");
                UniConfig.SetValue<byte>(cnf, "Cnfgchange", (byte)(UniConfig.GetValue<byte>(cnf, "Cnfgchange", 0) + 1));
            }
            return MessageQuadetorLong.createQuadetorLongMessage(addr, request.messageType, new ByteArray(1));
        }

        /// <summary>
        /// Archive read: archive type (offset 4), first record (u32 BE, offset 5), records per answer
        /// (u16 BE, offset 9) and answers beyond the first (offset 11). Each answer is status bytes
        /// followed by the records that exist from its first record on. The classic device keeps the
        /// main archive only: the other archives of its type (QUADETOR.Types.ArchiveList) are empty.
        /// </summary>
        List<MessageQuadetorLong> ArchiveAnswers(MessageQuadetorLong request)
        {
            List<MessageQuadetorLong> answers = new List<MessageQuadetorLong>();
            byte addr = request.deviceAddress;
            byte number = request.messageLength < 8 ? (byte)255 : request.read_u8(4);
            StandInArchive archive = universal ? GetArchive(number) : null;
            bool listed = !universal && new ArchiveList(Identify.Identifycation).GetByNumber(number).ArchiveType != EArchiveType.Undefined;
            if (request.messageLength < 8 || (number != 0 && archive == null && !listed))
            {
                answers.Add(Error(addr, request.messageType));
                return answers;
            }
            uint start = request.read_u32_BE(5);
            int perAnswer = request.read_u16_BE(9);
            int count = 1 + request.read_u8(11);
            int written = archive != null ? RecordCount(archive, DateTime.UtcNow) : number == 0 ? RecordCount(DateTime.UtcNow) : 0;
            int recLen = archive != null ? archive.RecordLength : RecordLength;
            long next = start;
            for (int a = 0; a < count; a++)
            {
                int k = (int)Math.Max(0, Math.Min(perAnswer, written - next));
                ByteArray body = new ByteArray(15 + k * recLen);
                body.append_ByteArray(0, ArchiveStatus(number, written).bytes);
                for (int r = 0; r < k; r++)
                    body.append_ByteArray(15 + r * recLen, (archive != null ? ArchiveRecord(archive, (int)(next + r)) : Record((int)(next + r))).bytes);
                next += perAnswer;
                answers.Add(MessageQuadetorLong.createQuadetorLongMessage(addr, request.messageType, body));
            }
            return answers;
        }

        /// <summary>
        /// Universal read (UniversalConfigsMessage): PIN, three zero bytes, type, mode (offset 12) and
        /// start (u16 BE, offset 13). Mode 0 lists the groups, 1 the items, 2 sends the values from start
        /// on, 5 the configuration change counter. Each answer but the last starts with start, count and
        /// total (u16 BE), and holds everything at once.
        /// </summary>
        MessageQuadetorLong UniversalAnswer(MessageQuadetorLong request)
        {
            byte addr = request.deviceAddress;
            byte type = request.messageType;
            if (request.messageLength < 17)
                return Error(addr, type);
            byte rezim = request.read_u8(12);
            int start = request.read_u16_BE(13);
            bool archive = type == 0x74;
            UniversalConfigs uc = type == 0x70 ? UniConfig : type == 0x76 ? UniStatus : type == 0x72 ? UniAct : UniArchive;
            if (type == 0x72)
            {
                ActualValues(UniAct, DateTime.UtcNow);
            }
            ByteArray body = null;
            int total = 0;
            switch (rezim)
            {
                case 0:
                    if (archive)
                    {
                        uc.ProcesInfoConfigArchive3(ref body);
                        total = uc.lInfoArchiveC.Count;
                    }
                    else
                    {
                        uc.ProcesInfoConfig3(ref body);
                        total = uc.lInfoConfig.Count;
                    }
                    start = 0;
                    break;
                case 1:
                    if (archive)
                    {
                        uc.ProcesInfoDataArchive3(ref body);
                        total = uc.lInfoArchiveD.Count;
                    }
                    else
                    {
                        uc.ProcesInfoData3(ref body);
                        total = uc.lInfoData.Count;
                    }
                    start = 0;
                    break;
                case 2:
                    if (archive || start > uc.lInfoData.Count)
                        return Error(addr, type);
                    UniversalConfigs part = new UniversalConfigs();
                    part.lInfoData.AddRange(uc.lInfoData.GetRange(start, uc.lInfoData.Count - start));
                    part.ProcesData5(ref body);
                    total = uc.lInfoData.Count;
                    break;
                case 5:
                    return MessageQuadetorLong.createQuadetorLongMessage(addr, type, new ByteArray(new byte[] { Convert.ToByte(UniConfig.GetValue<int>(2, "Cnfgchange", 0)) }));
                default:
                    return Error(addr, type);
            }
            ByteArray answer = new ByteArray(6 + body.bytes.Length);
            answer.append_u16_BE((ushort)start);
            answer.append_u16_BE((ushort)(total - start));
            answer.append_u16_BE((ushort)total);
            answer.append_ByteArray(body);
            return MessageQuadetorLong.createQuadetorLongMessage(addr, type, answer);
        }

        /// <summary>
        /// Record by time: the query ends with archive (u8) and time (ms, u64 BE); the answer is the last
        /// record at or before that time (the first one for an earlier time) as position (s32 BE) and
        /// time, or position -1 for an empty archive.
        /// </summary>
        MessageQuadetorLong RecByTimeAnswer(MessageQuadetorLong request)
        {
            byte addr = request.deviceAddress;
            if (request.messageLength < 9)
                return Error(addr, request.messageType);
            int end = 4 + request.messageLength;
            // Compared in the protocol's milliseconds: DateTime.MaxValue (the newest record) does not
            // come back as a DateTime.
            ulong ms = request.read_u64_BE(end - 8);
            StandInArchive archive = GetArchive(request.read_u8(end - 9));
            if (archive == null)
                return Error(addr, request.messageType);
            ulong startMs = QUADETORTime.timeToMiliseconds(RecordTime(archive, 0));
            int written = RecordCount(archive, DateTime.UtcNow);
            int cur = -1;
            if (written > 0)
            {
                double n = ms < startMs ? 0 : Math.Floor((ms - startMs) / 1000.0 / archive.Interval);
                cur = (int)Math.Min(written - 1, n);
            }
            ByteArray answer = new ByteArray(12);
            answer.append_s32_BE(cur);
            answer.append_DateTime_BE(cur >= 0 ? RecordTime(archive, cur) : StartUtc);
            return MessageQuadetorLong.createQuadetorLongMessage(addr, request.messageType, answer);
        }

        /// <summary>
        /// The protocol's error reply: type | 0x80 with the code in byte 4.
        /// </summary>
        static MessageQuadetorLong Error(byte addr, byte type)
        {
            return Error(addr, type, ErrUnknownCommand);
        }

        static MessageQuadetorLong Error(byte addr, byte type, byte code)
        {
            ByteArray body = new ByteArray(1);
            body.append_u8(0, code);
            return MessageQuadetorLong.createQuadetorLongMessage(addr, (byte)(type | 0x80), body);
        }
        #endregion
    }

    class Program
    {
        /// <summary>
        /// DeviceStandIn.exe &lt;port&gt; [&lt;start time of record 0, UTC, e.g. 2026-12-14T08:00:00&gt;] [-classic]
        /// [-login=&lt;user&gt;:&lt;PIN&gt;] [-fw=&lt;firmware version&gt;] [-drift=&lt;seconds&gt;] [-corrupt-block=&lt;n&gt;]
        /// Without a start time the archives begin one hour ago. -classic: SoftwareModules bit 7 clear,
        /// no universal configuration (the client then takes the classic path: a .cea of .arch files).
        /// -login: requests carrying a PIN must carry this user's; others get error 8.
        /// -fw: the firmware version identify reports. -drift: the device clock runs this many seconds
        /// ahead of the PC (behind when negative) until it is set. -corrupt-block: firmware block n (0xFFFF the
        /// header, 65535) arrives damaged every time it is sent.
        /// -novar: a universal Novar 2500 power-factor controller (its PFC settings in the configuration).
        /// -calibrator &lt;host:port&gt;: in calibration mode the device measures what the calibrator stand-in there puts out
        /// (else 0 V, 0 A). -constants=&lt;EDeviceType&gt;: the constants table it starts with (T_F4_V; T_F4_V_R3 with current ranges).
        /// </summary>
        static int Main(string[] args)
        {
            Console.WriteLine("DeviceStandIn: a plain stand-in of one analyser (SMPQ, its archives) on 127.0.0.1, no real device.");
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.WriteLine("Usage: DeviceStandIn.exe <port> [<start time UTC, yyyy-MM-ddTHH:mm:ss>] [-classic] [-novar] [-login=<user>:<PIN>] [-fw=<version>] [-drift=<seconds>] [-corrupt-block=<n>] [-calibrator <host:port>] [-constants=<EDeviceType>]");
                return 1;
            }
            DateTime start = DateTime.UtcNow.AddHours(-1);
            bool classic = false, novar = false;
            uint? login = null;
            int fw = -1;
            int corrupt = -1;
            double drift = 0;
            string calibrator = null;
            string constants = null;
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "-classic")
                    classic = true;
                else if (args[i] == "-novar")
                    novar = true;
                else if (args[i].StartsWith("-login="))
                {
                    string[] up = args[i].Substring(7).Split(new[] { ':' }, 2);
                    login = StandIn.UserPin(up[0], up.Length > 1 ? up[1] : "");
                }
                else if (args[i].StartsWith("-fw="))
                    fw = int.Parse(args[i].Substring(4), CultureInfo.InvariantCulture);
                else if (args[i].StartsWith("-drift="))
                    drift = double.Parse(args[i].Substring(7), CultureInfo.InvariantCulture);
                else if (args[i].StartsWith("-corrupt-block="))
                    corrupt = int.Parse(args[i].Substring(15), CultureInfo.InvariantCulture);
                else if (args[i] == "-mqtt")
                    i++;
                else if (args[i] == "-calibrator" && i + 1 < args.Length)
                    calibrator = args[++i];
                else if (args[i].StartsWith("-calibrator="))
                    calibrator = args[i].Substring(12);
                else if (args[i].StartsWith("-constants="))
                    constants = args[i].Substring(11);
                else
                {
                    DateTime t;
                    if (DateTime.TryParse(args[i], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out t))
                        start = t;
                }
            }

            StandIn device = new StandIn(port, start, !classic, novar);
            device.LoginPin = login;
            device.CorruptBlock = corrupt;
            device.ClockOffset = TimeSpan.FromSeconds(drift);
            if (fw >= 0)
                device.SetSoftwareVersion((ushort)fw);
            device.Calibrator = calibrator;
            device.CreateConstants(constants != null ? (EDeviceType)Enum.Parse(typeof(EDeviceType), constants) : EDeviceType.T_F4_V);
            device.Start();
            MqttPublish.Start(device, args);
            Console.WriteLine("Listening on 127.0.0.1:" + device.Port + ", records from " + device.StartUtc.ToString("yyyy-MM-dd HH:mm:ss") + " UTC, main archive every " + device.ArcConfig.RecInterval + " s, firmware " + device.Identify.SoftwareVersion + (novar ? ", Novar 2500" : "") + ", clock " + drift.ToString(CultureInfo.InvariantCulture) + " s off" + (login != null ? ", login required" : "") + (calibrator != null ? ", measuring calibrator " + calibrator : "") + ".");
            Console.WriteLine("Reach it with url=tcp://127.0.0.1:" + device.Port + "/<address>. Stop with Ctrl+C.");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
