// Holds the place of the factory calibration form (TesterCalibrationForm.*.cs), which stays out of the build (see ENVIS.Daq.csproj):
// the openers of the main form get a window that says so.
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Communication;
using QUADETOR.Lib;

namespace ENVIS.Daq
{
    public partial class TesterCalibrationForm : XtraForm
    {
        public TesterCalibrationForm(DeviceUrl deviceUrl, IQuadetorDeviceOperations deviceProvider, DeviceManager devM, TesterMainForm main)
        {
            Text = "Calibration";
            Controls.Add(new Label() { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                Text = "The factory calibration form is not in this build: its designer, handlers and calibration steps are missing." });
            ClientSize = new System.Drawing.Size(420, 120);
        }

        public TesterCalibrationForm(DeviceManager devM)
        {
        }
    }
}
