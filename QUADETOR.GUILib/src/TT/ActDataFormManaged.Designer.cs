namespace QUADETOR.GUILib.TT
{
    partial class ActDataFormManaged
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActDataFormManaged));
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.actDataPanelManaged1 = new QUADETOR.GUILib.TT.Act_Data.ActDataPanelManaged();
            this.SuspendLayout();
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(96, 22);
            this.toolStripMenuItem1.Text = "Test";
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            // 
            // actDataPanelManaged1
            // 
            this.actDataPanelManaged1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.actDataPanelManaged1.Location = new System.Drawing.Point(0, 0);
            this.actDataPanelManaged1.Name = "actDataPanelManaged1";
            this.actDataPanelManaged1.Size = new System.Drawing.Size(984, 622);
            this.actDataPanelManaged1.TabIndex = 0;
            this.actDataPanelManaged1.TT_View = QUADETOR.GUILib.TT.Act_Data.ActDataPanelManaged.EView.Panel;
            // 
            // ActDataFormManaged
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 622);
            this.Controls.Add(this.actDataPanelManaged1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(500, 200);
            this.Name = "ActDataFormManaged";
            this.Tag = "NASTAVITELNY";
            this.Text = "Instrument Actual Data";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ActDataFormManaged_FormClosing);
            this.Load += new System.EventHandler(this.ActDataFormManaged_Load);
            this.TextChanged += new System.EventHandler(this.ActDataFormManaged_TextChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ActDataFormManaged_KeyDown);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.Timer timer1;
        public QUADETOR.GUILib.TT.Act_Data.ActDataPanelManaged actDataPanelManaged1;
    }
}
