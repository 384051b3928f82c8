/*
 * Builds BER-encoded SNMP values as bytes in caller-supplied List<byte> buffers, through one
 * shared instance. Each Add method appends a complete tag-length-value triple, and each Insert
 * method places the same bytes at a given index. GetLengthInBytes supplies the length octets for
 * all of them. SetType and CreateSequence wrap whatever a buffer already holds in a new header, so
 * a caller fills a buffer with values first and wraps it last, nesting values by appending a
 * wrapped buffer to an outer one. Errors of the caught argument kinds are logged and rethrown,
 * while AddIP and InsertIP fall back to a fixed address instead.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;


namespace ENVIS.Online
{
    public class SNMPLogic
    {
        /// <summary>
        /// Shared logger for every instance; each catch block below logs the exception before
        /// rethrowing it.
        /// </summary>
        public static readonly ILog log = LogManager.GetLogger(typeof(SNMPLogic));
        #region Instance

        /// <summary>
        /// Singleton,Threadsafe instance of SNMPLogic
        /// </summary>
        public static SNMPLogic instance
        {
            // Every read takes Lock, so the first caller creates the single instance and two
            // concurrent first reads cannot create two; later reads still pay for the lock.
            get
            {
                lock (Lock)
                {
                    if (_instance == null)
                    {
                        _instance = new SNMPLogic();
                    }
                    return _instance;
                }
            }
        }
        #endregion

        #region Private Properties

        private static SNMPLogic _instance = null;
        /// <summary>
        /// Static, so all threads lock on the same object when _instance is first created.
        /// </summary>
        private static Object Lock = new Object();

        #endregion

        #region HexConversionDecypherMethods

        public void AddTimeTicks(List<byte> data, int UptimeSeconds)
        {
            try
            {
                List<byte> ticks = new List<byte>();
                // Multiplying by 100 gives hundredths of a second, the TimeTicks unit. The product
                // must fit in an int, so UptimeSeconds up to 21,474,836 gives the intended value.
                byte[] time = BitConverter.GetBytes(UptimeSeconds * 100);
                ticks.AddRange(time);
                // GetBytes returns the host's byte order; reversing puts the most significant byte
                // first on a little-endian host, as BER needs. All four bytes are kept, so the
                // length octet is always 0x04.
                ticks.Reverse();
                // The length is inserted before the tag so the final order is tag, length, value;
                // e.g. 10 seconds gives the tag, 0x04, then 0x00 0x00 0x03 0xE8.
                ticks.InsertRange(0, GetLengthInBytes(ticks.Count));
                ticks.Insert(0, (byte)SMI.Timeticks);
                data.AddRange(ticks);
            }
            catch (ArgumentNullException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Builds the same bytes as AddTimeTicks but inserts them at index. An index outside 0 to
        /// data.Count makes InsertRange throw ArgumentOutOfRangeException, which is logged and
        /// rethrown.
        /// </summary>
        public void InsertTimeTicks(List<byte> data, int UptimeSeconds, int index)
        {
            try
            {
                List<byte> ticks = new List<byte>();
                byte[] time = BitConverter.GetBytes(UptimeSeconds * 100);
                ticks.AddRange(time);
                ticks.Reverse();
                ticks.InsertRange(0, GetLengthInBytes(ticks.Count));
                ticks.Insert(0, (byte)SMI.Timeticks);
                data.InsertRange(index, ticks);
            }
            catch (ArgumentNullException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        public void AddOctetString(List<byte> data, string OctString)
        {
            try
            {
                List<byte> rv = new List<byte>();
                rv.Add((byte)SMI.OctetString);
                // The length is the ASCII byte count, one byte per plain ASCII character, so "abc"
                // gives the tag, 0x03, then 0x61 0x62 0x63.
                rv.AddRange(GetLengthInBytes(this.ToBytes(OctString).Length));
                rv.AddRange(this.ToBytes(OctString));
                data.AddRange(rv);
            }
            catch (ArgumentNullException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Treats OID as already-encoded content: the bytes are copied as given, with only the
        /// ObjectIdentifier tag and length put in front. The output is the same as AddOID.
        /// </summary>
        public void AddByteArray(List<byte> data, byte[] OID)
        {
            try
            {
                List<byte> rv = new List<byte>();
                rv.Add((byte)SMI.ObjectIdentifier);
                rv.AddRange(GetLengthInBytes(OID.Length));
                rv.AddRange(OID);
                data.AddRange(rv);
            }
            catch (ArgumentNullException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        public void AddIP(List<byte> data)
        {
            List<byte> rv = new List<byte>();
            try
            {
                // Takes the addresses DNS reports for this machine's own host name. Any failure
                // here, DNS errors included, is swallowed so the fallback below applies.
                IPAddress[] addresses = Dns.GetHostAddresses(Dns.GetHostName());

                if (addresses.Length != 0)
                {
                    int i;
                    for (i = 0; i <= addresses.Length - 1; i++)
                    {
                        // Only the first IPv4 address is used, since the break stops at it, so the
                        // result is the tag, 0x04 and four address bytes.
                        if (addresses[i].AddressFamily == AddressFamily.InterNetwork)
                        {
                            rv.AddRange(instance.GetLengthInBytes(addresses[i].GetAddressBytes().Length));
                            rv.AddRange(addresses[i].GetAddressBytes());
                            rv.Insert(0, (byte)SMI.IpAddress);
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            if (rv.Count == 0)
            {
                IPAddress address = System.Net.IPAddress.None;
                rv.AddRange(instance.GetLengthInBytes(address.GetAddressBytes().Length));
                rv.AddRange(address.GetAddressBytes());
                rv.Insert(0, (byte)SMI.IpAddress);
            }
            data.AddRange(rv);
        }

        /// <summary>
        /// Same address choice and fallback as AddIP, but inserted at index instead of appended.
        /// </summary>
        public void InsertIP(List<byte> data, int index)
        {
            List<byte> rv = new List<byte>();
            try
            {
                IPAddress[] addresses = Dns.GetHostAddresses(Dns.GetHostName());

                if (addresses.Length != 0)
                {
                    int i;
                    for (i = 0; i <= addresses.Length - 1; i++)
                    {
                        if (addresses[i].AddressFamily == AddressFamily.InterNetwork)
                        {
                            rv.AddRange(instance.GetLengthInBytes(addresses[i].GetAddressBytes().Length));
                            rv.AddRange(addresses[i].GetAddressBytes());
                            rv.Insert(0, (byte)SMI.IpAddress);
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            if (rv.Count == 0)
            {
                IPAddress address = System.Net.IPAddress.None;
                rv.AddRange(instance.GetLengthInBytes(address.GetAddressBytes().Length));
                rv.AddRange(address.GetAddressBytes());
                rv.Insert(0, (byte)SMI.IpAddress);
            }
            data.InsertRange(index, rv);
        }

        public void InsertOctetString(List<byte> data, string OctString, int index)
        {
            try
            {
                List<byte> rv = new List<byte>();
                rv.Add((byte)SMI.OctetString);
                // Uses the character count as the length, which matches the data that follows when
                // the text is plain ASCII, one byte per character.
                rv.AddRange(GetLengthInBytes(OctString.Length));
                rv.AddRange(this.ToBytes(OctString));
                data.InsertRange(index, rv);
            }
            catch (ArgumentNullException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// True once the bytes written so far hold the whole value: what is left after the shifts is
        /// only sign (0 or -1), and the top bit of the first byte already shows that sign.
        /// </summary>
        static bool IsWhole(long rest, byte first)
        {
            return rest == 0 && (first & 0x80) == 0 || rest == -1 && (first & 0x80) != 0;
        }

        /// <summary>
        /// Emits the shortest two's-complement form: bytes are taken from the low end and prepended
        /// until IsWhole holds. For -129 the first pass gives 0x7F with -1 left, which fails
        /// because the top bit is clear, so 0xFF is added and the value is 0xFF 0x7F. Both 0 and -1
        /// take one byte.
        /// </summary>
        public void AddInt32(List<byte> data, int value)
        {
            try
            {
                List<byte> rv = new List<byte>();
                int diggit = value;
                do
                {
                    rv.Insert(0, (byte)(diggit & 0xFF));
                    // The arithmetic shift keeps the sign, so the loop stops at 0 or -1 once the
                    // top bit of the first byte matches the sign.
                    diggit = diggit >> 8;
                } while (!IsWhole(diggit, rv[0]));
                // BER encodes the sign in the top bit of the first byte. For 128 this loop emits
                // 0x00 0x80.
                rv.InsertRange(0, GetLengthInBytes(rv.Count));
                rv.Insert(0, (byte)SMI.Integer);
                data.AddRange(rv);
            }
            catch (ArgumentNullException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        public void AddCounter32(List<byte> data, int value)
        {
            try
            {
                List<byte> rv = new List<byte>();
                // Same byte loop as AddInt32. Counter32 is unsigned, so a negative int (a counter
                // past 2^31) is encoded as its unsigned value, e.g. -1 as 0x00 0xFF 0xFF 0xFF 0xFF.
                long diggit = (uint)value;
                // Because diggit starts non-negative it can only settle at 0, and a leading 0x00
                // is added whenever the top byte has its high bit set, e.g. 255 gives 0x00 0xFF.
                do
                {
                    rv.Insert(0, (byte)(diggit & 0xFF));
                    diggit = diggit >> 8;
                } while (!IsWhole(diggit, rv[0]));
                rv.InsertRange(0, GetLengthInBytes(rv.Count));
                rv.Insert(0, (byte)SMI.Counter32);
                data.AddRange(rv);
            }
            catch (ArgumentNullException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// A Null value has no content, so the output is the Null tag followed by a zero length
        /// byte. The 0x00 is added first and the tag is inserted in front of it.
        /// </summary>
        public void AddNull(List<byte> data)
        {
            try
            {
                List<byte> rv = new List<byte>();
                rv.Add(0x00);
                rv.Insert(0, (byte)SMI.Null);
                data.AddRange(rv);
            }
            catch (ArgumentNullException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same encoding as AddInt32, placed at index. An index outside 0 to data.Count raises
        /// ArgumentOutOfRangeException, which is logged and rethrown.
        /// </summary>
        public void InsertInt32(List<byte> data, int value, int index)
        {
            try
            {
                List<byte> rv = new List<byte>();
                int diggit = value;
                do
                {
                    rv.Insert(0, (byte)(diggit & 0xFF));
                    diggit = diggit >> 8;
                } while (!IsWhole(diggit, rv[0]));
                rv.InsertRange(0, GetLengthInBytes(rv.Count));
                rv.Insert(0, (byte)SMI.Integer);
                data.InsertRange(index, rv);
            }
            catch (ArgumentNullException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// OID must already hold the encoded identifier content, because nothing here encodes arcs;
        /// the length prefix counts exactly those bytes.
        /// </summary>
        public void AddOID(List<byte> data, byte[] OID)
        {
            try
            {
                List<byte> rv = new List<byte>();
                rv.Add((byte)SMI.ObjectIdentifier);
                rv.AddRange(GetLengthInBytes(OID.Length));
                rv.AddRange(OID);
                data.AddRange(rv);
            }
            catch (ArgumentNullException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same bytes as AddOID, inserted at index instead of appended.
        /// </summary>
        public void InsertOID(List<byte> data, byte[] OID, int index)
        {
            try
            {
                List<byte> rv = new List<byte>();
                rv.Add((byte)SMI.ObjectIdentifier);
                rv.AddRange(GetLengthInBytes(OID.Length));
                rv.AddRange(OID);
                data.InsertRange(index, rv);
            }
            catch (ArgumentNullException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Turns the whole buffer into one value of the given type in place. The length covers
        /// every byte data holds at the call, so all content must be added first. The DataType
        /// value is written directly as the tag byte.
        /// </summary>
        public void SetType(List<byte> data, DataType type)
        {
            try
            {
                //have to create the proper Length in bytes
                data.InsertRange(0, GetLengthInBytes(data.Count));
                data.Insert(0, (byte)(type));
            }
            catch (ArgumentNullException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same wrapping as SetType, but with the Sequence tag; e.g. a 12-byte buffer becomes the
        /// tag, 0x0C and the 12 bytes. Calling it again on the result nests one sequence inside
        /// another.
        /// </summary>
        public void CreateSequence(List<byte> data)
        {
            try
            {
                //have to create the proper Length in bytes
                data.InsertRange(0, GetLengthInBytes(data.Count));
                data.Insert(0, (byte)(SMI.Sequence));
            }
            catch (ArgumentNullException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Produces BER length octets. Lengths below 0x80 take one byte (short form); longer ones
        /// get a leading byte of 0x80 plus the count of bytes that follow. For 300 (0x12C) the loop
        /// builds 0x01 0x2C and then prefixes 0x82; 200 gives 0x81 0xC8.
        /// </summary>
        public List<byte> GetLengthInBytes(int length)
        {
            List<byte> rv = new List<byte>();
            try
            {
                int diggit = length;
                rv.Add((byte)(diggit & 0xFF));
                diggit = diggit >> 8;
                // length must be non-negative, because the arithmetic shift reaches 0 only for
                // values of zero or more.
                while (diggit != 0)
                {
                    rv.Insert(0, (byte)(diggit & 0xFF));
                    diggit = diggit >> 8;
                }
                if (length >= 0x80 || rv.Count > 1)
                {
                    rv.Insert(0, (byte)(rv.Count | 0x80));
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error(ex);
                throw ex;
            }
            return rv;
        }

        /// <summary>
        /// Returns the same tag-length-value bytes AddInt32 would append, as a new list, for
        /// callers that place the bytes themselves.
        /// </summary>
        public List<byte> GetIntegerLengthAndDataBytesT(int value)
        {
            List<byte> rv = new List<byte>();
            try
            {
                int diggit = value;
                do
                {
                    rv.Insert(0, (byte)(diggit & 0xFF));
                    diggit = diggit >> 8;
                } while (!IsWhole(diggit, rv[0]));
                rv.InsertRange(0, GetLengthInBytes(rv.Count));
                rv.Insert(0, (byte)SMI.Integer);
            }
            catch (ArgumentNullException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                log.Error(ex);
                throw ex;
            }
            return rv;
        }

        /// <summary>
        /// The octet-string methods rely on this ASCII output for both their content and their
        /// length prefix.
        /// </summary>
        public byte[] ToBytes(string data)
        {
            try
            {
                return Encoding.ASCII.GetBytes(data);
            }
            catch (ArgumentNullException ex)
            {
                log.Error(ex);
                throw ex;
            }
            catch (EncoderFallbackException ex)
            {
                log.Error(ex);
                throw ex;
            }
        }
        #endregion

    }
}
