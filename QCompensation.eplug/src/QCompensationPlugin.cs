/*
 * Runs a reactive power compensation analysis on averaged three-phase archive rows. Do opens a
 * modal settings dialog and reads the rows for the selected range. It steps a Compensation
 * instance through them and collects per-row reactive power, power factor and residual series,
 * plus compensator switching times, into a Data object shown in a new dock panel. The dialog's
 * Analyze button starts bw_DoWork on a worker thread, which reuses the record, range, data source
 * and session stored by Do to propose compensator values through GetConds and GetNearestC.
 * Compensation scales each row to the nominal voltage, computes the reactive power needed for the
 * target cosine, and derives compensated values from the compensators flagged as used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUADETOR.Lib;
using QUADETOR.GUILib;
using ENVIS.Facade;
using ENVIS.Model;
using DevExpress.XtraBars.Docking;
using Resources;

using DevExpress.XtraSplashScreen;
using QUADETOR.Types;
using System.ComponentModel;

namespace QCompensation
{
    /// <summary>
    /// Plugin entry point: the main GUI calls Do, and the instance fields carry the selection and
    /// settings from Do over to the Analyze button handler that runs while the dialog is open.
    /// </summary>
    [PluginID(259)]
    [PluginDesc("Reactive Power Compensation", "Analysis of reactive power compensation")]
    [PluginDesc("cs", "Kompenzace jalového výkonu", "Analýza kompenzace jalového výkonu")]
    [PluginDesc("de", "Blindleistungskompensation", "Analyse der Blindleistungskompensation")]
    [PluginMenu("Reactive Power Compensation")]
    [PluginMenu("cs", "Kompenzace jalového výkonu")]
    [PluginMenu("de", "Blindleistungskompensation")]
    [PluginGen(1)][PluginBeta()]
    public class QCompensationPlugin: IValueListFunction
    {
        /// <summary>
        /// Set by Do before the settings dialog opens; bw_DoWork queries rows with these four
        /// values, so Analyze relies on Do having stored them first.
        /// </summary>
        private SmpMeasNameDB record;
        private DateRange range;
        private IDataSource ds;
        private IDisposable session;

        /// <summary>
        /// Holds the settings dialog while ShowSetting runs it; btnAnalyze_Click and
        /// bw_RunWorkerCompleted return early when it is null.
        /// </summary>
        private CompensationSettingForm csf;

        /// <summary>
        /// Target power factor and nominal voltage; overwritten from the dialog on OK or on
        /// Analyze, and passed to every Compensation created here.
        /// </summary>
        private float rCos = 0.8f;
        private float Unom = 230;
        
        /// <summary>
        /// Ascending ladder of allowed sizes that GetNearestC snaps to; it must stay sorted
        /// ascending, and its first entry is also the stop value checked in GetConds.
        /// </summary>
        private readonly float[] Cond = { 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000, 1000000 };

        #region IValueListFunction interface implementation

        /// <summary>
        /// Constructor
        /// </summary>
        public QCompensationPlugin()
        {
        }

        /// <summary>
        /// Do whatever your plugin does.
        /// </summary>
        /// <param name="record">Selected item in the main GUI main tree (i.e. measured value)</param>
        /// <param name="range">Time range selected in the main GUI time toolstrip combobox</param>
        /// <param name="ArchProps">List of items that are checked in the main GUI main tree</param>
        /// <param name="ds">IDataSource from the main GUI</param>
        /// <param name="DM">DockManager from the main GUI</param>
        /// <param name="OM">IOperationManager from the main GUI</param>
        /// <param name="sess">Session</param>
        /// <param name="showMesages">If true, the method is expected to open a message window reporting the result/error message. If false, it is expected to only log the result into file. The flag is set to false in automatic mode, when GUI knows beforehand that 'Do' will fail (e.g. no data selected).</param>
        public List<Control> Do(SmpMeasNameDB record, DateRange range, List<ArchProps> ArchProps, IDataSource ds, DockManager DM, IOperationManager OM, IDisposable sess, bool showMesages)
        {
            ContainerControl form = DM.Form;
            this.record = record;
            this.range = range;
            this.ds = ds;

            // When the caller passes no session, one is opened here and disposed before returning;
            // a caller's session stays with the caller.
            bool ownSess = sess == null;
            this.session = ownSess ? ds.NewSession() : sess;
            // Blocks on the modal dialog; null means the user did not confirm, and the analysis
            // ends with no data and no panel.
            Compensator[] Compensators = ShowSetting(form);
            if (Compensators == null)
                return null;

            ArchDescriptionDB descrAverage = new ArchDescriptionDB(0, record.identifyDB);
            // Same query as bw_DoWork; the row collection is disposed once reading ends.
            RowCollection rows = ds.GetRows(record, descrAverage, range, session, 0, false, false, true);
            Compensation compensation = new Compensation(Compensators, rCos, Unom);
            
            // Every output array is sized to the row count because each row writes at most one
            // entry; all are trimmed to the written count after the loop.
            int cnt = rows.Count;
            float[] Q1 = new float[cnt];
            float[] Q2 = new float[cnt];
            float[] Q3 = new float[cnt];
            float[] QS = new float[cnt];
            float[] Q1c = new float[cnt];
            float[] Q2c = new float[cnt];
            float[] Q3c = new float[cnt];
            float[] QSc = new float[cnt];

            float[] Cos1 = new float[cnt];
            float[] Cos2 = new float[cnt];
            float[] Cos3 = new float[cnt];
            float[] CosS = new float[cnt];
            float[] Cos1c = new float[cnt];
            float[] Cos2c = new float[cnt];
            float[] Cos3c = new float[cnt];
            float[] CosSc = new float[cnt];
            
            float[] dQ1 = new float[cnt];
            float[] dQ2 = new float[cnt];
            float[] dQ3 = new float[cnt];
            float[] dQS = new float[cnt];
            float[] dQ1c = new float[cnt];
            float[] dQ2c = new float[cnt];
            float[] dQ3c = new float[cnt];
            float[] dQSc = new float[cnt];
            
            // X axis values in ZedGraph XDate form, matching the series index for index.
            double[] Time = new double[cnt];
            // i counts entries written to the arrays and j counts rows read; progress reports i,
            // while cancellation is polled on j.
            int i = 0;
            int j = 0;
            int CompSetCnt = compensation.Compensators.Length;
            
            // Per compensator, a list of switching instants as XDate values; entries alternate
            // between switch-on and switch-off, starting with switch-on because the previous-state
            // flags start false.
            List<double>[] comp_TimeSwitchings = new List<double>[CompSetCnt];
            for (int p = 0; p < CompSetCnt; p++)
                comp_TimeSwitchings[p] = new List<double>();
            
            // Accumulated switched-on time per compensator, the time of its latest switch-on, and
            // its used flag at the previous row.
            TimeSpan[] comp_TimeSums = new TimeSpan[CompSetCnt];
            DateTime[] comp_TimeLastSwitches = new DateTime[CompSetCnt];
            bool[] comp_usedLastValues = new bool[CompSetCnt];

            bool usedVal;
            bool lastUsed = false;

            // The total is the raw row count, so the bar can end below its maximum when rows are
            // skipped.
            DownloadProgressSummary progress = new DownloadProgressSummary((uint)cnt, null);
            OM.ReportProgress(progress, null); //to display max count value on progress panel

            DateTime timeLast = DateTime.MinValue;
            DateTime compTime;
            double XtimeLast;
            double XTime;
            var enumerator = rows.GetEnumerator();
            // With no rows the loop is skipped and every array ends with length zero.
            if (enumerator.MoveNext())
            {
                SmpArchiveMainDB row = enumerator.Current as SmpArchiveMainDB;
                // Seeding timeLast with the first row's time means a compensator already on at the
                // first row is stamped with that time.
                timeLast = row.key.Time;
                XtimeLast = ZedGraph.XDate.DateTimeToXLDate(timeLast);
                do
                {
                    row = enumerator.Current as SmpArchiveMainDB;
                    // Next returns false when the row lacks usable power or voltage data; such
                    // rows write no values of their own.
                    usedVal = compensation.Next(row);
                    compTime = compensation.Time;
                    XTime = ZedGraph.XDate.DateTimeToXLDate(compTime);
                    if (usedVal)
                    {
                        Time[i] = XTime;
                        Q1[i] = compensation.Q1;
                        Q2[i] = compensation.Q2;
                        Q3[i] = compensation.Q3;
                        QS[i] = compensation.QS;
                        Q1c[i] = compensation.Q1C;
                        Q2c[i] = compensation.Q2C;
                        Q3c[i] = compensation.Q3C;
                        QSc[i] = compensation.QSC;
                        Cos1[i] = compensation.cos1;
                        Cos2[i] = compensation.cos2;
                        Cos3[i] = compensation.cos3;
                        CosS[i] = compensation.cosS;
                        Cos1c[i] = compensation.cos1C;
                        Cos2c[i] = compensation.cos2C;
                        Cos3c[i] = compensation.cos3C;
                        CosSc[i] = compensation.cosSC;
                        // The differences are stored negated, and the S series is the negated sum
                        // of the three phases rather than a value taken from Compensation.
                        dQ1[i] = -compensation.dQ1;
                        dQ2[i] = -compensation.dQ2;
                        dQ3[i] = -compensation.dQ3;
                        dQS[i] = -compensation.dQ1 - compensation.dQ2 - compensation.dQ3;
                        dQ1c[i] = -compensation.dQ1C;
                        dQ2c[i] = -compensation.dQ2C;
                        dQ3c[i] = -compensation.dQ3C;
                        dQSc[i++] = -compensation.dQ1C - compensation.dQ2C - compensation.dQ3C;
                    }
                    else if (lastUsed)
                    {
                        // After a run of usable rows, the first unusable one writes a single NaN
                        // entry so the chart breaks the line there; later unusable rows write
                        // nothing because lastUsed is then false. Example: usable, unusable,
                        // unusable, usable stores value, NaN, value.
                        Time[i] = XTime;
                        Q1[i] = float.NaN;
                        Q2[i] = float.NaN;
                        Q3[i] = float.NaN;
                        QS[i] = float.NaN;
                        Q1c[i] = float.NaN;
                        Q2c[i] = float.NaN;
                        Q3c[i] = float.NaN;
                        QSc[i] = float.NaN;
                        Cos1[i] = float.NaN;
                        Cos2[i] = float.NaN;
                        Cos3[i] = float.NaN;
                        CosS[i] = float.NaN;
                        Cos1c[i] = float.NaN;
                        Cos2c[i] = float.NaN;
                        Cos3c[i] = float.NaN;
                        CosSc[i] = float.NaN;
                        dQ1[i] = float.NaN;
                        dQ2[i] = float.NaN;
                        dQ3[i] = float.NaN;
                        dQS[i] = float.NaN;
                        dQ1c[i] = float.NaN;
                        dQ2c[i] = float.NaN;
                        dQ3c[i] = float.NaN;
                        dQSc[i++] = float.NaN;
                    }
                    lastUsed = usedVal;

                    // Edge detection on each compensator's used flag after Next: a change records
                    // the previous row's time, a rise marks the start and a fall adds the elapsed
                    // span to the total. When Next returned false it returned before calling
                    // comb.SetCompensators, so the flags read here are the ones left from an
                    // earlier row.
                    for (int p = 0; p < CompSetCnt; p++)
                    {
                        usedVal = compensation.Compensators[p].used;
                        if (usedVal != comp_usedLastValues[p])
                        {
                            comp_TimeSwitchings[p].Add(XtimeLast);
                            comp_usedLastValues[p] = usedVal;
                            
                            if (usedVal)
                                comp_TimeLastSwitches[p] = timeLast;
                            else
                                comp_TimeSums[p] = comp_TimeSums[p] + (timeLast - comp_TimeLastSwitches[p]);
                        }
                    }

                    j++;
                    // Every 1000 rows the loop polls for cancel and refreshes progress; a cancel
                    // keeps what was written so far, which is still trimmed and shown.
                    if (j % 1000 == 0)
                    {
                        if(OM.isCanceling)
                            break;

                        progress.OperationsCompleted = i;
                        OM.ReportProgress(progress, null); //to update progress panel
                    }
                    // Updated after the switching check, so a change seen at this row is stamped
                    // with the time of the row before it.
                    timeLast = compTime;
                    XtimeLast = XTime;
                } while (enumerator.MoveNext());
            }

            // Trim every series to the i entries written; Data expects all arrays to share one
            // length.
            Array.Resize(ref Q1, i);
            Array.Resize(ref Q2, i);
            Array.Resize(ref Q3, i);
            Array.Resize(ref QS, i);
            Array.Resize(ref Q1c, i);
            Array.Resize(ref Q2c, i);
            Array.Resize(ref Q3c, i);
            Array.Resize(ref QSc, i);
            Array.Resize(ref Cos1, i);
            Array.Resize(ref Cos2, i);
            Array.Resize(ref Cos3, i);
            Array.Resize(ref CosS, i);
            Array.Resize(ref Cos1c, i);
            Array.Resize(ref Cos2c, i);
            Array.Resize(ref Cos3c, i);
            Array.Resize(ref CosSc, i);
            Array.Resize(ref dQ1, i);
            Array.Resize(ref dQ2, i);
            Array.Resize(ref dQ3, i);
            Array.Resize(ref dQS, i);
            Array.Resize(ref dQ1c, i);
            Array.Resize(ref dQ2c, i);
            Array.Resize(ref dQ3c, i);
            Array.Resize(ref dQSc, i);
            Array.Resize(ref Time, i);
            
            progress.OperationsCompleted = i;
            // i steps back to the last written index; compensators still on at the end get a
            // closing switch time and have the span up to the last row's time added, so each
            // switch-on entry is paired with a switch-off.
            if(i>0)
            {
                i--;
                for(j = 0; j < CompSetCnt; j++)
                {
                    if (comp_usedLastValues[j])
                    {
                        comp_TimeSwitchings[j].Add(Time[i]);
                        comp_TimeSums[j] = comp_TimeSums[j] + (timeLast - comp_TimeLastSwitches[j]);
                    }
                }
            }
            // Copies the totals into the Compensator objects that travel on inside Data.
            for(j = 0; j < CompSetCnt; j++)
                compensation.Compensators[j].TotalSwitch = comp_TimeSums[j];

            // indicate that no more calculations are needed and the state may be cancelled
            rows.Dispose();
            OM.ReportProgress(progress, null); //to update progress panel
            
            Data data = new Data(Time, Q1, Q2, Q3, QS, Q1c, Q2c, Q3c, QSc, dQ1, dQ2, dQ3, dQS, dQ1c, dQ2c, dQ3c, dQSc, Cos1, Cos2, Cos3, CosS, Cos1c, Cos2c, Cos3c, CosSc, comp_TimeSwitchings, compensation.Compensators, rCos);
            AddPanel(DM, record.MeasurementPath, data);

            if (ownSess)
                session.Dispose();

            // The result is shown in the dock panel added above, so no control list is returned.
            return null;
        }

        /// <summary>
        /// Runs the settings dialog modally on the UI thread via CallDelegate and returns its
        /// compensator list, or null when it was not confirmed. csf points at the dialog while it
        /// is open so the Analyze handler can read it; rCos and Unom change only on OK.
        /// </summary>
        private Compensator[] ShowSetting(ContainerControl frm)
        {
            Compensator[] comp = null;
            CallDelegate(delegate
            {
                using (CompensationSettingForm cf = csf = new CompensationSettingForm())
                {
                    cf.btnAnalyze.Click += btnAnalyze_Click;
                    cf.TopMost = true;
                    if (cf.ShowDialog(frm) == DialogResult.OK)
                    {
                        comp = cf.Compensators;
                        rCos = cf.CosFi;
                        Unom = cf.Unom;
                    }
                }
            }, frm);
            return comp;
        }

        /// <summary>
        /// Creates a docked panel on the main form's thread, titled with the measurement path, and
        /// fills it with a QCompPanel built from data.
        /// </summary>
        private void AddPanel(DockManager DM, string Text, Data data)
        {
            CallDelegate(delegate
            {
                DockPanel pnl = GuiHelper.AddPanel(DM, null, GuiHelper.OtherTag);
                pnl.Text = GlobalTR.Compensation + ": " + Text;
                pnl.TabText = GlobalTR.Compensation[0] + ":" + Text;
                QCompPanel plot = new QCompPanel(data);
                plot.Dock = DockStyle.Fill;
                pnl.Controls.Add(plot);
                pnl.Show();
            }, DM.Form);
        }
        #endregion

        #region MISC
        /// <summary>
        /// Runs Del on the control's UI thread when a cross-thread call is needed and the handle
        /// exists, otherwise directly on the caller's thread. Inside Invoke, an
        /// InvalidOperationException raised by Del is caught and rethrown here on the caller's
        /// thread; if Invoke itself fails with that exception, Del runs directly instead. Returns
        /// true only when Invoke completed.
        /// </summary>
        private static bool CallDelegate(SimpleDelegate Del, Control cntrl)
        {
            bool Success = false;
            InvalidOperationException exception = null;
            SimpleDelegate firstTryDel = delegate()
            {
                try { Del(); }
                catch (InvalidOperationException e) { exception = e; }
            };

            if (cntrl != null && cntrl.InvokeRequired && cntrl.IsHandleCreated)
            {
                try { cntrl.Invoke(firstTryDel); Success = true; }
                catch (InvalidOperationException) { Del(); } //try to call Del directly, because the container control has created the handle and appears to be in a valid state
                if (exception != null)
                    throw exception; //an exception was thrown while Del was invoked
            }
            else
            {
                Del();	// if the control is uninitialized or InvokeRequired==false, invoke directly for better performance
            }
            return Success;
        }
        #endregion

        /// <summary>
        /// Gets proposed compensator values while the dialog stays open: the current cosine and
        /// voltage are read from the form, the form enters its waiting state, and bw_DoWork runs on
        /// a worker thread with the form's own Compensator array, which it edits in place.
        /// </summary>
        private void btnAnalyze_Click(object sender, EventArgs e)
        {
            if (csf == null)
                return;

            rCos = csf.CosFi;
            Unom = csf.Unom;
            csf.Wait(true);
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.RunWorkerAsync(csf.Compensators);
        }

        /// <summary>
        /// Runs when the worker ends: clears the waiting state, shows any exception message from
        /// bw_DoWork over the dialog, and calls refreshDS so the form picks up the edited values.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (csf != null)
            {
                csf.Wait(false);
                if (e.Error != null)
                    MessageBox.Show(csf, e.Error.Message);
                csf.refreshDS();
            }
        }

        /// <summary>
        /// Proposes compensator values in two passes over the same rows. The first pass, with every
        /// compensator cleared, measures the per-phase need and sets up to cnt three-phase steps of
        /// equal value; the second pass simulates those steps and adds single-phase steps for each
        /// phase's residual.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            Compensator[] comps = e .Argument as Compensator[];
            foreach (Compensator comp in comps)
            {
                // Clearing all phases means the first Compensation filters every compensator out;
                // GetReqQ only needs the measured values.
                comp.Phase1 = 0;
                comp.Phase2 = 0;
                comp.Phase3 = 0;
            }
            ArchDescriptionDB descrAverage = new ArchDescriptionDB(0, record.identifyDB);
            RowCollection rows = ds.GetRows(record, descrAverage, range, session, 0, false, false, true);
            Compensation compensation = new Compensation(comps, rCos, Unom);
            float h;
            
            // Per-phase range of dQ, and per row the smallest and largest magnitude among phases
            // whose dQ is negative; minSum and maxSum add those over rows, and minAll and maxAll
            // follow the range of the per-row smallest magnitude.
            float min1 = float.MaxValue;
            float max1 = float.MinValue;
            float min2 = float.MaxValue;
            float max2 = float.MinValue;
            float min3 = float.MaxValue;
            float max3 = float.MinValue;
            float min;
            float max;
            float minSum = 0;
            float maxSum = 0;
            float minAll = float.MaxValue;
            float maxAll = float.MinValue;

            int cnt = rows.Count;
            float[] Q1val = new float[cnt];
            float[] Q2val = new float[cnt];
            float[] Q3val = new float[cnt];
            int i = 0;
            foreach (var row in rows)
            {
                if (compensation.GetReqQ(row as SmpArchiveMainDB))
                {
                    h = compensation.dQ1;
                    Q1val[i] = h;
                    if (min1 > h)
                        min1 = h;
                    if (max1 < h)
                        max1 = h;
                    // Phase 1 starts the per-row range: a negative dQ1 seeds it with its
                    // magnitude, otherwise it resets to the empty sentinels so phases 2 and 3 can
                    // fill it.
                    if (h < 0)
                    {
                        h = -h;
                        min= h;
                        max = h;
                    }
                    else
                    {
                        min = float.MaxValue;
                        max = float.MinValue;
                    }
                    h = compensation.dQ2;
                    Q2val[i] = h;
                    if (min2 > h)
                        min2 = h;
                    if (max2 < h)
                        max2 = h;
                    if (h < 0)
                    {
                        h = -h;
                        if (h < min)
                            min = h;
                        if (h > max)
                            max = h;                            
                    }
                    h = compensation.dQ3;
                    Q3val[i++] = h;
                    if (min3 > h)
                        min3 = h;
                    if (max3 < h)
                        max3 = h;
                    if (h < 0)
                    {
                        h = -h;
                        if (h < min)
                            min = h;
                        if (h > max)
                            max = h;
                    }
                    
                    // min still at float.MaxValue means no phase needed a negative value in this
                    // row, so the row adds nothing to the sums.
                    if (min != float.MaxValue)
                    {
                        minSum += min;
                        maxSum += max;
                        if(minAll > min)
                            minAll = min;
                        if(maxAll < min)
                            maxAll = min;
                    }
                }
            }

            rows.Dispose();
            // From here cnt is the count of usable rows stored in the value arrays.
            cnt = i;

            // 100-bin histograms of each phase's dQ; the 99.999 divisor maps the maximum to bin 99
            // instead of 100. Example: min 0, max 99.999 gives step 1, so the maximum lands in bin
            // 99. A flat range falls back to step 1, putting every value in bin 0.
            int[] stupne1 = new int[100];
            int[] stupne2 = new int[100];
            int[] stupne3 = new int[100];

            float step1 = max1 > min1 ? (max1 - min1) / 99.999f : 1;
            float step2 = max2 > min2 ? (max2 - min2) / 99.999f : 1;
            float step3 = max3 > min3 ? (max3 - min3) / 99.999f : 1;

            for (i = 0; i < cnt; i++)
            {
                stupne1[(int)((Q1val[i] - min1) / step1)]++;
                stupne2[(int)((Q2val[i] - min2) / step2)]++;
                stupne3[(int)((Q3val[i] - min3) / step3)]++;
            }

            // Number of three-phase steps: summed smallest over summed largest negative need,
            // times 6, plus 0.9 and truncated, so it lies from 0 to 6. Example: minSum 50 and
            // maxSum 100 give 0.5*6+0.9 = 3.9, so 3 steps; with no negative need cnt is 0.
            cnt = maxSum > 0 ? (int)(minSum / maxSum * 6 + 0.9f) : 0;
            int no = 0;
            // Each nonzero value goes to all three phases of the next compensator in order, so
            // comps needs at least as many entries as values assigned here and below; a shortfall
            // throws inside the worker and is shown by bw_RunWorkerCompleted.
            float[] vals = GetConds(minAll, maxAll, cnt);
            for(i = 0; i < cnt; i++)
            {
                if (vals[i] != 0)
                {
                    comps[no].Phase1 = vals[i];
                    comps[no].Phase2 = vals[i];
                    comps[no++].Phase3 = vals[i];
                }
            }

            // Second pass: a new Compensation keeps only the compensators given values above, and
            // Next simulates them to measure the residual per phase.
            rows = ds.GetRows(record, descrAverage, range, session, 0, false, false, true);
            compensation = new Compensation(comps, rCos, Unom);

            min1 = float.MaxValue;
            max1 = float.MinValue;
            min2 = float.MaxValue;
            max2 = float.MinValue;
            min3 = float.MaxValue;
            max3 = float.MinValue;

            foreach (var row in rows)
            {
                if (compensation.Next(row as SmpArchiveMainDB))
                {
                    h = compensation.dQ1C;
                    if (min1 > h)
                        min1 = h;
                    if (max1 < h)
                        max1 = h;
                    h = compensation.dQ2C;
                    if (min2 > h)
                        min2 = h;
                    if (max2 < h)
                        max2 = h;
                    h = compensation.dQ3C;
                    if (min3 > h)
                        min3 = h;
                    if (max3 < h)
                        max3 = h;
                }
            }
            rows.Dispose();
            
            // Single-phase steps per phase come from what is left of a budget of 16: cnt
            // three-phase steps leave (16 - cnt) / 3. Example: 3 gives 13 / 3 = 4.
            cnt = (16 - cnt) / 3;
            // Only phases whose residual goes negative get extra steps, sized for the span of the
            // negative residual's magnitude; when the residual also reaches zero or above, 0 is
            // the lower end.
            if (min1 < 0)
            {
                vals = GetConds(max1 < 0 ? -max1 : 0, -min1, cnt);
                for (i = 0; i < cnt; i++)
                {
                    if (vals[i] != 0)
                        comps[no++].Phase1 = vals[i];
                }
            }
            if (min2 < 0)
            {
                vals = GetConds(max2 < 0 ? -max2 : 0, -min2, cnt);
                for (i = 0; i < cnt; i++)
                {
                    if (vals[i] != 0)
                        comps[no++].Phase2 = vals[i];
                }
            }
            if (min3 < 0)
            {
                vals = GetConds(max3 < 0 ? -max3 : 0, -min3, cnt);
                for (i = 0; i < cnt; i++)
                {
                    if (vals[i] != 0)
                        comps[no++].Phase3 = vals[i];
                }
            }
        }

        /// <summary>
        /// Splits a range into at most cnt values snapped to Cond, all returned negative so
        /// Compensation files them in its C lists. For one value it snaps the midpoint of minC and
        /// maxC; otherwise each step takes half the gap between maxC and the running sum and snaps
        /// it down. Example: maxC 3000 and cnt 4 give 1500 to 1000, 1000 to 1000, 500 to 500, 250
        /// to 200. Unfilled slots stay 0 and callers skip them; cnt 0 gives an empty array.
        /// </summary>
        private float[] GetConds(float minC, float maxC, int cnt)
        {
            if (cnt == 1)
                return new float[1] { -GetNearestC((maxC + minC) / 2) };

            float[] vals = new float[cnt];
            float step;
            float sum = 0;
            int i = 0;
            for (int j = 0; j < cnt; j++)
            {
                // (float)0 * j is zero for every j, so the factor is a constant 0.5.
                step = (maxC - sum) * (0.5f - (float)0 * j);
                if(step > 0)
                {
                    step = GetNearestC(step);
                    sum += step;
                    vals[i++] = -step;
                    // Reaching the smallest Cond entry ends the loop early, leaving the remaining
                    // slots at 0.
                    if (step == 100)
                        break;
                }
            }

            return vals;
        }

        /// <summary>
        /// Returns the largest Cond entry not above val, with the first entry as floor and the last
        /// as ceiling. Example: 750 gives 500, 1000 gives 1000, 50 gives 100, and any value at or
        /// above the last entry gives the last entry.
        /// </summary>
        private float GetNearestC(float val)
        {
            int cntC = Cond.Length;
            for (int i = 1; i < cntC; i++)
            {
                if (Cond[i] > val)
                {
                    return Cond[i - 1];
                }
            }
            return Cond[cntC-1];
        }

        /// <summary>
        /// Holds the series Do builds for QCompPanel; every float series shares the length and
        /// index of Time, sTime holds each compensator's switching instants and rCos is the target
        /// cosine.
        /// </summary>
        public class Data
        {
            public double[] Time;
            public Compensator[] comp;

            public float rCos;
            public float[] Q1;
            public float[] Q2;
            public float[] Q3;
            public float[] QS;
            public float[] Q1c;
            public float[] Q2c;
            public float[] Q3c;
            public float[] QSc;

            public float[] dQ1;
            public float[] dQ2;
            public float[] dQ3;
            public float[] dQS;
            public float[] dQ1c;
            public float[] dQ2c;
            public float[] dQ3c;
            public float[] dQSc;

            public float[] Cos1;
            public float[] Cos2;
            public float[] Cos3;
            public float[] CosS;
            public float[] Cos1c;
            public float[] Cos2c;
            public float[] Cos3c;
            public float[] CosSc;

            public List<double>[] sTime;
            public int[] Stupne;

            public Data(double[] Time, float[] Q1,float[] Q2,float[] Q3,float[] QS,float[] Q1c,float[] Q2c,float[] Q3c,float[] QSc, float[] dQ1, float[] dQ2, float[] dQ3, float[] dQS, float[] dQ1c, float[] dQ2c, float[] dQ3c, float[] dQSc, float[] Cos1, float[] Cos2, float[] Cos3, float[] CosS, float[] Cos1c, float[] Cos2c, float[] Cos3c, float[] CosSc, List<double>[] sTime, Compensator[] comp, float rCos)
            {
                this.Q1 = Q1;
                this.Q2 = Q2;
                this.Q3 = Q3;
                this.QS = QS;
                this.Q1c = Q1c;
                this.Q2c = Q2c;
                this.Q3c = Q3c;
                this.QSc = QSc;
                this.dQ1 = dQ1;
                this.dQ2 = dQ2;
                this.dQ3 = dQ3;
                this.dQS = dQS;
                this.dQ1c = dQ1c;
                this.dQ2c = dQ2c;
                this.dQ3c = dQ3c;
                this.dQSc = dQSc;
                this.Cos1 = Cos1;
                this.Cos2 = Cos2;
                this.Cos3 = Cos3;
                this.CosS = CosS;
                this.Cos1c = Cos1c;
                this.Cos2c = Cos2c;
                this.Cos3c = Cos3c;
                this.CosSc = CosSc;
                this.Time = Time;
                this.sTime = sTime;
                this.comp = comp;
                this.rCos = rCos;
            }
        }

        /// <summary>
        /// Per-row calculator: GetReqQ derives measured and required reactive power per phase, and
        /// Next then applies the compensators flagged as used and computes compensated values. The
        /// public fields hold the results of the latest call, so they are read right after it.
        /// </summary>
        public class Compensation
        {
            public DateTime Time;
            public float cos1;
            public float cos2;
            public float cos3;
            public float cosS;
            public float cos1C;
            public float cos2C;
            public float cos3C;
            public float cosSC;

            public float Q1;
            public float Q2;
            public float Q3;
            public float QS;
            public float Q1C;
            public float Q2C;
            public float Q3C;
            public float QSC;

            /// <summary>
            /// Required reactive power per phase, at nominal voltage, for the target cosine.
            /// </summary>
            public float rQ1;
            public float rQ2;
            public float rQ3;

            /// <summary>
            /// Requirement minus measured value at nominal voltage; the C variants are the same
            /// after the used compensators are added.
            /// </summary>
            public float dQ1;
            public float dQ2;
            public float dQ3;
            public float dQ1C;
            public float dQ2C;
            public float dQ3C;
            
            private float P1;
            private float P2;
            private float P3;
            private float PS;

            /// <summary>
            /// Square of the ratio of phase voltage to Unom, used to scale reactive power to and
            /// from nominal voltage.
            /// </summary>
            private float kU1;
            private float kU2;
            private float kU3;

            private float rCos;
            private float Unom;

            public Compensator[] Compensators;
            /// <summary>
            /// Compensators split per phase by the sign of that phase's value; one compensator can
            /// sit in several lists.
            /// </summary>
            private Compensator[] C1;
            private Compensator[] C2;
            private Compensator[] C3;
            private Compensator[] L1;
            private Compensator[] L2;
            private Compensator[] L3;
            private int C1l;
            private int C2l;
            private int C3l;
            private int L1l;
            private int L2l;
            private int L3l;
            private Combinator comb;

            public Compensation(Compensator[] comp, float rCos, float Unom)
            {
                this.rCos = rCos;
                this.Unom = Unom;

                List<Compensator> useableComps = new List<Compensator>();
                List<Compensator> C1 = new List<Compensator>();
                List<Compensator> C2 = new List<Compensator>();
                List<Compensator> C3 = new List<Compensator>();
                List<Compensator> L1 = new List<Compensator>();
                List<Compensator> L2 = new List<Compensator>();
                List<Compensator> L3 = new List<Compensator>();
                // A compensator with all three phases at zero is left out of every list and of
                // Compensators.
                foreach (Compensator comp2 in comp)
                {
                    if (comp2.Phase1 != 0 || comp2.Phase2 != 0 || comp2.Phase3 != 0)
                    {
                        if (comp2.Phase1 != 0)
                        {
                            if (comp2.Phase1 < 0)
                                C1.Add(comp2);
                            else
                                L1.Add(comp2);
                        }
                        if (comp2.Phase2 != 0)
                        {
                            if (comp2.Phase2 < 0)
                                C2.Add(comp2);
                            else
                                L2.Add(comp2);
                        }
                        if (comp2.Phase3 != 0)
                        {
                            if (comp2.Phase3 < 0)
                                C3.Add(comp2);
                            else
                                L3.Add(comp2);
                        }
                        useableComps.Add(comp2);
                    }
                }
                // Ascending order on negative values puts the largest magnitude first; the negated
                // comparison does the same for the positive values.
                C1.Sort(delegate (Compensator a, Compensator b) { return a.Phase1.CompareTo(b.Phase1); });
                C2.Sort(delegate (Compensator a, Compensator b) { return a.Phase2.CompareTo(b.Phase2); });
                C3.Sort(delegate (Compensator a, Compensator b) { return a.Phase3.CompareTo(b.Phase3); });
                L1.Sort(delegate (Compensator a, Compensator b) { return -a.Phase1.CompareTo(b.Phase1); });
                L2.Sort(delegate (Compensator a, Compensator b) { return -a.Phase2.CompareTo(b.Phase2); });
                L3.Sort(delegate (Compensator a, Compensator b) { return -a.Phase3.CompareTo(b.Phase3); });

                this.C1 = C1.ToArray();
                this.L1 = L1.ToArray();
                this.C1l = this.C1.Length;
                this.L1l = this.L1.Length;
                this.C2 = C2.ToArray();
                this.L2 = L2.ToArray();
                this.C2l = this.C2.Length;
                this.L2l = this.L2.Length;
                this.C3 = C3.ToArray();
                this.L3 = L3.ToArray();
                this.C3l = this.C3.Length;
                this.L3l = this.L3.Length;
                
                Compensators = useableComps.ToArray();

                this.comb = new Combinator(Compensators);
            }

            /// <summary>
            /// Reads averaged P, Q and phase voltages from the row and returns false when any part
            /// is missing or not finite, leaving the fields partly updated. Time is set first, even
            /// for rows that fail.
            /// </summary>
            public bool GetReqQ(SmpArchiveMainDB row)
            {
                Time = row.key.Time;

                SmpArchiveMainPsumDB iQ = row.avg_Qfhc;
                SmpArchiveMainPsumDB iP = row.avg_Pfhc;
                SmpArchiveMainUDB iu = row.avg_uLN;

                if (iQ == null || iP == null || iu == null)
                    return false;

                // Example: 207 V against Unom 230 gives 0.9, squared 0.81, so Q at nominal voltage
                // is Q / 0.81. An Unom of zero makes kU infinite or NaN, and the row fails.
                kU1 = iu.u1C / Unom;
                kU1 *= kU1;
                kU2 = iu.u2C / Unom;
                kU2 *= kU2;
                kU3 = iu.u3C / Unom;
                kU3 *= kU3;
                if (QUADETORConvert.IsNaNorInfinity(kU1) || QUADETORConvert.IsNaNorInfinity(kU2) || QUADETORConvert.IsNaNorInfinity(kU3))
                    return false;

                P1 = row.avg_Pfhc.p1C;
                P2 = row.avg_Pfhc.p2C;
                P3 = row.avg_Pfhc.p3C;
                PS = P1 + P2 + P3;

                Q1 = row.avg_Qfhc.p1C;
                Q2 = row.avg_Qfhc.p2C;
                Q3 = row.avg_Qfhc.p3C;
                QS = Q1 + Q2 + Q3;
                if (QUADETORConvert.IsNaNorInfinity(P1) || QUADETORConvert.IsNaNorInfinity(P2) || QUADETORConvert.IsNaNorInfinity(P3))
                    return false;
                if (QUADETORConvert.IsNaNorInfinity(Q1) || QUADETORConvert.IsNaNorInfinity(Q2) || QUADETORConvert.IsNaNorInfinity(Q3))
                    return false;

                cos1 = GetCos(P1,Q1);
                cos2 = GetCos(P2,Q2);
                cos3 = GetCos(P3,Q3);
                cosS = GetCos(PS, QS);

                // rQ = sqrt((P/rCos)^2 - P^2) / kU. Example: rCos 0.8, P 800, kU 1 give 1000
                // apparent and rQ 600. An rCos of zero drives dQ to infinity, and an rCos above 1
                // makes the root NaN; either way the row is rejected below.
                float hP = P1 / rCos;
                rQ1 = (float)Math.Sqrt(hP * hP - P1 * P1) / kU1;
                
                hP = P2 / rCos;
                rQ2 = (float)Math.Sqrt(hP * hP - P2 * P2) / kU2;
                
                hP = P3 / rCos;
                rQ3 = (float)Math.Sqrt(hP * hP - P3 * P3) / kU3;

                Q1C = Q1 / kU1;
                Q2C = Q2 / kU2;
                Q3C = Q3 / kU3;

                dQ1 = rQ1 - Q1C;
                dQ2 = rQ2 - Q2C;
                dQ3 = rQ3 - Q3C;
                if (QUADETORConvert.IsNaNorInfinity(dQ1) || QUADETORConvert.IsNaNorInfinity(dQ2) || QUADETORConvert.IsNaNorInfinity(dQ3))
                    return false;

                return true;
            }

            /// <summary>
            /// Runs only after GetReqQ succeeds; comb.SetCompensators receives the measured and
            /// required values at nominal voltage, then the phase values of every compensator
            /// flagged as used are added before the residual is taken.
            /// </summary>
            public bool Next(SmpArchiveMainDB row)
            {
                if (!GetReqQ(row))
                    return false;
                
                comb.SetCompensators(Q1C, Q2C, Q3C, rQ1, rQ2, rQ3);
                
                foreach (Compensator comp in Compensators)
                {
                    if (comp.used)
                    {
                        Q1C += comp.Phase1;
                        Q2C += comp.Phase2;
                        Q3C += comp.Phase3;
                    }
                }
                // The residual is taken before scaling, so dQ1C to dQ3C stay at nominal voltage
                // while Q1C to Q3C and the cosines use the measured voltage.
                dQ1C = rQ1 - Q1C;
                dQ2C = rQ2 - Q2C;
                dQ3C = rQ3 - Q3C;
                Q1C *= kU1;
                Q2C *= kU2;
                Q3C *= kU3;

                cos1C = GetCos(P1, Q1C);
                cos2C = GetCos(P2, Q2C);
                cos3C = GetCos(P3, Q3C);
                QSC = Q1C + Q2C + Q3C;
                cosSC = GetCos(PS, QSC);
                return true;
            }

            /// <summary>
            /// Returns |P| / sqrt(P^2 + Q^2) when Q is zero or negative and 2 minus that when Q is
            /// positive, so one axis from 0 to 2 keeps the sign of Q. Example: P 3, Q -4 gives 0.6
            /// and Q 4 gives 1.4. NaN input gives NaN and P = Q = 0 gives negative infinity.
            /// </summary>
            private float GetCos(float PfhC, float QfhC)
            {
                //cos = active / apparent
                if (QUADETORConvert.IsNaNorInfinity(PfhC) || QUADETORConvert.IsNaNorInfinity(QfhC))
                    return float.NaN;
                
                if(PfhC == 0 && QfhC == 0)
                    return float.NegativeInfinity;
                
                if (PfhC < 0)
                    PfhC = -PfhC;

                if(QfhC > 0)
                    return 2 - PfhC / (float)Math.Sqrt(PfhC * PfhC + QfhC * QfhC);
                else
                return PfhC / (float)Math.Sqrt(PfhC * PfhC + QfhC * QfhC);
            }

            /// <summary>
            /// Bit mask of used compensators keyed by Index; C# masks an int shift count to five
            /// bits, so Index values of 32 and above wrap onto lower bits.
            /// </summary>
            public int GetSteps()
            {
                int steps = 0;
                foreach(Compensator cmp in Compensators)
                {
                    if (cmp.used)
                        steps |= (1 << cmp.Index);
                }
                return steps;
            }
        }
    }
}
