// Stand-in for the DevExpress namespace DevExpress.XtraGrid.Columns (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; }
        public DefaultBoolean AllowGroup { get; set; }
        public DefaultBoolean AllowMerge { get; set; }
        public bool AllowShowHide { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool TabStop { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
        public bool ImmediateUpdateRowPosition { get; set; }
        public DefaultBoolean Printable { get; set; }
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
        public bool ImmediateUpdateAutoFilter { get; set; } = true;
        public AutoFilterCondition AutoFilterCondition { get; set; }
        public DefaultBoolean AllowFilterModeChanging { get; set; }
        public bool ShowEmptyDateFilter { get; set; }
    }

    /// <summary>A column of a grid view: the field it shows and how.</summary>
    public class GridColumn : Component
    {
        bool visible;
        int visibleIndex = -1;
        public GridColumn() { DisplayFormat = new FormatInfo(); GroupFormat = new FormatInfo(); }
        public string FieldName { get; set; } = "";
        string caption;
        public string Caption { get { return caption; } set { if (caption == value) return; caption = value; Changed(); } }
        public string CustomizationCaption { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public bool Visible { get { return visible; } set { if (visible == value) return; visible = value; if (value && visibleIndex < 0) visibleIndex = View?.Columns.Count ?? 0; if (!value) visibleIndex = -1; Changed(); } }
        public int VisibleIndex { get { return visibleIndex; } set { if (visibleIndex == value) return; visibleIndex = value; visible = value >= 0; Changed(); } }
        void Changed() { View?.GridControl?.ScheduleRebind(); }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; } = 20;
        public int MaxWidth { get; set; }
        public int VisibleWidth { get { return Width; } }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; private set; }
        public FormatInfo GroupFormat { get; private set; }
        public RepositoryItem ColumnEdit { get; set; }
        /// <summary>
        /// With no ColumnEdit this gives null. In DevExpress, RealColumnEdit gives the default
        /// editor made for the column's data type in that case.
        /// </summary>
        public RepositoryItem RealColumnEdit { get { return ColumnEdit; } }
        public UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; }
        public UnboundColumnType UnboundDataType { get { return UnboundType; } }
        public ColumnSortOrder SortOrder { get; set; }
        public int SortIndex { get; set; } = -1;
        public ColumnSortMode SortMode { get; set; }
        public int GroupIndex { get; set; } = -1;
        public ColumnGroupInterval GroupInterval { get; set; }
        public FixedStyle Fixed { get; set; }
        public ColumnFilterMode FilterMode { get; set; }
        public object FilterInfo { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public string FieldNameSortGroup { get; set; }
        public GridColumnSummaryItemCollection Summary { get; } = new GridColumnSummaryItemCollection();
        public GridColumnSummaryItem SummaryItem { get; } = new GridColumnSummaryItem();
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public Image Image { get { return ImageOptions.Image; } set { ImageOptions.Image = value; } }
        public StringAlignment ImageAlignment { get; set; }
        public ColumnView View { get; internal set; }
        public int AbsoluteIndex { get { return View == null ? -1 : View.Columns.IndexOf(this); } }
        public int ColumnHandle { get { return AbsoluteIndex; } }
        public Type ColumnType { get; set; } = typeof(object);
        public bool IsUnbound { get { return UnboundType != UnboundColumnType.Bound; } }
        public string GetCaption() { return string.IsNullOrEmpty(Caption) ? FieldName : Caption; }
        public string GetTextCaption() { return GetCaption(); }
        /// <summary>
        /// Does nothing here, so the width stays as set. In DevExpress, BestFit resizes the column
        /// to fit its header and cell contents.
        /// </summary>
        public void BestFit() { }
        /// <summary>
        /// Gives the current Width here. DevExpress measures the header and cell contents to
        /// compute the width that would fit them.
        /// </summary>
        public int GetBestWidth() { return Width; }
        /// <summary>
        /// Does nothing here, so any filter the column holds stays in place. In DevExpress this
        /// removes the column's filter condition from the view.
        /// </summary>
        public void ClearFilter() { }
        public bool IsShown { get { return Visible; } }
        public override string ToString() { return GetCaption(); }
        /// <summary>Makes the DataGridView column that shows this column.</summary>
        internal virtual DataGridViewColumn CreateGridColumn(ColumnView view)
        {
            DataGridViewColumn c;
            if (ColumnEdit is RepositoryItemCheckEdit || (UnboundType == UnboundColumnType.Boolean)) c = new DataGridViewCheckBoxColumn();
            else if (ColumnEdit is RepositoryItemComboBox && !(ColumnEdit is RepositoryItemImageComboBox))
            {
                var cb = new DataGridViewComboBoxColumn { CellTemplate = new RepositoryComboBoxCell(), DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton, FlatStyle = FlatStyle.Flat };
                foreach (var i in ((RepositoryItemComboBox)ColumnEdit).Items) cb.Items.Add(i);
                c = cb;
            }
            else c = new DataGridViewTextBoxColumn();
            c.Name = string.IsNullOrEmpty(Name) ? "col" + FieldName : Name;
            c.HeaderText = GetCaption();
            if (!IsUnbound) c.DataPropertyName = FieldName;
            c.Tag = this;
            c.Width = Math.Max(MinWidth, Width);
            c.MinimumWidth = Math.Max(2, MinWidth);
            if (OptionsColumn.FixedWidth) c.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            else c.FillWeight = Math.Max(1, Width);
            c.ReadOnly = !OptionsColumn.AllowEdit || OptionsColumn.ReadOnly || ColumnEdit?.ReadOnly == true || !view.IsEditable;
            c.SortMode = OptionsColumn.AllowSort != DefaultBoolean.False ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            c.Frozen = Fixed == FixedStyle.Left;
            var st = c.DefaultCellStyle;
            if (AppearanceCell.Options.UseBackColor || !AppearanceCell.BackColor.IsEmpty) st.BackColor = AppearanceCell.BackColor;
            if (!AppearanceCell.ForeColor.IsEmpty) st.ForeColor = AppearanceCell.ForeColor;
            if (AppearanceCell.IsFontSet || AppearanceCell.FontStyleDelta != FontStyle.Regular) st.Font = AppearanceCell.GetFont(view.GridControl?.Font);
            var h = AppearanceCell.TextOptions.HAlignment;
            if (h == HorzAlignment.Center) st.Alignment = DataGridViewContentAlignment.MiddleCenter;
            else if (h == HorzAlignment.Far) st.Alignment = DataGridViewContentAlignment.MiddleRight;
            var hh = AppearanceHeader.TextOptions.HAlignment;
            if (hh == HorzAlignment.Center) c.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            else if (hh == HorzAlignment.Far) c.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            if (AppearanceCell.TextOptions.WordWrap == WordWrap.Wrap) st.WrapMode = DataGridViewTriState.True;
            if (!OptionsColumn.ShowCaption) c.HeaderText = "";
            return c;
        }
    }

    /// <summary>
    /// The cell of a combo box column: as DevExpress's combo box editor, the value edited is the list item chosen or
    /// typed (auto-complete, unless the text editor is disabled), not its text.
    /// </summary>
    sealed class RepositoryComboBoxCell : DataGridViewComboBoxCell
    {
        RepositoryItemComboBox Repository { get { return (OwningColumn?.Tag as GridColumn)?.ColumnEdit as RepositoryItemComboBox; } }
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            var repo = Repository;
            // the list drops down as the repository item holds it now (items may be added after the column was built)
            if (repo != null) { Items.Clear(); foreach (var i in repo.Items) Items.Add(i); }
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            var box = DataGridView.EditingControl as ComboBox;
            if (box != null) box.SelectedItem = Value;
            if (box == null || repo == null || repo.TextEditStyle != XtraEditors.Controls.TextEditStyles.Standard) return;
            box.DropDownStyle = ComboBoxStyle.DropDown;
            box.AutoCompleteSource = AutoCompleteSource.ListItems;
            box.AutoCompleteMode = repo.AutoComplete ? AutoCompleteMode.Append : AutoCompleteMode.None;
        }
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            var repo = Repository;
            if (repo != null && formattedValue is string)
                foreach (object item in repo.Items)
                    if (string.Equals(repo.GetDisplayText(item), (string)formattedValue, StringComparison.CurrentCultureIgnoreCase)) return item;
            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }
    }

    public class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
    {
        readonly ColumnView view;
        public GridColumnCollection(ColumnView view) { this.view = view; }
        public GridColumn this[int index] { get { return (GridColumn)List[index]; } }
        public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
        public int Add(GridColumn column) { column.View = view; if (List.Contains(column)) return List.IndexOf(column); int i = List.Add(column); view?.GridControl?.ScheduleRebind(); return i; }
        public GridColumn Add() { var c = view?.CreateColumnInstance() ?? new GridColumn(); Add(c); return c; }
        public GridColumn AddField(string fieldName) { var c = view?.CreateColumnInstance() ?? new GridColumn(); c.FieldName = fieldName; Add(c); return c; }
        /// <summary>Adds a column after the visible ones: its VisibleIndex is their count (0 for the first), as GridControlTT reads it.</summary>
        public GridColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.VisibleIndex = Enumerable.Count(this, x => x != c && x.Visible); return c; }
        public GridColumn AddVisible(string fieldName, string caption) { var c = AddVisible(fieldName); c.Caption = caption; return c; }
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }
        public void Insert(int index, GridColumn column) { column.View = view; List.Insert(index, column); }
        public void Remove(GridColumn column) { if (List.Contains(column)) List.Remove(column); }
        public bool Contains(GridColumn column) { return List.Contains(column); }
        public int IndexOf(GridColumn column) { return List.IndexOf(column); }
        public GridColumn ColumnByFieldName(string fieldName) { foreach (GridColumn c in List) if (c.FieldName == fieldName) return c; return null; }
        public GridColumn ColumnByName(string name) { foreach (GridColumn c in List) if (c.Name == name) return c; return null; }
        /// <summary>
        /// Does nothing here, so each Add still schedules its own rebind. In DevExpress, changes
        /// made between BeginUpdate and EndUpdate are held back and applied once at EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { view?.Refresh(); }
        public new IEnumerator<GridColumn> GetEnumerator() { foreach (GridColumn c in List) yield return c; }
    }

    public class GridColumnReadOnlyCollection : List<GridColumn> { }
}
