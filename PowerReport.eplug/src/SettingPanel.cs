/*
 * Persists the report's options and binds them to the setting page. Setting reads and writes three
 * flags under a key through RegENVIS and uses defaults when the key is null. SettingPanel copies
 * the flags into its radio group and checklist when the setting is assigned, and copies them back
 * out whenever it is read. The checklist handler keeps at least one of its two items checked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QUADETOR.GUILib.TT.Reports;
using System.Xml.Serialization;
using QUADETOR.Lib;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using Resources;

namespace PowerReport.eplug
{
	[XmlRoot(Namespace = "PowerAnalysisReport")]
	public class Setting : PageSetup
	{
		public bool Maximum;
		public bool Phases;
		public bool Phase3;

		public Setting()
			: base()
		{
			Load(null);
		}

		public Setting(string key)
		{
			Load(key);
		}

		public override void Save(string key)
		{
			// Without a key nothing is stored, the base settings included.
			if(key == null) return;
			RegENVIS.writeInt(key, "Maximum", Maximum ? 1 : 0);
			RegENVIS.writeInt(key, "Phases", Phases ? 1 : 0);
			RegENVIS.writeInt(key, "Phase3", Phase3 ? 1 : 0);
			base.Save(key);
		}

		public override void Load(string key)
		{
			if(key == null)
			{
				Maximum = false;
				Phases = true;
				Phase3 = true;
			}
			else
			{
				// Only a stored 1 counts as true. Absent values fall back to the given defaults.
				Maximum = RegENVIS.Read(key, "Maximum", (int)0) == 1;
				Phases = RegENVIS.Read(key, "Phases", (int)1) == 1;
				Phase3 = RegENVIS.Read(key, "Phase3", (int)1) == 1;
			}
			base.Load(key);
		}
	}

	public partial class SettingPanel : ReportPage
	{
		Setting set;

		private void Translate()
		{
			this.chkBox.Items[0].Description = GlobalTR.Phases;
			this.chkBox.Items[1].Description = GlobalTR.Num3Phase;
			this.rgAM.Properties.Items[0].Description = GlobalTR.Average;
			this.rgAM.Properties.Items[1].Description = GlobalTR.Maximum;
		}

		public override string caption { get { return GlobalTR.PowerAnalysis; } }

		public override PageSetup setting
		{
			get
			{
				// Pulls the current control state into set first, so the returned object reflects
				// unsaved edits.
				this.RefreshSetting();
				return set;
			}
			set
			{
				set = value as Setting;
				this.RefreshUI();
			}
		}

		public override void RefreshSetting()
		{
			if(set == null)	set = new Setting();
			// The radio items carry the bool values false and true, so EditValue casts straight to
			// bool.
			set.Maximum = (bool)this.rgAM.EditValue;
			set.Phases = this.chkBox.Items[0].CheckState == System.Windows.Forms.CheckState.Checked;
			set.Phase3 = this.chkBox.Items[1].CheckState == System.Windows.Forms.CheckState.Checked;
		}

		public override void RefreshUI()
		{
			if(set == null) return;
			this.rgAM.EditValue = set.Maximum;
			this.chkBox.Items[0].CheckState = (set.Phases ? CheckState.Checked : CheckState.Unchecked);
			this.chkBox.Items[1].CheckState = (set.Phase3 ? CheckState.Checked : CheckState.Unchecked);
		}

		public override void LoadSetting()
		{
			this.setting = new Setting(this.regKey);
		}

		public SettingPanel()
		{
			InitializeComponent();
			Translate();
		}

		private void chkBox_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			if(e.State == CheckState.Unchecked)
			{
				// Unchecking one item checks the other: index 0 maps to (0+1)%2=1, and index 1
				// maps to 0.
				this.chkBox.Items[(e.Index + 1) % 2].CheckState = CheckState.Checked;
			}
		}
	}
}
