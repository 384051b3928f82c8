using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Xpo;
using ENVIS.App;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Structures;
using Xunit;

namespace ENVIS.Tests.MainApp
{
    /// <summary>
    /// The main program's jobs that its own classes reach: report chapters over a whole
    /// file (AllData), the View and File menus as the window builds them, the device's type read back
    /// from a .cea, context-menu colours and the message box's wrapped text.
    /// </summary>
    public class MainAppTests
    {
        static readonly BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static void MainAppWithFile(Action<FileDataSource, SmpMeasNameDB> job)
        {
            // One SMQ analyser (universal archive) with three one-minute U1 rows.
            string cea = AppTests.MakeCea(666, 60000);
            try
            {
                var ds = new FileDataSource(cea);
                Assert.True(ds.Init(null), ds.ErrorMsg);
                try { job(ds, ds.GetRecords((SmpObjectDB)null).Single()); }
                finally { ds.Close(); }
            }
            finally { File.Delete(cea); }
        }

        /// <summary>Runs a report chapter over the file's whole range (AllData, the interval e_report's default run uses); it must end. Returns the chapter's text (null: no pages).</summary>
        static string MainAppChapterEnds(IReportPlugin chapter)
        {
            string text = null;
            WindowThread.Run(() => MainAppWithFile((ds, rec) =>
            {
                // As e_report does before a report: the value-list and report plug-ins the chapters look up.
                PluginCollection.LoadPlugins(typeof(IValueListFunction), typeof(IReportPlugin));
                var range = new QUADETOR.Types.DateRange(AppTests.T0, AppTests.T0.AddMinutes(2));
                var run = Task.Run(() => chapter.CreateReport(new List<SmpMeasNameDB> { rec }, range, ds, ds.DefaultSession as IDisposable, QUADETOR.Structures.ReportInterval.AllData, null));
                Assert.True(run.Wait(TimeSpan.FromSeconds(30)), chapter.GetType().Name + " did not end on an AllData range");
                if (run.Result != null)
                    using (var ms = new MemoryStream())
                    {
                        ((DevExpress.XtraReports.UI.XtraReport)run.Result.ReportSource).ExportToText(ms);
                        text = System.Text.Encoding.UTF8.GetString(ms.ToArray());
                    }
            }));
            return text;
        }

        [Fact]
        public void MainApp_PowerReportChapter_EndsOnAllData()
        {
            MainAppChapterEnds(new PowerReport.eplug.PowerReport());
        }

        [Fact]
        public void MainApp_EN50160Chapter_EndsOnAllData()
        {
            string text = MainAppChapterEnds(new EN50160Report.eplug.EN50160Report());
            Assert.Contains("EN 50160", text);
            // The summary's one column is headed by the range, not by a step back from its end (year 1).
            Assert.DoesNotContain("January 0001", text);
        }

        /// <summary>The main window as the program builds and sets it up (its Shown step), without showing it.</summary>
        static MainForm MainAppCreateMainForm()
        {
            var form = AppTests.CreateMainForm();
            AppTests.RunShown(form);
            return form;
        }

        static ToolStripMenuItem MainAppMenu(MainForm form, string caption)
        {
            return AppTests.AllControls(form).OfType<MenuStrip>().SelectMany(m => m.Items.OfType<ToolStripMenuItem>()).First(i => i.Text.Replace("&", "") == caption);
        }

        /// <summary>Opens a main-menu drop-down as a click does (its items are built then) and returns their captions without mnemonics.</summary>
        static List<string> MainAppOpen(ToolStripMenuItem menu)
        {
            menu.ShowDropDown();
            var shown = menu.DropDownItems.Cast<ToolStripItem>().Where(i => !(i is ToolStripSeparator)).Select(i => i.Text.Replace("&", "")).ToList();
            menu.HideDropDown();
            return shown;
        }

        [Fact]
        public void MainApp_ViewMenu_BuildsItsPanelItems()
        {
            WindowThread.Run(() =>
            {
                using (var form = MainAppCreateMainForm())
                {
                    var items = MainAppOpen(MainAppMenu(form, "View"));
                    Assert.Contains(Resources.GlobalTR.LogConsole, items);
                    Assert.Contains(Resources.GlobalTR.Comments, items);
                }
            });
        }

        [Fact]
        public void MainApp_ViewMenu_PanelClosedTwice_ItemsStayOnce()
        {
            WindowThread.Run(() =>
            {
                using (var form = MainAppCreateMainForm())
                {
                    var view = MainAppMenu(form, "View");
                    var before = MainAppOpen(view);
                    var panel = (DevExpress.XtraBars.Docking.DockPanel)typeof(MainForm).GetField("dockPanelLog4Net", Any).GetValue(form);
                    for (int i = 0; i < 2; i++) { panel.Show(); panel.Close(); }
                    Assert.Equal(before, MainAppOpen(view));
                }
            });
        }

        [Fact]
        public void MainApp_FileMenu_OpenedAgain_ShowsExitOnce()
        {
            WindowThread.Run(() =>
            {
                using (var form = MainAppCreateMainForm())
                {
                    var file = MainAppMenu(form, Resources.GlobalTR.File);
                    MainAppOpen(file);
                    var items = MainAppOpen(file);
                    Assert.Single(items, t => t == Resources.GlobalTR.Exit);
                }
            });
        }

