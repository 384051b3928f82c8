using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DeviceStandIn;
using ENVIS.DAL;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using Xunit;
using TesterMainForm = global::ENVIS.Daq.TesterMainForm;
using DownloadForm = global::ENVIS.Daq.DownloadForm;

namespace ENVIS.Tests.Daq
{
    public class DaqTests
    {
        /// <summary>
        /// ENVIS.Daq started as a user does (-DEVURL: the device stand-in on a free loopback port): its main window
        /// connects at start, identifies the device and holds the device's universal configuration.
        /// </summary>
        [Fact]
        public void Daq_DevUrl_ConnectsAndReadsConfiguration()
        {
            DaqWithDevice(5, (device, form) =>
            {
                Assert.NotNull(form.deviceManager.ident);
                Assert.Equal(device.Identify.DeviceNo, form.deviceManager.ident.DeviceNo);
                UniversalConfigs uni = form.deviceManager.uni;
                Assert.NotNull(uni);
                Assert.Equal(230f, uni.GetValue<float>(uni.GetConfIC("Setting"), "UNom", 0f));
            });
        }

        /// <summary>
        /// A configuration page's OK (TesterMainForm.WriteConfig): an edited value is written to the device and the
        /// configuration read back from it holds the new value.
        /// </summary>
        [Fact]
        public void Daq_WriteConfig_EditedValueReadsBack()
        {
            DaqWithDevice(5, (device, form) =>
            {
                var cfg = new UniversalConfigs(form.deviceManager.uni);
                int ic = cfg.GetConfIC("Setting");
                cfg.SetValue<float>(ic, "UNom", 400f);

                Assert.True(form.WriteConfig(cfg));

                Assert.Equal(400f, form.deviceManager.uni.GetValue<float>(ic, "UNom", 0f));
            });
        }

