using System;
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using ENVIS.Model;

namespace EMC_LFReport.eplug {
    class SettingPanel : QUADETOR.GUILib.TT.Reports.ReportPage {
        private Setting set;
        private System.ComponentModel.IContainer components = null;
        public DevExpress.XtraEditors.ComboBoxEdit cPQDataSource;
        private DevExpress.XtraEditors.LabelControl lblDS;
        public DevExpress.XtraEditors.CheckEdit chkShowHarmLimits;
        private DevExpress.XtraEditors.CheckedListBoxControl chkPlugins;
        public DevExpress.XtraEditors.CheckEdit chkClass3;
        public DevExpress.XtraEditors.CheckEdit chkClass2;
        public DevExpress.XtraEditors.CheckEdit chkClass1;
        public DevExpress.XtraEditors.CheckEdit chkSummary;
        public DevExpress.XtraEditors.CheckEdit chkDetails;
        public DevExpress.XtraEditors.CheckEdit chkHideOK;
        public DevExpress.XtraEditors.CheckEdit rbEN2;
        public DevExpress.XtraEditors.CheckEdit rbEN4;
        public DevExpress.XtraEditors.CheckEdit rbEN12;

        private void Translate() {
            cPQDataSource.Properties.Items.Clear();
            cPQDataSource.Properties.Items.AddRange(new object[] { 
             Resources.GlobalTR.MainArchive,Resources.GlobalTR.PQArchive
            });
            cPQDataSource.SelectedIndex = 0;
            chkClass1.Properties.Caption = String.Format(Resources.GlobalTR.Class0, 1) + ": ";
            chkClass2.Properties.Caption = String.Format(Resources.GlobalTR.Class0, 2) + ": ";
            chkClass3.Properties.Caption = String.Format(Resources.GlobalTR.Class0, 3) + ": ";
            chkDetails.Properties.Caption = Resources.GlobalTR.Details + ": ";
            chkHideOK.Properties.Caption = Resources.GlobalTR.HideCompliantIntervals + ": ";
            chkShowHarmLimits.Properties.Caption = Resources.GlobalTR.HarmonicDetails + ": ";
            chkSummary.Properties.Caption = Resources.GlobalTR.Summary + ": ";
            lblDS.Text = Resources.GlobalTR.DataSource + ":";

        }

        public override string caption {
            get {
                return "EMC-LF";
            }
        }

        public override QUADETOR.GUILib.TT.Reports.PageSetup setting {
            get {
                RefreshSetting();
                return set;
            }
            set {
                set = value as Setting;
                RefreshUI();
            }
        }

        public override void RefreshSetting() {
            if (set == null) {
                set = new Setting();
            }

            set.UsePQMain = cPQDataSource.SelectedIndex == 1;
            set.Class1 = chkClass1.Checked;
            set.Class2 = chkClass2.Checked;
            set.Class3 = chkClass3.Checked;
            set.Summary = chkSummary.Checked;
            set.Details = chkDetails.Checked;
            set.HarmTable = chkShowHarmLimits.Checked;
            set.HideOK = chkHideOK.Checked;
            set.EN = rbEN2.Checked ? 0 : (rbEN12.Checked ? 2 : 1);
            List<string> s = new List<string>();
            foreach (CheckedListBoxItem item in chkPlugins.CheckedItems) {
                s.Add((item.Value as StringLocal).str);
            }
            set.plugs = s.ToArray();
        }

        public override void RefreshUI() {
            if (set == null) {
                return;
            }

            cPQDataSource.SelectedIndex = set.UsePQMain != false ? 1 : 0;
            chkClass1.Checked = set.Class1;
            chkClass2.Checked = set.Class2;
            chkClass3.Checked = set.Class3;
            chkSummary.Checked = set.Summary;
            chkDetails.Checked = set.Details;
            chkShowHarmLimits.Checked = set.HarmTable;
            chkHideOK.Checked = set.HideOK;
            switch (set.EN) {
                case 0:
                    rbEN2.Checked = true;
                    break;
                case 2:
                    rbEN12.Checked = true;
                    break;
                default:
                    rbEN4.Checked = true;
                    break;

            }
            string[] ss = set.plugs;
            chkPlugins.UnCheckAll();
            if (ss != null && ss.Length > 0) {
                string s;
                foreach (CheckedListBoxItem item in chkPlugins.Items) {
                    s = (item.Value as StringLocal).str;
                    if (Array.Exists(ss, str => { return str == s; })) {
                        item.CheckState = System.Windows.Forms.CheckState.Checked;
                    }
                }
            }
        }

