// Stand-in for the DevExpress namespace DevExpress.XtraTreeList.Columns (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraTreeList.Columns
{
    public enum FixedStyle { None, Left, Right }

    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool Printable { get; set; } = true;
        public bool TabStop { get; set; } = true;
        public DefaultBoolean AllowIncrementalSearch { get; set; }
    }
    public class TreeListOptionsColumnFilter { public bool AllowFilter { get; set; } = true; public bool AllowAutoFilter { get; set; } = true; }

    /// <summary>A column of a tree list.</summary>
    public class TreeListColumn : Component
    {
        bool visible;
        int visibleIndex = -1;
        string caption;
        public TreeListColumn() { Format = new FormatInfo(); }
        public string FieldName { get; set; } = "";
        public string Caption { get { return caption; } set { caption = value; TreeList?.ColumnsChanged(); } }
        public string CustomizationCaption { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public bool Visible { get { return visible; } set { visible = value; if (value && visibleIndex < 0) visibleIndex = TreeList?.Columns.Count ?? 0; if (!value) visibleIndex = -1; TreeList?.ColumnsChanged(); } }
        public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; visible = value >= 0; TreeList?.ColumnsChanged(); } }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; } = 20;
        public int MaxWidth { get; set; }
        public bool AllowIncrementalSearch { get; set; } = true;
        /// <summary>
        /// VisibleWidth always equals Width in this stub, whereas DevExpress reports the width the
        /// column actually takes after layout.
        /// </summary>
        public int VisibleWidth { get { return Width; } }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public TreeListOptionsColumnFilter OptionsFilter { get; } = new TreeListOptionsColumnFilter();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public FormatInfo Format { get; private set; }
        public RepositoryItem ColumnEdit { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public Data.UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; }
        public SortOrder SortOrder { get; set; }
        public int SortIndex { get; set; } = -1;
        public XtraGrid.ColumnSortMode SortMode { get; set; }
        public FixedStyle Fixed { get; set; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public int ImageIndex { get; set; } = -1;
        public Type ColumnType { get; set; } = typeof(object);
        public TreeList TreeList { get; internal set; }
        public int AbsoluteIndex { get { return TreeList == null ? -1 : TreeList.Columns.IndexOf(this); } }
        public bool RowFooterSummary { get; set; }
        public string GetCaption() { return string.IsNullOrEmpty(caption) ? FieldName : caption; }
        public string GetTextCaption() { return GetCaption(); }
        /// <summary>
        /// BestFit does nothing in this stub, whereas DevExpress resizes the column to fit its
        /// header and cell contents.
        /// </summary>
        public void BestFit() { }
        public override string ToString() { return GetCaption(); }
    }

    public class TreeListColumnCollection : CollectionBase, IEnumerable<TreeListColumn>
    {
        readonly TreeList tree;
        public TreeListColumnCollection(TreeList tree) { this.tree = tree; }
        public TreeListColumn this[int index] { get { return (TreeListColumn)List[index]; } }
        public TreeListColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
        public int Add(TreeListColumn column) { column.TreeList = tree; int i = List.Contains(column) ? List.IndexOf(column) : List.Add(column); tree.ColumnsChanged(); return i; }
        public TreeListColumn Add() { var c = new TreeListColumn(); Add(c); return c; }
        public TreeListColumn AddField(string fieldName) { var c = new TreeListColumn { FieldName = fieldName }; Add(c); return c; }
        public TreeListColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.Visible = true; return c; }
        public TreeListColumn AddVisible(string fieldName, string caption) { var c = AddVisible(fieldName); c.Caption = caption; return c; }
        public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) Add(c); }
        public void Insert(int index, TreeListColumn column) { column.TreeList = tree; List.Insert(index, column); }
        public void Remove(TreeListColumn column) { if (List.Contains(column)) List.Remove(column); }
        public bool Contains(TreeListColumn column) { return List.Contains(column); }
        public int IndexOf(TreeListColumn column) { return List.IndexOf(column); }
        public TreeListColumn ColumnByFieldName(string fieldName) { foreach (TreeListColumn c in List) if (c.FieldName == fieldName) return c; return null; }
        public TreeListColumn ColumnByName(string name) { foreach (TreeListColumn c in List) if (c.Name == name) return c; return null; }
        /// <summary>
        /// BeginUpdate does nothing in this stub, so each Add before EndUpdate still refreshes the
        /// tree at once, whereas DevExpress holds back refreshes until EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { tree.ColumnsChanged(); }
        public new IEnumerator<TreeListColumn> GetEnumerator() { foreach (TreeListColumn c in List) yield return c; }
    }

    /// <summary>A header over a group of columns (headers are not drawn here).</summary>
    public class TreeListBand : Component
    {
        public string Caption { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public FixedStyle Fixed { get; set; }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public List<TreeListColumn> Columns { get; } = new List<TreeListColumn>();
        public TreeListBandCollection Bands { get; } = new TreeListBandCollection();
    }
    public class TreeListBandCollection : List<TreeListBand>
    {
        public void AddRange(TreeListBand[] bands) { base.AddRange(bands); }
    }
}
