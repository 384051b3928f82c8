/*
 * Turns archive rows into chart points for ZedGraph curves. LineCreator.Create reads the CurveData
 * in a curve's Tag and picks a creator: min/max, log, array, oscillogram array, status run,
 * boolean IO or plain numeric. It gives the curve a new point list and registers one creator for
 * each sub-property in a dictionary keyed by that property's base row type. Every creator of a
 * curve appends to the same list through AddVal, AddBreak and AddBreakTypeChange. PointCreate and
 * IOPointCreate build a curve's list another way, and PointCreate.Finish assigns it to the curve.
 */
#define ENVIS2_0
#define Stav
#define Matlab_Light
#define describtions
using QUADETOR.Types;

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml.Serialization;

using log4net;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Utils;
using DevExpress.Utils.Frames;
using DevExpress.Utils.Helpers;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Svg;
using DevExpress.Utils.Taskbar;
using DevExpress.Utils.Taskbar.Core;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Designer.Native;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Frames;
using DevExpress.XtraEditors.Frames.XtraPlotSettings;
using DevExpress.XtraFilterEditor;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Helpers;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Label;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;

using ENVIS.Model;
using ZedGraph;
using ResGraphics;
using QUADETOR.GUILib;
namespace ENVIS.Facade
{
  public partial class GrafN : DevExpress.XtraEditors.XtraUserControl
  {

    #region Data
    /// <summary>
    /// .NET "F" full date/time pattern, used by LogCreator to put a row's local time at the start
    /// of each log point's tag text.
    /// </summary>
    static String TimeFormat = "F";
    static DateTime TimeLimitMin = new DateTime(2000,1,1);
    static DateTime TimeLimitMax = new DateTime(2200,1,1);


    /// <summary>
    /// Built once when the type is initialized and shared by every GrafN instance as static fields.
    /// </summary>
    public static DevExpress.Utils.Svg.SvgImage svgShowPhase = GuiHelper.SvgFromBytes(Icons.show_phase);
    public static DevExpress.Utils.Svg.SvgImage svgShowSelected = GuiHelper.SvgFromBytes(Icons.show_selected);
    public static DevExpress.Utils.Svg.SvgImage svgShowName = GuiHelper.SvgFromBytes(Icons.show_name);
    public static DevExpress.Utils.Svg.SvgImage svgShowAxis = GuiHelper.SvgFromBytes(Icons.show_axis);
    public static DevExpress.Utils.Svg.SvgImage svgHidePhase = GuiHelper.SvgFromBytes(Icons.hide_phase);
    public static DevExpress.Utils.Svg.SvgImage svgHideSelected = GuiHelper.SvgFromBytes(Icons.hide_selected);
    public static DevExpress.Utils.Svg.SvgImage svgHideName = GuiHelper.SvgFromBytes(Icons.hide_name);
    public static DevExpress.Utils.Svg.SvgImage svgHideAxis = GuiHelper.SvgFromBytes(Icons.hide_axis);

    protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(GrafN));

    static Random r = new Random();
    public static readonly object OCur = new object();



    /// <summary>
    /// Describes one event quantity. prop stays null until SetProp resolves pName against a
    /// concrete row type.
    /// </summary>
    class EventInfo
        {
            public int ph, phC, typFiltr;
            public string Unit;
            public float Nom;
            public byte NomT;
            public string pName;
            public PropertyDescEx prop;

            public EventInfo(int ph, int phC, int typFiltr, string Unit, byte NomT, float Nom, string pName)
            {
                this.ph = ph;
                this.phC = phC;
                this.typFiltr = typFiltr;
                this.Unit = Unit;
                this.Nom = Nom;
                this.NomT = NomT;
                this.pName = pName;
            }

            /// <summary>
            /// The result depends on t, so the same EventInfo can resolve to different descriptors
            /// for different archive row types.
            /// </summary>
            public void SetProp(Type t)
            {
                prop = PropertyDescEx.GetByName2(pName, t);
            }

        }

        /// <summary>
        /// Base creator. It holds the property to read from each row and the point list it appends
        /// to, and turns each value into a float point with NegativeInfinity marking gaps.
        /// </summary>
        class LineCreator
        {

            public PropertyDescEx Prop;
            public FloatYArrayList Points;
            

            internal LineCreator()
            {

            }

            #region Pole pro CurveData

