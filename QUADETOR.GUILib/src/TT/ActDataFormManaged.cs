/*
 * Window that hosts one ActDataPanelManaged showing a device's actual data. Each constructor that
 * takes a device goes through Init, which builds the controls, binds the panel to the device,
 * optionally switches to a borderless maximized window, and appends device, calibration and error
 * details to the title. On Load the panel's saved setup is restored and the data refreshed at
 * once. On closing, the panel layout and the setup are saved. F11 calls FullMode and Escape closes
 * the window.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using QUADETOR.GUILib.TT.Act_Data;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QUADETOR.GUILib.TT
{
    /// <summary>
    /// Okno, ve kterém procházíme aktuální data z přístroje, která jdou načítat.
    /// </summary>
    public partial class ActDataFormManaged : XtraForm
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(ActDataFormManaged));

        bool isFullMode;
        Point origLocation = new Point(0, 0);
        Size origSize = new Size(0,0);
        FormWindowState origWinState = FormWindowState.Maximized;

        private void Translate()
        {
            Text = global::Resources.GlobalTR.InstrumentActualData;

            toolStripMenuItem1.Text = global::Resources.GlobalTR.Test;
        }
        /// <summary>
        /// Builds the controls and translates them without binding any device, so the panel is not
        /// initialized with device data.
        /// </summary>
        public ActDataFormManaged()
        {
            InitializeComponent();

            Translate();
        }
        public ActDataFormManaged(DeviceManager devM) 
        {
            Init(devM, null, false);
        }

        public ActDataFormManaged(DeviceManager devM, bool FullScreen)
        {
            Init(devM, null, FullScreen);
        }

        public ActDataFormManaged(DeviceManager devM, List<DeviceManager> devMs)
        {
            Init(devM, devMs, false);
        }
        /// <summary>
        /// Order matters: InitializeComponent must run before Translate and before the panel is
        /// touched. The title details are appended only after Translate has set the base text,
        /// because otherwise Translate would overwrite them.
        /// </summary>
        private void Init(DeviceManager devM, List<DeviceManager> devMs, Boolean FullScreen)
        {
            if (devM == null)
                log.Error("DevM is NULL!");
            InitializeComponent();

            Translate();

            actDataPanelManaged1.Initialize(devM);

            if (FullScreen)
            {
                this.FormBorderStyle = FormBorderStyle.None;
                this.WindowState = FormWindowState.Maximized;
            }

            if (actDataPanelManaged1.ActDataC == null)
                log.Error("ActDataC is NULL!");

            // The title is extended only when both the notebook and the identity exist. For a
            // single device it reads "objekt/measName", a tab, then "IdentifyStringL (DeviceNo)".
            // With extra devices this is replaced by identities joined with " + ", so two extra
            // devices give "A + B + C".
            if (devM.notebookSMP != null && devM.ident != null)
            {
                string text = devM.notebookSMP.objekt + "/" + devM.notebookSMP.measName + "\t  " + devM.ident.IdentifyStringL + " (" + devM.ident.DeviceNo + ")";
                if (devMs != null && devMs.Count > 0)
                {
                    text = devM.ident.ToString();
                    foreach (DeviceManager devM2 in devMs)
                    {
                        text = text + " + " + devM2.ident.ToString();
                    }
                }
                if (devM.uniS != null)
                {
                    // Calibrated defaults to 10 when it is absent, so " - Not Calibrated" is added
                    // only when the device explicitly reports 0.
                    int value = devM.uniS.GetValue<int>(0, "Calibrated", 10);
                    if (value != 10 && value == 0)
                    {
                        text += " - Not Calibrated";
                    }
                    // A nonzero error code is appended as the text returned by ErrorCodeClass.
                    uint value2 = devM.uniS.GetValue<uint>(0, "ErrCode", 0);
                    if (value2 != 0)
                    {
                        text = text + " - Err: " + ErrorCodeClass.GetErrorS((int)value2);
                    }
                }
                base.Text = base.Text + ": " + text;
            }

            // Extra devices are added only when the panel created its data container.
            if (actDataPanelManaged1.ActDataC != null)
                actDataPanelManaged1.ActDataC.AddDevices(devMs);
        }
        private void ActDataFormManaged_Load(object sender, EventArgs e)
        {
            // The setup is loaded only when the panel has a setup object.
            if (actDataPanelManaged1.tt_Setup != null)
            {
                actDataPanelManaged1.tt_Setup.LoadSetup();
                actDataPanelManaged1.UpdateData(true);  // Vynutit okamžitý update dat (jelikož je aplikace celá za sebou)
            }
        }
        private void ActDataFormManaged_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (actDataPanelManaged1.tt_Setup != null)
                {
                    // The layout is saved under "PanelLayout" only while the panel is visible, so
                    // a hidden panel keeps its previously saved layout.
                    if (actDataPanelManaged1.panel != null && actDataPanelManaged1.panel.Visible)
                        actDataPanelManaged1.tt_Setup.SaveControlsLayout(actDataPanelManaged1.panel, "PanelLayout");

                    actDataPanelManaged1.tt_Setup.SaveSetup();
                }
            }
            catch (Exception ex)
            {
                // A failure while saving is only logged, and the close is not cancelled.
                log.Error(ex);
            }
        }

        private void ActDataFormManaged_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The designer sets KeyPreview, so these keys reach the form even when a child control has
        /// focus.
        /// </summary>
        private void ActDataFormManaged_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F11) // fullscreen
                FullMode();
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }

        public void FullMode()
        {
        }
    }
}
