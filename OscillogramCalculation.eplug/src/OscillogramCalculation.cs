/*
 * Computes per-interval electrical quantities from stored oscillogram archives and writes them as
 * new archive records, all inside one data-store transaction. Do reads the options built by the
 * settings form and loads every selected record's rows. It then streams each row's sample arrays
 * through one ChanelCalculator per active channel. Samples are grouped into blocks of one period
 * or half a period, blocks are grouped into output rows, and each finished output row is appended
 * through a UniAppender. CreateArchive must run before any output row is created, because it
 * resets the calculators and binds their accessors to the generated row type. Any exception rolls
 * back the transaction after the loaded rows are disposed and the open appender is abandoned.
 */
using DevExpress.XtraEditors;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using log4net;
using Meta.Numerics;
using Meta.Numerics.SignalProcessing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace OscillogramCalculation.eplug
{
    /// <summary>
    /// Registers the class as a data-processing plugin for UniArchiveBase archives. CreateSetting
    /// supplies the options form, and Do performs the calculation with that form.
    /// </summary>
    [PluginID(1281)]
    [PluginDesc("Oscillogram Calculations", "Calculate quantities from oscilogram (U, I, THD, Harmonics....) and save to archive")]
    [PluginDesc("cs", "Oscilogram Výpočty", "Vypočítá veličiny z oscilogramu (U, I, THD, Harmonické....) a uloží je do archivu")]
    [PluginDesc("de", "Oszillogrammberechnungen", "Berechnen Sie die Mengen aus dem Oszillogramm (U, I, THD, Harmonische ...) und speichern Sie sie im Archiv")]
    [PluginMenu("Oscillogram Calculations")]
    [PluginMenu("cs", "Oscilogram Výpočty")]
    [PluginMenu("de", "Oszillogrammberechnungen")]
    [PluginTypeSupport(typeof(UniArchiveBase), 11)]
    [PluginBeta]
    public class OscillogramCalculation : IDataProcessing
    {
        /// <summary>
        /// Used only in the catch cleanup of Do. Failures while disposing, finishing or rolling
        /// back are logged there, so the original exception is the one rethrown.
        /// </summary>
        static readonly ILog log = LogManager.GetLogger(typeof(OscillogramCalculation));

        /// <summary>
        /// Returns the form whose setting object Do later reads. Do casts its form argument to
        /// SettingForm, so it needs the form created here.
        /// </summary>
        public Form CreateSetting(List<SmpMeasNameDB> records, DateRange selRange, List<ArchDescriptionDB> archs, IDataSource ds)
        {
            return (new SettingForm(records, selRange, archs, ds));
        }

        /// <summary>
        /// Runs the calculation over every selected record, reporting progress per loaded and
        /// processed row and honouring cancellation.
        /// </summary>
        public void Do(Form settingFrm, IOperationManager opManager)
        {
            // These are declared outside the try so the catch block can dispose rows, abandon the
            // appender and roll back whatever was reached before the failure.
            RowCollection[] ArchDatas = null;
            UniAppender appender = null;
            IDataSource ds = null;
            DevExpress.Xpo.Session session = null;
            // Set only after BeginTransactionG and cleared after the commit, so the catch rolls
            // back only a transaction that is still open.
            bool tStart = false;

            try
            {
                //setting
                var setting = (settingFrm as SettingForm).setting;
                var arch = setting.arch;
                ds = setting.ds;
                var range = setting.range;

                // Falls back to the default session when the data source does not return an XPO
                // session.
                session = ds.NewSession() as DevExpress.Xpo.Session;
                if (session == null)
                    session = DevExpress.Xpo.Session.DefaultSession;

                var recs = setting.recs;
                var chanels = setting.Chanels.ToArray();

                // With no configured channels nothing is read and no transaction is started.
                if (chanels.Length == 0)
                    return;

                // Frequency output depends only on the first configured channel's flag, and the
                // flag is fixed for the whole run.
                var freqOut = chanels[0].freqE;

                ds.DataStore.BeginTransactionG(session);
                tStart = true;

                var recsCount = recs.Count;
                int Interval = setting.Interval;

                // OperationCount becomes the total row count of all records as they load, and
                // OperationsCompleted counts processed rows, so progress is measured against the
                // whole job.
                DownloadProgressSummary opSummary = new DownloadProgressSummary(0, null);

                ArchDatas = new RowCollection[recsCount];

                //loading rows
                for (int i = 0; i < recsCount; i++)
                {
                    // All records are loaded up front. Each collection is disposed and released
                    // once its record has been processed.
                    ArchDatas[i] = ds.GetRows(recs[i], arch, range, session, 0, false, false, true);
                    opSummary.OperationCount += (uint)ArchDatas[i].Count;
                    opManager.ReportProgress(opSummary, null);
                }

                Type lTp = null;
                Type t = null;
                Type archType = null;

                PropertyDescEx Pskip = null;
                PropertyDescEx Pspp = null;
                PropertyDescEx Psr = null;

                UniArchiveBase arcRowOut = null;
                ChanelCalculator[] chanels_active = null;

                // This state is shared across rows. cntS counts samples in the current block, cntP
                // counts finished blocks in the current output row, pshort is the block length and
                // tAddInt is the number of blocks per output row. lenroz is the per-channel sample
                // count of the current archive type, and ospp is the spp the current appender was
                // built for.
                int cntS = 0;
                int lenroz = 0;
                int cntP = 0;
                ushort skip = 0;
                ushort spp = 128;
                ushort ospp = 0;
                int pshort = 0;
                int tAddInt = 0;


                ConfigBase actCfg = null;
                int change_ReferenceChannel = 0;

                DateTime lastT = DateTime.MinValue;

                int steps = 0;

                for (int r = 0; r < recsCount; r++)
                {
                    appender = null;
                    var rec = recs[r];
                    var ArchData = ArchDatas[r];

                	// An output record is created only when the source record has rows, so an
                	// empty input record yields no output record.
                	SmpMeasNameDB newRec_id = (ArchData.Count > 0) ? CreateRecord(rec, setting.Record, setting.Objekt, ds, session) : null;

                    // Per-record reset. A null lTp forces the archive-type branch on the first
                    // row, and a null actCfg forces SetCfg on it.
                    lTp = null;
                    cntS = 0;
                    lastT = DateTime.MinValue;
                    actCfg = null;

                    foreach (UniArchiveBase row in ArchData)
                    {
                        t = row.GetType();

                        var sTime = row.key.Time;

                        //new archive
                        if (lTp != t)
                        {
                            // The row has a different archive type than the previous one.
                            // Accessors are resolved again, and channels missing from this type
                            // drop out of chanels_active. ospp is cleared so that the spp test
                            // below takes the branch that builds a new output archive.
                            lTp = t;
                            lenroz = 0;
                            ospp = 0;
                            skip = 0;

                            // Skip_C, Samples per Period_C and Sample Rate_C are read from every
                            // row below, so each source type has to provide them.
                            Pskip = PropertyDescEx.GetByName2("Skip_C", t);

                            Pspp = PropertyDescEx.GetByName2("Samples per Period_C", t);
                            Psr = PropertyDescEx.GetByName2("Sample Rate_C", t);

                            foreach (var ch in chanels)
                                ch.SetByType(t);

                            // Order is kept, so chanels_active[0] is the first configured channel
                            // present in this type. It supplies lenroz and carries the frequency
                            // property.
                            chanels_active = ChanelCalculator.GetActive(chanels);
                            steps = chanels_active.Length;

                            if (steps > 0)
                            {
                                chanels_active[0].ReadData(row);
                                // Every active channel is indexed with this same length in the
                                // sample loop.
                                lenroz = chanels_active[0].oscData.Length;
                            }
                        }

                        // skip is the first sample index processed in each row; samples before it
                        // are never added.
                        skip = (ushort)Pskip.GetValue(row);
                        spp = (ushort)Pspp.GetValue(row);

                        // The block length matches the current appender. Only a gap of more than
                        // 300 ms between row timestamps restarts the blocks; it drops the partial
                        // block and the partial output row, while the appender stays open.
                        if (spp == ospp)
                        {
                            if (lastT.AddMilliseconds(300) < sTime)
                            {
                                cntP = 0;
                                cntS = 0;
                                foreach (var d in chanels)
                                    d.Clear();
                            }
                        }
                        else
                        {
                            // A new spp, which also covers the first row of a record or archive
                            // type. Partial blocks are dropped and a new output archive is built,
                            // because the FFT length, the filter and the harmonic limit all depend
                            // on spp.
                            cntP = 0;
                            cntS = 0;

                            // Intervals below 20 ms emit one row per half-period block, unless
                            // harmonics or THD are computed: their FFT needs a whole period.
                            if (Interval < 20 && !chanels_active.Any(c => c.harmE))
                            {
                                // Example: spp = 128 with Interval = 10 gives 64-sample blocks and
                                // one output row per block.
                                pshort = spp / 2;
                                tAddInt = 1;
                            }
                            else
                            {
                                // One period per block. Example for the line below: spp = 128 and
                                // lenroz = 1280 give 10 periods per row and 200 / 10 = 20 ms per
                                // period. Interval = 1000 then gives 50 blocks per output row.
                                pshort = spp;
                                // Number of blocks per output row. lenroz/spp is the number of
                                // periods stored per archive row, and 200 / that value gives the
                                // ms per period used to convert Interval (ms) into periods. lenroz
                                // must be at least spp, and 200 must be divisible without a zero
                                // quotient, or this divides by zero. With no active channel lenroz
                                // is 0 and no samples are processed, so one block is used.
                                tAddInt = lenroz == 0 ? 1 : Interval / (200 / (lenroz / spp));
                            }

                            // Remembered so that following rows with the same spp keep this
                            // appender and the calculator state.
                            ospp = spp;

                            // The previous output archive of this record is closed first, so each
                            // spp change within a record starts a further archive.
                            if (appender != null)
                                appender.Finish(true);

                            // CreateArchive calls Set(spp) on each active channel, which resets
                            // the accumulators. It also returns the generated row type through
                            // archType, and every output row is created from that type.
                            appender = CreateArchive(chanels_active, ds, session, newRec_id, (uint)Interval, ref archType, spp);
                        }

                        lastT = sTime;

                        // A new config resets the crossing-detector limits and the reference
                        // channel used for frequency output.
                        var cfg = row.Cfg;
                        if (cfg != actCfg)
                        {
                            foreach (var ch in chanels)
                                ch.SetCfg(cfg);

                            // Read by the frequency branch. 0, 1 or 2 select the U channel of that
                            // phase, and 3 selects the first U channel with a finite frequency.
                            change_ReferenceChannel = cfg.Install_ReferenceChannel;
                            actCfg = cfg;
                        }

                        // Sample rate in samples per second. It converts sample indexes into time
                        // offsets from the row timestamp.
                        float sr = (float)Psr.GetValue(row);

                        // Each channel's samples for this row are fetched before the loop, which
                        // walks all channels in lockstep.
                        foreach (var c in chanels_active)
                            c.ReadData(row);

                        // Blocks run across row boundaries. cntS and cntP carry over, so a period
                        // split between two rows is completed with samples from the next row.
                        for (int i = skip; i < lenroz; i++)
                        {
                            foreach (var c in chanels_active)
                                c.AddValue(sTime, sr, i, cntS);

                            cntS++;

                            // The block is full. Every block ends in exactly one SumST, either in
                            // the else branch below or as the first step of Sum.
                            if (cntS >= pshort)
                            {
                                cntP++;

                                if (cntP >= tAddInt)
                                {
                                    // Each output row is a new instance of the type generated by
                                    // CreateArchive, bound to the current session.
                                    arcRowOut = Activator.CreateInstance(archType, session) as UniArchiveBase;

                                    // The timestamp is that of the sample after the last one in
                                    // the block. Example: sr = 6400 and i = 127 add 128 / 6400 =
                                    // 0.02 s to the row time.
                                    arcRowOut.Time = sTime.AddSeconds((i + 1) / sr);

                                    // Sum runs before the frequency step, so each channel's fAvg
                                    // already holds the value for this output row.
                                    foreach (var c in chanels_active)
                                        c.Sum(arcRowOut, cntS, cntP);

                                    //frequency
                                    if (freqOut && steps > 0)
                                    {
                                        // PfAvg is bound only on the first active channel, and
                                        // only when that channel has frequency averaging enabled;
                                        // otherwise no frequency is written.
                                        var ph_pd = chanels_active[0].PfAvg;

                                        if (ph_pd != null)
                                        {
                                            // If no U channel has the reference phase, the
                                            // frequency property is not set on this row.
                                            if (change_ReferenceChannel == 0)
                                            {
                                                var ch = chanels_active.FirstOrDefault(a => a.Phase == 0 && a.bName == "U");
                                                if (ch != null)
                                                    ph_pd.SetValue(arcRowOut, ch.fAvg);
                                            }
                                            else if (change_ReferenceChannel == 1)
                                            {
                                                var ch = chanels_active.FirstOrDefault(a => a.Phase == 1 && a.bName == "U");
                                                if (ch != null)
                                                    ph_pd.SetValue(arcRowOut, ch.fAvg);
                                            }
                                            else if (change_ReferenceChannel == 2)
                                            {
                                                var ch = chanels_active.FirstOrDefault(a => a.Phase == 2 && a.bName == "U");
                                                if (ch != null)
                                                    ph_pd.SetValue(arcRowOut, ch.fAvg);
                                            }
                                            else if (change_ReferenceChannel == 3)
                                            {
                                                // Falls back to NaN when no U channel has a finite
                                                // frequency.
                                                var ch = chanels_active.FirstOrDefault(a => a.bName == "U" && !QUADETORConvert.IsNaNorInfinity(a.fAvg));
                                                ph_pd.SetValue(arcRowOut, ch == null ? Single.NaN : ch.fAvg);
                                            }
                                        }


                                    }

                                    //add row
                                    bool isNew;
                                    // The row is serialised and appended to the current output
                                    // archive.
                                    appender.AddRow(arcRowOut.toByteArray(), out isNew);

                                    // Only cntP is reset here; cntS is reset below for every full
                                    // block.
                                    cntP = 0;
                                }
                                else
                                {
                                    // A finished block that does not end an output row is folded
                                    // into the running sums.
                                    foreach (var c in chanels_active)
                                        c.SumST(cntS);
                                }

                                cntS = 0;
                            }
                        }

                        // Progress and cancellation are checked every 100 rows. Cancelling leaves
                        // the row loop, and the record is still finished with the output written
                        // so far.
                        if (++opSummary.OperationsCompleted % 100 == 0)
                        {
                            opManager.ReportProgress(opSummary, null);
                            if (opManager.isCanceling) break;
                        }
                    }

                    // The rows of this record are released before the next record is processed.
                    ArchData.Dispose();

                    if (appender != null)
                    {
                        appender.Finish(true);
                        appender = null;
                    }

                    // On cancel, the collections of the remaining records are disposed and the
                    // loop ends. The transaction is still committed with what has been written.
                    if (opManager.isCanceling)
                    {
                        for (int i = r; i < recsCount; i++)
                        {
                            ArchDatas[i].Dispose();
                            ArchDatas[i] = null;
                        }

                        break;
                    }
                    else
                    {
                        // Clearing the reference keeps the catch block from disposing this
                        // collection again.
                        ArchDatas[r] = null;
                    }
                }

                // One transaction spans all output records and archives. SetUnsavedChange follows
                // the commit.
                ds.DataStore.CommitTransactionG(session);
                ds.SetUnsavedChange();
                tStart = false;

                opManager.ReportProgress(opSummary, null);
            }
            catch
            {
                // Each cleanup step has its own try, so a failure in one does not skip the others.
                // The original exception is rethrown at the end.
                try
                {
                    if (ArchDatas != null)
                        foreach (var aD in ArchDatas)
                            if (aD != null)
                                aD.Dispose();
                }
                catch (Exception exc)
                {
                    log.Error(exc);
                }

                try
                {
                    // The appender open at the failure is finished with false, unlike the
                    // Finish(true) calls on the normal path.
                    if (appender != null)
                        appender.Finish(false);
                }
                catch (Exception exc)
                {
                    log.Error(exc);
                }

                try
                {
                    if (tStart)
                        ds.DataStore.RollBackTransactionG(session);
                }
                catch (Exception exc)
                {
                    log.Error(exc);
                }

                throw;
            }
        }

        /// <summary>
        /// Builds and saves the output record. $Record$ and $Object$ in the configured names are
        /// replaced by the source measurement name and the source object's path. Example: object
        /// name "$Object$" and record name "$Record$ calc", for record "M1" at path "P", give "P/M1
        /// calc". The identify structure is rebuilt from its byte array into a new object. The
        /// instance returned by SaveRecord is the one used.
        /// </summary>
        SmpMeasNameDB CreateRecord(SmpMeasNameDB rec, string recName, string objName, IDataSource ds, object session)
        {
            var dataStore = ds.DataStore;
            string path = rec.identifyDB.objekt.GetPath(null, 0);

            recName = recName.Replace("$Record$", rec.measName).Replace("$Object$", path);
            objName = objName.Replace("$Record$", rec.measName).Replace("$Object$", path);

            var id = new SmpIdentify(rec.identifyDB.toByteArray());

            var newRec_id = new SmpMeasNameDB(objName + "/" + recName, id, session as DevExpress.Xpo.Session);
            var newRec_id_db = ds.DataStore.SaveRecord(newRec_id);

            return (newRec_id_db);
        }

        /// <summary>
        /// Creates one output archive definition for a given spp and returns an appender for it.
        /// Set(spp) runs first because it resets the accumulators and builds the filtered harmonic
        /// list that AddPropDescHarm reads. Descriptors are added one quantity at a time across all
        /// channels, giving the column groups RMS avg, min and max, then frequency, then THD avg,
        /// min and max, then harmonic amplitude and angle, min and max. The generated type is
        /// returned through t, and SetProp binds each channel to it.
        /// </summary>
        UniAppender CreateArchive(ChanelCalculator[] chanels, IDataSource ds, object session, SmpMeasNameDB record, uint period, ref Type t, int spp)
        {
            //sem vypocty
            UniTypeDescription uTD = new UniTypeDescription();
            var props = new List<PropDesc>();
            foreach (var ch in chanels)
                ch.Set(spp);

            foreach (var ch in chanels)
                ch.AddPropDescRMSAvg(props);

            foreach (var ch in chanels)
                ch.AddPropDescRMSMin(props);

            foreach (var ch in chanels)
                ch.AddPropDescRMSMax(props);

            // Only one frequency column is created. It comes from the first channel and its name
            // has no channel suffix.
            if (chanels.Length > 0)
                chanels[0].AddPropDescFAvgX(props);

            foreach (var ch in chanels)
                ch.AddPropDescTHDAvg(props);

            foreach (var ch in chanels)
                ch.AddPropDescTHDMin(props);

            foreach (var ch in chanels)
                ch.AddPropDescTHDMax(props);

            foreach (var ch in chanels)
                ch.AddPropDescHarm(props);

            foreach (var ch in chanels)
                ch.AddPropDescHarmMin(props);

            foreach (var ch in chanels)
                ch.AddPropDescHarmMax(props);

            uTD.Props = props;
            // uTD.Get yields the runtime row type from which Do creates every output row.
            t = uTD.Get();

            foreach (var ch in chanels)
                ch.SetProp(t);

            var ArchiveDef = new UniArchiveDefinition(uTD, session as DevExpress.Xpo.Session);
            // The instance returned by SaveArchiveDef is the one passed to the appender.
            ArchiveDef = ds.DataStore.SaveArchiveDef(ArchiveDef);

            // period is the requested Interval in milliseconds, passed in by Do.
            UniAppender appender = new UniAppender(record, ArchiveDef, 0, period, ds.DataStore, session as DevExpress.Xpo.Session, 0, true);

            return appender;
        }


        /// <summary>
        /// A per-channel calculator. It takes samples one at a time through AddValue, closes each
        /// block with SumST and writes one output row's values with Sum. Accumulators span blocks
        /// until Sum resets them. Set rebuilds everything for a new spp, and Clear resets the state
        /// after a time gap.
        /// </summary>
        public class ChanelCalculator
        {
            #region def

            /// <summary>
            /// Samples of the current source row, replaced by ReadData.
            /// </summary>
            public float[] oscData;

            private string chName;
            private string Unit;

            public string bName;
            public int Phase;
            string ph;

            /// <summary>
            /// Accessor for this channel's sample array in the current source type. It is null when
            /// the type lacks the array, which removes the channel in GetActive.
            /// </summary>
            public PropertyDescEx prop;

            #region rms
            public PropDesc PDrmsAvg, PDrmsMin, PDrmsMax;
            public PropertyDescEx PrmsAvg, PrmsMin, PrmsMax;
            /// <summary>
            /// rmsSum is the sum of squares of the current block, and rmsSumHW is the sum of block
            /// RMS values in the current output row. rmsMin and rmsMax are the extremes of those
            /// block values.
            /// </summary>
            float rmsSum, rmsMin, rmsMax, rmsSumHW;
            bool rmsMinE, rmsMaxE, rmsAvgE;
            #endregion

            #region harmonic
            public PropDesc PDharmAmp, PDharmAng, PDharmMin, PDharmMax;
            public PropDesc PDTHD, PDTHDMin, PDTHDMax;
            public PropertyDescEx PTHD, PTHDMin, PTHDMax;
            /// <summary>
            /// Harmonic arrays are written through FieldInfo as byte arrays, while scalar values
            /// use PropertyDescEx.
            /// </summary>
            public FieldInfo PharmAmp,PharmAng, PharmMin, PharmMax;

            /// <summary>
            /// harmCnt is spp / 2. THD sums bins 2 to harmCnt − 1, and harmonic orders at or above
            /// harmCnt are dropped.
            /// </summary>
            int harmCnt;
            /// <summary>
            /// Scales an unnormalised FFT magnitude to RMS as sqrt2 / spp. Example: a sine of
            /// amplitude 325 over 128 samples gives a bin magnitude of 325 × 64 = 20800, and 20800
            /// × 1.414 / 128 ≈ 229.8, which is its RMS.
            /// </summary>
            float lensqrt;
            FourierTransformer FT;
            Complex[] data;

            /// <summary>
            /// harmsO holds the requested orders. harms holds those kept by Set, the ones below
            /// harmCnt, and cntHarms is their count.
            /// </summary>
            int[] harmsO, harms;
            int cntHarms;
            bool harmMinMaxE, harmMinE, harmMaxE, harmAvgE, harmAngE, thdAvgE, thdMinE, thdMaxE, thdE;
            public bool harmE;
            /// <summary>
            /// harmSum adds complex bin values, so averaging is done on vectors. harmMin and
            /// harmMax hold squared magnitudes until Sum converts them.
            /// </summary>
            Complex[] harmSum;
            float[] harmMin, harmMax;
            float thdSum, thdMin, thdMax;
            /// <summary>
            /// Converts radians from Atan2 to degrees.
            /// </summary>
            const float C180Pi = (float)(180 / Math.PI);
            const float sqrt2 = (float)(1.4142135623731d);
            #endregion

            #region frequency
            public PropDesc PDfAvg, PDfMin, PDfMax;
            public PropertyDescEx PfAvg, PfMin, PfMax;
            IFilterF filter;
            /// <summary>
            /// Hysteresis limits for crossing detection, replaced by ±Unom / 20 in SetCfg. Example:
            /// Unom = 230 gives ±11.5.
            /// </summary>
            float limH=10, limL=-10;
            bool fAvgE, fminE, fmaxE;
            public bool freqE;

            /// <summary>
            /// While skip is set, the first skipCnt filtered samples after a reset are not used for
            /// crossing detection. Set makes skipCnt spp / 3.
            /// </summary>
            bool skip = true;
            /// <summary>
            /// Time, index, sample rate and filtered value of the latest sample below limL. They
            /// are kept so a crossing can be interpolated across a row boundary.
            /// </summary>
            int lastLInd;
            DateTime lastLST;
            float lastLVal;
            float lastLsr;
            /// <summary>
            /// Set after a sample below limL and cleared when a crossing is recorded, so only one
            /// rising crossing counts per dip.
            /// </summary>
            bool isL;
            int skipCntr;
            int skipCnt;
            /// <summary>
            /// Interpolated rising crossing times. Sum derives frequency from them and keeps the
            /// last one.
            /// </summary>
            List<DateTime> zeros;

            /// <summary>
            /// NaN until Sum finds at least two crossings. Do reads fAvg of the reference channel.
            /// </summary>
            public float fAvg = Single.NaN;
            public float fMin = Single.NaN;
            public float fMax = Single.NaN;
            #endregion
            #endregion

            public ChanelCalculator(string chName, string bName, int phase, string Unit,
                bool rmsAvg, bool rmsMin, bool rmsMax,
                bool thdAvg, bool thdMin, bool thdMax,
                bool harmAvg, bool harmMin, bool harmMax, bool harmAng, int[] harms,
                bool fAvg, bool fMin, bool fMax)
            {
                this.Unit = Unit;

                this.bName = bName;
                this.chName = chName;
                Phase = phase;

                // Phase index 0 gives the suffix "1" used in column names.
                ph = (phase + 1).ToString();

                this.rmsAvgE = rmsAvg;
                this.rmsMinE = rmsMin;
                this.rmsMaxE = rmsMax;

                thdAvgE = thdAvg;
                thdMinE = thdMin;
                thdMaxE = thdMax;
                thdE = thdAvg | thdMin | thdMax;

                harmAvgE = harmAvg;
                harmMinE = harmMin;
                harmMaxE = harmMax;
                harmMinMaxE = harmMin | harmMax;
                harmAngE = harmAng;
                // THD also needs the FFT, so any THD option enables the harmonic path.
                harmE = thdE || harmMinMaxE || harmAvgE || harmAngE;

                harmsO = harms;


                fAvgE = fAvg;
                fminE = fMin;
                fmaxE = fMax;
                freqE = fAvg | fMin | fMax;

                zeros = new List<DateTime>();
            }

            public bool isAny
            {
                get { return thdE || harmE || rmsAvgE || rmsMaxE || rmsMinE || freqE; }
            }

            internal void SetCfg(ConfigBase cfg)
            {
                this.limH = cfg.Install_Unom / 20f;
                this.limL = -limH;
            }

            public void SetByType(Type t)
            {
                prop = PropertyDescEx.GetByName2(chName, t);
            }

            public void ReadData(UniArchiveBase row)
            {
                // The sample array is taken from the row by the accessor. A value that is not a
                // float array gives null.
                oscData = prop.GetValue(row) as float[];
            }

            /// <summary>
            /// Adds the sample at index of the current row as the cntS-th sample of the block. Its
            /// square feeds the RMS, its filtered value drives the rising-crossing detector, and
            /// the raw value is stored for the block FFT.
            /// </summary>
            public void AddValue(DateTime sTime, float sr, int index, int cntS)
            {
                float d = oscData[index];
                rmsSum += d * d;

                if (freqE)
                {
                    float ut = filter.Filter(d);

                    if (skip)
                    {
                        skipCntr++;
                        if (skipCntr >= skipCnt)
                            skip = false;
                    }
                    else
                    {
                        // A rise above limH after a dip below limL counts as one rising crossing.
                        if (ut > limH)
                        {
                            if (isL)
                            {
                                isL = false;

                                // Absolute times in ticks, at 10,000,000 per second, of the
                                // current sample and the last low sample. Each uses its own row
                                // time and sample rate.
                                long ctick = sTime.Ticks + (long)(index / sr * 10_000_000);
                                long ltick = lastLST.Ticks + (long)(lastLInd / lastLsr * 10_000_000);

                                // Linear interpolation between the last sample below limL and the
                                // current sample above limH. lastLVal is negative and the
                                // denominator is positive, so subtracting the scaled value places
                                // the estimate between the two points.
                                DateTime tZero = new DateTime(ltick - (long)((ctick - ltick) / (ut - lastLVal) * lastLVal));
                                zeros.Add(tZero);
                            }
                        }
                        else if (ut < limL)
                        {
                            // Every sample below limL overwrites these values, so the
                            // interpolation uses the last low sample before the rise.
                            lastLST = sTime;
                            lastLInd = index;
                            lastLsr = sr;
                            lastLVal = ut;

                            isL = true;
                        }
                    }
                }

                if (harmE)
                    data[cntS] = new Complex(d, 0);
            }

            /// <summary>
            /// Closes one block of cntS samples. Block RMS is sqrt(rmsSum / cntS); for example,
            /// samples 3 and −3 give sqrt(18 / 2) = 3. That value is added to the row sum and
            /// extremes. With harmonics enabled the block is transformed. THD in percent is the
            /// root of the summed squared magnitudes of bins 2 to harmCnt − 1 over the fundamental
            /// magnitude, so the FFT scale cancels.
            /// </summary>
            public void SumST(int cntS)
            {
                var rr = (float)Math.Sqrt(rmsSum / cntS);
                rmsSum = 0;
                rmsSumHW += rr;
                if (rr > rmsMax) rmsMax = rr;
                if (rr < rmsMin) rmsMin = rr;

                if (harmE)
                {
                    Complex[] fftD = FT.Transform(data);
                    if (thdE)
                    {

                        // Bin 1 is the fundamental only because each FFT block is exactly one
                        // period of spp samples.
                        Complex d1 = fftD[1];
                        float m1 = (float)Math.Sqrt(d1.Im * d1.Im + d1.Re * d1.Re);

                        Complex d;
                        float rr2 = 0;

                        for (int i = 2; i < harmCnt; i++)
                        {
                            d = fftD[i];
                            rr2 += (float)(d.Im * d.Im + d.Re * d.Re);
                        }

                        // Example: a fundamental magnitude of 100 with other bins of magnitude 3
                        // and 4 gives 5 / 100 × 100 = 5 %.
                        rr2 = (float)Math.Sqrt(rr2) / m1 * 100;

                        thdSum += rr2;

                        if (rr2 > thdMax) thdMax = rr2;
                        if (rr2 < thdMin) thdMin = rr2;
                    }

                    // Min and max are tracked on squared magnitudes; Sum takes the root once per
                    // output row.
                    if (harmMinMaxE)
                    {
                        for (int i = 0; i < cntHarms; i++)
                        {
                            var c = fftD[harms[i]];

                            harmSum[i] = harmSum[i] + c;

                            double modSquared = c.Im * c.Im + c.Re * c.Re;

                            if (modSquared > harmMax[i])
                                harmMax[i] = (float)modSquared;

                            if (modSquared < harmMin[i])
                                harmMin[i] = (float)modSquared;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < cntHarms; i++)
                            harmSum[i] = harmSum[i] + fftD[harms[i]];
                    }
                }
            }

            /// <summary>
            /// Packs the floats at four bytes per value for the harmonic fields written through
            /// FieldInfo.
            /// </summary>
            byte[] ToBA(float[] data)
            {
                int len = data.Length;
                ByteArray ba = new ByteArray(len * 4);
                for (int i = 0; i < len; i++)
                {
                    ba.append_float(data[i]);
                }

                return ba.bytes;
            }

            /// <summary>
            /// Writes one output row from cntP blocks. The last block is closed here by SumST,
            /// which is why Do calls Sum instead of SumST for it. RMS average is the mean of the
            /// block RMS values; for example, blocks of 230 and 232 give 231. Each written
            /// accumulator is reset afterwards, so the next row starts fresh.
            /// </summary>
            public void Sum(UniArchiveBase row, int cntS, int cntP)
            {
                SumST(cntS);

                if (PrmsAvg != null)
                    PrmsAvg.SetValue(row, rmsSumHW / cntP);

                if (PrmsMin != null)
                    PrmsMin.SetValue(row, rmsMin);

                if (PrmsMax != null)
                    PrmsMax.SetValue(row, rmsMax);

                rmsSumHW = 0;
                rmsMin = float.MaxValue;
                rmsMax = float.MinValue;

                if (harmE)
                {
                    if (harmMinE)
                    {
                        if (harmMaxE)
                        {
                            for (int i = 0; i < cntHarms; i++)
                            {
                                // Squared magnitudes become RMS values: the root first, then
                                // lensqrt.
                                harmMin[i] = (float)Math.Sqrt(harmMin[i]) * this.lensqrt;
                                harmMax[i] = (float)Math.Sqrt(harmMax[i]) * this.lensqrt;
                            }

                            PharmMin.SetValue(row, ToBA(harmMin));
                            PharmMax.SetValue(row, ToBA(harmMax));

                            for (int i = 0; i < cntHarms; i++)
                            {
                                harmMin[i] = float.MaxValue;
                                harmMax[i] = float.MinValue;
                            }

                        }
                        else
                        {
                            for (int i = 0; i < cntHarms; i++)
                                harmMin[i] = (float)Math.Sqrt(harmMin[i]) * this.lensqrt;

                            PharmMin.SetValue(row, ToBA(harmMin));
                            for (int i = 0; i < cntHarms; i++)
                                harmMin[i] = float.MaxValue;
                        }
                    }
                    else if (harmMaxE)
                    {
                        for (int i = 0; i < cntHarms; i++)
                            harmMax[i] = (float)Math.Sqrt(harmMax[i]) * this.lensqrt;

                        PharmMax.SetValue(row, ToBA(harmMax));
                        for (int i = 0; i < cntHarms; i++)
                            harmMax[i] = float.MinValue;

                    }

                    // Amplitude is the magnitude of the summed vectors times lensqrt / cntP, which
                    // is the RMS of the mean complex value. A harmonic whose phase moves between
                    // blocks averages to less than its size in each block.
                    float s = this.lensqrt / cntP;

                    if (harmAvgE)
                    {
                        float[] vals1 = new float[cntHarms];

                        if (harmAngE)
                        {
                            float[] vals2 = new float[cntHarms];

                            for (int i = 0; i < cntHarms; i++)
                            {
                                Complex c = harmSum[i];

                                vals1[i] = (float)Math.Sqrt(c.Im * c.Im + c.Re * c.Re) * s;
                                // The angle comes from the summed vector, so scaling does not
                                // change it.
                                vals2[i] = (float)Math.Atan2(c.Im, c.Re) * C180Pi;
                                harmSum[i] = new Complex(0, 0);
                            }

                            PharmAng.SetValue(row, ToBA(vals2));
                        }
                        else
                        {
                            for (int i = 0; i < cntHarms; i++)
                            {
                                Complex c = harmSum[i];

                                vals1[i] = (float)Math.Sqrt(c.Im * c.Im + c.Re * c.Re) * s;
                                harmSum[i] = new Complex(0, 0);
                            }
                        }

                        PharmAmp.SetValue(row, ToBA(vals1));
                    }
                    else if (harmAngE)
                    {
                        float[] vals1 = new float[cntHarms];

                        for (int i = 0; i < cntHarms; i++)
                        {
                            Complex c = harmSum[i];

                            vals1[i] = (float)Math.Atan2(c.Im, c.Re) * C180Pi;

                            harmSum[i] = new Complex(0, 0);
                        }

                        PharmAng.SetValue(row, ToBA(vals1));
                    }

                    //THD
                    if (thdMaxE)
                    {
                        PTHDMax.SetValue(row, thdMax);
                        thdMax = float.MinValue;
                    }

                    if (thdMinE)
                    {
                        PTHDMin.SetValue(row, thdMin);
                        thdMin = float.MaxValue;
                    }

                    if (thdAvgE)
                    {
                        // The THD average is the mean of the per-block percentages.
                        PTHD.SetValue(row, thdSum / cntP);
                        thdSum = 0;
                    }


                }

                if (freqE)
                {
                    fAvg = Single.NaN;
                    fMin = Single.NaN;
                    fMax = Single.NaN;

                    int cz = zeros.Count;

                    // At least two crossings are needed for one period. Otherwise the values stay
                    // NaN and the crossings are kept for the next row.
                    if (cz > 1)
                    {
                        // The mean period in ticks is the span from the first to the last crossing
                        // divided by the number of periods. Example: 51 crossings over 1 s give
                        // 10,000,000 / 50 = 200,000 ticks, which is 50 Hz. Results outside 35 to
                        // 80 Hz become NaN.
                        fAvg = (10_000_000f / ((zeros[cz - 1] - zeros[0]).Ticks / (cz - 1)));

                        if (fAvg > 80 || fAvg < 35)
                            fAvg = Single.NaN;

                        long vLmin = long.MaxValue;
                        long vLmax = long.MinValue;
                        long val;
                        for (int i = 1; i < cz; i++)
                        {
                            val = (zeros[i] - zeros[i - 1]).Ticks;
                            if (val < vLmin)
                                vLmin = val;

                            if (val > vLmax)
                                vLmax = val;
                        }

                        // fMin comes from the longest single period and fMax from the shortest.
                        // Neither gets the 35 to 80 Hz check that fAvg gets.
                        fMin = 10_000_000f / vLmax;
                        fMax = 10_000_000f / vLmin;

                        // Keeps the last crossing so the next row measures from it and the period
                        // spanning two output rows is still counted.
                        zeros.RemoveRange(0, cz - 1);
                    }

                }
            }

            /// <summary>
            /// Binds accessors to the generated output type. Scalar values are looked up by
            /// descriptor PropName with "_C" appended, and harmonic arrays as plain fields. A null
            /// descriptor leaves the accessor null.
            /// </summary>
            public void SetProp(Type t)
            {

                PrmsAvg = PDrmsAvg == null ? null : PropertyDescEx.GetByName2(PDrmsAvg.PropName + "_C", t);
                PrmsMin = PDrmsMin == null ? null : PropertyDescEx.GetByName2(PDrmsMin.PropName + "_C", t);
                PrmsMax = PDrmsMax == null ? null : PropertyDescEx.GetByName2(PDrmsMax.PropName + "_C", t);

                if (freqE)
                {
                    PfAvg = PDfAvg == null ? null : PropertyDescEx.GetByName2(PDfAvg.PropName + "_C", t);
                    PfMin = PDfMin == null ? null : PropertyDescEx.GetByName2(PDfMin.PropName + "_C", t);
                    PfMax = PDfMax == null ? null : PropertyDescEx.GetByName2(PDfMax.PropName + "_C", t);
                }

                if (harmE)
                {
                    PharmAmp = PDharmAmp == null ? null : t.GetField(PDharmAmp.PropName);
                    PharmMin = PDharmMin == null ? null : t.GetField(PDharmMin.PropName);
                    PharmMax = PDharmMax == null ? null : t.GetField(PDharmMax.PropName);
                    PharmAng = PDharmAng == null ? null : t.GetField(PDharmAng.PropName);
                    PTHD = PDTHD == null ? null : PropertyDescEx.GetByName2(PDTHD.PropName + "_C", t);
                    PTHDMin = PDTHDMin == null ? null : PropertyDescEx.GetByName2(PDTHDMin.PropName + "_C", t);
                    PTHDMax = PDTHDMax == null ? null : PropertyDescEx.GetByName2(PDTHDMax.PropName + "_C", t);
                }
            }

            /// <summary>
            /// Resets accumulators and detector state after a time gap. The filter and FFT are
            /// kept, since spp has not changed.
            /// </summary>
            public void Clear()
            {
                rmsSum = 0;
                rmsSumHW = 0;
                rmsMin = float.MaxValue;
                rmsMax = float.MinValue;

                thdSum = 0;
                thdMin = float.MaxValue;
                thdMax = float.MinValue;

                if (filter != null)
                    filter.Clear();

                if (zeros != null)
                    zeros.Clear();

                isL = false;
                lastLInd = 0;
                lastLsr = 0;
                lastLST = DateTime.MinValue;
                lastLVal = 0;
                skip = true;
                skipCntr = 0;

                fAvg = Single.NaN;
                fMin = Single.NaN;
                fMax = Single.NaN;

                if (harmE)
                {
                    for (int i = 0; i < cntHarms; i++)
                    {
                        harmMax[i] = float.MinValue;
                        harmMin[i] = float.MaxValue;
                        harmSum[i] = new Complex(0, 0);
                    }
                }
            }

            /// <summary>
            /// Prepares the channel for a new spp. It resets all accumulators and the detector
            /// state and builds a new filter. With harmonics it also builds an FFT of length spp
            /// and the list of orders below spp / 2. Example: spp = 128 gives harmCnt 64, so a
            /// requested order 70 is dropped.
            /// </summary>
            public void Set(int spp)
            {
                rmsSum = 0;
                rmsSumHW = 0;
                rmsMin = float.MaxValue;
                rmsMax = float.MinValue;

                thdSum = 0;
                thdMin = float.MaxValue;
                thdMax = float.MinValue;

                // The filter parameters are derived from spp × 50, the sample rate of a 50 Hz
                // signal.
                this.filter = new Butterword2F(70, spp * 50);

                if (filter != null)
                    filter.Clear();

                if (zeros != null)
                    zeros.Clear();

                isL = false;
                lastLInd = 0;
                lastLsr = 0;
                lastLST = DateTime.MinValue;
                lastLVal = 0;
                skip = true;
                skipCntr = 0;
                skipCnt = spp / 3;

                fAvg = Single.NaN;
                fMin = Single.NaN;
                fMax = Single.NaN;

                if (harmE)
                {
                    // The FFT length must equal pshort, because AddValue writes data[cntS] with
                    // cntS < pshort; with harmonics pshort is spp.
                    FT = new FourierTransformer(spp, FourierSign.Positive, FourierNormalization.None);
                    harmCnt = spp / 2;
                    lensqrt = sqrt2 / spp;

                    List<int> harm3s = new List<int>();
                    foreach (var item in harmsO)
                    {
                        if (item < harmCnt)
                            harm3s.Add(item);
                    }

                    this.cntHarms = harm3s.Count;
                    this.harms = harm3s.ToArray();

                    this.data = new Complex[spp];

                    harmMax = new float[this.cntHarms];
                    harmMin = new float[this.cntHarms];
                    harmSum = new Complex[this.cntHarms];

                    for (int i = 0; i < this.cntHarms; i++)
                    {
                        harmMax[i] = float.MinValue;
                        harmMin[i] = float.MaxValue;
                        harmSum[i] = new Complex(0, 0);
                    }
                }
            }

            /// <summary>
            /// Each AddPropDesc method stores the descriptor it added, or null when that output is
            /// off; SetProp later binds accessors from these.
            /// </summary>
            public void AddPropDescRMSAvg(List<PropDesc> props)
            {
                PDrmsAvg = rmsAvgE ? GetPD(bName + ph, bName, "avg", Unit, props) : null;
            }

            public void AddPropDescRMSMin(List<PropDesc> props)
            {
                PDrmsMin = rmsMinE ? GetPD(bName + ph, bName, "min", Unit, props) : null;
            }

            public void AddPropDescRMSMax(List<PropDesc> props)
            {
                PDrmsMax = rmsMaxE ? GetPD(bName + ph, bName, "max", Unit, props) : null;
            }

            public void AddPropDescHarm(List<PropDesc> props)
            {
                if (harmE)
                {
                    // Uses harms as filtered by Set, so Set has to run first.
                    PDharmAmp = harmAvgE ? GetPDH("h,", "Harmonics/" + bName + "h", bName + ph, Unit, harms, props) : null;
                    PDharmAng = harmAngE ? GetPDH("h,", "Harmonics/φ" + bName + "h", "φ" + bName + ph, "°", harms, props) : null;
                }
            }

            public void AddPropDescHarmMin(List<PropDesc> props)
            {
                if (harmE)
                    PDharmMin = harmMinE ? GetPDH("h,", "Harmonics/" + bName + "h/min", bName + ph, Unit, harms, props) : null;
            }

            public void AddPropDescHarmMax(List<PropDesc> props)
            {
                if (harmE)
                    PDharmMax = harmMaxE ? GetPDH("h,", "Harmonics/" + bName + "h/max", bName + ph, Unit, harms, props) : null;
            }

            public void AddPropDescTHDAvg(List<PropDesc> props)
            {
                if (harmE)
                    PDTHD = thdAvgE ? GetPD("THD" + bName + ph, "THD" + bName, "avg", "%", props) : null;
            }

            public void AddPropDescTHDMin(List<PropDesc> props)
            {
                if (harmE)
                    PDTHDMin = thdMinE ? GetPD("THD" + bName + ph, "THD" + bName, "min", "%", props) : null;
            }

            public void AddPropDescTHDMax(List<PropDesc> props)
            {
                if (harmE)
                    PDTHDMax = thdMaxE ? GetPD("THD" + bName + ph, "THD" + bName, "max", "%", props) : null;
            }


            /// <summary>
            /// A frequency column without a channel suffix, named "f_avg_f" by GetPD. Do fills it
            /// from the reference channel.
            /// </summary>
            public void AddPropDescFAvgX(List<PropDesc> props)
            {
                PDfAvg = fAvgE ? GetPD("f", "f", "avg", "Hz", props) : null;
            }

            /// <summary>
            /// A per-channel variant named with base name and phase, for example "fU_avg_fU1".
            /// </summary>
            public void AddPropDescFAvg(List<PropDesc> props)
            {
                PDfAvg = fAvgE ? GetPD("f" + bName + ph, "f" + bName, "avg", "Hz", props) : null;
            }

            public void AddPropDescFMin(List<PropDesc> props)
            {
                PDfMin = fminE ? GetPD("f" + bName + ph, "f" + bName, "min", "Hz", props) : null;
            }

            public void AddPropDescFMax(List<PropDesc> props)
            {
                PDfMax = fmaxE ? GetPD("f" + bName + ph, "f" + bName, "max", "Hz", props) : null;
            }

            /// <summary>
            /// Returns the channels whose source array exists in the current type, in their
            /// original order.
            /// </summary>
            static public ChanelCalculator[] GetActive(ChanelCalculator[] chanels)
            {
                List<ChanelCalculator> listcc = new List<ChanelCalculator>();
                foreach (var ch in chanels)
                {
                    if (ch.prop != null)
                        listcc.Add(ch);
                }

                return listcc.ToArray();
            }

            /// <summary>
            /// Adds a float column named Group_SubGroup_Name, leaving out empty parts. Example:
            /// bName "U" at phase 0 for RMS avg gives "U_avg_U1".
            /// </summary>
            private PropDesc GetPD(string Name, string Group, string SubGroup, String Unit, List<PropDesc> props)
            {
                string propName = null;

                if (!string.IsNullOrEmpty(Group))
                    propName += Group + "_";
                if (!string.IsNullOrEmpty(SubGroup))
                    propName += SubGroup + "_";

                propName += Name;

                UniPropDesc pd = new UniPropDesc(typeof(float), propName, Name, Unit, Group, SubGroup, 1);
                props.Add(pd);
                return pd;
            }


            /// <summary>
            /// Adds a float-array column with one element per kept harmonic order, recording those
            /// orders in ArrayIndexes. Example: bName "U" at phase 0 gives "Harmonics/Uh_U1_h,".
            /// </summary>
            private PropDesc GetPDH(string Name, string Group, string SubGroup, String Unit, int[] harms, List<PropDesc> props)
            {
                string propName = null;

                if (!string.IsNullOrEmpty(Group))
                    propName += Group + "_";
                if (!string.IsNullOrEmpty(SubGroup))
                    propName += SubGroup + "_";

                propName += Name;

                UniPropDesc pd = new UniPropDesc(typeof(float[]), propName, Name, Unit, Group, SubGroup, 1) { ArrayIndexes = harms, len = (ushort)harms.Length };
                props.Add(pd);
                return pd;
            }
        }

    }
}
