/*
 * Reads and writes a device identification block in one of two layouts picked by its length. The
 * 16-byte layout is read with big-endian words and fills the three AFR version words; the 14-byte
 * layout fills SoftwareVersion, RemoteAddr and SubDeviceType. DeviceNo, PropsType, SoftwareVersion
 * and RemoteAddr are set through SetPropertyValue. toByteArray writes back only the 14-byte
 * layout.
 */
using System;
using System.Windows.Forms;
using QUADETOR.Communication;
using DevExpress.Xpo;

namespace QUADETOR.Structures.SMY_Z
{
    [NonPersistent]
    public class SmyzIdentify : QuadetorStructure
    {
        /// <summary>
        /// The three AFR words are filled only from the 16-byte layout.
        /// </summary>
        public UInt16 SoftwareVersionAFR;
        public UInt16 HardwareVersionAFR;
        public UInt16 BootloaderVersionAFR;

        /////// PROPERTY //////
        private UInt16 _DeviceNo;
        /// <summary>
        /// Filled only from the 14-byte layout, from bytes 10-11, and never written by toByteArray.
        /// </summary>
        public UInt16 SubDeviceType;
        private UInt16 _DeviceType;
        private UInt16 _PropsType;
        private byte _SoftwareVersion;
        private byte _RemoteAddr;
        /////////////////////

        
        public SmyzIdentify()
        {
        }

        public SmyzIdentify(ByteArray structure)
        {
            fromByteArray(structure);
        }


        public override void fromByteArray(ByteArray structure) //citu struktur
        {
            // Only lengths 14 and 16 are passed as allowed; the length then selects which layout
            // is read.
            ByteArray.checkNullAndLength(structure, "SmyzIdentify", new Int32[] { 14, 16 });
            int newStructure = structure.bytes.Length;

            // Reading starts at byte 0 whatever position the caller left the buffer at.
            structure.counter = 0;
            if (newStructure == 16)
            {
                this.DeviceNo = structure.read_u16_BE();
                this.DeviceType = structure.read_u16_BE();
                this.PropsType = structure.read_u16_BE();
                this.SoftwareVersionAFR = structure.read_u16_BE();
                this.HardwareVersionAFR = structure.read_u16_BE();
                this.BootloaderVersionAFR = structure.read_u16_BE();
                // The last 4 bytes of the 16-byte layout are skipped unread.
                structure.counter += 4;

            }
            else
            {
                this.DeviceNo = structure.read_u16();
                this.DeviceType = structure.read_u16();
                this.PropsType = structure.read_u16();
                this.SoftwareVersion = structure.read_u8();
                // Byte 7 is skipped, so RemoteAddr comes from byte 8.
                structure.counter += 1;
                this.RemoteAddr = structure.read_u8();
                // DeviceNo 0xFFFF is replaced by 0xFE00 plus the remote address: RemoteAddr 5
                // gives 0xFE05.
                if (this.DeviceNo == 0xFFFF) this.DeviceNo = (UInt16)(RemoteAddr + 0xFE00);
                // Byte 9 is skipped; SubDeviceType is then read from bytes 10-11, and bytes 12-13
                // are left unread.
                structure.counter += 1;
                this.SubDeviceType = structure.read_u16();
            }

        }


        public UInt16 DeviceNo
        {
            get { return _DeviceNo; }
            set { SetPropertyValue("DeviceNo", ref this._DeviceNo, value); }
        }
        public UInt16 DeviceType
        {
            get { return _DeviceType; }
            // Unlike the other properties, this setter assigns the field directly instead of going
            // through SetPropertyValue.
            set { _DeviceType = value; }
        }

       
        /// <summary>
        /// Props types the calibration form (ENVIS.Daq) compares with: a device manager without an
        /// identification (disconnected) reports the none identification, props type 0.
        /// </summary>
        public static class SmyzPropsType
        {
            public const QUADETOR.Lib.EPropsType DISCONNECTED = QUADETOR.Lib.EPropsType.Undefined;
        }
        public UInt16 PropsType
        {
            get { return _PropsType; }
            set { SetPropertyValue("PropsType", ref this._PropsType, value); }
        }
        public byte SoftwareVersion
        {
            get { return _SoftwareVersion; }
            set { SetPropertyValue("SoftwareVersion", ref this._SoftwareVersion, value); }
        }
        public byte RemoteAddr
        {
            get { return _RemoteAddr; }
            set { SetPropertyValue("RemoteAddr", ref this._RemoteAddr, value); }
        }
        public string realSoftVersion
        {
            get
            {
                // The high nibble is the major number and the low nibble the minor: 0x23 gives
                // "2.3".
                return (((SoftwareVersion & 0xF0) >> 4).ToString() + "." + (SoftwareVersion & 0x0F).ToString());
            }
        }

        public override QUADETOR.Structures.ByteArray toByteArray() // zapis struktury
        {
            ByteArray ba = new ByteArray(14);
            ba.counter = 0;

            ba.append_u16(this.DeviceNo);
            ba.append_u16(this.DeviceType);
            ba.append_u16(this.PropsType);
            ba.append_u8(this.SoftwareVersion);
            // Skips byte 7, matching the byte the 14-byte reader skips.
            ba.counter = ba.counter + 1;
            ba.append_u8(this.RemoteAddr);
            // Advances from 9 to 14, so bytes 9-13, including SubDeviceType's position, are not
            // written.
            ba.counter = ba.counter + 5;

            return ba;
        }
    }
}
