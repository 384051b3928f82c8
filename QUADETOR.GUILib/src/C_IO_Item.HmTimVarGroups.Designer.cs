using System;
using System.Windows.Forms;
using QUADETOR.GUILib;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// User interface control intended to help the designer to create the settings for the
    /// corresponding IO Interfaces, hence the services provided by ENVIS.
    /// </summary>
    public partial class C_IO_Item
    {
        private void InitializeComponentPart8()
        {
            // labelControl9
            this.labelControl9.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl9.Appearance.Options.UseFont = true;
            this.labelControl9.Location = new System.Drawing.Point(7, 122);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(63, 13);
            this.labelControl9.TabIndex = 50;
            this.labelControl9.Text = "Units / Pulse:";
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl10.Appearance.Options.UseFont = true;
            this.labelControl10.Location = new System.Drawing.Point(8, 6);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(67, 13);
            this.labelControl10.TabIndex = 49;
            this.labelControl10.Text = "Pulse Counter";
            // 
            // seDCPulseI2
            // 
            this.seDCPulseI2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDCPulseI2.Location = new System.Drawing.Point(126, 119);
            this.seDCPulseI2.Name = "seDCPulseI2";
            this.seDCPulseI2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seDCPulseI2.Properties.Appearance.Options.UseFont = true;
            this.seDCPulseI2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seDCPulseI2.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.seDCPulseI2.Properties.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.seDCPulseI2.Size = new System.Drawing.Size(72, 20);
            this.seDCPulseI2.TabIndex = 47;
            this.seDCPulseI2.EditValueChanged += new System.EventHandler(this.cO_DC2_SelectedIndexChanged);
            // 
            // seDCPulse2
            // 
            this.seDCPulse2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDCPulse2.Location = new System.Drawing.Point(126, 95);
            this.seDCPulse2.Name = "seDCPulse2";
            this.seDCPulse2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seDCPulse2.Properties.Appearance.Options.UseFont = true;
            this.seDCPulse2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seDCPulse2.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.seDCPulse2.Properties.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.seDCPulse2.Size = new System.Drawing.Size(72, 20);
            this.seDCPulse2.TabIndex = 45;
            this.seDCPulse2.EditValueChanged += new System.EventHandler(this.cO_DC2_SelectedIndexChanged);
            // 
            // tO_DC_U2
            // 
            this.tO_DC_U2.Location = new System.Drawing.Point(126, 72);
            this.tO_DC_U2.Name = "tO_DC_U2";
            this.tO_DC_U2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tO_DC_U2.Properties.Appearance.Options.UseFont = true;
            this.tO_DC_U2.Size = new System.Drawing.Size(72, 20);
            this.tO_DC_U2.TabIndex = 44;
            this.tO_DC_U2.TextChanged += new System.EventHandler(this.cO_DC2_SelectedIndexChanged);
            // 
            // tO_DC_Q2
            // 
            this.tO_DC_Q2.Location = new System.Drawing.Point(126, 49);
            this.tO_DC_Q2.Name = "tO_DC_Q2";
            this.tO_DC_Q2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tO_DC_Q2.Properties.Appearance.Options.UseFont = true;
            this.tO_DC_Q2.Size = new System.Drawing.Size(72, 20);
            this.tO_DC_Q2.TabIndex = 43;
            this.tO_DC_Q2.TextChanged += new System.EventHandler(this.cO_DC2_SelectedIndexChanged);
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl13.Appearance.Options.UseFont = true;
            this.labelControl13.Location = new System.Drawing.Point(7, 98);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(63, 13);
            this.labelControl13.TabIndex = 39;
            this.labelControl13.Text = "Pulses / Unit:";
            // 
            // labelControl19
            // 
            this.labelControl19.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl19.Appearance.Options.UseFont = true;
            this.labelControl19.Location = new System.Drawing.Point(7, 75);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(23, 13);
            this.labelControl19.TabIndex = 37;
            this.labelControl19.Text = "Unit:";
            // 
            // labelControl20
            // 
            this.labelControl20.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl20.Appearance.Options.UseFont = true;
            this.labelControl20.Location = new System.Drawing.Point(7, 52);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(31, 13);
            this.labelControl20.TabIndex = 35;
            this.labelControl20.Text = "Name:";
            // 
            // cO_DC2
            // 
            this.cO_DC2.EditValue = "";
            this.cO_DC2.Location = new System.Drawing.Point(126, 26);
            this.cO_DC2.Name = "cO_DC2";
            this.cO_DC2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_DC2.Properties.Appearance.Options.UseFont = true;
            this.cO_DC2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_DC2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_DC2.Size = new System.Drawing.Size(72, 20);
            this.cO_DC2.TabIndex = 34;
            this.cO_DC2.SelectedIndexChanged += new System.EventHandler(this.cO_DC2_SelectedIndexChanged2);
            // 
            // labelControl21
            // 
            this.labelControl21.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl21.Appearance.Options.UseFont = true;
            this.labelControl21.Location = new System.Drawing.Point(8, 29);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(62, 13);
            this.labelControl21.TabIndex = 28;
            this.labelControl21.Text = "Digital Input:";
            // 
            // simpleButton14
            // 
            this.simpleButton14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton14.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton14.Appearance.Options.UseFont = true;
            this.simpleButton14.Location = new System.Drawing.Point(277, 5);
            this.simpleButton14.Name = "simpleButton14";
            this.simpleButton14.Size = new System.Drawing.Size(46, 20);
            this.simpleButton14.TabIndex = 5;
            this.simpleButton14.Text = "Delete";
            this.simpleButton14.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gcO_HM
            // 
            this.gcO_HM.Controls.Add(this.cHMcm);
            this.gcO_HM.Controls.Add(this.labelControl150);
            this.gcO_HM.Controls.Add(this.labelControl37);
            this.gcO_HM.Controls.Add(this.labelControl36);
            this.gcO_HM.Controls.Add(this.tO_HM_name);
            this.gcO_HM.Controls.Add(this.lO_HM_offT);
            this.gcO_HM.Controls.Add(this.lO_HM_onT);
            this.gcO_HM.Controls.Add(this.lO_HM_clT);
            this.gcO_HM.Controls.Add(this.labelControl35);
            this.gcO_HM.Controls.Add(this.labelControl34);
            this.gcO_HM.Controls.Add(this.labelControl33);
            this.gcO_HM.Controls.Add(this.simpleButton15);
            this.gcO_HM.Location = new System.Drawing.Point(332, 540);
            this.gcO_HM.Name = "gcO_HM";
            this.gcO_HM.ShowCaption = false;
            this.gcO_HM.Size = new System.Drawing.Size(328, 145);
            this.gcO_HM.TabIndex = 54;
            this.gcO_HM.Text = "Properties";
            this.gcO_HM.Visible = false;
            // 
            // cHMcm
            // 
            this.cHMcm.EditValue = true;
            this.cHMcm.Location = new System.Drawing.Point(118, 112);
            this.cHMcm.Name = "cHMcm";
            this.cHMcm.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cHMcm.Properties.Appearance.Options.UseFont = true;
            this.cHMcm.Properties.Caption = "";
            this.cHMcm.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cHMcm.Size = new System.Drawing.Size(19, 19);
            this.cHMcm.TabIndex = 127;
            this.cHMcm.CheckedChanged += new System.EventHandler(this.tO_HM_name_TextChanged);
            // 
            // labelControl150
            // 
            this.labelControl150.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl150.Appearance.Options.UseFont = true;
            this.labelControl150.Appearance.Options.UseTextOptions = true;
            this.labelControl150.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl150.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl150.Location = new System.Drawing.Point(21, 114);
            this.labelControl150.Name = "labelControl150";
            this.labelControl150.Size = new System.Drawing.Size(94, 13);
            this.labelControl150.TabIndex = 128;
            this.labelControl150.Text = "Clear on send:";
            // 
            // labelControl37
            // 
            this.labelControl37.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl37.Appearance.Options.UseFont = true;
            this.labelControl37.Appearance.Options.UseTextOptions = true;
            this.labelControl37.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl37.Location = new System.Drawing.Point(18, 5);
            this.labelControl37.Name = "labelControl37";
            this.labelControl37.Size = new System.Drawing.Size(54, 13);
            this.labelControl37.TabIndex = 63;
            this.labelControl37.Text = "Hour Meter";
            // 
            // labelControl36
            // 
            this.labelControl36.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl36.Appearance.Options.UseFont = true;
            this.labelControl36.Appearance.Options.UseTextOptions = true;
            this.labelControl36.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl36.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl36.Location = new System.Drawing.Point(35, 35);
            this.labelControl36.Name = "labelControl36";
            this.labelControl36.Size = new System.Drawing.Size(80, 13);
            this.labelControl36.TabIndex = 62;
            this.labelControl36.Text = "Name:";
            // 
            // tO_HM_name
            // 
            this.tO_HM_name.Location = new System.Drawing.Point(120, 32);
            this.tO_HM_name.Name = "tO_HM_name";
            this.tO_HM_name.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tO_HM_name.Properties.Appearance.Options.UseFont = true;
            this.tO_HM_name.Size = new System.Drawing.Size(72, 20);
            this.tO_HM_name.TabIndex = 61;
            this.tO_HM_name.TextChanged += new System.EventHandler(this.tO_HM_name_TextChanged);
            // 
            // lO_HM_offT
            // 
            this.lO_HM_offT.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lO_HM_offT.Appearance.Options.UseFont = true;
            this.lO_HM_offT.Location = new System.Drawing.Point(121, 95);
            this.lO_HM_offT.Name = "lO_HM_offT";
            this.lO_HM_offT.Size = new System.Drawing.Size(44, 13);
            this.lO_HM_offT.TabIndex = 56;
            this.lO_HM_offT.Text = "68:00:00";
            this.lO_HM_offT.ToolTip = "[HH:MM:SS]";
            // 
            // lO_HM_onT
            // 
            this.lO_HM_onT.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lO_HM_onT.Appearance.Options.UseFont = true;
            this.lO_HM_onT.Location = new System.Drawing.Point(120, 76);
            this.lO_HM_onT.Name = "lO_HM_onT";
            this.lO_HM_onT.Size = new System.Drawing.Size(83, 13);
            this.lO_HM_onT.TabIndex = 55;
            this.lO_HM_onT.Text = "328:05:02 - 96%";
            this.lO_HM_onT.ToolTip = "[HH:MM:SS] - Up/(Up+Down)";
            // 
            // lO_HM_clT
            // 
            this.lO_HM_clT.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lO_HM_clT.Appearance.Options.UseFont = true;
            this.lO_HM_clT.Location = new System.Drawing.Point(120, 57);
            this.lO_HM_clT.Name = "lO_HM_clT";
            this.lO_HM_clT.Size = new System.Drawing.Size(103, 13);
            this.lO_HM_clT.TabIndex = 54;
            this.lO_HM_clT.Text = "01.01.2000 10:00:00";
            // 
            // labelControl35
            // 
            this.labelControl35.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl35.Appearance.Options.UseFont = true;
            this.labelControl35.Appearance.Options.UseTextOptions = true;
            this.labelControl35.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl35.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl35.Location = new System.Drawing.Point(28, 95);
            this.labelControl35.Name = "labelControl35";
            this.labelControl35.Size = new System.Drawing.Size(87, 13);
            this.labelControl35.TabIndex = 53;
            this.labelControl35.Text = "Down Time:";
            // 
            // labelControl34
            // 
            this.labelControl34.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl34.Appearance.Options.UseFont = true;
            this.labelControl34.Appearance.Options.UseTextOptions = true;
            this.labelControl34.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl34.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl34.Location = new System.Drawing.Point(28, 76);
            this.labelControl34.Name = "labelControl34";
            this.labelControl34.Size = new System.Drawing.Size(86, 13);
            this.labelControl34.TabIndex = 52;
            this.labelControl34.Text = "Up Time:";
            // 
            // labelControl33
            // 
            this.labelControl33.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl33.Appearance.Options.UseFont = true;
            this.labelControl33.Appearance.Options.UseTextOptions = true;
            this.labelControl33.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl33.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl33.Location = new System.Drawing.Point(35, 57);
            this.labelControl33.Name = "labelControl33";
            this.labelControl33.Size = new System.Drawing.Size(80, 13);
            this.labelControl33.TabIndex = 51;
            this.labelControl33.Text = "Cleared:";
            // 
            // simpleButton15
            // 
            this.simpleButton15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton15.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton15.Appearance.Options.UseFont = true;
            this.simpleButton15.Location = new System.Drawing.Point(277, 5);
            this.simpleButton15.Name = "simpleButton15";
            this.simpleButton15.Size = new System.Drawing.Size(46, 20);
            this.simpleButton15.TabIndex = 19;
            this.simpleButton15.Text = "Delete";
            this.simpleButton15.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gcI_TIM
            // 
            this.gcI_TIM.Controls.Add(this.labelControl153);
            this.gcI_TIM.Controls.Add(this.cI_TIM_rr);
            this.gcI_TIM.Controls.Add(this.rgI_TIM_L);
            this.gcI_TIM.Controls.Add(this.cI_TIM_D);
            this.gcI_TIM.Controls.Add(this.labelControl40);
            this.gcI_TIM.Controls.Add(this.cI_TIM_R);
            this.gcI_TIM.Controls.Add(this.simpleButton16);
            this.gcI_TIM.Location = new System.Drawing.Point(266, 3);
            this.gcI_TIM.Name = "gcI_TIM";
            this.gcI_TIM.ShowCaption = false;
            this.gcI_TIM.Size = new System.Drawing.Size(329, 89);
            this.gcI_TIM.TabIndex = 55;
            this.gcI_TIM.Text = "Properties";
            this.gcI_TIM.Visible = false;
            // 
            // labelControl153
            // 
            this.labelControl153.Appearance.Options.UseTextOptions = true;
            this.labelControl153.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl153.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl153.Location = new System.Drawing.Point(5, 64);
            this.labelControl153.Name = "labelControl153";
            this.labelControl153.Size = new System.Drawing.Size(94, 13);
            this.labelControl153.TabIndex = 56;
            this.labelControl153.Text = "Repeat every:";
            // 
            // cI_TIM_rr
            // 
            this.cI_TIM_rr.EditValue = "second";
            this.cI_TIM_rr.Location = new System.Drawing.Point(108, 61);
            this.cI_TIM_rr.Name = "cI_TIM_rr";
            this.cI_TIM_rr.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_TIM_rr.Properties.Appearance.Options.UseFont = true;
            this.cI_TIM_rr.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cI_TIM_rr.Properties.Items.AddRange(new object[] {
            "second",
            "minute",
            "15 minutes",
            "hour",
            "day",
            "week",
            "month",
            "3 months",
            "year"});
            this.cI_TIM_rr.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cI_TIM_rr.Size = new System.Drawing.Size(165, 20);
            this.cI_TIM_rr.TabIndex = 55;
            this.cI_TIM_rr.EditValueChanged += new System.EventHandler(this.cI_TIM_D_EditValueChanged);
            // 
            // rgI_TIM_L
            // 
            this.rgI_TIM_L.EditValue = 0;
            this.rgI_TIM_L.Location = new System.Drawing.Point(108, 31);
            this.rgI_TIM_L.Name = "rgI_TIM_L";
            this.rgI_TIM_L.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgI_TIM_L.Properties.Appearance.Options.UseFont = true;
            this.rgI_TIM_L.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Level"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Pulse")});
            this.rgI_TIM_L.Size = new System.Drawing.Size(165, 24);
            this.rgI_TIM_L.TabIndex = 30;
            this.rgI_TIM_L.EditValueChanged += new System.EventHandler(this.cI_TIM_D_EditValueChanged);
            // 
            // cI_TIM_D
            // 
            this.cI_TIM_D.EditValue = null;
            this.cI_TIM_D.Location = new System.Drawing.Point(108, 5);
            this.cI_TIM_D.Name = "cI_TIM_D";
            this.cI_TIM_D.Properties.AutoHeight = false;
            this.cI_TIM_D.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cI_TIM_D.Properties.CalendarTimeProperties.AutoHeight = false;
            this.cI_TIM_D.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.cI_TIM_D.Properties.CalendarTimeProperties.Mask.EditMask = null;
            this.cI_TIM_D.Properties.CalendarTimeProperties.Mask.IgnoreMaskBlank = false;
            this.cI_TIM_D.Properties.CalendarTimeProperties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.cI_TIM_D.Properties.CalendarTimeProperties.Mask.SaveLiteral = false;
            this.cI_TIM_D.Properties.CalendarTimeProperties.Mask.ShowPlaceHolders = false;
            this.cI_TIM_D.Properties.CalendarTimeProperties.NullValuePrompt = null;
            this.cI_TIM_D.Properties.DisplayFormat.FormatString = "F";
            this.cI_TIM_D.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.cI_TIM_D.Properties.EditFormat.FormatString = "F";
            this.cI_TIM_D.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.cI_TIM_D.Properties.Mask.EditMask = "";
            this.cI_TIM_D.Properties.Mask.IgnoreMaskBlank = false;
            this.cI_TIM_D.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.cI_TIM_D.Properties.Mask.SaveLiteral = false;
            this.cI_TIM_D.Properties.Mask.ShowPlaceHolders = false;
            this.cI_TIM_D.Properties.MaxValue = new System.DateTime(2099, 12, 24, 0, 0, 0, 0);
            this.cI_TIM_D.Properties.MinValue = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.cI_TIM_D.Properties.NullValuePrompt = null;
            this.cI_TIM_D.Size = new System.Drawing.Size(165, 20);
            this.cI_TIM_D.TabIndex = 11;
            this.cI_TIM_D.ToolTip = "Start time of the download archive.";
            this.cI_TIM_D.EditValueChanged += new System.EventHandler(this.cI_TIM_D_EditValueChanged);
            // 
            // labelControl40
            // 
            this.labelControl40.Appearance.Options.UseTextOptions = true;
            this.labelControl40.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl40.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl40.Location = new System.Drawing.Point(10, 8);
            this.labelControl40.Name = "labelControl40";
            this.labelControl40.Size = new System.Drawing.Size(52, 13);
            this.labelControl40.TabIndex = 7;
            this.labelControl40.Text = "Time";
            // 
            // cI_TIM_R
            // 
            this.cI_TIM_R.EditValue = ">";
            this.cI_TIM_R.Location = new System.Drawing.Point(68, 5);
            this.cI_TIM_R.Name = "cI_TIM_R";
            this.cI_TIM_R.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cI_TIM_R.Properties.Items.AddRange(new object[] {
            ">",
            "<"});
            this.cI_TIM_R.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cI_TIM_R.Size = new System.Drawing.Size(34, 20);
            this.cI_TIM_R.TabIndex = 6;
            this.cI_TIM_R.EditValueChanged += new System.EventHandler(this.cI_TIM_D_EditValueChanged);
            // 
            // simpleButton16
            // 
            this.simpleButton16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton16.Location = new System.Drawing.Point(278, 5);
            this.simpleButton16.Name = "simpleButton16";
            this.simpleButton16.Size = new System.Drawing.Size(46, 20);
            this.simpleButton16.TabIndex = 1;
            this.simpleButton16.Text = "Delete";
            this.simpleButton16.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gcO_TIM
            // 
            this.gcO_TIM.Controls.Add(this.cO_TIMr);
            this.gcO_TIM.Controls.Add(this.labelControl152);
            this.gcO_TIM.Controls.Add(this.cO_TIMp);
            this.gcO_TIM.Controls.Add(this.labelControl151);
            this.gcO_TIM.Controls.Add(this.labelControl57);
            this.gcO_TIM.Controls.Add(this.rgO_TIMc);
            this.gcO_TIM.Controls.Add(this.labelControl55);
            this.gcO_TIM.Controls.Add(this.labelControl56);
            this.gcO_TIM.Controls.Add(this.labelControl58);
            this.gcO_TIM.Controls.Add(this.cO_TIM);
            this.gcO_TIM.Controls.Add(this.labelControl59);
            this.gcO_TIM.Controls.Add(this.seDelayTIM);
            this.gcO_TIM.Controls.Add(this.rgO_TIMi);
            this.gcO_TIM.Controls.Add(this.simpleButton17);
            this.gcO_TIM.Location = new System.Drawing.Point(20, 839);
            this.gcO_TIM.Name = "gcO_TIM";
            this.gcO_TIM.ShowCaption = false;
            this.gcO_TIM.Size = new System.Drawing.Size(370, 142);
            this.gcO_TIM.TabIndex = 56;
            this.gcO_TIM.Text = "Properties";
            this.gcO_TIM.Visible = false;
            // 
            // cO_TIMr
            // 
            this.cO_TIMr.Location = new System.Drawing.Point(348, 78);
            this.cO_TIMr.Name = "cO_TIMr";
            this.cO_TIMr.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_TIMr.Properties.Appearance.Options.UseFont = true;
            this.cO_TIMr.Properties.Caption = "";
            this.cO_TIMr.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cO_TIMr.Size = new System.Drawing.Size(19, 19);
            this.cO_TIMr.TabIndex = 131;
            this.cO_TIMr.Visible = false;
            this.cO_TIMr.EditValueChanged += new System.EventHandler(this.cO_TIM_SelectedIndexChanged);
            // 
            // labelControl152
            // 
            this.labelControl152.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl152.Appearance.Options.UseFont = true;
            this.labelControl152.Appearance.Options.UseTextOptions = true;
            this.labelControl152.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl152.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl152.Location = new System.Drawing.Point(243, 80);
            this.labelControl152.Name = "labelControl152";
            this.labelControl152.Size = new System.Drawing.Size(102, 13);
            this.labelControl152.TabIndex = 132;
            this.labelControl152.Text = "Reset on send:";
            this.labelControl152.Visible = false;
            // 
            // cO_TIMp
            // 
            this.cO_TIMp.Location = new System.Drawing.Point(348, 54);
            this.cO_TIMp.Name = "cO_TIMp";
            this.cO_TIMp.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_TIMp.Properties.Appearance.Options.UseFont = true;
            this.cO_TIMp.Properties.Caption = "";
            this.cO_TIMp.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cO_TIMp.Size = new System.Drawing.Size(19, 19);
            this.cO_TIMp.TabIndex = 129;
            this.cO_TIMp.Visible = false;
            this.cO_TIMp.EditValueChanged += new System.EventHandler(this.cO_TIM_SelectedIndexChanged);
            // 
            // labelControl151
            // 
            this.labelControl151.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl151.Appearance.Options.UseFont = true;
            this.labelControl151.Appearance.Options.UseTextOptions = true;
            this.labelControl151.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl151.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl151.Location = new System.Drawing.Point(243, 56);
            this.labelControl151.Name = "labelControl151";
            this.labelControl151.Size = new System.Drawing.Size(102, 13);
            this.labelControl151.TabIndex = 130;
            this.labelControl151.Text = "Persistent:";
            this.labelControl151.Visible = false;
            // 
            // labelControl57
            // 
            this.labelControl57.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl57.Appearance.Options.UseFont = true;
            this.labelControl57.Appearance.Options.UseTextOptions = true;
            this.labelControl57.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl57.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl57.Location = new System.Drawing.Point(18, 86);
            this.labelControl57.Name = "labelControl57";
            this.labelControl57.Size = new System.Drawing.Size(70, 13);
            this.labelControl57.TabIndex = 41;
            this.labelControl57.Text = "Control:";
            // 
            // rgO_TIMc
            // 
            this.rgO_TIMc.EditValue = true;
            this.rgO_TIMc.Location = new System.Drawing.Point(94, 78);
            this.rgO_TIMc.Name = "rgO_TIMc";
            this.rgO_TIMc.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgO_TIMc.Properties.Appearance.Options.UseFont = true;
            this.rgO_TIMc.Properties.Columns = 2;
            this.rgO_TIMc.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "1"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "0->1")});
            this.rgO_TIMc.Size = new System.Drawing.Size(140, 23);
            this.rgO_TIMc.TabIndex = 40;
            this.rgO_TIMc.SelectedIndexChanged += new System.EventHandler(this.cO_TIM_SelectedIndexChanged);
            // 
            // labelControl55
            // 
            this.labelControl55.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl55.Appearance.Options.UseFont = true;
            this.labelControl55.Appearance.Options.UseTextOptions = true;
            this.labelControl55.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl55.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl55.Location = new System.Drawing.Point(5, 110);
            this.labelControl55.Name = "labelControl55";
            this.labelControl55.Size = new System.Drawing.Size(83, 13);
            this.labelControl55.TabIndex = 39;
            this.labelControl55.Text = "Pulse Width:";
            // 
            // labelControl56
            // 
            this.labelControl56.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl56.Appearance.Options.UseFont = true;
            this.labelControl56.Appearance.Options.UseTextOptions = true;
            this.labelControl56.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl56.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl56.Location = new System.Drawing.Point(5, 26);
            this.labelControl56.Name = "labelControl56";
            this.labelControl56.Size = new System.Drawing.Size(83, 13);
            this.labelControl56.TabIndex = 38;
            this.labelControl56.Text = "Variable:";
            // 
            // labelControl58
            // 
            this.labelControl58.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl58.Appearance.Options.UseFont = true;
            this.labelControl58.Appearance.Options.UseTextOptions = true;
            this.labelControl58.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl58.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl58.Location = new System.Drawing.Point(18, 56);
            this.labelControl58.Name = "labelControl58";
            this.labelControl58.Size = new System.Drawing.Size(70, 13);
            this.labelControl58.TabIndex = 36;
            this.labelControl58.Text = "Polarity:";
            // 
            // cO_TIM
            // 
            this.cO_TIM.EditValue = "";
            this.cO_TIM.Location = new System.Drawing.Point(94, 23);
            this.cO_TIM.Name = "cO_TIM";
            this.cO_TIM.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_TIM.Properties.Appearance.Options.UseFont = true;
            this.cO_TIM.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_TIM.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_TIM.Size = new System.Drawing.Size(140, 20);
            this.cO_TIM.TabIndex = 33;
            this.cO_TIM.SelectedIndexChanged += new System.EventHandler(this.cO_TIM_SelectedIndexChanged);
            // 
            // labelControl59
            // 
            this.labelControl59.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl59.Appearance.Options.UseFont = true;
            this.labelControl59.Location = new System.Drawing.Point(170, 110);
            this.labelControl59.Name = "labelControl59";
            this.labelControl59.Size = new System.Drawing.Size(5, 13);
            this.labelControl59.TabIndex = 4;
            this.labelControl59.Text = "s";
            // 
            // seDelayTIM
            // 
            this.seDelayTIM.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDelayTIM.Enabled = false;
            this.seDelayTIM.Location = new System.Drawing.Point(94, 107);
            this.seDelayTIM.Name = "seDelayTIM";
            this.seDelayTIM.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seDelayTIM.Properties.Appearance.Options.UseFont = true;
            this.seDelayTIM.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seDelayTIM.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.seDelayTIM.Properties.MaxValue = new decimal(new int[] {
            10800,
            0,
            0,
            0});
            this.seDelayTIM.Size = new System.Drawing.Size(70, 20);
            this.seDelayTIM.TabIndex = 3;
            this.seDelayTIM.EditValueChanged += new System.EventHandler(this.cO_TIM_SelectedIndexChanged);
            // 
            // rgO_TIMi
            // 
            this.rgO_TIMi.EditValue = true;
            this.rgO_TIMi.Location = new System.Drawing.Point(94, 49);
            this.rgO_TIMi.Name = "rgO_TIMi";
            this.rgO_TIMi.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgO_TIMi.Properties.Appearance.Options.UseFont = true;
            this.rgO_TIMi.Properties.Columns = 2;
            this.rgO_TIMi.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Direct"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Inverted")});
            this.rgO_TIMi.Size = new System.Drawing.Size(140, 23);
            this.rgO_TIMi.TabIndex = 1;
            this.rgO_TIMi.SelectedIndexChanged += new System.EventHandler(this.cO_TIM_SelectedIndexChanged);
            // 
            // simpleButton17
            // 
            this.simpleButton17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton17.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton17.Appearance.Options.UseFont = true;
            this.simpleButton17.Location = new System.Drawing.Point(319, 5);
            this.simpleButton17.Name = "simpleButton17";
            this.simpleButton17.Size = new System.Drawing.Size(46, 20);
            this.simpleButton17.TabIndex = 5;
            this.simpleButton17.Text = "Delete";
            this.simpleButton17.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gcI_VAR
            // 
            this.gcI_VAR.Controls.Add(this.labelControl60);
            this.gcI_VAR.Controls.Add(this.cI_VAR);
            this.gcI_VAR.Controls.Add(this.labelControl61);
            this.gcI_VAR.Controls.Add(this.labelControl62);
            this.gcI_VAR.Controls.Add(this.seDelayVARI);
            this.gcI_VAR.Controls.Add(this.rgI_VARi);
            this.gcI_VAR.Controls.Add(this.simpleButton18);
            this.gcI_VAR.Location = new System.Drawing.Point(671, 693);
            this.gcI_VAR.Name = "gcI_VAR";
            this.gcI_VAR.ShowCaption = false;
            this.gcI_VAR.Size = new System.Drawing.Size(328, 142);
            this.gcI_VAR.TabIndex = 57;
            this.gcI_VAR.Text = "Properties";
            this.gcI_VAR.Visible = false;
            // 
            // labelControl60
            // 
            this.labelControl60.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl60.Appearance.Options.UseFont = true;
            this.labelControl60.Appearance.Options.UseTextOptions = true;
            this.labelControl60.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl60.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl60.Location = new System.Drawing.Point(5, 81);
            this.labelControl60.Name = "labelControl60";
            this.labelControl60.Size = new System.Drawing.Size(68, 13);
            this.labelControl60.TabIndex = 54;
            this.labelControl60.Text = "Blocking Time:";
            // 
            // cI_VAR
            // 
            this.cI_VAR.EditValue = "";
            this.cI_VAR.Location = new System.Drawing.Point(5, 23);
            this.cI_VAR.Name = "cI_VAR";
            this.cI_VAR.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_VAR.Properties.Appearance.Options.UseFont = true;
            this.cI_VAR.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cI_VAR.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cI_VAR.Size = new System.Drawing.Size(140, 20);
            this.cI_VAR.TabIndex = 34;
            this.cI_VAR.SelectedIndexChanged += new System.EventHandler(this.cI_VAR_SelectedIndexChanged);
            // 
            // labelControl61
            // 
            this.labelControl61.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl61.Appearance.Options.UseFont = true;
            this.labelControl61.Location = new System.Drawing.Point(7, 5);
            this.labelControl61.Name = "labelControl61";
            this.labelControl61.Size = new System.Drawing.Size(71, 13);
            this.labelControl61.TabIndex = 28;
            this.labelControl61.Text = "Variable Input:";
            // 
            // labelControl62
            // 
            this.labelControl62.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl62.Appearance.Options.UseFont = true;
            this.labelControl62.Location = new System.Drawing.Point(151, 81);
            this.labelControl62.Name = "labelControl62";
            this.labelControl62.Size = new System.Drawing.Size(5, 13);
            this.labelControl62.TabIndex = 4;
            this.labelControl62.Text = "s";
            // 
            // seDelayVARI
            // 
            this.seDelayVARI.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDelayVARI.Location = new System.Drawing.Point(75, 78);
            this.seDelayVARI.Name = "seDelayVARI";
            this.seDelayVARI.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seDelayVARI.Properties.Appearance.Options.UseFont = true;
            this.seDelayVARI.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seDelayVARI.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.seDelayVARI.Properties.MaxValue = new decimal(new int[] {
            10800,
            0,
            0,
            0});
            this.seDelayVARI.Size = new System.Drawing.Size(70, 20);
            this.seDelayVARI.TabIndex = 3;
            this.seDelayVARI.EditValueChanged += new System.EventHandler(this.cI_VAR_SelectedIndexChanged);
            // 
            // rgI_VARi
            // 
            this.rgI_VARi.EditValue = true;
            this.rgI_VARi.Location = new System.Drawing.Point(5, 49);
            this.rgI_VARi.Name = "rgI_VARi";
            this.rgI_VARi.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgI_VARi.Properties.Appearance.Options.UseFont = true;
        }
    }
}
