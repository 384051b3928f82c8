using System;
using log4net;
using System.IO.Ports;
using QUADETOR.Remoting;

namespace QUADETOR.Communication
{
    [Serializable()]
    public class DeviceUrl {
        public enum EModbusType {Auto,RS_485,TCP};
        /// <summary>
        /// Auto is the field's default value. The UrlString getter always writes a -MODBUS tag, for
        /// example -MODBUS:AUTO$, so every rebuilt address carries one.
        /// </summary>
        public EModbusType ModbusType;
        /// <summary>
        /// Stays QUADETOR when no -ID: tag is present or when its value is not recognised.
        /// </summary>
        public QUADETOR.Lib.EDeviceType DeviceID = QUADETOR.Lib.EDeviceType.QUADETOR;
        /// <summary>
        /// Filled only from an -AADR: tag. When either address has it non-empty, isSameDevice
        /// compares it in place of deviceAddress.
        /// </summary>
        public string AltDevAddr = "";
        /// <summary>
        /// 0 means no -PACKED tag. GetPACKED caps parsed values at 6800.
        /// </summary>
        public int PackedSize = 0;
        /// <summary>
        /// Used when the address has no timeout fields. The setter reads these with
        /// Convert.ToInt16, so values parsed from text stay within -32768..32767.
        /// </summary>
        public int TimeOut_Connection = 5000;
        public int TimeOut_Byte = 10000;


        
        protected static readonly ILog log = LogManager.GetLogger(
             System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public DeviceUrl() {
        }

        /// <summary>
        /// Reads and removes the -ID:...$ tag; an unknown value falls back to QUADETOR rather than
        /// failing.
        /// </summary>
        private void GetID(ref string url)
        {
            if (FindParameter(ref url, "-ID:") is string param)
            {              
                switch (param)
                {
                    case "QUADETOR": DeviceID = QUADETOR.Lib.EDeviceType.QUADETOR; break;
                    case "QUADETOR_SHORT": DeviceID = QUADETOR.Lib.EDeviceType.QUADETOR_Shortened; break;
                    case "KWZ": DeviceID = QUADETOR.Lib.EDeviceType.KWZ64; break;
                    case "ZPA": DeviceID = QUADETOR.Lib.EDeviceType.ZPA78; break;
                        
                    case "MBUS": DeviceID = QUADETOR.Lib.EDeviceType.MBUS; break;
                    case "MODBUS": DeviceID = QUADETOR.Lib.EDeviceType.MODBUS_7; break;
                    case "REST": DeviceID = QUADETOR.Lib.EDeviceType.REST; break;
                    case "INKA3": DeviceID = QUADETOR.Lib.EDeviceType.INKA3; break;

                    case "NONE1": DeviceID = QUADETOR.Lib.EDeviceType.NONE1; break;
                    case "EVEN1": DeviceID = QUADETOR.Lib.EDeviceType.EVEN1; break;
                    case "ODD1": DeviceID = QUADETOR.Lib.EDeviceType.ODD1; break;


                    case "NONE2": DeviceID = QUADETOR.Lib.EDeviceType.NONE2; break;
                    case "EVEN2": DeviceID = QUADETOR.Lib.EDeviceType.EVEN2; break;
                    case "ODD2": DeviceID = QUADETOR.Lib.EDeviceType.ODD2; break;

                    default: DeviceID = QUADETOR.Lib.EDeviceType.QUADETOR; break;
                }
            }         
        }

        private void GetMODBUS(ref string url)
        {
            // Any other tag value, such as the AUTO the getter writes, gives Auto. Without a tag,
            // ModbusType is left unchanged.
            if (FindParameter(ref url, "-MODBUS:") is string param)
            {
                switch (param)
                {
                    case "RS485": ModbusType = EModbusType.RS_485; break;
                    case "TCP": ModbusType = EModbusType.TCP; break;                  
                    default: ModbusType = EModbusType.Auto; break;
                }
            }
        }

        private void GetAAddr(ref string url)
        {
            if (FindParameter(ref url, "-AADR:") is string param)
            {
                AltDevAddr = param;               
            }
        }


        /// <summary>
        /// Same mapping as GetID, but it takes the string by value. It returns a new string with
        /// the -ID:...$ span removed, or the input unchanged when the tag or its '$' is missing.
        /// The value starts 4 characters after the tag's start, the length of -ID:.
        /// </summary>
        private string GetID2(string url)
        {
            int start = url.IndexOf("-ID:");
            int end = -1;
            if (start != -1)
            {
                end = url.IndexOf('$', start);
                if (end != -1)
                {
                    string param = url.Substring(start + 4, end - start - 4);
                    switch (param)
                    {
                        case "QUADETOR": DeviceID = QUADETOR.Lib.EDeviceType.QUADETOR; break;
                        case "QUADETOR_SHORT": DeviceID = QUADETOR.Lib.EDeviceType.QUADETOR_Shortened; break;
                        case "KWZ": DeviceID = QUADETOR.Lib.EDeviceType.KWZ64; break;
                        case "ZPA": DeviceID = QUADETOR.Lib.EDeviceType.ZPA78; break;
                            

                        case "MBUS": DeviceID = QUADETOR.Lib.EDeviceType.MBUS; break;
                        case "MODBUS": DeviceID = QUADETOR.Lib.EDeviceType.MODBUS_7; break;
                        case "REST": DeviceID = QUADETOR.Lib.EDeviceType.REST; break;
                        case "INKA3": DeviceID = QUADETOR.Lib.EDeviceType.INKA3; break;

                        case "NONE1": DeviceID = QUADETOR.Lib.EDeviceType.NONE1; break;
                        case "EVEN1": DeviceID = QUADETOR.Lib.EDeviceType.EVEN1; break;
                        case "ODD1": DeviceID = QUADETOR.Lib.EDeviceType.ODD1; break;


                        case "NONE2": DeviceID = QUADETOR.Lib.EDeviceType.NONE2; break;
                        case "EVEN2": DeviceID = QUADETOR.Lib.EDeviceType.EVEN2; break;
                        case "ODD2": DeviceID = QUADETOR.Lib.EDeviceType.ODD2; break;                     
                        default: DeviceID = QUADETOR.Lib.EDeviceType.QUADETOR; break;
                    }

                    return url.Remove(start, end - start + 1);
                }
            }
            return url;
        }

        private void GetPACKED(ref string url)
        {
            if (FindParameter(ref url, "-PACKED:") is string param)
            {
                try
                {
                    // Text that is not a 32-bit integer makes Convert.ToInt32 throw, and the catch
                    // resets PackedSize to 0. Negative values pass through, and anything from 6800
                    // up becomes 6800, so -PACKED:9000$ gives 6800.
                    PackedSize = Convert.ToInt32(param);
                    if (PackedSize >= 6800) PackedSize = 6800;
                }
                catch { PackedSize = 0; }
            }
        }

        private string FindParameter(ref string url, string param) {            
            int start = url.IndexOf(param);
            int end = -1;
            if (start != -1)
            {
                end = url.IndexOf('$', start);
                if (end != -1)
                {
                    string val = url.Substring(start + param.Length, end - start - param.Length);                  
                    url = url.Remove(start, end - start + 1);
                    return val;
                }
            }
            return null;
        }

        /// <summary>
        /// Tags are removed from the local url first, so the setter parses a tag-free string and
        /// the tag values already set survive. REST devices are stored without any prefix or host
        /// check. All others must start with com, tcp, udp or tls, matched case-insensitively, and
        /// must yield a host or port name. Otherwise InvalidStructureException is thrown, and its
        /// message holds the tag-free text.
        /// </summary>
        public DeviceUrl(string url) {
            GetID(ref url);
            GetMODBUS(ref url);
            GetAAddr(ref url);
            GetPACKED(ref url);
            if(DeviceID == QUADETOR.Lib.EDeviceType.REST) {                
                UrlString = url;
                return;
            }
            string _url = url.ToLower();
            if ((!string.IsNullOrWhiteSpace(url)) && 
                 (_url.StartsWith("com://") || 
                  _url.StartsWith("tcp://") || 
                  _url.StartsWith("udp://") || 
                  _url.StartsWith("tls://")))
            {
                UrlString = url;
                if (isREST) return;
                if (isTCP || isUDP) {
                    string ip = IP;
                    if (!string.IsNullOrWhiteSpace(ip) && !ip.StartsWith(".") && !ip.EndsWith(".")) return;
                } else if (ComName != null) return;
            }
            throw new InvalidStructureException(string.Format(Resources.GlobalTR.TheUrl0IsNotValid, url));
        }

        string _protocol;
        string _communicationChannel;
        byte _deviceAddress;
        UInt16 _Tcp_Port;
        int _BoundRate;

        
        /// <summary>
        /// Rebuilds the address from the parsed fields rather than from the text it was given. The
        /// channel therefore comes back lower-cased and both timeout fields are always present.
        /// Tags are prepended one at a time, so the final order is -PACKED, -MODBUS, -AADR, -ID,
        /// then the base.
        /// </summary>
        public string UrlString {
            get {
                string url = $"{protocol}://{communicationChannel}/{deviceAddress}/{TimeOut_Connection}/{TimeOut_Byte}";
                switch (DeviceID) {
                    // QUADETOR, the default, writes no -ID tag, and an address with no tag parses
                    // back to QUADETOR. Only ZPA78 also writes -AADR, even when AltDevAddr is
                    // empty.
                    case QUADETOR.Lib.EDeviceType.QUADETOR_Shortened: url = "-ID:QUADETOR_SHORT$" + url; break;
                    case QUADETOR.Lib.EDeviceType.KWZ64: url = "-ID:KWZ$" + url; break;
                    case QUADETOR.Lib.EDeviceType.ZPA78: url = "-ID:ZPA$" + url;
                        url = "-AADR:" + AltDevAddr + "$" + url;
                        break;

                    case QUADETOR.Lib.EDeviceType.MBUS: url = "-ID:MBUS$" + url; break;
                    case QUADETOR.Lib.EDeviceType.MODBUS_7: url = "-ID:MODBUS$" + url; break;
                    case QUADETOR.Lib.EDeviceType.REST: url = "-ID:REST$" + url; break;
                    case QUADETOR.Lib.EDeviceType.INKA3: url = "-ID:INKA3$" + url; break;

                    case QUADETOR.Lib.EDeviceType.NONE1: url = "-ID:NONE1$" + url; break;
                    case QUADETOR.Lib.EDeviceType.EVEN1: url = "-ID:EVEN1$" + url; break;
                    case QUADETOR.Lib.EDeviceType.ODD1: url = "-ID:ODD1$" + url; break;

                    case QUADETOR.Lib.EDeviceType.NONE2: url = "-ID:NONE2$" + url; break;
                    case QUADETOR.Lib.EDeviceType.EVEN2: url = "-ID:EVEN2$" + url; break;
                    case QUADETOR.Lib.EDeviceType.ODD2: url = "-ID:ODD2$" + url; break;
                    default: break;
                }
                switch (ModbusType) {
                    case EModbusType.Auto: url = "-MODBUS:AUTO$" + url; break;
                    case EModbusType.RS_485: url = "-MODBUS:RS485$" + url; break;
                    case EModbusType.TCP: url = "-MODBUS:TCP$" + url; break;
                }
                // A PackedSize of 0 writes no tag, and parsing an address without the tag leaves
                // PackedSize unchanged.
                if(PackedSize != 0) {
                    url = "-PACKED:" + PackedSize.ToString() + "$" + url;
                }
                return url;
            }
            // Extracting the tags here covers callers that assign UrlString directly. When the
            // constructor assigns it, the tags are already gone and these calls change nothing.
            set {
                GetID(ref value);
                GetMODBUS(ref value);
                GetAAddr(ref value);
                GetPACKED(ref value);

                if (DeviceID == QUADETOR.Lib.EDeviceType.REST) {
                    // For REST devices the scheme's '://' is masked as $$http$$ or $$https$$, so
                    // the split on '/' keeps the web address in one field. Any '/:' also becomes
                    // ':', so host/:8080 stays one field as host:8080. The channel step below
                    // removes the mask again.
                    value = value.Replace("http://", "$$http$$").Replace("https://", "$$https$$");
                    value = value.Replace("/:", ":");
                }
                string[] sp = value.Split(separator);
                //policko "protocol"
                _protocol = sp[0].TrimEnd(':').ToLower();
                //policko "channel"
                if (sp.Length > 2) {
                    _communicationChannel = sp[2].ToLower();
                    _communicationChannel = _communicationChannel.Replace("$$http$$", "http://").Replace("$$https$$", "https://");
                } else {
                    if (log.IsDebugEnabled) log.Debug(String.Format("Invalid device address in {0}.", value));
                    throw new InvalidStructureException(value);
                }
                //policko "address"
                _deviceAddress = 250;
                // Without an address field the address is 250. Byte.Parse accepts only 0..255. An
                // empty field, as left by a trailing '/', throws, and the error is wrapped in
                // InvalidStructureException.
                if (sp.Length > 3) {
                    try {                        
                        _deviceAddress = Byte.Parse(sp[3]);
                    } catch (Exception exc) {
                        if(log.IsDebugEnabled) log.Debug(String.Format("Invalid device address in {0}.", value), exc);
                        throw new InvalidStructureException(value, exc);
                    }
                }
                //policko "timeout"
                if (sp.Length > 4) {
                    // Convert.ToInt16 throws on empty text and on values outside -32768..32767,
                    // such as 40000. Either way the address is refused.
                    try {
                        TimeOut_Connection = Convert.ToInt16(sp[4]);
                    } catch (Exception exc) {
                        if (log.IsDebugEnabled) log.Debug(String.Format("Invalid TimeOut_Connection in {0}.", value), exc);
                        throw new InvalidStructureException(value, exc);
                    }
                }
                if (sp.Length > 5) {
                    try {
                        TimeOut_Byte = Convert.ToInt16(sp[5]);
                    } catch (Exception exc) {
                        if (log.IsDebugEnabled) log.Debug(String.Format("Invalid TimeOut_Byte in {0}.", value), exc);
                        throw new InvalidStructureException(value, exc);
                    }
                }
                // TLS is included here, so tls addresses also need host:port.
                if (isTCP || isUDP || isTLS) {
                    string[] scom;
                    if (DeviceID == QUADETOR.Lib.EDeviceType.REST) {
                        scom = _communicationChannel.Replace("http://", "$$http$$").Replace("https://", "$$https$$").Split(':');
                        //policko "tcpPort"
                        _Tcp_Port = Convert.ToUInt16((scom[1]));
                    } else {
                    // The channel must contain ":port"; without it the address is refused as
                    // InvalidStructureException, as a serial channel without its baud rate is.
                    scom = communicationChannel.Split(':');
                    if (scom.Length < 2) throw new InvalidStructureException(value);
                    //policko "tcpPort"
                    _Tcp_Port = Convert.ToUInt16((scom[1]));
                    }
                } else {
                    // The rest protocol needs no port or baud rate. Every other protocol is read
                    // as a serial name:baud pair, so com1:115200 gives BoundRate 115200.
                    if (isREST) {
                        //do nothing                       
                    } else {
                        //communication channel is serial port
                        string[] sser = communicationChannel.Split(':');
                        if (sser.Length < 2) throw new InvalidStructureException(value);
                        //policko "boundRate"
                        _BoundRate = Convert.ToInt32((sser[1]));
                    }
                }
            }
        }

        public string protocol {
            get { return _protocol; }
        }

        public string communicationChannel {
            get { return _communicationChannel; }
        }

        public byte deviceAddress {
            get { return _deviceAddress; }
        }

        public bool isTCP {
            get { return protocol == "tcp"; }
        }
        public bool isUDP {
            get { return protocol == "udp"; }
        }
        public bool isREST {
            get { return protocol == "rest"; }
        }
        public bool isTLS {
            get { return protocol == "tls"; }
        }

        public String IP {
            get {
                if (DeviceID == QUADETOR.Lib.EDeviceType.REST) {
                    return _communicationChannel.Replace("http://", "$$http$$").Replace("https://", "$$https$$").Split(':')[0].Replace("$$http$$", "http://").Replace("$$https$$", "https://");
                } else {
                    return communicationChannel.Split(':')[0];
                }
            }            
        }

        public void SetIP(string ip) {
            String[] parts = (DeviceID == QUADETOR.Lib.EDeviceType.REST ? _communicationChannel.Replace("http://", "$$http$$").Replace("https://", "$$https$$")  : _communicationChannel).Split(':');
            parts[0] = ip;
            _communicationChannel = String.Join(":", parts);
        }

        public UInt16 Tcp_Port {
            get { return _Tcp_Port; }
        }

        /// <summary>
        /// Same split as IP but without the REST mask, so com1:9600 gives com1.
        /// </summary>
        public String ComName {
            get { return communicationChannel.Split(':')[0]; }
        }

        public int BoundRate {
            get { return _BoundRate; }
        }


        public QUADETOR.Remoting.Structures.Login Login {
            get; set;
        }

        private static readonly char[] separator = new char[] { '/' };

        public override string ToString() {
            return UrlString;
        }


        //testing function
        public static void testDeviceUrl() {
            Console.WriteLine(new DeviceUrl("CoM://com1/1"));
            Console.WriteLine(new DeviceUrl("CoM://COM1:115200/"));
            Console.WriteLine(new DeviceUrl("Com://COMMMUN/233"));
           

            Console.WriteLine(new DeviceUrl("tCP://WWW.DEVICE.EXAMPLE/1"));
            Console.WriteLine(new DeviceUrl("tcp://192.168.1.22/1"));
            Console.WriteLine(new DeviceUrl("tcp://192.168.258.22:65535/1"));
            Console.WriteLine(new DeviceUrl("tcp://192.168.1.22"));
        }

        /// <summary>
        /// Addresses that differ in REST status never match, and two REST addresses match on
        /// identical channel text. Two TCP addresses need equal host and port, then equal
        /// deviceAddress when neither has AltDevAddr, otherwise equal AltDevAddr. Every other pair,
        /// udp, tls and serial included, is compared by ComName, the text before ':', and by
        /// BoundRate, with the same address rule.
        /// </summary>
        public bool isSameDevice(DeviceUrl u) {
            if(u.isREST != isREST) return false;
            if (u.isREST && isREST) {
                if (u.communicationChannel == communicationChannel)  return true;
            }else if(u.isTCP && isTCP) {
                if (u.IP == IP && u.Tcp_Port == Tcp_Port) {
                    if(String.IsNullOrEmpty(u.AltDevAddr) && String.IsNullOrEmpty(AltDevAddr)) { 
                        if(u.deviceAddress == deviceAddress) return true;
                    }else if(u.AltDevAddr == AltDevAddr) return true;
                }
            }else{                
                if (u.ComName == ComName && u.BoundRate == BoundRate) {
                    if (String.IsNullOrEmpty(u.AltDevAddr) && String.IsNullOrEmpty(AltDevAddr)) {
                        if (u.deviceAddress == deviceAddress) return true;
                    } else if (u.AltDevAddr == AltDevAddr) return true;
                }
            }



            return false;
        }
    }

    #region ERROR HANDLING

    /// <summary>
    /// Message returns the given text when it is not null and otherwise builds text from the
    /// exception. The ex getter throws a plain Exception when no exception was given, so an object
    /// made with a null message and no exception throws when Message is read.
    /// </summary>
    public class ErrorMessageObject {

        private string _message;
        private Exception _ex;
        public string Message {
            get {
                if (_message != null) {
                    return _message;
                }
                return ex.ToString() + ": " + ex.Message;
            }
        }

        public Exception ex {
            get {
                if (_ex == null) {
                    throw new Exception("Uninitialized " + this.GetType().ToString());
                }
                return _ex;
            }
        }

        public ErrorMessageObject(string msg) : this(msg, null) {
        }

        public ErrorMessageObject(string msg, Exception ex) {
            _message = msg;
            _ex = ex;
        }
    }
    #endregion
}
