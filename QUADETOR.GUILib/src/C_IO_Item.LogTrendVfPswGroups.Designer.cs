using System.Drawing;

namespace QUADETOR.GUILib {
    public partial class C_IO_Item : DevExpress.XtraEditors.XtraUserControl {
        private void InitializeComponentPart9() {
            this.rgI_VARi.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Direct"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Inverted")});
            this.rgI_VARi.Size = new System.Drawing.Size(140, 23);
            this.rgI_VARi.TabIndex = 1;
            this.rgI_VARi.SelectedIndexChanged += new System.EventHandler(this.cI_VAR_SelectedIndexChanged);
            // 
            // simpleButton18
            // 
            this.simpleButton18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton18.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.simpleButton18.Appearance.Options.UseFont = true;
            this.simpleButton18.Location = new System.Drawing.Point(277, 5);
            this.simpleButton18.Name = "simpleButton18";
            this.simpleButton18.Size = new System.Drawing.Size(46, 20);
            this.simpleButton18.TabIndex = 5;
            this.simpleButton18.Text = "Delete";
            this.simpleButton18.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gcO_LOG
            // 
            this.gcO_LOG.Controls.Add(this.labelControl73);
            this.gcO_LOG.Controls.Add(this.cO_LOG);
            this.gcO_LOG.Controls.Add(this.labelControl72);
            this.gcO_LOG.Controls.Add(this.seIdLOG);
            this.gcO_LOG.Controls.Add(this.labelControl71);
            this.gcO_LOG.Controls.Add(this.tO_LOG_name);
            this.gcO_LOG.Controls.Add(this.simpleButton19);
            this.gcO_LOG.Location = new System.Drawing.Point(3, 541);
            this.gcO_LOG.Name = "gcO_LOG";
            this.gcO_LOG.ShowCaption = false;
            this.gcO_LOG.Size = new System.Drawing.Size(328, 114);
            this.gcO_LOG.TabIndex = 58;
            this.gcO_LOG.Text = "Properties";
            this.gcO_LOG.Visible = false;
            // 
            // labelControl73
            // 
            this.labelControl73.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl73.Appearance.Options.UseFont = true;
            this.labelControl73.Appearance.Options.UseTextOptions = true;
            this.labelControl73.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl73.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl73.Location = new System.Drawing.Point(1, 33);
            this.labelControl73.Name = "labelControl73";
            this.labelControl73.Size = new System.Drawing.Size(83, 13);
            this.labelControl73.TabIndex = 68;
            this.labelControl73.Text = "Type:";
            // 
            // cO_LOG
            // 
            this.cO_LOG.EditValue = "Default";
            this.cO_LOG.Location = new System.Drawing.Point(90, 30);
            this.cO_LOG.Name = "cO_LOG";
            this.cO_LOG.Properties.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.cO_LOG.Properties.Appearance.Options.UseFont = true;
            this.cO_LOG.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_LOG.Properties.Items.AddRange(new object[] {
            "Default"});
            this.cO_LOG.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_LOG.Size = new System.Drawing.Size(140, 20);
            this.cO_LOG.TabIndex = 67;
            this.cO_LOG.SelectedIndexChanged += new System.EventHandler(this.cO_LOG_SelectedIndexChanged);
            // 
            // labelControl72
            // 
            this.labelControl72.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl72.Appearance.Options.UseFont = true;
            this.labelControl72.Appearance.Options.UseTextOptions = true;
            this.labelControl72.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl72.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl72.Location = new System.Drawing.Point(16, 8);
            this.labelControl72.Name = "labelControl72";
            this.labelControl72.Size = new System.Drawing.Size(68, 13);
            this.labelControl72.TabIndex = 66;
            this.labelControl72.Text = "ID:";
            // 
            // seIdLOG
            // 
            this.seIdLOG.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seIdLOG.Location = new System.Drawing.Point(90, 5);
            this.seIdLOG.Name = "seIdLOG";
            this.seIdLOG.Properties.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.seIdLOG.Properties.Appearance.Options.UseFont = true;
            this.seIdLOG.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seIdLOG.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.seIdLOG.Properties.MaxValue = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.seIdLOG.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seIdLOG.Size = new System.Drawing.Size(70, 20);
            this.seIdLOG.TabIndex = 65;
            this.seIdLOG.EditValueChanged += new System.EventHandler(this.cO_LOG_SelectedIndexChanged);
            // 
            // labelControl71
            // 
            this.labelControl71.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl71.Appearance.Options.UseFont = true;
            this.labelControl71.Appearance.Options.UseTextOptions = true;
            this.labelControl71.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl71.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl71.Location = new System.Drawing.Point(17, 58);
            this.labelControl71.Name = "labelControl71";
            this.labelControl71.Size = new System.Drawing.Size(67, 13);
            this.labelControl71.TabIndex = 64;
            this.labelControl71.Text = "Message:";
            // 
            // tO_LOG_name
            // 
            this.tO_LOG_name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tO_LOG_name.Location = new System.Drawing.Point(90, 55);
            this.tO_LOG_name.Name = "tO_LOG_name";
            this.tO_LOG_name.Properties.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.tO_LOG_name.Properties.Appearance.Options.UseFont = true;
            this.tO_LOG_name.Size = new System.Drawing.Size(233, 20);
            this.tO_LOG_name.TabIndex = 63;
            this.tO_LOG_name.EditValueChanged += new System.EventHandler(this.cO_LOG_SelectedIndexChanged);
            // 
            // simpleButton19
            // 
            this.simpleButton19.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton19.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.simpleButton19.Appearance.Options.UseFont = true;
            this.simpleButton19.Location = new System.Drawing.Point(277, 5);
            this.simpleButton19.Name = "simpleButton19";
            this.simpleButton19.Size = new System.Drawing.Size(46, 20);
            this.simpleButton19.TabIndex = 19;
            this.simpleButton19.Text = "Delete";
            this.simpleButton19.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gcO_TREND
            // 
            this.gcO_TREND.Controls.Add(this.teTR);
            this.gcO_TREND.Controls.Add(this.rgO_EndTREND);
            this.gcO_TREND.Controls.Add(this.rgO_StartTREND);
            this.gcO_TREND.Controls.Add(this.labelControl148);
            this.gcO_TREND.Controls.Add(this.labelControl147);
            this.gcO_TREND.Controls.Add(this.lTRENDpower);
            this.gcO_TREND.Controls.Add(this.clO_TRENDp);
            this.gcO_TREND.Controls.Add(this.labelControl81);
            this.gcO_TREND.Controls.Add(this.labelControl76);
            this.gcO_TREND.Controls.Add(this.labelControl77);
            this.gcO_TREND.Controls.Add(this.sePreTriggerTREND);
            this.gcO_TREND.Controls.Add(this.labelControl78);
            this.gcO_TREND.Controls.Add(this.sePostTriggerTREND);
            this.gcO_TREND.Controls.Add(this.clO_TRENDi);
            this.gcO_TREND.Controls.Add(this.clO_TREND);
            this.gcO_TREND.Controls.Add(this.simpleButton20);
            this.gcO_TREND.Location = new System.Drawing.Point(271, 98);
            this.gcO_TREND.Name = "gcO_TREND";
            this.gcO_TREND.ShowCaption = false;
            this.gcO_TREND.Size = new System.Drawing.Size(394, 142);
            this.gcO_TREND.TabIndex = 59;
            this.gcO_TREND.Text = "Properties";
            this.gcO_TREND.Visible = false;
            // 
            // teTR
            // 
            this.teTR.Location = new System.Drawing.Point(75, 16);
            this.teTR.Name = "teTR";
            this.teTR.Properties.ReadOnly = true;
            this.teTR.Size = new System.Drawing.Size(25, 20);
            this.teTR.TabIndex = 49;
            this.teTR.Visible = false;
            // 
            // rgO_EndTREND
            // 
            this.rgO_EndTREND.EditValue = 1;
            this.rgO_EndTREND.Location = new System.Drawing.Point(382, 42);
            this.rgO_EndTREND.Name = "rgO_EndTREND";
            this.rgO_EndTREND.Properties.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.rgO_EndTREND.Properties.Appearance.Options.UseFont = true;
            this.rgO_EndTREND.Properties.Columns = 1;
            this.rgO_EndTREND.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "With condition"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "After")});
            this.rgO_EndTREND.Size = new System.Drawing.Size(109, 43);
            this.rgO_EndTREND.TabIndex = 48;
            this.rgO_EndTREND.EditValueChanged += new System.EventHandler(this.rgO_EndTREND_EditValueChanged);
            // 
            // rgO_StartTREND
            // 
            this.rgO_StartTREND.EditValue = 1;
            this.rgO_StartTREND.Location = new System.Drawing.Point(260, 42);
            this.rgO_StartTREND.Name = "rgO_StartTREND";
            this.rgO_StartTREND.Properties.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.rgO_StartTREND.Properties.Appearance.Options.UseFont = true;
            this.rgO_StartTREND.Properties.Columns = 1;
            this.rgO_StartTREND.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "With condition"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Before condition")});
            this.rgO_StartTREND.Size = new System.Drawing.Size(109, 43);
            this.rgO_StartTREND.TabIndex = 47;
            this.rgO_StartTREND.EditValueChanged += new System.EventHandler(this.rgO_EndTREND_EditValueChanged);
            // 
            // labelControl148
            // 
            this.labelControl148.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl148.Appearance.Options.UseFont = true;
            this.labelControl148.Location = new System.Drawing.Point(382, 23);
            this.labelControl148.Name = "labelControl148";
            this.labelControl148.Size = new System.Drawing.Size(22, 13);
            this.labelControl148.TabIndex = 46;
            this.labelControl148.Text = "End:";
            // 
            // labelControl147
            // 
            this.labelControl147.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl147.Appearance.Options.UseFont = true;
            this.labelControl147.Location = new System.Drawing.Point(260, 23);
            this.labelControl147.Name = "labelControl147";
            this.labelControl147.Size = new System.Drawing.Size(28, 13);
            this.labelControl147.TabIndex = 45;
            this.labelControl147.Text = "Start:";
            // 
            // lTRENDpower
            // 
            this.lTRENDpower.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lTRENDpower.Appearance.Options.UseFont = true;
            this.lTRENDpower.Appearance.Options.UseTextOptions = true;
            this.lTRENDpower.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lTRENDpower.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lTRENDpower.Location = new System.Drawing.Point(-13, 92);
            this.lTRENDpower.Name = "lTRENDpower";
            this.lTRENDpower.Size = new System.Drawing.Size(83, 13);
            this.lTRENDpower.TabIndex = 44;
            this.lTRENDpower.Text = "Power:";
            this.lTRENDpower.Visible = false;
            // 
            // clO_TRENDp
            // 
            this.clO_TRENDp.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.clO_TRENDp.Appearance.Options.UseFont = true;
            this.clO_TRENDp.CheckOnClick = true;
            this.clO_TRENDp.ColumnWidth = 40;
            this.clO_TRENDp.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(0, "P1", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(1, "P2", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(2, "P3", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(3, "3P", System.Windows.Forms.CheckState.Checked)});
            this.clO_TRENDp.Location = new System.Drawing.Point(75, 91);
            this.clO_TRENDp.MultiColumn = true;
            this.clO_TRENDp.Name = "clO_TRENDp";
            this.clO_TRENDp.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.clO_TRENDp.Size = new System.Drawing.Size(166, 20);
            this.clO_TRENDp.TabIndex = 43;
            this.clO_TRENDp.Visible = false;
            this.clO_TRENDp.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clO_TREND_ItemCheck);
            // 
            // labelControl81
            // 
            this.labelControl81.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl81.Appearance.Options.UseFont = true;
            this.labelControl81.Appearance.Options.UseTextOptions = true;
            this.labelControl81.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl81.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl81.Location = new System.Drawing.Point(-13, 67);
            this.labelControl81.Name = "labelControl81";
            this.labelControl81.Size = new System.Drawing.Size(83, 13);
            this.labelControl81.TabIndex = 40;
            this.labelControl81.Text = "Current:";
            // 
            // labelControl76
            // 
            this.labelControl76.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl76.Appearance.Options.UseFont = true;
            this.labelControl76.Appearance.Options.UseTextOptions = true;
            this.labelControl76.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl76.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl76.Location = new System.Drawing.Point(-13, 41);
            this.labelControl76.Name = "labelControl76";
            this.labelControl76.Size = new System.Drawing.Size(83, 13);
            this.labelControl76.TabIndex = 39;
            this.labelControl76.Text = "Voltage:";
            // 
            // labelControl77
            // 
            this.labelControl77.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl77.Appearance.Options.UseFont = true;
            this.labelControl77.Location = new System.Drawing.Point(486, 94);
            this.labelControl77.Name = "labelControl77";
            this.labelControl77.Size = new System.Drawing.Size(5, 13);
            this.labelControl77.TabIndex = 30;
            this.labelControl77.Text = "s";
            // 
            // sePreTriggerTREND
            // 
            this.sePreTriggerTREND.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePreTriggerTREND.Location = new System.Drawing.Point(261, 91);
            this.sePreTriggerTREND.Name = "sePreTriggerTREND";
            this.sePreTriggerTREND.Properties.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.sePreTriggerTREND.Properties.Appearance.Options.UseFont = true;
            this.sePreTriggerTREND.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePreTriggerTREND.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.sePreTriggerTREND.Properties.MaxValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.sePreTriggerTREND.Size = new System.Drawing.Size(98, 20);
            this.sePreTriggerTREND.TabIndex = 29;
            this.sePreTriggerTREND.EditValueChanged += new System.EventHandler(this.sePreTriggerTREND_EditValueChanged);
            // 
            // labelControl78
            // 
            this.labelControl78.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl78.Appearance.Options.UseFont = true;
            this.labelControl78.Location = new System.Drawing.Point(364, 94);
            this.labelControl78.Name = "labelControl78";
            this.labelControl78.Size = new System.Drawing.Size(5, 13);
            this.labelControl78.TabIndex = 27;
            this.labelControl78.Text = "s";
            // 
            // sePostTriggerTREND
            // 
            this.sePostTriggerTREND.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePostTriggerTREND.Location = new System.Drawing.Point(382, 91);
            this.sePostTriggerTREND.Name = "sePostTriggerTREND";
            this.sePostTriggerTREND.Properties.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.sePostTriggerTREND.Properties.Appearance.Options.UseFont = true;
            this.sePostTriggerTREND.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePostTriggerTREND.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.sePostTriggerTREND.Properties.MaxValue = new decimal(new int[] {
            10800,
            0,
            0,
            0});
            this.sePostTriggerTREND.Size = new System.Drawing.Size(98, 20);
            this.sePostTriggerTREND.TabIndex = 26;
            this.sePostTriggerTREND.EditValueChanged += new System.EventHandler(this.sePreTriggerTREND_EditValueChanged);
            // 
            // clO_TRENDi
            // 
            this.clO_TRENDi.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.clO_TRENDi.Appearance.Options.UseFont = true;
            this.clO_TRENDi.CheckOnClick = true;
            this.clO_TRENDi.ColumnWidth = 40;
            this.clO_TRENDi.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(0, "I1", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(1, "I2", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(2, "I3", System.Windows.Forms.CheckState.Checked)});
            this.clO_TRENDi.Location = new System.Drawing.Point(75, 65);
            this.clO_TRENDi.MultiColumn = true;
            this.clO_TRENDi.Name = "clO_TRENDi";
            this.clO_TRENDi.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.clO_TRENDi.Size = new System.Drawing.Size(166, 20);
            this.clO_TRENDi.TabIndex = 23;
            this.clO_TRENDi.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clO_GOi_ItemCheck);
            // 
            // clO_TREND
            // 
            this.clO_TREND.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.clO_TREND.Appearance.Options.UseFont = true;
            this.clO_TREND.CheckOnClick = true;
            this.clO_TREND.ColumnWidth = 40;
            this.clO_TREND.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(0, "U1", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(1, "U2", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(2, "U3", System.Windows.Forms.CheckState.Checked)});
            this.clO_TREND.Location = new System.Drawing.Point(75, 37);
            this.clO_TREND.MultiColumn = true;
            this.clO_TREND.Name = "clO_TREND";
            this.clO_TREND.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.clO_TREND.Size = new System.Drawing.Size(166, 22);
            this.clO_TREND.TabIndex = 21;
            this.clO_TREND.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clO_TREND_ItemCheck);
            // 
            // simpleButton20
            // 
            this.simpleButton20.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton20.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.simpleButton20.Appearance.Options.UseFont = true;
            this.simpleButton20.Location = new System.Drawing.Point(343, 5);
            this.simpleButton20.Name = "simpleButton20";
            this.simpleButton20.Size = new System.Drawing.Size(46, 20);
            this.simpleButton20.TabIndex = 19;
            this.simpleButton20.Text = "Delete";
            this.simpleButton20.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gcO_VF
            // 
            this.gcO_VF.Controls.Add(this.labelControl93);
            this.gcO_VF.Controls.Add(this.labelControl94);
            this.gcO_VF.Controls.Add(this.seVFN);
            this.gcO_VF.Controls.Add(this.cVFcTREND);
            this.gcO_VF.Controls.Add(this.labelControl92);
            this.gcO_VF.Controls.Add(this.labelControl90);
            this.gcO_VF.Controls.Add(this.labelControl91);
            this.gcO_VF.Controls.Add(this.seVFTmax);
            this.gcO_VF.Controls.Add(this.labelControl86);
            this.gcO_VF.Controls.Add(this.labelControl87);
            this.gcO_VF.Controls.Add(this.labelControl88);
            this.gcO_VF.Controls.Add(this.seVFTmin);
            this.gcO_VF.Controls.Add(this.labelControl89);
            this.gcO_VF.Controls.Add(this.seVFdU);
            this.gcO_VF.Controls.Add(this.simpleButton21);
            this.gcO_VF.Location = new System.Drawing.Point(332, 691);
            this.gcO_VF.Name = "gcO_VF";
            this.gcO_VF.ShowCaption = false;
            this.gcO_VF.Size = new System.Drawing.Size(328, 142);
            this.gcO_VF.TabIndex = 60;
            this.gcO_VF.Text = "Properties";
            this.gcO_VF.Visible = false;
            // 
            // labelControl93
            // 
            this.labelControl93.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl93.Appearance.Options.UseFont = true;
            this.labelControl93.Location = new System.Drawing.Point(126, 106);
            this.labelControl93.Name = "labelControl93";
            this.labelControl93.Size = new System.Drawing.Size(57, 13);
            this.labelControl93.TabIndex = 112;
            this.labelControl93.Text = "Half periods";
            // 
            // labelControl94
            // 
            this.labelControl94.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl94.Appearance.Options.UseFont = true;
            this.labelControl94.Appearance.Options.UseTextOptions = true;
            this.labelControl94.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl94.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl94.Location = new System.Drawing.Point(18, 106);
            this.labelControl94.Name = "labelControl94";
            this.labelControl94.Size = new System.Drawing.Size(31, 13);
            this.labelControl94.TabIndex = 111;
            this.labelControl94.Text = "N";
            // 
            // seVFN
            // 
            this.seVFN.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seVFN.Location = new System.Drawing.Point(55, 103);
            this.seVFN.Name = "seVFN";
            this.seVFN.Properties.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.seVFN.Properties.Appearance.Options.UseFont = true;
            this.seVFN.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seVFN.Properties.IsFloatValue = false;
            this.seVFN.Properties.Mask.EditMask = "N00";
            this.seVFN.Properties.MaxValue = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.seVFN.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seVFN.Size = new System.Drawing.Size(68, 20);
            this.seVFN.TabIndex = 110;
            this.seVFN.EditValueChanged += new System.EventHandler(this.seVFdU_EditValueChanged);
            // 
            // cVFcTREND
            // 
            this.cVFcTREND.Location = new System.Drawing.Point(250, 26);
            this.cVFcTREND.Name = "cVFcTREND";
            this.cVFcTREND.Properties.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.cVFcTREND.Properties.Appearance.Options.UseFont = true;
            this.cVFcTREND.Properties.Caption = "";
            this.cVFcTREND.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cVFcTREND.Size = new System.Drawing.Size(22, 19);
            this.cVFcTREND.TabIndex = 109;
            this.cVFcTREND.EditValueChanged += new System.EventHandler(this.seVFdU_EditValueChanged);
            // 
            // labelControl92
            // 
            this.labelControl92.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl92.Appearance.Options.UseFont = true;
            this.labelControl92.Appearance.Options.UseTextOptions = true;
            this.labelControl92.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl92.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl92.Location = new System.Drawing.Point(162, 28);
            this.labelControl92.Name = "labelControl92";
            this.labelControl92.Size = new System.Drawing.Size(88, 13);
            this.labelControl92.TabIndex = 108;
            this.labelControl92.Text = "Create Trend";
            // 
            // labelControl90
            // 
            this.labelControl90.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl90.Appearance.Options.UseFont = true;
            this.labelControl90.Location = new System.Drawing.Point(126, 80);
            this.labelControl90.Name = "labelControl90";
            this.labelControl90.Size = new System.Drawing.Size(5, 13);
            this.labelControl90.TabIndex = 107;
            this.labelControl90.Text = "s";
            // 
            // labelControl91
            // 
            this.labelControl91.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl91.Appearance.Options.UseFont = true;
            this.labelControl91.Appearance.Options.UseTextOptions = true;
            this.labelControl91.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl91.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl91.Location = new System.Drawing.Point(18, 80);
            this.labelControl91.Name = "labelControl91";
            this.labelControl91.Size = new System.Drawing.Size(31, 13);
            this.labelControl91.TabIndex = 106;
            this.labelControl91.Text = "Tmax";
            // 
            // seVFTmax
            // 
            this.seVFTmax.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seVFTmax.Location = new System.Drawing.Point(55, 77);
            this.seVFTmax.Name = "seVFTmax";
            this.seVFTmax.Properties.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.seVFTmax.Properties.Appearance.Options.UseFont = true;
            this.seVFTmax.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seVFTmax.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.seVFTmax.Size = new System.Drawing.Size(68, 20);
            this.seVFTmax.TabIndex = 105;
            this.seVFTmax.EditValueChanged += new System.EventHandler(this.seVFdU_EditValueChanged);
            // 
            // labelControl86
            // 
            this.labelControl86.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl86.Appearance.Options.UseFont = true;
            this.labelControl86.Location = new System.Drawing.Point(126, 54);
            this.labelControl86.Name = "labelControl86";
            this.labelControl86.Size = new System.Drawing.Size(5, 13);
            this.labelControl86.TabIndex = 104;
            this.labelControl86.Text = "s";
            // 
            // labelControl87
            // 
            this.labelControl87.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl87.Appearance.Options.UseFont = true;
            this.labelControl87.Location = new System.Drawing.Point(126, 28);
            this.labelControl87.Name = "labelControl87";
            this.labelControl87.Size = new System.Drawing.Size(6, 13);
            this.labelControl87.TabIndex = 103;
            this.labelControl87.Text = "V";
            // 
            // labelControl88
            // 
            this.labelControl88.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl88.Appearance.Options.UseFont = true;
            this.labelControl88.Appearance.Options.UseTextOptions = true;
            this.labelControl88.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl88.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl88.Location = new System.Drawing.Point(18, 54);
            this.labelControl88.Name = "labelControl88";
            this.labelControl88.Size = new System.Drawing.Size(31, 13);
            this.labelControl88.TabIndex = 102;
            this.labelControl88.Text = "Tmin";
            // 
            // seVFTmin
            // 
            this.seVFTmin.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seVFTmin.Location = new System.Drawing.Point(55, 51);
            this.seVFTmin.Name = "seVFTmin";
            this.seVFTmin.Properties.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.seVFTmin.Properties.Appearance.Options.UseFont = true;
            this.seVFTmin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seVFTmin.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.seVFTmin.Size = new System.Drawing.Size(68, 20);
            this.seVFTmin.TabIndex = 101;
            this.seVFTmin.EditValueChanged += new System.EventHandler(this.seVFdU_EditValueChanged);
            // 
            // labelControl89
            // 
            this.labelControl89.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl89.Appearance.Options.UseFont = true;
            this.labelControl89.Appearance.Options.UseTextOptions = true;
            this.labelControl89.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl89.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl89.Location = new System.Drawing.Point(18, 28);
            this.labelControl89.Name = "labelControl89";
            this.labelControl89.Size = new System.Drawing.Size(31, 13);
            this.labelControl89.TabIndex = 100;
            this.labelControl89.Text = "dU";
            // 
            // seVFdU
            // 
            this.seVFdU.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seVFdU.Location = new System.Drawing.Point(55, 25);
            this.seVFdU.Name = "seVFdU";
            this.seVFdU.Properties.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.seVFdU.Properties.Appearance.Options.UseFont = true;
            this.seVFdU.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seVFdU.Size = new System.Drawing.Size(68, 20);
            this.seVFdU.TabIndex = 99;
            this.seVFdU.EditValueChanged += new System.EventHandler(this.seVFdU_EditValueChanged);
            // 
            // simpleButton21
            // 
            this.simpleButton21.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton21.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.simpleButton21.Appearance.Options.UseFont = true;
            this.simpleButton21.Location = new System.Drawing.Point(277, 5);
            this.simpleButton21.Name = "simpleButton21";
            this.simpleButton21.Size = new System.Drawing.Size(46, 20);
            this.simpleButton21.TabIndex = 19;
            this.simpleButton21.Text = "Delete";
            this.simpleButton21.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gcO_PSW
            // 
            this.gcO_PSW.Controls.Add(this.labelControl101);
            this.gcO_PSW.Controls.Add(this.labelControl100);
            this.gcO_PSW.Controls.Add(this.labelControl99);
            this.gcO_PSW.Controls.Add(this.labelControl98);
            this.gcO_PSW.Controls.Add(this.cO_PSWoff);
            this.gcO_PSW.Controls.Add(this.labelControl95);
            this.gcO_PSW.Controls.Add(this.labelControl96);
            this.gcO_PSW.Controls.Add(this.cO_PSWon);
            this.gcO_PSW.Controls.Add(this.labelControl97);
            this.gcO_PSW.Controls.Add(this.cO_PSWd);
            this.gcO_PSW.Controls.Add(this.simpleButton22);
            this.gcO_PSW.Location = new System.Drawing.Point(671, 839);
            this.gcO_PSW.Name = "gcO_PSW";
            this.gcO_PSW.ShowCaption = false;
            this.gcO_PSW.Size = new System.Drawing.Size(328, 142);
            this.gcO_PSW.TabIndex = 61;
            this.gcO_PSW.Text = "Properties";
            this.gcO_PSW.Visible = false;
            // 
            // labelControl101
            // 
            this.labelControl101.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl101.Appearance.Options.UseFont = true;
            this.labelControl101.Location = new System.Drawing.Point(204, 76);
            this.labelControl101.Name = "labelControl101";
            this.labelControl101.Size = new System.Drawing.Size(17, 13);
            this.labelControl101.TabIndex = 49;
            this.labelControl101.Text = "Off";
            // 
            // labelControl100
            // 
            this.labelControl100.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl100.Appearance.Options.UseFont = true;
            this.labelControl100.Location = new System.Drawing.Point(204, 50);
            this.labelControl100.Name = "labelControl100";
            this.labelControl100.Size = new System.Drawing.Size(14, 13);
            this.labelControl100.TabIndex = 48;
            this.labelControl100.Text = "On";
            // 
            // labelControl99
            // 
            this.labelControl99.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl99.Appearance.Options.UseFont = true;
            this.labelControl99.Location = new System.Drawing.Point(5, 5);
            this.labelControl99.Name = "labelControl99";
            this.labelControl99.Size = new System.Drawing.Size(59, 13);
            this.labelControl99.TabIndex = 47;
            this.labelControl99.Text = "Pulse Switch";
            // 
            // labelControl98
            // 
            this.labelControl98.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl98.Appearance.Options.UseFont = true;
            this.labelControl98.Appearance.Options.UseTextOptions = true;
            this.labelControl98.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl98.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl98.Location = new System.Drawing.Point(22, 76);
            this.labelControl98.Name = "labelControl98";
            this.labelControl98.Size = new System.Drawing.Size(100, 13);
            this.labelControl98.TabIndex = 46;
            this.labelControl98.Text = "Digital Output:";
            // 
            // cO_PSWoff
            // 
            this.cO_PSWoff.EditValue = "";
            this.cO_PSWoff.Location = new System.Drawing.Point(128, 73);
            this.cO_PSWoff.Name = "cO_PSWoff";
            this.cO_PSWoff.Properties.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.cO_PSWoff.Properties.Appearance.Options.UseFont = true;
            this.cO_PSWoff.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_PSWoff.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_PSWoff.Size = new System.Drawing.Size(70, 20);
            this.cO_PSWoff.TabIndex = 45;
            this.cO_PSWoff.EditValueChanged += new System.EventHandler(this.cO_PSWon_EditValueChanged);
            // 
            // labelControl95
            // 
            this.labelControl95.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl95.Appearance.Options.UseFont = true;
            this.labelControl95.Appearance.Options.UseTextOptions = true;
            this.labelControl95.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl95.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl95.Location = new System.Drawing.Point(39, 102);
            this.labelControl95.Name = "labelControl95";
            this.labelControl95.Size = new System.Drawing.Size(83, 13);
            this.labelControl95.TabIndex = 44;
            this.labelControl95.Text = "Pulse Width:";
            // 
            // labelControl96
            // 
            this.labelControl96.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl96.Appearance.Options.UseFont = true;
            this.labelControl96.Appearance.Options.UseTextOptions = true;
            this.labelControl96.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl96.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl96.Location = new System.Drawing.Point(22, 50);
            this.labelControl96.Name = "labelControl96";
            this.labelControl96.Size = new System.Drawing.Size(100, 13);
            this.labelControl96.TabIndex = 43;
            this.labelControl96.Text = "Digital Output:";
            // 
            // cO_PSWon
            // 
            this.cO_PSWon.EditValue = "";
            this.cO_PSWon.Location = new System.Drawing.Point(128, 47);
            this.cO_PSWon.Name = "cO_PSWon";
            this.cO_PSWon.Properties.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.cO_PSWon.Properties.Appearance.Options.UseFont = true;
            this.cO_PSWon.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_PSWon.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_PSWon.Size = new System.Drawing.Size(70, 20);
            this.cO_PSWon.TabIndex = 42;
            this.cO_PSWon.EditValueChanged += new System.EventHandler(this.cO_PSWon_EditValueChanged);
            // 
            // labelControl97
            // 
            this.labelControl97.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.labelControl97.Appearance.Options.UseFont = true;
            this.labelControl97.Location = new System.Drawing.Point(204, 102);
            this.labelControl97.Name = "labelControl97";
            this.labelControl97.Size = new System.Drawing.Size(5, 13);
            this.labelControl97.TabIndex = 41;
            this.labelControl97.Text = "s";
            // 
            // cO_PSWd
            // 
            this.cO_PSWd.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.cO_PSWd.Location = new System.Drawing.Point(128, 99);
            this.cO_PSWd.Name = "cO_PSWd";
            this.cO_PSWd.Properties.Appearance.Font = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.cO_PSWd.Properties.Appearance.Options.UseFont = true;
        }
    }
}
