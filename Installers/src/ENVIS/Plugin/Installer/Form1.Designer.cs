namespace ENVIS.Plugin.Installer
{
  partial class Form1
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
      this.lbl = new DevExpress.XtraEditors.LabelControl();
      this.bw = new System.ComponentModel.BackgroundWorker();
      ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // progressBarControl1
      // 
      this.progressBarControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.progressBarControl1.Location = new System.Drawing.Point(12, 12);
      this.progressBarControl1.Name = "progressBarControl1";
      this.progressBarControl1.Properties.DisplayFormat.FormatString = "Installing Plugins\\.\\.\\.";
      this.progressBarControl1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
      this.progressBarControl1.Properties.ShowTitle = true;
      this.progressBarControl1.Size = new System.Drawing.Size(260, 18);
      this.progressBarControl1.TabIndex = 0;
      // 
      // lbl
      // 
      this.lbl.Location = new System.Drawing.Point(12, 36);
      this.lbl.Name = "lbl";
      this.lbl.Size = new System.Drawing.Size(0, 13);
      this.lbl.TabIndex = 1;
      // 
      // bw
      // 
      this.bw.WorkerReportsProgress = true;
      this.bw.WorkerSupportsCancellation = true;
      this.bw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bw_DoWork);
      this.bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bw_ProgressChanged);
      this.bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_RunWorkerCompleted);
      // 
      // Form1
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(284, 43);
      this.Controls.Add(this.lbl);
      this.Controls.Add(this.progressBarControl1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form1";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Plugin Installer";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
      this.Shown += new System.EventHandler(this.Form1_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
    private DevExpress.XtraEditors.LabelControl lbl;
    private System.ComponentModel.BackgroundWorker bw;
  }
}
