using DevExpress.XtraEditors;

namespace Prerequisities.Installer
{
  /// <summary>
  /// The window of the "-PRE" mode (the database page's "Install SQL package" starts it). Its
  /// resources hold nothing and RunMain only shows it, so it is a plain window with the tool's name.
  /// </summary>
  public partial class Form1 : XtraForm
  {
    public Form1()
    {
      InitializeComponent();
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // Form1
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(384, 161);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form1";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Prerequisities Installer";
      this.ResumeLayout(false);
    }
  }
}
