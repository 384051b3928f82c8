/*
 * Builds the three EMI tables of this panel (present values, energy counters, and an avg/max/min
 * view) from the module list in ActDataC.Emis, and fills the waveform feeder selector taken from
 * the parent panel. Each table is a MyGridFunctions helper stored in its grid control's Tag,
 * holding merge entries, per-cell text, colour bands and divider lines. A grid has one label
 * column plus a four-column band per connected module, and its rows are split into four equal
 * feeder blocks. After each table is filled, its height is measured and its panel's size limits
 * are set and recalculated. With no modules connected, each grid gets a single not-connected cell
 * instead.
 */
#region USING

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using GridIO;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using Resources;
using System;
using System.Drawing;
using System.Windows.Forms;

#endregion USING

namespace QUADETOR.GUILib.TT
{
    public partial class ActDataPanel_KLASA : AbstractActDataPanel
    {
        #region EMI

        /// <summary>
        /// Builds the three EMI grids (present values, energy counters, avg/max/min) and fills the
        /// waveform selector. Each grid has a label column plus four columns per connected module.
        /// Any exception is passed to Zapamatuj.LogException and swallowed, so a failure part-way leaves the
        /// grids partly built.
        /// </summary>
        private void InitEMI()
        {
            try
            {
                // The selector is taken from the parent panel only when one exists; every later
                // use of cEMIWave is guarded by a null check, so the grids are still built without
                // it.
                if (this.actPanel != null)
                {
                    this.cEMIWave = this.actPanel.cEMIWave;
                    this.cEMIWave.SelectedIndexChanged += new EventHandler(this.cEMIWave_SelectedIndexChanged);
                }

                // cnt is read once and sizes all three grids (1 + 4 * cnt columns), so the module
                // search loops below rely on at least cnt Used entries among EMI indices 0–9.
                int cnt = ActDataC.Emis.cnt;
                MyGridFunctions mrf;
                // With no modules, each grid becomes a 1×1 table showing the not-connected text
                // and the method returns early, so cbEMIA is not created on this path.
                if (cnt == 0)
                {
                    mrf = new MyGridFunctions(this.gcEMI, this.gvEMI, 1, 1);
                    // The helper is kept in the grid control's Tag so it stays reachable from the
                    // control after this method ends.
                    this.gcEMI.Tag = mrf;
                    mrf.SetValue(0, 0, GlobalTR.NotConnected);
                    mrf = new MyGridFunctions(this.gcEMIE, this.gvEMIE, 1, 1);
                    this.gcEMIE.Tag = mrf;
                    mrf.SetValue(0, 0, GlobalTR.NotConnected);
                    mrf = new MyGridFunctions(this.gcEMIA, this.gvEMIA, 1, 1);
                    this.gcEMIA.Tag = mrf;
                    mrf.SetValue(0, 0, GlobalTR.NotConnected);

                    if (this.cEMIWave != null)
                    {
                        this.cEMIWave.Visible = false;
                    }
                    return;
                }

                // Band colours by index: 0 white, 1 red, 2 green, 3 blue, 4 yellow. Phase colours
                // below index this as CHname + 1, so CHname values must lie in 0–3.
                Color[] barvy = new Color[] {
                    Color.White
                    ,Color.FromArgb(255, 230, 230)//červená
                    ,Color.FromArgb(225, 255, 225)//zelená
                    ,Color.FromArgb(230, 230, 255)//modrá
                    ,Color.FromArgb(255, 255, 224) //žlutá
                };

                if (this.cEMIWave != null)
                {
                    // The list is rebuilt from scratch: a prompt text, then a Master entry, then
                    // the feeder objects themselves for every used feeder of every used module, in
                    // array order.
                    this.cEMIWave.Properties.Items.Clear();
                    this.cEMIWave.Text = GlobalTR.SelectFeeder;
                    this.cEMIWave.Properties.Items.Add(GlobalTR.Master);
                    // This walks the whole EMI array, while the grid-filling loops below look only
                    // at indices 0–9.
                    for (int i = 0; i < ActDataC.Emis.EMI.Length; i++)
                    {
                        if (ActDataC.Emis.EMI[i].Used)
                        {
                            for (int j = 0; j < 4; j++)
                            {
                                if (ActDataC.Emis.EMI[i].f[j].Used)
                                {
                                    this.cEMIWave.Properties.Items.Add(ActDataC.Emis.EMI[i].f[j]);
                                }
                            }
                        }
                    }
                    this.cEMIWave.Visible = true;
                }

                #region momentalni hodnoty

                // Present-values layout: 61 rows = row 0 for module names plus four feeder blocks
                // of 15 rows each (name row 1 + 15j, phase-label row 2 + 15j, 13 quantity rows 3 +
                // 15j to 15 + 15j). Arguments are columns first, then rows, matching
                // SetValue(column, row, …).
                mrf = new MyGridFunctions(this.gcEMI, this.gvEMI, 1 + 4 * cnt, 61);
                // colorG must be assigned before the SetColumn calls below, which go through it.
                mrf.colorG = new MyGridFunctions.ColorG(mrf);
                this.gcEMI.Tag = mrf;

                // Column 0 gets its own single-column merge entry in each of the 61 rows.
                for (int i = 0; i < 61; i++)
                {
                    mrf.Merger.AddMergedCell(i, 0, 0, "", true);
                }

                int y = 0;
                // For module i, the module-name row and each feeder-name row (0, 1, 16, 31, 46)
                // are merged across the module's columns by chaining the pairs 1-2, 2-3, 3-4. For
                // example, i = 1 gives columns 5-6, 6-7, 7-8.
                for (int i = 0; i < cnt; i++)
                {
                    y = 0;
                    mrf.Merger.AddMergedCell(y, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 3, 4 * i + 4, "", true);
                    y = 1;
                    mrf.Merger.AddMergedCell(y, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 3, 4 * i + 4, "", true);
                    y += 15;
                    mrf.Merger.AddMergedCell(y, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 3, 4 * i + 4, "", true);
                    y += 15;
                    mrf.Merger.AddMergedCell(y, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 3, 4 * i + 4, "", true);
                    y += 15;
                    mrf.Merger.AddMergedCell(y, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 3, 4 * i + 4, "", true);
                }
                // The phase-label rows 2 + 15j get one single-column merge entry per module
                // column, so each phase keeps its own cell: 4 * cnt columns times 4 feeders.
                for (int i = 0; i < cnt * 4; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        mrf.Merger.AddMergedCell(2 + 15 * j, 1 + i, 1 + i, "", true);
                    }
                }

                SmpActDataC.EVDARIAIs.CEMI tCell = null;
                int k = 0;
                // k carries the search position forward, so module i takes the next Used entry
                // after the previous one. With Used at indices 0, 3 and 4, i = 0, 1, 2 map to 0,
                // 3, 4.
                for (int i = 0; i < cnt; i++)
                {
                    for (int j = k; j < 10; j++)
                    {
                        if (ActDataC.Emis.EMI[j].Used)
                        {
                            tCell = ActDataC.Emis.EMI[j];
                            k = j + 1;
                            break;
                        }
                    }

                    // Names go into the module's last column, 4 + 4i, of the merged band. Feeder
                    // names go in rows 1, 16, 31 and 46.
                    mrf.SetValue(4 + 4 * i, 0, tCell.Name);
                    // An unused feeder still gets a block, labelled with its position (F1–F4) and
                    // the not-used text.
                    mrf.SetValue(4 + 4 * i, 1, tCell.f[0].Used ? tCell.f[0].Name : ("F1 - " + GlobalTR.NotUsed));
                    mrf.SetValue(4 + 4 * i, 16, tCell.f[1].Used ? tCell.f[1].Name : ("F2 - " + GlobalTR.NotUsed));
                    mrf.SetValue(4 + 4 * i, 31, tCell.f[2].Used ? tCell.f[2].Name : ("F3 - " + GlobalTR.NotUsed));
                    mrf.SetValue(4 + 4 * i, 46, tCell.f[3].Used ? tCell.f[3].Name : ("F4 - " + GlobalTR.NotUsed));

                    // Each feeder block gets a label row at 2 + 15j and colour bands passed as
                    // rows 3 + 15j to 16 + 15j for each of the module's four columns.
                    for (int j = 0; j < 4; j++)
                    {
                        // In CT3N mode the three columns are labelled F1.In–F3.In, the fourth
                        // label is blanked, and every column is yellow.
                        if (tCell.f[j].CT3N)
                        {
                            mrf.SetValue(1 + 4 * i, 2 + 15 * j, "F1.In");
                            mrf.SetValue(2 + 4 * i, 2 + 15 * j, "F2.In");
                            mrf.SetValue(3 + 4 * i, 2 + 15 * j, "F3.In");
                            mrf.SetValue(4 + 4 * i, 2 + 15 * j, "");
                            mrf.colorG.SetColumn(1 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[4]); // Yellow
                            mrf.colorG.SetColumn(2 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[4]); // Yellow
                            mrf.colorG.SetColumn(3 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[4]); // Yellow
                            mrf.colorG.SetColumn(4 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[4]); // Yellow
                        }
                        else if (!tCell.f[j].CT3Y1)
                        {
                            // Standard wiring uses fixed L1/L2/L3 in red/green/blue, with a yellow
                            // fourth column for the three-phase/neutral value.
                            mrf.SetValue(1 + 4 * i, 2 + 15 * j, "L1");
                            mrf.SetValue(2 + 4 * i, 2 + 15 * j, "L2");
                            mrf.SetValue(3 + 4 * i, 2 + 15 * j, "L3");
                            mrf.SetValue(4 + 4 * i, 2 + 15 * j, "3p/In");
                            mrf.colorG.SetColumn(1 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[1]); // Red
                            mrf.colorG.SetColumn(2 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[2]); // Green
                            mrf.colorG.SetColumn(3 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[3]); // Blue
                            mrf.colorG.SetColumn(4 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[4]); // Yellow
                        }
                        else
                        {
                            // Remapped wiring takes labels and colours from CHname. For example,
                            // CHname {2, 0, 1} gives L3 blue, L1 red, L2 green. The fourth column
                            // keeps no label but is still coloured yellow.
                            mrf.SetValue(1 + 4 * i, 2 + 15 * j, "L" + (tCell.f[j].CHname[0] + 1).ToString() );
                            mrf.SetValue(2 + 4 * i, 2 + 15 * j, "L" + (tCell.f[j].CHname[1] + 1).ToString() );
                            mrf.SetValue(3 + 4 * i, 2 + 15 * j, "L" + (tCell.f[j].CHname[2] + 1).ToString() );
                            mrf.colorG.SetColumn(1 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[tCell.f[j].CHname[0] + 1]);
                            mrf.colorG.SetColumn(2 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[tCell.f[j].CHname[1] + 1]);
                            mrf.colorG.SetColumn(3 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[tCell.f[j].CHname[2] + 1]);
                            mrf.colorG.SetColumn(4 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[4]); // Yellow
                        }
                    }
                }

                // Quantity names fill column 0 in each block's 13 quantity rows. Feeder block i =
                // 2 covers rows 33–45.
                for (int i = 0; i < 4; i++)
                {
                    mrf.SetValue(0, 3 + 15 * i, "I");
                    mrf.SetValue(0, 4 + 15 * i, "Ifh");
                    mrf.SetValue(0, 5 + 15 * i, "ΔφI");
                    mrf.SetValue(0, 6 + 15 * i, "Idc");
                    mrf.SetValue(0, 7 + 15 * i, "THDI");
                    mrf.SetValue(0, 8 + 15 * i, "P");
                    mrf.SetValue(0, 9 + 15 * i, "Q");
                    mrf.SetValue(0, 10 + 15 * i, "S");
                    mrf.SetValue(0, 11 + 15 * i, "D");
                    mrf.SetValue(0, 12 + 15 * i, "PF");
                    mrf.SetValue(0, 13 + 15 * i, "Pfh");
                    mrf.SetValue(0, 14 + 15 * i, "Qfh");
                    mrf.SetValue(0, 15 + 15 * i, "Cos \u03C6");
                }

                // nejprve linie .. aby se prekryli okraje mezi merovaci
                for (int i = 0; i < cnt - 1; i++)
                {
                    // One vertical divider per module boundary, at column 5 + 4i, the first column
                    // of the next module. cnt = 3 gives dividers at columns 5 and 9.
                    mrf.lines.Add(new MyGridFunctions.Line(MyGridFunctions.Line.Type.Vertical, 5 + 4 * i));
                }

                for (int i = 0; i < 4; i++)
                {
                    // A horizontal line spans every column at each feeder-name row: 1, 16, 31, 46.
                    mrf.lines.Add(new MyGridFunctions.Line(MyGridFunctions.Line.Type.Horizontal, 0, 1 + 15 * i, 1 + 4 * cnt, 1 + 15 * i));
                }

                mrf.view.Columns[0].Width = 45;

                // The minimum width allows 50 px per column, and the panel may grow to 1.4 times
                // that. For example, cnt = 2 gives 9 columns, so 450 px minimum and 630 px
                // maximum.
                mrf.Width_min = 50 * (cnt * 4 + 1);
                this.pcEMI.Width_max = (int)(mrf.Width_min * 1.4f);
                // The height is measured only after rows, merges and lines are set, using a
                // 1000×1000 bounds rectangle. The panel height is set before the limit, and
                // Recalculate runs last so it sees both.
                int h = this.gvEMI.GetViewInfo().CalcRealViewHeight(new Rectangle(0, 0, 1000, 1000), true);
                this.pcEMI.Height = 500;
                this.pcEMI.Height_max = h + 18;
                this.pcEMI.Recalculate();
                #endregion

                #region ENERGIE
                // Energy layout: 37 rows = row 0 plus four feeder blocks of 9 rows (name row 1 +
                // 9j, phase-label row 2 + 9j, six counter rows 3 + 9j to 8 + 9j, and a last row 9
                // + 9j).
                mrf = new MyGridFunctions(this.gcEMIE, this.gvEMIE, 1 + 4 * cnt, 37);
                mrf.colorG = new MyGridFunctions.ColorG(mrf);
                this.gcEMIE.Tag = mrf;
                // This grid alone registers a cell-click handler. The last row of each feeder
                // block holds clear-related values.
                this.gvEMIE.RowCellClick += new RowCellClickEventHandler(this.gvEMIE_RowCellClick);
                for (int i = 0; i < 37; i++)
                {
                    mrf.Merger.AddMergedCell(i, 0, 0, "", true);
                }

                y = 0;
                for (int i = 0; i < cnt; i++)
                {
                    y = 0;
                    mrf.Merger.AddMergedCell(y, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 3, 4 * i + 4, "", true);
                    y = 1;
                    mrf.Merger.AddMergedCell(y, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 3, 4 * i + 4, "", true);
                    // y now steps by 9, and y - 1 is the last row of the previous feeder block (9,
                    // 18, 27, 36). That row is merged across the module's columns and gets the
                    // Clear text in the module's last column.
                    y += 9;
                    mrf.Merger.AddMergedCell(y - 1, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y - 1, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y - 1, 4 * i + 3, 4 * i + 4, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 3, 4 * i + 4, "", true);
                    mrf.SetValue(4 + 4 * i, y - 1, GlobalTR.Clear);
                    y += 9;
                    mrf.Merger.AddMergedCell(y - 1, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y - 1, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y - 1, 4 * i + 3, 4 * i + 4, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 3, 4 * i + 4, "", true);
                    mrf.SetValue(4 + 4 * i, y - 1, GlobalTR.Clear);
                    y += 9;
                    mrf.Merger.AddMergedCell(y - 1, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y - 1, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y - 1, 4 * i + 3, 4 * i + 4, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 3, 4 * i + 4, "", true);
                    mrf.SetValue(4 + 4 * i, y - 1, GlobalTR.Clear);
                    // The fourth block has no following name row, so only row 36 is merged here.
                    // This matches the grid ending at row 36.
                    y += 9;
                    mrf.Merger.AddMergedCell(y - 1, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y - 1, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y - 1, 4 * i + 3, 4 * i + 4, "", true);
                    mrf.SetValue(4 + 4 * i, y - 1, GlobalTR.Clear);
                }
                for (int i = 0; i < cnt * 4; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        // The phase-label rows here are 2 + 9j: 2, 11, 20 and 29.
                        mrf.Merger.AddMergedCell(2 + 9 * j, 1 + i, 1 + i, "", true);
                    }
                }

