using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DevExpress.XtraReports.UI;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.GUILib.TT.Reports;
using Xunit;
using Xunit.Abstractions;
using ReportInterval = QUADETOR.Structures.ReportInterval;

namespace ENVIS.Tests.Plugins
{
    public class PluginsExplore
    {
        class Out { public void WriteLine(string s) { File.AppendAllText("/tmp/plg/harness.log", s + "\n"); } }
        readonly Out o = new Out();

        [Fact]
        public void Explore() { WindowThread.Run(Explore_); }

        void Explore_()
        {
            string cea = Environment.GetEnvironmentVariable("PLG_CEA") ?? "/tmp/plg/data.cea";
            string outDir = "/tmp/plg/out";
            var ds = new FileDataSource(cea);
            Assert.True(ds.Init((BackgroundWorker)null));
            var recs = new List<SmpMeasNameDB>(ds.GetRecords((SmpObjectDB)null));
            o.WriteLine("records: " + recs.Count);
            AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += (sender, args) =>
            {
                try { return System.Reflection.Assembly.ReflectionOnlyLoad(args.Name); }
                catch { }
                string f = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, new System.Reflection.AssemblyName(args.Name).Name + ".dll");
                return File.Exists(f) ? System.Reflection.Assembly.ReflectionOnlyLoadFrom(f) : null;
            };
            PluginCollection.AddPluginsInterface(typeof(PluginCollection.NULLPLUGIN), typeof(IExportPlugin), typeof(IValueListFunction), typeof(IReportPlugin), typeof(IDataProcessing));
            PluginCollection.LoadPlugins(AppDomain.CurrentDomain.BaseDirectory);
            foreach (var pi in PluginCollection.GetAllPlugins()) { pi.Enabled = true; pi.CurrentRun = true; }
            o.WriteLine("base " + AppDomain.CurrentDomain.BaseDirectory);
            foreach (var t in new[] { typeof(PluginCollection.NULLPLUGIN), typeof(IExportPlugin), typeof(IValueListFunction), typeof(IReportPlugin), typeof(IDataProcessing) })
                o.WriteLine(t.Name + ": " + string.Join(", ", (typeof(PluginCollection).GetMethod("GetPlugins").MakeGenericMethod(t).Invoke(null, null) as List<PluginInfo> ?? new List<PluginInfo>()).Select(x => x.Name)));
            DateTime t0, t1;
            using (var rows = ds.GetRows(recs[0], new ArchDescriptionDB(0, recs[0].identifyDB), null, ds.DefaultSession, 0, false))
            {
                var l = rows.Cast<UniArchiveBase>().Select(r => r.Time).ToList();
                t0 = l.Min(); t1 = l.Max();
            }
            var range = new DateRange(t0, t1.AddSeconds(1));
            o.WriteLine("range " + t0 + " - " + t1);
            foreach (var rec in recs)
            {
                o.WriteLine("rec " + rec.measName + " uni=" + rec.identifyDB.IsUniArch);
            }
            var all = new List<ArchProps>();
            foreach (byte a in new byte[] { 0, 1, 2, 3, 4, 5, 6, 11, 12, 14, 15, 16, 17 })
            {
                var props = ds.DataStore.GetProperties(recs[0], a, range, false);
                o.WriteLine("arch " + a + ": " + string.Join(", ", props.Select(p => p.Name)));
                if (Environment.GetEnvironmentVariable("PLG_ARCH") == a.ToString())
                    all.Add(new ArchProps(new ArchDescriptionDB(a, recs[0].identifyDB), props.Cast<PropertyDescEx>().ToList()));
            }
            string only = Environment.GetEnvironmentVariable("PLG_ONLY");
            foreach (var pi in PluginCollection.GetPlugins<IReportPlugin>())
            {
                if (only != null && !pi.Name.Contains(only)) continue;
                o.WriteLine("REPORT " + pi.Name);
                try
                {
                    var plug = (IReportPlugin)pi.Create();
                    var page = plug.SettingPanel;
                    page.regKey = @"Reports\" + plug.GetType().Name;
                    page.LoadSetting();
                    page.setting.Enabled = true;
                    var bw = new BackgroundWorker { WorkerReportsProgress = true };
                    var sub = plug.CreateReport(recs, range, ds, ds.DefaultSession, ReportInterval.Day, new BWOperationManager(bw));
                    if (sub == null) { o.WriteLine("  null"); continue; }
                    var rep = (XtraReport)sub.ReportSource;
                    string txt = Path.Combine(outDir, plug.GetType().Name + ".txt");
                    rep.ExportToText(txt);
                    o.WriteLine("  controls=" + ((XtraReport_TT)rep).Detail.Controls.Count + " -> " + txt);
                }
                catch (Exception e) { o.WriteLine("  ERR " + string.Join("\n", e.ToString().Split('\n').Take(12))); }
            }
            foreach (var pi in PluginCollection.GetPlugins<IValueListFunction>())
            {
                if (only != null && !pi.Name.Contains(only)) continue;
                o.WriteLine("VALUELIST " + pi.Name);
                try
                {
                    var plug = (IValueListFunction)pi.Create();
                    var bw = new BackgroundWorker { WorkerReportsProgress = true };
                    var ctl = plug.Do(recs[0], range, all, ds, null, new BWOperationManager(bw), ds.DefaultSession, false);
                    o.WriteLine("  controls: " + (ctl == null ? "null" : string.Join(", ", ctl.Select(c => c.GetType().Name + " " + c.Text))));
                    int k = 0;
                    if (ctl != null) foreach (var c in ctl)
                    {
                        var bmp = new System.Drawing.Bitmap(Math.Max(c.Width, 100), Math.Max(c.Height, 100));
                        c.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height));
                        bmp.Save(Path.Combine(outDir, plug.GetType().Name + "_" + (k++) + ".png"));
                    }
                }
                catch (Exception e) { o.WriteLine("  ERR " + string.Join("\n", e.ToString().Split('\n').Take(12))); }
            }
            foreach (var pi in PluginCollection.GetPlugins<IExportPlugin>())
            {
                if (only != null && !pi.Name.Contains(only)) continue;
                o.WriteLine("EXPORT " + pi.Name);
                try
                {
                    var plug = (IExportPlugin)pi.Create();
                    o.WriteLine("  filter " + plug.GetFilter() + " archs " + string.Join(",", plug.SupportedArchives ?? new SmpArchiveTypes[0]));
                    var panel = plug.CreatePanel();
                    var cfg = new ExportConfig { PluginConfig = panel?.GetSetting() };
                    string ext = plug.GetFilter().Split('|')[1].TrimStart('*');
                    string fn = Path.Combine(outDir, plug.GetType().Name + ext);
                    bool tr = false; var auto = EFileOperation.Overwrite;
                    var bw = new BackgroundWorker { WorkerReportsProgress = true };
                    var r = plug.Export(fn, cfg, plug.SupportedArchives, null, range, null, recs.ToArray(), ds, new BWOperationManager(bw), ds.DefaultSession, ref tr, null, ref auto, false);
                    o.WriteLine("  range " + r + " files: " + string.Join(", ", Directory.GetFiles(outDir, plug.GetType().Name + "*")));
                }
                catch (Exception e) { o.WriteLine("  ERR " + string.Join("\n", e.ToString().Split('\n').Take(12))); }
            }
        }
    }
}
