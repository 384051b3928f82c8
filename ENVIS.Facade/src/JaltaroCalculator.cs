/*
 * Integrates averaged active and reactive power records from a measurement archive into energy
 * totals, split by sign, phase and tariff. Calculate loads the rows for one record and date range
 * and then dispatches on the archive row type. SMP and SIMON rows go into flat double arrays
 * through AddP and AddP3P, while universal rows go into the nested SumPUni accumulators exposed as
 * P and Q. In every path, values are summed in pending buffers while the record period stays
 * constant, and those buffers are multiplied by a period factor into the totals whenever the
 * period changes and once more at the end. The SMP and SIMON paths reset all shared state through
 * Init, and the universal path rebuilds P and Q; callers read the public fields after Calculate
 * returns.
 */
using System;
using System.Collections.Generic;
using QUADETOR.Structures;
using ENVIS.Model;
using QUADETOR.Types;
using QUADETOR.Structures.SMP;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;

namespace ENVIS.Facade
{
    public class JaltaroCalculator
    {
        /// <summary>
        /// Wiring flag of the current configuration; when set, only the three-phase totals are
        /// accumulated for each row.
        /// </summary>
        private bool delta;
        /// <summary>
        /// Configuration of the previous row. A change re-reads the tariff table, the wiring and
        /// the record period.
        /// </summary>
        private SmpConfigsDB configO;
        /// <summary>
        /// Period of the rows now pending in MezSum and MezSumT; 0 means no period has been seen
        /// yet.
        /// </summary>
        private int PeriodO;
        /// <summary>
        /// Pending sums for the current period, in blocks of 16 slots: 0..2 per-phase plus, 3
        /// three-phase plus, 4..6 per-phase minus, 7 three-phase minus, and the same layout for Q
        /// at 8..15.
        /// </summary>
        private double[] MezSum;
        /// <summary>
        /// Pending per-tariff three-phase sums: the plus value of tariff t goes to block offset t
        /// and the minus value to offset 4 + t.
        /// </summary>
        private double[] MezSumT;
        /// <summary>
        /// Maps an hour of the day (0..23) to a tariff number when the tariff comes from the
        /// configuration.
        /// </summary>
        private int[] Tarifs;
        /// <summary>
        /// Tariff of the row being processed, read by AddP and AddP3P as an offset into MezSumT.
        /// </summary>
        private int tarif;

        /// <summary>
        /// Set once rows with more than one configuration have been seen.
        /// </summary>
        public bool moreConfigs;
        /// <summary>
        /// isDelta and isStar can both be true when the range mixes wirings; Finish only marks
        /// unmeasured phases when the data is delta only.
        /// </summary>
        public bool isDelta;
        public bool isStar;
        /// <summary>
        /// Totals after period scaling, using the same slot layout as MezSum; TotSumT mirrors
        /// MezSumT.
        /// </summary>
        public double[] TotSum;
        public double[] TotSumT;
        /// <summary>
        /// Null for SMP data. For SIMON data, entry i is true once feeder set i has supplied data.
        /// </summary>
        public bool[] SetsExist;

        /// <summary>
        /// Only filled by the universal path; Init sets them back to null.
        /// </summary>
        public SumPUni[] P;
        public SumPUni[] Q;

        public JaltaroCalculator()
        {
        }
        public void Calculate(SmpMeasNameDB record, IDataSource ds, QUADETOR.Types.DateRange range,
            IDisposable session, BackgroundWorker BW, SmpElectricityMeterConfig customCfg, byte[] tarifs)
        {
            // Builds the archive description for the record; a null result means no archive is
            // known for it, so nothing is calculated.
            ArchDescriptionDB arch = ArchDescriptionDB.CreateArchiveDescription((byte)StorageMediumType.Simon, record.identifyDB);
            if (arch == null)
                return;
            // The fetched collection is disposed after the selected path has consumed it.
            var c = ds.GetRows(record, arch, range, session, 0, false, false, false);
            // Reports the total row count as the user state with 0 percent, so the receiver can
            // scale the later row counts.
            BW.ReportProgress(0, c.Count);
            // Archive types other than the three listed leave the results untouched.
            if (arch.archType == typeof(SmpArchiveMainDB))
                CalculateSMP(c, BW, customCfg);
            else if (arch.archType == typeof(SIMONArchiveMainDB))
            {
                CalculateSimonPQ(c, BW, customCfg);
            }
            else if (arch.archType == typeof(UniArchiveBase))
            {
                CalculateUNI(c, BW, tarifs);
            }
            c.Dispose();
        }

