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
        FloatArr = Float,
        FloatArr_BE = Float_be,
        DoubleArr = Double,
        DoubleArr_BE = Double_be,
        UIntArr = U32,
        UIntArr_BE = U32_be,
        BigEndian = Float_be,
    }
}
