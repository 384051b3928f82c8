/*
 * Draws voltage and current phasors on a DevExpress radar chart, next to a grid that lists each
 * drawn phasor's magnitude and angle. The constructor replaces the chart's series with 4 voltage
 * series and 64 current series. Each series is a two-point line from tail to tip. It then restores
 * rotation, zero position and label settings from RegENVIS. Callers pass angle and magnitude pairs
 * to setPhasorDiagram, which rotates every angle by one offset so the first voltage becomes the
 * reference, scales voltages and currents separately to a 0–100 radius, stores label text in each
 * tip point's Tag and rebinds the grid. The chart and grid draw handlers then read those Tags and
 * the row markers, while the context-menu handlers change the orientation and labels and write
 * them back to RegENVIS.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUADETOR;
using DevExpress.Charts.Native;
using QUADETOR.Lib;
using QUADETOR.Types;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using System.Drawing.Printing;
using log4net;
using System.Reflection;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace QUADETOR.GUILib
{
    public class PhasorDiagram : XtraUserControl
    {
        /// <summary>
        /// Used only in FindCalcPolygon, to record an exception from the reflection lookup. The
        /// other handlers report failures through LogFnc.LogDebug.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(PhasorDiagram));
        /// <summary>
        /// Resolved once, when the type is initialized. gridView1_CustomDrawRowIndicator invokes it
        /// on each row's Marker to get the marker outline. When the lookup found nothing it is
        /// null, so that handler's Invoke call throws inside its try block, the exception is logged
        /// and the custom marker is not drawn.
        /// </summary>
        private static MethodInfo calcPolMI = FindCalcPolygon();
        /// <summary>
        /// Set only by zeroOnRightToolStripMenuItem_CheckedChanged. It is read by both orientation
        /// handlers when they compute StartAngleInDegrees. It stays 0 until the zero-position
        /// handler runs, and the constructor triggers that handler when the stored ZeroPosition is
        /// 1.
        /// </summary>
        private int zp; //0-top, 1-right
        /// <summary>
        /// Mirrors the Counterclockwise menu item. When true, the start angle becomes 360 - zp*90
        /// instead of zp*90, so zero still lands at the top or on the right after the rotation
        /// direction flips.
        /// </summary>
        private bool antiClock;

        /// <summary>
        /// Re-entrancy flag for the shared zero-position handler. While it is true, the handler
        /// ignores the CheckedChanged events raised by its own writes to the two zero-position
        /// items.
        /// </summary>
        bool pchange = false;

        /// <summary>
        /// Overwrites the English texts set in InitializeComponent with GlobalTR resource strings,
        /// so it has to run after InitializeComponent has created these controls. It sets the menu
        /// items and the angle column caption. The RMS column caption keeps its designer text.
        /// </summary>
        private void Translate()
        {
            anticlockwiseToolStripMenuItem.Text = global::Resources.GlobalTR.Counterclockwise;
            colAngle.Caption = global::Resources.GlobalTR.Angle;
            saveImageAsToolStripMenuItem.Text = global::Resources.GlobalTR.SaveImageAs;
            showValuesToolStripMenuItem.Text = global::Resources.GlobalTR.ShowPointValues;
            zeroOnRightToolStripMenuItem.Text = global::Resources.GlobalTR.ZeroOnRight;
            zeroOnTopToolStripMenuItem.Text = global::Resources.GlobalTR.ZeroOnTop;
        }

        /// <summary>
        /// Exposes the chart's live Series collection. After construction it holds the 68 series
        /// from CreateAllSeries in the order setPhasorDiagram indexes them: 0–3 are voltages and
        /// 4–67 are currents.
        /// </summary>
        public SeriesCollection series { get { return phasorDiag.Series; } }

        /// <summary>
        /// Looks up, by reflection, the non-public instance method CalculatePolygon(GRealPoint2D,
        /// bool) on the chart library's Marker type. Type.GetMethod returns null when no such
        /// overload exists. An exception such as an ambiguous match is logged and also yields null.
        /// The static initializer stores the result in calcPolMI, so the search runs once.
        /// </summary>
        private static MethodInfo FindCalcPolygon()
        {
            try
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                var methods = typeof(Marker).GetMethods(flags);
                return typeof(Marker).GetMethod("CalculatePolygon", flags, null, new Type[] { typeof(GRealPoint2D), typeof(bool) },null);
            }
            catch (Exception e) { log.Error(e); }
            return null;
        }

        /// <summary>
        /// One grid row per drawn phasor. The grid columns bind to RMSS and AngleS by field name,
        /// so those two properties carry all the display formatting. Marker and ph feed the row
        /// indicator and cell coloring handlers.
        /// </summary>
        private class PhasorRow
        {
            /// <summary>
            /// Phase slot 0–3 within a set. gridView1_CustomDrawCell uses it to pick the row's
            /// background tint.
            /// </summary>
            public int ph;
            public string Name;
            public string Unit;
            public float RMS;
            public float Angle;
            /// <summary>
            /// The series view's marker options object itself. The row indicator therefore draws
            /// the same shape, fill and border as the series marker on the chart.
            /// </summary>
            public Marker Marker;

            /// <summary>
            /// Expects a series whose view is a RadarLineSeriesView, as CreateSeries makes. With
            /// any other view the as-cast yields null and reading LineMarkerOptions throws.
            /// </summary>
            public PhasorRow(string Name, int ph, string Unit, float RMS, float Angle, Series s)
            {
                this.Name = Name; this.Unit = Unit; this.RMS = RMS; this.Angle = Angle;
                Marker = (s.View as RadarLineSeriesView).LineMarkerOptions;

                this.ph = ph;
            }
            /// <summary>
            /// Formats RMS for the grid. GetPrefixUnit receives the unit and value, sets k to the
            /// factor the value is multiplied by, and returns text that is appended after a space.
            /// For a NaN or infinite RMS, GetPrefixUnit is not called: no unit text is added and k
            /// stays 1. The number is formatted with GridFunctions.Digits digits.
            /// </summary>
            public string RMSS
            {
                get
                {
                    double k= 1;
                    string s = QUADETORConvert.IsNaNorInfinity(RMS) ? "" : " " + QUADETORConvert.GetPrefixUnit(Unit, RMS, ref k);

                    return QUADETORConvert.DoubleToString2(RMS * k, GridFunctions.Digits) + s;
                }
            }
            /// <summary>
            /// A NaN or infinite angle is shown as "- -". Otherwise the angle is formatted with
            /// GridFunctions.Digits digits followed by a degree sign.
            /// </summary>
            public string AngleS
            {
                get{ return QUADETORConvert.IsNaNorInfinity(Angle) ? "- -" : QUADETORConvert.DoubleToString2(Angle, GridFunctions.Digits) + " °"; }
            }
        }


        public int ChanelsInSet = 4;

        public PhasorDiagram()
        {
            // Creates the chart, grid and menu that Translate and CreateAllSeries write to, so it
            // has to come first.
            InitializeComponent();
            Translate();

            // Discards the 28 series built in InitializeComponent and installs the 68 that
            // setPhasorDiagram addresses by position. This must happen before the menu settings
            // below, because the labels handler loops over these new series.
            CreateAllSeries();

            // The menu item starts unchecked. Setting Checked to true therefore raises
            // anticlockwiseToolStripMenuItem_CheckedChanged, which sets the rotation direction,
            // computes the start angle with zp still 0, and writes the value back. The
            // zero-position step that follows then corrects the start angle.
            antiClock = RegENVIS.Read("Setting", "Anticlockwise", 1) == 1;
            anticlockwiseToolStripMenuItem.Checked = antiClock;
            // Checking Zero on Right raises the shared zero-position handler. That handler
            // unchecks Zero on Top, sets the zp field to 1, applies the start angle and stores the
            // setting. A stored 0 changes nothing, which leaves the designer's check on Zero on
            // Top and zp at 0.
            int zp = RegENVIS.Read("Setting", "ZeroPosition", 1);
            zeroOnRightToolStripMenuItem.Checked = zp == 1;
            // The item starts checked, so a stored 0 unchecks it and raises
            // showValuesToolStripMenuItem_CheckedChanged. That handler hides the labels of every
            // series created by CreateAllSeries above.
            showValuesToolStripMenuItem.Checked = RegENVIS.Read("Setting", "PhasorShowValues", 1) == 1;

            // The diagram here is the RadarDiagram assigned in InitializeComponent. The lines
            // below set its axis ranges again in code.
            RadarDiagram rd = phasorDiag.Diagram as RadarDiagram;

            // The angle axis spans 0–270 with a grid line every 90 degrees, giving four spokes at
            // 0, 90, 180 and 270. phasorDiag_CustomDrawAxisLabel shows the 270 spoke as -90.
            rd.AxisX.VisualRange.MinValue = 0;
            rd.AxisX.VisualRange.MaxValue = 270;
            rd.AxisX.NumericScaleOptions.GridSpacing = 90;

            // The radius axis is fixed at 0–110 while getVal maps the largest visible magnitude to
            // 100. This leaves a 10-unit margin for the tip marker, and rings fall at 25, 50, 75
            // and 100.
            rd.AxisY.WholeRange.MinValue = 0;
            rd.AxisY.WholeRange.MaxValue = 110;
            rd.AxisY.VisualRange.SideMarginsValue = 0;
            rd.AxisY.VisualRange.MinValue = 0;
            rd.AxisY.VisualRange.MaxValue = 110;
            rd.AxisY.NumericScaleOptions.GridSpacing = 25;

            // Radius labels are hidden because radii are percentages of Umax or Imax, not measured
            // values. The real magnitudes appear in the point labels and the grid.
            rd.AxisY.Label.Visible = false;

            GridFunctions.SetGridViewProps(gridView1);
        }



        /// <summary>
        /// Maps an angle in degrees for use as a chart argument. Positive values give fi % 360;
        /// zero and negative values give fi % 360 + 360, because C# % keeps the sign of the
        /// dividend. So 370 gives 10, 360 gives 0, -90 gives 270, -450 gives 270 and 0 gives 360.
        /// NaN or infinity returns 0.
        /// </summary>
        public static float AngelToInterval(float fi)
        {
            if (QUADETORConvert.IsNaNorInfinity(fi)) return 0f;
            return (fi > 0 ? fi % 360 : (fi % 360) + 360);
        }

        /// <summary>
        /// Convenience overload. It passes 16 trues as visSets, which covers all 64 current slots
        /// at 4 per set. It also passes no title and relative angles, and discards the boolean
        /// result.
        /// </summary>
        public void setPhasorDiagram(PointF[] U, PointF[] I, bool[] visible,
            string[] phaseStrU, string[] phaseStrI, bool UDelta)
        {
            setPhasorDiagram(U, I, visible, new bool[] { true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true }, null, phaseStrU, phaseStrI,  false, UDelta);
        }

        /// <summary>
        /// Same as the overload above, but one label array serves both voltages and currents.
        /// </summary>
        public void setPhasorDiagram(PointF[] U, PointF[] I, bool[] visible,
            string[] phaseStr, bool UDelta)
        {
            setPhasorDiagram(U, I, visible, new bool[] { true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true }, null,
                phaseStr, phaseStr, false, UDelta);
        }

        /// <summary>
        /// Passes null label arrays, which the full overload replaces with 1, 2, 3, N.
        /// </summary>
        public void setPhasorDiagram(PointF[] U, PointF[] I, bool[] visible, bool UDelta)
        {
            setPhasorDiagram(U, I, visible, new bool[] { true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true }, null,
                null, null, false, UDelta);
        }

        public bool setPhasorDiagram(PointF[] U, PointF[] I, bool[] visPhase, bool[] visSets, string title,
            string[] phaseStrU, string[] phaseStrI, bool absAngle, bool UDelta)
        {
            try
            {
                // The loops index the labels by phase 0–3, so an array shorter than four, or null,
                // is replaced by 1, 2, 3, N for that family only.
                if (phaseStrU == null || phaseStrU.Length < 4) phaseStrU = new string[] { "1", "2", "3", "N" };
                if (phaseStrI == null || phaseStrI.Length < 4) phaseStrI = new string[] { "1", "2", "3", "N" };

                // Same rule as SetTitle: the first title is shown only for non-empty text. It is
                // touched only if the chart has a title at all.
                if (phasorDiag.Titles.Count > 0)
                {
                    phasorDiag.Titles[0].Visibility = string.IsNullOrEmpty(title) ? DefaultBoolean.False : DefaultBoolean.True;
                    phasorDiag.Titles[0].Text = title;
                }

                int i;
                // Index where the voltage maximum search starts. Delta mode raises it to 3, so the
                // side lengths held in U[0..2] do not set the scale.
                int absAngStart = 0;
                // fi is the rotation added to every voltage and current angle. It is derived from
                // the triangle in delta mode and from U[0].X in any mode.
                float Umax = 0, Imax = 0, fi = 0;
                // Triangle vertices for delta mode, stored as (angle in degrees, radius from
                // centroid). It stays null when the delta data is too short or any derived value
                // is NaN or infinite, and the first three voltage series are then hidden.
                PointF[] Us = null;

                double FiU3 = 0;

                // Delta mode reads U[0..2].Y as the three side lengths of the voltage triangle. It
                // rebuilds the vertex positions around the centroid so the three sides can be
                // drawn as a closed triangle.
                if (UDelta)
                {
                    // Forcing absolute angles means no current label gets the Δ prefix in delta
                    // mode, whatever the caller passed.
                    absAngle = true;
                    absAngStart = 3;

                    double U3 = double.NaN;
                    double U1 = 0;
                    double U2 = 0;
                    double Fi3 = 0;
                    double Fi1 = 0;

                    // Fewer than three voltages leave U3 as NaN. The check further down then
                    // fails, and no triangle or delta rotation is produced.
                    if (U != null && U.Length >= 3)
                    {
                        double c1 = U[0].Y;
                        double c2 = U[1].Y;
                        double c3 = U[2].Y;

                        // Each vertex lies two thirds of the way along the median from the
                        // opposite side's midpoint, and the median to side a is
                        // sqrt(2b²+2c²-a²)/2. So U2 is the vertex opposite c1, U3 the one opposite
                        // c2, and U1 the one opposite c3. Equilateral example with all sides 400:
                        // sqrt(3·160000/4) = 346.4, times 2/3 gives 230.9, which is 400/√3.
                        U2 = Math.Sqrt((-c1 * c1 + 2.0 * c2 * c2 + 2.0 * c3 * c3) / 4) * 2.0 / 3;
                        U3 = Math.Sqrt(( 2.0 * c1 * c1 - c2 * c2 + 2.0 * c3 * c3) / 4) * 2.0 / 3;
                        U1 = Math.Sqrt(( 2.0 * c1 * c1 + 2.0 * c2 * c2 - c3 * c3) / 4) * 2.0 / 3;

                        // Law of cosines in the triangle formed by the centroid and the U3 and U1
                        // vertices, whose far side is c1. kz is the cosine of the angle between
                        // the two rays. Equilateral example: (53333 + 53333 − 160000) / (2·53333)
                        // = −0.5, so 120 degrees.
                        double kz = (U3 * U3 + U1 * U1 - c1 * c1) / (2.0 * U3 * U1);
                        // Rounding in measured data can push the cosine just past ±1. Values
                        // within 0.1 beyond the range are clamped so Acos returns π or 0 instead
                        // of NaN. Anything further out still gives NaN, and the NaN check below
                        // then drops the triangle.
                        if (kz > -1.1 && kz < -1.0) kz = -1.0;
                        else if (kz > 1.0 && kz < 1.1) kz = 1.0;

                        // Fi3 is the unsigned angle, in radians, from the U3 vertex to the U1
                        // vertex as seen from the centroid.
                        Fi3 = Math.Acos(kz);

                        // Same law of cosines for the U3 and U2 rays, whose far side is c3.
                        kz = (U3 * U3 + U2 * U2 - c3 * c3) / (2.0 * U3 * U2);
                        if (kz > -1.1 && kz < -1.0) kz = -1.0;
                        else if (kz > 1.0 && kz < 1.1) kz = 1.0;

                        // Fi1 is the unsigned angle from the U3 vertex to the U2 vertex.
                        Fi1 = Math.Acos(kz);

                        // The U1 and U2 vertices must lie on opposite sides of the U3 ray, so one
                        // of the two angles is replaced by 2π minus itself. The choice depends on
                        // whether QUADETORConvert.AngelToInterval of the first minus the third
                        // measured voltage angle is positive. With 120-degree angles, U1 ends at
                        // 120 and U2 at 240 in the first case, and the two are swapped in the
                        // second.
                        if (QUADETORConvert.AngelToInterval(U[0].X - U[2].X) > 0)
                        {
                            Fi1 = 2 * Math.PI - Fi1;
                        }
                        else
                        {
                            Fi3 = 2 * Math.PI - Fi3;
                        }

                        // x and y are the components of the vector from the U1 vertex to the U3
                        // vertex. The convention is that angle θ at radius r lies at (r·sin θ,
                        // r·cos θ), with the U3 vertex at angle 0, which puts it at (0, U3).
                        double x = 0 - U1 * Math.Sin(Fi3);
                        double y = U3 - U1 * Math.Cos(Fi3);
                        // Atan2 takes x first, so the result is measured from the zero-degree axis
                        // in the same sense as the vertex angles. The result is the direction of
                        // side c1, converted to degrees. Equilateral example with Fi3 = 120
                        // degrees: x = −230.9·0.866 ≈ −200 and y = 230.9 + 115.5 ≈ 346.4, which
                        // gives about −30 degrees.
                        FiU3 = Math.Atan2(x, y) * 180.0 / Math.PI;

                        // The vertex angles are converted to degrees because chart arguments and
                        // AngelToInterval work in degrees.
                        Fi3 *= 180.0 / Math.PI;
                        Fi1 *= 180.0 / Math.PI;
                    }

                    // A zero side produces infinite or NaN cosines, because double division by
                    // zero does not throw, and a cosine beyond the clamp produces NaN. In either
                    // case Us stays null and fi stays 0.
                    if (!QUADETORConvert.IsNaNorInfinity(U3) && !QUADETORConvert.IsNaNorInfinity(U1)
                        && !QUADETORConvert.IsNaNorInfinity(U2) && !QUADETORConvert.IsNaNorInfinity(Fi3)
                        && !QUADETORConvert.IsNaNorInfinity(Fi1) && !QUADETORConvert.IsNaNorInfinity(FiU3))
                    {
                        // fi will rotate the first measured voltage angle exactly onto the
                        // direction of side c1. The measured angles, the currents and the drawn
                        // triangle then share one frame.
                        fi = (float)FiU3;
                        // Us[0] is the U3 vertex at angle 0, Us[1] the U1 vertex at Fi3 and Us[2]
                        // the U2 vertex at Fi1. The U3 vertex is repeated as Us[3] so that series
                        // 2 can close the triangle by reading Us[i + 1].
                        Us = new PointF[4]
                        {
                            new PointF(0, (float)U3),
                            new PointF((float)Fi3, (float)U1),
                            new PointF((float)Fi1, (float)U2),
                            new PointF(0,(float)U3)
                        }; 

                        // The vertex radii stand in for the side lengths in the voltage maximum,
                        // so the farthest visible vertex maps to radius 100.
                        for (i = 0; i < 3; i++)
                        {
                            if (Umax < Us[i].Y && visPhase[i % ChanelsInSet])
                                Umax = Us[i].Y;
                        }
                    }
                }

                // Largest visible voltage magnitude, starting past the delta sides when
                // absAngStart is 3. A NaN magnitude never wins the comparison, so it does not
                // affect the scale.
                if (U != null)
                    for (i = absAngStart; i < U.Length; i++)
                    {
                        if (Umax < U[i].Y && visPhase[i % ChanelsInSet])
                            Umax = U[i].Y;
                    }

                // Uses the same phase mask plus the set mask. Hidden sets therefore do not shrink
                // the visible currents.
                if (I != null)
                    for (i = 0; i < I.Length; i++)
                    {
                        if (Imax < I[i].Y && visPhase[i % ChanelsInSet] && visSets[(int)(i / ChanelsInSet)])
                            Imax = I[i].Y;
                    }
                // A zero maximum, from no visible or all-zero data, becomes 1 so getVal never
                // divides by zero; every radius is then 0. Voltages and currents keep separate
                // maxima, so each family fills the plot on its own.
                if (Umax == 0) Umax = 1;
                if (Imax == 0) Imax = 1;

                // Without voltages there is no reference: fi is not applied, and currents keep the
                // angles the caller gave.
                if (U != null)
                {
                    //Если возможно, первый фазор делаем с фиксированным углом - назодим фи для первой фазы
                    if (U.Length != 0 && !QUADETORConvert.IsNaNorInfinity(U[0].X))
                        fi -= U[0].X;

                    // Every voltage gets the same offset, so the differences between phases are
                    // kept. Example without delta: U[0].X = 30 and U[1].X = −90 give fi = −30, and
                    // the sums 0 and −120 before wrapping. A NaN U[0].X leaves fi as it was, so
                    // the angles are only wrapped.
                    for (i = 0; i < U.Length; i++) U[i].X = QUADETORConvert.AngelToInterval(U[i].X + fi);

                    if (I != null)
                    {
                        // Currents get the same offset, so their angles stay relative to the
                        // voltage reference.
                        for (i = 0; i < I.Length; i++) I[i].X = QUADETORConvert.AngelToInterval(I[i].X + fi);
                    }
                }

                int digits = GridFunctions.Digits;
                List<PhasorRow> rows = new List<PhasorRow>();

                // BeginInit and EndInit bracket all changes to points and visibility in both
                // loops.
                phasorDiag.BeginInit();
                float k = 1;
                //В первом цикле рисуем максимум 4 фазы напряжения 
                for (i = 0; i < 4; i++)
                {
                    // Series 0–3 belong to the voltages by position. A missing, masked or
                    // NaN-magnitude entry hides its series and adds no grid row.
                    if (U == null || U.Length <= i || !visPhase[i % ChanelsInSet] || QUADETORConvert.IsNaNorInfinity(U[i].Y))
                    {
                        phasorDiag.Series[i].Visible = false;
                    }
                    else
                    {
                        // Visibility is set before the delta branch, which can turn it off again
                        // when no triangle was built.
                        phasorDiag.Series[i].Visible = true;

                        // In delta mode each of the first three voltage series is drawn as the
                        // triangle side from vertex i+1 (Points[0]) to vertex i (Points[1]), not
                        // as a ray from the origin. Series 0 is the side paired with U[0].Y,
                        // series 1 the side paired with U[1].Y, and so on. The label and the
                        // table row still show the measured U[i].Y and the shifted U[i].X.
                        if (UDelta && i < 3)
                        {
                            // Without a triangle the side series is hidden even though a measured
                            // value exists. The label and the grid row below are still produced
                            // for it.
                            if (Us == null) phasorDiag.Series[i].Visible = false;
                            else
                            {
                                phasorDiag.Series[i].Points[1].Values = getVal(Us[i].Y, Umax);
                                phasorDiag.Series[i].Points[1].Argument = AngelToInterval(Us[i].X).ToString();
                                phasorDiag.Series[i].Points[0].Values = getVal(Us[i + 1].Y, Umax);
                                phasorDiag.Series[i].Points[0].Argument = AngelToInterval(Us[i+1].X).ToString();
                            }
                        }
                        else
                        {
                            // Normal mode draws a ray from the origin. Point 0 is the tail at
                            // argument 0 and radius 0, and point 1 is the tip at the rotated,
                            // wrapped angle with its radius scaled against Umax.
                            phasorDiag.Series[i].Points[0].Argument = "0";
                            phasorDiag.Series[i].Points[0].Values = new double[] { 0 };
                            phasorDiag.Series[i].Points[1].Argument = AngelToInterval(U[i].X).ToString();
                            phasorDiag.Series[i].Points[1].Values = getVal(U[i].Y, Umax);
                        }

                        // Label text: GetPrefixUnit sets k, the magnitude is multiplied by k, and
                        // the returned unit text is appended.
                        string s = QUADETORConvert.GetPrefixUnit("V", U[i].Y, ref k);
                        s = QUADETORConvert.DoubleToString(U[i].Y * k, digits) + s;

                        // The angle goes on a second line of the label only when it is a real
                        // number.
                        if (!QUADETORConvert.IsNaNorInfinity(U[i].X)) s += "\r\n" + QUADETORConvert.DoubleToString(U[i].X, digits) + "°";
                        // Only the tip point gets a Tag. phasorDiag_CustomDrawSeriesPoint shows a
                        // label and a marker only for points whose Tag is a string, so tails and
                        // delta vertices stay bare.
                        phasorDiag.Series[i].Points[1].Tag = s;

                        // The row name is U plus the phase label, e.g. U1 or UN with the defaults.
                        // RMS is the measured magnitude and Angle the rotated angle, not the delta
                        // vertex values.
                        rows.Add(new PhasorRow("U" + phaseStrU[i], i, "V", U[i].Y, U[i].X, phasorDiag.Series[i]));
                    }
                }

                //В втором цикле рисуем максимум 2 комплекта токов фаз 
                for (i = 0; i < 16 * 4; i++)
                {
                    // The loop covers all 64 current slots rather than I.Length, so slots beyond
                    // the data are hidden on every call. ph is the phase within a set and i /
                    // ChanelsInSet the set. For example, slot 9 is phase 1 of set index 2 and
                    // drives series 13.
                    int ph = i % ChanelsInSet;
                    // The order of the checks matters. I.Length is tested before I[i] is read, and
                    // visSets is indexed only for slots that hold data with a visible phase.
                    if (I == null || I.Length <= i || !visPhase[ph] || !visSets[(int)(i / ChanelsInSet)] || QUADETORConvert.IsNaNorInfinity(I[i].Y))
                    {
                        phasorDiag.Series[i + 4].Visible = false;
                    }
                    else
                    {
                        phasorDiag.Series[i + 4].Visible = true;
                        // Current tails stay at the origin where CreateSeries put them, so only
                        // the tip is updated.
                        phasorDiag.Series[i + 4].Points[1].Argument = AngelToInterval(I[i].X).ToString();
                        // Scaled against Imax, independent of the voltages, so even small currents
                        // reach full radius.
                        phasorDiag.Series[i + 4].Points[1].Values = getVal(I[i].Y, Imax);

                        // The label is built the same way as for voltages, with A as the unit.
                        string s = QUADETORConvert.GetPrefixUnit("A", I[i].Y, ref k);
                        s = QUADETORConvert.DoubleToString(I[i].Y * k, digits) + s;

                        if (!QUADETORConvert.IsNaNorInfinity(I[i].X))
                        {
                            // b is true when angles are absolute or when there is no valid voltage
                            // angle for this phase. Otherwise the current angle is relative to its
                            // phase voltage.
                            bool b = absAngle || U==null || U.Length <= ph || QUADETORConvert.IsNaNorInfinity(U[ph].X);

                            // The Δ prefix marks a relative angle. For example, phase 1 with a
                            // valid U[1].X and absAngle false is labeled "Δ" followed by the
                            // angle.
                            string inf = b ? "" : "Δ";
                            s += "\r\n" + inf + QUADETORConvert.DoubleToString(I[i].X, digits) + "°";
                        }
                        phasorDiag.Series[i + 4].Points[1].Tag = s;

                        rows.Add(new PhasorRow(I.Length > ChanelsInSet ? "F" + (i / 4 + 1) + ".I" + phaseStrI[ph] : "I" + phaseStrI[ph], i % 4, "A", I[i].Y, I[i].X, phasorDiag.Series[i + 4]));
                    }
                }
                phasorDiag.RefreshData();
                phasorDiag.EndInit();

                // The grid is bound to a new list on every call, so rows from earlier calls
                // disappear. Rows appear voltages first, then currents in slot order.
                gridControl1.DataSource = rows;

                // The first visible series, voltage or current, makes the control visible and ends
                // the method with true.
                foreach (var i1 in phasorDiag.Series)
                {
                    if ((i1 as Series).Visible)
                    {
                        Visible = true; 
                        return true;
                    }
                }

                // Nothing to draw, so the control hides itself. The return value and Visible
                // agree.
                Visible = false;
                return false;
            }
            catch (Exception ex)
            {
                // An exception, e.g. from visPhase or visSets being shorter than the indices used,
                // is logged and the control is hidden. Series changed before the failure keep
                // their new state.
                LogFnc.LogDebug(ex);
                Visible = false;
                return false;
            }
        }

        /// <summary>
        /// Shows the first chart title with the given text, or hides it when the text is null or
        /// empty. Nothing happens when the chart has no title.
        /// </summary>
        public void SetTitle(string text)
        {
            if (phasorDiag.Titles.Count > 0)
            {
                phasorDiag.Titles[0].Visibility = string.IsNullOrEmpty(text) ? DefaultBoolean.False : DefaultBoolean.True;
                phasorDiag.Titles[0].Text = text;
            }
        }

        /// <summary>
        /// Sets the title from a phase-order code. 1 gives 1:2:3, −1 gives 1:3:2, 0 gives "- -",
        /// and any other value gives ?:?:?.
        /// </summary>
        public void SetPhaseOrder(int ph)
        {
            SetTitle(global::Resources.GlobalTR.PhaseOrder + ": " + (ph == 0 ? "- -" : ph == -1 ? "1:3:2" : ph == 1 ? "1:2:3" : "?:?:?"));
        }

        /// <summary>
        /// Converts a magnitude to a radius in percent of max, to match the fixed 0–110 radius
        /// axis.
        /// </summary>
        private double[] getVal(float val, float max)
        {
            // For example, 115 against a maximum of 230 gives 50, and the maximum itself gives
            // 100.
            val = val / max * 100;
            // Values below 0.01 become 0, which also turns negative input into 0. NaN passes
            // unchanged because the comparison is false.
            if (val < 0.01) val = 0;
            return new double[] { val };

        }

        /// <summary>
        /// Builds the fixed series layout that setPhasorDiagram depends on: indices 0–3 are the
        /// four voltages and 4–67 are 16 current sets of four phases.
        /// </summary>
        private void CreateAllSeries()
        {
            // Removes whatever series the designer added, so index 0 is the first voltage.
            phasorDiag.Series.Clear();

            // Phase colors shared by voltages and currents. gridView1_CustomDrawCell uses matching
            // pale tints for the rows.
            Color[] colors = new Color[] { Color.Red, Color.Green, Color.Blue, Color.Cyan };
            Color[] border = new Color[] { Color.Black, Color.Gold };
            // One marker shape per current set, cycling every 8 sets. The border color then
            // separates sets 0–7, which get black, from sets 8–15, which get gold.
            MarkerKind[] kinds = new MarkerKind[] { MarkerKind.Triangle, MarkerKind.Square, MarkerKind.Plus, MarkerKind.Cross, MarkerKind.Diamond, MarkerKind.Hexagon, MarkerKind.Star, MarkerKind.Pentagon };

            // Four voltage slots followed by 64 current slots. This order is the index contract
            // with setPhasorDiagram.
            Series[] series = new Series[4 + 64];
            for (int i = 0; i < 4; i++)
            {
                // Voltage series use circle markers, with the fill color also as border, and start
                // visible.
                series[i] = CreateSeries(string.Format("U{0}", i + 1), colors[i], colors[i], MarkerKind.Circle, true);
            }
            for (int i = 0; i < 64; i++)
            {
                // Example: slot 37 is phase 37 % 4 = 1 (green), set 9, marker kinds[9 % 8] =
                // Square, and border[37 / 32] = Gold. Only slots 0–4 start visible;
                // setPhasorDiagram resets the visibility of every slot on each call.
                series[i + 4] = CreateSeries(string.Format("I{0}", (i % 4) + 1), colors[i % 4], border[i / 32], kinds[(i / 4) % 8], i <= 4);
            }

            // AddRange keeps the array order, so the series index equals the array index.
            phasorDiag.Series.AddRange(series);
        }

        /// <summary>
        /// Creates one phasor as a two-point RadarLine series. Both points start at argument 0 and
        /// value 0: point 0 is the tail and point 1 the tip, and setPhasorDiagram overwrites them.
        /// </summary>
        private Series CreateSeries(string text, Color color, Color borderColor, MarkerKind marker, bool visible)
        {
            Series series = new Series(text, ViewType.RadarLine);

            // Tooltips are off, so values are shown only through the point labels.
            series.ToolTipEnabled = DefaultBoolean.False;
            series.Label.ResolveOverlappingMode = ResolveOverlappingMode.Default;
            series.Label.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            // phasorDiag_CustomDrawSeriesPoint replaces the label text on every draw with the Tag
            // string, or with null when there is none.
            series.Label.TextPattern = "{A}: {V:N2}";

            series.View.Color = color;
            series.ArgumentScaleType = ScaleType.Numerical;

            series.LabelsVisibility = DefaultBoolean.True;
            RadarLineSeriesView view = series.View as RadarLineSeriesView;

            // The line width and marker size here apply to all 68 series. The marker object is the
            // one PhasorRow keeps for the grid indicator.
            view.LineStyle.Thickness = 2;
            view.LineMarkerOptions.Color = color;
            view.LineMarkerOptions.BorderColor = borderColor;
            view.LineMarkerOptions.Size = 9;
            view.LineMarkerOptions.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            view.LineMarkerOptions.Kind = marker;
            series.Visible = visible;

            // Point 0, the tail. It stays at the origin for currents and for voltages outside
            // delta mode.
            SeriesPoint point = new SeriesPoint(0, new double[] { 0 });
            series.Points.Add(point);

            // Point 1, the tip. It receives the Tag, and through it the label and the marker.
            series.Points.Add(new SeriesPoint(0, new double[] { 0 }));
            return series;
        }

        #region Context menu 

        /// <summary>
        /// Shared by both zero-position items, which it tells apart by sender. It makes them act
        /// like radio buttons: clicking the already checked item unchecks it through CheckOnClick,
        /// and the handler checks it again.
        /// </summary>
        private void zeroOnRightToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // The writes below raise this handler again for each item they change. The flag makes
            // those nested calls return at once.
            if (pchange) return;

            pchange = true;
            zeroOnRightToolStripMenuItem.Checked = false;
            zeroOnTopToolStripMenuItem.Checked = false;
            (sender as ToolStripMenuItem).Checked = true;
            pchange = false;

            // zp is 1 only for the right item; any other sender means top.
            zp = 0;
            if (sender == zeroOnRightToolStripMenuItem) zp = 1;

            // Start angle: clockwise gives 0 for top and 90 for right, counterclockwise gives 360
            // for top and 270 for right.
            if (phasorDiag.Diagram is RadarDiagram)
                (phasorDiag.Diagram as RadarDiagram).StartAngleInDegrees = antiClock ? 360 - zp * 90 : zp * 90;

            // Stored under ZeroPosition, which the constructor reads on the next creation.
            RegENVIS.writeInt("Setting", "ZeroPosition", zp);
        }

        /// <summary>
        /// Applies the rotation direction and recomputes the start angle with the current zp. Zero
        /// therefore stays at the top or on the right in both directions.
        /// </summary>
        private void anticlockwiseToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            antiClock = anticlockwiseToolStripMenuItem.Checked;
            
            if (phasorDiag.Diagram is RadarDiagram)
                (phasorDiag.Diagram as RadarDiagram).RotationDirection = antiClock ? RadarDiagramRotationDirection.Counterclockwise : RadarDiagramRotationDirection.Clockwise;

            if (phasorDiag.Diagram is RadarDiagram)
                (phasorDiag.Diagram as RadarDiagram).StartAngleInDegrees = antiClock ? 360 - zp * 90 : zp * 90;
        
            // Stored as 1 or 0 under Anticlockwise. The constructor compares it with 1.
            RegENVIS.writeInt("Setting", "Anticlockwise", antiClock ? 1 : 0);
        }

        /// <summary>
        /// Stores the choice, then sets LabelsVisibility on every series, hidden ones included, so
        /// series shown later follow the setting.
        /// </summary>
        private void showValuesToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            bool b = showValuesToolStripMenuItem.Checked;
            RegENVIS.writeInt("Setting", "PhasorShowValues", b ? 1 : 0);
            var c = b ? DefaultBoolean.True : DefaultBoolean.False;
            // series is this control's property, the chart's own Series collection.
            foreach (Series s in series) s.LabelsVisibility = c;

            phasorDiag.Refresh();
        }


        /// <summary>
        /// Saving is delegated to GuiHelper.SaveImageFromControl, which is given this whole control
        /// rather than only the chart.
        /// </summary>
        private void saveImageAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GuiHelper.SaveImageFromControl(this);
        }
        #endregion

        /// <summary>
        /// Draws each row header: first the default indicator with the row name as its text, then
        /// the row's chart marker shape near the right edge.
        /// </summary>
        private void gridView1_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            try
            {
                // Negative handles are not data rows, such as the header corner. They keep the
                // default drawing.
                if (e.RowHandle < 0) return;
                // −1 removes the default indicator glyph so it does not overlap the marker.
                e.Info.ImageIndex = -1;

                // Rows are PhasorRow objects because DataSource is the list built in
                // setPhasorDiagram.
                var row = gridView1.GetRow(e.RowHandle) as PhasorRow;

                // The marker center is 12 pixels in from the indicator's right edge and vertically
                // centered.
                float x = e.Bounds.Right - 12;
                float y = e.Bounds.Top + e.Bounds.Height / 2;

                Marker m = row.Marker;
                e.Info.DisplayText = row.Name;
                e.Info.Appearance.FontSizeDelta = gridView1.Appearance.Row.FontSizeDelta;

                // The background and name text are painted first, so the marker drawn next sits on
                // top.
                DevExpress.Utils.Drawing.ObjectPainter.DrawObject(e.Cache, e.Painter, e.Info);

                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                // Calls Marker.CalculatePolygon through reflection with the center point and
                // false. It casts the result to IPolygon and takes its GraphicsPath, which the
                // using statement disposes after drawing.
                using (System.Drawing.Drawing2D.GraphicsPath polygon = ((calcPolMI.Invoke(row.Marker, new object[] { new GRealPoint2D(x, y), false })) as IPolygon).GetPath())
                {
                    // Fix the last figure.
                    polygon.CloseFigure();
                    // Fill uses the marker's fill color and the outline uses its border color,
                    // matching the series marker on the chart.
                    using (Brush brush = new SolidBrush(m.Color))
                    {
                        e.Graphics.FillPath(brush, polygon);
                    }
                    using (Pen pen = new Pen(m.BorderColor))
                    {
                        e.Graphics.DrawPath(pen, polygon);
                    }
                }
                // Tells the grid the indicator is fully drawn. On an exception this line is
                // skipped and Handled stays false.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                // Drawing errors are logged and swallowed, so one bad row does not stop the grid
                // from painting.
                LogFnc.LogDebug(ex);
            }
        }

        /// <summary>
        /// Tints each cell by the row's phase to match the series colors. The tint is passed with
        /// the foreground color to GridFunctions.ChangeBackColor, whose result becomes the
        /// background.
        /// </summary>
        private void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            try
            {
                Color c;
                // Cells with empty text are gray, whatever the phase.
                if (string.IsNullOrEmpty(e.DisplayText)) c = Color.Gainsboro;
                else
                    switch ((gridView1.GetRow(e.RowHandle) as PhasorRow).ph)
                    {
                        // ph 0–3 give pale versions of the red, green, blue and cyan series
                        // colors. Any other value gets WhiteSmoke.
                        case 0: c = Color.FromArgb(255, 230, 230); break;
                        case 1: c = Color.FromArgb(225, 255, 225); break;
                        case 2: c = Color.FromArgb(230, 230, 255); break;
                        case 3: c = Color.LightCyan; break;
                        default: c = Color.WhiteSmoke; break;
                    }

                e.Appearance.BackColor = GridFunctions.ChangeBackColor(e.Appearance.ForeColor, c);
            }

            catch (Exception ex)
            {
                LogFnc.LogDebug(ex);
            }
        }

        /// <summary>
        /// Runs for each point at draw time. A string Tag becomes the label text and turns the
        /// marker on. Points without one, such as tails and delta vertices, get no label and no
        /// marker.
        /// </summary>
        private void phasorDiag_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        {
            e.LabelText = e.SeriesPoint.Tag is string ? e.SeriesPoint.Tag as string : null;
            (e.SeriesDrawOptions as LineDrawOptions).MarkerVisible = e.SeriesPoint.Tag is string;
        }

        /// <summary>
        /// The angle axis ends at 270, so that spoke is labeled -90. Other labels keep their
        /// default text.
        /// </summary>
        private void phasorDiag_CustomDrawAxisLabel(object sender, CustomDrawAxisLabelEventArgs e)
        {
            if (e.Item.AxisValueInternal == 270) e.Item.Text = "-90";
        }

        /// <summary>
        /// Scales fonts by D points above the 8.25 pt base and widens the indicator column and the
        /// grid panel in proportion.
        /// </summary>
        public void SetFontDelta(int D, Font font = null)
        {
            // Scale factor relative to the base size. For example, D = 2 gives k ≈ 1.242, so
            // indicator width 45 becomes 55 and splitter position 190 becomes 236.
            float k = (D + 8.25f) / 8.25f;

                gridView1.Appearance.Row.FontSizeDelta = D;
                gridView1.Appearance.HeaderPanel.FontSizeDelta = D;
                gridView1.IndicatorWidth = (int)(45 * k);
                // With FixedPanel set to Panel2, this value is the width kept by the grid panel.
                splitContainerControl1.SplitterPosition = (int)(190 * k);

                // An explicit font overrides the Tahoma default. The same Font instance is then
                // shared by the title, the angle axis labels and every series label.
                Font f = font == null ? new Font("Tahoma", 8.25f + D, FontStyle.Regular) : font;

                // Expects the chart to have at least one title, as InitializeComponent adds.
                phasorDiag.Titles[0].Font = f;
                if (phasorDiag.Diagram is RadarDiagram)
                    (phasorDiag.Diagram as RadarDiagram).AxisX.Label.Font = f;

                // Every series, hidden ones included, gets the new label font.
                foreach (Series s in series)
                    s.Label.Font = f;
        }



        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            // components owns the context menu that was created with it. It is disposed before the
            // base control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a split container with the chart in Panel1 and the grid in Panel2, plus the
        /// chart's context menu, the grid columns and the event hookups. The 28 chart series
        /// configured here are cleared by CreateAllSeries in the constructor.
        /// </summary>
        private void InitializeComponent ( )
        {
            // The container owns the context menu created with it and is disposed in Dispose.
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraCharts.RadarDiagram radarDiagram1 = new DevExpress.XtraCharts.RadarDiagram();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel1 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint1 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint2 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView1 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel2 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint3 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint4 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView2 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel3 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint5 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint6 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView3 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series4 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel4 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint7 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint8 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView4 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series5 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel5 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint9 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint10 = new DevExpress.XtraCharts.SeriesPoint(((object)(100D)), new object[] {
            ((object)(100D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView5 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series6 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel6 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint11 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint12 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView6 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series7 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel7 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint13 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint14 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView7 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series8 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel8 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint15 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint16 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView8 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series9 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel9 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint17 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint18 = new DevExpress.XtraCharts.SeriesPoint(((object)(100D)), new object[] {
            ((object)(100D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView9 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series10 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel10 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint19 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint20 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView10 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series11 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel11 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint21 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint22 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView11 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series12 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel12 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint23 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint24 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView12 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series13 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel13 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint25 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint26 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView13 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series14 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel14 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint27 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint28 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView14 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series15 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel15 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint29 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint30 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView15 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series16 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel16 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint31 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint32 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView16 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series17 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel17 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint33 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint34 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView17 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series18 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel18 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint35 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint36 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView18 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series19 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel19 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint37 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint38 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView19 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series20 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel20 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint39 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint40 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView20 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series21 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel21 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint41 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint42 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView21 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series22 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel22 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint43 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint44 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView22 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series23 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel23 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint45 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint46 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView23 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series24 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel24 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint47 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint48 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView24 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series25 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel25 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint49 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint50 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView25 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series26 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel26 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint51 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint52 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView26 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series27 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel27 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint53 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint54 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView27 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.Series series28 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel28 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint55 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint56 = new DevExpress.XtraCharts.SeriesPoint(((object)(0D)), new object[] {
            ((object)(0D))});
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView28 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.RadarPointSeriesLabel radarPointSeriesLabel29 = new DevExpress.XtraCharts.RadarPointSeriesLabel();
            DevExpress.XtraCharts.RadarLineSeriesView radarLineSeriesView29 = new DevExpress.XtraCharts.RadarLineSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.phasorDiag = new DevExpress.XtraCharts.ChartControl();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveImageAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showValuesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.zeroOnTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zeroOnRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.anticlockwiseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colRMS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAngle = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            // The BeginInit and SuspendLayout calls from here on are matched by EndInit and
            // ResumeLayout at the end, so the settings apply together.
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.phasorDiag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView29)).BeginInit();
            // Layout is suspended for the menu while its items are added.
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
            // The chart fills the left panel and the grid the fixed right panel, which can be
            // collapsed.
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.phasorDiag);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Appearance.BackColor = System.Drawing.Color.White;
            this.splitContainerControl1.Panel2.Appearance.Options.UseBackColor = true;
            this.splitContainerControl1.Panel2.Controls.Add(this.gridControl1);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(674, 337);
            // Initial grid panel width. SetFontDelta rescales it.
            this.splitContainerControl1.SplitterPosition = 190;
            this.splitContainerControl1.TabIndex = 3;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // phasorDiag
            // 
            this.phasorDiag.ContextMenuStrip = this.contextMenuStrip1;
            // Angle axis: a major line every 90 degrees with one dashed minor line between, and
            // interlaced bands.
            radarDiagram1.AxisX.DateTimeScaleOptions.AutoGrid = false;
            radarDiagram1.AxisX.DateTimeScaleOptions.GridSpacing = 90D;
            radarDiagram1.AxisX.GridLines.Color = System.Drawing.Color.Black;
            radarDiagram1.AxisX.GridLines.MinorColor = System.Drawing.Color.DarkGray;
            radarDiagram1.AxisX.GridLines.MinorLineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            radarDiagram1.AxisX.GridLines.MinorVisible = true;
            radarDiagram1.AxisX.Interlaced = true;
            radarDiagram1.AxisX.Label.Font = new System.Drawing.Font("Tahoma", 8.25F);
            radarDiagram1.AxisX.MinorCount = 1;
            radarDiagram1.AxisX.NumericScaleOptions.AutoGrid = false;
            radarDiagram1.AxisX.NumericScaleOptions.GridSpacing = 90D;
            radarDiagram1.AxisX.QualitativeScaleOptions.AutoGrid = false;
            radarDiagram1.AxisX.QualitativeScaleOptions.GridSpacing = 90D;
            // Manual angle range 0–270. The constructor also sets the visual range to the same
            // values.
            radarDiagram1.AxisX.WholeRange.Auto = false;
            radarDiagram1.AxisX.WholeRange.MaxValueSerializable = "270";
            radarDiagram1.AxisX.WholeRange.MinValueSerializable = "0";
            // Radius axis: 0–110 with a ring every 25 and labels hidden. The constructor repeats
            // these values.
            radarDiagram1.AxisY.Color = System.Drawing.Color.Black;
            radarDiagram1.AxisY.DateTimeScaleOptions.AutoGrid = false;
            radarDiagram1.AxisY.DateTimeScaleOptions.GridSpacing = 25D;
            radarDiagram1.AxisY.Label.Visible = false;
            radarDiagram1.AxisY.NumericScaleOptions.AutoGrid = false;
            radarDiagram1.AxisY.NumericScaleOptions.GridSpacing = 25D;
            radarDiagram1.AxisY.TopLevel = false;
            radarDiagram1.AxisY.VisualRange.Auto = false;
            radarDiagram1.AxisY.VisualRange.AutoSideMargins = false;
            radarDiagram1.AxisY.VisualRange.MaxValueSerializable = "110";
            radarDiagram1.AxisY.VisualRange.MinValueSerializable = "0";
            radarDiagram1.AxisY.VisualRange.SideMarginsValue = 0D;
            radarDiagram1.AxisY.WholeRange.Auto = false;
            radarDiagram1.AxisY.WholeRange.MaxValueSerializable = "110";
            radarDiagram1.AxisY.WholeRange.MinValueSerializable = "0";
            // Zero margins let the radar fill its panel.
            radarDiagram1.Margins.Bottom = 0;
            radarDiagram1.Margins.Left = 0;
            radarDiagram1.Margins.Right = 0;
            radarDiagram1.Margins.Top = 0;
            // Clockwise by default. anticlockwiseToolStripMenuItem_CheckedChanged switches the
            // direction.
            radarDiagram1.RotationDirection = DevExpress.XtraCharts.RadarDiagramRotationDirection.Clockwise;
            this.phasorDiag.Diagram = radarDiagram1;
            this.phasorDiag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.phasorDiag.Legend.EquallySpacedItems = false;
            this.phasorDiag.Legend.HorizontalIndent = 0;
            this.phasorDiag.Legend.MarkerSize = new System.Drawing.Size(14, 14);
            this.phasorDiag.Legend.Name = "Default Legend";
            this.phasorDiag.Legend.Padding.Bottom = 0;
            this.phasorDiag.Legend.Padding.Left = 0;
            this.phasorDiag.Legend.Padding.Right = 0;
            this.phasorDiag.Legend.Padding.Top = 0;
            this.phasorDiag.Legend.TextOffset = 0;
            this.phasorDiag.Legend.VerticalIndent = 0;
            // Legend hidden; phasor names appear in the grid's row indicators instead.
            this.phasorDiag.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.phasorDiag.Location = new System.Drawing.Point(0, 0);
            this.phasorDiag.Name = "phasorDiag";
            this.phasorDiag.Padding.Bottom = 0;
            this.phasorDiag.Padding.Left = 0;
            this.phasorDiag.Padding.Right = 0;
            this.phasorDiag.Padding.Top = 0;
            // The designer series configured from here on exist only until CreateAllSeries clears
            // them, before any call to setPhasorDiagram.
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            radarPointSeriesLabel1.LineLength = 120;
            radarPointSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel1.TextPattern = "{V:F2}";
            series1.Label = radarPointSeriesLabel1;
            series1.Name = "Ufh1";
            series1.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint1,
            seriesPoint2});
            radarLineSeriesView1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            radarLineSeriesView1.LineMarkerOptions.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            radarLineSeriesView1.LineMarkerOptions.Size = 7;
            series1.View = radarLineSeriesView1;
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel2.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel2.TextPattern = "{V:N2}";
            series2.Label = radarPointSeriesLabel2;
            series2.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series2.Name = "Ufh2";
            series2.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint3,
            seriesPoint4});
            radarLineSeriesView2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            radarLineSeriesView2.LineMarkerOptions.Size = 7;
            series2.View = radarLineSeriesView2;
            series3.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel3.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel3.TextPattern = "{V:N2}";
            series3.Label = radarPointSeriesLabel3;
            series3.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series3.Name = "Ufh3";
            series3.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint5,
            seriesPoint6});
            radarLineSeriesView3.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            radarLineSeriesView3.LineMarkerOptions.Size = 7;
            series3.View = radarLineSeriesView3;
            series4.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel4.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel4.TextPattern = "{V:N2}";
            series4.Label = radarPointSeriesLabel4;
            series4.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series4.Name = "UfhN";
            series4.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint7,
            seriesPoint8});
            radarLineSeriesView4.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            radarLineSeriesView4.LineMarkerOptions.Size = 7;
            series4.View = radarLineSeriesView4;
            series5.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel5.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel5.TextPattern = "{V:N2}";
            series5.Label = radarPointSeriesLabel5;
            series5.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series5.Name = "Ifh1";
            series5.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint9,
            seriesPoint10});
            radarLineSeriesView5.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(180)))), ((int)(((byte)(0)))));
            radarLineSeriesView5.LineMarkerOptions.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            radarLineSeriesView5.LineMarkerOptions.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            radarLineSeriesView5.LineMarkerOptions.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            radarLineSeriesView5.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Pentagon;
            series5.View = radarLineSeriesView5;
            series6.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel6.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel6.TextPattern = "{V:N2}";
            series6.Label = radarPointSeriesLabel6;
            series6.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series6.Name = "Ifh2";
            series6.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint11,
            seriesPoint12});
            radarLineSeriesView6.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(180)))));
            radarLineSeriesView6.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Triangle;
            radarLineSeriesView6.LineMarkerOptions.Size = 7;
            series6.View = radarLineSeriesView6;
            series7.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel7.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel7.TextPattern = "{V:N2}";
            series7.Label = radarPointSeriesLabel7;
            series7.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series7.Name = "Ifh3";
            series7.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint13,
            seriesPoint14});
            radarLineSeriesView7.Color = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(0)))));
            radarLineSeriesView7.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Triangle;
            radarLineSeriesView7.LineMarkerOptions.Size = 7;
            series7.View = radarLineSeriesView7;
            series8.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel8.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel8.TextPattern = "{V:N2}";
            series8.Label = radarPointSeriesLabel8;
            series8.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series8.Name = "IfhN";
            series8.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint15,
            seriesPoint16});
            radarLineSeriesView8.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            radarLineSeriesView8.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Triangle;
            radarLineSeriesView8.LineMarkerOptions.Size = 7;
            series8.View = radarLineSeriesView8;
            series9.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel9.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel9.TextPattern = "{V:N2}";
            series9.Label = radarPointSeriesLabel9;
            series9.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series9.Name = "set2.Ifh1";
            series9.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint17,
            seriesPoint18});
            radarLineSeriesView9.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(180)))), ((int)(((byte)(0)))));
            radarLineSeriesView9.LineMarkerOptions.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            radarLineSeriesView9.LineMarkerOptions.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(180)))), ((int)(((byte)(0)))));
            radarLineSeriesView9.LineMarkerOptions.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            radarLineSeriesView9.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Square;
            radarLineSeriesView9.LineMarkerOptions.Size = 7;
            series9.View = radarLineSeriesView9;
            series9.Visible = false;
            series10.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel10.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel10.TextPattern = "{V:N2}";
            series10.Label = radarPointSeriesLabel10;
            series10.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series10.Name = "set2.Ifh2";
            series10.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint19,
            seriesPoint20});
            radarLineSeriesView10.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(180)))));
            radarLineSeriesView10.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Square;
            radarLineSeriesView10.LineMarkerOptions.Size = 7;
            series10.View = radarLineSeriesView10;
            series10.Visible = false;
            series11.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel11.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel11.TextPattern = "{V:N2}";
            series11.Label = radarPointSeriesLabel11;
            series11.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series11.Name = "set2.Ifh3";
            series11.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint21,
            seriesPoint22});
            radarLineSeriesView11.Color = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(0)))));
            radarLineSeriesView11.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Square;
            radarLineSeriesView11.LineMarkerOptions.Size = 7;
            series11.View = radarLineSeriesView11;
            series11.Visible = false;
            series12.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel12.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel12.TextPattern = "{V:N2}";
            series12.Label = radarPointSeriesLabel12;
            series12.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series12.Name = "set2.IfhN";
            series12.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint23,
            seriesPoint24});
            radarLineSeriesView12.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            radarLineSeriesView12.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Square;
            radarLineSeriesView12.LineMarkerOptions.Size = 7;
            series12.View = radarLineSeriesView12;
            series12.Visible = false;
            series13.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel13.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel13.TextPattern = "{V:N2}";
            series13.Label = radarPointSeriesLabel13;
            series13.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series13.Name = "set3.Ifh1";
            series13.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint25,
            seriesPoint26});
            radarLineSeriesView13.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(180)))), ((int)(((byte)(0)))));
            radarLineSeriesView13.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Diamond;
            radarLineSeriesView13.LineMarkerOptions.Size = 7;
            series13.View = radarLineSeriesView13;
            series13.Visible = false;
            series14.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel14.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel14.TextPattern = "{V:N2}";
            series14.Label = radarPointSeriesLabel14;
            series14.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series14.Name = "set3.Ifh2";
            series14.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint27,
            seriesPoint28});
            radarLineSeriesView14.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(180)))));
            radarLineSeriesView14.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Diamond;
            radarLineSeriesView14.LineMarkerOptions.Size = 7;
            series14.View = radarLineSeriesView14;
            series14.Visible = false;
            series15.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel15.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel15.TextPattern = "{V:N2}";
            series15.Label = radarPointSeriesLabel15;
            series15.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series15.Name = "set3.Ifh3";
            series15.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint29,
            seriesPoint30});
            radarLineSeriesView15.Color = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(0)))));
            radarLineSeriesView15.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Diamond;
            radarLineSeriesView15.LineMarkerOptions.Size = 7;
            series15.View = radarLineSeriesView15;
            series15.Visible = false;
            series16.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel16.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel16.TextPattern = "{V:N2}";
            series16.Label = radarPointSeriesLabel16;
            series16.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series16.Name = "set3.IfhN";
            series16.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint31,
            seriesPoint32});
            radarLineSeriesView16.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            radarLineSeriesView16.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Diamond;
            radarLineSeriesView16.LineMarkerOptions.Size = 7;
            series16.View = radarLineSeriesView16;
            series16.Visible = false;
            series17.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel17.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel17.TextPattern = "{V:N2}";
            series17.Label = radarPointSeriesLabel17;
            series17.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series17.Name = "set4.Ifh1";
            series17.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint33,
            seriesPoint34});
            radarLineSeriesView17.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(180)))), ((int)(((byte)(0)))));
            radarLineSeriesView17.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.InvertedTriangle;
            radarLineSeriesView17.LineMarkerOptions.Size = 7;
            series17.View = radarLineSeriesView17;
            series17.Visible = false;
            series18.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel18.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel18.TextPattern = "{V:N2}";
            series18.Label = radarPointSeriesLabel18;
            series18.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series18.Name = "set4.Ifh2";
            series18.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint35,
            seriesPoint36});
            radarLineSeriesView18.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(180)))));
            radarLineSeriesView18.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.InvertedTriangle;
            radarLineSeriesView18.LineMarkerOptions.Size = 7;
            series18.View = radarLineSeriesView18;
            series18.Visible = false;
            series19.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel19.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel19.TextPattern = "{V:N2}";
            series19.Label = radarPointSeriesLabel19;
            series19.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series19.Name = "set4.Ifh3";
            series19.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint37,
            seriesPoint38});
            radarLineSeriesView19.Color = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(0)))));
            radarLineSeriesView19.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.InvertedTriangle;
            radarLineSeriesView19.LineMarkerOptions.Size = 7;
            series19.View = radarLineSeriesView19;
            series19.Visible = false;
            series20.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel20.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel20.TextPattern = "{V:N2}";
            series20.Label = radarPointSeriesLabel20;
            series20.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series20.Name = "set4.IfhN";
            series20.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint39,
            seriesPoint40});
            radarLineSeriesView20.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            radarLineSeriesView20.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.InvertedTriangle;
            radarLineSeriesView20.LineMarkerOptions.Size = 7;
            series20.View = radarLineSeriesView20;
            series20.Visible = false;
            series21.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel21.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel21.TextPattern = "{V:N2}";
            series21.Label = radarPointSeriesLabel21;
            series21.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series21.Name = "set5.Ifh1";
            series21.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint41,
            seriesPoint42});
            radarLineSeriesView21.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(180)))), ((int)(((byte)(0)))));
            radarLineSeriesView21.LineMarkerOptions.BorderVisible = false;
            radarLineSeriesView21.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Plus;
            radarLineSeriesView21.LineMarkerOptions.Size = 7;
            series21.View = radarLineSeriesView21;
            series21.Visible = false;
            series22.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel22.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel22.TextPattern = "{V:N2}";
            series22.Label = radarPointSeriesLabel22;
            series22.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series22.Name = "set5.Ifh2";
            series22.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint43,
            seriesPoint44});
            radarLineSeriesView22.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(180)))));
            radarLineSeriesView22.LineMarkerOptions.BorderVisible = false;
            radarLineSeriesView22.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Plus;
            radarLineSeriesView22.LineMarkerOptions.Size = 7;
            series22.View = radarLineSeriesView22;
            series22.Visible = false;
            series23.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel23.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel23.TextPattern = "{V:N2}";
            series23.Label = radarPointSeriesLabel23;
            series23.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series23.Name = "set5.Ifh3";
            series23.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint45,
            seriesPoint46});
            radarLineSeriesView23.Color = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(0)))));
            radarLineSeriesView23.LineMarkerOptions.BorderVisible = false;
            radarLineSeriesView23.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Plus;
            radarLineSeriesView23.LineMarkerOptions.Size = 7;
            series23.View = radarLineSeriesView23;
            series23.Visible = false;
            series24.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel24.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel24.TextPattern = "{V:N2}";
            series24.Label = radarPointSeriesLabel24;
            series24.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series24.Name = "set5.IfhN";
            series24.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint47,
            seriesPoint48});
            radarLineSeriesView24.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            radarLineSeriesView24.LineMarkerOptions.BorderVisible = false;
            radarLineSeriesView24.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Plus;
            radarLineSeriesView24.LineMarkerOptions.Size = 7;
            series24.View = radarLineSeriesView24;
            series24.Visible = false;
            series25.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel25.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel25.TextPattern = "{V:N2}";
            series25.Label = radarPointSeriesLabel25;
            series25.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series25.Name = "set6.Ifh1";
            series25.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint49,
            seriesPoint50});
            radarLineSeriesView25.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(180)))), ((int)(((byte)(0)))));
            radarLineSeriesView25.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Pentagon;
            radarLineSeriesView25.LineMarkerOptions.Size = 7;
            series25.View = radarLineSeriesView25;
            series25.Visible = false;
            series26.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel26.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel26.TextPattern = "{V:N2}";
            series26.Label = radarPointSeriesLabel26;
            series26.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series26.Name = "set6.Ifh2";
            series26.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint51,
            seriesPoint52});
            radarLineSeriesView26.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(180)))));
            radarLineSeriesView26.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Pentagon;
            radarLineSeriesView26.LineMarkerOptions.Size = 7;
            series26.View = radarLineSeriesView26;
            series26.Visible = false;
            series27.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel27.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel27.TextPattern = "{V:N2}";
            series27.Label = radarPointSeriesLabel27;
            series27.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series27.Name = "set6.Ifh3";
            series27.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint53,
            seriesPoint54});
            radarLineSeriesView27.Color = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(0)))));
            radarLineSeriesView27.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Pentagon;
            radarLineSeriesView27.LineMarkerOptions.Size = 7;
            series27.View = radarLineSeriesView27;
            series27.Visible = false;
            series28.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel28.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            radarPointSeriesLabel28.TextPattern = "{V:N2}";
            series28.Label = radarPointSeriesLabel28;
            series28.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series28.Name = "set6.IfhN";
            series28.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint55,
            seriesPoint56});
            radarLineSeriesView28.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            radarLineSeriesView28.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Pentagon;
            radarLineSeriesView28.LineMarkerOptions.Size = 7;
            series28.View = radarLineSeriesView28;
            series28.Visible = false;
            // Installs the 28 designer series on the chart. CreateAllSeries replaces them.
            this.phasorDiag.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1,
        series2,
        series3,
        series4,
        series5,
        series6,
        series7,
        series8,
        series9,
        series10,
        series11,
        series12,
        series13,
        series14,
        series15,
        series16,
        series17,
        series18,
        series19,
        series20,
        series21,
        series22,
        series23,
        series24,
        series25,
        series26,
        series27,
        series28};
            this.phasorDiag.SeriesTemplate.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            radarPointSeriesLabel29.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            this.phasorDiag.SeriesTemplate.Label = radarPointSeriesLabel29;
            radarLineSeriesView29.LineMarkerOptions.Size = 8;
            this.phasorDiag.SeriesTemplate.View = radarLineSeriesView29;
            this.phasorDiag.Size = new System.Drawing.Size(474, 337);
            this.phasorDiag.TabIndex = 1;
            // The single chart title, right-aligned and hidden until SetTitle, SetPhaseOrder or
            // setPhasorDiagram gives it non-empty text. The other methods reach it as Titles[0].
            chartTitle1.Alignment = System.Drawing.StringAlignment.Far;
            chartTitle1.EnableAntialiasing = DevExpress.Utils.DefaultBoolean.False;
            chartTitle1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            chartTitle1.Indent = 0;
            chartTitle1.Text = "Phase order: ?-?-?";
            chartTitle1.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.phasorDiag.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
        chartTitle1});
            // Per-point label and marker control, and the override for the 270 axis label.
            this.phasorDiag.CustomDrawSeriesPoint += new DevExpress.XtraCharts.CustomDrawSeriesPointEventHandler(this.phasorDiag_CustomDrawSeriesPoint);
            this.phasorDiag.CustomDrawAxisLabel += new DevExpress.XtraCharts.CustomDrawAxisLabelEventHandler(this.phasorDiag_CustomDrawAxisLabel);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveImageAsToolStripMenuItem,
            this.showValuesToolStripMenuItem,
            this.toolStripSeparator1,
            this.zeroOnTopToolStripMenuItem,
            this.zeroOnRightToolStripMenuItem,
            this.anticlockwiseToolStripMenuItem});
            // Attached to the chart. It holds save, the labels toggle, the zero-position pair and
            // the rotation direction.
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(171, 120);
            // 
            // saveImageAsToolStripMenuItem
            // 
            this.saveImageAsToolStripMenuItem.Name = "saveImageAsToolStripMenuItem";
            this.saveImageAsToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.saveImageAsToolStripMenuItem.Text = "Save Image As...";
            this.saveImageAsToolStripMenuItem.Click += new System.EventHandler(this.saveImageAsToolStripMenuItem_Click);
            // 
            // showValuesToolStripMenuItem
            // 
            this.showValuesToolStripMenuItem.Checked = true;
            // CheckOnClick lets a click toggle the check and raise CheckedChanged, which stores
            // the choice.
            this.showValuesToolStripMenuItem.CheckOnClick = true;
            this.showValuesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showValuesToolStripMenuItem.Name = "showValuesToolStripMenuItem";
            this.showValuesToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.showValuesToolStripMenuItem.Text = "Show Point Values";
            this.showValuesToolStripMenuItem.CheckedChanged += new System.EventHandler(this.showValuesToolStripMenuItem_CheckedChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            // 
            // zeroOnTopToolStripMenuItem
            // 
            this.zeroOnTopToolStripMenuItem.Checked = true;
            // Zero on Top starts checked, so the pair begins at the top until the constructor
            // restores a stored right position.
            this.zeroOnTopToolStripMenuItem.CheckOnClick = true;
            this.zeroOnTopToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.zeroOnTopToolStripMenuItem.Name = "zeroOnTopToolStripMenuItem";
            this.zeroOnTopToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.zeroOnTopToolStripMenuItem.Text = "Zero on Top";
            // Both zero-position items use this handler, which tells them apart by sender.
            this.zeroOnTopToolStripMenuItem.CheckedChanged += new System.EventHandler(this.zeroOnRightToolStripMenuItem_CheckedChanged);
            // 
            // zeroOnRightToolStripMenuItem
            // 
            this.zeroOnRightToolStripMenuItem.CheckOnClick = true;
            this.zeroOnRightToolStripMenuItem.Name = "zeroOnRightToolStripMenuItem";
            this.zeroOnRightToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.zeroOnRightToolStripMenuItem.Text = "Zero on Right";
            this.zeroOnRightToolStripMenuItem.CheckedChanged += new System.EventHandler(this.zeroOnRightToolStripMenuItem_CheckedChanged);
            // 
            // anticlockwiseToolStripMenuItem
            // 
            this.anticlockwiseToolStripMenuItem.CheckOnClick = true;
            // Starts unchecked; the constructor checks it when the stored setting is 1.
            this.anticlockwiseToolStripMenuItem.Name = "anticlockwiseToolStripMenuItem";
            this.anticlockwiseToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.anticlockwiseToolStripMenuItem.Text = "Counterclockwise";
            this.anticlockwiseToolStripMenuItem.CheckedChanged += new System.EventHandler(this.anticlockwiseToolStripMenuItem_CheckedChanged);
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            // The grid fills the right panel, with gridView1 as its only view.
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(190, 337);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colRMS,
            this.colAngle});
            // Room for the row name and marker drawn by gridView1_CustomDrawRowIndicator.
            // SetFontDelta scales this width.
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.IndicatorWidth = 45;
            this.gridView1.Name = "gridView1";
            // The grid is read-only, with filtering, grouping and sorting off, so rows stay in the
            // order setPhasorDiagram adds them.
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // Custom drawing of the indicators and cells; both handlers read PhasorRow data.
            this.gridView1.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gridView1_CustomDrawRowIndicator);
            this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView1_CustomDrawCell);
            // 
            // colRMS
            // 
            this.colRMS.AppearanceCell.Options.UseTextOptions = true;
            this.colRMS.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colRMS.Caption = "Ufh/Ifh";
            // Bound by property name to PhasorRow.RMSS, so renaming that property breaks this
            // column.
            this.colRMS.FieldName = "RMSS";
            this.colRMS.Name = "colRMS";
            this.colRMS.Visible = true;
            this.colRMS.VisibleIndex = 0;
            // 
            // colAngle
            // 
            this.colAngle.AppearanceCell.Options.UseTextOptions = true;
            this.colAngle.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colAngle.Caption = "Angle";
            // Bound by property name to PhasorRow.AngleS.
            this.colAngle.FieldName = "AngleS";
            this.colAngle.Name = "colAngle";
            this.colAngle.Visible = true;
            this.colAngle.VisibleIndex = 1;
            // 
            // PhasorDiagram
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "PhasorDiagram";
            this.Size = new System.Drawing.Size(674, 337);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(radarDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarPointSeriesLabel29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radarLineSeriesView29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.phasorDiag)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private SplitContainerControl splitContainerControl1;
        /// <summary>
        /// The radar chart. setPhasorDiagram addresses its series by index.
        /// </summary>
        private ChartControl phasorDiag;
        /// <summary>
        /// Lists one PhasorRow per drawn phasor; rebound on every setPhasorDiagram call.
        /// </summary>
        private GridControl gridControl1;
        private GridView gridView1;
        private GridColumn colRMS;
        private GridColumn colAngle;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem showValuesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Together with zeroOnTopToolStripMenuItem it forms an exclusive pair through the pchange
        /// flag.
        /// </summary>
        private ToolStripMenuItem zeroOnRightToolStripMenuItem;
        private ToolStripMenuItem zeroOnTopToolStripMenuItem;
        private ToolStripMenuItem saveImageAsToolStripMenuItem;
        private ToolStripMenuItem anticlockwiseToolStripMenuItem;
    }
}
