/*
 * Turns counter readings from universal archive records into energy and money amounts per
 * subinterval and in total. Calc expands each requested quantity into digit, phase or tariff
 * variants, builds one MoneyEnergyCalc per variant, and streams each record's rows through them.
 * Set binds archive properties when the row type changes, Add accumulates counter growth, SetVals
 * and SetMoney pick currency and prices from the record's configurations, and the AddToRow methods
 * flush pending sums into DRow objects keyed by subinterval start. Each calculator keeps mutable
 * state across calls, so Reset and SetVals must run before Add and any flush for a record.
 */
using System;
using System.Collections.Generic;
using ENVIS.Model;
using QUADETOR.Structures;
using System.Collections;
using QUADETOR.Types;
using ReportInterval = QUADETOR.Structures.ReportInterval;
using ReportIntervalEnum = QUADETOR.Structures.ReportIntervalEnum;

namespace ENVIS.Facade
{
    public class MoneyEnergyCalc
    {
        /// <summary>
        /// Single tariff index copied from the quantity; a value of -1 or below makes SetMoney keep
        /// the whole price table.
        /// </summary>
        public int UsedTariff;
        /// <summary>
        /// Number of Add calls since the last flush that had at least one usable reading; SetSum
        /// credits the entries only when it is above zero.
        /// </summary>
        public uint count;
        public QuantSetting Quant;
        /// <summary>
        /// Properties bound by Set; entry i is a counter whose growth is priced with MoneyTable[i].
        /// </summary>
        private PropertyDescEx[] PropTafirs;
        /// <summary>
        /// Price factors per property index; Reset fills eight defaults of 0.001, which equals what
        /// GetMoney yields for a CR of 1.
        /// </summary>
        private double[] MoneyTable;
        /// <summary>
        /// Reading at the start of the open, not yet credited segment, per property index.
        /// </summary>
        private double[] FirstVals;
        /// <summary>
        /// Latest usable reading per index; positive infinity marks an index with no reading since
        /// Reset.
        /// </summary>
        private double[] LastVals;
        /// <summary>
        /// Growth and its money value gathered since the last SetSum, which moves them into ValCur
        /// and TotalCur and then zeroes them.
        /// </summary>
        public double Sum;
        public double SumMoney;
        /// <summary>
        /// One entry per currency with the amount over the whole record; TotalCur is the entry for
        /// the current currency.
        /// </summary>
        public List<DValue> Total;
        public DValue TotalCur;
        /// <summary>
        /// Entries for the subinterval being filled, one per currency seen in it; ValCur is the one
        /// that receives new sums.
        /// </summary>
        public List<DValue> Val;
        public DValue ValCur;

        /// <summary>
        /// The arrays have eight slots, matching the at most eight properties Set binds; Reset must
        /// still run before Add, since it sets LastVals to infinity and allocates MoneyTable.
        /// </summary>
        public MoneyEnergyCalc(QuantSetting quant)
        {
            this.Quant = quant;
            FirstVals = new double[8];
            LastVals = new double[8];
            Total = new List<DValue>();
            Val = new List<DValue>();
            ValCur = null;
            TotalCur = null;
            UsedTariff = quant.UsedTariff;
        }

        /// <summary>
        /// Makes the entries for the given currency current, creating them on first use. Pending
        /// sums are flushed first, so they stay with the previous currency's entries. A new Val
        /// entry shares the description of the matching Total entry, so both report the same
        /// record, quantity and currency.
        /// </summary>
        public void SetVals(SmpMeasNameDB record, string MoneyS)
        {
            SetSum();

            TotalCur = null;
            foreach (DValue v in Total)
                if (v.Desc.MoneyS == MoneyS && v.Desc.Quantity == Quant && v.Desc.MoneyS == MoneyS)
                { TotalCur = v; break; }
            DDescription desc = null;
            if (TotalCur == null)
            {
                desc = new DDescription(record, Quant, MoneyS);
                TotalCur = new DValue(desc);
                Total.Add(TotalCur);
            }

            ValCur = null;

            // Returning to a currency already used in this subinterval reuses its entry instead of
            // adding a second one.
            foreach (DValue v in Val)
                if (v.Desc.MoneyS == MoneyS && v.Desc.Quantity == Quant && v.Desc.MoneyS == MoneyS)
                { ValCur = v; break; }
            if (ValCur == null)
            {
                ValCur = new DValue(TotalCur.Desc);
                Val.Add(ValCur);
            }
        }

