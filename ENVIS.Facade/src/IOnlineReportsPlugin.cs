/*
 * Declares what a reports plugin must provide: message handling, receiving the main thread,
 * loading and saving configuration, and reporting whether it runs as a service.
 */
using QUADETOR.Remoting.Message;

namespace ENVIS.Facade
{
    /// <summary>
    /// Plugin pro reporty
    /// </summary>
    public interface IOnlineReportsPlugin
    {
        /// <summary>
        /// Callers that omit the flags get reply set to true and rtrn set to false.
        /// </summary>
        Msg ProcessMessage(Msg Mes, bool reply = true, bool rtrn = false);

        void SetMainThread(object mainThread);

        void Load();

        void Save();

        bool isForService();
    }
}
