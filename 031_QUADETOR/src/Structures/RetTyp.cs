namespace QUADETOR.Structures
{
    /// <summary>
    /// Element type and byte order of an array quantity.
    /// </summary>
    public enum RetTyp
    {
        Unknown,
        Float,
        Float_be,
        Double,
        Double_be,
        U32,
        U32_be,
    }
}