        /// <summary>
        /// Flushes pending sums, appends every subinterval entry that got a value, then starts a
        /// fresh ValCur with the same description; entries still at double.MinValue are dropped, so
        /// a quantity without readings adds nothing to the row.
        /// </summary>
        public void AddToRow(List<DValue> vals)
        {
            SetSum();
            foreach (DValue vl in Val)
                if (vl.Value != double.MinValue)
                    vals.Add(vl);
            Val.Clear();
            ValCur = new DValue(ValCur.Desc);
            Val.Add(ValCur);
        }

        /// <summary>
        /// Same flush as AddToRow, but the next ValCur is a DValueRange labelled with oTime and
        /// time, so the amount collected next is marked with the span of the gap it bridges.
        /// </summary>
        public void AddToRowERR(List<DValue> vals, DateTime oTime, DateTime time)
        {
            SetSum();
            foreach (DValue vl in Val)
                if (vl.Value != double.MinValue)
                    vals.Add(vl);
            Val.Clear();
            ValCur = new DValueRange(ValCur.Desc, oTime, time);
            Val.Add(ValCur);
        }

        /// <summary>
        /// Same flush as AddToRow, continuing with a plain DValue that carries no time range.
        /// </summary>
        public void AddToRowERR(List<DValue> vals)
        {
            SetSum();
            foreach (DValue vl in Val)
                if (vl.Value != double.MinValue)
                    vals.Add(vl);
            Val.Clear();
            ValCur = new DValue(ValCur.Desc);
            Val.Add(ValCur);
        }

        /// <summary>
        /// Appends each total entry that received a value together with its description, from which
        /// Calc later derives the records and currencies that produced data.
        /// </summary>
        public void AddTotalToRow(List<DValue> vals, List<DDescription> Descs)
        {
            foreach (DValue vl in Total)
                if (vl.Value != double.MinValue)
                {
                    vals.Add(vl);
                    Descs.Add(vl.Desc);
                }
        }

        /// <summary>
        /// Binds the properties of row type t and returns false when none exist, in which case Calc
        /// leaves this calculator out of energyCalcList for that type. Tariff names are tried
        /// first: trName is formatted with 1 to 8 and the scan stops at the first missing name, so
        /// with only T1 and T2 present the result has two entries. When none is found, each
        /// alternate pattern is tried in order and the first that yields any is kept.
        /// </summary>
        public bool Set(Type t)
        {
            string trName = Quant.trName;
            string[] trNameAlt = Quant.trNameAlt;
            string prName = Quant.prName;
            string[] prNameAlt = Quant.prNameAlt;
            // Pending sums are credited before the binding changes, because the open segments are
            // indexed by the old property order.
            SetSum();
            List<PropertyDescEx> props = new List<PropertyDescEx>();
            PropertyDescEx prop;
            if (trName != null)
            {
                for (int i = 0; i < 8; i++)
                {
                    // For trName "T{0}_T{0}.X_C" this asks for "T1_T1.X_C", then "T2_T2.X_C", and
                    // so on.
                    prop = PropertyDescEx.GetByName2(String.Format(trName, i + 1), t);
                    if (prop == null)
                        break;
                    props.Add(prop);
                }
                if (props.Count == 0 && trNameAlt != null)
                {
                    foreach (string nn in trNameAlt)
                    {
                        for (int n = 0; n < 8; n++)
                        {
                            prop = PropertyDescEx.GetByName2(String.Format(nn, n + 1), t);
                            if (prop == null)
                                break;
                            props.Add(prop);
                        }
                        if (props.Count != 0)
                            break;
                    }
                }
            }
            // Without any tariff property, a single counter is bound from prName or the first
            // alternate name that exists; it lands at index 0 and is priced with MoneyTable[0].
            if (props.Count == 0)
            {
                prop = PropertyDescEx.GetByName2(prName, t);
                if (prop == null)
                {
                    if (prNameAlt != null)
                    {
                        foreach (string nn in prNameAlt)
                        {
                            prop = PropertyDescEx.GetByName2(nn, t);
                            if (prop != null)
                            {
                                props.Add(prop);
                                break;
                            }
                        }
                    }
                }
                else
                    props.Add(prop);
            }
            // The array replaces any earlier binding; an empty one makes Add count nothing.
            PropTafirs = props.ToArray();
            return PropTafirs.Length != 0;
        }

