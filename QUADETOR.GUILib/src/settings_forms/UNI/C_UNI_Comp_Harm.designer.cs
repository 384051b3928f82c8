namespace QUADETOR.GUILib.settings_forms.UNI {
    partial class C_UNI_Comp_Harm {
        // Pro čištění jakýchkoli používaných prostředků.
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Od Návrháře komponent

        // Vyžaduje se proměnná návrháře.
        private System.ComponentModel.IContainer components = null;

        // Metoda vyžadovaná pro Návrháře - neupravovat
        // obsah této metody v editoru kódu.
        private void InitializeComponent() {
            DevExpress.Utils.SuperToolTip sToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.chL4 = new DevExpress.XtraEditors.CheckButton();
            this.chL3 = new DevExpress.XtraEditors.CheckButton();
            this.chL2 = new DevExpress.XtraEditors.CheckButton();
            this.chL1 = new DevExpress.XtraEditors.CheckButton();
            this.tRange = new DevExpress.XtraEditors.TextEdit();
            this.lName = new DevExpress.XtraEditors.LabelControl();
            this.chE = new DevExpress.XtraEditors.CheckButton();
            this.chO = new DevExpress.XtraEditors.CheckButton();
            this.chFi = new DevExpress.XtraEditors.CheckButton();
            this.chA = new DevExpress.XtraEditors.CheckButton();
            this.chIH = new DevExpress.XtraEditors.CheckButton();
            this.chH = new DevExpress.XtraEditors.CheckButton();
            ((System.ComponentModel.ISupportInitialize)(this.tRange.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // chL4
            // 
            this.chL4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chL4.Location = new System.Drawing.Point(225, 1);
            this.chL4.Name = "chL4";
            this.chL4.Size = new System.Drawing.Size(22, 20);
            this.chL4.TabIndex = 12;
            this.chL4.Text = "L4";
            // 
            // chL3
            // 
            this.chL3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chL3.Location = new System.Drawing.Point(203, 1);
            this.chL3.Name = "chL3";
            this.chL3.Size = new System.Drawing.Size(22, 20);
            this.chL3.TabIndex = 11;
            this.chL3.Text = "L3";
            // 
            // chL2
            // 
            this.chL2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chL2.Location = new System.Drawing.Point(181, 1);
            this.chL2.Name = "chL2";
            this.chL2.Size = new System.Drawing.Size(22, 20);
            this.chL2.TabIndex = 10;
            this.chL2.Text = "L2";
            // 
            // chL1
            // 
            this.chL1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chL1.Location = new System.Drawing.Point(159, 1);
            this.chL1.Name = "chL1";
            this.chL1.Size = new System.Drawing.Size(22, 20);
            this.chL1.TabIndex = 9;
            this.chL1.Text = "L1";
            // 
            // tRange
            // 
            this.tRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tRange.Location = new System.Drawing.Point(18, 1);
            this.tRange.Name = "tRange";
            this.tRange.Size = new System.Drawing.Size(135, 20);
            toolTipTitleItem1.Text = "Harmonic Range";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Examples\r\n1-25\r\n1-25,4,6\r\n1-25,40-50";
            sToolTip2.Items.Add(toolTipTitleItem1);
            sToolTip2.Items.Add(toolTipItem1);
            this.tRange.SuperTip = sToolTip2;
            this.tRange.TabIndex = 8;
            this.tRange.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tRange_KeyPress);
            // 
            // lName
            // 
            this.lName.Location = new System.Drawing.Point(5, 4);
            this.lName.Name = "lName";
            this.lName.Size = new System.Drawing.Size(7, 13);
            this.lName.TabIndex = 7;
            this.lName.Text = "U";
            // 
            // chE
            // 
            this.chE.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chE.Location = new System.Drawing.Point(279, 1);
            this.chE.Name = "chE";
            this.chE.Size = new System.Drawing.Size(22, 20);
            this.chE.TabIndex = 14;
            this.chE.Text = "E";
            this.chE.ToolTip = "Even Harmonics";
            // 
            // chO
            // 
            this.chO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chO.Location = new System.Drawing.Point(257, 1);
            this.chO.Name = "chO";
            this.chO.Size = new System.Drawing.Size(22, 20);
            this.chO.TabIndex = 13;
            this.chO.Text = "O";
            this.chO.ToolTip = "Odd Harmonics";
            // 
            // chFi
            // 
            this.chFi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chFi.Location = new System.Drawing.Point(333, 1);
            this.chFi.Name = "chFi";
            this.chFi.Size = new System.Drawing.Size(22, 20);
            this.chFi.TabIndex = 16;
            this.chFi.Text = "φ";
            this.chFi.ToolTip = "Phase";
            // 
            // chA
            // 
            this.chA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chA.Location = new System.Drawing.Point(311, 1);
            this.chA.Name = "chA";
            this.chA.Size = new System.Drawing.Size(22, 20);
            this.chA.TabIndex = 15;
            this.chA.Text = "A";
            this.chA.ToolTip = "Amplitude";
            // 
            // chIH
            // 
            this.chIH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chIH.Location = new System.Drawing.Point(387, 1);
            this.chIH.Name = "chIH";
            this.chIH.Size = new System.Drawing.Size(22, 20);
            this.chIH.TabIndex = 18;
            this.chIH.Text = "iH";
            this.chIH.ToolTip = "InterHarmonic";
            // 
            // chH
            // 
            this.chH.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chH.Location = new System.Drawing.Point(365, 1);
            this.chH.Name = "chH";
            this.chH.Size = new System.Drawing.Size(22, 20);
            this.chH.TabIndex = 17;
            this.chH.Text = "H";
            this.chH.ToolTip = "Harmonic";
            // 
            // C_UNI_Comp_Harm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chIH);
            this.Controls.Add(this.chH);
            this.Controls.Add(this.chFi);
            this.Controls.Add(this.chA);
            this.Controls.Add(this.chE);
            this.Controls.Add(this.chO);
            this.Controls.Add(this.chL4);
            this.Controls.Add(this.chL3);
            this.Controls.Add(this.chL2);
            this.Controls.Add(this.chL1);
            this.Controls.Add(this.tRange);
            this.Controls.Add(this.lName);
            this.Name = "C_UNI_Comp_Harm";
            this.Size = new System.Drawing.Size(421, 23);
            this.Load += new System.EventHandler(this.C_UNI_Comp_Harm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tRange.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.CheckButton chL4;
        private DevExpress.XtraEditors.CheckButton chL3;
        private DevExpress.XtraEditors.CheckButton chL2;
        private DevExpress.XtraEditors.CheckButton chL1;
        private DevExpress.XtraEditors.TextEdit tRange;
        private DevExpress.XtraEditors.CheckButton chE;
        private DevExpress.XtraEditors.CheckButton chO;
        private DevExpress.XtraEditors.CheckButton chFi;
        private DevExpress.XtraEditors.CheckButton chA;
        private DevExpress.XtraEditors.CheckButton chIH;
        private DevExpress.XtraEditors.CheckButton chH;
        public DevExpress.XtraEditors.LabelControl lName;
    }
}
