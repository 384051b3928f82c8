/*
 * Holds the state and helpers that graph code passes around when drawing and moving time series.
 * GrafData and Kursors keep per-graph selection and cursor state. DragDropData packages a set of
 * curves with a title and graph type: it either copies them from a GrafN graph or builds them
 * later from record and quantity descriptions through GetAllCurves and DataToCurveData.
 * MainInterop supplies host callbacks with neutral defaults. FloatYArrayListAgr reduces many
 * samples to one min/max pair per time bucket, and GrafHScrollBar maps a DateTime window onto an
 * int scroll range and plays a short arrow animation.
 */
using System;
using System.Collections.Generic;
using ZedGraph;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Threading;

using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraException;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;

using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

using Meziantou.Framework.Win32;

using ENVIS.Model;

namespace ENVIS.Facade
{
    /// <summary>
    /// Per-graph interaction state; Curve_X_Ax decides in DragDropData(GrafN) whether every
    /// qualifying curve or only the one at selCurve is taken, and the two moved flags start false.
    /// </summary>
    public class GrafData
    {
        public int selCurve;
        public ZedGraph.GraphPane selPane;
        public bool Curve_X_Ax;
        /// <summary>
        /// Starts empty; each entry is one pair of cursor points.
        /// </summary>
        public List<Kursors> KurzorPos;

        public bool kurzorXMoved;
        public bool kurzorYMoved;

        public GrafData(int selectedCurve, bool Cur_X_ax)
        {
            this.selCurve = selectedCurve;
            this.Curve_X_Ax = Cur_X_ax;
            this.KurzorPos = new List<Kursors>();
            kurzorXMoved = false;
            kurzorYMoved = false;
        }
    }

    /// <summary>
    /// A pair of cursor positions as ZedGraph points; the constructor stores whatever it is given,
    /// null included.
    /// </summary>
    public class Kursors
    {
        public PointPair Kur1;
        public PointPair Kur2;

        public Kursors(PointPair kur1, PointPair kur2)
        {
            Kur1 = kur1;
            Kur2 = kur2;
        }
    }

    /// <summary>
    /// Carries curves with a title and graph type; Data holds ready curves, while RData, Rrec and
    /// curRec describe curves still to be built, which GetAllCurves appends after Data.
    /// </summary>
    public class DragDropData
    {
        public CurveData[] Data;
        public object sender;
        public string Title;
        public byte GraphType;

        /// <summary>
        /// Each entry describes one quantity: element 1 must be a string[] of at least six items
        /// and element 4 may hold a prepared PropDescMulty, as DataToCurveData reads them.
        /// </summary>
        public List<object[]> RData;
        public List<SmpMeasNameDB> Rrec;
        /// <summary>
        /// Only for this record is the prepared property in element 4 of an RData entry used.
        /// </summary>
        public SmpMeasNameDB curRec;

        /// <summary>Only the selected quantities (RData) of the records Rrec, set by the caller; GetAllCurves builds the curves.</summary>
        public DragDropData()
        {
        }

        /// <summary>
        /// Titles the set after the first curve's record and object; when IsPQEventsOnly accepts
        /// the set it becomes a CBEMA graph, and the title gets a CBEMA prefix, or is just CBEMA
        /// when no title was taken.
        /// </summary>
        public DragDropData(CurveData[] data, object send)
        {
            this.Data = data;
            this.sender = send;
            Title = null;
            if (data != null && data.Length > 0)
            {
                Title = data[0].measName.RecordAndObject;
            }
            GraphType = GrafInfo.GR_TYPE.Normal;
            if (GrafN.IsPQEventsOnly(data))
            {
                GraphType = GrafInfo.GR_TYPE.CBEMA;
                Title = Title == null ? "CBEMA" : "CBEMA - " + Title;
            }
        }

