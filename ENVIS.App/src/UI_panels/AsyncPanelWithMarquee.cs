using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace ENVIS.App.UI_panels
{
	/// <summary>
	/// Content of a background-operation panel (MyTimerPanel): the operation's text, a marquee
	/// progress bar with the elapsed time and a Cancel/Close button.
	/// </summary>
	public class AsyncPanelWithMarquee : XtraUserControl
	{
		Label lbl;
		public MarqueeProgressBarControl progress;
		public SimpleButton cancelBtn;

		public AsyncPanelWithMarquee()
		{
			cancelBtn = new SimpleButton() { Dock = DockStyle.Bottom, Text = Resources.GlobalTR.Cancel };
			progress = new MarqueeProgressBarControl() { Dock = DockStyle.Bottom, Height = 22 };
			progress.Properties.ShowTitle = true;
			lbl = new Label() { Dock = DockStyle.Fill, AutoSize = false };
			Controls.Add(lbl);
			Controls.Add(progress);
			Controls.Add(cancelBtn);
		}

		/// <summary>The operation's text (result and errors are appended).</summary>
		public string label
		{
			get { return lbl.Text; }
			set { lbl.Text = value; }
		}
	}
}
