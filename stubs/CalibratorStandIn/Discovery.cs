// Stand-in calibrator, discovery side (part of CalibratorStandIn): answers the UDP broadcast on port 3040 by which FlukeKalibrator.OpenPort looks for the calibrator's network interface.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CalibratorStandIn
{
    /// <summary>
    /// FlukeKalibrator.OpenPort sends 90 0 92 55 FF FF FF FF FF FF 0 0 from port 3040 of each
    /// Ethernet or wireless interface to the broadcast address and takes the sender of the first
    /// 76- or 152-byte answer as the calibrator, which it then opens on TCP port 1234. The program
    /// reads nothing but the answer's length; this one carries the request's first four bytes,
    /// the stand-in's address and TCP port and its identity, in 76 bytes.
    /// </summary>
    public static class Discovery
    {
        public const int Port = 3040;

        public static void Start(IPAddress address, int tcpPort, string identity)
        {
            UdpClient udp = new UdpClient(new IPEndPoint(address, Port));
            Console.WriteLine("discovery on udp {0}:{1}", address, Port);
            new Thread(() =>
            {
                while (true)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] request = udp.Receive(ref from);
                    if (request.Length != 12 || request[0] != 90 || request[1] != 0 || request[2] != 92 || request[3] != 55)
                    {
                        continue;
                    }
                    byte[] answer = new byte[76];
                    Array.Copy(request, answer, 4);
                    Array.Copy(address.GetAddressBytes(), 0, answer, 4, 4);
                    answer[8] = (byte)(tcpPort >> 8);
                    answer[9] = (byte)tcpPort;
                    byte[] idn = Encoding.ASCII.GetBytes(identity);
                    Array.Copy(idn, 0, answer, 10, Math.Min(idn.Length, answer.Length - 10));
                    udp.Send(answer, answer.Length, from);
                    Console.WriteLine("discovery: answered {0}", from);
                }
            }) { IsBackground = true }.Start();
        }
    }
}
