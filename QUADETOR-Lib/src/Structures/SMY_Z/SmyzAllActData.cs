using DevExpress.Xpo;
using QUADETOR.Types;
using QUADETOR;

namespace QUADETOR.Structures.SMY_Z
{
    /// <summary>
    ///     Структура мат. описывает структуру данных, передаваемую контроллером по запросу <c>CMD_CALC</c>. 
    /// </summary>
    /// <seealso cref="QUADETOR.Structures.SMY_Z.SmyzBaseData" />
    [NonPersistent]
    public class SmyzAllActData : SmyzBaseData
    {
        private byte _RamErr;
        private ushort _Upp1;
        private ushort _Upp2;
        private ushort _Upp3;
        private int _Q1;
        private int _Q2;
        private int _Q3;
        private int _S1;
        private int _S2;
        private int _S3;
        private byte _Contacts;
        private byte[] _Kos;


        /// <summary>
        ///     Конструктор по умолчанию.
        /// </summary>
        public SmyzAllActData() : base()
        {
        }

        /// <summary>
        ///     Конструктор со структурой в качестве параметра. Вместо конструктора можно воспользоваться методом <seealso cref="SmyzBaseData.fromByteArray"/>.
        /// </summary>
        /// <param name="structure">Структура.</param>
        public SmyzAllActData(ByteArray structure) : base()
        {
            fromByteArray(structure);
        }

        /// <summary>
        ///    Конструктор со структурой настроек котроллера в качестве параметра. 
        /// </summary>
        /// <param name="structure">Структура.</param>
        /// <param name="conf">Структура настроек контроллера.</param>
        public SmyzAllActData(ByteArray structure, SmyzConfig conf)
            : base()
        {
            this.confN = conf;
            fromByteArray(structure);
        }

        /// <summary>
        /// Fixed 218-byte layout, read in wire order; every offset depends on the fields before it.
        /// Layout: RamErr 1, U 6, pad 2, I 6, pad 2, PF 3, Fr 1, T 1, Contacts 1, Kos 3, Upp 6,
        /// P/Q/S 36, ThdU 3, HarU 72, ThdI 3, HarI 72, which adds up to 218.
        /// </summary>
        public override void fromByteArray(ByteArray structure)
        {
            // Rejects null input or a block of the wrong length before any read, so the fixed
            // offsets below always stay inside the buffer.
            ByteArray.checkNullAndLength(structure, "SmyzAllActData", 218);

            // Rewinds the cursor so a ByteArray that was already read from, or reused, still
            // parses from its first byte.
            structure.counter = 0;
            RamErr = structure.read_u8();
            U1 = structure.read_u16_BE();
            U2 = structure.read_u16_BE();
            U3 = structure.read_u16_BE();
            // Two padding bytes after the voltages. They must be consumed to keep the currents
            // aligned, and toByteArray writes zeros here.
            structure.read_u16();
            // The currents travel as 16-bit words but are reinterpreted as signed, so 0xFFFF reads
            // back as -1.
            I1 = (short)structure.read_u16_BE();
            I2 = (short)structure.read_u16_BE();
            I3 = (short)structure.read_u16_BE();
            // A second two-byte gap, skipped the same way to keep PF at offset 17.
            structure.read_u16_BE();

            PF = new byte[3];
            // The array built on the line before is replaced at once; PF ends up holding exactly
            // the three bytes read from the block.
            PF = structure.read_ByteArray(3).bytes;
            Fr = structure.read_u8();
            T = structure.read_u8();
            Contacts = structure.read_u8();
            Kos = new byte[3];
            // As with PF, Kos ends up as the three bytes read here, one per phase.
            Kos = structure.read_ByteArray(3).bytes;
            Upp1 = structure.read_u16_BE();
            Upp2 = structure.read_u16_BE();
            Upp3 = structure.read_u16_BE();
            // P, Q and S are signed 32-bit values, so negative power flow survives the round trip
            // through toByteArray's uint casts.
            P1 = structure.read_s32_BE();
            P2 = structure.read_s32_BE();
            P3 = structure.read_s32_BE();
            Q1 = structure.read_s32_BE();
            Q2 = structure.read_s32_BE();
            Q3 = structure.read_s32_BE();
            S1 = structure.read_s32_BE();
            S2 = structure.read_s32_BE();
            S3 = structure.read_s32_BE();
            // Each THD block is three bytes, one per phase. Each harmonic table is 24 bytes per
            // phase, and calculateHarm indexes exactly these 24.
            ThdU = structure.read_ByteArray(3).bytes;
            HarU1 = structure.read_ByteArray(24).bytes;
            HarU2 = structure.read_ByteArray(24).bytes;
            HarU3 = structure.read_ByteArray(24).bytes;
            ThdI = structure.read_ByteArray(3).bytes;
            HarI1 = structure.read_ByteArray(24).bytes;
            HarI2 = structure.read_ByteArray(24).bytes;
            HarI3 = structure.read_ByteArray(24).bytes;
        }

