using System;
using System.Drawing;
using DevExpress.XtraEditors;
using ZedGraph;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// One grid-support characteristic of the Novar 2500: the breakpoints X1..X4 on the x axis, the
    /// values Y1 (held up to X2) and Y4 (from X3 on) and the target voltage TV, with the curve drawn
    /// beside them. Novar2500GSC fills and reads the editors.
    /// </summary>
    public class Novar2500GSCSetpoint : XtraUserControl
    {
        /// <summary>Set while Novar2500GSC fills the editors, so the limits and curve are left alone.</summary>
        public bool GUIchange;

        public SpinEdit tX1;
        public SpinEdit tX2;
        public SpinEdit tX3;
        public SpinEdit tX4;
        public SpinEdit tY1;
        public SpinEdit tY4;
        public SpinEdit tTV;
        ZedGraphControl graph;

        public Novar2500GSCSetpoint()
        {
            SuspendLayout();
            tX1 = Add("X1", 0);
            tX2 = Add("X2", 1);
            tX3 = Add("X3", 2);
            tX4 = Add("X4", 3);
            tY1 = Add("Y1", 4);
            tY4 = Add("Y4", 5);
            tTV = Add("TV", 6);
            graph = new ZedGraphControl();
            graph.Location = new Point(200, 3);
            graph.Size = new Size(760, 470);
            graph.GraphPane.Title.IsVisible = false;
            Controls.Add(graph);
            Name = "Novar2500GSCSetpoint";
            Size = new Size(972, 483);
            ResumeLayout(false);
        }

        SpinEdit Add(string name, int row)
        {
            LabelControl l = new LabelControl();
            l.Text = name;
            l.Location = new Point(8, 11 + row * 28);
            SpinEdit s = new SpinEdit();
            s.Location = new Point(60, 8 + row * 28);
            s.Width = 120;
            s.Properties.Increment = 0.1M;
            s.EditValueChanged += delegate
            {
                if (!GUIchange)
                    LimitBreakpointsAndRedraw();
            };
            Controls.Add(l);
            Controls.Add(s);
            return s;
        }

        static void Range(SpinEdit p, decimal min, decimal max)
        {
            if (max < min)
                max = min;
            p.Properties.MinValue = min;
            p.Properties.MaxValue = max;
        }

        /// <summary>
        /// Each breakpoint may move only between its neighbours (X1 &lt;= X2 &lt;= X3 &lt;= X4); then
        /// the curve is redrawn.
        /// </summary>
        public void LimitBreakpointsAndRedraw()
        {
            const decimal lim = 100000M;
            Range(tX1, -lim, tX2.Value);
            Range(tX2, tX1.Value, tX3.Value);
            Range(tX3, tX2.Value, tX4.Value);
            Range(tX4, tX3.Value, lim);
            Range(tY1, -lim, lim);
            Range(tY4, -lim, lim);
            Range(tTV, 0, lim);
            DrawCurve();
        }

        void DrawCurve()
        {
            GraphPane pane = graph.GraphPane;
            pane.CurveList.Clear();
            double x1 = (double)tX1.Value, x2 = (double)tX2.Value, x3 = (double)tX3.Value, x4 = (double)tX4.Value;
            double y1 = (double)tY1.Value, y4 = (double)tY4.Value;
            double span = Math.Max(1, x4 - x1);
            PointPairList list = new PointPairList();
            list.Add(x1 - span / 4, y1);
            list.Add(x1, y1);
            list.Add(x2, y1);
            list.Add(x3, y4);
            list.Add(x4, y4);
            list.Add(x4 + span / 4, y4);
            pane.AddCurve("", list, Color.Blue, SymbolType.Circle);
            graph.AxisChange();
            graph.Invalidate();
        }
    }
}
