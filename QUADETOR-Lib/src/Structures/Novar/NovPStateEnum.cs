namespace QUADETOR.Structures.Novar
{
    /// <summary>
    /// Controller state of NovPDebug.State. The values follow the order the debug screen tests
    /// them in (StandBy 0 .. ManualStepsOnly 3); no structure gives them (assumed).
    /// </summary>
    public enum NovPState : byte
    {
        StandBy,
        onAOR,
        Auto,
        ManualStepsOnly
    }
}
