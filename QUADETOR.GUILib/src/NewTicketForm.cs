/*
 * Dialog that collects author, title and message and, on OK, packs them into a Ticket that the
 * caller reads from the public field.
 */
using System;
using System.Windows.Forms;
using ENVIS.Model;
#pragma warning disable CS1591

namespace QUADETOR.GUILib
{
    public class NewTicketForm : DevExpress.XtraEditors.XtraForm
    {
        public Ticket ticket;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl lblAuthor;
        private DevExpress.XtraEditors.TextEdit teAuthor;
        private DevExpress.XtraEditors.MemoEdit meComment;
        private DevExpress.XtraEditors.TextEdit teTitle;
        private DevExpress.XtraEditors.LabelControl lblTitle;
        private DevExpress.XtraEditors.LabelControl lblMessage;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        void Translate()
        {
            this.Text = global::Resources.GlobalTR.AddNewTicket;
            this.btnCancel.Text = global::Resources.GlobalTR.Cancel;
            this.btnOK.Text = global::Resources.GlobalTR.OK;
            this.lblAuthor.Text = global::Resources.GlobalTR.Author;
            this.lblMessage.Text = global::Resources.GlobalTR.Message;
            this.lblTitle.Text = global::Resources.GlobalTR.Title;
        }


        public NewTicketForm()
        {
            InitializeComponent();
            Translate();
            GuiHelper.AddMinimizeParent(this);
        }

        /// <summary>
        /// Prefills the author, which raises TextChanged and so re-evaluates OK.
        /// </summary>
        public NewTicketForm(string UserName) : this()
        {
            this.teAuthor.Text = UserName;
        }

        /// <summary>
        /// btnOK has no DialogResult of its own, so it is set here after the ticket is built.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            ticket = new Ticket(this.teAuthor.Text, this.teTitle.Text, this.meComment.Text);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Shared by all three editors; OK is enabled only when each one's text is non-empty, and
        /// whitespace alone counts as filled.
        /// </summary>
        private void meComment_TextChanged(object sender, EventArgs e)
        {
            this.btnOK.Enabled = (this.meComment.Text != null && this.meComment.Text != "" &&
                this.teTitle.Text != null && this.teTitle.Text != "" &&
                this.teAuthor.Text != null && this.teAuthor.Text!="");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblAuthor = new DevExpress.XtraEditors.LabelControl();
            this.teAuthor = new DevExpress.XtraEditors.TextEdit();
            this.meComment = new DevExpress.XtraEditors.MemoEdit();
            this.teTitle = new DevExpress.XtraEditors.TextEdit();
            this.lblTitle = new DevExpress.XtraEditors.LabelControl();
            this.lblMessage = new DevExpress.XtraEditors.LabelControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.teAuthor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.meComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTitle.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblAuthor
            // 
            this.lblAuthor.Location = new System.Drawing.Point(12, 12);
            this.lblAuthor.Name = "lblAuthor";
            this.lblAuthor.Size = new System.Drawing.Size(33, 13);
            this.lblAuthor.TabIndex = 0;
            this.lblAuthor.Text = "Author";
            // 
            // teAuthor
            // 
            this.teAuthor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.teAuthor.Location = new System.Drawing.Point(12, 26);
            this.teAuthor.Name = "teAuthor";
            this.teAuthor.Size = new System.Drawing.Size(429, 20);
            this.teAuthor.TabIndex = 1;
            this.teAuthor.TextChanged += new EventHandler(this.meComment_TextChanged);
            // 
            // meComment
            // 
            this.meComment.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.meComment.Location = new System.Drawing.Point(12, 115);
            this.meComment.Name = "meComment";
            this.meComment.Size = new System.Drawing.Size(429, 173);
            this.meComment.TabIndex = 5;
            this.meComment.TextChanged += new EventHandler(this.meComment_TextChanged);
            // 
            // teTitle
            // 
            this.teTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.teTitle.EditValue = "";
            this.teTitle.Location = new System.Drawing.Point(12, 70);
            this.teTitle.Name = "teTitle";
            this.teTitle.Size = new System.Drawing.Size(429, 20);
            this.teTitle.TabIndex = 3;
            this.teTitle.TextChanged += new EventHandler(this.meComment_TextChanged);
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new System.Drawing.Point(12, 52);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(20, 13);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "Title";
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(12, 96);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(42, 13);
            this.lblMessage.TabIndex = 4;
            this.lblMessage.Text = "Message";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(366, 294);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(12, 294);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            // 
            // NewTicketForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(453, 329);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.teTitle);
            this.Controls.Add(this.lblAuthor);
            this.Controls.Add(this.teAuthor);
            this.Controls.Add(this.meComment);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.IconOptions.ShowIcon = false;
            this.Name = "NewTicketForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add new ticket";
            ((System.ComponentModel.ISupportInitialize)(this.teAuthor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.meComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTitle.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
