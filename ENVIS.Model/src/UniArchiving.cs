/*
 * Persists archive record layouts, and exercises writing and reading archive rows through an XPO
 * session. UniArchiveDefinition stores a UniTypeDescription as XML together with a CRC32 of that
 * text. It can be built from a description object or from files of serialized descriptions, and
 * CreateType turns the XML back into a runtime record type on first call and caches it. UniTest
 * builds a sample description and finds or creates the object, device and measurement records it
 * hangs on. It then appends generated rows through a UniAppender and a database-backed store and
 * times the run, while TestRead times enumerating stored rows for one measurement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using System.Xml;
using QUADETOR;
using QUADETOR.Structures;
using System.IO;
using QUADETOR.Lib;
using QUADETOR.Types;
using System.Xml.Serialization;
using QUADETOR.Structures.SMP;
using System.Diagnostics;
using DevExpress.Xpo.DB;
using DevExpress.Data.Filtering;
using log4net;

namespace ENVIS.Model
{
	#region UniArchiveDefinition
	/// <summary>
	/// XPO-persisted record of one archive layout; the same layout text always yields the same CRC,
	/// which is indexed for lookup.
	/// </summary>
	public class UniArchiveDefinition : XPLiteObject
	{
        protected static readonly ILog log= log4net.LogManager.GetLogger(typeof(UniArchiveDefinition));

		/// <summary>
		/// Key(true) lets XPO generate the id on save.
		/// </summary>
		[Key(true)]
		public int Id;
		[Indexed]
		public uint CRC;
		/// <summary>
		/// Kept as XML text. The constructor and UpdateCRCByTypeXML compute CRC from this exact
		/// string, so any edit to it changes the matching CRC.
		/// </summary>
		[DbType("Xml")]
		public string TypeXML;
		/// <summary>
		/// Cache filled by CreateType; once set, later calls return it without touching TypeXML.
		/// </summary>
		private Type typ;
		public UniTypeDescription tbd;
        public int Len;

        /// <summary>
        /// Returns null when the XML deserializes to null. An XML parse error is not caught here
        /// and reaches the caller.
        /// </summary>
        public Type CreateType()
        {
            if (typ != null) return typ;
            // Turns bare UniPropDesc elements into PropDesc elements carrying
            // xsi:type="UniPropDesc" before deserializing. TypeXML is changed in place and CRC is
            // not recomputed, so call UpdateCRCByTypeXML if the stored CRC must follow the text.
            if (TypeXML.Contains("<UniPropDesc>"))
            {
                TypeXML = TypeXML.Replace("<UniPropDesc>", "<PropDesc xsi:type=\"UniPropDesc\">").Replace("</UniPropDesc>", "</PropDesc>");
            }
            tbd = UniTypeDescription.Deserialize(TypeXML);
            if (tbd != null)
            {
                // tbd is replaced by the description GetEqualIfExist returns, and typ comes from
                // its out parameter; the type is taken from that call, not built from this XML
                // directly.
                tbd = tbd.GetEqualIfExist(out typ);
                // A zero length is filled by creating one instance of the type in this object's
                // Session and asking it for GetLen.
                if (tbd.Len == 0)
                {
                    UniArchiveBase tst = Activator.CreateInstance(typ, Session) as UniArchiveBase;
                    tbd.Len = tst.GetLen();
                }
                return typ;
            }
            return null;
        }

        public void UpdateCRCByTypeXML()
        {
            CRC = CRC32.CalcCRC32(TypeXML);
        }

		public UniArchiveDefinition()
			: base()
		{
		}
        /// <summary>
        /// Serializes the description immediately so TypeXML and CRC agree from the start.
        /// </summary>
        public UniArchiveDefinition(UniTypeDescription Type, Session session)
			: base(session)
		{
			tbd = Type;
			TypeXML = UniTypeDescription.Serialize(Type);
            CRC = CRC32.CalcCRC32(TypeXML);
		}

		public UniArchiveDefinition(Session session) : base(session)
		{
		}

        /// <summary>
        /// Returns null when the stream does not deserialize to a UniTypeDescription. The file
        /// stream is closed in either case.
        /// </summary>
        public static UniArchiveDefinition ReadFromFile(string file,Session session)
        {
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                UniTypeDescription tbd=UniTypeDescription.formatter.Deserialize(fs) as UniTypeDescription;
                if (tbd!=null)
                    return new UniArchiveDefinition(tbd,session);
            }
            return null;
        }

        /// <summary>
        /// Reads only the top-level files of the directory. It returns null, not an empty list,
        /// when the directory does not exist.
        /// </summary>
        public static List<UniArchiveDefinition> ReadFromDirectory(string directory, Session session)
        {
            List<UniArchiveDefinition> def = new List<UniArchiveDefinition>();
            if (!System.IO.Directory.Exists(directory)) return null;
            
            foreach (string f in System.IO.Directory.GetFiles(directory))
            {
                UniArchiveDefinition a;
                // A file that throws while being read is logged at debug level and skipped, so one
                // bad file does not stop the rest.
                try
                {
                    a = ReadFromFile(f, session);
                    def.Add(a);
                }
                catch (Exception ex)
                {
                    log.Debug(string.Format("Can't read ArchiceDefinition from '{0}'", f), ex);
                }
            }
            return def;
        }

        /// <summary>
        /// Rewrites TypeXML in XmlDocument's saved form, so equal documents written with different
        /// formatting end up as the same text and the same CRC.
        /// </summary>
        public void NormalizeXML()
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading fetches no external DTD or entity.
            doc.XmlResolver = null;
            doc.LoadXml(TypeXML);
            StringWriter sw = new StringWriter();
            doc.Save(sw);
            string nov = sw.ToString();
            // A StringWriter reports UTF-16, so the saved declaration reads <?xml version="1.0"
            // encoding="utf-16"?>. The 19 characters before index 19 are <?xml version="1.0", and
            // the next 18 are the encoding attribute, which is removed. The length check keeps
            // Substring within the string.
            if (nov.Length > 36 && nov.Substring(19, 18) == " encoding=\"utf-16\"")
            {
                nov = nov.Remove(19, 18);
            }

            TypeXML = nov;
        }
	}
    #endregion
    #region UniTest
    /// <summary>
    /// Timing harness for writing and reading archive rows against a live session.
    /// </summary>
    public class UniTest
    {
        public UniTest()
        {
        }

        /// <summary>
        /// Returns the elapsed time as text. On any exception it logs and returns null.
        /// </summary>
        public string Test(Session s)
        {
            try
            {
                // Seven scalar floats and one entry made with the short constructor, then twelve
                // float arrays of five elements each, all flagged big-endian.
                UniTypeDescription tbd = new UniTypeDescription();
                tbd.Props.Add(new UniPropDesc(typeof(float), "U1", "V", "U", "avg", 1f, DataTypeEnum.eREAL, 0, 0, 0));
                tbd.Props.Add(new UniPropDesc(typeof(float), "U2", "V", "U", "avg", 1f, DataTypeEnum.eREAL, 0, 0, 0));
                tbd.Props.Add(new UniPropDesc(typeof(float), "U3", "V", "U", "avg", 1f, DataTypeEnum.eREAL, 0, 0, 0));
                tbd.Props.Add(new UniPropDesc(typeof(float), "U4", "V", "U", "avg", 1f, DataTypeEnum.eREAL, 0, 0, 0));
                tbd.Props.Add(new UniPropDesc(typeof(float), "I1", "A", "I", "avg", 1f, DataTypeEnum.eREAL, 0, 0, 0));
                tbd.Props.Add(new UniPropDesc(typeof(float), "I2", "A", "I", "avg", 1f, DataTypeEnum.eREAL, 0, 0, 0));
                tbd.Props.Add(new UniPropDesc(typeof(float), "I4", "A", "I", "avg", 1f, DataTypeEnum.eREAL, 0, 0, 0));
                tbd.Props.Add(new UniPropDesc(typeof(float), "k1", "☠/km", "Kostilam"));
                tbd.Props.Add(new UniPropDesc(typeof(float[]), "h,", "V", "Harmonics/Uh", "U1", 1, DataTypeEnum.eREAL, 0, 0, 5) { ArrayIndexes = new int[] { 1, 2, 3, 4, 5 }, BigEndian = true });
                tbd.Props.Add(new UniPropDesc(typeof(float[]), "h,", "V", "Harmonics/Uh", "U2", 1, DataTypeEnum.eREAL, 0, 0, 5) { ArrayIndexes = new int[] { 1, 2, 3, 4, 5 }, BigEndian = true });
                tbd.Props.Add(new UniPropDesc(typeof(float[]), "h,", "V", "Harmonics/Uh", "U3", 1, DataTypeEnum.eREAL, 0, 0, 5) { ArrayIndexes = new int[] { 1, 2, 3, 4, 5 }, BigEndian = true });
                tbd.Props.Add(new UniPropDesc(typeof(float[]), "h,", "V", "Harmonics/Uh", "U4", 1, DataTypeEnum.eREAL, 0, 0, 5) { ArrayIndexes = new int[] { 1, 2, 3, 4, 5 }, BigEndian = true });
                tbd.Props.Add(new UniPropDesc(typeof(float[]), "h,", "A", "Harmonics/Ih", "I1", 1, DataTypeEnum.eREAL, 0, 0, 5) { ArrayIndexes = new int[] { 1, 2, 3, 4, 5 }, BigEndian = true });
                tbd.Props.Add(new UniPropDesc(typeof(float[]), "h,", "A", "Harmonics/Ih", "I2", 1, DataTypeEnum.eREAL, 0, 0, 5) { ArrayIndexes = new int[] { 1, 2, 3, 4, 5 }, BigEndian = true });
                tbd.Props.Add(new UniPropDesc(typeof(float[]), "h,", "A", "Harmonics/Ih", "I3", 1, DataTypeEnum.eREAL, 0, 0, 5) { ArrayIndexes = new int[] { 1, 2, 3, 4, 5 }, BigEndian = true });
                tbd.Props.Add(new UniPropDesc(typeof(float[]), "h,", "A", "Harmonics/Ih", "I4", 1, DataTypeEnum.eREAL, 0, 0, 5) { ArrayIndexes = new int[] { 1, 2, 3, 4, 5 }, BigEndian = true });
                tbd.Props.Add(new UniPropDesc(typeof(float[]), "h,", "°", "Harmonics/ΔφIh", "φI1", 1, DataTypeEnum.eREAL, 0, 0, 5) { ArrayIndexes = new int[] { 1, 2, 3, 4, 5 }, BigEndian = true });
                tbd.Props.Add(new UniPropDesc(typeof(float[]), "h,", "°", "Harmonics/ΔφIh", "φI2", 1, DataTypeEnum.eREAL, 0, 0, 5) { ArrayIndexes = new int[] { 1, 2, 3, 4, 5 }, BigEndian = true });
                tbd.Props.Add(new UniPropDesc(typeof(float[]), "h,", "°", "Harmonics/ΔφIh", "φI3", 1, DataTypeEnum.eREAL, 0, 0, 5) { ArrayIndexes = new int[] { 1, 2, 3, 4, 5 }, BigEndian = true });
                tbd.Props.Add(new UniPropDesc(typeof(float[]), "h,", "°", "Harmonics/ΔφIh", "φI4", 1, DataTypeEnum.eREAL, 0, 0, 5) { ArrayIndexes = new int[] { 1, 2, 3, 4, 5 }, BigEndian = true });

                byte[] config = new byte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 4, 5, 6, 7, 7, 4, 1, 24, 4, 25, 14, 4 };
                SmpObjectDB obj = new SmpObjectDB("☠Test☠", s);
                // Each of the object, device and measurement-name records is looked up first and
                // reused if found, so repeated runs do not add duplicates.
                SmpObjectDB existing = s.FindObject<SmpObjectDB>(new BinaryOperator("objekt", obj.objekt) & new NullOperator("Parent"));
                if (existing == null) obj.Save(); else obj = existing;

                SmpIdentifyDB d = new SmpIdentifyDB(s);
                d.PropsTypeDB = EPropsType.NA3500_Dsp;
                d.DeviceNo = 666;
                d.objekt = obj;
                SmpIdentifyDB d2 = s.FindObject<SmpIdentifyDB>(new BinaryOperator("DeviceNo", d.DeviceNo) & new BinaryOperator("objekt", d.objekt));
                if (d2 == null) d.Save(); else d = d2;

                SmpMeasNameDB names = new SmpMeasNameDB("☠Test☠", s, d);
                SmpMeasNameDB n2 = s.FindObject<SmpMeasNameDB>(new BinaryOperator("measName", names.measName) & new BinaryOperator("identifyDB", names.identifyDB));
                if (n2 == null) names.Save(); else names = n2;

                Stopwatch sw = new Stopwatch();
                sw.Start();

                UniDataStore store = new UniDataStoreDB(s);
                // The appender is given the definition SaveArchiveDef returns, not the one
                // constructed here.
                UniArchiveDefinition defn = store.SaveArchiveDef(new UniArchiveDefinition(tbd, s));
                store.SaveConf(new UniConfig(names, DateTime.Now, config, config, s));
                UniAppender apend = new UniAppender(names, defn, 0, 1000, store, s);
                // One row buffer is reused for every appended row; only the timestamp written at
                // offset 0 changes.
                byte[] test = new byte[] {
					0, 0, 0, 0, 5, 5, 5, 5, 1, 2, 3, 4, 10, 20, 30, 40, 2, 4, 6, 8, 10, 20, 30, 40,
					1, 1, 1, 1, 2, 2, 2, 2, 67, 102, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 67, 102, 0, 0, 1, 1, 1, 1,
					2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 67, 102, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 67, 102, 0, 0,
					1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 67, 102, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 67, 102, 0, 0,
					1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 67, 102, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 67, 102, 0, 0,
					1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 67, 102, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 67, 102, 0, 0, 
					1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 67, 102, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 67, 102, 0, 0,
					50, 50, 50, 50
				};
                bool TimeOn;
                ByteArray ba = new ByteArray(test);
                DateTime dt = new DateTime(2012, 1, 1);

                for (int i = 0; i < 0; i++) dt = dt.AddSeconds(1);
                // Appends 40000 rows whose timestamps step by one second from the start value.
                for (int i = 0; i < 40000; i++)
                {
                    if (i == 10000000) dt = dt.AddMonths(1);
                    ba.append_DateTime_BE(0, dt);
                    dt = dt.AddSeconds(1);
                    apend.AddRow(ba, out TimeOn);
                }

                // Both the appender and the store are finished before the stopwatch stops, so
                // their flushing is part of the measured time.
                apend.Finish(true);
                store.Finish();

                sw.Stop();
                return sw.Elapsed.ToString();
            }
            catch (Exception ex) { LogFnc.LogDebug(ex); }
            return null;
        }


        /// <summary>
        /// Enumerates every stored row of the given measurement inside a fixed time range, using
        /// the measurement's own session.
        /// </summary>
        public string TestRead(SmpMeasNameDB rec)
        {
            Session s = rec.Session;
            Stopwatch sw = new Stopwatch();
            sw.Start();
            ArchDescriptionDB id = new ArchDescriptionDB(SmpArchiveTypes.eZip);
            UniDataStore st = new UniDataStoreDB(s);

            DateRange range = new DateRange(new DateTime(2013, 12, 2, 10, 0, 0), new DateTime(2014, 12, 2, 11, 0, 0));

            // The collection reads from the database-backed store as it is enumerated. Copying
            // into a list makes the stopwatch cover the full read.
            UniRowCollection rows = new UniRowCollection(st, rec, id, range, s);
            List<QuadetorStructure> list = new List<QuadetorStructure>();
            foreach (QuadetorStructure r in rows)
            {
                list.Add(r);
            }

            sw.Stop();
            // The gap between neighbouring rows is computed after timing stops. Each row must be a
            // UniArchiveBase, or the cast yields null and reading Time throws.
            for (int i = 1; i < list.Count; i++)
            {
                double rozdil = (list[i] as UniArchiveBase).Time.Subtract((list[i-1] as UniArchiveBase).Time).TotalSeconds;
                if (!(rozdil < 0.7))
                {
                }
            }
            return sw.Elapsed.ToString();
        }
    }
    #endregion
}
