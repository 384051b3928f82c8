namespace QUADETOR.GUILib
{
    partial class C_IO_Item
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponentPart7()
        {
            this.cO_EO_P.Properties.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "3p"});
            this.cO_EO_P.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_EO_P.Size = new System.Drawing.Size(83, 20);
            this.cO_EO_P.TabIndex = 6;
            this.cO_EO_P.SelectedIndexChanged += new System.EventHandler(this.rgO_EOe_SelectedIndexChanged);
            // 
            // lblEnergy
            // 
            this.lblEnergy.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblEnergy.Appearance.Options.UseFont = true;
            this.lblEnergy.Appearance.Options.UseTextOptions = true;
            this.lblEnergy.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblEnergy.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblEnergy.Location = new System.Drawing.Point(35, 70);
            this.lblEnergy.Name = "lblEnergy";
            this.lblEnergy.Size = new System.Drawing.Size(83, 13);
            this.lblEnergy.TabIndex = 7;
            this.lblEnergy.Text = "Quantity:";
            // 
            // cO_EO_V
            // 
            this.cO_EO_V.EditValue = "EP+";
            this.cO_EO_V.Location = new System.Drawing.Point(215, 67);
            this.cO_EO_V.Name = "cO_EO_V";
            this.cO_EO_V.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_EO_V.Properties.Appearance.Options.UseFont = true;
            this.cO_EO_V.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_EO_V.Properties.Items.AddRange(new object[] {
            "EP+",
            "EP-",
            "EQL",
            "EQL+",
            "EQL-",
            "EQC",
            "EQC+",
            "EQC-"});
            this.cO_EO_V.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_EO_V.Size = new System.Drawing.Size(96, 20);
            this.cO_EO_V.TabIndex = 4;
            this.cO_EO_V.SelectedIndexChanged += new System.EventHandler(this.rgO_EOe_SelectedIndexChanged);
            // 
            // simpleButton10
            // 
            this.simpleButton10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton10.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton10.Appearance.Options.UseFont = true;
            this.simpleButton10.Location = new System.Drawing.Point(277, 5);
            this.simpleButton10.Name = "simpleButton10";
            this.simpleButton10.Size = new System.Drawing.Size(46, 20);
            this.simpleButton10.TabIndex = 10;
            this.simpleButton10.Text = "Delete";
            this.simpleButton10.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gcO_MCO
            // 
            this.gcO_MCO.Controls.Add(this.lblPort);
            this.gcO_MCO.Controls.Add(this.lblRepetition);
            this.gcO_MCO.Controls.Add(this.cO_CM_COM);
            this.gcO_MCO.Controls.Add(this.cO_CM_T);
            this.gcO_MCO.Controls.Add(this.lblMsgExample);
            this.gcO_MCO.Controls.Add(this.textEdit2);
            this.gcO_MCO.Controls.Add(this.tO_CM_Val);
            this.gcO_MCO.Controls.Add(this.lblMessage);
            this.gcO_MCO.Controls.Add(this.simpleButton11);
            this.gcO_MCO.Controls.Add(this.rgO_CM);
            this.gcO_MCO.Location = new System.Drawing.Point(3, 401);
            this.gcO_MCO.Name = "gcO_MCO";
            this.gcO_MCO.ShowCaption = false;
            this.gcO_MCO.Size = new System.Drawing.Size(328, 130);
            this.gcO_MCO.TabIndex = 16;
            this.gcO_MCO.Text = "Properties";
            this.gcO_MCO.Visible = false;
            // 
            // lblPort
            // 
            this.lblPort.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPort.Appearance.Options.UseFont = true;
            this.lblPort.Location = new System.Drawing.Point(9, 8);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(24, 13);
            this.lblPort.TabIndex = 1;
            this.lblPort.Text = "Port:";
            // 
            // lblRepetition
            // 
            this.lblRepetition.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblRepetition.Appearance.Options.UseFont = true;
            this.lblRepetition.Location = new System.Drawing.Point(9, 32);
            this.lblRepetition.Name = "lblRepetition";
            this.lblRepetition.Size = new System.Drawing.Size(39, 13);
            this.lblRepetition.TabIndex = 3;
            this.lblRepetition.Text = "Repeat:";
            // 
            // cO_CM_COM
            // 
            this.cO_CM_COM.EditValue = "COM 1";
            this.cO_CM_COM.Location = new System.Drawing.Point(92, 5);
            this.cO_CM_COM.Name = "cO_CM_COM";
            this.cO_CM_COM.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_CM_COM.Properties.Appearance.Options.UseFont = true;
            this.cO_CM_COM.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_CM_COM.Properties.Items.AddRange(new object[] {
            "COM 1",
            "COM 2"});
            this.cO_CM_COM.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_CM_COM.Size = new System.Drawing.Size(68, 20);
            this.cO_CM_COM.TabIndex = 2;
            this.cO_CM_COM.SelectedIndexChanged += new System.EventHandler(this.tO_CM_Val_TextChanged);
            // 
            // cO_CM_T
            // 
            this.cO_CM_T.EditValue = "* 0";
            this.cO_CM_T.Location = new System.Drawing.Point(92, 29);
            this.cO_CM_T.Name = "cO_CM_T";
            this.cO_CM_T.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_CM_T.Properties.Appearance.Options.UseFont = true;
            this.cO_CM_T.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_CM_T.Properties.Items.AddRange(new object[] {
            "* 0",
            "* 2"});
            this.cO_CM_T.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_CM_T.Size = new System.Drawing.Size(68, 20);
            this.cO_CM_T.TabIndex = 4;
            this.cO_CM_T.SelectedIndexChanged += new System.EventHandler(this.tO_CM_Val_TextChanged);
            // 
            // lblMsgExample
            // 
            this.lblMsgExample.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblMsgExample.Appearance.Options.UseFont = true;
            this.lblMsgExample.Location = new System.Drawing.Point(9, 55);
            this.lblMsgExample.Name = "lblMsgExample";
            this.lblMsgExample.Size = new System.Drawing.Size(191, 13);
            this.lblMsgExample.TabIndex = 5;
            this.lblMsgExample.Text = "Message Example (Hexadecimal format)";
            // 
            // textEdit2
            // 
            this.textEdit2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit2.EditValue = "C8 10 09 00 00 01 02 00 00 05 05";
            this.textEdit2.Location = new System.Drawing.Point(7, 74);
            this.textEdit2.Name = "textEdit2";
            this.textEdit2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.textEdit2.Properties.Appearance.Options.UseFont = true;
            this.textEdit2.Properties.ReadOnly = true;
            this.textEdit2.Size = new System.Drawing.Size(316, 20);
            this.textEdit2.TabIndex = 6;
            // 
            // tO_CM_Val
            // 
            this.tO_CM_Val.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tO_CM_Val.Location = new System.Drawing.Point(7, 100);
            this.tO_CM_Val.Name = "tO_CM_Val";
            this.tO_CM_Val.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tO_CM_Val.Properties.Appearance.Options.UseFont = true;
            this.tO_CM_Val.Properties.Mask.EditMask = "([0-9A-F][0-9A-F][ ])+";
            this.tO_CM_Val.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.tO_CM_Val.Properties.Mask.SaveLiteral = false;
            this.tO_CM_Val.Properties.Mask.ShowPlaceHolders = false;
            this.tO_CM_Val.Size = new System.Drawing.Size(316, 20);
            this.tO_CM_Val.TabIndex = 7;
            this.tO_CM_Val.TextChanged += new System.EventHandler(this.tO_CM_Val_TextChanged);
            this.tO_CM_Val.Validating += new System.ComponentModel.CancelEventHandler(this.tO_CM_Val_Validating);
            // 
            // lblMessage
            // 
            this.lblMessage.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblMessage.Appearance.Options.UseFont = true;
            this.lblMessage.Location = new System.Drawing.Point(275, 29);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(46, 13);
            this.lblMessage.TabIndex = 9;
            this.lblMessage.Text = "Message:";
            this.lblMessage.Visible = false;
            // 
            // simpleButton11
            // 
            this.simpleButton11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton11.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton11.Appearance.Options.UseFont = true;
            this.simpleButton11.Location = new System.Drawing.Point(277, 5);
            this.simpleButton11.Name = "simpleButton11";
            this.simpleButton11.Size = new System.Drawing.Size(46, 20);
            this.simpleButton11.TabIndex = 8;
            this.simpleButton11.Text = "Delete";
            this.simpleButton11.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // rgO_CM
            // 
            this.rgO_CM.EditValue = 0;
            this.rgO_CM.Location = new System.Drawing.Point(189, 6);
            this.rgO_CM.Name = "rgO_CM";
            this.rgO_CM.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgO_CM.Properties.Appearance.Options.UseFont = true;
            this.rgO_CM.Properties.Columns = 1;
            this.rgO_CM.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Message 1"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Message 2"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Message 3"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(3, "Message 4")});
            this.rgO_CM.Size = new System.Drawing.Size(80, 42);
            this.rgO_CM.TabIndex = 0;
            this.rgO_CM.Visible = false;
            this.rgO_CM.SelectedIndexChanged += new System.EventHandler(this.rgO_CM_SelectedIndexChanged);
            // 
            // gcO_DC
            // 
            this.gcO_DC.Controls.Add(this.labelControl110);
            this.gcO_DC.Controls.Add(this.cO_DC_Type);
            this.gcO_DC.Controls.Add(this.labelControl14);
            this.gcO_DC.Controls.Add(this.tO_DC_Q);
            this.gcO_DC.Controls.Add(this.tO_DC_U);
            this.gcO_DC.Controls.Add(this.labelControl3);
            this.gcO_DC.Controls.Add(this.labelControl2);
            this.gcO_DC.Controls.Add(this.cO_DC);
            this.gcO_DC.Controls.Add(this.labelControl1);
            this.gcO_DC.Controls.Add(this.simpleButton12);
            this.gcO_DC.Controls.Add(this.pcDCPWM);
            this.gcO_DC.Controls.Add(this.pcDCF);
            this.gcO_DC.Location = new System.Drawing.Point(671, 389);
            this.gcO_DC.Name = "gcO_DC";
            this.gcO_DC.ShowCaption = false;
            this.gcO_DC.Size = new System.Drawing.Size(328, 145);
            this.gcO_DC.TabIndex = 17;
            this.gcO_DC.Text = "Properties";
            this.gcO_DC.Visible = false;
            // 
            // labelControl110
            // 
            this.labelControl110.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl110.Appearance.Options.UseFont = true;
            this.labelControl110.Appearance.Options.UseTextOptions = true;
            this.labelControl110.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl110.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl110.Location = new System.Drawing.Point(204, 28);
            this.labelControl110.Name = "labelControl110";
            this.labelControl110.Size = new System.Drawing.Size(78, 13);
            this.labelControl110.TabIndex = 52;
            this.labelControl110.Text = "Type:";
            // 
            // cO_DC_Type
            // 
            this.cO_DC_Type.EditValue = "Frequency Counter";
            this.cO_DC_Type.Location = new System.Drawing.Point(288, 25);
            this.cO_DC_Type.Name = "cO_DC_Type";
            this.cO_DC_Type.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_DC_Type.Properties.Appearance.Options.UseFont = true;
            this.cO_DC_Type.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_DC_Type.Properties.Items.AddRange(new object[] {
            "Frequency Counter",
            "PWM Counter"});
            this.cO_DC_Type.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_DC_Type.Size = new System.Drawing.Size(147, 20);
            this.cO_DC_Type.TabIndex = 51;
            this.cO_DC_Type.EditValueChanged += new System.EventHandler(this.cO_DC_SelectedIndexChanged);
            // 
            // labelControl14
            // 
            this.labelControl14.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl14.Appearance.Options.UseFont = true;
            this.labelControl14.Location = new System.Drawing.Point(7, 8);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(93, 13);
            this.labelControl14.TabIndex = 48;
            this.labelControl14.Text = "Frequency Counter";
            // 
            // tO_DC_Q
            // 
            this.tO_DC_Q.EditValue = "";
            this.tO_DC_Q.Location = new System.Drawing.Point(126, 49);
            this.tO_DC_Q.Name = "tO_DC_Q";
            this.tO_DC_Q.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tO_DC_Q.Properties.Appearance.Options.UseFont = true;
            this.tO_DC_Q.Size = new System.Drawing.Size(72, 20);
            this.tO_DC_Q.TabIndex = 42;
            this.tO_DC_Q.TextChanged += new System.EventHandler(this.cO_DC_SelectedIndexChanged);
            // 
            // tO_DC_U
            // 
            this.tO_DC_U.Location = new System.Drawing.Point(126, 72);
            this.tO_DC_U.Name = "tO_DC_U";
            this.tO_DC_U.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tO_DC_U.Properties.Appearance.Options.UseFont = true;
            this.tO_DC_U.Size = new System.Drawing.Size(72, 20);
            this.tO_DC_U.TabIndex = 41;
            this.tO_DC_U.TextChanged += new System.EventHandler(this.cO_DC_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Location = new System.Drawing.Point(7, 75);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(23, 13);
            this.labelControl3.TabIndex = 37;
            this.labelControl3.Text = "Unit:";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Location = new System.Drawing.Point(7, 52);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(31, 13);
            this.labelControl2.TabIndex = 35;
            this.labelControl2.Text = "Name:";
            // 
            // cO_DC
            // 
            this.cO_DC.EditValue = "";
            this.cO_DC.Location = new System.Drawing.Point(126, 25);
            this.cO_DC.Name = "cO_DC";
            this.cO_DC.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_DC.Properties.Appearance.Options.UseFont = true;
            this.cO_DC.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_DC.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_DC.Size = new System.Drawing.Size(72, 20);
            this.cO_DC.TabIndex = 34;
            this.cO_DC.SelectedIndexChanged += new System.EventHandler(this.cO_DC_SelectedIndexChanged2);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(7, 28);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(62, 13);
            this.labelControl1.TabIndex = 28;
            this.labelControl1.Text = "Digital Input:";
            // 
            // simpleButton12
            // 
            this.simpleButton12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton12.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton12.Appearance.Options.UseFont = true;
            this.simpleButton12.Location = new System.Drawing.Point(277, 5);
            this.simpleButton12.Name = "simpleButton12";
            this.simpleButton12.Size = new System.Drawing.Size(46, 20);
            this.simpleButton12.TabIndex = 5;
            this.simpleButton12.Text = "Delete";
            this.simpleButton12.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // pcDCPWM
            // 
            this.pcDCPWM.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcDCPWM.Controls.Add(this.labelControl118);
            this.pcDCPWM.Controls.Add(this.seDCPWM0);
            this.pcDCPWM.Controls.Add(this.labelControl114);
            this.pcDCPWM.Controls.Add(this.seDCPWM100);
            this.pcDCPWM.Location = new System.Drawing.Point(214, 45);
            this.pcDCPWM.Name = "pcDCPWM";
            this.pcDCPWM.Size = new System.Drawing.Size(223, 58);
            this.pcDCPWM.TabIndex = 53;
            this.pcDCPWM.Visible = false;
            // 
            // labelControl118
            // 
            this.labelControl118.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl118.Appearance.Options.UseFont = true;
            this.labelControl118.Appearance.Options.UseTextOptions = true;
            this.labelControl118.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl118.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl118.Location = new System.Drawing.Point(30, 34);
            this.labelControl118.Name = "labelControl118";
            this.labelControl118.Size = new System.Drawing.Size(113, 13);
            this.labelControl118.TabIndex = 55;
            this.labelControl118.Text = "0% PWM";
            // 
            // seDCPWM0
            // 
            this.seDCPWM0.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDCPWM0.Location = new System.Drawing.Point(149, 31);
            this.seDCPWM0.Name = "seDCPWM0";
            this.seDCPWM0.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seDCPWM0.Properties.Appearance.Options.UseFont = true;
            this.seDCPWM0.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seDCPWM0.Properties.Increment = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDCPWM0.Size = new System.Drawing.Size(72, 20);
            this.seDCPWM0.TabIndex = 54;
            this.seDCPWM0.EditValueChanged += new System.EventHandler(this.cO_DC_SelectedIndexChanged);
            // 
            // labelControl114
            // 
            this.labelControl114.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl114.Appearance.Options.UseFont = true;
            this.labelControl114.Appearance.Options.UseTextOptions = true;
            this.labelControl114.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl114.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl114.Location = new System.Drawing.Point(30, 9);
            this.labelControl114.Name = "labelControl114";
            this.labelControl114.Size = new System.Drawing.Size(113, 13);
            this.labelControl114.TabIndex = 53;
            this.labelControl114.Text = "100% PWM";
            // 
            // seDCPWM100
            // 
            this.seDCPWM100.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDCPWM100.Location = new System.Drawing.Point(149, 5);
            this.seDCPWM100.Name = "seDCPWM100";
            this.seDCPWM100.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seDCPWM100.Properties.Appearance.Options.UseFont = true;
            this.seDCPWM100.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seDCPWM100.Properties.Increment = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDCPWM100.Size = new System.Drawing.Size(72, 20);
            this.seDCPWM100.TabIndex = 41;
            this.seDCPWM100.EditValueChanged += new System.EventHandler(this.cO_DC_SelectedIndexChanged);
            // 
            // pcDCF
            // 
            this.pcDCF.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcDCF.Controls.Add(this.seDCPulse);
            this.pcDCF.Controls.Add(this.seDCPulseI);
            this.pcDCF.Controls.Add(this.labelControl4);
            this.pcDCF.Controls.Add(this.labelControl16);
            this.pcDCF.Location = new System.Drawing.Point(220, 45);
            this.pcDCF.Name = "pcDCF";
            this.pcDCF.Size = new System.Drawing.Size(223, 65);
            this.pcDCF.TabIndex = 54;
            // 
            // seDCPulse
            // 
            this.seDCPulse.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDCPulse.Location = new System.Drawing.Point(143, 4);
            this.seDCPulse.Name = "seDCPulse";
            this.seDCPulse.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seDCPulse.Properties.Appearance.Options.UseFont = true;
            this.seDCPulse.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seDCPulse.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.seDCPulse.Properties.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.seDCPulse.Size = new System.Drawing.Size(72, 20);
            this.seDCPulse.TabIndex = 40;
            this.seDCPulse.EditValueChanged += new System.EventHandler(this.cO_DC_SelectedIndexChanged);
            // 
            // seDCPulseI
            // 
            this.seDCPulseI.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDCPulseI.Location = new System.Drawing.Point(143, 28);
            this.seDCPulseI.Name = "seDCPulseI";
            this.seDCPulseI.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seDCPulseI.Properties.Appearance.Options.UseFont = true;
            this.seDCPulseI.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seDCPulseI.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.seDCPulseI.Properties.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.seDCPulseI.Size = new System.Drawing.Size(72, 20);
            this.seDCPulseI.TabIndex = 46;
            this.seDCPulseI.EditValueChanged += new System.EventHandler(this.cO_DC_SelectedIndexChanged);
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl4.Appearance.Options.UseFont = true;
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl4.Location = new System.Drawing.Point(27, 7);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(110, 13);
            this.labelControl4.TabIndex = 39;
            this.labelControl4.Text = "Hz / Unit:";
            // 
            // labelControl16
            // 
            this.labelControl16.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl16.Appearance.Options.UseFont = true;
            this.labelControl16.Appearance.Options.UseTextOptions = true;
            this.labelControl16.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl16.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl16.Location = new System.Drawing.Point(22, 31);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(115, 13);
            this.labelControl16.TabIndex = 50;
            this.labelControl16.Text = "Units / Hz:";
            // 
            // gcO_AI
            // 
            this.gcO_AI.Controls.Add(this.cO_AI_20_10);
            this.gcO_AI.Controls.Add(this.labelControl28);
            this.gcO_AI.Controls.Add(this.labelControl27);
            this.gcO_AI.Controls.Add(this.cO_AI_4_0);
            this.gcO_AI.Controls.Add(this.labelControl18);
            this.gcO_AI.Controls.Add(this.seAI20mA);
            this.gcO_AI.Controls.Add(this.tO_AI_Q);
            this.gcO_AI.Controls.Add(this.tO_AI_U);
            this.gcO_AI.Controls.Add(this.labelControl6);
            this.gcO_AI.Controls.Add(this.labelControl7);
            this.gcO_AI.Controls.Add(this.cO_AI);
            this.gcO_AI.Controls.Add(this.labelControl8);
            this.gcO_AI.Controls.Add(this.simpleButton13);
            this.gcO_AI.Controls.Add(this.seAI0mA);
            this.gcO_AI.Location = new System.Drawing.Point(1005, 389);
            this.gcO_AI.Name = "gcO_AI";
            this.gcO_AI.ShowCaption = false;
            this.gcO_AI.Size = new System.Drawing.Size(328, 145);
            this.gcO_AI.TabIndex = 18;
            this.gcO_AI.Text = "Properties";
            this.gcO_AI.Visible = false;
            // 
            // cO_AI_20_10
            // 
            this.cO_AI_20_10.EditValue = "20 mA";
            this.cO_AI_20_10.Location = new System.Drawing.Point(107, 87);
            this.cO_AI_20_10.Name = "cO_AI_20_10";
            this.cO_AI_20_10.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_AI_20_10.Properties.Appearance.Options.UseFont = true;
            this.cO_AI_20_10.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_AI_20_10.Properties.Items.AddRange(new object[] {
            "20 mA",
            "10 V"});
            this.cO_AI_20_10.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_AI_20_10.Size = new System.Drawing.Size(60, 20);
            this.cO_AI_20_10.TabIndex = 56;
            this.cO_AI_20_10.EditValueChanged += new System.EventHandler(this.cO_AI_SelectedIndexChanged);
            // 
            // labelControl28
            // 
            this.labelControl28.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl28.Appearance.Options.UseFont = true;
            this.labelControl28.Appearance.Options.UseTextOptions = true;
            this.labelControl28.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl28.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl28.Location = new System.Drawing.Point(10, 115);
            this.labelControl28.Name = "labelControl28";
            this.labelControl28.Size = new System.Drawing.Size(91, 13);
            this.labelControl28.TabIndex = 55;
            this.labelControl28.Text = "Value at:";
            // 
            // labelControl27
            // 
            this.labelControl27.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl27.Appearance.Options.UseFont = true;
            this.labelControl27.Appearance.Options.UseTextOptions = true;
            this.labelControl27.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl27.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl27.Location = new System.Drawing.Point(10, 90);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size(91, 13);
            this.labelControl27.TabIndex = 54;
            this.labelControl27.Text = "Value at:";
            // 
            // cO_AI_4_0
            // 
            this.cO_AI_4_0.EditValue = "4 mA";
            this.cO_AI_4_0.Location = new System.Drawing.Point(107, 113);
            this.cO_AI_4_0.Name = "cO_AI_4_0";
            this.cO_AI_4_0.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_AI_4_0.Properties.Appearance.Options.UseFont = true;
            this.cO_AI_4_0.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_AI_4_0.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_AI_4_0.Size = new System.Drawing.Size(60, 20);
            this.cO_AI_4_0.TabIndex = 53;
            this.cO_AI_4_0.EditValueChanged += new System.EventHandler(this.cO_AI_SelectedIndexChanged);
            // 
            // labelControl18
            // 
            this.labelControl18.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl18.Appearance.Options.UseFont = true;
            this.labelControl18.Location = new System.Drawing.Point(133, 15);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(107, 13);
            this.labelControl18.TabIndex = 52;
            this.labelControl18.Text = "Represented Quantity";
            // 
            // seAI20mA
            // 
            this.seAI20mA.EditValue = new decimal(new int[] {
            230,
            0,
            0,
            0});
            this.seAI20mA.Location = new System.Drawing.Point(173, 87);
            this.seAI20mA.Name = "seAI20mA";
            this.seAI20mA.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seAI20mA.Properties.Appearance.Options.UseFont = true;
            this.seAI20mA.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seAI20mA.Size = new System.Drawing.Size(67, 20);
            this.seAI20mA.TabIndex = 43;
            this.seAI20mA.EditValueChanged += new System.EventHandler(this.cO_AI_SelectedIndexChanged);
            // 
            // tO_AI_Q
            // 
            this.tO_AI_Q.Location = new System.Drawing.Point(173, 35);
            this.tO_AI_Q.Name = "tO_AI_Q";
            this.tO_AI_Q.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tO_AI_Q.Properties.Appearance.Options.UseFont = true;
            this.tO_AI_Q.Size = new System.Drawing.Size(67, 20);
            this.tO_AI_Q.TabIndex = 42;
            this.tO_AI_Q.TextChanged += new System.EventHandler(this.cO_AI_SelectedIndexChanged);
            // 
            // tO_AI_U
            // 
            this.tO_AI_U.Location = new System.Drawing.Point(173, 61);
            this.tO_AI_U.Name = "tO_AI_U";
            this.tO_AI_U.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tO_AI_U.Properties.Appearance.Options.UseFont = true;
            this.tO_AI_U.Size = new System.Drawing.Size(67, 20);
            this.tO_AI_U.TabIndex = 41;
            this.tO_AI_U.TextChanged += new System.EventHandler(this.cO_AI_SelectedIndexChanged);
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl6.Appearance.Options.UseFont = true;
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl6.Location = new System.Drawing.Point(117, 64);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(50, 13);
            this.labelControl6.TabIndex = 37;
            this.labelControl6.Text = "Unit:";
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl7.Appearance.Options.UseFont = true;
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl7.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl7.Location = new System.Drawing.Point(117, 38);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(50, 13);
            this.labelControl7.TabIndex = 35;
            this.labelControl7.Text = "Name:";
            // 
            // cO_AI
            // 
            this.cO_AI.EditValue = "";
            this.cO_AI.Location = new System.Drawing.Point(5, 35);
            this.cO_AI.Name = "cO_AI";
            this.cO_AI.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_AI.Properties.Appearance.Options.UseFont = true;
            this.cO_AI.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_AI.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_AI.Size = new System.Drawing.Size(102, 20);
            this.cO_AI.TabIndex = 34;
            this.cO_AI.SelectedIndexChanged += new System.EventHandler(this.cO_AI_SelectedIndexChanged2);
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl8.Appearance.Options.UseFont = true;
            this.labelControl8.Location = new System.Drawing.Point(7, 15);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(66, 13);
            this.labelControl8.TabIndex = 28;
            this.labelControl8.Text = "Analog Input:";
            // 
            // simpleButton13
            // 
            this.simpleButton13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton13.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton13.Appearance.Options.UseFont = true;
            this.simpleButton13.Location = new System.Drawing.Point(277, 5);
            this.simpleButton13.Name = "simpleButton13";
            this.simpleButton13.Size = new System.Drawing.Size(46, 20);
            this.simpleButton13.TabIndex = 5;
            this.simpleButton13.Text = "Delete";
            this.simpleButton13.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // seAI0mA
            // 
            this.seAI0mA.EditValue = new decimal(new int[] {
            230,
            0,
            0,
            0});
            this.seAI0mA.Location = new System.Drawing.Point(173, 113);
            this.seAI0mA.Name = "seAI0mA";
            this.seAI0mA.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seAI0mA.Properties.Appearance.Options.UseFont = true;
            this.seAI0mA.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seAI0mA.Size = new System.Drawing.Size(67, 20);
            this.seAI0mA.TabIndex = 46;
            this.seAI0mA.EditValueChanged += new System.EventHandler(this.cO_AI_SelectedIndexChanged);
            // 
            // gcO_DC2
            // 
            this.gcO_DC2.Controls.Add(this.bO_PC_cl);
            this.gcO_DC2.Controls.Add(this.labelControl5);
            this.gcO_DC2.Controls.Add(this.seDCOffset);
            this.gcO_DC2.Controls.Add(this.labelControl9);
            this.gcO_DC2.Controls.Add(this.labelControl10);
            this.gcO_DC2.Controls.Add(this.seDCPulseI2);
            this.gcO_DC2.Controls.Add(this.seDCPulse2);
            this.gcO_DC2.Controls.Add(this.tO_DC_U2);
            this.gcO_DC2.Controls.Add(this.tO_DC_Q2);
            this.gcO_DC2.Controls.Add(this.labelControl13);
            this.gcO_DC2.Controls.Add(this.labelControl19);
            this.gcO_DC2.Controls.Add(this.labelControl20);
            this.gcO_DC2.Controls.Add(this.cO_DC2);
            this.gcO_DC2.Controls.Add(this.labelControl21);
            this.gcO_DC2.Controls.Add(this.simpleButton14);
            this.gcO_DC2.Location = new System.Drawing.Point(671, 540);
            this.gcO_DC2.Name = "gcO_DC2";
            this.gcO_DC2.ShowCaption = false;
            this.gcO_DC2.Size = new System.Drawing.Size(328, 145);
            this.gcO_DC2.TabIndex = 53;
            this.gcO_DC2.Text = "Properties";
            this.gcO_DC2.Visible = false;
            // 
            // bO_PC_cl
            // 
            this.bO_PC_cl.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.bO_PC_cl.Appearance.Options.UseFont = true;
            this.bO_PC_cl.Location = new System.Drawing.Point(126, 5);
            this.bO_PC_cl.Name = "bO_PC_cl";
            this.bO_PC_cl.Size = new System.Drawing.Size(72, 20);
            this.bO_PC_cl.TabIndex = 59;
            this.bO_PC_cl.Text = "Clear";
            this.bO_PC_cl.Click += new System.EventHandler(this.bO_PC_cl_Click);
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl5.Appearance.Options.UseFont = true;
            this.labelControl5.Location = new System.Drawing.Point(204, 75);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(73, 13);
            this.labelControl5.TabIndex = 52;
            this.labelControl5.Text = "Counter Offset";
            this.labelControl5.Visible = false;
            // 
            // seDCOffset
            // 
            this.seDCOffset.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDCOffset.Location = new System.Drawing.Point(204, 95);
            this.seDCOffset.Name = "seDCOffset";
            this.seDCOffset.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seDCOffset.Properties.Appearance.Options.UseFont = true;
            this.seDCOffset.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seDCOffset.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.seDCOffset.Size = new System.Drawing.Size(72, 20);
            this.seDCOffset.TabIndex = 51;
            this.seDCOffset.Visible = false;
            this.seDCOffset.EditValueChanged += new System.EventHandler(this.cO_DC2_SelectedIndexChanged);
        }

        #endregion
    }
}
