/*
 * Tests the online client's request/answer path by having the test itself act as the service, with
 * no running service behind it. The constructor points MSMQ_STANDIN_DIR at a fresh temporary
 * folder, so every queue a test makes lives there, and Dispose removes the folder. WithClient
 * creates the service's queue, opens a queues client whose callback collects handed-on answers
 * under a lock, runs the job, and always closes the client. ServiceReceive and ServiceAnswer use
 * one shared XmlSerializer, and the answer goes back with the request's own head, so msgID and
 * Qname pair it with its request. Answers arrive on another thread, so the tests poll with
 * WaitFor, while the window tests pump Devices_Form's events themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Messaging;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Client;
using QUADETOR.Communication;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using Xunit;
using Message = System.Messaging.Message;

namespace ENVIS.Tests.OnlineClient
{
    /// <summary>
    /// The online client's request/answer path over the queue stand-in (a private folder per test
    /// class through MSMQ_STANDIN_DIR); the test plays the service's side as ENVIS.Online's MessageQueues does:
    /// it reads the request from the service's queue and answers on the client's queue with the same head.
    /// </summary>
    public partial class OnlineClientQueueTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder, and queues
        /// from one test never reach another.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "OnlineClientTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Shared by both directions and by the other partial files. Requests and answers must both
        /// be serialized as Msg, or Deserialize fails on the body.
        /// </summary>
        private static readonly XmlSerializer x = new XmlSerializer(typeof(Msg));
        /// <summary>
        /// This queue is created only inside WithClient and the window tests. Tests that leave it
        /// absent rely on the client finding no service.
        /// </summary>
        private const string ServiceQueue = @".\Private$\ENVIS_Online_2_5_Service";

        public OnlineClientQueueTests()
        {
            // The variable is process-wide and is set before any queue is created in the test, so
            // the client's queues and the test's own queues resolve to the same folder.
            Environment.SetEnvironmentVariable("MSMQ_STANDIN_DIR", dir);
        }

        public void Dispose()
        {
            // Cleanup is best effort: a folder that is still held or already gone is swallowed, so
            // Dispose never fails a test.
            try { Directory.Delete(dir, true); } catch { }
        }

        /// <summary>The service's side: the next request on its queue.</summary>
        private static Msg ServiceReceive(MessageQueue q)
        {
            // The 5-second Receive throws MessageQueueException when nothing arrives, so a request
            // the client never sent fails the test here instead of hanging it.
            Message m = q.Receive(TimeSpan.FromSeconds(5));
            return (Msg)x.Deserialize(m.BodyStream);
        }

        /// <summary>The service's side: an answer on the client's queue, as MessageQueues.SerializeAndSend sends it.</summary>
        private static void ServiceAnswer(Msg Ms)
        {
            Message msg = new Message();
            x.Serialize(msg.BodyStream, Ms);
            msg.Label = "Reply";
            // The reply queue comes from the head's Qname, which the client filled in. For
            // example, a Qname of Q1 yields ".\private$\Q1".
            using (var q = new MessageQueue(string.Format(@".\private$\{0}", Ms.hd.Qname)))
                q.Send(msg);
        }

        /// <summary>The service's queue and an open client (queues) that collects the answers it hands on; the client closed after the job.</summary>
        private static void WithClient(Action<MessageQueue, queues, List<Msg>> job)
        {
            using (MessageQueue service = MessageQueue.Create(ServiceQueue))
            {
                var received = new List<Msg>();
                // The callback runs on the client's receiving thread, not the test thread, so
                // every read of received also takes this lock.
                var q = new queues(m => { lock (received) received.Add(m); });
                q.Open();
                try
                {
                    job(service, q, received);
                }
                finally
                {
                    // This runs in finally, so a failed assertion still closes the client before
                    // the service queue is disposed.
                    q.Close();
                }
            }
        }

        private static bool WaitFor(Func<bool> c, int ms)
        {
            // The condition is checked every 20 ms and once more after the deadline, so a
            // condition met during the last sleep still returns true.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                if (c()) return true;
                Thread.Sleep(20);
            }
            return c();
        }

        [Fact]
        public void OnlineClient_RequestSentAndItsAnswerPaired_SecondAnswerDropped()
        {
            WithClient((service, q, received) =>
            {
                // Send returns the ID it writes into the head's msgID. Here 7 is the device
                // number, which reaches the head's Device field.
                int id = q.Send(Requests.GETDEVICELIST, 7);
                Msg req = ServiceReceive(service);
                Assert.Equal(id, req.hd.msgID);
                Assert.Equal(Requests.GETDEVICELIST, req.hd.Req);
                Assert.Equal(7, req.hd.Device);
                Assert.Equal(q.Qname, req.hd.Qname);

                // Only the body is filled in. The head is echoed unchanged, so the answer carries
                // the request's msgID and Qname.
                req.bd.ListAvailableDevice = new List<AvailableDevice> { new AvailableDevice(new DeviceUrl("tcp://127.0.0.1:5790/1")) };
                ServiceAnswer(req);
                Assert.True(WaitFor(() => { lock (received) return received.Count == 1; }, 5000));
                Assert.Equal(id, received[0].hd.msgID);
                // Port 5790 is read from the URL after the XML round trip, which shows the device
                // list survives serialization.
                Assert.Equal(5790, received[0].bd.ListAvailableDevice[0].DeviceUrl.Tcp_Port);

                // A second answer with the same ID (as ADDDEVICE's answer after identifying) finds no
                // request waiting any more and is dropped.
                ServiceAnswer(req);
                // A fixed wait is used because the test is checking that nothing arrives, and
                // WaitFor cannot prove an absence.
                Thread.Sleep(500);
                lock (received) Assert.Single(received);
            });
        }

        [Fact]
        public void OnlineClient_UnansweredPresenceCheckExpires_LateAnswerDropped()
        {
            WithClient((service, q, received) =>
            {
                // The GETVERSION ID is kept so the test can later check that its answer, and no
                // other, is the one handed on.
                int other = q.Send(Requests.GETVERSION);
                q.Send(Requests.AREYOUTHERE);
                Msg version = ServiceReceive(service);
                Msg presence = ServiceReceive(service);
                // Right after sending, neither request has waited long enough to expire, so the
                // list is empty.
                Assert.Empty(q.RemoveExpired());

                // AREYOUTHERE waits 5 s; a request without a timeout (GETVERSION) waits on.
                Thread.Sleep(5300);
                // After 5.3 s, only AREYOUTHERE has passed its wait. RemoveExpired returns the Req
                // names of the requests it dropped.
                Assert.Equal(new[] { Requests.AREYOUTHERE }, q.RemoveExpired());

                // The presence answer comes first and finds no request any more, so it is dropped;
                // the version answer that follows is still paired.
                ServiceAnswer(presence);
                ServiceAnswer(version);
                Assert.True(WaitFor(() => { lock (received) return received.Count == 1; }, 5000));
                // The extra 300 ms gives a wrongly paired presence answer time to show up before
                // the count is checked.
                Thread.Sleep(300);
                lock (received)
                {
                    Assert.Single(received);
                    Assert.Equal(other, received[0].hd.msgID);
                }
            });
        }

        [Fact]
        public void OnlineClient_ErrorAnswerHandedOnWhateverItsID()
        {
            WithClient((service, q, received) =>
            {
                q.Send(Requests.IDENTIFY, 0);
                Msg req = ServiceReceive(service);
                // The service answers an unknown device's request with ERROR (its own ServiceMessage).
                req.hd.Req = Requests.ERROR;
                // The msgID -5 matches no request the client sent. The test expects an ERROR
                // answer to be handed on anyway.
                req.hd.msgID = -5;
                req.bd.ServiceMessage = "Device not selected";
                ServiceAnswer(req);
                Assert.True(WaitFor(() => { lock (received) return received.Count == 1; }, 5000));
                Assert.Equal("Device not selected", received[0].bd.ServiceMessage);
            });
        }

        [Fact]
        public void OnlineClient_SendWithoutServiceQueue_GivesMinusOneAndLeavesNoRequestWaiting()
        {
            // The client is opened without WithClient, so the service queue is never created in
            // this test's folder.
            var q = new queues(m => { });
            q.Open();
            try
            {
                Assert.False(q.ServiceQueueExists());
                // The test expects -1 when the service queue is missing, and Pairing.Reply then
                // reports that no request was kept waiting under that name.
                Assert.Equal(-1, q.Send("OnlineClientTest_NoService"));
                Assert.False(q.Pairing.Reply("OnlineClientTest_NoService"));
            }
            finally
            {
                q.Close();
            }
        }

        [Fact]
        public void OnlineClient_MainWindowWithoutService_SaysItCantBeReached()
        {
            // The form runs on WindowThread. A single DoEvents lets its show-time handlers run
            // before the label and menu state are checked.
            ENVIS.Tests.WindowThread.Run(() =>
            {
                using (var f = new Devices_Form())
                {
                    f.Show();
                    Application.DoEvents();
                    Assert.False(f.ServiceFound);
                    Assert.Equal(string.Format(Client.Resources.Translation.ServiceCannotBeReached, Devices_Form.ServiceName), f.LBL_Service.Text);
                    Assert.False(f.TS_Devices.Enabled);
                    f.Close();
                }
            });
        }

        [Fact]
        public void OnlineClient_MainWindowFindsServiceAndListsItsDevices()
        {
            // The service queue is created before the form opens, so the form's first presence
            // check can find it.
            using (MessageQueue service = MessageQueue.Create(ServiceQueue))
            {
                ENVIS.Tests.WindowThread.Run(() =>
                {
                    using (var f = new Devices_Form())
                    {
                        f.Show();
                        // The service's side: presence, version, device list, as ENVIS.Online's Work answers them.
                        var served = new List<string>();
                        // The thread is a background thread, so a stuck Receive cannot keep the
                        // process alive. It stops after three requests, or when Receive times out
                        // and throws.
                        var serving = new Thread(() =>
                        {
                            try
                            {
                                while (served.Count < 3)
                                {
                                    Msg m = ServiceReceive(service);
                                    served.Add(m.hd.Req);
                                    // GETVERSION gets a new body with the version text, and
                                    // GETDEVICELIST gets one device. AREYOUTHERE is echoed
                                    // unchanged.
                                    if (m.hd.Req == Requests.GETVERSION)
                                        m.bd = new MsgBody { VersionInfoString = "ENVIS.Online rev. test" };
                                    else if (m.hd.Req == Requests.GETDEVICELIST)
                                        m.bd.ListAvailableDevice = new List<AvailableDevice> { new AvailableDevice(new DeviceUrl("tcp://127.0.0.1:5791/3")) { DevIdentNmbr = 4 } };
                                    ServiceAnswer(m);
                                }
                            }
                            catch (MessageQueueException) { }
                        }) { IsBackground = true };
                        serving.Start();
                        DateTime end = DateTime.Now.AddSeconds(10);
                        // The UI is pumped for up to 10 s until both the version and one table row
                        // have arrived, because the answers reach the form through its message
                        // loop.
                        while (DateTime.Now < end && !(f.ServiceVersion != null && f.DevicesPanel.DeviceTable.Rows.Count == 1))
                        {
                            Application.DoEvents();
                            Thread.Sleep(20);
                        }
                        Assert.Equal(new[] { Requests.AREYOUTHERE, Requests.GETVERSION, Requests.GETDEVICELIST }, served.Take(3));
                        Assert.True(f.ServiceFound);
                        Assert.Equal(string.Format(Client.Resources.Translation.ServiceFound, "ENVIS.Online rev. test"), f.LBL_Service.Text);
                        DataGridViewRow row = f.DevicesPanel.DeviceTable.Rows[0];
                        // DevIdentNmbr 4 shows as "4". The location keeps host and port but drops
                        // the "/3" part of the URL.
                        Assert.Equal("4", row.Cells["DeviceID"].Value);
                        Assert.Equal("127.0.0.1:5791", row.Cells["DeviceLoc"].Value);
                        Assert.Equal("Unlicensed", row.Cells["Lic"].Value);
                        f.Close();
                    }
                });
            }
        }
    }
}
