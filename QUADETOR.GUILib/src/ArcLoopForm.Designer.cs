namespace QUADETOR.GUILib
{
    partial class ArcLoopForm
    {
        private System.ComponentModel.IContainer components;
        private ArcLoopPanel PNL_ArcLoops;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.PNL_ArcLoops = new QUADETOR.GUILib.ArcLoopPanel();
            this.SuspendLayout();
            // 
            // PNL_ArcLoops
            // 
            this.PNL_ArcLoops.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PNL_ArcLoops.ENVISMode = true;
            this.PNL_ArcLoops.Location = new System.Drawing.Point(0, 0);
            this.PNL_ArcLoops.Name = "PNL_ArcLoops";
            this.PNL_ArcLoops.Size = new System.Drawing.Size(798, 268);
            this.PNL_ArcLoops.TabIndex = 0;
            // 
            // ArcLoopForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(798, 268);
            this.Controls.Add(this.PNL_ArcLoops);
            this.IconOptions.ShowIcon = false;
            this.Name = "ArcLoopForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Online download setting";
            this.Load += new System.EventHandler(this.ArcLoopForm_Load);
            this.ResumeLayout(false);

        }
    }
}
