/*
 * Shows actual electricity meter data in a form. The DeviceManager constructor restores the
 * Left/Top saved under Configs\EL, or centres the form on the primary working area, and then calls
 * StartElmeter. Closing the form writes the position back so that the next opening can reuse it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUADETOR.Lib;
using Resources;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
	public partial class Elmeter_UNI : XtraForm
	{
		private IContainer components;

		private void Translate()
		{
			this.Text = GlobalTR.InstrumentElectricityMeterActualData;
		}
		
		public Elmeter_UNI()
		{
			InitializeComponent();
			Translate();
		}
		
		/// <summary>
		/// InitializeComponent must run first: it sets the client size used in the centring
		/// formulas and sets StartPosition to Manual, which lets the Location assigned below take
		/// effect.
		/// </summary>
		public Elmeter_UNI(DeviceManager devM)
		{
			this.InitializeComponent();
			
			this.Translate();
			
			int left = RegENVIS.Read("Configs\\EL", "Left", Screen.PrimaryScreen.WorkingArea.Width / 2 - base.Width / 2);
			int top = RegENVIS.Read("Configs\\EL", "Top", Screen.PrimaryScreen.WorkingArea.Height / 2 - base.Height / 2);
			// A saved position is kept only when at least 50 pixels of the form remain inside the
			// area of all screens on each axis, so a position on another monitor stays valid.
			Rectangle screens = SystemInformation.VirtualScreen;
			if (left + (base.Width - 50) > screens.Left && left + 50 < screens.Right && top + (base.Height - 50) > screens.Top && top + 50 < screens.Bottom)
			{
				// With one 1920-wide screen and a 640-wide form, a saved left of -700 fails the
				// check because -700 + 590 is not above 0, so the form is centred.
				base.Location = new Point(left, top);
			}
			else
			{
				left = Screen.PrimaryScreen.WorkingArea.Width / 2 - base.Width / 2;
				top = Screen.PrimaryScreen.WorkingArea.Height / 2 - base.Height / 2;
				base.Location = new Point(left, top);
			}
			this.StartElmeter(devM);
		}
		
		private void Elmeter_UNI_FormClosing(object sender, FormClosingEventArgs e)
		{
			RegENVIS.writeInt("Configs\\EL", "Left", base.Left);
			RegENVIS.writeInt("Configs\\EL", "Top", base.Top);
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(Elmeter_UNI));
			base.SuspendLayout();
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(624, 442);
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.Name = "Elmeter_UNI";
			base.StartPosition = FormStartPosition.Manual;
			this.Text = "Instrument electricity meter actual data";
			this.FormClosing += this.Elmeter_UNI_FormClosing;
			base.ResumeLayout(false);
		}
	}
}
