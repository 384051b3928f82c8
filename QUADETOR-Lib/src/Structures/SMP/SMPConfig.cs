/*
 * Holds the device's 44-byte configuration block, grouped into communication, display, local-time
 * and averaging settings, and converts it to and from bytes. fromByteArray rejects any buffer
 * whose length is not exactly 44, then reads every field big-endian in a fixed order that in
 * places differs from declaration order. toByteArray writes the same order back, with no checksum
 * and no leading marker byte. Each setter goes through SetPropertyValue, so values assigned while
 * decoding take the same change-notification path as any other assignment. GetCMD and SetCMD
 * supply the command codes for fetching and writing the block.
 */
using System;
using DevExpress.Xpo;
using QUADETOR.Communication;
using QUADETOR.Lib;

namespace QUADETOR.Structures.SMP
{
    [NonPersistent]
    public class SmpConfig : CMstructure
    {
        /// <summary>
        /// Used both for the exact-length test in fromByteArray and for the buffer in toByteArray.
        /// The fields sum to exactly this (3+12+6+4+2+3+5+2+3+2+2 = 44), so nothing is left over.
        /// </summary>
        public static UInt16 GetLength()
        {
            return 44;
        }

        /// <summary>
        /// Category only groups properties under headings in a property grid; the byte order is set
        /// by fromByteArray and toByteArray, not by where a property is declared.
        /// </summary>
        [System.ComponentModel.Category("Communication Options")]
        public byte DeviceAddr
        {
            get { return _DeviceAddr; }
            // SetPropertyValue stores the value in the backing field and raises change
            // notification under the name given here.
            set { SetPropertyValue("DeviceAddr", ref _DeviceAddr, value); }
        }
        private byte _DeviceAddr;

        /// <summary>
        /// RemoteBaudRate sits at offset 1, between DeviceAddr at 0 and Protocol at 2.
        /// </summary>
        [System.ComponentModel.Category("Communication Options")]
        public byte RemoteBaudRate
        {
            get { return _RemoteBaudRate; }
            set { SetPropertyValue("RemoteBaudRate", ref _RemoteBaudRate, value); }
        }
        private byte _RemoteBaudRate;

        [System.ComponentModel.Category("Communication Options")]
        public byte Protocol
        {
            get { return _Protocol; }
            set { SetPropertyValue("Protocol", ref _Protocol, value); }
        }
        private byte _Protocol;

        /// <summary>
        /// Read big-endian from offsets 3–6 as one 32-bit value; e.g. bytes 0A 00 00 01 give
        /// 0x0A000001. NETMask and Gateway follow at 7–10 and 11–14.
        /// </summary>
        [System.ComponentModel.Category("Communication Options")]
        public UInt32 IPAddress
        {
            get { return _IPAddress; }
            set { SetPropertyValue("IPAddress", ref _IPAddress, value); }
        }
        private UInt32 _IPAddress;

        [System.ComponentModel.Category("Communication Options")]
        public UInt32 NETMask
        {
            get { return _NETMask; }
            set { SetPropertyValue("NETMask", ref _NETMask, value); }
        }
        private UInt32 _NETMask;

        [System.ComponentModel.Category("Communication Options")]
        public UInt32 Gateway
        {
            get { return _Gateway; }
            set { SetPropertyValue("Gateway", ref _Gateway, value); }
        }
        private UInt32 _Gateway;

        /// <summary>
        /// First of three 16-bit ports at offsets 15–20, read as QUADETOR_Port, ModBus_Port,
        /// Web_Port.
        /// </summary>
        [System.ComponentModel.Category("Communication Options")]
        public UInt16 QUADETOR_Port
        {
            get { return _QUADETOR_Port; }
            set { SetPropertyValue("QUADETOR_Port", ref _QUADETOR_Port, value); }
        }
        private UInt16 _QUADETOR_Port;

        [System.ComponentModel.Category("Communication Options")]
        public UInt16 ModBus_Port
        {
            get { return _ModBus_Port; }
            set { SetPropertyValue("ModBusPort", ref _ModBus_Port, value); }
        }
        private UInt16 _ModBus_Port;

        [System.ComponentModel.Category("Communication Options")]
        public UInt16 Web_Port
        {
            get { return _Web_Port; }
            set { SetPropertyValue("Web_Port", ref _Web_Port, value); }
        }
        private UInt16 _Web_Port;

        /// <summary>
        /// On the wire DisplayManner (offset 21) precedes DisplayResolution (offset 22), the
        /// reverse of their declaration order; Language and Lock follow at 23 and 24.
        /// </summary>
        [System.ComponentModel.Category("Display Options")]
        public byte DisplayResolution
        {
            get { return _DisplayResolution; }
            set { SetPropertyValue("DisplayResolution", ref _DisplayResolution, value); }
        }
        private byte _DisplayResolution;

        [System.ComponentModel.Category("Display Options")]
        public byte DisplayManner
        {
            get { return _DisplayManner; }
            set { SetPropertyValue("DisplayManner", ref _DisplayManner, value); }
        }
        private byte _DisplayManner;

