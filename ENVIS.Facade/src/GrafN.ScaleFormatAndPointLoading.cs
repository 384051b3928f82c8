/*
 * Formats the axis scales of a ZedGraph chart and loads archive records into its curves, as one
 * part of the GrafN control. The scale handlers pick an SI prefix from the larger absolute scale
 * bound and read the unit from the axis Tag, mapped to a percent unit when Percent is set.
 * NactiBody takes the archive from the first curve's CurveData and hands the curves to a loader
 * for that archive type. The loaders query DS over the selected time window, fill each curve's
 * Points, and then widen the grInfo time range or resize the scrollbar through Hscroll.
 * ChangeCurveByViewType swaps one curve between line and bar form and moves it to a Y axis whose
 * Tag matches its unit.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Repository;
using DevExpress.Data;
using DevExpress.Xpo;

using QUADETOR.Types;
using QUADETOR.Structures;
using ENVIS.Model;
using QUADETOR.Structures.SMP;
using QUADETOR.GUILib;

using ZedGraph;
using ENVIS.Business;
using ENVIS.Facade;
using ENVIS.DAL;
using DevExpress.Xpo.DB;
using ResGraphics;

namespace ENVIS.Facade
{
    public partial class GrafN : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Nastaví typ aktivní křivky
        /// </summary>
        public void ChangeCurveByViewType(GraphPane gp, int curveInd, int viewType)
        {
            // viewType 0 gives a line with small circle markers, and any other value gives a
            // filled bar. viewType 2 also plots against a "%" axis instead of the curve's own
            // unit. A curve index outside the list leaves the pane unchanged.
            if (curveInd < 0)
                return;

            CurveList curveList = gp.CurveList;
            int curveCount = curveList.Count;
            if (curveInd >= curveCount)
                return;

            // The old curve is kept until the end, because its label, points, color, Tag and axis
            // index feed the replacement.
            CurveItem oldCurve = curveList[curveInd];
            CurveItem newCurve;

            //nová křevka
            if (viewType == 0)
            {
                // The new curve is built over the old curve's point list, so no data is reloaded.
                var lc = new LineItem(oldCurve.Label.Text, oldCurve.Points, oldCurve.Color, SymbolType.Circle);
                lc.Line.IsOptimizedDraw = true;
                lc.Symbol.IsAntiAlias = false;
                lc.Symbol.Size = 2f;
                newCurve = lc;
            }
            else
            {
                var bc = new BarItem(oldCurve.Label.Text, oldCurve.Points, oldCurve.Color);
                bc.Bar.Border.IsVisible = false;
                bc.Bar.Border.Width = 1f;
                bc.Bar.Fill = new Fill(oldCurve.Color);
                newCurve = bc;
            }

            //nova Y-osa
            CurveData cd = oldCurve.Tag as CurveData;
            // Each Y axis stores its unit string in Tag. This is the key used to look up or share
            // an axis between curves.
            string jednotka;
            if (viewType == 2)
            {
                jednotka = "%";
            }
            else
            {
                jednotka = cd.jednotka; 
            }

            var yAxisList = gp.YAxisList;
            Axis yAxis = yAxisList[oldCurve.YAxisIndex];
            // An axis switch happens only when the needed unit differs from the curve's current
            // axis. An existing axis with that unit is reused before a new one is made.
            if (jednotka != yAxis.Tag as string)   //neexistuje osa pro novou jednotku
            {
                int newYAxisIndex = -1;
                for (int yInd = 0, yc = yAxisList.Count; yInd < yc; yInd++)
                {
                    if ((string)yAxisList[yInd].Tag == jednotka)
                    {
                        newYAxisIndex = yInd;
                        break;
                    }
                }

                if (newYAxisIndex == -1)    //neznáme danou jednotku, vytvoříme novou osu
                {
                    // A new axis is titled with the unit in brackets, for example "[%]", and
                    // SetNewAx tags and sets it up for that unit.
                    newYAxisIndex = yAxisList.Add("[" + jednotka + "]");
                    SetNewAx(yAxisList[newYAxisIndex], jednotka);
                }

                //smažeme staré osy (vyčistíme a odstraníme)
                int oldYInd = oldCurve.YAxisIndex;
                // The old curve is moved to its new axis before the scan below, so the scan only
                // finds other curves that still use the old axis. The scan reuses newYAxisIndex as
                // a found flag.
                oldCurve.YAxisIndex = newYAxisIndex;

                newYAxisIndex = -1;
                for (int i = 0; i < curveCount; i++)
                {
                    if (curveList[i].YAxisIndex == oldYInd)
                    {
                        newYAxisIndex = i;
                        break;
                    }
                }
                // When no other curve refers to the old axis any more, ClearYax clears and removes
                // it from the pane.
                if (newYAxisIndex == -1)    //nikdo nenašel starou Y-osu, vyčistíme a zrušíme
                {
                    ClearYax(gp, oldYInd);
                }
            }
            // The replacement takes the old label font, CurveData Tag and updated axis index, so
            // legend styling and later reloads still work.
            newCurve.Label.FontSpec = oldCurve.Label.FontSpec;
            newCurve.Tag = oldCurve.Tag;
            newCurve.YAxisIndex = oldCurve.YAxisIndex;

            // The replacement goes into the same slot, so the curve's order in the legend and
            // drawing stays the same.
            curveList[curveInd] = newCurve;
        }

        /// <summary>
        /// Přidání křivky log_archivu
        /// </summary>
        private CurveItem AddLogCurve(GraphPane gp, CurveData Data, bool labelVisible, int index, bool curveVisible)
        {
            // The curve starts without points; the log loader fills them in later. It is created
            // with an HDash symbol, which is then set to Square below.
            LineItem ln = gp.AddCurve(Data.userName, null, Color.FromArgb(Data.colorDB), SymbolType.HDash);
            // The icon comes from the log group chosen by the curve's velicina. A value that is
            // not numeric or is out of range falls back to group 0 through GetLogIndex.
            Image im = QUADETOR.GUILib.GrafFunctions.LogGroups[GetLogIndex(Data.velicina)].icon.ToBitmap();

            ln.Label.IsVisible = labelVisible;

            ln.Line.IsVisible = true;
            ln.Line.Width = 2;

            ln.Symbol.Type = SymbolType.Square;
            ln.Symbol.Size = 14;
            ln.Symbol.Border.Width = 1;
            // Each log marker is a 14-pixel square tiled with the group's icon, so the log type
            // can be seen at every point.
            ln.Symbol.Fill = new Fill(im, System.Drawing.Drawing2D.WrapMode.Tile);

            ln.Label.FontSpec = new FontSpec();
            ln.Label.FontSpec.Border.IsVisible = false;

            // Tag holds the CurveData, which NactiBody and the scale handlers later read back.
            ln.Tag = Data;
            ln.YAxisIndex = index;
            ln.IsVisible = curveVisible;
            return ln;
        }

        private string Velicina(Axis axis)
        {
            // Builds the axis unit with an SI prefix picked from the larger absolute scale bound.
            // For example, an axis tagged "V" with a scale from -500 to 230000 has max 230000 >
            // 1e3 and returns "kV".
            string _velicina = getXText(axis);
            if (_velicina == null)
                return "";

            // Units that are percentages, angles, power factors, flicker values, blank, or "s"
            // never get a prefix.
            if (_velicina.Contains("%") || _velicina.Contains("°") || _velicina == "(COS)" || _velicina == "" || _velicina == " " || _velicina == "  " || _velicina == "(Pst/Plt)" ||
                _velicina == "(PF)" || _velicina == "s")    //neaplikujeme násobky
                return _velicina;

            string scale;
            // The bands are half-open. A max of exactly 1000 or exactly 1.0 gets no prefix,
            // because the upper bands need a strict ">" and "m" needs "< 1.0". A max of 0.5 gives
            // "m".
            double max = Math.Max(Math.Abs(axis.Scale.Min), Math.Abs(axis.Scale.Max));
            if (max < 1e-9)
            {
                scale = "";
            }
            else if (max < 1e-6)
            {
                scale = "n";
            }
            else if (max < 1e-3)
            {
                scale = "µ";
            }
            else if (max < 1.0)
            {
                scale = "m";
            }
            else if (max > 1e12)
            {
                scale = "T";
            }
            else if (max > 1e9)
            {
                scale = "G";
            }
            else if (max > 1e6)
            {
                scale = "M";
            }
            else if (max > 1e3)
            {
                scale = "k";
            }
            else
            {
                scale = "";
            }

            return scale + _velicina;
        }

        /// <summary>
        /// Rescales a tick value into the prefix unit that Velicina shows, using the same magnitude
        /// bands. For an axis with max 230000 and val 150000, the result is 150.
        /// </summary>
        private double valAx(Axis axis, double val)
        {
            string _velicina = getXText(axis);
            if (_velicina == null)
                return val;

            // This exemption list has no "s", unlike the one in Velicina.
            if (_velicina.Contains("%") || _velicina.Contains("°") || _velicina == "(COS)" || _velicina == "" || _velicina == " " || _velicina == "  " || _velicina == "(Pst/Plt)" ||
                _velicina == "(PF)")    //neaplikujeme násobky
                return val;

            double max = Math.Max(Math.Abs(axis.Scale.Min), Math.Abs(axis.Scale.Max));
            if (max < 1e-9)
            {
                return val;
            }
            else if (max < 1e-6)
            {
                return val * 1e9;
            }
            else if (max < 1e-3)
            {
                return val * 1e6;
            }
            else if (max < 1.0)
            {
                return val * 1e3;
            }
            else if (max > 1e12)
            {
                return val / 1e12;
            }
            else if (max > 1e9)
            {
                return val / 1e9;
            }
            else if (max > 1e6)
            {
                return val / 1e6;
            }
            else if (max > 1e3)
            {
                return val / 1e3;
            }
            else
            {
                return val;
            }
        }

        /// <summary>
        /// Returns the factor that valAx applies for the same axis. A max of 0.002 gives 1e3, and a
        /// max of 5e6 gives 1e-6. Exempt units or a missing Tag give 1.
        /// </summary>
        private double getMul(Axis axis)
        {
            string _velicina = getXText(axis);
            if (_velicina == null)
                return 1;

            if (_velicina.Contains("%") || _velicina.Contains("°") || _velicina == "(COS)" || _velicina == "" || _velicina == " " || _velicina == "  " || _velicina == "(Pst/Plt)" ||
                _velicina == "(PF)")    //neaplikujeme násobky
                return 1;

            double max = Math.Max(Math.Abs(axis.Scale.Min), Math.Abs(axis.Scale.Max));
            if (max < 1e-9)
            {
                return 1;
            }
            else if (max < 1e-6)
            {
                return 1e9;
            }
            else if (max < 1e-3)
            {
                return 1e6;
            }
            else if (max < 1.0)
            {
                return 1e3;
            }
            else if (max > 1e12f)
            {
                return 1e-12;
            }
            else if (max > 1e9)
            {
                return 1e-9;
            }
            else if (max > 1e6)
            {
                return 1e-6;
            }
            else if (max > 1e3)
            {
                return 1e-3;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Used as the axis title, the prefixed unit in brackets, for example "[kV]".
        /// </summary>
        private string Graf_ScaleTitleEvent(ZedGraph.Axis axis)
        {
            string velicina = Velicina(axis);
            return "[" + velicina + "]";
        }

        private string getXText(Axis axis)
        {
            // With Percent set, the five harmonic units map to percent names, for example
            // "V(Harm)" becomes "%(HarmU)". Because these contain "%", they then get no SI prefix.
            string text = axis.Tag as string;
            if (text != null && Percent)
            {
                if (text == "var(Harm)") { text = "%(HarmQ)"; }
                else if (text == "VA(Harm)") { text = "%(HarmS)"; }
                else if (text == "W(Harm)") { text = "%(HarmP)"; }
                else if (text == "V(Harm)") { text = "%(HarmU)"; }
                else if (text == "A(Harm)") { text = "%(HarmI)"; }
            }
            return text;
        }

        /// <summary>
        /// Called for each tick label on a value axis. Negative ticks are blank for units that
        /// cannot be negative. Other ticks are scaled by valAx and shown with up to seven decimals,
        /// so 1500 on an axis with max 2000 reads "1.5".
        /// </summary>
        private string Graf_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index, ref Brush UserBrush, ref bool ignore)
        {
            //zavolá se pro každé zobrazení na x-ose
            if (val < 0)
            {
                string velicina = axis.Tag as string;
                if (velicina == "(Pst/Plt)" || velicina == "%" || velicina == "%(THD)" || velicina == "  " || velicina == "Hz" || velicina == "%(UNB)")
                    return ""; //u byte katalogu a husosti nesmí být záporná hodnota
            }

            return valAx(axis, val).ToString("0.#######");
        }

        /// <summary>
        /// Power-factor ticks are shown only inside the range 0 to 1, with up to five decimals. Any
        /// other tick is blank.
        /// </summary>
        private string Graf_ScaleFormatEventPF(GraphPane pane, Axis axis, double val, int index, ref Brush UserBrush, ref bool ignore)
        {
            //zavolá se pro každé zobrazení na x-ose
            if (val < 0 || val > 1)
                return "";
            else
                return val.ToString("0.#####");
        }
        /// <summary>
        /// The tick value is turned into text by QUADETORConvert.CosFiToStr.
        /// </summary>
        private string Graf_ScaleFormatEventCos(GraphPane pane, Axis axis, double val, int index, ref Brush UserBrush, ref bool ignore)
        {
            //zavolá se pro každé zobrazení na x-ose
            return QUADETORConvert.CosFiToStr(val, -1);
        }

        /// <summary>
        /// Labels the IO axis, where each integer tick is an index into curveDataIO. A fractional
        /// tick is cut down to an integer index, so 2.5 labels entry 2.
        /// </summary>
        private string Graf_ScaleFormatEventIO(GraphPane pane, Axis axis, double val, int index, ref Brush UserBrush, ref bool ignore)
        {
            try
            {
                // The tick that equals IOSelected is drawn in bold. The font color follows the
                // curve that GetIOCurve finds for the tick, or the chart's foreground color when
                // none is found.
                axis.Scale.FontSpec.IsBold = (val == IOSelected);
                int curInd = GetIOCurve((float)val);
                if (curInd > -1)
                    axis.Scale.FontSpec.FontColor = ZedGraf.GraphPane.CurveList[curInd].Label.FontSpec.FontColor;
                else
                    axis.Scale.FontSpec.FontColor = ZedGraf.cFore;

                // When ZedGraph reports overlapping labels, only the first label is filled in and
                // the rest stay blank.
                bool doWork = !axis.Scale.isLabelOverlap || index == 0;

                if (doWork && curveDataIO != null && curveDataIO.Count > val && val >= 0)
                {
                    CurveData cd = curveDataIO[(int)val];
                    if (doWork)             //řešení kolizí
                        if (cd.LabelColorDB != -1)
                            UserBrush = new SolidBrush(GetLegendColor(cd.LabelColorDB));
                    // A label color of -1 keeps the default brush. Any other value gets a brush
                    // built from GetLegendColor.
                    return cd.userName;
                }
            }
            catch (Exception e)
            {
                // Any exception during formatting is logged and the tick label is left blank.
                log.Error("Unexpected error in Graf_ScaleFormatEventIO.", e);
            }

            return "";
        }

        /// <summary>
        /// Only non-negative whole ticks get a label: 3 reads "1", 4 reads "0", and 2.5 or -1 read
        /// "".
        /// </summary>
        private string Graf_ScaleFormatEventIOn(GraphPane pane, Axis axis, double val, int index, ref Brush UserBrush, ref bool ignore)
        {
            int valint = (int)val;
            return (!(val < 0) && valint == val) ? (valint % 2).ToString() : "";
        }

        private string ax_ScaleFormatEventSeconds(GraphPane pane, Axis axis, double val, int index, ref Brush UserBrush, ref bool ignore)
        {
            // Negative ticks are blank. Other ticks are turned into time text by GetTimeSpanStr.
            return val < 0 ? "" : GridFunctions.GetTimeSpanStr(val);
        }

        /// <summary>
        /// Returns NaN for an empty list. Known list types are scanned directly, without the
        /// general indexer. Comparisons with NaN are false, so NaN points are skipped, and an
        /// all-NaN list returns double.MaxValue.
        /// </summary>
        private double minY(IPointList points)
        {
            if (points.Count == 0)
                return double.NaN;

            double min = double.MaxValue;

            if (points is PointPairList)
            {
                foreach (PointPair pp in (PointPairList)points)
                    if (min > pp.Y) min = pp.Y;
            }
            else if (points is FloatYArrayList)
            {
                foreach (float f in ((FloatYArrayList)points).y)
                {
                    double d = f;  //converts float to double implicitly
                    if (min > d) min = d;                    
                }
            }
            else
            {
                for (int i = 0; i < points.Count; i++)
                    if (min > points[i].Y) min = points[i].Y;
            }

            return min;
        }

        /// <summary>
        /// Mirrors minY for the maximum. An all-NaN list returns double.MinValue.
        /// </summary>
        private double maxY(IPointList points)
        {
            if (points.Count == 0)
                return double.NaN;

            double max = double.MinValue;

            if (points is PointPairList)
            {
                foreach (PointPair pp in (PointPairList)points)
                    if (max < pp.Y) max = pp.Y;
            }
            else if (points is FloatYArrayList)
            {
                foreach (float f in ((FloatYArrayList)points).y)
                {
                    double d = f;  //converts float to double implicitly
                    if (max < d) max = d;                    
                }
            }
            else
            {
                for (int i = 0; i < points.Count; i++)
                    if (max < points[i].Y) max = points[i].Y;
            }

            return max;
        }

        /// <summary>
        /// Collects the color of every curve in every pane, so that Graf.FindNewColor can pick one
        /// not yet in use.
        /// </summary>
        private Color FindNewColor()
        {
            List<Color> colors = new List<Color>();
            foreach (GraphPane gp in ZedGraf.MasterPane.PaneList)
            {
                foreach (CurveItem ci in gp.CurveList)
                {
                    colors.Add(ci.Color);
                }
            }
            return QUADETOR.GUILib.Graf.FindNewColor(colors);
        }

        /// <summary>
        /// When the text does not parse, TryParse leaves index at 0. A negative value, a missing
        /// LogGroups table or a value past its end also gives 0, so "7" with five groups gives
        /// group 0.
        /// </summary>
        private int GetLogIndex(string str)
        {
            int index = 0;
            int.TryParse(str, out index);
            if (index < 0 || QUADETOR.GUILib.GrafFunctions.LogGroups == null || index >= QUADETOR.GUILib.GrafFunctions.LogGroups.Length)
                index = 0;
            return index;
        }

        #region data

        /// <summary>
        /// Only the first curve's CurveData is read to choose the archive and meter. Every curve in
        /// the batch is loaded from that same archive.
        /// </summary>
        public void NactiBody(ZedGraph.CurveItem[] Curves, object session, bool Last)
        {
            if (Curves == null || Curves.Length == 0)
                return;

            CurveData Data0 = Curves[0].Tag as CurveData;
            if (Data0 == null)
                return;

            ENVIS.Model.ArchDescriptionDB arch = new ENVIS.Model.ArchDescriptionDB((byte)Data0.collectionNum, Data0.measName.identifyDB);
            Type archType = arch.archType;
            SmpMeasNameDB measName = Data0.measName;

            // Uni archives take their own path. Other PQ event and log archives are read here in
            // one query, and everything else goes to NactiBodyMain.
            if (measName.identifyDB.IsUniArch)
            {
                NactiBodyUni(Curves, session, arch, measName, Last);
            }
            else if (archType == typeof(SmpArchivePQEventDB))
            {
                if (this.panel.IsDisposed)
                    return;

                // The window starts 4 ms before the selected start. The query result is disposed
                // once every curve has its points.
                var data = DS.GetRows(measName, arch, new QUADETOR.Types.DateRange(grInfo.selMinTime.AddMilliseconds(-4), grInfo.selMaxTime), GraphRow, session, false, Last, false);
                foreach (CurveItem Curve in Curves)
                    Curve.Points = NactiBodyCBEMA(Curve.Tag as CurveData, data);

                if (data != null)
                    data.Dispose();
            }
            else if (archType == typeof(SmpArchiveLogDB))
            {
                // Loading stops without a query if the control's panel was disposed in the
                // meantime.
                if (this.panel.IsDisposed)
                    return;

                var data = DS.GetRows(measName, arch, new QUADETOR.Types.DateRange(grInfo.selMinTime.AddMilliseconds(-4), grInfo.selMaxTime), GraphRow, session, false, Last, false);
                foreach (CurveItem Curve in Curves)
                    Curve.Points = NactiBodyLog(Curve.Tag as CurveData, data);
                // After log points are loaded, the scrollbar is resized from the same result set.
                ZmenseniPosuvniku(data, Last);

                if (data != null)
                    data.Dispose();

            }
            else
            {
                NactiBodyMain(Curves, session, arch, measName, Last);
            }
        }

        /// <summary>
        /// Each download state becomes two points at its start and end time, followed by an entry
        /// with X at negative infinity and no state. The list draws these with state text and
        /// brushes from GrafFunctions.
        /// </summary>
        private void NactiBodyDownError(CurveItem curve, byte arch, SmpMeasNameDB measName, object session)
        {
            var loader = DS.DataStore;
            var data = loader.LoadDownloadInfo(measName, arch, new DateRange(grInfo.selMinTime.AddMilliseconds(-4), grInfo.selMaxTime), session as Session);
            var list = new TextBrushDelegateArrayList<DState>(DState.ToString, GrafFunctions.Brushes.GetDownErrorBrush, 76.25f);
            foreach (DState item in data)
            {
                list.Add(ZedGraph.XDate.DateTimeToXLDate(item.Time), item);
                list.Add(ZedGraph.XDate.DateTimeToXLDate(item.endTime), item);
                list.Add(Double.NegativeInfinity, null);
            }
            curve.Points = list;
        }

        #region lines
        /// <summary>
        /// When exactly one of p1 and p2 is in findProps, the other one is added to addProps. When
        /// both or neither are found, nothing is added.
        /// </summary>
        private void AddSupportProps(List<string> findProps, List<string> addProps, string p1, string p2)
        {
            bool find1 = findProps.Contains(p1);
            bool find2 = findProps.Contains(p2);
            if (find1)
            {
                if (!find2)
                    addProps.Add(p2);
            }
            else if (find2)
                addProps.Add(p1);
        }

        private void NactiBodyUni(ZedGraph.CurveItem[] Curves, object session, ArchDescriptionDB arch, SmpMeasNameDB measName, bool Last)
        {
            uint agg;
            // The aggregation period comes from the settings for Main, PQMain or Jaltaro. Every
            // other archive gets 0, which turns row aggregation off below.
            QUADETOR.Structures.SMP.SmpArchiveTypes archiveType = (QUADETOR.Structures.SMP.SmpArchiveTypes)arch.ArchNum;
            switch (archiveType)
            {
                case QUADETOR.Structures.SMP.SmpArchiveTypes.Main: agg = aggMain; break;
                case QUADETOR.Structures.SMP.SmpArchiveTypes.PQMain: agg = aggPQ; break;
                case QUADETOR.Structures.SMP.SmpArchiveTypes.Jaltaro: agg = aggJaltaro; break;
                default: agg = 0; break;
            }

            //chybové stavy na download archivu
            {
                CurveData cd;
                List<CurveItem> newCurves = new List<CurveItem>(Curves);
                for (int _i = 0; _i < newCurves.Count; _i++)
                {
                    cd = newCurves[_i].Tag as CurveData;
                    // DOWNERROR curves are filled from download info instead of archive rows and
                    // are taken out of the batch. Stepping _i back keeps the next curve from being
                    // skipped after RemoveAt.
                    if (cd != null && cd.velicina == "DOWNERROR")
                    {
                        NactiBodyDownError(newCurves[_i], arch.ArchNum, measName, session);
                        newCurves.RemoveAt(_i);
                        _i--;
                    }
                }
                // If every curve was a DOWNERROR curve, no archive query is made.
                if (newCurves.Count == 0)
                    return;
                else if (newCurves.Count != Curves.Length)
                    Curves = newCurves.ToArray();
            }

            DateRange range = new QUADETOR.Types.DateRange(grInfo.selMinTime.AddMilliseconds(-4), grInfo.selMaxTime);
            // With AggregateData set, 0 is passed as the row argument instead of GraphRow.
            RowCollection rows = DS.GetRows(measName, arch, range, session as Session, AggregateData ? 0 : GraphRow, false, Last, false);
            var iter = rows.GetEnumerator();
            // An empty result is disposed at once, and no curve or scrollbar is touched.
            if (!iter.MoveNext())
            {
                rows.Dispose();
                return;
            }

            DateTime lastTime = DateTime.MinValue;
            DateTime? firstTime = DateTime.MinValue;

            UniArchiveBase row = iter.Current as UniArchiveBase;
            // rowTime keeps the first row's time, which is used as the reference when Last is set.
            DateTime rowTime = row.Time;
            if (archiveType == QUADETOR.Structures.SMP.SmpArchiveTypes.PQEvent)
            {
                // The CBEMA loader fills the curves and reports through rowTime. A value of
                // DateTime.MaxValue there means nothing was plotted.
                NactiBodyCBEMAUni(iter, Curves, ref rowTime, ref lastTime, measName);
                lastTime = (iter.Current as UniArchiveBase).Time;
                rows.Dispose();

                if (rowTime != DateTime.MaxValue)   //není prázdný
                {
                    // Data that starts before the known minimum widens the time range. The axis
                    // start and the selection start are moved along only if they sat at the old
                    // minimum, so a user-narrowed view is kept.
                    if (grInfo.minTime > rowTime)
                    {
                        if (XDate.XLDateToDateTime(this.ZedGraf.GraphPane.XAxis.Scale.Min) == grInfo.minTime)
                            this.ZedGraf.GraphPane.XAxis.Scale.Min = XDate.DateTimeToXLDate(rowTime);
                        if(grInfo.minTime == grInfo.selMinTime)
                            grInfo.selMinTime = rowTime;
                        grInfo.minTime = rowTime;
                        Hscroll.setHScroll(grInfo.minTime, grInfo.maxTime, grInfo.selMinTime, grInfo.selMaxTime);
                    }

                    var workTime = Last ? rowTime : lastTime;
                    ZmenseniPosuvniku(workTime, rows.Count, Last);
                }
            }
            else
            {
                int count = 0;
                // Maps each row type to the line builders that take values from that row type.
                // Rows of any other type add no points.
                Dictionary<Type, List<LineCreator>> curs = new Dictionary<Type, List<LineCreator>>();
                Type nextType, oldType = null;
                List<LineCreator> lc = null;
                double time = 0.0;
                if (agg > 0)
                {
                    // For a virtual row collection, rows are copied into a generated type that
                    // holds only the charted quantities. The aggregator then gets no property
                    // list, and each CurveData.prop gets the generated type.
                    bool virtSession = rows is VirtualRowCollection;
                    List<string> velicinys = new List<string>();
                    foreach (CurveItem Curve in Curves)
                    {
                        velicinys.Add((Curve.Tag as CurveData).velicina);
                    }

                    Type propType = null;
                    FieldAcces.FieldCopyDelegate props2fields = null;
                    if (virtSession)
                    {
                        propType = UniAgregate.CreateCopyRowType(row.GetType(), velicinys);
                        foreach (CurveItem Curve in Curves)
                        {
                            (Curve.Tag as CurveData)?.prop?.Add(propType);
                            // With AggregateData set and more than 1500 rows, the creator gets the
                            // date range, and otherwise null.
                            LineCreator.Create(Curve, curs, AggregateData && rows.Count > 1500 ? range : null, ref count);
                        }
                    }
                    else
                    {
                        foreach (CurveItem Curve in Curves)
                        {
                            LineCreator.Create(Curve, curs, AggregateData && rows.Count > 1500 ? range : null, ref count);
                        }
                    }

                    Session s = DBDataSource.GetSessionFromDS(session as Session);

                    var testH = velicinys.Where(a => a.StartsWith("Harmonics/")).ToList();
                    var velicinys2 = new List<string>(velicinys);

                    // Harmonic magnitude and phase are requested as pairs: if only one of a pair
                    // is charted, the other is added to the aggregator's property list.
                    AddSupportProps(testH, velicinys2, "Harmonics/Ufh_U_1fh_C", "Harmonics/Ufh_φU_1fh_C");
                    AddSupportProps(testH, velicinys2, "Harmonics/Ufh_U_2fh_C", "Harmonics/Ufh_φU_2fh_C");
                    AddSupportProps(testH, velicinys2, "Harmonics/Ufh_U_3fh_C", "Harmonics/Ufh_φU_3fh_C");
                    AddSupportProps(testH, velicinys2, "Harmonics/Ufh_U_4fh_C", "Harmonics/Ufh_φU_4fh_C");

                    AddSupportProps(testH, velicinys2, "Harmonics/Ifh_I_1fh_C", "Harmonics/Ifh_φI_1fh_C");
                    AddSupportProps(testH, velicinys2, "Harmonics/Ifh_I_2fh_C", "Harmonics/Ifh_φI_2fh_C");
                    AddSupportProps(testH, velicinys2, "Harmonics/Ifh_I_3fh_C", "Harmonics/Ifh_φI_3fh_C");
                    AddSupportProps(testH, velicinys2, "Harmonics/Ifh_I_4fh_C", "Harmonics/Ifh_φI_4fh_C");

                    // The aggregator gets the measured-quantity list with the harmonic partners
                    // added, or null when the rows are copied into the generated type.
                    var ua = UniAgregate.Create(measName, agg, aggRoundTime, aggSync, aggAverage, virtSession ? null : velicinys2,
                                        arch.ArchNum,
                                        EEnergyAggType.AFind);
                    uint oldPer = 0, newPer = 0;
                    UniArchiveDefinition oldUad = null;
                    bool skipAdd = false;
                    do
                    {
                        row = iter.Current as UniArchiveBase;
                        if (row.uad != oldUad)
                        {
                            oldUad = row.uad;
                            if (virtSession)
                            {
                                propType = UniAgregate.CreateCopyRowType(row.GetType(), velicinys);
                                props2fields = FieldAcces.GetPropsToFieldsCopyDelegate(row.GetType(), propType, velicinys);
                            }
                        }

                        // The period is checked again only when it changes. Rows with a nonzero
                        // period shorter than agg go through the aggregator. For example, a 1000
                        // ms period with agg 10000 sets newPer to 10000, so a gap longer than
                        // 15000 ms breaks the line.
                        if (oldPer != row.Period)
                        {
                            oldPer = row.Period;
                            skipAdd = oldPer != 0 && oldPer < agg;
                            newPer = skipAdd ? agg : oldPer;
                        }

                        if (skipAdd)
                        {
                            if (virtSession)
                            {
                                // The virtual row is first copied into the generated type, because
                                // the aggregator works on that copy.
                                var newRow = (UniArchiveBase)Activator.CreateInstance(propType, s);
                                props2fields(row, newRow);
                                row = newRow;
                            }
                            // A null result means no aggregated row is ready yet. continue then
                            // jumps straight to MoveNext and leaves oldType and the disposal check
                            // unchanged.
                            row = ua.Add(row);
                            if (row == null)
                                continue;
                        }

                        nextType = row.GetType();

                        if (curs.TryGetValue(nextType, out lc))
                        {
                            firstTime = row.Time;
                            time = XDate.DateTimeToXLDate(firstTime.Value);
                            // A change of row type adds a type-change break. Otherwise a gap
                            // longer than 1.5 periods adds a normal break, so missing data shows
                            // as a gap and not as a joined line.
                            if (oldType != nextType)
                            {
                                foreach (var item in lc)
                                    item.AddBreakTypeChange(time);
                            }
                            else if ((firstTime.Value - lastTime).TotalMilliseconds > (1.5 * newPer))
                            {
                                foreach (var item in lc)
                                    item.AddBreak(time);
                            }

                            foreach (var item in lc)
                                item.AddVal(time, row);

                            lastTime = firstTime.Value;
                        }

                        // Reading stops early if the control is disposed in the middle of a load.
                        if (panel.IsDisposed)
                            break;
                        oldType = nextType;
                    } while (iter.MoveNext());

                    // A partly filled aggregate is still held after the loop. Unless the
                    // collection reports isLast, it is taken with GetLast and plotted with the
                    // same break rules.
                    if (skipAdd && !rows.isLast)
                    {
                        row = ua.GetLast();
                        if (row != null)
                        {
                            nextType = row.GetType();
                            if (curs.TryGetValue(nextType, out lc))
                            {
                                firstTime = row.Time;
                                time = XDate.DateTimeToXLDate(firstTime.Value);
                                if (oldType != nextType)
                                {
                                    foreach (var item in lc)
                                        item.AddBreakTypeChange(time);
                                }
                                else if ((firstTime.Value - lastTime).TotalMilliseconds > (1.5 * newPer))
                                {
                                    foreach (var item in lc)
                                        item.AddBreak(time);
                                }

                                foreach (var item in lc)
                                    item.AddVal(time, row);

                                lastTime = firstTime.Value;
                            }
                        }
                    }
                }
                else
                {
                    foreach (CurveItem Curve in Curves)
                    {
                        LineCreator.Create(Curve, curs, AggregateData && rows.Count > 1500 ? range : null, ref count);
                    }

                    do
                    {
                        row = iter.Current as UniArchiveBase;
                        nextType = row.GetType();

                        if (curs.TryGetValue(nextType, out lc))
                        {
                            firstTime = row.Time;
                            time = XDate.DateTimeToXLDate(firstTime.Value);
                            if (oldType != nextType)
                            {
                                foreach (var item in lc)
                                    item.AddBreakTypeChange(time);
                            }
                            else if ((firstTime.Value - lastTime).TotalMilliseconds > (1.5 * row.Period))
                            {
                                foreach (var item in lc)
                                    item.AddBreak(time);
                            }

                            foreach (var item in lc)
                                item.AddVal(time, row);

                            lastTime = firstTime.Value;
                        }

                        if (panel.IsDisposed)
                            break;
                        oldType = nextType;
                    } while (iter.MoveNext());
                }

                // zakončení
                if (lc != null)
                {
                    foreach (var item in lc)
                        item.AddBreak(time);
                }
                rows.Dispose();

                //Zvětšení posuvníku pokud data souhlasí
                ZvetseniPosuvnikuMinMax(Curves, arch);
                // The scrollbar is resized around the first row's time when Last is set, and
                // otherwise around the last plotted time.
                var last = Last ? rowTime : lastTime;
                ZmenseniPosuvniku(last, rows.Count, Last);
            }
        }

        private void ZvetseniPosuvnikuMinMax(CurveItem[] Curves, ArchDescriptionDB arch)
        {
            try
            {
                // Only Min/Max archives are checked here. Curves with collectionNum 19 and at
                // least one point move the range start to their earliest first point.
                if (arch.ArchNum == (byte)SmpArchiveTypes.MinMax)           //Max/Min archiv
                {
                    DateTime newMin = grInfo.minTime;
                    foreach (var item in Curves)
                    {
                        if (item.Tag is CurveData && (item.Tag as CurveData).collectionNum == 19 && item.Points != null && item.Points.Count > 0)
                        {
                            // The first point is taken as the curve's earliest time, since points
                            // are added in row order.
                            DateTime minCurveTime = XDate.XLDateToDateTime(item.Points[0].X);
                            if (minCurveTime < newMin)
                                newMin = minCurveTime;
                        }
                    }

                    // The same rule as for PQ events: the axis start and selection start move only
                    // if they sat at the old minimum, and then the scrollbar is updated.
                    if (newMin < grInfo.minTime)
                    {
                        if (XDate.XLDateToDateTime(this.ZedGraf.GraphPane.XAxis.Scale.Min) == grInfo.minTime)
                            this.ZedGraf.GraphPane.XAxis.Scale.Min = XDate.DateTimeToXLDate(newMin);
                        if (grInfo.minTime == grInfo.selMinTime)
                            grInfo.selMinTime = newMin;
                        grInfo.minTime = newMin;
                        Hscroll.setHScroll(grInfo.minTime, grInfo.maxTime, grInfo.selMinTime, grInfo.selMaxTime);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the time range is left as it was.
                log.Error("Error set minTime for Min/Max archive", ex);
            }
        }
        #endregion
        #endregion
    }
}
