/*
 * Command-line tool that sets the FILESTREAM access level of a SQL Server instance in two steps:
 * first through the SQL Server WMI provider on the service, then through the SMO server
 * configuration. Main parses prefixed arguments and calls EnableFilestream. On an access-denied
 * failure it relaunches itself elevated, with the same arguments plus -A. The elevated child
 * collects its log in err and stores it in the registry, where the parent reads it back after the
 * child exits. Results are reported through message boxes and Environment.ExitCode, and the static
 * flags adminRun and adminRunStarted steer both the logging and which steps run.
 */
using System;
using System.Collections.Generic;

namespace FSEnabler
{
    class Program
    {
        /// <summary>
        /// Log text gathered by ConsoleErrorWrite in the elevated run; it stays null until the
        /// first write and is saved to the registry in Main's finally block.
        /// </summary>
        public static string err;
        /// <summary>
        /// Set by the -A argument, which StartAsAdmin passes to the child; it makes
        /// ConsoleErrorWrite buffer into err, prevents a further relaunch and enables the registry
        /// save.
        /// </summary>
        public static bool adminRun = false;
        /// <summary>
        /// Set by StartAsAdmin before launching the child; once set, Main's catch does not relaunch
        /// again and EnableFilestream skips the SMO step, because the child performs both steps
        /// itself.
        /// </summary>
        public static bool adminRunStarted = false;

        /// <summary>
        /// SERVER:   - Server name
        /// USER:     - User name
        /// PASSWORD: - Password
        /// LEVEL:    - AccesLevel
        ///              0 - Disable
        ///              1 - Enable transact-sql access
        ///              2 - Enable transact-sql and win32 streaming access
        ///              3 - Enable full streaming access
        /// -A        - running as administrator
        /// </summary>
        /// <param name="args"></param>
        static void Main(string[] args)
        {
            string serverName = null;
            string userName = null;
            string password = null;
            // Level 2 applies when no LEVEL: argument is given.
            uint level = 2;

            try
            {
                // 2 marks that no outcome has been reported yet; EnableFilestreamOnServer turns it
                // into 1 only while it is still 2, so a code set earlier survives.
                Environment.ExitCode = 2;
                string levelS = null;
                // Arguments are matched by prefix; unknown ones are ignored and a repeated prefix
                // keeps the last value. Quotes added by StartAsAdmin are removed by the
                // command-line parser, so SERVER:"x" arrives here as SERVER:x.
                foreach (string arg in args)
                {
                    if (arg == "-A")
                    {
                        adminRun = true;
                        continue;
                    }
                    if (DecodeParam("SERVER:", arg, ref serverName))
                        continue;
                    if (DecodeParam("USER:", arg, ref userName))
                        continue;
                    if (DecodeParam("PASSWORD:", arg, ref password))
                        continue;

                    if (DecodeParam("LEVEL:", arg, ref levelS))
                    {
                        // On a parse failure TryParse sets level to 0, so LEVEL:abc disables
                        // FILESTREAM instead of keeping the default 2.
                        uint.TryParse(levelS, out level);
                    }
                }
                // Only a missing SERVER: argument stops here; SERVER: with nothing after it yields
                // an empty string and goes on.
                if (serverName == null)
                {
                    Environment.ExitCode = 0;

                    ConsoleErrorWrite("Server name is empty");
                    System.Windows.Forms.MessageBox.Show(Resources.Translation.ServerNameIsEmpty,
                                        Resources.Translation.Warning,
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Warning,
                                        System.Windows.Forms.MessageBoxDefaultButton.Button1,
                                        System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
                        );

                    return;
                }


                Program.FilestreamEnabler.EnableFilestream(serverName, userName, password, level);
              }
            catch (Exception e)
            {
                // Severity class 14 from SQL Server, either on the exception itself or on its
                // inner exception as wrapped by SMO, is treated as a permission error that an
                // elevated run may overcome.
                if ((e is System.Data.SqlClient.SqlException && ((e as System.Data.SqlClient.SqlException).Class == 14))
                    || ((e.InnerException is System.Data.SqlClient.SqlException) && ((e.InnerException as System.Data.SqlClient.SqlException).Class == 14)))
                {
                    //Permission denied
                    if (adminRun == false && adminRunStarted == false)
                    {
                        // The relaunch happens only from a non-elevated process that has not
                        // relaunched yet, so at most one elevated child is started; if the
                        // relaunch itself throws, that is logged and the original error is
                        // reported below.
                        try
                        {
                            Program.FilestreamEnabler.StartAsAdmin(serverName, userName, password, level);
                            // ExitCode now holds the child's exit code, copied by StartAsAdmin.
                            return;
                        }
                        catch (Exception ex)
                        {
                            ConsoleErrorWrite(ex.ToString());
                        }
                    }
                }


                ConsoleErrorWrite(e.ToString());

                // -1 marks an exception that reached Main, including a relaunch that failed or
                // whose elevation prompt was declined.
                Environment.ExitCode = -1;
                System.Windows.Forms.MessageBox.Show(
                    Resources.Translation.SomeUnexpectedErrorOccuredDuringFileStreamEnable + "\r\n" +
                    Resources.Translation.YouCanAlsoEneableFILESTREAMManuallyFollowDetailedInstructionsInSoftwareManual + "\r\n" +
                    Resources.Translation.Error + ": " +  e.Message,
                    Resources.Translation.Error,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error,
                    System.Windows.Forms.MessageBoxDefaultButton.Button1,
                    System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
                    );
            }
            finally
            {
                //ukládáme celý error log do registrů ve výchozím profilu
                try
                {
                    // Only the elevated child saves its log, to a key under HKEY_USERS\.DEFAULT
                    // that StartAsAdmin reads in the parent after the child exits; the empty catch
                    // keeps a registry failure from replacing the exit code.
                    if (adminRun)
                    {
                        Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.Users.CreateSubKey(@".DEFAULT\SOFTWARE\VELRAREN");
                        if (key != null)
                        {
                            key.SetValue("LastFSEnablerERR", err, Microsoft.Win32.RegistryValueKind.String);
                        }
                    }
                }
                catch
                { }

            }
        }

