using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Xpo;
using ENVIS.Business;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Xunit;

namespace ENVIS.Tests
{
    public class BusinessTests
    {
        /// <summary>
        /// Ten-minute PQ records of one device (as the old Simon writes them: in-band flags per
        /// record) over two calendar weeks. The first week is in limits; in the second one record
        /// in 20 has its frequency outside the band, so the week fails EN 50160.
        /// </summary>
        [Fact]
        public void PqWeek_EvaluatesEachWeekAgainstEn50160()
        {
            var records = new List<SmpArchivePQMainDB>();
            var monday = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            for (int week = 0; week < 2; week++)
            {
                // Tuesday to Thursday, so the records stay inside one week whatever day it starts.
                var from = monday.AddDays(7 * week + 1);
                for (int i = 0; i < 3 * 144; i++)
                {
                    var d = new SmpArchivePQMainDB();
                    d.key = new SmpArchiveDBKey(null, from.AddMinutes(10 * i));
                    bool fOut = week == 1 && i % 20 == 0;
                    d.f_always = (byte)(fOut ? 0 : 1);
                    d.f_usualy = (byte)(fOut ? 0 : 1);
                    d.f_above = (byte)(fOut ? 1 : 0);
                    d.U = 0x2A; // every phase mostly (and so always) in band
                    d.unbalance = 2;
                    d.HarmU1 = d.HarmU2 = d.HarmU3 = uint.MaxValue;
                    d.THD = 7;
                    records.Add(d);
                }
            }

            PqStatistics stats = PqWeek.PqWeekCalculateStatistics(records, true, null, null);

            var weeks = stats.WeekStatus.Where(w => w.PlatnaData).ToList();
            Assert.Equal(2, weeks.Count);
            Assert.True(weeks[0].OK);
            Assert.False(weeks[1].OK);
        }

        /// <summary>
        /// Universal-archive rows with phase voltages over two weeks (Tuesday to Thursday): 240 V in
        /// every row of the first week; in the second every sixteenth row is 300 V.
        /// </summary>
        static List<UniArchiveBase> PqWeekUniRows()
        {
            Session session = Session.DefaultSession;
            var utd = new UniTypeDescription();
            for (int p = 1; p <= 3; p++)
                utd.Props.Add(new UniPropDesc(typeof(float), "U" + p, "V", "U", "avg"));
            utd.CheckProps();
            Type rowType = utd.Get();
            var u = Enumerable.Range(1, 3).Select(p => PropertyDescEx.GetByName2("U_avg_U" + p + "_C", rowType)).ToArray();
            Assert.DoesNotContain(null, u);

            var rows = new List<UniArchiveBase>();
            var monday = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            for (int week = 0; week < 2; week++)
                for (int i = 0; i < 3 * 144; i++)
                {
                    var row = (UniArchiveBase)Activator.CreateInstance(rowType, session);
                    row.Time = monday.AddDays(7 * week + 1).AddMinutes(10 * i);
                    foreach (var pd in u)
                        pd.SetValue(row, week == 1 && i % 16 == 0 ? 300f : 240f);
                    rows.Add(row);
                }
            return rows;
        }

        /// <summary>
        /// Calendar weeks (true) and rolling weeks (false) of universal-archive rows, evaluated with the PQ
        /// week panel's own user setting (a new, all-zero SmpPqSettings, so the EN 50160 defaults: 85..110 %
        /// of 230 V): both give the same two periods; 240 V is inside the band, 300 V outside.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PqWeek_UniRowsWithUserSetting_EvaluatesVoltageBands(bool calendarWeeks)
        {
            PqStatistics stats = PqWeek.PqWeekCalculateStatistics(PqWeekUniRows(), calendarWeeks, new SmpPqSettings(), null);

            var weeks = stats.WeekStatus.Where(w => w.PlatnaData).ToList();
            Assert.Equal(2, weeks.Count);
            Assert.Equal(new float[] { 100, 100, 100 }, weeks[0].U_vzdy);
            Assert.Equal(new float[] { 93.75f, 93.75f, 93.75f }, weeks[1].U_vzdy);
        }

