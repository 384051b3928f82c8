namespace QUADETOR.GUILib
{
    using System.Drawing;
    using System.Windows.Forms;

    public class AllDataPanel : UserControl
    {
        private System.ComponentModel.IContainer components;

        public AllDataPanel()
        {
            InitializeComponent();
        }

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
            this.SuspendLayout();
            // 
            // AllDataPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "AllDataPanel";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.Size = new System.Drawing.Size(273, 133);
            this.ResumeLayout(false);

        }
    }
}