        /// <summary>
        /// Returns true and stores the text after the prefix when arg starts with Name (a
        /// case-sensitive match), e.g. USER:sa gives sa; on false, val is left untouched.
        /// </summary>
        private static bool DecodeParam(string Name, string arg, ref string val)
        {
            if (arg.StartsWith(Name))
            {
                val = arg.Remove(0, Name.Length);
                return true;
            }
            return false;
        }

        /// <summary>
        /// In an elevated run the text goes to err instead of stderr, because the parent starts the
        /// child through the shell and cannot capture its streams; each entry ends with CRLF.
        /// </summary>
        public static void ConsoleErrorWrite(string str)
        {
            if (adminRun)
            {
                err += (str + "\r\n");
                return;
            }

            Console.Error.WriteLine(str);
        }

        /// <summary>
        /// Класс, позволяющий включить FileStream
        /// </summary>
        public static class FilestreamEnabler
        {
            /// <summary>
            /// ReturnValue codes of the WMI EnableFileStream method that get special handling:
            /// RESTART_REQUIRED is treated like 0, and ADMIN_REQ triggers an elevated relaunch.
            /// </summary>
            private const uint RESTART_REQUIRED = 0x80070BC3;
            private const uint ADMIN_REQ = 0x80070005;
            /// <summary>
            /// Включает FIleStream для SQL сервера
            /// </summary>
            /// <param name="serverName">Имя сервера</param>
            /// <param name="userName">Пользователь, под которым надо подключиться (если null, то используем Integrated security)</param>
            /// <param name="password">Пароль</param>
            /// <param name="level">Уровень доступа к FIleStream
            ///   0-выключить
            ///   1-transact-sql
            ///   2-transact-sql и win32
            ///   3-полный доступ</param>
            public static void EnableFilestream(string serverName, string userName, string password, uint level)
            {
                Microsoft.SqlServer.Management.Smo.Server svr = getServer(serverName, userName, password);
                // Levels above 3 are clamped, so LEVEL:7 becomes 3. lvl2 then maps 3 to 2 for the
                // server configuration, which means level 3 gives service level 3 and
                // configuration value 2.
                if (level > 3)
                    level = 3;
                int lvl2 = (int)(level == 3 ? 2 : level); //SQL Server 2008 и более новые не знают о 3 уровне и поэтому такое значение надо обработать отдельно
                //сначала enablefilestream, потому что это завершает настройку для вызова SQL запроса на изменение настроек сервера
                EnableFilestreamOnService(svr, serverName, userName, password, level);
                // adminRunStarted is true here only if the service step relaunched elevated, and
                // the child has already applied the configuration. Error returns from the service
                // step such as -3 do not skip this step.
                if(!adminRunStarted)
                    EnableFilestreamOnServer(svr, lvl2);
            }

