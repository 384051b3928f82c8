/*
 * Handles user interaction with the ValuesList tree and its context menu. A double-click is routed
 * by the ID of the clicked node's root: it opens a report, a conversation, an export or filter
 * set, an archive panel, or a new graph. Dragging uses two shared fields: MouseDown records the
 * start point in old and decides canDrag, MouseMove starts the drag once the pointer has moved far
 * enough, and MouseUp clears canDrag. MenuValueList_Opening rebuilds the menu each time it opens:
 * it removes old plug-in entries, sets which items are visible and enabled from the checked and
 * focused nodes, then adds plug-in entries again. A chosen plug-in runs on a BackgroundWorker
 * inside a FormProgress window. Helpers expand the tree only as deep as fits in the control's
 * height.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using log4net;
using Meziantou.Framework.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;

namespace ENVIS.App.UI_panels
{
    public partial class PanelTree : XtraUserControl
    {
        /// <summary>
        /// Recurses down the subtree and changes check state only on leaf nodes. A leaf is set when
        /// its base name equals name and it has neither Phase 4 nor Tarif 0. Inner nodes are only
        /// walked through and never set themselves.
        /// </summary>
        private void SetCheckP4T0(TreeListNode node, string name, CheckState chk)
        {
            if (node.Nodes.Count == 0)
            {
                var ft = GetPhaseAndTarif(node);
                if (ft.baseName == name && ft.Phase != 4 && ft.Tarif != 0)
                {
                    SetNodeCheck(node, chk);
                }
            }
            else
            {
                foreach (TreeListNode n in node.Nodes) SetCheckP4T0(n, name, chk);
            }
        }

        #region ValuesList
        /// <summary>
        /// Only a click on a cell or on empty space gets past the hit test; empty space goes on
        /// with node null, so SelectNewGraf is called without a node.
        /// </summary>
        private void ValuesList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (ValuesList.Nodes == null || ValuesList.Nodes.Count <= 0)
                    return;
                TreeListHitInfo hitInfo = ValuesList.CalcHitInfo(e.Location);
                TreeListNode node = null;
                // The focused node is used here, not hitInfo.Node.
                if (hitInfo.HitInfoType == HitInfoType.Cell)
                {
                    node = ValuesList.FocusedNode;
                }
                else if (hitInfo.HitInfoType == HitInfoType.Empty)
                {
                    node = null;
                }
                else
                {
                    return;
                }

                bool PQEvents = false;
                if (node != null && node.RootNode != null)
                {
                    var xtype = node.RootNode.GetValue("ID") as string;
                    // The root node's ID column picks the branch. For example, a double-click
                    // under the "REP" root opens that report with the current Ctrl and Shift
                    // state, and nothing else runs.
                    if (xtype == "REP")
                    {
                        OpenReport(node,
                            (ModifierKeys & Keys.Control) == Keys.Control,
                            (ModifierKeys & Keys.Shift) == Keys.Shift
                            );
                        return;
                    }
                    if (xtype == "COM")
                    {
                        OpenConversation(node);
                        return;
                    }
                    if (xtype == "EXPORT")
                    {
                        ExportSet(node, GetNodeStr(node), (ModifierKeys & Keys.Shift) == Keys.Shift);
                        return;
                    }
                    if (xtype == "FILTER")
                    {
                        FilterSet(node, GetNodeStr(node), (ModifierKeys & Keys.Shift) == Keys.Shift);
                        return;
                    }
                    // For quantity branches the archive description is stored in the root node's
                    // Tag. A PQ event archive only sets a flag and still falls through to the
                    // graph below, while ArchNum 14 opens its dock panel instead.
                    ArchDescriptionDB arch = node.RootNode.Tag as ArchDescriptionDB;
                    if (arch != null)
                    {
                        if (arch.archType == typeof(SmpArchivePQEventDB))
                        {
                            PQEvents = true;
                        }
                        else if (arch.ArchNum == 14)
                        {
                            mainForm.ShowDockPanelByArch(arch);
                            return;
                        }
                    }
                }

                // Ctrl gives the first flag and Shift gives the second, the same pair the
                // "SetInterval" and "SelectedRecords" menu items pass. When no measurement is
                // selected, the second flag is forced to true.
                SelectNewGraf((ModifierKeys & Keys.Control) != 0,
                   (ModifierKeys & Keys.Shift) != 0 || mainForm.panelDataNavig.MeasureSelected == null,
                   node, PQEvents);
            }
            catch (Exception ex)
            {
                // Errors go to mainForm.CatchSQL, the same as the other menu and list handlers.
                mainForm.CatchSQL(ex);
            }
        }
        /// <summary>
        /// A drag starts only while the left button stays down, canDrag was set by MouseDown, and
        /// the pointer has moved more than 5 pixels on either axis from old. For example, a press
        /// at (100,50) and a move to (104,56) starts it, because Y changed by 6.
        /// </summary>
        private void ValuesList_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left)
                {
                    canDrag = false;
                    return;
                }

                if (canDrag)
                {
                    if (Math.Abs(e.X - old.X) > 5 || Math.Abs(e.Y - old.Y) > 5)
                    {
                        TreeListHitInfo hitInfo = ValuesList.CalcHitInfo(e.Location);
                        // An unchecked cell under the pointer is checked first, unless its
                        // DisableCheck column is true, so the payload built below includes it.
                        if (ValuesList.FocusedNode != null && hitInfo.HitInfoType == HitInfoType.Cell && ValuesList.FocusedNode.CheckState == CheckState.Unchecked)
                        {
                            var dchk = ValuesList.FocusedNode.GetValue("DisableCheck");
                            if (!(dchk is bool && (bool)dchk))
                            {
                                SetNodeCheck(ValuesList.FocusedNode, CheckState.Checked);
                            }
                        }

                        // Two payload shapes are built. With Shift, or with no current
                        // measurement, the checked curves are turned into quantity rows and joined
                        // with GetSelQuantsData, and the records come from the selected objects.
                        // Otherwise the curves are passed as they are, with only the current
                        // record.
                        if ((ModifierKeys & Keys.Shift) != 0 || mainForm.panelDataNavig.MeasureSelected == null)
                        {
                            // Chytrejší drag (dragujem rovnou definice hodnot)
                            List<object[]> RData = new List<object[]>();
                            // Curves that CurveDataToQuantsData cannot convert come back as null
                            // and are left out.
                            foreach (var cd in GetCurveDataFromList(ValuesList, mainForm.panelDataNavig.MeasureSelected))
                            {
                                var o = CurveDataToQuantsData(cd);
                                if (o != null) RData.Add(o);
                            }

                            List<object[]> q = GetSelQuantsData();
                            if (q != null) { RData.AddRange(q); }
                            // No curve array is passed here; the drop target gets everything
                            // through RData.
                            ENVIS.Facade.DragDropData dToCell = new ENVIS.Facade.DragDropData(null, this);
                            dToCell.RData = RData;
                            dToCell.Rrec = this.GetSelectedObjects<SmpMeasNameDB>();
                            dToCell.curRec = mainForm.panelDataNavig.MeasureSelected;

                            DoDragDrop(dToCell, DragDropEffects.Copy);
                        }
                        else
                        {
                            // Curves go straight into the constructor, and Rrec holds just the
                            // current measurement.
                            ENVIS.Facade.DragDropData d = new DragDropData(GetCurveDataFromList(ValuesList, mainForm.panelDataNavig.MeasureSelected), this);
                            d.RData = GetSelQuantsData();
                            d.Rrec = new List<SmpMeasNameDB>();
                            d.Rrec.Add(mainForm.panelDataNavig.MeasureSelected);
                            d.curRec = mainForm.panelDataNavig.MeasureSelected;
                            DoDragDrop(d, DragDropEffects.Copy);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are only logged: the message at Error level and the full exception
                // at Debug level.
                log.Error("Unexpected exception in PanelTree\\ValuesList_MouseMove");
                log.Debug("Unexpected exception in PanelTree\\ValuesList_MouseMove", ex);
            }
        }

        /// <summary>
        /// Stores the press point for the drag threshold in MouseMove. With the left button,
        /// canDrag is decided from the hit node's root; with the right button, the node is focused
        /// and checked so the context menu acts on it.
        /// </summary>
        private void ValuesList_MouseDown(object sender, MouseEventArgs e)
        {
            old = e.Location;
            if (e.Button == MouseButtons.Left)
            {
                TreeListHitInfo hitInfo = ValuesList.CalcHitInfo(e.Location);
                if (hitInfo.Node == null)
                {
                    canDrag = true;
                    return;
                }
                var xtype = hitInfo.Node.RootNode.GetValue("ID") as string;
                var quantObj = hitInfo.Node.GetValue("ID");
                // Nodes under the "REP", "COM" and "EXPORT" roots cannot be dragged, and under
                // "QUANT" only a node whose own ID is a string[] can. For example, a "QUANT" child
                // with a plain string ID gives false, while any node under "FILTER" gives true.
                canDrag = xtype != "REP" && xtype != "COM" && xtype != "EXPORT" && (xtype != "QUANT" || (xtype == "QUANT" && quantObj is string[]));

            }
            else if (e.Button == MouseButtons.Right)
            {
                // The menu handlers read ValuesList.FocusedNode, so a right-click moves focus to
                // the node under the pointer.
                TreeListHitInfo hitInfo = ValuesList.CalcHitInfo(new Point(e.X, e.Y));
                if (hitInfo.Node != null)
                {
                    ValuesList.FocusedNode = hitInfo.Node;
                }
                if (hitInfo.HitInfoType == HitInfoType.Cell && hitInfo.Node != null && hitInfo.Node.CheckState == CheckState.Unchecked)
                {
                    var dchk = hitInfo.Node.GetValue("DisableCheck");
                    if (!(dchk is bool && (bool)dchk))
                    {
                        SetNodeCheck(hitInfo.Node, CheckState.Checked);
                    }
                }
            }
        }
        /// <summary>
        /// Clearing canDrag here stops MouseMove from starting a drag after the button is released.
        /// </summary>
        private void ValuesList_MouseUp(object sender, MouseEventArgs e)
        {
            canDrag = false;
        }
        /// <summary>
        /// Copy is offered for DragDropData and for a Ticket array; any other data leaves Effect
        /// unchanged. A Ticket array also sets copyOnly and sets parentNod to comNode.
        /// </summary>
        private void ValuesList_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(DragDropData)) != null)   // pokud přesínám z panelu zdroje dat
            {
                e.Effect = DragDropEffects.Copy;
            }
            else if (e.Data.GetData(typeof(Ticket[])) != null)
            {                                                   // Hromada zakodovaných lístků
                e.Effect = DragDropEffects.Copy;
                copyOnly = true;
                parentNod = this.comNode;
            }
        }

        /// <summary>
        /// With AutoExpand1 on, a node that has exactly one child opens that child too. Ctrl alone,
        /// compared exactly so Ctrl+Shift does not count, expands the whole subtree.
        /// </summary>
        private void ValuesList_AfterExpand(object sender, NodeEventArgs e)
        {
            if (AutoExpand1 && e.Node.Nodes.Count == 1) e.Node.Nodes[0].Expanded = true;
            if (ModifierKeys == Keys.Control)
            {
                e.Node.ExpandAll();
            }
        }
        /// <summary>
        /// Ctrl alone, compared exactly, collapses every descendant as well, so it is closed when
        /// expanded again.
        /// </summary>
        private void ValuesList_AfterCollapse(object sender, NodeEventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                CollapseAll(e.Node);
            }
        }
        #endregion
        #region ValuesMenu
        /// <summary>
        /// The graph menu items differ only in the flags passed to SelectNewGraf: the first flag is
        /// set interval, the second is selected records, and the fourth is the CBEMA variant. Each
        /// item uses the focused node.
        /// </summary>
        private void newGraphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectNewGraf(false, false, ValuesList.FocusedNode, false);
        }
        private void newGraphSetIntervalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectNewGraf(true, false, ValuesList.FocusedNode, false);
        }
        private void newGraphSelectedRecordsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectNewGraf(false, true, ValuesList.FocusedNode, false);
        }
        private void newGraphSetIntervalSelectedRecordsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectNewGraf(true, true, ValuesList.FocusedNode, false);
        }
        private void cBEMAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectNewGraf(false, false, ValuesList.FocusedNode, true);
        }
        private void cBEMASetIntervalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectNewGraf(true, false, ValuesList.FocusedNode, true);
        }
        /// <summary>
        /// Opens the dock panel for a new PQEvent archive description, then switches panelPQEvents
        /// to its DIS/DIP table.
        /// </summary>
        private void dISDIPTableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mainForm.ShowDockPanelByArch(new ArchDescriptionDB(SmpArchiveTypes.PQEvent));
            mainForm.panelPQEvents.ShowDISDIPTable(true);
        }

        /// <summary>
        /// Cancels on an empty tree. Otherwise it strips plug-in items left from the last opening,
        /// lets the report and US menus handle their own case, and then sets the standard items
        /// from the check and focus state.
        /// </summary>
        private void MenuValueList_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                if (ValuesList.Nodes == null || ValuesList.Nodes.Count <= 0) { e.Cancel = true; return; }

                // Odstranění položek, které jsou z Plug-inu (protože neznají barvy menu)
                for (int i = 0; i < MenuValueList.Items.Count; i++)
                {
                    if (MenuValueList.Items[i].Tag is PluginInfo)
                    {
                        // RemoveAt shifts the later items down by one, so i steps back. For
                        // example, with [A, P1, P2], P1 is removed at index 1, P2 moves to index
                        // 1, and i returns to 0 so the next pass checks P2.
                        MenuValueList.Items.RemoveAt(i);
                        i--;
                    }
                }

                // Prikaz byl zadán pro REPORT tree
                if (ReportTreeMenu()) return;

                // Test jestli je něco zaškrtlé na validní node
                bool NodeIsSelected = false;

                // Jen je-li zaškrtlá veličina napojená na aktuální záznam (pro elektroměr/alarm/quality záznam/chvění)
                foreach (TreeListNode node in ValuesList.Nodes)
                {
                    var arch = node.Tag as ArchDescriptionDB;
                    // For roots with ArchNum 11, 17 or 15, only the last child counts, and only
                    // when it is checked with ID "DOWNERROR"; other checked children under these
                    // roots do not count. Any other root counts when its check state is not
                    // Unchecked, which includes indeterminate.
                    if (arch != null && (arch.ArchNum == 11 || arch.ArchNum == 17 || arch.ArchNum == 15))
                    {
                        var last = node.LastNode;
                        if (last == null) continue;
                        var xtype = last.GetValue("ID") as string;
                        if (last.Checked && xtype == "DOWNERROR")
                        {
                            NodeIsSelected = true;
                            break;
                        }
                        continue;
                    }
                    if (node.CheckState != CheckState.Unchecked) { NodeIsSelected = true; break; }
                }

                // SetExportQuantsMenu returns the caption and, through valid, whether the export
                // item is enabled.
                exportSelectedQuantitiesToolStripMenuItem.Text = SetExportQuantsMenu(out bool valid);
                exportSelectedQuantitiesToolStripMenuItem.Enabled = valid;

                if (USTreeMenu(NodeIsSelected)) return;

                // standardni MENU
                TreeListNode node2 = ValuesList.FocusedNode;
                // The selection is stored in SelectedRecords as well as used here; many is true
                // when at least one record is selected.
                SelectedRecords = this.GetSelectedObjects<SmpMeasNameDB>();
                var srecords = SelectedRecords;

                bool many = srecords != null && srecords.Count > 0;

                // The plain graph items need a current measurement; without one they are hidden,
                // not just disabled.
                if (mainForm.panelDataNavig.MeasureSelected != null)
                {
                    newGraphSetIntervalToolStripMenuItem.Visible = true;
                    newGraphToolStripMenuItem.Visible = true;
                    newGraphSetIntervalToolStripMenuItem.Enabled = NodeIsSelected;
                    newGraphToolStripMenuItem.Enabled = NodeIsSelected;
                }
                else
                {
                    newGraphSetIntervalToolStripMenuItem.Visible = false;
                    newGraphToolStripMenuItem.Visible = false;
                }

                newGraphSetIntervalSelectedRecordsToolStripMenuItem.Visible = true;
                newGraphSelectedRecordsToolStripMenuItem.Visible = true;
                newGraphSetIntervalSelectedRecordsToolStripMenuItem.Enabled = NodeIsSelected && many;
                newGraphSelectedRecordsToolStripMenuItem.Enabled = NodeIsSelected && many;

                exportSelectedQuantitiesToolStripMenuItem.Visible = true;

                // Both values come from the focused node. exist1 is true only when the Exist
                // column holds a boxed true, so null or a non-bool value counts as false.
                var arch2 = node2 == null ? null : node2.RootNode.Tag as ArchDescriptionDB;
                object exist = node2 == null ? null : node2.GetValue("Exist");
                bool exist1 = exist is bool && ((bool)exist);
                // The energy item is shown only for archive number 0.
                if (arch2 != null && arch2.ArchNum == 0)
                {
                    calculateEnergyToolStripMenuItem.Enabled = exist1;
                    calculateEnergyToolStripMenuItem.Visible = true;
                }
                else
                {
                    calculateEnergyToolStripMenuItem.Visible = false;
                }


                // For archive number 5 the CBEMA items are shown, and the DIS/DIP table item only
                // when the archive type is SmpArchivePQEventDB.
                if (arch2 != null && arch2.ArchNum == 5)
                {
                    dISDIPTableToolStripMenuItem.Visible = (arch2.archType == typeof(SmpArchivePQEventDB));
                    cBEMAToolStripMenuItem.Visible = true;
                    cBEMASetIntervalToolStripMenuItem.Visible = true;
                    dISDIPTableToolStripMenuItem.Enabled = exist1;
                    cBEMAToolStripMenuItem.Enabled = NodeIsSelected && exist1;
                    cBEMASetIntervalToolStripMenuItem.Enabled = NodeIsSelected && exist1;
                }
                else
                {
                    dISDIPTableToolStripMenuItem.Visible = false;
                    cBEMAToolStripMenuItem.Visible = false;
                    cBEMASetIntervalToolStripMenuItem.Visible = false;
                }

                // Compliance evaluation is offered for SmpArchivePQMainDB and for any subclass of
                // SmpSimonMainDBBase.
                evaluateEN50160ComplianceToolStripMenuItem.Visible = (arch2 != null) && (arch2.archType == typeof(SmpArchivePQMainDB) || arch2.archType.IsSubclassOf(typeof(SmpSimonMainDBBase)));
                evaluateEN50160ComplianceToolStripMenuItem.Enabled = exist1;
                showValuesToolStripMenuItem.Enabled = exist1 && NodeIsSelected;
                tableOfSelectedValuesToolStripMenuItem.Enabled = exist1 && NodeIsSelected;
                tableOfSelectedValues2019ToolStripMenuItem.Enabled = many && NodeIsSelected;
                tableOfSelectedValues2021ToolStripMenuItem.Enabled = many && NodeIsSelected;

                // A focused node under the "US" root hides the value and table items.
                var xtype2 = node2 == null ? null : node2.RootNode.GetValue("ID") as string;
                bool noReport = xtype2 != "US";
                showValuesToolStripMenuItem.Visible = noReport;
                tableOfSelectedValuesToolStripMenuItem.Visible = noReport;
                tableOfSelectedValues2019ToolStripMenuItem.Visible = noReport;
                tableOfSelectedValues2021ToolStripMenuItem.Visible = noReport;

                // Plug-in items are added again only when a node has focus, enabled by the same
                // NodeIsSelected test.
                if (node2 != null)
                {
                    AddValueListPluginsMenu(NodeIsSelected);
                }
            }
            catch (Exception ex)
            {
                mainForm.CatchSQL(ex);
            }
            finally
            {
                // Runs on every path, including the early returns and errors, so the colors also
                // cover items added in this call.
                GuiHelper.SetContextMenuColors(MenuValueList, cFore, cBack);
            }
        }
        /// <summary>
        /// Rebuilds the quantity, report, communication, export and filter branches of ValuesList.
        /// The whole tree is rebuilt inside BeginUpdate/EndUpdate to avoid a repaint after each
        /// section is added.
        /// </summary>
        private void FillValuesList()
        {
            ValuesList.BeginUpdate();
            try
            {
                // The tree is cleared first, so each section method adds its root to an empty
                // list, and the roots keep this order.
                ValuesList.Nodes.Clear();
                AddQuantTree();
                AddReportTree();
                AddComTree();
                AddExportTree();
                AddFilterTree();
            }
            finally
            {
                ValuesList.EndUpdate();
            }
        }
        /// <summary>
        /// Without a current measurement the whole tree is rebuilt; with one, Zobraz_Veliciny is
        /// called for that measurement.
        /// </summary>
        private void RefreshToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                if (mainForm.panelDataNavig.MeasureSelected == null)
                {
                    FillValuesList();
                }
                else
                {
                    Zobraz_Veliciny(mainForm.panelDataNavig.MeasureSelected);
                }
            }
            catch (System.Exception err)
            {
                mainForm.CatchSQL(err);
            }
        }
        /// <summary>
        /// Opens the dock panel for the focused node's root archive, passing true as the third
        /// argument, then unchecks everything.
        /// </summary>
        private void showValuesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeListNode node = ValuesList.FocusedNode;
            ArchDescriptionDB arch = node == null ? null : node.RootNode.Tag as ArchDescriptionDB;
            mainForm.ShowDockPanelByArch(arch, null, true);
            UnSelectAllCheckBox();
        }

        /// <summary>
        /// Has two paths. Under quantNode, the selected quantities are resolved to curves and one
        /// panel is opened per archive number. Under any other root, that root's archive is opened
        /// with its own curve data.
        /// </summary>
        private void tableOfSelectedValuesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TreeListNode node = ValuesList.FocusedNode;
                ArchDescriptionDB arch;
                if ((node != null) && (node.RootNode == quantNode))
                {
                    SmpMeasNameDB x = mainForm.panelDataNavig.MeasureSelected;
                    if (x == null) return;

                    // Je vybráno více veličin k vypsání
                    var asq = GetSelQuantsData();
                    // Nothing happens without a current measurement or at least one selected
                    // quantity.
                    if (asq == null || asq.Count == 0)
                        return;
                    ENVIS.Facade.DragDropData d = new DragDropData(null, null);
                    d.RData = asq;
                    d.Rrec = new List<SmpMeasNameDB>(); d.Rrec.Add(x);
                    d.curRec = x;
                    List<string> quat;
                    // The DragDropData is only a carrier here; GetAllCurves turns its rows and
                    // record into curves.
                    CurveData[] cdat = d.GetAllCurves(MainForm.dataSource, out quat);

                    // Rozdeleni namerenych hodnot podle druhu archivu 
                    var cQuan = new List<CurveData>[20];
                    // One bucket is made for each collectionNum from 0 to 19; curves with a
                    // collectionNum of 20 or more are dropped.
                    for (int i = 0; i < 20; i++) cQuan[i] = new List<CurveData>();

                    foreach (CurveData cd in cdat)
                    {
                        var nAr = cd.collectionNum;
                        if (nAr < 20) cQuan[nAr].Add(cd);
                    }

                    // For example, curves with collectionNum 0, 0 and 5 open two panels: archive 0
                    // with two curves, and archive 5 with one curve, whose event filter is set
                    // before it opens.
                    for (int i = 0; i < 20; i++)
                    {
                        var cv = cQuan[i];
                        if (cv == null || cv.Count == 0) continue;

                        arch = new ArchDescriptionDB((byte)i, x.identifyDB);
                        if (arch.ArchNum == 5)
                        {
                            mainForm.panelUniPQEvent.SetFilter(GetEventFilter(cv));
                        }
                        mainForm.ShowDockPanelByArch(arch, cv);
                    }

                    UnSelectAllCheckBox();
                }
                else
                {
                    // Uses the focused node's root for both the archive and the curve data; for
                    // archive 5 the event filter comes from that root.
                    arch = node == null ? null : node.RootNode.Tag as ArchDescriptionDB;
                    var cd = node == null ? null : GetCurveDataFromNode(node.RootNode, mainForm.panelDataNavig.MeasureSelected);
                    if (arch != null && arch.ArchNum == 5)
                    {
                        mainForm.panelUniPQEvent.SetFilter(GetEventFilter(node.RootNode));
                    }
                    mainForm.ShowDockPanelByArch(arch, cd);
                    UnSelectAllCheckBox();
                }
            }
            catch (System.Exception err) { mainForm.CatchSQL(err); }
        }
        /// <summary>
        /// The first argument is true only for SmpArchivePQMainDB, so a Simon archive passes false.
        /// The range is always a calendar week.
        /// </summary>
        private void evaluateEN50160ComplianceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TreeListNode node = ValuesList.FocusedNode;
                ArchDescriptionDB arch = node.RootNode.Tag as ArchDescriptionDB;
                if (arch != null)
                    mainForm.ComputeAndShowPqWeek(arch.archType == typeof(SmpArchivePQMainDB),
                        SmpPqWeekPanel.ERangeType.CalendarWeek, true);
                UnSelectAllCheckBox();
            }
            catch (System.Exception err) { mainForm.CatchSQL(err); }
        }
        #endregion

        /// <summary>
        /// A Level above 1000 expands everything; this is how the int.MaxValue from GetMaxLevel
        /// means the whole tree fits. Otherwise the tree is fully collapsed, then nodes below Level
        /// are expanded, so Level 0 leaves only the roots showing.
        /// </summary>
        private void ExpandToLevel(TreeList list, int Level)
        {
            if (Level > 1000)
            {
                list.ExpandAll();
                return;
            }
            if (list == null) return;
            list.BeginUpdate();
            list.CollapseAll();
            if (Level > 0)
            {
                foreach (TreeListNode node in list.Nodes) ExpandToLevel(node, Level);
            }

            list.EndUpdate();
        }
        /// <summary>
        /// Root nodes have Level 0. A node is expanded only while its level is below Level, so
        /// Level 2 expands the roots and their children.
        /// </summary>
        private void ExpandToLevel(TreeListNode node, int Level)
        {
            if (node == null || node.Level >= Level)
                return;
            node.Expanded = true;
            foreach (TreeListNode subnode in node.Nodes)
                ExpandToLevel(subnode, Level);
        }

        /// <summary>
        /// Adds up node counts level by level from 0 until the total goes over MaxNodes, then
        /// returns the level before that one. It returns 0 if the roots alone go over. It returns
        /// int.MaxValue if it runs out of levels, or passes 100 levels, first. For example, counts
        /// 3, 8 and 40 with MaxNodes 20 give sums 3, 11 and 51, which go over at level 2, so it
        /// returns 1 and 11 rows are shown.
        /// </summary>
        int GetMaxLevel(TreeList list, int MaxNodes, bool WithHidden)
        {
            int sum = 0;
            int no;
            int noat = -1;
            for (int i = 0; i < 100; i++)
            {
                no = NodesOnLevel(list.Nodes, i, WithHidden);
                if (no == 0)
                    return int.MaxValue;
                sum += no;
                if (sum > MaxNodes)
                {
                    noat = i;
                    break;
                }
            }
            if (noat == -1)
                return int.MaxValue;
            if (noat == 0)
                return 0;
            return (noat - 1);
        }
        /// <summary>
        /// The level of a collection is taken from its parent, with roots at 0. Nodes are counted
        /// only at the wanted level and recursed into above it; a deeper collection returns 0.
        /// Hidden nodes count only with WithHidden.
        /// </summary>
        int NodesOnLevel(TreeListNodes nodes, int Level, bool WithHidden)
        {
            if (Level < 0 || nodes == null) return 0;
            int count = 0;
            int level1 = nodes.ParentNode == null ? 0 : nodes.ParentNode.Level + 1;
            if (level1 == Level)
            {
                foreach (TreeListNode node in nodes)
                    if ((node.Visible) || (WithHidden))
                        count++;
            }
            else if (level1 < Level)
            {
                foreach (TreeListNode node in nodes)
                    count += NodesOnLevel(node.Nodes, Level, WithHidden);
            }
            return count;
        }

        /// <summary>
        /// Expands the node and then each ancestor in turn, stopping at the root or after 100
        /// steps.
        /// </summary>
        private void ExpandNode(TreeListNode node)
        {
            for (int i = 0; i < 100; i++)
            {
                node.Expanded = true;
                node = node.ParentNode;
                if (node == null)
                    return;
            }
        }
        private void ExpandMaxNodes(TreeList list, int MaxNodes, bool WithHidden)
        {
            int level = GetMaxLevel(list, MaxNodes, WithHidden);
            ExpandToLevel(list, level);
        }
        /// <summary>
        /// Works out how many rows fit, (Height - 4) / TotalRowHeight with a minimum of 1, and
        /// expands to the deepest level that fits. For example, a height of 404 with 20-pixel rows
        /// gives 20. AutoExpand1 is off meanwhile so AfterExpand does not open single children
        /// beyond that level. The step is skipped when the row height is 0, which would divide by
        /// zero.
        /// </summary>
        private void ExpandMaxNodes(TreeList list)
        {
            AutoExpand1 = false;
            if (list.ViewInfo.TotalRowHeight > 0)
            {
                int m = (list.Height - 4) / list.ViewInfo.TotalRowHeight;
                if (m < 1) m = 1;
                int level = GetMaxLevel(list, m, false);
                ExpandToLevel(list, level);
            }
            AutoExpand1 = true;
        }

        /// <summary>
        /// Collapses the node and every descendant, not just the ones visible now.
        /// </summary>
        private void CollapseAll(TreeListNode node)
        {
            if (node == null) return;
            node.Expanded = false;
            foreach (TreeListNode node1 in node.Nodes)
                CollapseAll(node1);
        }
        #region PluginList
        /// <summary>
        /// Each plug-in's Location is split on backslashes. Every part but the last names a
        /// submenu, found by Name in the current collection or created; the last part becomes the
        /// clickable item. For example, "Tools\Stats\Histogram" reuses or creates "Tools" and then
        /// "Stats" under it, and adds "Histogram" there. A location with no backslash puts the item
        /// at the top level.
        /// </summary>
        void AddValueListPluginsMenu(bool enabled)
        {
            try
            {
                PluginMenuAttribute att = null;
                List<PluginInfo> plugins = PluginCollection.GetPlugins<IValueListFunction>();
                if (plugins == null) return;
                foreach (PluginInfo item in plugins)
                {
                    att = item.GetLocalizedAttribute<PluginMenuAttribute>();
                    if (att != null)
                    {
                        string[] tex = att.Location.Split('\\');
                        int tmax = tex.Length - 1;
                        var col = MenuValueList.Items;
                        for (int i = 0; i < tmax; i++)
                        {
                            ToolStripMenuItem x = col[tex[i]] as ToolStripMenuItem;
                            if (x == null)
                            {
                                x = new ToolStripMenuItem(tex[i]);
                                x.Name = tex[i];
                                // New submenus are tagged with a PluginInfo so
                                // MenuValueList_Opening removes them next time; only these
                                // submenus take the enabled flag.
                                x.Tag = item;
                                col.Add(x);
                                x.Enabled = enabled;
                            }
                            col = x.DropDownItems;
                        }
                        col.Add(tex[tmax], null, createHistogramToolStripMenuItem_Click).Tag = item;
                    }
                }
            }
            catch (Exception err) { log.Error(err.Message, err); }
        }

        /// <summary>
        /// Reads the plug-in from the clicked item's Tag and resolves the checked curves through
        /// DragDropData. It then unchecks everything and runs the plug-in in a FormProgress window
        /// that does not block the main form.
        /// </summary>
        private void createHistogramToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var tsi = sender as ToolStripMenuItem;
            if (tsi == null) return;
            PluginInfo p = tsi.Tag as PluginInfo;
            if (p == null) return;
            var cv = GetCurveDataFromList(ValuesList, mainForm.panelDataNavig.MeasureSelected);
            ENVIS.Facade.DragDropData d = new DragDropData(cv, null);
            d.RData = GetSelQuantsData();
            d.Rrec = new List<SmpMeasNameDB>(); d.Rrec.Add(mainForm.panelDataNavig.MeasureSelected);
            d.curRec = mainForm.panelDataNavig.MeasureSelected;
            cv = d.GetAllCurves(MainForm.dataSource);

            UnSelectAllCheckBox();
            LogValueCurves(cv, $"Plugin '{p.Name}' started");
            FormProgress frm = new FormProgress(tsi.Text, new DoWorkEventHandler(bwHist_DoWork))
            {
                StartPosition = FormStartPosition.CenterParent,
                TopMost = false
            };
            frm.Show(mainForm);
            // The completion handler is attached before RunWorkerAsync starts the work.
            frm.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            frm.bw.RunWorkerAsync(new WorkItem(cv, p));
        }
        /// <summary>
        /// A string result is the error text that bwHist_DoWork sets on failure; any other result
        /// is ignored.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result is string)
                AdvancedMessageBox.Show(this, e.Result as string, Resources.GlobalTR.Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Groups the curves into one ArchProps per archive number, using a linear search over arp,
        /// then creates the plug-in and calls Do with those groups. For example, collectionNum 3, 3
        /// and 7 give two groups, and archive 3 holds two properties.
        /// </summary>
        private void bwHist_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkItem workItem = e.Argument as WorkItem;
            try
            {
                // A worker thread does not take on the UI culture, so the cultures captured in workItem
                // are applied to keep the plug-in's texts and number formats matching.
                Thread.CurrentThread.CurrentCulture = workItem.cc;
                Thread.CurrentThread.CurrentUICulture = workItem.cUIc;
                (sender as BackgroundWorker).ReportProgress(0, Resources.GlobalTR.Waiting);
                BWOperationManager bW = new BWOperationManager(sender as BackgroundWorker);
                SmpMeasNameDB x = mainForm.panelDataNavig.MeasureSelected;
                CurveData[] cda = workItem.Curves;
                List<ArchProps> arp = new List<ArchProps>();
                byte nar;
                ArchProps ar;
                var ident = x.identifyDB;
                foreach (var cd in cda)
                {
                    nar = (byte)cd.collectionNum;
                    ar = null;
                    foreach (var a in arp)
                    {
                        if (a.arch.ArchNum == nar)
                        {
                            ar = a;
                            break;
                        }
                    }
                    if (ar == null)
                    {
                        ar = new ArchProps(new ArchDescriptionDB(nar, ident), new List<PropertyDescEx>());
                        arp.Add(ar);
                    }
                    // Each property description comes from the data store for the current range
                    // when the identifier is a uni-archive, or by name for the archive type
                    // otherwise.
                    if (ident.IsUniArch)
                    {
                        ar.Props.Add((PropertyDescEx)MainForm.dataSource.DataStore.GetProperty(cd.velicina, x, nar, selRange));
                    }
                    else
                    {
                        ar.Props.Add(PropertyDescEx.GetByName(cd.velicina, ar.arch.archType));
                    }
                }

                (workItem.Plugin.Create() as ENVIS.Facade.IValueListFunction).Do(
                    x, selRange, arp, MainForm.dataSource, mainForm.dockManager1, bW,
                    null, true);
            }
            catch (Exception ex)
            {
                // The exception becomes the result text, with the plug-in name in quotes, or null
                // when the work item or plug-in is missing.
                log.Error(ex.Message, ex);
                e.Result = string.Format(Resources.GlobalTR.Plugin0Failed,
                (workItem == null || workItem.Plugin == null) ? null : "\"" + workItem.Plugin.Name + "\"");
            }
        }

        /// <summary>
        /// Returns at once unless debug logging is on. Each curve's text ends with "; ", and a line
        /// break follows every sixth non-null curve; null entries are skipped and not counted. Any
        /// exception is swallowed so logging cannot stop a plug-in from starting.
        /// </summary>
        private void LogValueCurves(CurveData[] curves, string text)
        {
            if (log.IsDebugEnabled == false) return;
            try
            {
                string s = "";
                int k = 0;
                if (curves == null || curves.Length == 0)
                {
                    s = "0 Curves";
                }
                foreach (var v in curves ?? new CurveData[0])
                {
                    if (v == null) continue;
                    s += $"{v}; ";
                    k++;
                    if (k > 5)
                    {
                        s += "\r\n";
                        k = 0;
                    }
                }
                log.Debug($"{text}:\r\n{s}");
            }
            catch
            {

            }
        }
        #endregion
    }
}
