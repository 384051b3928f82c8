/*
 * Main window of the DAQ tester: it guards and tidies up closing, restores and saves the window
 * position, applies translated captions, offers export plugins in the download panel and fits the
 * form to the download panel's width. Window position is kept in the "DAQ" registry section:
 * Form1_Load reads Left/Top and TesterMainForm_FormClosing writes them, both skipped when wiz is
 * set. On close, TesterMainForm_FormClosing runs first and may cancel the close; Form1_FormClosed
 * then disconnects the device, persists download and DAQ settings, ends logging and, unless a
 * restart is pending, kills the process. Finished download workers hand their DownloadManager to
 * bw_RunWorkerCompletedExportPlug, which starts the export in a progress form.
 */
using DevExpress.XtraBars;
using DevExpress.XtraNavBar;
using ENVIS.Business;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT;
using QUADETOR.Lib;
using QUADETOR.Types;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ENVIS.Daq
{
    public partial class TesterMainForm : DevExpress.XtraEditors.XtraForm, IOperationResultProvider, IInvocable
    {

        /// <summary>
        /// Active device connection: setLanguage pushes the language to its asyncOperation, and
        /// Form1_FormClosed disconnects it and saves its download progress form.
        /// </summary>
        public DeviceManager deviceManager;
        public List<DeviceManager> devManagers;
        /// <summary>
        /// Serialized with SettingToString into the "DAQSetting" registry value when the form
        /// closes.
        /// </summary>
        DAQConnectionSetting DAQsetting;
        SettingFormUNI SF;
        StatusFormUNI STF;
        ManagementFormUNI MNG;
        public ActDataFormManaged frmActMng;
        Elmeter_UNI frmELM;
        FormDeviceActData frmAct;
        FormDeviceActData frmActStatus;
        TesterCalibrationForm formCalib;
        FormREST formREST;
        /// <summary>
        /// Holds the last language that ServiceFacade accepted in setLanguage; left unchanged if
        /// SetLang throws.
        /// </summary>
        public string Lang;
        int nbH;
        string DefaultText;
        /// <summary>
        /// When true, Form1_Load skips restoring the saved position and TesterMainForm_FormClosing
        /// skips saving it.
        /// </summary>
        bool wiz;
        bool ActData;
        bool Patch;
        bool Cfgs;
        MessageForm MyForm;
        bool dialog;
        FormDeviceActData zobrazeni;
        ActDataPanel_PA33 panel;
        TerminalForm termForm;
        TerminalForm termForm2;
        ServerDebugForm serverForm;
        ATdebugForm atDebugForm;
        CommunicationTest communicationForm;
        XMLcomEditor XMLeditForm;
        UDPSenderFrom UDPsenderForm;
        int CorrectHeight;
        bool ShowStatusIcon;
        int pp;
        bool ShowEncryptionFormOnDisconnect = false;
        string ShowEncryptionFormOnDisconnectTest = "False";
        
        /// <summary>
        /// Info form for debug comunication times
        /// </summary>
        DebugInfoForm infoForm;

        DateTime Test_SMM_DataTime;

        IContainer components;
        BackgroundWorker bw_download;
        FolderBrowserDialog folderBrowserDialog;
        SaveFileDialog saveSelectedObjectDialog;
        OpenFileDialog selectSavedObjectDialog;
        System.Windows.Forms.Timer infoTimer;
        DevExpress.XtraEditors.PanelControl pan_main;
        NavBarGroup navBarGroup10;
        NavBarControl nbContainer1;
        NavBarGroup navBarGroup1;
        NavBarItem nbActMain;
        NavBarItem nbActJaltaro;
        NavBarGroup navBarGroup3;
        NavBarItem nbConfGeneral;
        NavBarItem nbConfInstall;
        NavBarItem nbConfIO;
        NavBarItem nbConfMSProfile;
        NavBarItem nbInfoIdentify;
        NavBarGroup navBarDebugControls;
        NavBarItem nbInfoNotebook;
        NavBarItem nbInfoTime;
        NavBarItem nbDebugInfoTimes;
        NavBarItem nbConfArchive;
        NavBarItem nbInfoStatus;
        NavBarItem nbConfPQSettings;
        NavBarItem nbConfJaltaro;
        NavBarItem nbDebugInfoBlock;
        NavBarItem nbDebugResetInfoTimes;
        NavBarItem nbDebugGetSmpConstants;
        NavBarItem nbDebugResetSmpFeatures;
        NavBarControl navBarControl2;
        NavBarGroup navBarGroup5;
        NavBarGroupControlContainer navBarGroupControlContainer3;
        NavBarControl navBarControl3;
        NavBarGroup navBarIdentify;
        NavBarGroupControlContainer navBarGroupControlContainer4;
        NavBarItem nbConfResetToDefault;
        BackgroundWorker bw_download2;
        DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        NavBarItem nbDebugCalibrationForm;
        NavBarItem nbKM_GPRS;
        NavBarItem nbResetDevice;
        NavBarItem nbConfSMM;
        NavBarItem nbConfNovar;
        LinkLabel linkLabel1;
        NavBarItem nbConfSMY;
        NavBarItem nbConfIOSMY;
        NavBarItem nbConfArchiveSMY;
        NavBarItem nbConfJaltaroSMY;
        ConnectionPanel connectionPanel1;
        NavBarItem nbDebugZahoreni;
        NavBarItem nbDebugVyhoziNastaveni;
        NavBarItem nbDebugDownloadAll;
        NavBarGroupControlContainer navBarGroupControlContainer2;
        /// <summary>
        /// Its Expanded state and control container decide whether TesterMainForm_MouseWheel
        /// forwards wheel events to the nav bar.
        /// </summary>
        NavBarGroup nbgDownload;
        BackGroundOperationPanel backGroundOperationPanel1;
        NavBarItem nbConfWifi;
        /// <summary>
        /// Supplies the cbFileType combo that UpdateExpPlugs extends with export plugins; its
        /// settings are saved under "DAQ\Download" on close.
        /// </summary>
        DownloadPanel downloadPanel1;
        IdentifyPanelManaged identifyPanelManaged1;
        NavBarGroupControlContainer navBarGroupControlContainer5;
        NavBarGroup navBarGroupBasic;
        StatusBarManaged statusBarManaged1;
        NavBarItem nbConfModules;
        NavBarItem nbDebugLog;
        NavBarItem nbInfoAbout;
        NavBarItem nbApplicationSetting;
        NavBarItem nbConfMM;
        NavBarItem nbConfigurationSetting;
        NavBarItem nbConfNovar2500;
        NavBarItem nbConfigs;
        DevExpress.XtraEditors.PanelControl pMenu;
        BarDockControl barDockControlLeft;
        BarDockControl barDockControlRight;
        BarDockControl barDockControlBottom;
        BarDockControl barDockControlTop;
        BarManager barManager1;
        Bar bar;
        BarButtonItem bbAppSeting;
        BarButtonItem bbLogReader;
        BarButtonItem bbAboutDaq;
        DevExpress.XtraEditors.PanelControl pLeftMenu;
        DevExpress.XtraEditors.SimpleButton bLeftCalibr;
        DevExpress.XtraEditors.SimpleButton bLeftConfigs;
        DevExpress.XtraEditors.SimpleButton bLeftActMain;
        ImageList ilLeft;
        BarButtonItem bbConnect;
        BarSubItem bbSetup;
        BarSubItem bbHelp;
        BarButtonItem bbConnectionSetting;
        BarButtonItem bbLocator;
        DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        BarStaticItem bbText;
        BarButtonItem bb9600;
        BarButtonItem bbWizard;
        BarButtonItem barButtonItem1;
        DevExpress.XtraEditors.SimpleButton bLeftStatus;
        DevExpress.XtraEditors.SimpleButton bLeftShortCut;
        DevExpress.XtraEditors.SimpleButton bLeftManagement;
        BarButtonItem bbLogin;
        DevExpress.XtraEditors.SimpleButton simpleButton1;
        BarButtonItem bbInstallDriver;


        /// <summary>
        /// Confirmation is asked only for user-initiated closes; other close reasons go ahead
        /// without a prompt. The position is written even when the user cancels the close.
        /// </summary>
        void TesterMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
                e.Cancel = !CheckBeforeClose();
            // Left and Top describe the restore position only in the Normal state; a minimized
            // window reports off-screen coordinates, so saving them there would make the next
            // start ignore or misplace the window.
            if (this.WindowState == FormWindowState.Normal && !wiz)
            {
                RegENVIS.writeInt("DAQ", "Left", this.Left);
                RegENVIS.writeInt("DAQ", "Top", this.Top);
            }
        }

        /// <summary>
        /// Returns false only when background downloads are running and the user does not answer
        /// Yes. Button2 (No) is the default, so pressing Enter keeps the window open and the
        /// downloads alive.
        /// </summary>
        bool CheckBeforeClose()
        {
            if (ServiceFacade.instance.GetServiceBll().threadManager.ThreadIsRunning())
            {
                if (AdvancedMessageBox.Show(this, Resources.GlobalTR.ActiveDownloadSOnTheBackgroundIfYouLlCloseTheWindowNowTheyWillBeTerminatedDo35861535, Resources.GlobalTR.Confirmation,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return false;
            }

            return true;
        }


        #region Dialogs/Forms
        /// <summary>
        /// ServiceFacade.SetLang is called first. If it throws, Lang and the async operation keep
        /// their old language and the error is only logged, so callers get no exception.
        /// </summary>
        private void setLanguage(string lang)
        {
            try
            {
                ServiceFacade.instance.SetLang(lang);
                log.Debug(string.Format("Language has been set to \"{0}\"", lang));
                this.Lang = lang;
                // The pending async operation gets the same language so that texts it produces
                // match the user interface.
                if (deviceManager.asyncOperation != null)
                {
                    deviceManager.asyncOperation.Lang = lang;
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("Can't set language \"{0}\"", lang), e);
            }
        }

        /// <summary>
        /// Each caption is looked up in Resources.GlobalTR when this runs, so the texts reflect the
        /// resource language at that moment; items changed later need another call. The Wi-Fi
        /// caption is a literal and does not change with the language.
        /// </summary>
        private void Translate()
        {
            bar.Text = Resources.GlobalTR.Tools;
            // The caption shows the fixed rate 115200 appended to the translated Connect text.
            bb9600.Caption = Resources.GlobalTR.Connect + " 115200";
            bbAboutDaq.Caption = String.Format(Resources.GlobalTR.About0, Application.ProductName);
            bbAppSeting.Caption = Resources.GlobalTR.ApplicationSetup;
            // The connect button starts out captioned Disconnect.
            bbConnect.Caption = Resources.GlobalTR.Disconnect;
            bbConnectionSetting.Caption = Resources.GlobalTR.ConnectionSetting;
            bbHelp.Caption = Resources.GlobalTR.Help;
            bbLocator.Caption = Resources.GlobalTR.Locator;
            bbLogin.Caption = Resources.GlobalTR.Login;
            bbLogReader.Caption = Resources.GlobalTR.LogReader;
            bbSetup.Caption = Resources.GlobalTR.Setup;
            bbWizard.Caption = Resources.GlobalTR.Wizard;

            bLeftActMain.Text = Resources.GlobalTR.ActData;
            bLeftCalibr.Text = Resources.GlobalTR.Calibration;
            bLeftConfigs.Text = Resources.GlobalTR.Configs;
            bLeftManagement.Text = Resources.GlobalTR.Management;
            bLeftShortCut.Text = Resources.GlobalTR.Shortcut;
            bLeftStatus.Text = Resources.GlobalTR.Status;

            linkLabel1.Text = String.Format(Resources.GlobalTR.About0, Application.ProductName);
            navBarGroup1.Caption = Resources.GlobalTR.ActualData;
            navBarGroup10.Caption = Resources.GlobalTR.Info;
            navBarGroup3.Caption = Resources.GlobalTR.Configs;
            
            navBarGroup5.Caption = Resources.GlobalTR.ArchiveDownloader;
            navBarGroupBasic.Caption = Resources.GlobalTR.BasicOperation;
            navBarIdentify.Caption = Resources.GlobalTR.Identify;
            nbActJaltaro.Caption = Resources.GlobalTR.ElectricityMeter;
            nbActJaltaro.Hint = Resources.GlobalTR.DisplayElectricityMeterValues;
            nbActMain.Caption = Resources.GlobalTR.Main;
            nbActMain.Hint = Resources.GlobalTR.DisplayWindowWithTheCurrentlyMeasuredData;
            nbApplicationSetting.Caption = Resources.GlobalTR.ApplicationSetup;
            nbConfArchive.Caption = Resources.GlobalTR.Archive;
            nbConfArchive.Hint = Resources.GlobalTR.ShowMainArchiveConfig;
            nbConfArchiveSMY.Caption = Resources.GlobalTR.Archive;
            nbConfJaltaro.Caption = Resources.GlobalTR.ElectricityMeter;
            nbConfJaltaro.Hint = Resources.GlobalTR.ShowElMeterConfig;
            nbConfPQSettings.Caption = Resources.GlobalTR.PQSettings;
            nbConfPQSettings.Hint = Resources.GlobalTR.ShowPQSettingsConfig;
            nbConfJaltaroSMY.Caption = Resources.GlobalTR.ElectricityMeter;
            nbConfGeneral.Caption = Resources.GlobalTR.General;
            nbConfGeneral.Hint = Resources.GlobalTR.ShowGeneralConfig;
            nbConfigs.Caption = Resources.GlobalTR.Configs;
            nbConfigurationSetting.Caption = Resources.GlobalTR.ConfigurationSetting;
            nbConfInstall.Caption = Resources.GlobalTR.Install;
            nbConfInstall.Hint = Resources.GlobalTR.ShowInstallationConfig;
            nbConfIO.Caption = Resources.GlobalTR.InputOutput;
            nbConfIO.Hint = Resources.GlobalTR.ShowOutputConfig;
            nbConfIOSMY.Caption = Resources.GlobalTR.InputOutput;
            nbConfMM.Caption = Resources.GlobalTR.ModbusMaster;
            nbConfModules.Caption = Resources.GlobalTR.ModuleActivation;
            nbConfMSProfile.Caption = Resources.GlobalTR.MSProfile;
            nbConfMSProfile.Hint = Resources.GlobalTR.ShowMSProfileConfig;
            nbConfNovar.Caption = Resources.GlobalTR.Install;
            nbConfNovar.Hint = Resources.GlobalTR.ShowInstallationConfig;
            nbConfNovar2500.Caption = Resources.GlobalTR.Configs;
            nbConfResetToDefault.Caption = Resources.GlobalTR.ResetToDefault;
            nbConfResetToDefault.Hint = Resources.GlobalTR.ResetAllConfigsToDefaultValuesThisOperationWillEraseAllData;
            nbConfSMM.Caption = Resources.GlobalTR.Install;
            nbConfSMM.Hint = Resources.GlobalTR.ShowInstallationConfig;
            nbConfSMY.Caption = Resources.GlobalTR.Install;
            nbConfWifi.Caption = "Wi-Fi";

            nbDebugDownloadAll.Caption = Resources.GlobalTR.DownloadAll;
            nbDebugGetSmpConstants.Caption = Resources.GlobalTR.GetConstants;
            nbDebugLog.Caption = Resources.GlobalTR.LogReader;
            nbDebugVyhoziNastaveni.Caption = Resources.GlobalTR.DefaultArchive;
            nbgDownload.Caption = Resources.GlobalTR.RecentlyDownloaded;
            nbInfoAbout.Caption = String.Format(Resources.GlobalTR.About0, Application.ProductName);
            nbInfoIdentify.Caption = Resources.GlobalTR.Identify;
            nbInfoNotebook.Caption = Resources.GlobalTR.Notebook;
            nbInfoStatus.Caption = Resources.GlobalTR.Status;
            nbInfoStatus.Hint = Resources.GlobalTR.ShowStatusOfAllArchives;
            nbInfoTime.Caption = Resources.GlobalTR.InstrumentTime;
            nbInfoTime.Hint = Resources.GlobalTR.ShowConfigForInstrumentTime;
            nbResetDevice.Caption = Resources.GlobalTR.DeviceReset;
            simpleButton1.Text = Resources.GlobalTR.ConfigurationSettings;
            bbInstallDriver.Caption = Resources.GlobalTR.InstallDriver;
        }
        #endregion


        #region Events
        /// <summary>
        /// Refreshes the plugin entries when the Down key is pressed, which can move through the
        /// list without opening the popup, so keyboard users also see newly loaded plugins.
        /// </summary>
        void cbFileType_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                UpdateExpPlugs();
            }
        }

        private void cbFileType_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UpdateExpPlugs();
        }

        /// <summary>
        /// Adds a filter entry for each export plugin type that the combo does not already list.
        /// Example: a combo with five built-in entries and a filter for plugin A, with plugins A
        /// and B loaded, gives count 6; A matches index 5 and is skipped, and a new instance of B
        /// is created and appended at index 6. Because count is read before the loop, entries
        /// appended during this call are not checked against later plugins in the same list.
        /// </summary>
        private void UpdateExpPlugs()
        {
            int count = downloadPanel1.cbFileType.Properties.Items.Count;

            List<PluginInfo> lPuglins = PluginCollection.GetPlugins<IExportPlugin>();
            IExportPlugin Plugin;
            bool control = false;
            var comboBox = downloadPanel1.cbFileType.Properties.Items;
            foreach (PluginInfo pi in lPuglins)
            {
                control = false;
                // The first five combo entries are not checked; only indexes from 5 upward are
                // compared with the loaded plugins.
                for (int i = 5; i < count; i++)
                {
                    // pi.Plugin is compared with the runtime type of the filter's plugin instance,
                    // so two filters count as the same plugin only when their types match exactly.
                    if (comboBox[i] is DownloadPanel.ExportPlugFilter && pi.Plugin == (comboBox[i] as DownloadPanel.ExportPlugFilter).Plugin.GetType())
                    {
                        control = true;
                        break;
                    }
                }
                if (!control)
                {
                    Plugin = pi.Create() as IExportPlugin;
                    downloadPanel1.cbFileType.Properties.Items.Add(new DownloadPanel.ExportPlugFilter(Plugin, Plugin.GetFilter()));
                }
            }
        }

        /// <summary>
        /// Result must be a DownloadManager with an ExportPlugin set; any other result, including
        /// null, ends here without an export.
        /// </summary>
        private void bw_RunWorkerCompletedExportPlug(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                var dm = (e.Result as DownloadManager);
                if (dm == null || dm.ExportPlugin == null)
                    return;

                // The progress form runs bwExport_DoWork on its own worker. It is shown modeless
                // and not topmost, so the main window stays usable during the export. The
                // DownloadManager goes to the worker as its argument.
                FormProgress Form = new FormProgress(Resources.GlobalTR.Export, bwExport_DoWork);
                Form.fileName = dm.ExportFileName;
                Form.countDown = 20;
                Form.TopMost = false;
                Form.Show();
                Form.bw.RunWorkerAsync(dm);
            }
            catch (Exception b)
            {
                log.Error(b.Message, b);
            }
        }
        #endregion


        /// <summary>
        /// Forwards wheel scrolling to the nav bar only while the recently downloaded group is
        /// expanded and the pointer is over its control container, so the download list scrolls
        /// even though the wheel event reached the form.
        /// </summary>
        private void TesterMainForm_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!nbgDownload.Expanded)
                return;
            // Control.MousePosition is in screen coordinates and has to be converted to the nav
            // bar's client space before CalcHitInfo can test it.
            Point p = nbContainer1.PointToClient(Control.MousePosition);
            NavBarHitInfo hi = nbContainer1.CalcHitInfo(p);
            if (hi.Group == nbgDownload && hi.HitTest == NavBarHitTest.ControlContainer)
            {
                nbContainer1.GetViewInfo().OnMouseWheel(e);
            }
        }

        /// <summary>
        /// Grows or shrinks the form by the gap between the requested width and the download
        /// panel's current width, then locks the width by making MinimumSize equal to MaximumSize.
        /// Example: panel 400 px, MinWidth 520, form 900 px gives diff 120, so the maximum and
        /// minimum widths and Width all become 1020. MaximumSize is set before MinimumSize so that
        /// the new minimum never exceeds an older, smaller maximum. The height limits are copied
        /// too, so the minimum height becomes the current maximum height.
        /// </summary>
        private void downloadPanel1_MinimumWidth(int MinWidth)
        {
            int CurWidth = Width;
            int CurHeight = Height;

            int diff = MinWidth - downloadPanel1.Width;
            MaximumSize = new Size(Width + diff, MaximumSize.Height);
            MinimumSize = MaximumSize;
            Width = Width + diff;

            log.Debug(string.Format("downloadPanel1_MinimumWidth"
                                + "\r\nMinWidth:{0}"
                                + "\r\nRozdil:{1}"
                                + "\r\nMax.Size:{2},{3}"
                                + "\r\nMin.Size:{4},{5}"
                                + "\r\nPrev.Width:{6}"
                                + "\r\nWidth:{7}"
                                + "\r\nPrev.Height:{8}"
                                + "\r\nHeight:{9}"
                                , MinWidth, diff, MaximumSize.Width, MaximumSize.Height, MinimumSize.Width, MinimumSize.Height, CurWidth, Width, CurHeight, Height));

        }

        /// <summary>
        /// Restores the saved position only if the stored top-left corner lies inside some screen's
        /// working area, with 20 px of slack. Example: for an area from 0 to 1920, Left must be
        /// above -20 and below 1900, so a stored Left of 1910 is rejected on that screen and the
        /// default position stays.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            if (wiz)
                return;

            // Int32.MinValue marks a missing registry value; if either coordinate is missing,
            // nothing is restored.
            int left = RegENVIS.Read("DAQ", "Left", Int32.MinValue);
            int top = RegENVIS.Read("DAQ", "Top", Int32.MinValue);

            if (left != Int32.MinValue && top != Int32.MinValue)
            {
                foreach (var scrn in Screen.AllScreens)
                {
                    var area = scrn.WorkingArea;
                    if (left > area.Left - 20 && left < area.Right - 20 && top > area.Top - 20 && top < area.Bottom - 20)
                    {
                        this.Left = left;
                        this.Top = top;
                        // The first screen that contains the point wins; later screens are not
                        // checked.
                        return;
                    }
                }
            }
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Any error while closing the locator window is logged and does not stop the rest
                // of the shutdown.
                if (QUADETOR.GUILib.LocatorForm.Locator != null && !QUADETOR.GUILib.LocatorForm.Locator.IsDisposed)
                    QUADETOR.GUILib.LocatorForm.Locator.Close();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            // Disconnect(false) is called only when there is a device URL, that is, when a
            // connection target was set.
            if (deviceManager != null && deviceManager.deviceUrl != null)
                deviceManager.Disconnect(false);
            if (deviceManager.downloadProgressForm != null)
                (deviceManager.downloadProgressForm as TDownloaderFrom).SaveData();
            this.downloadPanel1.SaveToReg("DAQ\\Download");
                       
            // Writes an empty UnexpectedClose value once the normal shutdown steps above have
            // finished.
            QUADETOR.Lib.RegENVIS.writeString("DAQ", "UnexpectedClose", "");
            QUADETOR.Lib.RegENVIS.writeString("DAQ", "DAQSetting", DAQsetting.SettingToString());
            // Logging is finished here, so errors from the later process termination are not
            // logged.
            QUADETOR.LogFnc.LogFinish();

            // Only when SetupForm.Restart is false does the process end here; otherwise the method
            // returns and shutdown continues normally.
            if (!SetupForm.Restart)
            {
                try
                {
                    // Killing the current process ends the application at once without running any
                    // remaining shutdown work. Exceptions from these calls are ignored.
                    Process.GetCurrentProcess().Kill();
                    Environment.Exit(0);
                }
                catch
                {

                }
            }
        }
    }
}
