using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Lib;
using Xunit;

namespace ENVIS.Tests.Plugins
{
    /// <summary>
    /// The PQ Trend &amp; Oscillogram report plug-in (PQTrendOscilogramReport.eplug, a beta plug-in) in the main program: switched
    /// on in Setup ▸ Application setup ▸ Beta, and its chapter in a report exported to PDF, on the
    /// stand-in's file.
    /// </summary>
    public class PqTrendPdfTests : IClassFixture<PluginsStandInFile>
    {
        readonly PluginsStandInFile file;
        public PqTrendPdfTests(PluginsStandInFile file) { this.file = file; }

        static readonly BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        const string PqTrend = "PQTrendOscilogramReport.PQTrendOscilogramReport";

        static T Field<T>(object target, string name) where T : class
        {
            return target.GetType().GetField(name, Any).GetValue(target) as T;
        }

        static void Pump(int ms)
        {
            var until = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < until) Application.DoEvents();
        }

        /// <summary>
        /// Application setup opened on its first page, the Beta tab chosen: the beta plug-in is listed
        /// (the Plugins tab never opened); "Enabled" typed into its Use cell and Return commit it, and
        /// OK stores it, so the report plug-in is on.
        /// </summary>
        [Fact]
        public void PqTrend_SetupBeta_EnabledTypedAndOkSwitchesThePlugInOn() { WindowThread.Run(SetupBeta_); }

        void SetupBeta_()
        {
            PluginsHost.Load();
            var plugin = PluginCollection.GetAllPlugins().First(p => p.Plugin.FullName == PqTrend);
            // OK stores every beta plug-in's row: the (shared) registry gets back what it held.
            var stored = PluginCollection.GetAllPlugins().Where(p => p.IsBeta).Select(p => p.Plugin.FullName).Distinct().ToDictionary(n => n, n => RegENVIS.Read("Plugins", n, 0));
            // As a user's program starts: the beta plug-in off.
            plugin.Enabled = false;
            plugin.CurrentRun = false;
            try
            {
                using (var setup = new QUADETOR.GUILib.SetupForm(new QUADETOR.GUILib.ENVISSetup(), null, null, null, 0, false))
                {
                    setup.Show();
                    Field<DevExpress.XtraTab.XtraTabControl>(setup, "xtraTabControl1").SelectedTabPage = Field<DevExpress.XtraTab.XtraTabPage>(setup, "pgBeta");
                    Pump(300);
                    var grid = Field<DevExpress.XtraGrid.GridControl>(setup, "gcBeta").InnerGrid;
                    var row = grid.Rows.Cast<DataGridViewRow>().Single(r => (r.DataBoundItem as BetaRow)?.Name == plugin.Name);
                    grid.CurrentCell = row.Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == "Use");
                    Assert.True(grid.BeginEdit(true));
                    grid.EditingControl.Text = BetaRow.State.Enabled.ToString();
                    grid.NotifyCurrentCellDirty(true);
                    Assert.True(grid.EndEdit());
                    Field<DevExpress.XtraEditors.SimpleButton>(setup, "bOK").PerformClick();
                }
                Assert.Equal(1, RegENVIS.Read("Plugins", PqTrend, 0));
                Assert.Contains(plugin, PluginCollection.GetPlugins<IReportPlugin>());
            }
            finally
            {
                foreach (var kv in stored) RegENVIS.writeInt("Plugins", kv.Key, kv.Value);
                plugin.Enabled = true;
                plugin.CurrentRun = true;
            }
        }

        /// <summary>
        /// A report of the title page and the PQ trend &amp; oscillogram chapter (ENVIS.Facade MainReport as e_report
        /// runs it), exported to PDF: the chapter follows the title page, its heading stands first, and its pages
        /// draw its charts, the Trend charts among them.
        /// </summary>
        [Fact]
        public void PqTrend_ReportToPdf_ChapterAfterTheTitleWithItsCharts() { WindowThread.Run(ReportToPdf_); }

        void ReportToPdf_()
        {
            PluginsHost.Load();
            var ds = file.Open(out SmpMeasNameDB rec, out QUADETOR.Types.DateRange range);
            string pdf = System.IO.Path.Combine(file.Dir, Guid.NewGuid().ToString("N") + ".pdf");
            try
            {
                var report = new MainReport(new List<SmpMeasNameDB> { rec }, ds, null, null);
                report.Init();
                var setup = report.SettingForm;
                foreach (var page in new[] { setup.xtraTabStatAnalysis, setup.xtraTabEnergy, setup.xtraTabPQSet, setup.xtraTabArchiveOverview })
                    setup.CheckPage(page, false);
                setup.CheckPage(setup.xtraTabHeader, true);
                foreach (var plugin in (List<IReportPlugin>)typeof(MainReport).GetField("plugins", Any).GetValue(report))
                {
                    var setting = plugin.SettingPanel.setting;
                    setting.Enabled = plugin.GetType().FullName == PqTrend;
                    // Oscillograms and trends as charts, whatever a user stored.
                    if (setting.Enabled) { setting.GetType().GetField("Show").SetValue(setting, 0); plugin.SettingPanel.setting = setting; }
                }
                report.ReadAndSetRange(null);
                report.Init2();
                report.CreateReport();
                Assert.True(report.ExportToPDF(pdf, new DevExpress.XtraPrinting.PdfExportOptions()));

                // The pages' content streams in page order (the writer puts them in that order).
                string text = System.Text.Encoding.GetEncoding(1252).GetString(System.IO.File.ReadAllBytes(pdf));
                var pages = System.Text.RegularExpressions.Regex.Matches(text, "\nstream\n(.*?)\nendstream", System.Text.RegularExpressions.RegexOptions.Singleline).Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).Where(x => x.Contains(" Tj ") || x.Contains(" Do ")).ToList();
                int title = pages.FindIndex(x => x.Contains("(" + Resources.GlobalTR.MeasurementEvaluationReport + ")"));
                int chapter = pages.FindIndex(x => x.Contains("(" + Resources.GlobalTR.PQTrendsOscillograms + ")"));
                Assert.Equal(0, title);
                Assert.True(chapter > title, "chapter on page " + chapter);
                Assert.Contains(pages.Skip(chapter), x => x.Contains(" Do "));
                // The heading stands before the first chart, and the events' Trend charts come from the file's trend archive.
                Assert.DoesNotContain(" Do ", pages[chapter].Substring(0, pages[chapter].IndexOf("(" + Resources.GlobalTR.PQTrendsOscillograms + ")")));
                Assert.Contains(pages.Skip(chapter), x => x.Contains(", " + Resources.GlobalTR.Trend + ") Tj"));
            }
            finally { ds.Close(); System.IO.File.Delete(pdf); }
        }
    }
}
