namespace QUADETOR.Types
{
    /// <summary>
    /// How energy counters are aggregated over an interval (Classic is the default).
    /// </summary>
    public enum EEnergyAggType
    {
        Classic,
        Delta,
        Profile,
        MaxMin,
        Cumulative,
        AFind,
    }
}
