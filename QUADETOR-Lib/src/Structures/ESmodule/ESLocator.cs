namespace QUADETOR.Structures.ESmodule
{
    /// <summary>
    /// Reply of an ES module to the UDP locator broadcast (14 bytes or more), kept as received:
    /// 4 header bytes, the module's IPv4 address (u32 BE) and its 6-byte MAC address.
    /// </summary>
    public class ESLocator
    {
        public ByteArray data;

        public ESLocator(ByteArray data)
        {
            this.data = data;
        }

        public uint IP
        {
            get { return data == null || data.bytes == null || data.bytes.Length < 8 ? 0 : data.read_u32_BE(4); }
        }

        public string IPs
        {
            get { return QUADETOR.Types.QUADETORConvert.IPAdressToString(IP); }
        }

        public string MAC
        {
            get
            {
                if (data == null || data.bytes == null || data.bytes.Length < 14)
                    return "";
                return string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", data.bytes[8], data.bytes[9], data.bytes[10], data.bytes[11], data.bytes[12], data.bytes[13]);
            }
        }

        /// <summary>
        /// The module's TCP port for long-frame device messages and the device address behind it,
        /// which the dashboard (DashBoard3) puts into the URL of a found instrument: read here as a u16 BE
        /// after the MAC and the byte after it (no file of the project describes them); 0 and 1
        /// when the reply is only 14 bytes.
        /// </summary>
        public int Port_Quadetor_Long
        {
            get { return data == null || data.bytes == null || data.bytes.Length < 16 ? 0 : (data.bytes[14] << 8) | data.bytes[15]; }
        }

        public int DeviceAddr
        {
            get { return data == null || data.bytes == null || data.bytes.Length < 17 ? 1 : data.bytes[16]; }
        }

        public string GetString()
        {
            return IPs + " " + MAC;
        }
    }
}
