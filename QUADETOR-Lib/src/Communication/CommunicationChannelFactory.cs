/*
 * Builds one communication channel per device address and caches it, so repeated requests for an
 * equal DeviceUrl share the same channel object. GetAbstractChannel looks the address up in a
 * static dictionary whose key equality comes from DeviceUrlComparer. On a miss it calls
 * createAbstractChannel and stores the result while still holding the lock. createAbstractChannel
 * picks the channel type from the address's protocol flags (rest, tcp, tls, udp, otherwise
 * serial), and for serial ports it picks the line framing from DeviceID. The singleton instance
 * property is separate from the cache: the static methods work without ever reading it.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Reflection;
using log4net;

namespace QUADETOR.Communication {
    //singletone
    public class CommunicationChannelFactory {

        /// <summary>
        /// Created lazily under padlock by the instance getter. The constructor has no access
        /// modifier and so is private, which leaves that getter as the only place an instance is
        /// built.
        /// </summary>
        private static CommunicationChannelFactory _instance = null;
        private static readonly object padlock = new object();
        /// <summary>
        /// Static cache shared by all callers. GetAbstractChannel locks on this dictionary itself,
        /// not on padlock, so channel lookups and singleton creation never wait on each other.
        /// </summary>
        private static Dictionary<DeviceUrl, AbstractChannel> _ChannelList = new Dictionary<DeviceUrl, AbstractChannel>(new DeviceUrlComparer());
        ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        CommunicationChannelFactory() {
            // The existing comparer-based dictionary is kept, so open channels and address
            // comparison survive use of the instance property.
           
        }

        public static CommunicationChannelFactory instance {
            get {
                lock (padlock) {
                    if (_instance == null) {
                        _instance = new CommunicationChannelFactory();
                    }
                    return _instance;
                }
            }
        }

        public static AbstractChannel GetAbstractChannel(DeviceUrl channelUrl) {
            lock (_ChannelList) {
                AbstractChannel ch;
                // Lookup and insert happen inside one lock, so two threads asking for the same
                // address cannot both create a channel. If createAbstractChannel throws, nothing
                // is added and the next call tries again.
                if (_ChannelList.TryGetValue(channelUrl, out ch)) {
                    return ch;
                }
                //try tu build new one
                ch = createAbstractChannel(channelUrl);
                _ChannelList.Add(channelUrl, ch);
                
                return ch;
            }
        }

        /// <summary>
        /// Every branch assigns a channel, so the result is never null. The protocol checks run in
        /// the order rest, tcp, tls, udp. Any other protocol, com included, is treated as a serial
        /// port named by ComName at BoundRate.
        /// </summary>
        static AbstractChannel createAbstractChannel(DeviceUrl deviceUrl) {
            AbstractChannel abstractChannel = null;
            
            if (deviceUrl.isREST) {
                abstractChannel = new HttpIO();
            }else if (deviceUrl.isTCP) {
                // TCP and TLS build the same TcpIpIO from host and port and differ only in the
                // isTLS flag.
                abstractChannel = new TcpIpIO(deviceUrl.IP, deviceUrl.Tcp_Port) {
                    Timeout_Connection = deviceUrl.TimeOut_Connection,
                    Timeout_Byte = deviceUrl.TimeOut_Byte,
                    isTLS = false
                };
            } else if (deviceUrl.isTLS) {
                abstractChannel = new TcpIpIO(deviceUrl.IP, deviceUrl.Tcp_Port) {
                    Timeout_Connection = deviceUrl.TimeOut_Connection,
                    Timeout_Byte = deviceUrl.TimeOut_Byte,
                    isTLS = true
                };
            } else if (deviceUrl.isUDP) {
                // UDP takes its port from Tcp_Port, the number after ':' in the channel, the same
                // way TCP does.
                abstractChannel = new UdpIpIO(deviceUrl.IP, deviceUrl.Tcp_Port);
                abstractChannel.Timeout_Connection = deviceUrl.TimeOut_Connection;
                abstractChannel.Timeout_Byte = deviceUrl.TimeOut_Byte;
            } else {
                // DeviceID picks the data bits, parity and stop bits. For example, ZPA78 gives 7
                // data bits, even parity and one stop bit, and MBUS gives 8E1.
                switch(deviceUrl.DeviceID) {                   
                    case QUADETOR.Lib.EDeviceType.KWZ_7N2:
                        abstractChannel = new CommIO(deviceUrl.ComName, deviceUrl.BoundRate, Parity.None, 7, StopBits.Two);
                        (abstractChannel as CommIO).serialPort.DtrEnable = true;
                        (abstractChannel as CommIO).serialPort.RtsEnable = false;
                        (abstractChannel as CommIO).serialPort.Handshake = Handshake.None;
                        (abstractChannel as CommIO).serialPort.NewLine = "\r";
                        break;
                    case QUADETOR.Lib.EDeviceType.ZPA78:
                        abstractChannel = new CommIO(deviceUrl.ComName, deviceUrl.BoundRate, Parity.Even, 7, StopBits.One);
                        break;
                    case QUADETOR.Lib.EDeviceType.MBUS:
                        abstractChannel = new CommIO(deviceUrl.ComName, deviceUrl.BoundRate, Parity.Even, 8, StopBits.One);
                        break;
                    case QUADETOR.Lib.EDeviceType.NONE1:
                        abstractChannel = new CommIO(deviceUrl.ComName, deviceUrl.BoundRate, Parity.None, 8, StopBits.One);
                        break;
                    case QUADETOR.Lib.EDeviceType.EVEN1:
                        abstractChannel = new CommIO(deviceUrl.ComName, deviceUrl.BoundRate, Parity.Even, 8, StopBits.One);
                        break;
                    case QUADETOR.Lib.EDeviceType.ODD1:
                        abstractChannel = new CommIO(deviceUrl.ComName, deviceUrl.BoundRate, Parity.Odd, 8, StopBits.One);
                        break;
                    case QUADETOR.Lib.EDeviceType.NONE2:
                        abstractChannel = new CommIO(deviceUrl.ComName, deviceUrl.BoundRate, Parity.None, 8, StopBits.Two);
                        break;
                    case QUADETOR.Lib.EDeviceType.EVEN2:
                        abstractChannel = new CommIO(deviceUrl.ComName, deviceUrl.BoundRate, Parity.Even, 8, StopBits.Two);
                        break;
                    case QUADETOR.Lib.EDeviceType.ODD2:
                        abstractChannel = new CommIO(deviceUrl.ComName, deviceUrl.BoundRate, Parity.Odd, 8, StopBits.Two);
                        break;

                    // Every device type without its own case, QUADETOR and MODBUS_7 among them,
                    // gets 8 data bits, no parity and one stop bit.
                    default:                        
                        abstractChannel = new CommIO(deviceUrl.ComName, deviceUrl.BoundRate, Parity.None, 8, StopBits.One);
                        break;
                }
                // Timeouts are set after the switch so every serial case shares them; setTimeOuts
                // receives only the byte timeout.
                abstractChannel.Timeout_Connection = deviceUrl.TimeOut_Connection;
                abstractChannel.Timeout_Byte = deviceUrl.TimeOut_Byte;
                abstractChannel.setTimeOuts(deviceUrl.TimeOut_Byte);
            }



            return abstractChannel;
        }
    }
}
