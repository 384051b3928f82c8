/*
 * Test and benchmark routines run against the main form and the database layer. Some write and
 * read very large binary columns through SQL Server FILESTREAM. Others time different ways to swap
 * integers, unbox floats and sample a streamed buffer, load the log4net logger from a background
 * worker and from a timer, or build a synthetic three-phase waveform record and save it. Timing
 * results are put into m.Text as elapsed TimeSpans separated by semicolons. Nested types add a
 * two-level tree built over measurement records, XPO persistence test classes, a lazy byte-range
 * file enumerator, and readers that turn sentinel values in a binary dump into null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Xpo;
using ENVIS.Model;
using System.Linq;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Data.SqlClient;
using Microsoft.Data.SqlTypes;
using ICSharpCode.SharpZipLib.Zip;
using QUADETOR.Structures;

namespace ENVIS.App
{
    /// <summary>
    /// Kód pro opakované testování některých funkcí.
    /// Obsahuje hardwarově závislý kód.
    /// Nesmí být zahrnutý do release verzí.
    /// </summary>
    public partial class TestFunction
    {
        
        
        /// <summary>
        /// Static logger for the class type, shared by the test methods and by Error2.
        /// </summary>
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(TestFunction));

        /// <summary>
        /// Test databáze Giga100 dat
        /// </summary>
        private void TestGiga100Data()
        {
            // Any exception is caught and ignored, so a failed step ends the method without a
            // message.
            try
            {

                // The FILESTREAM transaction context queried below exists only while a transaction
                // is open on this session.
                Session session = MainForm.dataSource.NewSession() as Session;
                object o;
                o = session.ExecuteScalar("SELECT GET_FILESTREAM_TRANSACTION_CONTEXT()");
                // GET_FILESTREAM_TRANSACTION_CONTEXT returns NULL when no transaction is active,
                // so one is started and the context is queried again.
                if (o is DBNull || o == null)
                {
                    session.ExplicitBeginTransaction();
                    o = session.ExecuteScalar("SELECT GET_FILESTREAM_TRANSACTION_CONTEXT()");
                }
                else
                {
                    // If a transaction was already active, it is rolled back and a fresh one is
                    // begun, so the context belongs to the transaction committed at the end of
                    // this method.
                    session.ExplicitRollbackTransaction();
                    session.ExplicitBeginTransaction();
                    o = session.ExecuteScalar("SELECT GET_FILESTREAM_TRANSACTION_CONTEXT()");
                }
                byte[] transactionContext = o as byte[];
                // The keys are formatted into the text, giving " WHERE keymeasName = 1 and
                // keyArchID = 0".
                string where = String.Format(" WHERE keymeasName = {0} and keyArchID = {1}", 1, 0);
                // PathName() returns the FILESTREAM path that SqlFileStream opens together with
                // the transaction context.
                o = session.ExecuteScalar("SELECT Data.PathName() FROM UniArchiveBinPack" + where);
                SqlFileStream fs = new SqlFileStream(o as string, transactionContext, FileAccess.ReadWrite);
                Random r = new Random();
                byte[] rdat = new byte[1000000];
                // 100000 writes of 1000000 random bytes each add 100000000000 bytes (about 100 GB)
                // to the stream.
                for (int i = 0; i < 100000; i++)
                {
                    r.NextBytes(rdat);
                    fs.Write(rdat, 0, 1000000);
                }
                fs.Close();
                // The stream is closed before the commit ends its transaction context. The
                // checkpoint then asks SQL Server to flush the written pages.
                session.ExplicitCommitTransaction();
                session.ExecuteNonQuery("checkpoint;");
                session.Dispose();
            }
            catch (Exception e)
            {

            }
        }
        /// <summary>
        /// Test databáze Giga100 dat
        /// </summary>
        private void TestReadGiga100Data()
        {
            try
            {


                // Uses the ADO.NET connection of a new XPO session. The "as" cast gives null if
                // that connection is not a SqlConnection.
                SqlConnection connection = (MainForm.dataSource.NewSession() as Session).Connection as SqlConnection;





                // Only the buffer's Length (2000000000) is used, to size the SUBSTRING. The data
                // read is taken from the reader and is not copied into this array.
                byte[] rdat = new byte[2000000000];



                // SUBSTRING starts at byte 20000000000, which is above Int32 range and is written
                // into the query text as a long literal. It requests 2000000000 bytes from the
                // single row keymeasName 1, keyArchID 0.
                SqlCommand dbcmd = new SqlCommand("SELECT SUBSTRING([Data],"+20000000000+","+rdat.Length+") FROM [Smazat].[dbo].[UniArchiveBinPack]"+" WHERE keymeasName=1 and keyArchID=0", connection);
                // A 600-second timeout allows for the size of the requested range.
                dbcmd.CommandTimeout = 600;

                using(var cmd = dbcmd)
                using(var r=cmd.ExecuteReader())
                {
                    while(r.Read())
                    {
                        // Reading column 0 pulls the whole substring value to the client for each
                        // row.
                        var x = r[0];
                    }
                }
            }
            catch (Exception e)
            {

            }
        }

        public static int testt = 3;
        public static void Test(MainForm m)
        {
            log.Error("Test function start");
            // On 5200000 these give a floating-point remainder and quotient. Because 2.6 has no
            // exact binary form, tx need not come out as 0, although 5200000 / 2.6 is 2000000 in
            // exact arithmetic.
            double t = 5200000;
            double tx = t % 2.6;
            double ty = t / 2.6;
            // Creates the shared instance on the first call only; later calls reuse tf.
            if (tf == null) tf = new TestFunction(m);
            GC.Collect();
            try
            {
            }
            catch (Exception ex)
            {
                log.Error("ENVIS.App.TestXXX", ex);
                // Logs the exception a second time, under the type name plus the calling member
                // name.
                Error2(typeof(TestFunction), ex);
            }
        }

        /// <summary>
        /// The caller attributes fill memberName, sourceFilePath and sourceLineNumber at each call
        /// site. Only memberName goes into the log key, so a call from Test logs under
        /// "ENVIS.App.TestFunction.Test".
        /// </summary>
        public static void Error2(Type t, Exception ex, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "", [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {

            log.Error(t.FullName+"."+memberName, ex);
        }
        private static bool start = false;
        private void xxxt_Tick(object sender, EventArgs e)
        {
            // Each tick shows the screen cursor position as "X;Y", for example "640;480".
            m.Text = Cursor.Position.X.ToString()+";"+Cursor.Position.Y.ToString();
        }
        public void CreatePQOscilogram(DateTime time, SmpMeasNameDB record, SmpConfigsDB conf, Session s, float fiU, float fiI, float fU, float fI, float UAmp, float Iamp)
        {
            // The record is made in the session passed in, so it is saved through that session.
            SmpArchivePqOscilogramDB rec = new SmpArchivePqOscilogramDB(s);
            rec.conf = conf;
            rec.StartTime = time;
            // The event time is set 200 ms after the start time.
            rec.TimeOfEventN = time.AddMilliseconds(200);
            rec.WaveIndexN = 0xFF;

            // The key links back to the record and to the measurement, and it is attached before
            // Save.
            SmpArchivePqOscilogramDBKey key = new SmpArchivePqOscilogramDBKey();
            key.owner = rec;
            key.measName = record;
            rec.key = key;
            // These factors are stored on the record and also divide the generated amplitudes
            // below, so the raw integers scale back to physical values with them.
            float CalU = 0.034f;
            float CalI = 0.0003f;
            rec.CalU = CalU;
            rec.CalI = CalI;

            MTNMTP p = new MTNMTP(conf, record);
            // 960 samples of 16 bytes each. Every sample is a 4-byte zero block followed by three
            // 4-byte phase blocks. Each phase block holds a big-endian Int16 current and then a
            // big-endian Int16 voltage.
            byte[] data = new byte[960 * 16];
            // Phase shifts arrive in degrees and are converted to radians; for example, 90 becomes
            // about 1.5708.
            fiU = (float)(fiU * Math.PI / 180);
            fiI = (float)(fiI * Math.PI / 180);
            // The current argument advances by fI/50 * 2π/32 per sample. With fI = 50 one period
            // spans 32 samples, so the 960 samples cover 30 periods.
            for (int i = 0; i < 960; i++)
            {
                data[i * 16 + 0] = 0x00;
                data[i * 16 + 1] = 0x00;
                data[i * 16 + 2] = 0x00;
                data[i * 16 + 3] = 0x00;
                // Phases j = 1 to 3 are offset by (3 - j) * 120 degrees: j = 3 gets 0, j = 2 gets
                // 120 and j = 1 gets 240. Phase j divides by MTPc[3 - j].
                for (int j = 1; j < 4; j++)
                {
                    float I = Iamp * (float)Math.Sin(fI / 50.0F * i / 32 * 2 * Math.PI + fiI + 2.0f / 3 * (3 - j) * Math.PI);
                    // The voltage runs at 14.999 times fU/50 and carries an extra 45-degree shift.
                    // It is divided by CalU and MTNc, and 0.5 is added before the Int16 cast. That
                    // cast truncates toward zero, so only positive values round to nearest.
                    Int16 RI = (Int16)(UAmp * (float)Math.Sin(14.999f * fU / 50.0F * i / 32 * 2 * Math.PI + 2.0f / 3 * (3 - j) * Math.PI + Math.PI / 4) / CalU / p.MTNc + 0.5F);
                    Int16 X = (Int16)(I / CalI / p.MTPc[3 - j] + 0.5F);
                    // High byte first: X = 0x1234 is stored as 0x12 and then 0x34.
                    data[i * 16 + j * 4 + 0] = (byte)(X >> 8);
                    data[i * 16 + j * 4 + 1] = (byte)X;
                    data[i * 16 + j * 4 + 2] = (byte)(RI >> 8);
                    data[i * 16 + j * 4 + 3] = (byte)(RI);
                }
            }
            rec.Data = data;
            // Saved through session s, in which the record was created.
            rec.Save();
        }

        private static void fsw_Changed(object sender, FileSystemEventArgs e)
        {
        }

        public void SwapTest()
        {
            // 200000000 iterations per loop. The first three loops are not timed. After them come
            // five timed loops: Interlocked.Exchange, generic Swap, int-only SwapI, a
            // temporary-variable swap and the XOR swap.
            int cnt = 200000000;
            int a = 100;
            int b = 2000;
            DateTime t;
            for (int i = 0; i < cnt; i++)
            {
                // XOR swap: with a = 100 and b = 2000 the three steps leave a = 2000 and b = 100.
                a ^= b;
                b ^= a;
                a ^= b;
            }
            for (int i = 0; i < cnt; i++)
            {
                int xor = a;
                a = b;
                b = xor;
            }
            for (int i = 0; i < cnt; i++)
            {
                // Exchange stores b into a and returns a's old value, which is assigned to b. Only
                // the write to a is atomic.
                b = System.Threading.Interlocked.Exchange(ref a, b);
            }
            t = DateTime.Now;
            for (int i = 0; i < cnt; i++)
            {
                b = System.Threading.Interlocked.Exchange(ref a, b);
            }
            // The first timing replaces m.Text. Each later one is appended, and every timing is
            // followed by " ; ".
            m.Text = (DateTime.Now - t).ToString() + " ; ";
            t = DateTime.Now;
            for (int i = 0; i < cnt; i++)
            {
                Swap(ref a, ref b);
            }
            m.Text += (DateTime.Now - t).ToString() + " ; ";
            t = DateTime.Now;
            for (int i = 0; i < cnt; i++)
            {
                SwapI(ref a, ref b);
            }
            m.Text += (DateTime.Now - t).ToString() + " ; ";
            t = DateTime.Now;
            for (int i = 0; i < cnt; i++)
            {
                int xor = a;
                a = b;
                b = xor;
            }
            m.Text += (DateTime.Now - t).ToString() + " ; ";
            t = DateTime.Now;
            for (int i = 0; i < cnt; i++)
            {
                a ^= b;
                b ^= a;
                a ^= b;
            }
            m.Text += (DateTime.Now - t).ToString() + " ; ";
        }
        /// <summary>
        /// Generic swap through a temporary; works for any T, whether a value type or a reference
        /// type.
        /// </summary>
        private void Swap<T>(ref T v1, ref T v2)
        {
            T temp = v1;
            v1 = v2;
            v2 = temp;
        }
        /// <summary>
        /// Same swap restricted to int, timed against the generic version.
        /// </summary>
        private void SwapI(ref int v1, ref int v2)
        {
            int temp = v1;
            v1 = v2;
            v2 = temp;
        }
        
        public void ConvertTest()
        {
            int cnt = 100000000;
            m.Text = "";
            DateTime t;
            // o holds a boxed float. Unboxing with (float)o succeeds only for a box whose type is
            // exactly float.
            object o = (float)10;
            XXX x = new XXX();
            // IsAssignableFrom looks at inheritance and interfaces, not at user-defined conversion
            // operators. Its results here are discarded.
            typeof(float).IsAssignableFrom(x.GetType());
            x.GetType().IsAssignableFrom(typeof(float));
            var xxx=(float)x;
            typeof(float).IsAssignableFrom(o.GetType());
            var yyy = (float)o;
            CosVal d=new CosVal();

             
             typeof(float).IsAssignableFrom(d.GetType());
            var zzz = (float)d;




            // Four timed loops of 100000000 conversions each: direct unboxing, Convert.ToSingle,
            // and twice the checked form that unboxes floats and falls back to Convert.ToSingle
            // for other types.
            t = DateTime.Now;
            for (int i = 0; i < cnt; i++)
            {
                float p = (float)o;
            }
            m.Text += (DateTime.Now - t).ToString() + ";";
            t = DateTime.Now;
            for (int i = 0; i < cnt; i++)
            {
                float p = Convert.ToSingle(o);
            }
            m.Text += (DateTime.Now - t).ToString() + ";";
            t = DateTime.Now;
            for (int i = 0; i < cnt; i++)
            {
                float p;
                // Because o holds a float, the check always takes the unboxing branch here.
                if (o is float)
                    p = (float)o;
                else
                    p = Convert.ToSingle(o);
            }
            m.Text += (DateTime.Now - t).ToString() + ";";
            t = DateTime.Now;
            for (int i = 0; i < cnt; i++)
            {
                float p;
                if (o is float)
                    p = (float)o;
                else
                    p = Convert.ToSingle(o);
            }
            m.Text += (DateTime.Now - t).ToString() + ";";
        }

        private void showArray(int[] a)
        {
            ListBox lb = new ListBox();
            lb.Dock = DockStyle.Fill;
            int ln = a.Length;
            // The step keeps the list near 1000 entries. For 25000 elements, s = 26 and indices 0,
            // 26, 52 and onward are listed, 962 items in all. An empty array gives s = 1 and an
            // empty list.
            int s = ln / 1000 + 1;
            for (int i = 0; i < ln; i += s)
                lb.Items.Add(a[i]);
            // The form is shown modeless with m as its owner, so this method returns at once.
            Form f = new Form() { Width = 400, Height = 400, Controls = { lb } };
            f.Show(m);

        }
        /// <summary>
        /// Spuštění TestLogu v práci na pozadí
        /// </summary>
        public void TestLogB()
        {
            // The worker runs bwLog_DoWork on a thread-pool thread, and no completion handler is
            // attached.
            BackgroundWorker bwLog = new BackgroundWorker();
            bwLog.DoWork += new DoWorkEventHandler(bwLog_DoWork);
            bwLog.RunWorkerAsync();
        }

        /// <summary>
        /// Zatížení/použití LOGování v práci na pozadí
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwLog_DoWork(object sender, DoWorkEventArgs e)
        {
            TestLog();
        }
        /// <summary>
        /// Shared counter that numbers the messages from TestLog and tLog_Tick.
        /// </summary>
        public static int logcntr = 0;
        /// <summary>
        /// Zatížení/použití LOGOvací library.
        /// </summary>
        public void TestLog()
        {
            try
            {
                // Each call writes one message at each of the error, info and debug levels, all
                // numbered with the same counter value.
                logcntr++;
                log.Error("EXT Error - "+logcntr);
                log.Info("EXT Info - "+logcntr);
                log.Debug("EXT Debug - "+logcntr);
                // Split on a null string throws NullReferenceException, so every call also logs an
                // error with an exception through the catch.
                string s = null;
                string[] s1 = s.Split(' ');
            }
            catch(Exception ex)
            {
                log.Error("TEST/TEST", ex);
            }
        }
        /// <summary>
        /// Zatížení/použití LOGOvací library v timeru.
        /// </summary>
        public void TestLog2()
        {
            // Windows Forms timer that ticks every 100 ms on the UI thread, so about ten debug
            // messages are logged per second.
            Timer tLog = new Timer() { Interval = 100 }; 
            tLog.Tick += new EventHandler(tLog_Tick);
            tLog.Start();
        }

        /// <summary>
        /// Zatížení/použití LOGOvací library v timeru.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tLog_Tick(object sender, EventArgs e)
        {
            logcntr++;
            log.Debug("EXT Debug - " + logcntr);
        }
        /// <summary>
        /// Test funkčnosti event invokatoru
        /// </summary>
        public void TestEventInterface()
        {
            p = new EventXXXPlugin();
            p.AfterEvent += AfterEvent;
            // ShowDialog blocks until the dialog closes. f_Shown runs when the dialog first
            // appears, and Do is called only after it has closed.
            using (Form f = new Form())
            {
                f.Shown += new EventHandler(f_Shown);
                f.ShowDialog(m);
            }
            
            p.Do();
        }
        private void f_Shown(object sender, EventArgs e)
        {
            p.DoInEvent();
        }
        public void AfterEvent(Object sender, EventArgs e)
        {
            // Appends "A" each time the subscribed event is raised, so the count of A's shows how
            // many times it fired.
            m.Text += "A";
        }
        public void TestSQLFilestream()
        {
            SqlConnection conn = null;
            try
            {
                conn = DataLayerHelper.getConnection();
                conn.Open();

                // Define the command.
                SqlCommand command = new SqlCommand("SELECT Data.PathName() FROM FSTable Where [key] = 200", conn);

                // Execute the command to get the .PathName for the Data column.
                string filePath = null;
                object pathObj = command.ExecuteScalar();
                // A NULL Data column comes back as DBNull and ends the test through the exception
                // below.
                if (System.DBNull.Value != pathObj)
                {
                    filePath = (string)pathObj;
                }
                else
                {
                    throw new System.Exception("Data.PathName() failed to read the path name  for the Chart column.");
                }

                // Create the transaction and command for the SqlFileStream.
                SqlTransaction tran = conn.BeginTransaction("mainTranaction");


                // Get the transaction context.
                command.Transaction = tran;
                command.CommandText = "SELECT GET_FILESTREAM_TRANSACTION_CONTEXT()";
                byte[] transactionContext = (byte[])command.ExecuteScalar();

                // FSTable size = 100 000 000
                SqlFileStream fs = new SqlFileStream(filePath, transactionContext, FileAccess.Read);
                byte[] rdata = new byte[1000000];
                byte[] rdata2; //100
                int ptr = 0;
                Stopwatch st = new Stopwatch();
                fs.Seek(0, SeekOrigin.Begin);
                // First timing: one 1000000-byte read.
                st.Start();
                fs.Read(rdata, 0, 1000000);
                st.Stop();
                string tt = st.Elapsed.ToString() + ";";
                fs.Seek(0, SeekOrigin.Begin);
                st.Reset();
                st.Start();
                ptr = 0;
                // Second timing: 1000000 reads of 100 bytes, each keeping its first byte. This
                // takes every 100th byte of the first 100000000 bytes.
                rdata2 = new byte[1000000 / 10000]; //100
                for (int i = 0; i < 1000000; i++)
                {
                    fs.Read(rdata2, 0, 1000000 / 10000);
                    rdata[i] = rdata2[0];
                }
                st.Stop();
                tt += st.Elapsed.ToString() + ";";
                fs.Seek(0, SeekOrigin.Begin);

                // Third timing: 100 block reads of 1000000 bytes, keeping every 100th byte. 100
                // blocks × 10000 samples fill rdata's 1000000 slots exactly.
                int bs = 1000000;
                int wc = 100000000 / bs; //100
                st.Reset();
                st.Start();
                ptr = 0;

                rdata2 = new byte[bs];
                for (int i = 0; i < wc; i++)
                {
                    fs.Read(rdata2, 0, bs);
                    for (int j = 0; j < bs; j += 100)
                    {
                        rdata[ptr] = rdata2[j];
                        ptr++;
                    }
                }
                st.Stop();
                tt += st.Elapsed.ToString() + ";";
                fs.Seek(0, SeekOrigin.Begin);
                st.Reset();
                st.Start();
                // Fourth timing: a single 100000000-byte read, sampled every 100th byte into the
                // same 1000000 slots.
                rdata2 = new byte[100000000];
                fs.Read(rdata2, 0, 100000000);
                ptr = 0;
                for (int i = 0; i < 100000000; i += 100)
                {
                    rdata[ptr] = rdata2[i];
                    ptr++;
                }
                st.Stop();
                tt += st.Elapsed.ToString() + ";";
                st.Reset();
                st.Start();
                ByteArray ba = new ByteArray(rdata);
                // Fifth timing: 100000000 / 4 / 100 = 250000 calls of read_float_BE over the
                // sampled buffer.
                for (int i = 0; i < (100000000 / 4 / 100); i++)
                {
                    ba.read_float_BE();
                }
                st.Stop();
                tt += st.Elapsed.ToString() + ";";
                // The five elapsed times, each followed by ";", are shown together.
                m.Text = tt;
                fs.Close();

                // Commit the transaction.
                command.Transaction.Commit();
                return;
            }
            catch (System.Exception ex)
            {
                // Failures are printed to the console. The finally block closes the connection on
                // both paths, and conn?. covers a failure before conn was assigned.
                System.Console.WriteLine(ex.ToString());
                return;
            }
            finally
            {
                conn?.Close();
            }
        }

        public void TestFiltrX()
        {
            float x1 = 0;
            float x2 = 0;
            float x3 = 0;
            float x4 = 0;
            float x5 = 0;
            float x6 = 0;
            float x7 = 0;
            float x8 = 0;
            float x9 = 0;
            float x0 = 0;
            float p1 = 0;
            float p2 = 0;
            float n1 = 0;
            float n2 = 0;
            float t = 0;
            float t1 = 0;
            float t2 = 0;
            float t3 = 0;
            float t4 = 0;

            // All inputs are zero, so every result stays zero. The order is what matters: each t
            // is first built from input pairs and stored states, then feeds t3 or t4, and only
            // then overwrites t1 or t2.
            t = x0 * (n1 + n2) + x1 * p2 + x2 * t1 + x3 * t2;
            t4 = x4 * (t + t2) + x5 * t1 + x6 * t3 + x7 * t4;
            t2 = t;
            t = x0 * (p1 + p2) + x1 * n1 + x2 * t2 + x3 * t1;
            t3 = x4 * (t + t1) + x5 * t2 + x6 * t4 + x7 * t3;
            t1 = t;
            t = x0 * (x9 + n1) + x1 * p1 + x2 * t1 + x3 * t2;
            t4 = x4 * (t + t2) + x5 * t1 + x6 * t3 + x7 * t4;
            t2 = t;
            t = x0 * (x8 + p1) + x1 * x9 + x2 * t2 + x3 * t1;
            t3 = x4 * (t + t1) + x5 * t2 + x6 * t4 + x7 * t3;
            t1 = t;
            // After the four stages, x8 and x9 become n1 and n2, the previous inputs used by the
            // next pass.
            n2 = x9;
            n1 = x8;

        }


        public class ObjTree
        {
            public List<SmpObjectDBTree> objekts;
            public ObjTree()
            {
            }

            /// <summary>
            /// Groups records first by the object of their identify record and then by that
            /// identify record. Each record is kept once per group.
            /// </summary>
            public ObjTree(IEnumerable<SmpMeasNameDB> records)
            {
                Dictionary<SmpObjectDB, Dictionary<SmpIdentifyDB, List<SmpMeasNameDB>>> items = new Dictionary<SmpObjectDB, Dictionary<SmpIdentifyDB, List<SmpMeasNameDB>>>();
                foreach (SmpMeasNameDB rec in records)
                {
                    SmpObjectDB o = rec.identifyDB.objekt;
                    SmpIdentifyDB ID = rec.identifyDB;
                    Dictionary<SmpIdentifyDB, List<SmpMeasNameDB>> o2;
                    List<SmpMeasNameDB> ID2;
                    if (!items.ContainsKey(o))
                    {
                        o2 = new Dictionary<SmpIdentifyDB, List<SmpMeasNameDB>>();
                        items.Add(o, o2);
                    }
                    else
                        o2 = items[o];
                    if (!o2.ContainsKey(ID))
                    {
                        ID2 = new List<SmpMeasNameDB>();
                        o2.Add(ID, ID2);
                    }
                    else
                        ID2 = o2[ID];
                    if (!ID2.Contains(rec))
                        ID2.Add(rec);
                }
                // Dictionary enumeration order is not specified, so the order of objects and
                // identifies in the tree need not follow the input order.
                objekts = new List<SmpObjectDBTree>();
                foreach (SmpObjectDB o in items.Keys)
                {
                    SmpObjectDBTree objekt = new SmpObjectDBTree(o);
                    objekts.Add(objekt);
                    Dictionary<SmpIdentifyDB, List<SmpMeasNameDB>> o2 = items[o];
                    foreach (SmpIdentifyDB ID in o2.Keys)
                    {
                        SmpIdentifyDBTree id = new SmpIdentifyDBTree(ID);
                        objekt.Idents.Add(id);
                        foreach (SmpMeasNameDB ID2 in o2[ID])
                        {
                            // Each leaf is a new SmpMeasNameDB built from measName and Session
                            // with a null third argument, and only UserName is copied. The tree
                            // does not hold the input records themselves.
                            SmpMeasNameDB r = new SmpMeasNameDB(ID2.measName, ID2.Session, null);
                            r.UserName = ID2.UserName;
                            id.Records.Add(r);
                        }
                    }

                }
            }
        }
        public class SmpObjectDBTree : SmpObjectDB
        {
            public List<SmpIdentifyDBTree> Idents = new List<SmpIdentifyDBTree>();
            public SmpObjectDBTree()
            {

            }
            /// <summary>
            /// Creates a new object in the source's session and copies UserName and objekt. Idents
            /// starts empty and is filled by ObjTree.
            /// </summary>
            public SmpObjectDBTree(SmpObjectDB objekt) : base(objekt.Session)
            {
                UserName = objekt.UserName;
                base.objekt = objekt.objekt;
            }
        }
        public class SmpIdentifyDBTree : SmpIdentifyDB
        {
            public List<SmpMeasNameDB> Records = new List<SmpMeasNameDB>();
            public SmpIdentifyDBTree()
            {

            }
            /// <summary>
            /// Copies the device identification fields into a new instance in the same session.
            /// deviceUrl entries are appended to this instance's own collection with AddRange.
            /// </summary>
            public SmpIdentifyDBTree(SmpIdentifyDB ident) : base(ident.Session)
            {

                AdeviceAddress = ident.AdeviceAddress;
                BootloaderVersion = ident.BootloaderVersion;
                DeviceAddr = ident.DeviceAddr;
                DeviceNo = ident.DeviceNo;
                DeviceTypeDB = ident.DeviceTypeDB;
                deviceUrl.AddRange(ident.deviceUrl);
                HardwareVersion = ident.HardwareVersion;
                PropsTypeDB = ident.PropsTypeDB;
                SoftwareModules = ident.SoftwareModules;
                SoftwareVersion = ident.SoftwareVersion;
                SubDeviceTypeDB = ident.SubDeviceTypeDB;
            }
        }
        public class SmpObjectDBTreeAdv : SmpObjectDBTree
        {
            public string INFO;
            public SmpObjectDBTreeAdv()
            {

            }
            public SmpObjectDBTreeAdv(SmpObjectDBTree rec, string INFO) : base(rec)
            {
                this.INFO = INFO;
                // Shares rec's Idents list rather than copying it, so changes through either
                // object show in both.
                Idents = rec.Idents;
            }

        }
        /// <summary>
        /// Value-type pair of a time stamp and a byte array. ToString shows only Time.
        /// </summary>
        public struct sortValueS
        {
            public long Time;
            public Byte[] Data;

            public sortValueS(long Time, Byte[] Data)
            {
                this.Data = Data;
                this.Time = Time;
            }

            public override string ToString()
            {
                return this.Time.ToString();
            }
        }
        /// <summary>
        /// Reference-type counterpart of sortValueS, with the same fields and ToString.
        /// </summary>
        public class sortValue
        {
            public long Time;
            public Byte[] Data;

            public sortValue(long Time, Byte[] Data)
            {
                this.Data = Data;
                this.Time = Time;
            }

            public override string ToString()
            {
                return this.Time.ToString();
            }
        }


        /// <summary>
        /// Holds a 32-bit DataP and a 16-bit Length in place of a byte array, so the struct carries
        /// no array reference.
        /// </summary>
        public struct sortValueP
        {
            public long Time;
            public UInt32 DataP;
            public UInt16 Length;

            public sortValueP(long Time, UInt32 DataP, UInt16 Length)
            {
                this.DataP = DataP;
                this.Time = Time;
                this.Length = Length;
            }

            public override string ToString()
            {
                return this.Time.ToString();
            }
        }
        /// <summary>
        /// Test load/store Boolean table
        /// </summary>
        public class TestBoolTable : XPLiteObject
        {
            /// <summary>
            /// Key(true) marks an XPO key that the database generates.
            /// </summary>
            [Key(true)]
            public int Key;
            public bool b1;
            public bool b2;
            public bool b3;
            public bool b4;
            public bool b5;
            public bool b6;
            public bool b7;
            public bool b8;
            public bool b9;
            public bool b10;
            public TestBoolTable()
            {
                b1 = b3 = b5 = b9 = true;
            }
            /// <summary>
            /// This constructor does not set the flags, so all ten stay false. Only the
            /// parameterless constructor sets b1, b3, b5 and b9.
            /// </summary>
            public TestBoolTable(Session s) { }
        }

        public class Bod
        {
            public float X;
            public float Y;
            public float Z;

            public Bod() { }
        }

        /// <summary>
        /// Explicit layout puts Value and the four bytes at offsets 0 to 3. On a little-endian
        /// machine, 0x12345678 gives Byte1 = 0x78 and Byte4 = 0x12.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct Int32ConverterX
        {
            [FieldOffset(0)]
            public int Value;

            [FieldOffset(0)]
            public byte Byte1;

            [FieldOffset(1)]
            public byte Byte2;

            [FieldOffset(2)]
            public byte Byte3;

            [FieldOffset(3)]
            public byte Byte4;

            public Int32ConverterX(int value)
                : this()
            {
                // The bytes are cleared first; writing Value then sets all four overlapping bytes.
                this.Byte1 = 0;
                this.Byte2 = 0;
                this.Byte3 = 0;
                this.Byte4 = 0;
                this.Value = value;
            }

            public static implicit operator Int32(Int32ConverterX value)
            {
                return value.Value;
            }

            /// <summary>
            /// The implicit conversions allow an int and an Int32ConverterX to be assigned to each
            /// other in both directions.
            /// </summary>
            public static implicit operator Int32ConverterX(Int32 value)
            {
                return new Int32ConverterX(value);
            }
        }
        public class TVal
        {
            public int Val;
            public TVal2 ic;
            /// <summary>
            /// Constructing a TVal builds the chain TVal, TVal2, TVal3, so ic.ic is not null right
            /// after construction.
            /// </summary>
            public TVal()
            {
                this.ic = new TVal2();
            }
            public class TVal2
            {
                public TVal3 ic;
                public TVal2()
                {
                    this.ic = new TVal3();
                }
                public class TVal3
                {
                    public int Val;
                }
            }
        }
        public class TestC1 : XPLiteObject
        {
            public float AAA;
            /// <summary>
            /// Read-only view of AAA.
            /// </summary>
            public float AAA_C
            {
                get { return this.AAA; }
            }
            public TestC1()
            {
                
            }
        }
        public class TestC2 : XPLiteObject
        {
            public float AAA;
            public float AAA_C
            {
                get { return AAA; }
            }
            public TestC2()
            {
            }
        }
        public class SERs
        {
            public string ser1;
            public string ser2;
            public string ser3;
            public SERs()
            {
            }
        }

        /// <summary>
        /// Wraps an already open Stream for SharpZipLib's IStaticDataSource. GetSource returns the
        /// same stream on every call, so its position carries over from one caller to the next.
        /// </summary>
        public class StreamDataSource : IStaticDataSource
        {
            Stream s;
            public StreamDataSource(Stream s)
            {
                this.s = s;
            }
            public Stream GetSource()
            {
                return s;
            }
        }
        /// <summary>
        /// Sets the table name under which XPO stores XPTA.
        /// </summary>
        [Persistent("A/*-+~!@#$%^&*()_/\\'-_=-???☠☠")]
        public class XPTA : XPLiteObject
        {
            [Key(true)]
            public int key;
            public string AAA;
            public string BBB;


        }
        public class XXXT : XPLiteObject
        {
            [Key(true)]
            public int key;
            public int val;

            public XXXT(Session s) : base(s) { }

            /// <summary>
            /// Sets val at creation; key is generated by the database.
            /// </summary>
            public XXXT(Session s, int val) : base(s)
            {
                this.val = val;
            }
        }

        public class TESTGC : XPLiteObject
        {
            public float Value;
            public float ValueProp { get { return Value; } }
            public TESTGC()
            {
                // Value starts at 5, and ValueProp and RetunValue both return it.
                Value = 5;
            }
            public float RetunValue()
            {
                return Value;
            }
        }
        public class Obj<T>
        {
            public T value;
            public Obj(T value)
            {
                this.value = value;
            }
            /// <summary>
            /// Lets a plain T stand where an Obj&lt;T&gt; is expected: Obj&lt;int&gt; o = 3 wraps
            /// the value 3.
            /// </summary>
            public static implicit operator Obj<T>(T b)
            {
                return new Obj<T>(b);
            }
        }
        public class TestSTR
        {
            public string Name;
            public int ID;
            /// <summary>
            /// XmlSerializer writes Value as the element's text content, while Name and ID become
            /// child elements.
            /// </summary>
            [System.Xml.Serialization.XmlText()]
            public string Value;


        }
        public class GUIDTEST : List<float>
        {
            public string aaa;

        }
        public class CLS
        {
            public UInt32 Val;

            /// <summary>
            /// Val counts steps of 0.2: a Val of 25 reads back as 5.0.
            /// </summary>
            public float Val_C
            {
                get
                {
                    return (float)Val * 0.2f;
                }
                set
                {
                    float ccc = 0.2f;
                    // The setter divides by 0.2 and truncates to UInt32, so setting 1.0 stores 5.
                    // Val is assigned twice, and the second assignment is the one that remains.
                    UInt32 c = (UInt32)(value / ccc);
                    Val = c;
                    double e = value / 0.2f;
                    Val = (uint)(value / 0.2f);
                }
            }
        }
        public class ByteReader : IEnumerable<byte>, IDisposable
        {
            private FileStream fs;
            private long length;

            /// <summary>
            /// The file is opened for reading with read sharing and positioned at start. The reader
            /// owns the stream until Dispose.
            /// </summary>
            public ByteReader(string file, long start, long length)
            {
                this.fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
                this.fs.Seek(start, SeekOrigin.Begin);
                this.length = length;
            }
            #region IEnumerable<byte> Members
            /// <summary>
            /// Both GetEnumerator methods delegate to GetEnumeratorX.
            /// </summary>
            public IEnumerator<byte> GetEnumerator()
            {
                return this.GetEnumeratorX();
            }
            #endregion

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this.GetEnumeratorX();
            }

            #endregion

            /// <summary>
            /// Runs lazily and yields at most length bytes, stopping early when ReadByte returns -1
            /// at end of file. It reads from the shared stream position, so a second enumeration
            /// continues where the first stopped instead of starting again at start.
            /// </summary>
            public IEnumerator<byte> GetEnumeratorX()
            {
                for (int i = 0; i < this.length; i++)
                {
                    int v = this.fs.ReadByte();
                    if (v < 0)
                        break;

                    yield return (byte)v;
                }
            }

            #region IDisposable Members

            /// <summary>
            /// Closes the file opened by the constructor; enumerating afterwards throws.
            /// </summary>
            public void Dispose()
            {
                this.fs.Dispose();
            }

            #endregion
            /// <summary>
            /// Collects the bytes that remain from the current stream position, up to length, into
            /// a list.
            /// </summary>
            public List<byte> GetAll()
            {
                List<byte> ret = new List<byte>();
                foreach (byte b in this)
                {
                    ret.Add(b);
                }
                return ret;
            }
        }

        public partial class OBJ : XPLiteObject
        {
            public float Val;
            public float Val2;
            public float Val3;
            public Int32 Val4;
            public List<byte> Val5;
            public String xxx;
            public UInt64 ValL;
            public UInt16 ValS;
            public float ValF;



            /// <summary>
            /// Reads and writes Val directly.
            /// </summary>
            public float ValC
            {
                get { return Val; }
                set { Val = value; }
            }
        }
        /// <summary>
        /// Shared instance that Test creates on its first call.
        /// </summary>
        public static TestFunction tf = null;
        public static int cnt = 0;
        private static DateTime curTime = new DateTime(2016, 10, 29, 16, 0, 0, 200);
        public static BackgroundWorker bwX = null;
        /// <summary>
        /// Reads 16 bytes as a Guid; Guid.Empty is returned as null.
        /// </summary>
        private static object ReadGuidOrNull(ref DumpReader dump)
        {
            Guid tmp = new Guid(dump.Reader.ReadBytes(16));
            return tmp == Guid.Empty ? null : (object)tmp;
        }
        /// <summary>
        /// A stored zero is returned as null, so zero and a missing value cannot be told apart.
        /// </summary>
        private static object ReadInt32OrNull(ref DumpReader dump)
        {
            Int32 tmp = dump.Reader.ReadInt32();
            return tmp != 0 ? (object)tmp : null;
        }
        /// <summary>
        /// UInt64.MaxValue is the null marker; every other value, including 0, is returned boxed.
        /// </summary>
        private static object ReadUInt64OrNull(ref DumpReader dump)
        {
            UInt64 tmp = dump.Reader.ReadUInt64();
            return tmp != UInt64.MaxValue ? (object)tmp : null;
        }
        /// <summary>
        /// Reads a 32-bit length prefix and then that many bytes. The result is returned as read,
        /// with no null mapping.
        /// </summary>
        private static object ReadLengthPrefixedBytes(ref DumpReader dump)
        {
            int l = dump.Reader.ReadInt32();
            return dump.Reader.ReadBytes(l);
        }
        /// <summary>
        /// An empty string is returned as null.
        /// </summary>
        private static object ReadStringOrNull(ref DumpReader dump)
        {
            String tmp = dump.Reader.ReadString();
            return tmp != "" ? (Object)tmp : null;
        }
        /// <summary>
        /// Reads the value as Int64 ticks, and 0 ticks (DateTime.MinValue) is returned as null.
        /// Negative or out-of-range tick counts make the DateTime constructor throw.
        /// </summary>
        private static object ReadDateTimeOrNull(ref DumpReader dump)
        {
            DateTime tmp = new DateTime(dump.Reader.ReadInt64());
            return tmp != DateTime.MinValue ? (object)tmp : null;
        }
        /// <summary>
        /// Three-state value: 1 is true and 0 is false. Any other number, such as -1 or 2, becomes
        /// DBNull.Value rather than null, unlike the other readers.
        /// </summary>
        private static object ReadBooleanOrDBNull(ref DumpReader dump)
        {
            int x = dump.Reader.ReadInt32();
            if (x == 1)
                return true;
            else if (x == 0)
                return false;
            else
                return DBNull.Value;
        }
    }
}
