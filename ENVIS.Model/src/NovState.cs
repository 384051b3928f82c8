using System;
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.Novar;
using QUADETOR.Types;

namespace ENVIS.Model
{
    /// <summary>состояние датчиков прибора novar
    /// </summary>
    public class NovStateDB : NovState
    {
        /// <summary>конфиг прибора
        /// </summary>
        NovConfigDB _config;
        /// <summary>ключ состояния
        /// </summary>
        NovStateDBKey _key;
        /// <summary>Число последовательных интервалов прибора ErrCn>0
        /// </summary>
        byte _readErrorCount;

        /// <summary>Определяет период между измерениями. Расчитан на то, что само измерение 
        /// состояний происходит в измерениях, а значит состояния не могут измерят слишком часто
        /// </summary>
        /// <returns></returns>
        public override int GetRecordPeriod()
        {
            // States are kept only while read errors exceed the limit; otherwise the huge period
            // makes the measurement end at once.
            if (readErrorCount > QuadetorStructure.ReadErrorCountMax)
                return 1;
            else
                return int.MaxValue; //int.MaxValue чтобы измерение сразу завершилось, т.к. состояние не обязательно сохранять
        }

        public override DateRange GetDateRange()
        {
            // A state covers a single instant, so the range starts and ends at the record time.
            return new DateRange(key.Time, key.Time);
        }

        public NovStateDB(Session session) : base(session) { }
        /// <summary>создание новой записи
        /// </summary>
        public NovStateDB(ByteArray structure, Session session, SmpMeasNameDB measName, DateTime time, NovConfigDB config, byte readErrorCount) :
            this(structure, session, measName, config)
        {
            // Set after the chained constructor, so it overrides any time or count parsed from an
            // extended structure.
            this.readErrorCount = readErrorCount;
            _key.Time = time;
        }

        public NovStateDB(ByteArray structure, Session session, SmpMeasNameDB measName, NovConfigDB config) : base(session)
        {
            conf = config;
            _key.measName = measName;
            fromByteArray(structure);
        }

        /// <summary>парсинг структуры
        /// </summary>
        public override void fromByteArray(ByteArray structure)
        {
            // Accepted lengths are 35, 60, 69, 135 and 144; 69 and 144 are the extended forms.
            ByteArray.checkNullAndLength(structure, "NovState", new int[] { 35, 60, 69, 135, 144 });

            structure.counter = 0;
            int len = structure.bytes.Length;

            bool extendedStructState = false;

            if (len == 144 || len == 69)
            {
                // The extended forms carry 9 trailing bytes: an 8-byte time in milliseconds and a
                // 1-byte error count. The base parser is given only the rest, for example 144 - 9
                // = 135.
                len -= 9;
                extendedStructState = true;
            }
          
            base.fromByteArray(structure.read_ByteArray((ushort)len));

            if (extendedStructState == true)
            {
                // The time is read only after the base part, because it sits at the end of the
                // buffer.
                _key.Time = QUADETORTime.milisecondsToTime(structure.read_u64());
                readErrorCount = (byte)structure.read_u8();
            }
        }

        /// <summary>ключ состояния
        /// </summary>
        [Key, Persistent, QuantityDescript(null, null)]
        public NovStateDBKey key { get => _key; set => _key = value; }

        /// <summary>конфиг прибора
        /// </summary>
        public NovConfigDB conf { get => _config; set => _config = value; }

        /// <summary>Число последовательных интервалов прибора ErrCn>0
        /// </summary>
        public byte readErrorCount { get => _readErrorCount; set => _readErrorCount = value; }

        /// <summary>генерация структуры
        /// </summary>
        public override ByteArray toByteArray(bool extended)
        {
            if (extended)
            {
                // Appends the same 9-byte tail that fromByteArray reads back: the time in
                // milliseconds, then the error count.
                ByteArray b = new ByteArray(9);
                b.append_u64(QUADETORTime.timeToMiliseconds(key.Time));
                b.append_u8(readErrorCount);
                return base.toByteArray() + b;
            }
            return base.toByteArray();
        }
    }

    /// <summary>состояние датчиков прибора novar
    /// для хранения без сохранения в базе данных
    /// </summary>
    [NonPersistent]
    public class NovStateDB_NP : NovStateDB
    {
        public NovStateDB_NP(Session session) : base(session) { }
        public NovStateDB_NP(ByteArray structure, Session session, SmpMeasNameDB measName, NovConfigDB config) :
            base(structure, session, measName, config) { }
    }
}