        /// <summary>
        /// Sums one SMP row per archive entry into 16 slots. The tariff and wiring are re-read only
        /// when the configuration object changes.
        /// </summary>
        private void CalculateSMP(RowCollection rc, BackgroundWorker BW, SmpElectricityMeterConfig customCfg)
        {
            double period;
            int per, i;
            int rowsCnt = 16;
            int cnt = 0;
            // Progress reporting and cancellation happen only when a worker is passed.
            bool cfgOk = BW != null;
            bool cfgFromCfg = false;
            Init(rowsCnt);
            SetsExist = null;
            SmpArchiveMainPDB pt;
            SmpElectricityMeterConfig elCfg = null;
            foreach (SmpArchiveMainDB v in rc)
            {
                if (v.conf != configO)
                {
                    if (configO != null)
                        moreConfigs = true;
                    configO = v.conf;
                    // A custom configuration given by the caller takes precedence over the tariff
                    // settings stored with the archive configuration.
                    elCfg = customCfg != null ? customCfg : (configO != null ? configO.jaltaroTarif : null);
                    if (elCfg != null)
                    {
                        // When ExternalInput is 1, the tariff comes from each row's Inc flag
                        // instead of the hourly table.
                        cfgFromCfg = elCfg.ExternalInput != 1;
                        if (cfgFromCfg)
                            Tarifs = elCfg.tarif24h;
                    }

                    delta = v.conf.isDeltaAron;
                    if (delta)
                        isDelta = true;
                    else
                        isStar = true;
                    // The period is compared only when the configuration changes, so rows are
                    // assumed to share a period within one configuration.
                    per = v.GetRecordPeriod();
                    if (per != PeriodO)
                    {
                        if (PeriodO != 0)
                        {
                            // Flushes the sums of the old period before switching. For example,
                            // PeriodO = 9000 gives a factor of 0.25, so a pending sum of 400 adds
                            // 100 to TotSum.
                            period = PeriodO / 36000.0;
                            for (i = 0; i < rowsCnt; i++)
                            {
                                TotSum[i] += MezSum[i] * period;
                                MezSum[i] = 0;
                                TotSumT[i] += MezSumT[i] * period;
                                MezSumT[i] = 0;
                            }
                        }
                        PeriodO = per;
                    }
                }
                // Subtracting 4 ms moves a record stamped exactly on the hour into the hour it
                // closes: 14:00:00.000 becomes 13:59:59.996 and uses Tarifs[13]. Without the
                // table, Inc selects tariff 1 and its absence tariff 0.
                tarif = cfgFromCfg ? Tarifs[v.key.TimeLocal.AddMilliseconds(-4).Hour] : v.Inc ? 1 : 0;
                // Delta rows supply only three-phase totals, so only slots 3/7 and 11/15 are
                // filled.
                if (delta)
                {
                    AddP3P(v.avg_Pc, 0);
                    AddP3P(v.avg_Qc, 8);
                }
                else
                {
                    pt = v.avg_Pminus;
                    // When there is no separate minus record, the signed overload of AddP splits
                    // each phase and the total by sign. Otherwise plus and minus phases come from
                    // separate records, and AddP3P adds only the three-phase total.
                    if (pt == null)
                        AddP(v.avg_Pc, 0);
                    else
                    {
                        AddP(v.avg_P, 0);
                        AddP(pt, 4);
                        AddP3P(v.avg_Pc, 0);
                    }
                    pt = v.avg_Qminus;
                    if (pt == null)
                        AddP(v.avg_Qc, 8);
                    else
                    {
                        AddP(v.avg_Q, 8);
                        AddP(pt, 12);
                        AddP3P(v.avg_Qc, 8);
                    }
                }
                // Cancellation stops the loop early, but Finish still runs, so the results hold
                // the rows read so far.
                if (cfgOk)
                {
                    if (BW.CancellationPending)
                        break;
                    cnt++;
                    if (cnt % 1000 == 0)
                        BW.ReportProgress(cnt);
                }
            }
            // Flushes the last period, which the loop never flushes itself.
            Finish(rowsCnt);
            if (cfgOk)
                BW.ReportProgress(cnt);
        }

