// Stand-in for one analyser's factory calibration: its calibration constants (UniversalConstants, flex constants) and, in calibration mode, measurement frames of what the calibrator stand-in puts out.
using System;
using System.Globalization;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using QUADETOR.Lib;
using QUADETOR.Structures;

namespace DeviceStandIn
{
    /// <summary>
    /// The device's calibration, as the factory calibration form (ENVIS.Daq TesterCalibrationForm) reaches it:
    /// constants read with 0x55 and written with 0x54 (DeviceManager.GetUniversalConstants / SetUniversalConstants:
    /// the UniversalConstants image behind the PIN), calibration steps written with 0x54 too (CalibrationData, the
    /// 53-byte step frame) and, once a step has put the device in calibration mode, measurement frames (step 200) as the
    /// answer of 0x55. A constants write, a step 0 or a minute without calibration traffic ends calibration mode.
    /// The flex probe constants (FlexConstants, 0x56 / 0x57) are kept as written.
    /// The device measures the calibrator's present output (Calibrator: the calibrator stand-in, asked with SCPI
    /// queries), distorted by its own fixed errors (GainU, OffsetU, ...), and applies its constants the way the form's
    /// KlasaKonstanty (the H7 formulas) takes them out again: reading = k * raw - sm * T, angle = raw - Fi - kFi * I / T,
    /// DC part = raw - ss, residual current = kIe * raw, temperature = kTe * raw + qTe.
    /// </summary>
    public partial class StandIn
    {
        /// <summary>
        /// The constants the device holds; at the start those of an uncalibrated F4 table (gains 1, offsets and
        /// phases 0), or of the table CalibrationTable names.
        /// </summary>
        public UniversalConstants Constants;

        /// <summary>
        /// The flex probe constants (FlexConstants: gains k[8], phases Fi[8], big-endian floats), at the start gains 1.
        /// </summary>
        public byte[] FlexConstantsBytes;

        /// <summary>
        /// host:port of the calibrator stand-in whose output the device measures; null: it measures 0 V and 0 A.
        /// </summary>
        public string Calibrator;

        /// <summary>
        /// The device's own (uncalibrated) errors: raw = gain * true + offset per voltage and current input, the
        /// current's angle off by PhaseError [rad], DC parts DcU / DcI with no DC applied, residual current channels
        /// off by GainIrc, raw temperature TeRaw [°C].
        /// </summary>
        public static readonly float[] GainU = { 1.012f, 0.987f, 1.021f, 0.995f };
        public static readonly float[] OffsetU = { 0.35f, -0.20f, 0.50f, 0.10f };
        public static readonly float[] GainI = { 0.982f, 1.015f, 1.008f, 0.991f, 1.004f, 0.996f, 1.011f, 0.989f };
        public static readonly float[] OffsetI = { 0.004f, -0.003f, 0.002f, 0.005f, -0.002f, 0.001f, 0.003f, -0.004f };
        public static readonly float[] PhaseError = { 0.0087f, -0.0052f, 0.0061f, 0.0035f, -0.0020f, 0.0044f, -0.0031f, 0.0012f };
        public static readonly float[] DcU = { 0.12f, -0.08f, 0.05f, 0.02f };
        public static readonly float[] DcI = { 0.003f, -0.002f, 0.001f, 0.002f, 0.001f, -0.001f, 0.002f, 0.001f };
        public const float GainIrc = 1.03f;
        public const float TeRaw = 27.5f;

        bool calibrationMode;
        DateTime lastCalibration;
        /// <summary>
        /// The current range held by step 29 (Input[1] + 1: R1..R3 of a table with ranges).
        /// </summary>
        int currentRange = 1;
        float[] stepInput = new float[4];

        /// <summary>
        /// Calibration mode ends a minute after the last step or measurement frame.
        /// </summary>
        static readonly TimeSpan CalibrationIdle = TimeSpan.FromMinutes(1);

