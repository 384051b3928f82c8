/*
 * A user control holding one memo that fills it; Report replaces the memo text with a "Bad
 * Records:" heading followed by the text from DR.CreateReport().
 */
using DevExpress.XtraEditors;
using QUADETOR.Lib;
using System.ComponentModel;

namespace QUADETOR.GUILib.TT
{
    public class SimpleReport : XtraUserControl
    {
        public SimpleReport()
        {
            InitializeComponent();
        }
        public void Report(DownloadRepport DR)
        {
            memoEdit1.Text = "Bad Records:\n" + DR.CreateReport();
        }
        #region Dispose
        /// <summary>
        /// Disposes the designer container when disposing is true, then disposes the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }  
        #endregion
        private void InitializeComponent()
        {
            memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // memoEdit1
            // 
            this.memoEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoEdit1.Location = new System.Drawing.Point(0, 0);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new System.Drawing.Size(288, 211);
            this.memoEdit1.TabIndex = 0;
            // 
            // SimpleReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.memoEdit1);
            this.Name = "SimpleReport";
            this.Size = new System.Drawing.Size(288, 211);
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #region end
        private IContainer components;
        private MemoEdit memoEdit1;
        #endregion
    }
}
