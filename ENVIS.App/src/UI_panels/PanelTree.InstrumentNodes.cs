/*
 * Manages the instrument tree's behaviour: deleting selected nodes, finding the data object behind
 * a node, highlighting and hover details, importing files, and building child nodes when a node is
 * expanded. Each node keeps its data object in the "Objekt" column and may keep extra data in Tag,
 * such as an ObjectInfo, a year or month number, or a DateRange. Expanding a node in View 1 builds
 * a tree of object, then years, then months, then weeks. Each level reads the Tag values the
 * previous level stored. Archive imports run one file per Windows Forms timer tick, and CSV
 * imports go through a separate dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Globalization;
using DevExpress.XtraEditors;
using DevExpress.Xpo;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraBars.FluentDesignSystem;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars.Docking;


using QUADETOR.GUILib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using ENVIS.Facade;
using ENVIS.Model;
using ENVIS.Business;
using Resources;
using log4net;

namespace ENVIS.App.UI_panels
{
    public partial class PanelTree : XtraUserControl
    {
        /// <summary>
        /// Copies the selection into a list. Each node with a hidden descendant is replaced by its
        /// visible direct children, then the list is sorted and adjacent duplicates are dropped.
        /// One remaining node is passed to DeleteNode with true and gets no prompt here. Several
        /// nodes are confirmed once with a message box and each is deleted with false.
        /// </summary>
        public void DeleteSelectedNodes()
        {
            if (InstrumentList.Selection.Count > 0)
            {
                // A copy is needed because the multi-delete loop removes nodes from
                // InstrumentList.Selection, and enumerating a collection while it changes would
                // fail.
                List<TreeListNode> deleteNodes = new List<TreeListNode>();
                foreach (TreeListNode node in InstrumentList.Selection)
                {
                    deleteNodes.Add(node);
                }

                //Rozšíření seznamu pro smazání o chybějící node...
                for (int i = 0; i < deleteNodes.Count; i++)
                    if (!IsAllChildVisible(deleteNodes[i]))
                    {
                        // Example: a selected node A has children B (visible) and C (hidden). A is
                        // replaced by B, and i-- makes the loop re-check B in A's slot, so the
                        // expansion continues down through deeper levels. If A has no visible
                        // child at all, it is just removed.
                        deleteNodes.InsertRange(i + 1, GetChildVisible(deleteNodes[i]));
                        deleteNodes.RemoveAt(i);
                        i--;
                    }

                // Sorting by SortById puts equal entries next to each other, so the following pass
                // only has to compare neighbours.
                deleteNodes.Sort(new Comparison<TreeListNode>(SortById));

                // A node can appear twice when it was selected directly and also came in by
                // expanding its parent. The second copy would otherwise be deleted again.
                for (int i = 0; i < deleteNodes.Count - 1; i++)
                    if (deleteNodes[i] == deleteNodes[i + 1])
                    {
                        deleteNodes.RemoveAt(i);
                        i--;
                    }

                if (deleteNodes.Count > 0)
                {
                    if (deleteNodes.Count == 1)
                    {
                        DeleteNode(deleteNodes[0], true);
                        this.Focus();
                    }
                    else
                    {
                        if (AdvancedMessageBox.Show(this,
                                                    string.Format(GlobalTR.AreYouSureYouWantToDelete0,
                                                                  GlobalTR.AllSelectedItems), "",
                                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning,
                                                    MessageBoxDefaultButton.Button2) == DialogResult.OK)
                        {
                            mainForm.dockManager1.BeginUpdate();

                            foreach (TreeListNode node in deleteNodes)
                            {
                                // Skips entries that no longer belong to InstrumentList, such as
                                // nodes that went away together with an ancestor deleted earlier
                                // in this loop.
                                if (InstrumentList == node.TreeList)
                                {
                                    DeleteNode(node, false);
                                    InstrumentList.Selection.Remove(node);
                                }
                            }

                            mainForm.dockManager1.EndUpdate();
                            this.Focus();
                        }
                    }
                }
            }
        }

        //Vrátí pravdu, pokud jsou všichni následuící node viditelní
        private bool IsAllChildVisible(TreeListNode node)
        {
            // Checks every descendant depth-first, not only direct children. A leaf or a null node
            // counts as fully visible.
            if (node == null)
                return true;

            foreach (TreeListNode childNode in node.Nodes)
            {
                if (!childNode.Visible || !IsAllChildVisible(childNode))
                    return false;
            }

            return true;
        }

        //Vrátí pole Node - všechny viditelné přímo následuící node
        private TreeListNode[] GetChildVisible(TreeListNode node)
        {
            // Returns only direct visible children. When none are visible, the array is empty, so
            // the caller's InsertRange adds nothing and the node simply drops out.
            if (node == null)
                return null;

            List<TreeListNode> nodes = new List<TreeListNode>();
            foreach (TreeListNode childNode in node.Nodes)
            {
                if (childNode.Visible)
                    nodes.Add(childNode);
            }

            return nodes.ToArray();
        }

        /// <summary>
        /// Deletes a node and then walks up to the root, pruning ancestors left without content. At
        /// the root level (Level 0) an ancestor is removed only when it has no children at all.
        /// Below the root, an ancestor is removed only when it has neither leaf children nor
        /// children that have their own children.
        /// </summary>
        private void RemoveNode(TreeListNode delNode)
        {
            TreeListNode activeNode = delNode;

            int child = 0;
            int childWithChild = 0;

            // The parent is taken before deleting activeNode, because the walk up the tree starts
            // from it.
            delNode = delNode.ParentNode;

            InstrumentList.DeleteNode(activeNode);

            while (delNode != null)
            {
                childWithChild = 0;
                child = 0;
                // Every child lands in exactly one of the two counters, so both being zero means
                // delNode has no children left.
                foreach (TreeListNode node in delNode.Nodes)
                {
                    if (node.Nodes.Count > 0)
                        childWithChild++;

                    if (node.Nodes.Count == 0)
                        child++;
                }

                // The next ancestor is read before delNode may be deleted. Example: deleting the
                // last leaf under a month removes the month, then its year is checked next, and so
                // on up to the root.
                activeNode = delNode.ParentNode;

                if (delNode.Level == 0)
                {
                    if (childWithChild == 0 && child == 0)
                        InstrumentList.DeleteNode(delNode);
                }
                else
                {
                    if (childWithChild == 0 && child == 0)
                        InstrumentList.DeleteNode(delNode);
                }

                delNode = activeNode;
            }
        }

        public static SmpIdentifyDB getIdentifyFromTree(TreeListNode node)
        {
            // A measurement node resolves to the identify object it belongs to, and an identify
            // node resolves to itself. Object and date nodes give null.
            if (node == null)
                return null;

            object objekt = node.GetValue("Objekt");
            if (objekt is SmpMeasNameDB)
            {
                return ((SmpMeasNameDB)objekt).identifyDB;
            }
            else if (objekt is SmpIdentifyDB)
            {
                return ((SmpIdentifyDB)objekt);
            }
            return null;
        }

        public static SmpMeasNameDB getMeasNameFromTree(TreeListNode node)
        {
            if (node == null)
                return null;

            // Only measurement nodes return a value; every other kind of node gives null.
            object objekt = node.GetValue("Objekt");
            if (objekt is SmpMeasNameDB)
            {
                return (SmpMeasNameDB)objekt;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Joins display texts from node up to the first ancestor whose Level is below MaxLevel.
        /// Example: "Mar" at level 2 under "2023" under "Obj", separator "/": MaxLevel 0 gives
        /// "Obj/2023/Mar", MaxLevel 1 gives "2023/Mar". A node already below MaxLevel gives an
        /// empty string.
        /// </summary>
        private string GetFullPath(TreeListNode node, object ColumnID, string separator, int MaxLevel)
        {
            if (node == null) return null;
            string result = "";
            do
            {
                if (node.Level < MaxLevel) break;
                result = node.GetDisplayText(ColumnID) + (result == "" ? "" : separator + result);
                node = node.ParentNode;
            } while (node != null);
            return result;
        }

        private void treeList1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TreeListNode hitNode = InstrumentList.CalcHitInfo(e.Location).Node;
            // Only non-left buttons are handled here. Left clicks keep the TreeList's normal
            // selection behaviour.
            if (hitNode != null && e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                InstrumentList.FocusedNode = hitNode;
                if (!hitNode.Selected)
                {
                    // With at most one node selected, the click replaces the selection. With
                    // several selected, the hit node is added and the existing multi-selection is
                    // kept.
                    if (InstrumentList.Selection.Count <= 1)
                        InstrumentList.Selection.Clear();
                    InstrumentList.Selection.Add(hitNode);
                }
            }
        }

        private void treeList1_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // Compares the cell's data object by reference with the measurement selected in the
            // data navigation panel.
            object node = e.Node.GetValue(colObjekt);
            SmpMeasNameDB selectedNode = mainForm.panelDataNavig.MeasureSelected;
            if (selectedNode != null)
            {
                if (node == selectedNode)
                {
                    // The selected measurement's own row gets the stronger tint (alpha 100).
                    e.Appearance.BackColor = Color.FromArgb(100, 100, 255, 100);
                    e.Appearance.BackColor2 = Color.FromArgb(100, 100, 255, 100);
                }
                else if (selectedNode != null && IsParentNode(e.Node, selectedNode))
                {
                    // Rows whose subtree contains the selected measurement get the same green at
                    // half the alpha (50), which marks the path down to it.
                    e.Appearance.BackColor = Color.FromArgb(50, 100, 255, 100);
                    e.Appearance.BackColor2 = Color.FromArgb(50, 100, 255, 100);
                }
            }

            // Objects are drawn bold and identify rows italic, using fonts prepared in
            // InstrumentList_FontChanged.
            if (node is SmpObjectDB)
            {
                e.Appearance.Font = fntB;
            }
            else if (node is SmpIdentifyDB)
            {
                e.Appearance.Font = fntI;
            }


        }

        private void InstrumentList_FontChanged(object sender, EventArgs e)
        {
            // The fonts are rebuilt whenever the list font changes, so the custom-drawn bold and
            // italic cells keep the same face and size as the rest of the list.
            fntB = new Font(InstrumentList.Font, FontStyle.Bold);
            fntI = new Font(InstrumentList.Font, FontStyle.Italic);
        }

        private bool IsParentNode(TreeListNode parentNode, TreeListNode child)
        {
            // Walks up from child through its ancestors. Returns true as soon as one of them is
            // parentNode, and false once the top is passed.
            if (child == null)
                return false;
            else if (child.ParentNode == parentNode)
                return true;
            else
                return IsParentNode(parentNode, child.ParentNode);
        }

        private bool IsParentNode(TreeListNode parentNode, object childData)
        {
            // Searches the whole subtree depth-first, comparing each node's colObjekt value by
            // reference with childData. This runs for every drawn cell that is not the selected
            // measurement.
            foreach (TreeListNode node in parentNode.Nodes)
                if (node[colObjekt] == childData || IsParentNode(node, childData))
                    return true;

            return false;
        }

        private void treeList1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Uses the screen cursor position converted to list coordinates, not e.Location,
                // and compares it with old so repeated events without real movement do nothing.
                Point actual = Cursor.Position;

                Point rel = InstrumentList.PointToClient(actual);

                if (rel.X != old.X || rel.Y != old.Y)
                {
                    // Details show only when the menu option is checked, the main form is active,
                    // and the pointer is not within 27 pixels of the list's right edge.
                    if (showIdentifyDetailsToolStripMenuItem.Checked && mainForm.IsActivated && rel.X < (this.InstrumentList.Width - 27))
                    {
                        TreeListHitInfo hitInfo = InstrumentList.CalcHitInfo(e.Location);
                        if (hitInfo.Node == null)
                        {
                            HideIdent();
                            return;
                        }

                        //Nikam nesahej;)
                        TreeListNode node = hitInfo.Node;
                        SmpIdentifyDB identify = getIdentifyFromTree(node);
                        if (identify != null)
                        {
                            SmpMeasNameDB measName = getMeasNameFromTree(node);
                            UniConfig config = null;

                            // For UniArch identifies, a configuration is looked up with GetConf at
                            // a fixed date. The node's own measurement is tried first, then each
                            // record of the identify in turn until one yields a configuration. The
                            // config stays null for other identifies.
                            if (identify.IsUniArch)
                            {
                                if (measName != null)
                                    config = MainForm.dataSource.DataStore.GetConf(measName, new DateTime(9000, 1, 1), Session.DefaultSession);

                                if (config == null)
                                {
                                    SmpMeasNameDB[] measures = MainForm.dataSource.GetRecords(identify);

                                    if (measures != null)
                                        foreach (SmpMeasNameDB measure in measures)
                                        {
                                            config = MainForm.dataSource.DataStore.GetConf(measure, new DateTime(9000, 1, 1), Session.DefaultSession);
                                            if (config != null)
                                                break;
                                        }
                                }
                            }

                            // The detail panel is filled with the identify, its measurement (null
                            // on an identify node) and any configuration found, then placed 15
                            // pixels right of and below the cursor.
                            identInfo.setIdent(identify, measName, config);

                            identInfo.Location = new Point(actual.X + 15, actual.Y + 15);
                            identInfo.Visible = true;

                            if (!mainForm.IsActivated)
                            {
                                mainForm.Activate();
                            }
                        }
                        else
                        {
                            HideIdent();
                        }
                    }
                    else
                    {
                        HideIdent();
                    }
                }

                // old is updated on every handled move, including moves that hide the panel, so
                // the next event compares against the latest position.
                old = rel;
            }
            catch (Exception ex)
            {
                // Exceptions never leave the mouse handler. CatchSQL decides whether to log,
                // lastErr limits logging to one entry per 10 minutes, and the inner catch swallows
                // anything the handling itself throws.
                try
                {
                    if (mainForm.CatchSQL(ex, null, null, false, true))
                    {
                        if ((DateTime.Now - lastErr).TotalMinutes > 10)
                        {
                            log.Error("Error in treeList1_MouseMove", ex);
                            lastErr = DateTime.Now;
                        }
                    }
                }
                catch { }
            }
        }

        private void HideIdent()
        {
            // The panel is hidden by moving it far off-screen, not by clearing Visible, so its
            // Visible flag stays as it was.
            identInfo.Location = new Point(-1000, -1000);
        }

        private void treeList1_MouseLeave(object sender, EventArgs e)
        {
            HideIdent();
        }

        private void InstrumentList_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (WizardMode) return;
            // Only a double click on a cell selects the focused measurement. Clicks on expand
            // buttons, indicators or empty space are ignored, as is everything in wizard mode.
            if (InstrumentList.CalcHitInfo(e.Location).HitInfoType == HitInfoType.Cell)
                SelectMeasure(InstrumentList.FocusedNode);
        }

        private void treeList1_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            if (WizardMode) return;
            if (e.KeyCode == Keys.Return)
            {
                // The flag records that the measurement was chosen by the Enter key, for code that
                // reads selMeasureByPressEnterKey elsewhere.
                SelectMeasure(InstrumentList.FocusedNode);
                selMeasureByPressEnterKey = true;
            }
            else if (e.KeyCode == Keys.Right)
            {
                // Marking Right as an input key lets the tree receive it in KeyDown instead of the
                // form treating it as a navigation key.
                e.IsInputKey = true;
            }
        }

        public void Import(List<string> selection)
        {
            string infoStr = "";

            if (MainForm.dataSource is DBDataSource)
            {
                // For a database source, the dialog shows the server and database names. Other
                // sources get an empty info string.
                infoStr = GlobalTR.Database + ":\n" + ServiceFacade.instance.getDbInformation().serverName + "\\";
                infoStr += ServiceFacade.instance.getDbInformation().databaseName;
            }


            string objektId = null;
            string measurementId = null;

            if (InstrumentList.FocusedNode != null)
            {
                // Preselects a target for the dialog. A measurement gives both its object id and
                // its measurement name, while an identify or object node gives only the object id.
                IInstrumentList ii = InstrumentList.FocusedNode.GetValue("Objekt") as IInstrumentList;
                if (ii is SmpMeasNameDB)
                {
                    measurementId = (ii as SmpMeasNameDB).measName;
                    objektId = (ii as SmpMeasNameDB).identifyDB.objekt.objekt;
                }
                else if (ii is SmpIdentifyDB)
                {
                    objektId = (ii as SmpIdentifyDB).objekt.objekt;
                }
                else if (ii is SmpObjectDB)
                {
                    objektId = (ii as SmpObjectDB).objekt;
                }
            }

            string Filter = ExtFilter.Cea + "|" + ExtFilter.Txt + "|" + ExtFilter.CSV + "|" + ExtName.AllSupported + " (*.cea,*.txt,*.csv)|*.cea;*.txt;*.csv|" + ExtFilter.All;
            //V seznamu souborů povolovat jen vybrané typy .cea, .txt, .csv...

            OpenFileForm ff = new OpenFileForm(infoStr, objektId, measurementId, Filter, (selection != null && selection.Count > 0) ? 0 : -1);
            // The dialog's import button is handled by simpleButton1_Click, which finds this
            // dialog through the button's form.
            ff.sbImport.Click += this.simpleButton1_Click;
            if (selection != null && selection.Count > 0)
            {
                // Passed-in files are set only once the form is shown, so SetSelectedFiles runs on
                // a fully created dialog. The constructor also receives 0 instead of -1 in this
                // case.
                ff.Shown += delegate
                {
                    ff.SetSelectedFiles(selection);
                };
            }
            ff.ShowDialog(this);
            ff.Dispose();

            // After the dialog closes, the instrument list is reloaded, and the group tree too
            // when groups are enabled, so imported data appears.
            Zobraz_pristroje(false);

            if (mainForm.isGroups)
                mainForm.panelGroupTree.UpdateTree();
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // Works only when the sender is a control inside an OpenFileForm with a non-null file
            // list. Otherwise nothing happens.
            Control ctl = sender as Control;
            OpenFileForm form = null;
            if (ctl != null)
                form = (ctl.FindForm() as OpenFileForm);

            if (form != null && form.files != null)
            {
                SmpNotebook userSelect = form.userNotebook;

                List<string> importCsv = new List<string>();
                List<string> importArch = new List<string>();
                List<SmpNotebook> archBooks = new List<SmpNotebook>();
                bool ugoImport = form.ImportUG;

                foreach (string file in form.files)
                {
                    // The extension is lower-cased, so ".CEA" and ".cea" both count as archives.
                    // Any extension other than .smparch, .zip and .cea goes to the CSV import.
                    string ext = Path.GetExtension(file).ToLower();
                    if (ext == ".smparch"
                        || ext == ".zip"
                        || ext == ".cea")
                    {
                        importArch.Add(file);
                        // Every archive gets the same chosen notebook. The two lists are kept
                        // index-aligned, and importNext consumes them pairwise.
                        archBooks.Add(userSelect);
                    }
                    else
                    {
                        importCsv.Add(file);
                    }
                }
                if (importArch.Count > 0)
                {
                    // The state travels in the timer's Tag. The first archive is imported
                    // synchronously by importNext before the CSV dialog opens, and each later
                    // archive is imported in its own 1 ms tick, so the message loop runs between
                    // files.
                    Timer timer = new Timer();
                    timer.Tag = new object[] { importArch, archBooks, ugoImport };
                    timer.Interval = 1;
                    timer.Tick += timer_Tick;
                    importNext(timer);
                }

                if (importCsv.Count > 0)
                {
                    string userObjId = null;
                    string userMeasName = null;
                    if (userSelect != null)
                    {
                        userObjId = userSelect.objekt;
                        userMeasName = userSelect.measName;
                    }
                    // The CSV dialog gets the notebook's object id and measurement name when a
                    // notebook was chosen, and null for both otherwise.
                    ImportCsvForm importCSV_dlg = new ImportCsvForm(MainForm.dataSource, userObjId, userMeasName, importCsv.ToArray());
                    importCSV_dlg.ShowDialog(this);
                }
            }

        }

        private void timer_Tick(object sender, EventArgs e)
        {
            importNext(sender as Timer);
        }

        /// <summary>
        /// Takes the head of both lists. Example with three archives: the first call imports file
        /// 1, ticks two and three import files 2 and 3, and the fourth call finds the lists empty
        /// and disposes the timer.
        /// </summary>
        private void importNext(Timer timer)
        {
            if (timer == null) return;
            object[] staticData = (timer.Tag as object[]);
            List<string> importArch = staticData[0] as List<string>;
            List<SmpNotebook> archBooks = staticData[1] as List<SmpNotebook>;
            bool ugoImport = (bool)staticData[2];

            // The timer is disabled during an import so no tick can start a second import
            // meanwhile. Only a successful import turns it back on.
            timer.Enabled = false;
            if (importArch != null && importArch.Count > 0 && archBooks != null && archBooks.Count > 0)
            {
                if (MainForm.dataSource.Import(importArch[0], archBooks[0], ugoImport))
                {
                    timer.Enabled = true;
                    mainForm.RecentFiles.AddRecentFile(importArch[0]);
                }
                else
                {
                    // On a failed import, the timer is disposed before the error box is shown. No
                    // further tick runs, so the remaining files are not imported.
                    timer.Dispose();
                    AdvancedMessageBox.Show(this, GlobalTR.WhenImportingAnErrorOccurred, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
                // The head entries are removed after both success and failure, keeping the file
                // list and notebook list aligned.
                importArch.RemoveAt(0);
                archBooks.RemoveAt(0);
            }
            else
            {
                timer.Dispose();
            }
        }

        private void treeList1_BeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            // nezobrazovat expand pro prvky v prvním Tabu
            if (View == 0 || View == 3)
                return;

            // BeginUpdate and BeginSort are paired with EndSort and EndUpdate in finally, so the
            // list is not left locked even when building children throws.
            try
            {
                InstrumentList.BeginUpdate();
                InstrumentList.BeginSort();

                // While children are built, the list is disabled and shows a wait cursor.
                // Invalidate repaints it in that state first. The re-enable step runs in finally,
                // so an exception does not skip it.
                if (AutoInvalidate)
                {
                    //Pause before redraw...
                    InstrumentList.Enabled = false;
                    InstrumentList.Cursor = Cursors.WaitCursor;
                    InstrumentList.Invalidate();
                }

                // In View 1, the level of the expanded node picks the builder: level 0 objects get
                // measurements and years, level 1 years get months, and level 2 months get weeks.
                // Deeper levels build nothing.
                if (View == 1)
                {
                    if (e.Node.Level == 0)
                        createObjectNode(e.Node.GetValue("Objekt") as SmpObjectDB, e.Node);
                    else if (e.Node.Level == 1)
                        createMonthsNode(e.Node);
                    else if (e.Node.Level == 2)
                        createWeeksNode(e.Node);
                }
                else if (View == 2)
                {
                    SetRangesNodeView3(e.Node);
                }
            }
            catch (Exception ex)
            {
                // Errors while building are only passed to CatchSQL without rethrowing, so the
                // node still expands with whatever children were added.
                mainForm.CatchSQL(ex, null, null, false, false);
            }
            finally
            {
                if (AutoInvalidate)
                {
                    InstrumentList.Cursor = Cursors.Default;
                    InstrumentList.Enabled = true;
                }
                this.InstrumentList.EndSort();
                this.InstrumentList.EndUpdate();
            }
        }

        private void SetRangesNodeView3(TreeListNode parentNode)
        {
            // Only relabels existing children. Nodes without a measurement object are left
            // unchanged.
            IDataSource DS = MainForm.dataSource;
            foreach (TreeListNode node in parentNode.Nodes)
            {
                SmpMeasNameDB measure = node.GetValue("Objekt") as SmpMeasNameDB;

                if (measure != null)
                {
                    QUADETOR.Types.DateRange range = null;
                    SmpIdentifyDB identify = measure.identifyDB;

                    // range starts as null and is combined across every archive type of the
                    // identify using the DateRange + operator. With no archive listed, it stays
                    // null.
                    foreach (var arch in ArchDescriptionDB.GetArchiveList(identify))
                    {
                        range += DS.GetDateRange(measure, arch, DS.DefaultSession);
                    }

                    // With a range, the label has two lines: the formatted range, then the
                    // measurement name with its identify. Without one, only the second line is
                    // shown.
                    node.SetValue("Name", ((range == null) ?
                                    measure.measName + " [" + identify.ToString() + "]" :
                                    range.ToString("dd.MM.yyyy HH:mm", true, " - ") + "\r\n" + measure.measName + " [" + identify.ToString() + "]"));
                    // Tag receives the combined range, which may be null.
                    node.Tag = range;
                }
            }
        }

        private void AddRecords(TreeListNode parentNode, ObjectInfo info, DateRange range)
        {
            // Adds the measurements GetRecords returns for this object and date range as leaf rows
            // under parentNode.
            SmpMeasNameDB[] recordset = GetRecords(info, range);
            if (recordset.Length > 0)
            {
                foreach (SmpMeasNameDB measure in recordset)
                {
                    string name = measure.measName + " [" + measure.identifyDB.ToString() + "]";
                    string ident = parentNode.GetValue("Ident") as string;
                    // The Ident column extends the parent's Ident. Example: a parent Ident "P" and
                    // a measurement "M1" with device type D, props type T and number 5 give
                    // "PM1D,T,5,". A parent without an Ident gives null.
                    if (string.IsNullOrEmpty(ident))
                        ident = null;
                    else
                        ident += measure.measName + measure.identifyDB.DeviceTypeDB.ToString() + ","
                              + measure.identifyDB.PropsTypeDB.ToString() + "," + measure.identifyDB.DeviceNo.ToString() + ",";
                    parentNode.TreeList.AppendNode(new object[] { name, measure, ident, measure.Alias }, parentNode);
                }
            }
        }

        private void createWeeksNode(TreeListNode parentNode)
        {
            // Needs the month in Tag, the year in the parent's Tag and the ObjectInfo in the
            // grandparent's Tag, exactly as createMonthsNode and createObjectNode store them. Any
            // other node is ignored.
            if (parentNode.Level == 2 && parentNode.ParentNode.ParentNode.Tag is ObjectInfo
                                      && parentNode.Tag is int && parentNode.ParentNode.Tag is int)
            {
                // Clearing first lets a repeated expand rebuild the children instead of adding
                // them twice.
                parentNode.Nodes.Clear();

                int year = (int)parentNode.ParentNode.Tag;
                int month = (int)parentNode.Tag;
                ObjectInfo info = parentNode.ParentNode.ParentNode.Tag as ObjectInfo;
                TreeListNode node = null;
                CultureInfo culture = CultureInfo.CurrentCulture;

                DateTime gBegin, gEnd, gMin;
                gBegin = new DateTime(year, month, 1);
                // December of the largest DateTime year ends at DateTime.MaxValue, because
                // AddMonths(1) would overflow there.
                gEnd = (year >= DateTime.MaxValue.Year && month == 12) ? DateTime.MaxValue : gBegin.AddMonths(1);

                // The whole month's measurements are listed directly under the month node, before
                // the week nodes.
                AddRecords(parentNode, info, new DateRange(gBegin.ToUniversalTime(), gEnd.ToUniversalTime()));

                DayOfWeek firstDayOfWeek = culture.DateTimeFormat.FirstDayOfWeek;

                // Weeks start at the culture's first weekday on or before the 1st, so the first
                // and last weeks can reach into the neighbouring months.
                gEnd = getFirstDayInWeek(new DateTime(year, month, 1), firstDayOfWeek);
                // gMin is seven days before DateTime.MaxValue. A week starting after it ends at
                // MaxValue instead of calling AddWeeks, which would overflow.
                gMin = DateTime.MaxValue.AddDays(-7);

                do
                {
                    gBegin = gEnd;
                    gEnd = (gEnd > gMin) ? DateTime.MaxValue : culture.Calendar.AddWeeks(gEnd, 1);

                    int weekNumber;
                    // Example: January 2025 with Monday as first day, so the first week begins 30
                    // December 2024. Because that is in the previous year, the number is taken
                    // from the week's last second, 5 January, which gives week 1 of 2025.
                    if (year > gBegin.Year) //generuje poslední týden roku (-Seconds)
                        weekNumber = culture.Calendar.GetWeekOfYear(gEnd.AddSeconds(-1), CalendarWeekRule.FirstDay, firstDayOfWeek);
                    else
                        weekNumber = culture.Calendar.GetWeekOfYear(gBegin, CalendarWeekRule.FirstDay, firstDayOfWeek);

                    DateRange dRange = new DateRange(gBegin.ToUniversalTime(), gEnd.ToUniversalTime());

                    // Only weeks for which exist reports data get a node. The Ident column holds
                    // the root node's name followed by the range text.
                    if (exist(info, dRange.DateMin, dRange.DateMax))
                    {
                        string rangeString = (parentNode.RootNode.GetValue("Name") as string) + dRange.ToString();

                        node = parentNode.TreeList.AppendNode(new object[] {
                    weekNumber.ToString() + "." + GlobalTR.Week + "(" + gBegin.ToShortDateString() + ")",
                    null,
                    rangeString }, parentNode);

                        // The week's DateRange is stored in Tag, and its measurements are added
                        // under it.
                        node.Tag = dRange;
                        AddRecords(node, info, dRange);
                    }

                } while ((gEnd != DateTime.MaxValue) && (gEnd.Month == month));

            }
        }

        private void createMonthsNode(TreeListNode parentNode)
        {
            // Needs the year in this node's Tag and the ObjectInfo in the parent's Tag.
            if (parentNode.Level == 1 && parentNode.ParentNode.Tag is ObjectInfo
                                      && parentNode.Tag is int)
            {
                parentNode.Nodes.Clear();

                int year = (int)parentNode.Tag;
                ObjectInfo info = parentNode.ParentNode.Tag as ObjectInfo;
                TreeListNode node = null;

                DateTime gBegin, gEnd;
                // The year's bounds are local midnight dates converted to UTC, and the final year
                // ends at DateTime.MaxValue to avoid overflow.
                gBegin = new DateTime(year, 1, 1).ToUniversalTime();
                gEnd = (year >= DateTime.MaxValue.Year) ? DateTime.MaxValue : new DateTime(year + 1, 1, 1).ToUniversalTime();

                AddRecords(parentNode, info, new DateRange(gBegin, gEnd));

                gEnd = new DateTime(year, 01, 1);
                DevExpress.XtraTreeList.TreeList TL = parentNode.TreeList;

                for (int i = 1; i <= 12; i++)
                {
                    gBegin = gEnd;
                    // Months are walked in local time and converted to UTC only for the exist
                    // check and the record query.
                    gEnd = (year >= DateTime.MaxValue.Year && i == 12) ? DateTime.MaxValue : gEnd.AddMonths(1);

                    if (exist(info, gBegin.ToUniversalTime(), gEnd.ToUniversalTime()))
                    {
                        // A month with data gets a node labelled with the current culture's
                        // abbreviated month name, and its number from 1 to 12 goes into Tag for
                        // createWeeksNode.
                        node = TL.AppendNode(new object[] {
                    gBegin.ToString("MMM"),
                    null, null }, parentNode);

                        node.Tag = i;
                        AddRecords(node, info, new DateRange(gBegin.ToUniversalTime(), gEnd.ToUniversalTime()));
                    }
                }
            }
        }

        private void createObjectNode(SmpObjectDB objekt, TreeListNode parentNode)
        {
            try
            {
                if (objekt == null)
                    return;

                // Clears the object's children so a repeated expand rebuilds them.
                parentNode.Nodes.Clear();
                DevExpress.XtraTreeList.TreeList tList = parentNode.TreeList;

                // An ObjectInfo already stored in Tag is reused, so records, archive types and
                // ranges are queried from the data source only while none is stored.
                ObjectInfo info = parentNode.Tag as ObjectInfo;
                if (info == null)
                {
                    info = new ObjectInfo(objekt);
                    SmpMeasNameDB[] recordset = MainForm.dataSource.GetRecords(objekt);
                    foreach (SmpMeasNameDB measure in recordset)
                    {
                        info.records.Add(measure);

                        ArchDescriptionDB[] alist = ArchDescriptionDB.GetArchiveList(measure.identifyDB);

                        // Each measurement's archive list is merged into info.types through
                        // AddArchiveTypes.
                        AddArchiveTypes(ref info.types, alist);
                    }

                    for (int i = 0; i < info.types.Count; i++)
                    {
                        // An entry with ArchNum 0 is added again at the end and removed from its
                        // old slot, which changes its position in info.types and in the
                        // ArchiveRange list built from it.
                        if (info.types[i].ArchNum == 0)
                        {
                            info.types.Add(info.types[i]);
                            info.types.RemoveAt(i);
                        }
                    }

                    foreach (ArchDescriptionDB ad in info.types)
                    {
                        // Each archive type's date range is stored in the same order as
                        // info.types, and all of them are merged into objectRange.
                        DateRange range = MainForm.dataSource.GetDateRange(objekt, ad, MainForm.dataSource.DefaultSession);
                        info.ArchiveRange.Add(range);
                        info.objectRange += range;
                    }

                    //ulozim datumy v ranges
                    //pruchod pres recordset a vytvor ranges pro vse
                    //z nich dani rozsah archivu
                }

                // Every measurement of the object becomes a direct child, with the Ident column
                // built the same way as in AddRecords.
                foreach (SmpMeasNameDB measure in info.records)
                {
                    string name = measure.measName + " [" + measure.identifyDB.ToString() + "]";
                    string ident = parentNode.GetValue("Ident") as string;
                    if (string.IsNullOrEmpty(ident))
                        ident = null;
                    else
                        ident += measure.measName + measure.identifyDB.DeviceTypeDB.ToString() + ","
                              + measure.identifyDB.PropsTypeDB.ToString() + "," + measure.identifyDB.DeviceNo.ToString() + ",";
                    tList.AppendNode(new object[] { name, measure, ident, measure.Alias }, parentNode);
                }

                // A range still at DateMin == MaxValue or DateMax == MinValue is treated as having
                // no data. No year nodes are added, and because Tag is not set on this path, the
                // next expand rebuilds the ObjectInfo.
                if (info.objectRange.DateMin == DateTime.MaxValue || info.objectRange.DateMax == DateTime.MinValue)
                    return;

                int rangeMin, rangeMax;
                TreeListNode node;

                // Years come from the range in local time. Example: data from November 2021 to
                // February 2023 gives candidate years 2021, 2022 and 2023, each added only if
                // exist finds data in it.
                rangeMin = info.objectRange.DateMin.ToLocalTime().Year;
                rangeMax = info.objectRange.DateMax.ToLocalTime().Year;

                parentNode.Tag = info;

                for (int i = rangeMin; i <= rangeMax; i++)
                {
                    DateTime begin = new DateTime(i, 1, 1).ToUniversalTime();
                    DateTime end = (i >= DateTime.MaxValue.Year) ? DateTime.MaxValue : new DateTime(i + 1, 1, 1).ToUniversalTime();
                    if (exist(info, begin, end))
                    {
                        node = tList.AppendNode(new object[] {
                    i.ToString(),
                    null, null }, parentNode);

                        // The year number goes into Tag, which createMonthsNode needs when this
                        // year node is expanded.
                        node.Tag = i;
                        AddRecords(node, info, new DateRange(begin, end));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error while building the object's children is only logged, leaving whatever
                // nodes were added before it.
                log.Error("Unexpected exception.", ex);
            }
        }
    }
}
