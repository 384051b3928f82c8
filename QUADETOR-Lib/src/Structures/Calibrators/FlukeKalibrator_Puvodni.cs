/*
 * Drives an AC calibrator through a VISA session on a GPIB address, using SCPI text commands, and
 * keeps all connection and setpoint state in static fields. OpenPort has to succeed first, because
 * it stores the session handle in Globls.vi and every later SendCmd and GetData call writes to or
 * reads from that handle. The setters store values in Gvalues and then call SetByValues, which
 * turns the whole stored state into one command sequence for phase 1. SetHarmonics separately
 * sends the Uh and Ih lists.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Text;
using System.Management;

namespace QUADETOR.Structures.Calibrators
{
    public class FlukeKalibrator_Puvodni
    {
        /// <summary>
        /// Session handles and the last VISA status code; errorStatus is overwritten by every VISA
        /// call, so only the most recent result is ever kept.
        /// </summary>
        public class Globls
        {
            public static int videfaultRM;
            /// <summary>
            /// Instrument session opened by OpenPort and used by every read and write.
            /// </summary>
            public static int vi;
            public static int errorStatus;
            public static string addrtype;
            /// <summary>
            /// Set true only after the identification reply passes the check in OpenPort.
            /// </summary>
            public static bool connected = false;
            public static int NumRdgs;
            public static double TotTime;
            public static float TrigCount;
            public static short NumChan;
        }//Globls

        public class Gvalues
        {
            public static float U = 230;
            public static float I = 0.5f;
            public static float F = 50;
            public static float Fi = 0;
            public static bool Uenable = true;
            public static bool Ienable = true;
            /// <summary>
            /// When true, SetByValues finishes by switching the output on; every setter sets it
            /// true.
            /// </summary>
            public static bool Zapnuto = false;
            /// <summary>
            /// Last range index sent (1 to 3). The initial -1 never matches a range, so the first
            /// SetByValues always sends range commands; later calls send them only when the range
            /// changes.
            /// </summary>
            public static int Urozsah = -1;
            public static int Irozsah = -1;

            public struct SHarm
            {
                public int number;//Popořadí harmonických
                public float Value;
                public float Phase;
                public SHarm(int number, float Amplitude, float Phase)
                {
                    this.number = number;
                    this.Value = Amplitude;
                    this.Phase = Phase;
                }
                /// <summary>
                /// Formats as "number amplitude,phase" with invariant culture so decimals use '.',
                /// e.g. number 3, amplitude 2.5, phase 90 gives "3 2.5,90", which SetHarmonics
                /// appends to "...MHAR:HARM" to form "HARM3 2.5,90".
                /// </summary>
                public override string ToString()
                {
                    return number.ToString() + " " + Value.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + Phase.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            }//SHarm

            /// <summary>
            /// Sent in list order by SetHarmonics; ClearHarmonics clears only the instrument's
            /// tables, not these lists.
            /// </summary>
            public static System.Collections.Generic.List<SHarm> Uh = new System.Collections.Generic.List<SHarm>();

            public static System.Collections.Generic.List<SHarm> Ih = new System.Collections.Generic.List<SHarm>();
        }//Gvalues

        /// <summary>
        /// Builds the resource string "GPIB0::&lt;Addr&gt;::INSTR", closes any earlier session,
        /// then opens a new one. Returns false on a negative open status, on an *IDN? reply without
        /// a fixed vendor name, or on any exception; a null reply from GetData makes IndexOf throw,
        /// and that also ends in false.
        /// </summary>
        public static bool OpenPort(int Addr)
        {
            try
            {
                string adrstr = "GPIB0::" + Addr.ToString();
                adrstr = adrstr.ToUpper();
                // Only the first four characters are kept; GetData compares them with "ASRL" to
                // decide how many terminator characters to strip.
                Globls.addrtype = adrstr.Substring(0, 4);//ASRL pro seriak, GPIB0 pro gpib
                if (Globls.connected)
                    Globls.errorStatus = visa32.viClose(Globls.vi);
                Globls.errorStatus = visa32.viOpenDefaultRM(out Globls.videfaultRM);
                Globls.errorStatus = visa32.viOpen(Globls.videfaultRM, adrstr + "::INSTR", 0, 0, out Globls.vi);
                if (Globls.errorStatus < 0)
                {
                    Globls.connected = false;
                    return false;
                }

                // Sets the VISA timeout to 2000 ms, which bounds how long GetData can block on a
                // reply.
                Globls.errorStatus = visa32.viSetAttribute(Globls.vi, visa32.VI_ATTR_TMO_VALUE, 2000);

                SendCmd("*IDN?");
                string s = GetData();
                if (s.IndexOf("Fluke") < 0)
                {
                    Globls.connected = false;
                    return false;
                }
                Globls.connected = true;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Appends the newline terminator; exceptions are swallowed, so a failure shows only in
        /// Globls.errorStatus.
        /// </summary>
        public static void SendCmd(string SCPICmd)
        {
            try
            {
                Globls.errorStatus = visa32.viPrintf(Globls.vi, SCPICmd + "\n");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads up to 2048 characters. For "ASRL" it strips two trailing characters, otherwise
        /// one. Returns null on a negative status or any exception, including an empty reply where
        /// Remove would get a negative index.
        /// </summary>
        public static string GetData()
        {
            StringBuilder slozka = new StringBuilder(2048);
            try
            {
                Globls.errorStatus = visa32.viScanf(Globls.vi, "%2048t", slozka);
                if (Globls.errorStatus < 0)
                {
                    return null;
                }
                if (Globls.addrtype == "ASRL")
                    return slozka.ToString().Remove(slozka.ToString().Length - 2, 2);
                else
                    return slozka.ToString().Remove(slozka.ToString().Length - 1, 1);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static void SetByValues()
        {
            // A zero setpoint turns that channel off on the instrument.
            if(Gvalues.U == 0)
                Gvalues.Uenable = false;
            else
                Gvalues.Uenable = true;
            if(Gvalues.I == 0)
                Gvalues.Ienable = false;
            else
                Gvalues.Ienable = true;

            if (Gvalues.Uenable)
                SendCmd("PHASe1:VOLTage ON");
            else
                SendCmd("PHASe1:VOLTage OFF");
            if (Gvalues.Ienable)
                SendCmd("PHASe1:CURRent ON");
            else
                SendCmd("PHASe1:CURRent OFF");
            SendCmd("FREQ " + Gvalues.F.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));

            if (Gvalues.Uenable) {
                // Voltage range selection: above 336 gives range 3, above 23 gives range 2,
                // otherwise range 1. For example, 230 selects range 2, "23,336". Each range change
                // switches the output off and then waits 4 s.
                if (Gvalues.U > 336) {
                    if (Gvalues.Urozsah != 3)
                    {
                        Gvalues.Urozsah = 3;
                        SendCmd("OUTPut OFF");//vypne pokud bylo zapnuto - nutno aby šlo nastavit vyšší rozsah tak nízkého napětí
                        SendCmd("PHAS1:VOLT:RANG 56,1008");//pro tří fázový zdroj 1000V v každé fázi
                        Thread.Sleep(4000);
                    }
                } else if (Gvalues.U > 23) {
                    if (Gvalues.Urozsah != 2)
                    {
                        Gvalues.Urozsah = 2;
                        SendCmd("OUTPut OFF");//vypne pokud bylo zapnuto - nutno aby šlo nastavit vyšší rozsah tak nízkého napětí
                        SendCmd("PHAS1:VOLT:RANG 23,336");
                        Thread.Sleep(4000);
                    }
                } else {
                    if (Gvalues.Urozsah != 1)
                    {
                        Gvalues.Urozsah = 1;
                        SendCmd("OUTPut OFF");//vypne pokud bylo zapnuto - nutno aby šlo nastavit vyšší rozsah tak nízkého napětí
                        SendCmd("PHAS1:VOLT:RANG 2.3,33");
                        Thread.Sleep(4000);
                    }
                }
            }
            // The amplitude is sent even when voltage is disabled, so the instrument always holds
            // the current U.
            SendCmd("PHASe1:VOLT:MHARmonics OFF");
            SendCmd("PHAS1:VOLT:MHAR:AMPL " + Gvalues.U.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));

            if (Gvalues.Ienable) {
                // Current range selection: above 5 gives range 3, from 0.5 to 5 gives range 2,
                // below 0.5 gives range 1. The default of 0.5 therefore lands in range 2, "0.5,5".
                if (Gvalues.I > 5.0f) {
                    if (Gvalues.Irozsah != 3)
                    {
                        Gvalues.Irozsah = 3;
                        SendCmd("OUTPut OFF");

                        SendCmd("PHAS1:CURR:RANG 1,10");
                        Thread.Sleep(4000);
                    }
                } else if (Gvalues.I >= 0.5) {
                    if (Gvalues.Irozsah != 2)
                    {
                        Gvalues.Irozsah = 2;
                        SendCmd("OUTPut OFF");
                        SendCmd("PHAS1:CURR:RANG 0.5,5");
                        Thread.Sleep(4000);
                    }
                } else {
                    if (Gvalues.Irozsah != 1)
                    {
                        Gvalues.Irozsah = 1;
                        SendCmd("OUTPut OFF");
                        SendCmd("PHAS1:CURR:RANG 0.05,0.5");
                        Thread.Sleep(4000);
                    }
                }
            }

            // With zero phase, the current is a plain amplitude. Otherwise harmonic mode sets
            // harmonic 1 to amplitude and phase, e.g. I=0.5 and Fi=60 send "HARM1 0.5,60".
            if (Gvalues.Fi == 0) {
                SendCmd("PHAS1:CURR:MHARmonics OFF");
                SendCmd("PHAS1:CURR:MHAR:AMPL " + Gvalues.I.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            }else{
                SendCmd("PHAS1:CURR:MHARmonics ON");
                SendCmd("PHAS1:CURR:MHAR:HARM1 " + Gvalues.I.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + Gvalues.Fi.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            }

            // The output is switched on only when Zapnuto is set and at least one of voltage or
            // current is enabled.
            if (Gvalues.Ienable || Gvalues.Uenable) {
                if (Gvalues.Zapnuto) {
                    SendCmd("OUTPut ON");
                } else {
                    SendCmd("OUTPut OFF");
                }
            } else {
                SendCmd("OUTPut OFF");
            }
        }

        /// <summary>
        /// Empties both instrument harmonic tables and sets phase units to degrees and harmonic
        /// amplitudes to absolute, so harmonic values sent afterwards are read that way.
        /// </summary>
        public static void ClearHarmonics()
        {
            SendCmd("PHASe1:VOLT:MHAR:CLEar");
            SendCmd("PHASe1:CURR:MHAR:CLEar");
            SendCmd("UNIT:ANGL DEG");			// I/U Phase angle in degrees, +----PI / -----PI
            SendCmd("UNIT:MHAR:CURR ABS");   // Current harmonics in ABS setting
            SendCmd("UNIT:MHAR:VOLT ABS");   // Voltage harmonics in ABS setting
        }

        /// <summary>
        /// Switches both channels to harmonic mode and sends every entry of Uh and then Ih; entries
        /// that share a number are each sent in turn.
        /// </summary>
        public static void SetHarmonics()
        {
            SendCmd("PHASe1:VOLT:MHARmonics ON");
            SendCmd("PHASe1:CURR:MHARmonics ON");
            for (int i = 0; i < Gvalues.Uh.Count; i++)
            {
                SendCmd("PHAS1:VOLT:MHAR:HARM" + Gvalues.Uh[i].ToString());
            }
            for (int i = 0; i < Gvalues.Ih.Count; i++)
            {
                SendCmd("PHAS1:CURR:MHAR:HARM" + Gvalues.Ih[i].ToString());
            }
        }

        /// <summary>
        /// Resets Fi to 0 and sets Zapnuto, so calling this applies the values and turns the output
        /// on.
        /// </summary>
        public static void SetValues(float f, float U, float I)
        {
            Gvalues.F = f;
            Gvalues.U = U;
            Gvalues.I = I;
            Gvalues.Fi = 0;
            Gvalues.Zapnuto = true;
            SetByValues();
        }

        public static void SetValues(float f, float U, float I, float Fi)
        {
            Gvalues.F = f;
            Gvalues.U = U;
            Gvalues.I = I;
            Gvalues.Fi = Fi;
            Gvalues.Zapnuto = true;
            SetByValues();
        }

        /// <summary>
        /// Changes only U; the other stored setpoints are reapplied unchanged.
        /// </summary>
        public static void SetU(float U)
        {
            Gvalues.U = U;
            Gvalues.Zapnuto = true;
            SetByValues();
        }

        /// <summary>
        /// Clears harmonics and unit settings, then switches the output off. Gvalues, including the
        /// cached ranges, is left as it was.
        /// </summary>
        public static void Vypni()
        {
            ClearHarmonics();
            SendCmd("OUTPut OFF");
        }

        /// <summary>
        /// Sends a raw command and reads a reply only when '?' appears after the first character;
        /// otherwise returns "".
        /// </summary>
        public static string SendMessage(string msg)
        {
            SendCmd(msg);
            if(msg.IndexOf('?') > 0)
                return GetData();
            return "";
        }
    }//FlukeKalibrator_Puvodni

}//namespace
