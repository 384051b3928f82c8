using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Forms;
using CEZMDTSExport;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Types;

namespace DashBoard;

public partial class DashboardForm : Form, IOperationResultProvider, IInvocable
{
    /// <summary>
    /// Designer layout. Each control's BeginInit/SuspendLayout here is paired with
    /// EndInit/ResumeLayout at the end. Config values default to riText, and
    /// tConfigSet_CustomNodeCellEdit chooses the editor per row.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DashboardForm));
        this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
        this.splitContainerControl3 = new DevExpress.XtraEditors.SplitContainerControl();
        this.tConfig = new DevExpress.XtraTreeList.TreeList();
        this.CName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.CValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.gReport = new DevExpress.XtraEditors.GroupControl();
        this.mReport = new DevExpress.XtraEditors.MemoEdit();
        this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
        this.tData = new QUADETOR.GUILib.CustomTreeList();
        this.CNameData = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.CCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.C3p = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.CL1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.CL2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.CL3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
        this.phasorDiagram1 = new QUADETOR.GUILib.PhasorDiagram();
        this.splitContainerControl4 = new DevExpress.XtraEditors.SplitContainerControl();
        this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
        this.tConfigCh = new DevExpress.XtraTreeList.TreeList();
        this.colCName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.CCName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.CCValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
        this.bSetConfig = new DevExpress.XtraEditors.SimpleButton();
        this.tConfigSet = new DevExpress.XtraTreeList.TreeList();
        this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
        this.riText = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        this.riSpinAddress = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
        this.riCheckSummer = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
        this.riSpinGMT = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
        this.riCBUnom = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
        this.riCBMTP = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
        this.riCBMTPs = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
        this.riSpinWDCOM = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
        this.riCB32RmodB1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
        this.riCBsampMode = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
        this.riTsampIp = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        this.riSsampPort = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
        this.lFileNameD = new DevExpress.XtraEditors.LabelControl();
        this.lProgress = new DevExpress.XtraEditors.LabelControl();
        this.lFileName2 = new DevExpress.XtraEditors.LabelControl();
        this.pDownload = new DevExpress.XtraEditors.ProgressBarControl();
        this.cFileName = new DevExpress.XtraEditors.ComboBoxEdit();
        this.lFileName = new DevExpress.XtraEditors.LabelControl();
        this.bStop = new DevExpress.XtraEditors.SimpleButton();
        this.bDownload = new DevExpress.XtraEditors.SimpleButton();
        this.dStartTime = new DevExpress.XtraEditors.DateEdit();
        this.lStart = new DevExpress.XtraEditors.LabelControl();
        this.bPath = new DevExpress.XtraEditors.ButtonEdit();
        this.lDirectory = new DevExpress.XtraEditors.LabelControl();
        this.statusBarManaged1 = new QUADETOR.GUILib.StatusBarManaged();
        this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
        this.pageUIP = new DevExpress.XtraTab.XtraTabPage();
        this.pConfig = new DevExpress.XtraTab.XtraTabPage();
        this.pArchiveDownload = new DevExpress.XtraTab.XtraTabPage();
        this.gArchive = new DevExpress.XtraEditors.GroupControl();
        this.lJaltaroD = new DevExpress.XtraEditors.LabelControl();
        this.lMainD = new DevExpress.XtraEditors.LabelControl();
        this.lJaltaro = new DevExpress.XtraEditors.LabelControl();
        this.lMain = new DevExpress.XtraEditors.LabelControl();
        this.dEndTime = new DevExpress.XtraEditors.DateEdit();
        this.lStop = new DevExpress.XtraEditors.LabelControl();
        this.chkNow = new DevExpress.XtraEditors.CheckEdit();
        this.pUpgradeFW = new DevExpress.XtraTab.XtraTabPage();
        this.pUpgrade = new System.Windows.Forms.Panel();
        this.buttonEdit1 = new DevExpress.XtraEditors.ButtonEdit();
        this.bUpgrade = new DevExpress.XtraEditors.SimpleButton();
        this.label9 = new System.Windows.Forms.Label();
        this.pageDisconnected = new DevExpress.XtraTab.XtraTabPage();
        this.btnDisconnect = new DevExpress.XtraEditors.SimpleButton();
        this.lblStatus = new DevExpress.XtraEditors.LabelControl();
        this.cEMIWave = new DevExpress.XtraEditors.ComboBoxEdit();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).BeginInit();
        this.splitContainerControl1.Panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).BeginInit();
        this.splitContainerControl1.Panel2.SuspendLayout();
        this.splitContainerControl1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3.Panel1)).BeginInit();
        this.splitContainerControl3.Panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3.Panel2)).BeginInit();
        this.splitContainerControl3.Panel2.SuspendLayout();
        this.splitContainerControl3.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.tConfig)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gReport)).BeginInit();
        this.gReport.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.mReport.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2.Panel1)).BeginInit();
        this.splitContainerControl2.Panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2.Panel2)).BeginInit();
        this.splitContainerControl2.Panel2.SuspendLayout();
        this.splitContainerControl2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.tData)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
        this.groupControl4.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl4.Panel1)).BeginInit();
        this.splitContainerControl4.Panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl4.Panel2)).BeginInit();
        this.splitContainerControl4.Panel2.SuspendLayout();
        this.splitContainerControl4.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.tConfigCh)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.tConfigSet)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.riText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.riSpinAddress)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.riCheckSummer)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.riSpinGMT)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.riCBUnom)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.riCBMTP)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.riCBMTPs)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.riSpinWDCOM)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.riCB32RmodB1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.riCBsampMode)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.riTsampIp)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.riSsampPort)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pDownload.Properties)).BeginInit();
        this.pDownload.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.cFileName.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dStartTime.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dStartTime.Properties.CalendarTimeProperties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.bPath.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
        this.xtraTabControl1.SuspendLayout();
        this.pageUIP.SuspendLayout();
        this.pConfig.SuspendLayout();
        this.pArchiveDownload.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gArchive)).BeginInit();
        this.gArchive.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dEndTime.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dEndTime.Properties.CalendarTimeProperties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chkNow.Properties)).BeginInit();
        this.pUpgradeFW.SuspendLayout();
        this.pUpgrade.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cEMIWave.Properties)).BeginInit();
        this.SuspendLayout();
        // 
        // splitContainerControl1
        // 
        this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
        this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
        this.splitContainerControl1.Name = "splitContainerControl1";
        // 
        // splitContainerControl1.Panel1
        // 
        this.splitContainerControl1.Panel1.Controls.Add(this.splitContainerControl3);
        this.splitContainerControl1.Panel1.MinSize = 200;
        this.splitContainerControl1.Panel1.Text = "Panel1";
        // 
        // splitContainerControl1.Panel2
        // 
        this.splitContainerControl1.Panel2.Controls.Add(this.splitContainerControl2);
        this.splitContainerControl1.Panel2.MinSize = 200;
        this.splitContainerControl1.Panel2.Text = "Panel2";
        this.splitContainerControl1.Size = new System.Drawing.Size(774, 502);
        this.splitContainerControl1.SplitterPosition = 342;
        this.splitContainerControl1.TabIndex = 0;
        this.splitContainerControl1.Text = "splitContainerControl1";
        // 
        // splitContainerControl3
        // 
        this.splitContainerControl3.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitContainerControl3.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
        this.splitContainerControl3.Horizontal = false;
        this.splitContainerControl3.Location = new System.Drawing.Point(0, 0);
        this.splitContainerControl3.Name = "splitContainerControl3";
        // 
        // splitContainerControl3.Panel1
        // 
        this.splitContainerControl3.Panel1.Controls.Add(this.tConfig);
        this.splitContainerControl3.Panel1.Text = "Panel1";
        // 
        // splitContainerControl3.Panel2
        // 
        this.splitContainerControl3.Panel2.Controls.Add(this.gReport);
        this.splitContainerControl3.Panel2.Text = "Panel2";
        this.splitContainerControl3.Size = new System.Drawing.Size(342, 502);
        this.splitContainerControl3.SplitterPosition = 278;
        this.splitContainerControl3.TabIndex = 0;
        this.splitContainerControl3.Text = "splitContainerControl3";
        // 
        // tConfig
        // 
        this.tConfig.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.CName,
            this.treeListColumn3,
            this.CValue});
        this.tConfig.Cursor = System.Windows.Forms.Cursors.Default;
        this.tConfig.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tConfig.Font = new System.Drawing.Font("Tahoma", 8.25F);
        this.tConfig.Location = new System.Drawing.Point(0, 0);
        this.tConfig.Name = "tConfig";
        this.tConfig.OptionsBehavior.Editable = false;
        this.tConfig.OptionsBehavior.ReadOnly = true;
        this.tConfig.OptionsCustomization.AllowBandMoving = false;
        this.tConfig.OptionsCustomization.AllowBandResizing = false;
        this.tConfig.OptionsCustomization.AllowColumnMoving = false;
        this.tConfig.OptionsCustomization.AllowFilter = false;
        this.tConfig.OptionsCustomization.AllowQuickHideColumns = false;
        this.tConfig.OptionsCustomization.AllowSort = false;
        this.tConfig.OptionsCustomization.ShowBandsInCustomizationForm = false;
        this.tConfig.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
        this.tConfig.Size = new System.Drawing.Size(342, 278);
        this.tConfig.TabIndex = 0;
        // 
        // CName
        // 
        this.CName.Caption = "Name";
        this.CName.FieldName = "CName";
        this.CName.Name = "CName";
        this.CName.Width = 145;
        // 
        // treeListColumn3
        // 
        this.treeListColumn3.Caption = "Name";
        this.treeListColumn3.FieldName = "treeListColumn3";
        this.treeListColumn3.Name = "treeListColumn3";
        this.treeListColumn3.Visible = true;
        this.treeListColumn3.VisibleIndex = 0;
        this.treeListColumn3.Width = 145;
        // 
        // CValue
        // 
        this.CValue.Caption = "Value";
        this.CValue.FieldName = "CValue";
        this.CValue.Name = "CValue";
        this.CValue.Visible = true;
        this.CValue.VisibleIndex = 1;
        this.CValue.Width = 176;
        // 
        // gReport
        // 
        this.gReport.Controls.Add(this.mReport);
        this.gReport.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gReport.Location = new System.Drawing.Point(0, 0);
        this.gReport.Name = "gReport";
        this.gReport.Size = new System.Drawing.Size(342, 214);
        this.gReport.TabIndex = 0;
        this.gReport.Text = "Report";
        // 
        // mReport
        // 
        this.mReport.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mReport.Location = new System.Drawing.Point(2, 23);
        this.mReport.Name = "mReport";
        this.mReport.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(247)))));
        this.mReport.Properties.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
        this.mReport.Properties.Appearance.Options.UseBackColor = true;
        this.mReport.Properties.Appearance.Options.UseFont = true;
        this.mReport.Properties.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
        this.mReport.Properties.ReadOnly = true;
        this.mReport.Size = new System.Drawing.Size(338, 189);
        this.mReport.TabIndex = 0;
        // 
        // splitContainerControl2
        // 
        this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitContainerControl2.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
        this.splitContainerControl2.Horizontal = false;
        this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
        this.splitContainerControl2.Name = "splitContainerControl2";
        // 
        // splitContainerControl2.Panel1
        // 
        this.splitContainerControl2.Panel1.Controls.Add(this.tData);
        this.splitContainerControl2.Panel1.MinSize = 160;
        this.splitContainerControl2.Panel1.Text = "Panel1";
        // 
        // splitContainerControl2.Panel2
        // 
        this.splitContainerControl2.Panel2.Controls.Add(this.groupControl4);
        this.splitContainerControl2.Panel2.MinSize = 160;
        this.splitContainerControl2.Panel2.Text = "Panel2";
        this.splitContainerControl2.Size = new System.Drawing.Size(422, 502);
        this.splitContainerControl2.SplitterPosition = 278;
        this.splitContainerControl2.TabIndex = 0;
        this.splitContainerControl2.Text = "splitContainerControl2";
        // 
        // tData
        // 
        this.tData.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.CNameData,
            this.CCaption,
            this.C3p,
            this.CL1,
            this.CL2,
            this.CL3});
        this.tData.Cursor = System.Windows.Forms.Cursors.Default;
        this.tData.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tData.Location = new System.Drawing.Point(0, 0);
        this.tData.Name = "tData";
        this.tData.OptionsBehavior.Editable = false;
        this.tData.OptionsBehavior.ReadOnly = true;
        this.tData.OptionsCustomization.AllowBandMoving = false;
        this.tData.OptionsCustomization.AllowBandResizing = false;
        this.tData.OptionsCustomization.AllowColumnMoving = false;
        this.tData.OptionsCustomization.AllowFilter = false;
        this.tData.OptionsCustomization.AllowQuickHideColumns = false;
        this.tData.OptionsCustomization.AllowSort = false;
        this.tData.OptionsCustomization.ShowBandsInCustomizationForm = false;
        this.tData.Size = new System.Drawing.Size(422, 278);
        this.tData.TabIndex = 0;
        this.tData.CustomCalcRowCellsInfo += new QUADETOR.GUILib.CustomCalcRowCellsInfoE(this.tData_CustomCalcRowCellsInfo);
        this.tData.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tData_CustomDrawNodeCell);
        // 
        // CNameData
        // 
        this.CNameData.Caption = "Name";
        this.CNameData.FieldName = "CName";
        this.CNameData.Name = "CNameData";
        // 
        // CCaption
        // 
        this.CCaption.Caption = "Name";
        this.CCaption.FieldName = "CCaption";
        this.CCaption.Name = "CCaption";
        this.CCaption.Visible = true;
        this.CCaption.VisibleIndex = 0;
        this.CCaption.Width = 168;
        // 
        // C3p
        // 
        this.C3p.Caption = "3p";
        this.C3p.FieldName = "C3p";
        this.C3p.Name = "C3p";
        this.C3p.Visible = true;
        this.C3p.VisibleIndex = 1;
        this.C3p.Width = 60;
        // 
        // CL1
        // 
        this.CL1.Caption = "L1";
        this.CL1.FieldName = "CL1";
        this.CL1.Name = "CL1";
        this.CL1.Visible = true;
        this.CL1.VisibleIndex = 2;
        this.CL1.Width = 60;
        // 
        // CL2
        // 
        this.CL2.Caption = "L2";
        this.CL2.FieldName = "CL2";
        this.CL2.Name = "CL2";
        this.CL2.Visible = true;
        this.CL2.VisibleIndex = 3;
        this.CL2.Width = 60;
        // 
        // CL3
        // 
        this.CL3.Caption = "L3";
        this.CL3.FieldName = "CL3";
        this.CL3.Name = "CL3";
        this.CL3.Visible = true;
        this.CL3.VisibleIndex = 4;
        this.CL3.Width = 60;
        // 
        // groupControl4
        // 
        this.groupControl4.Controls.Add(this.phasorDiagram1);
        this.groupControl4.Dock = System.Windows.Forms.DockStyle.Fill;
        this.groupControl4.Location = new System.Drawing.Point(0, 0);
        this.groupControl4.Name = "groupControl4";
        this.groupControl4.Size = new System.Drawing.Size(422, 214);
        this.groupControl4.TabIndex = 0;
        this.groupControl4.Text = "Phasors";
        // 
        // phasorDiagram1
        // 
        this.phasorDiagram1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.phasorDiagram1.Location = new System.Drawing.Point(2, 23);
        this.phasorDiagram1.Name = "phasorDiagram1";
        this.phasorDiagram1.Size = new System.Drawing.Size(418, 189);
        this.phasorDiagram1.TabIndex = 0;
        // 
        // splitContainerControl4
        // 
        this.splitContainerControl4.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitContainerControl4.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
        this.splitContainerControl4.Location = new System.Drawing.Point(0, 0);
        this.splitContainerControl4.Name = "splitContainerControl4";
        // 
        // splitContainerControl4.Panel1
        // 
        this.splitContainerControl4.Panel1.Controls.Add(this.labelControl11);
        this.splitContainerControl4.Panel1.Controls.Add(this.tConfigCh);
        this.splitContainerControl4.Panel1.MinSize = 100;
        this.splitContainerControl4.Panel1.Text = "Panel1";
        // 
        // splitContainerControl4.Panel2
        // 
        this.splitContainerControl4.Panel2.Controls.Add(this.labelControl5);
        this.splitContainerControl4.Panel2.Controls.Add(this.bSetConfig);
        this.splitContainerControl4.Panel2.Controls.Add(this.tConfigSet);
        this.splitContainerControl4.Panel2.MinSize = 100;
        this.splitContainerControl4.Panel2.Text = "Panel2";
        this.splitContainerControl4.Size = new System.Drawing.Size(774, 502);
        this.splitContainerControl4.SplitterPosition = 412;
        this.splitContainerControl4.TabIndex = 0;
        this.splitContainerControl4.Text = "splitContainerControl4";
        // 
        // labelControl11
        // 
        this.labelControl11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.labelControl11.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
        this.labelControl11.Appearance.Options.UseFont = true;
        this.labelControl11.Appearance.Options.UseTextOptions = true;
        this.labelControl11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        this.labelControl11.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.labelControl11.Location = new System.Drawing.Point(0, 0);
        this.labelControl11.Margin = new System.Windows.Forms.Padding(0);
        this.labelControl11.Name = "labelControl11";
        this.labelControl11.Size = new System.Drawing.Size(412, 25);
        this.labelControl11.TabIndex = 0;
        this.labelControl11.Text = "Changes in config";
        // 
        // tConfigCh
        // 
        this.tConfigCh.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.tConfigCh.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colCName,
            this.CCName,
            this.CCValue});
        this.tConfigCh.Location = new System.Drawing.Point(0, 25);
        this.tConfigCh.Name = "tConfigCh";
        this.tConfigCh.OptionsBehavior.Editable = false;
        this.tConfigCh.OptionsBehavior.ReadOnly = true;
        this.tConfigCh.OptionsCustomization.AllowBandMoving = false;
        this.tConfigCh.OptionsCustomization.AllowBandResizing = false;
        this.tConfigCh.OptionsCustomization.AllowColumnMoving = false;
        this.tConfigCh.OptionsCustomization.AllowFilter = false;
        this.tConfigCh.OptionsCustomization.AllowQuickHideColumns = false;
        this.tConfigCh.OptionsCustomization.AllowSort = false;
        this.tConfigCh.Size = new System.Drawing.Size(412, 477);
        this.tConfigCh.TabIndex = 1;
        // 
        // colCName
        // 
        this.colCName.FieldName = "CName";
        this.colCName.Name = "colCName";
        // 
        // CCName
        // 
        this.CCName.Caption = "Name";
        this.CCName.FieldName = "Name";
        this.CCName.Name = "CCName";
        this.CCName.Visible = true;
        this.CCName.VisibleIndex = 0;
        this.CCName.Width = 153;
        // 
        // CCValue
        // 
        this.CCValue.Caption = "Value";
        this.CCValue.FieldName = "CCValue";
        this.CCValue.Name = "CCValue";
        this.CCValue.Visible = true;
        this.CCValue.VisibleIndex = 1;
        this.CCValue.Width = 145;
        // 
        // labelControl5
        // 
        this.labelControl5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.labelControl5.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
        this.labelControl5.Appearance.Options.UseFont = true;
        this.labelControl5.Appearance.Options.UseTextOptions = true;
        this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        this.labelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.labelControl5.Location = new System.Drawing.Point(0, 0);
        this.labelControl5.Margin = new System.Windows.Forms.Padding(0);
        this.labelControl5.Name = "labelControl5";
        this.labelControl5.Size = new System.Drawing.Size(357, 25);
        this.labelControl5.TabIndex = 0;
        this.labelControl5.Text = "Set config";
        // 
        // bSetConfig
        // 
        this.bSetConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.bSetConfig.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
        this.bSetConfig.Appearance.Options.UseFont = true;
        this.bSetConfig.Location = new System.Drawing.Point(0, 460);
        this.bSetConfig.Name = "bSetConfig";
        this.bSetConfig.Size = new System.Drawing.Size(357, 39);
        this.bSetConfig.TabIndex = 2;
        this.bSetConfig.Text = "Set Time, Set Config, Erase Archive";
        this.bSetConfig.Click += new System.EventHandler(this.bSetConfig_Click);
        // 
        // tConfigSet
        // 
        this.tConfigSet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.tConfigSet.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn4,
            this.treeListColumn2});
        this.tConfigSet.Location = new System.Drawing.Point(0, 25);
        this.tConfigSet.Name = "tConfigSet";
        this.tConfigSet.OptionsCustomization.AllowBandMoving = false;
        this.tConfigSet.OptionsCustomization.AllowBandResizing = false;
        this.tConfigSet.OptionsCustomization.AllowColumnMoving = false;
        this.tConfigSet.OptionsCustomization.AllowFilter = false;
        this.tConfigSet.OptionsCustomization.AllowQuickHideColumns = false;
        this.tConfigSet.OptionsCustomization.AllowSort = false;
        this.tConfigSet.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riSpinAddress,
            this.riText,
            this.riCheckSummer,
            this.riSpinGMT,
            this.riCBUnom,
            this.riCBMTP,
            this.riCBMTPs,
            this.riSpinWDCOM,
            this.riCB32RmodB1,
            this.riCBsampMode,
            this.riTsampIp,
            this.riSsampPort});
        this.tConfigSet.Size = new System.Drawing.Size(357, 431);
        this.tConfigSet.TabIndex = 1;
        this.tConfigSet.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.tConfigSet_CustomNodeCellEdit);
        // 
        // treeListColumn1
        // 
        this.treeListColumn1.Caption = "Name";
        this.treeListColumn1.FieldName = "CName";
        this.treeListColumn1.Name = "treeListColumn1";
        this.treeListColumn1.Width = 153;
        // 
        // treeListColumn4
        // 
        this.treeListColumn4.Caption = "Name";
        this.treeListColumn4.FieldName = "Name";
        this.treeListColumn4.Name = "treeListColumn4";
        this.treeListColumn4.OptionsColumn.AllowEdit = false;
        this.treeListColumn4.OptionsColumn.ReadOnly = true;
        this.treeListColumn4.Visible = true;
        this.treeListColumn4.VisibleIndex = 0;
        this.treeListColumn4.Width = 189;
        // 
        // treeListColumn2
        // 
        this.treeListColumn2.Caption = "Value";
        this.treeListColumn2.ColumnEdit = this.riText;
        this.treeListColumn2.FieldName = "CValue";
        this.treeListColumn2.Name = "treeListColumn2";
        this.treeListColumn2.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
        this.treeListColumn2.Visible = true;
        this.treeListColumn2.VisibleIndex = 1;
        this.treeListColumn2.Width = 150;
        // 
        // riText
        // 
        this.riText.AutoHeight = false;
        this.riText.MaxLength = 32;
        this.riText.Name = "riText";
        // 
        // riSpinAddress
        // 
        this.riSpinAddress.AutoHeight = false;
        this.riSpinAddress.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.riSpinAddress.IsFloatValue = false;
        this.riSpinAddress.Mask.EditMask = "N00";
        this.riSpinAddress.MaxValue = new decimal(new int[] {
            255,
            0,
            0,
            0});
        this.riSpinAddress.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
        this.riSpinAddress.Name = "riSpinAddress";
        // 
        // riCheckSummer
        // 
        this.riCheckSummer.AutoHeight = false;
        this.riCheckSummer.Name = "riCheckSummer";
        this.riCheckSummer.ValueChecked = 1;
        this.riCheckSummer.ValueUnchecked = 0;
        // 
        // riSpinGMT
        // 
        this.riSpinGMT.AutoHeight = false;
        this.riSpinGMT.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.riSpinGMT.DisplayFormat.FormatString = "+#;-#;+0";
        this.riSpinGMT.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        this.riSpinGMT.EditFormat.FormatString = "+#;-#;+0";
        this.riSpinGMT.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        this.riSpinGMT.IsFloatValue = false;
        this.riSpinGMT.Mask.EditMask = "N00";
        this.riSpinGMT.MaxValue = new decimal(new int[] {
            12,
            0,
            0,
            0});
        this.riSpinGMT.MinValue = new decimal(new int[] {
            12,
            0,
            0,
            -2147483648});
        this.riSpinGMT.Name = "riSpinGMT";
        // 
        // riCBUnom
        // 
        this.riCBUnom.AutoComplete = false;
        this.riCBUnom.AutoHeight = false;
        this.riCBUnom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.riCBUnom.EditFormat.FormatString = "N00";
        this.riCBUnom.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        this.riCBUnom.Items.AddRange(new object[] {
            "100",
            "230",
            "400"});
        this.riCBUnom.Name = "riCBUnom";
        // 
        // riCBMTP
        // 
        this.riCBMTP.AutoComplete = false;
        this.riCBMTP.AutoHeight = false;
        this.riCBMTP.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.riCBMTP.Items.AddRange(new object[] {
            "1",
            "5"});
        this.riCBMTP.Name = "riCBMTP";
        // 
        // riCBMTPs
        // 
        this.riCBMTPs.AutoHeight = false;
        this.riCBMTPs.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.riCBMTPs.Items.AddRange(new object[] {
            "1",
            "5"});
        this.riCBMTPs.Name = "riCBMTPs";
        // 
        // riSpinWDCOM
        // 
        this.riSpinWDCOM.AutoHeight = false;
        this.riSpinWDCOM.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.riSpinWDCOM.IsFloatValue = false;
        this.riSpinWDCOM.Mask.EditMask = "N00";
        this.riSpinWDCOM.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
        this.riSpinWDCOM.Name = "riSpinWDCOM";
        // 
        // riCB32RmodB1
        // 
        this.riCB32RmodB1.AutoComplete = false;
        this.riCB32RmodB1.AutoHeight = false;
        this.riCB32RmodB1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.riCB32RmodB1.Name = "riCB32RmodB1";
        // 
        // riCBsampMode
        // 
        this.riCBsampMode.AutoComplete = false;
        this.riCBsampMode.AutoHeight = false;
        this.riCBsampMode.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.riCBsampMode.Name = "riCBsampMode";
        // 
        // riTsampIp
        // 
        this.riTsampIp.AutoHeight = false;
        this.riTsampIp.Name = "riTsampIp";
        // 
        // riSsampPort
        // 
        this.riSsampPort.AutoHeight = false;
        this.riSsampPort.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.riSsampPort.IsFloatValue = false;
        this.riSsampPort.MaskSettings.Set("mask", "N00");
        this.riSsampPort.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
        this.riSsampPort.Name = "riSsampPort";
        // 
        // lFileNameD
        // 
        this.lFileNameD.Appearance.Options.UseTextOptions = true;
        this.lFileNameD.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lFileNameD.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.lFileNameD.Location = new System.Drawing.Point(98, 160);
        this.lFileNameD.Name = "lFileNameD";
        this.lFileNameD.Size = new System.Drawing.Size(452, 20);
        this.lFileNameD.TabIndex = 14;
        this.lFileNameD.Text = "........";
        // 
        // lProgress
        // 
        this.lProgress.AllowHtmlString = true;
        this.lProgress.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.lProgress.Appearance.Options.UseBackColor = true;
        this.lProgress.Appearance.Options.UseTextOptions = true;
        this.lProgress.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        this.lProgress.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.lProgress.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lProgress.Location = new System.Drawing.Point(0, 0);
        this.lProgress.Name = "lProgress";
        this.lProgress.Size = new System.Drawing.Size(604, 20);
        this.lProgress.TabIndex = 16;
        this.lProgress.Text = "0%";
        this.lProgress.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.lProgress_HyperlinkClick);
        // 
        // lFileName2
        // 
        this.lFileName2.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
        this.lFileName2.Appearance.Options.UseFont = true;
        this.lFileName2.Appearance.Options.UseTextOptions = true;
        this.lFileName2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.lFileName2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lFileName2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.lFileName2.Location = new System.Drawing.Point(2, 160);
        this.lFileName2.Name = "lFileName2";
        this.lFileName2.Size = new System.Drawing.Size(90, 20);
        this.lFileName2.TabIndex = 13;
        this.lFileName2.Text = "File Name:";
        // 
        // pDownload
        // 
        this.pDownload.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.pDownload.Controls.Add(this.lProgress);
        this.pDownload.Location = new System.Drawing.Point(3, 182);
        this.pDownload.Name = "pDownload";
        this.pDownload.Properties.EndColor = System.Drawing.Color.Empty;
        this.pDownload.Properties.StartColor = System.Drawing.Color.Empty;
        this.pDownload.ShowProgressInTaskBar = true;
        this.pDownload.Size = new System.Drawing.Size(604, 20);
        this.pDownload.TabIndex = 15;
        // 
        // cFileName
        // 
        this.cFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.cFileName.Location = new System.Drawing.Point(98, 134);
        this.cFileName.Name = "cFileName";
        this.cFileName.Properties.AutoComplete = false;
        this.cFileName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.cFileName.Properties.DropDownRows = 20;
        this.cFileName.Size = new System.Drawing.Size(292, 20);
        this.cFileName.TabIndex = 12;
        this.cFileName.SelectedIndexChanged += new System.EventHandler(this.cFileName_SelectedIndexChanged);
        this.cFileName.EditValueChanged += new System.EventHandler(this.cFileName_EditValueChanged_1);
        // 
        // lFileName
        // 
        this.lFileName.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
        this.lFileName.Appearance.Options.UseFont = true;
        this.lFileName.Appearance.Options.UseTextOptions = true;
        this.lFileName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.lFileName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lFileName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.lFileName.Location = new System.Drawing.Point(2, 134);
        this.lFileName.Name = "lFileName";
        this.lFileName.Size = new System.Drawing.Size(90, 20);
        this.lFileName.TabIndex = 11;
        this.lFileName.Text = "File Name:";
        // 
        // bStop
        // 
        this.bStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.bStop.Enabled = false;
        this.bStop.Location = new System.Drawing.Point(502, 55);
        this.bStop.Name = "bStop";
        this.bStop.Size = new System.Drawing.Size(100, 73);
        this.bStop.TabIndex = 18;
        this.bStop.Text = "Stop";
        this.bStop.Click += new System.EventHandler(this.bStop_Click_1);
        // 
        // bDownload
        // 
        this.bDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.bDownload.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
        this.bDownload.Appearance.Options.UseFont = true;
        this.bDownload.Appearance.Options.UseTextOptions = true;
        this.bDownload.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.Word;
        this.bDownload.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
        this.bDownload.Location = new System.Drawing.Point(396, 55);
        this.bDownload.Name = "bDownload";
        this.bDownload.Size = new System.Drawing.Size(100, 73);
        this.bDownload.TabIndex = 17;
        this.bDownload.Text = "Download";
        this.bDownload.Click += new System.EventHandler(this.bDownload_Click_1);
        // 
        // dStartTime
        // 
        this.dStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.dStartTime.EditValue = null;
        this.dStartTime.Location = new System.Drawing.Point(98, 55);
        this.dStartTime.Name = "dStartTime";
        this.dStartTime.Properties.AutoHeight = false;
        this.dStartTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.dStartTime.Properties.CalendarTimeProperties.AutoHeight = false;
        this.dStartTime.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
        this.dStartTime.Properties.CalendarTimeProperties.Mask.EditMask = null;
        this.dStartTime.Properties.CalendarTimeProperties.Mask.IgnoreMaskBlank = false;
        this.dStartTime.Properties.CalendarTimeProperties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
        this.dStartTime.Properties.CalendarTimeProperties.Mask.SaveLiteral = false;
        this.dStartTime.Properties.CalendarTimeProperties.Mask.ShowPlaceHolders = false;
        this.dStartTime.Properties.CalendarTimeProperties.NullValuePrompt = null;
        this.dStartTime.Properties.DisplayFormat.FormatString = "F";
        this.dStartTime.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
        this.dStartTime.Properties.EditFormat.FormatString = "F";
        this.dStartTime.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
        this.dStartTime.Properties.Mask.EditMask = "F";
        this.dStartTime.Properties.Mask.IgnoreMaskBlank = false;
        this.dStartTime.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
        this.dStartTime.Properties.Mask.SaveLiteral = false;
        this.dStartTime.Properties.Mask.ShowPlaceHolders = false;
        this.dStartTime.Properties.MaxValue = new System.DateTime(2099, 12, 24, 0, 0, 0, 0);
        this.dStartTime.Properties.MinValue = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
        this.dStartTime.Properties.NullValuePrompt = null;
        this.dStartTime.Size = new System.Drawing.Size(292, 20);
        this.dStartTime.TabIndex = 5;
        this.dStartTime.ToolTip = "Počáteční čas stahovaných dat.";
        // 
        // lStart
        // 
        this.lStart.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
        this.lStart.Appearance.Options.UseFont = true;
        this.lStart.Appearance.Options.UseTextOptions = true;
        this.lStart.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.lStart.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lStart.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.lStart.Location = new System.Drawing.Point(2, 55);
        this.lStart.Name = "lStart";
        this.lStart.Size = new System.Drawing.Size(90, 20);
        this.lStart.TabIndex = 4;
        this.lStart.Text = "Start Time:";
        // 
        // bPath
        // 
        this.bPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.bPath.Location = new System.Drawing.Point(98, 108);
        this.bPath.Name = "bPath";
        this.bPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
        this.bPath.Size = new System.Drawing.Size(292, 20);
        this.bPath.TabIndex = 10;
        this.bPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.bPath_ButtonClick);
        // 
        // lDirectory
        // 
        this.lDirectory.AllowHtmlString = true;
        this.lDirectory.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
        this.lDirectory.Appearance.Options.UseFont = true;
        this.lDirectory.Appearance.Options.UseTextOptions = true;
        this.lDirectory.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.lDirectory.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lDirectory.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.lDirectory.Location = new System.Drawing.Point(2, 108);
        this.lDirectory.Name = "lDirectory";
        this.lDirectory.Size = new System.Drawing.Size(90, 20);
        this.lDirectory.TabIndex = 9;
        this.lDirectory.Text = "Directory:";
        this.lDirectory.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.lDirectory_HyperlinkClick);
        // 
        // statusBarManaged1
        // 
        this.statusBarManaged1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.statusBarManaged1.Location = new System.Drawing.Point(2, 527);
        this.statusBarManaged1.Name = "statusBarManaged1";
        this.statusBarManaged1.Size = new System.Drawing.Size(779, 29);
        this.statusBarManaged1.TabIndex = 1;
        // 
        // xtraTabControl1
        // 
        this.xtraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.xtraTabControl1.Location = new System.Drawing.Point(5, 2);
        this.xtraTabControl1.Name = "xtraTabControl1";
        this.xtraTabControl1.SelectedTabPage = this.pageUIP;
        this.xtraTabControl1.Size = new System.Drawing.Size(776, 527);
        this.xtraTabControl1.TabIndex = 0;
        this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pageUIP,
            this.pConfig,
            this.pArchiveDownload,
            this.pUpgradeFW,
            this.pageDisconnected});
        // 
        // pageUIP
        // 
        this.pageUIP.Controls.Add(this.splitContainerControl1);
        this.pageUIP.Name = "pageUIP";
        this.pageUIP.Size = new System.Drawing.Size(774, 502);
        this.pageUIP.Text = "Basic";
        // 
        // pConfig
        // 
        this.pConfig.Controls.Add(this.splitContainerControl4);
        this.pConfig.Name = "pConfig";
        this.pConfig.Size = new System.Drawing.Size(774, 502);
        this.pConfig.Text = "Config";
        // 
        // pArchiveDownload
        // 
        this.pArchiveDownload.Controls.Add(this.gArchive);
        this.pArchiveDownload.Name = "pArchiveDownload";
        this.pArchiveDownload.Size = new System.Drawing.Size(774, 502);
        this.pArchiveDownload.Text = "Archive Download";
        // 
        // gArchive
        // 
        this.gArchive.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.gArchive.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.gArchive.Controls.Add(this.lJaltaroD);
        this.gArchive.Controls.Add(this.lMainD);
        this.gArchive.Controls.Add(this.lJaltaro);
        this.gArchive.Controls.Add(this.lMain);
        this.gArchive.Controls.Add(this.dEndTime);
        this.gArchive.Controls.Add(this.lStop);
        this.gArchive.Controls.Add(this.dStartTime);
        this.gArchive.Controls.Add(this.lFileNameD);
        this.gArchive.Controls.Add(this.bStop);
        this.gArchive.Controls.Add(this.bDownload);
        this.gArchive.Controls.Add(this.lFileName);
        this.gArchive.Controls.Add(this.lFileName2);
        this.gArchive.Controls.Add(this.lStart);
        this.gArchive.Controls.Add(this.lDirectory);
        this.gArchive.Controls.Add(this.cFileName);
        this.gArchive.Controls.Add(this.pDownload);
        this.gArchive.Controls.Add(this.bPath);
        this.gArchive.Controls.Add(this.chkNow);
        this.gArchive.Location = new System.Drawing.Point(80, 144);
        this.gArchive.Name = "gArchive";
        this.gArchive.ShowCaption = false;
        this.gArchive.Size = new System.Drawing.Size(610, 211);
        this.gArchive.TabIndex = 0;
        this.gArchive.Text = "Archive Download";
        // 
        // lJaltaroD
        // 
        this.lJaltaroD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.lJaltaroD.Appearance.Options.UseTextOptions = true;
        this.lJaltaroD.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lJaltaroD.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.lJaltaroD.Location = new System.Drawing.Point(98, 29);
        this.lJaltaroD.Name = "lJaltaroD";
        this.lJaltaroD.Size = new System.Drawing.Size(292, 20);
        this.lJaltaroD.TabIndex = 3;
        this.lJaltaroD.Text = "........";
        // 
        // lMainD
        // 
        this.lMainD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.lMainD.Appearance.Options.UseTextOptions = true;
        this.lMainD.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lMainD.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.lMainD.Location = new System.Drawing.Point(98, 3);
        this.lMainD.Name = "lMainD";
        this.lMainD.Size = new System.Drawing.Size(292, 20);
        this.lMainD.TabIndex = 1;
        this.lMainD.Text = "........";
        // 
        // lJaltaro
        // 
        this.lJaltaro.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
        this.lJaltaro.Appearance.Options.UseFont = true;
        this.lJaltaro.Appearance.Options.UseTextOptions = true;
        this.lJaltaro.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.lJaltaro.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lJaltaro.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.lJaltaro.Location = new System.Drawing.Point(2, 29);
        this.lJaltaro.Name = "lJaltaro";
        this.lJaltaro.Size = new System.Drawing.Size(90, 20);
        this.lJaltaro.TabIndex = 2;
        this.lJaltaro.Text = "Electricity Meter:";
        // 
        // lMain
        // 
        this.lMain.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
        this.lMain.Appearance.Options.UseFont = true;
        this.lMain.Appearance.Options.UseTextOptions = true;
        this.lMain.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.lMain.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lMain.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.lMain.Location = new System.Drawing.Point(2, 3);
        this.lMain.Name = "lMain";
        this.lMain.Size = new System.Drawing.Size(90, 20);
        this.lMain.TabIndex = 0;
        this.lMain.Text = "Main:";
        // 
        // dEndTime
        // 
        this.dEndTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.dEndTime.EditValue = null;
        this.dEndTime.Enabled = false;
        this.dEndTime.Location = new System.Drawing.Point(148, 81);
        this.dEndTime.Name = "dEndTime";
        this.dEndTime.Properties.AutoHeight = false;
        this.dEndTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.dEndTime.Properties.CalendarTimeProperties.AutoHeight = false;
        this.dEndTime.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
        this.dEndTime.Properties.CalendarTimeProperties.Mask.EditMask = null;
        this.dEndTime.Properties.CalendarTimeProperties.Mask.IgnoreMaskBlank = false;
        this.dEndTime.Properties.CalendarTimeProperties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
        this.dEndTime.Properties.CalendarTimeProperties.Mask.SaveLiteral = false;
        this.dEndTime.Properties.CalendarTimeProperties.Mask.ShowPlaceHolders = false;
        this.dEndTime.Properties.CalendarTimeProperties.NullValuePrompt = null;
        this.dEndTime.Properties.DisplayFormat.FormatString = "F";
        this.dEndTime.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
        this.dEndTime.Properties.EditFormat.FormatString = "F";
        this.dEndTime.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
        this.dEndTime.Properties.Mask.EditMask = "F";
        this.dEndTime.Properties.Mask.IgnoreMaskBlank = false;
        this.dEndTime.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
        this.dEndTime.Properties.Mask.SaveLiteral = false;
        this.dEndTime.Properties.Mask.ShowPlaceHolders = false;
        this.dEndTime.Properties.MaxValue = new System.DateTime(2099, 12, 24, 0, 0, 0, 0);
        this.dEndTime.Properties.MinValue = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
        this.dEndTime.Properties.NullValuePrompt = null;
        this.dEndTime.Size = new System.Drawing.Size(242, 20);
        this.dEndTime.TabIndex = 8;
        this.dEndTime.ToolTip = "Koncový čas stahovaných dat.";
        // 
        // lStop
        // 
        this.lStop.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
        this.lStop.Appearance.Options.UseFont = true;
        this.lStop.Appearance.Options.UseTextOptions = true;
        this.lStop.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.lStop.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lStop.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.lStop.Location = new System.Drawing.Point(2, 81);
        this.lStop.Name = "lStop";
        this.lStop.Size = new System.Drawing.Size(90, 20);
        this.lStop.TabIndex = 6;
        this.lStop.Text = "End Time:";
        // 
        // chkNow
        // 
        this.chkNow.EditValue = true;
        this.chkNow.Location = new System.Drawing.Point(98, 81);
        this.chkNow.Name = "chkNow";
        this.chkNow.Properties.Caption = "Now";
        this.chkNow.Size = new System.Drawing.Size(50, 20);
        this.chkNow.TabIndex = 7;
        this.chkNow.CheckedChanged += new System.EventHandler(this.chkNow_CheckedChanged);
        // 
        // pUpgradeFW
        // 
        this.pUpgradeFW.Controls.Add(this.pUpgrade);
        this.pUpgradeFW.Name = "pUpgradeFW";
        this.pUpgradeFW.Size = new System.Drawing.Size(774, 502);
        this.pUpgradeFW.Text = "Upgrade FW";
        // 
        // pUpgrade
        // 
        this.pUpgrade.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.pUpgrade.Controls.Add(this.buttonEdit1);
        this.pUpgrade.Controls.Add(this.bUpgrade);
        this.pUpgrade.Controls.Add(this.label9);
        this.pUpgrade.Location = new System.Drawing.Point(65, 219);
        this.pUpgrade.Name = "pUpgrade";
        this.pUpgrade.Size = new System.Drawing.Size(643, 86);
        this.pUpgrade.TabIndex = 42;
        // 
        // buttonEdit1
        // 
        this.buttonEdit1.Location = new System.Drawing.Point(121, 18);
        this.buttonEdit1.Name = "buttonEdit1";
        this.buttonEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
        this.buttonEdit1.Size = new System.Drawing.Size(505, 20);
        this.buttonEdit1.TabIndex = 41;
        this.buttonEdit1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEdit1_ButtonClick);
        // 
        // bUpgrade
        // 
        this.bUpgrade.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
        this.bUpgrade.Appearance.Options.UseFont = true;
        this.bUpgrade.Location = new System.Drawing.Point(121, 49);
        this.bUpgrade.Name = "bUpgrade";
        this.bUpgrade.Size = new System.Drawing.Size(505, 23);
        this.bUpgrade.TabIndex = 39;
        this.bUpgrade.Text = "Upgrade to new FW from file";
        this.bUpgrade.Click += new System.EventHandler(this.bUpgrade_Click);
        // 
        // label9
        // 
        this.label9.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
        this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.label9.Location = new System.Drawing.Point(14, 15);
        this.label9.Name = "label9";
        this.label9.Size = new System.Drawing.Size(101, 20);
        this.label9.TabIndex = 40;
        this.label9.Text = "File (.frm):";
        this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // pageDisconnected
        // 
        this.pageDisconnected.Name = "pageDisconnected";
        this.pageDisconnected.PageVisible = false;
        this.pageDisconnected.Size = new System.Drawing.Size(774, 502);
        this.pageDisconnected.Text = "Disconnected";
        // 
        // btnDisconnect
        // 
        this.btnDisconnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btnDisconnect.Location = new System.Drawing.Point(702, 1);
        this.btnDisconnect.Name = "btnDisconnect";
        this.btnDisconnect.Size = new System.Drawing.Size(75, 23);
        this.btnDisconnect.TabIndex = 3;
        this.btnDisconnect.Text = "Disconnect";
        this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
        // 
        // lblStatus
        // 
        this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.lblStatus.Appearance.Options.UseTextOptions = true;
        this.lblStatus.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
        this.lblStatus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.lblStatus.Location = new System.Drawing.Point(659, 2);
        this.lblStatus.Name = "lblStatus";
        this.lblStatus.Size = new System.Drawing.Size(40, 20);
        this.lblStatus.TabIndex = 3;
        this.lblStatus.Visible = false;
        // 
        // cEMIWave
        // 
        this.cEMIWave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.cEMIWave.EditValue = "Text";
        this.cEMIWave.Location = new System.Drawing.Point(510, 3);
        this.cEMIWave.Name = "cEMIWave";
        this.cEMIWave.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.cEMIWave.Size = new System.Drawing.Size(100, 20);
        this.cEMIWave.TabIndex = 5;
        this.cEMIWave.Visible = false;
        this.cEMIWave.SelectedIndexChanged += new System.EventHandler(this.cEMIWave_SelectedIndexChanged);
        // 
        // DashboardForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(784, 561);
        this.Controls.Add(this.cEMIWave);
        this.Controls.Add(this.lblStatus);
        this.Controls.Add(this.btnDisconnect);
        this.Controls.Add(this.xtraTabControl1);
        this.Controls.Add(this.statusBarManaged1);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MinimumSize = new System.Drawing.Size(700, 500);
        this.Name = "DashboardForm";
        this.Text = "Dashboard";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DashboardForm_FormClosing);
        this.Shown += new System.EventHandler(this.DashboardForm_Shown);
        this.Resize += new System.EventHandler(this.DashboardForm_Resize);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).EndInit();
        this.splitContainerControl1.Panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).EndInit();
        this.splitContainerControl1.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
        this.splitContainerControl1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3.Panel1)).EndInit();
        this.splitContainerControl3.Panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3.Panel2)).EndInit();
        this.splitContainerControl3.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).EndInit();
        this.splitContainerControl3.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.tConfig)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gReport)).EndInit();
        this.gReport.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.mReport.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2.Panel1)).EndInit();
        this.splitContainerControl2.Panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2.Panel2)).EndInit();
        this.splitContainerControl2.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
        this.splitContainerControl2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.tData)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
        this.groupControl4.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl4.Panel1)).EndInit();
        this.splitContainerControl4.Panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl4.Panel2)).EndInit();
        this.splitContainerControl4.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl4)).EndInit();
        this.splitContainerControl4.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.tConfigCh)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.tConfigSet)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riSpinAddress)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riCheckSummer)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riSpinGMT)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riCBUnom)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riCBMTP)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riCBMTPs)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riSpinWDCOM)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riCB32RmodB1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riCBsampMode)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riTsampIp)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.riSsampPort)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pDownload.Properties)).EndInit();
        this.pDownload.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.cFileName.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dStartTime.Properties.CalendarTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dStartTime.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.bPath.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
        this.xtraTabControl1.ResumeLayout(false);
        this.pageUIP.ResumeLayout(false);
        this.pConfig.ResumeLayout(false);
        this.pArchiveDownload.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gArchive)).EndInit();
        this.gArchive.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.dEndTime.Properties.CalendarTimeProperties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.dEndTime.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chkNow.Properties)).EndInit();
        this.pUpgradeFW.ResumeLayout(false);
        this.pUpgrade.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cEMIWave.Properties)).EndInit();
        this.ResumeLayout(false);
    }
}
