using System;
using System.Net;
using System.Net.Sockets;
using QUADETOR.Communication;

namespace ENVIS.Get
{
    /// <summary>
    /// One UDP socket for the locator and set-ip broadcasts: bound to the given local address and
    /// listen port, sending to the broadcast address on the send port.
    /// </summary>
    public class clsUDP : IDisposable
    {
        public int PortListen;
        public int PortSend;
        public string IP;
        public MyUdpClient client;

        public clsUDP(int portListen, int portSend, string ip)
        {
            PortListen = portListen;
            PortSend = portSend;
            IP = ip;
            client = new MyUdpClient();
            // Both locators and a set-ip run may share the port on one interface.
            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            client.Client.Bind(new IPEndPoint(IPAddress.Parse(ip), portListen));
        }

        /// <summary>
        /// Sends the datagram to 255.255.255.255 on the send port.
        /// </summary>
        public void SendData(byte[] data)
        {
            client.Send(data, data.Length, new IPEndPoint(IPAddress.Broadcast, PortSend));
        }

        /// <summary>
        /// Blocks until a datagram arrives; the sender is returned in remote.
        /// </summary>
        public byte[] ReceiveData(ref IPEndPoint remote)
        {
            return client.Receive(ref remote);
        }

        public void Dispose()
        {
            try
            {
                client.Close();
            }
            catch
            {
            }
        }
    }
}
