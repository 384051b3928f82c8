/*
 * Equality rule for DeviceUrl used by code that groups URLs by connection. Any two REST URLs are
 * equal. Otherwise the REST, TCP and TLS flags must match. Network URLs then compare IP and port,
 * and serial URLs compare port name, baud rate and device type. GetHashCode returns a constant, so
 * hashed collections put every URL in one bucket and let Equals decide.
 */
using System.Collections.Generic;
using QUADETOR.Communication.connectionPool;
using QUADETOR.Communication.channels;
using QUADETOR.Structures;
using QUADETOR.Lib;
using log4net;

namespace QUADETOR.Communication
{
    class DeviceUrlComparer : IEqualityComparer<DeviceUrl>
    {
        #region IEqualityComparer Members

        public bool Equals(DeviceUrl url1, DeviceUrl url2)
        {
            // Two REST URLs count as equal whatever their other fields hold.
            if (url1.isREST && url2.isREST) return true;
            if (url1.isREST != url2.isREST) return false;
            if (url1.isTCP != url2.isTCP) return false;
            if (url1.isTLS != url2.isTLS) return false;
            
            if (url1.isTCP || url1.isTLS)
            {
                if (url1.IP != url2.IP) return false;
                if (url1.Tcp_Port != url2.Tcp_Port) return false;
            }
            else // serial devices
            {
                if (url1.ComName != url2.ComName) return false;
                if (url1.BoundRate != url2.BoundRate) return false;
                // UNDEFINED matches only UNDEFINED.
                if (url1.DeviceID == EDeviceType.UNDEFINED && url2.DeviceID != EDeviceType.UNDEFINED) return false;
                if (url1.DeviceID != EDeviceType.UNDEFINED && url2.DeviceID == EDeviceType.UNDEFINED) return false;

                var typ1 = url1.DeviceID;
                var typ2 = url2.DeviceID;

                // A GSM modem is treated as SMP1Q, so the two types on the same port and baud rate
                // compare equal.
                if (typ1 == EDeviceType.GSMmodem)
                    typ1 = EDeviceType.SMP1Q;
                if (typ2 == EDeviceType.GSMmodem)
                    typ2 = EDeviceType.SMP1Q;

                // If either side is one of the six listed types, both must be the same type. Two
                // defined types outside the list are equal to each other.
                switch (typ1)
                {
                    case EDeviceType.SMPQE:
                    case EDeviceType.SMP1Q:
                    case EDeviceType.SMPQM:
                    case EDeviceType.SMPQD:
                    case EDeviceType.SMPQ:
                    case EDeviceType.SMPQC:
                        if (typ1 != typ2) return false;
                        break;
                }
                switch (typ2)
                {
                    case EDeviceType.SMPQE:
                    case EDeviceType.SMP1Q:
                    case EDeviceType.SMPQM:
                    case EDeviceType.SMPQD:
                    case EDeviceType.SMPQ:
                    case EDeviceType.SMPQC:
                        if (typ1 != typ2) return false;
                        break;
                }
            }
            return true;
        }

        public int GetHashCode(DeviceUrl url)
        {
            // A constant hash keeps equal URLs in the same bucket, whatever fields Equals ignored.
            return 0;
        }

        #endregion
    }

}