        /// <summary>
        /// Snapshots a graph by taking each chosen curve's CurveData tag through Copy(), together
        /// with the graph's type and title.
        /// </summary>
        public DragDropData(GrafN graf)
        {
            CurveList curves = graf.ZedGraf.GraphPane.CurveList;
            // When the flag is set every qualifying curve is taken; otherwise only the selected
            // curve's tag, which is cast directly and so must be a CurveData.
            if (graf.grdata.Curve_X_Ax)
            {
                bool hasRegionCurve = graf.grInfo.GraphType == GrafInfo.GR_TYPE.CBEMA;
                Data = new CurveData[curves.Count];
                int j = 0;
                // A CBEMA graph's curve 0 is the region outline that AddRegionCurve draws, not
                // data, so it is skipped.
                for (int i = hasRegionCurve ? 1 : 0; i < curves.Count; i++)
                {
                    // Only curves on the first Y axis with a visible legend label and a CurveData
                    // tag are kept; the array is sized for all curves and trimmed afterwards.
                    if (curves[i].YAxisIndex == 0 && curves[i].Label.IsVisible && curves[i].Tag is CurveData)
                    {
                        Data[j] = (curves[i].Tag as CurveData).Copy();
                        j++;
                    }
                }
                // Drops the unused tail, so 5 curves with 3 kept leaves an array of length 3.
                Array.Resize<CurveData>(ref Data, j);
            }
            else
            {
                Data = new CurveData[1];
                Data[0] = ((CurveData)graf.ZedGraf.GraphPane.CurveList[graf.grdata.selCurve].Tag).Copy();
            }
            GraphType = graf.grInfo.GraphType;
            Title = graf.grInfo.title;
            sender = graf.ZedGraf;
        }

        /// <summary>
        /// Convenience overload that discards the per-entry existence flags.
        /// </summary>
        public CurveData[] GetAllCurves(IDataSource DS)
        {
            bool[] exist;
            return GetAllCurves(DS, out exist);
        }

        /// <param name="unavailable">Kolekcija analiziranih {rec, rasp, WatType}, koji pripadaju lezten records i koji nemaju podataka u bazi.</param>
        [Obsolete("Promeni u out string[] unavailable")]
        public CurveData[] GetAllCurves(IDataSource DS, out List<object[]> unavailable)
        {
            // Collects the RData entries for which no record produced a curve; the list stays
            // empty when Rrec or RData is missing, because exist is null then.
            CurveData[] curver = GetAllCurves(DS, out bool[] exist);
            unavailable = new List<object[]>();
            if (exist != null)
            {
                int N = exist.Length;
                for (int i = 0; i < N; i++)
                {
                    if (!exist[i])
                    {
                        unavailable.Add(RData[i]);
                    }
                }
            }
            return curver;
        }

        /// <summary>
        /// Same as the list-of-arrays overload but reports each missing entry by its first element
        /// read as a string, which gives null when that element is not a string.
        /// </summary>
        public CurveData[] GetAllCurves(IDataSource DS, out List<string> unavailable)
        {
            CurveData[] curver = GetAllCurves(DS, out bool[] exist);
            unavailable = new List<string>();
            if (exist != null)
            {
                int N = exist.Length;
                for (int i = 0; i < N; i++)
                {
                    if (!exist[i])
                    {
                        unavailable.Add(RData[i][0] as string);
                    }
                }
            }
            return curver;
        }



        /// <summary>
        /// Builds a curve for every pair of record in Rrec and entry in RData, record by record, so
        /// 2 records and 3 entries give up to 6 curves after the existing Data. exist[i] becomes
        /// true when entry i yields a curve for at least one record; without records or RData it is
        /// null. When nothing is built, the Data array itself is returned, which may be null.
        /// </summary>
        public CurveData[] GetAllCurves(IDataSource DS, out bool[] exist)
        {
            List<CurveData> lista = new List<CurveData>();

            if (Rrec != null && Rrec.Count > 0 && RData != null)
            {
                CurveData cd;
                int numberOfRasp = RData.Count;
                exist = new bool[numberOfRasp];
                int i;

                // Counter display mode read once from the CountersView setting, defaulting to 1,
                // and passed to every curve built here.
                int CounterViewType = RegENVIS.Read("Setting", "CountersView", 1);
                foreach (SmpMeasNameDB rec in Rrec)
                {
                    for (i = 0; i < numberOfRasp; i++)
                    {
                        cd = DataToCurveData(RData[i], rec, curRec, DS, CounterViewType);
                        if (cd != null)
                        {
                            exist[i] = true;
                            lista.Add(cd);
                        }
                    }
                }
            }
            else
            {
                exist = null;
            }

            if (lista.Count > 0)
            {
                // A null Data counts as empty, so the result then holds just the new curves.
                CurveData[] Dat = Data ?? new CurveData[0];
                CurveData[] all = new CurveData[Dat.Length + lista.Count];
                Array.Copy(Dat, all, Dat.Length);
                lista.CopyTo(all, Dat.Length);
                return all;
            }
            return Data;
        }

