/*
 * Finds devices on the local network by UDP broadcast. Locator_Locate binds port 23 on all
 * interfaces and broadcasts a fixed four-byte probe to port 23. After one second it reads every
 * queued datagram and turns each one of at least 20 bytes into an ESLocator. Locator_Lisen binds
 * the same port and keeps collecting such datagrams in a loop with one-second pauses. Any
 * exception ends either method quietly, so Locator_Locate returns whatever it had gathered,
 * possibly an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUADETOR.Structures.ESmodule;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using QUADETOR.Structures;

namespace QUADETOR.Communication
{
    public class UdpIO
    {
        /// <summary>
        /// Only replies that arrive during the one-second wait are returned, because the read loop
        /// stops as soon as Available reaches zero.
        /// </summary>
        public static List<ESLocator> Locator_Locate()
        {
            List<ESLocator> ret = new List<ESLocator>();
            try
            {
                Socket S = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                IPEndPoint ipLocal = new IPEndPoint(IPAddress.Any, 23);
                // Binding port 23 on all interfaces lets replies addressed to that port be
                // received. If the bind throws, the empty catch leaves the list empty.
                S.Bind(ipLocal);
                S.ReceiveTimeout = 3000;
                S.SendTimeout = 3000;
                S.EnableBroadcast = true;
                byte[] bb = new byte[4] { 0xFF, 0x04, 0x12, 0xEB};

                S.SendTo(bb, new IPEndPoint(IPAddress.Broadcast, 23));
                Thread.Sleep(1000);
                EndPoint ipSendere = ipLocal;
                byte[] bytes = new byte[1024];
                int bytesSend = 0;
                while(S.Available>0)
                {
                    bytesSend = S.ReceiveFrom(bytes, ref ipSendere);
                    // Shorter datagrams are skipped. The reused buffer is wrapped using only its
                    // first bytesSend bytes.
                    if (bytesSend >= 20)
                    {
                        ESLocator locator = new ESLocator(new ByteArray(bytes, 0, bytesSend));
                        ret.Add(locator);
                    }
                }
                S.Close();
            }
            catch(Exception)
            {
            }
            return ret;
        }

        public static void Locator_Lisen()
        {
            List<ByteArray> ret = new List<ByteArray>();
            try
            {
                Socket S = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                IPEndPoint ipLocal = new IPEndPoint(IPAddress.Any, 23);
                S.Bind(ipLocal);
                S.ReceiveTimeout = 3000;
                S.SendTimeout = 3000;
                S.EnableBroadcast = true;
                Thread.Sleep(1000);
                EndPoint ipSendere = ipLocal;
                byte[] bytes = new byte[1024];
                int bytesSend = 0;
                while (true)
                {
                    while (S.Available > 0)
                    {
                        bytesSend = S.ReceiveFrom(bytes, ref ipSendere);
                        if (bytesSend >= 20)
                            ret.Add(new ByteArray(bytes, 0, bytesSend));
                    }
                    Thread.Sleep(1000);
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
