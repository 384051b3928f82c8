/*
 * Manages a single process-wide XPO data layer and session for a SQL Server database and keeps the
 * connection details used to build connection strings. ReinitializeDataLayer disposes any existing
 * session and layer, stores the server, database and credentials, and then builds a new layer from
 * connectionStringXPO. DefaultSessionInit instead installs a layer backed by NullDataStore, which
 * reaches no database. IsInitialized guards DALSession, fullQualifiedDatabaseName and
 * getConnection, while the two connection string properties only require the server and database
 * names.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpo.DB;
using DevExpress.Xpo;
using DevExpress.Xpo.DB.Exceptions;
using Microsoft.Data.SqlClient;
using log4net;
using System.Diagnostics;

namespace ENVIS.Model
{
    public static class DataLayerHelper
    {
        /// <summary>
        /// Data store that touches no database: schema updates report a missing first table,
        /// selects return null and modifications only produce results.
        /// </summary>
        public class NullDataStore : IDataStore
        {
            public UpdateSchemaResult UpdateSchema(bool dontCreateIfFirstTableNotExist, params DBTable[] tables)
            {
                return UpdateSchemaResult.FirstTableNotExists;
            }

            public SelectedData SelectData(params SelectStatement[] selects)
            {
                return null;
            }

            public ModificationResult ModifyData(params ModificationStatement[] dmlStatements)
            {
                List<ParameterValue> parameters = new List<ParameterValue>();

                for (int i = 0; i < dmlStatements.Length; i++)
                {
                    // Adds one value per statement, numbered from one, so three statements give
                    // the values 1, 2 and 3.
                    parameters.Add(new ParameterValue(i + 1));
                }

                return new ModificationResult(parameters);
            }

            public AutoCreateOption AutoCreateOption
            {
                get { return AutoCreateOption.None; }
            }
        }

        /// <summary>
        /// Set only by ReinitializeDataLayer and read by IsInitialized and the connection string
        /// properties.
        /// </summary>
        private static string _serverName = null;
        private static string _databaseName = null;
        private static string _password = null;
        private static string _userId = null;
        
        public static string serverName
        {
            get
            {
                return _serverName;
            }
        }
        
        public static string databaseName
        {
            get
            {
                return _databaseName;
            }
        }
        
        public static string password
        {
            get { return _password; }
        }
        
        public static string userId
        {
            get { return _userId; }
        }

        public static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DataLayerHelper));

        /// <summary>
        /// Returns false instead of throwing when teardown or setup fails. The stored server and
        /// database names are not cleared, so IsInitialized afterwards depends on any names left by
        /// an earlier ReinitializeDataLayer.
        /// </summary>
        public static bool DefaultSessionInit()
        {
            try
            {
                if (XpoDefault.Session != null)
                {
                    try
                    {
                        XpoDefault.Session.Disconnect();
                    }
                    catch
                    {}
                    XpoDefault.Session.Dispose();
                }

                if (XpoDefault.DataLayer != null)
                {
                    XpoDefault.DataLayer.Dispose();
                }

                // The new default session takes its data layer from XpoDefault.DataLayer, which is
                // why the layer is assigned first.
                XpoDefault.DataLayer = new SimpleDataLayer(new NullDataStore());
                XpoDefault.Session = new Session();

                return true;
            }
            catch (Exception exc)
            {
                log.Error("Error while initializing the default session", exc);
                return false;
            }
        }

        /// <summary>
        /// Builds a separate session on its own NullDataStore layer and leaves the process-wide
        /// defaults untouched.
        /// </summary>
        public static Session GetDefaultSession()
        {
            return new Session(new SimpleDataLayer(new NullDataStore()));
        }

        /// <summary>
        /// Rethrows after logging whenever building the layer fails, and the caller is expected to
        /// handle the exception.
        /// </summary>
        public static void ReinitializeDataLayer(string serverName, string databaseName, string userId, string password, string ProductName)
        {
            Stopwatch w = new Stopwatch();
            w.Start();

            try
            {
                if (XpoDefault.Session != null)
                {
                    // disconnecting may fail when the user is already disconnected
                    try
                    {
                        XpoDefault.Session.Disconnect();
                    }
                    catch
                    {}
                    XpoDefault.Session.Dispose();
                }
                
                if (XpoDefault.DataLayer != null)
                {
                    XpoDefault.DataLayer.Dispose();
                }

                // Must happen before the next block, because connectionStringXPO builds the string
                // from these static fields.
                _serverName = serverName;
                _databaseName = databaseName;
                _userId = userId;
                _password = password;
                
                {
                    // Appends the product name as the SQL Server application name.
                    // DatabaseAndSchema lets XPO create the database and its schema if they are
                    // missing.
                    XpoDefault.DataLayer = XpoDefault.GetDataLayer(connectionStringXPO + ";Application Name=" + ProductName, DevExpress.Xpo.DB.AutoCreateOption.DatabaseAndSchema);
                    XpoDefault.Session = new Session();
                }
            }
            catch (SqlException exc)
            {
                log.Error(string.Format("ReinitializeDataLayer failed on {0}@{1}/{2} with SqlException", userId, serverName, databaseName));

                // In case of an error we should make sure that we didn't initialize the
                // data layer with the wrong database !
                if (XpoDefault.DataLayer != null)
                {
                    XpoDefault.DataLayer.Dispose();
                    XpoDefault.DataLayer = null;
                    
                }
                throw exc;
            }
            catch(System.Exception exc)
            {
                // Masks the password in the message before logging, in both the unquoted form and
                // the quoted form with doubled single quotes that connectionString writes.
                string x = exc.Message.Replace("password=" + password, "password=********").Replace("password='" + (password ?? "").Replace("'", "''") + "'", "password=********");

                log.Error(x);
                log.Debug(exc.StackTrace);

                // In case of an error we should make sure that we didn't initialize the
                // data layer with the wrong database !
                if (XpoDefault.DataLayer != null)
                {
                    XpoDefault.DataLayer.Dispose();
                    XpoDefault.DataLayer = null;

                }
                throw exc;
            }
            finally
            {
                // Runs on both success and failure, so the elapsed time is logged either way.
                w.Stop();
                log.Debug("ReinitializeDataLayer in " + w.Elapsed.ToString());
            }
        }

        
        public static bool IsInitialized
        {
            get
            {
                // All four parts must be present. A null-store layer from DefaultSessionInit
                // counts as initialized only if server and database names are already stored.
                return (XpoDefault.DataLayer != null) && (_databaseName != null) && (_serverName != null) && (XpoDefault.Session != null);
            }
        }

        /// <summary>
        /// Returns the DAL session.
        /// </summary>
        public static Session DALSession
        {
            get
            {
                if (IsInitialized == false)
                {
                    throw new System.Exception("DAL is not initialized");
                }

                return XpoDefault.Session;
            }
        }

        /// <summary>
        /// Returns the server and database name of the DAL.
        /// </summary>
        /// <returns>
        /// Returns the server name and database name separated by a backslash.
        /// </returns>
        public static string fullQualifiedDatabaseName
        {
            get
            {
                if (IsInitialized == false)
                {
                    throw new System.Exception("DAL is not initialized");
                }

                // For server srv and database db this yields srv\db.
                return (_serverName + "\\" + _databaseName);
            }
        }

        /// <summary>
        /// Returns the connection string of the DAL on a string format.
        /// </summary>
        /// <returns>
        /// Returns the connection string.
        /// </returns>
        public static string connectionString
        {
            get
            {
                if ((_serverName == null) || (_databaseName == null))
                {
                    throw new System.Exception("DAL is not initialized");
                }

                // A null or empty user id selects Windows integrated security, and then no
                // credentials are added to the string.
                bool userAuthentication = !String.IsNullOrEmpty(_userId);

                // Pooling is turned off, so each connection built from this string opens its own
                // physical connection.
                String str = "Persist Security Info=True;Data Source=" + _serverName + ";" +
                            "Initial Catalog=" + _databaseName + ";" +
                            ("Integrated Security=" + (userAuthentication ? "False" : "True")) + ";Pooling=False";

                if (userAuthentication)
                {
                    // Single quotes are doubled inside the quoted values. A user id of a'b with a
                    // null password gives user id='a''b';password= with no value after it.
                    str += ";user id='" + _userId.Replace("'", "''") + "';password=" + (_password == null ? "" : ("'" + _password.Replace("'", "''") + "'"));
                }

                return str;
            }
        }

        /// <summary>
        /// Returns the XPO connection string of the DAL on a string format.
        /// </summary>
        /// <returns>
        /// Returns the connection string.
        /// </returns>
        public static string connectionStringXPO
        {
            get
            {
                if ((serverName == null) || (_databaseName == null))
                {
                    throw new System.Exception("DAL is not initialized");
                }

                // Prefixes the provider key that XpoDefault.GetDataLayer uses to select the SQL
                // Server provider.
                return "XpoProvider=MSSqlServer;"+connectionString;
            }
        }

        /// <summary>
        /// Returns a new connection that has not been opened. The caller owns it and must dispose
        /// it.
        /// </summary>
        public static SqlConnection getConnection()
        {
            if (IsInitialized == false)
            {
                throw new System.Exception("DAL is not initialized");
            }

            return new SqlConnection(connectionString);
        }
    }
}