            /// <summary>
            /// The checks run in a fixed order and the first match returns: MinMax collection, then
            /// unit "LOG", then a float[] return type, then the Status group with user name Flow or
            /// Flags, then unit "IP", then string, then bool, and finally plain numeric. Reordering
            /// them changes which creator a curve gets. ID2 is passed by ref and goes up by 2 only
            /// for bool curves, so consecutive IO curves get different ByteYArrayList arguments.
            /// </summary>
            public static void Create(CurveItem curve,
            Dictionary<Type, List<LineCreator>> linD, DateRange dr, ref int ID2 )
            {
                // The Tag is cast with as and then dereferenced, so a curve whose Tag is not
                // CurveData throws NullReferenceException here.
                CurveData cd = curve.Tag as CurveData;
                if (cd.collectionNum == (int)QUADETOR.Structures.SMP.SmpArchiveTypes.MinMax)
                {
                    MMCreator.Create(curve, linD);
                    return;
                }
                if (cd.jednotka == "LOG")
                {
                    LogCreator.Create(curve, linD);
                    return;
                }
                Type retType = ((PropertyDescEx)cd.prop).GetReturnType();
                // Array quantities from the oscillogram and raw-data collections use the delayed
                // ArrayCreatorOsc. Any other collection uses ArrayCreator.
                if (retType == typeof(float[]))
                {
                    switch ((QUADETOR.Structures.SMP.SmpArchiveTypes)cd.collectionNum)
                    {
                        case QUADETOR.Structures.SMP.SmpArchiveTypes.PQOscilograms:
                        case QUADETOR.Structures.SMP.SmpArchiveTypes.RawData:
                            ArrayCreatorOsc.Create(curve, linD, dr);
                            break;
                        default:
                            ArrayCreator.Create(curve, linD, dr);
                            break;
                    }
                    return;
                }
                QUADETOR.Structures.QuantityDescriptAttribute quA = ((PropertyDescEx)cd.prop).QuantityAtribute;
                // Only the exact user names Flow and Flags are handled here. Other Status
                // quantities fall through to the IP, string, bool and numeric checks.
                if (quA.group == "Status")
                {
                    if (quA.userName == "Flow")
                    {
                        // The final float is the y argument given to the
                        // TextBrushDelegateArrayList constructor. Each status kind passes its own
                        // value.
                        StatusCreatorField<ulong>.Create(curve, linD, ENVIS.Model.UniArchiveBase.GetFlow,
                            QUADETOR.GUILib.GrafFunctions.Brushes.GetFlowBrush, 81.25f);
                        return;
                    }
                    if (quA.userName == "Flags")
                    {
                        StatusCreatorField<uint>.Create(curve, linD, ENVIS.Model.UniArchiveBase.GetFlags,
                            QUADETOR.GUILib.GrafFunctions.Brushes.GetFlagBrush, 78.75f);
                        return;
                    }
                }
                if (quA.unit == "IP")
                {
                    StatusCreatorField<uint>.Create(curve, linD, ENVIS.Model.UniArchiveBase.GetIP,
                        QUADETOR.GUILib.GrafFunctions.Brushes.GetIPBrush, 73.75f);
                    return;
                }
                if (retType == typeof(string))
                {
                    // String Flags whose group ends with "/Status" get the flag brush. Every other
                    // string quantity uses the generic string brush and a different y argument.
                    if ((quA.group != null) && (quA.group.EndsWith("/Status")) && (quA.userName == "Flags"))
                    {
                        StatusCreatorField<string>.Create(curve, linD, returnstring,
                            QUADETOR.GUILib.GrafFunctions.Brushes.GetFlagBrushStr, 78.75f);
                        return;
                    }

                    StatusCreatorField<string>.Create(curve, linD, returnstring,
                        QUADETOR.GUILib.GrafFunctions.Brushes.GetStringBrush, 71.25f);
                    return;
                }
                if (retType == typeof(bool))
                {
                    IOCreator.Create(curve, linD, ID2);
                    ID2 += 2;
                    return;
                }
                // With a DateRange, the list is an aggregating variant built with the range bounds
                // and 1000. With no range, it is a plain FloatYArrayList.
                FloatYArrayList Points = dr == null ? new FloatYArrayList() : new FloatYArrayListAgr(dr.DateMin, dr.DateMax, 1000);
                curve.Points = Points;
                // All sub-properties share one Points list, so rows of different archive types
                // append to the same curve.
                foreach (PropertyDescEx prop in cd.prop.Props)
                {
                    Type retType2 = prop.GetBaseType();
                    List<LineCreator> lin;
                    // The per-type creator list is created the first time a base type is seen and
                    // reused for later properties of that type.
                    if (!linD.TryGetValue(retType2, out lin))
                    {
                        lin = new List<LineCreator>();
                        linD.Add(retType2, lin);
                    }
                    lin.Add(new LineCreator()
                    {
                        Prop = prop,
                        Points = Points
                    });

                }

            }


