using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DeviceStandIn;
using ENVIS.App;
using ENVIS.App.UI_panels;
using ENVIS.Facade;
using ENVIS.Get;
using ENVIS.Model;
using Xunit;
using Xunit.Abstractions;

namespace ENVIS.Tests.MainJobs
{
    /// <summary>
    /// The main program's jobs of the File menu, the object list and quantity tree, the groups tree
    /// and the Setup and Help menus, run through the window's own handlers on a .cea that e_get
    /// downloaded from the device stand-in.
    /// </summary>
    public class MainJobsTests
    {
        static readonly BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        readonly ITestOutputHelper output;

        public MainJobsTests(ITestOutputHelper output) { this.output = output; }

        /// <summary>A .cea with every archive kind of the stand-in (two hours of data), downloaded by e_get.</summary>
        static string MainJobsDownloadCea()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mainjobs_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var device = new StandIn(0, DateTime.UtcNow.AddHours(-2));
            device.Start();
            try
            {
                string cea = Path.Combine(dir, "data.cea");
                var m = new Manager(new[] { "url=tcp://127.0.0.1:" + device.Port + "/1/3000/2000", "dest=" + cea });
                Assert.Equal(0, m.Result);
                return cea;
            }
            finally
            {
                device.Stop();
            }
        }

        static MainForm CreateMainForm(params string[] args)
        {
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var form = new MainForm(args);
            Assert.NotEqual(IntPtr.Zero, form.Handle);
            var bw = typeof(MainForm).GetField("bwMain", Any).GetValue(form) as BackgroundWorker;
            bw.CancelAsync();
            return form;
        }

        static void RunShown(MainForm form)
        {
            QUADETOR.Lib.RegENVIS.writeInt("ShowMessage", "Asociate", 0);
            Call(form, "MainForm_Shown", form, EventArgs.Empty);
        }

        static object Call(object target, string name, params object[] args)
        {
            var t = target.GetType();
            var m = t.GetMethods(Any).First(x => x.Name == name && x.GetParameters().Length == args.Length);
            return m.Invoke(target, args);
        }

