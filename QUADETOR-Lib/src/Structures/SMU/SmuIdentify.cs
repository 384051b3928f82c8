/*
 * Decodes a 14-byte identification record into a device number, type, properties type, software
 * version and address, and builds a readable model name from the type code. fromByteArray reads
 * the first nine bytes big-endian through the setters. toByteArray writes them back and pads bytes
 * 9–13 with 0xFF. realType derives its text from the stored type alone.
 */
using System;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMU
{
    public class SmuIdentify : QuadetorStructure
    {
        private UInt16 _DeviceNo;
        private UInt16 _DeviceType;
        private UInt16 _PropsType;
        private UInt16 _SoftwareVersion;
        private byte _DeviceAddr;

        public SmuIdentify(ByteArray structure)
        {
            fromByteArray(structure);
        }

        #region implementace abstraktnich metod
        public override void fromByteArray(ByteArray structure)
        {
            // Length 14 covers the nine data bytes plus five trailing bytes that reading ignores.
            ByteArray.checkNullAndLength(structure, "SmuIdentify", 14);

            structure.counter = 0;

            // Offsets are DeviceNo 0–1, DeviceType 2–3, PropsType 4–5, SoftwareVersion 6–7 and
            // DeviceAddr 8.
            DeviceNo = structure.read_u16_BE();
            DeviceType = structure.read_u16_BE();
            PropsType = structure.read_u16_BE();
            SoftwareVersion = structure.read_u16_BE();
            DeviceAddr = structure.read_u8();
        }
        #endregion

        public UInt16 DeviceNo
        {
            get { return _DeviceNo; }
            set { SetPropertyValue<UInt16>("DeviceNo", ref _DeviceNo, value); }
        }
        public UInt16 DeviceType
        {
            get { return _DeviceType; }
            set { SetPropertyValue<UInt16>("DeviceType", ref _DeviceType, value); }
        }
        public UInt16 PropsType
        {
            get { return _PropsType; }
            set { SetPropertyValue<UInt16>("PropsType", ref _PropsType, value); }
        }
        public UInt16 SoftwareVersion
        {
            get { return _SoftwareVersion; }
            set { SetPropertyValue<UInt16>("SoftwareVersion", ref _SoftwareVersion, value); }
        }
        public byte DeviceAddr
        {
            get { return _DeviceAddr; }
            set { SetPropertyValue<byte>("DeviceAddr", ref _DeviceAddr, value); }
        }

        /// <summary>
        /// The text is built from three parts: the model taken from the exact type code, then the
        /// mask test, then a space and the suffix chosen by the high byte. For example, 0x2001
        /// matches SMU44RR; 0x2001 &amp; 0x2010 is 0x2000, so nothing is overridden; 0x2001 / 0x100
        /// is 0x20. The result is "SMU44RR  without remote" with two spaces, since each suffix
        /// begins with one.
        /// </summary>
        public string realType
        {
            get
            {
                string result = "Unrecognized";
                string commRevision = "";

                switch (_DeviceType)
                {
                    case 0x2000: result = "SMU44"; break;
                    case 0x2001: result = "SMU44RR"; break;
                    case 0x2002: result = "SMU44II"; break;
                    case 0x2003: result = "SMU44RI"; break;
				}
				// Runs after the switch and overrides it: any code with both 0x2000 and 0x0010 set
				// is named SMU33. For example, 0x2412 & 0x2010 is 0x2010, so it becomes SMU33 even
				// though the first switch left it Unrecognized.
				if((_DeviceType & 0x2010) == 0x2010) {
					result = "SMU33";
				}
				
				// Integer division by 0x100 keeps the high byte. A high byte with no case, such as
				// 0x23, leaves the suffix empty, and the result then ends in a space.
				switch (_DeviceType/0x100) {
                    case 0x20: commRevision = " without remote"; break;
                    case 0x21: commRevision = " 485"; break;
                    case 0x22: commRevision = " Profibus"; break;
                    case 0x24: commRevision = " Wifi"; break;
                    case 0x25: commRevision = " Bluetooth"; break;
                    case 0x26: commRevision = " 232"; break;
                }

                return result + " " + commRevision;
            }
		}

        #region implementace abstraktnich metod
        public override ByteArray toByteArray()
        {
            ByteArray structure = new ByteArray(14);

            structure.counter = 0;
            structure.append_u16_BE(DeviceNo);
            structure.append_u16_BE(DeviceType);
            structure.append_u16_BE(PropsType);
            structure.append_u16_BE(SoftwareVersion);
            structure.append_u8(DeviceAddr);
            // Pads offsets 9–13 with 0xFF so the buffer reaches 14 bytes.
            for (byte i = 0; i < 5; i++)
            {
                structure.append_u8(0xFF);
            }

            return structure;
        }
        #endregion
    }
}
