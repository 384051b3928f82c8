using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo;
using DevExpress.XtraReports.UI;
using DeviceStandIn;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Xunit;
using ReportInterval = QUADETOR.Structures.ReportInterval;

namespace ENVIS.Tests.Plugins
{
    /// <summary>
    /// Loads the plug-ins the way the main program does (PluginCollection, reflection-only scan of
    /// *.eplug.dll), from the test's output folder where the referenced plug-ins are copied.
    /// </summary>
    static class PluginsHost
    {
        static bool loaded;

        public static void Load()
        {
            // The online service's tests in this process unload the plug-ins when their engine closes: load them again then.
            if (loaded && PluginCollection.interfaces.ContainsKey(typeof(IReportPlugin))) return;
            if (!loaded)
                // The programs install a reflection-only resolver (AssemblyResolve.cs) before the scan; this is the test's.
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += (sender, args) =>
                {
                    try { return Assembly.ReflectionOnlyLoad(args.Name); }
                    catch { }
                    string f = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, new AssemblyName(args.Name).Name + ".dll");
                    return File.Exists(f) ? Assembly.ReflectionOnlyLoadFrom(f) : null;
                };
            loaded = true;
            PluginCollection.AddPluginsInterface(typeof(PluginCollection.NULLPLUGIN), typeof(IExportPlugin), typeof(IValueListFunction), typeof(IReportPlugin), typeof(IDataProcessing));
            // The test host's BaseDirectory has no trailing separator, which LoadPlugins() expects; name the folder.
            PluginCollection.LoadPlugins(AppDomain.CurrentDomain.BaseDirectory);
            // Beta plug-ins switched on for this run, as the Setup "Beta" page's CurrentRun does.
            foreach (var pi in PluginCollection.GetAllPlugins()) { pi.Enabled = true; pi.CurrentRun = true; }
        }

        public static T Create<T>(string name) where T : class
        {
            Load();
            PluginInfo pi = PluginCollection.GetPlugins<T>().Single(p => p.Name == name);
            return (T)pi.Create();
        }

        public static string ReportText(XRSubreport sub)
        {
            Assert.NotNull(sub);
            string txt = Path.Combine(Path.GetTempPath(), "envis_plugins_" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                ((XtraReport)sub.ReportSource).ExportToText(txt);
                return File.ReadAllText(txt);
            }
            finally { File.Delete(txt); }
        }

        /// <summary>
        /// The page's settings key: the host's Reports\&lt;type&gt; under a key of the tests' own, so
        /// settings a user saved in the (shared) registry don't change what the tests see.
        /// </summary>
        public static string RegKey(object plug) { return @"Reports\PluginsTests\" + plug.GetType().Name; }

        public static IOperationManager Op() { return new BWOperationManager(new BackgroundWorker { WorkerReportsProgress = true }); }

        /// <summary>The report plug-in's settings page as the host builds it, its settings loaded from the tests' key.</summary>
        public static ReportPage Page(IReportPlugin plug)
        {
            ReportPage page = plug.SettingPanel;
            page.regKey = RegKey(plug);
            page.LoadSetting();
            return page;
        }

        /// <summary>The report's text for one record over the range, by days.</summary>
        public static string Report(IReportPlugin plug, SmpMeasNameDB rec, DateRange range, FileDataSource ds)
        {
            return ReportText(plug.CreateReport(new List<SmpMeasNameDB> { rec }, range, ds, ds.DefaultSession, ReportInterval.Day, Op()));
        }

        /// <summary>The report text's lines, without line ends.</summary>
        public static List<string> Lines(string text) { return text.Split('\n').Select(l => l.TrimEnd('\r')).ToList(); }

        /// <summary>Float values of one quantity of an archive of a record, with their times.</summary>
        public static List<(DateTime Time, float Value)> Values(FileDataSource ds, SmpMeasNameDB rec, byte arch, string prop)
        {
            using (var rows = ds.GetRows(rec, new ArchDescriptionDB(arch, rec.identifyDB), null, ds.DefaultSession, 0, false))
                return rows.Cast<UniArchiveBase>().Select(r => (r.Time, (float)r.GetType().GetProperty(prop).GetValue(r))).ToList();
        }
    }

