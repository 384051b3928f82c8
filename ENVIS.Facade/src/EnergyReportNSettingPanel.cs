/*
 * Hosts the energy-report settings page: a banded grid with one row per quantity (show, unit,
 * energy/costs, tariffs, currency) plus combos for charts and sub-interval and two check boxes.
 * Settings move in two directions: RefreshUI copies an EnergyReportNSetting into the controls, and
 * RefreshSetting copies the controls back before the object is handed out through the setting
 * getter. On load the page subscribes to a sibling IntervalPanel's range changes, and
 * LimitSubInterval refills the sub-interval combo from the shared intervals table. selInterval
 * keeps the user's last choice, and SetInterval maps it to the nearest entry still offered. The
 * grid event handlers enforce per-row editing rules and give the same cells a greyed look.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUADETOR.Structures;
using QUADETOR.GUILib.TT.Reports;
using log4net;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using QUADETOR.GUILib;
using DevExpress.XtraEditors.Repository;

namespace ENVIS.Facade
{
    public partial class EnergyReportNSettingPanel : ReportPage
    {
        public static readonly ILog log = LogManager.GetLogger(typeof(EnergyReportNSettingPanel));

        /// <summary>
        /// Ordered from finest to coarsest; SetInterval depends on this order when it searches for
        /// the nearest available entry.
        /// </summary>
        public static ReportInterval[] intervals = new ReportInterval[] { 
                ReportInterval.Minute, ReportInterval.Minute15, 
                ReportInterval.Hour, ReportInterval.Hours2, 
                ReportInterval.Hours4, ReportInterval.Hours6, 
                ReportInterval.Hours8, ReportInterval.Day, 
                ReportInterval.Week, ReportInterval.Month, };

        /// <summary>
        /// The sub-interval last chosen by the user or loaded from settings; it survives list
        /// rebuilds even when it is not currently offered.
        /// </summary>
        private ReportInterval selInterval = null;
        private EnergyReportNSetting set = null;
        /// <summary>
        /// True while code changes the combo selection, so cbInterval_SelectedValueChanged does not
        /// overwrite selInterval.
        /// </summary>
        private bool setByCode = false;
        
        private void Translate()
        {
            bndConversionRate.Caption = " " + global::Resources.GlobalTR.ConversionRate;
            bndShow.Caption = global::Resources.GlobalTR.Show;
			cbCharts.Properties.Items.Clear();
			// Items two and three share the same plural format string; index 2 ("2 charts")
			// becomes the default selection.
			cbCharts.Properties.Items.AddRange(new object[] { global::Resources.GlobalTR.WithoutCharts, string.Format( global::Resources.GlobalTR.Num0ChartPerPage_1, 1), string.Format(global::Resources.GlobalTR.Num0ChartPerPage_2, 2), string.Format(global::Resources.GlobalTR.Num0ChartPerPage_2, 3) });
			cbCharts.SelectedIndex = 2;
            colConvType.Caption = global::Resources.GlobalTR.Type;
            colCurrency.Caption = global::Resources.GlobalTR.Currency;
            colEnabled.Caption = global::Resources.GlobalTR.Show;
            colEnergy.Caption = global::Resources.GlobalTR.Energy;
            colMoney.Caption = global::Resources.GlobalTR.Costs;
            colTariff1.Caption = string.Format(global::Resources.GlobalTR.Tariff0, 1);
            colTariff2.Caption = string.Format(global::Resources.GlobalTR.Tariff0, 2);
            colTariff3.Caption = string.Format(global::Resources.GlobalTR.Tariff0, 3);
            colTariff4.Caption = string.Format(global::Resources.GlobalTR.Tariff0, 4);
            colTariff5.Caption = string.Format(global::Resources.GlobalTR.Tariff0, 5);
            colTariff6.Caption = string.Format(global::Resources.GlobalTR.Tariff0, 6);
            colTariff7.Caption = string.Format(global::Resources.GlobalTR.Tariff0, 7);
            colTariff8.Caption = string.Format(global::Resources.GlobalTR.Tariff0, 8);
            colUnit.Caption = global::Resources.GlobalTR.Unit;
            chkTables.Properties.Caption = global::Resources.GlobalTR.Tables;
			chkTotalDetail.Properties.Caption = global::Resources.GlobalTR.SummaryColumn;
			riCB.Items.Clear();
			// These plain prefixes are replaced per row with UnitPrefix objects when the unit
			// editor opens.
			riCB.Items.AddRange(new object[] { "Wh", "kWh", "MWh", "GWh", "TWh" });
        }

        public EnergyReportNSettingPanel()
        {
            InitializeComponent();
            Translate();

            riCBTyp.Items.Clear();
            // The type combo holds ConversionType objects for codes 0 and 1 in place of the
            // designer strings, so the cell value can be compared with q.ConvType.
            riCBTyp.Items.Add(new QuantSetting.ConversionType(0));
            riCBTyp.Items.Add(new QuantSetting.ConversionType(1));

            // Semi-transparent blue with alpha 20, 35 and 45, so the greyed cell colours still
            // show through a selected or focused row.
            gridview.Appearance.HideSelectionRow.BackColor = Color.FromArgb(20, 0, 0, 255);
            gridview.Appearance.SelectedRow.BackColor = Color.FromArgb(35, 0, 0, 255);
            gridview.Appearance.FocusedRow.BackColor = Color.FromArgb(45, 0, 0, 255);
		}

        public override string caption
        {
            get
            {
                return global::Resources.GlobalTR.EnergyConsumption;
            }
        }

        public override PageSetup setting
        {
            get
            {
                // Copies the current control state into set first, so callers always receive
                // values matching the UI.
                RefreshSetting();
                return set;
            }
            set
            {
                // Any value that is not an EnergyReportNSetting becomes null, and RefreshUI then
                // leaves the controls untouched.
                set = value as EnergyReportNSetting;
                RefreshUI();
            }
        }

        public override void RefreshSetting()
        {
            if (set == null)
            {
                // Created lazily with a null key the first time settings are read before any were
                // assigned; the grid is bound to its quantity array at once.
                set = new EnergyReportNSetting(null);
                GridMain.DataSource = set.Quants;
            }

            set.Charts = cbCharts.SelectedIndex;
            set.Tables = chkTables.Checked;
            set.TotalDetail = chkTotalDetail.Checked;
            
            ReportInterval id = cbInterval.SelectedItem as ReportInterval;
            // With no sub-interval selected, for example when the list failed to fill, the
            // previously stored Interval is kept.
            if (id != null)
            {
                set.Interval = id.Value;
            }
        }

        public override void RefreshUI()
        {
            if (set == null) return;
            cbCharts.SelectedIndex = set.Charts;
            chkTables.Checked = set.Tables;
            chkTotalDetail.Checked = set.TotalDetail;
            GridMain.DataSource = set.Quants;

            ReportInterval id = ReportInterval.GetByValue(set.Interval);
            // The stored interval goes into selInterval rather than straight into the combo,
            // because the loaded value may not be in the current list; SetInterval picks the
            // closest one offered.
            selInterval = id;
            SetInterval();
        }

        public override void LoadSetting()
        {
            // Assigning through the property setter also pushes the loaded values into the
            // controls.
            setting = new EnergyReportNSetting(regKey);
        }

        private void EnergyReportNSettingPanel_Load(object sender, EventArgs e)
        {
            try
            {
                // The interval panel is found by walking five parent levels and then looking for
                // "intervalPanel1", either directly or inside "SelectTimePeriodPage". Any failure
                // is only logged, and the sub-interval combo then stays empty.
                Control parent = Parent.Parent.Parent.Parent.Parent;
                IntervalPanel ip = parent.Controls["intervalPanel1"] as IntervalPanel;
                if (ip == null)
                {
                    ip = parent.Controls["SelectTimePeriodPage"].Controls["intervalPanel1"] as IntervalPanel;
                }
                ip.ChangeRange += new EventHandler<IntervalPanel.ChangeRangeArgs>(EnergyReportNSettingPanel_ChangeRange);
                
                var setting = ip.setting;
                // The division is passed only when it is enabled, so a disabled division counts
                // sub-intervals over the plain date range.
                LimitSubInterval(setting.DateFromR, setting.DateToR, setting.DivisionEnabled ? setting.Division : null);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        void EnergyReportNSettingPanel_ChangeRange(object sender, IntervalPanel.ChangeRangeArgs e)
        {
            LimitSubInterval(e.From, e.To, e.Division);
        }

        private void LimitSubInterval(DateTime From, DateTime To, ReportInterval Division)
        {
            cbInterval.Properties.Items.Clear();
            // For a real division (not Cumulative or Max), From is reset to a fixed anchor date
            // and To is adjusted from it by the division, so the offered sub-intervals depend on
            // the division span and not on the user's dates.
            if (Division != null && Division.Value != ReportIntervalEnum.Cumulative && Division.Value != ReportIntervalEnum.Max)
            {
                From = Division.GetStartOfInterval(new DateTime(2010, 1, 1, 0, 0, 0, DateTimeKind.Local));
                Division.AddInterval(From, ref To);
            }

            foreach (ReportInterval iv in intervals)
            {
                int c = iv.GetIntervals(From, To);
                // Only intervals giving more than 2 and fewer than 200 steps are offered; for
                // example, a count of 24 is kept, while 1440 or 2 are dropped.
                if (c > 2 && c < 200) cbInterval.Properties.Items.Add(iv);
            }

            // Year is the fallback so the combo is never empty; it is not in intervals, so
            // SetInterval cannot select it.
            if (cbInterval.Properties.Items.Count == 0) cbInterval.Properties.Items.Add(ReportInterval.Year);

            // Reapplies the remembered choice after the list has been rebuilt.
            SetInterval();
        }

        private void SetInterval()
        {
            if (selInterval == null) return;

            int n = intervals.Length;
            int i;
            for (i = 0; i < n; i++)
            {
                if (intervals[i] == selInterval) break;
            }
            // The choice is not in the table, for instance Year, so nothing is selected.
            if (i == n) return;
            // Searches toward coarser intervals first: with Hour remembered and only Minute15 and
            // Day offered, Day is chosen. Finer entries are tried only when no coarser one is
            // present.
            for (int j = i; j < n; j++)
            {
                if (cbInterval.Properties.Items.Contains(intervals[j]))
                {
                    SetIntervalByCode(intervals[j]);
                    return;
                }
            }
            // No equal or coarser entry is offered, so the nearest finer one is taken.
            for (int j = i - 1; j >= 0; j--)
            {
                if (cbInterval.Properties.Items.Contains(intervals[j]))
                {
                    SetIntervalByCode(intervals[j]);
                    return;
                }
            }
        }

        private void SetIntervalByCode(ReportInterval interval)
        {
            setByCode = true;
            cbInterval.SelectedItem = interval;
            setByCode = false;
        }

        private void cbInterval_SelectedValueChanged(object sender, EventArgs e)
        {
            if (setByCode) return;
            // Only a selection made by the user updates the remembered choice.
            selInterval = cbInterval.SelectedItem as ReportInterval;
        }

        private void gidview_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            e.Info.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            // Clears the indicator image so the column shows only text: "Quantity" in the header
            // and each row's CultureName.
            e.Info.ImageIndex = -1;
            if (e.Info.Kind == DevExpress.Utils.Drawing.IndicatorKind.Header)
            {
                e.Info.DisplayText = global::Resources.GlobalTR.Quantity;
            }
            else if (e.Info.Kind == DevExpress.Utils.Drawing.IndicatorKind.Footer)
            {
                e.Info.DisplayText = null;
            }
            else
            {
                QuantSetting q = gridview.GetRow(e.RowHandle) as QuantSetting;
                if (q != null)
                {
                    e.Info.DisplayText = q.CultureName;
                }
            }
        }

        private void gridview_CustomRowCellEditForEditing(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            if (e.Column == colUnit)
            {
                QuantSetting q = gridview.GetRow(e.RowHandle) as QuantSetting;
                // The five items of the shared riCB editor are rewritten for the row being edited,
                // so the prefixes are built from that row's Unit. The loop assumes riCB holds at
                // least five items, which Translate provides.
                for (int j = 0; j < 5; j++)
                {
                    riCB.Items[j] = new QuantSetting.UnitPrefix(j, q.Unit);
                }
            }
        }

        private void gridview_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            QuantSetting q = gridview.GetRow(gridview.FocusedRowHandle) as QuantSetting;
            GridColumn c = gridview.FocusedColumn;
            // A disabled row allows editing only of its Show check box.
            if (!q.Enabled)
            {
                e.Cancel = !(c == colEnabled);
                return;
            }
            // Tariffs and currency are editable only when costs are shown and the conversion type
            // is not 0.
            if (!q.Money || q.ConvType == 0)
            {
                if (c == colTariff1 || c == colTariff2 || c == colTariff3 || c == colTariff4 || c == colTariff5 || c == colTariff6 || c == colTariff7 || c == colTariff8 || c == colCurrency)
                {
                    e.Cancel = true;
                }
            }
            // The conversion type can be changed only when costs are shown and the quantity can
            // use device tariffs.
            if (c == colConvType)
            {
                if (!q.Money || !q.CanUseDeviceTariffs) e.Cancel = true;
            }
        }

        /// <summary>
        /// Mirrors the rules in gridview_ShowingEditor, so every cell that cannot be edited is
        /// painted grey; a change to one set of rules must be repeated in the other.
        /// </summary>
        private void gridview_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            QuantSetting q = gridview.GetRow(e.RowHandle) as QuantSetting;
            GridColumn c = e.Column;
            bool x = false;
            if (!q.Enabled)
            {
                x = !(c == colEnabled);
            }
            else
            {
                if (!q.Money || q.ConvType == 0)
                {
                    if (c == colTariff1 || c == colTariff2 || c == colTariff3 || c == colTariff4 || c == colTariff5 || c == colTariff6 || c == colTariff7 || c == colTariff8 || c == colCurrency)
                    {
                        x = true;
                    }
                }
                if (c == colConvType)
                {
                    if (!q.Money || !q.CanUseDeviceTariffs) x = true;
                }
            }
            if (x)
            {
                e.Appearance.BackColor = Color.LightGray;
                e.Appearance.ForeColor = Color.Gray;
            }
        }

        private void gridview_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Reacts only when a check box is cleared.
            if ((e.Value is bool) && !((bool)e.Value))
            {
                GridColumn c = e.Column;
                if (c == colEnergy)
                {
                    // Energy and Costs cannot both be off: clearing one of them sets the other.
                    gridview.SetRowCellValue(e.RowHandle, colMoney, true);
                }
                else if (c == colMoney)
                {
                    gridview.SetRowCellValue(e.RowHandle, colEnergy, true);
                }
                else if (c == colEnabled)
                {
                    QuantSetting[] qs = GridMain.DataSource as QuantSetting[];
                    bool h = false;
                    foreach(QuantSetting q in qs) {
                        if(q.Enabled) {
                            h = true;
                            break;
                        }
                    }
                    // If no quantity is left enabled, row 1 is re-enabled when row 0 was cleared,
                    // otherwise row 0, so at least one quantity stays shown.
                    if(!h)
                    gridview.SetRowCellValue(e.RowHandle == 0 ? 1 : 0, colEnabled, true);
                }
            }
        }

        private void gridview_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Check box and conversion-type values are written to the row while the editor is
            // still open, so the greyed cells and the editing rules change at once instead of
            // after the cell loses focus.
            if ((e.Value is bool) || (e.Value is QuantSetting.ConversionType))
            {
                gridview.SetRowCellValue(e.RowHandle, e.Column, e.Value);
            }
        }

        private void gridview_MouseDown(object sender, MouseEventArgs e)
        {
            DevExpress.XtraGrid.Views.BandedGrid.ViewInfo.BandedGridHitInfo hi = gridview.CalcHitInfo(e.Location);
            if (hi.InColumn && (GridMain.DataSource is QuantSetting[]))
            {
                GridColumn c = hi.Column;
                if (c == colEnabled || c == colEnergy || c == colMoney)
                {
                    // Clicking the header of Show, Energy or Costs toggles the whole column to the
                    // opposite of row 0's value. For example, if row 0 is checked, every row is
                    // cleared from last to first, and the CellValueChanged rules then turn the
                    // partner column or a fallback row back on.
                    bool b = !((bool)gridview.GetRowCellValue(0, c));
                    for (int i = gridview.RowCount - 1; i >= 0; i--)
                    {
                        gridview.SetRowCellValue(i, c, b);
                    }
                }
            }
        }

        private void riTar_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                DevExpress.XtraEditors.TextEdit c = sender as DevExpress.XtraEditors.TextEdit;
                // Typing '0' at the start of a tariff with no selection keeps only the fractional
                // part, so 12.50 becomes 0.5 and -3.25 becomes -0.25. The caret then moves past
                // the leading zero and the key itself is swallowed.
                if (e.KeyChar == '0' && c.SelectionStart == 0 && c.SelectionLength == 0 && c.EditValue is double)
                {
                    double d = (double)c.EditValue;
                    c.EditValue = d - Math.Truncate(d);
                    c.SelectionStart = 1;
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
	}
}
