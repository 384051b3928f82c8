/*
 * These tests take data through the ENVIS model layer and back. They cover a .cea data file saved
 * and reopened, an .arch stream written by ExportBin and read by CeaReader, PQ trend parts merged
 * by PQTrendCombiner, a raw-data record written and parsed, and the archive type chosen for an SMP
 * profile archive. Every test except the last first calls DataLayerHelper.DefaultSessionInit and
 * then uses Session.DefaultSession for the objects it builds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Xpo;
using ENVIS.DAL;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using Xunit;

namespace ENVIS.Tests
{
    /// <summary>
    /// Each test builds its own device record with a different DeviceNo and name, so the tests
    /// share only the default session.
    /// </summary>
    public class ModelTests
    {
        /// <summary>
        /// A .cea data file made through UniDataStoreFile: a device record and one archive pack
        /// written by UniAppender, saved, reopened, and the same rows read back.
        /// </summary>
        [Fact]
        public void DataFile_RecordAndPack_ReadBackAfterReopen()
        {
            // The Guid in "N" form (32 hex digits) gives each run its own temp file, so parallel
            // or repeated runs never open the same file.
            string cea = Path.Combine(Path.GetTempPath(), "envis_model_" + Guid.NewGuid().ToString("N") + ".cea");
            try
            {
                DataLayerHelper.DefaultSessionInit();
                Session s = Session.DefaultSession;
                // The name is a path; the check at 52 expects measName to keep only the part after
                // the slash.
                var rec = new SmpMeasNameDB("Plant/Feeder 1", new SmpIdentify { DeviceNo = 1, Identifycation = CIdentification.SMQ }, s);
                var t0 = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                float[] values = { 230.5f, 231.25f, 229.75f };

                var store = new UniDataStoreFile(cea);
                rec = store.SaveRecord(rec);
                var utd = new UniTypeDescription();
                // The read-back at 55 finds the value by reflection under "U_avg_U1_C", so these
                // description arguments and that property name must change together.
                utd.Props.Add(new UniPropDesc(typeof(float), "U1", "V", "U", "avg"));
                var uad = store.SaveArchiveDef(new UniArchiveDefinition(utd, s));
                var ua = new UniAppender(rec, uad, 0, 1000, store, s);
                for (int i = 0; i < values.Length; i++)
                {
                    // Each row is built as the time in big-endian followed by the float value, the
                    // same order the single U1 property is described in.
                    var ba = new ByteArray(12);
                    ba.append_DateTime_BE(t0.AddSeconds(i));
                    ba.append_float(values[i]);
                    Assert.True(ua.AddRow(ba, out _));
                }
                // The appender and then the store are finished before the file is reopened at 50,
                // so the pack is on disk when it is read.
                Assert.True(ua.Finish(true));
                store.Finish();

                var file = new UniDataStoreFile(cea);
                // Single throws on zero or several records, so this also checks that exactly one
                // record was stored.
                SmpMeasNameDB rec2 = file.OList.GetRecord().Single();
                Assert.Equal("Feeder 1", rec2.measName);
                List<(DateTime, float)> rows;
                // Archive number 0 matches the 0 given to the UniAppender. The collection is
                // disposed before file.Close runs at 56.
                using (var rc = new UniRowCollection(file, rec2, new ArchDescriptionDB(0, rec2.identifyDB), null, s))
                    rows = rc.Cast<UniArchiveBase>().Select(r => (r.Time, (float)r.GetType().GetProperty("U_avg_U1_C").GetValue(r))).ToList();
                file.Close();
                // The comparison is ordered, so the rows must come back as t0, t0+1 s and t0+2 s
                // with their values unchanged.
                Assert.Equal(values.Select((v, i) => (t0.AddSeconds(i), v)), rows);
            }
            finally
            {
                // The finally block removes the file even when an assertion fails.
                File.Delete(cea);
            }
        }

        /// <summary>
        /// An .arch stream written by ExportBin reads back through CeaReader: same archive,
        /// record count, time range and record bytes.
        /// </summary>
        [Fact]
        public void ArchStream_ExportBinThenCeaReader()
        {
            DataLayerHelper.DefaultSessionInit();
            Session s = Session.DefaultSession;
            var rec = new SmpMeasNameDB("Plant/Feeder 2", new SmpIdentify { DeviceNo = 2, Identifycation = CIdentification.SMQ }, s);
            var t0 = new DateTime(2024, 3, 1, 12, 0, 0, DateTimeKind.Utc);
            var written = new List<byte[]>();
            var ms = new MemoryStream();

            // WriteConfig is called before any WriteRecord, and Finish after the last one.
            var export = new ExportBin(ms, rec, (byte)SmpArchiveTypes.Main, false);
            export.WriteConfig();
            for (int i = 0; i < 3; i++)
            {
                // Only the key time is set, so the test compares bare rows that differ only in
                // time.
                var row = new UniversalArchiveBase(s);
                row.key.Time = t0.AddMinutes(i);
                Assert.True(export.WriteRecord(row));
                written.Add(row.toByteArray(true).bytes);
            }
            export.Finish();

            // The stream is rewound because CeaReader reads from the current position.
            ms.Position = 0;
            var reader = new CeaReader(s);
            Assert.True(reader.ReadHead(ms));
            Assert.Equal((byte)SmpArchiveTypes.Main, reader.Archive.ArchNum);
            Assert.Equal(3, reader.Records);
            Assert.Equal(t0, reader.Range.DateMin);
            // Three rows one minute apart give DateMax = t0 + 2 min.
            Assert.Equal(t0.AddMinutes(2), reader.Range.DateMax);
            // ReadConfigs runs before the row loop, and ReadNextByteArray returns null once the
            // rows run out.
            reader.ReadConfigs();
            var read = new List<byte[]>();
            ByteArray ba;
            while ((ba = reader.ReadNextByteArray(out int cfg)) != null)
                read.Add(ba.bytes);
            Assert.Equal(written, read);
        }

        /// <summary>
        /// Voltage-only PQ trend parts for phase one and then phase two of one event are merged
        /// into one trend, each part in its own phase slot.
        /// </summary>
        [Fact]
        public void PQTrend_PhaseParts_MergeIntoOneTrend()
        {
            DataLayerHelper.DefaultSessionInit();
            Session s = Session.DefaultSession;
            var rec = new SmpMeasNameDB("Plant/Feeder 4", new SmpIdentify { DeviceNo = 4, Identifycation = CIdentification.SMQ }, s);
            var tEvent = new DateTime(2024, 6, 1, 10, 0, 1, DateTimeKind.Utc);
            var tStart = tEvent.AddSeconds(-1);
            // The two phases are filled with different bytes, so a swapped phase slot fails the
            // checks at 125–126.
            byte[] u1 = Enumerable.Repeat((byte)1, 1200).ToArray(), u2 = Enumerable.Repeat((byte)2, 1200).ToArray();
            var comb = new PQTrendCombiner();

            // Add returns null while the parts of one event are still being gathered.
            Assert.Null(comb.Add(new SmpArchivePqEventTrendArchive { TimeOfEventN = tEvent, StartTime = tStart, PhaseN = 1, Data = u1 }, rec, null));
            Assert.Null(comb.Add(new SmpArchivePqEventTrendArchive { TimeOfEventN = tEvent, StartTime = tStart, PhaseN = 2, Data = u2 }, rec, null));
            // Adding null flushes the pending trend, and a second flush at 127 finds nothing left.
            var trend = comb.Add((SmpArchivePqEventTrendArchiveDB)null);

            Assert.NotNull(trend);
            Assert.Equal(u1, trend.Data);
            Assert.Equal(u2, trend.DataU2);
            Assert.Null(comb.Add((SmpArchivePqEventTrendArchiveDB)null));
        }

        /// <summary>
        /// A raw-data record holding only a current channel (no U1) is written with toByteArray
        /// and parsed back: the channel and its frequency byte come back whole.
        /// </summary>
        [Fact]
        public void RawData_CurrentOnly_WriteThenParse()
        {
            DataLayerHelper.DefaultSessionInit();
            Session s = Session.DefaultSession;
            var rec = new SmpMeasNameDB("Plant/Feeder 3", new SmpIdentify { DeviceNo = 3, Identifycation = CIdentification.SMQ }, s);
            var t0 = new DateTime(2024, 5, 1, 8, 0, 0, DateTimeKind.Utc);
            // The values count 0 to 255 and then wrap, so a shifted or cut channel would not
            // match.
            byte[] i1 = Enumerable.Range(0, 1280).Select(i => (byte)i).ToArray();
            // U1 is left unset, which is why the parsed record must have a null U1.
            var raw = new SmpArchiveRawDataDB(s) { key = new SmpArchiveDBKey(rec, t0), TimeOfEvent = t0, Freq = new byte[] { 50 }, I1 = i1 };

            var back = new SmpArchiveRawDataDB(raw.toByteArray(), s, rec, null);

            Assert.Null(back.U1);
            Assert.Equal(i1, back.I1);
            Assert.Equal(new byte[] { 50 }, back.Freq);
            Assert.Equal(t0, back.key.Time);
        }

        /// <summary>
        /// On an SMP-family device the S profile archive reads the profile records that
        /// CreateArchive stores for it, not the log records.
        /// </summary>
        [Fact]
        public void ArchiveType_SmpSprof_IsProfileRecord()
        {
            Assert.Equal(typeof(SmpArchiveSMProfileRecDB), ArchDescriptionDB.GetArchiveType((byte)SmpArchiveTypes.Sprof, CIdentification.SMQ));
        }
    }
}