            /// <summary>
            /// Identity converter for string status values, whose text needs no conversion.
            /// </summary>
            public static string returnstring(string ret)
            {
                return ret;
            }

            /// <summary>
            /// A null value becomes NegativeInfinity, the same marker AddBreak writes, so a missing
            /// value shows as a gap. A value that Convert.ToSingle cannot convert throws.
            /// </summary>
            public virtual void AddVal(double timeX, object row)
            {
                object oo = Prop.GetValue(row);
                float val = oo == null ? float.NegativeInfinity :
                  Convert.ToSingle(oo);
                Points.Add(timeX, val);
            }

            /// <summary>
            /// In the base class a break and a type change both just append a NegativeInfinity gap
            /// at timeX.
            /// </summary>
            public virtual void AddBreak(double timeX)
            {
                Points.Add(timeX, float.NegativeInfinity);
            }

            public virtual void AddBreakTypeChange(double timeX)
            {
                Points.Add(timeX, float.NegativeInfinity);
            }


            #endregion
        }

        /// <summary>
        /// Emits one labelled point for each log row whose group matches this creator's group. Rows
        /// of other groups are ignored, so each group's curve only shows its own entries.
        /// </summary>
        class LogCreator : LineCreator
        {
            /// <summary>
            /// Hides the inherited Points with a PointPairList so each point can carry its tag
            /// text.
            /// </summary>
            PointPairList Points;
            FieldInfo fi;
            int logGroup;

            public LogCreator(FieldInfo fi,
            string logGroup, PointPairList Points)
            {
                this.fi = fi;
                int i = 0;
                // velicina is parsed as a group index. A failed parse leaves 0, and a negative
                // index, a missing LogGroups array or an index at or past its length also fall
                // back to 0. For example, "7" with five groups becomes 0.
                int.TryParse(logGroup, out i);
                if (i < 0 || GrafFunctions.LogGroups == null || i >= GrafFunctions.LogGroups.Length)
                    i = 0;
                this.logGroup = i;
                this.Points = Points;
            }



            public override void AddVal(double timeX, object row)
            {

                // Unboxing to ushort needs the field to be exactly ushort, otherwise it throws
                // InvalidCastException.
                ushort log = (ushort)fi.GetValue(row);
                int type = LogGroup.GetGroupByType(log);
                if (type != logGroup)
                    return;
                string s = (row as UniArchiveBase).TimeLocal.ToString(TimeFormat) + "\t" + UniArchiveBase.GetLog(log);
                // The y value puts each group in its own band measured down from 100. Group 0 sits
                // at 100 - 0.5*LogDiv and group 1 at 100 - 1.5*LogDiv. The tag is the local time,
                // a tab and the log text.
                Points.Add(timeX, 100 - (type + 0.5f) * LogDiv, s);
            }

            public override void AddBreak(double timeX)
            {
                Points.Add(timeX, double.NegativeInfinity);
            }

            public override void AddBreakTypeChange(double timeX)
            {
                Points.Add(timeX, double.NegativeInfinity);
            }


            /// <summary>
            /// Looks up the log-code field as "Data_Type" and, if that is absent, as "Type" on each
            /// row type. All creators of the curve share one PointPairList.
            /// </summary>
            public static new void Create(CurveItem curve,
            Dictionary<Type, List<LineCreator>> linD)
            {
                CurveData cd = curve.Tag as CurveData;
                PointPairList Points = new PointPairList();
                curve.Points = Points;
                foreach (PropertyDescEx prop in cd.prop.Props)
                {
                    Type retType = prop.GetBaseType();
                    List<LineCreator> lin;
                    if (!linD.TryGetValue(retType, out lin))
                    {
                        lin = new List<LineCreator>();
                        linD.Add(retType, lin);
                    }
                    FieldInfo fi = retType.GetField("Data_Type");
                    if (fi == null)
                        fi = retType.GetField("Type");
                    lin.Add(new LogCreator(fi, cd.velicina, Points));
                }


            }


        }

        /// <summary>
        /// Spreads each row's float array evenly over the time since the previous row, so one row
        /// yields as many points as the array has elements.
        /// </summary>
        class ArrayCreator : LineCreator
        {