            private static void EnableFilestreamOnService(Microsoft.SqlServer.Management.Smo.Server svr, string serverName, string userName, string password, uint level)
            {
                // WMI namespace on the server's machine with the SQL Server major version
                // appended; for example, VersionMajor 10 gives ...\ComputerManagement10.
                string strScopePath = "\\\\" + svr.NetName + "\\root\\Microsoft\\SqlServer\\ComputerManagement" + svr.VersionMajor.ToString();
                System.Management.ManagementScope manScope = new System.Management.ManagementScope(strScopePath);
                bool is64bit = is64BitOS();
                // __ProviderArchitecture selects the 64- or 32-bit WMI provider to match the OS as
                // reported by is64BitOS; a mismatch with the server's bitness shows up later as
                // result 0x80041008.
                manScope.Options.Context.Add("__ProviderArchitecture", (is64bit ? 64 : 32));
                manScope.Connect();

                string instanceName = svr.ServiceName;
                // If no FileStreamSettings object matches, the null result makes the AccessLevel
                // read below throw, and Main reports that with exit code -1.
                System.Management.ManagementObject mgmtObj = GetFilestreamObject(manScope, instanceName);
                //Получаем FilestreamAccessLevel
                uint filestreamAccessLevel = (uint)mgmtObj["AccessLevel"];

                // When the level already matches, nothing changes on the service and no restart
                // happens; ExitCode stays 2 unless the SMO step alters the configuration.
                if (filestreamAccessLevel == level)
                    return;

                //Методы управления FILESTREAM с примерами вызова можно посмотреть здесть: 
                //http://msdn.microsoft.com/en-us/library/ms177509.aspx

                //Устанавливаем FilestreamAccessLevel с помощью вызова метода EnableFileStream
                //приставка Arg обозначает имя передаваемого параметра
                System.Management.ManagementBaseObject inputArgs = mgmtObj.GetMethodParameters("EnableFileStream");
                inputArgs["AccessLevel"] = level;
                inputArgs["ShareName"] = string.Empty;
                //Выполняем метод
                inputArgs = mgmtObj.InvokeMethod("EnableFileStream", inputArgs, null);
                // A null result object ends the method with no message and ExitCode unchanged.
                if (inputArgs != null)
                {
                    uint result = (uint)inputArgs.GetPropertyValue("ReturnValue");
                    //если результат нулевой - значит не надо перезагружать службу

                    if (result == 0 || result == RESTART_REQUIRED)//0x80070BC3 равно restart required
                    {
                        // Both success codes restart the SQL Server service so the new level takes
                        // effect, with a single 20-second budget for stopping and starting.
                        string serviceName = GetServiceName(svr, instanceName);
                        if (RestartService(serviceName, svr.NetName, 20))
                        {
                            
                            // 1 is the success code; the later SMO step leaves it as it is because
                            // it only replaces 2.
                            Environment.ExitCode = 1;
                            System.Windows.Forms.MessageBox.Show(
                                Resources.Translation.FileStreamEnabledSuccesfully,
                                Resources.Translation.Info,
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Information,
                                System.Windows.Forms.MessageBoxDefaultButton.Button1,
                                System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
                                );
                        }
                        else
                        {
                            Program.ConsoleErrorWrite("server resart failed");
                            System.Windows.Forms.MessageBox.Show(
                                Resources.Translation.FileStreamEnabledSuccesfullyButServerResartFailedRestartItManuallyToCorrectFunctionOfFileStream,
                                Resources.Translation.Error,
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error,
                                System.Windows.Forms.MessageBoxDefaultButton.Button1,
                                System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
                                );
                            // -3 means the level was set but the service did not come back to
                            // Running within the budget.
                            Environment.ExitCode = -3;
                        }
                        return;
                    }
                    if (result == ADMIN_REQ)//0x80070005 - E_ACCESSDENIED
                    {
                        // In the elevated child, an access-denied result is not retried; since it
                        // is not 0x80041008, it falls through to the generic -2 branch.
                        if (Program.adminRun == false)
                        {
                            //relauch as admin
                            StartAsAdmin(serverName, userName, password, level);
                            return;
                        }

                    }
                    //если результат 0x80041008 то облом - SQL Server 32 bit vs Windows 64bit
                    if (result == 0x80041008)
                    {
                        // Server bitness is read from the SMO Platform string ending in x64.
                        // Together with the OS bitness it selects -4 or -5, and -6 when neither
                        // mismatch applies.
                        bool svr64 = svr.Platform.EndsWith("x64");

                        if (is64bit && svr64 == false)
                        {
                            Program.ConsoleErrorWrite("32bit sql vs 64bit OS");
                            System.Windows.Forms.MessageBox.Show(
                            Resources.Translation.YouCannotEnableFILESTREAMOnA32BitVersionOfSQLServerRunningOnA64BitOperatingSystem,
                            Resources.Translation.Error,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1,
                            System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
                            );
                            Environment.ExitCode = -4;
                            return;
                        }
                        else if (is64bit == false)
                        {
                            if (svr64)
                            {
                                Program.ConsoleErrorWrite("64bit sql vs 32bit OS");
                                System.Windows.Forms.MessageBox.Show(
                                Resources.Translation.YouCannotEnableFILESTREAMOnA64BitVersionOfSQLServerRunningOnA32BitOperatingSystem,
                                Resources.Translation.Error,
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error,
                                System.Windows.Forms.MessageBoxDefaultButton.Button1,
                                System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
                                );
                                Environment.ExitCode = -5;
                                return;
                            }

                        }
                        Program.ConsoleErrorWrite("service enabled unexpected result 0x" + result.ToString("X"));
                        System.Windows.Forms.MessageBox.Show(
                            Resources.Translation.FileStreamEnableOnServiceReturnUnexpectedResult0x + result.ToString("X") + "\r\n" +
                            Resources.Translation.YouCanAlsoEneableFILESTREAMManuallyFollowDetailedInstructionsInSoftwareManual,
                            Resources.Translation.Error,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1,
                            System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
                            );
                        Environment.ExitCode = -6;
                        return;
                    }

                    // Any other result, including ADMIN_REQ inside the elevated child, ends with
                    // -2.
                    Program.ConsoleErrorWrite("service enabled unexpected result 0x" + result.ToString("X"));
                    System.Windows.Forms.MessageBox.Show(
                            Resources.Translation.FileStreamEnableOnServiceReturnUnexpectedResult0x + result.ToString("X") + "\r\n" +
                            Resources.Translation.YouCanAlsoEneableFILESTREAMManuallyFollowDetailedInstructionsInSoftwareManual,
                            Resources.Translation.Error,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1,
                            System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
                            );
                    Environment.ExitCode = -2;
                }
              }


