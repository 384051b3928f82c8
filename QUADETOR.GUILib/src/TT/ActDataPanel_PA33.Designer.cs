namespace QUADETOR.GUILib.TT
{
    partial class ActDataPanel_PA33
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.gridControlTT1 = new GridControlTT();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.gridControlTT2 = new GridControlTT();
            this.xtraTabControl2 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl8 = new DevExpress.XtraEditors.GroupControl();
            this.graf1 = new Graf();
            this.xtraTabPage6 = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl9 = new DevExpress.XtraEditors.GroupControl();
            this.graf2 = new Graf();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlTT1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlTT2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).BeginInit();
            this.xtraTabControl2.SuspendLayout();
            this.xtraTabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl8)).BeginInit();
            this.groupControl8.SuspendLayout();
            this.xtraTabPage6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl9)).BeginInit();
            this.groupControl9.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.Controls.Add(this.gridControlTT1);
            this.groupControl1.Location = new System.Drawing.Point(7, 257);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(518, 284);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "U, I";
            // 
            // gridControlTT1
            // 
            this.gridControlTT1.Location = new System.Drawing.Point(5, 25);
            this.gridControlTT1.Name = "gridControlTT1";
            this.gridControlTT1.NaNIsUndefined = false;
            this.gridControlTT1.Size = new System.Drawing.Size(470, 254);
            this.gridControlTT1.TabIndex = 1;
            this.gridControlTT1.TT_ShowColumnHeaders = true;
            this.gridControlTT1.TT_ShowIndicator = false;
            // 
            // groupControl3
            // 
            this.groupControl3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl3.Controls.Add(this.gridControlTT2);
            this.groupControl3.Location = new System.Drawing.Point(531, 257);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(526, 284);
            this.groupControl3.TabIndex = 2;
            this.groupControl3.Text = "Power";
            // 
            // gridControlTT2
            // 
            this.gridControlTT2.Location = new System.Drawing.Point(5, 25);
            this.gridControlTT2.Name = "gridControlTT2";
            this.gridControlTT2.NaNIsUndefined = false;
            this.gridControlTT2.Size = new System.Drawing.Size(470, 254);
            this.gridControlTT2.TabIndex = 2;
            this.gridControlTT2.TT_ShowColumnHeaders = true;
            this.gridControlTT2.TT_ShowIndicator = false;
            // 
            // xtraTabControl2
            // 
            this.xtraTabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabControl2.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
            this.xtraTabControl2.Location = new System.Drawing.Point(7, 3);
            this.xtraTabControl2.Name = "xtraTabControl2";
            this.xtraTabControl2.SelectedTabPage = this.xtraTabPage5;
            this.xtraTabControl2.Size = new System.Drawing.Size(1050, 248);
            this.xtraTabControl2.TabIndex = 5;
            this.xtraTabControl2.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage5,
            this.xtraTabPage6});
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Controls.Add(this.groupControl8);
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.Size = new System.Drawing.Size(1044, 220);
            this.xtraTabPage5.Text = "Graphs U,I";
            // 
            // groupControl8
            // 
            this.groupControl8.Controls.Add(this.graf1);
            this.groupControl8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl8.Location = new System.Drawing.Point(0, 0);
            this.groupControl8.Name = "groupControl8";
            this.groupControl8.Size = new System.Drawing.Size(1044, 220);
            this.groupControl8.TabIndex = 6;
            this.groupControl8.Text = "Graphs U,I";
            // 
            // graf1
            // 
            this.graf1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graf1.Location = new System.Drawing.Point(2, 20);
            this.graf1.Name = "graf1";
            this.graf1.Size = new System.Drawing.Size(1040, 198);
            this.graf1.TabIndex = 1;
            // 
            // xtraTabPage6
            // 
            this.xtraTabPage6.Controls.Add(this.groupControl9);
            this.xtraTabPage6.Name = "xtraTabPage6";
            this.xtraTabPage6.Size = new System.Drawing.Size(1044, 220);
            this.xtraTabPage6.Text = "Graphs P,Q";
            // 
            // groupControl9
            // 
            this.groupControl9.Controls.Add(this.graf2);
            this.groupControl9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl9.Location = new System.Drawing.Point(0, 0);
            this.groupControl9.Name = "groupControl9";
            this.groupControl9.Size = new System.Drawing.Size(1044, 220);
            this.groupControl9.TabIndex = 7;
            this.groupControl9.Text = "Graphs P,Q";
            // 
            // graf2
            // 
            this.graf2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graf2.Location = new System.Drawing.Point(2, 20);
            this.graf2.Name = "graf2";
            this.graf2.Size = new System.Drawing.Size(1040, 198);
            this.graf2.TabIndex = 1;
            // 
            // ActDataPanel_PA33
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl2);
            this.Controls.Add(this.groupControl3);
            this.Controls.Add(this.groupControl1);
            this.Name = "ActDataPanel_PA33";
            this.Size = new System.Drawing.Size(1062, 551);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlTT1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlTT2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).EndInit();
            this.xtraTabControl2.ResumeLayout(false);
            this.xtraTabPage5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl8)).EndInit();
            this.groupControl8.ResumeLayout(false);
            this.xtraTabPage6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl9)).EndInit();
            this.groupControl9.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private GridControlTT gridControlTT1;
        private GridControlTT gridControlTT2;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
        private DevExpress.XtraEditors.GroupControl groupControl8;
        private Graf graf1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage6;
        private DevExpress.XtraEditors.GroupControl groupControl9;
        private Graf graf2;
    }
}
