/*
 * Builds a bar with a PQ check box, a row-range combo, a calendar-week check box and an Evaluate
 * button above a banded grid that has an Export context menu. The Evaluate button does no
 * evaluation itself: it only raises the Evaluate event with the choices currently on screen.
 * Results reach the grid only through NactiData, which also resets the three controls from the
 * public PQ, ByWeek and RangeType fields. Those fields, not the user's last picks, are what the
 * controls show after each NactiData call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.BandedGrid;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

namespace QUADETOR.GUILib.TT
{
    /// <summary>
    /// Weekly power-quality evaluation: the evaluation is asked for by Evaluate (PQ or main
    /// archive, which rows, by calendar weeks or from the first row) and its weekly results are
    /// shown by NactiData, one row per week. The PQ limits used are UserSetting.
    /// </summary>
    public class SmpPqWeekPanel : XtraUserControl
    {
        /// <summary>Which rows are evaluated.</summary>
        public enum ERangeType { Source, MainView, Range, CalendarWeek }

        public class EvaluateEventArgs : EventArgs
        {
            public bool PQ;
            public ERangeType RangeType;
            public bool byWeeks;
            public DateRange Range;
            public PqStatistics PQStatusData;

            public EvaluateEventArgs(bool PQ, ERangeType RangeType, bool byWeeks, DateRange Range)
            {
                this.PQ = PQ;
                this.RangeType = RangeType;
                this.byWeeks = byWeeks;
                this.Range = Range;
            }
        }

        public event EventHandler<EvaluateEventArgs> Evaluate;

        public SmpPqSettings UserSetting = new SmpPqSettings();
        public bool PQ = true;
        public ERangeType RangeType = ERangeType.MainView;
        public bool ByWeek = true;

        public GridControl gridControl1;
        public AdvBandedGridView advBandedGridView1;
        public ToolStripMenuItem exportToolStripMenuItem;

        readonly CheckEdit chPQ, chByWeek;
        readonly ComboBoxEdit cbRange;

        public SmpPqWeekPanel()
        {
            gridControl1 = new GridControl();
            advBandedGridView1 = new AdvBandedGridView();
            gridControl1.MainView = advBandedGridView1;
            gridControl1.Dock = DockStyle.Fill;
            exportToolStripMenuItem = new ToolStripMenuItem(global::Resources.GlobalTR.Export);
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(exportToolStripMenuItem);
            gridControl1.ContextMenuStrip = menu;

            FlowLayoutPanel top = new FlowLayoutPanel() { Dock = DockStyle.Top, Height = 32 };
            chPQ = new CheckEdit() { Text = "PQ", Checked = PQ, Width = 80 };
            chByWeek = new CheckEdit() { Text = "Calendar week", Checked = ByWeek, Width = 140 };
            cbRange = new ComboBoxEdit() { Width = 140 };
            // Source is not offered in the combo, so it can only be set through the RangeType
            // field.
            cbRange.Properties.Items.AddRange(new object[] { ERangeType.MainView, ERangeType.Range, ERangeType.CalendarWeek });
            cbRange.SelectedItem = RangeType;
            SimpleButton bEvaluate = new SimpleButton() { Text = "Evaluate" };
            bEvaluate.Click += bEvaluate_Click;
            top.Controls.AddRange(new Control[] { chPQ, cbRange, chByWeek, bEvaluate });

            // The grid is added before the top bar because WinForms docks the last-added control
            // first: the bar takes its 32 pixels at the top and the grid fills the rest.
            Controls.Add(gridControl1);
            Controls.Add(top);
            Size = new Size(640, 400);
        }

        void bEvaluate_Click(object sender, EventArgs e)
        {
            // Nothing selected, or a non-enum item such as typed text, falls back to the RangeType
            // field.
            ERangeType r = cbRange.SelectedItem is ERangeType ? (ERangeType)cbRange.SelectedItem : RangeType;
            // With no handler the click does nothing; Range is always null from this button.
            if (Evaluate != null)
                Evaluate(this, new EvaluateEventArgs(chPQ.Checked, r, chByWeek.Checked, null));
        }

        /// <summary>Shows the weekly results (nothing for null).</summary>
        public void NactiData(PqStatistics stat)
        {
            // The controls are overwritten from the fields, so the user's picks survive a reload
            // only if the handler copied them into PQ, ByWeek and RangeType before calling this.
            chPQ.Checked = PQ;
            chByWeek.Checked = ByWeek;
            cbRange.SelectedItem = RangeType;
            // A null result clears the grid rather than keeping the previous weeks.
            gridControl1.DataSource = stat == null ? null : stat.WeekStatus;
        }
    }
}
