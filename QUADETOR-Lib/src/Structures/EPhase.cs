namespace QUADETOR.Structures
{
    /// <summary>
    /// Phase (or line pair, neutral, three-phase sum) a quantity belongs to.
    /// </summary>
    public enum EPhase
    {
        None,
        P1,
        P2,
        P3,
        P4,
        P5,
        P6,
        P7,
        P8,
        P9,
        PN,
        PE,
        P3P,
        NDF,
        PLL12,
        PLL23,
        PLL31,
        VectorSum,
        MinimumValue,
        Total,
    }
}