                tCell = null;
                k = 0;
                for (int i = 0; i < cnt; i++)
                {
                    for (int j = k; j < 10; j++)
                    {
                        if (ActDataC.Emis.EMI[j].Used)
                        {
                            tCell = ActDataC.Emis.EMI[j];
                            k = j + 1;
                            break;
                        }
                    }

                    mrf.SetValue(4 + 4 * i, 0, tCell.Name);
                    mrf.SetValue(4 + 4 * i, 1, tCell.f[0].Used ? tCell.f[0].Name : ("F1 - " + GlobalTR.NotUsed));
                    mrf.SetValue(4 + 4 * i, 10, tCell.f[1].Used ? tCell.f[1].Name : ("F2 - " + GlobalTR.NotUsed));
                    mrf.SetValue(4 + 4 * i, 19, tCell.f[2].Used ? tCell.f[2].Name : ("F3 - " + GlobalTR.NotUsed));
                    // A fourth feeder in CT3N mode gets no name in row 28.
                    if (!tCell.f[3].CT3N)
                    {
                        mrf.SetValue(4 + 4 * i, 28, tCell.f[3].Used ? tCell.f[3].Name : ("F4 - " + GlobalTR.NotUsed));
                    }

                    for (int j = 0; j < 4; j++)
                    {
                        // Unlike the present-values grid, CT3N feeders here get only yellow bands
                        // and no phase labels.
                        if (tCell.f[j].CT3N)
                        {
                            mrf.colorG.SetColumn(1 + 4 * i, 3 + 9 * j, 9 + 9 * j, barvy[4]); // Yellow
                            mrf.colorG.SetColumn(2 + 4 * i, 3 + 9 * j, 9 + 9 * j, barvy[4]); // Yellow
                            mrf.colorG.SetColumn(3 + 4 * i, 3 + 9 * j, 9 + 9 * j, barvy[4]); // Yellow
                            mrf.colorG.SetColumn(4 + 4 * i, 3 + 9 * j, 9 + 9 * j, barvy[4]); // Yellow
                        }
                        else if (!tCell.f[j].CT3Y1)
                        {
                            mrf.SetValue(1 + 4 * i, 2 + 9 * j, "L1");
                            mrf.SetValue(2 + 4 * i, 2 + 9 * j, "L2");
                            mrf.SetValue(3 + 4 * i, 2 + 9 * j, "L3");
                            // The fourth column is labelled 3p here, where the other two grids use
                            // 3p/In.
                            mrf.SetValue(4 + 4 * i, 2 + 9 * j, "3p");
                            mrf.colorG.SetColumn(1 + 4 * i, 3 + 9 * j, 9 + 9 * j, barvy[1]); // Red
                            mrf.colorG.SetColumn(2 + 4 * i, 3 + 9 * j, 9 + 9 * j, barvy[2]); // Green
                            mrf.colorG.SetColumn(3 + 4 * i, 3 + 9 * j, 9 + 9 * j, barvy[3]); // Blue
                            mrf.colorG.SetColumn(4 + 4 * i, 3 + 9 * j, 9 + 9 * j, barvy[4]); // Yellow
                        }
                        else
                        {
                            mrf.SetValue(1 + 4 * i, 2 + 9 * j, "L" + (tCell.f[j].CHname[0] + 1).ToString());
                            mrf.SetValue(2 + 4 * i, 2 + 9 * j, "L" + (tCell.f[j].CHname[1] + 1).ToString());
                            mrf.SetValue(3 + 4 * i, 2 + 9 * j, "L" + (tCell.f[j].CHname[2] + 1).ToString());
                            mrf.colorG.SetColumn(1 + 4 * i, 3 + 9 * j, 9 + 9 * j, barvy[tCell.f[j].CHname[0] + 1]);
                            mrf.colorG.SetColumn(2 + 4 * i, 3 + 9 * j, 9 + 9 * j, barvy[tCell.f[j].CHname[1] + 1]);
                            mrf.colorG.SetColumn(3 + 4 * i, 3 + 9 * j, 9 + 9 * j, barvy[tCell.f[j].CHname[2] + 1]);
                            mrf.colorG.SetColumn(4 + 4 * i, 3 + 9 * j, 9 + 9 * j, barvy[4]); // Yellow
                        }
                    }//for j

                    // Each feeder's last row gets a code in the module's first column: Number * 16
                    // plus a per-feeder bit of 1, 2, 4 or 8. For Number = 2 the codes are 33, 34,
                    // 36 and 40.
                    mrf.SetValue(1 + 4 * i, 9, (((tCell.Number) * 16) + 1).ToString());
                    mrf.SetValue(1 + 4 * i, 18, (((tCell.Number) * 16) + 2).ToString());
                    mrf.SetValue(1 + 4 * i, 27, (((tCell.Number) * 16) + 4).ToString());
                    mrf.SetValue(1 + 4 * i, 36, (((tCell.Number) * 16) + 8).ToString());
                } //for i