        /// <summary>
        /// Same scheme as CalculateSMP, but each row carries up to 16 feeder sets, and each set
        /// gets its own 16-slot block, giving 256 slots.
        /// </summary>
        private void CalculateSimonPQ(RowCollection rc, BackgroundWorker BW, SmpElectricityMeterConfig customCfg)
        {
            double period;
            // lastSetIndex starts at 16 but is overwritten from the configuration before any set
            // is read.
            int per, lastSetIndex = 16, vorOffset, i;
            int rowsCnt = 256;
            int cnt = 0;
            bool cfgOk = BW != null;
            Init(rowsCnt);
            SetsExist = new bool[16];
            SmpArchiveMainPDB pt;
            SIMONSetDB[] setData;
            bool cfgFromCfg = false;
            SmpElectricityMeterConfig elCfg = null;
            foreach (SIMONArchiveMainDB v in rc)
            {
                if (v.conf != configO)
                {
                    if (configO != null)
                        moreConfigs = true;
                    configO = v.conf;
                    elCfg = customCfg != null ? customCfg : (configO != null ? configO.jaltaroTarif : null);
                    if (elCfg != null)
                    {
                        cfgFromCfg = elCfg.ExternalInput != 1;
                        if (cfgFromCfg)
                            Tarifs = elCfg.tarif24h;
                    }
                    delta = v.conf.isDeltaAron;
                    if (delta)
                        isDelta = true;
                    else
                        isStar = true;
                    per = v.GetRecordPeriod();
                    if (per != PeriodO)
                    {
                        if (PeriodO != 0)
                        {
                            period = PeriodO / 36000.0;
                            for (i = vorOffset = 0; i < rowsCnt; i++)
                            {
                                TotSum[i] += MezSum[i] * period;
                                MezSum[i] = 0;
                                TotSumT[i] += MezSumT[i] * period;
                                MezSumT[i] = 0;
                            }
                        }
                        PeriodO = per;
                    }
                    // The active feeder count is taken again with each configuration.
                    lastSetIndex = v.conf.arcConfig.NumberOfActiveFeeders;
                }
                setData = v.set;
                // Set i always uses block i * 16; the offset advances even for a null set, so the
                // blocks stay aligned with the set numbers.
                vorOffset = 0;
                tarif = cfgFromCfg ? Tarifs[v.key.TimeLocal.AddMilliseconds(-4).Hour] : v.Inc ? 1 : 0;
                if (delta)
                {
                    for (i = 0; i < lastSetIndex; i++)
                    {
                        if (setData[i] != null)
                        {
                            SetsExist[i] = true;
                            AddP3P(setData[i].avg_Pc, vorOffset);
                            AddP3P(setData[i].avg_Qc, vorOffset + 8);
                        }
                        vorOffset += 16;
                    }
                }
                else
                {
                    for (i = 0; i < lastSetIndex; i++)
                    {
                        if (setData[i] != null)
                        {
                            SetsExist[i] = true;
                            pt = setData[i].avg_Pminus;
                            if (pt == null)
                                AddP(setData[i].avg_Pc, vorOffset);
                            else
                            {
                                AddP(setData[i].avg_P, vorOffset);
                                AddP(pt, vorOffset + 4);
                                AddP3P(setData[i].avg_Pc, vorOffset);
                            }
                            pt = setData[i].avg_Qminus;
                            if (pt == null)
                                AddP(setData[i].avg_Qc, vorOffset + 8);
                            else
                            {
                                AddP(setData[i].avg_Q, vorOffset + 8);
                                AddP(pt, vorOffset + 12);
                                AddP3P(setData[i].avg_Qc, vorOffset + 8);
                            }
                        }
                        vorOffset += 16;
                    }
                }
                if (cfgOk)
                {
                    if (BW.CancellationPending)
                        break;
                    cnt++;
                    if (cnt % 1000 == 0)
                        BW.ReportProgress(cnt);
                }
            }
            Finish(rowsCnt);

            if (cfgOk)
                BW.ReportProgress(cnt);
        }

        /// <summary>
        /// Clears every shared result and accumulator so that a calculation never adds to the
        /// previous one. The tariff table starts with all zeros until a configuration supplies one.
        /// </summary>
        private void Init(int cnt)
        {
            P = null;
            Q = null;
            configO = null;
            moreConfigs = false;
            isDelta = false;
            isStar = false;
            PeriodO = 0;
            MezSum = new double[cnt];
            TotSum = new double[cnt];
            MezSumT = new double[cnt];
            TotSumT = new double[cnt];
            for (int i = 0; i < cnt; i++)
            {
                MezSum[i] = 0;
                TotSum[i] = 0;
                MezSumT[i] = 0;
                TotSumT[i] = 0;
            }
            Tarifs = new int[24];
        }

