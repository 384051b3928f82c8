namespace QUADETOR.GUILib
{
    partial class C_IO_Item
    {
        private void InitializeComponentPart4()
        {
            this.clDS_flags.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(4096, "Frequency", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(16384, "Time adjusted", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(32768, "10 minute tick", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(8192, "Flex disconnected", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(1, "UIP 1-phase"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(2, "UIP 2-phase"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(4, "UIP 3-phase"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(16, "PST 1-phase"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(32, "PST 2-phase"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(64, "PST 3-phase"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(256, "PLT 1-phase"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(512, "PLT 2-phase"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(1024, "PLT 3-phase")});
            this.clDS_flags.Location = new System.Drawing.Point(11, 21);
            this.clDS_flags.MultiColumn = true;
            this.clDS_flags.Name = "clDS_flags";
            this.clDS_flags.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.clDS_flags.Size = new System.Drawing.Size(404, 88);
            this.clDS_flags.TabIndex = 90;
            this.clDS_flags.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clDS_flags_ItemCheck);
            // 
            // labelControl74
            // 
            this.labelControl74.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl74.Appearance.Options.UseFont = true;
            this.labelControl74.Location = new System.Drawing.Point(14, 4);
            this.labelControl74.Name = "labelControl74";
            this.labelControl74.Size = new System.Drawing.Size(25, 13);
            this.labelControl74.TabIndex = 89;
            this.labelControl74.Text = "Flags";
            // 
            // gI_State
            // 
            this.gI_State.Controls.Add(this.labelControl53);
            this.gI_State.Controls.Add(this.labelControl54);
            this.gI_State.Controls.Add(this.clPUF_phase);
            this.gI_State.Controls.Add(this.sePUFh);
            this.gI_State.Controls.Add(this.sePUFfd3);
            this.gI_State.Controls.Add(this.sePUFfd2);
            this.gI_State.Controls.Add(this.sePUFfd1);
            this.gI_State.Controls.Add(this.sePUFfd0);
            this.gI_State.Controls.Add(this.labelControl48);
            this.gI_State.Controls.Add(this.sePUFf3);
            this.gI_State.Controls.Add(this.labelControl49);
            this.gI_State.Controls.Add(this.sePUFf2);
            this.gI_State.Controls.Add(this.labelControl50);
            this.gI_State.Controls.Add(this.sePUFf1);
            this.gI_State.Controls.Add(this.labelControl51);
            this.gI_State.Controls.Add(this.sePUFf0);
            this.gI_State.Controls.Add(this.labelControl52);
            this.gI_State.Controls.Add(this.sePUFud3);
            this.gI_State.Controls.Add(this.sePUFud2);
            this.gI_State.Controls.Add(this.sePUFud1);
            this.gI_State.Controls.Add(this.sePUFud0);
            this.gI_State.Controls.Add(this.labelControl46);
            this.gI_State.Controls.Add(this.labelControl45);
            this.gI_State.Controls.Add(this.sePUFu3);
            this.gI_State.Controls.Add(this.labelControl44);
            this.gI_State.Controls.Add(this.sePUFu2);
            this.gI_State.Controls.Add(this.labelControl43);
            this.gI_State.Controls.Add(this.sePUFu1);
            this.gI_State.Controls.Add(this.labelControl42);
            this.gI_State.Controls.Add(this.sePUFu0);
            this.gI_State.Controls.Add(this.labelControl41);
            this.gI_State.Controls.Add(this.labelControl47);
            this.gI_State.Location = new System.Drawing.Point(8, 25);
            this.gI_State.Name = "gI_State";
            this.gI_State.ShowCaption = false;
            this.gI_State.Size = new System.Drawing.Size(474, 115);
            this.gI_State.TabIndex = 21;
            this.gI_State.Text = "Properties";
            this.gI_State.Visible = false;
            // 
            // labelControl53
            // 
            this.labelControl53.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl53.Appearance.Options.UseFont = true;
            this.labelControl53.Location = new System.Drawing.Point(329, 5);
            this.labelControl53.Name = "labelControl53";
            this.labelControl53.Size = new System.Drawing.Size(62, 13);
            this.labelControl53.TabIndex = 85;
            this.labelControl53.Text = "Hold Time [s]";
            // 
            // labelControl54
            // 
            this.labelControl54.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl54.Appearance.Options.UseFont = true;
            this.labelControl54.Location = new System.Drawing.Point(324, 49);
            this.labelControl54.Name = "labelControl54";
            this.labelControl54.Size = new System.Drawing.Size(29, 13);
            this.labelControl54.TabIndex = 88;
            this.labelControl54.Text = "Phase";
            // 
            // clPUF_phase
            // 
            this.clPUF_phase.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.clPUF_phase.Appearance.Options.UseFont = true;
            this.clPUF_phase.CheckOnClick = true;
            this.clPUF_phase.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(0, "L1", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(1, "L2", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(2, "L3", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(3, "L4", System.Windows.Forms.CheckState.Checked)});
            this.clPUF_phase.Location = new System.Drawing.Point(324, 68);
            this.clPUF_phase.MultiColumn = true;
            this.clPUF_phase.Name = "clPUF_phase";
            this.clPUF_phase.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.clPUF_phase.Size = new System.Drawing.Size(82, 42);
            this.clPUF_phase.TabIndex = 87;
            this.clPUF_phase.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clPUF_phase_ItemCheck);
            // 
            // sePUFh
            // 
            this.sePUFh.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFh.Location = new System.Drawing.Point(324, 22);
            this.sePUFh.Name = "sePUFh";
            this.sePUFh.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFh.Properties.Appearance.Options.UseFont = true;
            this.sePUFh.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFh.Size = new System.Drawing.Size(56, 20);
            this.sePUFh.TabIndex = 86;
            this.sePUFh.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // sePUFfd3
            // 
            this.sePUFfd3.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFfd3.Location = new System.Drawing.Point(255, 94);
            this.sePUFfd3.Name = "sePUFfd3";
            this.sePUFfd3.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFfd3.Properties.Appearance.Options.UseFont = true;
            this.sePUFfd3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFfd3.Size = new System.Drawing.Size(56, 20);
            this.sePUFfd3.TabIndex = 84;
            this.sePUFfd3.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // sePUFfd2
            // 
            this.sePUFfd2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFfd2.Location = new System.Drawing.Point(255, 70);
            this.sePUFfd2.Name = "sePUFfd2";
            this.sePUFfd2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFfd2.Properties.Appearance.Options.UseFont = true;
            this.sePUFfd2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFfd2.Size = new System.Drawing.Size(56, 20);
            this.sePUFfd2.TabIndex = 83;
            this.sePUFfd2.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // sePUFfd1
            // 
            this.sePUFfd1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFfd1.Location = new System.Drawing.Point(255, 46);
            this.sePUFfd1.Name = "sePUFfd1";
            this.sePUFfd1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFfd1.Properties.Appearance.Options.UseFont = true;
            this.sePUFfd1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFfd1.Size = new System.Drawing.Size(56, 20);
            this.sePUFfd1.TabIndex = 82;
            this.sePUFfd1.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // sePUFfd0
            // 
            this.sePUFfd0.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFfd0.Location = new System.Drawing.Point(255, 22);
            this.sePUFfd0.Name = "sePUFfd0";
            this.sePUFfd0.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFfd0.Properties.Appearance.Options.UseFont = true;
            this.sePUFfd0.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFfd0.Size = new System.Drawing.Size(56, 20);
            this.sePUFfd0.TabIndex = 81;
            this.sePUFfd0.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // labelControl48
            // 
            this.labelControl48.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl48.Appearance.Options.UseFont = true;
            this.labelControl48.Location = new System.Drawing.Point(217, 5);
            this.labelControl48.Name = "labelControl48";
            this.labelControl48.Size = new System.Drawing.Size(12, 13);
            this.labelControl48.TabIndex = 79;
            this.labelControl48.Text = "Hz";
            // 
            // sePUFf3
            // 
            this.sePUFf3.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFf3.Location = new System.Drawing.Point(197, 94);
            this.sePUFf3.Name = "sePUFf3";
            this.sePUFf3.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFf3.Properties.Appearance.Options.UseFont = true;
            this.sePUFf3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFf3.Size = new System.Drawing.Size(56, 20);
            this.sePUFf3.TabIndex = 78;
            this.sePUFf3.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // labelControl49
            // 
            this.labelControl49.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl49.Appearance.Options.UseFont = true;
            this.labelControl49.Appearance.Options.UseTextOptions = true;
            this.labelControl49.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl49.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl49.Location = new System.Drawing.Point(160, 97);
            this.labelControl49.Name = "labelControl49";
            this.labelControl49.Size = new System.Drawing.Size(31, 13);
            this.labelControl49.TabIndex = 77;
            this.labelControl49.Text = "f>";
            // 
            // sePUFf2
            // 
            this.sePUFf2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFf2.Location = new System.Drawing.Point(197, 70);
            this.sePUFf2.Name = "sePUFf2";
            this.sePUFf2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFf2.Properties.Appearance.Options.UseFont = true;
            this.sePUFf2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFf2.Size = new System.Drawing.Size(56, 20);
            this.sePUFf2.TabIndex = 76;
            this.sePUFf2.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // labelControl50
            // 
            this.labelControl50.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl50.Appearance.Options.UseFont = true;
            this.labelControl50.Appearance.Options.UseTextOptions = true;
            this.labelControl50.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl50.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl50.Location = new System.Drawing.Point(160, 73);
            this.labelControl50.Name = "labelControl50";
            this.labelControl50.Size = new System.Drawing.Size(31, 13);
            this.labelControl50.TabIndex = 75;
            this.labelControl50.Text = "f>";
            // 
            // sePUFf1
            // 
            this.sePUFf1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFf1.Location = new System.Drawing.Point(197, 46);
            this.sePUFf1.Name = "sePUFf1";
            this.sePUFf1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFf1.Properties.Appearance.Options.UseFont = true;
            this.sePUFf1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFf1.Size = new System.Drawing.Size(56, 20);
            this.sePUFf1.TabIndex = 74;
            this.sePUFf1.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // labelControl51
            // 
            this.labelControl51.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl51.Appearance.Options.UseFont = true;
            this.labelControl51.Appearance.Options.UseTextOptions = true;
            this.labelControl51.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl51.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl51.Location = new System.Drawing.Point(160, 49);
            this.labelControl51.Name = "labelControl51";
            this.labelControl51.Size = new System.Drawing.Size(31, 13);
            this.labelControl51.TabIndex = 73;
            this.labelControl51.Text = "f<";
            // 
            // sePUFf0
            // 
            this.sePUFf0.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFf0.Location = new System.Drawing.Point(197, 22);
            this.sePUFf0.Name = "sePUFf0";
            this.sePUFf0.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFf0.Properties.Appearance.Options.UseFont = true;
            this.sePUFf0.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFf0.Size = new System.Drawing.Size(56, 20);
            this.sePUFf0.TabIndex = 72;
            this.sePUFf0.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // labelControl52
            // 
            this.labelControl52.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl52.Appearance.Options.UseFont = true;
            this.labelControl52.Appearance.Options.UseTextOptions = true;
            this.labelControl52.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl52.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl52.Location = new System.Drawing.Point(160, 25);
            this.labelControl52.Name = "labelControl52";
            this.labelControl52.Size = new System.Drawing.Size(31, 13);
            this.labelControl52.TabIndex = 71;
            this.labelControl52.Text = "f<";
            // 
            // sePUFud3
            // 
            this.sePUFud3.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFud3.Location = new System.Drawing.Point(100, 94);
            this.sePUFud3.Name = "sePUFud3";
            this.sePUFud3.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFud3.Properties.Appearance.Options.UseFont = true;
            this.sePUFud3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFud3.Size = new System.Drawing.Size(56, 20);
            this.sePUFud3.TabIndex = 70;
            this.sePUFud3.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // sePUFud2
            // 
            this.sePUFud2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFud2.Location = new System.Drawing.Point(100, 70);
            this.sePUFud2.Name = "sePUFud2";
            this.sePUFud2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFud2.Properties.Appearance.Options.UseFont = true;
            this.sePUFud2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFud2.Size = new System.Drawing.Size(56, 20);
            this.sePUFud2.TabIndex = 69;
            this.sePUFud2.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // sePUFud1
            // 
            this.sePUFud1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFud1.Location = new System.Drawing.Point(100, 46);
            this.sePUFud1.Name = "sePUFud1";
            this.sePUFud1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFud1.Properties.Appearance.Options.UseFont = true;
            this.sePUFud1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFud1.Size = new System.Drawing.Size(56, 20);
            this.sePUFud1.TabIndex = 68;
            this.sePUFud1.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // sePUFud0
            // 
            this.sePUFud0.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFud0.Location = new System.Drawing.Point(100, 22);
            this.sePUFud0.Name = "sePUFud0";
            this.sePUFud0.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFud0.Properties.Appearance.Options.UseFont = true;
            this.sePUFud0.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFud0.Size = new System.Drawing.Size(56, 20);
            this.sePUFud0.TabIndex = 67;
            this.sePUFud0.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // labelControl46
            // 
            this.labelControl46.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl46.Appearance.Options.UseFont = true;
            this.labelControl46.Appearance.Options.UseTextOptions = true;
            this.labelControl46.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl46.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl46.Location = new System.Drawing.Point(89, 5);
            this.labelControl46.Name = "labelControl46";
            this.labelControl46.Size = new System.Drawing.Size(84, 13);
            this.labelControl46.TabIndex = 66;
            this.labelControl46.Text = "Delay [s]";
            // 
            // labelControl45
            // 
            this.labelControl45.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl45.Appearance.Options.UseFont = true;
            this.labelControl45.Location = new System.Drawing.Point(47, 5);
            this.labelControl45.Name = "labelControl45";
            this.labelControl45.Size = new System.Drawing.Size(38, 13);
            this.labelControl45.TabIndex = 65;
            this.labelControl45.Text = "%Unom";
            // 
            // sePUFu3
            // 
            this.sePUFu3.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFu3.Location = new System.Drawing.Point(42, 94);
            this.sePUFu3.Name = "sePUFu3";
            this.sePUFu3.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFu3.Properties.Appearance.Options.UseFont = true;
            this.sePUFu3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFu3.Size = new System.Drawing.Size(56, 20);
            this.sePUFu3.TabIndex = 64;
            this.sePUFu3.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // labelControl44
            // 
            this.labelControl44.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl44.Appearance.Options.UseFont = true;
            this.labelControl44.Appearance.Options.UseTextOptions = true;
            this.labelControl44.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl44.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl44.Location = new System.Drawing.Point(5, 97);
            this.labelControl44.Name = "labelControl44";
            this.labelControl44.Size = new System.Drawing.Size(31, 13);
            this.labelControl44.TabIndex = 63;
            this.labelControl44.Text = "U>";
            // 
            // sePUFu2
            // 
            this.sePUFu2.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFu2.Location = new System.Drawing.Point(42, 70);
            this.sePUFu2.Name = "sePUFu2";
            this.sePUFu2.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFu2.Properties.Appearance.Options.UseFont = true;
            this.sePUFu2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFu2.Size = new System.Drawing.Size(56, 20);
            this.sePUFu2.TabIndex = 62;
            this.sePUFu2.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // labelControl43
            // 
            this.labelControl43.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl43.Appearance.Options.UseFont = true;
            this.labelControl43.Appearance.Options.UseTextOptions = true;
            this.labelControl43.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl43.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl43.Location = new System.Drawing.Point(5, 73);
            this.labelControl43.Name = "labelControl43";
            this.labelControl43.Size = new System.Drawing.Size(31, 13);
            this.labelControl43.TabIndex = 61;
            this.labelControl43.Text = "U>";
            // 
            // sePUFu1
            // 
            this.sePUFu1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFu1.Location = new System.Drawing.Point(42, 46);
            this.sePUFu1.Name = "sePUFu1";
            this.sePUFu1.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFu1.Properties.Appearance.Options.UseFont = true;
            this.sePUFu1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFu1.Size = new System.Drawing.Size(56, 20);
            this.sePUFu1.TabIndex = 60;
            this.sePUFu1.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // labelControl42
            // 
            this.labelControl42.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl42.Appearance.Options.UseFont = true;
            this.labelControl42.Appearance.Options.UseTextOptions = true;
            this.labelControl42.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl42.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl42.Location = new System.Drawing.Point(5, 49);
            this.labelControl42.Name = "labelControl42";
            this.labelControl42.Size = new System.Drawing.Size(31, 13);
            this.labelControl42.TabIndex = 59;
            this.labelControl42.Text = "U<";
            // 
            // sePUFu0
            // 
            this.sePUFu0.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePUFu0.Location = new System.Drawing.Point(42, 22);
            this.sePUFu0.Name = "sePUFu0";
            this.sePUFu0.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sePUFu0.Properties.Appearance.Options.UseFont = true;
            this.sePUFu0.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePUFu0.Size = new System.Drawing.Size(56, 20);
            this.sePUFu0.TabIndex = 58;
            this.sePUFu0.EditValueChanged += new System.EventHandler(this.sePUFu0_EditValueChanged);
            // 
            // labelControl41
            // 
            this.labelControl41.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl41.Appearance.Options.UseFont = true;
            this.labelControl41.Appearance.Options.UseTextOptions = true;
            this.labelControl41.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl41.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl41.Location = new System.Drawing.Point(5, 25);
            this.labelControl41.Name = "labelControl41";
            this.labelControl41.Size = new System.Drawing.Size(31, 13);
            this.labelControl41.TabIndex = 57;
            this.labelControl41.Text = "U<";
            // 
            // labelControl47
            // 
            this.labelControl47.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl47.Appearance.Options.UseFont = true;
            this.labelControl47.Appearance.Options.UseTextOptions = true;
            this.labelControl47.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl47.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl47.Location = new System.Drawing.Point(241, 5);
            this.labelControl47.Name = "labelControl47";
            this.labelControl47.Size = new System.Drawing.Size(84, 13);
            this.labelControl47.TabIndex = 80;
            this.labelControl47.Text = "Delay [s]";
            // 
            // gZNVN_State
            // 
            this.gZNVN_State.Controls.Add(this.labelControl129);
            this.gZNVN_State.Controls.Add(this.labelControl131);
            this.gZNVN_State.Controls.Add(this.labelControl134);
            this.gZNVN_State.Controls.Add(this.seZNVNumez);
            this.gZNVN_State.Controls.Add(this.labelControl135);
            this.gZNVN_State.Controls.Add(this.seZNVNn);
            this.gZNVN_State.Location = new System.Drawing.Point(8, 25);
            this.gZNVN_State.Name = "gZNVN_State";
            this.gZNVN_State.ShowCaption = false;
            this.gZNVN_State.Size = new System.Drawing.Size(474, 114);
            this.gZNVN_State.TabIndex = 63;
            this.gZNVN_State.Text = "Properties";
            this.gZNVN_State.Visible = false;
            // 
            // labelControl129
            // 
            this.labelControl129.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl129.Appearance.Options.UseFont = true;
            this.labelControl129.Location = new System.Drawing.Point(162, 48);
            this.labelControl129.Name = "labelControl129";
            this.labelControl129.Size = new System.Drawing.Size(41, 13);
            this.labelControl129.TabIndex = 97;
            this.labelControl129.Text = "% Unom";
            // 
            // labelControl131
            // 
            this.labelControl131.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl131.Appearance.Options.UseFont = true;
            this.labelControl131.Location = new System.Drawing.Point(162, 22);
            this.labelControl131.Name = "labelControl131";
            this.labelControl131.Size = new System.Drawing.Size(57, 13);
            this.labelControl131.TabIndex = 96;
            this.labelControl131.Text = "Half Periods";
            // 
            // labelControl134
            // 
            this.labelControl134.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl134.Appearance.Options.UseFont = true;
            this.labelControl134.Appearance.Options.UseTextOptions = true;
            this.labelControl134.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl134.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl134.Location = new System.Drawing.Point(54, 48);
            this.labelControl134.Name = "labelControl134";
            this.labelControl134.Size = new System.Drawing.Size(31, 13);
            this.labelControl134.TabIndex = 92;
            this.labelControl134.Text = "Umez";
            // 
            // seZNVNumez
            // 
            this.seZNVNumez.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seZNVNumez.Location = new System.Drawing.Point(91, 45);
            this.seZNVNumez.Name = "seZNVNumez";
            this.seZNVNumez.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seZNVNumez.Properties.Appearance.Options.UseFont = true;
            this.seZNVNumez.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seZNVNumez.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.seZNVNumez.Size = new System.Drawing.Size(68, 20);
            this.seZNVNumez.TabIndex = 91;
            this.seZNVNumez.EditValueChanged += new System.EventHandler(this.seZNVNn_EditValueChanged);
            // 
            // labelControl135
            // 
            this.labelControl135.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl135.Appearance.Options.UseFont = true;
            this.labelControl135.Appearance.Options.UseTextOptions = true;
            this.labelControl135.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl135.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl135.Location = new System.Drawing.Point(55, 22);
            this.labelControl135.Name = "labelControl135";
            this.labelControl135.Size = new System.Drawing.Size(31, 13);
            this.labelControl135.TabIndex = 90;
            this.labelControl135.Text = "N";
            // 
            // seZNVNn
            // 
            this.seZNVNn.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seZNVNn.Location = new System.Drawing.Point(91, 19);
            this.seZNVNn.Name = "seZNVNn";
            this.seZNVNn.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seZNVNn.Properties.Appearance.Options.UseFont = true;
            this.seZNVNn.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seZNVNn.Properties.IsFloatValue = false;
            this.seZNVNn.Properties.Mask.EditMask = "N00";
            this.seZNVNn.Properties.MaxValue = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.seZNVNn.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seZNVNn.Size = new System.Drawing.Size(68, 20);
            this.seZNVNn.TabIndex = 89;
            this.seZNVNn.EditValueChanged += new System.EventHandler(this.seZNVNn_EditValueChanged);
            // 
            // gHISTE_State
            // 
            this.gHISTE_State.Controls.Add(this.labelControl85);
            this.gHISTE_State.Controls.Add(this.labelControl84);
            this.gHISTE_State.Controls.Add(this.labelControl83);
            this.gHISTE_State.Controls.Add(this.cHISTEdU);
            this.gHISTE_State.Controls.Add(this.labelControl82);
            this.gHISTE_State.Controls.Add(this.seHISTETim);
            this.gHISTE_State.Controls.Add(this.labelControl80);
            this.gHISTE_State.Controls.Add(this.seHISTEdU);
            this.gHISTE_State.Controls.Add(this.labelControl79);
            this.gHISTE_State.Controls.Add(this.seHISTEdP);
            this.gHISTE_State.Location = new System.Drawing.Point(8, 25);
            this.gHISTE_State.Name = "gHISTE_State";
            this.gHISTE_State.ShowCaption = false;
            this.gHISTE_State.Size = new System.Drawing.Size(474, 114);
            this.gHISTE_State.TabIndex = 60;
            this.gHISTE_State.Text = "Properties";
            this.gHISTE_State.Visible = false;
            // 
            // labelControl85
            // 
            this.labelControl85.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl85.Appearance.Options.UseFont = true;
            this.labelControl85.Location = new System.Drawing.Point(162, 74);
            this.labelControl85.Name = "labelControl85";
            this.labelControl85.Size = new System.Drawing.Size(85, 13);
            this.labelControl85.TabIndex = 98;
            this.labelControl85.Text = "Agregation cycles";
            // 
            // labelControl84
            // 
            this.labelControl84.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl84.Appearance.Options.UseFont = true;
            this.labelControl84.Location = new System.Drawing.Point(162, 48);
            this.labelControl84.Name = "labelControl84";
            this.labelControl84.Size = new System.Drawing.Size(41, 13);
            this.labelControl84.TabIndex = 97;
            this.labelControl84.Text = "% Unom";
            // 
            // labelControl83
            // 
            this.labelControl83.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl83.Appearance.Options.UseFont = true;
            this.labelControl83.Location = new System.Drawing.Point(162, 22);
            this.labelControl83.Name = "labelControl83";
            this.labelControl83.Size = new System.Drawing.Size(40, 13);
            this.labelControl83.TabIndex = 96;
            this.labelControl83.Text = "% Pnom";
            // 
            // cHISTEdU
            // 
            this.cHISTEdU.Location = new System.Drawing.Point(86, 46);
            this.cHISTEdU.Name = "cHISTEdU";
            this.cHISTEdU.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cHISTEdU.Properties.Appearance.Options.UseFont = true;
            this.cHISTEdU.Properties.Caption = "";
            this.cHISTEdU.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cHISTEdU.Size = new System.Drawing.Size(22, 19);
            this.cHISTEdU.TabIndex = 95;
            this.cHISTEdU.EditValueChanged += new System.EventHandler(this.seHISTEdP_EditValueChanged);
            // 
            // labelControl82
            // 
            this.labelControl82.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl82.Appearance.Options.UseFont = true;
            this.labelControl82.Appearance.Options.UseTextOptions = true;
            this.labelControl82.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl82.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl82.Location = new System.Drawing.Point(54, 74);
            this.labelControl82.Name = "labelControl82";
            this.labelControl82.Size = new System.Drawing.Size(31, 13);
            this.labelControl82.TabIndex = 94;
            this.labelControl82.Text = "Tmin";
            // 
            // seHISTETim
            // 
            this.seHISTETim.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seHISTETim.Location = new System.Drawing.Point(91, 71);
            this.seHISTETim.Name = "seHISTETim";
            this.seHISTETim.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seHISTETim.Properties.Appearance.Options.UseFont = true;
            this.seHISTETim.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seHISTETim.Properties.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.seHISTETim.Size = new System.Drawing.Size(68, 20);
            this.seHISTETim.TabIndex = 93;
            this.seHISTETim.EditValueChanged += new System.EventHandler(this.seHISTEdP_EditValueChanged);
            // 
            // labelControl80
            // 
            this.labelControl80.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl80.Appearance.Options.UseFont = true;
            this.labelControl80.Appearance.Options.UseTextOptions = true;
            this.labelControl80.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl80.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl80.Location = new System.Drawing.Point(54, 48);
            this.labelControl80.Name = "labelControl80";
            this.labelControl80.Size = new System.Drawing.Size(31, 13);
            this.labelControl80.TabIndex = 92;
            this.labelControl80.Text = "dU";
            // 
            // seHISTEdU
            // 
            this.seHISTEdU.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seHISTEdU.Location = new System.Drawing.Point(109, 45);
            this.seHISTEdU.Name = "seHISTEdU";
            this.seHISTEdU.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seHISTEdU.Properties.Appearance.Options.UseFont = true;
            this.seHISTEdU.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seHISTEdU.Size = new System.Drawing.Size(50, 20);
            this.seHISTEdU.TabIndex = 91;
            this.seHISTEdU.EditValueChanged += new System.EventHandler(this.seHISTEdP_EditValueChanged);
            // 
            // labelControl79
            // 
            this.labelControl79.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl79.Appearance.Options.UseFont = true;
            this.labelControl79.Appearance.Options.UseTextOptions = true;
            this.labelControl79.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl79.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl79.Location = new System.Drawing.Point(55, 22);
            this.labelControl79.Name = "labelControl79";
            this.labelControl79.Size = new System.Drawing.Size(31, 13);
            this.labelControl79.TabIndex = 90;
            this.labelControl79.Text = "dP";
            // 
            // seHISTEdP
            // 
            this.seHISTEdP.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seHISTEdP.Location = new System.Drawing.Point(91, 19);
            this.seHISTEdP.Name = "seHISTEdP";
            this.seHISTEdP.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.seHISTEdP.Properties.Appearance.Options.UseFont = true;
            this.seHISTEdP.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
        }
    }
}
