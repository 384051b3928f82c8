using System;
using System.Net;
using System.Threading;

namespace ENVIS.Get
{
    /// <summary>
    /// UDP locator and address assignment ("DHCP") over broadcasts, port 23 unless set otherwise.
    /// StartLocatorServer listens on one interface; every datagram received there is passed to
    /// LocatorEvent. SendLocatorMessage broadcasts the locator request on every listening interface.
    /// </summary>
    public class clsDHCP : IDisposable
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(clsDHCP));
        public delegate void LocatorEventHandler(clsDHCP cDhcp, byte[] Data, IPEndPoint RIpEndPoint);
        public event LocatorEventHandler LocatorEvent;

        /// <summary>
        /// Locator request, the same bytes UdpIO.Locator_Locate sends.
        /// </summary>
        public static readonly byte[] LocatorMessage = new byte[] { 0xFF, 0x04, 0x12, 0xEB };

        public string MyIP;
        public int uPortListen = 23;
        public int uPortSend = 23;
        /// <summary>
        /// Socket of a set-ip run.
        /// </summary>
        public clsUDP cUdp;
        /// <summary>
        /// One socket per interface, filled by StartLocatorServer.
        /// </summary>
        public clsUDP[] cUdpL;
        private bool disposed = false;

        public clsDHCP(string myIP)
        {
            MyIP = myIP;
        }

        /// <summary>
        /// Thread body. The argument is "address|interface index": a socket is bound to that address
        /// and kept in cUdpL[index], then every datagram it receives is reported until Dispose.
        /// </summary>
        public void StartLocatorServer(object o)
        {
            string[] p = ((string)o).Split('|');
            int i = Convert.ToInt32(p[1]);
            clsUDP u;
            try
            {
                u = new clsUDP(uPortListen, uPortSend, p[0]);
                cUdpL[i] = u;
            }
            catch (Exception ex)
            {
                log.Debug(ex);
                return;
            }
            while (!disposed)
            {
                try
                {
                    IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                    byte[] data = u.ReceiveData(ref remote);
                    LocatorEvent?.Invoke(this, data, remote);
                }
                catch (Exception ex)
                {
                    if (disposed)
                        return;
                    log.Debug(ex);
                    Thread.Sleep(100);
                }
            }
        }

        public void SendLocatorMessage()
        {
            if (cUdpL == null)
                return;
            foreach (clsUDP u in cUdpL)
            {
                if (u == null)
                    continue;
                try
                {
                    u.SendData(LocatorMessage);
                }
                catch (Exception ex)
                {
                    log.Debug(ex);
                }
            }
        }

        public void Dispose()
        {
            disposed = true;
            if (cUdp != null)
                cUdp.Dispose();
            if (cUdpL != null)
                foreach (clsUDP u in cUdpL)
                    if (u != null)
                        u.Dispose();
        }
    }
}
