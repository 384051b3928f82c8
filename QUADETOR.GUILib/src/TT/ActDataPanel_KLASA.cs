/*
 * Keeps the averages grid, the phase buttons and the update-flag selector of the data panel in
 * step with the SmpActDataC data. A focus change in the averages grid is traced back to a block
 * and row index, which UpdateAVGvalues then uses. Helpers place the visible phase buttons side by
 * side and append label/value rows to a TT grid, skipping values that carry a "no value" sentinel.
 * Each change in the update check list copies its check states into the cUpd flags.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using QUADETOR.GUILib.TT;
using QUADETOR.Structures.SMP;
 
namespace QUADETOR.GUILib.TT
{
    public partial class ActDataPanel_KLASA : AbstractActDataPanel
    {
        //*****************************************************************************************************
        private void gvAVG_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                // Without blocks there is nothing to map, so the stored indices and focus are left
                // untouched.
                if (ActDataC.AVG == null) return;
                if (ActDataC.AVG.list.Count == 0) return;
 
                int rownum = e.FocusedRowHandle;
                // This local hides the field of the same name; the field keeps the last row that
                // matched.
                int LastAVGid = -1;
                int id = 0;
                SmpActDataC.CAVG.CBLOK Blk = null;
 
                //search in data for selected row
                for (int bID = 0; bID < ActDataC.AVG.list.Count; bID++)
                {
                    Blk = ActDataC.AVG.list[bID];
                    // A b10 block takes three grid rows (title, its own row, empty line), and only
                    // its title row can be matched; it is reported as row 0.
                    if (Blk.BlokType == SmpActDataC.CAVG.EBlokType.b10)
                    {
                        //Title + empty line
                        id++;
                        id++;
                        if (id == rownum)
                        {
                            //It is Title
                            LastAVGid = id;
                            AVGbid = bID;
                            AVGrid = 0;
                            break;
                        }
                        id++;//empty line
                        continue;
                    }
 
                    //Title + empty line
                    id++;
                    id++;
                    for (int rID = 0; rID < Blk.list.Count; rID++)
                    {
                        if (id == rownum)
                        {
                            LastAVGid = id;
                            AVGbid = bID;
                            AVGrid = rID;
                            break;
                        }
                        id++;
                    }
                    // Stops scanning the blocks once the inner loop has found the focused row.
                    if (LastAVGid != -1) break;
                }
 
                UpdateAVGvalues();
 
                // A header or empty line matches nothing, so focus jumps back to the last matched
                // row; this raises the handler again with a row that does match.
                if (LastAVGid == -1)
                    gvAVG.FocusedRowHandle = this.LastAVGid;
                else
                    this.LastAVGid = LastAVGid;
            }
            catch (Exception exc)
            {
                // Errors are logged and swallowed so the grid event never throws.
                Lib.Zapamatuj.LogException(exc);
            }
        }
        //*****************************************************************************************************
        private void SetBtn(int i, bool visible, ref int l, int w)
        {
            // Left is set even on hidden buttons, but only visible ones move l on by w, so shown
            // buttons sit side by side with no gaps.
            actPanel.bPhase[i].Visible = visible;
            actPanel.bPhase[i].Left = l;
            if (visible)
                l = l + w;
        }
 
        //*****************************************************************************************************
        private bool AddValRow(GridControlTT grid, ref int row, int col, string name, int group, float val, bool GroupHeader = false)
        {
            // NegativeInfinity marks a missing value: nothing is written, row is not advanced, and
            // false is returned.
            if (val == float.NegativeInfinity) return false;
            // The label cell carries the group only when it is a group header, while the value
            // cell always does.
            grid.TT_Rows[row][col++].Set(name, GroupHeader ? group : -1, GroupHeader, true);
            grid.TT_Rows[row++][col].Set(val, group);
            return true;
        }
        //*****************************************************************************************************
        private bool AddValRow(GridControlTT grid, ref int row, int col, string name, int group, string val, bool GroupHeader = false)
        {
            // A null or empty string counts as missing, just as NegativeInfinity does above.
            if (string.IsNullOrEmpty(val)) return false;
            grid.TT_Rows[row][col++].Set(name, GroupHeader ? group : -1, GroupHeader, true);
            grid.TT_Rows[row][col].DataToDisplay = DisplayString;
            grid.TT_Rows[row++][col].Set(val, group);
            return true;
        }
        //*****************************************************************************************************
        private bool AddValRow(GridControlTT grid, ref int row, int col, string name, int group, int val, bool GroupHeader, GridControlTT.TT_cell.DataToDisplayEventHandler handler)
        {
            // int.MinValue marks a missing value; the handler formats the value cell.
            if (val == int.MinValue) return false;
            grid.TT_Rows[row][col++].Set(name, GroupHeader ? group : -1, GroupHeader, true);
            grid.TT_Rows[row][col].Set(val, group);
            grid.TT_Rows[row++][col].DataToDisplay = handler;
            return true;
        }
 
        //*****************************************************************************************************
        private void ccbeUpdate_EditValueChanged(object sender, EventArgs e)
        {
            SetUpdatedBlocks(this.ActDataC);
        }
        void SetUpdatedBlocks(SmpActDataC act)
        {
            // Items are read by position, so the check list order must stay Act, Harm, Wave, El,
            // Device, Unb, Avg.
            act.cUpd.Act    = actPanel.ccbeUpdate.Properties.Items[0].CheckState == CheckState.Checked;
            act.cUpd.Harm   = actPanel.ccbeUpdate.Properties.Items[1].CheckState == CheckState.Checked;
            act.cUpd.Wave   = actPanel.ccbeUpdate.Properties.Items[2].CheckState == CheckState.Checked;
            act.cUpd.El     = actPanel.ccbeUpdate.Properties.Items[3].CheckState == CheckState.Checked;
            act.cUpd.Device = actPanel.ccbeUpdate.Properties.Items[4].CheckState == CheckState.Checked;
            act.cUpd.Unb    = actPanel.ccbeUpdate.Properties.Items[5].CheckState == CheckState.Checked;
            act.cUpd.Avg    = actPanel.ccbeUpdate.Properties.Items[6].CheckState == CheckState.Checked;
        }
    }
}
