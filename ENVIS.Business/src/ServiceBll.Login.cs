/*
 * Opens a SQL Server session for the application and runs it through a chain of checks before it
 * counts as usable: single-user mode, permissions, tables, two version checks, database options,
 * service permissions, filestream support and schema adjustments. A false result from any step
 * stops the chain. The ShowError callback both reports problems and asks the caller to confirm or
 * to fill in a mutable TupleC, which carries user name, password and the last error message
 * between prompts. After the database checks, an application user is resolved either by an LDAP
 * bind to Active Directory or by matching a PBKDF2 password hash in dbo.ENVUser, and the first
 * user is created when that table is empty. A NoTable flag passed by reference between the login
 * helpers makes the next call create the user tables after a missing-table error.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using ENVIS.Model;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Exceptions;
using System.Data;
using System.Threading;
using System.Globalization;
using System.Text;
using System.Diagnostics;
using System.Linq;
using QUADETOR.Types;
using System.Security.Cryptography;
using QUADETOR.Lib;
using Microsoft.Data.SqlClient;
using QUADETOR.SMO;
using System.Net;
using Microsoft.Win32;
using System.Security.Principal;
using System.DirectoryServices.Protocols;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        /// <summary>
        /// Returns true only when every step passes. A false check, a declined prompt or an
        /// exception yields false, and exceptions are logged and reported as DBError.Unexpected.
        /// userID stays Guid.Empty unless a login step runs. eUser and ePsw are read and written: a
        /// null eUser takes the SQL credentials, a name with a null password is filled from Windows
        /// Credential Manager, and after a prompt they hold the login the user chose.
        /// </summary>
        public bool TestAndConnect(Session s, string server, string database, string user, string password, ShowError showWarning, bool testNTSPerms, bool ENVISUsers, bool selectENVISUser, out Guid userID, ref string eUser, ref string ePsw)
        {
            // stopWatch times the whole call and stepWatch times each step; sw gathers one text
            // line per step for the final debug log.
            var stopWatch = new Stopwatch();
            var stepWatch = new Stopwatch();
            stopWatch.Start();
            stepWatch.Start();
            var sw = new StringBuilder();

            // Set before the try so the out parameter is assigned on every early return and on the
            // exception path.
            userID = Guid.Empty;

            try
            {
                if (s == null)
                    return false;
                if (!CheckSingleUser(showWarning, s))
                    return false;

                string connType;
                // connType is produced here and later drives CheckENVISTables and CheckVersionN.
                if (!CheckPermissions(showWarning, server, database, user, password, out connType))
                    return false;

                LogDBInfo(database, user, s);

                // Each step follows the same pattern: stop stepWatch, log that step's time, then
                // restart it. The log therefore shows every step on its own.
                stepWatch.Stop();
                sw.AppendLine("DatabaseAllPermission in " + stepWatch.Elapsed);
                stepWatch.Reset();
                stepWatch.Start();


                // Credentials are only offered for saving when a SQL login name was given; with a
                // null user nothing is saved at this point.
                if (user != null) {
                    //Uklada sa Kredenc
                    showWarning(DBError.SaveKredenc, new TupleC<string, string, string, string, string>(user, password, null, server, null));
                }

                //checking tables
                var tables = GetTables(s);
                // A database with no user tables at all counts as new. newDb later skips the
                // CheckDB confirmation and is passed to CheckVersionN and DBAdjustmentN.
                var newDb = tables.Count == 0;

                if (!CheckENVISTables(tables, connType, s, showWarning))
                    return false;

                stepWatch.Stop();
                sw.AppendLine("CheckENVISTables in " + stepWatch.Elapsed);
                stepWatch.Reset();
                stepWatch.Start();

                //checking version N
                Version dbVersionN;
                if (!CheckVersionN(s, showWarning, newDb, out dbVersionN, connType))
                    return false;

                stepWatch.Stop();
                sw.AppendLine("CheckVersionN in " + stepWatch.Elapsed);
                stepWatch.Reset();
                stepWatch.Start();


                //checking version
                Version dbVersion; int lastChanged;
                // CheckVersion appends its own timings to sw. lastChanged comes out of this call,
                // may be updated by DBAdjustmentChk, and is then fed to DBAdjustmentN.
                if (!CheckVersion(s, showWarning, server, database, user, password, out dbVersion, out lastChanged, sw))
                    return false;
                stepWatch.Stop();
                sw.AppendLine("CheckVersion in " + stepWatch.Elapsed);
                stepWatch.Reset();
                stepWatch.Start();

                // SetDBParams logs and swallows its own errors, so a failed option change never
                // stops the connection.
                SetDBParams(s, database);

                stepWatch.Stop();
                sw.AppendLine("Set database setting in " + stepWatch.Elapsed);
                stepWatch.Reset();
                stepWatch.Start();

                //setting service account permissions
                if (testNTSPerms && String.IsNullOrEmpty(user))
                {
                    var dbO = SmoHelper.getDatabaseO(server, database, user, password);
                    CheckAndSetServicePerms(dbO, showWarning);

                    stepWatch.Stop();
                    sw.AppendLine("CheckAndSetServicePerms in" + stepWatch.Elapsed);
                    stepWatch.Reset();
                    stepWatch.Start();
                }

                //set and check Filestream
                bool isDataCol;
                // isDataCol decided here is passed to every later user-table operation: login,
                // user creation and both adjustment steps.
                if (!CheckFileStreamSupport(s, showWarning, server, database, user, password, sw, out isDataCol))
                    return false;

                stepWatch.Stop();
                sw.AppendLine("CheckFileStreamSupport in " + stepWatch.Elapsed);
                stepWatch.Reset();
                stepWatch.Start();
                // A null dbVersion from CheckVersion skips both this pre-check and the later
                // DBAdjustmentChk.
                if (dbVersion != null)
                {
                    if (!DBAdjustmentPreChk(s, showWarning, server, database, user, password, dbVersion))
                        return false;

                    stepWatch.Stop();
                    sw.AppendLine("DBAdjustmentPreChk in " + stepWatch.Elapsed);
                    stepWatch.Reset();
                    stepWatch.Start();
                }

                // Both results are computed before the test, so both checks always run. If either
                // fails, the IsNotInitialized prompt decides whether to go on.
                var ct = CheckTables();
                var tsd = testSqlDatabaseSP(s);
                if (!ct || !tsd)
                {
                    if (!showWarning(DBError.IsNotInitialized, null))
                        return false;
                }

                stepWatch.Stop();
                sw.AppendLine("CheckTables && testSqlDatabase in " + stepWatch.Elapsed);
                stepWatch.Reset();
                stepWatch.Start();

                // If the caller did not ask for application users but dbo.ENVUser already has
                // rows, the user must accept the NoBeta prompt, and login is then forced on. A
                // failing count, for example when the table is missing, leaves c at 0 and login
                // stays off.
                if (!ENVISUsers) {
                    int c = 0;
                    try { c = (int)s.ExecuteScalar("SELECT COUNT(1) FROM dbo.ENVUser"); } catch { }
                    if (c > 0) {
                        if (!showWarning(DBError.NoBeta, null))
                            return false;
                        ENVISUsers = true;
                    }
                }
                if (ENVISUsers) {
                    // The registry value Setting\AD Enabled equal to 1 selects Active Directory
                    // login; any other value, including the default 0, selects database login.
                    if (RegENVIS.Read("Setting\\AD", "Enabled", 0) == 1) {
                        if (eUser == null) {
                            eUser = user;
                            ePsw = password;
                        }
                        else if (ePsw == null) {
                            // A missing stored credential becomes an empty password. The AD bind
                            // refuses an empty password, so the user is then prompted.
                            var cred = Meziantou.Framework.Win32.CredentialManager.ReadCredential("ENVIS_AD%" + eUser);
                            if (cred == null)
                                ePsw = "";
                            else
                                ePsw = cred.Password ?? "";
                        }
                        if (!ADLogin(server, database, ref eUser, ref ePsw, selectENVISUser, showWarning, s, isDataCol, out userID, sw, stepWatch))
                            return false;
                    }
                    else { 
                        if (eUser == null)
                        {
                            eUser = user;
                            ePsw = password;
                        }
                        else if (ePsw == null)
                        {
                            // Stored passwords are keyed per server and database, for example
                            // server "srv", database "db" and user "user1" give
                            // "ENVIS%srv\db%user1".
                            var cred = Meziantou.Framework.Win32.CredentialManager.ReadCredential("ENVIS%" + server + "\\" + database + "%" + eUser);
                            if (cred == null)
                                ePsw = "";
                            else
                                ePsw = cred.Password ?? "";
                        }
                        if (!DBLogin(server, database, ref eUser, ref ePsw, selectENVISUser, showWarning, s, isDataCol, out userID, sw, stepWatch))
                            return false;
                    }
                }

                // Runs after login, so a declined login prompt means no adjustment is attempted.
                if (dbVersion != null)
                {
                    if (!DBAdjustmentChk(s, showWarning, server, database, user, password, isDataCol, dbVersion, sw, ref lastChanged))
                        return false;
                    stepWatch.Stop();
                    sw.AppendLine("DBAdjustmentChk in " + stepWatch.Elapsed);
                    stepWatch.Reset();
                    stepWatch.Start();
                }

                if (dbVersionN != null)
                {
                    // Only an existing database needs the CheckDB confirmation; a new one goes
                    // straight to DBAdjustmentN. DBAdjustmentN receives userID, which is
                    // Guid.Empty when no login step ran.
                    if (!newDb && !showWarning(DBError.CheckDB, null))
                        return false;
                    stepWatch.Stop();
                    sw.AppendLine("CheckDB in " + stepWatch.Elapsed);
                    stepWatch.Reset();
                    stepWatch.Start();

                    if (!DBAdjustmentN(dbVersionN, lastChanged, newDb, isDataCol, userID, s, sw))
                        return false;
                    stepWatch.Stop();
                    sw.AppendLine("DBAdjustmentChkN in " + stepWatch.Elapsed);
                    stepWatch.Reset();
                    stepWatch.Start();
                }

                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                showWarning(DBError.Unexpected, ex);
                return false;
            }
            finally {
                // The finally block also runs on early returns and exceptions. The total time is
                // therefore inserted as the first line, e.g. " in 00:00:01.2000000", and the whole
                // step log is written even for a failed attempt.
                stopWatch.Stop();
                stepWatch.Stop();
                sw.Insert(0, " in " + stopWatch.Elapsed + "\r\n");
                log.Debug(sw.ToString());
            }
        }

        /// <summary>
        /// Writes diagnostics about the database, the schemas and the current Windows account to
        /// the log. Any error is logged and swallowed, so diagnostics never stop the connection.
        /// </summary>
        private void LogDBInfo(string db, string user, Session s)
        {
            try
            {
                var q = s.ExecuteQueryWithMetadata("SELECT Schema_Name();SELECT * FROM sys.schemas;");
                // The indexes used are 1 for the current schema name row, 2 for rows whose first
                // value is joined as the header list, and 3 for the rows of sys.schemas.
                var msg = $"Database: {db}\r\nUser: {user}\r\nUSER SCHEMA: {q.ResultSet[1].Rows[0].Values[0]}\r\nSCHEMAS:\r\n" + string.Join(", ", q.ResultSet[2].Rows.Select(a => a.Values[0])) + "\r\n"
                    + string.Join("\r\n", q.ResultSet[3].Rows.Select(r => string.Join(", ", r.Values)));
                log.Fatal(msg);

                var windowsUser = WindowsIdentity.GetCurrent();

                var currentWindowsPrincipal = new WindowsPrincipal(windowsUser);
                // Reports whether the process runs with the Administrator role, next to the
                // identity flags, to explain permission failures.
                bool isAdminProcess = currentWindowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);

                log.Fatal($"Windows User: {windowsUser.Name} ({(isAdminProcess ? "Admin" : "")}{(windowsUser.IsAnonymous ? "Anonym " : "")}{(windowsUser.IsAuthenticated ? "Auth " : "")}{(windowsUser.IsGuest ? "Guest " : "")}{(windowsUser.IsSystem ? "Sys" : "")})");
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        /// <summary>
        /// Maps each user table name (xtype 'U') to the set of owner uid values under which it
        /// exists. A name found under two owners appears once with two uids, and repeated name/uid
        /// pairs collapse in the HashSet. An empty database yields an empty dictionary, which
        /// TestAndConnect treats as a new database.
        /// </summary>
        private Dictionary<string, HashSet<short>> GetTables(Session s)
        {
            var tables = s.ExecuteQuery("SELECT name, uid FROM sysobjects WHERE xtype = 'U'").ResultSet[0].Rows;

            var l = tables.Length;

            var kve = new Dictionary<string, HashSet<short>>();
            for (int i = 0; i < l; i++)
            {
                var vals = tables[i].Values;
                var key = vals[0] as string;
                var val = (short)vals[1];

                HashSet<short> hs;
                if (!kve.TryGetValue(key, out hs))
                {
                    hs = new HashSet<short>();
                    kve.Add(key, hs);
                }
                hs.Add(val);
            }
            return kve;
        }


        /// <summary>
        /// Reads the AD server, port (636 by default) and realm from the registry. A given user is
        /// first tried silently. If that fails, an empty user table leads to the create-first-user
        /// flow, while otherwise the select prompt repeats until a bind and lookup succeed. The
        /// method returns false only when a prompt is declined, and on success writes the chosen
        /// login back.
        /// </summary>
        private bool ADLogin(string server, string database, ref string ENVISUser, ref string ENVISPassword, bool selectENVISUser, ShowError showWarning, Session s, bool isDataCol, out Guid envisId, StringBuilder sb, Stopwatch sw)
        {
            string adServer = RegENVIS.Read(@"Setting\AD", "Server", "");
            int port = RegENVIS.Read(@"Setting\AD", "Port", 636);
            string realm = RegENVIS.Read(@"Setting\AD", "Realm", "");
            var db = server + "\\" + database;

            var NoTable = false;
            envisId = Guid.Empty;
            if (!string.IsNullOrEmpty(ENVISUser))
            {
                envisId = ADLogin(adServer, db, realm, port, ENVISUser, ENVISPassword, s, isDataCol, ref NoTable, out _);
                sw.Stop();
                sb.AppendLine("AD Login in " + sw.Elapsed);
                sw.Reset();
                sw.Start();
            }
            if (envisId == Guid.Empty)
            {
                // When the silent attempt already found the user table missing, counting is
                // skipped and 0 leads to the create path.
                int uc = NoTable ? 0 : GetUserCount(s, isDataCol, ref NoTable);
                sw.Stop();
                sb.AppendLine("Users Count in " + sw.Elapsed);
                sw.Reset();
                sw.Start();
                // Item1 and Item2 carry name and password to and from the prompt, and Item3
                // receives the last error message so the next prompt can show it. Item4 and Item5
                // pass "_AD" and the AD login caption.
                var uInput = new TupleC<string,string,string,string,string>(ENVISUser, ENVISPassword, null, "_AD", global::Resources.GlobalTR.ActiveDirectoryLogin);
                if (uc <= 0)
                {
                    do
                    {
                        // With no users yet, an empty name first needs the SelectUser prompt to
                        // enter the AD account. CreateUser then confirms, and the loop repeats
                        // until AddUser returns an id.
                        if (string.IsNullOrEmpty(uInput.Item1)) {
                            var selected = showWarning(DBError.SelectUser, uInput);
                            sw.Stop();
                            sb.AppendLine("Select AD user form in " + sw.Elapsed);
                            sw.Reset();
                            sw.Start();
                            if (!selected)
                                return false;
                        }
                        var created = showWarning(DBError.CreateUser, uInput);
                        sw.Stop();
                        sb.AppendLine("Create AD user form in " + sw.Elapsed);
                        sw.Reset();
                        sw.Start();
                        if (!created)
                            return false;
                        // A new 32-byte array is stored as the password value. The public ADLogin
                        // looks users up by Login only and never compares this column.
                        envisId = AddUser(uInput.Item1, new byte[32], s, isDataCol, ref NoTable, out uInput.Item3);
                        sw.Stop();
                        sb.AppendLine("Add AD user in " + sw.Elapsed);
                        sw.Reset();
                        sw.Start();
                    } while (envisId == Guid.Empty);
                }
                else
                {
                    do
                    {
                        var selected = showWarning(DBError.SelectUser, uInput);
                        sw.Stop();
                        sb.AppendLine("Select AD user form in " + sw.Elapsed);
                        sw.Reset();
                        sw.Start();
                        if (!selected)
                            return false;

                        // Each retry binds with what the prompt returned. A failure message goes
                        // into Item3 for the next round.
                        envisId = ADLogin(adServer, db, realm, port, uInput.Item1, uInput.Item2, s, isDataCol, ref NoTable, out uInput.Item3);
                        sw.Stop();
                        sb.AppendLine("AD Login in " + sw.Elapsed);
                        sw.Reset();
                        sw.Start();
                    } while (envisId == Guid.Empty);
                }
                // Saving is offered only after a prompt flow succeeded. A silent success leaves
                // the ref parameters unchanged.
                showWarning(DBError.SaveKredenc, uInput);
                ENVISUser = uInput.Item1;
                ENVISPassword = uInput.Item2;
            }
            return true;
        }

        /// <summary>
        /// Authenticates by an LDAP simple bind over SSL to adServer:port as user@realm, with a 10
        /// second timeout and no referral chasing. A rejected bind throws and ends in the general
        /// catch with its message. After a successful bind the user row is looked up and LastLogin
        /// stamped. The method returns Guid.Empty with msg set for an empty password, a deactivated
        /// or unknown login, or any error.
        /// </summary>
        public Guid ADLogin(string adServer, string db, string realm, int port, string ENVISUser, string ENVISPassword, Session s, bool isDataCol, ref bool NoTable, out string msg)
        {
            msg = null;
            try
            {
                using (var connection = new LdapConnection(new LdapDirectoryIdentifier(adServer, port, true, false)))
                {
                    // Checked before binding: an LDAP simple bind with a name and an empty
                    // password can succeed as an unauthenticated bind, which would accept any
                    // name.
                    if (string.IsNullOrEmpty(ENVISPassword))
                    {
                        msg = global::Resources.GlobalTR.BadUserNameOrPassword;
                        return Guid.Empty;
                    }
                    connection.AuthType = AuthType.Basic;
                    connection.Credential = new NetworkCredential(ENVISUser + "@" + realm, ENVISPassword);
                    connection.Timeout = TimeSpan.FromSeconds(10);
                    connection.SessionOptions.ProtocolVersion = 3;
                    connection.SessionOptions.ReferralChasing = ReferralChasingOptions.None;
                    connection.SessionOptions.SecureSocketLayer = true;

                    connection.Bind();
                }
                // A missing table found in an earlier attempt is created here once, and the flag
                // is cleared so later calls do not repeat it.
                if (NoTable)
                {
                    UniDataStoreDB.InitUserGroupsTables(s, isDataCol);
                    NoTable = false;
                }
                SelectedData q = null;
                try
                {
                    // The UPDATE with OUTPUT records the login time and returns Id and Status in
                    // one statement. If it fails for any reason, a SELECT of Id alone is used; it
                    // returns one column, so the status check below is skipped.
                    q = s.ExecuteQuery("UPDATE dbo.ENVUser SET LastLogin=GETUTCDATE() OUTPUT INSERTED.Id,INSERTED.Status WHERE Login = @User", new string[] { "@User" }, new object[] { ENVISUser });
                }
                catch {
                    q = s.ExecuteQuery("SELECT Id FROM dbo.ENVUser WHERE Login = @User", new string[] { "@User" }, new object[] { ENVISUser });
                }
                if (q.ResultSet[0].Rows.Length != 0)
                {
                    var r = q.ResultSet[0].Rows[0];
                    // Status is checked only when present and of type byte. Any non-zero value
                    // blocks the login, e.g. Status 1 gives UserIsDeactiveted and Guid.Empty.
                    var sv = r.Values.Length > 1 ? r.Values[1] : null;
                    if (sv is byte v)
                    {
                        if (v != 0)
                        {
                            msg = global::Resources.GlobalTR.UserIsDeactiveted;
                            return Guid.Empty;
                        }
                    }
                    if (r.Values[0] is Guid i)
                        return i;
                }
                // Reached when no row matched or the first column was not a Guid.
                msg = string.Format(global::Resources.GlobalTR.User0DoesNotExistInDatabase1, ENVISUser, db);
            }
            catch (SchemaCorrectionNeededException ex)
            {
                // Error number 208 is treated as the user table being missing, whether it arrives
                // wrapped by XPO or raw, so the next attempt creates the tables first.
                if ((ex.InnerException as SqlException)?.Number == 208)
                    NoTable = true;
                msg = ex.Message;
            }
            catch (SqlException ex)
            {
                if (ex.Number == 208)
                    NoTable = true;
                msg = ex.Message;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Database login. An empty name defaults to the current Windows account with an empty
        /// password. selectENVISUser skips the silent attempt and goes straight to the prompts. The
        /// create path has no separate select step and stores the PBKDF2 hash of the entered
        /// password.
        /// </summary>
        private bool DBLogin(string server, string database, ref string ENVISUser, ref string ENVISPassword, bool selectENVISUser, ShowError showWarning, Session s, bool isDataCol, out Guid envisId, StringBuilder sb, Stopwatch sw)
        {
            if (string.IsNullOrEmpty(ENVISUser))
            {
                ENVISUser = WindowsIdentity.GetCurrent().Name;
                ENVISPassword = "";
            }
            var NoTable = false;
            if (selectENVISUser) {
                envisId = Guid.Empty;
            }
            else {
                envisId = Login(ENVISUser, ENVISPassword, s, isDataCol, ref NoTable, out _);
                sw.Stop();
                sb.AppendLine("ENVISUser Login in " + sw.Elapsed);
                sw.Reset();
                sw.Start();
            }
            if (envisId == Guid.Empty)
            {
                int uc = NoTable ? 0 : GetUserCount(s, isDataCol, ref NoTable);
                sw.Stop();
                sb.AppendLine("Users Count in " + sw.Elapsed);
                sw.Reset();
                sw.Start();
                // The "np:" prefix is dropped from the credential key, e.g. server "np:srv" and
                // database "db" give "%srv\db".
                if (server.StartsWith("np:"))
                    server = server.Substring(3);
                var uInput = new QUADETOR.Types.TupleC<string, string, string, string, string>(ENVISUser, ENVISPassword, null, "%" + server + "\\" + database, null);
                if (uc <= 0)
                {
                    do
                    {
                        var created = showWarning(DBError.CreateUser, uInput);
                        sw.Stop();
                        sb.AppendLine("Create user form in " + sw.Elapsed);
                        sw.Reset();
                        sw.Start();
                        if (!created)
                            return false;
                        // The password is hashed with the login as salt, so the same pair must be
                        // used by Login to match.
                        envisId = AddUser(uInput.Item1, HashPsw(uInput.Item1, uInput.Item2), s, isDataCol, ref NoTable, out uInput.Item3);
                        sw.Stop();
                        sb.AppendLine("Add user in " + sw.Elapsed);
                        sw.Reset();
                        sw.Start();
                    } while (envisId == Guid.Empty);
                }
                else
                {
                    do
                    {
                        var selected = showWarning(DBError.SelectUser, uInput);
                        sw.Stop();
                        sb.AppendLine("Select user form in " + sw.Elapsed);
                        sw.Reset();
                        sw.Start();
                        if (!selected)
                            return false;

                        envisId = Login(uInput.Item1, uInput.Item2, s, isDataCol, ref NoTable, out uInput.Item3);
                        sw.Stop();
                        sb.AppendLine("ENVISUser Login in " + sw.Elapsed);
                        sw.Reset();
                        sw.Start();
                    } while (envisId == Guid.Empty);
                }
                showWarning(DBError.SaveKredenc, uInput);
                ENVISUser = uInput.Item1;
                ENVISPassword = uInput.Item2;
            }
            return true;
        }

        /// <summary>
        /// Matches both Login and the password hash; the Status check works as in ADLogin. No
        /// matching row gives BadUserNameOrPassword. A missing table sets NoTable for the caller's
        /// next attempt.
        /// </summary>
        public Guid Login(string ENVISUser, string ENVISPassword, Session s, bool isDataCol, ref bool NoTable, out string msg)
        {
            msg = null;
            try {
                if (NoTable) {
                    UniDataStoreDB.InitUserGroupsTables(s, isDataCol);
                    NoTable = false;
                }

                SelectedData q = null;
                var pswH = HashPsw(ENVISUser, ENVISPassword);
                try
                {
                    q = s.ExecuteQuery("UPDATE dbo.ENVUser SET LastLogin=GETUTCDATE() OUTPUT INSERTED.Id,INSERTED.Status WHERE Login = @User and Password = @Psw"
                        , new string[] { "@User", "@Psw" }
                        , new object[] { ENVISUser, pswH });
                } 
                catch
                {
                    q = s.ExecuteQuery(@"SELECT Id FROM dbo.ENVUser WHERE Login = @User and Password = @Psw", new string[] { "@User", "@Psw" }, new object[] { ENVISUser, pswH });
                }
                if (q.ResultSet[0].Rows.Length != 0)
                {
                    var r = q.ResultSet[0].Rows[0];
                    var sv = r.Values.Length > 1 ? r.Values[1] : null;
                    if (sv is byte v)
                    {
                        if (v != 0)
                        {
                            msg = global::Resources.GlobalTR.UserIsDeactiveted;
                            return Guid.Empty;
                        }
                    }
                    if (r.Values[0] is Guid i)
                        return i;
                }
                msg = global::Resources.GlobalTR.BadUserNameOrPassword;
            }
            catch (SchemaCorrectionNeededException ex)
            {
                if ((ex.InnerException as SqlException)?.Number == 208)
                    NoTable = true;
                msg = ex.Message;
            }
            catch (SqlException ex)
            {
                if (ex.Number == 208)
                    NoTable = true;
                msg = ex.Message;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return Guid.Empty;
        }

        /// <summary>
        /// A scalar that is not an int counts as 0. A missing table, signalled by error 208 in
        /// either exception form, sets NoTable and returns 0, so callers take the create path.
        /// Other errors propagate to TestAndConnect's catch.
        /// </summary>
        private int GetUserCount(Session s, bool isDataCol, ref bool NoTable)
        {
            try
            {
                var o = s.ExecuteScalar("SELECT COUNT(1) FROM dbo.ENVUser");
                var c = o is int i ? i : 0;

                return c;
            }
            catch (SchemaCorrectionNeededException ex)
            {
                if ((ex.InnerException as SqlException)?.Number == 208)
                {
                    NoTable = true;
                    return 0;
                }
                throw;
            }
            catch (SqlException ex)
            {
                if (ex.Number == 208)
                {
                    NoTable = true;
                    return 0;
                }
                throw;
            }
        }

        private Guid AddUser(string user, byte[] pswH, Session s, bool isDataCol, ref bool NoTable, out string msg)
        {
            msg = null;
            try
            {
                if (NoTable) {
                    UniDataStoreDB.InitUserGroupsTables(s, isDataCol);
                    NoTable = false;
                }

                var prevCulture = Thread.CurrentThread.CurrentUICulture;

                // Localized permission names, GlobalTR.ViewRoot and whatever BuildPermissionScript
                // reads, are taken from invariant resources while the script is built; the
                // previous culture is restored after.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
                var viewRoot = new Guid("6e3d016e-64c5-4a84-8eac-4bbe0946214b");
                // The viewRoot permission is inserted only if absent. Every other permission from
                // UniDataStore.Permission.All is scripted by BuildPermissionScript, with viewRoot
                // filtered out so it is not scripted twice.
                var perms = $"IF NOT EXISTS (SELECT 1 FROM dbo.ENVPermission WHERE Id='{viewRoot}') INSERT INTO dbo.ENVPermission(Id,Name,Note) VALUES('{viewRoot}','{(global::Resources.GlobalTR.ViewRoot)}',null)\r\n" + 
                    string.Join("\r\n", UniDataStore.Permission.All.Where(a=> a.Id!= viewRoot).Select(a => BuildPermissionScript(a)));

                Thread.CurrentThread.CurrentUICulture = prevCulture;


                object uId = null;
                var roleNames = new List<string>();
                var roleValues = new List<object>();
                try
                {
                    // Ensures the ADMIN role and runs the permission script and the ChangeRoles
                    // script, whose parameters are added to roleNames and roleValues. It creates a
                    // root group named after the login under the Users group, creates the user
                    // with an ADMIN relation to that group, and adds the user to the Admins user
                    // group. In the Default group, Admins get ADMIN and Users get READONLY. The
                    // MERGE statements insert only missing rows.
                    var q = string.Format(@"IF NOT EXISTS (SELECT 1 FROM dbo.ENVRole WHERE Id=@r) INSERT INTO dbo.ENVRole(Id,Name) VALUES(@r, 'ADMIN')
{0}
{1}
DECLARE @g uniqueidentifier = NEWID()
INSERT INTO dbo.ENVGroup(Id,Name) VALUES(@g,@Root)
DECLARE @u uniqueidentifier = NEWID()
INSERT INTO dbo.ENVUser(Id,Login,Password,Root) VALUES(@u,@User,@Psw,@g)
INSERT INTO dbo.ENVUserRelation(GroupId,UserId,RoleId) VALUES(@g,@u,@r)
INSERT INTO dbo.ENVGroup(Id,Name) VALUES('{2}','Users')
INSERT INTO dbo.ENVGroupTree(ParentId,ChildId) VALUES('{3}',@g)

MERGE INTO dbo.ENVUserGroup AS t USING (VALUES ('{4}', 'Admins'),('{5}', 'Users')) AS s(Id, Name) ON t.Id = s.Id WHEN NOT MATCHED THEN INSERT (Id, Name) VALUES (s.Id, s.Name);
INSERT INTO dbo.ENVUserGroupRealation(UserId,GroupId) VALUES(@u,'{6}')
MERGE INTO dbo.ENVGroup AS t USING (VALUES ('{7}', 'Default')) AS s(Id, Name) ON t.Id = s.Id WHEN NOT MATCHED THEN INSERT (Id, Name) VALUES (s.Id, s.Name);
SELECT @rr=Id FROM dbo.ENVRole Where Name='READONLY';
MERGE INTO dbo.ENVUserGroupRole AS t USING (VALUES('{8}','{9}',@r),('{10}','{11}',@rr)) AS s(g,u,r) ON t.GroupId = s.g and t.UserGroupId = s.u and t.RoleId = s.r WHEN NOT MATCHED THEN INSERT (GroupId,UserGroupId,RoleId) VALUES (s.g,s.u,s.r);
SELECT @u", perms, ChangeRoles(roleNames, roleValues), UniDataStore.UsersGroupId, UniDataStore.UsersGroupId, UniDataStore.UG_Admins, UniDataStore.UG_Users, UniDataStore.UG_Admins, UniDataStore.DefaultGroupId, UniDataStore.DefaultGroupId, UniDataStore.UG_Admins, UniDataStore.DefaultGroupId, UniDataStore.UG_Users);
                    uId = s.ExecuteScalar(q,
                        new string[] { "@User", "@Root", "@Psw", "@r" }.Concat(roleNames).ToArray(),
                        new object[] { user, QUADETORConvert.CorrectFileName(user, '_'), pswH, UniDataStore.RoleAdminId }.Concat(roleValues).ToArray());
                }
                catch
                {
                    // Used when the full batch fails. It ensures the Deny column and the ADMIN
                    // role, runs the permissions script, creates a READ role bound to one
                    // permission when none exists, and inserts the user without a root group.
                    s.ExecuteNonQuery("IF NOT EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'ENVPermissionRelation' AND COLUMN_NAME = 'Deny' AND TABLE_SCHEMA='dbo') ALTER TABLE dbo.ENVPermissionRelation ADD [Deny] bit NOT NULL DEFAULT 0");
                    var q = "IF NOT EXISTS (SELECT 1 FROM dbo.ENVRole WHERE Id=@r) INSERT INTO dbo.ENVRole(Id,Name) VALUES(@r, 'ADMIN')\r\n" + perms + "\r\nIF NOT EXISTS (SELECT 1 FROM dbo.ENVRole WHERE Name='READ') BEGIN DECLARE @rr uniqueidentifier = NEWID();INSERT INTO dbo.ENVRole(Id,Name) VALUES(@rr, 'READ');INSERT INTO dbo.ENVPermissionRelation(PermissionId,RoleId) VALUES('7dfbfb5e-ea79-4323-a6b6-b0bb7b7c80fc',@rr); END\r\nDECLARE @u uniqueidentifier = NEWID()\r\nINSERT INTO dbo.ENVUser(Id,Login,Password) VALUES(@u,@User,@Psw)\r\nSELECT @u";
                    uId = s.ExecuteScalar(q,
                        new string[] { "@User", "@Psw", "@r" },
                        new object[] { user, pswH, UniDataStore.RoleAdminId });
                }
                // A result that is not a Guid falls through to Guid.Empty with msg left null.
                if (uId is Guid id)
                    return id;
            }
            catch (SchemaCorrectionNeededException ex)
            {
                if ((ex.InnerException as SqlException)?.Number == 208)
                    NoTable = true;
                msg = ex.Message;
            }
            catch (SqlException ex)
            {
                if (ex.Number == 208)
                    NoTable = true;
                msg = ex.Message;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return Guid.Empty;
        }

        /// <summary>
        /// PBKDF2 with HMAC-SHA1, 100000 iterations and 32 output bytes. The salt is the UTF-8
        /// login, doubled until it has at least 8 characters, because Rfc2898DeriveBytes rejects
        /// salts under 8 bytes. For example "bob" becomes "bobbob" and then "bobbobbobbob".
        /// Changing any parameter makes stored hashes unmatchable. A null password is hashed as
        /// empty, and an empty user throws.
        /// </summary>
        private byte[] HashPsw(string user, string password)
        {
            if (string.IsNullOrEmpty(user))
                throw new ArgumentOutOfRangeException(nameof(user), user, "user length must be at least 1 character");
            while (user.Length < 8)
                user += user;
            if (password == null)
                password = "";
            using (var kdf = new Rfc2898DeriveBytes(System.Text.Encoding.UTF8.GetBytes(password), System.Text.Encoding.UTF8.GetBytes(user), 100000, HashAlgorithmName.SHA1))
                return kdf.GetBytes(32);
        }

        /// <summary>
        /// Turns off automatic statistics and turns on READ_COMMITTED_SNAPSHOT for the database.
        /// Any failure, including a connection that is not a SqlConnection, is only logged.
        /// </summary>
        private void SetDBParams(Session s, string database)
        {
            try
            {
                // The name goes inside brackets, so each ] is doubled, e.g. "a]b" becomes [a]]b].
                var dbName = (database ?? "").Replace("]", "]]");
                s.ExecuteNonQuery($"ALTER DATABASE [{dbName}] SET AUTO_CREATE_STATISTICS OFF, AUTO_UPDATE_STATISTICS OFF");
                using (var cmd = ((SqlConnection)s.Connection).CreateCommand())
                {
                    // Changing READ_COMMITTED_SNAPSHOT can wait on other connections to the
                    // database. The 10 second timeout bounds that wait, and the resulting
                    // exception is logged by the catch below.
                    cmd.CommandTimeout = 10;
                    cmd.CommandText = $"ALTER DATABASE [{dbName}] SET READ_COMMITTED_SNAPSHOT ON";
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                log.Error("Can't set database settings", ex);
            }
        }
    }
}
