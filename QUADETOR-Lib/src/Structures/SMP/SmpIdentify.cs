/*
 * Holds a device's identification block and converts it to and from a big-endian byte form. The
 * total length of that form selects the layout: a 16- or 32-bit device number, a 12-byte fixed
 * part, then sub-device types, a 32-byte address string or a 40-byte archive name. fromByteArray
 * picks the fields from the buffer length and builds a CIdentification from the device, props and
 * sub-device types. It throws when these resolve to an undefined type. toByteArray goes the other
 * way, working out the length from the current values. The object can also be built from an
 * SmyzIdentify, and Clone gives a copy with its own CIdentification linked to that copy.
 */
using DevExpress.Xpo;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMP
{
    [NonPersistent]
    public class SmpIdentify :
        CMstructure
    {
        /// <summary>
        /// Sériové číslo/ číslo zařízení
        /// 2,4
        /// </summary>
        private uint _DeviceNo;
        /// <summary>
        /// Identifikace
        /// 4,10
        /// </summary>
        private CIdentification _Identification = new CIdentification(0,0);
        /// <summary>
        /// Verze software
        /// </summary>
        private ushort _SoftwareVersion;
        /// <summary>
        /// Verze hardware
        /// </summary>
        private ushort _HardwareVersion;
        /// <summary>
        /// Informace o dostupných modulech. Je to součet následujících konstant.
        /// <seealso cref="CIdentification"/>
        /// </summary>
        private ushort _SoftwareModules;
        /// <summary>
        /// Adresa zařízení. Pouze pro víceadresní přístroje. Jako součást DeviceNo
        /// pokud je delší než 16 bitů
        /// </summary>
        private byte _DeviceAddr;
        /// <summary>
        /// Adresa zařízení. Pouze pro víceadresní přístroje. Jako součást DeviceNo
        /// pokud je adresa delší než 16 bitů jako string.
        /// </summary>
        [DevExpress.Xpo.DbType("nvarchar(32)")]
        public string AdeviceAddress;
        /// <summary>
        /// Pokud je jednotka SMY UNI nebo ...
        /// </summary>
        public ArchiveDefinition ArchiveDef;
        /// <summary>
        /// True when bit 128 of SoftwareModules is set or the identification reports the archUni
        /// device type; either one alone is enough.
        /// </summary>
        public bool IsUniArch
        {
            get { return ((SoftwareModules & 128) == 128 || Identifycation.isDeviceType(EDeviceType.archUni)); }
        }

        /// <summary>
        /// Verze bootloader/ jazyk
        /// 1,19
        /// </summary>
        private byte _BootloaderVersion;

        /// <summary>
        /// Base length of 16 bytes: a 2-byte device number, 12 fixed bytes (five 16-bit words plus
        /// the address and bootloader bytes) and one 16-bit sub-device type. toByteArray adds 32,
        /// 10 or 40 to this.
        /// </summary>
        public static ushort GetLength()
        {
            return 16;
        }
        public SmpIdentify()
            :
            base()
        { }
        public SmpIdentify(Session session)
            :
            base(session)
        { }
        /// <summary>
        /// Copies the number, the address and the props, device and first sub-device types from an
        /// SmyzIdentify; the other five sub-device slots and SoftwareModules stay zero.
        /// </summary>
        public SmpIdentify(SmyzIdentify smyzidentify) : base()
        {
            DeviceNo = smyzidentify.DeviceNo;
            DeviceAddr = smyzidentify.RemoteAddr; // malo by byt nastaveno SmyAddr pri tvorbe Identify
            _Identification = new CIdentification(smyzidentify.PropsType, smyzidentify.DeviceType, smyzidentify.SubDeviceType, 0,0,0,0,0);
            // Only for PropsType 12288 are the AFR software, hardware and bootloader versions
            // taken. Otherwise only SoftwareVersion is copied, and hardware and bootloader stay
            // zero. The byte cast keeps the low byte, and the setter then maps 255 to 0.
            if (smyzidentify.PropsType == 12288)
            {
                SoftwareVersion     = smyzidentify.SoftwareVersionAFR;
                HardwareVersion     = smyzidentify.HardwareVersionAFR;
                BootloaderVersion   = (byte)smyzidentify.BootloaderVersionAFR;
            }
            else
            {
                SoftwareVersion = smyzidentify.SoftwareVersion;
            }
        }

        public SmpIdentify(ByteArray structure, Session session)
            :
            base(session)
        {
            fromByteArray(structure);
        }
        public SmpIdentify(ByteArray structure)
            : base()
        {
            fromByteArray(structure);
        }
        public override string ToString()
        {
            // Gives the identify text, then the localized number label and DeviceNo in
            // parentheses.
            return IdentifyString + "(" + Resources.GlobalTR.Nr + " " + DeviceNo.ToString() + ")";
        }
        public string IdentifyString
        {
            get
            {
                // The archive name is used only when ArchiveDef is set and the type is archUniA;
                // otherwise the device-type string is used, in the form chosen by true here and by
                // false in IdentifyStringL.
                if (ArchiveDef != null && Identifycation.isDeviceType(EDeviceType.archUniA))
                    return ArchiveDef.Name;
                else return Identifycation.GetDeviceTypeString(true);
            }
        }
        public string IdentifyStringL
        {
            get
            {
                if (ArchiveDef != null && Identifycation.isDeviceType(EDeviceType.archUniA))
                    return ArchiveDef.Name;
                else return Identifycation.GetDeviceTypeString(false);
            }
        }
        public uint DeviceNo
        {
            get { return _DeviceNo; }
            set { SetPropertyValue("DeviceNo",ref _DeviceNo, value); }
        }
        public CIdentification Identifycation
        {
        get
        {
            return _Identification;
        }
        set
        {
            // A null value is replaced by CIdentification(0,0), so the getter never returns null.
            // Unlike the other setters, this one assigns directly, without SetPropertyValue.
            if (value==null) _Identification = new CIdentification(0, 0);
            else _Identification = value;
        } 
        }
        public ushort SoftwareVersion
        {
            get { return _SoftwareVersion; }
            set { SetPropertyValue("SoftwareVersion",ref _SoftwareVersion, value); }
        }
        public ushort HardwareVersion
        {
            get { return _HardwareVersion; }
            set { SetPropertyValue("HardwareVersion",ref _HardwareVersion, value); }
        }
        public ushort SoftwareModules
        {
            get { return _SoftwareModules; }
            set { SetPropertyValue("SoftwareModules",ref _SoftwareModules, value); }
        }
        public byte DeviceAddr
        {
            get { return _DeviceAddr; }
            set { SetPropertyValue("DeviceAddr",ref _DeviceAddr, value); }
        }
        public byte BootloaderVersion
        {
            get { return _BootloaderVersion; }
            // 255 is stored as 0; this setter also skips SetPropertyValue.
            set { if (value == 255) _BootloaderVersion = 0; else _BootloaderVersion = value; }
        }

        #region Comunication

        public override void fromByteArray(ByteArray structure)
        {
            // Only these total lengths are accepted, and the length alone decides which fields are
            // read below.
            ByteArray.checkNullAndLength(structure, "SmpIdentify", 14, 15, 16, 17, 26, 28, 48, 56, 66, 88);
            int len = structure.bytes.Length;
            structure.counter = 0;
         
            // Lengths 17, 28, 48 and 88 carry a 4-byte device number, the others a 2-byte one.
            // Example: 28 = 4 for the number + 12 fixed + six 2-byte sub-device types. For 15 and
            // 17 the reads cover one byte less than the buffer, so the last byte is not consumed.
            if (len == 17 || len == 28 || len == 48 || len == 88) 
                DeviceNo = structure.read_u32_BE();
            else
                DeviceNo = structure.read_u16_BE();
            ushort _ushortDeviceType = structure.read_u16_BE();
            ushort _ushortPropsType = structure.read_u16_BE();
            ushort _subDevice1 = 0, _subDevice2 = 0, _subDevice3 = 0, _subDevice4 = 0, _subDevice5 = 0, _subDevice6 = 0; 
            SoftwareVersion = structure.read_u16_BE();
            HardwareVersion = structure.read_u16_BE();
            SoftwareModules = structure.read_u16_BE();
            DeviceAddr = structure.read_u8();
            BootloaderVersion = structure.read_u8();
            // 16 and 56 carry one sub-device type: 16 = 14 + 2, and 56 = 16 + the 40-byte name.
            if (len == 16 || len == 56) 
            {
                _subDevice1 = structure.read_u16_BE();
            }
            // 26, 28 and 66 carry all six sub-device types; 66 = 26 + the 40-byte name.
            if (len == 28 || len == 26 || len == 66) 
            { 
                _subDevice1 = structure.read_u16_BE();
                _subDevice2 = structure.read_u16_BE();
                _subDevice3 = structure.read_u16_BE();
                _subDevice4 = structure.read_u16_BE();
                _subDevice5 = structure.read_u16_BE();
                _subDevice6 = structure.read_u16_BE();
            }
            // 48 and 88 carry a 32-byte address string right after the fixed fields and no
            // sub-device types.
            if (len == 48 || len == 88) 
            {
                ByteArray bAddress = structure.read_ByteArray(32);
                QuadetorString val = new QuadetorString(bAddress);
                AdeviceAddress = val.Value;
            }
            // 56, 66 and 88 end with a 40-byte name, which becomes a new ArchiveDefinition in the
            // current Session.
            if (len == 56 || len == 66 || len == 88)
            {
                ByteArray bName = structure.read_ByteArray(40);
                QuadetorString val = new QuadetorString(bName);
                ArchiveDef = new ArchiveDefinition(val.Value, Session);
            }

            // The identification is built only after all the reads, because the sub-device types
            // come last in the buffer; SetByIdent then receives this object.
            _Identification = new CIdentification(_ushortPropsType, _ushortDeviceType, _subDevice1, _subDevice2, _subDevice3,_subDevice4,_subDevice5,_subDevice6);
            Identifycation.SetByIdent(this);
            // The exception is raised after every property has been assigned, so a caller that
            // catches it holds a partly filled object.
            if (_Identification.isDeviceType(EDeviceType.nedefinovano))
                throw new InvalidStructureException(string.Format("SmpIdentify: Unidentified(Props type:{0:X4},Device type:{1:X4})", _ushortPropsType, _ushortDeviceType));

        }

        public override ByteArray toByteArray()
        {
            // The wide layout is chosen when DeviceNo needs more than 16 bits or an address string
            // is set. In that layout the 32-byte address field is always written.
            bool width32 = _DeviceNo > ushort.MaxValue || !string.IsNullOrEmpty(AdeviceAddress);
            bool width40 = ArchiveDef != null;
            CIdentification Ibase=this._Identification;
            bool moreDevice= Ibase._SubDeviceType2 != 0 || Ibase._SubDeviceType3!=0 || Ibase._SubDeviceType4!=0 || Ibase._SubDeviceType5!=0 || Ibase._SubDeviceType6!=0;
            ushort strucLen = GetLength();
            // Lengths: 16 plain, 48 with the wide layout, 26 with extra sub-device types, and each
            // of these plus 40 when an archive name is present (56, 88, 66). The wide layout takes
            // precedence, so it writes no sub-device types, matching the 48 and 88 layouts that
            // fromByteArray reads.
            if (width32)
                strucLen = (ushort)(strucLen + 32);
            else
                if (moreDevice) //  vice typu zarizeni SMY_TNS
                strucLen = (ushort)(strucLen + 10);
            if (width40)
                strucLen = (ushort)(strucLen + 40); 
            ByteArray retval = new ByteArray(strucLen);
            retval.counter = 0;
            if (width32)
                retval.append_u32_BE(_DeviceNo);
            else
                retval.append_u16_BE((ushort)_DeviceNo);
            retval.append_u16_BE(Ibase.deviceType);
            retval.append_u16_BE((ushort)Ibase.propsType);
            retval.append_u16_BE(_SoftwareVersion);
            retval.append_u16_BE(_HardwareVersion);
            retval.append_u16_BE(_SoftwareModules);
            retval.append_u8(_DeviceAddr);
            retval.append_u8(_BootloaderVersion);
            if (width32)
            {
                QuadetorString adr = new QuadetorString(32);
                adr.Value = AdeviceAddress;
                retval.append_ByteArray(adr);
            }
            else
            {
                retval.append_u16_BE(Ibase._SubDeviceType1);
                if(moreDevice)
                {
                    retval.append_u16_BE(Ibase._SubDeviceType2);
                    retval.append_u16_BE(Ibase._SubDeviceType3);
                    retval.append_u16_BE(Ibase._SubDeviceType4);
                    retval.append_u16_BE(Ibase._SubDeviceType5);
                    retval.append_u16_BE(Ibase._SubDeviceType6);
                }
            }
            if (width40)
            {
                QuadetorString adr = new QuadetorString(40);
                adr.Value = ArchiveDef.Name;
                retval.append_ByteArray(adr);
            }
            return retval;
        }

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so ArchiveDef is shared with the original. The
        /// identification is cloned and its ident set to the copy, so the copy does not refer back
        /// to the source.
        /// </summary>
        public SmpIdentify Clone()
        {
            SmpIdentify r=MemberwiseClone() as SmpIdentify;
            r.Identifycation = r.Identifycation.Clone();
            r.Identifycation.ident = r;
            return r;
        }
        #endregion

        public override byte GetCMD()
        {
            return 0x01;
        }
        public override byte SetCMD()
        {
            return 0x00;
        }
        public override bool HasPin()
        {
            return false;
        }
    }
}
