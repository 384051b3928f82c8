namespace QUADETOR.Structures.SMP
{
    /// <summary>
    /// Harmonic values by phase and order, computed on read (e.g. harmonic powers from U, I and angle).
    /// </summary>
    public interface IHarmA
    {
        float this[int i1, int i2] { get; }
    }
}
