using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using ENVIS.Business;
using ENVIS.Facade;
using QUADETOR.Communication;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Resources;

namespace ENVIS.Daq
{
    /// <summary>
    /// The start of the main window (its constructor), the handlers its designer wires, and the helpers the other
    /// pieces call: messages, the connected device's pages (actual data, configs, info) and the debug tools.
    /// </summary>
    public partial class TesterMainForm : XtraForm, IOperationResultProvider, IInvocable
    {
        const int WM_DEVICECHANGE = 0x0219;
        const int DBT_DEVICEARRIVAL = 0x8000;
        const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        /// <summary>
        /// Builds the window, a device manager bound to it, the connection panel's commands; then the launch
        /// arguments (setConfigByParameters) may connect at once.
        /// </summary>
        public TesterMainForm(string[] parameters)
        {
            InitializeComponent();
            CorrectHeight = -1;
            DefaultText = Text = Application.ProductName;
            DAQsetting = new DAQConnectionSetting();
            string ds = RegENVIS.Read("DAQ", "DAQSetting", "");
            if (!String.IsNullOrEmpty(ds))
            {
                try
                {
                    DAQsetting.StringToSetting(ds);
                }
                catch (Exception ex)
                {
                    log.Error("Can't read DAQ setting", ex);
                }
            }

            deviceManager = new DeviceManager(ServiceFacade.serviceBll.deviceOperation, EnvisFacade.GetMRetisBll, ServiceFacade.serviceBll, EnvisFacade.Instance, this, "ENVIS.Daq", "2.5.24.17692");
            deviceManager.Connected += asyncConection_Connected;
            deviceManager.ConnectedFail += asyncConection_ConnectionFail;
            deviceManager.Identificated += deviceManager_Identificated;
            deviceManager.Disconnected += deviceManager_Disconnected;
            deviceManager.threadManager = ServiceFacade.serviceBll.threadManager;
            deviceManager.asyncOperation = new QUADETOR.Lib.AsyncOperation();
            deviceManager.downloadProgressForm = new TDownloaderFrom();

            // The toolbar's Disconnect (its designer wires no handler): ends the connection, or connects when there is none.
            bbConnect.ItemClick += delegate
            {
                if (deviceManager.ConnectedState == DeviceManager.EConnectionState.Disconnected)
                    connectionPanel1.btn_connect_Click(this, EventArgs.Empty);
                else
                    Disconnect();
            };
            connectionPanel1.Connect += connectionPanel1_Connect;
            connectionPanel1.Stop += connectionPanel1_Stop;
            connectionPanel1.Command += connectionPanel1_Command;
            downloadPanel1.cbFileType.QueryPopUp += cbFileType_QueryPopUp;
            downloadPanel1.cbFileType.KeyDown += cbFileType_KeyDown;
            downloadPanel1.Initialize(deviceManager, EnvisFacade.Instance, true, true, true);
            identifyPanelManaged1.AsignDeviceManager(deviceManager);
            statusBarManaged1.AsignDeviceManager(deviceManager);
            ServiceFacade.serviceBll.threadManager.ReportWorkCompleted += threadManager_ReportWorkCompleted;
            ServiceFacade.serviceBll.threadManager.ReportProgress += threadManager_ReportProgress;
            MouseWheel += TesterMainForm_MouseWheel;
            KeyPreview = true;

            setLanguage(RegENVIS.Read("Setting", "Language", "en"));
            Translate();
#if !DEBUG
            customizeReleaseVersion();
#endif
            pLeftMenu.Visible = false;
            pan_main.Enabled = false;
            bbText.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            nbgDownload.Visible = false;

            setConfigByParameters(parameters);
        }

