/*
 * A small fixed dialog asking for a search text and its replacement, which are read back through
 * Find and Replace after it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
    /// <summary>Asks for the text to find and its replacement; OK returns them in Find and Replace.</summary>
    public class ReplaceForm : XtraForm
    {
        TextEdit tFind;
        TextEdit tReplace;

        public ReplaceForm()
        {
            InitializeComponent();
        }

        public string Find
        {
            get { return tFind.Text; }
        }

        public string Replace
        {
            get { return tReplace.Text; }
        }

        /// <summary>
        /// OK and Cancel close the dialog through their DialogResult values; Enter and Esc press
        /// them.
        /// </summary>
        void InitializeComponent()
        {
            tFind = new TextEdit();
            tReplace = new TextEdit();
            LabelControl lFind = new LabelControl();
            LabelControl lReplace = new LabelControl();
            SimpleButton bOK = new SimpleButton();
            SimpleButton bCancel = new SimpleButton();
            SuspendLayout();
            lFind.Text = "Find";
            lFind.Location = new Point(8, 11);
            tFind.Location = new Point(90, 8);
            tFind.Width = 220;
            lReplace.Text = "Replace with";
            lReplace.Location = new Point(8, 37);
            tReplace.Location = new Point(90, 34);
            tReplace.Width = 220;
            bOK.Text = global::Resources.GlobalTR.OK;
            bOK.DialogResult = DialogResult.OK;
            bOK.Location = new Point(154, 64);
            bCancel.Text = "Cancel";
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Location = new Point(235, 64);
            Controls.Add(lFind);
            Controls.Add(tFind);
            Controls.Add(lReplace);
            Controls.Add(tReplace);
            Controls.Add(bOK);
            Controls.Add(bCancel);
            AcceptButton = bOK;
            CancelButton = bCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 96);
            Text = "Replace";
            Name = "ReplaceForm";
            ResumeLayout(false);
        }
    }
}