                for (int i = 0; i < 4; i++)
                {
                    // Six counter names fill column 0 in each block's rows 3 + 9i to 8 + 9i.
                    mrf.SetValue(0, 3 + 9 * i, "Imp.[kWh]");
                    mrf.SetValue(0, 4 + 9 * i, "Exp.[kWh]");
                    mrf.SetValue(0, 5 + 9 * i, "Ind.I.[kvarh]");
                    mrf.SetValue(0, 6 + 9 * i, "Ind.E.[kvarh]");
                    mrf.SetValue(0, 7 + 9 * i, "Cap.I.[kvarh]");
                    mrf.SetValue(0, 8 + 9 * i, "Cap.E.[kvarh]");
                }

                // nejprve linie .. aby se prekryli okraje mezi merovaci
                for (int i = 0; i < cnt - 1; i++)
                {
                    mrf.lines.Add(new MyGridFunctions.Line(MyGridFunctions.Line.Type.Vertical, 5 + 4 * i));
                }
                for (int i = 0; i < 4; i++)
                {
                    // Horizontal lines sit at the feeder-name rows 1, 10, 19 and 28.
                    mrf.lines.Add(new MyGridFunctions.Line(MyGridFunctions.Line.Type.Horizontal, 0, 1 + 9 * i, 1 + 4 * cnt, 1 + 9 * i));
                }

