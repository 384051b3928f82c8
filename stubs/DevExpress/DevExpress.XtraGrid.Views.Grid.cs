// Stand-in for the DevExpress namespace DevExpress.XtraGrid.Views.Grid (not served by any registry): members as the project calls them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum NewItemRowPosition { None, Top, Bottom }
    public enum GridMenuType { User, Summary, Column, Group, Row, AutoFilter }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
    public enum GroupDrawMode { Default, Standard, Office }
    public enum ShowGroupFooter { Hidden, VisibleIfExpanded, VisibleAlways }
    public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }

    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);
    public class InitNewRowEventArgs : EventArgs
    {
        public InitNewRowEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; private set; }
    }

    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);
    public class RowCellClickEventArgs : MouseEventArgs
    {
        public RowCellClickEventArgs(MouseEventArgs e, int rowHandle, GridColumn column, object cellValue) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; Column = column; CellValue = cellValue; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public bool Handled { get; set; }
        public Point Location2 { get { return Location; } }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);
    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; }
        public int RowHandle { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance) { RowHandle = rowHandle; Column = column; Appearance = appearance; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public object CellValue { get; internal set; }
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance) { RowHandle = rowHandle; Appearance = appearance; }
        public int RowHandle { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public bool HighPriority { get; set; }
    }

    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);
    public class RowIndicatorCustomDrawEventArgs : EventArgs
    {
        public RowIndicatorCustomDrawEventArgs(Utils.Drawing.GraphicsCache cache, int rowHandle, Rectangle bounds) { Cache = cache; RowHandle = rowHandle; Bounds = bounds; Info = new IndicatorObjectInfoArgs { Cache = cache, Bounds = bounds }; }
        public Utils.Drawing.GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
        public int RowHandle { get; private set; }
        public Rectangle Bounds { get; private set; }
        public IndicatorObjectInfoArgs Info { get; private set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool Handled { get; set; }
        public Utils.Drawing.ObjectPainter Painter { get; } = new IndicatorObjectPainter();
        /// <summary>
        /// DefaultDraw paints nothing in this stub. In DevExpress it draws the indicator's default
        /// look at the point in the handler where it is called.
        /// </summary>
        public void DefaultDraw() { }
    }
    /// <summary>Draws a row indicator: its face (without the grid's glyph) and its display text.</summary>
    public class IndicatorObjectPainter : Utils.Drawing.ObjectPainter
    {
        public override void DrawObject(Utils.Drawing.ObjectInfoArgs e)
        {
            var i = e as IndicatorObjectInfoArgs;
            if (i?.Graphics == null) return;
            i.Graphics.FillRectangle(SystemBrushes.Control, i.Bounds.X, i.Bounds.Y, i.Bounds.Width - 1, i.Bounds.Height - 1);
            TextRenderer.DrawText(i.Graphics, i.DisplayText, i.Appearance.GetFont(Control.DefaultFont), i.Bounds, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
    public class IndicatorObjectInfoArgs : Utils.Drawing.ObjectInfoArgs
    {
        public string DisplayText { get; set; }
        public Utils.Drawing.IndicatorKind Kind { get; set; }
        public int ImageIndex { get; set; } = -1;
        public bool IsRowIndicator { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);
    public class ColumnHeaderCustomDrawEventArgs : EventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(Utils.Drawing.GraphicsCache cache, GridColumn column, Rectangle bounds) { Cache = cache; Column = column; Bounds = bounds; }
        public Utils.Drawing.GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
        public GridColumn Column { get; private set; }
        public Rectangle Bounds { get; private set; }
        public bool Handled { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public XtraGrid.Drawing.GridColumnInfoArgs Info { get; } = new XtraGrid.Drawing.GridColumnInfoArgs();
        /// <summary>
        /// In this stub Painter is always null and DefaultDraw paints nothing. In DevExpress the
        /// event gives the header's own painter, and DefaultDraw draws the standard header.
        /// </summary>
        public object Painter { get { return null; } }
        public void DefaultDraw() { }
    }

    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem item) { RowHandle = rowHandle; Column = column; RepositoryItem = item; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
        public object CellValue { get; internal set; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, Menu.GridViewMenu menu, GridHitInfo hitInfo) { MenuType = menuType; Menu = menu; HitInfo = hitInfo; Allow = true; }
        public GridMenuType MenuType { get; private set; }
        public Menu.GridViewMenu Menu { get; set; }
        public GridHitInfo HitInfo { get; private set; }
        public Point Point { get { return HitInfo?.HitPoint ?? Point.Empty; } }
        public bool Allow { get; set; }
        public bool ShowCustomMenu { get; set; }
    }

    public class GridOptionsView : ColumnViewOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public bool ShowHorizontalLines { get; set; } = true;
        public DefaultBoolean ShowHorzLines { get; set; }
        public DefaultBoolean ShowVertLines { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowPreview { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowChildrenInGroupPanel { get; set; }
        public bool ColumnAutoWidth { get; set; } = true;
        public bool RowAutoHeight { get; set; }
        public bool ColumnHeaderAutoHeight { get; set; }
        public DefaultBoolean ColumnHeaderAutoHeightEx { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool AllowCellMerge { get; set; }
        public bool AllowHtmlDrawHeaders { get; set; }
        public bool AllowHtmlDrawGroups { get; set; }
        public bool AutoCalcPreviewLineCount { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public GroupDrawMode GroupDrawMode { get; set; }
        public ShowGroupFooter GroupFooterShowMode { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public DefaultBoolean BestFitMaxRowCount { get; set; }
        public bool ShowBands { get; set; } = true;
        public bool ShowColumns { get; set; } = true;
        public int HeaderFilterButtonShowMode { get; set; }
        public string NewItemRowText { get; set; }
        public XtraEditors.Controls.CheckBoxStyle CheckBoxStyle { get; set; }
        public bool AutoWidth { get { return ColumnAutoWidth; } set { ColumnAutoWidth = value; } }
    }

    public class GridOptionsBehavior : ColumnViewOptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public bool AllowFixedGroups { get; set; }
        public bool AllowPixelScrolling { get; set; }
        public bool AllowPartialRedrawOnScrolling { get; set; } = true;
        public bool AllowExpandOnDblClick { get; set; } = true;
        public bool AutoExpandAllGroups { get; set; }
        public bool CopyToClipboardWithColumnHeaders { get; set; }
        public bool AlignGroupSummaryInGroupRow { get; set; }
        public bool SummariesIgnoreNullValues { get; set; }
        public bool AllowValidationErrors { get; set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowRowSizing { get; set; }
        public bool AllowBandMoving { get; set; } = true;
        public bool AllowBandResizing { get; set; } = true;
        public bool AllowChangeBandParent { get; set; }
        public bool AllowChangeColumnParent { get; set; }
        public bool ShowBandsInCustomizationForm { get; set; } = true;
        public int CustomizationFormSearchBoxVisible { get; set; }
    }

    public class GridOptionsSelection : ColumnViewOptionsSelection
    {
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public bool KeepSelectedOnClick { get; set; } = true;
        public bool ShowCheckBoxSelectorInColumnHeader { get; set; }
        public int CheckBoxSelectorColumnWidth { get; set; }
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowGroupSortSummaryItems { get; set; } = true;
        public bool ShowAutoFilterRowItem { get; set; } = true;
        public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
        public bool ShowAddNewSummaryItem { get; set; }
        public bool ShowSplitItem { get; set; }
    }

    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
        public bool AllowZoomDetail { get; set; } = true;
        public bool SmartDetailExpand { get; set; } = true;
        public bool AllowExpandEmptyDetails { get; set; }
    }

    public class GridOptionsNavigation
    {
        public bool AutoFocusNewRow { get; set; }
        public bool AutoMoveRowFocus { get; set; } = true;
        public bool EnterMoveNextColumn { get; set; }
        public bool UseTabKey { get; set; } = true;
        public bool MoveOnEdit { get; set; } = true;
    }

    public class GridOptionsHint
    {
        public bool ShowCellHints { get; set; } = true;
        public bool ShowColumnHeaderHints { get; set; } = true;
        public bool ShowFooterHints { get; set; } = true;
    }

    public class GridOptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    public class GridOptionsPrint : ViewPrintOptionsBase
    {
        public bool PrintDetails { get; set; }
        public bool PrintGroupFooter { get; set; } = true;
        public bool ExpandAllDetails { get; set; }
        public bool PrintPreview { get; set; }
    }

    public class GridViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupFooter { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject Preview { get; } = new AppearanceObject();
        public AppearanceObject HorzLine { get; } = new AppearanceObject();
        public AppearanceObject VertLine { get; } = new AppearanceObject();
        public AppearanceObject ViewCaption { get; } = new AppearanceObject();
        public AppearanceObject TopNewRow { get; } = new AppearanceObject();
        public AppearanceObject BandPanel { get; } = new AppearanceObject();
        public AppearanceObject FixedLine { get; } = new AppearanceObject();
        public AppearanceObject ColumnFilterButton { get; } = new AppearanceObject();
        public AppearanceObject DetailTip { get; } = new AppearanceObject();
        public AppearanceObject FilterPanel { get; } = new AppearanceObject();
        public AppearanceObject RowSeparator { get; } = new AppearanceObject();
        public AppearanceObject SelectedRowFocused { get { return SelectedRow; } }
    }

    /// <summary>A table view of the grid: rows and columns in the grid control's DataGridView.</summary>
    public class GridView : ColumnView
    {
        public GridView() { }
        public GridView(GridControl grid) : base(grid) { }
        internal Scrolling.ScrollInfo ScrollInfo { get { return new Scrolling.ScrollInfo(GridControl); } }
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public override ColumnViewOptionsBehavior OptionsBehaviorBase { get { return OptionsBehavior; } }
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsHint OptionsHint { get; } = new GridOptionsHint();
        public GridOptionsCustomizationForm OptionsCustomizationForm { get; } = new GridOptionsCustomizationForm();
        public new GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public ColumnViewOptionsToolTip OptionsToolTip { get; } = new ColumnViewOptionsToolTip();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridViewAppearances AppearancePrint { get; } = new GridViewAppearances();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public int RowHeight { get; set; } = -1;
        public int IndicatorWidth { get; set; } = -1;
        public int ColumnPanelRowHeight { get; set; } = -1;
        public int GroupRowHeight { get; set; }
        public int FixedLineWidth { get; set; }
        public int HorzScrollStep { get; set; }
        public int BestFitMaxRowCount { get; set; } = -1;
        public int LevelIndent { get; set; }
        public int PreviewIndent { get; set; }
        /// <summary>
        /// This stub never groups rows, so GroupCount is always 0. In DevExpress it returns the
        /// number of columns the view is grouped by.
        /// </summary>
        public int GroupCount { get { return 0; } }
        public string GroupPanelText { get; set; }
        public string PreviewFieldName { get; set; }
        public XtraEditors.ScrollVisibility HorzScrollVisibility { get; set; }
        public XtraEditors.ScrollVisibility VertScrollVisibility { get; set; }
        public Form CustomizationForm { get; private set; }
        public Rectangle CustomizationFormBounds { get; set; }
        public GridGroupSummaryItemCollection GroupSummary { get; } = new GridGroupSummaryItemCollection();
        public StyleFormatConditionCollection FormatConditions { get; } = new StyleFormatConditionCollection();
        public GridFormatRuleCollection FormatRules { get; } = new GridFormatRuleCollection();
        public GridColumnSortInfoCollection SortInfoEx { get; } = new GridColumnSortInfoCollection();
        protected override bool OptionsSelectionMulti { get { return OptionsSelection.MultiSelect; } }
        /// <summary>
        /// Of the events below, this class raises only CustomDrawRowIndicator,
        /// CustomDrawColumnHeader, RowCellClick, RowClick, RowCellStyle, RowStyle,
        /// CustomRowCellEdit, PopupMenuShowing, TopRowChanged and ColumnWidthChanged.
        /// CustomDrawCell, CustomDrawFooterCell, CustomRowCellEditForEditing, LeftCoordChanged, the
        /// customization-form events, ColumnPositionChanged, CustomSummaryCalculate, CalcRowHeight,
        /// CellMerge, CustomColumnSort and Layout are never raised, unlike DevExpress, which raises
        /// them while it draws, edits and lays out the view.
        /// </summary>
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event RowCellCustomDrawEventHandler CustomDrawFooterCell;
        public event RowCellClickEventHandler RowCellClick;
        public event RowClickEventHandler RowClick;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event CustomRowCellEditEventHandler CustomRowCellEditForEditing;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event EventHandler TopRowChanged;
        public event EventHandler LeftCoordChanged;
        public event EventHandler ShowCustomizationForm;
        public event EventHandler ShowCustomizationFormEvent;
        public event EventHandler HideCustomizationForm;
        public event EventHandler ColumnWidthChanged;
        public event EventHandler ColumnPositionChanged;
        public event Data.CustomSummaryEventHandler CustomSummaryCalculate;
        public event CalcRowHeightEventHandler CalcRowHeight;
        public event CellMergeEventHandler CellMerge;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event EventHandler Layout;
        public GridHitInfo CalcHitInfo(Point pt)
        {
            var hi = new GridHitInfo { HitPoint = pt };
            var g = Dgv;
            if (g == null) return hi;
            var h = g.HitTest(pt.X, pt.Y);
            hi.RowHandle = h.RowIndex >= 0 ? h.RowIndex : GridControl.InvalidRowHandle;
            hi.Column = h.ColumnIndex >= 0 ? ColumnOf(g.Columns[h.ColumnIndex]) : null;
            switch (h.Type)
            {
                case DataGridViewHitTestType.Cell: hi.HitTest = GridHitTest.RowCell; break;
                case DataGridViewHitTestType.ColumnHeader: hi.HitTest = GridHitTest.Column; break;
                case DataGridViewHitTestType.RowHeader: hi.HitTest = GridHitTest.RowIndicator; break;
                case DataGridViewHitTestType.TopLeftHeader: hi.HitTest = GridHitTest.ColumnPanel; break;
                // Every other spot, scroll bars included, reads as EmptyRow here. DevExpress tells
                // such areas apart, for example as VScrollBar or HScrollBar.
                default: hi.HitTest = GridHitTest.EmptyRow; break;
            }
            return hi;
        }
        public GridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }
        public override Base.ViewInfo.BaseViewInfo GetViewInfo() { return new GridViewInfo(this); }
        /// <summary>
        /// Only the rows now on screen are measured here. DevExpress measures up to
        /// BestFitMaxRowCount rows, which by default means all of them.
        /// </summary>
        public void BestFitColumns() { Dgv?.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells); }
        public void BestFitColumns(bool b) { BestFitColumns(); }
        /// <summary>
        /// The group, master-detail, customization-form and find-panel calls from here on have
        /// empty bodies in this stub. DevExpress performs them.
        /// </summary>
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public void ExpandMasterRow(int rowHandle) { }
        public void CollapseMasterRow(int rowHandle) { }
        public void FocusInvalidRow() { }
        public void ShowCustomization() { }
        public void ShowCustomization(Point location) { }
        public void DestroyCustomization() { }
        public void HideCustomization() { }
        public void ColumnsCustomization() { }
        public void ShowFindPanel() { }
        public void HideFindPanel() { }
        public void CopyToClipboard() { var g = Dgv; if (g != null && g.GetCellCount(DataGridViewElementStates.Selected) > 0) Clipboard.SetDataObject(g.GetClipboardContent()); }
        public void ClearGrouping() { }
        /// <summary>
        /// There are no group or detail rows in this stub, so these queries give fixed answers:
        /// level 0, an invalid handle, no children, never expanded, and empty group text and value.
        /// DevExpress reads them from the row's actual place in the grouping.
        /// </summary>
        public int GetRowLevel(int rowHandle) { return 0; }
        public int GetParentRowHandle(int rowHandle) { return GridControl.InvalidRowHandle; }
        public int GetChildRowHandle(int rowHandle, int index) { return GridControl.InvalidRowHandle; }
        public int GetChildRowCount(int rowHandle) { return 0; }
        public bool GetRowExpanded(int rowHandle) { return false; }
        public void SetRowExpanded(int rowHandle, bool expanded) { }
        public void SetMasterRowExpanded(int rowHandle, bool expanded) { }
        public string GetGroupRowDisplayText(int rowHandle) { return ""; }
        public object GetGroupRowValue(int rowHandle) { return null; }
        internal override void ApplyOptions(DataGridView g)
        {
            base.ApplyOptions(g);
            g.RowHeadersVisible = OptionsView.ShowIndicator;
            g.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            g.AllowUserToAddRows = OptionsBehavior.AllowAddRows == DefaultBoolean.True && OptionsView.NewItemRowPosition != NewItemRowPosition.None && IsEditable;
            g.AllowUserToDeleteRows = OptionsBehavior.AllowDeleteRows == DefaultBoolean.True && IsEditable;
            g.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
            g.AllowUserToResizeColumns = OptionsCustomization.AllowColumnResizing;
            g.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            if (OptionsView.RowAutoHeight) g.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            if (RowHeight > 0) g.RowTemplate.Height = RowHeight;
            if (IndicatorWidth > 0) g.RowHeadersWidth = Math.Max(4, IndicatorWidth);
            g.SelectionMode = OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect || FocusRectStyle == DrawFocusRectStyle.CellFocus ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
            if (OptionsView.EnableAppearanceOddRow && !Appearance.OddRow.BackColor.IsEmpty) g.AlternatingRowsDefaultCellStyle.BackColor = Appearance.OddRow.BackColor;
            if (!Appearance.Row.BackColor.IsEmpty) g.RowsDefaultCellStyle.BackColor = Appearance.Row.BackColor;
            if (!Appearance.Row.ForeColor.IsEmpty) g.RowsDefaultCellStyle.ForeColor = Appearance.Row.ForeColor;
            // (a delta set back to 0 gives the grid's own font again)
            g.RowsDefaultCellStyle.Font = Appearance.Row.IsFontSet || Appearance.Row.FontSizeDelta != 0 || Appearance.Row.FontStyleDelta != FontStyle.Regular ? Appearance.Row.GetFont(g.Font) : null;
            // the rows are as high as their font needs (a text higher than the cell is not drawn)
            if (RowHeight <= 0) g.RowTemplate.Height = Math.Max(22, (g.RowsDefaultCellStyle.Font ?? g.Font).Height + 7);
            g.ColumnHeadersDefaultCellStyle.Font = Appearance.HeaderPanel.GetFont(g.Font);
            // so is the header (a caption higher than the header is not drawn)
            if (g.ColumnHeadersDefaultCellStyle.Font != null) g.ColumnHeadersHeight = Math.Max(23, g.ColumnHeadersDefaultCellStyle.Font.Height + 7);
            ApplySelection(g, g.ContainsFocus);
            if (!Appearance.Empty.BackColor.IsEmpty) g.BackgroundColor = Appearance.Empty.BackColor;
            g.EditMode = OptionsBehavior.EditorShowMode == EditorShowMode.MouseDown || OptionsBehavior.EditorShowMode == EditorShowMode.MouseUp || OptionsBehavior.EditorShowMode == EditorShowMode.Click ? DataGridViewEditMode.EditOnEnter : DataGridViewEditMode.EditOnKeystrokeOrF2;
        }
        /// <summary>
        /// The selected rows' colours: SelectedRow's (else FocusedRow's) while the grid has the focus; without it HideSelectionRow's,
        /// whose text keeps the rows' colour unless it sets one, as DevExpress draws a hidden selection with dark text.
        /// </summary>
        void ApplySelection(DataGridView g, bool focused)
        {
            bool hide = !focused && OptionsSelection.EnableAppearanceHideSelection;
            Color back = hide && !Appearance.HideSelectionRow.BackColor.IsEmpty ? Appearance.HideSelectionRow.BackColor : !Appearance.SelectedRow.BackColor.IsEmpty ? Appearance.SelectedRow.BackColor : Appearance.FocusedRow.BackColor;
            Color fore = hide ? Appearance.HideSelectionRow.ForeColor : Appearance.FocusedRow.ForeColor;
            if (hide && fore.IsEmpty && !back.IsEmpty) fore = g.RowsDefaultCellStyle.ForeColor.IsEmpty ? g.DefaultCellStyle.ForeColor : g.RowsDefaultCellStyle.ForeColor;
            g.DefaultCellStyle.SelectionBackColor = back.IsEmpty ? SystemColors.Highlight : back;
            g.DefaultCellStyle.SelectionForeColor = fore.IsEmpty ? SystemColors.HighlightText : fore;
            g.Invalidate();
        }
        bool gridHooked;
        internal override void HookMore(DataGridView g)
        {
            if (gridHooked) return;
            gridHooked = true;
            g.Enter += (s, e) => ApplySelection(g, true);
            g.Leave += (s, e) => ApplySelection(g, false);
            g.CellMouseClick += (s, e) =>
            {
                if (e.RowIndex < 0) return;
                var col = e.ColumnIndex >= 0 ? ColumnOf(g.Columns[e.ColumnIndex]) : null;
                RowClick?.Invoke(this, new RowClickEventArgs(e, e.RowIndex));
                if (col != null) RowCellClick?.Invoke(this, new RowCellClickEventArgs(e, e.RowIndex, col, GetRowCellValue(e.RowIndex, col)));
            };
            g.CellMouseUp += (s, e) =>
            {
                if (e.Button != MouseButtons.Right || PopupMenuShowing == null) return;
                var pt = g.PointToClient(Control.MousePosition);
                var hi = CalcHitInfo(pt);
                // Only the Column and Row menu types come out here. DevExpress also reports
                // others, such as Group for the group panel and Summary for the footer.
                var type = hi.HitTest == GridHitTest.Column ? GridMenuType.Column : GridMenuType.Row;
                var menu = new Menu.GridViewMenu(this);
                var pe = new PopupMenuShowingEventArgs(type, menu, hi);
                PopupMenuShowing(this, pe);
                if (pe.Allow && pe.Menu != null && pe.Menu.Items.Count > 0) pe.Menu.ShowPopup(g, pt);
            };
            g.Scroll += (s, e) => { if (e.ScrollOrientation == ScrollOrientation.VerticalScroll) TopRowChanged?.Invoke(this, EventArgs.Empty); };
            g.ColumnWidthChanged += (s, e) => { var c = ColumnOf(e.Column); if (c != null) c.Width = e.Column.Width; ColumnWidthChanged?.Invoke(this, EventArgs.Empty); };
            g.RowPrePaint += (s, e) =>
            {
                if (RowStyle == null || e.RowIndex < 0) return;
                var a = new AppearanceObject();
                // HighPriority is not read here, although in DevExpress it lets the row's colours
                // win over the selected and focused ones. The colours are written into the row's
                // own style and stay there, so a colour set on one paint remains after a later
                // call that sets none. DevExpress starts from a fresh appearance on every draw. A
                // handler that changes only FontSizeDelta has no effect here.
                RowStyle(this, new RowStyleEventArgs(e.RowIndex, a));
                var st = g.Rows[e.RowIndex].DefaultCellStyle;
                if (!a.BackColor.IsEmpty) st.BackColor = a.BackColor;
                if (!a.ForeColor.IsEmpty) st.ForeColor = a.ForeColor;
                if (a.IsFontSet || a.FontStyleDelta != FontStyle.Regular) st.Font = a.GetFont(g.Font);
            };
            g.RowPostPaint += (s, e) =>
            {
                if (CustomDrawRowIndicator == null || !g.RowHeadersVisible) return;
                var re = new RowIndicatorCustomDrawEventArgs(new Utils.Drawing.GraphicsCache(e.Graphics), e.RowIndex, new Rectangle(e.RowBounds.X, e.RowBounds.Y, g.RowHeadersWidth, e.RowBounds.Height));
                re.Info.IsRowIndicator = true;
                re.Info.Kind = Utils.Drawing.IndicatorKind.Row;
                CustomDrawRowIndicator(this, re);
                if (!string.IsNullOrEmpty(re.Info.DisplayText) && !re.Handled)
                    TextRenderer.DrawText(e.Graphics, re.Info.DisplayText, g.RowHeadersDefaultCellStyle.Font ?? g.Font, re.Bounds, g.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
            };
            // a column header being painted: the handler may change its caption and caption rectangle, which are then drawn
            g.CellPainting += (s, e) =>
            {
                if (CustomDrawColumnHeader == null || e.RowIndex != -1 || e.ColumnIndex < 0) return;
                var dc = g.Columns[e.ColumnIndex];
                var col = ColumnOf(dc);
                if (col == null) return;
                var he = new ColumnHeaderCustomDrawEventArgs(new Utils.Drawing.GraphicsCache(e.Graphics), col, e.CellBounds);
                he.Info.Column = col;
                he.Info.Caption = dc.HeaderText;
                he.Info.CaptionRect = e.CellBounds;
                CustomDrawColumnHeader(this, he);
                // A handler that sets Handled but leaves the caption and its rectangle unchanged
                // still gets the grid's own header here, and the event's Appearance is never used.
                // In DevExpress, Handled stops the default drawing, and Appearance changes that
                // drawing.
                if (he.Info.Caption == dc.HeaderText && he.Info.CaptionRect == e.CellBounds) return;
                e.Paint(e.ClipBounds, e.PaintParts & ~DataGridViewPaintParts.ContentForeground);
                TextRenderer.DrawText(e.Graphics, he.Info.Caption, e.CellStyle.Font ?? g.Font, he.Info.CaptionRect, e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter);
                e.Handled = true;
            };
        }
        internal override RepositoryItem CellEditor(int rowHandle, GridColumn column)
        {
            if (CustomRowCellEdit == null) return column.ColumnEdit;
            var e = new CustomRowCellEditEventArgs(rowHandle, column, column.ColumnEdit);
            CustomRowCellEdit(this, e);
            return e.RepositoryItem;
        }
        internal override void StyleCell(int rowHandle, GridColumn column, DataGridViewCellStyle style)
        {
            if (RowCellStyle == null) return;
            var a = new AppearanceObject();
            RowCellStyle(this, new RowCellStyleEventArgs(rowHandle, column, a) { CellValue = GetRowCellValue(rowHandle, column) });
            if (!a.BackColor.IsEmpty) style.BackColor = a.BackColor;
            if (!a.ForeColor.IsEmpty) style.ForeColor = a.ForeColor;
            // As with RowStyle, a handler that changes only FontSizeDelta leaves the cell's font
            // as it was. In DevExpress that change resizes the font.
            if (a.IsFontSet || a.FontStyleDelta != FontStyle.Regular) style.Font = a.GetFont(style.Font);
        }
    }

    public class ColumnViewOptionsToolTip { public bool ToolTip { get; set; } public bool ShowToolTips { get; set; } = true; }
    public enum RowVisibleState { Hidden, Visible, Partially }
    public class StyleFormatConditionCollection : List<StyleFormatCondition> { public void AddRange(StyleFormatCondition[] items) { base.AddRange(items); } }
    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, Data.ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; private set; }
        public Data.ColumnSortOrder SortOrder { get; private set; }
    }
    public class GridColumnSortInfoCollection : List<GridColumnSortInfo> { public void ClearAndAddRange(GridColumnSortInfo[] items) { Clear(); AddRange(items); } }

    public delegate void CalcRowHeightEventHandler(object sender, RowHeightEventArgs e);
    public class RowHeightEventArgs : EventArgs { public int RowHandle { get; set; } public int RowHeight { get; set; } }
    public delegate void CellMergeEventHandler(object sender, CellMergeEventArgs e);
    public class CellMergeEventArgs : EventArgs
    {
        public CellMergeEventArgs(int rowHandle1, int rowHandle2, GridColumn column) { RowHandle1 = rowHandle1; RowHandle2 = rowHandle2; Column = column; }
        public int RowHandle1 { get; private set; }
        public int RowHandle2 { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue1 { get; set; }
        public object CellValue2 { get; set; }
        public bool Merge { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
    public class CustomColumnSortEventArgs : EventArgs
    {
        public GridColumn Column { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public int ListSourceRowIndex1 { get; set; }
        public int ListSourceRowIndex2 { get; set; }
        public int Result { get; set; }
        public bool Handled { get; set; }
        public Data.ColumnSortOrder SortOrder { get; set; }
    }
}
