/*
 * Lets the user request a licence by showing prepared text together with the installation's unique
 * number and by opening a mail client with that text as the body. Sending disables the button for
 * ten seconds so the mail client is not launched twice.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using Resources;

namespace QUADETOR.GUILib
{
	public class GetLicenceForm : XtraForm
	{
		private IContainer components;

		private MemoEdit memoEdit1;

		private SimpleButton btnEmailClient;

		private LabelControl lblText;

		private LabelControl lblLic;

		private void Translate()
		{
			base.Text = GlobalTR.RequestLicence;
			lblText.Text = GlobalTR.YouCanGetLicenseBySendMailOrPhoneCall;
		}

		/// <summary>
		/// The text fills the editable memo that becomes the mail body.
		/// </summary>
		public GetLicenceForm(string text)
			: this()
		{
			memoEdit1.Text = text;
			lblLic.Text = GlobalTR.EnvisLicenseNumber + ": " + QUADETOR.Remoting.Structures.Fce.UniqueNumber;
		}

		public GetLicenceForm()
		{
			InitializeComponent();
			Translate();
		}

		private void btnEmailClient_Click(object sender, EventArgs e)
		{
			string subject = GlobalTR.LicensePluginRequest;
			string text = "support@vendor.example";
			string body = memoEdit1.Text;
			btnEmailClient.Enabled = false;
			RestartForm.MailTo(text, subject, body, null, this);
			// A one-off timer re-enables the button after 10000 ms; t_Tick stops and disposes it
			// on its first tick.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 10000;
			timer.Tick += t_Tick;
			timer.Start();
		}

		private void t_Tick(object sender, EventArgs e)
		{
			btnEmailClient.Enabled = true;
			System.Windows.Forms.Timer obj = sender as System.Windows.Forms.Timer;
			obj.Stop();
			obj.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			this.btnEmailClient = new DevExpress.XtraEditors.SimpleButton();
			this.lblText = new DevExpress.XtraEditors.LabelControl();
			this.lblLic = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)this.memoEdit1.Properties).BeginInit();
			base.SuspendLayout();
			this.memoEdit1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.memoEdit1.Location = new System.Drawing.Point(0, 42);
			this.memoEdit1.Margin = new System.Windows.Forms.Padding(0);
			this.memoEdit1.Name = "memoEdit1";
			this.memoEdit1.Size = new System.Drawing.Size(384, 328);
			this.memoEdit1.TabIndex = 1;
			this.btnEmailClient.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnEmailClient.Location = new System.Drawing.Point(306, 373);
			this.btnEmailClient.Name = "btnEmailClient";
			this.btnEmailClient.Size = new System.Drawing.Size(75, 23);
			this.btnEmailClient.TabIndex = 2;
			this.btnEmailClient.Text = "Email client";
			this.btnEmailClient.Click += new System.EventHandler(btnEmailClient_Click);
			this.lblText.Location = new System.Drawing.Point(5, 5);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(234, 13);
			this.lblText.TabIndex = 3;
			this.lblText.Text = "You can get license by send mail or phone call....";
			this.lblLic.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold);
			this.lblLic.Appearance.Options.UseFont = true;
			this.lblLic.Location = new System.Drawing.Point(5, 26);
			this.lblLic.Name = "lblLic";
			this.lblLic.Size = new System.Drawing.Size(187, 13);
			this.lblLic.TabIndex = 4;
			this.lblLic.Text = "Envis license number: 123456789";
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(384, 399);
			base.Controls.Add(this.lblLic);
			base.Controls.Add(this.lblText);
			base.Controls.Add(this.btnEmailClient);
			base.Controls.Add(this.memoEdit1);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "GetLicenceForm";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Request Licence";
			((System.ComponentModel.ISupportInitialize)this.memoEdit1.Properties).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