        /// <summary>
        ///     Байт ошибок.
        /// </summary>
        public byte RamErr
        {
            get
            {
                return _RamErr;
            }
            set
            {
                SetPropertyValue<byte>("RamErr", ref _RamErr, value);
            }
        }


        /// <summary>
        ///     Действующее (квадратичное) напряжение фазы 1, В.
        /// </summary>
        protected ushort Upp1
        {
            get
            {
                return _Upp1;
            }
            set
            {
                _Upp1 = value;
            }
        }

        /// <summary>
        ///     Действующее (квадратичное) напряжение фазы 2, В.
        /// </summary>
        protected ushort Upp2
        {
            get
            {
                return _Upp2;
            }
            set
            {
                _Upp2 = value;
            }
        }

        /// <summary>
        ///     Действующее (квадратичное) напряжение фазы 3, В.
        /// </summary>
        protected ushort Upp3
        {
            get
            {
                return _Upp3;
            }
            set
            {
                _Upp3 = value;
            }
        }

        /// <summary>
        ///     Реактивная мощность фазы 1, 1/100 Вт.
        /// </summary>
        public int Q1
        {
            get
            {
                return _Q1;
            }
            set
            {
                _Q1 = value;
            }
        }


        /// <summary>
        ///     Реактивная мощность фазы 2, 1/100 Вт.
        /// </summary>
        public int Q2
        {
            get
            {
                return _Q2;
            }
            set
            {
                _Q2 = value;
            }
        }

        /// <summary>
        ///    Реактивная мощность фазы 3, 1/100 Вт.
        /// </summary>
        public int Q3
        {
            get
            {
                return _Q3;
            }
            set
            {
                _Q3 = value;
            }
        }

        /// <summary>
        ///     Полная мощность фазы 1.
        /// </summary>
        public int S1
        {
            get
            {
                return _S1;
            }
            set
            {
                _S1 = value;
            }
        }


        /// <summary>
        ///     Полная мощность фазы 2.
        /// </summary>
        public int S2
        {
            get
            {
                return _S2;
            }
            set
            {
                _S2 = value;
            }
        }

        /// <summary>
        ///     Полная мощность фазы 3.
        /// </summary>
        public int S3
        {
            get
            {
                return _S3;
            }
            set
            {
                _S3 = value;
            }
        }


        /// <summary>
        ///     Состояние дискретных входов.
        /// </summary>
        public byte Contacts
        {
            get
            {
                return _Contacts;
            }
            set
            {
                SetPropertyValue<byte>("Contacts", ref _Contacts, value);
            }
        }


        /// <summary>
        ///     Значения косинуса Kos.
        /// </summary>
        public byte[] Kos
        {
            get
            {
                return _Kos;
            }
            set
            {
                SetPropertyValue<byte[]>("Kos", ref _Kos, value);
            }
        }

        /// <summary>
        ///     Значение гармоник напряжений, %.
        /// </summary>
        public float[,] HarmUc
        {
            get
            {
                return calculateHarm(HarU1, HarU2, HarU3);
            }
        }


        /// <summary>
        ///     Значение гармоник сил тока, %.
        /// </summary>
        public float[,] HarmIc
        {
            get
            {
                return calculateHarm(HarI1, HarI2, HarI3);
            }
        }