        public override void LoadSetting() {
            setting = new Setting(regKey);
        }

        public SettingPanel() {
            InitializeComponent();
            Translate();
            List<PluginInfo> plugins = PluginCollection.GetPlugins<ENVIS.Facade.IValueListFunction>();
            if (plugins == null) {
                plugins = new List<PluginInfo>();
            }
            plugins.Insert(0, new PluginInfo(typeof(ENVIS.Facade.GrafPlugin)));
            if (plugins.Count > 0) {
                chkPlugins.Visible = true;
                List<PluginGenAttribute> attrs;
                foreach (PluginInfo info in plugins) {
                    attrs = info.GetAtributes<PluginGenAttribute>();
                    if (attrs == null || attrs.Count <= 0 || (attrs[0].Val & 1u) != 1u) {
                        chkPlugins.Items.Add(new StringLocal() { str = info.Name, Local = info.NameLocalized });
                    }
                }
            }
        }

        public class StringLocal {
            public string str;
            public string Local;
            public override string ToString() {
                return Local;
            }
        }

        private void chkClass1_CheckedChanged(object sender, EventArgs e) {
            if (!chkClass1.Checked && !chkClass2.Checked && !chkClass3.Checked) {
                if (sender == chkClass1) {
                    chkClass2.Checked = true;
                } else {
                    chkClass1.Checked = true;
                }
            }
        }

        private void chkSummary_CheckedChanged(object sender, EventArgs e) {
            if (!chkSummary.Checked) {
                chkDetails.Checked = true;
            }
        }

        private void chkDetails_CheckedChanged(object sender, EventArgs e) {
            if (!chkDetails.Checked) {
                chkSummary.Checked = true;
            }
            chkShowHarmLimits.Enabled = chkDetails.Checked;
        }

