using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DashBoard;
using DashBoard3;
using DeviceStandIn;
using Device = DashBoard3.Device;
using Status = DashBoard3.Status;
using QUADETOR.Communication;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;
using Xunit;
using static ENVIS.Tests.Dashboards.DashboardsJobTests;

namespace ENVIS.Tests.Dashboards
{
    /// <summary>ENVIS.Daq's notes and meter window, DashBoard's connect, config and download, DashBoard3's config and CEA manager.</summary>
    public class DaqDashboardWindowsTests
    {
        static object Get(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
        }

        /// <summary>Configs ▸ General, Notes tab: a Site typed in the table is written beside the note the Install page sets on OK first, and read back.</summary>
        [Fact]
        public void Daq_NotesPage_EditedSiteIsWritten()
        {
            ENVIS.Tests.Daq.DaqTests.DaqWithDevice(5, (device, form) =>
            {
                using (var sf = new SettingFormUNI(form.deviceManager.uni, form.deviceManager.ident, "StandIn", typeof(C_UNI_Comm), true, 0))
                {
                    sf.Show();
                    DataGridView grid = sf.clist.OfType<C_UNI_Notes>().Single().Controls.OfType<DataGridView>().Single();
                    grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Site").Cells[1].Value = "Plant7";
                    Assert.True(form.WriteConfig(sf.GetCFG()));
                }
                UniversalConfigs uni = form.deviceManager.uni;
                string notes = QUADETORConvert.BytesToString(uni.GetValueArray<byte[]>(uni.GetConfIC("General"), "Notebook2", null));
                Assert.Contains("Site|Plant7|", notes);
                Assert.Contains("UVNinfo|", notes);
            });
        }

        /// <summary>Actual data ▸ Electricity meter: the period runs from the counters' clear time (the stand-in's 1 Jan 2026) to now.</summary>
        [Fact]
        public void Daq_ElectricityMeter_PeriodFromClearTime()
        {
            ENVIS.Tests.Daq.DaqTests.DaqWithDevice(5, (device, form) =>
            {
                using (var w = new Elmeter_UNI(form.deviceManager))
                {
                    w.Show();
                    var tab = (ElmeterTabUNI)Get(w, "elmeterTab");
                    Assert.True(Pump(() => tab.ActDataC != null, 20), "no reading");
                    string caption = ((DevExpress.XtraNavBar.NavBarGroup)Get(tab, "nbQ4")).Caption;
                    Assert.StartsWith(Resources.GlobalTR.From + ": " + new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString("F"), caption);
                    Assert.DoesNotContain(":-", caption);
                }
            });
        }

        /// <summary>Actual data ▸ Electricity meter after its window was last closed minimized (its place stored as -32000, -32000): it opens on the screen.</summary>
        [Fact]
        public void Daq_ElectricityMeter_OpensOnScreenAfterClosedMinimized()
        {
            RegENVIS.writeInt("Configs\\EL", "Left", -32000);
            RegENVIS.writeInt("Configs\\EL", "Top", -32000);
            ENVIS.Tests.Daq.DaqTests.DaqWithDevice(5, (device, form) =>
            {
                using (var w = new Elmeter_UNI(form.deviceManager))
                {
                    Assert.True(SystemInformation.VirtualScreen.IntersectsWith(w.Bounds), "window at " + w.Location);
                }
            });
        }