        /// <summary>
        /// Blank constants of the given table (UniversalConstants(EDeviceType): T_F4_V by default, T_F4_V_R3 / T_F4_R3
        /// with current ranges, ...) with the device's identification and neutral gains.
        /// </summary>
        public void CreateConstants(EDeviceType table)
        {
            UniversalConstants c = new UniversalConstants(table);
            c.basic.Device_Number = Identify.DeviceNo;
            c.basic.Device_Type = Identify.Identifycation.deviceType;
            c.basic.Props_Type = (ushort)Identify.Identifycation.propsType;
            c.basic.Software_Version = Identify.SoftwareVersion;
            c.basic.Hardware_Version = Identify.HardwareVersion;
            // Gains (kU.., kI.., kIe..) 1; the phase slopes kFi are no gains and stay 0.
            foreach (FieldInfo f in c.main.d.GetType().GetFields())
                if (f.FieldType == typeof(float) && f.Name.StartsWith("k") && !f.Name.StartsWith("kFi"))
                    f.SetValue(c.main.d, 1f);
            UniversalConstants.TCalibCorection.C_F4 cor = c.corection.d as UniversalConstants.TCalibCorection.C_F4;
            if (cor != null)
                cor.kTe = 1f;
            Constants = c;
            ByteArray flex = new ByteArray(64);
            flex.counter = 0;
            for (int i = 0; i < 8; i++) flex.append_float_BE(1f);
            for (int i = 0; i < 8; i++) flex.append_float_BE(0f);
            FlexConstantsBytes = flex.bytes;
        }

        /// <summary>
        /// 0x55: the measurement frame in calibration mode, else the constants.
        /// </summary>
        MessageQuadetorLong CalibrationRead(MessageQuadetorLong request)
        {
            if (calibrationMode && DateTime.UtcNow - lastCalibration < CalibrationIdle)
            {
                lastCalibration = DateTime.UtcNow;
                return MessageQuadetorLong.createQuadetorLongMessage(request.deviceAddress, request.messageType, MeasurementFrame());
            }
            calibrationMode = false;
            return MessageQuadetorLong.createQuadetorLongMessage(request.deviceAddress, request.messageType, Constants.toByteArray());
        }

        /// <summary>
        /// 0x54: PIN, four reserved bytes, then a calibration step (53 bytes) or the constants image ("CAL" ...).
        /// </summary>
        MessageQuadetorLong CalibrationWrite(MessageQuadetorLong request)
        {
            byte addr = request.deviceAddress;
            int len = request.messageLength - 8;
            if (len <= 0)
                return Error(addr, request.messageType);
            ByteArray ba = request.read_ByteArray(12, 12 + len);
            if (len == 53)
            {
                // Krok, Faze, Mode, CMD, RQS, then Input[4] (CalibrationData.toByteArray; its fromByteArray takes step 200 for a
                // measurement frame).
                byte krok = ba.bytes[0];
                ba.counter = 5;
                stepInput = ba.read_floats_BE(4);
                if (krok == 29)
                    currentRange = Math.Max(1, Math.Min(3, (int)stepInput[1] + 1));
                calibrationMode = krok != 0;
                lastCalibration = DateTime.UtcNow;
                Console.WriteLine("DeviceStandIn: calibration step " + krok + (calibrationMode ? "" : " (calibration mode off)"));
            }
            else
            {
                try
                {
                    Constants = new UniversalConstants(ba);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("DeviceStandIn: constants refused: " + ex.Message);
                    return Error(addr, request.messageType);
                }
                calibrationMode = false;
                Console.WriteLine("DeviceStandIn: constants written (table " + Constants.header.TypOfCalibrTab + ", " + ba.bytes.Length + " bytes)");
            }
            return MessageQuadetorLong.createQuadetorLongMessage(addr, request.messageType, new ByteArray(1));
        }

        /// <summary>
        /// 0x57: the flex constants after PIN and reserved bytes.
        /// </summary>
        MessageQuadetorLong FlexWrite(MessageQuadetorLong request)
        {
            if (request.messageLength < 8 + 64)
                return Error(request.deviceAddress, request.messageType);
            FlexConstantsBytes = request.read_ByteArray(12, 12 + 64).bytes;
            return MessageQuadetorLong.createQuadetorLongMessage(request.deviceAddress, request.messageType, new ByteArray(1));
        }

