// Stand-in for the DevExpress namespace DevExpress.XtraGrid.Views.Base (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
    public enum CellValueChangedReason { None }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(int groupRowHandle, GridColumn column, object value, string displayText, int listSourceRowIndex)
        { GroupRowHandle = groupRowHandle; Column = column; Value = value; DisplayText = displayText; ListSourceRowIndex = listSourceRowIndex; }
        public int GroupRowHandle { get; private set; }
        public int ListSourceRowIndex { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
        /// <summary>
        /// Always false in this stub, which has no group rows; DevExpress sets it to true when the
        /// text is asked for a group row.
        /// </summary>
        public bool IsForGroupRow { get { return false; } }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }

    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn) { PrevFocusedColumn = prevFocusedColumn; FocusedColumn = focusedColumn; }
        public GridColumn PrevFocusedColumn { get; private set; }
        public GridColumn FocusedColumn { get; private set; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText)
        { Cache = cache; Bounds = bounds; Appearance = appearance; RowHandle = rowHandle; Column = column; CellValue = cellValue; DisplayText = displayText; }
        public Utils.Drawing.GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public string DisplayText { get; set; }
        public bool Handled { get; set; }
        public object Cell { get; set; }
        public Views.Grid.ViewInfo.GridCellInfo Info { get; set; }
        /// <summary>
        /// DefaultDraw and DrawHtml do nothing here, whereas in DevExpress they paint the cell in
        /// its default way during a custom draw handler.
        /// </summary>
        public void DefaultDraw() { }
        public void DrawHtml() { }
    }

    public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);
    public class ValidateRowEventArgs : EventArgs
    {
        public ValidateRowEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; Valid = true; }
        public int RowHandle { get; private set; }
        public object Row { get; private set; }
        public bool Valid { get; set; }
        public string ErrorText { get; set; }
    }

    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);
    public class InvalidRowExceptionEventArgs : EventArgs
    {
        public string ErrorText { get; set; }
        public XtraEditors.Controls.ExceptionMode ExceptionMode { get; set; }
        public int RowHandle { get; set; }
        public object Row { get; set; }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object value, bool isGet) { Column = column; ListSourceRowIndex = listSourceRowIndex; Value = value; IsGetData = isGet; }
        public GridColumn Column { get; private set; }
        public int ListSourceRowIndex { get; private set; }
        public object Value { get; set; }
        public bool IsGetData { get; private set; }
        public bool IsSetData { get { return !IsGetData; } }
        public object Row { get; internal set; }
    }

    public delegate void SelectionChangedEventHandler(object sender, Data.SelectionChangedEventArgs e);

    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);
    public class RowObjectEventArgs : EventArgs
    {
        public RowObjectEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; private set; }
        public object Row { get; private set; }
    }

    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool AutoUpdateTotalSummary { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; }
        public CacheRowValuesMode CacheValuesOnRowUpdating { get; set; }
        public EditorShowMode EditorShowMode { get; set; }
        public bool FocusLeaveOnTab { get; set; }
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
        public bool SmartVertScrollBar { get; set; }
    }

    public class ColumnViewOptionsView
    {
        public bool ShowViewCaption { get; set; }
        public bool ShowButtonModeBase { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public bool AnimationType { get; set; }
        public bool ShowFilterPanel { get; set; }
    }

    public class ColumnViewOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool UseIndicatorForSelection { get; set; } = true;
        public bool InvertSelection { get; set; }
    }

    public class ColumnViewOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowFilterIncrementalSearch { get; set; } = true;
        public bool ShowAllTableValuesInFilterPopup { get; set; }
        public DefaultBoolean ShowAllTableValuesInCheckedFilterPopup { get; set; }
        public XtraEditors.FilterEditorViewMode DefaultFilterEditorView { get; set; }
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
        public int MRUFilterListCount { get; set; }
    }

    public class ColumnViewOptionsFind
    {
        public bool AllowFindPanel { get; set; } = true;
        public bool AlwaysVisible { get; set; }
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowFindButton { get; set; } = true;
    }

    public class ViewPrintOptionsBase
    {
        public bool AutoWidth { get; set; } = true;
        public bool PrintHeader { get; set; } = true;
        public bool PrintFooter { get; set; } = true;
        public bool PrintBandHeader { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool UsePrintStyles { get; set; }
        public bool PrintHorzLines { get; set; } = true;
        public bool PrintVertLines { get; set; } = true;
    }

    /// <summary>Base of the grid's views: a component that lays out the grid control's DataGridView.</summary>
    public class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }
        public string ViewCaption { get; set; }
        public object Tag { get; set; }
        public int DetailHeight { get; set; }
        /// <summary>
        /// Always false in this stub; in DevExpress it is true while the view is being initialized.
        /// </summary>
        public bool IsLoading { get { return false; } }
        public virtual int RowCount { get { return 0; } }
        public virtual bool IsEditing { get { return false; } }
        public virtual XtraEditors.BaseEdit ActiveEditor { get { return null; } }
        public virtual object DataSource { get { return GridControl?.DataSource; } }
        public BaseView SourceView { get { return this; } }
        /// <summary>
        /// ParentView is always null here, so no view reports a master view; in DevExpress a detail
        /// view returns the view that owns it.
        /// </summary>
        public BaseView ParentView { get { return null; } }
        /// <summary>
        /// Always null in this stub, whereas a DevExpress view returns its data controller object
        /// here.
        /// </summary>
        public object DataController { get { return null; } }
        public ViewPrintOptionsBase OptionsPrint { get; } = new ViewPrintOptionsBase();
        /// <summary>
        /// DataSourceChanged, Layout, GotFocus and LostFocus are declared here, but nothing in this
        /// class raises them, and C# lets only the declaring class raise an event. Their handlers
        /// therefore never run, unlike in DevExpress.
        /// </summary>
        public event EventHandler DataSourceChanged;
        public event EventHandler Layout;
        public event EventHandler GotFocus;
        public event EventHandler LostFocus;
        public virtual void BeginUpdate() { GridControl?.BeginUpdate(); }
        public virtual void EndUpdate() { GridControl?.EndUpdate(); }
        public void BeginDataUpdate() { BeginUpdate(); }
        public void EndDataUpdate() { EndUpdate(); }
        public void BeginSort() { }
        public void EndSort() { }
        /// <summary>
        /// BeginInit and EndInit do nothing here, whereas DevExpress holds back the view's setup
        /// between them and applies it at EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
        public virtual void RefreshData() { GridControl?.Rebind(); }
        public virtual void LayoutChanged() { GridControl?.Rebind(); }
        public void Refresh() { GridControl?.Invalidate(); }
        public void Invalidate() { GridControl?.Invalidate(); }
        public void Focus() { GridControl?.Focus(); }
        public bool IsFocusedView { get { return GridControl != null && GridControl.ContainsFocus; } }
        public virtual void CloseEditor() { }
        public virtual bool PostEditor() { return true; }
        public virtual void HideEditor() { }
        public virtual void ShowEditor() { }
        public virtual bool UpdateCurrentRow() { return true; }
        public void ExportToXlsx(string path) { GridControl?.ExportToXlsx(path); }
        public void ExportToXls(string path) { GridControl?.ExportToXls(path); }
        public void ExportToCsv(string path) { GridControl?.ExportToCsv(path); }
        public void ExportToPdf(string path) { GridControl?.ExportToPdf(path); }
        public void ExportToHtml(string path) { GridControl?.ExportToHtml(path); }
        public void ExportToText(string path) { GridControl?.ExportToText(path); }
        /// <summary>
        /// ShowPrintPreview and Print do nothing in this stub, whereas DevExpress opens a print
        /// preview or prints the view.
        /// </summary>
        public void ShowPrintPreview() { }
        public void Print() { }
        /// <summary>
        /// These layout save and restore methods ignore their argument, so no layout is written or
        /// read, unlike DevExpress, which stores and reloads the view's column layout in the file,
        /// stream or registry key.
        /// </summary>
        public void SaveLayoutToXml(string path) { }
        public void RestoreLayoutFromXml(string path) { }
        public void SaveLayoutToStream(System.IO.Stream stream) { }
        public void RestoreLayoutFromStream(System.IO.Stream stream) { }
        public void SaveLayoutToRegistry(string path) { }
        public void RestoreLayoutFromRegistry(string path) { }
        public virtual ViewInfo.BaseViewInfo GetViewInfo() { return new ViewInfo.BaseViewInfo(this); }
    }

    /// <summary>A view with columns and rows; row handles are the shown rows' indexes.</summary>
    public class ColumnView : BaseView
    {
        readonly GridColumnCollection columns;
        GridColumn focusedColumn;
        int lastFocusedRow = int.MinValue;
        bool hooked;
        readonly Dictionary<object, Dictionary<GridColumn, object>> unbound = new Dictionary<object, Dictionary<GridColumn, object>>();
        public ColumnView() { columns = CreateColumnCollection(); }
        public ColumnView(GridControl grid) : this() { GridControl = grid; }
        protected virtual GridColumnCollection CreateColumnCollection() { return new GridColumnCollection(this); }
        protected internal virtual GridColumn CreateColumnInstance() { return new GridColumn(); }
        public GridColumnCollection Columns { get { return columns; } }
        public virtual ColumnViewOptionsBehavior OptionsBehaviorBase { get { return optionsBehavior; } }
        readonly ColumnViewOptionsBehavior optionsBehavior = new ColumnViewOptionsBehavior();
        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
        public ColumnViewOptionsFind OptionsFind { get; } = new ColumnViewOptionsFind();
        public virtual bool IsEditable { get { return OptionsBehaviorBase.Editable && !OptionsBehaviorBase.ReadOnly; } }
        /// <summary>
        /// ActiveFilterString is only stored: Filtered reads ActiveFilterCriteria alone, so setting
        /// this string hides no rows here. In DevExpress, setting it sets the view's filter.
        /// </summary>
        public string ActiveFilterString { get; set; }
        object activeFilterCriteria;
        /// <summary>The rows shown are the data source's items that meet it (CriteriaOperator.Fit); setting it binds the grid again.</summary>
        public object ActiveFilterCriteria { get { return activeFilterCriteria; } set { activeFilterCriteria = value; GridControl?.Rebind(); } }
        public bool ActiveFilterEnabled { get; set; } = true;
        /// <summary>
        /// ActiveFilter and SortInfo are always null here, whereas DevExpress returns the view's
        /// filter and sort collections.
        /// </summary>
        public object ActiveFilter { get { return null; } }
        public object SortInfo { get { return null; } }
        /// <summary>
        /// Only stored: ApplyFindFilter and ClearFindFilter just set it, and Filtered never reads
        /// it, so a find text filters no rows here, unlike in DevExpress.
        /// </summary>
        public string FindFilterText { get; set; }
        protected DataGridView Dgv { get { return GridControl?.Grid; } }
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event ValidateRowEventHandler ValidateRow;
        public event InvalidRowExceptionEventHandler InvalidRowException;
        public event XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event SelectionChangedEventHandler SelectionChanged;
        public event EventHandler RowCountChanged;
        /// <summary>
        /// ColumnFilterChanged is never raised in this class, not even when ActiveFilterCriteria is
        /// set, whereas DevExpress raises it whenever the view's filter changes.
        /// </summary>
        public event EventHandler ColumnFilterChanged;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event RowObjectEventHandler RowUpdated;
        public event Grid.InitNewRowEventHandler InitNewRow;

        // ---------------------------------------------------------- rows and cells
        public override int RowCount { get { var g = Dgv; return g == null ? 0 : g.Rows.Count - (g.AllowUserToAddRows ? 1 : 0); } }
        public int DataRowCount { get { return RowCount; } }
        public bool IsValidRowHandle(int rowHandle) { return rowHandle >= 0 && rowHandle < RowCount; }
        public bool IsDataRow(int rowHandle) { return IsValidRowHandle(rowHandle); }
        /// <summary>
        /// Always false, as this stub has no grouping; in DevExpress, group rows have negative
        /// handles and give true here.
        /// </summary>
        public bool IsGroupRow(int rowHandle) { return false; }
        public bool IsNewItemRow(int rowHandle) { return rowHandle == GridControl.NewItemRowHandle; }
        public Grid.RowVisibleState IsRowVisible(int rowHandle) { var g = Dgv; return g != null && IsValidRowHandle(rowHandle) && g.Rows[rowHandle].Displayed ? Grid.RowVisibleState.Visible : Grid.RowVisibleState.Hidden; }
        /// <summary>
        /// Visible indexes equal row handles here because rows are never grouped; in DevExpress the
        /// two differ once rows are grouped.
        /// </summary>
        public int GetVisibleIndex(int rowHandle) { return rowHandle; }
        public int GetVisibleRowHandle(int visibleIndex) { return visibleIndex; }
        public int GetRowHandle(int listSourceIndex)
        {
            var list = ListOf(DataSource);
            if (list == null || Dgv == null) return listSourceIndex;
            if (listSourceIndex < 0 || listSourceIndex >= list.Count) return GridControl.InvalidRowHandle;
            var item = list[listSourceIndex];
            for (int i = 0; i < RowCount; i++) if (ReferenceEquals(Dgv.Rows[i].DataBoundItem, item) || Equals(Dgv.Rows[i].DataBoundItem, item)) return i;
            return GridControl.InvalidRowHandle;
        }
        public int GetDataSourceRowIndex(int rowHandle)
        {
            var item = GetRow(rowHandle);
            var list = ListOf(DataSource);
            // the row's own index first: a list of equal values (e.g. a byte[] of zeros) has IndexOf 0 for every row
            if (list != null && rowHandle >= 0 && rowHandle < list.Count && Equals(list[rowHandle], item)) return rowHandle;
            return list == null || item == null ? rowHandle : list.IndexOf(item);
        }
        static IList ListOf(object ds)
        {
            var l = ds as IList;
            if (l != null) return l;
            var ls = ds as IListSource;
            if (ls != null) return ls.GetList();
            return null;
        }
        public object GetRow(int rowHandle) { var g = Dgv; return g != null && IsValidRowHandle(rowHandle) ? g.Rows[rowHandle].DataBoundItem : null; }
        public DataRow GetDataRow(int rowHandle) { return (GetRow(rowHandle) as DataRowView)?.Row; }
        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }
        public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }
        public int FocusedRowHandle
        {
            get { var g = Dgv; return g?.CurrentCell != null ? g.CurrentCell.RowIndex : (g != null && g.Rows.Count > 0 && g.CurrentRow != null ? g.CurrentRow.Index : GridControl.InvalidRowHandle); }
            set
            {
                var g = Dgv;
                if (g == null || !IsValidRowHandle(value)) return;
                int col = g.CurrentCell != null ? g.CurrentCell.ColumnIndex : FirstVisibleColumn(g);
                if (col >= 0) try { g.CurrentCell = g.Rows[value].Cells[col]; } catch (InvalidOperationException) { }
                if (!OptionsSelectionMulti) { g.ClearSelection(); g.Rows[value].Selected = true; }
            }
        }
        protected virtual bool OptionsSelectionMulti { get { return false; } }
        static int FirstVisibleColumn(DataGridView g) { foreach (DataGridViewColumn c in g.Columns) if (c.Visible) return c.Index; return -1; }
        public GridColumn FocusedColumn
        {
            get { var g = Dgv; return g?.CurrentCell != null ? ColumnOf(g.Columns[g.CurrentCell.ColumnIndex]) : focusedColumn; }
            set
            {
                focusedColumn = value;
                var g = Dgv; var gc = GridColumnOf(value);
                if (g != null && gc != null && g.CurrentCell != null) try { g.CurrentCell = g.Rows[g.CurrentCell.RowIndex].Cells[gc.Index]; } catch (InvalidOperationException) { }
            }
        }
        public object FocusedValue { get { return GetFocusedRowCellValue(FocusedColumn); } }
        public int TopRowIndex { get { return Dgv?.FirstDisplayedScrollingRowIndex ?? 0; } set { var g = Dgv; if (g != null && value >= 0 && value < g.Rows.Count) g.FirstDisplayedScrollingRowIndex = value; } }
        public GridColumn GetVisibleColumn(int index) { return ShownColumns().Skip(index).FirstOrDefault(); }
        public List<GridColumn> VisibleColumns { get { return ShownColumns().ToList(); } }
        internal static GridColumn ColumnOf(DataGridViewColumn c) { return c?.Tag as GridColumn; }
        DataGridViewColumn GridColumnOf(GridColumn column)
        {
            var g = Dgv;
            if (g == null || column == null) return null;
            foreach (DataGridViewColumn c in g.Columns) if (c.Tag == column || (c.Tag == null && c.DataPropertyName == column.FieldName)) return c;
            return null;
        }
        public object GetRowCellValue(int rowHandle, string fieldName) { return GetRowCellValue(rowHandle, columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName }); }
        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            if (column == null) return null;
            var item = GetRow(rowHandle);
            if (column.IsUnbound)
            {
                Dictionary<GridColumn, object> d;
                if (item != null && unbound.TryGetValue(item, out d) && d.ContainsKey(column)) return d[column];
                var e = new CustomColumnDataEventArgs(column, GetDataSourceRowIndex(rowHandle), null, true) { Row = item };
                CustomUnboundColumnData?.Invoke(this, e);
                return e.Value;
            }
            if (item == null)
            {
                var gcol = GridColumnOf(column);
                return gcol != null && IsValidRowHandle(rowHandle) ? Dgv.Rows[rowHandle].Cells[gcol.Index].Value : null;
            }
            return FieldValue(item, column.FieldName);
        }
        internal static object FieldValue(object item, string field)
        {
            var drv = item as DataRowView;
            if (drv != null) return drv.Row.Table.Columns.Contains(field) ? drv[field] : null;
            var dr = item as DataRow;
            if (dr != null) return dr.Table.Columns.Contains(field) ? dr[field] : null;
            var p = TypeDescriptor.GetProperties(item)[field];
            return p?.GetValue(item);
        }
        public object GetFocusedRowCellValue(string fieldName) { return GetRowCellValue(FocusedRowHandle, fieldName); }
        public object GetFocusedRowCellValue(GridColumn column) { return GetRowCellValue(FocusedRowHandle, column); }
        public string GetRowCellDisplayText(int rowHandle, GridColumn column) { return DisplayTextOf(rowHandle, column, GetRowCellValue(rowHandle, column)); }
        public string GetRowCellDisplayText(int rowHandle, string fieldName) { return GetRowCellDisplayText(rowHandle, columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName }); }
        public string GetFocusedRowCellDisplayText(GridColumn column) { return GetRowCellDisplayText(FocusedRowHandle, column); }
        public string GetFocusedRowCellDisplayText(string fieldName) { return GetRowCellDisplayText(FocusedRowHandle, fieldName); }
        public string GetFocusedDisplayText() { return GetFocusedRowCellDisplayText(FocusedColumn); }
        internal string DisplayTextOf(int rowHandle, GridColumn column, object value)
        {
            string text = column.ColumnEdit != null ? column.ColumnEdit.GetDisplayText(column.DisplayFormat, value) : column.DisplayFormat.FormatType != FormatType.None ? column.DisplayFormat.GetDisplayText(value) : Convert.ToString(value);
            var e = new CustomColumnDisplayTextEventArgs(rowHandle, column, value, text, GetDataSourceRowIndex(rowHandle));
            CustomColumnDisplayText?.Invoke(this, e);
            return e.DisplayText;
        }
        public void SetRowCellValue(int rowHandle, string fieldName, object value) { SetRowCellValue(rowHandle, columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName }, value); }
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            var item = GetRow(rowHandle);
            if (column == null) return;
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
            if (column.IsUnbound)
            {
                var e = new CustomColumnDataEventArgs(column, GetDataSourceRowIndex(rowHandle), value, false) { Row = item };
                CustomUnboundColumnData?.Invoke(this, e);
                if (item != null)
                {
                    Dictionary<GridColumn, object> d;
                    if (!unbound.TryGetValue(item, out d)) unbound[item] = d = new Dictionary<GridColumn, object>();
                    d[column] = value;
                }
            }
            else if (item != null)
            {
                var drv = item as DataRowView;
                if (drv != null) drv[column.FieldName] = value ?? DBNull.Value;
                else
                {
                    var p = TypeDescriptor.GetProperties(item)[column.FieldName];
                    if (p != null && !p.IsReadOnly) p.SetValue(item, value == null || p.PropertyType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType));
                }
            }
            var gcol = GridColumnOf(column);
            if (gcol != null && IsValidRowHandle(rowHandle)) { Dgv.Rows[rowHandle].Cells[gcol.Index].Value = value; Dgv.InvalidateRow(rowHandle); }
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }
        public void SetFocusedRowCellValue(string fieldName, object value) { SetRowCellValue(FocusedRowHandle, fieldName, value); }
        public void SetFocusedRowCellValue(GridColumn column, object value) { SetRowCellValue(FocusedRowHandle, column, value); }
        public void SetFocusedValue(object value) { SetRowCellValue(FocusedRowHandle, FocusedColumn, value); }
        public void RefreshRow(int rowHandle) { if (IsValidRowHandle(rowHandle)) Dgv.InvalidateRow(rowHandle); }
        /// <summary>
        /// RefreshRowCell and InvalidateRowCell ignore the column and redraw the whole row, whereas
        /// DevExpress updates just that cell.
        /// </summary>
        public void RefreshRowCell(int rowHandle, GridColumn column) { RefreshRow(rowHandle); }
        public void InvalidateRow(int rowHandle) { RefreshRow(rowHandle); }
        public void InvalidateRowCell(int rowHandle, GridColumn column) { RefreshRow(rowHandle); }
        public void InvalidateRows() { Dgv?.Invalidate(); }
        public void InvalidateColumnHeader(GridColumn column) { Dgv?.Invalidate(); }
        /// <summary>
        /// Puts the row at the top of the grid even when it is already in view, whereas DevExpress
        /// scrolls only as far as the row needs. The overload below ignores its invalidate flag.
        /// </summary>
        public void MakeRowVisible(int rowHandle) { if (IsValidRowHandle(rowHandle)) try { Dgv.FirstDisplayedScrollingRowIndex = rowHandle; } catch (InvalidOperationException) { } }
        public void MakeRowVisible(int rowHandle, bool invalidate) { MakeRowVisible(rowHandle); }
        /// <summary>
        /// Does nothing here, whereas DevExpress scrolls the grid sideways until the column is in
        /// view.
        /// </summary>
        public void MakeColumnVisible(GridColumn column) { }
        public void MoveFirst() { FocusedRowHandle = 0; }
        public void MoveLast() { FocusedRowHandle = RowCount - 1; }
        public void MoveNext() { FocusedRowHandle = FocusedRowHandle + 1; }
        public void MovePrev() { FocusedRowHandle = FocusedRowHandle - 1; }
        public void MoveBy(int delta) { FocusedRowHandle = FocusedRowHandle + delta; }
        public void MoveTo(int rowHandle) { FocusedRowHandle = rowHandle; }

        // ---------------------------------------------------------- selection
        public int[] GetSelectedRows()
        {
            var g = Dgv;
            if (g == null) return new int[0];
            var rows = new SortedSet<int>();
            foreach (DataGridViewRow r in g.SelectedRows) rows.Add(r.Index);
            foreach (DataGridViewCell c in g.SelectedCells) rows.Add(c.RowIndex);
            if (rows.Count == 0 && g.CurrentCell != null) rows.Add(g.CurrentCell.RowIndex);
            return rows.ToArray();
        }
        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }
        public void SelectRow(int rowHandle) { if (IsValidRowHandle(rowHandle)) Dgv.Rows[rowHandle].Selected = true; }
        public void UnselectRow(int rowHandle) { if (IsValidRowHandle(rowHandle)) Dgv.Rows[rowHandle].Selected = false; }
        public void SelectRange(int startRowHandle, int endRowHandle) { for (int i = Math.Min(startRowHandle, endRowHandle); i <= Math.Max(startRowHandle, endRowHandle); i++) SelectRow(i); }
        public bool IsRowSelected(int rowHandle) { return IsValidRowHandle(rowHandle) && Dgv.Rows[rowHandle].Selected; }
        public void ClearSelection() { Dgv?.ClearSelection(); }
        public void SelectAll() { Dgv?.SelectAll(); }
        /// <summary>
        /// BeginSelection and EndSelection do nothing here, whereas DevExpress holds back selection
        /// updates between them.
        /// </summary>
        public void BeginSelection() { }
        public void EndSelection() { }

        // ---------------------------------------------------------- editing rows
        public void DeleteRow(int rowHandle)
        {
            var item = GetRow(rowHandle);
            if (item == null) return;
            var drv = item as DataRowView;
            if (drv != null) drv.Delete();
            else { var l = ListOf(DataSource); if (l != null && !l.IsReadOnly && !l.IsFixedSize) l.Remove(item); }
            RefreshData();
        }
        public void DeleteSelectedRows() { foreach (var h in GetSelectedRows().Reverse()) { var item = GetRow(h); if (item != null) DeleteItem(item); } RefreshData(); }
        void DeleteItem(object item)
        {
            var drv = item as DataRowView;
            if (drv != null) { drv.Delete(); return; }
            var l = ListOf(DataSource); if (l != null && !l.IsReadOnly && !l.IsFixedSize) l.Remove(item);
        }
        public void AddNewRow()
        {
            var bl = ListOf(DataSource) as IBindingList;
            if (bl != null && bl.AllowNew) { bl.AddNew(); RefreshData(); FocusedRowHandle = RowCount - 1; InitNewRow?.Invoke(this, new Grid.InitNewRowEventArgs(FocusedRowHandle)); }
        }
        public override void CloseEditor() { Dgv?.EndEdit(); }
        public override bool PostEditor() { return Dgv == null || Dgv.EndEdit(); }
        public override void HideEditor() { Dgv?.CancelEdit(); }
        public override void ShowEditor() { Dgv?.BeginEdit(true); }
        public override bool UpdateCurrentRow() { return PostEditor(); }
        public override bool IsEditing { get { return Dgv != null && Dgv.IsCurrentCellInEditMode; } }
        /// <summary>
        /// Gives the active editor control's text as a string, whereas DevExpress gives the
        /// editor's value as an object of the edited type.
        /// </summary>
        public string EditingValue { get { return Convert.ToString(Dgv?.EditingControl?.Text); } }
        /// <summary>
        /// Does nothing in this stub, whereas DevExpress opens its filter editor dialog.
        /// </summary>
        public void ShowFilterEditor(GridColumn column) { }
        /// <summary>
        /// Clears only the filter string: ActiveFilterCriteria stays set, so rows it hides stay
        /// hidden, unlike in DevExpress, which clears the view's filter. ClearSorting below does
        /// nothing, whereas DevExpress removes the column sorting.
        /// </summary>
        public void ClearColumnsFilter() { ActiveFilterString = null; }
        public void ClearSorting() { }
        public void ClearFindFilter() { FindFilterText = null; }
        public void ApplyFindFilter(string text) { FindFilterText = text; }
        public void PopulateColumns() { PopulateColumns(DataSource); }
        public void PopulateColumns(object dataSource)
        {
            var l = ListOf(dataSource);
            PropertyDescriptorCollection props = null;
            var tl = l as ITypedList;
            if (tl != null) props = tl.GetItemProperties(null);
            else if (l != null && l.Count > 0) props = TypeDescriptor.GetProperties(l[0]);
            if (props == null) return;
            columns.Clear();
            foreach (PropertyDescriptor p in props) { var c = columns.AddField(p.Name); c.Caption = p.DisplayName; c.Visible = true; c.ColumnType = p.PropertyType; }
            GridControl?.Rebind();
        }
        /// <summary>What the grid binds: the data source, or with an active filter a list of its items that meet it (with the source's item properties).</summary>
        internal object Filtered(object dataSource)
        {
            var criteria = activeFilterCriteria as DevExpress.Data.Filtering.CriteriaOperator;
            var list = ListOf(dataSource);
            if (ReferenceEquals(criteria, null) || !ActiveFilterEnabled || list == null) return dataSource;
            return new FilteredList(list.Cast<object>().Where(o => DevExpress.Data.Filtering.CriteriaOperator.Fit(criteria, o)), ListBindingHelper.GetListItemProperties(dataSource));
        }
        sealed class FilteredList : List<object>, ITypedList
        {
            readonly PropertyDescriptorCollection properties;
            public FilteredList(IEnumerable<object> items, PropertyDescriptorCollection properties) : base(items) { this.properties = properties; }
            public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) { return properties; }
            public string GetListName(PropertyDescriptor[] listAccessors) { return ""; }
        }
        public object GetSelectedRow(int index) { var s = GetSelectedRows(); return index < s.Length ? GetRow(s[index]) : null; }

        // ---------------------------------------------------------- binding to the DataGridView
        /// <summary>The columns to show, in order.</summary>
        internal virtual IEnumerable<GridColumn> ShownColumns() { return columns.Cast<GridColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex); }
        internal void PopulateFrom(DataGridView g)
        {
            if (columns.Count > 0) return;
            foreach (DataGridViewColumn c in g.Columns) { var col = columns.AddField(c.DataPropertyName); col.Caption = c.HeaderText; col.Visible = true; c.Tag = col; col.ColumnType = c.ValueType ?? typeof(object); }
        }
        internal virtual void ApplyOptions(DataGridView g)
        {
            g.ReadOnly = !IsEditable;
            g.MultiSelect = OptionsSelectionMulti;
            if (!hooked) Hook(g);
        }
        internal virtual void AfterBind()
        {
            lastFocusedRow = int.MinValue;
            unbound.Clear();
            RowCountChanged?.Invoke(this, EventArgs.Empty);
            DataSourceChangedRaise();
        }
        void DataSourceChangedRaise() { }
        void Hook(DataGridView g)
        {
            hooked = true;
            g.CellFormatting += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var col = ColumnOf(g.Columns[e.ColumnIndex]);
                if (col == null) return;
                object value = col.IsUnbound ? GetRowCellValue(e.RowIndex, col) : e.Value;
                if (col.IsUnbound && !(g.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)) { e.Value = value; }
                if (!(g.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) && !(g.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn))
                {
                    var edit = CellEditor(e.RowIndex, col);
                    string text = edit != null ? edit.GetDisplayText(col.DisplayFormat, value) : col.DisplayFormat.FormatType != FormatType.None ? col.DisplayFormat.GetDisplayText(value) : null;
                    var ev = new CustomColumnDisplayTextEventArgs(e.RowIndex, col, value, text ?? Convert.ToString(value, e.CellStyle.FormatProvider), GetDataSourceRowIndex(e.RowIndex));
                    CustomColumnDisplayText?.Invoke(this, ev);
                    if (text != null || CustomColumnDisplayText != null) { e.Value = ev.DisplayText; e.FormattingApplied = true; }
                }
                StyleCell(e.RowIndex, col, e.CellStyle);
            };
            g.CellValueChanged += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                var col = ColumnOf(g.Columns[e.ColumnIndex]);
                if (col != null) CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(e.RowIndex, col, g.Rows[e.RowIndex].Cells[e.ColumnIndex].Value));
            };
            g.CurrentCellDirtyStateChanged += (s, e) => { if (g.CurrentCell is DataGridViewCheckBoxCell && g.IsCurrentCellDirty) g.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            g.CurrentCellChanged += (s, e) =>
            {
                int now = FocusedRowHandle;
                if (now != lastFocusedRow)
                {
                    int prev = lastFocusedRow == int.MinValue ? GridControl.InvalidRowHandle : lastFocusedRow;
                    lastFocusedRow = now;
                    FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, now));
                }
                var fc = FocusedColumn;
                if (fc != focusedColumn) { var old = focusedColumn; focusedColumn = fc; FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(old, fc)); }
            };
            g.SelectionChanged += (s, e) => SelectionChanged?.Invoke(this, new Data.SelectionChangedEventArgs());
            g.CellBeginEdit += (s, e) => { var c = new CancelEventArgs(); ShowingEditor?.Invoke(this, c); if (c.Cancel) e.Cancel = true; else ShownEditor?.Invoke(this, EventArgs.Empty); };
            g.CellEndEdit += (s, e) => HiddenEditor?.Invoke(this, EventArgs.Empty);
            g.CellValidating += (s, e) =>
            {
                if (ValidatingEditor == null || !g.IsCurrentCellInEditMode) return;
                var v = new XtraEditors.Controls.BaseContainerValidateEditorEventArgs(e.FormattedValue);
                ValidatingEditor(this, v);
                if (!v.Valid) { e.Cancel = true; g.Rows[e.RowIndex].ErrorText = v.ErrorText; } else g.Rows[e.RowIndex].ErrorText = "";
            };
            g.RowValidating += (s, e) =>
            {
                if (ValidateRow == null || !g.IsCurrentRowDirty) return;
                var v = new ValidateRowEventArgs(e.RowIndex, GetRow(e.RowIndex));
                ValidateRow(this, v);
                if (!v.Valid)
                {
                    var ie = new InvalidRowExceptionEventArgs { ErrorText = v.ErrorText, RowHandle = e.RowIndex, Row = v.Row };
                    InvalidRowException?.Invoke(this, ie);
                    e.Cancel = true;
                    g.Rows[e.RowIndex].ErrorText = v.ErrorText;
                }
                else { g.Rows[e.RowIndex].ErrorText = ""; RowUpdated?.Invoke(this, new RowObjectEventArgs(e.RowIndex, v.Row)); }
            };
            g.DefaultValuesNeeded += (s, e) => InitNewRow?.Invoke(this, new Grid.InitNewRowEventArgs(e.Row.Index));
            g.Click += (s, e) => Click?.Invoke(this, e);
            g.DoubleClick += (s, e) => DoubleClick?.Invoke(this, e);
            g.KeyDown += (s, e) => KeyDown?.Invoke(this, e);
            g.KeyUp += (s, e) => KeyUp?.Invoke(this, e);
            g.KeyPress += (s, e) => KeyPress?.Invoke(this, e);
            g.MouseDown += (s, e) => MouseDown?.Invoke(this, e);
            g.MouseUp += (s, e) => MouseUp?.Invoke(this, e);
            g.MouseMove += (s, e) => MouseMove?.Invoke(this, e);
            HookMore(g);
        }
        internal virtual void HookMore(DataGridView g) { }
        internal virtual RepositoryItem CellEditor(int rowHandle, GridColumn column) { return column.ColumnEdit; }
        internal virtual void StyleCell(int rowHandle, GridColumn column, DataGridViewCellStyle style) { }
    }

}