        /// <summary>
        /// Actual data ▸ Electricity meter ▸ Consumptions, a period of one's own: each chooser, opened on Time, shows whole
        /// in its tab strip and takes the date and the time entered in its time field; OK reads the meter archive there
        /// (From's counters from the record after the From time, To's at the To time); Current week takes To to the
        /// archive's end. From ▸ Month starts the month; From's <<< Month steps back to a month's start, its >>> Month
        /// on to a month's last second.
        /// </summary>
        [Fact]
        public void Daq_ElectricityMeter_ConsumptionFollowsChosenPeriod()
        {
            ENVIS.Tests.Daq.DaqTests.DaqWithDevice(100 * 24 * 60, (device, form) =>
            {
                using (var w = new Elmeter_UNI(form.deviceManager))
                {
                    w.Show();
                    var tab = (ElmeterTabUNI)Get(w, "elmeterTab");
                    Assert.True(Pump(() => tab.ActDataC != null, 20), "no reading");
                    var tc4 = (DevExpress.XtraTab.XtraTabControl)Get(tab, "tc4");
                    tc4.SelectedTabPage = tc4.TabPages[1];
                    var from = (TimeChooser2)Get(tab, "timeChooserQ4F");
                    // the chooser's drop-down button, then a segment: 0 Month, 2 Time
                    Action<TimeChooser2, int> open = (c, segment) =>
                    {
                        var tb = (DevExpress.XtraEditors.ButtonEdit)Get(c, "tb1");
                        tb.PerformClick(tb.Properties.Buttons[0]);
                        ((DevExpress.XtraEditors.RadioGroup)Get(c, "rg1")).SelectedIndex = segment;
                    };
                    // the stand-in's meter records: every 15 min from its start, +A 1725 Wh more each; From at +30 min
                    // reads the record at +45 min, To at +2 h 45 min the one there: 2 h, 8 records
                    DateTime t = device.StartUtc.AddMinutes(30).ToLocalTime();
                    foreach (var c in new[] { from, (TimeChooser2)Get(tab, "timeChooserQ4T") })
                    {
                        open(c, 2);
                        Assert.True(c.Expanded && c.Bottom <= c.Parent.ClientSize.Height, "chooser closed or cut off");
                        ((DevExpress.XtraScheduler.DateNavigator)Get(c, "dn1")).DateTime = t.Date;
                        var time = (DevExpress.XtraEditors.TimeEdit)Get(c, "tt1");
                        time.Focus();
                        time.Time = new DateTime(1, 1, 1) + t.TimeOfDay;
                        ((DevExpress.XtraEditors.SimpleButton)Get(c, "bOK")).PerformClick();
                        t = t.AddMinutes(135);
                    }
                    Assert.Equal(TimeSpan.FromHours(2), tab.ELT.Time - tab.ELF.Time);
                    Assert.Equal(8 * 1.725f, tab.ELP.SumIT(tab.ELP.Pi), 3);
                    // Current week: To goes to the archive's end
                    ((DevExpress.XtraEditors.SimpleButton)Get(tab, "bCW4Q")).PerformClick();
                    Assert.True(tab.ELT.Time > device.StartUtc.AddMinutes(165), "Current week left the period");

                    open(from, 0);
                    DateTime month = new DateTime(from.Time.Year, from.Time.Month, 1);
                    Assert.Equal(month, from.Time);
                    // two months back by <<< Month, then >>> Month twice: each month's last second (the archive holds both)
                    var navigator = (TimeChooser3)Get(tab, "timeChooser3Q4F");
                    navigator.bpM.PerformClick();
                    navigator.bpM.PerformClick();
                    Assert.Equal(month.AddMonths(-2), from.Time);
                    foreach (int i in new[] { -1, 0 })
                    {
                        navigator.bnM.PerformClick();
                        Assert.Equal(month.AddMonths(i).AddSeconds(-1), from.Time);
                    }
                }
            });
        }

        /// <summary>The connect dialog shows the address stored as README says, under HKCU\SOFTWARE\ENVIS-2.5.</summary>
        [Fact]
        public void DashBoard_ConnectForm_ShowsAddressStoredUnderEnvis25()
        {
            WindowThread.Run(() =>
            {
                string old = RegENVIS.Read("ConnectionPanel_Url", "");
                try
                {
                    RegENVIS.writeString("ConnectionPanel_Url", "tcp://127.0.0.1:5999/3");
                    using (var cf = new ConnectForm())
                        Assert.Equal(5999, cf.panel.CreateDeviceUrl(false).Tcp_Port);
                }
                finally
                {
                    RegENVIS.writeString("ConnectionPanel_Url", old);
                }
            });
        }

        /// <summary>Config ▸ a new Record name, Set Config: the next connection reads it back.</summary>
        [Fact]
        public void DashBoard_Config_RecordNameKeptAfterReconnect()
        {
            WindowThread.Run(() =>
            {
                var device = new StandIn(0, DateTime.UtcNow.AddMinutes(-5));
                device.Start();
                try
                {
                    using (var f = new DashboardForm())
                    {
                        Connect(f, device);
                        Field<DevExpress.XtraTreeList.TreeList>(f, "tConfigSet").FindNodeByFieldValue("CName", "Record Name").SetValue("CValue", "Feeder9");
                        Call(f, "bSetConfig_Click", null, EventArgs.Empty);
                    }
                    using (var f = new DashboardForm())
                        Assert.Equal("Feeder9", Connect(f, device).notebookSMP.measName);
                }
                finally
                {
                    device.Stop();
                }
            });
        }

