namespace QUADETOR.GUILib
{
    partial class C_UNI_Users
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

        private void InitializeComponent()
        {
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.gcUsers = new DevExpress.XtraGrid.GridControl();
            this.gwUsers = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gbUserName = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colUser = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.rUserNameEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gbIdent = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colIdent = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gbActData = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colActData = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gbModbus = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colModbusR = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colModbusW = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gbArchive = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colArchiveD = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colArchiveC = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gbClear = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colClearEM = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colClearCNT = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gbConfig = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colConfigR = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colConfigW = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colWeb = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gbManagement = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colManagement = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gbSellectAll = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colSelectAll = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gbPassword = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colPassword = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.riPassword = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gbPin = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colPin = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.riPinS = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gbRemove = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colRemove = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bClear = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gCreateAdmin = new DevExpress.XtraEditors.GroupControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.tUserName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.bLogin = new DevExpress.XtraEditors.SimpleButton();
            this.rPassword = new DevExpress.XtraEditors.LabelControl();
            this.rUserName = new DevExpress.XtraEditors.LabelControl();
            this.tPasswordAgain = new DevExpress.XtraEditors.TextEdit();
            this.tPassword = new DevExpress.XtraEditors.TextEdit();
            this.gLoginAdmin = new DevExpress.XtraEditors.GroupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.bSwitch = new DevExpress.XtraEditors.SimpleButton();
            this.bLoad = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gcUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gwUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rUserNameEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPinS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bClear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gCreateAdmin)).BeginInit();
            this.gCreateAdmin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tPasswordAgain.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gLoginAdmin)).BeginInit();
            this.gLoginAdmin.SuspendLayout();
            this.SuspendLayout();
            // 
            // gcUsers
            // 
            this.gcUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcUsers.Location = new System.Drawing.Point(0, 0);
            this.gcUsers.MainView = this.gwUsers;
            this.gcUsers.Name = "gcUsers";
            this.gcUsers.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.bClear,
            this.riPassword,
            this.riPinS,
            this.rUserNameEdit});
            this.gcUsers.Size = new System.Drawing.Size(791, 374);
            this.gcUsers.TabIndex = 0;
            this.gcUsers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gwUsers});
            // 
            // gwUsers
            // 
            this.gwUsers.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gbUserName,
            this.gbIdent,
            this.gbActData,
            this.gbModbus,
            this.gbArchive,
            this.gbClear,
            this.gbConfig,
            this.gridBand1,
            this.gbManagement,
            this.gbSellectAll,
            this.gbPassword,
            this.gbPin,
            this.gbRemove});
            this.gwUsers.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colUser,
            this.colIdent,
            this.colActData,
            this.colModbusR,
            this.colModbusW,
            this.colArchiveD,
            this.colArchiveC,
            this.colClearEM,
            this.colClearCNT,
            this.colConfigR,
            this.colConfigW,
            this.colManagement,
            this.colPassword,
            this.colPin,
            this.colSelectAll,
            this.colRemove,
            this.colWeb});
            this.gwUsers.GridControl = this.gcUsers;
            this.gwUsers.Name = "gwUsers";
            this.gwUsers.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gwUsers.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gwUsers.OptionsBehavior.AllowPartialRedrawOnScrolling = false;
            this.gwUsers.OptionsCustomization.AllowBandMoving = false;
            this.gwUsers.OptionsCustomization.AllowColumnMoving = false;
            this.gwUsers.OptionsCustomization.AllowFilter = false;
            this.gwUsers.OptionsCustomization.AllowGroup = false;
            this.gwUsers.OptionsCustomization.AllowQuickHideColumns = false;
            this.gwUsers.OptionsCustomization.AllowSort = false;
            this.gwUsers.OptionsCustomization.ShowBandsInCustomizationForm = false;
            this.gwUsers.OptionsMenu.EnableColumnMenu = false;
            this.gwUsers.OptionsMenu.EnableFooterMenu = false;
            this.gwUsers.OptionsMenu.EnableGroupPanelMenu = false;
            this.gwUsers.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gwUsers.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gwUsers.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gwUsers.OptionsSelection.UseIndicatorForSelection = false;
            this.gwUsers.OptionsView.ColumnAutoWidth = true;
            this.gwUsers.OptionsView.EnableAppearanceEvenRow = true;
            this.gwUsers.OptionsView.ShowGroupPanel = false;
            this.gwUsers.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gwUsers_CustomDrawCell);
            this.gwUsers.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gwUsers_ShowingEditor);
            this.gwUsers.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gwUsers_CellValueChanged);
            this.gwUsers.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gwUsers_CellValueChanging);
            // 
            // gbUserName
            // 
            this.gbUserName.Caption = "User Name";
            this.gbUserName.Columns.Add(this.colUser);
            this.gbUserName.Name = "gbUserName";
            this.gbUserName.VisibleIndex = 0;
            this.gbUserName.Width = 75;
            // 
            // colUser
            // 
            this.colUser.Caption = " ";
            this.colUser.ColumnEdit = this.rUserNameEdit;
            this.colUser.FieldName = "userName";
            this.colUser.Name = "colUser";
            this.colUser.Visible = true;
            // 
            // rUserNameEdit
            // 
            this.rUserNameEdit.AutoHeight = false;
            this.rUserNameEdit.Mask.EditMask = "[0-9a-zA-Z_]{0,13}";
            this.rUserNameEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.rUserNameEdit.Name = "rUserNameEdit";
            // 
            // gbIdent
            // 
            this.gbIdent.Caption = "Ident";
            this.gbIdent.Columns.Add(this.colIdent);
            this.gbIdent.Name = "gbIdent";
            this.gbIdent.Visible = false;
            this.gbIdent.VisibleIndex = -1;
            this.gbIdent.Width = 75;
            // 
            // colIdent
            // 
            this.colIdent.Caption = "Get";
            this.colIdent.FieldName = "ident";
            this.colIdent.Name = "colIdent";
            this.colIdent.Visible = true;
            // 
            // gbActData
            // 
            this.gbActData.Caption = "ActData";
            this.gbActData.Columns.Add(this.colActData);
            this.gbActData.Name = "gbActData";
            this.gbActData.VisibleIndex = 1;
            this.gbActData.Width = 75;
            // 
            // colActData
            // 
            this.colActData.Caption = "View";
            this.colActData.FieldName = "actData";
            this.colActData.Name = "colActData";
            this.colActData.Visible = true;
            // 
            // gbModbus
            // 
            this.gbModbus.Caption = "Modbus";
            this.gbModbus.Columns.Add(this.colModbusR);
            this.gbModbus.Columns.Add(this.colModbusW);
            this.gbModbus.Name = "gbModbus";
            this.gbModbus.VisibleIndex = 2;
            this.gbModbus.Width = 150;
            // 
            // colModbusR
            // 
            this.colModbusR.Caption = "Read";
            this.colModbusR.FieldName = "modbusR";
            this.colModbusR.Name = "colModbusR";
            this.colModbusR.Visible = true;
            // 
            // colModbusW
            // 
            this.colModbusW.Caption = "Write";
            this.colModbusW.FieldName = "modbusW";
            this.colModbusW.Name = "colModbusW";
            this.colModbusW.Visible = true;
            // 
            // gbArchive
            // 
            this.gbArchive.Caption = "Archive";
            this.gbArchive.Columns.Add(this.colArchiveD);
            this.gbArchive.Columns.Add(this.colArchiveC);
            this.gbArchive.Name = "gbArchive";
            this.gbArchive.VisibleIndex = 3;
            this.gbArchive.Width = 150;
            // 
            // colArchiveD
            // 
            this.colArchiveD.Caption = "Download";
            this.colArchiveD.FieldName = "archiveD";
            this.colArchiveD.Name = "colArchiveD";
            this.colArchiveD.Visible = true;
            // 
            // colArchiveC
            // 
            this.colArchiveC.Caption = "Clear";
            this.colArchiveC.FieldName = "archiveC";
            this.colArchiveC.Name = "colArchiveC";
            this.colArchiveC.Visible = true;
            // 
            // gbClear
            // 
            this.gbClear.Caption = "Clear";
            this.gbClear.Columns.Add(this.colClearEM);
            this.gbClear.Columns.Add(this.colClearCNT);
            this.gbClear.Name = "gbClear";
            this.gbClear.Visible = false;
            this.gbClear.VisibleIndex = -1;
            this.gbClear.Width = 150;
            // 
            // colClearEM
            // 
            this.colClearEM.Caption = "Electricity Meter";
            this.colClearEM.FieldName = "clearEM";
            this.colClearEM.Name = "colClearEM";
            this.colClearEM.Visible = true;
            // 
            // colClearCNT
            // 
            this.colClearCNT.Caption = "Counters";
            this.colClearCNT.FieldName = "clearCNT";
            this.colClearCNT.Name = "colClearCNT";
            this.colClearCNT.Visible = true;
            // 
            // gbConfig
            // 
            this.gbConfig.Caption = "Config";
            this.gbConfig.Columns.Add(this.colConfigR);
            this.gbConfig.Columns.Add(this.colConfigW);
            this.gbConfig.Name = "gbConfig";
            this.gbConfig.VisibleIndex = 4;
            this.gbConfig.Width = 150;
            // 
            // colConfigR
            // 
            this.colConfigR.Caption = "Read";
            this.colConfigR.FieldName = "configR";
            this.colConfigR.Name = "colConfigR";
            this.colConfigR.Visible = true;
            // 
            // colConfigW
            // 
            this.colConfigW.Caption = "Write";
            this.colConfigW.FieldName = "configW";
            this.colConfigW.Name = "colConfigW";
            this.colConfigW.Visible = true;
            // 
            // gridBand1
            // 
            this.gridBand1.Caption = "Web";
            this.gridBand1.Columns.Add(this.colWeb);
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = 5;
            this.gridBand1.Width = 75;
            // 
            // colWeb
            // 
            this.colWeb.Caption = " ";
            this.colWeb.FieldName = "web";
            this.colWeb.Name = "colWeb";
            this.colWeb.Visible = true;
            // 
            // gbManagement
            // 
            this.gbManagement.Caption = "Management";
            this.gbManagement.Columns.Add(this.colManagement);
            this.gbManagement.Name = "gbManagement";
            this.gbManagement.VisibleIndex = 6;
            this.gbManagement.Width = 75;
            // 
            // colManagement
            // 
            this.colManagement.Caption = " ";
            this.colManagement.FieldName = "management";
            this.colManagement.Name = "colManagement";
            this.colManagement.Visible = true;
            // 
            // gbSellectAll
            // 
            this.gbSellectAll.Caption = "Toggle All";
            this.gbSellectAll.Columns.Add(this.colSelectAll);
            this.gbSellectAll.Name = "gbSellectAll";
            this.gbSellectAll.VisibleIndex = 7;
            this.gbSellectAll.Width = 75;
            // 
            // colSelectAll
            // 
            this.colSelectAll.Caption = " ";
            this.colSelectAll.FieldName = "selectAll";
            this.colSelectAll.Name = "colSelectAll";
            this.colSelectAll.Visible = true;
            // 
            // gbPassword
            // 
            this.gbPassword.Caption = "Password";
            this.gbPassword.Columns.Add(this.colPassword);
            this.gbPassword.Name = "gbPassword";
            this.gbPassword.VisibleIndex = 8;
            this.gbPassword.Width = 75;
            // 
            // colPassword
            // 
            this.colPassword.Caption = " ";
            this.colPassword.ColumnEdit = this.riPassword;
            this.colPassword.FieldName = "password";
            this.colPassword.Name = "colPassword";
            this.colPassword.Visible = true;
            // 
            // riPassword
            // 
            this.riPassword.AutoHeight = false;
            this.riPassword.Name = "riPassword";
            this.riPassword.PasswordChar = '•';
            // 
            // gbPin
            // 
            this.gbPin.Caption = "Pin";
            this.gbPin.Columns.Add(this.colPin);
            this.gbPin.Name = "gbPin";
            this.gbPin.VisibleIndex = 9;
            this.gbPin.Width = 75;
            // 
            // colPin
            // 
            this.colPin.Caption = " ";
            this.colPin.ColumnEdit = this.riPinS;
            this.colPin.FieldName = "pin";
            this.colPin.Name = "colPin";
            this.colPin.Visible = true;
            // 
            // riPinS
            // 
            this.riPinS.AutoHeight = false;
            this.riPinS.Mask.EditMask = "[0-9]{0,10}";
            this.riPinS.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.riPinS.Name = "riPinS";
            this.riPinS.PasswordChar = '•';
            this.riPinS.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.riPin_CustomDisplayText);
            this.riPinS.Click += new System.EventHandler(this.riPinS_Click);
            this.riPinS.Validating += new System.ComponentModel.CancelEventHandler(this.riPinS_Validating);
            // 
            // gbRemove
            // 
            this.gbRemove.Caption = "Remove";
            this.gbRemove.Columns.Add(this.colRemove);
            this.gbRemove.Name = "gbRemove";
            this.gbRemove.VisibleIndex = 10;
            this.gbRemove.Width = 75;
            // 
            // colRemove
            // 
            this.colRemove.Caption = " ";
            this.colRemove.ColumnEdit = this.bClear;
            this.colRemove.Name = "colRemove";
            this.colRemove.Visible = true;
            // 
            // bClear
            // 
            this.bClear.AutoHeight = false;
            this.bClear.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Clear", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.bClear.Name = "bClear";
            this.bClear.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.bClear.Click += new System.EventHandler(this.bClear_Click);
            // 
            // gCreateAdmin
            // 
            this.gCreateAdmin.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gCreateAdmin.Controls.Add(this.labelControl2);
            this.gCreateAdmin.Controls.Add(this.tUserName);
            this.gCreateAdmin.Controls.Add(this.labelControl3);
            this.gCreateAdmin.Controls.Add(this.bLogin);
            this.gCreateAdmin.Controls.Add(this.rPassword);
            this.gCreateAdmin.Controls.Add(this.rUserName);
            this.gCreateAdmin.Controls.Add(this.tPasswordAgain);
            this.gCreateAdmin.Controls.Add(this.tPassword);
            this.gCreateAdmin.Location = new System.Drawing.Point(3, 3);
            this.gCreateAdmin.Name = "gCreateAdmin";
            this.gCreateAdmin.Size = new System.Drawing.Size(476, 266);
            this.gCreateAdmin.TabIndex = 1;
            this.gCreateAdmin.Text = "Create Admin Account";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.Location = new System.Drawing.Point(22, 156);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(112, 13);
            this.labelControl2.TabIndex = 14;
            this.labelControl2.Text = "User Name:";
            // 
            // tUserName
            // 
            this.tUserName.Location = new System.Drawing.Point(140, 153);
            this.tUserName.Name = "tUserName";
            this.tUserName.Properties.Mask.EditMask = "[0-9a-zA-Z_]{0,13}";
            this.tUserName.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.tUserName.Size = new System.Drawing.Size(138, 20);
            this.tUserName.TabIndex = 0;
            // 
            // labelControl3
            // 
            this.labelControl3.AllowHtmlString = true;
            this.labelControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelControl3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.Location = new System.Drawing.Point(5, 25);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(466, 118);
            this.labelControl3.TabIndex = 12;
            this.labelControl3.Text = "Admin password was not yet...";
            // 
            // bLogin
            // 
            this.bLogin.ImageOptions.Image = Properties.Resources.dfrgui_exe_I008d_0409;
            this.bLogin.Location = new System.Drawing.Point(284, 152);
            this.bLogin.Name = "bLogin";
            this.bLogin.Size = new System.Drawing.Size(138, 73);
            this.bLogin.TabIndex = 3;
            this.bLogin.Text = "Create Account";
            this.bLogin.Click += new System.EventHandler(this.bLogin_Click);
            // 
            // rPassword
            // 
            this.rPassword.Appearance.Options.UseTextOptions = true;
            this.rPassword.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.rPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.rPassword.Location = new System.Drawing.Point(22, 208);
            this.rPassword.Name = "rPassword";
            this.rPassword.Size = new System.Drawing.Size(112, 13);
            this.rPassword.TabIndex = 11;
            this.rPassword.Text = "Password Again:";
            // 
            // rUserName
            // 
            this.rUserName.Appearance.Options.UseTextOptions = true;
            this.rUserName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.rUserName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.rUserName.Location = new System.Drawing.Point(22, 182);
            this.rUserName.Name = "rUserName";
            this.rUserName.Size = new System.Drawing.Size(112, 13);
            this.rUserName.TabIndex = 10;
            this.rUserName.Text = "Password:";
            // 
            // tPasswordAgain
            // 
            this.tPasswordAgain.EditValue = "";
            this.tPasswordAgain.Location = new System.Drawing.Point(140, 205);
            this.tPasswordAgain.Name = "tPasswordAgain";
            this.tPasswordAgain.Properties.PasswordChar = '•';
            this.tPasswordAgain.Size = new System.Drawing.Size(138, 20);
            this.tPasswordAgain.TabIndex = 2;
            // 
            // tPassword
            // 
            this.tPassword.Location = new System.Drawing.Point(140, 179);
            this.tPassword.Name = "tPassword";
            this.tPassword.Properties.PasswordChar = '•';
            this.tPassword.Size = new System.Drawing.Size(138, 20);
            this.tPassword.TabIndex = 1;
            // 
            // gLoginAdmin
            // 
            this.gLoginAdmin.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gLoginAdmin.Controls.Add(this.labelControl1);
            this.gLoginAdmin.Controls.Add(this.bSwitch);
            this.gLoginAdmin.Location = new System.Drawing.Point(3, 3);
            this.gLoginAdmin.Name = "gLoginAdmin";
            this.gLoginAdmin.Size = new System.Drawing.Size(476, 266);
            this.gLoginAdmin.TabIndex = 13;
            this.gLoginAdmin.Text = "Switch to Admin";
            // 
            // labelControl1
            // 
            this.labelControl1.AllowHtmlString = true;
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new System.Drawing.Point(5, 25);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(466, 88);
            this.labelControl1.TabIndex = 12;
            this.labelControl1.Text = "For management of users and permissions it is required to be loged in as admin.\r\n\r\nDo you want to continue to login screen?";
            // 
            // bSwitch
            // 
            this.bSwitch.Location = new System.Drawing.Point(5, 119);
            this.bSwitch.Name = "bSwitch";
            this.bSwitch.Size = new System.Drawing.Size(138, 23);
            this.bSwitch.TabIndex = 9;
            this.bSwitch.Text = "Switch User";
            this.bSwitch.Click += new System.EventHandler(this.bSwitch_Click);
            // 
            // bLoad
            // 
            this.bLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bLoad.Location = new System.Drawing.Point(3, 380);
            this.bLoad.Name = "bLoad";
            this.bLoad.Size = new System.Drawing.Size(75, 23);
            this.bLoad.TabIndex = 15;
            this.bLoad.Text = "Import";
            this.bLoad.Click += new System.EventHandler(this.bLoad_Click);
            // 
            // C_UNI_Users
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bLoad);
            this.Controls.Add(this.gCreateAdmin);
            this.Controls.Add(this.gcUsers);
            this.Controls.Add(this.gLoginAdmin);
            this.Name = "C_UNI_Users";
            this.Size = new System.Drawing.Size(791, 406);
            ((System.ComponentModel.ISupportInitialize)(this.gcUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gwUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rUserNameEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPinS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bClear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gCreateAdmin)).EndInit();
            this.gCreateAdmin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tPasswordAgain.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gLoginAdmin)).EndInit();
            this.gLoginAdmin.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private DevExpress.XtraGrid.GridControl gcUsers;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView gwUsers;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUser;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colIdent;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colActData;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colModbusW;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colArchiveD;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colArchiveC;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colClearEM;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colClearCNT;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colModbusR;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colConfigR;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colConfigW;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colManagement;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPassword;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSelectAll;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colRemove;
        public DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit bClear;
        private DevExpress.XtraEditors.GroupControl gCreateAdmin;
        private DevExpress.XtraEditors.SimpleButton bLogin;
        private DevExpress.XtraEditors.LabelControl rPassword;
        private DevExpress.XtraEditors.LabelControl rUserName;
        private DevExpress.XtraEditors.TextEdit tPasswordAgain;
        private DevExpress.XtraEditors.TextEdit tPassword;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.GroupControl gLoginAdmin;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton bSwitch;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPin;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit tUserName;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riPassword;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riPinS;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colWeb;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gbUserName;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gbIdent;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gbActData;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gbModbus;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gbArchive;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gbClear;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gbConfig;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gbManagement;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gbSellectAll;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gbPassword;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gbPin;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gbRemove;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rUserNameEdit;
        private DevExpress.XtraEditors.SimpleButton bLoad;
    }
}
