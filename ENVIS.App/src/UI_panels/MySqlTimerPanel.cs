/*
 * Extends the timer panel for tasks that expose an IQuadetorAsyncResult. When one is set, the
 * cancel button forwards to its Cancel, and the base handler then greys the button and shows the
 * cancelling text.
 */
using System;
using System.Windows.Forms;
using QUADETOR.Types;
using DevExpress.XtraBars.Docking;
using DevExpress.Data.Filtering;
using Resources;
using Microsoft.Data.SqlClient;

namespace ENVIS.App.UI_panels
{

    public class MySqlTimerPanel : MyTimerPanel
    {
        private IQuadetorAsyncResult _result;

        public IQuadetorAsyncResult asyncResult
        {
            get
            {
                return this._result;
            }
            set
            {
                this._result = value;
            }
        }


        public MySqlTimerPanel(DockManager dockmanager, string mainText, string tabText, string labelText, String resultLabelText, int timertick, int closeAfterTicks)
            : base(dockmanager, mainText, tabText, labelText, resultLabelText, timertick, closeAfterTicks)
        {
        }

        public override void taskFinishedCallback(object result)
        {
            Object[] resultArray = (Object[])result;
            base.taskFinishedCallback(result);
        }

        public override void cancelBtn_Clicked(object sender, EventArgs e)
        {
            // Without an async result there is nothing to cancel, so the panel is marked finished
            // and closed, and then the base handler still runs.
            if (this.asyncResult != null)
            {
                asyncResult.Cancel();
            }
            else
            {
                _finished = true;
                timer.Stop();
                uiPanel.Close();
            }
            base.cancelBtn_Clicked(sender, e);
        }

    }
}
