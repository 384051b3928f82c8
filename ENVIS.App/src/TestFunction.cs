/*
 * Test and benchmark routines that a MainForm drives. One group fills the database through
 * EnvisFacade on the default XPO session; each builds a config, object, identify and measurement
 * name first, so every record links to the stored versions. Other groups time attribute and
 * property access in tight loops and keep each elapsed time in a local, read back rows through
 * MainForm.dataSource, write XML and binary files at fixed paths, and add synthetic log and
 * PQ-event rows to the form's panel collections. The form passed to the constructor is the only
 * state these methods share.
 */
namespace ENVIS.App
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.IO.Compression;
    using System.IO.Ports;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Runtime.Serialization.Json;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using DevExpress.Xpo;
    using DevExpress.Xpo.Metadata;
    using ENVIS.Business;
    using ENVIS.DAL;
    using ENVIS.Facade;
    using ENVIS.Model;
    using ICSharpCode.SharpZipLib.Zip;
    using QUADETOR;
    using QUADETOR.Lib;
    using QUADETOR.Structures;
    using QUADETOR.Structures.Comar;
    using QUADETOR.Structures.NRC;
    using QUADETOR.Structures.SMP;
    using QUADETOR.Types;

    using Meziantou.Framework.Win32;

    using Microsoft.Web.WebView2.WinForms;

    using ZedGraph;

    public partial class TestFunction
    {
        /// <summary>
        /// Supplied by the constructor. Test1–Test3, AddLog, AddPQEvent and TestPropGet reach the
        /// form's panels and title through it, so those methods need a non-null form.
        /// </summary>
        private MainForm m;
        public System.Windows.Forms.Timer xxxt;

        private object locker = new object();
        private int p1, p2, p3;
        private bool o1, o2, o3;
        int[,] poradi = new int[6, 3];
        private Int32ConverterX i32Cv;
        private byte[] b = new byte[40];
        private int Val;
        static public SmpMeasNameDB rec1, rec2;
        public byte[] tb;
        Dictionary<string, byte[]> psw = new Dictionary<string, byte[]>();
        public uint recNo;
        private bool running;
        private string res;
        private System.Windows.Forms.ListBox lb;
        private DateTime lt;
        private ConcurrentDictionary<int, string> cdc;
        private IEventPlugin p;
        /// <summary>
        /// Stores the form only; every other field keeps its declared initial value.
        /// </summary>
        public TestFunction(MainForm m)
        {
            this.m = m;
        }

        /// <summary>
        /// Queries free space on E: and creates E:\temp2.tmp with a length 1000 bytes short of it,
        /// so the file takes nearly all remaining space. With 5,000,000 bytes free the file becomes
        /// 4,999,000 bytes long.
        /// </summary>
        public void ZaplnDisk()
        {
            long sz = QUADETOR.Lib.SystemInfo.GetDiskFreeSpace("E:");
            FileStream fs = new FileStream("E:\\temp2.tmp", FileMode.Create);
            // fs.Length is 0 right after FileMode.Create, so the length set is sz - 1000. With
            // less than 1000 bytes free the length is negative, and SetLength throws an
            // ArgumentOutOfRangeException.
            fs.SetLength(fs.Length + sz - 1000);
            fs.Close();
        }

        /// <summary>
        /// Each Add call's return value replaces the local, so later steps link to the object the
        /// facade hands back. The method then writes 1000 NRC status records, one minute apart, all
        /// pointing at this config and measurement name.
        /// </summary>
        private void CreateNRCArchive()
        {
            Session pr_ses = Session.DefaultSession;
            NRCConfigDB config = new NRCConfigDB(pr_ses);
            // The as cast yields null if the facade returns another type, and every record would
            // then carry a null conf.
            config = EnvisFacade.Instance.AddConfigs(config) as NRCConfigDB;

            SmpObjectDB objekt = new SmpObjectDB("NRC", pr_ses);
            objekt = EnvisFacade.Instance.AddObject(objekt);

            SmpIdentifyDB identDB = new SmpIdentifyDB(pr_ses);
            identDB.DeviceTypeDB = (ushort)129;
            identDB.DeviceAddr = 145;
            identDB.PropsTypeDB = (EPropsType)144;
            identDB.objekt = objekt;
            identDB = EnvisFacade.Instance.AddIdentify(identDB);

            SmpMeasNameDB measNameDB = new SmpMeasNameDB("NRC", pr_ses, identDB);
            measNameDB = EnvisFacade.Instance.AddMeasName(measNameDB);

            NRCstatusDB arc;
            DateTime dt = DateTime.Now.AddMinutes(-1000);
            // Drops the ticks below one minute, so 10:15:42.5 becomes 10:15:00. The last of the
            // 1000 records lands 999 minutes later, one minute before the current whole minute.
            dt = dt.AddTicks(-(dt.Ticks % TimeSpan.TicksPerMinute));
            // The fixed seed makes the generated Inputs and Outputs repeat from run to run.
            System.Random r = new System.Random(1543);

            for (int i = 0; i < 1000; i++)
            {
                arc = new NRCstatusDB(pr_ses);
                arc.conf = config;
                arc.key.Time = dt;
                arc.key.measName = measNameDB;
                // Next(int.MinValue, int.MaxValue) gives any int but int.MaxValue. The unchecked
                // cast keeps the bits, so -1 is stored as 4294967295.
                arc.Inputs = (UInt32)r.Next(int.MinValue, int.MaxValue);
                arc.Outputs = (UInt32)r.Next(int.MinValue, int.MaxValue);

                EnvisFacade.Instance.AddXPliteObject(arc);
                dt = dt.AddMinutes(1);
            }
        }

        /// <summary>
        /// Follows the CreateNRCArchive pattern, with an SMC config and SMCActDataDB records, and
        /// also sets DeviceNo on the identify record.
        /// </summary>
        private void CreateSMDArchive()
        {
            Session pr_ses = Session.DefaultSession;
            SMCConfigDB config = new SMCConfigDB(pr_ses);
            config = EnvisFacade.Instance.AddConfigs(config) as SMCConfigDB;

            SmpObjectDB objekt = new SmpObjectDB("SMD", pr_ses);
            objekt = EnvisFacade.Instance.AddObject(objekt);

            SmpIdentifyDB identDB = new SmpIdentifyDB(pr_ses);
            identDB.DeviceTypeDB = (ushort)0x211A;
            identDB.DeviceAddr = 145;
            identDB.DeviceNo = 666;
            identDB.PropsTypeDB = (EPropsType)88;
            identDB.objekt = objekt;
            identDB = EnvisFacade.Instance.AddIdentify(identDB);

            SmpMeasNameDB measNameDB = new SmpMeasNameDB("SMD", pr_ses, identDB);
            measNameDB = EnvisFacade.Instance.AddMeasName(measNameDB);

            SMCActDataDB arc;
            DateTime dt = DateTime.Now.AddMinutes(-1000);
            dt = dt.AddTicks(-(dt.Ticks % TimeSpan.TicksPerMinute));
            System.Random r = new System.Random(1543);

            for (int i = 0; i < 1000; i++)
            {
                arc = new SMCActDataDB(pr_ses);
                arc.conf = config;
                arc.key.Time = dt;
                arc.key.measName = measNameDB;
                // The upper bound of Next is exclusive, so Output is 0–254 and Iac and Idc are
                // 9800–10199.
                arc.Output = (Byte)r.Next(0, 255);
                arc.Iac = (Int16)(10000 + r.Next(-200, 200));
                arc.Idc = (Int16)(10000 + r.Next(-200, 200));
                // Next(-5, 5) gives -5 to 4, so Temp is 15–24.
                arc.Temp = (SByte)(20 + r.Next(-5, 5));
                
                EnvisFacade.Instance.AddXPliteObject(arc);
                dt = dt.AddMinutes(1);
            }
        }

        /// <summary>
        /// The composite config gets its install and archive parts before AddConfigs stores it. The
        /// method then writes four main-archive records built from the same 20000-byte buffer, with
        /// flags set to 1, 0, 1, 0.
        /// </summary>
        private void CreateSMPArchive()
        {
            Session pr_ses = Session.DefaultSession;

            SmpConfigsDB conf = new SmpConfigsDB(pr_ses);

            SmpInstallConfigDB InstCDb = new SmpInstallConfigDB(pr_ses);
            conf.installConfig = InstCDb;
            conf.arcConfig = new SmpArcConfigDB(pr_ses);
            conf.arcConfig.uLN = 255;
            conf.arcConfig.RecInterval = 60;
            InstCDb.MTN = 1;
            InstCDb.MTNN = 1;
            InstCDb.MTP = 1;
            InstCDb.MTPN = 1;
            conf = EnvisFacade.Instance.AddConfigs(conf) as SmpConfigsDB;

            SmpObjectDB objekt = new SmpObjectDB("---", pr_ses);
            objekt = EnvisFacade.Instance.AddObject(objekt);

            SmpIdentifyDB identDB = new SmpIdentifyDB(pr_ses);
            identDB.DeviceTypeDB = (ushort)0x6000;
            identDB.DeviceAddr = 145;
            identDB.DeviceNo = 666;
            identDB.PropsTypeDB = (EPropsType)48;
            identDB.objekt = objekt;
            identDB = EnvisFacade.Instance.AddIdentify(identDB);

            SmpMeasNameDB measNameDB = new SmpMeasNameDB("---", pr_ses, identDB);
            measNameDB = EnvisFacade.Instance.AddMeasName(measNameDB);

            ByteArray buf = new ByteArray(20000);
            SmpArchiveMainDB arc;
            DateTime dt = DateTime.Now.AddMinutes(-1000);
            dt = dt.AddSeconds(-dt.Second);
            // Removes seconds and milliseconds; ticks below one millisecond are left as they are.
            dt = dt.AddMilliseconds(-dt.Millisecond);
            arc = new SmpArchiveMainDB(buf, conf, pr_ses, measNameDB);
            arc.key.Time = dt;
            arc.key.measName = measNameDB;
            arc.flags = 0x0001;
            EnvisFacade.Instance.AddXPliteObject(arc);
            dt = dt.AddMinutes(1);

            arc = new SmpArchiveMainDB(buf, conf, pr_ses, measNameDB);
            arc.key.Time = dt;
            arc.key.measName = measNameDB;
            arc.flags = 0x0000;
            EnvisFacade.Instance.AddXPliteObject(arc);
            dt = dt.AddMinutes(1);

            // This extra step puts the third record at start + 3 minutes and the fourth at start +
            // 5, leaving one empty minute before each of them.
            dt = dt.AddMinutes(1);
            arc = new SmpArchiveMainDB(buf, conf, pr_ses, measNameDB);
            arc.key.Time = dt;
            arc.key.measName = measNameDB;
            arc.flags = 0x0001;
            EnvisFacade.Instance.AddXPliteObject(arc);
            dt = dt.AddMinutes(1);

            dt = dt.AddMinutes(1);
            arc = new SmpArchiveMainDB(buf, conf, pr_ses, measNameDB);
            arc.key.Time = dt;
            arc.key.measName = measNameDB;
            arc.flags = 0x0000;
            EnvisFacade.Instance.AddXPliteObject(arc);
            dt = dt.AddMinutes(1);
        }

        int cur = 0;

        /// <summary>
        /// Builds an "AAA" object chain with a full archive config derived from the identify
        /// record's identification. It then generates 1,000,000 random main-archive records one
        /// minute apart and collects them in one SmpMainPack.
        /// </summary>
        private void AddTestData()
        {
            Session pr_ses = Session.DefaultSession;

            byte[] buf = new byte[10000];
            Random rnd = new Random();

            SmpArchiveMainDB obj;
            SmpObjectDB Object = new SmpObjectDB("AAA", pr_ses);
            Object = EnvisFacade.Instance.AddObject(Object);
            SmpIdentifyDB ident = new SmpIdentifyDB(pr_ses);
            ident.objekt = Object;
            ident.PropsTypeDB = (EPropsType)48;
            ident.DeviceTypeDB = (ushort)0x4000;
            ident = EnvisFacade.Instance.AddIdentify(ident);
            SmpMeasNameDB measNameDB = new SmpMeasNameDB("AAA", pr_ses, ident);
            measNameDB = EnvisFacade.Instance.AddMeasName(measNameDB);
            SmpConfigsDB config = new SmpConfigsDB(pr_ses);
            // Uses ident after AddIdentify, so the config is derived from the identify record as
            // returned by the facade.
            config.arcConfig = SmpArcConfigDB.CreateFullConfigByDevice(pr_ses, ident.Identifycation);
            config.arcConfig.RecInterval = 60;
            config.installConfig = new SmpInstallConfigDB(pr_ses);
            config.installConfig.MTN = 1;
            config.installConfig.MTNN = 1;
            config.installConfig.MTP = 1;
            config.installConfig.MTPN = 1;
            config = EnvisFacade.Instance.AddConfigs(config) as SmpConfigsDB;

            // 1,000,000 minutes is about 694 days. The last record falls one minute before now,
            // with no truncation of seconds.
            DateTime dt = DateTime.Now.AddMinutes(-1000000);

            SmpMainPack pack = new SmpMainPack(config, pr_ses, measNameDB, false);
            for (int i = 0; i < 1000000; i++)
            {
                // The same 10000-byte buffer is refilled with random bytes each iteration and
                // wrapped in a new ByteArray. toByteArray then serializes it before the next
                // refill.
                rnd.NextBytes(buf);
                obj = new SmpArchiveMainDB(new ByteArray(buf), config, pr_ses, measNameDB);
                obj.key.Time = dt;
                dt = dt.AddMinutes(1);

                obj.flags = 0;
                pack.addData(obj.toByteArray());
                // Forces a collection at i = 0, 10000, …, 990000, so 100 times over the loop.
                if (i % 10000 == 0)
                {
                    GC.Collect();
                }
            }
            // Save is called once, after all 1,000,000 records were added to the pack.
            pack.Save();
        }

        private void ReadTest()
        {
            // XPCursor loads the objects in pages of PageSize, here 10. Touching Data on each row
            // and collecting right after keeps only a small part of the archive in memory at a
            // time.
            XPCursor cr = new XPCursor(Session.DefaultSession, typeof(SmpArchiveMainDB));
            cr.PageSize = 10;
            foreach (SmpArchiveMainDB smaad in cr)
            {
                byte[] buf = smaad.Data;
                GC.Collect();
            }
        }

        /// <summary>
        /// Loads the measurement name with key 1 and streams the rows of archive 0 through
        /// dataSource.GetRows. Each row's serialized bytes are appended to C:\TestAAA in the order
        /// GetRows yields them.
        /// </summary>
        private void ReadRowColTest()
        {
            FileStream fs = new FileStream(@"C:\TestAAA", FileMode.Create);
            // A separate Session over the default session's metadata dictionary, so the objects it
            // loads belong to this session.
            Session pr_ses = new Session(Session.DefaultSession.Dictionary);
            SmpMeasNameDB measNameDB = pr_ses.GetObjectByKey<SmpMeasNameDB>(1);
            foreach (QuadetorStructure rec in MainForm.dataSource.GetRows(measNameDB, new ArchDescriptionDB((Byte)0, measNameDB.identifyDB.Identifycation), null, pr_ses, 0, true, false, false))
            {
                ByteArray ba = rec.toByteArray();
                fs.Write(ba.bytes, 0, ba.bytes.Length);
                GC.Collect();
            }
            fs.Close();
        }

        /// <summary>
        /// BackgroundWorker handler that times ReadRowColTest and then collects twice. The empty
        /// catch means no exception from the test leaves DoWork.
        /// </summary>
        private void bwTest_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                DateTime dt = DateTime.Now;
                ReadRowColTest();
                TimeSpan ts = DateTime.Now - dt;
                GC.Collect();
                GC.Collect();
            }
            catch (Exception ) { }
        }

        /// <summary>
        /// Static, so shared by every TestFunction instance.
        /// </summary>
        public static List<System.TimeSpan>[] tms;
        public static List<System.TimeSpan> tmSave;
        public static List<System.TimeSpan> tmRead;
        public static List<System.DateTime> times;

        /// <summary>
        /// Compares five ways to get QuantityDescriptAttribute from max_iL. Three reflection calls
        /// run 30,000 times each, and lookups in a prebuilt Dictionary and Hashtable run 3,000,000
        /// times each. Each elapsed time overwrites tsss.
        /// </summary>
        private void TestAtributes()
        {
            try
            {
                PropertyInfo pi = typeof(SmpArchiveMainDB).GetProperty("max_iL");
                PropertyInfo[] pis = typeof(SmpArchiveMainDB).GetProperties();
                Dictionary<PropertyInfo, QuantityDescriptAttribute> dic = new Dictionary<PropertyInfo, QuantityDescriptAttribute>();
                object[] objes;
                Hashtable htbl = new Hashtable();
                // Both maps get the same contents, so the Dictionary and Hashtable lookups compare
                // equal work.
                foreach (PropertyInfo pin in pis)
                {
                    objes = pin.GetCustomAttributes(typeof(QuantityDescriptAttribute), false);
                    if (objes != null && objes.Length > 0)
                    {
                        dic.Add(pin, objes[0] as QuantityDescriptAttribute);
                    }
                }
                foreach (PropertyInfo pin in pis)
                {
                    objes = pin.GetCustomAttributes(typeof(QuantityDescriptAttribute), false);
                    if (objes != null && objes.Length > 0)
                    {
                        htbl.Add(pin, objes[0] as QuantityDescriptAttribute);
                    }
                }

                // If max_iL is missing or lacks the attribute, a later call or lookup throws. The
                // empty catch then ends the method silently.
                DateTime t = DateTime.Now;
                for(int i=0;i<30000;i++)
                {
                    QuantityDescriptAttribute qda = Attribute.GetCustomAttribute(pi, typeof(QuantityDescriptAttribute), false) as QuantityDescriptAttribute;
                }
                TimeSpan tsss = DateTime.Now - t;
                t = DateTime.Now;
                for(int i=0;i<30000;i++)
                {
                    QuantityDescriptAttribute qda = pi.GetCustomAttributes(typeof(QuantityDescriptAttribute), false)[0] as QuantityDescriptAttribute;
                }
                tsss = DateTime.Now - t;
                t = DateTime.Now;
                for(int i=0;i<30000;i++)
                {
                    // Same as the previous loop, but the lookup also searches ancestors (inherit
                    // true).
                    QuantityDescriptAttribute qda = pi.GetCustomAttributes(typeof(QuantityDescriptAttribute), true)[0] as QuantityDescriptAttribute;
                }
                tsss = DateTime.Now - t;
                t = DateTime.Now;
                for(int i=0;i<3000000;i++)
                {
                    QuantityDescriptAttribute qda = dic[pi];
                }
                tsss = DateTime.Now - t;
                t = DateTime.Now;
                for (int i = 0; i < 3000000; i++)
                {
                    // Hashtable returns object, so this loop adds an as conversion that the
                    // Dictionary lookup does not need.
                    QuantityDescriptAttribute qda = htbl[pi] as QuantityDescriptAttribute;
                }
                tsss = DateTime.Now - t;
                t = DateTime.Now;
            }
            catch (Exception ) { }
        }

        /// <summary>
        /// Times Test1, Test2 and Test3 in that order; ts is overwritten after each one.
        /// </summary>
        private void TestX()
        {
            DateTime t = DateTime.Now;
            Test1();
            TimeSpan ts = DateTime.Now - t;
            t = DateTime.Now;
            Test2();
            ts = DateTime.Now - t;
            t = DateTime.Now;
            Test3();
            ts = DateTime.Now - t;
            t = DateTime.Now;
        }

        /// <summary>
        /// Sums extreme over the rows of the selected measurement in the PQ-events panel's archive.
        /// It passes 1000 before the session, which selects a different GetRows overload than
        /// Test2.
        /// </summary>
        private float Test1()
        {
            float e = 0;
            foreach (SmpArchivePQEventDB s in MainForm.dataSource.GetRows(
                m.panelDataNavig.MeasureSelected,
                m.panelPQEvents.dataNavigator1.arch,
                    null,
                    1000, Session.DefaultSession, false, false, false))
            {
                e += s.extreme;
            }
            return e;
        }
        private float Test2()
        {
            float e = 0;
            foreach (QuadetorStructure sa in MainForm.dataSource.GetRows(
                m.panelDataNavig.MeasureSelected,
                m.panelPQEvents.dataNavigator1.arch,
                    null,
                    Session.DefaultSession,
                    1000, false, false, false))
            {
                // The explicit cast throws InvalidCastException for any row that is not an
                // SmpArchivePQEventDB. The typed foreach in Test1 applies the same cast
                // implicitly.
                SmpArchivePQEventDB s = (SmpArchivePQEventDB)sa;
                e += s.extreme;
            }
            return e;
        }
        /// <summary>
        /// Reads the main panel's archive through the same overload as Test2, with the sixth
        /// argument true, and sums IO as a float.
        /// </summary>
        private float Test3()
        {
            float e = 0;
            foreach (SmpArchiveMainDB s in MainForm.dataSource.GetRows(
                m.panelDataNavig.MeasureSelected,
                m.panelMain.dataNavigator1.arch,
                null,
                    Session.DefaultSession,
                    1000, true, false, false))
            {
                e += s.IO;
            }
            return e;
        }

        private void ReadXML()
        {
            try
            {
                FileStream fs = new FileStream("C:\\Tree.xml", FileMode.Open, FileAccess.Read, FileShare.Read);
                // The extra type list lets the serializer handle SmpObjectDBTreeAdv elements
                // inside ObjTree. The deserialized tree is discarded.
                XmlSerializer xmlFormater = new XmlSerializer(typeof(ObjTree), new Type[] { typeof(SmpObjectDBTreeAdv) });
                xmlFormater.Deserialize(fs);
                fs.Close();
            }
            catch (Exception ) { }
        }

        /// <summary>
        /// Writes XML three ways. An XmlSerializer dump of the object tree goes to C:\Tree2.xml, a
        /// hand-built XmlTextWriter document to C:\TestXmlWriter.xml, and an XmlDocument DOM to
        /// C:\Test.xml.
        /// </summary>
        private void CreateXML(SmpMeasNameDB[] Records)
        {
            FileStream fs = null;
            try
            {
                ObjTree ot = new ObjTree(Records);
                XmlNode aaa, aaa2;
                for (int i = 0; i < ot.objekts.Count; i++)
                {
                    // Replaces each tree entry with an SmpObjectDBTreeAdv labelled by its index:
                    // TXT0, TXT1 and so on.
                    ot.objekts[i] = new SmpObjectDBTreeAdv(ot.objekts[i], "TXT" + i.ToString());
                }
                fs = new FileStream("C:\\Tree2.xml", FileMode.Create);
                XmlSerializer xmlFormater = new XmlSerializer(typeof(ObjTree), new Type[] { typeof(SmpObjectDBTreeAdv) });
                xmlFormater.Serialize(fs, ot);
                fs.Close();

                XmlTextWriter xtw = new XmlTextWriter("C:\\TestXmlWriter.xml", Encoding.UTF8);
                xtw.WriteStartDocument();
                xtw.WriteStartElement("Object");
                // XmlTextWriter does not indent by default, so line breaks are written by hand
                // after each start tag.
                xtw.WriteWhitespace("\r\n");
                xtw.WriteStartElement("Ident");
                xtw.WriteWhitespace("\r\n");
                xtw.WriteStartElement("Record");
                xtw.WriteWhitespace("\r\n");
                xtw.WriteElementString("MeasName", "AAA");
                xtw.WriteElementString("UserName", "BBB");
                // The three end calls close Record, Ident and Object in reverse order of opening.
                xtw.WriteEndElement();
                xtw.WriteEndElement();
                xtw.WriteEndElement();
                xtw.WriteEndDocument();
                xtw.Close();

                XmlDocument xdok = new XmlDocument();
                aaa = xdok.CreateNode(XmlNodeType.Element, "AAA", null);
                xdok.AppendChild(aaa);
                aaa2 = xdok.CreateNode(XmlNodeType.Element, "AAA2", null);
                aaa.AppendChild(aaa2);
                // aaa is reused for the text node, whose initial "Text" is replaced before
                // appending. The saved file holds <AAA><AAA2>AAAA</AAA2></AAA>.
                aaa = xdok.CreateTextNode("Text");
                aaa.Value = "AAAA";
                aaa2.AppendChild(aaa);
                xdok.Save("C:\\Test.xml");
            }
            catch (Exception ) 
            {
                // CanWrite is false once the stream is closed, so this only closes a serializer
                // stream left open by an exception.
                if (fs != null && fs.CanWrite)
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Adds one log record per key of eventTypeTable to the log panel's collection, each
        /// stamped now for the selected measurement. It then sets flags and the overflow and
        /// underflow statuses of the main panel's first row to all ones.
        /// </summary>
        private void AddLog()
        {
            SmpArchiveLogDB archLog;
            // The typed foreach casts each key to ushort.
            foreach (ushort t in SmpArchiveLogDB.eventTypeTable.Keys)
            {
                archLog = new SmpArchiveLogDB(Session.DefaultSession);
                archLog.key = new SmpArchiveLOGDBKey() { EventTypeId = t, Time = DateTime.Now, endTime = DateTime.Now, measName = m.panelDataNavig.MeasureSelected };
                m.panelLog.dataNavigator1.collection.BaseAdd(archLog);
            }
            // If the first row is not an SmpArchiveMainDB, the as yields null and the flags
            // assignment throws.
            SmpSimonMainDBBase asmaad=(SmpSimonMainDBBase)(m.panelMain.dataNavigator1.collection.BaseIndexer(0) as SmpArchiveMainDB);
            asmaad.flags = 0xffff;
            asmaad.OverflowStatus = 0xff;
            asmaad.UnderflowStatus = 0xff;
        }

        /// <summary>
        /// Adds one PQ-event record per event type to the PQ-events panel collection, each with
        /// start and stop time now.
        /// </summary>
        private void AddPQEvent()
        {
            byte t;
            SmpArchivePQEventDB archPQEvent;
            foreach (object o in SmpArchivePQEventDB.eventTypeTable.Keys)
            {
                // This is an unbox, so it succeeds only when the key is stored as a byte.
                t = (byte)o;
                archPQEvent = new SmpArchivePQEventDB(Session.DefaultSession);
                // The key refers back to archPQEvent, so the record and its key point to each
                // other.
                archPQEvent.key = new SmpArchivePQEventDBKey() { pqEvent = archPQEvent, Time = DateTime.Now, stopTime = DateTime.Now, measName = m.panelDataNavig.MeasureSelected, PQEventTypeId = t };
                m.panelPQEvents.dataNavigator1.collection.BaseAdd(archPQEvent);
            }
        }

        /// <summary>
        /// Times 10,000,000 empty iterations as a baseline, then the same count of IsNaNorInfinity
        /// calls on NaN. The difference between the two ts values is the cost of the calls.
        /// </summary>
        private void testAAA()
        {
            float f = float.NaN;
            DateTime dt = DateTime.Now;
            for(int i=0;i<10000000;i++)
            {
            }
            TimeSpan ts = DateTime.Now - dt;
            dt = DateTime.Now;
            for (int i = 0; i < 10000000; i++)
            {
                QUADETORConvert.IsNaNorInfinity(f);
            }
            ts = DateTime.Now - dt;
        }

        /// <summary>
        /// Builds 1,000,000 in-memory records and reads avg_uLN.u1 from each in six ways: XPO
        /// GetMemberValue, XPMemberInfo, PropertyInfo, an invoked getter, direct access and
        /// PropertyDescriptor. The timings go to the form title.
        /// </summary>
        private void TestPropGet()
        {
            try
            {
                int z = 1000000;
                SmpArchiveMainDB[] smadb = new SmpArchiveMainDB[z];
                SmpConfigsDB scdb = new SmpConfigsDB();
                scdb.arcConfig = new SmpArcConfigDB();
                scdb.arcConfig.uLL = 0xFF;

                for (int j = 0; j < z; j++)
                {
                    smadb[j] = new SmpArchiveMainDB();
                    smadb[j].conf = scdb;
                    smadb[j].loadFromDB = false;
                    smadb[j].avg_uLN = new SmpArchiveMainUDB();
                    // The unchecked cast wraps, so j = 70000 stores 4464.
                    smadb[j].avg_uLN.u1 = (UInt16)j;
                }

                object ooo;
                string s1 = "avg_uLN";
                string s2 = "u1";
                // Untimed pass through the same calls, so one-time setup costs do not fall into
                // ts1.
                foreach (SmpArchiveMainDB l in smadb)
                {
                    ooo = ((XPBaseObject)l).GetMemberValue(s1);
                    ooo = (ooo as XPLiteObject).GetMemberValue(s2);
                }
                DateTime dt = DateTime.Now;
                foreach (SmpArchiveMainDB l in smadb)
                {
                    ooo = ((XPBaseObject)l).GetMemberValue(s1);
                    ooo = (ooo as XPLiteObject).GetMemberValue(s2);
                }
                TimeSpan ts1 = DateTime.Now - dt;
                XPClassInfo classInfo = Session.DefaultSession.GetClassInfo<SmpArchiveMainDB>();
                XPClassInfo z1 = Session.DefaultSession.GetClassInfo<SmpArchiveMainUDB>();
                XPMemberInfo xmi1 = classInfo.GetMember("avg_uLN");
                XPMemberInfo xmi2 = z1.GetMember("u1");
                dt = DateTime.Now;
                foreach (SmpArchiveMainDB l in smadb)
                {
                    ooo = xmi1.GetValue(l);
                    ooo = xmi2.GetValue(ooo);
                }
                TimeSpan ts2 = DateTime.Now - dt;
                PropertyInfo pi1 = typeof(SmpArchiveMainDB).GetProperty("avg_uLN");
                PropertyInfo pi2 = typeof(SmpArchiveMainUDB).GetProperty("u1");
                dt = DateTime.Now;
                foreach (SmpArchiveMainDB l in smadb)
                {
                    ooo = pi1.GetValue(l, null);
                    ooo = pi2.GetValue(ooo, null);
                }
                TimeSpan ts3 = DateTime.Now - dt;
                MethodInfo mi = pi1.GetGetMethod();
                MethodInfo mi2 = pi2.GetGetMethod();
                dt = DateTime.Now;
                foreach (SmpArchiveMainDB l in smadb)
                {
                    ooo = mi.Invoke(l, null);
                    ooo = mi2.Invoke(ooo, null);
                }
                TimeSpan ts4 = DateTime.Now - dt;
                dt = DateTime.Now;
                foreach (SmpArchiveMainDB l in smadb)
                {
                    ooo = l.avg_uLN.u1;
                }
                TimeSpan ts5 = DateTime.Now - dt;
                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(SmpArchiveMainDB));
                PropertyDescriptorCollection pdc2 = TypeDescriptor.GetProperties(typeof(SmpArchiveMainUDB));
                PropertyDescriptor ppd1 = pdc["avg_uLN"];
                PropertyDescriptor ppd2 = pdc2["u1"];
                dt = DateTime.Now;
                foreach (SmpArchiveMainDB l in smadb)
                {
                    ooo = ppd1.GetValue(l);
                    ooo = ppd2.GetValue(ooo);
                }
                TimeSpan ts7 = DateTime.Now - dt;
                // Direct access (ts5) comes first in the title, followed by the five indirect
                // timings in the order they ran.
                m.Text = string.Format("{0};{1};{2};{3};{4};{5}", ts5, ts1, ts2, ts3, ts4, ts7);
                float[] f = { 5.0F };
                // Array.GetValue returns object, so the float is boxed.
                object aa = f.GetValue(0);
            }
            catch (Exception ) { }
        }

        /// <summary>
        /// Times 1,000,000 attribute lookups each through GetCustomAttributes,
        /// PropertyFunctions.GetArcAtr and a PropertyDescriptor's AttributeCollection. tsss is
        /// overwritten after each one.
        /// </summary>
        private void TestAtrGet()
        {
            PropertyInfo pi = typeof(SmpArchiveMainDB).GetProperty("avg_uLN");

            DateTime t = DateTime.Now;
            for (int i = 0; i < 1000000; i++)
            {
                // Indexing [0] throws if avg_uLN carries no ArcConfigAtrAttribute.
                object a = pi.GetCustomAttributes(typeof(ArcConfigAtrAttribute), true)[0];
            }
            TimeSpan tsss = DateTime.Now - t;
            t = DateTime.Now;
            for (int i = 0; i < 1000000; i++)
            {
                PropertyFunctions.GetArcAtr(pi);
            }
            tsss = DateTime.Now - t;
            PropertyDescriptor pd = TypeDescriptor.GetProperties(typeof(SmpArchiveMainDB))["avg_uLN"];
            t = DateTime.Now;
            for (int i = 0; i < 1000000; i++)
            {
                object a = pd.Attributes[typeof(ArcConfigAtrAttribute)];
            }
            tsss = DateTime.Now - t;
        }

        private Stream StringToStream(string str)
        {
            // Encoding.ASCII writes '?' for characters outside ASCII. The stream is positioned at
            // its first byte so a reader starts there.
            return new MemoryStream(Encoding.ASCII.GetBytes(str)) { Position = 0 };
        }

        string[] files;

        private void TestDLLLoad()
        {
        }

        /// <summary>
        /// Reads C:\TEST.DLL one byte at a time and keeps a sliding window of the most recent bytes
        /// in bL. Each time the window holds a full pattern length, it is compared with pat.
        /// </summary>
        private void FindInFile()
        {
            FileStream fs = File.OpenRead(@"C:\TEST.DLL");
            byte[] pat = { 0x53, 0x00, 0x65, 0x00, 0x63, 0x00, 0x6F, 0x00, 0x6E, 0x00, 0x64, 0x00, 0x73 };
            int pLen = pat.Length;
            List<byte> bL = new List<byte>();
            int buf;
            bool eq;
            for (int i = 0; i < fs.Length; i++)
            {
                // ReadByte returns -1 only at end of stream, and the loop is bounded by fs.Length,
                // so each read here returns a real byte.
                buf = fs.ReadByte();
                bL.Add((byte)buf);
                if (bL.Count > pLen)
                {
                    // Dropping the oldest byte keeps the window at exactly pLen bytes before the
                    // comparison.
                    bL.RemoveAt(0);
                    eq = true;
                    // Compares position by position and stops at the first mismatch.
                    for (int j = 0; j < pLen; j++)
                    {
                        if (bL[j] != pat[j])
                        {
                            eq = false;
                            break;
                        }
                    }
                }
            }
            fs.Close();
        }
    }
}
