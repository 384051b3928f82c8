using System;
using System.Collections.Generic;
using QUADETOR.Lib;
using QUADETOR.Structures.Comar;
using QUADETOR.Structures.Novar;
using QUADETOR.Structures.NRC;
using QUADETOR.Structures.SML_M_N;
using QUADETOR.Types.Act;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Actual data of one connected device together with the configuration needed to read it.
    /// UpdateData reads the device and fills the values in physical units (floats); a value the
    /// device does not give stays float.NegativeInfinity (per-phase arrays: null).
    /// Universal devices (devM.uni set) are read through the actual-data groups (0x72) of a
    /// UniversalConfigs copy (UNI); SML, Novar and NRC devices through their own structures
    /// (dataSML, dataNovar, dataNRC); the other SMP devices through SmpActData (data), requested
    /// with the SmpMsgCfgInt built from the archive configuration.
    /// </summary>
    public class SmpActDataC
    {
        /// <summary>Which actual-data groups of a universal device UpdateData reads.</summary>
        public class CUpd
        {
            public bool Act = true;
            public bool Harm = true;
            public bool Wave = true;
            public bool El = true;
            public bool Device = true;
            public bool Unb = true;
            public bool Avg = true;
        }

        /// <summary>
        /// Electricity meter counters: Icnt phases by Tcnt tariffs of import (i) and export (e)
        /// active (P), inductive (L) and capacitive (C) energy. Each array holds the values tariff
        /// by tariff, the phases of one tariff side by side: index = tariff * Icnt + phase
        /// (assumed; the device gives them as one array per energy in the "El" group).
        /// </summary>
        public class Cel
        {
            public int Icnt;
            public int Tcnt;
            public int Mode;
            public DateTime Time;
            public DateTime TimeClear;
            public float[] Pi, Pe, Li, Le, Ci, Ce;
            /// <summary>Type of the electricity-meter archive record (GetValuesFromArchive reads its +A, -A, +R, -R members).</summary>
            public Type t;

            public Cel(int Icnt, int Tcnt, int Mode)
            {
                this.Icnt = Icnt;
                this.Tcnt = Tcnt;
                this.Mode = Mode;
                Clear();
            }

            public void Clear()
            {
                int n = Math.Max(0, Icnt * Tcnt);
                Pi = new float[n];
                Pe = new float[n];
                Li = new float[n];
                Le = new float[n];
                Ci = new float[n];
                Ce = new float[n];
                Time = DateTime.MinValue;
            }

            public void InitiliazeP(Type tp)
            {
                t = tp;
            }

            /// <summary>Sum over the phases of tariff t.</summary>
            public float SumI(float[] E, int t)
            {
                float s = 0;
                for (int i = 0; i < Icnt; i++)
                    if (E != null && t * Icnt + i < E.Length)
                        s += E[t * Icnt + i];
                return s;
            }

            /// <summary>Sum over the tariffs of phase i.</summary>
            public float SumT(float[] E, int i)
            {
                float s = 0;
                for (int t = 0; t < Tcnt; t++)
                    if (E != null && t * Icnt + i < E.Length)
                        s += E[t * Icnt + i];
                return s;
            }

            /// <summary>Sum of all phases and tariffs.</summary>
            public float SumIT(float[] E)
            {
                float s = 0;
                if (E != null)
                    for (int i = 0; i < E.Length && i < Icnt * Tcnt; i++)
                        s += E[i];
                return s;
            }

            /// <summary>This = T - F: the energy between two readings.</summary>
            public void Dif(Cel F, Cel T)
            {
                Pi = Sub(T.Pi, F.Pi);
                Pe = Sub(T.Pe, F.Pe);
                Li = Sub(T.Li, F.Li);
                Le = Sub(T.Le, F.Le);
                Ci = Sub(T.Ci, F.Ci);
                Ce = Sub(T.Ce, F.Ce);
                Time = T.Time;
            }

            static float[] Sub(float[] a, float[] b)
            {
                if (a == null || b == null)
                    return null;
                float[] r = new float[Math.Min(a.Length, b.Length)];
                for (int i = 0; i < r.Length; i++)
                    r[i] = a[i] - b[i];
                return r;
            }

            /// <summary>
            /// Takes the energies from an electricity-meter archive record, from its members as the
            /// archive names them (ENVIS.Business's energy readers): +A, -A, +R, -R of the "T/" (all tariffs)
            /// groups, in Wh/varh, shown here in kWh/kvarh. The archive has no inductive/capacitive
            /// split: +R goes to L, -R to C, Le and Ce stay 0.
            /// </summary>
            public void GetValuesFromArchive(object rec)
            {
                if (rec == null)
                    return;
                Pi = Read(rec, "T/+A_+A_C", Pi);
                Pe = Read(rec, "T/-A_-A_C", Pe);
                Li = Read(rec, "T/+R-R_+R_C", Li);
                Ci = Read(rec, "T/+R-R_-R_C", Ci);
            }

            static float[] Read(object rec, string name, float[] def)
            {
                Type tp = rec.GetType();
                object v = null;
                System.Reflection.PropertyInfo pi = tp.GetProperty(name);
                if (pi != null)
                    v = pi.GetValue(rec, null);
                else
                {
                    System.Reflection.FieldInfo fi = tp.GetField(name);
                    if (fi != null)
                        v = fi.GetValue(rec);
                }
                Array a = v as Array ?? (v != null ? new[] { v } : null);
                if (a == null)
                    return def;
                float[] r = new float[a.Length];
                for (int i = 0; i < a.Length; i++)
                    r[i] = Convert.ToSingle(a.GetValue(i)) / 1000;
                return r;
            }
        }

        /// <summary>Demand (maximum average power) values.</summary>
        public class CDemand
        {
            /// <summary>Per quantity: last, actual and estimated demand, the total, last-period and current-period maxima with their times.</summary>
            public class CData
            {
                public float[] last, act, est, Tot, LM, CM;
                public DateTime[] TTot, TLM, TCM;
            }

            public bool ready;
            /// <summary>Import and export given separately (dp, dm) besides d.</summary>
            public bool ie;
            /// <summary>Maximum-demand interval: 0 day, 1 week, 2 month, 3 quarter, 4 year.</summary>
            public int AV_modeP;
            public DateTime ClearTime;
            public CData d, dp, dm;
        }

        /// <summary>Average blocks.</summary>
        public class CAVG
        {
            public enum EBlokType
            {
                b10
            }

            public class CBLOK
            {
                public EBlokType BlokType;
                public List<object> list = new List<object>();
            }

            public List<CBLOK> list = new List<CBLOK>();
        }

        /// <summary>EMI modules (up to 10) with four feeders each.</summary>
        public class EVDARIAIs
        {
            public class Feeder
            {
                public bool Used;
                public string Name;
                public int Number;
                public CEMI Emi;
                /// <summary>Neutral currents of F1..F3 measured in place of feeder 4.</summary>
                public bool CT3N;
                public bool CT3Y1;
                /// <summary>Input channel of each phase.</summary>
                public int[] CHname = new int[] { 0, 1, 2 };

                public override string ToString()
                {
                    return Name;
                }
            }

            public class CEMI
            {
                public bool Used;
                public string Name;
                public int Number;
                public Feeder[] f = new Feeder[4];

                public CEMI(int Number)
                {
                    this.Number = Number;
                    for (int i = 0; i < f.Length; i++)
                        f[i] = new Feeder() { Emi = this, Number = i, Name = "F" + (i + 1).ToString() };
                }
            }

            public int cnt;
            public CEMI[] EMI = new CEMI[10];
            public Feeder SelectedF;

            public EVDARIAIs()
            {
                for (int i = 0; i < EMI.Length; i++)
                    EMI[i] = new CEMI(i);
            }
        }

        /// <summary>Histograms [phase][bin] with their minima and maxima per phase.</summary>
        public class CHist
        {
            public bool Redraw;
            public DateTime Cleared;
            public float[][] UNN, UVN, I, IM, P, Q;
            public float[] UNNmin, UNNmax, UVNmin, UVNmax, Imin, Imax, IMmin, IMmax, Pmin, Pmax, Qmin, Qmax;
        }

        /// <summary>One voltage event: its extreme value and duration [ms].</summary>
        public class CVE
        {
            public float Max;
            public int Time;
        }

        /// <summary>Residual currents: actual, maximum, minimum with times (the "a" set: the second one).</summary>
        public class CRCM
        {
            public bool[] active = new bool[0];
            public float[] act, acta, max, maxa, min, mina;
            public DateTime[] Tmax, Tmaxa, Tmin, Tmina;
        }

        /// <summary>Modbus master values: one item per slave; bit i of NoRepply/ErrRepply: slave i did not answer / answered an error (-1: unknown).</summary>
        public class CMM
        {
            public class CItem
            {
                public List<float> values = new List<float>();
            }

            public List<CItem> List = new List<CItem>();
            public int NoRepply;
            public int ErrRepply = -1;
        }

        /// <summary>Unbalance values.</summary>
        public class CUNB
        {
        }

        /// <summary>Compensation measurement per step: U, I (rms, average), Q, nominal Q, fundamentals and angles [rad]; s, t bit per step.</summary>
        public class CKatka
        {
            public float[] rmsU, avgU, rmsI, avgI, Q, Qnom, FhU, FiU, FhI, FiI;
            public int s;
            public int t;
        }

        public DeviceManager devM;

        /// <summary>Raised by UpdateData after each reading.</summary>
        public event EventHandler DataWasUpdated;

        public CUpd cUpd = new CUpd();
        public volatile bool StopUpdating;
        /// <summary>True when the last UpdateData got an answer.</summary>
        public bool FunkcniKomunikace;
        /// <summary>Set when the device's configuration-change counter changed since the last reading.</summary>
        public bool cfgChange;
        /// <summary>-1: the configuration is to be read again before the next reading.</summary>
        public int configVersion = -1;
        int lastCfgChange = -1;
        public bool GetArcConfig;
        /// <summary>Feeder (multiplexer) index of the last reading; 100: none.</summary>
        public int MPX;
        public bool SIMONPQ;

        public ActDictList ActDictList;
        public bool ActDictListUpdate;
        Dictionary<string, UniversalConfigs.InfoDataDownload> uniDict;
        public object UniversalDataObj;
        public List<DeviceManager> Devices = new List<DeviceManager>();

        // configurations and identification used for the reading
        public SmpIdentify ident;
        public SmpConfig config;
        public SmpArcConfig arcConfig;
        public NRCconfig configNRC;
        public SMCconfig configSMC;
        public SMCoutput configSMCoutput;
        public UniversalConfigs UNI;

        // device structures
        public SmpActData data;
        public SmlmnAllActData dataSML;
        public NovState dataNovar;
        public NRCstatus dataNRC;
        public NovPFC PFC;
        public NovPEESType cEType;

        // scalars
        public float frekvence = float.NegativeInfinity;
        public float F200 = float.NegativeInfinity;
        public float Analog = float.NegativeInfinity;
        public float Analog2 = float.NegativeInfinity;
        public float RH = float.NegativeInfinity;
        public float UVN = float.NegativeInfinity;
        public float Inc = float.NegativeInfinity;
        public float Ipec = float.NegativeInfinity;
        public float BAT_VAKU = float.NegativeInfinity;
        public float BAT_VAPF = float.NegativeInfinity;
        public int BAT_CHG = 3;
        public float unbU = float.NegativeInfinity;
        public float unbI = float.NegativeInfinity;
        public float fiUnbI = float.NegativeInfinity;
        public int PhaseOrder;
        public ushort errCode;
        public byte overfl;
        public byte underfl;
        public ushort inputOutput;
        public ushort flags;
        public uint flags2 = uint.MaxValue;
        public uint Inputs;
        public ulong Outputs;
        public bool F3;
        public bool Hsg9K;
        public bool PomocnaData;
        public int PomocnaDataChannels;
        public int PomocnaDataGraphs;

        // per phase: L1, L2, L3, N (powers: L1, L2, L3, N, 3P)
        public float[] uLN, uLL, iL, uTHD, iTHD, pst, plt;
        public float[] pwr, var, S, D, PF, CosFi, pwrfh, varfh;
        public float[] Uf, If, FiU, FiI;
        public float[] uRMS, Uavg, Ustd, Umin, Umax, iRMS, Iavg, Istd, Imin, Imax;
        public float[] dQ, rlQ, rcQ;
        // HDO (ripple control) [phase L1..L3][four slots], as the calibration form's ResultData averages them
        public float[,] HDO = Hdo(null);
        public float[] S_TI;

        // harmonics [phase][order]
        public float[][] HsgU, HsgI, FiHsgUI, IHsgU, IHsgI, HsgU9K, HsgI9K;
        // wave samples [channel U1..U4, I1..I4][sample]
        public float[][] waveSamples;
        public float[] pomocnaData;
        public string[] pomocnaDataN;
        public float[][] pomocnaData2;

        // inputs/outputs
        public float[] DIc, DIv, AI, AO;
        public uint[] HMup, HMupL, HMdown, HMdownL, HMcnt;
        public bool[] HMactive;
        public DateTime[] HMtonf, HMtonl, HMtoffl;

        // residual currents
        public float[] RCMch, RCMmin, RCMmax;
        public uint[] RCMtimemin, RCMtimemax;
        public int[] RCMcntmin, RCMcntmax;

        // power quality (8 parameters)
        public float[] PQ8act, PQ8avg1s, PQ8Sact, PQ8Savg1s, PQ8PFact, PQ8PFavg1s;

        public Cel EL;
        public CDemand Demand;
        public CAVG AVG;
        public EVDARIAIs Emis = new EVDARIAIs();
        public CHist Hist;
        public CVE[] VE = new CVE[3];
        public CRCM RCM;
        public CMM MM;
        public CUNB UNB;
        public CKatka katka;

        /// <summary>An empty reading that a caller fills itself (the METEX window writes its value into uLN[0]); what the
        /// PA33 panel's graph plots (U, I, P, Q of three phases) is there, and it counts as answered.</summary>
        public SmpActDataC()
        {
            uLN = new float[3];
            iL = new float[3];
            pwr = new float[3];
            this.var = new float[3];
            FunkcniKomunikace = true;
        }

        public SmpActDataC(DeviceManager devM)
        {
            this.devM = devM;
        }

        /// <summary>Further devices read with this one (shown side by side).</summary>
        public void AddDevices(List<DeviceManager> devMs)
        {
            if (devMs == null)
                return;
            foreach (DeviceManager d in devMs)
                if (d != null && d != devM && !Devices.Contains(d))
                    Devices.Add(d);
        }

        /// <summary>
        /// Reads the configuration the reading depends on: the identification, for SMP devices the
        /// archive configuration (which phases, harmonics and waves the actual data carry), for
        /// universal devices the descriptions of the actual-data groups.
        /// </summary>
        public bool UpdateConfig()
        {
            if (devM == null)
                return false;
            ident = devM.ident;
            if (devM.uni != null)
            {
                if (UNI == null)
                    UNI = new UniversalConfigs(devM);
                UNI.lInfoConfig.Clear();
                UNI.lInfoData.Clear();
                if (!UNI.UpdateConfig(UniversalConfigs.EDataType.ActData))
                    return false;
                ActDictListUpdate = ActDictList != null;
            }
            else if (!isSML() && !isNovar() && !isNRC())
            {
                arcConfig = devM.GetData<SmpArcConfig>();
                if (arcConfig == null)
                    return false;
            }
            configVersion = 0;
            lastCfgChange = -1;
            GetArcConfig = false;
            cfgChange = true;
            return true;
        }

        /// <summary>
        /// Reads the actual values from the device and raises DataWasUpdated.
        /// FunkcniKomunikace tells whether the device answered.
        /// </summary>
        public void UpdateData()
        {
            bool ok = false;
            try
            {
                if (devM != null)
                {
                    if ((configVersion == -1 || GetArcConfig || (devM.uni != null && UNI == null)) && !UpdateConfig())
                        ok = false;
                    else if (devM.uni != null)
                        ok = UpdateUni();
                    else if (isSML())
                        ok = (dataSML = devM.GetData<SmlmnAllActData>()) != null;
                    else if (isNovar())
                        ok = (dataNovar = devM.GetData<NovState>()) != null;
                    else if (isNRC())
                        ok = (dataNRC = devM.GetData<NRCstatus>()) != null;
                    else
                        ok = UpdateSmp();
                }
            }
            catch (Exception ex)
            {
                Zapamatuj.LogException(ex);
                ok = false;
            }
            FunkcniKomunikace = ok;
            DataWasUpdated?.Invoke(this, EventArgs.Empty);
        }

        bool isSML()
        {
            return devM.DeviceConnected != null && devM.DeviceConnected.isDeviceType(EDeviceType.NI610x, EDeviceType.MT181, EDeviceType.SMLXT);
        }

        bool isNovar()
        {
            return devM.DeviceConnected != null && devM.DeviceConnected.isDeviceType(EDeviceType.NOVAR);
        }

        bool isNRC()
        {
            return devM.DeviceConnected != null && devM.DeviceConnected.isDeviceType(EDeviceType.NRC);
        }

        /// <summary>
        /// SMP device: SmpActData requested with the mask from the archive configuration (phases,
        /// harmonics; wave samples only when cUpd.Wave). Scaling as the main archive's
        /// (ENVIS.Model SmpArchiveMainDB.FromActData, SmpArchiveMain.calculateFreq): U raw/40 [V], I raw/5000 [A],
        /// THD raw/100 [%], f raw/100 [Hz]; phase order as a signed byte (1: 1:2:3, -1: 1:3:2, 0: none, assumed);
        /// the powers are floats already (pwr index 4 is the fourth slot, index 3 the sum is not
        /// given by the device, and stays as read).
        /// </summary>
        bool UpdateSmp()
        {
            SmpMsgCfgInt cfg = arcConfig != null ? SmpMsgCfgInt.FromArcConfig(arcConfig) : new SmpMsgCfgInt(0x0F | SmpMsgCfgInt.ActualData);
            if (!cUpd.Wave)
                cfg = new SmpMsgCfgInt(cfg.Value & 0x00FFFFFFu);
            SmpActData a = devM.GetData<SmpActData>(cfg);
            if (a == null)
                return false;
            data = a;
            // a new configuration-change counter: the archive configuration is read again next time
            if (lastCfgChange != -1 && lastCfgChange != a.configChange)
            {
                cfgChange = true;
                GetArcConfig = true;
            }
            lastCfgChange = a.configChange;
            configVersion = a.configChange;
            errCode = a.errCode;
            overfl = a.overfl;
            underfl = a.underfl;
            inputOutput = a.inputOutput;
            flags = a.flags;
            MPX = a.ActMPX;
            frekvence = a.freq == 0xFFFF ? float.NegativeInfinity : a.freq / 100f;
            Analog = a.analogValue;
            unbU = a.unbU;
            unbI = a.unbI;
            fiUnbI = a.fiUnbI;
            PhaseOrder = (sbyte)a.phaseOrder;
            uLN = Scale(a.uLN, 40f);
            uLL = Scale(a.uLL, 40f);
            iL = Scale(a.iL, 5000f);
            uTHD = Scale(a.uTHD, 100f);
            iTHD = Scale(a.iTHD, 100f);
            pwr = Copy(a.pwr);
            var = Copy(a.var);
            pwrfh = Copy(a.pwrfh);
            varfh = Copy(a.varfh);
            pst = Copy(a.pst);
            plt = Copy(a.plt);
            dQ = Copy(a.dQ);
            rlQ = Copy(a.rlQ);
            rcQ = Copy(a.rcQ);
            PFC = a.PFC;
            S = new float[5];
            D = new float[5];
            PF = new float[5];
            for (int i = 0; i < 5; i++)
            {
                int ph = i == 4 ? 3 : i;
                float s = (uLN == null || iL == null || ph >= uLN.Length || ph >= iL.Length) ? float.NegativeInfinity : uLN[ph] * iL[ph];
                float p = pwr != null && i < pwr.Length ? pwr[i] : float.NegativeInfinity;
                float q = var != null && i < var.Length ? var[i] : float.NegativeInfinity;
                S[i] = s;
                PF[i] = (s > 0 && !float.IsInfinity(p)) ? p / s : float.NegativeInfinity;
                float d2 = s * s - p * p - q * q;
                D[i] = float.IsInfinity(s) || float.IsInfinity(p) || float.IsInfinity(q) ? float.NegativeInfinity : (d2 < 0 ? 0 : (float)Math.Sqrt(d2));
            }
            CosFi = PF;
            HsgU = Harm(a.HsgU);
            HsgI = Harm(a.HsgI);
            IHsgU = Harm(a.IHsgU);
            IHsgI = Harm(a.IHsgI);
            FiHsgUI = Harm(a.FiHsgUI);
            HDO = Hdo(a.HDO);
            if (a.Phasors != null)
            {
                Uf = Scale(a.Phasors.Uf, 40f);
                If = Scale(a.Phasors.If, 5000f);
                FiU = Angle(a.Phasors.FiU);
                FiI = Angle(a.Phasors.FiI);
            }
            if (a.waveSamples != null)
            {
                waveSamples = new float[a.waveSamples.Length][];
                for (int i = 0; i < a.waveSamples.Length; i++)
                    waveSamples[i] = a.waveSamples[i] == null ? new float[0] : Array.ConvertAll(a.waveSamples[i], v => (float)v);
            }
            PomocnaData = a.PomocnaData;
            pomocnaData = a.pomocnaData == null ? null : Array.ConvertAll(a.pomocnaData, v => (float)v);
            return true;
        }

        /// <summary>
        /// Universal device: reads the actual-data groups that cUpd selects (all selected items when
        /// ActDictList is given) and takes the per-phase values by the item names the archive
        /// download uses (ENVIS.Business ServiceBll.CreateRow/.DownloadAct), see FillUni.
        /// </summary>
        bool UpdateUni()
        {
            if (UNI == null || UNI.lInfoConfig.Count == 0)
                return false;
            int ic = UNI.GetConfIC("Message");
            if (ic != -1 && UNI.UpdateConfig(UniversalConfigs.EDataType.ActData, ic))
            {
                // a new configuration-change counter: the group descriptions are read again (as ENVIS.Business does)
                int change = UNI.GetValue<int>(ic, "Cnfgchange", -1);
                if (change != -1)
                {
                    if (lastCfgChange != -1 && lastCfgChange != change)
                    {
                        cfgChange = true;
                        UNI.lInfoConfig.Clear();
                        UNI.lInfoData.Clear();
                        if (!UNI.UpdateConfig(UniversalConfigs.EDataType.ActData))
                            return false;
                        ActDictListUpdate = ActDictList != null;
                    }
                    lastCfgChange = change;
                    configVersion = change;
                }
            }
            // a chosen list of values (ActDataChooserForm): only those are read
            if (ActDictListUpdate)
            {
                ActDictList.UpdateuniActDict(UNI, ref uniDict, ActDictList);
                ActDictListUpdate = false;
            }
            if (uniDict != null)
            {
                if (!UNI.UpdateConfig(UniversalConfigs.EDataType.ActData, uniDict))
                    return false;
                FillUni();
                return true;
            }
            bool ok = true;
            string[] groups = { "Act", "Harm", "Wave", "El", "Device", "Unb", "Avg" };
            bool[] sel = { cUpd.Act, cUpd.Harm, cUpd.Wave, cUpd.El, cUpd.Device, cUpd.Unb, cUpd.Avg };
            for (int i = 0; i < groups.Length; i++)
            {
                int g = UNI.GetConfIC(groups[i]);
                if (sel[i] && g != -1)
                    ok &= UNI.UpdateConfig(UniversalConfigs.EDataType.ActData, g);
            }
            if (ok)
                FillUni();
            return ok;
        }

        void FillUni()
        {
            int ic = UNI.GetConfIC("Act");
            if (ic != -1)
            {
                // phase quantities: "U1".."U3", "U12"/"U23"/"U31", "THDu1".., "Ufh1".., "Uavg1"..
                // as single values; currents and powers as arrays (names as ENVIS.Business ServiceBll.CreateRow reads them)
                uLN = Phases(ic, "U", "1", "2", "3");
                uLL = Phases(ic, "U", "12", "23", "31");
                uTHD = Phases(ic, "THDu", "1", "2", "3");
                Uf = Phases(ic, "Ufh", "1", "2", "3");
                Uavg = Phases(ic, "Uavg", "1", "2", "3");
                // phasors: the act data panel draws eight of each (fundamentals, angles [rad])
                Uf = Slots(Uf, 8);
                FiU = Slots(Phases(ic, "FiU", "1", "2", "3"), 8);
                iL = Slots(UNI.GetValue<float[]>(ic, "I"), 4);
                pwr = Powers(UNI.GetValue<float[]>(ic, "P"));
                var = Powers(UNI.GetValue<float[]>(ic, "Q"));
                S = Powers(UNI.GetValue<float[]>(ic, "S"));
                PF = Powers(UNI.GetValue<float[]>(ic, "PF"));
                CosFi = PF;
                D = Powers(UNI.GetValue<float[]>(ic, "D"));
                iTHD = Slots(UNI.GetValue<float[]>(ic, "THDi"), 4);
                Iavg = UNI.GetValue<float[]>(ic, "Idc");
                If = Slots(UNI.GetValue<float[]>(ic, "Ifh"), 8);
                FiI = Slots(UNI.GetValue<float[]>(ic, "Ifi"), 8);
                frekvence = UNI.GetValue<float>(ic, "F", float.NegativeInfinity);
                F200 = UNI.GetValue<float>(ic, "F200", float.NegativeInfinity);
                unbU = UNI.GetValue<float>(ic, "UnbU", float.NegativeInfinity);
                // phase order as ENVIS.Business ServiceBll.CreateRow stores it ("PHO": 1 = 1:2:3, -1 = 1:3:2, 0 = none)
                float pho = UNI.GetValue<float>(ic, "PHO", float.NaN);
                PhaseOrder = float.IsNaN(pho) ? 0 : (int)pho;
            }
            // Electricity meter: counts from the configuration's "Elmeter" group, mode and energies
            // from the "El" group (names as ENVIS.Business ServiceBll.CreateRow/.DownloadAct read them).
            ic = UNI.GetConfIC("El");
            if (ic != -1 && cUpd.El)
            {
                int icE = devM.uni.GetConfIC("Elmeter");
                int Icnt = devM.uni.GetValue<int>(icE, "Icnt", 0);
                int Tcnt = devM.uni.GetValue<int>(icE, "Tcnt", 0);
                int Mode = UNI.GetValue<int>(ic, "Mode", 0);
                if (EL == null || EL.Icnt != Icnt || EL.Tcnt != Tcnt || EL.Mode != Mode)
                    EL = new Cel(Icnt, Tcnt, Mode);
                EL.Pi = UNI.GetValue<float[]>(ic, "EPi") ?? EL.Pi;
                EL.Pe = UNI.GetValue<float[]>(ic, "EPe") ?? EL.Pe;
                EL.Li = UNI.GetValue<float[]>(ic, "ELi") ?? EL.Li;
                EL.Le = UNI.GetValue<float[]>(ic, "ELe") ?? EL.Le;
                EL.Ci = UNI.GetValue<float[]>(ic, "ECi") ?? EL.Ci;
                EL.Ce = UNI.GetValue<float[]>(ic, "ECe") ?? EL.Ce;
                // the counters' clear time, ms since 2000 as the device's other times (name assumed: no reader names it)
                EL.TimeClear = QUADETOR.Types.QUADETORTime.milisecondsToTime(UNI.GetValue<ulong>(ic, "TimeClear", 0));
                EL.Time = DateTime.UtcNow;
            }
            // Wave page: the samples of one period as float arrays of the "Wave" group, U1..U4 then I1..I4 as the
            // classic waveSamples (names assumed: no reader names them); a channel the device does not give stays null.
            ic = UNI.GetConfIC("Wave");
            if (ic != -1 && cUpd.Wave)
                waveSamples = Array.ConvertAll(new[] { "U1", "U2", "U3", "U4", "I1", "I2", "I3", "I4" }, n => UNI.GetValue<float[]>(ic, n));
        }

        /// <summary>
        /// Single values name+suffix of group ic as one array of four slots at least (L1..L3 and N/sum), as the classic
        /// arrays and the act data panels have them; a value the device does not give is NegativeInfinity (the panels'
        /// "not present").
        /// </summary>
        float[] Phases(int ic, string name, params string[] suffix)
        {
            float[] r = new float[Math.Max(4, suffix.Length)];
            for (int i = suffix.Length; i < r.Length; i++)
                r[i] = float.NegativeInfinity;
            for (int i = 0; i < suffix.Length; i++)
                r[i] = UNI.GetValue<float>(ic, name + suffix[i], float.NegativeInfinity);
            return r;
        }

        /// <summary>
        /// The device's array (per phase, then the sum) with n slots at least, as the act data panels index them
        /// without a check; a slot the device does not give is NegativeInfinity (the panels' "not present").
        /// </summary>
        static float[] Slots(float[] v, int n)
        {
            float[] r = new float[Math.Max(n, v == null ? 0 : v.Length)];
            for (int i = 0; i < r.Length; i++)
                r[i] = v != null && i < v.Length ? v[i] : float.NegativeInfinity;
            return r;
        }

        /// <summary>
        /// A universal power array (L1, L2, L3, three-phase sum, then further feeders, as ENVIS.Business ServiceBll.CreateRow reads it) in
        /// this class's power layout: L1, L2, L3, N (not given: NegativeInfinity), 3P, then the rest.
        /// </summary>
        static float[] Powers(float[] v)
        {
            if (v == null || v.Length < 4)
                return Slots(v, 5);
            float[] r = new float[v.Length + 1];
            Array.Copy(v, r, 3);
            r[3] = float.NegativeInfinity;
            Array.Copy(v, 3, r, 4, v.Length - 3);
            return r;
        }

        static float[] Scale(ushort[] v, float div)
        {
            if (v == null)
                return null;
            float[] r = new float[v.Length];
            for (int i = 0; i < v.Length; i++)
                r[i] = v[i] == 0xFFFF ? float.NegativeInfinity : v[i] / div;
            return r;
        }

        static float[] Copy(float[] v)
        {
            return v == null ? null : (float[])v.Clone();
        }

        /// <summary>Angles in 1/4096 rad (SmpActData.StructPhasors) to radians.</summary>
        static float[] Angle(short[] v)
        {
            return v == null ? null : Array.ConvertAll(v, x => (float)(x / 4096.0));
        }

        /// <summary>
        /// Three phases of four HDO slots; a slot the device does not give (an SMP device gives two a phase,
        /// the other devices none) is NegativeInfinity.
        /// </summary>
        static float[,] Hdo(float[,] v)
        {
            float[,] r = new float[3, 4];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 4; j++)
                    r[i, j] = v != null && i < v.GetLength(0) && j < v.GetLength(1) ? v[i, j] : float.NegativeInfinity;
            return r;
        }

        /// <summary>Harmonic words as read (SmpActData gives no scaling for them).</summary>
        static float[][] Harm(ushort[][] v)
        {
            if (v == null)
                return null;
            float[][] r = new float[v.Length][];
            for (int i = 0; i < v.Length; i++)
                r[i] = v[i] == null ? null : Array.ConvertAll(v[i], x => (float)x);
            return r;
        }

        static float[][] Harm(short[][] v)
        {
            if (v == null)
                return null;
            float[][] r = new float[v.Length][];
            for (int i = 0; i < v.Length; i++)
                r[i] = v[i] == null ? null : Array.ConvertAll(v[i], x => (float)x);
            return r;
        }
    }
}
