/*
 * Holds the power-quality settings block exchanged with the device and converts it to and from
 * four wire layouts that share one prefix and differ only in their trailing fields. fromByteArray
 * picks the layout from the total byte length, stores it in MessageVerzion and reads the fields in
 * a fixed big-endian order. toByteArray writes the same order in the layout named by
 * MessageVerzion, so a parsed block is sent back in its own layout. SetDefaultValues fills a
 * starter set of limits, and CheckToZeroes applies it when the serialized block is entirely zero.
 */
namespace QUADETOR.Structures.SMP
{
	[DevExpress.Xpo.NonPersistentAttribute]
	public class SmpPqSettings : QuadetorStructure
	{
        public SmpPqSettings(DevExpress.Xpo.Session session) : base(session) { }

        public SmpPqSettings()
        {

        }

        /// <summary>
        /// Parsing runs inside the constructor, so a buffer of unsupported length makes the
        /// constructor itself throw.
        /// </summary>
        public SmpPqSettings(ByteArray structure)
        {
            fromByteArray(structure);
        }
        public SmpPqSettings(ByteArray structure, DevExpress.Xpo.Session session) : base(session)
        {
            fromByteArray(structure);
        }
        /// <summary>
        /// Layout index: 0 for 310 bytes, 1 for 316, 2 for 353 and 3 for 370. It holds -1 after a
        /// failed parse, and toByteArray treats -1 like 0.
        /// </summary>
        private int _MessageVerzion = 0;
        public int MessageVerzion { get { return _MessageVerzion; } set { _MessageVerzion = value; } }
		// Общие настройки
		private uint _pqSetup = 0;    // - битовая сетка активации алгоритмов
        /// <summary>
        /// 310 is the length of layout 0, the shortest one.
        /// </summary>
        public static ushort GetLength()
        {
            return 310;
        }
        /// <summary>
        /// Only on the wire from layout 1 on, so parsing a 310-byte block leaves the previous
        /// value, 10 on a new object.
        /// </summary>
        private ushort _TimeInterval = 10;
        public ushort TimeInterval { get { return _TimeInterval; } set { _TimeInterval = value; } }
        public uint pqSetup { get { return _pqSetup; } set { SetPropertyValue<uint>("pqSetup", ref _pqSetup, value); } }

        // Настройка диапазонов  детекции дипов и вздутий (старый, для Mt871)
        private ushort _f_allLowBand;     // - нижняя граница Полного диапазона по частоте
		private ushort _f_allHighBand;   // - верхняя граница Полного диапазона по частоте
		private ushort _f_mostLowBand;    // - нижняя граница Нормального диапазона по частоте
		private ushort _f_mostHighBand;    // - верхняя граница Нормального диапазона по частоте
		
		private ushort _U_allLowBand;   // - нижняя граница Полного диапазона по напряжению
		private ushort _U_allHighBand;   // - верхняя граница Полного диапазона по напряжению
		private ushort _U_mostLowBand;   // - нижняя граница Нормального диапазона по напряжению
		private ushort _U_mostHighBand;   // - верхняя граница Нормального диапазона по напряжению

        // Быстрые изменения напряжения и колебания
        private ushort _dU_minSpeed; // - пороговое значение скорости, Uном
		private ushort _dU_minDifference; // - пороговое значение перепада, Uном
		private ushort _dU_hysteresis; // - гистерезис срабатывания
		private ushort _dU_endTime;    // - интервал отсутствия быстрых изменений
		private ushort[] _dU_diffClasses;	// - пороги классификации быстрых изменений – расстояние между плечами трапеции, мс

        // Провалы напряжения
        private ushort _powerFailLimit;   // - порог распознавания длительного провала напряжения

        // Пороги рег. ПКЭ
		private ushort _Pst_mostLimit;	// - порог кратковременной дозы
		private ushort _Plt_mostLimit;	// - порог длительной дозы
		private ushort _THDU_Limit;		// - порог коэффициента гармоник