        /// <summary>Config ▸ Receive shows the device's configuration (the progress panel goes); a value edited there and sent is on the device.</summary>
        [Fact]
        public void DashBoard3_Config_ReceiveShowsConfigurationAndSendWrites()
        {
            WindowThread.Run(() =>
            {
                var device = new StandIn(0, DateTime.UtcNow.AddMinutes(-5));
                device.Start();
                try
                {
                    var m = new Manager();
                    var d = new Device(new DeviceUrl("tcp://127.0.0.1:" + device.Port + "/1"));
                    m.ListD.Add(d);
                    m.AIdentify(d);
                    Assert.True(Pump(() => d.bw == null && d.status != Device.Estatus.None, 20), "not identified");
                    using (var host = new Form())
                    {
                        var cc = new ConfigControl() { Dock = DockStyle.Fill };
                        host.Controls.Add(cc);
                        host.Show();
                        cc.InitializeManager(m, new System.Collections.Generic.List<Device> { d });
                        Assert.True(Pump(() => Field<bool>(cc, "InitializedUniM"), 30), "not received");
                        // the editor opens its groups a moment later
                        Pump(() => false, 1);
                        Assert.False(Field<Control>(cc, "progressPanel1").Visible);
                        var cUNI = Field<ConfigControlInternal>(cc, "cUNI");
                        var unom = cUNI.unim.list.Single(g => g.name == "Setting").list.Single(n => n.name == "UNom");
                        // the user opens and closes the group a few times
                        var group = (DevExpress.XtraBars.Navigation.AccordionControlElement)unom.parent.an;
                        foreach (bool open in new[] { true, false, true })
                            group.Expanded = open;
                        var edit = (DevExpress.XtraEditors.SpinEdit)unom.ac;
                        Assert.False(edit.IsDisposed);
                        Assert.Equal(230m, edit.Value);

                        edit.Value = 240m;
                        var gc = Field<DevExpress.XtraEditors.GroupControl>(cc, "gcConfig");
                        var send = gc.CustomHeaderButtons.Cast<DevExpress.XtraEditors.ButtonsPanelControl.GroupBoxButton>().Single(b => (b.Tag as string) == "Send");
                        Call(cc, "groupControl1_CustomButtonClick", gc, new DevExpress.XtraBars.Docking2010.BaseButtonEventArgs(send));
                        int ic = device.UniConfig.GetConfIC("Setting");
                        Assert.True(Pump(() => device.UniConfig.GetValue<float>(ic, "UNom", 0f) == 240f, 20), "not sent");
                    }
                }
                finally
                {
                    device.Stop();
                }
            });
        }

        /// <summary>
        /// CEA manager, interval ALL, on two overlapping downloads of one stand-in (the earlier first): one file, one record,
        /// the rows of both without repeats.
        /// </summary>
        [Fact]
        public void DashBoard3_CeaManager_JoinsOverlappingDownloadsOfOneDevice()
        {
            WindowThread.Run(() =>
            {
                string dir = NewDir();
                var device = new StandIn(0, DateTime.UtcNow.AddMinutes(-30));
                device.Start();
                try
                {
                    var m = new Manager();
                    var dev = new Device(new DeviceUrl("tcp://127.0.0.1:" + device.Port + "/1"));
                    string a = Path.Combine(dir, "a.cea"), b = Path.Combine(dir, "b.cea");
                    new DManager(m, dev).Start(a, DateTime.Now.AddHours(-2), DateTime.Now.AddMinutes(-10));
                    Assert.True(Pump(() => dev.bw == null, 60), "first download did not end");
                    new DManager(m, dev).Start(b, DateTime.Now.AddMinutes(-20), DateTime.Now);
                    Assert.True(Pump(() => dev.bw == null, 60), "second download did not end");

                    Status st = null;
                    m.AddStatusEvent += s => st = s;
                    Zapamatuj.WriteReg("IntervalPanel_DashBoard", "");
                    var cea = new CEAControl();
                    cea.InitializeManager(m);
                    Field<DevExpress.XtraEditors.ListBoxControl>(cea, "lbFile").Items.AddRange(new object[] { a, b });
                    Field<DevExpress.XtraEditors.ButtonEdit>(cea, "bPath").Text = dir;
                    Field<DevExpress.XtraEditors.ComboBoxEdit>(cea, "cFileName").Text = "joined";
                    // the job starts; focusing the status page then needs DashBoard3's main window, which this test has not
                    try { Call(cea, "bDownload_Click", null, EventArgs.Empty); } catch (TargetInvocationException e) when (e.InnerException is NullReferenceException) { }
                    Assert.True(Pump(() => st != null && st.eState != Status.EState.Work, 60), "not finished");
                    Assert.Equal(Status.EState.OK, st.eState);

                    int records;
                    int rows = MainRows(Path.Combine(dir, "joined.cea"), out records);
                    Assert.Equal(1, records);
                    Assert.InRange(rows, device.RecordCount(DateTime.UtcNow) - 2, device.RecordCount(DateTime.UtcNow));
                    Assert.True(rows > Math.Max(MainRows(a, out records), MainRows(b, out records)));
                }
                finally
                {
                    device.Stop();
                    Directory.Delete(dir, true);
                }
            });
        }
    }
}