        /// <summary>
        /// Adds the last pending period to the totals. For delta-only data, a zero per-phase total
        /// in each 4-slot group becomes negative infinity, while the three-phase slot i + 3 keeps
        /// its value.
        /// </summary>
        private void Finish(int cnt)
        {
            double period = PeriodO / 36000.0;
            for (int i = 0; i < cnt; i++)
            {
                TotSum[i] += MezSum[i] * period;
                TotSumT[i] += MezSumT[i] * period;
            }
            if (isDelta && !isStar)
            {
                for (int i = 0; i < cnt; i += 4)
                {
                    if (TotSum[i] == 0)
                        TotSum[i] = double.NegativeInfinity;
                    if (TotSum[i + 1] == 0)
                        TotSum[i + 1] = double.NegativeInfinity;
                    if (TotSum[i + 2] == 0)
                        TotSum[i + 2] = double.NegativeInfinity;
                }
            }
        }

        /// <summary>
        /// Adds the three phase values of one record to slots index..index+2, skipping NaN and
        /// infinite values.
        /// </summary>
        private void AddP(SmpArchiveMainPDB p, int index)
        {
            float val = p.p1C;
            if (!QUADETORConvert.IsNaNorInfinity(val))
                MezSum[index] += val;
            val = p.p2C;
            if (!QUADETORConvert.IsNaNorInfinity(val))
                MezSum[index + 1] += val;
            val = p.p3C;
            if (!QUADETORConvert.IsNaNorInfinity(val))
                MezSum[index + 2] += val;
        }

        /// <summary>
        /// Splits each signed phase value and the three-phase total by sign. A positive value goes
        /// to slot index + k, and a non-positive value is negated into index + 4 + k. For example,
        /// p1C = -3 adds 3 to slot index + 4.
        /// </summary>
        private void AddP(SmpArchiveMainPsumDB p, int index)
        {
            float val = p.p1C;
            if (!QUADETORConvert.IsNaNorInfinity(val))
                if (val > 0)
                    MezSum[index] += val;
                else
                    MezSum[index + 4] -= val;
            val = p.p2C;
            if (!QUADETORConvert.IsNaNorInfinity(val))
                if (val > 0)
                    MezSum[index + 1] += val;
                else
                    MezSum[index + 5] -= val;
            val = p.p3C;
            if (!QUADETORConvert.IsNaNorInfinity(val))
                if (val > 0)
                    MezSum[index + 2] += val;
                else
                    MezSum[index + 6] -= val;
            // Only the three-phase total is also booked per tariff.
            val = p.p3PC;
            if (!QUADETORConvert.IsNaNorInfinity(val))
                if (val > 0)
                {
                    MezSum[index + 3] += val;
                    MezSumT[index + tarif] += val;
                }
                else
                {
                    MezSum[index + 7] -= val;
                    MezSumT[index + 4 + tarif] -= val;
                }
        }

        /// <summary>
        /// Books only the three-phase total, by sign and by tariff, using the same slots as the
        /// signed AddP.
        /// </summary>
        private void AddP3P(SmpArchiveMainPsumDB p, int index)
        {
            float val = p.p3PC;
            if (!QUADETORConvert.IsNaNorInfinity(val))
                if (val > 0)
                {
                    MezSum[index + 3] += val;
                    MezSumT[index + tarif] += val;
                }
                else
                {
                    MezSum[index + 7] -= val;
                    MezSumT[index + 4 + tarif] -= val;
                }
        }