        // Лимиты X * harmN % номиналов на гармониках
        private ushort[] _harm_Limit;
		private ushort[] _interharm_Limit;

        private ushort _UNB_U_allLimit;  // порог несимметрии по напряжению для Полного диапазона
		private ushort _UNB_U_mostLimit;  // порог несимметрии по напряжению для Расчётного диапазона

        // Пороги детекции провалов напряжения
        private ushort _dipLimit;     // - порог распознавания провала напряжения

        // Пороги детекции вздутий напряжения
        private ushort _swellLimit;     // - порог распознавания вздутия напряжения

        // Гистерезис
        private ushort _hysteresis;  // - гистерезис для обнаружения провалов и вздутия
		/// <summary>
		/// RawWaveRes0 and RawWaveRes1 travel only in the layout-3 tail, and the attribute keeps
		/// them out of XPO storage.
		/// </summary>
		[DevExpress.Xpo.NonPersistentAttribute]
		public ushort RawWaveRes0;
        [DevExpress.Xpo.NonPersistentAttribute]
        public ushort RawWaveRes1;
        /// <summary>
        /// NomU, NomF and cType take no part in either conversion.
        /// </summary>
        [DevExpress.Xpo.NonPersistentAttribute]
        public float NomU = 230;
        [DevExpress.Xpo.NonPersistentAttribute]
        public float NomF = 50;
        [DevExpress.Xpo.NonPersistentAttribute]
        public int cType = -1;

        /// <summary>
        /// Each setter goes through SetPropertyValue with the property's own name as the string
        /// argument, so the XPO base stores the value and registers the change.
        /// </summary>
        public ushort f_allLowBand { get { return _f_allLowBand; } set { SetPropertyValue<ushort>("f_allLowBand", ref _f_allLowBand, value); } }
        public ushort f_allHighBand { get { return _f_allHighBand; } set { SetPropertyValue<ushort>("f_allHighBand", ref _f_allHighBand, value); } }
        public ushort f_mostLowBand { get { return _f_mostLowBand; } set { SetPropertyValue<ushort>("f_mostLowBand", ref _f_mostLowBand, value); } }
        public ushort f_mostHighBand { get { return _f_mostHighBand; } set { SetPropertyValue<ushort>("f_mostHighBand", ref _f_mostHighBand, value); } }

        public ushort U_allLowBand { get { return _U_allLowBand; } set { SetPropertyValue<ushort>("U_allLowBand", ref _U_allLowBand, value); } }
        public ushort U_allHighBand { get { return _U_allHighBand; } set { SetPropertyValue<ushort>("U_allHighBand", ref _U_allHighBand, value); } }
        public ushort U_mostLowBand { get { return _U_mostLowBand; } set { SetPropertyValue<ushort>("U_mostLowBand", ref _U_mostLowBand, value); } }
        public ushort U_mostHighBand { get { return _U_mostHighBand; } set { SetPropertyValue<ushort>("U_mostHighBand", ref _U_mostHighBand, value); } }

        public ushort dU_minSpeed { get { return _dU_minSpeed; } set { SetPropertyValue<ushort>("dU_minSpeed", ref _dU_minSpeed, value); } }
        public ushort dU_minDifference { get { return _dU_minDifference; } set { SetPropertyValue<ushort>("dU_minDifference", ref _dU_minDifference, value); } }
        public ushort dU_hysteresis { get { return _dU_hysteresis; } set { SetPropertyValue<ushort>("dU_hysteresis", ref _dU_hysteresis, value); } }
        public ushort dU_endTime { get { return _dU_endTime; } set { SetPropertyValue<ushort>("dU_endTime", ref _dU_endTime, value); } }
        /// <summary>
        /// The array properties carry the non-persistent attribute, so only the scalar settings are
        /// candidates for XPO storage. fromByteArray assigns each array a new instance instead of
        /// filling the old one.
        /// </summary>
        [DevExpress.Xpo.NonPersistentAttribute]
        public ushort[] dU_diffClasses { get { return _dU_diffClasses; } set { SetPropertyValue<ushort[]>("dU_diffClasses", ref _dU_diffClasses, value); } }