            /// <summary>
            /// 0 means no previous row since creation or the last break.
            /// </summary>
            double oldT = 0;

            public override void AddVal(double timeX, object row)
            {
                float[] mass = (float[])Prop.GetValue(row);
                int i, im = mass.Length;
                double dTms;
                // With no previous time, the array is laid over a fixed span that ends just before
                // timeX, with the first element at timeX minus that span. With four elements the
                // points sit at 0, 1/4, 1/2 and 3/4 of the span.
                if (oldT == 0)
                {
                    dTms = 2.3148148148148148148148148148148E-6 / im;
                oldT = timeX - 2.3148148148148148148148148148148E-6;
                }
                else
                    dTms = (timeX - oldT) / im;
                // Later rows are spread over (oldT, timeX). For example, oldT=10, timeX=11 and
                // four elements give x values of 10, 10.25, 10.5 and 10.75.
                for (i = 0; i < im; i++)
                {
                    Points.Add(oldT + i * dTms, mass[i]);
                }
                // This row's time becomes the start of the next row's interval.
                oldT = timeX;
            }

            public override void AddBreak(double timeX)
            {
                // Clearing oldT makes the next row use the fixed span instead of stretching across
                // the gap.
                oldT = 0;
                Points.Add(timeX, float.NegativeInfinity);
            }

            public override void AddBreakTypeChange(double timeX)
            {
                oldT = 0;
                Points.Add(timeX, float.NegativeInfinity);
            }


            public static new void Create(CurveItem curve,
            Dictionary<Type, List<LineCreator>> linD, DateRange dr)
            {
                CurveData cd = curve.Tag as CurveData;
                FloatYArrayList Points = dr == null ? new FloatYArrayList() : new FloatYArrayListAgr(dr.DateMin, dr.DateMax, 1000);
                curve.Points = Points;

                foreach (PropertyDescEx prop in cd.prop.Props)
                {
                    Type retType = prop.GetBaseType();
                    List<LineCreator> lin;
                    if (!linD.TryGetValue(retType, out lin))
                    {
                        lin = new List<LineCreator>();
                        linD.Add(retType, lin);
                    }
                    lin.Add(new ArrayCreator()
                    {
                        Prop = prop,
                        Points = Points
                    });

                }


            }
        }

        /// <summary>
        /// Holds each array back by one row. The stored array is drawn only when the next row, a
        /// break or a type change arrives, so its spacing can use the next known time. An array
        /// that is followed by none of these is not drawn.
        /// </summary>
        class ArrayCreatorOsc : LineCreator
        {

            uint oldPeriod;
            double oldT;
            float[] oldVal;

            public override void AddVal(double timeX, object row)
            {
                // The first row after creation or a break only stores its array, because no
                // spacing is known yet.
                if (oldVal != null)
                {
                    int i, im = oldVal.Length;
                    double dTms = (timeX - oldT) / im;
                    for (i = 0; i < im; i++)
                    {
                        Points.Add(oldT + i * dTms, oldVal[i]);
                    }
                }
                // The row's Period is kept for the break case, where there is no following row
                // time to spread the pending array over.
                oldPeriod = (row as UniArchiveBase).Period;
                oldVal = (float[])Prop.GetValue(row);
                oldT = timeX;
            }

            public override void AddBreak(double timeX)
            {
                if (oldVal != null)
                {
                    int i, im = oldVal.Length;
                    // At a break, the span is oldPeriod times milisecond, not the distance to the
                    // break time. This keeps the pending array from being stretched across the
                    // gap.
                    double dTms = oldPeriod * milisecond / im;
                    for (i = 0; i < im; i++)
                    {
                        Points.Add(oldT + i * dTms, oldVal[i]);
                    }
                    oldVal = null;
                }
                Points.Add(timeX, float.NegativeInfinity);
            }

            /// <summary>
            /// A type change spreads the pending array up to timeX, as AddVal does, and then adds
            /// the gap.
            /// </summary>
            public override void AddBreakTypeChange(double timeX)
            {
                if (oldVal != null)
                {
                    int i, im = oldVal.Length;
                    double dTms = (timeX - oldT) / im;
                    for (i = 0; i < im; i++)
                    {
                        Points.Add(oldT + i * dTms, oldVal[i]);
                    }
                    oldVal = null;
                }
                Points.Add(timeX, float.NegativeInfinity);
            }


