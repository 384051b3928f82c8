/*
 * Shows one drop-down for the COMTRADE file type and converts between its selection and a
 * COMTRADESetting. The constructor seeds the selection from a setting built with true. GetSetting
 * builds a fresh setting from the selection and saves it, so each call writes the choice back.
 */
using ENVIS.Facade;
using ENVIS.Model;
using GSF.COMTRADE;
using System.Windows.Forms;

namespace COMTRADEExport.eplug
{
    /// <summary>
    /// Export-dialog panel of the COMTRADE export: the .dat file type. The choice is kept in the
    /// registry (Export\COMTRADE\FileType), where COMTRADESetting(true) reads it.
    /// </summary>
    public class COMTRADESettingPanel : SettingPanel
    {
        private ComboBox cbFileType;

        public COMTRADESettingPanel()
        {
            Label lType = new Label { Text = Resources.GlobalTR.Type, AutoSize = true };
            lType.SetBounds(5, 8, 100, 20);
            cbFileType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            // FileType values 0 to 3, the range COMTRADESetting.LoadReg accepts
            cbFileType.Items.AddRange(new object[] { "ASCII", "Binary", "Binary32", "Float32" });
            cbFileType.SetBounds(110, 5, 150, 20);
            Controls.Add(lType);
            Controls.Add(cbFileType);
            Height = 35;
            SetSetting(new COMTRADEExport.COMTRADESetting(true));
        }

        public override IExportSetting GetSetting()
        {
            // SelectedIndex is -1 when nothing is selected; Max turns that into 0, meaning ASCII.
            var setting = new COMTRADEExport.COMTRADESetting { FileType = (FileType)System.Math.Max(0, cbFileType.SelectedIndex) };
            setting.SaveReg();
            return setting;
        }

        public override bool SetSetting(IExportSetting setting)
        {
            var settingObj = setting as COMTRADEExport.COMTRADESetting;
            // Any other setting type is rejected, and the current selection stays as it was.
            if (settingObj == null)
                return false;
            int i = (int)settingObj.FileType;
            // A stored value outside the item range, such as 7, falls back to index 0.
            cbFileType.SelectedIndex = i >= 0 && i < cbFileType.Items.Count ? i : 0;
            return true;
        }
    }
}