        public ushort Pst_mostLimit { get { return _Pst_mostLimit; } set { SetPropertyValue<ushort>("Pst_mostLimit", ref _Pst_mostLimit, value); } }
        public ushort Plt_mostLimit { get { return _Plt_mostLimit; } set { SetPropertyValue<ushort>("Plt_mostLimit", ref _Plt_mostLimit, value); } }
        public ushort THDU_Limit { get { return _THDU_Limit; } set { SetPropertyValue<ushort>("THDU_Limit", ref _THDU_Limit, value); } }
        [DevExpress.Xpo.NonPersistentAttribute]
        public ushort[] harm_Limit { get { return _harm_Limit; } set { SetPropertyValue<ushort[]>("harm_Limit", ref _harm_Limit, value); } }
        [DevExpress.Xpo.NonPersistentAttribute]
        public ushort[] interharm_Limit { get { return _interharm_Limit; } set { SetPropertyValue<ushort[]>("interharm_Limit", ref _interharm_Limit, value); } }

        public ushort UNB_U_allLimit { get { return _UNB_U_allLimit; } set { SetPropertyValue<ushort>("UNB_U_allLimit", ref _UNB_U_allLimit, value); } }
        public ushort UNB_U_mostLimit { get { return _UNB_U_mostLimit; } set { SetPropertyValue<ushort>("UNB_U_mostLimit", ref _UNB_U_mostLimit, value); } }
        public ushort dipLimit { get { return _dipLimit; } set { SetPropertyValue<ushort>("dipLimit", ref _dipLimit, value); } }
        public ushort swellLimit { get { return _swellLimit; } set { SetPropertyValue<ushort>("swellLimit", ref _swellLimit, value); } }
        public ushort powerFailLimit { get { return _powerFailLimit; } set { SetPropertyValue<ushort>("powerFailLimit", ref _powerFailLimit, value); } }
        public ushort hysteresis { get { return _hysteresis; } set { SetPropertyValue<ushort>("hysteresis", ref _hysteresis, value); } }

