/*
 * Takes a snapshot of the machine's active wired and Wi-Fi adapters and answers whether an IP
 * address or MAC belongs to this machine. MyETH.Refresh, which the constructor calls, rebuilds ETH
 * from the network interfaces that are up and then flattens their IPv4 unicast addresses into
 * IPlist. CompareIPwithMines and IsMyMAC read only these cached lists, so their answers reflect
 * the last Refresh. MyEthInterface holds one adapter's description, MAC, gateways and masked
 * unicast addresses, and formats them for display.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;

using log4net;

using QUADETOR.Lib.Components;
using Resources;


namespace QUADETOR.Communication
{
    public class MyEthInterface
    {
        public string Description;
        public PhysicalAddress MAC;
        public List<MyIP> gateway = new List<MyIP>();
        public List<MyIP> unicast = new List<MyIP>();

        /// <summary>
        /// Puts a colon after each pair of hex digits in the separator-less PhysicalAddress text.
        /// For "001A2B3C4D5E", i=0 adds "00" and ':'; i=10 adds "5E" but no colon, because 10 is
        /// not below 12-2. The result is "00:1A:2B:3C:4D:5E". Lines end with "\n\r", and gateways
        /// are not printed.
        /// </summary>
        public override string ToString()
        {
            string mac = MAC.ToString();
            string m = "";
            for (int i = 0; i < mac.Length; i = i + 2)
            {
                m += mac[i];
                if (i < mac.Length - 1)
                {
                    m += mac[i + 1];
                }
                if (i < mac.Length - 2)
                {
                    m += ":";
                }
            }

            string S = GlobalTR.Description + ": " + Description + "\n\r";
            S += "MAC: " + m + "\n\r";
            for (int i = 0; i < unicast.Count; i++)
            {
                S += "IP: " + unicast[i].IPs + "\n\r" + GlobalTR.Mask + ": " + unicast[i].Masks + "\n\r";
            }

            return S;
        }
    }

    public class MyETH
    {
        public List<MyEthInterface> ETH = new List<MyEthInterface>();
        public List<MyIP> IPlist = new List<MyIP>();
        public MyETH()
        {
            Refresh();
        }
        public void Refresh()
        {
            // Both lists are cleared first, so repeated calls replace the previous snapshot
            // instead of appending to it.
            ETH.Clear();
            IPlist.Clear();
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            foreach (var item in nics)
            {
                // Only adapters that are up and of the listed Ethernet or 802.11 types are kept.
                // Loopback, tunnel and all other types are skipped.
                if (item.OperationalStatus == OperationalStatus.Up)
                {
                    // Interesantes = Ethernet - FastEthernetFx - #Ethernet3Megabit - 
                    //                FastEthernetT - GigabitEthernet - Wireless80211
                    if ((item.NetworkInterfaceType == NetworkInterfaceType.Ethernet) ||
                      (item.NetworkInterfaceType == NetworkInterfaceType.Ethernet3Megabit) ||
                      (item.NetworkInterfaceType == NetworkInterfaceType.FastEthernetFx) ||
                      (item.NetworkInterfaceType == NetworkInterfaceType.FastEthernetT) ||
                      (item.NetworkInterfaceType == NetworkInterfaceType.GigabitEthernet) ||
                      (item.NetworkInterfaceType == NetworkInterfaceType.Wireless80211))
                    {
                        MyEthInterface eth = new MyEthInterface();
                        eth.Description = item.Description;
                        eth.MAC = item.GetPhysicalAddress();
                        MyIP ip, mask;
                        List<MyIP> gw = new List<MyIP>();
                        List<MyIP> uni = new List<MyIP>();
                        foreach (GatewayIPAddressInformation gateway in item.GetIPProperties().GatewayAddresses)
                        {
                            ip = new MyIP(gateway.Address);
                            // MyIP sets Valid only for parseable IPv4 addresses, so IPv6 gateways
                            // and addresses are dropped here.
                            if (ip.Valid) { gw.Add(ip); }
                        }
                        foreach (UnicastIPAddressInformation unicast in item.GetIPProperties().UnicastAddresses)
                        {
                            ip = new MyIP(unicast.Address);
                            if (ip.Valid)
                            {
                                // IPv4Mask is the subnet mask of this unicast entry. It is
                                // attached so that MyIP.Compare can later decide subnet
                                // membership.
                                mask = new MyIP(unicast.IPv4Mask);
                                ip.SetMask(mask);
                                uni.Add(ip);
                            }
                        }
                        eth.gateway = gw;
                        eth.unicast = uni;
                        ETH.Add(eth);
                    }
                }
            }
            // IPlist is derived from ETH, so it has to be rebuilt after ETH is filled.
            IPlist = GetMyIpAddress();
        }

        public List<MyIP> GetMyIpAddress()
        {
            List<MyIP> ip = new List<MyIP>();
            foreach (MyEthInterface eth in ETH)
            {
                foreach (MyIP u in eth.unicast)
                {
                    ip.Add(u);
                }
            }
            return ip;
        }
        public string[] GetMACs()
        {
            string[] macs = new string[ETH.Count];
            for (int i = 0; i < macs.Length; i++)
            {
                macs[i] = ETH[i].MAC.ToString();
            }
            return macs;
        }
        /// <summary>
        /// Returns true when ip is in the same subnet as any local address under MyIP.Compare's
        /// octet rule, not only on an exact match. An empty IPlist gives false.
        /// </summary>
        public bool CompareIPwithMines(MyIP ip)
        {
            foreach (MyIP m in IPlist)
            {
                if (MyIP.Compare(m, ip)) { return true; }
            }
            return false;
        }
        /// <summary>
        /// Compares against PhysicalAddress.ToString output, which has no separators. A
        /// colon-formatted MAC, like the one MyEthInterface.ToString prints, will not match.
        /// </summary>
        public bool IsMyMAC(string mac)
        {
            string[] macs = GetMACs();
            foreach (string s in macs)
            {
                if (s == mac) { return true; }
            }
            return false;
        }

        public override string ToString()
        {
            string S = "";
            foreach (MyEthInterface eth in ETH)
            {
                S += eth.ToString();
                S += "\n\r";
            }
            return S;
        }
    }
}
