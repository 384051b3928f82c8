using DevExpress.Xpo;

namespace QUADETOR.Structures.Comar
{
    /// <summary>
    /// Constants (calibration constants) block of the SMC/Comar devices, kept as the device sends it.
    /// </summary>
    [NonPersistent]
    public class SMCKonstants : QuadetorStructure
    {
        public ByteArray data;

        public SMCKonstants() { }
        public SMCKonstants(ByteArray structure) { fromByteArray(structure); }

        public override void fromByteArray(ByteArray structure) { data = structure; }
        public override ByteArray toByteArray() { return data; }
    }

    /// <summary>
    /// A calibration request/answer of the SMC/Comar devices, kept as the device sends it.
    /// </summary>
    [NonPersistent]
    public class SMCcalibration : QuadetorStructure
    {
        public ByteArray data;

        public SMCcalibration() { }
        public SMCcalibration(ByteArray structure) { fromByteArray(structure); }

        public override void fromByteArray(ByteArray structure) { data = structure; }
        public override ByteArray toByteArray() { return data; }
    }

    /// <summary>
    /// Actual data of the Comar devices, kept as the device sends it.
    /// </summary>
    [NonPersistent]
    public class ComarActData : QuadetorStructure
    {
        public ByteArray data;

        public ComarActData() { }
        public ComarActData(ByteArray structure) { fromByteArray(structure); }

        public override void fromByteArray(ByteArray structure) { data = structure; }
        public override ByteArray toByteArray() { return data; }
    }

    /// <summary>
    /// Actual data of the SMC devices (28 bytes): currents in 0.01 A (short.MaxValue = none),
    /// temperatures in °C (sbyte.MaxValue = none), the output bits, hardware error and state.
    /// </summary>
    [NonPersistent]
    public class SMCActData : QuadetorStructure
    {
        public short Idc, Iac, Idcavg, Idcavgmax, Idcavgmin, Iacavg, Iacavgmax, Iacavgmin;
        public sbyte Temp, Tempmax, Tempmin;
        public byte Output;
        public ushort HWError;
        public ushort DeviceState;

        public SMCActData() { }
        public SMCActData(Session session) : base(session) { }
        public SMCActData(ByteArray structure) { fromByteArray(structure); }

        public override void fromByteArray(ByteArray ba)
        {
            ByteArray.checkNullAndLength(ba, "SMCActData", 28);
            ba.counter = 0;
            Idc = ba.read_s16_BE(); Iac = ba.read_s16_BE();
            Idcavg = ba.read_s16_BE(); Idcavgmax = ba.read_s16_BE(); Idcavgmin = ba.read_s16_BE();
            Iacavg = ba.read_s16_BE(); Iacavgmax = ba.read_s16_BE(); Iacavgmin = ba.read_s16_BE();
            Temp = ba.read_s8(); Tempmax = ba.read_s8(); Tempmin = ba.read_s8();
            Output = ba.read_u8();
            HWError = ba.read_u16_BE();
            DeviceState = ba.read_u16_BE();
        }

        public override ByteArray toByteArray()
        {
            ByteArray ba = new ByteArray(28);
            ba.append_s16_BE(Idc); ba.append_s16_BE(Iac);
            ba.append_s16_BE(Idcavg); ba.append_s16_BE(Idcavgmax); ba.append_s16_BE(Idcavgmin);
            ba.append_s16_BE(Iacavg); ba.append_s16_BE(Iacavgmax); ba.append_s16_BE(Iacavgmin);
            ba.append_s8(Temp); ba.append_s8(Tempmax); ba.append_s8(Tempmin);
            ba.append_u8(Output);
            ba.append_u16_BE(HWError);
            ba.append_u16_BE(DeviceState);
            return ba;
        }
    }
}
