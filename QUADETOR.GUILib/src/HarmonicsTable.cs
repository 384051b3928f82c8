/*
 * Shows harmonic and interharmonic measurements in a banded DevExpress grid, with one row per
 * channel and quantity and one column per harmonic order. setData or setDataPerc first sets the
 * grid's DataSource to a new empty List<row>. It then optionally converts the values between
 * absolute and percent, and calls AddHarmRows once per quantity to append rows. Last,
 * SetColumnsVisibility hides the order columns that no row fills. The two grid event handlers read
 * the same list to format text and paint cells, using the column's absolute index as the index
 * into each row's data array.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUADETOR.Types;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using log4net;

namespace QUADETOR.GUILib
{
    public partial class HarmonicsTable : XtraUserControl
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(HarmonicsTable));

        /// <summary>
        /// Row colors, looked up by phase index (channel index modulo ChanelsInSet); if the array
        /// is null or too short, the row falls back to white.
        /// </summary>
        private Color[] _colors;
        public Color[] colors
        {
            get 
            {
                return _colors;
            }
            set
            {
                _colors = value;
            }
        }
        /// <summary>
        /// Labels for the phases, indexed by channel modulo ChanelsInSet; AddHarmRows replaces this
        /// with "1", "2", "3", "N" when it is null or has fewer than four entries.
        /// </summary>
        private string[] phaseStr;

        public HarmonicsTable()
        {
            // The bands and columns can only be added once InitializeComponent has created the
            // view; shared grid settings are applied after that.
            InitializeComponent();
            CreateHarmTable();
            GridFunctions.SetGridViewProps(advBandedGridView1);
        }

        /// <summary>
        /// Number of channels in one set; a channel index d is split into set d / ChanelsInSet and
        /// phase d % ChanelsInSet.
        /// </summary>
        public int ChanelsInSet = 4;

        public void clearData()
        {
            // With no List<row> attached, AddHarmRows and SetColumnsVisibility return early, and
            // the draw handlers skip the per-row formatting.
            gridControl1.DataSource = null;
        }
        public void setData(float[][] HarmU, float[][] HarmI, float[][] HarmUhel, float[][] InterHarmU, float[][] InterHarmI, bool[] phaseVisible, bool[] setsVisible, bool even, bool odd, bool setBF = false)
        {
            // Always shows absolute units with the default phase labels; best fit runs only after
            // the rows exist.
            setData(HarmU, HarmI, HarmUhel, InterHarmU, InterHarmI, phaseVisible, setsVisible, even, odd, false, new string[] { "1", "2", "3", "N" });
            if (setBF) BestFit();
        }
        public void setData(float[][] HarmU, float[][] HarmI, float[][] HarmUhel, float[][] InterHarmU, float[][] InterHarmI, bool[] phaseVisible, bool[] setsVisible, bool even, bool odd, bool percent, string[] phaseStr)
        {
            this.phaseStr = phaseStr;
            advBandedGridView1.BeginUpdate();
            // The new empty list has to be attached before the AddHarmRows calls, because each
            // call reads it back from DataSource and appends to it.
            gridControl1.DataSource = new List<row>();
            if (percent)
            {
                // The interharmonics are converted first because they are divided by HarmU[i][0]
                // and HarmI[i][0]; once HarmU and HarmI themselves are converted, those first
                // elements become 100.
                InterHarmU = ToPercent(InterHarmU, HarmU);
                InterHarmI = ToPercent(InterHarmI, HarmI);
                HarmU = ToPercent(HarmU, HarmU);
                HarmI = ToPercent(HarmI, HarmI);
            }

            AddHarmRows("U", "h", percent ? "%" : "V", HarmU, even, odd, phaseVisible, null);
            AddHarmRows("I", "h", percent ? "%" : "A", HarmI, even, odd, phaseVisible, setsVisible);
            // The angle rows are never scaled and always use degrees.
            AddHarmRows("ΔφI", "h", "°", HarmUhel, even, odd, phaseVisible, setsVisible);
            AddHarmRows("U", "ih", percent ? "%" : "V", InterHarmU, even, odd, phaseVisible, null);
            AddHarmRows("I", "ih", percent ? "%" : "A", InterHarmI, even, odd, phaseVisible, setsVisible);
            SetColumnsVisibility();
            advBandedGridView1.EndUpdate();
        }
        public void setDataPerc(float[][] HarmU, float[][] HarmI, float[][] HarmUhel, float[][] InterHarmU, float[][] InterHarmI, bool[] phaseVisible, bool[] setsVisible, bool even, bool odd, bool percent, string[] phaseStr, float[] HarmU1a, float[] HarmI1a)
        {
            this.phaseStr = phaseStr;
            advBandedGridView1.BeginUpdate();
            gridControl1.DataSource = new List<row>();
            // In this overload the inputs are taken as already being in percent; they are
            // converted through FromPercent only when absolute values are asked for.
            if (!percent)
            {
                InterHarmU = FromPercent(InterHarmU, HarmU1a);
                InterHarmI = FromPercent(InterHarmI, HarmI1a);
                HarmU = FromPercent(HarmU, HarmU1a);
                HarmI = FromPercent(HarmI, HarmI1a);
            }

            AddHarmRows("U", "h", percent ? "%" : "V", HarmU, even, odd, phaseVisible, null);
            AddHarmRows("I", "h", percent ? "%" : "A", HarmI, even, odd, phaseVisible, setsVisible);
            AddHarmRows("ΔφI", "h", "°", HarmUhel, even, odd, phaseVisible, setsVisible);
            AddHarmRows("U", "ih", percent ? "%" : "V", InterHarmU, even, odd, phaseVisible, null);
            AddHarmRows("I", "ih", percent ? "%" : "A", InterHarmI, even, odd, phaseVisible, setsVisible);
            SetColumnsVisibility();
            advBandedGridView1.EndUpdate();
        }

        /// <summary>
        /// Multiplies each value of channel i by harm1a[i]; for example, 0.5 with harm1a[i] = 10
        /// gives 5. NaN or infinite values are kept as they are. If harm1a[i] is NaN or infinite,
        /// every other value in that channel becomes negative infinity. Channels that are null or
        /// have no matching harm1a entry stay null.
        /// </summary>
        private float[][] FromPercent(float[][] harm, float[] harm1a)
        {
            if (harm == null || harm1a == null) return null;
            float[][] _harm = new float[harm.Length][];
            for (int i = 0; i < harm.Length; i++)
            {
                if (harm[i] != null && i < harm1a.Length)
                {
                    bool isNaNorInfinity = QUADETORConvert.IsNaNorInfinity(harm1a[i]);
                    _harm[i] = new float[harm[i].Length];
                    for (int j = 0; j < harm[i].Length; j++)
                    {
                        _harm[i][j] = QUADETORConvert.IsNaNorInfinity(harm[i][j]) ? harm[i][j] : isNaNorInfinity ? Single.NegativeInfinity : harm[i][j] * harm1a[i];
                    }
                }
            }
            return _harm;
        }
        /// <summary>
        /// Divides each value by its channel's first element harmD[i][0] and multiplies by 100; for
        /// example, 4.6 over 230 gives 2. When that first element is 0, NaN stays NaN and anything
        /// else becomes negative infinity. Channels without a usable divisor stay null.
        /// </summary>
        private float[][] ToPercent(float[][] harm, float[][] harmD)
        {
            if (harm == null || harmD == null) return null;
            float[][] _harm = new float[harm.Length][];
            for (int i = 0; i < harm.Length; i++)
            {
                if (harm[i] != null && i < harmD.Length && harmD[i] != null && harmD[i].Length != 0)
                {
                    _harm[i] = new float[harm[i].Length];
                    for (int j = 0; j < harm[i].Length; j++)
                    {
                        if(harmD[i][0] == 0)
                            _harm[i][j] = QUADETORConvert.IsNaN(harm[i][j]) ? float.NaN : Single.NegativeInfinity;
                        else
                            _harm[i][j] = harm[i][j] / harmD[i][0] * 100;
                    }
                }
            }
            return _harm;
        }

        private GridBand HOrderBand;
        private void CreateHarmTable()
        {
            advBandedGridView1.BeginUpdate();
            // The fixed left band holds two columns: data[0] (the row name, 40 wide) and data[1]
            // (the unit, 20 wide).
            GridBand band = advBandedGridView1.Bands.Add();
            band.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            band.Caption = global::Resources.GlobalTR.Quantity ;
            band.AppearanceHeader.FontStyleDelta = FontStyle.Bold;
            band.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            GridFunctions.addColumn(band.Columns, "", Color.WhiteSmoke).Width = 40;
            GridFunctions.addColumn(band.Columns, "", Color.WhiteSmoke).Width = 20;

            HOrderBand = advBandedGridView1.Bands.Add();
            HOrderBand.Caption = global::Resources.GlobalTR.HarmonicsOrder;
            HOrderBand.AppearanceHeader.FontStyleDelta = FontStyle.Bold;
            HOrderBand.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            // The column width grows with the number of shown digits, with a floor of 30; for
            // example, Digits 3 gives 28, raised to 30, and Digits 4 gives 36.
            int w = GridFunctions.Digits * 8 + 4;
            if (w < 30) w = 30;
            // Columns are captioned 1. to 130., with absolute indices 2 to 131, so harmonic array
            // index j appears under order j+1. Only the first ten start visible, until
            // SetColumnsVisibility runs.
            for (int i = 1; i <= 130; i++)
            {
                GridColumn col = GridFunctions.addColumn(HOrderBand.Columns, i.ToString() + ".", Color.White);
                col.Visible = i <= 10;
                col.Width = w;
            }
            HOrderBand.Width = 500;
            advBandedGridView1.EndUpdate();
        }

        public void BestFit()
        {
            // Best fit measures at most 15 rows when it sizes the columns.
            advBandedGridView1.BestFitMaxRowCount = 15;
            advBandedGridView1.BestFitColumns();
        }

        /// <summary>
        /// One grid row: a display color and an object array holding the name, the unit, and then
        /// the scaled float values.
        /// </summary>
        private class row
        {
            public Color color;
            public object[] data;
            public row(Color color, object[] data)
            {
                this.color = color;
                this.data = data;
            }
        }
        /// <summary>
        /// Appends one row per channel that passes the set and phase filters and has at least one
        /// shown value that is not NaN. Any exception is logged, and rows already added stay in the
        /// list.
        /// </summary>
        private void AddHarmRows(string N1, string N2, string unit, float[][] harmonic, 
            bool even, bool odd, bool[] fazeCheck, bool[] sets)
        {
            try
            {
                if (phaseStr == null || phaseStr.Length < 4)
                    phaseStr = new string[] { "1", "2", "3", "N" };
                List<row> list = gridControl1.DataSource as List<row>;
                if (list == null) return;
                if (harmonic == null) return;
                // Declared once per call and passed by ref, so each GetPrefixUnit call starts from
                // the value the previous row left.
                float pref = 1;
                for (int d = 0; d < harmonic.Length; d++)
                {
                    // Set filter: a null sets array, or one too short to cover this set, lets the
                    // channel through; for example, d = 5 with 4 channels per set checks sets[1].
                    if (sets == null || sets.Length <= d / ChanelsInSet || sets[d / ChanelsInSet]) 
                    {
                        if (harmonic[d] != null && fazeCheck[d % ChanelsInSet])
                        {
                            // The set prefix appears only when there is more than one set; for
                            // example, d = 5 gives "F2." and phase label phaseStr[1].
                            string name = harmonic.Length > ChanelsInSet ? "F" + ((d / ChanelsInSet) + 1).ToString() + "." : "";
                            Color ncolor;
                            if (colors != null && colors.Length > d % ChanelsInSet)
                                ncolor = colors[d % ChanelsInSet];
                            else
                                ncolor = Color.White;
                            // The array is at least 66 long, or length + 6 for longer inputs;
                            // slots with no value stay null, so their columns get hidden.
                            int rightWidth = 66;
                            if (harmonic[d].Length > rightWidth)
                                rightWidth = harmonic[d].Length + 6;
                            object[] harmText = new object[rightWidth];
                            bool isEmpty = false;
                            float maxH = 0;
                            for (int j = 0; j < harmonic[d].Length; j++)
                            {
                                // The index j is order j+1, so "even" keeps odd j and "odd" keeps
                                // even j; for example, j = 2 is order 3 and is kept only when odd
                                // is set.
                                if ((even && j % 2 == 1) || (odd && j % 2 == 0))
                                {
                                    float h1 = harmonic[d][j];
                                    if (!QUADETORConvert.IsNaN(h1))
                                    {
                                        // Despite its name, this flag becomes true once any shown
                                        // value is not NaN; rows where it stays false are skipped.
                                        // maxH starts at 0, so negative values never raise it.
                                        isEmpty = true;
                                        if (h1 > maxH) maxH = harmonic[d][j];
                                    }
                                }
                            }
                            if (!isEmpty) continue;
                            string u = QUADETORConvert.GetPrefixUnit(unit, maxH, ref pref);
                            for (int j = 0; j < harmonic[d].Length; j++)
                            {
                                if ((even && j % 2 == 1) || (odd && j % 2 == 0))
                                {
                                    // The data is offset by two because slots 0 and 1 hold the
                                    // name and the unit; orders that are filtered out stay null.
                                    harmText[j + 2] = harmonic[d][j] * pref;
                                }
                            }
                            harmText[0] = name + N1 + phaseStr[d % ChanelsInSet] + N2;
                            harmText[1] = u;
                            list.Add(new row(ncolor, harmText));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// A column i stays visible only if some row has a non-null, non-NaN value at data[i]; the
        /// name and unit columns hold strings, so they show whenever any row exists.
        /// </summary>
        private void SetColumnsVisibility()
        {
            List<row> list = gridControl1.DataSource as List<row>;
            if (list == null) return;
            if (advBandedGridView1.Columns == null) return;
            // The loop bound is the number of order columns, but the index runs over the view's
            // whole column list from position 0.
            int w = HOrderBand.Columns.Count;
            int count = list.Count;
            for (int i = 0; i < w; i++)
            {
                bool visible = false;
                for (int j = 0; j < count; j++)
                {
                    row r = list[j];
                    if (r.data != null && r.data.Length > i)
                    {
                        object v = r.data[i];
                        if (v != null)
                        {
                            if(!(v is float && QUADETORConvert.IsNaN((float)v)))
                            {
                                visible = true;
                                break;
                            }
                        }
                    }
                }
                advBandedGridView1.Columns[i].Visible = visible;
            }
        }

        private void advBandedGridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (!(sender is AdvBandedGridView)) return;
            AdvBandedGridView adv = sender as AdvBandedGridView;
            if (adv.DataSource is List<row>)
            {
                List<row> list = (List<row>)adv.DataSource;
                // RowHandle is used directly as the list index; handles outside the list skip the
                // custom drawing.
                if (e.RowHandle < list.Count)
                {
                    if (e.Column.AbsoluteIndex < list[e.RowHandle].data.Length)
                    {
                        GridFunctions.CustomDrawCell(adv, list[e.RowHandle].data[e.Column.AbsoluteIndex], e, list[e.RowHandle].color);
                    }
                }
            }
            // This runs for every cell, including those skipped above, so the back color always
            // passes through ChangeBackColor.
            e.Appearance.BackColor = GridFunctions.ChangeBackColor(e.Appearance.ForeColor, e.Appearance.BackColor);
        }

        private void advBandedGridView1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (!(sender is AdvBandedGridView)) return;
            AdvBandedGridView adv = sender as AdvBandedGridView;
            if (adv.DataSource is List<row>)
            {
                List<row> list = (List<row>)adv.DataSource;
                if (e.ListSourceRowIndex < list.Count)
                {
                    row r = list[e.ListSourceRowIndex];
                    if (e.Column.AbsoluteIndex < r.data.Length)
                    {
                        object s = r.data[e.Column.AbsoluteIndex];
                        if (s is float)
                        {
                            // Floats are formatted with the grid's digit count, while the name and
                            // unit strings pass through ToString; null cells get null text.
                            e.DisplayText = QUADETORConvert.DoubleToString((float)s, GridFunctions.Digits);
                        }
                        else
                        {
                            e.DisplayText = s == null ? null : s.ToString();
                        }
                    }
                }
            }
        }
    }
}