        private void rbEN4_CheckedChanged(object sender, EventArgs e) {
            bool gain = rbEN4.Checked;
            chkClass1.Visible = gain;
            chkClass2.Visible = gain;
            chkClass3.Visible = gain;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            cPQDataSource = new DevExpress.XtraEditors.ComboBoxEdit();
            lblDS = new DevExpress.XtraEditors.LabelControl();
            chkShowHarmLimits = new DevExpress.XtraEditors.CheckEdit();
            chkPlugins = new DevExpress.XtraEditors.CheckedListBoxControl();
            chkClass3 = new DevExpress.XtraEditors.CheckEdit();
            chkClass2 = new DevExpress.XtraEditors.CheckEdit();
            chkClass1 = new DevExpress.XtraEditors.CheckEdit();
            chkSummary = new DevExpress.XtraEditors.CheckEdit();
            chkDetails = new DevExpress.XtraEditors.CheckEdit();
            chkHideOK = new DevExpress.XtraEditors.CheckEdit();
            rbEN2 = new DevExpress.XtraEditors.CheckEdit();
            rbEN4 = new DevExpress.XtraEditors.CheckEdit();
            rbEN12 = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(cPQDataSource.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkShowHarmLimits.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkPlugins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkClass3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkClass2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkClass1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkSummary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkHideOK.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rbEN2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rbEN4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rbEN12.Properties)).BeginInit();
            SuspendLayout();
            // 
            // cPQDataSource
            // 
            cPQDataSource.Anchor = System.Windows.Forms.AnchorStyles.None;
            cPQDataSource.EditValue = "Main Archive";
            cPQDataSource.Location = new System.Drawing.Point(213, 12);
            cPQDataSource.Name = "cPQDataSource";
            cPQDataSource.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cPQDataSource.Properties.Items.AddRange(new object[] { "Main Archive", "PQ Archive" });
            cPQDataSource.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            cPQDataSource.Size = new System.Drawing.Size(119, 20);
            cPQDataSource.TabIndex = 29;
            // 
            // lblDS
            // 
            lblDS.Anchor = System.Windows.Forms.AnchorStyles.None;
            lblDS.Appearance.Options.UseTextOptions = true;
            lblDS.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblDS.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            lblDS.Location = new System.Drawing.Point(31, 16);
            lblDS.Name = "lblDS";
            lblDS.Size = new System.Drawing.Size(176, 13);
            lblDS.TabIndex = 31;
            lblDS.Text = "Data Source:";
            // 
            // chkShowHarmLimits
            // 
            chkShowHarmLimits.Anchor = System.Windows.Forms.AnchorStyles.None;
            chkShowHarmLimits.EditValue = true;
            chkShowHarmLimits.Location = new System.Drawing.Point(31, 188);
            chkShowHarmLimits.Name = "chkShowHarmLimits";
            chkShowHarmLimits.Properties.Appearance.Options.UseTextOptions = true;
            chkShowHarmLimits.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            chkShowHarmLimits.Properties.Caption = "Harmonic Details: ";
            chkShowHarmLimits.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            chkShowHarmLimits.Size = new System.Drawing.Size(199, 19);
            chkShowHarmLimits.TabIndex = 39;
            // 
            // chkPlugins
            // 
            chkPlugins.Anchor = System.Windows.Forms.AnchorStyles.None;
            chkPlugins.CheckOnClick = true;
            chkPlugins.Location = new System.Drawing.Point(236, 140);
            chkPlugins.Name = "chkPlugins";
            chkPlugins.Size = new System.Drawing.Size(152, 96);
            chkPlugins.TabIndex = 44;
            chkPlugins.Visible = false;
            // 
            // chkClass3
            // 
            chkClass3.Anchor = System.Windows.Forms.AnchorStyles.None;
            chkClass3.EditValue = true;
            chkClass3.Location = new System.Drawing.Point(229, 113);
            chkClass3.Name = "chkClass3";
            chkClass3.Properties.Appearance.Options.UseTextOptions = true;
            chkClass3.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            chkClass3.Properties.Caption = "Class 3: ";
            chkClass3.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            chkClass3.Size = new System.Drawing.Size(103, 19);
            chkClass3.TabIndex = 45;
            chkClass3.CheckedChanged += new System.EventHandler(chkClass1_CheckedChanged);
            // 
            // chkClass2
            // 
            chkClass2.Anchor = System.Windows.Forms.AnchorStyles.None;
            chkClass2.EditValue = true;
            chkClass2.Location = new System.Drawing.Point(229, 88);
            chkClass2.Name = "chkClass2";
            chkClass2.Properties.Appearance.Options.UseTextOptions = true;
            chkClass2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            chkClass2.Properties.Caption = "Class 2: ";
            chkClass2.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            chkClass2.Size = new System.Drawing.Size(103, 19);
            chkClass2.TabIndex = 46;
            chkClass2.CheckedChanged += new System.EventHandler(chkClass1_CheckedChanged);
            // 
            // chkClass1
            // 
            chkClass1.Anchor = System.Windows.Forms.AnchorStyles.None;
            chkClass1.EditValue = true;
            chkClass1.Location = new System.Drawing.Point(229, 63);
            chkClass1.Name = "chkClass1";
            chkClass1.Properties.Appearance.Options.UseTextOptions = true;
            chkClass1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            chkClass1.Properties.Caption = "Class 1: ";
            chkClass1.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            chkClass1.Size = new System.Drawing.Size(103, 19);
            chkClass1.TabIndex = 47;
            chkClass1.CheckedChanged += new System.EventHandler(chkClass1_CheckedChanged);
            // 
            // chkSummary
            // 
            chkSummary.Anchor = System.Windows.Forms.AnchorStyles.None;
            chkSummary.EditValue = true;
            chkSummary.Location = new System.Drawing.Point(31, 138);
            chkSummary.Name = "chkSummary";
            chkSummary.Properties.Appearance.Options.UseTextOptions = true;
            chkSummary.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            chkSummary.Properties.Caption = "Summary: ";
            chkSummary.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            chkSummary.Size = new System.Drawing.Size(199, 19);
            chkSummary.TabIndex = 48;
            chkSummary.CheckedChanged += new System.EventHandler(chkSummary_CheckedChanged);
            // 
            // chkDetails
            // 
            chkDetails.Anchor = System.Windows.Forms.AnchorStyles.None;
            chkDetails.EditValue = true;
            chkDetails.Location = new System.Drawing.Point(31, 163);
            chkDetails.Name = "chkDetails";
            chkDetails.Properties.Appearance.Options.UseTextOptions = true;
            chkDetails.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            chkDetails.Properties.Caption = "Details: ";
            chkDetails.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            chkDetails.Size = new System.Drawing.Size(199, 19);
            chkDetails.TabIndex = 49;
            chkDetails.CheckedChanged += new System.EventHandler(chkDetails_CheckedChanged);
            // 
            // chkHideOK
            // 
            chkHideOK.Anchor = System.Windows.Forms.AnchorStyles.None;
            chkHideOK.EditValue = true;
            chkHideOK.Location = new System.Drawing.Point(-4, 38);
            chkHideOK.Name = "chkHideOK";
            chkHideOK.Properties.Appearance.Options.UseTextOptions = true;
            chkHideOK.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            chkHideOK.Properties.Caption = "Hide Compliant Intervals: ";
            chkHideOK.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            chkHideOK.Size = new System.Drawing.Size(234, 19);
            chkHideOK.TabIndex = 50;
            // 
            // rbEN2
            // 
            rbEN2.Anchor = System.Windows.Forms.AnchorStyles.None;
            rbEN2.Location = new System.Drawing.Point(31, 63);
            rbEN2.Name = "rbEN2";
            rbEN2.Properties.Appearance.Options.UseTextOptions = true;
            rbEN2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            rbEN2.Properties.Caption = "EN 61000-2-2: ";
            rbEN2.Properties.CheckStyle = CheckStyles.Radio;
            rbEN2.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            rbEN2.Properties.RadioGroupIndex = 0;
            rbEN2.Size = new System.Drawing.Size(199, 19);
            rbEN2.TabIndex = 53;
            rbEN2.TabStop = false;
            // 
            // rbEN4
            // 
            rbEN4.Anchor = System.Windows.Forms.AnchorStyles.None;
            rbEN4.EditValue = true;
            rbEN4.Location = new System.Drawing.Point(31, 88);
            rbEN4.Name = "rbEN4";
            rbEN4.Properties.Appearance.Options.UseTextOptions = true;
            rbEN4.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            rbEN4.Properties.Caption = "EN 61000-2-4: ";
            rbEN4.Properties.CheckStyle = CheckStyles.Radio;
            rbEN4.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            rbEN4.Properties.RadioGroupIndex = 0;
            rbEN4.Size = new System.Drawing.Size(199, 19);
            rbEN4.TabIndex = 52;
            rbEN4.CheckedChanged += new System.EventHandler(rbEN4_CheckedChanged);
            // 
            // rbEN12
            // 
            rbEN12.Anchor = System.Windows.Forms.AnchorStyles.None;
            rbEN12.Location = new System.Drawing.Point(31, 113);
            rbEN12.Name = "rbEN12";
            rbEN12.Properties.Appearance.Options.UseTextOptions = true;
            rbEN12.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            rbEN12.Properties.Caption = "EN 61000-2-12: ";
            rbEN12.Properties.CheckStyle = CheckStyles.Radio;
            rbEN12.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            rbEN12.Properties.RadioGroupIndex = 0;
            rbEN12.Size = new System.Drawing.Size(199, 19);
            rbEN12.TabIndex = 51;
            rbEN12.TabStop = false;
            // 
            // SettingPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(chkClass1);
            Controls.Add(chkClass2);
            Controls.Add(chkClass3);
            Controls.Add(rbEN2);
            Controls.Add(rbEN4);
            Controls.Add(rbEN12);
            Controls.Add(chkHideOK);
            Controls.Add(chkDetails);
            Controls.Add(chkSummary);
            Controls.Add(chkPlugins);
            Controls.Add(chkShowHarmLimits);
            Controls.Add(cPQDataSource);
            Controls.Add(lblDS);
            Name = "SettingPanel";
            Size = new System.Drawing.Size(495, 249);
            ((System.ComponentModel.ISupportInitialize)(cPQDataSource.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkShowHarmLimits.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkPlugins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkClass3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkClass2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkClass1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkSummary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkHideOK.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rbEN2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rbEN4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rbEN12.Properties)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
