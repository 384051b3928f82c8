/*
 * Tests the facade's data-file paths on .cea files built in code. MakeCea writes one record with a
 * one-property universal archive through UniDataStoreFile and UniAppender. Each test then opens
 * that file through FileDataSource, reads rows, exports, reports or computes energy, and deletes
 * the file in finally. FileDataSource.Init must return true before GetRecords or GetRows is used.
 * Most facts run their body through WindowThread.Run. The SIMON test drives a private calculator
 * method over in-memory rows, and the remove test reuses DeviceDownloadTests.WithEGetFile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DevExpress.Xpo;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Xunit;
using ReportInterval = QUADETOR.Structures.ReportInterval;

namespace ENVIS.Tests
{
    /// <summary>
    /// The facade's data-file paths on a .cea made through the code: one record with a
    /// universal archive of three voltage rows.
    /// </summary>
    public class FacadeTests
    {
        /// <summary>
        /// Every row time is T0 plus a whole number of seconds. The read-back comparison and the
        /// energy ranges (T0 − 1 h to T0 + 5 h) depend on this fixed UTC instant.
        /// </summary>
        static readonly DateTime T0 = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Each value has a fraction of .5, .25 or .75, so it is exact as a float. The equality
        /// checks after reading back and after doubling can therefore compare exactly.
        /// </summary>
        static readonly float[] Values = { 230.5f, 231.25f, 229.75f };

        /// <summary>Writes the test file: record "Plant/Feeder 1", archive 0 with U1 rows one second apart.</summary>
        static string MakeCea()
        {
            // One averaged U1 property in volts, three rows one second apart. Tests read it back
            // through reflection as the generated property U_avg_U1_C.
            return MakeCea(0, new UniPropDesc(typeof(float), "U1", "V", "U", "avg"), Values, 1);
        }

        /// <summary>Record "Plant/Feeder 1" with archive arch holding one float property, one row per value, stepSec apart.</summary>
        static string MakeCea(byte arch, UniPropDesc prop, float[] values, int stepSec)
        {
            // The default row offsets are evenly spaced: three values with stepSec 1 give seconds
            // 0, 1 and 2.
            return MakeCea(arch, prop, values, stepSec, Enumerable.Range(0, values.Length).Select(i => i * stepSec).ToArray());
        }

        /// <summary>As above, the rows at the given seconds after T0.</summary>
        static string MakeCea(byte arch, UniPropDesc prop, float[] values, int stepSec, int[] secs)
        {
            // The GUID makes the temp name unique per call, so tests never share a file. Every
            // caller deletes it in its finally block.
            string cea = Path.Combine(Path.GetTempPath(), "envis_facade_" + Guid.NewGuid().ToString("N") + ".cea");
            // The default session must exist before the record and archive definition are built on
            // it.
            DataLayerHelper.DefaultSessionInit();
            Session s = Session.DefaultSession;
            var rec = new SmpMeasNameDB("Plant/Feeder 1", new SmpIdentify { DeviceNo = 1, Identifycation = CIdentification.SMQ, SoftwareModules = 1 << 7 }, s); // bit 7: universal archives
            var store = new UniDataStoreFile(cea);
            // The record returned by the store, not the one passed in, is handed to the appender
            // below.
            rec = store.SaveRecord(rec);
            var utd = new UniTypeDescription();
            utd.Props.Add(prop);
            var uad = store.SaveArchiveDef(new UniArchiveDefinition(utd, s));
            // The archive period is given in milliseconds, so stepSec 3600 becomes 3 600 000.
            var ua = new UniAppender(rec, uad, arch, (uint)stepSec * 1000, store, s);
            for (int i = 0; i < values.Length; i++)
            {
                // Each row is a big-endian timestamp followed by the float, in the order of the
                // definition's single property.
                var ba = new ByteArray(12);
                ba.append_DateTime_BE(T0.AddSeconds(secs[i]));
                ba.append_float(values[i]);
                // Every row must be accepted; the out value is discarded.
                Assert.True(ua.AddRow(ba, out _));
            }
            // The appender is finished before the store, so its rows are written before the file
            // is closed.
            Assert.True(ua.Finish(true));
            store.Finish();
            return cea;
        }

        [Fact]
        public void FileDataSource_OpensCea_GetRowsReturnsStoredRows() { WindowThread.Run(FileDataSource_OpensCea_GetRowsReturnsStoredRows_); }

        void FileDataSource_OpensCea_GetRowsReturnsStoredRows_()
        {
            string cea = MakeCea();
            try
            {
                var ds = new FileDataSource(cea);
                Assert.True(ds.Init((BackgroundWorker)null));
                SmpMeasNameDB rec = ds.GetRecords((SmpObjectDB)null).Single();
                // The record was saved as "Plant/Feeder 1", and measName yields the part after the
                // slash.
                Assert.Equal("Feeder 1", rec.measName);
                // The archive description for number 0 selects the universal archive MakeCea
                // wrote. Disposing rows releases the reader.
                using (var rows = ds.GetRows(rec, new ArchDescriptionDB(0, rec.identifyDB), null, ds.DefaultSession, 0, false))
                {
                    var read = rows.Cast<UniArchiveBase>()
                        .Select(r => (r.Time, (float)r.GetType().GetProperty("U_avg_U1_C").GetValue(r))).ToList();
                    // Pairs are compared in order, for example the second row must be (T0 + 1 s,
                    // 231.25).
                    Assert.Equal(Values.Select((v, i) => (T0.AddSeconds(i), v)), read);
                }
            }
            finally
            {
                File.Delete(cea);
            }
        }

        /// <summary>
        /// The export's ratio correction (Export.FixRatio) scales each stored field in V by the
        /// new/old ratio through the multiplier it builds for the field: 230.5 V × 2 = 461 V.
        /// </summary>
        [Fact]
        public void Export_RatioMultiplier_ScalesAStoredVoltage() { WindowThread.Run(Export_RatioMultiplier_ScalesAStoredVoltage_); }

        void Export_RatioMultiplier_ScalesAStoredVoltage_()
        {
            string cea = MakeCea();
            try
            {
                var ds = new FileDataSource(cea);
                Assert.True(ds.Init((BackgroundWorker)null));
                SmpMeasNameDB rec = ds.GetRecords((SmpObjectDB)null).Single();
                using (var rows = ds.GetRows(rec, new ArchDescriptionDB(0, rec.identifyDB), null, ds.DefaultSession, 0, false))
                {
                    var row = rows.Cast<UniArchiveBase>().First();
                    // Only fields whose unit is V get a multiplier, here the factor 2.
                    foreach (var f in PropertyDescEx.GetFields(row.GetType(), false).Where(f => f.atribProp.unit == "V"))
                        FieldAcces.GetFieldMulDelegate(f, 2)(row);
                    // 230.5 × 2 = 461, exact in float.
                    Assert.Equal(461f, (float)row.GetType().GetProperty("U_avg_U1_C").GetValue(row));
                }
            }
            finally
            {
                File.Delete(cea);
            }
        }

        [Fact]
        public void Export_ToCsv_WritesStoredValues() { WindowThread.Run(Export_ToCsv_WritesStoredValues_); }

        void Export_ToCsv_WritesStoredValues_()
        {
            string cea = MakeCea();
            string csv = Path.ChangeExtension(cea, ".csv");
            try
            {
                var ds = new FileDataSource(cea);
                Assert.True(ds.Init((BackgroundWorker)null));
                SmpMeasNameDB rec = ds.GetRecords((SmpObjectDB)null).Single();
                // Exports archive type 0 of the single record, overwriting any file at that path.
                Export.ExportArch(csv, EFileType.CSV, new ExportConfig(), new[] { (SmpArchiveTypes)0 }, null, null,
                    new[] { rec }, null, ds, new BackgroundWorker { WorkerReportsProgress = true }, EFileOperation.Overwrite);
                string text = File.ReadAllText(csv);
                foreach (float v in Values)
                    Assert.Contains(v.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.')[0], text);
                // Exactly three lines carry one of those numbers: one line per stored row, and no
                // header line matching them.
                Assert.Equal(Values.Length, text.Split('\n').Count(l => l.Contains("229") || l.Contains("230") || l.Contains("231")));
            }
            finally
            {
                File.Delete(cea);
                File.Delete(csv);
            }
        }

        [Fact]
        public void Export_ToCsv_WithTheMainProgramsSettings_FormatsNumbersAndNaN() { WindowThread.Run(Export_ToCsv_WithTheMainProgramsSettings_FormatsNumbersAndNaN_); }

        void Export_ToCsv_WithTheMainProgramsSettings_FormatsNumbersAndNaN_()
        {
            // One ordinary value and one NaN, to check both number formatting and the NaN text.
            string cea = MakeCea(0, new UniPropDesc(typeof(float), "U1", "V", "U", "avg"), new[] { 0.02f, float.NaN }, 1);
            string csv = Path.ChangeExtension(cea, ".csv");
            try
            {
                var ds = new FileDataSource(cea);
                Assert.True(ds.Init((BackgroundWorker)null));
                SmpMeasNameDB rec = ds.GetRecords((SmpObjectDB)null).Single();
                // The main program's settings (MainForm.setup) as it starts: the registry's export settings, default number format 0.00 (cs-CZ) and NaN "- -".
                Export.ExportArch(csv, EFileType.CSV, new QUADETOR.GUILib.ENVISSetup().exportConfig, new[] { (SmpArchiveTypes)0 }, null, null,
                    new[] { rec }, null, ds, new BackgroundWorker { WorkerReportsProgress = true }, EFileOperation.Overwrite);
                string[] lines = File.ReadAllLines(csv);
                // With the cs-CZ format 0.00, 0.02 is written as "0,02" after a semicolon. The
                // data rows are expected to be the file's last two lines, in stored order.
                Assert.EndsWith(";0,02", lines[lines.Length - 2]);
                // A NaN row is written as the configured text "- -".
                Assert.EndsWith(";- -", lines[lines.Length - 1]);
            }
            finally
            {
                File.Delete(cea);
                File.Delete(csv);
            }
        }

        [Fact]
        public void MainReport_Overview_TextHoldsDeviceAndValue() { WindowThread.Run(MainReport_Overview_TextHoldsDeviceAndValue_); }

        void MainReport_Overview_TextHoldsDeviceAndValue_()
        {
            string cea = MakeCea();
            string txt = Path.ChangeExtension(cea, ".txt");
            try
            {
                var ds = new FileDataSource(cea);
                Assert.True(ds.Init((BackgroundWorker)null));
                // The order e_report (ENVIS.Report) runs a report in: plug-ins, init, range, second init, build.
                PluginCollection.LoadPlugins(typeof(IValueListFunction), typeof(IReportPlugin));
                var report = new MainReport(new List<SmpMeasNameDB>(ds.GetRecords((SmpObjectDB)null)), ds, null, null);
                report.Init();
                report.ReadAndSetRange(null);
                report.Init2();
                report.CreateReport();
                // The built master report is exported as plain text for the string checks below.
                report.MasterReport.ExportToText(txt);
                string text = File.ReadAllText(txt);
                Assert.Contains("Feeder 1", text);
                // "230" matches the stored 230.5, and also the mean of the three values: 691.5 / 3
                // = 230.5.
                Assert.Contains("230", text);
            }
            finally
            {
                File.Delete(cea);
                File.Delete(txt);
            }
        }

        [Fact]
        public void MoneyEnergyCalc_SumsCounterOverInterval_AcrossRestart() { WindowThread.Run(MoneyEnergyCalc_SumsCounterOverInterval_AcrossRestart_); }

        void MoneyEnergyCalc_SumsCounterOverInterval_AcrossRestart_()
        {
            // Hourly readings of the +A counter; the drop to 5 is a counter restart:
            // (150 - 100) + (30 - 5) = 75.
            string cea = MakeCea(6, new UniPropDesc(typeof(float), "3EP+", "Wh", null), new[] { 100f, 150f, 5f, 30f }, 3600);
            try
            {
                var ds = new FileDataSource(cea);
                Assert.True(ds.Init((BackgroundWorker)null));
                var recs = new List<SmpMeasNameDB>(ds.GetRecords((SmpObjectDB)null));
                var quant = new QuantSetting { Name = "3EP+", Enabled = true, Energy = true };
                // The range starts an hour before the first reading and ends two hours after the
                // last. The day interval is split into hourly items.
                JaltaroResults res = MoneyEnergyCalc.Calc(recs, new DateRange(T0.AddHours(-1), T0.AddHours(5)), ds, ds.DefaultSession,
                    ReportInterval.Day, ReportInterval.Hour, new[] { quant }, new BWOperationManager(new BackgroundWorker()));
                Assert.NotNull(res);
                DValue total = res.Total.Data.Single(v => v.Desc.Quantity.Name == "3EP+");
                // Compared to six decimal places.
                Assert.Equal(75.0, total.Value, 6);
            }
            finally
            {
                File.Delete(cea);
            }
        }

        [Fact]
        public void MoneyEnergyCalc_HourlyItemMissing_AddsDifferenceRow() { WindowThread.Run(MoneyEnergyCalc_HourlyItemMissing_AddsDifferenceRow_); }

        void MoneyEnergyCalc_HourlyItemMissing_AddsDifferenceRow_()
        {
            // Hourly readings of the +A counter with the one at 2 h missing: the gap is marked
            // by a difference row.
            string cea = MakeCea(6, new UniPropDesc(typeof(float), "3EP+", "Wh", null), new[] { 100f, 150f, 250f, 300f }, 3600, new[] { 0, 3600, 3 * 3600, 4 * 3600 });
            try
            {
                var ds = new FileDataSource(cea);
                Assert.True(ds.Init((BackgroundWorker)null));
                var recs = new List<SmpMeasNameDB>(ds.GetRecords((SmpObjectDB)null));
                var quant = new QuantSetting { Name = "3EP+", Enabled = true, Energy = true };
                JaltaroResults res = MoneyEnergyCalc.Calc(recs, new DateRange(T0.AddHours(-1), T0.AddHours(5)), ds, ds.DefaultSession,
                    ReportInterval.Day, ReportInterval.Hour, new[] { quant }, new BWOperationManager(new BackgroundWorker()));
                Assert.NotNull(res);
                // At least one result row must carry the Rozdilovy flag for the gap.
                Assert.Contains(res.Values, r => r.Rozdilovy);
            }
            finally
            {
                File.Delete(cea);
            }
        }

        /// <summary>Rows given as a list.</summary>
        class ListRows : RowCollection
        {
            readonly List<QuadetorStructure> rows;
            public ListRows(params QuadetorStructure[] r) { rows = r.ToList(); }
            /// <summary>
            /// Rows are enumerated in list order, declared ascending.
            /// </summary>
            public override bool Descending => false;
            public override int Count => rows.Count;
            public override IEnumerator<QuadetorStructure> GetEnumerator() => rows.GetEnumerator();
        }

        /// <summary>
        /// SIMON main rows whose configuration goes from one to two active feeders at the same
        /// record period: the second feeder's set is read once it is active.
        /// </summary>
        [Fact]
        public void JaltaroCalculator_FeederCountChange_SamePeriod_ReadsNewFeeder()
        {
            DataLayerHelper.DefaultSessionInit();
            Session s = Session.DefaultSession;
            // Both rows share RecInterval 60 and carry two sets; only the active feeder count
            // differs.
            SIMONArchiveMainDB Row(ushort feeders) => new SIMONArchiveMainDB(s)
            {
                conf = new SmpConfigsDB(s) { arcConfig = new SmpArcConfigDB(s) { NumberOfActiveFeeders = feeders, RecInterval = 60 } },
                set = new[] { new SIMONSetDB(s), new SIMONSetDB(s) }
            };
            var calc = new JaltaroCalculator();
            // CalculateSimonPQ is non-public, so it is called through reflection with the two rows
            // in order and null for its other arguments.
            typeof(JaltaroCalculator).GetMethod("CalculateSimonPQ", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(calc, new object[] { new ListRows(Row(1), Row(2)), null, null });
            // After the second row turns on the second feeder, both of the first two SetsExist
            // flags are true.
            Assert.Equal(new[] { true, true }, calc.SetsExist.Take(2));
        }

        /// <summary>Keeps what the remove job reports when it finishes.</summary>
        class RemoveDone : IAsyncTaskFinishedCallback
        {
            /// <summary>
            /// Set when the job calls BeginInvoke, so the test can block on it.
            /// </summary>
            public readonly System.Threading.ManualResetEventSlim Done = new System.Threading.ManualResetEventSlim();
            public object[] Result;
            /// <summary>
            /// Result stays null if the parameter is not an object array.
            /// </summary>
            public void BeginInvoke(Delegate d, object param) { Result = param as object[]; Done.Set(); }
            /// <summary>
            /// Nothing is recorded here; the test relies only on BeginInvoke.
            /// </summary>
            public void taskFinishedCallback(object result) { }
        }

        /// <summary>
        /// Removing by date over every record of a classic download (e_get from the classic stand-in): each archive
        /// file wholly in the range is deleted, the job reports success and the main archive has no rows left.
        /// </summary>
        [Fact]
        public void FileDataSource_RemoveByDate_OverAllRecords_RemovesArchiveFiles()
        {
            DeviceDownloadTests.WithEGetFile(new DeviceStandIn.StandIn(0, DateTime.UtcNow.AddMinutes(-10), false), new string[0], (device, ds, rec) =>
            {
                var done = new RemoveDone();
                ds.RemoveObjectByDate(rec, new DateRange(device.StartUtc.AddDays(-400), DateTime.UtcNow.AddDays(1)), done);
                // Waits up to 60 s for the job to report back.
                Assert.True(done.Done.Wait(60000));
                // The first element of the reported result is the status text.
                Assert.StartsWith("Execution Remove - Success", (string)done.Result[0]);
                using (var rows = ds.GetRows(rec, new ArchDescriptionDB(0, rec.identifyDB), null, ds.DefaultSession, 0, false))
                    Assert.Empty(rows.Cast<object>());
            });
        }
    }
}
