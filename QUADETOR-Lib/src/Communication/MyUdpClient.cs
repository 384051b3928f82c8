/*
 * Creates UdpClient sockets that may send to broadcast addresses. DontRoute makes them skip the
 * routing table, so datagrams reach only directly attached networks; the second constructor also
 * binds to the given local endpoint.
 */
using System.Net;
using System.Net.Sockets;

namespace QUADETOR.Communication
{
    public class MyUdpClient : UdpClient
    {
        public MyUdpClient() : base()
        {
            Socket s = Client;
            s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
            s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontRoute, 1);
        }

        public MyUdpClient(IPEndPoint ipLocalEndPoint) : base(ipLocalEndPoint)
        {
            Socket s = Client;
            s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
            s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontRoute, 1);
        }
    }
}
