/*
 * Holds the MM configuration types: register descriptors grouped into blocks, and Conf, which
 * mirrors one numbered configuration block of a UniversalConfigs as typed arrays. Conf's
 * constructor reads four size counts and allocates every array. FromUni then fills those arrays
 * from named flat values, and ToUni writes them back under the same names, packing fields into
 * byte and ushort arrays. The string table moves in 500-byte chunks and is read back by GetString
 * as zero-terminated names of up to 32 characters. Both transfer methods log and swallow any
 * exception, so a failure leaves the object or the configuration partly updated.
 */
using System;
using System.Collections.Generic;

namespace QUADETOR.Types.MM
{
    /// <summary>
    /// Describes one register entry; the dynamic field n can hold a value whose type is resolved at
    /// run time.
    /// </summary>
    public class Item
    {
        public int Adr, Reg;
        public string Name;
        public string Unit;
        public int Convert, Fnc;
        public float Mul;
        public dynamic n;
        public Item()
        {
        }
    }

    /// <summary>
    /// Структура MM
    /// </summary>
    public class Set
    {
        /// <summary>
        /// Адрес блока
        /// </summary>
        public int Adr;
        /// <summary>
        /// Id блока
        /// </summary>
        public int Id;
        /// <summary>
        /// Количество в блоке
        /// </summary>
        public int Num;
        public string Name;
        public dynamic n;

        /// <summary>
        /// Register entries belonging to this block.
        /// </summary>
        public List<Item> list = new List<Item>();

        public Set() { }
    }

    /// <summary>
    /// Массив конфигурации
    /// </summary>
    public class Conf
    {
        /// <summary>
        /// Shared log4net logger that receives the exceptions FromUni and ToUni swallow.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Conf));

        /// <summary>
        /// MSG config
        /// </summary>
        public class MSG
        {
            /// <summary>
            /// Адрес выдачи для текущего MSG (адрес последнего MODBUS регистра в массиве значений)
            /// </summary>
            public int Dadr;
            /// <summary>
            ///  количество значений передаваемых в этом сообщении
            /// </summary>
            public int Cnt;
            /// <summary>
            /// 1: узел1->узел2,2: узел2->узел1
            /// </summary>
            public int Typ;
            /// <summary>
            /// адрес первого регистра выдачи=Dadr-Cnt-1
            /// </summary>
            public int Radr;
        }
        /// <summary>
        /// Value config
        /// </summary>
        public class ValueCFG
        {
            public int c;
            public int typ;
            public int icc;
            public int fnc;
            public int piccn;
            public float k;
        }
        public class ValueTable
        {
            /// <summary>
            /// Modbus регистр 16 бит
            /// </summary>
            public int pU;
            /// <summary>
            /// Для float четверть Modbus регистра (16 бит) 
            /// </summary>
            public int pQ;
        }

        public class Udp
        {
            /// <summary>
            /// Конфигурация UDP (бит0, 1-вкл/0-выкл)
            /// </summary>
            public int Cfg;
            /// <summary>
            /// Порт UDP
            /// </summary>
            public int Port;
            /// <summary>
            /// IP адрес UDP (если 0  то broadcast)
            /// </summary>
            public uint IP;
            /// <summary>
            /// Интервал между блоками UDP пакетов в статусе 200мс
            /// </summary>
            public int Interval;
            /// <summary>
            /// Идентификатор для клиентов UDP (должен быть равен ModbusTCP идентификатору)
            /// </summary>
            public int MM_ID;
        }

        /// <summary>
        /// Таблица преобразования
        /// </summary>
        public ValueTable[] val_tab;
        /// <summary>
        /// Конфигурация сообщений
        /// </summary>
        public ValueCFG[] val_cfg;
        /// <summary>
        /// Описание сообщений
        /// </summary>
        public MSG[] msg;
        /// <summary>
        /// Таблица преобразований для быстрого поиска
        /// </summary>
        public int[] ModbusToValueTableType;
        /// <summary>
        /// номер значения по регистру
        /// </summary>
        public int[] ModbusToValueTable;
        /// <summary>
        ///  номер имени в массиве стрингов
        /// </summary>
        public int[] ModbusToValueName;
        /// <summary>
        /// Конфигурация UDP отправки
        /// </summary>
        public Udp UDP;
        /// <summary>
        /// Таблица имен значений
        /// </summary>
        public byte[] StringTable;

        /// <summary>
        /// количество значений выдачи
        /// </summary>
        public int ValuesCnt;
        /// <summary>
        /// количество сообщений в массиве cfg
        /// </summary>
        public int MessageCnt;

        /// <summary>
        /// Index of the configuration block in UniversalConfigs that every read and write of this
        /// object addresses.
        /// </summary>
        public int ic;
        public int used_str_cnt;

        /// <summary>
        /// Array sizes read once by the constructor. FromUni reads that many elements from each
        /// stored array, so the stored arrays must be at least this long, and ToUni builds its
        /// arrays at these sizes.
        /// </summary>
        public int Value_CNT, String_CNT, MsgType_CNT, MTVT_CNT;