            public static new void Create(CurveItem curve,
            Dictionary<Type, List<LineCreator>> linD, DateRange dr)
            {
                CurveData cd = curve.Tag as CurveData;
                FloatYArrayList Points = dr == null ? new FloatYArrayList() : new FloatYArrayListAgr(dr.DateMin, dr.DateMax, 1000);
                curve.Points = Points;

                foreach (PropertyDescEx prop in cd.prop.Props)
                {
                    Type retType = prop.GetBaseType();
                    List<LineCreator> lin;
                    if (!linD.TryGetValue(retType, out lin))
                    {
                        lin = new List<LineCreator>();
                        linD.Add(retType, lin);
                    }
                    lin.Add(new ArrayCreatorOsc()
                    {
                        Prop = prop,
                        Points = Points
                    });

                }


            }


        }

        /// <summary>
        /// Collapses consecutive equal values of one field into runs. Each run becomes a start
        /// point and an end point followed by a separator, and the value is read straight from a
        /// reflected field.
        /// </summary>
        class StatusCreatorField<T> : LineCreator
        {
            private TextBrushDelegateArrayList<T> Points;
            private FieldInfo fi;

            /// <summary>
            /// lastVal is the value of the open run, firstTime is its start and prevTime is the
            /// time of its most recent row.
            /// </summary>
            private T lastVal;
            private double firstTime, prevTime;
            private bool first;

            public StatusCreatorField(FieldInfo fi, TextBrushDelegateArrayList<T> Points)
            {
                this.Points = Points;
                this.fi = fi;
                first = true;
            }

            public override void AddVal(double timeX, object row)
            {
                // For value types the cast unboxes and needs the field to be exactly T. Create
                // only builds this creator after checking that.
                T r = (T)fi.GetValue(row);
                if (first)
                {
                    lastVal = r;
                    firstTime = timeX;
                    first = false;
                }
                else if (!object.Equals(r, lastVal))
                {
                    // A run whose value equals default(T) (0, or null for strings) is never drawn.
                    // For values 0,3,3,0 at t1..t4, the row at t4 emits (t2,3), (t3,3) and
                    // (-inf,default).
                    if (!object.Equals(lastVal, default(T)))
                    {
                        Points.Add(firstTime, lastVal);
                        Points.Add(prevTime, lastVal);
                        Points.Add(double.NegativeInfinity, default(T));
                    }
                    lastVal = r;
                    firstTime = timeX;
                }
                prevTime = timeX;
            }

            /// <summary>
            /// A break closes the open run at prevTime, ignoring timeX, and sets first so the next
            /// row starts a new run.
            /// </summary>
            public override void AddBreak(double timeX)
            {
                if (!object.Equals(lastVal, default(T)))
                {
                    Points.Add(firstTime, lastVal);
                    Points.Add(prevTime, lastVal);
                    Points.Add(double.NegativeInfinity, default(T));
                }
                first = true;
            }


            public override void AddBreakTypeChange(double timeX)
            {
                if (!object.Equals(lastVal, default(T)))
                {
                    Points.Add(firstTime, lastVal);
                    Points.Add(prevTime, lastVal);
                    Points.Add(double.NegativeInfinity, default(T));
                }
                first = true;
            }


            /// <summary>
            /// The field name is the main property name without a trailing "_C". For each
            /// sub-property, a field with that name and exactly type T is preferred. Otherwise a
            /// StatusCreatorProp is used if the property returns T, and if neither matches no
            /// creator is added, though the type key is still added to linD.
            /// </summary>
            public static new void Create(CurveItem curve,
            Dictionary<Type, List<LineCreator>> linD,
            TextBrushDelegateArrayList<T>.StringConverter strConverter,
            TextBrushDelegateArrayList<T>.GetBrush getBrush, float y)
            {
                CurveData cd = curve.Tag as CurveData;
                TextBrushDelegateArrayList<T> Points =
                    new TextBrushDelegateArrayList<T>(strConverter, getBrush, y);
                curve.Points = Points;
                string name = ((PropertyDescEx)cd.prop).GetName();
                // For example, "Flags_C" becomes "Flags".
                if (name.EndsWith("_C"))
                    name = name.Remove(name.Length - 2);
                foreach (PropertyDescEx prop in cd.prop.Props)
                {
                    Type type = prop.GetBaseType();
                    List<LineCreator> liC;
                    if (!linD.TryGetValue(type, out liC))
                    {
                        liC = new List<LineCreator>();
                        linD.Add(type, liC);
                    }
                    FieldInfo fi = type.GetField(name);
                    if ((fi != null) && (fi.FieldType == typeof(T)))
                    {
                        liC.Add(new StatusCreatorField<T>(fi, Points));
                        continue;
                    }
                    if (prop.GetReturnType() == typeof(T))
                    {
                        liC.Add(new StatusCreatorProp<T>(prop, Points));
                    }
                }

            }

        }

