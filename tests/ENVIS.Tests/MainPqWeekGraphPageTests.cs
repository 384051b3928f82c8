using System;
using System.IO;
using System.Linq;
using DevExpress.Xpo;
using ENVIS.Business;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using Xunit;

namespace ENVIS.Tests.MainPqWeekGraphPage
{
    /// <summary>
    /// The weekly EN 50160 / EN 61000-2-4 voltage evaluation (ENVIS.Business PqWeek) that the EN50160Report.eplug and EMC_LFReport.eplug
    /// reports print, the dashboard's oscillogram graph range and the Input/Output setting page.
    /// </summary>
    public class MainPqWeekGraphPageTests
    {
        static readonly DateTime T0 = new DateTime(2024, 1, 2, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>A .cea holding one SMQ analyser (universal archive archId) with rows of the given float quantities, stepMs apart from T0, each quantity at value; written through the model's own store.</summary>
        static string MainPqWeekGraphPageMakeCea(byte archId, uint stepMs, int rows, float value, params UniPropDesc[] props)
        {
            string cea = Path.Combine(Path.GetTempPath(), "envis_pqweekgraph_" + Guid.NewGuid().ToString("N") + ".cea");
            DataLayerHelper.DefaultSessionInit();
            Session s = Session.DefaultSession;
            var rec = new SmpMeasNameDB("Plant/Feeder 1", new SmpIdentify { DeviceNo = 666, Identifycation = CIdentification.SMQ, SoftwareModules = 128 }, s);
            var store = new UniDataStoreFile(cea);
            rec = store.SaveRecord(rec);
            var utd = new UniTypeDescription();
            utd.Props.AddRange(props);
            var uad = store.SaveArchiveDef(new UniArchiveDefinition(utd, s));
            var ua = new UniAppender(rec, uad, archId, stepMs, store, s);
            for (int i = 0; i < rows; i++)
            {
                var ba = new ByteArray(8 + 4 * props.Length);
                ba.append_DateTime_BE(T0.AddMilliseconds(i * stepMs));
                foreach (var p in props)
                    ba.append_float(value);
                Assert.True(ua.AddRow(ba, out _));
            }
            Assert.True(ua.Finish(true));
            store.Finish();
            return cea;
        }

        /// <summary>
        /// Rows of a universal archive read back from a .cea (as the reports read them), evaluated with
        /// the EN 50160 default bands (85..110 % and 90..110 % of 230 V): phase voltages of 240 V are
        /// inside both bands in every row (100 %).
        /// </summary>
        [Fact]
        public void MainPqWeekGraphPage_PqWeek_VoltagesInsideBands_CountInEveryRow()
        {
            string cea = MainPqWeekGraphPageMakeCea(0, 600000, 6, 240f, Enumerable.Range(1, 3).Select(p => new UniPropDesc(typeof(float), "U" + p, "V", "U", "avg")).ToArray());
            try
            {
                var ds = new FileDataSource(cea);
                Assert.True(ds.Init(null), ds.ErrorMsg);
                try
                {
                    SmpMeasNameDB r = ds.GetRecords((SmpObjectDB)null).Single();
                    var setting = new SmpPqSettings();
                    setting.SetDefaultValues();
                    var range = new QUADETOR.Types.DateRange(T0, T0.AddMinutes(60));
                    PqStatistics stats;
                    using (RowCollection rows = ds.GetRows(r, new ArchDescriptionDB(0, r.identifyDB), range, ds.DefaultSession, 0, false, false, true))
                        stats = PqWeek.PqWeekCalculateStatistics(rows, ENVIS.Model.ReportInterval.AllData, setting, null, null);

                    TWeekStatus week = stats.WeekStatus.Single(w => w.PocetMereni > 0);
                    Assert.Equal(6, week.PocetMereni);
                    Assert.Equal(new float[] { 100, 100, 100 }, week.U_vzdy);
                    Assert.Equal(new float[] { 100, 100, 100 }, week.U_vetsinou);
                }
                finally { ds.Close(); }
            }
            finally { File.Delete(cea); }
        }

        /// <summary>
        /// The dashboard's Oscillograms group is captioned with the right end of its graph's scroll
        /// range (PanelDashboard.SetOscillogram): after Set on a record with oscillogram rows that end
        /// is the latest row's time, not 0 (30 December 1899).
        /// </summary>
        [Fact]
        public void MainPqWeekGraphPage_OscillogramGraph_ScrollsToLatestRow() { WindowThread.Run(MainPqWeekGraphPage_OscillogramGraph_ScrollsToLatestRow_); }

        void MainPqWeekGraphPage_OscillogramGraph_ScrollsToLatestRow_()
        {
            string cea = MainPqWeekGraphPageMakeCea((byte)SmpArchiveTypes.RawData, 60000, 3, 1f, new UniPropDesc(typeof(float), "S1", "V", "Wave"));
            try
            {
                var ds = new FileDataSource(cea);
                Assert.True(ds.Init(null), ds.ErrorMsg);
                var old = ENVIS.App.MainForm.dataSource;
                ENVIS.App.MainForm.dataSource = ds;
                try
                {
                    using (var panel = new ENVIS.App.UI_panels.PanelGOUni())
                    {
                        Assert.True(panel.Set(ds.GetRecords((SmpObjectDB)null).Single(), null));
                        Assert.Equal(T0.AddMinutes(2).ToOADate(), panel.graf.ScrollMaxX, 6);
                    }
                }
                finally { ENVIS.App.MainForm.dataSource = old; ds.Close(); }
            }
            finally { File.Delete(cea); }
        }

        /// <summary>
        /// The universal configuration's Input/Output page (SettingFormUNI's "InputOutput" panel) builds
        /// its item editor (C_IO_Item), whose designer code loads its pictures from the form's resources.
        /// </summary>
        [Fact]
        public void MainPqWeekGraphPage_InputOutputSettingPage_LoadsItsResources()
        {
            WindowThread.Run(() =>
            {
                using (var page = new QUADETOR.GUILib.C_UNI_IO())
                    Assert.NotEmpty(page.Controls);
            });
        }
    }
}
