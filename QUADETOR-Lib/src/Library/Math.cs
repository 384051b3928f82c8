namespace QUADETOR.Library
{
    /// <summary>
    /// Constants of the measurement formulas.
    /// </summary>
    public static class Math
    {
        /// <summary>
        /// Square root of 3 (line-to-line over line-to-neutral voltage).
        /// </summary>
        public const float SQRT3 = 1.7320508F;
    }
}
