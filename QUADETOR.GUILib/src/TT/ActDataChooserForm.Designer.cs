namespace QUADETOR.GUILib.TT
{
    partial class ActDataChooserForm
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
            this.clb = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.bTest = new DevExpress.XtraEditors.SimpleButton();
            this.bLoad = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.clb)).BeginInit();
            this.SuspendLayout();
            // 
            // clb
            // 
            this.clb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clb.CheckOnClick = true;
            this.clb.Location = new System.Drawing.Point(12, 12);
            this.clb.Name = "clb";
            this.clb.Size = new System.Drawing.Size(201, 566);
            this.clb.TabIndex = 0;
            // 
            // bTest
            // 
            this.bTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bTest.Location = new System.Drawing.Point(219, 41);
            this.bTest.Name = "bTest";
            this.bTest.Size = new System.Drawing.Size(75, 23);
            this.bTest.TabIndex = 1;
            this.bTest.Text = "Test";
            this.bTest.Click += new System.EventHandler(this.bTest_Click);
            // 
            // bLoad
            // 
            this.bLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bLoad.Location = new System.Drawing.Point(219, 12);
            this.bLoad.Name = "bLoad";
            this.bLoad.Size = new System.Drawing.Size(75, 23);
            this.bLoad.TabIndex = 2;
            this.bLoad.Text = "Load";
            this.bLoad.Click += new System.EventHandler(this.bLoad_Click);
            // 
            // ActDataChooserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 590);
            this.Controls.Add(this.bLoad);
            this.Controls.Add(this.bTest);
            this.Controls.Add(this.clb);
            this.Name = "ActDataChooserForm";
            this.Text = "Quantity Selection";
            ((System.ComponentModel.ISupportInitialize)(this.clb)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.CheckedListBoxControl clb;
        private DevExpress.XtraEditors.SimpleButton bTest;
        private DevExpress.XtraEditors.SimpleButton bLoad;
    }
}
