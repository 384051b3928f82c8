using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
namespace QUADETOR.GUILib
{
    public partial class C_IO_Item : DevExpress.XtraEditors.XtraUserControl
    {
        #region Code for this user control
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(C_IO_Item));
            this.gcI_Act.Controls.Add(this.seDelay);
            this.gcI_Act.Controls.Add(this.seHysteresis);
            this.gcI_Act.Controls.Add(this.seValue);
            this.gcI_Act.Controls.Add(this.cbUnitH);
            this.gcI_Act.Controls.Add(this.cbUnit);
            this.gcI_Act.Controls.Add(this.lblms);
            this.gcI_Act.Controls.Add(this.lblDelay);
            this.gcI_Act.Controls.Add(this.lblHyst);
            this.gcI_Act.Controls.Add(this.lblValue);
            this.gcI_Act.Controls.Add(this.lblRule);
            this.gcI_Act.Controls.Add(this.lblPhase);
            this.gcI_Act.Controls.Add(this.cI_Act_P);
            this.gcI_Act.Controls.Add(this.cI_Act_R);
            this.gcI_Act.Controls.Add(this.lblQuantity);
            this.gcI_Act.Controls.Add(this.cI_Act_V);
            this.gcI_Act.Controls.Add(this.labelControl39);
            this.gcI_Act.Location = new System.Drawing.Point(1005, 540);
            this.gcI_Act.Name = "gcI_Act";
            this.gcI_Act.ShowCaption = false;
            this.gcI_Act.Size = new System.Drawing.Size(546, 145);
            this.gcI_Act.TabIndex = 2;
            this.gcI_Act.Text = "Properties";
            this.gcI_Act.Visible = false;
            // 
            // lNom
            // 
            this.lNom.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lNom.Appearance.Options.UseFont = true;
            this.lNom.Location = new System.Drawing.Point(448, 35);
            this.lNom.Name = "lNom";
            this.lNom.Size = new System.Drawing.Size(18, 13);
            this.lNom.TabIndex = 53;
            this.lNom.Text = "N/A";
            // 
            // rgI_Act_Avg
            // 
            this.rgI_Act_Avg.EditValue = true;
            this.rgI_Act_Avg.Location = new System.Drawing.Point(79, 29);
            this.rgI_Act_Avg.Name = "rgI_Act_Avg";
            this.rgI_Act_Avg.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgI_Act_Avg.Properties.Appearance.Options.UseFont = true;
            this.rgI_Act_Avg.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Act"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Avg")});
            this.rgI_Act_Avg.Size = new System.Drawing.Size(96, 23);
            this.rgI_Act_Avg.TabIndex = 49;
            this.rgI_Act_Avg.EditValueChanged += new System.EventHandler(this.cI_Act_P_SelectedIndexChanged);
            // 
            // seHysteresisPR
            // 
            this.seHysteresisPR.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seHysteresisPR.Location = new System.Drawing.Point(370, 58);
            this.seHysteresisPR.Name = "seHysteresisPR";
            this.seHysteresisPR.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seHysteresisPR.Properties.Appearance.Options.UseFont = true;
            this.seHysteresisPR.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seHysteresisPR.Properties.MaxValue = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.seHysteresisPR.Size = new System.Drawing.Size(72, 20);
            this.seHysteresisPR.TabIndex = 48;
            this.seHysteresisPR.EditValueChanged += new System.EventHandler(this.cI_Act_P_SelectedIndexChanged);
            // 
            // seValuePR
            // 
            this.seValuePR.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seValuePR.Location = new System.Drawing.Point(370, 32);
            this.seValuePR.Name = "seValuePR";
            this.seValuePR.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seValuePR.Properties.Appearance.Options.UseFont = true;
            this.seValuePR.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seValuePR.Size = new System.Drawing.Size(72, 20);
            this.seValuePR.TabIndex = 21;
            this.seValuePR.EditValueChanged += new System.EventHandler(this.cI_Act_P_SelectedIndexChanged);
            // 
            // rgI_Act_Nom
            // 
            this.rgI_Act_Nom.EditValue = true;
            this.rgI_Act_Nom.Location = new System.Drawing.Point(315, 5);
            this.rgI_Act_Nom.Name = "rgI_Act_Nom";
            this.rgI_Act_Nom.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgI_Act_Nom.Properties.Appearance.Options.UseFont = true;
            this.rgI_Act_Nom.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "V/A/W"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "% Nom.")});
            this.rgI_Act_Nom.Size = new System.Drawing.Size(127, 23);
            this.rgI_Act_Nom.TabIndex = 20;
            this.rgI_Act_Nom.EditValueChanged += new System.EventHandler(this.cI_Act_P_SelectedIndexChanged);
            // 
            // cI_Act_ABS
            // 
            this.cI_Act_ABS.Location = new System.Drawing.Point(77, 56);
            this.cI_Act_ABS.Name = "cI_Act_ABS";
            this.cI_Act_ABS.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_Act_ABS.Properties.Appearance.Options.UseFont = true;
            this.cI_Act_ABS.Properties.Caption = "";
            this.cI_Act_ABS.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cI_Act_ABS.Size = new System.Drawing.Size(19, 19);
            this.cI_Act_ABS.TabIndex = 19;
            this.cI_Act_ABS.EditValueChanged += new System.EventHandler(this.cI_Act_P_SelectedIndexChanged);
            // 
            // bDel1
            // 
            this.bDel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bDel1.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.bDel1.Appearance.Options.UseFont = true;
            this.bDel1.Location = new System.Drawing.Point(494, 5);
            this.bDel1.Name = "bDel1";
            this.bDel1.Size = new System.Drawing.Size(46, 20);
            this.bDel1.TabIndex = 8;
            this.bDel1.Text = "Delete";
            this.bDel1.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // pb1
            // 
            this.pb1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pb1.Location = new System.Drawing.Point(482, 1);
            this.pb1.Name = "pb1";
            this.pb1.Size = new System.Drawing.Size(63, 143);
            this.pb1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pb1.TabIndex = 17;
            this.pb1.TabStop = false;
            // 
            // seDelay
            // 
            this.seDelay.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDelay.Location = new System.Drawing.Point(245, 84);
            this.seDelay.Name = "seDelay";
            this.seDelay.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seDelay.Properties.Appearance.Options.UseFont = true;
            this.seDelay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seDelay.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.seDelay.Properties.MaxValue = new decimal(new int[] {
            10800,
            0,
            0,
            0});
            this.seDelay.Size = new System.Drawing.Size(67, 20);
            this.seDelay.TabIndex = 7;
            this.seDelay.EditValueChanged += new System.EventHandler(this.cI_Act_P_SelectedIndexChanged);
            // 
            // seHysteresis
            // 
            this.seHysteresis.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seHysteresis.Location = new System.Drawing.Point(245, 58);
            this.seHysteresis.Name = "seHysteresis";
            this.seHysteresis.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seHysteresis.Properties.Appearance.Options.UseFont = true;
            this.seHysteresis.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seHysteresis.Properties.MaxValue = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.seHysteresis.Size = new System.Drawing.Size(67, 20);
            this.seHysteresis.TabIndex = 5;
            this.seHysteresis.EditValueChanged += new System.EventHandler(this.cI_Act_P_SelectedIndexChanged);
            // 
            // seValue
            // 
            this.seValue.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seValue.Location = new System.Drawing.Point(245, 32);
            this.seValue.Name = "seValue";
            this.seValue.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seValue.Properties.Appearance.Options.UseFont = true;
            this.seValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seValue.Size = new System.Drawing.Size(67, 20);
            this.seValue.TabIndex = 3;
            this.seValue.EditValueChanged += new System.EventHandler(this.cI_Act_P_SelectedIndexChanged);
            // 
            // cbUnitH
            // 
            this.cbUnitH.EditValue = "Mvar";
            this.cbUnitH.Location = new System.Drawing.Point(316, 58);
            this.cbUnitH.Name = "cbUnitH";
            this.cbUnitH.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cbUnitH.Properties.Appearance.Options.UseFont = true;
            this.cbUnitH.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbUnitH.Properties.Items.AddRange(new object[] {
            "mvar",
            "var",
            "kvar",
            "Mvar",
            "Gvar"});
            this.cbUnitH.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbUnitH.Size = new System.Drawing.Size(48, 20);
            this.cbUnitH.TabIndex = 6;
            this.cbUnitH.EditValueChanged += new System.EventHandler(this.cI_Act_P_SelectedIndexChanged);
            // 
            // cbUnit
            // 
            this.cbUnit.EditValue = "V";
            this.cbUnit.Location = new System.Drawing.Point(316, 32);
            this.cbUnit.Name = "cbUnit";
            this.cbUnit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cbUnit.Properties.Appearance.Options.UseFont = true;
            this.cbUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbUnit.Properties.Items.AddRange(new object[] {
            "mV",
            "V",
            "kV",
            "MV",
            "GV"});
            this.cbUnit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbUnit.Size = new System.Drawing.Size(48, 20);
            this.cbUnit.TabIndex = 4;
            this.cbUnit.EditValueChanged += new System.EventHandler(this.cI_Act_P_SelectedIndexChanged);
            // 
            // lblms
            // 
            this.lblms.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblms.Appearance.Options.UseFont = true;
            this.lblms.Location = new System.Drawing.Point(315, 87);
            this.lblms.Name = "lblms";
            this.lblms.Size = new System.Drawing.Size(5, 13);
            this.lblms.TabIndex = 16;
            this.lblms.Text = "s";
            // 
            // lblDelay
            // 
            this.lblDelay.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDelay.Appearance.Options.UseFont = true;
            this.lblDelay.Appearance.Options.UseTextOptions = true;
            this.lblDelay.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblDelay.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDelay.Location = new System.Drawing.Point(168, 87);
            this.lblDelay.Name = "lblDelay";
            this.lblDelay.Size = new System.Drawing.Size(75, 13);
            this.lblDelay.TabIndex = 12;
            this.lblDelay.Text = "Blocking Time:";
            // 
            // lblHyst
            // 
            this.lblHyst.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblHyst.Appearance.Options.UseFont = true;
            this.lblHyst.Appearance.Options.UseTextOptions = true;
            this.lblHyst.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblHyst.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblHyst.Location = new System.Drawing.Point(168, 61);
            this.lblHyst.Name = "lblHyst";
            this.lblHyst.Size = new System.Drawing.Size(75, 13);
            this.lblHyst.TabIndex = 10;
            this.lblHyst.Text = "Hysteresis:";
            // 
            // lblValue
            // 
            this.lblValue.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblValue.Appearance.Options.UseFont = true;
            this.lblValue.Appearance.Options.UseTextOptions = true;
            this.lblValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblValue.Location = new System.Drawing.Point(168, 35);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(75, 13);
            this.lblValue.TabIndex = 7;
            this.lblValue.Text = "Limit:";
            // 
            // lblRule
            // 
            this.lblRule.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblRule.Appearance.Options.UseFont = true;
            this.lblRule.Appearance.Options.UseTextOptions = true;
            this.lblRule.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblRule.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRule.Location = new System.Drawing.Point(0, 109);
            this.lblRule.Name = "lblRule";
            this.lblRule.Size = new System.Drawing.Size(73, 13);
            this.lblRule.TabIndex = 5;
            this.lblRule.Text = "Rule:";
            // 
            // lblPhase
            // 
            this.lblPhase.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblPhase.Appearance.Options.UseFont = true;
            this.lblPhase.Appearance.Options.UseTextOptions = true;
            this.lblPhase.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblPhase.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPhase.Location = new System.Drawing.Point(0, 81);
            this.lblPhase.Name = "lblPhase";
            this.lblPhase.Size = new System.Drawing.Size(73, 13);
            this.lblPhase.TabIndex = 4;
            this.lblPhase.Text = "Phase:";
            // 
            // cI_Act_P
            // 
            this.cI_Act_P.EditValue = "1";
            this.cI_Act_P.Location = new System.Drawing.Point(79, 78);
            this.cI_Act_P.Name = "cI_Act_P";
            this.cI_Act_P.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_Act_P.Properties.Appearance.Options.UseFont = true;
            this.cI_Act_P.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cI_Act_P.Properties.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "3p",
            "1&2&3",
            "1|2|3"});
            this.cI_Act_P.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cI_Act_P.Size = new System.Drawing.Size(62, 20);
            this.cI_Act_P.TabIndex = 1;
            this.cI_Act_P.SelectedIndexChanged += new System.EventHandler(this.cI_Act_P_SelectedIndexChanged);
            // 
            // cI_Act_R
            // 
            this.cI_Act_R.EditValue = ">";
            this.cI_Act_R.Location = new System.Drawing.Point(79, 106);
            this.cI_Act_R.Name = "cI_Act_R";
            this.cI_Act_R.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_Act_R.Properties.Appearance.Options.UseFont = true;
            this.cI_Act_R.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cI_Act_R.Properties.Items.AddRange(new object[] {
            ">",
            "<"});
            this.cI_Act_R.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cI_Act_R.Size = new System.Drawing.Size(62, 20);
            this.cI_Act_R.TabIndex = 2;
            this.cI_Act_R.SelectedIndexChanged += new System.EventHandler(this.cI_Act_R_SelectedIndexChanged);
            // 
            // lblQuantity
            // 
            this.lblQuantity.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblQuantity.Appearance.Options.UseFont = true;
            this.lblQuantity.Appearance.Options.UseTextOptions = true;
            this.lblQuantity.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblQuantity.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblQuantity.Location = new System.Drawing.Point(7, 8);
            this.lblQuantity.Name = "lblQuantity";
            this.lblQuantity.Size = new System.Drawing.Size(66, 13);
            this.lblQuantity.TabIndex = 1;
            this.lblQuantity.Text = "Quantity:";
            // 
            // cI_Act_V
            // 
            this.cI_Act_V.EditValue = "U";
            this.cI_Act_V.Location = new System.Drawing.Point(79, 5);
            this.cI_Act_V.Name = "cI_Act_V";
            this.cI_Act_V.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_Act_V.Properties.Appearance.Options.UseFont = true;
            this.cI_Act_V.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cI_Act_V.Properties.Items.AddRange(new object[] {
            "f",
            "U",
            "ULL",
            "I",
            "3I",
            "INc",
            "IPEc",
            "THDu",
            "THDi",
            "P",
            "Q",
            "S",
            "PF",
            "Pfh",
            "Qfh",
            "Δφ",
            "u2",
            "i2",
            "Ti",
            "Te",
            "↺"});
            this.cI_Act_V.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cI_Act_V.Size = new System.Drawing.Size(96, 20);
            this.cI_Act_V.TabIndex = 0;
            this.cI_Act_V.SelectedIndexChanged += new System.EventHandler(this.cI_Act_V_SelectedIndexChanged);
            // 
            // labelControl39
            // 
            this.labelControl39.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl39.Appearance.Options.UseFont = true;
            this.labelControl39.Appearance.Options.UseTextOptions = true;
            this.labelControl39.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl39.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl39.Location = new System.Drawing.Point(30, 59);
            this.labelControl39.Name = "labelControl39";
            this.labelControl39.Size = new System.Drawing.Size(43, 13);
            this.labelControl39.TabIndex = 47;
            this.labelControl39.Text = "Abs:";
            // 
            // gcO_LED
            // 
            this.gcO_LED.Controls.Add(this.labelControl23);
            this.gcO_LED.Controls.Add(this.rgO_LEDc);
            this.gcO_LED.Controls.Add(this.labelControl24);
            this.gcO_LED.Controls.Add(this.labelControl25);
            this.gcO_LED.Controls.Add(this.cO_LED);
            this.gcO_LED.Controls.Add(this.labelControl26);
            this.gcO_LED.Controls.Add(this.lblsLED);
            this.gcO_LED.Controls.Add(this.seDelayLED);
            this.gcO_LED.Controls.Add(this.rgO_LEDi);
            this.gcO_LED.Controls.Add(this.bDel2);
            this.gcO_LED.Controls.Add(this.pbLED);
            this.gcO_LED.Location = new System.Drawing.Point(4, 660);
            this.gcO_LED.Name = "gcO_LED";
            this.gcO_LED.ShowCaption = false;
            this.gcO_LED.Size = new System.Drawing.Size(328, 142);
            this.gcO_LED.TabIndex = 3;
            this.gcO_LED.Text = "Properties";
            this.gcO_LED.Visible = false;
            // 
            // labelControl23
            // 
            this.labelControl23.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl23.Appearance.Options.UseFont = true;
            this.labelControl23.Appearance.Options.UseTextOptions = true;
            this.labelControl23.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl23.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl23.Location = new System.Drawing.Point(0, 110);
            this.labelControl23.Name = "labelControl23";
            this.labelControl23.Size = new System.Drawing.Size(88, 13);
            this.labelControl23.TabIndex = 57;
            this.labelControl23.Text = "Pulse Width:";
            // 
            // rgO_LEDc
            // 
            this.rgO_LEDc.EditValue = true;
            this.rgO_LEDc.Location = new System.Drawing.Point(94, 78);
            this.rgO_LEDc.Name = "rgO_LEDc";
            this.rgO_LEDc.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgO_LEDc.Properties.Appearance.Options.UseFont = true;
            this.rgO_LEDc.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "1"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "0->1")});
            this.rgO_LEDc.Size = new System.Drawing.Size(140, 23);
            this.rgO_LEDc.TabIndex = 36;
            this.rgO_LEDc.SelectedIndexChanged += new System.EventHandler(this.rgO_LEDc_SelectedIndexChanged);
            // 
            // labelControl24
            // 
            this.labelControl24.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl24.Appearance.Options.UseFont = true;
            this.labelControl24.Appearance.Options.UseTextOptions = true;
            this.labelControl24.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl24.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl24.Location = new System.Drawing.Point(1, 26);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(87, 13);
            this.labelControl24.TabIndex = 56;
            this.labelControl24.Text = "Alarm Light:";
            // 
            // labelControl25
            // 
            this.labelControl25.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl25.Appearance.Options.UseFont = true;
            this.labelControl25.Appearance.Options.UseTextOptions = true;
            this.labelControl25.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl25.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl25.Location = new System.Drawing.Point(1, 83);
            this.labelControl25.Name = "labelControl25";
            this.labelControl25.Size = new System.Drawing.Size(87, 13);
            this.labelControl25.TabIndex = 55;
            this.labelControl25.Text = "Control:";
            // 
            // cO_LED
            // 
            this.cO_LED.EditValue = "";
            this.cO_LED.Location = new System.Drawing.Point(94, 23);
            this.cO_LED.Name = "cO_LED";
            this.cO_LED.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cO_LED.Properties.Appearance.Options.UseFont = true;
            this.cO_LED.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cO_LED.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cO_LED.Size = new System.Drawing.Size(140, 20);
            this.cO_LED.TabIndex = 35;
            this.cO_LED.SelectedIndexChanged += new System.EventHandler(this.rgO_LED_SelectedIndexChanged);
            // 
            // labelControl26
            // 
            this.labelControl26.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl26.Appearance.Options.UseFont = true;
            this.labelControl26.Appearance.Options.UseTextOptions = true;
            this.labelControl26.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl26.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl26.Location = new System.Drawing.Point(1, 54);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Size = new System.Drawing.Size(87, 13);
            this.labelControl26.TabIndex = 54;
            this.labelControl26.Text = "Polarity:";
            // 
            // lblsLED
            // 
            this.lblsLED.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblsLED.Appearance.Options.UseFont = true;
            this.lblsLED.Location = new System.Drawing.Point(170, 110);
            this.lblsLED.Name = "lblsLED";
            this.lblsLED.Size = new System.Drawing.Size(5, 13);
            this.lblsLED.TabIndex = 4;
            this.lblsLED.Text = "s";
            // 
            // seDelayLED
            // 
            this.seDelayLED.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDelayLED.Enabled = false;
            this.seDelayLED.Location = new System.Drawing.Point(94, 107);
            this.seDelayLED.Name = "seDelayLED";
            this.seDelayLED.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seDelayLED.Properties.Appearance.Options.UseFont = true;
            this.seDelayLED.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seDelayLED.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.seDelayLED.Properties.MaxValue = new decimal(new int[] {
            10800,
            0,
            0,
            0});
            this.seDelayLED.Size = new System.Drawing.Size(70, 20);
            this.seDelayLED.TabIndex = 3;
            this.seDelayLED.EditValueChanged += new System.EventHandler(this.rgO_LED_SelectedIndexChanged);
            // 
            // rgO_LEDi
            // 
            this.rgO_LEDi.EditValue = true;
            this.rgO_LEDi.Location = new System.Drawing.Point(94, 49);
            this.rgO_LEDi.Name = "rgO_LEDi";
            this.rgO_LEDi.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgO_LEDi.Properties.Appearance.Options.UseFont = true;
            this.rgO_LEDi.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Direct"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Inverted")});
            this.rgO_LEDi.Size = new System.Drawing.Size(140, 23);
            this.rgO_LEDi.TabIndex = 1;
            this.rgO_LEDi.SelectedIndexChanged += new System.EventHandler(this.rgO_LED_SelectedIndexChanged);
            // 
            // bDel2
            // 
            this.bDel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bDel2.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.bDel2.Appearance.Options.UseFont = true;
            this.bDel2.Location = new System.Drawing.Point(277, 5);
            this.bDel2.Name = "bDel2";
            this.bDel2.Size = new System.Drawing.Size(46, 20);
            this.bDel2.TabIndex = 5;
            this.bDel2.Text = "Delete";
            this.bDel2.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // pbLED
            // 
            this.pbLED.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbLED.Location = new System.Drawing.Point(234, 1);
            this.pbLED.Name = "pbLED";
            this.pbLED.Size = new System.Drawing.Size(93, 140);
            this.pbLED.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbLED.TabIndex = 26;
            this.pbLED.TabStop = false;
            // 
            // gcC
            // 
            this.gcC.Controls.Add(this.rgCmd);
            this.gcC.Location = new System.Drawing.Point(3, 267);
            this.gcC.Name = "gcC";
            this.gcC.ShowCaption = false;
            this.gcC.Size = new System.Drawing.Size(91, 61);
            this.gcC.TabIndex = 4;
            this.gcC.Text = "Properties";
            this.gcC.Visible = false;
            // 
            // rgCmd
            // 
            this.rgCmd.EditValue = true;
            this.rgCmd.Location = new System.Drawing.Point(5, 5);
            this.rgCmd.Name = "rgCmd";
            this.rgCmd.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgCmd.Properties.Appearance.Options.UseFont = true;
            this.rgCmd.Properties.Columns = 1;
            this.rgCmd.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "OR"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "AND")});
            this.rgCmd.Size = new System.Drawing.Size(80, 51);
            this.rgCmd.TabIndex = 0;
            this.rgCmd.SelectedIndexChanged += new System.EventHandler(this.rgCmd_SelectedIndexChanged);
            // 
            // gcC_none
            // 
            this.gcC_none.Location = new System.Drawing.Point(3, 334);
            this.gcC_none.Name = "gcC_none";
            this.gcC_none.ShowCaption = false;
            this.gcC_none.Size = new System.Drawing.Size(91, 61);
            this.gcC_none.TabIndex = 5;
            this.gcC_none.Text = "Properties";
            this.gcC_none.Visible = false;
            // 
            // gcI_OnOff
            // 
            this.gcI_OnOff.Controls.Add(this.rgOnOff);
            this.gcI_OnOff.Controls.Add(this.simpleButton1);
            this.gcI_OnOff.Location = new System.Drawing.Point(100, 267);
            this.gcI_OnOff.Name = "gcI_OnOff";
            this.gcI_OnOff.ShowCaption = false;
            this.gcI_OnOff.Size = new System.Drawing.Size(140, 61);
            this.gcI_OnOff.TabIndex = 6;
            this.gcI_OnOff.Text = "Properties";
            this.gcI_OnOff.Visible = false;
            // 
            // rgOnOff
            // 
            this.rgOnOff.EditValue = true;
            this.rgOnOff.Location = new System.Drawing.Point(5, 5);
            this.rgOnOff.Name = "rgOnOff";
            this.rgOnOff.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgOnOff.Properties.Appearance.Options.UseFont = true;
            this.rgOnOff.Properties.Columns = 1;
            this.rgOnOff.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "ON"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "OFF")});
            this.rgOnOff.Size = new System.Drawing.Size(79, 51);
            this.rgOnOff.TabIndex = 0;
            this.rgOnOff.SelectedIndexChanged += new System.EventHandler(this.rgOnOff_SelectedIndexChanged);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton1.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton1.Appearance.Options.UseFont = true;
            this.simpleButton1.Location = new System.Drawing.Point(89, 5);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(46, 20);
            this.simpleButton1.TabIndex = 1;
            this.simpleButton1.Text = "Delete";
            this.simpleButton1.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // gcI_IN
            // 
            this.gcI_IN.Controls.Add(this.labelControl31);
            this.gcI_IN.Controls.Add(this.cI_IN);
            this.gcI_IN.Controls.Add(this.lblDI);
            this.gcI_IN.Controls.Add(this.lblsDI);
            this.gcI_IN.Controls.Add(this.seDelayDI);
            this.gcI_IN.Controls.Add(this.simpleButton2);
            this.gcI_IN.Controls.Add(this.pbDI);
            this.gcI_IN.Controls.Add(this.rgI_INi);
            this.gcI_IN.Controls.Add(this.rgI_INi2);
            this.gcI_IN.Location = new System.Drawing.Point(8, 99);
            this.gcI_IN.Name = "gcI_IN";
            this.gcI_IN.ShowCaption = false;
            this.gcI_IN.Size = new System.Drawing.Size(239, 142);
            this.gcI_IN.TabIndex = 7;
            this.gcI_IN.Text = "Properties";
            this.gcI_IN.Visible = false;
            // 
            // labelControl31
            // 
            this.labelControl31.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl31.Appearance.Options.UseFont = true;
            this.labelControl31.Appearance.Options.UseTextOptions = true;
            this.labelControl31.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl31.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl31.Location = new System.Drawing.Point(5, 103);
            this.labelControl31.Name = "labelControl31";
            this.labelControl31.Size = new System.Drawing.Size(99, 13);
            this.labelControl31.TabIndex = 54;
            this.labelControl31.Text = "Blocking Time:";
            // 
            // cI_IN
            // 
            this.cI_IN.EditValue = "";
            this.cI_IN.Location = new System.Drawing.Point(5, 23);
            this.cI_IN.Name = "cI_IN";
            this.cI_IN.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cI_IN.Properties.Appearance.Options.UseFont = true;
            this.cI_IN.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cI_IN.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cI_IN.Size = new System.Drawing.Size(186, 20);
            this.cI_IN.TabIndex = 34;
            this.cI_IN.SelectedIndexChanged += new System.EventHandler(this.rgI_IN_SelectedIndexChanged);
            // 
            // lblDI
            // 
            this.lblDI.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDI.Appearance.Options.UseFont = true;
            this.lblDI.Location = new System.Drawing.Point(7, 5);
            this.lblDI.Name = "lblDI";
            this.lblDI.Size = new System.Drawing.Size(62, 13);
            this.lblDI.TabIndex = 28;
            this.lblDI.Text = "Digital Input:";
            // 
            // lblsDI
            // 
            this.lblsDI.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblsDI.Appearance.Options.UseFont = true;
            this.lblsDI.Location = new System.Drawing.Point(183, 103);
            this.lblsDI.Name = "lblsDI";
            this.lblsDI.Size = new System.Drawing.Size(5, 13);
            this.lblsDI.TabIndex = 4;
            this.lblsDI.Text = "s";
            // 
            // seDelayDI
            // 
            this.seDelayDI.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seDelayDI.Location = new System.Drawing.Point(107, 100);
            this.seDelayDI.Name = "seDelayDI";
            this.seDelayDI.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seDelayDI.Properties.Appearance.Options.UseFont = true;
            this.seDelayDI.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seDelayDI.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.seDelayDI.Properties.MaxValue = new decimal(new int[] {
            10800,
            0,
            0,
            0});
            this.seDelayDI.Size = new System.Drawing.Size(70, 20);
            this.seDelayDI.TabIndex = 3;
            this.seDelayDI.EditValueChanged += new System.EventHandler(this.rgI_IN_SelectedIndexChanged);
            // 
            // simpleButton2
            // 
            this.simpleButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton2.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.simpleButton2.Appearance.Options.UseFont = true;
            this.simpleButton2.Location = new System.Drawing.Point(188, 5);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(46, 20);
            this.simpleButton2.TabIndex = 5;
            this.simpleButton2.Text = "Delete";
            this.simpleButton2.Click += new System.EventHandler(this.bDel1_Click);
            // 
            // pbDI
            // 
            this.pbDI.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbDI.Image = ((System.Drawing.Image)(resources.GetObject("pbDI.Image")));
            this.pbDI.Location = new System.Drawing.Point(191, 1);
            this.pbDI.Name = "pbDI";
            this.pbDI.Size = new System.Drawing.Size(47, 140);
            this.pbDI.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbDI.TabIndex = 27;
            this.pbDI.TabStop = false;
            // 
            // rgI_INi
            // 
            this.rgI_INi.EditValue = true;
            this.rgI_INi.Location = new System.Drawing.Point(5, 49);
            this.rgI_INi.Name = "rgI_INi";
            this.rgI_INi.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgI_INi.Properties.Appearance.Options.UseFont = true;
            this.rgI_INi.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Direct"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Inverted")});
            this.rgI_INi.Size = new System.Drawing.Size(186, 23);
            this.rgI_INi.TabIndex = 1;
            this.rgI_INi.SelectedIndexChanged += new System.EventHandler(this.rgI_IN_SelectedIndexChanged);
            // 
            // rgI_INi2
            // 
            this.rgI_INi2.EditValue = 1;
            this.rgI_INi2.Location = new System.Drawing.Point(5, 49);
            this.rgI_INi2.Name = "rgI_INi2";
            this.rgI_INi2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgI_INi2.Properties.Appearance.Options.UseFont = true;
            this.rgI_INi2.Properties.Columns = 3;
            this.rgI_INi2.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "1"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "0"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "0->1"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(3, "0<-1"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(4, "0<->1")});
            this.rgI_INi2.Size = new System.Drawing.Size(186, 45);
            this.rgI_INi2.TabIndex = 55;
            this.rgI_INi2.Visible = false;
            this.rgI_INi2.SelectedIndexChanged += new System.EventHandler(this.rgI_IN_SelectedIndexChanged);
            // 
            // gcO_RTC
            // 
            this.gcO_RTC.Controls.Add(this.rgO_RTCih);
            this.gcO_RTC.Controls.Add(this.rgO_RTCi);
            this.gcO_RTC.Controls.Add(this.simpleButton3);
            this.gcO_RTC.Controls.Add(this.rgO_RTC);
            this.gcO_RTC.Location = new System.Drawing.Point(337, 247);
            this.gcO_RTC.Name = "gcO_RTC";
            this.gcO_RTC.ShowCaption = false;
            this.gcO_RTC.Size = new System.Drawing.Size(328, 137);
            this.gcO_RTC.TabIndex = 8;
            this.gcO_RTC.Text = "Properties";
            this.gcO_RTC.Visible = false;
            // 
            // rgO_RTCih
            // 
            this.rgO_RTCih.EditValue = true;
            this.rgO_RTCih.Location = new System.Drawing.Point(5, 93);
            this.rgO_RTCih.Name = "rgO_RTCih";
            this.rgO_RTCih.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgO_RTCih.Properties.Appearance.Options.UseFont = true;
            this.rgO_RTCih.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "1"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "0")});
            this.rgO_RTCih.Size = new System.Drawing.Size(140, 23);
            this.rgO_RTCih.TabIndex = 0;
            this.rgO_RTCih.SelectedIndexChanged += new System.EventHandler(this.rgO_RTC_SelectedIndexChanged);
            // 
            // rgO_RTCi
            // 
            this.rgO_RTCi.EditValue = true;
            this.rgO_RTCi.Location = new System.Drawing.Point(5, 49);
            this.rgO_RTCi.Name = "rgO_RTCi";
            this.rgO_RTCi.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.rgO_RTCi.Properties.Appearance.Options.UseFont = true;
            this.rgO_RTCi.Properties.Columns = 1;
        }
        #endregion
    }
}