        /// <summary>
        /// DOWNLOAD (Debug ▸ Download all): every archive of the connected device goes into the .cea chosen; the file
        /// holds the stand-in's main archive records, and its Event Log and Trend too.
        /// </summary>
        [Fact]
        public void Daq_Download_WritesStandInArchiveIntoCea()
        {
            string dir = Path.Combine(Path.GetTempPath(), "daq_download_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "data.cea");
            try
            {
                DaqWithDevice(10, (device, form) =>
                {
                    using (var download = new DownloadForm(form.deviceManager, form) { FileName = file })
                    {
                        int before = device.RecordCount(DateTime.UtcNow);
                        download.Start();
                        DateTime end = DateTime.Now.AddSeconds(60);
                        while (download.Finished == null && DateTime.Now < end)
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(20);
                        }

                        Assert.NotNull(download.Finished);
                        Assert.Equal(DownloadManager.EDownloadResul.Completed_OK, download.Finished.Result);
                        var ds = new FileDataSource(file);
                        Assert.True(ds.Init((BackgroundWorker)null));
                        SmpMeasNameDB rec = ds.GetRecords((SmpObjectDB)null).Single();
                        using (var rows = ds.GetRows(rec, new ArchDescriptionDB(0, rec.identifyDB), null, ds.DefaultSession, 0, false))
                            Assert.InRange(rows.Cast<object>().Count(), before, device.RecordCount(DateTime.UtcNow));
                        // archives listed past the first positions too: their types (Event Log 16, Trend 17) exceed every position
                        var stored = ArchDescriptionDB.GetArchiveList(rec.identifyDB).Where(a => a != null && a.archType != null && ds.GetRowsCount(rec, a) > 0);
                        Assert.Contains(stored, a => a.Name == "Event Log");
                        Assert.Contains(stored, a => a.Name == "Trend");
                    }
                });
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The main window's Archive downloader: with only Main archive and Electricity meter ticked, Store to file and a .cea name, its
        /// Download button (inside the group) writes a file holding those two archives alone.
        /// </summary>
        [Fact]
        public void Daq_ArchiveDownloader_DownloadsOnlyTickedArchives()
        {
            string dir = Path.Combine(Path.GetTempPath(), "daq_downloader_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "main.cea");
            try
            {
                DaqWithDevice(30, (device, form) =>
                {
                    form.Show();
                    var panel = Field<QUADETOR.GUILib.DownloadPanel>(form, "downloadPanel1");
                    var archives = Field<CheckedListBox>(panel, "clArchives");
                    // Electricity meter stands at another position of the device's list than its type (6); 30 min back hold a quarter-hour mark, so it has a record
                    for (int i = 0; i < archives.Items.Count; i++)
                        archives.SetItemChecked(i, new[] { "Main archive", "Electricity meter" }.Contains(archives.Items[i].ToString()));
                    Assert.Equal(new[] { "Main archive", "Electricity meter" }, archives.CheckedItems.Cast<object>().Select(o => o.ToString()));
                    Field<RadioButton>(panel, "rFile").Checked = true;
                    panel.tFileName.Text = file;
                    var download = panel.Controls.OfType<Button>().Single();
                    var group = Field<Control>(form, "navBarGroupControlContainer3");
                    Assert.True(group.ClientRectangle.Contains(group.PointToClient(download.PointToScreen(new System.Drawing.Point(download.Width / 2, download.Height / 2)))));
                    // no other visible control of the group (the left menu shown on identification) covers the file name, the store choice or Download
                    foreach (Control c in group.Controls.Cast<Control>().Where(c => c != panel && c.Visible))
                        foreach (Control used in new Control[] { panel.tFileName, Field<RadioButton>(panel, "rFile"), download })
                            Assert.False(group.RectangleToScreen(c.Bounds).IntersectsWith(used.Parent.RectangleToScreen(used.Bounds)), c.Name + " covers " + used.Text);

                    download.PerformClick();
                    // the window is told of the download: Recently Downloaded shows it while it runs, its end takes it off
                    var running = Field<QUADETOR.GUILib.BackGroundOperationPanel>(form, "backGroundOperationPanel1");
                    var recent = Field<DevExpress.XtraNavBar.NavBarGroup>(form, "nbgDownload");
                    bool listed = false;
                    running.SizeChanged += delegate { listed |= recent.Visible && running.list.Contains(form.deviceManager.dowMan); };
                    DateTime end = DateTime.Now.AddSeconds(60);
                    while ((!listed || running.list.Count > 0) && DateTime.Now < end)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                    Assert.True(listed);
                    Assert.False(recent.Visible);
                    Assert.Equal(DownloadManager.EDownloadResul.Completed_OK, form.deviceManager.dowMan.Result);

                    var ds = new FileDataSource(file);
                    Assert.True(ds.Init((BackgroundWorker)null));
                    SmpMeasNameDB rec = ds.GetRecords((SmpObjectDB)null).Single();
                    var stored = ArchDescriptionDB.GetArchiveList(rec.identifyDB).Where(a => a != null && a.archType != null && ds.GetRowsCount(rec, a) > 0);
                    Assert.Equal(new[] { "Electricity meter", "Main archive" }, stored.Select(a => a.Name).OrderBy(n => n));
                });
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Actual Data ▸ Main (the window ENVIS.Daq opens, ActDataFormManaged): its class-A panel shows the stand-in's
        /// live values — the voltages and currents in the U, I grid, the phase powers in the P, Q, S grid and, last of
        /// a reading, the electricity meter's counters.
        /// </summary>
        [Fact]
        public void Daq_ActData_PanelShowsStandInValues()
        {
            DaqWithDevice(5, (device, form) =>
            {
                using (var act = new QUADETOR.GUILib.TT.ActDataFormManaged(form.deviceManager))
                {
                    act.Show();
                    var managed = Field<QUADETOR.GUILib.TT.Act_Data.ActDataPanelManaged>(act, "actDataPanelManaged1");
                    var panel = Assert.IsType<QUADETOR.GUILib.TT.ActDataPanel_KLASA>(managed.panel);
                    var ui = Field<QUADETOR.GUILib.TT.GridControlTT>(panel, "gridControlTT1");
                    var pqs = Field<QUADETOR.GUILib.TT.GridControlTT>(panel, "gridControlTT2");
                    var meter = Field<QUADETOR.GUILib.ElmeterTabUNI>(panel, "elmeterTabUNI1");
                    DateTime end = DateTime.Now.AddSeconds(20);
                    while (meter.ELA == null && DateTime.Now < end)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }

                    // P1 of the stand-in: U1 · I1 · cos 0.3 (U1 227..233 V, I1 8..12 A)
                    Assert.InRange((float)pqs.TT_Rows[1][1].data, 227f * 8f * 0.955f, 233f * 12f * 0.956f);
                    Assert.Equal("ULN [V]", ui.TT_Rows[1][0].data);
                    Assert.InRange((float)ui.TT_Rows[1][1].data, 227f, 233f);
                    Assert.Equal("I [A]", ui.TT_Rows[3][0].data);
                    Assert.InRange((float)ui.TT_Rows[3][1].data, 8f, 12f);
                    // the last page of a reading: the electricity meter's counters (stand-in: 3 phases, 2 tariffs)
                    Assert.NotNull(meter.ELA);
                    Assert.Equal(3, meter.ELA.Icnt);
                    Assert.True(meter.ELA.SumIT(meter.ELA.Pi) > 0);
                }
            });
        }

        /// <summary>
        /// Actual Data ▸ Main with voltage harmonics in four channels (L1, L2, L3, N, as a classic reading gives them): the
        /// harmonics chart draws them and the reading goes on to the pages after it, the electricity meter's last.
        /// </summary>
        [Fact]
        public void Daq_ActData_FourChannelHarmonicsAreDrawnAndTheReadingGoesOn()
        {
            DaqWithDevice(5, (device, form) =>
            {
                using (var act = new QUADETOR.GUILib.TT.ActDataFormManaged(form.deviceManager))
                {
                    var managed = Field<QUADETOR.GUILib.TT.Act_Data.ActDataPanelManaged>(act, "actDataPanelManaged1");
                    float[] h = { 230f, 1.2f, 4.6f, 0.5f, 6.9f };
                    managed.ActDataC.HsgU = new[] { h, h, h, h };
                    act.Show();
                    var panel = Assert.IsType<QUADETOR.GUILib.TT.ActDataPanel_KLASA>(managed.panel);
                    var meter = Field<QUADETOR.GUILib.ElmeterTabUNI>(panel, "elmeterTabUNI1");
                    DateTime end = DateTime.Now.AddSeconds(20);
                    while (meter.ELA == null && DateTime.Now < end)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }

                    Assert.NotNull(meter.ELA);
                    Assert.NotEmpty(Field<QUADETOR.GUILib.HarmonicGraf>(panel, "harmonicGraf_U").GraphPane.CurveList);
                }
            });
        }

        /// <summary>
        /// The left bar's Calibration button (bLeftCalibr_Click, the same opening as Ctrl+D-E-B-U-G): the factory calibration form opens over the connected device with all
        /// its designer parts and resources, and its Disconnect/Connect button (bConnect_Click) drops and restores the link.
        /// </summary>
        [Fact]
        public void Daq_CalibrationForm_OpensOnConnectedDevice()
        {
            DaqWithDevice(5, (device, form) =>
            {
                form.GetType().GetMethod("bLeftCalibr_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
                var calib = Field<Form>(form, "formCalib");
                try
                {
                    Assert.True(calib.Visible);
                    var bConnect = Field<Control>(calib, "bConnect");
                    Assert.Equal("Disconnect", bConnect.Text);
                    calib.GetType().GetMethod("bConnect_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(calib, new object[] { bConnect, EventArgs.Empty });
                    Assert.Equal("Connect", bConnect.Text);
                    calib.GetType().GetMethod("bConnect_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(calib, new object[] { bConnect, EventArgs.Empty });
                    Assert.Equal("Disconnect", bConnect.Text);
                    Assert.NotNull(form.deviceManager.IdentifyDevice(false, false));
                }
                finally
                {
                    calib.Dispose();
                }
            });
        }

        /// <summary>
        /// ENVIS.Daq started as a user does (-DEVURL: a device stand-in with records from minutesBack minutes ago, on a
        /// free loopback port), the job on its main window on the window thread; then disconnected, closed and the
        /// stand-in stopped.
        /// </summary>
        internal static void DaqWithDevice(int minutesBack, Action<StandIn, TesterMainForm> job)
        {
            var device = new StandIn(0, DateTime.UtcNow.AddMinutes(-minutesBack));
            device.Start();
            try
            {
                WindowThread.Run(() =>
                {
                    var form = new TesterMainForm(new[] { "-DEVURL:tcp://127.0.0.1:" + device.Port + "/1" });
                    try
                    {
                        job(device, form);
                    }
                    finally
                    {
                        form.deviceManager.Disconnect(false);
                        form.Dispose();
                    }
                });
            }
            finally
            {
                device.Stop();
            }
        }

        /// <summary>A control of a window or panel by its designer field.</summary>
        static T Field<T>(Control owner, string name)
        {
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(owner);
        }
    }
}
