/*
 * Shows the progress of a BackgroundWorker job in a small top-most window and decides how that
 * window closes. The caller builds the form with a DoWork handler and then reports progress
 * objects whose type selects the view. A DownloadRepport with bad records opens an error report, a
 * DownloadProgressSummary drives the counters, bar and title, and a plain string switches to a
 * marquee showing that text. On completion the form either counts down and closes itself or stays
 * open with links to the produced file. When CLoseOnClose is false, a close request while work
 * runs becomes a stop request through stopClicked, the worker's cancellation and the download
 * manager's Stop flag.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.Remoting.Structures;
using QUADETOR.Types;
using log4net;
using Resources;

namespace QUADETOR.GUILib
{
	public class FormProgress : XtraForm
	{
		protected static readonly ILog log = LogManager.GetLogger(typeof(FormProgress));

		public string additionalInfo = "";

		/// <summary>What the progress counts when it is not records (for example "Data [MB]").</summary>
		public string StrRecord;

		/// <summary>
		/// Seconds left before an automatic close; timer1 ticks every 1000 ms and the button shows
		/// the value as m:ss, so the default 4 reads "(0:04)".
		/// </summary>
		public int countDown = 4;

		/// <summary>
		/// When true, a finished job goes through the countdown; it is set to false once a
		/// bad-record report is shown so the user can read it.
		/// </summary>
		public bool AutoClose = true;

		public bool ShowLink = true;

		/// <summary>
		/// Path of the produced file; when it is set and present on disk, the Open and Show in
		/// Folder links appear after completion.
		/// </summary>
		public string fileName = null;

		/// <summary>
		/// Set by FormClosing when a close becomes a stop request; bw_RunWorkerCompleted then
		/// closes at once instead of counting down.
		/// </summary>
		public bool stopClicked = false;

		public BackgroundWorker bw;

		public string caption;

		/// <summary>
		/// Set when the first DownloadProgressSummary asking to store the archive to the database
		/// arrives and the store panel is shown.
		/// </summary>
		public bool DataAreDownloadedToDB = false;

		/// <summary>
		/// Mirrors the latest summary's WaitingToEnd; while it is true, a close request sets
		/// WaitingToClose, which bw_ProgressChanged copies into the next summary's Close flag.
		/// </summary>
		public bool WaitingToEnd = false;

		public bool WaitingToClose = false;

		private new IContainer components;

		private LabelControl labelControl1;

		private SimpleButton simpleButton1;

		private AsyncStoreToDbPanel asyncStoreToDbPanel1;

		private MarqueeProgressBarControl marqueeProgressBarControl1;

		public DownloadManager dowMan;

		private QUADETOR.GUILib.TT.SimpleReport simpleReport1;

		public System.Windows.Forms.Timer timer1;

		/// <summary>
		/// True lets FormClosing finish the close after stopping the timer; false turns a close
		/// request into a stop of the running job.
		/// </summary>
		public bool CLoseOnClose = true;

		/// <summary>
		/// Selects the archive layout of the progress text and makes the stop button ask for
		/// confirmation while the worker is busy.
		/// </summary>
		public bool ArchiveMode = false;

		public ProgressBarControl progressBarControl1;

		private LinkLabel linkLabel1;

		private LinkLabel llOpenFolder;

		/// <summary>
		/// Applies localized strings to the title, label, links, marquee and button.
		/// </summary>
		private void Translate()
		{
			base.Text = global::Resources.GlobalTR.Progress;
			labelControl1.Text = global::Resources.GlobalTR.Downloaded + "/" + global::Resources.GlobalTR.AllRecords;
			linkLabel1.Text = global::Resources.GlobalTR.Open;
			llOpenFolder.Text = global::Resources.GlobalTR.ShowInFolder;
			marqueeProgressBarControl1.EditValue = global::Resources.GlobalTR.Compressing;
			simpleButton1.Text = global::Resources.GlobalTR.Stop;
		}

		/// <summary>
		/// Leaves bw null; only the caption constructors create and wire the worker, and
		/// FormClosing allows for the null. The label is cleared after Translate so no text shows
		/// before the first report.
		/// </summary>
		public FormProgress()
		{
			InitializeComponent();
			Translate();
			labelControl1.Text = "";
		}

		public FormProgress(string caption, DoWorkEventHandler DoWork, string additionalInfo)
			: this(caption, DoWork)
		{
			this.additionalInfo = additionalInfo;
		}

		public FormProgress(string caption, DoWorkEventHandler DoWork)
			: this(caption)
		{
			bw.DoWork += DoWork;
		}

		/// <summary>
		/// Creates the worker with progress and cancellation enabled and wires its events to this
		/// form; this form never starts it, so RunWorkerAsync is left to the caller.
		/// </summary>
		public FormProgress(string caption)
			: this()
		{
			this.caption = caption;
			Text = caption;
			bw = new BackgroundWorker();
			bw.WorkerReportsProgress = true;
			bw.WorkerSupportsCancellation = true;
			bw.ProgressChanged += bw_ProgressChanged;
			bw.RunWorkerCompleted += bw_RunWorkerCompleted;
		}

		/// <summary>
		/// Reuses the form as a plain message window: the label grows horizontally on one line
		/// instead of wrapping.
		/// </summary>
		public void SimpleText(string caption, string text)
		{
			labelControl1.AutoSizeMode = LabelAutoSizeMode.Horizontal;
			this.caption = caption;
			Text = caption;
			labelControl1.Text = text;
			labelControl1.Size = new Size(268, 57);
			labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
		}

		/// <summary>
		/// An error shows its message and closes immediately; a stopped job closes without a
		/// countdown; otherwise DoClosing applies AutoClose.
		/// </summary>
		private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				AdvancedMessageBox.Show(this, e.Error.Message, caption + " " + GlobalTR.Failed + "!", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
				CLoseOnClose = true;
				Close();
			}
			else
			{
				if (ArchiveMode && ShowLink)
				{
					linkLabel1.Visible = true;
				}
				if (stopClicked)
				{
					CLoseOnClose = true;
					Close();
				}
				else
				{
					DoClosing(AutoClose);
				}
			}
		}

		/// <summary>
		/// With close true and countDown above zero the timer takes over and closes later, and with
		/// countDown already 0 the form closes now. With close false the form stays open with a
		/// Close button, and the Open link is hidden for .bak files.
		/// </summary>
		public void DoClosing(bool close)
		{
			if (close)
			{
				Text = caption + " " + GlobalTR.Complete + additionalInfo;
				simpleButton1.Text = GlobalTR.Close + $"({countDown / 60}:{countDown % 60:00})";
				if (countDown != 0)
				{
					timer1.Enabled = true;
					return;
				}
				CLoseOnClose = true;
				Close();
				return;
			}
			Text = caption + " " + GlobalTR.Complete;
			simpleButton1.Text = GlobalTR.Close;
			CLoseOnClose = true;
			if (!string.IsNullOrEmpty(fileName))
			{
				bool fileExists = File.Exists(fileName);
				linkLabel1.Visible = fileExists && !fileName.EndsWith(".bak");
				llOpenFolder.Visible = fileExists;
			}
		}

		/// <summary>
		/// Also fires on Esc because the button is the form's CancelButton. Only an archive
		/// download still in progress asks for confirmation; declining keeps the form open.
		/// </summary>
		private void simpleButton1_Click(object sender, EventArgs e)
		{
			if (ArchiveMode && bw.IsBusy && AdvancedMessageBox.Show(GlobalTR.DoYouWantToStopDownloading, GlobalTR.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) != DialogResult.OK)
			{
				return;
			}
			Close();
		}

		/// <summary>
		/// The type of UserState chooses the view; any other state, including null, just brings
		/// back the normal bar.
		/// </summary>
		private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (e.UserState is DownloadRepport)
			{
				DownloadRepport downloadRepport = e.UserState as DownloadRepport;
				if (downloadRepport.BadRecords == 0)
				{
					return;
				}
				// Only the first report with bad records is shown; the form grows by the report
				// height plus 14 px of margin and is locked to that size, and the store panel
				// moves up so both fit.
				if (!simpleReport1.Visible)
				{
					AutoClose = false;
					simpleButton1.Text = GlobalTR.Close;
					simpleReport1.Visible = true;
					simpleReport1.Report(downloadRepport);
					MinimumSize = new Size(base.Width, base.Height + simpleReport1.Height + 7 + 7);
					MaximumSize = MinimumSize;
					if (asyncStoreToDbPanel1.Visible)
					{
						asyncStoreToDbPanel1.Top = asyncStoreToDbPanel1.Top - simpleReport1.Height - 7;
					}
				}
				return;
			}
			if (e.UserState is DownloadProgressSummary)
			{
				DownloadProgressSummary downloadProgressSummary = (DownloadProgressSummary)e.UserState;
				if (downloadProgressSummary.StoreArchiveToDB)
				{
					// The store panel is added once; the form grows by its height plus 22 px and
					// is locked to that size.
					if (!asyncStoreToDbPanel1.Visible)
					{
						DataAreDownloadedToDB = true;
						asyncStoreToDbPanel1.Visible = true;
						MinimumSize = new Size(base.Width, base.Height + asyncStoreToDbPanel1.Height + 7 + 15);
						MaximumSize = MinimumSize;
					}
					asyncStoreToDbPanel1.Update(downloadProgressSummary);
					WaitingToEnd = downloadProgressSummary.WaitingToEnd;
					// Handshake with a job waiting to end: a close already requested in
					// FormClosing is passed on through the summary's Close flag.
					if (WaitingToEnd)
					{
						downloadProgressSummary.Close = WaitingToClose;
					}
				}
				else if (downloadProgressSummary.TT_Enabled)
				{
					caption = downloadProgressSummary.Caption;
					string additionText = "";
					if (!string.IsNullOrEmpty(downloadProgressSummary.AdditionText))
					{
						additionText = downloadProgressSummary.AdditionText + "\n";
					}
					labelControl1.Text = string.Format(GlobalTR.Num0Operation12Transfer3KbS, new object[4]
					{
						additionText,
						downloadProgressSummary.OperationsCompleted.ToString(),
						downloadProgressSummary.OperationCount.ToString(),
						downloadProgressSummary.TransferSpeed.ToString("0.#")
					});
					// uint.MaxValue means the total is unknown, so the marquee replaces the
					// counter and bar.
					if (downloadProgressSummary.OperationCount == uint.MaxValue)
					{
						progressBarControl1.Visible = false;
						marqueeProgressBarControl1.Visible = true;
						labelControl1.Visible = false;
					}
					else
					{
						progressBarControl1.Visible = true;
						marqueeProgressBarControl1.Visible = false;
						labelControl1.Visible = true;
						progressBarControl1.Properties.Maximum = (int)downloadProgressSummary.OperationCount;
						progressBarControl1.Position = downloadProgressSummary.OperationsCompleted;
						// The percent format multiplies by 100, so 25 of 200 gives " 12.5%".
						Text = caption + ((float)downloadProgressSummary.OperationsCompleted / (float)downloadProgressSummary.OperationCount).ToString(" 0.#%");
					}
				}
				else if (ArchiveMode)
				{
					// Bad records exclude store errors, which are listed separately: TotalBadRec 5
					// and TotalStoreErrors 2 show 3 and 2. An empty string drops a part when its
					// count is 0.
					int totalBadRec = downloadProgressSummary.TotalBadRec - downloadProgressSummary.TotalStoreErrors;
					string additionText = "";
					if (!string.IsNullOrEmpty(downloadProgressSummary.AdditionText))
					{
						additionText = downloadProgressSummary.AdditionText + "\n";
					}
					labelControl1.Text = string.Format(GlobalTR.Num0Record12BadRecords34Transfer5KBS, new object[6]
					{
						additionText,
						downloadProgressSummary.OperationsCompleted,
						downloadProgressSummary.OperationCount,
						(totalBadRec > 0) ? totalBadRec.ToString() : "",
						(downloadProgressSummary.TotalStoreErrors > 0) ? ("\n" + GlobalTR.AlreadyAtDB + ": " + downloadProgressSummary.TotalStoreErrors) : "",
						downloadProgressSummary.TransferSpeed.ToString("0.#")
					});
					// The uint total is cast to int for the bar's Maximum.
					progressBarControl1.Properties.Maximum = (int)downloadProgressSummary.OperationCount;
					progressBarControl1.Position = downloadProgressSummary.OperationsCompleted;
					Text = caption + " " + downloadProgressSummary.RemainingTime;
				}
				else
				{
					// Without AdditionText the counters, tooltip and percentage title are shown;
					// with it, only the marquee carrying that text.
					if (string.IsNullOrEmpty(downloadProgressSummary.AdditionText))
					{
						labelControl1.Visible = true;
						progressBarControl1.Visible = true;
						marqueeProgressBarControl1.Visible = false;
						int totalStoreErrors = downloadProgressSummary.TotalStoreErrors;
						int totalBadRec = downloadProgressSummary.TotalBadRec - downloadProgressSummary.TotalStoreErrors;
						// The tooltip is rebuilt on each report so entries from earlier reports do
						// not accumulate.
						labelControl1.ToolTip = ((totalStoreErrors > 0) ? (GlobalTR.BadRecords + ": " + downloadProgressSummary.StoreErrorToString(10) + "\r\n") : "");
						if (totalBadRec > 0)
						{
							labelControl1.ToolTip = labelControl1.ToolTip + GlobalTR.AlreadyAtDB + ": " + downloadProgressSummary.BadStructureToString(10);
						}
						labelControl1.Text = string.Format(GlobalTR.Record012Remain3, new object[4]
						{
							downloadProgressSummary.OperationsCompleted,
							downloadProgressSummary.OperationCount,
							((totalStoreErrors > 0) ? ("\n" + GlobalTR.BadRecords + ": " + totalStoreErrors) : "") + ((totalBadRec > 0) ? ("\n" + GlobalTR.AlreadyAtDB + ": " + totalBadRec) : ""),
							downloadProgressSummary.RemainingTime
						}) + ((downloadProgressSummary.TransferSpeed > 0f) ? ("\n" + GlobalTR.TransferSpeed + ": " + downloadProgressSummary.TransferSpeed + "kB/s") : "");
						progressBarControl1.Properties.Maximum = (int)downloadProgressSummary.OperationCount;
						progressBarControl1.Position = downloadProgressSummary.OperationsCompleted;
						Text = caption + ((float)downloadProgressSummary.OperationsCompleted / (float)downloadProgressSummary.OperationCount).ToString(" 0.#%") + additionalInfo;
					}
					else
					{
						progressBarControl1.Visible = false;
						marqueeProgressBarControl1.Visible = true;
						marqueeProgressBarControl1.Text = downloadProgressSummary.AdditionText;
						labelControl1.Visible = false;
					}
				}
				Invalidate();
			}
			else if (e.UserState is string)
			{
				progressBarControl1.Visible = false;
				marqueeProgressBarControl1.Visible = true;
				marqueeProgressBarControl1.Text = (e.UserState as string);
			}
			else
			{
				progressBarControl1.Visible = true;
				marqueeProgressBarControl1.Visible = false;
			}
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(fileName))
			{
				bool fileExists = File.Exists(fileName);
				linkLabel1.Visible = fileExists;
				llOpenFolder.Visible = fileExists;
			}
			// The links are refreshed on each tick because the file may appear only after the job
			// ends; at 0 or below the timer stops and the form closes.
			countDown--;
			simpleButton1.Text = GlobalTR.Close + $"({countDown / 60}:{countDown % 60:00})";
			if (countDown <= 0)
			{
				timer1.Stop();
				CLoseOnClose = true;
				Close();
			}
		}

		/// <summary>
		/// Closes freely when AutoClose is false and the worker is idle. Otherwise a close with
		/// CLoseOnClose false signals the stop, cancels the worker and keeps the form open until
		/// bw_RunWorkerCompleted closes it, unless the countdown timer was running, in which case
		/// the close goes ahead.
		/// </summary>
		private void FormProgress_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (AutoClose || bw == null || bw.IsBusy)
			{
				if (CLoseOnClose)
				{
					timer1.Stop();
				}
				else
				{
					if (dowMan != null)
					{
						dowMan.cmControl.Stop = true;
					}
					stopClicked = true;
					if (bw != null)
					{
						bw.CancelAsync();
					}
					if (!timer1.Enabled)
					{
						e.Cancel = true;
					}
					else
					{
						timer1.Stop();
					}
					simpleButton1.Text = GlobalTR.Cancelling;
					if (WaitingToEnd)
					{
						WaitingToClose = true;
					}
				}
			}
		}

		private void FormProgress_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Disposes on close so the components and timer are released.
			Dispose();
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// With a download manager the archive opens through it; otherwise the file opens
			// through the shell's file association, and failures are only logged.
			if (dowMan != null)
			{
				dowMan.OpenArchive();
			}
			else
			{
				try
				{
					if (File.Exists(fileName))
					{
						Process.Start(fileName);
					}
				}
				catch (Exception ex)
				{
					log.Error(ex);
				}
			}
		}

		private void llOpenFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				if (File.Exists(fileName))
				{
					// Explorer's /select switch opens the containing folder with the file
					// highlighted; the path is quoted so spaces survive.
					Process.Start("explorer", "/select,\"" + fileName + "\"");
				}
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
		}

		/// <summary>
		/// Hides Form.Show so that a modeless form still centers on its owner when StartPosition is
		/// CenterParent.
		/// </summary>
		public new void Show(IWin32Window owner)
		{
			base.Show(owner);
			if (StartPosition == FormStartPosition.CenterParent)
			{
				CenterToParent();
			}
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
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(QUADETOR.GUILib.FormProgress));
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
			this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
			this.timer1 = new System.Windows.Forms.Timer();
			this.marqueeProgressBarControl1 = new DevExpress.XtraEditors.MarqueeProgressBarControl();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.llOpenFolder = new System.Windows.Forms.LinkLabel();
			this.asyncStoreToDbPanel1 = new QUADETOR.GUILib.AsyncStoreToDbPanel();
			this.simpleReport1 = new QUADETOR.GUILib.TT.SimpleReport();
			((System.ComponentModel.ISupportInitialize)this.progressBarControl1.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.marqueeProgressBarControl1.Properties).BeginInit();
			base.SuspendLayout();
			this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold);
			this.labelControl1.Appearance.Options.UseFont = true;
			this.labelControl1.Appearance.Options.UseTextOptions = true;
			this.labelControl1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.labelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.labelControl1.Location = new System.Drawing.Point(12, 36);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(128, 13);
			this.labelControl1.TabIndex = 5;
			this.labelControl1.Text = "downloaded/All record";
			this.simpleButton1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.simpleButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.simpleButton1.Location = new System.Drawing.Point(212, 98);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new System.Drawing.Size(75, 23);
			this.simpleButton1.TabIndex = 4;
			this.simpleButton1.Text = "Stop";
			this.simpleButton1.Click += new System.EventHandler(simpleButton1_Click);
			this.progressBarControl1.Location = new System.Drawing.Point(12, 12);
			this.progressBarControl1.Name = "progressBarControl1";
			this.progressBarControl1.Properties.ShowTitle = true;
			this.progressBarControl1.Size = new System.Drawing.Size(268, 18);
			this.progressBarControl1.TabIndex = 3;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(timer1_Tick);
			this.marqueeProgressBarControl1.EditValue = "Compressing";
			this.marqueeProgressBarControl1.Location = new System.Drawing.Point(12, 12);
			this.marqueeProgressBarControl1.Name = "marqueeProgressBarControl1";
			this.marqueeProgressBarControl1.Properties.ShowTitle = true;
			this.marqueeProgressBarControl1.Size = new System.Drawing.Size(268, 18);
			this.marqueeProgressBarControl1.TabIndex = 7;
			this.marqueeProgressBarControl1.Visible = false;
			this.linkLabel1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.linkLabel1.Location = new System.Drawing.Point(9, 100);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(33, 13);
			this.linkLabel1.TabIndex = 37;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Open";
			this.linkLabel1.Visible = false;
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
			this.llOpenFolder.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.llOpenFolder.AutoSize = true;
			this.llOpenFolder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.llOpenFolder.Location = new System.Drawing.Point(107, 100);
			this.llOpenFolder.Name = "llOpenFolder";
			this.llOpenFolder.Size = new System.Drawing.Size(77, 13);
			this.llOpenFolder.TabIndex = 38;
			this.llOpenFolder.TabStop = true;
			this.llOpenFolder.Text = "Show in Folder";
			this.llOpenFolder.Visible = false;
			this.llOpenFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(llOpenFolder_LinkClicked);
			this.asyncStoreToDbPanel1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.asyncStoreToDbPanel1.Location = new System.Drawing.Point(3, -8);
			this.asyncStoreToDbPanel1.Name = "asyncStoreToDbPanel1";
			this.asyncStoreToDbPanel1.Size = new System.Drawing.Size(290, 100);
			this.asyncStoreToDbPanel1.TabIndex = 6;
			this.asyncStoreToDbPanel1.Visible = false;
			this.simpleReport1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.simpleReport1.Location = new System.Drawing.Point(5, -51);
			this.simpleReport1.Name = "simpleReport1";
			this.simpleReport1.Size = new System.Drawing.Size(282, 144);
			this.simpleReport1.TabIndex = 8;
			this.simpleReport1.Visible = false;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.CancelButton = this.simpleButton1;
			base.ClientSize = new System.Drawing.Size(293, 122);
			base.Controls.Add(this.llOpenFolder);
			base.Controls.Add(this.linkLabel1);
			base.Controls.Add(this.simpleButton1);
			base.Controls.Add(this.labelControl1);
			base.Controls.Add(this.progressBarControl1);
			base.Controls.Add(this.simpleReport1);
			base.Controls.Add(this.asyncStoreToDbPanel1);
			base.Controls.Add(this.marqueeProgressBarControl1);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.Name = "FormProgress";
			this.Text = "Progress";
			base.TopMost = true;
			base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(FormProgress_FormClosing);
			base.FormClosed += new System.Windows.Forms.FormClosedEventHandler(FormProgress_FormClosed);
			((System.ComponentModel.ISupportInitialize)this.progressBarControl1.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.marqueeProgressBarControl1.Properties).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