                // The label column is wider here (100 px) than in the other two grids (45 px), to
                // fit the unit suffixes.
                mrf.view.Columns[0].Width = 100;

                mrf.Width_min = 50 * (cnt * 4 + 1);
                // The chained assignment also raises the grid's own minimum width to the enlarged
                // value, so here minimum and maximum are equal. For example, cnt = 2 gives 630 for
                // both.
                mrf.Width_min = this.pcEMIE.Width_max = (int)(mrf.Width_min * 1.4f);
                h = this.gvEMIE.GetViewInfo().CalcRealViewHeight(new Rectangle(0, 0, 1000, 1000), true);
                this.pcEMIE.Height = 500;
                this.pcEMIE.Height_max = h + 18;
                this.pcEMIE.Recalculate();
                #endregion

                #region AVG
                // Same 61-row, four-block layout as the present-values grid.
                mrf = new MyGridFunctions(this.gcEMIA, this.gvEMIA, 1 + 4 * cnt, 61);
                mrf.colorG = new MyGridFunctions.ColorG(mrf);
                this.gcEMIA.Tag = mrf;

                // A new mode selector is created in code, placed at (5, 20) inside gcpEMIA and
                // brought to the front over the group's other children.
                this.cbEMIA = new DevExpress.XtraEditors.ComboBoxEdit();
                this.cbEMIA.Size = new System.Drawing.Size(50, 20);
                this.cbEMIA.Location = new System.Drawing.Point(5, 20);
                this.cbEMIA.Enabled = true;
                this.cbEMIA.Visible = true;
                this.cbEMIA.Parent = this.gcpEMIA;
                this.cbEMIA.BringToFront();
                this.cbEMIA.Properties.Items.Add(GlobalTR.Avg);
                this.cbEMIA.Properties.Items.Add(GlobalTR.Max);
                this.cbEMIA.Properties.Items.Add(GlobalTR.Min);
                // Avg is the initial mode. With the text editor disabled, only the three listed
                // entries can be chosen.
                this.cbEMIA.SelectedIndex = 0;
                this.cbEMIA.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