        /// <summary>
        /// Uses the same run-collapsing logic as StatusCreatorField, but reads the value through
        /// the PropertyDescEx instead of a reflected field.
        /// </summary>
        class StatusCreatorProp<T> : LineCreator
        {
            private TextBrushDelegateArrayList<T> Points;

            private T lastVal;
            private double firstTime, prevTime;
            private bool first;

            public StatusCreatorProp(PropertyDescEx prop, TextBrushDelegateArrayList<T> Points)
            {
                this.Points = Points;
                this.Prop = prop;
                first = true;
            }

            public override void AddVal(double timeX, object row)
            {
                // Create only builds this creator when GetReturnType() is exactly T, which keeps
                // the unboxing cast valid.
                T r = (T)Prop.GetValue(row);
                if (first)
                {
                    lastVal = r;
                    firstTime = timeX;
                    first = false;
                }
                else if (!object.Equals(r, lastVal))
                {
                    if (!object.Equals(lastVal, default(T)))
                    {
                        Points.Add(firstTime, lastVal);
                        Points.Add(prevTime, lastVal);
                        Points.Add(double.NegativeInfinity, default(T));
                    }
                    lastVal = r;
                    firstTime = timeX;
                }
                prevTime = timeX;
            }


            public override void AddBreak(double timeX)
            {
                if (!object.Equals(lastVal, default(T)))
                {
                    Points.Add(firstTime, lastVal);
                    Points.Add(prevTime, lastVal);
                    Points.Add(double.NegativeInfinity, default(T));
                }
                first = true;
            }

            public override void AddBreakTypeChange(double timeX)
            {
                if (!object.Equals(lastVal, default(T)))
                {
                    Points.Add(firstTime, lastVal);
                    Points.Add(prevTime, lastVal);
                    Points.Add(double.NegativeInfinity, default(T));
                }
                first = true;
            }


        }

        /// <summary>
        /// Plots booleans as bytes: 1 for true, 0 for false, and 255 as the break marker.
        /// </summary>
        class IOCreator : LineCreator
        {
            ByteYArrayList Points;

            public IOCreator(PropertyDescEx Prop, ByteYArrayList Points)
            {
                this.Prop = Prop;
                this.Points = Points;
            }


            public override void AddVal(double timeX, object row)
            {
                Points.Add(timeX, (byte)(((bool)Prop.GetValue(row)) ? 1 : 0));
            }

            public override void AddBreak(double timeX)
            {
                Points.Add(timeX, 255);
            }

            public override void AddBreakTypeChange(double timeX)
            {
                Points.Add(timeX, 255);
            }


            /// <summary>
            /// ID2 is taken by value here. The caller advances its own copy after this returns.
            /// </summary>
            public static new void Create(CurveItem curve,
            Dictionary<Type, List<LineCreator>> linD, int ID2)
            {
                CurveData cd = curve.Tag as CurveData;
                ByteYArrayList Points = new ByteYArrayList(ID2);
                curve.Points = Points;

                foreach (PropertyDescEx prop in cd.prop.Props)
                {
                    Type retType = prop.GetBaseType();
                    List<LineCreator> lin;
                    if (!linD.TryGetValue(retType, out lin))
                    {
                        lin = new List<LineCreator>();
                        linD.Add(retType, lin);
                    }
                    lin.Add(new IOCreator(prop, Points));
                }

            }

        }

        /// <summary>
        /// Draws min/max archive rows. Each row adds a short group of points: from the reset time,
        /// or a gap, to the time of the extreme, then to the row time, then a gap.
        /// </summary>
        class MMCreator : LineCreator
        {

            /// <summary>
            /// Tick count of 2000-01-01. The row's extreme time is stored as whole seconds counted
            /// from this instant.
            /// </summary>
            long y2k = new DateTime(2000, 1, 1, 0, 0, 0).Ticks;

            public FieldAcces.FieldGetDelegate<DateTime> getReset;
            public FieldAcces.FieldGetDelegate<uint> getMM;