        /// <summary>
        /// With a fixed tariff index, only that tariff's price is copied into slot 0, the slot a
        /// single bound counter uses; for the T3 variant UsedTariff is 2, so slot 0 gets
        /// MoneyTable[2]. This needs MoneyTable already allocated by Reset. Otherwise the caller's
        /// array itself becomes the table and must cover every bound index.
        /// </summary>
        public void SetMoney(double[] MoneyTable)
        {
            if (UsedTariff > -1)
                this.MoneyTable[0] = MoneyTable[UsedTariff];
            else
                this.MoneyTable = MoneyTable;
        }

        /// <summary>
        /// Feeds one archive row: each bound counter's reading extends its open segment, and a drop
        /// below the last reading credits the segment's growth and opens a new one at the lower
        /// value. With prices of 0.001, readings 100, 150, 20, 30 credit 50 at the drop and SetSum
        /// later credits 10, a total of 60 and money 0.06.
        /// </summary>
        public void Add(QUADETOR.Structures.QuadetorStructure data)
        {
            object obj;
            double v, r;
            int n = PropTafirs.Length;
            bool anyValid;
            anyValid = false;
            for (int i = 0; i < n; i++)
            {
                obj = PropTafirs[i].GetValue(data);
                // The property value comes boxed as float or double; any other type makes the cast
                // throw.
                v = (obj is float) ? (float)obj : (double)obj;
                // Readings rejected by IsNaNInfinityOrMaxMin leave the segment unchanged and do
                // not count toward count.
                if (!QUADETORConvert.IsNaNInfinityOrMaxMin(v))
                {
                    anyValid = true;
                    if (v < LastVals[i])
                    {
                        // Infinity means there is no earlier reading, so the first value only
                        // opens the segment.
                        if (LastVals[i] == double.PositiveInfinity)
                        {
                            FirstVals[i] = v;
                        }
                        else
                        {
                            r = LastVals[i] - FirstVals[i];
                            Sum += r;
                            SumMoney += r * MoneyTable[i];
                            FirstVals[i] = v;
                        }
                    }
                    LastVals[i] = v;
                }
            }
            // count grows only for rows with at least one usable reading, so SetSum can tell
            // whether there is anything to report.
            if (anyValid)
                count++;
        }

        /// <summary>
        /// Closes the open segment of every index that has a reading and moves the collected
        /// amounts into ValCur and TotalCur. FirstVals is moved up to LastVals rather than cleared,
        /// so the next segment continues from the last reading and no growth is counted twice. With
        /// count at zero the entries are not touched and may still be null; otherwise SetVals must
        /// have set them.
        /// </summary>
        private void SetSum()
        {
            int l = LastVals.Length;
            for (int i = 0; i < l; i++)
                if (LastVals[i] != double.PositiveInfinity)
                {
                    double v = LastVals[i] - FirstVals[i];
                    FirstVals[i] = LastVals[i];
                    Sum += v;
                    SumMoney += v * MoneyTable[i];
                }

            if (count > 0)
            {
                {
                    // double.MinValue marks an entry with no value yet, so the first flush assigns
                    // instead of adding to the mark.
                    if (ValCur.Value == double.MinValue)
                    {
                        ValCur.Money = SumMoney;
                        ValCur.Value = Sum;
                    }
                    else
                    {
                        ValCur.Money += SumMoney;
                        ValCur.Value += Sum;
                    }
                    if (TotalCur.Value == double.MinValue)
                    {
                        TotalCur.Money = SumMoney;
                        TotalCur.Value = Sum;
                    }
                    else
                    {
                        TotalCur.Money += SumMoney;
                        TotalCur.Value += Sum;
                    }
                }
            }
            // Zeroing here makes each flush report only what arrived since the previous one.
            Sum = 0;
            SumMoney = 0;
            count = 0;
        }

        /// <summary>
        /// Clears all per-record state: sums, default prices, reading arrays and both entry lists;
        /// Calc calls it at the start of each archive record so amounts never carry over between
        /// records.
        /// </summary>
        public void Reset()
        {
            Sum = 0;
            SumMoney = 0;
            count = 0;
            MoneyTable = new double[] { 0.001, 0.001, 0.001, 0.001, 0.001, 0.001, 0.001, 0.001 };
            for (int i = 0; i < 8; i++)
            {
                FirstVals[i] = 0;
                // Infinity makes the next usable reading open a new segment in Add and keeps
                // SetSum from crediting indexes that never got a reading.
                LastVals[i] = double.PositiveInfinity;
            }
            Total = new List<DValue>();
            Val = new List<DValue>();
            ValCur = null;
            TotalCur = null;
        }

