/*
 * Bundles the handle of a started asynchronous SQL command with its command and connection, so a
 * caller can later end the operation or stop it through Cancel.
 */
using System;
using System.Data.SqlClient;
using System.Xml.XPath;
using SqlCommand = Microsoft.Data.SqlClient.SqlCommand;
using SqlConnection = Microsoft.Data.SqlClient.SqlConnection;

namespace QUADETOR.Types
{
    public class SqlNonQueryAsyncResult : IQuadetorAsyncResult
    {
        private IAsyncResult _result;
        private SqlCommand _command;
        private SqlConnection _connection;

        public IAsyncResult asyncResult
        {
            get { return _result; }
        }
        public SqlCommand sqlCommand
        {
            get { return _command; }
        }
        public SqlConnection sqlConnection
        {
            get { return _connection; }
        }

        /// <summary>
        /// Does nothing when no command was given; otherwise it asks the command to stop, and the
        /// connection is not closed here.
        /// </summary>
        public void Cancel()
        {
            if(_command != null)
                _command.Cancel();
        }

        public SqlNonQueryAsyncResult(IAsyncResult r, SqlConnection conn, SqlCommand c)
        {
            _command = c;
            _result = r;
            _connection = conn;
        }
    }
}
