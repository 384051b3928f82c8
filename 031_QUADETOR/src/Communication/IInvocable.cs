using System;

namespace QUADETOR.Communication
{
    /// <summary>
    /// The window that device events are raised on (a Form: Control.Invoke).
    /// </summary>
    public interface IInvocable
    {
        object Invoke(Delegate method);
        object Invoke(Delegate method, params object[] args);
    }
}
