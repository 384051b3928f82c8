namespace QUADETOR.Types
{
    /// <summary>
    /// A digital filter fed one sample at a time.
    /// </summary>
    public interface IFilterF
    {
        float Filter(float x0);
        void Clear();
    }
}
