using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ENVIS.App;
using ENVIS.App.UI_panels;
using ENVIS.Facade;
using ENVIS.Model;
using Xunit;
using static ENVIS.Tests.MainJobs.MainJobsTests;

namespace ENVIS.Tests.MainDataJobs
{
    /// <summary>
    /// The main program's jobs on the data of a .cea that e_get downloaded from the device stand-in
    /// (every archive kind): Delete By Time, the demand report chapter and Calculate energy.
    /// </summary>
    public class MainDataJobsTests
    {
        static readonly BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>Rows of each archive of the record that holds any.</summary>
        static Dictionary<byte, int> RowsByArchive(SmpMeasNameDB rec)
        {
            return ArchDescriptionDB.GetArchiveList(rec.identifyDB).Where(a => a != null)
                .ToDictionary(a => a.ArchNum, a => MainForm.dataSource.GetRowsCount(rec, a)).Where(p => p.Value > 0).ToDictionary(p => p.Key, p => p.Value);
        }

        /// <summary>
        /// Delete By Time "in interval" over 20 minutes inside the record's data, File > Save, Close
        /// and the file reopened: the main archive lost the rows of the range, every other archive
        /// is still there (the hourly ones, with no row in the range, whole); Delete Selected Items
        /// then removes the record, and after Save and Save As the file and its copy open without it.
        /// </summary>
        [Fact]
        public void MainDataJobs_DeleteByTimeInInterval_SaveReopen_OtherArchivesKept_ThenDeleteSelected()
        {
            WithFileOpen((form, cea) =>
            {
                var tree = Tree(form, "InstrumentList");
                var rec = (SmpMeasNameDB)RecordNode(form).GetValue("Objekt");
                var before = RowsByArchive(rec);
                tree.Selection.Set(RecordNode(form));
                WithDialogs(f =>
                {
                    var pickers = f.Controls.OfType<DateTimePicker>().ToList();
                    if (pickers.Count == 0) return Accept(f);
                    pickers[0].Value = pickers[0].Value.AddMinutes(10);
                    pickers[1].Value = pickers[0].Value.AddMinutes(20);
                    f.Controls.OfType<DevExpress.XtraEditors.SimpleButton>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
                    return null;
                }, () => Call(form.panelTree, "deleteByTimeToolStripMenuItem_Click", null, EventArgs.Empty));
                var remover = (BackgroundWorker)typeof(MainForm).GetField("bwRemove", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                WaitUntil(() => RowsByArchive(rec)[0] < before[0] && !remover.IsBusy, "rows not deleted by time");

                Call(form, "bBSave_ItemClick", null, null);
                Call(form, "bBClose_ItemClick", null, null);
                Call(form, "OpenRecent", form.RecentFiles.GetRecentFiles().First());
                var after = RowsByArchive((SmpMeasNameDB)RecordNode(form).GetValue("Objekt"));
                Assert.InRange(before[0] - after[0], 19, 21);
                Assert.Equal(before.Keys, after.Keys);
                Assert.Equal(before[3], after[3]);

                tree.Selection.Set(RecordNode(form));
                WithDialogs(Accept, () => Call(form.panelTree, "deleteObjectToolStripMenuItem_Click", null, EventArgs.Empty));
                WaitUntil(() => !remover.IsBusy && MainForm.dataSource.GetRecords((SmpObjectDB)null).Length == 0, "record not deleted");

                string copy = Path.Combine(Path.GetDirectoryName(cea), "copy.cea");
                Call(form, "bBSave_ItemClick", null, null);
                Assert.True((bool)Call(form, "SaveToFile", copy), "Save As");
                foreach (string file in new[] { cea, copy })
                {
                    Call(form, "bBClose_ItemClick", null, null);
                    Call(form, "OpenFile", file);
                    Assert.Empty(MainForm.dataSource.GetRecords((SmpObjectDB)null));
                }
            });
        }

        /// <summary>
        /// The demand chapter as the report window runs it: quantity 3P in kW typed into the Demand
        /// page's grid, OK (the page's settings taken, the window disposed), then the chapter over
        /// the file shows the maximum demand of archive 14.
        /// </summary>
        [Fact]
        public void MainDataJobs_DemandChapter_TypedQuantity_ShowsMaximumDemand()
        {
            WithFileOpen((form, cea) =>
            {
                var ds = MainForm.dataSource;
                var rec = (SmpMeasNameDB)RecordNode(form).GetValue("Objekt");
                IReportPlugin plug = new DemandReport.eplug.DemandReport();
                var page = plug.SettingPanel;
                page.LoadSetting();
                var window = new QUADETOR.GUILib.TT.Reports.MainInputForm(new List<QUADETOR.GUILib.TT.Reports.ReportPage> { page }, new List<SmpMeasNameDB> { rec }, new List<PluginInfo>());
                var grid = AllControls(page).OfType<DataGridView>().Single();
                grid.Rows.Clear();
                grid.Rows.Add("3P", "kW", 0f, 0f);
                page.Save(false);
                window.Dispose();

                var range = ds.GetDateRange(rec, ArchDescriptionDB.GetArchiveList(rec.identifyDB).First(a => a.ArchNum == 14), ds.DefaultSession);
                var chapter = plug.CreateReport(new List<SmpMeasNameDB> { rec }, range, ds, ds.DefaultSession as IDisposable, QUADETOR.Structures.ReportInterval.AllData, null);
                Assert.NotNull(chapter);
                using (var ms = new MemoryStream())
                {
                    ((DevExpress.XtraReports.UI.XtraReport)chapter.ReportSource).ExportToText(ms);
                    string text = System.Text.Encoding.UTF8.GetString(ms.ToArray());
                    Assert.Contains("3MD [kW]", text);
                    Assert.DoesNotContain(Resources.GlobalTR.ThereIsNoRequiredDataToCreateReport, text);
                }
            });
        }

        /// <summary>
        /// Values tree > Calculate energy on a quantity of the main archive of the selected record,
        /// Calculate: the window lists the energy of the range (three-phase import above zero) under
        /// headers with the unit's prefix.
        /// </summary>
        [Fact]
        public void MainDataJobs_CalculateEnergy_ListsTheEnergyOfTheRange()
        {
            WithFileOpen((form, cea) =>
            {
                typeof(PanelTree).GetMethod("SelectMeasure", Any, null, new[] { typeof(DevExpress.XtraTreeList.Nodes.TreeListNode) }, null).Invoke(form.panelTree, new object[] { RecordNode(form) });
                var values = Tree(form, "ValuesList");
                var main = AllNodes(values.Nodes).First(n => (n.Tag as ArchDescriptionDB)?.ArchNum == 0);
                values.FocusedNode = main.Nodes[0];
                Call(form.panelTree, "calculateEnergyToolStripMenuItem_Click", null, EventArgs.Empty);
                var energy = Application.OpenForms.OfType<EnergyForm>().Single();
                try
                {
                    Field<DevExpress.XtraEditors.SimpleButton>(energy, "btnCalculate").PerformClick();
                    var bw = Field<BackgroundWorker>(energy, "BW");
                    var grid = Field<DevExpress.XtraGrid.GridControl>(energy, "gridJaltaroTotal");
                    WaitUntil(() => !bw.IsBusy && grid.DataSource != null, "energy not calculated");
                    var rows = (System.Collections.IList)grid.DataSource;
                    Assert.NotEmpty(rows);
                    Assert.True((double)rows[0].GetType().GetProperty("I").GetValue(rows[0]) > 0);
                    string import = Resources.GlobalTR.Import + " [" + Field<string>(energy, "Epref") + "Wh]";
                    WaitUntil(() => grid.InnerGrid.Columns.Cast<DataGridViewColumn>().Any(c => c.HeaderText == import), "header not " + import);
                }
                finally { energy.Close(); }
            });
        }
    }
}
