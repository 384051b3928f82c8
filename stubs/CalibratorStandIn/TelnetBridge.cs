// Stand-in calibrator, bridge side (part of CalibratorStandIn): the telnet serial bridge in front of the Meatest M133C, taking the COM port control blocks (RFC 2217) that MeatestNewKalibrator2 sends and answering each with the setting it now has.
using System.Collections.Generic;
using System.IO;

namespace CalibratorStandIn
{
    /// <summary>
    /// Splits what the program sends to the bridge into telnet blocks and serial data. A COM port
    /// control block IAC SB 44 &lt;command&gt; &lt;value&gt; IAC SE sets the serial line (baud rate,
    /// data bits, parity, stop bits, flow control); the bridge answers with IAC SB 44
    /// &lt;command + 100&gt; &lt;the setting&gt; IAC SE (a value of 0 only asks). IAC IAC is a data
    /// byte 255. Everything else goes on to the calibrator.
    /// </summary>
    public class TelnetBridge
    {
        const byte IAC = 0xFF, SB = 0xFA, SE = 0xF0, ComPortOption = 0x2C;

        /// <summary>
        /// The serial line behind the bridge, by command (1 baud rate, 2 data size, 3 parity,
        /// 4 stop size, 5 control), as the bridge answers them: 19200 Bd, 8 bits, no parity
        /// (1), 1 stop bit, no flow control (1) at power-on.
        /// </summary>
        public readonly Dictionary<byte, uint> Line = new Dictionary<byte, uint>
        {
            { 1, 19200 }, { 2, 8 }, { 3, 1 }, { 4, 1 }, { 5, 1 },
        };

        readonly List<byte> block = new List<byte>();
        int state;

        /// <summary>
        /// Takes count bytes; returns the serial data among them and writes the bridge's answers to answer.
        /// </summary>
        public byte[] Take(byte[] buffer, int count, MemoryStream answer)
        {
            List<byte> data = new List<byte>();
            for (int i = 0; i < count; i++)
            {
                byte b = buffer[i];
                switch (state)
                {
                    case 0: // data
                        if (b == IAC)
                        {
                            state = 1;
                        }
                        else
                        {
                            data.Add(b);
                        }
                        break;
                    case 1: // after IAC
                        if (b == IAC)
                        {
                            data.Add(b);
                            state = 0;
                        }
                        else if (b == SB)
                        {
                            block.Clear();
                            state = 2;
                        }
                        else
                        {
                            state = 0;
                        }
                        break;
                    case 2: // inside SB
                        if (b == IAC)
                        {
                            state = 3;
                        }
                        else
                        {
                            block.Add(b);
                        }
                        break;
                    case 3: // IAC inside SB
                        if (b == SE)
                        {
                            Answer(answer);
                            state = 0;
                        }
                        else
                        {
                            block.Add(b);
                            state = 2;
                        }
                        break;
                }
            }
            return data.ToArray();
        }

        void Answer(MemoryStream answer)
        {
            if (block.Count < 3 || block[0] != ComPortOption || !Line.ContainsKey(block[1]))
            {
                return;
            }
            byte command = block[1];
            uint value = 0;
            for (int i = 2; i < block.Count; i++)
            {
                value = (value << 8) | block[i];
            }
            if (value != 0)
            {
                Line[command] = value;
            }
            uint now = Line[command];
            List<byte> reply = new List<byte> { IAC, SB, ComPortOption, (byte)(command + 100) };
            byte[] v = command == 1
                ? new[] { (byte)(now >> 24), (byte)(now >> 16), (byte)(now >> 8), (byte)now }
                : new[] { (byte)now };
            foreach (byte b in v)
            {
                reply.Add(b);
                if (b == IAC)
                {
                    reply.Add(IAC);
                }
            }
            reply.Add(IAC);
            reply.Add(SE);
            answer.Write(reply.ToArray(), 0, reply.Count);
            System.Console.WriteLine("bridge: {0} = {1}", new[] { "", "baud rate", "data size", "parity", "stop size", "control" }[command], now);
        }
    }
}
