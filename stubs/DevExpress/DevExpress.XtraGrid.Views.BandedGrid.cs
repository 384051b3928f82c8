// Stand-in for the DevExpress namespace DevExpress.XtraGrid.Views.BandedGrid (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn
    {
        public GridBand OwnerBand { get; internal set; }
        public int RowIndex { get; set; }
        public int ColVIndex { get; set; }
        public int RowCount { get; set; } = 1;
        public bool AutoFillDown { get; set; }
        /// <summary>Band headers are not drawn: a column of a nested band whose caption another shown column shares shows its band's caption first (avg U1[V]).</summary>
        internal override System.Windows.Forms.DataGridViewColumn CreateGridColumn(Base.ColumnView view)
        {
            var c = base.CreateGridColumn(view);
            if (OwnerBand?.ParentBand != null && !string.IsNullOrEmpty(OwnerBand.Caption) && view.ShownColumns().Any(o => o != this && o.GetCaption() == GetCaption()))
                c.HeaderText = OwnerBand.Caption + " " + c.HeaderText;
            return c;
        }
    }

    public class BandedGridColumnCollection : GridColumnCollection
    {
        public BandedGridColumnCollection(BandedGridView view) : base(view) { }
        public new BandedGridColumn this[int index] { get { return (BandedGridColumn)base[index]; } }
        public new BandedGridColumn this[string fieldName] { get { return (BandedGridColumn)ColumnByFieldName(fieldName); } }
        public new BandedGridColumn Add() { return (BandedGridColumn)base.Add(); }
        public new BandedGridColumn AddField(string fieldName) { return (BandedGridColumn)base.AddField(fieldName); }
        public new BandedGridColumn AddVisible(string fieldName) { return (BandedGridColumn)base.AddVisible(fieldName); }
        public new BandedGridColumn AddVisible(string fieldName, string caption) { return (BandedGridColumn)base.AddVisible(fieldName, caption); }
        public void AddRange(BandedGridColumn[] columns) { foreach (var c in columns) Add(c); }
        public new BandedGridColumn ColumnByFieldName(string fieldName) { return (BandedGridColumn)base.ColumnByFieldName(fieldName); }
    }

    public class OptionsBand
    {
        public bool AllowSize { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowHotTrack { get; set; } = true;
        public bool AllowPress { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool FixedWidth { get; set; }
    }

    /// <summary>A header over a group of columns; its columns show while it is visible.</summary>
    public class GridBand : Component
    {
        public GridBand() { Columns = new GridBandColumnCollection(this); Children = new GridBandCollection(null, this); }
        public string Caption { get; set; }
        public string CustomizationCaption { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public int RowCount { get; set; } = 1;
        public int Index { get { return Collection == null ? -1 : Collection.IndexOf(this); } }
        public FixedStyle Fixed { get; set; }
        public GridBandColumnCollection Columns { get; private set; }
        public GridBandCollection Children { get; private set; }
        public GridBandCollection Collection { get; internal set; }
        public GridBand ParentBand { get; internal set; }
        public BandedGridView View { get; internal set; }
        public bool HasChildren { get { return Children.Count > 0; } }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsBand OptionsBand { get; } = new OptionsBand();
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public string ToolTip { get; set; }
        public bool ReallyVisible { get { return Visible && (ParentBand == null || ParentBand.ReallyVisible); } }
        public override string ToString() { return Caption; }
    }

    public class GridBandColumnCollection : CollectionBase, IEnumerable<BandedGridColumn>
    {
        readonly GridBand band;
        public GridBandColumnCollection(GridBand band) { this.band = band; }
        public BandedGridColumn this[int index] { get { return (BandedGridColumn)List[index]; } }
        public BandedGridColumn this[string name] { get { foreach (BandedGridColumn c in List) if (c.Name == name) return c; foreach (BandedGridColumn c in List) if (c.FieldName == name) return c; return null; } }
        /// <summary>A band's column is a column of its view too.</summary>
        public int Add(BandedGridColumn column) { column.OwnerBand?.Columns.Remove(column); column.OwnerBand = band; band.View?.Columns.Add(column); return List.Add(column); }
        public void AddRange(BandedGridColumn[] columns) { foreach (var c in columns) Add(c); }
        public void Insert(int index, BandedGridColumn column) { column.OwnerBand?.Columns.Remove(column); column.OwnerBand = band; List.Insert(index, column); }
        public void Remove(BandedGridColumn column) { if (List.Contains(column)) { List.Remove(column); column.OwnerBand = null; } }
        public bool Contains(BandedGridColumn column) { return List.Contains(column); }
        public int IndexOf(BandedGridColumn column) { return List.IndexOf(column); }
        public int VisibleColumnCount { get { return this.Count(c => c.Visible); } }
        public BandedGridView View { get { return band.View; } }
        public void MoveTo(int newIndex, BandedGridColumn column) { if (column == null) return; Remove(column); column.OwnerBand = band; List.Insert(Math.Max(0, Math.Min(newIndex, List.Count)), column); }
        public new IEnumerator<BandedGridColumn> GetEnumerator() { foreach (BandedGridColumn c in List) yield return c; }
    }

    public class GridBandCollection : CollectionBase, IEnumerable<GridBand>
    {
        readonly BandedGridView view;
        readonly GridBand parent;
        public GridBandCollection(BandedGridView view, GridBand parent) { this.view = view; this.parent = parent; }
        public GridBand this[int index] { get { return (GridBand)List[index]; } }
        public GridBand this[string name] { get { foreach (GridBand b in List) if (b.Name == name) return b; return null; } }
        public int Add(GridBand band) { band.Collection = this; band.ParentBand = parent; band.View = view ?? parent?.View; return List.Add(band); }
        public GridBand Add() { var b = new GridBand(); Add(b); return b; }
        public GridBand AddBand(string caption) { var b = new GridBand { Caption = caption }; Add(b); return b; }
        public void AddRange(GridBand[] bands) { foreach (var b in bands) Add(b); }
        public void Insert(int index, GridBand band) { band.Collection = this; band.ParentBand = parent; band.View = view ?? parent?.View; List.Insert(index, band); }
        public void Remove(GridBand band) { if (List.Contains(band)) List.Remove(band); }
        public bool Contains(GridBand band) { return List.Contains(band); }
        public int IndexOf(GridBand band) { return List.IndexOf(band); }
        public int VisibleBandCount { get { return this.Count(b => b.Visible); } }
        public GridBand OwnerBand { get { return parent; } }
        public GridBand GetVisibleBand(int index) { return this.Where(b => b.Visible).Skip(index).FirstOrDefault(); }
        public new IEnumerator<GridBand> GetEnumerator() { foreach (GridBand b in List) yield return b; }
    }

    /// <summary>A grid view with bands: its columns show band by band (bands' headers are not drawn).</summary>
    public class BandedGridView : GridView
    {
        public BandedGridView() { Bands = new GridBandCollection(this, null); }
        public BandedGridView(GridControl grid) : this() { GridControl = grid; }
        protected override GridColumnCollection CreateColumnCollection() { return new BandedGridColumnCollection(this); }
        protected internal override GridColumn CreateColumnInstance() { return new BandedGridColumn(); }
        public new BandedGridColumnCollection Columns { get { return (BandedGridColumnCollection)base.Columns; } }
        public GridBandCollection Bands { get; private set; }
        /// <summary>
        /// BandPanelRowHeight, ViewCaptionHeight and MinBandPanelRowCount are only stored and
        /// change nothing in the layout here, whereas in DevExpress they size the band panel and
        /// the view caption.
        /// </summary>
        public int BandPanelRowHeight { get; set; }
        public int ViewCaptionHeight { get; set; }
        public int MinBandPanelRowCount { get; set; }
        public override Base.ViewInfo.BaseViewInfo GetViewInfo() { return new ViewInfo.BandedGridViewInfo(this); }
        public new ViewInfo.BandedGridHitInfo CalcHitInfo(System.Drawing.Point pt)
        {
            var h = base.CalcHitInfo(pt);
            return new ViewInfo.BandedGridHitInfo { HitTest = h.HitTest, RowHandle = h.RowHandle, Column = h.Column, HitPoint = h.HitPoint, View = this, Band = (h.Column as BandedGridColumn)?.OwnerBand };
        }
        /// <summary>Columns in band order (bands fixed at the left first, at the right last), then columns with no band.</summary>
        internal override IEnumerable<GridColumn> ShownColumns()
        {
            var result = new List<GridColumn>();
            foreach (GridBand b in Bands.OrderBy(b => b.Fixed == FixedStyle.Left ? 0 : b.Fixed == FixedStyle.Right ? 2 : 1)) Walk(b, result);
            var loose = base.ShownColumns().Where(c => ((BandedGridColumn)c).OwnerBand == null).ToList();
            if (Bands.Count == 0) return loose;
            result.AddRange(loose.Where(c => !result.Contains(c)));
            return result;
        }
        static void Walk(GridBand b, List<GridColumn> result)
        {
            if (!b.Visible) return;
            // Columns a band got before its child bands show before them, as in the unnamed first child band GridFunctions.AddColumns adds for them.
            foreach (var c in b.Columns.Where(x => x.Visible).OrderBy(x => x.ColVIndex).ThenBy(x => x.VisibleIndex < 0 ? int.MaxValue : x.VisibleIndex)) result.Add(c);
            foreach (GridBand c in b.Children) Walk(c, result);
        }
    }

    /// <summary>
    /// AdvBandedGridView only swaps in its own view info here: its columns still show in one row
    /// per band, ordered by ColVIndex, and RowIndex, RowCount and AutoFillDown play no part in the
    /// layout. In DevExpress, AdvBandedGridView stacks a band's columns in several rows by these
    /// values.
    /// </summary>
    public class AdvBandedGridView : BandedGridView
    {
        public AdvBandedGridView() { }
        public AdvBandedGridView(GridControl grid) : base(grid) { }
        public override Base.ViewInfo.BaseViewInfo GetViewInfo() { return new ViewInfo.AdvBandedGridViewInfo(this); }
    }
}