        /// <summary>
        /// Builds a 3×24 table, with the phase as the first index and the harmonic slot as the
        /// second. Each input array must hold at least 24 bytes or indexing throws; arrays filled
        /// by fromByteArray always do.
        /// </summary>
        private float[,] calculateHarm(byte[] Harm1, byte[] Harm2, byte[] Harm3)
        {
            float[,] ret = new float[3, 24];
            for (int i = 0; i < 24; i++)
            {
                ret[0, i] = QUADETORConvert.calculateHarm(Harm1[i]);
                ret[1, i] = QUADETORConvert.calculateHarm(Harm2[i]);
                ret[2, i] = QUADETORConvert.calculateHarm(Harm3[i]);
            }
            return ret;
        }

        /// <summary>
        ///     Действующее напряжение фазы 1, В.
        /// </summary>
        public float U1c
        {
            get
            {
                return calculateU(U1);
            }
        }


        /// <summary>
        ///     Действующее напряжение фазы 2, В.
        /// </summary>
        public float U2c
        {
            get
            {
                return calculateU(U2);
            }
        }


        /// <summary>
        ///     Действующее напряжение фазы 3, В.
        /// </summary>
        public float U3c
        {
            get
            {
                return calculateU(U3);
            }
        }


        /// <summary>
        ///     Действующее (квадратичное) напряжение фазы 1, В.
        /// </summary>
        public float Upp1c
        {
            get
            {
                return calculateU(Upp1);
            }
        }


        /// <summary>
        ///     Действующее (квадратичное) напряжение фазы 2, В.
        /// </summary>
        public float Upp2c
        {
            get
            {
                return calculateU(Upp2);
            }
        }


        /// <summary>
        ///     Действующее (квадратичное) напряжение фазы 3, В.
        /// </summary>
        public float Upp3c
        {
            get
            {
                return calculateU(Upp3);
            }
        }


        /// <summary>
        ///     Действующий  ток фазы 1, А.
        /// </summary>
        public float I1c
        {
            get
            {
                // The raw current is divided by 3200 and then scaled by MTPc. For example, raw
                // 16000 gives 5 A at a ratio of 1 and 50 A at a ratio of 10. Because I1 is signed,
                // the result can be negative.
                return I1 / 3200f * MTPc;
            }
        }

        /// <summary>
        ///     Действующий  ток фазы 2, А.
        /// </summary>
        public float I2c
        {
            get
            {
                return I2 / 3200f * MTPc;
            }
        }

        /// <summary>
        ///     Действующий  ток фазы 3, А.
        /// </summary>
        public float I3c
        {
            get
            {
                return I3 / 3200f * MTPc;
            }
        }

        /// <summary>
        ///     Частота, Гц.
        /// </summary>
        public float Frc
        {
            get
            {
                return calculateFr(Fr);
            }
        }

        /// <summary>
        ///      Температура, град. цельсия.
        /// </summary>
        public float Tc
        {
            get
            {
                return calculateTc(T);
            }
        }

        /// <summary>
        ///     Активная мощность фазы 1, Вт.
        /// </summary>
        public float P1c
        {
            get
            {
                return calculatePower(P1);
            }
        }


        /// <summary>
        ///     Активная мощность фазы 2, Вт.
        /// </summary>
        public float P2c
        {
            get
            {
                return calculatePower(P2);
            }
        }


        /// <summary>
        ///     Активная мощность фазы 3, Вт.
        /// </summary>
        public float P3c
        {
            get
            {
                return calculatePower(P3);
            }
        }


        /// <summary>
        ///     Реактивная мощность фазы 1, вар.
        /// </summary>
        public float Q1c
        {
            get
            {
                return calculatePower(Q1);
            }
        }


        /// <summary>
        ///     Реактивная мощность фазы 2, вар.
        /// </summary>
        public float Q2c
        {
            get
            {
                return calculatePower(Q2);
            }
        }


        /// <summary>
        ///     Реактивная мощность фазы 3, вар.
        /// </summary>
        public float Q3c
        {
            get
            {
                return calculatePower(Q3);
            }
        }


        /// <summary>
        ///     Полная мощность фазы 1, В*А.
        /// </summary>
        public float S1c
        {
            get
            {
                return calculatePower(S1);
            }
        }


