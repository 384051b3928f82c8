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
    /// into the temp folder dest; the results are then joined into one .cea (FileName), each file's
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
                EFileOperation op = EFileOperation.Overwrite;
                Export.ExportArch(part, EFileType.CEA, new ExportConfig(), archs.ToArray(), dr, null, recs, recs, ds, null, new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true }, null, ref transactionStarted,
                    aggregation, aggPQ, aggElmeter, aggRoundTime, aggSyncTick, aggAverage, default(EEnergyAggType), false, true, null, ref op);
                ds.Close();
                if (File.Exists(part))
                    parts.Add(part);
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
        /// Joins .cea files (ZIP packages) into one: the first file's entries are taken as they are,
        /// each further file's record folders UNI/&lt;n&gt;/ are renumbered after the records taken so
        /// far and its objects are added to Info/TreeList.xml with those numbers; archive
        /// definitions and configuration entries already present are kept.
        /// </summary>
        public static void Join(List<string> files, string target)
        {
            if (files.Count == 1)
            {
                File.Copy(files[0], target, true);
                return;
            }
            XmlDocument tree = null;
            HashSet<string> names = new HashSet<string>();
            int offset = 0;
            using (ZipOutputStream zo = new ZipOutputStream(File.Create(target)))
            {
                foreach (string f in files)
                {
                    int maxRec = 0;
                    using (ZipFile zf = new ZipFile(f))
                    {
                        foreach (ZipEntry ze in zf)
                        {
                            if (!ze.IsFile)
                                continue;
                            string name = ze.Name;
                            byte[] data;
                            using (Stream s = zf.GetInputStream(ze))
                            using (MemoryStream ms = new MemoryStream())
                            {
                                s.CopyTo(ms);
                                data = ms.ToArray();
                            }
                            if (name == "Info/TreeList.xml")
                            {
                                XmlDocument doc = new XmlDocument();
                                using (MemoryStream ms = new MemoryStream(data))
                                    doc.Load(ms);
                                foreach (XmlNode id in doc.SelectNodes("//Record/ID"))
                                    id.InnerText = (int.Parse(id.InnerText) + offset).ToString();
                                if (tree == null)
                                    tree = doc;
                                else
                                    foreach (XmlNode o in doc.DocumentElement.ChildNodes)
                                        tree.DocumentElement.AppendChild(tree.ImportNode(o, true));
                                continue;
                            }
                            string[] p = name.Split('/');
                            int rec;
                            if (p.Length > 2 && p[0] == "UNI" && int.TryParse(p[1], out rec))
                            {
                                maxRec = Math.Max(maxRec, rec);
                                p[1] = (rec + offset).ToString();
                                name = string.Join("/", p);
                            }
                            if (!names.Add(name))
                                continue;
                            zo.PutNextEntry(new ZipEntry(name) { DateTime = ze.DateTime });
                            zo.Write(data, 0, data.Length);
                            zo.CloseEntry();
                        }
                    }
                    offset += maxRec;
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
    }
}
