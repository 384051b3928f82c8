#pragma warning disable IDE0079
#pragma warning disable CS0109 // Член не скрывает элемент с тем же именем
#pragma warning disable CS0114 // Элемент скрывает унаследованный член; отсутствует ключевое слово переопределения
#pragma warning disable CS0108 // Член скрывает унаследованный член; отсутствует ключевое слово new

namespace QUADETOR.GUILib
{
    public partial class C_IO_Item
    {

        #region From Initialize

        void InitializeComponentPart6()
        {


            #region Начало секции Код, созданный конструктором компонентов

            gRCM_State2.Controls.Add(labelControl142);
            gRCM_State2.Controls.Add(labelControl141);
            gRCM_State2.Controls.Add(labelControl136);
            gRCM_State2.Controls.Add(seRCMdUP2);
            gRCM_State2.Controls.Add(cRCMr2);
            gRCM_State2.Controls.Add(cRCMch2);
            gRCM_State2.Controls.Add(lRCMcnt2);
            gRCM_State2.Controls.Add(seRCMhist2);
            gRCM_State2.Controls.Add(labelControl140);
            gRCM_State2.Controls.Add(seRCMlUP2);
            gRCM_State2.Controls.Add(labelControl139);
            gRCM_State2.Controls.Add(labelControl137);
            gRCM_State2.Location = new System.Drawing.Point(23, 6);
            gRCM_State2.Name = "gRCM_State2";
            gRCM_State2.ShowCaption = false;
            gRCM_State2.Size = new System.Drawing.Size(474, 114);
            gRCM_State2.TabIndex = 64;
            gRCM_State2.Text = "groupControl2";
            // 
            // rgRCMnom
            // 
            this.rgRCMnom.EditValue = false;
            this.rgRCMnom.Location = new System.Drawing.Point(294, 36);
            this.rgRCMnom.Name = "rgRCMnom";
            this.rgRCMnom.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgRCMnom.Properties.Appearance.Options.UseFont = true;
            this.rgRCMnom.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "mA"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "%Inom")});
            this.rgRCMnom.Size = new System.Drawing.Size(149, 23);
            this.rgRCMnom.TabIndex = 128;
            this.rgRCMnom.EditValueChanged += new System.EventHandler(this.cRCMr2_EditValueChanged);
            // 
            // rgRCMavg
            // 
            this.rgRCMavg.EditValue = false;
            this.rgRCMavg.Location = new System.Drawing.Point(194, 36);
            this.rgRCMavg.Name = "rgRCMavg";
            this.rgRCMavg.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgRCMavg.Properties.Appearance.Options.UseFont = true;
            this.rgRCMavg.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Act"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Avg")});
            this.rgRCMavg.Size = new System.Drawing.Size(96, 23);
            this.rgRCMavg.TabIndex = 127;
            this.rgRCMavg.EditValueChanged += new System.EventHandler(this.cRCMr2_EditValueChanged);
            // 
            // cRCMcm2
            // 
            this.cRCMcm2.Location = new System.Drawing.Point(276, 89);
            this.cRCMcm2.Name = "cRCMcm2";
            this.cRCMcm2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cRCMcm2.Properties.Appearance.Options.UseFont = true;
            this.cRCMcm2.Properties.Caption = "";
            this.cRCMcm2.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cRCMcm2.Size = new System.Drawing.Size(19, 19);
            this.cRCMcm2.TabIndex = 125;
            this.cRCMcm2.CheckedChanged += new System.EventHandler(this.cRCMr2_EditValueChanged);
            // 
            // labelControl149
            // 
            this.labelControl149.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl149.Appearance.Options.UseFont = true;
            this.labelControl149.Appearance.Options.UseTextOptions = true;
            this.labelControl149.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl149.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl149.Location = new System.Drawing.Point(178, 92);
            this.labelControl149.Name = "labelControl149";
            this.labelControl149.Size = new System.Drawing.Size(94, 13);
            this.labelControl149.TabIndex = 126;
            this.labelControl149.Text = "Clear max on send:";
            // 
            // labelControl142
            // 
            this.labelControl142.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl142.Appearance.Options.UseFont = true;
            this.labelControl142.Location = new System.Drawing.Point(13, 41);
            this.labelControl142.Name = "labelControl142";
            this.labelControl142.Size = new System.Drawing.Size(11, 13);
            this.labelControl142.TabIndex = 124;
            this.labelControl142.Text = "IΔ";
            // 
            // labelControl141
            // 
            this.labelControl141.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl141.Appearance.Options.UseFont = true;
            this.labelControl141.Location = new System.Drawing.Point(149, 92);
            this.labelControl141.Name = "labelControl141";
            this.labelControl141.Size = new System.Drawing.Size(5, 13);
            this.labelControl141.TabIndex = 123;
            this.labelControl141.Text = "s";
            // 
            // labelControl136
            // 
            this.labelControl136.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl136.Appearance.Options.UseFont = true;
            this.labelControl136.Appearance.Options.UseTextOptions = true;
            this.labelControl136.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl136.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl136.Location = new System.Drawing.Point(4, 92);
            this.labelControl136.Name = "labelControl136";
            this.labelControl136.Size = new System.Drawing.Size(69, 13);
            this.labelControl136.TabIndex = 122;
            this.labelControl136.Text = "Delay:";
            // 
            // seRCMdUP2
            // 
            this.seRCMdUP2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seRCMdUP2.Location = new System.Drawing.Point(79, 89);
            this.seRCMdUP2.Name = "seRCMdUP2";
            this.seRCMdUP2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seRCMdUP2.Properties.Appearance.Options.UseFont = true;
            this.seRCMdUP2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seRCMdUP2.Size = new System.Drawing.Size(68, 20);
            this.seRCMdUP2.TabIndex = 121;
            this.seRCMdUP2.EditValueChanged += new System.EventHandler(this.cRCMr2_EditValueChanged);
            // 
            // cRCMr2
            // 
            this.cRCMr2.EditValue = ">";
            this.cRCMr2.Location = new System.Drawing.Point(30, 38);
            this.cRCMr2.Name = "cRCMr2";
            this.cRCMr2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cRCMr2.Properties.Appearance.Options.UseFont = true;
            this.cRCMr2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cRCMr2.Properties.Items.AddRange(new object[] {
            ">",
            "<"});
            this.cRCMr2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cRCMr2.Size = new System.Drawing.Size(43, 20);
            this.cRCMr2.TabIndex = 120;
            this.cRCMr2.EditValueChanged += new System.EventHandler(this.cRCMr2_EditValueChanged);
            // 
            // cRCMch2
            // 
            this.cRCMch2.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cRCMch2.Appearance.Options.UseFont = true;
            this.cRCMch2.CheckOnClick = true;
            this.cRCMch2.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(((object)(0)), "IΔ1", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(((object)(1)), "IΔ2", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(((object)(2)), "IΔ3", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(((object)(3)), "IΔ4", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(((object)(4)), "IΔ5", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(((object)(5)), "IΔ6", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(((object)(6)), "IΔ7", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(((object)(7)), "IΔ8", System.Windows.Forms.CheckState.Checked)});
            this.cRCMch2.Location = new System.Drawing.Point(30, 12);
            this.cRCMch2.MultiColumn = true;
            this.cRCMch2.Name = "cRCMch2";
            this.cRCMch2.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.cRCMch2.Size = new System.Drawing.Size(413, 20);
            this.cRCMch2.TabIndex = 65;
            this.cRCMch2.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.cRCMch2_ItemCheck);
            // 
            // lRCMcnt2
            // 
            this.lRCMcnt2.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lRCMcnt2.Appearance.Options.UseFont = true;
            this.lRCMcnt2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lRCMcnt2.Location = new System.Drawing.Point(4, 15);
            this.lRCMcnt2.Name = "lRCMcnt2";
            this.lRCMcnt2.Size = new System.Drawing.Size(31, 13);
            this.lRCMcnt2.TabIndex = 118;
            this.lRCMcnt2.Text = "0/0";
            // 
            // seRCMhist2
            // 
            this.seRCMhist2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seRCMhist2.Location = new System.Drawing.Point(79, 64);
            this.seRCMhist2.Name = "seRCMhist2";
            this.seRCMhist2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seRCMhist2.Properties.Appearance.Options.UseFont = true;
            this.seRCMhist2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seRCMhist2.Size = new System.Drawing.Size(68, 20);
            this.seRCMhist2.TabIndex = 115;
            this.seRCMhist2.EditValueChanged += new System.EventHandler(this.cRCMr2_EditValueChanged);
            // 
            // labelControl140
            // 
            this.labelControl140.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl140.Appearance.Options.UseFont = true;
            this.labelControl140.Location = new System.Drawing.Point(149, 67);
            this.labelControl140.Name = "labelControl140";
            this.labelControl140.Size = new System.Drawing.Size(15, 13);
            this.labelControl140.TabIndex = 116;
            this.labelControl140.Text = "mA";
            // 
            // seRCMlUP2
            // 
            this.seRCMlUP2.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seRCMlUP2.Location = new System.Drawing.Point(79, 38);
            this.seRCMlUP2.Name = "seRCMlUP2";
            this.seRCMlUP2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seRCMlUP2.Properties.Appearance.Options.UseFont = true;
            this.seRCMlUP2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seRCMlUP2.Size = new System.Drawing.Size(68, 20);
            this.seRCMlUP2.TabIndex = 112;
            this.seRCMlUP2.EditValueChanged += new System.EventHandler(this.cRCMr2_EditValueChanged);
            // 
            // labelControl139
            // 
            this.labelControl139.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl139.Appearance.Options.UseFont = true;
            this.labelControl139.Appearance.Options.UseTextOptions = true;
            this.labelControl139.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl139.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl139.Location = new System.Drawing.Point(5, 67);
            this.labelControl139.Name = "labelControl139";
            this.labelControl139.Size = new System.Drawing.Size(69, 13);
            this.labelControl139.TabIndex = 117;
            this.labelControl139.Text = "Hysteresis:";
            // 
            // labelControl137
            // 
            this.labelControl137.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl137.Appearance.Options.UseFont = true;
            this.labelControl137.Location = new System.Drawing.Point(149, 41);
            this.labelControl137.Name = "labelControl137";
            this.labelControl137.Size = new System.Drawing.Size(15, 13);
            this.labelControl137.TabIndex = 113;
            this.labelControl137.Text = "mA";
            // 
            // gcO_AO
            // 
            gcO_AO.Controls.Add(this.labelControl143);
            gcO_AO.Controls.Add(this.sedmA);
            gcO_AO.Controls.Add(this.labelControl138);
            gcO_AO.Controls.Add(this.lNomAO2);
            gcO_AO.Controls.Add(this.lNomAO1);
            gcO_AO.Controls.Add(this.cI_AO_ABS);
            gcO_AO.Controls.Add(this.labelControl133);
            gcO_AO.Controls.Add(this.rgI_AO_Avg);
            gcO_AO.Controls.Add(this.lAOunit2);
            gcO_AO.Controls.Add(this.lAOunit1);
            gcO_AO.Controls.Add(this.labelControl29);
            gcO_AO.Controls.Add(this.cO_AO_4_0);
            gcO_AO.Controls.Add(this.labelControl30);
            gcO_AO.Controls.Add(this.cO_AO);
            gcO_AO.Controls.Add(this.se20mA);
            gcO_AO.Controls.Add(this.lblAnalogOutput);
            gcO_AO.Controls.Add(this.lblQuantAnalog);
            gcO_AO.Controls.Add(this.lbl20ma);
            gcO_AO.Controls.Add(this.lblPhaseAnalog);
            gcO_AO.Controls.Add(this.cO_AO_P);
            gcO_AO.Controls.Add(this.cO_AO_V);
            gcO_AO.Controls.Add(this.simpleButton9);
            gcO_AO.Controls.Add(this.se0mA);
            gcO_AO.Controls.Add(this.se4mA);
            gcO_AO.Location = new System.Drawing.Point(1005, 247);
            gcO_AO.Name = "gcO_AO";
            gcO_AO.ShowCaption = false;
            gcO_AO.Size = new System.Drawing.Size(521, 137);
            gcO_AO.TabIndex = 14;
            gcO_AO.Text = "Properties";
            gcO_AO.Visible = false;
            // 
            // labelControl143
            // 
            this.labelControl143.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl143.Appearance.Options.UseFont = true;
            this.labelControl143.Location = new System.Drawing.Point(280, 112);
            this.labelControl143.Name = "labelControl143";
            this.labelControl143.Size = new System.Drawing.Size(15, 13);
            this.labelControl143.TabIndex = 67;
            this.labelControl143.Text = "mA";
            // 
            // sedmA
            // 
            this.sedmA.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sedmA.Location = new System.Drawing.Point(207, 109);
            this.sedmA.Name = "sedmA";
            this.sedmA.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sedmA.Properties.Appearance.Options.UseFont = true;
            this.sedmA.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sedmA.Properties.MaxValue = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.sedmA.Size = new System.Drawing.Size(67, 20);
            this.sedmA.TabIndex = 65;
            this.sedmA.EditValueChanged += new System.EventHandler(this.rgO_AO_SelectedIndexChanged);
            // 
            // labelControl138
            // 
            this.labelControl138.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl138.Appearance.Options.UseFont = true;
            this.labelControl138.Appearance.Options.UseTextOptions = true;
            this.labelControl138.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl138.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl138.Location = new System.Drawing.Point(63, 112);
            this.labelControl138.Name = "labelControl138";
            this.labelControl138.Size = new System.Drawing.Size(136, 13);
            this.labelControl138.TabIndex = 66;
            this.labelControl138.Text = "Default Value:";
            // 
            // lNomAO2
            // 
            this.lNomAO2.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lNomAO2.Appearance.Options.UseFont = true;
            this.lNomAO2.Location = new System.Drawing.Point(327, 85);
            this.lNomAO2.Name = "lNomAO2";
            this.lNomAO2.Size = new System.Drawing.Size(35, 13);
            this.lNomAO2.TabIndex = 64;
            this.lNomAO2.Text = "% Nom";
            // 
            // lNomAO1
            // 
            this.lNomAO1.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lNomAO1.Appearance.Options.UseFont = true;
            this.lNomAO1.Location = new System.Drawing.Point(327, 60);
            this.lNomAO1.Name = "lNomAO1";
            this.lNomAO1.Size = new System.Drawing.Size(35, 13);
            this.lNomAO1.TabIndex = 63;
            this.lNomAO1.Text = "% Nom";
            // 
            // cI_AO_ABS
            // 
            this.cI_AO_ABS.Location = new System.Drawing.Point(352, 31);
            this.cI_AO_ABS.Name = "cI_AO_ABS";
            this.cI_AO_ABS.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_AO_ABS.Properties.Appearance.Options.UseFont = true;
            this.cI_AO_ABS.Properties.Caption = "";
            this.cI_AO_ABS.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cI_AO_ABS.Size = new System.Drawing.Size(19, 19);
            this.cI_AO_ABS.TabIndex = 61;
            this.cI_AO_ABS.Visible = false;
            this.cI_AO_ABS.EditValueChanged += new System.EventHandler(this.rgO_AO_SelectedIndexChanged);
            // 
            // labelControl133
            // 
            this.labelControl133.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl133.Appearance.Options.UseFont = true;
            this.labelControl133.Appearance.Options.UseTextOptions = true;
            this.labelControl133.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl133.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl133.Location = new System.Drawing.Point(305, 34);
            this.labelControl133.Name = "labelControl133";
            this.labelControl133.Size = new System.Drawing.Size(43, 13);
            this.labelControl133.TabIndex = 62;
            this.labelControl133.Text = "Abs:";
            this.labelControl133.Visible = false;
            // 
            // rgI_AO_Avg
            // 
            this.rgI_AO_Avg.EditValue = true;
            this.rgI_AO_Avg.Location = new System.Drawing.Point(280, 4);
            this.rgI_AO_Avg.Name = "rgI_AO_Avg";
            this.rgI_AO_Avg.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgI_AO_Avg.Properties.Appearance.Options.UseFont = true;
            this.rgI_AO_Avg.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Act"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Avg")});
            this.rgI_AO_Avg.Size = new System.Drawing.Size(96, 23);
            this.rgI_AO_Avg.TabIndex = 60;
            this.rgI_AO_Avg.Visible = false;
            this.rgI_AO_Avg.EditValueChanged += new System.EventHandler(this.rgO_AO_SelectedIndexChanged);
            // 
            // lAOunit2
            // 
            this.lAOunit2.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lAOunit2.Appearance.Options.UseFont = true;
            this.lAOunit2.Location = new System.Drawing.Point(280, 86);
            this.lAOunit2.Name = "lAOunit2";
            this.lAOunit2.Size = new System.Drawing.Size(18, 13);
            this.lAOunit2.TabIndex = 59;
            this.lAOunit2.Text = "N/A";
            // 
            // lAOunit1
            // 
            this.lAOunit1.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lAOunit1.Appearance.Options.UseFont = true;
            this.lAOunit1.Location = new System.Drawing.Point(280, 60);
            this.lAOunit1.Name = "lAOunit1";
            this.lAOunit1.Size = new System.Drawing.Size(18, 13);
            this.lAOunit1.TabIndex = 58;
            this.lAOunit1.Text = "N/A";
            // 
            // labelControl29
            // 
            this.labelControl29.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl29.Appearance.Options.UseFont = true;
            this.labelControl29.Appearance.Options.UseTextOptions = true;
            this.labelControl29.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl29.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl29.Location = new System.Drawing.Point(30, 85);
            this.labelControl29.Name = "labelControl29";
            this.labelControl29.Size = new System.Drawing.Size(111, 13);
            this.labelControl29.TabIndex = 57;
            this.labelControl29.Text = "Value at:";
            // 
            // cO_AO_4_0
            // 
            this.cO_AO_4_0.EditValue = "4 mA";
            this.cO_AO_4_0.Location = new System.Drawing.Point(147, 83);
            this.cO_AO_4_0.Name = "cO_AO_4_0";
            this.cO_AO_4_0.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_AO_4_0.Properties.Appearance.Options.UseFont = true;
            this.cO_AO_4_0.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_AO_4_0.Properties.Items.AddRange(new object[] {
            "4 mA",
            "0 mA"});
            this.cO_AO_4_0.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_AO_4_0.Size = new System.Drawing.Size(52, 20);
            this.cO_AO_4_0.TabIndex = 54;
            this.cO_AO_4_0.SelectedIndexChanged += new System.EventHandler(this.cO_AO_4_0_SelectedIndexChanged);
            // 
            // labelControl30
            // 
            this.labelControl30.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl30.Appearance.Options.UseFont = true;
            this.labelControl30.Appearance.Options.UseTextOptions = true;
            this.labelControl30.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl30.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl30.Location = new System.Drawing.Point(30, 60);
            this.labelControl30.Name = "labelControl30";
            this.labelControl30.Size = new System.Drawing.Size(111, 13);
            this.labelControl30.TabIndex = 56;
            this.labelControl30.Text = "Value at:";
            // 
            // cO_AO
            // 
            this.cO_AO.EditValue = "";
            this.cO_AO.Location = new System.Drawing.Point(5, 27);
            this.cO_AO.Name = "cO_AO";
            this.cO_AO.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_AO.Properties.Appearance.Options.UseFont = true;
            this.cO_AO.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_AO.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_AO.Size = new System.Drawing.Size(104, 20);
            this.cO_AO.TabIndex = 34;
            this.cO_AO.SelectedIndexChanged += new System.EventHandler(this.rgO_AO_SelectedIndexChanged2);
            // 
            // se20mA
            // 
            this.se20mA.EditValue = new decimal(new int[] {
            230,
            0,
            0,
            0});
            this.se20mA.Location = new System.Drawing.Point(207, 57);
            this.se20mA.Name = "se20mA";
            this.se20mA.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.se20mA.Properties.Appearance.Options.UseFont = true;
            this.se20mA.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.se20mA.Size = new System.Drawing.Size(67, 20);
            this.se20mA.TabIndex = 3;
            this.se20mA.EditValueChanged += new System.EventHandler(this.rgO_AO_SelectedIndexChanged);
            // 
            // lblAnalogOutput
            // 
            this.lblAnalogOutput.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblAnalogOutput.Appearance.Options.UseFont = true;
            this.lblAnalogOutput.Location = new System.Drawing.Point(7, 8);
            this.lblAnalogOutput.Name = "lblAnalogOutput";
            this.lblAnalogOutput.Size = new System.Drawing.Size(74, 13);
            this.lblAnalogOutput.TabIndex = 33;
            this.lblAnalogOutput.Text = "Analog Output:";
            // 
            // lblQuantAnalog
            // 
            this.lblQuantAnalog.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblQuantAnalog.Appearance.Options.UseFont = true;
            this.lblQuantAnalog.Appearance.Options.UseTextOptions = true;
            this.lblQuantAnalog.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblQuantAnalog.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblQuantAnalog.Location = new System.Drawing.Point(115, 8);
            this.lblQuantAnalog.Name = "lblQuantAnalog";
            this.lblQuantAnalog.Size = new System.Drawing.Size(84, 13);
            this.lblQuantAnalog.TabIndex = 1;
            this.lblQuantAnalog.Text = "Control Quantity:";
            // 
            // lbl20ma
            // 
            this.lbl20ma.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lbl20ma.Appearance.Options.UseFont = true;
            this.lbl20ma.Appearance.Options.UseTextOptions = true;
            this.lbl20ma.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lbl20ma.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbl20ma.Location = new System.Drawing.Point(147, 60);
            this.lbl20ma.Name = "lbl20ma";
            this.lbl20ma.Size = new System.Drawing.Size(52, 13);
            this.lbl20ma.TabIndex = 5;
            this.lbl20ma.Text = "20 mA:";
            // 
            // lblPhaseAnalog
            // 
            this.lblPhaseAnalog.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPhaseAnalog.Appearance.Options.UseFont = true;
            this.lblPhaseAnalog.Appearance.Options.UseTextOptions = true;
            this.lblPhaseAnalog.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblPhaseAnalog.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPhaseAnalog.Location = new System.Drawing.Point(149, 34);
            this.lblPhaseAnalog.Name = "lblPhaseAnalog";
            this.lblPhaseAnalog.Size = new System.Drawing.Size(50, 13);
            this.lblPhaseAnalog.TabIndex = 3;
            this.lblPhaseAnalog.Text = "Phase:";
            // 
            // cO_AO_P
            // 
            this.cO_AO_P.EditValue = "1";
            this.cO_AO_P.Location = new System.Drawing.Point(207, 31);
            this.cO_AO_P.Name = "cO_AO_P";
            this.cO_AO_P.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_AO_P.Properties.Appearance.Options.UseFont = true;
            this.cO_AO_P.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_AO_P.Properties.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "3p"});
            this.cO_AO_P.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_AO_P.Size = new System.Drawing.Size(67, 20);
            this.cO_AO_P.TabIndex = 2;
            this.cO_AO_P.SelectedIndexChanged += new System.EventHandler(this.rgO_AO_SelectedIndexChanged);
            // 
            // cO_AO_V
            // 
            this.cO_AO_V.EditValue = "U";
            this.cO_AO_V.Location = new System.Drawing.Point(207, 5);
            this.cO_AO_V.Name = "cO_AO_V";
            this.cO_AO_V.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_AO_V.Properties.Appearance.Options.UseFont = true;
            this.cO_AO_V.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_AO_V.Properties.Items.AddRange(new object[] {
            "U",
            "ULL",
            "I",
            "THDu",
            "THDi",
            "P",
            "Q",
            "S"});
            this.cO_AO_V.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_AO_V.Size = new System.Drawing.Size(67, 20);
            this.cO_AO_V.TabIndex = 1;
            this.cO_AO_V.SelectedIndexChanged += new System.EventHandler(this.rgO_AO_SelectedIndexChanged);
            // 
            // simpleButton9
            // 
            this.simpleButton9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton9.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton9.Appearance.Options.UseFont = true;
            this.simpleButton9.Location = new System.Drawing.Point(470, 5);
            this.simpleButton9.Name = "simpleButton9";
            this.simpleButton9.Size = new System.Drawing.Size(46, 20);
            this.simpleButton9.TabIndex = 6;
            this.simpleButton9.Text = "Delete";
            this.simpleButton9.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // se0mA
            // 
            this.se0mA.EditValue = new decimal(new int[] {
            230,
            0,
            0,
            0});
            this.se0mA.Location = new System.Drawing.Point(207, 83);
            this.se0mA.Name = "se0mA";
            this.se0mA.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.se0mA.Properties.Appearance.Options.UseFont = true;
            this.se0mA.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.se0mA.Size = new System.Drawing.Size(67, 20);
            this.se0mA.TabIndex = 5;
            this.se0mA.Visible = false;
            this.se0mA.EditValueChanged += new System.EventHandler(this.rgO_AO_SelectedIndexChanged);
            // 
            // se4mA
            // 
            this.se4mA.EditValue = new decimal(new int[] {
            230,
            0,
            0,
            0});
            this.se4mA.Location = new System.Drawing.Point(207, 83);
            this.se4mA.Name = "se4mA";
            this.se4mA.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.se4mA.Properties.Appearance.Options.UseFont = true;
            this.se4mA.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.se4mA.Size = new System.Drawing.Size(67, 20);
            this.se4mA.TabIndex = 4;
            this.se4mA.EditValueChanged += new System.EventHandler(this.rgO_AO_SelectedIndexChanged);
            // 
            // gcO_EO
            // 
            gcO_EO.Controls.Add(this.labelControl32);
            gcO_EO.Controls.Add(this.lO_EOe);
            gcO_EO.Controls.Add(this.cO_EOo2);
            gcO_EO.Controls.Add(this.lblPulseElm);
            gcO_EO.Controls.Add(this.cO_EOo);
            gcO_EO.Controls.Add(this.cO_EOe);
            gcO_EO.Controls.Add(this.lblOutEL);
            gcO_EO.Controls.Add(this.seJaltaroPulse);
            gcO_EO.Controls.Add(this.lblJaltaroOutput);
            gcO_EO.Controls.Add(this.cO_EO_P);
            gcO_EO.Controls.Add(this.lblEnergy);
            gcO_EO.Controls.Add(this.cO_EO_V);
            gcO_EO.Controls.Add(this.simpleButton10);
            gcO_EO.Location = new System.Drawing.Point(337, 389);
            gcO_EO.Name = "gcO_EO";
            gcO_EO.ShowCaption = false;
            gcO_EO.Size = new System.Drawing.Size(328, 145);
            gcO_EO.TabIndex = 15;
            gcO_EO.Text = "Properties";
            gcO_EO.Visible = false;
            // 
            // labelControl32
            // 
            this.labelControl32.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl32.Appearance.Options.UseFont = true;
            this.labelControl32.Appearance.Options.UseTextOptions = true;
            this.labelControl32.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl32.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl32.Location = new System.Drawing.Point(35, 116);
            this.labelControl32.Name = "labelControl32";
            this.labelControl32.Size = new System.Drawing.Size(84, 13);
            this.labelControl32.TabIndex = 40;
            this.labelControl32.Text = "(kvarh, kVAh)";
            // 
            // lO_EOe
            // 
            this.lO_EOe.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lO_EOe.Appearance.Options.UseFont = true;
            this.lO_EOe.Location = new System.Drawing.Point(126, 17);
            this.lO_EOe.Name = "lO_EOe";
            this.lO_EOe.Size = new System.Drawing.Size(20, 13);
            this.lO_EOe.TabIndex = 39;
            this.lO_EOe.Text = "PO1";
            // 
            // cO_EOo2
            // 
            this.cO_EOo2.EditValue = "";
            this.cO_EOo2.Location = new System.Drawing.Point(215, 41);
            this.cO_EOo2.Name = "cO_EOo2";
            this.cO_EOo2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_EOo2.Properties.Appearance.Options.UseFont = true;
            this.cO_EOo2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_EOo2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_EOo2.Size = new System.Drawing.Size(96, 20);
            this.cO_EOo2.TabIndex = 38;
            this.cO_EOo2.SelectedIndexChanged += new System.EventHandler(this.rgO_EOe_SelectedIndexChanged);
            // 
            // lblPulseElm
            // 
            this.lblPulseElm.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPulseElm.Appearance.Options.UseFont = true;
            this.lblPulseElm.Appearance.Options.UseTextOptions = true;
            this.lblPulseElm.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblPulseElm.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPulseElm.Location = new System.Drawing.Point(34, 97);
            this.lblPulseElm.Name = "lblPulseElm";
            this.lblPulseElm.Size = new System.Drawing.Size(84, 13);
            this.lblPulseElm.TabIndex = 37;
            this.lblPulseElm.Text = "Pulses / kWh:";
            // 
            // cO_EOo
            // 
            this.cO_EOo.EditValue = "";
            this.cO_EOo.Location = new System.Drawing.Point(125, 41);
            this.cO_EOo.Name = "cO_EOo";
            this.cO_EOo.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_EOo.Properties.Appearance.Options.UseFont = true;
            this.cO_EOo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_EOo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_EOo.Size = new System.Drawing.Size(84, 20);
            this.cO_EOo.TabIndex = 36;
            this.cO_EOo.SelectedIndexChanged += new System.EventHandler(this.rgO_EOe_SelectedIndexChanged);
            // 
            // cO_EOe
            // 
            this.cO_EOe.EditValue = "";
            this.cO_EOe.Enabled = false;
            this.cO_EOe.Location = new System.Drawing.Point(215, 15);
            this.cO_EOe.Name = "cO_EOe";
            this.cO_EOe.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_EOe.Properties.Appearance.Options.UseFont = true;
            this.cO_EOe.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_EOe.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_EOe.Size = new System.Drawing.Size(40, 20);
            this.cO_EOe.TabIndex = 35;
            this.cO_EOe.Visible = false;
            this.cO_EOe.SelectedIndexChanged += new System.EventHandler(this.rgO_EOe_SelectedIndexChanged);
            // 
            // lblOutEL
            // 
            this.lblOutEL.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblOutEL.Appearance.Options.UseFont = true;
            this.lblOutEL.Appearance.Options.UseTextOptions = true;
            this.lblOutEL.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblOutEL.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOutEL.Location = new System.Drawing.Point(34, 41);
            this.lblOutEL.Name = "lblOutEL";
            this.lblOutEL.Size = new System.Drawing.Size(85, 19);
            this.lblOutEL.TabIndex = 12;
            this.lblOutEL.Text = "Outputs:";
            // 
            // seJaltaroPulse
            // 
            this.seJaltaroPulse.EditValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.seJaltaroPulse.Location = new System.Drawing.Point(125, 94);
            this.seJaltaroPulse.Name = "seJaltaroPulse";
            this.seJaltaroPulse.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seJaltaroPulse.Properties.Appearance.Options.UseFont = true;
            this.seJaltaroPulse.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seJaltaroPulse.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.seJaltaroPulse.Size = new System.Drawing.Size(84, 20);
            this.seJaltaroPulse.TabIndex = 11;
            this.seJaltaroPulse.EditValueChanged += new System.EventHandler(this.rgO_EOe_SelectedIndexChanged);
            // 
            // lblJaltaroOutput
            // 
            this.lblJaltaroOutput.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblJaltaroOutput.Appearance.Options.UseFont = true;
            this.lblJaltaroOutput.Appearance.Options.UseTextOptions = true;
            this.lblJaltaroOutput.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblJaltaroOutput.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblJaltaroOutput.Location = new System.Drawing.Point(5, 15);
            this.lblJaltaroOutput.Name = "lblJaltaroOutput";
            this.lblJaltaroOutput.Size = new System.Drawing.Size(114, 17);
            this.lblJaltaroOutput.TabIndex = 0;
            this.lblJaltaroOutput.Text = "Pulse Output:";
            // 
            // cO_EO_P
            // 
            this.cO_EO_P.EditValue = "1";
            this.cO_EO_P.Location = new System.Drawing.Point(126, 67);
            this.cO_EO_P.Name = "cO_EO_P";
            this.cO_EO_P.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_EO_P.Properties.Appearance.Options.UseFont = true;
            this.cO_EO_P.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        }
        #endregion

        #endregion
    }
}
