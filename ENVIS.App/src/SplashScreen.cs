using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ENVIS.App
{
	/// <summary>
	/// Start-up window run on the start-up worker's thread (MainForm.bw_DoWork): product name and
	/// version; it closes itself once the main window cancels the worker (MainForm_Shown).
	/// </summary>
	public class SplashScreen : Form
	{
		private BackgroundWorker worker;
		private Timer timer;

		public SplashScreen(BackgroundWorker worker, string productName, string productVersion)
		{
			this.worker = worker;
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			TopMost = true;
			Size = new Size(360, 140);
			BackColor = Color.White;
			Controls.Add(new Label() { Text = productName + Environment.NewLine + productVersion, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Segoe UI", 14F) });
			timer = new Timer() { Interval = 100 };
			timer.Tick += new EventHandler(timer_Tick);
			timer.Start();
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			if (worker == null || worker.CancellationPending)
			{
				timer.Stop();
				Close();
			}
		}
	}
}
