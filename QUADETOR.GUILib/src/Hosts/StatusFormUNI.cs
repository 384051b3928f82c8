/*
 * Shows a status snapshot in a read-only two-column grid, one name/value row per summary row that
 * stat returns, in that order. The window title joins the object and measurement names with " - ".
 * The grid is filled once, in the constructor, and never refreshed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Shows a stored status snapshot of a universal-config device as name/value rows
    /// (UniversalConfigs.GetSummaryStatus), titled by object and measurement.
    /// </summary>
    public partial class StatusFormUNI : XtraForm
    {
        UniversalConfigs stat;
        UniversalConfigs cfg;
        SmpIdentify ident;
        DataGridView grid;

        public StatusFormUNI(UniversalConfigs stat, SmpIdentify ident, UniversalConfigs cfg, string objekt, string measName)
        {
            this.stat = stat;
            this.cfg = cfg;
            this.ident = ident;
            InitializeComponent();
            Text = objekt + " - " + measName;
            // The rows are built from stat alone; cfg and ident only go to fields here.
            List<ConfigSummaryString.SummaryRow> rows = stat.GetSummaryStatus();
            // CreateListStatus leaves a null row for a group the status lacks.
            foreach (ConfigSummaryString.SummaryRow r in rows)
                if (r != null)
                    grid.Rows.Add(r.cName, r.cValue);
        }

        void InitializeComponent()
        {
            grid = new DataGridView();
            SuspendLayout();
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add("cName", "Name");
            grid.Columns.Add("cValue", "Value");
            Controls.Add(grid);
            ClientSize = new System.Drawing.Size(600, 700);
            Name = "StatusFormUNI";
            ResumeLayout(false);
        }
    }
}
