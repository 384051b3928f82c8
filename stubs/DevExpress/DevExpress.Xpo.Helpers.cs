// Stand-in for DevExpress XPO (not served by any registry): small helpers of the in-memory object store.
using System.Collections.Generic;

namespace DevExpress.Xpo.Helpers
{
    /// <summary>Compares objects by identity (the session's store holds each object once).</summary>
    public sealed class ReferenceEqualityComparer : IEqualityComparer<object>
    {
        public static readonly ReferenceEqualityComparer Instance = new ReferenceEqualityComparer();
        public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
        public int GetHashCode(object obj) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj); }
    }
}
