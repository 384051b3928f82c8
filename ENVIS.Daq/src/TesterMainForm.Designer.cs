namespace ENVIS.Daq
{
    partial class TesterMainForm {
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TesterMainForm));
            this.pan_main = new DevExpress.XtraEditors.PanelControl();
            this.navBarControl2 = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroup5 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupControlContainer3 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.pLeftMenu = new DevExpress.XtraEditors.PanelControl();
            this.bLeftManagement = new DevExpress.XtraEditors.SimpleButton();
            this.ilLeft = new System.Windows.Forms.ImageList(this.components);
            this.bLeftShortCut = new DevExpress.XtraEditors.SimpleButton();
            this.bLeftStatus = new DevExpress.XtraEditors.SimpleButton();
            this.bLeftCalibr = new DevExpress.XtraEditors.SimpleButton();
            this.bLeftConfigs = new DevExpress.XtraEditors.SimpleButton();
            this.bLeftActMain = new DevExpress.XtraEditors.SimpleButton();
            this.downloadPanel1 = new QUADETOR.GUILib.DownloadPanel();
            this.nbContainer1 = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbActMain = new DevExpress.XtraNavBar.NavBarItem();
            this.nbActJaltaro = new DevExpress.XtraNavBar.NavBarItem();
            this.nbKM_GPRS = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroupControlContainer2 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.backGroundOperationPanel1 = new QUADETOR.GUILib.BackGroundOperationPanel();
            this.navBarGroupControlContainer5 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.navBarGroup3 = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbConfigs = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfSMY = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfArchiveSMY = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfIOSMY = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfJaltaroSMY = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfNovar = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfSMM = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfInstall = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfNovar2500 = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfGeneral = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfMM = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfWifi = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfArchive = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfJaltaro = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfIO = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfMSProfile = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfPQSettings = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfigurationSetting = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfResetToDefault = new DevExpress.XtraNavBar.NavBarItem();
            this.nbConfModules = new DevExpress.XtraNavBar.NavBarItem();
            this.nbResetDevice = new DevExpress.XtraNavBar.NavBarItem();
            this.nbApplicationSetting = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup10 = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbInfoStatus = new DevExpress.XtraNavBar.NavBarItem();
            this.nbInfoTime = new DevExpress.XtraNavBar.NavBarItem();
            this.nbDebugLog = new DevExpress.XtraNavBar.NavBarItem();
            this.nbInfoAbout = new DevExpress.XtraNavBar.NavBarItem();
            this.nbgDownload = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupBasic = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarDebugControls = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbDebugCalibrationForm = new DevExpress.XtraNavBar.NavBarItem();
            this.nbDebugDownloadAll = new DevExpress.XtraNavBar.NavBarItem();
            this.nbDebugZahoreni = new DevExpress.XtraNavBar.NavBarItem();
            this.nbDebugVyhoziNastaveni = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarControl3 = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarIdentify = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupControlContainer4 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.identifyPanelManaged1 = new QUADETOR.GUILib.IdentifyPanelManaged();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar = new DevExpress.XtraBars.Bar();
            this.bbConnect = new DevExpress.XtraBars.BarButtonItem();
            this.bbLocator = new DevExpress.XtraBars.BarButtonItem();
            this.bbSetup = new DevExpress.XtraBars.BarSubItem();
            this.bbAppSeting = new DevExpress.XtraBars.BarButtonItem();
            this.bbConnectionSetting = new DevExpress.XtraBars.BarButtonItem();
            this.bbWizard = new DevExpress.XtraBars.BarButtonItem();
            this.bbInstallDriver = new DevExpress.XtraBars.BarButtonItem();
            this.bb9600 = new DevExpress.XtraBars.BarButtonItem();
            this.bbLogin = new DevExpress.XtraBars.BarButtonItem();
            this.bbText = new DevExpress.XtraBars.BarStaticItem();
            this.bbHelp = new DevExpress.XtraBars.BarSubItem();
            this.bbLogReader = new DevExpress.XtraBars.BarButtonItem();
            this.bbAboutDaq = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.nbInfoIdentify = new DevExpress.XtraNavBar.NavBarItem();
            this.nbInfoNotebook = new DevExpress.XtraNavBar.NavBarItem();
            this.nbDebugInfoTimes = new DevExpress.XtraNavBar.NavBarItem();
            this.nbDebugInfoBlock = new DevExpress.XtraNavBar.NavBarItem();
            this.nbDebugResetInfoTimes = new DevExpress.XtraNavBar.NavBarItem();
            this.nbDebugGetSmpConstants = new DevExpress.XtraNavBar.NavBarItem();
            this.nbDebugResetSmpFeatures = new DevExpress.XtraNavBar.NavBarItem();
            this.bw_download = new System.ComponentModel.BackgroundWorker();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.saveSelectedObjectDialog = new System.Windows.Forms.SaveFileDialog();
            this.selectSavedObjectDialog = new System.Windows.Forms.OpenFileDialog();
            this.infoTimer = new System.Windows.Forms.Timer(this.components);
            this.bw_download2 = new System.ComponentModel.BackgroundWorker();
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.connectionPanel1 = new QUADETOR.GUILib.ConnectionPanel();
            this.statusBarManaged1 = new QUADETOR.GUILib.StatusBarManaged();
            this.pMenu = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pan_main)).BeginInit();
            this.pan_main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl2)).BeginInit();
            this.navBarControl2.SuspendLayout();
            this.navBarGroupControlContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pLeftMenu)).BeginInit();
            this.pLeftMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbContainer1)).BeginInit();
            this.nbContainer1.SuspendLayout();
            this.navBarGroupControlContainer2.SuspendLayout();
            this.navBarGroupControlContainer5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl3)).BeginInit();
            this.navBarControl3.SuspendLayout();
            this.navBarGroupControlContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // pan_main
            // 
            this.pan_main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pan_main.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pan_main.Appearance.Options.UseBackColor = true;
            this.pan_main.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pan_main.Controls.Add(this.navBarControl2);
            this.pan_main.Controls.Add(this.nbContainer1);
            this.pan_main.Controls.Add(this.navBarControl3);
            this.pan_main.Enabled = false;
            this.pan_main.Location = new System.Drawing.Point(0, 24);
            this.pan_main.Name = "pan_main";
            this.pan_main.Size = new System.Drawing.Size(619, 540);
            this.pan_main.TabIndex = 42;
            // 
            // navBarControl2
            // 
            this.navBarControl2.ActiveGroup = this.navBarGroup5;
            this.navBarControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.navBarControl2.ContentButtonHint = null;
            this.navBarControl2.Controls.Add(this.navBarGroupControlContainer3);
            this.navBarControl2.ExplorerBarGroupOuterIndent = 2;
            this.navBarControl2.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup5});
            this.navBarControl2.Location = new System.Drawing.Point(144, 31);
            this.navBarControl2.Name = "navBarControl2";
            this.navBarControl2.OptionsNavPane.ExpandedWidth = 472;
            this.navBarControl2.Size = new System.Drawing.Size(472, 532);
            this.navBarControl2.TabIndex = 46;
            this.navBarControl2.Tag = "406";
            this.navBarControl2.Text = "navBarControl2";
            this.navBarControl2.GroupCollapsed += new DevExpress.XtraNavBar.NavBarGroupEventHandler(this.nbContainer1_GroupCollapsed);
            // 
            // navBarGroup5
            // 
            this.navBarGroup5.Caption = "Archive Downloader";
            this.navBarGroup5.ControlContainer = this.navBarGroupControlContainer3;
            this.navBarGroup5.Expanded = true;
            this.navBarGroup5.GroupClientHeight = 450;
            this.navBarGroup5.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroup5.Name = "navBarGroup5";
            this.navBarGroup5.Tag = 25;
            this.navBarGroup5.CalcGroupClientHeight += new DevExpress.XtraNavBar.NavBarCalcGroupClientHeightEventHandler(this.navBarGroup3_CalcGroupClientHeight);
            // 
            // navBarGroupControlContainer3
            // 
            this.navBarGroupControlContainer3.Controls.Add(this.pLeftMenu);
            this.navBarGroupControlContainer3.Controls.Add(this.downloadPanel1);
            this.navBarGroupControlContainer3.Name = "navBarGroupControlContainer3";
            this.navBarGroupControlContainer3.Size = new System.Drawing.Size(466, 449);
            this.navBarGroupControlContainer3.TabIndex = 1;
            // 
            // pLeftMenu
            // 
            this.pLeftMenu.Controls.Add(this.bLeftManagement);
            this.pLeftMenu.Controls.Add(this.bLeftShortCut);
            this.pLeftMenu.Controls.Add(this.bLeftStatus);
            this.pLeftMenu.Controls.Add(this.bLeftCalibr);
            this.pLeftMenu.Controls.Add(this.bLeftConfigs);
            this.pLeftMenu.Controls.Add(this.bLeftActMain);
            this.pLeftMenu.Location = new System.Drawing.Point(17, 57);
            this.pLeftMenu.Name = "pLeftMenu";
            this.pLeftMenu.Size = new System.Drawing.Size(137, 305);
            this.pLeftMenu.TabIndex = 49;
            this.pLeftMenu.Visible = false;
            // 
            // bLeftManagement
            // 
            this.bLeftManagement.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.bLeftManagement.Appearance.Options.UseFont = true;
            this.bLeftManagement.Appearance.Options.UseTextOptions = true;
            this.bLeftManagement.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.bLeftManagement.ImageOptions.ImageIndex = 2;
            this.bLeftManagement.ImageOptions.ImageList = this.ilLeft;
            this.bLeftManagement.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.bLeftManagement.Location = new System.Drawing.Point(5, 105);
            this.bLeftManagement.Name = "bLeftManagement";
            this.bLeftManagement.Size = new System.Drawing.Size(127, 44);
            this.bLeftManagement.TabIndex = 5;
            this.bLeftManagement.Text = "Management";
            this.bLeftManagement.Click += new System.EventHandler(this.bLeftManagement_Click);
            // 
            // ilLeft
            // 
            // The five icons (a serialized ImageListStreamer, which Mono can neither write nor read from a resource) are blank placeholders.
            for (int i = 0; i < 5; i++) this.ilLeft.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.ilLeft.TransparentColor = System.Drawing.Color.Transparent;
            this.ilLeft.Images.SetKeyName(0, "ICO_Config.ico");
            this.ilLeft.Images.SetKeyName(1, "IconDownload.ico");
            this.ilLeft.Images.SetKeyName(2, "InkWatson.exe_I012d_0409.ico");
            this.ilLeft.Images.SetKeyName(3, "MenuJaltaro.ico");
            this.ilLeft.Images.SetKeyName(4, "dot3ui.dll_I07d0_0409.ico");
            // 
            // bLeftShortCut
            // 
            this.bLeftShortCut.AllowDrop = true;
            this.bLeftShortCut.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.bLeftShortCut.Appearance.Options.UseFont = true;
            this.bLeftShortCut.Appearance.Options.UseTextOptions = true;
            this.bLeftShortCut.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.bLeftShortCut.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bLeftShortCut.ImageOptions.Image")));
            this.bLeftShortCut.ImageOptions.ImageList = this.ilLeft;
            this.bLeftShortCut.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.bLeftShortCut.Location = new System.Drawing.Point(5, 205);
            this.bLeftShortCut.Name = "bLeftShortCut";
            this.bLeftShortCut.Size = new System.Drawing.Size(127, 44);
            this.bLeftShortCut.TabIndex = 4;
            this.bLeftShortCut.Text = "Shortcut";
            this.bLeftShortCut.DragDrop += new System.Windows.Forms.DragEventHandler(this.btnIcon_DragDrop);
            this.bLeftShortCut.DragEnter += new System.Windows.Forms.DragEventHandler(this.btnIcon_DragEnter);
            this.bLeftShortCut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnIcon_MouseDown);
            // 
            // bLeftStatus
            // 
            this.bLeftStatus.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.bLeftStatus.Appearance.Options.UseFont = true;
            this.bLeftStatus.Appearance.Options.UseTextOptions = true;
            this.bLeftStatus.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.bLeftStatus.ImageOptions.ImageIndex = 4;
            this.bLeftStatus.ImageOptions.ImageList = this.ilLeft;
            this.bLeftStatus.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.bLeftStatus.Location = new System.Drawing.Point(5, 155);
            this.bLeftStatus.Name = "bLeftStatus";
            this.bLeftStatus.Size = new System.Drawing.Size(127, 44);
            this.bLeftStatus.TabIndex = 3;
            this.bLeftStatus.Text = "Status";
            this.bLeftStatus.Click += new System.EventHandler(this.bLeftStatus_Click);
            // 
            // bLeftCalibr
            // 
            this.bLeftCalibr.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.bLeftCalibr.Appearance.Options.UseFont = true;
            this.bLeftCalibr.Appearance.Options.UseTextOptions = true;
            this.bLeftCalibr.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.bLeftCalibr.ImageOptions.ImageIndex = 2;
            this.bLeftCalibr.ImageOptions.ImageList = this.ilLeft;
            this.bLeftCalibr.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.bLeftCalibr.Location = new System.Drawing.Point(5, 255);
            this.bLeftCalibr.Name = "bLeftCalibr";
            this.bLeftCalibr.Size = new System.Drawing.Size(127, 44);
            this.bLeftCalibr.TabIndex = 2;
            this.bLeftCalibr.Text = "Calibration";
            this.bLeftCalibr.Visible = false;
            this.bLeftCalibr.Click += new System.EventHandler(this.bLeftCalibr_Click);
            // 
            // bLeftConfigs
            // 
            this.bLeftConfigs.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.bLeftConfigs.Appearance.Options.UseFont = true;
            this.bLeftConfigs.Appearance.Options.UseTextOptions = true;
            this.bLeftConfigs.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.bLeftConfigs.ImageOptions.ImageIndex = 0;
            this.bLeftConfigs.ImageOptions.ImageList = this.ilLeft;
            this.bLeftConfigs.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.bLeftConfigs.Location = new System.Drawing.Point(5, 55);
            this.bLeftConfigs.Name = "bLeftConfigs";
            this.bLeftConfigs.Size = new System.Drawing.Size(127, 44);
            this.bLeftConfigs.TabIndex = 1;
            this.bLeftConfigs.Text = "Configs";
            this.bLeftConfigs.Click += new System.EventHandler(this.bLeftConfigs_Click);
            // 
            // bLeftActMain
            // 
            this.bLeftActMain.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.bLeftActMain.Appearance.Options.UseFont = true;
            this.bLeftActMain.Appearance.Options.UseTextOptions = true;
            this.bLeftActMain.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.bLeftActMain.ImageOptions.ImageIndex = 1;
            this.bLeftActMain.ImageOptions.ImageList = this.ilLeft;
            this.bLeftActMain.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            this.bLeftActMain.Location = new System.Drawing.Point(5, 5);
            this.bLeftActMain.Name = "bLeftActMain";
            this.bLeftActMain.Size = new System.Drawing.Size(127, 44);
            this.bLeftActMain.TabIndex = 0;
            this.bLeftActMain.Text = "Act Data";
            this.bLeftActMain.Click += new System.EventHandler(this.bLeftActMain_Click);
            // 
            // downloadPanel1
            // 
            this.downloadPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.downloadPanel1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.downloadPanel1.Appearance.Options.UseBackColor = true;
            this.downloadPanel1.Location = new System.Drawing.Point(3, 0);
            this.downloadPanel1.Name = "downloadPanel1";
            this.downloadPanel1.Size = new System.Drawing.Size(460, 452);
            this.downloadPanel1.TabIndex = 49;
            // 
            // nbContainer1
            // 
            this.nbContainer1.ActiveGroup = this.navBarGroup1;
            this.nbContainer1.ContentButtonHint = null;
            this.nbContainer1.Controls.Add(this.navBarGroupControlContainer2);
            this.nbContainer1.Controls.Add(this.navBarGroupControlContainer5);
            this.nbContainer1.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.None;
            this.nbContainer1.ExplorerBarGroupInterval = 2;
            this.nbContainer1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup1,
            this.navBarGroup3,
            this.navBarGroup10,
            this.nbgDownload,
            this.navBarGroupBasic,
            this.navBarDebugControls});
            this.nbContainer1.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.nbActMain,
            this.nbActJaltaro,
            this.nbConfGeneral,
            this.nbConfInstall,
            this.nbConfIO,
            this.nbConfMSProfile,
            this.nbConfArchive,
            this.nbConfPQSettings,
            this.nbConfJaltaro,
            this.nbConfResetToDefault,
            this.nbKM_GPRS,
            this.nbResetDevice,
            this.nbConfSMM,
            this.nbConfNovar,
            this.nbConfSMY,
            this.nbConfIOSMY,
            this.nbConfArchiveSMY,
            this.nbConfJaltaroSMY,
            this.nbDebugZahoreni,
            this.nbDebugVyhoziNastaveni,
            this.nbDebugDownloadAll,
            this.nbConfWifi,
            this.nbConfModules,
            this.nbDebugLog,
            this.nbInfoAbout,
            this.nbApplicationSetting,
            this.nbConfMM,
            this.nbConfigurationSetting,
            this.nbConfNovar2500,
            this.nbConfigs,
            this.nbDebugCalibrationForm});
            this.nbContainer1.LinkSelectionMode = DevExpress.XtraNavBar.LinkSelectionModeType.OneInGroup;
            this.nbContainer1.Location = new System.Drawing.Point(5, 29);
            this.nbContainer1.Name = "nbContainer1";
            this.nbContainer1.OptionsNavPane.ExpandedWidth = 137;
            this.nbContainer1.OptionsNavPane.ShowExpandButton = false;
            this.nbContainer1.Size = new System.Drawing.Size(137, 480);
            this.nbContainer1.TabIndex = 0;
            this.nbContainer1.Tag = "25";
            this.nbContainer1.Text = "navBarActionContainer1";
            this.nbContainer1.GroupCollapsed += new DevExpress.XtraNavBar.NavBarGroupEventHandler(this.nbContainer1_GroupCollapsed);
            this.nbContainer1.CustomDrawLink += new DevExpress.XtraNavBar.ViewInfo.CustomDrawNavBarElementEventHandler(this.nbContainer1_CustomDrawLink);
            this.nbContainer1.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbContainer1_LinkClicked);
            // 
            // navBarGroup1
            // 
            this.navBarGroup1.Caption = "Actual Data";
            this.navBarGroup1.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbActMain),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbActJaltaro),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbKM_GPRS)});
            this.navBarGroup1.Name = "navBarGroup1";
            this.navBarGroup1.Tag = 25;
            this.navBarGroup1.CalcGroupClientHeight += new DevExpress.XtraNavBar.NavBarCalcGroupClientHeightEventHandler(this.navBarGroup3_CalcGroupClientHeight);
            // 
            // nbActMain
            // 
            this.nbActMain.Caption = "Main";
            this.nbActMain.Hint = "Display window with the currently measured data.";
            this.nbActMain.Name = "nbActMain";
            // 
            // nbActJaltaro
            // 
            this.nbActJaltaro.Caption = "Electricity Meter";
            this.nbActJaltaro.Hint = "Display el.-meter values.";
            this.nbActJaltaro.Name = "nbActJaltaro";
            // 
            // nbKM_GPRS
            // 
            this.nbKM_GPRS.Caption = "KM GPRS";
            this.nbKM_GPRS.Name = "nbKM_GPRS";
            this.nbKM_GPRS.Visible = false;
            // 
            // navBarGroupControlContainer2
            // 
            this.navBarGroupControlContainer2.Controls.Add(this.backGroundOperationPanel1);
            this.navBarGroupControlContainer2.Name = "navBarGroupControlContainer2";
            this.navBarGroupControlContainer2.Size = new System.Drawing.Size(135, 89);
            this.navBarGroupControlContainer2.TabIndex = 0;
            // 
            // backGroundOperationPanel1
            // 
            this.backGroundOperationPanel1.Location = new System.Drawing.Point(2, 3);
            this.backGroundOperationPanel1.Name = "backGroundOperationPanel1";
            this.backGroundOperationPanel1.Size = new System.Drawing.Size(128, 56);
            this.backGroundOperationPanel1.TabIndex = 0;
            this.backGroundOperationPanel1.SizeChanged += new System.EventHandler(this.backGroundOperationPanel1_SizeChanged);
            // 
            // navBarGroupControlContainer5
            // 
            this.navBarGroupControlContainer5.Controls.Add(this.simpleButton1);
            this.navBarGroupControlContainer5.Name = "navBarGroupControlContainer5";
            this.navBarGroupControlContainer5.Size = new System.Drawing.Size(135, 49);
            this.navBarGroupControlContainer5.TabIndex = 1;
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(3, 3);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(126, 43);
            this.simpleButton1.TabIndex = 1;
            this.simpleButton1.Text = "Configuration Settings";
            // 
            // navBarGroup3
            // 
            this.navBarGroup3.Caption = "Configs";
            this.navBarGroup3.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfigs),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfSMY),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfArchiveSMY),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfIOSMY),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfJaltaroSMY),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfNovar),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfSMM),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfInstall),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfNovar2500),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfGeneral),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfMM),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfWifi),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfArchive),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfJaltaro),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfIO),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfMSProfile),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfPQSettings),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfigurationSetting),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfResetToDefault),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbConfModules),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbResetDevice),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbApplicationSetting)});
            this.navBarGroup3.Name = "navBarGroup3";
            this.navBarGroup3.Tag = 25;
            this.navBarGroup3.CalcGroupClientHeight += new DevExpress.XtraNavBar.NavBarCalcGroupClientHeightEventHandler(this.navBarGroup3_CalcGroupClientHeight);
            // 
            // nbConfigs
            // 
            this.nbConfigs.Caption = "Configs";
            this.nbConfigs.Name = "nbConfigs";
            // 
            // nbConfSMY
            // 
            this.nbConfSMY.Caption = "Install";
            this.nbConfSMY.Name = "nbConfSMY";
            this.nbConfSMY.Visible = false;
            // 
            // nbConfArchiveSMY
            // 
            this.nbConfArchiveSMY.Caption = "Archive";
            this.nbConfArchiveSMY.Name = "nbConfArchiveSMY";
            this.nbConfArchiveSMY.Visible = false;
            // 
            // nbConfIOSMY
            // 
            this.nbConfIOSMY.Caption = "Input/Output";
            this.nbConfIOSMY.Name = "nbConfIOSMY";
            this.nbConfIOSMY.Visible = false;
            // 
            // nbConfJaltaroSMY
            // 
            this.nbConfJaltaroSMY.Caption = "Electricity Meter";
            this.nbConfJaltaroSMY.Name = "nbConfJaltaroSMY";
            this.nbConfJaltaroSMY.Visible = false;
            // 
            // nbConfNovar
            // 
            this.nbConfNovar.Caption = "Install";
            this.nbConfNovar.Hint = "Show installation config.";
            this.nbConfNovar.Name = "nbConfNovar";
            this.nbConfNovar.Visible = false;
            // 
            // nbConfSMM
            // 
            this.nbConfSMM.Caption = "Install";
            this.nbConfSMM.Hint = "Show installation config.";
            this.nbConfSMM.Name = "nbConfSMM";
            this.nbConfSMM.Visible = false;
            // 
            // nbConfInstall
            // 
            this.nbConfInstall.Caption = "Install";
            this.nbConfInstall.Hint = "Show installation config.";
            this.nbConfInstall.Name = "nbConfInstall";
            // 
            // nbConfNovar2500
            // 
            this.nbConfNovar2500.Caption = "Configs";
            this.nbConfNovar2500.Name = "nbConfNovar2500";
            this.nbConfNovar2500.Visible = false;
            // 
            // nbConfGeneral
            // 
            this.nbConfGeneral.Caption = "General";
            this.nbConfGeneral.Hint = "Show general config.";
            this.nbConfGeneral.Name = "nbConfGeneral";
            // 
            // nbConfMM
            // 
            this.nbConfMM.Caption = "Modbus Master";
            this.nbConfMM.Name = "nbConfMM";
            // 
            // nbConfWifi
            // 
            this.nbConfWifi.Caption = "Wifi";
            this.nbConfWifi.Name = "nbConfWifi";
            // 
            // nbConfArchive
            // 
            this.nbConfArchive.Caption = "Archive";
            this.nbConfArchive.Hint = "Show main archive config.";
            this.nbConfArchive.Name = "nbConfArchive";
            // 
            // nbConfJaltaro
            // 
            this.nbConfJaltaro.Caption = "Electricity Meter";
            this.nbConfJaltaro.Hint = "Show el.-meter config.";
            this.nbConfJaltaro.Name = "nbConfJaltaro";
            // 
            // nbConfIO
            // 
            this.nbConfIO.Caption = "Input/Output";
            this.nbConfIO.Hint = "Show output config.";
            this.nbConfIO.Name = "nbConfIO";
            // 
            // nbConfMSProfile
            // 
            this.nbConfMSProfile.Caption = "M,S Profile";
            this.nbConfMSProfile.Hint = "Show M,S Profile config.";
            this.nbConfMSProfile.Name = "nbConfMSProfile";
            // 
            // nbConfPQSettings
            // 
            this.nbConfPQSettings.Caption = "PQ Settings";
            this.nbConfPQSettings.Hint = "Show PQ Settings config.";
            this.nbConfPQSettings.Name = "nbConfPQSettings";
            // 
            // nbConfigurationSetting
            // 
            this.nbConfigurationSetting.Caption = "Configuration Setting";
            this.nbConfigurationSetting.Name = "nbConfigurationSetting";
            // 
            // nbConfResetToDefault
            // 
            this.nbConfResetToDefault.Caption = "Reset to Default";
            this.nbConfResetToDefault.Hint = "Reset all configs to default values. This operation will erase all data.";
            this.nbConfResetToDefault.Name = "nbConfResetToDefault";
            // 
            // nbConfModules
            // 
            this.nbConfModules.Caption = "Module Activation";
            this.nbConfModules.Name = "nbConfModules";
            // 
            // nbResetDevice
            // 
            this.nbResetDevice.Caption = "Device Reset";
            this.nbResetDevice.Name = "nbResetDevice";
            // 
            // nbApplicationSetting
            // 
            this.nbApplicationSetting.Caption = "Application Setting";
            this.nbApplicationSetting.Name = "nbApplicationSetting";
            // 
            // navBarGroup10
            // 
            this.navBarGroup10.Caption = "Info";
            this.navBarGroup10.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbInfoStatus),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbInfoTime),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbDebugLog),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbInfoAbout)});
            this.navBarGroup10.Name = "navBarGroup10";
            this.navBarGroup10.Tag = 25;
            this.navBarGroup10.CalcGroupClientHeight += new DevExpress.XtraNavBar.NavBarCalcGroupClientHeightEventHandler(this.navBarGroup3_CalcGroupClientHeight);
            // 
            // nbInfoStatus
            // 
            this.nbInfoStatus.Caption = "Status";
            this.nbInfoStatus.Hint = "Show status of all archives.";
            this.nbInfoStatus.Name = "nbInfoStatus";
            // 
            // nbInfoTime
            // 
            this.nbInfoTime.Caption = "Instrument Time";
            this.nbInfoTime.Hint = "Show config for instrument time.";
            this.nbInfoTime.Name = "nbInfoTime";
            // 
            // nbDebugLog
            // 
            this.nbDebugLog.Caption = "Log Reader";
            this.nbDebugLog.Name = "nbDebugLog";
            // 
            // nbInfoAbout
            // 
            this.nbInfoAbout.Caption = "About DAQ";
            this.nbInfoAbout.Name = "nbInfoAbout";
            // 
            // nbgDownload
            // 
            this.nbgDownload.Caption = "Recently Downloaded";
            this.nbgDownload.ControlContainer = this.navBarGroupControlContainer2;
            this.nbgDownload.GroupClientHeight = 90;
            this.nbgDownload.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbgDownload.Name = "nbgDownload";
            this.nbgDownload.Tag = "25";
            this.nbgDownload.CalcGroupClientHeight += new DevExpress.XtraNavBar.NavBarCalcGroupClientHeightEventHandler(this.navBarGroup3_CalcGroupClientHeight);
            // 
            // navBarGroupBasic
            // 
            this.navBarGroupBasic.Caption = "Basic Operation";
            this.navBarGroupBasic.ControlContainer = this.navBarGroupControlContainer5;
            this.navBarGroupBasic.GroupClientHeight = 50;
            this.navBarGroupBasic.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroupBasic.Name = "navBarGroupBasic";
            this.navBarGroupBasic.Tag = "25";
            this.navBarGroupBasic.CalcGroupClientHeight += new DevExpress.XtraNavBar.NavBarCalcGroupClientHeightEventHandler(this.navBarGroup3_CalcGroupClientHeight);
            // 
            // navBarDebugControls
            // 
            this.navBarDebugControls.Expanded = true;
            this.navBarDebugControls.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbDebugCalibrationForm),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbDebugDownloadAll),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbDebugZahoreni),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbDebugVyhoziNastaveni)});
            this.navBarDebugControls.Name = "navBarDebugControls";
            this.navBarDebugControls.Tag = 25;
            this.navBarDebugControls.CalcGroupClientHeight += new DevExpress.XtraNavBar.NavBarCalcGroupClientHeightEventHandler(this.navBarGroup3_CalcGroupClientHeight);
            // 
            // nbDebugCalibrationForm
            // 
            this.nbDebugCalibrationForm.Caption = "Calibration Form";
            this.nbDebugCalibrationForm.Name = "nbDebugCalibrationForm";
            // 
            // nbDebugDownloadAll
            // 
            this.nbDebugDownloadAll.Caption = "Download All";
            this.nbDebugDownloadAll.Name = "nbDebugDownloadAll";
            // 
            // nbDebugZahoreni
            // 
            this.nbDebugZahoreni.Caption = "Zahoreni";
            this.nbDebugZahoreni.Name = "nbDebugZahoreni";
            // 
            // nbDebugVyhoziNastaveni
            // 
            this.nbDebugVyhoziNastaveni.Caption = "Default Arch";
            this.nbDebugVyhoziNastaveni.Name = "nbDebugVyhoziNastaveni";
            // 
            // navBarControl3
            // 
            this.navBarControl3.ActiveGroup = this.navBarIdentify;
            this.navBarControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.navBarControl3.ContentButtonHint = null;
            this.navBarControl3.Controls.Add(this.navBarGroupControlContainer4);
            this.navBarControl3.ExplorerBarGroupOuterIndent = 2;
            this.navBarControl3.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarIdentify});
            this.navBarControl3.Location = new System.Drawing.Point(3, 3);
            this.navBarControl3.Name = "navBarControl3";
            this.navBarControl3.OptionsNavPane.ExpandedWidth = 613;
            this.navBarControl3.Size = new System.Drawing.Size(613, 142);
            this.navBarControl3.TabIndex = 48;
            this.navBarControl3.Tag = "25";
            this.navBarControl3.Text = "navBarControl3";
            this.navBarControl3.GroupCollapsed += new DevExpress.XtraNavBar.NavBarGroupEventHandler(this.nbContainer1_GroupCollapsed);
            this.navBarControl3.Click += new System.EventHandler(this.navBarControl3_Click);
            // 
            // navBarIdentify
            // 
            this.navBarIdentify.Caption = "Identify";
            this.navBarIdentify.ControlContainer = this.navBarGroupControlContainer4;
            this.navBarIdentify.GroupClientHeight = 112;
            this.navBarIdentify.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarIdentify.Name = "navBarIdentify";
            this.navBarIdentify.Tag = 25;
            this.navBarIdentify.CalcGroupClientHeight += new DevExpress.XtraNavBar.NavBarCalcGroupClientHeightEventHandler(this.navBarGroup3_CalcGroupClientHeight);
            // 
            // navBarGroupControlContainer4
            // 
            this.navBarGroupControlContainer4.Controls.Add(this.identifyPanelManaged1);
            this.navBarGroupControlContainer4.Name = "navBarGroupControlContainer4";
            this.navBarGroupControlContainer4.Size = new System.Drawing.Size(607, 111);
            this.navBarGroupControlContainer4.TabIndex = 0;
            // 
            // identifyPanelManaged1
            // 
            this.identifyPanelManaged1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.identifyPanelManaged1.Appearance.Options.UseBackColor = true;
            this.identifyPanelManaged1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.identifyPanelManaged1.Location = new System.Drawing.Point(0, 0);
            this.identifyPanelManaged1.Name = "identifyPanelManaged1";
            this.identifyPanelManaged1.Size = new System.Drawing.Size(607, 111);
            this.identifyPanelManaged1.TabIndex = 0;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 550);
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbAppSeting,
            this.bbLogReader,
            this.bbAboutDaq,
            this.bbConnect,
            this.bbSetup,
            this.bbHelp,
            this.bbConnectionSetting,
            this.bbLocator,
            this.bbText,
            this.bb9600,
            this.bbWizard,
            this.barButtonItem1,
            this.bbLogin,
            this.bbInstallDriver});
            this.barManager1.MainMenu = this.bar;
            this.barManager1.MaxItemId = 18;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
            // 
            // bar
            // 
            this.bar.BarName = "Tools";
            this.bar.DockCol = 0;
            this.bar.DockRow = 0;
            this.bar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbConnect),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbLocator),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbSetup),
            new DevExpress.XtraBars.LinkPersistInfo(this.bb9600),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbLogin),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbText),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbHelp)});
            this.bar.OptionsBar.AllowQuickCustomization = false;
            this.bar.OptionsBar.DrawDragBorder = false;
            this.bar.OptionsBar.MultiLine = true;
            this.bar.OptionsBar.UseWholeRow = true;
            this.bar.Text = "Tools";
            // 
            // bbConnect
            // 
            this.bbConnect.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.bbConnect.Caption = "Disconnect";
            this.bbConnect.Id = 4;
            this.bbConnect.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.bbConnect.ItemAppearance.Normal.Options.UseFont = true;
            this.bbConnect.Name = "bbConnect";
            this.bbConnect.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // bbLocator
            // 
            this.bbLocator.Caption = "Locator";
            this.bbLocator.Id = 9;
            this.bbLocator.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.bbLocator.ItemAppearance.Normal.Options.UseFont = true;
            this.bbLocator.Name = "bbLocator";
            this.bbLocator.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem2_ItemClick);
            // 
            // bbSetup
            // 
            this.bbSetup.Caption = "Setup";
            this.bbSetup.Id = 6;
            this.bbSetup.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.bbSetup.ItemAppearance.Normal.Options.UseFont = true;
            this.bbSetup.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbAppSeting),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbConnectionSetting),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbWizard),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbInstallDriver)});
            this.bbSetup.Name = "bbSetup";
            // 
            // bbAppSeting
            // 
            this.bbAppSeting.Caption = "Application Setting";
            this.bbAppSeting.Id = 1;
            this.bbAppSeting.Name = "bbAppSeting";
            this.bbAppSeting.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barAppSeting_ItemClick);
            // 
            // bbConnectionSetting
            // 
            this.bbConnectionSetting.Caption = "Connection Setting";
            this.bbConnectionSetting.Id = 8;
            this.bbConnectionSetting.Name = "bbConnectionSetting";
            this.bbConnectionSetting.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // 
            // bbWizard
            // 
            this.bbWizard.Caption = "Wizard";
            this.bbWizard.Id = 14;
            this.bbWizard.Name = "bbWizard";
            this.bbWizard.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbWizard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick_1);
            // 
            // bbInstallDriver
            // 
            this.bbInstallDriver.Caption = "Install driver";
            this.bbInstallDriver.Id = 17;
            this.bbInstallDriver.Name = "bbInstallDriver";
            this.bbInstallDriver.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbInstallDriver_ItemClick);
            // 
            // bb9600
            // 
            this.bb9600.Caption = "Connect 115200";
            this.bb9600.Id = 13;
            this.bb9600.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.bb9600.ItemAppearance.Normal.Options.UseFont = true;
            this.bb9600.Name = "bb9600";
            this.bb9600.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bb9600.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bb9600_ItemClick);
            // 
            // bbLogin
            // 
            this.bbLogin.Caption = "Login";
            this.bbLogin.Id = 16;
            this.bbLogin.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.bbLogin.ItemAppearance.Normal.Options.UseFont = true;
            this.bbLogin.Name = "bbLogin";
            this.bbLogin.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbLogin_ItemClick);
            // 
            // bbText
            // 
            this.bbText.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.bbText.Caption = "  xxx  ";
            this.bbText.Id = 11;
            this.bbText.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.bbText.ItemAppearance.Normal.Options.UseFont = true;
            this.bbText.Name = "bbText";
            this.bbText.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bbHelp
            // 
            this.bbHelp.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.bbHelp.Caption = "Help";
            this.bbHelp.Id = 7;
            this.bbHelp.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.bbHelp.ItemAppearance.Normal.Options.UseFont = true;
            this.bbHelp.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbLogReader),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbAboutDaq, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1)});
            this.bbHelp.Name = "bbHelp";
            // 
            // bbLogReader
            // 
            this.bbLogReader.Caption = "Log Reader";
            this.bbLogReader.Id = 2;
            this.bbLogReader.Name = "bbLogReader";
            this.bbLogReader.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barLogReader_ItemClick);
            // 
            // bbAboutDaq
            // 
            this.bbAboutDaq.Caption = "About Daq";
            this.bbAboutDaq.Id = 3;
            this.bbAboutDaq.Name = "bbAboutDaq";
            this.bbAboutDaq.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barAboutDaq_ItemClick);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "GCC";
            this.barButtonItem1.Id = 15;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick_2);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(619, 24);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 574);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(619, 0);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(619, 24);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 550);
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            this.repositoryItemTextEdit1.ReadOnly = true;
            // 
            // nbInfoIdentify
            // 
            this.nbInfoIdentify.Caption = "Identify";
            this.nbInfoIdentify.Name = "nbInfoIdentify";
            // 
            // nbInfoNotebook
            // 
            this.nbInfoNotebook.Caption = "Notebook";
            this.nbInfoNotebook.Name = "nbInfoNotebook";
            // 
            // nbDebugInfoTimes
            // 
            this.nbDebugInfoTimes.Caption = "Info Times";
            this.nbDebugInfoTimes.Name = "nbDebugInfoTimes";
            // 
            // nbDebugInfoBlock
            // 
            this.nbDebugInfoBlock.Caption = "Info Block";
            this.nbDebugInfoBlock.Name = "nbDebugInfoBlock";
            // 
            // nbDebugResetInfoTimes
            // 
            this.nbDebugResetInfoTimes.Caption = "Reset Inf Times";
            this.nbDebugResetInfoTimes.Name = "nbDebugResetInfoTimes";
            // 
            // nbDebugGetSmpConstants
            // 
            this.nbDebugGetSmpConstants.Caption = "Get Constants";
            this.nbDebugGetSmpConstants.Name = "nbDebugGetSmpConstants";
            // 
            // nbDebugResetSmpFeatures
            // 
            this.nbDebugResetSmpFeatures.Caption = "Reset Features";
            this.nbDebugResetSmpFeatures.Name = "nbDebugResetSmpFeatures";
            // 
            // bw_download
            // 
            this.bw_download.WorkerReportsProgress = true;
            this.bw_download.WorkerSupportsCancellation = true;
            // 
            // infoTimer
            // 
            this.infoTimer.Interval = 500;
            // 
            // bw_download2
            // 
            this.bw_download2.WorkerReportsProgress = true;
            this.bw_download2.WorkerSupportsCancellation = true;
            // 
            // defaultLookAndFeel1
            // 
            this.defaultLookAndFeel1.LookAndFeel.SkinName = "iMaginary";
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(408, 510);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(61, 13);
            this.linkLabel1.TabIndex = 14;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "About DAQ";
            this.linkLabel1.Visible = false;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // connectionPanel1
            // 
            this.connectionPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.connectionPanel1.Location = new System.Drawing.Point(0, 486);
            this.connectionPanel1.Name = "connectionPanel1";
            this.connectionPanel1.ShowLinks = false;
            this.connectionPanel1.Size = new System.Drawing.Size(618, 88);
            this.connectionPanel1.TabIndex = 44;
            // 
            // statusBarManaged1
            // 
            this.statusBarManaged1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statusBarManaged1.Location = new System.Drawing.Point(2, 540);
            this.statusBarManaged1.Name = "statusBarManaged1";
            this.statusBarManaged1.Size = new System.Drawing.Size(613, 29);
            this.statusBarManaged1.TabIndex = 45;
            this.statusBarManaged1.Visible = false;
            // 
            // pMenu
            // 
            this.pMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pMenu.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pMenu.Location = new System.Drawing.Point(359, 543);
            this.pMenu.Name = "pMenu";
            this.pMenu.Size = new System.Drawing.Size(252, 24);
            this.pMenu.TabIndex = 46;
            this.pMenu.Visible = false;
            // 
            // TesterMainForm
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(619, 574);
            this.Controls.Add(this.connectionPanel1);
            this.Controls.Add(this.pMenu);
            this.Controls.Add(this.statusBarManaged1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.pan_main);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "TesterMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ENVIS.Daq";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TesterMainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.TesterMainForm_Shown);
            this.TextChanged += new System.EventHandler(this.TesterMainForm_TextChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TesterMainForm_KeyDown);
            this.Resize += new System.EventHandler(this.TesterMainForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pan_main)).EndInit();
            this.pan_main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl2)).EndInit();
            this.navBarControl2.ResumeLayout(false);
            this.navBarGroupControlContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pLeftMenu)).EndInit();
            this.pLeftMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nbContainer1)).EndInit();
            this.nbContainer1.ResumeLayout(false);
            this.navBarGroupControlContainer2.ResumeLayout(false);
            this.navBarGroupControlContainer5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl3)).EndInit();
            this.navBarControl3.ResumeLayout(false);
            this.navBarGroupControlContainer4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



    }
}