            /// <summary>
            /// spouští tento program jako administrátor - dodatečně odchycuje výstupy
            /// </summary>
            public static void StartAsAdmin(string serverName, string userName, string password, uint level)
            {
                // Set before launching, so Main will not try again if this call throws, and
                // EnableFilestream skips its SMO step after a normal return.
                Program.adminRunStarted = true;
                string exePath = System.Windows.Forms.Application.ExecutablePath;
                
                    // The arguments mirror what Main parses, plus -A. A null user or password
                    // becomes an empty quoted value that the child reads as an empty string, and
                    // getServer treats empty like null. Example: server SQL1\SQLEXPRESS, user
                    // null, level 2 gives -A SERVER:"SQL1\SQLEXPRESS" USER:"" PASSWORD:""
                    // LEVEL:"2".
                    string parameters = string.Format(@"-A SERVER:""{0}"" USER:""{1}"" PASSWORD:""{2}"" LEVEL:""{3}""", EscapeArg(serverName), EscapeArg(userName), EscapeArg(password), level);
                    System.Diagnostics.ProcessStartInfo prcInfo = new System.Diagnostics.ProcessStartInfo(exePath, parameters);
                    
                    // Shell execution is needed for the runas verb, which raises the elevation
                    // prompt; it also rules out redirecting the child's output, so the log travels
                    // through the registry. A declined prompt makes Start throw.
                    prcInfo.UseShellExecute = true;
                    prcInfo.Verb = "runas";
                    
                    System.Diagnostics.Process adminPr = new System.Diagnostics.Process();
                    adminPr.StartInfo = prcInfo;
                   
                    adminPr.Start();

                    // Blocks until the child exits and adopts its exit code as this process's
                    // result.
                    adminPr.WaitForExit();
                    Environment.ExitCode = adminPr.ExitCode;

                    // Reads the log the child stored in Main's finally block and echoes it to
                    // stderr. A missing key or value prints nothing, and a read error is printed
                    // instead of thrown.
                    try
                    {
                        //pokusíme se taky načíst error log ze systému
                        Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.Users.OpenSubKey(@".DEFAULT\SOFTWARE\VELRAREN");
                        if (key != null)
                        {
                            string str = key.GetValue("LastFSEnablerERR", null) as string;
                            if (string.IsNullOrEmpty(str) == false)
                            {                               
                                Console.Error.WriteLine(str);
                            }
                        }
                    }
                    catch(Exception ex2)
                    {
                        Console.Error.WriteLine(ex2.ToString());
                    }

              }

