/*
 * Holds the 28-byte controller configuration block and converts it to and from the big-endian
 * layout read and written through ByteArray. fromByteArray checks the length, rewinds the counter
 * and reads each field in a fixed order. toByteArray writes the same fields in the same order, so
 * a block read and written back keeps its layout, including the Res fields excluded from
 * persistence. MTPc and MTNc derive the current and voltage ratios that
 * SmyzJaltaroActData.SetMTNMTP copies and multiplies raw counters by.
 */
using DevExpress.Xpo;
using QUADETOR.Types;
using QUADETOR;

namespace QUADETOR.Structures.SMY_Z
{
    /// <summary>
    ///     Структура, описывающая конфигурацию контроллера. 
    /// </summary>
    [NonPersistent]
    public class SmyzConfig : QuadetorStructure
    {
        /// <summary>
        ///     Размер структуры в байтах.
        /// </summary>
        public const int Length = 28;

        private uint _Mtn;
        private uint _Mtp;
        private ushort _NomPwr;
        private byte _InputType;
        private byte _DeviceAddr;
        private byte _RemoteBdRate;
        private uint _Res0;
        private ushort _CANDeviceAddr;
        private ushort _NomU;
        private byte _Res3;
        private byte _Res4;
        private byte _Res5;
        private short _Temp4mA;
        private short _Temp20mA;

        /// <summary>
        /// Current ratio derived from Mtp. When the top bit is set, the lower 31 bits are divided
        /// by 5, so 0x80000064 gives 100 / 5 = 20. Otherwise Mtp is used whole, so 100 gives 100.
        /// Ratios above 16,777,216 can lose low digits in float.
        /// </summary>
        public float MTPc
        {
            get
            {
                if (Mtp > 0x7fffffff)
                    return (float)(Mtp & 0x7fffffff) / 5;
                else
                    return (Mtp);
            }
        }

        /// <summary>
        /// Voltage ratio. If bit 0x40 of InputType is set, the result is 1 whatever Mtn and NomU
        /// hold. Otherwise Mtn is divided by NomU in float, so Mtn 6000 and NomU 100 give 60.
        /// Because the division is in float, a NomU of 0 gives infinity, or NaN when Mtn is also 0,
        /// rather than an exception.
        /// </summary>
        public float MTNc
        {
            get
            {
                if ((InputType & 0x40) != 0)
                    return 1;
                else
                    return (float)Mtn / NomU;
            }
        }

        public SmyzConfig() : base() { }
        /// <summary>
        /// The ByteArray constructors decode at once, so construction runs the same length check as
        /// fromByteArray. The Session overloads bind the object to that XPO session through the
        /// base.
        /// </summary>
        public SmyzConfig(ByteArray structure)
            : base()    
        {
            fromByteArray(structure);
        }
        public SmyzConfig(ByteArray structure, Session session) : base(session) {
            fromByteArray(structure);    
        }
        public SmyzConfig(Session session) : base(session) { }
        public override void fromByteArray(ByteArray structure)
        {
            ByteArray.checkNullAndLength(structure, "SmyzConfig", SmyzConfig.Length);
            // Rewinds the read position so decoding starts at offset 0 even if the ByteArray was
            // already read from.
            structure.counter = 0;

            // Offsets are Mtn 0–3, Mtp 4–7, NomPwr 8–9, InputType 10, DeviceAddr 11, RemoteBdRate
            // 12, Res0 13–16, CANDeviceAddr 17–18, NomU 19–20, Res3–Res5 21–23, Temp4mA 24–25 and
            // Temp20mA 26–27. They end exactly at Length 28.
            Mtn = structure.read_u32_BE();
            Mtp = structure.read_u32_BE();
            NomPwr = structure.read_u16_BE();
            InputType = structure.read_u8();
            DeviceAddr = structure.read_u8();
            RemoteBdRate = structure.read_u8();
            Res0 = structure.read_u32_BE();
            CANDeviceAddr = structure.read_u16_BE();
            NomU = structure.read_u16_BE();
            Res3 = structure.read_u8();
            Res4 = structure.read_u8();
            Res5 = structure.read_u8();
            // The unsigned word is reinterpreted as two's complement, so 0xFFF6 becomes -10.
            // toByteArray casts it back to ushort, which restores the same bits.
            Temp4mA = (short)structure.read_u16_BE();
            Temp20mA = (short)structure.read_u16_BE();
        }

        /// <summary>
        ///     Номинальное напряжение сети.
        /// </summary>
        public uint Mtn
        {
            get
            {
                return _Mtn;
            }
            set
            {
                // Assigning through SetPropertyValue lets the XPO base see the change, which a
                // plain field write would not.
                SetPropertyValue<uint>("Mtn", ref _Mtn, value);
            }
        }


        /// <summary>
        ///     Коэффициент трансформации по току.
        /// </summary>
        public uint Mtp
        {
            get
            {
                return _Mtp;
            }
            set
            {
                SetPropertyValue<uint>("Mtp", ref _Mtp, value);
            }
        }


