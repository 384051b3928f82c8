namespace QUADETOR.GUILib
{
    partial class SmpDeviceStatus
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.nbMain = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupControlContainer1 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.main = new QUADETOR.GUILib.TT.ArchiveInfo4LabelPanel();
            this.navBarGroupControlContainer2 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.jaltaro = new QUADETOR.GUILib.TT.ArchiveInfo4LabelPanel();
            this.navBarGroupControlContainer3 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.pmax = new QUADETOR.GUILib.TT.ArchiveInfo4LabelPanel();
            this.navBarGroupControlContainer4 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.pqmain = new QUADETOR.GUILib.TT.ArchiveInfo4LabelPanel();
            this.navBarGroupControlContainer5 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.PQevent = new QUADETOR.GUILib.TT.ArchiveInfo4LabelPanel();
            this.navBarGroupControlContainer6 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.PQHalfWave = new QUADETOR.GUILib.TT.ArchiveInfo4LabelPanel();
            this.navBarGroupControlContainer7 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.PQWave = new QUADETOR.GUILib.TT.ArchiveInfo4LabelPanel();
            this.navBarGroupControlContainer8 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.SProfile = new QUADETOR.GUILib.TT.ArchiveInfo4LabelPanel();
            this.navBarGroupControlContainer9 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.MProfile = new QUADETOR.GUILib.TT.ArchiveInfo4LabelPanel();
            this.navBarGroupControlContainer10 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.Log = new QUADETOR.GUILib.TT.ArchiveInfo4LabelPanel();
            this.navBarGroupControlContainer11 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.hdo = new QUADETOR.GUILib.TT.ArchiveInfo4LabelPanel();
            this.navBarGroupControlContainer12 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.go = new QUADETOR.GUILib.TT.ArchiveInfo4LabelPanel();
            this.nbJaltaro = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbPmax = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbPQMain = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbPQEvent = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbPQWave = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbPQHalfWave = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbSProfile = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbMProfil = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbLog = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbHDO = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbGO = new DevExpress.XtraNavBar.NavBarGroup();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.tsError = new DevExpress.XtraBars.BarStaticItem();
            this.bRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.tsUpdating = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            this.navBarControl1.SuspendLayout();
            this.navBarGroupControlContainer1.SuspendLayout();
            this.navBarGroupControlContainer2.SuspendLayout();
            this.navBarGroupControlContainer3.SuspendLayout();
            this.navBarGroupControlContainer4.SuspendLayout();
            this.navBarGroupControlContainer5.SuspendLayout();
            this.navBarGroupControlContainer6.SuspendLayout();
            this.navBarGroupControlContainer7.SuspendLayout();
            this.navBarGroupControlContainer8.SuspendLayout();
            this.navBarGroupControlContainer9.SuspendLayout();
            this.navBarGroupControlContainer10.SuspendLayout();
            this.navBarGroupControlContainer11.SuspendLayout();
            this.navBarGroupControlContainer12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.nbMain;
            this.navBarControl1.ContentButtonHint = null;
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer1);
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer2);
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer3);
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer4);
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer5);
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer6);
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer7);
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer8);
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer9);
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer10);
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer11);
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer12);
            this.navBarControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {this.nbMain,
            this.nbJaltaro,
            this.nbPmax,
            this.nbPQMain,
            this.nbPQEvent,
            this.nbPQWave,
            this.nbPQHalfWave,
            this.nbSProfile,
            this.nbMProfil,
            this.nbLog,
            this.nbHDO,
            this.nbGO});
            this.navBarControl1.Location = new System.Drawing.Point(0, 0);
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.ExpandedWidth = 831;
            this.navBarControl1.Size = new System.Drawing.Size(831, 726);
            this.navBarControl1.SkinExplorerBarViewScrollStyle = DevExpress.XtraNavBar.SkinExplorerBarViewScrollStyle.ScrollBar;
            this.navBarControl1.TabIndex = 9;
            this.navBarControl1.Text = "navBarControl1";
            // 
            // nbMain
            // 
            this.nbMain.Caption = "nbMain";
            this.nbMain.ControlContainer = this.navBarGroupControlContainer1;
            this.nbMain.Expanded = true;
            this.nbMain.GroupClientHeight = 46;
            this.nbMain.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbMain.Name = "nbMain";
            // 
            // navBarGroupControlContainer1
            // 
            this.navBarGroupControlContainer1.Controls.Add(this.main);
            this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
            this.navBarGroupControlContainer1.Size = new System.Drawing.Size(806, 42);
            this.navBarGroupControlContainer1.TabIndex = 0;
            // 
            // main
            // 
            this.main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.main.LabelsToLeft = false;
            this.main.Location = new System.Drawing.Point(0, 0);
            this.main.Name = "main";
            this.main.Size = new System.Drawing.Size(806, 42);
            this.main.TabIndex = 0;
            this.main.Load += new System.EventHandler(this.main_Load);
            // 
            // navBarGroupControlContainer2
            // 
            this.navBarGroupControlContainer2.Controls.Add(this.jaltaro);
            this.navBarGroupControlContainer2.Name = "navBarGroupControlContainer2";
            this.navBarGroupControlContainer2.Size = new System.Drawing.Size(806, 41);
            this.navBarGroupControlContainer2.TabIndex = 1;
            // 
            // jaltaro
            // 
            this.jaltaro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jaltaro.LabelsToLeft = false;
            this.jaltaro.Location = new System.Drawing.Point(0, 0);
            this.jaltaro.Name = "jaltaro";
            this.jaltaro.Size = new System.Drawing.Size(806, 41);
            this.jaltaro.TabIndex = 1;
            // 
            // navBarGroupControlContainer3
            // 
            this.navBarGroupControlContainer3.Controls.Add(this.pmax);
            this.navBarGroupControlContainer3.Name = "navBarGroupControlContainer3";
            this.navBarGroupControlContainer3.Size = new System.Drawing.Size(806, 41);
            this.navBarGroupControlContainer3.TabIndex = 2;
            // 
            // pmax
            // 
            this.pmax.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pmax.LabelsToLeft = false;
            this.pmax.Location = new System.Drawing.Point(0, 0);
            this.pmax.Name = "pmax";
            this.pmax.Size = new System.Drawing.Size(806, 41);
            this.pmax.TabIndex = 1;
            // 
            // navBarGroupControlContainer4
            // 
            this.navBarGroupControlContainer4.Controls.Add(this.pqmain);
            this.navBarGroupControlContainer4.Name = "navBarGroupControlContainer4";
            this.navBarGroupControlContainer4.Size = new System.Drawing.Size(806, 42);
            this.navBarGroupControlContainer4.TabIndex = 3;
            // 
            // pqmain
            // 
            this.pqmain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pqmain.LabelsToLeft = false;
            this.pqmain.Location = new System.Drawing.Point(0, 0);
            this.pqmain.Name = "pqmain";
            this.pqmain.Size = new System.Drawing.Size(806, 42);
            this.pqmain.TabIndex = 1;
            // 
            // navBarGroupControlContainer5
            // 
            this.navBarGroupControlContainer5.Controls.Add(this.PQevent);
            this.navBarGroupControlContainer5.Name = "navBarGroupControlContainer5";
            this.navBarGroupControlContainer5.Size = new System.Drawing.Size(806, 42);
            this.navBarGroupControlContainer5.TabIndex = 4;
            // 
            // PQevent
            // 
            this.PQevent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PQevent.LabelsToLeft = false;
            this.PQevent.Location = new System.Drawing.Point(0, 0);
            this.PQevent.Name = "PQevent";
            this.PQevent.Size = new System.Drawing.Size(806, 42);
            this.PQevent.TabIndex = 1;
            // 
            // navBarGroupControlContainer6
            // 
            this.navBarGroupControlContainer6.Controls.Add(this.PQHalfWave);
            this.navBarGroupControlContainer6.Name = "navBarGroupControlContainer6";
            this.navBarGroupControlContainer6.Size = new System.Drawing.Size(806, 41);
            this.navBarGroupControlContainer6.TabIndex = 5;
            // 
            // PQHalfWave
            // 
            this.PQHalfWave.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PQHalfWave.LabelsToLeft = false;
            this.PQHalfWave.Location = new System.Drawing.Point(0, 0);
            this.PQHalfWave.Name = "PQHalfWave";
            this.PQHalfWave.Size = new System.Drawing.Size(806, 41);
            this.PQHalfWave.TabIndex = 1;
            // 
            // navBarGroupControlContainer7
            // 
            this.navBarGroupControlContainer7.Controls.Add(this.PQWave);
            this.navBarGroupControlContainer7.Name = "navBarGroupControlContainer7";
            this.navBarGroupControlContainer7.Size = new System.Drawing.Size(806, 42);
            this.navBarGroupControlContainer7.TabIndex = 6;
            // 
            // PQWave
            // 
            this.PQWave.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PQWave.LabelsToLeft = false;
            this.PQWave.Location = new System.Drawing.Point(0, 0);
            this.PQWave.Name = "PQWave";
            this.PQWave.Size = new System.Drawing.Size(806, 42);
            this.PQWave.TabIndex = 1;
            // 
            // navBarGroupControlContainer8
            // 
            this.navBarGroupControlContainer8.Controls.Add(this.SProfile);
            this.navBarGroupControlContainer8.Name = "navBarGroupControlContainer8";
            this.navBarGroupControlContainer8.Size = new System.Drawing.Size(806, 42);
            this.navBarGroupControlContainer8.TabIndex = 7;
            // 
            // SProfile
            // 
            this.SProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SProfile.LabelsToLeft = false;
            this.SProfile.Location = new System.Drawing.Point(0, 0);
            this.SProfile.Name = "SProfile";
            this.SProfile.Size = new System.Drawing.Size(806, 42);
            this.SProfile.TabIndex = 1;
            // 
            // navBarGroupControlContainer9
            // 
            this.navBarGroupControlContainer9.Controls.Add(this.MProfile);
            this.navBarGroupControlContainer9.Name = "navBarGroupControlContainer9";
            this.navBarGroupControlContainer9.Size = new System.Drawing.Size(806, 41);
            this.navBarGroupControlContainer9.TabIndex = 8;
            // 
            // MProfile
            // 
            this.MProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MProfile.LabelsToLeft = false;
            this.MProfile.Location = new System.Drawing.Point(0, 0);
            this.MProfile.Name = "MProfile";
            this.MProfile.Size = new System.Drawing.Size(806, 41);
            this.MProfile.TabIndex = 1;
            // 
            // navBarGroupControlContainer10
            // 
            this.navBarGroupControlContainer10.Controls.Add(this.Log);
            this.navBarGroupControlContainer10.Name = "navBarGroupControlContainer10";
            this.navBarGroupControlContainer10.Size = new System.Drawing.Size(806, 42);
            this.navBarGroupControlContainer10.TabIndex = 9;
            // 
            // Log
            // 
            this.Log.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Log.LabelsToLeft = false;
            this.Log.Location = new System.Drawing.Point(0, 0);
            this.Log.Name = "Log";
            this.Log.Size = new System.Drawing.Size(806, 42);
            this.Log.TabIndex = 1;
            // 
            // navBarGroupControlContainer11
            // 
            this.navBarGroupControlContainer11.Controls.Add(this.hdo);
            this.navBarGroupControlContainer11.Name = "navBarGroupControlContainer11";
            this.navBarGroupControlContainer11.Size = new System.Drawing.Size(806, 42);
            this.navBarGroupControlContainer11.TabIndex = 11;
            // 
            // hdo
            // 
            this.hdo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hdo.LabelsToLeft = false;
            this.hdo.Location = new System.Drawing.Point(0, 0);
            this.hdo.Name = "hdo";
            this.hdo.Size = new System.Drawing.Size(806, 42);
            this.hdo.TabIndex = 2;
            // 
            // navBarGroupControlContainer12
            // 
            this.navBarGroupControlContainer12.Controls.Add(this.go);
            this.navBarGroupControlContainer12.Name = "navBarGroupControlContainer12";
            this.navBarGroupControlContainer12.Size = new System.Drawing.Size(806, 42);
            this.navBarGroupControlContainer12.TabIndex = 12;
            // 
            // go
            // 
            this.go.Dock = System.Windows.Forms.DockStyle.Fill;
            this.go.LabelsToLeft = false;
            this.go.Location = new System.Drawing.Point(0, 0);
            this.go.Name = "go";
            this.go.Size = new System.Drawing.Size(806, 42);
            this.go.TabIndex = 2;
            // 
            // nbJaltaro
            // 
            this.nbJaltaro.Caption = "ele";
            this.nbJaltaro.ControlContainer = this.navBarGroupControlContainer2;
            this.nbJaltaro.Expanded = true;
            this.nbJaltaro.GroupClientHeight = 45;
            this.nbJaltaro.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbJaltaro.Name = "nbJaltaro";
            // 
            // nbPmax
            // 
            this.nbPmax.Caption = "Pmax";
            this.nbPmax.ControlContainer = this.navBarGroupControlContainer3;
            this.nbPmax.Expanded = true;
            this.nbPmax.GroupClientHeight = 45;
            this.nbPmax.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbPmax.Name = "nbPmax";
            // 
            // nbPQMain
            // 
            this.nbPQMain.Caption = "PQ-Main";
            this.nbPQMain.ControlContainer = this.navBarGroupControlContainer4;
            this.nbPQMain.Expanded = true;
            this.nbPQMain.GroupClientHeight = 46;
            this.nbPQMain.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbPQMain.Name = "nbPQMain";
            // 
            // nbPQEvent
            // 
            this.nbPQEvent.Caption = "PQ-Voltage Event";
            this.nbPQEvent.ControlContainer = this.navBarGroupControlContainer5;
            this.nbPQEvent.Expanded = true;
            this.nbPQEvent.GroupClientHeight = 46;
            this.nbPQEvent.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbPQEvent.Name = "nbPQEvent";
            // 
            // nbPQWave
            // 
            this.nbPQWave.Caption = "PQ-Wave";
            this.nbPQWave.ControlContainer = this.navBarGroupControlContainer7;
            this.nbPQWave.Expanded = true;
            this.nbPQWave.GroupClientHeight = 46;
            this.nbPQWave.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbPQWave.Name = "nbPQWave";
            // 
            // nbPQHalfWave
            // 
            this.nbPQHalfWave.Caption = "PQ-Halfwave";
            this.nbPQHalfWave.ControlContainer = this.navBarGroupControlContainer6;
            this.nbPQHalfWave.Expanded = true;
            this.nbPQHalfWave.GroupClientHeight = 45;
            this.nbPQHalfWave.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbPQHalfWave.Name = "nbPQHalfWave";
            // 
            // nbSProfile
            // 
            this.nbSProfile.Caption = "S-Profile";
            this.nbSProfile.ControlContainer = this.navBarGroupControlContainer8;
            this.nbSProfile.Expanded = true;
            this.nbSProfile.GroupClientHeight = 46;
            this.nbSProfile.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbSProfile.Name = "nbSProfile";
            // 
            // nbMProfil
            // 
            this.nbMProfil.Caption = "M-Profile";
            this.nbMProfil.ControlContainer = this.navBarGroupControlContainer9;
            this.nbMProfil.Expanded = true;
            this.nbMProfil.GroupClientHeight = 45;
            this.nbMProfil.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbMProfil.Name = "nbMProfil";
            // 
            // nbLog
            // 
            this.nbLog.Caption = "Log";
            this.nbLog.ControlContainer = this.navBarGroupControlContainer10;
            this.nbLog.Expanded = true;
            this.nbLog.GroupClientHeight = 46;
            this.nbLog.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbLog.Name = "nbLog";
            // 
            // nbHDO
            // 
            this.nbHDO.Caption = "RCS";
            this.nbHDO.ControlContainer = this.navBarGroupControlContainer11;
            this.nbHDO.Expanded = true;
            this.nbHDO.GroupClientHeight = 46;
            this.nbHDO.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbHDO.Name = "nbHDO";
            // 
            // nbGO
            // 
            this.nbGO.Caption = "GO";
            this.nbGO.ControlContainer = this.navBarGroupControlContainer12;
            this.nbGO.Expanded = true;
            this.nbGO.GroupClientHeight = 46;
            this.nbGO.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbGO.Name = "nbGO";
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.tsError,
            this.bRefresh,
            this.tsUpdating});
            this.barManager1.MaxItemId = 3;
            this.barManager1.StatusBar = this.bar3;
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.tsError),
            new DevExpress.XtraBars.LinkPersistInfo(this.bRefresh),
            new DevExpress.XtraBars.LinkPersistInfo(this.tsUpdating)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // tsError
            // 
            this.tsError.Caption = "Error:0";
            this.tsError.Id = 0;
            this.tsError.Name = "tsError";
            this.tsError.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barStaticItem1_ItemClick);
            // 
            // bRefresh
            // 
            this.bRefresh.Caption = "Refresh";
            this.bRefresh.Id = 1;
            this.bRefresh.Name = "bRefresh";
            this.bRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bRefresh_ItemClick);
            // 
            // tsUpdating
            // 
            this.tsUpdating.Caption = "Updating";
            this.tsUpdating.Id = 2;
            this.tsUpdating.Name = "tsUpdating";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(831, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 726);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(831, 25);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 726);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(831, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 726);
            // 
            // SmpDeviceStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.navBarControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "SmpDeviceStatus";
            this.Size = new System.Drawing.Size(831, 751);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            this.navBarControl1.ResumeLayout(false);
            this.navBarGroupControlContainer1.ResumeLayout(false);
            this.navBarGroupControlContainer2.ResumeLayout(false);
            this.navBarGroupControlContainer3.ResumeLayout(false);
            this.navBarGroupControlContainer4.ResumeLayout(false);
            this.navBarGroupControlContainer5.ResumeLayout(false);
            this.navBarGroupControlContainer6.ResumeLayout(false);
            this.navBarGroupControlContainer7.ResumeLayout(false);
            this.navBarGroupControlContainer8.ResumeLayout(false);
            this.navBarGroupControlContainer9.ResumeLayout(false);
            this.navBarGroupControlContainer10.ResumeLayout(false);
            this.navBarGroupControlContainer11.ResumeLayout(false);
            this.navBarGroupControlContainer12.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup nbMain;
        private DevExpress.XtraNavBar.NavBarGroup nbJaltaro;
        private DevExpress.XtraNavBar.NavBarGroup nbPmax;
        private DevExpress.XtraNavBar.NavBarGroup nbLog;
        private DevExpress.XtraNavBar.NavBarGroup nbPQEvent;
        private DevExpress.XtraNavBar.NavBarGroup nbPQHalfWave;
        private DevExpress.XtraNavBar.NavBarGroup nbSProfile;
        private DevExpress.XtraNavBar.NavBarGroup nbMProfil;
        private DevExpress.XtraNavBar.NavBarGroup nbPQMain;
        private DevExpress.XtraNavBar.NavBarGroup nbPQWave;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer1;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer2;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer3;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer4;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer5;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer6;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer7;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer8;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer9;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer10;
        private TT.ArchiveInfo4LabelPanel main;
        private TT.ArchiveInfo4LabelPanel jaltaro;
        private TT.ArchiveInfo4LabelPanel pmax;
        private TT.ArchiveInfo4LabelPanel pqmain;
        private TT.ArchiveInfo4LabelPanel PQevent;
        private TT.ArchiveInfo4LabelPanel PQHalfWave;
        private TT.ArchiveInfo4LabelPanel PQWave;
        private TT.ArchiveInfo4LabelPanel SProfile;
        private TT.ArchiveInfo4LabelPanel MProfile;
        private TT.ArchiveInfo4LabelPanel Log;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarStaticItem tsError;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem bRefresh;
        private DevExpress.XtraBars.BarStaticItem tsUpdating;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer11;
        private DevExpress.XtraNavBar.NavBarGroup nbHDO;
        private DevExpress.XtraNavBar.NavBarGroup nbGO;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer12;
        private TT.ArchiveInfo4LabelPanel hdo;
        private TT.ArchiveInfo4LabelPanel go;
    }

}
