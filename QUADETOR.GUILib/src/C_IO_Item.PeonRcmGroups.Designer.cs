namespace QUADETOR.GUILib
{
    partial class C_IO_Item
    {
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_IO_Item));
            this.seHISTEdP.Size = new System.Drawing.Size(68, 20);
            this.seHISTEdP.TabIndex = 89;
            this.seHISTEdP.EditValueChanged += new System.EventHandler(this.seHISTEdP_EditValueChanged);
            // 
            // gPEON_State
            // 
            this.gPEON_State.Controls.Add(this.tcPEON_State);
            this.gPEON_State.Location = new System.Drawing.Point(7, 25);
            this.gPEON_State.Name = "gPEON_State";
            this.gPEON_State.ShowCaption = false;
            this.gPEON_State.Size = new System.Drawing.Size(718, 114);
            this.gPEON_State.TabIndex = 62;
            this.gPEON_State.Text = "Properties";
            this.gPEON_State.Visible = false;
            // 
            // tcPEON_State
            // 
            this.tcPEON_State.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcPEON_State.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Left;
            this.tcPEON_State.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Horizontal;
            this.tcPEON_State.Location = new System.Drawing.Point(2, 2);
            this.tcPEON_State.Name = "tcPEON_State";
            this.tcPEON_State.SelectedTabPage = this.xtraTabPage1;
            this.tcPEON_State.Size = new System.Drawing.Size(714, 110);
            this.tcPEON_State.TabIndex = 64;
            this.tcPEON_State.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.labelControl127);
            this.xtraTabPage1.Controls.Add(this.labelControl126);
            this.xtraTabPage1.Controls.Add(this.sePEONHJTim);
            this.xtraTabPage1.Controls.Add(this.labelControl166);
            this.xtraTabPage1.Controls.Add(this.labelControl168);
            this.xtraTabPage1.Controls.Add(this.nPEONdiBlockT);
            this.xtraTabPage1.Controls.Add(this.labelControl106);
            this.xtraTabPage1.Controls.Add(this.labelControl102);
            this.xtraTabPage1.Controls.Add(this.cPEONTrend);
            this.xtraTabPage1.Controls.Add(this.labelControl103);
            this.xtraTabPage1.Controls.Add(this.cPEONDI1i);
            this.xtraTabPage1.Controls.Add(this.labelControl104);
            this.xtraTabPage1.Controls.Add(this.cPEONDI4i);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(639, 102);
            this.xtraTabPage1.Text = "Connection";
            // 
            // labelControl127
            // 
            this.labelControl127.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl127.Appearance.Options.UseFont = true;
            this.labelControl127.Location = new System.Drawing.Point(385, 78);
            this.labelControl127.Name = "labelControl127";
            this.labelControl127.Size = new System.Drawing.Size(5, 13);
            this.labelControl127.TabIndex = 156;
            this.labelControl127.Text = "s";
            // 
            // labelControl126
            // 
            this.labelControl126.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl126.Appearance.Options.UseFont = true;
            this.labelControl126.Appearance.Options.UseTextOptions = true;
            this.labelControl126.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl126.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl126.Location = new System.Drawing.Point(130, 78);
            this.labelControl126.Name = "labelControl126";
            this.labelControl126.Size = new System.Drawing.Size(202, 13);
            this.labelControl126.TabIndex = 145;
            this.labelControl126.Text = "Circuit Breaker Pulse Length:";
            // 
            // sePEONHJTim
            // 
            this.sePEONHJTim.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePEONHJTim.Location = new System.Drawing.Point(338, 75);
            this.sePEONHJTim.Name = "sePEONHJTim";
            this.sePEONHJTim.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePEONHJTim.Properties.Appearance.Options.UseFont = true;
            this.sePEONHJTim.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePEONHJTim.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.sePEONHJTim.Properties.MaxValue = new decimal(new int[] {
            10800,
            0,
            0,
            0});
            this.sePEONHJTim.Size = new System.Drawing.Size(41, 20);
            this.sePEONHJTim.TabIndex = 144;
            this.sePEONHJTim.EditValueChanged += new System.EventHandler(this.sePEONUmin_EditValueChanged);
            // 
            // labelControl166
            // 
            this.labelControl166.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl166.Appearance.Options.UseFont = true;
            this.labelControl166.Appearance.Options.UseTextOptions = true;
            this.labelControl166.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl166.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl166.Location = new System.Drawing.Point(130, 54);
            this.labelControl166.Name = "labelControl166";
            this.labelControl166.Size = new System.Drawing.Size(202, 13);
            this.labelControl166.TabIndex = 141;
            this.labelControl166.Text = "Blocking time of digital inputs:";
            // 
            // labelControl168
            // 
            this.labelControl168.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl168.Appearance.Options.UseFont = true;
            this.labelControl168.Location = new System.Drawing.Point(385, 54);
            this.labelControl168.Name = "labelControl168";
            this.labelControl168.Size = new System.Drawing.Size(5, 13);
            this.labelControl168.TabIndex = 140;
            this.labelControl168.Text = "s";
            // 
            // nPEONdiBlockT
            // 
            this.nPEONdiBlockT.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nPEONdiBlockT.Location = new System.Drawing.Point(338, 51);
            this.nPEONdiBlockT.Name = "nPEONdiBlockT";
            this.nPEONdiBlockT.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.nPEONdiBlockT.Properties.Appearance.Options.UseFont = true;
            this.nPEONdiBlockT.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.nPEONdiBlockT.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.nPEONdiBlockT.Properties.MaxValue = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nPEONdiBlockT.Size = new System.Drawing.Size(41, 20);
            this.nPEONdiBlockT.TabIndex = 139;
            this.nPEONdiBlockT.EditValueChanged += new System.EventHandler(this.sePEONUmin_EditValueChanged);
            // 
            // labelControl106
            // 
            this.labelControl106.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl106.Appearance.Options.UseFont = true;
            this.labelControl106.Location = new System.Drawing.Point(28, 11);
            this.labelControl106.Name = "labelControl106";
            this.labelControl106.Size = new System.Drawing.Size(464, 13);
            this.labelControl106.TabIndex = 128;
            this.labelControl106.Text = "DI1, DI2 - Circuit Breaker Status Indication (1,0-ON; 0,1-OFF), RO5 - Circuit Bre" +
    "aker Trip Output";
            // 
            // labelControl102
            // 
            this.labelControl102.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl102.Appearance.Options.UseFont = true;
            this.labelControl102.Appearance.Options.UseTextOptions = true;
            this.labelControl102.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl102.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl102.Location = new System.Drawing.Point(12, 35);
            this.labelControl102.Name = "labelControl102";
            this.labelControl102.Size = new System.Drawing.Size(88, 13);
            this.labelControl102.TabIndex = 120;
            this.labelControl102.Text = "Trend Recording";
            // 
            // cPEONTrend
            // 
            this.cPEONTrend.Location = new System.Drawing.Point(101, 33);
            this.cPEONTrend.Name = "cPEONTrend";
            this.cPEONTrend.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cPEONTrend.Properties.Appearance.Options.UseFont = true;
            this.cPEONTrend.Properties.Caption = "";
            this.cPEONTrend.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cPEONTrend.Size = new System.Drawing.Size(22, 19);
            this.cPEONTrend.TabIndex = 121;
            this.cPEONTrend.EditValueChanged += new System.EventHandler(this.sePEONUmin_EditValueChanged);
            // 
            // labelControl103
            // 
            this.labelControl103.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl103.Appearance.Options.UseFont = true;
            this.labelControl103.Appearance.Options.UseTextOptions = true;
            this.labelControl103.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl103.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl103.Location = new System.Drawing.Point(12, 56);
            this.labelControl103.Name = "labelControl103";
            this.labelControl103.Size = new System.Drawing.Size(88, 13);
            this.labelControl103.TabIndex = 122;
            this.labelControl103.Text = "Invert DI1";
            // 
            // cPEONDI1i
            // 
            this.cPEONDI1i.Location = new System.Drawing.Point(101, 54);
            this.cPEONDI1i.Name = "cPEONDI1i";
            this.cPEONDI1i.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cPEONDI1i.Properties.Appearance.Options.UseFont = true;
            this.cPEONDI1i.Properties.Caption = "";
            this.cPEONDI1i.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cPEONDI1i.Size = new System.Drawing.Size(22, 19);
            this.cPEONDI1i.TabIndex = 123;
            this.cPEONDI1i.EditValueChanged += new System.EventHandler(this.sePEONUmin_EditValueChanged);
            // 
            // labelControl104
            // 
            this.labelControl104.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl104.Appearance.Options.UseFont = true;
            this.labelControl104.Appearance.Options.UseTextOptions = true;
            this.labelControl104.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl104.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl104.Location = new System.Drawing.Point(12, 77);
            this.labelControl104.Name = "labelControl104";
            this.labelControl104.Size = new System.Drawing.Size(88, 13);
            this.labelControl104.TabIndex = 124;
            this.labelControl104.Text = "Invert DI2";
            // 
            // cPEONDI4i
            // 
            this.cPEONDI4i.Location = new System.Drawing.Point(101, 75);
            this.cPEONDI4i.Name = "cPEONDI4i";
            this.cPEONDI4i.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cPEONDI4i.Properties.Appearance.Options.UseFont = true;
            this.cPEONDI4i.Properties.Caption = "";
            this.cPEONDI4i.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cPEONDI4i.Size = new System.Drawing.Size(22, 19);
            this.cPEONDI4i.TabIndex = 125;
            this.cPEONDI4i.EditValueChanged += new System.EventHandler(this.sePEONUmin_EditValueChanged);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.cPEONUnes2E);
            this.xtraTabPage2.Controls.Add(this.cPEONUnesLR2);
            this.xtraTabPage2.Controls.Add(this.cPEONUnes1E);
            this.xtraTabPage2.Controls.Add(this.labelControl116);
            this.xtraTabPage2.Controls.Add(this.labelControl112);
            this.xtraTabPage2.Controls.Add(this.sePEONUmin);
            this.xtraTabPage2.Controls.Add(this.labelControl107);
            this.xtraTabPage2.Controls.Add(this.labelControl108);
            this.xtraTabPage2.Controls.Add(this.labelControl109);
            this.xtraTabPage2.Controls.Add(this.sePEONUnes1);
            this.xtraTabPage2.Controls.Add(this.sePEONUnes2);
            this.xtraTabPage2.Controls.Add(this.labelControl111);
            this.xtraTabPage2.Controls.Add(this.labelControl113);
            this.xtraTabPage2.Controls.Add(this.labelControl115);
            this.xtraTabPage2.Controls.Add(this.sePEONUnesTim1);
            this.xtraTabPage2.Controls.Add(this.sePEONUnesTim2);
            this.xtraTabPage2.Controls.Add(this.labelControl120);
            this.xtraTabPage2.Controls.Add(this.labelControl119);
            this.xtraTabPage2.Controls.Add(this.labelControl117);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(639, 102);
            this.xtraTabPage2.Text = "Limits";
            // 
            // cPEONUnes2E
            // 
            this.cPEONUnes2E.Location = new System.Drawing.Point(86, 60);
            this.cPEONUnes2E.Name = "cPEONUnes2E";
            this.cPEONUnes2E.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cPEONUnes2E.Properties.Appearance.Options.UseFont = true;
            this.cPEONUnes2E.Properties.Caption = "";
            this.cPEONUnes2E.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cPEONUnes2E.Size = new System.Drawing.Size(19, 19);
            this.cPEONUnes2E.TabIndex = 123;
            this.cPEONUnes2E.EditValueChanged += new System.EventHandler(this.sePEONUmin_EditValueChanged);
            // 
            // cPEONUnesLR2
            // 
            this.cPEONUnesLR2.EditValue = "Log";
            this.cPEONUnesLR2.Location = new System.Drawing.Point(106, 59);
            this.cPEONUnesLR2.Name = "cPEONUnesLR2";
            this.cPEONUnesLR2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cPEONUnesLR2.Properties.Appearance.Options.UseFont = true;
            this.cPEONUnesLR2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cPEONUnesLR2.Properties.Items.AddRange(new object[] {
            "Log",
            "Relay"});
            this.cPEONUnesLR2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cPEONUnesLR2.Size = new System.Drawing.Size(48, 20);
            this.cPEONUnesLR2.TabIndex = 122;
            this.cPEONUnesLR2.EditValueChanged += new System.EventHandler(this.sePEONUmin_EditValueChanged);
            // 
            // cPEONUnes1E
            // 
            this.cPEONUnes1E.Location = new System.Drawing.Point(86, 38);
            this.cPEONUnes1E.Name = "cPEONUnes1E";
            this.cPEONUnes1E.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cPEONUnes1E.Properties.Appearance.Options.UseFont = true;
            this.cPEONUnes1E.Properties.Caption = "";
            this.cPEONUnes1E.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cPEONUnes1E.Size = new System.Drawing.Size(19, 19);
            this.cPEONUnes1E.TabIndex = 120;
            this.cPEONUnes1E.EditValueChanged += new System.EventHandler(this.sePEONUmin_EditValueChanged);
            // 
            // labelControl116
            // 
            this.labelControl116.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl116.Appearance.Options.UseFont = true;
            this.labelControl116.Appearance.Options.UseTextOptions = true;
            this.labelControl116.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl116.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl116.Location = new System.Drawing.Point(21, 1);
            this.labelControl116.Name = "labelControl116";
            this.labelControl116.Size = new System.Drawing.Size(64, 13);
            this.labelControl116.TabIndex = 110;
            this.labelControl116.Text = "Voltage";
            // 
            // labelControl112
            // 
            this.labelControl112.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl112.Appearance.Options.UseFont = true;
            this.labelControl112.Location = new System.Drawing.Point(226, 42);
            this.labelControl112.Name = "labelControl112";
            this.labelControl112.Size = new System.Drawing.Size(41, 13);
            this.labelControl112.TabIndex = 106;
            this.labelControl112.Text = "% Unom";
            // 
            // sePEONUmin
            // 
            this.sePEONUmin.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePEONUmin.Location = new System.Drawing.Point(157, 17);
            this.sePEONUmin.Name = "sePEONUmin";
            this.sePEONUmin.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePEONUmin.Properties.Appearance.Options.UseFont = true;
            this.sePEONUmin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePEONUmin.Size = new System.Drawing.Size(68, 20);
            this.sePEONUmin.TabIndex = 89;
            this.sePEONUmin.EditValueChanged += new System.EventHandler(this.sePEONUmin_EditValueChanged);
            // 
            // labelControl107
            // 
            this.labelControl107.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl107.Appearance.Options.UseFont = true;
            this.labelControl107.Appearance.Options.UseTextOptions = true;
            this.labelControl107.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl107.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl107.Location = new System.Drawing.Point(21, 20);
            this.labelControl107.Name = "labelControl107";
            this.labelControl107.Size = new System.Drawing.Size(64, 13);
            this.labelControl107.TabIndex = 90;
            this.labelControl107.Text = "Minimum";
            // 
            // labelControl108
            // 
            this.labelControl108.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl108.Appearance.Options.UseFont = true;
            this.labelControl108.Appearance.Options.UseTextOptions = true;
            this.labelControl108.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl108.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl108.Location = new System.Drawing.Point(16, 41);
            this.labelControl108.Name = "labelControl108";
            this.labelControl108.Size = new System.Drawing.Size(64, 13);
            this.labelControl108.TabIndex = 99;
            this.labelControl108.Text = "Unbalance 1";
            // 
            // labelControl109
            // 
            this.labelControl109.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl109.Appearance.Options.UseFont = true;
            this.labelControl109.Appearance.Options.UseTextOptions = true;
            this.labelControl109.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl109.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl109.Location = new System.Drawing.Point(16, 62);
            this.labelControl109.Name = "labelControl109";
            this.labelControl109.Size = new System.Drawing.Size(64, 13);
            this.labelControl109.TabIndex = 100;
            this.labelControl109.Text = "Unbalance 2";
            // 
            // sePEONUnes1
            // 
            this.sePEONUnes1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePEONUnes1.Location = new System.Drawing.Point(157, 38);
            this.sePEONUnes1.Name = "sePEONUnes1";
            this.sePEONUnes1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePEONUnes1.Properties.Appearance.Options.UseFont = true;
            this.sePEONUnes1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePEONUnes1.Size = new System.Drawing.Size(68, 20);
            this.sePEONUnes1.TabIndex = 102;
            this.sePEONUnes1.EditValueChanged += new System.EventHandler(this.sePEONUmin_EditValueChanged);
            // 
            // sePEONUnes2
            // 
            this.sePEONUnes2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePEONUnes2.Location = new System.Drawing.Point(157, 59);
            this.sePEONUnes2.Name = "sePEONUnes2";
            this.sePEONUnes2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePEONUnes2.Properties.Appearance.Options.UseFont = true;
            this.sePEONUnes2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePEONUnes2.Size = new System.Drawing.Size(68, 20);
            this.sePEONUnes2.TabIndex = 103;
            this.sePEONUnes2.EditValueChanged += new System.EventHandler(this.sePEONUmin_EditValueChanged);
            // 
            // labelControl111
            // 
            this.labelControl111.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl111.Appearance.Options.UseFont = true;
            this.labelControl111.Location = new System.Drawing.Point(226, 20);
            this.labelControl111.Name = "labelControl111";
            this.labelControl111.Size = new System.Drawing.Size(41, 13);
            this.labelControl111.TabIndex = 105;
            this.labelControl111.Text = "% Unom";
            // 
            // labelControl113
            // 
            this.labelControl113.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl113.Appearance.Options.UseFont = true;
            this.labelControl113.Location = new System.Drawing.Point(226, 64);
            this.labelControl113.Name = "labelControl113";
            this.labelControl113.Size = new System.Drawing.Size(41, 13);
            this.labelControl113.TabIndex = 107;
            this.labelControl113.Text = "% Unom";
            // 
            // labelControl115
            // 
            this.labelControl115.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl115.Appearance.Options.UseFont = true;
            this.labelControl115.Appearance.Options.UseTextOptions = true;
            this.labelControl115.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl115.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl115.Location = new System.Drawing.Point(160, 1);
            this.labelControl115.Name = "labelControl115";
            this.labelControl115.Size = new System.Drawing.Size(63, 13);
            this.labelControl115.TabIndex = 109;
            this.labelControl115.Text = "Limits";
            // 
            // sePEONUnesTim1
            // 
            this.sePEONUnesTim1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePEONUnesTim1.Location = new System.Drawing.Point(291, 38);
            this.sePEONUnesTim1.Name = "sePEONUnesTim1";
            this.sePEONUnesTim1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePEONUnesTim1.Properties.Appearance.Options.UseFont = true;
            this.sePEONUnesTim1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePEONUnesTim1.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.sePEONUnesTim1.Properties.MaxValue = new decimal(new int[] {
            10800,
            0,
            0,
            0});
            this.sePEONUnesTim1.Size = new System.Drawing.Size(67, 20);
            this.sePEONUnesTim1.TabIndex = 112;
            this.sePEONUnesTim1.EditValueChanged += new System.EventHandler(this.sePEONUmin_EditValueChanged);
            // 
            // sePEONUnesTim2
            // 
            this.sePEONUnesTim2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePEONUnesTim2.Location = new System.Drawing.Point(291, 59);
            this.sePEONUnesTim2.Name = "sePEONUnesTim2";
            this.sePEONUnesTim2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePEONUnesTim2.Properties.Appearance.Options.UseFont = true;
            this.sePEONUnesTim2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePEONUnesTim2.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.sePEONUnesTim2.Properties.MaxValue = new decimal(new int[] {
            10800,
            0,
            0,
            0});
            this.sePEONUnesTim2.Size = new System.Drawing.Size(67, 20);
            this.sePEONUnesTim2.TabIndex = 113;
            this.sePEONUnesTim2.EditValueChanged += new System.EventHandler(this.sePEONUmin_EditValueChanged);
            // 
            // labelControl120
            // 
            this.labelControl120.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl120.Appearance.Options.UseFont = true;
            this.labelControl120.Location = new System.Drawing.Point(362, 62);
            this.labelControl120.Name = "labelControl120";
            this.labelControl120.Size = new System.Drawing.Size(5, 13);
            this.labelControl120.TabIndex = 118;
            this.labelControl120.Text = "s";
            // 
            // labelControl119
            // 
            this.labelControl119.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl119.Appearance.Options.UseFont = true;
            this.labelControl119.Location = new System.Drawing.Point(362, 40);
            this.labelControl119.Name = "labelControl119";
            this.labelControl119.Size = new System.Drawing.Size(5, 13);
            this.labelControl119.TabIndex = 117;
            this.labelControl119.Text = "s";
            // 
            // labelControl117
            // 
            this.labelControl117.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl117.Appearance.Options.UseFont = true;
            this.labelControl117.Appearance.Options.UseTextOptions = true;
            this.labelControl117.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl117.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl117.Location = new System.Drawing.Point(287, 1);
            this.labelControl117.Name = "labelControl117";
            this.labelControl117.Size = new System.Drawing.Size(81, 13);
            this.labelControl117.TabIndex = 115;
            this.labelControl117.Text = "Blocking Time";
            // 
            // gRCM_State
            // 
            this.gRCM_State.Controls.Add(this.gRCM_State1);
            this.gRCM_State.Controls.Add(this.gRCM_State2);
            this.gRCM_State.Location = new System.Drawing.Point(8, 25);
            this.gRCM_State.Name = "gRCM_State";
            this.gRCM_State.ShowCaption = false;
            this.gRCM_State.Size = new System.Drawing.Size(474, 114);
            this.gRCM_State.TabIndex = 58;
            this.gRCM_State.Text = "Properties";
            this.gRCM_State.Visible = false;
            // 
            // gRCM_State1
            // 
            this.gRCM_State1.Controls.Add(this.pictureBox1);
            this.gRCM_State1.Controls.Add(this.lRCMcnt);
            this.gRCM_State1.Controls.Add(this.bRCMclear);
            this.gRCM_State1.Controls.Add(this.labelControl69);
            this.gRCM_State1.Controls.Add(this.seRCMlUP);
            this.gRCM_State1.Controls.Add(this.cRCMch);
            this.gRCM_State1.Controls.Add(this.labelControl68);
            this.gRCM_State1.Controls.Add(this.labelControl70);
            this.gRCM_State1.Controls.Add(this.labelControl67);
            this.gRCM_State1.Controls.Add(this.labelControl66);
            this.gRCM_State1.Controls.Add(this.seRCMdUP);
            this.gRCM_State1.Controls.Add(this.labelControl63);
            this.gRCM_State1.Controls.Add(this.labelControl65);
            this.gRCM_State1.Controls.Add(this.seRCMhist);
            this.gRCM_State1.Controls.Add(this.seRCMlDW);
            this.gRCM_State1.Controls.Add(this.seRCMdDW);
            this.gRCM_State1.Controls.Add(this.labelControl64);
            this.gRCM_State1.Location = new System.Drawing.Point(178, 14);
            this.gRCM_State1.Name = "gRCM_State1";
            this.gRCM_State1.ShowCaption = false;
            this.gRCM_State1.Size = new System.Drawing.Size(474, 114);
            this.gRCM_State1.TabIndex = 63;
            this.gRCM_State1.Text = "groupControl1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(240, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(234, 112);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 110;
            this.pictureBox1.TabStop = false;
            // 
            // lRCMcnt
            // 
            this.lRCMcnt.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lRCMcnt.Appearance.Options.UseFont = true;
            this.lRCMcnt.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lRCMcnt.Location = new System.Drawing.Point(6, 14);
            this.lRCMcnt.Name = "lRCMcnt";
            this.lRCMcnt.Size = new System.Drawing.Size(31, 13);
            this.lRCMcnt.TabIndex = 108;
            this.lRCMcnt.Text = "0/0";
            // 
            // bRCMclear
            // 
            this.bRCMclear.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.bRCMclear.Appearance.Options.UseFont = true;
            this.bRCMclear.Location = new System.Drawing.Point(184, 88);
            this.bRCMclear.Name = "bRCMclear";
            this.bRCMclear.Size = new System.Drawing.Size(56, 20);
            this.bRCMclear.TabIndex = 109;
            this.bRCMclear.Text = "Clear max";
            this.bRCMclear.Click += new System.EventHandler(this.bRCMclear_Click);
            // 
            // labelControl69
            // 
            this.labelControl69.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl69.Appearance.Options.UseFont = true;
            this.labelControl69.Appearance.Options.UseTextOptions = true;
            this.labelControl69.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl69.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl69.Location = new System.Drawing.Point(55, 40);
            this.labelControl69.Name = "labelControl69";
            this.labelControl69.Size = new System.Drawing.Size(31, 13);
            this.labelControl69.TabIndex = 87;
            this.labelControl69.Text = "I>";
            // 
            // seRCMlUP
            // 
            this.seRCMlUP.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seRCMlUP.Location = new System.Drawing.Point(92, 37);
            this.seRCMlUP.Name = "seRCMlUP";
            this.seRCMlUP.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seRCMlUP.Properties.Appearance.Options.UseFont = true;
            this.seRCMlUP.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seRCMlUP.Size = new System.Drawing.Size(68, 20);
            this.seRCMlUP.TabIndex = 88;
            this.seRCMlUP.EditValueChanged += new System.EventHandler(this.seRCMhist_EditValueChanged);
            // 
            // cRCMch
            // 
            this.cRCMch.EditValue = "I1";
            this.cRCMch.Location = new System.Drawing.Point(92, 11);
            this.cRCMch.Name = "cRCMch";
            this.cRCMch.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cRCMch.Properties.Appearance.Options.UseFont = true;
            this.cRCMch.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cRCMch.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cRCMch.Size = new System.Drawing.Size(68, 20);
            this.cRCMch.TabIndex = 107;
            this.cRCMch.EditValueChanged += new System.EventHandler(this.seRCMhist_EditValueChanged);
            // 
            // labelControl68
            // 
            this.labelControl68.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl68.Appearance.Options.UseFont = true;
            this.labelControl68.Location = new System.Drawing.Point(166, 40);
            this.labelControl68.Name = "labelControl68";
            this.labelControl68.Size = new System.Drawing.Size(7, 13);
            this.labelControl68.TabIndex = 89;
            this.labelControl68.Text = "A";
            // 
            // labelControl70
            // 
            this.labelControl70.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl70.Appearance.Options.UseFont = true;
            this.labelControl70.Appearance.Options.UseTextOptions = true;
            this.labelControl70.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl70.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl70.Location = new System.Drawing.Point(35, 14);
            this.labelControl70.Name = "labelControl70";
            this.labelControl70.Size = new System.Drawing.Size(52, 13);
            this.labelControl70.TabIndex = 106;
            this.labelControl70.Text = "Channel:";
            // 
            // labelControl67
            // 
            this.labelControl67.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl67.Appearance.Options.UseFont = true;
            this.labelControl67.Appearance.Options.UseTextOptions = true;
            this.labelControl67.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl67.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl67.Location = new System.Drawing.Point(167, 20);
            this.labelControl67.Name = "labelControl67";
            this.labelControl67.Size = new System.Drawing.Size(77, 13);
            this.labelControl67.TabIndex = 90;
            this.labelControl67.Text = "Delay [s]";
            // 
            // labelControl66
            // 
            this.labelControl66.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl66.Appearance.Options.UseFont = true;
            this.labelControl66.Appearance.Options.UseTextOptions = true;
            this.labelControl66.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl66.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl66.Location = new System.Drawing.Point(11, 92);
            this.labelControl66.Name = "labelControl66";
            this.labelControl66.Size = new System.Drawing.Size(76, 13);
            this.labelControl66.TabIndex = 105;
            this.labelControl66.Text = "Hysteresis:";
            // 
            // seRCMdUP
            // 
            this.seRCMdUP.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seRCMdUP.Location = new System.Drawing.Point(184, 37);
            this.seRCMdUP.Name = "seRCMdUP";
            this.seRCMdUP.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seRCMdUP.Properties.Appearance.Options.UseFont = true;
            this.seRCMdUP.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seRCMdUP.Size = new System.Drawing.Size(56, 20);
            this.seRCMdUP.TabIndex = 91;
            this.seRCMdUP.EditValueChanged += new System.EventHandler(this.seRCMhist_EditValueChanged);
            // 
            // labelControl63
            // 
            this.labelControl63.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl63.Appearance.Options.UseFont = true;
            this.labelControl63.Location = new System.Drawing.Point(166, 92);
            this.labelControl63.Name = "labelControl63";
            this.labelControl63.Size = new System.Drawing.Size(7, 13);
            this.labelControl63.TabIndex = 104;
            this.labelControl63.Text = "A";
            // 
            // labelControl65
            // 
            this.labelControl65.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl65.Appearance.Options.UseFont = true;
            this.labelControl65.Appearance.Options.UseTextOptions = true;
            this.labelControl65.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl65.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl65.Location = new System.Drawing.Point(55, 66);
            this.labelControl65.Name = "labelControl65";
            this.labelControl65.Size = new System.Drawing.Size(31, 13);
            this.labelControl65.TabIndex = 99;
            this.labelControl65.Text = "I<";
            // 
            // seRCMhist
            // 
            this.seRCMhist.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seRCMhist.Location = new System.Drawing.Point(92, 89);
            this.seRCMhist.Name = "seRCMhist";
            this.seRCMhist.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seRCMhist.Properties.Appearance.Options.UseFont = true;
            this.seRCMhist.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seRCMhist.Size = new System.Drawing.Size(68, 20);
            this.seRCMhist.TabIndex = 103;
            this.seRCMhist.EditValueChanged += new System.EventHandler(this.seRCMhist_EditValueChanged);
            // 
            // seRCMlDW
            // 
            this.seRCMlDW.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seRCMlDW.Location = new System.Drawing.Point(92, 63);
            this.seRCMlDW.Name = "seRCMlDW";
            this.seRCMlDW.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seRCMlDW.Properties.Appearance.Options.UseFont = true;
            this.seRCMlDW.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seRCMlDW.Size = new System.Drawing.Size(68, 20);
            this.seRCMlDW.TabIndex = 100;
            this.seRCMlDW.EditValueChanged += new System.EventHandler(this.seRCMhist_EditValueChanged);
            // 
            // seRCMdDW
            // 
            this.seRCMdDW.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seRCMdDW.Location = new System.Drawing.Point(184, 63);
            this.seRCMdDW.Name = "seRCMdDW";
            this.seRCMdDW.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seRCMdDW.Properties.Appearance.Options.UseFont = true;
            this.seRCMdDW.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seRCMdDW.Size = new System.Drawing.Size(56, 20);
            this.seRCMdDW.TabIndex = 102;
            this.seRCMdDW.EditValueChanged += new System.EventHandler(this.seRCMhist_EditValueChanged);
            // 
            // labelControl64
            // 
            this.labelControl64.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl64.Appearance.Options.UseFont = true;
            this.labelControl64.Location = new System.Drawing.Point(166, 66);
            this.labelControl64.Name = "labelControl64";
            this.labelControl64.Size = new System.Drawing.Size(7, 13);
            this.labelControl64.TabIndex = 101;
            this.labelControl64.Text = "A";
            // 
            // gRCM_State2
            // 
            this.gRCM_State2.Controls.Add(this.rgRCMnom);
            this.gRCM_State2.Controls.Add(this.rgRCMavg);
            this.gRCM_State2.Controls.Add(this.cRCMcm2);
            this.gRCM_State2.Controls.Add(this.labelControl149);
        }
    }
}
