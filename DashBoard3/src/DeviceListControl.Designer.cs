namespace DashBoard3
{
    partial class DeviceListControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceListControl));
            this.pAction = new DevExpress.XtraEditors.PanelControl();
            this.dbServer = new DevExpress.XtraEditors.DropDownButton();
            this.popupControlContainer3 = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.bSStop = new DevExpress.XtraEditors.SimpleButton();
            this.bSStart = new DevExpress.XtraEditors.SimpleButton();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.bDownload = new DevExpress.XtraEditors.SimpleButton();
            this.dbFile = new DevExpress.XtraEditors.DropDownButton();
            this.popupControlContainer2 = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.bExport = new DevExpress.XtraEditors.SimpleButton();
            this.bImport = new DevExpress.XtraEditors.SimpleButton();
            this.bConfig = new DevExpress.XtraEditors.SimpleButton();
            this.bCEA = new DevExpress.XtraEditors.SimpleButton();
            this.bEdit = new DevExpress.XtraEditors.SimpleButton();
            this.dbAdd = new DevExpress.XtraEditors.DropDownButton();
            this.popupControlContainer1 = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.bLocator = new DevExpress.XtraEditors.SimpleButton();
            this.tAddNode = new DevExpress.XtraEditors.TextEdit();
            this.bAddNode = new DevExpress.XtraEditors.SimpleButton();
            this.bAdd = new DevExpress.XtraEditors.SimpleButton();
            this.bUpgrade = new DevExpress.XtraEditors.SimpleButton();
            this.bIdentify = new DevExpress.XtraEditors.SimpleButton();
            this.bRemove = new DevExpress.XtraEditors.SimpleButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.td = new DeviceTreeList();
            ((System.ComponentModel.ISupportInitialize)(this.pAction)).BeginInit();
            this.pAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer3)).BeginInit();
            this.popupControlContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer2)).BeginInit();
            this.popupControlContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer1)).BeginInit();
            this.popupControlContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tAddNode.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pAction
            // 
            this.pAction.Controls.Add(this.dbServer);
            this.pAction.Controls.Add(this.bDownload);
            this.pAction.Controls.Add(this.dbFile);
            this.pAction.Controls.Add(this.bConfig);
            this.pAction.Controls.Add(this.bCEA);
            this.pAction.Controls.Add(this.bEdit);
            this.pAction.Controls.Add(this.dbAdd);
            this.pAction.Controls.Add(this.bUpgrade);
            this.pAction.Controls.Add(this.bIdentify);
            this.pAction.Controls.Add(this.bRemove);
            this.pAction.Dock = System.Windows.Forms.DockStyle.Top;
            this.pAction.Location = new System.Drawing.Point(0, 0);
            this.pAction.Name = "pAction";
            this.pAction.Size = new System.Drawing.Size(1005, 49);
            this.pAction.TabIndex = 0;
            // 
            // dbServer
            // 
            this.dbServer.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.dbServer.Appearance.Options.UseFont = true;
            this.dbServer.DropDownControl = this.popupControlContainer3;
            this.dbServer.Location = new System.Drawing.Point(877, 8);
            this.dbServer.Name = "dbServer";
            this.dbServer.Size = new System.Drawing.Size(124, 32);
            this.dbServer.TabIndex = 17;
            this.dbServer.Text = "Server";
            // 
            // popupControlContainer3
            // 
            this.popupControlContainer3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupControlContainer3.Controls.Add(this.bSStop);
            this.popupControlContainer3.Controls.Add(this.bSStart);
            this.popupControlContainer3.Location = new System.Drawing.Point(357, 76);
            this.popupControlContainer3.Manager = this.barManager1;
            this.popupControlContainer3.Name = "popupControlContainer3";
            this.popupControlContainer3.Size = new System.Drawing.Size(170, 48);
            this.popupControlContainer3.TabIndex = 22;
            this.popupControlContainer3.Visible = false;
            // 
            // bSStop
            // 
            this.bSStop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bSStop.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.bSStop.Appearance.Options.UseFont = true;
            this.bSStop.Location = new System.Drawing.Point(0, 25);
            this.bSStop.Name = "bSStop";
            this.bSStop.Size = new System.Drawing.Size(170, 23);
            this.bSStop.TabIndex = 3;
            this.bSStop.Text = "Stop";
            this.bSStop.Click += new System.EventHandler(this.bSStop_Click);
            // 
            // bSStart
            // 
            this.bSStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bSStart.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.bSStart.Appearance.Options.UseFont = true;
            this.bSStart.Location = new System.Drawing.Point(0, 0);
            this.bSStart.Name = "bSStart";
            this.bSStart.Size = new System.Drawing.Size(170, 23);
            this.bSStart.TabIndex = 0;
            this.bSStart.Text = "Start";
            this.bSStart.Click += new System.EventHandler(this.bSStart_Click);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(1005, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 463);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(1005, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 463);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1005, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 463);
            // 
            // bDownload
            // 
            this.bDownload.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.bDownload.Appearance.Options.UseFont = true;
            this.bDownload.Enabled = false;
            this.bDownload.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopRight;
            this.bDownload.Location = new System.Drawing.Point(484, 8);
            this.bDownload.Name = "bDownload";
            this.bDownload.Size = new System.Drawing.Size(87, 32);
            this.bDownload.TabIndex = 10;
            this.bDownload.Text = "Download";
            // 
            // dbFile
            // 
            this.dbFile.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.dbFile.Appearance.Options.UseFont = true;
            this.dbFile.DropDownControl = this.popupControlContainer2;
            this.dbFile.Location = new System.Drawing.Point(98, 8);
            this.dbFile.Name = "dbFile";
            this.dbFile.Size = new System.Drawing.Size(87, 32);
            this.dbFile.TabIndex = 15;
            this.dbFile.Text = "File";
            this.dbFile.Click += new System.EventHandler(this.bImport_Click);
            // 
            // popupControlContainer2
            // 
            this.popupControlContainer2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupControlContainer2.Controls.Add(this.bExport);
            this.popupControlContainer2.Controls.Add(this.bImport);
            this.popupControlContainer2.Location = new System.Drawing.Point(181, 76);
            this.popupControlContainer2.Manager = this.barManager1;
            this.popupControlContainer2.Name = "popupControlContainer2";
            this.popupControlContainer2.Size = new System.Drawing.Size(170, 48);
            this.popupControlContainer2.TabIndex = 17;
            this.popupControlContainer2.Visible = false;
            // 
            // bExport
            // 
            this.bExport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bExport.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.bExport.Appearance.Options.UseFont = true;
            this.bExport.Location = new System.Drawing.Point(0, 25);
            this.bExport.Name = "bExport";
            this.bExport.Size = new System.Drawing.Size(170, 23);
            this.bExport.TabIndex = 3;
            this.bExport.Text = "Export";
            this.bExport.Click += new System.EventHandler(this.bExport_Click);
            // 
            // bImport
            // 
            this.bImport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bImport.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.bImport.Appearance.Options.UseFont = true;
            this.bImport.Location = new System.Drawing.Point(0, 0);
            this.bImport.Name = "bImport";
            this.bImport.Size = new System.Drawing.Size(170, 23);
            this.bImport.TabIndex = 0;
            this.bImport.Text = "Import";
            this.bImport.Click += new System.EventHandler(this.bImport_Click);
            // 
            // bConfig
            // 
            this.bConfig.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.bConfig.Appearance.Options.UseFont = true;
            this.bConfig.Enabled = false;
            this.bConfig.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopRight;
            this.bConfig.Location = new System.Drawing.Point(577, 8);
            this.bConfig.Name = "bConfig";
            this.bConfig.Size = new System.Drawing.Size(87, 32);
            this.bConfig.TabIndex = 14;
            this.bConfig.Text = "Config";
            // 
            // bCEA
            // 
            this.bCEA.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.bCEA.Appearance.Options.UseFont = true;
            this.bCEA.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopRight;
            this.bCEA.Location = new System.Drawing.Point(784, 8);
            this.bCEA.Name = "bCEA";
            this.bCEA.Size = new System.Drawing.Size(87, 32);
            this.bCEA.TabIndex = 13;
            this.bCEA.Text = "CEA man.";
            // 
            // bEdit
            // 
            this.bEdit.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.bEdit.Appearance.Options.UseFont = true;
            this.bEdit.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopRight;
            this.bEdit.Location = new System.Drawing.Point(191, 8);
            this.bEdit.Name = "bEdit";
            this.bEdit.Size = new System.Drawing.Size(87, 32);
            this.bEdit.TabIndex = 12;
            this.bEdit.Text = "Edit";
            this.bEdit.Click += new System.EventHandler(this.bEdit_Click);
            // 
            // dbAdd
            // 
            this.dbAdd.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.dbAdd.Appearance.Options.UseFont = true;
            this.dbAdd.DropDownControl = this.popupControlContainer1;
            this.dbAdd.Location = new System.Drawing.Point(5, 8);
            this.dbAdd.Name = "dbAdd";
            this.dbAdd.Size = new System.Drawing.Size(87, 32);
            this.dbAdd.TabIndex = 11;
            this.dbAdd.Text = "Add";
            this.dbAdd.Click += new System.EventHandler(this.bAdd_Click);
            // 
            // popupControlContainer1
            // 
            this.popupControlContainer1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupControlContainer1.Controls.Add(this.bLocator);
            this.popupControlContainer1.Controls.Add(this.tAddNode);
            this.popupControlContainer1.Controls.Add(this.bAddNode);
            this.popupControlContainer1.Controls.Add(this.bAdd);
            this.popupControlContainer1.Location = new System.Drawing.Point(5, 76);
            this.popupControlContainer1.Manager = this.barManager1;
            this.popupControlContainer1.Name = "popupControlContainer1";
            this.popupControlContainer1.Size = new System.Drawing.Size(170, 72);
            this.popupControlContainer1.TabIndex = 12;
            this.popupControlContainer1.Visible = false;
            // 
            // bLocator
            // 
            this.bLocator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bLocator.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.bLocator.Appearance.Options.UseFont = true;
            this.bLocator.Location = new System.Drawing.Point(0, 49);
            this.bLocator.Name = "bLocator";
            this.bLocator.Size = new System.Drawing.Size(170, 23);
            this.bLocator.TabIndex = 3;
            this.bLocator.Text = "Locator";
            this.bLocator.Click += new System.EventHandler(this.bLocator_Click);
            // 
            // tAddNode
            // 
            this.tAddNode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tAddNode.EditValue = "New Node";
            this.tAddNode.Location = new System.Drawing.Point(3, 26);
            this.tAddNode.MenuManager = this.barManager1;
            this.tAddNode.Name = "tAddNode";
            this.tAddNode.Size = new System.Drawing.Size(115, 20);
            this.tAddNode.TabIndex = 2;
            this.tAddNode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tAddNode_KeyUp);
            // 
            // bAddNode
            // 
            this.bAddNode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bAddNode.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.bAddNode.Appearance.Options.UseFont = true;
            this.bAddNode.Location = new System.Drawing.Point(124, 25);
            this.bAddNode.Name = "bAddNode";
            this.bAddNode.Size = new System.Drawing.Size(46, 23);
            this.bAddNode.TabIndex = 1;
            this.bAddNode.Text = "Node";
            this.bAddNode.Click += new System.EventHandler(this.bAddNode_Click);
            // 
            // bAdd
            // 
            this.bAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bAdd.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.bAdd.Appearance.Options.UseFont = true;
            this.bAdd.Location = new System.Drawing.Point(0, 0);
            this.bAdd.Name = "bAdd";
            this.bAdd.Size = new System.Drawing.Size(170, 23);
            this.bAdd.TabIndex = 0;
            this.bAdd.Text = "Device";
            this.bAdd.Click += new System.EventHandler(this.bAdd_Click);
            // 
            // bUpgrade
            // 
            this.bUpgrade.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.bUpgrade.Appearance.Options.UseFont = true;
            this.bUpgrade.Enabled = false;
            this.bUpgrade.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopRight;
            this.bUpgrade.Location = new System.Drawing.Point(670, 8);
            this.bUpgrade.Name = "bUpgrade";
            this.bUpgrade.Size = new System.Drawing.Size(87, 32);
            this.bUpgrade.TabIndex = 9;
            this.bUpgrade.Text = "Upgrade";
            // 
            // bIdentify
            // 
            this.bIdentify.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.bIdentify.Appearance.Options.UseFont = true;
            this.bIdentify.Enabled = false;
            this.bIdentify.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopRight;
            this.bIdentify.Location = new System.Drawing.Point(391, 8);
            this.bIdentify.Name = "bIdentify";
            this.bIdentify.Size = new System.Drawing.Size(87, 32);
            this.bIdentify.TabIndex = 8;
            this.bIdentify.Text = "Identify";
            this.bIdentify.Click += new System.EventHandler(this.bIdentify_Click);
            // 
            // bRemove
            // 
            this.bRemove.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.bRemove.Appearance.Options.UseFont = true;
            this.bRemove.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopRight;
            this.bRemove.Location = new System.Drawing.Point(284, 8);
            this.bRemove.Name = "bRemove";
            this.bRemove.Size = new System.Drawing.Size(87, 32);
            this.bRemove.TabIndex = 7;
            this.bRemove.Text = "Remove";
            this.bRemove.Click += new System.EventHandler(this.bRemove_Click);
            // 
            // imageList1
            // 
            // The five icons (a serialized ImageListStreamer, which Mono can neither write nor read from a resource) are blank placeholders.
            for (int i = 0; i < 5; i++) this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "OK.png");
            this.imageList1.Images.SetKeyName(1, "ERR.png");
            this.imageList1.Images.SetKeyName(2, "Stop.png");
            this.imageList1.Images.SetKeyName(3, "Info.png");
            this.imageList1.Images.SetKeyName(4, "Work.png");
            // 
            // td
            // 
            this.td.Dock = System.Windows.Forms.DockStyle.Fill;
            this.td.Location = new System.Drawing.Point(0, 49);
            this.td.Name = "td";
            this.td.Size = new System.Drawing.Size(1005, 414);
            this.td.TabIndex = 1;
            // 
            // DeviceListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.popupControlContainer3);
            this.Controls.Add(this.popupControlContainer2);
            this.Controls.Add(this.popupControlContainer1);
            this.Controls.Add(this.td);
            this.Controls.Add(this.pAction);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "DeviceListControl";
            this.Size = new System.Drawing.Size(1005, 463);
            ((System.ComponentModel.ISupportInitialize)(this.pAction)).EndInit();
            this.pAction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer3)).EndInit();
            this.popupControlContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer2)).EndInit();
            this.popupControlContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer1)).EndInit();
            this.popupControlContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tAddNode.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl pAction;
        private DevExpress.XtraEditors.SimpleButton bRemove;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraEditors.SimpleButton bIdentify;
        public DevExpress.XtraEditors.SimpleButton bUpgrade;
        public DeviceTreeList td;
        public DevExpress.XtraEditors.SimpleButton bDownload;
        private DevExpress.XtraEditors.DropDownButton dbAdd;
        private DevExpress.XtraBars.PopupControlContainer popupControlContainer1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.SimpleButton bAddNode;
        private DevExpress.XtraEditors.SimpleButton bAdd;
        private DevExpress.XtraEditors.TextEdit tAddNode;
        private DevExpress.XtraEditors.SimpleButton bEdit;
        public DevExpress.XtraEditors.SimpleButton bCEA;
        public DevExpress.XtraEditors.SimpleButton bConfig;
        private DevExpress.XtraEditors.SimpleButton bLocator;
        private DevExpress.XtraEditors.DropDownButton dbFile;
        private DevExpress.XtraBars.PopupControlContainer popupControlContainer2;
        private DevExpress.XtraEditors.SimpleButton bExport;
        private DevExpress.XtraEditors.SimpleButton bImport;
        private DevExpress.XtraBars.PopupControlContainer popupControlContainer3;
        private DevExpress.XtraEditors.SimpleButton bSStop;
        private DevExpress.XtraEditors.SimpleButton bSStart;
        public DevExpress.XtraEditors.DropDownButton dbServer;
    }
}
