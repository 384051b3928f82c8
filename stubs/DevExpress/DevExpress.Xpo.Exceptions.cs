// Stand-in for DevExpress XPO (not served by any registry): the exceptions the object layer raises.
using System;

namespace DevExpress.Xpo.Exceptions
{
    [Serializable]
    public class CannotLoadObjectsException : Exception
    {
        public CannotLoadObjectsException(string objects) : base("Cannot load objects: " + objects) { }
    }

    [Serializable]
    public class DifferentObjectsWithSameKeyException : Exception
    {
        public DifferentObjectsWithSameKeyException() : base("Different objects with the same key.") { }
    }

    [Serializable]
    public class PropertyMissingException : Exception
    {
        public PropertyMissingException(string objectType, string propertyName) : base(string.Format("Property '{0}' is missing in '{1}'.", propertyName, objectType)) { }
    }
}
