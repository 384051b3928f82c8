/*
 * Controls an instrument that sources voltage and current on up to three phases, by sending
 * newline-terminated text commands over one shared static channel and reading its replies.
 * OpenPort looks for the instrument with a UDP broadcast on each local interface in turn, falls
 * back to a fixed address, and then OpenPort_Int opens a TCP channel and checks the identification
 * reply. Callers put the wanted frequency, amplitudes and phase into Gvalues, either directly or
 * through SetValues and SetU, and then call SetByValues or SetByValues3P. Those methods switch
 * phases on or off, send range commands only when the cached index in Urozsah or Irozsah differs,
 * and then program the amplitudes. Every command path depends on Globls.cm having been opened
 * first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using QUADETOR.Communication;
using QUADETOR.Lib;

namespace QUADETOR.Structures.Calibrators
{
    public class FlukeKalibrator
    {
        /// <summary>
        /// For each interface entry it binds a UDP socket to the entry's first unicast address on
        /// port 3040 and broadcasts a fixed 12-byte probe. The first reply of 76 or 152 bytes
        /// supplies the address used for the TCP connection. Addr is only passed on to
        /// OpenPort_Int.
        /// </summary>
        public static bool OpenPort(int Addr)
        {
            MyETH ETHs = new MyETH();
            string adr = "";
            for (int i = 0; i < ETHs.ETH.Count; i++)
            {
                int port = 3040;
                UdpClient udp = new UdpClient();
                // No try block surrounds this loop, so an address that IPAddress.Parse rejects, or
                // a port already bound, throws straight out of OpenPort to its caller.
                udp.Client.Bind(new IPEndPoint(IPAddress.Parse(ETHs.ETH[i].unicast[0].IPs), port));
                udp.EnableBroadcast = true;
                // Each Receive overwrites this endpoint with the source of the datagram just read,
                // which is why the matching sender can be read right after the length test.
                IPEndPoint sender = new IPEndPoint(0, 0);
                byte[] sendbytes = { 90, 0, 92, 55, 255, 255, 255, 255, 255, 255, 0, 0 };
                udp.Send(sendbytes, sendbytes.Length, new IPEndPoint(IPAddress.Broadcast, port));
                // The 100 ms pause gives devices time to answer before Available is checked. If
                // nothing has arrived by then, the while loop is skipped and this interface is
                // given up.
                Thread.Sleep(100);
                while (udp.Available > 0)
                {
                    Thread.Sleep(100);
                    byte[] dt = udp.Receive(ref sender);
                    int dl = dt.Length;
                    // Replies of any other length are read and dropped, and the loop keeps
                    // draining while more datagrams are queued.
                    if (dl == 76 || dl == 152)
                    {
                        adr = sender.Address.ToString();
                        // The socket is closed here on a match. The break leaves only the while
                        // loop; the check below then leaves the for loop, so the Close further
                        // down is not reached a second time.
                        udp.Close();
                        break;
                    }
                }

                if (!string.IsNullOrEmpty(adr))
                {
                    break;
                }

                udp.Close();
            }

            // When no interface produced a matching reply, a fixed fallback address is used so
            // that a TCP connection is still attempted.
            if (string.IsNullOrEmpty(adr))
            {
                adr = "10.1.1.141";
            }

            return (OpenPort_Int(Addr, adr));
        }

        /// <summary>
        /// Any earlier channel is closed, then a TCP channel to the given IP on port 1234 is
        /// created, opened and sent the standard *IDN? identification query. The method returns
        /// true only when the reply contains either of two maker names, and false on a null reply,
        /// any other reply, or any exception.
        /// </summary>
        public static bool OpenPort_Int(int Addr, string IP)
        {
            if (Globls.cm != null)
            {
                Globls.cm.close(null);
            }

            // Globls.cm is replaced before open is attempted, so after a failed open it holds the
            // new channel rather than the old one or null.
            Globls.cm = new TcpIpIO(IP, 1234) { Timeout_Connection = 2000, Timeout_Byte = 2000 };
            try
            {
                Globls.cm.open(null);
                SendCmd("*IDN?");
                string str = GetData();
                if (str == null || (str.IndexOf("Fluke") < 0 && str.IndexOf("MEATEST") < 0))
                {
                    Globls.connected = false;
                    return false;
                }

                Globls.connected = true;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Process-wide connection state. Every static method here shares it, and cm is the only
        /// channel that SendCmd and GetData use.
        /// </summary>
        public class Globls
        {
            public static bool connected = false;
            public static AbstractChannel cm = null;
        }

        public class Gvalues
        {
            /// <summary>
            /// Setting true runs SetSlowMode at once and then stores the value in _SlowValues,
            /// which is the flag that SetByValues and SetByValues3P actually test.
            /// </summary>
            public static bool SlowValues
            {
                get { return false; }
                set
                {
                    if (value) { SetSlowMode(); }

                    _SlowValues = value;
                }
            }


            /// <summary>
            /// One harmonic entry. ToString gives "number value,phase" in invariant culture:
            /// SHarm(3, 12.5f, 90) becomes "3 12.5,90", and SetHarmonics appends that to produce
            /// "PHAS1:VOLT:MHAR:HARM3 12.5,90".
            /// </summary>
            public struct SHarm
            {
                public SHarm(int number, float Amplitude, float Phase)
                {
                    this.number = number;
                    this.Value = Amplitude;
                    this.Phase = Phase;
                }

                public int number;
                public float Value;
                public float Phase;
                public override string ToString()
                {
                    return number + " " + Value.ToString(NumberFormatInfo.InvariantInfo) + "," + Phase.ToString(NumberFormatInfo.InvariantInfo);
                }
            }

            public static float U = 230;
            public static float I = 0.5f;
            public static float F = 50;
            public static float Fi = 0;
            public static bool Uenable = true, Ienable = true;
            public static bool Zapnuto = false;

            /// <summary>
            /// Range index last sent or read back, with -1 meaning unknown. Voltage indices are 1 =
            /// 2.3..33, 2 = 23..336, 3 = 56..1008 and 4 = 1..16. Current indices are 0 =
            /// 0.05..0.25, 1 = 0.05..0.5, 2 = 0.5..5, 3 = 1..10 and 4 = 2..21.
            /// </summary>
            public static int Urozsah = -1;
            public static int Irozsah = -1;

            /// <summary>
            /// Harmonic tables sent by SetHarmonics. SetHarmonics3PU rewrites the phase of any
            /// harmonic-1 entry in Uh in place.
            /// </summary>
            public static List<SHarm> Uh = new List<SHarm>();
            public static List<SHarm> Ih = new List<SHarm>();

            public static bool _SlowValues = false;
        }

        /// <summary>
        /// A null or empty command is ignored. Any exception, including one from a null Globls.cm,
        /// is swallowed, so a failed write gives no signal to the caller.
        /// </summary>
        public static void SendCmd(string Cmd)
        {
            try
            {
                if (string.IsNullOrEmpty(Cmd)) { return; }

                Cmd += "\n";
                Globls.cm.write(null, Zapamatuj.StringToQuadetorLong(Cmd));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns whatever the channel has buffered, converted to text. It returns null when the
        /// channel returns null or throws, and callers such as OpenPort_Int and SendMessage have to
        /// handle that null.
        /// </summary>
        public static string GetData()
        {
            try
            {
                ByteArray ba = Globls.cm.readAllData(null, true);
                return ba == null ? null : Zapamatuj.ByteArrayToString(ba);
            }
            catch
            {
                return null;
            }
        }

        public static void SendSetUpCommands()
        {
            SendCmd("++addr 18");
            SendCmd("++mode 1");
            SendCmd("++read eoi");
        }

        /// <summary>
        /// Forces U and ActValueU to 25, so a later SlowMode ramp starts from 25. Output is
        /// switched off while voltage and current are both set to range 2, and it is switched back
        /// on only if Zapnuto is true.
        /// </summary>
        public static void SetSlowMode()
        {
            Gvalues.U = 25;
            ActValueU = 25;
            if (Gvalues.U == 0)
            {
                Gvalues.Uenable = false;
            }
            else
            {
                Gvalues.Uenable = true;
            }

            if (Gvalues.I == 0)
            {
                Gvalues.Ienable = false;
            }
            else
            {
                Gvalues.Ienable = true;
            }

            SendCmd("OUTPut OFF");
            if (Gvalues.Uenable)
            {
                SendCmd("PHASe1:VOLTage ON");
            }
            else
            {
                SendCmd("PHASe1:VOLTage OFF");
            }

            if (Gvalues.Ienable)
            {
                SendCmd("PHASe1:CURRent ON");
            }
            else
            {
                SendCmd("PHASe1:CURRent OFF");
            }

            SendCmd("FREQ " + Gvalues.F.ToString(NumberFormatInfo.InvariantInfo));
            Gvalues.Urozsah = 2;
            SendCmd("PHAS1:VOLT:RANG 23,336");
            // Each range change is followed by a 4 s pause so the device settles before the next
            // command. The same wait is used in every range switch in this class.
            Thread.Sleep(4000);
            Gvalues.Irozsah = 2;
            SendCmd("PHAS1:CURR:RANG 0.5,5");
            Thread.Sleep(4000);
            SendCmd("PHASe1:VOLT:MHARmonics OFF");
            SendCmd("PHAS1:VOLT:MHAR:AMPL " + Gvalues.U.ToString(NumberFormatInfo.InvariantInfo));
            if (Gvalues.Fi == 0)
            {
                SendCmd("PHAS1:CURR:MHARmonics OFF");
                SendCmd("PHAS1:CURR:MHAR:AMPL " + Gvalues.I.ToString(NumberFormatInfo.InvariantInfo));
            }
            else
            {
                SendCmd("PHAS1:CURR:MHARmonics ON");
                SendCmd("PHAS1:CURR:MHAR:HARM1 " + Gvalues.I.ToString(NumberFormatInfo.InvariantInfo) + "," +
                        Gvalues.Fi.ToString(NumberFormatInfo.InvariantInfo));
            }

            if (Gvalues.Zapnuto)
            {
                SendCmd("OUTPut ON");
            }
        }

        /// <summary>
        /// Holds the voltage amplitude most recently sent by the SlowMode ramp. SetSlowMode seeds
        /// it with 25.
        /// </summary>
        public static float ActValueU = 0;
        public static float ActValueI = 0;

        /// <summary>
        /// Switches output on and ramps the voltage toward U in steps, then sets U exactly, adjusts
        /// the current range and programs the current. Steps are +1 in [43,60), +2 in [60,100), +3
        /// in [100,150) and +5 elsewhere. For example, ramping from 25 to U = 50 sends 30, 35, 40,
        /// 45, 46, 47, 48, 49, 50.
        /// </summary>
        public static void SlowMode()
        {
            if (Gvalues.U == 0)
            {
                Gvalues.Uenable = false;
            }
            else
            {
                Gvalues.Uenable = true;
            }

            if (Gvalues.I == 0)
            {
                Gvalues.Ienable = false;
            }
            else
            {
                Gvalues.Ienable = true;
            }

            if (Gvalues.Uenable)
            {
                SendCmd("PHASe1:VOLTage ON");
            }
            else
            {
                SendCmd("PHASe1:VOLTage OFF");
            }

            if (Gvalues.Ienable)
            {
                SendCmd("PHASe1:CURRent ON");
            }
            else
            {
                SendCmd("PHASe1:CURRent OFF");
            }

            // The ramp runs only when the target is above ActValueU. Otherwise the voltage goes
            // straight to the target at the assignment after the loop.
            float Sign = Gvalues.U > (ActValueU) ? 5 : -5;
            SendCmd("OUTPut ON");
            Thread.Sleep(200);
            if (Sign > 0)
            {
                // The 1000-iteration cap bounds the ramp even if the target is never reached.
                for (int u = 0; u < 1000; u++)
                {
                    if (Sign > 0)
                    {
                        if (ActValueU >= Gvalues.U)
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (ActValueU <= Gvalues.U)
                        {
                            break;
                        }
                    }

                    if (Sign > 0 && ActValueU >= 43 && ActValueU < 60)
                    {
                        ActValueU = ActValueU + (float)1;
                        SendCmd("PHAS1:VOLT:MHAR:AMPL " + ActValueU.ToString(NumberFormatInfo.InvariantInfo));
                        Thread.Sleep(200);
                    }
                    else
                    {
                        if (Sign > 0 && ActValueU >= 60 && ActValueU < 100)
                        {
                            ActValueU = ActValueU + 2f;
                            SendCmd("PHAS1:VOLT:MHAR:AMPL " + ActValueU.ToString(NumberFormatInfo.InvariantInfo));
                            Thread.Sleep(200);
                        }
                        else
                        {
                            if (Sign > 0 && ActValueU >= 100 && ActValueU < 150)
                            {
                                ActValueU = ActValueU + 3f;
                                SendCmd("PHAS1:VOLT:MHAR:AMPL " + ActValueU.ToString(NumberFormatInfo.InvariantInfo));
                                Thread.Sleep(100);
                            }
                            else
                            {
                                ActValueU = ActValueU + Sign;
                                SendCmd("PHAS1:VOLT:MHAR:AMPL " + ActValueU.ToString(NumberFormatInfo.InvariantInfo));
                                Thread.Sleep(200);
                            }
                        }
                    }
                }
            }

            // This ends on the exact target even when the last step overshot. For example, with U
            // = 150, the ramp steps from 148 by 3 to 151 and breaks, and then 150 is sent here.
            ActValueU = Gvalues.U;
            SendCmd("PHAS1:VOLT:MHAR:AMPL " + ActValueU.ToString(NumberFormatInfo.InvariantInfo));

            // The current range is chosen from I: above 10 gives 4, above 5 up to 10 gives 3, 0.5
            // to 5 gives 2, and below 0.5 gives 1. Current is switched off around each change, and
            // a change happens only when the cached index differs.
            if (Gvalues.Ienable)
            {
                if (Gvalues.I > 5)
                {
                    if (Gvalues.I > 10)
                    {
                        if (Gvalues.Irozsah != 4)
                        {
                            Gvalues.Irozsah = 4;
                            SendCmd("PHASe1:CURRent OFF");

                            SendCmd("PHAS1:CURR:RANG 2,21");
                            SendCmd("PHASe1:CURRent ON");
                            Thread.Sleep(4000);
                        }
                    }
                    else
                    {
                        if (Gvalues.Irozsah != 3)
                        {
                            Gvalues.Irozsah = 3;
                            SendCmd("PHASe1:CURRent OFF");

                            SendCmd("PHAS1:CURR:RANG 1,10");
                            SendCmd("PHASe1:CURRent ON");
                            Thread.Sleep(4000);
                        }
                    }
                }
                else
                {
                    if (Gvalues.I >= 0.5)
                    {
                        if (Gvalues.Irozsah != 2)
                        {
                            Gvalues.Irozsah = 2;
                            SendCmd("PHASe1:CURRent OFF");

                            SendCmd("PHAS1:CURR:RANG 0.5,5");
                            SendCmd("PHASe1:CURRent ON");
                            Thread.Sleep(4000);
                        }
                    }
                    else
                    {
                        if (Gvalues.Irozsah != 1)
                        {
                            Gvalues.Irozsah = 1;
                            SendCmd("PHASe1:CURRent OFF");

                            SendCmd("PHAS1:CURR:RANG 0.05,0.5");
                            SendCmd("PHASe1:CURRent ON");
                            Thread.Sleep(4000);
                        }
                    }
                }
            }

            if (Gvalues.Fi == 0)
            {
                SendCmd("PHAS1:CURR:MHARmonics OFF");
                SendCmd("PHAS1:CURR:MHAR:AMPL " + Gvalues.I.ToString(NumberFormatInfo.InvariantInfo));
            }
            else
            {
                SendCmd("PHAS1:CURR:MHARmonics ON");
                SendCmd("PHAS1:CURR:MHAR:HARM1 " + Gvalues.I.ToString(NumberFormatInfo.InvariantInfo) + "," +
                        Gvalues.Fi.ToString(NumberFormatInfo.InvariantInfo));
            }

            // Output is switched on here whatever Zapnuto holds.
            SendCmd("OUTPut ON");
        }

        public static void SetRange(float U, float I)
        {
            Gvalues.U = U;
            Gvalues.I = I;

            if (Gvalues.Uenable)
            {
                if (Gvalues.U > 336)
                {
                    if (Gvalues.Urozsah != 3)
                    {
                        Gvalues.Urozsah = 3;
                        // Output is switched off before the range change and stays off. A later
                        // SetByValues switches it back on when Zapnuto is true.
                        SendCmd("OUTPut OFF");
                        SendCmd("PHAS1:VOLT:RANG 56,1008");
                        Thread.Sleep(4000);
                    }
                }
                else if (Gvalues.U > 23)
                {
                    if (Gvalues.Urozsah != 2)
                    {
                        Gvalues.Urozsah = 2;
                        SendCmd("OUTPut OFF");
                        SendCmd("PHAS1:VOLT:RANG 23,336");
                        Thread.Sleep(4000);
                    }
                }
                else
                {
                    if (Gvalues.Urozsah != 1)
                    {
                        Gvalues.Urozsah = 1;
                        SendCmd("OUTPut OFF");
                        SendCmd("PHAS1:VOLT:RANG 2.3,33");
                        Thread.Sleep(4000);
                    }
                }
            }

            if (Gvalues.Ienable)
            {
                if (Gvalues.I > 5)
                {
                    if (Gvalues.Irozsah != 4)
                    {
                        Gvalues.Irozsah = 4;
                        SendCmd("OUTPut OFF");
                        SendCmd("PHAS1:CURR:RANG 2,21");
                        Thread.Sleep(4000);
                    }
                }
                else if (Gvalues.I >= 0.5)
                {
                    if (Gvalues.Irozsah != 2)
                    {
                        Gvalues.Irozsah = 2;
                        SendCmd("OUTPut OFF");
                        SendCmd("PHAS1:CURR:RANG 0.5,5");
                        Thread.Sleep(4000);
                    }
                }
                else
                {
                    if (Gvalues.Irozsah != 1)
                    {
                        Gvalues.Irozsah = 1;
                        SendCmd("OUTPut OFF");
                        SendCmd("PHAS1:CURR:RANG 0.05,0.5");
                        Thread.Sleep(4000);
                    }
                }
            }
        }

        /// <summary>
        /// Three-phase counterpart of SetByValues. In slow mode it hands over to the single-phase
        /// SlowMode. Otherwise it sends the same voltage to all three phases and the same current
        /// with phases Fi, Fi+120 and Fi-120; for example, Fi = 30 gives 30, 150 and -90. Above 5 A
        /// the current range is 2..21, and the 1..10 range is never chosen here.
        /// </summary>
        public static void SetByValues3P()
        {
            if (Gvalues._SlowValues)
            {
                SlowMode();
                return;
            }

            if (Gvalues.U == 0)
            {
                Gvalues.Uenable = false;
            }
            else
            {
                Gvalues.Uenable = true;
            }

            if (Gvalues.I == 0)
            {
                Gvalues.Ienable = false;
            }
            else
            {
                Gvalues.Ienable = true;
            }

            if (Gvalues.Uenable)
            {
                SendCmd("PHASe1:VOLTage ON");
                SendCmd("PHASe2:VOLTage ON");
                SendCmd("PHASe3:VOLTage ON");
            }
            else
            {
                SendCmd("PHASe1:VOLTage OFF");
                SendCmd("PHASe2:VOLTage OFF");
                SendCmd("PHASe3:VOLTage OFF");
            }

            if (Gvalues.Ienable)
            {
                SendCmd("PHASe1:CURRent ON");
                SendCmd("PHASe2:CURRent ON");
                SendCmd("PHASe3:CURRent ON");
            }
            else
            {
                SendCmd("PHASe1:CURRent OFF");
                SendCmd("PHASe2:CURRent OFF");
                SendCmd("PHASe3:CURRent OFF");
            }

            // Invariant culture keeps a decimal point in the command whatever the local culture
            // is.
            SendCmd("FREQ " + Gvalues.F.ToString(NumberFormatInfo.InvariantInfo));
            if (Gvalues.Uenable)
            {
                if (Gvalues.U > 336)
                {
                    if (Gvalues.Urozsah != 3)
                    {
                        Gvalues.Urozsah = 3;
                        SendCmd("OUTPut OFF");
                        SendCmd("PHAS1:VOLT:RANG 56,1008");
                        SendCmd("PHAS2:VOLT:RANG 56,1008");
                        SendCmd("PHAS3:VOLT:RANG 56,1008");
                        Thread.Sleep(4000);
                    }
                }
                else if (Gvalues.U > 23)
                {
                    if (Gvalues.Urozsah != 2)
                    {
                        Gvalues.Urozsah = 2;
                        SendCmd("OUTPut OFF");
                        SendCmd("PHAS1:VOLT:RANG 23,336");
                        SendCmd("PHAS2:VOLT:RANG 23,336");
                        SendCmd("PHAS3:VOLT:RANG 23,336");
                        Thread.Sleep(4000);
                    }
                }
                else
                {
                    if (Gvalues.Urozsah != 1)
                    {
                        Gvalues.Urozsah = 1;
                        SendCmd("OUTPut OFF");
                        SendCmd("PHAS1:VOLT:RANG 2.3,33");
                        SendCmd("PHAS2:VOLT:RANG 2.3,33");
                        SendCmd("PHAS3:VOLT:RANG 2.3,33");
                        Thread.Sleep(4000);
                    }
                }
            }

            SendCmd("PHASe1:VOLT:MHARmonics OFF");
            SendCmd("PHAS1:VOLT:MHAR:AMPL " + Gvalues.U.ToString(NumberFormatInfo.InvariantInfo));
            SendCmd("PHASe2:VOLT:MHARmonics OFF");
            SendCmd("PHAS2:VOLT:MHAR:AMPL " + Gvalues.U.ToString(NumberFormatInfo.InvariantInfo));
            SendCmd("PHASe3:VOLT:MHARmonics OFF");
            SendCmd("PHAS3:VOLT:MHAR:AMPL " + Gvalues.U.ToString(NumberFormatInfo.InvariantInfo));

            if (Gvalues.Ienable)
            {
                if (Gvalues.I > 5)
                {
                    if (Gvalues.Irozsah != 4)
                    {
                        Gvalues.Irozsah = 4;
                        SendCmd("OUTPut OFF");
                        SendCmd("PHAS1:CURR:RANG 2,21");
                        SendCmd("PHAS2:CURR:RANG 2,21");
                        SendCmd("PHAS3:CURR:RANG 2,21");
                        Thread.Sleep(4000);
                    }
                }
                else if (Gvalues.I >= 0.5)
                {
                    if (Gvalues.Irozsah != 2)
                    {
                        Gvalues.Irozsah = 2;
                        SendCmd("OUTPut OFF");
                        SendCmd("PHAS1:CURR:RANG 0.5,5");
                        SendCmd("PHAS2:CURR:RANG 0.5,5");
                        SendCmd("PHAS3:CURR:RANG 0.5,5");
                        Thread.Sleep(4000);
                    }
                }
                else
                {
                    if (Gvalues.Irozsah != 1)
                    {
                        Gvalues.Irozsah = 1;
                        SendCmd("OUTPut OFF");
                        SendCmd("PHAS1:CURR:RANG 0.05,0.5");
                        SendCmd("PHAS2:CURR:RANG 0.05,0.5");
                        SendCmd("PHAS3:CURR:RANG 0.05,0.5");
                        Thread.Sleep(4000);
                    }
                }
            }

            SendCmd("PHAS1:CURR:MHARmonics ON");
            SendCmd("PHAS1:CURR:MHAR:HARM1 " + Gvalues.I.ToString(NumberFormatInfo.InvariantInfo) + "," +
                    Gvalues.Fi.ToString(NumberFormatInfo.InvariantInfo));
            SendCmd("PHAS2:CURR:MHARmonics ON");
            SendCmd("PHAS2:CURR:MHAR:HARM1 " + Gvalues.I.ToString(NumberFormatInfo.InvariantInfo) + "," +
                    (Gvalues.Fi + 120.0f).ToString(NumberFormatInfo.InvariantInfo));
            SendCmd("PHAS3:CURR:MHARmonics ON");
            SendCmd("PHAS3:CURR:MHAR:HARM1 " + Gvalues.I.ToString(NumberFormatInfo.InvariantInfo) + "," +
                    (Gvalues.Fi - 120.0f).ToString(NumberFormatInfo.InvariantInfo));
            if (Gvalues.Ienable || Gvalues.Uenable)
            {
                if (Gvalues.Zapnuto)
                {
                    SendCmd("OUTPut ON");
                }
                else
                {
                    SendCmd("OUTPut OFF");
                }
            }
            else
            {
                SendCmd("OUTPut OFF");
            }

            // A 3 s pause follows the programming before control returns to the caller.
            Thread.Sleep(3000);
        }

        /// <summary>
        /// Single-phase path used by SetValues and SetU. When a cached range is unknown, it first
        /// asks the device for the active range, so a range that is already correct is not switched
        /// again.
        /// </summary>
        public static void SetByValues()

        {
            if (Gvalues._SlowValues)
            {
                SlowMode();
                return;
            }

            if (Gvalues.U == 0)
            {
                Gvalues.Uenable = false;
            }
            else
            {
                Gvalues.Uenable = true;
            }

            if (Gvalues.I == 0)
            {
                Gvalues.Ienable = false;
            }
            else
            {
                Gvalues.Ienable = true;
            }

            if (Gvalues.Uenable)
            {
                SendCmd("PHASe1:VOLTage ON");
            }
            else
            {
                SendCmd("PHASe1:VOLTage OFF");
            }

            if (Gvalues.Ienable)
            {
                SendCmd("PHASe1:CURRent ON");
            }
            else
            {
                SendCmd("PHASe1:CURRent OFF");
            }


            // The frequency is formatted in the current culture and commas are then turned into
            // dots, so under a decimal-comma culture 50,5 is sent as 50.5.
            SendCmd("FREQ " + Gvalues.F.ToString().Replace(",", "."));
            if (Gvalues.Uenable)
            {
                if (Gvalues.Urozsah == -1)
                {
                    // The reply is split on commas and newlines. The first two fields are
                    // formatted "0.0" in the current culture, and every dot is then turned into a
                    // comma, so both culture styles give the same key: a reply of 23,336 becomes
                    // "23,0,336,0" and selects index 2. A short or unmatched reply leaves -1,
                    // which forces a range command below.
                    string[] rr = (SendMessage("PHAS1:VOLT:RANG?") ?? "").Split(new[] { ',', '\n' });
                    string s = rr.Length < 2 ? "" : Zapamatuj.ToFloat(rr[0]).ToString("0.0") + "," + Zapamatuj.ToFloat(rr[1]).ToString("0.0");
                    s = s.Replace('.', ',');
                    if (s == "1,0,16,0")
                    {
                        Gvalues.Urozsah = 4;
                    }

                    if (s == "2,3,33,0")
                    {
                        Gvalues.Urozsah = 1;
                    }

                    if (s == "23,0,336,0")
                    {
                        Gvalues.Urozsah = 2;
                    }

                    if (s == "56,0,1008,0")
                    {
                        Gvalues.Urozsah = 3;
                    }
                }

                // Voltage ranges are chosen as follows: above 336 gives 3, 23 to 336 gives 2,
                // above 0 up to 16 gives 4, and everything else, such as 20 or a negative value,
                // gives 1. For example, U = 10 selects 1.0..16 and U = 20 selects 2.3..33.
                if (Gvalues.U > 336)
                {
                    if (Gvalues.Urozsah != 3)
                    {
                        Gvalues.Urozsah = 3;
                        SendCmd("PHASe1:VOLTage OFF");
                        SendCmd("PHAS1:VOLT:RANG 56,1008");
                        SendCmd("PHASe1:VOLTage ON");
                        Thread.Sleep(4000);
                    }
                }
                else if (Gvalues.U >= 23)
                {
                    if (Gvalues.Urozsah != 2)
                    {
                        Gvalues.Urozsah = 2;
                        SendCmd("PHASe1:VOLTage OFF");
                        SendCmd("PHAS1:VOLT:RANG 23,336");
                        SendCmd("PHASe1:VOLTage ON");
                        Thread.Sleep(4000);
                    }
                }
                else if (Gvalues.U > 0 && Gvalues.U <= 16)
                {
                    if (Gvalues.Urozsah != 4)
                    {
                        Gvalues.Urozsah = 4;
                        SendCmd("PHASe1:VOLTage OFF");
                        SendCmd("PHAS1:VOLT:RANG 1.0,16");
                        SendCmd("PHASe1:VOLTage ON");
                        Thread.Sleep(4000);
                    }
                }
                else
                {
                    if (Gvalues.Urozsah != 1)
                    {
                        Gvalues.Urozsah = 1;
                        SendCmd("PHASe1:VOLTage OFF");
                        SendCmd("PHAS1:VOLT:RANG 2.3,33");
                        SendCmd("PHASe1:VOLTage ON");
                        Thread.Sleep(4000);
                    }
                }
            }

            SendCmd("PHASe1:VOLT:MHARmonics OFF");
            SendCmd("PHAS1:VOLT:MHAR:AMPL " + Gvalues.U.ToString(NumberFormatInfo.InvariantInfo));
            // The current query uses the same method with "0.00" formatting: a reply of 0.5,5
            // becomes "0,50,5,00", which is index 2.
            if (Gvalues.Ienable)
            {
                if (Gvalues.Irozsah == -1)
                {
                    string[] rr = (SendMessage("PHAS1:CURR:RANG?") ?? "").Split(new[] { ',', '\n' });
                    float fl1 = rr.Length < 2 ? 0f : Zapamatuj.ToFloat(rr[0]);
                    float fl2 = rr.Length < 2 ? 0f : Zapamatuj.ToFloat(rr[1]);

                    string s = fl1.ToString("0.00") + "," + fl2.ToString("0.00");
                    s = s.Replace('.', ',');
                    if (s == "0,05,0,25")
                    {
                        Gvalues.Irozsah = 0;
                    }

                    if (s == "0,05,0,50")
                    {
                        Gvalues.Irozsah = 1;
                    }

                    if (s == "0,50,5,00")
                    {
                        Gvalues.Irozsah = 2;
                    }

                    if (s == "1,00,10,00")
                    {
                        Gvalues.Irozsah = 3;
                    }

                    if (s == "2,00,21,00")
                    {
                        Gvalues.Irozsah = 4;
                    }
                }

                // Current ranges are chosen as follows: above 5 gives 4, 0.5 to 5 gives 2, 0.05 up
                // to 0.5 gives 1, and above 0 below 0.05 gives 0. Index 3 can be read back but is
                // never selected, so a device found in range 3 is switched on the next call.
                if (Gvalues.I > 5)
                {
                    if (Gvalues.Irozsah != 4)
                    {
                        Gvalues.Irozsah = 4;
                        SendCmd("PHASe1:CURRent OFF");
                        SendCmd("PHAS1:CURR:RANG 2,21");
                        SendCmd("PHASe1:CURRent ON");
                        Thread.Sleep(4000);
                    }
                }
                else if (Gvalues.I >= 0.5)
                {
                    if (Gvalues.Irozsah != 2)
                    {
                        Gvalues.Irozsah = 2;
                        SendCmd("PHASe1:CURRent OFF");

                        SendCmd("PHAS1:CURR:RANG 0.5,5");
                        SendCmd("PHASe1:CURRent ON");
                        Thread.Sleep(4000);
                    }
                }
                else if (Gvalues.I >= 0.05)
                {
                    if (Gvalues.Irozsah != 1)
                    {
                        Gvalues.Irozsah = 1;
                        SendCmd("PHASe1:CURRent OFF");

                        SendCmd("PHAS1:CURR:RANG 0.05,0.5");
                        SendCmd("PHASe1:CURRent ON");
                        Thread.Sleep(4000);
                    }
                }
                else if (Gvalues.I > 0 && Gvalues.Irozsah != 0)
                {
                    Gvalues.Irozsah = 0;
                    SendCmd("PHASe1:CURRent OFF");

                    SendCmd("PHAS1:CURR:RANG 0.05,0.25");
                    SendCmd("PHASe1:CURRent ON");
                    Thread.Sleep(4000);
                }
            }

            SendCmd("PHAS1:CURR:MHARmonics ON");
            SendCmd("PHAS1:CURR:MHAR:HARM1 " + Gvalues.I.ToString(NumberFormatInfo.InvariantInfo) + "," +
                    Gvalues.Fi.ToString(NumberFormatInfo.InvariantInfo));
            if (Gvalues.Ienable || Gvalues.Uenable)
            {
                if (Gvalues.Zapnuto)
                {
                    SendCmd("OUTPut ON");
                }
                else
                {
                    SendCmd("OUTPut OFF");
                }
            }
            else
            {
                SendCmd("OUTPut OFF");
            }
        }

        /// <summary>
        /// Clears the phase-1 harmonic tables and sets angle units to degrees and harmonic
        /// amplitudes to absolute. As a result, SHarm phases and Fi are read in degrees and SHarm
        /// values as absolute amplitudes.
        /// </summary>
        public static void ClearHarmonics()
        {
            SendCmd("PHASe1:VOLT:MHAR:CLEar");
            SendCmd("PHASe1:CURR:MHAR:CLEar");
            SendCmd("UNIT:ANGL DEG");
            SendCmd("UNIT:MHAR:CURR ABS");
            SendCmd("UNIT:MHAR:VOLT ABS");
        }

        /// <summary>
        /// Enables harmonic mode on phase 1 and sends each Uh and then each Ih entry in list order.
        /// With empty lists, only the two enable commands go out.
        /// </summary>
        public static void SetHarmonics()
        {
            SendCmd("PHASe1:VOLT:MHARmonics ON");
            SendCmd("PHASe1:CURR:MHARmonics ON");
            for (int i = 0; i < Gvalues.Uh.Count; i++)
            {
                SendCmd("PHAS1:VOLT:MHAR:HARM" + Gvalues.Uh[i]);
            }

            for (int i = 0; i < Gvalues.Ih.Count; i++)
            {
                SendCmd("PHAS1:CURR:MHAR:HARM" + Gvalues.Ih[i]);
            }
        }

        /// <summary>
        /// Sends each voltage harmonic to all three phases with 500 ms gaps. For a harmonic-1
        /// entry, the stored phase is overwritten with 0, 120 and -120 before each phase's command,
        /// so after the call Uh keeps that entry at -120. All other harmonics are sent unchanged to
        /// every phase.
        /// </summary>
        public static void SetHarmonics3PU()
        {
            SendCmd("PHASe1:VOLT:MHARmonics ON");
            SendCmd("PHASe2:VOLT:MHARmonics ON");
            SendCmd("PHASe3:VOLT:MHARmonics ON");
            for (int i = 0; i < Gvalues.Uh.Count; i++)
            {
                Thread.Sleep(500);
                if (Gvalues.Uh[i].number == 1)
                {
                    // SHarm is a struct held in a List, so the element has to be replaced whole;
                    // assigning to Uh[i].Phase would change only a copy and does not compile.
                    Gvalues.Uh[i] = new Gvalues.SHarm(1, Gvalues.Uh[i].Value, 0);
                }

                SendCmd("PHAS1:VOLT:MHAR:HARM" + Gvalues.Uh[i]);
                Thread.Sleep(500);
                if (Gvalues.Uh[i].number == 1)
                {
                    Gvalues.Uh[i] = new Gvalues.SHarm(1, Gvalues.Uh[i].Value, 120);
                }

                SendCmd("PHAS2:VOLT:MHAR:HARM" + Gvalues.Uh[i]);
                Thread.Sleep(500);
                if (Gvalues.Uh[i].number == 1)
                {
                    Gvalues.Uh[i] = new Gvalues.SHarm(1, Gvalues.Uh[i].Value, -120);
                }

                SendCmd("PHAS3:VOLT:MHAR:HARM" + Gvalues.Uh[i]);
            }
        }

        /// <summary>
        /// Switches flicker off, waits 2 s, and then sets the frequency unit, frequency, SIN or SQU
        /// shape and depth before switching flicker on. In three-phase mode, all phases are
        /// switched off first and then each is configured and enabled in turn. The single-phase
        /// path uses a global unit command instead of a per-phase one.
        /// </summary>
        public static void SetFlicker(double freq, bool CPM, double DEPTh, bool sinus, bool p3)
        {
            if (p3)
            {
                SendCmd("PHASe1:VOLT:FLIC:STAT OFF");
                SendCmd("PHASe2:VOLT:FLIC:STAT OFF");
                SendCmd("PHASe3:VOLT:FLIC:STAT OFF");
                Thread.Sleep(2000);
                SendCmd("PHASe1:VOLT:FLIC:FREQ:UNIT " + (CPM ? "CPM" : "HZ"));
                SendCmd("PHASe2:VOLT:FLIC:FREQ:UNIT " + (CPM ? "CPM" : "HZ"));
                SendCmd("PHASe3:VOLT:FLIC:FREQ:UNIT " + (CPM ? "CPM" : "HZ"));
                // Numbers are formatted in the current culture with commas turned into dots, so
                // 0,5 is sent as 0.5.
                SendCmd("PHASe1:VOLT:FLIC:FREQ " + freq.ToString().Replace(',', '.'));
                SendCmd("PHASe1:VOLT:FLIC:SHAPE " + (sinus ? "SIN" : "SQU"));
                SendCmd("PHASe1:VOLT:FLIC:DEPT " + DEPTh.ToString().Replace(',', '.'));
                SendCmd("PHASe1:VOLT:FLIC:STAT ON");
                SendCmd("PHASe2:VOLT:FLIC:FREQ " + freq.ToString().Replace(',', '.'));
                SendCmd("PHASe2:VOLT:FLIC:SHAPE " + (sinus ? "SIN" : "SQU"));
                SendCmd("PHASe2:VOLT:FLIC:DEPT " + DEPTh.ToString().Replace(',', '.'));
                SendCmd("PHASe2:VOLT:FLIC:STAT ON");
                SendCmd("PHASe3:VOLT:FLIC:FREQ " + freq.ToString().Replace(',', '.'));
                SendCmd("PHASe3:VOLT:FLIC:SHAPE " + (sinus ? "SIN" : "SQU"));
                SendCmd("PHASe3:VOLT:FLIC:DEPT " + DEPTh.ToString().Replace(',', '.'));
                SendCmd("PHASe3:VOLT:FLIC:STAT ON");
                return;
            }

            SendCmd("PHASe1:VOLT:FLIC:STAT OFF");
            Thread.Sleep(2000);
            SendCmd("UNIT:FLICker:VOLTAge:FREQuency " + (CPM ? "CPM" : "HZ"));
            SendCmd("PHASe1:VOLT:FLIC:FREQ " + freq.ToString().Replace(',', '.'));
            SendCmd("PHASe1:VOLT:FLIC:SHAPE " + (sinus ? "SIN" : "SQU"));
            SendCmd("PHASe1:VOLT:FLIC:DEPT " + DEPTh.ToString().Replace(',', '.'));
            SendCmd("PHASe1:VOLT:FLIC:STAT ON");
        }

        /// <summary>
        /// Stores the setpoints, marks output as wanted through Zapnuto and applies them with
        /// SetByValues. This overload resets Fi to 0.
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
        /// Only the voltage changes; I, F and Fi keep their previous values.
        /// </summary>
        public static void SetU(float U)
        {
            Gvalues.U = U;
            Gvalues.Zapnuto = true;
            SetByValues();
        }

        /// <summary>
        /// Clears the harmonics and switches output off without changing Zapnuto, so a later
        /// SetByValues call switches output on again if Zapnuto is still true.
        /// </summary>
        public static void Vypni()
        {
            ClearHarmonics();
            SendCmd("OUTPut OFF");
        }

        /// <summary>
        /// A reply is read only when '?' appears after the first character, as in "*IDN?". The
        /// method returns "" for commands and null when the read fails, which is why callers apply
        /// ?? "" before splitting.
        /// </summary>
        public static string SendMessage(string msg)
        {
            SendCmd(msg);
            if (msg.IndexOf('?') > 0)
            {
                return GetData();
            }

            return "";
        }
    }
}
