/*
 * Decodes the 94-byte reply to CMD_JALTARO_ACT_ENERGY and encodes it back in the same order. The
 * reply holds twelve 32-bit counters (AE, AI, RL and RC for suffixes 1 to 3), a clear time, four
 * signed maximum-power values and their four times. Scaled values depend on SetMTNMTP copying the
 * ratios from a SmyzConfig; until then MTN and MTP are 0 and the counter getters return 0. The
 * counter C properties multiply raw values by both ratios, and their setters divide back and
 * round. QHMaxPwr1C to QHMaxPwr4C also divide by 320000 and map a sentinel to negative infinity.
 */
using System;
using DevExpress.Xpo;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMY_Z
{
    /// <summary>
    ///     Структура мат. описывает структуру данных, передаваемую контроллером по запросу <c>CMD_JALTARO_ACT_ENERGY</c>. 
    /// </summary>
    [NonPersistent]
    public class SmyzJaltaroActData : QuadetorStructure
    {
        /// <summary>
        ///     Четыре счетчика электроэнергии.
        /// </summary>
        public uint AE1, AI1, RL1, RC1,
                    AE2, AI2, RL2, RC2,
                    AE3, AI3, RL3, RC3;

        /// <summary>
        ///     Время сброса параметров счетчика.
        /// </summary>
        public DateTime JaltaroClearTime;

        /// <summary>
        ///     Четыре максимальных значения активных мощностей с тремя фаз.
        /// </summary>
        public int QHMaxPwr1, QHMaxPwr2, QHMaxPwr3, QHMaxPwr4;

        /// <summary>
        ///     Время наступления максимальных мощностей.
        /// </summary>
        public DateTime QHMaxPwrTime1, QHMaxPwrTime2, QHMaxPwrTime3, QHMaxPwrTime4;

        /// <summary>
        /// Ratios cached from SmyzConfig.MTNc and MTPc; both stay 0 until SetMTNMTP runs. The C
        /// setters divide by them, so a zero ratio gives infinity or NaN in float before the cast
        /// to uint.
        /// </summary>
        [NonPersistent]
        protected float MTN, MTP;

        /// <summary>
        /// Leaves every counter, power and time at its default; only the ByteArray constructors
        /// decode.
        /// </summary>
        public SmyzJaltaroActData(DevExpress.Xpo.Session session) : base(session)
        {

        }

        public SmyzJaltaroActData(ByteArray structure) : base()
        {
            fromByteArray(structure);
        }

        public SmyzJaltaroActData(ByteArray structure, Session session) : base(session)
        {
            fromByteArray(structure);
        }

        public override void fromByteArray(ByteArray structure)
        {
            // 94 bytes is 12 counters × 4, plus a 6-byte clear time, plus 4 powers × 4, plus 4
            // times × 6.
            ByteArray.checkNullAndLength(structure, "SmyzJaltaroData", 94);

            structure.counter = 0;
            // Counters come grouped by suffix: AE, AI, RL, RC for suffix 1 at 0–15, suffix 2 at
            // 16–31 and suffix 3 at 32–47. The clear time follows at 48–53.
            AE1 = structure.read_u32_BE();
            AI1 = structure.read_u32_BE();
            RL1 = structure.read_u32_BE();
            RC1 = structure.read_u32_BE();
            AE2 = structure.read_u32_BE();
            AI2 = structure.read_u32_BE();
            RL2 = structure.read_u32_BE();
            RC2 = structure.read_u32_BE();
            AE3 = structure.read_u32_BE();
            AI3 = structure.read_u32_BE();
            RL3 = structure.read_u32_BE();
            RC3 = structure.read_u32_BE();
            JaltaroClearTime = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            // The four maxima sit at 54–69. Their four 6-byte times, each passed to
            // QUADETORTime.SMYZtimeToDateTime, fill 70–93.
            QHMaxPwr1 = structure.read_s32_BE();
            QHMaxPwr2 = structure.read_s32_BE();
            QHMaxPwr3 = structure.read_s32_BE();
            QHMaxPwr4 = structure.read_s32_BE();
            QHMaxPwrTime1 = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            QHMaxPwrTime2 = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            QHMaxPwrTime3 = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            QHMaxPwrTime4 = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
        }

        /// <summary>
        ///     Время сброса параметров счетчика в локальной временной зоне.
        /// </summary>
        [NonPersistent]
        public DateTime JaltaroClearTimeLocal
        {
            get
            {
                // ToLocalTime returns a value whose Kind is Local unchanged and otherwise treats
                // it as UTC. The result therefore depends on the Kind that SMYZtimeToDateTime
                // gives; the other Local properties behave the same.
                return JaltaroClearTime.ToLocalTime();
            }
        }

        /// <summary>
        ///     Время наступления первой максимальной мощности в локальной временной зоне.
        /// </summary>
        [NonPersistent]
        public DateTime QHMaxPwrTime1Local
        {
            get
            {
                return QHMaxPwrTime1.ToLocalTime();
            }
        }

        /// <summary>
        ///     Время наступления второй максимальной мощности в локальной временной зоне.
        /// </summary>
        [NonPersistent]
        public DateTime QHMaxPwrTime2Local
        {
            get
            {
                return QHMaxPwrTime2.ToLocalTime();
            }
        }

        /// <summary>
        ///     Время наступления третьей максимальной мощности в локальной временной зоне.
        /// </summary>
        [NonPersistent]
        public DateTime QHMaxPwrTime3Local
        {
            get
            {
                return QHMaxPwrTime3.ToLocalTime();
            }
        }

        /// <summary>
        ///     Время наступления четвертой максимальной мощности в локальной временной зоне.
        /// </summary>
        [NonPersistent]
        public DateTime QHMaxPwrTime4Local
        {
            get
            {
                return QHMaxPwrTime4.ToLocalTime();
            }
        }

        /// <summary>
        /// Must run before any scaled property is read or set. With Mtn 6000 and NomU 100, MTN is
        /// 60; with Mtp 0x80000064, MTP is 20. The values are copied, so later changes to cfg have
        /// no effect until this is called again.
        /// </summary>
        public void SetMTNMTP(SmyzConfig cfg)
        {
            MTN = cfg.MTNc;
            MTP = cfg.MTPc;
        }

        [NonPersistent]
        [QuantityDescript("∑I", "Wh", "Import", (string)null, DataTypeEnum.Counter)]
        public float AISC
        {
            get
            {
                // The three raw counters are added as ulong before conversion to float. The sum is
                // then multiplied by both ratios, so raw 1000 with MTN 60 and MTP 20 gives
                // 1,200,000.
                return (float)((ulong)AI1 + AI2 + AI3) * MTN * MTP;
            }
        }
        [NonPersistent]
        [QuantityDescript("∑E", "Wh", "Export", (string)null, DataTypeEnum.Counter)]
        public float AESC
        {
            get
            {
                // Summing as uint would wrap once the three counters exceed 4,294,967,295.
                // Widening the first operand to ulong makes every addition 64-bit. The float
                // result keeps about seven significant digits, so very large totals lose their low
                // digits.
                return (float)((ulong)AE1 + AE2 + AE3) * MTN * MTP;
            }
        }
        [NonPersistent]
        [QuantityDescript("∑L", "varh", "Inductive", (string)null, DataTypeEnum.Counter)]
        public float RLSC
        {
            get
            {
                return (float)((ulong)RL1 + RL2 + RL3) * MTN * MTP;
            }
        }
        [NonPersistent]
        [QuantityDescript("∑C", "varh", "Capacitive", (string)null, DataTypeEnum.Counter)]
        public float RCSC
        {
            get
            {
                return (float)((ulong)RC1 + RC2 + RC3) * MTN * MTP;
            }
        }

        [NonPersistent]
        [QuantityDescript("ET1", "Wh", "Export", (string)null, DataTypeEnum.Counter)]
        public float AE1C
        {
            get
            {
                // Scaled value is raw × MTN × MTP, so raw 5 with MTN 60 and MTP 20 gives 6000.
                return (float)(AE1) * MTN * MTP;
            }
            set
            {
                // Inverse of the getter, rounded half up by adding 0.5 before truncation. With MTN
                // 60 and MTP 20, 1230 gives 1.025 + 0.5, which truncates to 1, while 1800 gives
                // 1.5 + 0.5 = 2.
                AE1 = (uint)(value / MTN / MTP + 0.5f);
            }
        }

        [NonPersistent]
        [QuantityDescript("IT1", "Wh", "Import", (string)null, DataTypeEnum.Counter)]
        public float AI1C
        {
            get
            {
                return (float)(AI1) * MTN * MTP;
            }
            set
            {
                // Same rounding as AE1C. Each C setter changes only its own raw counter, and AISC,
                // AESC, RLSC and RCSC follow from the new raw values.
                AI1 = (uint)(value / MTN / MTP + 0.5f);
            }
        }

        [NonPersistent]
        [QuantityDescript("LT1", "varh", "Inductive", (string)null, DataTypeEnum.Counter)]
        public float RL1C
        {
            get
            {
                return (float)(RL1) * MTN * MTP;
            }
            set
            {
                RL1 = (uint)(value / MTN / MTP + 0.5f);
            }
        }

        [NonPersistent]
        [QuantityDescript("CT1", "varh", "Capacitive", (string)null, DataTypeEnum.Counter)]
        public float RC1C
        {
            get
            {
                return (float)(RC1) * MTN * MTP;
            }
            set
            {
                RC1 = (uint)(value / MTN / MTP + 0.5f);
            }
        }

        [NonPersistent]
        [QuantityDescript("ET2", "Wh", "Export", (string)null, DataTypeEnum.Counter)]
        public float AE2C
        {
            get
            {
                return (float)(AE2) * MTN * MTP;
            }
            set
            {
                AE2 = (uint)(value / MTN / MTP + 0.5f);
            }
        }

        [NonPersistent]
        [QuantityDescript("IT2", "Wh", "Import", (string)null, DataTypeEnum.Counter)]
        public float AI2C
        {
            get
            {
                return (float)(AI2) * MTN * MTP;
            }
            set
            {
                AI2 = (uint)(value / MTN / MTP + 0.5f);
            }
        }

        [NonPersistent]
        [QuantityDescript("LT2", "varh", "Inductive", (string)null, DataTypeEnum.Counter)]
        public float RL2C
        {
            get
            {
                return (float)(RL2) * MTN * MTP;
            }
            set
            {
                RL2 = (uint)(value / MTN / MTP + 0.5f);
            }
        }

        [NonPersistent]
        [QuantityDescript("CT2", "varh", "Capacitive", (string)null, DataTypeEnum.Counter)]
        public float RC2C
        {
            get
            {
                return (float)(RC2) * MTN * MTP;
            }
            set
            {
                RC2 = (uint)(value / MTN / MTP + 0.5f);
            }
        }

        [NonPersistent]
        [QuantityDescript("ET3", "Wh", "Export", (string)null, DataTypeEnum.Counter)]
        public float AE3C
        {
            get
            {
                return (float)(AE3) * MTN * MTP;
            }
            set
            {
                AE3 = (uint)(value / MTN / MTP + 0.5f);
            }
        }

        [NonPersistent]
        [QuantityDescript("IT3", "Wh", "Import", (string)null, DataTypeEnum.Counter)]
        public float AI3C
        {
            get
            {
                return (float)(AI3) * MTN * MTP;
            }
            set
            {
                AI3 = (uint)(value / MTN / MTP + 0.5f);
            }
        }

        [NonPersistent]
        [QuantityDescript("LT3", "varh", "Inductive", (string)null, DataTypeEnum.Counter)]
        public float RL3C
        {
            get
            {
                return (float)(RL3) * MTN * MTP;
            }
            set
            {
                RL3 = (uint)(value / MTN / MTP + 0.5f);
            }
        }

        [NonPersistent]
        [QuantityDescript("CT3", "varh", "Capacitive", (string)null, DataTypeEnum.Counter)]
        public float RC3C
        {
            get
            {
                return (float)(RC3) * MTN * MTP;
            }
            set
            {
                RC3 = (uint)(value / MTN / MTP + 0.5f);
            }
        }

        /// <summary>
        ///     Максимальное значение активной мощности за период QHMaxPwrTime1.
        /// </summary>
        [NonPersistent]
        public float QHMaxPwr1C
        {
            get
            {
                // Int32.MaxValue marks an empty maximum and maps to negative infinity. Any other
                // value gives raw × MTP × MTN / 320000, so raw 320000 with MTP 20 and MTN 60 gives
                // 1200. The int is converted to float first, so values above 16,777,216 can lose
                // low digits.
                if (QHMaxPwr1 != Int32.MaxValue)
                    return (QHMaxPwr1 * MTP * MTN / 320000);
                else
                    return Single.NegativeInfinity;
            }
        }

        /// <summary>
        ///     Максимальное значение активной мощности за период QHMaxPwrTime2.
        /// </summary>
        [NonPersistent]
        public float QHMaxPwr2C
        {
            get
            {
                // Same sentinel and scaling as QHMaxPwr1C. A negative raw value gives a negative
                // result, not negative infinity.
                if (QHMaxPwr2 != Int32.MaxValue)
                    return (QHMaxPwr2 * MTP * MTN / 320000);
                else
                    return Single.NegativeInfinity;
            }
        }
        /// <summary>
        ///     Максимальное значение активной мощности за период QHMaxPwrTime3.
        /// </summary>
        [NonPersistent]
        public float QHMaxPwr3C
        {
            get
            {
                if (QHMaxPwr3 != Int32.MaxValue)
                    return (QHMaxPwr3 * MTP * MTN / 320000);
                else
                    return Single.NegativeInfinity;
            }
        }
        /// <summary>
        ///     Максимальное значение активной мощности за период QHMaxPwrTime4.
        /// </summary>
        [NonPersistent]
        public float QHMaxPwr4C
        {
            get
            {
                if (QHMaxPwr4 != Int32.MaxValue)
                    return (QHMaxPwr4 * MTP * MTN / 320000);
                else
                    return Single.NegativeInfinity;
            }
        }

        /// <summary>
        ///     Преобразование данных из объекта <see cref="SmyzJaltaroActData"/> в <c>QUADETOR.Types.ByteArray</c>.
        /// </summary>
        /// <returns>Массив байт.</returns>
        public override ByteArray toByteArray()
        {
            ByteArray ba = new ByteArray(94);

            // Fields are appended in the order fromByteArray reads them, so offsets match on a
            // round trip. dateTimeToSMYZtime is the encoding counterpart of SMYZtimeToDateTime.
            ba.append_u32_BE(AE1);
            ba.append_u32_BE(AI1);
            ba.append_u32_BE(RL1);
            ba.append_u32_BE(RC1);
            ba.append_u32_BE(AE2);
            ba.append_u32_BE(AI2);
            ba.append_u32_BE(RL2);
            ba.append_u32_BE(RC2);
            ba.append_u32_BE(AE3);
            ba.append_u32_BE(AI3);
            ba.append_u32_BE(RL3);
            ba.append_u32_BE(RC3);
            ba.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(JaltaroClearTime));
            ba.append_s32_BE(QHMaxPwr1);
            ba.append_s32_BE(QHMaxPwr2);
            ba.append_s32_BE(QHMaxPwr3);
            ba.append_s32_BE(QHMaxPwr4);
            ba.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(QHMaxPwrTime1));
            ba.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(QHMaxPwrTime2));
            ba.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(QHMaxPwrTime3));
            ba.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(QHMaxPwrTime4));

            return ba;
        }
    }
}