        /// <summary>
        /// Reads the sizes from block ic, defaulting to 0 so that a missing count yields empty
        /// arrays, and creates every element. This lets FromUni assign fields without null checks
        /// and lets ToUni run on a fresh object. msg and val_tab are both sized by Value_CNT,
        /// val_cfg by MsgType_CNT.
        /// </summary>
        public Conf(QUADETOR.Structures.UniversalConfigs uni, int ic)
        {
            this.ic = ic;
            Value_CNT = uni.GetValue<int>(ic, "Value_CNT", 0);
            String_CNT = uni.GetValue<int>(ic, "String_CNT", 0);
            MsgType_CNT = uni.GetValue<int>(ic, "MsgType_CNT", 0);
            MTVT_CNT = uni.GetValue<int>(ic, "MTVT_CNT", 0);
            val_cfg = new ValueCFG[MsgType_CNT];
            val_tab = new ValueTable[Value_CNT];
            msg = new MSG[Value_CNT];

            ModbusToValueTableType = new int[MTVT_CNT];
            ModbusToValueTable = new int[MTVT_CNT];
            ModbusToValueName = new int[MTVT_CNT];
            UDP = new Udp();
            StringTable = new byte[String_CNT];

            for (int i = 0; i < MsgType_CNT; i++)
                val_cfg[i] = new ValueCFG();
            for (int i = 0; i < Value_CNT; i++)
            {
                msg[i] = new MSG();
                val_tab[i] = new ValueTable();
            }
        }

