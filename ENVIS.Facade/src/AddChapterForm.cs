/*
 * Builds a small chapter dialog entirely in code: a one-line title box, a multi-line text box and
 * OK/Cancel buttons whose DialogResult closes the form, so a caller that shows it modally reads
 * Title and ChapterText once it returns OK.
 */
using System.Drawing;
using System.Windows.Forms;
using Resources;

namespace ENVIS.Facade
{
    /// <summary>Asks for the title and the text of a chapter the user adds to a built report.</summary>
    public class AddChapterForm : Form
    {
        private readonly TextBox tbTitle = new TextBox();
        private readonly TextBox tbText = new TextBox();

        public AddChapterForm()
        {
            Text = GlobalTR.AddChapter;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 300);

            tbTitle.Location = new Point(10, 10);
            tbTitle.Width = 440;
            // The anchors let the title widen, the text box grow both ways and the buttons keep to
            // the bottom-right corner when the window is resized.
            tbTitle.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            tbText.Location = new Point(10, 40);
            tbText.Size = new Size(440, 215);
            tbText.Multiline = true;
            tbText.ScrollBars = ScrollBars.Vertical;
            tbText.AcceptsReturn = true;
            tbText.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom;

            Button ok = new Button { Text = GlobalTR.OK, DialogResult = DialogResult.OK, Location = new Point(290, 265), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            Button cancel = new Button { Text = GlobalTR.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(375, 265), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            Controls.AddRange(new Control[] { tbTitle, tbText, ok, cancel });
            // With no accept button, Enter never closes the dialog and stays free for new lines in
            // the text box; Escape still cancels through CancelButton.
            AcceptButton = null;
            CancelButton = cancel;
        }

        /// <summary>Title of the chapter.</summary>
        public string Title
        {
            get { return tbTitle.Text; }
        }

        /// <summary>Text under the title, several lines allowed.</summary>
        public string ChapterText
        {
            get { return tbText.Text; }
        }
    }
}
