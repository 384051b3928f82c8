// Stand-in for DevExpress XPO (not served by any registry): the exceptions the data store raises.
using System;

namespace DevExpress.Xpo.DB.Exceptions
{
    /// <summary>A table or column the statement needs is missing (the original error is the inner exception).</summary>
    [Serializable]
    public class SchemaCorrectionNeededException : Exception
    {
        public SchemaCorrectionNeededException(string sql, Exception innerException) : base("Schema correction needed: " + (innerException != null ? innerException.Message : sql), innerException) { }
    }

    [Serializable]
    public class SqlExecutionErrorException : Exception
    {
        /// <summary>
        /// The parameters argument is ignored, so the message holds only the inner error and the
        /// SQL text, whereas XPO's own exception also reports the parameters.
        /// </summary>
        public SqlExecutionErrorException(string sql, string parameters, Exception innerException)
            : base("Executing SQL failed: " + (innerException != null ? innerException.Message : "") + Environment.NewLine + "Sql text: " + sql, innerException) { }
    }

    [Serializable]
    public class ConstraintViolationException : SqlExecutionErrorException
    {
        public ConstraintViolationException(string sql, string parameters, Exception innerException) : base(sql, parameters, innerException) { }
    }

    [Serializable]
    public class LockingException : Exception
    {
        public LockingException() : base("Cannot persist the object. It was modified or deleted by another application.") { }
    }

    [Serializable]
    public class UnableToOpenDatabaseException : Exception
    {
        public UnableToOpenDatabaseException(string connectionString, Exception innerException)
            : base("Unable to open database. " + (innerException != null ? innerException.Message : ""), innerException) { }
    }

    [Serializable]
    public class CannotFindAppropriateConnectionProviderException : Exception
    {
        public CannotFindAppropriateConnectionProviderException(string connectionString) : base("No connection provider serves this connection string.") { }
    }
}
