/*
 * Hosts a topology panel that fills the whole 851×575 client area of a DevExpress form. The
 * constructor only builds the controls, and Dispose releases the designer component container when
 * disposing.
 */
using DevExpress.XtraEditors;
using Client.Panels;

namespace Client
{
    public class FRM_Topology : XtraForm
    {
        private System.ComponentModel.IContainer components;
        public FRM_Topology()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnL_Topology1 = new PNL_Topology();
            this.SuspendLayout();
            // 
            // pnL_Topology1
            // 
            this.pnL_Topology1.BackColor = System.Drawing.SystemColors.Control;
            this.pnL_Topology1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnL_Topology1.Location = new System.Drawing.Point(0, 0);
            this.pnL_Topology1.Name = "pnL_Topology1";
            this.pnL_Topology1.Size = new System.Drawing.Size(851, 575);
            this.pnL_Topology1.TabIndex = 0;
            // 
            // FRM_Topology
            // 
            this.ClientSize = new System.Drawing.Size(851, 575);
            this.Controls.Add(this.pnL_Topology1);
            this.Name = "FRM_Topology";
            this.ResumeLayout(false);
        }

        public Panels.PNL_Topology pnL_Topology1;
    }
}