            /// <summary>
            /// Escapes a value for use inside double quotes on a Windows command line. Backslashes
            /// before a quote are doubled and the quote becomes \", and trailing backslashes are
            /// doubled so they do not escape the closing quote. Example: a\"b becomes a\\\"b, and
            /// C:\dir\ becomes C:\dir\\. Null and empty values are returned as they are.
            /// </summary>
            private static string EscapeArg(string value)
            {
                if (string.IsNullOrEmpty(value))
                    return value;
                string escaped = System.Text.RegularExpressions.Regex.Replace(value, @"(\\*)""", @"$1$1\""");
                return System.Text.RegularExpressions.Regex.Replace(escaped, @"(\\+)$", "$1$1");
            }
            
            /// <summary>
            /// Sets the FilestreamAccessLevel configuration value through SMO and calls Alter only
            /// when the value differs; EnableFilestream has already mapped level into the range 0
            /// to 2.
            /// </summary>
            private static void EnableFilestreamOnServer(Microsoft.SqlServer.Management.Smo.Server svr, int level)
            {
            
                  //Получаем доступ к настройкам сервера
                  //Используем свойства ConfigProperty, указывающие на значения в системных таблицах
                  Microsoft.SqlServer.Management.Smo.ConfigProperty prop = svr.Configuration.FilestreamAccessLevel;

                  //Настраиваем FileStream
                  if (prop.ConfigValue != level)
                  {
                      prop.ConfigValue = level;
                      //Применяем настройки сервера
                      svr.Alter();
                      
                      // Turns the initial 2 into the success code 1 and leaves any code the
                      // service step already set, such as 1 or -3.
                      if (Environment.ExitCode == 2)
                      {
                          Environment.ExitCode = 1;

                          
                      }
                  }
          }

        /// <summary>
        /// Returns the first FileStreamSettings object whose InstanceName matches, or null when
        /// none does. Backslashes and single quotes are escaped for the WQL string literal, e.g.
        /// A'B becomes A\'B; a null name formats as an empty literal.
        /// </summary>
        private static System.Management.ManagementObject GetFilestreamObject(System.Management.ManagementScope scope, string instanceName)
            {
                // вызов WMI выглядит аналогично sql запросу
                string safeInstanceName = instanceName == null ? instanceName : instanceName.Replace("\\", "\\\\").Replace("'", "\\'");
                string strQuery = string.Format("SELECT * FROM FileStreamSettings WHERE InstanceName = '{0}'", safeInstanceName);
                System.Management.ManagementObjectCollection objectColl;
                //параметры запроса определяем как обычный WQL запрос
                using (System.Management.ManagementObjectSearcher objSearcher = new System.Management.ManagementObjectSearcher(scope, new System.Management.WqlObjectQuery(strQuery)))
                {
                    objectColl = objSearcher.Get();
                    if (objectColl != null)
                    {
                        foreach (System.Management.ManagementBaseObject ifce in objectColl)
                        {
                            return ifce as System.Management.ManagementObject;

                        }
                    }
                }
                return null;
            }


            /// <summary>
            /// Maps the instance to a Windows service name. A default instance, whose SMO
            /// InstanceName is empty, uses instanceName as is; a named instance gets the MSSQL$
            /// prefix, e.g. SQLEXPRESS gives MSSQL$SQLEXPRESS.
            /// </summary>
            private static string GetServiceName(Microsoft.SqlServer.Management.Smo.Server svr, string instanceName)
            {
                
                 if (String.IsNullOrEmpty(svr.InstanceName))
                 {
                      return instanceName;
                 }
                 else
                 {
                      return "MSSQL$" + instanceName;
                 } 
            }

            /// <summary>
            /// An empty or null user name selects the single-argument connection; otherwise SQL
            /// authentication with the given password is used.
            /// </summary>
            private static Microsoft.SqlServer.Management.Smo.Server getServer(string serverName, string userName, string password)
            {
                //Подключаемся к базе
                Microsoft.SqlServer.Management.Common.ServerConnection connection = null;

                if (String.IsNullOrEmpty(userName))
                    connection = new Microsoft.SqlServer.Management.Common.ServerConnection(serverName);
                else
                    connection = new Microsoft.SqlServer.Management.Common.ServerConnection(serverName, userName, password);

                return new Microsoft.SqlServer.Management.Smo.Server(connection);
            }

            /// <summary>
            /// Restarts a service on Machine and reports whether it ends up Running. One deadline
            /// of timeout seconds, measured from the start, covers every phase: waiting out a
            /// pending state, stopping if not already stopped, waiting for the stop to finish, then
            /// starting and waiting for Running. Any exception, such as an unknown service name,
            /// gives false.
            /// </summary>
            private static bool RestartService(string service, string Machine, int timeout)
            {
                try
                {
                    DateTime start = DateTime.Now;
                    System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(service, Machine);
                    System.ServiceProcess.ServiceControllerStatus stat = sc.Status;
                    while (sc.Status == System.ServiceProcess.ServiceControllerStatus.StartPending || sc.Status == System.ServiceProcess.ServiceControllerStatus.StopPending || sc.Status == System.ServiceProcess.ServiceControllerStatus.PausePending || sc.Status == System.ServiceProcess.ServiceControllerStatus.ContinuePending)
                    {
                        if ((DateTime.Now - start).TotalSeconds > timeout)
                        {
                            return false;
                        }
                        // Refresh re-reads the status, which ServiceController otherwise keeps
                        // cached, so every wait loop depends on it.
                        sc.Refresh();
                    }
                    if (sc.Status != System.ServiceProcess.ServiceControllerStatus.Stopped)
                    {
                        sc.Stop();
                    }
                    sc.Refresh();
                    while (sc.Status == System.ServiceProcess.ServiceControllerStatus.StopPending)
                    {
                        if ((DateTime.Now - start).TotalSeconds > timeout)
                        {
                            return false;
                        }
                        sc.Refresh();
                    }

                    sc.Start();
                    sc.Refresh();
                    while (sc.Status != System.ServiceProcess.ServiceControllerStatus.Running)
                    {
                        if ((DateTime.Now - start).TotalSeconds > timeout)
                        {
                            return false;
                        }
                        sc.Refresh();
                    }
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Returns true when a Win32_OperatingSystem object has an OSArchitecture value
            /// containing 64. A missing or unreadable value counts as 32-bit, and a failed query is
            /// logged and also gives false.
            /// </summary>
            static bool is64BitOS()
            {
                try
                {
                    System.Management.ManagementObjectSearcher osqry = new System.Management.ManagementObjectSearcher("SELECT OSArchitecture FROM Win32_OperatingSystem");
                    System.Management.ManagementObjectCollection osqryCollection = osqry.Get();
                    System.Management.PropertyData pd;
                    foreach (System.Management.ManagementObject osObj in osqryCollection)
                    {
                        try
                        {
                            pd = osObj.Properties["OSArchitecture"];
                            if (pd != null)
                            {
                                if (pd.Value != null)
                                {
                                    if (pd.Value.ToString().Contains("64"))
                                        return true;
                                }
                             }
                        }
                        catch { }
                    }
                }
                catch (Exception ex)
                {
                    Program.ConsoleErrorWrite("Error in GetSystemInfo:" + ex.ToString());
                }

                return false;
            }
        }
    }
}
