/*
 * Shows scheduled archive-download operations in a grid and other operations in a tree list, on
 * two tabs above a centered toolstrip. The constructor builds the designer layout, replaces
 * captions with translated resource strings, then moves the grid out of the split container's top
 * panel into the first tab page and colors its rows. Switching tabs shows or hides toolstrip
 * items. Both tab switching and resizing re-center the toolstrip in the bottom panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUADETOR;
using ENVIS;
using ENVIS.Model;
using ENVIS.Facade;
using DevExpress.XtraScheduler;
using log4net;

namespace Client.Panels
{
    public partial class OperationsPanel : UserControl
    {
        private delegate void delegat(string str);

        private log4net.ILog log = log4net.LogManager.GetLogger(typeof(OperationsPanel));

        public OperationsPanel()
        {
            InitializeComponent();
            // Runs after InitializeComponent, because it overwrites the header texts and captions
            // the designer sets. Called earlier, it would hit fields that are still null.
            Translate();

            // The designer leaves the tab control hidden and puts the grid directly in the top
            // panel. Reparenting the grid into the first tab page makes it appear under the
            // "archives" tab.
            TB_OperTab.Visible = true;
            this.OperationsTable.Parent = TB_OperTab_ArcOps;
            this.OperationsTable.Location = new Point(this.Size.Width / 2, this.Size.Height / 2);
            this.OperationsTable.BringToFront();
            // Dock is set again after reparenting so that the grid fills the tab page instead of
            // keeping a position within its old parent.
            this.OperationsTable.Dock = DockStyle.Fill;

            //set rows color
            OperationsTable.DefaultCellStyle.BackColor = Color.FromArgb(235, 255, 235);
            OperationsTable.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(220, 255, 220);
            // Each text color is the per-channel complement of its row background. For example,
            // (235,255,235) gives (20,0,20), and the alternating (220,255,220) gives (35,0,35).
            // Both come out as near-black text on light green rows.
            OperationsTable.DefaultCellStyle.ForeColor = Color.FromArgb(255 - OperationsTable.DefaultCellStyle.BackColor.R, 255 - OperationsTable.DefaultCellStyle.BackColor.G, 255 - OperationsTable.DefaultCellStyle.BackColor.B);
            OperationsTable.AlternatingRowsDefaultCellStyle.ForeColor = Color.FromArgb(255 - OperationsTable.AlternatingRowsDefaultCellStyle.BackColor.R, 255 - OperationsTable.AlternatingRowsDefaultCellStyle.BackColor.G, 255 - OperationsTable.AlternatingRowsDefaultCellStyle.BackColor.B);
        }

        private void Translate()
        {
            this.AddLoopBtn.Text = Resources.GlobalTR.NewOperation;
            this.ArcType.HeaderText = Resources.GlobalTR.ArchiveType;
            this.BTN_alarms.Text = Resources.GlobalTR.Alarms;
            this.DBnm.HeaderText = Resources.GlobalTR.DatabaseName;
            this.DwnMeth.HeaderText = Resources.GlobalTR.DownloadMethod;
            this.FileName.HeaderText = Resources.GlobalTR.FileName;
            this.ID.HeaderText = Resources.GlobalTR.ID;
            this.LastResult.HeaderText = Resources.GlobalTR.LastResult;
            this.NextTime.HeaderText = Resources.GlobalTR.NextAttempt;
            this.NmOfAt.HeaderText = Resources.GlobalTR.NumberOfAttempts;
            this.RemoveLoopBtn.Text = Resources.GlobalTR.RemoveOperation;
            this.RepTime.HeaderText = Resources.GlobalTR.RepeatTime;
            this.SQLnm.HeaderText = Resources.GlobalTR.ServerName;
            this.Stats.HeaderText = Resources.GlobalTR.Status;
            this.SucDown.HeaderText = Resources.GlobalTR.SuccessfulDownloads;
            this.TB_OperTab_ArcOps.Text = Resources.GlobalTR.ArchivesDownloading;
            this.TB_OperTab_Other.Text = Resources.GlobalTR.OtherOperations;
            this.TL_OtherOp_Description.Caption = Resources.GlobalTR.Description;
            this.TL_OtherOp_OperType.Caption = Resources.GlobalTR.OperationType;
            this.TL_OtherOp_RepeatTime.Caption = Resources.GlobalTR.RepeatTime;
            this.TL_OtherOp_Status.Caption = Resources.GlobalTR.Status;
            this.TS_BTN_AddLoop.Text = Resources.GlobalTR.AddOperation;
            this.TS_BTN_Alarms.Text = Resources.GlobalTR.AlarmsConfiguration;
            this.TS_BTN_EditLoop.Text = Resources.GlobalTR.EditOperation;
            this.TS_BTN_RemoveLoop.Text = Resources.GlobalTR.RemoveOperation;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
        }
        private delegate void VoidDelegate();
        private delegate void RowDelegate(string[] row);
        private delegate void StringListDelegate(List<string> str);
        private delegate void RowsDelegate(List<string[]> data, int row);



        /// <summary>
        /// A right-click on a cell that is not already selected clears the selection and selects
        /// only that row, so a following action targets the clicked row. A right-click on an
        /// already selected row keeps a multi-row selection. Checking for a cell hit excludes
        /// headers, whose row index is -1. Any exception is ignored.
        /// </summary>
        private void OperationsTable_MouseDown(object sender, MouseEventArgs e)
        {
            try {
                if (e.Button == MouseButtons.Right) {
                    DataGridView.HitTestInfo hit = this.OperationsTable.HitTest(e.X, e.Y);
                    if (hit.Type == DataGridViewHitTestType.Cell &&
                        !this.OperationsTable.Rows[hit.RowIndex].Selected) {
                        this.OperationsTable.ClearSelection();
                        this.OperationsTable.Rows[hit.RowIndex].Selected = true;
                    }
                }
            }
            catch { }
        }

        private void AddLoopBtn_Click(object sender, EventArgs e)
        {
        }

        private void RemoveLoopBtn_Click(object sender, EventArgs e)
        {
        }

        private void EditLoopBtn_Click(object sender, EventArgs e)
        {
        }

        private void OperationsTable_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void OperationsTable_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hides the three plain buttons in the bottom panel, leaving the toolstrip as the visible
        /// set of actions there.
        /// </summary>
        private void OperationsPanel_Load(object sender, EventArgs e)
        {
            this.AddLoopBtn.Visible = false;
            this.RemoveLoopBtn.Visible = false;
            this.BTN_alarms.Visible = false;
        }

        private void AlignTS_MenuToCenter()
        {
            // Centers the toolstrip within the bottom panel using integer division. With a 769x439
            // container, a splitter distance of 405 and a 462x25 toolstrip, x = 384 - 231 = 153
            // and y = (439 - 405) / 2 - 12 = 5.
            TS_OperMenu.Location = new Point(splitContainer1.Width / 2 - TS_OperMenu.Size.Width / 2, (splitContainer1.Height - splitContainer1.SplitterDistance) / 2 - TS_OperMenu.Height / 2);
        }

        private void OperationsPanel_SizeChanged(object sender, EventArgs e)
        {
            AlignTS_MenuToCenter();
        }

        private void BTN_alarms_Click(object sender, EventArgs e)
        {
        }

        private void OperationsTable_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
        }

        private void TB_OperTab_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // On the archive tab, add, edit, remove and their separators are shown. On any other
            // tab they are hidden, leaving the third separator and the alarms button. Re-centering
            // follows because hiding items changes the toolstrip's width.
            if (TB_OperTab.SelectedTabPage == TB_OperTab_ArcOps) {
                TS_BTN_EditLoop.Visible = true;
                TS_BTN_RemoveLoop.Visible = true;
                TS_Sep1.Visible = true;
                TS_Sep2.Visible = true;
                TS_BTN_AddLoop.Visible = true;
            }
            else {
                TS_BTN_AddLoop.Visible = false;
                TS_BTN_EditLoop.Visible = false;
                TS_BTN_RemoveLoop.Visible = false;
                TS_Sep1.Visible = false;
                TS_Sep2.Visible = false;
            }
            AlignTS_MenuToCenter();
        }

        private void OperationsTable_SelectionChanged_1(object sender, EventArgs e)
        {
        }

    }
}
