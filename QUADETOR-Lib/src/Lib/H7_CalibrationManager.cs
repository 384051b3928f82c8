/*
 * Builds and runs a calibration sequence for a multi-phase measuring device. CreatePlan, or Test,
 * fills list with Cstep objects that set the calibrator, collect readings, compute channel
 * corrections from earlier readings and finally write the calibration. Compute steps hold
 * references to the measuring steps whose readings they use. Work runs Workt on a background
 * thread, which resets the targeted channels and passes each step to ProcesStep; all device I/O
 * goes through events a host must subscribe to. Readings accumulate in each step's CMeasuredValues
 * through CControl.AgregateMeasure, a plan must exist before Work, and the public result flags
 * steer the step loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace QUADETOR.Lib
{

    /// <summary>
    /// Holds the step list, the channels being calibrated and the run state shared between the
    /// planning methods and the worker thread. Compute steps change the channel objects in chs in
    /// place, and CalibrationWriteEvent then writes them to the device.
    /// </summary>
    public class H7_CalibrationManager
    {
        public H7_Calibration.Info info;
        /// <summary>
        /// Supplies config: gIdU and gIdI cache the gains last sent to the device, and TU and TI
        /// scale offsets and slopes in compute steps. Test writes into plan.config, so a plan must
        /// already be set.
        /// </summary>
        public H7_CPlan plan;
        /// <summary>
        /// Steps in run order. Compute steps point at earlier entries of this list, so removing or
        /// reordering measuring steps changes what a compute step reads.
        /// </summary>
        public List<Cstep> list = new List<Cstep>();

        /// <summary>
        /// Channels whose coefficients compute steps overwrite. CreatePlan assigns the List
        /// instance from info.chList, so changes land in the channel objects the caller holds.
        /// </summary>
        public List<H7_Channel> chs = new List<H7_Channel>();
        /// <summary>
        /// Channels taken from chs in Workt before the reset, matched to chs by index; a compute
        /// step whose measurements did not finish restores its channels from here.
        /// </summary>
        List<H7_Channel> chsBeforeReset = new List<H7_Channel>();

        /// <summary>
        /// Stop and Skip flags shared by ProcesStep and Workt for one run; Work clears them before
        /// starting.
        /// </summary>
        public Cresult result = new Cresult();
        /// <summary>
        /// Restarted by Work; Wait compares its reading with sw_elapsed, the stopwatch time at the
        /// end of the previous Wait, so pacing is measured from the last wait rather than from the
        /// call.
        /// </summary>
        public Stopwatch sw = new Stopwatch();
        public long sw_elapsed;



        /// <summary>
        /// Worker running Workt; Work does not start a second one while this is alive.
        /// </summary>
        public Thread thread;

        /// <summary>
        /// Turns the plan's steps into list in plan order, then appends compute steps and a final
        /// flash write. Steps are sorted into one GainGroup per gain so each gain gets its own
        /// compute steps. UG keeps the first nonzero voltage met, which later current-only steps
        /// use as calibrator voltage; before any voltage step it is 0.
        /// </summary>
        public void CreatePlan(H7_Calibration.Info info)
        {
            // The method only appends, so without clearing a second call would double the steps.
            list.Clear();

            chs = info.chList;

            this.plan = info.plan;
            this.info = info;



            Cstep step;
            float UG = 0;

            Dictionary<int, GainGroup> groups = new Dictionary<int, GainGroup>();
            // One flag for the whole plan: AddCompute runs only after the loop, so if any Fi step
            // sets it, every compute step gets it.
            bool CopyFi4 = false;

            // Returns the group for a gain, creating it on first use, so every step of one gain
            // lands in the same group.
            GainGroup GetGroup(int gain)
            {
                if (!groups.TryGetValue(gain, out var g))
                {
                    g = new GainGroup(gain);
                    groups[gain] = g;
                }
                return g;
            }


            // Adds one compute step referencing all of src in plan order, or nothing when src is
            // empty. The gain is set only on the side being computed, the other stays 0; a Fi-only
            // compute gets 0 on both and ProcesStep takes the channel gain from the source step
            // instead. Phase masks are copied from the first source step.
            void AddCompute(
                IEnumerable<Cstep> src,
                bool doU, bool doI, bool doFi,
                uint gain)
            {
                if (src == null || src.Count() == 0)
                    return;
                Cstep e = new Cstep();
                e.Control.Compute = true;
                e.Control.CopyFi4 = CopyFi4;
                e.Control.Ugain = (doU ? gain : 0);
                e.Control.Igain = (doI ? gain : 0);
                // The number of references picks the formula in ProcesStep: one step gives a
                // ratio, two a straight line, three a line plus a middle point.
                e.Control.Steps.AddRange(src);
                e.InitPhasesCompute(doU, doI, doFi);
                list.Add(e);
            }
            // Each plan step expands into one or more measuring steps by its type; a step of any
            // other type adds nothing.
            for (int i = 0; i < info.plan.steps.Count; i++)
            {

                H7_CPlan.Step planStep = info.plan.steps[i];
                var g = GetGroup(planStep.gain);
                if (planStep.type == H7_CPlan.Step.Type.U)
                {
                    // One step per value: U gets cnt items with that nominal, so cnt 3 and 230 V
                    // give three items of 230 and Uphase 0b111 after InitPhases.
                    for (int j2 = 0; j2 < planStep.vals.Length; j2++)
                    {
                        step = new Cstep
                        {
                            Control = { SetKalibrator = true, Measure = true, Ugain = (byte)planStep.gain },
                            KalibratorValues = { U = planStep.vals[j2] }
                        };
                        // Only the first nonzero voltage is kept; a value of 0 leaves UG at 0 for
                        // the next one to set.
                        if (UG == 0f)
                        {
                            UG = planStep.vals[j2];
                        }
                        // Only the first voltage step of each gain gets Uss, and InitPhases then
                        // sizes its Uss array to match U; later voltage steps keep an empty Uss
                        // array.
                        if (!g.FoundUss[0])
                        {
                            step.Control.Uss = true;
                            g.FoundUss[0] = true;
                        }

                        step.MeasuredValues.U = CMeasuredValues.Init(planStep.cnt, planStep.vals[j2]);
                        step.InitPhases();
                        list.Add(step);
                        g.USteps.Add(step);
                    }
                }
                // A Un value is measured in slot 3 only: the three NaN entries leave bits 0 to 2
                // clear, so Uphase becomes 0b1000. A dialog precedes the first value, and a
                // dialog-only U1 step follows the last one.
                if (planStep.type == H7_CPlan.Step.Type.Un)
                {
                    for (int j2 = 0; j2 < planStep.vals.Length; j2++)
                    {
                        step = new Cstep();
                        if (j2 == 0)
                        {
                            step.Control.SetUserDialog("Un", 0);
                        }
                        step.Control.SetKalibrator = true;
                        step.Control.Measure = true;
                        step.Control.Ugain = (byte)planStep.gain;
                        step.KalibratorValues.U = planStep.vals[j2];


                        // Slot 3 of FoundUss tracks Uss apart from ordinary voltage steps, so the
                        // first Un step of a gain also gets Uss.
                        if (!g.FoundUss[3])
                        {
                            step.Control.Uss = true;
                            g.FoundUss[3] = true;
                        }


                        step.MeasuredValues.U = CMeasuredValues.Init(new float[] {float.NaN, float.NaN, float.NaN, planStep.vals[j2] });
                        step.InitPhases();
                        list.Add(step);
                        g.UnSteps.Add(step);
                    }
                    step = new Cstep();
                    step.Control.SetUserDialog("U1", 0);
                    list.Add(step);
                }
                // Current steps hold the calibrator at UG, so the earliest nonzero voltage step in
                // the plan decides the voltage applied during them.
                if (planStep.type == H7_CPlan.Step.Type.I)
                {
                    for (int j2 = 0; j2 < planStep.vals.Length; j2++)
                    {
                        step = new Cstep
                        {
                            Control = { SetKalibrator = true, Measure = true, Igain = (byte)planStep.gain },
                            KalibratorValues = { I = planStep.vals[j2], U = UG },
                            MeasuredValues = { I = CMeasuredValues.Init(planStep.cnt, planStep.vals[j2]) }
                        };
                        // At most two current steps per gain get a Fi array, FiCnt slots with
                        // nominal 0, and these feed the Fi compute. Example: cnt 4 and FiCnt 3
                        // leave the fourth slot without Fi and set CopyFi4, so phase 1's Fi result
                        // is later copied to the phase 4 channel.
                        if (g.FiCount < 2 && planStep.FiCnt > 0)
                        {
                            step.MeasuredValues.Fi = CMeasuredValues.Init(planStep.FiCnt, 0f);

                            if (planStep.FiCnt < planStep.cnt)
                            {
                                CopyFi4 = true;
                            }
                            g.FiCount++;
                            g.FiSteps.Add(step);
                        }
                        step.InitPhases();
                        list.Add(step);
                        g.ISteps.Add(step);
                    }
                }
                // A combined step: its voltage part joins the group of gain and its current part
                // the group of gain2, so one measurement feeds both groups' compute steps. Only
                // the first value pair (n = 1) is combined.
                if (planStep.type == H7_CPlan.Step.Type.UI)
                {
                    var g2 = GetGroup(planStep.gain2);
                    int n = 1;
                    for (int j2 = 0; j2 < n; j2++)
                    {
                        step = new Cstep
                        {
                            Control = { SetKalibrator = true, Measure = true, Ugain = (byte)planStep.gain, Igain = (byte)planStep.gain2 },
                            KalibratorValues = { U = planStep.vals[j2], I = planStep.vals2[j2] }
                        };


                        // Same first-of-group Uss rule as a plain voltage step.
                        if (!g.FoundUss[0])
                        {
                            step.Control.Uss = true;
                            g.FoundUss[0] = true;
                        }

                        if (UG == 0f)
                        {
                            UG = planStep.vals[j2];
                        }
                        step.MeasuredValues.U = CMeasuredValues.Init(planStep.cnt, planStep.vals[j2]);
                        step.MeasuredValues.I = CMeasuredValues.Init(planStep.cnt2, planStep.vals2[j2]);
                        // The Fi limit is counted against gain2's group, where the current part of
                        // this step is collected.
                        if (g2.FiCount < 2 && planStep.FiCnt > 0)
                        {
                            step.MeasuredValues.Fi = CMeasuredValues.Init(planStep.FiCnt, 0f);
                            if (planStep.FiCnt < planStep.cnt2)
                            {
                                CopyFi4 = true;
                            }
                            g2.FiCount++;
                            g2.FiSteps.Add(step);

                        }
                        step.InitPhases();
                        list.Add(step);
                        g.USteps.Add(step);
                        g2.ISteps.Add(step);
                    }
                    // Remaining currents become current-only steps at UG, which the combined step
                    // has set by now unless its voltage was 0.
                    if (planStep.vals2.Length > n)
                    {
                        for (int j2 = n; j2 < planStep.vals2.Length; j2++)
                        {
                            step = new Cstep
                            {
                                Control = { SetKalibrator = true, Measure = true, Igain = (byte)planStep.gain2 },
                                KalibratorValues = { I = planStep.vals2[j2], U = UG },
                                MeasuredValues = { I = CMeasuredValues.Init(planStep.cnt2, planStep.vals2[j2]) }
                            };
                            if (g2.FiCount < 2 && planStep.FiCnt > 0)
                            {
                                step.MeasuredValues.Fi = CMeasuredValues.Init(planStep.FiCnt, 0f);

                                if (planStep.FiCnt < planStep.cnt2)
                                {
                                    CopyFi4 = true;
                                }
                                g2.FiCount++;
                                g2.FiSteps.Add(step);
                            }
                            step.InitPhases();
                            list.Add(step);
                            g2.ISteps.Add(step);
                        }
                    }
                    // Remaining voltages become voltage-only steps; these never get the Uss flag.
                    if (planStep.vals.Length > n)
                    {
                        for (int j2 = n; j2 < planStep.vals.Length; j2++)
                        {
                            step = new Cstep
                            {
                                Control = { SetKalibrator = true, Measure = true, Ugain = (byte)planStep.gain },
                                KalibratorValues = { U = planStep.vals[j2] },
                                MeasuredValues = { U = CMeasuredValues.Init(planStep.cnt, planStep.vals[j2]) }
                            };
                            step.InitPhases();
                            list.Add(step);
                            g.USteps.Add(step);
                        }
                    }
                }

            }

            // Per gain group, up to four computes are appended in the order U, Un, I, Fi, all
            // after every measuring step, so each compute runs after its readings were taken.
            foreach (var gg in groups.Values)
            {
                AddCompute(gg.USteps, true, false, false, (uint)gg.Gain);
                AddCompute(gg.UnSteps, true, false, false, (uint)gg.Gain);
                AddCompute(gg.ISteps, false, true, false, (uint)gg.Gain);
                AddCompute(gg.FiSteps, false, false, true, (uint)gg.Gain);
            }

            // Last step writes the computed channels with the flash flag set.
            step = new Cstep();
            step.Control.WriteCalibration = true;
            step.Control.WriteCalibrationToFlash = true;
            list.Add(step);
            return;
        }

        /// <summary>
        /// test pouze teoreticke
        /// </summary>
        public void Test(List<H7_Channel> chs)
        {
            // Builds a fixed list: 230 V/5 A and 23 V/0.05 A points on voltage gain 0 and current
            // gain 1, a 0.49 A current point, a two-point voltage and Fi compute, a three-point
            // current compute, then a write with the flash flag off. It clears and changes
            // plan.config, so plan must not be null.
            list.Clear();

            this.chs = chs;

            plan.config.Clear();
            plan.config.MTP = 5;
            plan.config.MTP_N = 5;

            Cstep u50 = null;
            Cstep u1 = null;

            Cstep i1 = null;
            Cstep i2 = null;
            Cstep iFi = null;




            Cstep step = new Cstep();
            step.Control.SetUserDialog("Testovaci kalibrace", 0);
            step.Control.SetKalibrator = true;
            step.Control.Measure = true;
            step.Control.Ugain = 0;
            step.Control.Igain = 1;
            step.Control.FItolAbs = 0.2f;
            step.KalibratorValues.U = 230;
            step.KalibratorValues.I = 5;
            step.Control.Uss = true;
            step.Control.Iss = true;

            // Three voltage slots and four current slots give Uphase 0b111 and Iphase 0b1111; with
            // Uss and Iss set, InitPhases sizes Uss to 3 and Iss to 4 items. Fi of three zeros
            // gives Fiphase 0b111.
            step.MeasuredValues.U = CMeasuredValues.Init(new float[] { 230, 230, 230 });
            step.MeasuredValues.I = CMeasuredValues.Init(new float[] { 5, 5, 5, 5 });
            step.MeasuredValues.Fi = CMeasuredValues.Init(new float[3]);
            step.InitPhases();
            list.Add(step);

            u50 = step;
            iFi = step;


            step = new Cstep();
            step.Control.SetKalibrator = true;
            step.Control.Measure = true;
            step.Control.Ugain = 0;
            step.Control.Igain = 1;
            step.Control.FItolAbs = 0.2f;
            step.KalibratorValues.U = 23;
            step.KalibratorValues.I = 0.05f;
            step.MeasuredValues.U = CMeasuredValues.Init(new float[] { 23, 23, 23 });
            step.MeasuredValues.I = CMeasuredValues.Init(new float[] { 0.05f, 0.05f, 0.05f, 0.05f });
            step.MeasuredValues.Fi = CMeasuredValues.Init(new float[3]);
            step.InitPhases();
            list.Add(step);

            u1 = step;
            i1 = step;

            step = new Cstep();
            step.Control.SetKalibrator = true;
            step.Control.Measure = true;
            step.Control.Ugain = 0;
            step.Control.Igain = 1;
            // InitPhases recomputes Fiphase from the empty Fi array, so this step measures no
            // phase whatever is set here.
            step.Control.Fiphase = 0;
            step.Control.FItolAbs = 0.2f;
            step.KalibratorValues.U = 230;
            step.KalibratorValues.I = 0.49f;
            step.MeasuredValues.I = CMeasuredValues.Init(new float[] { 0.49f, 0.49f, 0.49f, 0.49f });
            step.InitPhases();
            list.Add(step);

            i2 = step;

            // Two references select the two-point branch: u50 as A and u1 as B for voltage, and
            // the same pair for Fi on current gain 1.
            step = new Cstep();
            step.Control.Compute = true;
            step.Control.Ugain = 0;
            step.Control.Steps.Add(u50);
            step.Control.Steps.Add(u1);
            step.InitPhasesCompute(true, false, true);
            list.Add(step);

            // Three references select the three-point branch for current: iFi (5 A) as A, i1 (0.05
            // A) as B and i2 (0.49 A) as C.
            step = new Cstep();
            step.Control.Compute = true;
            step.Control.Igain = 1;
            step.Control.Steps.Add(iFi);
            step.Control.Steps.Add(i1);
            step.Control.Steps.Add(i2);
            step.InitPhasesCompute(false, true, false);
            list.Add(step);

            // Passes false to CalibrationWriteEvent, unlike the flash write that ends CreatePlan.
            step = new Cstep();
            step.Control.WriteCalibration = true;
            step.Control.WriteCalibrationToFlash = false;
            list.Add(step);
        }


        /// <summary>
        /// ReadConfigFromDeviceEvent is raised before the reset and again after it,
        /// WriteConfigToDeviceEvent once before it. No event is required, but without
        /// GetMeasureEvent measuring steps end at once with incomplete readings, and their computes
        /// then restore the earlier channel values.
        /// </summary>
        public event ReadConfigFromDeviceEventHandler ReadConfigFromDeviceEvent;
        public event ReadConfigFromDeviceEventHandler WriteConfigToDeviceEvent;


        /// <summary>
        /// Receives the toFlash flag and returns success; Workt ends the run when the reset write
        /// returns false or has no handler.
        /// </summary>
        public event CalibrationWriteEventHandler CalibrationWriteEvent;

        /// <summary>
        /// SetKalibratorEvent gets each step with SetKalibrator. GetMeasureEvent is raised at least
        /// 200 ms after the previous Wait, and AgregateMeasure then judges the m fields of the
        /// step's items, so fresh readings must be in them when it returns. ReportMeasureEvent
        /// follows each reading that did not finish the average; SetDeviceEvent receives gain
        /// changes in SetValues.
        /// </summary>
        public event StepEventHandler SetKalibratorEvent;
        public event StepEventHandler GetMeasureEvent;
        public event StepEventHandler ReportMeasureEvent;
        public event StepEventHandler SetDeviceEvent;

        /// <summary>
        /// ReportEvent carries progress text; CompleteEvent is raised with null after the step
        /// loop, including after Stop, but not after an error or a failed reset write.
        /// </summary>
        public event ReportEventHandler ReportEvent;
        public event ReportEventHandler CompleteEvent;

        /// <summary>
        /// Raised for steps with UserDialog; result.Skip or result.Stop set while it runs makes
        /// ProcesStep return before the step's other actions.
        /// </summary>
        public event StepEventHandler UserDialogEvent;


        /// <summary>
        /// Sleeps until ms have passed since the end of the previous Wait, not since this call, so
        /// time spent in handlers counts toward the interval. Example: last wait ended at 1000 ms,
        /// this call comes at 1150 with ms 200: 150 ms have passed, it sleeps 55 ms (5 ms margin),
        /// finds 205 at least 200 and stops. A call already late returns without sleeping.
        /// </summary>
        public void Wait(int ms)
        {
            if (ms <= 0)
            {
                return;
            }
            // Starts the stopwatch if Work has not already restarted it.
            if (!sw.IsRunning)
            {
                sw.Start();
            }
            while (true)
            {
                long miliseconds = sw.ElapsedMilliseconds - sw_elapsed;
                if (miliseconds >= ms)
                {
                    break;
                }
                Thread.Sleep(ms - (int)miliseconds + 5);
            }
            sw_elapsed = sw.ElapsedMilliseconds;
        }
        /// <summary>
        /// Does nothing without a subscriber. Status stays null for progress lines; Workt passes
        /// true or false only with the final Completed message.
        /// </summary>
        public void Report(string msg, bool? status = null)
        {
            if (ReportEvent == null)
            {
                return;
            }
            CReport report = new CReport();
            report.msg = msg;
            report.Status = status;
            ReportEvent(report);
        }
        /// <summary>
        /// With no subscriber this reports failure, which makes Workt stop before any step runs.
        /// </summary>
        public bool WriteCalibration(bool toFlash)
        {
            if (CalibrationWriteEvent == null)
                return false;
            return CalibrationWriteEvent(toFlash);
        }

        /// <summary>
        /// Starts a run of the current list on a background thread and returns at once. A null or
        /// empty list does nothing. If the previous worker is still alive the call returns without
        /// starting another. An exception in the worker is reported as an Error message, and
        /// CompleteEvent is then not raised.
        /// </summary>
        public void Work()
        {
            result.Clear();
            if (list == null || list.Count == 0)
            {
                return;
            }

            this.sw.Restart();
            sw_elapsed = 0;

            if (thread != null && thread.IsAlive)
            {
                return;
            }
            thread = new Thread(delegate ()
            {
                try
                {
                    Workt();
                }
                catch (Exception ex)
                {
                    Report("Error: " + ex.Message);
                }
            });
            // A background thread does not keep the process alive if the application exits
            // mid-run.
            thread.IsBackground = true;
            thread.Start();
        }



        /// <summary>
        /// Runs on the worker thread: configuration read and write, channel snapshot and reset, a
        /// second configuration read, then each step in order.
        /// </summary>
        void Workt()
        {

            if (ReadConfigFromDeviceEvent != null)
            {
                ReadConfigFromDeviceEvent(this);
            }
            if (WriteConfigToDeviceEvent != null)
            {
                WriteConfigToDeviceEvent(this);
            }

            // Before measuring, every channel a compute step will calibrate is reset to neutral (k
            // = 1, all else 0) and written to device RAM. Readings are therefore raw and not
            // passed through old corrections. The write happens only if some value actually
            // changed. The values from before are kept for computes that cannot run.
            chsBeforeReset = chs.Select(c => new H7_Channel(c)).ToList();
            // A failed RAM write ends the run before any step, with no Completed report and no
            // CompleteEvent.
            if (ResetCalibrationTargets())
                if (!WriteCalibration(false))
                {
                    Report("Error: WriteCalibration");
                    return;
                }

            if (ReadConfigFromDeviceEvent != null)
            {
                ReadConfigFromDeviceEvent(this);
            }

            // Steps run strictly in list order, which is what lets compute steps use readings
            // taken earlier. Skip marks the current step Skiped and is cleared so the next step
            // runs normally; Stop ends the loop and makes the final report status false.
            for (int i = 0; i < list.Count; i++)
            {
                var s = list[i];
                ProcesStep(s, result);
                if (result.Skip)
                {
                    list[i].Control.Skiped = true;
                }
                result.Skip = false;

                if (result.Stop) break;
            }

            Report("Completed", !result.Stop);
            if (CompleteEvent != null)
            {
                CompleteEvent(null);
            }
        }



        /// <summary>
        /// For every compute step, sets each channel matching one of its active voltage slots (kind
        /// 1) or current slots (kind 2) at the compute's gain to neutral values, and returns
        /// whether any field changed. A Fi-only compute has empty voltage and current masks and
        /// resets nothing on its own.
        /// </summary>
        bool ResetCalibrationTargets()
        {

            bool zmena = false;

            // Writes only when the difference exceeds epsilon, so a channel already neutral, such
            // as k = 1.0000003, leaves zmena false and spares a device write.
            void SetIfDifferent(ref float target, float value, float epsilon = 1e-6f)
            {
                if (Math.Abs(target - value) > epsilon)
                {
                    target = value;
                    zmena = true;
                }
            }

            foreach (var step in list)
            {
                if (step.Control.Compute)
                {

                    foreach (var ch in chs)
                    {
                        // ---- Un ----
                        if (step.Control.ActiveChannels(step.Control.Uphase, 4)
                            .Any(i => ch.isType(1, (uint)(i + 1), step.Control.Ugain)))
                        {
                            SetIfDifferent(ref ch.k, 1);
                            SetIfDifferent(ref ch.sm, 0);
                            SetIfDifferent(ref ch.CPL, 0);
                            SetIfDifferent(ref ch.CPM, 0);
                            SetIfDifferent(ref ch.CPH, 0);
                            SetIfDifferent(ref ch.CkM, 0);
                            SetIfDifferent(ref ch.ss, 0);
                            SetIfDifferent(ref ch.kFi, 0);
                            SetIfDifferent(ref ch.Fi, 0);

                        }

                        // ---- In ----
                        if (step.Control.ActiveChannels(step.Control.Iphase, 12)
                            .Any(i => ch.isType(2, (uint)(i + 1), step.Control.Igain)))
                        {
                            SetIfDifferent(ref ch.k, 1);
                            SetIfDifferent(ref ch.sm, 0);
                            SetIfDifferent(ref ch.CPL, 0);
                            SetIfDifferent(ref ch.CPM, 0);
                            SetIfDifferent(ref ch.CPH, 0);
                            SetIfDifferent(ref ch.CkM, 0);
                            SetIfDifferent(ref ch.ss, 0);
                            SetIfDifferent(ref ch.kFi, 0);
                            SetIfDifferent(ref ch.Fi, 0);
                        }
                    }

                }
            }
            return zmena;
        }

        /// <summary>
        /// Carries out one step's actions in a fixed order: user dialog, calibrator, measurement,
        /// compute, calibration write. A step may set several of these flags, and each later action
        /// sees the results of earlier ones. It relies on plan, chs and chsBeforeReset prepared as
        /// in Workt.
        /// </summary>
        public void ProcesStep(Cstep step, Cresult result)
        {
            CControl Control = step.Control;

            H7_Channel ch = null;

            if (Control.UserDialog)
            {
                if (UserDialogEvent != null)
                    UserDialogEvent(step);

                // A Skip or Stop set during the dialog leaves the rest of the step undone; Workt
                // then records the skip.
                if (result.Skip) return;
                if (result.Stop) return;
            }
            if (Control.SetKalibrator)
            {
                if (SetKalibratorEvent != null)
                    SetKalibratorEvent(step);
                // Settling time after the calibrator changes, 1000 ms by default, before readings
                // are taken.
                if (Control.WaitAfterSet > 0)
                {
                    Thread.Sleep(Control.WaitAfterSet);
                }
            }
            if (Control.Measure)
            {
                // Measuring always starts from zero sums and counters, so a repeated step never
                // mixes in older readings.
                Control.ClearMeasure(step.MeasuredValues);
                Report(step.ReportStepAction(false).Replace("\n", ", "));

                // Gains are sent only when they differ from those cached in plan.config, so a run
                // of steps on the same gains causes one device change. SetDeviceEvent receives
                // Krok 29 with In[0] as voltage gain and In[1] as current gain.
                if ((step.Control.Ugain != plan.config.gIdU) || (step.Control.Igain != plan.config.gIdI))
                {
                    step.SetValues.Krok = 29;
                    step.SetValues.In[0] = (float)step.Control.Ugain;
                    step.SetValues.In[1] = (float)step.Control.Igain;

                    if (SetDeviceEvent != null)
                        SetDeviceEvent(step);

                    plan.config.gIdU = step.Control.Ugain;
                    plan.config.gIdI = step.Control.Igain;
                }


                // Polls until AgregateMeasure reports a finished average, or until Stop, Skip or a
                // missing handler; those exits leave IsCompleted false, which later makes the
                // compute steps using this step restore the earlier values.
                while (true)
                {
                    if (result.Stop) break;
                    if (result.Skip) break;
                    if (GetMeasureEvent == null) break;


                    Wait(200);
                    GetMeasureEvent(step);

                    if (Control.AgregateMeasure(step.MeasuredValues))
                    {
                        break;
                    }
                    if (ReportMeasureEvent != null)
                        ReportMeasureEvent(step);
                }
            }



            // Needs at least one referenced step and one channel; the number of references picks
            // the formula below, and with any other count only the offset loop runs.
            if (Control.Compute)
            {
                if (Control.Steps.Count > 0)
                {

                    if (chs.Count > 0)
                    {
                        // Compute runs only when every referenced measurement has finished
                        // averaging. A skipped or stopped measurement gives the channels the
                        // reset made neutral their corrections from before the run again.
                        if (Control.Steps.All(s => s.MeasuredValues.IsCompleted))
                        {
                            // Single point: k is nominal divided by measured average, with no
                            // offset. Example: nominal 230 and average 229 give k of about 1.00437
                            // and sm = 0.
                            if (Control.Steps.Count == 1)
                            {
                                var s = Control.Steps[0];

                                foreach (int i in Control.ActiveChannels(Control.Uphase, 4))
                                {
                                    ch = chs.FirstOrDefault(c => (c.isType(1, (uint)(i + 1), s.Control.Ugain)));
                                    if (ch != null)
                                    {
                                        ch.k = s.MeasuredValues.U[i].v / s.MeasuredValues.U[i].avg;
                                        ch.sm = 0;
                                    }
                                }


                                foreach (int i in Control.ActiveChannels(Control.Iphase, 12))
                                {
                                    ch = chs.FirstOrDefault(c => (c.isType(2, (uint)(i + 1), s.Control.Igain)));
                                    if (ch != null)
                                    {
                                        ch.k = s.MeasuredValues.I[i].v / s.MeasuredValues.I[i].avg;
                                        ch.sm = 0;
                                    }

                                }


                                // The Fi offset is the measured average minus the nominal, which
                                // is 0 for steps built by CreatePlan, so Fi becomes the averaged
                                // phase reading and kFi is cleared.
                                foreach (int i in Control.ActiveChannels(Control.Fiphase, 12))
                                {

                                    ch = chs.FirstOrDefault(c => (c.isType(2, (uint)(i + 1), s.Control.Igain)));
                                    if (ch != null)
                                    {
                                        ch.Fi = s.MeasuredValues.Fi[i].avg - s.MeasuredValues.Fi[i].v;
                                        ch.kFi = 0;


                                        // With CopyFi4, phase 1's result goes to the current
                                        // channel of phase 4 on the same gain, which CreatePlan
                                        // leaves without a Fi slot when FiCnt is below the current
                                        // count.
                                        if (Control.CopyFi4 && i == 0)
                                        {
                                            var ch2 = chs.FirstOrDefault(c => (c.isType(2, (uint)(4), s.Control.Igain)));
                                            if (ch2 != null)
                                            {
                                                ch2.kFi = ch.kFi;
                                                ch2.Fi = ch.Fi;
                                            }
                                        }



                                    }
                                }
                            }


                            // Two points A and B fit a straight line: k is the slope of nominal
                            // against measured average and sm the remaining offset scaled by TU.
                            // Example: A nominal 230 read as 228 and B nominal 23 read as 21 give
                            // k = 207 / 207 = 1 and sm = -(230 - 228) / TU = -2 / TU.
                            if (Control.Steps.Count == 2)
                            {
                                Cstep A = Control.Steps[0];
                                Cstep B = Control.Steps[1];


                                foreach (int i in Control.ActiveChannels(Control.Uphase, 4))
                                {


                                    ch = chs.FirstOrDefault(c => (c.isType(1, (uint)(i + 1), A.Control.Ugain)));
                                    if (ch != null)
                                    {
                                        ch.k = (A.MeasuredValues.U[i].v - B.MeasuredValues.U[i].v) / (A.MeasuredValues.U[i].avg - B.MeasuredValues.U[i].avg);
                                        ch.sm = -(A.MeasuredValues.U[i].v - A.MeasuredValues.U[i].avg * (ch.k)) / plan.config.TU;
                                    }
                                }


                                // Same line fit for current, with the offset scaled by TI.
                                foreach (int i in Control.ActiveChannels(Control.Iphase, 12))
                                {


                                    ch = chs.FirstOrDefault(c => (c.isType(2, (uint)(i + 1), A.Control.Igain)));
                                    if (ch != null)
                                    {
                                        ch.k = (A.MeasuredValues.I[i].v - B.MeasuredValues.I[i].v) / (A.MeasuredValues.I[i].avg - B.MeasuredValues.I[i].avg);
                                        ch.sm = -(A.MeasuredValues.I[i].v - A.MeasuredValues.I[i].avg * (ch.k)) / plan.config.TI;
                                    }

                                }


                                // Phase error is fitted against current: kFi is the change in
                                // averaged Fi per unit of nominal current divided by TI, Fi the
                                // intercept at zero current. Example with TI = 1: Fi averages 0.02
                                // at 5 A and 0.01 at 0.05 A give kFi = 0.01 / 4.95, about 0.00202,
                                // and Fi = 0.02 - 5 x 0.00202, about 0.0099.
                                foreach (int i in Control.ActiveChannels(Control.Fiphase, 12))
                                {

                                    ch = chs.FirstOrDefault(c => (c.isType(2, (uint)(i + 1), A.Control.Igain)));
                                    if (ch != null)
                                    {
                                        ch.kFi = (A.MeasuredValues.Fi[i].avg - B.MeasuredValues.Fi[i].avg) / ((A.MeasuredValues.I[i].v - B.MeasuredValues.I[i].v) / plan.config.TI);
                                        ch.Fi = A.MeasuredValues.Fi[i].avg - (A.MeasuredValues.I[i].v / plan.config.TI) * ch.kFi;

                                        // Slopes above 0.01 are replaced by 0; Fi keeps the
                                        // intercept computed from the unclamped slope.
                                        if (ch.kFi > 0.01f)
                                        {
                                            ch.kFi = 0;
                                        }
                                        if (Control.CopyFi4 && i == 0)
                                        {
                                            var ch2 = chs.FirstOrDefault(c => (c.isType(2, (uint)(4), A.Control.Igain)));
                                            if (ch2 != null)
                                            {
                                                ch2.kFi = ch.kFi;
                                                ch2.Fi = ch.Fi;
                                            }
                                        }

                                    }

                                }
                            }


                            // Three points: A and B give k and sm as in the two-point case, and C
                            // adds a middle correction. o is C's average times k minus sm, and CkM
                            // is C's nominal over o. Example: k = 1, sm = 0, C nominal 115 read as
                            // 115.5 give CkM of about 0.99567. CPH, CPM and CPL store the nominals
                            // of A, C and B scaled by TU.
                            if (Control.Steps.Count == 3)
                            {
                                Cstep A = Control.Steps[0];
                                Cstep B = Control.Steps[1];
                                Cstep C = Control.Steps[2];


                                foreach (int i in Control.ActiveChannels(Control.Uphase, 4))
                                {


                                    ch = chs.FirstOrDefault(c => (c.isType(1, (uint)(i + 1), A.Control.Ugain)));
                                    if (ch != null)
                                    {
                                        ch.k = (A.MeasuredValues.U[i].v - B.MeasuredValues.U[i].v) / (A.MeasuredValues.U[i].avg - B.MeasuredValues.U[i].avg);
                                        ch.sm = -(A.MeasuredValues.U[i].v - A.MeasuredValues.U[i].avg * (ch.k)) / plan.config.TU;


                                        float o = C.MeasuredValues.U[i].avg * ch.k - ch.sm;

                                        ch.CkM = C.MeasuredValues.U[i].v / o;
                                        ch.CPH = A.MeasuredValues.U[i].v / plan.config.TU;
                                        ch.CPM = C.MeasuredValues.U[i].v / plan.config.TU;
                                        ch.CPL = B.MeasuredValues.U[i].v / plan.config.TU;

                                    }
                                }


                                // Same three-point fit for current, scaled by TI.
                                foreach (int i in Control.ActiveChannels(Control.Iphase, 12))
                                {


                                    ch = chs.FirstOrDefault(c => (c.isType(2, (uint)(i + 1), A.Control.Igain)));
                                    if (ch != null)
                                    {
                                        ch.k = (A.MeasuredValues.I[i].v - B.MeasuredValues.I[i].v) / (A.MeasuredValues.I[i].avg - B.MeasuredValues.I[i].avg);
                                        ch.sm = -(A.MeasuredValues.I[i].v - A.MeasuredValues.I[i].avg * (ch.k)) / plan.config.TI;

                                        float o = C.MeasuredValues.I[i].avg * ch.k - ch.sm;

                                        ch.CkM = C.MeasuredValues.I[i].v / o;
                                        ch.CPH = A.MeasuredValues.I[i].v / plan.config.TI;
                                        ch.CPM = C.MeasuredValues.I[i].v / plan.config.TI;
                                        ch.CPL = B.MeasuredValues.I[i].v / plan.config.TI;
                                    }

                                }



                            }



                            // Offsets: for each referenced step, matching channels get ss from
                            // that step's averaged Uss or Iss. Steps with an empty Uss or Iss
                            // array fail the length check, so in CreatePlan's lists the step that
                            // carried the flag supplies the value; if several do, the last one
                            // wins.
                            foreach (var it in Control.Steps)
                            {
                                if (Control.Uss)
                                {
                                    foreach (int i in Control.ActiveChannels(Control.Uphase, 4))
                                    {
                                        ch = chs.FirstOrDefault(c => (c.isType(1, (uint)(i + 1), it.Control.Ugain)));
                                        if (ch != null)
                                        {
                                            if (i < it.MeasuredValues.Uss.Length)
                                            {
                                                ch.ss = it.MeasuredValues.Uss[i].avg;
                                            }
                                        }

                                    }
                                }

                                if (Control.Iss)
                                {
                                    foreach (int i in Control.ActiveChannels(Control.Iphase, 12))
                                    {
                                        ch = chs.FirstOrDefault(c => (c.isType(2, (uint)(i + 1), it.Control.Igain)));
                                        if (ch != null)
                                        {
                                            if (i < it.MeasuredValues.Iss.Length)
                                            {
                                                ch.ss = it.MeasuredValues.Iss[i].avg;
                                            }
                                        }

                                    }
                                }


                            }


                        }
                        else
                        {
                            // Restores by index only the channels matching this compute's own
                            // phases and gains; chs and chsBeforeReset must keep the same order,
                            // as both come from the list at the start of Workt.
                            for (int n = 0; n < chs.Count && n < chsBeforeReset.Count; n++)
                            {
                                if (Control.ActiveChannels(Control.Uphase, 4).Any(i => chs[n].isType(1, (uint)(i + 1), Control.Ugain))
                                    || Control.ActiveChannels(Control.Iphase, 12).Any(i => chs[n].isType(2, (uint)(i + 1), Control.Igain)))
                                    chs[n].CopyFrom(chsBeforeReset[n]);
                            }
                        }

                    }

                }
            }

            // The handler's return value is not checked here, unlike the reset write in Workt.
            if (Control.WriteCalibration)
            {
                if (CalibrationWriteEvent != null)
                    CalibrationWriteEvent(Control.WriteCalibrationToFlash);
            }

        }






        /// <summary>
        /// Set point handed to the calibrator through SetKalibratorEvent; F defaults to 50 and Fi
        /// to 0, and CreatePlan only sets U and I.
        /// </summary>
        public class CKalibratorValues
        {
            public float F = 50f;
            public float U;
            public float I;
            public float Fi;

            public override string ToString()
            {
                return $"U:{U:F3} I:{I:F3} Fi:{Fi:F3} F:{F:F3}";
            }
        }
        /// <summary>
        /// Per-slot readings of one step, indexed by phase slot. A NaN nominal marks a slot as
        /// unused, and InitPhases turns the other slots into bit masks. IsCompleted becomes true
        /// only when AgregateMeasure finishes an average, and compute steps require it.
        /// </summary>
        public class CMeasuredValues
        {
            public bool IsCompleted;
            public Item[] U = new Item[0];

            public Item[] I = new Item[0];
            public Item[] Fi = new Item[0];
            public Item[] Uss = new Item[0];
            public Item[] Iss = new Item[0];


            /// <summary>
            /// Each value becomes one item's nominal, NaN included, so NaN entries produce unused
            /// slots.
            /// </summary>
            public static Item[] Init(params float[] values)
            {
                return values.Select(v => new Item { v = v }).ToArray();
            }
            /// <summary>
            /// Items with nominal 0.
            /// </summary>
            public static Item[] Init(int cnt)
            {
                var its = new Item[cnt];
                for (int i = 0; i < cnt; i++)
                {
                    its[i] = new Item();
                }
                return its;
            }

            /// <summary>
            /// cnt items sharing one nominal; cnt 0 gives an empty array, which leaves that kind
            /// unmeasured.
            /// </summary>
            public static Item[] Init(int cnt, float value)
            {
                var its = new Item[cnt];
                for (int i = 0; i < cnt; i++)
                {
                    its[i] = new Item { v = value };
                }
                return its;
            }

            /// <summary>
            /// One slot: nominal v, tolerance window t and the reading m of each poll, with sum and
            /// avg built across readings.
            /// </summary>
            public class Item
            {
                /// <summary>
                /// Result of the latest tolerance check; false whenever the nominal or the reading
                /// is NaN.
                /// </summary>
                public bool ok;
                public float v;               // nominální hodnota（odkatalogu / requirement)
                public (float min, float max) t; // tolerance pásmo
                public float m;               // measured value measurement (f.e. 51/50V)
                public float sum;             // suma do průměru
                public float avg;             // aggregated / final value（avg of multiple measured)

                /// <summary>
                /// Leaves v, t, m and ok alone, so nominal and last reading survive a restart of
                /// averaging.
                /// </summary>
                public void ClearSum()
                {
                    sum = 0;
                    avg = 0;
                }
                public override string ToString()
                {
                    return
                        $"v:{v:F3} " +
                        $"t:({t.min:F3},{t.max:F3}) " +
                        $"m:{m:F3} " +
                        $"sum:{sum:F3} " +
                        $"avg:{avg:F3} " +
                        $"ok:{ok}";
                }
            }
            /// <summary>
            /// Names the kinds present and the first slot's nominal of each; for a Un step slot 0
            /// holds NaN, so that is what it shows.
            /// </summary>
            public override string ToString()
            {
                string sU = "";
                string sV = "";

                if (U is { Length: > 0 })
                {
                    sU += "U";
                    sV += $" u:{U[0].v:F3}";
                }

                if (I is { Length: > 0 })
                {
                    sU += "I";
                    sV += $" i:{I[0].v:F3}";
                }

                if (Fi is { Length: > 0 })
                {
                    sU += "Fi";
                    sV += $" fi:{Fi[0].v:F3}";
                }

                if (Uss is { Length: > 0 })
                {
                    sU += "Uss";
                    sV += $" uss:{Uss[0].v:F3}";
                }

                if (Iss is { Length: > 0 })
                {
                    sU += "Iss";
                    sV += $" iss:{Iss[0].v:F3}";
                }

                if (string.IsNullOrEmpty(sU))
                    return "No measured values";

                if (IsCompleted)
                    sU += " (completed)";
                else
                    sU += " (not completed)";

                if (string.IsNullOrEmpty(sV))
                    return sU;

                sV = sV.Trim();
                if (sV.Length > 0)
                    sV = " " + sV;

                return sU + sV;
            }
        }
        /// <summary>
        /// Message for SetDeviceEvent; ProcesStep fills Krok and the first two In entries when
        /// gains change.
        /// </summary>
        public class CSetValues
        {
            public byte Krok;

            public float[] In = new float[4];
        }
        /// <summary>
        /// Actions, slot masks, gains, tolerances and averaging counters of one step. Bit i of a
        /// mask stands for phase i + 1; voltage uses 4 bits, current and Fi 12.
        /// </summary>
        public class CControl
        {

            public bool SetKalibrator;
            public bool InitKalibrator;

            public bool Measure;

            public bool SetDevice;

            public bool Compute;

            public bool WriteCalibration;
            public bool WriteCalibrationToFlash;

            public bool UserDialog;
            public string UserDialogText;
            public int UserDialogType;

            /// <summary>
            /// Set by Workt when result.Skip was raised during this step.
            /// </summary>
            public bool Skiped;

            /// <summary>
            /// Bit masks of active slots, filled by InitPhases or InitPhasesCompute.
            /// </summary>
            public int Uphase;
            public int Iphase;
            public int Fiphase;

            public bool Uss;
            public bool Iss;

            /// <summary>
            /// Set on compute steps by CreatePlan; copies phase 1's Fi result to the phase 4
            /// current channel.
            /// </summary>
            public bool CopyFi4;

            public uint Ugain;
            public uint Igain;

            /// <summary>
            /// Window: nominal x (1 - rel) - abs to nominal x (1 + rel) + abs. For 230 V with the
            /// defaults that is 227.6 to 232.4.
            /// </summary>
            public float UtolRel = 0.01f;
            public float ItolRel = 0.01f;

            public float UtolAbs = 0.1f;
            public float ItolAbs = 0.1f;
            public float FItolAbs = 0.1f;

            /// <summary>
            /// Offset readings only need to lie within 50000 of their nominal, which is 0 in arrays
            /// built by InitPhases.
            /// </summary>
            public float UsstolAbs = 50000f;
            public float IsstolAbs = 50000f;

            /// <summary>
            /// Milliseconds slept after SetKalibratorEvent.
            /// </summary>
            public int WaitAfterSet = 1000;

            /// <summary>
            /// MeasureOk consecutive in-tolerance readings are needed before summing starts, then
            /// MeasureAvg readings are averaged. With 5 and 15 the average is ready on the 19th
            /// consecutive good reading, about 3.8 s at 200 ms pacing; any bad reading starts the
            /// count over.
            /// </summary>
            public int MeasureOkCnt;
            public int MeasureAvgCnt;
            public int MeasureOk = 5;
            public int MeasureAvg = 15;

            /// <summary>
            /// Measuring steps a compute step reads; order matters, as the first is A, the second B
            /// and the third C.
            /// </summary>
            public List<Cstep> Steps = new List<Cstep>();

            public void ClearMeasure(CMeasuredValues MeasuredValues)
            {
                MeasuredValues.IsCompleted = false;
                MeasureAvgCnt = 0;
                MeasureOkCnt = 0;

                int Un = 0;
                int In = 0;
                for (int i = 0; i < 4; i++)
                {
                    if ((Uphase & (1 << i)) != 0)
                        Un = i + 1;
                }
                for (int i = 0; i < 12; i++)
                {
                    if ((Iphase & (1 << i)) != 0)
                        In = i + 1;
                }

                if (Un > 0 && MeasuredValues.U == null)
                {
                    MeasuredValues.U = new CMeasuredValues.Item[Un];
                    MeasuredValues.Uss = new CMeasuredValues.Item[Un];
                    for (int i = 0; i < Un; i++)
                    {
                        MeasuredValues.U[i] = new CMeasuredValues.Item();
                        MeasuredValues.Uss[i] = new CMeasuredValues.Item();
                    }
                }

                if (In > 0 && MeasuredValues.I == null)
                {
                    MeasuredValues.I = new CMeasuredValues.Item[In];
                    MeasuredValues.Iss = new CMeasuredValues.Item[In];
                    MeasuredValues.Fi = new CMeasuredValues.Item[In];
                    for (int i = 0; i < In; i++)
                    {
                        MeasuredValues.I[i] = new CMeasuredValues.Item();
                        MeasuredValues.Iss[i] = new CMeasuredValues.Item();
                        MeasuredValues.Fi[i] = new CMeasuredValues.Item();
                    }
                }


                foreach (var it in MeasuredValues.U)
                    it.ClearSum();

                foreach (var it in MeasuredValues.I)
                    it.ClearSum();

                foreach (var it in MeasuredValues.Fi)
                    it.ClearSum();

                foreach (var it in MeasuredValues.Uss)
                    it.ClearSum();

                foreach (var it in MeasuredValues.Iss)
                    it.ClearSum();

            }

            /// <summary>
            /// Yields the index of each set bit below count, lowest first: mask 0b1001 with count 4
            /// gives 0 and 3. Bits at or above count are ignored.
            /// </summary>
            public IEnumerable<int> ActiveChannels(int bitmask, int count)
            {
                for (int i = 0; i < count; i++)
                {
                    if ((bitmask & (1 << i)) != 0)
                        yield return i;
                }
            }

            /// <summary>
            /// Takes one poll: checks every active slot against its window and restarts counting on
            /// any failure, otherwise counts toward MeasureOk, then sums and averages. Returns true
            /// once the averages are written and IsCompleted is set.
            /// </summary>
            public bool AgregateMeasure(CMeasuredValues MeasuredValues)
            {
                // Stores the window in t even when no reading exists, so reports can show it; a
                // NaN nominal or a NaN reading counts as out of tolerance.
                bool IsWithinTolerance(CMeasuredValues.Item it, float tolRel, float tolAbs)
                {
                    it.ok = false;

                    if (float.IsNaN(it.v))
                        return false;                 // 🔹 value is not selected


                    float min = it.v * (1f - tolRel) - tolAbs;
                    float max = it.v * (1f + tolRel) + tolAbs;

                    it.t = (min, max);

                    if (float.IsNaN(it.m))
                        return false;                 // 🔹 real value has NO measurement

                    it.ok = it.m >= min && it.m <= max;
                    return it.ok;
                }


                // The &= operator does not short-circuit, so every slot is checked and gets its ok
                // and t even after an earlier failure.
                bool ok = true;

                foreach (var i in ActiveChannels(Uphase, 4))
                    ok &= IsWithinTolerance(MeasuredValues.U[i], UtolRel, UtolAbs);

                foreach (var i in ActiveChannels(Iphase, 12))
                    ok &= IsWithinTolerance(MeasuredValues.I[i], ItolRel, ItolAbs);

                // Phase uses only the absolute window around its nominal.
                foreach (var i in ActiveChannels(Fiphase, 12))
                    ok &= IsWithinTolerance(MeasuredValues.Fi[i], 0f, FItolAbs);

                if (Uss)
                    foreach (var i in ActiveChannels(Uphase, 4))
                        ok &= IsWithinTolerance(MeasuredValues.Uss[i], 0f, UsstolAbs);

                if (Iss)
                    foreach (var i in ActiveChannels(Iphase, 12))
                        ok &= IsWithinTolerance(MeasuredValues.Iss[i], 0f, IsstolAbs);

                // One reading out of window clears sums and both counters, so averages consist of
                // consecutive good readings only.
                if (!ok)
                {
                    ClearMeasure(MeasuredValues);
                    return false;
                }




                MeasureOkCnt++;
                if (MeasureOkCnt < MeasureOk)
                    return false;

                // Summing uses the same slots; the length checks skip slots whose array is
                // shorter, such as an empty Uss or Fi.
                foreach (var i in ActiveChannels(Uphase, 4))
                {
                    if (MeasuredValues.U.Count() > i)
                        MeasuredValues.U[i].sum += MeasuredValues.U[i].m;

                    if (MeasuredValues.Uss.Count() > i)
                        MeasuredValues.Uss[i].sum += MeasuredValues.Uss[i].m;
                }

                foreach (var i in ActiveChannels(Iphase, 12))
                {
                    if (MeasuredValues.I.Count() > i)
                        MeasuredValues.I[i].sum += MeasuredValues.I[i].m;

                    if (MeasuredValues.Iss.Count() > i)
                        MeasuredValues.Iss[i].sum += MeasuredValues.Iss[i].m;

                    if (MeasuredValues.Fi.Count() > i)
                        MeasuredValues.Fi[i].sum += MeasuredValues.Fi[i].m;

                }


                MeasureAvgCnt++;
                if (MeasureAvgCnt < MeasureAvg)
                    return false;

                // Divides by MeasureAvg, which equals the number of readings added since the last
                // reset.
                foreach (var i in ActiveChannels(Uphase, 4))
                {
                    if (MeasuredValues.U.Count() > i)
                        MeasuredValues.U[i].avg = MeasuredValues.U[i].sum / MeasureAvg;
                    if (MeasuredValues.Uss.Count() > i)
                        MeasuredValues.Uss[i].avg = MeasuredValues.Uss[i].sum / MeasureAvg;
                }

                foreach (var i in ActiveChannels(Iphase, 12))
                {
                    if (MeasuredValues.I.Count() > i)
                        MeasuredValues.I[i].avg = MeasuredValues.I[i].sum / MeasureAvg;
                    if (MeasuredValues.Iss.Count() > i)
                        MeasuredValues.Iss[i].avg = MeasuredValues.Iss[i].sum / MeasureAvg;
                    if (MeasuredValues.Fi.Count() > i)
                        MeasuredValues.Fi[i].avg = MeasuredValues.Fi[i].sum / MeasureAvg;
                }

                MeasuredValues.IsCompleted = true;

                return true;
            }

            /// <summary>
            /// Marks the step for UserDialogEvent with the text and type the handler receives.
            /// </summary>
            public void SetUserDialog(string text, int type)
            {
                UserDialogText = text;
                UserDialogType = type;
                UserDialog = true;
            }
        }
        /// <summary>
        /// One entry in the run list, bundling what to do, what to set on the calibrator, what is
        /// expected and what was measured.
        /// </summary>
        public class Cstep
        {
            public CControl Control = new CControl();

            public CKalibratorValues KalibratorValues = new CKalibratorValues();

            public CMeasuredValues MeasuredValues = new CMeasuredValues();

            public CSetValues SetValues = new CSetValues();


            public void InitPhases()
            {


                int GetPhaseMask(CMeasuredValues.Item[] items)
                {
                    int mask = 0;
                    for (int i = 0; i < items.Length; i++)
                    {
                        if (!float.IsNaN(items[i].v))
                            mask |= (1 << i);
                    }
                    return mask;
                }

                Control.Uphase = 0;
                Control.Iphase = 0;
                Control.Fiphase = 0;
                Control.Uphase = GetPhaseMask(MeasuredValues.U);
                Control.Iphase = GetPhaseMask(MeasuredValues.I);
                Control.Fiphase = GetPhaseMask(MeasuredValues.Fi);

                if (Control.Uss && (MeasuredValues.U.Length != MeasuredValues.Uss.Length))
                {
                    MeasuredValues.Uss = new CMeasuredValues.Item[MeasuredValues.U.Length];
                    for (int i = 0; i < MeasuredValues.Uss.Length; i++)
                        MeasuredValues.Uss[i] = new CMeasuredValues.Item();
                }

                if (Control.Iss && (MeasuredValues.I.Length != MeasuredValues.Iss.Length))
                {
                    MeasuredValues.Iss = new CMeasuredValues.Item[MeasuredValues.I.Length];
                    for (int i = 0; i < MeasuredValues.Iss.Length; i++)
                        MeasuredValues.Iss[i] = new CMeasuredValues.Item();
                }
            }
            //compute
            public void InitPhasesCompute(bool U, bool I, bool Fi)
            {

                // Takes the voltage, current and Fi masks and the Uss and Iss flags from the first
                // referenced step, only for the kinds requested; Compute and Steps must be set
                // first, otherwise all masks stay 0.
                Control.Uphase = 0;
                Control.Iphase = 0;
                Control.Fiphase = 0;
                if (!Control.Compute) return;
                if (Control.Steps.Count == 0) return;
                Cstep stepA = Control.Steps[0];


                if (U)
                {
                    Control.Uphase = stepA.Control.Uphase;
                    Control.Uss = stepA.Control.Uss;


                }

                if (I)
                {
                    Control.Iphase = stepA.Control.Iphase;
                    Control.Iss = stepA.Control.Iss;
                }

                if (Fi)
                {
                    Control.Fiphase = stepA.Control.Fiphase;
                }
            }

            /// <summary>
            /// Rounds to the given decimals and formats with that many places: 3.14159 with 2 gives
            /// 3.14.
            /// </summary>
            public string NaPocetMist(float f, int desetinnaMista = 2)
            {
                //konverze
                return (Math.Round(f, desetinnaMista)).ToString("F" + desetinnaMista);
            }

            public string ReportStepAction(bool Tol)
            {

                float RadToDec = 180 / (float)Math.PI;


                int? v1 = Control.ActiveChannels(Control.Uphase, 4).FirstOrDefault();
                int? v2 = Control.ActiveChannels(Control.Iphase, 12).FirstOrDefault();
                int? v3 = Control.ActiveChannels(Control.Fiphase, 12).FirstOrDefault();

                string U = MeasuredValues.U.Count() > 0 && v1 != null && MeasuredValues.U != null ? "U = " + NaPocetMist(MeasuredValues.U[(int)v1].v, 2) : "";
                string I = MeasuredValues.I.Count() > 0 && v2 != null && MeasuredValues.I != null ? "I = " + NaPocetMist(MeasuredValues.I[(int)v2].v, 2) : "";
                string F = MeasuredValues.Fi.Count() > 0 && v3 != null && MeasuredValues.Fi != null ? "Fi = " + NaPocetMist(MeasuredValues.Fi[(int)v2].v * RadToDec, 2) : "";



                if (Tol)
                {
                    if (!string.IsNullOrEmpty(U))
                        U += " (" + NaPocetMist(MeasuredValues.U[(int)v1].t.min, 2) + "-" + NaPocetMist(MeasuredValues.U[(int)v1].t.max, 2) + ")";
                    if (!string.IsNullOrEmpty(I))
                        I += " (" + NaPocetMist(MeasuredValues.I[(int)v2].t.min, 2) + "-" + NaPocetMist(MeasuredValues.I[(int)v2].t.max, 2) + ")";
                    if (!string.IsNullOrEmpty(F))
                        F += " (" + NaPocetMist(MeasuredValues.Fi[(int)v3].t.min * RadToDec, 2) + "-" + NaPocetMist(MeasuredValues.Fi[(int)v3].t.max * RadToDec, 2) + ")";



                }


                string s = "";
                if (!string.IsNullOrEmpty(U))
                    s += U + "\n";
                if (!string.IsNullOrEmpty(I))
                    s += I + "\n";
                if (!string.IsNullOrEmpty(F))
                    s += F + "\n";

                if (s.Length > 0)
                    s = s.Substring(0, s.Length - 1);
                return s;
            }



            /// <summary>
            /// Short label for lists: kinds, gains and first nominal; a U array longer than three
            /// with NaN in slot 0 is shown as Un from slot 3. Compute steps are labelled compute
            /// only.
            /// </summary>
            public override string ToString()
            {


                string type = "";

                if (MeasuredValues.U != null && MeasuredValues.U.Length > 0) type += "U";
                if (MeasuredValues.I != null && MeasuredValues.I.Length > 0) type += "I";
                if (MeasuredValues.Fi != null && MeasuredValues.Fi.Length > 0) type += "Fi";


                string Un = "";
                if (MeasuredValues.U != null && MeasuredValues.U.Length > 0)
                {
                    if ((MeasuredValues.U.Length > 3) && float.IsNaN(MeasuredValues.U[0].v))
                        Un = "Un: " + MeasuredValues.U[3].v.ToString("F2");
                    else
                        Un = "U: " + MeasuredValues.U[0].v.ToString("F2");
                }
                string In = "";
                if (MeasuredValues.I != null && MeasuredValues.I.Length > 0)
                    In = "I: " + MeasuredValues.I[0].v.ToString("F2");

                string gain = "";
                if (!string.IsNullOrEmpty(Un))
                    gain += $" Ug:{Control.Ugain}";
                if (!string.IsNullOrEmpty(In))
                    gain += $" Ig:{Control.Igain}";

                string s = type + gain + " " + Un + " " + In;
                if (Control.Compute)
                    s = "compute";
                return s;
            }




        }
        /// <summary>
        /// Run-wide flags: Stop ends the step loop after the current step and makes the final
        /// report status false; Skip ends the current step's dialog or measuring and is cleared by
        /// Workt after each step.
        /// </summary>
        public class Cresult
        {
            public bool Stop;
            public bool Skip;

            public void Clear()
            {
                Stop = false;
                Skip = false;
            }
        }

        /// <summary>
        /// Status is null for progress lines and true or false for the final Completed message.
        /// </summary>
        public class CReport
        {
            public string msg;
            public bool? Status;
        }

        /// <summary>
        /// Returns true when the write succeeded; Workt relies on this for the reset write.
        /// </summary>
        public delegate bool CalibrationWriteEventHandler(bool toFlash);
        public delegate void ReadConfigFromDeviceEventHandler(H7_CalibrationManager cm);
        public delegate void ReportEventHandler(CReport report);
        public delegate void StepEventHandler(Cstep step);



        /// <summary>
        /// Collects the measuring steps of one gain by kind for CreatePlan's compute steps. FiCount
        /// caps Fi steps at two; FoundUss marks which slot already has its Uss step, slot 0 for
        /// voltage and slot 3 for Un steps.
        /// </summary>
        public class GainGroup
        {
            public int Gain;

            public List<Cstep> USteps = new List<Cstep>();
            public List<Cstep> UnSteps = new List<Cstep>();
            public List<Cstep> ISteps = new List<Cstep>();
            public List<Cstep> FiSteps = new List<Cstep>();

            public int FiCount = 0;

            public bool[] FoundUss = new bool[4];

            public GainGroup(int gain)
            {
                Gain = gain;
            }
            /// <summary>
            /// Lists kinds and step labels; type and steps grow together, so the first early return
            /// is the one that covers a group with no steps.
            /// </summary>
            public override string ToString()
            {
                string type = "";
                string steps = "";

                string gainStr = Gain.ToString();

                if (USteps.Count > 0)
                {
                    type += "U,";
                    steps += " U:" + string.Join(",", USteps.Select(s => s.ToString()));
                }

                if (UnSteps.Count > 0)
                {
                    type += "Un,";
                    steps += " Un:" + string.Join(",", UnSteps.Select(s => s.ToString()));
                }

                if (ISteps.Count > 0)
                {
                    type += "I,";
                    steps += " I:" + string.Join(",", ISteps.Select(s => s.ToString()));
                }

                if (FiSteps.Count > 0)
                {
                    type += "Fi,";
                    steps += " Fi:" + string.Join(",", FiSteps.Select(s => s.ToString()));
                }

                if (type.Length > 0)
                    type = type.Substring(0, type.Length - 1);

                if (steps.Length > 0)
                    steps = " " + steps;

                if (type.Length == 0)
                    return $"GainGroup: Gain={gainStr} No steps";

                if (steps.Length == 0)
                    return $"GainGroup: Gain={gainStr} {type} No steps";

                if (type.Length > 0)
                    type = " " + type;

                return $"GainGroup: Gain={gainStr}{type} {steps}";
            }

        }
    }
}
