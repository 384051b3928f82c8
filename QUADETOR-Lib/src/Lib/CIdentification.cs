using System;
using System.Collections.Generic;
using QUADETOR.Structures.SMP;

namespace QUADETOR.Lib
{
    public partial class CIdentificationI
    {
        /// <summary>
        /// The arguments an identification was generated from (DeviceTypeGenerator.GetCIdentificationI).
        /// </summary>
        public class Selected
        {
            public EPropsType PropsType;
            public EDeviceType DeviceType;
            public EDeviceType[] dts;
        }

        public partial class DeviceTypeGenerator
        {
            /// <summary>
            /// Adds one option line: the device types offered on it, DT1_None first for an optional line.
            /// </summary>
            private static void addDT_LineNameOption(EDeviceType[] options, ref DeviceTypeGenerator ret)
            {
                ret.AllDeviceTypes.Add(new List<EDeviceType>(options));
            }

            /// <summary>
            /// One generator per base model (the DT1_ device types), named by its display text.
            /// </summary>
            private static List<DeviceTypeGenerator> GetAllDevices()
            {
                CIdentificationI ci = new CIdentificationI();
                List<DeviceTypeGenerator> ret = new List<DeviceTypeGenerator>();
                foreach (EDeviceType d in Enum.GetValues(typeof(EDeviceType)))
                {
                    if (((uint)d & 0xF0000000) != 0x10000000 || d == EDeviceType.DT1_None)
                        continue;
                    string name = (ci.deviceTypeToString(d) ?? "").Split('|')[0].Trim();
                    if (name != "" && !ret.Exists(x => x.DeviceType == d))
                        ret.Add(GetDevice(EPropsType.SM, d, name));
                }
                return ret;
            }
        }
    }

    /// <summary>
    /// The identification of one device: its PropsType/DeviceType pair (and sub-types) decoded by
    /// CIdentificationI.CreatePropsTypes into the device-type flags, plus the identify record it came from.
    /// </summary>
    [Serializable]
    public class CIdentification : CIdentificationI
    {
        /// <summary>
        /// Record the identification was read from; set by SetByIdent.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public SmpIdentify ident;

        public static CIdentification none { get { return new CIdentification(0, 0); } }
        public static CIdentification SMP { get { return new CIdentification((ushort)EPropsType.SM, 0x4000); } }
        public static CIdentification SMQ { get { return new CIdentification((ushort)EPropsType.SM, 0x6000); } }
        public static CIdentification SMZ { get { return new CIdentification((ushort)EPropsType.SM, 0x1000); } }
        public static CIdentification PA33 { get { return new CIdentification((ushort)EPropsType.SM, 0xA000); } }
        public static CIdentification SIMONPQ { get { return new CIdentification((ushort)EPropsType.Simon, 0x8000); } }
        public static CIdentification NOVAR { get { return new CIdentification((ushort)EPropsType.Novar, 0); } }
        public static CIdentification SMD { get { return new CIdentification((ushort)EPropsType.SMD, 0xA100); } }
        public static CIdentification NRC { get { return new CIdentification((ushort)EPropsType.Universal, 0); } }
        public static CIdentification Universal { get { return new CIdentification((ushort)EPropsType.Universal, 0); } }

        public CIdentification()
        {
            ClearIdentification();
        }

        public CIdentification(ushort PropsType, ushort DeviceType)
            : this(PropsType, DeviceType, 0, 0, 0, 0, 0, 0)
        {
        }

        public CIdentification(ushort PropsType, ushort DeviceType, ushort SubDeviceType1, ushort SubDeviceType2, ushort SubDeviceType3, ushort SubDeviceType4, ushort SubDeviceType5, ushort SubDeviceType6)
        {
            CreatePropsTypes(PropsType, DeviceType, SubDeviceType1, SubDeviceType2, SubDeviceType3, SubDeviceType4, SubDeviceType5, SubDeviceType6);
        }

        public EPropsType propsType
        {
            get { return _propsType; }
            set { _propsType = value; }
        }

        public ushort deviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }

        public ushort SubDeviceType1 { get { return _SubDeviceType1; } set { _SubDeviceType1 = value; } }
        public ushort SubDeviceType2 { get { return _SubDeviceType2; } set { _SubDeviceType2 = value; } }
        public ushort SubDeviceType3 { get { return _SubDeviceType3; } set { _SubDeviceType3 = value; } }
        public ushort SubDeviceType4 { get { return _SubDeviceType4; } set { _SubDeviceType4 = value; } }
        public ushort SubDeviceType5 { get { return _SubDeviceType5; } set { _SubDeviceType5 = value; } }
        public ushort SubDeviceType6 { get { return _SubDeviceType6; } set { _SubDeviceType6 = value; } }

        /// <summary>
        /// The archives this kind of device keeps.
        /// </summary>
        public QUADETOR.Types.ArchiveList aList
        {
            get { return new QUADETOR.Types.ArchiveList(this); }
        }

        /// <summary>
        /// Two identifications are of one device class when their props type and the top nibble of
        /// their device type agree (see GetDeviceClassRange).
        /// </summary>
        public bool isSameDeviceClass(CIdentification other)
        {
            return other != null && propsType == other.propsType && (deviceType & 0xF000) == (other.deviceType & 0xF000);
        }

        public void SetByIdent(SmpIdentify identify)
        {
            ident = identify;
            // The device-type flags are derived from the stored numbers once they are all set
            // (they are read back one by one through SmpIdentifyDB's columns); the user's name stays.
            string name = UserName;
            CreatePropsTypes((ushort)_propsType, _deviceType, _SubDeviceType1, _SubDeviceType2, _SubDeviceType3, _SubDeviceType4, _SubDeviceType5, _SubDeviceType6);
            UserName = name;
        }

        /// <summary>The device type's name (as printed by e_get and the tester).</summary>
        public override string ToString()
        {
            return GetDeviceTypeString(false);
        }

        public CIdentification Clone()
        {
            CIdentification r = (CIdentification)MemberwiseClone();
            r.deviceTypes = new List<EDeviceType>(deviceTypes);
            return r;
        }

        public static bool isDeviceType(CIdentification id, params EDeviceType[] d)
        {
            return id != null && id.isDeviceType(d);
        }

        /// <summary>
        /// PropsType and DeviceType bounds of one device class, for database queries.
        /// </summary>
        public class Range
        {
            public ushort PropsTypeMin;
            public ushort PropsTypeMax;
            public ushort DeviceTypeMin;
            public ushort DeviceTypeMax;
        }

        /// <summary>
        /// The class of a device is its props type with the top nibble of its device type.
        /// </summary>
        public static Range[] GetDeviceClassRange(CIdentification id)
        {
            ushort dt = (ushort)(id.deviceType & 0xF000);
            return new Range[] { new Range { PropsTypeMin = (ushort)id.propsType, PropsTypeMax = (ushort)id.propsType, DeviceTypeMin = dt, DeviceTypeMax = (ushort)(dt | 0x0FFF) } };
        }
    }

    public partial class CIdentificationI
    {
        /// <summary>
        /// Number of alarm outputs and inputs the device type offers; the flags carry no such
        /// count, so none is known and 255 is returned, which the callers take as no limit (the
        /// quantity tree hides no I/O item, the status and alarm lists keep their own caps).
        /// </summary>
        public int GetMaxOutputs()
        {
            return 255;
        }

        public int GetMaxInput()
        {
            return 255;
        }

        /// <summary>
        /// Relay outputs of a Novar regulator, from its output option (R = relays, T = transistors:
        /// R07 has 7 relays, T9R7 7, T18 none); 0 for other devices.
        /// </summary>
        public int GetNovarRelayCount()
        {
            if (isDeviceType(EDeviceType.DT2_M_07, EDeviceType.DT2_M_7R9T)) return 7;
            if (isDeviceType(EDeviceType.DT2_M_09, EDeviceType.DT2_M_9R9T)) return 9;
            if (isDeviceType(EDeviceType.DT2_M_13)) return 13;
            if (isDeviceType(EDeviceType.DT2_M_R15, EDeviceType.DT2_M_T9R15)) return 15;
            if (isDeviceType(EDeviceType.DT2_M_16)) return 16;
            if (isDeviceType(EDeviceType.DT2_M_18)) return 18;
            if (isDeviceType(EDeviceType.DT2_M_R24)) return 24;
            if (isDeviceType(EDeviceType.DT2_M_T18R6)) return 6;
            return 0;
        }
    }
}
