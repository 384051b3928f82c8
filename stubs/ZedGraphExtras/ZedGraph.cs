// Adds what this project's code uses in namespace ZedGraph that the package (ZedGraph 5.2.1) lacks: delegates, interfaces and point lists (the extension members are in global.cs).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ZedGraph
{
    /// <summary>Raised after a ZedGraphControl has painted itself.</summary>
    public delegate void ZedGraphPaintEventHandler(ZedGraphControl sender, PaintEventArgs e);

    /// <summary>A point list that hands out its points as plain x/y pairs.</summary>
    public interface IXYList : IPointList
    {
        void GetXY(int index, out double x, out double y);
    }

    /// <summary>Label format callback as this project's code writes it: it may also set the label's brush or skip the label.</summary>
    public delegate string ScaleFormatHandlerEx(GraphPane pane, Axis axis, double val, int index, ref Brush userBrush, ref bool ignore);

    /// <summary>A point list that gives a text for each point (shown as the point's value).</summary>
    public interface IStringList
    {
        string GetString(int index);
    }

    /// <summary>Points with the Y values kept as float, to halve the memory of long series.</summary>
    [Serializable]
    public class FloatYArrayList : IPointListEdit, IXYList
    {
        public List<double> x;
        public List<float> y;

        public FloatYArrayList() : this(new List<double>(), new List<float>())
        {
        }

        public FloatYArrayList(List<double> x, List<float> y)
        {
            this.x = x;
            this.y = y;
        }

        public virtual PointPair this[int index]
        {
            get { return new PointPair(x[index], y[index]); }
            set
            {
                x[index] = value.X;
                y[index] = (float)value.Y;
            }
        }

        public virtual int Count
        {
            get { return x == null || y == null ? 0 : Math.Min(x.Count, y.Count); }
        }

        public virtual void Add(double px, float py)
        {
            x.Add(px);
            y.Add(py);
        }

        public void Add(double px, double py)
        {
            Add(px, (float)py);
        }

        /// <summary>A point with a second value; a plain list keeps only the first (FloatYArrayListPercent keeps both).</summary>
        public virtual void Add(double px, float py, float py2)
        {
            Add(px, py);
        }

        public void Add(PointPair point)
        {
            Add(point.X, point.Y);
        }

        public virtual void RemoveAt(int index)
        {
            x.RemoveAt(index);
            y.RemoveAt(index);
        }

        public virtual void Clear()
        {
            x.Clear();
            y.Clear();
        }

        public virtual void GetXY(int index, out double px, out double py)
        {
            PointPair p = this[index];
            px = p.X;
            py = p.Y;
        }

        public virtual object Clone()
        {
            return new FloatYArrayList(new List<double>(x), new List<float>(y));
        }
    }

    /// <summary>Points kept both as absolute values and as percentages; the curve shows one of them.</summary>
    [Serializable]
    public class FloatYArrayListPercent : FloatYArrayList
    {
        public List<float> yAbsolute;
        public List<float> yPercent;

        public FloatYArrayListPercent(List<double> x, List<float> yAbsolute, List<float> yPercent, bool percent)
            : base(x, percent ? yPercent : yAbsolute)
        {
            this.yAbsolute = yAbsolute;
            this.yPercent = yPercent;
        }

        /// <summary>One point: its absolute value and its percentage.</summary>
        public override void Add(double px, float absolute, float percent)
        {
            x.Add(px);
            yAbsolute.Add(absolute);
            yPercent.Add(percent);
        }

        public override object Clone()
        {
            return new FloatYArrayListPercent(new List<double>(x), new List<float>(yAbsolute), new List<float>(yPercent), y == yPercent);
        }
    }

    /// <summary>Bars of a counter: each bar is the increase over one interval (from-to), centred at X; Total is the increase over the whole series.</summary>
    [Serializable]
    public class FloatYArrayBarList : FloatYArrayList
    {
        public List<DateTime> from = new List<DateTime>();
        public List<DateTime> to = new List<DateTime>();
        public double Total;

        public void Add(DateTime center, double value, DateTime from, DateTime to)
        {
            Add(XDate.DateTimeToXLDate(center), (float)value);
            this.from.Add(from);
            this.to.Add(to);
        }

        /// <summary>The interval of bar index, as text.</summary>
        public string GetRangeString(int index)
        {
            if (index < 0 || index >= from.Count)
                return "";
            return from[index].ToString("g") + " - " + to[index].ToString("g");
        }

        /// <summary>The span of all bars; false when there are none.</summary>
        public bool GetRange(out DateTime from, out DateTime to)
        {
            from = DateTime.MaxValue;
            to = DateTime.MinValue;
            for (int i = 0; i < this.from.Count; i++)
            {
                if (this.from[i] < from) from = this.from[i];
                if (this.to[i] > to) to = this.to[i];
            }
            return this.from.Count > 0;
        }
    }

    /// <summary>
    /// Binary states (0/1; 255: no value) drawn as a step line on an I/O axis; add lifts the line
    /// so several lists on one axis do not overlap.
    /// </summary>
    [Serializable]
    public class ByteYArrayList : IPointListEdit
    {
        public List<double> x = new List<double>();
        public List<byte> y = new List<byte>();
        /// <summary>Offset added to the values when drawn.</summary>
        public int add;
        /// <summary>Which I/O signal the list holds.</summary>
        public int ID;

        public ByteYArrayList(int id)
        {
            ID = id;
        }

        public PointPair this[int index]
        {
            get { return new PointPair(x[index], y[index] == 255 ? PointPair.Missing : y[index] + add); }
            set
            {
                x[index] = value.X;
                y[index] = value.IsMissing ? (byte)255 : (byte)(value.Y - add);
            }
        }

        public int Count
        {
            get { return Math.Min(x.Count, y.Count); }
        }

        public void Add(double px, byte py)
        {
            x.Add(px);
            y.Add(py);
        }

        public void Add(double px, double py)
        {
            Add(px, double.IsNaN(py) || double.IsInfinity(py) ? (byte)255 : (byte)py);
        }

        public void Add(PointPair point)
        {
            Add(point.X, point.Y);
        }

        public void RemoveAt(int index)
        {
            x.RemoveAt(index);
            y.RemoveAt(index);
        }

        public void Clear()
        {
            x.Clear();
            y.Clear();
        }

        public object Clone()
        {
            ByteYArrayList l = new ByteYArrayList(ID);
            l.x.AddRange(x);
            l.y.AddRange(y);
            l.add = add;
            return l;
        }
    }

    /// <summary>
    /// States along the time axis at a fixed height y: each point carries a value whose text
    /// (StringConverter) is the point's label and whose brush (GetBrush) colours it; a null value
    /// or an infinite x breaks the line.
    /// </summary>
    [Serializable]
    public class TextBrushDelegateArrayList<T> : IPointList, IStringList
    {
        public delegate string StringConverter(T value);
        public delegate Brush GetBrush(T value);

        public List<double> x = new List<double>();
        public List<T> values = new List<T>();
        public float y;
        readonly StringConverter strConverter;
        readonly GetBrush getBrush;

        public TextBrushDelegateArrayList(StringConverter strConverter, GetBrush getBrush, float y)
        {
            this.strConverter = strConverter;
            this.getBrush = getBrush;
            this.y = y;
        }

        public void Add(double px, T value)
        {
            x.Add(px);
            values.Add(value);
        }

        public PointPair this[int index]
        {
            get
            {
                bool missing = values[index] == null || double.IsInfinity(x[index]);
                return new PointPair(x[index], missing ? PointPair.Missing : y, missing ? null : strConverter(values[index]));
            }
        }

        public int Count
        {
            get { return x.Count; }
        }

        public string GetString(int index)
        {
            return values[index] == null ? null : strConverter(values[index]);
        }

        /// <summary>The brush of point index (null for a break).</summary>
        public Brush GetPointBrush(int index)
        {
            return values[index] == null ? null : getBrush(values[index]);
        }

        public object Clone()
        {
            TextBrushDelegateArrayList<T> l = new TextBrushDelegateArrayList<T>(strConverter, getBrush, y);
            l.x.AddRange(x);
            l.values.AddRange(values);
            return l;
        }
    }

    /// <summary>
    /// A drawing step run after the master pane has drawn its panes and legend: the package calls
    /// the objects of MasterPane.GraphObjList with ZOrder A_InFront last, so the callback draws on top.
    /// </summary>
    [Serializable]
    public class AfterDrawObj : GraphObj, ICloneable
    {
        readonly Action<MasterPane, Graphics> draw;

        public AfterDrawObj(Action<MasterPane, Graphics> draw)
        {
            this.draw = draw;
            ZOrder = ZOrder.A_InFront;
            IsClippedToChartRect = false;
        }

        public override void Draw(Graphics g, PaneBase pane, float scaleFactor)
        {
            MasterPane mp = pane as MasterPane;
            if (mp != null && draw != null)
                draw(mp, g);
        }

        public override bool PointInBox(PointF pt, PaneBase pane, Graphics g, float scaleFactor)
        {
            return false;
        }

        public override void GetCoords(PaneBase pane, Graphics g, float scaleFactor, out string shape, out string coords)
        {
            shape = "rect";
            coords = "0,0,0,0";
        }

        public object Clone()
        {
            return new AfterDrawObj(draw);
        }
    }
}
