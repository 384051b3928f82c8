namespace QUADETOR.GUILib
{
    partial class Novar2500GSC
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.novar2500GSCSetpoint1 = new QUADETOR.GUILib.Novar2500GSCSetpoint();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.cMode1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.novar2500GSCSetpoint2 = new QUADETOR.GUILib.Novar2500GSCSetpoint();
            this.cMode2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cMode1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cMode2.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // novar2500GSCSetpoint1
            // 
            this.novar2500GSCSetpoint1.Location = new System.Drawing.Point(6, 57);
            this.novar2500GSCSetpoint1.Name = "novar2500GSCSetpoint1";
            this.novar2500GSCSetpoint1.Size = new System.Drawing.Size(972, 483);
            this.novar2500GSCSetpoint1.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(961, 595);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.cMode1);
            this.tabPage1.Controls.Add(this.labelControl4);
            this.tabPage1.Controls.Add(this.novar2500GSCSetpoint1);
            this.tabPage1.Location = new System.Drawing.Point(4, 29);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(953, 562);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Tariff 1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.cMode2);
            this.tabPage2.Controls.Add(this.labelControl1);
            this.tabPage2.Controls.Add(this.novar2500GSCSetpoint2);
            this.tabPage2.Location = new System.Drawing.Point(4, 29);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(953, 562);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Tariff 2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(55, 27);
            this.labelControl4.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(38, 19);
            this.labelControl4.TabIndex = 37;
            this.labelControl4.Text = "Mode";
            // 
            // cMode1
            // 
            this.cMode1.EditValue = "Q(U)";
            this.cMode1.Location = new System.Drawing.Point(158, 24);
            this.cMode1.Margin = new System.Windows.Forms.Padding(4);
            this.cMode1.Name = "cMode1";
            this.cMode1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cMode1.Properties.Items.AddRange(new object[] {
            "Q(U)",
            "cos(U)",
            "Q(P)",
            "cos(P)",
            "U/Q"});
            this.cMode1.Size = new System.Drawing.Size(116, 26);
            this.cMode1.TabIndex = 61;
            // 
            // novar2500GSCSetpoint2
            // 
            this.novar2500GSCSetpoint2.Location = new System.Drawing.Point(6, 57);
            this.novar2500GSCSetpoint2.Name = "novar2500GSCSetpoint2";
            this.novar2500GSCSetpoint2.Size = new System.Drawing.Size(972, 483);
            this.novar2500GSCSetpoint2.TabIndex = 1;
            // 
            // cMode2
            // 
            this.cMode2.EditValue = "Q(U)";
            this.cMode2.Location = new System.Drawing.Point(158, 24);
            this.cMode2.Margin = new System.Windows.Forms.Padding(4);
            this.cMode2.Name = "cMode2";
            this.cMode2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cMode2.Properties.Items.AddRange(new object[] {
            "Q(U)",
            "cos(U)",
            "Q(P)",
            "cos(P)",
            "U/Q"});
            this.cMode2.Size = new System.Drawing.Size(116, 26);
            this.cMode2.TabIndex = 63;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(55, 27);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(38, 19);
            this.labelControl1.TabIndex = 62;
            this.labelControl1.Text = "Mode";
            // 
            // Novar2500GSC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "Novar2500GSC";
            this.Size = new System.Drawing.Size(961, 595);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cMode1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cMode2.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private Novar2500GSCSetpoint novar2500GSCSetpoint1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ComboBoxEdit cMode1;
        private DevExpress.XtraEditors.ComboBoxEdit cMode2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private Novar2500GSCSetpoint novar2500GSCSetpoint2;
    }
}
