// Stand-in for DevExpress XPO (not served by any registry): the criteria parser's exception.
using System;

namespace DevExpress.Data.Filtering.Exceptions
{
    [Serializable]
    public class CriteriaParserException : Exception
    {
        public CriteriaParserException(string message) : base(message) { }
    }
}
