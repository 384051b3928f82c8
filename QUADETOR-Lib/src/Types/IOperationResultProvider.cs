namespace QUADETOR.Types
{
    /// <summary>
    /// A window that device operations report their results to; the device programs' main forms
    /// (DashBoard DashboardForm, ENVIS.Daq TesterMainForm) implement it. No member of it is called.
    /// </summary>
    public interface IOperationResultProvider
    {
    }
}
