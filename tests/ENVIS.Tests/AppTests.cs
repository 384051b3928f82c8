using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo;
using ENVIS.App;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Structures;
using Xunit;

namespace ENVIS.Tests
{
    /// <summary>
    /// The main program's start as it joins the parts: the command-line arguments reach the open
    /// call they name, and a data file opened through the main window's open path fills its tree.
    /// </summary>
    public class AppTests
    {
        internal static readonly DateTime T0 = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>A .cea with record "Plant/Feeder 1" and three U1 rows stepMs apart, written through the model's own store (universal device: SoftwareModules bit 7).</summary>
        internal static string MakeCea(uint deviceNo = 1, uint stepMs = 1000)
        {
            string cea = Path.Combine(Path.GetTempPath(), "envis_app_" + Guid.NewGuid().ToString("N") + ".cea");
            DataLayerHelper.DefaultSessionInit();
            Session s = Session.DefaultSession;
            var rec = new SmpMeasNameDB("Plant/Feeder 1", new QUADETOR.Structures.SMP.SmpIdentify { DeviceNo = deviceNo, Identifycation = QUADETOR.Lib.CIdentification.SMQ, SoftwareModules = 128 }, s);
            var store = new UniDataStoreFile(cea);
            rec = store.SaveRecord(rec);
            var utd = new UniTypeDescription();
            utd.Props.Add(new UniPropDesc(typeof(float), "U1", "V", "U", "avg"));
            var uad = store.SaveArchiveDef(new UniArchiveDefinition(utd, s));
            var ua = new UniAppender(rec, uad, 0, stepMs, store, s);
            for (int i = 0; i < 3; i++)
            {
                var ba = new ByteArray(12);
                ba.append_DateTime_BE(T0.AddMilliseconds(i * stepMs));
                ba.append_float(230f + i);
                Assert.True(ua.AddRow(ba, out _));
            }
            Assert.True(ua.Finish(true));
            store.Finish();
            return cea;
        }

        /// <summary>The main window as the program builds it, without showing it (Shown would ask about file associations).</summary>
        internal static MainForm CreateMainForm(params string[] args)
        {
            // As under Application.Run: workers report back on this (the window's) thread.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Windows.Forms.WindowsFormsSynchronizationContext());
            var form = new MainForm(args);
            Assert.NotEqual(IntPtr.Zero, form.Handle);
            // The start-up splash closes when its worker is cancelled (normally in Shown).
            var bw = typeof(MainForm).GetField("bwMain", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form) as BackgroundWorker;
            bw.CancelAsync();
            return form;
        }