        /// <summary>
        /// Reads from byte 0 whatever the buffer's earlier read position was. Layout 0 adds up to 4
        /// + 12 × 2 + 4 × 2 + 3 × 2 + 128 × 2 + 6 × 2 = 310 bytes. Layout 1 adds TimeInterval and
        /// two triggers (6 bytes, 316), layout 2 adds 37 bytes of HDO and RVC fields (353), and
        /// layout 3 adds 17 bytes of raw-wave fields (370).
        /// </summary>
        public override void fromByteArray(ByteArray structure)
        {
            // A 3-byte buffer is accepted and ignored before any other check, so every field keeps
            // its value, MessageVerzion included.
            if(structure != null && structure.bytes.Length == 3)
            {
                return;
            }
            // A null buffer throws InvalidStructureException.
            if (structure == null) throw new QUADETOR.Communication.InvalidStructureException("SmpPqSettings", structure);
            MessageVerzion = -1;
            if(structure.bytes.Length == 310) MessageVerzion = 0;
            if (structure.bytes.Length == 316) MessageVerzion = 1;
            // 325- and 342-byte buffers are read as layout 1. Only the first 316 bytes are parsed,
            // the rest is ignored, and toByteArray later writes 316 bytes.
            if (structure.bytes.Length == 325) MessageVerzion = 1;
            if (structure.bytes.Length == 342) MessageVerzion = 1;
            if (structure.bytes.Length == 353) MessageVerzion = 2;
            if (structure.bytes.Length == 370) MessageVerzion = 3;

            // Any other length throws here, leaving MessageVerzion at -1 and every other field
            // unchanged.
            if (MessageVerzion == -1) throw new QUADETOR.Communication.InvalidStructureException("SmpPqSettings", structure);
            structure.counter = 0;
            pqSetup = structure.read_u32_BE();
            // From here on, the order must match toByteArray exactly. Layouts 1 and above insert
            // TimeInterval right after pqSetup, which shifts every later field by two bytes.
            if (MessageVerzion > 0)
            {
                TimeInterval = structure.read_u16_BE();
            }
            f_allLowBand  = structure.read_u16_BE();
            f_allHighBand = structure.read_u16_BE();
            f_mostLowBand = structure.read_u16_BE();
            f_mostHighBand = structure.read_u16_BE();

            U_allLowBand = structure.read_u16_BE();
            U_allHighBand = structure.read_u16_BE();
            U_mostLowBand = structure.read_u16_BE();
            U_mostHighBand = structure.read_u16_BE();

            dU_minSpeed = structure.read_u16_BE();
            dU_minDifference = structure.read_u16_BE();
            dU_hysteresis = structure.read_u16_BE();
            dU_endTime = structure.read_u16_BE();

            dU_diffClasses = new ushort[4];
            dU_diffClasses[0] = structure.read_u16_BE();
            dU_diffClasses[1] = structure.read_u16_BE();
            dU_diffClasses[2] = structure.read_u16_BE();
            dU_diffClasses[3] = structure.read_u16_BE();

            Pst_mostLimit = structure.read_u16_BE();
            Plt_mostLimit = structure.read_u16_BE();
            THDU_Limit = structure.read_u16_BE();
            {
                // 64 harm_Limit values are followed by 64 interharm_Limit values, 256 bytes in
                // all.
                int cnt = 64;
                harm_Limit = new ushort[cnt];
                for (int i = 0; i < cnt; i++)
                {
                    harm_Limit[i] = structure.read_u16_BE();
                }
                interharm_Limit = new ushort[cnt];
                for (int i = 0; i < cnt; i++)
                {
                    interharm_Limit[i] = structure.read_u16_BE();
                }
            }
            UNB_U_allLimit = structure.read_u16_BE();
            UNB_U_mostLimit = structure.read_u16_BE();
            dipLimit = structure.read_u16_BE();
            swellLimit = structure.read_u16_BE();
            powerFailLimit = structure.read_u16_BE();
            hysteresis = structure.read_u16_BE();
            // Each higher layout only appends fields, so the nested checks read exactly the tail
            // that the chosen length carries. Fields of a higher layout keep their old values when
            // a shorter block is parsed.
            if (MessageVerzion > 0)
            {
                WaveEnvelopeTrigger = structure.read_u16_BE();
                TRMSFloatingTrigger = structure.read_u16_BE();
                if (MessageVerzion > 1)
                {
                    HDOphase = structure.read_u8();
                    HDOfreq = structure.read_float_BE();
                    HDOTriger = structure.read_float_BE();
                    HDOcompLimit = structure.read_u16_BE();
                    HDOcompAVGtime = structure.read_u16_BE();

                    RVC_S_TIME = structure.read_u16_BE();
                    RVC_S_CHANGE = structure.read_u16_BE();
                    RVC_US = structure.read_u16_BE();
                    RVC_UM = structure.read_u16_BE();
                    RVCres2 = structure.read_u32_BE();
                    RVCres3 = structure.read_u32_BE();
                    RVCres4 = structure.read_u32_BE();
                    RVCres5 = structure.read_u32_BE();
                    // Layout-3 tail: three single bytes, two 16-bit values, two big-endian floats
                    // and one more 16-bit value, 3 + 4 + 8 + 2 = 17 bytes.
                    if(MessageVerzion > 2)
                    {
                        RawWavePhase = structure.read_u8();
                        RawWaveSamples = structure.read_u8();
                        RawWaveCfg = structure.read_u8();
                        RawWaveRes0 = structure.read_u16_BE();
                        RawWaveRes1 = structure.read_u16_BE();
                        RawWaveCalU = structure.read_float_BE();
                        RawWaveCalI = structure.read_float_BE();
                        RawWaveDuration = structure.read_u16_BE();

                    }
                }
            }
        }

