using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Messaging;
using System.Xml.Serialization;
using DeviceStandIn;
using ENVIS.Online;
using QUADETOR.Communication;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures;
using Xunit;

namespace ENVIS.Tests.OnlineService
{
    /// <summary>
    /// The online service engine (ENVIS.Online) run in this process as its host runs it: Run() loads the
    /// (empty) configuration from a temporary folder and listens on its queue in the queue stand-in,
    /// whose folder is also temporary. Requests go through that queue as the client sends them.
    /// </summary>
    public sealed class OnlineServiceFixture : IDisposable
    {
        public const string ReplyQueueName = "onlineservicetests";
        static readonly XmlSerializer Xml = new XmlSerializer(typeof(Msg));
        readonly string dir;
        readonly List<StandIn> devices = new List<StandIn>();
        public ServiceMainThread Service { get; }
        readonly MessageQueue replies;

        public OnlineServiceFixture()
        {
            dir = Path.Combine(Path.GetTempPath(), "OnlineServiceTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("MSMQ_STANDIN_DIR", Path.Combine(dir, "queues"));
            Service = new ServiceMainThread();
            Service.ConfigsFolderName = Path.Combine(dir, "Configs") + Path.DirectorySeparatorChar;
            Service.ReportsFolderName = Path.Combine(dir, "Reports");
            Service.TempFolderName = Path.Combine(dir, "Temp");
            Assert.True(Service.Run());
            string path = @".\private$\" + ReplyQueueName;
            replies = MessageQueue.Exists(path) ? new MessageQueue(path) : MessageQueue.Create(path);
        }

        /// <summary>A device stand-in on a free loopback port; stopped with the fixture.</summary>
        public StandIn StartDevice()
        {
            var d = new StandIn(0, DateTime.UtcNow.AddMinutes(-5));
            d.Start();
            devices.Add(d);
            return d;
        }

        public void Send(string req, int device, MsgBody body = null, string qname = ReplyQueueName)
        {
            var m = new Msg { hd = new MsgHead { Qname = qname, Req = req, Device = device }, bd = body ?? new MsgBody() };
            var message = new Message();
            Xml.Serialize(message.BodyStream, m);
            using (var q = new MessageQueue(@".\private$\ENVIS_Online_2_5_Service"))
                q.Send(message);
        }

        /// <summary>The next reply named <paramref name="req"/> within the timeout (others are skipped), or null.</summary>
        public Msg Receive(string req, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                Message r;
                try { r = replies.Receive(TimeSpan.FromMilliseconds(200)); }
                catch (MessageQueueException) { continue; }
                var m = (Msg)Xml.Deserialize(r.BodyStream);
                if (m.hd.Req == req)
                    return m;
            }
            return null;
        }

        /// <summary>ADDDEVICE for the stand-in; returns the device ID the service gave it, once identified.</summary>
        public int AddDevice(StandIn d)
        {
            Send("ADDDEVICE", 0, new MsgBody { AvailableDevice = new AvailableDevice(new DeviceUrl("tcp://127.0.0.1:" + d.Port + "/1")) });
            Msg first = Receive("ADDDEVICE");
            Assert.NotNull(first);
            Msg identified = Receive("ADDDEVICE");
            Assert.NotNull(identified);
            return identified.hd.Device;
        }

        public void Dispose()
        {
            try { Service.CloseAll(); } catch { }
            foreach (var d in devices)
                d.Stop();
            replies.Close();
            try { Directory.Delete(dir, true); } catch { }
        }
    }

    public partial class OnlineServiceTests : IClassFixture<OnlineServiceFixture>
    {
        readonly OnlineServiceFixture f;

