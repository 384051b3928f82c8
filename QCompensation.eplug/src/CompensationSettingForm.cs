/*
 * Dialog that binds a grid to eighteen Compensator rows and two spin editors whose starting values
 * come from the registry, falling back to 0.8 and 230. Calculate saves every row, copies the
 * editors into CosFi and Unom and writes both back. Analyze only copies them. Wait shows the
 * progress bar while disabling both buttons, and refreshDS redraws the grid after rows change.
 */
using System;
using DevExpress.XtraEditors;

namespace QCompensation {
	public partial class CompensationSettingForm : DevExpress.XtraEditors.XtraForm {
		public Compensator[] Compensators;
		public float CosFi;
		public float Unom;

		void Translate() {
			Text = Resources.GlobalTR.CompensationSetting;
			bndPhase1.Caption = String.Format(Resources.GlobalTR.Phase0, 1) + " [kvar]";
			bndPhase2.Caption = String.Format(Resources.GlobalTR.Phase0, 2) + " [kvar]";
			bndPhase3.Caption = String.Format(Resources.GlobalTR.Phase0, 3) + " [kvar]";
			// Doubling the ampersand makes it show as text rather than marking an access key.
			btnAnalyze.Text = Resources.GlobalTR.AnalyzeAutofill.Replace("&", "&&");
			btnCalculate.Text = Resources.GlobalTR.Calculate;
			lblreqQ.Text = Resources.GlobalTR.RequiredCosFi + ":";
			lblUnom.Text = Resources.GlobalTR.Unom + ":";
		}

		public CompensationSettingForm() {
			InitializeComponent();
			Translate();
			seCosFi.Value = (decimal)QUADETOR.Lib.RegENVIS.Read("QCompensation", "rCos", 0.8f);
			seUnom.Value = (decimal)QUADETOR.Lib.RegENVIS.Read("QCompensation", "Unom", 230f);
			Compensators = new Compensator[18];
			for (int i = 0; i < 18; i++) {
				Compensators[i] = new Compensator(i);
			}
			this.gcCompensation.DataSource = Compensators;
		}

		/// <summary>
		/// The button's DialogResult is OK, so the form closes once this handler returns.
		/// </summary>
		private void btnCalculate_Click(object sender, EventArgs e) {
			foreach (Compensator comp in Compensators) {
				comp.Save();
			}
			CosFi = (float)seCosFi.Value;
			Unom = (float)seUnom.Value;
			QUADETOR.Lib.RegENVIS.writeFloat("QCompensation", "rCos", CosFi);
			QUADETOR.Lib.RegENVIS.writeFloat("QCompensation", "Unom", Unom);
		}

		private void btnAnalyze_Click(object sender, EventArgs e) {
			CosFi = (float)seCosFi.Value;
			Unom = (float)seUnom.Value;
		}

		public void Wait(bool b) {
			progress.Visible = b;
			bool on = !b;
			btnAnalyze.Enabled = on;
			btnCalculate.Enabled = on;
		}
		public void refreshDS() {
			 this.gcCompensation.RefreshDataSource();
		}
	}
}