        #region measurement
        /// <summary>
        /// The measurement frame (CalibrationData, step 200): header, the step's Input, InputTol, U[4], I[8], Fi[8] [rad],
        /// Uss[4], Iss[8], Irc[4], Inputs, Outputs, Ti, Te, AO[4], AI[4], overflow flags, ThdU[4], ThdI[8], AWDG, VAPF,
        /// VAKU, all big-endian.
        /// </summary>
        ByteArray MeasurementFrame()
        {
            Output o = CalibratorOutput();
            // The bench: U1..U3 on the calibrator's phases 1..3, U4 beside U1; I1..I3 on outputs 1..3 and the other
            // current inputs in series with I1; when output 1 alone gives current, every current input is in series with it.
            bool serie = o.I[0] != 0 && o.I[1] == 0 && o.I[2] == 0;
            float[] U = new float[4], I = new float[8], Fi = new float[8], Uss = new float[4], Iss = new float[8], Irc = new float[4];
            for (int n = 1; n <= 4; n++)
            {
                int p = n <= 3 ? n - 1 : 0;
                float raw = GainU[n - 1] * o.U[p] + OffsetU[n - 1];
                U[n - 1] = Gain("U", n) * raw - Const("smU" + n) * Scale("TU", n);
                Uss[n - 1] = DcU[n - 1] - Const("ssU" + n);
            }
            for (int n = 1; n <= 8; n++)
            {
                int p = serie || n > 3 ? 0 : n - 1;
                float raw = GainI[n - 1] * o.I[p] + OffsetI[n - 1];
                I[n - 1] = Gain("I", n) * raw - Const("smI" + n + RangeSuffix()) * Scale("TI", n);
                double angle = (o.FiI[p] - o.FiU[p]) * Math.PI / 180 + PhaseError[n - 1];
                angle = Math.IEEERemainder(angle, 2 * Math.PI);
                Fi[n - 1] = (float)angle - Const("Fi" + n) - Const("kFi" + n) * I[n - 1] / Scale("TI", n);
                Iss[n - 1] = DcI[n - 1] - Const("ssI" + n);
                if (n <= 4)
                    Irc[n - 1] = NonZero(Const("kIe" + n)) * GainIrc * o.I[p];
            }
            float te = TeRaw;
            UniversalConstants.TCalibCorection.C_F4 cor = Constants.corection == null ? null : Constants.corection.d as UniversalConstants.TCalibCorection.C_F4;
            if (cor != null)
                te = NonZero(cor.kTe) * TeRaw + cor.qTe;

            ByteArray ba = new ByteArray(5 + 8 * 4 + (4 + 8 + 8 + 4 + 8 + 4 + 4 + 4 + 4) * 4 + 4 + (4 + 8 + 3) * 4);
            ba.counter = 0;
            ba.append_u8(200);
            for (int i = 0; i < 4; i++) ba.append_u8(0);
            Append(ba, stepInput);
            Append(ba, new float[4]);
            Append(ba, U);
            Append(ba, I);
            Append(ba, Fi);
            Append(ba, Uss);
            Append(ba, Iss);
            Append(ba, Irc);
            Append(ba, new float[] { 0, 0, 35f, te });
            Append(ba, new float[4]);
            Append(ba, new float[4]);
            ba.append_u32_BE(0);
            Append(ba, new float[4]);
            Append(ba, new float[8]);
            Append(ba, new float[3]);
            return ba;
        }

        static void Append(ByteArray ba, float[] v)
        {
            foreach (float f in v)
                ba.append_float_BE(f);
        }

        static float NonZero(float k)
        {
            return k == 0 ? 1f : k;
        }

        bool RangeTable
        {
            get { return Constants.main.d is UniversalConstants.TCalibMain.M_F4_R3; }
        }

        string RangeSuffix()
        {
            return RangeTable ? "_R" + currentRange : "";
        }

        /// <summary>
        /// Gain of voltage (U) or current (I) input n, by the names KlasaKonstanty.Gain writes (0 or missing: 1).
        /// </summary>
        float Gain(string q, int n)
        {
            string name = q == "U" ? (RangeTable ? "kU" : "kUL") + n : (RangeTable ? "kI" + n + RangeSuffix() : "kIL" + n);
            FieldInfo f = Constants.main.d.GetType().GetField(name);
            return f == null || f.FieldType != typeof(float) ? 1f : NonZero((float)f.GetValue(Constants.main.d));
        }

        /// <summary>
        /// A float of the main table by name, 0 when the table has none.
        /// </summary>
        float Const(string name)
        {
            FieldInfo f = Constants.main.d.GetType().GetField(name);
            return f == null || f.FieldType != typeof(float) ? 0f : (float)f.GetValue(Constants.main.d);
        }

        /// <summary>
        /// TU / TI of input n in the correction table (0 or missing: 1).
        /// </summary>
        float Scale(string name, int n)
        {
            object d = Constants.corection == null ? null : Constants.corection.d;
            FieldInfo f = d == null ? null : d.GetType().GetField(name + n);
            return f == null || f.FieldType != typeof(float) ? 1f : NonZero((float)f.GetValue(d));
        }
        #endregion

        #region calibrator
        /// <summary>
        /// What the calibrator puts out on its three phases: voltage [V] and current [A] rms, their angles [°].
        /// </summary>
        class Output
        {
            public float[] U = new float[3], I = new float[3], FiU = new float[3], FiI = new float[3];
        }

        TcpClient calibratorClient;
        string calibratorIdn;
        Output lastOutput;
        DateTime lastOutputTime;