        /// <summary>The main window's Shown step (panels set up, then the arguments handled), as showing it runs it.</summary>
        internal static void RunShown(MainForm form)
        {
            // The stored "don't show again" answer to the first start's question about associating .cea files.
            QUADETOR.Lib.RegENVIS.writeInt("ShowMessage", "Asociate", 0);
            typeof(MainForm).GetMethod("MainForm_Shown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        static bool ProccedParameters(MainForm form)
        {
            return (bool)typeof(MainForm).GetMethod("ProccedParameters", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
        }

        [Fact]
        public void CommandLine_FileArgument_OpensThatFileAndFillsTheTree()
        {
            WindowThread.Run(() =>
            {
            string cea = MakeCea();
            try
            {
                using (var form = CreateMainForm("FILE:" + cea))
                {
                    RunShown(form);
                    var ds = MainForm.dataSource as FileDataSource;
                    Assert.NotNull(ds);
                    Assert.Equal(Path.GetFullPath(cea), Path.GetFullPath(ds.FileName));
                    var tree = typeof(ENVIS.App.UI_panels.PanelTree).GetField("InstrumentList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form.panelTree) as DevExpress.XtraTreeList.TreeList;
                    Assert.Contains(AllNodes(tree.Nodes), n => (n.GetValue("Objekt") as SmpMeasNameDB)?.measName == "Feeder 1");
                    CloseDataSource();
                }
            }
            finally
            {
                File.Delete(cea);
            }
            });
        }

        [Fact]
        public void CommandLine_Report_OpensTheSmallReportWindow()
        {
            WindowThread.Run(() =>
            {
            using (var form = CreateMainForm("REPORT"))
            {
                Assert.Equal(new System.Drawing.Size(280, 600), form.Size);
                Assert.False(ProccedParameters(form));
                Assert.True(form.ReportMode);
            }
            });
        }

        /// <summary>Closes the window's file; the next window of the test run starts without one, as a new start of the program does.</summary>
        static void CloseDataSource()
        {
            (MainForm.dataSource as FileDataSource).Close();
            MainForm.dataSource = null;
        }

        static readonly BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static DevExpress.XtraTreeList.TreeList Tree(MainForm form, string name)
        {
            return typeof(ENVIS.App.UI_panels.PanelTree).GetField(name, Any).GetValue(form.panelTree) as DevExpress.XtraTreeList.TreeList;
        }

        /// <summary>Opens the file from the command line and double-clicks its record (PanelTree.SelectMeasure).</summary>
        static MainForm OpenAndSelect(string cea)
        {
            var form = CreateMainForm("FILE:" + cea);
            RunShown(form);
            var node = AllNodes(Tree(form, "InstrumentList").Nodes).First(n => n.GetValue("Objekt") is SmpMeasNameDB);
            typeof(ENVIS.App.UI_panels.PanelTree).GetMethod("SelectMeasure", Any, null, new[] { typeof(DevExpress.XtraTreeList.Nodes.TreeListNode) }, null).Invoke(form.panelTree, new object[] { node });
            return form;
        }

        /// <summary>Focuses the quantity in the quantity tree and runs a menu handler of the tree on it.</summary>
        static void RunOnQuantity(MainForm form, string quantity, string handler)
        {
            var values = Tree(form, "ValuesList");
            values.FocusedNode = AllNodes(values.Nodes).First(n => n.GetDisplayText(0) == quantity);
            typeof(ENVIS.App.UI_panels.PanelTree).GetMethod(handler, Any).Invoke(form.panelTree, new object[] { null, EventArgs.Empty });
        }

        internal static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> AllControls(System.Windows.Forms.Control c)
        {
            foreach (System.Windows.Forms.Control k in c.Controls)
            {
                yield return k;
                foreach (var d in AllControls(k))
                    yield return d;
            }
        }

        /// <summary>On the window thread: a .cea opened from the command line with its record double-clicked, then the job on the window.</summary>
        static void WithRecordSelected(Action<MainForm> job)
        {
            WindowThread.Run(() =>
            {
                string cea = MakeCea();
                try
                {
                    using (var form = OpenAndSelect(cea))
                    {
                        job(form);
                        CloseDataSource();
                    }
                }
                finally
                {
                    File.Delete(cea);
                }
            });
        }

        /// <summary>Pumps the window's messages until a worker's result is there (found returns non-null).</summary>
        static T WaitFor<T>(Func<T> found, string what) where T : class
        {
            var until = DateTime.Now.AddSeconds(20);
            T result;
            while ((result = found()) == null)
            {
                Assert.True(DateTime.Now < until, what);
                System.Windows.Forms.Application.DoEvents();
            }
            return result;
        }

        [Fact]
        public void SelectingTheRecord_ListsItsQuantitiesAndArchives()
        {
            WithRecordSelected(form =>
            {
                Assert.Equal("Feeder 1", form.panelDataNavig.MeasureSelected.measName);
                Assert.Contains(AllNodes(Tree(form, "ValuesList").Nodes), n => n.GetDisplayText(0) == "U1 [V]");
                var content = AllControls(form.panelDashboard).OfType<ENVIS.App.UI_panels.PanelArchivesContent>().Single();
                var rows = (System.Collections.IList)AllControls(content).OfType<DevExpress.XtraGrid.GridControl>().Single().DataSource;
                Assert.Equal(3, (int)rows[0].GetType().GetProperty("Rows").GetValue(rows[0]));
            });
        }

        [Fact]
        public void NewGraph_OnAQuantity_DrawsItsStoredValues()
        {
            WithRecordSelected(form =>
            {
                RunOnQuantity(form, "U1 [V]", "newGraphToolStripMenuItem_Click");
                var pane = AllControls(form).OfType<GrafN>().Single().ZedGraf.GraphPane;
                // The graph reads its data on a worker thread and draws when it is done; gaps are
                // drawn as infinite points between the values.
                var drawn = WaitFor(() =>
                {
                    var ys = pane.CurveList.Count == 0 ? new double[0]
                        : Enumerable.Range(0, pane.CurveList[0].Points.Count).Select(i => pane.CurveList[0].Points[i].Y).Where(y => !double.IsInfinity(y)).ToArray();
                    return ys.Length < 3 ? null : ys;
                }, "graph not drawn");
                Assert.Equal(new[] { 230.0, 231.0, 232.0 }, drawn);
            });
        }

        [Fact]
        public void TableOfValues_ListsTheStoredValues()
        {
            WithRecordSelected(form =>
            {
                RunOnQuantity(form, "U1 [V]", "tableOfSelectedValuesToolStripMenuItem_Click");
                var view = form.panelUni.dataNavigator1.grid.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
                var columns = view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().ToList();
                Assert.Contains("U1[V]", columns.Select(c => c.Caption));
                var u1 = columns.Single(c => c.Caption == "U1[V]");
                Assert.Equal(new object[] { 230f, 231f, 232f }, Enumerable.Range(0, 3).Select(i => view.GetRowCellValue(i, u1)));
            });
        }

        [Fact]
        public void ReportsArchiveOverview_ShowsTheArchiveAndItsRows()
        {
            WithRecordSelected(form =>
            {
                // Reports > Default > Archive overview, without the settings dialog (Shift).
                typeof(ENVIS.App.UI_panels.PanelTree).GetMethod("OpenReport", Any, null, new[] { typeof(string), typeof(bool), typeof(bool) }, null)
                    .Invoke(form.panelTree, new object[] { "DEFAULT/archive overview", false, true });
                // The report is built on a worker and shown when it is done.
                var viewer = WaitFor(() => AllControls(form).OfType<DevExpress.XtraPrinting.Control.PrintControl>().SingleOrDefault(), "report not shown");
                using (var text = new MemoryStream())
                {
                    viewer.PrintingSystem.ExportToText(text);
                    string shown = System.Text.Encoding.UTF8.GetString(text.ToArray());
                    Assert.Contains("Main archive", shown);
                    Assert.Contains("Feeder 1", shown);
                }
            });
        }

        [Fact]
        public void SaveAs_WritesACeaThatOpensAgain_AndAFileNotCeaIsRefused()
        {
            WindowThread.Run(() =>
            {
            string cea = MakeCea();
            string copy = Path.ChangeExtension(cea, ".copy.cea");
            string text = Path.ChangeExtension(cea, ".txt");
            try
            {
                var ds = new FileDataSource(cea);
                Assert.True(ds.Init(null), ds.ErrorMsg);
                Assert.True(ds.SaveToFile(copy, null), "Save As");
                ds.Close();
                var again = new FileDataSource(copy);
                Assert.True(again.Init(null), again.ErrorMsg);
                var rec = again.GetRecords((SmpObjectDB)null).Single();
                Assert.Equal(3, again.GetRowsCount(rec, ArchDescriptionDB.GetArchiveList(rec.identifyDB).First(a => a.ArchNum == 0)));
                again.Close();

                File.WriteAllText(text, "not a data file");
                var notCea = new FileDataSource(text);
                Assert.False(notCea.Init(null));
                Assert.Equal(Resources.GlobalTR.AnErrorOccurredDuringDecompressingFiles, notCea.ErrorMsg);
            }
            finally
            {
                File.Delete(cea);
                File.Delete(copy);
                File.Delete(text);
            }
            });
        }

        static System.Collections.Generic.IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> AllNodes(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode n in nodes)
            {
                yield return n;
                foreach (var c in AllNodes(n.Nodes))
                    yield return c;
            }
        }
    }
}