        /// <summary>
        /// Writes the fields in the same order as fromByteArray, with the buffer size chosen from
        /// MessageVerzion. Values absent from the chosen layout, such as TimeInterval under layout
        /// 0, are not sent.
        /// </summary>
        public override ByteArray toByteArray()
        {
            ushort length = 310;
            switch (MessageVerzion)
            {
                case 0: length = 310; break;
                case 1: length = 316; break;
                case 2: length = 353; break;
                case 3: length = 370; break;
                // Any value outside 0 to 3, including -1 after a failed parse, is written as
                // layout 0, because every later check needs MessageVerzion above 0.
                default: length = 310; break;
            }

            ushort cnt = 64;
            ByteArray structure = new ByteArray(length);
            structure.append_u32_BE(pqSetup);
            if (MessageVerzion > 0)
            {
                structure.append_u16_BE(TimeInterval);
            }
            structure.append_u16_BE(f_allLowBand);
            structure.append_u16_BE(f_allHighBand);
            structure.append_u16_BE(f_mostLowBand);
            structure.append_u16_BE(f_mostHighBand);

            structure.append_u16_BE(U_allLowBand);
            structure.append_u16_BE(U_allHighBand);
            structure.append_u16_BE(U_mostLowBand);
            structure.append_u16_BE(U_mostHighBand);

            structure.append_u16_BE(dU_minSpeed);
            structure.append_u16_BE(dU_minDifference);
            structure.append_u16_BE(dU_hysteresis);
            structure.append_u16_BE(dU_endTime);

            // A null dU_diffClasses writes four zero words so the block keeps its length. A
            // non-null array must hold at least four entries, or indexing throws.
            if (dU_diffClasses != null) structure.append_u16_BE(dU_diffClasses[0]); else structure.append_u16_BE(0);
            if (dU_diffClasses != null) structure.append_u16_BE(dU_diffClasses[1]); else structure.append_u16_BE(0);
            if (dU_diffClasses != null) structure.append_u16_BE(dU_diffClasses[2]); else structure.append_u16_BE(0);
            if (dU_diffClasses != null) structure.append_u16_BE(dU_diffClasses[3]); else structure.append_u16_BE(0);

            structure.append_u16_BE(Pst_mostLimit);
            structure.append_u16_BE(Plt_mostLimit);
            structure.append_u16_BE(THDU_Limit);

            // Both arrays must be non-null for either to be sent; if one is null, 128 zero words
            // are written instead. A non-null array shorter than 64 entries makes the loop throw.
            if (harm_Limit != null && interharm_Limit != null)
            {
                for (int i = 0; i < cnt; i++)
                {
                    structure.append_u16_BE(harm_Limit[i]);
                }
                for (int i = 0; i < cnt; i++)
                {
                    structure.append_u16_BE(interharm_Limit[i]);
                }
            }
            else
            {
                for (int i = 0; i < cnt; i++)
                {
                    structure.append_u16_BE(0);
                }
                for (int i = 0; i < cnt; i++)
                {
                    structure.append_u16_BE(0);
                }
            }
            structure.append_u16_BE(UNB_U_allLimit);
            structure.append_u16_BE(UNB_U_mostLimit);
            structure.append_u16_BE(dipLimit);
            structure.append_u16_BE(swellLimit);
            structure.append_u16_BE(powerFailLimit);
            structure.append_u16_BE(hysteresis);
            // Uses the same nesting as fromByteArray, so a block parsed as layout 2 serializes
            // back to 353 bytes with the same field order.
            if (MessageVerzion > 0)
            {
                structure.append_u16_BE(WaveEnvelopeTrigger);
                structure.append_u16_BE(TRMSFloatingTrigger);
                if (MessageVerzion > 1)
                {
                    structure.append_u8(HDOphase);
                    structure.append_float_BE(HDOfreq);
                    structure.append_float_BE(HDOTriger);
                    structure.append_u16_BE(HDOcompLimit);
                    structure.append_u16_BE(HDOcompAVGtime);


                    structure.append_u16_BE(RVC_S_TIME);
                    structure.append_u16_BE(RVC_S_CHANGE);
                    structure.append_u16_BE(RVC_US);
                    structure.append_u16_BE(RVC_UM);
                    structure.append_u32_BE(RVCres2);
                    structure.append_u32_BE(RVCres3);
                    structure.append_u32_BE(RVCres4);
                    structure.append_u32_BE(RVCres5);
                    if (MessageVerzion > 2)
                    {
                        structure.append_u8(RawWavePhase);
                        structure.append_u8(RawWaveSamples);
                        structure.append_u8(RawWaveCfg);
                        structure.append_u16_BE(RawWaveRes0);
                        structure.append_u16_BE(RawWaveRes1);
                        structure.append_float_BE(RawWaveCalU);
                        structure.append_float_BE(RawWaveCalI);
                        structure.append_u16_BE(RawWaveDuration);

                    }

                }
            }
            return structure;
        }

