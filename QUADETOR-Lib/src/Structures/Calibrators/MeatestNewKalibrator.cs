/*
 * Drives a calibrator over a serial port with text commands, keeping all state in static fields
 * shared by the whole process. Globls holds the port, the connection flag and the last error;
 * Gvalues holds the frequency, voltage, current, phase and switches to send. OpenPort must run
 * first: it opens the port, identifies the instrument from its *IDN? reply and returns which
 * command set to use. The SetValues methods copy their arguments into Gvalues, then SetByValues or
 * SetByValuesOld send them with the new or the old commands, and every command passes through
 * Comunicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Threading;
using System.Globalization;
using QUADETOR.Calibrators;
using QUADETOR.Communication;


namespace QUADETOR.Structures.Calibrators {
    public class MeatestNewKalibrator {

        public class DeviceKalibrator {
            public System.IO.Ports.SerialPort serialPort = null;
        }

        /// <summary>
        /// errorStatus keeps the message of the last exception in OpenPort; connected is set true
        /// by a successful OpenPort and false by a failed one.
        /// </summary>
        public class Globls {
            public static string errorStatus;
            public static bool connected;
            /// <summary>
            /// Objekt s hodnotami pro aktualni kalibrator
            /// </summary>
            public static DeviceKalibrator Kalibrator;
        }

        public class Gvalues {
            public static float U = 230;
            public static float I = 0.5f;
            public static float F = 50;
            public static float Fi = 0;
            public static bool Uenable = true;
            public static bool Ienable = true;
            /// <summary>
            /// Zapnuto decides whether SetByValues and SetByValuesOld end by switching the output
            /// on or off; each SetValues overload sets it to true.
            /// </summary>
            public static bool Zapnuto = false;

            public static int Urozsah = -1; // 175 - 325 , nebo 350 - 650 
            public static int Irozsah = -1; // 0.05 - 7, nebo 150mA - 22A

            /// <summary>
            /// Vystup 3-faze ?
            /// </summary>
            public static bool Phase3 = false;

            /// <summary>
            /// One harmonic: its order number, amplitude and phase.
            /// </summary>
            public struct SHarm {
                public int number;
                public float Value;
                public float Phase;
                public SHarm(int number, float Amplitude, float Phase) {
                    this.number = number;
                    this.Value = Amplitude;
                    this.Phase = Phase;
                }

                /// <summary>
                /// Writes the number, a space, the amplitude, a comma and the phase. Any ',' inside
                /// the numbers becomes '.', so a decimal comma from the current culture cannot
                /// clash with the separator. Example: 3, 1.5, 90 gives "3 1.5,90".
                /// </summary>
                public override string ToString() {
                    return number.ToString() + " " + Value.ToString().Replace(',', '.') + "," + Phase.ToString().Replace(',', '.');
                }
            }

            /// <summary>
            /// Harmonicke slozky napeti
            /// </summary>
            public static System.Collections.Generic.List<SHarm> Uh = new System.Collections.Generic.List<SHarm>();
            /// <summary>
            /// Harmonicke slozky proudu
            /// </summary>
            public static System.Collections.Generic.List<SHarm> Ih = new System.Collections.Generic.List<SHarm>();
        }

        /// <summary>
        /// Nastavení komunikačních parametrů a vytvoření instance SerialPort a otevření portu
        /// použiju varianta com
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="portSpeed"></param>
        public static CalibratorsBasic.ETyp_Kalibratoru OpenPort(string portName, int portSpeed) {
            Parity parity = Parity.None;
            int dataBits = 8;
            StopBits stopBits = StopBits.One; ;
            try {
                // The holder object survives across calls, and Close shuts any port opened earlier
                // before a new SerialPort replaces it.
                if (Globls.Kalibrator == null) {
                    Globls.Kalibrator = new DeviceKalibrator();
                }

                Close();
                Globls.Kalibrator.serialPort = new SerialPort(portName, portSpeed, parity, dataBits, stopBits);
                Globls.Kalibrator.serialPort.ReadTimeout = 2000;
                Globls.Kalibrator.serialPort.WriteTimeout = 2000;
                Open();

                // *REM is sent first and the identity is queried next. A reply containing MEATEST
                // but not MEATEST,M133 selects the old command set. Any other reply selects the
                // new set, including the "Zadna Odpoved" text a read timeout produces. Example: a
                // reply starting MEATEST,M133 sends SYST:REM and PAC:FREQ 50 and returns
                // Meatest_New.
                Comunicate("*REM");
                String s = Comunicate("*IDN?");

                if ((s.Contains("MEATEST,M133") == false) && (s.Contains("MEATEST"))) {
                    //  staré
                    Comunicate("FUNC SIN");
                    Comunicate("FREQ 50");
                    Globls.connected = true;
                    return CalibratorsBasic.ETyp_Kalibratoru.Meatest_Old;
                }
                else {
                    // Nové
                    Comunicate("SYST:REM");
                    Comunicate("PAC:FREQ 50");
                    Globls.connected = true;
                    return CalibratorsBasic.ETyp_Kalibratoru.Meatest_New;
                }
            }
            catch (Exception ex) {
                // Any exception, such as the port failing to open, closes the port, records the
                // message and leads to Undefined.
                Close();
                Globls.errorStatus = ex.Message;
                Globls.connected = false;
            }

            return CalibratorsBasic.ETyp_Kalibratoru.Undefined;
        }

        /// <summary>
        /// Throws when OpenPort has not yet created the holder object and its port.
        /// </summary>
        public static void Open() {
            if (Globls.Kalibrator.serialPort.IsOpen == false) {
                Globls.Kalibrator.serialPort.Open();
            }
        }

        /// <summary>
        /// Errors are swallowed, including the missing holder object before the first OpenPort.
        /// </summary>
        public static void Close() {
            try {
                if (Globls.Kalibrator.serialPort != null) {
                    Globls.Kalibrator.serialPort.Close();
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Zpracování komunikace
        /// </summary>
        /// <param name="s"></param>
        public static string Comunicate(string s) {
            // Returns the reply line for commands ending in '?', and otherwise "Necekam Odpoved",
            // "Zadna Odpoved" or "Nejde Zapsat", in the same way as DeviceRequest.Comunicate.
            string odpoved = "";
            bool ChybaVzapisu = false;
            try {
                s = s.Trim();

                // When CalibratorsBasic reports a connection and this class has no port of its
                // own, the command goes to CalibratorsBasic.Comunicate instead. With neither, the
                // missing port throws below and the call returns "Nejde Zapsat".
                if (CalibratorsBasic.Globls.connected) {
                    if (Globls.Kalibrator == null || Globls.Kalibrator.serialPort == null) {
                        return CalibratorsBasic.Comunicate(s);
                    }
                }
                Globls.Kalibrator.serialPort.DiscardInBuffer();
                Globls.Kalibrator.serialPort.DiscardOutBuffer();
                Globls.Kalibrator.serialPort.WriteLine(s);

                // test zda čeka odpověd
                if ((s.Length > 0) && (s[s.Length - 1] == '?')) {    // Za '?' je odpověd !!
                    try {
                        odpoved = Globls.Kalibrator.serialPort.ReadLine();
                    }
                    catch {
                        odpoved = "Zadna Odpoved";
                    }
                } else {
                    odpoved = "Necekam Odpoved";
                }
            }
            catch {
                odpoved = "Nejde Zapsat";
                ChybaVzapisu = true;
            }
            odpoved = odpoved.Trim(new char[] { '\r' });

            // After a failed write, an attempt is made to open the port so the next command can
            // get through. Errors from that attempt are ignored, and this call still returns
            // "Nejde Zapsat".
            if (ChybaVzapisu) {
                try {
                    Globls.Kalibrator.serialPort.Open();
                }
                catch {
                }
            }

            return odpoved;
        }

        /// <summary>
        /// Převede řetězce s E+3 na číslo 
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        static float MeatestStringToFloat(string s) {
            // Splits the text at E or e into a mantissa and a power of ten; an empty string or any
            // character other than digits, ',', '.', E, e, '+' or '-' throws. Example: "2.5E+3"
            // gives mantissa "2,5" and exponent "+3", so 2.5 × 10^3 = 2500, while "230" gives 230
            // × 10^0.
            if (string.IsNullOrEmpty(s)) {
                throw new Exception();
            }
            int l = s.Length;
            char c;
            bool E = false;
            string ss = "";
            float a = 0;
            float b = 0;
            for (int i = 0; i < l; i++) {
                c = s[i];
                if ((c >= '0') && (c <= '9') || (c == ',') || (c == '.') || (c == 'E') || (c == 'e') || (c == '+') || (c == '-')) {
                    if ((c == 'E') || (c == 'e')) {
                        E = true;
                        // '.' becomes ',' before Convert.ToSingle, which parses with the current
                        // culture, so the result depends on that culture using ',' as the decimal
                        // separator.
                        ss = ss.Replace('.', ',');
                        a = Convert.ToSingle(ss);
                        ss = "";
                    } else {
                        ss = ss + c;
                    }
                } else {
                    throw new Exception();
                }
            }

            ss = ss.Replace('.', ',');
            if (E == true) {
                b = Convert.ToSingle(ss);
            } else {
                a = Convert.ToSingle(ss);
                b = 0;
            }
            ss = "";

            return a * (float)Math.Pow(10, b);
        }

        /// <summary>
        /// Nastavení kalibratoru dle zadaných hodnot (bez fi)
        /// </summary>
        /// <param name="f"></param>
        /// <param name="U"></param>
        /// <param name="I"></param>
        public static void SetValues(float f, float U, float I) {
            Gvalues.F = f;
            Gvalues.U = U;
            Gvalues.I = I;
            // Phase is reset to 0 and Zapnuto set to true, so the values are sent with the output
            // switched on.
            Gvalues.Fi = 0;
            Gvalues.Zapnuto = true;
            SetByValues();
        }

        /// <summary>
        /// Nastavení kalibratoru dle zadaných hodnot (s fi)
        /// </summary>
        public static void SetValues(float f, float U, float I, float Fi) {
            Gvalues.F = f;
            Gvalues.U = U;
            Gvalues.I = I;
            Gvalues.Fi = Fi;
            Gvalues.Zapnuto = true;
            SetByValues();
        }

        /// <summary>
        /// Nastavení kalibratoru dle zadaných hodnot (s fi)
        /// </summary>
        public static void SetValuesOld(float f, float U, float I, float Fi) {
            Gvalues.F = f;
            Gvalues.U = U;
            Gvalues.I = I;
            Gvalues.Fi = Fi;
            Gvalues.Zapnuto = true;
            // Like the overloads above, but the values are sent with the old command set.
            SetByValuesOld();
        }

        /// <summary>
        /// Nastavení kalibrátoru dle zadaných hodnot
        /// </summary>
        /// <param name="U"></param>
        /// <param name="I"></param>
        /// <param name="t"></param>
        public static void SetEnergy(float U, float I, float t) {
            Comunicate("SYST:REM");  // kalibrator na vztek
            // The invariant culture makes every decimal go out with '.'. The output is switched on
            // only after voltage, current and time are set.
            Comunicate("EAC:VOLT " + U.ToString(NumberFormatInfo.InvariantInfo));
            Comunicate("EAC:CURR " + I.ToString(NumberFormatInfo.InvariantInfo));
            Comunicate("EAC:TIME " + t.ToString(NumberFormatInfo.InvariantInfo));
            Comunicate("OUTP:STAT ON");
        }

        /// <summary>
        /// Nastav kalibratoru dle hodnot v této třídě
        /// </summary>
        public static void SetByValues() {
            // None of these commands ends in '?', so Comunicate reads no replies and returns only
            // status text, which is discarded here.
            Comunicate("SYST:REM");  // kalibrator na vztek
            if (Gvalues.Phase3) {
                // In three-phase mode the phase is not sent; the frequency and the per-phase
                // voltage, current and current-enable commands are.
                Comunicate("PACE:FREQ " + Gvalues.F.ToString(NumberFormatInfo.InvariantInfo));
                Comunicate("PACE:VOLT2 " + Gvalues.U.ToString(NumberFormatInfo.InvariantInfo));
                Comunicate("PACE:VOLT1 " + Gvalues.U.ToString(NumberFormatInfo.InvariantInfo));
                Comunicate("PACE:VOLT3 " + Gvalues.U.ToString(NumberFormatInfo.InvariantInfo));

                Comunicate("PACE:CURR1 " + Gvalues.I.ToString(NumberFormatInfo.InvariantInfo));
                Comunicate("PACE:CURR2 " + Gvalues.I.ToString(NumberFormatInfo.InvariantInfo));
                Comunicate("PACE:CURR3 " + Gvalues.I.ToString(NumberFormatInfo.InvariantInfo));
                Comunicate("PACE:CURR1:ENAB ON");
                Comunicate("PACE:CURR2:ENAB ON");
                Comunicate("PACE:CURR3:ENAB ON");
                Thread.Sleep(1000);
            }
            else {
                // Single-phase path: frequency, then OUTP:CURC OFF, then voltage, current and the
                // phase from Gvalues.Fi.
                Comunicate("PAC:FREQ " + Gvalues.F.ToString(NumberFormatInfo.InvariantInfo));
                Comunicate("OUTP:CURC OFF");
                Comunicate("PAC:VOLT " + Gvalues.U.ToString(NumberFormatInfo.InvariantInfo));
                Comunicate("PAC:CURR " + Gvalues.I.ToString(NumberFormatInfo.InvariantInfo));
                Comunicate("PAC:PHAS " + Gvalues.Fi.ToString(NumberFormatInfo.InvariantInfo));
            }
            // The output state follows Zapnuto and is sent after all the settings.
            if (Gvalues.Zapnuto) {
                Comunicate("OUTP:STAT ON");
            } else {
                Comunicate("OUTP:STAT OFF");
            }
            if (Gvalues.Phase3) {
                // In three-phase mode ten more seconds pass after the output command before
                // returning, on top of the one-second pause after the settings.
                Thread.Sleep(10000);
            }
        }

        /// <summary>
        /// Nastav kalibratoru dle hodnot v této třídě
        /// </summary>
        public static void StartOld() {
            // Only switches the output on with the old command set, leaving frequency, voltage and
            // current as they are.
            Comunicate("*REM");  // dalek kalibrator na vztek
            Comunicate("OUTP ON");
        }

        /// <summary>
        /// Nastav kalibratoru dle hodnot v této třídě
        /// </summary>
        public static void SetByValuesOld() {
            Comunicate("*REM");  // dalek kalibrator na vztek

            Comunicate("FREQ " + Gvalues.F.ToString(NumberFormatInfo.InvariantInfo));
            // When voltage or current is 0, only the non-zero value is sent, once before FUNC SIN
            // and again after it. When both are 0, only FUNC SIN is sent. Otherwise voltage,
            // current and phase go through the POWE commands. Example: U = 230 and I = 0 sends
            // FREQ, VOLT 230, FUNC SIN, VOLT 230, then OUTP ON or OFF.
            if ((Gvalues.I == 0) || (Gvalues.U == 0)) {
                // Cteni starych
                if (Gvalues.U != 0) {
                    Comunicate("VOLT " + Gvalues.U.ToString(NumberFormatInfo.InvariantInfo));
                }
                if (Gvalues.I != 0) {
                    Comunicate("CURR " + Gvalues.I.ToString(NumberFormatInfo.InvariantInfo));
                }
                Comunicate("FUNC SIN");

                if (Gvalues.U != 0) {
                    Comunicate("VOLT " + Gvalues.U.ToString(NumberFormatInfo.InvariantInfo));
                }
                if (Gvalues.I != 0) {
                    Comunicate("CURR " + Gvalues.I.ToString(NumberFormatInfo.InvariantInfo));
                }
            }
            else {
                // nove 
                Comunicate("POWE:VOLT " + Gvalues.U.ToString(NumberFormatInfo.InvariantInfo));
                Comunicate("POWE:CURR " + Gvalues.I.ToString(NumberFormatInfo.InvariantInfo));
                Comunicate("POWE:PHAS " + Gvalues.Fi.ToString(NumberFormatInfo.InvariantInfo));
            }
            if (Gvalues.Zapnuto) {
                Comunicate("OUTP ON");
            } else {
                Comunicate("OUTP OFF");
            }
        }

        /// <summary>
        /// Nastaví kalibrátor tak aby generoval DC napětí
        /// </summary>
        public static void SetDC_old() {
            Comunicate("*REM");  // dalek kalibrator na vztek
            // Switches only the waveform function; frequency, voltage and current are left as they
            // are.
            Comunicate("FUNC DC");
        }
        /// <summary>
        /// Nastaví kalibrátor tak aby generovál AC signál
        /// </summary>
        public static void SetAC_old() {
            Comunicate("*REM");  // dalek kalibrator na vztek
            Comunicate("FUNC SIN");
        }

        public static void Vypni() {
            // Switches the output off with the new command set; VypniOld below does the same with
            // the old one.
            Comunicate("OUTP:STAT OFF");
        }

        public static void VypniOld() {
            Comunicate("OUTP OFF");
        }
    }
}
