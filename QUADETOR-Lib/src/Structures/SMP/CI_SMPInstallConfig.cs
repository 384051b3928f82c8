/*
 * Converts SMP installation settings, the modem init string and notebook records between device
 * byte frames and objects, with multi-byte fields big-endian. SmpInstallConfig reads a fixed
 * 19-byte header of transformer ratios, default frequency, connection method and nominal values.
 * The header may be followed by one, eight or sixteen 9-byte Multiplier entries. Probe supplies
 * the table whose position becomes each entry's ProbeType byte. SmpModemInitString wraps one
 * 32-byte string, and SmpNotebook wraps two 32-byte strings that fall back to DEFAULT when blank.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using System;
using System.Text;
using System.Linq.Expressions;
using QUADETOR.Lib;
using QUADETOR.Types;
using log4net;

namespace QUADETOR.Structures.SMP
{
    #region 3.11 SMPInstallConfig

    /// <summary>
    /// Header layout: MTN, MTNN, MTP, MTPN and defFreq as u16 at offsets 0 to 9, MeasureMethod u8
    /// at 10, NomU float at 11 and NomPwr float at 15, 19 bytes in all.
    /// </summary>
    [NonPersistent]
    public class SmpInstallConfig : QuadetorStructure
    {
        /// <summary>
        /// Connection types in the low four bits of MeasureMethod (3 and 4 are the delta/Aron
        /// connections, see SmpConfigsDB.isDeltaAron).
        /// </summary>
        public enum MeasMethod
        {
            Delta = 3,
            DeltaReduction = 4,
        }

        /// <summary>
        /// Raw register values as read from the frame; the Level 2 properties below decode the
        /// 0xFFFF marker and the high-bit encoding of the four ratios.
        /// </summary>
        private ushort _MTN;
        private ushort _MTNN;
        private ushort _MTP;
        private ushort _MTPN;
        private ushort _defFreq;
        private byte _MeasureMethod;
        private float _NomU;
        private float _NomPwr;

        /// <summary>
        /// Null after parsing a frame without multiplier entries, and toByteArray then writes only
        /// the header; a parsed array holds at most 16 entries.
        /// </summary>
        public Multiplier[] Multiplier;

        /// <summary>
        /// Size of the shortest accepted frame: the 19-byte header plus five bytes that
        /// fromByteArray does not read.
        /// </summary>
        new public static ushort GetLength()
        {
            return 24;
        }

        #region Constructors
        public SmpInstallConfig(Session session) : base(session){ }
        public SmpInstallConfig() : base() { }

        public SmpInstallConfig(ByteArray structure, Session session) : base(session)
        {
            fromByteArray(structure);
        }

        public SmpInstallConfig(ByteArray structure)
            : base()
        {
            fromByteArray(structure);
        }

        #endregion Constructors

        #region Level 1 properties
        public ushort MTN
        {
            get
            {
                return _MTN;
            }
            set
            {
                SetPropertyValue<ushort>("MTN", ref _MTN, value);
            }
        }

        public ushort MTNN
        {
            get
            {
                return _MTNN;
            }
            set
            {
                SetPropertyValue<ushort>("MTNN", ref _MTNN, value);
            }
        }

        public ushort MTP
        {
            get
            {
                return _MTP;
            }
            set
            {
                SetPropertyValue<ushort>("MTP", ref _MTP, value);
            }
        }

        public ushort MTPN
        {
            get
            {
                return _MTPN;
            }
            set
            {
                SetPropertyValue<ushort>("MTPN", ref _MTPN, value);
            }
        }

        public ushort defFreq
        {
            get
            {
                return _defFreq;
            }
            set
            {
                SetPropertyValue<ushort>("defFreq", ref _defFreq, value);
            }
        }

        public byte MeasureMethod
        {
            get
            {
                return _MeasureMethod;
            }
            set
            {
                SetPropertyValue<byte>("MeasureMethod", ref _MeasureMethod, value);
            }
        }

        public float NomU
        {
            get
            {
                return _NomU;
            }
            set
            {
                SetPropertyValue<float>("NomU", ref _NomU, value);
            }
        }

        public float NomPwr
        {
            get
            {
                return _NomPwr;
            }
            set
            {
                SetPropertyValue<float>("NomPwr", ref _NomPwr, value);
            }
        }

        #endregion


        #region Level 2 properties

        /// <summary>
        /// MTN of 0xFFFF is the marker tested here; MTNc reports a ratio of 1 for the same value.
        /// </summary>
        [NonPersistent]
        public bool isVoltageDirect
        {
            get
            {
                return (MTN == 0xFFFF);
            }
        }
        /// <summary>
        /// Maps the 0xFFFF marker to 1 so multiplying by the ratio leaves a value unchanged: MTN
        /// 0xFFFF gives 1, MTN 200 gives 200.
        /// </summary>
        [QuantityDescript("MTN", "", "Config")]
        [NonPersistent]
        public ushort MTNc
        {
            get
            {
                if (MTN == 0xFFFF)
                    return 1;
                else
                    return MTN;
            }
        }

        /// <summary>
        /// When bit 15 is set, the low 15 bits hold the ratio in fifths, so non-integer ratios fit
        /// a u16: MTP 0x8019 gives 25 / 5 = 5.0, while MTP 0x0019 gives 25.
        /// </summary>
        [QuantityDescript("MTP", "", "Config")]
        [NonPersistent]
        public float MTPc
        {
            get
            {
                if ((MTP & 0x8000) > 0)
                    return (MTP & 0x7FFF) / 5.0f;
                else
                    return MTP;
            }
        }

        /// <summary>
        /// Same 0xFFFF-to-1 mapping as MTNc, applied to MTNN.
        /// </summary>
        [QuantityDescript("MTNN", "", "Config")]
        [NonPersistent]
        public ushort MTNNc
        {
            get
            {
                if (MTNN == 0xFFFF)
                    return 1;
                else
                    return MTNN;
            }

        }

        /// <summary>
        /// Same fifths encoding as MTPc, applied to MTPN: 0x800C gives 12 / 5 = 2.4.
        /// </summary>
        [QuantityDescript("MTPN", "", "Config")]
        [NonPersistent]
        public float MTPNc
        {
            get
            {
                if ((MTPN & 0x8000) > 0)
                    return (MTPN & 0x7FFF) / 5.0f;
                else
                    return MTPN;
            }
        }
        #endregion

        /// <summary>
        /// For SMP3 and SMP3N device types any ratio above 1 only doubles NomU (100 with MTN 200
        /// gives 200); other types multiply by MTNc (100 with MTN 200 gives 20000). A 0xFFFF MTN
        /// leaves NomU unchanged in both branches. The argument must be a CIdentificationI at run
        /// time, or the cast throws InvalidCastException.
        /// </summary>
        public float GetNomUMul(CIdentification identifycation)
        {
            if (((CIdentificationI)identifycation).isDeviceType(EDeviceType.DT_SMP3, EDeviceType.DT_SMP3N))
            {
                if (MTNc > 1)
                    return _NomU * 2.0f;
                else
                    return _NomU;
            }
            else
                return _NomU * (MTNc);
        }

        public override void fromByteArray(ByteArray structure)
        {
            int MulStructLength = 9;
            // The accepted lengths are 24 and 19 + 9 times 1, 8 or 16, that is 28, 91 and 163
            // bytes.
            ByteArray.checkNullAndLength(structure, this.ClassInfo.FullName, new int[] { GetLength(), 19 + MulStructLength, 19 + 8 * MulStructLength, 19 + 16 * MulStructLength });
            // Resets the counter so parsing starts at offset 0 even when the caller reuses the
            // ByteArray.
            structure.counter = 0;
            // Read order must match the header layout and the append order in toByteArray.
            MTN = structure.read_u16_BE();
            MTNN = structure.read_u16_BE();
            MTP = structure.read_u16_BE();
            MTPN = structure.read_u16_BE();
            defFreq = structure.read_u16_BE();
            MeasureMethod = structure.read_u8();
            NomU = structure.read_float_BE();
            NomPwr = structure.read_float_BE();

            // A 24-byte frame stops here with Multiplier left null, since any length below 28 has
            // no room for one 9-byte entry.
            if (structure.bytes.Length < 19 + MulStructLength) //no multipliers
            {
                structure.counter = 4; // skip inaccessible registers below comm passwd ID
                structure.counter = 1; //skip comm passwd value
                return;
            }

            // Entry count comes from the bytes after the header: 91 bytes give (91 - 19) / 9 = 8,
            // 163 give 16, and the cap keeps the array at 16 entries or fewer.
            int rest = structure.bytes.Length - 19;
            int multLength = rest / MulStructLength;
            if (multLength > 16)
                multLength = 16;
            Multiplier = new Multiplier[multLength];
            for (int i = 0; i < multLength; i++)
            {
                // C# evaluates arguments left to right, so each entry consumes Mul, MulN and then
                // ProbeType, 9 bytes in frame order.
                Multiplier[i] = new Multiplier(structure.read_float_BE(), structure.read_float_BE(), structure.read_u8(), this.Session);
            }
        }

        /// <summary>
        /// Writes the header and, when multipliers exist, the entries padded to one of the counts
        /// fromByteArray accepts.
        /// </summary>
        public override ByteArray toByteArray()
        {
            int multLength = Multiplier == null ? 0 : Multiplier.Length;
            bool writeMul = multLength > 0;

            // The buffer is sized for the header plus the actual entries, or GetLength when there
            // are none.
            ByteArray retVal = new ByteArray(writeMul ? (ushort)(19 + 9 * multLength) : GetLength());

            retVal.counter = 0;
            retVal.append_u16_BE(MTN);
            retVal.append_u16_BE(MTNN);
            retVal.append_u16_BE(MTP);
            retVal.append_u16_BE(MTPN);
            retVal.append_u16_BE(defFreq);
            retVal.append_u8(MeasureMethod);
            retVal.append_float_BE(NomU);
            retVal.append_float_BE(NomPwr);

            if (writeMul)
            {
                if (multLength > 16)
                    multLength = 16;
                // Rounds the entry count up to a count the parser accepts: 1 stays 1, 2 to 8
                // become 8, and 9 to 16 become 16. For example, 3 entries are followed by 5
                // padding entries.
                int desiredLength = (multLength == 1) ? 1 : (multLength <= 8) ? 8 : 16;
                Multiplier MultObj;
                for (int i = 0; i < multLength; i++)
                {
                    MultObj = Multiplier[i];
                    // A null slot is written as the neutral entry 1.0, 1.0, probe 0 rather than
                    // skipped, so later entries keep their 9-byte positions.
                    if (MultObj != null)
                    {
                        retVal.append_float_BE(MultObj.Mul);
                        retVal.append_float_BE(MultObj.MulN);
                        retVal.append_u8(MultObj.ProbeType);
                    }
                    else
                    {
                        retVal.append_float_BE(1.0f);
                        retVal.append_float_BE(1.0f);
                        retVal.append_u8(0);
                    }
                }
                // Padding uses the same neutral entry as null slots.
                for (int i = multLength; i < desiredLength; i++)
                {
                    retVal.append_float_BE(1.0f);
                    retVal.append_float_BE(1.0f);
                    retVal.append_u8(0);
                }
            }
            else //append inaccessible addresses just to look complete
            {
                retVal.counter = 4; // skip inaccessible registers below comm passwd ID
                retVal.counter = 1; //skip comm passwd value
            }

            return retVal;
        }
    }

    /// <summary>
    /// One 9-byte multiplier entry: two floats and a probe index into Probe.Probes.
    /// </summary>
    public class  Multiplier : XPLiteObject 
    {
        [Key(true)]//remove it if a saving in database is needed
        public int key;

        /// <summary>
        /// XPO treats NaN in this member as its null value.
        /// </summary>
        [NullValue(float.NaN)]
        public float Mul { get; set; }

        [NullValue(float.NaN)]
        public float MulN { get; set; }

        public byte ProbeType { get; set; }

        public Multiplier() { }

        public Multiplier(Session session) : base(session) { }

        public Multiplier(float Mul, float MulN, byte ProbeType, Session session) : this(session) {
            this.Mul = Mul;
            this.MulN = MulN;
            this.ProbeType = ProbeType;
        }

        /// <summary>
        /// Stores the probe's position in Probe.Probes as ProbeType; a probe missing from that
        /// table gets 0, the same index as SPQI3000.
        /// </summary>
        public Multiplier(float Mul, float MulN, Probe Probe, Session session) {
            ProbeType = Probe.GetProbeIndex();
            this.Mul = Mul;
            this.MulN = MulN;
        }
    }

    /// <summary>
    /// Probe models with four range values each; an instance's position in Probes is the byte
    /// stored as ProbeType.
    /// </summary>
    public class Probe
    {
        /// <summary>
        /// These must stay above Probes, because static initializers run in text order and moving
        /// Probes or ProbesCnt earlier would fill the table with nulls.
        /// </summary>
        public static Probe SPQI10000 = new Probe("SPQ-I10000", 30, 100, 300, 1000);
        public static Probe SPQI3000 = new Probe("SPQ-I3000", 10, 30, 100, 300);
        public static Probe SPQI1000 = new Probe("SPQ-I1000", 3, 10, 30, 100);
        public static Probe SPQI300 = new Probe("SPQ-I300", 1, 3, 10, 30);
        public static Probe SPQI250 = new Probe("SPQ-I250", 0.2f, 1, 5, 25);
        public static Probe SPQI75 = new Probe("SPQ-I75", 0.1f, 0.5f, 2.5f, 7.5f);
        public static Probe SPQI005 = new Probe("SPQ-I005", 0.5f, 0.5f, 0.5f, 0.5f);

        public static Probe B10000 = new Probe("B10000", 30, 100, 300, 1000);
        public static Probe B3000 = new Probe("B3000", 10, 30, 100, 300);
        public static Probe B1000 = new Probe("B1000", 3, 10, 30, 100);
        public static Probe B300 = new Probe("B300", 1, 3, 10, 30);
        public static Probe B250 = new Probe("B250", 0.2f, 1, 5, 25);

        /// <summary>
        /// This order defines the ProbeType byte: SPQI3000 is 0 and SPQI005 is 11, so reordering or
        /// inserting reinterprets stored values, while appending keeps existing indexes.
        /// </summary>
        public static Probe[] Probes = new Probe[] { SPQI3000, SPQI1000, SPQI300, B3000, B1000, B300, SPQI10000, B10000, SPQI250, B250, SPQI75, SPQI005 };

        public static int ProbesCnt = Probes.Length;

        public string Name;
        /// <summary>
        /// Four range values; the position 0 to 3 is the range number returned by GetRangeByVal.
        /// </summary>
        public float[] mtps;

        public Probe(string Name, float m1, float m2, float m3, float m4)
        {
            this.Name = Name;
            this.mtps = new float[] { m1, m2, m3, m4 };
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Compares references, so only the static instances are found; any other Probe, even one
        /// with equal values, yields 0.
        /// </summary>
        public byte GetProbeIndex()
        {
            for (int i = 0; i < ProbesCnt; i++)
            {
                if (Probes[i] == this)
                    return (byte)i;
            }
            return 0;
        }

        /// <summary>
        /// Uses exact float equality: 30 on SPQI1000 returns 2, and an unmatched value returns 0,
        /// the same as the first range. On SPQI005 every range holds 0.5, so 0.5 gives 0.
        /// </summary>
        public int GetRangeByVal(float v)
        {
            for (int i = 0; i < 4; i++)
            {
                if (mtps[i] == v)
                    return i;
            }
            return 0;
        }

    }

    #endregion 3.11 SMPInstallConfig


    #region 3.15 SMPModemInitString
    /// <summary>
    /// A 32-byte modem init string held as a QuadetorString.
    /// </summary>
    public class SmpModemInitString : QuadetorStructure
    {
        #region private properties
        /// <summary>
        /// modem init string
        /// </summary>
        private QuadetorString _quadetorString;

        /// <summary>
        /// Hides the base member of the same name; it sets both the frame and the buffer size at 32
        /// bytes.
        /// </summary>
        new private static readonly ushort SmpModemInitStringSize = 32;
        #endregion


        /// <summary>
        /// Hides the base logger so messages from this class are logged under this type's name.
        /// </summary>
        new protected static readonly ILog log = LogManager.GetLogger(typeof(SmpModemInitString));

        public SmpModemInitString(ByteArray structure) : base() { fromByteArray(structure); }

        /// <summary>
        /// Creates the empty 32-byte buffer that the quadetorString setter's size check expects.
        /// </summary>
        public SmpModemInitString() : base()
        {
            _quadetorString = new QuadetorString(SmpModemInitStringSize);
        }

        public SmpModemInitString(ByteArray structure, Session session) : base(session) { fromByteArray(structure); }

        /// <summary>
        /// Builds a new QuadetorString from the 32 bytes read here, replacing any earlier buffer.
        /// </summary>
        public override void fromByteArray(ByteArray structure)
        {
            byte[] InitString = structure.read_ByteArray(0, SmpModemInitStringSize).bytes;
            _quadetorString = new QuadetorString(InitString);
        }

        public override ByteArray toByteArray()
        {
            return this._quadetorString;
        }

        public string quadetorString
        {
            get { return _quadetorString.Value; }
            // Accepts the value only when a buffer exists and its LengthMaximal is 31, one less
            // than 32; otherwise it logs at Fatal level and keeps the old text.
            set
            {
                if (_quadetorString == null || _quadetorString.LengthMaximal + 1 != SmpModemInitStringSize)
                {
                    SmpModemInitString.log.Fatal("Incorrect size of modem InitString");
                    return;
                }
                _quadetorString.Value = value;
            }
        }

        /// <summary>
        /// Declared with new, not override, so it runs only when called through a
        /// SmpModemInitString reference; calls through object or a base type run the base ToString.
        /// </summary>
        public new string ToString()
        {
            return this.quadetorString.ToString();
        }

    }
    #endregion


    #region 3.17 SMPNotebook
    /// <summary>
    /// Notebook record of 64 bytes: the 32-byte objekt string followed by the 32-byte measName
    /// string.
    /// </summary>
    [NonPersistent]
    public class SmpNotebook : CMstructure
    {
        private QuadetorString _objekt;
        private QuadetorString _measName;

        new public static ushort GetLength()
        {
            return 64;
        }

        public SmpNotebook(Session session) : base(session) { createArrays(); }

        /// <summary>
        /// Gives both fields empty 32-byte buffers so the property setters have a target before any
        /// frame is parsed.
        /// </summary>
        private void createArrays()
        {
            _objekt = new QuadetorString(32);
            _measName = new QuadetorString(32);
        }

        public SmpNotebook() : base()
        {
            createArrays();
        }

        public SmpNotebook(ByteArray structure)
            : base()
        {
            fromByteArray(structure);
        }

        public SmpNotebook(ByteArray structure, Session session)
            : this(session)
        {
            fromByteArray(structure);
        }

        /// <summary>
        /// The frame is checked against the 64-byte length before anything is read.
        /// </summary>
        public override void fromByteArray(ByteArray structure)
        {
            ByteArray.checkNullAndLength(structure, "SmpNotebook", GetLength());
            createArrays();
            structure.counter = 0;
            // CorrectBA turns 0xFF bytes into spaces in the array returned by read_Bytes before
            // each string is built.
            _objekt = new QuadetorString(CorrectBA(structure.read_Bytes(32)));
            _measName = new QuadetorString(CorrectBA(structure.read_Bytes(32)));
            string recToCheck = "";
            // Cleans both strings the same way: '?' becomes a space, the result is trimmed, and an
            // empty result becomes DEFAULT. A field of all 0xFF bytes turns into spaces, trims to
            // empty and is stored as DEFAULT.
            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                    recToCheck = objekt.Replace('?', ' ').Trim();
                else
                    recToCheck = measName.Replace('?', ' ').Trim();

                if (recToCheck == "")
                    recToCheck = "DEFAULT";

                // Written back through the setters, which store DEFAULT if the assignment throws.
                if (i == 0)
                    objekt = recToCheck;
                else
                    measName = recToCheck;
            }
        }

        /// <summary>
        /// Changes the array passed in and returns that same array.
        /// </summary>
        private byte[] CorrectBA(byte[] bytes)
        {
            int ByteLen = bytes.Length;
            for (int i = 0; i < ByteLen; i++)
                if (bytes[i] == 0xFF)
                    bytes[i] = 0x20;
            return bytes;
        }

        /// <summary>
        /// Any exception from the assignment leaves DEFAULT in place of the given text.
        /// </summary>
        public string objekt
        {
            get { return _objekt.Value; }
            set
            {
                try
                {
                    _objekt.Value = value;
                }
                catch { _objekt.Value = "DEFAULT"; }
            }
        }

        public string measName
        {
            get { return _measName.Value; }
            set
            {
                try
                {
                    _measName.Value = value;
                }
                catch { _measName.Value = "DEFAULT"; }
            }
        }

        /// <summary>
        /// Writes objekt then measName, the order fromByteArray reads them.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ByteArray retVal = new ByteArray(GetLength());
            retVal.counter = 0;
            retVal.append_ByteArray(_objekt.bytes);
            retVal.append_ByteArray(_measName.bytes);
            return retVal;
        }

        /// <summary>
        /// Protocol command codes used to read and write this record.
        /// </summary>
        public override byte GetCMD()
        {
            return (byte)EProtocolCommand.READ_NOTEBOOK;
        }

        public override byte SetCMD()
        {
            return (byte)EProtocolCommand.WRITE_NOTEBOOK;
        }

        public override bool HasPin()
        {
            return true;
        }

        /// <summary>
        /// Id 0 stores rec as is through the measName setter. Any other Id places '#' and the Id
        /// after the text inside the 32-byte field: for Id 7 and rec "Pump", the 2-byte suffix
        /// leaves 30 bytes for rec, the first zero byte is at 4, and the field becomes "Pump#7".
        /// </summary>
        public void SetRecWithID(string rec, int Id)
        {
            if (Id == 0)
            {
                measName = rec;
                return;
            }
            byte[] StartBytes = QUADETORConvert.encUTF8.GetBytes("#" + Id.ToString());
            int LastLett = 32 - StartBytes.Length;
            byte[] WriteBytes = new byte[LastLett];
            QUADETORConvert.StringToUTF8Bytes(rec, WriteBytes);
            // Finds the end of the encoded text at the first zero byte, or at LastLett when the
            // text fills its space, so the suffix always ends within the 32 bytes.
            int BackSlash = 0;
            for (; BackSlash < LastLett; BackSlash++)
            {
                if (WriteBytes[BackSlash] == 0) { break; }
            }
            // Array.Resize fills the added bytes with zeros, so everything after the suffix is
            // zero.
            Array.Resize<byte>(ref WriteBytes, 32);
            Array.Copy(StartBytes, 0, WriteBytes, BackSlash, StartBytes.Length);
            // Replaces the buffer directly, bypassing the measName setter and its DEFAULT
            // fallback.
            this._measName = new QuadetorString(WriteBytes);
        }
    }
    #endregion
}