            public override void AddVal(double timeX, object row)
            {
                float val = (float)Prop.GetValue(row);
                DateTime reset = getReset(row);
                uint mm = getMM(row);
                // mm seconds become ticks at 10,000,000 per second. For example, mm=60 gives
                // 2000-01-01 00:01:00 UTC, which is then converted to an XDate.
                double t2 = XDate.DateTimeToXLDate(new DateTime(((long)mm) * 10000000 + y2k, DateTimeKind.Utc));
                // A reset year before 2001 counts as no valid reset. A gap is written at t2 (or at
                // timeX when mm is 0) instead of a point at the reset time.
                if (reset.Year < 2001)
                    Points.Add((mm == 0) ? timeX : t2, float.NegativeInfinity);
                else
                    Points.Add(XDate.DateTimeToXLDate(reset), val);
                // mm of 0 means no extreme time is recorded, so a gap stands in for that point.
                if (mm == 0)
                    Points.Add(timeX, float.NegativeInfinity);
                else
                    Points.Add(t2, val);
                // Each row ends with its value at timeX and then a gap, so consecutive rows never
                // join. With a valid reset and a nonzero mm, the points are (reset,val), (t2,val),
                // (timeX,val) and (timeX,-inf).
                Points.Add(timeX, val);
                Points.Add(timeX, float.NegativeInfinity);
            }

            /// <summary>
            /// Breaks add nothing, because every row already ends with its own gap.
            /// </summary>
            public override void AddBreak(double timeX)
            {
            }

            public override void AddBreakTypeChange(double timeX)
            {
            }

            new public static void Create(CurveItem curve,
            Dictionary<Type, List<LineCreator>> linD)
            {
                CurveData cd = curve.Tag as CurveData;
                FloatYArrayList Points = new FloatYArrayList();
                curve.Points = Points;
                string name = cd.prop.Name;
                if (name.EndsWith("_C"))
                    name = name.Remove(name.Length - 2);
                // The extreme-time field is the base name plus ".Time". The reset field is chosen
                // below from the quantity's group.
                string mm = name + ".Time",
          res;

                QUADETOR.Structures.QuantityDescriptAttribute unita = ((PropertyDescEx)cd.prop).QuantityAtribute;
                switch (unita.group)
                {
                    // Groups PF, Pfh, Qfh, D, P, Q and S read the "Reset P" field. Any other group
                    // reads "Reset U".
                    case "PF":
                    case "Pfh":
                    case "Qfh":
                    case "D":
                    case "P":
                    case "Q":
                    case "S":
                        res = "Reset Times_Reset P";
                        break;
                    default:
                        res = "Reset Times_Reset U";
                        break;
                }
                foreach (PropertyDescEx prop in cd.prop.Props)
                {
                    Type type = prop.GetBaseType();
                    List<LineCreator> liC;
                    if (!linD.TryGetValue(type, out liC))
                    {
                        liC = new List<LineCreator>();
                        linD.Add(type, liC);
                    }
                    // A row type missing either field, or having either field with a type other
                    // than DateTime or uint, gets no creator, though its key stays in linD.
                    FieldInfo fiRes = type.GetField(res);
                    if (fiRes == null)
                        continue;
                    if (fiRes.FieldType != typeof(DateTime))
                        continue;
                    FieldInfo fiMM = type.GetField(mm);
                    if (fiMM == null)
                        continue;
                    if (fiMM.FieldType != typeof(uint))
                        continue;
                    liC.Add(new MMCreator()
                    {
                        Prop = prop,
                        getReset = FieldAcces.GetFieldGetDelegate<DateTime>(fiRes),
                        getMM = FieldAcces.GetFieldGetDelegate<uint>(fiMM),
                        Points = Points
                    });
                }

            }

        }

        #endregion

        #region PointCreator categora
        /// <summary>
        /// Builds a plain point list for a curve, or a percent-capable one for harmonic quantities.
        /// Finish assigns the list to the curve.
        /// </summary>
        class PointCreate
        {
            public bool TestSpaceFi, TestHarm;

            public double OldX = float.MinValue;
            public float OldY = float.NaN;

            public CurveItem curve;
            public FloatYArrayList Points;
            public PropertyDescEx Prop, Prop2;
            public string jednotka;

