/*
 * Turns archived measurement records into ZedGraph point lists for the graph control. One routine
 * plots power-quality events in one of two ways: as CBEMA duration-versus-relative-value points,
 * or as time segments. It switches the nominal voltage and current whenever the configuration in
 * force changes. Another walks generic archive rows and feeds each curve's PointCreate helper,
 * inserting NaN breaks where IsSpace or a sudden growth in spacing finds a gap. The JALTARO path
 * sorts curves so those sharing a record and collection reuse one XPO collection, infers a
 * sampling step and bins cumulative values into interval bars. Afterwards the ZmenseniPosuvniku
 * overloads narrow the selected time window when a query hit its row limit, and refresh the
 * horizontal scrollbar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Utils;
using ZedGraph;

using PropertyDescEx=QUADETOR.Types.PropertyDescEx;
using Session=DevExpress.Xpo.Session;

using ENVIS.Business;
using System.Linq;

namespace ENVIS.Facade
{
    public partial class GrafN : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Plots the event records reached through colE onto Curves. colE must already sit on its
        /// first record, because the do-while reads Current before it calls MoveNext. fTime
        /// receives the earliest event start in UTC and lTime the Time of the last record read.
        /// </summary>
        private void NactiBodyCBEMAUni(IEnumerator<QuadetorStructure> colE, CurveItem[] Curves, ref DateTime fTime, ref DateTime lTime, SmpMeasNameDB rec)
        {
            // An XPO Session is passed only when the field session is one; otherwise the store's
            // default session is used. The switching logic below treats confs as ascending by
            // key.Time.
            IList<UniConfig> confs = DS.DataStore.GetConfs(rec, null, (session == null ? DS.DefaultSession : session) as Session);
            EventInfo ev;
            // Both stay 0 when no configuration exists, so tooltips then carry no relative value.
            float Unom = 0;
            float Inom = 0;
            DateTime stopConf = DateTime.MaxValue;
            int i, cnt = confs.Count;
            // Count of configurations passed, starting at 1: confs[conf - 1] is the one in force
            // and stopConf is when it stops applying.
            int conf = 1;
            if (cnt > 0) {
                UniversalConfigs cfg = new UniversalConfigs();
                cfg.SetConfigDescription(new ByteArray(confs[0].Description.Data));
                cfg.SetConfigData(new ByteArray(confs[0].Data.Data));
                int confIC;
                // Unom and Inom come from the Install section divided by 100, so a stored 23000
                // gives 230. Unom is further multiplied by √3 (1.7320508) when cType is 3 or 4,
                // and cType defaults to 5 when absent.
                confIC = confIC = cfg.GetConfIC("Install");
                Unom = cfg.GetValue<float>(confIC, "Unom", 0) / 100f;
                byte cType = cfg.GetValue<byte>(confIC, "cType", 5);
                if (cType == 3 || cType == 4) {
                    Unom *= 1.7320508f;
                }
                Inom = cfg.GetValue<float>(confIC, "Inom", 0) / 100f;
                // With a second configuration, the first applies only up to that configuration's
                // time.
                if (cnt > 1) {
                    stopConf = confs[1].key.Time;
                }
            }
            // Reset so the minimum over event starts can be taken below; it stays MaxValue when no
            // record matches any curve.
            fTime = DateTime.MaxValue;
            i = Curves.Length;
            PointPairList[] list = new PointPairList[i];
            EventInfo[] eventInfo = new EventInfo[i];
            for (int j = 0; j < i; j++) {
                list[j] = new PointPairList();
                CurveData data = Curves[j].Tag as CurveData;
                switch (data.velicina) {
                    case "U1res":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH1, EvPhaseMask.Ph1Pos, EvType.Res, "V", NominalValue.U, Unom, data.prop.Name);
                        break;
                    case "U2res":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH2, EvPhaseMask.Ph2Pos, EvType.Res, "V", NominalValue.U, Unom, data.prop.Name);
                        break;
                    case "U3res":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH3, EvPhaseMask.Ph3Pos, EvType.Res, "V", NominalValue.U, Unom, data.prop.Name);
                        break;
                    case "3Ures":
                        eventInfo[j] = new EventInfo(EvPhaseMask.ALLPHASE, EvPhaseMask.Ph123Pos, EvType.Res, "V", NominalValue.U, Unom, data.prop.Name);
                        break;
                    case "U1int":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH1, EvPhaseMask.Ph1Pos, EvType.Intr, "V", NominalValue.U, Unom, data.prop.Name);
                        break;
                    case "U2int":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH2, EvPhaseMask.Ph2Pos, EvType.Intr, "V", NominalValue.U, Unom, data.prop.Name);
                        break;
                    case "U3int":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH3, EvPhaseMask.Ph3Pos, EvType.Intr, "V", NominalValue.U, Unom, data.prop.Name);
                        break;
                    case "3Uint":
                        eventInfo[j] = new EventInfo(EvPhaseMask.ALLPHASE, EvPhaseMask.Ph123Pos, EvType.Intr, "V", NominalValue.U, Unom, data.prop.Name);
                        break;
                    case "U1swell":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH1, EvPhaseMask.Ph1Pos, EvType.Swell, "V", NominalValue.U, Unom, data.prop.Name);
                        break;
                    case "U2swell":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH2, EvPhaseMask.Ph2Pos, EvType.Swell, "V", NominalValue.U, Unom, data.prop.Name);
                        break;
                    case "U3swell":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH3, EvPhaseMask.Ph3Pos, EvType.Swell, "V", NominalValue.U, Unom, data.prop.Name);
                        break;
                    case "3Uswell":
                        eventInfo[j] = new EventInfo(EvPhaseMask.ALLPHASE, EvPhaseMask.Ph123Pos, EvType.Swell, "V", NominalValue.U, Unom, data.prop.Name);
                        break;
                    case "I1max":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH1, EvPhaseMask.Ph1Pos, EvType.Imax, "A", NominalValue.I, Inom, data.prop.Name);
                        break;
                    case "I2max":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH2, EvPhaseMask.Ph2Pos, EvType.Imax, "A", NominalValue.I, Inom, data.prop.Name);
                        break;
                    case "I3max":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH3, EvPhaseMask.Ph3Pos, EvType.Imax, "A", NominalValue.I, Inom, data.prop.Name);
                        break;
                    case "3Imax":
                        eventInfo[j] = new EventInfo(EvPhaseMask.ALLPHASE, EvPhaseMask.Ph123Pos, EvType.Imax, "A", NominalValue.I, Inom, data.prop.Name);
                        break;
                    case "U1RCS":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH1, EvPhaseMask.Ph1Pos, EvType.RVCS, "V", NominalValue.None, 0, data.prop.Name);
                        break;
                    case "U2RCS":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH2, EvPhaseMask.Ph2Pos, EvType.RVCS, "V", NominalValue.None, 0, data.prop.Name);
                        break;
                    case "U3RCS":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH3, EvPhaseMask.Ph3Pos, EvType.RVCS, "V", NominalValue.None, 0, data.prop.Name);
                        break;
                    case "3URCS":
                        eventInfo[j] = new EventInfo(EvPhaseMask.ALLPHASE, EvPhaseMask.Ph123Pos, EvType.RVCS, "V", NominalValue.None, 0, data.prop.Name);
                        break;
                    // The ss and max variants map to the same DUpPP event on the same phase; they
                    // differ only in the property data.prop names.
                    case "ΔU1ss":
                    case "ΔU1max":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH1, EvPhaseMask.Ph1Pos, EvType.DUpPP, "V", NominalValue.None, 0, data.prop.Name);
                        break;
                    case "ΔU2ss":
                    case "ΔU2max":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH2, EvPhaseMask.Ph2Pos, EvType.DUpPP, "V", NominalValue.None, 0, data.prop.Name);
                        break;
                    case "ΔU3ss":
                    case "ΔU3max":
                        eventInfo[j] = new EventInfo(EvPhaseMask.PH3, EvPhaseMask.Ph3Pos, EvType.DUpPP, "V", NominalValue.None, 0, data.prop.Name);
                        break;
                    case "Δ3Uss":
                    case "Δ3Umax":
                        eventInfo[j] = new EventInfo(EvPhaseMask.ALLPHASE, EvPhaseMask.Ph123Pos, EvType.DUpPP, "V", NominalValue.None, 0, data.prop.Name);
                        break;
                }
            }
            // Reflection handles are cached per runtime archive type and rebuilt only when the
            // current record's type differs from prevCol.
            Type prevCol = null;
            Type col;
            FieldAcces.FieldGetDelegate<byte> evPhaseFunc = null;
            FieldAcces.FieldGetDelegate<byte> evTypeFunc = null;
            PropertyDescEx propEventTime = null;
            string tip = null;
            DateTime ttime = DateTime.MinValue;
            DateTime stime = DateTime.MinValue;
            DateTime rTime = DateTime.MinValue;
            float val = 0;
            double OldX, X, upd;
            bool isCbemaChart = grInfo.GraphType == GrafInfo.GR_TYPE.CBEMA;
            do {
                var arch = (colE.Current as UniArchiveBase);
                col = arch.GetType();
                if (col != prevCol) {
                    for (int j = 0; j < i; j++) {
                        eventInfo[j].SetProp(col);
                    }
                    // The event start is read through a property looked up by the names
                    // "Time_Start Time_C"; Type and Phase are read as bytes through field
                    // delegates.
                    propEventTime = PropertyDescEx.GetByName2("Time_Start Time_C", col);
                    evTypeFunc = FieldAcces.GetFieldGetDelegate<byte>(col.GetField("Type"));
                    evPhaseFunc = FieldAcces.GetFieldGetDelegate<byte>(col.GetField("Phase"));
                    prevCol = col;
                }
                // Typ holds the Phase field and Typ2 the Type field.
                byte Typ = evPhaseFunc((QuadetorStructure)arch);
                byte Typ2 = evTypeFunc((QuadetorStructure)arch);
                rTime = arch.Time;
                // The record time has passed the end of the configuration in force, so conf steps
                // until a later configuration's time is at or after rTime. With configs at T0, T1,
                // T2 and rTime between T1 and T2, conf becomes 2, stopConf becomes T2 and confs[1]
                // is loaded. With rTime past T2, conf reaches cnt, stopConf becomes MaxValue and
                // confs[2] is loaded.
                if (rTime > stopConf) {
                    conf++;
                    for (; conf < cnt; conf++) {
                        stopConf = confs[conf].key.Time;
                        if (rTime <= stopConf) break;
                    }
                    if (conf == cnt) {
                        stopConf = DateTime.MaxValue;
                    }
                    UniversalConfigs cfg = new UniversalConfigs();
                    cfg.SetConfigDescription(new ByteArray(confs[conf - 1].Description.Data));
                    cfg.SetConfigData(new ByteArray(confs[conf - 1].Data.Data));
                    int confIC;
                    confIC = confIC = cfg.GetConfIC("Install");
                    Unom = cfg.GetValue<float>(confIC, "Unom", 0) / 100f;
                    byte cType = cfg.GetValue<byte>(confIC, "cType", 5);
                    if (cType == 3 || cType == 4) {
                        Unom *= 1.7320508f;
                    }
                    Inom = cfg.GetValue<float>(confIC, "Inom", 0) / 100f;
                    // Only curves that use a nominal value are updated; NominalValue.None keeps 0.
                    for (int j = 0; j < i; j++) {
                        switch (eventInfo[j].NomT) {
                            case NominalValue.U: eventInfo[j].Nom = Unom; break;
                            case NominalValue.I: eventInfo[j].Nom = Inom; break;
                        }
                    }
                }
                // A record with any ALLPHASE bit set feeds every curve whose phase mask shares a
                // bit with it. One multi-phase event can therefore appear on several per-phase
                // curves and on the all-phase curve. Other records must equal a curve's phase code
                // exactly.
                if ((Typ & EvPhaseMask.ALLPHASE) != 0) {
                    for (int j = 0; j < i; j++) {
                        ev = eventInfo[j];
                        if ((Typ & ev.ph) != 0 && Typ2 == ev.typFiltr) {
                            // Duration is the record Time minus the start converted to UTC, and
                            // fTime tracks the earliest start seen.
                            ttime = (DateTime)propEventTime.GetValue(arch);
                            stime = ttime.ToUniversalTime();
                            if (stime < fTime) fTime = stime;
                            val = (float)ev.prop.GetValue(arch);
                            TimeSpan ct = arch.Time - ttime.ToUniversalTime();
                            // Tooltip lines are event type with phase, start time in full format,
                            // duration, and value with unit. When a nominal value is known, val /
                            // Nom is appended in parentheses before a percent sign.
                            if (ev.Nom == 0) {
                                tip = string.Format("{0} ({1})\n{2}\n{3}\n{4}{5}", ENVIS.Model.UniArchiveBase.GetVEType(Typ2), ENVIS.Model.UniArchiveBase.GetPhase(Typ), ttime.ToString("F"), QUADETORConvert.TimeSpanToString(ct), QUADETORConvert.DoubleToString(val,GridFunctions.Digits), ev.Unit);
                            } else {
                                tip = string.Format("{0} ({1})\n{2}\n{3}\n{4}{6}({5}%)", ENVIS.Model.UniArchiveBase.GetVEType(Typ2), ENVIS.Model.UniArchiveBase.GetPhase(Typ), ttime.ToString("F"), QUADETORConvert.TimeSpanToString(ct), QUADETORConvert.DoubleToString(val, GridFunctions.Digits), QUADETORConvert.DoubleToString(val / ev.Nom, GridFunctions.Digits), ev.Unit);
                            }
                            // X is the record time and OldX the event start, both as XL dates for
                            // the time-axis segments.
                            X = XDate.DateTimeToXLDate(rTime);
                            OldX = XDate.DateTimeToXLDate(stime);
                            // The CBEMA chart plots duration in seconds against value relative to
                            // nominal. When Nom is 0 the ratio is infinite or NaN. Otherwise each
                            // event is a horizontal segment from start to end, followed by a NaN
                            // point so segments are not joined.
                            if (isCbemaChart) {
                                upd = ct.TotalSeconds;
                                // max is a field of the control; it tracks the largest duration
                                // and the largest raw value, not the relative one that is plotted.
                                if (upd > max.X) max.X = upd;
                                if (val > max.Y) max.Y = val;
                                list[j].Add(upd, val / ev.Nom, tip);
                            } else {
                                list[j].Add((double)OldX, (double)val, tip);
                                list[j].Add((double)X, (double)val, tip); // přerušovaná čára bez převisů
                                list[j].Add((double)X, double.NaN, null);
                            }
                        }
                    }
                } else {
                    // Same plotting as the branch above, but with exact phase-code matching.
                    for (int j = 0; j < i; j++) {
                        ev = eventInfo[j];
                        if (Typ == ev.phC && Typ2 == ev.typFiltr) {
                            ttime = (DateTime)propEventTime.GetValue(arch);
                            stime = ttime.ToUniversalTime();
                            if (stime < fTime) fTime = stime;
                            val = (float)ev.prop.GetValue(arch);
                            TimeSpan ct = arch.Time - ttime.ToUniversalTime();
                            if (ev.Nom == 0) {
                                tip = string.Format("{0} ({1})\n{2}\n{3}\n{4}{5}", ENVIS.Model.UniArchiveBase.GetVEType(Typ2), ENVIS.Model.UniArchiveBase.GetPhase(Typ), ttime.ToString("F"), QUADETORConvert.TimeSpanToString(ct), QUADETORConvert.DoubleToString(val, GridFunctions.Digits), ev.Unit);
                            } else {
                                tip = string.Format("{0} ({1})\n{2}\n{3}\n{4}{6}({5}%)", ENVIS.Model.UniArchiveBase.GetVEType(Typ2), ENVIS.Model.UniArchiveBase.GetPhase(Typ), ttime.ToString("F"), QUADETORConvert.TimeSpanToString(ct), QUADETORConvert.DoubleToString(val, GridFunctions.Digits), QUADETORConvert.DoubleToString(val / ev.Nom, GridFunctions.Digits), ev.Unit);
                            }
                            X = XDate.DateTimeToXLDate(rTime);
                            OldX = XDate.DateTimeToXLDate(stime);
                            if (isCbemaChart) {
                                upd = ct.TotalSeconds;
                                if (upd > max.X) max.X = upd;
                                if (val > max.Y) max.Y = val;
                                list[j].Add(upd, val / ev.Nom, tip);
                            } else {
                                list[j].Add((double)OldX, (double)val, tip);
                                list[j].Add((double)X, (double)val, tip); // přerušovaná čára bez převisů
                                list[j].Add((double)X, double.NaN, null);
                            }
                        }
                    }
                }
            } while (colE.MoveNext());
            // rTime is the last record's Time as read, whereas fTime went through ToUniversalTime.
            lTime = rTime;
            for (int j = 0; j < i; j++) {
                Curves[j].Points = list[j];
            }
        }
        


        /// <summary>
        /// Fills curves from the archive rows of measName within the selected window. Each curve
        /// becomes a PointCreate helper, and rows are walked once, each helper receiving the value
        /// read through its Prop. NaN points are inserted at gaps and, for records with an end
        /// time, an extra point is added at that end.
        /// </summary>
        private void NactiBodyMain(CurveItem[] Curves, object session, ArchDescriptionDB arch, SmpMeasNameDB measName, bool Last)
        {

            DateTime eTime, drStTime = grInfo.selMinTime;
            eTime = drStTime.AddMilliseconds(-4L);
            RowCollection objectRows =  DS.GetRows(measName, arch, new DateRange(eTime, grInfo.selMaxTime), session, GraphRow, !zoomedData, Last, false);
            bool Descending = objectRows.Descending;
            // Member accessor for key.Time on the archive class, resolved through the field
            // session when it is an XPO Session, else through Session.DefaultSession.
            XPMemberInfo time = (session is Session && session != null ? session as Session : Session.DefaultSession).GetClassInfo(arch.archType).GetMember("key.Time");
            // Only records derived from SmpSimonMainDBBase have an endTime, and it is plotted only
            // when the data is not zoomed.
            bool hasEndtime = arch.archType.IsSubclassOf(typeof(SmpSimonMainDBBase));
            bool isNotComplet = hasEndtime && !zoomedData;
            List<PointCreate> wrapper = new List<PointCreate>();
            foreach (ZedGraph.CurveItem curve in Curves) {
                // GetCurveInfo may return null for a curve, which is then left untouched. With no
                // helper at all, nothing is loaded and the scrollbar is not updated.
                PointCreate Pc = PointCreate.GetCurveInfo(curve, isNotComplet, ref curveDataIO, this.Percent, Descending);
                if (Pc != null) wrapper.Add(Pc);
            }
            if (wrapper.Count == 0) {
                return;
            }
            DateTime dateTime = grInfo.selMinTime;
            double EndDate = -1;
            float val = 0;
            float val2 = 0;
            QuadetorStructure oldArch = null;
            // XL date of the invalid-time marker. EndDate must exceed it before an end point is
            // plotted, and EndDate starts at -1, so rows without end times never add one.
            double minX = XDate.DateTimeToXLDate(QUADETORTime.QuadetorInvalidTime);
            // Last non-gap spacing between rows in XL-date days; MaxValue means no baseline yet.
            double spaceduration = Double.MaxValue;
            double oldDate = 0;
            object obj;
            var enu = objectRows.GetEnumerator();
            bool hasNext = enu.MoveNext();
            var current = enu.Current;
            // Time of the first row, kept for the scrollbar update when Last is set and rows come
            // in ascending order.
            obj = time.GetValue(current);
            DateTime oldDate2 = (obj is DateTime) ? (DateTime)obj : DateTime.MinValue;

            if (hasNext) {
                do {
                    current = enu.Current;
                    if (panel.IsDisposed) return;
                    obj = time.GetValue(current);
                    if (obj is DateTime) {
                        dateTime = (DateTime)obj;
                        double ActDate = XDate.DateTimeToXLDate(dateTime);
                        // Spacing from the previous row, measured from its start or, when end
                        // times are used, from its end. It is taken as an absolute value so either
                        // row order works.
                        double duration = oldDate > ActDate ? oldDate - ActDate : ActDate - oldDate;
                        if (isNotComplet) {
                            EndDate = XDate.DateTimeToXLDate(((SmpSimonMainDBBase)current).endTime);
                            oldDate = EndDate;
                        } else {
                            oldDate = ActDate;
                        }

                        // Arguments are swapped for descending rows so IsSpace always receives the
                        // earlier record first.
                        bool SpaceFlag = Descending ? IsSpace(current, oldArch) : IsSpace(oldArch, current);
                        // A spacing more than ten times the last normal one also counts as a gap:
                        // with rows every 1 min, a 12 min step gives 12*0.1 = 1.2 > 1. After a gap
                        // the baseline resets to MaxValue, so the next step cannot trip this rule
                        // and, if positive, becomes the new baseline.
                        SpaceFlag = SpaceFlag || (duration * 0.1 > spaceduration);
                        
                        if (SpaceFlag) {
                            spaceduration = Double.MaxValue;
                        } else if (duration > 0) {
                            spaceduration = duration;
                        }

                        foreach (var item in wrapper) {
                            // IOPointCreate helpers read the row and add their points themselves.
                            if (item is IOPointCreate) {
                                (item as IOPointCreate).ComputePoint(current, ActDate, oldDate, SpaceFlag);
                                continue;
                            }
                            obj = item.Prop.GetValue(current);
                            // Values are normalised to float: UInt32.MaxValue and null become NaN,
                            // and other types go through Convert.ToSingle.
                            if (obj is float) {
                                val = (float)obj;
                            } else if (obj is UInt32) {
                                UInt32 int32 = (UInt32)obj;
                                val = (int32 == UInt32.MaxValue) ? float.NaN : int32;
                            } else if (obj is CosVal) {
                                // A CosVal flagged isL with a finite value is moved outside ±1, so
                                // 0.9 becomes 1.1 and -0.9 becomes -1.1; unflagged values are kept
                                // as they are.
                                CosVal cm = (CosVal)obj;
                                val = cm.Val;
                                if (cm.isL && !QUADETOR.Types.QUADETORConvert.IsNaNorInfinity(val)) {
                                    val = (val > 0) ? 2 - val : (-2 - val);
                                }
                            } else {
                                val = (obj == null)?float.NaN:Convert.ToSingle(obj);
                            }
                            // A NaN point at the row's own x breaks the line before the new value,
                            // either for a detected gap or for a jump reported by IsSpaceFi.
                            if (SpaceFlag || (item.TestSpaceFi && IsSpaceFi(val, ref item.OldY))) {
                                item.Points.Add(ActDate, float.NaN);
                            }
                            // These curves skip zero or non-finite values unless at least 1/96000
                            // day (about 0.9 s) has passed since their last added point. val2 is
                            // the secondary value from Prop2 and keeps its earlier value when
                            // Prop2 is not read.
                            if (item.TestHarm) {
                                if (val != 0 && !float.IsNaN(val) && !float.IsInfinity(val) || Math.Abs(ActDate - item.OldX) >= (1.0 / 96000)) {
                                    if (item.Prop2 != null && !item.TestSpaceFi) {
                                        val2 = Convert.ToSingle(item.Prop2.GetValue(current));
                                    }
                                    item.Points.Add(ActDate, val, val2);
                                    if (ActDate != EndDate && EndDate > minX) {
                                        item.Points.Add(EndDate, val, val2);
                                    }
                                    item.OldX = ActDate;
                                }
                            } else if (Descending) {
                                if (ActDate != EndDate && EndDate > minX) {
                                    item.Points.Add(EndDate, val);
                                }
                                item.Points.Add(ActDate, val);
                            } else {
                                item.Points.Add(ActDate, val);
                                if (ActDate != EndDate && EndDate > minX) {
                                    item.Points.Add(EndDate, val);
                                }
                            }
                        }
                        oldArch = current;
                    }
                } while (enu.MoveNext());
            }

            // Finish lets each helper complete its point list once all rows are read.
            foreach (var item in wrapper) {
                item.Finish();
            }

            // With Last and ascending rows the first row's time is used; otherwise the time of the
            // last row read is used.
            ZmenseniPosuvniku(Last && Descending == false ? oldDate2 : dateTime, objectRows.Count, Last);
            objectRows.Dispose();
        }

        /// <summary>
        /// Builds the point list of one log group. Each log record becomes a horizontal segment at
        /// the middle of its group's band, from key.Time to key.endTime, followed by a NaN point so
        /// records stay separate. Returns null when Data is null.
        /// </summary>
        private PointPairList NactiBodyLog(CurveData Data, XPBaseCollection xPcol)
        {
            if (Data == null) return null;
            PointPairList list = new PointPairList();
            int group = GetLogIndex(Data.velicina);
            // The collection's Filter is replaced by the group's criteria and remains set after
            // this call.
            xPcol.Filter = GrafFunctions.LogGroups[group].criteria;

            foreach (SmpArchiveLogDB rec in xPcol) {
                double X = XDate.DateTimeToXLDate(rec.key.Time);
                double Xend = XDate.DateTimeToXLDate(rec.key.endTime);
                // Y is the band centre counted down from 100: with LogDiv 10 and group 2, y = 100
                // - 2.5*10 = 75.
                list.Add(X, (100 - ((group + 0.5) * LogDiv)), rec.ToString());
                if (X != Xend) {
                    list.Add(Xend, (100 - ((group + 0.5) * LogDiv)), rec.ToString());
                }
                list.Add((double)Xend, double.NaN, null);
            }
            return list;
        }

        /// <summary>
        /// Orders curves by record id, then by collection number. Curves reading the same
        /// collection thus become adjacent, and JALTAROReload opens one collection per run of equal
        /// keys.
        /// </summary>
        private int CurveComparebyRecordAndArchive(CurveItem a, CurveItem b)
        {
            CurveData cdA = (a.Tag as CurveData);
            CurveData cdB = (b.Tag as CurveData);
            int result = cdA.measName.Id.CompareTo(cdB.measName.Id);
            if (result == 0) {
                result = cdA.collectionNum.CompareTo(cdB.collectionNum);
            }
            return result;
        }

        /// <summary>
        /// Reloads every curve whose ViewType is not None, across all panes, as JALTARO bars, then
        /// rescales the axes and repaints. Returns without repainting if the panel is disposed
        /// meanwhile.
        /// </summary>
        private void JALTAROReload(IDisposable ses,bool Last)
        {
            if (panel.IsDisposed) return;
            // NactiBodyJALTARO may enlarge grInfo.JALTAROInterval; comparing against this value
            // reveals that change.
            int oldInterval = grInfo.JALTAROInterval;
            int updPoint = 0;
            XPBaseCollection xPCol = null;
            CurveData CurveD;
            List<CurveItem> curveList = new List<CurveItem>();
            foreach (GraphPane pane in ZedGraf.MasterPane.PaneList) {
                foreach (CurveItem curve in pane.CurveList) {
                    CurveD = curve.Tag as CurveData;
                    if (CurveD != null && CurveD.ViewType != CurveDataViewType.None) {
                        curveList.Add(curve);
                    }
                }
            }
            curveList.Sort(CurveComparebyRecordAndArchive);
            int cnt = curveList.Count;
            int oldCollection = -1;
            SmpMeasNameDB oldMeasName = null;
            for (int i = 0; i < cnt; i++) {
                if (panel.IsDisposed) return;
                CurveItem curve = curveList[i];
                CurveD = curve.Tag as CurveData;
                SmpMeasNameDB measName = CurveD.measName;
                int collNum = CurveD.collectionNum;
                // A new collection is created only when the record or collection number differs
                // from the previous curve's, and the previous collection is disposed first.
                if (oldCollection != collNum || oldMeasName != measName) {
                    if (xPCol != null) {
                        xPCol.Dispose();
                    }
                    xPCol = CreateCollection(collNum, measName, ses, Last);
                    oldCollection = collNum;
                    oldMeasName = measName;
                }
                curve.Points = NactiBodyJALTARO(ref xPCol, CurveD);
                ZmenseniPosuvniku(xPCol, Last);
                // Remembers the last curve at which the interval grew. That curve was already
                // binned with the new interval, but curves before it used a smaller one.
                if (oldInterval != grInfo.JALTAROInterval) {
                    updPoint = i;
                    oldInterval = grInfo.JALTAROInterval;
                }
            }
            // Re-bins the curves loaded before the last interval change so all curves share the
            // final interval. The collection left from the first pass is reused when its key
            // matches.
            for (int i = 0; i < updPoint; i++) {
                CurveItem curve = curveList[i];
                CurveD = curve.Tag as CurveData;
                SmpMeasNameDB measName = CurveD.measName;
                int collNum = CurveD.collectionNum;
                if (oldCollection != collNum || oldMeasName != measName) {
                    if (xPCol != null) {
                        xPCol.Dispose();
                    }
                    xPCol = CreateCollection(collNum, measName, ses, Last);
                    oldCollection = collNum;
                    oldMeasName = measName;
                }
                curve.Points = NactiBodyJALTARO(ref xPCol, CurveD);
                ZmenseniPosuvniku(xPCol, Last);
            }
            if (xPCol != null) {
                xPCol.Dispose();
            }
            AxisChange();
            Invalidate();
        }
        /// <summary>
        /// Converts a collection of cumulative readings into interval bars. It estimates the record
        /// step, may raise grInfo.JALTAROInterval to a standard step, then sums the increases per
        /// time bucket into a FloatYArrayBarList whose Total is the overall increase.
        /// </summary>
        private IPointList NactiBodyJALTARO(ref XPBaseCollection xPcol, CurveData Data)
        {
            var a1 = new ArchDescriptionDB((byte)Data.collectionNum, Data.measName.identifyDB);
            XPMemberInfo time = xPcol.Session.GetClassInfo(a1.archType).GetMember("key.Time");
            object obj;
            DateTime ActTime, oldTime;
            int val, max = 0, oldVal;
            int i;
            // Step estimation takes the differences between consecutive records in whole minutes.
            // A difference counts only when it lies within 3 minutes of the previous one, and the
            // largest such pair wins. Steps 15, 15, 60, 15 give 15, since 60 has no similar
            // neighbour. Fewer than two records leave max at 0, which is then raised to 1.
            if (xPcol.Count > 1) {
                obj = xPcol.BaseIndexer(0);
                oldTime = (DateTime)time.GetValue(obj);

                oldVal = max = 0;
                for (i = 1; i < xPcol.Count; i++) {
                    obj = xPcol.BaseIndexer(i);
                    ActTime = (DateTime)time.GetValue(obj);
                    val = (int)(ActTime - oldTime).TotalMinutes;
                    if (val > oldVal - 4 && oldVal > val - 4 && max < val) {
                        max = Math.Max(val, oldVal);
                    }
                    oldVal = val;
                    oldTime = ActTime;
                }
            }
            if (max < 1) max = 1;
            // The detected step is rounded up to the nearest standard interval (1, 5, 15, 30, 60,
            // 120, 240, 480 min, a day or a week). This only happens when it exceeds the current
            // interval, so grInfo.JALTAROInterval only grows here. For example, a 16-minute step
            // becomes 15 and a 20-minute step becomes 30.
            if (max > grInfo.JALTAROInterval) {
                if (max < 2) {
                    max = 1;
                } else if (max <= 7) {
                    max = 5;
                } else if (max <= 18) {
                    max = 15;
                } else if (max <= 34) {
                    max = 30;
                } else if (max <= 66) {
                    max = 60;
                } else if (max <= 130) {
                    max = 120;
                } else if (max <= 250) {
                    max = 240;
                } else if (max <= 490) {
                    max = 480;
                } else if (max <= 1480) {
                    max = 1440;
                } else {
                    max = 10080;
                }
                grInfo.JALTAROInterval = max;
            }
            // range is the bucket length in minutes, and hSecDiv (minutes*60/100) is computed
            // before range is clamped to 1. For a Column view each value is divided by hSecDiv,
            // which is 9 for 15 min.
            long range = grInfo.JALTAROInterval;
            bool hSec = Data.ViewType == CurveDataViewType.Column;
            double hSecDiv = range * 60L / 100.0;
            if (range < 1) range = 1;
            // Buckets longer than an hour are aligned on local time and converted back to UTC;
            // shorter ones are aligned on the stored ticks.
            bool min60 = range > 60;
            // Multiplying by 10000 ticks per ms and 60000 ms per minute turns range into ticks.
            // range2 lets a closing record fall up to 10% past the bucket end, and range3 is half
            // a bucket, which places each bar at the bucket middle.
            range *= 10000L * 60000L; //discretizace v minutách
            long range2 = (long)(range * 1.10);
            long range3 = range / 2;
            double newY, prevY, oldY = double.NegativeInfinity;
            FloatYArrayBarList list = new FloatYArrayBarList();
            DateTime stMin = DateTime.MinValue, enMax = DateTime.MinValue;
            DateTime dBeg = DateTime.MinValue, dBeg2 = DateTime.MinValue, beginTime = DateTime.MinValue;
            DateTime dacT = DateTime.MinValue;
            oldTime = dBeg;
            object rawValue;
            var itemType = Data.prop ?? PropertyDescEx.GetByName(Data.velicina, a1.archType);
            int cnt = xPcol.Count;
            // Finds the first record with a usable value and opens its bucket. With 15 min buckets
            // and a first record at 10:07, beginTime is 10:00, stMin 10:15 and enMax 10:16:30. A
            // null value keeps the previous oldY for the NaN test.
            for (i = 0; i < cnt; i++) {
                obj = xPcol.BaseIndexer(i);
                rawValue = itemType.GetValue(obj);
                if(rawValue != null) {
                    oldY = Convert.ToDouble(rawValue);
                }
                if (QUADETORConvert.IsNaNInfinityOrMaxMin(oldY)) {
                    continue;
                }
                if (hSec) oldY /= hSecDiv;
                oldTime = (DateTime)time.GetValue(obj);
                if (min60) {
                    beginTime = new DateTime(oldTime.ToLocalTime().Ticks / range * range);
                    stMin = new DateTime(beginTime.Ticks + range).ToUniversalTime();
                    enMax = new DateTime(beginTime.Ticks + range2).ToUniversalTime();
                    beginTime = beginTime.ToUniversalTime();
                } else {
                    beginTime = new DateTime(oldTime.Ticks / range * range);
                    stMin = new DateTime(beginTime.Ticks + range);
                    enMax = new DateTime(beginTime.Ticks + range2);
                }
                break;
            }
            // dBeg is the bucket's first record time and dBeg2 the latest record read. oldY is the
            // bucket's baseline and prevY the previous value, while min and max2 feed Total.
            dBeg = oldTime;
            dBeg2 = oldTime;
            prevY = oldY;
            double min = oldY, max2 = oldY;
            for (i++; i < cnt; i++) {
                obj = xPcol.BaseIndexer(i);
                dacT = (DateTime)time.GetValue(obj);
                rawValue = itemType.GetValue(obj);
                if (rawValue != null) {
                    newY = Convert.ToDouble(rawValue);
                    if (QUADETORConvert.IsNaNInfinityOrMaxMin(newY)) {
                        continue;
                    }
                    if (hSec) newY /= hSecDiv;
                    max2 = newY;
                    // A drop in value shifts oldY and min down by the same amount. The increase
                    // already accumulated in the bucket and in Total is thus kept, and only rises
                    // are counted.
                    if (newY < prevY) {
                        oldY = oldY - prevY + newY;
                        min = min - prevY + newY;
                        prevY = newY;
                    }
                    // A record at or past the bucket end closes the bucket, and within 10% of that
                    // end it is counted in it. Values 100 at 10:00, 105 at 10:10 and 110 at 10:15
                    // give a bar of 10 at 10:07:30 spanning 10:00-10:15. A later record instead
                    // closes the bucket at the previous record, and only when the bucket held more
                    // than one record.
                    if (dacT >= stMin) {
                        if (dacT < enMax) {
                            list.Add(new DateTime(beginTime.Ticks + range3), newY - oldY, dBeg, dacT);
                        } else {
                            if (dBeg != dBeg2)
                            list.Add(new DateTime(beginTime.Ticks + range3), prevY - oldY, dBeg, dBeg2);
                        }
                        // The closing record becomes the baseline and first time of the next
                        // bucket.
                        oldY = newY;
                        dBeg = dacT;
                        if (min60) {
                            beginTime = new DateTime(dBeg.ToLocalTime().Ticks / range * range);
                            stMin = new DateTime(beginTime.Ticks + range).ToUniversalTime();
                            enMax = new DateTime(beginTime.Ticks + range2).ToUniversalTime();
                            beginTime = beginTime.ToUniversalTime();
                        } else {
                            beginTime = new DateTime(dBeg.Ticks / range * range);
                            stMin = new DateTime(beginTime.Ticks + range);
                            enMax = new DateTime(beginTime.Ticks + range2);
                        }
                    }
                    dBeg2 = dacT;
                    prevY = newY;
                }
            }
            // Flushes the open bucket when it spans more than one record.
            if (dBeg != dBeg2)
                list.Add(new DateTime(beginTime.Ticks + range3), prevY - oldY, dBeg, dBeg2);
            // Last usable value minus the adjusted minimum, i.e. the total increase over the
            // collection.
            list.Total = max2 - min;
            return list;
        }
        /// <summary>
        /// Reports a jump of more than 200 between a value and the one stored in fi2, then stores
        /// the new value. A NaN or infinite value returns false and leaves fi2 unchanged, and a NaN
        /// fi2 never reports a jump.
        /// </summary>
        private bool IsSpaceFi(double fi1, ref float fi2)
        {
            const double Deg100Cos = 2;
            if (double.IsInfinity(fi1) || double.IsNaN(fi1)) {
                return false; 
            }
            bool ret = (Math.Abs(fi1 - fi2) > Deg100Cos*100) && !float.IsNaN(fi2);
            fi2 = (float)fi1;
            return ret;
        }
        /// <summary>
        /// Passes checkPowerFail as true, so bit 0 of the newer record's flags counts as a gap.
        /// </summary>
        private bool IsSpace(QuadetorStructure oldArch, QuadetorStructure newArch)
        {
            return IsSpace(oldArch, newArch, true);
        }
        /// <summary>
        /// Decides whether the line breaks between two consecutive records, with oldArch the
        /// earlier one. A null record never causes a break, while records of unrelated types always
        /// do.
        /// </summary>
        private bool IsSpace(QuadetorStructure oldArch, QuadetorStructure newArch, bool checkPowerFail)
        {
            if (oldArch == null || newArch == null){
                return false;
            }
            if (oldArch.GetType() != newArch.GetType()) {
                Type t1 = oldArch.GetType();
                Type t2 = newArch.GetType();
                if (!t1.IsSubclassOf(t2) && !t2.IsSubclassOf(t1)) {
                    return true;
                }
            }
            // For SmpSimonMainDBBase rows the line breaks on any of three conditions: a different
            // configuration, or bit 0 of the newer record's flags, or a gap beyond the allowed
            // span. That gap is measured from the older record's end, or from its start when the
            // start is later.
            if (oldArch is SmpSimonMainDBBase) {
                var oldA = oldArch as SmpSimonMainDBBase;
                var newA = newArch as SmpSimonMainDBBase;
                if (newA.conf != oldA.conf)
                    return true;
                if ((newA.flags & 1) == 1) {
                    return checkPowerFail;
                }
                long maxD;
                // The allowed span in ticks is RecInterval × 10^7 (one second each) plus 10%, plus
                // 0.2 s. A value of 60 gives 662,000,000 ticks (66.2 s), and a RecInterval of -1
                // uses 0.42 s.
                if (((SmpArcConfig)newA.conf.arcConfig).RecInterval == -1) {
                    maxD = 4200000;
                } else {
                    maxD = (long)(((SmpArcConfig)newA.conf.arcConfig).RecInterval * 10000000L * 1.1 + 2000000L);
                }
                DateTime dT2 = oldA.endTime < oldA.key.Time ? oldA.key.Time : oldA.endTime;
                long sp2 = (newA.key.Time - dT2).Ticks;
                if (sp2 < 0) {
                    sp2 = -sp2;
                }
                if (sp2 > maxD) {
                    return true;
                }
            } else {
                // Other records break when they have no period or no date range. Otherwise the gap
                // from the older record's DateMax to the newer one's DateMin, in 100 ms units,
                // must not exceed Period*1.1 + 10; Period 10 allows 21 units, 2.1 s.
                int Period;
                    Period = newArch.GetRecordPeriod();
                if (Period <= 0) return true;
                    DateRange range = newArch.GetDateRange();
                    if (range == null) return true;
                    DateTime minDatum = range.DateMin;
                    range = oldArch.GetDateRange();
                    DateTime maxDatum = range.DateMax;
                    if (((minDatum - maxDatum).TotalMilliseconds / 100.0) > (Period * 1.1 + 10)) return true;

            }
            return false;
        }
        /// <summary>
        /// When the collection holds TopReturnedObjects rows, the query was cut off, so the
        /// selection shrinks to what was read. With Last, selMinTime rises to the earliest loaded
        /// time; otherwise selMaxTime drops to the latest. The scrollbar is refreshed in every
        /// case.
        /// </summary>
        private void ZmenseniPosuvniku(XPBaseCollection xPcol,bool Last)
        {
            if (xPcol.Count >= xPcol.TopReturnedObjects) {
                DateTime fT = (DateTime)((XPBaseObject)(XPLiteObject)xPcol.BaseIndexer(xPcol.Count - 1)).GetMemberValue("key.Time");
                DateTime lT = (DateTime)((XPBaseObject)(XPLiteObject)xPcol.BaseIndexer(0)).GetMemberValue("key.Time");
                // Orders the two ends so fT is the later time, whatever the collection's sort
                // order.
                if (fT < lT) { DateTime temp = fT; fT = lT; lT = temp; }
                if (Last) {
                    if (lT > grInfo.selMinTime) grInfo.selMinTime = lT;
                } else {
                    if (fT < grInfo.selMaxTime) grInfo.selMaxTime = fT;
                }
            }
            Hscroll.setHScroll(grInfo.minTime, grInfo.maxTime, grInfo.selMinTime, grInfo.selMaxTime);
        }

        /// <summary>
        /// Same shrink as above, based on a row count checked against GraphRow and a single
        /// boundary time; the selection only ever narrows.
        /// </summary>
        private void ZmenseniPosuvniku(DateTime realTime, int cnt, bool Last)
        {
            if (cnt >= GraphRow) {
                if (Last) {
                    if (realTime >= grInfo.selMinTime) grInfo.selMinTime = realTime;
                } else {
                    if (realTime <= grInfo.selMaxTime) grInfo.selMaxTime = realTime;
                }
            }
            Hscroll.setHScroll(grInfo.minTime, grInfo.maxTime, grInfo.selMinTime, grInfo.selMaxTime);
        }
    }
}
