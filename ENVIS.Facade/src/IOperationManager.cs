using QUADETOR.Types;

namespace ENVIS.Facade
{
    /// <summary>
    /// Rozhraní komponenty kída se stará o průběh operací
    /// </summary>
    public interface IOperationManager
    {
        /// <summary>
        /// Je zapotřebí operaci zrušit?
        /// </summary>
        bool isCanceling { get; }
        /// <summary>
        /// Zruš operaci
        /// </summary>
        void CancelOperation();
        /// <summary>
        /// Aktualizace průběhu operace
        /// </summary>
        /// <param name="DPS"></param>
        /// <param name="Text"></param>
        void ReportProgress(DownloadProgressSummary DPS, string Text);
    }
}