        static T Field<T>(object target, string name) where T : class
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Any);
                if (f != null) return f.GetValue(target) as T;
            }
            throw new MissingFieldException(name);
        }

        static DevExpress.XtraTreeList.TreeList Tree(MainForm form, string name)
        {
            return Field<DevExpress.XtraTreeList.TreeList>(form.panelTree, name);
        }

        static IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> AllNodes(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode n in nodes)
            {
                yield return n;
                foreach (var c in AllNodes(n.Nodes))
                    yield return c;
            }
        }

        /// <summary>
        /// Answers the dialogs that the job opens (message boxes, forms shown modally) while it
        /// runs: answer gets each new window and returns the result to close it with (null: leave it).
        /// </summary>
        static List<string> WithDialogs(Func<Form, DialogResult?> answer, Action job)
        {
            var seen = new List<string>();
            var known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (known.Contains(f) || !f.Visible) continue;
                    seen.Add(f.GetType().Name + ": " + f.Text);
                    var r = answer(f);
                    if (r != null) { known.Add(f); f.DialogResult = r.Value; }
                }
            };
            timer.Start();
            try { job(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        static IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control k in c.Controls)
            {
                yield return k;
                foreach (var d in AllControls(k))
                    yield return d;
            }
        }

        /// <summary>Answers a dialog with its OK or Yes button.</summary>
        static DialogResult? Accept(Form f)
        {
            var b = AllControls(f).OfType<IButtonControl>().FirstOrDefault(x => x.DialogResult == DialogResult.OK || x.DialogResult == DialogResult.Yes);
            return b == null ? DialogResult.OK : b.DialogResult;
        }

        static log4net.Appender.MemoryAppender memory;
        /// <summary>The program's ERROR log lines while the job runs.</summary>
        static List<string> Errors(Action job)
        {
            if (memory == null)
            {
                memory = new log4net.Appender.MemoryAppender();
                log4net.Config.BasicConfigurator.Configure(log4net.LogManager.GetRepository(typeof(MainForm).Assembly), memory);
            }
            memory.Clear();
            job();
            return memory.GetEvents().Where(e => e.Level >= log4net.Core.Level.Debug).Select(e => e.RenderedMessage + " " + e.ExceptionObject).ToList();
        }

        void Try(string what, Action job)
        {
            try
            {
                var seen = new List<string>();
                var errs = Errors(() => seen = WithDialogs(f => DialogResult.Cancel, job));
                output.WriteLine("== " + what + " dialogs=[" + string.Join("; ", seen) + "] errors=[" + string.Join(" || ", errs) + "]");
            }
            catch (Exception e) { output.WriteLine("== " + what + " THREW " + e); }
        }

        [Fact]
        public void Explore()
        {
            WindowThread.Run(() =>
            {
                string cea = MainJobsDownloadCea();
                using (var form = CreateMainForm("FILE:" + cea))
                {
                    RunShown(form);
                    var pt = form.panelTree;
                    var tree = Tree(form, "InstrumentList");
                    Func<DevExpress.XtraTreeList.Nodes.TreeListNode> recNode = () => AllNodes(tree.Nodes).First(n => n.GetValue("Objekt") is SmpMeasNameDB);
                    foreach (var v in new[] { "viewToolStrip2", "viewToolStrip3", "viewToolStrip4", "viewToolStrip1" })
                        Try(v, () => { Call(pt, "viewToolStrip1_Click", Field<ToolStripMenuItem>(pt, v), EventArgs.Empty); output.WriteLine(string.Join(",", AllNodes(tree.Nodes).Select(n => n.GetDisplayText(0) + "/" + n.GetValue("Objekt")?.GetType().Name))); });
                    Try("refresh", () => Call(pt, "refreshToolStripMenuItem_Click", null, EventArgs.Empty));
                    Try("alias", () => { var it = Field<ToolStripMenuItem>(pt, "showAliasColumnToolStripMenuItem"); it.Checked = !it.Checked; it.Checked = !it.Checked; });
                    Try("identify", () => { var it = Field<ToolStripMenuItem>(pt, "showIdentifyDetailsToolStripMenuItem"); it.Checked = true; tree.FocusedNode = recNode(); Call(pt, "ShowIdent", recNode()); });
                    tree.FocusedNode = recNode();
                    Try("opening", () => Call(pt, "contextMenuStrip1_Opening", null, new CancelEventArgs()));
                    var sc = Field<ToolStripMenuItem>(pt, "showConfigsToolStripMenuItem");
                    output.WriteLine("configs items " + sc.DropDownItems.Count + " enabled " + sc.Enabled);
                    if (sc.DropDownItems.Count > 0) Try("showconfig", () => sc.DropDownItems[0].PerformClick());
                    foreach (var name in new[] { "acquireDataToolStripMenuItem", "downloadToolStripMenuItem", "showWebToolStripMenuItem" })
                    {
                        var it = Field<ToolStripMenuItem>(pt, name);
                        Try(name, () => Call(pt, name == "showWebToolStripMenuItem" ? "showWebToolStripMenuItem_DropDownOpening" : "downloadToolStripMenuItem_DropDownOpening", it, EventArgs.Empty));
                        output.WriteLine(name + ": " + string.Join(",", it.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text)));
                    }
                    var ds = MainForm.dataSource;
                    var rec0 = (SmpMeasNameDB)recNode().GetValue("Objekt");
                    var main = ArchDescriptionDB.GetArchiveList(rec0.identifyDB).First(a => a.ArchNum == 0);
                    output.WriteLine("rows before " + ds.GetRowsCount(rec0, main) + " range " + ds.GetDateRange(rec0, main, ds.DefaultSession));
                    tree.Selection.Set(recNode());
                    output.WriteLine("wizard " + Field<object>(pt, "WizardMode") + " allvis " + Call(pt, "IsAllChildVisible", recNode()) + " instr " + Call(pt, "GetInstrument", recNode()) + " sel0 " + (tree.Selection[0] == recNode()));
                    output.WriteLine("sel " + tree.Selection.Count + " recs " + pt.GetSelectedObjects<SmpMeasNameDB>().Count);
                    Try("deleteByTime", () => WithDialogs(f =>
                    {
                        var from = f.Controls.OfType<DateTimePicker>().FirstOrDefault();
                        if (from != null) from.Value = from.Value.AddHours(1);
                        var ok = f.Controls.OfType<DevExpress.XtraEditors.SimpleButton>().FirstOrDefault(b => b.DialogResult == DialogResult.OK);
                        if (ok != null) { f.FormClosed += (a, b) => output.WriteLine("closed " + f.DialogResult + " " + Field<object>(f, "selected") + " " + f.GetType().GetProperty("StartTime").GetValue(f)); ok.PerformClick(); output.WriteLine("clicked"); return null; }
                        return Accept(f);
                    }, () => Call(pt, "deleteByTimeToolStripMenuItem_Click", null, EventArgs.Empty)));
                    var until = DateTime.Now.AddSeconds(10);
                    while (DateTime.Now < until) Application.DoEvents();
                    output.WriteLine("queue " + ((System.Collections.ICollection)typeof(MainForm).GetField("RemoveQ", Any).GetValue(null)).Count + " busy " + ((BackgroundWorker)typeof(MainForm).GetField("bwRemove", Any).GetValue(null)).IsBusy);
                    output.WriteLine("panels " + string.Join(" | ", form.dockManager1.Panels.Cast<DevExpress.XtraBars.Docking.DockPanel>().Select(d => d.Text)));
                    output.WriteLine("rows after " + ds.GetRowsCount(rec0, main) + " range " + ds.GetDateRange(rec0, main, ds.DefaultSession));
                    tree.Selection.Set(recNode());
                    Try("delete", () => WithDialogs(Accept, () => Call(pt, "deleteObjectToolStripMenuItem_Click", null, EventArgs.Empty)));
                    until = DateTime.Now.AddSeconds(10);
                    while (DateTime.Now < until) Application.DoEvents();
                    output.WriteLine("records after " + ds.GetRecords((SmpObjectDB)null).Length + " nodes " + AllNodes(tree.Nodes).Count());
                    (MainForm.dataSource as FileDataSource).Close();
                    MainForm.dataSource = null;
                }
            });
        }
    }
}