                for (int i = 0; i < 61; i++)
                {
                    mrf.Merger.AddMergedCell(i, 0, 0, "", true);
                }

                y = 0;
                for (int i = 0; i < cnt; i++)
                {
                    y = 0;
                    mrf.Merger.AddMergedCell(y, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 3, 4 * i + 4, "", true);
                    y = 1;
                    mrf.Merger.AddMergedCell(y, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 3, 4 * i + 4, "", true);
                    y += 15;
                    mrf.Merger.AddMergedCell(y, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 3, 4 * i + 4, "", true);
                    y += 15;
                    mrf.Merger.AddMergedCell(y, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 3, 4 * i + 4, "", true);
                    y += 15;
                    mrf.Merger.AddMergedCell(y, 4 * i + 1, 4 * i + 2, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 2, 4 * i + 3, "", true);
                    mrf.Merger.AddMergedCell(y, 4 * i + 3, 4 * i + 4, "", true);
                }
                for (int i = 0; i < cnt * 4; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        mrf.Merger.AddMergedCell(2 + 15 * j, 1 + i, 1 + i, "", true);
                    }
                }

                tCell = null;
                k = 0;
                // Same forward search as above, so module columns appear in the same order in all
                // three grids.
                for (int i = 0; i < cnt; i++)
                {
                    for (int j = k; j < 10; j++)
                    {
                        if (ActDataC.Emis.EMI[j].Used)
                        {
                            tCell = ActDataC.Emis.EMI[j];
                            k = j + 1;
                            break;
                        }
                    }

                    mrf.SetValue(4 + 4 * i, 0, tCell.Name);
                    mrf.SetValue(4 + 4 * i, 1, tCell.f[0].Used ? tCell.f[0].Name : ("F1 - " + GlobalTR.NotUsed));
                    mrf.SetValue(4 + 4 * i, 16, tCell.f[1].Used ? tCell.f[1].Name : ("F2 - " + GlobalTR.NotUsed));
                    mrf.SetValue(4 + 4 * i, 31, tCell.f[2].Used ? tCell.f[2].Name : ("F3 - " + GlobalTR.NotUsed));
                    mrf.SetValue(4 + 4 * i, 46, tCell.f[3].Used ? tCell.f[3].Name : ("F4 - " + GlobalTR.NotUsed));

                    // The labels and colour rules match the present-values grid exactly, including
                    // the CT3N and CHname cases.
                    for (int j = 0; j < 4; j++)
                    {
                        if (tCell.f[j].CT3N)
                        {
                            mrf.SetValue(1 + 4 * i, 2 + 15 * j, "F1.In");
                            mrf.SetValue(2 + 4 * i, 2 + 15 * j, "F2.In");
                            mrf.SetValue(3 + 4 * i, 2 + 15 * j, "F3.In");
                            mrf.SetValue(4 + 4 * i, 2 + 15 * j, "");
                            mrf.colorG.SetColumn(1 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[4]); // Yellow
                            mrf.colorG.SetColumn(2 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[4]); // Yellow
                            mrf.colorG.SetColumn(3 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[4]); // Yellow
                            mrf.colorG.SetColumn(4 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[4]); // Yellow
                        }
                        else if (!tCell.f[j].CT3Y1)
                        {
                            mrf.SetValue(1 + 4 * i, 2 + 15 * j, "L1");
                            mrf.SetValue(2 + 4 * i, 2 + 15 * j, "L2");
                            mrf.SetValue(3 + 4 * i, 2 + 15 * j, "L3");
                            mrf.SetValue(4 + 4 * i, 2 + 15 * j, "3p/In");
                            mrf.colorG.SetColumn(1 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[1]); // Red
                            mrf.colorG.SetColumn(2 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[2]); // Green
                            mrf.colorG.SetColumn(3 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[3]); // Blue
                            mrf.colorG.SetColumn(4 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[4]); // Yellow
                        }
                        else
                        {
                            mrf.SetValue(1 + 4 * i, 2 + 15 * j, "L" + (tCell.f[j].CHname[0] + 1).ToString());
                            mrf.SetValue(2 + 4 * i, 2 + 15 * j, "L" + (tCell.f[j].CHname[1] + 1).ToString());
                            mrf.SetValue(3 + 4 * i, 2 + 15 * j, "L" + (tCell.f[j].CHname[2] + 1).ToString());
                            mrf.colorG.SetColumn(1 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[tCell.f[j].CHname[0] + 1]);
                            mrf.colorG.SetColumn(2 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[tCell.f[j].CHname[1] + 1]);
                            mrf.colorG.SetColumn(3 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[tCell.f[j].CHname[2] + 1]);
                            mrf.colorG.SetColumn(4 + 4 * i, 3 + 15 * j, 16 + 15 * j, barvy[4]); // Yellow
                        }
                    }
                }

