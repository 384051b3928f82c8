using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using DevExpress.Xpo;
using DeviceStandIn;
using ENVIS.DAL;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using Xunit;

namespace ENVIS.Tests
{
    public class DeviceDownloadTests
    {
        /// <summary>
        /// e_get as a user runs it (url=, dest=*.cea, -main) against the device stand-in on a free
        /// loopback port: the .cea it writes holds the stand-in's main archive records, one per
        /// archive interval from the stand-in's start time.
        /// </summary>
        [Fact]
        public void EGet_DownloadsStandInMainArchiveIntoCea()
        {
            string dir = Path.Combine(Path.GetTempPath(), "envis_eget_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string cwd = Environment.CurrentDirectory;
            var device = new StandIn(0, DateTime.UtcNow.AddMinutes(-10));
            device.Start();
            try
            {
                int before = device.RecordCount(DateTime.UtcNow);
                // e_get writes a bare file name into the working directory.
                Environment.CurrentDirectory = dir;
                var m = new ENVIS.Get.Manager(new[] { "url=tcp://127.0.0.1:" + device.Port + "/1", "dest=data.cea", "-main" });
                int after = device.RecordCount(DateTime.UtcNow);

                Assert.Equal(0, m.Result);
                var ds = new FileDataSource(Path.Combine(dir, "data.cea"));
                Assert.True(ds.Init((BackgroundWorker)null));
                SmpMeasNameDB rec = ds.GetRecords((SmpObjectDB)null).Single();
                using (var rows = ds.GetRows(rec, new ArchDescriptionDB(0, rec.identifyDB), null, ds.DefaultSession, 0, false))
                {
                    var read = rows.Cast<UniArchiveBase>().ToList();
                    Assert.InRange(read.Count, before, after);
                    Assert.Equal(Enumerable.Range(0, read.Count).Select(device.RecordTime), read.Select(r => r.Time));
                    var u1 = read[0].GetType().GetProperties().First(p => p.Name.Contains("U1"));
                    Assert.Equal(read.Select(r => StandIn.Voltage(r.Time, 0) / 100f), read.Select(r => (float)u1.GetValue(r)));
                }
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                device.Stop();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// e_get (url=, dest=*.cea, every archive) against the classic stand-in (-classic): the .cea it writes opens as
        /// a data file whose main archive holds the device's records, U1 in volts (to the record's 25 mV), and e_get
        /// prints them as the records stored ("Stored Records N / N").
        /// </summary>
        [Fact]
        public void EGet_ClassicDownload_OpensAsDataFileWithMainArchiveRows()
        {
            TextWriter console = Console.Out;
            var printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                WithEGetFile(new StandIn(0, DateTime.UtcNow.AddMinutes(-10), false), new string[0], (device, ds, rec) =>
                {
                    using (var rows = ds.GetRows(rec, new ArchDescriptionDB(0, rec.identifyDB), null, ds.DefaultSession, 0, false))
                    {
                        var read = rows.Cast<SmpArchiveMainDB>().ToList();
                        Assert.InRange(read.Count, 11, device.RecordCount(DateTime.UtcNow));
                        Assert.Contains(Resources.GlobalTR.StoredRecords + "\t\t" + read.Count + " / " + read.Count, printed.ToString());
                        Assert.Equal(Enumerable.Range(0, read.Count).Select(device.RecordTime), read.Select(r => r.key.Time));
                        foreach (var r in read)
                            Assert.InRange(r.avg_uLN.u1C, StandIn.Voltage(r.key.Time, 0) / 100f - 0.02f, StandIn.Voltage(r.key.Time, 0) / 100f + 0.02f);
                    }
                });
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        /// <summary>
        /// The power analysis (PowerReport.eplug, IEEE 1459) on a .cea e_get downloaded from the device stand-in: the main
        /// archive carries the averages and fundamentals it takes, and its chapter over the whole file gives each
        /// phase's active power as the average of the file's values.
        /// </summary>
        [Fact]
        public void EGet_Download_PowerAnalysisComputesFromFile()
        {
            WithEGetFile(DateTime.UtcNow.AddMinutes(-10), new[] { "-main" }, (device, ds, rec) =>
            {
                List<UniArchiveBase> rows;
                using (var read = ds.GetRows(rec, new ArchDescriptionDB(0, rec.identifyDB), null, ds.DefaultSession, 0, false))
                    rows = read.Cast<UniArchiveBase>().ToList();
                var range = new QUADETOR.Types.DateRange(rows.First().Time, rows.Last().Time.AddSeconds(1));
                string text = ChapterText(() => new PowerReport.eplug.PowerReport().CreateReport(new List<SmpMeasNameDB> { rec }, range, ds, ds.DefaultSession, QUADETOR.Structures.ReportInterval.AllData, null));
                string[] p = text.Split('\n').Single(l => l.StartsWith("P [kW]\t")).TrimEnd('\r').Split('\t');
                for (int ph = 1; ph <= 3; ph++)
                {
                    double avg = rows.Average(r => (float)r.GetType().GetProperty("P_avg_P" + ph + "_C").GetValue(r)) / 1000;
                    Assert.InRange(double.Parse(p[ph], System.Globalization.CultureInfo.CurrentCulture), avg - 0.001, avg + 0.001);
                }
            });
        }

        /// <summary>
        /// EN 50160 (EN50160Report.eplug) on a .cea e_get downloaded from the device stand-in (its events archive, an hour
        /// long: a dip on L1, a swell on L2, a dip on L3, of 20-100 ms): the chapter over the whole file lists
        /// the three events in one table, each with its duration, phase and class, not "No events have been found".
        /// </summary>
        [Fact]
        public void EGet_Download_EN50160ChapterCountsFileEvents()
        {
            WithEGetFile(DateTime.UtcNow.AddHours(-1), new string[0], (device, ds, rec) =>
            {
                var range = new QUADETOR.Types.DateRange(device.StartUtc, DateTime.UtcNow);
                string text = ChapterText(() =>
                {
                    // As e_report does before a report: the value-list and report plug-ins the chapters look up.
                    PluginCollection.LoadPlugins(typeof(IValueListFunction), typeof(IReportPlugin));
                    return new EN50160Report.eplug.EN50160Report().CreateReport(new List<SmpMeasNameDB> { rec }, range, ds, ds.DefaultSession, QUADETOR.Structures.ReportInterval.AllData, null);
                });
                Assert.DoesNotContain(Resources.GlobalTR.NoEventsHaveBeenFound, text);
                // One table over all data, though the first event ends at the file's first instant.
                Assert.Single(text.Split('\n'), l => l.TrimEnd('\r') == Resources.GlobalTR.VoltageEventsInDISDIPTable);
                // Event rows: start, duration, phase, class, extreme.
                for (int i = 0; i < 3; i++)
                    Assert.Contains("\t" + StandIn.PQEventDuration(i) * 1000 + "ms\t" + (StandIn.PQEventPhase(i) + 1) + "\t" + SmpArchivePQEventDB.eventTypeTable[StandIn.PQEventKind(i)] + "\t", text);
            });
        }

        /// <summary>
        /// A .cea e_get downloads (url=, dest=, and the args given) from a device stand-in started at startUtc,
        /// opened as the program opens a file, handed on with its one record; the folder is removed afterwards.
        /// </summary>
        static void WithEGetFile(DateTime startUtc, string[] args, Action<StandIn, FileDataSource, SmpMeasNameDB> job)
        {
            WithEGetFile(new StandIn(0, startUtc), args, job);
        }

        internal static void WithEGetFile(StandIn device, string[] args, Action<StandIn, FileDataSource, SmpMeasNameDB> job)
        {
            string dir = Path.Combine(Path.GetTempPath(), "envis_eget_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            device.Start();
            try
            {
                string cea = Path.Combine(dir, "data.cea");
                Assert.Equal(0, new ENVIS.Get.Manager(new[] { "url=tcp://127.0.0.1:" + device.Port + "/1", "dest=" + cea }.Concat(args).ToArray()).Result);
                var ds = new FileDataSource(cea);
                Assert.True(ds.Init((BackgroundWorker)null));
                job(device, ds, ds.GetRecords((SmpObjectDB)null).Single());
            }
            finally
            {
                device.Stop();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>The chapter the report plug-in makes (on a window thread, as the report window runs it), as text.</summary>
        static string ChapterText(Func<DevExpress.XtraReports.UI.XRSubreport> create)
        {
            string text = null;
            WindowThread.Run(() =>
            {
                var sub = create();
                Assert.NotNull(sub);
                using (var ms = new MemoryStream())
                {
                    ((DevExpress.XtraReports.UI.XtraReport)sub.ReportSource).ExportToText(ms);
                    text = System.Text.Encoding.UTF8.GetString(ms.ToArray());
                }
            });
            return text;
        }

        /// <summary>
        /// Actual data ▸ Electricity meter ▸ Consumptions over the stand-in's meter archive (records every 15 min on
        /// the quarter hours, from the one 60 to 75 min ago: 5 records, +A 1725 Wh more each): the tab reads the record
        /// after the first (+A 3450 Wh) and the last (8625 Wh), and their difference is 5.175 kWh.
        /// </summary>
        [Fact]
        public void ElectricityMeter_ConsumptionIsTheArchivesEnergyOverThePeriod()
        {
            DateTime start = DateTime.UtcNow.AddMinutes(-60);
            var device = new StandIn(0, new DateTime(start.Ticks - start.Ticks % (15 * TimeSpan.TicksPerMinute), DateTimeKind.Utc));
            device.Start();
            var devM = new DeviceManager(ENVIS.Business.ServiceBll.serviceBll.quadetorDeviceOperation, ENVIS.Business.EnvisBusiness.m_retisBll, ENVIS.Business.ServiceBll.serviceBll, null, null, "ENVIS.Tests", "1");
            try
            {
                devM.AssignDevice(new DeviceUrl("tcp://127.0.0.1:" + device.Port + "/1"));
                Assert.True(devM.Connect(false, false));
                devM.IdentifyDevice(false, false);
                var act = new SmpActDataC(devM);
                act.UpdateData();
                WindowThread.Run(() =>
                {
                    using (var tab = new QUADETOR.GUILib.ElmeterTabUNI())
                    {
                        tab.InitEL(devM, act);
                        tab.ELP.Dif(tab.ELF, tab.ELT);
                        Assert.Equal(5.175f, tab.ELP.SumIT(tab.ELP.Pi), 3);
                    }
                });
            }
            finally
            {
                devM.Disconnect(false);
                device.Stop();
            }
        }

        /// <summary>
        /// An identify answer whose props/device type pair names no known device is refused:
        /// the device manager ends without an identification.
        /// </summary>
        [Fact]
        public void Identify_UnknownDeviceType_IsRefused()
        {
            var device = new StandIn(0, DateTime.UtcNow);
            device.Identify = new SmpIdentify { DeviceNo = 667, Identifycation = new CIdentification(0x7777, 0x0001) };
            device.Start();
            var devM = new DeviceManager(new QuadetorDeviceOperations(), null, null, null, null, "ENVIS.Tests", "1");
            try
            {
                // Short timeouts: after the refused answer the manager also tries the short-frame identify, which the stand-in leaves unanswered.
                devM.AssignDevice(new DeviceUrl("tcp://127.0.0.1:" + device.Port + "/1/2000/1000"));
                Assert.True(devM.Connect(false, false));

                devM.IdentifyDevice(false, false);

                Assert.Null(devM.ident);
                Assert.Equal("Cannot read Identify", devM.Error);
            }
            finally
            {
                devM.Disconnect(false);
                device.Stop();
            }
        }

        /// <summary>
        /// A device address whose loopback port refuses the connection (nothing listens there): connecting fails,
        /// and the manager stays disconnected.
        /// </summary>
        [Fact]
        public void Connect_RefusedPort_Fails()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var devM = new DeviceManager(new QuadetorDeviceOperations(), null, null, null, null, "ENVIS.Tests", "1");
            devM.AssignDevice(new DeviceUrl("tcp://127.0.0.1:" + port + "/1/2000/1000"));

            Assert.False(devM.Connect(false, false));
            Assert.Equal(DeviceManager.EConnectionState.Disconect, devM.ConnectedState);
        }

        /// <summary>
        /// A UDP device (udp://host:port/1): the asynchronous connect ends connected, and an archive read asking for two
        /// answers (type 0x16, byte 11 = 1), which the device sends as one datagram and then as two, comes back as the
        /// two answers byte for byte.
        /// </summary>
        [Fact]
        public void Udp_ConnectAsyncThenArchiveReadOfTwoAnswers()
        {
            using (var device = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                byte[][] answers = new[] { 1, 3 }.Select(n => QUADETOR.Structures.MessageQuadetorLong.createQuadetorLongMessage(1, 0x16,
                    new QUADETOR.Structures.ByteArray(Enumerable.Range(0, 40).Select(i => (byte)(i * n)).ToArray())).bytes).ToArray();
                var reply = new System.Threading.Thread(() =>
                {
                    IPEndPoint from = null;
                    device.Receive(ref from);
                    device.Send(answers[0], answers[0].Length, from);
                    device.Send(answers[1].Take(10).ToArray(), 10, from);
                    device.Send(answers[1].Skip(10).ToArray(), answers[1].Length - 10, from);
                });
                reply.Start();
                var devM = new DeviceManager(new QuadetorDeviceOperations(), null, null, null, null, "ENVIS.Tests", "1");
                devM.AssignDevice(new DeviceUrl("udp://127.0.0.1:" + ((IPEndPoint)device.Client.LocalEndPoint).Port + "/1/2000/1000"));
                try
                {
                    devM.Connect(true, false);
                    Assert.Equal(DeviceManager.EConnectionState.Connect, ConnectEnd(devM));

                    var got = devM.cm.communicate(devM.deviceUrl, QUADETOR.Structures.MessageQuadetorLong.getArchive(1, 0x40, 0, 1, 2), null);

                    Assert.True(reply.Join(5000));
                    Assert.NotNull(got);
                    Assert.Equal(answers, got.Select(m => m.bytes));
                }
                finally
                {
                    devM.Disconnect(false);
                }
            }
        }

        /// <summary>
        /// An asynchronous connect asked for before any device is assigned ends disconnected (the process goes on).
        /// </summary>
        [Fact]
        public void ConnectAsync_WithoutDevice_EndsDisconnected()
        {
            var devM = new DeviceManager(new QuadetorDeviceOperations(), null, null, null, null, "ENVIS.Tests", "1");

            devM.Connect(true, false);

            Assert.Equal(DeviceManager.EConnectionState.Disconect, ConnectEnd(devM));
        }

        /// <summary>The state an asynchronous connect ends in (waits up to 10 s while it is Connecting).</summary>
        static DeviceManager.EConnectionState ConnectEnd(DeviceManager devM)
        {
            for (int i = 0; i < 200 && devM.ConnectedState == DeviceManager.EConnectionState.Connecting; i++)
                System.Threading.Thread.Sleep(50);
            return devM.ConnectedState;
        }
    }
}
