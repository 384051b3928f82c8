using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DevExpress.Xpo;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Xunit;

namespace ENVIS.Tests
{
    /// <summary>
    /// The facade's data-file paths on a .cea made through the code: one record with a
    /// universal archive of three voltage rows.
    /// </summary>
    public class FacadeTests
    {
        static readonly DateTime T0 = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        static readonly float[] Values = { 230.5f, 231.25f, 229.75f };

        /// <summary>Writes the test file: record "Plant/Feeder 1", archive 0 with U1 rows one second apart.</summary>
        static string MakeCea()
        {
            string cea = Path.Combine(Path.GetTempPath(), "envis_facade_" + Guid.NewGuid().ToString("N") + ".cea");
            DataLayerHelper.DefaultSessionInit();
            Session s = Session.DefaultSession;
            var rec = new SmpMeasNameDB("Plant/Feeder 1", new SmpIdentify(), s);
            var store = new UniDataStoreFile(cea);
            rec = store.SaveRecord(rec);
            var utd = new UniTypeDescription();
            utd.Props.Add(new UniPropDesc(typeof(float), "U1", "V", "U", "avg"));
            var uad = store.SaveArchiveDef(new UniArchiveDefinition(utd, s));
            var ua = new UniAppender(rec, uad, 0, 1000, store, s);
            for (int i = 0; i < Values.Length; i++)
            {
                var ba = new ByteArray(12);
                ba.append_DateTime_BE(T0.AddSeconds(i));
                ba.append_float(Values[i]);
                Assert.True(ua.AddRow(ba, out _));
            }
            Assert.True(ua.Finish(true));
            store.Finish();
            return cea;
        }

        [Fact]
        public void FileDataSource_OpensCea_GetRowsReturnsStoredRows()
        {
            string cea = MakeCea();
            try
            {
                var ds = new FileDataSource(cea);
                Assert.True(ds.Init((BackgroundWorker)null));
                SmpMeasNameDB rec = ds.GetRecords((SmpObjectDB)null).Single();
                Assert.Equal("Feeder 1", rec.measName);
                using (var rows = ds.GetRows(rec, new ArchDescriptionDB(0, rec.identifyDB), null, ds.DefaultSession, 0, false))
                {
                    var read = rows.Cast<UniArchiveBase>()
                        .Select(r => (r.Time, (float)r.GetType().GetProperty("U_avg_U1_C").GetValue(r))).ToList();
                    Assert.Equal(Values.Select((v, i) => (T0.AddSeconds(i), v)), read);
                }
            }
            finally
            {
                File.Delete(cea);
            }
        }

        [Fact]
        public void Export_ToCsv_WritesStoredValues()
        {
            string cea = MakeCea();
            string csv = Path.ChangeExtension(cea, ".csv");
            try
            {
                var ds = new FileDataSource(cea);
                Assert.True(ds.Init((BackgroundWorker)null));
                SmpMeasNameDB rec = ds.GetRecords((SmpObjectDB)null).Single();
                Export.ExportArch(csv, EFileType.CSV, new ExportConfig(), new[] { (SmpArchiveTypes)0 }, null, null,
                    new[] { rec }, null, ds, (BackgroundWorker)null, EFileOperation.Overwrite);
                string text = File.ReadAllText(csv);
                foreach (float v in Values)
                    Assert.Contains(v.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.')[0], text);
                Assert.Equal(Values.Length, text.Split('\n').Count(l => l.Contains("229") || l.Contains("230") || l.Contains("231")));
            }
            finally
            {
                File.Delete(cea);
                File.Delete(csv);
            }
        }

        // Still to write once 017 builds: MainReport over this file (e_report's order: Init,
        // ReadAndSetRange, Init2, CreateReport; MasterReport.ExportToText holds "Feeder 1" and
        // "230"), and MoneyEnergyCalc.Calc summing an energy archive over an interval.
    }
}
