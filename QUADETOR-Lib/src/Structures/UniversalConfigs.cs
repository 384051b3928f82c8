/*
 * Keeps a device's self-describing settings as groups (InfoConfig) with typed items (InfoData),
 * plus an archive description of groups (InfoArchiveC) and record fields (InfoArchiveD). GetData
 * fetches them through the DeviceManager in chunked phases: first the group list, then the item
 * descriptors, then the values. Each Proces parser appends to the shared lists and moves the
 * lastStart/lastCount cursor that the next request starts from. Callers edit values with GetValue
 * and SetValue; SetData packs them with ProcesSetData and then asks the device to apply the
 * changed groups. ArchiveProcessor and InfoDownload turn the archive description into record
 * layouts and lists of record addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using QUADETOR.Lib;
using QUADETOR.Types;
using QUADETOR.Lib.DT;
using QUADETOR.Structures.SMP;

namespace QUADETOR.Structures
{
    public class UniversalConfigs
	{
        /// <summary>
        /// Shared logger. Only the catch blocks of SetData, SetDataPartial and GetData write to it;
        /// the other methods swallow their exceptions silently.
        /// </summary>
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(UniversalConfigs));
        /// <summary>
        /// The three UpdateConfig overloads set this to 0 at the start of each call, and no method
        /// of this class assigns any other value, so it stays 0 after every update.
        /// </summary>
        public int LastError;
        /// <summary>
        /// Transport for every request. It supplies the packet size through deviceUrl.PackedSize,
        /// the login PIN and device number added to each message, and the GetData and SetData calls
        /// themselves. Only the constructors assign it.
        /// </summary>
        private DeviceManager devM;
        /// <summary>
        /// Cursor shared by the chunked transfers. Each Proces parser stores the start and count
        /// from the reply header here, and the request loops then ask for lastStart + lastCount.
        /// ProcesSetData and the Set loops use the same fields for outgoing chunks, so two
        /// transfers on one instance would move each other's cursor.
        /// </summary>
        private int lastStart;
        private int lastCount;
        /// <summary>
        /// Total count from the last chunk header that was parsed. ProcesSetData overwrites it with
        /// 0.
        /// </summary>
        private int lastIndex;
        /// <summary>
        /// Set by the CnfChng phase of GetData when the device's one-byte change counter differs
        /// from cnfValue. That phase clears it before asking, so a failed request leaves it false.
        /// </summary>
        public bool cnfChanged;
        /// <summary>
        /// Byte totals of the replies received in each phase, for every data type except Archive.
        /// GetData zeroes the relevant counter before it starts that phase.
        /// </summary>
        public UniversalConfigs.CommInfo commInfoCfg = new CommInfo();
        /// <summary>
        /// The same counters, used only for transfers made with EDataType.Archive.
        /// </summary>
        public UniversalConfigs.CommInfo commInfoArch = new CommInfo();
        /// <summary>
        /// Group list in device order. ProcesInfoConfig and ProcesInfoConfig2 rebuild it. Each
        /// group's lDataInfo holds references into lInfoData, so the item side must be cleared with
        /// it (ClearlInfoD does that) or groups keep stale items.
        /// </summary>
        public List<UniversalConfigs.InfoConfig> lInfoConfig = new List<UniversalConfigs.InfoConfig>();
        /// <summary>
        /// Archive groups and sub-groups. Top-level groups have idxs and idxss of 0, and the
        /// GetACByArchiveName overloads and GetArchBeIC search only those.
        /// </summary>
        public List<UniversalConfigs.InfoArchiveC> lInfoArchiveC = new List<UniversalConfigs.InfoArchiveC>();
        /// <summary>
        /// Flat item list in device order. ProcesData and ProcesSetData index it directly by the
        /// chunk start, so its order must match the numbering the device uses for values.
        /// </summary>
        public List<UniversalConfigs.InfoData> lInfoData = new List<UniversalConfigs.InfoData>();
        /// <summary>
        /// Snapshot taken by SaveDataToDataZ after each full value read. It holds copied
        /// descriptors whose val references are shared with the live items.
        /// </summary>
        public List<UniversalConfigs.InfoData> lInfoDataZ = new List<UniversalConfigs.InfoData>();
        /// <summary>
        /// Last value of the Cnfgchange item in the Message group seen by the Data phase. It is -1
        /// before any value read, and also when that group or item is missing.
        /// </summary>
        public int cnfValue = -1;
        /// <summary>
        /// Archive field descriptors in device order, filled by ProcesInfoDataArchive. Each one is
        /// also linked from the lInfoArchiveD list of its top-level group and of any matching
        /// sub-group.
        /// </summary>
        public List<UniversalConfigs.InfoArchiveD> lInfoArchiveD = new List<UniversalConfigs.InfoArchiveD>();

        /// <summary>
        /// Static switch between two array conversion paths in GetValue, GetValueArchive and
        /// SetValue. While it is false, int[] values are narrowed or widened inline. When it is
        /// true, the Zapamatuj.ConvertArray calls are used instead.
        /// </summary>
        private static bool LanvolinVariatna = false;
        /// <summary>
        /// A configuration group. idx is the key that items refer to through InfoData.ic and the
        /// byte that ApplyChanges sends. Changed is set by SetValue and cleared when values are
        /// reloaded from the device or from an image.
        /// </summary>
        public class InfoConfig
        {
            public int idx;
            public int idxs;
            public string name;
            public bool Changed;
            public List<UniversalConfigs.InfoData> lDataInfo = new List<UniversalConfigs.InfoData>();
            /// <summary>
            /// idxs is stored and written back by ProcesInfoConfig3, but no lookup in this class
            /// uses it; groups are found by idx or by name.
            /// </summary>
            public InfoConfig(int idx, int idxs, string name)
            {
                this.idx = idx;
                this.idxs = idxs;
                this.name = name;
            }
            /// <summary>
            /// Copies only idx, idxs and name. lDataInfo starts empty and Changed false, which is
            /// why CopyFrom attaches the copied items to the new groups itself.
            /// </summary>
            public InfoConfig(InfoConfig c)
            {
                this.idx = c.idx;
                this.idxs = c.idxs;
                this.name = c.name;
            }
            public InfoConfig()
            {
            }
            public override string ToString()
            {
                return string.Format("{0}: {1}", this.idx, this.name);
            }
        }
        /// <summary>
        /// An archive group or sub-group. In ArchiveProcessor.Initialize, k and unit become the
        /// multiplier and unit of each record property and name becomes its Group. A top-level
        /// group's name is also what the archive type mapping looks for.
        /// </summary>
        public class InfoArchiveC
        {
            public int idx;
            public int idxs;
            public int idxss;
            public int typ;
            public float k;
            public string unit;
            public string name;
            /// <summary>
            /// Set only for entries with a non-zero idxss: it points to an earlier entry with the
            /// same idx and idxs and with idxss 0. It stays null when no such entry was read before
            /// this one.
            /// </summary>
            public UniversalConfigs.InfoArchiveC parent;
            public bool Changed;
            /// <summary>
            /// Descriptors attached by ProcesInfoDataArchive. GetValueArchive searches this list of
            /// the top-level group found by GetArchBeIC.
            /// </summary>
            public List<UniversalConfigs.InfoArchiveD> lInfoArchiveD = new List<UniversalConfigs.InfoArchiveD>();
            public InfoArchiveC(int idx, int idxs, int idxss, int typ, float k, string unit, string name)
            {
                this.idx = idx;
                this.idxs = idxs;
                this.idxss = idxss;
                this.typ = typ;
                this.k = k;
                this.unit = unit;
                this.name = name;
            }
            public InfoArchiveC()
            {
            }
            public override string ToString()
            {
                return string.Format("{0}: {1}", this.idx, this.name);
            }
        }
        /// <summary>
        /// Pairs an item chosen for download with a kind tag. The dictionary overload of
        /// GetDataPartial uses only the dictionary keys, matched against InfoData.name, so the
        /// wrapped item and its flags are not read there.
        /// </summary>
        public class InfoDataDownload
        {
            public enum EActType : int
            {
                None,
                Act,
                Harm,
                MM,
                EMI,
                Device,
                ME_Driver,
                PLCREPORTFILE,
                // Named by the online service's actual-data filter (ENVIS.Online); nothing sets it yet.
                mdAvarageData
            }

            public UniversalConfigs.InfoData d;
            public bool Download;
            public EActType Atype;
            /// <summary>
            /// ind and Name are not set by the constructor. A non-empty Name replaces the item name
            /// in ToString.
            /// </summary>
            public int[] ind;
            public string Name;

            public InfoDataDownload(UniversalConfigs.InfoData d, EActType Atype)
            {
                this.d = d;
                this.Atype = Atype;
            }

            /// <summary>
            /// Always false, because the InfoData overload never reports a match.
            /// </summary>
            public bool isSame(InfoDataDownload d)
            {
                return isSame(d.d);
            }

            public bool isSame(InfoData c)
            {
                return false;
            }

            public override string ToString()
            {
                if (!String.IsNullOrEmpty(this.Name))
                {
                    return this.Name;
                }
                return d.name;
            }
        }
        /// <summary>
        /// A configuration item: its descriptor (group ic, type, size pb, Store flag) and its
        /// current value. The boxed type of val depends on which reader or which SetValue&lt;T&gt;
        /// call put it there, so the readers and writers convert it rather than cast it directly.
        /// </summary>
        public class InfoData
        {
            public string name;
            public string fname = "";
            public int ic;
            public UniversalConfigs.Etyp typ;
            /// <summary>
            /// For arrays pb counts elements and for strings it counts bytes; GetLength ignores it
            /// for scalar types.
            /// </summary>
            public int pb;
            /// <summary>
            /// Low four bits of the descriptor's mode byte. ProcesData2 and ProcesData3 keep only
            /// items with Store above 0, and UpdateValuesFromConfFromFile takes file values only
            /// for items whose Store equals 1.
            /// </summary>
            public int Store;
            /// <summary>
            /// Null until a value is read or set. GetValue treats null as missing and returns the
            /// default instead.
            /// </summary>
            public object val;
            public object max;
            public object min;
            public bool Changed;
            /// <summary>
            /// The low 4 bits of the mode byte give Store. A "|" in the name splits off fname,
            /// which GetFullName searches by. Type codes outside 0–19 leave typ at ET_u8.
            /// </summary>
            public InfoData(string name, byte ic, byte typ, ushort pb, byte mode)
            {
                this.name = name;
                // For example, "Gain|1" gets fname "Gain" and keeps the whole string as name. A
                // name without a bar leaves fname at its empty default.
                if (name.Contains("|"))
                {
                    fname = name.Split(new char[] { '|' })[0];
                }
                this.ic = ic;
                this.pb = pb;
                Store = mode & 0xf;
                // Codes 0–19 follow the declaration order of Etyp, and ProcesInfoData3 writes
                // (byte)typ back. Reordering Etyp would therefore change the codes written to the
                // image.
                switch (typ)
                {
                    case 0:
                        this.typ = UniversalConfigs.Etyp.ET_u8;
                        break;
                    case 1:
                        this.typ = UniversalConfigs.Etyp.ET_u16;
                        break;
                    case 2:
                        this.typ = UniversalConfigs.Etyp.ET_u32;
                        break;
                    case 3:
                        this.typ = UniversalConfigs.Etyp.ET_u64;
                        break;
                    case 4:
                        this.typ = UniversalConfigs.Etyp.ET_float;
                        break;
                    case 5:
                        this.typ = UniversalConfigs.Etyp.ET_double;
                        break;
                    case 6:
                        this.typ = UniversalConfigs.Etyp.ET_s8;
                        break;
                    case 7:
                        this.typ = UniversalConfigs.Etyp.ET_s16;
                        break;
                    case 8:
                        this.typ = UniversalConfigs.Etyp.ET_s32;
                        break;
                    case 9:
                        this.typ = UniversalConfigs.Etyp.ET_s64;
                        break;
                    case 10:
                        this.typ = UniversalConfigs.Etyp.ET_u8Array;
                        break;
                    case 11:
                        this.typ = UniversalConfigs.Etyp.ET_u16Array;
                        break;
                    case 12:
                        this.typ = UniversalConfigs.Etyp.ET_u32Array;
                        break;
                    case 13:
                        this.typ = UniversalConfigs.Etyp.ET_floatArray;
                        break;
                    case 14:
                        this.typ = UniversalConfigs.Etyp.ET_doubleArray;
                        break;
                    case 15:
                        this.typ = UniversalConfigs.Etyp.ET_s8Array;
                        break;
                    case 16:
                        this.typ = UniversalConfigs.Etyp.ET_s16Array;
                        break;
                    case 17:
                        this.typ = UniversalConfigs.Etyp.ET_s32Array;
                        break;
                    case 18:
                        this.typ = UniversalConfigs.Etyp.ET_string;
                        break;
                    case 19:
                        this.typ = UniversalConfigs.Etyp.ET_datetime;
                        break;
                }
            }

            /// <summary>
            /// val is copied as a reference, so an array value is shared between the copy and the
            /// source until one of them is assigned a new object.
            /// </summary>
            public InfoData(InfoData d)
            {
                this.name = d.name;
                this.fname = d.fname;
                this.ic = d.ic;
                this.pb = d.pb;
                this.typ = d.typ;
                this.val = d.val;
                this.Store = d.Store;
            }

            public InfoData()
            {
            }

            /// <summary>
            /// Byte size on the wire. Array sizes are pb times the element width, for example a u16
            /// array with pb 10 takes 20 bytes. Unknown types count as 1 byte.
            /// </summary>
            public int GetLength()
            {
                // ProcesSetData and GetMaxCountR size their chunks with this value, so for each
                // type it must equal the number of bytes the matching writer emits.
                switch (this.typ)
                {
                    case UniversalConfigs.Etyp.ET_u8:
                        return 1;
                    case UniversalConfigs.Etyp.ET_s8:
                        return 1;
                    case UniversalConfigs.Etyp.ET_u16:
                        return 2;
                    case UniversalConfigs.Etyp.ET_s16:
                        return 2;
                    case UniversalConfigs.Etyp.ET_u32:
                        return 4;
                    case UniversalConfigs.Etyp.ET_s32:
                        return 4;
                    case UniversalConfigs.Etyp.ET_u64:
                        return 8;
                    case UniversalConfigs.Etyp.ET_s64:
                        return 8;
                    case UniversalConfigs.Etyp.ET_float:
                        return 4;
                    case UniversalConfigs.Etyp.ET_double:
                        return 8;
                    case UniversalConfigs.Etyp.ET_string:
                        return this.pb;
                    case UniversalConfigs.Etyp.ET_u8Array:
                        return this.pb;
                    case UniversalConfigs.Etyp.ET_s8Array:
                        return this.pb;
                    case UniversalConfigs.Etyp.ET_u16Array:
                        return this.pb * 2;
                    case UniversalConfigs.Etyp.ET_s16Array:
                        return this.pb * 2;
                    case UniversalConfigs.Etyp.ET_u32Array:
                        return this.pb * 4;
                    case UniversalConfigs.Etyp.ET_s32Array:
                        return this.pb * 4;
                    case UniversalConfigs.Etyp.ET_floatArray:
                        return this.pb * 4;
                    case UniversalConfigs.Etyp.ET_doubleArray:
                        return this.pb * 8;
                    default:
                        return 1;
                }
            }
            /// <summary>
            /// Arrays are listed element by element, for example "3: Name = 1, 2, 3", instead of
            /// the array type name.
            /// </summary>
            public override string ToString()
            {
                string sVal;
                if(val == null)
                {
                    sVal = "null";
                }
                else if(val is Array aVal)
                {
                    sVal = string.Join(", ", aVal.Cast<object>());
                }
                else
                {
                    sVal = val.ToString();
                }
                return string.Format("{0}: {1} = {2}", this.ic, name, sVal);
            }
        }
        /// <summary>
        /// An archive record field: where it belongs (ic, ics, icss), how it is aggregated (info1,
        /// info2), its type and size, and whether it is recorded (zapis). The constructor and
        /// ToByteArray use the same field order, so an image written by one is read back by the
        /// other.
        /// </summary>
        public class InfoArchiveD
        {
            public string name;
            public int ic;
            public int ics;
            public int icss;
            public int info1;
            public int info2;
            public UniversalConfigs.Etyp typ;
            public int pb;
            public object val;
            /// <summary>
            /// Only fields with zapis set take part in a record layout, both in
            /// ArchiveProcessor.Initialize and in ProcesDataArchive2.
            /// </summary>
            public bool zapis;
            /// <summary>
            /// Extra bytes present only for the info2 values that select the length-prefixed block;
            /// otherwise null.
            /// </summary>
            public byte[] zapis2;
            /// <summary>
            /// The group this field belongs to: the sub-group matched by ProcesInfoDataArchive, or
            /// a group chosen later by Initialize or ProcesDataArchive2. It supplies the unit, the
            /// multiplier and the group name of the record property.
            /// </summary>
            public UniversalConfigs.InfoArchiveC ac;
            /// <summary>
            /// Field order on the wire: a 32-byte name, ic, ics, icss, info1, info2, type, pb (u16
            /// BE) and the record flag. An extra length-prefixed block follows only when info2 is
            /// 200 or in the range 20–29.
            /// </summary>
            public InfoArchiveD(ByteArray ba)
            {
                this.name = UniversalConfigs.read_string32(ba);
                this.ic = ba.read_u8();
                this.ics = ba.read_u8();
                this.icss = ba.read_u8();
                this.info1 = ba.read_u8();
                this.info2 = ba.read_u8();
                // The type byte is kept in a local because it comes before pb on the wire but is
                // mapped only after the optional block has been read.
                byte ett = ba.read_u8();
                this.pb = ba.read_u16_BE();
                this.zapis = ba.read_u8() != 0;
                if(this.info2 == 200 || (this.info2 >= 20 && this.info2 < 30))
                {
                    // The length byte is read first and then that many bytes, so a length of 4
                    // consumes 5 bytes in total.
                    zapis2 = ba.read_Bytes(ba.read_u8());
                }
                switch (ett)
                {
                    case 0:
                        this.typ = UniversalConfigs.Etyp.ET_u8;
                        break;
                    case 1:
                        this.typ = UniversalConfigs.Etyp.ET_u16;
                        break;
                    case 2:
                        this.typ = UniversalConfigs.Etyp.ET_u32;
                        break;
                    case 3:
                        this.typ = UniversalConfigs.Etyp.ET_u64;
                        break;
                    case 4:
                        this.typ = UniversalConfigs.Etyp.ET_float;
                        break;
                    case 5:
                        this.typ = UniversalConfigs.Etyp.ET_double;
                        break;
                    case 6:
                        this.typ = UniversalConfigs.Etyp.ET_s8;
                        break;
                    case 7:
                        this.typ = UniversalConfigs.Etyp.ET_s16;
                        break;
                    case 8:
                        this.typ = UniversalConfigs.Etyp.ET_s32;
                        break;
                    case 9:
                        this.typ = UniversalConfigs.Etyp.ET_s64;
                        break;
                    case 10:
                        this.typ = UniversalConfigs.Etyp.ET_u8Array;
                        break;
                    case 11:
                        this.typ = UniversalConfigs.Etyp.ET_u16Array;
                        break;
                    case 12:
                        this.typ = UniversalConfigs.Etyp.ET_u32Array;
                        break;
                    case 13:
                        this.typ = UniversalConfigs.Etyp.ET_floatArray;
                        break;
                    case 14:
                        this.typ = UniversalConfigs.Etyp.ET_doubleArray;
                        break;
                    case 15:
                        this.typ = UniversalConfigs.Etyp.ET_s8Array;
                        break;
                    case 16:
                        this.typ = UniversalConfigs.Etyp.ET_s16Array;
                        break;
                    case 17:
                        this.typ = UniversalConfigs.Etyp.ET_s32Array;
                        break;
                    case 18:
                        this.typ = UniversalConfigs.Etyp.ET_string;
                        break;
                    case 19:
                        this.typ = UniversalConfigs.Etyp.ET_datetime;
                        break;
                }
            }

            /// <summary>
            /// Does not copy zapis2 or ac.
            /// </summary>
            public InfoArchiveD(InfoArchiveD d)
            {
                this.name = d.name;
                this.ic = d.ic;
                this.ics = d.ics;
                this.icss = d.icss;
                this.info1 = d.info1;
                this.info2 = d.info2;
                this.pb = d.pb;
                this.typ = d.typ;
                this.val = d.val;
                this.zapis = d.zapis;
            }

            public InfoArchiveD()
            {
            }

            /// <summary>
            /// Here pb is already the byte size for arrays, unlike InfoData.GetLength, which
            /// multiplies by the element width.
            /// </summary>
            public int GetLength()
            {
                switch (this.typ)
                {
                    case UniversalConfigs.Etyp.ET_u8:
                        return 1;
                    case UniversalConfigs.Etyp.ET_s8:
                        return 1;
                    case UniversalConfigs.Etyp.ET_u16:
                        return 2;
                    case UniversalConfigs.Etyp.ET_s16:
                        return 2;
                    case UniversalConfigs.Etyp.ET_u32:
                        return 4;
                    case UniversalConfigs.Etyp.ET_s32:
                        return 4;
                    case UniversalConfigs.Etyp.ET_u64:
                        return 8;
                    case UniversalConfigs.Etyp.ET_s64:
                        return 8;
                    case UniversalConfigs.Etyp.ET_float:
                        return 4;
                    case UniversalConfigs.Etyp.ET_double:
                        return 8;
                    case UniversalConfigs.Etyp.ET_string:
                        return this.pb;
                    case UniversalConfigs.Etyp.ET_u8Array:
                        return this.pb;
                    case UniversalConfigs.Etyp.ET_s8Array:
                        return this.pb;
                    case UniversalConfigs.Etyp.ET_u16Array:
                        return this.pb;
                    case UniversalConfigs.Etyp.ET_s16Array:
                        return this.pb;
                    case UniversalConfigs.Etyp.ET_u32Array:
                        return this.pb;
                    case UniversalConfigs.Etyp.ET_s32Array:
                        return this.pb;
                    case UniversalConfigs.Etyp.ET_floatArray:
                        return this.pb;
                    case UniversalConfigs.Etyp.ET_doubleArray:
                        return this.pb;
                    default:
                        return 1;
                }
            }
            public override string ToString()
            {
                return string.Format("{0}: {1} = {2} ({3} {4})", new object[]
                {
                    this.ic,
                    this.name,
                    this.val,
                    this.zapis ? "z" : "",
                    this.info2 == 0 ? "" : ("i" + this.info2.ToString())
                });
            }
            /// <summary>
            /// Writes the fields in the order the ByteArray constructor reads them. typ is written
            /// as its Etyp ordinal, which equals the wire type code because Etyp is declared in
            /// code order.
            /// </summary>
            public void ToByteArray(ByteArray ba)
            {
                UniversalConfigs.write_string32(ba, name);
                ba.append_u8((byte)this.ic);
                ba.append_u8((byte)this.ics);
                ba.append_u8((byte)this.icss);
                ba.append_u8((byte)this.info1);
                ba.append_u8((byte)this.info2);
                ba.append_u8((byte)this.typ);
                ba.append_u16_BE((ushort)this.pb);
                ba.append_u8((byte)(this.zapis ? 1 : 0));
                if (this.info2 == 200 || (this.info2 >= 20 && this.info2 < 30))
                {
                    // zapis2 must be set and shorter than 256 bytes whenever info2 selects the
                    // extra block, otherwise the reader and writer go out of step.
                    ba.append_u8((byte)zapis2.Length);
                    ba.append_Bytes(zapis2);
                }
            }
        }
        /// <summary>
        /// Collects record addresses to request from an archive, each with a reason code. Finish
        /// then removes the addresses that the archive position rules out. AP links back to the
        /// owning ArchiveProcessor.
        /// </summary>
        public class InfoDownload
        {
            public class Item
            {
                /// <summary>
                /// Record address in the archive's numbering; CheckCyclink compares it with the
                /// bounds and Rec_MAX of the archive information.
                /// </summary>
                public int adr;
                /// <summary>
                /// Reason code. CheckCyclink never removes an item whose reason is 0.
                /// </summary>
                public int reason;
                /// <summary>
                /// Left at default(DateTime) by the two-argument constructor.
                /// </summary>
                public System.DateTime time;

                public Item(int adr, int reason)
                {
                    this.adr = adr;
                    this.reason = reason;
                }
                public Item(int adr, int reason, System.DateTime time)
                {
                    this.adr = adr;
                    this.reason = reason;
                    this.time = time;
                }
                public override string ToString()
                {
                    return string.Format("{0} {1} {2}", this.adr, this.reason, this.time);
                }
            }

            /// <summary>
            /// Bounds of up to four open intervals. A pair left at -1 forms (-1,-1), which holds no
            /// address, so an unused interval never matches in CheckCyclink.
            /// </summary>
            public class CheckInterval
            {
                public int a = -1;
                public int aa = -1;
                public int b = -1;
                public int bb = -1;
                public int c = -1;
                public int cc = -1;
                public int d = -1;
                public int dd = -1;
                public CheckInterval()
                {

                }
                /// <summary>
                /// Builds up to four open intervals (a,b), (aa,bb), (c,d) and (cc,dd) of record
                /// addresses that are valid in a ring buffer. A start below the last record means
                /// it wrapped, so the range splits at Rec_MAX.
                /// </summary>
                public void Set(CAdvancedArchiveInformation Ainfo, CAdvancedArchiveInformation Ainfo2)
                {
                    // All eight bounds start at -1, so an instance reused for another Set keeps
                    // nothing from the previous one.
                    a = aa = b = bb = c = cc = d = dd = -1;
                    aa = -1;
                    bb = -1;
                    // Example: Rec_Last 100, Rec_Start 20, Rec_MAX 999. Since 20 < 100, b becomes
                    // 1000, aa 0 and bb 20, giving (100,1000) and (0,20). With no second archive
                    // the method returns before any merge.
                    a = Ainfo.Rec_Last;
                    b = Ainfo.Rec_Start;
                    if (b < a)
                    {
                        b = Ainfo.Rec_MAX + 1;
                        aa = 0;
                        bb = Ainfo.Rec_Start;
                    }
                    // Without Ainfo2 the steps below are skipped, so c, d, cc and dd stay -1 and
                    // only the first interval set is used.
                    if (Ainfo2 == null) return;
                    c = Ainfo2.Rec_Last;
                    d = Ainfo2.Rec_Start;
                    cc = -1;
                    dd = -1;
                    // Same wrap test for the second archive. For example, Rec_Last 60 and
                    // Rec_Start 90 give (60,90) with no wrap, and cc and dd stay -1.
                    if (d < c)
                    {
                        d = Ainfo2.Rec_MAX + 1;
                        cc = 0;
                        dd = Ainfo2.Rec_Start;
                    }
                    // When the first archive wrapped exactly at 0, the second interval is extended
                    // to the second archive's end.
                    if(aa == 0 && bb == 0)
                    {
                        bb = d;
                    }
                    // When neither archive wrapped, the two ranges are merged into one, from a to
                    // d.
                    if(aa == -1 && cc == -1)
                    {
                        // Example: (10,50) and (60,90) become the single interval (10,90), and c
                        // and d are cleared so that they match nothing.
                        b = d; c = -1; d = -1;
                    }
                }
            }
            public UniversalConfigs.ArchiveProcessor AP;
            public List<Item> list = new List<Item>();
            public CAdvancedArchiveInformation Ainfo;
            public CAdvancedArchiveInformation Ainfo2;
            /// <summary>
            /// Stored by Init; no method of this class reads it.
            /// </summary>
            public object DStats;
            public CheckInterval ci = new CheckInterval();
            public InfoDownload(UniversalConfigs.ArchiveProcessor AP)
            {
                this.AP = AP;
            }
            /// <summary>
            /// Ainfo2 is not set here. It stays null unless the public field is assigned, and then
            /// Finish builds only the first interval set.
            /// </summary>
            public void Init(CAdvancedArchiveInformation Ainfo, object DStats)
            {
                this.Ainfo = Ainfo;
                this.DStats = DStats;
            }

            /// <summary>
            /// Adds archiveCount consecutive addresses starting at archiveStartAddress, all with
            /// the same reason. Addresses already in the list are not checked, so calling this
            /// twice adds duplicates.
            /// </summary>
            public void Set(DownloadRequest DR, int reason)
            {
                for (int i = 0; i < DR.archiveCount; i++)
                {
                    list.Add(new Item((int)DR.archiveStartAddress + i, reason));
                }
            }

            public void Set(int adr, int reason)
            {
                list.Add(new Item(adr, reason));
            }
            public void Set(int adr, int reason, System.DateTime time)
            {
                list.Add(new Item(adr, reason, time));
            }

            /// <summary>
            /// Predicate for linear archives. True means the address lies past the last record, and
            /// RemoveAll drops the item.
            /// </summary>
            public bool Check(Item it)
            {
                return it.adr > Ainfo.Rec_Last;
            }
            /// <summary>
            /// Only requested items (reason non-zero) are dropped, and only when their address is
            /// beyond the ring or inside a valid interval. Interval bounds are exclusive.
            /// </summary>
            public bool CheckCyclink(Item it)
            {
                if (it.reason != 0)
                {
                    if (it.adr > Ainfo.Rec_MAX) return true;
                    if (it.adr > ci.a && it.adr < ci.b) return true;
                    if (it.adr > ci.aa && it.adr < ci.bb) return true;
                    if (it.adr > ci.c && it.adr < ci.d) return true;
                    if (it.adr > ci.cc && it.adr < ci.dd) return true;
                }
                return false;
            }
            /// <summary>
            /// Counts the items whose reason equals i, with one linear pass over the list.
            /// </summary>
            public int GetNumberOf(int i)
            {
                int o = 0;
                foreach(Item it in list)
                {
                    if (it.reason == i)
                        o++;
                }
                return o;
            }
            /// <summary>
            /// Intervals must be rebuilt from the current archive info before filtering. Linear
            /// archives drop every address past the last record.
            /// </summary>
            public void Finish()
            {
                ci.Set(Ainfo, Ainfo2);
                if (Ainfo.isCycling)
                    list.RemoveAll(CheckCyclink);
                else
                    list.RemoveAll(Check);
            }
        }
        /// <summary>
        /// Turns an archive's field descriptors into a record type (TBD) and decodes raw records
        /// into instances of it. Initialize builds the layout and Len. GetArchive and
        /// GetTimeAndLength then accept only records of exactly Len bytes. Initialize2 records the
        /// archive identity and versions for the download code.
        /// </summary>
        public class ArchiveProcessor
        {
            /// <summary>
            /// Total byte length of one record, header fields included, summed by Initialize.
            /// </summary>
            public int Len;
            /// <summary>
            /// Time of the last record checked by GetArchive, or DateTime.MinValue after a record
            /// with a bad header.
            /// </summary>
            public System.DateTime Time = System.DateTime.Now;
            /// <summary>
            /// Describes the generated record type. Its Props and list must hold the same number of
            /// entries, in the same order, and GetArchive and GetTimeAndLength check the counts
            /// before reading.
            /// </summary>
            public QUADETOR.Lib.TypeBuildDesc TBD;
            public UniversalConfigs.InfoDownload InfoD;
            /// <summary>
            /// Field descriptors matching TBD.Props one to one, with the recognised header fields
            /// removed.
            /// </summary>
            public List<UniversalConfigs.InfoArchiveD> list = new List<UniversalConfigs.InfoArchiveD>();
            /// <summary>
            /// No method of this class reads or writes it.
            /// </summary>
            public object UniDB;
            public List<UniversalConfigs.InfoArchiveC> lac;
            public List<UniversalConfigs.InfoArchiveD> lad;
            public QUADETOR.Types.EArchiveType AT;
            /// <summary>
            /// Archive group index found by Initialize2 from AT; -1 when no top-level group has the
            /// mapped name.
            /// </summary>
            public int ic;
            /// <summary>
            /// Recording period read from the ArchPeriod_&lt;ic&gt; item of group 0; 0 when that
            /// item is missing.
            /// </summary>
            public uint period;
            public DateTime cfgTime;
            /// <summary>
            /// Header layout version: 0 when none is recognised, 1 for Length/Sum/Time, 2 when AId
            /// is added and 3 when Ecc is added. Initialize2 can raise it to the device's ArchVer.
            /// </summary>
            public int ArchiveVersion;
            /// <summary>
            /// pb of the Ecc field. Only Initialize2 sets it, and only when it finds version 3.
            /// </summary>
            public int EccPB;
            public ArchiveProcessor()
            {

            }
            /// <summary>
            /// Same name mapping as the two archive lookups of UniversalConfigs. All three copies
            /// must be kept in step when an archive type is added or renamed.
            /// </summary>
            public int GetACByArchiveName(List<UniversalConfigs.InfoArchiveC> lac, QUADETOR.Types.EArchiveType AT)
            {
                string s = "";
                switch (AT)
                {
                    case EArchiveType.MainArchive: s = "Main"; break;
                    case EArchiveType.SProfile: s = "SProfile"; break;
                    case EArchiveType.MProfile: s = "MProfile"; break;
                    case EArchiveType.LOG: s = "Log"; break;
                    case EArchiveType.PQMainArchive: s = "MainPQ"; break;
                    case EArchiveType.PQEvents: s = "PQevents"; break;
                    case EArchiveType.JaltaroArchive: s = "Elmeter"; break;
                    case EArchiveType.PmaxArchive: s = ""; break;
                    case EArchiveType.PQOscilogram: s = ""; break;
                    case EArchiveType.PQEventTrendArchive: s = ""; break;
                    case EArchiveType.HDOArchive: s = ""; break;
                    case EArchiveType.VLNYArchive: s = "GO"; break;
                    case EArchiveType.MMArchive: s = "Modbus Master"; break;
                    case EArchiveType.HistArchive: s = "Histogram"; break;
                    case EArchiveType.UNBArchive: s = "Unbalance"; break;
                    case EArchiveType.ELOGArchive: s = "Event Log"; break;
                    case EArchiveType.TrendArchive: s = "Trend"; break;
                    case EArchiveType.AvgArchive: s = "Avg"; break;
                    case EArchiveType.H2M: s = "H2M"; break;
                    case EArchiveType.LB: s = "LB"; break;
                    case EArchiveType.LB2: s = "LB2"; break;
                    case EArchiveType.DebugArchive: s = ""; break;
                    case EArchiveType.Undefined: s = ""; break;
                    default: s = ""; break;
                }
                foreach (UniversalConfigs.InfoArchiveC c2 in lac)
                {
                    if (c2.idxs == 0 && c2.idxss == 0 && c2.name == s)
                    {
                        return c2.idx;
                    }
                }
                return -1;
            }
            /// <summary>
            /// Builds a record type from the fields of the archive marked for recording. Known
            /// header layouts (Length, Sum, AId, Ecc, Time) are detected in order from newest to
            /// oldest and removed from the field list, but their bytes still count toward Len.
            /// </summary>
            public bool Initialize(List<UniversalConfigs.InfoArchiveC> lac, List<UniversalConfigs.InfoArchiveD> lad, QUADETOR.Types.EArchiveType AT, UniversalConfigs uni)
            {
                try
                {
                    // When the archive group is missing, ic is -1. Descriptor ic values come from
                    // a byte and are never negative, so no field matches and the method returns
                    // false with an empty layout.
                    int ic = GetACByArchiveName(lac, AT);
                    // The period is looked up in group 0 under a name built from ic, for example
                    // ArchPeriod_3.
                    period = uni.GetValue<uint>(0, "ArchPeriod_" + ic.ToString(), 0);
                    ArchiveVersion = 0;
                    Len = 0;
                    list.Clear();
                    // A fresh TypeBuildDesc discards any type built earlier, so GetArchive builds
                    // the type again on its first use.
                    TBD = new QUADETOR.Lib.TypeBuildDesc();
                    TBD.Name = "Test1";
                    TBD.Props = new System.Collections.Generic.List<QUADETOR.Lib.PropBuildDesc>();
                    Type tt = typeof(float);
                    int tlen;
                    InfoArchiveD dd;
                    InfoArchiveD d1, d2, d3, d4, d5, d6;
                    QUADETOR.Lib.PropBuildDesc pp;
                    QUADETOR.Lib.PropBuildDesc p1, p2, p3, p4, p5, p6;
                    for (int i = 0; i < lad.Count; i++)
                    {
                        dd = lad[i];
                        if (dd.ic == ic && dd.zapis)
                        {
                            // The group is resolved once and kept on the descriptor: the first
                            // entry in lac whose idx equals ic, whatever its idxs and idxss are.
                            if (dd.ac == null)
                            {
                                for (int j = 0; j < lac.Count; j++)
                                {
                                    if (lac[j].idx == ic)
                                    {
                                        dd.ac = lac[j];
                                        break;
                                    }
                                }
                            }
                            if (dd.ac != null)
                            {
                                tlen = 0;
                                // tlen stays 0 for types that have no case here, and such fields
                                // are left out of both the type and Len.
                                switch (dd.typ)
                                {
                                    case UniversalConfigs.Etyp.ET_s8: tlen = 1; tt = typeof(sbyte); break;
                                    case UniversalConfigs.Etyp.ET_u8: tlen = 1; tt = typeof(byte); break;
                                    case UniversalConfigs.Etyp.ET_s16: tlen = 2; tt = typeof(short); break;
                                    case UniversalConfigs.Etyp.ET_u16: tlen = 2; tt = typeof(ushort); break;
                                    case UniversalConfigs.Etyp.ET_s32: tlen = 4; tt = typeof(int); break;
                                    case UniversalConfigs.Etyp.ET_u32: tlen = 4; tt = typeof(uint); break;
                                    case UniversalConfigs.Etyp.ET_s64: tlen = 8; tt = typeof(long); break;
                                    case UniversalConfigs.Etyp.ET_u64: tlen = 8; tt = typeof(ulong); break;
                                    case UniversalConfigs.Etyp.ET_float: tlen = 4; tt = typeof(float); break;
                                    case UniversalConfigs.Etyp.ET_double: tlen = 8; tt = typeof(double); break;
                                    case UniversalConfigs.Etyp.ET_datetime: tlen = 8; tt = typeof(DateTime); break;
                                    // Array sizes multiply pb by the element width. For example, a
                                    // u32 array with pb 6 adds 24 bytes to Len.
                                    case UniversalConfigs.Etyp.ET_u8Array: tlen = dd.pb; tt = typeof(byte[]); break;
                                    case UniversalConfigs.Etyp.ET_s8Array: tlen = dd.pb; tt = typeof(sbyte[]); break;
                                    case UniversalConfigs.Etyp.ET_string: tlen = dd.pb; tt = typeof(string); break;
                                    case UniversalConfigs.Etyp.ET_u16Array: tlen = dd.pb * 2; tt = typeof(ushort[]); break;
                                    case UniversalConfigs.Etyp.ET_s16Array: tlen = dd.pb * 2; tt = typeof(short[]); break;
                                    case UniversalConfigs.Etyp.ET_u32Array: tlen = dd.pb * 4; tt = typeof(uint[]); break;
                                    case UniversalConfigs.Etyp.ET_s32Array: tlen = dd.pb * 4; tt = typeof(int[]); break;
                                    case UniversalConfigs.Etyp.ET_floatArray: tlen = dd.pb * 4; tt = typeof(float[]); break;
                                    case UniversalConfigs.Etyp.ET_doubleArray: tlen = dd.pb * 8; tt = typeof(double[]); break;
                                }
                                if (tlen != 0)
                                {
                                    pp = new QUADETOR.Lib.PropBuildDesc();
                                    pp.UserName = dd.name;
                                    pp.PropName = dd.name;
                                    pp.Unit = dd.ac.unit;
                                    pp.mul = dd.ac.k;
                                    pp.Group = dd.ac.name;
                                    // The aggregate suffix is applied only when info1 is 0.
                                    // Example: a field "P" with info2 2 becomes property "Pmin" in
                                    // sub-group "min". Other info2 values keep the plain name and
                                    // leave SubGroup unset.
                                    if (dd.info1 == 0)
                                    {
                                        if (dd.info2 == 0) pp.SubGroup = null;
                                        if (dd.info2 == 1)
                                        {
                                            pp.SubGroup = "avg";
                                            pp.PropName += "avg";
                                        }
                                        if (dd.info2 == 2)
                                        {
                                            pp.SubGroup = "min";
                                            pp.PropName += "min";
                                        }
                                        if (dd.info2 == 3)
                                        {
                                            pp.SubGroup = "max";
                                            pp.PropName += "max";
                                        }
                                    }
                                    pp.Type = tt;
                                    // Len includes every selected field, so removing the header
                                    // properties below does not shrink it.
                                    Len += tlen;
                                    list.Add(dd);
                                    TBD.Props.Add(pp);
                                }
                            }
                        }
                    }
                    // The checks go from the longest header to the shortest, so a record starting
                    // with the version-3 fields is never taken for an older layout.
                    if (TBD.Props.Count > 4)
                    {
                        p1 = TBD.Props[0];
                        p2 = TBD.Props[1];
                        p3 = TBD.Props[2];
                        p4 = TBD.Props[3];
                        p5 = TBD.Props[4];
                        d1 = list[0];
                        d2 = list[1];
                        d3 = list[2];
                        d4 = list[3];
                        d5 = list[4];
                        // Both the property name and its runtime type must match; a field named
                        // Length with another type stops the match.
                        if (p1.Type == typeof(ushort) && p1.PropName == "Length"
                            && p2.Type == typeof(ushort) && p2.PropName == "Sum"
                            && p3.Type == typeof(uint) && p3.PropName == "AId"
                            && p4.Type == typeof(byte[]) && p4.PropName == "Ecc"
                            && p5.Type == typeof(DateTime) && p5.PropName == "Time")
                        {
                            TBD.Props.Remove(p1);
                            TBD.Props.Remove(p2);
                            TBD.Props.Remove(p3);
                            TBD.Props.Remove(p4);
                            TBD.Props.Remove(p5);
                            list.Remove(d1);
                            list.Remove(d2);
                            list.Remove(d3);
                            list.Remove(d4);
                            list.Remove(d5);
                            // Returning here leaves the remaining properties as the record's data
                            // fields, in the same order as list.
                            ArchiveVersion = 3;
                            return true;
                        }
                    }
                    if (TBD.Props.Count > 3)
                    {
                        p1 = TBD.Props[0];
                        p2 = TBD.Props[1];
                        p3 = TBD.Props[2];
                        p4 = TBD.Props[3];
                        d1 = list[0];
                        d2 = list[1];
                        d3 = list[2];
                        d4 = list[3];
                        if (p1.Type == typeof(ushort) && p1.PropName == "Length"
                            && p2.Type == typeof(ushort) && p2.PropName == "Sum"
                            && p3.Type == typeof(uint) && p3.PropName == "AId"
                            && p4.Type == typeof(DateTime) && p4.PropName == "Time")
                        {
                            TBD.Props.Remove(p1);
                            TBD.Props.Remove(p2);
                            TBD.Props.Remove(p3);
                            TBD.Props.Remove(p4);
                            list.Remove(d1);
                            list.Remove(d2);
                            list.Remove(d3);
                            list.Remove(d4);
                            ArchiveVersion = 2;
                            return true;
                        }
                    }
                    // Version 1: Length, Sum and Time, with no AId field.
                    if (TBD.Props.Count > 2)
                    {
                        p1 = TBD.Props[0];
                        p2 = TBD.Props[1];
                        p3 = TBD.Props[2];
                        d1 = list[0];
                        d2 = list[1];
                        d3 = list[2];
                        if (p1.Type == typeof(ushort) && p1.PropName == "Length" &&
                            p2.Type == typeof(ushort) && p2.PropName == "Sum" &&
                            p3.Type == typeof(DateTime) && p3.PropName == "Time")
                        {
                            TBD.Props.Remove(p1);
                            TBD.Props.Remove(p2);
                            TBD.Props.Remove(p3);
                            list.Remove(d1);
                            list.Remove(d2);
                            list.Remove(d3);
                            ArchiveVersion = 1;
                            return true;
                        }
                    }
                    // Fallback for the oldest layout: a ushort length followed by a DateTime. Only
                    // the type is checked, with the prefix order swapped.
                    if (TBD.Props.Count > 2)
                    {
                        p1 = TBD.Props[1];
                        p2 = TBD.Props[0];
                        d1 = list[1];
                        d2 = list[0];
                        if (p1.Type == typeof(DateTime) && p2.Type == typeof(ushort))
                        {
                            TBD.Props.Remove(p1);
                            TBD.Props.Remove(p2);
                            list.Remove(d1);
                            list.Remove(d2);
                            return true;
                        }
                    }
                    // No layout matched. Every field, header bytes included, stays in TBD.Props
                    // and list, ArchiveVersion stays 0 and the caller gets false.
                    return false;
                }
                catch (Exception)
                {

                }
                // Any exception also yields false. TBD, list and Len may then hold a partly built
                // layout.
                return false;
            }
            /// <summary>
            /// Reads the layout version from the names of the first descriptors. A device-reported
            /// ArchVer above 3 overrides it.
            /// </summary>
            public bool Initialize2(List<UniversalConfigs.InfoArchiveC> lac, List<UniversalConfigs.InfoArchiveD> lad, QUADETOR.Types.EArchiveType AT, UniversalConfigs uni)
            {
                // Unlike Initialize, this does not build TBD or Len. It records the archive
                // identity, the period, the layout version and the configuration time, and starts
                // a fresh InfoDownload that points back here.
                InfoD = new InfoDownload(this);
                this.lac = lac;
                this.lad = lad;
                this.AT = AT;
                ic = GetACByArchiveName(lac, AT);
                period = uni.GetValue<uint>(0, "ArchPeriod_" + ic.ToString(), 0);
                ArchiveVersion = 0;
                // These positions index the whole descriptor list, not only this archive's fields.
                // Example: if Sum, AId and Ecc sit at positions 1, 2 and 3, the three checks raise
                // the version step by step to 3.
                if (lad.Count > 1 && lad[1].name == "Sum")
                    ArchiveVersion = 1;
                if (lad.Count > 2 && lad[2].name == "AId")
                    ArchiveVersion = 2;
                if (lad.Count > 3 && lad[3].name == "Ecc")
                {
                    ArchiveVersion = 3;
                    // First takes the pb at position 3, then the pb of the first Ecc field that
                    // belongs to this archive, if there is one.
                    EccPB = lad[3].pb;
                    for (int i = 0; i < lad.Count; i++)
                    {
                        if (lad[i].ic == ic && lad[i].name == "Ecc")
                        {
                            EccPB = lad[i].pb;
                            break;
                        }
                    }
                }
                int ArchVer = uni.GetValue<int>(0, "ArchVer", -1);
                if (ArchVer > 3)
                {
                    ArchiveVersion = ArchVer;
                }
                ulong t = uni.GetValue<ulong>(0, "CfgSetTime", 0);
                // CfgSetTime holds milliseconds passed to milisecondsToTime; it reads as 0 when
                // the item is missing.
                cfgTime = QUADETORTime.milisecondsToTime(t);
                return true;
            }
            /// <summary>
            /// The record must be exactly Len bytes and carry a valid time. Fields start at offset
            /// 10, after the u16 length and the u64 time. A field that fails to convert is left at
            /// its default and the rest are still read.
            /// </summary>
            public object GetArchive(ByteArray ba, DevExpress.Xpo.Session ses)
            {
                try
                {
                    // Each guard rejects a record that does not fit the layout Initialize built,
                    // before any field is read.
                    if (ba == null) return null;
                    if (ba.bytes.Length != Len) return null;
                    if (TBD.Props.Count != list.Count) return null;
                    // GetTimeAndLength moves the counter while checking the header; it is set to
                    // 10 again below before the fields are read.
                    Time = GetTimeAndLength(ba);
                    if (Time == System.DateTime.MinValue)
                        return null;
                    // Array and string fields are not read here, so any such field before the last
                    // one would misalign the fields that follow.
                    ba.counter = 10;
                    // The type is built once and cached in TBD.t. Initialize replaces TBD, which
                    // clears this cache.
                    if (TBD.t == null)
                        TBD.t = TBD.Get();
                    // The generated type is created with the session as its constructor argument,
                    // and TBD.obj keeps the last instance made.
                    TBD.obj = Activator.CreateInstance(TBD.t, ses);
                    object o = TBD.obj;
                    Type t = TBD.t;
                    System.Reflection.FieldInfo fi;
                    float f;
                    double d;
                    int i;
                    uint u;
                    ulong ui;
                    long l;
                    DateTime tt;
                    for (int j = 0; j < list.Count; j++)
                    {
                        try
                        {
                            InfoArchiveD dd = list[j];
                            // Fields are found by PropName, so the avg, min and max suffixes added
                            // in Initialize must match the names in the generated type; a missing
                            // field is caught per field.
                            fi = t.GetField(TBD.Props[j].PropName);
                            switch (dd.typ)
                            {
                                // The raw value is widened first and then converted to the
                                // property type. For example, a u16 of 500 is read into a uint and
                                // changed to the ushort 500.
                                case UniversalConfigs.Etyp.ET_u8: u = ba.read_u8(); fi.SetValue(o, Convert.ChangeType(u, TBD.Props[j].Type)); break;
                                case UniversalConfigs.Etyp.ET_s8: i = ba.read_s8(); fi.SetValue(o, Convert.ChangeType(i, TBD.Props[j].Type)); break;
                                case UniversalConfigs.Etyp.ET_u16: u = ba.read_u16_BE(); fi.SetValue(o, Convert.ChangeType(u, TBD.Props[j].Type)); break;
                                case UniversalConfigs.Etyp.ET_s16: i = ba.read_s16_BE(); fi.SetValue(o, Convert.ChangeType(i, TBD.Props[j].Type)); break;
                                case UniversalConfigs.Etyp.ET_u32: u = ba.read_u32_BE(); fi.SetValue(o, Convert.ChangeType(u, TBD.Props[j].Type)); break;
                                case UniversalConfigs.Etyp.ET_s32: i = ba.read_s32_BE(); fi.SetValue(o, Convert.ChangeType(i, TBD.Props[j].Type)); break;
                                case UniversalConfigs.Etyp.ET_u64: ui = ba.read_u64_BE(); fi.SetValue(o, Convert.ChangeType(ui, TBD.Props[j].Type)); break;
                                case UniversalConfigs.Etyp.ET_s64: l = ba.read_s64_BE(); fi.SetValue(o, Convert.ChangeType(l, TBD.Props[j].Type)); break;
                                case UniversalConfigs.Etyp.ET_float: f = ba.read_float_BE(); fi.SetValue(o, Convert.ChangeType(f, TBD.Props[j].Type)); break;
                                case UniversalConfigs.Etyp.ET_double: d = ba.read_double_BE(); fi.SetValue(o, Convert.ChangeType(d, TBD.Props[j].Type)); break;
                                case UniversalConfigs.Etyp.ET_datetime:
                                    ui = ba.read_u64_BE();
                                    // Zero and all-ones timestamps mean "no time" and are stored
                                    // as DateTime.MinValue.
                                    if (ui == 0 || ui == ulong.MaxValue)
                                        tt = DateTime.MinValue;
                                    else
                                        tt = QUADETOR.Types.QUADETORTime.milisecondsToTime(ui);
                                    fi.SetValue(o, Convert.ChangeType(tt, TBD.Props[j].Type));
                                    break;
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                    return o;
                }
                catch (Exception)
                {
                }
                return null;
            }
            /// <summary>
            /// Returns MinValue for a missing, wrongly sized, zero or all-ones timestamp, for one
            /// outside 2000–2100, or when the embedded length does not match the buffer size.
            /// </summary>
            public DateTime GetTimeAndLength(ByteArray ba)
            {
                // The same size checks as GetArchive, so either method rejects a record that the
                // other would reject.
                if (ba == null) return System.DateTime.MinValue;
                if (ba.bytes.Length != Len) return System.DateTime.MinValue;
                if (TBD.Props.Count != list.Count) return System.DateTime.MinValue;
                ba.counter = 0;
                try
                {
                    // Header: a 16-bit length followed by a 64-bit millisecond time. For example,
                    // a 38-byte record must carry 38 in its first two bytes, and its fields start
                    // after these 10 bytes.
                    int l = ba.read_u16_BE();
                    ulong ms = ba.read_u64_BE();
                    if (ms == 0 || ms == ulong.MaxValue)
                        return System.DateTime.MinValue;
                    System.DateTime t = QUADETOR.Types.QUADETORTime.milisecondsToTime(ms);
                    if (t < new DateTime(2000, 1, 1))
                        return DateTime.MinValue;
                    if (t > new DateTime(2100, 1, 1))
                        return DateTime.MinValue;
                    if (ba.bytes.Length != l)
                        return DateTime.MinValue;
                    return t;
                }
                catch (Exception)
                {

                }
                return System.DateTime.MinValue;
            }
        }
		/// <summary>
		/// Byte counters, one per transfer phase, kept separately for configuration and archive
		/// transfers.
		/// </summary>
		public class CommInfo
		{
            public int InfoConfigs;
            public int InfoData;
            public int Data;
            public CommInfo()
            {
            }
        }
        /// <summary>
        /// Selects the phase that GetData runs. DEVICE and ARCHIVE share their values with
        /// InfoConfigs and InfoData, so they select the same phases.
        /// </summary>
        public enum ERezim
		{
			InfoConfigs,
			InfoData,
			Data,
			CnfChng,
			// Names the calibration form (ENVIS.Daq) uses: with EDataType.NEWEST (the archive configuration) DEVICE
			// reads the archive groups and ARCHIVE the archive items, as DeviceManager reads them in turn.
			DEVICE = InfoConfigs,
			ARCHIVE = InfoData
		}
        /// <summary>
        /// Result of parsing one chunk: Partial when start + count is below the total, All when the
        /// transfer is complete and consistent, and Error otherwise.
        /// </summary>
        public enum EUpdateStatus
		{
			All,
			Partial,
			Error
		}
        /// <summary>
        /// Values 0–19 are the wire type codes in this order. None is never parsed; GetType returns
        /// it when an item is not found.
        /// </summary>
        public enum Etyp
        {
            ET_u8,
            ET_u16,
            ET_u32,
            ET_u64,
            ET_float,
            ET_double,
            ET_s8,
            ET_s16,
            ET_s32,
            ET_s64,
            ET_u8Array,
            ET_u16Array,
            ET_u32Array,
            ET_floatArray,
            ET_doubleArray,
            ET_s8Array,
            ET_s16Array,
            ET_s32Array,
            ET_string,
            ET_datetime,
            None
        }
        /// <summary>
        /// Passed in each UniversalConfigsMessage to pick the data set. In GetData only Archive
        /// switches to the archive lists; every other value uses lInfoConfig and lInfoData.
        /// </summary>
        public enum EDataType
        {
            Config,
            Status,
            ActData,
            Archive,
            AvgData,
            MaxData,
            MinData,
            MaxDataT,
            MinDataT,
            Edata,
            Cal,
            Limit,
            // Named by the online service (ENVIS.Online: recording switch, BSC actual data).
            AcqParam,
            BSC,
            // Named by the dashboard (DashBoard3) for the configuration; no message branch of their own
            // (UniversalConfigsMessage), so they are read and written as Config (0x70/0x71).
            UNIM,
            Information,
            // Names the calibration form (ENVIS.Daq) uses: the configuration (a full reload is All) and the
            // archive configuration.
            CONFIG = Config,
            All = Config,
            NEWEST = Archive
        }
        /// <summary>
        /// Runs the four read phases for Config, reads MTN in the Install group and then sets it to
        /// 50, writes every value back and applies groups 3, 4 and 7. The return values of these
        /// calls are not checked.
        /// </summary>
        public void Test(QUADETOR.Lib.DeviceManager devM)
        {
            GetData(ERezim.InfoConfigs, EDataType.Config);
            GetData(ERezim.InfoData, EDataType.Config);
            GetData(ERezim.Data, EDataType.Config);
            GetData(ERezim.CnfChng, EDataType.Config);
            int ic = GetConfIC("Install");
            int mt = GetValue<int>(ic, "MTN", 12);
            SetValue<int>(ic, "MTN", 50);
            SetData(EDataType.Config);
            ApplyChanges(new int[] { 3, 4, 7 });
        }
        /// <summary>
        /// Loads the group and item descriptions only when they are missing, then always re-reads
        /// the values. Each phase is tried twice before failing.
        /// </summary>
        public bool UpdateConfig(EDataType dt)
        {
            // The descriptor phases are skipped when the lists already hold entries, so a call for
            // one data type reuses the descriptors loaded for another.
            LastError = 0;
            if (lInfoConfig.Count == 0)
            {
                if (!GetData(ERezim.InfoConfigs, dt))
                {
                    if (!GetData(ERezim.InfoConfigs, dt)) return false;
                }
            }
            if (lInfoData.Count == 0)
            {
                if (!GetData(ERezim.InfoData, dt))
                {
                    if (!GetData(ERezim.InfoData, dt)) return false;
                }
            }
            if (!GetData(ERezim.Data, dt))
            {
                if (!GetData(ERezim.Data, dt)) return false;
            }
            return true;
        }
        /// <summary>
        /// Same as UpdateConfig(dt), but only the values of group ic are read again, through
        /// GetDataPartial.
        /// </summary>
        public bool UpdateConfig(EDataType dt, int ic)
        {
            LastError = 0;
            if (lInfoConfig.Count == 0)
            {
                if (!GetData(ERezim.InfoConfigs, dt))
                {
                    if (!GetData(ERezim.InfoConfigs, dt)) return false;
                }
            }
            if (lInfoData.Count == 0)
            {
                if (!GetData(ERezim.InfoData, dt))
                {
                    if (!GetData(ERezim.InfoData, dt)) return false;
                }
            }
            if (!GetDataPartial(dt, ic))
            {
                if (!GetDataPartial(dt, ic)) return false;
            }
            return true;
        }
        /// <summary>
        /// Same again, but only the items whose names are keys of dict are read again.
        /// </summary>
        public bool UpdateConfig(EDataType dt, Dictionary<string, InfoDataDownload> dict)
        {
            LastError = 0;
            if (lInfoConfig.Count == 0)
            {
                if (!GetData(ERezim.InfoConfigs, dt))
                {
                    if (!GetData(ERezim.InfoConfigs, dt)) return false;
                }
            }
            if (lInfoData.Count == 0)
            {
                if (!GetData(ERezim.InfoData, dt))
                {
                    if (!GetData(ERezim.InfoData, dt)) return false;
                }
            }
            if (!GetDataPartial(dt, dict))
            {
                if (!GetDataPartial(dt, dict)) return false;
            }
            return true;
        }
        /// <summary>
        /// Reads pb bytes, and the ByteArray counter advances by pb.
        /// </summary>
        public byte[] read_u8Array(ByteArray ba, int pb)
		{
			byte[] data = new byte[pb];
			for (int i = 0; i < pb; i++)
			{
				data[i] = ba.read_u8();
			}
			return data;
		}
		public sbyte[] read_s8Array(ByteArray ba, int pb)
		{
			sbyte[] data = new sbyte[pb];
			for (int i = 0; i < pb; i++)
			{
				data[i] = ba.read_s8();
			}
			return data;
		}
		/// <summary>
		/// u16 values are kept in an int[], so 65535 stays positive. GetValue and SetValue convert
		/// between this and ushort[].
		/// </summary>
		public int[] read_u16Array(ByteArray ba, int pb)
		{
			int[] data = new int[pb];
			for (int i = 0; i < pb; i++)
			{
				data[i] = ba.read_u16_BE();
			}
			return data;
		}
		/// <summary>
		/// Signed 16-bit values are sign-extended into the int[], so 0xFFFF reads as -1.
		/// </summary>
		public int[] read_s16Array(ByteArray ba, int pb)
		{
			int[] data = new int[pb];
			for (int i = 0; i < pb; i++)
			{
				data[i] = ba.read_s16_BE();
			}
			return data;
		}
		/// <summary>
		/// u32 values above int.MaxValue wrap to negative ints in the returned int[], and
		/// write_u32Array casts them back to the same bits.
		/// </summary>
		public int[] read_u32Array(ByteArray ba, int pb)
		{
			int[] data = new int[pb];
			for (int i = 0; i < pb; i++)
			{
				data[i] = (int)ba.read_u32_BE();
			}
			return data;
		}
		public int[] read_s32Array(ByteArray ba, int pb)
		{
			int[] data = new int[pb];
			for (int i = 0; i < pb; i++)
			{
				data[i] = ba.read_s32_BE();
			}
			return data;
		}
		public float[] read_floatArray(ByteArray ba, int pb)
		{
			float[] data = new float[pb];
			for (int i = 0; i < pb; i++)
			{
				data[i] = ba.read_float_BE();
			}
			return data;
		}
		public double[] read_doubleArray(ByteArray ba, int pb)
		{
			double[] data = new double[pb];
			for (int i = 0; i < pb; i++)
			{
				data[i] = ba.read_double_BE();
			}
			// Arrays are read big-endian element by element. The count pb is in elements, not
			// bytes.
			return data;
		}
		/// <summary>
		/// Writes exactly pb elements. data must hold at least that many, and any extra elements
		/// are not written.
		/// </summary>
		public void write_u8Array(ByteArray ba, byte[] data, int pb)
		{
			for (int i = 0; i < pb; i++)
			{
				ba.append_u8(data[i]);
			}
		}
		public void write_s8Array(ByteArray ba, sbyte[] data, int pb)
		{
			for (int i = 0; i < pb; i++)
			{
				ba.append_s8(data[i]);
			}
		}
		/// <summary>
		/// Each int keeps only its low 16 bits, so 65537 is written as 1.
		/// </summary>
		public void write_u16Array(ByteArray ba, int[] data, int pb)
		{
			for (int i = 0; i < pb; i++)
			{
				ba.append_u16_BE((ushort)data[i]);
			}
		}
		/// <summary>
		/// The cast to short keeps the low 16 bits, so -1 and 65535 both write 0xFFFF.
		/// </summary>
		public void write_s16Array(ByteArray ba, int[] data, int pb)
		{
			for (int i = 0; i < pb; i++)
			{
				ba.append_s16_BE((short)data[i]);
			}
		}
		/// <summary>
		/// The uint cast puts back the bits that read_u32Array stored, so -1 writes 0xFFFFFFFF.
		/// </summary>
		public void write_u32Array(ByteArray ba, int[] data, int pb)
		{
			for (int i = 0; i < pb; i++)
			{
				ba.append_u32_BE((uint)data[i]);
			}
		}
		public void write_s32Array(ByteArray ba, int[] data, int pb)
		{
			for (int i = 0; i < pb; i++)
			{
				ba.append_s32_BE(data[i]);
			}
		}
		public void write_floatArray(ByteArray ba, float[] data, int pb)
		{
			for (int i = 0; i < pb; i++)
			{
				ba.append_float_BE(data[i]);
			}
		}
		public void write_doubleArray(ByteArray ba, double[] data, int pb)
		{
			for (int i = 0; i < pb; i++)
			{
				ba.append_double_BE(data[i]);
			}
		}
		/// <summary>
		/// Reads a name field of up to 30 bytes that ends at the first zero. The zero is consumed,
		/// but after 30 non-zero bytes no terminator is read.
		/// </summary>
		public static string read_string(ByteArray ba)
		{
			// Example: the bytes 'A', 'B', 0 give "AB" and consume 3 bytes. Thirty non-zero bytes
			// give a 30-character string and consume exactly 30.
			byte[] comm = new byte[30];
			int i = 0;
			for (; i < 30; i++)
			{
				byte b = ba.read_u8();
				if (b == 0)
				{
					break;
				}
				comm[i] = b;
			}
			return QUADETORConvert.encoding.GetString(comm, 0, i);
		}
		/// <summary>
		/// Same as read_string with a 32-byte limit. Archive field names are read with it, and
		/// write_string32 writes them.
		/// </summary>
		public static string read_string32(ByteArray ba)
		{
			byte[] comm = new byte[32];
			int i = 0;
			for (; i < 32; i++)
			{
				byte b = ba.read_u8();
				if (b == 0)
				{
					break;
				}
				comm[i] = b;
			}
			return QUADETORConvert.encoding.GetString(comm, 0, i);
		}
		/// <summary>
		/// Fixed-width string: all pb bytes are always consumed so the reader stays aligned, and
		/// only the bytes before the first zero form the text.
		/// </summary>
		public static string read_string(ByteArray ba, int pb)
		{
            // end stays set once a zero is seen, so the bytes after it are consumed but not
            // copied.
            bool end = false;
			byte[] comm = new byte[pb];
			int i;
			int j = 0;
			for (i = 0; i < pb; i++)
			{
				byte b = ba.read_u8();
                if (b == 0) end = true;
				if (!end)
				{
					comm[i] = b;
                    j = j + 1;
				}
			}
			// Example with pb 6 and the bytes 'A', 'B', 0, 'C', 0, 0: the result is "AB", and all
			// 6 bytes are consumed.
			return QUADETORConvert.encoding.GetString(comm, 0, j);
		}
		/// <summary>
		/// Mirror of read_string: writes the bytes up to and including the first zero, at most 30.
		/// A name of 30 or more bytes gets no terminator, which matches the reader.
		/// </summary>
		public void write_string(ByteArray ba, string s)
		{
			// The text goes through a fixed 30-byte buffer, which limits group names and units to
			// 30 bytes on the wire.
			byte[] comm = new byte[30];
			QUADETORConvert.StringToBytes(s, comm);
			for (int i = 0; i < 30; i++)
			{
				ba.append_u8(comm[i]);
				if (comm[i] == 0)
				{
					break;
				}
			}
		}
        /// <summary>
        /// Same as write_string with a 32-byte field; read_string32 is its reader.
        /// </summary>
        public static void write_string32(ByteArray ba, string s)
        {
            byte[] comm = new byte[32];
            QUADETORConvert.StringToBytes(s, comm);
            for (int i = 0; i < 32; i++)
            {
                ba.append_u8(comm[i]);
                if (comm[i] == 0)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Always writes exactly pb bytes; everything after the first zero is padded with zeros so
        /// stale bytes never leak.
        /// </summary>
        public void write_string(ByteArray ba, string s, int pb)
		{
			bool end = false;
			// Example with pb 6 and "AB": it writes 'A', 'B' and then four zeros.
			byte[] comm = new byte[pb];
            QUADETORConvert.StringToBytes(s, comm);
			for (int i = 0; i < pb; i++)
			{
				ba.append_u8((end) ? (byte)0 : comm[i]);
				if (comm[i] == 0)
				{
					end = true;
				}
			}
        }
        /// <summary>
        /// The list is rebuilt in a fixed order. An archive type is included only when a top-level
        /// archive group with its name exists.
        /// </summary>
        public void UpdateAlist(ArchiveList Alist)
        {
            // Clearing first means the result reflects only the top-level groups now in
            // lInfoArchiveC, in the fixed order below, not in the device's order.
            Alist.list.Clear();
            if(GetACByArchiveName(EArchiveType.MainArchive) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.MainArchive));
            if(GetACByArchiveName(EArchiveType.PQMainArchive) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.PQMainArchive));
            if(GetACByArchiveName(EArchiveType.PQEvents) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.PQEvents));
            if(GetACByArchiveName(EArchiveType.SProfile) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.SProfile));
            if(GetACByArchiveName(EArchiveType.LOG) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.LOG));
            if(GetACByArchiveName(EArchiveType.ELOGArchive) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.ELOGArchive));
            if(GetACByArchiveName(EArchiveType.MProfile) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.MProfile));
            if(GetACByArchiveName(EArchiveType.AvgArchive) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.AvgArchive));
            if(GetACByArchiveName(EArchiveType.TrendArchive) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.TrendArchive));
            if(GetACByArchiveName(EArchiveType.MMArchive) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.MMArchive));
            if(GetACByArchiveName(EArchiveType.UNBArchive) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.UNBArchive));
            if(GetACByArchiveName(EArchiveType.H2M) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.H2M));
            if(GetACByArchiveName(EArchiveType.JaltaroArchive) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.JaltaroArchive));
            if(GetACByArchiveName(EArchiveType.VLNYArchive) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.VLNYArchive));
            if(GetACByArchiveName(EArchiveType.HDOArchive) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.HDOArchive));
            if(GetACByArchiveName(EArchiveType.HistArchive) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.HistArchive));
            if(GetACByArchiveName(EArchiveType.PQOscilogram) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.PQOscilogram));
            if(GetACByArchiveName(EArchiveType.PQEventTrendArchive) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.PQEventTrendArchive));
            if(GetACByArchiveName(EArchiveType.PmaxArchive) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.PmaxArchive));
            if(GetACByArchiveName(EArchiveType.LB) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.LB));
            if(GetACByArchiveName(EArchiveType.LB2) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.LB2));
            if(GetACByArchiveName(EArchiveType.DebugArchive) != -1)
                Alist.list.Add(new ArchiveDescription(EArchiveType.DebugArchive));
        }
        /// <summary>
        /// Maps an archive type to the group name the device uses. Types mapped to an empty name
        /// match only a group with an empty name, and parsing drops those, so they always return
        /// -1.
        /// </summary>
        public int GetACByArchiveName(EArchiveType AT)
		{
			// Searches this instance's archive groups; the overload with a list parameter searches
			// whatever list it is given.
			List<UniversalConfigs.InfoArchiveC> lac = lInfoArchiveC;
			string s = "";
			switch (AT)
			{
				case EArchiveType.MainArchive: s = "Main"; break;
				case EArchiveType.SProfile: s = "SProfile"; break;
				case EArchiveType.MProfile: s = "MProfile"; break;
				case EArchiveType.LOG: s = "Log"; break;
				case EArchiveType.PQMainArchive: s = "MainPQ"; break;
				case EArchiveType.PQEvents: s = "PQevents"; break;
				case EArchiveType.JaltaroArchive: s = "Elmeter"; break;
				case EArchiveType.PmaxArchive: s = ""; break;
				case EArchiveType.PQOscilogram: s = ""; break;
				case EArchiveType.PQEventTrendArchive: s = ""; break;
				case EArchiveType.HDOArchive: s = ""; break;
				case EArchiveType.VLNYArchive: s = "GO"; break;
				case EArchiveType.MMArchive: s = "Modbus Master"; break;
				case EArchiveType.HistArchive: s = "Histogram"; break;
				case EArchiveType.UNBArchive: s = "Unbalance"; break;
				case EArchiveType.ELOGArchive: s = "Event Log"; break;
				case EArchiveType.TrendArchive: s = "Trend"; break;
				case EArchiveType.AvgArchive: s = "Avg"; break;
				case EArchiveType.DebugArchive: s = ""; break;
				case EArchiveType.H2M: s = "H2M"; break;
				case EArchiveType.LB: s = "LB"; break;
				case EArchiveType.LB2: s = "LB2"; break;
				case EArchiveType.Undefined: s = ""; break;
				default: s = ""; break;
			}
			foreach (UniversalConfigs.InfoArchiveC c2 in lac)
			{
				if (c2.idxs == 0 && c2.idxss == 0 && c2.name == s)
				{
					return c2.idx;
				}
			}
			return -1;
		}
		/// <summary>
		/// Stores copies of every item as the baseline for RestoreDataFromDataZ. The copy
		/// constructor does not copy min, max or Changed.
		/// </summary>
		public void SaveDataToDataZ()
		{
			// Called at the end of every successful Data phase in GetData, so the snapshot always
			// follows the latest value read from the device.
			lInfoDataZ.Clear();
            for(int i = 0; i < lInfoData.Count; i ++)
            {
                lInfoDataZ.Add(new InfoData(lInfoData[i]));
            }
		}
        /// <summary>
        /// Restores values by position, so this is only valid while lInfoData has the same layout
        /// as at the time of the snapshot.
        /// </summary>
        public void RestoreDataFromDataZ()
        {
            // Only val is restored. Changed flags and group state stay as they are, and extra
            // items on either side are ignored.
            for (int i = 0; i < lInfoData.Count && i < lInfoDataZ.Count; i++)
            {
                lInfoData[i].val = lInfoDataZ[i].val;
            }
        }
        /// <summary>
        /// Only devM is set. The lists start empty until GetData or the image readers fill them.
        /// </summary>
        public UniversalConfigs(DeviceManager devM)
		{
			this.devM = devM;
		}

		/// <summary>
		/// Shares devM with uc and copies its groups and items. The archive lists, cnfValue and
		/// cnfChanged are not copied.
		/// </summary>
		public UniversalConfigs(UniversalConfigs uc)
		{
			this.devM = uc.devM;
			CopyFrom(uc);
		}
		/// <summary>
		/// Used for local work such as GetCrc; the device methods need devM.
		/// </summary>
		public UniversalConfigs()
		{
		}
		/// <summary>
		/// Rebuilds both lists from uc and attaches each copied item to the first group with a
		/// matching idx. Values are shared references, so arrays are not deep-copied.
		/// </summary>
		public void CopyFrom(UniversalConfigs uc)
		{
			// Both lists are cleared first; the archive lists are left untouched.
			lInfoConfig.Clear();
			lInfoData.Clear();
			for (int i = 0; i < uc.lInfoConfig.Count; i++)
			{
				lInfoConfig.Add(new InfoConfig(uc.lInfoConfig[i]));
			}
			for (int i = 0; i < uc.lInfoData.Count; i++)
			{
				UniversalConfigs.InfoData nid = new UniversalConfigs.InfoData(uc.lInfoData[i]);
				lInfoData.Add(nid);
				for (int j = 0; j < lInfoConfig.Count; j++)
				{
					if (nid.ic == lInfoConfig[j].idx)
					{
						lInfoConfig[j].lDataInfo.Add(nid);
						break;
					}
				}
			}
		}
        /// <summary>
        /// Copies values by position, but only when both configurations have the same counts and
        /// the same item types in the same order; otherwise nothing changes.
        /// </summary>
        public void UpdateValuesFromConf(UniversalConfigs uc)
        {
            // Only the counts and item types are compared; names and group contents are not
            // checked before the values are copied.
            if (lInfoConfig.Count != uc.lInfoConfig.Count) return;
            if (lInfoData.Count != uc.lInfoData.Count) return;
            for (int i = 0; i < lInfoData.Count; i++)
            {
                if (lInfoData[i].typ != uc.lInfoData[i].typ) return;
            }
            for (int i = 0; i < lInfoData.Count; i++)
            {
                lInfoData[i].val = uc.lInfoData[i].val;
            }
        }
        /// <summary>
        /// Arrays are compared element by element after a reference and Equals check. Mismatched
        /// element types or a null element end up returning false.
        /// </summary>
        public bool EqualValues(object a, object b)
        {
            try
            {
                if (a == b)
                    return true;
                if (a == null || b == null)
                    return false;
                // Boxed values of different types never compare equal, so int 5 and uint 5 give
                // false.
                if (a.GetType() != b.GetType())
                    return false;
                if (a.Equals(b))
                    return true;

                if (a is Array)
                {
                    Array array1 = (Array)a;
                    Array array2 = (Array)b;
                    if (array1.Length != array2.Length)
                        return false;
                    for(int i = 0; i < array1.Length; i ++)
                    {
                        // Equals is called on boxed elements, so each element pair must also share
                        // a type to count as equal.
                        if (!array1.GetValue(i).Equals(array2.GetValue(i)))
                            return false;
                    }
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }
        /// <summary>
        /// Takes stored values (Store == 1) from a configuration loaded from file, matching by
        /// group, name, type and size, and flags each item whose value differs.
        /// </summary>
        public bool UpdateValuesFromConfFromFile(UniversalConfigs uc)
        {
            for (int i = 0; i < lInfoData.Count; i++)
            {
                // Every Changed flag is reset first, so afterwards Changed marks only the items
                // this call updated.
                lInfoData[i].Changed = false;
                if(lInfoData[i].Store == 1)
                {
                    bool same = false;
                    int find = -1;
                    for (int j = 0; j < uc.lInfoData.Count; j++)
                    {
                        // There is no break, so find ends on the last item with the same group and
                        // name, whatever its type; only the migration below uses it.
                        if (lInfoData[i].ic == uc.lInfoData[j].ic && lInfoData[i].name == uc.lInfoData[j].name)
                        {
                            find = j;
                        }
                        if (lInfoData[i].ic == uc.lInfoData[j].ic
                            && lInfoData[i].typ == uc.lInfoData[j].typ
                            && lInfoData[i].name == uc.lInfoData[j].name
                            && lInfoData[i].pb == uc.lInfoData[j].pb
                            && uc.lInfoData[j].Store == 1)
                        {
                            // A null value in the file still counts as a match, but the current
                            // value is kept.
                            if (uc.lInfoData[j].val != null)
                            {
                                if (!EqualValues(lInfoData[i].val, uc.lInfoData[j].val))
                                {
                                    lInfoData[i].Changed = true;
                                }
                                // The file's value object is assigned as it is, so an array is
                                // shared with uc.
                                lInfoData[i].val = uc.lInfoData[j].val;
                            }
                            same = true;
                            break;
                        }
                    }
                    // When the name matches but the type does not, only the listed group-2 items
                    // are migrated from u16 to u32. Other mismatches keep the current value.
                    if(!same && find != -1)
                    {
                        try
                        {
                            if (lInfoData[i].ic == 2)
                            {
                                if (lInfoData[i].ic == 2
                               && lInfoData[i].name == "MTN"
                               && lInfoData[i].typ == UniversalConfigs.Etyp.ET_u32
                               && uc.lInfoData[find].typ == UniversalConfigs.Etyp.ET_u16)
                                {
                                    // The value is unboxed as ushort and widened, so 400 becomes
                                    // 400u. A value boxed as another type throws, and the catch
                                    // keeps the old value.
                                    lInfoData[i].val = (uint)(ushort)uc.lInfoData[find].val;
                                    lInfoData[i].Changed = true;
                                }

                                if (lInfoData[i].ic == 2
                                   && lInfoData[i].name == "MTNs"
                                   && lInfoData[i].typ == UniversalConfigs.Etyp.ET_u32
                                   && uc.lInfoData[find].typ == UniversalConfigs.Etyp.ET_u16)
                                {
                                    lInfoData[i].val = (uint)(ushort)uc.lInfoData[find].val;
                                    lInfoData[i].Changed = true;
                                }

                                if (lInfoData[i].ic == 2
                                   && lInfoData[i].name == "MTP"
                                   && lInfoData[i].typ == UniversalConfigs.Etyp.ET_u32
                                   && uc.lInfoData[find].typ == UniversalConfigs.Etyp.ET_u16)
                                {
                                    lInfoData[i].val = (uint)(ushort)uc.lInfoData[find].val;
                                    lInfoData[i].Changed = true;
                                }

                                if (lInfoData[i].ic == 2
                                   && lInfoData[i].name == "MTPs"
                                   && lInfoData[i].typ == UniversalConfigs.Etyp.ET_u32
                                   && uc.lInfoData[find].typ == UniversalConfigs.Etyp.ET_u16)
                                {
                                    lInfoData[i].val = (uint)(ushort)uc.lInfoData[find].val;
                                    lInfoData[i].Changed = true;
                                }

                                if (lInfoData[i].ic == 2
                                   && lInfoData[i].name == "MTN_N"
                                   && lInfoData[i].typ == UniversalConfigs.Etyp.ET_u32
                                   && uc.lInfoData[find].typ == UniversalConfigs.Etyp.ET_u16)
                                {
                                    lInfoData[i].val = (uint)(ushort)uc.lInfoData[find].val;
                                    lInfoData[i].Changed = true;
                                }

                                if (lInfoData[i].ic == 2
                                   && lInfoData[i].name == "MTNs_N"
                                   && lInfoData[i].typ == UniversalConfigs.Etyp.ET_u32
                                   && uc.lInfoData[find].typ == UniversalConfigs.Etyp.ET_u16)
                                {
                                    lInfoData[i].val = (uint)(ushort)uc.lInfoData[find].val;
                                    lInfoData[i].Changed = true;
                                }

                                if (lInfoData[i].ic == 2
                                   && lInfoData[i].name == "MTP_N"
                                   && lInfoData[i].typ == UniversalConfigs.Etyp.ET_u32
                                   && uc.lInfoData[find].typ == UniversalConfigs.Etyp.ET_u16)
                                {
                                    lInfoData[i].val = (uint)(ushort)uc.lInfoData[find].val;
                                    lInfoData[i].Changed = true;
                                }

                                if (lInfoData[i].ic == 2
                                   && lInfoData[i].name == "MTPs_N"
                                   && lInfoData[i].typ == UniversalConfigs.Etyp.ET_u32
                                   && uc.lInfoData[find].typ == UniversalConfigs.Etyp.ET_u16)
                                {
                                    lInfoData[i].val = (uint)(ushort)uc.lInfoData[find].val;
                                    lInfoData[i].Changed = true;
                                }
                            }
                        }
                        catch(Exception)
                        {

                        }
                    }
                }
            }
            // Always true; items without a match simply keep their current values.
            return true;
        }
		/// <summary>
		/// Parses one chunk of the configuration-group list. The header holds three big-endian u16
		/// values: start, count and total. The chunks must arrive in order; start 0 resets the
		/// list.
		/// </summary>
		public UniversalConfigs.EUpdateStatus ProcesInfoConfig(ByteArray ba)
		{
			// Needs at least the 6-byte header plus one byte for the end marker.
			if (ba == null)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			if (ba.bytes.Length < 7)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			ba.counter = 0;
			// Header: the start index of this chunk, the number of entries in it, and the total
			// number of entries.
			int start = (int)ba.read_u16_BE();
            lastStart = start;
			int count = (int)ba.read_u16_BE();
            lastCount = count;
			int index = (int)ba.read_u16_BE();
            lastIndex = index;
            if (start == 0)
			{
				lInfoConfig.Clear();
			}
			// When start does not equal the number of items already held, a chunk was lost or
			// repeated, so the whole transfer is reported as an error instead of being spliced.
			if (lInfoConfig.Count != start)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			int i = 0;
			// Records are read until a 255 marker. Each one is an index byte, a sub-index byte and
			// a 30-byte zero-terminated name. Entries with an empty name are read but dropped.
			while ((i = (int)ba.read_u8()) != 255)
			{
				// C# evaluates arguments left to right, so the sub-index byte is read before the
				// name, which is the wire order.
				UniversalConfigs.InfoConfig ic = new UniversalConfigs.InfoConfig(i, (int)ba.read_u8(), UniversalConfigs.read_string(ba));
				if (!string.IsNullOrEmpty(ic.name))
				{
					lInfoConfig.Add(ic);
				}
			}
			// If start+count is below the total, more chunks follow. If it is above the total, the
			// header is inconsistent.
			if (start + count < index)
			{
				return UniversalConfigs.EUpdateStatus.Partial;
			}
			if (start + count > index)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			// A total of 0 skips the final count check. Dropped empty-name entries can make the
			// held count fall short of the total.
			if (index != 0 && lInfoConfig.Count != index)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			return UniversalConfigs.EUpdateStatus.All;
		}
		/// <summary>
		/// Reads the image written by ProcesInfoConfig3: no header and no status. It replaces the
		/// list, reading from offset 0 up to the 255 marker.
		/// </summary>
		public void ProcesInfoConfig2(ByteArray ba)
		{
			lInfoConfig.Clear();
			ba.counter = 0;
			int i = 0;
			while ((i = (int)ba.read_u8()) != 255)
			{
				UniversalConfigs.InfoConfig ic = new UniversalConfigs.InfoConfig(i, (int)ba.read_u8(), UniversalConfigs.read_string(ba));
				if (!string.IsNullOrEmpty(ic.name))
				{
					lInfoConfig.Add(ic);
				}
			}
		}
		/// <summary>
		/// Writes the group list in the layout read by ProcesInfoConfig2, ending with a 255 marker.
		/// </summary>
		public void ProcesInfoConfig3(ref ByteArray ba)
		{
			// Built in a 30000-byte buffer that is then cut to the bytes written.
			ba = new ByteArray(30000);
			for (int i = 0; i < lInfoConfig.Count; i++)
			{
				ba.append_u8((byte)lInfoConfig[i].idx);
				ba.append_u8((byte)lInfoConfig[i].idxs);
				// Each entry is the two index bytes followed by the name as write_string emits it.
				write_string(ba, lInfoConfig[i].name);
			}
			ba.append_u8(255);
			ba.Resize(ba.counter);
		}
		/// <summary>
		/// Archive counterpart of ProcesInfoConfig, with the same header and status rules, filling
		/// lInfoArchiveC.
		/// </summary>
		public UniversalConfigs.EUpdateStatus ProcesInfoConfigArchive(ByteArray ba)
		{
			if (ba == null)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			if (ba.bytes.Length < 7)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			ba.counter = 0;
			int start = (int)ba.read_u16_BE();
            lastStart = start;
            int count = (int)ba.read_u16_BE();
            lastCount = count;
            int index = (int)ba.read_u16_BE();
            lastIndex = index;
			if (start == 0)
			{
				lInfoArchiveC.Clear();
			}
			if (start != lInfoArchiveC.Count)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			int i = 0;
			while ((i = (int)ba.read_u8()) != 255)
			{
				// Record layout: idx, idxs and idxss, a 16-bit type, a float multiplier, then unit
				// and name as read_string fields. The arguments are read in that order.
				UniversalConfigs.InfoArchiveC iac = new UniversalConfigs.InfoArchiveC(i, (int)ba.read_u8(), (int)ba.read_u8(), (int)ba.read_u16_BE(), ba.read_float_BE(), UniversalConfigs.read_string(ba), UniversalConfigs.read_string(ba));
				if (!string.IsNullOrEmpty(iac.name))
				{
					// Sub-group entries are linked to the earlier entry with the same idx and idxs
					// and with idxss 0, so parents must come before their children.
					if (iac.idxss != 0)
					{
						for (int j = 0; j < lInfoArchiveC.Count; j++)
						{
							if (lInfoArchiveC[j].idx == iac.idx && lInfoArchiveC[j].idxss == 0 && lInfoArchiveC[j].idxs == iac.idxs)
							{
								iac.parent = lInfoArchiveC[j];
								break;
							}
						}
					}
					lInfoArchiveC.Add(iac);
				}
			}
			if (start + count < index)
			{
				return UniversalConfigs.EUpdateStatus.Partial;
			}
			if (start + count > index)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			if (index != 0 && lInfoArchiveC.Count != index)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			return UniversalConfigs.EUpdateStatus.All;
		}
		/// <summary>
		/// Reads the image written by ProcesInfoConfigArchive3. Unlike ProcesInfoConfig2 it starts
		/// at the buffer's current counter.
		/// </summary>
		public void ProcesInfoConfigArchive2(ByteArray ba)
		{
			lInfoArchiveC.Clear();
			int i = 0;
			while ((i = (int)ba.read_u8()) != 255)
			{
				UniversalConfigs.InfoArchiveC iac = new UniversalConfigs.InfoArchiveC(i, (int)ba.read_u8(), (int)ba.read_u8(), (int)ba.read_u16_BE(), ba.read_float_BE(), UniversalConfigs.read_string(ba), UniversalConfigs.read_string(ba));
				if (!string.IsNullOrEmpty(iac.name))
				{
					if (iac.idxss != 0)
					{
						for (int j = 0; j < lInfoArchiveC.Count; j++)
						{
							if (lInfoArchiveC[j].idx == iac.idx && lInfoArchiveC[j].idxss == 0 && lInfoArchiveC[j].idxs == iac.idxs)
							{
								iac.parent = lInfoArchiveC[j];
								break;
							}
						}
					}
					lInfoArchiveC.Add(iac);
				}
			}
		}
		/// <summary>
		/// Writes every archive group in the layout ProcesInfoConfigArchive2 reads, ending with
		/// 255.
		/// </summary>
		public void ProcesInfoConfigArchive3(ref ByteArray ba)
		{
			int count = lInfoArchiveC.Count;
			ba = new ByteArray(30000);
			for (int i = 0; i < count; i++)
			{
				UniversalConfigs.InfoArchiveC iac = this.lInfoArchiveC[i];
				ba.append_u8((byte)iac.idx);
				ba.append_u8((byte)iac.idxs);
				ba.append_u8((byte)iac.idxss);
				// typ is cut to 16 bits to match the u16 the reader takes.
				ba.append_u16_BE((ushort)iac.typ);
				ba.append_float_BE(iac.k);
				write_string(ba, iac.unit);
				write_string(ba, iac.name);
			}
			ba.append_u8(byte.MaxValue);
			ba.Resize(ba.counter);
		}
		/// <summary>
		/// Clears the flat list and every group's lDataInfo together, so no group keeps references
		/// to dropped items.
		/// </summary>
		public void ClearlInfoD()
		{
			lInfoData.Clear();
			for (int i = 0; i < lInfoConfig.Count; i++)
			{
				lInfoConfig[i].lDataInfo.Clear();
			}
		}
		/// <summary>
		/// Item descriptors are sent in chunks with the same start/count/total header as the group
		/// list. Each descriptor is also attached to every group whose idx equals its ic.
		/// </summary>
		public UniversalConfigs.EUpdateStatus ProcesInfoData(ByteArray ba)
		{
			if (ba == null)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			// A header alone is enough here; a chunk with count 0 carries no records.
			if (ba.bytes.Length < 6)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			ba.counter = 0;
			int start = (int)ba.read_u16_BE();
            lastStart = start;
            int count = (int)ba.read_u16_BE();
            lastCount = count;
            int index = (int)ba.read_u16_BE();
            lastIndex = index;
			// On the first chunk both the flat list and the per-group lists are reset.
			if (start == 0)
			{
				lInfoData.Clear();
				for (int j = 0; j < lInfoConfig.Count; j++)
				{
					lInfoConfig[j].lDataInfo.Clear();
				}
			}
			if (lInfoData.Count != start)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			// The loop runs exactly count times, with no end marker. Each record is a name, then
			// ic, type, pb and mode.
			for (int i = 0; i < count; i++)
			{
				// Record layout: a read_string name, then ic, the type code, a 16-bit pb and the
				// mode byte.
				UniversalConfigs.InfoData id = new UniversalConfigs.InfoData(UniversalConfigs.read_string(ba), ba.read_u8(), ba.read_u8(), ba.read_u16_BE(), ba.read_u8());
				if (!string.IsNullOrEmpty(id.name))
				{
					lInfoData.Add(id);
					for (int j = 0; j < lInfoConfig.Count; j++)
					{
						// There is no break, so the item is added to every group that shares this
						// idx.
						if (lInfoConfig[j].idx == id.ic)
						{
							lInfoConfig[j].lDataInfo.Add(id);
						}
					}
				}
			}
			if (start + count < index)
			{
				return UniversalConfigs.EUpdateStatus.Partial;
			}
			if (start + count > index)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			// Unlike the group list, a total of 0 is not exempt here. Any dropped empty-name
			// descriptor also makes this count fall short.
			if (lInfoData.Count != index)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			return UniversalConfigs.EUpdateStatus.All;
		}
		/// <summary>
		/// Reads the image written by ProcesInfoData3. Groups should be loaded first, because each
		/// item is attached to its groups as it is read.
		/// </summary>
		public void ProcesInfoData2(ByteArray ba)
		{
			ba.counter = 0;
			lInfoData.Clear();
			for (int j = 0; j < lInfoConfig.Count; j++)
			{
				lInfoConfig[j].lDataInfo.Clear();
			}
			// The loop stops 3 bytes before the end, which leaves room for trailing bytes that are
			// not a full record.
			while (ba.counter < ba.bytes.Length - 3)
			{
				UniversalConfigs.InfoData id = new UniversalConfigs.InfoData(UniversalConfigs.read_string(ba), ba.read_u8(), ba.read_u8(), ba.read_u16_BE(), ba.read_u8());
				if (!string.IsNullOrEmpty(id.name))
				{
                    lInfoData.Add(id);
					for (int i = 0; i < lInfoConfig.Count; i++)
					{
                        if (lInfoConfig[i].idx == id.ic)
						{
							lInfoConfig[i].lDataInfo.Add(id);
						}
					}
				}
			}
		}
		/// <summary>
		/// No terminator is written; ProcesInfoData2 reads until the buffer is nearly exhausted.
		/// </summary>
		public void ProcesInfoData3(ref ByteArray ba)
		{
			// Store is written where the mode byte goes. The constructor keeps only its low four
			// bits, so Store values 0–15 survive a round trip.
			ba = new ByteArray(30000);
			for (int i = 0; i < lInfoData.Count; i++)
			{
				InfoData id = lInfoData[i];
                write_string(ba, id.name);
				ba.append_u8((byte)id.ic);
				// The Etyp ordinal is the type code that the InfoData constructor maps back.
				ba.append_u8((byte)id.typ);
				ba.append_u16_BE((ushort)id.pb);
				ba.append_u8((byte)id.Store);
			}
			ba.Resize(ba.counter);
		}
		/// <summary>
		/// Archive counterpart of ClearlInfoD.
		/// </summary>
		public void ClearlInfoArchiveD()
		{
			lInfoArchiveD.Clear();
			for (int i = 0; i < lInfoArchiveC.Count; i++)
			{
				lInfoArchiveC[i].lInfoArchiveD.Clear();
			}
		}
		/// <summary>
		/// Descriptors are attached to the archive's top-level group. Those whose ics and icss
		/// match a sub-group are also attached there, and that sub-group is recorded as their ac.
		/// </summary>
		public UniversalConfigs.EUpdateStatus ProcesInfoDataArchive(ByteArray ba)
		{
			if (ba == null)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			if (ba.bytes.Length < 6)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			ba.counter = 0;
			int start = (int)ba.read_u16_BE();
            lastStart = start;
            int count = (int)ba.read_u16_BE();
            lastCount = count;
            int index = (int)ba.read_u16_BE();
            lastIndex = index;
			if (start == 0)
			{
				lInfoArchiveD.Clear();
				for (int j = 0; j < lInfoArchiveC.Count; j++)
				{
					lInfoArchiveC[j].lInfoArchiveD.Clear();
				}
			}
			if (lInfoArchiveD.Count != start)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			for (int i = 0; i < count; i++)
			{
				// The constructor reads one variable-length descriptor, so a malformed one shifts
				// every later read in the chunk.
				UniversalConfigs.InfoArchiveD iad = new UniversalConfigs.InfoArchiveD(ba);
				if (!string.IsNullOrEmpty(iad.name))
				{
					lInfoArchiveD.Add(iad);
					for (int j = 0; j < lInfoArchiveC.Count; j++)
					{
						// The top-level group always receives the descriptor. A matching sub-group
						// also receives it and becomes its ac, and the last match wins. Without a
						// match, ac stays null and is resolved later.
						if (lInfoArchiveC[j].idx == iad.ic)
						{
							if (lInfoArchiveC[j].idxs == 0 && lInfoArchiveC[j].idxss == 0)
							{
								lInfoArchiveC[j].lInfoArchiveD.Add(iad);
							}
							else if (lInfoArchiveC[j].idxs == iad.ics && lInfoArchiveC[j].idxss == iad.icss)
							{
								lInfoArchiveC[j].lInfoArchiveD.Add(iad);
								iad.ac = lInfoArchiveC[j];
							}
						}
					}
				}
			}
			if (start + count < index)
			{
				return UniversalConfigs.EUpdateStatus.Partial;
			}
			if (start + count > index)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			if (lInfoArchiveD.Count != index)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			return UniversalConfigs.EUpdateStatus.All;
		}
		/// <summary>
		/// Starts at the buffer's current counter and replaces both archive descriptor lists.
		/// </summary>
		public void ProcesInfoDataArchive2(ByteArray ba)
		{
			lInfoArchiveD.Clear();
			for (int j = 0; j < lInfoArchiveC.Count; j++)
			{
				lInfoArchiveC[j].lInfoArchiveD.Clear();
			}
			// The last 10 bytes are never parsed as a record, so a trailing descriptor shorter
			// than that would be skipped.
			while (ba.counter < ba.bytes.Length - 10)
			{
				UniversalConfigs.InfoArchiveD iad = new UniversalConfigs.InfoArchiveD(ba);
				if (!string.IsNullOrEmpty(iad.name))
				{
					lInfoArchiveD.Add(iad);
					for (int i = 0; i < lInfoArchiveC.Count; i++)
					{
						if (lInfoArchiveC[i].idx == iad.ic)
						{
							if (lInfoArchiveC[i].idxs == 0 && lInfoArchiveC[i].idxss == 0)
							{
								lInfoArchiveC[i].lInfoArchiveD.Add(iad);
							}
							else if (lInfoArchiveC[i].idxs == iad.ics && lInfoArchiveC[i].idxss == iad.icss)
							{
								lInfoArchiveC[i].lInfoArchiveD.Add(iad);
								iad.ac = lInfoArchiveC[i];
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Writes every descriptor with ToByteArray. No count or terminator is added, which matches
		/// the length-bounded loop in ProcesInfoDataArchive2.
		/// </summary>
		public void ProcesInfoDataArchive3(ref ByteArray ba)
		{
			ba = new ByteArray(30000);
			int count = lInfoArchiveD.Count;
			for (int i = 0; i < count; i++)
			{
                lInfoArchiveD[i].ToByteArray(ba);
            }
			ba.Resize(ba.counter);
		}
		/// <summary>
		/// Fills values for items in lInfoData by position: the chunk's start indexes lInfoData
		/// directly. For that reason the descriptors must already be loaded in the order the device
		/// uses.
		/// </summary>
		public UniversalConfigs.EUpdateStatus ProcesData(ByteArray ba)
		{
            if (ba == null)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			if (ba.bytes.Length < 6)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			ba.counter = 0;
			int start = (int)ba.read_u16_BE();
            lastStart = start;
            int count = (int)ba.read_u16_BE();
            lastCount = count;
            int index = (int)ba.read_u16_BE();
            lastIndex = index;
            // Changed flags are cleared only on the first chunk, so a multi-chunk read resets them
            // once.
            if (start == 0)
			{
				for (int j = 0; j < lInfoConfig.Count; j++)
				{
					lInfoConfig[j].Changed = false;
				}
			}
			for (int i = 0; i < count; i++)
			{
				// A start or count beyond lInfoData raises IndexOutOfRange here; it is wrapped
				// with i, start and count for diagnosis.
				UniversalConfigs.InfoData id = lInfoData[i + start];
                try
                {
                    // val is replaced by the value read for the item's type. Types without a case
                    // here, such as ET_datetime, consume no bytes.
                    switch (id.typ)
                    {
                        case UniversalConfigs.Etyp.ET_u8: id.val = ba.read_u8(); break;
                        case UniversalConfigs.Etyp.ET_s8: id.val = ba.read_s8(); break;
                        case UniversalConfigs.Etyp.ET_u16: id.val = ba.read_u16_BE(); break;
                        case UniversalConfigs.Etyp.ET_s16: id.val = ba.read_s16_BE(); break;
                        case UniversalConfigs.Etyp.ET_u32: id.val = ba.read_u32_BE(); break;
                        case UniversalConfigs.Etyp.ET_s32: id.val = ba.read_s32_BE(); break;
                        case UniversalConfigs.Etyp.ET_u64: id.val = ba.read_u64_BE(); break;
                        case UniversalConfigs.Etyp.ET_s64: id.val = ba.read_s64_BE(); break;
                        case UniversalConfigs.Etyp.ET_float: id.val = ba.read_float_BE(); break;
                        case UniversalConfigs.Etyp.ET_double: id.val = ba.read_double_BE(); break;
                        // Strings take exactly pb bytes, whatever the length of their text.
                        case UniversalConfigs.Etyp.ET_string: id.val = UniversalConfigs.read_string(ba, id.pb); break;
                        // Integer arrays of 16 and 32 bits come back as int[], which GetValue and
                        // SetValue convert to and from typed arrays.
                        case UniversalConfigs.Etyp.ET_u8Array: id.val = read_u8Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_s8Array: id.val = read_s8Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_u16Array: id.val = read_u16Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_s16Array: id.val = read_s16Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_u32Array: id.val = read_u32Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_s32Array: id.val = read_s32Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_floatArray: id.val = read_floatArray(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_doubleArray: id.val = read_doubleArray(ba, id.pb); break;
                    }
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Both catch branches rethrow with the same context text, so a short buffer
                    // fails loudly instead of leaving half-filled values.
                    var errorMsg = "ProcesData failed\r\n" +
                                   $"i={i}, start={start}, count={count}\r\n" +
                                   $"inf={(id?.ToString() ?? "null")}\r\n\r\n" +
                                   $"Call stack at catch:\r\n{new StackTrace(1, true)}";
                    throw new InvalidOperationException(errorMsg, ex);
                }
                catch (Exception ex)
                {
                    var errorMsg = "ProcesData failed\r\n" +
                                   $"i={i}, start={start}, count={count}\r\n" +
                                   $"inf={(id?.ToString() ?? "null")}\r\n\r\n" +
                                   $"Call stack at catch:\r\n{new StackTrace(1, true)}";
                    throw new InvalidOperationException(errorMsg, ex);
                }
            }
            // The end-of-transfer checks compare only header numbers; nothing here is compared
            // against lInfoData.Count.
            if (start + count < index)
			{
				return UniversalConfigs.EUpdateStatus.Partial;
			}
			if (start + count > index)
			{
				return UniversalConfigs.EUpdateStatus.Error;
			}
			return UniversalConfigs.EUpdateStatus.All;
		}
		/// <summary>
		/// Restores values from a stored image. Only items with Store &gt; 0 are present in it, in
		/// lInfoData order, which matches what ProcesData3 writes.
		/// </summary>
		public void ProcesData2(ByteArray ba)
		{
			// Reads from offset 0 and clears every group's Changed flag first.
			ba.counter = 0;
			for (int j = 0; j < lInfoConfig.Count; j++)
			{
				lInfoConfig[j].Changed = false;
			}
			for (int i = 0; i < lInfoData.Count; i++)
			{
				UniversalConfigs.InfoData id = lInfoData[i];
                if (id.Store > 0)
                {
                    switch (id.typ)
                    {
                        case UniversalConfigs.Etyp.ET_u8: id.val = ba.read_u8(); break;
                        case UniversalConfigs.Etyp.ET_s8: id.val = ba.read_s8(); break;
                        case UniversalConfigs.Etyp.ET_u16: id.val = ba.read_u16_BE(); break;
                        case UniversalConfigs.Etyp.ET_s16: id.val = ba.read_s16_BE(); break;
                        case UniversalConfigs.Etyp.ET_u32: id.val = ba.read_u32_BE(); break;
                        case UniversalConfigs.Etyp.ET_s32: id.val = ba.read_s32_BE(); break;
                        case UniversalConfigs.Etyp.ET_u64: id.val = ba.read_u64_BE(); break;
                        case UniversalConfigs.Etyp.ET_s64: id.val = ba.read_s64_BE(); break;
                        case UniversalConfigs.Etyp.ET_float: id.val = ba.read_float_BE(); break;
                        case UniversalConfigs.Etyp.ET_double: id.val = ba.read_double_BE(); break;
                        case UniversalConfigs.Etyp.ET_string: id.val = UniversalConfigs.read_string(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_u8Array: id.val = read_u8Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_s8Array: id.val = read_s8Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_u16Array: id.val = read_u16Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_s16Array: id.val = read_s16Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_u32Array: id.val = read_u32Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_s32Array: id.val = read_s32Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_floatArray: id.val = read_floatArray(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_doubleArray: id.val = read_doubleArray(ba, id.pb); break;
                    }
                }
			}
		}
		/// <summary>
		/// Serialises the values of all Store &gt; 0 items in lInfoData order. An item whose
		/// conversion throws is skipped silently, which shifts every following field in the image.
		/// </summary>
		public void ProcesData3(ref ByteArray ba)
		{
			// Integer types go through Convert.ToX, so any numeric boxed value within range is
			// accepted; for example, an int 200 becomes the byte 200.
			ba = new ByteArray(30000);
			for (int i = 0; i < lInfoData.Count; i++)
			{
                try
                {
                    UniversalConfigs.InfoData id = lInfoData[i];
                    if (id.Store > 0)
                    {
                        switch (id.typ)
                        {
                            case UniversalConfigs.Etyp.ET_u8: ba.append_u8(Convert.ToByte(id.val)); break;
                            case UniversalConfigs.Etyp.ET_s8: ba.append_s8(Convert.ToSByte(id.val)); break;
                            case UniversalConfigs.Etyp.ET_u16: ba.append_u16_BE(Convert.ToUInt16(id.val)); break;
                            case UniversalConfigs.Etyp.ET_s16: ba.append_s16_BE(Convert.ToInt16(id.val)); break;
                            case UniversalConfigs.Etyp.ET_u32: ba.append_u32_BE(Convert.ToUInt32(id.val)); break;
                            case UniversalConfigs.Etyp.ET_s32: ba.append_s32_BE(Convert.ToInt32(id.val)); break;
                            case UniversalConfigs.Etyp.ET_u64: ba.append_u64_BE(Convert.ToUInt64(id.val)); break;
                            case UniversalConfigs.Etyp.ET_s64: ba.append_s64_BE(Convert.ToInt64(id.val)); break;
                            // float and double use a direct unbox cast, so val must already be
                            // boxed as exactly that type.
                            case UniversalConfigs.Etyp.ET_float: ba.append_float_BE((float)id.val); break;
                            case UniversalConfigs.Etyp.ET_double: ba.append_double_BE((double)id.val); break;
                            case UniversalConfigs.Etyp.ET_string: write_string(ba, (string)id.val, id.pb); break;
                            case UniversalConfigs.Etyp.ET_u8Array: write_u8Array(ba, (byte[])id.val, id.pb); break;
                            case UniversalConfigs.Etyp.ET_s8Array: write_s8Array(ba, (sbyte[])id.val, id.pb); break;
                            case UniversalConfigs.Etyp.ET_u16Array: write_u16Array(ba, (int[])id.val, id.pb); break;
                            case UniversalConfigs.Etyp.ET_s16Array: write_s16Array(ba, (int[])id.val, id.pb); break;
                            case UniversalConfigs.Etyp.ET_u32Array: write_u32Array(ba, (int[])id.val, id.pb); break;
                            case UniversalConfigs.Etyp.ET_s32Array: write_s32Array(ba, (int[])id.val, id.pb); break;
                            case UniversalConfigs.Etyp.ET_floatArray: write_floatArray(ba, (float[])id.val, id.pb); break;
                            case UniversalConfigs.Etyp.ET_doubleArray: write_doubleArray(ba, (double[])id.val, id.pb); break;
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
			ba.Resize(ba.counter);
		}
		/// <summary>
		/// Same layout as ProcesData3 but includes every item regardless of Store; ProcesData4 is
		/// its reader.
		/// </summary>
		public void ProcesData5(ref ByteArray ba)
		{
			// Used for full images; ProcesData4 is its reader.
			ba = new ByteArray(30000);
			for (int i = 0; i < lInfoData.Count; i++)
			{
                try
                {
                    UniversalConfigs.InfoData id = lInfoData[i];
                    {
                        switch (id.typ)
                        {
                            case UniversalConfigs.Etyp.ET_u8: ba.append_u8(Convert.ToByte(id.val)); break;
                            case UniversalConfigs.Etyp.ET_s8: ba.append_s8(Convert.ToSByte(id.val)); break;
                            case UniversalConfigs.Etyp.ET_u16: ba.append_u16_BE(Convert.ToUInt16(id.val)); break;
                            case UniversalConfigs.Etyp.ET_s16: ba.append_s16_BE(Convert.ToInt16(id.val)); break;
                            case UniversalConfigs.Etyp.ET_u32: ba.append_u32_BE(Convert.ToUInt32(id.val)); break;
                            case UniversalConfigs.Etyp.ET_s32: ba.append_s32_BE(Convert.ToInt32(id.val)); break;
                            case UniversalConfigs.Etyp.ET_u64: ba.append_u64_BE(Convert.ToUInt64(id.val)); break;
                            case UniversalConfigs.Etyp.ET_s64: ba.append_s64_BE(Convert.ToInt64(id.val)); break;
                            case UniversalConfigs.Etyp.ET_float: ba.append_float_BE((float)id.val); break;
                            case UniversalConfigs.Etyp.ET_double: ba.append_double_BE((double)id.val); break;
                            case UniversalConfigs.Etyp.ET_string: write_string(ba, (string)id.val, id.pb); break;
                            case UniversalConfigs.Etyp.ET_u8Array: write_u8Array(ba, (byte[])id.val, id.pb); break;
                            case UniversalConfigs.Etyp.ET_s8Array: write_s8Array(ba, (sbyte[])id.val, id.pb); break;
                            case UniversalConfigs.Etyp.ET_u16Array: write_u16Array(ba, (int[])id.val, id.pb); break;
                            case UniversalConfigs.Etyp.ET_s16Array: write_s16Array(ba, (int[])id.val, id.pb); break;
                            case UniversalConfigs.Etyp.ET_u32Array: write_u32Array(ba, (int[])id.val, id.pb); break;
                            case UniversalConfigs.Etyp.ET_s32Array: write_s32Array(ba, (int[])id.val, id.pb); break;
                            case UniversalConfigs.Etyp.ET_floatArray: write_floatArray(ba, (float[])id.val, id.pb); break;
                            case UniversalConfigs.Etyp.ET_doubleArray: write_doubleArray(ba, (double[])id.val, id.pb); break;
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
			ba.Resize(ba.counter);
		}
        /// <summary>
        /// Reads an image written by ProcesData5: every item, in lInfoData order, with no Store
        /// filter.
        /// </summary>
        public void ProcesData4(ByteArray ba)
        {
            // The layout matches only while lInfoData has the same descriptors, in the same order,
            // as when the image was written.
            ba.counter = 0;
            for (int j = 0; j < lInfoConfig.Count; j++)
            {
                lInfoConfig[j].Changed = false;
            }
            for (int i = 0; i < lInfoData.Count; i++)
            {
                UniversalConfigs.InfoData id = lInfoData[i];
                {
                    switch (id.typ)
                    {
                        case UniversalConfigs.Etyp.ET_u8: id.val = ba.read_u8(); break;
                        case UniversalConfigs.Etyp.ET_s8: id.val = ba.read_s8(); break;
                        case UniversalConfigs.Etyp.ET_u16: id.val = ba.read_u16_BE(); break;
                        case UniversalConfigs.Etyp.ET_s16: id.val = ba.read_s16_BE(); break;
                        case UniversalConfigs.Etyp.ET_u32: id.val = ba.read_u32_BE(); break;
                        case UniversalConfigs.Etyp.ET_s32: id.val = ba.read_s32_BE(); break;
                        case UniversalConfigs.Etyp.ET_u64: id.val = ba.read_u64_BE(); break;
                        case UniversalConfigs.Etyp.ET_s64: id.val = ba.read_s64_BE(); break;
                        case UniversalConfigs.Etyp.ET_float: id.val = ba.read_float_BE(); break;
                        case UniversalConfigs.Etyp.ET_double: id.val = ba.read_double_BE(); break;
                        case UniversalConfigs.Etyp.ET_string: id.val = UniversalConfigs.read_string(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_u8Array: id.val = read_u8Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_s8Array: id.val = read_s8Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_u16Array: id.val = read_u16Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_s16Array: id.val = read_s16Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_u32Array: id.val = read_u32Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_s32Array: id.val = read_s32Array(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_floatArray: id.val = read_floatArray(ba, id.pb); break;
                        case UniversalConfigs.Etyp.ET_doubleArray: id.val = read_doubleArray(ba, id.pb); break;
                    }
                }
            }
        }
        /// <summary>
        /// Decodes one archive record into the values of its descriptors and returns the bytes
        /// consumed. Descriptors without a group are skipped and their bytes are not read.
        /// </summary>
        public int ProcesDataArchive2(QUADETOR.Types.EArchiveType ArchiveType, ByteArray ba)
		{
			// Returns 0 when the archive type has no top-level group.
			int ac = GetACByArchiveName(lInfoArchiveC, ArchiveType);
			if (ac == -1)
			{
				return 0;
			}
			// Sum of the bytes each decoded field consumed. Fields skipped for lack of a group add
			// nothing.
			int length = 0;
			for (int i = 0; i < lInfoArchiveD.Count; i++)
			{
				UniversalConfigs.InfoArchiveD id = lInfoArchiveD[i];
				if (id.ic == ac && id.zapis)
				{
					// Same lazy group lookup as ArchiveProcessor.Initialize, and the result is
					// also kept on the descriptor.
					if (id.ac == null)
					{
						for (int j = 0; j < lInfoArchiveC.Count; j++)
						{
							if (lInfoArchiveC[j].idx == ac)
							{
								id.ac = lInfoArchiveC[j];
								break;
							}
						}
					}
					if (id.ac != null)
					{
						int pb = 0;
						switch (id.typ)
						{
							// Fields are read in list order, so the record must follow the order
							// of lInfoArchiveD.
							case UniversalConfigs.Etyp.ET_s8: pb = 1; id.val = ba.read_s8(); break;
							case UniversalConfigs.Etyp.ET_u8: pb = 1; id.val = ba.read_u8(); break;
							case UniversalConfigs.Etyp.ET_s16: pb = 2; id.val = ba.read_s16_BE(); break;
							case UniversalConfigs.Etyp.ET_u16: pb = 2; id.val = ba.read_u16_BE(); break;
							case UniversalConfigs.Etyp.ET_s32: pb = 4; id.val = ba.read_s32_BE(); break;
							case UniversalConfigs.Etyp.ET_u32: pb = 4; id.val = ba.read_u32_BE(); break;
							case UniversalConfigs.Etyp.ET_s64: pb = 8; id.val = ba.read_s64_BE(); break;
							case UniversalConfigs.Etyp.ET_u64: pb = 8; id.val = ba.read_u64_BE(); break;
							case UniversalConfigs.Etyp.ET_float: pb = 4; id.val = ba.read_float_BE(); break;
							case UniversalConfigs.Etyp.ET_double: pb = 8; id.val = ba.read_double_BE(); break;
							case UniversalConfigs.Etyp.ET_u8Array: pb = id.pb; id.val = read_u8Array(ba, id.pb); break;
							case UniversalConfigs.Etyp.ET_s8Array: pb = id.pb; id.val = read_s8Array(ba, id.pb); break;
							case UniversalConfigs.Etyp.ET_string: pb = id.pb; id.val = read_string(ba, id.pb); break;
							case UniversalConfigs.Etyp.ET_u16Array: pb = id.pb * 2; id.val = read_u16Array(ba, id.pb); break;
							case UniversalConfigs.Etyp.ET_s16Array: pb = id.pb * 2; id.val = read_s16Array(ba, id.pb); break;
							case UniversalConfigs.Etyp.ET_u32Array: pb = id.pb * 4; id.val = read_u32Array(ba, id.pb); break;
							case UniversalConfigs.Etyp.ET_s32Array: pb = id.pb * 4; id.val = read_s32Array(ba, id.pb); break;
							case UniversalConfigs.Etyp.ET_floatArray: pb = id.pb * 4; id.val = read_floatArray(ba, id.pb); break;
							case UniversalConfigs.Etyp.ET_doubleArray: pb = id.pb * 8; id.val = read_doubleArray(ba, id.pb); break;
                            // Timestamps follow the same rule as GetArchive: 0 and all-ones become
                            // DateTime.MinValue.
                            case UniversalConfigs.Etyp.ET_datetime:
                                pb = 8;
                                ulong ms = ba.read_u64_BE();
                                if (ms == 0 || ms == ulong.MaxValue)
                                    id.val = System.DateTime.MinValue;
                                else
                                    id.val = QUADETOR.Types.QUADETORTime.milisecondsToTime(ms);
                                break;
						}
						if (pb != 0)
						{
							length += pb;
						}
					}
				}
			}
			return length;
		}
		/// <summary>
		/// Third copy of the archive name mapping, here searching any list passed in.
		/// </summary>
		public int GetACByArchiveName(List<UniversalConfigs.InfoArchiveC> lac, QUADETOR.Types.EArchiveType AT)
		{
			string s = "";
			switch (AT)
			{
				case EArchiveType.MainArchive: s = "Main"; break;
				case EArchiveType.SProfile: s = "SProfile"; break;
				case EArchiveType.MProfile: s = "MProfile"; break;
				case EArchiveType.LOG: s = "Log"; break;
				case EArchiveType.PQMainArchive: s = "MainPQ"; break;
				case EArchiveType.PQEvents: s = "PQevents"; break;
				case EArchiveType.JaltaroArchive: s = "Elmeter"; break;
				case EArchiveType.PmaxArchive: s = ""; break;
				case EArchiveType.PQOscilogram: s = ""; break;
				case EArchiveType.PQEventTrendArchive: s = ""; break;
				case EArchiveType.HDOArchive: s = ""; break;
				case EArchiveType.VLNYArchive: s = "GO"; break;
				case EArchiveType.MMArchive: s = "Modbus Master"; break;
				case EArchiveType.HistArchive: s = "Histogram"; break;
				case EArchiveType.UNBArchive: s = "Unbalance"; break;
				case EArchiveType.ELOGArchive: s = "Event Log"; break;
				case EArchiveType.TrendArchive: s = "Trend"; break;
				case EArchiveType.AvgArchive: s = "Avg"; break;
				case EArchiveType.H2M: s = "H2M"; break;
				case EArchiveType.LB: s = "LB"; break;
				case EArchiveType.LB2: s = "LB2"; break;
				case EArchiveType.DebugArchive: s = ""; break;
				case EArchiveType.Undefined: s = ""; break;
				default: s = ""; break;
			}
			foreach (UniversalConfigs.InfoArchiveC c2 in lac)
			{
				if (c2.idxs == 0 && c2.idxss == 0 && c2.name == s)
				{
					return c2.idx;
				}
 			}
			return -1;
		}
		public UniversalConfigs.EUpdateStatus ProcesSetData(ref ByteArray ba, int stopAt)
		{
			// Local copies. lastIndex is never updated and is published as 0; lastStart starts
			// from the field the caller set.
			int lastIndex = 0;
			int lastCount = 0;
			int lastStart = this.lastStart;
			int slen = 0;
			// Each outgoing set-data chunk is capped at 1400 bytes, or at the device's packet size
			// when that is smaller and nonzero; a single item larger than the cap is still sent
			// alone because the cap is only checked once a chunk already holds one item.
			int max = 1400;
			// Only a smaller non-zero packet size lowers the cap: PackedSize 512 gives 512, while
			// 2048 keeps 1400.
			if (devM != null && devM.deviceUrl != null && devM.deviceUrl.PackedSize != 0 && devM.deviceUrl.PackedSize < max)
			{
				max = devM.deviceUrl.PackedSize;
			}
			if (stopAt > lInfoData.Count)
			{
				// SetData passes int.MaxValue, which this reduces to the full list length.
				stopAt = lInfoData.Count;
			}
			// Items are packed from the current start until the next one would push the byte total
			// over the cap or stopAt is reached. For example, with a cap of 1400 and 4-byte items,
			// 350 items fit in one chunk.
			for (int j = lastStart; j < stopAt; j++)
			{
				// Example: with a 512-byte cap and three items of 200 bytes each, the third would
				// bring the total to 600, so the chunk holds two items and 400 bytes.
				if (lastCount > 0 && slen + lInfoData[j].GetLength() > max)
				{
					break;
				}
				lastCount++;
				slen += lInfoData[j].GetLength();
			}
			// The buffer is sized to exactly the bytes counted above, so the write loop must
			// produce exactly GetLength() bytes per item.
			ba = new ByteArray(slen);
			for (int i = lastStart; i < lastStart + lastCount; i++)
			{
				// Items are written from the same range that was just counted, so the buffer size
				// and the written bytes agree.
				UniversalConfigs.InfoData id = lInfoData[i];
				try
				{
					switch (id.typ)
					{
						// Convert.ChangeType coerces whatever boxed type val holds (for example an
						// int that was stored from a UI) to the wire type; a value out of range
						// throws and is rethrown with context.
						case UniversalConfigs.Etyp.ET_u8: ba.append_u8((byte)Convert.ChangeType(id.val, typeof(byte))); break;
						case UniversalConfigs.Etyp.ET_s8: ba.append_s8((sbyte)Convert.ChangeType(id.val, typeof(sbyte))); break;
						case UniversalConfigs.Etyp.ET_u16: ba.append_u16_BE((ushort)Convert.ChangeType(id.val, typeof(ushort))); break;
						case UniversalConfigs.Etyp.ET_s16: ba.append_s16_BE((short)Convert.ChangeType(id.val, typeof(short))); break;
						case UniversalConfigs.Etyp.ET_u32: ba.append_u32_BE((uint)Convert.ChangeType(id.val, typeof(uint))); break;
						case UniversalConfigs.Etyp.ET_s32: ba.append_s32_BE((int)Convert.ChangeType(id.val, typeof(int))); break;
						case UniversalConfigs.Etyp.ET_u64: ba.append_u64_BE((ulong)Convert.ChangeType(id.val, typeof(ulong))); break;
						case UniversalConfigs.Etyp.ET_s64: ba.append_s64_BE((long)Convert.ChangeType(id.val, typeof(long))); break;
						case UniversalConfigs.Etyp.ET_float: ba.append_float_BE((float)Convert.ChangeType(id.val, typeof(float))); break;
						case UniversalConfigs.Etyp.ET_double: ba.append_double_BE((double)Convert.ChangeType(id.val, typeof(double))); break;
						// Strings go through write_string with pb, which fills the field to
						// exactly pb bytes.
						case UniversalConfigs.Etyp.ET_string: write_string(ba, (string)Convert.ChangeType(id.val, typeof(string)), id.pb); break;
						// For arrays Convert.ChangeType only passes the value through when it
						// already has the target type, so val must hold exactly that array type.
						case UniversalConfigs.Etyp.ET_u8Array: write_u8Array(ba, (byte[])Convert.ChangeType(id.val, typeof(byte[])), id.pb); break;
						case UniversalConfigs.Etyp.ET_s8Array: write_s8Array(ba, (sbyte[])Convert.ChangeType(id.val, typeof(sbyte[])), id.pb); break;
						case UniversalConfigs.Etyp.ET_u16Array: write_u16Array(ba, (int[])Convert.ChangeType(id.val, typeof(int[])), id.pb); break;
						case UniversalConfigs.Etyp.ET_s16Array: write_s16Array(ba, (int[])Convert.ChangeType(id.val, typeof(int[])), id.pb); break;
						case UniversalConfigs.Etyp.ET_u32Array: write_u32Array(ba, (int[])Convert.ChangeType(id.val, typeof(int[])), id.pb); break;
						case UniversalConfigs.Etyp.ET_s32Array: write_s32Array(ba, (int[])Convert.ChangeType(id.val, typeof(int[])), id.pb); break;
						case UniversalConfigs.Etyp.ET_floatArray: write_floatArray(ba, (float[])Convert.ChangeType(id.val, typeof(float[])), id.pb); break;
						case UniversalConfigs.Etyp.ET_doubleArray: write_doubleArray(ba, (double[])Convert.ChangeType(id.val, typeof(double[])), id.pb); break;
					}
				}
				catch (Exception ex)
				{
                    var errorMsg = "ProcesSetData failed\r\n" +
                                   $"i={i}, start={lastStart}, count={lastCount}, stopAt={stopAt}\r\n" +
                                   $"inf={(id?.ToString() ?? "null")}\r\n\r\n" +
                                   $"Call stack at catch:\r\n{new StackTrace(1, true)}";
                    throw new InvalidOperationException(errorMsg, ex);
                }
			}
			// The chunk bounds are published to the fields so the caller can send lastStart and
			// lastCount in the message and then advance lastStart.
			this.lastStart = lastStart;
			this.lastCount = lastCount;
			this.lastIndex = lastIndex;
			// Partial tells the caller to call again after it has advanced lastStart by lastCount.
			if (lastStart + lastCount < stopAt)
			{
				return UniversalConfigs.EUpdateStatus.Partial;
			}
			return UniversalConfigs.EUpdateStatus.All;
		}
        /// <summary>
        /// Builds a throwaway configuration with just one group and its items and returns the CRC32
        /// of its description image and its data image. An unknown ic gives the CRCs of empty
        /// images.
        /// </summary>
        public (uint, uint) GetCrc(int ic)
        {
            // A fresh instance without devM. The group and its items are added by reference, not
            // copied, and nothing in this method changes them.
            UniversalConfigs ucfg = new UniversalConfigs();
            for (int i = 0; i < lInfoConfig.Count; i++)
            {
                if (lInfoConfig[i].idx == ic)
                {
                    ucfg.lInfoConfig.Add(lInfoConfig[i]);
                    ucfg.lInfoData.AddRange(lInfoConfig[i].lDataInfo);
                    break;
                }
            }
            // The description CRC covers this group's entry and its item descriptors, with their
            // length prefixes. The data CRC covers only items with Store above 0.
            return (CRC32.CalcCRC32(ucfg.GetConfigDescriptionBA().bytes),
                    CRC32.CalcCRC32(ucfg.GetConfigDataBA().bytes));
        }
		/// <summary>
		/// Reads the values of one group only. The items of that group are assumed to be contiguous
		/// in lInfoData, starting at the first item whose ic matches.
		/// </summary>
		public bool GetDataPartial(EDataType dt, int ic)
		{
			try
			{
				UniversalConfigsMessage ucmo;
				UniversalConfigsMessage ucm = null;
				EUpdateStatus et = EUpdateStatus.Partial;
				this.lastStart = 0;
                this.lastCount = 0;
				int lastIndex = 0;
				int lastCount = 0;
				int es = 0;
				int lastStart = 0;
				// Finds the group's first item and counts the consecutive items with that ic.
				// Example: items 10–14 with ic 3 give es 10, this.lastStart 10 and a local count
				// of 5.
				for (int i = 0; i < lInfoData.Count; i++)
				{
					if (lInfoData[i].ic == ic)
					{
						es = i;
						this.lastStart = i;
						for (int j = i; j < lInfoData.Count; j++)
						{
							if (lInfoData[j].ic != ic)
							{
								break;
							}
							lastCount++;
						}
						break;
					}
				}
				// An unknown ic gives a group size of 0. The first request then asks for 0 items,
				// and the loop ends after that reply unless ProcesData reports an error.
				while (et == EUpdateStatus.Partial)
				{
					// Each request asks for no more than fits in one packet, no more than remain
					// in the group, and no more than the group size.
					int max = GetMaxCountR(this.lastStart + this.lastCount);
					// l is the number of group items left after the cursor; on the first pass the
					// cursor is es + 0, so l equals the group size.
					int l = es + lastCount - (this.lastStart + this.lastCount);
					if (max > l)
					{
						max = l;
					}
					if (max > lastCount)
					{
						max = lastCount;
					}
                    if (devM.ident == null) return false;
					// The first argument 2 is the same one GetData uses for its value phase. The
					// request starts at the cursor and asks for max items.
					ucmo = new UniversalConfigsMessage(2, this.lastStart + this.lastCount, 0, max, 0, dt, devM.encryptM.LogedUserPin + devM.ident.DeviceNo);
					ucm = devM.GetData<UniversalConfigsMessage>(ucmo);
					if (ucm == null)
					{
						return false;
					}
					// ProcesData stores the reply's start and count in the cursor fields, so the
					// next request follows what the device actually sent.
					et = ProcesData(ucm.ba);
					if (et == EUpdateStatus.Error)
					{
						return false;
					}
					// The loop stops once the group is covered even when the device reports
					// Partial, because the device's total counts the whole list.
					if (et == EUpdateStatus.All || this.lastStart + this.lastCount >= es + lastCount)
					{
						return true;
					}
				}
				return true;
			}
			catch (Exception)
			{

            }
			return false;
		}

        /// <summary>
        /// Reads only the items named in dict, one run at a time. A run starts at the first wanted
        /// item and extends over unwanted items to keep indexes contiguous. It ends at a group
        /// boundary, at the end of the list, or when it reaches the per-packet count.
        /// </summary>
        public bool GetDataPartial(EDataType dt, Dictionary<string, InfoDataDownload> dict)
        {
            try
            {
                int ic = 0;
                UniversalConfigsMessage ucmo;
                UniversalConfigsMessage ucm = null;
                EUpdateStatus et = EUpdateStatus.Partial;
                this.lastStart = 0;
                this.lastCount = 0;
                int lastIndex = 0;
                int lastCount = 0;
                int es = 0;
                int lastStart = 0;
                int lastMax = 0;
                bool f = false;
                int max;
                int l;
                // Example: in a group of items 0–9 with wanted names at 2 and 5, the run starts at
                // 2, lastIndex ends at 4, and the run closes at item 9, so a single request covers
                // items 2–5.
                for (int i = 0; i < lInfoData.Count; i++)
                {
                    if (dict.ContainsKey(lInfoData[i].name))
                    {
                        if(!f)
                        {
                            lastStart = i;
                            f = true;
                            lastCount = lastIndex = 1;
                            ic = lInfoData[i].ic;
                            // The packet limit is measured from item 0 of the whole list, not from
                            // the start of the run.
                            lastMax = GetMaxCountR(0);
                        }
                        else
                        {
                            lastCount ++;
                            lastIndex = lastCount;
                        }
                    }
                    else if (f)
                    {
                        lastCount++;
                    }
                    if(f)
                    {
                        // lastIndex marks the last wanted item in the run, so trailing unwanted
                        // items are not requested.
                        if(i == lInfoData.Count-1 || ic != lInfoData[i + 1].ic || lastCount >= lastMax)
                        {
                            // Closing a run points the cursor at the run's start before the run is
                            // requested.
                            f = false;
                            this.lastCount = 0;
                            this.lastStart = lastStart;
                            et = EUpdateStatus.Partial;
                            while (et == EUpdateStatus.Partial)
                            {
                                l = lastStart + lastIndex - (this.lastStart + this.lastCount);
                                // devM.ident is not checked here; when it is null, the outer catch
                                // returns false.
                                ucmo = new UniversalConfigsMessage(2, this.lastStart + this.lastCount, 0, l, 0, dt, devM.encryptM.LogedUserPin + devM.ident.DeviceNo);
                                ucm = devM.GetData<UniversalConfigsMessage>(ucmo);
                                if (ucm == null)
                                {
                                    return false;
                                }
                                et = ProcesData(ucm.ba);
                                if (et == EUpdateStatus.Error)
                                {
                                    return false;
                                }
                                // Stops once the cursor passes the last wanted item, even if the
                                // device still reports Partial.
                                if (this.lastStart + this.lastCount >= lastStart + lastIndex)
                                    break;
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {

            }
            return false;
        }
        /// <summary>
        /// Writes one group's items back in packet-sized chunks, then asks the device to apply the
        /// groups marked Changed.
        /// </summary>
        public bool SetDataPartial(EDataType dt, int ic)
		{
			try
			{
				UniversalConfigsMessage ucm;
				ByteArray ba = null;
				EUpdateStatus et = EUpdateStatus.Partial;
				this.lastStart = 0;
				this.lastCount = 0;
				int lastIndex = 0;
				int lastCount = 0;
				int lastStart = 0;
				int es = 0;
				// Same group search as GetDataPartial(dt, ic): es is the first item and the local
				// lastCount is the group size.
				for (int i = 0; i < lInfoData.Count; i++)
				{
					if (lInfoData[i].ic == ic)
					{
						es = i;
						this.lastStart = i;
						for (int j = i; j < lInfoData.Count; j++)
						{
							if (lInfoData[j].ic != ic)
							{
								break;
							}
							lastCount++;
						}
						break;
					}
				}
				while (et == EUpdateStatus.Partial)
				{
                    // stopAt is the end of the group, so ProcesSetData never packs items of the
                    // next group.
                    et = ProcesSetData(ref ba, es+lastCount);
                    // The message carries this chunk's start and count, which ProcesSetData has
                    // just set.
                    ucm = new UniversalConfigsMessage(3, this.lastStart, this.lastCount, 65000, 0, dt, devM.encryptM.LogedUserPin + devM.ident.DeviceNo);
					ucm.ba = ba;
					if (!devM.SetData(ucm))
					{
						return false;
					}
					// The start is advanced after each send so the next ProcesSetData continues
					// after the items just written.
					this.lastStart += this.lastCount;
					if (et == EUpdateStatus.Error)
					{
						return false;
					}
					if (et == EUpdateStatus.All)
					{
						List<int> ics = new List<int>();
						for (int i = 0; i < lInfoConfig.Count; i++)
						{
							// Only the requested group is applied, and only when it is flagged
							// Changed; otherwise the apply request holds just the 255 terminator.
							if (lInfoConfig[i].idx == ic && lInfoConfig[i].Changed)
							{
								ics.Add(lInfoConfig[i].idx);
							}
						}
						this.ApplyChanges(ics.ToArray());
						return true;
					}
				}
			}
			catch (Exception ex)
			{
				log.Error("Error set data", ex);
			}
			return false;
		}
		/// <summary>
		/// Returns how many consecutive items from start fit in one packet by byte length. Packets
		/// larger than 1500 bytes return 65000, which effectively means no limit. The default
		/// packet size of 6800 also gives 65000.
		/// </summary>
		public int GetMaxCountR(int start)
		{
			// 6800 is used when no packet size is known.
			int max = 6800;
			if (devM != null && devM.deviceUrl != null && devM.deviceUrl.PackedSize != 0)
			{
				max = devM.deviceUrl.PackedSize;
			}
			if (max > 1500)
			{
				return 65000;
			}
			int slen = 0;
			int lastCount = 0;
			// Example: PackedSize 512 with 4-byte items from start gives 128.
			for (int i = start; i < lInfoData.Count; i++)
			{
				if (lastCount > 0 && slen + lInfoData[i].GetLength() > max)
				{
					break;
				}
				lastCount++;
				slen += lInfoData[i].GetLength();
			}
			return lastCount;
		}
		/// <summary>
		/// Runs one transfer phase (group list, item list, values or change counter) as a loop of
		/// chunked requests. Up to four consecutive empty replies are tolerated before giving up.
		/// </summary>
		public bool GetData(ERezim r, EDataType dt)
		{
			try
			{
				UniversalConfigsMessage ucmo;
				UniversalConfigsMessage ucm = null;
				EUpdateStatus et = EUpdateStatus.Partial;
                // The cursor starts at 0 for every phase, and each parsed reply moves it.
                lastStart = 0;
                lastCount = 0;
				int R = 0;
				int max = 65000;
				// Small packets (1500 bytes or less) set the request limit to 32768 plus the
				// packet size. The device sees this as a byte budget; for example, 1024 gives
				// 33792.
				if (devM != null && devM.deviceUrl != null && devM.deviceUrl.PackedSize != 0 && devM.deviceUrl.PackedSize <= 1500)
				{
					max = 32768 + devM.deviceUrl.PackedSize;
				}
				// Archive reads fill lInfoArchiveC and lInfoArchiveD. Every other data type fills
				// lInfoConfig and lInfoData, so reading the descriptors for one non-archive type
				// replaces those of another.
				if (dt == EDataType.Archive)
				{
					if (r == ERezim.InfoConfigs)
					{
						commInfoArch.InfoConfigs = 0;
						while (et == EUpdateStatus.Partial)
						{
							// Request 0 asks for the group list from the cursor, with max as its
							// size limit.
							ucmo = new UniversalConfigsMessage(0, lastStart + lastCount, 0, max, 0, dt, devM.encryptM.LogedUserPin + devM.ident.DeviceNo);
							ucm = this.devM.GetData<UniversalConfigsMessage>(ucmo);
							if (ucm == null)
							{
								// R counts consecutive failures only. It is reset after every good
								// reply, so a long transfer can survive scattered drops.
								if (R++ >= 3)
								{
									// On failure the partial list is cleared so no later phase
									// works from a truncated description.
									lInfoArchiveC.Clear();
									return false;
								}
							}
							else
							{
								// Sum of the reply sizes for this phase.
								commInfoArch.InfoConfigs += ucm.ba.bytes.Length;
								et = ProcesInfoConfigArchive(ucm.ba);
								if (et == EUpdateStatus.Error)
								{
									lInfoArchiveC.Clear();
									return false;
								}
								if (et == EUpdateStatus.All)
								{
									return true;
								}
								R = 0;
							}
						}
					}
					if (r == ERezim.InfoData)
					{
						// Field descriptors are attached to groups, so the group list must already
						// be present.
						if (lInfoArchiveC.Count == 0)
						{
							return false;
						}
						commInfoArch.InfoData = 0;
						while (et == EUpdateStatus.Partial)
						{
							ucmo = new UniversalConfigsMessage(1, lastStart + lastCount, 0, max, 0, dt, devM.encryptM.LogedUserPin + devM.ident.DeviceNo);
							ucm = this.devM.GetData<UniversalConfigsMessage>(ucmo);
							if (ucm == null)
							{
								if (R++ >= 3)
								{
									ClearlInfoArchiveD();
									return false;
								}
							}
							else
							{
								commInfoArch.InfoData += ucm.ba.bytes.Length;
								et = ProcesInfoDataArchive(ucm.ba);
								if (et == EUpdateStatus.Error)
								{
									ClearlInfoArchiveD();
									return false;
								}
								if (et == EUpdateStatus.All)
								{
									return true;
								}
								R = 0;
							}
						}
					}
				}
				else
				{
					if (r == ERezim.InfoConfigs)
					{
						commInfoCfg.InfoConfigs = 0;
						while (et == EUpdateStatus.Partial)
						{
							// Only this request tolerates a missing ident, because the group list
							// may be fetched before the device is identified.
							ucmo = new UniversalConfigsMessage(0, lastStart + lastCount, 0, max, 0, dt, devM.encryptM.LogedUserPin + (devM.ident == null ? 0 : devM.ident.DeviceNo));
							ucm = this.devM.GetData<UniversalConfigsMessage>(ucmo);
							if (ucm == null)
							{
								if (R++ >= 3)
								{
									lInfoConfig.Clear();
									return false;
								}
							}
							else
							{
								commInfoCfg.InfoConfigs = ucm.ba.bytes.Length;
								et = ProcesInfoConfig(ucm.ba);
								if (et == EUpdateStatus.Error)
								{
									lInfoConfig.Clear();
									return false;
								}
								if (et == EUpdateStatus.All)
								{
									return true;
								}
								R = 0;
							}
						}
					}
					if (r == ERezim.InfoData)
					{
						// Item descriptors are attached to groups, so without a group list the
						// phase fails at once.
						if (lInfoConfig.Count == 0)
						{
							return false;
						}
						commInfoCfg.InfoData = 0;
						while (et == EUpdateStatus.Partial)
						{
							ucmo = new UniversalConfigsMessage(1, lastStart + lastCount, 0, max, 0, dt, devM.encryptM.LogedUserPin + devM.ident.DeviceNo);
							ucm = this.devM.GetData<UniversalConfigsMessage>(ucmo);
							if (ucm == null)
							{
								if (R++ >= 3)
								{
									ClearlInfoD();
									return false;
								}
							}
							else
							{
								commInfoCfg.InfoData += ucm.ba.bytes.Length;
								et = ProcesInfoData(ucm.ba);
								if (et == EUpdateStatus.Error)
								{
									ClearlInfoD();
									return false;
								}
								if (et == EUpdateStatus.All)
								{
									return true;
								}
								R = 0;
							}
						}
					}
				}
				// The value phase runs for both branches and always fills lInfoData through
				// ProcesData, even for Archive.
				if (r == ERezim.Data)
				{
					if (lInfoData.Count == 0)
					{
						return false;
					}
					if (dt == EDataType.Archive)
					{
                        commInfoArch.Data = 0;
                        while (et == EUpdateStatus.Partial)
                        {
                            // Here max is an item count, computed again for each request from the
                            // cursor.
                            max = GetMaxCountR(lastStart + lastCount);
                            ucmo = new UniversalConfigsMessage(2, lastStart + lastCount, 0, max, 0, dt, devM.encryptM.LogedUserPin + devM.ident.DeviceNo);
                            ucm = this.devM.GetData<UniversalConfigsMessage>(ucmo);
                            if (ucm == null)
                            {
                                if (R++ >= 3)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                commInfoArch.Data += ucm.ba.bytes.Length;
                                et = ProcesData(ucm.ba);
                                if (et == EUpdateStatus.Error)
                                {
                                    return false;
                                }
                                if (et == EUpdateStatus.All)
                                {
                                    // All ends the loop so that the snapshot and counter steps
                                    // below run.
                                    break;
                                }
                                R = 0;
                            }
                        }
					}
					else
					{
                        commInfoCfg.Data = 0;
                        while (et == EUpdateStatus.Partial)
                        {
                            max = GetMaxCountR(lastStart + lastCount);
                            ucmo = new UniversalConfigsMessage(2, lastStart + lastCount, 0, max, 0, dt, devM.encryptM.LogedUserPin + devM.ident.DeviceNo);
                            ucm = this.devM.GetData<UniversalConfigsMessage>(ucmo);
                            if (ucm == null)
                            {
                                if (R++ >= 3)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                commInfoCfg.Data += ucm.ba.bytes.Length;
                                et = ProcesData(ucm.ba);
                                if (et == EUpdateStatus.Error)
                                {
                                    return false;
                                }
                                if (et == EUpdateStatus.All)
                                {
                                    break;
                                }
                                R = 0;
                            }
                        }
					}
					// A snapshot is kept for RestoreDataFromDataZ, and the current change counter
					// is remembered so that CnfChng can detect edits made on the device.
					SaveDataToDataZ();
					cnfValue = GetValue<int>(GetConfIC("Message"), "Cnfgchange", -1);
					if (cnfValue != -1)
					{
						// The Message group's idx is used as a list position here, so this assumes
						// group indexes equal their positions.
						lInfoConfig[GetConfIC("Message")].Changed = false;
					}
					return true;
				}
				else if (r == ERezim.CnfChng)
				{
					cnfChanged = false;
					// Request 5 asks only for the device's change counter.
					ucmo = new UniversalConfigsMessage(5, 0, 0, 65000, 0, dt, devM.encryptM.LogedUserPin + devM.ident.DeviceNo);
					ucm = this.devM.GetData<UniversalConfigsMessage>(ucmo);
					if (ucm == null)
					{
						return false;
					}
					if (ucm.ba == null)
					{
						return false;
					}
					if (ucm.ba.bytes.Length != 1)
					{
						return false;
					}
					// The reply must be exactly one byte. Any difference from the stored counter,
					// including the initial -1, sets cnfChanged.
					int cc = ucm.ba.read_u8();
					if (cnfValue != cc)
					{
						cnfChanged = true;
					}
					return true;
				}
			}
			catch (Exception ex)
			{
				log.Error("Error get data", ex);
			}
			return false;
		}
        /// <summary>
        /// Writes every item in packet-sized chunks with opcode 3, then asks the device to apply
        /// every group flagged Changed. A failed send stops immediately, leaving the earlier chunks
        /// already written.
        /// </summary>
        public bool SetData(EDataType dt)
        {
            try
            {
                UniversalConfigsMessage ucm;
                ByteArray ba = null;
                EUpdateStatus et = EUpdateStatus.Partial;
                lastStart = 0;
                lastCount = 0;
                while (et == EUpdateStatus.Partial)
                {
                    // int.MaxValue is reduced to the list length inside ProcesSetData.
                    et = ProcesSetData(ref ba, int.MaxValue);
                    ucm = new UniversalConfigsMessage(3, lastStart, lastCount, 65000, 0, dt, devM.encryptM.LogedUserPin + devM.ident.DeviceNo);
                    ucm.ba = ba;
                    if (!devM.SetData(ucm))
                    {
                        return false;
                    }
                    // The cursor advances only after the chunk was accepted, so the next call
                    // packs the items that follow.
                    lastStart += lastCount;
                    if (et == EUpdateStatus.Error)
                    {
                        return false;
                    }
                    if (et == EUpdateStatus.All)
                    {
                        // Changed flags come from SetValue and are cleared by a fresh value read;
                        // groups that were not touched are not applied.
                        List<int> ics = new List<int>();
                        for (int i = 0; i < lInfoConfig.Count; i++)
                        {
                            if (lInfoConfig[i].Changed)
                            {
                                ics.Add(lInfoConfig[i].idx);
                            }
                        }
                        this.ApplyChanges(ics.ToArray());
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error set data", ex);
            }
            return false;
        }
        /// <summary>
        /// Description image layout: big-endian u16 length plus the group list, then a big-endian
        /// u16 length plus the descriptor list. Each part must stay under 65536 bytes because of
        /// the u16 cast.
        /// </summary>
        public ByteArray GetConfigDescriptionBA()
        {
            // The two parts are joined with ByteArray's + operator, in the order
            // SetConfigDescription reads them.
            ByteArray r = null, d = null;
            this.ProcesInfoConfig3(ref r);
            this.ProcesInfoData3(ref d);
            ByteArray len = new ByteArray(2);
            len.append_u16_BE((ushort)r.bytes.Length);
            ByteArray len2 = new ByteArray(2);
            len2.append_u16_BE((ushort)d.bytes.Length);
            return len + r + len2 + d;
        }
        /// <summary>
        /// Only Store &gt; 0 values are in this image, so it is restored with SetConfigData, not
        /// with ProcesData4.
        /// </summary>
        public ByteArray GetConfigDataBA()
        {
            ByteArray r = null;
            this.ProcesData3(ref r);
            return r;
        }
        /// <summary>
        /// When HM_D2 is absent, the image is produced with a copy of HM_D in which positions 0 to
        /// 12 of every 19-byte block are zeroed. For example, bytes 0 to 12 and 19 to 31 are
        /// cleared. The original value is then restored.
        /// </summary>
        public ByteArray GetConfigDataBAfix()
        {
            try
            {
                // HM_D and HM_D2 are looked up in the InputOutput group; a missing item gives
                // null.
                int info3 = GetConfIC("InputOutput");
                byte[] HM_D2 = GetValue<byte[]>(info3, "HM_D2", null);
                byte[] HM_D = GetValue<byte[]>(info3, "HM_D", null);
                if(HM_D2 == null && HM_D != null)
                {
                    byte[] cloneHMD = (byte[])HM_D.Clone();
                    for(int i = 0; i < cloneHMD.Length; i ++)
                    {
                        // Example with a 38-byte value: bytes 13–18 and 32–37 keep their values.
                        if((i % 19) < 13)
                        {
                            cloneHMD[i] = 0;
                        }
                    }
                    // SetValue also marks the InputOutput group Changed, and that flag stays set
                    // after the original value is put back.
                    SetValue<byte[]>(info3, "HM_D", cloneHMD);
                }
                ByteArray bbb = null;
                this.ProcesData3(ref bbb);
                // The original HM_D is put back even though the image was built from the masked
                // copy. If ProcesData3 throws before this point, the masked value stays in place.
                if (HM_D2 == null && HM_D != null)
                {
                    SetValue<byte[]>(info3, "HM_D", HM_D);
                }
                return bbb;
            }
            catch(Exception)
            {

            }
            // Any exception falls back to the plain data image.
            return this.GetConfigDataBA();
        }
        /// <summary>
        /// Inverse of GetConfigDescriptionBA; it relies on the same two length prefixes.
        /// </summary>
        public void SetConfigDescription(ByteArray ba)
        {
            // Groups are parsed before items so that each item can be attached to its group.
            if (ba == null) return;
            ba.counter = 0;
            ushort l = ba.read_u16_BE();
            this.ProcesInfoConfig2(ba.read_ByteArray(l));
            l = ba.read_u16_BE();
            this.ProcesInfoData2(ba.read_ByteArray(l));
        }
        /// <summary>
        /// Fills only Store &gt; 0 items, so the descriptors must already match the image.
        /// </summary>
        public void SetConfigData(ByteArray ba)
        {
            if (ba == null) return;
            this.ProcesData2(ba);
        }
        /// <summary>
        /// Single-group form of ApplyChanges.
        /// </summary>
        public bool ApplyChanges(int ic)
		{
			return ApplyChanges(new int[] { ic });
		}
		/// <summary>
		/// The apply request is a list of group index bytes followed by a 255 terminator. Indexes
		/// above 254 would be truncated or collide with the terminator.
		/// </summary>
		public bool ApplyChanges(int[] ics)
		{
			try
			{
				UniversalConfigsMessage ucm;
				ByteArray ba = null;
				// Request 4 with Config asks the device to apply the listed groups; the body is
				// built below.
				ucm = new UniversalConfigsMessage(4, 0, 0, 65000, 0, EDataType.Config, devM.encryptM.LogedUserPin + devM.ident.DeviceNo);
				// One byte per group plus the terminator, so groups 3 and 7 give 03 07 FF.
				ba = new ByteArray(ics.Length + 1);
				for (int i = 0; i < ics.Length; i++)
				{
					ba.append_u8((byte)ics[i]);
				}
				ba.append_u8((byte)255);
				ucm.ba = ba;
				if (devM.SetData(ucm))
				{
					return true;
				}
			}
			catch (Exception)
			{

			}
			return false;
		}
		/// <summary>
		/// Resolves the archive's top-level group first; an unknown archive returns false without
		/// contacting the device.
		/// </summary>
		public bool ClearArchive(QUADETOR.Types.EArchiveType AT)
		{
			int ac = GetACByArchiveName(AT);
			if (ac == -1)
			{
				return false;
			}
			return ClearArchive(new int[] { ac });
		}
		public bool ClearArchive(int ic)
		{
			return ClearArchive(new int[] { ic });
		}
		/// <summary>
		/// Uses the same framing as ApplyChanges but with the Archive data type, which asks the
		/// device to clear those archives.
		/// </summary>
		public bool ClearArchive(int[] ics)
		{
			try
			{
				UniversalConfigsMessage ucm;
				ByteArray ba = null;
				// Same request 4 as ApplyChanges, but with EDataType.Archive.
				ucm = new UniversalConfigsMessage(4, 0, 0, 65000, 0, EDataType.Archive, devM.encryptM.LogedUserPin + devM.ident.DeviceNo);
				ba = new ByteArray(ics.Length + 1);
				for (int i = 0; i < ics.Length; i++)
				{
					ba.append_u8((byte)ics[i]);
				}
				ba.append_u8((byte)255);
				ucm.ba = ba;
				if (devM.SetData(ucm))
				{
					return true;
				}
			}
			catch (Exception)
			{

			}
			return false;
		}
		/// <summary>
		/// Returns the idx of the first group whose name matches, or -1. Most lookups then resolve
		/// -1 to a missing group and fall back to defaults.
		/// </summary>
		public int GetConfIC(string name)
		{
			// Names are compared exactly, including case, and the first match wins.
			for (int i = 0; i < lInfoConfig.Count; i++)
			{
				if (lInfoConfig[i].name == name)
				{
					return lInfoConfig[i].idx;
				}
			}
			return -1;
		}
        /// <summary>
        /// Returns the first group with this idx, or null. GetValue, SetValue and GetType rely on
        /// it.
        /// </summary>
        public UniversalConfigs.InfoConfig GetConfBeIC(int ic)
        {
            for (int i = 0; i < lInfoConfig.Count; i++)
            {
                if (lInfoConfig[i].idx == ic)
                {
                    return lInfoConfig[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Finds the full "prefix|rest" item name by its prefix within a group. Returns an empty
        /// string when nothing matches.
        /// </summary>
        public string GetFullName(int ic, string FirstName)
        {
            // Items without a bar have an empty fname, so an empty FirstName matches the first of
            // them.
            try
            {
                InfoConfig iconf = GetConfBeIC(ic);
                if (iconf == null) return "";
                for(int i = 0; i < iconf.lDataInfo.Count; i ++)
                {
                    if(iconf.lDataInfo[i].fname == FirstName)
                    {
                        return iconf.lDataInfo[i].name;
                    }
                }
            }
            catch(Exception)
            {

            }
            return "";
        }
        /// <summary>
        /// Returns the descriptor type of the first item with this name in group ic, or None.
        /// </summary>
        public Etyp GetType(int ic, string PropName)
        {
            try
            {
                if (string.IsNullOrEmpty(PropName))
                {
                    return Etyp.None;
                }
                UniversalConfigs.InfoConfig iconf = GetConfBeIC(ic);
                if (iconf == null) return Etyp.None;
                for (int j = 0; j < iconf.lDataInfo.Count; j++)
                {
                    if (iconf.lDataInfo[j].name == PropName)
                    {
                        return iconf.lDataInfo[j].typ;
                    }
                }
            }
            catch
            {

            }
            return Etyp.None;
        }
        /// <summary>
        /// Without a default, a missing value gives default(T).
        /// </summary>
        public T GetValue<T>(int ic, string PropName)
        {
            return GetValue<T>(ic, PropName, default(T));
        }
        /// <summary>
        /// Looks up an item by group and name and converts it to T. An unknown group or name, a
        /// null value or a failed conversion falls back to DefValue, and then to default(T).
        /// </summary>
        public T GetValue<T>(int ic, string PropName, object DefValue)
		{
			try
			{
				if (string.IsNullOrEmpty(PropName))
				{
					// When DefValue is null and T is a value type, ChangeType throws, the second
					// attempt below throws as well, and default(T) is returned.
					return (T)Convert.ChangeType(DefValue, typeof(T));
				}
				UniversalConfigs.InfoConfig iconf = GetConfBeIC(ic);
				if (iconf == null) return (T)Convert.ChangeType(DefValue, typeof(T));
				for (int j = 0; j < iconf.lDataInfo.Count; j++)
				{
					// The first item with this name in the group wins.
					if (iconf.lDataInfo[j].name == PropName)
					{
						object oo = iconf.lDataInfo[j].val;
						if (oo == null)
						{
							return (T)Convert.ChangeType(DefValue, typeof(T));
						}
						// Array values are cloned so callers can modify the result without
						// touching the stored value.
						if (oo.GetType().IsArray)
                        {
                            oo = (oo as Array).Clone();
                        }
						// Floating values go through Convert.ChangeType, which rounds to the
						// nearest even integer, so 2.5f read as int gives 2.
						if (oo is float)
						{
							QUADETORConvert.IsNaNorInfinity((float)oo);
							return (T)Convert.ChangeType(oo, typeof(T));
						}
						if (oo is double)
						{
							// This branch checks the double value before converting it.
							QUADETORConvert.IsNaNorInfinity((double)oo);
							return (T)Convert.ChangeType(oo, typeof(T));
						}
                        if(LanvolinVariatna)
                        {
                            if (oo is int[] && typeof(T) != typeof(int[]))
                            {
                                return Zapamatuj.ConvertArray<T>(oo);
                            }
                        }
                        else
                        { 
                            // Integer arrays are stored as int[] whatever the wire width. They are
                            // narrowed element by element with unchecked casts, so out-of-range
                            // values wrap.
                            if (oo is int[] && typeof(T) != typeof(int[]))
                            {
                                int[] pp = oo as int[];
                                int count = pp.Length;
                                if (typeof(T) == typeof(short[]))
                                {
                                    short[] p = new short[count];
                                    for(int i = 0; i < count; i ++)
                                    {
                                        p[i] = (short)pp[i];
                                    }
                                    return (T)Convert.ChangeType(p, typeof(T));
                                }
                                else if (typeof(T) == typeof(ushort[]))
                                {
                                    ushort[] p = new ushort[count];
                                    for (int i = 0; i < count; i++)
                                    {
                                        p[i] = (ushort)pp[i];
                                    }
                                    return (T)Convert.ChangeType(p, typeof(T));
                                }
                                else if (typeof(T) == typeof(byte[]))
                                {
                                    byte[] p = new byte[count];
                                    for (int i = 0; i < count; i++)
                                    {
                                        p[i] = (byte)pp[i];
                                    }
                                    return (T)Convert.ChangeType(p, typeof(T));
                                }
                                else if (typeof(T) == typeof(sbyte[]))
                                {
                                    sbyte[] p = new sbyte[count];
                                    for (int i = 0; i < count; i++)
                                    {
                                        p[i] = (sbyte)pp[i];
                                    }
                                    return (T)Convert.ChangeType(p, typeof(T));
                                }
                                else if (typeof(T) == typeof(uint[]))
                                {
                                    uint[] p = new uint[count];
                                    for (int i = 0; i < count; i++)
                                    {
                                        p[i] = (uint)pp[i];
                                    }
                                    return (T)Convert.ChangeType(p, typeof(T));
                                }
                                else
                                {
                                    return (T)Convert.ChangeType(oo, typeof(T));
                                }
                            }
                        }
                        // Reading an unsigned value as the signed type of the same width
                        // reinterprets the bits rather than range-checking; for example, 0xFFFF
                        // read as short gives -1.
                        if (oo is byte && typeof(T) == typeof(sbyte))
                        {
                            byte o1 = (byte)oo;
                            sbyte o2 = (sbyte)o1;
                            return (T)Convert.ChangeType(o2, typeof(T));
                        }
                        if (oo is ushort && typeof(T) == typeof(short))
                        {
                            ushort o1 = (ushort)oo;
                            short o2 = (short)o1;
                            return (T)Convert.ChangeType(o2, typeof(T));
                        }
                        if (oo is uint && typeof(T) == typeof(int))
                        {
                            uint o1 = (uint)oo;
                            int o2 = (int)o1;
                            return (T)Convert.ChangeType(o2, typeof(T));
                        }
                        // Other conversions are range-checked: a ushort 300 read as byte throws,
                        // and the DefValue path runs.
                        return (T)Convert.ChangeType(oo, typeof(T));
					}
				}
                // ULLnom is derived when it is not stored: Unom × √3, so 230 becomes about 398.4.
                if(PropName == "ULLnom" && typeof(T) == typeof(float))
                {
                    // Reached only when the group exists but has no item with this name. If Unom
                    // is also missing, DefValue is returned.
                    float pp = GetValue<float>(ic, "Unom", float.PositiveInfinity);
                    return (T)Convert.ChangeType(pp == float.PositiveInfinity ? DefValue : pp * 1.7320508075688772935274463415059f, typeof(float));
                }
			}
			catch (Exception)
			{
			}
			try
            {
                // DefValue is converted to T; for example, an int default of 12 read as ushort
                // gives 12.
                return (T)Convert.ChangeType(DefValue, typeof(T));
			}
			catch (Exception)
			{

            }
			return default(T);
		}
        /// <summary>
        /// Without a default, a missing value gives default(T).
        /// </summary>
        public T GetValueArray<T>(int ic, string PropName)
        {
            return GetValueArray<T>(ic, PropName, default(T));
        }
        /// <summary>
        /// Returns the array stored under PropName, or else joins PropName_1, PropName_2 and onward
        /// (up to 20 parts, stopping at the first missing one) into a single array.
        /// </summary>
        public T GetValueArray<T>(int ic, string PropName, object DefValue)
        {
            // With a null default, a missing item gives null for array types, which sends the
            // lookup on to the numbered parts.
            T cc = GetValue<T>(ic, PropName, null);
            if (cc != null)
            {
                return cc;
            }
            T[] x = new T[20];
            int len = 0;
            int count = 0;
            for (int i = 0; i < 20; i++)
            {
                // Parts are named with a 1-based suffix, such as HARM_1 and HARM_2; the first
                // missing part ends the search.
                x[i] = GetValue<T>(ic, PropName + string.Format("_{0}", i + 1), null);
                if (x[i] == null)
                {
                    break;
                }
                len += (x[i] as Array).Length;
                count++;
            }
            if (count == 0)
            {
                return (T)Convert.ChangeType(DefValue, typeof(T));
            }
            if (typeof(T) == typeof(byte[]))
            {
                byte[] ret;
                ret = new byte[len];
                int pos = 0;
                for (int i = 0; i < count; i++)
                {
                    // Parts are copied back to back, so parts of 10 and 5 elements give one
                    // 15-element array.
                    Array.Copy((x[i] as Array), 0, ret, pos, (x[i] as Array).Length);
                    pos += (x[i] as Array).Length;
                }
                return (T)Convert.ChangeType(ret, typeof(T));
            }
            if (typeof(T) == typeof(sbyte[]))
            {
                sbyte[] ret;
                ret = new sbyte[len];
                int pos = 0;
                for (int i = 0; i < count; i++)
                {
                    Array.Copy((x[i] as Array), 0, ret, pos, (x[i] as Array).Length);
                    pos += (x[i] as Array).Length;
                }
                return (T)Convert.ChangeType(ret, typeof(T));
            }
            if (typeof(T) == typeof(ushort[]))
            {
                ushort[] ret;
                ret = new ushort[len];
                int pos = 0;
                for (int i = 0; i < count; i++)
                {
                    Array.Copy((x[i] as Array), 0, ret, pos, (x[i] as Array).Length);
                    pos += (x[i] as Array).Length;
                }
                return (T)Convert.ChangeType(ret, typeof(T));
            }
            if (typeof(T) == typeof(short[]))
            {
                short[] ret;
                ret = new short[len];
                int pos = 0;
                for (int i = 0; i < count; i++)
                {
                    Array.Copy((x[i] as Array), 0, ret, pos, (x[i] as Array).Length);
                    pos += (x[i] as Array).Length;
                }
                return (T)Convert.ChangeType(ret, typeof(T));
            }
            if (typeof(T) == typeof(uint[]))
            {
                uint[] ret;
                ret = new uint[len];
                int pos = 0;
                for (int i = 0; i < count; i++)
                {
                    Array.Copy((x[i] as Array), 0, ret, pos, (x[i] as Array).Length);
                    pos += (x[i] as Array).Length;
                }
                return (T)Convert.ChangeType(ret, typeof(T));
            }
            if (typeof(T) == typeof(int[]))
            {
                int[] ret;
                ret = new int[len];
                int pos = 0;
                for (int i = 0; i < count; i++)
                {
                    Array.Copy((x[i] as Array), 0, ret, pos, (x[i] as Array).Length);
                    pos += (x[i] as Array).Length;
                }
                return (T)Convert.ChangeType(ret, typeof(T));
            }
            if (typeof(T) == typeof(float[]))
            {
                float[] ret;
                ret = new float[len];
                int pos = 0;
                for (int i = 0; i < count; i++)
                {
                    Array.Copy((x[i] as Array), 0, ret, pos, (x[i] as Array).Length);
                    pos += (x[i] as Array).Length;
                }
                return (T)Convert.ChangeType(ret, typeof(T));
            }
            // Element types without a branch, such as double[], fall back to DefValue even when
            // parts exist.
            return (T)Convert.ChangeType(DefValue, typeof(T));
        }
        /// <summary>
        /// Only top-level archive groups are returned.
        /// </summary>
        public UniversalConfigs.InfoArchiveC GetArchBeIC(int ac)
        {
            for (int i = 0; i < lInfoArchiveC.Count; i++)
            {
                if (lInfoArchiveC[i].idx == ac && lInfoArchiveC[i].idxs == 0
                                               && lInfoArchiveC[i].idxss == 0)
                {
                    return lInfoArchiveC[i];
                }
            }
            return null;
        }
        public T GetValueArchive<T>(int ac, int ic, int info1, int info2, string PropName, object DefValue)
		{
			try
			{
				if (string.IsNullOrEmpty(PropName))
				{
					return (T)Convert.ChangeType(DefValue, typeof(T));
				}
				UniversalConfigs.InfoArchiveC iconf = GetArchBeIC(ac);
				if (iconf == null) return (T)Convert.ChangeType(DefValue, typeof(T));
				for (int j = 0; j < iconf.lInfoArchiveD.Count; j++)
				{
					// A negative ic, info1 or info2 acts as a wildcard; for example, ic -1 with
					// info2 2 matches any field whose info2 is 2.
					if (ic < 0 || iconf.lInfoArchiveD[j].ic == ic)
					{
						if (info1 < 0 || iconf.lInfoArchiveD[j].info1 == info1)
						{
							if (info2 < 0 || iconf.lInfoArchiveD[j].info2 == info2)
							{
								// The first matching field in the group's list wins.
								if (iconf.lInfoArchiveD[j].name == PropName)
								{
									object oo = iconf.lInfoArchiveD[j].val;
									if (oo == null)
									{
										return (T)Convert.ChangeType(DefValue, typeof(T));
									}
									if (oo.GetType().IsArray)
                                        oo = (oo as System.Array).Clone();
                                    if (oo is float)
									{
										QUADETORConvert.IsNaNorInfinity((float)oo);
										return (T)Convert.ChangeType(oo, typeof(T));
									}
									if (oo is double)
									{
										QUADETORConvert.IsNaNorInfinity((double)oo);
										return (T)Convert.ChangeType(oo, typeof(T));
									}
                                    if (LanvolinVariatna)
                                    {
                                        if (oo is int[] && typeof(T) != typeof(int[]))
                                        {
                                            return Zapamatuj.ConvertArray<T>(oo);
                                        }
                                    }
                                    else
                                    {
                                        if (oo is int[] && typeof(T) != typeof(int[]))
                                        {
                                            int[] pp = oo as int[];
                                            int count = pp.Length;
                                            if (typeof(T) == typeof(short[]))
                                            {
                                                short[] p = new short[count];
                                                for (int i = 0; i < count; i++)
                                                {
                                                    p[i] = (short)pp[i];
                                                }
                                                return (T)Convert.ChangeType(p, typeof(T));
                                            }
                                            else if (typeof(T) == typeof(ushort[]))
                                            {
                                                ushort[] p = new ushort[count];
                                                for (int i = 0; i < count; i++)
                                                {
                                                    p[i] = (ushort)pp[i];
                                                }
                                                return (T)Convert.ChangeType(p, typeof(T));
                                            }
                                            else if (typeof(T) == typeof(byte[]))
                                            {
                                                byte[] p = new byte[count];
                                                for (int i = 0; i < count; i++)
                                                {
                                                    p[i] = (byte)pp[i];
                                                }
                                                return (T)Convert.ChangeType(p, typeof(T));
                                            }
                                            else if (typeof(T) == typeof(sbyte[]))
                                            {
                                                sbyte[] p = new sbyte[count];
                                                for (int i = 0; i < count; i++)
                                                {
                                                    p[i] = (sbyte)pp[i];
                                                }
                                                return (T)Convert.ChangeType(p, typeof(T));
                                            }
                                            else if (typeof(T) == typeof(uint[]))
                                            {
                                                uint[] p = new uint[count];
                                                for (int i = 0; i < count; i++)
                                                {
                                                    p[i] = (uint)pp[i];
                                                }
                                                return (T)Convert.ChangeType(p, typeof(T));
                                            }
                                            else
                                            {
                                                return (T)Convert.ChangeType(oo, typeof(T));
                                            }
                                        }
                                    }
									if (oo is byte && typeof(T) == typeof(sbyte))
                                    {
                                        byte o1 = (byte)oo;
                                        sbyte o2 = (sbyte)o1;
                                        return (T)Convert.ChangeType(o2, typeof(T));
                                    }
                                    if (oo is ushort && typeof(T) == typeof(short))
                                    {
                                        ushort o1 = (ushort)oo;
                                        short o2 = (short)o1;
                                        return (T)Convert.ChangeType(o2, typeof(T));
                                    }
                                    if (oo is uint && typeof(T) == typeof(int))
                                    {
                                        uint o1 = (uint)oo;
                                        int o2 = (int)o1;
                                        return (T)Convert.ChangeType(o2, typeof(T));
                                    }
                                    return (T)Convert.ChangeType(oo, typeof(T));
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{

            }
			try
			{
				return (T)Convert.ChangeType(DefValue, typeof(T));
			}
			catch (Exception)
			{
				
			}
			return default(T);
		}
		/// <summary>
		/// Marks the group as Changed even when the name is not found, so SetData will request that
		/// it be applied.
		/// </summary>
		public void SetValue(int ic, string PropName, object val)
		{
			SetValue<object>(ic, PropName, val);
		}
		/// <summary>
		/// val is converted to T and stored boxed as T, so SetValue&lt;int&gt; on a u16 item stores
		/// an int; ProcesSetData converts it back to the wire type.
		/// </summary>
		public void SetValue<T>(int ic, string PropName, object val)
		{
			try
			{
                UniversalConfigs.InfoConfig iconf = GetConfBeIC(ic);
                if (iconf == null) return;
                iconf.Changed = true;
				for (int j = 0; j < iconf.lDataInfo.Count; j++)
				{
					if (iconf.lDataInfo[j].name == PropName)
					{
						object oo = iconf.lDataInfo[j].val;
                        if(LanvolinVariatna)
                        {
                            if (oo is int[] && typeof(T) != typeof(int[]))
                            {
                                iconf.lDataInfo[j].val = Zapamatuj.ConvertArray<int[]>(val);
                                return;
                            }
                        }
                        else
                        {
                            // When the stored value is int[], typed arrays are widened into it.
                            // The existing buffer is reused when the lengths match, so earlier
                            // readers of that array see the new contents.
                            if (oo is int[] && typeof(T) != typeof(int[]))
                            {
                                int[] pp = oo as int[];
                                if (typeof(T) == typeof(short[]))
                                {
                                    // A val of another array type makes v null. The exception that
                                    // follows is caught, and the stored value stays as it was.
                                    short[] v = val as short[];
                                    int count = v.Length;
                                    // Example: a 4-element int[] that receives a 6-element short[]
                                    // is replaced by a new 6-element array.
                                    if (pp.Length != v.Length)
                                        pp = new int[v.Length];
                                    for (int i = 0; i < count; i++)
                                    {
                                        pp[i] = v[i];
                                    }
                                    iconf.lDataInfo[j].val = pp;
                                    return;
                                }
                                else if (typeof(T) == typeof(ushort[]))
                                {
                                    ushort[] v = val as ushort[];
                                    int count = v.Length;
                                    if (pp.Length != v.Length)
                                        pp = new int[v.Length];
                                    for (int i = 0; i < count; i++)
                                    {
                                        pp[i] = v[i];
                                    }
                                    iconf.lDataInfo[j].val = pp;
                                    return;
                                }
                                else if (typeof(T) == typeof(byte[]))
                                {
                                    byte[] v = val as byte[];
                                    int count = v.Length;
                                    if (pp.Length != v.Length)
                                        pp = new int[v.Length];
                                    for (int i = 0; i < count; i++)
                                    {
                                        pp[i] = v[i];
                                    }
                                    iconf.lDataInfo[j].val = pp;
                                    return;
                                }
                                else if (typeof(T) == typeof(sbyte[]))

                                {
                                    sbyte[] v = val as sbyte[];
                                    int count = v.Length;
                                    if (pp.Length != v.Length)
                                        pp = new int[v.Length];
                                    for (int i = 0; i < count; i++)
                                    {
                                        pp[i] = v[i];
                                    }
                                    iconf.lDataInfo[j].val = pp;
                                    return;
                                }
                                else if (typeof(T) == typeof(uint[]))
                                {
                                    uint[] v = val as uint[];
                                    int count = v.Length;
                                    if (pp.Length != v.Length)
                                        pp = new int[v.Length];
                                    for (int i = 0; i < count; i++)
                                    {
                                        // The cast keeps the bits: 4000000000 is stored as
                                        // -294967296 and written back unchanged.
                                        pp[i] = (int)v[i];
                                    }
                                    iconf.lDataInfo[j].val = pp;
                                    return;
                                }
                            }
                        }
                        iconf.lDataInfo[j].val = (T)Convert.ChangeType(val, typeof(T));
						return;
					}
				}
			}
			catch (Exception)
			{
				
			}
		}

        /// <summary>
        /// Splits val across PropName_1, PropName_2 and so on, in order, when PropName itself does
        /// not exist. Each part keeps its existing length, so val must be at least as long as the
        /// parts combined.
        /// </summary>
        public void SetValueArray<T>(int ic, string PropName, object val)
        {
            UniversalConfigs.InfoConfig iconf = GetConfBeIC(ic);
            if (iconf == null) return;
            for (int j = 0; j < iconf.lDataInfo.Count; j++)
            {
                if (iconf.lDataInfo[j].name == PropName)
                {
                    SetValue<T>(ic, PropName, val);
                    return;
                }
            }

            int count = 0;
            for (int i = 0; i < 20; i++)
            {
                // GetValue returns a clone, so the filled part is written back through SetValue.
                T x = GetValue<T>(ic, PropName + string.Format("_{0}", i + 1), null);
                if (x == null)
                {
                    break;
                }
                // val is read from offset count. No try block surrounds this, so a val that is too
                // short makes Array.Copy throw to the caller.
                Array.Copy((val as Array), count, (x as Array), 0, (x as Array).Length);
                count += (x as Array).Length;
                SetValue<T>(ic, PropName + string.Format("_{0}", i + 1), x);
            }
        }
        /// <summary>
        /// Replaces only the bits in mask. For example, old 0xF0, val 0x05 and mask 0x0F give 0xF5.
        /// </summary>
        public void SetValueMask<T>(int ic, string PropName, uint val, uint mask)
        {
            try
            {
                // The current value is read as uint, defaulting to 0 when the item is missing.
                uint oldVal = GetValue<uint>(ic, PropName, 0);
                oldVal = oldVal & ~mask;
                oldVal = oldVal | (val & mask);
                // T must be a type the uint result converts to, for example SetValueMask<byte>
                // with mask 0xFF.
                SetValue<T>(ic, PropName, oldVal);
            }
            catch (Exception)
            {

            }
        }
		/// <summary>
		/// Percent and limit settings are scaled by 100 to integers; for example, 0.5 becomes 50.
		/// Values above 655.35 wrap when cast to ushort.
		/// </summary>
		public SmpPqSettings GetSMPPQSetting(ref bool Flicker)
		{
			SmpPqSettings pq = new SmpPqSettings();
			int c = GetConfIC("PowerQuality");
			// Flicker is true only when FlickerTshort is 10 and FlickerTlong is 12.
			Flicker = (GetValue<ushort>(c, "FlickerTshort", 0) == 10 && GetValue<ushort>(c, "FlickerTlong", 0) == 12);
			// Each limit is read as a float from PowerQuality with the default shown; a missing
			// F100H gives 104 and stores 10400.
			pq.f_allHighBand = (ushort)(GetValue<float>(c, "F100H", 104) * 100);
			pq.f_allLowBand = (ushort)(GetValue<float>(c, "F100L", 94) * 100);
			pq.f_mostHighBand = (ushort)(GetValue<float>(c, "F95H", 101) * 100);
			pq.f_mostLowBand = (ushort)(GetValue<float>(c, "F95L", 99) * 100);
			pq.U_allHighBand = (ushort)(GetValue<float>(c, "U100H", 110) * 100);
			pq.U_allLowBand = (ushort)(GetValue<float>(c, "U100L", 85) * 100);
			pq.U_mostHighBand = (ushort)(GetValue<float>(c, "U95H", 110) * 100);
			pq.U_mostLowBand = (ushort)(GetValue<float>(c, "U95L", 90) * 100);
			pq.UNB_U_allLimit = (ushort)(GetValue<float>(c, "Unb100", 100) * 100);
			pq.UNB_U_mostLimit = (ushort)(GetValue<float>(c, "Unb95", 200) * 100);
			pq.Pst_mostLimit = (ushort)(GetValue<float>(c, "PST", 1) * 100);
			pq.Plt_mostLimit = (ushort)(GetValue<float>(c, "PLT", 1) * 100);
			pq.THDU_Limit = (ushort)(GetValue<float>(c, "THDu", 8) * 100);
			pq.HDOcompLimit = (ushort)(GetValue<float>(c, "HDO", 9) * 100);
			pq.dipLimit = (ushort)(GetValue<float>(c, "VEpod", 90) * 100);
			pq.swellLimit = (ushort)(GetValue<float>(c, "VEpre", 110) * 100);
			pq.hysteresis = (ushort)(GetValue<float>(c, "VEh", 2) * 100);
			pq.powerFailLimit = (ushort)(GetValue<float>(c, "VEv", 5) * 100);
			// Both default tables have 23 values, so entries 1–23 are filled and entries 24–63
			// stay zero.
			float[] fss = GetValue<float[]>(c, "HARM", new float[]{ 5, 1, 6, 0.5f, 5, 0.5f, 1.5f, 0.5f, 3.5f, 0.5f, 3, 0.5f, 0.5f,
																		0.5f, 2, 0.5f, 1.5f, 0.5f, 0.5f, 0.5f, 1.5f, 0.5f, 1.5f});
			pq.harm_Limit = new ushort[64];
			if (fss != null)
			{
				int len = fss.Length;
				if (len > 63) len = 63;
				for (int i = 0; i < len; i ++)
				{
					// Entry 0 of the harmonic table is left at zero, and entries are written from
					// 1. At most 63 input values are used.
					pq.harm_Limit[i + 1] = (ushort)(fss[i] * 100);
				}
			}
			fss = GetValue<float[]>(c, "iHARM", new float[]{ 5, 4.8f, 4.6f, 4.4f, 4.2f, 4, 3.8f, 3.6f, 3.4f, 3.2f, 3,
																		2.8f, 2.6f, 2.4f, 2.2f, 2, 1.8f, 1.6f, 1.4f, 1.2f, 1,
																		1, 1});
			pq.interharm_Limit = new ushort[64];
			if (fss != null)
			{
				int len = fss.Length;
				if (len > 63) len = 63;
				for (int i = 0; i < len; i ++)
				{
					pq.interharm_Limit[i + 1] = (ushort)(fss[i] * 100);
				}
			}
			c = GetConfIC("Install");
			pq.NomU = GetValue<float>(c, "Unom", 230);
			// cType defaults to 255 when the Install item is missing.
			byte cType = GetValue<byte>(c, "cType", 255);
			// Connection types 3 and 4 set bit 0 of pqSetup; all other values leave it clear.
			if(cType == 3 || cType == 4)
				pq.pqSetup |= 1;
            pq.cType = cType;
			pq.NomF = GetValue<float>(c, "Fnom", 50);
			return pq;
		}
		/// <summary>
		/// Module flags come from the SoftwareModules item in group 1. A value of 0 or a missing
		/// item returns null, not an empty string.
		/// </summary>
		public string GetSoftwareModules(bool addLine)
		{
			string ret = "";
			int sm = GetValue<int>(1, "SoftwareModules", 0);
			if (sm == 0)
				return null;
			// Only bits 1, 2, 4, 8, 32, 64, 512, 1024, 2048, 4096 and 8192 have names; other set
			// bits add nothing.
			if ((sm & 1) != 0)
				ret += "RCS,";
			if ((sm & 2) != 0)
				ret += "GO,";
			if ((sm & 4) != 0)
				ret += "MM,";
			if ((sm & 8) != 0)
				ret += "ES,";
			if ((sm & 32) != 0)
				ret += "PQ,";
			if ((sm & 64) != 0)
				ret += "SV,";
			if ((sm & 512) != 0)
				ret += "UP,";
			if ((sm & 1024) != 0)
				ret += "SH,";
			if ((sm & 2048) != 0)
				ret += "104,";
            if ((sm & 4096) != 0)
                ret += "PMU,";
            if ((sm & 8192) != 0)
                ret += "MQTT,";
            if (ret.Length > 0 && ret[ret.Length - 1] == ',')
				ret = ret.Remove(ret.Length - 1);
			// A line break is inserted after the last comma within the first 7 characters, so
			// roughly one module name stays on the first line.
			if (addLine && ret.Length > 6)
			{
				// Example: RCS, GO and PQ give "RCS,GO,PQ". The last comma at or before index 6 is
				// at index 6, so the result is "RCS,GO," followed by a line break and "PQ".
				int s = ret.LastIndexOf(',', 6);
				if (s > 0)
				{
					ret = ret.Insert(s + 1, "\r\n");
				}
			}
			return ret;
		}
		/// <summary>
		/// Resets communication and user credentials to zeros or default ports. User arrays are
		/// zeroed at their current length so the layout does not change.
		/// </summary>
		public void ClearInfo()
		{
			// Items missing from the Communication group are skipped by SetValue, but the group is
			// still marked Changed.
			int com = GetConfIC("Communication");
			SetValue<ushort>(com, "Pin", 0);
			SetValue<byte>(com, "DeviceAddr", 0);
			SetValue<uint>(com, "Speed_0", 0);
			SetValue<byte>(com, "Parity_0", 0);
			SetValue<byte>(com, "DataBi_0", 0);
			SetValue<byte>(com, "StopBi_0", 0);
			SetValue<uint>(com, "Speed_1", 0);
			SetValue<byte>(com, "Parity_1", 0);
			SetValue<byte>(com, "DataBi_1", 0);
			SetValue<byte>(com, "StopBi_1", 0);
			SetValue<uint>(com, "Speed_2", 0);
			SetValue<byte>(com, "Parity_2", 0);
			SetValue<byte>(com, "DataBi_2", 0);
			SetValue<byte>(com, "StopBi_2", 0);
			SetValue<byte>(com, "COM_MM", 0);
			// These three ports are reset to fixed numbers rather than to 0.
			SetValue<uint>(com, "QUADETOR_Port", 2101);
			SetValue<uint>(com, "ModBus_Port", 502);
			SetValue<uint>(com, "Web_Port", 80);
			SetValue<uint>(com, "DHCP", 0);
			SetValue<uint>(com, "IPAddress", 0);
			SetValue<uint>(com, "Netmask", 0);
			SetValue<uint>(com, "Gateway", 0);
			SetValue<byte>(com, "SNMPcfg", 0);
			SetValue<uint>(com, "SNMP_Port", 0);
			SetValue<byte[]>(com, "SNMP_Adr1", new byte[32]);
			SetValue<byte[]>(com, "SNMP_Adr2", new byte[32]);
			SetValue<byte>(com, "EMAIL", 0);
			SetValue<uint>(com, "DNS", 0);
			SetValue<byte>(com, "E_Security", 0);
			SetValue<byte[]>(com, "E_SerAdr", new byte[32]);
			SetValue<byte[]>(com, "E_UserN", new byte[32]);
			SetValue<byte[]>(com, "E_Passw", new byte[32]);
			SetValue<byte[]>(com, "E_FromE", new byte[32]);
			SetValue<byte[]>(com, "E_ToE", new byte[32]);
			SetValue<int>(com, "E_SerPort", 0);
			SetValue<byte[]>(com, "ENC_psk", new byte[32]);
			SetValue<uint>(com, "ENC_cfg", 0);
			int users = GetConfIC("Users");
			// The Users arrays are read as uint[] only to learn their lengths.
			uint[] open = GetValue<uint[]>(users, "Permissions", null);
			if (open != null)
			{
				SetValue<uint[]>(users, "Permissions", new uint[open.Length]);
			}
			open = GetValue<uint[]>(users, "Pin", null);
			if (open != null)
			{
				SetValue<uint[]>(users, "Pin", new uint[open.Length]);
			}
			open = GetValue<uint[]>(users, "PinD", null);
			if (open != null)
			{
				SetValue<uint[]>(users, "PinD", new uint[open.Length]);
			}
			byte[] name = GetValue<byte[]>(users, "Name", null);
			if (name != null)
			{
				SetValue<byte[]>(users, "Name", new byte[name.Length]);
			}
		}
		/// <summary>
		/// Rows come from ConfigSummaryString, and then a CRC row with order -100 gets two entries
		/// per group.
		/// </summary>
		public List<ConfigSummaryString.SummaryRow> GetSummary()
		{
			List<ConfigSummaryString.SummaryRow> ret = new List<ConfigSummaryString.SummaryRow>();
            ConfigSummaryString.CreateList(ret, this);
            List<ConfigSummaryString.SummaryItem> l = new List<ConfigSummaryString.SummaryItem>();
            ret.Add(new ConfigSummaryString.SummaryRow("CRC", l, -100));
            foreach(InfoConfig ic in lInfoConfig)
            {
                // GetCrc builds a throwaway configuration for each group, so the cost grows with
                // the number of groups.
                var crcs = GetCrc(ic.idx);
                ConfigSummaryString.Add(ic.name + "_CRCDesc", l, "0x" + crcs.Item1.ToString("X8"), Resources.GlobalTR.Description, ic.name);
                ConfigSummaryString.Add(ic.name + "_CRCData", l, "0x" + crcs.Item2.ToString("X8"), Resources.GlobalTR.Data, ic.name);
            }
			return ret;
		}
        /// <summary>
        /// Same CRC row as GetSummary, added after the status rows.
        /// </summary>
        public List<ConfigSummaryString.SummaryRow> GetSummaryStatus(bool isSMP133=false)
        {
            List<ConfigSummaryString.SummaryRow> ret = new List<ConfigSummaryString.SummaryRow>();
            ConfigSummaryString.CreateListStatus(ret, this, isSMP133);
            List<ConfigSummaryString.SummaryItem> l = new List<ConfigSummaryString.SummaryItem>();
            ret.Add(new ConfigSummaryString.SummaryRow("CRC", l, -100));
            foreach (InfoConfig ic in lInfoConfig)
            {
                var crcs = GetCrc(ic.idx);
                ConfigSummaryString.Add(ic.name + "_CRCDesc", l, "0x" + crcs.Item1.ToString("X8"), Resources.GlobalTR.Description, ic.name);
                ConfigSummaryString.Add(ic.name + "_CRCData", l, "0x" + crcs.Item2.ToString("X8"), Resources.GlobalTR.Data, ic.name);
            }
            return ret;
        }
    }
}