        /// <summary>
        ///     Номинальная мощность.
        /// </summary>
        public ushort NomPwr
        {
            get
            {
                return _NomPwr;
            }
            set
            {
                SetPropertyValue<ushort>("NomPwr", ref _NomPwr, value);
            }
        }


        /// <summary>
        ///     Тип подключения.
        /// </summary>
        public byte InputType
        {
            get
            {
                return _InputType;
            }
            set
            {
                SetPropertyValue<byte>("InputType",ref _InputType, value);
            }
        }


        /// <summary>
        ///     Четыре старших бита - Адрес контроллера в системе АСКУЭ (0x0-0xF), четыре младших бита - Количество мгновенных измерений за один тарифный интервал (1-15).
        /// </summary>
        public byte DeviceAddr
        {
            // The byte is kept packed: nothing here splits the nibbles, so 0x3A stays 0x3A.
            get
            {
                return _DeviceAddr;
            }
            set
            {
                SetPropertyValue<byte>("DeviceAddr", ref _DeviceAddr, value);
            }
        }


        /// <summary>
        ///     Три старших бита - зочарованы нулями, четыре бита - скорость обмена с удаленным модулем UART2 (1-9600, 2-19200, 4-38400, 6- 56800, 10-115200).
        /// </summary>
        public byte RemoteBdRate
        {
            get
            {
                return _RemoteBdRate;
            }
            set
            {
                SetPropertyValue<byte>("RemoteBdRate", ref _RemoteBdRate, value);
            }
        }

        /// <summary>
        ///     Не используется.
        /// </summary>
        [NonPersistent]
        public uint Res0
        {
            // Res0 and Res3–Res5 are NonPersistent, so XPO does not store them. fromByteArray and
            // toByteArray still carry them, which keeps the device's bytes in place on a round
            // trip.
            get
            {
                return _Res0;
            }
            set
            {
                SetPropertyValue<uint>("Res0", ref _Res0, value);
            }
        }

        /// <summary>
        ///     Адрес CAN.
        /// </summary>
        public ushort CANDeviceAddr
        {
            get
            {
                return _CANDeviceAddr;
            }
            set
            {
                SetPropertyValue<ushort>("CANDeviceAddr", ref _CANDeviceAddr, value);
            }
        }


        /// <summary>
        ///     Номинальное напряжение сети, В.
        /// </summary>
        public ushort NomU
        {
            get
            {
                return _NomU;
            }
            set
            {
                SetPropertyValue<ushort>("NomU", ref _NomU, value);
            }
        }


        /// <summary>
        ///     Не используется.
        /// </summary>
        [NonPersistent]
        public byte Res3
        {
            get
            {
                return _Res3;
            }
            set
            {
                SetPropertyValue<byte>("Res3", ref _Res3, value);
            }
        }


        /// <summary>
        ///     Не используется.
        /// </summary>
        [NonPersistent]
        public byte Res4
        {
            get
            {
                return _Res4;
            }
            set
            {
                SetPropertyValue<byte>("Res4", ref _Res4, value);
            }
        }


        /// <summary>
        ///     Не используется.
        /// </summary>
        [NonPersistent]
        public byte Res5
        {
            get
            {
                return _Res5;
            }
            set
            {
                SetPropertyValue<byte>("Res5", ref _Res5, value);
            }
        }


        /// <summary>
        ///     Температура transducer при токе 4mA.
        /// </summary>
        public short Temp4mA
        {
            get
            {
                return _Temp4mA;
            }
            set
            {
                SetPropertyValue<short>("Temp4mA", ref _Temp4mA, value);
            }
        }


        /// <summary>
        ///     Температура transducer при токе 20mA.
        /// </summary>
        public short Temp20mA
        {
            get
            {
                return _Temp20mA;
            }
            set
            {
                SetPropertyValue<short>("Temp20mA", ref _Temp20mA, value);
            }
        }

        /// <summary>
        ///     Преобразование данных из объекта <see cref="SmyzConfig"/> в <c>QUADETOR.Types.ByteArray</c>.
        /// </summary>
        /// <returns>Массив байт.</returns>
        public override ByteArray toByteArray()
        {
            // Allocates exactly Length bytes and rewinds to 0, so each append lands at the offset
            // fromByteArray reads it from.
            var ba = new ByteArray(SmyzConfig.Length);
            ba.counter = 0;
            ba.append_u32_BE(Mtn);
            ba.append_u32_BE(Mtp);
            ba.append_u16_BE(NomPwr);
            ba.append_u8(InputType);
            ba.append_u8(DeviceAddr);
            ba.append_u8(RemoteBdRate);
            ba.append_u32_BE(Res0);
            ba.append_u16_BE(CANDeviceAddr);
            ba.append_u16_BE(NomU);
            ba.append_u8(Res3);
            ba.append_u8(Res4);
            ba.append_u8(Res5);
            ba.append_u16_BE((ushort)Temp4mA);
            ba.append_u16_BE((ushort)Temp20mA);
            return ba;
        }
    }
}
