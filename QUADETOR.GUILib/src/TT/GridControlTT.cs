/*
 * Shows a table of cells that is kept outside the grid's data binding on a DevExpress banded grid
 * view. The grid is bound only to a byte array whose length equals the number of visible rows. The
 * display-text and draw-cell handlers map each grid row to the n-th visible TT_Row and each
 * visible column position to the cell at that index. Callers build the table with TT_Create or
 * Create, fill the cells, then call TT_Refresh. TT_Refresh hides rows that have no values, picks a
 * shared SI prefix and multiplier for each numeric group, and pushes the resulting height to PC.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using QUADETOR.Types;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using static QUADETOR.GUILib.TT.GridControlTT;

namespace QUADETOR.GUILib.TT
{
    public class GridControlTT : GridControl
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(GridControlTT));
        private System.ComponentModel.IContainer components;


        #region My Row class
        /// <summary>
        /// One table row; its cells are indexed by visible column position. Visible decides whether
        /// the row takes a slot in the bound byte array.
        /// </summary>
        public class TT_Row : List<TT_cell>
        {
            public bool Visible = true;
            public TT_Row() : base() { }
            public TT_Row(int capacity) : base(capacity) { }
        }
        #endregion
        #region My Cell class
        /// <summary>
        /// One table cell. A group_index of -1 shows data through ToString. A group_index of 0 to
        /// 29 lets TT_Refresh scale the value with the rest of its group. A group header shows its
        /// text with the group's unit prefix inserted.
        /// </summary>
        public class TT_cell
        {
            public Color c = Color.White;
            public object data = null;
            public int group_index = -1;
            public bool group_header = false;
            public float group_multiplier = 1;
            public string group_header_string = "";
            public LinearGradientMode LGM = LinearGradientMode.Vertical;
            public int phase = -1;
            public bool isNumber = false;
            public bool MakeCaption = false;
            /// <summary>
            /// Number is the unscaled value and multiplier the group factor. A handler may rewrite
            /// dataS, which becomes the shown text, and since data is passed by ref it can also
            /// replace the cell's stored value.
            /// </summary>
            public delegate void DataToDisplayEventHandler(ref object data, ref string dataS, bool isNumber, float Number, float multiplier, TT_cell cell);
            public DataToDisplayEventHandler DataToDisplay;
            /// <summary>
            /// Called only for grouped cells that are not group headers, after the default text has
            /// been formatted.
            /// </summary>
            public void OnDataToDIsplay(ref object data, ref string dataS, bool isNumber, float Number, float multiplier)
            {
                if (DataToDisplay == null) return;
                DataToDisplay(ref data, ref dataS, isNumber, Number, multiplier, this);
            }
            /// <summary>
            /// Each overload sets a leading subset of the fields and leaves the rest at their
            /// current values.
            /// </summary>
            public void Set(object Data) { data = Data; }
            public void Set(object Data, int GroupIndex) { data = Data; group_index = GroupIndex; }
            public void Set(object Data, int GroupIndex, bool GroupHeader) { data = Data; group_index = GroupIndex; group_header = GroupHeader; }
            public void Set(object Data, int GroupIndex, bool GroupHeader, bool MakeCaption) { data = Data; group_index = GroupIndex; group_header = GroupHeader;  this.MakeCaption = MakeCaption; }
            public void Set(object Data, int GroupIndex, bool GroupHeader, bool MakeCaption, LinearGradientMode LGM) { data = Data; group_index = GroupIndex; group_header = GroupHeader; this.MakeCaption = MakeCaption; this.LGM = LGM; }
            public TT_cell() { }
        }
        #endregion

        /// <summary>
        /// A row is hidden when no cell after the first holds a value; column 0 is skipped, so a
        /// row with only a label counts as empty. Nulls and float infinities count as empty, which
        /// makes values set to float.NegativeInfinity by makeUndefined empty too. NaN, double
        /// infinity and strings all count as values. This method only ever clears Visible; nothing
        /// here sets it back to true.
        /// </summary>
        private void RecalcVisibleRows()
        {
            bool isNumrical;
            object data;
            int j;
            foreach (TT_Row row in TT_Rows)
            {
                isNumrical = false;
                j = row.Count;
                for (int i = 1; i < j; i++)
                {
                    data = row[i].data;
                    if (data == null) continue;
                    if ((data is float) && (float.IsInfinity((float)data))) continue;
                    isNumrical = true;
                    break;
                }
                if (row.Visible && (!isNumrical))
                {
                    row.Visible = false;
                }
            }
            j = 0;
            foreach (TT_Row row in TT_Rows)
            {
                if (row.Visible)
                {
                    j++;
                }
            }
            // The array's contents are never read; only its length matters, as the grid shows one
            // row per element. It is replaced only when the visible count changed, e.g. 5 rows
            // with one hidden gives new byte[4].
            byte[] bs = DataSource as byte[];
            if (bs == null || bs.Length != j)
            {
                DataSource = new byte[j];
            }
        }




        /// <summary>
        /// Row order here defines display order; hidden rows are skipped when indices are mapped to
        /// grid rows.
        /// </summary>
        public List<TT_Row> TT_Rows = new List<TT_Row>();
        public AdvBandedGridView View;
        /// <summary>
        /// Width below which columns stop auto-fitting; 0 disables the check in the size handler.
        /// </summary>
        public int Width_min;
        /// <summary>
        /// Receives the grid's needed height through CheckHeight.
        /// </summary>
        public GridIO.PanelCenter PC;

        public GridControlTT() : base()
        {
            InitializeComponent();

            // A single hidden band holds every column added by TT_addColumn.
            View = new AdvBandedGridView(this);
            this.MainView = View;


            View.OptionsFilter.AllowColumnMRUFilterList = false;
            View.OptionsFilter.AllowFilterEditor = false;
            View.OptionsFilter.AllowMRUFilterList = false;
            View.OptionsFilter.DefaultFilterEditorView = DevExpress.XtraEditors.FilterEditorViewMode.Visual;
            View.OptionsFilter.ShowAllTableValuesInFilterPopup = false;


            View.OptionsMenu.EnableColumnMenu = false;
            View.OptionsMenu.ShowAutoFilterRowItem = false;
            View.OptionsMenu.ShowGroupSortSummaryItems = false;

            View.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            View.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            View.OptionsBehavior.Editable = false;


            View.Bands.Add(new DevExpress.XtraGrid.Views.BandedGrid.GridBand() );

            View.OptionsView.ShowBands = false;

            View.OptionsView.ShowGroupPanel = false;
            View.OptionsView.ShowIndicator = false;

            // Text and colours come only from these two handlers, since the columns are not bound
            // to any data field.
            View.CustomColumnDisplayText +=  View_CustomColumnDisplayText;
            View.CustomDrawCell += View_CustomDrawCell;

            this.SizeChanged += GridControlTT_SizeChanged;
        }



        public bool TT_ShowColumnHeaders
        {
            get { return View.OptionsView.ShowColumnHeaders; }
            set { View.OptionsView.ShowColumnHeaders = value; }
        }
        public bool TT_ShowIndicator
        {
            get { return View.OptionsView.ShowIndicator; }
            set { View.OptionsView.ShowIndicator = value; }
        }
        /// <summary>
        /// Pins column 0 to the left so it stays in place during horizontal scrolling; does nothing
        /// when there are no columns yet.
        /// </summary>
        public void TT_FirstStatic()
        {
            if (View == null) return;
            if (View.Columns == null) return;
            if (View.Columns.Count == 0) return;
            View.Columns[0].Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            
        }

        /// <summary>
        /// When the control is narrower than Width_min, auto-width is switched off so columns keep
        /// their set widths instead of being squeezed to fit.
        /// </summary>
        private void GridControlTT_SizeChanged(object sender, EventArgs e)
        {
            GridView View = MainView as GridView;
            if (View == null) return;

            if (Width_min == 0) return;
            if (Width < Width_min)
            {
                View.OptionsView.ColumnAutoWidth = false;
            }
            else
            {
                View.OptionsView.ColumnAutoWidth = true;
            }
        }






        /// <summary>
        /// Skipped when PC is null or the measured height is 0. Otherwise PC gets the height as its
        /// maximum before it recalculates.
        /// </summary>
        public void CheckHeight()
        {
            if (PC != null)
            {
                int h = 0;
                h = GetHeight();
                if (h == 0) return;
                PC.Height_max = h;
                PC.Recalculate();
            }
        }

        /// <summary>
        /// Sums the widths of visible columns only; returns 0 when the main view is not a banded
        /// view.
        /// </summary>
        public int GetWidth()
        {
            AdvBandedGridView v = MainView as AdvBandedGridView;
            if (v == null) return 0;
            int w = 0;
            for (int i = 0; i < v.Columns.Count; i++)
            {
                if (v.Columns[i].Visible)
                {
                    w += v.Columns[i].Width;
                }
            }
            return w;
        }
        public int GetHeight()
        {
            AdvBandedGridView v = MainView as AdvBandedGridView;
            if (v == null) return 0;
            // Measures against the current control width inside a 1000-pixel-tall rectangle.
            return v.GetViewInfo().CalcRealViewHeight(new Rectangle(0, 0, this.Width, 1000), true);
        }



        #region Initialize Component
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GridControlTT
            // 
            this.Name = "GridControlTT";
            this.Size = new System.Drawing.Size(389, 250);
            this.ResumeLayout(false);

        }
        #endregion
        #region NaN Undefined
        /// <summary>
        /// When true, undefined floats and doubles are stored as negative infinity instead of NaN.
        /// The display handler also swaps the "" and "- -" results of the number formatter.
        /// </summary>
        public bool _NaNIsUndefined = false;
        public bool NaNIsUndefined
        {
            get { return _NaNIsUndefined; }
            set { _NaNIsUndefined = value; }
        }
        #endregion
        /// <summary>
        /// ListSourceRowIndex counts visible rows only, so the loop walks TT_Rows and skips hidden
        /// ones until it reaches that index. Any exception is logged and leaves the default text in
        /// place.
        /// </summary>
        private void View_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            try
            {

                if (e.ListSourceRowIndex < 0) return;
                if (e.Column.VisibleIndex < 0) return;

                int i = 0;
                TT_Row row = null;
                foreach (TT_Row r in TT_Rows)
                {
                    if (r.Visible)
                    {
                        if (i == e.ListSourceRowIndex)
                        {
                            row = r;
                            break;
                        }
                        else i++;
                    }
                }
                if (row == null) return;

                // Rows may have fewer cells than there are columns; missing cells and null data
                // keep the default text.
                if (row.Count <= e.Column.VisibleIndex) return;
                if (row[e.Column.VisibleIndex] == null) return;
                if (row[e.Column.VisibleIndex].data == null) return;

                TT_cell a = row[e.Column.VisibleIndex];

                if (a.group_index < 0)
                {
                    e.DisplayText = a.data.ToString();
                }
                else if (a.group_header)
                {
                    // Header text gets the group prefix set by TT_Refresh, e.g. "Voltage [V]" with
                    // prefix "m" becomes "Voltage [mV]".
                    e.DisplayText = getCaptionWithPrefix(a.data.ToString(), a.group_header_string);
                }
                else
                {
                    // The value is scaled for display only. With multiplier 1E+3 and data 0.0042f,
                    // the formatter receives about 4.2 and rounds it to GridFunctions.Digits.
                    float v = getNumber(a.data);
                    if (_NaNIsUndefined)
                    {
                        string s = QUADETORConvert.DoubleToString(v * a.group_multiplier, GridFunctions.Digits);
                        // Swaps the two strings, so whichever of them the formatter returns for an
                        // undefined value is shown as the other.
                        if (s == "")
                        {
                            s = "- -";
                        }
                        else if (s == "- -")
                        {
                            s = "";
                        }
                        a.OnDataToDIsplay(ref a.data, ref s, true, v, a.group_multiplier);
                        e.DisplayText = s;
                    }
                    else
                    {
                        string s = QUADETORConvert.DoubleToString(v * a.group_multiplier, GridFunctions.Digits);
                        a.OnDataToDIsplay(ref a.data, ref s, true, v, a.group_multiplier);
                        e.DisplayText = s;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        #region View_CustomDrawCell(
        /// <summary>
        /// Uses the same visible-row lookup as the display-text handler, with RowHandle as the
        /// index of the visible row.
        /// </summary>
        private void View_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.RowHandle < 0) return;
            if (e.Column.VisibleIndex < 0) return;

            int i = 0;
            TT_Row row = null;
            foreach (TT_Row r in TT_Rows)
            {
                if (r.Visible)
                {
                    if (i == e.RowHandle)
                    {
                        row = r;
                        break;
                    }
                    else i++;

                }
            }
            if (row == null) return;

            if (row.Count <= e.Column.VisibleIndex) return;
            if (row[e.Column.VisibleIndex] == null) return;

            // Caption cells get a gradient between the two shared caption colours in the cell's
            // LGM direction; other cells get a flat background of c. Text is always black.
            if (row[e.Column.VisibleIndex].MakeCaption)
            {
                e.Appearance.BackColor = cMyCaptionBackColor;
                e.Appearance.BackColor2 = cMyCaptionBackColor2;
                e.Appearance.GradientMode = row[e.Column.VisibleIndex].LGM;
                e.Appearance.ForeColor = Color.Black;
            }
            else
            {
                e.Appearance.BackColor = row[e.Column.VisibleIndex].c;
                e.Appearance.ForeColor = Color.Black;
            }
        }
        #endregion





        #region public methods


        /// <summary>
        /// Discards all rows, including hidden state, and builds rows by column cells with blank
        /// captions. The byte array is sized to every row, since all new rows are visible.
        /// </summary>
        public void TT_Create(int rows, int column)
        {
            TT_Rows.Clear();
            for (int i = 0; i < rows; i++)
            {
                TT_Rows.Add(new TT_Row());
                for (int j = 0; j < column; j++)
                {
                    TT_cell c = new TT_cell();
                    TT_Rows[i].Add(c);
                }
            }

            DataSource = new byte[rows];
            View.Columns.Clear();
            for (int i = 0; i < column; i++)
            {
                TT_addColumn(" ", false, Color.White);
            }
        }


        /// <summary>
        /// Same as TT_Create, but the column count and captions come from the given strings.
        /// </summary>
        public void Create(int rows, params string[] columns)
        {
            TT_Rows.Clear();
            int col = columns.Length;

            for (int i = 0; i < rows; i++)
            {
                TT_Rows.Add(new TT_Row());
                for (int j = 0; j < col; j++)
                {
                    TT_cell c = new TT_cell();
                    TT_Rows[i].Add(c);
                }
            }

            DataSource = new byte[rows];
            View.Columns.Clear();
            foreach (var item in columns)
            {
                TT_addColumn(item, false, Color.White);
            }
        }



        /// <summary>
        /// The empty field name leaves the column unbound, so its text comes from the display-text
        /// handler. The column must also be added to band 0, or the banded view has nowhere to show
        /// it. No cells are added to existing rows.
        /// </summary>
        public BandedGridColumn TT_addColumn(string Caption, bool StaticColumn, Color color)
        {
            BandedGridColumn DGC = View.Columns.AddVisible("", Caption) as BandedGridColumn;
            DGC.OptionsColumn.AllowEdit = false;
            DGC.OptionsColumn.AllowSize = true;
            DGC.OptionsColumn.ReadOnly = true;
            DGC.OptionsColumn.AllowMove = false;
            DGC.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            DGC.OptionsFilter.AllowAutoFilter = false;
            DGC.OptionsFilter.AllowFilter = false;
            View.Bands[0].Columns.Add(DGC);
            DGC.AppearanceCell.BackColor = color;
            if (StaticColumn)
            {
                DGC.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            }
            return DGC;
        }

        /// <summary>
        /// Gives every column the same width, including a pinned first column.
        /// </summary>
        public void TT_setSize(int w)
        {
            for (int i = 0; i < View.Columns.Count; i++)
            {
                View.Columns[i].Width = w;
            }
        }

        /// <summary>
        /// Indices at or past the row count are ignored. A negative index reaches the list indexer
        /// and throws.
        /// </summary>
        public void TT_setColor(int row, Color c)
        {
            if (row >= TT_Rows.Count) return;
            for (int j = 0; j < TT_Rows[row].Count; j++)
            {
                TT_Rows[row][j].c = c;
            }
        }
        /// <summary>
        /// Colours rows rowStart, rowStart+1 and so on, one per colour; colours past the last row
        /// are ignored.
        /// </summary>
        public void TT_setColor(int rowStart, params Color[] c)
        {
            int li = c.Length;
            for (int i = 0; i < li; i++)
            {
                TT_setColor(i + rowStart, c[i]);
            }
        }


        public void TT_setColumnHeaders(params string[] ss)
        {
            // Extra captions or extra columns beyond the shorter count are left alone.
            int li = Math.Min(ss.Length, View.Columns.Count);
            for (int i = 0; i < li; i++)
            {
                View.Columns[i].Caption = ss[i];
            }
        }



        /// <summary>
        /// Row visibility is recalculated first. Then each group index from 0 to 29 is processed;
        /// cells with larger group indices are never scaled.
        /// </summary>
        public void TT_Refresh()
        {
            RecalcVisibleRows();


            float maxValue = float.MinValue;
            float minValue = float.MaxValue;
            float v = float.NaN;
            bool GruppHeaderFound = false;
            for (int g = 0; g < 30; g++)
            {
                maxValue = float.MinValue;
                minValue = float.MaxValue;
                v = float.NaN;
                GruppHeaderFound = false;
                for (int i = 0; i < TT_Rows.Count; i++)
                {
                    for (int j = 0; j < TT_Rows[i].Count; j++)
                    {
                        // Collects the largest and smallest numeric value of group g across all
                        // rows, hidden ones included. Non-numeric data becomes NaN through
                        // getNumber and is rejected by the check below.
                        if (TT_Rows[i][j].group_index == g)
                        {
                            if (TT_Rows[i][j].group_header) GruppHeaderFound = true;
                            v = getNumber(TT_Rows[i][j].data);
                            if (!QUADETORConvert.IsNaNInfinityOrMaxMin(v))
                            {
                                if (v > maxValue) maxValue = v;
                                if (v < minValue) minValue = v;
                            }
                        }
                    }
                }
                // This branch resets isNumber on every cell in the table, not only on cells of
                // group g.
                if (QUADETORConvert.IsNaNInfinityOrMaxMin(maxValue))
                {
                    for (int i = 0; i < TT_Rows.Count; i++)
                    {
                        for (int j = 0; j < TT_Rows[i].Count; j++)
                        {
                            TT_Rows[i][j].isNumber = false;
                        }
                    }

                }
                else if (GruppHeaderFound)
                {
                    // The scale follows the larger absolute bound. For example, min -0.004 and max
                    // 0.002 give 0.004, which falls in the "m" range, so the multiplier is 1000
                    // and the values show as -4 and 2.
                    maxValue = maxValue < 0 ? -maxValue : maxValue;
                    minValue = minValue < 0 ? -minValue : minValue;
                    maxValue = maxValue > minValue ? maxValue : minValue;
                    string p = "";
                    float multiplier = 1;
                    // Magnitudes below 1E-9 get no prefix and a multiplier of 1. Values from 1 to
                    // 1000 inclusive also keep multiplier 1, because the upper tests use strict
                    // greater-than.
                    if (maxValue < 1E-9f)
                    {
                        p = "";
                    }
                    else if (maxValue < 1E-6f)
                    {
                        p = "n";
                        multiplier = 1E+9f;
                    }
                    else if (maxValue < 1E-3f)
                    {
                        p = "µ";
                        multiplier = 1E+6f;
                    }
                    else if (maxValue < 1f)
                    {
                        p = "m";
                        multiplier = 1E+3f;
                    }
                    else if (maxValue > 1E+12f)
                    {
                        p = "T";
                        multiplier = 1E-12f;
                    }
                    else if (maxValue > 1E+9f)
                    {
                        p = "G";
                        multiplier = 1E-9f;
                    }
                    else if (maxValue > 1E+6f)
                    {
                        p = "M";
                        multiplier = 1E-6f;
                    }
                    else if (maxValue > 1E+3f)
                    {
                        p = "k";
                        multiplier = 1E-3f;
                    }

                    // Every cell of the group, its header included, gets the same multiplier and
                    // prefix, so the header's unit and the scaled values stay in step.
                    for (int i = 0; i < TT_Rows.Count; i++)
                    {
                        for (int j = 0; j < TT_Rows[i].Count; j++)
                        {
                            if (TT_Rows[i][j].group_index == g)
                            {
                                TT_Rows[i][j].isNumber = true;
                                TT_Rows[i][j].group_multiplier = multiplier;
                                TT_Rows[i][j].group_header_string = p;
                            }
                        }
                    }
                }
            }
            // Height is pushed to PC before repainting; the repaint is skipped while the control
            // is hidden.
            CheckHeight();
            if (Visible) this.Refresh();
        }

        /// <summary>
        /// Only grouped cells are reset; ungrouped cells keep their data. TT_Refresh must be called
        /// afterwards for the change to show.
        /// </summary>
        public void TT_MakeAllValuesUndefined()
        {
            for (int i = 0; i < TT_Rows.Count; i++)
            {
                for (int j = 0; j < TT_Rows[i].Count; j++)
                {
                    if (TT_Rows[i][j].group_index != -1)
                    {
                        TT_Rows[i][j].data = makeUndefined(TT_Rows[i][j].data);
                    }
                }
            }
        }

        /// <summary>
        /// Floats and doubles become NaN, or negative infinity when _NaNIsUndefined is set. Integer
        /// types become their type's MaxValue. Any other type is returned unchanged.
        /// </summary>
        private object makeUndefined(object value)
        {

            if (value == null) return null;
            if (value is float) return _NaNIsUndefined ? float.NegativeInfinity : float.NaN;
            if (value is double) return _NaNIsUndefined ? double.NegativeInfinity : double.NaN;
            if (value is int) return int.MaxValue;
            if (value is byte) return byte.MaxValue;// 0xff;
            if (value is sbyte) return sbyte.MaxValue;// 0x7f;
            if (value is short) return short.MaxValue;
            if (value is ushort) return ushort.MaxValue;
            return value;
        }

        /// <summary>
        /// Any other type, including long, decimal and string, gives NaN. Doubles are narrowed to
        /// float, so values beyond float range become infinity.
        /// </summary>
        private float getNumber(object value)
        {
            if (value is float) return (float)value;
            if (value is double) return (float)(double)value;
            if (value is int) return (int)value;
            if (value is byte) return (byte)value;
            if (value is sbyte) return (sbyte)value;
            if (value is short) return (short)value;
            if (value is ushort) return (ushort)value;
            return float.NaN;
        }


        #region public MyCaptionColor
        /// <summary>
        /// Static, so every grid instance shares the same caption gradient colours.
        /// </summary>
        public static Color cMyCaptionBackColor = Color.FromArgb(255, 250, 250, 250);
        public static Color cMyCaptionBackColor2 = Color.FromArgb(255, 220, 220, 220);
        #endregion

        /// <summary>
        /// Swaps the unit prefix inside the first bracket pair. With prefix "µ", "Current [mA]"
        /// becomes "Current [µA]": the leading m is dropped because 0xb5, the Latin-1 micro sign,
        /// and the letters m, k, M, G and T are treated as prefixes. "[%]", an empty unit, a
        /// one-letter unit such as "[m]" and a ']' before '[' all fall through to the bare
        /// "[prefix]". Text without brackets gets "[prefix]" appended, with no space.
        /// </summary>
        public string getCaptionWithPrefix(string caption, string prefix)
        {
            string c = caption;
            if (!string.IsNullOrEmpty(c))
            {
                if (c.Contains("["))
                {
                    int i1 = c.IndexOf('[');
                    int i2 = c.IndexOf(']');
                    if (i2 > i1 + 1)
                    {
                        string p = c.Substring(i1 + 1, i2 - i1 - 1);
                        if (!string.IsNullOrEmpty(p))
                        {
                            p = p.Trim();
                            if (p != "%")
                            {
                                if (p.Length > 0)
                                {
                                    if (p[0] == 0xb5 || p[0] == 'm' || p[0] == 'k' || p[0] == 'M' || p[0] == 'G' || p[0] == 'T')
                                    {
                                        p = p.Remove(0, 1);
                                    }
                                }
                                if (p.Length > 0)
                                {
                                    // Keeps everything before '[', trailing space included; any
                                    // text after ']' is dropped.
                                    c = c.Substring(0, i1);
                                    c = c + "[" + prefix + p + "]";
                                    return c;

                                }
                            }
                        }
                    }
                }
                else
                {
                    return c + "[" + prefix +"]";
                }
            }
            return "[" + prefix + "]";
        }

        #endregion
    }
}
