// Stand-in for DevExpress XPO (not served by any registry): data store interface, statements and results, the SQL Server provider as a connection holder.
using System;
using System.Collections.Generic;
using System.Data;

namespace DevExpress.Xpo.DB
{
    public enum SortingDirection { Ascending, Descending }

    public enum AutoCreateOption { DatabaseAndSchema, SchemaOnly, None, SchemaAlreadyExists }

    public enum UpdateSchemaResult { SchemaExists, FirstTableNotExists }

    /// <summary>Where a session's objects would be read from and written to.</summary>
    public interface IDataStore
    {
        AutoCreateOption AutoCreateOption { get; }
        UpdateSchemaResult UpdateSchema(bool dontCreateIfFirstTableNotExist, params DBTable[] tables);
        SelectedData SelectData(params SelectStatement[] selects);
        ModificationResult ModifyData(params ModificationStatement[] dmlStatements);
    }

    public class DBColumn
    {
        public DBColumn(string name, string dbTypeName) { Name = name; DBTypeName = dbTypeName; }
        public string Name { get; private set; }
        public string DBTypeName { get; private set; }
    }

    /// <summary>A persistent class as a table: its name and its persistent members as columns.</summary>
    public class DBTable
    {
        public DBTable(string name) { Name = name; Columns = new List<DBColumn>(); }
        public string Name { get; private set; }
        public List<DBColumn> Columns { get; private set; }
    }

    /// <summary>A value passed to or returned from the store (an identity, a parameter).</summary>
    public class ParameterValue
    {
        public ParameterValue(int tag) { Tag = tag; }
        public int Tag { get; private set; }
        public object Value { get; set; }
    }

    public class SelectStatement
    {
        public DBTable Table { get; set; }
    }

    public class ModificationStatement
    {
        public DBTable Table { get; set; }
    }

    public class ModificationResult
    {
        public ModificationResult(params ParameterValue[] identities) { Identities = identities ?? new ParameterValue[0]; }
        public ModificationResult(List<ParameterValue> identities) { Identities = identities == null ? new ParameterValue[0] : identities.ToArray(); }
        public ParameterValue[] Identities { get; private set; }
    }

    public class SelectStatementResultRow
    {
        public SelectStatementResultRow(object[] values) { Values = values; }
        public object[] Values { get; private set; }
    }

    public class SelectStatementResult
    {
        public SelectStatementResult(List<SelectStatementResultRow> rows) { Rows = rows.ToArray(); }
        public SelectStatementResultRow[] Rows { get; private set; }
    }

    public class SelectedData
    {
        public SelectedData(params SelectStatementResult[] resultSet) { ResultSet = resultSet; }
        public SelectStatementResult[] ResultSet { get; private set; }
    }

    /// <summary>A store over an ADO.NET connection: it holds the connection and the transaction that the session's raw SQL runs on
    /// (objects themselves are kept by the session in memory; there is no SQL generation here).</summary>
    public abstract class ConnectionProviderSql : IDataStore, IDisposable
    {
        protected ConnectionProviderSql(IDbConnection connection, AutoCreateOption autoCreateOption) { Connection = connection; AutoCreateOption = autoCreateOption; }
        public IDbConnection Connection { get; private set; }
        public AutoCreateOption AutoCreateOption { get; private set; }

        /// <summary>The transaction a session's explicit transaction runs in (null outside one).</summary>
        public IDbTransaction Transaction { get; private set; }

        public UpdateSchemaResult UpdateSchema(bool dontCreateIfFirstTableNotExist, params DBTable[] tables) { return UpdateSchemaResult.SchemaExists; }
        public SelectedData SelectData(params SelectStatement[] selects) { return new SelectedData(); }
        public ModificationResult ModifyData(params ModificationStatement[] dmlStatements) { return new ModificationResult(); }

        public void OpenConnection()
        {
            if (Connection.State == ConnectionState.Open) return;
            try { Connection.Open(); }
            catch (Exception ex) { throw new Exceptions.UnableToOpenDatabaseException(Connection.ConnectionString, ex); }
        }

        /// <summary>A command on the open connection, in the running transaction.</summary>
        public IDbCommand CreateCommand()
        {
            OpenConnection();
            IDbCommand cmd = Connection.CreateCommand();
            cmd.Transaction = Transaction;
            return cmd;
        }

        public void BeginTransaction(IsolationLevel level)
        {
            OpenConnection();
            Transaction = Connection.BeginTransaction(level);
        }

        public void CommitTransaction()
        {
            IDbTransaction t = Transaction;
            Transaction = null;
            if (t != null) t.Commit();
        }

        public void RollbackTransaction()
        {
            IDbTransaction t = Transaction;
            Transaction = null;
            if (t != null) t.Rollback();
        }

        public void Dispose() { if (Connection != null) Connection.Dispose(); }
    }

    public class MSSqlConnectionProvider : ConnectionProviderSql
    {
        public const string XpoProviderTypeString = "MSSqlServer";
        public MSSqlConnectionProvider(IDbConnection connection, AutoCreateOption autoCreateOption) : base(connection, autoCreateOption) { }
    }
}