        [Fact]
        public void MainApp_DeviceReadBackFromCea_NamedByItsType()
        {
            WindowThread.Run(() => MainAppWithFile((ds, rec) =>
            {
                // The object tree, dashboard and reports name the device by SmpIdentify.ToString; e_get prints the identification.
                Assert.StartsWith("SMPQ44", rec.identifyDB.ToString());
                Assert.StartsWith("SMPQ44", rec.identifyDB.Identifycation.ToString());
            }));
        }

        [Fact]
        public void MainApp_KeyStateUnderMono_NoKeyHeld()
        {
            // Checking a quantity in the values tree asks whether a digit key is held (user32 GetKeyState, which Mono lacks).
            Assert.False(QUADETOR.Types.Keyboard.IsKeyDown((int)Keys.D2));
        }

        [Fact]
        public void MainApp_ContextMenuWithDefaultColours_DrawsItsText()
        {
            using (var menu = new ContextMenuStrip())
            {
                menu.Items.Add("New graph");
                // The values tree's menu is coloured with colours nothing sets (empty: the defaults).
                QUADETOR.GUILib.GuiHelper.SetContextMenuColors(menu, System.Drawing.Color.Empty, System.Drawing.Color.Empty);
                Assert.NotEqual(0, menu.Items[0].ForeColor.A);
            }
        }

        /// <summary>
        /// The Data menu opened twice with a record selected in the tree: its Export Data submenu
        /// holds the record's items once, not a second copy of them.
        /// </summary>
        [Fact]
        public void MainApp_DataMenuOpenedTwice_ExportItemsOnce()
        {
            MainJobs.MainJobsTests.WithFileOpen((form, cea) =>
            {
                MainJobs.MainJobsTests.Tree(form, "InstrumentList").Selection.Set(MainJobs.MainJobsTests.RecordNode(form));
                var export = (DevExpress.XtraBars.BarSubItem)typeof(MainForm).GetField("bsiExportSelOld", Any).GetValue(form);
                MainJobs.MainJobsTests.Call(form, "bBData_Popup", null, EventArgs.Empty);
                int once = export.ItemLinks.Count;
                MainJobs.MainJobsTests.Call(form, "bBData_Popup", null, EventArgs.Empty);
                Assert.True(once > 2, once + " items");
                Assert.Equal(once, export.ItemLinks.Count);
            });
        }

        /// <summary>
        /// CSV import as its window opens a file: the automatic column setup skips a header with the
        /// harmonic marker but no number ("Uh,") and still sets the column after it (U2 in V).
        /// </summary>
        [Fact]
        public void MainApp_CsvImport_HarmonicHeaderWithoutNumber_NextColumnSet()
        {
            string csv = Path.Combine(Path.GetTempPath(), "envis_mainapp_" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(csv, "Export\r\nTime;Uh,;U2[V]\r\n02.01.2024 00:00:00;1;230\r\n");
            try
            {
                WindowThread.Run(() =>
                {
                    using (var panel = new ImportCsvPanel())
                    {
                        panel.Init(csv, null, null, null);
                        var editors = (ImportCsvPanel.Editor[])typeof(ImportCsvPanel).GetField("Editors", Any).GetValue(panel);
                        Assert.Equal("U2", editors[2].Name);
                        Assert.Equal("V", editors[2].Unit);
                    }
                });
            }
            finally { File.Delete(csv); }
        }

        /// <summary>A worker panel's closeDockingVisualizers hides the dock manager's two dock-zone hints.</summary>
        [Fact]
        public void MainApp_WorkerPanelClosesDockingVisualizers()
        {
            using (var dm = new DevExpress.XtraBars.Docking.DockManager())
            {
                var hints = new[] { "PanelDockZoneVisualizer", "GlobalDockZoneVisualizer" }
                    .Select(n => (DevExpress.XtraBars.Docking.VS2005StyleDockingVisualizer)typeof(DevExpress.XtraBars.Docking.DockManager).GetProperty(n, Any).GetValue(dm)).ToArray();
                foreach (var h in hints)
                    h.Show();
                typeof(ENVIS.App.UI_panels.MyWorkerPanel).GetMethod("closeDockingVisualizers").Invoke(null, new object[] { dm });
                Assert.All(hints, h => Assert.False(h.Visible));
            }
        }

        [Fact]
        public void MainApp_MessageBoxLongText_ShowsAllItsLines()
        {
            WindowThread.Run(() =>
            {
                string text = string.Format(Resources.GlobalTR.FileExtensionsCeaAndFrmAreNotAssociatedWithThis0ApplicationAssociate, "ENVIS");
                using (var box = new QUADETOR.GUILib.AdvancedMessageBox(Resources.GlobalTR.AssociateFile, text, MessageBoxIcon.Question, true, MessageBoxButtons.OKCancel))
                {
                    var label = (Label)typeof(QUADETOR.GUILib.AdvancedMessageBox).GetField("lblText", Any).GetValue(box);
                    int needed = TextRenderer.MeasureText(text, label.Font, new System.Drawing.Size(label.Width, int.MaxValue), TextFormatFlags.WordBreak).Height;
                    Assert.True(label.Height >= needed, "label " + label.Height + " px, text " + needed + " px");
                }
            });
        }
    }
}
