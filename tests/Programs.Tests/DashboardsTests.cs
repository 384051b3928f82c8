/*
 * Drives the two dashboard programs through their private fields and handlers, reached by
 * reflection on a window thread from WindowThread.Run, with StandIn devices listening on loopback.
 * Each test starts its own StandIn and works the UI as a user would, by setting editors and
 * calling click handlers. It pumps messages with Pump until the background work ends, then checks
 * the files, device state or registry values left behind. MainRows counts a .cea's main-archive
 * rows through FileDataSource, and Join merges two files with CEAManager.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DashBoard;
using DashBoard3;
using DeviceStandIn;
using Device = DashBoard3.Device;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Communication;
using QUADETOR.Lib;
using Xunit;

namespace ENVIS.Tests.Dashboards
{
    /// <summary>
    /// The dashboards' jobs against the device stand-in on loopback, through their own classes:
    /// DashBoard connects and downloads the archives into a .cea with its CSV beside it;
    /// DashBoard3 downloads per device and its CEA manager joins files into one.
    /// </summary>
    public class DashboardsJobTests
    {
        /// <summary>
        /// Reads an instance field of the object's runtime type, public or not. For an unknown name
        /// GetField returns null, so the call fails with NullReferenceException.
        /// </summary>
        internal static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Writes a field the same way. Connect uses it to give the form a device manager, as the
        /// connect dialog would.
        /// </summary>
        static void SetField(object o, string name, object value)
        {
            o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).SetValue(o, value);
        }

        /// <summary>
        /// Invokes an instance method by name with the given arguments and returns its boxed
        /// result, or null for a void method. An overloaded name makes GetMethod throw
        /// AmbiguousMatchException.
        /// </summary>
        internal static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>Pumps the window thread's messages until done() or the timeout.</summary>
        internal static bool Pump(Func<bool> done, int seconds)
        {
            // DoEvents runs queued window messages on this thread, so WinForms timers and worker
            // completion handlers can act while the test waits. With 60 seconds and 20 ms sleeps,
            // that is roughly 3000 checks.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        internal static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "envis_dash_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// This is the shorthand for callers that do not need the record count.
        /// </summary>
        static int MainRows(string cea)
        {
            int records;
            return MainRows(cea, out records);
        }

        /// <summary>The main-archive rows of all records of a .cea and the number of its records.</summary>
        internal static int MainRows(string cea, out int records)
        {
            // The source is opened with no worker. A file that cannot be opened fails the test,
            // naming its path.
            var ds = new FileDataSource(cea);
            Assert.True(ds.Init((BackgroundWorker)null), "cannot open " + cea);
            int n = 0;
            // Rows of archive 0 are counted for each record and summed. For example, two records
            // with 20 and 40 rows give 60, with records set to 2.
            SmpMeasNameDB[] recs = ds.GetRecords((SmpObjectDB)null);
            records = recs.Length;
            foreach (SmpMeasNameDB rec in recs)
                using (var rows = ds.GetRows(rec, new ArchDescriptionDB(0, rec.identifyDB), null, ds.DefaultSession, 0, false))
                    n += rows.Cast<object>().Count();
            // The source is closed before returning, and callers delete the folder later.
            ds.Close();
            return n;
        }

        /// <summary>The dashboard's device manager assigned the stand-in (as the connect dialog does) and TestConnect passed.</summary>
        internal static DeviceManager Connect(DashboardForm f, StandIn device)
        {
            // The manager is built with the business services and facade, the form as its owner,
            // and the two strings as given.
            var devM = new DeviceManager(ENVIS.Business.ServiceFacade.serviceBll.deviceOperation, EnvisFacade.GetMRetisBll, ENVIS.Business.ServiceFacade.serviceBll, EnvisFacade.Instance, f, "QUADETOR-Lib", "2.5.24.17692");
            // The device URL is built from the StandIn's port on loopback.
            devM.AssignDevice(new DeviceUrl("tcp://127.0.0.1:" + device.Port + "/1"));
            SetField(f, "devM", devM);
            // TestConnect must return true, or the test stops here.
            Assert.True((bool)Call(f, "TestConnect"));
            return devM;
        }

        [Fact]
        public void Dashboards_DashBoard_ConnectsAndDownloadsArchiveIntoCeaAndCsv() { WindowThread.Run(DashBoard_Download_); }

        void DashBoard_Download_()
        {
            string dir = NewDir();
            var device = new StandIn(0, DateTime.UtcNow.AddMinutes(-30));
            device.Start();
            DashboardForm f = null;
            try
            {
                f = new DashboardForm();
                Connect(f, device);
                // The title starts with "Dashboard - StandIn/" once the form has taken the device.
                Assert.StartsWith("Dashboard - StandIn/", f.Text);

                Field<DevExpress.XtraEditors.ButtonEdit>(f, "bPath").Text = dir;
                Field<DevExpress.XtraEditors.ComboBoxEdit>(f, "cFileName").Text = "%O_%R_%N";
                // The start time is an hour back, earlier than the StandIn's 30 minutes of
                // history. With chkNow on, the download runs up to now and takes the whole
                // archive.
                Field<DevExpress.XtraEditors.DateEdit>(f, "dStartTime").DateTime = DateTime.Now.AddHours(-1);
                Field<DevExpress.XtraEditors.CheckEdit>(f, "chkNow").Checked = true;
                // The handler is called with a null sender, as a click would call it. The download
                // then runs on without blocking, which is why the test pumps below.
                Call(f, "bDownload_Click_1", null, EventArgs.Empty);

                // the default name pattern: object, record and device number
                string cea = Path.Combine(dir, "StandIn_Loopback_666.cea"), csv = Path.Combine(dir, "StandIn_Loopback_666.CSV");
                // The wait lasts up to 60 s, until the CSV is non-empty and the Download button is
                // enabled again, which marks the end. On failure the message lists the folder's
                // files, the progress text and the download result.
                Assert.True(Pump(() => File.Exists(csv) && new FileInfo(csv).Length > 0 && Field<DevExpress.XtraEditors.SimpleButton>(f, "bDownload").Enabled, 60), "no CSV: " + string.Join(" ", Directory.GetFiles(dir)) + " | " + Field<DevExpress.XtraEditors.LabelControl>(f, "lProgress").Text + " | " + Field<DeviceManager>(f, "devM").dowMan.Result);
                // A further half second passes before the .cea is opened for counting.
                Thread.Sleep(500);
                int rows = MainRows(cea);
                // Thirty minutes of history at one main record a minute gives about 30 rows; the
                // bound of 25 leaves room at the edges.
                Assert.True(rows >= 25, "rows " + rows);
                string[] lines = File.ReadAllLines(csv);
                // the title line, the unit line, then one line per main-archive record
                Assert.StartsWith("Datum a čas,U L1,", lines[0]);
                // There are two header lines plus one line per row, so 30 rows give 32 lines.
                Assert.Equal(rows + 2, lines.Length);
                // A data row must have as many comma-separated fields as the title line.
                Assert.Equal(lines[0].Split(',').Length, lines[2].Split(',').Length);
                string[] head = lines[0].Split(','), row = lines[2].Split(',');
                // Each listed column must hold a value in the first data row. A column missing
                // from the title gives index -1, and the lookup throws.
                foreach (string col in new[] { "U L1", "I L1", "Freq", "THD U1", "P1" })
                    Assert.NotEqual("", row[Array.IndexOf(head, col)]);
            }
            finally
            {
                if (f != null)
                    f.Dispose();
                device.Stop();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>Archive Download with "Now" off: only the records from the start time to the end time are fetched.</summary>
        [Fact]
        public void Dashboards_DashBoard_DownloadKeepsToStartAndEndTime() { WindowThread.Run(DashBoard_FromTo_); }

        void DashBoard_FromTo_()
        {
            string dir = NewDir();
            var device = new StandIn(0, DateTime.UtcNow.AddMinutes(-30));
            device.Start();
            DashboardForm f = null;
            try
            {
                f = new DashboardForm();
                Connect(f, device);

                Field<DevExpress.XtraEditors.ButtonEdit>(f, "bPath").Text = dir;
                // A fixed name with no pattern, so the files are range.cea and range.CSV.
                Field<DevExpress.XtraEditors.ComboBoxEdit>(f, "cFileName").Text = "range";
                // The window runs from 25 to 15 minutes ago, inside the history that begins 30
                // minutes back.
                DateTime from = DateTime.Now.AddMinutes(-25), to = DateTime.Now.AddMinutes(-15);
                Field<DevExpress.XtraEditors.DateEdit>(f, "dStartTime").DateTime = from;
                // With chkNow unchecked, dEndTime becomes the end of the download.
                Field<DevExpress.XtraEditors.CheckEdit>(f, "chkNow").Checked = false;
                Field<DevExpress.XtraEditors.DateEdit>(f, "dEndTime").DateTime = to;
                Call(f, "bDownload_Click_1", null, EventArgs.Empty);

                string cea = Path.Combine(dir, "range.cea"), csv = Path.Combine(dir, "range.CSV");
                Assert.True(Pump(() => File.Exists(csv) && Field<DevExpress.XtraEditors.SimpleButton>(f, "bDownload").Enabled, 60), "no CSV: " + Field<DeviceManager>(f, "devM").dowMan.Result);
                Thread.Sleep(500);
                // one main record a minute: 10 minutes give 10 (or 11) records, not the archive's 30
                Assert.InRange(MainRows(cea), 9, 11);
            }
            finally
            {
                if (f != null)
                    f.Dispose();
                device.Stop();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>Config tab, "Set Time, Set Config, Erase Archive": the configuration goes back to the device and its clock is set to UTC.</summary>
        [Fact]
        public void Dashboards_DashBoard_SetConfigSetsDeviceClock() { WindowThread.Run(DashBoard_SetConfig_); }

        void DashBoard_SetConfig_()
        {
            var device = new StandIn(0, DateTime.UtcNow.AddMinutes(-5));
            // The device clock starts two hours off. After SetConfig its offset must be within 30
            // s of zero.
            device.ClockOffset = TimeSpan.FromHours(-2);
            device.Start();
            DashboardForm f = null;
            try
            {
                f = new DashboardForm();
                Connect(f, device);
                // The clock is checked right after the handler returns, without pumping.
                Call(f, "bSetConfig_Click", null, EventArgs.Empty);
                Assert.InRange(Math.Abs(device.ClockOffset.TotalSeconds), 0, 30);
                // The title must still show the device afterwards.
                Assert.StartsWith("Dashboard - StandIn/Loopback", f.Text);
            }
            finally
            {
                if (f != null)
                    f.Dispose();
                device.Stop();
            }
        }

        /// <summary>
        /// Disconnect: the device is let go, the Disconnected page shows and the connect dialog asks for
        /// a device; Cancel there closes the window, which keeps its state in the registry.
        /// </summary>
        [Fact]
        public void Dashboards_DashBoard_DisconnectThenCancelClosesWindow() { WindowThread.Run(DashBoard_Disconnect_); }

        void DashBoard_Disconnect_()
        {
            var device = new StandIn(0, DateTime.UtcNow.AddMinutes(-5));
            device.Start();
            DashboardForm f = null;
            // A WinForms timer ticks only while this thread pumps messages, which includes a modal
            // dialog's loop. Every 200 ms it cancels any open ConnectForm.
            var cancel = new System.Windows.Forms.Timer() { Interval = 200 };
            bool asked = false;
            cancel.Tick += (s, e) =>
            {
                // ToList copies the open forms first, because cancelling a dialog can change
                // Application.OpenForms during the loop.
                foreach (Form o in Application.OpenForms.Cast<Form>().ToList())
                    if (o is QUADETOR.GUILib.ConnectForm)
                    {
                        asked = true;
                        o.DialogResult = DialogResult.Cancel;
                    }
            };
            try
            {
                // The state is stored as maximized first, so reading "0" at the end shows that the
                // window wrote its own state when it closed.
                RegENVIS.writeString("DAQ", "DashBoardMaximized", "1");
                f = new DashboardForm();
                var devM = Connect(f, device);
                // The window is put in Normal state, which should be saved on closing as "0".
                f.WindowState = FormWindowState.Normal;
                cancel.Start();
                // After Show the test only pumps. The connect dialog and the closing come from the
                // form itself, with the timer's Cancel as the only input.
                f.Show();
                Assert.True(Pump(() => f.IsDisposed || !f.Visible, 20), "window still open");
                Assert.True(asked);
                // The form drops its manager, and the manager returned by Connect reports the
                // Disconect state.
                Assert.Null(Field<DeviceManager>(f, "devM"));
                Assert.Equal(DeviceManager.EConnectionState.Disconect, devM.ConnectedState);
                Assert.Equal("0", RegENVIS.Read("DAQ", "DashBoardMaximized", ""));
            }
            finally
            {
                cancel.Dispose();
                if (f != null && !f.IsDisposed)
                    f.Dispose();
                device.Stop();
            }
        }

        /// <summary>
        /// Devices ▸ Add ▸ Device: the connect dialog's device is listed and identified; closing the
        /// list keeps it in the registry (Dashboard2\DevicesAL) and the next start lists it again.
        /// </summary>
        [Fact]
        public void Dashboards_DashBoard3_AddDeviceIdentifiesAndListIsKept() { WindowThread.Run(DashBoard3_AddDevice_); }

        void DashBoard3_AddDevice_()
        {
            var device = new StandIn(0, DateTime.UtcNow.AddMinutes(-5));
            device.Start();
            string url = "tcp://127.0.0.1:" + device.Port + "/1";
            // Fills the first visible ConnectForm with the StandIn's URL and clicks Connect.
            // Stopping the timer first keeps a later tick from handling the same dialog again.
            var connect = new System.Windows.Forms.Timer() { Interval = 200 };
            connect.Tick += (s, e) =>
            {
                foreach (Form o in Application.OpenForms.Cast<Form>().ToList())
                    if (o is QUADETOR.GUILib.ConnectForm cf && cf.Visible)
                    {
                        connect.Stop();
                        cf.SetUrl(new DeviceUrl(url));
                        cf.panel.btn_connect.PerformClick();
                    }
            };
            DeviceListControl dl = null, dl2 = null;
            try
            {
                // The saved list is emptied first, so the only device in the manager is the one
                // added here.
                RegENVIS.writeString("Dashboard2", "DevicesAL", "");
                var m = new Manager();
                dl = new DeviceListControl();
                dl.InitializeManager(m);
                connect.Start();
                // The dbAdd item is passed as sender, as a click on it would pass it.
                Call(dl, "bAdd_Click", Field<object>(dl, "dbAdd"), EventArgs.Empty);
                // Single fails unless exactly one non-node entry was added.
                Device d = m.ListD.Single(x => !x.isNode);
                // Identification has ended once bw is cleared and status has left None.
                Assert.True(Pump(() => d.bw == null && d.status != Device.Estatus.None, 20), "not identified");
                Assert.Equal(Device.Estatus.Ready, d.status);
                Assert.Equal("666", d.cSN);
                Assert.Equal("StandIn", d.cOB);
                // Closing the list keeps it in the registry, and a second Manager and control read
                // it back there.
                dl.Close();

                var m2 = new Manager();
                dl2 = new DeviceListControl();
                dl2.InitializeManager(m2);
                // Link entries are excluded as well. isSameDevice compares the reloaded device's
                // URL with the one added.
                Device again = m2.ListD.Single(x => !x.isNode && !x.isLink);
                Assert.True(again.du.isSameDevice(d.du));
                Assert.Equal("666", again.cSN);
            }
            finally
            {
                connect.Dispose();
                if (dl != null) dl.Dispose();
                if (dl2 != null) dl2.Dispose();
                device.Stop();
            }
        }

        /// <summary>Devices ▸ Server ▸ Start/Stop: the MQTT client reaches a local mosquitto and leaves it.</summary>
        [Fact]
        public void Dashboards_DashBoard3_ServerStartConnectsMqttClientToBroker() { WindowThread.Run(DashBoard3_Server_); }

        void DashBoard3_Server_()
        {
            using (var broker = ENVIS.Tests.StandIns.StandInsMosquitto.Start())
            {
                int port = broker.Port;
                // The broker host and port go into the registry before InicializeMS, and the next
                // assertion checks that the port was taken from there.
                RegENVIS.writeString("Dashboard2", "MQTTBroker", "127.0.0.1");
                RegENVIS.writeInt("Dashboard2", "MQTTPort", port);
                var m = new Manager();
                ServerControl.InicializeMS(m);
                Assert.Equal(port, m.mqttms.BrokerPort);
                // Pump waits up to 10 s for the state to reach Connected, and then again for
                // Disconnected.
                ServerControl.ConnectDisconnect(true);
                Assert.True(Pump(() => m.mqttms.state == MQTTmanager.EServerState.Connected, 10), "not connected: " + m.mqttms.state);
                ServerControl.ConnectDisconnect(false);
                Assert.True(Pump(() => m.mqttms.state == MQTTmanager.EServerState.Disconnected, 10), "not disconnected: " + m.mqttms.state);
                // The manager is closed inside using, before the broker is disposed.
                m.Close();
            }
        }

        [Fact]
        public void Dashboards_DashBoard3_DownloadsTwoDevicesAndCeaManagerJoinsThem() { WindowThread.Run(DashBoard3_DownloadJoin_); }

        void DashBoard3_DownloadJoin_()
        {
            string dir = NewDir();
            var d1 = new StandIn(0, DateTime.UtcNow.AddMinutes(-20));
            // The histories are 20 and 40 minutes long, so the two files hold different numbers of
            // rows.
            var d2 = new StandIn(0, DateTime.UtcNow.AddMinutes(-40));
            // the second instrument: another serial number and record name
            d2.Identify.DeviceNo = 667;
            // With its own number and notebook, the second device gives a separate record, so the
            // joined file must hold two.
            d2.Notebook = new QUADETOR.Structures.SMP.SmpNotebook { objekt = "StandIn", measName = "Second" };
            d1.Start();
            d2.Start();
            try
            {
                var m = new Manager();
                string a = Path.Combine(dir, "a.cea"), b = Path.Combine(dir, "b.cea");
                var dev1 = new Device(new DeviceUrl("tcp://127.0.0.1:" + d1.Port + "/1"));
                var dev2 = new Device(new DeviceUrl("tcp://127.0.0.1:" + d2.Port + "/1"));
                // Each download covers the last two hours, more than either history. A device's bw
                // becomes null when its download ends.
                new DManager(m, dev1).Start(a, DateTime.Now.AddHours(-2), DateTime.Now);
                new DManager(m, dev2).Start(b, DateTime.Now.AddHours(-2), DateTime.Now);
                Assert.True(Pump(() => dev1.bw == null && dev2.bw == null, 60), "downloads did not end");
                // Both devices must report status2 OK before the row counts are compared.
                Assert.Equal(Device.Estatus2.OK, dev1.status2);
                Assert.Equal(Device.Estatus2.OK, dev2.status2);
                int ra = MainRows(a), rb = MainRows(b);

                int records;
                // The joined file must hold exactly the sum of the rows, for example 20 + 40 = 60,
                // with none lost or duplicated.
                Assert.Equal(ra + rb, Join(m, dir, a, b, out records));
                Assert.Equal(2, records);
            }
            finally
            {
                d1.Stop();
                d2.Stop();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>CEA manager: files a and b joined into dir/joined.cea (its work folder removed after); the joined file's main-archive rows and its records.</summary>
        static int Join(Manager m, string dir, string a, string b, out int records)
        {
            // Init comes first, then the work folder, the temporary 0.cea inside it, the result
            // path and the two input files. Run merges them.
            var mng = new CEAManager(m);
            mng.Init();
            mng.dest = NewDir();
            mng.FileName = Path.Combine(mng.dest, "0.cea");
            mng.UserFileName = Path.Combine(dir, "joined.cea");
            mng.flist.Add(a);
            mng.flist.Add(b);
            mng.Run();
            // A non-null Error means the join failed.
            Assert.Null(mng.Error);
            int rows = MainRows(Path.Combine(dir, "joined.cea"), out records);
            // The work folder lies outside dir, so it is removed here, after the joined file has
            // been read.
            Directory.Delete(mng.dest, true);
            return rows;
        }
    }
}
