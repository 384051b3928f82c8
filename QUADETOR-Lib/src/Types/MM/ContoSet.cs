/*
 * Converts a device configuration held in Conf between its packed table form and an editable list
 * of sets of items, and turns those sets into display items that take live values. SetToConf
 * flattens list into Conf: runs of items become message entries, their type/function/multiplier
 * triples are shared in val_cfg, and their names go into a zero-terminated byte string table.
 * ConfToSet reads those same tables back into list. SetToAset expands each non-empty set into Aset
 * items, splitting names that start with "IO_" into single-bit items, and SetData then fills those
 * items from a float array in the same order. ETtype codes decide how many bytes and 2-byte
 * registers each value takes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static QUADETOR.Types.MM.Conf;

namespace QUADETOR.Types.MM
{
    public class ContoSet
    {

        static readonly log4net.ILog log =
               log4net.LogManager.GetLogger(
               System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Type codes used by the conversion tables. Codes without an N are reported as big-endian
        /// by GetConvertion and their N counterparts as little-endian. Array, string and reserved
        /// codes have no text name and count as one byte in GetPBbyETtype.
        /// </summary>
        public enum ETtype
        {
            ET_u8 = 0,              //!< For some reasons ET_u8 = 0
            ET_u16 = 1,             //!< ET_u16 = 1
            ET_u32 = 2,             //!< ET_u32 = 2 
            ET_u64 = 3,             //!< ET_u64 = 3 
            ET_float = 4,         //!< ET_float = 4 
            ET_double = 5,        //!< ET_double = 5
            ET_s8 = 6,              //!< ET_s8 = 6 
            ET_s16 = 7,             //!< ET_s16 = 7 
            ET_s32 = 8,             //!< ET_s32 = 8 
            ET_s64 = 9,             //!< ET_s64 = 9 
            ET_u8Array = 10,      //!< ET_u8Array = 10 
            ET_u16Array = 11,     //!< ET_u16Array = 11
            ET_u32Array = 12,     //!< ET_u32Array = 12
            ET_floatArray = 13,   //!< ET_floatArray = 13
            ET_doubleArray = 14,  //!< ET_doubleArray = 14
            ET_s8Array = 15,      //!< ET_s8Array = 15 
            ET_s16Array = 16,     //!< ET_s16Array = 16 
            ET_s32Array = 17,     //!< ET_s32Array = 17 
            ET_string = 18,       //!< ET_string = 18 
            ET_datetime = 19,     //!< ET_datetime = 19 
            ET_res0 = 20,         //!< ET_res0 = 20 
            ET_res1 = 21,         //!< ET_res1 = 21 
            ET_res2 = 22,         //!< ET_res2 = 22 
            ET_res3 = 23,         //!< ET_res3 = 23 
            ET_res4 = 24,         //!< ET_res4 = 24 
            ET_Nu16 = 25,
            ET_Nu32 = 26,
            ET_Nu64 = 27,
            ET_Nfloat = 28,
            ET_Ndouble = 29,
            ET_Ns16 = 30,
            ET_Ns32 = 31,
            ET_Ns64 = 32,
            ET_Nu16Array = 33,
            ET_Nu32Array = 34,
            ET_NfloatArray = 35,
            ET_NdoubleArray = 36,
            ET_Ns16Array = 37,
            ET_Ns32Array = 38,
            ET_Ndatetime = 39,

        }

        /// <summary>
        /// Shared configuration tables that every conversion method reads or overwrites in place.
        /// </summary>
        public Conf con;

        /// <summary>
        /// Editable sets; ConfToSet indexes it by set number up to con.MTVT_CNT, so it must already
        /// hold that many entries.
        /// </summary>
        public List<Set> list;

        /// <summary>
        /// Null until SetToAset builds it.
        /// </summary>
        public List<Aset> listAct;

        /// <summary>
        /// Any code without a text name, including both datetime codes, gives "N/A".
        /// </summary>
        public string GetConvertion(int t)
        {
            switch (t)
            {
                case (int)ETtype.ET_s8:
                    return "int8";
                case (int)ETtype.ET_u8:
                    return "uint8";
                case (int)ETtype.ET_Ns16:
                    return "int16 (le)";
                case (int)ETtype.ET_Nu16:
                    return "uint16 (le)";
                case (int)ETtype.ET_s16:
                    return "int16 (be)";
                case (int)ETtype.ET_u16:
                    return "uint16 (be)";
                case (int)ETtype.ET_s32:
                    return "int32 (be)";
                case (int)ETtype.ET_u32:
                    return "uint32 (be)";
                case (int)ETtype.ET_Ns32:
                    return "int32 (le)";
                case (int)ETtype.ET_Nu32:
                    return "uint32 (le)";
                case (int)ETtype.ET_float:
                    return "float (be)";
                case (int)ETtype.ET_Nfloat:
                    return "float (le)";
                case (int)ETtype.ET_s64:
                    return "int64 (be)";
                case (int)ETtype.ET_u64:
                    return "uint64 (be)";
                case (int)ETtype.ET_double:
                    return "double (be)";
                case (int)ETtype.ET_Nu64:
                    return "uint64 (le)";
                case (int)ETtype.ET_Ndouble:
                    return "double (le)";
                case (int)ETtype.ET_Ns64:
                    return "int64 (le)";

                case (int)ETtype.ET_datetime:
                case (int)ETtype.ET_Ndatetime:
                    return "N/A";

                default: return "N/A";
            }
        }
        /// <summary>
        /// Unknown names fall back to ET_float. For example, ET_datetime becomes "N/A" and then
        /// maps back to ET_float rather than to itself.
        /// </summary>
        public int GetConvertion(string n)
        {
            switch (n)
            {
                case "int8":
                    return (int)ETtype.ET_s8;
                case "uint8":
                    return (int)ETtype.ET_u8;
                case "int16 (le)":
                    return (int)ETtype.ET_Ns16;
                case "uint16 (le)":
                    return (int)ETtype.ET_Nu16;
                case "int16 (be)":
                    return (int)ETtype.ET_s16;
                case "uint16 (be)":
                    return (int)ETtype.ET_u16;
                case "int32 (be)":
                    return (int)ETtype.ET_s32;
                case "uint32 (be)":
                    return (int)ETtype.ET_u32;
                case "int32 (le)":
                    return (int)ETtype.ET_Ns32;
                case "uint32 (le)":
                    return (int)ETtype.ET_Nu32;
                case "float (be)":
                    return (int)ETtype.ET_float;
                case "float (le)":
                    return (int)ETtype.ET_Nfloat;
                case "int64 (be)":
                    return (int)ETtype.ET_s64;
                case "uint64 (be)":
                    return (int)ETtype.ET_u64;
                case "double (be)":
                    return (int)ETtype.ET_double;
                case "uint64 (le)":
                    return (int)ETtype.ET_Nu64;
                case "double (le)":
                    return (int)ETtype.ET_Ndouble;
                case "int64 (le)":
                    return (int)ETtype.ET_Ns64;

                // Both "DT1" and "DT2" map to the big-endian datetime code.
                case "DT1":
                case "DT2":
                    return (int)ETtype.ET_datetime;
                default:
                    return (int)ETtype.ET_float;
            }
        }

        /// <summary>
        /// Gives the size in bytes of one value of the type code. Any code not listed (arrays,
        /// string, reserved) counts as 1 byte.
        /// </summary>
        public int GetPBbyETtype(int t)
        {
            switch (t)
            {
                case (int)ContoSet.ETtype.ET_u8:
                case (int)ContoSet.ETtype.ET_s8:
                    return 1;

                case (int)ContoSet.ETtype.ET_u16:
                case (int)ContoSet.ETtype.ET_s16:
                case (int)ContoSet.ETtype.ET_Ns16:
                case (int)ContoSet.ETtype.ET_Nu16:
                    return 2;

                case (int)ContoSet.ETtype.ET_Ns32:
                case (int)ContoSet.ETtype.ET_Nu32:
                case (int)ContoSet.ETtype.ET_u32:
                case (int)ContoSet.ETtype.ET_s32:
                case (int)ContoSet.ETtype.ET_float:
                case (int)ContoSet.ETtype.ET_Nfloat:
                    return 4;

                case (int)ContoSet.ETtype.ET_u64:
                case (int)ContoSet.ETtype.ET_Nu64:
                case (int)ContoSet.ETtype.ET_s64:
                case (int)ContoSet.ETtype.ET_Ns64:
                case (int)ContoSet.ETtype.ET_double:
                case (int)ContoSet.ETtype.ET_Ndouble:
                case (int)ContoSet.ETtype.ET_datetime:
                case (int)ContoSet.ETtype.ET_Ndatetime:
                    return 8;
                default: return 1;
            }
        }
        /// <summary>
        /// Converts the byte size into 2-byte registers: 1 or 2 bytes give 1 register, 4 give 2,
        /// and 8 give 4. For example, ET_double takes 8 bytes, so it takes 4 registers.
        /// </summary>
        public int GetPRbyETtype(int t)
        {
            int p = GetPBbyETtype(t);
            int r = 1;
            if (p == 4) r = 2;
            if (p == 8) r = 4;
            return r;
        }

        /// <summary>
        /// vrati ID konfigurace zpravy, pokud ji nenajde, prida ji do listu
        /// </summary>
        /// <param name="v">polozka, jejiz Fnc, Convert a Mul se hledaji</param>
        /// <param name="cnt">pocet pouzitych polozek con.val_cfg, pri pridani se zvetsi</param>
        public int Get_cfg(Item v, ref int cnt)
        {
            //opravi neinicializovany Mul
            if (v.Mul == 0) v.Mul = 1;


            // Only the first cnt entries are live. A configuration is reused when function,
            // conversion type and multiplier all match exactly.
            for (int i = 0; i < cnt; i++)
            {
                if (con.val_cfg[i].fnc == v.Fnc &&
                    con.val_cfg[i].typ == v.Convert &&
                    con.val_cfg[i].k == v.Mul)
                    return i;
            }
            // When the table is full, the lookup falls back to index 0 without adding anything.
            if (cnt >= con.MsgType_CNT)
            { //kontrola poctu polozek v konfiguraci
                return 0;
            }

            con.val_cfg[cnt].c = 0;
            con.val_cfg[cnt].fnc = v.Fnc;
            con.val_cfg[cnt].k = v.Mul;
            con.val_cfg[cnt].icc = 0;
            con.val_cfg[cnt].piccn = 0;
            con.val_cfg[cnt].typ = v.Convert;
            cnt++;

            return cnt - 1;
        }

        /// <summary>
        /// Returns the offset of s in con.StringTable and advances cnt past any bytes it writes.
        /// Offset 0 means no string, so callers start cnt at 1. Each char is cast to byte, so only
        /// its low 8 bits are kept.
        /// </summary>
        public int AddString(string s, ref int cnt)
        {
            if (string.IsNullOrEmpty(s))
                return 0;
            if (s.Length > 32)
                return 0;
            // The string needs s.Length plus one terminator byte. Because the check uses >=, at
            // least one byte must stay free after it.
            if (cnt + s.Length + 1 >= con.String_CNT)
                return 0;//prekroceni tabulky stringu
            // The offset the new string will get if no existing copy can be reused.
            int start = cnt;

            //pokusime se mozna stejny string najit a tim usetrit pamet

            for (int i = 1; i < cnt - s.Length; i++)
            {
                // Reuses any stored byte run equal to s that is followed by a terminator,
                // including the tail of a longer string. For example, with "Temp\0" at offset 1
                // and cnt 6, adding "mp" finds 'm' at offset 3 with a 0 at offset 5, so it returns
                // 3 and writes nothing.
                if (con.StringTable[i] == (byte)s[0])
                {
                    bool found = true;
                    //pripadne najdeme
                    for (int j = 0; j < s.Length; j++)
                    {
                        if (con.StringTable[i + j] != (byte)s[j])
                        {
                            found = false;//a tohle neni ono
                            break;
                        }
                    }
                    if (found)
                    {
                        // A match that is not followed by 0 is only a prefix of a longer string
                        // and cannot be reused.
                        if (con.StringTable[i + s.Length] == 0)
                        {//I za stringem je konec
                            return i;
                        }
                    }
                }
            }

            //a jedeeem
            for (int i = 0; i < s.Length; i++)
            {
                // Appends the bytes at the current end of the table, then adds the terminator.
                con.StringTable[cnt] = (byte)s[i]; cnt++;
            }
            con.StringTable[cnt] = 0;
            cnt++;

            return start;
        }
        /// <summary>
        /// Reads back a string written by AddString(string, ref int) from its offset.
        /// </summary>
        public string AddString(int p)
        {
            // Offsets past the table, and offset 0 (no string), both read as "".
            if (p >= con.String_CNT)
                return "";    //prekroceni tabulky stringu
            if (p == 0)
                return "";    //p=0 je zpusob jak v tabulkach rici ze to neni nebo je""
            int l = 0;
            string s = "";
            // Reading stops at the terminator, at the table end, or after 32 chars, which matches
            // the 32-char limit on writing.
            for (; (p < con.String_CNT) && (l < 32) && (con.StringTable[p] != 0); p++, l++)
            {
                s += ((char)con.StringTable[p]).ToString();
            }
            return s;
        }
        /// <summary>
        /// inicializace modelu
        /// </summary>
        public ContoSet(Conf con)
        {
            // The Conf instance is shared, not copied, so both directions of conversion work on
            // the caller's tables.
            this.con = con;//o konfiguraci nevim, vytvori si ji nekdo jinej
            list = new List<Set>();//prazdny list
        }

        /// <summary>
        /// prevrat se na set
        /// </summary>
        public void ConfToSet()
        {
            // Any exception is logged and ends the conversion, which can leave list only partly
            // rebuilt.
            try
            {
                // v is the running index of values across all messages. s is the set that
                // currently receives items.
                int v = 0, s = 0;
                // Resets every set before refilling it, restoring its Id and its name from the
                // string table.
                for (int m = 0; m < con.MTVT_CNT; m++)
                { //clean list
                    list[m].list.Clear();
                    list[m].Id = con.ModbusToValueTableType[m];
                    list[m].Name = AddString(con.ModbusToValueName[m]);
                    list[m].Num = m;
                }
                // Each message expands into valCnt items. Their register addresses step by the
                // register width of the message's type.
                for (int m = 0; m < con.MessageCnt; m++)
                {
                    MSG msg = con.msg[m];
                    ValueCFG mc = con.val_cfg[msg.Typ];
                    int radr = msg.Radr;
                    // For example, a message with Radr 100, Cnt 4 and a float type gives ETfnc 2
                    // and valCnt 2, so it makes items at registers 100 and 102.
                    int ETfnc = GetPRbyETtype(mc.typ);//pocet 2B slov bez ohledu na prevod na double
                    int valCnt = msg.Cnt / ETfnc;  //pocet datovych bodu ve zprave

                    // ModbusToValueTable holds the index of each set's first value. When v reaches
                    // that index, later values go to that set; if no entry matches, s keeps the
                    // previous set.
                    for (int n = 0; n < con.MTVT_CNT; n++)
                    {
                        if (con.ModbusToValueTable[n] == v)
                        {
                            s = n;
                            break;
                        }
                    }
                    // Conversion stops when the chosen set's first-value index is outside the
                    // value table.
                    if (con.ModbusToValueTable[s] >= con.Value_CNT)
                    {
                        return;
                    }

                    // Every value in the message shares its destination address and value
                    // configuration. Only the register, name and unit differ between items.
                    for (int i = 0; i < valCnt; i++)
                    {
                        Item item = new Item();

                        item.Adr = msg.Dadr; //Put Received Message to rigth destination
                        item.Convert = mc.typ;
                        item.Fnc = mc.fnc;
                        item.Mul = mc.k;
                        item.Name = AddString(con.val_tab[v].pQ);
                        item.Reg = radr + i * ETfnc;
                        item.Unit = AddString(con.val_tab[v].pU);
                        list[s].list.Add(item);
                        list[s].Adr = msg.Dadr; //store msg address inside set
                        v++;
                    }

                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        /// <summary>
        /// prevrat do konfigurace
        /// </summary>
        public void SetToConf()
        {
            try
            {
                // Clears all tables before rebuilding. A set without items keeps 65535 in
                // ModbusToValueTable.
                for (int i = 0; i < con.MTVT_CNT; i++)
                {
                    con.ModbusToValueTableType[i] = 0;
                    con.ModbusToValueTable[i] = 65535;
                    con.ModbusToValueName[i] = 0;
                }
                con.MessageCnt = 0;// pocet zprav
                con.ValuesCnt = 0;      // pocet hodnot
                for (int i = 0; i < con.Value_CNT; i++)
                {
                    con.msg[i].Cnt = 0;
                    con.msg[i].Dadr = 0;
                    con.msg[i].Radr = 0;
                    con.msg[i].Typ = 0;
                    con.val_tab[i].pQ = 0;
                    con.val_tab[i].pU = 0;
                }

                for (int i = 0; i < con.MsgType_CNT; i++)
                {
                    con.val_cfg[i].c = 0;
                    con.val_cfg[i].fnc = 4;
                    con.val_cfg[i].k = 1f;
                    con.val_cfg[i].icc = 0;
                    con.val_cfg[i].piccn = 0;
                    con.val_cfg[i].typ = 0;
                }

                // Offset 0 is reserved for no string, so the first stored name starts at 1.
                int cnt = 1; //nula je nil

                for (int i = 0; i < con.String_CNT; i++)
                    con.StringTable[i] = 0;

                // The counter holds the index of the current message during packing and starts at
                // -1, so the first new message is msg[0].
                con.MessageCnt = -1;
                MSG m = con.msg[0];
                int val_cfg_cnt = 0;
                // list.Count must not exceed con.MTVT_CNT, because each set is written at its own
                // list position.
                for (int i = 0; i < list.Count; i++)
                {
                    Set set = list[i];
                    con.ModbusToValueTableType[i] = set.Id;
                    con.ModbusToValueName[i] = AddString(set.Name, ref cnt);
                    if (set.list.Count > 0)
                    {
                        // Records the index of the set's first value, which ConfToSet uses to find
                        // where the set starts.
                        con.ModbusToValueTable[i] = con.ValuesCnt;
                        for (int j = 0; j < set.list.Count; j++)
                        {
                            Item item = set.list[j];
                            //testuj zda navazuje na predchozi zpravu, jinak zaloz novou
                            if (j == 0 ||
                                item.Reg != (m.Radr + m.Cnt) ||
                                item.Reg == 0 ||
                                m.Dadr != set.Adr ||
                                m.Typ != Get_cfg(item, ref val_cfg_cnt))
                            {
                                // A new message starts at a set's first item, at a register gap,
                                // at register 0, at a different address, or at a different value
                                // configuration. The || short-circuits, so Get_cfg, which can add
                                // a configuration, runs in the condition only when all earlier
                                // tests pass.
                                con.MessageCnt++;
                                m = con.msg[con.MessageCnt];
                                m.Cnt = GetPRbyETtype(item.Convert);
                                m.Dadr = set.Adr;
                                m.Radr = item.Reg;
                                m.Typ = Get_cfg(item, ref val_cfg_cnt);
                            }
                            else
                            {
                                // A contiguous item extends the current message. For example, a
                                // float at register 100 followed by a float at 102 gives one
                                // message with Cnt 4.
                                m.Cnt += GetPRbyETtype(item.Convert);
                            }
                            con.val_tab[con.ValuesCnt].pQ = AddString(item.Name, ref cnt);
                            con.val_tab[con.ValuesCnt].pU = AddString(item.Unit, ref cnt);

                            con.ValuesCnt++;
                        }

                    }
                }
                // Turns the last message index into a count. If no set has items, the count ends
                // at 0.
                con.MessageCnt++; //z indexu posledni zpravy na pocet zprav
                con.used_str_cnt = cnt;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        /// <summary>
        /// Naplni aset
        /// </summary>
        public void SetToAset()
        {
            // Rebuilt from scratch on each call. Only sets that have items appear.
            listAct = new List<Aset>();
            // Each Set item becomes either one value item or several bit items, in item order.
            // SetData relies on that order.
            foreach (Set s in list.FindAll(x => x.list.Count > 0))
            {
                Aset a = new Aset();
                a.set = s;
                foreach (Item item in s.list)
                {
                    var bio = GetIO(item.Name, item);
                    if (bio != null)
                    {
                        a.data.AddRange(bio);
                    }
                    else
                    {
                        var ai = new Aset.Item();
                        ai.setItem = item;
                        ai.name = item.Name;
                        ai.unit = item.Unit;
                        ai.type = Aset.Etype.floatValue;
                        // The unit "ts" marks a timestamp. The unit itself is cleared so it is not
                        // shown.
                        if (ai.unit == "ts")
                        {
                            ai.unit = "";
                            ai.type = Aset.Etype.timeValue;
                        }
                        a.data.Add(ai);
                    }
                }
                listAct.Add(a);
            }
        }

        /// <summary>
        /// Returns null for names that are not "IO_" bit lists, and the caller then treats the item
        /// as a single value.
        /// </summary>
        List<Aset.Item> GetIO(string s, Item it2)
        {
            try
            {
                if (string.IsNullOrEmpty(s))
                    return null;

                if (!s.StartsWith("IO_")) return null;

                // The group is everything up to and including the last underscore, so the bit
                // names themselves cannot contain '_'. For example, "IO_PUMP_A|B|3C" gives group
                // "IO_PUMP_" and the segments "A", "B" and "3C".
                string group = s.Substring(0, s.LastIndexOf('_') + 1);
                s = s.Remove(0, group.Length);
                string[] ss = s.Split(new char[] { '|' });

                ushort start = 0;
                List<Aset.Item> ll = new List<Aset.Item>();
                foreach (var line in ss)
                {
                    string sss = line;
                    if (string.IsNullOrEmpty(sss)) continue;
                    // A leading digit from 1 to 9 sets the bit number and is removed from the
                    // name. Other segments take the next bit. In the example, A gets bit 0, B bit
                    // 1, and "3C" becomes "C" at bit 3. Empty segments are skipped and use no bit.
                    if (sss[0] >= '1' && sss[0] <= '9')
                    {
                        start = (ushort)(sss[0] - '0');
                        sss = sss.Remove(0, 1);
                    }
                    var m = new Aset.Item()
                    {
                        setItem = it2,
                        name = sss,
                        unit = "",
                        group = group,
                        type = Aset.Etype.binaryValue,
                        bit = start
                    };
                    ll.Add(m);
                    start++;
                }

                // The last bit item is flagged so that SetData moves to the next float after it.
                // If every segment was empty, null is returned.
                if (ll.Count > 0)
                {
                    ll[ll.Count - 1].lastbit = true;
                    return ll;
                }
            }
            catch (Exception ex)
            {
                Lib.Zapamatuj.LogException(ex);
            }
            return null;

        }


        /// <summary>
        /// Nastavi data ukazujici na array hodnot 
        /// </summary>
        public void SetData(Aset a, float[] data)
        {
            // If data is shorter than the items need, the index exception is logged and the items
            // already reached keep their new values.
            try
            {

                // i moves through data once for each value or timestamp item, and once for each
                // whole group of bit items.
                int i = 0;
                foreach (var item in a.data)
                {
                    if (item.type == Aset.Etype.binaryValue)
                    {

                        // The float is rounded to the nearest whole number before the bit is
                        // taken. For example, 5.0 gives 5, so bits 0 and 2 are true and bit 1 is
                        // false.
                        item.val = (((uint)(data[i] + 0.5f) >> item.bit) & 0x1) != 0;
                        if (item.lastbit)
                            i++;
                    }
                    else if (item.type == Aset.Etype.timeValue)
                    {
                        // A zero float becomes DateTime.MinValue. Any other value is passed
                        // through QUADETORConvert.FloatToUIntBinary, multiplied by 1000 and then
                        // passed to QUADETORTime.milisecondsToTime.
                        if (data[i] == 0f)
                            item.val = DateTime.MinValue;
                        else
                            item.val = Types.QUADETORTime.milisecondsToTime(QUADETORConvert.FloatToUIntBinary(data[i]) * 1000ul);
                        i++;
                    }
                    else
                    {
                        item.val = data[i];
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                Lib.Zapamatuj.LogException(ex);
            }
        }
    }
}
