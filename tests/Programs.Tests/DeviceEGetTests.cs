using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using DeviceStandIn;
using ENVIS.DAL;
using ENVIS.Facade;
using ENVIS.Get;
using ENVIS.Model;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;
using Xunit;

namespace ENVIS.Tests.DeviceEGet
{
    /// <summary>
    /// The device jobs and e_get's jobs against the device stand-in on a free loopback port, run
    /// through the project's own classes (e_get's Manager as the program runs it, DeviceManager,
    /// UpgradeDevice, the .cea reader). One class: the tests share static state of the download
    /// path and run one after another.
    /// </summary>
    public class DeviceEGetDeviceJobsTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "deviceeget_" + Guid.NewGuid().ToString("N"));

        public DeviceEGetDeviceJobsTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            try { Directory.Delete(dir, true); } catch { }
        }

        static string Url(StandIn device)
        {
            return "url=tcp://127.0.0.1:" + device.Port + "/1/3000/2000";
        }

        /// <summary>
        /// The .cea opened through the program's reader.
        /// </summary>
        static FileDataSource Open(string cea)
        {
            var ds = new FileDataSource(cea);
            Assert.True(ds.Init((BackgroundWorker)null));
            return ds;
        }

        /// <summary>
        /// The rows of one archive of the single record in the data file.
        /// </summary>
        static System.Collections.Generic.List<UniArchiveBase> ReadArchive(FileDataSource ds, int archive)
        {
            SmpMeasNameDB rec = ds.GetRecords((SmpObjectDB)null).Single();
            using (var rows = ds.GetRows(rec, new ArchDescriptionDB((byte)archive, rec.identifyDB), null, ds.DefaultSession, 0, false))
                return rows.Cast<UniArchiveBase>().ToList();
        }

        static System.Collections.Generic.List<UniArchiveBase> ReadArchive(string cea, int archive)
        {
            return ReadArchive(Open(cea), archive);
        }

        static float Prop(UniArchiveBase row, string name)
        {
            // The row type names a quantity <group>_<name>_<kind>.
            PropertyInfo p = row.GetType().GetProperties().First(q => q.Name.Contains("_" + name + "_"));
            return Convert.ToSingle(p.GetValue(row));
        }

        static DeviceManager Connect(StandIn device)
        {
            var devM = new DeviceManager(new QuadetorDeviceOperations(), null, null, null, null, "DeviceEGet.Tests", "1");
            devM.AssignDevice(new DeviceUrl("tcp://127.0.0.1:" + device.Port + "/1/3000/2000"));
            Assert.True(devM.Connect(false, false));
            Assert.NotNull(devM.IdentifyDevice(false, false));
            Assert.NotNull(devM.ident);
            return devM;
        }

        /// <summary>
        /// e_get without archive flags takes every archive (0..17): each kind the stand-in keeps
        /// is stored in the .cea and reads back with the stand-in's record times and values, the PQ
        /// events with dips and swells among them.
        /// </summary>
        [Fact]
        public void DeviceEGet_EveryArchiveKind_DownloadedAndReadBack()
        {
            var device = new StandIn(0, DateTime.UtcNow.AddHours(-3));
            device.Start();
            try
            {
                string cea = Path.Combine(dir, "all.cea");
                DateTime before = DateTime.UtcNow;
                var m = new Manager(new[] { Url(device), "dest=" + cea });
                DateTime after = DateTime.UtcNow;
                Assert.Equal(0, m.Result);

                var ds = Open(cea);
                var kinds = device.Archives.Where(a => (int)a.Type < 18).ToList();
                foreach (StandIn.StandInArchive a in kinds)
                {
                    var rows = ReadArchive(ds, (int)a.Type);
                    Assert.InRange(rows.Count, Math.Max(2, device.RecordCount(a, before)), device.RecordCount(a, after));
                    Assert.Equal(Enumerable.Range(0, rows.Count).Select(i => device.RecordTime(a, i)), rows.Select(r => r.Time));
                    // The first scalar quantity of a subgroup (the waveform archive has none: its channels are arrays).
                    int n = a.Fields.FindIndex(f => f.Group != null && f.Count == 0 && f.Typ != UniversalConfigs.Etyp.ET_datetime);
                    if (n < 0)
                        continue;
                    Assert.Equal(Enumerable.Range(0, rows.Count).Select(i => (float)StandIn.FieldValue(a, n, device.RecordTime(a, i), i)),
                        rows.Select(r => Prop(r, a.Fields[n].Name)));
                }
                var events = ReadArchive(ds, (int)EArchiveType.PQEvents).Select(r => (byte)r.GetType().GetField("Type").GetValue(r)).ToList();
                Assert.Contains(StandIn.EventDip, events);
                Assert.Contains(StandIn.EventSwell, events);
            }
            finally
            {
                device.Stop();
            }
        }

        /// <summary>
        /// A dest inside a folder that does not exist yet: e_get makes the folder and writes the
        /// .cea there (the path was joined with a backslash, which Mono took as part of a name).
        /// </summary>
        [Fact]
        public void DeviceEGet_DestInsideFolder_Written()
        {
            var device = new StandIn(0, DateTime.UtcNow.AddMinutes(-5));
            device.Start();
            try
            {
                string cea = Path.Combine(dir, "sub", "dir", "main.cea");
                var m = new Manager(new[] { Url(device), "dest=" + cea, "-main" });
                Assert.Equal(0, m.Result);
                Assert.NotEmpty(ReadArchive(cea, 0));
            }
            finally
            {
                device.Stop();
            }
        }

        /// <summary>
        /// src=&lt;file&gt;: each line is one task in the command line's form; both downloads run,
        /// each into its own file with its own archive.
        /// </summary>
        [Fact]
        public void DeviceEGet_SrcFile_RunsEachLineAsTask()
        {
            var device = new StandIn(0, DateTime.UtcNow.AddHours(-1));
            device.Start();
            try
            {
                string main = Path.Combine(dir, "main data.cea"), events = Path.Combine(dir, "events.cea");
                string src = Path.Combine(dir, "tasks.txt");
                File.WriteAllLines(src, new[] {
                    "# one task a line",
                    Url(device) + " \"dest=" + main + "\" -main",
                    "",
                    Url(device) + " dest=" + events + " -event",
                });
                var m = new Manager(new[] { "src=" + src });
                Assert.Equal(2, m.Tlist.Count);
                Assert.Equal(0, m.Result);
                var ds = Open(main);
                Assert.NotEmpty(ReadArchive(ds, 0));
                Assert.Empty(ReadArchive(ds, (int)EArchiveType.PQEvents));
                Assert.NotEmpty(ReadArchive(events, (int)EArchiveType.PQEvents));
            }
            finally
            {
                device.Stop();
            }
        }

        /// <summary>
        /// interval=&lt;from&gt;-&lt;to&gt; is parsed into a time range, and the download then holds
        /// only the main archive records inside it, both ends included.
        /// </summary>
        [Fact]
        public void DeviceEGet_Interval_DownloadHoldsOnlyItsRange()
        {
            DateTime start = DateTime.UtcNow.AddHours(-2);
            var device = new StandIn(0, start);
            device.Start();
            try
            {
                DateTime from = device.RecordTime(30).ToLocalTime(), to = device.RecordTime(50).ToLocalTime();
                string interval = "interval=" + from.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + "-" + to.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
                string cea = Path.Combine(dir, "range.cea");
                string[] args = { Url(device), "dest=" + cea, "-main", interval };

                TaskInfo ti = new Manager(new string[0]).SolveLine(args);
                Assert.Equal(EZpusobStahovani.FromToTime, ti.TypStahovani);
                Assert.Equal(from, ti.time1);
                Assert.Equal(to, ti.time2);

                var m = new Manager(args);
                Assert.Equal(0, m.Result);
                var rows = ReadArchive(cea, 0);
                Assert.Equal(Enumerable.Range(30, 21).Select(device.RecordTime), rows.Select(r => r.Time));
            }
            finally
            {
                device.Stop();
            }
        }

        /// <summary>
        /// The period words: last-hour is the whole previous hour up to the start of this one.
        /// </summary>
        [Fact]
        public void DeviceEGet_IntervalLastHour_IsThePreviousWholeHour()
        {
            TaskInfo ti = new Manager(new string[0]).SolveLine(new[] { "url=tcp://127.0.0.1:1/1", "dest=x.cea", "interval=last-hour" });
            DateTime now = DateTime.Now;
            DateTime hour = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0);
            Assert.Equal(EZpusobStahovani.FromToTime, ti.TypStahovani);
            Assert.Equal(hour, ti.time2);
            Assert.Equal(hour.AddHours(-1), ti.time1);
        }

        /// <summary>
        /// time-adjust=&lt;tolerance&gt;: a clock 30 s off is left alone with a 60 s tolerance (the
        /// "Device time" line prints the device's clock, 30 s ahead) and set to the PC's UTC with a 5 s one.
        /// </summary>
        [Fact]
        public void DeviceEGet_TimeAdjust_SetsClockOnlyPastTolerance()
        {
            var device = new StandIn(0, DateTime.UtcNow);
            device.ClockOffset = TimeSpan.FromSeconds(30);
            device.Start();
            TextWriter console = Console.Out;
            var printed = new StringWriter();
            try
            {
                Console.SetOut(printed);
                var m = new Manager(new[] { Url(device), "time-adjust=60" });
                Console.SetOut(console);
                Assert.Equal(0, m.Result);
                Assert.Equal(30, device.ClockOffset.TotalSeconds, 0);
                string line = printed.ToString().Split('\n').First(l => l.StartsWith(Resources.GlobalTR.DeviceTime + ":"));
                Assert.Equal(DateTime.Now.AddSeconds(30), DateTime.Parse(line.Split('\t').Last().Trim(), CultureInfo.CurrentCulture), TimeSpan.FromSeconds(3));
                Assert.DoesNotContain("{0}", printed.ToString());

                m = new Manager(new[] { Url(device), "time-adjust=5" });
                Assert.Equal(0, m.Result);
                Assert.InRange(device.ClockOffset.TotalSeconds, -1, 1);
            }
            finally
            {
                Console.SetOut(console);
                device.Stop();
            }
        }

        /// <summary>
        /// locator-es=&lt;first&gt;-&lt;last&gt;: the range reaches the ES module, which lists only the devices
        /// inside it (3-6: address 5 on COM1, not 2 on COM1 nor 7 on COM2).
        /// </summary>
        [Fact]
        public void DeviceEGet_LocatorEs_ListsOnlyAddressesInRange()
        {
            var device = new StandIn(0, DateTime.UtcNow);
            device.Start();
            TextWriter console = Console.Out;
            var printed = new StringWriter();
            try
            {
                Console.SetOut(printed);
                var m = new Manager(new[] { Url(device), "locator-es=3-6" });
                Assert.Equal(0, m.Result);
                string[] found = printed.ToString().Split('\n').Where(l => l.StartsWith("COM")).Select(l => l.Split('(')[0].Trim()).ToArray();
                Assert.Equal(new[] { "COM1 " + Resources.GlobalTR.Address + " 5" }, found);
            }
            finally
            {
                Console.SetOut(console);
                device.Stop();
            }
        }

        /// <summary>
        /// The ES locator's request kept for the next reply (as C_UNI_Comm keeps it from the scan's
        /// start to its result): a reply listing more lines than the one before fills every line.
        /// </summary>
        [Fact]
        public void DeviceEGet_LocatorEs_KeptRequestTakesALongerReply()
        {
            var device = new StandIn(0, DateTime.UtcNow);
            device.EsSlaves = new[] { new[] { 2 } };
            device.Start();
            try
            {
                DeviceManager devM = Connect(device);
                var data = new QUADETOR.Structures.SMP.ESLocatorGet { Cmd = 1, Start = 1, Stop = 247 };
                Assert.NotNull(devM.GetData<QUADETOR.Structures.SMP.ESLocatorGet>(data));
                device.EsSlaves = new[] { new[] { 2, 5 }, new[] { 7 }, new int[0] };
                data.Cmd = 0;
                var found = devM.GetData<QUADETOR.Structures.SMP.ESLocatorGet>(data);
                devM.Disconnect(false);

                Assert.Equal(new[] { 2, 1, 0 }, found.TableI);
                Assert.Equal(7, found.Table[1, 0]);
            }
            finally
            {
                device.Stop();
            }
        }

        /// <summary>
        /// u=/p=: with the device's login set, the right PIN downloads, a wrong one ends with
        /// "no permission" (-10).
        /// </summary>
        [Fact]
        public void DeviceEGet_Login_WrongPinRefused()
        {
            var device = new StandIn(0, DateTime.UtcNow.AddMinutes(-5));
            device.LoginPin = StandIn.UserPin("admin", "1234");
            device.Start();
            try
            {
                var m = new Manager(new[] { Url(device), "dest=" + Path.Combine(dir, "pin.cea"), "-main", "u=admin", "p=1234" });
                Assert.Equal(0, m.Result);
                m = new Manager(new[] { Url(device), "dest=" + Path.Combine(dir, "pin2.cea"), "-main", "u=admin", "p=9999" });
                Assert.Equal(-10, m.Result);
                Assert.False(File.Exists(Path.Combine(dir, "pin2.cea")));
            }
            finally
            {
                device.Stop();
            }
        }

        /// <summary>
        /// config-send=&lt;file&gt;: a configuration saved from the device (its description and data
        /// images), changed and sent by e_get, is what the device gives back on the next read.
        /// </summary>
        [Fact]
        public void DeviceEGet_ConfigSend_WrittenAndReadBack()
        {
            var device = new StandIn(0, DateTime.UtcNow);
            device.Start();
            try
            {
                DeviceManager devM = Connect(device);
                UniversalConfigs uni = devM.uni;
                int ic = uni.GetConfIC("Setting");
                Assert.Equal(230f, uni.GetValue<float>(ic, "UNom"));
                uni.SetValue<float>(ic, "UNom", 400f);
                uni.SetValue<ushort>(ic, "CTRatio", (ushort)40);
                string file = Path.Combine(dir, "setting.cfg");
                File.WriteAllBytes(file, uni.GetConfigDescriptionBA().bytes.Concat(uni.GetConfigDataBA().bytes).ToArray());
                devM.Disconnect(false);

                var m = new Manager(new[] { Url(device), "config-send=" + file });
                Assert.Equal(0, m.Result);

                devM = Connect(device);
                Assert.Equal(400f, devM.uni.GetValue<float>(ic, "UNom"));
                Assert.Equal(40, devM.uni.GetValue<int>(ic, "CTRatio"));
                devM.Disconnect(false);
            }
            finally
            {
                device.Stop();
            }
        }

        /// <summary>
        /// A firmware image of a header and three blocks: signature 105 22 18 at 61, format 1 at 64,
        /// version at 70..71 (big-endian), hardware 0 at 75.
        /// </summary>
        string FirmwareFile(int version)
        {
            byte[] data = new byte[4096];
            for (int i = 1024; i < data.Length; i++)
                data[i] = (byte)(i * 7);
            data[61] = 105; data[62] = 22; data[63] = 18; data[64] = 1;
            data[70] = (byte)(version / 256); data[71] = (byte)(version % 256);
            string file = Path.Combine(dir, "fw_1.0.0." + version + ".frm");
            File.WriteAllBytes(file, data);
            return file;
        }

        /// <summary>
        /// UpgradeDevice (flash path) sends a newer image block by block; the device takes it and,
        /// after its restart, identifies with the version from the file.
        /// </summary>
        [Fact]
        public void DeviceEGet_FirmwareUpgrade_AcceptedAndNewVersionReported()
        {
            var device = new StandIn(0, DateTime.UtcNow);
            device.Start();
            try
            {
                DeviceManager devM = Connect(device);
                Assert.Equal(100, (int)devM.ident.SoftwareVersion);
                var up = new UpgradeDevice();
                up.Upgrade(devM, FirmwareFile(200), false, false);
                Assert.Equal(0, up.dp.Result);

                devM = Connect(device);
                Assert.Equal(200, (int)devM.ident.SoftwareVersion);
                devM.Disconnect(false);
            }
            finally
            {
                device.Stop();
            }
        }

        /// <summary>
        /// A block that arrives damaged fails the device's checksum check every time it is sent:
        /// the upgrade gives up (-3) and the device keeps its firmware.
        /// </summary>
        [Fact]
        public void DeviceEGet_FirmwareUpgrade_CorruptedBlockRefused()
        {
            var device = new StandIn(0, DateTime.UtcNow);
            device.CorruptBlock = 1;
            device.Start();
            try
            {
                DeviceManager devM = Connect(device);
                var up = new UpgradeDevice();
                up.Upgrade(devM, FirmwareFile(200), false, false);
                Assert.Equal(-3, up.dp.Result);
                Assert.Equal(8, device.RefusedBlocks);

                // The device is restarted by hand into its old firmware.
                device.BootMode = StandIn.EBootMode.Application;
                devM = Connect(device);
                Assert.Equal(100, (int)devM.ident.SoftwareVersion);
                devM.Disconnect(false);
            }
            finally
            {
                device.Stop();
            }
        }
    }
}