        /// <summary>
        /// The calibrator's present output, asked at most every half second. A Meatest M133 / M133C stand-in answers its
        /// function (FUNC?: PAC, EAC one phase on all three inputs; PACE, PHAR phase by phase) and the settings of it, a
        /// Fluke 6100A stand-in its phases' fundamentals; an output switched off, or no calibrator, is 0 V and 0 A.
        /// </summary>
        Output CalibratorOutput()
        {
            if (Calibrator == null)
                return new Output();
            if (lastOutput != null && DateTime.UtcNow - lastOutputTime < TimeSpan.FromMilliseconds(500))
                return lastOutput;
            Output o = new Output();
            try
            {
                if (calibratorClient == null)
                {
                    string[] hp = Calibrator.Split(':');
                    calibratorClient = new TcpClient(hp[0], int.Parse(hp[1], CultureInfo.InvariantCulture));
                    calibratorClient.ReceiveTimeout = 2000;
                    calibratorIdn = Ask("*IDN?")[0];
                }
                if (calibratorIdn.Contains("6100"))
                {
                    string q = "OUTP?";
                    for (int p = 1; p <= 3; p++)
                        foreach (string x in new[] { "VOLT", "CURR" })
                            q += string.Format(";PHAS{0}:{1}?;PHAS{0}:{1}:MHAR?;PHAS{0}:{1}:MHAR:AMPL?;PHAS{0}:{1}:MHAR:HARM1?", p, x);
                    string[] a = Ask(q);
                    if (a[0] == "1")
                        for (int p = 0; p < 3; p++)
                            for (int x = 0; x < 2; x++)
                            {
                                int k = 1 + (p * 2 + x) * 4;
                                if (a[k] != "1")
                                    continue;
                                string[] h1 = a[k + 3].Split(',');
                                float amp = a[k + 1] == "1" ? Num(h1[0]) : Num(a[k + 2]);
                                float fi = a[k + 1] == "1" && h1.Length > 1 ? Num(h1[1]) : 0f;
                                if (x == 0) { o.U[p] = amp; o.FiU[p] = fi; }
                                else { o.I[p] = amp; o.FiI[p] = fi; }
                            }
                }
                else
                {
                    string[] f = Ask("OUTP:STAT?;FUNC?");
                    string fn = f.Length > 1 ? f[1] : "PAC";
                    if (f[0] == "1" && (fn == "PAC" || fn == "EAC"))
                    {
                        string[] a = Ask(fn == "PAC" ? "PAC:VOLT?;PAC:CURR?;PAC:PHAS?" : "EAC:VOLT?;EAC:CURR?");
                        for (int p = 0; p < 3; p++)
                        {
                            o.U[p] = Num(a[0]);
                            o.I[p] = Num(a[1]);
                            o.FiI[p] = a.Length > 2 ? Num(a[2]) : 0f;
                        }
                    }
                    else if (f[0] == "1")
                    {
                        string q = "";
                        for (int p = 1; p <= 3; p++)
                            foreach (string x in new[] { "VOLT", "CURR" })
                                q += string.Format("{0}{1}:{2}{3}?;{1}:{2}{3}:PHAS?;{1}:{2}{3}:ENAB?", q.Length > 0 ? ";" : "", fn, x, p);
                        string[] a = Ask(q);
                        for (int p = 0; p < 3; p++)
                        {
                            int k = p * 6;
                            o.U[p] = a[k + 2] == "1" ? Num(a[k]) : 0f;
                            o.FiU[p] = Num(a[k + 1]);
                            o.I[p] = a[k + 5] == "1" ? Num(a[k + 3]) : 0f;
                            o.FiI[p] = Num(a[k + 4]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("DeviceStandIn: calibrator " + Calibrator + ": " + ex.Message);
                if (calibratorClient != null)
                    calibratorClient.Close();
                calibratorClient = null;
                return new Output();
            }
            lastOutput = o;
            lastOutputTime = DateTime.UtcNow;
            return o;
        }

        /// <summary>
        /// One program message to the calibrator and its answer, split into the answers of its queries.
        /// </summary>
        string[] Ask(string message)
        {
            NetworkStream ns = calibratorClient.GetStream();
            byte[] m = Encoding.ASCII.GetBytes(message + "\n");
            ns.Write(m, 0, m.Length);
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = ns.ReadByte()) >= 0 && b != '\n')
                sb.Append((char)b);
            if (b < 0)
                throw new Exception("connection closed");
            return sb.ToString().TrimEnd('\r').Split(';');
        }

        static float Num(string s)
        {
            return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