        [System.ComponentModel.Category("Display Options")]
        public byte Language
        {
            get { return _Language; }
            set { SetPropertyValue("Language", ref _Language, value); }
        }
        private byte _Language;

        [System.ComponentModel.Category("Display Options")]
        public byte Lock
        {
            get { return _Lock; }
            set { SetPropertyValue("Lock", ref _Lock, value); }
        }
        private byte _Lock;

        /// <summary>
        /// A 16-bit value at offsets 25–26, carried in the buffer as-is like every other field.
        /// </summary>
        [System.ComponentModel.Category("Display Options")]
        public UInt16 AdminPassword
        {
            get { return _AdminPassword; }
            set { SetPropertyValue("AdminPassword", ref _AdminPassword, value); }
        }
        private UInt16 _AdminPassword;

        /// <summary>
        /// TimeZone, SummerTime and Synchronization are single bytes at offsets 27, 28 and 29.
        /// </summary>
        [System.ComponentModel.Category("Local Time Options")]
        public byte TimeZone
        {
            get { return _Lcd_TimeZone; }
            set { SetPropertyValue("TimeZone", ref _Lcd_TimeZone, value); }
        }
        private byte _Lcd_TimeZone;
        [System.ComponentModel.Category("Local Time Options")]
        public byte SummerTime
        {
            get { return _Lcd_SummerTime; }
            set { SetPropertyValue("SummerTime", ref _Lcd_SummerTime, value); }
        }
        private byte _Lcd_SummerTime;

        [System.ComponentModel.Category("Local Time Options")]
        public byte Synchronization
        {
            get { return _Lcd_Synchronization; }
            set { SetPropertyValue("Synchronization", ref _Lcd_Synchronization, value); }
        }
        private byte _Lcd_Synchronization;

        /// <summary>
        /// The averaging block starts at offset 30 with the three window-type bytes UI, PQS and
        /// Pmax, so PmaxWindowType is read at 32 although it is declared last.
        /// </summary>
        [System.ComponentModel.Category("Averageing Options")]
        public byte UI_WidowType
        {
            get { return _UI_WidowType; }
            set { SetPropertyValue("UI_WindowType", ref _UI_WidowType, value); }
        }
        private byte _UI_WidowType;

        [System.ComponentModel.Category("Averageing Options")]
        public byte PQS_WindowType
        {
            get { return _PQS_WindowType; }
            set { SetPropertyValue("PQS_WindowType", ref _PQS_WindowType, value); }
        }
        private byte _PQS_WindowType;

        /// <summary>
        /// UI_WindowLength and PQS_WindowLength are single bytes at 33 and 34, while
        /// PmaxWindowLength is 16-bit at 35–36.
        /// </summary>
        [System.ComponentModel.Category("Averageing Options")]
        public byte UI_WindowLength
        {
            get { return _UI_WindowLength; }
            set { SetPropertyValue("UI_WindowLength", ref _UI_WindowLength, value); }
        }
        private byte _UI_WindowLength;

        [System.ComponentModel.Category("Averageing Options")]
        public byte PQS_WindowLength
        {
            get { return _PQS_WindowLength; }
            set { SetPropertyValue("PQS_WindowLength", ref _PQS_WindowLength, value); }
        }
        private byte _PQS_WindowLength;

        /// <summary>
        /// UI_AutoErase, PQS_AutoErase and FlickerTshort are single bytes at offsets 37, 38 and 39.
        /// </summary>
        [System.ComponentModel.Category("Averageing Options")]
        public byte UI_AutoErase
        {
            get { return _UI_AutoErase; }
            set { SetPropertyValue("UI_AutoErase", ref _UI_AutoErase, value); }
        }
        private byte _UI_AutoErase;

        [System.ComponentModel.Category("Averageing Options")]
        public byte PQS_AutoErase
        {
            get { return _PQS_AutoErase; }
            set { SetPropertyValue("PQS_AutoErase", ref _PQS_AutoErase, value); }
        }
        private byte _PQS_AutoErase;

        [System.ComponentModel.Category("Averageing Options")]
        public byte FlickerTshort
        {
            get { return _FlickerTshort; }
            set { SetPropertyValue("FlickerTshort", ref _FlickerTshort, value); }
        }
        private byte _FlickerTshort;

        /// <summary>
        /// Unlike the single-byte FlickerTshort, this is 16-bit, at offsets 40–41; FlickerOffset
        /// closes the block at 42–43.
        /// </summary>
        [System.ComponentModel.Category("Averageing Options")]
        public UInt16 FlickerTlong
        {
            get { return _FlickerTlong; }
            set { SetPropertyValue("FlickerTlong", ref _FlickerTlong, value); }
        }
        private UInt16 _FlickerTlong;

        [System.ComponentModel.Category("Averageing Options")]
        public UInt16 FlickerOffset
        {
            get { return _FlickerOffset; }
            set { SetPropertyValue("FlickerOffset", ref _FlickerOffset, value); }
        }
        private UInt16 _FlickerOffset;

        [System.ComponentModel.Category("Averageing Options")]
        public UInt16 PmaxWindowLength
        {
            get { return _PmaxWindowLength; }
            set { SetPropertyValue("PmaxWindowLength", ref _PmaxWindowLength, value); }
        }
        private UInt16 _PmaxWindowLength;

