/*
 * Provides the settings page for a report and keeps a Setting object in step with its editor
 * controls. RefreshSetting copies control values into the shared set field, creating it first if
 * needed, and RefreshUI copies them back. The setting getter calls RefreshSetting before
 * returning, so callers always see the current edits; the setter replaces set and then refreshes
 * the controls. LoadSetting builds a Setting from regKey and passes it through that setter.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RCMReport.eplug
{
    public partial class SettingPanel : QUADETOR.GUILib.TT.Reports.ReportPage
    {
        /// <summary>
        /// Holds the Setting shared by RefreshSetting and RefreshUI; it stays null until a setting
        /// is assigned or RefreshSetting first runs.
        /// </summary>
        private Setting set;
        private void Translate()
        {
            chkDetailedSummary.Properties.Caption = Resources.GlobalTR.DetailedSummary + ": ";
            chkDetails.Properties.Caption = Resources.GlobalTR.Details + ": ";
            chkError.Properties.Caption = Resources.GlobalTR.ErrorLimit + ": ";
            chkHideOK.Properties.Caption = Resources.GlobalTR.HideCompliantIntervals + ": ";
            chkLow.Properties.Caption = Resources.GlobalTR.LowLimit + ": ";
            chkPercent.Properties.Caption = Resources.GlobalTR.Percent + ": ";
            chkUseSavedLimits.Properties.Caption = Resources.GlobalTR.UseSavedLimits + ": ";
            chkWarning.Properties.Caption = Resources.GlobalTR.WarningLimit + ": ";
            chkIPEc.Properties.Caption = Resources.GlobalTR.Include + " IPEc:";

            labelControl1.Text = Resources.GlobalTR.CalculateFrom + ":";
            lblmA1.Text = "mA";
            lblmA2.Text = "mA";
            lblmA3.Text = "mA";

            // Indexes 0 and 1 follow the order the Avg and Max items were added in
            // InitializeComponent, so reordering those items swaps these captions.
            rgSrc.Properties.Items[0].Description = Resources.GlobalTR.Avg;
            rgSrc.Properties.Items[1].Description = Resources.GlobalTR.Max;
        
        }

        public override string caption
        {
            get { return Resources.GlobalTR.RCM; }
        }

        public override QUADETOR.GUILib.TT.Reports.PageSetup setting
        {
            get
            {
                // The same instance is returned each time, updated in place from the controls.
                RefreshSetting();
                return set;
            }
            set
            {
                // A PageSetup that is not a Setting becomes null here, so RefreshUI leaves the
                // controls as they are and the next getter call creates a fresh Setting.
                set = value as Setting;
                RefreshUI();
            }
        }

        public override void RefreshSetting()
        {
            if (set == null)
            {
                set = new Setting();
            }

            
            set.CriticalLimit = (float)seError.Value;
            set.WarningLimit = (float)seWarning.Value;
            set.LowLimit = (float)seLow.Value;
            set.Critical = chkError.Checked;
            set.Warning = chkWarning.Checked;
            set.Low = chkLow.Checked;
            set.Percent = chkPercent.Checked;
            set.UseSavedLimits = chkUseSavedLimits.Checked;
            set.DetailedSummary = chkDetailedSummary.Checked;
            set.Details = chkDetails.Checked;
            set.HideOK = chkHideOK.Checked;
            // The radio items carry the values false and true, so Avg gives false and Max gives
            // true.
            set.CalcFromMax = (bool)rgSrc.EditValue;
            set.IPEc = chkIPEc.Checked;
        }
        public override void RefreshUI()
        {
            if (set == null)
                return;

            
            seError.Value = (decimal)set.CriticalLimit;
            seWarning.Value = (decimal)set.WarningLimit;
            seLow.Value = (decimal)set.LowLimit;
            // Changing Checked raises CheckedChanged, which updates the matching spin editor's
            // Enabled state.
            chkError.Checked = set.Critical;
            chkWarning.Checked = set.Warning;
            chkLow.Checked = set.Low;
            chkPercent.Checked = set.Percent;
            chkUseSavedLimits.Checked = set.UseSavedLimits;
            chkDetailedSummary.Checked = set.DetailedSummary;
            chkDetails.Checked = set.Details;
            chkHideOK.Checked = set.HideOK;
            chkIPEc.Checked = set.IPEc;
            rgSrc.EditValue = set.CalcFromMax;
            
        }

        public override void LoadSetting()
        {
            setting = new Setting(regKey);
        }

        public SettingPanel(): base()
        {
            InitializeComponent();
            // Must follow InitializeComponent because it writes to controls created there,
            // replacing their designer captions.
            Translate();
        }

        private void chkError_CheckedChanged(object sender, EventArgs e)
        {
            // The spin editor can be edited only while its limit is checked; the warning and low
            // handlers below do the same.
            seError.Enabled = chkError.Checked;
        }

        private void chkWarning_CheckedChanged(object sender, EventArgs e)
        {
            seWarning.Enabled = chkWarning.Checked;
        }

        private void chkLow_CheckedChanged(object sender, EventArgs e)
        {
            seLow.Enabled = chkLow.Checked;
        }

        private void chkDetailedSummary_CheckedChanged(object sender, EventArgs e)
        {
            chkPercent.Enabled = chkDetailedSummary.Checked;
        }
    }
}
