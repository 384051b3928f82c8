/*
 * Finds devices on the local network by sending locator requests and collecting the replies. Start
 * creates two listeners, one on default ports and one on port 2323, and runs a listener thread per
 * network interface for each; both report replies to cDhcp_LocatorEvent. Locate sends a request
 * through both listeners, and the handler adds a reply to items unless an entry with the same IPs
 * value is already there. Sort orders items by IP, and Close disposes the listeners, aborts their
 * threads and clears items.
 */
using System;
using System.Collections.Generic;
using QUADETOR.Communication;
using System.Net;
using System.Threading;
using QUADETOR.Structures.ESmodule;
using QUADETOR.Structures;
using System.Net.NetworkInformation;

namespace ENVIS.Get
{
    public class Locator
    {
        private Thread[] locatorThread;
        private Thread[] locatorThread2;
        private clsDHCP cDhcp;
        private clsDHCP cDhcp2;
        public List<ESLocator> items = new List<ESLocator>();
        public Locator()
        {
        }
        public void Start()
        {
            MyETH m_eth = new MyETH();
            string myIP;
            myIP = "0.0.0.0";
            cDhcp = new clsDHCP(myIP);
            cDhcp2 = new clsDHCP(myIP);
            // The second listener uses port 2323 for both listening and sending; the first keeps
            // clsDHCP's own ports.
            cDhcp2.uPortListen = 2323;
            cDhcp2.uPortSend = 2323;            
            
            cDhcp.LocatorEvent += new clsDHCP.LocatorEventHandler(cDhcp_LocatorEvent);
            cDhcp2.LocatorEvent += new clsDHCP.LocatorEventHandler(cDhcp_LocatorEvent);
            cDhcp.cUdpL = new clsUDP[m_eth.ETH.Count];
            cDhcp2.cUdpL = new clsUDP[m_eth.ETH.Count];
            locatorThread = new Thread[m_eth.ETH.Count];
            locatorThread2 = new Thread[m_eth.ETH.Count];
            for (int i = 0; i < m_eth.ETH.Count; i++)
            {
                myIP = m_eth.ETH[i].unicast[0].IPs;
                locatorThread[i] = new Thread(new ParameterizedThreadStart(cDhcp.StartLocatorServer));
                locatorThread[i].Start(myIP + "|" + i);

                locatorThread2[i] = new Thread(new ParameterizedThreadStart(cDhcp2.StartLocatorServer));
                locatorThread2[i].Start(myIP + "|" + i);
            }

        }
        public void Close()
        {
            try
            {
                // Close does nothing once cDhcp is null, so a second call is harmless; exceptions
                // during cleanup are ignored.
                if (cDhcp != null)
                {
                    cDhcp.Dispose();
                    cDhcp = null;
                    if (cDhcp2 != null)
                    {
                        cDhcp2.Dispose();
                        cDhcp2 = null;
                    }
                    for (int i = 0; i < locatorThread.Length; i++)
                    {
                        if (locatorThread[i] != null)
                        {
                            locatorThread[i].Abort();
                        }
                        locatorThread[i] = null;
                    }
                    for (int i = 0; i < locatorThread2.Length; i++)
                    {
                        if (locatorThread2[i] != null)
                        {
                            locatorThread2[i].Abort();
                        }
                        locatorThread2[i] = null;
                    }
                    items.Clear();
                }
            }
            catch (Exception)
            {                
            }
        }
        /// <summary>
        /// Needs Start to have run and Close not to have run, since both listeners are used
        /// directly.
        /// </summary>
        public void Locate()
        {
            cDhcp.SendLocatorMessage();
            cDhcp2.SendLocatorMessage();
        }
        void cDhcp_LocatorEvent(clsDHCP cDhcp, byte[] Data, IPEndPoint RIpEndPoint)
        {
            // Replies shorter than 14 bytes are dropped before parsing.
            if (Data == null || Data.Length < 14) return;
            ESLocator esl = new ESLocator(new ByteArray(Data, 0, Data.Length));

            // Replies arrive on listener threads, so the duplicate check and the add run under a
            // lock on items; when IPs matches an existing entry, the first entry is kept.
            lock (items)
            {
                foreach (ESLocator w in items)
                {
                    if (w.IPs == esl.IPs)
                    {
                        return;
                    }
                    
                }
                items.Add(esl);
            }
        }        
        private int SortItems(ESLocator a,ESLocator b)
        {
            if (a == b) {  return 0;}

            // Splits the 32-bit IP into octets from the most significant byte, so 0x0A000005 sorts
            // before 0x0A000010 because the last octet 0x05 is below 0x10.
            uint A1 = (a.IP & 0xFF000000) >> 24;
            uint A2 = (a.IP & 0X00FF0000) >> 16;
            uint A3 = (a.IP & 0x0000FF00) >> 8;
            uint A4 = (a.IP & 0x000000FF);
            uint B1 = (b.IP & 0xFF000000) >> 24;
            uint B2 = (b.IP & 0X00FF0000) >> 16;
            uint B3 = (b.IP & 0x0000FF00) >> 8;
            uint B4 = (b.IP & 0x000000FF);
            if (A1 < B1) return -1;
            if (A1 > B1) return  1;
            if (A2 < B2) return -1;
            if (A2 > B2) return 1;
            if (A3 < B3) return -1;
            if (A3 > B3) return 1;
            if (A4 < B4) return -1;
            if (A4 > B4) return 1;
            
            return -1;
        }
        public void Sort()
        {
            items.Sort(this.SortItems);
        }
    }
}