        /// <summary>
        /// Turns one RData entry into a curve for one record, or returns null when the entry is
        /// malformed, its type code does not parse as a byte, or no property description is found.
        /// From element 1 it reads [0] as the type code, [1] as the property name, [2] as the extra
        /// GetProperty argument and [5] as unit and name for type 5.
        /// </summary>
        private CurveData DataToCurveData(object data, SmpMeasNameDB record, SmpMeasNameDB curRec, IDataSource DS, int CounterViewType)
        {
            if (data is object[] &&
                    ((Array)data).Length >= 5 &&
                    ((Array)data).GetValue(1) is string[] &&
                    ((string[])((Array)data).GetValue(1)).Length >= 6)
            {
                string rasp = ((string[])((Array)data).GetValue(1))[1];
                byte watType;
                if (!byte.TryParse(((string[])((Array)data).GetValue(1))[0], out watType))
                {
                    return null;
                }
                PropDescMulty prop = null;
                // The DOWNERROR marker yields a curve with no property, named by the marker
                // itself.
                if (rasp == "DOWNERROR")
                {
                    return new CurveData(null, rasp, null, watType, 0, record, record.Session);
                }
                // The prepared description in element 4 is used only for the current record; every
                // other record looks its property up in the data store.
                if (record == curRec)
                {
                    prop = ((Array)data).GetValue(4) as PropDescMulty;
                }
                if (prop == null)
                {
                    UniDataStore DataStore = DS.DataStore;
                    // Type 200 looks the name up in the configuration property table, 201 in the
                    // status table, and any other code among the record's types for that code.
                    if (watType == 200)
                    {
                        UniDataStore.PropertyDescExCfgSummary cprop;
                        if (DataStore.GetConfigProps(record, null).TryGetValue(rasp, out cprop))
                        {
                            prop = new PropDescMulty(cprop);
                        }
                    }
                    else if (watType == 201)
                    {
                        UniDataStore.PropertyDescExCfgSummary cprop;
                        if (DataStore.GetStatusProps(record, null).TryGetValue(rasp, out cprop))
                        {
                            prop = new PropDescMulty(cprop);
                        }
                    }
                    else
                    {
                        Type[] types = DataStore.GetTypes(record, watType, null);
                        prop = DataStore.GetProperty(rasp, ((string[])((Array)data).GetValue(1))[2], types);
                    }
                }
                if (prop != null)
                {
                    QuantityDescriptAttribute descAttr = prop.QuantityAtribute;
                    // Type 5 takes both unit and display name from element 5; other types use the
                    // quantity attribute's unit and the property's user name.
                    if (watType == 5)
                    {
                        return new CurveData(((string[])((Array)data).GetValue(1))[5], prop, ((string[])((Array)data).GetValue(1))[5], watType, CounterViewType, record, record.Session);
                    }
                    else
                    {
                        return new CurveData(descAttr.unit, prop, prop.GetUserName(false, false), watType, CounterViewType, record, record.Session);
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Host callbacks with neutral defaults: no-op methods, Ediv 1, MaxCurves 1000, no max-curves
    /// warning, and null format, prefix, setup, export panel and data source; every member is
    /// virtual so a host can override it.
    /// </summary>
    public class MainInterop
    {
        public MainInterop()
        {
        }

        public virtual string Text
        {
            get;
            set;
        }

        public virtual void SetCurcorPanels(CurveData curData, int kurzorIndex, DateTime t1, DateTime t2, bool zoomedData)
        {

        }

        public virtual void SetCursorsPanels(CurveData curData, DateRange range)
        {

        }

        public virtual void UnSelectAllCheckBox(object sender)
        {
        }

        public virtual uint Ediv
        {
            get
            {
                return 1;
            }
        }

        public virtual string EFormat
        {
            get
            {
                return null;
            }
        }

        public virtual string Epref
        {
            get
            {
                return null;
            }
        }

        public virtual bool IsShowMaxCurvesWarning
        {
            get
            {
                return false;
            }
        }

        public virtual int MaxCurves
        {
            get
            {
                return 1000;
            }
        }

        public virtual ENVISSetup Setup
        {
            get
            {
                return null;
            }
        }

        public virtual PanelExportMain PanelExportMain
        {
            get
            {
                return null;
            }
        }

        public virtual IDataSource DataSource
        {
            get
            {
                return null;
            }
        }

        public virtual string TicketAutor
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public virtual void RefreshTicketInCommentPanel(Ticket t)
        {
        }

        public virtual void DeleteTicketInCommentPanel(Ticket t)
        {
        }

        public virtual void TicketsToBookmark(IList<Ticket> tickets)
        {
        }
    }

    /// <summary>
    /// Lista koja iz skenarija skupljanja jednog po jednog sa određenim IoOklk podatkom,
    /// vrši izračun za koji min i max vrednost intervala postoji ako je interval u delta t intervala.
    /// </summary>
    public class FloatYArrayListAgr : FloatYArrayList
    {
        /// <summary>
        /// Per-bucket maximum, parallel to the base x and y lists, which hold the bucket's X and
        /// minimum.
        /// </summary>
        public List<float> ym;

        private double min;
        private double max;
        /// <summary>
        /// Buckets per X unit: cnt divided by the span in XL date days, so one day split into 1000
        /// buckets gives 1000.
        /// </summary>
        private double div;
        private double bucketX;
        private float ymin;
        private float ymax;
        private int cnt;
        /// <summary>
        /// Index of the bucket being accumulated; -1 until the first valid sample.
        /// </summary>
        private int curid;
        /// <summary>
        /// Set when a NaN, infinite or extreme sample is dropped; after the bucket in progress is
        /// written, a gap entry follows it.
        /// </summary>
        private bool breakPending;

        public FloatYArrayListAgr(DateTime minT, DateTime maxT, int cnt)
        {
            this.ym = new List<float>();
            this.min = XDate.DateTimeToXLDate(minT);
            this.max = XDate.DateTimeToXLDate(maxT);
            this.div = cnt / (max - min);
            this.cnt = cnt;
            curid = -1;
            breakPending = false;
        }

        /// <summary>
        /// Expects samples in time order. A sample in the same bucket only widens ymin or ymax. A
        /// sample in a new bucket first writes the finished bucket as one x/y/ym entry at the X of
        /// that bucket's first sample, then starts the new bucket, so the bucket in progress is
        /// written only when a sample from another bucket arrives. Example: div 1000 and x = min +
        /// 0.0025 gives bucket 2.
        /// </summary>
        public override void Add(double x, float y)
        {
            if (QUADETORConvert.IsNaNInfinityOrMaxMin(x) || QUADETORConvert.IsNaNInfinityOrMaxMin(y))
            {
                breakPending = true;
                return;
            }

            int id = (int)((x - min) * div);
            if (id != curid)
            {
                if (curid >= 0)
                {
                    this.x.Add(bucketX);
                    this.y.Add(ymin);
                    ym.Add(ymax);
                    // The gap entry repeats the bucket's X with negative infinity for both min and
                    // max, a value ZedGraph treats as invalid, which breaks the drawn line.
                    if (breakPending)
                    {
                        this.x.Add(bucketX);

                        this.y.Add(float.NegativeInfinity);
                        ym.Add(float.NegativeInfinity);
                    }

                }

                breakPending = false;
                bucketX = x;

                curid = id;
                ymin = y;
                ymax = y;

                return;
            }

            // A single sample can move only one of the two bounds, so the else-if loses nothing.
            if (y < ymin)
            {
                ymin = y;
                return;
            }
            else if (y > ymax)
            {
                ymax = y;
                return;
            }
        }

        /// <summary>
        /// Exposes each bucket as two points: even index 2k gives (x, min) and odd 2k+1 gives (x,
        /// max), so index 5 maps to bucket 2's maximum. The getter does no bounds check; the setter
        /// ignores indexes outside the lists.
        /// </summary>
        public override ZedGraph.PointPair this[int index]
        {
            get
            {
                if (index % 2 == 0)
                {
                    index /= 2;
                    return new PointPair(x[index], y[index]);
                }
                else
                {
                    index /= 2;
                    return new PointPair(x[index], ym[index]);
                }
            }
            set
            {
                if (index % 2 == 0)
                {
                    index /= 2;
                    if (index >= 0 && index < x.Count) { x[index] = value.X; }
                    if (index >= 0 && index < y.Count) { y[index] = (float)value.Y; }
                }
                else
                {
                    index /= 2;
                    if (index >= 0 && index < x.Count) { x[index] = value.X; }
                    if (index >= 0 && index < ym.Count) { ym[index] = (float)value.Y; }
                }
            }
        }
        /// <summary>
        /// Twice the shorter of x and y, or 0 while either list is null; ym is not counted.
        /// </summary>
        public override int Count
        {
            get
            {
                if (x == null || y == null)
                {
                    return 0;
                }
                else
                {
                    if (x.Count >= y.Count)
                    {
                        return y.Count * 2;
                    }
                    else
                    {
                        return x.Count * 2;
                    }
                }
            }
        }
        /// <summary>
        /// Same even/odd mapping as the indexer, without building a PointPair.
        /// </summary>
        public override void GetXY(int index, out double x, out double y)
        {
            if (index % 2 == 0)
            {
                index /= 2;
                x = this.x[index];
                y = this.y[index];
            }
            else
            {
                index /= 2;
                x = this.x[index];
                y = ym[index];
            }
        }
    }
    /// <summary>
    /// Scroll bar over a DateTime range in which each scroll unit stands for tick ticks, chosen so
    /// the whole range fits an int; it can also play a short three-triangle arrow animation.
    /// </summary>
    public class GrafHScrollBar : HScrollBar
    {
        public GrafHScrollBar()
        {
            this.isLargeChangeing = false;
            InitializeComponent();
            timer.Interval = 8;
            timer.Tick += timer_Tick;
        }

        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Timer ticks per animation; at 8 ms per tick the default of 30 lasts roughly a quarter
        /// second.
        /// </summary>
        public int AnimLength = 30;
        private int cntr;
        private bool right = true;
        /// <summary>
        /// While true, ChangeRange may widen LargeChange from a pixel position.
        /// </summary>
        public bool isLargeChangeing;
        /// <summary>
        /// Ticks of time per scroll unit, set by setHScroll and used by the get methods to convert
        /// values back to times.
        /// </summary>
        public uint tick;
        /// <summary>
        /// Draws three triangles one step apart, lightest first, where a step is Width/100 rounded
        /// down by integer division. As cntr falls the group moves one step per tick; with
        /// AnimLength 30 the middle triangle goes from 14 steps left of centre to 14 steps right.
        /// </summary>
        private void ShowTriangles()
        {
            float width = this.Width / 100; ;
            using (Graphics g = this.CreateGraphics())
            {
                ShowTriangle(new SolidBrush(Color.FromArgb(240, 170, 170)), g, (AnimLength / 2 - 1 - cntr) * width + this.Width / 2);
                ShowTriangle(new SolidBrush(Color.FromArgb(255, 110, 110)), g, (AnimLength / 2 - cntr) * width + this.Width / 2);
                ShowTriangle(Brushes.Red, g, (AnimLength / 2 + 1 - cntr) * width + this.Width / 2);
            }
        }

        /// <summary>
        /// Fills a right-pointing triangle as tall and wide as the bar's height, centred on x; for
        /// a leftward animation its points are mirrored across the bar so it points left.
        /// </summary>
        private void ShowTriangle(Brush brush, Graphics g, float x)
        {
            float size = this.Height;
            PointF[] points = new PointF[3];
            points[0] = new PointF(-0.5f, 0);
            points[1] = new PointF(-0.5f, 1f);
            points[2] = new PointF(0.5f, 0.5f);
            for (int i = 0; i < points.Length; i++)
            {
                points[i].X = points[i].X * size + x;
                points[i].Y = points[i].Y * size;
                if (!right)
                {
                    points[i].X = this.Width - points[i].X;
                }
            }
            g.FillPolygon(brush, points);
        }

        /// <summary>
        /// Ignored while an animation runs; otherwise records the direction and restarts the
        /// countdown from AnimLength.
        /// </summary>
        public void ShowAnim(bool right)
        {
            if (!timer.Enabled)
            {
                this.right = right;
                timer.Enabled = false;
                cntr = AnimLength;
                timer.Enabled = true;
            }
        }

        /// <summary>
        /// Refresh repaints the bar, erasing the previous frame before the next is drawn; the last
        /// tick only repaints, leaving the bar clean.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            cntr--;
            this.Refresh();
            if (cntr <= 0)
            {
                timer.Enabled = false;
            }
            else
            {
                ShowTriangles();
            }
        }

        /// <summary>
        /// tick is the span divided by int.MaxValue - 1, plus one, so the range in units stays
        /// below int.MaxValue: a one-day span of 864,000,000,000 ticks gives tick 403 and Maximum
        /// 2,143,920,596. The selection is clamped into the range, its start rounded down to Value
        /// and its length rounded up to LargeChange, capped at Maximum.
        /// </summary>
        public void setHScroll(DateTime MinTime, DateTime MaxTime, DateTime selMinTime, DateTime selMaxTime)
        {
            this.tick = (uint)((MaxTime - MinTime).Ticks / (int.MaxValue - 1) + 1);
            if (selMinTime < MinTime)
            {
                selMinTime = MinTime;
            }
            if (selMinTime > MaxTime)
            {
                selMinTime = MaxTime;
            }
            if (selMaxTime < MinTime)
            {
                selMaxTime = MinTime;
            }
            if (selMaxTime > MaxTime)
            {
                selMaxTime = MaxTime;
            }
            this.Minimum = 0;
            int maximum = (int)(((MaxTime - MinTime).Ticks + tick - 1) / tick);
            int Lch = (int)(((selMaxTime - selMinTime).Ticks + tick - 1) / tick);
            this.Maximum = maximum;
            int val = (int)((selMinTime - MinTime).Ticks / tick);
            if (val < this.Minimum || val > this.Maximum)
            {
                log.Error(
                    string.Format("val in GrafHScrollBar is nod valid:\r\nMinimum={0}\r\nMaximum={1}\r\nval={2}\r\nLch={3}\r\nLargeChange={4}"
                    , this.Minimum, this.Maximum, val, Lch, this.LargeChange));
                log.Error(
                    string.Format("MinTime={0}\r\nMaxTime={1}\r\nselMinTime={2}\r\nselMaxTime={3}\r\n"
                    , MinTime, MaxTime, selMinTime, selMaxTime));
            }
            this.Value = val;
            if (this.Value < this.Minimum || this.Value > this.Maximum)
            {
                log.Error(
                    string.Format("Value in GrafHScrollBar is nod valid:\r\nMinimum={0}\r\nMaximum={1}\r\nValue={2}\r\nLch={3}\r\nLargeChange={4}"
                    , this.Minimum, this.Maximum, this.Value, Lch, this.LargeChange));
                log.Error(
                    string.Format("MinTime={0}\r\nMaxTime={1}\r\nselMinTime={2}\r\nselMaxTime={3}\r\n"
                    , MinTime, MaxTime, selMinTime, selMaxTime));
            }
            if (Lch >= maximum)
            {
                this.LargeChange = maximum;
            }
            else
            {
                this.LargeChange = Lch;
            }
            // An arrow click moves by a whole window, just like a page click.
            this.SmallChange = this.LargeChange;
        }

        /// <summary>
        /// Moves the window's end to pixel pos while isLargeChangeing is set: position is the thumb
        /// start in pixels, and a pos right of it sets LargeChange to the units from Value to pos.
        /// Example: Width 500, Maximum 1000 and Value 200 give position 100; pos 300 gives
        /// LargeChange 600 - 200 = 400.
        /// </summary>
        public void ChangeRange(int pos)
        {
            if (this.isLargeChangeing & this.Maximum > 0)
            {
                int position = (int)((ulong)((long)Value * Width) / (ulong)Maximum);
                if (pos > this.Width)
                {
                    pos = this.Width;
                }
                if (pos > position)
                {
                    LargeChange = (int)((long)((ulong)((long)pos * Maximum) / (ulong)Width) - Value);
                }
            }
        }

        /// <summary>
        /// Start of the window for a given value: MinTime plus value times tick, the inverse of the
        /// rounding down in setHScroll.
        /// </summary>
        public DateTime getSelMinTime(DateTime MinTime, int newValue)
        {
            return MinTime.AddTicks(newValue * tick);
        }

        /// <summary>
        /// End of the window: its start plus LargeChange units.
        /// </summary>
        public DateTime getSelMaxTime(DateTime MinTime, int newValue)
        {
            return MinTime.AddTicks(newValue * tick + LargeChange * tick);
        }

        public DateTime getSelMinTime(DateTime MinTime)
        {
            return getSelMinTime(MinTime, this.Value);
        }

        public DateTime getSelMaxTime(DateTime MinTime)
        {
            return getSelMaxTime(MinTime, this.Value);
        }

        protected override void Dispose( bool disposing )
        {
            // Clean up any resources being used.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        private System.ComponentModel.IContainer components;

        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(GrafHScrollBar));
    }
}
