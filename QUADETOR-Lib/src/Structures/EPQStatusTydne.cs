namespace QUADETOR.Structures
{
    /// <summary>
    /// Result of a week's power-quality evaluation.
    /// </summary>
    public enum EPQStatusTydne
    {
        OK,
        ConfigErr,
        Bad_settings,
        charcteristic_Missing,
    }
}
