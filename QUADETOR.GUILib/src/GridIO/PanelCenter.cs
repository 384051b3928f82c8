/*
 * Keeps the first child control of the panel at a fixed maximum size, centred in the panel, and
 * lets it fill the panel along any side where the panel is smaller than that size. The SizeChanged
 * handler wired in InitializeComponent calls Recalculate on every resize. Nothing moves until both
 * Width_max and Height_max are set to non-zero values and the panel holds at least one control.
 */
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Windows.Forms;

namespace GridIO
{
    /// <summary>Panel for central part of a window</summary>
    public class PanelCenter : PanelControl
    {
        /// <summary>
        /// Set while Recalculate is moving the child, so a resize raised during that work does not
        /// start a nested pass.
        /// </summary>
        private bool GUI;
        private  IContainer components;

        //Constants for recalculation
        /// <summary>Maximal width for the first control</summary>
        public int Width_max { get; set; }
        /// <summary>Maximal height for the first control</summary>
        public int Height_max { get; set; }

        /// <summary>Constructor</summary>
        public PanelCenter()
        {
            InitializeComponent();
        }

        //Recalculate changed the size
        private void PanelCenter_SizeChanged(object sender, System.EventArgs e)
        {
            Recalculate();
        }

        /// <summary>Recalculate</summary>
        public void Recalculate()
        {
            // A zero limit means the panel is not configured yet, so the child is left as it is.
            if (Width_max == 0) return;
            if (Height_max == 0) return;
            if (Controls.Count == 0) return;
            Control c = Controls[0];
            if (c == null) return;
            if (GUI) return;
            GUI = true;
            //Resize width
            if (Width < Width_max)
            {
                c.Left = 0;
                c.Width = Width;
            }
            else
            {
                // Centres the child horizontally, for example Width 400 and Width_max 300 give
                // Left 50 and Width 300.
                c.Left = (Width - Width_max) / 2;
                c.Width = Width_max;
            }
            //Resize height
            if (Height < Height_max)
            {
                c.Top = 0;
                // The height is set twice, first one pixel short, so the final assignment is
                // always a change even when the child already has this height.
                c.Height = Height - 1;
                c.Height = Height;
            }
            else
            {
                c.Top = (Height - Height_max) / 2;
                c.Height = Height_max;
            }
            GUI = false;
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
            ((ISupportInitialize)this).BeginInit();
            base.SuspendLayout();
            // 
            // PanelCenter
            // 
            base.Size = new System.Drawing.Size(261, 210);
            this.SizeChanged += new System.EventHandler(this.PanelCenter_SizeChanged);
            ((ISupportInitialize)this).EndInit();
            base.ResumeLayout(false);

        }
    }
}
