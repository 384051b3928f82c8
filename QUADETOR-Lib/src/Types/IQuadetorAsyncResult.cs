using System;

namespace QUADETOR.Types
{
    /// <summary>
    /// A running database or file task that a timer panel can cancel.
    /// </summary>
    public interface IQuadetorAsyncResult
    {
        IAsyncResult asyncResult { get; }
        void Cancel();
    }
}
