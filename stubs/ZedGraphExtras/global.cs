// Adds the members this project's code calls on ZedGraph that the package (ZedGraph 5.2.1) lacks: the extension members themselves.
// They sit outside any namespace, as members of the control are seen in every file that holds a ZedGraph object, "using ZedGraph" or not.
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ZedGraph;

/// <summary>The members the package lacks.</summary>
public static class ZedGraphExtras
{
    /// <summary>Has draw called each time the master pane has been drawn, on top of its panes.</summary>
    public static void AddAfterDraw(this MasterPane pane, Action<MasterPane, Graphics> draw)
    {
        pane.GraphObjList.Add(new AfterDrawObj(draw));
    }

    /// <summary>What a ZedGraphControl carries beyond the package: its skin colours, tooltip delay and after-paint handlers.</summary>
    class ControlState
    {
        public Color cFore = Color.Black;
        public Color cBack = Color.White;
        public Color cDis = Color.Gray;
        public bool UseSkinColors;
        public int ToolTipPopDelay = 5000;
        public ZedGraphPaintEventHandler AfterPaint;
        public bool PaintHooked;
    }

    class ScaleState { public bool ConvertToLocalTime = true; public bool isLabelOverlap; }
    class BoolState { public bool Value; }
    class IntState { public int Value = -1; }
    class DoubleState { public double Value = double.MaxValue; }

    static readonly ConditionalWeakTable<ZedGraphControl, ControlState> controls = new ConditionalWeakTable<ZedGraphControl, ControlState>();
    static readonly ConditionalWeakTable<Scale, ScaleState> scales = new ConditionalWeakTable<Scale, ScaleState>();
    static readonly ConditionalWeakTable<object, BoolState> flags = new ConditionalWeakTable<object, BoolState>();
    static readonly ConditionalWeakTable<CurveList, IntState> topMost = new ConditionalWeakTable<CurveList, IntState>();
    static readonly ConditionalWeakTable<MajorTic, DoubleState> maxTick = new ConditionalWeakTable<MajorTic, DoubleState>();

    /// <summary>The package's label callback for a ScaleFormatHandlerEx: a skipped label is drawn empty; the package has no per-label brush.</summary>
    public static Axis.ScaleFormatHandler Format(ScaleFormatHandlerEx h)
    {
        return (pane, axis, val, index) =>
        {
            Brush brush = null;
            bool ignore = false;
            string s = h(pane, axis, val, index, ref brush, ref ignore);
            return ignore ? "" : s;
        };
    }

    static ControlState Of(ZedGraphControl c) { return controls.GetOrCreateValue(c); }
    static ScaleState Of(Scale s) { return scales.GetOrCreateValue(s); }

    static double RangeField(Scale s, string name)
    {
        FieldInfo f = typeof(Scale).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
        return f == null ? double.NaN : (double)f.GetValue(s);
    }

    extension(ZedGraphControl c)
    {
        /// <summary>Text and line colour of the skin.</summary>
        public Color cFore { get { return Of(c).cFore; } set { Of(c).cFore = value; } }
        /// <summary>Background colour of the skin.</summary>
        public Color cBack { get { return Of(c).cBack; } set { Of(c).cBack = value; } }
        /// <summary>Colour of disabled (hidden) curves' legend entries.</summary>
        public Color cDis { get { return Of(c).cDis; } set { Of(c).cDis = value; } }

        /// <summary>When set, the skin colours are applied to the panes.</summary>
        public bool UseSkinColors
        {
            get { return Of(c).UseSkinColors; }
            set
            {
                Of(c).UseSkinColors = value;
                if (value)
                    c.SetSkinColors();
            }
        }

        /// <summary>How long (ms) a point's tooltip stays shown.</summary>
        public int ToolTipPopDelay
        {
            get { return Of(c).ToolTipPopDelay; }
            set
            {
                Of(c).ToolTipPopDelay = value;
                FieldInfo f = typeof(ZedGraphControl).GetField("pointToolTip", BindingFlags.Instance | BindingFlags.NonPublic);
                ToolTip tt = f == null ? null : f.GetValue(c) as ToolTip;
                if (tt != null)
                    tt.AutoPopDelay = value;
            }
        }

        /// <summary>Handlers called after the control has painted.</summary>
        public ZedGraphPaintEventHandler AfterPaintEvent
        {
            get { return Of(c).AfterPaint; }
            set
            {
                ControlState st = Of(c);
                st.AfterPaint = value;
                if (!st.PaintHooked)
                {
                    st.PaintHooked = true;
                    c.Paint += (s, e) =>
                    {
                        ZedGraphPaintEventHandler h = st.AfterPaint;
                        if (h != null)
                            h(c, e);
                    };
                }
            }
        }

