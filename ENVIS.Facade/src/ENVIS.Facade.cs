/*
 * Forwards data, configuration, archive and database-maintenance calls to one shared
 * business-layer object, and wraps some of them in Windows Forms workflows. A database backup runs
 * a BACKUP statement on a background worker behind a progress form, and it reads the server's info
 * messages to get the percent done. Connecting to a database goes through a connect dialog whose
 * Connecting event hands the checks to the service layer. Each check result comes back through
 * ShowError, which shows a matching dialog on the form's thread and returns whether to go on. The
 * last used server, database, user name and detected database names are kept through RegENVIS
 * between calls. Driver installation runs pnputil elevated, with WOW64 file-system redirection
 * turned off while it runs.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using ENVIS.Business;
using ENVIS.Model;
using QUADETOR.Types;
using System.Data;
using System.ComponentModel;
using System.Collections.Generic;
using DevExpress.Xpo;
using log4net;
using QUADETOR.GUILib;
using Microsoft.Data.SqlClient;
using Resources;
using QUADETOR.Lib;
using QUADETOR.SMO;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using DevExpress.XtraEditors;
using System.Runtime.InteropServices;
using ReportInterval = ENVIS.Model.ReportInterval;

namespace ENVIS.Facade
{
    public class EnvisFacade : IEnvisFacade
    {
        /// <summary>
        /// One static business object taken from EnvisBusiness; every forwarding method below calls
        /// it, so all callers share its state no matter how they reach the facade.
        /// </summary>
        private static readonly EnvisBusiness m_retisBll = EnvisBusiness.m_retisBll;
        private static readonly ILog Log = LogManager.GetLogger(typeof(EnvisFacade));

	    /// <summary>
	    /// Created lazily by Instance. ConnectProcess's hyperlink handler also calls BackUpDB
	    /// through this field, so that path needs Instance to have been read at least once first.
	    /// </summary>
	    private static EnvisFacade _instance;
	    
	    /// <summary>
	    /// Lock object for creating _instance, so that threads reading Instance at the same time
	    /// for the first time still end up with one object.
	    /// </summary>
	    private static readonly object padlock = new object();

        #region Руководство Factade

		/**
		 * 
		 * В этом классе должно быть все необходимое для отображения GUI и запуска вычислений.
		 * Должны быть только публичные функции и необходимые им переменные
		 * 
		 */
        /// <summary>
        /// Паттерн Singleton
        /// </summary>
        #endregion

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);

        /// <summary>
        /// Restores file-system redirection using the value the disable call stored in its ref
        /// argument; InstallDriver pairs the two calls in try/finally.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);

        /// <summary>
        /// The constructor is private, so Instance is the only way to get an object of this class.
        /// </summary>
        private EnvisFacade() { }
        

        /// <summary>
        /// Gives static access to the shared business object, bypassing the IEnvisFacade interface.
        /// </summary>
        public static EnvisBusiness GetMRetisBll
        {
            get { return m_retisBll; }
        }

        /// <summary>
        /// Takes the lock on every read, not only the first, and then returns the same object on
        /// every call after the first.
        /// </summary>
        public static IEnvisFacade Instance
		{
			get
			{
				lock (padlock)
				{
					if (_instance == null)
					{
						_instance = new EnvisFacade();
					}
					return _instance;
				}
			}
		}

        /// <summary>
        /// Passes null as the seventh business-layer argument, which this overload does not expose.
        /// </summary>
        public SmpConfigsDB AddConfigs(SmpArcConfigDB arcConfig, SmpConfigDB config, SmpInstallConfigDB installCfg, SmpOutputConfigDB outputConfig, SmpPQSettingsDB pqSetting, SmpElectricityMeterConfigDB jaltaroTarif)
        {
            return m_retisBll.AddConfigs(arcConfig, config, installCfg, outputConfig, pqSetting, jaltaroTarif, null);
        }
        /// <summary>
        /// Whole-structure overload; returns whatever the business layer returns for the given
        /// structure.
        /// </summary>
        public QuadetorStructure AddConfigs(QuadetorStructure conf) { return m_retisBll.AddConfigs(conf); }

        
        public SmpObjectDB AddObject(SmpObjectDB objekt)
        {
            return m_retisBll.AddObject(objekt);
        }

        public SmpIdentifyDB AddIdentify(SmpIdentifyDB ident)
        {
            return m_retisBll.AddIdentify(ident);
        }

        public SmpMeasNameDB AddMeasName(SmpMeasNameDB mName)
        {
            return m_retisBll.AddMeasName(mName);
        }
        
        /// <summary>
        /// The business method is named addDeviceUrl in lower camel case; its boolean result is
        /// returned unchanged.
        /// </summary>
        public bool AddDeviceUrl(string deviceUrl, SmpIdentifyDB ident)
        {
            return m_retisBll.addDeviceUrl(deviceUrl, ident);
        }
        
        public bool AddXPliteObject(XPLiteObject archive) { return m_retisBll.AddXPliteObject(archive); }
        public XPLiteObject AddObjectByParentType(XPLiteObject obj) { return m_retisBll.AddObjectByParentType(obj); }
        /// <summary>
        /// Reads run in the shared DataLayerHelper.DALSession, not in a session supplied by the
        /// caller; the same holds for the overload below.
        /// </summary>
        public System.Collections.IList GetArchive(SmpMeasNameDB recordName, QUADETOR.Types.DateRange dateRange, byte archNum, int TopReturnedObject)
        {
            return m_retisBll.GetArchive(recordName, dateRange, archNum, TopReturnedObject, DataLayerHelper.DALSession);
        }

        public System.Collections.IList GetArchive(ArchDescriptionDB arch, int TopReturnedObject, QUADETOR.Types.DateRange dateRange, IInstrumentList obj)
        {
            return m_retisBll.GetArchive(arch, TopReturnedObject, dateRange, obj, DataLayerHelper.DALSession);
        }

        /// <summary>
        /// Restore and backup both return the business layer's async result object and pass the
        /// callback through untouched.
        /// </summary>
        public SqlNonQueryAsyncResult RestoreDB(IAsyncTaskFinishedCallback callbackInstance, string DB, string fileName)
        {
            return m_retisBll.RestoreDB(callbackInstance, DB, fileName);
        }

        public SqlNonQueryAsyncResult BackUpDB(IAsyncTaskFinishedCallback callbackInstance, string DB, string fileName)
        {
            return m_retisBll.BackUpDB(callbackInstance, DB, fileName);
        }
        /// <summary>
        /// Interactive backup: asks for a target file, then runs BackupDB with the given session.
        /// If the file dialog is cancelled, it returns without a backup. Any exception is only
        /// logged, so the caller gets no error signal.
        /// </summary>
        public void BackUpDB(IWin32Window parent, string DB, Session s)
        {
            try
            {
                string file;
                // The file form is disposed before the backup starts; only the chosen path is
                // kept.
                using (SaveDBFileForm sf = new SaveDBFileForm(s, null, false, false))
                {
                    if (sf.ShowDialog(parent) != DialogResult.OK) { return; }
                    file = sf.File;
                }
                // The BACKUP statement runs on the connection of session s, so that session must
                // already be connected to the server that holds DB.
                new BackupDB().Run(parent, DB, file, s);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }
        

        public DataSet RetisReportByDateAndMeasure(QUADETOR.Types.DateRange dr, int MeasureId)
        {
            return m_retisBll.RetisReportByDateAndMeasure(dr, MeasureId);
        }
        
       


        /// <summary>
        /// One-shot helper for a backup. Its fields are shared by the worker method, the SQL
        /// info-message handler and the completion handler. BackupDoWork clears bw and s in its
        /// finally block, so each instance can run only once.
        /// </summary>
        class BackupDB
        {
            /// <summary>
            /// Progress form that owns the background worker; it stays open until the completion
            /// handler closes it.
            /// </summary>
            QUADETOR.GUILib.FormProgress fp;
            Session s;
            /// <summary>
            /// The form's worker. The info-message handler uses it to report progress and to check
            /// for cancellation, and it is set to null when the work ends.
            /// </summary>
            BackgroundWorker bw;
            /// <summary>
            /// One progress object reused for every report. It is set to null in finally, so any
            /// info message that arrives after the work ends no longer reports progress.
            /// </summary>
            QUADETOR.Types.DownloadProgressSummary dps;
            public BackupDB() { }
            public void Run(IWin32Window parent, string DB, string file, Session s)
            {
                this.s=s;
                // With AutoClose false the form does not close on its own;
                // BackupRunWorkerCompleted closes it through DoClosing.
                using (fp=new QUADETOR.GUILib.FormProgress(GlobalTR.BackupDatabase,BackupDoWork) { AutoClose=false })
                {
                    bw = fp.bw;
                    fp.fileName=file;
                    fp.StartPosition=FormStartPosition.CenterParent;
                    // The argument array carries the database name at index 0 and the file path at
                    // index 1; BackupDoWork unpacks them in that order.
                    fp.bw.RunWorkerAsync(new object[] { DB, file });
                    fp.bw.RunWorkerCompleted+=BackupRunWorkerCompleted;
                    // ShowDialog blocks until the form is closed, and then the using block
                    // disposes the form.
                    fp.ShowDialog(parent);
                }
            }
            /// <summary>
            /// Collects the text of errors above class 10 from the info-message handler; if it is
            /// non-null after the command runs, BackupDoWork turns it into an exception.
            /// </summary>
            String errmsg;
            /// <summary>
            /// Kept as a field so that the info-message handler, which runs while the command
            /// executes, can cancel it.
            /// </summary>
            SqlCommand cmd;
            /// <summary>
            /// Runs on the worker thread. It borrows the session's connection and neither opens nor
            /// closes it; it only changes event wiring and one flag, and restores both in finally.
            /// </summary>
            private void BackupDoWork(object sender,DoWorkEventArgs e)
            {
                errmsg=null;
                SqlConnection con = null;
                cmd = null;
                dps=new DownloadProgressSummary(0,null);
                bool? r=null;
                try
                {
                    // Reports 0 before anything else, so the form shows a start state before the
                    // deletion and the long BACKUP run.
                    bw.ReportProgress(0,dps);
                    object[] p = e.Argument as object[];
                    string DB = p[0] as string;
                    string file = p[1] as string;
                    // Deletes an existing target file so the backup goes into a new file instead
                    // of being added to the backup sets already there.
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                    dps.AdditionText=GlobalTR.BackingUp;
                    con = s.Connection as SqlConnection;
                    con.InfoMessage+=con_InfoMessage;
                    // Saves the connection's original setting so finally can restore it. If an
                    // exception comes before this line, r stays null and the restore is skipped.
                    r=con.FireInfoMessageEventOnUserErrors;
                    // With this flag true, user errors from the server come in as InfoMessage
                    // events instead of being thrown, so con_InfoMessage can collect them into
                    // errmsg while the command keeps running.
                    con.FireInfoMessageEventOnUserErrors=true;
                    // "stats = 1" makes the server send a progress message at each percent step;
                    // the database name and the path are bound as parameters, not written into the
                    // SQL text.
                    cmd=new SqlCommand("BACKUP database @db to disk = @file with stats = 1", con);
                    cmd.Parameters.AddWithValue("@db", (object)DB ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@file", (object)file ?? DBNull.Value);
                    // A timeout of 0 lets the command run as long as the backup takes.
                    cmd.CommandTimeout=0;
                    cmd.ExecuteNonQuery();
                    // Errors collected during the run become a plain Exception, so the worker ends
                    // in an error state.
                    if (errmsg!=null)
                    {
                        throw new Exception(errmsg);
                    }
                }
                catch(SqlException ex)
                {
                    // A SqlException with number 0 and class 11 is swallowed, so the work ends as
                    // if it succeeded; every other SqlException, and every other exception type,
                    // goes on to the worker's completion.
                    if (ex.Number==0&&ex.Class==11)
                    {
                        //do nothing
                    }
                    else
                    {
                        throw;
                    }
                }
                finally
                {
                    // Cleanup order: dispose the command, unhook the handler and restore the flag
                    // while con is still set, then clear the shared fields.
                    if (cmd!=null)
                    {
                        cmd.Dispose();
                    }
                    if (con!=null)
                    {
                        con.InfoMessage-=con_InfoMessage;
                        if (r.HasValue)
                        {
                            con.FireInfoMessageEventOnUserErrors=r.Value;
                        }
                    }
                    dps=null;
                    cmd=null;
                    bw=null;
                    s=null;
                }
            }
            /// <summary>
            /// Runs after success, error or cancellation alike and closes the progress form; the
            /// worker's error is not looked at here.
            /// </summary>
            private void BackupRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                fp.DoClosing(false);
            }
            /// <summary>
            /// Sorts the server messages: errors above class 10 are collected, and message 3211 is
            /// read as progress. Exceptions here are only logged, so a malformed message never
            /// breaks the backup.
            /// </summary>
            private void con_InfoMessage(object sender, SqlInfoMessageEventArgs e)
            {
                try
                {
                    foreach (SqlError err in e.Errors)
                    {
                        if (err.Class>10)
                        {
                            // Appends the event's full message text, not the single error's, and
                            // adds a line break; concatenating onto a null string starts from
                            // empty.
                            errmsg+=e.Message+"\r\n";
                        }
                        else if (dps!=null&&err.Number==3211)
                        {
                            string content=err.Message;
                            int p = content.IndexOf(' ');
                            int v = 0;
                            if (p>=0&&int.TryParse(content.Remove(p),out v))
                            {
                                dps.AdditionText=null;
                                dps.OperationCount=100;
                                dps.OperationsCompleted=v;
                                bw.ReportProgress(0,dps);
                                // Cancellation is checked only when a progress message arrives, so
                                // a cancel request takes effect at the next percent step.
                                if (bw.CancellationPending&&cmd!=null)
                                {
                                    cmd.Cancel();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Error show sql info", ex);
                }
            }
        }

        

        /// <summary>
        /// Starts the program without waiting for it to finish. Returns true only if the file
        /// exists and the start did not throw; a missing file or a failure is logged and gives
        /// false.
        /// </summary>
        public bool ExecuteModule(string fileName, string arguments)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    Process.Start(fileName, arguments);
                    return true;
                }
                Log.Error(string.Format("Executable file {0} not found.", fileName));
            }
            catch (Exception e)
            {
                Log.Error(e.Message);
                Log.Debug(e);
            }
            return false;
        }



        /// <summary>
        /// Forwards the clear request and returns the business layer's async result; the two
        /// methods below do the same for removing objects and for clearing objects by device class.
        /// </summary>
        public SqlNonQueryAsyncResult ClearSelectedArchiveBy(ArchDescriptionDB archive, SmpMeasurePathObjectTypes byWhat, int id, IAsyncTaskFinishedCallback callbackInstance)
        {
            return m_retisBll.ClearSelectedArchiveBy(archive, byWhat, id, callbackInstance);
        }

        public SqlNonQueryAsyncResult AsynRemoveObj(int id, SmpMeasurePathObjectTypes byWhat, IAsyncTaskFinishedCallback callbackInstance)
        {
            return m_retisBll.AsynRemoveObj(id, byWhat, callbackInstance);
        }
        public SqlNonQueryAsyncResult AsynClearObjByDeviceClass(int id, QUADETOR.Lib.CIdentification deviceType, IAsyncTaskFinishedCallback callbackInstance)
        {
            return m_retisBll.AsynClearObjByDeviceClass(id, deviceType, callbackInstance);
        }

        /// <summary>
        /// Convenience overload: the server, database, user and password start out null, so the
        /// main overload takes server, database and user name from the registry. The final values
        /// and the user credentials are thrown away.
        /// </summary>
        public int ConnectDbAndTest(string ApplicationName, string ApplicationRevision, bool autoConnect, object parent, out Guid ENVISuserID)
        {
            string eUser = null;
            string ePsw = null;
            string server = null;
            string DB = null;
            string userId = null;
            string password = null;
            return ConnectDbAndTest(ApplicationName, ApplicationRevision, autoConnect, ref server, ref DB, ref userId, ref password, parent, false, out ENVISuserID, ref eUser, ref ePsw);
        }
        /// <summary>
        /// Overload that lets the caller supply and get back the connection values by ref. The user
        /// id, eUser and ePsw that come out are thrown away.
        /// </summary>
        public int ConnectDbAndTest(string ApplicationName, string ApplicationRevision, bool autoConnect, ref string server, ref string DB, ref string userId, ref string password, object parent, bool testNTASPerms)
        {
            string eUser = null;
            string ePsw = null;
            Guid UserId;
            return ConnectDbAndTest(ApplicationName, ApplicationRevision, autoConnect, ref server, ref DB, ref userId, ref password, parent, testNTASPerms, out UserId, ref eUser, ref ePsw);
        }

        /// <summary>
        /// Main connect flow. It returns the DialogResult as an int: OK on success, Abort when the
        /// dialog was cancelled but a reconnect is needed, and Cancel otherwise. On OK the ref and
        /// out arguments hold the final values; otherwise they are all set to null or to
        /// Guid.Empty.
        /// </summary>
        public int ConnectDbAndTest(string ApplicationName, string ApplicationRevision, bool autoConnect, ref string server, ref string DB, ref string userId, ref string password, object parent, bool testNTASPerms, out Guid ENVISuserID, ref string eUser, ref string ePsw)
        {
            // Database names found in an earlier run, offered in the dialog's list;
            // saveDetectedDatabases writes them back at the end.
            string[] databaseNames = RegENVIS.Read("DS", "LastSqlDatabaseNames", (string[])null);
            
            string serverName, databaseName, regUserName;
            string regPassword = null;
            
            // The caller's values are used only when both server and database are non-empty.
            // Otherwise the registry values are used and no password is taken from anywhere,
            // because regPassword stays null.
            if (!string.IsNullOrEmpty(server) && !string.IsNullOrEmpty(DB))
            {
                serverName = server;
                databaseName = DB;
                regUserName = userId;
                regPassword = password;
            }
            else
            {
                serverName = RegENVIS.Read("DS", "lastSqlServerInstance", "");
                databaseName = RegENVIS.Read("DS", "lastSqlDatabaseName", "");
                regUserName = RegENVIS.Read("DS", "lastSqlUserName", "");
            }
            DBConnectForm sqlConnect = new DBConnectForm(serverName, databaseName, databaseNames, ApplicationName, ApplicationRevision);
            sqlConnect.testNTASPerms = testNTASPerms;
            // sqlConnect and connectForm are the same object. ConnectProcess holds a reference to
            // it and handles its events, and both are disposed when the method returns.
            using (DBConnectForm connectForm = sqlConnect)
            using (ConnectProcess eP= new ConnectProcess(connectForm)) { eP.eUser = eUser; eP.ePsw = ePsw;
                
                connectForm.userId = regUserName;
                // Overwrites the form's password only when the caller supplied one.
                if (regPassword != null)
                {
                    connectForm.password = regPassword;
                }
                // The handlers are attached before any Connect call, so an automatic connect goes
                // through the same checks as a manual one.
                connectForm.DropDB += eP.sqlConnect_DropDB;
                connectForm.Connecting += eP.sqlConnect_Connecting;
                // Tries at once only when a password is known or no user name is set; a named user
                // without a password waits for the dialog. The dialog is shown in both cases.
                if (autoConnect)
                {
                    if (connectForm.password != null || connectForm.userId == null)
                    {
                        connectForm.Connect();
                    }
                }
                DialogResult r;
                // parent is typed as object; if it is not a window, the dialog is shown without an
                // owner.
                if (parent is IWin32Window)
                {
                    r = connectForm.ShowDialog(parent as IWin32Window);
                }
                else
                {
                    r = connectForm.ShowDialog();
                }

                // Copies the results from the form and from ConnectProcess. Server, database and
                // user name go to the registry, but the password does not.
                if (r == DialogResult.OK)
                {
                    ENVISuserID = eP.UserId;
                    eUser = eP.eUser;
                    ePsw = eP.ePsw;
                    server = connectForm.serverName;
                    DB = connectForm.databaseName;
                    userId = connectForm.userId;
                    password = connectForm.password;
                    RegENVIS.writeString("DS", "lastSqlServerInstance", server);
                    RegENVIS.writeString("DS", "lastSqlDatabaseName", DB);
                    RegENVIS.writeString("DS", "lastSqlUserName", userId);
                }
                else
                {
                    ENVISuserID = Guid.Empty;
                    eUser = null;
                    ePsw = null;
                    server = null;
                    DB = null;
                    userId = null;
                    password = null;
                    // ConnectProcess sets ReconnectNeeded when a connection attempt starts and
                    // when the current database is dropped, so a cancel after either of these
                    // gives Abort.
                    r = connectForm.ReconnectNeeded ? DialogResult.Abort : DialogResult.Cancel;
                }
                // Runs after both OK and cancel, so the list of detected databases is saved either
                // way.
                saveDetectedDatabases(connectForm);
                return (int)r;
            }
        }

        
        /// <summary>
        /// Saves the dialog's database list without its first item. For example, items [x, A, B]
        /// are written as [A, B]. If there is no form or no item list, null is written.
        /// </summary>
        private static void saveDetectedDatabases(DBConnectForm sqlConnect)
        {
            string[] databaseNames = null;
            if (sqlConnect != null&&sqlConnect.databaseNameItems!=null)
            {
                int c = sqlConnect.databaseNameItems.Count;
                databaseNames = new string[c - 1];
                for (int i = 1; i < c; i++)
                {
                    databaseNames[i - 1] = sqlConnect.databaseNameItems[i].ToString();
                }
            }
            RegENVIS.writeStringArray("DS", "LastSqlDatabaseNames", databaseNames);
        }
        

        public PqStatistics PqWeekCalculateStatistics(System.Collections.IEnumerable data, bool KalendarniTyden, SmpPqSettings UserSetting, ProgressChangedEventHandler Progress)
        {
            return ENVIS.Business.PqWeek.PqWeekCalculateStatistics(data, KalendarniTyden, UserSetting, Progress);
        }

        public PqStatistics PqWeekCalculateStatistics(System.Collections.IEnumerable data, ReportInterval interval, SmpPqSettings UserSetting, ProgressChangedEventHandler Progress, IList<UniConfig> confsUNI)
        {
            return ENVIS.Business.PqWeek.PqWeekCalculateStatistics(data, interval, UserSetting, Progress, confsUNI);
        }

        /// <summary>
        /// Converts the structure-level interval to the model interval by casting its Value to
        /// ReportIntervalEnum and looking it up, so both enums must use the same numeric values.
        /// </summary>
        public PqStatistics PqWeekCalculateStatistics(System.Collections.IEnumerable data, QUADETOR.Structures.ReportInterval interval, SmpPqSettings UserSetting, ProgressChangedEventHandler Progress, IList<UniConfig> confsUNI)
        {
            return PqWeekCalculateStatistics(data, ReportInterval.GetByValue((ENVIS.Model.ReportIntervalEnum)interval.Value), UserSetting, Progress, confsUNI);
        }

        /// <summary>
        /// For a UniDataStoreFile source, this builds a FileDataSource from the store's zip file
        /// name and replaces both measName and objectsToXml with the store's own record list. For
        /// any other ds, Export gets a null data source. A filters object that is not the expected
        /// dictionary type becomes null.
        /// </summary>
        public QUADETOR.Types.DateRange ExportData(BackgroundWorker bw, ExportConfig exportConfig, SmpMeasNameDB[] measName, IInstrumentList[] objectsToXml, object ds, SmpArchiveTypes[] arch, QUADETOR.Types.DateRange range, string[] Props, object filters, ReportInterval divison, uint aggMain, uint aggPQ, uint aggJaltaro, bool roundTime, bool syncTick, int average, EEnergyAggType eType, bool fixRatio, bool conversations, out string ResultMessage, Action<string> OnFileFinish)
        {
            FileDataSource ds_ = null;
            if (ds is UniDataStoreFile uds)
            {
                ds_ = new FileDataSource(uds.GetZipFile().Name);
                // Puts the store into FileDataSource's non-public instance field "uds" by
                // reflection. If that field is renamed, GetField returns null and SetValue throws.
                typeof(FileDataSource).GetField("uds", System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.NonPublic).SetValue(ds_, ds);
                measName = uds.OList.GetRecord((SmpObjectDB)null);
                objectsToXml = measName;
            }
            return Export.ExportData(bw, exportConfig, measName, objectsToXml, ds_, arch, range, Props, filters as Dictionary<byte, Export.IFilterCollection>, divison, aggMain, aggPQ, aggJaltaro, roundTime, syncTick, average, eType, fixRatio, conversations, out ResultMessage, OnFileFinish, null);
        }


        /// <summary>
        /// Installs the driver packages found in a "driver" folder through pnputil, and reports the
        /// result in a message box.
        /// </summary>
        public static void InstallDriver(IWin32Window parent)
        {
            IntPtr FsRedir = IntPtr.Zero;
            try
            {
                // Looks first in "driver" next to the executable, then in "driver" in its parent
                // folder. The fallback is not checked, so if neither folder exists GetFiles throws
                // and the catch block reports the failure.
                string exe = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                string drvPath = exe + "\\driver";
                if (!Directory.Exists(drvPath))
                {
                    drvPath = Path.GetDirectoryName(exe)+"\\driver";
                }
                // Only .inf files directly in the folder count; if there are none, an error is
                // shown and pnputil is never started.
                if (Directory.GetFiles(drvPath, "*.inf", SearchOption.TopDirectoryOnly).Length == 0)
                {
                    AdvancedMessageBox.Show(parent, string.Format(GlobalTR.Directory0DoesNotContainAnyDriverFilesInf, drvPath), GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return;
                }
                // A 32-bit process on 64-bit Windows would otherwise be redirected to the SysWOW64
                // folder, which has no 64-bit pnputil; redirection stays off until the finally
                // block turns it back on. Only Windows has the redirection (kernel32).
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    Wow64DisableWow64FsRedirection(ref FsRedir);
                // The arguments ask pnputil to add every matching .inf package and install it; the
                // "runas" verb asks for elevation, so the user may see a consent prompt.
                ProcessStartInfo psI = new ProcessStartInfo("pnputil") { Verb = "runas", Arguments = "-i -a \"" + drvPath + "\\*.inf\"" };
                psI.Verb = "runas";
                Process p = new Process() { StartInfo = psI };
                p.Start();
                // The method waits for pnputil to exit so that its exit code can choose the
                // message: 0 means success, anything else means failure.
                p.WaitForExit();
                if (p.ExitCode == 0)
                {
                    AdvancedMessageBox.Show(parent, GlobalTR.DriversInstalledSuccesfully, GlobalTR.Information, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    AdvancedMessageBox.Show(parent, GlobalTR.InstallationOfDeviceDriversFailedForUnknownReasonYouMayProceedWithManualInstallationI2E1298CE, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Install drivers failed", ex);
                AdvancedMessageBox.Show(parent, GlobalTR.InstallationOfDeviceDriversFailedForUnknownReasonYouMayProceedWithManualInstallationI2E1298CE+"\r\n\r\n"+ex.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    Wow64RevertWow64FsRedirection(FsRedir);
            }
        }

        /// <summary>
        /// Links the connect dialog to the service-layer checks. It keeps the session from the
        /// latest Connecting event for CheckDB, the backup link and the file dialog, and it
        /// receives UserId, eUser and ePsw from TestAndConnect for ConnectDbAndTest to read after
        /// OK.
        /// </summary>
        class ConnectProcess : IDisposable
        {

            DBConnectForm connectForm;
            public ConnectProcess(DBConnectForm connectForm)
            {
                this.connectForm = connectForm;
            }
            public Guid UserId;
            public string eUser;
            public string ePsw;
            /// <summary>
            /// The session of the current connection attempt; it is set in sqlConnect_Connecting
            /// and cleared in Dispose.
            /// </summary>
            Session s = null;

            /// <summary>
            /// Sets ReconnectNeeded before anything else, then runs TestAndConnect with ShowError
            /// as the callback for each check. If the checks fail, the global XPO data layer is
            /// disposed and cleared, so no later code uses the layer left by the failed attempt.
            /// </summary>
            public void sqlConnect_Connecting(object sender, DBConnectForm.EventConnectArgs e)
            {
                // The beta switch is read on each attempt, so a change takes effect at the next
                // connect.
                bool useUserPerms = BetaRow.IsEnabled("Users&Groups");
                connectForm.ReconnectNeeded = true;
                s = e.session;
                if (!ServiceFacade.serviceBll.TestAndConnect(e.session, connectForm.serverName, connectForm.databaseName, connectForm.userId, connectForm.password, new ServiceBll.ShowError(ShowError), connectForm.testNTASPerms, useUserPerms, connectForm.selectENVISUser, out UserId, ref eUser, ref ePsw))
                {
                    if (DevExpress.Xpo.XpoDefault.DataLayer != null)
                    {
                        DevExpress.Xpo.XpoDefault.DataLayer.Dispose();
                        DevExpress.Xpo.XpoDefault.DataLayer = null;
                    }
                }
            }
		
		

            /// <summary>
            /// Offers OK, "Install SQL package" and Cancel. The second button runs
            /// InstallSQLPackage_Click, and the check passes only on OK. Like every method below,
            /// it shows its dialog through connectForm.Invoke, so the service layer may call it
            /// from another thread.
            /// </summary>
            private bool ShowIsNotInitialized()
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    using (AdvancedMessageBox box = new AdvancedMessageBox(GlobalTR.Warning, string.Format(GlobalTR.DatabaseIsNotFullyInitialized,connectForm.serverName + "\\" +connectForm.databaseName), MessageBoxIcon.Warning, false, true, DialogResult.OK, GlobalTR.OK, DialogResult.None, GlobalTR.InstallSQLPackage, DialogResult.Cancel, GlobalTR.Cancel, DialogResult.None, null, DialogResult.None, null))
                    {
                        box.Set2ButtonClickEvent(InstallSQLPackage_Click);
                        resp = box.ShowDialog(connectForm) == DialogResult.OK;
                    };


                });
                return resp;
            }

            /// <summary>
            /// When ShowIfCheck returns false the check passes at once; when it returns true, only
            /// OK passes. The same two-step rule holds wherever this pattern is used below.
            /// </summary>
            private bool ShowMixedDB(object addInfo)
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    string str = "";
                    if (Log.IsDebugEnabled)
                    {
                        // addInfo must be a List<string> of the unrelated tables; that list is
                        // only turned into text when debug logging is on.
                        Log.Debug(string.Format("Database: {0} contain other tables: {1}", connectForm.databaseName, string.Join(", ", addInfo as List<string>)));
                    }

                    using (AdvancedMessageBox amb = new AdvancedMessageBox(GlobalTR.Warning, string.Format(GlobalTR.Database0ContainsAlsoDataWhichSeemsNotToBeRelatedToThisSoftwareItMightContainDa82CD8F91, connectForm.databaseName) + str, MessageBoxIcon.Warning, true, MessageBoxButtons.OKCancel))
                    {
                        resp = amb.ShowIfCheck(connectForm, "OtherDB_Warning");
                        resp = !resp || amb.DialogResult == DialogResult.OK;
                    }
                });
                return resp;
            }
            /// <summary>
            /// addInfo is an object array: [0] is the list of tables that appear in more than one
            /// schema, and [1] is an optional list of tables in other schemas. Both are logged as
            /// errors before the warning.
            /// </summary>
            private bool ShowMixedSchemaDB(object addInfo)
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    object[] objs = (object[])addInfo;
                    string tablenamesStr = string.Join(", ", objs[0] as List<string>);

                    Log.Error(string.Format("Database: {0} contains tables in multiple SCHEMAs: {1}", connectForm.databaseName, tablenamesStr));
                    List<string> otherSchemaTables = objs[1] as List<string>;
                    if (otherSchemaTables != null && otherSchemaTables.Count > 0)
                    {
                        Log.Error(string.Format("Database: {0} contains tables in other SCHEMAs: {1}", connectForm.databaseName, string.Join(", ", otherSchemaTables)));
                    }
                    string msg = string.Format(GlobalTR.Database0ContainsTablesInMultipleSchemas, connectForm.databaseName) + " " + GlobalTR.DataFromNonStandardSchemasWillNotBeAccessible + "\r\n" + GlobalTR.ContinueAnyway;
                        using (AdvancedMessageBox amb = new AdvancedMessageBox(GlobalTR.Warning, msg, MessageBoxIcon.Warning, true, MessageBoxButtons.OKCancel))
                    {
                        resp = amb.ShowIfCheck(connectForm, "MixedDB_Warning");
                        resp = !resp || amb.DialogResult == DialogResult.OK;
                    }
                });
                return resp;
            }
            /// <summary>
            /// A null string at addInfo[1] means the user has the permissions to convert the
            /// tables. Then OK/Cancel is offered; without those permissions only an OK button is
            /// shown. The check passes when the dialog returns OK.
            /// </summary>
            private bool ShowOtherSchemaDB(object addInfo)
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    object[] objs = (object[])addInfo;
                    bool haspermissions = (string)objs[1] == null;
                    string tablenamesStr = string.Join(", ", objs[0] as List<string>);

                    Log.Error(string.Format("Database: {0} contains tables in other SCHEMAs: {1}", connectForm.databaseName, tablenamesStr));
                    string msg = string.Format(GlobalTR.Database0ContainsTablesInNonStandardSchema, connectForm.databaseName) + " " + (haspermissions ? GlobalTR.TheyWillBeConvertedToStandardSchema + "\r\n\r\n" + 
                        GlobalTR.ItIsRecommendedToHrefMakeABackupOfTheDatabaseHrefBeforeProceeding
                        : GlobalTR.TheyShouldBeConvertedToStandardSchemaButYouDontHavePermissions);
                    using (AdvancedMessageBox amb = new AdvancedMessageBox(GlobalTR.Warning, msg, MessageBoxIcon.Warning, false, haspermissions ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK))
                    {
                        // The link in the message text starts the interactive backup of the
                        // database being checked.
                        amb.textHyperlinkClick += Mb_textHyperlinkClick;
                        resp = amb.ShowDialog(connectForm) == DialogResult.OK;
                    }
                });
                return resp;
            }

            /// <summary>
            /// Only informs the user; it always returns false, so the connection stops here.
            /// </summary>
            private bool ShowNoEnvisDB()
            {
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    AdvancedMessageBox.Show(connectForm, string.Format(GlobalTR.Database0DoesNotContainAnyDataRelatedToThisSoftwareAndItContainsDataFromOtherAA3E47811, connectForm.databaseName), GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                });
                return false;
            }
            /// <summary>
            /// addInfo holds [0] the new version, [1] the current version, [2] an optional product
            /// version and [3] an optional note that means the update cannot be done. For example,
            /// with [3] null the text says the database will be updated, OK/Cancel is offered, and
            /// OK passes. If addInfo is not an array, the plain update text is used.
            /// </summary>
            private bool ShowDBIsOlder(object addInfo)
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    bool show;
                    string msg;
                    object[] obj=addInfo as object[];
                    if (obj!=null)
                    {
                        show=obj[3]==null;
                        if (show)
                        {
                            msg=GlobalTR.DatabaseIsOlderThenUsedSoftware+ " "+ GlobalTR.YourDatabaseWillBeUpdated+"\r\n\r\n"
                                + GlobalTR.ItIsRecommendedToHrefMakeABackupOfTheDatabaseHrefBeforeProceeding;
                        }
                        else
                        {
                            msg=GlobalTR.DatabaseIsOlderThanUsedSoftwareButYouDonTHaveRequiredPermissionsToUpdateIt;
                        }
                        msg+="\r\n\r\n"+GlobalTR.ActualVersion+": "+obj[1]?.ToString();
                        if (obj[2]!=null)
                        {
                            msg+=" ("+ Application.ProductName+": " +obj[2]?.ToString()+")";
                        }
                        msg+="\r\n"+GlobalTR.NewVersion+": "+obj[0]?.ToString();
                        if (obj[3]!=null)
                        {
                            msg+="\r\n"+obj[3]?.ToString();
                        }
                    }
                    else
                    {
                        show=true;
                        msg=GlobalTR.DatabaseIsOlderThenUsedSoftware+" "+ GlobalTR.YourDatabaseWillBeUpdated
                               + "\r\n\r\n" + GlobalTR.ItIsRecommendedToHrefMakeABackupOfTheDatabaseHrefBeforeProceeding;
                    }
                    using (AdvancedMessageBox amb = new AdvancedMessageBox(GlobalTR.Warning,
                        msg,
                        MessageBoxIcon.Warning, false, show ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK))
                    {
                        amb.textHyperlinkClick += Mb_textHyperlinkClick;
                        resp = amb.ShowDialog(connectForm) == DialogResult.OK;
                    }
                });
                return resp;
            }

            /// <summary>
            /// Backs up the database named in the connect form through the shared facade instance,
            /// using the session of the current attempt and the clicked control's parent as owner.
            /// </summary>
            private void Mb_textHyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
            {
                _instance.BackUpDB((sender as Control).Parent, connectForm.databaseName, s);
            }

            /// <summary>
            /// Passes at once when FixDBMessageBox.CheckDB reports no problem. Otherwise the fix
            /// dialog is shown, and only an Ignore result lets the connection go on. If the check
            /// throws, the user decides with OK/Cancel.
            /// </summary>
            private bool CheckDB()
            {
                try
                {
                    long dataLen;
                    int rowCount;
                    if (FixDBMessageBox.CheckDB(s, out dataLen, out rowCount))
                    {
                        return true;
                    }

                    bool res = false;
                    connectForm.Invoke((SimpleDelegate)delegate ()
                    {
                        using (FixDBMessageBox fixDBMessageBox = new FixDBMessageBox(s, dataLen, rowCount, connectForm.databaseName, true))
                        {
                            res = fixDBMessageBox.ShowDialog(connectForm) == DialogResult.Ignore;
                        }
                    });
                    return res;
                }
                catch (Exception ex)
                {
                    Log.Error("Error in CheckDB", ex);
                    bool res = true;
                    connectForm.Invoke((SimpleDelegate)delegate ()
                    {
                        res = AdvancedMessageBox.Show(connectForm, GlobalTR.AnErrorOccurredDuringDatabaseCheckingContinueAnyway, GlobalTR.Error, MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1) == DialogResult.OK;
                    });
                    return res;
                }
            }

            /// <summary>
            /// addInfo is either a Version, which gives a message with no way to continue, or the
            /// array [database version, minimum version, minimum software build]. For example, 2.5
            /// against a minimum of 3.0 compares majors 2 &lt; 3 and blocks; 3.1 against 3.0 only
            /// warns, and a suppressed (None) or OK answer passes. Any other addInfo returns false.
            /// </summary>
            private bool ShowSoftwareIsOlder(object obj)
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    var swBldVer = obj as Version;
                    if (swBldVer != null)
                    {
                        AdvancedMessageBox.Show(connectForm, string.Format(GlobalTR.SoftwareIsOlderThanDatabaseInstallNewSoftware0OrNewer, swBldVer), GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        resp = false;
                    }
                    else
                    {
                        var arr = obj as object[];
                        if (arr != null)
                        {
                            var dbVer = arr[0] as Version;
                            var dbMinVer = arr[1] as Version;
                            var swBldMinVer = arr[2] as Version;

                            if (dbVer.Major < dbMinVer.Major)
                            {
                                string msg= GlobalTR.SoftwareIsOlderThanDatabase+"\r\n"
                                + GlobalTR.InstallNewSoftware + " (" + string.Format(GlobalTR.Num0OrCompatible, swBldMinVer) + ")";

                                AdvancedMessageBox.Show(connectForm, msg, GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            }
                            else
                            {
                                string msg = GlobalTR.SoftwareIsOlderThanDatabase + "\r\n"
                                    + GlobalTR.ItIsRecommendedToInstallNewSoftware + " (" + string.Format(GlobalTR.Num0OrCompatible, swBldMinVer) + ")\r\n"
                                    + GlobalTR.ContinueAnyway;
                                var res = AdvancedMessageBox.ShowIfCheck(connectForm, GlobalTR.Warning, msg, MessageBoxIcon.Warning, MessageBoxButtons.OKCancel, "SwIsOlder");
                                resp = res == DialogResult.None || res == DialogResult.OK;
                            }
                        }
                    }
                });
                return resp;
            }
            /// <summary>
            /// The text in str is added below the warning; the check follows the ShowIfCheck rule
            /// described above.
            /// </summary>
            private bool ShowNoPermission(string str)
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    using (AdvancedMessageBox amb = new AdvancedMessageBox(GlobalTR.Warning, string.Format(GlobalTR.YouDonTHaveAllPermissionsForDatabase0SomeFeaturesMayNotWorkCorrectlyContinueEEBB26B9, connectForm.databaseName) + "\r\n" + str, MessageBoxIcon.Warning, true, MessageBoxButtons.OKCancel))
                    {
                        resp = amb.ShowIfCheck(connectForm, "Permission_Warning");
                        resp = !resp || amb.DialogResult == DialogResult.OK;
                    }
                });
                return resp;
            }

            /// <summary>
            /// Only informs the user about the missing read permission and always returns false.
            /// </summary>
            private bool ShowNoReadPermission(string str)
            {
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    AdvancedMessageBox.Show(connectForm, string.Format(GlobalTR.YouDonTHavePermissionsToReadForDatabase0, connectForm.databaseName) + "\r\n" + str, GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                });
                return false;
            }

            /// <summary>
            /// addInfo is a string array whose item [0] is the proposed FILESTREAM path; the choice
            /// is written back into that item. Ignore sets it to null and passes. Create (OK) keeps
            /// it and passes. Change path (Yes) passes only if a new location is picked, and it
            /// stores that location. Cancel fails.
            /// </summary>
            private bool ShowFileStreamDB(object addInfo)
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    string msg = string.Format(GlobalTR.Database01DoesNotContainFILESTREAMDoYouWantToCreateNewFILESTREAMFolderForYour333BA41D, connectForm.serverName, connectForm.databaseName);
                    string[] objs = addInfo as string[];
                    string path = objs[0];
                    msg += "\r\n\r\n" + path;
                    using (AdvancedMessageBox amb = new AdvancedMessageBox("", msg, MessageBoxIcon.Information, false, false, DialogResult.OK, GlobalTR.Create, DialogResult.Yes, GlobalTR.ChangePath, DialogResult.Ignore, GlobalTR.Ignore, DialogResult.Cancel, GlobalTR.Cancel, DialogResult.None, null))
                    {
                        DialogResult r = amb.ShowDialog(connectForm);
                        if (r == DialogResult.Ignore)
                        {
                            objs[0] = null;
                            resp = true;
                        }
                        else if (r == DialogResult.OK)
                        {
                            resp = true;
                        }
                        else
                        {
                            resp = false;
                            if (r == DialogResult.Yes)
                            {
                                try
                                {
                                    using (SaveDBFileForm sf = new SaveDBFileForm(s, path, true, false))
                                    {
                                        if (sf.ShowDialog(connectForm) == DialogResult.OK)
                                        {
                                            objs[0] = sf.File;
                                            resp = true;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.Error(ex);
                                }
                            }
                        }
                    }
                });
                return resp;
            }

            /// <summary>
            /// Warns that the server lacks FILESTREAM support; the check follows the ShowIfCheck
            /// rule.
            /// </summary>
            private bool ShowFileStreamUnsupport()
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    using (AdvancedMessageBox amb = new AdvancedMessageBox(GlobalTR.Warning,
                        string.Format(GlobalTR.Server0DoesNotSupportFILESTREAMFeature1WillUseBasicDatabaseModelForThisServerCF3684D8,
                        connectForm.serverName, Application.ProductName), MessageBoxIcon.Warning,
                    true, MessageBoxButtons.OKCancel))
                    {
                        resp = amb.ShowIfCheck(connectForm, "ServerSupportFILESTREAM");
                        resp = !resp || amb.DialogResult == DialogResult.OK;
                    }
                });
                return resp;
            }

            /// <summary>
            /// The buttons are Skip (OK), Enable (Yes) and Cancel. ignore.Item becomes true for
            /// Skip or a suppressed box. The method returns true for Skip, Enable or suppression,
            /// so Enable gives ignore false and a return of true, while Cancel gives false for
            /// both.
            /// </summary>
            private bool ShowFileStreamDisabled(QUADETOR.Types.TupleC<bool> ignore)
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    using (AdvancedMessageBox amb = new AdvancedMessageBox(GlobalTR.Warning,
                        string.Format(GlobalTR.FILESTREAMFeatureIsDisabledOn0Server + "\r\n"
                        + GlobalTR.ItIsRecommendedToEnableItInServerConfigurationForBetterPerfromance,
                        connectForm.serverName), MessageBoxIcon.Warning,
                    true, true, DialogResult.OK, GlobalTR.Skip, DialogResult.Yes, GlobalTR.Enable, DialogResult.Cancel, GlobalTR.Cancel, DialogResult.None, null, DialogResult.None, null))
                    {
                        resp = amb.ShowIfCheck(connectForm, "ServerDisabledFILESTREAM");
                        resp = !resp || amb.DialogResult == DialogResult.OK;
                        ignore.Item = resp;
                        resp = resp || amb.DialogResult == DialogResult.Yes;
                    }
                });
                return resp;
            }
            /// <summary>
            /// Both FILESTREAM error prompts pass only when the user answers OK.
            /// </summary>
            private bool ShowFileStreamGetStateError()
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    resp = AdvancedMessageBox.Show(connectForm, GlobalTR.SomeErrorOccurredDuringFILESTREAMStateDetectionContinueAnyway, GlobalTR.Error, MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1) == DialogResult.OK;
                });
                return resp;
            }

            private bool ShowFileStreamError()
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    resp = AdvancedMessageBox.Show(connectForm, GlobalTR.SomeErrorOccurredDuringPreparationSupportForFILESTREAMContinueAnyway, GlobalTR.Error, MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1) == DialogResult.OK;
                });
                return resp;
            }

            /// <summary>
            /// Yes/No prompt: the check passes when the box is suppressed or the answer is Yes.
            /// </summary>
            private bool ShowNoPermsService()
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    using (AdvancedMessageBox amb = new AdvancedMessageBox(GlobalTR.Warning, GlobalTR.ServiceDoesnTHaveRequiredPermissionsForSelectedDatabaseDoYouWantToSetThisPermissionC4FA3716, MessageBoxIcon.Warning, true, MessageBoxButtons.YesNo))
                    {
                        resp = amb.ShowIfCheck(connectForm, "PermissionService_Warning");
                        resp = !resp || amb.DialogResult == DialogResult.Yes;
                    }
                });
                return resp;
            }

            /// <summary>
            /// Only informs the user; it always returns true, so the connection goes on without the
            /// permissions.
            /// </summary>
            private bool ShowCantAddPermsService()
            {
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    using (AdvancedMessageBox amb = new AdvancedMessageBox(GlobalTR.Warning, GlobalTR.RequiredPermissionsCanTBeSet, MessageBoxIcon.Warning, true, MessageBoxButtons.OK))
                    {
                        amb.ShowIfCheck(connectForm, "CantAddPermsService_Warning");
                    };
                });
                return true;
            }

            /// <summary>
            /// addInfo is a byte count. GetPrefixUnit picks a unit prefix and a scale factor, and
            /// the scaled amount with its unit appears in the OK/Cancel prompt.
            /// </summary>
            private bool MoveDataToFS(long addInfo)
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    double multiply = 1;
                    String multiplierUnit = QUADETORConvert.GetPrefixUnit("B", addInfo, ref multiply);
                    resp = AdvancedMessageBox.Show(connectForm, string.Format(GlobalTR.Num001OfDataWillBeMovedToAFilestreamThatMayTakeAWhile, (addInfo * multiply), multiplierUnit), GlobalTR.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK;
                });
                return resp;
            }

            /// <summary>
            /// funkce zobrazeni chybove hlasky pri pokusu se pripojit k databazi v jednom z moznych stavu
            /// </summary>
            /// <param name="error">typ chyby</param>
            /// <param name="addInfo">pripadne doplnujici informace</param>
            /// <returns>zda pokracovat dale</returns>
            private bool ShowError(ServiceBll.DBError error, object addInfo)
            {
                switch (error)
                {
                    case ServiceBll.DBError.OK:
                        return true;
                    case ServiceBll.DBError.IsNotInitialized:
                        return ShowIsNotInitialized();
                    case ServiceBll.DBError.MixedDB:
                        return ShowMixedDB(addInfo);
                    case ServiceBll.DBError.NoEnvisDB:
                        return ShowNoEnvisDB();
                    case ServiceBll.DBError.DbIsOlder:
                        return ShowDBIsOlder(addInfo);
                    case ServiceBll.DBError.SoftwareIsOlder:
                        return ShowSoftwareIsOlder(addInfo);
                    case ServiceBll.DBError.NoPermission:
                        return ShowNoPermission((string)addInfo);
                    case ServiceBll.DBError.NoReadPermission:
                        return ShowNoReadPermission((string)addInfo);
                    case ServiceBll.DBError.FileStreamDB:
                        return ShowFileStreamDB(addInfo);
                    case ServiceBll.DBError.FileStreamUnsupport:
                        return ShowFileStreamUnsupport();
                    case ServiceBll.DBError.FileStreamDisabled:
                        return ShowFileStreamDisabled(addInfo as QUADETOR.Types.TupleC<bool>);
                    case ServiceBll.DBError.FileStreamGetStateError:
                        return ShowFileStreamGetStateError();
                    case ServiceBll.DBError.FileStreamError:
                        return ShowFileStreamError();
                    case ServiceBll.DBError.NoPermissionService:
                        return ShowNoPermsService();
                    case ServiceBll.DBError.CantAddPermissionService:
                        return ShowCantAddPermsService();
                    case ServiceBll.DBError.CheckDB:
                        return CheckDB();
                    case ServiceBll.DBError.MoveDataToFS:
                        return MoveDataToFS((long)addInfo);
                    case ServiceBll.DBError.CreateUser:
                        return CreateUser((QUADETOR.Types.TupleC<string, string, string, string, string>)addInfo);
                    case ServiceBll.DBError.SelectUser:
                        return SelectUser((QUADETOR.Types.TupleC<string, string, string, string, string>)addInfo);
                    case ServiceBll.DBError.SaveKredenc:
                        return SaveKredenc((QUADETOR.Types.TupleC<string, string, string, string, string>)addInfo);
                    case ServiceBll.DBError.NoBeta:
                        return NoBeta();
                    case ServiceBll.DBError.UpdateProceduresFailed:
                        return ShowUpdateProceduresFailed();
                    case ServiceBll.DBError.Unexpected:
                        return ShowUnexpected((Exception)addInfo);
                    case ServiceBll.DBError.SingleUser:
                        return ShowSingleUser();
                    case ServiceBll.DBError.MultiUserFailed:
                        return MultiUserFailed((Exception)addInfo);
                    case ServiceBll.DBError.MixedSchemaDB:
                        return ShowMixedSchemaDB(addInfo);
                    case ServiceBll.DBError.OtherSchemaDB:
                        return ShowOtherSchemaDB(addInfo);
                }
                return false;
            }
            /// <summary>
            /// The check passes on OK; nothing else changes here.
            /// </summary>
            private bool ShowSingleUser()
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    resp = AdvancedMessageBox.Show(connectForm, GlobalTR.MultiUserModeIsRequiredButTheDatabaseIsInSingleUserModeDoYou, GlobalTR.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK;
                });
                return resp;
            }

            /// <summary>
            /// Shows the exception text and always returns false; the two methods below do the same
            /// for failed procedure updates and unexpected errors.
            /// </summary>
            private bool MultiUserFailed(Exception ex)
            {
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    AdvancedMessageBox.Show(connectForm, GlobalTR.SwitchingToMultiUserModeFailed + "\r\n\r\n" + ex.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                });
                return false;
            }

            private bool ShowUpdateProceduresFailed()
            {
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    AdvancedMessageBox.Show(connectForm, GlobalTR.UpdateOfSQLProceduresFailed + "\r\n"
                        + GlobalTR.CheckLogFileForAdditionalInfo, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                });
                return false;
            }

            private bool ShowUnexpected(Exception ex)
            {
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    AdvancedMessageBox.Show(connectForm, GlobalTR.UnexpectedErrorOccurred + "\r\n\r\n" + QUADETORConvert.GetExceptionMsg(ex), GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                });
                return false;
            }

            /// <summary>
            /// Ampersands are doubled so that they show as literal characters and are not read as
            /// mnemonic markers. The check passes on OK.
            /// </summary>
            private bool NoBeta()
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    string msg = string.Format(GlobalTR.Database0IsUsingThe1BetaFeature, connectForm.serverName + "\\" +connectForm.databaseName, GlobalTR.UsersFolders) + "\r\n"
                    + string.Format(GlobalTR.Press0ToTemporarilyEnableItForTheCurrentConnectionInThe1Application, GlobalTR.OK, "ENVIS");
                    msg = msg.Replace("&", "&&");
                    resp = AdvancedMessageBox.Show(connectForm, msg, GlobalTR.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK;
                });
                return resp;
            }

            /// <summary>
            /// The tuple carries: Item1 the user name (in and out), Item2 the password (out), Item3
            /// an earlier login error, Item4 a value passed to the login form, and Item5 an
            /// optional window title. The user id and password are written back even when the
            /// dialog is cancelled.
            /// </summary>
            private bool SelectUser(QUADETOR.Types.TupleC<string, string, string, string, string> addInfo)
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    string err = addInfo.Item3;
                    if (err != null)
                    {
                        AdvancedMessageBox.Show(connectForm, string.Format(GlobalTR.LoginFailedForUser0, addInfo.Item1) + "\r\n" + err, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }

                    using (UserLoginForm loginForm = new UserLoginForm(addInfo.Item1, null, addInfo.Item4, null))
                    {
                        if (addInfo.Item5 != null)
                        {
                            loginForm.Text = addInfo.Item5;
                        }
                        resp = loginForm.ShowDialog(connectForm) == DialogResult.OK;
                        addInfo.Item1 = loginForm.UserId;
                        addInfo.Item2 = loginForm.Password;
                    }
                });
                return resp;
            }
            /// <summary>
            /// With no error and no Item5, Yes passes without any form, No goes on to the create
            /// form, and Cancel fails. With no error and an Item5, OK passes and anything else
            /// fails. With an error, the failure is shown; then a set Item5 fails, and otherwise
            /// the create form opens filled with the failed credentials.
            /// </summary>
            private bool CreateUser(QUADETOR.Types.TupleC<string, string, string, string, string> addInfo)
            {
                bool resp = false;
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    string err = addInfo.Item3;
                    string changeLog = addInfo.Item5;
                    if (err == null)
                    {
                        if (changeLog == null)
                        {
                            DialogResult r = AdvancedMessageBox.Show(connectForm, GlobalTR.ThereIsNoAnyUser + " " + GlobalTR.CreateNewAdminUserFromCurrentLogin, GlobalTR.Warning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            if (r == DialogResult.Yes)
                            {
                                resp = true;
                                return;
                            }
                            else if (r == DialogResult.No)
                            {
                            }
                            else
                            {
                                resp = false;
                                return;
                            }
                        }
                        else
                        {
                            if (AdvancedMessageBox.Show(connectForm, GlobalTR.ThereIsNoAnyUser + " " + GlobalTR.CreateNewAdminUserFromCurrentLogin, GlobalTR.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                            {
                                resp = true;
                                return;
                            }
                            else
                            {
                                resp = false;
                                return;
                            }
                        }
                    }
                    else
                    {
                        AdvancedMessageBox.Show(connectForm, string.Format(GlobalTR.CreateUserFailedForUser0, addInfo.Item1) + "\r\n" + err, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                    if (changeLog != null)
                    {
                        resp = false;
                        return;
                    }

                    using (UserCreateForm createForm = new UserCreateForm(err == null ? null : addInfo.Item1, err == null ? null : addInfo.Item2, false, false, null))
                    {
                        resp = createForm.ShowDialog(connectForm) == DialogResult.OK;
                        addInfo.Item1 = createForm.UserId;
                        addInfo.Item2 = createForm.Password;
                    }

                });
                return resp;
            }

            /// <summary>
            /// Hands Item4, Item1 and Item2 to GuiHelper.SaveKredenc on the form's thread and
            /// always returns true.
            /// </summary>
            private bool SaveKredenc(QUADETOR.Types.TupleC<string, string, string, string, string> addInfo)
            {
                connectForm.Invoke((SimpleDelegate)delegate ()
                {
                    QUADETOR.GUILib.GuiHelper.SaveKredenc(connectForm, addInfo.Item4, addInfo.Item1, addInfo.Item2);
                });
                return true;
            }

            /// <summary>
            /// Starts the installer next to the executable elevated with "-PRE" and does not wait
            /// for it. Without the installer, it opens the folder; if the folder is missing, it
            /// shows a warning. Exceptions are only logged.
            /// </summary>
            private void InstallSQLPackage_Click(object sender, EventArgs e)
            {
                try
                {
                    string exe = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                    string exFile;
                    if(File.Exists(exFile =exe+"\\Prerequisities.Installer.exe"))
                    {
                        ProcessStartInfo psI = new ProcessStartInfo(exFile, "-PRE") { Verb = "runas" };
                        Process p = new Process() { StartInfo = psI };
                        p.Start();
                    } else if (Directory.Exists(exe))
                    {
                        Process.Start(exe);
                    }
                    else
                    {
                        AdvancedMessageBox.Show(connectForm, string.Format(GlobalTR.Path0DoesnTExist, exe), GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Error while InstallSQLPackage", ex);
                }
            }

            /// <summary>
            /// Starts the server through SmoHelper and runs the table check with the same ShowError
            /// callbacks. It drops the database only if that check passes. If it is the database
            /// currently connected, the XPO data layer is cleared and a reconnect is flagged first.
            /// </summary>
            public bool sqlConnect_DropDB(DBConnectForm DbForm, EventArgs e)
            {
                if (DbForm != null)
                {
                    SmoHelper.StartServer(DbForm.serverName);
                    if (!ServiceFacade.serviceBll.CheckENVISTables(SmoHelper.getTables(DbForm.serverName, DbForm.databaseName, DbForm.userId, DbForm.password), new ServiceBll.ShowError(ShowError)))
                    {
                        return false;
                    }
                    if (DataLayerHelper.serverName==DbForm.serverName && DataLayerHelper.databaseName==DbForm.databaseName)
                    {
                        XpoDefault.DataLayer = null;
                        DbForm.ReconnectNeeded = true;
                    }
                    return DropDatabase(DbForm.serverName, DbForm.databaseName, DbForm.userId, DbForm.password);
                }
                return false;
            }

            public bool DropDatabase(string serverName, string databaseName, string user, string password)
            {
                return ServiceFacade.instance.DropDatabase(serverName, databaseName, user, password);
            }

            /// <summary>
            /// Only drops the references; neither the form nor the session is disposed here.
            /// </summary>
            public void Dispose()
            {
                connectForm = null;
                s = null;
            }
        }
    }
}
