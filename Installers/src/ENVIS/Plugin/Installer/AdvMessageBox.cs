using DevExpress.XtraEditors;
using System.Drawing;
using System.Windows.Forms;

namespace ENVIS.Plugin.Installer
{
  /// <summary>
  /// A message box with four buttons of the caller's texts. They answer Yes, Ignore, No and Cancel
  /// in that order (Form1.MoveFileN: Overwrite, Overwrite all, Skip, Cancel).
  /// </summary>
  public class AdvMessageBox : XtraForm
  {
    private PictureBox picture;
    private LabelControl lblText;
    private FlowLayoutPanel buttons;

    public AdvMessageBox(string caption, string text, Icon icon, string btn1, string btn2, string btn3, string btn4)
    {
      InitializeComponent();
      Text = caption;
      lblText.Text = text;
      if (icon != null)
        picture.Image = icon.ToBitmap();

      // Added right to left: the fourth button stands rightmost.
      AddButton(btn4, DialogResult.Cancel);
      AddButton(btn3, DialogResult.No);
      AddButton(btn2, DialogResult.Ignore);
      AcceptButton = AddButton(btn1, DialogResult.Yes);
      ActiveControl = (Control)AcceptButton;
    }

    private SimpleButton AddButton(string text, DialogResult result)
    {
      var b = new SimpleButton() { Text = text, DialogResult = result, Size = new Size(90, 23) };
      buttons.Controls.Add(b);
      if (result == DialogResult.Cancel)
        CancelButton = b;
      return b;
    }

    private void InitializeComponent()
    {
      this.picture = new PictureBox();
      this.lblText = new LabelControl();
      this.buttons = new FlowLayoutPanel();
      this.SuspendLayout();
      // 
      // picture
      // 
      this.picture.Location = new Point(12, 12);
      this.picture.Size = new Size(32, 32);
      this.picture.SizeMode = PictureBoxSizeMode.CenterImage;
      this.picture.Name = "picture";
      // 
      // lblText
      // 
      this.lblText.AutoSize = false;
      this.lblText.Location = new Point(56, 12);
      this.lblText.Size = new Size(328, 60);
      this.lblText.Name = "lblText";
      // 
      // buttons
      // 
      this.buttons.Dock = DockStyle.Bottom;
      this.buttons.FlowDirection = FlowDirection.RightToLeft;
      this.buttons.Height = 35;
      this.buttons.Padding = new Padding(6);
      this.buttons.Name = "buttons";
      // 
      // AdvMessageBox
      // 
      this.ClientSize = new Size(396, 115);
      this.Controls.Add(this.picture);
      this.Controls.Add(this.lblText);
      this.Controls.Add(this.buttons);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Name = "AdvMessageBox";
      this.ResumeLayout(false);
    }
  }
}
