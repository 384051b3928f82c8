/*
 * Nested helpers of the GrafN graph control for building and labelling curves. IOPointCreate turns
 * samples into on/off segments drawn at a fixed height: ComputePoint is called once per sample,
 * then Finish closes any open segment and hands the points to the curve. FindPosition gives each
 * CurveData a stable slot in a shared list. PQEventInfo formats an event's text, DrawInfo draws a
 * boxed callout with a leader line, and GraphPaneInfo with AxisInfo hold named axis ranges and
 * cursors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraReports.UI;
using DevExpress.XtraTreeList.Nodes;

using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;

using Meziantou.Framework.Win32;

using ENVIS.Model;

using ZedGraph;
namespace ENVIS.Facade
{
    public partial class GrafN : XtraUserControl
    {
        partial class IOPointCreate : PointCreate
        {
            /// <summary>
            /// Records one sample's state and adds points so the curve shows a line at height index
            /// while the state is on, with a NaN break where it turns off. B is the new state: with
            /// LabelVis, a string from Prop is the label and counts as on when Prop2 converts to a
            /// positive number, and a bool counts as itself; without LabelVis every sample is on.
            /// OldB, valO, OldStr and xx carry the previous sample's state, value, label and X
            /// between calls, so samples must arrive in drawing order.
            /// </summary>
            public void ComputePoint(QuadetorStructure DataItem, double x, double XEndTime, bool isSpace)
            {
                if (LabelVis)
                {
                    str = "";
                    val = 0;
                    B = false;
                    objekt = Prop.GetValue(DataItem);
                    if (objekt is string)
                    {
                        tmp = Prop2?.GetValue(DataItem);
                        val = Convert.ToInt32(tmp);
                        str = objekt as string;
                        B = val > 0;
                    }
                    else if (objekt is bool)
                    {
                        B = (bool)objekt;
                    }
                }
                else
                {
                    B = true;
                }
                // The first call sets xx to the sample's X; an xx of 0 is read as no sample seen
                // yet.
                if (xx == 0)
                {
                    xx = x;
                }
                
                // With desc set, points go at the current sample, or at XEndTime when Prev is set
                // and it differs from x; without desc they go at the previous sample's X.
                if (desc)
                {
                    if (Prev && XEndTime != x)
                    {
                        if (OldB)
                        {
                            if (B)
                            {
                                // Across a space an on-on pair is split into two segments: the old
                                // one ends at xx, a NaN break follows, and a new one starts; with
                                // NoCheckPF and LabelVis the line continues and a point is added
                                // only if the value changed.
                                if (isSpace)
                                {
                                    if (!(NoCheckPF && LabelVis))
                                    {
                                        Points.Add(xx, index, OldStr);
                                        Points.Add(xx, double.NaN);
                                        Points.Add(XEndTime, index, str);
                                    }
                                    else if (val != valO)
                                    {
                                        Points.Add(XEndTime, index, str);
                                    }
                                }
                                else
                                {
                                    if (val != valO)
                                    {
                                        Points.Add(XEndTime, index, str);
                                    }
                                }
                            }
                            else
                            {
                                if (isSpace)
                                {
                                    if (!(NoCheckPF && LabelVis))
                                    {
                                        Points.Add(xx, index, OldStr);
                                        Points.Add(xx, double.NaN);
                                    }
                                }
                                // Turning off closes the segment at the end position and follows
                                // it with a NaN break.
                                Points.Add(XEndTime, index, str);
                                Points.Add(XEndTime, double.NaN, null);
                            }
                        }
                        else
                        {
                            // Turning on starts a segment; with NoCheckPF and LabelVis it starts
                            // at x rather than at XEndTime.
                            if (B)
                            {
                                Points.Add(NoCheckPF && LabelVis ? x : XEndTime, index, str);
                            }
                        }
                        OldB = B;
                        valO = val;
                        xx = x;
                        OldStr = str;
                    }
                    else
                    {
                        if (OldB)
                        {
                            if (B)
                            {
                                if (isSpace)
                                {
                                    if (!(NoCheckPF && LabelVis))
                                    {
                                        Points.Add(xx, index, OldStr);
                                        Points.Add(xx, double.NaN);
                                        Points.Add(x, index, str);
                                    }
                                    else if (val != valO)
                                    {
                                        Points.Add(x, index, str);
                                    }
                                }
                                else
                                {
                                    if (val != valO)
                                    {
                                        Points.Add(x, index, str);
                                    }
                                }

                            }
                            else
                            {
                                if (isSpace)
                                {
                                    if (!(NoCheckPF && LabelVis))
                                    {
                                        Points.Add(xx, index, OldStr);
                                        Points.Add(xx, double.NaN);
                                    }
                                }
                                Points.Add(x, index, str);
                                Points.Add(x, double.NaN, null);
                            }
                        }
                        else
                        {
                            if (B)
                            {
                                Points.Add(x, index, str);
                            }
                        }
                        OldB = B;
                        valO = val;
                        xx = x;
                        OldStr = str;
                    }
                }
                else
                {
                    if (B)
                    {
                        if (isSpace)
                        {
                            // Here NoCheckPF is paired with bit 0 of the sample's flags instead of
                            // LabelVis to decide whether a space breaks the line.
                            if (!(NoCheckPF && (((SmpSimonMainDBBase)DataItem).flags & 1) == 1))
                            {
                                Points.Add(xx, index, OldStr);
                                Points.Add(xx, double.NaN);
                                Points.Add(x, index, str);
                            }
                            else if (!OldB || val != valO)
                            {
                                Points.Add(xx, index, OldStr);
                            }
                        }
                        else
                        {
                            if (!OldB || val != valO)
                            {
                                Points.Add(xx, index, OldStr);
                            }
                        }
                    }
                    else
                    {
                        // Turning off ends the previous segment at its X with a NaN break.
                        if (OldB)
                        {
                            Points.Add(xx, index, OldStr);
                            Points.Add(xx, double.NaN, null);
                        }
                    }
                    OldB = B;
                    valO = val;
                    xx = x;
                    OldStr = str;
                    // With Prev, XEndTime is handled as one more step after the sample; under
                    // NoCheckPF with LabelVis an open segment is forced to close there.
                    if (Prev)
                    {
                        x = XEndTime;
                        if (xx != x)
                        {
                            if (NoCheckPF && OldB && LabelVis)
                            {
                                B = false;
                            }
                            if (B & !OldB)
                            {
                                Points.Add(xx, index, OldStr);
                            }
                            if (!B & OldB)
                            {
                                Points.Add(xx, index, OldStr);
                                Points.Add(xx, double.NaN, null);
                            }
                            OldB = B;
                            xx = x;
                        }
                    }
                }
            }

            /// <summary>
            /// Returns the slot of Data in the list by reference comparison, appending it when
            /// absent and creating the list when null; with [a, b] and a new c, c is appended and 2
            /// is returned.
            /// </summary>
            public static int FindPosition(CurveData Data, ref List<CurveData> curveDataIO)
            {
                int IndLocal = -1;
                if (curveDataIO == null)
                {
                    curveDataIO = new List<CurveData> { Data };
                    IndLocal = 0;
                }
                else
                {
                    for (int i = 0; i < curveDataIO.Count; i++)
                    {
                        if (curveDataIO[i] == Data)
                        {
                            IndLocal = i;
                            break;
                        }
                    }
                    if (IndLocal == -1)
                    {
                        IndLocal = curveDataIO.Count;
                        curveDataIO.Add(Data);
                    }
                }
                return IndLocal;
            }

            /// <summary>
            /// Adds the end point of a segment still on after the last sample, at xx, then gives
            /// the collected points to the curve.
            /// </summary>
            public override void Finish()
            {
                if (B && xx != 0)
                {
                    Points.Add(xx, index, str);
                }
                curve.Points = Points;
            }
        }

        /// <summary>
        /// Matches points whose X lies within GrafN.second of x, both ends included.
        /// </summary>
        class criteria
        {
            public double x, y;
            public criteria(double x, double y)
            {
                this.x = x;
                this.y = y;
            }
            public bool findX(PointPair p)
            {
                return x + GrafN.second >= p.X && x - GrafN.second <= p.X;
            }
        }

        /// <summary>
        /// Keeps an event's extreme value, its percentage and its type code for text display.
        /// </summary>
        public class PQEventInfo
        {
            public float Val;
            public float ValPerc;
            public byte type;
            public PQEventInfo(SmpArchivePQEventDB data)
            {
                Val = data.extremeMTNc;
                ValPerc = data.MinMaxProc;
                type = ((QUADETOR.Structures.SMP.SmpArchivePqEvent)data).type;
            }

            /// <summary>
            /// Builds four lines: type name with quantity, the start converted with ToLocalTime in
            /// long format, the duration t2 - t1, and the value with a V suffix and its percentage.
            /// t1 and t2 are ZedGraph XL dates; an unknown type code or a missing table gives the
            /// undefined-type resource text.
            /// </summary>
            public string ToString(CurveData Data, double t1, double t2)
            {
                string s = null;
                if (SmpArchivePQEventDB.eventTypeTable == null || !SmpArchivePQEventDB.eventTypeTable.TryGetValue(type, out s))
                {
                    s = global::Resources.GlobalTR.UndefinedType;
                }
                DateTime d1 = XDate.XLDateToDateTime(t1);
                DateTime d2 = XDate.XLDateToDateTime(t2);
                return string.Format("{0} ({1})\n{2}\n{3}\n{4}V({5}%)",
                    s, Data.velicina, d1.ToLocalTime().ToString("F"),
                    QUADETORConvert.TimeSpanToString(d2 - d1),
                    QUADETORConvert.DoubleToString(Val, GridFunctions.Digits),
                    QUADETORConvert.DoubleToString(ValPerc, GridFunctions.Digits));
            }
        }

        /// <summary>
        /// A callout whose text box is joined to point by a leader line, outlined with rPen in the
        /// given colour; the first constructor leaves size zero, and Draw uses size for both the
        /// box and the vertical step.
        /// </summary>
        public class DrawInfo
        {
            public string Text;
            public PointF point;
            public SizeF size;
            public Pen rPen;

            public DrawInfo(string Text, PointF point, Color c)
            {
                this.point = point;
                this.Text = Text;
                this.rPen = new Pen(c);
            }
            public DrawInfo(string Text, PointF point, SizeF size, Color c)
            {
                this.point = point;
                this.Text = Text;
                this.size = size;
                this.rPen = new Pen(c);
            }

            /// <summary>
            /// Draws the leader from point to 10 px beside and 10 px above y, then a background one
            /// pixel larger than the box, the border and the text, left or right of point. The
            /// leader is drawn with pen first and rPen over it. y advances by the box height so
            /// consecutive calls stack boxes downward.
            /// </summary>
            public void Draw(Graphics g, Pen pen, Brush back, Brush fore, Font f, ref float y, bool Left)
            {
                if (Left)
                {
                    g.DrawLine(pen, point.X, point.Y, point.X - 10, y - 10);
                    g.DrawLine(rPen, point.X, point.Y, point.X - 10, y - 10);
                    g.FillRectangle(back, point.X - 11 - size.Width, y - 21, size.Width + 2, size.Height + 2);
                    g.DrawRectangle(rPen, point.X - 10 - size.Width, y - 20, size.Width, size.Height);
                    g.DrawString(Text, f, fore, point.X - 10 - size.Width, y - 20);
                }
                else
                {
                    g.DrawLine(pen, point.X, point.Y, point.X + 10, y - 10);
                    g.DrawLine(rPen, point.X, point.Y, point.X + 10, y - 10);
                    g.FillRectangle(back, point.X + 9, y - 21, size.Width + 2, size.Height + 2);
                    g.DrawRectangle(rPen, point.X + 10, y - 20, size.Width, size.Height);
                    g.DrawString(Text, f, fore, point.X + 10, y - 20);
                }
                y += size.Height;
            }
        }

        /// <summary>
        /// Snapshot of a pane's axis ranges and cursors.
        /// </summary>
        public class GraphPaneInfo
        {
            public AxisInfo[] Axis;
            public Kursors Kursors;
        }
        /// <summary>
        /// Range of one axis, identified by name.
        /// </summary>
        public class AxisInfo
        {
            public string Name;
            public double Min;
            public double Max;
            public AxisInfo(string name, double min, double max)
            {
                this.Name = name;
                this.Min = min;
                this.Max = max;
            }
        }
    }
}
