/*
 * Timing and stress experiments run against the application's data store, configuration and
 * libraries, each reporting its results as text on the form held in m. TestCfgAndDictionary,
 * TestHashSet, TestProps and TestParallel time tight loops. TestGetInfo compares raw SQL reads,
 * GetArchivesInfo, an XPO collection and data-source calls over the UniArchiveBinPack table.
 * BigZip starts a BackgroundWorker whose three handlers share the lb and lt fields: BigZip must
 * create lb before the worker runs, and Bw_DoWork sets lt before its first progress report so each
 * logged interval is measured from there.
 */
using DevExpress.Xpo;
using ENVIS.Facade;
using ENVIS.Model;
using ICSharpCode.SharpZipLib.Zip;
using QUADETOR.GUILib;
using QUADETOR.Lib.Services;
using QUADETOR.Lib.Trends;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace ENVIS.App
{
  public partial class TestFunction
  {
    private void TestCfgAndDictionary()
    {
      try
      {
        // Loads the configuration of the selected measurement and feeds its description and data
        // bytes into a UniversalConfigs, so the loops below time real config lookups against plain
        // dictionary reads.
        ENVIS.Model.UniConfig conf = MainForm.dataSource.DataStore.GetConf(m.panelDataNavig.MeasureSelected, new DateTime(2022, 1, 1), DevExpress.Xpo.Session.DefaultSession);
        QUADETOR.Structures.UniversalConfigs uc = new QUADETOR.Structures.UniversalConfigs();
        uc.SetConfigDescription(new QUADETOR.Structures.ByteArray(conf.Description.Data));
        uc.SetConfigData(new QUADETOR.Structures.ByteArray(conf.Data.Data));
        Dictionary<String, Object> d = new Dictionary<string, object>();
        Random r = new Random();
        // 4997 random six-character keys plus the three fixed keys below give a 5000-entry
        // dictionary. Random keys may repeat, and then Add throws; the catch shows that exception
        // in m.Text instead of timings.
        for (int i = 0; i < 4997; i++)
        {
          const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
          String aa = new string(Enumerable.Repeat(chars, 6).Select(s => s[r.Next(s.Length)]).ToArray());
          d.Add(aa, (float)(r.NextDouble() * 1000));
        }
        // None of these three keys can clash with the random ones, since none of them is six
        // characters long.
        d.Add("A", 230.0F);
        d.Add("InstallUnom", 230.0F);
        d.Add("ABCDEFGHIJKLMNOPQRSTUVWXYZ012345678ABCDEFGHIJKLMNOPQRSTUVWXYZ012345678", 230.0F);
        float[] FF = new float[] { 230.0F, 50, 50, 50, 230.0F };

        // Every timed section runs ten million times, and each elapsed time is appended with a
        // trailing comma, giving one comma-separated row in m.Text.
        int maxI = 10000000;
        string ss = null;
        Stopwatch sw = new Stopwatch();
        sw.Start();
        for (int i = 0; i < maxI; i++)
        {
          int ic = uc.GetConfIC("Install");
          var FFX = uc.GetValue<float>(ic, "Unom", 300);
        }

        sw.Stop();
        ss += sw.Elapsed.ToString() + ", ";
        sw.Reset();
        sw.Start();
        for (int i = 0; i < maxI; i++)
        {
          int ic = uc.GetConfIC("Identify");
          var FF1 = uc.GetValue<ushort>(ic, "PropsType", (ushort)5);
        }

        sw.Stop();
        ss += sw.Elapsed.ToString() + ", ";
        sw.Reset();
        sw.Start();
        for (int i = 0; i < maxI; i++)
        {
          int ic = uc.GetConfIC("Message");
          var FF2 = uc.GetValue<byte>(ic, "isDC", (byte)5);
        }

        sw.Stop();
        ss += sw.Elapsed.ToString() + ", ";
        sw.Reset();
        sw.Start();
        for (int i = 0; i < maxI; i++)
        {
          d.TryGetValue("InstallUnom", out var r2); var ch = (float)r2;
        }
        sw.Stop();
        ss += sw.Elapsed.ToString() + ", ";
        sw.Reset();
        sw.Start();
        for (int i = 0; i < maxI; i++)
        {
          
          d.TryGetValue("A", out var r2); var ch = (float)r2;
        }

        sw.Stop();
        ss += sw.Elapsed.ToString() + ", ";
        sw.Reset();
        sw.Start();
        for (int i = 0; i < maxI; i++)
        {

          d.TryGetValue("ABCDEFGHIJKLMNOPQRSTUVWXYZ012345678ABCDEFGHIJKLMNOPQRSTUVWXYZ012345678", out var r2); var ch = (float)r2;
        }

        sw.Stop();
        ss += sw.Elapsed.ToString() + ", ";
        sw.Reset();
        sw.Start();
        for (int i = 0; i < maxI; i++)
        {

          // The key differs from the stored long key only by its last character, so this loop
          // times a lookup that misses.
          d.TryGetValue("ABCDEFGHIJKLMNOPQRSTUVWXYZ012345678ABCDEFGHIJKLMNOPQRSTUVWXYZ012345678X", out var r2);
        }

        sw.Stop();
        ss += sw.Elapsed.ToString() + ", ";
        sw.Reset();
        sw.Start();
        // The array read and the empty loop below give baselines to set against the lookup
        // timings.
        for (int i = 0; i < maxI; i++)
        {
          float ff = FF[4];
        }

        sw.Stop();
        ss += sw.Elapsed.ToString() + ", ";
        sw.Reset();


        sw.Start();
        for (int i = 0; i < maxI; i++)
        {
        }

        sw.Stop();
        ss += sw.Elapsed.ToString() + ", ";
        sw.Reset();

        m.Text = ss;
      }
      catch (Exception ex)
      {
        m.Text = ex.ToString();
      }

      return;
      

    }

    private void TestHashSet()
    {
      int maxI = 1000000;
      List<String> c = new List<string>();

      // The fixed seed makes every run build the same million strings; duplicates among them
      // collapse when added to the set.
      Random r = new Random(1000);
      for (int i = 0; i < maxI; i++)
      {
        const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        String aa = new string(Enumerable.Repeat(chars, 6).Select(s => s[r.Next(s.Length)]).ToArray());
        c.Add(aa);
      }


      Stopwatch sw = new Stopwatch();
      sw.Start();
      HashSet<string> hs = new HashSet<string>();
      foreach (var c2 in c)
      { 
          hs.Add(c2);
      }
      sw.Stop();
      m.Text += "," + sw.Elapsed.ToString();

      // Groups the distinct strings by their hash code, so any list holding more than one string
      // marks a collision.
      Dictionary<int, List<string>> d = new Dictionary<int, List<string>>();      
      foreach(var hh in hs)
      {
        int k = hh.GetHashCode();
        if(!d.TryGetValue(k,out var dd))
        {
          dd = new List<string>();
          d.Add(k, dd);
        }
        dd.Add(hh);
      }
      // hs5 ends up holding every string that shares its hash code with at least one other string.
      HashSet<String> hs5 = new HashSet<string>();
      foreach (var hh in d.Where(x => x.Value.Count > 1))
      {
        foreach(var hh2 in hh.Value)
        hs5.Add(hh2);
      }

    }



    private void BigZip()
    {
      using (SaveFileDialog sf = new SaveFileDialog())
      {
        sf.Filter = "zip|*.zip";
        if (sf.ShowDialog(m) == DialogResult.OK)
        {
          // The form only hosts the progress list; ShowDialog blocks here until the user closes
          // it, while the worker keeps running.
          var f = new System.Windows.Forms.Form();
          lb = new System.Windows.Forms.ListBox();
          lb.Parent = f;
          lb.Dock = System.Windows.Forms.DockStyle.Fill;
          BackgroundWorker bw = new BackgroundWorker();
          bw.WorkerReportsProgress = true;
          bw.DoWork += Bw_DoWork;
          bw.ProgressChanged += Bw_ProgressChanged;
          bw.RunWorkerCompleted += Bw_RunWorkerCompleted;
          bw.RunWorkerAsync(sf.FileName);
          f.ShowDialog(m);
        }
      }
    }
    
    /// <summary>
    /// Runs after Bw_DoWork ends; an exception thrown during the work arrives as e.Error and is
    /// shown in a message box.
    /// </summary>
    private void Bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if(e.Error != null)
      {
        AdvancedMessageBox.Show(e.Error.ToString(), Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
      }
      return;
    }


    /// <summary>
    /// Logs each reported value with the time elapsed since the previous report, then moves lt
    /// forward so the next entry is again an interval.
    /// </summary>
    private void Bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      DateTime k = DateTime.Now;
      lb.Items.Add(e.ProgressPercentage.ToString()+ " - " + (k - lt).ToString());
      lt = k;
      return;
    }

    private void Bw_DoWork(object sender, DoWorkEventArgs e)
    {
      BackgroundWorker w = sender as BackgroundWorker;


      string zipFile = e.Argument as String;
      // The temporary file is written beside the chosen zip and deleted once the archive is
      // committed.
      string fileName = System.IO.Path.GetDirectoryName(zipFile) + "\\xxx.dat";
      FileStream sa1 = System.IO.File.Create(fileName);
      // The fixed seed makes the 100,000,000 random bytes the same on every run, so the
      // compression load does not change between runs.
      System.Random rand = new System.Random(5);
      var buffer = new byte[100000000];
      rand.NextBytes(buffer);
      sa1.Write(buffer, 0, 100000000);
      sa1.Close();

      
      ICSharpCode.SharpZipLib.Zip.ZipFile t = new ICSharpCode.SharpZipLib.Zip.ZipFile(new FileStream(zipFile, FileMode.OpenOrCreate, FileAccess.ReadWrite));
      // Direct update mode writes the updates straight into the archive file.
      t.BeginUpdate(new DiskArchiveStorage(t, ICSharpCode.SharpZipLib.Zip.FileUpdateMode.Direct));
      lt = DateTime.Now;
      // The same source file is queued 400 times under the names UNI/0.dat to UNI/399.dat. In
      // SharpZipLib, Add only queues an entry and CommitUpdate writes all of them, so the large
      // gap shows up in the final report.
      for(int i=0;i<400;i++)
      {
        t.Add(fileName, "UNI/"+i+".dat");
        w.ReportProgress(i+1);

      }
      t.CommitUpdate();
      // 100000 lies outside the 1 to 400 range of the loop and marks the end of the commit in the
      // progress list.
      w.ReportProgress(100000);
      System.IO.File.Delete(fileName);

      return;
    }




    /// <summary>
    /// Builds, for each measure ID, an array indexed by archive ID. Each ArchInfo holds the summed
    /// Count and the list of times read from the TimeIndexes blobs of that measure and archive.
    /// </summary>
    private Dictionary<int, ArchInfo[]> GetArchivesInfo(Session s)
    {
      // Sized one past the largest SmpArchiveTypes value so that cUM[nMark] can be indexed by
      // archive ID directly; an ID above that value would throw.
      int maxArch = (ushort)Enum.GetValues(typeof(SmpArchiveTypes)).Cast<SmpArchiveTypes>().Max()+1;
      var cc = s.Connection as Microsoft.Data.SqlClient.SqlConnection;
      using (var q = new Microsoft.Data.SqlClient.SqlCommand(
          "SELECT [keymeasName],[keyArchID],[TimeIndexes],[Count],[ArchDef],[Period] FROM [UniArchiveBinPack] " +
          "WHERE Period!=0 order by keymeasName asc, keyArchID asc, keyTime asc",cc))
      {
        

        object[] VV = new object[6];
        Dictionary<int, ArchInfo[]> ret = new Dictionary<int, ArchInfo[]>();
        byte nMark, prevAID = 0xFF;
        int prevIC = -1, prevOffset=-1, prevDef = -1;
        
        ByteArray bArr = null;
        List<DateTime> dates = null;
        DateTime date;
        uint count = 0;
        ArchInfo[] cUM = null;
        ArchInfo prevUM=null;
        using (var r1 = q.ExecuteReader())
        {
          foreach (var sDR1 in r1)
          {
            var dr1 = sDR1 as System.Data.IDataRecord;
            dr1.GetValues(VV);
            int ic = (int)VV[0];
            nMark = (byte)VV[1];
            // A new group starts here. The finished group receives its dates and count before a
            // fresh ArchInfo takes its place.
            if(ic != prevIC || nMark!=prevAID)
            {
              if(ic != prevIC)
              {
                if (!ret.TryGetValue(ic, out cUM))
                {
                  cUM = new ArchInfo[maxArch];
                  ret.Add(ic, cUM);
                }
                prevIC = ic;
              }
              if(prevUM!=null)
              {
                prevUM.Times = dates;
                prevUM.Count = count;
              }
              prevUM = new ArchInfo();
              prevUM.archID = nMark;
              cUM[nMark] = prevUM;
              
              dates = new List<DateTime>();
              count = 0;
              prevAID = nMark;
              // Resetting prevOffset means the first row of a group never merges with the last row
              // of the group before it.
              prevOffset = -1;
            }

            // Count arrives as a SQL decimal, so it is unboxed as decimal before narrowing to
            // uint.
            count += (uint)(decimal)VV[3];

            byte[] indexes = (byte[])VV[2];
            int length = indexes.Length;
            bArr = new ByteArray(indexes);

            int aIF = (int)VV[4];
            int cT = (int)(decimal)VV[5];
            // Each blob holds a big-endian time at offset 4, and more times from offset 16 on at a
            // 12-byte stride.
            date = bArr.read_DateTime_BE(4);

            int i;

            // A row with the same period and ArchDef as the previous row may continue the previous
            // row's run of times. With a period of 1000, a first time 1000 ms after the last
            // stored one is within 1500 and merges, but a gap of 2000 does not.
            if(cT == prevOffset && aIF == prevDef)
            {
              int cC = dates.Count;
              if(cC>0 && (date-dates[cC-1]).TotalMilliseconds<=1.5*cT)
              {
                // On a merge, the last stored time is replaced by the one at offset 16 and the
                // times from offset 28 on are appended. The row's time at offset 4 is not added.
                dates[cC - 1] = bArr.read_DateTime_BE(16);
                
                for (i = 28; i < length; i += 12)
                {
                  dates.Add(bArr.read_DateTime_BE(i));
                }

                continue;
              }
            }
            prevOffset = cT;
            prevDef = aIF;
            dates.Add(date);
            for (i = 16; i < length; i += 12)
            {
              dates.Add(bArr.read_DateTime_BE(i));
            }
          }
        }
        // The last group is never followed by a group change, so its dates and count are stored
        // here.
        if(prevUM!=null)
        {
          prevUM.Times = dates;
          prevUM.Count = count;
        }

        return ret;
      }
    }




    private void TestGetInfo()
    {
      try
      {
        ENVIS.Facade.IDataSource fc = MainForm.dataSource;

        var ds = fc.DataStore;
        var eds = (DevExpress.Xpo.Session)fc.DefaultSession;
        // Loads the records that the later interval and row-count timings iterate over.
        var a1 = fc.GetRecords((ENVIS.Model.SmpObjectDB)null);
        List<List<DateRange>> List1 = new List<List<DateRange>>();
        object[] Values = new object[5];


        Stopwatch sw = new Stopwatch();
        sw.Start();
        ulong cnt3 = 0;
        using (var q3 = new Microsoft.Data.SqlClient.SqlCommand(
            "SELECT [keymeasName],[keyArchID],[TimeIndexes],[Count] FROM [UniArchiveBinPack] WHERE Period!=0 order by keymeasName asc, keyArchID asc, keyTime asc",
            eds.Connection as Microsoft.Data.SqlClient.SqlConnection))
        {
          using (var r3 = q3.ExecuteReader())
          {
            var aaa = r3.Cast<System.Data.IDataRecord>();
            // Sums Count over all archive rows through Parallel.ForEach; the time is written first
            // in m.Text.
            Parallel.ForEach(aaa, (x) =>
             {
               x.GetValues(Values);
            
               cnt3 += (uint)(decimal)Values[3];
             }
            );
          }
        }
        sw.Stop();
        m.Text =sw.Elapsed.ToString();
        sw.Reset();
        #region

        sw.Start();
        var xxx = GetArchivesInfo(eds);
        sw.Stop();
        m.Text += sw.Elapsed.ToString();
        sw.Reset();

        sw.Start();
        ulong cnt2=0;
        ulong cnt = 0;
        ulong cnt1 = 0;
        // Rows with Period 0 are read separately, summing their Count and the byte lengths of the
        // Data and DataBuf blobs.
        using (var q = new Microsoft.Data.SqlClient.SqlCommand(
            "SELECT [keymeasName],[keyArchID],[Count],[Data],[DataBuf] FROM [UniArchiveBinPack] where Period=0",
            eds.Connection as Microsoft.Data.SqlClient.SqlConnection))
        {
          using (var r1 = q.ExecuteReader())
          {

            foreach (var dr1 in r1)
            {

              ((System.Data.IDataRecord)dr1).GetValues(Values);
              cnt2 += (uint)(decimal)Values[2];
              cnt += (ulong)((byte[])Values[3]).Length;
              cnt1 += (ulong)((byte[])Values[4]).Length;
              
            }
          }
        }
        sw.Stop();
        m.Text += "; " + sw.Elapsed.ToString();
        sw.Reset();

        sw.Start();
        ulong cnt4 = 0;
        // Reads the same table through an XPO collection, for comparison with the raw SQL readers
        // above.
        foreach (UniArchiveBinPack uabp in new DevExpress.Xpo.XPCollection<UniArchiveBinPack>(eds))
        {
          cnt4 += (uint)uabp.Count;
        }
        sw.Stop();
        m.Text += "; " + sw.Elapsed.ToString();
        sw.Reset();



        sw.Start();
        foreach (var v in a1)
        {
          List1.Add(ds.getIntervals(eds, 0, v));
        }

        sw.Stop();
        m.Text += ";" + sw.Elapsed.ToString();
        sw.Reset();
        List<int> ccc = new List<int>();
        sw.Start();
        foreach (var v in a1)
        {
          // An archive description with ID 0 is built for each record, so that row counting
          // through the data source can be timed per record.
          ArchDescriptionDB a22 = new ENVIS.Model.ArchDescriptionDB(0, v.identifyDB);
          ccc.Add(fc.GetRowsCount(v, a22));
        }
        sw.Stop();
        m.Text += "; " + sw.Elapsed.ToString();
        sw.Reset();
        List<uint> ddd = new List<uint>();
        sw.Start();
        foreach (var v in a1)
        {
          ddd.Add(ds.GetRowsCount(v, 0, eds));
        }
        sw.Stop();
        m.Text += "; " + sw.Elapsed.ToString();
        sw.Reset();

        #endregion
      }
      catch (Exception e)
      {
        m.Text = e.Message;
      }
      return;
    }

    public void TestParallel()
    {
      Stopwatch sw = new Stopwatch();
      sw.Start();
      // Runs 1000 empty 40-million-step loops, first spread over Parallel.For and then one after
      // another. The two times are joined in m.Text with no separator.
      Parallel.For(0, 1000,
         (x =>
         {
           for (int ix = 0; ix < 40000000; ix++) ;
         }));
      sw.Stop();
      m.Text = sw.Elapsed.ToString();
      sw.Reset();

      sw.Start();
      for (int i = 0; i < 1000; i++)
      {
        for (int ix = 0; ix < 40000000; ix++) ;
      }
      sw.Stop();
      m.Text += sw.Elapsed.ToString();
      sw.Reset();
    }
    public void TestProps()
    {
      Stopwatch sw = new Stopwatch();
      // Find with ignoreCase true matches a property named Count in any letter case. It returns
      // null if there is none, and then SetValue below throws.
      var hh = TypeDescriptor.GetProperties(typeof(XXXaaa)).Find("Count", true);
      XXXaaa a1 = new XXXaaa();
      a1.Count = 5;
      sw.Start();
      for (int i = 0; i < 1000000; i++)
        hh.SetValue(a1, 66);
      sw.Stop();
      m.Text = sw.Elapsed.ToString();

    }

    public void TestSerializace()
    {

      try
      {

        // TestCC is passed as an extra type so the serializer accepts a TestCC instance in Obj.
        XmlSerializer s = new XmlSerializer(typeof(SerA), new Type[] { typeof(TestCC) });
        SerA t1 = new SerA();
        t1.Name = "Name";
        t1.A = "A";
        t1.B = "B";
        t1.C = "C";
        t1.CL = new SerA.CLS { A = "A", B = "B" };
        t1.Obj = new TestCC() { AAA = "AAA" };
        MemoryStream sa1 = new MemoryStream();
        s.Serialize(sa1, t1);
        sa1.Position = 0;
        s.Deserialize(sa1);

        sa1.Position = 0;
        string text;
        // Disposing the reader also closes sa1, so a new MemoryStream is created before writing
        // the edited text.
        using (var sa2 = new StreamReader(sa1))
        {
          text = sa2.ReadToEnd();
        }
        // Replace renames every occurrence of SerA in the XML, including any inside values, and
        // the text is then deserialized as SerB. Any failure is caught and ignored.
        text = text.Replace("SerA", "SerB");
        sa1 = new MemoryStream();
        StreamWriter sa3 = new StreamWriter(sa1);
        sa3.Write(text);
        sa3.Flush();
        sa1.Position = 0;
        XmlSerializer s1 = new XmlSerializer(typeof(SerB));
        s1.Deserialize(sa1);

      }
      catch (Exception e)
      {

      }

    }
    /// <summary>
    /// Starts four workers that log at the same time, each tagged with its own letter. The method
    /// returns at once without waiting for them.
    /// </summary>
    public void TestLogFnc()
    {
      BackgroundWorker bw1 = new BackgroundWorker();
      bw1.DoWork += BwLog_DoWork;
      bw1.RunWorkerAsync("A");
      BackgroundWorker bw2 = new BackgroundWorker();
      bw2.DoWork += BwLog_DoWork;
      bw2.RunWorkerAsync("B");

      BackgroundWorker bw3 = new BackgroundWorker();
      bw3.DoWork += BwLog_DoWork;
      bw3.RunWorkerAsync("C");

      BackgroundWorker bw4 = new BackgroundWorker();
      bw4.DoWork += BwLog_DoWork;
      bw4.RunWorkerAsync("D");
    }
    private void BwLog_DoWork(object sender, DoWorkEventArgs e)
    {
      // Each worker writes one million debug entries with a new exception carrying its tag,
      // putting concurrent load on LogFnc.
      string TT = "ERR_" + (e.Argument?.ToString());
      for(int i=0;i<1000000;i++)
        LogFnc.LogDebug(new Exception( TT), "BwLog_DoWork");
    }
  }

}