        /// <summary>
        /// Handles universal archive rows, whose available quantities depend on the row type. Each
        /// SumPUni finds its properties by name on that type.
        /// </summary>
        private void CalculateUNI(RowCollection rc, BackgroundWorker BW, byte[] tarifTable)
        {
            Type t, tLast = null;
            uint per, perLast = 0;
            double period = 0;
            // Slot 0 holds the three-phase total, and slots 1..8 hold the quantities numbered 1 to
            // 8.
            P = new SumPUni[9];
            Q = new SumPUni[9];
            // The tariff index read from the table has to be below this count, because it indexes
            // the SumPUni arrays directly.
            int tarifCount = 8;
            P[0] = new SumPUni("P_avg_3P_C", "P_avg_3P+_C", "P_avg_3P-_C", tarifCount);
            P[1] = new SumPUni("P_avg_P1_C", "P_avg_P1+_C", "P_avg_P1-_C", tarifCount);
            P[2] = new SumPUni("P_avg_P2_C", "P_avg_P2+_C", "P_avg_P2-_C", tarifCount);
            P[3] = new SumPUni("P_avg_P3_C", "P_avg_P3+_C", "P_avg_P3-_C", tarifCount);
            P[4] = new SumPUni("P_avg_P4_C", "P_avg_P4+_C", "P_avg_P4-_C", tarifCount);
            P[5] = new SumPUni("P_avg_P5_C", "P_avg_P5+_C", "P_avg_P5-_C", tarifCount);
            P[6] = new SumPUni("P_avg_P6_C", "P_avg_P6+_C", "P_avg_P6-_C", tarifCount);
            P[7] = new SumPUni("P_avg_P7_C", "P_avg_P7+_C", "P_avg_P7-_C", tarifCount);
            P[8] = new SumPUni("P_avg_P8_C", "P_avg_P8+_C", "P_avg_P8-_C", tarifCount);
            Q[0] = new SumPUni("Q_avg_3Q_C", "Q_avg_3Q+_C", "Q_avg_3Q-_C", tarifCount);
            Q[1] = new SumPUni("Q_avg_Q1_C", "Q_avg_Q1+_C", "Q_avg_Q1-_C", tarifCount);
            Q[2] = new SumPUni("Q_avg_Q2_C", "Q_avg_Q2+_C", "Q_avg_Q2-_C", tarifCount);
            Q[3] = new SumPUni("Q_avg_Q3_C", "Q_avg_Q3+_C", "Q_avg_Q3-_C", tarifCount);
            Q[4] = new SumPUni("Q_avg_Q4_C", "Q_avg_Q4+_C", "Q_avg_Q4-_C", tarifCount);
            Q[5] = new SumPUni("Q_avg_Q5_C", "Q_avg_Q5+_C", "Q_avg_Q5-_C", tarifCount);
            Q[6] = new SumPUni("Q_avg_Q6_C", "Q_avg_Q6+_C", "Q_avg_Q6-_C", tarifCount);
            Q[7] = new SumPUni("Q_avg_Q7_C", "Q_avg_Q7+_C", "Q_avg_Q7-_C", tarifCount);
            Q[8] = new SumPUni("Q_avg_Q8_C", "Q_avg_Q8+_C", "Q_avg_Q8-_C", tarifCount);
            List<SumPUni> lst = null;
            List<SumPUni> lstDiv = null;
            DateTime dt;
            int tarif2 = 0;
            int cnt = 0;
            foreach (UniArchiveBase v in rc)
            {
                dt = v.TimeLocal;
                t = v.GetType();
                per = v.Period;
                // When the row type changes, each accumulator is re-bound. It joins lst if it has
                // a signed average, lstDiv if it has separate plus and minus properties, or
                // neither.
                if (t != tLast)
                {
                    lst = new List<SumPUni>();
                    lstDiv = new List<SumPUni>();
                    foreach (var u in P)
                        u.Set(t, lst, lstDiv);
                    foreach (var u in Q)
                        u.Set(t, lst, lstDiv);
                    tLast = t;
                }
                if (per != perLast)
                {
                    // The pending sums belong to the previous period, so they are scaled by
                    // perLast. On the first row perLast is 0, and nothing is pending yet.
                    period = perLast / 3600000.0;
                    foreach (var u in lst)
                        u.SumPeriod(period);
                    foreach (var u in lstDiv)
                        u.SumPeriod(period);
                    perLast = per;
                }
                // The table is indexed by minute of the day: 13:45 reads entry 825, so it needs
                // 1440 entries.
                tarif2 = tarifTable[dt.Hour * 60 + dt.Minute];
                foreach (var u in lst)
                    u.Add(v, tarif2);
                foreach (var u in lstDiv)
                    u.AddPM(v, tarif2);
                
                cnt++;
                // Progress and cancellation are checked only every 10000 rows.
                if (cnt % 10000 == 0)
                {
                    if (BW.CancellationPending)
                        break;
                    BW.ReportProgress(cnt);
                }
            }
            // Flushes the last period after the loop, including after a cancellation; the lists
            // stay null when there were no rows.
            period = perLast / 3600000.0;
            if (lst != null)
            {
                foreach (var u in lst)
                    u.SumPeriod(period);
            }
            if (lstDiv != null)
            {
                foreach (var u in lstDiv)
                    u.SumPeriod(period);
            }
        }

