/*
 * Shows an adjust-time panel in a fixed tool-window dialog that is centred on its parent, with no
 * icon and no taskbar entry. The constructor builds the designer layout first and then applies the
 * localized title.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Client
{
    public class AdjustTimeForm : XtraForm
    {

        public AdjustTimeForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Runs after InitializeComponent, so the translated title replaces the designer's
            // fixed "Adjust Time" text.
            Translate();
            // This button is never added to Controls. It exists only as the CancelButton, and its
            // Click handler closes the form.
            var b = new Button();
            b.Click += Close;
            this.CancelButton = b;
        }

        void Close(object sender, EventArgs e)
        {
            Close();
        }

        private System.ComponentModel.IContainer components;
        private void Translate()
        {
            Text = Resources.GlobalTR.AdjustTime;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public Panels.AdjustTimePanel PANEL_AdjTime;
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            PANEL_AdjTime = new global::Client.Panels.AdjustTimePanel();
            SuspendLayout();
            // 
            // PANEL_AdjTime
            // 
            PANEL_AdjTime.Location = new System.Drawing.Point(12, 12);
            PANEL_AdjTime.Name = "PANEL_AdjTime";
            PANEL_AdjTime.Size = new System.Drawing.Size(317, 249);
            PANEL_AdjTime.TabIndex = 0;
            // 
            // AdjustTimeForm
            // 
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(338, 275);
            Controls.Add(PANEL_AdjTime);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "AdjustTimeForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Adjust Time";
            ResumeLayout(false);
        }
        #endregion
    }
}