        /// <summary>
        ///     Полная мощность фазы 2, В*А.
        /// </summary>
        public float S2c
        {
            get
            {
                return calculatePower(S2);
            }
        }


        /// <summary>
        ///     Полная мощность фазы 3, В*А.
        /// </summary>
        public float S3c
        {
            get
            {
                return calculatePower(S3);
            }
        }

        /// <summary>
        ///     Коэффициент мощности на фазе 1.
        /// </summary>
        public float PF1c
        {
            get
            {
                // PF must have been filled by fromByteArray first; on a default-constructed object
                // it is not set by this class.
                return calculatePF(PF[0]);
            }
        }


        /// <summary>
        ///     Коэффициент мощности на фазе 2.
        /// </summary>
        public float PF2c
        {
            get
            {
                return calculatePF(PF[1]);
            }
        }


        /// <summary>
        ///     Коэффициент мощности на фазе 3. 
        /// </summary>
        public float PF3c
        {
            get
            {
                return calculatePF(PF[2]);
            }
        }


        /// <summary>
        ///     Значение параметра Cos на фазе 1.
        /// </summary>
        public float Cos1c
        {
            get
            {
                // Kos bytes use the same conversion as the power factor.
                return calculatePF(Kos[0]);
            }
        }


        /// <summary>
        ///     Значение параметра Cos на фазе 2.
        /// </summary>
        public float Cos2c
        {
            get
            {
                return calculatePF(Kos[1]);
            }
        }


        /// <summary>
        ///     Значение параметра Cos на фазе 3. 
        /// </summary>
        public float Cos3c
        {
            get
            {
                return calculatePF(Kos[2]);
            }
        }

        /// <summary>
        ///     Преобразование данных из объекта <see cref="SmyzAllActData"/> в <c>QUADETOR.Types.ByteArray</c>.
        /// </summary>
        /// <returns>Массив байт.</returns>
        public override ByteArray toByteArray()
        {
            // The buffer length matches the 218 bytes that fromByteArray requires, so a round trip
            // reproduces the same layout.
            ByteArray ba = new ByteArray(218);

            ba.counter = 0;
            ba.append_u8(RamErr);
            ba.append_u16_BE(U1);
            ba.append_u16_BE(U2);
            ba.append_u16_BE(U3);
            // Padding written with append_u16 rather than the BE variant. The value is zero, so
            // byte order makes no difference.
            ba.append_u16(0);
            // The signed currents are cast back to ushort, which keeps the bit pattern, so -1 goes
            // out as 0xFFFF.
            ba.append_u16_BE((ushort)I1);
            ba.append_u16_BE((ushort)I2);
            ba.append_u16_BE((ushort)I3);
            ba.append_u16_BE(0);
            // PF, Kos, ThdU and the harmonic arrays are written at their current length. Each must
            // be 3 or 24 bytes, as fromByteArray leaves them, or the fields that follow shift.
            ba.append_ByteArray(PF);
            ba.append_u8(Fr);
            ba.append_u8(T);
            ba.append_u8(Contacts);
            ba.append_ByteArray(Kos);
            ba.append_u16_BE(Upp1);
            ba.append_u16_BE(Upp2);
            ba.append_u16_BE(Upp3);
            // The signed powers are cast to uint to keep the two's-complement bits;
            // fromByteArray's read_s32_BE restores the sign.
            ba.append_u32_BE((uint)P1);
            ba.append_u32_BE((uint)P2);
            ba.append_u32_BE((uint)P3);
            ba.append_u32_BE((uint)Q1);
            ba.append_u32_BE((uint)Q2);
            ba.append_u32_BE((uint)Q3);
            ba.append_u32_BE((uint)S1);
            ba.append_u32_BE((uint)S2);
            ba.append_u32_BE((uint)S3);
            ba.append_ByteArray(ThdU);
            ba.append_ByteArray(HarU1);
            ba.append_ByteArray(HarU2);
            ba.append_ByteArray(HarU3);
            ba.append_ByteArray(ThdI);
            ba.append_ByteArray(HarI1);
            ba.append_ByteArray(HarI2);
            ba.append_ByteArray(HarI3);

            return ba;
        }
    }
}