            public PointCreate(CurveItem curve, bool Percent)
            {
                CurveData cd = curve.Tag as CurveData;
                // True for units containing "°" that are not "°C", so an angle unit counts and a
                // Celsius unit does not.
                this.TestSpaceFi =
                    cd.jednotka.Contains("°") && !cd.jednotka.Contains("°C");
                this.curve = curve;
                this.jednotka = cd.jednotka;
                // The property is resolved by the velicina name against the archive type that the
                // collection number and DB identity describe.
                ENVIS.Model.ArchDescriptionDB ArchDescription = ENVIS.Model.ArchDescriptionDB.CreateArchiveDescription((byte)cd.collectionNum, cd.measName.identifyDB);
                this.Prop = PropertyDescEx.GetByName(cd.velicina, ArchDescription.archType);
                TestHarm = cd.velicina.Contains("Harm");
                // The percent list is used only when velicina and the unit both contain "Harm",
                // the unit lacks "%" and the unit is not an angle.
                if (TestHarm && !TestSpaceFi &&
                  cd.jednotka.Contains("Harm") && !cd.jednotka.Contains("%"))
                {
                    this.Points = new FloatYArrayListPercent(
                      new List<double>(1024), new List<float>(1024), new List<float>(1024), Percent);
                    PropertyDescExFloatArray2 p = Prop as PropertyDescExFloatArray2;
                    if (p != null)
                    {
                        // The name before '[' with "Inter" removed. For example, "InterHarmU[3]"
                        // gives "HarmU". Prop2 keeps p's class and is built with p.i1 and 0.
                        String nam = cd.velicina.Split('[')[0];
                        nam = nam.Replace("Inter", "");
                        Prop2 = p is PropertyDescExIHarm ?
                          new PropertyDescExIHarm(nam, ArchDescription.archType, p.i1, 0) :
                          new PropertyDescExFloatArray2(nam, ArchDescription.archType, p.i1, 0);
                    }
                }
                else
                    this.Points = new FloatYArrayList(new List<double>(1024), new List<float>(1024));
            }

            /// <summary>
            /// Returns IOPointCreate for unit "IO", PointCreate for any other CurveData, and null
            /// when the Tag is not CurveData. Percent only reaches PointCreate; IO curves always
            /// pass false to the base.
            /// </summary>
            public static PointCreate GetCurveInfo(CurveItem curve, bool prev,
              ref List<CurveData> CurveDataIO, bool Percent, bool desc)
            {
                if (curve.Tag is CurveData)
                    if ((curve.Tag as CurveData).jednotka == "IO")
                        return new IOPointCreate(prev, curve, ref CurveDataIO, desc);
                    else
                        return new PointCreate(curve, Percent);
                return null;
            }


            /// <summary>
            /// Assigns the list held in PointCreate.Points to the curve.
            /// </summary>
            public virtual void Finish()
            {
                curve.Points = Points;
            }

        }

        partial class IOPointCreate : PointCreate
        {
            bool Prev, desc, NoCheckPF;
            bool LabelVis;
            int index;
            bool B, OldB;
            double xx;
            int val, valO;
            object objekt, tmp;
            string str = "", OldStr = "";
            /// <summary>
            /// Hides the base FloatYArrayList with a PointPairList so points can carry label
            /// strings.
            /// </summary>
            public new PointPairList Points = new PointPairList();

            /// <summary>
            /// The base constructor runs first and resolves Prop, which the name checks below rely
            /// on. LabelVis is true when the curve's label text is not empty.
            /// </summary>
            public IOPointCreate(bool Prev, CurveItem curve,
              ref List<CurveData> CurveDataIO, bool desc)
              : base(curve, false)
            {
                CurveData cd = curve.Tag as CurveData;
                this.Prev = Prev;
                this.desc = desc;
                index = 1;
                LabelVis = curve.Label.Text != "";
                string name = Prop.GetName();
                NoCheckPF = name.EndsWith("flagPF");
                // For string properties, the last character of the name is dropped and the rest is
                // resolved as Prop2 against the same archive type.
                if (Prop.GetReturnType() == typeof(string))
                {
                    name = name.Remove(name.Length - 1);
                    ENVIS.Model.ArchDescriptionDB ArchDescription = ENVIS.Model.ArchDescriptionDB.CreateArchiveDescription((byte)cd.collectionNum, cd.measName.identifyDB);
                    Prop2 = PropertyDescEx.GetByName(name, ArchDescription.archType);
                }

                // index comes from FindPosition, which can change the shared CurveDataIO list
                // passed by ref. The list then starts with a point at x 0 and y index, followed by
                // a NaN point.
                index = FindPosition(cd, ref CurveDataIO);
                Points.Add(0, index, "");
                Points.Add(0, double.NaN, "");
            }


        }
    }
    #endregion
}