    /// <summary>
    /// A .cea with every archive the device stand-in keeps, downloaded by e_get (no archive flag: all
    /// archives) from the stand-in on a free loopback port, three hours of records.
    /// </summary>
    public class PluginsStandInFile : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "envis_plugins_" + Guid.NewGuid().ToString("N"));
        public string Cea { get { return Path.Combine(Dir, "data.cea"); } }

        public PluginsStandInFile()
        {
            Directory.CreateDirectory(Dir);
            string cwd = Environment.CurrentDirectory;
            var device = new StandIn(0, DateTime.UtcNow.AddHours(-3));
            device.Start();
            try
            {
                Environment.CurrentDirectory = Dir;
                var m = new ENVIS.Get.Manager(new[] { "url=tcp://127.0.0.1:" + device.Port + "/1", "dest=data.cea" });
                Assert.Equal(0, m.Result);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                device.Stop();
            }
        }

        public FileDataSource Open(out SmpMeasNameDB rec, out DateRange range)
        {
            // Each job opens its own copy, as a user opens a file once per program run.
            string copy = Path.Combine(Dir, Guid.NewGuid().ToString("N") + ".cea");
            File.Copy(Cea, copy);
            var ds = new FileDataSource(copy);
            Assert.True(ds.Init((BackgroundWorker)null));
            rec = ds.GetRecords((SmpObjectDB)null).Single();
            var times = PluginsHost.Values(ds, rec, 0, "U_U1_C").Select(v => v.Time).ToList();
            range = new DateRange(times.Min(), times.Max().AddSeconds(1));
            return ds;
        }

        public void Dispose() { try { Directory.Delete(Dir, true); } catch { } }
    }

    /// <summary>One job per plug-in family, on the stand-in's file, called as the host calls it.</summary>
    public class PluginsJobTests : IClassFixture<PluginsStandInFile>
    {
        readonly PluginsStandInFile file;
        public PluginsJobTests(PluginsStandInFile file) { this.file = file; }

        /// <summary>
        /// Report plug-in (ENVIS.Facade MainReport's order: SettingPanel, regKey, LoadSetting, Enabled,
        /// CreateReport): EMC-LF on the PQ main archive gives its compliance page per day with the
        /// file's sample count and the share of phase-1 voltages inside 207 V..253 V (class 2).
        /// </summary>
        [Fact]
        public void EmcLfReport_GivesDailyPageWithFileVoltageCompliance() { WindowThread.Run(EmcLfReport_); }

        void EmcLfReport_()
        {
            var ds = file.Open(out SmpMeasNameDB rec, out DateRange range);
            var plug = PluginsHost.Create<IReportPlugin>("EMC_LF Report");
            ReportPage page = PluginsHost.Page(plug);
            page.setting.Enabled = true;
            string text = PluginsHost.Report(plug, rec, range, ds);

            Assert.Contains("EN 61000-2-4", text);
            // The first day's page: rows of the PQ main archive (4) on that local day.
            var u1 = PluginsHost.Values(ds, rec, 4, "U_U1_C");
            DateTime day = u1[0].Time.ToLocalTime().Date;
            var dayU1 = u1.Where(v => v.Time.ToLocalTime().Date == day && v.Time < range.DateMax).Select(v => v.Value).ToList();
            int n = dayU1.Count;
            double rate = Math.Floor(dayU1.Count(v => v > 207 && v < 253) * 10000.0 / n) / 100;
            string[] lines = text.Split('\n');
            int i = Array.FindIndex(lines, l => l.StartsWith("Voltage Phase 1 Phase 2 Phase 3"));
            Assert.True(i >= 0, text);
            Assert.Equal(n.ToString(), lines[i].Split('\t')[1].Split(' ')[0]);
            Assert.Equal(rate.ToString("0.00", CultureInfo.CurrentCulture), lines[i + 1].Split('\t')[1].Split(' ')[0]);
        }

        /// <summary>
        /// Export plug-in (ENVIS.Facade Export's call: Export(file, config, archives, ...)): Station export
        /// writes its .csv with the record's highest current and its time from the main archive.
        /// </summary>
        [Fact]
        public void StationExport_WritesCsvWithFileMaxCurrent() { WindowThread.Run(StationExport_); }

        void StationExport_()
        {
            var ds = file.Open(out SmpMeasNameDB rec, out DateRange range);
            var plug = PluginsHost.Create<IExportPlugin>("Station Export");
            string csv = Path.Combine(file.Dir, "station.csv");
            bool tr = false;
            var auto = EFileOperation.Overwrite;
            var done = plug.Export(csv, new ExportConfig { PluginConfig = plug.CreatePanel()?.GetSetting() }, plug.SupportedArchives, null, range, null,
                new[] { rec }, ds, PluginsHost.Op(), ds.DefaultSession, ref tr, null, ref auto, false);
            Assert.NotNull(done);

            var max = new[] { "I_I1_C", "I_I2_C", "I_I3_C" }.SelectMany(p => PluginsHost.Values(ds, rec, 0, p))
                .Where(v => v.Time < range.DateMax).OrderByDescending(v => v.Value).ThenBy(v => v.Time).First();
            string[] lines = File.ReadAllLines(csv);
            string[] head = lines.First(l => l.StartsWith("Object;")).Split(';');
            string[] row = lines.First(l => l.Contains(";" + rec.measName + ";")).Split(';');
            int col = Array.FindIndex(head, h => h.StartsWith("Max current"));
            // A setting with no decimal choice (decimalInd 0) writes cs-CZ numbers and times.
            var cs = new CultureInfo("cs-CZ");
            Assert.Equal(max.Value, float.Parse(row[col], cs), 3);
            Assert.Equal(max.Time.ToLocalTime(), DateTime.Parse(row[col + 1], cs));
        }

        /// <summary>
        /// Voltage events report on the file's event archive (5): over its daily pages, EN 50160
        /// Table 2 of each phase holds that phase's dips and Table 3 its swells, as the file's
        /// Type (2 dip, 1 swell) and Phase (0..2) give them.
        /// </summary>
        [Fact]
        public void PQEventsReport_TablesHoldFileDipsAndSwells() { WindowThread.Run(PQEventsReport_); }

        void PQEventsReport_()
        {
            var ds = file.Open(out SmpMeasNameDB rec, out DateRange range);
            var plug = PluginsHost.Create<IReportPlugin>("Voltage Events Report");
            ReportPage page = PluginsHost.Page(plug);
            page.setting.Enabled = true;
            string text = PluginsHost.Report(plug, rec, range, ds);

            List<(byte Type, byte Phase)> ev;
            using (var rows = ds.GetRows(rec, new ArchDescriptionDB((byte)SmpArchiveTypes.PQEvent, rec.identifyDB), range, ds.DefaultSession, 0, false))
                ev = rows.Cast<UniArchiveBase>().Select(r => ((byte)r.GetType().GetField("Type").GetValue(r), (byte)r.GetType().GetField("Phase").GetValue(r))).ToList();
            Assert.Contains(ev, e => e.Type == 2);
            Assert.Contains(ev, e => e.Type == 1);
            var lines = PluginsHost.Lines(text);
            // The counts of a table: its rows (5 for Table 2, 2 for Table 3) after each header line of that phase.
            Func<string, int, int> sum = (header, n) => Enumerable.Range(0, lines.Count).Where(i => lines[i].StartsWith(header))
                .Sum(i => lines.Skip(i + 1).Take(n).Sum(l => l.Split('\t').Skip(1).Sum(int.Parse)));
            for (byte p = 0; p < 3; p++)
            {
                Assert.Equal(ev.Count(e => e.Phase == p && e.Type == 2), sum("Phase " + (p + 1) + "\t10 ≤ t≤", 5));
                Assert.Equal(ev.Count(e => e.Phase == p && e.Type == 1), sum("Phase " + (p + 1) + "\t10 ≤ t ≤", 2));
            }
        }

        /// <summary>
        /// Value-list plug-in in report mode (DM null, no messages, as MainReport embeds it):
        /// the statistical graph's range bars hold the min, average and max of each selected quantity.
        /// </summary>
        [Fact]
        public void StatsGraf_BarsHoldFileMinAvgMax() { WindowThread.Run(StatsGraf_); }

        void StatsGraf_()
        {
            var ds = file.Open(out SmpMeasNameDB rec, out DateRange range);
            var props = new List<PropertyDescEx> { ds.DataStore.GetProperty("U_U1_C", rec, 0, range) };
            var plug = PluginsHost.Create<IValueListFunction>("Statistical Graph");
            var ctl = plug.Do(rec, range, new List<ArchProps> { new ArchProps(new ArchDescriptionDB(0, rec.identifyDB), props) }, ds, null, PluginsHost.Op(), ds.DefaultSession, false);

            var chart = (DevExpress.XtraCharts.ChartControl)ctl.Single().GetType().GetField("chartControl1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ctl.Single());
            var low = chart.Series[0].Points.Cast<DevExpress.XtraCharts.SeriesPoint>().Single();
            var high = chart.Series[1].Points.Cast<DevExpress.XtraCharts.SeriesPoint>().Single();
            var vals = PluginsHost.Values(ds, rec, 0, "U_U1_C").Where(v => v.Time < range.DateMax).Select(v => (double)v.Value).ToList();
            Assert.Equal(vals.Min(), low.Values[0], 3);
            Assert.Equal(vals.Average(), low.Values[1], 2);
            Assert.Equal(vals.Average(), high.Values[0], 2);
            Assert.Equal(vals.Max(), high.Values[1], 3);
        }

        /// <summary>
        /// Histogram plug-in in report mode: one histogram per quantity whose samples, extremes and
        /// bar counts are the file's values.
        /// </summary>
        [Fact]
        public void Histogram_CountsEveryFileSample() { WindowThread.Run(Histogram_); }

        void Histogram_()
        {
            var ds = file.Open(out SmpMeasNameDB rec, out DateRange range);
            var props = new List<PropertyDescEx> { ds.DataStore.GetProperty("U_U2_C", rec, 0, range) };
            var plug = PluginsHost.Create<IValueListFunction>("Histogram");
            var ctl = plug.Do(rec, range, new List<ArchProps> { new ArchProps(new ArchDescriptionDB(0, rec.identifyDB), props) }, ds, null, PluginsHost.Op(), ds.DefaultSession, false);

            var graph = ctl.Single();
            var t = graph.GetType();
            var vals = PluginsHost.Values(ds, rec, 0, "U_U2_C").Where(v => v.Time < range.DateMax).Select(v => v.Value).ToList();
            Assert.Equal((long)vals.Count, (long)t.GetField("Samples").GetValue(graph));
            Assert.Equal(vals.Min(), (float)t.GetField("Min").GetValue(graph));
            Assert.Equal(vals.Max(), (float)t.GetField("Max").GetValue(graph));
            Assert.Equal(vals.Count, ((int[][])t.GetField("Counts").GetValue(graph))[0].Sum());
        }
    }
}

