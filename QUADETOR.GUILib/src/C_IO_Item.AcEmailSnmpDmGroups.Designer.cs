namespace QUADETOR.GUILib
{
    public partial class C_IO_Item : DevExpress.XtraEditors.XtraUserControl
    {
        #region Component Designer generated code
        private void InitializeComponentPart10()
        {
            // 
            // simpleButton22
            // 
            this.simpleButton22.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton22.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton22.Appearance.Options.UseFont = true;
            this.simpleButton22.Location = new System.Drawing.Point(277, 5);
            this.simpleButton22.Name = "simpleButton22";
            this.simpleButton22.Size = new System.Drawing.Size(46, 20);
            this.simpleButton22.TabIndex = 19;
            this.simpleButton22.Text = "Delete";
            this.simpleButton22.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // cO_PSWd
            // 
            this.cO_PSWd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.cO_PSWd.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.cO_PSWd.Properties.MaxValue = new decimal(new int[] {
            10800,
            0,
            0,
            0});
            this.cO_PSWd.Size = new System.Drawing.Size(70, 20);
            this.cO_PSWd.TabIndex = 40;
            this.cO_PSWd.EditValueChanged += new System.EventHandler(this.cO_PSWon_EditValueChanged);
            // 
            // gcO_AC
            // 
            this.gcO_AC.Controls.Add(this.labelControl38);
            this.gcO_AC.Controls.Add(this.cO_ACc);
            this.gcO_AC.Controls.Add(this.labelControl128);
            this.gcO_AC.Controls.Add(this.labelControl130);
            this.gcO_AC.Controls.Add(this.labelControl132);
            this.gcO_AC.Controls.Add(this.cO_ACd);
            this.gcO_AC.Controls.Add(this.simpleButton23);
            this.gcO_AC.Location = new System.Drawing.Point(1339, 389);
            this.gcO_AC.Name = "gcO_AC";
            this.gcO_AC.ShowCaption = false;
            this.gcO_AC.Size = new System.Drawing.Size(187, 142);
            this.gcO_AC.TabIndex = 62;
            this.gcO_AC.Text = "Properties";
            this.gcO_AC.Visible = false;
            // 
            // labelControl38
            // 
            this.labelControl38.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl38.Appearance.Options.UseFont = true;
            this.labelControl38.Location = new System.Drawing.Point(7, 35);
            this.labelControl38.Name = "labelControl38";
            this.labelControl38.Size = new System.Drawing.Size(125, 13);
            this.labelControl38.TabIndex = 49;
            this.labelControl38.Text = "Maximum archive duration";
            // 
            // cO_ACc
            // 
            this.cO_ACc.EditValue = "Continuous";
            this.cO_ACc.Location = new System.Drawing.Point(7, 53);
            this.cO_ACc.Name = "cO_ACc";
            this.cO_ACc.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_ACc.Properties.Appearance.Options.UseFont = true;
            this.cO_ACc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_ACc.Properties.Items.AddRange(new object[] {
            "Continuous",
            "Duration"});
            this.cO_ACc.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_ACc.Size = new System.Drawing.Size(159, 20);
            this.cO_ACc.TabIndex = 48;
            this.cO_ACc.EditValueChanged += new System.EventHandler(this.cO_ACd_EditValueChanged);
            // 
            // labelControl128
            // 
            this.labelControl128.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl128.Appearance.Options.UseFont = true;
            this.labelControl128.Location = new System.Drawing.Point(5, 5);
            this.labelControl128.Name = "labelControl128";
            this.labelControl128.Size = new System.Drawing.Size(74, 13);
            this.labelControl128.TabIndex = 47;
            this.labelControl128.Text = "Archive Control";
            // 
            // labelControl130
            // 
            this.labelControl130.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl130.Appearance.Options.UseFont = true;
            this.labelControl130.Appearance.Options.UseTextOptions = true;
            this.labelControl130.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl130.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl130.Location = new System.Drawing.Point(7, 82);
            this.labelControl130.Name = "labelControl130";
            this.labelControl130.Size = new System.Drawing.Size(83, 13);
            this.labelControl130.TabIndex = 44;
            this.labelControl130.Text = "Duration:";
            // 
            // labelControl132
            // 
            this.labelControl132.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl132.Appearance.Options.UseFont = true;
            this.labelControl132.Location = new System.Drawing.Point(172, 82);
            this.labelControl132.Name = "labelControl132";
            this.labelControl132.Size = new System.Drawing.Size(5, 13);
            this.labelControl132.TabIndex = 41;
            this.labelControl132.Text = "s";
            // 
            // cO_ACd
            // 
            this.cO_ACd.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.cO_ACd.Enabled = false;
            this.cO_ACd.Location = new System.Drawing.Point(96, 79);
            this.cO_ACd.Name = "cO_ACd";
            this.cO_ACd.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_ACd.Properties.Appearance.Options.UseFont = true;
            this.cO_ACd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.cO_ACd.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.cO_ACd.Properties.MaxValue = new decimal(new int[] {
            10800,
            0,
            0,
            0});
            this.cO_ACd.Size = new System.Drawing.Size(70, 20);
            this.cO_ACd.TabIndex = 40;
            this.cO_ACd.EditValueChanged += new System.EventHandler(this.cO_ACd_EditValueChanged);
            // 
            // simpleButton23
            // 
            this.simpleButton23.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton23.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton23.Appearance.Options.UseFont = true;
            this.simpleButton23.Location = new System.Drawing.Point(136, 5);
            this.simpleButton23.Name = "simpleButton23";
            this.simpleButton23.Size = new System.Drawing.Size(46, 20);
            this.simpleButton23.TabIndex = 19;
            this.simpleButton23.Text = "Delete";
            this.simpleButton23.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gcO_EMAIL
            // 
            this.gcO_EMAIL.Controls.Add(this.tO_EAMIL_subject);
            this.gcO_EMAIL.Controls.Add(this.labelControl12);
            this.gcO_EMAIL.Controls.Add(this.labelControl145);
            this.gcO_EMAIL.Controls.Add(this.tO_EAMIL_message);
            this.gcO_EMAIL.Controls.Add(this.simpleButton24);
            this.gcO_EMAIL.Location = new System.Drawing.Point(1005, 841);
            this.gcO_EMAIL.Name = "gcO_EMAIL";
            this.gcO_EMAIL.ShowCaption = false;
            this.gcO_EMAIL.Size = new System.Drawing.Size(328, 114);
            this.gcO_EMAIL.TabIndex = 63;
            this.gcO_EMAIL.Text = "Properties";
            this.gcO_EMAIL.Visible = false;
            // 
            // tO_EAMIL_subject
            // 
            this.tO_EAMIL_subject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tO_EAMIL_subject.Location = new System.Drawing.Point(90, 40);
            this.tO_EAMIL_subject.Name = "tO_EAMIL_subject";
            this.tO_EAMIL_subject.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tO_EAMIL_subject.Properties.Appearance.Options.UseFont = true;
            this.tO_EAMIL_subject.Size = new System.Drawing.Size(233, 20);
            this.tO_EAMIL_subject.TabIndex = 69;
            this.tO_EAMIL_subject.TextChanged += new System.EventHandler(this.tO_EAMIL_subject_TextChanged);
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl12.Appearance.Options.UseFont = true;
            this.labelControl12.Appearance.Options.UseTextOptions = true;
            this.labelControl12.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl12.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl12.Location = new System.Drawing.Point(1, 43);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(83, 13);
            this.labelControl12.TabIndex = 68;
            this.labelControl12.Text = "Subject:";
            // 
            // labelControl145
            // 
            this.labelControl145.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl145.Appearance.Options.UseFont = true;
            this.labelControl145.Appearance.Options.UseTextOptions = true;
            this.labelControl145.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl145.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl145.Location = new System.Drawing.Point(17, 68);
            this.labelControl145.Name = "labelControl145";
            this.labelControl145.Size = new System.Drawing.Size(67, 13);
            this.labelControl145.TabIndex = 64;
            this.labelControl145.Text = "Message:";
            // 
            // tO_EAMIL_message
            // 
            this.tO_EAMIL_message.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tO_EAMIL_message.Location = new System.Drawing.Point(90, 65);
            this.tO_EAMIL_message.Name = "tO_EAMIL_message";
            this.tO_EAMIL_message.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tO_EAMIL_message.Properties.Appearance.Options.UseFont = true;
            this.tO_EAMIL_message.Size = new System.Drawing.Size(233, 20);
            this.tO_EAMIL_message.TabIndex = 63;
            this.tO_EAMIL_message.TextChanged += new System.EventHandler(this.tO_EAMIL_subject_TextChanged);
            // 
            // simpleButton24
            // 
            this.simpleButton24.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton24.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton24.Appearance.Options.UseFont = true;
            this.simpleButton24.Location = new System.Drawing.Point(277, 5);
            this.simpleButton24.Name = "simpleButton24";
            this.simpleButton24.Size = new System.Drawing.Size(46, 20);
            this.simpleButton24.TabIndex = 19;
            this.simpleButton24.Text = "Delete";
            this.simpleButton24.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gcO_SNMP
            // 
            this.gcO_SNMP.Controls.Add(this.seSNMPnum);
            this.gcO_SNMP.Controls.Add(this.labelControl105);
            this.gcO_SNMP.Controls.Add(this.simpleButton25);
            this.gcO_SNMP.Location = new System.Drawing.Point(1006, 961);
            this.gcO_SNMP.Name = "gcO_SNMP";
            this.gcO_SNMP.ShowCaption = false;
            this.gcO_SNMP.Size = new System.Drawing.Size(328, 70);
            this.gcO_SNMP.TabIndex = 64;
            this.gcO_SNMP.Text = "Properties";
            this.gcO_SNMP.Visible = false;
            // 
            // seSNMPnum
            // 
            this.seSNMPnum.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seSNMPnum.Location = new System.Drawing.Point(169, 40);
            this.seSNMPnum.Name = "seSNMPnum";
            this.seSNMPnum.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seSNMPnum.Properties.Appearance.Options.UseFont = true;
            this.seSNMPnum.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seSNMPnum.Properties.IsFloatValue = false;
            this.seSNMPnum.Properties.Mask.EditMask = "N00";
            this.seSNMPnum.Properties.MaxValue = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.seSNMPnum.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seSNMPnum.Size = new System.Drawing.Size(54, 20);
            this.seSNMPnum.TabIndex = 69;
            this.seSNMPnum.EditValueChanged += new System.EventHandler(this.seSNMPnum_EditValueChanged);
            // 
            // labelControl105
            // 
            this.labelControl105.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl105.Appearance.Options.UseFont = true;
            this.labelControl105.Appearance.Options.UseTextOptions = true;
            this.labelControl105.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl105.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl105.Location = new System.Drawing.Point(0, 43);
            this.labelControl105.Name = "labelControl105";
            this.labelControl105.Size = new System.Drawing.Size(163, 13);
            this.labelControl105.TabIndex = 68;
            this.labelControl105.Text = "Trap specific number:";
            // 
            // simpleButton25
            // 
            this.simpleButton25.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton25.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton25.Appearance.Options.UseFont = true;
            this.simpleButton25.Location = new System.Drawing.Point(277, 5);
            this.simpleButton25.Name = "simpleButton25";
            this.simpleButton25.Size = new System.Drawing.Size(46, 20);
            this.simpleButton25.TabIndex = 19;
            this.simpleButton25.Text = "Delete";
            this.simpleButton25.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // gcO_DM
            // 
            this.gcO_DM.Controls.Add(this.lO_DMscreen);
            this.gcO_DM.Controls.Add(this.cO_DMscreen);
            this.gcO_DM.Controls.Add(this.cO_DM);
            this.gcO_DM.Controls.Add(this.lDM);
            this.gcO_DM.Controls.Add(this.simpleButton26);
            this.gcO_DM.Location = new System.Drawing.Point(19, 987);
            this.gcO_DM.Name = "gcO_DM";
            this.gcO_DM.ShowCaption = false;
            this.gcO_DM.Size = new System.Drawing.Size(371, 99);
            this.gcO_DM.TabIndex = 65;
            this.gcO_DM.Text = "Properties";
            this.gcO_DM.Visible = false;
            // 
            // lO_DMscreen
            // 
            this.lO_DMscreen.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lO_DMscreen.Appearance.Options.UseFont = true;
            this.lO_DMscreen.Appearance.Options.UseTextOptions = true;
            this.lO_DMscreen.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lO_DMscreen.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lO_DMscreen.Location = new System.Drawing.Point(7, 75);
            this.lO_DMscreen.Name = "lO_DMscreen";
            this.lO_DMscreen.Size = new System.Drawing.Size(144, 13);
            this.lO_DMscreen.TabIndex = 72;
            this.lO_DMscreen.Text = "Show Note Screen:";
            // 
            // cO_DMscreen
            // 
            this.cO_DMscreen.Location = new System.Drawing.Point(157, 72);
            this.cO_DMscreen.Name = "cO_DMscreen";
            this.cO_DMscreen.Properties.Caption = "";
            this.cO_DMscreen.Size = new System.Drawing.Size(27, 19);
            this.cO_DMscreen.TabIndex = 66;
            this.cO_DMscreen.CheckedChanged += new System.EventHandler(this.cO_DM_TextChanged);
            // 
            // cO_DM
            // 
            this.cO_DM.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cO_DM.EditValue = "";
            this.cO_DM.Location = new System.Drawing.Point(157, 40);
            this.cO_DM.Name = "cO_DM";
            this.cO_DM.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_DM.Properties.Appearance.Options.UseFont = true;
            this.cO_DM.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_DM.Size = new System.Drawing.Size(209, 20);
            this.cO_DM.TabIndex = 71;
            this.cO_DM.TextChanged += new System.EventHandler(this.cO_DM_TextChanged);
            this.cO_DM.Leave += new System.EventHandler(this.cO_DM_Leave);
            // 
            // lDM
            // 
            this.lDM.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lDM.Appearance.Options.UseFont = true;
            this.lDM.Appearance.Options.UseTextOptions = true;
            this.lDM.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lDM.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lDM.Location = new System.Drawing.Point(7, 43);
            this.lDM.Name = "lDM";
            this.lDM.Size = new System.Drawing.Size(144, 13);
            this.lDM.TabIndex = 68;
            this.lDM.Text = "Note:";
            // 
            // simpleButton26
            // 
            this.simpleButton26.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton26.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton26.Appearance.Options.UseFont = true;
            this.simpleButton26.Location = new System.Drawing.Point(320, 5);
            this.simpleButton26.Name = "simpleButton26";
            this.simpleButton26.Size = new System.Drawing.Size(46, 20);
            this.simpleButton26.TabIndex = 19;
            this.simpleButton26.Text = "Delete";
            this.simpleButton26.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gcI_Act_MM
            // 
            this.gcI_Act_MM.Controls.Add(this.cI_Act_ABS_MM);
            this.gcI_Act_MM.Controls.Add(this.simpleButton27);
            this.gcI_Act_MM.Controls.Add(this.seDelay_MM);
            this.gcI_Act_MM.Controls.Add(this.seHysteresis_MM);
            this.gcI_Act_MM.Controls.Add(this.seValue_MM);
            this.gcI_Act_MM.Controls.Add(this.labelControl122);
            this.gcI_Act_MM.Controls.Add(this.labelControl123);
            this.gcI_Act_MM.Controls.Add(this.labelControl124);
            this.gcI_Act_MM.Controls.Add(this.labelControl125);
            this.gcI_Act_MM.Controls.Add(this.labelControl154);
            this.gcI_Act_MM.Controls.Add(this.cI_Act_R_MM);
            this.gcI_Act_MM.Controls.Add(this.labelControl156);
            this.gcI_Act_MM.Controls.Add(this.cI_Act_V_MM);
            this.gcI_Act_MM.Controls.Add(this.labelControl157);
            this.gcI_Act_MM.Location = new System.Drawing.Point(1557, 540);
            this.gcI_Act_MM.Name = "gcI_Act_MM";
            this.gcI_Act_MM.ShowCaption = false;
            this.gcI_Act_MM.Size = new System.Drawing.Size(328, 145);
            this.gcI_Act_MM.TabIndex = 66;
            this.gcI_Act_MM.Text = "Properties";
            this.gcI_Act_MM.Visible = false;
            // 
            // cI_Act_ABS_MM
            // 
            this.cI_Act_ABS_MM.Location = new System.Drawing.Point(77, 56);
            this.cI_Act_ABS_MM.Name = "cI_Act_ABS_MM";
            this.cI_Act_ABS_MM.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_Act_ABS_MM.Properties.Appearance.Options.UseFont = true;
            this.cI_Act_ABS_MM.Properties.Caption = "";
            this.cI_Act_ABS_MM.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cI_Act_ABS_MM.Size = new System.Drawing.Size(19, 19);
            this.cI_Act_ABS_MM.TabIndex = 19;
            this.cI_Act_ABS_MM.EditValueChanged += new System.EventHandler(this.cI_Act_V_MM_EditValueChanged);
            // 
            // simpleButton27
            // 
            this.simpleButton27.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton27.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton27.Appearance.Options.UseFont = true;
            this.simpleButton27.Location = new System.Drawing.Point(276, 5);
            this.simpleButton27.Name = "simpleButton27";
            this.simpleButton27.Size = new System.Drawing.Size(46, 20);
            this.simpleButton27.TabIndex = 8;
            this.simpleButton27.Text = "Delete";
            this.simpleButton27.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // seDelay_MM
            // 
            this.seDelay_MM.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDelay_MM.Location = new System.Drawing.Point(245, 84);
            this.seDelay_MM.Name = "seDelay_MM";
            this.seDelay_MM.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seDelay_MM.Properties.Appearance.Options.UseFont = true;
            this.seDelay_MM.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seDelay_MM.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.seDelay_MM.Properties.MaxValue = new decimal(new int[] {
            10800,
            0,
            0,
            0});
            this.seDelay_MM.Size = new System.Drawing.Size(67, 20);
            this.seDelay_MM.TabIndex = 7;
            this.seDelay_MM.EditValueChanged += new System.EventHandler(this.cI_Act_V_MM_EditValueChanged);
            // 
            // seHysteresis_MM
            // 
            this.seHysteresis_MM.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seHysteresis_MM.Location = new System.Drawing.Point(245, 58);
            this.seHysteresis_MM.Name = "seHysteresis_MM";
            this.seHysteresis_MM.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seHysteresis_MM.Properties.Appearance.Options.UseFont = true;
            this.seHysteresis_MM.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seHysteresis_MM.Properties.MaxValue = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.seHysteresis_MM.Size = new System.Drawing.Size(67, 20);
            this.seHysteresis_MM.TabIndex = 5;
            this.seHysteresis_MM.EditValueChanged += new System.EventHandler(this.cI_Act_V_MM_EditValueChanged);
            // 
            // seValue_MM
            // 
            this.seValue_MM.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seValue_MM.Location = new System.Drawing.Point(245, 32);
            this.seValue_MM.Name = "seValue_MM";
            this.seValue_MM.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seValue_MM.Properties.Appearance.Options.UseFont = true;
            this.seValue_MM.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seValue_MM.Size = new System.Drawing.Size(67, 20);
            this.seValue_MM.TabIndex = 3;
            this.seValue_MM.EditValueChanged += new System.EventHandler(this.cI_Act_V_MM_EditValueChanged);
            // 
            // labelControl122
            // 
            this.labelControl122.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl122.Appearance.Options.UseFont = true;
            this.labelControl122.Location = new System.Drawing.Point(315, 87);
            this.labelControl122.Name = "labelControl122";
            this.labelControl122.Size = new System.Drawing.Size(5, 13);
            this.labelControl122.TabIndex = 16;
            this.labelControl122.Text = "s";
            // 
            // labelControl123
            // 
            this.labelControl123.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl123.Appearance.Options.UseFont = true;
            this.labelControl123.Appearance.Options.UseTextOptions = true;
            this.labelControl123.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl123.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl123.Location = new System.Drawing.Point(168, 87);
            this.labelControl123.Name = "labelControl123";
            this.labelControl123.Size = new System.Drawing.Size(75, 13);
            this.labelControl123.TabIndex = 12;
            this.labelControl123.Text = "Blocking Time:";
            // 
            // labelControl124
            // 
            this.labelControl124.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl124.Appearance.Options.UseFont = true;
            this.labelControl124.Appearance.Options.UseTextOptions = true;
            this.labelControl124.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl124.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl124.Location = new System.Drawing.Point(168, 61);
            this.labelControl124.Name = "labelControl124";
            this.labelControl124.Size = new System.Drawing.Size(75, 13);
            this.labelControl124.TabIndex = 10;
            this.labelControl124.Text = "Hysteresis:";
            // 
            // labelControl125
            // 
            this.labelControl125.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl125.Appearance.Options.UseFont = true;
            this.labelControl125.Appearance.Options.UseTextOptions = true;
            this.labelControl125.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl125.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl125.Location = new System.Drawing.Point(168, 35);
            this.labelControl125.Name = "labelControl125";
            this.labelControl125.Size = new System.Drawing.Size(75, 13);
            this.labelControl125.TabIndex = 7;
            this.labelControl125.Text = "Limit:";
            // 
            // labelControl154
            // 
            this.labelControl154.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl154.Appearance.Options.UseFont = true;
            this.labelControl154.Appearance.Options.UseTextOptions = true;
            this.labelControl154.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl154.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl154.Location = new System.Drawing.Point(0, 85);
            this.labelControl154.Name = "labelControl154";
            this.labelControl154.Size = new System.Drawing.Size(73, 13);
            this.labelControl154.TabIndex = 5;
            this.labelControl154.Text = "Rule:";
            // 
            // cI_Act_R_MM
            // 
            this.cI_Act_R_MM.EditValue = ">";
            this.cI_Act_R_MM.Location = new System.Drawing.Point(79, 82);
            this.cI_Act_R_MM.Name = "cI_Act_R_MM";
            this.cI_Act_R_MM.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_Act_R_MM.Properties.Appearance.Options.UseFont = true;
            this.cI_Act_R_MM.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cI_Act_R_MM.Properties.Items.AddRange(new object[] {
            ">",
            "<"});
            this.cI_Act_R_MM.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cI_Act_R_MM.Size = new System.Drawing.Size(62, 20);
            this.cI_Act_R_MM.TabIndex = 2;
            this.cI_Act_R_MM.EditValueChanged += new System.EventHandler(this.cI_Act_V_MM_EditValueChanged);
            // 
            // labelControl156
            // 
            this.labelControl156.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl156.Appearance.Options.UseFont = true;
            this.labelControl156.Appearance.Options.UseTextOptions = true;
            this.labelControl156.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl156.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl156.Location = new System.Drawing.Point(7, 8);
            this.labelControl156.Name = "labelControl156";
            this.labelControl156.Size = new System.Drawing.Size(66, 13);
            this.labelControl156.TabIndex = 1;
            this.labelControl156.Text = "Quantity:";
            // 
            // cI_Act_V_MM
            // 
            this.cI_Act_V_MM.EditValue = "0";
            this.cI_Act_V_MM.Location = new System.Drawing.Point(79, 5);
            this.cI_Act_V_MM.Name = "cI_Act_V_MM";
            this.cI_Act_V_MM.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_Act_V_MM.Properties.Appearance.Options.UseFont = true;
            this.cI_Act_V_MM.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cI_Act_V_MM.Properties.DropDownRows = 20;
            this.cI_Act_V_MM.Properties.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.cI_Act_V_MM.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cI_Act_V_MM.Size = new System.Drawing.Size(96, 20);
            this.cI_Act_V_MM.TabIndex = 0;
            this.cI_Act_V_MM.EditValueChanged += new System.EventHandler(this.cI_Act_V_MM_EditValueChanged);
            // 
            // labelControl157
            // 
            this.labelControl157.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl157.Appearance.Options.UseFont = true;
            this.labelControl157.Appearance.Options.UseTextOptions = true;
            this.labelControl157.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl157.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl157.Location = new System.Drawing.Point(30, 59);
            this.labelControl157.Name = "labelControl157";
            this.labelControl157.Size = new System.Drawing.Size(43, 13);
            this.labelControl157.TabIndex = 47;
            this.labelControl157.Text = "Abs:";
            // 
            // gcI_Act_LB
            // 
            this.gcI_Act_LB.Controls.Add(this.labelControl164);
            this.gcI_Act_LB.Controls.Add(this.cI_Act_P_LB);
            this.gcI_Act_LB.Controls.Add(this.cI_Act_F_LB);
            this.gcI_Act_LB.Controls.Add(this.cI_Act_D_LB);
            this.gcI_Act_LB.Controls.Add(this.labelControl163);
            this.gcI_Act_LB.Controls.Add(this.rgI_Act_Avg_LB);
            this.gcI_Act_LB.Controls.Add(this.cI_Act_ABS_LB);
            this.gcI_Act_LB.Controls.Add(this.simpleButton28);
            this.gcI_Act_LB.Controls.Add(this.seDelay_LB);
            this.gcI_Act_LB.Controls.Add(this.seHysteresis_LB);
            this.gcI_Act_LB.Controls.Add(this.seValue_LB);
            this.gcI_Act_LB.Controls.Add(this.labelControl121);
            this.gcI_Act_LB.Controls.Add(this.labelControl155);
            this.gcI_Act_LB.Controls.Add(this.labelControl158);
            this.gcI_Act_LB.Controls.Add(this.labelControl159);
            this.gcI_Act_LB.Controls.Add(this.labelControl160);
            this.gcI_Act_LB.Controls.Add(this.cI_Act_R_LB);
            this.gcI_Act_LB.Controls.Add(this.labelControl161);
            this.gcI_Act_LB.Controls.Add(this.cI_Act_V_LB);
            this.gcI_Act_LB.Controls.Add(this.labelControl162);
            this.gcI_Act_LB.Location = new System.Drawing.Point(1557, 694);
            this.gcI_Act_LB.Name = "gcI_Act_LB";
            this.gcI_Act_LB.ShowCaption = false;
            this.gcI_Act_LB.Size = new System.Drawing.Size(328, 145);
            this.gcI_Act_LB.TabIndex = 67;
            this.gcI_Act_LB.Text = "Properties";
            this.gcI_Act_LB.Visible = false;
            // 
            // labelControl164
            // 
            this.labelControl164.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl164.Appearance.Options.UseFont = true;
            this.labelControl164.Appearance.Options.UseTextOptions = true;
            this.labelControl164.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl164.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl164.Location = new System.Drawing.Point(0, 114);
            this.labelControl164.Name = "labelControl164";
            this.labelControl164.Size = new System.Drawing.Size(73, 13);
            this.labelControl164.TabIndex = 55;
            this.labelControl164.Text = "Phase:";
            // 
            // cI_Act_P_LB
            // 
            this.cI_Act_P_LB.EditValue = "1";
            this.cI_Act_P_LB.Location = new System.Drawing.Point(79, 111);
            this.cI_Act_P_LB.Name = "cI_Act_P_LB";
            this.cI_Act_P_LB.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_Act_P_LB.Properties.Appearance.Options.UseFont = true;
            this.cI_Act_P_LB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cI_Act_P_LB.Properties.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "3p"});
            this.cI_Act_P_LB.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cI_Act_P_LB.Size = new System.Drawing.Size(62, 20);
            this.cI_Act_P_LB.TabIndex = 54;
            this.cI_Act_P_LB.EditValueChanged += new System.EventHandler(this.cI_Act_R_LB_EditValueChanged);
            // 
            // cI_Act_F_LB
            // 
            this.cI_Act_F_LB.EditValue = "0";
            this.cI_Act_F_LB.Location = new System.Drawing.Point(181, 8);
            this.cI_Act_F_LB.Name = "cI_Act_F_LB";
            this.cI_Act_F_LB.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_Act_F_LB.Properties.Appearance.Options.UseFont = true;
            this.cI_Act_F_LB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cI_Act_F_LB.Properties.DropDownRows = 20;
            this.cI_Act_F_LB.Properties.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.cI_Act_F_LB.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cI_Act_F_LB.Size = new System.Drawing.Size(131, 20);
            this.cI_Act_F_LB.TabIndex = 53;
            this.cI_Act_F_LB.EditValueChanged += new System.EventHandler(this.cI_Act_R_LB_EditValueChanged);
            // 
            // cI_Act_D_LB
            // 
            this.cI_Act_D_LB.EditValue = "0";
            this.cI_Act_D_LB.Location = new System.Drawing.Point(79, 8);
            this.cI_Act_D_LB.Name = "cI_Act_D_LB";
            this.cI_Act_D_LB.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_Act_D_LB.Properties.Appearance.Options.UseFont = true;
            this.cI_Act_D_LB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cI_Act_D_LB.Properties.DropDownRows = 20;
            this.cI_Act_D_LB.Properties.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.cI_Act_D_LB.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cI_Act_D_LB.Size = new System.Drawing.Size(96, 20);
            this.cI_Act_D_LB.TabIndex = 52;
            this.cI_Act_D_LB.EditValueChanged += new System.EventHandler(this.cI_Act_R_LB_EditValueChanged);
            // 
            // labelControl163
            // 
            this.labelControl163.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl163.Appearance.Options.UseFont = true;
            this.labelControl163.Appearance.Options.UseTextOptions = true;
            this.labelControl163.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl163.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl163.Location = new System.Drawing.Point(7, 11);
            this.labelControl163.Name = "labelControl163";
            this.labelControl163.Size = new System.Drawing.Size(66, 13);
            this.labelControl163.TabIndex = 51;
            this.labelControl163.Text = "Device:";
            // 
            // rgI_Act_Avg_LB
            // 
            this.rgI_Act_Avg_LB.EditValue = true;
            this.rgI_Act_Avg_LB.Location = new System.Drawing.Point(79, 56);
            this.rgI_Act_Avg_LB.Name = "rgI_Act_Avg_LB";
            this.rgI_Act_Avg_LB.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgI_Act_Avg_LB.Properties.Appearance.Options.UseFont = true;
            this.rgI_Act_Avg_LB.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Act"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Avg")});
            this.rgI_Act_Avg_LB.Size = new System.Drawing.Size(96, 23);
            this.rgI_Act_Avg_LB.TabIndex = 50;
            this.rgI_Act_Avg_LB.EditValueChanged += new System.EventHandler(this.cI_Act_R_LB_EditValueChanged);
            // 
            // cI_Act_ABS_LB
            // 
            this.cI_Act_ABS_LB.Location = new System.Drawing.Point(77, 83);
            this.cI_Act_ABS_LB.Name = "cI_Act_ABS_LB";
            this.cI_Act_ABS_LB.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_Act_ABS_LB.Properties.Appearance.Options.UseFont = true;
            this.cI_Act_ABS_LB.Properties.Caption = "";
            this.cI_Act_ABS_LB.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cI_Act_ABS_LB.Size = new System.Drawing.Size(19, 19);
            this.cI_Act_ABS_LB.TabIndex = 19;
            this.cI_Act_ABS_LB.EditValueChanged += new System.EventHandler(this.cI_Act_R_LB_EditValueChanged);
            // 
            // simpleButton28
            // 
            this.simpleButton28.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton28.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton28.Appearance.Options.UseFont = true;
            this.simpleButton28.Location = new System.Drawing.Point(276, 5);
            this.simpleButton28.Name = "simpleButton28";
            this.simpleButton28.Size = new System.Drawing.Size(46, 20);
            this.simpleButton28.TabIndex = 8;
            this.simpleButton28.Text = "Delete";
            this.simpleButton28.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // seDelay_LB
            // 
            this.seDelay_LB.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDelay_LB.Location = new System.Drawing.Point(245, 111);
            this.seDelay_LB.Name = "seDelay_LB";
            this.seDelay_LB.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seDelay_LB.Properties.Appearance.Options.UseFont = true;
            this.seDelay_LB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seDelay_LB.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.seDelay_LB.Properties.MaxValue = new decimal(new int[] {
            10800,
            0,
            0,
            0});
            this.seDelay_LB.Size = new System.Drawing.Size(67, 20);
            this.seDelay_LB.TabIndex = 7;
            this.seDelay_LB.EditValueChanged += new System.EventHandler(this.cI_Act_R_LB_EditValueChanged);
            // 
            // seHysteresis_LB
            // 
            this.seHysteresis_LB.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seHysteresis_LB.Location = new System.Drawing.Point(245, 85);
            this.seHysteresis_LB.Name = "seHysteresis_LB";
            this.seHysteresis_LB.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seHysteresis_LB.Properties.Appearance.Options.UseFont = true;
            this.seHysteresis_LB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seHysteresis_LB.Properties.MaxValue = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
        }
        #endregion
    }
}
