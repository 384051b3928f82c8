/*
 * Stores a TypeBuildDesc as text in an XPO record keyed by Name and rebuilds a runtime Type from
 * it on demand. The constructor that takes a description serializes it with
 * TypeBuildDesc.formatter into TypeXML. GetTypeBuilder parses that text back and restores the
 * record's Name on the result, and CreateType builds the Type from it once and caches it. Static
 * helpers load descriptions from files. Exist and the SaveToDB methods look records up by name,
 * compare descriptions, and propose a free "Base(n)" name when different data already holds the
 * name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using log4net;

namespace QUADETOR.Lib
{
    public class ArchiveDefinition : XPLiteObject
    {
        public enum SaveEnum : byte
        {
            NotExist = 0,
            ExistSame = 1,
            ExistSameDataOtherName = 2,
            ExistSameNameOtherData = 3
        }
        protected static readonly ILog log = LogManager.GetLogger(typeof(ArchiveDefinition));
        /// <summary>
        /// Primary key, so a name identifies at most one stored definition; the column holds up to
        /// 40 characters.
        /// </summary>
        [Key]
        [Persistent(), DbType("nvarchar(40)")]
        public string Name;
        [DbType("Xml")]
        public string TypeXML;

        /// <summary>
        /// Set by the first CreateType call that obtains a description, and returned by every later
        /// call on this instance whatever NP they pass.
        /// </summary>
        private Type typ = null;
        public TypeBuildDesc tbd;

        public TypeBuildDesc GetTypeBuilder()
        {
            if (TypeXML == null)
                return null;

            MemoryStream ms = new MemoryStream();
            StreamWriter sw = new StreamWriter(ms);
            sw.Write(TypeXML);
            // Flush pushes the buffered text into the stream and Seek rewinds it, so the formatter
            // reads the whole XML from the start.
            sw.Flush();
            ms.Seek(0, SeekOrigin.Begin);
            Object deserialized = TypeBuildDesc.formatter.Deserialize(ms);
            ms.Close();
            // A stream holding another type yields null; otherwise the record's Name overrides
            // whatever name was serialized.
            TypeBuildDesc TBD = deserialized as TypeBuildDesc;
            if (TBD != null)
                TBD.Name = Name;
            return TBD;
        }

        public Type CreateType(Session s)
        {
            // A missing session or one without a connection selects NP = true.
            return CreateType(s == null || s.Connection == null);
        }

        public Type CreateType(Boolean NP)
        {
            if (typ != null)
                return typ;
            // When TypeXML is null or does not hold a TypeBuildDesc, null is returned and typ
            // stays unset, so a later call tries again.
            TypeBuildDesc tb = GetTypeBuilder();
            if (tb != null)
            {
                typ = tb.Get(NP);
                return typ;
            }
            return null;
        }

        public ArchiveDefinition() : base() { }

        public ArchiveDefinition(TypeBuildDesc Type, Session session) : base(session)
        {
            tbd = Type;
            MemoryStream ms = new MemoryStream();
            // Serializes into memory, rewinds, and reads the bytes back as text for TypeXML; Name
            // comes from the description.
            TypeBuildDesc.formatter.Serialize(ms, Type);
            ms.Seek(0, SeekOrigin.Begin);
            StreamReader sr = new StreamReader(ms);
            TypeXML = sr.ReadToEnd();
            ms.Close();
            Name = Type.Name;
        }
        public ArchiveDefinition(Session session) : base(session) { }

        public ArchiveDefinition(String Name, Session session) : base(session)
        {
            this.Name = Name;
        }

        public static ArchiveDefinition ReadFromFile(String file, Session session)
        {
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Returns null when the file holds something other than a TypeBuildDesc; formatter
                // and file errors reach the caller.
                TypeBuildDesc tb = TypeBuildDesc.formatter.Deserialize(fs) as TypeBuildDesc;
                if (tb != null)
                    return new ArchiveDefinition(tb, session);
            }
            return null;
        }

        public static List<ArchiveDefinition> ReadFromDirectory(String directory, Session session)
        {
            List<ArchiveDefinition> Res = new List<ArchiveDefinition>();
            // A missing directory gives null, while an existing one with no files gives an empty
            // list; only files directly inside it are read.
            if (!Directory.Exists(directory))
                return null;
            ArchiveDefinition ad;
            foreach (String f in Directory.GetFiles(directory))
            {
                try
                {
                    ad = ReadFromFile(f, session);
                    Res.Add(ad);
                }
                catch (Exception ex)
                {
                    // A file that throws while being read is logged at Debug level and skipped, so
                    // one bad file does not stop the rest.
                    log.Debug(String.Format("Can't read ArchiceDefinition from '{0}'", f), ex);
                }
            }
            return Res;
        }

        public static ArchiveDefinition SaveToDB(Session s, TypeBuildDesc Desc)
        {
            BinaryOperator bo = new BinaryOperator("Name", Desc.Name, BinaryOperatorType.Equal);
            ArchiveDefinition ad = s.FindObject<ArchiveDefinition>(bo);
            if (ad == null)
            {
                ArchiveDefinition nad = new ArchiveDefinition(Desc, s);
                nad.Save();
                return nad;
            }
            TypeBuildDesc db_Dsc = ad.GetTypeBuilder();
            // An existing record is returned only when its description equals Desc; otherwise null
            // is returned and nothing is written.
            if (Desc.Equals(db_Dsc))
                return ad;
            return null;
        }

        /// <summary>
        /// ARchive with same Name exist
        /// ExistSame              : Same in DB and same
        /// ExistSameDataOtherName : Not same whit that Name, but exist whit same data (and return pointer to this DB entry)
        /// ExistSameNameOtherData : Not same by nema or Data (and return pointer to this DB entry)
        /// NotExist               : Not exist same name in DB
        /// </summary>
        public static ArchiveDefinition.SaveEnum Exist(Session session, TypeBuildDesc Desc, out String PossibleName, out ArchiveDefinition FromDB)
        {
            PossibleName = null;
            FromDB = null;
            BinaryOperator bo = new BinaryOperator("Name", Desc.Name, BinaryOperatorType.Equal);
            ArchiveDefinition ad = session.FindObject<ArchiveDefinition>(bo);
            if (ad == null)
                return SaveEnum.NotExist;
            TypeBuildDesc db_Dsc = ad.GetTypeBuilder();
            if (Desc.Equals(db_Dsc))
            {
                FromDB = ad;
                return SaveEnum.ExistSame;
            }
            // For a numbered name such as "Pump(3)", withoutNum is "Pump"; an unnumbered name
            // leaves it equal and this block is skipped.
            String withoutNum = RemoveNum(Desc.Name);
            if (withoutNum != Desc.Name)
            {
                /// test base name
                bo = new BinaryOperator("Name", withoutNum, BinaryOperatorType.Equal);
                ad = session.FindObject<ArchiveDefinition>(bo);
                if (ad == null)
                {// base name not exist
                    PossibleName = withoutNum;
                    return SaveEnum.ExistSameNameOtherData;
                }
                db_Dsc = ad.GetTypeBuilder();
                // The base-name record is reused and its name reported when DataEquals holds;
                // otherwise the numbered search below runs.
                if (Desc.DataEquals(db_Dsc))
                {
                    FromDB = ad;
                    PossibleName = ad.Name;
                    return SaveEnum.ExistSameDataOtherName;
                }
            }
            /// test if exist instance similar whit Desc.Name -> Name(1) whit same data

            FunctionOperator fo = new FunctionOperator("Like",
                new OperandProperty("Name"),
                new OperandValue(withoutNum + "("+ "%"));

            // The Like pattern matches names starting with the base and "(", e.g. "Pump(%"; subS
            // is the index just past that parenthesis, where GetNum starts reading digits.
            Int32 subS = withoutNum.Length + 1;
            XPCollection<ArchiveDefinition> xpcad = new XPCollection<ArchiveDefinition>(session, fo);
            Int32 cnt = xpcad.Count;
            Int32 n;

            List<Int32> melist = new List<int>();
            for (Int32 i = 0; i < cnt; i++)
            {
                ad = xpcad[i];
                db_Dsc = ad.GetTypeBuilder();
                // The first numbered record with equal data is returned at once; the others only
                // contribute their numbers.
                if (Desc.DataEquals(db_Dsc))
                {
                    FromDB = ad;
                    PossibleName = ad.Name;
                    return SaveEnum.ExistSameDataOtherName;
                }
                /// find nubering for posible name
                n = GetNum(subS, db_Dsc.Name);
                if (n > 0)
                    melist.Add(n);
            }
            // Starting from the smallest number, n climbs while each next value is at most one
            // higher, and the number after the run is proposed: [1,2,3,5] gives "Pump(4)", [2,4]
            // gives "Pump(3)", none gives "Pump(1)".
            melist.Sort();
            cnt = melist.Count;
            n = 0;
            if (cnt > 0)
            {
                n = melist[0];
                for (Int32 i = 0; i < cnt; i++)
                {
                    if (melist[i] - n <= 1)
                        n = melist[i];
                    else break;
                }
            }
            PossibleName = withoutNum + "(" + (n + 1).ToString() + ")";
            return SaveEnum.ExistSameNameOtherData;
        }

        /// <summary>
        /// this method set new name in Desc.Name
        /// </summary>
        /// <param name="s"></param>
        /// <param name="Desc"></param>
        /// <returns></returns>
        public static ArchiveDefinition SaveToDBCorrectName(Session s, TypeBuildDesc Desc)
        {
            Desc.CorrectName();
            String newName;
            ArchiveDefinition db_AD;
            // Only the out values are used: a matching record is returned as is; otherwise Desc
            // takes any proposed name and is saved.
            ArchiveDefinition.Exist(s, Desc, out newName, out db_AD);
            if (db_AD == null)
            {
                if (newName != null)
                    Desc.Name = newName;
                // SaveToDB returns null if a record under the resulting name holds a different
                // description.
                db_AD = SaveToDB(s, Desc);
            }
            return db_AD;
        }

        public static ArchiveDefinition SaveToDBandCreate(Session s, TypeBuildDesc Desc, Boolean NP)
        {
            Desc.CorrectName();
            String newName;
            ArchiveDefinition db_AD;
            ArchiveDefinition.Exist(s, Desc, out newName, out db_AD);
            // Renames Desc whenever a name is proposed, including when an existing record with
            // equal data is reused.
            if (newName != null)
                Desc.Name = newName;
            if (db_AD == null)
            {
                // Both branches build the Type into Desc.t with the given NP; only the branch
                // without a matching record saves.
                Desc.t = Desc.Get(NP);
                db_AD = SaveToDB(s, Desc);
            }
            else Desc.t = Desc.Get(NP);
            return db_AD;
        }

        /// <summary>
        /// Reads the number between subS and the last character: with subS 5, "Pump(12)" gives
        /// Substring(5, 2) = "12" → 12; text that is too short or not an integer gives -1.
        /// </summary>
        public static Int32 GetNum(Int32 subS, String Name)
        {
            try
            {
                Name = Name.Substring(subS, Name.Length - subS - 1);
                Int32 i;
                if (Int32.TryParse(Name, out i))
                    return i;
                return -1;
            }
            catch { return -1; }
        }

        /// <summary>
        /// Strips a trailing "(n)" whose n parses as a positive integer: "Pump(3)" → "Pump".
        /// "Pump(0)", "Pump(x)" and "(3)" come back unchanged, the last because the parenthesis may
        /// not be the first character.
        /// </summary>
        public static String RemoveNum(String str)
        {
            if (String.IsNullOrEmpty(str))
                return str;
            Int32 strlen = str.Length - 1;
            if (str[strlen] != ')')
                return str;
            Int32 i = str.LastIndexOf('(');
            if (i > 0 && i < strlen)
            {
                Int32 n = -1;
                Int32.TryParse(str.Substring(i + 1, strlen - i - 1), out n);
                if (n > 0)
                    return str.Remove(i);
            }
            return str;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