                for (int i = 0; i < 4; i++)
                {
                    mrf.SetValue(0, 3 + 15 * i, "I");
                    mrf.SetValue(0, 4 + 15 * i, "Ifh");
                    mrf.SetValue(0, 5 + 15 * i, "ΔφI");
                    mrf.SetValue(0, 6 + 15 * i, "Idc");
                    mrf.SetValue(0, 7 + 15 * i, "THDI");
                    mrf.SetValue(0, 8 + 15 * i, "P");
                    mrf.SetValue(0, 9 + 15 * i, "Q");
                    mrf.SetValue(0, 10 + 15 * i, "S");
                    mrf.SetValue(0, 11 + 15 * i, "D");
                    mrf.SetValue(0, 12 + 15 * i, "PF");
                    mrf.SetValue(0, 13 + 15 * i, "Pfh");
                    mrf.SetValue(0, 14 + 15 * i, "Qfh");
                    mrf.SetValue(0, 15 + 15 * i, "Cos \u03C6");
                }

                // Dividers are added in the same order and at the same positions as in the
                // present-values grid.
                for (int i = 0; i < cnt - 1; i++)
                {
                    mrf.lines.Add(new MyGridFunctions.Line(MyGridFunctions.Line.Type.Vertical, 5 + 4 * i));
                }
                for (int i = 0; i < 4; i++)
                {
                    mrf.lines.Add(new MyGridFunctions.Line(MyGridFunctions.Line.Type.Horizontal, 0, 1 + 15 * i, 1 + 4 * cnt, 1 + 15 * i));
                }

                mrf.view.Columns[0].Width = 45;

                // The grid's minimum is 50 px per column, and only the panel's maximum gets the
                // 1.4 factor, as in the present-values grid.
                mrf.Width_min = 50 * (cnt * 4 + 1);
                this.pcEMIA.Width_max = (int)(mrf.Width_min * 1.4f);
                h = this.gvEMIA.GetViewInfo().CalcRealViewHeight(new Rectangle(0, 0, 1000, 1000), true);
                this.pcEMIA.Height = 500;
                this.pcEMIA.Height_max = h + 18;
                this.pcEMIA.Recalculate();

                #endregion AVG
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so grids built before the failure keep
                // their partial content.
                Zapamatuj.LogException(e);
            }
        }

        #endregion EMI
    }
}
