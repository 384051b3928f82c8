/*
 * Shows the progress of a calibration run that executes on a BackgroundWorker. StartBW builds the
 * worker around a caller-supplied DoWork handler and a KalibrationReport bound to that worker.
 * Worker code sends messages through the report as ReportProgress calls, and bw_ProgressChanged
 * routes each message to the display methods. Those methods keep one pending action in the text
 * box and move it into the Action/Result grid when a result arrives. On completion a final
 * Completed or ERROR row is written, the marquee is hidden and Stoped is raised.
 */
using QUADETOR.Lib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace QUADETOR.GUILib.TT
{
    public partial class KalibrationReportPanel : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Stored by Init; nothing in this class reads it.
        /// </summary>
        public DeviceManager devM;

        /// <summary>
        /// Set to true by the Skip button and reset to false by every StartBW; nothing in this
        /// class reads it.
        /// </summary>
        public bool SkipTask = false;

        /// <summary>
        /// Report of the current run, replaced on each StartBW; its Fail flag decides whether
        /// completion writes a Completed row.
        /// </summary>
        public KalibrationReport Report;

        public BackgroundWorker bw;

        #region Stoped
        public event EventHandler<EventArgs> Stoped;
        /// <summary>
        /// Raised from bw_RunWorkerCompleted at the end of every run, whether it succeeded, failed
        /// or was stopped.
        /// </summary>
        public void OnStoped()
        {
            if (Stoped != null)
            {
                EventArgs args = new EventArgs();
                Stoped(this, args);
            }
        }
        #endregion

        public KalibrationReportPanel()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the grid and its view only exist after it
            // runs.
            InicializeADgrid();
        }
        public void Init(DeviceManager devM)
        {
            this.devM = devM;
        }
        public void Clear()
        {
            tbActualAction.Text = "";
            lbReport.Items.Clear();
            lbInputValues.Items.Clear();
            ClearADgrid();
        }

        #region ADgrid
        /// <summary>data na zobrazenie v gride</summary>
        List<ADgridData> aDgridDataPole = new List<ADgridData>();
        /// <summary>inicializacia gridu - na utomatické prepísanie property nazvu columnov</summary>
        void InicializeADgrid()
        {
            ADgrid.DataSource = aDgridDataPole; //source
            // Columns are matched to properties by position, so Action goes to gridColumn1 and
            // Result to gridColumn2; the view needs at least as many columns as ADgridData has
            // properties, or the indexer fails.
            System.Reflection.PropertyInfo[] properties = typeof(ADgridData).GetProperties(); //prepísanie nazvu columnov
            for (int i = 0; i < properties.Length; i++)
            {
                ADgridView.Columns[i].FieldName = properties[i].Name;
            }
        }
        /// <summary>mazanie dat v gride a obnovenie gridu</summary>
        void ClearADgrid()
        {
            aDgridDataPole.Clear();
            ADgrid.RefreshDataSource();
        }
        /// <summary>trieda na reprezentovanie data v ADgrid</summary>
        class ADgridData
        {
            /// <summary>akcia</summary>
            public string Action { get; set; }
            /// <summary>result</summary>
            public string Result { get; set; }

            public ADgridData()
            {
            }
            public ADgridData(string action, string result)
            {
                Action = action;
                Result = result;
            }
        }

        #endregion

        public void AddAction(string action)
        {
            // A pending action that never got an explicit result is recorded as OK before the new
            // one replaces it.
            if (!string.IsNullOrEmpty(tbActualAction.Text))
            {
                ActionResult(true);
            }
            tbActualAction.Text = action;
        }
        /// <summary>
        /// Replaces the pending action's text without recording a result for it.
        /// </summary>
        public void ChangeAction(string action)
        {
            tbActualAction.Text = action;
        }
        public void ActionResult(bool OK)
        {
            SimpleDelegate del =
               () =>
               {
                   tbActualAction.Text = "";
                   ADgridView.FocusedRowHandle = ADgridView.RowCount - 1; //scroll to newest added row
               };
            // The row takes the pending text before the delegate clears it, so this must run
            // first; it runs on the calling thread, and only the text reset and row focus are
            // marshalled.
            aDgridDataPole.Add(new ADgridData(tbActualAction.Text, OK ? "OK" : "FALSE"));  //grid
            ADgrid.RefreshDataSource();
            if (tbActualAction.InvokeRequired)
            {
                Invoke(del);
            }
            else
            {
                del();
            }
        }
        public void InputValues(string[] Input)
        {
            lbInputValues.Items.Clear();
            for (int i = 0; i < Input.Length; i++)
            {
                lbInputValues.Items.Add(Input[i]);
            }
        }
        public void MeasuredValues(string[] Input)
        {
            // Once the list holds 8 or more lines it is emptied, so at most a few recent lines are
            // shown.
            if (lbReport.Items.Count > 7) //mazání kdyz je moc dat
            {
                lbReport.Items.Clear();
            }
            string S = "";
            // With more than 8 values the first 6 go on one line and the rest on a second. For
            // example, 10 values give a line of 6 and a line of 4, and 9 give 6 and 3. An empty
            // array adds an empty line.
            if (Input.Length > 8) //rozdělení do 2 rádku pokud je reportu moc na jeden (podle sířky)
            {
                for (int i = 0; i < 6; i++)
                {
                    S += Input[i] + "  ";
                }
                lbReport.Items.Add(S);
                S = "";
                for (int i = 6; i < Input.Length; i++)
                {
                    S += Input[i] + "  ";
                }
                lbReport.Items.Add(S);
            }
            else
            {
                for (int i = 0; i < Input.Length; i++)
                {
                    S += Input[i] + "  ";
                }
                lbReport.Items.Add(S);
            }
        }
        public string NaPocetMist(float f)
        {
            // Rounds to 2 decimal places. For example, 3.14159 becomes 314.159, rounds to 314 and
            // gives 3.14. Math.Round rounds a midpoint to even, so 0.125 gives 12.5, then 12, then
            // 0.12.
            float i = Convert.ToSingle(Math.Round(f * 100));
            i = i / 100;
            return (i.ToString());//číslo navacení na 2 destinná místa
        }

        public void StartBW(string name, DoWorkEventHandler DoWork)
        {
            StartBW(name, DoWork, null);
        }
        public void StartBW(string name, DoWorkEventHandler DoWork, ProgressChangedEventHandler ProgressChanged)
        {
            // A second start while a run is still busy returns without doing anything.
            if (bw != null)
                if (bw.IsBusy) { return; }
            bw = new BackgroundWorker();
            bw.WorkerSupportsCancellation = true;
            bw.WorkerReportsProgress = true;
            //
            bw.DoWork += DoWork;
            // The caller's handler is attached before the panel's own, so it sees each progress
            // report first.
            if (ProgressChanged != null)
            {
                bw.ProgressChanged += ProgressChanged;
            }
            bw.ProgressChanged += bw_ProgressChanged;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
            //
            bw_behadlo.Visible = true;
            Clear();
            // Created before RunWorkerAsync, so DoWork can use Report from its first line.
            Report = new KalibrationReport(bw);
            AddAction("START: " + name);
            // The START row is closed as OK at once, so the first action from the worker does not
            // close it.
            ActionResult(true);
            SkipTask = false;
            bw.RunWorkerAsync();
        }
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Progress reports that carry other user states, such as ones meant for the caller's
            // handler, are ignored.
            if (!(e.UserState is KalibrationReport))
            {
                return;
            }
            KalibrationReport report = (e.UserState as KalibrationReport);
            switch (report.Ktype)
            {
                case KalibrationReport.EKalibrationReportType.Action:
                    AddAction(report.Action);
                    break;
                case KalibrationReport.EKalibrationReportType.ChangeAction:
                    ChangeAction(report.Action);
                    break;
                case KalibrationReport.EKalibrationReportType.ActionResult:
                    ActionResult(report.ActionResult);
                    break;
                case KalibrationReport.EKalibrationReportType.InputValues:
                    InputValues(report.InputValues);
                    break;
                case KalibrationReport.EKalibrationReportType.MeasuredValues:
                    MeasuredValues(report.MeasuredValues);
                    break;
                default:
                    break;
            }
        }
        public void StopBW()
        {
            if (bw == null)
                return;
            if (Report != null)
            {
                // STOP and its FALSE result are queued as progress messages. Setting Fail keeps
                // completion from adding a Completed row.
                Report.AddAction("STOP");
                Report.AddActionResult(false);
                Report.Fail = true;
            }

            // This only requests cancellation; DoWork has to check CancellationPending and return
            // for the run to end.
            bw.CancelAsync();
        }
        private void bStop_Click(object sender, EventArgs e)
        {
            StopBW();
        }
        private void bSkip_Click(object sender, EventArgs e)
        {
            SkipTask = true;
        }

        /// <summary>
        /// Carries one progress message. The instance held in Report is the sender, and each Add
        /// method reports a new instance with one Ktype and its payload. Fail is only meaningful on
        /// the sending instance.
        /// </summary>
        public class KalibrationReport
        {
            public enum EKalibrationReportType
            {
                Action,
                ChangeAction,
                ActionResult,
                InputValues,
                MeasuredValues
            }
            //=============================
            public bool Fail = false;
            public BackgroundWorker bw;
            public EKalibrationReportType Ktype;
            public string Action = "";
            public bool ActionResult;
            public string[] InputValues = new string[8];
            public string[] MeasuredValues = new string[4];
            public KalibrationReport(BackgroundWorker bw)
            {
                this.bw = bw;
            }

            public void AddAction(string action)
            {
                try
                {
                    // Any exception from ReportProgress is swallowed here, as in ChangeAction and
                    // AddActionResult. The AddInputValues and AddMeasuredValues overloads have no
                    // such guard.
                    KalibrationReport progres = new KalibrationReport(bw);
                    progres.Ktype = EKalibrationReportType.Action;
                    progres.Action = action;
                    bw.ReportProgress(0, progres);
                }
                catch
                {
                }
            }
            public void ChangeAction(string action)
            {
                try
                {
                    KalibrationReport progres = new KalibrationReport(bw);
                    progres.Ktype = EKalibrationReportType.ChangeAction;
                    progres.Action = action;
                    bw.ReportProgress(0, progres);
                }
                catch
                {
                }
            }
            public void AddActionResult(bool result)
            {
                try
                {
                    KalibrationReport progres = new KalibrationReport(bw);
                    progres.Ktype = EKalibrationReportType.ActionResult;
                    progres.ActionResult = result;
                    bw.ReportProgress(0, progres);
                }
                catch
                {
                }
            }

            /// <summary>
            /// Each value uses the default float formatting, so the number of decimals varies.
            /// </summary>
            public void AddInputValues(float[] Input)
            {
                KalibrationReport progres = new KalibrationReport(bw);
                progres.Ktype = EKalibrationReportType.InputValues;
                progres.InputValues = new string[Input.Length];

                for (int i = 0; i < Input.Length; i++)
                {
                    progres.InputValues[i] = Input[i].ToString();
                }

                bw.ReportProgress(0, progres);
            }
            public void AddInputValues(params string[] Input)
            {
                KalibrationReport progres = new KalibrationReport(bw);
                progres.Ktype = EKalibrationReportType.InputValues;
                progres.InputValues = Input;

                bw.ReportProgress(0, progres);
            }
            public void AddMeasuredValues(params float[] Measured)
            {
                KalibrationReport progres = new KalibrationReport(bw);
                progres.Ktype = EKalibrationReportType.MeasuredValues;
                progres.MeasuredValues = new string[Measured.Length];

                // A single value of 10 or more switches every value to 2 decimals. For example,
                // {2, 12.5} gives "2.00" and "12.50", while {2, 3} gives "2.000" and "3.000". NaN
                // compares false, so it never sets this flag.
                bool hasBg = false;
                for (int i = 0; i < Measured.Length; i++)
                {
                    if (Measured[i] >= 10.0f)
                    {
                        hasBg = true;
                    }
                }

                for (int i = 0; i < Measured.Length; i++)
                {
                    // NaN is the only float not equal to itself, and it is shown as "N".
                    if (Measured[i] != Measured[i]) //is NaN
                    {
                        progres.MeasuredValues[i] = "N";
                    }
                    else
                    {
                        // Formatting follows the current culture, so the decimal separator may
                        // vary.
                        progres.MeasuredValues[i] = Measured[i].ToString(hasBg ? "0.00" : "0.000");
                    }
                }

                bw.ReportProgress(0, progres);
            }
            public void AddMeasuredValues(string Measured)
            {
                KalibrationReport progres = new KalibrationReport(bw);
                progres.Ktype = EKalibrationReportType.MeasuredValues;
                progres.MeasuredValues = new string[1];

                progres.MeasuredValues[0] = Measured;

                bw.ReportProgress(0, progres);
            }

            /// <summary>
            /// Reports the reason as a failed action and marks the run failed. Unlike StopBW it
            /// does not request cancellation, so DoWork must return by itself.
            /// </summary>
            public void Stop(string Reason)
            {
                AddAction(Reason);
                AddActionResult(false);
                Fail = true;
            }
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Report != null)
            {
                // "Completed" is added only when DoWork threw nothing and neither StopBW nor Stop
                // marked the run as failed.
                if (e.Error != null)
                {
                    // A pending step is closed as FALSE first, because AddAction would otherwise
                    // record it as OK.
                    if (!string.IsNullOrEmpty(tbActualAction.Text))
                    {
                        ActionResult(false);
                    }
                    AddAction("ERROR: " + e.Error.Message);
                    ActionResult(false);
                }
                else if (!Report.Fail)
                {
                    // AddAction closes any pending step as OK before writing Completed.
                    AddAction("Completed");
                    ActionResult(true);
                }
            }

            // Runs even when Report is null, so the marquee is hidden and Stoped is raised after
            // every run.
            bw_behadlo.Visible = false;

            OnStoped();
        }

        /// <summary>
        /// A parameterless target that Invoke can run on the UI thread.
        /// </summary>
        private delegate void SimpleDelegate(); //deligat na prudupuzit paralelnost 
    }
}
