/*
 * Holds licence data passed between parts of the system and checks whether it belongs to this
 * machine. VerifyMAC gets the local adapters' physical addresses from GetMacs, which keeps only
 * adapter types accepted by SelectMac, and tests them against the stored MACs. SetVoidTime keeps
 * one expiry marker, ten days ahead in UTC, inside ListVersionInfo.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace QUADETOR.Remoting.Structures
{
    public class LicStruct
    {
        /// <summary>
        /// A single static logger shared by all instances; here it records failures while
        /// enumerating adapters.
        /// </summary>
        public static readonly ILog log = LogManager.GetLogger(typeof(LicStruct));
        public List<byte[]> MACs { get; set; }

        public List<uint[]> ReqDevices { get; set; }

        public List<uint[]> LicensedDevices { get; set; }

        public int RemovedLicenses { get; set; }
        public List<string> ListVersionInfo { get; set; }

        /// <summary>
        /// Returns true as soon as any stored address matches any local one, byte for byte, over
        /// the stored address's length. It returns false when either list is null or empty, so a
        /// licence with no MACs never verifies.
        /// </summary>
        public bool VerifyMAC()
        {
            List<byte[]> myMacs = GetMacs();
            if ((myMacs == null) || (myMacs.Count == 0) || (MACs == null) || (MACs.Count == 0)) return false;

            bool found;

            foreach (byte[] mac in MACs)
            {
                foreach (byte[] myMAC in myMacs)
                {
                    found = true;
                    for (int i = 0; i <mac.Length; i++)
                    {
                        if (mac[i] != myMAC[i])
                        {
                            found = false; 
                            break; 
                        }
                    }
                    if (found) return true;
                }
                if (myMacs.Contains(mac)) return true;
            }
            return false;
        }

        /// <summary>
        /// Ensures ListVersionInfo exists, drops a previous expiry marker and appends a fresh one.
        /// </summary>
        public void SetVoidTime()
        {
            if (ListVersionInfo == null) ListVersionInfo = new List<string>();
            string Old = string.Empty;
            // Only the first entry carrying the marker is removed, so a list that already holds
            // two keeps one old marker beside the new one.
            foreach (string str in ListVersionInfo) //kompatibilita - odstraneni starych void casu
            {
                if (str.StartsWith("#$VOIDTIME$#"))
                {
                    Old = str;
                    break;
                }
            }
            if(Old != string.Empty) ListVersionInfo.Remove(Old);
            // The timestamp uses the "u" pattern (universal sortable, ending in Z) and is taken
            // ten days after the current UTC time.
            ListVersionInfo.Add(string.Format("#$VOIDTIME$#{0:u}", DateTime.Now.ToUniversalTime().AddDays(10)));
        }

        /// <summary>
        /// Enumerates adapters once, then builds the address list up to three times while it stays
        /// empty. An exception during a pass discards that pass's partial results. If enumeration
        /// itself fails, the error is logged and an empty list is returned.
        /// </summary>
        private List<byte[]> GetMacs()
        {
            NetworkInterface[] nis = null;

            try 
            { 
                nis = NetworkInterface.GetAllNetworkInterfaces(); 
            }
            catch(Exception ex) 
            { 
                log.Error(ex); 
            }

            List<byte[]> ret = new List<byte[]>();
            int TimeoutCount = 0;
            if (nis != null)
                while (ret.Count == 0 && TimeoutCount < 3)
                {
                    try
                    {
                        foreach (NetworkInterface ni in nis)
                        {
                            if (SelectMac(ni))
                            {
                                byte[] mac = ni.GetPhysicalAddress().GetAddressBytes();
                                // Addresses of zero or one byte are skipped, which drops adapters
                                // that report no physical address.
                                if (mac.Length > 1) ret.Add(mac);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        ret.Clear();
                        log.Error(e);
                    }
                    TimeoutCount++;
                }

            return ret;
        }

        /// <summary>
        /// Accepts wired Ethernet, wireless, DSL, ISDN and modem adapters. Loopback, tunnel and
        /// every other type are rejected, so their addresses never count as this machine's.
        /// </summary>
        private bool SelectMac(NetworkInterface ni)
        {
            if (
                ni.NetworkInterfaceType == NetworkInterfaceType.AsymmetricDsl ||
                ni.NetworkInterfaceType == NetworkInterfaceType.BasicIsdn ||
                ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet3Megabit ||
                ni.NetworkInterfaceType == NetworkInterfaceType.FastEthernetFx ||
                ni.NetworkInterfaceType == NetworkInterfaceType.FastEthernetT ||
                ni.NetworkInterfaceType == NetworkInterfaceType.GenericModem ||
                ni.NetworkInterfaceType == NetworkInterfaceType.GigabitEthernet ||
                ni.NetworkInterfaceType == NetworkInterfaceType.Isdn ||
                ni.NetworkInterfaceType == NetworkInterfaceType.PrimaryIsdn ||
                ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                return true;
            return false;

        }

    }


    
}
