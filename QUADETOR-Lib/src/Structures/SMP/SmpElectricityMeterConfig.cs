using System;
using QUADETOR.Lib;
using DevExpress.Xpo;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Tariff configuration block of exactly 152 bytes: 18 bytes et, 2 bytes interval, 1 byte
    /// ExternalInput, 36 bytes ConversionRate, 3 bytes currency, 92 bytes calendar.
    /// </summary>
    [NonPersistent]
    public class SmpElectricityMeterConfig : QuadetorStructure
    {
        private byte[][] _et = null;
        private ushort _interval = 0;
        private byte _ExternalInput = 0;
        private float[][] _ConversionRate = null;
        private byte[] _CurrencyCode = null;
        private byte[] _TarifCalendar = null;

        /// <summary>
        /// Nastaveni tarifu pro jeden den.
        /// Sobota a neděle je na smp stejná.
        /// Je-li v dalších polich nenulový byte (mohou tam být náhodná data), použije se pro 
        /// sobotu a neděli.
        /// </summary>
        [NonPersistent]
        public byte[][] et
        {
            get
            {
                // Lazily built as 3 rows of 6 bytes so that fromByteArray can fill it by index.
                // The setter checks only the outer length of 3, so rows shorter than 6 fail later
                // during conversion.
                if (_et == null)
                {
                    _et = new byte[3][];
                    for (int i = 0; i < 3; i++ )
                    {
                        _et[i] = new byte[6];
                    }
                }
                return _et;
            }
            set 
            {
                if (value == null || value.Length != 3)
                {
                    throw new QUADETOR.Communication.InvalidStructureException("et");
                }

                SetPropertyValue<byte[][]>("et", ref _et, value);
            }
        }

        /// <summary>
        /// Perioda integrace 
        /// </summary>
        public ushort interval
        {
            get { return _interval; }
            set { SetPropertyValue<ushort>("interval", ref _interval, value); }
        }

        /// <summary>
        /// External input can be TarifSwitch or TarifSign, depends on hardware configuration of device.
        /// </summary>
        public byte ExternalInput
        {
            get { return _ExternalInput; }
            set { _ExternalInput = value; }
        }

        
        [NonPersistent]
        public float[][] ConversionRate
        {
            get 
            {
                // Lazily built as a 3x3 matrix of big-endian floats, 36 bytes on the wire. The
                // setter checks only the outer length.
                if (_ConversionRate == null)
                {
                    _ConversionRate = new float[3][];
                    for (int i = 0; i < 3; i++ )
                    {
                        _ConversionRate[i] = new float[3];
                    }
                }
                return _ConversionRate;
            }
            set 
            {
                if (value == null || value.Length != 3)
                {
                    throw new Communication.InvalidStructureException(
                                        "Invalid ConversionRate:" + value);
                }
                SetPropertyValue<float[][]>("ConversionRate", ref _ConversionRate, value);
            }
        }

        [DbType("nvarchar(3)")]
        public string CurrencyCode
        {
            get { return QUADETORConvert.BytesToString(_CurrencyCode); }
            set 
            {
                // The code is kept as exactly 3 bytes, which toByteArray writes unchanged.
                if (_CurrencyCode == null)
                {
                    _CurrencyCode = new byte[3];
                }
                QUADETORConvert.StringToBytes(value, _CurrencyCode);
                
            }
        }

        [DbType("varbinary(92)")]
        public Byte[] TarifCalendar
        {
            get 
            {
                if (_TarifCalendar == null)
                {
                    _TarifCalendar = new byte[92];
                }
                return _TarifCalendar; 
            }
            set
            {
                // Exactly 92 bytes are required because both conversions copy a fixed 92 bytes.
                if (value == null || value.Length != 92)
                {
                    throw new global::QUADETOR.Communication.InvalidStructureException("Invalid tarifCalendar");
                }
                _TarifCalendar = value;
            }
        }

        /// <summary>
        /// Prepocteny array 3x de byte na 24 values int
        /// - mozne hodnoty 0,1,2,3
        /// </summary>
        [NonPersistent]
        public int[] tarif24h
        {
            get
            {
                int[] tarif24hFce = new int[24];

                // Only the first row of et is decoded. Each byte holds four 2-bit tariffs, with
                // the lowest bits giving the earliest hour. For example, byte 0xE4 = 11 10 01 00
                // yields hours 0..3 as 0, 1, 2, 3. Six bytes * 4 = 24 hours. If the row is missing
                // or short, the result is all zeros.
                if (_et != null && et.Length > 0 )
                {
                    byte[] hodnoty = et[0];
                    if (hodnoty != null && hodnoty.Length >= 6)
                    {
                        for (int j = 0; j < 6; j++)
                        {
                            tarif24hFce[j * 4] = hodnoty[j] & 0x03;
                            tarif24hFce[j * 4 + 1] = (hodnoty[j] >> 2) & 0x03;
                            tarif24hFce[j * 4 + 2] = (hodnoty[j] >> 4) & 0x03;
                            // No mask is needed here because a byte shifted right by 6 already
                            // fits in 0..3.
                            tarif24hFce[j * 4 + 3] = hodnoty[j] >> 6;
                        }
                    }
                }

                return tarif24hFce;
            }
        }
        /// <summary>
        /// real size of structure in _meteringIndex protocol
        /// </summary>
        /// <returns></returns>
        public static ushort GetLength()
        {
            // 18 + 2 + 1 + 36 + 3 + 92 = 152, the sum of all fields in the order they are read and
            // written.
            return (152);
        }
        #region CONSTRUCTORS
        public SmpElectricityMeterConfig(Session session) : base(session) { }

        public SmpElectricityMeterConfig()
        {
        }

        /// <summary>
        /// structure do not have defined underlaying type and size since it's platform dependend
        /// (size depends on complier dependend alignment)
        /// in contrast functions fromByteStructure functions in platform dependend segement can be written
        /// with underlaying address translations etc code is readable very efficent and it's translator work,
        /// but use ByteArray to perform it
        /// It's possible pack ByteArray strcuture to write all structure directly to device memory or to file
        /// </summary>
        /// <param name="structure">the data where the structure begins</param>
        public SmpElectricityMeterConfig(ByteArray structure) : base()
        {
            fromByteArray(structure);
        }

        public SmpElectricityMeterConfig(ByteArray structure, Session session)
            : base(session)
        {
            fromByteArray(structure);
        }
        #endregion

        #region OVERRIDED_METHODS

        public override void fromByteArray(ByteArray structure)
        {
            // The length is checked before any read, so a short buffer throws here and no fields
            // are left half filled.
            ByteArray.checkNullAndLength(structure, base.ClassInfo.FullName, GetLength());

            structure.counter = 0;

            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    et[i][j] = structure.read_u8();
                }
            }
            interval = structure.read_u16_BE();
            ExternalInput = structure.read_u8();
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    ConversionRate[i][j] = structure.read_float_BE();
                }
            }
            // The byte array is replaced rather than copied into, so CurrencyCode reflects these 3
            // bytes exactly.
            _CurrencyCode = structure.read_Bytes(3);
            for (int i = 0; i < 92; i++ )
            {
                TarifCalendar[i] = structure.read_u8();
            }


        }

        public override ByteArray toByteArray()
        {
            ByteArray structure = new ByteArray(GetLength());

            structure.counter = 0;

            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 6; j++)
                {
                    structure.append_u8(et[i][j]);
                }
            }
            structure.append_u16_BE(interval);
            structure.append_u8(ExternalInput);
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    structure.append_float_BE(ConversionRate[i][j]);
                }
            }
            structure.append_ByteArray(_CurrencyCode ?? new byte[3]);
            for (int i = 0; i < 92; i++)
            {
                structure.append_u8(TarifCalendar[i]);
            }

            return structure;
        }
        #endregion
    }
}
