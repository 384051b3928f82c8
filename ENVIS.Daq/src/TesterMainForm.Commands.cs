/*
 * Reacts to the main tester window's menu, navigation, keyboard, drag-and-drop and Windows
 * device-change events, and runs several manual diagnostic loops against the connected device.
 * Most commands go through the shared deviceManager (current device URL, identity, encryption) and
 * connectionPanel1 (address, speed and connect logic), so they assume a device has been set up.
 * Configuration commands load a structure file with GetFromFile, write it to the device, clear the
 * archive list and then disconnect. The diagnostic routines run BackgroundWorker threads or
 * endless loops and report back to the UI thread through progress events or Invoke, appending
 * lines to the shared infoForm text box.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUADETOR.Types;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;
using QUADETOR.GUILib;
using QUADETOR.Structures.SMP;
using QUADETOR.Lib;
using QUADETOR.Structures.KM_GPRS;
using QUADETOR.Structures;
using QUADETOR.Communication;
using System.Reflection;
using System.Collections.Generic;
using log4net;
using ENVIS.Facade;
using ENVIS.Business;
using DevExpress.XtraBars;
using ENVIS.Model;

namespace ENVIS.Daq
{
    public partial class TesterMainForm : DevExpress.XtraEditors.XtraForm, IOperationResultProvider, IInvocable
    {
        /// <summary>
        /// Runs when a background operation ends; only DownloadManager senders are handled. After
        /// the panel drops the finished download, the download group is hidden once the list is
        /// empty, and expanded when exactly one entry remains so the last running download stays
        /// visible.
        /// </summary>
        private void threadManager_ReportWorkCompleted(object sender, EventArgs e)
        {
            if (sender is DownloadManager)
            {
                DownloadManager dow = sender as DownloadManager;
                backGroundOperationPanel1.ReportWorkCompleted(dow);
                if (this.backGroundOperationPanel1.list.Count == 0)
                {
                    this.nbgDownload.Visible = false;
                }
                else if (this.backGroundOperationPanel1.list.Count == 1)
                {
                    this.nbgDownload.Expanded = true;
                }
            }
        }

        /// <summary>
        /// Loads a structure of type T from file F, and asks the user for a file when F does not
        /// exist. The dialog filter uses the type name as the extension, so for SmpArcConfig it
        /// offers "*.SmpArcConfig". Cancelling the dialog returns the still-null config. A load
        /// error is logged and also leaves config null, so callers must test the result for null.
        /// </summary>
        private T GetFromFile<T>(string F)
        {
            object config = null;

            if (!File.Exists(F))
            {
                string Ext = typeof(T).Name;
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.AddExtension = true;
                ofd.DefaultExt = Ext;
                ofd.Filter = "*." + Ext + " | *." + Ext;
                if (ofd.ShowDialog() != DialogResult.OK)
                {
                    ofd.Dispose();
                    return (T)config;
                }
                F = ofd.FileName;
            }

            Stream stream = null;
            try
            {
                stream = File.Open(F, FileMode.Open, FileAccess.Read, FileShare.Read);
                config = QuadetorStructure.loadStructureFromStream(stream, typeof(T));
            }
            catch (Exception e)
            {
                log.Error(e);
            }

            // The stream is closed outside the try block so that it is also released when
            // loadStructureFromStream throws.
            if (stream != null)
            {
                stream.Close();
            }

            return (T)config;

        }

        /// <summary>
        /// Writes the ZAHORENI.SmpArcConfig file from the executable's folder to the device.
        /// SetData runs before the archive list is cleared, and the device is disconnected last; a
        /// null config (cancelled dialog or load error) leaves the device untouched.
        /// </summary>
        public void Zahoreni()
        {
            string F = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\ZAHORENI.SmpArcConfig";
            SmpArcConfig config = GetFromFile<SmpArcConfig>(F);
            if (config == null) return;

            deviceManager.SetData(config);
            downloadPanel1.ClearAllArchives(false);

            // The window title is the only confirmation shown, and it reads the device number from
            // the identity loaded at connect time.
            Text = "Zahoreni Hotovo: " + deviceManager.ident.DeviceNo;
            Disconnect();
        }

        /// <summary>
        /// Same steps as Zahoreni, using DEFAULT.SmpArcConfig and its own title text.
        /// </summary>
        public void DefaultArchive()
        {
            string F = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\DEFAULT.SmpArcConfig";
            SmpArcConfig config = GetFromFile<SmpArcConfig>(F);
            if (config == null) return;

            deviceManager.SetData(config);
            downloadPanel1.ClearAllArchives(false);

            Text = "Default Archive Hotovo: " + deviceManager.ident.DeviceNo;
            Disconnect();
        }

        #region OnCommand

        /// <summary>
        /// Owner-draws a warning icon on the status link, matched by caption, while ShowStatusIcon
        /// is set. The 18 by 18 icon is placed 6 px right of and 2 px above the link's real bounds.
        /// </summary>
        private void nbContainer1_CustomDrawLink(object sender, CustomDrawNavBarElementEventArgs e)
        {
            if (e.Caption == nbInfoStatus.Caption && ShowStatusIcon)
            {
                Graphics g = e.Graphics;
                RectangleF r = new RectangleF(e.RealBounds.X + 6, e.RealBounds.Y - 2, 18, 18);
                g.DrawImage(System.Drawing.SystemIcons.Warning.ToBitmap(), r);
            }
        }

        /// <summary>
        /// Holds the window at a fixed height whenever CorrectHeight is set, with -1 meaning no
        /// lock. Minimum and maximum heights are both pinned to CorrectHeight before Height is
        /// assigned, so the user cannot drag the height away and the assignment is not overridden
        /// by the old limits.
        /// </summary>
        private void TesterMainForm_Resize(object sender, EventArgs e)
        {
            if (CorrectHeight != -1 && Height != CorrectHeight)
            {
                MinimumSize = new Size(this.MinimumSize.Width, CorrectHeight);
                MaximumSize = new Size(this.MaximumSize.Width, CorrectHeight);
                Height = CorrectHeight;
            }

            // With debug logging on, each resize logs the size limits, the current size and the
            // stack trace, which shows which caller caused the resize.
            if (log.IsDebugEnabled)
            {
                string v = String.Format("Resize\r\nMax.Size:{0},{1}\r\nMin.Size:{2},{3}\r\nWidth:{4}\r\nHeight:{5}\r\nStackTrace:\r\n{6}", MaximumSize.Width, MaximumSize.Height, MinimumSize.Width, MinimumSize.Height, Width, Height, Environment.StackTrace);
                log.Debug(v);
            }
        }

        private void barAppSeting_ItemClick(object sender, ItemClickEventArgs e)
        {
            AppSetting();
        }

        /// <summary>
        /// Keeps a single log reader window by looking it up by name in Application.OpenForms: an
        /// open one is activated and none is created twice.
        /// </summary>
        private void barLogReader_ItemClick(object sender, ItemClickEventArgs e)
        {
            Form form = Application.OpenForms["LogReaderForm"];
            if (form == null)
            {
                form = new LogReaderForm();
                form.Show();
            }
            else
            {
                form.Activate();
            }
        }

        private void barAboutDaq_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (AboutForm form = new AboutForm(this.Icon, Assembly.GetAssembly(typeof(VersionInformation)))) { form.ShowDialog(this); }
        }

        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            //Open ComunicationSetting
            connectionPanel1.ShowConnectionSetting();
        }

        private void barButtonItem2_ItemClick(object sender, ItemClickEventArgs e)
        {
            connectionPanel1.OnCommand("LOCATE");
        }

        /// <summary>
        /// Adds keyboard underline accelerators to the bar once the form has been shown.
        /// </summary>
        private void TesterMainForm_Shown(object sender, EventArgs e)
        {
            GuiHelper.AutoUnderLine(this.bar);
        }
        /// <summary>
        /// Brings the device to 115200 and then connects. An address of 0 in the address box makes
        /// the panel search for the device's address first. A speed of 0 from FindSpeed ends the
        /// command without connecting.
        /// </summary>
        private void bb9600_ItemClick(object sender, ItemClickEventArgs e)
        {
            int Addess = (int)(connectionPanel1.num_DevAddr.Value);
            if (Addess == 0)
            {
                Addess = this.connectionPanel1.FindAddress();
            }
            int Speed = this.connectionPanel1.FindSpeed(Addess, 115200);
            if (Speed == 0) return;
            // When the device answers at another speed, a temporary serial channel is opened at
            // the speed it answers on and a reset message is sent with the constant argument. This
            // path applies only to serial URLs; TCP URLs return without connecting.
            if (Speed != 115200)
            {
                AbstractChannel channel = null;
                DeviceUrl tempDevUrl = connectionPanel1.CreateDeviceUrl(false);
                if (tempDevUrl.isTCP) return;
                try
                {
                    channel = new CommIO(tempDevUrl.ComName, Speed, 8);
                    channel.setTimeOuts(200);
                    channel.open(deviceManager.encryptM);
                    if (!channel.isOpen) channel = null;
                }
                catch (Exception ex)
                {
                    AdvancedMessageBox.Show(ex.Message, Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    channel = null;
                }
                if (channel == null) return;
                try
                {
                    // The last argument is 0 when no device identity is loaded; otherwise it
                    // combines the logged user's PIN with the device number.
                    MessageQuadetorLong rst = MessageQuadetorLong.resetSmp(tempDevUrl.deviceAddress, 0x115200FF, deviceManager.ident == null ? 0 : deviceManager.encryptM.LogedUserPin + deviceManager.ident.DeviceNo);
                    var resl = MessageQuadetorLong.DecryptData(channel.communicate((DeviceUrl)null, rst.EncryptData(deviceManager.encryptM), (CommunicationControl)null), deviceManager.encryptM);
                    // Errors from the reset exchange and from closing the channel are swallowed,
                    // because the device may reset before it answers and the connect attempt
                    // follows anyway.
                    if ((resl != null) && (resl.Count > 0)) resl[0].isAnswerOK();
                }
                catch (Exception)
                { }
                try
                {
                    channel.close(deviceManager.encryptM);
                }
                catch
                { }
            }
            // The 700 ms pause gives the device time to restart before the panel's normal connect
            // handler runs.
            Thread.Sleep(700);
            connectionPanel1.btn_connect_Click(null, null);
        }
        private void barButtonItem1_ItemClick_1(object sender, ItemClickEventArgs e)
        {
            ShowWizard();
        }
        /// <summary>
        /// The wiz flag is set before the wizard is created, and the wizard is shown non-modally,
        /// so this method returns while the wizard is still open.
        /// </summary>
        public void ShowWizard()
        {
            wiz = true;
            var wizz = new DaqWizard(this.connectionPanel1, this, this.bLeftActMain, downloadPanel1);
            wizz.Show();
        }
        #endregion
        private void bbInstallDriver_ItemClick(object sender, ItemClickEventArgs e)
        {
            EnvisFacade.InstallDriver(this);
        }

        /// <summary>
        /// Forces two full garbage collections; the second also reclaims objects whose finalizers
        /// ran during the first.
        /// </summary>
        private void barButtonItem1_ItemClick_2(object sender, ItemClickEventArgs e)
        {
            GC.Collect();
            GC.Collect();
        }

        private void TesterMainForm_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the calibration form after a hidden key sequence. Pressing Ctrl sets pp to 1, and
        /// each following single-character key must equal "CDEBUG"[pp]. For example Ctrl, D, E, B,
        /// U, G takes pp through 2, 3, 4, 5 and 6, and at 6 the form opens. Any other key resets pp
        /// to 0, and pressing Ctrl again restarts the sequence.
        /// </summary>
        private void TesterMainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                pp = 1;
                return;
            }

            // Keys.ToString gives a one-letter name for letter keys, such as "D", which is why
            // only single-character names can match.
            string key = e.KeyCode.ToString();
            if ((pp > 0) && (key != null) && (key.Length == 1) && ("CDEBUG"[pp] == key[0]))
            {
                if (++pp >= 6)
                {
                    pp = 0;
                    // An existing calibration form that has not been disposed is brought to the
                    // front instead of creating a second one.
                    if (formCalib == null || formCalib.IsDisposed)
                    {
                        formCalib = new TesterCalibrationForm(deviceManager.deviceUrl, ServiceFacade.instance.DeviceProvider, deviceManager, this);
                        formCalib.Show();
                    }
                    else
                    {
                        formCalib.BringToFront();
                    }
                }
            }
            else
            {
                pp = 0;
            }
        }
        /// <summary>
        /// Starts a drag of a shortcut to the current device. The label is the notebook object and
        /// measurement name joined with "/". The shortcut file itself is created in
        /// btnIcon_DragDrop.
        /// </summary>
        private void btnIcon_MouseDown(object sender, MouseEventArgs e)
        {
            QUADETOR.GUILib.ShortCut.DoDragDeviceShortCut(deviceManager.deviceUrl, deviceManager.notebookSMP.objekt + "/" + deviceManager.notebookSMP.measName, deviceManager.ident.Identifycation, this);
        }

        /// <summary>
        /// Saves a .lnk shortcut that opens this device. Holding Ctrl at drop time adds "
        /// Actual_Data" to the suggested file name and -ACTDATA to the command-line arguments. Any
        /// failure, including one from the dialog, is logged and not shown to the user.
        /// </summary>
        private void btnIcon_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    dlg.Filter = "Shortcut file (*.lnk)|*.lnk";
                    dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                    bool ctrlKeyDepressed = (Control.ModifierKeys & Keys.Control) == Keys.Control;

                    string File = deviceManager.deviceUrl.communicationChannel + " Addr." + deviceManager.deviceUrl.deviceAddress.ToString();
                    if (ctrlKeyDepressed)
                        File += " Actual_Data";
                    // The suggested name is made of the channel and the address, for example "COM3
                    // Addr.1.lnk". CorrectFileName is passed a space as the replacement character,
                    // for characters that cannot appear in a file name.
                    dlg.FileName = QUADETOR.Types.QUADETORConvert.CorrectFileName(File + ".lnk", ' ');

                    // CTRL Key: Actual Data
                    string cla = "-DEVURL:" + deviceManager.deviceUrl.ToString();
                    if (ctrlKeyDepressed)
                        cla += " -ACTDATA";

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        QUADETOR.GUILib.ShortCut.CreateShortcut(dlg.FileName, deviceManager.notebookSMP.objekt + "/" + deviceManager.notebookSMP.measName, cla, deviceManager.ident.Identifycation);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error in create shortcut", ex);
            }
        }

        /// <summary>
        /// Accepts whatever effect the drag source allows, so the icon can be dropped back on
        /// itself.
        /// </summary>
        private void btnIcon_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.AllowedEffect;
        }

        /// <summary>
        /// The base handler runs first so normal message processing is unchanged. Device-change
        /// messages are then routed by their WParam event type: device arrival and removal-complete
        /// are forwarded to the connection panel, which can refresh its port list, and other event
        /// types are ignored.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            base.WndProc(ref msg);

            if (msg.Msg == WM_DEVICECHANGE)
            {
                int eventType = (int)msg.WParam;

                switch (eventType)
                {
                    case DBT_DEVICEARRIVAL:
                        Usb_DeviceAdded(); break;
                    case DBT_DEVICEREMOVECOMPLETE:
                        Usb_DeviceRemoved(); break;
                }
            }
        }

        private void Usb_DeviceRemoved()
        {
            this.connectionPanel1.Usb_DeviceRemoved();
        }
        private void Usb_DeviceAdded()
        {
            this.connectionPanel1.Usb_DeviceAdded();
        }


        /// <summary>
        /// Opens the authentication dialog centred over this window by hand and waits for it
        /// modally; bLogin_Click does the same for the other button.
        /// </summary>
        private void bbLogin_ItemClick(object sender, ItemClickEventArgs e)
        {
            AuthentificationForm f1 = new AuthentificationForm(deviceManager, "info");
            f1.Left = this.Left + (this.Width / 2) - (f1.Width / 2);
            f1.Top = this.Top + (this.Height / 2) - (f1.Height / 2);
            f1.ShowDialog(this);
        }

        private void bLogin_Click(object sender, EventArgs e)
        {
            AuthentificationForm f1 = new AuthentificationForm(deviceManager, "info");
            f1.Left = this.Left + (this.Width / 2) - (f1.Width / 2);
            f1.Top = this.Top + (this.Height / 2) - (f1.Height / 2);
            f1.ShowDialog(this);
        }

        /// <summary>
        /// Only records a request: the encryption form is shown later, on disconnect, and the
        /// sender's text is kept with the request.
        /// </summary>
        private void F_EncryptForm1(object sender, EventArgs e)
        {
            ShowEncryptionFormOnDisconnect = true;
            ShowEncryptionFormOnDisconnectTest = sender.ToString();
        }

        /// <summary>
        /// Endless Modbus stability test that never returns, so it must run off the UI thread. Each
        /// pass reads every register in reg_list and counts successful reads, failed reads and
        /// changes larger than the allowed tolerance.
        /// </summary>
        public void Test_Modbus_W()
        {
            ByteArray b = null;
            int dif_max_idex = 0;
            int ok_counter = 0;
            int error_counter = 0;

            // Each entry holds the last value (Item1, -1 until first read), the start register
            // (Item2), a label (Item4) and the allowed change between passes (Item5). Entries with
            // register 0 are labelled "0".
            List<TupleC<string, float, float>> difs = new List<TupleC<string, float, float>>();

            List<TupleC<float, int, int, string, float>> reg_list = new List<TupleC<float, int, int, string, float>>();
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x2020, 1, "F", 0.1f));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x2008, 1, "U1", 5));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x200C, 1, "U2", 5));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x2010, 1, "U3", 5));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0, 1, "0", 1));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0, 1, "0", 1));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0, 1, "0", 1));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x2068, 1, "I1", 0.5f));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x206C, 1, "I2", 0.5f));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x2070, 1, "I3", 0.5f));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0, 1, "0", 1));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x20E0, 1, "cos phi sum", 0.1f));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x20E8, 1, "cos phi 1", 0.1f));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x20EC, 1, "cos phi 2", 0.1f));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x20F0, 1, "cos phi 3", 0.1f));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x2080, 1, "P sum", 10));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x20A0, 1, "Q sum", 10));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x20C0, 1, "S sum", 10));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x2088, 1, "P1", 10));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x208C, 1, "P2", 10));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x2090, 1, "P3", 10));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x20A8, 1, "Q1", 10));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x20AC, 1, "Q2", 10));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x20B0, 1, "Q3", 10));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x20C8, 1, "S1", 10));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x20CC, 1, "S2", 10));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x20D0, 1, "S3", 10));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x3020, 1, "WP+", 0.1f));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x3040, 1, "WP-", 0.1f));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x3080, 1, "WQ+", 0.1f));
            reg_list.Add(new TupleC<float, int, int, string, float>(-1, 0x30A0, 1, "WQ-", 0.1f));

            int index = 0;
            while (true)
            {
                Thread.Sleep(5);
                for (int i = 0; i < reg_list.Count; i++)
                {
                    // Function 3 with a count of 2 reads two consecutive registers, which are
                    // decoded as one big-endian float.
                    b = ServiceFacade.instance.DeviceProvider.GetModbusData(deviceManager.deviceUrl, 3, reg_list[i].Item2, 2);

                    if (b == null)
                    {
                        error_counter++;
                        continue;
                    }

                    float val = b.read_float_BE();
                    // The first successful read only seeds the last value, so it is never counted
                    // as a change. A register that really reads -1 is seeded again on each pass
                    // instead of being compared.
                    if (reg_list[i].Item1 == -1) reg_list[i].Item1 = val;

                    // For example U1 with tolerance 5: a previous value of 230.0 and a new one of
                    // 236.0 differ by 6, so the change is counted and the label with both values
                    // is kept in difs.
                    if (Math.Abs(val - reg_list[i].Item1) > reg_list[i].Item5)
                    {
                        dif_max_idex++;
                        difs.Add(new TupleC<string, float, float>(reg_list[i].Item4, reg_list[i].Item1, val));
                    }

                    reg_list[i].Item1 = val;
                    ok_counter++;
                }

                // The title shows ok/errors/changes and then one register's label and value. index
                // moves one entry per pass and wraps, so each register is shown in turn.
                string s1 = ok_counter.ToString() + "/" + error_counter.ToString() + "/" + dif_max_idex + " " + reg_list[index].Item4 + " = " + reg_list[index].Item1;

                Test_Modbus_R(s1);
                index++;
                if (index >= reg_list.Count) index = 0;
            }
        }

        private delegate DialogResult showMessageDelegate(string s);
        /// <summary>
        /// Safe to call from the test thread: off the UI thread it calls itself again through
        /// Invoke, which blocks until the title has been set on the UI thread. It always returns
        /// OK.
        /// </summary>
        public DialogResult Test_Modbus_R(string s)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new showMessageDelegate(Test_Modbus_R), new object[] { s });
            }
            else
            {
                this.Text = s;
            }
            return DialogResult.OK;
        }

        public void Test_Modbus()
        {
        }

        /// <summary>
        /// Starts four background workers, for device addresses 1 to 4, on the TCP IP and port of
        /// the current device. Each one downloads archives repeatedly and logs the outcome to
        /// infoForm. The info form is created again if it was disposed.
        /// </summary>
        public void TestSMM()
        {
            pan_main.Enabled = true;
            if (infoForm == null || infoForm.IsDisposed)
            {
                infoForm = new QUADETOR.GUILib.DebugInfoForm();
            }

            Guid guid;
            EnvisFacade.Instance.ConnectDbAndTest("ENVIS.Daq", "2.5.24.17692", false, null, out guid);

            infoForm.Show();
            infoForm.richTextBox1.Text = "";
            Test_SMM_Data[] tlist = new Test_SMM_Data[6];
            BackgroundWorker[] bwlist = new BackgroundWorker[6];
            for (int i = 0; i < 4; i++)
            {
                int tadress = i + 1;
                if (i == 5)
                    tadress = 7;

                tlist[i] = new Test_SMM_Data();
                bwlist[i] = new BackgroundWorker();
                bwlist[i].WorkerReportsProgress = true;
                bwlist[i].WorkerSupportsCancellation = true;

                bwlist[i].ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
                bwlist[i].RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                bwlist[i].DoWork += new DoWorkEventHandler(bw_DoWork);

                // The per-worker URL reuses the connected device's IP and port and changes only
                // the address segment.
                tlist[i].devUrl = new DeviceUrl("TCP://" + deviceManager.deviceUrl.IP + ":" + deviceManager.deviceUrl.Tcp_Port + "/" + tadress + "/10000/10000");
                tlist[i].OK = false;
                tlist[i].Dokonceno = true;

                infoForm.richTextBox1.Text += tlist[i].devUrl.deviceAddress + " : START      " + DateTime.Now + "\n";
                // Each worker receives its own Test_SMM_Data as its argument. The same object
                // comes back in every progress report, which is how results are matched to
                // addresses.
                bwlist[i].RunWorkerAsync(tlist[i]);
            }
        }
        /// <summary>
        /// Worker loop with no exit: each cycle downloads and stores the archive for its address,
        /// reports the result through the shared data object, then waits 8 s. Address 5 uses the
        /// NOVAR download, and every other address uses the SMM download.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            Test_SMM_Data tt;
            BackgroundWorker b = sender as BackgroundWorker;

            // parametr pro DoWork, v tomhle pripade se jedna o instnaci tridy Test_SMM_Data, ktera v te funkci pomaha s testovanim
            tt = e.Argument as Test_SMM_Data;

            object o = null;

            while (true)
            {
                if (tt.devUrl.deviceAddress == 5)
                {
                    tt.OK = ServiceFacade.instance.DownloadAndStoreArchive_NOVAR(tt.devUrl, EnvisFacade.GetMRetisBll, false, "filename", 0, ref o);
                }
                else
                {
                    tt.OK = ServiceFacade.instance.DownloadAndStoreArchive_SMM(tt.devUrl, EnvisFacade.GetMRetisBll, false, "filename", 0, ref o);
                }

                // reporty pro progresschanged
                b.ReportProgress(0, tt);
                Thread.Sleep(8000);
            }
        }
        /// <summary>
        /// Runs on the UI thread for every worker. Test_SMM_DataTime holds the time of the last
        /// report from any worker, so a gap over 20 s between any two reports is flagged, for
        /// example a report 25 s after the previous one. The OK or FAIL line is then written with
        /// the device address.
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Test_SMM_Data tt = e.UserState as Test_SMM_Data;

            if (Test_SMM_DataTime != DateTime.MinValue)
            {
                TimeSpan s = DateTime.Now - Test_SMM_DataTime;
                if (s.TotalSeconds > 20) infoForm.richTextBox1.Text += "-------------VYPADEK---------- time: " + s.TotalSeconds + " s\n";
            }
            Test_SMM_DataTime = DateTime.Now;

            if (tt.OK)
                infoForm.richTextBox1.Text += tt.devUrl.deviceAddress + " : OK      " + DateTime.Now + "\n";
            else
                infoForm.richTextBox1.Text += tt.devUrl.deviceAddress + " : FAIL      " + DateTime.Now + "\n";
        }
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Test_SMM_Data tt = e.Result as Test_SMM_Data;
        }

        /// <summary>
        /// Starts a GPRS download test: a scan object for devices 1, 2 and 3 is passed to the
        /// service layer inside a DownloadManager. The worker given to the DownloadManager has only
        /// a progress handler attached here, so its OK and ERR lines come from bw_ProgressChanged1.
        /// </summary>
        public void TestGPRS()
        {
            Guid guid;
            EnvisFacade.Instance.ConnectDbAndTest("ENVIS.Daq", "2.5.24.17692", false, null, out guid);

            if (infoForm == null)
            {
                infoForm = new QUADETOR.GUILib.DebugInfoForm();
            }
            if (infoForm.IsDisposed)
            {
                infoForm = new QUADETOR.GUILib.DebugInfoForm();
            }
            infoForm.Show();
            infoForm.richTextBox1.Text = "";

            infoForm.richTextBox1.Text += " : START      " + DateTime.Now + "\n";

            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;

            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged1);

            // The scan's stop and fatal-error events are hooked before the download starts, so
            // neither event is missed.
            Autoscan_SMM_Data ASCdata = new Autoscan_SMM_Data(this, deviceManager.deviceUrl, 250);

            ASCdata.OperationStoped += new EventHandler<EventArgs>(ASCdata_OperationStoped);
            ASCdata.FatalError += new EventHandler<EventArgs>(ASCdata_FatalError);

            ASCdata.AddDevice(1);
            ASCdata.AddDevice(2);
            ASCdata.AddDevice(3);

            deviceManager.dowMan = new DownloadManager(deviceManager, bw, EZpusobStahovani.GPRS, EDestinationStahovani.NE_SET, null);
            deviceManager.dowMan.ASCdata = ASCdata;
            ServiceFacade.serviceBll.DownloadArchive(deviceManager.dowMan);

        }

        /// <summary>
        /// Logs the scan's status when the scan stops; ASCdata_FatalError logs the same way with a
        /// different label.
        /// </summary>
        private void ASCdata_OperationStoped(object sender, EventArgs e)
        {
            Autoscan_SMM_Data ASCdata = sender as Autoscan_SMM_Data;
            infoForm.richTextBox1.Text += ASCdata.Status.ToString() + " : Konec      " + DateTime.Now + "\n";
        }

        private void ASCdata_FatalError(object sender, EventArgs e)
        {
            Autoscan_SMM_Data ASCdata = sender as Autoscan_SMM_Data;
            infoForm.richTextBox1.Text += ASCdata.Status.ToString() + " : Fatal Error      " + DateTime.Now + "\n";
        }

        /// <summary>
        /// Receives GPRS data until the scan ends or 30 s pass without new data. The device's scan
        /// configuration is read first and rewritten from ASCdata.gpr when it does not match. The
        /// request is then sent.
        /// </summary>
        private void bw_DoWork1(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = sender as BackgroundWorker;
            Autoscan_SMM_Data ASCdata = e.Argument as Autoscan_SMM_Data;

            QUADETOR.Structures.KM_GPRS.ASCType ASC_data = (QUADETOR.Structures.KM_GPRS.ASCType)ENVIS.Business.ServiceFacade.instance.DeviceProvider.GetSmpData(ASCdata.deviceUrl, typeof(QUADETOR.Structures.KM_GPRS.ASCType), deviceManager.encryptM);
            if (!ASCdata.SpravnyASCconfig(ASC_data))
            {
                ENVIS.Business.ServiceFacade.instance.DeviceProvider.SetSmpData(ASCdata.deviceUrl, ASCdata.gpr, 0);
            }

            ASCdata.SendRequest();

            DateTime reqTime = DateTime.Now;
            DateTime reTry = DateTime.Now;
            TimeSpan tp;

            byte[] received = null;

            //  stahnout data
            do
            {
                if (ASCdata.Konec) break;

                // The request is sent again every 30 s, counted from the last send, whether or not
                // data has arrived.
                if (reTry.AddSeconds(30) < DateTime.Now)
                {
                    reTry = DateTime.Now;
                    ASCdata.SendRequest();
                }

                //  prvni nactet co jsem mozna dostal
                if (ASCdata.ReadData(10))     //  bylo co loadovat, takze je dlouho v cyklu
                {
                    // reqTime marks the last time data arrived. It drives the exit test: with data
                    // last seen at 0 s, a check at 31 s gives tp = 31 and the loop ends.
                    reqTime = DateTime.Now;
                }

                //  omen to na 38 byte v jednom poli ... pak to teprve ma smysl rozdelovat
                if (ASCdata.separrer.NumberOfDataToExecute >= 38)
                {
                    // Once at least 38 bytes are pending, every complete frame the separator can
                    // produce is drained. Each frame is reported as 1 when valid and 0 when not,
                    // so the ProgressPercentage field carries a flag here, not a percentage.
                    while ((received = ASCdata.separrer.Execute()) != null)
                    {
                        if (ASCdata.Mexecutor.DataAreValid(received))
                        {
                            bw.ReportProgress(1);
                        }
                        else
                        {
                            bw.ReportProgress(0);
                        }
                    }
                }


                tp = DateTime.Now - reqTime;
            }
            while (tp.TotalSeconds <= 30);
        }

        private void bw_RunWorkerCompleted1(object sender, RunWorkerCompletedEventArgs e)
        {
            infoForm.richTextBox1.Text += " : KONEC     " + DateTime.Now + "\n";
        }
        /// <summary>
        /// Turns the 1 or 0 flag from bw_DoWork1 into OK or ERR lines.
        /// </summary>
        private void bw_ProgressChanged1(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 1)
            {
                infoForm.richTextBox1.Text += " : OK      " + DateTime.Now + "\n";
            }
            else
            {
                infoForm.richTextBox1.Text += " : ERR      " + DateTime.Now + "\n";
            }
        }


        /// <summary>
        /// Builds three communication test workers and wires their handlers, but only the first one
        /// is started in this method. Unlike TestSMM, infoForm is only recreated when null.
        /// </summary>
        private void Test_ZaprachKomunikace()
        {
            pan_main.Enabled = true;
            if (infoForm == null)
            {
                infoForm = new QUADETOR.GUILib.DebugInfoForm();
            }

            infoForm.Show();
            infoForm.richTextBox1.Text = "";

            BackgroundWorker[] bwlist = new BackgroundWorker[3];

            bwlist[0] = new BackgroundWorker();

            bwlist[0].WorkerReportsProgress = true;
            bwlist[0].WorkerSupportsCancellation = true;

            bwlist[0].ProgressChanged += new ProgressChangedEventHandler(TesterMainForm_ProgressChanged);
            bwlist[0].DoWork += new DoWorkEventHandler(TesterMainForm_DoWork);

            infoForm.richTextBox1.Text += deviceManager.deviceUrl.IP + " : START      " + DateTime.Now + "\n";
            // The first worker starts with no argument, so its handler has to use the form's own
            // deviceManager state.
            bwlist[0].RunWorkerAsync();



            bwlist[1] = new BackgroundWorker();

            bwlist[1].WorkerReportsProgress = true;
            bwlist[1].WorkerSupportsCancellation = true;

            bwlist[1].ProgressChanged += new ProgressChangedEventHandler(testkomunikace2);
            bwlist[1].DoWork += new DoWorkEventHandler(testkomunikace3);





            bwlist[2] = new BackgroundWorker();

            bwlist[2].WorkerReportsProgress = true;
            bwlist[2].WorkerSupportsCancellation = true;

            bwlist[2].ProgressChanged += new ProgressChangedEventHandler(komunikaceProcces1);
            bwlist[2].DoWork += new DoWorkEventHandler(komunikaceDoWork1);





        }


        /// <summary>
        /// Gets a channel for the current device URL, builds a progress summary, then reports
        /// progress 1 once and ends after a 10 ms pause.
        /// </summary>
        private void komunikaceDoWork1(object sender, DoWorkEventArgs e)
        {
            CommunicationChannelFactory.GetAbstractChannel(deviceManager.deviceUrl);


            DownloadProgressSummary summary = new DownloadProgressSummary(10, null);

            BackgroundWorker bw = sender as BackgroundWorker;
            bw.ReportProgress(1);
            Thread.Sleep(10);
        }



    }
}