        /// <summary>
        /// Overwrites the layout-0 fields plus TimeInterval and RVC_S_TIME, RVC_S_CHANGE, RVC_UM
        /// and RVC_US. MessageVerzion, the two triggers, the HDO fields, RVCres2 to RVCres5 and the
        /// raw-wave fields keep whatever they held. A3 only changes harm_Limit[14] (100 instead of
        /// 50) and harm_Limit[20] (75 instead of 50).
        /// </summary>
        public void SetDefaultValues(bool A3 = false)
        {
            pqSetup = 0;
            TimeInterval = 10;
            f_allLowBand = 9400;
            f_allHighBand = 10400;
            f_mostLowBand = 9900;
            f_mostHighBand = 10100;
            U_allLowBand = 8500;
            U_allHighBand = 11000;
            U_mostLowBand = 9000;
            U_mostHighBand = 11000;

            dU_minSpeed = 0;
            dU_minDifference = 0;
            dU_hysteresis = 0;
            dU_endTime = 0;
            // New arrays are assigned through the property setters, replacing any arrays read from
            // a device.
            dU_diffClasses = new ushort[4];
            dU_diffClasses[0] = dU_diffClasses[1] = dU_diffClasses[2] = dU_diffClasses[3] = 0;

            Pst_mostLimit = 100;
            Plt_mostLimit = 100;
            THDU_Limit = 800;

            RVC_S_TIME = 1000;
            RVC_S_CHANGE = 50;
            RVC_UM = 500;
            RVC_US = 300;
            // Entries 0 to 24 of harm_Limit get explicit values below, and entries 25 to 63 stay
            // 0.
            harm_Limit = new ushort[64];
            interharm_Limit = new ushort[64];
            for (int i = 0; i < harm_Limit.Length; i++) 
            { 
                harm_Limit[i] = 0;
                interharm_Limit[i] = 0;
            }
            harm_Limit[0] = 0;
            harm_Limit[1] = 200;
            harm_Limit[2] = 500;
            harm_Limit[3] = 100;
            harm_Limit[4] = 600;
            harm_Limit[5] = 50;
            harm_Limit[6] = 500;
            harm_Limit[7] = 50;
            harm_Limit[8] = 150;
            harm_Limit[9] = 50;
            harm_Limit[10] = 350;
            harm_Limit[11] = 50;
            harm_Limit[12] = 300;
            harm_Limit[13] = 50;
            harm_Limit[14] = (A3) ? (ushort)100 : (ushort)50;
            harm_Limit[15] = 50;
            harm_Limit[16] = 200;
            harm_Limit[17] = 50;
            harm_Limit[18] = 150;
            harm_Limit[19] = 50;
            harm_Limit[20] = (A3) ? (ushort)75 : (ushort)50;
            harm_Limit[21] = 50;
            harm_Limit[22] = 150;
            harm_Limit[23] = 50;
            harm_Limit[24] = 150;
            // Replaces the array zeroed in the loop above with 64 entries. The first 20 fall from
            // 500 in steps of 20 down to 120, and the remaining 44 are 100.
            interharm_Limit = new ushort[]
            {
            500, 480, 460, 440, 420, 400, 380, 360, 340, 320, 300, 280, 260, 240, 220, 200, 180, 160, 140, 120,
            100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100,
            100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100,
            100, 100, 100, 100
            };

            UNB_U_allLimit = 10000;
            UNB_U_mostLimit = 200;
            dipLimit = 9000;
            swellLimit = 11000;
            powerFailLimit = 500;
            hysteresis = 200;
        }

