/*
 * Adapts a BackgroundWorker to IOperationManager. Cancel requests and the cancel-pending flag go
 * straight to the worker, and progress is sent through the worker's ReportProgress.
 */
using DevExpress.XtraBars.Docking;
using System.Windows.Forms;
using System.ComponentModel;
using QUADETOR.Types;
namespace ENVIS.Facade
{
    public class BWOperationManager : IOperationManager
    {
        public BackgroundWorker BW;
        public BWOperationManager(BackgroundWorker BW)
        {
            this.BW = BW;
        }
        #region IOperationManager Members

        public bool isCanceling
        {
            get { return BW.CancellationPending; }
        }

        public void CancelOperation()
        {
            BW.CancelAsync();
        }
        /// <summary>
        /// The percentage is always 0. The user state is the summary when one is given and the text
        /// otherwise, so progress handlers must check its type.
        /// </summary>
        public void ReportProgress(DownloadProgressSummary DPS, string Text) => 
                BW.ReportProgress(0, DPS != null ? (object)DPS : Text);
        #endregion
    }

}