        /// <summary>
        /// Accumulates one quantity per tariff, split into plus and minus energy. Values are
        /// collected in the pending arrays ending in M, and SumPeriod moves them into SumPlus and
        /// SumMinus.
        /// </summary>
        public class SumPUni
        {
            public double[] SumPlus;
            public double[] SumMinus;
            /// <summary>
            /// True when the last row type bound through Set provides this quantity in either form.
            /// </summary>
            public bool ExistAny;

            private string nameAvg;
            private string namePlus;
            private string nameMinus;

            private double[] SumPlusM;
            private double[] SumMinusM;

            private PropertyDescEx prop;
            private PropertyDescEx propP;
            private PropertyDescEx propM;

            public SumPUni(string nameAvg, string namePlus, string nameMinus, int tariffsCount)
            {
                ExistAny = false;
                this.nameAvg = nameAvg;
                this.namePlus = namePlus;
                this.nameMinus = nameMinus;

                SumPlus = new double[tariffsCount];
                SumMinus = new double[tariffsCount];
                SumPlusM = new double[tariffsCount];
                SumMinusM = new double[tariffsCount];
                for (int i = 0; i < tariffsCount; i++)
                {
                    SumPlus[i] = 0;
                    SumMinus[i] = 0;
                    SumPlusM[i] = 0;
                    SumMinusM[i] = 0;
                }
            }

            /// <summary>
            /// Used when the row type has separate plus and minus properties; both values are added
            /// unchanged.
            /// </summary>
            public void AddPM(UniArchiveBase row, int tariff)
            {
                float val = (float)propP.GetValue(row);
                SumPlusM[tariff] += val;
                val = (float)propM.GetValue(row);
                SumMinusM[tariff] += val;
            }

            /// <summary>
            /// Used when only a signed average exists. A negative value is negated into the minus
            /// sum, so -2 adds 2 to SumMinusM.
            /// </summary>
            public void Add(UniArchiveBase row, int tariff)
            {
                float val = (float)prop.GetValue(row);
                if (val >= 0)
                    SumPlusM[tariff] += val;
                else
                    SumMinusM[tariff] -= val;
            }

            /// <summary>
            /// Prefers the separate plus and minus properties and falls back to the signed average
            /// when either one is missing. When no property is found, the accumulator joins no
            /// list.
            /// </summary>
            public void Set(Type t, List<SumPUni> lst, List<SumPUni> lstDiv)
            {
                ExistAny = false;
                propP = PropertyDescEx.GetByName2(namePlus, t);
                if (propP == null)
                {
                    prop = PropertyDescEx.GetByName2(nameAvg, t);
                    if (prop != null)
                    {
                        ExistAny = true;
                        lst.Add(this);
                    }
                }
                else
                {
                    propM = PropertyDescEx.GetByName2(nameMinus, t);
                    if (propM == null)
                    {
                        prop = PropertyDescEx.GetByName2(nameAvg, t);
                        if (prop != null)
                        {
                            ExistAny = true;
                            lst.Add(this);
                        }
                    }
                    else
                    {
                        ExistAny = true;
                        lstDiv.Add(this);
                    }
                }
            }

            /// <summary>
            /// Multiplies the pending sums by the period factor into the totals and clears them, so
            /// each pending value is counted once.
            /// </summary>
            public void SumPeriod(double period)
            {
                for (int i = 0, ii = SumPlusM.Length; i < ii; i++)
                {
                    SumPlus[i] += period * SumPlusM[i];
                    SumMinus[i] += period * SumMinusM[i];
                    SumPlusM[i] = 0;
                    SumMinusM[i] = 0;
                }
            }

            /// <summary>
            /// Rounds each tariff total to single precision before adding them up.
            /// </summary>
            public double GetSumTarifsPlus()
            {
                double ret = 0;
                foreach (double d in SumPlus)
                {
                    float v = (float)d;
                    ret += v;
                }
                return ret;
            }

            public double GetSumTarifsMinus()
            {
                double ret = 0;
                foreach (double d in SumMinus)
                {
                    float v = (float)d;
                    ret += v;
                }
                return ret;
            }
        }
    }
}
