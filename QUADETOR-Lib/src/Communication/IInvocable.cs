using System;

// In QUADETOR.Types: the forms that implement it (DashBoard DashboardForm, ENVIS.Daq TesterMainForm) name it in
// files whose only QUADETOR using lines are QUADETOR.Types and QUADETOR.GUILib.
namespace QUADETOR.Types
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
