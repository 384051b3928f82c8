/*
 * Error window showing the full exception text read only. Its Restart, Continue and Close buttons
 * end it with Yes, Ignore or No. The e-mail button leaves it open and passes that text to MailTo,
 * which builds a mailto URI for the default mail program.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Shown after an unhandled exception: the message and stack trace, with Restart (Yes),
    /// Continue (Ignore) and Close (No); the programs' RunMain acts on the result.
    /// </summary>
    public class RestartForm : XtraForm
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(RestartForm));

        Exception ex;
        MemoEdit mDetail;
        SimpleButton bRestart;
        SimpleButton bContinue;
        SimpleButton bClose;
        SimpleButton bMail;

        public RestartForm(Exception ex)
        {
            this.ex = ex;
            InitializeComponent();
            // A null exception leaves the detail empty.
            mDetail.Text = ex == null ? "" : ex.ToString();
        }

        /// <summary>
        /// Opens the user's mail program with a new message (mailto:). The attachment cannot be
        /// passed through mailto, so its path is added to the body.
        /// </summary>
        public static void MailTo(string to, string subject, string body, string attachment, IWin32Window owner)
        {
            if (!string.IsNullOrEmpty(attachment))
                body += "\r\n\r\n" + attachment;
            // Subject and body are percent-escaped, and null becomes empty; the recipient is
            // inserted as given.
            string uri = "mailto:" + to + "?subject=" + Uri.EscapeDataString(subject ?? "") + "&body=" + Uri.EscapeDataString(body ?? "");
            try
            {
                Process.Start(uri);
            }
            catch (Exception e)
            {
                log.Error("Can't open mail client", e);
                // When no mail handler starts, the message is shown instead, so its text can still
                // be read.
                AdvancedMessageBox.Show(owner, to + "\r\n" + subject + "\r\n\r\n" + body, global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
        }

        void bMail_Click(object sender, EventArgs e)
        {
            // No recipient is set; the subject is the product name and version, and the body is
            // the shown exception text.
            MailTo("", Application.ProductName + " " + Application.ProductVersion, mDetail.Text, null, this);
        }

        void InitializeComponent()
        {
            mDetail = new MemoEdit();
            bRestart = new SimpleButton();
            bContinue = new SimpleButton();
            bClose = new SimpleButton();
            bMail = new SimpleButton();
            PanelControl buttons = new PanelControl();
            SuspendLayout();
            mDetail.Dock = DockStyle.Fill;
            mDetail.Properties.ReadOnly = true;
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            bRestart.Text = "Restart";
            bRestart.DialogResult = DialogResult.Yes;
            bRestart.Location = new Point(8, 6);
            bContinue.Text = "Continue";
            bContinue.DialogResult = DialogResult.Ignore;
            bContinue.Location = new Point(96, 6);
            bClose.Text = global::Resources.GlobalTR.Close;
            bClose.DialogResult = DialogResult.No;
            bClose.Location = new Point(184, 6);
            bMail.Text = "E-mail";
            bMail.Location = new Point(272, 6);
            bMail.Click += new EventHandler(bMail_Click);
            buttons.Controls.Add(bRestart);
            buttons.Controls.Add(bContinue);
            buttons.Controls.Add(bClose);
            buttons.Controls.Add(bMail);
            Controls.Add(mDetail);
            Controls.Add(buttons);
            AcceptButton = bRestart;
            CancelButton = bClose;
            ClientSize = new Size(600, 400);
            StartPosition = FormStartPosition.CenterScreen;
            Text = global::Resources.GlobalTR.UnexpectedErrorOccurred;
            Name = "RestartForm";
            ResumeLayout(false);
        }
    }
}
