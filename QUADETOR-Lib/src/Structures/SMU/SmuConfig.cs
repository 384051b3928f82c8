/*
 * Converts a 35-byte device configuration record between a buffer and typed properties: 16-bit
 * values, single-byte settings, a 32-bit address, a port and two floats, with every multi-byte
 * field big-endian. fromByteArray rewinds the cursor and assigns each field through its setter in
 * wire order. toByteArray writes the same sequence into a new 35-byte buffer. Only the first 30
 * bytes carry fields; the last five are neither read nor written, and the writer just moves the
 * cursor past them.
 */
using System;
using System.Net;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMU
{
    public class SmuConfig : QuadetorStructure
    {
        private UInt16 _MTN;
        private UInt16 _MTNN;
        private UInt16 _MTP;
        private UInt16 _MTPN;
        private UInt16 _defFreq;
        private byte _MeasureMethod;
        private byte _DeviceAddr;
        private byte _RemoteBdRate;
        private byte _Protocol;
        private UInt32 _IPAddress;
        private UInt16 _Port;
        private float _NomU;
        private float _NomPwr;
        private byte _DisplayManner;
        private byte _DisplayResolution;

        public SmuConfig(ByteArray structure)
        {
            fromByteArray(structure);
        }

        #region implementace abstraktnich metod
        public override void fromByteArray(ByteArray structure)
        {
            // 35 is the full record length, including the five trailing bytes that no field uses.
            ByteArray.checkNullAndLength(structure, "SmuConfig", 35);

            structure.counter = 0;

            // Offsets are MTN 0–1, MTNN 2–3, MTP 4–5, MTPN 6–7 and defFreq 8–9, followed by four
            // single bytes at 10–13.
            MTN = structure.read_u16_BE();
            MTNN = structure.read_u16_BE();
            MTP = structure.read_u16_BE();
            MTPN = structure.read_u16_BE();
            defFreq = structure.read_u16_BE();
            MeasureMethod = structure.read_u8();
            DeviceAddr = structure.read_u8();
            RemoteBdRate = structure.read_u8();
            Protocol = structure.read_u8();
		    // Bytes 14–17 are read as one big-endian word, so bytes 01 02 03 04 give 0x01020304.
		    // The value is kept as a plain number and is not converted to an address type.
		    IPAddress = structure.read_u32_BE();
            // The port is read with read_u16_BE as the neighbouring fields are,
            // and toByteArray writes it with append_u16_BE.
            Port = structure.read_u16_BE();
            // NomU at 20–23 and NomPwr at 24–27 are four-byte floats in big-endian order.
            NomU = structure.read_float_BE();
            NomPwr = structure.read_float_BE();
            // The last two fields sit at offsets 28 and 29; nothing is read from bytes 30–34.
            DisplayManner = structure.read_u8();
            DisplayResolution = structure.read_u8();
        }
        #endregion

        public UInt16 MTN
        {
            get { return _MTN; }
            set { SetPropertyValue<UInt16>("MTN", ref _MTN, value); }
        }
        public UInt16 MTNN
        {
            get { return _MTNN; }
            set { SetPropertyValue<UInt16>("MTNN", ref _MTNN, value); }
        }
        public UInt16 MTP
        {
            get { return _MTP; }
            set { SetPropertyValue<UInt16>("MTP", ref _MTP, value); }
        }
        public UInt16 MTPN
        {
            get { return _MTPN; }
            set { SetPropertyValue<UInt16>("MTPN", ref _MTPN, value); }
        }
        public UInt16 defFreq
        {
            get { return _defFreq; }
            set { SetPropertyValue<UInt16>("defFreq", ref _defFreq, value); }
        }
        public byte MeasureMethod
        {
            get { return _MeasureMethod; }
            set { SetPropertyValue<byte>("MeasureMethod", ref _MeasureMethod, value); }
        }
        public byte DeviceAddr
        {
            get { return _DeviceAddr; }
            set { SetPropertyValue<byte>("DeviceAddr", ref _DeviceAddr, value); }
        }
        public byte RemoteBdRate
        {
            get { return _RemoteBdRate; }
            set { SetPropertyValue<byte>("RemoteBdRate", ref _RemoteBdRate, value); }
        }
        public byte Protocol
        {
            get { return _Protocol; }
            set { SetPropertyValue<byte>("Protocol", ref _Protocol, value); }
        }
		public UInt32 IPAddress
        {
            get { return _IPAddress; }
            set { SetPropertyValue<UInt32>("IPAddress", ref _IPAddress, value); }
        }
        public UInt16 Port
        {
            get { return _Port; }
            set { SetPropertyValue<UInt16>("Port", ref  _Port, value); }
        }
        public float NomU
        {
            get { return _NomU; }
            set { SetPropertyValue<float>("NomU", ref _NomU, value); }
        }
        public float NomPwr
        {
            get { return _NomPwr; }
            set { SetPropertyValue<float>("NomPwr", ref _NomPwr, value); }
        }
        public byte DisplayManner
        {
            get { return _DisplayManner; }
            set { SetPropertyValue<byte>("DisplayManner", ref _DisplayManner, value); }
        }
        public byte DisplayResolution
        {
            get { return _DisplayResolution; }
            // This setter stores the field directly instead of calling SetPropertyValue, so
            // whatever that base method does on a change does not happen for DisplayResolution.
            set { _DisplayResolution = value; }
        }

        #region implementace abstraktnich metod
        public override ByteArray toByteArray()
        {
            ByteArray structure = new ByteArray(35);

            structure.counter = 0;
            structure.append_u16_BE(MTN);
            structure.append_u16_BE(MTNN);
            structure.append_u16_BE(MTP);
            structure.append_u16_BE(MTPN);
            structure.append_u16_BE(defFreq);
            structure.append_u8(MeasureMethod);
            structure.append_u8(DeviceAddr);
            structure.append_u8(RemoteBdRate);
            structure.append_u8(Protocol);
            // Written as the same 32-bit big-endian word that fromByteArray reads, so the value
            // round-trips unchanged.
            structure.append_u32_BE(IPAddress);
            structure.append_u16_BE(Port);
            structure.append_float_BE(NomU);
            structure.append_float_BE(NomPwr);
            structure.append_u8(DisplayManner);
            structure.append_u8(DisplayResolution);
            // Moves the cursor over bytes 30–34 so it ends at 35, the record length; those bytes
            // are not set here.
            structure.counter += 5;

            return structure;
        }
        #endregion
    }
}