namespace ENVIS.Tests.Plugins
{
    /// <summary>The rules the plug-in jobs rest on.</summary>
    public class PluginsRuleTests
    {
        static readonly DateTime T0 = new DateTime(2024, 3, 5, 10, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// A .cea made through the code: record "Plant/Feeder 1" (universal archives) whose archive
        /// arch holds the given float quantities (UniPropDesc: name, unit, group, subgroup), one row per
        /// stepSec seconds from T0; values[row][quantity].
        /// </summary>
        static string MakeCea(byte arch, UniPropDesc[] props, float[][] values, int stepSec)
        {
            return MakeCea(arch, props, values.Length, stepSec * 1000, (ba, i) => { foreach (float v in values[i]) ba.append_float(v); });
        }

        /// <summary>The same with rows stepMs apart, each row's values (after its time) written by fill(row, index);
        /// records: that many records of one device model ("Plant/Feeder 1", "Plant/Feeder 2"...), each with these rows.</summary>
        static string MakeCea(byte arch, UniPropDesc[] props, int count, int stepMs, Action<ByteArray, int> fill, int records = 1)
        {
            string cea = Path.Combine(Path.GetTempPath(), "envis_plugins_" + Guid.NewGuid().ToString("N") + ".cea");
            DataLayerHelper.DefaultSessionInit();
            Session s = Session.DefaultSession;
            var store = new UniDataStoreFile(cea);
            var utd = new UniTypeDescription();
            foreach (var p in props) utd.Props.Add(p);
            var uad = store.SaveArchiveDef(new UniArchiveDefinition(utd, s));
            for (int r = 1; r <= records; r++)
            {
                var rec = new SmpMeasNameDB("Plant/Feeder " + r, new SmpIdentify { DeviceNo = 1, Identifycation = CIdentification.SMQ, SoftwareModules = 1 << 7 }, s);
                rec = store.SaveRecord(rec);
                var ua = new UniAppender(rec, uad, arch, (uint)stepMs, store, s);
                for (int i = 0; i < count; i++)
                {
                    var ba = new ByteArray(8 + props.Sum(p => p.GetLenFromType().DBused));
                    ba.append_DateTime_BE(T0.AddMilliseconds((double)i * stepMs));
                    fill(ba, i);
                    Assert.True(ua.AddRow(ba, out _));
                }
                Assert.True(ua.Finish(true));
            }
            store.Finish();
            return cea;
        }

        static FileDataSource Open(string cea, out SmpMeasNameDB rec)
        {
            var ds = new FileDataSource(cea);
            Assert.True(ds.Init((BackgroundWorker)null));
            rec = ds.GetRecords((SmpObjectDB)null).Single();
            return ds;
        }

        static void Set(object setting, string field, object value) { setting.GetType().GetField(field).SetValue(setting, value); }

        /// <summary>
        /// RCM report: a residual current counts as warning above the warning limit, critical above
        /// the critical limit (a critical one is also a warning), low below the low limit; limits in mA.
        /// </summary>
        [Fact]
        public void RcmReport_CountsSamplesAgainstLimits() { WindowThread.Run(RcmReport_); }

        void RcmReport_()
        {
            // mA: 3 (low), 50 (ok), 150 (warning), 250 (warning and critical), 100 (on the warning limit: ok)
            float[] ma = { 3, 50, 150, 250, 100 };
            string cea = MakeCea(0, new[] { new UniPropDesc(typeof(float), "I\u03941", "A", "I", "avg") }, ma.Select(v => new[] { v / 1000 }).ToArray(), 60);
            try
            {
                var ds = Open(cea, out SmpMeasNameDB rec);
                var plug = PluginsHost.Create<IReportPlugin>("RCM Report");
                ReportPage page = PluginsHost.Page(plug);
                page.setting.Enabled = true;
                Set(page.setting, "LowLimit", 5f); Set(page.setting, "WarningLimit", 100f); Set(page.setting, "CriticalLimit", 200f);
                Set(page.setting, "Low", true); Set(page.setting, "Warning", true); Set(page.setting, "Critical", true);
                Set(page.setting, "UseSavedLimits", false); Set(page.setting, "Percent", false); Set(page.setting, "HideOK", false);
                Set(page.setting, "DetailedSummary", true); Set(page.setting, "CalcFromMax", false);
                string text = PluginsHost.Report(plug, rec, new DateRange(T0, T0.AddHours(1)), ds);
                var lines = PluginsHost.Lines(text);
                Assert.Contains("Count\t5", lines);
                Assert.Contains(">200mA\t1", lines);
                Assert.Contains(">100mA\t2", lines);
                Assert.Contains("<5mA\t1", lines);
                Assert.Contains("Avg.I\u03941 Max\t250", lines);
            }
            finally { File.Delete(cea); }
        }

        /// <summary>
        /// Demand report, average demand: with a floating window of AvgLen minutes the demand is
        /// the highest window average (not the plain average); judged against the quantity's OK and
        /// warning bands.
        /// </summary>
        [Fact]
        public void DemandReport_FloatingWindowGivesHighestAverage() { WindowThread.Run(DemandReport_); }

        void DemandReport_()
        {
            // One row a minute: 10 kW for 20 minutes, 40 kW for 5 minutes, 10 kW for 35 minutes.
            // The highest 15-minute average is (10 x 10 + 5 x 40) / 15 = 20 kW.
            var kw = Enumerable.Range(0, 60).Select(i => i >= 20 && i < 25 ? 40f : 10f).ToArray();
            string cea = MakeCea(0, new[] { new UniPropDesc(typeof(float), "P1", "W", "P") }, kw.Select(v => new[] { v * 1000 }).ToArray(), 60);
            try
            {
                var ds = Open(cea, out SmpMeasNameDB rec);
                var plug = PluginsHost.Create<IReportPlugin>("Demand Report");
                ReportPage page = PluginsHost.Page(plug);
                page.setting.Enabled = true;
                PageSetup setting = page.setting;
                var rowType = setting.GetType().Assembly.GetType("DemandReport.Row");
                var quantType = setting.GetType().Assembly.GetType("DemandReport.quant");
                object row = Activator.CreateInstance(rowType);
                rowType.GetProperty("Quantity").SetValue(row, Activator.CreateInstance(quantType, "P1", "W"));
                rowType.GetProperty("Unit").SetValue(row, "kW");
                rowType.GetProperty("OKHigh").SetValue(row, 15f);
                rowType.GetProperty("WarningHigh").SetValue(row, 25f);
                var rows = Array.CreateInstance(rowType, 1);
                rows.SetValue(row, 0);
                Set(setting, "Quants", rows);
                Set(setting, "AvgLen", 15);
                Set(setting, "ShowMD", false);
                Set(setting, "ShowAvg", true);
                Set(setting, "AvgType", Enum.Parse(setting.GetType().GetField("AvgType").FieldType, "Floating"));
                // The page shows the setting (as a user's entries); CreateReport reads it back from the page.
                page.setting = setting;
                string text = PluginsHost.Report(plug, rec, new DateRange(T0, T0.AddHours(1)), ds);
                var lines = PluginsHost.Lines(text);
                Assert.Contains("Average interval: 15 minutes, Average type: Floating Max", lines);
                // Four 15-minute blocks: the two that hold the 40 kW minutes reach 20 kW (warning band 15..25 kW).
                Assert.Contains("Warning\t2\t30m\t20\t2.5", lines);
                Assert.Contains("OK\t2\t30m\t---\t12.5", lines);
                Assert.Contains("Critical\t0\t0s\t---\t0", lines);
            }
            finally { File.Delete(cea); }
        }

        /// <summary>
        /// RVC report: rapid voltage changes are summed per interval (by its start), and the worst
        /// stationary, worst maximum and worst total intervals are picked, the earlier on a tie.
        /// </summary>
        [Fact]
        public void RvcReport_SumsPerIntervalAndPicksWorst()
        {
            var hours = new RVCReport.eplug.RVCReport.RVCCalculator(ReportInterval.Hour);
            DateTime d = new DateTime(2024, 3, 5);
            hours.Add(2, 0, d.AddHours(10).AddMinutes(10));
            hours.Add(1, 1, d.AddHours(10).AddMinutes(50));
            hours.Add(0, 3, d.AddHours(11).AddMinutes(5));
            hours.Add(2, 2, d.AddHours(12));
            hours.Add(1, 1, d.AddHours(13));  // total 2: no new worst
            Assert.Equal(4, hours.dataList.Count);
            var ten = hours.dataList[d.AddHours(10)];
            Assert.Equal(3u, ten.Stationary);
            Assert.Equal(1u, ten.Maximum);

            var worst = new RVCReport.eplug.RVCReport.WorstInt(hours.dataList);
            Assert.Equal(d.AddHours(10), worst.StatT);
            Assert.Equal(d.AddHours(11), worst.MaxT);
            Assert.Equal(d.AddHours(10), worst.TotT);   // 10:00 and 12:00 both total 4: the earlier stays

            var days = new RVCReport.eplug.RVCReport.RVCCalculator(ReportInterval.Day);
            foreach (var e in hours.dataList) days.Add(e.Value.Stationary, e.Value.Maximum, e.Key);
            Assert.Equal(6u, days.dataList[d].Stationary);
            Assert.Equal(7u, days.dataList[d].Maximum);
        }

        /// <summary>
        /// Voltage events report on a universal event archive (Type, Phase, Time_Start Time, Max):
        /// EN 50160 Table 2 sorts each dip by residual voltage (% of Unom, 230 V without a stored
        /// configuration) and duration, Table 3 each swell by maximum voltage and duration, per phase.
        /// </summary>
        [Fact]
        public void PQEventsReport_ClassifiesDipsAndSwells() { WindowThread.Run(PQEventsReport_); }

        void PQEventsReport_()
        {
            // Events (type, phase, duration ms, extreme V): rows stamped at the event's end.
            var ev = new (byte Type, byte Phase, int Ms, float Max)[] { (1, 0, 150, 200f), (1, 1, 300, 150f), (1, 2, 3000, 50f), (2, 0, 400, 260f) };
            var props = new[] { new UniPropDesc(typeof(byte), "Type", "", null), new UniPropDesc(typeof(byte), "Phase", "", null),
                new UniPropDesc(typeof(DateTime), "Start Time", "", "Time"), new UniPropDesc(typeof(float), "Max", "V", null) };
            string cea = MakeCea((byte)SmpArchiveTypes.PQEvent, props, ev.Length, 60000, (ba, i) =>
            {
                ba.append_u8(ev[i].Type);
                ba.append_u8(ev[i].Phase);
                ba.append_DateTime(T0.AddSeconds(i * 60).AddMilliseconds(-ev[i].Ms));
                ba.append_float(ev[i].Max);
            });
            try
            {
                var ds = Open(cea, out SmpMeasNameDB rec);
                var plug = PluginsHost.Create<IReportPlugin>("Voltage Events Report");
                ReportPage page = PluginsHost.Page(plug);
                page.setting.Enabled = true;
                string text = PluginsHost.Report(plug, rec, new DateRange(T0.AddHours(-1), T0.AddHours(1)), ds);
                var lines = PluginsHost.Lines(text);
                Func<string, int, string> row = (table, n) => lines[lines.FindIndex(l => l.StartsWith(table + "\t10 ≤")) + n];
                // Phase 1: 200 V (87 %) for 150 ms; phase 2: 150 V (65 %) for 300 ms; phase 3: 50 V (22 %) for 3 s.
                Assert.Equal("90 > u ≥ 80\t1\t0\t0\t0\t0", row("Phase 1", 1));
                Assert.Equal("70 > u ≥ 40\t0\t1\t0\t0\t0", row("Phase 2", 3));
                Assert.Equal("40 > u ≥ 5\t0\t0\t0\t1\t0", row("Phase 3", 4));
                Assert.Equal("80 > u ≥ 70\t0\t0\t0\t0\t0", row("Phase 1", 2));
                // The swell on phase 1: 260 V (113 %) for 400 ms; Table 3 follows Table 2 of the same phase.
                int t3 = lines.FindIndex(lines.FindIndex(l => l.StartsWith("Phase 1\t10 ≤ t≤")), l => l.StartsWith("Phase 1\t10 ≤ t ≤"));
                Assert.Equal("120 > u > 110\t1\t0\t0", lines[t3 + 2]);
            }
            finally { File.Delete(cea); }
        }

        /// <summary>
        /// A raw-data (oscillogram) archive as the universal devices keep it: one event at T0, two
        /// rows of four U1 samples at 1000 Hz, the first sample of each row skipped.
        /// </summary>
        static string MakeWaveCea(bool skip = true)
        {
            var props = new[] { new UniPropDesc(typeof(DateTime), "Time of event", "", "Time"), new UniPropDesc(typeof(float), "Sample Rate", "Hz", null),
                new UniPropDesc(typeof(ushort), "Skip", "", null), new UniPropDesc(typeof(float[]), "U1", "V", "Wave", null, 1f, DataTypeEnum.Custom, 0, 0, 4) };
            if (!skip)
                props = new[] { props[0], props[1], props[3] };
            return MakeCea((byte)SmpArchiveTypes.RAW_UD, props, 2, 1000, (ba, i) =>
            {
                ba.append_DateTime(T0);
                ba.append_float(1000f);
                if (skip)
                    ba.append_u16(1);
                for (int k = 0; k < 4; k++) ba.append_float(100 * i + k);
            });
        }

        /// <summary>
        /// PQ trend and oscillogram report, table mode, on universal archives: one row per
        /// oscillogram event with its time, its first sample and its end (last row's time plus its
        /// samples at the sample rate).
        /// </summary>
        [Fact]
        public void PQTrendOscReport_ListsOscillogramEvents() { WindowThread.Run(PQTrendOsc_); }

        void PQTrendOsc_()
        {
            string cea = MakeWaveCea();
            try
            {
                var ds = Open(cea, out SmpMeasNameDB rec);
                var plug = PluginsHost.Create<IReportPlugin>("PQ Trend&Oscillogram Report");
                ReportPage page = PluginsHost.Page(plug);
                PageSetup setting = page.setting;
                Set(setting, "Show", 3);
                page.setting = setting;
                page.setting.Enabled = true;
                string text = PluginsHost.Report(plug, rec, new DateRange(T0.AddHours(-1), T0.AddHours(1)), ds);
                var lines = PluginsHost.Lines(text);
                string f = QUADETOR.GUILib.GridFunctions.fffTimeFormat;
                DateTime t = T0.ToLocalTime();
                int i = lines.IndexOf("Time of event\tStart time\tEnd time\tType");
                Assert.True(i >= 0, text);
                Assert.Equal(t.ToString(f) + "\t" + t.ToString(f) + "\t" + t.AddSeconds(1).AddMilliseconds(4).ToString(f) + "\tOscillogram", lines[i + 1]);
            }
            finally { File.Delete(cea); }
        }

        /// <summary>
        /// Oscillogram calculation (IDataProcessing: its setting form, then Do, as QUADETOR.GUILib's plug-in
        /// menu hands it on): from an oscillogram archive it writes a new record "&lt;record&gt; calc"
        /// whose main archive holds each interval's RMS voltage and frequency.
        /// </summary>
        [Fact]
        public void OscillogramCalculation_WritesRmsAndFrequencyRecord() { WindowThread.Run(OscCalc_); }

        void OscCalc_()
        {
            const int spp = 64, n = 10 * spp;
            var props = new[] { new UniPropDesc(typeof(DateTime), "Time of event", "", "Time"), new UniPropDesc(typeof(float), "Sample Rate", "Hz", null),
                new UniPropDesc(typeof(ushort), "Skip", "", null), new UniPropDesc(typeof(ushort), "Samples per Period", "", null),
                new UniPropDesc(typeof(float[]), "U1", "V", "Wave", null, 1f, DataTypeEnum.Custom, 0, 0, n) };
            // Rows of ten 50 Hz periods (200 ms, 64 samples a period at 3200 Hz), 325.27 V peak: 230 V RMS.
            string cea = MakeCea((byte)SmpArchiveTypes.RAW_UD, props, 5, 200, (ba, i) =>
            {
                ba.append_DateTime(T0);
                ba.append_float(3200f);
                ba.append_u16(0);
                ba.append_u16(spp);
                for (int k = 0; k < n; k++) ba.append_float((float)(325.27 * Math.Sin(2 * Math.PI * k / spp)));
            });
            try
            {
                var ds = Open(cea, out SmpMeasNameDB rec);
                PluginsHost.Load();
                var plug = (IDataProcessing)PluginCollection.GetPlugins<IDataProcessing>().Single(p => p.Name == "Oscillogram Calculations").Create();
                var range = new DateRange(T0.AddHours(-1), T0.AddHours(1));
                using (var form = plug.CreateSetting(new List<SmpMeasNameDB> { rec }, range, new List<ArchDescriptionDB> { new ArchDescriptionDB((byte)SmpArchiveTypes.RAW_UD, rec.identifyDB) }, ds))
                {
                    form.Show();
                    // The form's defaults: the archive, its voltage channels checked, RMS and frequency averages, 200 ms.
                    form.Controls.OfType<System.Windows.Forms.Button>().First(b => b.DialogResult != System.Windows.Forms.DialogResult.Cancel).PerformClick();
                    Assert.Equal(System.Windows.Forms.DialogResult.OK, form.DialogResult);
                    plug.Do(form, PluginsHost.Op());
                }
                var calc = ds.GetRecords((SmpObjectDB)null).Single(r => r.measName == rec.measName + " calc");
                List<(DateTime Time, float Value)> u = PluginsHost.Values(ds, calc, 0, "U_avg_U1_C"), f = PluginsHost.Values(ds, calc, 0, "f_avg_f_C");
                Assert.Equal(5, u.Count);
                Assert.All(u, v => Assert.Equal(230.0, v.Value, 1));
                Assert.Equal(50.0, f.Last().Value, 2);
            }
            finally { File.Delete(cea); }
        }

        /// <summary>
        /// The same after a gap: a row whose samples after its Skip (half a period) leave half a
        /// block open, then a row 400 ms later; the gap starts the intervals afresh, so the next
        /// interval's RMS holds nothing of that half block.
        /// </summary>
        [Fact]
        public void OscillogramCalculation_AfterAGap_RmsStartsAfresh() { WindowThread.Run(OscCalcGap_); }

        void OscCalcGap_()
        {
            const int spp = 64, n = 10 * spp;
            var props = new[] { new UniPropDesc(typeof(DateTime), "Time of event", "", "Time"), new UniPropDesc(typeof(float), "Sample Rate", "Hz", null),
                new UniPropDesc(typeof(ushort), "Skip", "", null), new UniPropDesc(typeof(ushort), "Samples per Period", "", null),
                new UniPropDesc(typeof(float[]), "U1", "V", "Wave", null, 1f, DataTypeEnum.Custom, 0, 0, n) };
            string cea = MakeCea((byte)SmpArchiveTypes.RAW_UD, props, 2, 400, (ba, i) =>
            {
                ba.append_DateTime(T0);
                ba.append_float(3200f);
                ba.append_u16((ushort)(i == 0 ? spp / 2 : 0));
                ba.append_u16(spp);
                for (int k = 0; k < n; k++) ba.append_float((float)(325.27 * Math.Sin(2 * Math.PI * k / spp)));
            });
            try
            {
                var ds = Open(cea, out SmpMeasNameDB rec);
                var plug = PluginsHost.Create<IDataProcessing>("Oscillogram Calculations");
                using (var form = plug.CreateSetting(new List<SmpMeasNameDB> { rec }, new DateRange(T0.AddHours(-1), T0.AddHours(1)), new List<ArchDescriptionDB> { new ArchDescriptionDB((byte)SmpArchiveTypes.RAW_UD, rec.identifyDB) }, ds))
                {
                    form.Show();
                    form.Controls.OfType<System.Windows.Forms.Button>().First(b => b.DialogResult != System.Windows.Forms.DialogResult.Cancel).PerformClick();
                    plug.Do(form, PluginsHost.Op());
                }
                var calc = ds.GetRecords((SmpObjectDB)null).Single(r => r.measName == rec.measName + " calc");
                Assert.Equal(230.0, Assert.Single(PluginsHost.Values(ds, calc, 0, "U_avg_U1_C")).Value, 1);
            }
            finally { File.Delete(cea); }
        }

        /// <summary>
        /// The same with an interval below 20 ms and THD: a 230 V 50 Hz voltage with a 3rd harmonic
        /// of 10 % gives a THD of 10 % in every row (the harmonics are taken over a whole period).
        /// </summary>
        [Fact]
        public void OscillogramCalculation_ShortIntervalWithThd_GivesThdOfWholePeriod() { WindowThread.Run(OscCalcShortThd_); }

        void OscCalcShortThd_()
        {
            const int spp = 64, n = 10 * spp;
            var props = new[] { new UniPropDesc(typeof(DateTime), "Time of event", "", "Time"), new UniPropDesc(typeof(float), "Sample Rate", "Hz", null),
                new UniPropDesc(typeof(ushort), "Skip", "", null), new UniPropDesc(typeof(ushort), "Samples per Period", "", null),
                new UniPropDesc(typeof(float[]), "U1", "V", "Wave", null, 1f, DataTypeEnum.Custom, 0, 0, n) };
            string cea = MakeCea((byte)SmpArchiveTypes.RAW_UD, props, 2, 200, (ba, i) =>
            {
                ba.append_DateTime(T0);
                ba.append_float(3200f);
                ba.append_u16(0);
                ba.append_u16(spp);
                for (int k = 0; k < n; k++) ba.append_float((float)(325.27 * (Math.Sin(2 * Math.PI * k / spp) + 0.1 * Math.Sin(6 * Math.PI * k / spp))));
            });
            try
            {
                var ds = Open(cea, out SmpMeasNameDB rec);
                var plug = PluginsHost.Create<IDataProcessing>("Oscillogram Calculations");
                using (var form = plug.CreateSetting(new List<SmpMeasNameDB> { rec }, new DateRange(T0.AddHours(-1), T0.AddHours(1)), new List<ArchDescriptionDB> { new ArchDescriptionDB((byte)SmpArchiveTypes.RAW_UD, rec.identifyDB) }, ds))
                {
                    form.Show();
                    form.Controls.OfType<System.Windows.Forms.NumericUpDown>().Single().Value = 10;
                    form.Controls.OfType<System.Windows.Forms.CheckBox>().Single(c => c.Text == "THD avg").Checked = true;
                    form.Controls.OfType<System.Windows.Forms.Button>().First(b => b.DialogResult != System.Windows.Forms.DialogResult.Cancel).PerformClick();
                    plug.Do(form, PluginsHost.Op());
                }
                var calc = ds.GetRecords((SmpObjectDB)null).Single(r => r.measName == rec.measName + " calc");
                var thd = PluginsHost.Values(ds, calc, 0, "THDU_avg_THDU1_C");
                Assert.NotEmpty(thd);
                Assert.All(thd, v => Assert.Equal(10.0, v.Value, 1));
            }
            finally { File.Delete(cea); }
        }

        /// <summary>
        /// COMTRADE export of a waveform archive (float[] channels with event time, sample rate and
        /// skip): one .cfg/.dat pair per event, named after its trigger time, the ASCII .dat holding
        /// one numbered, time-stamped record per sample after the skipped ones.
        /// </summary>
        [Fact]
        public void ComtradeExport_WritesCfgAndDatPerEvent() { WindowThread.Run(ComtradeExport_); }

        void ComtradeExport_()
        {
            string cea = MakeWaveCea();
            string dir = Path.Combine(Path.GetTempPath(), "envis_plugins_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var ds = Open(cea, out SmpMeasNameDB rec);
                var plug = PluginsHost.Create<IExportPlugin>("COMTRADE");
                var panel = plug.CreatePanel();
                var setting = panel.GetSetting();
                setting.GetType().GetField("FileType").SetValue(setting, Enum.Parse(setting.GetType().GetField("FileType").FieldType, "Ascii"));
                bool tr = false;
                var auto = EFileOperation.Overwrite;
                var done = plug.Export(Path.Combine(dir, "ev.cfg"), new ExportConfig { PluginConfig = setting }, plug.SupportedArchives, null, new DateRange(T0.AddHours(-1), T0.AddHours(1)), null,
                    new[] { rec }, ds, PluginsHost.Op(), ds.DefaultSession, ref tr, null, ref auto, false);
                Assert.NotNull(done);
                string name = Path.Combine(dir, "ev_" + T0.ToLocalTime().ToString("yyyy_MM_dd-HH_mm_ss_fff"));
                Assert.Equal(new[] { name + ".cfg", name + ".dat" }, Directory.GetFiles(dir).OrderBy(f => f));
                string[] cfg = File.ReadAllLines(name + ".cfg");
                Assert.Equal("1,1A,0D", cfg[1]);
                Assert.StartsWith("1,U1,,,V,", cfg[2]);
                Assert.Equal("50", cfg[3]);         // nominal frequency without a stored configuration
                Assert.Equal("1000,6", cfg[5]);     // 1000 Hz up to sample 6
                Assert.Equal("ASCII", cfg[8]);
                // Sample number, microseconds from the row's time, value; the skipped first samples keep their time offset.
                Assert.Equal(new[] { "1,1000,1", "2,2000,2", "3,3000,3", "4,1001000,101", "5,1002000,102", "6,1003000,103" }, File.ReadAllLines(name + ".dat"));

                // A waveform archive without a Skip column: nothing is skipped.
                File.Delete(cea);
                cea = MakeWaveCea(false);
                ds = Open(cea, out rec);
                done = plug.Export(Path.Combine(dir, "noskip.cfg"), new ExportConfig { PluginConfig = setting }, plug.SupportedArchives, null, new DateRange(T0.AddHours(-1), T0.AddHours(1)), null,
                    new[] { rec }, ds, PluginsHost.Op(), ds.DefaultSession, ref tr, null, ref auto, false);
                Assert.NotNull(done);
                Assert.Equal(8, File.ReadAllLines(Path.Combine(dir, "noskip_" + T0.ToLocalTime().ToString("yyyy_MM_dd-HH_mm_ss_fff") + ".dat")).Length);
            }
            finally { File.Delete(cea); Directory.Delete(dir, true); }
        }

        /// <summary>
        /// The same with the Binary and Binary32 file types: the .dat holds one record per sample after the
        /// skipped ones (sample number, microseconds from the row's time, value as a 16- or 32-bit integer).
        /// </summary>
        [Fact]
        public void ComtradeExport_BinaryFileTypes_WriteSamples() { WindowThread.Run(ComtradeExportBinary_); }

        void ComtradeExportBinary_()
        {
            string cea = MakeWaveCea();
            string dir = Path.Combine(Path.GetTempPath(), "envis_plugins_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var ds = Open(cea, out SmpMeasNameDB rec);
                var plug = PluginsHost.Create<IExportPlugin>("COMTRADE");
                var setting = plug.CreatePanel().GetSetting();
                foreach (var (type, size) in new[] { ("Binary", 2), ("Binary32", 4) })
                {
                    setting.GetType().GetField("FileType").SetValue(setting, Enum.Parse(setting.GetType().GetField("FileType").FieldType, type));
                    bool tr = false;
                    var auto = EFileOperation.Overwrite;
                    Assert.NotNull(plug.Export(Path.Combine(dir, type + ".cfg"), new ExportConfig { PluginConfig = setting }, plug.SupportedArchives, null, new DateRange(T0.AddHours(-1), T0.AddHours(1)), null,
                        new[] { rec }, ds, PluginsHost.Op(), ds.DefaultSession, ref tr, null, ref auto, false));
                    byte[] dat = File.ReadAllBytes(Path.Combine(dir, type + "_" + T0.ToLocalTime().ToString("yyyy_MM_dd-HH_mm_ss_fff") + ".dat"));
                    var records = Enumerable.Range(0, dat.Length / (8 + size)).Select(r => r * (8 + size))
                        .Select(o => BitConverter.ToUInt32(dat, o) + "," + BitConverter.ToUInt32(dat, o + 4) + "," + (size == 2 ? BitConverter.ToInt16(dat, o + 8) : BitConverter.ToInt32(dat, o + 8)));
                    Assert.Equal(6 * (8 + size), dat.Length);
                    Assert.Equal(new[] { "1,1000,1", "2,2000,2", "3,3000,3", "4,1001000,101", "5,1002000,102", "6,1003000,103" }, records);
                }
            }
            finally { File.Delete(cea); Directory.Delete(dir, true); }
        }

        /// <summary>
        /// Reactive-power compensation: of all step combinations the one chosen leaves no phase
        /// overcompensated and the least reactive power; with every combination overcompensating,
        /// the least overcompensation (here no step).
        /// </summary>
        [Fact]
        public void QCompensation_ChoosesLargestStepsWithoutOvercompensation()
        {
            // Capacitor steps are negative (they take reactive power away): 10, 20 and 40 kvar per phase.
            var steps = new[] { -10000f, -20000f, -40000f }.Select((q, i) => new QCompensation.Compensator(i) { Phase1 = q, Phase2 = q, Phase3 = q }).ToArray();
            var comb = new QCompensation.Combinator(steps);

            // 55 kvar inductive in each phase: 10 + 40 = 50 kvar is the most that does not overcompensate.
            Assert.Equal(0b101, comb.GetBestInd(55000, 55000, 55000, 0, 0, 0));
            // The required remainder (pQ) is kept: 55 - 25 leaves 30 kvar to compensate, 10 + 20.
            Assert.Equal(0b011, comb.GetBestInd(55000, 55000, 55000, 25000, 25000, 25000));
            // 5 kvar: any step overcompensates, so none is switched on.
            comb.SetCompensators(5000, 5000, 5000, 0, 0, 0);
            Assert.DoesNotContain(steps, c => c.used);
        }

        /// <summary>
        /// Reactive-power compensation with a reactor step (positive: it adds inductive reactive
        /// power): on an inductive load no combination overcompensates, so the one leaving the
        /// least reactive power is kept and the reactor stays off.
        /// </summary>
        [Fact]
        public void QCompensation_LeavesReactorOffOnInductiveLoad()
        {
            var reactor = new QCompensation.Compensator(0) { Phase1 = 10000f, Phase2 = 10000f, Phase3 = 10000f };
            var comb = new QCompensation.Combinator(new[] { reactor });

            comb.SetCompensators(5000, 5000, 5000, 0, 0, 0);
            Assert.False(reactor.used);
        }

        /// <summary>
        /// Station export of the main archive alone over two records of one device model: each
        /// record's line holds its own highest current.
        /// </summary>
        [Fact]
        public void StationExport_GivesEachRecordItsMaxCurrent() { WindowThread.Run(StationExport_); }

        void StationExport_()
        {
            // Two rows a record: 10 A, then 20 A.
            string cea = MakeCea(0, new[] { new UniPropDesc(typeof(float), "I1", "A", "I") }, 2, 60000, (ba, i) => ba.append_float(10 + 10 * i), 2);
            try
            {
                var ds = new FileDataSource(cea);
                Assert.True(ds.Init((BackgroundWorker)null));
                var recs = ds.GetRecords((SmpObjectDB)null).ToArray();
                Assert.Equal(2, recs.Length);
                var plug = PluginsHost.Create<IExportPlugin>("Station Export");
                string csv = Path.ChangeExtension(cea, ".csv");
                bool tr = false;
                var auto = EFileOperation.Overwrite;
                Assert.NotNull(plug.Export(csv, new ExportConfig { PluginConfig = plug.CreatePanel()?.GetSetting() }, new[] { SmpArchiveTypes.Main }, null, new DateRange(T0, T0.AddHours(1)), null,
                    recs, ds, PluginsHost.Op(), ds.DefaultSession, ref tr, null, ref auto, true));
                string[] lines = File.ReadAllLines(csv);
                File.Delete(csv);
                int col = Array.FindIndex(lines.First(l => l.StartsWith("Object;")).Split(';'), h => h.StartsWith("Max current"));
                foreach (var rec in recs)
                    Assert.Equal(20f, float.Parse(lines.First(l => l.Contains(";" + rec.measName + ";")).Split(';')[col], new CultureInfo("cs-CZ")));
            }
            finally { File.Delete(cea); }
        }

        /// <summary>
        /// Histogram categories: Count equal bars between the limits plus an underflow (below the low
        /// limit) and an overflow bar (at or above the high limit); a value on a bar's lower edge
        /// belongs to that bar; the percentages of type 0 leave under- and overflow out of the total.
        /// </summary>
        [Fact]
        public void Histogram_SortsValuesIntoCategories() { WindowThread.Run(Histogram_); }

        void Histogram_()
        {
            var graph = new Histogram.HistogramGraph(false, 0, 0, false, false, "U1", 0);
            int id = graph.AddCurve("U1");
            graph.InitCategories(200f, 250f, 10);
            foreach (float v in new[] { 199.9f, 200f, 204.99f, 212f, 249.99f, 250f, 300f, float.NaN })
                graph.AddToCat(id, v);
            Assert.Equal(new[] { 1, 2, 0, 1, 0, 0, 0, 0, 0, 0, 1, 2 }, graph.Counts[id]);

            var list = new Histogram.HistogramGraph.HistogramPPList(graph.Counts[id], 0, 200f, 250f);
            Assert.Equal(4, list.CntAll);
            Assert.Equal(5f, list.BarWidth);
            Assert.Equal(50.0, list[0].Y, 3);   // the 200..205 bar: 2 of the 4 in-range samples
            Assert.Equal(202.5, list[0].X, 3);
        }
    }
}
