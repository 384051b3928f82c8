using System;
using System.Windows.Forms;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;

namespace QUADETOR.GUILib
{
	/// <summary>
	/// The window's content: the universal electricity-meter tab (ElmeterTabUNI) on the device's actual values (the
	/// "El" group of the actual data, read each second with SmpActDataC).
	/// </summary>
	public partial class Elmeter_UNI
	{
		SmpActDataC ActDataC;
		ElmeterTabUNI elmeterTab;
		Timer timer;

		private void StartElmeter(DeviceManager devM)
		{
			this.ActDataC = new SmpActDataC(devM);
			this.ActDataC.cUpd = new SmpActDataC.CUpd { Act = false, Harm = false, Wave = false, Device = false, Unb = false, Avg = false };
			this.elmeterTab = new ElmeterTabUNI();
			this.elmeterTab.Dock = DockStyle.Fill;
			this.Controls.Add(this.elmeterTab);
			this.timer = new Timer();
			this.timer.Interval = 1000;
			this.timer.Tick += delegate { this.UpdateElmeter(); };
			this.Shown += delegate { this.UpdateElmeter(); this.timer.Start(); };
			this.FormClosed += delegate { this.timer.Stop(); this.timer.Dispose(); };
		}

		/// <summary>Reads the counters; the tab takes the first reading that has them, then each new one.</summary>
		private void UpdateElmeter()
		{
			try
			{
				this.ActDataC.UpdateData();
				if (!this.ActDataC.FunkcniKomunikace || this.ActDataC.EL == null)
					return;
				if (this.elmeterTab.ActDataC == null)
					this.elmeterTab.InitEL(this.ActDataC.devM, this.ActDataC);
				else
					this.elmeterTab.UpdateData();
			}
			catch (Exception ex)
			{
				Zapamatuj.LogException(ex);
			}
		}
	}
}
