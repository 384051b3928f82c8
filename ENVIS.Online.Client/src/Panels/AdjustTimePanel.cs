/*
 * Builds the time panel in code and exposes its controls as public fields, so the hosting form can
 * wire the buttons and read DTP_Time. ShowDeviceTime and ShowResult may be called from any thread,
 * and a one-second timer keeps the PC clock label current.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Resources;

namespace Client.Panels
{
    /// <summary>
    /// The one-off time adjustment that AdjustTimeForm hosts: the device's time as last read, the PC's
    /// time, and the two ways to set the device clock (the service's ADJUSTTIME to PC UTC, or SETTIME
    /// with the time picked here). Devices_Form sends the requests behind the buttons and shows the
    /// answers through ShowDeviceTime and ShowResult.
    /// </summary>
    public class AdjustTimePanel : UserControl
    {
        public Label LBL_Device;
        public Label LBL_DevTime;
        public Label LBL_PCTime;
        public DateTimePicker DTP_Time;
        public Button BTN_GetTime;
        public Button BTN_Adjust;
        public Button BTN_SetTime;
        public Label LBL_Result;
        private Timer timer1;

        public AdjustTimePanel()
        {
            InitializeComponent();
            // Translate runs after InitializeComponent because it writes to the buttons that
            // method creates.
            Translate();
        }

        private void Translate()
        {
            BTN_GetTime.Text = GlobalTR.DeviceTime;
            BTN_Adjust.Text = GlobalTR.AdjustTime;
            BTN_SetTime.Text = GlobalTR.SetTime;
        }

        public void ShowDeviceTime(DateTime? time)
        {
            // From a worker thread the call is queued to the UI thread with BeginInvoke and
            // returns at once, and the label is written there.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => ShowDeviceTime(time)));
                return;
            }
            // A null time shows as "---"; the day-first format is the same as DTP_Time's.
            LBL_DevTime.Text = GlobalTR.DeviceTime + ": " + (time.HasValue ? time.Value.ToString("dd/MM/yyyy HH:mm:ss") : "---");
        }

        public void ShowResult(string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => ShowResult(text)));
                return;
            }
            // Null text clears the label.
            LBL_Result.Text = text ?? "";
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // DateTime.Now is local PC time. The label stays empty until the first tick, one
            // second after the panel is built.
            LBL_PCTime.Text = "PC: " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
        }

        private void InitializeComponent()
        {
            LBL_Device = new Label { Location = new Point(8, 8), Size = new Size(300, 20) };
            LBL_DevTime = new Label { Location = new Point(8, 34), Size = new Size(300, 20), Name = "LBL_DevTime" };
            LBL_PCTime = new Label { Location = new Point(8, 60), Size = new Size(300, 20) };
            DTP_Time = new DateTimePicker { Location = new Point(8, 90), Size = new Size(200, 22), Format = DateTimePickerFormat.Custom, CustomFormat = "dd/MM/yyyy HH:mm:ss" };
            BTN_GetTime = new Button { Location = new Point(8, 124), Size = new Size(140, 26), Name = "BTN_GetTime" };
            BTN_Adjust = new Button { Location = new Point(160, 124), Size = new Size(140, 26), Name = "BTN_Adjust" };
            BTN_SetTime = new Button { Location = new Point(216, 89), Size = new Size(92, 24), Name = "BTN_SetTime" };
            LBL_Result = new Label { Location = new Point(8, 160), Size = new Size(300, 80), Name = "LBL_Result" };
            timer1 = new Timer { Interval = 1000, Enabled = true };
            timer1.Tick += timer1_Tick;
            Controls.AddRange(new Control[] { LBL_Device, LBL_DevTime, LBL_PCTime, DTP_Time, BTN_SetTime, BTN_GetTime, BTN_Adjust, LBL_Result });
            Name = "AdjustTimePanel";
            Size = new Size(317, 249);
        }
    }
}
