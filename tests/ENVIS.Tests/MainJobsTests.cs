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

namespace ENVIS.Tests.MainJobs
{
    /// <summary>
    /// The main program's jobs of the File menu, the object list, the quantity tree's setting nodes
    /// and a file with users and groups, run through the window's own handlers on a .cea that e_get
    /// downloaded from the device stand-in.
    /// </summary>
    public class MainJobsTests
    {
        static readonly BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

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

        internal static object Call(object target, string name, params object[] args)
        {
            var t = target.GetType();
            var m = t.GetMethods(Any).First(x => x.Name == name && x.GetParameters().Length == args.Length);
            return m.Invoke(target, args);
        }

        internal static T Field<T>(object target, string name) where T : class
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Any);
                if (f != null) return f.GetValue(target) as T;
            }
            throw new MissingFieldException(name);
        }

        internal static DevExpress.XtraTreeList.TreeList Tree(MainForm form, string name)
        {
            return Field<DevExpress.XtraTreeList.TreeList>(form.panelTree, name);
        }

        internal static IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> AllNodes(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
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
        internal static List<string> WithDialogs(Func<Form, DialogResult?> answer, Action job)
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

        internal static IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control k in c.Controls)
            {
                yield return k;
                foreach (var d in AllControls(k))
                    yield return d;
            }
        }

        /// <summary>Answers a dialog with its OK or Yes button.</summary>
        internal static DialogResult? Accept(Form f)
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
            return memory.GetEvents().Where(e => e.Level >= log4net.Core.Level.Error).Select(e => e.RenderedMessage + " " + e.ExceptionObject).ToList();
        }

        /// <summary>On the window thread: the downloaded .cea opened from the command line, then the job on the window.</summary>
        internal static void WithFileOpen(Action<MainForm, string> job)
        {
            // Downloaded off the window thread: e_get's workers report back to the thread's synchronization context.
            string cea = MainJobsDownloadCea();
            WindowThread.Run(() =>
            {
                try
                {
                    using (var form = CreateMainForm("FILE:" + cea))
                    {
                        RunShown(form);
                        try { job(form, cea); }
                        finally { if (MainForm.dataSource != null) { MainForm.dataSource.Close(); MainForm.dataSource = null; } }
                    }
                }
                finally
                {
                    try { Directory.Delete(Path.GetDirectoryName(cea), true); } catch (IOException) { }
                }
            });
        }

        internal static DevExpress.XtraTreeList.Nodes.TreeListNode RecordNode(MainForm form)
        {
            return AllNodes(Tree(form, "InstrumentList").Nodes).FirstOrDefault(n => n.GetValue("Objekt") is SmpMeasNameDB);
        }

        /// <summary>Pumps the window's messages until the condition holds (the program's workers report back on this thread).</summary>
        internal static void WaitUntil(Func<bool> done, string what)
        {
            var until = DateTime.Now.AddSeconds(20);
            while (!done())
            {
                Assert.True(DateTime.Now < until, what);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Object list: each of the four views lists the record without an error (the second, by
        /// time, builds its nodes on expanding); Show Configs lists the stored configuration and
        /// opens it; Connect Device lists the device's stored address for ENVIS.Daq.
        /// </summary>
        [Fact]
        public void MainJobs_ObjectList_ViewsConfigsAndConnectDevice()
        {
            WithFileOpen((form, cea) =>
            {
                var pt = form.panelTree;
                foreach (var view in new[] { "viewToolStrip2", "viewToolStrip3", "viewToolStrip4", "viewToolStrip1" })
                {
                    var errors = Errors(() => Call(pt, "viewToolStrip1_Click", Field<ToolStripMenuItem>(pt, view), EventArgs.Empty));
                    Assert.Empty(errors);
                    Assert.NotNull(RecordNode(form));
                }

                Tree(form, "InstrumentList").FocusedNode = RecordNode(form);
                Call(pt, "contextMenuStrip1_Opening", null, new CancelEventArgs());
                var configs = Field<ToolStripMenuItem>(pt, "showConfigsToolStripMenuItem");
                Assert.True(configs.Enabled);
                Assert.Single(configs.DropDownItems);
                var shown = WithDialogs(f => DialogResult.Cancel, () => configs.DropDownItems[0].PerformClick());
                Assert.Contains(shown, d => d.StartsWith("SettingFormUNI"));

                var download = Field<ToolStripMenuItem>(pt, "downloadToolStripMenuItem");
                Call(pt, "downloadToolStripMenuItem_DropDownOpening", download, EventArgs.Empty);
                Assert.Contains(download.DropDownItems.Cast<ToolStripItem>(), i => i.Text.Contains("tcp://127.0.0.1:"));
            });
        }

        /// <summary>
        /// A .cea that holds users and groups: opened with the Users and Folders feature on, the
        /// program adds its administrator; saved, the file opens again (feature off, allowed for
        /// this file) and logs that user in.
        /// </summary>
        [Fact]
        public void MainJobs_UsersAndGroups_SavedInTheFileOpenAgain()
        {
            WithFileOpen((form, cea) =>
            {
                form.CloseDS();
                OpenWithUsersAndFolders(form, cea);
                Assert.Equal(new[] { "admin" }, ((UniDataStoreFile)MainForm.dataSource.DataStore).GetUserNames());
                WithDialogs(Accept, () => form.SaveChanges(false, false));
                form.CloseDS();

                WithDialogs(Accept, () => Call(form, "OpenFile", cea));
                var uds = (UniDataStoreFile)MainForm.dataSource.DataStore;
                Assert.Equal(new[] { "admin" }, uds.GetUserNames());
                Assert.NotEqual(Guid.Empty, uds.UserID);
                Assert.True((bool)Field<object>(form, "isGroups"));
            });
        }

        /// <summary>Opens the file with the Users and Folders feature switched on for this run, as Application Setup's preview-features table does.</summary>
        internal static void OpenWithUsersAndFolders(MainForm form, string cea)
        {
            var beta = BetaRow.BetaFncs.First(b => b.Name == "Users&Groups");
            var old = beta.Use;
            beta.Use = BetaRow.State.CurrentRun;
            try { WithDialogs(Accept, () => Call(form, "OpenFile", cea)); }
            finally { beta.Use = old; }
        }

        /// <summary>The groups tree's top node of the file's administrator (its home folder).</summary>
        static DevExpress.XtraTreeList.Nodes.TreeListNode HomeNode(PanelGroupTree pg)
        {
            var tree = Field<DevExpress.XtraTreeList.TreeList>(pg, "treeList1");
            var name = Field<DevExpress.XtraTreeList.Columns.TreeListColumn>(pg, "colGroup");
            return tree.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().First(n => n.GetDisplayText(name) == "admin");
        }

        /// <summary>Answers the name question of a setting node with the name, then OK.</summary>
        static Func<Form, DialogResult?> Named(string name)
        {
            return f =>
            {
                var box = f as QUADETOR.GUILib.AdvancedMessageBox;
                if (box != null) box.EditText = name;
                return Accept(f);
            };
        }

        /// <summary>The report setting tree the data source keeps (Reports > Data source), as the next start reads it.</summary>
        static List<string> StoredReportNodes()
        {
            var root = SettingTreeNode.LoadReportNodes(MainForm.dataSource.LoadSetting<ENVISSettings>("Reports.RepCfgs", out _, false, null));
            return root == null ? new List<string>() : root.Nodes.Select(n => n.Name).ToList();
        }

        /// <summary>
        /// Groups tree of a .cea with users and groups: after the file with its administrator was
        /// saved and opened again, the tree is built with the user's home folder at the top and the
        /// record's folder under it.
        /// </summary>
        [Fact]
        public void GroupsTree_FileWithUsersAndGroups_TreeBuilt()
        {
            WithFileOpen((form, cea) =>
            {
                form.CloseDS();
                OpenWithUsersAndFolders(form, cea);
                WithDialogs(Accept, () => form.SaveChanges(false, false));
                form.CloseDS();
                WithDialogs(Accept, () => Call(form, "OpenFile", cea));

                var pg = Field<PanelGroupTree>(form, "panelGroupTree");
                Call(pg, "UpdateTreeInternal");
                var name = Field<DevExpress.XtraTreeList.Columns.TreeListColumn>(pg, "colGroup");
                var home = HomeNode(pg);
                var rec = MainForm.dataSource.GetRecords((SmpObjectDB)null).First();
                Assert.Contains(AllNodes(home.Nodes), n => n.GetDisplayText(name) == rec.measName);
            });
        }

        /// <summary>
        /// Groups tree, Copy to ▸ folder: the record's folder is deep-copied under the user's home
        /// (a record without stored status/configuration included); the copy holds a new record.
        /// </summary>
        [Fact]
        public void GroupsTree_CopyRecordFolderToFolder_CopyAdded()
        {
            WithFileOpen((form, cea) =>
            {
                form.CloseDS();
                OpenWithUsersAndFolders(form, cea);

                var pg = Field<PanelGroupTree>(form, "panelGroupTree");
                Call(pg, "UpdateTreeInternal");
                var name = Field<DevExpress.XtraTreeList.Columns.TreeListColumn>(pg, "colGroup");
                var home = HomeNode(pg);
                var rec = MainForm.dataSource.GetRecords((SmpObjectDB)null).First();
                var recNode = AllNodes(home.Nodes).First(n => n.GetDisplayText(name) == rec.measName);
                Call(pg, "CopyGroups", new List<DevExpress.XtraTreeList.Nodes.TreeListNode> { recNode }, Call(pg, "getIDS"), home);
                WaitUntil(() => MainForm.dataSource.GetRecords((SmpObjectDB)null).Length == 2, "record folder not copied");
                WaitUntil(() => AllNodes(HomeNode(pg).Nodes).Count(n => n.GetDisplayText(name) == rec.measName) == 2, "copy not in the tree");
            });
        }


        /// <summary>
        /// Quantity sets: with the user's own sets file unreadable, the object list filled again
        /// still lists the data source's stored set under Quantities sets > Data source.
        /// </summary>
        [Fact]
        public void MainJobs_QuantitySets_DataSourceSetShownBesideUnreadableUserFile()
        {
            WithFileOpen((form, cea) =>
            {
                var root = new SettingTreeNode();
                new SettingTreeNode("MainJobs Q", null, root);
                root.SaveQuantNode(MainForm.dataSource.SaveSetting<ENVISSettings>("Quants.QTree", null, null));
                string user = Directory.GetParent(Application.LocalUserAppDataPath).Parent.FullName + "\\User.QTree";
                string kept = File.Exists(user) ? File.ReadAllText(user) : null;
                File.WriteAllText(user, "not a quantity tree");
                try { form.panelTree.Zobraz_pristroje(false, int.MinValue, null); }
                finally { if (kept != null) File.WriteAllText(user, kept); else File.Delete(user); }

                var ds = AllNodes(Tree(form, "ValuesList").Nodes).First(n => n.GetValue("ID") as string == "QUANTDS");
                Assert.Contains(AllNodes(ds.Nodes), n => n.GetDisplayText("Text") == "MainJobs Q");
            });
        }

        /// <summary>
        /// Setting nodes of the quantity tree (Reports > Data source): create a node, rename it,
        /// copy it and delete the copy; each change is stored in the data source's settings.
        /// </summary>
        [Fact]
        public void MainJobs_SettingNodes_CreateRenameCopyDelete()
        {
            WithFileOpen((form, cea) =>
            {
                var pt = form.panelTree;
                var values = Tree(form, "ValuesList");
                Func<DevExpress.XtraTreeList.Nodes.TreeListNode> dsFolder = () => AllNodes(values.Nodes).First(n => n.GetValue("ID") as string == "REPDS");
                Func<string, DevExpress.XtraTreeList.Nodes.TreeListNode> node = name => AllNodes(dsFolder().Nodes).FirstOrDefault(n => n.GetDisplayText("Text") == name);

                values.FocusedNode = dsFolder();
                WithDialogs(Named("MainJobs A"), () => Call(pt, "createNewNodeToolStripMenuItem_Click", null, EventArgs.Empty));
                Assert.NotNull(node("MainJobs A"));
                Assert.Contains("MainJobs A", StoredReportNodes());

                values.FocusedNode = node("MainJobs A");
                WithDialogs(Named("MainJobs B"), () => Call(pt, "renameToolStripMenuItem_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { "MainJobs B" }, StoredReportNodes());

                values.FocusedNode = node("MainJobs B");
                WithDialogs(Named("MainJobs C"), () => Call(pt, "copyNodeToolStripMenuItem_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { "MainJobs B", "MainJobs C" }, StoredReportNodes());

                values.FocusedNode = node("MainJobs C");
                WithDialogs(Accept, () => Call(pt, "deleteNodeToolStripMenuItem_Click", null, EventArgs.Empty));
                Assert.Null(node("MainJobs C"));
                Assert.Equal(new[] { "MainJobs B" }, StoredReportNodes());
            });
        }
    }
}
