using DevExpress.Xpo;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMY_Z
{
    /// <summary>
    /// Measured values shared by the SMY/SMZ actual-data block and its archive records, in the
    /// device's raw units, with the conversions to physical units. Voltages and powers are scaled by
    /// the transformer ratios of confN (1 without a configuration).
    /// </summary>
    [NonPersistent]
    public abstract class SmyzBaseData : QuadetorStructure
    {
        public SmyzConfig confN;

        public ushort U1;
        public ushort U2;
        public ushort U3;
        public short I1;
        public short I2;
        public short I3;
        public byte[] PF = new byte[3];
        public byte Fr;
        public byte T;
        public int P1;
        public int P2;
        public int P3;
        public byte[] ThdU = new byte[3];
        public byte[] HarU1 = new byte[24];
        public byte[] HarU2 = new byte[24];
        public byte[] HarU3 = new byte[24];
        public byte[] ThdI = new byte[3];
        public byte[] HarI1 = new byte[24];
        public byte[] HarI2 = new byte[24];
        public byte[] HarI3 = new byte[24];
        /// <summary>Set while the harmonic arrays of a derived record have to be rebuilt from the bytes above.</summary>
        protected bool harmchanged = true;

        public SmyzBaseData() : base() { }
        public SmyzBaseData(Session session) : base(session) { }

        /// <summary>
        /// THD of phases 1-3 in %, from the THD bytes (encoded as the harmonics are, as Novar's THD).
        /// </summary>
        public float ThdU1c => Thd(ThdU, 0);
        public float ThdU2c => Thd(ThdU, 1);
        public float ThdU3c => Thd(ThdU, 2);
        public float ThdI1c => Thd(ThdI, 0);
        public float ThdI2c => Thd(ThdI, 1);
        public float ThdI3c => Thd(ThdI, 2);

        static float Thd(byte[] thd, int i)
        {
            return thd == null || thd.Length <= i ? float.NaN : QUADETOR.Types.Ext.calculateTHD(thd[i]);
        }

        public float MTPc
        {
            get { return confN == null ? 1 : confN.MTPc; }
        }

        public float MTNc
        {
            get { return confN == null ? 1 : confN.MTNc; }
        }

        /// <summary>
        /// Voltage in 0.01 V steps on the secondary side.
        /// </summary>
        protected float calculateU(ushort value)
        {
            return value / 100f * MTNc;
        }

        /// <summary>
        /// Power in 0.01 W steps on the secondary side.
        /// </summary>
        protected float calculatePower(int value)
        {
            return value / 100f * MTNc * MTPc;
        }

        /// <summary>
        /// Power kept as a positive and a negative part: their difference.
        /// </summary>
        protected float calculatePower(int value, int valueMinus)
        {
            return calculatePower(value - valueMinus);
        }

        /// <summary>
        /// Power factor in 0.01 steps, signed.
        /// </summary>
        protected float calculatePF(byte value)
        {
            return (sbyte)value / 100f;
        }

        /// <summary>
        /// Frequency in 0.1 Hz steps above 40 Hz.
        /// </summary>
        protected float calculateFr(byte value)
        {
            return 40f + value / 10f;
        }

        /// <summary>
        /// Temperature in °C, signed.
        /// </summary>
        protected float calculateTc(byte value)
        {
            return (sbyte)value;
        }
    }
}
