using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Xunit;

namespace ENVIS.Tests.Plugins
{
    public class PluginsExplore
    {
        static void W(string s) { File.AppendAllText("/tmp/plg/harness.log", s + "\n"); }

        [Fact]
        public void ExploreDM() { WindowThread.Run(ExploreDM_); }

        void ExploreDM_()
        {
            string only = Environment.GetEnvironmentVariable("PLG_ONLY");
            if (only == null) return;
            var ds = new FileDataSource(Environment.GetEnvironmentVariable("PLG_CEA"));
            Assert.True(ds.Init((BackgroundWorker)null));
            var rec = ds.GetRecords((SmpObjectDB)null).First();
            var times = PluginsHost.Values(ds, rec, 0, "U_U1_C").Select(v => v.Time).ToList();
            var range = new DateRange(times.Min(), times.Max().AddSeconds(1));
            var names = Environment.GetEnvironmentVariable("PLG_PROPS").Split(',');
            var aps = new List<ArchProps> { new ArchProps(new ArchDescriptionDB(0, rec.identifyDB), names.Select(n => (PropertyDescEx)ds.DataStore.GetProperty(n, rec, 0, range)).ToList()) };
            PluginsHost.Load();
            var pi = PluginCollection.GetPlugins<IValueListFunction>().Single(p => p.Name.Contains(only));
            var form = new Form { Width = 1200, Height = 800, Text = "host" };
            var dm = new DockManager { Form = form };
            form.Show();
            int shot = 0;
            var timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f == form || !f.Visible) continue;
                    W("dialog: " + f.GetType().FullName + " '" + f.Text + "' modal=" + f.Modal);
                    for (int i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                    System.Diagnostics.Process.Start("import", "-window root /tmp/plg/out/dlg_" + only + "_" + (shot++) + ".png").WaitForExit();
                    var ok = f.AcceptButton as IButtonControl;
                    if (ok == null)
                    {
                        var btn = All(f).OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.OK || b.Text == "OK");
                        ok = btn;
                    }
                    W("  ok button: " + (ok == null ? "none" : ((Control)ok).Text));
                    if (ok != null) ok.PerformClick(); else f.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            bool done = false;
            var bw = new BackgroundWorker { WorkerReportsProgress = true };
            bw.DoWork += (s, e) =>
            {
                try
                {
                    var res = ((IValueListFunction)pi.Create()).Do(rec, range, aps, ds, dm, new BWOperationManager(bw), null, true);
                    W("returned: " + (res == null ? "null" : string.Join(", ", res.Select(c => c.GetType().Name))));
                }
                catch (Exception ex) { W("ERR " + ex); }
            };
            bw.RunWorkerCompleted += (s, e) => done = true;
            bw.RunWorkerAsync();
            var until = DateTime.Now.AddSeconds(60);
            while (!done && DateTime.Now < until) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            for (int i = 0; i < 50; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            timer.Stop();
            W("done=" + done + " panels: " + string.Join(", ", dm.Panels.Cast<DockPanel>().Select(p => p.Text + " [" + string.Join(",", p.Controls.Cast<Control>().Select(c => c.GetType().Name)) + "]")));
            System.Diagnostics.Process.Start("import", "-window root /tmp/plg/out/host_" + only + ".png").WaitForExit();
            form.Close();
        }

        static IEnumerable<Control> All(Control c) { foreach (Control x in c.Controls) { yield return x; foreach (var y in All(x)) yield return y; } }
    }
}