        /// <summary>
        /// Serializes the current values with toByteArray and, if every byte is zero, calls
        /// SetDefaultValues(false); the result is stored in Zeroes. Once a zero block has been
        /// replaced, later calls return at once, while a non-zero block is checked again on every
        /// call.
        /// </summary>
        public void CheckToZeroes()
        {
            if (Zeroes) return;
            bool allzero = true;
            // A freshly constructed object in layout 0 also counts as all zero, because its fields
            // start at 0 and null arrays serialize as zeros. Under layout 1 or higher,
            // TimeInterval's starting value of 10 makes the block non-zero.
            ByteArray data = toByteArray();
            for(int i = 0; i < data.bytes.Length; i++)
            {
                if (data.bytes[i] != 0) allzero = false;
            }
            if (allzero) SetDefaultValues(false);
            Zeroes = allzero;
        }

        /// <summary>
        /// These auto-properties bypass SetPropertyValue and are filled by fromByteArray only from
        /// layout 1 (the two triggers), layout 2 (the HDO and RVC fields) and layout 3 (the
        /// raw-wave fields).
        /// </summary>
        public ushort WaveEnvelopeTrigger { get; set; }
        public ushort TRMSFloatingTrigger { get; set; }
        public byte HDOphase { get; set; }
        public float HDOfreq { get; set; }
        public float HDOTriger { get; set; }
        public ushort HDOcompLimit { get; set; }
        public ushort HDOcompAVGtime { get; set; }
        public ushort RVC_S_TIME { get; set; }
        public ushort RVC_S_CHANGE { get; set; }
        public ushort RVC_US { get; set; }
        public ushort RVC_UM { get; set; }
        /// <summary>
        /// The four RVCres values occupy 16 bytes of the layout-2 tail and are read and written
        /// back unchanged.
        /// </summary>
        [DevExpress.Xpo.NonPersistentAttribute]
        public uint RVCres2 { get; set; }
        [DevExpress.Xpo.NonPersistentAttribute]
        public uint RVCres3 { get; set; }
        [DevExpress.Xpo.NonPersistentAttribute]
        public uint RVCres4 { get; set; }
        [DevExpress.Xpo.NonPersistentAttribute]
        public uint RVCres5 { get; set; }
        public byte RawWavePhase { get; set; }
        public byte RawWaveSamples { get; set; }
        public byte RawWaveCfg { get; set; }
        public float RawWaveCalU { get; set; }
        public float RawWaveCalI { get; set; }
        public ushort RawWaveDuration { get; set; }
        /// <summary>
        /// Set by CheckToZeroes to record that the last check found an all-zero block, which also
        /// stops any further checks.
        /// </summary>
        [DevExpress.Xpo.NonPersistentAttribute]
        public bool Zeroes = false;
    }
}