        [System.ComponentModel.Category("Averageing Options")]
        public byte PmaxWindowType
        {
            get { return _PmaxWindowType; }
            set { SetPropertyValue("PmaxWindowType", ref _PmaxWindowType, value); }
        }
        private byte _PmaxWindowType;

        public SmpConfig() : base() { }
        protected SmpConfig(DevExpress.Xpo.Session session) : base(session) { }
        /// <summary>
        /// Decoding inside the constructor means a wrong-length buffer makes construction itself
        /// throw InvalidStructureException.
        /// </summary>
        public SmpConfig(ByteArray structure) { fromByteArray(structure); }
        /// <summary>
        /// Same decoding as the session-less form, but the object is bound to the given XPO
        /// session.
        /// </summary>
        public SmpConfig(ByteArray structure, Session session) : base(session) { fromByteArray(structure); }


        public override void fromByteArray(ByteArray structure)
        {
            // Both shorter and longer buffers are rejected. The hex dump is built only when debug
            // logging is enabled, so the conversion costs nothing otherwise.
            if (structure.bytes.Length != GetLength())
            {
                if (SmpConfig.log.IsDebugEnabled) { SmpConfig.log.Debug("Invalid structure " + structure.toHexString()); }
                throw new InvalidStructureException("Not enough bytes in the provided structure");
            }
            // Decoding starts at offset 0 because this block, unlike the archive records, has no
            // leading marker byte.
            structure.counter = 0;
            DeviceAddr = structure.read_u8();
            RemoteBaudRate = structure.read_u8();
            Protocol = structure.read_u8();
            IPAddress = structure.read_u32_BE();
            NETMask = structure.read_u32_BE();
            Gateway = structure.read_u32_BE();
            QUADETOR_Port = structure.read_u16_BE();
            ModBus_Port = structure.read_u16_BE();
            Web_Port = structure.read_u16_BE();
            DisplayManner = structure.read_u8();
            DisplayResolution = structure.read_u8();
            Language = structure.read_u8();
            Lock = structure.read_u8();
            AdminPassword = structure.read_u16_BE();

            TimeZone = structure.read_u8();
            SummerTime = structure.read_u8();
            Synchronization = structure.read_u8();

            UI_WidowType = structure.read_u8();
            PQS_WindowType = structure.read_u8();
            PmaxWindowType = structure.read_u8();
            UI_WindowLength = structure.read_u8();
            PQS_WindowLength = structure.read_u8();
            PmaxWindowLength = structure.read_u16_BE();
            UI_AutoErase = structure.read_u8();
            PQS_AutoErase = structure.read_u8();
            FlickerTshort = structure.read_u8();
            FlickerTlong = structure.read_u16_BE();
            FlickerOffset = structure.read_u16_BE();
            structure.counter = 4;
            structure.counter = 1;
        }

        public override ByteArray toByteArray()
        {
            // The buffer is exactly GetLength() bytes and the appends that follow fill all 44 of
            // them; no CRC is generated for this block.
            ByteArray b = new ByteArray(GetLength());
            b.counter = 0;
            b.append_u8(DeviceAddr);
            b.append_u8(RemoteBaudRate);
            b.append_u8(Protocol);
            b.append_u32_BE(IPAddress);
            b.append_u32_BE(NETMask);
            b.append_u32_BE(Gateway);
            b.append_u16_BE(QUADETOR_Port);
            b.append_u16_BE(ModBus_Port);
            b.append_u16_BE(Web_Port);
            b.append_u8(DisplayManner);
            b.append_u8(DisplayResolution);
            b.append_u8(Language);
            b.append_u8(Lock);
            b.append_u16_BE(AdminPassword);

            b.append_u8(TimeZone);
            b.append_u8(SummerTime);
            b.append_u8(Synchronization);

            b.append_u8(UI_WidowType);
            b.append_u8(PQS_WindowType);
            b.append_u8(PmaxWindowType);
            b.append_u8(UI_WindowLength);
            b.append_u8(PQS_WindowLength);
            b.append_u16_BE(PmaxWindowLength);
            b.append_u8(UI_AutoErase);
            b.append_u8(PQS_AutoErase);
            b.append_u8(FlickerTshort);
            b.append_u16_BE(FlickerTlong);
            // FlickerOffset is the last value and ends exactly at offset 43, the final byte of the
            // buffer.
            b.append_u16_BE(FlickerOffset);
            b.counter = 4;
            b.counter = 1;
            return b;
        }

        /// <summary>
        /// Command code for fetching this block; SetCMD returns the code for writing it, and both
        /// are constant for every instance.
        /// </summary>
        public override byte GetCMD()
        {
            return 0x4E;
        }

        public override byte SetCMD()
        {
            return 0x4F;
        }
        public override bool HasPin()
        {
            return true;
        }


        public override bool UNIsupport()
        {
            return true;
        }
        public override void GetFromUNI(UniversalConfigs UNI)
        {
        }

        public override void SetToUNI(UniversalConfigs UNI)
        {
        }

    }
}