        /// <summary>
        /// A REST device download (DownloadAndSaveRESTArchive) whose skip request comes with the device's first
        /// answer, while its one archive is read: the archive counts as downloaded and the result is the skip reason.
        /// </summary>
        [Fact]
        public void RestDownload_SkipDuringTheArchive_ResultIsTheSkipReason()
        {
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string dir = Path.Combine(Path.GetTempPath(), "envis_rest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var http = new System.Net.HttpListener();
            try
            {
                Session session = Session.DefaultSession;
                var devM = new DeviceManager(ServiceBll.serviceBll.quadetorDeviceOperation, EnvisBusiness.m_retisBll, ServiceBll.serviceBll, null, null, "ENVIS.Tests", "1");
                devM.ident = new SmpIdentify { DeviceNo = 1, Identifycation = CIdentification.SMQ };
                devM.identREST = new ResDevice { url = "http://127.0.0.1:" + port };
                devM.identREST.arch.Add(new ResArchive { name = "Main", list = { new ResArchItem { name = "U1", Save = true } } });
                var dowMan = new DownloadManager(devM, null, EZpusobStahovani.AllData, EDestinationStahovani.DataStoreFile, 0);
                dowMan.identREST = devM.identREST;
                dowMan.FileName = Path.Combine(dir, "rest.cea");
                dowMan.session = session;
                dowMan.RecPath = new SmpMeasNameDB("BusinessTests", devM.ident, session);
                http.Prefixes.Add("http://127.0.0.1:" + port + "/");
                http.Start();
                // Every answer is an empty JSON object (no records); the first one comes with the skip request.
                new System.Threading.Thread(() =>
                {
                    try
                    {
                        for (;;)
                        {
                            var c = http.GetContext();
                            dowMan.StopDownloadSkip = true;
                            c.Response.OutputStream.Write(new[] { (byte)'{', (byte)'}' }, 0, 2);
                            c.Response.Close();
                        }
                    }
                    catch (Exception) { } // the listener was closed
                }) { IsBackground = true }.Start();

                ServiceBll.serviceBll.DownloadAndSaveRESTArchive(null, new System.ComponentModel.DoWorkEventArgs(dowMan));

                Assert.Equal(DownloadManager.EDownloadResul.SkipedByUser, dowMan.Result);
            }
            finally
            {
                http.Close();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A named row of an EMI meter stored during an actual-values download (DownloadActStore): the manager
        /// keeps the record path it had, so the next rows are named from it and stored under it.
        /// </summary>
        [Fact]
        public void DownloadActStore_NamedEmiRow_KeepsTheRecordPath()
        {
            Session session = Session.DefaultSession;
            var devM = new DeviceManager(ServiceBll.serviceBll.quadetorDeviceOperation, EnvisBusiness.m_retisBll, ServiceBll.serviceBll, null, null, "ENVIS.Tests", "1");
            devM.ident = new SmpIdentify { DeviceNo = 1, Identifycation = CIdentification.SMQ };
            devM.uni = new UniversalConfigs(devM);
            devM.uniAct = new UniversalConfigs(devM);
            var dowMan = new DownloadManager(devM, null, EZpusobStahovani.AllData, EDestinationStahovani.CallBack, 0);
            dowMan.session = session;
            var path = new SmpMeasNameDB("BusinessTests", devM.ident, session);
            dowMan.RecPath = path;
            var utd = new UniTypeDescription();
            utd.Props.Add(new UniPropDesc(typeof(float), "U1", "V", "U", "avg"));
            utd.CheckProps();
            var row = (UniArchiveBase)Activator.CreateInstance(utd.Get(), session);
            row.Time = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            typeof(ServiceBll).GetMethod("DownloadActStore", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(ServiceBll.serviceBll,
                new object[] { dowMan, utd, row, TimeSpan.FromMinutes(1), QUADETOR.Types.EArchiveType.ACTUAL, "EMI 1", "E1 - BusinessTests", false, true, null });

            Assert.Same(path, dowMan.RecPath);
        }

        /// <summary>
        /// An SMY/Z archive download to now (DownloadAndSaveSmyArchive, archive 0) from a device that answers its
        /// status but not its notebook read: the download ends as not connected.
        /// </summary>
        [Fact]
        public void SmyArchiveDownload_NotebookReadFails_EndsNotConnected()
        {
            var devM = new DeviceManager(ServiceBll.serviceBll.quadetorDeviceOperation, EnvisBusiness.m_retisBll, ServiceBll.serviceBll, null, null, "ENVIS.Tests", "1");
            devM.deviceUrl = new QUADETOR.Communication.DeviceUrl();
            devM.cm = new SmyStatusOnlyChannel();
            var dMan = new DownloadManager(devM, null, EZpusobStahovani.TO_NOW, EDestinationStahovani.DataBase, 0);
            dMan.session = Session.DefaultSession;

            ServiceBll.serviceBll.DownloadAndSaveSmyArchive(null, new System.ComponentModel.DoWorkEventArgs(dMan));

            Assert.Equal(DownloadManager.EDownloadResul.NotConnected, dMan.Result);
        }

        /// <summary>
        /// A channel to an SMY/Z device that answers the status request (0x14) with a table of 10 records out of
        /// 100 and leaves every other request unanswered.
        /// </summary>
        class SmyStatusOnlyChannel : QUADETOR.Communication.AbstractChannel
        {
            public override List<MessageQuadetorShort> communicate(MessageQuadetorShort request, CommunicationControl cmControl)
            {
                if (request.messageType != 0x14)
                    return null;
                var status = new QUADETOR.Structures.SMY_Z.SmyzStatus { MaxRecs = 100, NoRecs = 10, CurrRecNo = 10, RecInt = new byte[2],
                    LastRecTime = new DateTime(2024, 1, 1, 1, 0, 0), StartRecTime = new DateTime(2024, 1, 1) };
                return new List<MessageQuadetorShort> { MessageQuadetorShort.createQuadetorShortMessage(request.deviceAddress, 0x14, status.toByteArray()) };
            }
            public override List<MessageQuadetorLong> communicate(QUADETOR.Communication.DeviceUrl deviceUrl, MessageQuadetorLong request, CommunicationControl cmControl) { return null; }
            public override List<MessageRaw> communicate(MessageRaw request, int sleep) { return null; }
            public override List<MessageQuadetorLong> ANSpartial { get; set; }
            public override bool isOpen { get { return true; } }
            public override void open(EncryptionManager encryptM) { }
            public override void close(EncryptionManager encryptM) { }
            public override void setTimeOuts(int ms) { }
            public override bool write(QUADETOR.Communication.DeviceUrl deviceUrl, MessageQuadetorLong request) { return false; }
            public override ByteArray read(QUADETOR.Communication.DeviceUrl deviceUrl, int numberOfBytes) { return null; }
            public override ByteArray readAllData(QUADETOR.Communication.DeviceUrl deviceUrl, bool WaitForData) { return null; }
            public override IAsyncResult openAsync(EncryptionManager encryptM) { return null; }
            public override event EventHandler<QUADETOR.Communication.DataSendReceivedEventArgs> Data_Sended { add { } remove { } }
            public override event EventHandler<QUADETOR.Communication.DataSendReceivedEventArgs> Data_Received { add { } remove { } }
            public override void CancelOperation() { }
        }

        /// <summary>
        /// StoreClass as the download uses it: records of one archive are stored, Finish writes
        /// them into a .cea data file, and the file reads back with the same records.
        /// </summary>
        [Fact]
        public void StoreClass_FinishWritesCeaThatReadsBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), "envis_store_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                Session session = Session.DefaultSession;
                var devM = new DeviceManager(ServiceBll.serviceBll.quadetorDeviceOperation, EnvisBusiness.m_retisBll, ServiceBll.serviceBll, null, null, "ENVIS.Tests", "1");
                devM.ident = new SmpIdentify { DeviceNo = 1, Identifycation = CIdentification.SMQ };
                // DataStoreFile: the destination that keeps the .cea store itself (the raw-file import, SaveKMBRAW);
                // File goes on through the facade's export of that store.
                var dowMan = new DownloadManager(devM, null, EZpusobStahovani.AllData, EDestinationStahovani.DataStoreFile, 0);
                dowMan.FileName = Path.Combine(dir, "data.cea");
                dowMan.session = session;
                dowMan.RecPath = new SmpMeasNameDB("BusinessTests", devM.ident, session);

                var utd = new UniTypeDescription();
                utd.Props.Add(new UniPropDesc(typeof(float), "U1", "V", "U", "avg"));
                utd.CheckProps();
                var ap = new UniversalConfigs.ArchiveProcessor();
                ap.period = 60000;
                ap.UniDB = utd;
                Type rowType = utd.Get();

                var item = new ServiceBll.UniversalArchiveDownloader.StoreList();
                item.Processor = ap;
                item.Archive = 0;
                item.Records = new List<ServiceBll.UniversalArchiveDownloader.SortedRec>();
                var stream = new MemoryStream();
                var t0 = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                for (int i = 0; i < 3; i++)
                {
                    var row = (UniArchiveBase)Activator.CreateInstance(rowType, session);
                    row.Time = t0.AddMinutes(i);
                    byte[] bytes = row.toByteArray().bytes;
                    stream.Write(bytes, 0, bytes.Length);
                    ap.Len = item.Len = bytes.Length;
                    item.Records.Add(new ServiceBll.UniversalArchiveDownloader.SortedRec() { index = i, Time = row.Time });
                }
                stream.Position = 0;
                item.stream = stream;

                var store = new ServiceBll.UniversalArchiveDownloader.StoreClass(dowMan);
                Assert.True(store.Prepare());
                store.list = new List<ServiceBll.UniversalArchiveDownloader.StoreList> { item };
                Assert.True(store.Finish());

                // Finish writes the data file beside the destination under a random name, joined
                // with a backslash (on Mono that name lands in the parent folder).
                string cea = Directory.GetFiles(dir, "*.cea")
                    .Concat(Directory.GetFiles(Path.GetDirectoryName(dir), "*.cea").Where(f => f.StartsWith(dir, StringComparison.Ordinal)))
                    .Single();
                var file = new UniDataStoreFile(cea);
                SmpMeasNameDB[] recs = file.OList.GetRecord();
                Assert.Single(recs);
                using (var rows = new UniRowCollection(file, recs[0], new ArchDescriptionDB(0, recs[0].identifyDB), null, session))
                {
                    var times = rows.Cast<UniArchiveBase>().Select(r => r.Time).ToList();
                    Assert.Equal(new[] { t0, t0.AddMinutes(1), t0.AddMinutes(2) }, times);
                }
                file.Close();
            }
            finally
            {
                foreach (var f in Directory.GetFiles(Path.GetDirectoryName(dir)).Where(f => f.StartsWith(dir, StringComparison.Ordinal)))
                    File.Delete(f);
                Directory.Delete(dir, true);
            }
        }
    }
}
