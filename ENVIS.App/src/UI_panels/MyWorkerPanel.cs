/*
 * Builds a floating dock panel with a label, a progress bar and a cancel button around a
 * BackgroundWorker that allows cancellation and progress reports. No work handlers are attached
 * here, so the work, the progress updates and the setCloseLabel call must go through the exposed
 * worker and controls. While the worker is busy, cancelling or closing only requests cancellation.
 * Once the button reads Close, a click closes the panel, which then removes itself from the dock
 * manager.
 */
using System;
using System.Windows.Forms;
using QUADETOR.Types;
using DevExpress.XtraBars.Docking;
using Resources;

namespace ENVIS.App.UI_panels
{
    public class MyWorkerPanel : IAsyncTaskFinishedCallback
    {
        private DockPanel _uiPanel;
        private Label _label;
        private Button _cancelBtn;
        private DevExpress.XtraEditors.ProgressBarControl _pg;
        private DockManager _dockmanager;
        private System.ComponentModel.BackgroundWorker _worker;

        /// <summary>
        /// Runs d on the panel's UI thread with param as its only argument.
        /// </summary>
        public void BeginInvoke(Delegate d, object param)
        {
            uiPanel.BeginInvoke(d, new Object[] { param });
        }

        public static void closeDockingVisualizers(DockManager dm)
        {
            MyTimerPanel.closeDockingVisualizers(dm);
        }
        
        /// <summary>
        /// Shows the result's text in the label; result must not be null, because ToString is
        /// called on it directly.
        /// </summary>
        public virtual void taskFinishedCallback(object result)
        {
            this.label.Text = result.ToString();
        }

        public DockPanel uiPanel
        {
            get
            {
                return this._uiPanel;
            }
        }

        public Label label
        {
            get
            {
                return this._label;
            }
        }

        public Button cancelBtn
        {
            get
            {
                return this._cancelBtn;
            }
        }

        public DevExpress.XtraEditors.ProgressBarControl progress
        {
            get
            {
                return this._pg;
            }
        }

        public System.ComponentModel.BackgroundWorker worker
        {
            get
            {
                return this._worker;
            }
        }

        public MyWorkerPanel(DockManager dockmanager, String lblTxt)
        {
            this._dockmanager = dockmanager;

            this._uiPanel = dockmanager.AddPanel(DockingStyle.Float);
            this._uiPanel.SuspendLayout();
            this._uiPanel.Dock = DockingStyle.Fill;
            this._uiPanel.Text = lblTxt;
            this._uiPanel.FloatSize = new System.Drawing.Size(400, 250);
            this._uiPanel.FloatVertical = true;
            // Same text as MyTimerPanel.PanelTag.
            this._uiPanel.Tag = "Long running task.";
            this._uiPanel.Enabled = true;
            this._uiPanel.Name = lblTxt;
            this._uiPanel.TabText = lblTxt;
            this._uiPanel.Options.ShowCloseButton = false;

            this._cancelBtn = new Button();
            this.cancelBtn.Text = GlobalTR.Cancel;
            this.cancelBtn.Size = new System.Drawing.Size(90, 20);
            // Bottom-right corner with a 10 pixel margin: in a 380 by 220 container, the 90 by 20
            // button lands at 280, 190, and the anchor keeps it there when the panel resizes.
            this.cancelBtn.Location = new System.Drawing.Point((uiPanel.ControlContainer.Width) - 10 - cancelBtn.Width,
                                                    uiPanel.ControlContainer.Height - 10 - cancelBtn.Height);
            this.cancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._uiPanel.Controls.Add(cancelBtn);
            this.cancelBtn.Click += new EventHandler(cancelBtn_Clicked);

            this._label = new Label();
            this.label.Text = lblTxt;
            this.label.Location = new System.Drawing.Point(10, 10);
            this.label.Size = new System.Drawing.Size(this.uiPanel.ControlContainer.Width - 20, 150);
            this.label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._uiPanel.Controls.Add(label);

            this._pg = new DevExpress.XtraEditors.ProgressBarControl();
            this.progress.Size = new System.Drawing.Size(this.uiPanel.ControlContainer.Width - 20, 30);
            // Sits just above the button, 10 pixels plus the button's height from the bottom; in
            // the same 220-high container its top is 220 - 10 - 30 - 20 = 160.
            this.progress.Location = new System.Drawing.Point(10, this.uiPanel.ControlContainer.Height - 10 - this.progress.Height - this.cancelBtn.Height);
            this.progress.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._uiPanel.Controls.Add(this.progress);

            this._uiPanel.ResumeLayout(false);

            this._uiPanel.ClosingPanel += new DockPanelCancelEventHandler(uiPanel_ClosingPanel);
            this._uiPanel.ClosedPanel += new DockPanelEventHandler(uiPanel_ClosedPanel);
            this._worker = new System.ComponentModel.BackgroundWorker();
            this._worker.WorkerSupportsCancellation = true;
            this._worker.WorkerReportsProgress = true;
        }

        public void setCloseLabel()
        {
            this.cancelBtn.Text = GlobalTR.Close;
            this.cancelBtn.Enabled = true;
        }

        /// <summary>
        /// Closing while busy asks the worker to stop and greys the button, but e.Cancel is not
        /// set, so the panel still closes.
        /// </summary>
        public void uiPanel_ClosingPanel(object sender, DockPanelCancelEventArgs e)
        {
            if (this._worker.IsBusy)
            {
                this.cancelBtn.Enabled = false;
                this._worker.CancelAsync();
            }
        }

        public void uiPanel_ClosedPanel(object sender, DockPanelEventArgs e)
        {
            this._dockmanager.RemovePanel(this._uiPanel);
        }

        public void cancelBtn_Clicked(object sender, EventArgs e)
        {
            // While busy, the click only sets CancellationPending, which the work code has to
            // check.
            if (this._worker.IsBusy)
            {
                this.cancelBtn.Enabled = false;
                this._worker.CancelAsync();
            }
            else
            {
                // After the worker stops, the click closes the panel only once setCloseLabel has
                // set the text to exactly Close; before that, it does nothing.
                if (this.cancelBtn.Text == GlobalTR.Close)
                {
                    this._uiPanel.Close();
                }
            }
        }

        public bool finished
        {
            // Also true before the worker has ever started, because IsBusy is false then.
            get { return !this._worker.IsBusy; }
        }

    }
}
