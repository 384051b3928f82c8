// Stand-in for the DevExpress namespace DevExpress.XtraGrid (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Imitates the grid types the program uses: GridControl shows its data source in an inner
    /// WinForms DataGridView, whose columns Rebind rebuilds from the main ColumnView. BeginInit and
    /// BeginUpdate raise a shared counter, and every Rebind is skipped until the matching End calls
    /// bring it back to zero. ScheduleRebind folds repeated column changes into one Rebind posted
    /// through BeginInvoke, so it does nothing before the control has a handle. GridDataGridView
    /// sends the new item row through the bound IBindingList's AddNew and removes an added item
    /// again if it was never edited. Levels, summaries, format rules and navigator buttons only
    /// hold the values set on them.
    /// </summary>
    public enum ColumnFilterMode { Value, DisplayText }
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
    public enum ColumnGroupInterval { Default, Value, Date, DateMonth, DateYear, DateRange, Alphabetical, DisplayText }

    public class GridLevelNode
    {
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public List<GridLevelNode> Nodes { get; } = new List<GridLevelNode>();
    }
    public class GridLevelTree : GridLevelNode { }

    public class ViewRepositoryCollection : CollectionBase
    {
        public BaseView this[int index] { get { return (BaseView)List[index]; } }
        public int Add(BaseView view) { return List.Contains(view) ? List.IndexOf(view) : List.Add(view); }
        public void AddRange(BaseView[] views) { foreach (var v in views) Add(v); }
        public void Remove(BaseView view) { if (List.Contains(view)) List.Remove(view); }
    }

    public class ControlNavigator : Control
    {
        public NavigatorButtons Buttons { get; } = new NavigatorButtons();
        public NavigatorTextStringFormat TextStringFormat { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public XtraEditors.NavigatorButtonsTextLocation TextLocation { get; set; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
    }
    public class NavigatorButtons { public NavigatorButton Append { get; } = new NavigatorButton(); public NavigatorButton Remove { get; } = new NavigatorButton(); public NavigatorButton Edit { get; } = new NavigatorButton(); }
    public class NavigatorButton { public bool Visible { get; set; } = true; public bool Enabled { get; set; } = true; }
    public class NavigatorTextStringFormat { }

    /// <summary>A data grid: shows its data source's rows in a DataGridView, laid out by its main view's columns.</summary>
    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = -2147483648;
        public const int NewItemRowHandle = -2147483647;
        public const int AutoFilterRowHandle = -2147483646;
        internal readonly DataGridView Grid;
        object dataSource;
        BaseView mainView;
        int updating;
        public GridControl()
        {
            Grid = new GridDataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                RowHeadersWidth = 24,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = SystemColors.Window,
                BorderStyle = System.Windows.Forms.BorderStyle.None,
                EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2,
            };
            Controls.Add(Grid);
            Grid.KeyDown += (s, e) => OnKeyDown(e);
            Grid.KeyUp += (s, e) => OnKeyUp(e);
            Grid.KeyPress += (s, e) => OnKeyPress(e);
            Grid.MouseDown += (s, e) => OnMouseDown(e);
            Grid.MouseUp += (s, e) => OnMouseUp(e);
            Grid.MouseMove += (s, e) => OnMouseMove(e);
            Grid.MouseClick += (s, e) => OnMouseClick(e);
            Grid.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            Grid.Click += (s, e) => OnClick(e);
            Grid.DoubleClick += (s, e) => OnDoubleClick(e);
            Grid.DataError += (s, e) => { e.ThrowException = false; };
        }
        public object DataSource { get { return dataSource; } set { dataSource = value; Rebind(); } }
        public string DataMember { get; set; }
        public BaseView MainView
        {
            get { return mainView; }
            set { mainView = value; if (value != null) { value.GridControl = this; Views.Add(value); } Rebind(); }
        }
        public BaseView DefaultView { get { return mainView; } }
        /// <summary>
        /// The setter ignores its value and the getter always gives the main view, whereas
        /// DevExpress's FocusedView follows and can switch the focused view, detail views included.
        /// </summary>
        public BaseView FocusedView { get { return mainView; } set { } }
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public ViewRepositoryCollection Views { get { return ViewCollection; } }
        public GridLevelTree LevelTree { get; } = new GridLevelTree();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public PersistentRepository ExternalRepository { get; set; }
        public object MenuManager { get; set; }
        public bool UseEmbeddedNavigator { get; set; }
        public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public ToolTipController ToolTipController { get; set; }
        public bool ShowOnlyPredefinedDetails { get; set; }
        public bool UseDisabledStatePainter { get; set; }
        public DataGridView InnerGrid { get { return Grid; } }
        /// <summary>Raised for a key the grid gets (the inner grid's KeyDown).</summary>
        public event KeyEventHandler ProcessGridKey { add { Grid.KeyDown += value; } remove { Grid.KeyDown -= value; } }
        /// <summary>
        /// Removing a handler does nothing in this stub, unlike DevExpress, where remove detaches
        /// it.
        /// </summary>
        public event KeyEventHandler EditorKeyDown { add { Grid.EditingControlShowing += (s, e) => { e.Control.KeyDown -= value; e.Control.KeyDown += value; }; } remove { } }
        public void BeginInit() { updating++; }
        public void EndInit() { if (updating > 0) updating--; Rebind(); }
        public void BeginUpdate() { updating++; }
        public void EndUpdate() { if (updating > 0) updating--; Rebind(); }
        public void ForceInitialize() { Rebind(); }
        public void RefreshDataSource() { Rebind(); }
        /// <summary>
        /// ShowPrintPreview, ShowRibbonPrintPreview and Print have empty bodies and
        /// IsPrintingAvailable is always false, whereas DevExpress opens a print preview or prints
        /// when its printing library is present.
        /// </summary>
        public void ShowPrintPreview() { }
        public void ShowRibbonPrintPreview() { }
        public void Print() { }
        public bool IsPrintingAvailable { get { return false; } }
        /// <summary>Writes the shown rows as text separated by commas (CSV) or tabs (other formats).</summary>
        public void ExportToCsv(string path) { WriteText(path, ";"); }
        /// <summary>
        /// The options argument is ignored here, while DevExpress applies the export options it is
        /// given.
        /// </summary>
        public void ExportToCsv(string path, object options) { WriteText(path, ";"); }
        public void ExportToText(string path) { WriteText(path, "\t"); }
        /// <summary>
        /// The Xls, Xlsx, Html, Pdf and Rtf exports all write the same tab-separated UTF-8 text of
        /// the shown cells rather than the file formats DevExpress produces, and they ignore any
        /// options argument.
        /// </summary>
        public void ExportToXls(string path) { WriteText(path, "\t"); }
        public void ExportToXls(string path, object options) { WriteText(path, "\t"); }
        public void ExportToXlsx(string path) { WriteText(path, "\t"); }
        public void ExportToXlsx(string path, object options) { WriteText(path, "\t"); }
        public void ExportToXlsx(Stream stream) { WriteText(stream, "\t"); }
        public void ExportToXls(Stream stream) { WriteText(stream, "\t"); }
        public void ExportToHtml(string path) { WriteText(path, "\t"); }
        public void ExportToPdf(string path) { WriteText(path, "\t"); }
        public void ExportToRtf(string path) { WriteText(path, "\t"); }
        void WriteText(string path, string sep) { using (var f = File.Create(path)) WriteText(f, sep); }
        void WriteText(Stream stream, string sep)
        {
            var w = new StreamWriter(stream, Encoding.UTF8);
            var cols = Grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            w.WriteLine(string.Join(sep, cols.Select(c => c.HeaderText)));
            foreach (DataGridViewRow r in Grid.Rows)
                if (!r.IsNewRow) w.WriteLine(string.Join(sep, cols.Select(c => Convert.ToString(r.Cells[c.Index].FormattedValue))));
            w.Flush();
        }
        bool rebindPending;
        /// <summary>Rebuilds the grid later (once) after a column of the view changed.</summary>
        internal void ScheduleRebind()
        {
            if (updating > 0 || rebindPending) return;
            if (!IsHandleCreated) return;
            rebindPending = true;
            BeginInvoke(new Action(() => { rebindPending = false; Rebind(); }));
        }
        /// <summary>Rebuilds the DataGridView's columns from the view and binds the data source.</summary>
        internal void Rebind()
        {
            if (updating > 0) return;
            if (Grid.BindingContext == null) Grid.BindingContext = new BindingContext();
            var view = mainView as ColumnView;
            try
            {
                Grid.SuspendLayout();
                Grid.DataSource = null;
                // the list may have changed without notice (RefreshDataSource): the binding's position is read again, or it points past the rows
                if (dataSource != null) (Grid.BindingContext[dataSource] as CurrencyManager)?.Refresh();
                Grid.Columns.Clear();
                if (view == null) { Grid.AutoGenerateColumns = true; Grid.DataSource = dataSource; return; }
                view.ApplyOptions(Grid);
                var cols = view.ShownColumns().ToList();
                (Grid as GridDataGridView)?.ScrollHome(cols.Count);
                if (cols.Count == 0 && view.Columns.Count == 0)
                {
                    Grid.AutoGenerateColumns = true;
                    Grid.DataSource = view.Filtered(dataSource);
                    if (view.OptionsBehaviorBase.AutoPopulateColumns) view.PopulateFrom(Grid);
                }
                else
                {
                    Grid.AutoGenerateColumns = false;
                    foreach (var c in cols) Grid.Columns.Add(c.CreateGridColumn(view));
                    Grid.DataSource = view.Filtered(dataSource);
                }
                view.AfterBind();
            }
            finally { Grid.ResumeLayout(); }
        }
    }

    /// <summary>
    /// The grid's DataGridView. Mono's own new row over a bound IBindingList adds the item twice and then throws
    /// (ArgumentOutOfRange in MoveCurrentCell/OnCellEnter), so entering the new item row adds the item through the list and
    /// edits it as a data row; an item so added is removed again if a row above it is entered before any of its values changed
    /// (as the new item row adds nothing unless edited).
    /// </summary>
    sealed class GridDataGridView : DataGridView
    {
        object added;
        bool busy;
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e) { if (added != null && e.RowIndex >= 0 && Rows[e.RowIndex].DataBoundItem == added) added = null; base.OnCellValueChanged(e); }
        void Rebound(Action change) { var ds = DataSource; busy = true; try { DataSource = null; change(); DataSource = ds; } finally { busy = false; } }
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            var list = DataSource as IBindingList;
            if (!busy && list != null && rowIndex >= 0 && rowIndex < Rows.Count)
            {
                if (added != null && IsCurrentCellInEditMode) EndEdit();
                int at = added == null ? -1 : list.IndexOf(added);
                if (Rows[rowIndex].IsNewRow && at >= 0) rowIndex = at;
                else if (Rows[rowIndex].IsNewRow && list.AllowNew) Rebound(() => added = list.AddNew());
                else if (at >= 0 && rowIndex < at) { Rebound(() => list.RemoveAt(at)); added = null; }
            }
            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }
        static readonly System.Reflection.FieldInfo firstColumn = typeof(DataGridView).GetField("first_col_index", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        /// <summary>Mono keeps the first shown column's index when the columns are made again, and paints past fewer ones: the view then starts at the first column.</summary>
        internal void ScrollHome(int count) { if (firstColumn != null && (int)firstColumn.GetValue(this) >= count) { firstColumn.SetValue(this, 0); HorizontalScrollingOffset = 0; } }
        /// <summary>
        /// Mono starts the view at the column under the horizontal bar's value, or at its end at the columns that fit counted from
        /// the column shown first; either can leave the last column partly hidden. At the bar's end the view starts at the first
        /// of the trailing columns that fit whole.
        /// </summary>
        protected override void OnScroll(ScrollEventArgs e)
        {
            var bar = HorizontalScrollBar;
            if (firstColumn != null && bar.Visible && HorizontalScrollingOffset >= bar.Maximum - bar.LargeChange + 1)
            {
                var cols = Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).ToList();
                int room = ClientSize.Width - (RowHeadersVisible ? RowHeadersWidth : 0) - (VerticalScrollBar.Visible ? VerticalScrollBar.Width : 0), first = cols.Count - 1;
                for (int i = cols.Count - 1; i >= 0 && (!cols[i].Visible || cols[i].Width <= room); i--) { if (cols[i].Visible) room -= cols[i].Width; first = i; }
                if (first >= 0 && (int)firstColumn.GetValue(this) != first) { firstColumn.SetValue(this, first); Invalidate(); }
            }
            base.OnScroll(e);
        }
    }

    public class GridControlCollection : List<GridControl> { }

    public class GridSummaryItem
    {
        public GridSummaryItem() { }
        public GridSummaryItem(Data.SummaryItemType type, string fieldName, string displayFormat) { SummaryType = type; FieldName = fieldName; DisplayFormat = displayFormat; }
        public Data.SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
        public object Tag { get; set; }
        public object SummaryValue { get; set; }
    }
    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem() { }
        public GridColumnSummaryItem(Data.SummaryItemType type, string fieldName, string displayFormat) : base(type, fieldName, displayFormat) { }
    }
    public class GridGroupSummaryItem : GridSummaryItem { }
    public class GridColumnSummaryItemCollection : List<GridColumnSummaryItem>
    {
        public void AddRange(GridColumnSummaryItem[] items) { base.AddRange(items); }
    }
    public class GridGroupSummaryItemCollection : List<GridSummaryItem>
    {
        public void AddRange(GridSummaryItem[] items) { base.AddRange(items); }
    }
    public class StyleFormatCondition
    {
        public object Appearance { get; } = new AppearanceObject();
    }
    public class GridFormatRule { public GridColumn Column { get; set; } public object Rule { get; set; } public string Name { get; set; } public bool ApplyToRow { get; set; } }
    public class GridFormatRuleCollection : List<GridFormatRule> { }
}
