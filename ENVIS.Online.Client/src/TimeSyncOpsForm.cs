/*
 * Shows a time synchronization panel in a fixed, centered tool window that stays off the taskbar
 * and closes on its cancel key.
 */
namespace Client
{
    using Client.Panels;
    using DevExpress.XtraEditors;
    using Resources;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class TimeSyncOpsForm : XtraForm
    {
        private IContainer components = null;
        public TimeSyncOpsPanel timeSyncOpsPanel1;

        private void Translate()
        {
            this.Text = GlobalTR.TimeSynchronization + " " ;
        }

        public TimeSyncOpsForm()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent so the translated title replaces the English one set
            // there.
            this.Translate();
            // The button is never added to Controls; it only becomes CancelButton, whose Click
            // calls Close.
            Button button = new Button();
            button.Click += new EventHandler(this.Close);
            base.CancelButton = button;
        }

        private void Close(object sender, EventArgs e)
        {
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.timeSyncOpsPanel1 = new Client.Panels.TimeSyncOpsPanel();
            base.SuspendLayout();
            this.timeSyncOpsPanel1.Location = new Point(12, 12);
            this.timeSyncOpsPanel1.Name = "timeSyncOpsPanel1";
            this.timeSyncOpsPanel1.Size = new Size(0x22d, 0x115);
            this.timeSyncOpsPanel1.TabIndex = 0;
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(0x246, 0x129);
            base.Controls.Add(this.timeSyncOpsPanel1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "TimeSyncOpsForm";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Time synchronization ";
            base.ResumeLayout(false);
        }
    }
}
