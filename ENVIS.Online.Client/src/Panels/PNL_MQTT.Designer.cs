namespace Client.Panels
{
    partial class PNL_MQTT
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
            this.lblClientID = new DevExpress.XtraEditors.LabelControl();
            this.lblBrokerIP = new DevExpress.XtraEditors.LabelControl();
            this.te_ClientID = new DevExpress.XtraEditors.TextEdit();
            this.te_BrokerIP = new DevExpress.XtraEditors.TextEdit();
            this.ch_MQTTenabled = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.btn_file = new DevExpress.XtraEditors.SimpleButton();
            this.btn_databasse = new DevExpress.XtraEditors.SimpleButton();
            this.lb_file = new DevExpress.XtraEditors.ListBoxControl();
            this.lb_database = new DevExpress.XtraEditors.ListBoxControl();
            this.btn_guid = new DevExpress.XtraEditors.SimpleButton();
            this.textEdit6 = new DevExpress.XtraEditors.TextEdit();
            this.lblGUIDList = new DevExpress.XtraEditors.LabelControl();
            this.lb_GUIDList = new DevExpress.XtraEditors.ListBoxControl();
            this.te_ClientPass = new DevExpress.XtraEditors.TextEdit();
            this.lblClientPassword = new DevExpress.XtraEditors.LabelControl();
            this.te_ClientName = new DevExpress.XtraEditors.TextEdit();
            this.lblClientName = new DevExpress.XtraEditors.LabelControl();
            this.lblBrokerPort = new DevExpress.XtraEditors.LabelControl();
            this.rgDataType = new DevExpress.XtraEditors.RadioGroup();
            this.te_BrokerPort = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.te_ClientID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_BrokerIP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch_MQTTenabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lb_file)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lb_database)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lb_GUIDList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_ClientPass.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_ClientName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgDataType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_BrokerPort.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblClientID
            // 
            this.lblClientID.Location = new System.Drawing.Point(23, 40);
            this.lblClientID.Name = "lblClientID";
            this.lblClientID.Size = new System.Drawing.Size(41, 13);
            this.lblClientID.TabIndex = 0;
            this.lblClientID.Text = "Client ID";
            // 
            // lblBrokerIP
            // 
            this.lblBrokerIP.Location = new System.Drawing.Point(23, 66);
            this.lblBrokerIP.Name = "lblBrokerIP";
            this.lblBrokerIP.Size = new System.Drawing.Size(44, 13);
            this.lblBrokerIP.TabIndex = 1;
            this.lblBrokerIP.Text = "Broker IP";
            // 
            // te_ClientID
            // 
            this.te_ClientID.Location = new System.Drawing.Point(141, 37);
            this.te_ClientID.Name = "te_ClientID";
            this.te_ClientID.Size = new System.Drawing.Size(189, 20);
            this.te_ClientID.TabIndex = 1;
            // 
            // te_BrokerIP
            // 
            this.te_BrokerIP.Location = new System.Drawing.Point(141, 63);
            this.te_BrokerIP.Name = "te_BrokerIP";
            this.te_BrokerIP.Size = new System.Drawing.Size(189, 20);
            this.te_BrokerIP.TabIndex = 2;
            // 
            // ch_MQTTenabled
            // 
            this.ch_MQTTenabled.Location = new System.Drawing.Point(3, 3);
            this.ch_MQTTenabled.Name = "ch_MQTTenabled";
            this.ch_MQTTenabled.Properties.Caption = "MQTT enabled";
            this.ch_MQTTenabled.Size = new System.Drawing.Size(507, 20);
            this.ch_MQTTenabled.TabIndex = 4;
            this.ch_MQTTenabled.CheckedChanged += new System.EventHandler(this.checkEdit1_CheckedChanged);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.btn_file);
            this.groupControl1.Controls.Add(this.btn_databasse);
            this.groupControl1.Controls.Add(this.lb_file);
            this.groupControl1.Controls.Add(this.lb_database);
            this.groupControl1.Controls.Add(this.btn_guid);
            this.groupControl1.Controls.Add(this.textEdit6);
            this.groupControl1.Controls.Add(this.lblGUIDList);
            this.groupControl1.Controls.Add(this.lb_GUIDList);
            this.groupControl1.Controls.Add(this.te_ClientPass);
            this.groupControl1.Controls.Add(this.lblClientPassword);
            this.groupControl1.Controls.Add(this.te_ClientName);
            this.groupControl1.Controls.Add(this.lblClientName);
            this.groupControl1.Controls.Add(this.lblBrokerPort);
            this.groupControl1.Controls.Add(this.rgDataType);
            this.groupControl1.Controls.Add(this.lblClientID);
            this.groupControl1.Controls.Add(this.te_ClientID);
            this.groupControl1.Controls.Add(this.te_BrokerIP);
            this.groupControl1.Controls.Add(this.lblBrokerIP);
            this.groupControl1.Controls.Add(this.te_BrokerPort);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupControl1.Location = new System.Drawing.Point(0, 29);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(565, 376);
            this.groupControl1.TabIndex = 5;
            this.groupControl1.Text = "MQTT configuration";
            // 
            // btn_file
            // 
            this.btn_file.Enabled = false;
            this.btn_file.Location = new System.Drawing.Point(336, 344);
            this.btn_file.Name = "btn_file";
            this.btn_file.Size = new System.Drawing.Size(189, 23);
            this.btn_file.TabIndex = 10;
            this.btn_file.Text = "Select Folder";
            this.btn_file.Click += new System.EventHandler(this.btn_file_Click);
            // 
            // btn_databasse
            // 
            this.btn_databasse.Location = new System.Drawing.Point(336, 318);
            this.btn_databasse.Name = "btn_databasse";
            this.btn_databasse.Size = new System.Drawing.Size(189, 23);
            this.btn_databasse.TabIndex = 9;
            this.btn_databasse.Text = "Select Database";
            this.btn_databasse.Click += new System.EventHandler(this.btn_databasse_Click);
            // 
            // lb_file
            // 
            this.lb_file.Enabled = false;
            this.lb_file.Location = new System.Drawing.Point(141, 345);
            this.lb_file.Name = "lb_file";
            this.lb_file.Size = new System.Drawing.Size(189, 21);
            this.lb_file.TabIndex = 16;
            // 
            // lb_database
            // 
            this.lb_database.Location = new System.Drawing.Point(141, 318);
            this.lb_database.Name = "lb_database";
            this.lb_database.Size = new System.Drawing.Size(189, 21);
            this.lb_database.TabIndex = 15;
            // 
            // btn_guid
            // 
            this.btn_guid.Location = new System.Drawing.Point(336, 194);
            this.btn_guid.Name = "btn_guid";
            this.btn_guid.Size = new System.Drawing.Size(189, 23);
            this.btn_guid.TabIndex = 7;
            this.btn_guid.Text = "Add new GUID to list";
            this.btn_guid.Click += new System.EventHandler(this.btn_guid_Click);
            // 
            // textEdit6
            // 
            this.textEdit6.Location = new System.Drawing.Point(336, 168);
            this.textEdit6.Name = "textEdit6";
            this.textEdit6.Size = new System.Drawing.Size(189, 20);
            this.textEdit6.TabIndex = 6;
            // 
            // lblGUIDList
            // 
            this.lblGUIDList.Location = new System.Drawing.Point(23, 171);
            this.lblGUIDList.Name = "lblGUIDList";
            this.lblGUIDList.Size = new System.Drawing.Size(44, 13);
            this.lblGUIDList.TabIndex = 12;
            this.lblGUIDList.Text = "GUID List";
            // 
            // lb_GUIDList
            // 
            this.lb_GUIDList.Location = new System.Drawing.Point(141, 167);
            this.lb_GUIDList.Name = "lb_GUIDList";
            this.lb_GUIDList.Size = new System.Drawing.Size(189, 145);
            this.lb_GUIDList.TabIndex = 11;
            this.lb_GUIDList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lb_GUIDList_KeyUp);
            // 
            // te_ClientPass
            // 
            this.te_ClientPass.Location = new System.Drawing.Point(141, 141);
            this.te_ClientPass.Name = "te_ClientPass";
            this.te_ClientPass.Properties.UseSystemPasswordChar = true;
            this.te_ClientPass.Size = new System.Drawing.Size(189, 20);
            this.te_ClientPass.TabIndex = 5;
            // 
            // lblClientPassword
            // 
            this.lblClientPassword.Location = new System.Drawing.Point(23, 144);
            this.lblClientPassword.Name = "lblClientPassword";
            this.lblClientPassword.Size = new System.Drawing.Size(76, 13);
            this.lblClientPassword.TabIndex = 9;
            this.lblClientPassword.Text = "Client password";
            // 
            // te_ClientName
            // 
            this.te_ClientName.Location = new System.Drawing.Point(141, 115);
            this.te_ClientName.Name = "te_ClientName";
            this.te_ClientName.Size = new System.Drawing.Size(189, 20);
            this.te_ClientName.TabIndex = 4;
            // 
            // lblClientName
            // 
            this.lblClientName.Location = new System.Drawing.Point(23, 118);
            this.lblClientName.Name = "lblClientName";
            this.lblClientName.Size = new System.Drawing.Size(56, 13);
            this.lblClientName.TabIndex = 7;
            this.lblClientName.Text = "Client name";
            // 
            // lblBrokerPort
            // 
            this.lblBrokerPort.Location = new System.Drawing.Point(23, 92);
            this.lblBrokerPort.Name = "lblBrokerPort";
            this.lblBrokerPort.Size = new System.Drawing.Size(54, 13);
            this.lblBrokerPort.TabIndex = 5;
            this.lblBrokerPort.Text = "Broker port";
            // 
            // rgDataType
            // 
            this.rgDataType.Location = new System.Drawing.Point(21, 318);
            this.rgDataType.Name = "rgDataType";
            this.rgDataType.Properties.Columns = 1;
            this.rgDataType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Database"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "File")});
            this.rgDataType.Size = new System.Drawing.Size(113, 48);
            this.rgDataType.TabIndex = 8;
            this.rgDataType.SelectedIndexChanged += new System.EventHandler(this.radioGroup1_SelectedIndexChanged);
            // 
            // te_BrokerPort
            // 
            this.te_BrokerPort.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.te_BrokerPort.Location = new System.Drawing.Point(141, 89);
            this.te_BrokerPort.Name = "te_BrokerPort";
            this.te_BrokerPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.te_BrokerPort.Properties.DisplayFormat.FormatString = "#";
            this.te_BrokerPort.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.te_BrokerPort.Properties.EditFormat.FormatString = "#";
            this.te_BrokerPort.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.te_BrokerPort.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.te_BrokerPort.Properties.IsFloatValue = false;
            this.te_BrokerPort.Properties.Mask.EditMask = "N00";
            this.te_BrokerPort.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.te_BrokerPort.Size = new System.Drawing.Size(189, 20);
            this.te_BrokerPort.TabIndex = 3;
            // 
            // PNL_MQTT
            // 
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.ch_MQTTenabled);
            this.Name = "PNL_MQTT";
            this.Size = new System.Drawing.Size(565, 405);
            ((System.ComponentModel.ISupportInitialize)(this.te_ClientID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_BrokerIP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ch_MQTTenabled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lb_file)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lb_database)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lb_GUIDList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_ClientPass.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_ClientName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgDataType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.te_BrokerPort.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lblClientID;
        private DevExpress.XtraEditors.LabelControl lblBrokerIP;
        private DevExpress.XtraEditors.TextEdit te_ClientID;
        private DevExpress.XtraEditors.TextEdit te_BrokerIP;
        private DevExpress.XtraEditors.CheckEdit ch_MQTTenabled;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.RadioGroup rgDataType;
        private DevExpress.XtraEditors.LabelControl lblBrokerPort;
        private DevExpress.XtraEditors.TextEdit te_ClientPass;
        private DevExpress.XtraEditors.LabelControl lblClientPassword;
        private DevExpress.XtraEditors.TextEdit te_ClientName;
        private DevExpress.XtraEditors.LabelControl lblClientName;
        private DevExpress.XtraEditors.ListBoxControl lb_GUIDList;
        private DevExpress.XtraEditors.SimpleButton btn_file;
        private DevExpress.XtraEditors.SimpleButton btn_databasse;
        private DevExpress.XtraEditors.ListBoxControl lb_file;
        private DevExpress.XtraEditors.ListBoxControl lb_database;
        private DevExpress.XtraEditors.SimpleButton btn_guid;
        private DevExpress.XtraEditors.TextEdit textEdit6;
        private DevExpress.XtraEditors.LabelControl lblGUIDList;
        private DevExpress.XtraEditors.SpinEdit te_BrokerPort;


    }
}
