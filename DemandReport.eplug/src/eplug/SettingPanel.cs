/*
 * Lays out a demand-report settings page in code and moves values both ways between its controls
 * and a Setting. The setting setter stores the object and calls RefreshUI to fill the controls.
 * The getter calls RefreshSetting to copy the controls back, except after disposal, when it
 * returns the values copied last. LoadSetting builds a Setting from the page's registry key and
 * assigns it through that setter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUADETOR.GUILib.TT.Reports;
using Resources;

namespace DemandReport.eplug
{
    /// <summary>
    /// Report-dialog page of the demand report: the quantities with their limits (Setting.Quants) and
    /// the averaging used for the average-demand evaluation. Stored under the page's registry key.
    /// </summary>
    public class SettingPanel : ReportPage
    {
        private Setting set;
        private DataGridView gridQuants;
        private ComboBox cbAvgType;
        private NumericUpDown seAvgLen;
        private CheckBox chkShowMD;
        private CheckBox chkShowAvg;
        private CheckBox chkShowZero;

        public SettingPanel()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            gridQuants = new DataGridView();
            cbAvgType = new ComboBox();
            seAvgLen = new NumericUpDown();
            chkShowMD = new CheckBox();
            chkShowAvg = new CheckBox();
            chkShowZero = new CheckBox();
            SuspendLayout();

            // quantity name (e.g. "3P", "P1"), unit with prefix (e.g. "kW"), OK and warning limits
            gridQuants.Columns.Add("Quantity", GlobalTR.Value);
            gridQuants.Columns.Add("Unit", "Unit");
            gridQuants.Columns.Add("OKHigh", "OK");
            gridQuants.Columns.Add("WarningHigh", GlobalTR.Warning);
            gridQuants.SetBounds(5, 5, 440, 180);
            gridQuants.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            Label lType = new Label { Text = GlobalTR.AverageType, AutoSize = true };
            lType.SetBounds(5, 195, 150, 20);
            cbAvgType.DropDownStyle = ComboBoxStyle.DropDownList;
            // order of Setting.AvgTypeE
            cbAvgType.Items.AddRange(new object[] { GlobalTR.FloatingMax, GlobalTR.Fixed, GlobalTR.Thermal });
            cbAvgType.SetBounds(160, 192, 150, 20);

            Label lLen = new Label { Text = GlobalTR.AverageInterval + " [min]", AutoSize = true };
            lLen.SetBounds(5, 222, 150, 20);
            seAvgLen.Minimum = 1;
            seAvgLen.Maximum = 1440;
            seAvgLen.SetBounds(160, 220, 80, 20);

            chkShowMD.Text = GlobalTR.MaximumDemand;
            chkShowMD.SetBounds(5, 250, 200, 20);
            chkShowAvg.Text = GlobalTR.AverageDemand;
            chkShowAvg.SetBounds(5, 272, 200, 20);
            chkShowZero.Text = "0";
            chkShowZero.SetBounds(5, 294, 200, 20);

            Controls.AddRange(new Control[] { gridQuants, lType, cbAvgType, lLen, seAvgLen, chkShowMD, chkShowAvg, chkShowZero });
            Name = "SettingPanel";
            Size = new System.Drawing.Size(450, 320);
            ResumeLayout(false);
        }

        public override string caption
        {
            get
            {
                return "Demand";
            }
        }

        public override PageSetup setting
        {
            get
            {
                // The report runs after its window (and this page) is disposed: the settings
                // taken at OK stay, a disposed grid holds no rows.
                if (!IsDisposed)
                    RefreshSetting();
                return set;
            }
            set
            {
                set = value as Setting;
                RefreshUI();
            }
        }

        public override void LoadSetting()
        {
            setting = new Setting(regKey);
        }

        public override void RefreshSetting()
        {
            if (set == null)
                set = new Setting();

            // SelectedIndex is -1 when nothing is selected, and Math.Max maps that to the first
            // average type.
            set.AvgType = (Setting.AvgTypeE)Math.Max(0, cbAvgType.SelectedIndex);
            set.AvgLen = (int)seAvgLen.Value;
            set.ShowMD = chkShowMD.Checked;
            set.ShowAvg = chkShowAvg.Checked;
            set.ShowZero = chkShowZero.Checked;

            List<Row> rows = new List<Row>();
            foreach (DataGridViewRow gr in gridQuants.Rows)
            {
                // The grid's blank new-row line is skipped, and so are rows without a quantity
                // name.
                if (gr.IsNewRow)
                    continue;
                string name = gr.Cells[0].Value as string;
                if (string.IsNullOrEmpty(name))
                    continue;
                string unit = gr.Cells[1].Value as string ?? "";
                // The unit is kept without its prefix; the prefix goes to PrefID (Row.Unit).
                string baseUnit = unit.Length > 1 && Array.IndexOf(Row.Prefs, unit[0]) >= 0 && unit[0] != ' ' ? unit.Substring(1) : unit;
                // baseUnit keeps a one-character unit whole. A longer unit loses its first
                // character only when that character is in Row.Prefs and is not a space.
                Row r = new Row { Quantity = new quant(name, baseUnit) };
                r.Unit = unit;
                r.OKHigh = ToFloat(gr.Cells[2].Value);
                r.WarningHigh = ToFloat(gr.Cells[3].Value);
                rows.Add(r);
            }
            // The quantity list is replaced as a whole, so rows removed from the grid drop out of
            // the setting.
            set.Quants = rows.ToArray();
        }

        public override void RefreshUI()
        {
            if (set == null)
                return;

            // A stored type beyond the three combo items selects index 1, the fixed average.
            cbAvgType.SelectedIndex = (int)set.AvgType < cbAvgType.Items.Count ? (int)set.AvgType : 1;
            // The interval is clamped to the spinner's 1 to 1440 range, so a stored 0 shows 1.
            seAvgLen.Value = Math.Max(seAvgLen.Minimum, Math.Min(seAvgLen.Maximum, set.AvgLen));
            chkShowMD.Checked = set.ShowMD;
            chkShowAvg.Checked = set.ShowAvg;
            chkShowZero.Checked = set.ShowZero;

            // Rows are rebuilt from scratch. Entries with a null Quantity are left out, and units
            // are shown trimmed.
            gridQuants.Rows.Clear();
            if (set.Quants != null)
                foreach (Row r in set.Quants)
                    if (r.Quantity != null)
                        gridQuants.Rows.Add(r.Quantity.Name, r.Unit.Trim(), r.OKHigh, r.WarningHigh);
        }

        private static float ToFloat(object o)
        {
            float f;
            // A float cell value is returned as it is. Anything else is parsed from its ToString
            // text with the current culture, and null or unparsable input gives 0.
            if (o is float)
                return (float)o;
            if (o != null && float.TryParse(o.ToString(), out f))
                return f;
            return 0f;
        }
    }
}
