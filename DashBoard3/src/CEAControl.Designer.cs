namespace DashBoard3
{
    partial class CEAControl
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            this.lDownloadArchives = new DevExpress.XtraEditors.LabelControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.lbFile = new DevExpress.XtraEditors.ListBoxControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.intervalPanel1 = new QUADETOR.GUILib.IntervalPanel();
            this.lStatus = new DevExpress.XtraEditors.LabelControl();
            this.lStatusss = new DevExpress.XtraEditors.LabelControl();
            this.cFileName = new DevExpress.XtraEditors.ComboBoxEdit();
            this.bPath = new DevExpress.XtraEditors.ButtonEdit();
            this.lfilename = new DevExpress.XtraEditors.LabelControl();
            this.ldirectory = new DevExpress.XtraEditors.LabelControl();
            this.bDownload = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFileName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bPath.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lDownloadArchives
            // 
            this.lDownloadArchives.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.lDownloadArchives.Appearance.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Bold);
            this.lDownloadArchives.Appearance.Options.UseFont = true;
            this.lDownloadArchives.Appearance.Options.UseTextOptions = true;
            this.lDownloadArchives.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lDownloadArchives.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lDownloadArchives.Location = new System.Drawing.Point(2, 2);
            this.lDownloadArchives.Name = "lDownloadArchives";
            this.lDownloadArchives.Size = new System.Drawing.Size(1023, 62);
            this.lDownloadArchives.TabIndex = 1;
            this.lDownloadArchives.Text = "CEA Manager";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerControl1.Location = new System.Drawing.Point(3, 70);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.lbFile);
            this.splitContainerControl1.Panel1.Controls.Add(this.simpleButton1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.intervalPanel1);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(1019, 282);
            this.splitContainerControl1.SplitterPosition = 539;
            this.splitContainerControl1.TabIndex = 2;
            // 
            // lbFile
            // 
            this.lbFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbFile.Location = new System.Drawing.Point(3, 61);
            this.lbFile.Name = "lbFile";
            this.lbFile.Size = new System.Drawing.Size(535, 221);
            this.lbFile.TabIndex = 1;
            // 
            // simpleButton1
            // 
            this.simpleButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButton1.Appearance.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Bold);
            this.simpleButton1.Appearance.Options.UseFont = true;
            this.simpleButton1.Location = new System.Drawing.Point(3, 3);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(535, 52);
            this.simpleButton1.TabIndex = 0;
            this.simpleButton1.Text = "Select Files";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // intervalPanel1
            // 
            this.intervalPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.intervalPanel1.HideGraph = false;
            this.intervalPanel1.Location = new System.Drawing.Point(0, 0);
            this.intervalPanel1.Name = "intervalPanel1";
            this.intervalPanel1.ShowAggregation = true;
            this.intervalPanel1.ShowFix = false;
            this.intervalPanel1.ShowSubdivision = true;
            this.intervalPanel1.Size = new System.Drawing.Size(475, 282);
            this.intervalPanel1.TabIndex = 1;
            // 
            // lStatus
            // 
            this.lStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lStatus.Location = new System.Drawing.Point(222, 413);
            this.lStatus.Name = "lStatus";
            this.lStatus.Size = new System.Drawing.Size(150, 13);
            this.lStatus.TabIndex = 23;
            this.lStatus.Text = "Select Files and Destination File";
            // 
            // lStatusss
            // 
            this.lStatusss.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lStatusss.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lStatusss.Appearance.Options.UseFont = true;
            this.lStatusss.Appearance.Options.UseTextOptions = true;
            this.lStatusss.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lStatusss.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lStatusss.Location = new System.Drawing.Point(75, 413);
            this.lStatusss.Name = "lStatusss";
            this.lStatusss.Size = new System.Drawing.Size(141, 13);
            this.lStatusss.TabIndex = 22;
            this.lStatusss.Text = "Status:";
            // 
            // cFileName
            // 
            this.cFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFileName.Location = new System.Drawing.Point(222, 384);
            this.cFileName.Name = "cFileName";
            this.cFileName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, true, true, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.cFileName.Size = new System.Drawing.Size(797, 20);
            this.cFileName.TabIndex = 21;
            this.cFileName.SelectedIndexChanged += new System.EventHandler(this.cFileName_SelectedIndexChanged);
            this.cFileName.EditValueChanged += new System.EventHandler(this.cFileName_EditValueChanged);
            // 
            // bPath
            // 
            this.bPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bPath.Location = new System.Drawing.Point(222, 358);
            this.bPath.Name = "bPath";
            this.bPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", -1, true, true, true, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.bPath.Size = new System.Drawing.Size(797, 20);
            this.bPath.TabIndex = 20;
            this.bPath.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.bPath_ButtonClick);
            // 
            // lfilename
            // 
            this.lfilename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lfilename.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lfilename.Appearance.Options.UseFont = true;
            this.lfilename.Appearance.Options.UseTextOptions = true;
            this.lfilename.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lfilename.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lfilename.Location = new System.Drawing.Point(75, 387);
            this.lfilename.Name = "lfilename";
            this.lfilename.Size = new System.Drawing.Size(141, 13);
            this.lfilename.TabIndex = 19;
            this.lfilename.Text = "File Name:";
            // 
            // ldirectory
            // 
            this.ldirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ldirectory.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.ldirectory.Appearance.Options.UseFont = true;
            this.ldirectory.Appearance.Options.UseTextOptions = true;
            this.ldirectory.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ldirectory.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.ldirectory.Location = new System.Drawing.Point(75, 361);
            this.ldirectory.Name = "ldirectory";
            this.ldirectory.Size = new System.Drawing.Size(141, 13);
            this.ldirectory.TabIndex = 18;
            this.ldirectory.Text = "Directory:";
            // 
            // bDownload
            // 
            this.bDownload.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bDownload.Appearance.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Bold);
            this.bDownload.Appearance.ForeColor = System.Drawing.Color.DarkGreen;
            this.bDownload.Appearance.Options.UseFont = true;
            this.bDownload.Appearance.Options.UseForeColor = true;
            this.bDownload.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.bDownload.Location = new System.Drawing.Point(3, 437);
            this.bDownload.Name = "bDownload";
            this.bDownload.Size = new System.Drawing.Size(1019, 52);
            this.bDownload.TabIndex = 17;
            this.bDownload.Text = "Process Selected Files";
            this.bDownload.EnabledChanged += new System.EventHandler(this.bDownload_EnabledChanged);
            this.bDownload.Click += new System.EventHandler(this.bDownload_Click);
            // 
            // CEAControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lStatus);
            this.Controls.Add(this.lStatusss);
            this.Controls.Add(this.cFileName);
            this.Controls.Add(this.bPath);
            this.Controls.Add(this.lfilename);
            this.Controls.Add(this.ldirectory);
            this.Controls.Add(this.bDownload);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.lDownloadArchives);
            this.Name = "CEAControl";
            this.Size = new System.Drawing.Size(1025, 492);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lbFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFileName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bPath.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private DevExpress.XtraEditors.LabelControl lDownloadArchives;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.LabelControl lStatus;
        private DevExpress.XtraEditors.LabelControl lStatusss;
        private DevExpress.XtraEditors.ComboBoxEdit cFileName;
        private DevExpress.XtraEditors.ButtonEdit bPath;
        private DevExpress.XtraEditors.LabelControl lfilename;
        private DevExpress.XtraEditors.LabelControl ldirectory;
        private DevExpress.XtraEditors.SimpleButton bDownload;
        private QUADETOR.GUILib.IntervalPanel intervalPanel1;
        private DevExpress.XtraEditors.ListBoxControl lbFile;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
    }
}
