// Stand-in for the DevExpress namespace DevExpress.XtraTreeList (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Imitates the DevExpress TreeList by hosting a WinForms TreeView instead of drawing a column
    /// grid. Each TreeListNode has a TreeNode whose text is one line built from its visible
    /// columns' display texts, and the TreeView's select, expand, collapse, check, mouse, key and
    /// drag events are turned into TreeList events. A syncing flag keeps changes the control makes
    /// itself (focus, check marks, expansion) from raising the Before/After events that a user
    /// action raises. Cells are edited in a modal dialog rather than in place, exports write plain
    /// text, and many sort, filter, layout and print members do nothing.
    /// </summary>
    public enum DefaultNodeCheckBoxStyle { Default, Check, Radio }
    public enum DragNodesMode { Default, None, Single, Multiple }
    public enum DropNodesMode { Default, Standard, Advanced }
    public enum FilterMode { Default, Standard, Extended, Smart, ParentBranch, EntireBranch, Matches }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
    public enum TreeListEditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused, DoubleClick }
    public enum TreeListMenuType { User, Column, Footer, Node, RowFooter, AutoFilter }
    public enum HitInfoType { None, Cell, Column, ColumnEdge, Button, StateImage, SelectImage, RowIndicator, Row, Empty, NodeCheckBox, ColumnButton, Band, HScrollBar, VScrollBar }
    public enum TreeLineStyle { Default, None, Percent50, Dark, Light, Solid, Wide, Large }
    public enum NodeCheckBoxMode { Default, None }
    public enum TreeListMultiSelectMode { RowSelect, CellSelect }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
        public TreeListNode OldNode { get; private set; }
    }

    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);
    public class BeforeFocusNodeEventArgs : NodeEventArgs { public BeforeFocusNodeEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; CanFocus = true; } public TreeListNode OldNode { get; private set; } public bool CanFocus { get; set; } }

    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);
    public class BeforeExpandEventArgs : NodeEventArgs { public BeforeExpandEventArgs(TreeListNode node) : base(node) { CanExpand = true; } public bool CanExpand { get; set; } }

    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);
    public class BeforeCollapseEventArgs : NodeEventArgs { public BeforeCollapseEventArgs(TreeListNode node) : base(node) { CanCollapse = true; } public bool CanCollapse { get; set; } }

    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);
    public class CheckNodeEventArgs : NodeEventArgs
    {
        public CheckNodeEventArgs(TreeListNode node, CheckState prevState, CheckState state) : base(node) { PrevState = prevState; State = state; CanCheck = true; }
        public CheckState PrevState { get; private set; }
        public CheckState State { get; set; }
        public bool CanCheck { get; set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value) : base(node) { Column = column; Value = value; }
        public TreeListColumn Column { get; private set; }
        public object Value { get; set; }
        public bool ChangedByUser { get; set; }
    }

    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);
    public class NodeChangedEventArgs : NodeEventArgs
    {
        public NodeChangedEventArgs(TreeListNode node, NodeChangeTypeEnum changeType) : base(node) { ChangeType = changeType; }
        public NodeChangeTypeEnum ChangeType { get; private set; }
    }
    public enum NodeChangeTypeEnum { Adding, Add, Remove, Expanded, Collapsed, CheckedState, Tag, ImageIndex, SelectImageIndex, StateImageIndex, HasChildren, User1, User2, User3 }

    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
    public class CustomDrawNodeCellEventArgs : EventArgs
    {
        public CustomDrawNodeCellEventArgs(Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListColumn column, TreeListNode node, string cellText)
        { Cache = cache; Bounds = bounds; Appearance = appearance; Column = column; Node = node; CellText = cellText; }
        public Utils.Drawing.GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public Rectangle EditViewInfoBounds { get { return Bounds; } }
        public AppearanceObject Appearance { get; private set; }
        public TreeListColumn Column { get; private set; }
        public TreeListNode Node { get; private set; }
        public string CellText { get; set; }
        public object CellValue { get { return Node?.GetValue(Column); } }
        public bool Handled { get; set; }
        public bool Focused { get; set; }
        public XtraEditors.ViewInfo.BaseEditViewInfo EditViewInfo { get; } = new XtraEditors.ViewInfo.BaseEditViewInfo();
        /// <summary>
        /// Empty in this stub, so nothing is drawn when a handler calls it; in DevExpress,
        /// DefaultDraw paints the cell's standard content before the handler draws over it.
        /// </summary>
        public void DefaultDraw() { }
    }

    public delegate void CustomDrawNodeCheckBoxEventHandler(object sender, CustomDrawNodeCheckBoxEventArgs e);
    public class CustomDrawNodeCheckBoxEventArgs : EventArgs
    {
        public TreeListNode Node { get; set; }
        public Utils.Drawing.GraphicsCache Cache { get; set; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
        public Rectangle Bounds { get; set; }
        public bool Handled { get; set; }
        public object ObjectArgs { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);
    public class GetCustomNodeCellEditEventArgs : EventArgs
    {
        public GetCustomNodeCellEditEventArgs(TreeListColumn column, TreeListNode node) { Column = column; Node = node; }
        public TreeListColumn Column { get; private set; }
        public TreeListNode Node { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(Menu.TreeListMenu menu, TreeListHitInfo hitInfo, Point point) { Menu = menu; HitInfo = hitInfo; Point = point; Allow = true; }
        public Menu.TreeListMenu Menu { get; set; }
        public TreeListHitInfo HitInfo { get; private set; }
        public Point Point { get; private set; }
        public bool Allow { get; set; }
        public TreeListMenuType MenuType { get { return HitInfo != null && HitInfo.HitInfoType == HitInfoType.Column ? TreeListMenuType.Column : TreeListMenuType.Node; } }
        public bool ShowCustomMenu { get; set; }
    }

    public delegate void CompareNodeValuesEventHandler(object sender, CompareNodeValuesEventArgs e);
    public class CompareNodeValuesEventArgs : EventArgs
    {
        public TreeListNode Node1 { get; set; }
        public TreeListNode Node2 { get; set; }
        public object NodeValue1 { get; set; }
        public object NodeValue2 { get; set; }
        public TreeListColumn Column { get; set; }
        public SortOrder SortOrder { get; set; }
        public int Result { get; set; }
    }

    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
    public class CustomColumnSortEventArgs : EventArgs
    {
        public TreeListNode Node1 { get; set; }
        public TreeListNode Node2 { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public TreeListColumn Column { get; set; }
        public SortOrder SortOrder { get; set; }
        public int Result { get; set; }
    }

    public delegate void BeforeDragNodeEventHandler(object sender, BeforeDragNodeEventArgs e);
    public class BeforeDragNodeEventArgs : NodeEventArgs { public BeforeDragNodeEventArgs(TreeListNode node) : base(node) { CanDrag = true; Nodes = new List<TreeListNode> { node }; } public bool CanDrag { get; set; } public List<TreeListNode> Nodes { get; private set; } }

    public delegate void BeforeDropNodeEventHandler(object sender, BeforeDropNodeEventArgs e);
    public class BeforeDropNodeEventArgs : EventArgs
    {
        public TreeListNode SourceNode { get; set; }
        public TreeListNode DestinationNode { get; set; }
        public bool Cancel { get; set; }
        public bool IsCopy { get; set; }
    }

    public delegate void AfterDragNodeEventHandler(object sender, AfterDragNodeEventArgs e);
    public class AfterDragNodeEventArgs : NodeEventArgs { public AfterDragNodeEventArgs(TreeListNode node, TreeListNode oldParent) : base(node) { OldParent = oldParent; } public TreeListNode OldParent { get; private set; } public bool IsSuccess { get; set; } = true; }

    public delegate void AfterDropNodeEventHandler(object sender, AfterDropNodeEventArgs e);
    public class AfterDropNodeEventArgs : NodeEventArgs { public AfterDropNodeEventArgs(TreeListNode node, TreeListNode destinationNode) : base(node) { DestinationNode = destinationNode; } public TreeListNode DestinationNode { get; private set; } public bool IsCopy { get; set; } }

    public delegate void CalcNodeDragImageIndexEventHandler(object sender, CalcNodeDragImageIndexEventArgs e);
    public class CalcNodeDragImageIndexEventArgs : NodeEventArgs
    {
        public CalcNodeDragImageIndexEventArgs(TreeListNode node, Point pt, DragEventArgs dragArgs) : base(node) { PtClient = pt; DragArgs = dragArgs; }
        public Point PtClient { get; private set; }
        public DragEventArgs DragArgs { get; private set; }
        public int ImageIndex { get; set; } = -1;
    }

    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);
    public class GetStateImageEventArgs : NodeEventArgs { public GetStateImageEventArgs(TreeListNode node) : base(node) { } public int NodeImageIndex { get; set; } = -1; }
    public delegate void GetSelectImageEventHandler(object sender, GetSelectImageEventArgs e);
    public class GetSelectImageEventArgs : NodeEventArgs { public GetSelectImageEventArgs(TreeListNode node, bool focused) : base(node) { FocusedNode = focused; } public int NodeImageIndex { get; set; } = -1; public bool FocusedNode { get; private set; } }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(TreeListNode node, TreeListColumn column, object value, string displayText) { Node = node; Column = column; Value = value; DisplayText = displayText; }
        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }

    public delegate void GetNodeDisplayValueEventHandler(object sender, GetNodeDisplayValueEventArgs e);
    public class GetNodeDisplayValueEventArgs : CellValueChangedEventArgs { public GetNodeDisplayValueEventArgs(TreeListColumn column, TreeListNode node, object value) : base(column, node, value) { } }

    public delegate void GetCustomSummaryValueEventHandler(object sender, EventArgs e);
    public delegate void FilterNodeEventHandler(object sender, FilterNodeEventArgs e);
    public class FilterNodeEventArgs : NodeEventArgs { public FilterNodeEventArgs(TreeListNode node) : base(node) { } public bool Handled { get; set; } }

    public delegate void GetPreviewTextEventHandler(object sender, EventArgs e);
    public delegate void NodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);
    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListColumn column, TreeListNode node, AppearanceObject appearance) : base(node) { Column = column; Appearance = appearance; }
        public TreeListColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }

    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; set; }
        public TreeListNode Node { get; set; }
        public TreeListColumn Column { get; set; }
        public Point MousePoint { get; set; }
        public bool InRow { get { return Node != null; } }
        public bool InRowCell { get { return Node != null; } }
        public bool InColumn { get { return HitInfoType == HitInfoType.Column; } }
    }

    public class TreeListOptionsView
    {
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumns { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowCheckBoxes { get; set; }
        public bool ShowButtons { get; set; } = true;
        public bool ShowRoot { get; set; } = true;
        public bool ShowTreeLines { get; set; } = true;
        public DefaultBoolean ShowTreeLinesEx { get; set; }
        public bool ShowFocusedFrame { get; set; } = true;
        public bool ShowSummaryFooter { get; set; }
        public bool ShowPreview { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowFilterPanelMode { get; set; }
        public bool AutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool AllowGlyphSkinning { get; set; }
        public bool AllowHtmlDrawHeaders { get; set; }
        public bool AutoCalcPreviewLineCount { get; set; }
        public bool FocusRectStyle { get; set; }
        public bool ShowRowFooterSummary { get; set; }
        public bool ShowHierarchyIndentationLines { get; set; }
        public DefaultNodeCheckBoxStyle CheckBoxStyle { get; set; }
        public TreeLineStyle TreeLineStyle { get; set; }
        public bool RootCheckBoxStyle { get; set; }
        public bool BestFitNodes { get; set; }
        public DefaultBoolean ShowIndentAsRowStyle { get; set; }
    }

    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowExpandOnDblClick { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; }
        public bool AllowIndeterminateCheckState { get; set; }
        public bool AllowRecursiveNodeChecking { get; set; }
        public bool AutoChangeParent { get; set; } = true;
        public bool AutoNodeHeight { get; set; } = true;
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool CloseEditorOnLostFocus { get; set; } = true;
        public bool EnableFiltering { get; set; }
        public bool ExpandNodeOnDrag { get; set; } = true;
        public bool ExpandNodesOnIncrementalSearch { get; set; }
        public bool ImmediateEditor { get; set; } = true;
        public bool KeepSelectedOnClick { get; set; } = true;
        public bool PopulateServiceColumns { get; set; }
        public bool ResizeNodes { get; set; } = true;
        public bool ShowToolTips { get; set; } = true;
        public bool SmartMouseHover { get; set; } = true;
        public bool AllowCopyToClipboard { get; set; } = true;
        public bool AllowPixelScrolling { get; set; }
        public bool AllowBoundCheckBoxesInVirtualMode { get; set; }
        public TreeListEditorShowMode EditorShowMode { get; set; }
        public bool MoveOnEdit { get; set; } = true;
        public DragNodesMode DragNodes { get; set; }
    }

    public class TreeListOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public TreeListMultiSelectMode MultiSelectMode { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool InvertSelection { get; set; }
        public bool UseIndicatorForSelection { get; set; }
        public bool SelectNodesOnRightClick { get; set; }
        public bool KeepSelectedOnClick { get; set; } = true;
    }

    public class TreeListOptionsDragAndDrop
    {
        public DragNodesMode DragNodesMode { get; set; }
        public DropNodesMode DropNodesMode { get; set; }
        public bool ExpandNodeOnDrag { get; set; } = true;
        public bool AcceptOuterNodes { get; set; }
        public bool CanCloneNodesOnDrop { get; set; }
    }

    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableNodeMenu { get; set; } = true;
        public bool ShowAutoFilterRowItem { get; set; } = true;
        public bool ShowExpandCollapseItems { get; set; } = true;
    }

    public class TreeListOptionsFilter
    {
        public FilterMode FilterMode { get; set; }
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool ShowAllValuesInFilterPopup { get; set; }
        public XtraEditors.FilterEditorViewMode DefaultFilterEditorView { get; set; }
    }

    public class TreeListOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowBandMoving { get; set; } = true;
        public bool AllowBandResizing { get; set; } = true;
        public bool AllowChangeColumnParent { get; set; }
        public bool ShowBandsInCustomizationForm { get; set; } = true;
        public Rectangle CustomizationFormBounds { get; set; }
    }

    public class TreeListOptionsFind { public bool AllowFindPanel { get; set; } public bool AlwaysVisible { get; set; } public bool ShowCloseButton { get; set; } = true; }
    public class TreeListOptionsPrint { public bool PrintPreview { get; set; } public bool PrintTree { get; set; } = true; public bool PrintAllNodes { get; set; } = true; public bool PrintTreeButtons { get; set; } = true; }
    public class TreeListOptionsNavigation { public bool AutoMoveRowFocus { get; set; } = true; public bool EnterMovesNextColumn { get; set; } public bool MoveOnEdit { get; set; } = true; public bool UseTabKey { get; set; } = true; }
    public class TreeListOptionsClipboard { public DefaultBoolean CopyNodeHierarchy { get; set; } public DefaultBoolean CopyColumnHeaders { get; set; } }
    public class TreeListOptionsLayout { public bool StoreAppearance { get; set; } public bool AddNewColumns { get; set; } = true; }

    public class TreeListAppearanceCollection
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject TreeLine { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject HorzLine { get; } = new AppearanceObject();
        public AppearanceObject VertLine { get; } = new AppearanceObject();
        public AppearanceObject Preview { get; } = new AppearanceObject();
    }

    public class TreeListMultiSelection : IEnumerable<TreeListNode>
    {
        readonly TreeList owner;
        readonly List<TreeListNode> nodes = new List<TreeListNode>();
        public TreeListMultiSelection(TreeList owner) { this.owner = owner; }
        public int Count { get { Sync(); return nodes.Count; } }
        public TreeListNode this[int index] { get { Sync(); return nodes[index]; } }
        void Sync() { if (!owner.OptionsSelection.MultiSelect) { nodes.Clear(); if (owner.FocusedNode != null) nodes.Add(owner.FocusedNode); } }
        public void Add(TreeListNode node) { if (node != null && !nodes.Contains(node)) { nodes.Add(node); owner.RaiseSelectionChanged(); } }
        public void Add(IEnumerable<TreeListNode> list) { foreach (var n in list) Add(n); }
        public void Remove(TreeListNode node) { if (nodes.Remove(node)) owner.RaiseSelectionChanged(); }
        public void RemoveAt(int index) { Sync(); Remove(nodes[index]); }
        public void Clear() { nodes.Clear(); owner.RaiseSelectionChanged(); }
        public void Set(TreeListNode node) { nodes.Clear(); Add(node); }
        public void Set(IEnumerable<TreeListNode> list) { nodes.Clear(); Add(list); }
        public bool Contains(TreeListNode node) { Sync(); return nodes.Contains(node); }
        public void SelectAll() { foreach (var n in owner.AllNodes()) nodes.Add(n); owner.RaiseSelectionChanged(); }
        public void UnselectAll() { Clear(); }
        public TreeListNode LastSelectedNode { get { Sync(); return nodes.LastOrDefault(); } }
        public IEnumerator<TreeListNode> GetEnumerator() { Sync(); return nodes.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        internal List<TreeListNode> Raw { get { return nodes; } }
    }

    /// <summary>A tree with columns, shown in a TreeView: each node's line is its visible columns' texts.</summary>
    /// <summary>The drag data of a node drag: the nodes being dragged.</summary>
    public interface IDragNodesProvider
    {
        List<TreeListNode> DragNodes { get; }
    }

    public class TreeList : UserControl, ISupportInitialize
    {
        internal readonly TreeView View;
        readonly TreeListNodes nodes;
        int nextId;
        int updating;
        TreeListNode focused;
        bool syncing;
        object dataSource;
        public TreeList()
        {
            View = new TreeView { Dock = DockStyle.Fill, HideSelection = false, FullRowSelect = true, BorderStyle = System.Windows.Forms.BorderStyle.None };
            Controls.Add(View);
            nodes = new TreeListNodes(this, null);
            Columns = new TreeListColumnCollection(this);
            Selection = new TreeListMultiSelection(this);
            View.AfterSelect += (s, e) => { if (!syncing) SetFocus(e.Node?.Tag as TreeListNode, true); };
            View.BeforeExpand += (s, e) =>
            {
                var n = e.Node.Tag as TreeListNode; if (n == null || syncing) return;
                var a = new BeforeExpandEventArgs(n); BeforeExpand?.Invoke(this, a); if (!a.CanExpand) e.Cancel = true;
            };
            View.AfterExpand += (s, e) => { var n = e.Node.Tag as TreeListNode; if (n == null) return; n.SetExpandedQuiet(true); if (!syncing) AfterExpand?.Invoke(this, new NodeEventArgs(n)); };
            View.BeforeCollapse += (s, e) =>
            {
                var n = e.Node.Tag as TreeListNode; if (n == null || syncing) return;
                var a = new BeforeCollapseEventArgs(n); BeforeCollapse?.Invoke(this, a); if (!a.CanCollapse) e.Cancel = true;
            };
            View.AfterCollapse += (s, e) => { var n = e.Node.Tag as TreeListNode; if (n == null) return; n.SetExpandedQuiet(false); if (!syncing) AfterCollapse?.Invoke(this, new NodeEventArgs(n)); };
            View.BeforeCheck += (s, e) =>
            {
                var n = e.Node.Tag as TreeListNode; if (n == null || syncing) return;
                var a = new CheckNodeEventArgs(n, n.CheckState, e.Node.Checked ? CheckState.Unchecked : CheckState.Checked);
                BeforeCheckNode?.Invoke(this, a);
                if (!a.CanCheck) e.Cancel = true;
            };
            // A click on a node's check box: its new state (with AllowRecursiveNodeChecking its children's and parents' too), then AfterCheckNode.
            View.AfterCheck += (s, e) =>
            {
                var n = e.Node.Tag as TreeListNode; if (n == null || syncing) return;
                var state = e.Node.Checked ? CheckState.Checked : CheckState.Unchecked;
                if (OptionsBehavior.AllowRecursiveNodeChecking) SetNodeCheckState(n, state, true); else n.CheckState = state;
                AfterCheckNode?.Invoke(this, new NodeEventArgs(n));
            };
            View.NodeMouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Right) { syncing = false; View.SelectedNode = e.Node; }
            };
            View.MouseUp += (s, e) =>
            {
                if (e.Button != MouseButtons.Right || PopupMenuShowing == null) return;
                var hi = CalcHitInfo(e.Location);
                var menu = new Menu.TreeListMenu(this);
                var pe = new PopupMenuShowingEventArgs(menu, hi, e.Location);
                PopupMenuShowing(this, pe);
                if (pe.Allow && pe.Menu != null && pe.Menu.Items.Count > 0)
                {
                    // Shown through the tree's menu manager when it has one (the program gives it the form's bar manager).
                    if (MenuManager is Utils.Menu.IDXMenuManager mm) mm.ShowPopupMenu(pe.Menu, View, e.Location);
                    else pe.Menu.ShowPopup(View, e.Location);
                }
            };
            View.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            View.KeyDown += (s, e) => { OnKeyDown(e); if (e.KeyCode == Keys.F2 && !e.Handled) { e.Handled = true; EditNode(FocusedNode); } };
            View.NodeMouseDoubleClick += (s, e) => { if (OptionsBehavior.Editable && e.Button == MouseButtons.Left && (OptionsBehavior.EditorShowMode == TreeListEditorShowMode.DoubleClick || !OptionsBehavior.AllowExpandOnDblClick || e.Node.Nodes.Count == 0)) EditNode(e.Node.Tag as TreeListNode); };
            View.KeyUp += (s, e) => OnKeyUp(e);
            View.KeyPress += (s, e) => OnKeyPress(e);
            View.MouseDown += (s, e) => OnMouseDown(e);
            View.MouseUp += (s, e) => OnMouseUp(e);
            View.MouseMove += (s, e) => OnMouseMove(e);
            View.MouseClick += (s, e) => OnMouseClick(e);
            View.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            View.Click += (s, e) => OnClick(e);
            View.DoubleClick += (s, e) => OnDoubleClick(e);
            View.DragEnter += (s, e) => OnDragEnter(e);
            View.DragOver += (s, e) => OnDragOver(e);
            View.DragDrop += (s, e) => OnDragDrop(e);
            View.DragLeave += (s, e) => OnDragLeave(e);
            View.ItemDrag += (s, e) => { var n = (e.Item as TreeNode)?.Tag as TreeListNode; if (n != null && OptionsDragAndDrop.DragNodesMode != DragNodesMode.None && OptionsDragAndDrop.DragNodesMode != DragNodesMode.Default) { var a = new BeforeDragNodeEventArgs(n); BeforeDragNode?.Invoke(this, a); if (a.CanDrag) DoDragDrop(n, DragDropEffects.Move | DragDropEffects.Copy); } };
        }
        public TreeListNodes Nodes { get { return nodes; } }
        public TreeListColumnCollection Columns { get; private set; }
        public TreeListBandCollection Bands { get; } = new TreeListBandCollection();
        public TreeListMultiSelection Selection { get; private set; }
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsDragAndDrop OptionsDragAndDrop { get; } = new TreeListOptionsDragAndDrop();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        public TreeListOptionsCustomization OptionsCustomization { get; } = new TreeListOptionsCustomization();
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        public TreeListOptionsPrint OptionsPrint { get; } = new TreeListOptionsPrint();
        public TreeListOptionsNavigation OptionsNavigation { get; } = new TreeListOptionsNavigation();
        public TreeListOptionsClipboard OptionsClipboard { get; } = new TreeListOptionsClipboard();
        public TreeListOptionsLayout OptionsLayout { get; } = new TreeListOptionsLayout();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel(null);
        public object MenuManager { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public object StateImageList { get { return stateImages; } set { stateImages = value; View.StateImageList = value as ImageList; } }
        object stateImages;
        public object SelectImageList { get { return selectImages; } set { selectImages = value; View.ImageList = value as ImageList; } }
        object selectImages;
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        public string ImageIndexFieldName { get; set; }
        public string CheckBoxFieldName { get; set; }
        public object RootValue { get; set; }
        public int TreeLevelWidth { get; set; }
        public int RowHeight { get; set; }
        public int ColumnPanelRowHeight { get; set; }
        public int BestFitVisibleOnly { get; set; }
        /// <summary>
        /// Always false in this stub; the library returns true while the control is being
        /// initialized or loaded.
        /// </summary>
        public bool IsLoading { get { return false; } }
        public string FilterString { get; set; }
        public object ActiveFilterCriteria { get; set; }
        public bool ActiveFilterEnabled { get; set; } = true;
        public Nodes.Operations.TreeListNodesIterator NodesIterator { get { return new Nodes.Operations.TreeListNodesIterator(this); } }
        public ViewInfo.TreeListViewInfo ViewInfo { get { return viewInfo ?? (viewInfo = new ViewInfo.TreeListViewInfo(this)); } }
        ViewInfo.TreeListViewInfo viewInfo;
        /// <summary>
        /// IsEditing is always false and ActiveEditor is always null here, because EditNode edits
        /// in a separate modal dialog and no in-cell editor ever exists. In DevExpress, both report
        /// the inline editor while a cell is being edited.
        /// </summary>
        public bool IsEditing { get { return false; } }
        public XtraEditors.BaseEdit ActiveEditor { get { return null; } }
        public object EditingValue { get; set; }
        public int VisibleNodesCount { get { return AllNodes().Count(n => n.Visible); } }
        public int AllNodesCount { get { return AllNodes().Count(); } }
        public List<TreeListColumn> VisibleColumns { get { return Columns.Cast<TreeListColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex).ToList(); } }
        public TreeListColumn FocusedColumn { get; set; }
        public TreeListNode FocusedNode { get { return focused; } set { SetFocus(value, false); } }
        public object DataSource { get { return dataSource; } set { dataSource = value; LoadFromDataSource(); } }
        public string DataMember { get; set; }
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event BeforeFocusNodeEventHandler BeforeFocusNode;
        public event NodeEventHandler AfterFocusNode;
        public event CheckNodeEventHandler BeforeCheckNode;
        public event NodeEventHandler AfterCheckNode;
        public event BeforeExpandEventHandler BeforeExpand;
        public event NodeEventHandler AfterExpand;
        public event BeforeCollapseEventHandler BeforeCollapse;
        public event NodeEventHandler AfterCollapse;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event CustomDrawNodeCheckBoxEventHandler CustomDrawNodeCheckBox;
        public event NodeCellStyleEventHandler NodeCellStyle;
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEditForEditing;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        /// <summary>
        /// This stub declares CompareNodeValues and CustomColumnSort but never raises them, and
        /// BeginSort, EndSort and ClearSorting do nothing. Nodes therefore keep their insertion
        /// order; DevExpress sorts nodes by their columns' sort settings and consults these events
        /// while doing so.
        /// </summary>
        public event CompareNodeValuesEventHandler CompareNodeValues;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event BeforeDragNodeEventHandler BeforeDragNode;
        public event BeforeDropNodeEventHandler BeforeDropNode;
        public event AfterDragNodeEventHandler AfterDragNode;
        public event CalcNodeDragImageIndexEventHandler CalcNodeDragImageIndex;
        public event NodeChangedEventHandler NodeChanged;
        public event EventHandler SelectionChanged;
        public event EventHandler DragCancelNode;
        public event AfterDropNodeEventHandler AfterDropNode;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event GetStateImageEventHandler GetStateImage;
        public event GetSelectImageEventHandler GetSelectImage;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event FilterNodeEventHandler FilterNode;
        public event EventHandler ColumnChanged;
        public event EventHandler ColumnFilterChanged;
        public event EventHandler ColumnWidthChanged;
        public event EventHandler TopVisibleNodeIndexChanged;
        public event EventHandler LeftCoordChanged;
        internal void RaiseSelectionChanged() { SelectionChanged?.Invoke(this, EventArgs.Empty); }
        internal void RaiseNodeChanged(TreeListNode n, NodeChangeTypeEnum t) { NodeChanged?.Invoke(this, new NodeChangedEventArgs(n, t)); }
        /// <summary>Shows a node's check state in its TreeNode without the check events of a click.</summary>
        internal void ShowCheck(TreeListNode n)
        {
            bool c = n.CheckState == CheckState.Checked, was = syncing;
            if (n.TreeNode.Checked == c) return;
            syncing = true;
            try { n.TreeNode.Checked = c; } finally { syncing = was; }
        }
        internal void RaiseCellValueChanged(TreeListNode n, TreeListColumn c, object v, bool byUser) { CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(c, n, v) { ChangedByUser = byUser }); }
        internal void RaiseCellValueChanging(TreeListNode n, TreeListColumn c, object v, bool byUser) { CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(c, n, v) { ChangedByUser = byUser }); }
        internal int NewId() { return nextId++; }
        void SetFocus(TreeListNode node, bool fromView)
        {
            if (node == focused) return;
            var bf = new BeforeFocusNodeEventArgs(focused, node);
            BeforeFocusNode?.Invoke(this, bf);
            if (!bf.CanFocus) { if (fromView) { syncing = true; View.SelectedNode = focused?.TreeNode; syncing = false; } return; }
            var old = focused;
            focused = node;
            if (!fromView) { syncing = true; try { View.SelectedNode = node?.TreeNode; } finally { syncing = false; } }
            if (!OptionsSelection.MultiSelect) Selection.Raw.Clear();
            else if (node != null && !Selection.Raw.Contains(node)) { if ((ModifierKeys & Keys.Control) == 0) Selection.Raw.Clear(); Selection.Raw.Add(node); }
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
            AfterFocusNode?.Invoke(this, new NodeEventArgs(node));
            RaiseSelectionChanged();
        }
        public void SetFocusedNode(TreeListNode node) { FocusedNode = node; }
        public void SelectNode(TreeListNode node) { if (OptionsSelection.MultiSelect) Selection.Add(node); else FocusedNode = node; }
        public void UnselectNode(TreeListNode node) { Selection.Remove(node); }
        /// <summary>
        /// Adds only the two end nodes to the selection; DevExpress's SelectNodes selects every
        /// node in the range from start to end.
        /// </summary>
        public void SelectNodes(TreeListNode start, TreeListNode end) { Selection.Add(start); Selection.Add(end); }
        public void SelectAll() { Selection.SelectAll(); }
        public void BeginSelection() { }
        public void EndSelection() { RaiseSelectionChanged(); }
        public List<TreeListNode> GetSelectedNodes() { return Selection.ToList(); }
        internal IEnumerable<TreeListNode> AllNodes() { foreach (var n in nodes.Walk()) yield return n; }

        // ---------------------------------------------------------- building
        /// <summary>Adds a node with the given cell values (an array by column) under the parent (null: at the root).</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) { return AppendNode(nodeData, parentNode, null); }
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var coll = parentNode == null ? nodes : parentNode.Nodes;
            var n = new TreeListNode(NewId(), coll) { Tag = tag };
            n.Load(nodeData);
            coll.AddNode(n);
            RaiseNodeChanged(n, NodeChangeTypeEnum.Add);
            return n;
        }
        public TreeListNode AppendNode(object nodeData, int parentNodeId) { return AppendNode(nodeData, parentNodeId < 0 ? null : FindNodeByID(parentNodeId)); }
        public TreeListNode AppendNode(object nodeData, int parentNodeId, int imageIndex, int selectImageIndex, int stateImageIndex)
        {
            var n = AppendNode(nodeData, parentNodeId);
            n.ImageIndex = imageIndex; n.SelectImageIndex = selectImageIndex; n.StateImageIndex = stateImageIndex;
            return n;
        }
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, int imageIndex, int selectImageIndex, int stateImageIndex, CheckState checkState)
        {
            var n = AppendNode(nodeData, parentNode);
            n.ImageIndex = imageIndex; n.SelectImageIndex = selectImageIndex; n.StateImageIndex = stateImageIndex; n.CheckState = checkState;
            return n;
        }
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, CheckState checkState, object tag) { var n = AppendNode(nodeData, parentNode, tag); n.CheckState = checkState; return n; }
        public void DeleteNode(TreeListNode node)
        {
            if (node == null) return;
            if (node == focused || node.HasAsChild(focused)) FocusedNode = null;
            Selection.Raw.RemoveAll(n => n == node || node.HasAsChild(n));
            node.Owner.RemoveNode(node);
            RaiseNodeChanged(node, NodeChangeTypeEnum.Remove);
        }
        public void DeleteSelectedNodes() { foreach (var n in Selection.ToList()) DeleteNode(n); }
        public void ClearNodes() { FocusedNode = null; Selection.Raw.Clear(); nodes.Clear(); }
        public void MoveNode(TreeListNode node, TreeListNode newParent) { MoveNode(node, newParent, false); }
        public bool MoveNode(TreeListNode node, TreeListNode newParent, bool moveToChildren)
        {
            if (node == null || node == newParent || node.HasAsChild(newParent)) return false;
            node.Owner.RemoveNode(node);
            var coll = newParent == null ? nodes : newParent.Nodes;
            node.Owner = coll;
            coll.AddNode(node);
            return true;
        }
        public TreeListNode CopyNode(TreeListNode node, TreeListNode newParent, bool cloneChildren)
        {
            var n = AppendNode(node.Values(), newParent, node.Tag);
            if (cloneChildren) foreach (var c in node.Nodes.ToList()) CopyNode(c, n, true);
            return n;
        }
        public void SetNodeIndex(TreeListNode node, int index) { node.Owner.Move(node, index); }
        public int GetNodeIndex(TreeListNode node) { return node?.Owner.IndexOf(node) ?? -1; }
        public TreeListNode FindNodeByID(int id) { return AllNodes().FirstOrDefault(n => n.Id == id); }
        public TreeListNode FindNodeByFieldValue(string fieldName, object value) { return AllNodes().FirstOrDefault(n => Equals(n.GetValue(fieldName), value)); }
        public TreeListNode FindNodeByKeyID(object keyValue) { return FindNodeByFieldValue(KeyFieldName, keyValue); }
        public TreeListNode FindNode(Predicate<TreeListNode> match) { return AllNodes().FirstOrDefault(n => match(n)); }
        public List<TreeListNode> FindNodes(Predicate<TreeListNode> match) { return AllNodes().Where(n => match(n)).ToList(); }
        /// <summary>
        /// Both overloads are empty, and the FilterNode event is never raised, so FilterString,
        /// ActiveFilterCriteria and the filter options hide no nodes; the library evaluates the
        /// filter and hides nodes that don't match.
        /// </summary>
        public void FilterNodes() { }
        public void FilterNodes(TreeListNodes nodes) { }
        public TreeListNode GetNodeByVisibleIndex(int index) { return AllNodes().Where(n => n.Visible).Skip(index).FirstOrDefault(); }
        public int GetVisibleIndexByNode(TreeListNode node) { return AllNodes().Where(n => n.Visible).ToList().IndexOf(node); }
        public object GetDataRecordByNode(TreeListNode node) { return node?.DataRecord; }
        public List<TreeListNode> GetNodeList() { return AllNodes().ToList(); }
        public void ExpandAll() { View.BeginUpdate(); foreach (var n in AllNodes()) n.Expanded = true; View.EndUpdate(); }
        /// <summary>Copies the selected nodes' texts (one line each) to the clipboard.</summary>
        public void CopyToClipboard()
        {
            var text = string.Join("\r\n", Selection.Cast<TreeListNode>().Select(n => string.Join("\t", VisibleColumns.Select(c => n.GetDisplayText(c)))));
            try { if (text.Length > 0) Clipboard.SetText(text); } catch (Exception) { }
        }
        /// <summary>Paste / Paste as Child: a new node beside (or under) the focused node; Adding is raised before it is added.</summary>
        public void PasteNode(bool asChild)
        {
            var parent = asChild ? FocusedNode : FocusedNode?.ParentNode;
            var coll = parent == null ? nodes : parent.Nodes;
            var n = new TreeListNode(NewId(), coll);
            RaiseNodeChanged(n, NodeChangeTypeEnum.Adding);
            coll.AddNode(n);
            RaiseNodeChanged(n, NodeChangeTypeEnum.Add);
            FocusedNode = n;
        }
        public void CollapseAll() { View.BeginUpdate(); foreach (var n in AllNodes()) n.Expanded = false; View.EndUpdate(); }
        public void ExpandToLevel(int level) { foreach (var n in AllNodes()) n.Expanded = n.Level < level; }
        public void CheckAll() { foreach (var n in AllNodes()) n.Checked = true; }
        public void UncheckAll() { foreach (var n in AllNodes()) n.Checked = false; }
        /// <summary>Sets a node's check state without check events; recursive also sets its child nodes and updates its parents from their children.</summary>
        public void SetNodeCheckState(TreeListNode node, CheckState state, bool recursive)
        {
            if (node == null) return;
            syncing = true;
            try
            {
                SetCheck(node, state, recursive);
                if (recursive)
                    for (var p = node.ParentNode; p != null; p = p.ParentNode)
                    {
                        var states = p.Nodes.Select(c => c.CheckState).Distinct().ToList();
                        p.CheckState = states.Count == 1 ? states[0] : CheckState.Indeterminate;
                    }
            }
            finally { syncing = false; }
        }
        static void SetCheck(TreeListNode node, CheckState state, bool recursive)
        {
            node.CheckState = state;
            if (recursive) foreach (var c in node.Nodes) SetCheck(c, state, true);
        }
        public List<TreeListNode> GetAllCheckedNodes() { return AllNodes().Where(n => n.Checked).ToList(); }
        public void BeginUpdate() { if (updating++ == 0) View.BeginUpdate(); }
        public void EndUpdate() { if (updating > 0 && --updating == 0) View.EndUpdate(); }
        public void BeginUnboundLoad() { BeginUpdate(); }
        public void EndUnboundLoad() { EndUpdate(); }
        public void BeginInit() { }
        /// <summary>
        /// OptionsView, Appearance.Row and the drag settings reach the TreeView only in
        /// ApplyOptions. That runs only from EndInit, ForceInitialize and OnCreateControl, so a
        /// change made later needs one of these calls before it shows. DevExpress applies option
        /// changes at once.
        /// </summary>
        public void EndInit() { ApplyOptions(); }
        public void BeginSort() { }
        public void EndSort() { }
        public void LayoutChanged() { RefreshTexts(); }
        public void RefreshDataSource() { LoadFromDataSource(); }
        public void RefreshNode(TreeListNode node) { node?.UpdateText(); }
        public void RefreshCell(TreeListNode node, TreeListColumn column) { node?.UpdateText(); }
        public void InvalidateNode(TreeListNode node) { node?.UpdateText(); }
        public void InvalidateNodes() { RefreshTexts(); }
        public void InvalidateColumnHeader(TreeListColumn column) { }
        public void MakeNodeVisible(TreeListNode node)
        {
            // The parents are expanded first: a parent whose children are built on expanding
            // (BeforeExpand) may replace the node, which then is no longer in the tree.
            var parents = new List<TreeListNode>();
            for (var p = node?.ParentNode; p != null; p = p.ParentNode) parents.Insert(0, p);
            foreach (var p in parents) if (!p.Expanded) p.Expanded = true;
            if (node?.TreeNode?.TreeView != null) node.TreeNode.EnsureVisible();
        }
        /// <summary>
        /// Both overloads are empty; the library resizes columns to fit their content. Columns have
        /// no on-screen width in this stub anyway.
        /// </summary>
        public void BestFitColumns() { }
        public void BestFitColumns(bool b) { }
        public void PostEditor() { }
        public void CloseEditor() { }
        /// <summary>
        /// Opens EditNode's modal dialog for all editable visible columns of the focused node,
        /// whereas DevExpress opens an in-place editor in the focused cell. PostEditor,
        /// CloseEditor, HideEditor and the edit-cancel members next to it do nothing, because the
        /// dialog commits or discards its values before it returns.
        /// </summary>
        public void ShowEditor() { EditNode(FocusedNode); }
        /// <summary>Edits the node's editable columns in a small dialog (one editor per column); OK writes the values back.</summary>
        public void EditNode(TreeListNode node)
        {
            if (node == null || !OptionsBehavior.Editable || OptionsBehavior.ReadOnly) return;
            var cols = VisibleColumns.Where(c => c.OptionsColumn.AllowEdit && !c.OptionsColumn.ReadOnly).ToList();
            if (cols.Count == 0) return;
            var c0 = new CancelEventArgs();
            ShowingEditor?.Invoke(this, c0);
            if (c0.Cancel) return;
            var form = new Form { Text = node.GetDisplayText(VisibleColumns.First()), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            var table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            var editors = new List<Tuple<TreeListColumn, Control>>();
            foreach (var col in cols)
            {
                var item = col.ColumnEdit;
                var ge = new GetCustomNodeCellEditEventArgs(col, node) { RepositoryItem = item };
                CustomNodeCellEdit?.Invoke(this, ge);
                CustomNodeCellEditForEditing?.Invoke(this, ge);
                item = ge.RepositoryItem;
                object v = node.GetValue(col);
                Control ed;
                if (item is RepositoryItemCheckEdit || (item == null && v is bool)) ed = new CheckBox { Checked = v is bool && (bool)v, AutoSize = true };
                else
                {
                    var be = item?.CreateEditor() ?? new XtraEditors.TextEdit();
                    if (item != null) { be.Properties.Assign(item); CopyItems(item, be.Properties); }
                    be.Width = 200;
                    be.EditValue = v;
                    ed = be;
                }
                table.Controls.Add(new Label { Text = col.GetCaption(), AutoSize = true, Anchor = AnchorStyles.Left });
                table.Controls.Add(ed);
                editors.Add(Tuple.Create(col, ed));
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom };
            buttons.Controls.Add(cancel); buttons.Controls.Add(ok);
            form.Controls.Add(table); form.Controls.Add(buttons);
            form.AcceptButton = ok; form.CancelButton = cancel;
            ShownEditor?.Invoke(this, EventArgs.Empty);
            if (form.ShowDialog(FindForm()) == DialogResult.OK)
                foreach (var t in editors)
                {
                    object nv = t.Item2 is CheckBox ? (object)((CheckBox)t.Item2).Checked : ((XtraEditors.BaseEdit)t.Item2).EditValue;
                    if (ValidatingEditor != null)
                    {
                        var ve = new XtraEditors.Controls.BaseContainerValidateEditorEventArgs(nv);
                        FocusedColumn = t.Item1;
                        ValidatingEditor(this, ve);
                        if (!ve.Valid) continue;
                        nv = ve.Value;
                    }
                    if (!Equals(nv, node.GetValue(t.Item1))) node.SetValue(t.Item1, nv, true);
                }
            HiddenEditor?.Invoke(this, EventArgs.Empty);
            form.Dispose();
        }
        static void CopyItems(RepositoryItem from, RepositoryItem to)
        {
            var a = from as RepositoryItemComboBox; var b = to as RepositoryItemComboBox;
            if (a != null && b != null) foreach (var i in a.Items) b.Items.Add(i);
            var ia = from as RepositoryItemImageComboBox; var ib = to as RepositoryItemImageComboBox;
            if (ia != null && ib != null) foreach (XtraEditors.Controls.ImageComboBoxItem i in ia.Items) ib.Items.Add(i);
            var s1 = from as RepositoryItemSpinEdit; var s2 = to as RepositoryItemSpinEdit;
            if (s1 != null && s2 != null) { s2.MinValue = s1.MinValue; s2.MaxValue = s1.MaxValue; s2.Increment = s1.Increment; s2.IsFloatValue = s1.IsFloatValue; }
        }
        public void HideEditor() { }
        public void CancelCurrentEdit() { }
        public void EndCurrentEdit() { }
        public void ShowCustomization() { }
        public void DestroyCustomization() { }
        public void ClearSorting() { }
        public void ClearColumnsFilter() { }
        public void ForceInitialize() { ApplyOptions(); }
        /// <summary>
        /// Every export writes the same tab-separated text through WriteText, whatever the method
        /// or file extension: a caption line, then one line per node indented by two spaces per
        /// level. DevExpress writes a real XLSX, XLS, CSV, PDF or HTML document.
        /// </summary>
        public void ExportToXlsx(string path) { WriteText(path); }
        public void ExportToXls(string path) { WriteText(path); }
        public void ExportToCsv(string path) { WriteText(path); }
        public void ExportToPdf(string path) { WriteText(path); }
        public void ExportToHtml(string path) { WriteText(path); }
        /// <summary>
        /// Printing and print preview do nothing here; DevExpress prints or previews the tree
        /// through its printing library.
        /// </summary>
        public void ShowPrintPreview() { }
        public void Print() { }
        /// <summary>
        /// The layout save and restore methods, including the stream and registry ones, are empty,
        /// so no column or option layout is stored or read back. The library saves and restores the
        /// control's layout to these targets.
        /// </summary>
        public void SaveLayoutToXml(string path) { }
        public void RestoreLayoutFromXml(string path) { }
        public void SaveLayoutToStream(System.IO.Stream s) { }
        public void RestoreLayoutFromStream(System.IO.Stream s) { }
        public void SaveLayoutToRegistry(string path) { }
        public void RestoreLayoutFromRegistry(string path) { }
        void WriteText(string path)
        {
            using (var w = new System.IO.StreamWriter(path))
            {
                var cols = VisibleColumns;
                w.WriteLine(string.Join("\t", cols.Select(c => c.GetCaption())));
                foreach (var n in AllNodes()) w.WriteLine(new string(' ', n.Level * 2) + string.Join("\t", cols.Select(c => n.GetDisplayText(c))));
            }
        }
        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            var h = View.HitTest(pt);
            var node = h.Node?.Tag as TreeListNode;
            HitInfoType t = HitInfoType.Empty;
            if (h.Node != null)
                t = (h.Location & TreeViewHitTestLocations.StateImage) != 0 ? HitInfoType.NodeCheckBox
                  : (h.Location & TreeViewHitTestLocations.PlusMinus) != 0 ? HitInfoType.Button
                  : (h.Location & TreeViewHitTestLocations.Image) != 0 ? HitInfoType.SelectImage : HitInfoType.Cell;
            // Column is always the first visible column, whatever the point. DevExpress reports
            // the column under the point and sets Column for column headers too. Here a header
            // click cannot occur, because the TreeView shows no headers.
            return new TreeListHitInfo { Node = node, Column = VisibleColumns.FirstOrDefault(), HitInfoType = t, MousePoint = pt };
        }
        internal string DisplayText(TreeListNode node, TreeListColumn column)
        {
            object v = node.GetValue(column);
            string text = column.ColumnEdit != null ? column.ColumnEdit.GetDisplayText(column.Format, v) : column.Format.FormatType != FormatType.None ? column.Format.GetDisplayText(v) : Convert.ToString(v);
            if (CustomColumnDisplayText != null) { var e = new CustomColumnDisplayTextEventArgs(node, column, v, text); CustomColumnDisplayText(this, e); text = e.DisplayText; }
            return text;
        }
        internal string LineText(TreeListNode node)
        {
            var cols = VisibleColumns;
            if (cols.Count == 0) return Convert.ToString(node.GetValue(0));
            var parts = cols.Select(c => DisplayText(node, c)).ToList();
            string first = parts[0];
            var rest = parts.Skip(1).Where(p => !string.IsNullOrEmpty(p)).ToList();
            return rest.Count == 0 ? first : first + "    " + string.Join(" | ", rest);
        }
        void RefreshTexts() { View.BeginUpdate(); foreach (var n in AllNodes()) n.UpdateText(); View.EndUpdate(); }
        void ApplyOptions()
        {
            View.CheckBoxes = OptionsView.ShowCheckBoxes || OptionsView.CheckBoxStyle == DefaultNodeCheckBoxStyle.Check;
            View.ShowRootLines = OptionsView.ShowRoot;
            View.ShowPlusMinus = OptionsView.ShowButtons;
            View.ShowLines = OptionsView.ShowTreeLines;
            View.AllowDrop = AllowDrop || OptionsDragAndDrop.DragNodesMode == DragNodesMode.Single || OptionsDragAndDrop.DragNodesMode == DragNodesMode.Multiple;
            if (!Appearance.Row.BackColor.IsEmpty) View.BackColor = Appearance.Row.BackColor;
            if (!Appearance.Row.ForeColor.IsEmpty) View.ForeColor = Appearance.Row.ForeColor;
            if (Appearance.Row.IsFontSet || Appearance.Row.FontStyleDelta != FontStyle.Regular || Appearance.Row.FontSizeDelta != 0) View.Font = Appearance.Row.GetFont(Font);
            RefreshTexts();
        }
        protected override void OnCreateControl() { base.OnCreateControl(); ApplyOptions(); }
        internal void ColumnsChanged() { if (IsHandleCreated) RefreshTexts(); }
        internal static object FieldValue(object item, string field)
        {
            if (item == null || string.IsNullOrEmpty(field)) return null;
            var drv = item as System.Data.DataRowView;
            if (drv != null) return drv.Row.Table.Columns.Contains(field) ? drv[field] : null;
            var p = TypeDescriptor.GetProperties(item)[field];
            return p?.GetValue(item);
        }
        /// <summary>Builds nodes from a list whose rows name their key and parent key.</summary>
        void LoadFromDataSource()
        {
            var list = dataSource as IList ?? (dataSource as IListSource)?.GetList();
            ClearNodes();
            if (list == null) return;
            if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns && list.Count > 0)
                foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(list[0]))
                    if (p.Name != KeyFieldName && p.Name != ParentFieldName) { var c = Columns.AddField(p.Name); c.Visible = true; }
            var byKey = new Dictionary<object, TreeListNode>();
            var pending = new List<Tuple<object, object>>();
            BeginUnboundLoad();
            foreach (var row in list)
            {
                var n = AppendNode(null, null);
                n.DataRecord = row;
                object key = FieldValue(row, KeyFieldName);
                if (key != null) byKey[key] = n;
                pending.Add(Tuple.Create(row, (object)n));
            }
            foreach (var p in pending)
            {
                object parentKey = FieldValue(p.Item1, ParentFieldName);
                TreeListNode parent;
                if (parentKey != null && !Equals(parentKey, RootValue) && byKey.TryGetValue(parentKey, out parent) && parent != p.Item2) MoveNode((TreeListNode)p.Item2, parent);
            }
            EndUnboundLoad();
            RefreshTexts();
        }
    }
}
