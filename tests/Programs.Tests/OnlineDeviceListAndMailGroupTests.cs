/*
 * Drives Devices_Form through its menus and device table, and adds one service test for e-mail
 * groups. MenuItem finds a menu entry by name under MS_Main. Most tests fill the table directly
 * with FillDevices instead of going through the queue. The set-time test reads what the form sends
 * on the service's queue. The device-type test first round-trips the list through the shared
 * XmlSerializer, so the table is filled from deserialized data. Pump waits for the selection to
 * reach SlcDevice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Messaging;
using System.Windows.Forms;
using System.Xml.Serialization;
using Client;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures.SMP;
using Xunit;

namespace ENVIS.Tests.OnlineClient
{
    public partial class OnlineClientQueueTests
    {
        private static ToolStripMenuItem MenuItem(Devices_Form f, string menu, string item)
        {
            // When either name is missing, the lookup gives null and the cast or DropDownItems
            // access throws, so a renamed menu fails the test at once.
            return (ToolStripMenuItem)((ToolStripMenuItem)f.MS_Main.Items[menu]).DropDownItems[item];
        }

        /// <summary>Devices ▸ Add device with the URL field emptied: the client says the URL is not valid and goes on.</summary>
        [Fact]
        public void OnlineClient_AddDeviceWithEmptyUrl_SaysUrlIsNotValid()
        {
            ENVIS.Tests.WindowThread.Run(() =>
            {
                using (var f = new Devices_Form())
                {
                    f.Show();
                    // This is a Windows Forms Timer, so it ticks on the UI thread. That is needed
                    // because PerformClick below opens a modal dialog and does not return until
                    // the dialog closes, and the ticks still run inside the dialog's message loop.
                    var answer = new Timer { Interval = 100 };
                    answer.Tick += (s, e) =>
                    {
                        DeviceUrlForm dialog = Application.OpenForms.OfType<DeviceUrlForm>().FirstOrDefault();
                        if (dialog == null)
                            return;
                        // The timer is stopped before acting, so no second tick can touch the
                        // dialog while it closes.
                        answer.Stop();
                        dialog.TB_Url.Text = "";
                        dialog.BTN_OK.PerformClick();
                    };
                    answer.Start();
                    MenuItem(f, "MI_Devices", "MI_AddDevice").PerformClick();
                    // By the time PerformClick returns, the dialog is closed, so the timer is no
                    // longer needed.
                    answer.Dispose();

                    // The empty URL is formatted into the message, which shows the form checked
                    // the text it was actually given.
                    Assert.Equal(string.Format(Resources.GlobalTR.TheUrl0IsNotValid, ""), f.LBL_Message.Text);
                    f.Close();
                }
            });
        }

        /// <summary>Adjust time ▸ Set time sends the picked time as the device clock (SETTIME's SmpRTCTime).</summary>
        [Fact]
        public void OnlineClient_SetTime_SendsThePickedTimeAsTheDeviceClock()
        {
            using (MessageQueue service = MessageQueue.Create(ServiceQueue))
            {
                ENVIS.Tests.WindowThread.Run(() =>
                {
                    using (var f = new Devices_Form())
                    {
                        f.Show();
                        f.FillDevices(new List<AvailableDevice> { new AvailableDevice(new DeviceUrl("tcp://127.0.0.1:6292/1")) { DevIdentNmbr = 4 } });
                        f.DevicesPanel.DeviceTable.Rows[0].Selected = true;
                        // Selecting a row reaches SlcDevice only through the table's events, so
                        // the test pumps until the one device appears.
                        Assert.True(Pump(() => f.SlcDevice.Count == 1, 2000));
                        MenuItem(f, "MI_Operations", "MI_AdjustTime").PerformClick();
                        DateTime picked = new DateTime(2026, 3, 1, 12, 30, 15);
                        // The picker's value is set before the button is clicked, so the button
                        // sends this exact value.
                        f.AdjustForm.PANEL_AdjTime.DTP_Time.Value = picked;
                        f.AdjustForm.PANEL_AdjTime.BTN_SetTime.PerformClick();
                        f.AdjustForm.Close();

                        // The form may send other requests first, so requests are skipped until
                        // SETTIME. Each Receive still waits at most 5 s.
                        Msg set = ServiceReceive(service);
                        while (set.hd.Req != Requests.SETTIME)
                            set = ServiceReceive(service);
                        Assert.Equal(4, set.hd.Device);
                        // picked has no DateTimeKind, so ToUniversalTime treats it as local time.
                        // The test expects the device clock in UTC.
                        Assert.Equal(picked.ToUniversalTime(), set.bd.SmpRTCTime.deviceDateUTC);
                        f.Close();
                    }
                });
            }
        }

        /// <summary>The device list's refresh keeps the selected device selected (the first row, where Mono puts the current cell again).</summary>
        [Fact]
        public void OnlineClient_DeviceListRefresh_KeepsTheSelection()
        {
            ENVIS.Tests.WindowThread.Run(() =>
            {
                using (var f = new Devices_Form())
                {
                    f.Show();
                    var list = new List<AvailableDevice>
                    {
                        new AvailableDevice(new DeviceUrl("tcp://127.0.0.1:6293/1")) { DevIdentNmbr = 4 },
                        new AvailableDevice(new DeviceUrl("tcp://127.0.0.1:6294/1")) { DevIdentNmbr = 5 }
                    };
                    f.FillDevices(list);
                    // Setting the current cell selects row 0, which is the row whose selection
                    // must survive the refill.
                    f.DevicesPanel.DeviceTable.CurrentCell = f.DevicesPanel.DeviceTable.Rows[0].Cells[0];
                    Assert.True(Pump(() => f.SlcDevice.Count == 1, 2000));

                    // The same list is filled in again. The selection is expected to stay on row 0
                    // with SlcDevice still holding one entry, device 4.
                    f.FillDevices(list);
                    Application.DoEvents();

                    Assert.True(f.DevicesPanel.DeviceTable.Rows[0].Selected);
                    Assert.Equal(1, f.SlcDevice.Count);
                    Assert.Equal(4, f.SlcDevice.GetByIndex(0));
                    f.Close();
                }
            });
        }

        /// <summary>The device table names the type of a device the service identified, as its list arrives over the queue (XML).</summary>
        [Fact]
        public void OnlineClient_DeviceTable_NamesTheIdentifiedDeviceType()
        {
            var sent = new Msg { hd = new MsgHead { Req = Requests.GETDEVICELIST }, bd = new MsgBody() };
            sent.bd.ListAvailableDevice = new List<AvailableDevice>
            {
                new AvailableDevice(new DeviceUrl("tcp://127.0.0.1:6295/1")) { DevIdentNmbr = 4, Identify = new SmpIdentify { DeviceNo = 666, Identifycation = CIdentification.SMQ } }
            };
            // The list is serialized and read back, so the table is filled from data that has
            // passed through XML, as it would over the queue.
            var stream = new MemoryStream();
            x.Serialize(stream, sent);
            stream.Position = 0;
            Msg received = (Msg)x.Deserialize(stream);

            ENVIS.Tests.WindowThread.Run(() =>
            {
                using (var f = new Devices_Form())
                {
                    f.Show();
                    f.FillDevices(received.bd.ListAvailableDevice);
                    // The expected text is what the table must show for this identification after
                    // the round trip.
                    Assert.Equal("SMPQ44 U 400 X/5A N N N", f.DevicesPanel.DeviceTable.Rows[0].Cells["DevType"].Value);
                    f.Close();
                }
            });
        }
    }
}

namespace ENVIS.Tests.OnlineService
{
    public partial class OnlineServiceTests
    {
        /// <summary>
        /// An e-mail group as the settings' group editor makes it (parameterless constructor, then its name and
        /// addresses) goes to the service (MAILGROUPSETTING), which keeps it with its addresses.
        /// </summary>
        [Fact]
        public void OnlineService_MailGroupFromTheEditor_IsKeptWithItsAddresses()
        {
            // The group is built as the group editor builds it: parameterless constructor, then
            // name, then addresses.
            var group = new EmailGroupS { EmailGroup = "Ops" };
            group.MailList.Add(new Email("ops@plant.example"));

            // Here f is the OnlineServiceTests fixture's queue partner, not a form.
            f.Send("MAILGROUPSETTING", 0, new MsgBody { ListEmailGroups = new List<EmailGroupS> { group } });
            DateTime end = DateTime.Now.AddSeconds(10);
            // The test polls the service for up to 10 s until it holds a group, so GETMAILGROUPS
            // cannot overtake the setting.
            while (DateTime.Now < end && f.Service.SendMail.GetMailGroups().Count == 0)
                System.Threading.Thread.Sleep(50);
            f.Send("GETMAILGROUPS", 0);
            Msg r = f.Receive("GETMAILGROUPS");

            Assert.NotNull(r);
            EmailGroupS kept = Assert.Single(r.bd.ListEmailGroups);
            Assert.Equal("Ops", kept.EmailGroup);
            // The address is expected back through MailListString, not only as Email objects.
            Assert.Equal(new[] { "ops@plant.example" }, kept.MailListString);
        }
    }
}
