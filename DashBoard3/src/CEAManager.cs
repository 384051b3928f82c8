using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ENVIS.Facade;
using ENVIS.Model;
using ICSharpCode.SharpZipLib.Zip;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Resources;

namespace DashBoard3
{
    /// <summary>
    /// The CEA manager's job: every chosen .cea is read and written again (all its records and
    /// archives, cut to the chosen range and aggregated as chosen) through the data layer's export
    /// into the temp folder dest (a record already written takes the later file's rows into its part, without the
    /// rows it holds); the results are then joined into one .cea (FileName), each file's
    /// records numbered on after the previous file's, and copied to UserFileName (its name
    /// placeholders filled from the first record and the range).
    /// </summary>
    public class CEAManager
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(CEAManager));

        private readonly Manager m;
        public Status st;
        public string dest;
        public DateRange dr;
        public uint aggregation, aggPQ, aggElmeter;
        public bool aggRoundTime, aggSyncTick;
        public int aggAverage;
        public string UserFileName;
        public string FileName;
        public List<string> flist = new List<string>();
        public QUADETOR.Structures.ReportInterval ri = QUADETOR.Structures.ReportInterval.AllData;
        /// <summary>Why the job failed; null when it did not.</summary>
        public string Error;

        public CEAManager(Manager m)
        {
            this.m = m;
        }

        public void Init()
        {
            dr = new DateRange(DateTime.MinValue, DateTime.MaxValue);
            aggregation = aggPQ = aggElmeter = 0;
            aggRoundTime = aggSyncTick = false;
            aggAverage = 0;
            st = new Status(GlobalTR.CEAManager, "", Status.EState.Work, GlobalTR.Running, Status.EState.Work, DateTime.Now, DateTime.Now, "", "");
        }

        public void Run()
        {
            List<string> parts = new List<string>();
            // the records written so far and the part each went into
            List<KeyValuePair<SmpMeasNameDB, string>> taken = new List<KeyValuePair<SmpMeasNameDB, string>>();
            SmpMeasNameDB first = null;
            for (int i = 0; i < flist.Count && !st.stop; i++)
            {
                st.cProgress = (i + 1) + " / " + flist.Count;
                st.cDescription = Path.GetFileName(flist[i]);
                m.UpdateStatus(st);
                FileDataSource ds = new FileDataSource(flist[i]);
                if (!ds.Init((BackgroundWorker)null))
                    throw new IOException(flist[i]);
                SmpMeasNameDB[] recs = ds.GetRecords((SmpObjectDB)null);
                if (recs.Length == 0)
                {
                    ds.Close();
                    continue;
                }
                if (first == null)
                    first = recs[0];
                List<SmpArchiveTypes> archs = new List<SmpArchiveTypes>();
                foreach (SmpArchiveTypes a in Enum.GetValues(typeof(SmpArchiveTypes)))
                    if (!archs.Contains(a) && recs.Any(r => ds.GetRowsCount(r, new ArchDescriptionDB((byte)a, r.identifyDB)) > 0))
                        archs.Add(a);
                string part = Path.Combine(dest, "part" + i + ".cea");
                bool transactionStarted = false;
                BackgroundWorker bw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                // A record already written (same object, identification and record name) takes this file's rows into its
                // part through the data layer, which leaves out the rows the part already holds.
                foreach (var t in taken.Where(t => recs.Any(r => r.Equals(t.Key))).ToList())
                {
                    SmpMeasNameDB r = recs.First(x => x.Equals(t.Key));
                    UniDataStore store = new UniDataStoreFile(t.Value);
                    IDisposable s = ds.NewSession();
                    ds.DataStore.BeginTransactionG(s as DevExpress.Xpo.Session);
                    foreach (SmpArchiveTypes a in archs)
                    {
                        ArchDescriptionDB ad = ArchDescriptionDB.CreateArchiveDescription((byte)a, r.identifyDB);
                        if (ad != null)
                            using (RowCollection rc = (RowCollection)ds.GetRows(r, ad, dr, s, 0, false, false, true))
                                Export.ExportFileUni(store, r, ad, rc, bw, dr, new DownloadProgressSummary(0, null), s,
                                    a == SmpArchiveTypes.Main ? aggregation : a == SmpArchiveTypes.PQEvent ? aggPQ : a == SmpArchiveTypes.Jaltaro ? aggElmeter : 0, aggRoundTime, aggSyncTick, aggAverage);
                    }
                    ds.DataStore.CommitTransactionG(s as DevExpress.Xpo.Session);
                    s.Dispose();
                    store.Finish();
                    recs = recs.Where(x => !x.Equals(r)).ToArray();
                }
                EFileOperation op = EFileOperation.Overwrite;
                if (recs.Length > 0)
                    Export.ExportArch(part, EFileType.CEA, new ExportConfig(), archs.ToArray(), dr, null, recs, recs, ds, null, bw, null, ref transactionStarted,
                        aggregation, aggPQ, aggElmeter, aggRoundTime, aggSyncTick, aggAverage, default(EEnergyAggType), false, true, null, ref op);
                ds.Close();
                if (File.Exists(part))
                {
                    parts.Add(part);
                    taken.AddRange(recs.Select(r => new KeyValuePair<SmpMeasNameDB, string>(r, part)));
                }
            }
            if (st.stop)
                return;
            if (parts.Count == 0)
            {
                Error = GlobalTR.NoData;
                return;
            }
            Join(parts, FileName);
            string user = UserFileName;
            if (first != null)
                user = Path.Combine(Path.GetDirectoryName(UserFileName), QUADETORConvert.CorrectFileName(Export.ConvertFilename(Path.GetFileName(UserFileName), first,
                    dr.DateMin == DateTime.MinValue ? DateTime.Now : dr.DateMin.ToLocalTime(), dr.DateMax == DateTime.MaxValue ? DateTime.Now : dr.DateMax.ToLocalTime(), ""), '_'));
            File.Copy(FileName, user, true);
            st.cDescription = user;
        }

        /// <summary>
        /// Joins .cea files (ZIP packages) into one, each holding other records (Run writes a record
        /// already taken into that record's part): each record gets the next free number, its folders
        /// UNI/&lt;n&gt;/ are renumbered and its objects are added to Info/TreeList.xml with that number.
        /// Archive definitions and configuration entries already present are kept.
        /// </summary>
        public static void Join(List<string> files, string target)
        {
            if (files.Count == 1)
            {
                File.Copy(files[0], target, true);
                return;
            }
            XmlDocument tree = null;
            // joined entries in order; Packs.bin entries may still grow
            List<string> order = new List<string>();
            Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();
            Dictionary<string, DateTime> times = new Dictionary<string, DateTime>();
            int last = 0;
            foreach (string f in files)
            {
                using (ZipFile zf = new ZipFile(f))
                {
                    Dictionary<int, int> ids = new Dictionary<int, int>();
                    ZipEntry tle = zf.GetEntry("Info/TreeList.xml");
                    if (tle != null)
                    {
                        byte[] data = Read(zf, tle);
                        XMLObjectList ol = new XMLObjectList();
                        using (MemoryStream ms = new MemoryStream(data))
                            ol.LoadFromStream(ms);
                        foreach (SmpMeasNameDB r in ol.GetRecord().OrderBy(x => x.Id))
                            ids[r.Id] = ++last;
                        XmlDocument doc = new XmlDocument();
                        using (MemoryStream ms = new MemoryStream(data))
                            doc.Load(ms);
                        foreach (XmlNode rn in doc.SelectNodes("//Record").Cast<XmlNode>().ToList())
                        {
                            XmlNode id = rn.SelectSingleNode("ID");
                            int rid;
                            if (id == null || !int.TryParse(id.InnerText, out rid))
                                continue;
                            // a record the object list could not read keeps a number of its own
                            if (!ids.ContainsKey(rid))
                                ids[rid] = ++last;
                            id.InnerText = ids[rid].ToString();
                        }
                        if (tree == null)
                            tree = doc;
                        else
                            foreach (XmlNode o in doc.DocumentElement.ChildNodes)
                                tree.DocumentElement.AppendChild(tree.ImportNode(o, true));
                    }
                    foreach (ZipEntry ze in zf)
                    {
                        if (!ze.IsFile || ze.Name == "Info/TreeList.xml")
                            continue;
                        string name = ze.Name;
                        string[] p = name.Split('/');
                        int rec;
                        if (p.Length > 2 && p[0] == "UNI" && int.TryParse(p[1], out rec))
                        {
                            p[1] = (ids.ContainsKey(rec) ? ids[rec] : rec).ToString();
                            name = string.Join("/", p);
                        }
                        byte[] data = Read(zf, ze);
                        if (entries.ContainsKey(name))
                            continue;
                        order.Add(name);
                        entries.Add(name, data);
                        times.Add(name, ze.DateTime);
                    }
                }
            }
            using (ZipOutputStream zo = new ZipOutputStream(File.Create(target)))
            {
                foreach (string name in order)
                {
                    zo.PutNextEntry(new ZipEntry(name) { DateTime = times[name] });
                    zo.Write(entries[name], 0, entries[name].Length);
                    zo.CloseEntry();
                }
                if (tree != null)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        tree.Save(ms);
                        byte[] data = ms.ToArray();
                        zo.PutNextEntry(new ZipEntry("Info/TreeList.xml"));
                        zo.Write(data, 0, data.Length);
                        zo.CloseEntry();
                    }
                }
            }
        }

        static byte[] Read(ZipFile zf, ZipEntry ze)
        {
            using (Stream s = zf.GetInputStream(ze))
            using (MemoryStream ms = new MemoryStream())
            {
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
