/*
 * Runs stored procedures against the ENVIS database through ADO.NET and changes its schema through
 * SQL Server Management Objects. The synchronous helpers each get a connection from
 * DataLayerHelper, run one procedure and close the connection in a finally block. On failure they
 * log and return false, or return the DataSet as far as it was filled. BeginExecuteProcedure
 * starts a procedure without waiting and packs the connection, the caller's callback object and
 * the command into an ArrayList. spCallback unpacks that list in the same order to finish the
 * call, notify the caller and close the connection. The SMO methods drop a database or alter
 * column types in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using log4net;

using ENVIS.Model;
using QUADETOR.Types;
using QUADETOR.SMO;
using Resources;

namespace ENVIS.DAL
{
   public static class RetisDAL
    {
        /// <summary>
        /// Logger instance
        /// </summary>
       public static readonly ILog log = log4net.LogManager.GetLogger(typeof(RetisDAL));

        /// <summary>
        /// Return information about ENVIS Database
        /// </summary>
        /// <returns></returns>
       public static DbInformation getDatastoreInfo()
       {
           // Server, database and credentials come from DataLayerHelper rather than from
           // parameters, unlike DropDatabase and the Prizpusobeni methods, which take them
           // explicitly.
           return SmoHelper.getDbInformation(DataLayerHelper.serverName, DataLayerHelper.databaseName,
                                              DataLayerHelper.userId, DataLayerHelper.password);
       }

       /// <summary>
       /// return ENvis Databse Resource
       /// </summary>
       /// <returns></returns>
       private static Database getActualDatabase()
       {
           // Uses the same settings as getDatastoreInfo, but returns the SMO Database object
           // itself, which schema changes need.
           return SmoHelper.getDatabase(DataLayerHelper.serverName, DataLayerHelper.databaseName,
                                              DataLayerHelper.userId, DataLayerHelper.password);
       }

       /// <summary>
       /// Close Sql connection
       /// </summary>
       /// <param name="conn">SqlConnction </param>
       private static void closeSqlConnection(SqlConnection conn)
       {
           // Errors while closing are logged and swallowed, so finally blocks can call this
           // without replacing an exception already being thrown. A null connection, left when
           // getConnection failed before assignment, is ignored.
           try
           {
               if (conn != null)
                   conn.Close();
           }
           catch (SqlException ex)
           {
               log.Error(String.Format("Sql exception:{0}", ex.Message));
               log.Debug(ex);
           }
           catch (Exception ex)
           {
               log.Error(String.Format("Unknown exception:{0}", ex.Message));
               log.Debug(ex);
           }
       }

       /// <summary>
       /// This callback method is called when job  executing procedure made by  BeginExecuteProcedure is finished 
       /// </summary>
       /// <param name="result">Async result</param>
       public static void spCallback(IAsyncResult result)
       {
           //Parameters needed by delegate;
           ArrayList arrayList = result.AsyncState as ArrayList;
           if (arrayList == null || arrayList.Count != 3)
           {
               log.Error("Incorrect input parameters");
           }
           // The items are read by position and must match the order BeginExecuteProcedure adds
           // them: connection at 0, callback object at 1, command at 2.
           SqlConnection conn = arrayList[0] as SqlConnection;
           IAsyncTaskFinishedCallback invoker = arrayList[1] as IAsyncTaskFinishedCallback;
           SqlCommand cmd = arrayList[2] as SqlCommand;

           // The delegate is bound to the caller's taskFinishedCallback, and every outcome below
           // hands it to invoker.BeginInvoke together with an argument array.
           ReportJobFinishedDelegate dlgt = new ReportJobFinishedDelegate(invoker.taskFinishedCallback);

           if (dlgt == null || cmd == null || conn == null || result == null)
           {
               log.Error("Incorrect input parameters");
           }

           // EndExecuteNonQuery must receive the IAsyncResult produced by this command's
           // BeginExecuteNonQuery. It rethrows any error the procedure raised, which sends control
           // to the catch blocks.
           try
           {
               // Retrieve the results of the asynchronous operation.
               // no results back        
               int rowsAffected = cmd.EndExecuteNonQuery(result);
               log.Info(String.Format("Done. Rows affected: {0}", rowsAffected));
               // Success sends three arguments built from GlobalTR resources, while both failure
               // branches send four, ending with the exception and false.
               object[] asyncParams = { GlobalTR.OperationSuccessful,
                                          "report", GlobalTR.SqlOperationHasFinished
                                          };

              invoker.BeginInvoke(dlgt,asyncParams);
           }
           catch (SqlException ex)
           {
               log.Info(ex.Message);
               log.Debug(ex);
               object[] param = { "Database error",
                                  "Error",
                                  ex,
                                  false
                                  };
               invoker.BeginInvoke(dlgt, param);

           }
           catch (Exception ex)
           {
               log.Fatal(ex.Message);
               log.Debug(ex);
               object[] param = { "Unknown error",
                                   "Error",
                                   ex,
                                   false
                                  };
               invoker.BeginInvoke(dlgt, param);
           }
           finally
           {
               // This is where the connection from a successful BeginExecuteProcedure is closed,
               // whatever the procedure's outcome.
               closeSqlConnection(conn);
           }
       }

       #region Async procedure execution


       /// <summary>
       /// Returns without waiting for the procedure, and the caller learns of completion through
       /// callbackInstance via spCallback. If an exception occurs before execution starts, the
       /// connection is closed, the error is logged and null is returned, so callers must check for
       /// null.
       /// </summary>
       public static SqlNonQueryAsyncResult BeginExecuteProcedure(string procedure,
                                                       IAsyncTaskFinishedCallback callbackInstance,
                                                       SqlParameter[] parameters,
                                                       int TimeOut)
       {
           SqlConnection conn = null;
           SqlCommand cmd = null;
           SqlNonQueryAsyncResult returnRes = null;
           try
           {
               conn = DataLayerHelper.getConnection();
               conn.Open();
               cmd = new SqlCommand(procedure, conn);
               // CommandTimeout is in seconds, and zero means no time limit.
               cmd.CommandTimeout = TimeOut;
               cmd.CommandType = CommandType.StoredProcedure;// Set the command type.
               // A null parameters array runs the procedure with no arguments.
               if ( parameters != null)
               cmd.Parameters.AddRange(parameters);          // Set input parameters

               AsyncCallback cb = new AsyncCallback(spCallback); // Set callback method

               // Pass three arguments to the callback method by using an ArrayList object which is passed in AsyncState parameter

               ArrayList arrlist = new ArrayList(3);
               // The order matters, because spCallback reads index 0 as the connection, 1 as the
               // callback object and 2 as the command.
               arrlist.Add(conn);                    // single instance
               arrlist.Add(callbackInstance);    // User gievn instance where tasfFinished method is impelemnted               
               arrlist.Add(cmd);                   //Command itself

               // The ArrayList travels as AsyncState, and cb runs spCallback when execution
               // completes.
               IAsyncResult result = cmd.BeginExecuteNonQuery(cb, arrlist);// Running proccedure         

               // The caller also gets the result, connection and command wrapped together.
               returnRes = new SqlNonQueryAsyncResult(result, conn, cmd);
           }
           catch (InvalidOperationException ex)
           {
               closeSqlConnection(conn);
               log.Error(ex);
           }
           catch (Exception ex)
           {
               closeSqlConnection(conn);
               log.Error("Unhandled Exception: "+ex.ToString());
               log.Debug(ex);
           }
          
           return returnRes;
       }

       #endregion
       #region Synchronous procedurec calls
       /// <summary>
       /// Execute procedure with parameter DateRange
       /// Used for deleting data from DB.
       /// </summary>
       /// <param name="procedure">Procedure name</param>
       /// <param name="range">Specified Date range</param>
       /// <returns></returns>
       public static bool ExecuteProcWithRangeParam(string procedure, DateRange range)
       {
           // getConnection is called outside the try, so a failure there reaches the caller as an
           // exception instead of returning false.
           SqlConnection conn = DataLayerHelper.getConnection();
           {
               try
               {
                   conn.Open();
                   using (SqlCommand cmd = new SqlCommand(procedure, conn))
                   {
                       cmd.CommandType = System.Data.CommandType.StoredProcedure;
                       // Parameters are bound by name, so the procedure must declare dateStart and
                       // dateEnd. ExecuteProcWithDateRangeIdParam names its upper bound dateStop
                       // instead.
                       cmd.Parameters.AddWithValue("dateStart", range.DateMin);
                       cmd.Parameters.AddWithValue("dateEnd", range.DateMax);

                       cmd.ExecuteNonQuery();// Execute command with no results
                   }
               }
               catch (SqlException ex)
               {
                   log.Error(String.Format("Database error: {0}", ex.Message));
                   log.Debug(ex.StackTrace);
                   return false;
               }
               catch (Exception ex)
               {
                   log.Error(String.Format("Unsupported exception {0}", ex.Message));
                   log.Debug(ex.StackTrace);
                   return false;
               }
               finally
               {
                   closeSqlConnection(conn);
               }
           }
           // This returns true only when the call succeeded; on failure a log entry is written
           // and false is returned.
           return true;
       }

       /// <summary>
       /// Execute store procedure with single ID input parameter
       /// </summary>
       /// <param name="procedure">Store procedure name</param>
       /// <param name="id">ID input parameter</param>
       /// <returns></returns>
       public static bool ExecuteProcWithIdParam(string procedure, int id)
       {
           // As in ExecuteProcWithRangeParam, a failure in getConnection propagates rather than
           // returning false.
           SqlConnection conn = DataLayerHelper.getConnection();
           {
               try
               {
                   conn.Open();
                   using (SqlCommand cmd = new SqlCommand(procedure, conn))
                   {
                       cmd.CommandType = System.Data.CommandType.StoredProcedure;
                       // AddWithValue infers an int SQL parameter from the C# type of id.
                       cmd.Parameters.AddWithValue("id", id);
                 
                       cmd.ExecuteNonQuery();// Execute command with no results
                   }
               }
               catch (SqlException ex)
               {
                   log.Error(String.Format("Database error: {0}", ex.Message));
                   log.Debug(ex.StackTrace);
                   return false;
               }
               catch (Exception ex)
               {
                   log.Error(String.Format("Unsupported exception {0}", ex.Message));
                   log.Debug(ex.StackTrace);
                   return false;
               }
               finally
               {
                   closeSqlConnection(conn);
               }
           }
           // This returns true only when the procedure succeeded, and false when it failed.
           return true;
       }

       /// <summary>
       /// Execute store procdure with single ID input parameter and Date Range input parameter
       /// </summary>
       /// <param name="procedure">Store procedure name</param>
       /// <param name="dr">Date range</param>
       /// <param name="id">ID</param>
       /// <returns></returns>
       public static DataSet ExecuteProcWithDateRangeIdParam(string procedure, DateRange dr, int id)
       {
           SqlConnection conn = DataLayerHelper.getConnection();
           {
               // The DataSet is created before the try so that an error still returns an object.
               // Callers receive whatever Fill loaded, possibly no tables, and cannot tell a
               // failure from an empty result.
               DataSet retData = new DataSet();

               try
               {
                   conn.Open();
                   using (SqlCommand cmd = new SqlCommand(procedure, conn))
                   {
                       cmd.CommandType = System.Data.CommandType.StoredProcedure;
                       cmd.Parameters.AddWithValue("dateStart", dr.DateMin);
                       cmd.Parameters.AddWithValue("dateStop", dr.DateMax);
                       cmd.Parameters.AddWithValue("id", id);

                       // Fill leaves the already-open connection open and adds one DataTable for
                       // each result set the procedure returns.
                       using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                        { adapter.Fill(retData); }
                   }
               }
               catch (Exception ex)
               {
                   // Every failure, SQL or not, is logged at Fatal and swallowed here.
                   log.Fatal(ex.Message);
                   log.Debug(ex.StackTrace);
               }
               finally
               {
                   closeSqlConnection(conn);
               }
               return retData;
           }
       }
       #endregion
       #region ENVIS database managment
    
        /// <summary>
        /// Drop Database
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        public static bool DropDatabase(string serverName, string databaseName, string user, string password)
        {
            
            try
            {
                // A null or empty user gives a connection with integrated Windows authentication;
                // otherwise the SQL login and password are used.
                var serverCon = !string.IsNullOrEmpty(user) ? new ServerConnection(serverName, user, password) : new ServerConnection(serverName);
                Database deletedDB = new Database(new Server(serverCon), databaseName);
                // Refresh loads the existing database's state from the server before its
                // properties are changed.
                deletedDB.Refresh();

                // Single-user access, applied with immediate rollback, disconnects other sessions
                // that would otherwise block Drop.
                deletedDB.UserAccess = DatabaseUserAccess.Single;
                try
                {
                    // A failed Alter is swallowed so that Drop is still attempted. If sessions
                    // remain, Drop throws and the method returns false.
                    deletedDB.Alter(TerminationClause.RollbackTransactionsImmediately);
                }
                catch
                {
                    // ignored
                }

                deletedDB.Drop();
                return true;
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Error: database drop, {0}\\{1}", serverName, databaseName), ex);
                log.Debug(ex);
            }
            return false;
        }
        /// <summary>
        /// Call specialized changes
        /// </summary>
        public static void  Prizpusobeni3614(string server, string DB, string userId, string password)
        {
            // Widens the Data columns of two archive tables and the DataI column to
            // varbinary(max), and makes DeviceNo an int. Each change is applied without first
            // checking the column's current type.
            var dB = SmoHelper.getDatabase(server,DB, userId, password);

            // A null database, or a missing table or column, is skipped silently through the
            // checks in ChangeColumnType.
            if (dB == null) return;
            ChangeColumnType(dB.Tables["SmpArchivePqOscilogramDB"], "Data", DataType.VarBinaryMax);
            // The table is looked up once and reused for both of its columns.
            var tab = dB.Tables["SmpArchivePqEventTrendArchiveDB"];
            ChangeColumnType(tab, "Data", DataType.VarBinaryMax);
            ChangeColumnType(tab, "DataI", DataType.VarBinaryMax);

            ChangeColumnType(dB.Tables["SmpIdentifyDB"], "DeviceNo", DataType.Int);
       }

        /// <summary>
        /// Returns true only when the extreme column existed and was changed to float. A missing
        /// database, table or column, or a column already of type float, yields false, so repeated
        /// runs alter it at most once.
        /// </summary>
        public static bool  Prizpusobeni4972(string server, string DB, string userId, string password)
        {
            var dB = SmoHelper.getDatabase(server, DB, userId, password);
            if (dB == null) return false;
            var tab = dB.Tables["SmpArchivePQEventDB"];
            if (tab == null) return false;
            var col = tab.Columns["extreme"];
            if (col == null) return false;
            
            if (col.DataType.SqlDataType != SqlDataType.Float)
            {
                col.DataType = DataType.Float;
                col.Alter();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Change Datatype of table  column
        /// </summary>
        /// <param name="table"></param>
        /// <param name="column"></param>
        /// <param name="type"></param>
        public static void ChangeColumnType(Table table, string column, DataType type)
        {
            // A null table covers a lookup by name that found nothing. Alter sends the new type to
            // the server at once, without comparing it to the current type as Prizpusobeni4972
            // does.
            if (table == null || column == null) return;
            var col = table.Columns[column];
            if (col == null) return;
            col.DataType = type;
            col.Alter();
        }


        #endregion
   } // class RetisDAL


} // namespace ENVIS.DAL