        public OnlineServiceTests(OnlineServiceFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void OnlineService_AddDevice_ThenDeviceListNamesIt()
        {
            StandIn d = f.StartDevice();
            int id = f.AddDevice(d);

            f.Send("GETDEVICELIST", 0);
            Msg list = f.Receive("GETDEVICELIST");

            Assert.NotNull(list);
            AvailableDevice dev = list.bd.ListAvailableDevice.Single(a => a.DevIdentNmbr == id);
            Assert.Contains(":" + d.Port + "/", dev.DeviceUrl.UrlString);
        }

        [Fact]
        public void OnlineService_Identify_ReadsTheDevice()
        {
            StandIn d = f.StartDevice();
            int id = f.AddDevice(d);

            f.Send("IDENTIFY", id);
            Msg r = f.Receive("IDENTIFY");

            Assert.NotNull(r);
            Assert.Equal(Resources.GlobalTR.DeviceIdentified, r.bd.ServiceMessage);
            Assert.Equal(d.Identify.DeviceNo, f.Service.DevList.GetDevMgr(id).ident.DeviceNo);
        }

        [Fact]
        public void OnlineService_LicenceKey_IsRefusedAndNothingIsLicensed()
        {
            StandIn d = f.StartDevice();
            int id = f.AddDevice(d);

            f.Send("LICENSES_ADDKEYS", 0, new MsgBody { ListByteArray = new List<byte[]> { new byte[] { 1, 2, 3, 4 } } });
            Msg r = f.Receive("LICENSES_ADDKEYS");

            Assert.NotNull(r);
            Assert.Equal(Resources.GlobalTR.NoLicense, r.bd.String);
            Assert.Equal(0, r.bd.ListAvailableDevice.Single(a => a.DevIdentNmbr == id).Licensed);
            Assert.False(f.Service.LicDevManage.isLicensedNew(f.Service.DevList.GetDevMgr(id)));
        }

        /// <summary>
        /// Two clients in turn, each with its own reply queue: each gets its reply, and a reply client A
        /// has not read yet is still there after one went to client B.
        /// </summary>
        [Fact]
        public void OnlineService_TwoClients_EachGetsItsReplies()
        {
            string a = OnlineServiceFixture.ReplyQueueName + "_a", b = OnlineServiceFixture.ReplyQueueName + "_b";
            Func<MessageQueue, Message> get = q =>
            {
                try { return q.Receive(TimeSpan.FromSeconds(30)); }
                catch (MessageQueueException) { return null; }
            };
            using (MessageQueue qa = MessageQueue.Create(@".\private$\" + a))
            using (MessageQueue qb = MessageQueue.Create(@".\private$\" + b))
            {
                f.Send("GETDEVICELIST", 0, null, a);
                Message unread = get(qa);
                Assert.NotNull(unread);
                qa.Send(unread); // not read by client A yet
                f.Send("GETDEVICELIST", 0, null, b);
                Assert.NotNull(get(qb));
                f.Send("GETDEVICELIST", 0, null, a);
                System.Threading.Thread.Sleep(2000);
                Assert.NotNull(get(qa));
                Assert.NotNull(get(qa));
            }
        }

        [Fact]
        public void OnlineService_UnknownDeviceRequest_IsAnsweredWithError()
        {
            StandIn d = f.StartDevice();
            int id = f.AddDevice(d);

            f.Send("NOSUCHREQUEST", id);
            Msg r = f.Receive("ERROR");

            Assert.NotNull(r);
            Assert.Equal(Resources.GlobalTR.ThisKindOfRequestIsNotAvailableUnknownRequest, r.bd.ServiceMessage);
        }

        /// <summary>SNMP integers and counters of 128 or more get their leading zero byte (BER: the top bit is the sign).</summary>
        [Fact]
        public void OnlineService_SnmpInteger200_HasLeadingZero()
        {
            var data = new List<byte>();
            SNMPLogic.instance.AddInt32(data, 200);
            SNMPLogic.instance.AddCounter32(data, 200);
            Assert.Equal(new byte[] { 0x02, 0x02, 0x00, 0xC8, 0x41, 0x02, 0x00, 0xC8 }, data.ToArray());
        }

        /// <summary>GETTIME of a universal device gives the time zone of its General group (GMT+2 kept as 14), not its summer-time flag.</summary>
        [Fact]
        public void OnlineService_GetTime_GivesTheUniTimeZone()
        {
            int id = f.AddDevice(f.StartDevice());
            UniversalConfigs uni = f.Service.DevList.GetDevMgr(id).uni;
            int ic = uni.GetConfIC("General");
            foreach (var item in new[] { Tuple.Create("TimeZone", (byte)14), Tuple.Create("SummerTime", (byte)1) })
                uni.GetConfBeIC(ic).lDataInfo.Add(new UniversalConfigs.InfoData(item.Item1, (byte)ic, (byte)UniversalConfigs.Etyp.ET_u8, 0, 1) { val = item.Item2 });

            f.Send("GETTIME", id);
            Msg r = f.Receive("GETTIME");

            Assert.NotNull(r);
            Assert.Equal(14, r.bd.SmpConfig.TimeZone);
        }

        /// <summary>DEVICE_DISCONNECT stops the device's check, which would otherwise connect the device again.</summary>
        [Fact]
        public void OnlineService_Disconnect_StopsTheDeviceCheck()
        {
            int id = f.AddDevice(f.StartDevice());
            f.Send("DEVMAINTENANCE_SET", id, new MsgBody { DeviceStatus = new DeviceStatus { Enabled = true, Period = 60 } });
            Assert.NotNull(f.Receive("DEVMAINTENANCE_SET"));

            f.Send("DEVICE_DISCONNECT", id, new MsgBody { ListInt = new List<int> { id } });
            Assert.NotNull(f.Receive("DEVICE_DISCONNECT"));

            Assert.False(f.Service.DevStatusTesting.isEnabled(id));
        }

        /// <summary>DEVICE_DISCONNECT leaves a disabled time sync of the device disabled.</summary>
        [Fact]
        public void OnlineService_Disconnect_KeepsADisabledTimeSyncDisabled()
        {
            int id = f.AddDevice(f.StartDevice());
            f.Send("DEVMAINTENANCE_SET", id, new MsgBody { TimeSync = new TimeSync { RepTime = 24, Enabled = false } });
            Assert.NotNull(f.Receive("DEVMAINTENANCE_SET"));

            f.Send("DEVICE_DISCONNECT", id, new MsgBody { ListInt = new List<int> { id } });
            Assert.NotNull(f.Receive("DEVICE_DISCONNECT"));

            Assert.False(f.Service.TimeSyncOps.isEnabled(id));
        }

        /// <summary>The database-settings loop (DB.xml listing one database) runs again when started after a stop.</summary>
        [Fact]
        public void OnlineService_DBSettingsLoop_StartsAgainAfterStop()
        {
            string fn = f.Service.ConfigsFolderName + "DB.xml";
            using (FileStream fs = File.Create(fn))
                new XmlSerializer(typeof(List<ToDB>)).Serialize(fs, new List<ToDB> { new ToDB("127.0.0.1", "envis", "", "") });
            var db = new DBSettings(f.Service);
            File.Delete(fn);

            db.StartRefreshLoop();
            db.StopRefreshLoop();
            db.StartRefreshLoop();

            Assert.True(db.IsRunning);
            db.StopRefreshLoop();
        }
    }
}