        /// <summary>Applies cFore/cBack to every pane: fills, titles, axes and legend.</summary>
        public void SetSkinColors()
        {
            ControlState st = Of(c);
            c.BackColor = st.cBack;
            c.ForeColor = st.cFore;
            foreach (GraphPane p in c.MasterPane.PaneList)
            {
                p.Fill = new Fill(st.cBack);
                p.Chart.Fill = new Fill(st.cBack);
                p.Border.Color = st.cFore;
                p.Chart.Border.Color = st.cFore;
                p.Title.FontSpec.FontColor = st.cFore;
                p.Legend.Fill = new Fill(st.cBack);
                p.Legend.FontSpec.FontColor = st.cFore;
                p.Legend.Border.Color = st.cFore;
                foreach (Axis a in new Axis[] { p.XAxis, p.X2Axis })
                    Colour(a, st.cFore);
                foreach (Axis a in p.YAxisList)
                    Colour(a, st.cFore);
                foreach (Axis a in p.Y2AxisList)
                    Colour(a, st.cFore);
            }
            c.MasterPane.Fill = new Fill(st.cBack);
            c.MasterPane.Border.Color = st.cFore;
            c.Invalidate();
        }

        /// <summary>The control's horizontal scroll bar.</summary>
        public HScrollBar hScrollBar1
        {
            get
            {
                FieldInfo f = typeof(ZedGraphControl).GetField("hScrollBar1", BindingFlags.Instance | BindingFlags.NonPublic);
                return f == null ? null : f.GetValue(c) as HScrollBar;
            }
        }

        /// <summary>The graph as it is drawn now, at the control's size.</summary>
        public Image ImageRender()
        {
            return c.MasterPane.GetImage();
        }
    }

    static void Colour(Axis a, Color fore)
    {
        a.Color = fore;
        a.Title.FontSpec.FontColor = fore;
        a.Scale.FontSpec.FontColor = fore;
        a.MajorTic.Color = fore;
        a.MinorTic.Color = fore;
    }

    extension(Scale s)
    {
        /// <summary>Whether date labels are shown in local time (XDate values are UTC).</summary>
        public bool ConvertToLocalTime { get { return Of(s).ConvertToLocalTime; } set { Of(s).ConvertToLocalTime = value; } }
        /// <summary>Set where the labels would overlap, so only some are drawn.</summary>
        public bool isLabelOverlap { get { return Of(s).isLabelOverlap; } set { Of(s).isLabelOverlap = value; } }
        /// <summary>Smallest data value on the axis, as the last scale pick found it.</summary>
        public double rangeMin { get { return RangeField(s, "_rangeMin"); } }
        /// <summary>Largest data value on the axis, as the last scale pick found it.</summary>
        public double rangeMax { get { return RangeField(s, "_rangeMax"); } }
    }

    extension(XDate)
    {
        /// <summary>The date of an XL date, marked as being of the given kind.</summary>
        public static DateTime XLDateToDateTime(double xlDate, DateTimeKind kind)
        {
            return DateTime.SpecifyKind(XDate.XLDateToDateTime(xlDate), kind);
        }
    }

    extension(GraphPane p)
    {
        /// <summary>Curves are drawn before the grid and axes.</summary>
        public bool DrawCurveFirst { get { return flags.GetOrCreateValue(p).Value; } set { flags.GetOrCreateValue(p).Value = value; } }
    }

    extension(LineItem li)
    {
        /// <summary>The curve is skipped when the nearest point is looked up.</summary>
        public bool IgnoreIfFindPoint { get { return flags.GetOrCreateValue(li).Value; } set { flags.GetOrCreateValue(li).Value = value; } }
    }

    extension(CurveList l)
    {
        /// <summary>Index of the curve drawn above the others (-1: none).</summary>
        public int TopMostCurveIndex { get { return topMost.GetOrCreateValue(l).Value; } set { topMost.GetOrCreateValue(l).Value = value; } }
    }

    extension(MajorTic t)
    {
        /// <summary>Highest value that gets a tick (MaxValue: no limit).</summary>
        public double MaxTickValue { get { return maxTick.GetOrCreateValue(t).Value; } set { maxTick.GetOrCreateValue(t).Value = value; } }
    }

    extension(Axis a)
    {
        /// <summary>Removes the axis' label-format and title handlers.</summary>
        public void ClearEvents()
        {
            foreach (string name in new[] { "ScaleFormatEvent", "ScaleTitleEvent" })
            {
                FieldInfo f = typeof(Axis).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (f != null)
                    f.SetValue(a, null);
            }
        }
    }
}
