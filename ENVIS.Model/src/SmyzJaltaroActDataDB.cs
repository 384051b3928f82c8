/*
 * Stores SmyzJaltaroActData records through XPO under a composite key of measurement name and
 * time, and converts them to and from byte arrays. Parsing accepts 94-, 108- or 109-byte buffers;
 * the longer forms put a big-endian time, an optional read-error byte and six tariff bytes before
 * the 94-byte base payload. The SMYConfigs passed in is split into the config and status fields.
 * setMTNMTP then copies MTN and MTP from config, once during construction and again after XPO
 * loads a record.
 */
using QUADETOR.Structures;
using DevExpress.Xpo;
using System;
using QUADETOR.Types;
using QUADETOR.Structures.SMY_Z;

namespace ENVIS.Model
{
    public class SmyzJaltaroActDataDB : SmyzJaltaroActData
    {
        private byte _readErrorCount;
        private SmyzJaltaroActDataDBKey _key;
        /// <summary>
        /// Stays null when the record is parsed from a 94-byte buffer; toByteArray(true) pads or
        /// cuts it to exactly six bytes.
        /// </summary>
        public byte[] Tariff;
        public SmyzConfigDB config;
        public SmyzStatusDB status;

        /// <summary>
        /// Returns int.MaxValue while readErrorCount is at most ReadErrorCountMax, and 1 once the
        /// count exceeds that limit.
        /// </summary>
        public override int GetRecordPeriod()
        {
            if (readErrorCount <= ReadErrorCountMax)
                return int.MaxValue;
            else
                return 1;
        }

        /// <summary>
        /// The range is a single instant that starts and ends at key.Time, read through the key's
        /// SQL time conversion.
        /// </summary>
        public override DateRange GetDateRange()
        {
            return new DateRange(key.Time, key.Time);
        }

        /// <summary>
        /// Vrátil chybný časový otisk v naměřených datech. (Obsah byl načten z paměti)
        /// 0 - time is OK
        /// 1 - SMY3 replacement time
        /// 2 - PC replacement time
        /// </summary>
        public byte readErrorCount
        {
            get => _readErrorCount;
            set => _readErrorCount = value;
        }

        /// <summary>
        /// Konstruktor pro přidání do výpočtu
        /// </summary>
        public SmyzJaltaroActDataDB(Session session) : base(session) { }

        /// <summary>
        /// Konstruktor po načtení
        /// </summary>
        public SmyzJaltaroActDataDB(ByteArray structure, byte[] TariffByte, SMYConfigs conf, DateTime time, byte readErrorCount, SmpMeasNameDB measName, Session session) : this(structure, conf, measName, session)
        {
            // The chained import constructor runs first, so the time and error count given here
            // overwrite anything it parsed from a 108- or 109-byte buffer.
            Tariff = TariffByte;
            // _key is a struct, so Time is set on the field itself; assigning through the key
            // property would only touch a returned copy, which the compiler rejects.
            _key.Time = time;
            this.readErrorCount = readErrorCount;
        }

        /// <summary>
        /// Konstruktor pro import
        /// </summary>
        public SmyzJaltaroActDataDB(ByteArray structure, SMYConfigs conf, SmpMeasNameDB measName, Session session) : base(session)
        {
            _key.measName = measName;
            // conf must be set before setMTNMTP reads config; a null conf is ignored, so a new
            // object keeps null config and both limits become NaN.
            this.conf = conf;
            setMTNMTP();
            fromByteArray(structure);
        }

        /// <summary>
        /// Klíč záznamu
        /// </summary>
        [Key]
        [Persistent]
        [QuantityDescript(null, null)]
        public SmyzJaltaroActDataDBKey key
        {
            get => _key;
            set => _key = value;
        }

        /// <summary>
        /// U databáze se typ archivu uchovává ukláda do SMY konfigurace!
        /// </summary>
        [NonPersistent]
        public SMYConfigs conf
        {
            // Builds a new SMYConfigs from config and status on every read; the setter ignores
            // null and leaves both fields unchanged.
            get => new SMYConfigs(config, status);
            set
            {
                if (value != null)
                {
                    config = value.config;
                    status = value.status;
                }
            }
        }

        public override void fromByteArray(ByteArray structure)
        {
            // The three lengths given here are the three layouts handled below.
            ByteArray.checkNullAndLength(structure, "SmyzJaltaroDataDB", 94, 108, 109);
            //načte klíč
            //jsou 3 verze na 94, 108 a 109 bytů delší než by mělo být
            structure.counter = 0;
            // 109 bytes: time, one read-error byte, six tariff bytes, then the payload; the
            // 15-byte prefix (109 − 94) leaves eight bytes for the time.
            if (structure.bytes.Length == 109)
            {
                _key.Time = structure.read_DateTime_BE();
                readErrorCount = structure.read_u8();
                Tariff = structure.read_Bytes(6);
            }
            else if (structure.bytes.Length == 108)
            {
                _key.Time = structure.read_DateTime_BE();
                Tariff = structure.read_Bytes(6);
            }
            // For every layout the last 94 bytes are read from the current counter, which is still
            // 0 for a 94-byte buffer.
            base.fromByteArray(structure.read_ByteArray(94));
        }

        /// <summary>
        /// When config is missing, both limits are set to NaN instead of keeping earlier values.
        /// </summary>
        public void setMTNMTP()
        {
            if (config == null)
            {
                MTN = float.NaN;
                MTP = float.NaN;
            }
            else
            {
                MTN = config.MTNc;
                MTP = config.MTPc;
            }
        }

        /// <summary>
        /// The extended form writes the 109-byte layout that fromByteArray reads: time,
        /// readErrorCount, six tariff bytes, then the base bytes.
        /// </summary>
        public override ByteArray toByteArray(bool extended)
        {
            if (extended)
            {
                ByteArray baA = new ByteArray(15);
                baA.append_DateTime_BE(_key.Time);
                baA.append_u8(readErrorCount);
                // A missing tariff is written as six 255 bytes, so the prefix keeps its fixed
                // length.
                if (Tariff == null)
                    baA.append_ByteArray(new byte[] { 255, 255, 255, 255, 255, 255 });
                else if (Tariff.Length != 6)
                {
                    byte[] buff = new byte[] { 255, 255, 255, 255, 255, 255 };
                    // Shorter tariffs are padded with 255 and longer ones are cut; e.g. a length
                    // of 4 copies bytes 0–3 and leaves bytes 4–5 at 255.
                    for (int i = 0, j = Tariff.Length < 6 ? Tariff.Length : 6; i < j; i++)
                        buff[i] = Tariff[i];
                    baA.append_ByteArray(buff);
                }
                else
                    baA.append_ByteArray(Tariff);
                return baA + base.toByteArray();
            }
            else
                return toByteArray();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // The session constructor does not call setMTNMTP, so loaded records get their limits
            // here from the config that XPO loaded.
            setMTNMTP();
        }
    }
}
