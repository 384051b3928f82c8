using QUADETOR.Lib;

namespace QUADETOR.Types
{
    /// <summary>
    /// Props types of stored records by the kind of data they hold.
    /// </summary>
    public static class DataTypes
    {
        /// <summary>Journal records: the only ones that keep their archive name (as EPropsType.TYPEARR).</summary>
        public const EPropsType Journal = EPropsType.TYPEARR;
    }
}
