/*
 * Sets up and tears down the form's device connection. Start-up arguments are parsed into registry
 * values, connection-panel fields and flags. When a device URL was given, the form connects,
 * identifies the device and may go on to an archive download, a settings form or a live-data
 * window, then arranges to close itself on load. Interactive connect, stop and panel commands go
 * to the shared deviceManager or open helper windows. Connection failure, disconnection and
 * RestartCal all lead to Disconnect, which runs on the UI thread, closes dependent windows and
 * replaces deviceManager with a new instance carrying over the progress form and logged-in user,
 * then re-attaches its events and the panels that use it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq.Expressions;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using QUADETOR;
using QUADETOR.Communication;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT;
using QUADETOR.Lib;
using QUADETOR.Lib.DT;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Resources;

namespace ENVIS.Daq
{
    public partial class TesterMainForm : XtraForm, IOperationResultProvider, IInvocable
    {
        /// <summary>
        /// Each argument is matched by prefix at position 0, so switch order mostly doesn't matter.
        /// The exceptions are that the first -DEVURL: becomes the connection target and later ones
        /// become extra devices, and that -SERVER: before -DB: decides what the download panel
        /// shows. A malformed value, such as "-DA:x" failing Convert.ToDecimal, is logged and only
        /// that argument is skipped.
        /// </summary>
        private void setConfigByParameters(string[] parameters)
        {
            bool[] comDir = new bool[3];
            bool[] ipDir = new bool[3];
            // sqlDir[0] is set by -SERVER: and sqlDir[1] by -DB:. Both must be true before the
            // connected device is saved to the database.
            bool[] sqlDir = new bool[2];
            bool DBWorkStarted = false;
            bool recentF6 = false;
            // connint decides at the end whether the form closes on load. It is recomputed once a
            // device URL is present, so this initial true only matters when none was given, and
            // then the form stays open.
            bool connint = true;
            // synch holds the first -DEVURL: value. Empty means no automatic connection, and the
            // whole connect block below is skipped.
            string synch = "";
            bool UEInit = false;
            string iProfile = "";
            bool SetConfig = false;
            int SetConfigPart = 0;
            List<string> DUTs = new List<string>();

            foreach (string param in parameters)
            {
                try
                {
                    if (param.IndexOf("-SERVER:") == 0)
                    {
                        sqlDir[0] = true;
                        // Substring(8) drops the eight-character "-SERVER:" prefix, so
                        // "-SERVER:SQL01" stores "SQL01". The stored user name is reset to null
                        // along with the new server.
                        RegENVIS.writeString("DS", "lastSqlServerInstance", param.Substring(8));
                        RegENVIS.writeString("DS", "lastSqlUserName", null);
                    }
                    else if (param.IndexOf("-DEVURL:") == 0)
                    {
                        // Only the first device URL is connected and identified here. Later ones
                        // are queued in DUTs and used only when the first device is not a generic
                        // tester.
                        if (synch == "")
                            synch = param.Substring(8);
                        else
                        {
                            DUTs.Add(param.Substring(8));
                        }
                    }
                    else if (param.IndexOf("-DB:") == 0)
                    {
                        sqlDir[1] = true;
                        RegENVIS.writeString("DS", "lastSqlDatabaseName", param.Substring(4));

                        // Both database boxes are refreshed from the registry at this point. If
                        // -DB: comes before -SERVER:, the server box shows the value stored before
                        // this run.
                        downloadPanel1.tServerName.Text = RegENVIS.Read("DS", "lastSqlServerInstance", (string)null);
                        downloadPanel1.tDatabaseName.Text = RegENVIS.Read("DS", "lastSqlDatabaseName", (string)null);
                    }
                    else if (param.IndexOf("-s:") == 0)
                    {
                        connectionPanel1.cb_PortSpeed.Text = param.Substring(3);
                        comDir[1] = true;
                    }
                    else if (param.IndexOf("-COM:") == 0)
                    {
                        connectionPanel1.cb_serialPorts.Text = param.Substring(5);
                        comDir[0] = true;
                    }
                    else if (param.IndexOf("-IP:") == 0)
                    {
                        connectionPanel1.cbox_Address.Text = param.Substring(4);
                        ipDir[0] = true;
                    }
                    else if (param.IndexOf("-TC:") == 0)
                    {
                        // Convert.ToInt32 throws on non-numeric text. The catch below logs it and
                        // moves on to the next argument.
                        connectionPanel1.comTabPanel.SelectedTabPageIndex = Convert.ToInt32(param.Substring(4));
                    }
                    else if (param.IndexOf("-DA:") == 0)
                    {
                        // The device address is shared by the serial and TCP setups, so -DA: marks
                        // both comDir[2] and ipDir[2].
                        connectionPanel1.num_DevAddr.Value = Convert.ToDecimal(param.Substring(4));
                        ipDir[2] = true;
                        comDir[2] = true;
                    }
                    else if (param.IndexOf("-PORT:") == 0)
                    {
                        // The port text goes through Convert.ToDecimal and back, so "-PORT:0502"
                        // becomes "502", and non-numeric text throws and is logged.
                        connectionPanel1.ctcpPort.Text = Convert.ToDecimal(param.Substring(6)).ToString();
                        ipDir[1] = true;
                    }
                    else if (param.IndexOf("-PATCH") == 0)
                    {
                        // Switches without a colon are plain prefix matches, so any argument
                        // starting with "-PATCH" sets Patch. Patch, Cfgs and ActData are form
                        // fields that outlive this method.
                        Patch = true;
                    }
                    else if (param.IndexOf("-CFGS") == 0)
                    {
                        Cfgs = true;
                    }
                    else if (param.IndexOf("-ACTDATA") == 0)
                    {
                        ActData = true;
                    }
                    else if (param.IndexOf("-JALTARO") == 0)
                    {
                        // "-JALTARO" turns on the live-data path and asks for the live-data window
                        // to open straight away after connecting.
                        ActData = true;
                        recentF6 = true;
                    }
                    else if (param.IndexOf("-CFG:") == 0)
                    {
                        SetConfig = true;
                        // -CFG:n picks the settings section opened after connecting. Values 0 to 5
                        // select ALL, CONFIG, METERING, INOUT, FACTORY and RADIO, and any other
                        // number opens no settings form.
                        SetConfigPart = Convert.ToInt32(param.Substring("-CFG:".Length));
                    }
                    else if (param.IndexOf("-IPROFILE:") == 0)
                    {
                        // Quotes are stripped before the prefix is cut, so -IPROFILE:"name" yields
                        // name. UEInit then makes the profile's data source load after the device
                        // is assigned.
                        iProfile = param.Replace("\"", "").Substring("-IPROFILE:".Length);
                        UEInit = true;
                    }
                }
                catch (Exception exp)
                {
                    // Errors are caught per argument, so one bad switch doesn't stop the remaining
                    // ones from being read.
                    log.Error("Error while reading aplication parameters", exp);
                }
            }
            try
            {
                //Spusteni parovani na zaklade vstupnich parametru.
                if (synch.Length > 0)
                {
                    // The panel and deviceManager are both set from the same URL before the
                    // connect call below.
                    DeviceUrl deviceUrl = new DeviceUrl(synch);
                    connectionPanel1.SetGuiByDeviceUrl(deviceUrl);
                    deviceManager.AssignDevice(deviceUrl);
                    if (UEInit)
                    {
                        // This runs before connecting and uses the server and database names
                        // already in the registry. When none were stored, empty strings are
                        // passed.
                        ENVIS.Business.ServiceFacade.serviceBll.KWZ_LoadUeDataSource(deviceManager,
                                                          RegENVIS.Read("DS", "lastSqlServerInstance", ""),
                                                          RegENVIS.Read("DS", "lastSqlDatabaseName", ""), null, null, iProfile);
                    }
                    // MyForm is a modeless wait window. Refresh plus the 200 ms sleep give it a
                    // chance to paint before the following calls run on this thread.
                    MyForm = new MessageForm();
                    MyForm.Text = Text;

                    MyForm.label1.Text = GlobalTR.AutomaticConnectionTo + " : " + synch + "\n " + GlobalTR.PleaseWait;
                    MyForm.Show();
                    MyForm.Refresh();
                    System.Threading.Thread.Sleep(200);

                    // A plain automatic connection (no -ACTDATA/-JALTARO and no -PATCH) keeps the
                    // form open. Otherwise connint starts false, so the form closes on load unless
                    // the failure prompt below sets it again.
                    if (!ActData && !Patch)
                        connint = true;
                    else
                        connint = false;
                    // On a failed connect in patch mode, only an error is shown and connint keeps
                    // its value. Otherwise the user is asked whether to open the DAQ window, and
                    // connint becomes true only for Yes.
                    if (!deviceManager.Connect(false, false))
                    {
                        if (Patch)
                            AdvancedMessageBox.Show(deviceManager.Error, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        else
                            connint = (AdvancedMessageBox.Show(deviceManager.Error + "\n \n" + GlobalTR.DoYouWantToOpenDAQWindow, GlobalTR.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.None,MessageBoxDefaultButton.Button1) == DialogResult.Yes);
                    }
                    // This is reached even after a failed Connect. The state check keeps the later
                    // steps from running against a device that isn't connected.
                    if (deviceManager.ConnectedState == DeviceManager.EConnectionState.Connected)
                    {
                        // Everything below applies only to devices that are not generic testers. A
                        // generic tester goes to the else branch and is disconnected.
                        if (!deviceManager.IdentifyDevice(false, false).isDeviceType( EDeviceType.TESTER_GENERIC))
                        {//Pokud nebyl deviceManager pripojen k testeru
                            if (DUTs.Count > 0)
                            {
                                // Each extra URL gets its own DeviceManager. It is kept in
                                // devManagers only if it both connects and identifies as something
                                // other than a generic tester.
                                devManagers = new List<DeviceManager>();
                                foreach (string newDut in DUTs)
                                {
                                    DeviceUrl url = new DeviceUrl(newDut);
                                    DeviceManager newDevMan = new DeviceManager(ENVIS.Business.ServiceFacade.serviceBll.deviceOperation, ENVIS.Facade.EnvisFacade.GetMRetisBll,ENVIS.Business.ServiceFacade.serviceBll, ENVIS.Facade.EnvisFacade.Instance, this, "ENVIS.Daq", "2.5.24.17692");

                                    newDevMan.AssignDevice(url);
                                    if (newDevMan.Connect(false, false))
                                        if (!newDevMan.IdentifyDevice(false, false).isDeviceType(EDeviceType.TESTER_GENERIC))
                                            devManagers.Add(newDevMan);
                                    }
                            }
                            // dialog stays true from here until the finally block resets it,
                            // including while deviceManager_Identificated runs just after.
                            dialog = true;
                            deviceManager_Identificated(null, null);

                            // The device is saved to the database only when both -SERVER: and -DB:
                            // were given. The wait window is updated first to name the server and
                            // database.
                            if(sqlDir[0] && sqlDir[1])
                            {
                                string serverName = RegENVIS.Read("DS", "lastSqlServerInstance", "");
                                string dbName = RegENVIS.Read("DS", "lastSqlDatabaseName", "");
                                MyForm.label1.Text = GlobalTR.ConnectionToDatabase + " \n Server: " + serverName + "\n DB: " + dbName + "\n " + GlobalTR.PleaseWait;
                                MyForm.Refresh();
                                System.Threading.Thread.Sleep(200);
                                ENVIS.Business.ServiceFacade.serviceBll.Device_SaveToDB(deviceManager, serverName, dbName, null, null);
                                if (Patch)
                                {
                                    string serName = null, datbName = null, userName = null, password = null;
                                    // The archive download runs only when the database test
                                    // returns 1. The call fills serName, datbName, userName and
                                    // password through ref, and those values become the download
                                    // destination.
                                    if (ENVIS.Facade.EnvisFacade.Instance.ConnectDbAndTest("ENVIS.Daq", "2.5.24.17692", true, ref serName, ref datbName, ref userName, ref password, null, false) == 1)
                                    {

                                        string zalozkaText = GlobalTR.ArchiveDownload;
                                        
                                        AdvancedProgressForm progForm = new AdvancedProgressForm(zalozkaText);
                                        EDestinationStahovani dest = EDestinationStahovani.SQLdatabase;
                                        EZpusobStahovani zusob = EZpusobStahovani.SMP;
                                        // The download manager is attached to deviceManager and
                                        // uses the progress form's background worker. dest is
                                        // fixed to SQLdatabase, so Dest_Set always runs on this
                                        // path.
                                        deviceManager.dowMan = new DownloadManager(deviceManager, progForm.bw, zusob, dest, 0);
                                        if (dest == EDestinationStahovani.SQLdatabase)
                                            deviceManager.dowMan.Dest_Set(serName, datbName, userName, password);
                                        progForm.countDown = 10;

                                        progForm.Show();
                                        progForm.MainSummary = new DownloadProgressSummary(10, deviceManager.dowMan);
                                        // When the progress form closes,
                                        // AutomaticDownloadProgresFormClosed closes this form too,
                                        // which ends the patch run.
                                        progForm.FormClosed += AutomaticDownloadProgresFormClosed;
                                        progForm.StartPosition = FormStartPosition.CenterScreen;
                                        deviceManager.dowMan.GUI = progForm;
                                        deviceManager.dowMan.summary1 = progForm.MainSummary;
                                        ENVIS.Business.ServiceFacade.serviceBll.DownloadArchive(deviceManager.dowMan);
                                        // Setting DBWorkStarted stops the failure message after
                                        // the try block. The main form is hidden and removed from
                                        // the taskbar so that only the progress form remains on
                                        // screen.
                                        DBWorkStarted = true;
                                        Visible = false;
                                        WindowState = FormWindowState.Minimized;
                                        ShowInTaskbar = false;
                                    }
                                }
                            }
                            // Settings mode applies only outside patch mode. The wait window is
                            // closed first so it isn't left open behind the settings form.
                            if (!Patch & SetConfig)
                            {
                                if (MyForm != null && !MyForm.IsDisposed)
                                    MyForm.Close();

                                // Each SettingFormManaged is only constructed here, and the
                                // instance is not stored or shown by this method.
                                if (SetConfigPart == 0)
                                    new SettingFormManaged(SettingFormManaged.EConfig.ALL, deviceManager);
                                if (SetConfigPart == 1)
                                    new SettingFormManaged(SettingFormManaged.EConfig.CONFIG, deviceManager);
                                if (SetConfigPart == 2)
                                    new SettingFormManaged(SettingFormManaged.EConfig.METERING, deviceManager);
                                if (SetConfigPart == 3)
                                    new SettingFormManaged(SettingFormManaged.EConfig.INOUT, deviceManager);
                                if (SetConfigPart == 4)
                                    new SettingFormManaged(SettingFormManaged.EConfig.FACTORY, deviceManager);
                                if (SetConfigPart == 5)
                                    new SettingFormManaged(SettingFormManaged.EConfig.RADIO, deviceManager);



                                // Subscribing CloseOnLoad makes this form close itself as soon as
                                // it first loads.
                                this.Load += CloseOnLoad;
                            }
                            if (!Patch && ActData)
                            {
                                // Live-data mode also closes the main form on load. With -JALTARO
                                // the live-data window is first shown modally here.
                                this.Load += CloseOnLoad;
                                if (recentF6)
                                {
                                    if (MyForm != null && !MyForm.IsDisposed)
                                        MyForm.Close();
                                    // ALIP devices get the ALIP window type. Other devices need a
                                    // JaltaroData block, read from identZPA for HWAPR or fetched
                                    // through the device provider otherwise, and no window opens
                                    // if it comes back null.
                                    if (deviceManager.DeviceConnected.isDeviceType(EDeviceType.ALIP))
                                    {
                                        FormDeviceActData dd = new FormDeviceActData(deviceManager, FormDeviceActData.EWinType.ALIP);
                                        dd.ShowDialog();
                                    }
                                    else
                                    {
                                        SmpJaltaroActData JaltaroData = null;
                                        if (deviceManager.DeviceConnected.isDeviceType(EDeviceType.HWAPR))
                                            JaltaroData = deviceManager.identZPA.JaltaroData;
                                        else
                                            JaltaroData = (SmpJaltaroActData)ENVIS.Business.ServiceFacade.instance.DeviceProvider.GetSmpData(deviceManager.deviceUrl, typeof(SmpJaltaroActData), deviceManager.encryptM);
                                        if (JaltaroData != null)
                                        {
                                            FormDeviceActData dd = new FormDeviceActData(deviceManager, JaltaroData, false);
                                            dd.ShowDialog();
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            deviceManager.Disconnect(false); //pri neideal ALIPU nebude odpojen
                        }
                    }
                    // ActData is reset only when a device URL was given. Patch is reset at the
                    // end, after the patch checks below have run.
                    ActData = false;
                }
            } catch (IOException exp) {
                // Port I/O errors get a shorter message than other exceptions. In both cases
                // dialog is reset in finally.
                showMessage(exp.Message);
                log.Error(string.Format("Open/close port exception{0}", exp.Message));
                log.Debug(exp);
            } catch (Exception exp){
                showMessage(exp.Message, exp);
                log.Fatal("Unsupported exception!", exp);
            } finally {
                dialog = false;
            }

            // The wait window is closed on every path, including after an exception.
            if (MyForm != null && !MyForm.IsDisposed)
                MyForm.Close();
            // In patch mode, any run that didn't start an archive download reports failure, hides
            // the form and closes it on load. This covers a missing device URL, a failed connect,
            // missing -SERVER:/-DB: or a failed database test.
            if (Patch && DBWorkStarted == false)
            {
                AdvancedMessageBox.Show(GlobalTR.AutomaticArchiveDownloadFail, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                Visible = false;
                WindowState = FormWindowState.Minimized;

                ShowInTaskbar = false;
                this.Load += CloseOnLoad;
            }

            if (!Patch) // SMP fix
            {
                // Both halves reduce to !connint. Outside patch mode the form closes on load
                // whenever connint ended false, including when the user declined the DAQ-window
                // prompt.
                if ((ActData && !connint) || (!ActData && !connint))
                {
                    this.Load += CloseOnLoad;
                }
            }
            // Patch is cleared only after an automatic connection attempt, so a -PATCH run without
            // -DEVURL: leaves it set.
            if (synch.Length > 0)
                Patch = false;
        }

        /// <summary>
        /// Attached to Load by the start-up logic. Closing from Load shuts the form before the user
        /// can work in it.
        /// </summary>
        void CloseOnLoad(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Closes the main form as soon as the automatic download's progress form closes.
        /// </summary>
        void AutomaticDownloadProgresFormClosed(object sender, FormClosedEventArgs e)
        {
            Close();
        }
        

        private void customizeReleaseVersion()
        {
            navBarDebugControls.Visible = false;
        }
        
        /// <summary>
        /// While a connection is still being set up, it is aborted through the panel. In any other
        /// state, deviceManager.Stop is called after a status message.
        /// </summary>
        private void connectionPanel1_Stop(object sender, EventArgs e)
        {
            if (deviceManager.ConnectedState == DeviceManager.EConnectionState.Connecting)
            {
                connectionPanel1.DoDisconnect(true);
            }
            else
            {
                displayMessage(GlobalTR.Stopping);
                deviceManager.Stop();
            }
        }

        /// <summary>
        /// Dispatches on the text command set by the connection panel, and unknown strings do
        /// nothing. SERVER opens the server view and then closes this form.
        /// </summary>
        private void connectionPanel1_Command(object sender, EventArgs e)
        {
            if (connectionPanel1.command == "SERVER")
            {
                OpenServer();
                Close();
            }
            else if (connectionPanel1.command == "LOCATE")
            {
                LocatorForm.Create(connectionPanel1, ENVIS.Business.ServiceFacade.serviceBll.deviceOperation);
            }
            else if (connectionPanel1.command == "TERMINAL")
            {
                OpenTerminal();
            }
            else if (connectionPanel1.command == "TERMINAL2")
            {
                OpenTerminal2();
            }
            else if (connectionPanel1.command == "ATCOMMAND")
            {
                OpenAtTerminal();
            }
            else if (connectionPanel1.command == "DOWNLOAD")
            {
                DownloadForm downloads = new DownloadForm(deviceManager,this);
                downloads.Show();
            }
            else if (connectionPanel1.command == "MULTIPLEDOWNLOAD")
            {
                MultipleDownloadForm downloads = new MultipleDownloadForm(deviceManager);
                downloads.Show();
            }
            else if (connectionPanel1.command == "COMUNICATION")
            {
                OpenCommunicationTest();
            }
            else if (connectionPanel1.command == "XMLEDIT")
            {
                OpenXMLedit();
            }
            else if (connectionPanel1.command == "UDPSENDER")
            {
                OpenUDPsender();
            }
            else if (connectionPanel1.command == "TEST")
            {
                Test_Modbus();
            }
            else if (connectionPanel1.command == "METEX")
            {
                // METEX builds a resizable live-data window holding one panel with a new
                // DeviceManager. It then starts a thread that reads serial lines and pushes each
                // value into that panel through updatedata.
                List<float> ss = new List<float>();
                zobrazeni = new FormDeviceActData();
                panel = new ActDataPanel_PA33();
                zobrazeni.Controls.Add(panel);
                zobrazeni.Size = new System.Drawing.Size(1024, 768);
                zobrazeni.FormBorderStyle = FormBorderStyle.Sizable;
                zobrazeni.Show();
                panel.Dock = DockStyle.Fill;
                panel.ActDataC = new SmpActDataC();
                panel.devM = new DeviceManager();
                panel.GrafINI();


                System.Threading.Thread threadu = new System.Threading.Thread(nactidata);
                threadu.Start();
            }
            else if (connectionPanel1.command == "CALIBRATION")
            {
                // Only one calibration window is kept. A missing or disposed one is recreated and
                // its saved location restored, while an open one is just brought to the front.
                if (formCalib == null || formCalib.IsDisposed)
                {
                    formCalib = new TesterCalibrationForm(deviceManager.deviceUrl, ENVIS.Business.ServiceFacade.instance.DeviceProvider, deviceManager, this);
                    formCalib.Show();
                    ZapamatujGUI.LoadLocation(formCalib, "Calibration", true, true, true);
                }
                else
                {
                    formCalib.BringToFront();
                }
            }
            else if (connectionPanel1.command == "CONSTANTS")
            {
                // The constructor runs with the current deviceManager. The form is not shown or
                // stored here.
                TesterCalibrationForm ss = new TesterCalibrationForm(deviceManager);
            }
            else if (connectionPanel1.command == "FAKESMP")
            {
                // Flips a static flag on the communication layer each time the command arrives, so
                // the setting is shared process-wide.
                QUADETOR.Communication.CommIO.fakeSMPQ = !QUADETOR.Communication.CommIO.fakeSMPQ;
            }
        }

        /// <summary>
        /// Delegate used to hand one reading from the serial-reading thread to the window's UI
        /// thread.
        /// </summary>
        delegate void delegat(float xxx);
        /// <summary>
        /// Runs on the UI thread through Invoke. Only element 0 of uLN is overwritten, then the
        /// graph and the displayed values are redrawn from ActDataC.
        /// </summary>
        void updatedata(float xxx)
        {
            panel.ActDataC.uLN[0] = xxx;
            panel.UpdateGraf();
            panel.UpdateData(panel.ActDataC);
        }

        /// <summary>
        /// Opens the port at 1200 baud, 7 data bits, no parity and two stop bits, with DTR on and
        /// RTS off. The loop has no exit condition. Lines with fewer than three space-separated
        /// fields, or whose second field isn't a number, are skipped.
        /// </summary>
        void nactidata()
        {
            SerialPort uSerialPort = new SerialPort("COM27", 1200, Parity.None, 7, StopBits.Two);
            uSerialPort.DtrEnable = true;
            uSerialPort.RtsEnable = false;
            uSerialPort.Handshake = Handshake.None;
            uSerialPort.Open();
            // NewLine is set to CR, so ReadLine splits on carriage returns. For example, "V 230.5
            // AC\r" gives identifier "V" and udata 230.5.
            uSerialPort.NewLine = "\r";
            while (true)
            {                
                string najeceno = uSerialPort.ReadLine();
                string[] sss = najeceno.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (sss.Length < 3)
                    continue;
                string identifier = sss[0];
                float udata;
                if (!float.TryParse(sss[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out udata))
                    continue;
                string komentar= sss[2];
                // Invoke blocks this thread until the UI thread has applied the value.
                zobrazeni.Invoke(new delegat(updatedata), udata);
            }
        }

        /// <summary>
        /// Acts on the panel's state. In Connecting it disconnects; in Disconnected it starts the
        /// flow for the selected device type. In any other state it does nothing.
        /// </summary>
        private void connectionPanel1_Connect(object sender, EventArgs e)
        {
            if (connectionPanel1.ConState == DeviceManager.EConnectionState.Connecting)
            {
                displayMessage(GlobalTR.Disconnecting);
                deviceManager.Disconnect(true);
                this.Text = DefaultText;
            }
            if (connectionPanel1.ConState == DeviceManager.EConnectionState.Disconnected)
            {
                // The URL, UDS settings and language are copied into deviceManager before the
                // branches, so every flow below uses the same settings.
                deviceManager.AssignDevice(connectionPanel1.deviceUrl);
                deviceManager.e_uds = connectionPanel1.KWZ_UDS;
                deviceManager.MUDS = connectionPanel1.MUDS;
                deviceManager.Lang = Lang;

                if ((connectionPanel1.cmb_deviceType.SelectedItem as string) == "Calibration")
                {
                    // For Calibration, HWAPR and ALIP, the panel is put back to disconnected and a
                    // separate window takes over instead of a normal session.
                    connectionPanel1.DoDisconnect(false);
                    if (formCalib == null ||   formCalib.IsDisposed)
                    {
                        formCalib = new TesterCalibrationForm(deviceManager.deviceUrl,ENVIS.Business.ServiceFacade.instance.DeviceProvider, deviceManager, this);
                        formCalib.Show();
                        QUADETOR.GUILib.ZapamatujGUI.LoadLocation(formCalib, "Calibration", true, true, true);
                    }
                    else
                    {
                        formCalib.BringToFront();
                    }
                }
                else if (connectionPanel1.cmb_deviceType.SelectedItem.ToString() == "HWAPR")
                {
                    // The reset command is retried once. The HWAPR dialog opens only if either
                    // attempt succeeded.
                    bool btest = deviceManager.ResetCmd(QUADETOR.Structures.SMP.SmpDevice.SmpResetCodes.RESET_INIT_FN);
                    if (!btest)
                    {
                        btest = deviceManager.ResetCmd(QUADETOR.Structures.SMP.SmpDevice.SmpResetCodes.RESET_INIT_FN);
                    }
                    connectionPanel1.DoDisconnect(false);
                    if (btest)
                    {
                        using (HWAPR_Form f = new HWAPR_Form())
                        {
                            f.ShowDialog(this);
                        }
                    }
                }
                else if (connectionPanel1.cmb_deviceType.SelectedItem.ToString() == "ALIP")
                {
                    // ALIP opens the locator and immediately calls its bar-button handler with
                    // null arguments.
                    LocatorForm.Create(connectionPanel1, this, ENVIS.Business.ServiceFacade.serviceBll.deviceOperation, true);

                    LocatorForm.Locator.barButtonItem4_ItemClick(null, null);
                    connectionPanel1.DoDisconnect(false);
                }
                else if (connectionPanel1.cmb_deviceType.SelectedItem.ToString() == "SERVER")
                {
                    OpenServer();
                    Close();
                }
                else
                {
                    // Normal device types connect with both flags set and then run Test_Modbus.
                    // The outcome is reported through the Connected and ConnectedFail events
                    // attached in Disconnect.
                    displayMessage(GlobalTR.Connecting);
                    deviceManager.Connect(true, true);
                    Test_Modbus();
                }
            }
        }

        /// <summary>
        /// When Konec is already set, no message is shown. A TLS failure with a captured
        /// certificate asks the user whether to trust it, and any other failure shows
        /// deviceManager.Error. Disconnect runs in every case.
        /// </summary>
        private void asyncConection_ConnectionFail(object sender, EventArgs e)
        {
            if (!deviceManager.Konec)
            {
                if (deviceManager.deviceUrl != null 
                    && deviceManager.deviceUrl.isTLS 
                    && deviceManager.LastCertificate != null)
                {
                    BasicCertificate lastCertificate = deviceManager.LastCertificate;
                    DialogResult result = DialogResult.No;
                    String installCertText = "Alternativaly you can install missing certificate\n" + lastCertificate.RootCA + "\ninto your system's trusted root certificate authority store.";
                    // Self-signed certificates get a plain trust prompt. Other certificates also
                    // get the text about installing the root CA into the system store.
                    if (lastCertificate.IsSelfSigned)
                    {
                        result = showQuestion(string.Format("Fingerprint: {0}\nSubject: {1}\nIssuer: {2}\nValid From: {3}\nValid Until: {4}\n\nDo you want to trust this certificate?",
                            lastCertificate.Fingerprint, lastCertificate.Subject, lastCertificate.Issuer, lastCertificate.NotBefore, lastCertificate.NotAfter), 
                            "Unknown Certificate");
                    }
                    else {
                        result = showQuestion(string.Format("Fingerprint: {0}\nSubject: {1}\nIssuer: {2}\nValid From: {3}\nValid Until: {4}\n\n" +
                            "This certificate can not be verified by your system. Do you want to trust it?\n\n",
                            lastCertificate.Fingerprint, lastCertificate.Subject, lastCertificate.Issuer, lastCertificate.NotBefore, lastCertificate.NotAfter) + installCertText, 
                            "Untrusted Certificate");                        
                    }
                    // Yes records the certificate's fingerprint and leaves Konec unset. Any other
                    // answer sets Konec and shows the connection-failed status.
                    if (result == DialogResult.Yes)
                    {
                        lastCertificate.AddFingerprint();
                    }
                    else
                    {
                        deviceManager.Konec = true;
                        displayMessage(GlobalTR.ConnectingFailed);
                    }
                }
                else
                {
                    showMessage(deviceManager.Error);
                }
            }
            Disconnect();
        }

        /// <summary>
        /// Once the link is up, identification is requested with both flags set and a status
        /// message is shown first.
        /// </summary>
        private void asyncConection_Connected(object sender, EventArgs e)
        {
            displayMessage(GlobalTR.ConnectedGettingIdentification);
            deviceManager.IdentifyDevice(true, true);
        }

        private void deviceManager_Disconnected(object sender, EventArgs e)
        {
            displayMessage(GlobalTR.Disconnected);
            Disconnect();
        }

        /// <summary>
        /// Resets the device's NVRAM and disconnects, then waits 6 s over TCP or 17 s otherwise
        /// before reconnecting. It then polls once a second for up to 10 s and opens calibration
        /// only if the state reaches Connected. After marshalling, all these waits run on the UI
        /// thread.
        /// </summary>
        public void RestartCal()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DisconnectDelegate(RestartCal));
                return;
            }
            // isTCP is read before Disconnect because Disconnect replaces deviceManager with a new
            // instance that has no URL from this session.
            bool b_tcp = deviceManager.deviceUrl.isTCP;
            deviceManager.ResetCmd(SmpDevice.SmpResetCodes.RESET_NVRAM_INIT);
            Disconnect();
            if (b_tcp) {
                System.Threading.Thread.Sleep(6000);
            } else {
                System.Threading.Thread.Sleep(17000);
            }
            if (b_tcp)
            {
                connectionPanel1.btn_connect_Click(null, null);
            }
            else
            {
                // Serial reconnects go through bb9600_ItemClick and then wait an extra 2 s.
                bb9600_ItemClick( null, null);
                System.Threading.Thread.Sleep(2000);
            }

            // At most 10 polls of 1 s each. If Connected is never reached, the method returns
            // without opening calibration.
            for (int i = 0; i < 10; i++)
            {
                System.Threading.Thread.Sleep(1000);
                if (deviceManager.ConnectedState == DeviceManager.EConnectionState.Connected)
                {
                    bLeftCalibr_Click(null, null);
                    return;
                }
            }
        }

        public void Disconnect()
        {//Musi byt, protoze se to vola z DeviceManager.Disconnect, kdy je konec threadu, pri startu comm threadu.
            // Calls from other threads are re-posted to the UI thread with Invoke and the current
            // call returns, so the body below always runs on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new DisconnectDelegate(Disconnect));
                return;
            }
            try {
                // Each dependent window is closed only if it exists and isn't disposed, so
                // repeated calls skip windows that are already closed.
                if (formREST != null && !formREST.IsDisposed && !formREST.IsClosing)
                {
                    formREST.Close();
                }
                if (frmActStatus != null && !frmActStatus.IsDisposed)
                    frmActStatus.Close();
                if (formCalib != null && !formCalib.IsDisposed)
                    formCalib.Close();
                if (frmAct != null && !frmAct.IsDisposed)
                    frmAct.Close();
                if (frmActMng != null && !frmActMng.IsDisposed)
                {
                    try
                    {
                        int x = 0;
                        // Live-data updates are stopped first, and the close waits while
                        // DataAreUpdating stays true. It polls every 200 ms up to 4000 times,
                        // about 800 s. Any exception here is swallowed so the rest of Disconnect
                        // still runs.
                        frmActMng.actDataPanelManaged1.ActDataC.StopUpdating = true;
                        while (frmActMng.actDataPanelManaged1.DataAreUpdating && x < 100 * 40) { x++; Thread.Sleep(200); }
                        frmActMng.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
                if (SF != null && !SF.IsDisposed)
                    SF.Close();
                if (STF != null && !STF.IsDisposed)
                    STF.Close();
                if (MNG != null && !MNG.IsDisposed)
                    MNG.Close();
                pLeftMenu.Visible = false;
                connectionPanel1.Visible = true;
                bbText.Visibility = BarItemVisibility.Never;
                log.Info("Closing connection");

                // The panel is reset here only when it isn't in the Connecting state.
                if (connectionPanel1.ConState != DeviceManager.EConnectionState.Connecting)
                {
                    connectionPanel1.DoDisconnect(false);
                }
                pan_main.Enabled = false;
                deviceManager.Disconnect(false);

                navBarGroup5.Expanded = false;
                navBarGroup1.Expanded = false;
                navBarGroup3.Expanded = false;
                navBarGroup10.Expanded = false;
                nbgDownload.Expanded = false;
                navBarIdentify.Expanded = false;
                displayMessage(GlobalTR.Disconnected);
                // The progress form and logged-in user are copied from the old manager before it
                // is replaced, then restored onto the new one.
                object progressForm = deviceManager.downloadProgressForm;
                string user = deviceManager.encryptM.LogedUserName;
                uint userId = deviceManager.encryptM.LogedUserPin;
                // A new DeviceManager replaces the old one after every disconnect. Its four
                // events, thread manager and async operation are attached here, and the panels are
                // re-pointed below, so they don't keep using the discarded instance.
                deviceManager = new DeviceManager(ENVIS.Business.ServiceFacade.serviceBll.deviceOperation, ENVIS.Facade.EnvisFacade.GetMRetisBll, ENVIS.Business.ServiceFacade.serviceBll, ENVIS.Facade.EnvisFacade.Instance, this, "ENVIS.Daq", "2.5.24.17692");
                deviceManager.Connected += asyncConection_Connected;
                deviceManager.ConnectedFail += asyncConection_ConnectionFail;
                deviceManager.Identificated += deviceManager_Identificated;
                deviceManager.Disconnected += deviceManager_Disconnected;
                deviceManager.threadManager = ENVIS.Business.ServiceFacade.serviceBll.threadManager;
                deviceManager.asyncOperation = new QUADETOR.Lib.AsyncOperation();
                deviceManager.downloadProgressForm = progressForm;
                deviceManager.encryptM.LogedUserName = user;
                deviceManager.encryptM.LogedUserPin = userId;

                // An empty user name resets the PIN to 0 and the button caption to "Login".
                // Otherwise the caption shows the logged user's name.
                if (String.IsNullOrEmpty(deviceManager.encryptM.LogedUserName))
                {
                    bbLogin.Caption = "Login";
                    deviceManager.encryptM.LogedUserPin = 0;
                }
                else
                {
                    bbLogin.Caption = "Logged: "+ deviceManager.encryptM.LogedUserName;
                }
                downloadPanel1.Initialize(deviceManager, ENVIS.Facade.EnvisFacade.Instance, true, true, true);
                identifyPanelManaged1.AsignDeviceManager(deviceManager);
                statusBarManaged1.AsignDeviceManager(deviceManager);
                UseWaitCursor = false;
                Refresh();

                // The encryption-form request is one-shot. The flag is cleared before the dialog
                // opens, so a failure inside the dialog won't cause it to show again on the next
                // disconnect.
                if (ShowEncryptionFormOnDisconnect)
                {
                    ShowEncryptionFormOnDisconnect = false;
                    EncryptionForm f = new EncryptionForm(deviceManager);
                    f.Setuid(ShowEncryptionFormOnDisconnectTest, false);
                    // Centres the dialog on this form. For example, a form at Left 100 with Width
                    // 800 and a dialog 400 wide gives 100 + 400 - 200 = 300.
                    f.Left = Left + Width / 2 - f.Width / 2;
                    f.Top = Top + Height / 2 - f.Height / 2;
                    f.ShowDialog(this);
                }
            }
            catch (Exception exp) {
                showMessage(exp.Message);
                log.Error(string.Format("Open/close port exception{0}", exp.Message));
                log.Debug(exp);
            }
            // The cursor reset and repaint run again after the catch, so they still happen when an
            // exception skipped the ones in the try block.
            UseWaitCursor = false;
            Refresh();
        }

        /// <summary>
        /// Hides a navigation group that has no visible item links and shows it otherwise.
        /// </summary>
        public void SetVisibility(NavBarGroup group)
        {
            if (group.VisibleItemLinks.Count == 0)
                group.Visible = false;
            else
                group.Visible = true;
        }
    }
}