        /// <summary>
        /// Builds the report for the universal archive records in range. Returns null when no
        /// record is a universal archive, when the operation is canceled, or when none of those
        /// records produced a value. Rows are keyed by subinterval start, so amounts from several
        /// records for the same subinterval land in one DRow, while each record's totals go to a
        /// separate totals row.
        /// </summary>
        public static JaltaroResults Calc(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, IDisposable session, ReportInterval interval, ReportInterval subinterval, QuantSetting[] quants, IOperationManager opManager)
        {
            #region Проверка на наличие УА в записях
            // Records that are not universal archives are skipped below, so without any there is
            // nothing to report.
            bool isUni = false;
            foreach (SmpMeasNameDB m in records)
                if (m.identifyDB.IsUniArch)
                {
                    isUni = true;
                    break;
                }
            if (!isUni)
                return null;
            #endregion

            // Определение величины интервала (Days или Months)
            bool noSubinterval = subinterval.Value == ReportIntervalEnum.Days || subinterval.Value == ReportIntervalEnum.Months;
            // Both flags are passed through to the result; noSubinterval is also checked after a
            // flush below.
            bool noInterval = interval.Value == ReportIntervalEnum.Days || interval.Value == ReportIntervalEnum.Months;

            // Подготовка массива запрашиваемых показателей
            List<QuantSetting> quantsEx = new List<QuantSetting>();
            // quantsCount gives each expanded quantity a sequential ID; IDs are renumbered near
            // the end so only quantities with data remain, counting from 0.
            int quantsCount = 0;
            string add;
            string sign;
            char Plus;
            foreach (QuantSetting q in quants)
            {
                add = q.Name;
                // Name must not be empty, since its first character selects how the quantity is
                // expanded.
                Plus = add[0];
                // A leading '∑' expands into seven variants whose names and patterns start with 9,
                // 8, 7, 6, 5, 4 and 2; for "∑X" the first is named "9X" with tariff pattern
                // "9E_T{0}9_X_C".
                if (Plus == '∑')
                {
                    add = add.Remove(0, 1);
                    quantsEx.Add(new QuantSetting(q) {Name = "9" + add, trName = "9E_T{0}9_" + add + "_C", prName = "9E_9" + add + "_C", ID= quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = "8" + add, trName = "8E_T{0}8_" + add + "_C", prName = "8E_8" + add + "_C", ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = "7" + add, trName = "7E_T{0}7_" + add + "_C", prName = "7E_7" + add + "_C", ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = "6" + add, trName = "6E_T{0}6_" + add + "_C", prName = "6E_6" + add + "_C", ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = "5" + add, trName = "5E_T{0}5_" + add + "_C", prName = "5E_5" + add + "_C", ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = "4" + add, trName = "4E_T{0}4_" + add + "_C", prName = "4E_4" + add + "_C", ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = "2" + add, trName = "2E_T{0}2_" + add + "_C", prName = "2E_2" + add + "_C", ID = quantsCount++ });
                }
                else if (add.Contains("phases"))
                {
                    // The suffix is removed and the third character decides the sign, which is
                    // taken off the end. "AB+ (phases)" becomes "AB" with sign "+", giving names
                    // AB1+ to AB9+ and patterns like "Phase 1_T{0}_AB1+_C"; the name must keep at
                    // least three characters.
                    add = add.Replace(" (phases)", "");
                    Plus = add[2];
                    if (Plus == '+')
                    {
                        add = add.Remove(add.Length - 1);
                        sign = "+";
                    }
                    else if (Plus == '-')
                    {
                        add = add.Remove(add.Length - 1);
                        sign = "-";
                    }
                    else
                        sign = null;
                    quantsEx.Add(new QuantSetting(q) { Name = add + "1" + sign, trName = "Phase 1_T{0}_" + add + "1" + sign + "_C", prName = "Phase 1_" + add + "1" + sign + "_C", ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) {Name = add + "2" + sign, trName = "Phase 2_T{0}_" + add + "2" + sign + "_C", prName = "Phase 2_" + add + "2" + sign + "_C", ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) {Name = add + "3" + sign, trName = "Phase 3_T{0}_" + add + "3" + sign + "_C", prName = "Phase 3_" + add + "3" + sign + "_C", ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = add + "4" + sign, trName = "Phase 4_T{0}_" + add + "4" + sign + "_C", prName = "Phase 4_" + add + "4" + sign + "_C", ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = add + "5" + sign, trName = "Phase 5_T{0}_" + add + "5" + sign + "_C", prName = "Phase 5_" + add + "5" + sign + "_C", ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = add + "6" + sign, trName = "Phase 6_T{0}_" + add + "6" + sign + "_C", prName = "Phase 6_" + add + "6" + sign + "_C", ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = add + "7" + sign, trName = "Phase 7_T{0}_" + add + "7" + sign + "_C", prName = "Phase 7_" + add + "7" + sign + "_C", ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = add + "8" + sign, trName = "Phase 8_T{0}_" + add + "8" + sign + "_C", prName = "Phase 8_" + add + "8" + sign + "_C", ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = add + "9" + sign, trName = "Phase 9_T{0}_" + add + "9" + sign + "_C", prName = "Phase 9_" + add + "9" + sign + "_C", ID = quantsCount++ });
                }
                else if (add.Contains("tariffs"))
                {
                    // Tariff variants bind no tariff series, only one counter each from
                    // "T1_T1.X_C" to "T8_T8.X_C", and UsedTariff 0 to 7 makes SetMoney price each
                    // with its own tariff.
                    add = add.Replace(" (tariffs)", "");
                    quantsEx.Add(new QuantSetting(q) { Name = "T1." + add, trName = null, prName = "T1_T1." + add + "_C", UsedTariff = 0, ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = "T2." + add, trName = null, prName = "T2_T2." + add + "_C", UsedTariff = 1, ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = "T3." + add, trName = null, prName = "T3_T3." + add + "_C", UsedTariff = 2, ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = "T4." + add, trName = null, prName = "T4_T4." + add + "_C", UsedTariff = 3, ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = "T5." + add, trName = null, prName = "T5_T5." + add + "_C", UsedTariff = 4, ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = "T6." + add, trName = null, prName = "T6_T6." + add + "_C", UsedTariff = 5, ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = "T7." + add, trName = null, prName = "T7_T7." + add + "_C", UsedTariff = 6, ID = quantsCount++ });
                    quantsEx.Add(new QuantSetting(q) { Name = "T8." + add, trName = null, prName = "T8_T8." + add + "_C", UsedTariff = 7, ID = quantsCount++ });
                }
                else
                    quantsEx.Add(new QuantSetting(q) { trName = "T{0}_T{0}." + q.Name + "_C", prName = q.Name + "_C", ID = quantsCount++ });
            }
            // From here quants refers to the expanded list, and calculator i always works on
            // quants[i].
            quants = quantsEx.ToArray();
            int countQuants = quants.Length;

            // One calculator per expanded quantity, reused for every record after Reset.
            MoneyEnergyCalc[] forReturn = new MoneyEnergyCalc[countQuants];
            for (int q = 0; q < countQuants; q++)
            {
                forReturn[q] = new MoneyEnergyCalc(quants[q]);
            }
            List<MoneyEnergyCalc> energyCalcList = null;
            Type oType = null;

            // confEnd is the time from which the next configuration applies; MaxValue means no
            // further change.
            DateTime confEnd = DateTime.MaxValue, time;
            int nextConfN = 0, carrentConfN = 0;
            IList<UniConfig> confs = null;
            UniConfig curConf = null;
            string curCur, oldCur;
            Type t;
            bool useConfig;

            double[] MoneyTable;
            useConfig = false;
            curCur = "-";
            oldCur = "-";

            // Totals are gathered in their own row, outside the rows dictionary.
            DRow Total = new DRow(DateTime.MaxValue);
            // Keys are shared by all records, so their amounts for the same subinterval merge in
            // one row.
            Dictionary<DateTime, DRow> rows = new Dictionary<DateTime, DRow>();
            DRow row = null;
            // first is set on every row type change, so the next flush goes through all
            // calculators; pending amounts of calculators that lost their binding still reach the
            // row.
            bool first = false;
            List<DDescription> allDescriptions = new List<DDescription>();
            // oTime holds the previous sample's time and is used to label a gap.
            DateTime thisStart = DateTime.MinValue, thisEnd = DateTime.MinValue, oTime = DateTime.MinValue;
            // IntervalSec is a grace period after a subinterval end; a sample later than the end
            // plus this many seconds counts as a gap, and subintervals not listed keep 600.
            double IntervalSec = 600;
            switch (subinterval.Value)
            {
                case ReportIntervalEnum.Minvl60:
                    IntervalSec = 360;
                    break;
                case ReportIntervalEnum.Hour:
                    IntervalSec = 360;
                    break;
                case ReportIntervalEnum.Week:
                    IntervalSec = 60480;
                    break;
                case ReportIntervalEnum.TenDays:
                    IntervalSec = 259200;
                    break;
                case ReportIntervalEnum.Month:
                    IntervalSec = 777600;
                    break;
                case ReportIntervalEnum.Quarter:
                    IntervalSec = 3110400;
                    break;
                case ReportIntervalEnum.Day:
                    IntervalSec = 90;
                    break;
                case ReportIntervalEnum.Second:
                    IntervalSec = 6;
                    break;
                case ReportIntervalEnum.Minute:
                    IntervalSec = 36;
                    break;
                case ReportIntervalEnum.Min240:
                    IntervalSec = 720;
                    break;
                case ReportIntervalEnum.Min480:
                    IntervalSec = 1440;
                    break;
                case ReportIntervalEnum.TwoWeek:
                    IntervalSec = 2160;
                    break;
                case ReportIntervalEnum.Min960:
                    IntervalSec = 2880;
                    break;
            }
            // The session is handed to GetConfs as an XPO session; the cast gives null when it is
            // another type.
            DevExpress.Xpo.Session dxSession = session as DevExpress.Xpo.Session;
            foreach (SmpMeasNameDB record in records)
            {
                if (record.identifyDB.IsUniArch)
                {
                    #region Каждая УА
                    // Each record starts from clean calculators, so amounts never mix between
                    // records.
                    foreach (MoneyEnergyCalc c in forReturn)
                        c.Reset();
                    confEnd = DateTime.MaxValue;
                    curCur = "-";
                    useConfig = false;

                    for (int i = 0; i < countQuants; i++)
                    {
                        // Quantities with ConvType 0 and Money on take prices and currency from
                        // the device configurations; all others use their own Tariffs and Currency
                        // right away.
                        if (quants[i].ConvType == 0 && quants[i].Money)
                        {
                            useConfig = true;
                        }
                        else
                        {
                            forReturn[i].SetMoney(quants[i].Tariffs);
                            curCur = quants[i].Currency;
                            forReturn[i].SetVals(record, curCur);
                        }
                    }
                    if (useConfig)
                    {
                        // The first configuration gives the starting prices; without any, the
                        // currency is "-" and the default prices apply.
                        confs = ds.DataStore.GetConfs(record, range, dxSession);
                        nextConfN = confs.Count;
                        if (nextConfN > 0)
                        {
                            curConf = confs[0];
                            curCur = GetMoney(curConf, out MoneyTable);
                        }
                        else
                        {
                            curCur = "-";
                            MoneyTable = new double[] { 0.001, 0.001, 0.001, 0.001, 0.001, 0.001, 0.001, 0.001 };
                        }
                        // With a second configuration, its time becomes confEnd, the moment prices
                        // must change.
                        if (nextConfN > 1)
                        {
                            curConf = confs[1];
                            confEnd = curConf.key.Time;
                            carrentConfN = 1;
                        }
                        for (int i = 0; i < countQuants; i++)
                        {
                            if (quants[i].ConvType == 0 && quants[i].Money)
                            {
                                forReturn[i].SetMoney(MoneyTable);
                                forReturn[i].SetVals(record, curCur);
                            }
                        }
                    }

                    // Clearing oType forces Set to run for the record's first row.
                    oType = null;
                    thisStart = DateTime.MinValue;
                    thisEnd = DateTime.MinValue;
                    DateTime endTime = DateTime.MaxValue;
                    ArchDescriptionDB archDescriptionDB = ArchDescriptionDB.CreateArchiveDescription(6, record.identifyDB);
                    using (RowCollection rr = ds.GetRows(record, archDescriptionDB, range, session, 0, false, false, true))
                    {
                        foreach (UniArchiveBase item in rr)
                        {
                            t = item.GetType();
                            // After a type change only calculators that found properties take part
                            // in Add until the next change.
                            if (t != oType)
                            {
                                #region Устанавливаем количественные показатели
                                first = true;
                                energyCalcList = new List<MoneyEnergyCalc>();
                                foreach (MoneyEnergyCalc energy in forReturn)
                                    if (energy.Set(t))
                                        energyCalcList.Add(energy);
                                oType = t;
                                #endregion
                            }
                            time = item.Time;
                            // The loop walks past every configuration that started by this sample;
                            // each pass reads prices from curConf before moving on, so MoneyTable
                            // ends with the prices of the latest configuration not later than the
                            // sample.
                            if (time >= confEnd)
                            {
                                oldCur = curCur;
                                do
                                {
                                    curCur = GetMoney(curConf, out MoneyTable);
                                    carrentConfN++;
                                    if (carrentConfN < nextConfN)
                                    {
                                        curConf = confs[carrentConfN];
                                        confEnd = curConf.key.Time;
                                    }
                                    else
                                    {
                                        confEnd = DateTime.MaxValue;
                                        break;
                                    }
                                }
                                while (time >= confEnd);
                                for (int i = 0; i < countQuants; i++)
                                {
                                    if (quants[i].ConvType == 0 && quants[i].Money)
                                    {
                                        forReturn[i].SetMoney(MoneyTable);
                                        // SetVals runs only on a currency change, opening new
                                        // entries so amounts in different currencies are never
                                        // added together; with the same currency only the prices
                                        // change.
                                        if (curCur != oldCur)
                                            forReturn[i].SetVals(record, curCur);
                                    }
                                }
                            }
                            // The sample has reached the end of the current subinterval.
                            if (time >= thisEnd)
                            {
                                // Past end plus IntervalSec readings are missing; endTime stays
                                // MaxValue until the first subinterval is set, so row is never
                                // null here.
                                if (time > endTime)
                                {
                                    if (first)
                                    {
                                        #region Calc Rozn for first only
                                        // The open row is flushed, and the next entries are
                                        // DValueRange values spanning from the last sample before
                                        // the gap to this one.
                                        foreach (MoneyEnergyCalc energy in forReturn)
                                            energy.AddToRowERR(row.Data, oTime, time);
                                        first = false;
                                        #endregion
                                    }
                                    else
                                        foreach (MoneyEnergyCalc energy in energyCalcList)
                                            energy.AddToRowERR(row.Data, oTime, time);

                                    // The gap amount goes to a separate row marked Rozdilovy,
                                    // keyed 10 ms after the closed row so it sorts right after it.
                                    thisStart = row.Time.AddMilliseconds(10);
                                    if (rows.TryGetValue(thisStart, out row) == false)
                                    {
                                        row = new DRow(thisStart);
                                        row.Rozdilovy = true;
                                        rows.Add(thisStart, row);
                                    }
                                    #region Calc Rozn FOR ALL
                                    foreach (MoneyEnergyCalc energy in energyCalcList)
                                    {
                                        // Adding this sample measures the jump across the gap
                                        // against the readings before it, and the flush puts it
                                        // into the gap row.
                                        energy.Add(item);
                                        energy.AddToRow(row.Data);
                                    }

                                    #endregion
                                }
                                else
                                {
                                    // The sample at or after the boundary is added before the
                                    // flush, so growth up to it is credited to the subinterval
                                    // being closed.
                                    foreach (MoneyEnergyCalc energy in energyCalcList)
                                        energy.Add(item);
                                    // thisEnd is MinValue only before the first subinterval, when
                                    // there is no row to flush yet.
                                    if (thisEnd != DateTime.MinValue)
                                    {
                                        if (first)
                                        {
                                            #region Calc Rozn for first only
                                            foreach (MoneyEnergyCalc energy in forReturn)
                                                energy.AddToRow(row.Data);
                                            first = false;
                                            #endregion
                                        }
                                        else
                                        {
                                            foreach (MoneyEnergyCalc energy in energyCalcList)
                                                energy.AddToRow(row.Data);
                                        }
                                        if (noSubinterval) thisEnd = DateTime.MaxValue;
                                    }
                                }


                                // The new subinterval is aligned in local time and its start is
                                // the row key, while thisEnd is turned back to universal time for
                                // comparison with sample times.
                                thisStart = subinterval.GetStartOfInterval(time.ToLocalTime());
                                subinterval.AddInterval(thisStart, ref thisEnd);
                                thisEnd = thisEnd.ToUniversalTime();
                                // endTime is the latest time a sample may come before the next one
                                // counts as a gap.
                                endTime = thisEnd.AddSeconds(IntervalSec);
                                if (rows.TryGetValue(thisStart, out row) == false)
                                {
                                    row = new DRow(thisStart);
                                    rows.Add(thisStart, row);
                                }
                            }
                            else
                            {
                                #region Calc Rozn FOR ALL
                                // Samples inside the subinterval only accumulate.
                                foreach (MoneyEnergyCalc energy in energyCalcList)
                                {
                                    energy.Add(item);
                                }
                                #endregion
                            }
                            oTime = time;
                            // Cancellation is checked per sample; partial results are discarded
                            // below.
                            if (opManager.isCanceling) break;
                        }
                    }
                    if (!opManager.isCanceling)
                    {
                        foreach (MoneyEnergyCalc energy in forReturn)
                        {
                            // After the last sample the open row gets the remaining amounts, and
                            // every calculator's totals join the totals row.
                            if (row != null)
                                energy.AddToRow(row.Data);
                            energy.AddTotalToRow(Total.Data, allDescriptions);
                        }
                    }


                    #endregion
                }
                if (opManager.isCanceling) break;
            }
            if (opManager.isCanceling)
                return null;

            // Rows are sorted by time, so a gap row keyed 10 ms after a subinterval follows it
            // directly.
            DRow[] path = new DRow[rows.Count];
            int n2 = 0;
            foreach (DRow r in rows.Values)
                path[n2++] = r;
            Array.Sort(path, DRow.CompareByTime);
            rows = null;

            SmpMeasNameDB tRecord = null;
            List<SmpMeasNameDB> recWithValues = new List<SmpMeasNameDB>();
            // Descriptions come grouped by record, since each record's totals are appended
            // together, so comparing with the previous record lists each record once.
            foreach (DDescription descr in allDescriptions)
            {
                if (descr.Record != tRecord)
                {
                    tRecord = descr.Record;
                    recWithValues.Add(tRecord);
                }
                // Marks the quantity as having data and notes each currency it appeared in.
                descr.Quantity.AnyData = true;
                if (!descr.Quantity.mUnits.Contains(descr.MoneyS))
                    descr.Quantity.mUnits.Add(descr.MoneyS);
            }

            List<QuantSetting> quantsAC = new List<QuantSetting>();
            int curID = 0;
            // Only quantities with data are returned, renumbered from 0 in expanded order; the
            // descriptions point to these same QuantSetting objects, so they see the new IDs.
            foreach (QuantSetting set in quants)
            {
                if (set.AnyData)
                {
                    quantsAC.Add(set);
                    set.ID = curID++;
                }
            }
            // hasNoData becomes true once any archive record has values; archive records without
            // values are listed in noDataRecs.
            bool hasNoData = false;
            List<SmpMeasNameDB> noDataRecs = new List<SmpMeasNameDB>();
            foreach (SmpMeasNameDB r in records)
            {
                if (r.identifyDB.IsUniArch)
                {
                    if (recWithValues.Contains(r))
                        hasNoData = true;
                    else
                        noDataRecs.Add(r);
                }
            }
            // When no archive record produced a value, the result is null.
            if (!hasNoData) return null;

            return new JaltaroResults() 
            { 
                recs = recWithValues, 
                Total = Total, 
                Values = path, 
                descs = allDescriptions, 
                noDataRecs = noDataRecs, 
                quantsEx = quantsAC, 
                noIntervals = noInterval, 
                noSubintervals = noSubinterval 
            };
        }

        /// <summary>
        /// Reads prices and currency from a stored configuration. The "CR" array of the "Elmeter"
        /// item is divided by 1000, so a CR of 2500 gives a price factor of 2.5; the default is
        /// eight zeros, and the stored array needs at least eight entries. The currency code
        /// defaults to '$' followed by two zero bytes before conversion to a string.
        /// </summary>
        private static string GetMoney(UniConfig cfg, out double[] MoneyTable)
        {
            UniversalConfigs uniConfig = new UniversalConfigs();
            uniConfig.SetConfigDescription(new ByteArray(cfg.Description.Data));
            uniConfig.SetConfigData(new ByteArray(cfg.Data.Data));
            int ICID = uniConfig.GetConfIC("Elmeter");
            float[] CRs = uniConfig.GetValue<float[]>(ICID, "CR", new float[8]);
            MoneyTable = new double[8];
            for (int i = 0; i < 8; i++)
                MoneyTable[i] = CRs[i] / 1000;
            return QUADETORConvert.BytesToString(uniConfig.GetValue<byte[]>(ICID, "CurCode", new byte[] { (byte)'$', 0, 0 }));
        }
    }
}
