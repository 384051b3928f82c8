/*
 * Static helpers built on SQL Server Management Objects, the Windows registry, the service
 * controller and the Windows credential store. Server lists merge SMO network enumeration with the
 * registry's InstalledInstances values. Databases, roles and tables are read through Server
 * objects made by the private getServer, which chooses integrated or SQL authentication depending
 * on whether a user name is given. Many lookups catch exceptions, log them and return null, false,
 * or an empty or partial result. DatabaseAllPermission, DatabeseExistThrow, IsServer64Bit,
 * RestartService, StartService and StartServiceAdmin let exceptions reach the caller. The service
 * methods poll a ServiceController until a state is reached or a timeout in seconds passes.
 */
using Meziantou.Framework.Win32;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Text;

namespace QUADETOR.SMO
{
    public static class SmoHelper
    {
        public static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SmoHelper));

 

        /// <summary>
        /// fastLocal skips the SMO network enumeration and uses only the registry. onlyLocal is
        /// passed to EnumAvailableSqlServers. Names are merged without duplicates, SMO names first.
        /// An exception stops the gathering, is logged, and the names found so far are returned.
        /// </summary>
        public static List<string> getServerEnumeration(bool fastLocal, bool onlyLocal)
        {
            List<string> SQLServerList = new List<string>();

            try
            {
                if (!fastLocal)
                {
                    DataTable t = SmoApplication.EnumAvailableSqlServers(onlyLocal);


                    foreach (DataRow dataRow in t.Rows)
                    {
                        try
                        {
                            // The as-cast skips rows whose name is not a string, such as DBNull. A
                            // row that throws is logged and the other rows are still processed.
                            string val = dataRow["name"] as string;
                            if (val != null && !SQLServerList.Contains(val))
                                SQLServerList.Add(val);
                        }
                        catch (Exception ex)
                        {
                            log.Error(ex);
                        }

                    }
                }

                // Both the native registry view and the 32-bit Wow6432Node view are read, so
                // instances of either bitness are listed.
                addByReg("SOFTWARE\\Microsoft\\Microsoft SQL Server", ref SQLServerList);
                addByReg("SOFTWARE\\Wow6432Node\\Microsoft\\Microsoft SQL Server", ref SQLServerList);
            }
            catch (Exception e)
            {
                log.Error(e);
            }

            return SQLServerList;
        }

        /// <summary>
        /// Values is passed by ref but is only added to, never replaced. A missing key returns
        /// silently. A value that is not a string array makes the cast throw into the caller's
        /// catch.
        /// </summary>
        private static void addByReg(string reg, ref List<string> Values)
        {
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(reg);

            if (rk == null)
                return;

            string[] instances = ((string[])rk.GetValue("InstalledInstances"));

            if (instances == null || instances.Length == 0)
            {
                log.Debug(
                    string.Format("Registry key '{0}' is empty or does not exist.", reg));
                return;
            }


            foreach (string instance in instances)
            {
                string fullName = "";
                // The default instance is reached by the bare machine name. A named instance gets
                // machine\instance: for example, SQLEXPRESS on PC1 gives PC1\SQLEXPRESS.
                if (instance == "MSSQLSERVER")
                {
                    fullName = Environment.MachineName;
                }
                else
                {
                    fullName = Environment.MachineName + "\\" + instance;
                }
                if (!Values.Contains(fullName))
                    Values.Add(fullName);
            }

        }


        /// <summary>
        /// Returns user databases that are accessible and updatable, skipping system databases and
        /// any name containing ReportServer. When Info logging is on, the same filter runs while
        /// also noting why databases were left out or which roles they lack, and these notes are
        /// logged once at the end. A connection failure is logged and gives an empty or partial
        /// list.
        /// </summary>
        public static List<string> getDatabaseEnumeration(string serverInstance, string userName, string password)
        {
            // Stays null until a note is added. That null check decides whether anything is
            // logged.
            string missingRolse = null;
            List<string> dbList = new List<string>();
            try
            {
                Server svr = SmoHelper.getServer(serverInstance, userName, password);

                if (log.IsInfoEnabled)
                {
                    foreach (Database dBase in svr.Databases)
                    {
                        if (!dBase.IsSystemObject && !dBase.Name.Contains("ReportServer"))
                        {
                            if (!dBase.IsAccessible)
                                missingRolse += string.Format("Db:{0} not accessible, ", dBase.Name);
                            else if (!dBase.IsUpdateable)
                                missingRolse += string.Format("Db:{0} not updatable, ", dBase.Name);
                            else
                            {
                                dbList.Add(dBase.Name);
                                // A database lacking a role is still listed. Only the first
                                // missing role among datareader, datawriter and ddladmin is noted.
                                // db_owner members are not checked further, because that role
                                // covers the other three.
                                if (!dBase.IsMember("db_owner"))
                                {
                                    if (!dBase.IsMember("db_datareader"))
                                        missingRolse += string.Format("Db:{0} not datareader, ", dBase.Name);
                                    else if (!dBase.IsMember("db_datawriter"))
                                        missingRolse += string.Format("Db:{0} not datawriter, ", dBase.Name);
                                    else if (!dBase.IsMember("db_ddladmin"))
                                        missingRolse += string.Format("Db:{0} not ddladmin, ", dBase.Name);
                                }
                            }
                        }
                    }
                }
                else
                {
                    //Cycle through the Databases collection and return a list of database names 
                    foreach (Database dBase in svr.Databases)
                    {
                        if (!dBase.IsSystemObject && !dBase.Name.Contains("ReportServer") &&
                            dBase.IsAccessible && dBase.IsUpdateable)
                        {
                            dbList.Add(dBase.Name);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }

            if (missingRolse != null)
                log.Info(string.Format("getdatabaseEnumeration({1}, {0}, xxxx): ", userName, serverInstance) + missingRolse);
            return dbList;
        }

        public static bool CanCreateDB(string serverInstance, string userName, string password)
        {
            return HaveRole(serverInstance, userName, password, FixedServerRoles.DBCreator);
        }
        /// <summary>
        /// FixedServerRoles is a flags enum, so the AND keeps only the requested bits the login
        /// holds. A nonzero result means at least one of them is present. An empty instance name or
        /// any error gives false, and the error is logged only at Debug.
        /// </summary>
        public static bool HaveRole(string serverInstance, string userName, string password , FixedServerRoles role)
        {
            try
            {
                if (String.IsNullOrEmpty(serverInstance))
                    return false;
                Server svr = SmoHelper.getServer(serverInstance, userName, password);

                if (svr == null)
                    return false;

                FixedServerRoles fsr = svr.ConnectionContext.FixedServerRoles;

                return (fsr &role) != 0;
            }
            catch (Exception ex)
            {
                log.Debug(ex);
            }
            return false;
        }

        /// <summary>
        /// Builds the server's properties as text, one per line, with no trailing newline. Lines
        /// are appended in order, so a failure part way returns the lines gathered so far.
        /// ExecutionFailureException is logged at Info and other errors at Error.
        /// </summary>
        public static string getServerInfo(string serverInstance, string user, string password)
        {
            string info = "";
            try
            {
                Server srv = getServer(serverInstance, user, password);

                
                string lf = Environment.NewLine;

                info += "Name: " + srv.Name + lf;
                info += "Version: " + srv.Version.ToString() + lf;
                info += "Product: " + srv.Product + lf;
                info += "ProductLevel: " + srv.ProductLevel + lf;
                info += "Platform: " + srv.Platform + lf;
                info += "Edition: " + srv.Edition + lf;
                info += "OS Version: " + srv.OSVersion + lf;
                info += "Physical memory: " + srv.PhysicalMemory.ToString();
  

            }
            catch (Microsoft.SqlServer.Management.Common.ExecutionFailureException e)
            {
                log.Info(String.Format("Cannot get detailed information for {0}.", serverInstance));
                log.Debug(e);
                return info;
            }
            catch (Exception e)
            {
                log.Error(e);
            }
            return info;
        }

        /// <summary>
        /// Accepts any object. Anything other than a SqlConnection logs an invalid-object line
        /// instead. Failures of the version query are added to the text as an Error line. Failures
        /// elsewhere, such as reading ServerVersion on an unusable connection, go to the outer
        /// catch and nothing is written.
        /// </summary>
        public static void LogServerDBInfo(object connection)
        {
            try
            {
                string strInfo;
                if (connection is Microsoft.Data.SqlClient.SqlConnection sqlConn)
                {
                    StringBuilder sb = new StringBuilder("DB Info:");

             
                    
                    sb.AppendLine();
                    sb.Append("Server: ");
                    sb.AppendLine(sqlConn.DataSource);
                    sb.Append("Database: ");
                    sb.AppendLine(sqlConn.Database);
                    sb.Append("Version: ");
                    sb.AppendLine(sqlConn.ServerVersion);
                    sb.Append("PacketSize: ");
                    sb.AppendLine(sqlConn.PacketSize.ToString());

                    try
                    {
                        // One row with two columns: the @@VERSION text, and physical memory
                        // converted from kilobytes to megabytes by integer division, so 16777216
                        // KB gives 16384.
                        using (Microsoft.Data.SqlClient.SqlCommand sqlCommand = new Microsoft.Data.SqlClient.SqlCommand("SELECT @@VERSION,(SELECT physical_memory_kb/1024 FROM sys.dm_os_sys_info);", sqlConn))
                        {
                            using (Microsoft.Data.SqlClient.SqlDataReader sqlReader = sqlCommand.ExecuteReader())
                            {
                                if (sqlReader.Read())
                                {
                                    if (sqlReader[0] is string message)
                                    {
                                        // Tabs and carriage returns are removed so the text splits
                                        // cleanly on newlines. The first line is split at its
                                        // first '(' and spaces are removed from the part after it,
                                        // so "Name X (A B)" becomes "Name X (AB)", followed by a
                                        // comma and the second line. The fourth line, when
                                        // present, is reported as Edition.
                                        String[] msgLines = message.Replace("\t", "").Replace("\r", "").Split('\n');
                                        int length = msgLines.Length;

                                        sb.Append("Product: ");
                                        if (length > 1)
                                        {
                                            string[] names = msgLines[0].Split(new char[] { '(' }, 2);
                                            sb.Append(names[0]);
                                            sb.Append('(');
                                            sb.Append(names[1].Replace(" ", ""));
                                            sb.Append(", ");
                                            sb.AppendLine(msgLines[1]);


                                            if (length > 3)
                                            {
                                                sb.Append("Edition: ");
                                                sb.AppendLine(msgLines[3]);
                                            }
                                        }
                                        else
                                            sb.AppendLine(msgLines[0]);
                                    }


                                    object physicalMem = sqlReader[1];
                                    if (physicalMem != null)
                                    {
                                        sb.Append("Physical memory: ");
                                        sb.Append(physicalMem);
                                        sb.AppendLine("MB");
                                    }

                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        sb.Append("Error: ");
                        sb.AppendLine(ex.Message);
                    }

                    strInfo = sb.ToString();

                }
                else
                {
                    strInfo = "Server Info: Invalid object";
                }
                
                // Written at Fatal, the highest log4net level, so it passes any threshold that is
                // not off.
                log.Fatal(strInfo);
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }


        /// <summary>
        /// True for any Platform text containing 64. The private getServer is used and nothing is
        /// caught, so connection errors throw to the caller.
        /// </summary>
        public static bool IsServer64Bit(string serverInstance, string user, string password)
        {
            return (getServer(serverInstance, user, password).Platform.Contains("64"));
        }

        public static DbInformation getDbInformation(string serverName, string databaseName, string userName, string password)
        {
            try
            {
                Database db = getDatabase(serverName, databaseName, userName, password);

                // db.Parent is the owning Server. An unknown database makes getDatabase return
                // null, db.Parent then throws, and the method returns null after a Debug log.
                return new DbInformation(db.Parent, db);
            }
            catch (Exception e)
            {
                log.Debug(e);
            }
            return null;
        }

        public static Server getServer(string serverName)
        {
            Server srv = new Server(serverName);

            // Integrated-authentication variant. It returns null unless SMO reports the server
            // object as Existing, and nothing is caught.
            return (srv.Information.State == SqlSmoState.Existing) ? srv : null;
        }
        public static string getServerPath(string serverName)
        {
            Server srv = new Server(serverName);

            return (srv.Information.State == SqlSmoState.Existing) ? srv.RootDirectory : null;
        }

        /// <summary>
        /// Integrated authentication. The Databases indexer gives null for an unknown name, and
        /// exceptions are logged at Debug and give null.
        /// </summary>
        public static Microsoft.SqlServer.Management.Smo.Database getDatabase(string serverName, string databaseName)
        {
            try
            {
                Server srv = new Server(serverName);

                if (srv == null)
                    return null;

                return srv.Databases[databaseName];
            }
            catch (Exception e)
            {
                log.Debug("Can't Get Database", e);
            }
            return null;
        }

        /// <summary>
        /// Reads eight permission flags of the connecting login on one database in a single tuple.
        /// Nothing is caught: connection errors throw, and an unknown database name leaves db null,
        /// so the next line throws.
        /// </summary>
        public static (bool isAccessible, bool isUpdateable, bool isDbOwner, bool isDbDdlAdmin, bool isDbDatareader, bool isDbDatawriter, bool isDbDenyDatareader, bool isDbDenyDatawriter)
        DatabaseAllPermission(string serverName, string databaseName, string userName, string password)
        {
            var db = getServer(serverName, userName, password).Databases[databaseName];
            return (db.IsAccessible, db.IsUpdateable, db.IsDbOwner, db.IsDbDdlAdmin, db.IsDbDatareader, db.IsDbDatawriter, db.IsDbDenyDatareader, db.IsDbDenyDatawriter);

        }

        public static Microsoft.SqlServer.Management.Smo.Database getDatabase(string serverName, string databaseName, string userName, string password)
        {
            try
            {
                Server srv = getServer(serverName, userName, password);


                if (srv == null)
                    return null;

                return srv.Databases[databaseName];
            }
            catch (Exception e)
            {
                log.Debug("Can't Get Database", e);
            }
            return null;
        }

        /// <summary>
        /// Unlike DatabeseExist, connection errors propagate. Callers can therefore tell a missing
        /// database apart from an unreachable server.
        /// </summary>
        public static bool DatabeseExistThrow(string serverName, string databaseName, string userName, string password)
        {
            Server srv = getServer(serverName, userName, password);

            if (srv == null)
                return false;

            return srv.Databases[databaseName] != null;
        }

        public static bool DatabeseExist(string serverName, string databaseName, string userName, string password)
        {
            return getDatabase(serverName, databaseName, userName, password) != null;
        }
        /// <summary>
        /// A null or empty userName selects Windows integrated authentication and ignores password.
        /// Otherwise a SQL login is used. Each call builds a new Server.
        /// </summary>
        private static Microsoft.SqlServer.Management.Smo.Server getServer(string serverName, string userName, string password)
        {
            ServerConnection connection;

            if (String.IsNullOrEmpty(userName))
            {
                connection = new ServerConnection(serverName);
            }
            else
            {
                connection = new ServerConnection(serverName, userName, password);
            }


            return new Microsoft.SqlServer.Management.Smo.Server(connection);
        }

        /// <summary>
        /// Treats the segment between the last two dots of fullSpName as the procedure name and
        /// looks it up in schema dbo, so "A.B.C" checks dbo.B. Fewer than two dots, or a last dot
        /// at index 1, gives false. A missing procedure is logged at Info and an exception at
        /// Error, and both give false.
        /// </summary>
        public static bool isStoredProcedurePresent(Database db, string fullSpName)
        {
            try
            {
                int pos_1 = fullSpName.LastIndexOf('.');
                if (pos_1 == -1 || pos_1 == 1)
                    return false;
                int pos_2 = fullSpName.LastIndexOf('.', pos_1 - 1);

                if (pos_2 == -1)
                    return false;

                pos_2++; // skip the dot
                string spName = fullSpName.Substring(pos_2, pos_1 - pos_2);

                if (db.StoredProcedures[spName, "dbo"] != null)
                    return true;

                log.Info("Missing [dbo].[" + spName + "] in " + db.Parent.Name +"\\\\" + db.Name);
            }
            catch (Exception e)
            {
                log.Error(
                    String.Format("Unhandled exception while testing SP in database: {0}", e.Message));
                log.Debug(e);
            }
            return false;
        }

        /// <summary>
        /// Names come back in the collection's order. A null database gives null, not an empty
        /// array.
        /// </summary>
        public static string[] getTables(Database db)
        {
            if (db == null)
            {
                return null;
            }

            TableCollection dbSMO = db.Tables;
            string[] tables = new string[dbSMO.Count];
            for (int i = 0; i < tables.Length; i++)
            {
                tables[i] = dbSMO[i].Name;
            }

            return tables;
        }

        public static string[] getTables(string server, string DB , string userId, string password)
        {
            // A database that getDatabase cannot find or reach passes null on, so the result is
            // null.
            return getTables(getDatabase(server, DB, userId, password));
        }

        /// <summary>
        /// Starts only a local instance's Windows service and does not wait for it to run. A prefix
        /// before the backslash must equal the machine name exactly, case included, or the call is
        /// treated as remote and skipped. A single name other than the machine name is taken as an
        /// instance name, so "SQL1" gives MSSQL$SQL1. The finally block logs the elapsed time, even
        /// when Server is null.
        /// </summary>
        public static void StartServer(string Server)
        {
            Stopwatch s = new Stopwatch();
            s.Start();

            string SQLService = "N/A";
            try
            {
                if (Server == null)
                    return;



                string[] parts = Server.Split('\\');

                string machineName = Environment.MachineName;

                if (parts.Length > 1 && parts[0] != machineName)
                {
                    log.Debug("Start Server on remote machine is not supported");
                    return;
                }

                // Builds a named-instance service name, e.g. "HOST\SQL1" gives MSSQL$SQL1. The bare
                // machine name means the default instance, whose service is MSSQLSERVER.
                SQLService = (parts.Length == 1 && string.Equals(parts[0], machineName, StringComparison.OrdinalIgnoreCase)) ? "MSSQLSERVER" : "MSSQL$" + parts[parts.Length - 1];

                ServiceController service = new ServiceController(SQLService, machineName);
                ServiceControllerStatus currentServiceStatus = service.Status;

                // A service that is running or already starting counts as done, so Start is not
                // called on a service that would reject it.
                if (currentServiceStatus == ServiceControllerStatus.Running || currentServiceStatus == ServiceControllerStatus.StartPending)
                    return;


                service.Start();
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Can't start SQLServer({0}):{1}", s.Elapsed.ToString(), SQLService), ex);
            }
            finally
            {
                s.Stop();
                log.Debug("StartServer " + s.Elapsed.ToString());
            }
        }


        /// <summary>
        /// timeout is in seconds and bounds the whole restart, measured from entry rather than per
        /// phase. The loops poll with Refresh and no pause. First any pending transition is waited
        /// out, then the service is stopped unless already stopped, then started. True is returned
        /// only once it reports Running. A timeout returns false and can leave the service stopped.
        /// A null Machine means the local computer.
        /// </summary>
        public static bool RestartService(string service, string Machine, int timeout)
        {
            DateTime startTime = DateTime.Now;

            ServiceController sc = Machine == null ? new ServiceController(service) : new ServiceController(service, Machine);

            while (sc.Status == ServiceControllerStatus.StartPending || sc.Status == ServiceControllerStatus.StopPending || sc.Status == ServiceControllerStatus.PausePending || sc.Status == ServiceControllerStatus.ContinuePending)
            {
                if ((DateTime.Now - startTime).TotalSeconds > timeout)
                    return false;
                sc.Refresh();
            }

            // A paused service is stopped here too, because only Stopped skips Stop.
            if (sc.Status != ServiceControllerStatus.Stopped)
                sc.Stop();

            sc.Refresh();

            while (sc.Status == ServiceControllerStatus.StopPending)
            {
                if ((DateTime.Now - startTime).TotalSeconds > timeout)
                    return false;
                sc.Refresh();
            }

            sc.Start();

            while (sc.Status != ServiceControllerStatus.Running)
            {
                if ((DateTime.Now - startTime).TotalSeconds > timeout)
                    return false;
                sc.Refresh();
            }

            return true;
        }

        /// <summary>
        /// isRunning reports only the state at entry, so it is false when the service had to be
        /// started, even if the method returns true. A paused service is continued and a stopped
        /// one started. One deadline, in seconds from entry, covers all the waits.
        /// </summary>
        public static bool StartService(string service, int timeout, out bool isRunning)
        {
            ServiceController sc = new ServiceController(service);
            isRunning = (sc.Status == ServiceControllerStatus.Running);

            DateTime startTime = DateTime.Now;

            if (isRunning)
                return true;

            while (sc.Status == ServiceControllerStatus.StartPending || sc.Status == ServiceControllerStatus.StopPending || sc.Status == ServiceControllerStatus.PausePending || sc.Status == ServiceControllerStatus.ContinuePending)
            {
                if ((DateTime.Now - startTime).TotalSeconds > timeout)
                    return false;
                sc.Refresh();
            }

            if (sc.Status == ServiceControllerStatus.Running)
                return true;

            if (sc.Status == ServiceControllerStatus.Paused)
                sc.Continue();
            else if (sc.Status == ServiceControllerStatus.Stopped)
                sc.Start();

            sc.Refresh();

            while (sc.Status != ServiceControllerStatus.Running)
            {
                if ((DateTime.Now - startTime).TotalSeconds > timeout)
                    return false;
                sc.Refresh();
            }

            return true;

        }
        /// <summary>
        /// Same flow as StartService, except that the start or continue is done by running sc with
        /// the runas verb, so Windows can be asked for elevation. Quotes are stripped from the name
        /// so it stays one quoted argument. The process is not awaited; the service is polled until
        /// it runs or the timeout passes.
        /// </summary>
        public static bool StartServiceAdmin(string service, int timeout)
        {
            DateTime startTime = DateTime.Now;
            ServiceController sc = new ServiceController(service);

            if (sc.Status == ServiceControllerStatus.Running)
                return true;

            while (sc.Status == ServiceControllerStatus.StartPending || sc.Status == ServiceControllerStatus.StopPending || sc.Status == ServiceControllerStatus.PausePending || sc.Status == ServiceControllerStatus.ContinuePending)
            {
                if ((DateTime.Now - startTime).TotalSeconds > timeout)
                    return false;
                sc.Refresh();
            }

            if (sc.Status == ServiceControllerStatus.Running)
                return true;

            if (sc.Status == ServiceControllerStatus.Paused || sc.Status == ServiceControllerStatus.Stopped)
            {

                string action = sc.Status == ServiceControllerStatus.Paused ? "continue" : "start";

                ProcessStartInfo startInfo =
                    new ProcessStartInfo("sc")
                    {
                        Verb = "runas",
                        Arguments = action + " \"" + service.Replace("\"", "") + "\"",
                        WindowStyle = ProcessWindowStyle.Hidden
                    };

                var process = new Process() { StartInfo = startInfo };
                process.Start();
            }

            sc.Refresh();

            while (sc.Status != ServiceControllerStatus.Running)
            {
                if ((DateTime.Now - startTime).TotalSeconds > timeout)
                    return false;
                sc.Refresh();
            }

            return true;

        }

        public static bool HaveUserPermissionsToDatabase(object dbo, string testUser)
        {
            User u = (dbo as Database).Users[testUser];
            if (u == null)
                return false;

            // The user needs database access and either db_owner or all three of datareader,
            // datawriter and ddladmin.
            return u.HasDBAccess && (u.IsMember("db_owner") || (u.IsMember("db_datawriter") && u.IsMember("db_datareader") && u.IsMember("db_ddladmin")));
        }

        public static string GetNTAuthoritySystemName(object dbo)
        {
            // This CAN work differently on other systems ..
            // SELECT SUSER_SNAME(0x010100000000000512000000)

            try
            {

                Database db = dbo as Database;
                // Asks the server for the login name of a fixed SID and returns the first cell. A
                // NULL cell comes back as null. Any exception is logged and the literal NT
                // AUTHORITY\SYSTEM is returned.
                DataSet ds = db.ExecuteWithResults("SELECT SUSER_SNAME(0x010100000000000512000000)");
                return ds.Tables[0].Rows[0].ItemArray[0] as string;
            }
            catch (Exception e)
            {
                log.Error("Error in GetNTAuthoritysystemName", e);
            }

            return "NT AUTHORITY\\SYSTEM";
        }

        /// <summary>
        /// Creates the database user when it is missing, then adds it to db_owner either way. That
        /// role is enough for HaveUserPermissionsToDatabase to return true. Nothing is caught.
        /// </summary>
        public static void SetUserPermissionsToDatabase(object dbo, string testUser)
        {
            Database db = dbo as Database;



            User u = db.Users[testUser];

            if (u == null)
            {
                u = new User(db, testUser);

                u.Create();
            }

            u.AddToRole("db_owner");

        }

        public static object getDatabaseO(string serverName, string databaseName, string userName, string password)
        {
            // Same result as getDatabase, returned as object to match the object parameters of the
            // methods above.
            return getDatabase(serverName, databaseName, userName, password);
        }

        public static string[] ReadUsersFromKredenc(string filter)
        {
            try
            {
                // Keeps the credentials whose entry name is this prefix followed by exactly the
                // user name. With filter "A" the prefix is "ENVISA%", 7 characters, so an entry
                // "ENVISA%bob" with user "bob" is kept. Names are sorted, and any failure returns
                // null.
                filter = "ENVIS" + filter + "%";
                int l = filter.Length;
                return CredentialManager
                    .EnumerateCredentials(filter + "*")
                    .Where(a => a.UserName == a.ApplicationName.Remove(0, l))
                    .OrderBy(a => a.UserName)
                    .Select(a => a.UserName)
                    .ToArray();
            }
            catch
            {
                return null;
            }
        }


    }


}
