/*
 * Shows a floating dock panel that tracks a long-running task with a WinForms timer; until the
 * task reports back, each tick writes the elapsed time into the progress control and the tab. The
 * task's owner calls taskFinishedCallback with a result array, which sets the captions, reports
 * success or a classified error, and turns the cancel button into a Close button. From then on
 * each tick counts down _closeAfterTicks and closes the panel at zero, unless the timer was
 * stopped. Both handlers pick their branch by whether the button text starts with the Close text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUADETOR.Types;
using QUADETOR.GUILib;
using Resources;
using DevExpress.XtraBars.Docking;
using System.Reflection;
using Microsoft.Data.SqlClient;

namespace ENVIS.App.UI_panels
{
    public class MyTimerPanel : IAsyncTaskFinishedCallback
    {
        /// <summary>
        /// MyWorkerPanel puts the same text on its panels as a literal.
        /// </summary>
        public static string PanelTag = "Long running task.";
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(MyTimerPanel));

        protected bool _finished = false;
        private DockPanel _uiPanel;
        /// <summary>
        /// Set to true only when the callback's third item is not an Exception.
        /// </summary>
        public bool finishSuccesful = false;
        private string _resultLabelText;
        private DateTime _startTime;
        private DateTime _stopTime;
        private AsyncPanelWithMarquee _asyncPanel;
        private DockManager _dockmanager;
        private Timer _timer;
        /// <summary>
        /// Countdown ticks left once the task has finished. Each Close-mode tick decrements it,
        /// zero closes the panel, and a negative value stops the timer in the callback, so the
        /// panel stays open until it is closed by hand.
        /// </summary>
        private int _closeAfterTicks;

        /// <summary>
        /// Marshals d onto the panel's UI thread with param as its single argument.
        /// </summary>
        public void BeginInvoke(Delegate d, object param)
        {
            uiPanel.BeginInvoke(d, new Object[] { param });
        }

        /// <summary>
        /// Reads the dock manager's two non-public visualizer properties by reflection and hides
        /// each one that is a VS2005StyleDockingVisualizer; the countdown calls this just before it
        /// closes the panel. A null manager is only logged.
        /// </summary>
        public static void closeDockingVisualizers(DockManager dm)
        {
            if (dm == null)
            {
                log.Debug("Incorect docking operation.");
                return;
            }
            PropertyInfo pi;
            VS2005StyleDockingVisualizer dv;

            pi = typeof(DockManager).GetProperty("PanelDockZoneVisualizer", BindingFlags.NonPublic | BindingFlags.Instance);
            dv = pi.GetValue(dm, null) as VS2005StyleDockingVisualizer;
            if (dv != null)
            { dv.Hide(); }

            pi = typeof(DockManager).GetProperty("GlobalDockZoneVisualizer", BindingFlags.NonPublic | BindingFlags.Instance);
            dv = pi.GetValue(dm, null) as VS2005StyleDockingVisualizer;
            if (dv != null)
            { dv.Hide(); }
        }

        /// <summary>
        /// Stops the countdown and hides the progress control, so the panel stays open with its
        /// result until Close is clicked.
        /// </summary>
        public void disableAutoClose()
        {
            timer.Stop();
            _asyncPanel.progress.Hide();
        }

        /// <summary>
        /// Expects an array of panel caption, tab caption, then an Exception or a result text, and
        /// optionally a Boolean auto-close flag. Other lengths are logged; a longer array is still
        /// read by its first four items, and a shorter one only records the stop time.
        /// </summary>
        public virtual void taskFinishedCallback(object result)
        {
            _finished = true;
            object[] resultArray = (object[])result;
            if (resultArray != null)
            {
                if (resultArray.Length > 4 || resultArray.Length < 3)
                {
                    log.Debug("Wrong parameters");
                }
                _stopTime = DateTime.Now;

                if (resultArray.Length >= 3)
                {
                    uiPanel.Text = resultArray[0].ToString();
                    uiPanel.TabText = resultArray[1].ToString();
                    if (resultArray[2] is Exception)
                    {
                        Exception e = resultArray[2] as Exception;
                        if (e is SqlException)
                        {
                            // An SqlException with number 0 is reported as a user cancellation and
                            // is not logged; any other number appends the procedure's message.
                            if ((e as SqlException).Number == 0)
                            {
                                _asyncPanel.label += "\r\n" + GlobalTR.OperationCancelledByUser;

                            }
                            else
                            {
                                _asyncPanel.label += " " + GlobalTR.Failed + "!\r\n";
                                _asyncPanel.label += GlobalTR.ErrorInSQLProcedure + ":\r\n" + e.Message;
                                log.Error("ERROR in SQL procedure", e);
                            }
                        }
                        else if (e is System.IO.IOException)
                        {
                            _asyncPanel.label += " " + GlobalTR.Failed + "!\r\n";
                            _asyncPanel.label += GlobalTR.TheProcessCannotAccessTheFileBecauseItIsBeingUsedByAnotherProcess;
                        }
                        else
                        {
                            _asyncPanel.label += " " + GlobalTR.Failed + "!\r\n";
                            _asyncPanel.label += GlobalTR.UnexpectedErrorOccurred;
                            log.Error("Unexpected exception", e);
                        }
                    }
                    else
                    {
                        // On success the label becomes the result text given at construction or
                        // through ResultPanelText, and a null third item clears the progress text.
                        this.finishSuccesful = true;
                        _asyncPanel.label = _resultLabelText;
                        _asyncPanel.progress.Text = resultArray[2] == null ? null : resultArray[2].ToString();
                    }
                }

                if (resultArray.Length >= 4)
                {
                    // True restarts the countdown and false ends it through disableAutoClose; a
                    // non-Boolean fourth item is ignored.
                    if (resultArray[3] is Boolean)
                    {
                        if ((bool)resultArray[3])
                            timer.Start();
                        else
                            disableAutoClose();
                    }
                }
            }
            // Runs even for a null result, so the button always becomes Close and the next tick
            // enters the countdown branch.
            setCloseLabel();
            // A negative count stops the timer here, even after a restart above.
            if (_closeAfterTicks < 0)
            {
                _timer.Stop();
            }
            _asyncPanel.progress.Enabled = false;
        }

        public bool finished
        {
            get
            {
                return this._finished;
            }
        }

        public DockPanel uiPanel
        {
            get
            {
                return this._uiPanel;
            }
        }

        public String ResultPanelText
        {
            set
            {
                this._resultLabelText = value;
            }
        }

        /// <summary>
        /// Remaining ticks times the interval: 5 ticks of 1000 ms give 00:00:05. While _stopTime
        /// still holds its default year-1 value, the task has not reported and zero is returned.
        /// </summary>
        public TimeSpan closingIn
        {
            get
            {
                if (_stopTime.Year < 2000) return default(TimeSpan);
                return new TimeSpan(_closeAfterTicks * timer.Interval * TimeSpan.TicksPerMillisecond);
            }
        }

        public TimeSpan elapsedTime
        {
            get
            {
                return DateTime.Now - this._startTime;
            }
        }

        public Timer timer
        {
            get
            {
                return this._timer;
            }
        }

        public MyTimerPanel(DockManager dockmanager, string mainText, string tabText, string labelText, String resultLabelText, int timerTick, int closeAfterTicks)
        {
            this._resultLabelText = resultLabelText;
            this._startTime = DateTime.Now;
            this._closeAfterTicks = closeAfterTicks;
            this._dockmanager = dockmanager;

            this._asyncPanel = new AsyncPanelWithMarquee();
            this._asyncPanel.Dock = DockStyle.Fill;

            // Placed at half the leftover width and height of the screen's working area, so a 1920
            // by 1040 area puts the 400 by 250 panel at 760, 395.
            this._uiPanel = dockmanager.AddPanel(DockingStyle.Float);
            this.uiPanel.SuspendLayout();
            this.uiPanel.FloatSize = new System.Drawing.Size(400, 250);
            var workingArea = Screen.GetWorkingArea(this.uiPanel);
            this._uiPanel.FloatLocation = new System.Drawing.Point((workingArea.Width - uiPanel.FloatSize.Width) / 2,
                                                                    (workingArea.Height - uiPanel.FloatSize.Height) / 2);
            this.uiPanel.FloatVertical = true;
            this.uiPanel.Tag = PanelTag;
            this.uiPanel.Enabled = true;
            this.uiPanel.Name = mainText;
            this.uiPanel.Text = mainText;
            this.uiPanel.TabText = tabText;
            // Without the dock close button, the panel closes only through cancelBtn or the
            // countdown; either way uiPanel_ClosedPanel then removes it from the dock manager.
            this.uiPanel.Options.ShowCloseButton = false;

            this._asyncPanel.label = labelText;
            // Stays hidden until the first timer tick.
            this._asyncPanel.progress.Visible = false;

            this.uiPanel.Controls.Add(this._asyncPanel);

            this._asyncPanel.cancelBtn.Click += new EventHandler(cancelBtn_Clicked);

            this.uiPanel.ResumeLayout(false);

            this.uiPanel.ClosedPanel += new DockPanelEventHandler(uiPanel_ClosedPanel);

            this._timer = new Timer();
            timer.Interval = timerTick;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (!this._asyncPanel.progress.Visible)
            {
                this._asyncPanel.progress.Visible = true;
            }
            if (_asyncPanel.cancelBtn.Text.StartsWith(GlobalTR.Close))
            {
                if (this._closeAfterTicks == 0)
                {
                    timer.Stop();
                    closeDockingVisualizers(uiPanel.DockManager);
                    uiPanel.Close();
                    return;
                }
                // The text is taken before the decrement and cut at any dot. With 3 ticks of 1000
                // ms left, the button reads Close (00:00:03) and the count becomes 2.
                string s = closingIn.ToString();
                if (closingIn.ToString().IndexOf(".") > 0) s = s.Remove(closingIn.ToString().IndexOf("."));
                _closeAfterTicks--;
                this._asyncPanel.cancelBtn.Text = GlobalTR.Close + String.Format(" ({0})", s);
                _asyncPanel.cancelBtn.Refresh();
                // The tab alternates each tick between the Closing text and the remaining time.
                if (uiPanel.TabText == GlobalTR.Closing)
                {
                    uiPanel.TabText = s;
                }
                else
                {
                    uiPanel.TabText = GlobalTR.Closing;
                }
            }
            else
            {
                // Running mode: the time since construction is cut at the dot, so 00:01:05.1234567
                // shows as 00:01:05.
                var el = this.elapsedTime;
                string elt = el.ToString();
                if (elt.ToString().IndexOf(".") > 0) elt = elt.Remove(elt.ToString().IndexOf("."));
                this._asyncPanel.progress.Text = GlobalTR.ElapsedTime + String.Format(": {0}", elt);
                this._asyncPanel.progress.Refresh();
                uiPanel.TabText = elt;
            }
        }

        public void setCloseLabel()
        {
            this._asyncPanel.cancelBtn.Text = GlobalTR.Close;
            this._asyncPanel.cancelBtn.Enabled = true;
        }

        public void uiPanel_ClosedPanel(object sender, DockPanelEventArgs e)
        {
            this._dockmanager.RemovePanel(uiPanel);
        }

        public virtual void cancelBtn_Clicked(object sender, EventArgs e)
        {
            // While running, this only relabels the button; MySqlTimerPanel's override makes the
            // real cancel request before calling it.
            if (_asyncPanel.cancelBtn.Text.StartsWith(GlobalTR.Close))
            {
                timer.Stop();
                uiPanel.Close();
            }
            else
            {
                this._asyncPanel.cancelBtn.Enabled = false;
                this._asyncPanel.cancelBtn.Text = GlobalTR.Cancelling;
            }
        }
    }
}
