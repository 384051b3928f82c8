using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraPrinting;
using System.Windows.Forms;
namespace QUADETOR.GUILib
{
    public partial class C_IO_Item : DevExpress.XtraEditors.XtraUserControl
    {

        private void InitializeComponentPart3()
        {

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_IO_Item));
            this.rgO_RTCi.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Pulse per Minute (PPM)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Pulse Per Second (PPS)")});
            this.rgO_RTCi.Size = new System.Drawing.Size(140, 43);
            this.rgO_RTCi.TabIndex = 1;
            (this.rgO_RTCi as DevExpress.XtraEditors.RadioGroup).SelectedIndexChanged += new System.EventHandler(this.rgO_RTC_SelectedIndexChanged);
            // 
            // simpleButton3
            // 
            this.simpleButton3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.simpleButton3.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton3.Appearance.Options.UseFont = true;
            this.simpleButton3.Location = new System.Drawing.Point(277, 5);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(46, 20);
            this.simpleButton3.TabIndex = 2;
            this.simpleButton3.Text = "Delete";
            (this.simpleButton3 as DevExpress.XtraEditors.SimpleButton).Click += new System.EventHandler(this.bDel1_Click);
            // 
            // rgO_RTC
            // 
            this.rgO_RTC.EditValue = 0;
            this.rgO_RTC.Location = new System.Drawing.Point(5, 5);
            this.rgO_RTC.Name = "rgO_RTC";
            this.rgO_RTC.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgO_RTC.Properties.Appearance.Options.UseFont = true;
            this.rgO_RTC.Properties.Columns = 2;
            this.rgO_RTC.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "DI1"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "DI2"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "DI3"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(3, "DI4")});
            this.rgO_RTC.Size = new System.Drawing.Size(140, 42);
            this.rgO_RTC.TabIndex = 0;
            (this.rgO_RTC as DevExpress.XtraEditors.RadioGroup).SelectedIndexChanged += new System.EventHandler(this.rgO_RTC_SelectedIndexChanged);
            // 
            // gcC_del
            // 
            this.gcC_del.Controls.Add(this.simpleButton4);
            this.gcC_del.Location = new System.Drawing.Point(100, 334);
            this.gcC_del.Name = "gcC_del";
            this.gcC_del.ShowCaption = false;
            this.gcC_del.Size = new System.Drawing.Size(140, 61);
            this.gcC_del.TabIndex = 9;
            this.gcC_del.Text = "Properties";
            this.gcC_del.Visible = false;
            // 
            // simpleButton4
            // 
            this.simpleButton4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.simpleButton4.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton4.Appearance.Options.UseFont = true;
            this.simpleButton4.Location = new System.Drawing.Point(89, 5);
            this.simpleButton4.Name = "simpleButton4";
            this.simpleButton4.Size = new System.Drawing.Size(46, 20);
            this.simpleButton4.TabIndex = 19;
            this.simpleButton4.Text = "Delete";
            (this.simpleButton4 as DevExpress.XtraEditors.SimpleButton).Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gcO_PPM
            // 
            this.gcO_PPM.Controls.Add(this.cO_PPM);
            this.gcO_PPM.Controls.Add(this.lblDOPPM);
            this.gcO_PPM.Controls.Add(this.lblTimesynchroPuls);
            this.gcO_PPM.Controls.Add(this.rgO_PPMi);
            this.gcO_PPM.Controls.Add(this.simpleButton5);
            this.gcO_PPM.Location = new System.Drawing.Point(671, 247);
            this.gcO_PPM.Name = "gcO_PPM";
            this.gcO_PPM.ShowCaption = false;
            this.gcO_PPM.Size = new System.Drawing.Size(328, 137);
            this.gcO_PPM.TabIndex = 10;
            this.gcO_PPM.Text = "Properties";
            this.gcO_PPM.Visible = false;
            // 
            // cO_PPM
            // 
            this.cO_PPM.EditValue = "";
            this.cO_PPM.Location = new System.Drawing.Point(5, 22);
            this.cO_PPM.Name = "cO_PPM";
            this.cO_PPM.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_PPM.Properties.Appearance.Options.UseFont = true;
            this.cO_PPM.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_PPM.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_PPM.Size = new System.Drawing.Size(147, 20);
            this.cO_PPM.TabIndex = 35;
            this.cO_PPM.SelectedIndexChanged += new System.EventHandler(this.rgO_PPM_SelectedIndexChanged);
            // 
            // lblDOPPM
            // 
            this.lblDOPPM.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDOPPM.Appearance.Options.UseFont = true;
            this.lblDOPPM.Location = new System.Drawing.Point(7, 5);
            this.lblDOPPM.Name = "lblDOPPM";
            this.lblDOPPM.Size = new System.Drawing.Size(70, 13);
            this.lblDOPPM.TabIndex = 23;
            this.lblDOPPM.Text = "Digital Output:";
            // 
            // lblTimesynchroPuls
            // 
            this.lblTimesynchroPuls.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTimesynchroPuls.Appearance.Options.UseFont = true;
            this.lblTimesynchroPuls.Location = new System.Drawing.Point(7, 48);
            this.lblTimesynchroPuls.Name = "lblTimesynchroPuls";
            this.lblTimesynchroPuls.Size = new System.Drawing.Size(132, 13);
            this.lblTimesynchroPuls.TabIndex = 22;
            this.lblTimesynchroPuls.Text = "Time synchronization pulse:";
            // 
            // rgO_PPMi
            // 
            this.rgO_PPMi.EditValue = true;
            this.rgO_PPMi.Location = new System.Drawing.Point(5, 65);
            this.rgO_PPMi.Name = "rgO_PPMi";
            this.rgO_PPMi.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgO_PPMi.Properties.Appearance.Options.UseFont = true;
            this.rgO_PPMi.Properties.Columns = 1;
            this.rgO_PPMi.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Pulse Per Minute (PPM)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Pulse Per Second (PPS)")});
            this.rgO_PPMi.Size = new System.Drawing.Size(147, 40);
            this.rgO_PPMi.TabIndex = 21;
            this.rgO_PPMi.SelectedIndexChanged += new System.EventHandler(this.rgO_PPM_SelectedIndexChanged);
            // 
            // simpleButton5
            // 
            this.simpleButton5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.simpleButton5.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton5.Appearance.Options.UseFont = true;
            this.simpleButton5.Location = new System.Drawing.Point(277, 5);
            this.simpleButton5.Name = "simpleButton5";
            this.simpleButton5.Size = new System.Drawing.Size(46, 20);
            this.simpleButton5.TabIndex = 18;
            this.simpleButton5.Text = "Delete";
            (this.simpleButton5 as DevExpress.XtraEditors.SimpleButton).Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gcO_GO
            // 
            this.gcO_GO.Controls.Add(this.lGOMemory);
            this.gcO_GO.Controls.Add(this.lGOMemory1);
            this.gcO_GO.Controls.Add(this.cO_GOFilter);
            this.gcO_GO.Controls.Add(this.lsppsps);
            this.gcO_GO.Controls.Add(this.lsps);
            this.gcO_GO.Controls.Add(this.rgO_GO);
            this.gcO_GO.Controls.Add(this.sO_Sps);
            this.gcO_GO.Controls.Add(this.lSampler);
            this.gcO_GO.Controls.Add(this.rgO_GOtyp);
            this.gcO_GO.Controls.Add(this.teGO);
            this.gcO_GO.Controls.Add(this.labelControl146);
            this.gcO_GO.Controls.Add(this.labelControl144);
            this.gcO_GO.Controls.Add(this.rgO_End);
            this.gcO_GO.Controls.Add(this.rgO_Start);
            this.gcO_GO.Controls.Add(this.pbOscilogram);
            this.gcO_GO.Controls.Add(this.lblCurrent);
            this.gcO_GO.Controls.Add(this.lblVoltage);
            this.gcO_GO.Controls.Add(this.lblsPre);
            this.gcO_GO.Controls.Add(this.sePreTrigger);
            this.gcO_GO.Controls.Add(this.lblsPost);
            this.gcO_GO.Controls.Add(this.sePostTrigger);
            this.gcO_GO.Controls.Add(this.clO_GOi);
            this.gcO_GO.Controls.Add(this.clO_GO);
            this.gcO_GO.Controls.Add(this.simpleButton6);
            this.gcO_GO.Location = new System.Drawing.Point(671, 98);
            this.gcO_GO.Name = "gcO_GO";
            this.gcO_GO.ShowCaption = false;
            this.gcO_GO.Size = new System.Drawing.Size(616, 142);
            this.gcO_GO.TabIndex = 11;
            this.gcO_GO.Text = "Properties";
            this.gcO_GO.Visible = false;
            // 
            // cO_GOFilter
            // 
            this.cO_GOFilter.Location = new System.Drawing.Point(342, 3);
            this.cO_GOFilter.Name = "cO_GOFilter";
            this.cO_GOFilter.Properties.Caption = "Filter:";
            this.cO_GOFilter.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cO_GOFilter.Size = new System.Drawing.Size(74, 19);
            this.cO_GOFilter.TabIndex = 96;
            this.cO_GOFilter.EditValueChanged += new System.EventHandler(this.cO_GOFilter_EditValueChanged);
            // 
            // lsppsps
            // 
            this.lsppsps.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lsppsps.Appearance.Options.UseFont = true;
            this.lsppsps.Location = new System.Drawing.Point(236, 5);
            this.lsppsps.Name = "lsppsps";
            this.lsppsps.Size = new System.Drawing.Size(47, 13);
            this.lsppsps.TabIndex = 95;
            this.lsppsps.Text = "spp / sps:";
            // 
            // lsps
            // 
            this.lsps.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lsps.Appearance.Options.UseFont = true;
            this.lsps.Location = new System.Drawing.Point(366, 55);
            this.lsps.Name = "lsps";
            this.lsps.Size = new System.Drawing.Size(39, 13);
            this.lsps.TabIndex = 94;
            this.lsps.Text = "Hz (sps)";
            // 
            // rgO_GO
            // 
            this.rgO_GO.EditValue = 1;
            this.rgO_GO.Location = new System.Drawing.Point(236, 24);
            this.rgO_GO.Name = "rgO_GO";
            this.rgO_GO.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgO_GO.Properties.Appearance.Options.UseFont = true;
            this.rgO_GO.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "128"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "64"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(4, "32"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(8, "16")});
            this.rgO_GO.Size = new System.Drawing.Size(181, 26);
            this.rgO_GO.TabIndex = 93;
            this.rgO_GO.SelectedIndexChanged += new System.EventHandler(this.rgO_GO_SelectedIndexChanged);
            // 
            // sO_Sps
            // 
            this.sO_Sps.EditValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.sO_Sps.Enabled = false;
            this.sO_Sps.Location = new System.Drawing.Point(236, 52);
            this.sO_Sps.Name = "sO_Sps";
            this.sO_Sps.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sO_Sps.Properties.DisplayFormat.FormatString = "0";
            this.sO_Sps.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.sO_Sps.Properties.EditFormat.FormatString = "0";
            this.sO_Sps.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.sO_Sps.Properties.Mask.EditMask = "#######0";
            this.sO_Sps.Properties.MaxValue = new decimal(new int[] {
            14400,
            0,
            0,
            0});
            this.sO_Sps.Properties.MinValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.sO_Sps.Size = new System.Drawing.Size(124, 20);
            this.sO_Sps.TabIndex = 92;
            this.sO_Sps.EditValueChanged += new System.EventHandler(this.sO_Sps_EditValueChanged);
            // 
            // lSampler
            // 
            this.lSampler.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lSampler.Appearance.Options.UseFont = true;
            this.lSampler.Location = new System.Drawing.Point(128, 5);
            this.lSampler.Name = "lSampler";
            this.lSampler.Size = new System.Drawing.Size(72, 13);
            this.lSampler.TabIndex = 90;
            this.lSampler.Text = "Sampling Rate:";
            // 
            // rgO_GOtyp
            // 
            this.rgO_GOtyp.EditValue = 1;
            this.rgO_GOtyp.Location = new System.Drawing.Point(128, 24);
            this.rgO_GOtyp.Name = "rgO_GOtyp";
            this.rgO_GOtyp.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgO_GOtyp.Properties.Appearance.Options.UseFont = true;
            this.rgO_GOtyp.Properties.Columns = 1;
            this.rgO_GOtyp.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Adaptive"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Fixed")});
            this.rgO_GOtyp.Size = new System.Drawing.Size(102, 48);
            this.rgO_GOtyp.TabIndex = 89;
            this.rgO_GOtyp.EditValueChanged += new System.EventHandler(this.rgO_GOtyp_EditValueChanged);
            // 
            // teGO
            // 
            this.teGO.Location = new System.Drawing.Point(97, 3);
            this.teGO.Name = "teGO";
            this.teGO.Properties.ReadOnly = true;
            this.teGO.Size = new System.Drawing.Size(25, 20);
            this.teGO.TabIndex = 50;
            this.teGO.Visible = false;
            // 
            // labelControl146
            // 
            this.labelControl146.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl146.Appearance.Options.UseFont = true;
            this.labelControl146.Location = new System.Drawing.Point(341, 73);
            this.labelControl146.Name = "labelControl146";
            this.labelControl146.Size = new System.Drawing.Size(22, 13);
            this.labelControl146.TabIndex = 32;
            this.labelControl146.Text = "End:";
            // 
            // labelControl144
            // 
            this.labelControl144.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl144.Appearance.Options.UseFont = true;
            this.labelControl144.Location = new System.Drawing.Point(128, 73);
            this.labelControl144.Name = "labelControl144";
            this.labelControl144.Size = new System.Drawing.Size(28, 13);
            this.labelControl144.TabIndex = 31;
            this.labelControl144.Text = "Start:";
            // 
            // rgO_End
            // 
            this.rgO_End.EditValue = 1;
            this.rgO_End.Location = new System.Drawing.Point(341, 89);
            this.rgO_End.Name = "rgO_End";
            this.rgO_End.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgO_End.Properties.Appearance.Options.UseFont = true;
            this.rgO_End.Properties.Columns = 1;
            this.rgO_End.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "With condition"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "After")});
            this.rgO_End.Size = new System.Drawing.Size(109, 48);
            this.rgO_End.TabIndex = 30;
            this.rgO_End.EditValueChanged += new System.EventHandler(this.rgO_Start_EditValueChanged);
            // 
            // rgO_Start
            // 
            this.rgO_Start.EditValue = 1;
            this.rgO_Start.Location = new System.Drawing.Point(128, 89);
            this.rgO_Start.Name = "rgO_Start";
            this.rgO_Start.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgO_Start.Properties.Appearance.Options.UseFont = true;
            this.rgO_Start.Properties.Columns = 1;
            this.rgO_Start.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "With condition"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Before condition")});
            this.rgO_Start.Size = new System.Drawing.Size(109, 48);
            this.rgO_Start.TabIndex = 29;
            this.rgO_Start.EditValueChanged += new System.EventHandler(this.rgO_Start_EditValueChanged);
            // 
            // pbOscilogram
            // 
            this.pbOscilogram.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbOscilogram.Image = ((System.Drawing.Image)(resources.GetObject("pbOscilogram.Image")));
            this.pbOscilogram.Location = new System.Drawing.Point(527, 29);
            this.pbOscilogram.Name = "pbOscilogram";
            this.pbOscilogram.Size = new System.Drawing.Size(104, 108);
            this.pbOscilogram.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbOscilogram.TabIndex = 28;
            this.pbOscilogram.TabStop = false;
            // 
            // lblCurrent
            // 
            this.lblCurrent.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblCurrent.Appearance.Options.UseFont = true;
            this.lblCurrent.Location = new System.Drawing.Point(7, 72);
            this.lblCurrent.Name = "lblCurrent";
            this.lblCurrent.Size = new System.Drawing.Size(41, 13);
            this.lblCurrent.TabIndex = 2;
            this.lblCurrent.Text = "Current:";
            // 
            // lblVoltage
            // 
            this.lblVoltage.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblVoltage.Appearance.Options.UseFont = true;
            this.lblVoltage.Location = new System.Drawing.Point(7, 7);
            this.lblVoltage.Name = "lblVoltage";
            this.lblVoltage.Size = new System.Drawing.Size(40, 13);
            this.lblVoltage.TabIndex = 0;
            this.lblVoltage.Text = "Voltage:";
            // 
            // lblsPre
            // 
            this.lblsPre.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblsPre.Appearance.Options.UseFont = true;
            this.lblsPre.Location = new System.Drawing.Point(515, 118);
            this.lblsPre.Name = "lblsPre";
            this.lblsPre.Size = new System.Drawing.Size(5, 13);
            this.lblsPre.TabIndex = 11;
            this.lblsPre.Text = "s";
            // 
            // sePreTrigger
            // 
            this.sePreTrigger.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePreTrigger.Location = new System.Drawing.Point(244, 115);
            this.sePreTrigger.Name = "sePreTrigger";
            this.sePreTrigger.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePreTrigger.Properties.Appearance.Options.UseFont = true;
            this.sePreTrigger.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePreTrigger.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.sePreTrigger.Properties.MaxValue = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.sePreTrigger.Size = new System.Drawing.Size(65, 20);
            this.sePreTrigger.TabIndex = 10;
            this.sePreTrigger.EditValueChanged += new System.EventHandler(this.sePreTrigger_EditValueChanged);
            // 
            // lblsPost
            // 
            this.lblsPost.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblsPost.Appearance.Options.UseFont = true;
            this.lblsPost.Location = new System.Drawing.Point(315, 118);
            this.lblsPost.Name = "lblsPost";
            this.lblsPost.Size = new System.Drawing.Size(5, 13);
            this.lblsPost.TabIndex = 8;
            this.lblsPost.Text = "s";
            // 
            // sePostTrigger
            // 
            this.sePostTrigger.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePostTrigger.Location = new System.Drawing.Point(456, 115);
            this.sePostTrigger.Name = "sePostTrigger";
            this.sePostTrigger.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePostTrigger.Properties.Appearance.Options.UseFont = true;
            this.sePostTrigger.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePostTrigger.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.sePostTrigger.Properties.MaxValue = new decimal(new int[] {
            10800,
            0,
            0,
            0});
            this.sePostTrigger.Size = new System.Drawing.Size(53, 20);
            this.sePostTrigger.TabIndex = 7;
            this.sePostTrigger.EditValueChanged += new System.EventHandler(this.clO_GO_SelectedIndexChanged);
            // 
            // clO_GOi
            // 
            this.clO_GOi.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.clO_GOi.Appearance.Options.UseFont = true;
            this.clO_GOi.CheckOnClick = true;
            this.clO_GOi.ColumnWidth = 37;
            this.clO_GOi.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(0, "I1", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(1, "I2", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(2, "I3", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(3, "I4", System.Windows.Forms.CheckState.Checked)});
            this.clO_GOi.Location = new System.Drawing.Point(5, 89);
            this.clO_GOi.MultiColumn = true;
            this.clO_GOi.Name = "clO_GOi";
            this.clO_GOi.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.clO_GOi.Size = new System.Drawing.Size(117, 48);
            this.clO_GOi.TabIndex = 3;
            this.clO_GOi.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clO_GOi_ItemCheck);
            this.clO_GOi.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.clO_GO_DrawItem);
            // 
            // clO_GO
            // 
            this.clO_GO.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.clO_GO.Appearance.Options.UseFont = true;
            this.clO_GO.CheckOnClick = true;
            this.clO_GO.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(0, "U1", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(1, "U2", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(2, "U3", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(3, "U4", System.Windows.Forms.CheckState.Checked)});
            this.clO_GO.Location = new System.Drawing.Point(5, 24);
            this.clO_GO.MultiColumn = true;
            this.clO_GO.Name = "clO_GO";
            this.clO_GO.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.clO_GO.Size = new System.Drawing.Size(117, 48);
            this.clO_GO.TabIndex = 1;
            this.clO_GO.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clO_GOi_ItemCheck);
            this.clO_GO.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.clO_GO_DrawItem);
            // 
            // simpleButton6
            // 
            this.simpleButton6.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.simpleButton6.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton6.Appearance.Options.UseFont = true;
            this.simpleButton6.Location = new System.Drawing.Point(565, 5);
            this.simpleButton6.Name = "simpleButton6";
            this.simpleButton6.Size = new System.Drawing.Size(46, 20);
            this.simpleButton6.TabIndex = 12;
            this.simpleButton6.Text = "Delete";
            (this.simpleButton6 as DevExpress.XtraEditors.SimpleButton).Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gcO_DO
            // 
            this.gcO_DO.Controls.Add(this.labelControl22);
            this.gcO_DO.Controls.Add(this.labelControl17);
            this.gcO_DO.Controls.Add(this.labelControl15);
            this.gcO_DO.Controls.Add(this.labelControl11);
            this.gcO_DO.Controls.Add(this.rgO_DOc);
            this.gcO_DO.Controls.Add(this.cO_DO);
            this.gcO_DO.Controls.Add(this.lblsDO);
            this.gcO_DO.Controls.Add(this.seDelayDO);
            this.gcO_DO.Controls.Add(this.rgO_DOi);
            this.gcO_DO.Controls.Add(this.simpleButton7);
            this.gcO_DO.Controls.Add(this.pbDO);
            this.gcO_DO.Location = new System.Drawing.Point(1236, 98);
            this.gcO_DO.Name = "gcO_DO";
            this.gcO_DO.ShowCaption = false;
            this.gcO_DO.Size = new System.Drawing.Size(328, 142);
            this.gcO_DO.TabIndex = 12;
            this.gcO_DO.Text = "Properties";
            this.gcO_DO.Visible = false;
            // 
            // labelControl22
            // 
            this.labelControl22.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl22.Appearance.Options.UseFont = true;
            this.labelControl22.Appearance.Options.UseTextOptions = true;
            this.labelControl22.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl22.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl22.Location = new System.Drawing.Point(5, 110);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(83, 13);
            this.labelControl22.TabIndex = 39;
            this.labelControl22.Text = "Pulse Width:";
            // 
            // labelControl17
            // 
            this.labelControl17.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl17.Appearance.Options.UseFont = true;
            this.labelControl17.Appearance.Options.UseTextOptions = true;
            this.labelControl17.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl17.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl17.Location = new System.Drawing.Point(5, 26);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(83, 13);
            this.labelControl17.TabIndex = 38;
            this.labelControl17.Text = "Digital Output:";
            // 
            // labelControl15
            // 
            this.labelControl15.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl15.Appearance.Options.UseFont = true;
            this.labelControl15.Appearance.Options.UseTextOptions = true;
            this.labelControl15.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl15.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl15.Location = new System.Drawing.Point(18, 86);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(70, 13);
            this.labelControl15.TabIndex = 37;
            this.labelControl15.Text = "Control:";
            // 
            // labelControl11
            // 
            this.labelControl11.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl11.Appearance.Options.UseFont = true;
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl11.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl11.Location = new System.Drawing.Point(18, 56);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(70, 13);
            this.labelControl11.TabIndex = 36;
            this.labelControl11.Text = "Polarity:";
            // 
            // rgO_DOc
            // 
            this.rgO_DOc.EditValue = true;
            this.rgO_DOc.Location = new System.Drawing.Point(94, 78);
            this.rgO_DOc.Name = "rgO_DOc";
            this.rgO_DOc.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgO_DOc.Properties.Appearance.Options.UseFont = true;
            this.rgO_DOc.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "1"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "0->1")});
            this.rgO_DOc.Size = new System.Drawing.Size(140, 23);
            this.rgO_DOc.TabIndex = 34;
            this.rgO_DOc.SelectedIndexChanged += new System.EventHandler(this.rgO_DOc_SelectedIndexChanged);
            // 
            // cO_DO
            // 
            this.cO_DO.EditValue = "";
            this.cO_DO.Location = new System.Drawing.Point(94, 23);
            this.cO_DO.Name = "cO_DO";
            this.cO_DO.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_DO.Properties.Appearance.Options.UseFont = true;
            this.cO_DO.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_DO.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_DO.Size = new System.Drawing.Size(140, 20);
            this.cO_DO.TabIndex = 33;
            this.cO_DO.SelectedIndexChanged += new System.EventHandler(this.rgO_DO_SelectedIndexChanged);
            // 
            // lblsDO
            // 
            this.lblsDO.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblsDO.Appearance.Options.UseFont = true;
            this.lblsDO.Location = new System.Drawing.Point(170, 110);
            this.lblsDO.Name = "lblsDO";
            this.lblsDO.Size = new System.Drawing.Size(5, 13);
            this.lblsDO.TabIndex = 4;
            this.lblsDO.Text = "s";
            // 
            // seDelayDO
            // 
            this.seDelayDO.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDelayDO.Enabled = false;
            this.seDelayDO.Location = new System.Drawing.Point(94, 107);
            this.seDelayDO.Name = "seDelayDO";
            this.seDelayDO.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seDelayDO.Properties.Appearance.Options.UseFont = true;
            this.seDelayDO.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seDelayDO.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.seDelayDO.Properties.MaxValue = new decimal(new int[] {
            10800,
            0,
            0,
            0});
            this.seDelayDO.Size = new System.Drawing.Size(70, 20);
            this.seDelayDO.TabIndex = 3;
            this.seDelayDO.EditValueChanged += new System.EventHandler(this.rgO_DO_SelectedIndexChanged);
            // 
            // rgO_DOi
            // 
            this.rgO_DOi.EditValue = true;
            this.rgO_DOi.Location = new System.Drawing.Point(94, 49);
            this.rgO_DOi.Name = "rgO_DOi";
            this.rgO_DOi.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgO_DOi.Properties.Appearance.Options.UseFont = true;
            this.rgO_DOi.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Direct"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Inverted")});
            this.rgO_DOi.Size = new System.Drawing.Size(140, 23);
            this.rgO_DOi.TabIndex = 1;
            this.rgO_DOi.SelectedIndexChanged += new System.EventHandler(this.rgO_DO_SelectedIndexChanged);
            // 
            // simpleButton7
            // 
            this.simpleButton7.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.simpleButton7.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton7.Appearance.Options.UseFont = true;
            this.simpleButton7.Location = new System.Drawing.Point(277, 5);
            this.simpleButton7.Name = "simpleButton7";
            this.simpleButton7.Size = new System.Drawing.Size(46, 20);
            this.simpleButton7.TabIndex = 5;
            this.simpleButton7.Text = "Delete";
            (this.simpleButton7 as DevExpress.XtraEditors.SimpleButton).Click += new System.EventHandler(this.bDel1_Click);
            // 
            // pbDO
            // 
            this.pbDO.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbDO.Image = ((System.Drawing.Image)(resources.GetObject("pbDO.Image")));
            this.pbDO.Location = new System.Drawing.Point(234, 1);
            this.pbDO.Name = "pbDO";
            this.pbDO.Size = new System.Drawing.Size(93, 140);
            this.pbDO.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbDO.TabIndex = 31;
            this.pbDO.TabStop = false;
            // 
            // gcI_State
            // 
            this.gcI_State.Controls.Add(this.lI_State_Pulse);
            this.gcI_State.Controls.Add(this.cI_State_Pulse);
            this.gcI_State.Controls.Add(this.cI_State_V);
            this.gcI_State.Controls.Add(this.simpleButton8);
            this.gcI_State.Controls.Add(this.gI_Event);
            this.gcI_State.Controls.Add(this.gI_Flags);
            this.gcI_State.Controls.Add(this.gI_State);
            this.gcI_State.Controls.Add(this.gZNVN_State);
            this.gcI_State.Controls.Add(this.gHISTE_State);
            this.gcI_State.Controls.Add(this.gPEON_State);
            this.gcI_State.Controls.Add(this.gRCM_State);
            this.gcI_State.Location = new System.Drawing.Point(1006, 691);
            this.gcI_State.Name = "gcI_State";
            this.gcI_State.ShowCaption = false;
            this.gcI_State.Size = new System.Drawing.Size(539, 144);
            this.gcI_State.TabIndex = 13;
            this.gcI_State.Text = "Properties";
            this.gcI_State.Visible = false;
            // 
            // lI_State_Pulse
            // 
            this.lI_State_Pulse.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lI_State_Pulse.Appearance.Options.UseFont = true;
            this.lI_State_Pulse.Appearance.Options.UseTextOptions = true;
            this.lI_State_Pulse.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lI_State_Pulse.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lI_State_Pulse.Location = new System.Drawing.Point(332, 8);
            this.lI_State_Pulse.Name = "lI_State_Pulse";
            this.lI_State_Pulse.Size = new System.Drawing.Size(84, 13);
            this.lI_State_Pulse.TabIndex = 107;
            this.lI_State_Pulse.Text = "Control:";
            this.lI_State_Pulse.Visible = false;
            // 
            // cI_State_Pulse
            // 
            this.cI_State_Pulse.EditValue = "0->1";
            this.cI_State_Pulse.Location = new System.Drawing.Point(422, 5);
            this.cI_State_Pulse.Name = "cI_State_Pulse";
            this.cI_State_Pulse.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_State_Pulse.Properties.Appearance.Options.UseFont = true;
            this.cI_State_Pulse.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cI_State_Pulse.Properties.Items.AddRange(new object[] {
            "0->1",
            "1"});
            this.cI_State_Pulse.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cI_State_Pulse.Size = new System.Drawing.Size(60, 20);
            this.cI_State_Pulse.TabIndex = 65;
            this.cI_State_Pulse.Visible = false;
            this.cI_State_Pulse.SelectedIndexChanged += new System.EventHandler(this.cI_State_Pulse_SelectedIndexChanged);
            // 
            // cI_State_V
            // 
            this.cI_State_V.Location = new System.Drawing.Point(7, 5);
            this.cI_State_V.Name = "cI_State_V";
            this.cI_State_V.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_State_V.Properties.Appearance.Options.UseFont = true;
            this.cI_State_V.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cI_State_V.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cI_State_V.Size = new System.Drawing.Size(216, 20);
            this.cI_State_V.TabIndex = 20;
            this.cI_State_V.SelectedIndexChanged += new System.EventHandler(this.cI_State_V_SelectedIndexChanged);
            // 
            // simpleButton8
            // 
            this.simpleButton8.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.simpleButton8.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton8.Appearance.Options.UseFont = true;
            this.simpleButton8.Location = new System.Drawing.Point(488, 5);
            this.simpleButton8.Name = "simpleButton8";
            this.simpleButton8.Size = new System.Drawing.Size(46, 20);
            this.simpleButton8.TabIndex = 19;
            this.simpleButton8.Text = "Delete";
            (this.simpleButton8 as DevExpress.XtraEditors.SimpleButton).Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gI_Event
            // 
            this.gI_Event.Controls.Add(this.labelControl75);
            this.gI_Event.Controls.Add(this.clDS_events);
            this.gI_Event.Location = new System.Drawing.Point(8, 25);
            this.gI_Event.Name = "gI_Event";
            this.gI_Event.ShowCaption = false;
            this.gI_Event.Size = new System.Drawing.Size(474, 114);
            this.gI_Event.TabIndex = 64;
            this.gI_Event.Text = "Properties";
            this.gI_Event.Visible = false;
            // 
            // labelControl75
            // 
            this.labelControl75.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl75.Appearance.Options.UseFont = true;
            this.labelControl75.Location = new System.Drawing.Point(17, 21);
            this.labelControl75.Name = "labelControl75";
            this.labelControl75.Size = new System.Drawing.Size(43, 13);
            this.labelControl75.TabIndex = 92;
            this.labelControl75.Text = "Event on";
            // 
            // clDS_events
            // 
            this.clDS_events.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.clDS_events.Appearance.Options.UseFont = true;
            this.clDS_events.CheckOnClick = true;
            this.clDS_events.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(1, "Phase 1", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(2, "Phase 2", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(4, "Phase 3", System.Windows.Forms.CheckState.Checked)});
            this.clDS_events.Location = new System.Drawing.Point(17, 40);
            this.clDS_events.MultiColumn = true;
            this.clDS_events.Name = "clDS_events";
            this.clDS_events.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.clDS_events.Size = new System.Drawing.Size(99, 60);
            this.clDS_events.TabIndex = 91;
            this.clDS_events.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clDS_events_ItemCheck);
            // 
            // gI_Flags
            // 
            this.gI_Flags.Controls.Add(this.clDS_flags);
            this.gI_Flags.Controls.Add(this.labelControl74);
            this.gI_Flags.Location = new System.Drawing.Point(8, 25);
            this.gI_Flags.Name = "gI_Flags";
            this.gI_Flags.ShowCaption = false;
            this.gI_Flags.Size = new System.Drawing.Size(474, 114);
            this.gI_Flags.TabIndex = 64;
            this.gI_Flags.Text = "Properties";
            this.gI_Flags.Visible = false;
            // 
            // clDS_flags
            // 
            this.clDS_flags.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.clDS_flags.Appearance.Options.UseFont = true;
            this.clDS_flags.CheckOnClick = true;
        }
    }

}
