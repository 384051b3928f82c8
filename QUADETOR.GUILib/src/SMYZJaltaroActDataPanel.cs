/*
 * A user-control panel that reads an electricity meter's accumulated energy counters, quarter-hour
 * peak-power values and last clear time from a device through a DeviceManager, and shows them in
 * three read-only DevExpress grids. The constructor builds the controls, localizes captions, hooks
 * shared draw and display-text handlers and loads the first data set. UpdateData re-reads the
 * device and replaces each grid's DataSource; the refresh and two reset buttons all end by calling
 * it. The fields div, Format and mul carry the scaling state that UpdateData and the constructor
 * set and the display-text handler reads.
 */
using DevExpress.XtraEditors;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Types;
using Resources;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace QUADETOR.GUILib
{
    public partial class SMYZJaltaroActDataPanel : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// The device access object, device address and manager are all taken from the
        /// DeviceManager passed to the constructor; UpdateData reads through the first two and the
        /// reset buttons send commands through devM.
        /// </summary>
        public IQuadetorDeviceOperations DeviceProvider;
        public DeviceUrl deviceUrl;
        public QUADETOR.Lib.DeviceManager devM;
        /// <summary>
        /// Row type for the energy grid; the property names must match the designer's FieldName
        /// strings ("popis", "I", "E", "L", "C") or the columns bind to nothing.
        /// </summary>
        class JALTAROData
        {
            public JALTAROData(string popis, float I, float E, float L, float C)
            {
                this.popis = popis;
                this.I = I;
                this.E = E;
                this.L = L;
                this.C = C;
            }
            public string popis { get; set; }
            public float I { get; set; }
            public float E { get; set; }
            public float L { get; set; }
            public float C { get; set; }
        }

        /// <summary>
        /// Row type for the Pmax grid, bound by the FieldName strings "popis", "Val" and "Time".
        /// </summary>
        class PmaxData
        {
            public PmaxData(string popis, float Val, DateTime Time)
            {
                this.popis = popis;
                this.Val = Val;
                this.Time = Time;
            }
            public string popis { get; set; }
            public float Val { get; set; }
            public DateTime Time { get; set; }
        }

        /// <summary>
        /// Single-row type for the clear-time grid, bound through the FieldName "clrTime".
        /// </summary>
        class TimesData
        {
            public TimesData(DateTime clrTime)
            {
                this.clrTime = clrTime;
            }
            public DateTime clrTime { get; set; }
        }

        /// <summary>
        /// Replaces the designer's fixed captions with localized text, so it must run after
        /// InitializeComponent; the Pmax value caption set here is overwritten again by UpdateData
        /// with the chosen unit prefix.
        /// </summary>
        private void Translate()
        {
            this.bandedGridColumn1.Caption = GlobalTR.Import + " [kWh]";
            this.bandedGridColumn10.Caption = GlobalTR.ClearTime;
            this.bandedGridColumn2.Caption = GlobalTR.Export + " [kWh]";
            this.bandedGridColumn3.Caption = GlobalTR.Inductive + " [kvarh]";
            this.bandedGridColumn4.Caption = GlobalTR.Capacitive + " [kvarh]";
            this.bandedGridColumn5.Caption = GlobalTR.Description;
            this.bandedGridColumn6.Caption = GlobalTR.Description;
            this.bandedGridColumn7.Caption = GlobalTR.Value + "[kW]";
            this.bandedGridColumn8.Caption = GlobalTR.Time;
            this.bElmeterClear.Text = GlobalTR.Reset;
            this.bPmaxClear.Text = GlobalTR.ResetPmaxData;
            this.gridBand1.Caption = GlobalTR.ActiveEnergy;
            this.gridBand2.Caption = GlobalTR.ReactiveEnergy;
            this.gridBand5.Caption = GlobalTR.Pmax;
            this.gridColumn1.Caption = GlobalTR.Time;
            this.xtraTabPageTotal.Text = GlobalTR.Total;
        }
        /// <summary>
        /// Energy values are divided by div and printed with Format, for example 12345 with div
        /// 1000 and "0.000" shows "12.345"; mul scales Pmax values and is recomputed on every
        /// UpdateData.
        /// </summary>
        string Format = "0.000";
        uint div = (uint)1000;
        double mul = 1;

        public SMYZJaltaroActDataPanel(DeviceManager devM)
        {
            Tag = GlobalTR.InstrumentElectricityMeterActualData;
            InitializeComponent();
            Translate();
            this.gvJaltaro.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridViewJALTARO_CustomDrawCell);
            this.gvPmax.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridViewJALTARO_CustomDrawCell);
            this.gvJaltaro.CustomColumnDisplayText += GridViewJALTARO_CustomColumnDisplayText;
            this.gvPmax.CustomColumnDisplayText += GridViewJALTARO_CustomColumnDisplayText;
            this.gvTimes.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridViewTime_CustomDrawCell);
            DeviceProvider = devM.devOp;
            deviceUrl = devM.deviceUrl;
            this.devM = devM;
            GridFunctions.SetEnergyFormat();
            // Energy scaling comes from GridFunctions after SetEnergyFormat has filled it,
            // replacing the field defaults above.
            div = (uint)GridFunctions.EnergyDiv;
            Format = GridFunctions.EnergyFormat;
            var mul = GridFunctions.EnergyPref;
            // Loads data immediately, so the DeviceManager's devOp and deviceUrl must already be
            // usable when the panel is created.
            UpdateData();
        }

        public void UpdateData()
        {
            // If either the configuration or the actual-data read returns null, the method exits
            // and the grids keep whatever they showed before.
            SmyzConfig conf = (SmyzConfig)DeviceProvider.GetSmyData(deviceUrl, typeof(SmyzConfig));
            if (conf == null) return;
            SmyzJaltaroActData data = (SmyzJaltaroActData)DeviceProvider.GetSmyData(deviceUrl, typeof(SmyzJaltaroActData));
            if (data == null) return;
            // The configuration is applied to the data object before any of its values are read
            // into rows.
            data.SetMTNMTP(conf);

            // Three per-phase rows followed by a total row; the phase labels come from the
            // localized Phase0 format string with 1, 2 and 3.
            var E_dat = new JALTAROData[] {
            new JALTAROData(string.Format(GlobalTR.Phase0,1), data.AI1C, data.AE1C, data.RL1C, data.RC1C),
            new JALTAROData(string.Format(GlobalTR.Phase0,2), data.AI2C, data.AE2C, data.RL2C, data.RC2C),
            new JALTAROData(string.Format(GlobalTR.Phase0,3), data.AI3C, data.AE3C, data.RL3C, data.RC3C),
            new JALTAROData(GlobalTR.Total, data.AISC, data.AESC, data.RLSC, data.RCSC),
            };

            var P_dat = new PmaxData[] {
            new PmaxData (string.Format(GlobalTR.Phase0,1),data.QHMaxPwr1C, data.QHMaxPwrTime1Local),
            new PmaxData (string.Format(GlobalTR.Phase0,2),data.QHMaxPwr2C, data.QHMaxPwrTime2Local),
            new PmaxData(string.Format(GlobalTR.Phase0,3),data.QHMaxPwr3C, data.QHMaxPwrTime3Local),
            new PmaxData("3P",data.QHMaxPwr4C, data.QHMaxPwrTime4Local),
            };

            // The unit prefix and mul are taken from the three-phase Pmax value only, and the same
            // mul then scales all four Pmax rows; a NaN or infinite value leaves plain "W" with
            // mul 1.
            string pref = "W";
            mul = 1;
            if (!P_dat[3].Val.IsNaNorInfinity())
                pref = QUADETORConvert.GetPrefixUnit("W", P_dat[3].Val, ref mul);
            this.bandedGridColumn7.Caption = GlobalTR.Value + "[" + pref + "]";

            var t_dat = new TimesData[] {
                new TimesData(data.JaltaroClearTimeLocal),
            };

            // Assigning new arrays replaces the rows each time rather than updating existing ones.
            this.gridJaltaro1.DataSource = E_dat;
            this.gridJaltaro2.DataSource = P_dat;
            this.gridJaltaro3.DataSource = t_dat;
        }

        private void bElmeterClear_Click(object sender, EventArgs e)
        {
            // Button2 makes No the default answer; anything but Yes leaves the device untouched.
            DialogResult dialogResult = AdvancedMessageBox.Show(GlobalTR.DoYouWantToClearAllElectricityMeterData, GlobalTR.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (dialogResult != DialogResult.Yes)
            {
                return;
            }
            devM.ResetCmd(Structures.SMP.SmpDevice.SmpResetCodes.RESET_ACT_JALTARO);
            // The UI thread blocks for two seconds after the reset command before the data is read
            // back.
            Thread.Sleep(2000);
            UpdateData();
        }

        private void bPmaxClear_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = AdvancedMessageBox.Show(GlobalTR.DoYouWantToClearAllPmaxData, GlobalTR.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (dialogResult != DialogResult.Yes)
            {
                return;
            }
            // Same confirm, reset and reload sequence as the meter reset, but with the Pmax reset
            // code.
            devM.ResetCmd(Structures.SMP.SmpDevice.SmpResetCodes.RESET_PAVG_MAX_CMLM);
            Thread.Sleep(2000);
            UpdateData();
        }

        private void bRefresh_Click(object sender, EventArgs e)
        {
            UpdateData();
        }

        /// <summary>
        /// This handler is shared by gvJaltaro and gvPmax. The rows hold floats, but doubles are
        /// handled the same way.
        /// </summary>
        private void GridViewJALTARO_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // A NaN cell keeps its text, which the display-text handler has already set to empty,
            // and only gets a gray background; an infinite value is shown as a centered "- -".
            if (e.CellValue is float)
            {
                float value = (float)e.CellValue;
                if (float.IsNaN(value))
                {
                    e.Appearance.BackColor = Color.LightGray;
                }
                else if (float.IsInfinity(value))
                {
                    e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    e.DisplayText = "- -";
                }
            }
            else if (e.CellValue is double)
            {
                double value = (double)e.CellValue;
                if (double.IsNaN(value))
                {
                    e.Appearance.BackColor = Color.LightGray;
                }
                else if (double.IsInfinity(value))
                {
                    e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    e.DisplayText = "- -";
                }
            }
        }

        private void GridViewTime_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // DateTime.MinValue is treated as no time recorded and is shown as a centered "- -"
            // instead of a date.
            if (e.CellValue is DateTime && (DateTime)e.CellValue == DateTime.MinValue)
            {
                e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                e.DisplayText = "- -";
            }
        }

        /// <summary>
        /// Shared by the energy and Pmax views; sender tells them apart so each uses its own
        /// scaling. Values that are neither double nor float keep the grid's own text.
        /// </summary>
        void GridViewJALTARO_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            try
            {
                double value;
                if (e.Value is double)
                {
                    value = (double)e.Value;
                }
                else if (e.Value is float)
                {
                    value = (float)e.Value;
                }
                else
                {
                    return;
                }
                if (double.IsNaN(value))
                {
                    e.DisplayText = "";
                }
                else if (double.IsInfinity(value))
                {
                    e.DisplayText = "- -";
                }
                else if (value == 0)
                {
                    e.DisplayText = "0";
                }
                else
                {
                    if (sender == gvPmax)
                    {
                        // Pmax values are multiplied by the mul chosen in UpdateData and printed
                        // with GridFunctions.Digits.
                        e.DisplayText = QUADETORConvert.DoubleToString(value * mul, GridFunctions.Digits);
                    }
                    else
                    {
                        e.DisplayText = (value / div).ToString(Format);
                    }
                }
            }
            catch { }
        }


    }


}