        /// <summary>
        /// Загрузка из массива из конфигурации
        /// </summary>
        /// <param name="uni"></param>
        public void FromUni(QUADETOR.Structures.UniversalConfigs uni)
        {
            // Loads the counts and arrays from block ic into the objects allocated by the
            // constructor. Any exception, such as a stored array shorter than its count, is logged
            // and ends loading at that point, keeping whatever was already copied.
            try
            {
                ValuesCnt = uni.GetValue<int>(ic, "ValuesCnt", 0);
                MessageCnt = uni.GetValue<int>(ic, "MessageCnt", 0);

                var msg_typ = uni.GetValue<byte[]>(ic, "msg_typ");
                var msg_cnt = uni.GetValue<byte[]>(ic, "msg_cnt");
                var msg_dadr = uni.GetValue<byte[]>(ic, "msg_dadr");
                var msg_radr = uni.GetValueArray<ushort[]>(ic, "msg_radr");
                // Without a stored msg_typ the method returns after setting only ValuesCnt and
                // MessageCnt.
                if (msg_typ == null) return;
                // Message data is looped over Value_CNT, the same count that sized msg.
                for (int tri = 0; tri < Value_CNT; tri++)
                {
                    msg[tri].Typ = msg_typ[tri];
                    msg[tri].Cnt = msg_cnt[tri];
                    msg[tri].Dadr = msg_dadr[tri];
                    msg[tri].Radr = msg_radr[tri];
                }
                var cfg_c = uni.GetValue<byte[]>(ic, "cfg_c");
                var cfg_typ = uni.GetValue<byte[]>(ic, "cfg_typ");
                var cfg_fnc = uni.GetValue<byte[]>(ic, "cfg_fnc");
                var cfg_k = uni.GetValue<float[]>(ic, "cfg_k");
                for (int mtyi = 0; mtyi < MsgType_CNT; mtyi++)
                {
                    val_cfg[mtyi].c = cfg_c[mtyi];
                    val_cfg[mtyi].typ = cfg_typ[mtyi];
                    val_cfg[mtyi].fnc = cfg_fnc[mtyi];
                    val_cfg[mtyi].k = cfg_k[mtyi];
                }

                var val_typ = uni.GetValue<byte[]>(ic, "val_typ");
                var val_pV = uni.GetValue<int[]>(ic, "val_pV");
                var val_pU = uni.GetValueArray<ushort[]>(ic, "val_pU");
                var val_pQ = uni.GetValueArray<ushort[]>(ic, "val_pQ");
                for (int vtabi = 0; vtabi < Value_CNT; vtabi++)
                {
                    val_tab[vtabi].pU = val_pU[vtabi];
                    val_tab[vtabi].pQ = val_pQ[vtabi];
                }
                // The string table is stored as 500-byte chunks named ST0, ST1 and so on. count
                // uses integer division, so with String_CNT 1200 only two chunks load, and bytes
                // 1000 to 1199 stay as they were.
                byte[] ST;
                int count = (String_CNT / 500);
                ST = new byte[500];
                for (int x = 0; x < count; x++)
                {
                    ST = uni.GetValue<byte[]>(ic, "ST" + x.ToString(), 0);
                    for (int i = 0; i < 500; i++)
                        StringTable[i + (x * 500)] = ST[i];
                }
                // The three lookup tables are replaced by whatever GetValue returns, not copied
                // into the arrays allocated by the constructor, so their lengths need not match
                // MTVT_CNT.
                ModbusToValueTableType = uni.GetValue<int[]>(ic, "MTVTT");
                ModbusToValueTable = uni.GetValue<int[]>(ic, "MTVT");
                ModbusToValueName = uni.GetValue<int[]>(ic, "MTVN");
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        /// <summary>
        /// Передача в массив конфигурации
        /// </summary>
        /// <param name="uni"></param>
        public void ToUni(QUADETOR.Structures.UniversalConfigs uni)
        {
            // Writes the counts and arrays into block ic under the same names FromUni reads; an
            // exception is logged and leaves everything written before it in place.
            try
            {
                uni.SetValue<int>(ic, "ValuesCnt", ValuesCnt);
                uni.SetValue<int>(ic, "MessageCnt", MessageCnt);
                byte[] msg_typ = new byte[Value_CNT];
                byte[] msg_cnt = new byte[Value_CNT];
                byte[] msg_dadr = new byte[Value_CNT];
                ushort[] msg_radr = new ushort[Value_CNT];
                for (int iy = 0; iy < Value_CNT; iy++)
                {
                    // Fields are narrowed by casts: Typ, Cnt and Dadr keep only their low byte and
                    // Radr its low 16 bits, so in the default unchecked context a Dadr of 300 is
                    // stored as 44.
                    msg_typ[iy] = (byte)msg[iy].Typ;
                    msg_cnt[iy] = (byte)msg[iy].Cnt;
                    msg_dadr[iy] = (byte)msg[iy].Dadr;
                    msg_radr[iy] = (ushort)msg[iy].Radr;
                }
                uni.SetValue<byte[]>(ic, "msg_typ", msg_typ);
                uni.SetValue<byte[]>(ic, "msg_cnt", msg_cnt);
                uni.SetValue<byte[]>(ic, "msg_dadr", msg_dadr);
                uni.SetValueArray<ushort[]>(ic, "msg_radr", msg_radr);

                byte[] cfg_c = new byte[MsgType_CNT];
                byte[] cfg_typ = new byte[MsgType_CNT];
                byte[] cfg_fnc = new byte[MsgType_CNT];
                float[] cfg_k = new float[MsgType_CNT];
                for (int qu = 0; qu < MsgType_CNT; qu++)
                {
                    cfg_c[qu] = (byte)val_cfg[qu].c;
                    cfg_typ[qu] = (byte)val_cfg[qu].typ;
                    cfg_fnc[qu] = (byte)val_cfg[qu].fnc;
                    cfg_k[qu] = val_cfg[qu].k;
                }
                uni.SetValue<byte[]>(ic, "cfg_c", cfg_c);
                uni.SetValue<byte[]>(ic, "cfg_typ", cfg_typ);
                uni.SetValue<byte[]>(ic, "cfg_fnc", cfg_fnc);
                uni.SetValue<float[]>(ic, "cfg_k", cfg_k);

                // val_typ and val_pV are written with their default zero elements, since nothing
                // fills them here.
                byte[] val_typ = new byte[Value_CNT];
                ushort[] val_pV = new ushort[Value_CNT];

                ushort[] val_pU = new ushort[Value_CNT];
                ushort[] val_pQ = new ushort[Value_CNT];
                // pU and pQ are narrowed to their low 16 bits the same way.
                for (int u = 0; u < Value_CNT; u++)
                {
                    val_pU[u] = (ushort)val_tab[u].pU;
                    val_pQ[u] = (ushort)val_tab[u].pQ;
                }
                uni.SetValue<byte[]>(ic, "val_typ", val_typ);
                uni.SetValue<ushort[]>(ic, "val_pV", val_pV);
                uni.SetValueArray<ushort[]>(ic, "val_pU", val_pU);
                uni.SetValueArray<ushort[]>(ic, "val_pQ", val_pQ);
                {
                    // Writes the same 500-byte chunks FromUni reads; when String_CNT is not a
                    // multiple of 500, the bytes past the last full chunk are not written.
                    var count = (String_CNT / 500);
                    for (int kl = 0; kl < count; kl++)
                    {
                        byte[] ST = new byte[500];
                        for (int x = 0; x < 500; x++)
                            ST[x] = StringTable[x + (kl * 500)];
                        uni.SetValue<byte[]>(ic, "ST" + kl.ToString(), ST);
                    }
                    // Lookup tables are stored as they are, at whatever length they currently
                    // have.
                    uni.SetValue<int[]>(ic, "MTVTT", ModbusToValueTableType);
                    uni.SetValue<int[]>(ic, "MTVT", ModbusToValueTable);
                    uni.SetValue<int[]>(ic, "MTVN", ModbusToValueName);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        /// <summary>
        /// Получить имя из массива имен
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public string GetString(int p)
        {
            // p is a byte offset into StringTable; an offset at or past String_CNT gives an empty
            // string, and so does 0, which therefore never names a string.
            if (p >= String_CNT) return "";
            if (p == 0) return "";
            int cnt = 0;var s = "";
            // Copies bytes until it reaches a zero byte, the end of the table or 32 characters,
            // whichever comes first; each byte becomes the char with the same code, e.g. bytes 85,
            // 97, 0 give "Ua".
            for (; p < String_CNT; p++, cnt++)
            {
                if (cnt >= 32) break;
                if (StringTable[p] == 0) break;
                s += ((char)(StringTable[p])).ToString();
            }
            return s;
        }
    }
}
