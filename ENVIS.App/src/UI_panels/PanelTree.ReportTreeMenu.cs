/*
 * Drives the context menus of the two tree lists in this panel. One is the instrument tree, whose
 * delete-by-time command asks for a time span, reduces the selection to a minimal set of objects,
 * identify rows and measurements, and queues one or two removal operations for each of them. The
 * other is the settings tree, whose items are shown or enabled according to the focused node's
 * root ID. That tree can be edited (new folder, new setting, rename, copy, import, export), and
 * each change is saved through SaveRepQuantNodeChanges. The report branch is built from three
 * sources: RepDEF, loaded by InitRepDefaultTree from an embedded resource, a user file, and the
 * data source. Its fixed child order (last report, default, user, data source) is what the save
 * methods rely on when they index repNode.Nodes.
 */
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ENVIS.Model;
using ENVIS.Facade;
using QUADETOR.Types;
using QUADETOR.GUILib;
using QUADETOR.Structures.SMP;
using System.IO;
using Resources;

namespace ENVIS.App.UI_panels
{
    public partial class PanelTree : DevExpress.XtraEditors.XtraUserControl
    {
        #region Events and Handlers        
        /// <summary>
        /// Asks for a time span, then turns the instrument selection into deletion jobs. It expands
        /// partly visible nodes, removes duplicates, collapses children whose parent is already
        /// included, and works out the range or ranges to erase. Nothing is deleted here; the work
        /// is queued through AddDelete.
        /// </summary>
        private void deleteByTimeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The command does nothing while wizard mode is set, which SetWizardMode turns on.
            if (WizardMode) return;
            try
            {
                if (InstrumentList.Selection.Count <= 0)
                    return;
                // The selection is copied into a separate list because the loops below insert into
                // it and remove from it.
                List<TreeListNode> selectedNodes = new List<TreeListNode>();
                foreach (TreeListNode node in InstrumentList.Selection)
                    selectedNodes.Add(node);
                // Records feed only the dialog, which uses them to show the available span. Which
                // nodes get deleted is decided from selectedNodes, not from this list.
                List<SmpMeasNameDB> Records = GetSelectedObjects<SmpMeasNameDB>();
                Records.RemoveAll(x => (DataPropertyDivType)x.identifyDB.PropsTypeDB == DataPropertyDivType.nZInform);
                DateRange allInt = null;
                DateRange delInt = null;
                DeleteByTimeForm.SelEnum type = DeleteByTimeForm.SelEnum.None;
                // AllInterval is the full span of the records, and StartTime/EndTime are the
                // user's choice. Cancelling the dialog leaves the method before anything is
                // queued.
                using (DeleteByTimeForm one = new DeleteByTimeForm(Records))
                {
                    if (one.ShowDialog(this) == DialogResult.OK)
                    {
                        allInt = one.AllInterval;
                        delInt = new DateRange(one.StartTime, one.EndTime);
                        type = one.selected;
                    }
                    else
                        return;
                }
                // A node that has hidden children is replaced in place by the nodes
                // GetChildVisible returns. The i-- makes the loop check the first inserted child
                // next, so partly visible nodes nested deeper are expanded as well. Example: [A]
                // where A has visible B and hidden C becomes [B].
                for (int i = 0; i < selectedNodes.Count; i++)
                {
                    if (!IsAllChildVisible(selectedNodes[i]))
                    {
                        selectedNodes.InsertRange(i + 1, GetChildVisible(selectedNodes[i]));
                        selectedNodes.RemoveAt(i);
                        i--;
                    }
                }
                // Sorting with SortById puts identical nodes next to each other, so the next loop
                // only needs to compare neighbours. Example: [X, Y, X] sorts to [X, X, Y], and one
                // X is then removed.
                selectedNodes.Sort(new Comparison<TreeListNode>(SortById));
                for (int i = 0; i < selectedNodes.Count - 1; i++)
                {
                    if (selectedNodes[i] == selectedNodes[i + 1])
                    {
                        selectedNodes.RemoveAt(i);
                        i--;
                    }
                }
                if (selectedNodes.Count <= 0)
                    return;
                // Each node goes into one of three lists by its instrument type. A row whose
                // object is already in obj is skipped, and so is a measurement whose object or row
                // is already listed, so a whole object is erased once rather than once per child.
                // These checks only see what has been collected so far.
                List<SmpObjectDB> obj = new List<SmpObjectDB>();
                List<SmpIdentifyDB> row = new List<SmpIdentifyDB>();
                List<SmpMeasNameDB> smp = new List<SmpMeasNameDB>();
                foreach (TreeListNode node in selectedNodes)
                {
                    IInstrumentList Instruments = GetInstrument(node);
                    if (Instruments is SmpObjectDB)
                    {
                        SmpObjectDB newObj = ((SmpObjectDB)Instruments);
                        if (!obj.Contains(newObj))
                            obj.Add(newObj);
                    }
                    else if (Instruments is SmpIdentifyDB)
                    {
                        SmpIdentifyDB newRow = ((SmpIdentifyDB)Instruments);
                        if (!obj.Contains(newRow.objekt))
                        {
                            if (!row.Contains(newRow))
                                row.Add(newRow);
                        }
                    }
                    else if (Instruments is SmpMeasNameDB)
                    {
                        SmpMeasNameDB newSMP = ((SmpMeasNameDB)Instruments);
                        // A measurement with no identifyDB is never queued.
                        if (newSMP.identifyDB != null && !obj.Contains(newSMP.identifyDB.objekt))
                        {
                            if (!row.Contains(newSMP.identifyDB))
                            {
                                if (!smp.Contains(newSMP))
                                    smp.Add(newSMP);
                            }
                        }
                    }
                }
                // R1 and R2 are the text labels for the first and second range, and DR2 is the
                // second range. DR2 stays null when one range is enough.
                string R1 = null;
                string R2 = null;
                DateRange DR2 = null;
                // In InInterval mode the chosen span itself is erased and labelled as a single
                // range.
                if (type == DeleteByTimeForm.SelEnum.InInterval)
                {
                    if (delInt.DateMin == allInt.DateMin)
                        delInt.DateMin = delInt.DateMin.AddMilliseconds(-4);// Skip min because of round error
                    R1 = delInt.ToString("F", true, " - ");
                }
                else
                {
                    if (delInt.DateMin == allInt.DateMin)
                    {
                        // If the choice covers the whole span there is nothing outside it, so no
                        // deletion is queued.
                        if (delInt.DateMax == allInt.DateMax)
                            return;
                        // The start was kept at the beginning, so one range is erased from the
                        // chosen end up to DateTime.MaxValue.
                        R1 = GlobalTR.From + " " + delInt.DateMax.ToLocalTime().ToString("F");
                        delInt.DateMin = delInt.DateMax;
                        delInt.DateMax = DateTime.MaxValue;
                    }
                    else if (delInt.DateMax == allInt.DateMax)
                    {
                        // The end was kept at the finish, so one range is erased from
                        // DateTime.MinValue up to the chosen start.
                        R1 = GlobalTR.To + " " + delInt.DateMin.ToLocalTime().ToString("F");
                        delInt.DateMax = delInt.DateMin;
                        delInt.DateMin = DateTime.MinValue;
                    }
                    else
                    {
                        // Two ranges are needed. DR2 takes delInt.DateMax before that value is
                        // overwritten on the next line. Example: full span 1:00–5:00 with
                        // 2:00–3:00 kept gives delInt MinValue–2:00 and DR2 3:00–MaxValue.
                        DR2 = new DateRange(delInt.DateMax, DateTime.MaxValue);
                        delInt.DateMax = delInt.DateMin;
                        delInt.DateMin = DateTime.MinValue;
                        R1 = GlobalTR.To + " " + delInt.DateMax.ToLocalTime().ToString("F");
                        R2 = GlobalTR.From + " " + DR2.DateMin.ToLocalTime().ToString("F");
                    }
                }
                // The batch of timer panels is created inside one BeginUpdate/EndUpdate pair on
                // the dock manager. Jobs are queued in order: measurements, then identify rows,
                // then whole objects.
                mainForm.dockManager1.BeginUpdate();
                foreach (SmpMeasNameDB one in smp)
                    AddDelete(one.MeasurementPath, R1, R2, delInt, DR2, one);
                foreach (SmpIdentifyDB one in row)
                    AddDelete(one.objekt.ToString() + "\\" + one.ToString(), R1, R2, delInt, DR2, one);
                foreach (SmpObjectDB one in obj)
                    AddDelete(one.ToString(), R1, R2, delInt, DR2, one);
                mainForm.dockManager1.EndUpdate();
            }
            catch (Exception ex)
            {
                log.Error("Unexpected error occured during deleting by time", ex);
            }
        }
        /// <summary>
        /// Builds the label from the path and the range text and creates a MySqlTimerPanel with
        /// erase titles and progress messages. It then queues a MainForm.WIRem for the instrument
        /// over the first range, and queues a second panel and job only when range2 is not null.
        /// </summary>
        private void AddDelete(string p, string r1, string r2, DateRange range, DateRange range2, IInstrumentList instrument)
        {
            string rx = p + " " + r1;
            MySqlTimerPanel panel = new MySqlTimerPanel(mainForm.dockManager1, GlobalTR.Erase + " " + rx, GlobalTR.Erase.ToUpper() + " " + rx,
                string.Format(GlobalTR.DeletingByTimeFrom0, rx), string.Format(GlobalTR.DeletedByTimeFrom0, rx), 500, 10);
            MainForm.AddRemoveOperation(new MainForm.WIRem(instrument, null, null, panel, range));
            if (range2 != null)
            {
                rx = p + " " + r2;
                panel = new MySqlTimerPanel(mainForm.dockManager1, GlobalTR.Erase + " " + rx, GlobalTR.Erase.ToUpper() + " " + rx,
                string.Format(GlobalTR.DeletingByTimeFrom0, rx), string.Format(GlobalTR.DeletedByTimeFrom0, rx), 500, 10);
                MainForm.AddRemoveOperation(new MainForm.WIRem(instrument, null, null, panel, range2));
            }
        }
        /// <summary>
        /// Reads the "Objekt" column of the node. When View is 1 and the node has none, the root
        /// node's "Objekt" is used instead, so child rows resolve to their root's instrument.
        /// </summary>
        private IInstrumentList GetInstrument(TreeListNode node)
        {
            if (View == 1)
            {
                IInstrumentList Ins = node.GetValue("Objekt") as IInstrumentList;
                if (Ins == null)
                    Ins = node.RootNode.GetValue("Objekt") as IInstrumentList;
                return Ins;
            }
            return node.GetValue("Objekt") as IInstrumentList;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Wizard mode also collapses the second panel of splitContainer1, and it blocks
        /// deleteByTimeToolStripMenuItem_Click.
        /// </summary>
        public void SetWizardMode(bool WizardMode)
        {
            this.WizardMode = WizardMode;
            this.splitContainer1.Panel2Collapsed = WizardMode;
        }
        #endregion

        #region Properties
        public int InstrumentListSelectionCount
        {
            get
            {
                return InstrumentList.Selection.Count;
            }
        }
        #endregion


        /// <summary>
        /// SelectedRecords is refreshed only when mainForm.isGroups is false, so in groups mode the
        /// earlier list stays. Both delete items are enabled only while at least one node is
        /// selected. Subscribers to InstrumentListSelectionChanged get the original sender and
        /// arguments.
        /// </summary>
        private void InstrumentList_SelectionChanged(object sender, EventArgs e)
        {
            if (!mainForm.isGroups)
            {
                SelectedRecords = GetSelectedObjects<SmpMeasNameDB>();
            }
            bool Selected = InstrumentList.Selection.Count > 0;
            deleteByTimeToolStripMenuItem.Enabled = Selected;
            deleteSelectedItemToolStripMenuItem.Enabled = Selected;
            if (InstrumentListSelectionChanged != null)
                InstrumentListSelectionChanged(sender, e);
        }
        /// <summary>
        /// Clears the check boxes, then opens EnergyForm for the measurement selected in the data
        /// navigator and selRange, using the number format settings from PanelArchivElektromeru.
        /// Any exception goes to CatchSQL.
        /// </summary>
        private void calculateEnergyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                UnSelectAllCheckBox();
                EnergyForm.Create(mainForm.panelDataNavig.MeasureSelected, MainForm.dataSource, selRange, mainForm, PanelArchivElektromeru.div, PanelArchivElektromeru.pref,PanelArchivElektromeru.Format);
            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex, null);
            }
        }
        /// <summary>
        /// Sets up the settings-tree menu for the focused node. It returns true when that node is
        /// under a root whose ID is REP, COM, EXPORT or FILTER; in that case graph and table items
        /// are hidden and branch-specific items are shown. It returns false otherwise, after hiding
        /// every report, settings and node-editing item.
        /// </summary>
        private bool ReportTreeMenu()
        {
            TreeListNode node = ValuesList.FocusedNode;
            // RootNode is read through ?., so a missing focus gives a null ID and ends up in the
            // false branch.
            string ID = node?.RootNode.GetValue("ID") as string;
            bool isReport = ID == "REP";
            bool isCOM = ID == "COM";
            bool isExport = ID == "EXPORT";
            bool isFilter = ID == "FILTER";
            if (node != null && (isReport | isCOM | isExport | isFilter))
            {
                newGraphSetIntervalToolStripMenuItem.Visible = false;
                newGraphToolStripMenuItem.Visible = false;
                newGraphSetIntervalSelectedRecordsToolStripMenuItem.Visible = false;
                newGraphSelectedRecordsToolStripMenuItem.Visible = false;
                cBEMAToolStripMenuItem.Visible = false;
                cBEMASetIntervalToolStripMenuItem.Visible = false;
                exportSelectedQuantitiesToolStripMenuItem.Visible = false;
                dISDIPTableToolStripMenuItem.Visible = false;
                showValuesToolStripMenuItem.Visible = false;
                tableOfSelectedValuesToolStripMenuItem.Visible = false;
                tableOfSelectedValues2019ToolStripMenuItem.Visible = false;
                tableOfSelectedValues2021ToolStripMenuItem.Visible = false;
                evaluateEN50160ComplianceToolStripMenuItem.Visible = false;
                calculateEnergyToolStripMenuItem.Visible = false;

                createReportToolStripMenuItem.Visible = isReport;
                openReportSettingToolStripMenuItem.Visible = isReport;
                openReportWizardToolStripMenuItem.Visible = isReport;
                openConversationToolStripMenuItem.Visible = isCOM;
                exportSettingToolStripMenuItem.Visible = isExport;
                openExportSettingToolStripMenuItem.Visible = isExport;
                applyFilterToolStripMenuItem.Visible = isFilter;
                openFilterSettingToolStripMenuItem.Visible = isFilter;

                toolStripSeparatorReport.Visible = true;
                createNewNodeToolStripMenuItem.Visible = true;
                createNewSettingToolStripMenuItem.Visible = isReport;
                createNewExportSettingToolStripMenuItem.Visible = isExport;
                createNewFilterSettingToolStripMenuItem.Visible = isFilter;
                deleteNodeToolStripMenuItem.Visible = true;
                copyNodeToolStripMenuItem.Visible = true;
                renameToolStripMenuItem.Visible = true;
                importToolStripMenuItem1.Visible = isReport | isExport | isFilter;
                exportToolStripMenuItem.Visible = isReport | isExport | isFilter;
                selRecToolStrip.Visible = isReport;

                // An ID longer than 25 characters marks the node as an individual saved setting.
                // Folder keys such as REPUSER and new folders with a null ID fail this test, so
                // their open and create items stay disabled.
                string nodeID = node.GetValue("ID") as string;
                bool isLastReport = nodeID == "REPLAST";
                if (isReport)
                {
                    // The last-report node is treated as a report even though its ID is short.
                    bool reportNode = (nodeID != null && nodeID.Length > 25) | isLastReport;
                    openReportSettingToolStripMenuItem.Enabled = reportNode;
                    openReportWizardToolStripMenuItem.Enabled = reportNode;
                    createReportToolStripMenuItem.Enabled = reportNode;
                    selRecToolStrip.Font = MainForm.FontStaticMenu;
                    selRecToolStrip.Text = GuiHelper.GetSelectedRecordsStr(SelectedRecords);
                }
                else if (isCOM)
                {
                    openConversationToolStripMenuItem.Enabled = (nodeID != null && nodeID.Length > 25);
                }
                else if (isExport)
                {
                    openExportSettingToolStripMenuItem.Enabled = (nodeID != null && nodeID.Length > 25);
                    // The export-setting submenu is filled from the archives of the currently
                    // selected records, but only when a saved export setting is focused.
                    if (nodeID != null && nodeID.Length > 25)
                    {
                        List<SmpArchiveTypes> typesList;
                        List<bool> countsList;
                        List<ArchDescriptionDB> descriptions;
                        GetArchives(SelectedRecords, out typesList, out countsList, out descriptions);
                        setExportedArchive(exportSettingToolStripMenuItem, SelectedRecords, typesList, countsList);
                    }
                    else
                    {
                        exportSettingToolStripMenuItem.Enabled = false;
                    }
                }
                else if (isFilter)
                {
                    bool CustomSetting = nodeID != null && nodeID.Length > 25;
                    openFilterSettingToolStripMenuItem.Enabled = CustomSetting;
                    applyFilterToolStripMenuItem.Enabled = CustomSetting;
                }
                // The level-1 ancestor is the folder the node belongs to. Default folders are
                // read-only, and a node without such a folder (a root) gets a null ParNodeID, so
                // editing items are disabled in both cases, as they are for the last report.
                TreeListNode parent = GetParentOnLevel(node, 1);
                string ParNodeID = null;
                if (parent != null)
                    ParNodeID = parent.GetValue("ID") as string;
                bool valid = !isLastReport && ParNodeID != "REPDEF" && ParNodeID != "COMDEF" && ParNodeID != "EXPORTDEF" && ParNodeID != "FILTERDEF" && ParNodeID != null;
                deleteNodeToolStripMenuItem.Enabled = valid;
                createNewNodeToolStripMenuItem.Enabled = valid;
                createNewSettingToolStripMenuItem.Enabled = valid;
                createNewExportSettingToolStripMenuItem.Enabled = valid;
                createNewFilterSettingToolStripMenuItem.Enabled = valid;
                // Rename and copy also need Level > 1, so the folders themselves cannot be renamed
                // or copied.
                renameToolStripMenuItem.Enabled = valid & node.Level > 1;
                copyNodeToolStripMenuItem.Enabled = valid & node.Level > 1;
                importToolStripMenuItem1.Enabled = valid;
                // Import and export work on the whole level-1 folder, so their captions name that
                // folder.
                if (parent != null && !isLastReport)
                {
                    string Name = parent.GetDisplayText("Text");
                    importToolStripMenuItem1.Text = string.Format(GlobalTR.Import0Node, Name);
                    exportToolStripMenuItem.Text = string.Format(GlobalTR.Export0Node, Name);
                    exportToolStripMenuItem.Enabled = true;
                }
                else
                {
                    exportToolStripMenuItem.Enabled = false;
                }
                deleteNodeToolStripMenuItem.Text = GlobalTR.DeleteNode;
                return true;
            }
            else
            {
                selRecToolStrip.Visible = false;
                createReportToolStripMenuItem.Visible = false;
                openReportSettingToolStripMenuItem.Visible = false;
                openReportWizardToolStripMenuItem.Visible = false;
                openConversationToolStripMenuItem.Visible = false;
                exportSettingToolStripMenuItem.Visible = false;
                openExportSettingToolStripMenuItem.Visible = false;
                toolStripSeparatorReport.Visible = false;
                openFilterSettingToolStripMenuItem.Visible = false;
                applyFilterToolStripMenuItem.Visible = false;
                createNewNodeToolStripMenuItem.Visible = false;
                createNewSettingToolStripMenuItem.Visible = false;
                createNewExportSettingToolStripMenuItem.Visible = false;
                deleteNodeToolStripMenuItem.Visible = false;
                copyNodeToolStripMenuItem.Visible = false;
                renameToolStripMenuItem.Visible = false;
                importToolStripMenuItem1.Visible = false;
                exportToolStripMenuItem.Visible = false;
                createNewFilterSettingToolStripMenuItem.Visible = false;
                return false;
            }
        }
        /// <summary>
        /// OpenReport is called with both flags false.
        /// </summary>
        private void openReportSettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenReport(ValuesList.FocusedNode, false, false);
        }
        /// <summary>
        /// OpenReport is called with the first flag set.
        /// </summary>
        private void openReportWizardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenReport(ValuesList.FocusedNode, true, false);
        }
        /// <summary>
        /// OpenReport is called with the second flag set.
        /// </summary>
        private void createReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenReport(ValuesList.FocusedNode, false, true);
        }
        private void deleteNodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveQRepNode(false);
        }
        /// <summary>
        /// Adds a folder node whose name the user enters. Nodes in the default folders (REPDEF,
        /// QUANTDEF, COMDEF) are refused. When a leaf is focused, the folder is created beside it,
        /// under the leaf's parent, instead of inside it.
        /// </summary>
        private void createNewNodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UnSelectAllCheckBox();
            TreeListNode selNode = ValuesList.FocusedNode;
            if (selNode != null && selNode.Level > 0)
            {
                TreeListNode level1 = GetParentOnLevel(selNode, 1);
                if (level1 == null) return;
                string id = level1.GetValue("ID") as string;
                if (id == "REPDEF" || id == "QUANTDEF" || id == "COMDEF") return;
                bool isQunNode = id == "QUANTUSER" || id == "QUANTDS";
                string Name = selNode.GetDisplayText("Text");
                TreeListNode parentNode = selNode;
                object data = selNode.GetValue("ID");
                // In quantity folders, a leaf is recognised by an ID stored as a string array.
                // Elsewhere, a node below level 1 with an ID longer than 25 characters is a leaf.
                if (isQunNode)
                {
                    if (data is string[])
                        parentNode = selNode.ParentNode;
                }
                else if (selNode.Level > 1)
                {
                    string text = data as string;
                    if (text != null && text.Length > 25)
                        parentNode = selNode.ParentNode;
                }
                using (AdvancedMessageBox PopUp = new AdvancedMessageBox(GlobalTR.Node, GlobalTR.EnterNameOfNewNode, MessageBoxIcon.Question, Name, false, MessageBoxButtons.OKCancel))
                {
                    // The dialog is given '/' and '|' as ignored characters for the name.
                    PopUp.IgnoredChars = "/|";
                    if (PopUp.ShowDialog(this) == DialogResult.OK)
                        SaveRepQuantNodeChanges(ValuesList.AppendNode(new object[] { PopUp.EditText, null, true, false, !isQunNode }, parentNode));
                }
            }
        }
        /// <summary>
        /// Creates a report setting under the focused folder, seeded with the data of the first
        /// default report. When a saved setting is focused, it copies that setting's name and data
        /// and places the copy beside it. The new node is focused, opened with OpenReport, and then
        /// saved.
        /// </summary>
        private void createNewSettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeListNode selNode = ValuesList.FocusedNode;
            if (selNode != null && selNode.Level > 0)
            {
                TreeListNode level1 = GetParentOnLevel(selNode, 1);
                // Settings cannot be added inside the default report folder.
                if (level1 == null || level1.GetValue("ID") as string == "REPDEF") return;
                string Name = GlobalTR.NewSetting;
                TreeListNode parentNode = selNode;
                string data = RepDEF.Nodes[0].Data;
                if (selNode.Level > 1)
                {
                    string text = selNode.GetValue("ID") as string;
                    if (text != null && text.Length > 25)
                    {
                        parentNode = selNode.ParentNode;
                        Name = selNode.GetDisplayText("Text");
                        data = text;
                    }
                }
                using (AdvancedMessageBox PopUp = new AdvancedMessageBox(GlobalTR.SettingName, GlobalTR.EnterNameOfNewSetting, MessageBoxIcon.Question, Name, false, MessageBoxButtons.OKCancel))
                {
                    PopUp.IgnoredChars = "/|";
                    if (PopUp.ShowDialog(this) == DialogResult.OK)
                    {
                        selNode = ValuesList.AppendNode(new object[] { PopUp.EditText, data, true, false, true }, parentNode);
                        ValuesList.FocusedNode = selNode;
                        OpenReport(selNode, false, false);
                        SaveRepQuantNodeChanges(selNode);
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the Text of the focused node with the name entered and saves the change.
        /// </summary>
        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UnSelectAllCheckBox();
            TreeListNode node = ValuesList.FocusedNode;
            using (AdvancedMessageBox PopUp = new AdvancedMessageBox(GlobalTR.NewName, GlobalTR.EnterNewName + ":", MessageBoxIcon.Question, node.GetDisplayText("Text"), false, MessageBoxButtons.OKCancel))
            {
                PopUp.IgnoredChars = "/|";
                if (PopUp.ShowDialog(this) == DialogResult.OK)
                {
                    node.SetValue("Text", PopUp.EditText);
                    SaveRepQuantNodeChanges(node);
                }
            }
        }
        /// <summary>
        /// Writes the focused node's whole level-1 folder to a file the user picks. The root ID
        /// chooses both the file filter and the save routine. Any root other than QUANT, COM,
        /// EXPORT or FILTER is saved as report configurations.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UnSelectAllCheckBox();
            TreeListNode node = ValuesList.FocusedNode;
            if (node == null) return;
            TreeListNode rLevel1 = GetParentOnLevel(node, 1);
            if (rLevel1 == null) return;
            int DTN;
            string fStr, ID = node.RootNode.GetValue("ID") as string;
            switch (ID)
            {
                case "QUANT":
                    DTN = 1;
                    fStr = ExtFilter.QuantityTree;
                    break;
                case "COM":
                    DTN = 2;
                    fStr = ExtFilter.Bookmarks;
                    break;
                case "EXPORT":
                    DTN = 3;
                    fStr = ExtFilter.ExportSettings;
                    break;
                case "FILTER":
                    DTN = 4;
                    fStr = ExtFilter.FilterSettings;
                    break;
                default:
                    DTN = 0;
                    fStr = ExtFilter.ReportConfigs;
                    break;
            }
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = fStr;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // FileMode.Create overwrites an existing file at the chosen path.
                    FileStream stream = new FileStream(dialog.FileName, FileMode.Create);
                    switch (DTN)
                    {
                        case 1:
                            GetQuantNode(rLevel1).SaveQuantNode(stream);
                            break;
                        case 2:
                            GetRepNode(rLevel1).SaveCommNode(stream);
                            break;
                        case 3:
                            GetRepNode(rLevel1).SaveExportNode(stream);
                            break;
                        case 4:
                            GetRepNode(rLevel1).SaveNodes(stream, "FILTER");
                            break;
                        default:
                            GetRepNode(rLevel1).SaveReportNode(stream);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Loads a settings tree from a file and appends it under the focused node's level-1
        /// folder. It then asks whether the old nodes should be cleared. Yes deletes the old nodes
        /// and saves, No keeps old and new nodes and saves, and Cancel removes what was just
        /// imported without saving.
        /// </summary>
        private void importToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            UnSelectAllCheckBox();
            TreeListNode node = ValuesList.FocusedNode;
            if (node == null) return;
            TreeListNode rLevel1 = GetParentOnLevel(node, 1);
            if (rLevel1 == null) return;
            int DTN;
            string fStr, ID = node.RootNode.GetValue("ID") as string;
            switch (ID)
            {
                case "QUANT":
                    DTN = 1;
                    fStr = ExtFilter.QuantityTree;
                    break;
                case "COM":
                    DTN = 2;
                    fStr = ExtFilter.Bookmarks;
                    break;
                case "EXPORT":
                    DTN = 3;
                    fStr = ExtFilter.ExportSettings;
                    break;
                case "FILTER":
                    DTN = 4;
                    fStr = ExtFilter.FilterSettings;
                    break;
                default:
                    DTN = 0;
                    fStr = ExtFilter.ReportConfigs;
                    break;
            }
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = fStr;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    FileStream stream = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    SettingTreeNode root; switch (DTN)
                    {
                        case 1:
                            root = SettingTreeNode.LoadQuantNodes(stream);
                            break;
                        case 2:
                            root = SettingTreeNode.LoadCommNodes(stream);
                            break;
                        case 3:
                            root = SettingTreeNode.LoadExportNodes(stream);
                            break;
                        case 4:
                            root = SettingTreeNode.LoadNodes(stream, "FILTER");
                            break;
                        default:
                            root = SettingTreeNode.LoadReportNodes(stream);
                            break;
                    }
                    if (root != null)
                    {
                        // Count holds the number of old children. The Yes and Cancel branches
                        // depend on the imported nodes being added after these.
                        int Count = rLevel1.Nodes.Count;
                        ValuesList.BeginUpdate();
                        if (DTN == 1)
                            SetQuantNodes(root, rLevel1, ValuesList, true);
                        else
                            SetRepNodes(root, rLevel1, ValuesList);
                        rLevel1.Expanded = true;
                        rLevel1.RootNode.Expanded = true;
                        // The update is ended and begun again so the imported nodes are drawn
                        // while the question is shown.
                        ValuesList.EndUpdate();
                        ValuesList.BeginUpdate();
                        DialogResult res = AdvancedMessageBox.Show(this, GlobalTR.ClearOldNodes, GlobalTR.Question, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        if (res == DialogResult.Yes)
                        {
                            // Deleting at index 0 Count times removes exactly the old nodes.
                            // Example: 3 old and 2 imported nodes leave the 2 imported ones.
                            for (int i = 0; i < Count; i++)
                                ValuesList.DeleteNode(rLevel1.Nodes[0]);
                            SaveRepQuantNodeChangesN1(rLevel1);
                        }
                        else if (res == DialogResult.No)
                        {
                            SaveRepQuantNodeChangesN1(rLevel1);
                        }
                        else
                        {
                            // Cancel removes the nodes from index Count onward. Example: with 3
                            // old and 2 new, index 3 is deleted twice.
                            int nCount = rLevel1.Nodes.Count - Count;
                            for (int i = 0; i < nCount; i++)
                                ValuesList.DeleteNode(rLevel1.Nodes[Count]);
                        }
                        ValuesList.EndUpdate();
                    }
                }
            }
        }
        /// <summary>
        /// Duplicates a node below level 1, renames the copy as the user enters, and moves it
        /// directly after the original. The change is saved through the original node.
        /// </summary>
        private void copyNodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UnSelectAllCheckBox();
            TreeListNode node = ValuesList.FocusedNode;
            if (node == null || node.Level <= 1) return;
            using (AdvancedMessageBox PopUp = new AdvancedMessageBox(GlobalTR.NewName, GlobalTR.EnterNewName + ":", MessageBoxIcon.Question, node.GetDisplayText("Text"), false, MessageBoxButtons.OKCancel))
            {
                PopUp.IgnoredChars = "/|";
                if (PopUp.ShowDialog(this) == DialogResult.OK)
                {
                    ValuesList.BeginUpdate();
                    TreeListNode Nnode = CopyNode(node, node.ParentNode);
                    Nnode.SetValue("Text", PopUp.EditText);
                    ValuesList.SetNodeIndex(Nnode, ValuesList.GetNodeIndex(node) + 1);
                    ValuesList.EndUpdate();
                    SaveRepQuantNodeChanges(node);
                }
            }
        }
        /// <summary>
        /// Marks the data source as changed and writes repNode.Nodes[3], the data-source folder
        /// added fourth in AddReportTree, to the "Reports.RepCfgs" setting. Errors go to CatchSQL.
        /// </summary>
        private void SaveReportNodeDS()
        {
            try
            {
                MainForm.dataSource.SetUnsavedChange();
                if (repNode != null)
                    GetRepNode(repNode.Nodes[3]).SaveReportNode(MainForm.dataSource.SaveSetting<ENVISSettings>("Reports.RepCfgs", null, null));
            }
            catch (Exception ex) { mainForm.CatchSQL(ex, null); };
        }
        /// <summary>
        /// Writes repNode.Nodes[2], the user folder, to User.RepCfgs two directories above
        /// Application.LocalUserAppDataPath. This is the same file AddReportTree reads. Errors are
        /// only logged.
        /// </summary>
        private void SaveReportNodeUser()
        {
            try
            {
                if (repNode != null)
                {
                    string FileName = System.IO.Directory.GetParent(Application.LocalUserAppDataPath).Parent.FullName + "\\User.RepCfgs";
                    GetRepNode(repNode.Nodes[2]).SaveReportNode(new FileStream(FileName, FileMode.Create));
                }
            }
            catch (Exception e) { log.Error(e.Message, e); };
        }
        /// <summary>
        /// Loads the default report tree into RepDEF from the embedded DefaultReport resource. On
        /// failure the error is logged and RepDEF is left as it was.
        /// </summary>
        private void InitRepDefaultTree()
        {
            try
            {
                RepDEF = ENVIS.Model.SettingTreeNode.LoadReportNodes(new MemoryStream(QUADETOR.GUILib.Properties.Resources.DefaultReport));
            }
            catch (Exception e) { log.Error("Cant' read report settings", e); }
        }
        /// <summary>
        /// Builds the report branch: a last-report entry, then the default, user and data-source
        /// folders. Each folder is filled by SetRepNodes, and the save methods index the folders by
        /// this order. Offline exceptions from the data source are rethrown; any other error is
        /// only logged.
        /// </summary>
        private void AddReportTree()
        {
            SettingTreeNode childnodesUser = null;
            SettingTreeNode childnodesDS = null;
            try
            {
                // The user file is optional; when it is missing, childnodesUser stays null.
                string fileName = System.IO.Directory.GetParent(Application.LocalUserAppDataPath).Parent.FullName + "\\User.RepCfgs";
                if (File.Exists(fileName))
                    childnodesUser = SettingTreeNode.LoadReportNodes(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read));
            }
            catch (Exception e) { log.Error("Cant' read report settings", e); }
            try
            {
                childnodesDS = SettingTreeNode.LoadReportNodes(MainForm.dataSource.LoadSetting<ENVISSettings>("Reports.RepCfgs", out _, false, null));
                // RepDEF's first five children get localized names here. This sits in the
                // data-source try block, so a failed load skips the renaming, and RepDEF must
                // already hold at least five nodes.
                RepDEF.Nodes[0].Name = GlobalTR.Full;
                RepDEF.Nodes[1].Name = GlobalTR.ArchiveOverview;
                RepDEF.Nodes[2].Name = GlobalTR.Statistics;
                RepDEF.Nodes[3].Name = GlobalTR.ComplianceReport;
                RepDEF.Nodes[4].Name = GlobalTR.EnergyConsumption;
            }
            catch (Exception e) { if (UniDataStoreDB.IsOfflineEx(e)) throw; log.Error("Cant' read report settings", e); }
            try
            {
                repNode = ValuesList.AppendNode(new object[] { GlobalTR.Reports, "REP", true, false, true }, null);
                ValuesList.AppendNode(new object[] { GlobalTR.LastReport, "REPLAST", true, false, true }, repNode);
                TreeListNode repoFolder = ValuesList.AppendNode(new object[] { GlobalTR.Default, "REPDEF", true, false, true }, repNode);
                SetRepNodes(RepDEF, repoFolder, ValuesList);
                repoFolder = ValuesList.AppendNode(new object[] { GlobalTR.User_DEFINED, "REPUSER", true, false, true }, repNode);
                SetRepNodes(childnodesUser, repoFolder, ValuesList);
                // The data-source folder caption adds the source text only when there is one.
                string DisplayedStr = string.IsNullOrEmpty(mainForm.SourceText) ? GlobalTR.DataSource : GlobalTR.DataSource + " - " + mainForm.SourceText;
                repoFolder = ValuesList.AppendNode(new object[] { DisplayedStr, "REPDS", true, false, true }, repNode);
                SetRepNodes(childnodesDS, repoFolder, ValuesList);
            }
            catch (Exception e) { if (UniDataStoreDB.IsOfflineEx(e)) throw; log.Error("Cant' set report settings treelist", e); }
        }
    }
}
