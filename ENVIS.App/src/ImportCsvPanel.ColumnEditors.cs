/*
 * Drives the CSV import panel's column-mapping grid. The top visible rows act as per-column
 * editors for archive, group, subgroup, name, unit, prefix and data type, while a row-indicator
 * context menu marks CSV rows as ignored, header or data. AutoSetEditors sorts the rows into those
 * types and fills every column's Editor, taken from the stored conversion table whose header cells
 * match best, or else parsed from the header text by AutoSetColumn, SetHarmCol, SetIOCol and
 * SetColumn. PrepareHeaders turns the header rows into one path of header cells per column, which
 * both the table lookup and the parser consume. The handlers share Data, Editors, curRH, dataStart
 * and the time-format lists, and the menu handler relies on RowClick having set curRH first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using QUADETOR.Types;
using log4net;
using ENVIS.Model;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList.DragDrop;
using DevExpress.XtraDiagram;
using DevExpress.XtraDiagram.Base;
using DevExpress.XtraDiagram.Services;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraWizard;

namespace ENVIS.App
{
    public partial class ImportCsvPanel : XtraUserControl
    {
        /// <summary>
        /// Picks the cell editor from the row's offset to the top visible row rather than from its
        /// handle, so the editor rows follow scrolling. The Group, SubGroup and Name lists are
        /// refilled on each call from the column's current choice one level up (archive, then
        /// group, then subgroup), so a changed archive narrows the groups offered next. Offsets
        /// matching no case keep the grid's default editor.
        /// </summary>
        void gridView1_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            int iRow = e.RowHandle;
            int curRow = gridView1.TopRowIndex;
            switch (iRow - curRow)
            {
                case (int)eRepo.Archive:
                    e.RepositoryItem = riCBArchive;
                    break;
                case (int)eRepo.Group:
                    e.RepositoryItem = riCBGroup;
                    riCBGroup.Items.Clear();
                    // GroupsAll is indexed by the archive number chosen for this column; the
                    // column's AbsoluteIndex is also its index into Editors.
                    riCBGroup.Items.AddRange(GroupsAll[Editors[e.Column.AbsoluteIndex].Arch.ArchNum]);
                    break;
                case (int)eRepo.SubGroup:
                    e.RepositoryItem = riCBSubGroup;
                    riCBSubGroup.Items.Clear();
                    riCBSubGroup.Items.AddRange(Editors[e.Column.AbsoluteIndex].Group.SubGroups);
                    break;
                case (int)eRepo.Name:
                    e.RepositoryItem = riCBName;
                    riCBName.Items.Clear();
                    riCBName.Items.AddRange(Editors[e.Column.AbsoluteIndex].SubGroup.Quants);
                    break;
                case (int)eRepo.Unit:
                    e.RepositoryItem = riCBUnit;
                    riCBUnit.Items.Clear();
                    string defUnit = Editors[e.Column.AbsoluteIndex].defUnit;
                    // Without a default unit the unit list stays empty and offers nothing to pick.
                    if (defUnit != null)
                        riCBUnit.Items.Add(defUnit);
                    break;
                case (int)eRepo.Prefix:
                    e.RepositoryItem = riCBPrefix;
                    break;
                case (int)eRepo.DataType:
                    e.RepositoryItem = riCBDataType;
                    break;
            }
        }

        /// <summary>
        /// Cancels editing when the focused row lies above the top visible row or more than six
        /// rows below it. Only the seven positions starting at the top row can be edited, which
        /// matches the seven offsets handled in the two editor handlers.
        /// </summary>
        void gridView1_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int FocusedRowHandle = gridView1.FocusedRowHandle;
            int curRow = gridView1.TopRowIndex;
            int bottomRow = curRow + 6;
            e.Cancel = (FocusedRowHandle < curRow || FocusedRowHandle > bottomRow);
        }

        /// <summary>
        /// After the editor opens, it loads the column's current value for the property tied to
        /// that row offset, using the same offset-to-property mapping that chose the editor. The
        /// Name row shows Translation and the DataType row shows DataTypeF.
        /// </summary>
        void gridView1_ShownEditor(object sender, EventArgs e)
        {
            int iRow = gridView1.FocusedRowHandle;
            int curRow = gridView1.TopRowIndex;

            switch (iRow - curRow)
            {
                case (int)eRepo.Archive:
                    gridView1.ActiveEditor.EditValue = Editors[gridView1.FocusedColumn.AbsoluteIndex].Arch;
                    break;
                case (int)eRepo.Group:
                    gridView1.ActiveEditor.EditValue = Editors[gridView1.FocusedColumn.AbsoluteIndex].Group;
                    break;
                case (int)eRepo.SubGroup:
                    gridView1.ActiveEditor.EditValue = Editors[gridView1.FocusedColumn.AbsoluteIndex].SubGroup;
                    break;
                case (int)eRepo.Name:
                    gridView1.ActiveEditor.EditValue = Editors[gridView1.FocusedColumn.AbsoluteIndex].Translation;
                    break;
                case (int)eRepo.Unit:
                    gridView1.ActiveEditor.EditValue = Editors[gridView1.FocusedColumn.AbsoluteIndex].Unit;
                    break;
                case (int)eRepo.Prefix:
                    gridView1.ActiveEditor.EditValue = Editors[gridView1.FocusedColumn.AbsoluteIndex].Prefix;
                    break;
                case (int)eRepo.DataType:
                    gridView1.ActiveEditor.EditValue = Editors[gridView1.FocusedColumn.AbsoluteIndex].DataTypeF;
                    break;
            }
        }

        /// <summary>
        /// Writes each intermediate value straight into the cell, so the cell changes while the
        /// user is still typing instead of when the editor closes.
        /// </summary>
        void gridView1_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            gridView1.SetRowCellValue(e.RowHandle, e.Column, e.Value);
        }

        /// <summary>
        /// Only clicks on the row indicator open the menu. curRH keeps the clicked row for the menu
        /// handlers, and each item's check mark mirrors the row's current type. A row past the end
        /// of Data, or a null row, shows no menu.
        /// </summary>
        private void gridView1_RowClick(object sender, RowClickEventArgs e)
        {
            GridHitInfo hit = gridView1.CalcHitInfo(e.Location);
            if (hit != null)
            {
                GridHitTest test = hit.HitTest;
                if (test == GridHitTest.RowIndicator)
                {
                    curRH = hit.RowHandle;
                    if ((Data != null) && (Data.Count > curRH))
                    {
                        Row row = Data[curRH];
                        if (row != null)
                        {
                            int typ = row.Typ;
                            ignoredToolStripMenuItem.Checked = typ == (int)eRowType.ignored;
                            headerToolStripMenuItem.Checked = typ == (int)eRowType.header;
                            unitToolStripMenuItem.Checked = typ == (int)eRowType.unit;
                            headerUnitToolStripMenuItem.Checked = typ == (int)eRowType.header_unit;
                            dataToolStripMenuItem.Checked = typ == (int)eRowType.data;
                            contextMenuStrip1.Show(gridControl1, e.Location);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared Click handler for the row-type items, acting only when the clicked item is
        /// checked. For Ignored or Header, every data row above the clicked row becomes ignored and
        /// rows of other types are left alone; then the clicked row takes the chosen type. For
        /// Data, the clicked row and every non-null row below it become data. Any other sender only
        /// refreshes the grid.
        /// </summary>
        private void ignoredToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ((sender as ToolStripMenuItem).Checked)
            {
                int count = Data.Count;
                if (sender == ignoredToolStripMenuItem)
                {
                    for (int i = 0; i < curRH; i++)
                    {
                        if ((Data[i] != null) && (Data[i].Typ == (int)eRowType.data))
                        {
                            Data[i].Typ = (int)eRowType.ignored;
                        }
                    }
                    Data[curRH].Typ = (int)eRowType.ignored;
                }
                else if (sender == headerToolStripMenuItem)
                {
                    for (int i = 0; i < curRH; i++)
                    {
                        if ((Data[i] != null) && (Data[i].Typ == (int)eRowType.data))
                        {
                            Data[i].Typ = (int)eRowType.ignored;
                        }
                    }
                    Data[curRH].Typ = (int)eRowType.header;
                }
                else if (sender == dataToolStripMenuItem)
                {
                    // Example: with curRH 10 and 20 rows, rows 10 to 19 all become data, including
                    // rows that were headers.
                    for (int i = curRH; i < count; i++)
                    {
                        if (Data[i] != null)
                        {
                            Data[i].Typ = (int)eRowType.data;
                        }
                    }
                }
                gridControl1.Refresh();
            }
        }

        /// <summary>
        /// Builds one CCell per grid column whose SRCCells holds that column's text from each
        /// header row, in header order. Blank cells inherit a neighbour's text so that merged
        /// header cells spread over the columns they span. Columns beyond a row's length repeat
        /// that row's last value. With no header rows, every SRCCells is empty.
        /// </summary>
        private CCell[] PrepareHeaders(int[] headers, int cells)
        {
            int Am = headers.Length;
            int j, n;
            CCell[] Cel = new CCell[cells];
            for (j = 0; j < cells; j++) 
            {
                Cel[j] = new CCell() { SRCCells = new string[Am] };
            }
            string sc, s = "";
            if (Am > 0) 
            {
                int index = 0;
                // First header row: a blank cell takes the last non-blank text to its left.
                // Example: "Time","U","","I","" gives Time, U, U, I, I.
                string[] strCells = Data[headers[index]].Columns;
                n = strCells.Length;
                for (j = 0; j < n; j++)
                {
                    sc = strCells[j];
                    if (sc != "")
                        s = sc;
                    Cel[j].SRCCells[index] = s;
                }
                for (; j < cells; j++)
                {
                    Cel[j].SRCCells[index] = s;
                }
            }
            for (int index = 1; index < Am; index++)
            {
                string[] strCells = Data[headers[index]].Columns;
                n = strCells.Length;
                if(n > 0)
                {
                    s = strCells[0];
                    Cel[0].SRCCells[index] = s;
                }
                for (j = 1; j < n; j++) 
                {
                    sc = strCells[j];
                    if (sc != "" || Cel[j - 1].SRCCells[index - 1] != Cel[j].SRCCells[index - 1])
                        s = sc;
                    Cel[j].SRCCells[index] = s;
                }
                for (; j < cells; j++)
                {
                    Cel[j].SRCCells[index] = s;
                }
            }
            return Cel;
        }

        /// <summary>
        /// Classifies the rows and fills every column editor. With AutoSetHeaders the header rows
        /// are detected, first by scoring the conversion tables and then by a label search;
        /// otherwise the rows already marked header are used and a table is looked up for them. A
        /// column found in the chosen table gets its stored mapping, and any other column is parsed
        /// from its header text. Afterwards the data-type list is rebuilt and every editor is
        /// revalidated.
        /// </summary>
        void AutoSetEditors(bool AutoSetHeaders, params string[] files)
        {
            try
            {
                if (Data == null) return;
                int i, j;
                int count = Data.Count;
                int colcount = Editors.Length;
                //The most identical table
                int maxmatch = (-1);
                int match;
                int Am;
                int[] Headers = null;
                int n;
                if (AutoSetHeaders)
                {
                    Am = 0;
                    Headers = null;
                }
                else
                {
                    List<int> Headers1 = new List<int>();
                    dataStart = 0;
                    // Scans start at index 7 of Data, skipping the entries before it. dataStart
                    // becomes the first data row, or stays 0 if there is none.
                    for (i = 7; i < count; i++)
                    {
                        if (Data[i].Typ == (int)eRowType.header)
                        {
                            Headers1.Add(i);
                        }
                        if (dataStart == 0 && Data[i].Typ == (int)eRowType.data)
                        {
                            dataStart = i;
                        }
                    }
                    Headers = Headers1.ToArray();
                    Am = Headers.Length;
                }
                // The working set is the default tables plus the tables of each file that loads.
                // Each loaded set is prepared before it is merged.
                ConvertTables ct = GetDefaultTable();
                ConvertTables tables;
                foreach (string file in files)
                {
                    tables=ConvertTables.LoadFromFile(file);
                    if (tables != null)
                    {
                        tables.Prepare();
                        ct.AddTables(tables);
                    }
                }
                CTable table=null;
                if (ct != null && ct.Tables != null)
                {
                    if (Am == 0)
                    //find the header with max number of exact matches of cell columns for this file 
                    //with the import file column, use it to fill columns.
                    {
                        List<CCell> lCells;
                        CCell[] cCells;
                        foreach (CTable tab in ct.Tables)
                        {
                            match = 0;

                            Headers = tab.Headers;
                            Am = Headers.Length;
                            // A table is scored only when its last header row exists in Data. The
                            // score is the number of this file's column header paths found in the
                            // table's cells. BinarySearch needs tab.Cells to be ordered by
                            // comparerSRC.
                            if (count > Headers[Am - 1])//the table is longer
                            {
                                lCells = tab.Cells;
                                cCells = PrepareHeaders(Headers, colcount);
                                foreach (CCell cell in cCells)
                                {
                                    if (lCells.BinarySearch(cell, CCell.comparerSRC) >= 0)
                                        match++;
                                }
                                // Because maxmatch starts at -1, the first eligible table is taken
                                // even with zero matches, and the maxmatch > 0 check below then
                                // discards it. The strict comparison means that on a tie the
                                // earlier table wins.
                                if (match > maxmatch)
                                {
                                    table = tab;
                                    maxmatch = match;
                                }
                            }
                        }
                        if (table != null)
                        {
                            if (maxmatch > 0)
                            {
                                Headers = table.Headers;
                                Am = Headers.Length;
                                int lastHeader = Headers[Am - 1];
                                // Applies the winning table's layout. Rows from 7 up to the last
                                // header become ignored, the table's header rows become header
                                // (overriding ignored), and every later row becomes data.
                                for (i = 7; i < lastHeader; i++)
                                {
                                    Data[i].Typ = (int)eRowType.ignored;
                                }
                                foreach (int header in Headers)
                                {
                                    Data[header].Typ = (int)eRowType.header;
                                }
                                for (i = lastHeader + 1; i < count; i++)
                                {
                                    Data[i].Typ = (int)eRowType.data;
                                }
                                dataStart = lastHeader + 1;
                            }
                            else
                            {
                                Am = 0;
                                Headers = new int[0];
                                table = null;
                            }
                        }
                        else
                        {
                            Am = 0;
                            Headers = new int[0];
                        }
                    }
                    else
                    {
                        // With user-marked headers, the table is chosen only by those header row
                        // indices.
                        table = ct.FindTable(Headers);
                    }
                }
                //prepare dates:
                string[] sdates=new string[] { 
                        dtFromat.FullDateTimePattern,
                        dtFromat.LongDatePattern + " " + dtFromat.LongTimePattern,
                        dtFromat.LongDatePattern,
                        dtFromat.LongTimePattern,
                        dtFromat.ShortDatePattern + " " + dtFromat.ShortTimePattern,
                        dtFromat.ShortDatePattern,
                        dtFromat.ShortTimePattern,
                        dtFromat.MonthDayPattern,
                        dtFromat.YearMonthPattern,
                        "ddd dd.MM.yyyy HH:mm:ss.fff"};
                // Each culture pattern is converted by FromSystemFormat. The final list holds the
                // culture patterns, the fixed pattern and dtSeconds, in that order; a matched
                // table's own formats are appended after them. This list also feeds the DataType
                // combo.
                n = sdates.Length;
                for (j = 0; j < n; j++)
                {
                    sdates[j] = FromSystemFormat(sdates[j]);
                }

                TimeUserFormats=new List<string>();
                TimeUserFormats.AddRange(sdates);
                TimeUserFormats.Add(dtSeconds);
                if (table == null)
                {
                    TimeFormats=SetDateTimeValue.GetFormat(TimeUserFormats);
                    // The label search and its fallback need at least 9 rows, because the fallback
                    // addresses rows 7 and 8 directly.
                    if (Am == 0 && count>=9)//no table
                    {
                        string s;
                        string n_1 = grTime.lTranslation, n0 = grTime.lTranslationEN, n2 = grTime.lName;
                        // Looks for a first cell that equals, after lower-casing, a name of the
                        // time group, then for a later first cell matching a record-time name.
                        // Example: labels at rows 10 and 12 give Headers {10,11,12} and dataStart
                        // 13; rows 7 to 9 become ignored and rows from 13 on become data.
                        for (i = 7; i < count; i++)
                        {
                            s = Data[i].Columns[0]?.ToLower();
                            if (s == n0 || s == n_1 || s == n2)
                            {
                                n_1 = qRecTime.lTranslation; n0 = qRecTime.lTranslationEN; n2 = qRecTime.lName;
                                string n_2 = qrecTime.lTranslation, n3= qrecTime.lTranslationEN, n4 = qrecTime.lName; 
                                int j1 = i;
                                for (i = i + 1; i < count; i++)
                                {
                                    s = Data[i].Columns[0]?.ToLower();
                                    if (s == n0 || s == n_1 || s == n2|| s == n3 || s == n4 || s == n_2)
                                    {
                                        dataStart = i + 1;
                                        Am = dataStart - j1;
                                        Headers = new int[Am];
                                        for (i = 7; i < j1; i++)
                                        {
                                            Data[i].Typ = (int)eRowType.ignored;
                                        }
                                        for (i = j1; i < dataStart; i++)
                                        {
                                            Headers[i - j1] = i;
                                            Data[i].Typ = (int)eRowType.header;
                                        }
                                        for (i = dataStart; i < count; i++)
                                        {
                                            Data[i].Typ = (int)eRowType.data;
                                        }
                                        break;
                                    }
                                }
                                // The search ends after the first time-group label, even when no
                                // record-time label followed it, in which case Am stays 0.
                                break;
                            }
                        }
                        // Fallback when nothing was detected: row 8 is the single header, row 7 is
                        // ignored, and data starts at row 9.
                        if (Am == 0)
                        {
                            Headers = new int[] { 8 };
                            Data[7].Typ = (int)eRowType.ignored;
                            Data[8].Typ = (int)eRowType.header;
                            for (i = 9; i < count; i++)
                            {
                                Data[i].Typ = (int)eRowType.data;
                            }
                            Am = 1;
                            dataStart = 9;
                        }
                    }
                    // Without a table every column is parsed from its header path. A column whose
                    // data type is none of the listed numeric, counter, binary or none types gets
                    // a date format through SetDateFormat.
                    CCell[] cCells = PrepareHeaders(Headers, colcount);
                    for (i = 0; i < colcount; i++)
                    {
                        Editor edit = Editors[i];
                        AutoSetColumn(cCells[i].SRCCells, edit);
                        if (edit.DataTypeF != dtCounter && edit.DataTypeF != dtValue
                            && edit.DataTypeF != dtNone && edit.DataTypeF != dtBinary
                            &&edit.DataTypeF != "U8" && edit.DataTypeF != "S8"
                            && edit.DataTypeF != "U16" && edit.DataTypeF != "S16"
                            && edit.DataTypeF != "U32" 
                            &&edit.DataTypeF != "U64" 
                            && edit.DataTypeF != "S32" && edit.DataTypeF != "U32C" && edit.DataTypeF != "floatC"
                            )
                        {
                            SetDateFormat(edit, i);
                        }
                    }
                }
                else
                {
                    TimeUserFormats.AddRange(table.TimeFormats);
                    TimeFormats = SetDateTimeValue.GetFormat(TimeUserFormats);
                    List<CCell> lCells=table.Cells;
                    CCell[] cCells = PrepareHeaders(Headers, colcount);
                    for (i = 0; i < colcount; i++)
                    {
                        CCell cell = cCells[i];
                        Editor edit = Editors[i];
                        // A column found in the table gets the stored mapping; otherwise its
                        // header is parsed as in the no-table case.
                        match = lCells.BinarySearch(cell, CCell.comparerSRC);
                        if (match >= 0)
                        {
                            SetColumn(lCells[match], edit);
                        }
                        else
                        {
                            AutoSetColumn(cell.SRCCells, edit);
                        }
                        if (edit.DataTypeF != dtCounter && edit.DataTypeF != dtValue
                            && edit.DataTypeF != dtNone
                            && edit.DataTypeF != dtBinary
                            && edit.DataTypeF != "U8" && edit.DataTypeF != "S8"
                            && edit.DataTypeF != "U16" && edit.DataTypeF != "S16"
                            && edit.DataTypeF != "U32"
                            && edit.DataTypeF != "U64"
                            && edit.DataTypeF != "S32" && edit.DataTypeF != "U32C" && edit.DataTypeF != "floatC"
                            )
                        {
                            SetDateFormat(edit, i);
                        }
                    }
                }
                // The data-type combo always lists none, value, counter and binary first, followed
                // by every time format gathered above.
                riCBDataType.Items.Clear();
                riCBDataType.Items.Add(dtNone);
                riCBDataType.Items.Add(dtValue);
                riCBDataType.Items.Add(dtCounter);
                riCBDataType.Items.Add(dtBinary);
                riCBDataType.Items.AddRange(TimeUserFormats);

                // Validity and the summary are refreshed only after all columns are set.
                for (i = 0; i < colcount; i++)
                {
                    SetEditorOK(i);
                }
                SetInfo();
            }
            catch (Exception ex)
            {
                log.Error("Error in AutoSetEditors", ex);
            }
        }

        /// <summary>
        /// Copies a stored mapping into the editor, with cell.Archive used as an index into archs.
        /// Archive, group, subgroup and quantity are set in the same order as every other setter in
        /// this file; the data type passes through TranslateDT.
        /// </summary>
        private void SetColumn(CCell cell, Editor edit)
        {
            edit.Arch = archs[(int)cell.Archive];
            edit.SetGroup(cell.Group, GroupsAll, false);
            edit.SetSubGroup(cell.SubGroup, false);
            edit.SetQuant(cell.Name);
            edit.DataType = TranslateDT(cell.DataType);
            edit.Prefix = cell.Prefix;
            edit.Unit = cell.Unit;
        }

        /// <summary>
        /// Parses one column's header path into a mapping. It extracts the bracketed unit, builds a
        /// dotted key, and first tries the I/O prefixes. It then splits the key into group (s0),
        /// subgroup (s1) and quantity (s2) parts, with special cases for "RX M", "fh" names, Cos
        /// names, harmonics and tariff-like "T" prefixes, and hands the result to SetColumn.
        /// </summary>
        private void AutoSetColumn(string[] SRCCells, Editor edit)
        {
            int Am = SRCCells.Length;
            if (Am > 0)
            {
                string unit = "";
                string nm=SRCCells[Am - 1];
                int n0, n1;
                // The unit is the text between the first '[' and the next ']', and the name is cut
                // at the '['. Example: "U1 [kV]" gives unit "kV" and name "U1 " with its trailing
                // space kept.
                n0 = nm.IndexOf('[');
                if (n0 >= 0)
                {
                    n1 = nm.IndexOf(']', n0);
                    // Without a closing bracket the unit is the rest of the text, starting at the
                    // '[' itself.
                    unit = (n1 > n0) ? nm.Substring(n0 + 1, n1 - n0 - 1) : nm.Remove(0, n0);
                    nm = nm.Remove(n0);
                }
                Am--;
                string key = null;
                // The key joins header rows 1 through Am-2 with dots and then the cleaned name;
                // header row 0 is never part of it. Example: Time, avg, "U1 [V]" gives key "avg.U1
                // ". A single header row gives just the name.
                for (int j = 1; j < Am; j++)
                {
                    key += SRCCells[j] + '.';
                }
                key += nm;
                int keyLen = key.Length;
                if (keyLen >= 2)
                {
                    // Keys starting with an I/O prefix map to the Inputs or Outputs groups through
                    // SetIOCol. If SetIOCol declines, parsing continues below.
                    switch (key.Substring(0, 2))
                    {
                        case "A1":
                        case "A2":
                            if (SetIOCol("Outputs", "AS", key, unit, dtBinary, edit))
                                return;
                            break;
                        case "DI":
                        case "RI":
                            if (SetIOCol("Inputs", "DI", key, unit, dtBinary, edit))
                                return;
                            break;
                        case "AI":
                            if (SetIOCol("Inputs", "AI", key, unit, dtValue, edit))
                                return;
                            break;
                        case "DO":
                        case "RO":
                            if (SetIOCol("Outputs", "DO", key, unit, dtBinary, edit))
                                return;
                            break;
                        case "AO":
                            if (SetIOCol("Outputs", "AO", key, unit, dtValue, edit))
                                return;
                            break;
                        case "PC":
                            if (SetIOCol("Inputs", "PC", key, unit, "floatC", edit))
                                return;
                            break;
                        case "FC":
                            if (SetIOCol("Inputs", "FC", key, unit, dtValue, edit))
                                return;
                            break;
                        case "HM":
                            if (SetIOCol("Inputs/HM", null, key, unit, "U32C", edit))
                                return;
                            break;
                    }
                }
                // Empty parts are dropped, and the loop below adds back each trailing dot of the
                // key to the last part. Example: "a.b.." gives parts a and "b..".
                string[] ps = key.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                string s0 = null, s1 = null, s2 = null;
                Am = ps.Length;
                string s;
                for (int j = keyLen - 1; j >= 0; j--)
                {
                    if (key[j] != '.') break;
                    ps[Am-1]+=".";
                }
                // With three or more parts, the last one is the quantity, the one before it is the
                // subgroup, and the rest are joined with "/" into the group. Example: a, b, c, d
                // gives s0 "a/b", s1 "c", s2 "d".
                if (Am >= 3)
                {
                    Am -= 2;
                    // When the second-to-last part is "RX M", it moves into the quantity and the
                    // part before it becomes the subgroup. Example: a, b, c, "RX M", x gives s0
                    // "/b", s1 "c", s2 "RX M.x"; part 0 is left out and s0 starts with "/".
                    if (ps[Am] == "RX M")
                    {
                        Am--;
                        for (int j = 1; j < Am; j++)
                        {
                            s0 = s0 + "/" + ps[j];
                        }
                        s1 = ps[Am];
                        s2 = "RX M." + ps[Am + 2];
                    }
                    else
                    {
                        s0 = ps[0];
                        for (int j = 1; j < Am; j++)
                        {
                            s0 = s0 + "/" + ps[j];
                        }
                        s1 = ps[Am];
                        s2 = ps[Am + 1];
                    }
                }
                else if (Am == 2)
                {
                    s1 = ps[0];
                    s2= ps[1];
                }
                else if (Am == 1)
                {
                    s2 = ps[0];
                    if (s2.Length >= 3)
                    {
                        if (s2.EndsWith("fh"))
                        {
                            if (s2.StartsWith("φU"))
                            {
                                s1 = "φU"; s2 = s2.Remove(0, 2);
                            }
                            else if (s2.StartsWith("U"))
                            {
                                s1 = "U"; s2 = s2.Remove(0, 1);
                            }
                            else if (s2.StartsWith("φI"))
                            {
                                s1 = "φI"; s2 = s2.Remove(0, 2);
                            }
                            else if (s2.StartsWith("I"))
                            {
                                s1 = "I"; s2 = s2.Remove(0, 1);
                            }
                        }
                        else
                            switch (s2)
                            {
                                case "Cos1": s2 = "Cosφ1"; break;
                                case "Cos2": s2 = "Cosφ2"; break;
                                case "Cos3": s2 = "Cosφ3"; break;
                                case "Cos4": s2 = "Cosφ4"; break;
                                case "Cos5": s2 = "Cosφ5"; break;
                                case "Cos6": s2 = "Cosφ6"; break;
                                case "Cos7": s2 = "Cosφ7"; break;
                                case "Cos8": s2 = "Cosφ8"; break;
                                case "Cos9": s2 = "Cosφ9"; break;
                                case "3Cos": s2 = "3Cosφ"; break;
                            }
                    }
                }
                // Keys containing "h," are tried as harmonics first. When SetHarmCol succeeds, the
                // generic lookup is skipped.
                if (key.Contains("h,") && SetHarmCol(key, unit, edit))
                {
                    return;
                }
                // A subgroup of "T" plus a digit from 1 to 9, with a quantity starting with such a
                // digit or the character 0x2211, is folded into the quantity. Example: s1 "T2", s2
                // "3" gives s0 "T2", s1 null, s2 "T2.3".
                if (s1 != null && s1.Length == 2 && s1[0] == 'T' && s1[1] > '0' && s1[1] <= '9'
                     && s2 != null && s2.Length > 0)
                {
                    if ((s2[0] > '0' && s2[0] <= '9') || s2[0] == 0x2211)
                    {
                        s2 = s1 + "." + s2;
                        s0 = s1;
                        s1 = null;
                    }
                }
                // Otherwise a "T" plus digit subgroup with no group becomes a group path from the
                // quantity stem, after one trailing digit 1-9 or 'x' is dropped. Example: s1 "T2",
                // s2 "+A3" gives s0 "T2/+A", s1 null, while s2 stays "+A3".
                if (s1 != null && s1.Length == 2 && s1[0] == 'T' && s1[1] > '0' && s1[1] <= '9'
                     && s0 == null && s2 != null && s2.Length > 0)
                {
                    s=s2;
                    Am = s.Length-1;
                    char c = s[Am];
                    if ((c > '0' && c <= '9') || c=='x')
                    {
                        s = s.Remove(Am);
                    }
                    switch (s)
                    {
                        case "A":
                            s0 = s1 + "/A";
                            s1 = null;
                            break;
                        case "|A|":
                            s0 = s1 + "/|A|";
                            s1 = null;
                            break;
                        case "+A":
                            s0 = s1 + "/+A";
                            s1 = null;
                            break;
                        case "-A":
                            s0 = s1 + "/-A";
                            s1 = null;
                            break;
                        case "+R":
                        case "-R":
                            s0 = s1 + "/+R-R";
                            s1 = null;
                            break;
                        case "Ri":
                        case "Rc":
                            s0 = s1 + "/RiRc";
                            s1 = null;
                            break;
                        case "+PF":
                        case "-PF":
                            s0 = s1 + "/+PF-PF";
                            s1 = null;
                            break;
                        case "S":
                            s0 = s1 + "/S";
                            s1 = null;
                            break;
                        case "|S|":
                            s0 = s1 + "/|S|";
                            s1 = null;
                            break;
                        case "|R|":
                            s0 = s1 + "/|R|";
                            s1 = null;
                            break;
                        case "R":
                            s0 = s1 + "/R";
                            s1 = null;
                            break;
                        case "+Ai":
                        case "+Ac":
                        case "-Ai":
                        case "-Ac":
                            s0 = s1 + "/Aq";
                            s1 = null;
                            break;
                        case "+Ri":
                        case "+Rc":
                        case "-Ri":
                        case "-Rc":
                            s0 = s1 + "/Rq";
                            s1 = null;
                            break;
                    }
                }
                // The parts are handed over as computed; any of them may still be null.
                SetColumn(s0,s1,s2, unit, edit);
            }
        }

        /// <summary>
        /// Maps a harmonic key to one of the GroupsHarms groups. The text before the first number
        /// is the type, the first number hc ends up as part of the subgroup, and the second number
        /// rd selects the quantity. Example, as the code splits it: "U1.h,5" gives type U, hc "1",
        /// separator "h," and rd "5", so it picks GroupsHarms[0] and subgroup "U1". Returns false
        /// when there is no second number or no group fits.
        /// </summary>
        private bool SetHarmCol(string str, string unit, Editor edit)
        {
            Group g = null;
            int n0, n1;
            string n;
            string Typ, hc, rd;
            hc = QUADETORConvert.FindFirstNum(str, out n0);
            rd = QUADETORConvert.FindFirstNum(str, n0 + hc.Length, out n1);

            if (!string.IsNullOrEmpty(rd))
            {
                Typ = str.Remove(n0);
                n = str.Substring(n0 + hc.Length, n1 - n0 - hc.Length);
                // Drops the dot that separates the first number from the "h," or "ih," marker.
                if (n[0] == '.')
                {
                    n = n.Remove(0, 1);
                }
                switch (Typ)
                {
                    case "U":
                        if (n == "h,")
                        {
                            g = GroupsHarms[0];
                        }
                        else if (n == "ih,")
                        {
                            g = GroupsHarms[1];
                        }
                        break;
                    case "I":
                        if (n == "h,")
                        {
                            g = GroupsHarms[3];
                        }
                        else if (n == "ih,")
                        {
                            g = GroupsHarms[4];
                        }
                        break;
                    case "φU":
                        if (n == "h,")
                        {
                            g = GroupsHarms[2];
                        }
                        break;
                    case "φI":
                        if (n == "h,")
                        {
                            g = GroupsHarms[5];
                        }
                        break;
                }
                if (g != null)
                {
                    edit.DataType = dtValue;
                    // Unit is cleared first, so an empty Unit after SetQuant means no unit was set
                    // on the way.
                    edit.Unit = "";
                    edit.Arch = archs[0];
                    edit.SetGroup(g, GroupsAll, false);
                    edit.SetSubGroup(Typ+hc, false);
                    int i;
                    // rd is 1-based. Example: rd "5" with at least five quantities in the subgroup
                    // selects Quants[4]; otherwise a quantity named by separator plus rd is set.
                    if (int.TryParse(rd, out i) && i >= 1 && edit.SubGroup.Quants.Count>=i)
                    {
                        edit.SetQuant(edit.SubGroup.Quants[i-1]);
                        edit.Prefix = GetPrefix(unit, edit.Unit);
                    }
                    else
                    {
                        edit.SetQuant(n + rd);
                        if (string.IsNullOrEmpty(edit.Unit))
                        {
                            string prefix = GetPrefix(unit);
                            edit.Prefix = prefix;
                            // If GetPrefix returns "×1", the unit is kept whole; any other prefix
                            // strips the unit's first character, assumed to be that prefix.
                            edit.Unit = (prefix == "×1") ? unit : unit.Remove(0, 1);
                        }
                        else
                        {
                            edit.Prefix = GetPrefix(unit, edit.Unit);
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps an I/O column to the given group, subgroup and data type, always in archive 0,
        /// using the whole key as the quantity name. It declines, changing nothing, when
        /// FindFirstNum reports a number position past index 2, so only keys whose number follows
        /// the two-letter prefix almost at once are accepted.
        /// </summary>
        private bool SetIOCol(string Group, string SG, string Name, string unit, string dataType, Editor edit)
        {
            int n0;
            QUADETORConvert.FindFirstNum(Name, out n0);
            if (n0 >2) return false;
            edit.DataType = dataType;
            edit.Arch = archs[0];
            edit.SetGroup(Group, GroupsAll, false);
            edit.SetSubGroup(SG, false);
            edit.SetQuant(Name);
            string prefix = GetPrefix(unit);
            edit.Prefix = prefix;
            // Same unit split as elsewhere: keep the unit with "×1", otherwise drop its first
            // character.
            edit.Unit = (prefix == "×1") ? unit : unit.Remove(0, 1);
            return true;
        }

        /// <summary>
        /// Removes the first occurrence of f from str, together with one directly following space,
        /// '-', '/', ':', '\' or '_'. Example: "max U1" with "max" becomes "U1". Returns false and
        /// leaves str unchanged when f is absent.
        /// </summary>
        private bool FindStr(ref string str, string f)
        {
            int n0 = str.IndexOf(f);
            if (n0 >= 0)
            {
                int n1 = f.Length;
                if (str.Length>n0+n1)
                {
                    switch(str[n0 + n1])
                    {
                        case ' ':
                        case '-':
                        case '/':
                        case ':':
                        case '\\':
                        case '_':
                            n1++;
                            break;
                    }
                }
                str =  str.Remove(n0, n1);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Searches every archive's groups for a quantity whose translation, English translation or
        /// name equals the lower-cased s2. Matches rank in three tiers: full (quantity, subgroup
        /// and group), quantity and subgroup, and quantity only. The best tier found wins, and the
        /// archive key picks the entry in archs. Without any match the strings themselves become
        /// the mapping with type none. Returns true only when a catalogue entry was found.
        /// </summary>
        private bool SetColumn(string s0, string s1, string s2, string unit, Editor edit)
        {
            string sg0 = s0?.ToLower();
            string sg1 = s1?.ToLower();
            string sg2 = s2?.ToLower();
            string baseUnit = GetBaseUnit(unit);
            byte n0 = 0, n1=0, n2=0;
            Group g0 = null, g1=null, g2=null;
            SG sG0 = null, sG1 = null, sG2 = null;
            Quant q0 = null, q1 = null, q2 = null;
            bool found = false;
            // A null part can match only a catalogue name that is itself null.
            foreach (KeyValuePair<byte, Group[]> keyValuePair in Groups)
            {
                Group[] groups = keyValuePair.Value;
                foreach (Group gr in groups)
                {
                    foreach (SG sg in gr.SubGroups)
                    {
                        foreach (Quant q in sg.Quants)
                        {
                            if (q.lTranslation == sg2 || q.lTranslationEN == sg2 || q.lName == sg2)
                            {
                                if ( sg.lTranslation == sg1 || sg.lTranslationEN == sg1 || sg.lName == sg1)
                                {
                                    if ( gr.lTranslation == sg0 || gr.lTranslationEN == sg0 || gr.lName == sg0)
                                    {
                                        // Within a tier the first hit is kept unless a later one
                                        // has the base unit and the kept one does not. A full
                                        // match with the base unit ends the whole search at once
                                        // through the found flags.
                                        if (g2 == null || ((q2.Unit != baseUnit) && (q.Unit == baseUnit)))
                                        {
                                            g2 = gr;
                                            sG2 = sg;
                                            q2 = q;
                                            n2 = keyValuePair.Key;
                                            if (q.Unit == baseUnit)
                                            {
                                                found = true;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (g1 == null || ((q1.Unit != baseUnit) && (q.Unit == baseUnit)))
                                        {
                                            g1 = gr;
                                            sG1 = sg;
                                            q1 = q;
                                            n1 = keyValuePair.Key;
                                        }
                                    }
                                }
                                else
                                {
                                    if (g0 == null || ((q0.Unit != baseUnit) && (q.Unit == baseUnit)))
                                    {
                                        g0 = gr;
                                        sG0 = sg;
                                        q0 = q;
                                        n0 = keyValuePair.Key;
                                    }
                                }
                            }
                        }
                        if (found) break;
                    }
                    if (found) break;
                }
                if (found) break;
            }
            if (g2 != null)
            {
                edit.Arch = archs[n2];
                edit.SetGroup(g2, GroupsAll, false);
                edit.SetSubGroup(sG2, false);
                edit.SetQuant(q2);
                // The prefix is derived by comparing the column's unit with the unit the quantity
                // set.
                edit.Prefix = GetPrefix(unit, edit.Unit);
            }
            else if (g1 != null)
            {
                edit.Arch = archs[n1];
                edit.SetGroup(g1, GroupsAll, false);
                edit.SetSubGroup(sG1, false);
                edit.SetQuant(q1);
                edit.Prefix = GetPrefix(unit, edit.Unit);
            }
            else if (g0 != null)
            {
                edit.Arch = archs[n0];
                edit.SetGroup(g0, GroupsAll, false);
                edit.SetSubGroup(sG0, false);
                edit.SetQuant(q0);
                edit.Prefix = GetPrefix(unit, edit.Unit);
            }
            else
            {
                // With no group and no subgroup, an avg, min or max marker (plain or in its
                // translated form) is cut from the quantity into the group. The checks run in
                // sequence, so max overrides min, which overrides avg. With only a subgroup, it
                // moves up to become the group.
                if (s0==null)
                {
                    if(s1 == null)
                    {
                        if (s2 != null)
                        {
                            if (FindStr(ref s2, "avg"))
                            {
                                s0 = "avg";
                            }
                            else if (FindStr(ref s2, avgT))
                            {
                                s0 = "avg";
                            }

                            if (FindStr(ref s2, "min"))
                            {
                                s0 = "min";
                            }
                            else if (FindStr(ref s2, minT))
                            {
                                s0 = "min";
                            }

                            if (FindStr(ref s2, "max"))
                            {
                                s0 = "max";
                            }
                            else if (FindStr(ref s2, maxT))
                            {
                                s0 = "max";
                            }
                        }
                    }
                    else
                    {
                        s0 = s1;
                        s1 = null;
                    }
                }
                // Unmatched columns get data type none in archive 0, and a cleared unit so the
                // check below can tell whether SetQuant set one.
                edit.DataType = dtNone;
                edit.Arch = archs[0];
                edit.Unit = "";
                edit.SetGroup(s0, GroupsAll, false);
                edit.SetSubGroup(s1, false);
                edit.SetQuant(s2);
                if (string.IsNullOrEmpty(edit.Unit))
                {
                    string prefix = GetPrefix(unit);
                    edit.Prefix = prefix;
                    edit.Unit = (prefix == "×1") ? unit : unit.Remove(0, 1);
                }
                else
                {
                    edit.Prefix = GetPrefix(unit, edit.Unit);
                }
                return false;
            }
            return true;
        }
    }
}
