/*
 * Handles rearranging the instrument tree by drag and drop and builds the quantities tree from
 * which graphs are opened. While a node is dragged, the drag-image handler sets the shared curEff
 * field from the kinds of the dragged and target objects. BeforeDragNode stores the old parent in
 * parentNod, so AfterDragNode can move the node back if the user does not confirm. A confirmed
 * drop reparents the model object through EnvisFacade, and MoveObj or MoveRec then ask for a new
 * name until the facade accepts it. Zobraz_Veliciny fills ValuesList with archive nodes, and
 * SelectNewGraf turns the checked nodes into curves and opens a GrafN graph.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using Resources;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Schema;

namespace ENVIS.App.UI_panels
{
    /// <summary>
    /// Panel, který obsahuje seznam osciloskopů a jeho větví(PMA, PQ, La, PM, ILTV ...)
    /// </summary>
    public partial class PanelTree : DevExpress.XtraEditors.XtraUserControl
    {

        /// <summary>
        /// Runs repeatedly while a node is dragged. It starts curEff at Move, and the type checks
        /// below lower it to None for drops the model does not allow.
        /// </summary>
        private void InstrumentList_CalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
        {
            // A Link effect chosen elsewhere is kept as it is, and the drag image is hidden by
            // setting the index to -1.
            if (curEff == DragDropEffects.Link)
            {
                e.ImageIndex = -1;
                return;
            }
            curEff = DragDropEffects.Move;

            // The dragged node travels in the DataObject. If no TreeListNode can be read from it,
            // nothing may be dropped.
            TreeListNode sel = ((DataObject)e.DragArgs.Data).GetData(typeof(TreeListNode)) as TreeListNode;
            if (sel == null)
            {
                curEff = DragDropEffects.None;
                return;
            }
            IInstrumentList selInstr = sel.GetValue("Objekt") as IInstrumentList;

            TreeListNode node = e.Node;
            if (node == null)
            {
                curEff = DragDropEffects.None;
                return;
            }
            // When the hovered row reports one of the two instrument-list images, the drop is
            // treated as going to that row's parent. A parent of null means the tree root, and
            // destInstr is then null.
            if (e.ImageIndex == (int)TreeListImages.InstrumentList || e.ImageIndex == (int)TreeListImages.InstrumentListFaded)
            {
                if (node != null)
                    node = node.ParentNode;
            }
            IInstrumentList destInstr = node == null ? null : node.GetValue("Objekt") as IInstrumentList;
            // An SmpObjectDB may go to the root or under another object, but not under a
            // measurement name or an identify node.
            if (selInstr is SmpObjectDB)
            {
                if (destInstr is SmpMeasNameDB || destInstr is SmpIdentifyDB) curEff = DragDropEffects.None;
            }

            // An SmpIdentifyDB needs a parent that is neither null, a measurement name nor another
            // identify, so in practice only an object can take it.
            if (selInstr is SmpIdentifyDB)
            {
                if (destInstr == null || destInstr is SmpMeasNameDB || destInstr is SmpIdentifyDB) curEff = DragDropEffects.None;
            }
            // A measurement name cannot be dropped on the root or on another measurement name.
            // Under an identify it is allowed only when the checks below find that identify
            // equivalent.
            if (selInstr is SmpMeasNameDB)
            {
                if (destInstr == null || destInstr is SmpMeasNameDB)
                {
                    curEff = DragDropEffects.None;
                    return;
                }
                if (destInstr is SmpIdentifyDB)
                {
                    SmpMeasNameDB sel2 = selInstr as SmpMeasNameDB;
                    SmpIdentifyDB dest = destInstr as SmpIdentifyDB;

                    // The record's identify is cloned and given the target's objekt, then compared
                    // with the target. The drop is refused unless the two are equal once the
                    // object is aligned.
                    SmpIdentifyDB tmp = sel2.identifyDB.Clone(sel2.Session, true);
                    tmp.objekt = dest.objekt;
                    if (!tmp.Equals(dest))
                    {
                        curEff = DragDropEffects.None;
                    }
                }
            }
        }

        /// <summary>
        /// Uložení původního rodiče přesouvaného nodu - pro vrácení přesunu.
        /// </summary>
        private void InstrumentList_BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
            // parentNod is the parent that AfterDragNode restores when the user cancels the move.
            parentNod = e.Node.ParentNode;
            HideIdent();
        }

        /// <summary>
        /// Registers a moved object through AddObject. When the facade returns a different
        /// instance, the name is treated as already used: the user is asked for a new objekt name
        /// and the method calls itself again. The retries end when AddObject returns obj or the
        /// user cancels.
        /// </summary>
        private void MoveObj(SmpObjectDB obj)
        {
            if (EnvisFacade.Instance.AddObject(obj) != obj)
            {

                // The warning shows the object's full path from GetPath in place of the {0}
                // placeholder. The name editor starts with the current objekt.
                string msg = string.Format(GlobalTR.Object0AlreadyExists + "\r\n" + GlobalTR.EnterNewName + ":", obj.GetPath("", 0));
                DialogResult res;
                string newName;
                using (AdvancedMessageBox input = new AdvancedMessageBox(GlobalTR.Warning, msg, MessageBoxIcon.Warning, obj.objekt, false, MessageBoxButtons.OKCancel))
                {
                    res = input.ShowDialog(this);
                    newName = input.EditText;
                }
                if (res == DialogResult.OK)
                {
                    // The entered text replaces objekt as typed, and the next AddObject call
                    // decides whether it is accepted.
                    obj.objekt = newName;
                    MoveObj(obj);
                }
            }
        }

        /// <summary>
        /// Works like MoveObj for measurement records: AddMeasName returning another instance
        /// triggers a rename prompt for measName and another attempt, until it succeeds or the user
        /// cancels.
        /// </summary>
        private void MoveRec(SmpMeasNameDB rec)
        {
            if (EnvisFacade.Instance.AddMeasName(rec) != rec)
            {
                string msg = string.Format(GlobalTR.Object0AlreadyExists + "\r\n" + GlobalTR.EnterNewName + ":", rec.ToString());
                DialogResult res;
                string newName;
                using (AdvancedMessageBox input = new AdvancedMessageBox(GlobalTR.Warning, msg, MessageBoxIcon.Warning, rec.measName, false, MessageBoxButtons.OKCancel))
                {
                    res = input.ShowDialog(this);
                    newName = input.EditText;
                }
                if (res == DialogResult.OK)
                {
                    rec.measName = newName;
                    MoveRec(rec);
                }
            }
        }


        /// <summary>
        /// The tree has already moved the node when this runs. If the user does not confirm,
        /// MoveNode puts it back under parentNod. Otherwise the model object is reparented
        /// according to the types of the moved item and its new parent.
        /// </summary>
        private void InstrumentList_AfterDragNode(object sender, AfterDragNodeEventArgs e)
        {
            if (AdvancedMessageBox.Show(this, GlobalTR.AreYouSureYouWantToMoveNode, GlobalTR.Question, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.OK)
            {
                InstrumentList.MoveNode(e.Node, parentNod);
                return;
            }

            IInstrumentList sel = e.Node == null ? null : e.Node.GetValue("Objekt") as IInstrumentList;

            TreeListNode parent = e.Node.ParentNode;
            IInstrumentList dest = parent == null ? null : parent.GetValue("Objekt") as IInstrumentList;
            // The node landed at the root. Only objects are handled there: Parent becomes null,
            // because dest is null.
            if (dest == null)
            {
                if (sel is SmpObjectDB) { SmpObjectDB obj = sel as SmpObjectDB; obj.Parent = dest as SmpObjectDB; MoveObj(obj); }
            }
            else if (dest is SmpObjectDB)
            {
                if (sel is SmpObjectDB)
                {
                    SmpObjectDB obj = sel as SmpObjectDB;
                    obj.Parent = dest as SmpObjectDB;
                    MoveObj(obj);
                }
                else if (sel is SmpIdentifyDB)
                {
                    // An identify is attached to the target object. If AddIdentify returns another
                    // instance, an equal identify already exists in that branch and only a warning
                    // is shown; no rename is offered.
                    SmpIdentifyDB ident = sel as SmpIdentifyDB;
                    ident.objekt = dest as SmpObjectDB;
                    if (EnvisFacade.Instance.AddIdentify(ident) != ident)
                    {
                        string msg = GlobalTR.SameIdentifyInThisBranchAlreadyExists;
                        AdvancedMessageBox.Show(this, msg, GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                }
                else if (sel is SmpMeasNameDB)
                {
                    SmpMeasNameDB rec = sel as SmpMeasNameDB;
                    // A record moved under an object gets a clone of its identify, bound to the
                    // new object. AddIdentify returns either that clone or an existing matching
                    // identify, and the record then uses whichever came back.
                    SmpIdentifyDB id = rec.identifyDB.Clone(rec.Session, false);
                    id.objekt = dest as SmpObjectDB;
                    id = EnvisFacade.Instance.AddIdentify(id);
                    rec.identifyDB = id;
                    MoveRec(rec);
                }
                else
                    return;
            }
            else if (dest is SmpIdentifyDB && sel is SmpMeasNameDB)
            {
                // A record dropped straight onto an identify takes that identify as it is, then
                // goes through the duplicate-name check in MoveRec.
                SmpIdentifyDB ident = dest as SmpIdentifyDB;
                SmpMeasNameDB rec = sel as SmpMeasNameDB;
                rec.identifyDB = ident;
                MoveRec(rec);
            }

            // Rebuilds the tree so it shows the reparented model, including renames made in
            // MoveObj or MoveRec.
            RefreshInstrumentList();
        }

        /// <summary>
        /// Nastavení editoru jména v nodu (maximální délka textu).
        /// </summary>
        private void InstrumentList_CustomNodeCellEditForEditing(object sender, GetCustomNodeCellEditEventArgs e)
        {

            // The same repository item is shared. It is reset to 100 characters on every call and
            // narrowed to 30 only when it is assigned to the name column.
            repositoryItemTextEdit1.MaxLength = 100;
            if (e.Column == treeListColumnName)
            {
                e.RepositoryItem = repositoryItemTextEdit1;
                repositoryItemTextEdit1.MaxLength = 30;
            }
        }

        private void InstrumentList_Click(object sender, EventArgs e)
        {
            // The time of the last tree click, which repositoryItemTextEdit1_Click compares
            // against the system double-click time.
            lclick = DateTime.Now;
        }

        private void repositoryItemTextEdit1_DoubleClick(object sender, EventArgs e)
        {
            if (WizardMode) return;
            SelectMeasure(InstrumentList.FocusedNode);
        }

        private void repositoryItemTextEdit1_Click(object sender, EventArgs e)
        {
            if (WizardMode) return;

            // A click on the editor soon after a tree click counts as a double click. Example:
            // with DoubleClickTime 500 ms, an editor click 300 ms after the tree click selects the
            // measurement, and one after 700 ms does not.
            if ((int)(DateTime.Now - lclick).TotalMilliseconds <= SystemInformation.DoubleClickTime) SelectMeasure(InstrumentList.FocusedNode);
        }

        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string path = null;
            // The path starts as null, so GetPath can tell whether it is adding the first segment.
            GetPath(e.ClickedItem, ref path);
            log.Debug(String.Format("Item: {0}[{1}]", path, e.ClickedItem == null ? "" : e.ClickedItem.Name));
        }

        /// <summary>
        /// Sestavení cesty k danému menu
        /// </summary>
        private void GetPath(ToolStripItem item, ref string path)
        {
            // Walks up through OwnerItem and puts each parent's text in front. Example: item
            // "Export" owned by "File" gives "File\Export". An item without text adds "---".
            if (item == null) return;

            string txt = item.Text;
            if (string.IsNullOrEmpty(txt)) txt = "---";

            if (path == null)
                path = txt;
            else
                path = txt + "\\" + path;

            GetPath(item.OwnerItem, ref path);
        }

        #region sorting
        private void InstrumentList_CompareNodeValues(object sender, CompareNodeValuesEventArgs e)
        {
            // In descending order the sign of each fixed ordering below is inverted. Pairs the
            // handler does not decide keep the default e.Result.
            bool desc = e.SortOrder == System.Windows.Forms.SortOrder.Descending;

            // Views 0 and 3 sort only by kind: in ascending order an SmpObjectDB node comes before
            // a non-object node. When both or neither are objects, the default comparison stands.
            if (View == 0 || View == 3)
            {
                object obj1 = e.Node1.GetValue(colObjekt);
                object obj2 = e.Node2.GetValue(colObjekt);
                if (obj1 is SmpObjectDB)
                {
                    if (!(obj2 is SmpObjectDB))
                    {
                        e.Result = desc ? 1 : -1;
                        return;
                    }
                }
                else if (obj2 is SmpObjectDB)
                {
                    e.Result = desc ? -1 : 1;
                    return;
                }
            }
            else
            {
                // The other views sort by node Tag, which holds a DateRange, an int or something
                // else.
                object v1 = e.Node1.Tag;
                object v2 = e.Node2.Tag;

                DateRange o1 = v1 as DateRange;
                DateRange o2 = v2 as DateRange;

                if (o1 == null)
                {
                    if ((o2) != null)
                    {
                        // Operator precedence makes this (desc ^ isObject) ? -1 : 1. Example:
                        // ascending and node1 is no object gives 1, so the undated node follows
                        // the dated one; if node1 is an object it gives -1.
                        e.Result = desc ^ e.Node1.GetValue(colObjekt) is SmpObjectDB ? -1 : 1;
                        return;
                    }
                }
                else
                {
                    if (o2 == null)
                    {
                        e.Result = desc ^ e.Node2.GetValue(colObjekt) is SmpObjectDB ? 1 : -1;
                        return;
                    }
                    else
                    {
                        // Two dated nodes are ordered by DateMin, then by DateMax. Identical
                        // ranges keep the default result.
                        int res = o1.DateMin.CompareTo(o2.DateMin);
                        if (res == 0) res = o1.DateMax.CompareTo(o2.DateMax);
                        if (res != 0) e.Result = res;
                        return;
                    }
                }

                // In view 1, int tags are compared numerically, and in ascending order an int tag
                // comes before a non-int one.
                if (View == 1)
                {
                    if (v1 is int)
                    {
                        if (v2 is int) { e.Result = ((int)v1).CompareTo((int)v2); return; }
                        else { e.Result = desc ? 1 : -1; return; }
                    }
                    else
                    {
                        if (v2 is int) { e.Result = desc ? -1 : 1; return; }
                    }
                }
            }
        }
        #endregion

        #region add nodes
        /// <summary>
        /// Fills ValuesList for the record, then applies the chosen profile if one is selected,
        /// expands the nodes and updates the profile buttons.
        /// </summary>
        public void Zobraz_Veliciny(SmpMeasNameDB record)
        {
            Zobraz_Veliciny(ValuesList, record);
            if (ProfileCB.SelectedIndex > -1)
            {
                SetValueProfile(ValuesList, ProfileCB.SelectedItem as ValueProfile);
            }
            ExpandMaxNodes(ValuesList);
            SetProfileButtons();
        }

        /// <summary>
        /// Zaplnění provozních veličin podle zadaného záznamu.
        /// </summary>
        private void Zobraz_Veliciny(TreeList list, SmpMeasNameDB record)
        {
            // Rebuilds the whole list between BeginUpdate and EndUpdate. Identifies with IsUniArch
            // get one node per archive number and a tall list. Others get archive-type nodes
            // filtered by existing data in selRange.
            try
            {
                list.BeginUpdate();
                list.Nodes.Clear();
                TreeListNode node;
                if (record.identifyDB.IsUniArch)
                {
                    ValuesList.Height = splitContainer1.Panel2.Height;

                    ArchDescriptionDB[] archs = ArchDescriptionDB.GetArchiveList(record.identifyDB);
                    // The archive mask has one bit per archive number. Example: ArchNum 3 tests
                    // bit 1UL << 3, which is 8.
                    ulong mask = (ulong)record.identifyDB.Archives;
                    bool condition;
                    bool condition2;
                    SmpArchiveTypes archType;
                    foreach (ArchDescriptionDB arch in archs)
                    {
                        archType = (SmpArchiveTypes)arch.ArchNum;
                        condition = archType == SmpArchiveTypes.PQEvent;
                        node = list.AppendNode(new object[] { arch.Name, arch.ArchNum, true, true, condition }, null);

                        // For these three archive types, BuildSubTreeUni gets typeof(float[]).
                        // SelectNewGraf opens a dock panel for their root nodes, and curves whose
                        // property returns float[] are left out of graphs.
                        condition2 =
                           archType == SmpArchiveTypes.AveragingArchiveDataTask ||
                            archType == SmpArchiveTypes.AbsoluteClock1SecArchiveDataTask ||
                            archType == SmpArchiveTypes.UnenergyVectorArchiveDataTask;

                        bool ex;
                        if (archType == SmpArchiveTypes.PQEvent)
                        {
                            // The PQ event archive builds its children through its own method.
                            ex = BuildSubTreeUniPQEvents(node, record);   // handling for 3PQ outputs
                        }
                        else
                        {
                            ex = BuildSubTreeUni(node, arch.ArchNum, record, condition, condition2 ? typeof(float[]) : null);
                        }
                        node.SetValue("Exist", ex);

                        node.Tag = arch;
                        // display if read from instrument or file
                        if (!ex && ((mask & (1UL << arch.ArchNum)) == 0))
                        {
                            node.Visible = false;
                        }
                    }

                    // Trends node
                    try
                    {
                        // Adds two further nodes for archive numbers 200 and 201. An exception
                        // here is only logged, and the report, communication, export and filter
                        // subtrees are still added.
                        ArchDescriptionDB arch2 = new ArchDescriptionDB(200, record.identifyDB);
                        node = list.AppendNode(new object[] { arch2.Name, arch2.ArchNum, true, true, false }, null);
                        bool ex = BuildSubTreeUni(node, arch2.ArchNum, record);
                        node.SetValue("Exist", ex);
                        node.Tag = arch2;

                        arch2 = new ArchDescriptionDB(201, record.identifyDB);
                        node = list.AppendNode(new object[] { arch2.Name, arch2.ArchNum, true, true, false }, null);
                        ex = BuildSubTreeUni(node, arch2.ArchNum, record);
                        node.SetValue("Exist", ex);
                        node.Tag = arch2;
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }

                    AddQuantTree();
                    AddReportTree();
                    AddComTree();
                    AddExportTree();
                    AddFilterTree();
                    // This ends the IsUniArch branch. The return skips the archive-type listing
                    // below.
                    list.EndUpdate();
                    return;
                }

                // EN50160/IEC61000-4-7 mode - no uni-archives
                ValuesList.Height = ProfileCB.Top + 1;


                ArchDescriptionDB[] archList = ArchDescriptionDB.GetArchiveList(record.identifyDB);
                foreach (ArchDescriptionDB arch in archList)
                {
                    // Whether an archive counts as existing depends on data within selRange for
                    // this record.
                    bool ex = MainForm.dataSource.ExistSomeArchives(record, arch, selRange);
                    string titleID = arch.archType.ToString();
                    // For these two archive types, several archives share a type, so the type text
                    // is followed by the archive number in parentheses.
                    if (arch.archType == typeof(SmpArchiveSMProfileRecDB)
                        || arch.archType == typeof(SmyzArchiveDataDB))
                        titleID += "(" + arch.ArchNum.ToString() + ")";

                    // unselect archives PMA, PQ summary, PQ events, PQ trends, PQ oscilogram
                    bool condition = arch.archType == typeof(SmpArchivePmaxDB);
                    bool condition2 = arch.archType == typeof(SmpArchivePqEventTrendArchiveDB);
                    bool cndtn3 = arch.archType == typeof(SmpArchivePQMainDB);
                    bool cndtn4ss = arch.archType == typeof(SmpArchivePqOscilogramDB);
                    bool cndtn5 = arch.archType == typeof(SmpArchiveHDODB);
                    bool cndtn6 = arch.archType == typeof(SmpArchiveRawDataDB);
                    // Nodes of these six archive types are marked read-only and get no children
                    // below.
                    bool rdonly = condition || condition2 || cndtn3 || cndtn4ss || cndtn5 || cndtn6;

                    node = list.AppendNode(new object[] { arch.Name, titleID, ex, true, rdonly }, null);
                    node.Tag = arch;

                    // Children are built only for existing, not read-only archives that are not
                    // log archives.
                    if (ex)
                    {
                        if (!rdonly && arch.archType != typeof(SmpArchiveLogDB))
                        {
                            if ((arch.archType == typeof(SmpArchivePQEventDB))) // PQ eventy mají třetí úroveň
                            {
                                // The PQ event archive gets fixed children PQ1, PQ2, PQ3 and 3PQ,
                                // each tagged "V", instead of a built subtree.
                                for (int p = 1; p <= 3; p++)
                                {
                                    list.AppendNode(new object[] { "PQ" + p.ToString(), "PQ" + p.ToString(), true, true, false }, node).Tag = "V";
                                }

                                list.AppendNode(new object[] { "3PQ", "3PQ", true, true, false }, node).Tag = "V";
                            }
                            else
                            {
                                BuildSubTree(node, arch, record);
                            }
                        }
                    }
                }

                AddReportTree();
                AddComTree();
                AddFilterTree();
            }
            catch (Exception ex)
            {
                // Failures of the data source end up in CatchSQL, and finally closes the update
                // even when building fails partway.
                mainForm.CatchSQL(ex);
            }
            finally
            {
                list.EndUpdate();
            }
        }
        #endregion

        public void ClearVeliciny()
        {
            ValuesList.BeginUpdate();
            // Removes only top-level nodes whose Tag is an ArchDescriptionDB, so other root nodes
            // stay. ToArray copies them first so the collection is not changed while it is
            // enumerated.
            foreach (var n in ValuesList.Nodes.Where(a => a.Tag is ArchDescriptionDB).ToArray()) n.Remove();
            ValuesList.EndUpdate();
        }

        /// <summary>
        /// Opens a graph from the checked quantities. A given node is first checked, unless its
        /// Exist value is false (then nothing happens) or it is a root that opens a dock panel
        /// instead.
        /// </summary>
        public void SelectNewGraf(bool SetTime, bool multyRec, TreeListNode node, bool CBEMA)
        {
            try
            {
                if (node != null)
                {
                    var parent = node.TreeList;
                    // Nodes whose Exist value is false cannot start a graph.
                    if (!GetNodeValue<bool>("Exist", node)) return;
                    // test, zda strom není zablokován
                    var dsc = node.GetValue("DisableCheck");
                    if (node.Level == 0)
                    {
                        ArchDescriptionDB arch = node.RootNode.Tag as ArchDescriptionDB;
                        // Without an ArchDescriptionDB tag, archtp stays 0, and only DisableCheck
                        // can then lead to the dock panel.
                        SmpArchiveTypes archtp = 0;
                        if (arch != null)
                        {
                            archtp = (SmpArchiveTypes)arch.ArchNum;
                        }
                        if (dsc is bool && (bool)dsc
                            || archtp == SmpArchiveTypes.AveragingArchiveDataTask
                            || archtp == SmpArchiveTypes.AbsoluteClock1SecArchiveDataTask
                            || archtp == SmpArchiveTypes.UnenergyVectorArchiveDataTask)
                        {
                            mainForm.ShowDockPanelByArch(arch);
                            return;
                        }
                    }

                    // Checking the node lets GetCurveDataFromList pick it up with the others.
                    // Nodes with DisableCheck set are left as they are.
                    if (!(dsc is bool && (bool)dsc))
                    {
                        SetNodeCheck(node, System.Windows.Forms.CheckState.Checked);
                    }
                }

                CurveData[] tmp = GetCurveDataFromList(ValuesList, mainForm.panelDataNavig.MeasureSelected);
                CurveData[] data;
                List<string> unavail;
                // With several records, each checked curve becomes a quantity row, the selected
                // quantity rows are added, and GetAllCurves resolves them for every selected
                // SmpMeasNameDB. Otherwise only the current measurement is used.
                if (multyRec)
                {
                    List<object[]> qtsdata = new List<object[]>();
                    foreach (CurveData c in tmp)
                    {
                        object[] qd = CurveDataToQuantsData(c);
                        if (qd != null) qtsdata.Add(qd);
                    }
                    List<object[]> sqddata = GetSelQuantsData();
                    if (sqddata != null) qtsdata.AddRange(sqddata);

                    data = (new DragDropData(null, null) { RData = qtsdata, Rrec = GetSelectedObjects<SmpMeasNameDB>(), curRec = mainForm.panelDataNavig.MeasureSelected }).GetAllCurves(MainForm.dataSource, out unavail);
                }
                else
                {
                    var d = new DragDropData(tmp, null);
                    d.RData = GetSelQuantsData();
                    d.Rrec = new List<SmpMeasNameDB>();
                    d.Rrec.Add(mainForm.panelDataNavig.MeasureSelected);
                    d.curRec = mainForm.panelDataNavig.MeasureSelected;
                    data = d.GetAllCurves(MainForm.dataSource, out unavail);
                }
                SelectNewGraf(data, unavail, SetTime, CBEMA);
                // Checks are cleared after each graph, so the next selection starts empty.
                UnSelectAllCheckBox();
            }
            catch (Exception ex)
            {
                this.mainForm.CatchSQL(ex);
            }
        }

        /// <summary>
        /// Reports unavailable quantities, then builds a GrafN from the usable curves.
        /// SuspendDrawing and the ResumeDrawing in finally wrap every path, including the early
        /// returns.
        /// </summary>
        public void SelectNewGraf(CurveData[] curves, List<string> u, bool SetTime, bool CBEMA = false)
        {
            try
            {
                this.mainForm?.SuspendDrawing();
                if (u != null)
                {
                    int cc = u.Count;
                    // Names are listed only for up to four entries. Example: cc = 3 gives "a; b;
                    // c". With more than four only the count is shown, and ShowIfCheck receives
                    // the "UnavailableQuants" key.
                    if (cc > 4) AdvancedMessageBox.ShowIfCheck(this, GlobalTR.Information, string.Format(GlobalTR.Num0QuantitesArenTAvailableInTheSelectedRecords, cc), MessageBoxIcon.Information, MessageBoxButtons.OK, "UnavailableQuants");
                    else if (cc > 1) AdvancedMessageBox.ShowIfCheck(this, GlobalTR.Information, string.Format(GlobalTR.Num0QuantitesAreNotAvailableInTheSelectedRecords, u[0] + "; " + u[1] + (cc > 2 ? "; " + u[2] : "") + (cc > 3 ? "; " + u[3] : "")), MessageBoxIcon.Information, MessageBoxButtons.OK, "UnavailableQuants");
                    else if (cc == 1) AdvancedMessageBox.ShowIfCheck(this, GlobalTR.Information, string.Format(GlobalTR.Num0QuantityIsNotAvailableInTheSelectedRecords, u[0]), MessageBoxIcon.Information, MessageBoxButtons.OK, "UnavailableQuants");
                }
                if (curves == null || curves.Length == 0) return;

                int cnt = curves.Length;
                int cntc = 0;
                string graphtl1 = null;
                // Curves whose property returns float[] are set to null and counted. The graph
                // title comes from the last remaining curve's RecordAndObject.
                for (int i = 0; i < cnt; i++) // remove array
                {
                    if (curves[i].prop != null && curves[i].prop.GetReturnType() == typeof(float[]))
                    {
                        curves[i] = null;
                        cntc++;
                    }
                    else
                    {
                        graphtl1 = curves[i].measName.RecordAndObject;
                    }
                }

                // If every curve was an array, no graph is made.
                if (cntc == cnt) return;

                LogValueCurves(curves, "Create new graph");

                DateRange timeRange = this.selRange;

                if (SetTime)
                {
                    // The user picks the interval. Cancelling returns null and no graph is
                    // created; otherwise the range is sorted before use.
                    timeRange = GetGraphTime();
                    if (timeRange == null) return;
                    timeRange.Sort();
                }

                GrafInfo gi = new GrafInfo(timeRange);
                gi.title = graphtl1;
                if (CBEMA)
                {
                    gi.title = "CBEMA - " + gi.title;
                    gi.GraphType = GrafInfo.GR_TYPE.CBEMA;
                    // CBEMA graphs take only curves from the PQ event collection. For uni-archive
                    // identifies, only quantities whose name starts with "U" or "3U" are added.
                    int arrIndex = (int)SmpArchiveTypes.PQEvent;
                    foreach (CurveData c in curves)
                    {
                        if (c != null && c.collectionNum == arrIndex)
                        {
                            if (!c.measName.identifyDB.IsUniArch || c.velicina.StartsWith("U") || c.velicina.StartsWith("3U")) gi.AddCurve(c);
                        }
                    }
                }
                else
                {
                    foreach (var c in curves)
                    {
                        if (c != null) gi.AddCurve(c);
                    }
                }
                // Old graphs are cleared only when there is something to draw. The new graph
                // receives the main form's drag handlers so curves can be dropped onto it.
                if (gi.curves.Count > 0)
                {
                    mainForm.panelDashboard.ClearOldGraphs();
                    Control graph = new GrafN(gi, mainForm.dockManager1, mainForm.miop, MainForm.dataSource, true, mainForm.Interval, Int32.MaxValue, GraphStackyType.No);
                    graph.DragEnter += mainForm.MainForm_DragEnter;
                    graph.DragDrop += mainForm.MainForm_DragDrop;
                }
            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex);
            }
            finally
            {
                this.mainForm?.ResumeDrawing();
            }
        }

        /// <summary>
        /// Funkce dává na výběr uživateli časový interval grafu a následně vrací výstupní pole výsledného časového intervalu
        /// </summary>
        private DateRange GetGraphTime()
        {
            // Builds the range the user may choose from: the union of date ranges of checked
            // top-level archive nodes for the selected measurement. The dialog's result is
            // returned in UTC, or null on cancel.
            SmpMeasNameDB rec = mainForm.panelDataNavig.MeasureSelected;
            // Starts inverted (MaxValue to MinValue), so DateMin still being MaxValue afterwards
            // means no range was added.
            DateRange dataChanges = new DateRange(DateTime.MaxValue, DateTime.MinValue);
            DateRange selTime = this.selRange;

            if (rec != null)
            {
                foreach (TreeListNode node in ValuesList.Nodes)
                {
                    if (node.CheckState != CheckState.Unchecked)
                    {
                        var s = node.Tag as ArchDescriptionDB;
                        if (s != null)
                        {
                            dataChanges += MainForm.dataSource.GetDateRange(rec, s, MainForm.dataSource.DefaultSession);
                        }
                    }
                }
            }
            // With no data range, the dialog allows 2010 to 2999. If there is also no selection,
            // it preselects the last year up to now in UTC.
            if (dataChanges.DateMin == DateTime.MaxValue)
            {
                dataChanges = new DateRange(new DateTime(2010, 1, 1), new DateTime(2999, 1, 1));
                if (selTime == null)
                {
                    selTime = new DateRange(DateTime.UtcNow.AddYears(-1), DateTime.UtcNow);
                }
            }

            // The dialog works in local time, and its result is converted back to UTC below.
            dataChanges = dataChanges.ToLocal();

            using (PanelExportMain f = new PanelExportMain(GlobalTR.SetTimeInterval))
            {
                // The initial selection is selRange in local time, or the whole data range when
                // there is none.
                if (f.ShowDialog(false, selTime == null ? dataChanges : selTime.ToLocal(), dataChanges, this) == System.Windows.Forms.DialogResult.OK)
                {
                    return new DateRange(f.startTime.ToUniversalTime(), f.endTime.ToUniversalTime());
                }
            }
            return null;
        }


        public void UnSelectAllCheckBox()
        {
            ValuesList.BeginUpdate();
            // Unchecks every node at every level through the iterator, inside one update block.
            ValuesList.NodesIterator.DoOperation(n => n.Checked = false);
            ValuesList.EndUpdate();
        }

    }
}
