/*
 * Pairs a UDP listener with an endpoint in one mutable object.
 */
using System.Net;
using System.Net.Sockets;

namespace ENVIS.Online
{
    public class UdpState
    {
        public UdpClient Listener;
        public IPEndPoint EndPt;
    }
}
