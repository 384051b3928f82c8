/*
 * Holds an IPv4 address and an optional subnet mask as four bytes plus dotted text, and decides
 * whether two such addresses share a subnet. An instance is built from an IPAddress, given a mask
 * through SetMask, and then compared with the static Compare.
 */
using System;
using System.Net;
using System.Net.Sockets;

using log4net;


namespace QUADETOR.Communication
{
    public class MyIP
    {
        public static readonly ILog log = LogManager.GetLogger(typeof(MyIP));

        public bool Valid;
        public bool ValidMask;
        public byte[] IP = new byte[4];
        public string IPs = "";
        public byte[] Mask = new byte[4];
        public string Masks = "";


        /// <summary>
        /// Any non-IPv4 address, or text that does not split into four byte-sized parts, leaves
        /// Valid false and all octets zero. A conversion failure is logged and resets the octets to
        /// zero.
        /// </summary>
        public MyIP(IPAddress ip)
        {
            if (ip.AddressFamily != AddressFamily.InterNetwork) { return; }
            string sip = ip.ToString();
            if (string.IsNullOrEmpty(sip)) { return; }
            string[] sparts = sip.Split(new char[] { '.' });
            if (sparts.Length != 4) { return; }

            try
            {
                IP[0] = Convert.ToByte(sparts[0]);
                IP[1] = Convert.ToByte(sparts[1]);
                IP[2] = Convert.ToByte(sparts[2]);
                IP[3] = Convert.ToByte(sparts[3]);
                IPs = sip;
                Valid = true;
            }
            catch (Exception e)
            {
                log.Error(e);
                IP[0] = IP[1] = IP[2] = IP[3] = 0;
                Valid = false;
            }
        }

        /// <summary>
        /// Copies the mask's octets and text. ValidMask follows the mask's Valid flag, so Compare
        /// ignores a mask that did not parse.
        /// </summary>
        public void SetMask(MyIP mask)
        {
            Mask[0] = mask.IP[0];
            Mask[1] = mask.IP[1];
            Mask[2] = mask.IP[2];
            Mask[3] = mask.IP[3];
            Masks = mask.IPs;
            ValidMask = mask.Valid;
        }

        public static bool Compare(MyIP a, MyIP b)
        {
            int i = 0;
            if (a.ValidMask)
            {
                if (a.Mask[0] != 255) { i = 1; }
                else if (a.Mask[1] != 255) { i = 2; }
                else if (a.Mask[2] != 255) { i = 3; }
                else if (a.Mask[3] != 255) { i = 4; }
                else { i = 5; }
            }
            int ii = 0;
            if (b.ValidMask)
            {
                if (b.Mask[0] != 255) { ii = 1; }
                else if (b.Mask[1] != 255) { ii = 2; }
                else if (b.Mask[2] != 255) { ii = 3; }
                else if (b.Mask[3] != 255) { ii = 4; }
                else { ii = 5; }
            }
            if (ii > i) { i = ii; }

            if (a.IP[0] != b.IP[0])
            {
                if (i < 2) { return true; }
                else { return false; }
            }
            else if (a.IP[1] != b.IP[1])
            {
                if (i < 3) { return true; }
                else { return false; }
            }
            else if (a.IP[2] != b.IP[2])
            {
                if (i < 4) { return true; }
                else { return false; }
            }
            else if (a.IP[3] != b.IP[3])
            {
                if (i < 5) { return true; }
                else { return false; }
            }
            else { return true; }
        }

    }
}
