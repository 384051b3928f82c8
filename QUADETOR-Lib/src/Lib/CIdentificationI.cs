/*
 * Holds a device identification record serialized to XML, plus a method that resets most of it to
 * an undefined state.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUADETOR.Lib
{
    public partial class  CIdentificationI
    {
        public EPropsType _propsType;

        public ushort _deviceType;
        public CIdentificationI.Selected selected;

        public ushort _SubDeviceType1;
        public ushort _SubDeviceType2;
        public ushort _SubDeviceType3;
        public ushort _SubDeviceType4;
        public ushort _SubDeviceType5;
        public ushort _SubDeviceType6;

        public string UserName;
        /// <summary>
        /// Excluded from XML serialization, so a deserialized instance starts with this list empty.
        /// </summary>
        [XmlIgnore]public List<EDeviceType> deviceTypes = new List<EDeviceType>();

        /// <summary>
        /// Leaves _deviceType and selected unchanged.
        /// </summary>
        public void ClearIdentification()
        {
            _propsType = EPropsType.Undefined;
            deviceTypes.Clear();
            // After a reset the list holds one DT1_None entry rather than being empty.
            deviceTypes.Add(EDeviceType.DT1_None);
            _SubDeviceType1 = 0;
            _SubDeviceType2 = 0;
            _SubDeviceType3 = 0;
            _SubDeviceType4 = 0;
            _SubDeviceType5 = 0;
            _SubDeviceType6 = 0;
            UserName = null;
        }

    }
}
