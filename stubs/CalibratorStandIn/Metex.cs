// Stand-in METEX multimeter (part of CalibratorStandIn): sends its reading as the 14-byte text frames that TesterMainForm's METEX reader takes from serial port "COM27".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CalibratorStandIn
{
    /// <summary>
    /// TesterMainForm.nactidata opens "COM27" at 1200 Bd, 7 data bits, 2 stop bits, DTR on,
    /// sends nothing and reads lines ending with CR; each line splits on spaces into the function,
    /// the value (invariant culture) and the unit. The meter sends one frame per interval: the
    /// function in two characters, the value right-aligned with four digits, the unit, CR
    /// ("AC  230.4   V\r"). The reading is what was given (-value) or last typed on the console.
    /// </summary>
    public class Metex
    {
        public float Value;
        public readonly string Mode;
        public readonly string Unit;
        public readonly int Interval;

        public Metex(float value, string mode, string unit, int interval)
        {
            Value = value;
            Mode = mode;
            Unit = unit;
            Interval = interval;
        }

        /// <summary>
        /// One frame of the present reading.
        /// </summary>
        public string Frame()
        {
            float a = Math.Abs(Value);
            string format = a < 10 ? "0.000" : a < 100 ? "0.00" : a < 1000 ? "0.0" : "0";
            string value = Value.ToString(format, CultureInfo.InvariantCulture);
            return Mode.PadRight(2).Substring(0, 2) + " " + value.PadLeft(6) + " " + Unit.PadLeft(3) + "\r";
        }

        public void Serve(TcpClient client)
        {
            NetworkStream ns = client.GetStream();
            while (true)
            {
                byte[] frame = Encoding.ASCII.GetBytes(Frame());
                ns.Write(frame, 0, frame.Length);
                Thread.Sleep(Interval);
            }
        }

        /// <summary>
        /// A number typed on the console becomes the reading.
        /// </summary>
        public void ReadConsole()
        {
            string s;
            while ((s = Console.ReadLine()) != null)
            {
                float v;
                if (float.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                {
                    Value = v;
                    Console.WriteLine("reading {0}", Frame().TrimEnd('\r'));
                }
            }
        }
    }
}