        #region Messages
        /// <summary>Shows the state in the title's status text (any thread).</summary>
        void displayMessage(string message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new displayMessageDelegate(displayMessage), message);
                return;
            }
            bbText.Caption = message;
            log.Info(message);
        }

        DialogResult showMessage(string message)
        {
            if (InvokeRequired)
                return (DialogResult)Invoke(new showMessageDelegate(showMessage), message);
            return AdvancedMessageBox.Show(this, message, GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        DialogResult showMessage(string message, Exception ex)
        {
            log.Error(message, ex);
            return showMessage(message);
        }

        DialogResult showQuestion(string message, string caption)
        {
            if (InvokeRequired)
                return (DialogResult)Invoke(new showQuestionDelegate(showQuestion), message, caption);
            return AdvancedMessageBox.Show(this, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }
        #endregion

        /// <summary>
        /// The device answered its identification (or failed to): the left menu, the title, the panels and the
        /// pages that fit the device are shown.
        /// </summary>
        void deviceManager_Identificated(object sender, EventArgs e)
        {
            if (deviceManager.ident == null)
            {
                if (!dialog)
                    showMessage(String.IsNullOrEmpty(deviceManager.Error) ? GlobalTR.ConnectingFailed : deviceManager.Error);
                Disconnect();
                return;
            }
            connectionPanel1.ConState = DeviceManager.EConnectionState.Connected;
            connectionPanel1.Visible = false;
            pLeftMenu.Visible = true;
            // The left menu stands in the download panel's group: the panel moves right of it (once) and the window
            // grows by the same, so the panel keeps its width.
            if (downloadPanel1.Left < pLeftMenu.Right)
            {
                downloadPanel1.Width -= pLeftMenu.Right;
                downloadPanel1.Left += pLeftMenu.Right;
                Width += pLeftMenu.Right;
            }
            pan_main.Enabled = true;
            bbText.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            Text = DefaultText + " - " + deviceManager.ident.IdentifyString + " " + deviceManager.ident.DeviceNo + " (" + deviceManager.deviceUrl + ")";
            downloadPanel1.Initialize(deviceManager, EnvisFacade.Instance, true, true, true);
            identifyPanelManaged1.AsignDeviceManager(deviceManager);
            statusBarManaged1.AsignDeviceManager(deviceManager);

            bool uniDev = deviceManager.uni != null;
            foreach (NavBarItem i in new NavBarItem[] { nbConfInstall, nbConfArchive, nbConfIO, nbConfJaltaro, nbConfGeneral, nbConfMM, nbConfWifi, nbConfMSProfile, nbConfPQSettings, nbConfigurationSetting, nbConfModules, nbConfigs })
                i.Visible = uniDev;
            foreach (NavBarItem i in new NavBarItem[] { nbConfSMY, nbConfArchiveSMY, nbConfIOSMY, nbConfJaltaroSMY, nbConfNovar, nbConfSMM })
                i.Visible = !uniDev;
            // The Novar 2500's power-factor settings: a universal device that lists GUI number 16 (the PFC "Device" page).
            nbConfNovar2500.Visible = uniDev && ConfigSummaryString.HasConfig(deviceManager.uni, 16);
            bLeftStatus.Enabled = uniDev && deviceManager.uniS != null;
            SetVisibility(navBarGroup1);
            SetVisibility(navBarGroup3);
            SetVisibility(navBarGroup10);
            navBarGroup5.Expanded = true;
            navBarGroup1.Expanded = true;
            navBarGroup3.Expanded = true;
            navBarGroup10.Expanded = true;
            navBarIdentify.Expanded = true;
            displayMessage(GlobalTR.Connected);

            // -ACTDATA: the actual values open at once and the program ends with their window (the main window closes
            // on load); -JALTARO opens the electricity meter's window instead (setConfigByParameters).
            if (dialog && ActData && Array.IndexOf(Environment.GetCommandLineArgs(), "-JALTARO") < 0)
            {
                if (MyForm != null && !MyForm.IsDisposed)
                    MyForm.Close();
                frmActMng = new ActDataFormManaged(deviceManager);
                frmActMng.ShowDialog();
            }
        }

        #region Left menu
        void bLeftActMain_Click(object sender, EventArgs e)
        {
            OpenActData();
        }

        void bLeftConfigs_Click(object sender, EventArgs e)
        {
            OpenConfig(null);
        }

        void bLeftStatus_Click(object sender, EventArgs e)
        {
            OpenStatus();
        }

        void bLeftManagement_Click(object sender, EventArgs e)
        {
            if (MNG == null || MNG.IsDisposed)
            {
                MNG = new ManagementFormUNI(this, deviceManager);
                MNG.Show(this);
            }
            else
                MNG.BringToFront();
        }

        void bLeftCalibr_Click(object sender, EventArgs e)
        {
            if (formCalib == null || formCalib.IsDisposed)
            {
                formCalib = new TesterCalibrationForm(deviceManager.deviceUrl, ServiceFacade.instance.DeviceProvider, deviceManager, this);
                formCalib.Show();
                ZapamatujGUI.LoadLocation(formCalib, "Calibration", true, true, true);
            }
            else
            {
                formCalib.BringToFront();
            }
        }
        #endregion

        #region Navigation bar
        void nbContainer1_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            NavBarItem i = e.Link.Item;
            try
            {
                if (i == nbActMain) OpenActData();
                else if (i == nbActJaltaro) OpenElmeter();
                else if (i == nbKM_GPRS) OpenStructureWindow(typeof(QUADETOR.Structures.KM_GPRS.GPRSStatus), "KM GPRS");
                else if (i == nbConfInstall || i == nbConfSMM || i == nbConfNovar) OpenConfig(typeof(C_UNI_Install_KLASA));
                else if (i == nbConfArchive) OpenConfig(typeof(C_UNI_MainArchive));
                else if (i == nbConfIO) OpenConfig(typeof(C_UNI_IO));
                else if (i == nbConfJaltaro) OpenConfig(typeof(C_UNI_Jaltaro));
                else if (i == nbConfGeneral) OpenConfig(typeof(C_UNI_Comm));
                else if (i == nbConfMM) OpenConfig(typeof(C_UNI_MM));
                else if (i == nbConfWifi) OpenConfig(typeof(C_UNI_WIFI));
                else if (i == nbConfMSProfile) OpenConfig(typeof(C_UNI_MainArchive));
                else if (i == nbConfPQSettings) OpenConfig(typeof(C_UNI_MainPQ));
                else if (i == nbConfModules) OpenConfig(typeof(C_UNI_Modules));
                else if (i == nbConfNovar2500) OpenConfig(typeof(C_UNI_PFC));
                else if (i == nbConfigurationSetting || i == nbConfigs) OpenConfig(null);
                else if (i == nbConfSMY) new SettingFormManaged(SettingFormManaged.EConfig.ALL, deviceManager);
                else if (i == nbConfArchiveSMY) new SettingFormManaged(SettingFormManaged.EConfig.CONFIG, deviceManager);
                else if (i == nbConfIOSMY) new SettingFormManaged(SettingFormManaged.EConfig.INOUT, deviceManager);
                else if (i == nbConfJaltaroSMY) new SettingFormManaged(SettingFormManaged.EConfig.METERING, deviceManager);
                else if (i == nbConfResetToDefault) ResetToDefault();
                else if (i == nbResetDevice) ResetDevice();
                else if (i == nbApplicationSetting) AppSetting();
                else if (i == nbInfoStatus) OpenStatus();
                else if (i == nbInfoTime) OpenInstrumentTime();
                else if (i == nbInfoIdentify) OpenStructureWindow(deviceManager.ident, GlobalTR.Identify);
                else if (i == nbInfoNotebook) OpenStructureWindow(deviceManager.notebookSMP, GlobalTR.Notebook);
                else if (i == nbDebugLog) barLogReader_ItemClick(null, null);
                else if (i == nbInfoAbout) barAboutDaq_ItemClick(null, null);
                else if (i == nbDebugCalibrationForm) bLeftCalibr_Click(null, null);
                else if (i == nbDebugDownloadAll) connectionPanel1.OnCommand("DOWNLOAD");
                else if (i == nbDebugZahoreni) Zahoreni();
                else if (i == nbDebugVyhoziNastaveni) DefaultArchive();
                else if (i == nbDebugInfoTimes) OpenStructureWindow(typeof(SmpRTCTime), GlobalTR.InstrumentTime);
                else if (i == nbDebugResetInfoTimes) deviceManager.ResetCmd(SmpDevice.SmpResetCodes.RESET_INFO_TIMES);
                else if (i == nbDebugGetSmpConstants) OpenStructureWindow(deviceManager.GetUniversalConstants(), GlobalTR.GetConstants);
            }
            catch (Exception ex)
            {
                showMessage(ex.Message, ex);
            }
        }

        void nbContainer1_GroupCollapsed(object sender, NavBarGroupEventArgs e)
        {
            CorrectHeight = -1;
        }

        /// <summary>A group that holds a control is as high as the control asks.</summary>
        void navBarGroup3_CalcGroupClientHeight(object sender, NavBarCalcGroupClientHeightEventArgs e)
        {
            if (e.Group != null && e.Group.ControlContainer != null && e.Group.ControlContainer.Controls.Count > 0)
                e.Height = e.Group.ControlContainer.Controls[0].Height;
        }

        void navBarControl3_Click(object sender, EventArgs e)
        {
            navBarIdentify.Expanded = !navBarIdentify.Expanded;
        }

        void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            barAboutDaq_ItemClick(null, null);
        }

        void backGroundOperationPanel1_SizeChanged(object sender, EventArgs e)
        {
            nbgDownload.Expanded = nbgDownload.Visible = backGroundOperationPanel1.list.Count > 0;
        }

        /// <summary>A running download of the ThreadManager goes to the Recently Downloaded list.</summary>
        void threadManager_ReportProgress(object sender, EventArgs e)
        {
            if (sender is DownloadManager)
                backGroundOperationPanel1.ReportProgress((DownloadManager)sender);
        }
        #endregion

        #region Device pages
        /// <summary>Actual values: the universal window, or the electricity meter of a classic device.</summary>
        void OpenActData()
        {
            if (frmActMng == null || frmActMng.IsDisposed)
            {
                frmActMng = devManagers != null && devManagers.Count > 0 ? new ActDataFormManaged(deviceManager, devManagers) : new ActDataFormManaged(deviceManager);
                frmActMng.Show();
            }
            else
                frmActMng.BringToFront();
        }

        void OpenElmeter()
        {
            if (deviceManager.uni != null)
            {
                if (frmELM == null || frmELM.IsDisposed)
                {
                    frmELM = new Elmeter_UNI(deviceManager);
                    frmELM.Show();
                }
                else
                    frmELM.BringToFront();
                return;
            }
            SmpJaltaroActData JaltaroData = (SmpJaltaroActData)ServiceFacade.instance.DeviceProvider.GetSmpData(deviceManager.deviceUrl, typeof(SmpJaltaroActData), deviceManager.encryptM);
            if (JaltaroData == null)
            {
                showMessage(GlobalTR.Error);
                return;
            }
            frmAct = new FormDeviceActData(deviceManager, JaltaroData, true);
            frmAct.Show();
        }

        /// <summary>
        /// A settings window of the connected universal device, opened on the page of firstPanel (all pages for
        /// null): the config is the one read at identification; OK writes the changes to the device and reads them
        /// back.
        /// </summary>
        void OpenConfig(Type firstPanel)
        {
            if (deviceManager.uni == null)
            {
                new SettingFormManaged(SettingFormManaged.EConfig.ALL, deviceManager);
                return;
            }
            if (SF != null && !SF.IsDisposed)
                SF.Close();
            string title = deviceManager.notebookSMP != null ? deviceManager.notebookSMP.objekt + "/" + deviceManager.notebookSMP.measName : deviceManager.deviceUrl.ToString();
            SF = new SettingFormUNI(deviceManager.uni, deviceManager.ident, title, firstPanel, true, 0, deviceManager);
            if (SF.ShowDialog(this) == DialogResult.OK)
                WriteConfig(SF.GetCFG());
        }

        /// <summary>Writes a changed config to the device and reads the device's config back.</summary>
        public bool WriteConfig(UniversalConfigs cfg)
        {
            if (!cfg.lInfoConfig.Exists(c => c.Changed))
                return true;
            bool ok = cfg.SetData(UniversalConfigs.EDataType.Config);
            if (ok)
                ok = deviceManager.uni.UpdateConfig(UniversalConfigs.EDataType.Config);
            displayMessage(ok ? GlobalTR.Completed : GlobalTR.Error);
            if (!ok)
                showMessage(GlobalTR.Error + ": " + (String.IsNullOrEmpty(deviceManager.Error) ? "configuration not written" : deviceManager.Error));
            return ok;
        }

        void OpenStatus()
        {
            if (deviceManager.uniS == null)
            {
                OpenStructureWindow(typeof(SmpStatus), GlobalTR.Status);
                return;
            }
            deviceManager.uniS.UpdateConfig(UniversalConfigs.EDataType.Status);
            if (STF != null && !STF.IsDisposed)
                STF.Close();
            STF = new StatusFormUNI(deviceManager.uniS, deviceManager.ident, deviceManager.uni,
                deviceManager.notebookSMP != null ? deviceManager.notebookSMP.objekt : "", deviceManager.notebookSMP != null ? deviceManager.notebookSMP.measName : "");
            STF.Show();
        }

        /// <summary>The device clock against the PC clock; Set writes the PC's UTC time.</summary>
        void OpenInstrumentTime()
        {
            using (InstrumentTimeForm f = new InstrumentTimeForm(deviceManager))
                f.ShowDialog(this);
        }

        /// <summary>Read-only values of a structure (read from the device when a type is given).</summary>
        void OpenStructureWindow(object structure, string caption)
        {
            Type t = structure as Type;
            if (t != null)
                structure = deviceManager.GetData(t);
            if (structure == null)
            {
                showMessage(GlobalTR.Error + (String.IsNullOrEmpty(deviceManager.Error) ? "" : ": " + deviceManager.Error));
                return;
            }
            FormDeviceActData f = new FormDeviceActData(deviceManager, structure, false);
            f.Text = caption;
            f.Show();
        }

        void ResetToDefault()
        {
            if (showQuestion(GlobalTR.ResetAllConfigsToDefaultValuesThisOperationWillEraseAllData, GlobalTR.ResetToDefault) != DialogResult.Yes)
                return;
            displayMessage(deviceManager.ResetCmd(SmpDevice.SmpResetCodes.RESET_ERASE_ALL) ? GlobalTR.Completed : GlobalTR.Error);
            Disconnect();
        }

        void ResetDevice()
        {
            if (showQuestion(GlobalTR.DeviceReset + "?", GlobalTR.DeviceReset) != DialogResult.Yes)
                return;
            displayMessage(deviceManager.ResetCmd(SmpDevice.SmpResetCodes.RESET_DEVICE) ? GlobalTR.Completed : GlobalTR.Error);
            Disconnect();
        }

        /// <summary>A page of the Configs group by name, for the management window.</summary>
        public void OpenPage(string page)
        {
            if (page == "Modules")
                OpenConfig(typeof(C_UNI_Modules));
            else if (page == "ResetToDefault")
                ResetToDefault();
            else if (page == "DeviceReset")
                ResetDevice();
        }

        /// <summary>Application setup (the same dialog the main program opens).</summary>
        void AppSetting()
        {
            using (SetupForm setupForm = new SetupForm(new ENVISSetup(), defaultLookAndFeel1, false))
                setupForm.ShowDialog(this);
        }
        #endregion

        #region Tools of the connection panel
        /// <summary>SERVER: the server debug window; the main window closes after it.</summary>
        void OpenServer()
        {
            if (serverForm == null || serverForm.IsDisposed)
                serverForm = new ServerDebugForm();
            serverForm.ShowDialog();
        }

        void OpenTerminal()
        {
            if (termForm == null || termForm.IsDisposed)
                termForm = new TerminalForm(deviceManager, connectionPanel1.deviceUrl, "TERMINAL");
            termForm.Show();
            termForm.BringToFront();
        }

        void OpenTerminal2()
        {
            if (termForm2 == null || termForm2.IsDisposed)
                termForm2 = new TerminalForm(deviceManager, connectionPanel1.deviceUrl, "TERMINAL2");
            termForm2.Show();
            termForm2.BringToFront();
        }

        void OpenAtTerminal()
        {
            if (atDebugForm == null || atDebugForm.IsDisposed)
                atDebugForm = new ATdebugForm(deviceManager, connectionPanel1.deviceUrl);
            atDebugForm.Show();
            atDebugForm.BringToFront();
        }

        void OpenCommunicationTest()
        {
            if (communicationForm == null || communicationForm.IsDisposed)
                communicationForm = new CommunicationTest(connectionPanel1.deviceUrl);
            communicationForm.Show();
            communicationForm.BringToFront();
        }

        void OpenXMLedit()
        {
            if (XMLeditForm == null || XMLeditForm.IsDisposed)
                XMLeditForm = new XMLcomEditor(deviceManager);
            XMLeditForm.Show();
            XMLeditForm.BringToFront();
        }

        void OpenUDPsender()
        {
            if (UDPsenderForm == null || UDPsenderForm.IsDisposed)
                UDPsenderForm = new UDPSenderFrom();
            UDPsenderForm.Show();
            UDPsenderForm.BringToFront();
        }
        #endregion

        #region Export after a download
        /// <summary>
        /// Export of a download through the export plug-in chosen for it: the downloaded file is handed to the main
        /// program (ENVIS.exe FILE:), whose export dialog runs the plug-ins with their settings.
        /// </summary>
        void bwExport_DoWork(object sender, DoWorkEventArgs e)
        {
            DownloadManager dm = e.Argument as DownloadManager;
            if (dm == null || dm.ExportPlugin == null)
                return;
            DownloadProgressSummary dps = new DownloadProgressSummary(100, null);
            dps.AdditionText = GlobalTR.Export;
            (sender as BackgroundWorker).ReportProgress(0, dps);
            string exe = System.IO.Path.Combine(Application.StartupPath, "ENVIS.exe");
            EnvisFacade.Instance.ExecuteModule(exe, "\"FILE:" + (dm.ExportFileName ?? dm.FileName) + "\"");
        }
        #endregion

        #region Communication test workers (Test_ZaprachKomunikace)
        /// <summary>Identifies the device over and over, reporting each answer (1) or failure (0).</summary>
        void TesterMainForm_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = sender as BackgroundWorker;
            while (!bw.CancellationPending)
            {
                SmpIdentify ident = ServiceFacade.instance.DeviceProvider.GetSmpData(deviceManager.deviceUrl, typeof(SmpIdentify), deviceManager.encryptM) as SmpIdentify;
                bw.ReportProgress(ident != null ? 1 : 0);
                Thread.Sleep(1000);
            }
        }

        void TesterMainForm_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            infoForm.richTextBox1.Text += deviceManager.deviceUrl.IP + (e.ProgressPercentage == 1 ? " : OK      " : " : FAIL      ") + DateTime.Now + "\n";
        }

        void testkomunikace3(object sender, DoWorkEventArgs e)
        {
            TesterMainForm_DoWork(sender, e);
        }

        void testkomunikace2(object sender, ProgressChangedEventArgs e)
        {
            TesterMainForm_ProgressChanged(sender, e);
        }

        void komunikaceProcces1(object sender, ProgressChangedEventArgs e)
        {
            infoForm.richTextBox1.Text += " : CHANNEL      " + DateTime.Now + "\n";
        }
        #endregion
    }
}
