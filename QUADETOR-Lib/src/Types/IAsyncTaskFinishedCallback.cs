using System;

namespace QUADETOR.Types
{
    /// <summary>
    /// Receives the result of a background task on the caller's thread (BeginInvoke).
    /// </summary>
    public interface IAsyncTaskFinishedCallback
    {
        void BeginInvoke(Delegate d, object param);
        void taskFinishedCallback(object result);
    }

    public delegate void ReportJobFinishedDelegate(object result);
}
