/*
 * Drives a calibrator reached over TCP port 23 through a telnet link to a serial line, sending
 * text commands through one shared channel stored in Globls.cm. OpenPort_Int creates that channel,
 * sets up the remote serial line with telnet subnegotiation frames and checks the identification
 * reply. All later SendCmd and GetData calls go through that channel. Setpoints are stored in
 * static Gvalues and applied by SetByValues as a single-phase or, when Phase3 is set, a
 * three-phase command sequence, followed by an output on or off command.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Management;

using System.Net.Sockets;

using QUADETOR.Lib;


namespace QUADETOR.Structures.Calibrators
{
    public class MeatestNewKalibrator2
    {
        public class Globls
        {
            public static bool connected = false;
           
            /// <summary>
            /// Replaced on every OpenPort_Int call; the previous channel is closed first.
            /// </summary>
            public static QUADETOR.Communication.AbstractChannel cm;
        }//Globls

        public class Gvalues
        {
            public static float U = 230;
            public static float I = 0.5f;
            public static float F = 50;
            public static float Fi = 0;
            public static bool Uenable = true;
            public static bool Ienable = true;
            public static bool Zapnuto = false;
            public static int Urozsah = -1;
            public static int Irozsah = -1;
            /// <summary>
            /// Selects the PACE three-phase command set in SetByValues instead of the single-phase
            /// PAC commands.
            /// </summary>
            public static bool Phase3=false;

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
                public override string ToString()
                {
                    // Formats with the current culture and then turns ',' into '.', so a
                    // comma-decimal culture still yields '.' decimals, e.g. "3 2.5,90".
                    return number.ToString() + " " + Value.ToString().Replace(',', '.') + "," + Phase.ToString().Replace(',', '.');
                }
            }//SHarm

            public static System.Collections.Generic.List<SHarm> Uh = new System.Collections.Generic.List<SHarm>();

            public static System.Collections.Generic.List<SHarm> Ih = new System.Collections.Generic.List<SHarm>();
        }//Gvalues

        /// <summary>
        /// Returns exactly what OpenPort_Int returns.
        /// </summary>
        public static bool OpenPort(int Addr, string ip)
        {
            if (OpenPort_Int(Addr, ip))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates a new TCP channel on port 23 with 2000 ms connection and byte timeouts. It then
        /// configures the serial line and checks that the identification reply contains a fixed
        /// vendor name.
        /// </summary>
        public static bool OpenPort_Int(int Addr, string IP)
        {

            if (Globls.cm != null)
                Globls.cm.close(null);
            Globls.cm = new QUADETOR.Communication.TcpIpIO(IP, 23);
            Globls.cm.Timeout_Connection = 2000;
            Globls.cm.Timeout_Byte = 2000;

            try{
                Globls.cm.open(null);
                // Each setting is framed as telnet IAC SB COM_PORT_OPTION <setting> <value> IAC
                // SE; the four bytes after SET_BAUDRATE carry the rate.
                const byte PN = 0xFF, SE = 0xF0, SB = 0xFA, COM_PORT_OPTION = 0x2C, SET_BAUDRATE = 0x01;
                // 19200 Bd
                byte[] BaudRate = {PN, SB, COM_PORT_OPTION, SET_BAUDRATE, 0, 0, 75, 0, PN, SE};
                Globls.cm.write(null, new MessageQuadetorLong(BaudRate));
                // Reads the reply so it is consumed; the result is discarded.
                GetData();
                const byte SET_DATASIZE = 0x02, SET_PARITY = 0x03, SET_STOPSIZE = 0x04, SET_CONTROL = 0x05, DATA8 = 8, PARNON = 1, STOP1 = 1, NOFLOW = 1;
                // Data size, parity, stop size and control go out in one write, each as its own
                // framed setting.
                byte[] SerialSettings = { PN, SB, COM_PORT_OPTION, SET_DATASIZE, DATA8, PN, SE,
                                         PN, SB, COM_PORT_OPTION, SET_PARITY, PARNON, PN, SE,
                                         PN, SB, COM_PORT_OPTION, SET_STOPSIZE, STOP1, PN, SE,
                                         PN, SB, COM_PORT_OPTION, SET_CONTROL, NOFLOW, PN, SE };
                Globls.cm.write(null, new MessageQuadetorLong(SerialSettings));
                GetData();
                
                // Switches to remote mode and asks for identification in one line. A null reply or
                // one without the vendor name closes the channel and fails.
                SendCmd("SYST:REM;*IDN?");
                string slozka = GetData();
                if (slozka == null || slozka.IndexOf("MEATEST") < 0) {
                    Globls.cm.close(null);
                    Globls.connected = false;
                    return false;
                }

                Globls.connected = true;
                return true;
            }
            catch (Exception){
                return false;
            }
        }

        public static void SendCmd(string Cmd)
        {
            // Null or empty commands are dropped. Write errors are passed on to the caller;
            // the channel reports a failed write by returning false.
            if (string.IsNullOrEmpty(Cmd))
                return;
            Cmd += '\n';

            if (!Globls.cm.write(null, QUADETOR.Lib.Zapamatuj.StringToQuadetorLong(Cmd)))
                throw new System.IO.IOException("Calibrator write failed: " + Cmd.Trim());
        }

        /// <summary>
        /// Reads everything available from the channel; returns null when nothing comes back or the
        /// read throws.
        /// </summary>
        public static string  GetData()
        {
            try
            {
                ByteArray response = Globls.cm.readAllData(null, true);
                if (response == null)
                    return null;
                return QUADETOR.Lib.Zapamatuj.ByteArrayToString(response);
            }
            catch (Exception ex){
                return null;
            }
        }

        /// <summary>
        /// Connects only when not already connected, using a fixed address; the result of OpenPort
        /// is ignored.
        /// </summary>
        public static void Open()
        {
            if (!Globls.connected){
                OpenPort(0,"10.0.7.60");
            }
        }

        /// <summary>
        /// Exceptions are ignored, for example when no channel was ever created.
        /// </summary>
        public static void Close()
        {
            try
            {
                Globls.cm.close(null);
                Globls.connected = false;
            }
            catch (Exception ex) {}
        }

        /// <summary>
        /// Accepts only digits, signs, '.', ',', 'E' and 'e'; any other character, or a null or
        /// empty string, throws. Text before 'E' is parsed as the mantissa and text after it as the
        /// exponent, each with '.' turned into ','. The result is mantissa * 10^exponent; without
        /// an 'E' the exponent is 0.
        /// </summary>
        private static float MeatestStringToFloat(string s)
        {
            if (string.IsNullOrEmpty(s))
                throw new Exception();


            int strlen = s.Length;
            char c;
            bool exponent = false;
            string exponent_str = "";
            float multiplier=0, multi2=0;

            for (int i = 0; i < strlen; i++)
            {
                c = s[i];
                if ((c >= '0' && c <= '9') || (c == ',') || (c == '.') || (c == 'E') || (c == 'e') || (c=='+') || (c=='-'))
                {
                    if (c == 'E' || c == 'e')
                    {
                        exponent = true;
                        exponent_str =exponent_str.Replace('.', ',');
                        multiplier = Convert.ToSingle(exponent_str);
                        exponent_str = "";
                        continue;
                    }

                    exponent_str += c;

                    continue;
                }
                throw new Exception();
            }
            exponent_str = exponent_str.Replace('.', ',');
            if (exponent)
            {
                multi2 = Convert.ToSingle(exponent_str);
            }
            else
            {
                multiplier = Convert.ToSingle(exponent_str);
                multi2 = 0;
            }
            return multiplier * (float)Math.Pow(10, multi2);
        }

        /// <summary>
        /// Resets Fi to 0 and sets Zapnuto, so SetByValues ends with the output on.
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
        /// Works independently of Gvalues: it sends energy voltage, current and time, then switches
        /// the output on.
        /// </summary>
        public static void SetEnergy(float U, float I, float t)
        {
            SendCmd("SYST:REM");
            SendCmd("EAC:VOLT " + U.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            SendCmd("EAC:CURR " + I.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            SendCmd("EAC:TIME " + t.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            SendCmd("OUTP:STAT ON");
        }

        public static void SetByValues()
        {
            SendCmd("SYST:REM");
            if (Gvalues.Phase3)
            {
                SendCmd("PACE:FREQ " + Gvalues.F.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                SendCmd("PACE:VOLT2 " + Gvalues.U.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                SendCmd("PACE:VOLT1 " + Gvalues.U.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                SendCmd("PACE:VOLT3 " + Gvalues.U.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                SendCmd("PACE:CURR1 " + Gvalues.I.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                SendCmd("PACE:CURR2 " + Gvalues.I.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                SendCmd("PACE:CURR3 " + Gvalues.I.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                SendCmd("PACE:CURR1:ENAB ON");
                SendCmd("PACE:CURR2:ENAB ON");
                SendCmd("PACE:CURR3:ENAB ON");
                System.Threading.Thread.Sleep(1000);
            }
            else
            {
                SendCmd("PAC:FREQ " + Gvalues.F.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));

                SendCmd("OUTP:CURC OFF");
                SendCmd("PAC:VOLT " + Gvalues.U.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                SendCmd("PAC:CURR " + Gvalues.I.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                SendCmd("PAC:PHAS " + Gvalues.Fi.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            }

            if (Gvalues.Zapnuto)
            {
                SendCmd("OUTP:STAT ON");
            }
            else
            {
                SendCmd("OUTP:STAT OFF");
            }
            if (Gvalues.Phase3)
            {
                System.Threading.Thread.Sleep(10000);
            }
        }

        /// <summary>
        /// Switches the output off and then returns the instrument to local control; Gvalues is not
        /// changed.
        /// </summary>
        public static void Vypni()
        {
            SendCmd("OUTP:STAT OFF");
            SendCmd("SYST:LOC");
        }

        /// <summary>
        /// Reads a reply only when '?' appears after the first character; a failed write throws
        /// before any read.
        /// </summary>
        public static string SendMessage(string msg)
        {
            SendCmd(msg);
            if (msg.IndexOf('?') > 0)
                return GetData();
            return "";
        }
    }//MeatestNewKalibrator2
}//namespace
