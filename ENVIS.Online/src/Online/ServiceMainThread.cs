/*
 * Dispatches each incoming remoting message by the request string in its header and usually
 * answers by sending the same message back through the shared queues object, with its body filled
 * in or replaced. Requests with fixed names are tested first, such as debug, licence, mail, MQTT,
 * plugin, backup and export operations. Only when none of them matches does the header's device id
 * decide between handling a per-device request and returning a "device not selected" error. While
 * a configuration migration is pending, normal dispatch is suspended. The method shares service
 * state such as queues, DevList, ActData and the plugin references with the rest of the partial
 * class, and any exception ends the call with a fatal log entry.
 */
using DevExpress.Xpo;
using ENVIS.Business;
using ENVIS.DAL;
using ENVIS.Facade;
using ENVIS.Model;
using ENVIS.Model.Base;
using ENVIS.Online.Backup;
using ENVIS.Online.Export;
using ENVIS.Online.ProcessMessages;
using ENVIS.Online.Timers;
using QUADETOR.File.Compress;
using QUADETOR.Lib;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using log4net.Appender;
using log4net.Core;
using Microsoft.Data.SqlClient;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Messaging;
using System.Security.Cryptography;
using System.ServiceProcess;

namespace ENVIS.Online
{
    /// <summary>
    /// Basic ENVIS service process
    /// </summary>
    public partial class ServiceMainThread
    {
        /// <summary>
        /// Method receives message. Dispatcher function.
        /// </summary>
        /// <param name="Mes"></param>
        public void Work(QUADETOR.Remoting.Message.Msg Mes)
        {

            // Every branch runs inside this try. An exception from any handler stops processing of
            // this message and is logged as fatal by the catch at the end, and no error reply is
            // sent. This includes a NullReferenceException when a branch reads a body the client
            // did not send.
            try
            {
                // Runs on every message before dispatch, ahead of any branch that puts a
                // Resources.GlobalTR text into a reply.
                SetLanguage();
                // Almost every branch answers through queues, so without it the message is logged
                // and dropped rather than processed with no way to reply.
                if (null == queues)
                {
                    ServiceLog.Error("Queues not initialized");
                    return;
                }

                // While NewConfigFolder is set, no ordinary request is served. A MIGRATECONFIGS
                // message is handed to CopyOldConfig, and any other message either starts the
                // migration or is dropped. The block always returns without answering the original
                // request.
                if (NewConfigFolder)
                {
                    if (Mes.hd.Req == "MIGRATECONFIGS")
                    {
                        // MIGRATECONFIGS is handled only inside this block and appears nowhere in
                        // the dispatch list below, so it is the only request that reaches a
                        // handler during migration.
                        CopyOldConfig(Mes);
                    }
                    else if (copyOldConfigInProgress)
                    {
                        // wait 
                    }
                    else
                    {
                            // The first ordinary request after the folder change is turned into
                            // the migration request itself. Its name is replaced and its body
                            // discarded, so whatever the client originally asked for is not
                            // carried out and has to be sent again later.
                            Mes.hd.Req = "MIGRATECONFIGS";
                            Mes.bd = new MsgBody();

                        // The old configuration path is looked up again each time the migration is
                        // triggered and compared with the cached oldCfgDir. On a mismatch the
                        // change is logged and the cache adopts the new path, so the request
                        // always carries the value just found. Example: cached "A" and found "B"
                        // give one error log entry and ListString ["B"].
                        string oldConfigDir = FindOldConfigDir();                      
                        if (oldCfgDir != oldConfigDir){
                            ServiceLog.Error("Old config path changed from '" + oldCfgDir + "' to '" + oldConfigDir + "'.");
                            oldCfgDir = oldConfigDir; // toto slouží jako fallback v budoucnu, když se cesta k staré konfiguraci změní
                        } 
                        Mes.bd.ListString = new List<string> { oldCfgDir };

                        queues.SerializeAndSend(Mes);
                        // Raised only after the send. If SerializeAndSend throws, the flag stays
                        // clear and the next incoming message repeats the attempt. Once the flag
                        // is set, later messages fall into the waiting branch and are dropped.
                        copyOldConfigInProgress = true;
                    }
                    return;
                }
                // Answers in a fresh body with the service account's roaming and local application
                // data folders in one string, separated by five spaces.
                if (Mes.hd.Req == "APP")
                {
                    Mes.bd = new MsgBody();

                    Mes.bd.ServiceMessage = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    Mes.bd.ServiceMessage += "     " + Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DEBUG_CLEARACTDATA")
                {
                    // Clears the cached actual data and sends no reply.
                    ActData.ClearAll();
                    return;
                }
                else if (Mes.hd.Req == "LICENSES_ADDKEYS")
                {

                    // The keys are read from the request body's byte-array list, so this branch
                    // expects a body. The returned text is held aside because GetDevicesForLicForm
                    // fills the message before the reply is built.
                    string ret = LicDevManage.AddLicenseKey(Mes.bd.ListByteArray);

                    GetDevicesForLicForm(Mes);

                    // Assigned after GetDevicesForLicForm so the result text lands on whatever
                    // body that call leaves in Mes.
                    Mes.bd.String = ret;

                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "LICENSES_STARTTRIAL")
                {

                    // Starts the trial, then attaches the same device listing as the "LD" request,
                    // so the reply reflects the licence state after the change.
                    LicDevManage.StartTrial();

                    GetDevicesForLicForm(Mes);

                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DEBUG_EXPORTACTDATA")
                {
                    Mes.bd = new MsgBody();
                    // Replies in a fresh body, with whatever ActData.ToFile returns for the
                    // header's device placed in ServiceMessage.
                    Mes.bd.ServiceMessage = ActData.ToFile(Mes.hd.Device);
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DEBUG_GETDATATOPOLOGY")
                {
                    // GetDataTopology fills the message in place, and this branch only sends it.
                    GetDataTopology(Mes);
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DEBUG_DISCONNECT")
                {
                    // Each DEBUG_DISCONNECT flips the flag, so two calls restore the starting
                    // state. The reply reads "Disabled" when the flag ends up true and "Enabled"
                    // when it ends up false, and it is written into the existing body.
                    DisconnectionDebug = !DisconnectionDebug;
                    Mes.bd.ServiceMessage = "AutoDisconnect " + (DisconnectionDebug ? "Disabled" : "Enabled");

                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DEBUG_GCCOLLECT")
                {
                    ServiceLog.Error("Testing Message Box");
                    // MessageBox.Show is modal and blocks this dispatching thread until it is
                    // answered. The Yes, No or other result is only written to the error log, then
                    // a full garbage collection is forced. No reply is sent for this request.
                    var res = System.Windows.Forms.MessageBox.Show("test", "test", System.Windows.Forms.MessageBoxButtons.YesNo);
                    if (res == System.Windows.Forms.DialogResult.Yes)
                    {
                        ServiceLog.Error("Message Box:YES");
                    }
                    else if (res== System.Windows.Forms.DialogResult.No)
                    {
                        ServiceLog.Error("Message Box:NO");
                    }
                    else
                    {
                        ServiceLog.Error("Message Box:???" + res.ToString());
                    }

                    GC.Collect();


                    return;
                }
                else if (Mes.hd.Req == "DEBUG_GETDATANOVARM")
                {
                    Mes.bd = new MsgBody();
                    // Returns, as ListInfoData in a fresh body, the actual data that
                    // ActData.GetData gives for the header's device with the fixed second argument
                    // 1.
                    Mes.bd.ListInfoData = ActData.GetData(Mes.hd.Device, 1);
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DEBUG_TOPOLOGYLIST")
                {
                    // Sends the device list together with each device's new-style alarm setting.
                    // Devices for which GetForNew returns null are skipped, so ListAlarmC can be
                    // shorter than ListAvailableDevice and positions in the two lists need not
                    // match. Example: with three devices and no alarm for the middle one, two
                    // alarm entries are returned.
                    Mes.bd.ListAvailableDevice = DevList.GetList();
                    Mes.bd.ListAlarmC = new List<AlarmC_NEW>();

                    foreach (AvailableDevice device in Mes.bd.ListAvailableDevice)
                    {
                        AlarmC_NEW ac = AlarmsNew.GetForNew(device.DevIdentNmbr);
                        if (ac != null) Mes.bd.ListAlarmC.Add(ac);
                    }
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "SNMP_SETSNMP")
                {
                    // Only the listener flag of the SNMP setting is applied here. A missing body
                    // or setting is ignored, and no reply is sent either way.
                    if (null != Mes.bd && null != Mes.bd.SNMPSetting)
                    {
                        SNMP.EnableDisable(Mes.bd.SNMPSetting.ListenerEnabled);
                    }
                    return;
                }
                else if (Mes.hd.Req == "TESTMESSAGE")
                {
                    // Accepted and ignored without a reply.
                    return;
                }
                else if (Mes.hd.Req == "TESTMESSAGE2")
                {
                    // A missing or empty ListInt64 switches the test off. Otherwise the test is
                    // switched on and only the first value is passed to DP_PerfomanceTest; further
                    // values are ignored. Example: [500, 7] runs the test with 500. No reply is
                    // sent.
                    if (Mes.bd.ListInt64 == null || Mes.bd.ListInt64.Count == 0)
                        TestEnabled = false;
                    else
                    {
                        TestEnabled = true;
                        DP_PerfomanceTest(Mes.bd.ListInt64[0]);
                    }

                    return;
                }
                else if (Mes.hd.Req == "GETCONNSTATE")
                {
                    // Builds one entry per communication channel reported by DevList, each ending
                    // in two spaces, CRLF and two spaces. Example: {"COM1": true, "COM2": false}
                    // gives "Channel COM1 is open  \r\n  Channel COM2 is closed  \r\n  ". With no
                    // channels the message is empty.
                    string conn = "";

                    foreach (KeyValuePair<string, bool> commState in DevList.GetCommChannels())
                    {
                        conn += string.Format("Channel {0} is {1}  \r\n  ", commState.Key, commState.Value ? "open" : "closed");
                    }

                    Mes.bd = new MsgBody();
                    Mes.bd.ServiceMessage = conn;

                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "BACKUPDEVLIST")
                {
                    // DevList.Export fills the message itself and this branch sends it back. The
                    // LOADDEVLISTBACKUP, BACKUP_SAVE and BACKUP_LOAD branches below follow the
                    // same pattern: the handler runs, then the message is sent.
                    DevList.Export(Mes);
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "LOADDEVLISTBACKUP")
                {
                    DevList.Import(Mes);
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "BACKUP_SAVE")
                {
                    BackupSave(Mes);
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "BACKUP_LOAD")
                {
                    BackupLoad(Mes);
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "LD")
                {
                    // Returns the device listing used for licensing, the same listing the licence
                    // branches above attach after their changes.
                    GetDevicesForLicForm(Mes);
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "ALARMS_SETSETTING")
                {
                    // The setting is assigned and then read back into the reply, so the client
                    // receives what the property holds after assignment rather than a plain echo
                    // of its input. MQTT_SETSETTING and SETMAILNTF below use the same pattern.
                    AlrmList.Alarm_set = Mes.bd.AlarmsSetting;
                    Mes.bd.AlarmsSetting = AlrmList.Alarm_set;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "ALARMS_GETSETTING")
                {
                    Mes.bd.AlarmsSetting = AlrmList.Alarm_set;
                    // Mail settings are added only when the mail service exists; otherwise the
                    // reply carries just the alarm setting.
                    if (null != SendMail) Mes.bd.MailStruct = SendMail.Mail_set;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "GETMAILNTF")
                {
                    Mes.bd.MailStruct = SendMail.Mail_set;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "MQTT_GETSETTING")
                {
                    Mes.bd.MQTTSettting = MQTTsvc.MQTTSettting;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "MQTT_SETSETTING")
                {
                    MQTTsvc.MQTTSettting= Mes.bd.MQTTSettting;
                    Mes.bd.MQTTSettting = MQTTsvc.MQTTSettting;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "SETMAILNTF")
                {
                    SendMail.Mail_set = Mes.bd.MailStruct;
                    Mes.bd.MailStruct = SendMail.Mail_set;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "SENDMAILREPORT")
                {
                    // No send happens here for SENDMAILREPORT, and likewise for MAILGROUPSETTING,
                    // GETLOGFILE, GETTIMESYNCLIST and RETURNCOM below. Any reply to these requests
                    // is left to the called method.
                    SendMailReport(Mes);
                    return;
                }
                else if (Mes.hd.Req == "MAILGROUPSETTING")
                {
                    SendMail.SetMailGroup(Mes);
                    return;
                }
                else if (Mes.hd.Req == "GETMAILGROUPS")
                {
                    Mes.bd=new MsgBody();
                    // Fresh body holding only the mail groups, so nothing else the client sent
                    // comes back.
                    Mes.bd.ListEmailGroups = SendMail.GetMailGroups();
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "GETLOGFILE")
                {
                    GetLogFile(Mes);
                    return;
                }
                else if (Mes.hd.Req == "GETAVAILABLELOGS")
                {
                    // The available log names are returned in ListofStrings of the existing body.
                    Mes.bd.ListofStrings = GetListOfLogs();
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "GETDEVICELIST")
                {
                    // The null-conditional leaves ListAvailableDevice null when DevList has not
                    // been created, so the client still gets a reply instead of the request
                    // failing.
                    Mes.bd.ListAvailableDevice = DevList?.GetList();
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "AREYOUTHERE")
                {
                    // Liveness check: the message is sent back unchanged.
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "SETLOGGERBYREG")
                {
                    // Reconfigures logging from the registry under the fixed key path shown,
                    // passing Level.Error. Nothing is sent back.
                    ENVIS.Model.LogSetting.SetLogByReg("LOG\\ENVIS.Online", "Level", Level.Error);
                    return;

                }
                else if (Mes.hd.Req == "GETVERSION")
                {
                    Mes.bd = new MsgBody();
                    // Fresh body carrying only the full version string.
                    Mes.bd.VersionInfoString = VersionInformation.FullVersionInfo;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "GETTIMESYNCLIST")
                {
                    GetTimeSyncList(Mes);
                    return;
                }
                else if (Mes.hd.Req == "RETURNCOM")
                {
                    ReturnCOM(Mes);
                    return;
                }
                else if (Mes.hd.Req == "PLUGINS_RELOADALL")
                {
                    // Reloads all plugins, then loads the reports and gadgets plugins separately.
                    // Nothing is sent back.
                    LoadAllPlugins();

                    LoadReportsPlugin();
                    LoadGadgetssPlugin();
                    return;
                }
                else if (Mes.hd.Req == "PLUGINS_GETLOADED")
                {
                    try
                    {
                        // The client sends the plugin file names it knows about, and each name of
                        // a loaded plugin is removed. The while loop is needed because List.Remove
                        // deletes only the first match. Any names left are files the server has
                        // not loaded, and they trigger ReloadPlugins. Example: client [a.dll,
                        // b.dll, a.dll] with a.dll loaded leaves [b.dll], so plugins are reloaded.
                        if (null != Mes.bd && null != Mes.bd.ListofStrings)
                        {
                            if (Mes.bd.ListofStrings.Count > 0)
                            {
                                foreach (PluginInfo pi in PluginCollection.GetAllPlugins())
                                {
                                    while (Mes.bd.ListofStrings.Contains(pi.File))
                                    {
                                        Mes.bd.ListofStrings.Remove(pi.File);
                                    }
                                }//now client listofstring contains dlls which are not loaded on server
                                if (Mes.bd.ListofStrings.Count != 0)
                                {
                                    ReloadPlugins();// reload all plugins
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in the comparison or the reload is only logged, so the client
                        // still receives the plugin status reply built below.
                        ServiceLog.Error(ex);
                    }
                    // The reply discards the client's list and reports which optional plugin hosts
                    // exist after any reload. It contains "REPORTS" when ReportsList is set and
                    // "GADGETS" when Gadget is set, and it may contain neither.
                    Mes.bd = new MsgBody();
                    Mes.bd.ListofStrings = new List<string>();
                    if (null != ReportsList) Mes.bd.ListofStrings.Add("REPORTS");
                    if (null != Gadget) Mes.bd.ListofStrings.Add("GADGETS");

                    queues.SerializeAndSend(Mes);

                    return;
                }
                else if (Mes.hd.Req.StartsWith("WEATHER_"))
                {
                    // Every request with the WEATHER_ prefix goes to the weather plugin, or is
                    // dropped without a reply when that plugin is absent. A null Req passes the
                    // equality tests above, but the StartsWith call on it throws into the outer
                    // catch.
                    if (null == Weather) return;
                    Weather.ProcessMessage(Mes);
                    return;
                }         
                else if (Mes.hd.Req.StartsWith("GADGET_"))
                {
                    if (null == Gadget) return;
                    // Same prefix routing for the gadget plugin: every GADGET_ request goes to
                    // Gadget.ProcessMessage, or is dropped silently when Gadget is null.
                    Gadget.ProcessMessage(Mes);
                    return;
                }
                else if (Mes.hd.Req == "REPORTS_ADDLOOP")
                {
                    // Each named REPORTS_ request goes unchanged to ReportsList.ProcessMessage,
                    // which is responsible for any reply. Any other REPORTS_ name reaches the same
                    // call through the prefix branch below. All of them are dropped silently while
                    // the reports plugin is not loaded.
                    if (null == ReportsList) return;
                    ReportsList.ProcessMessage(Mes);
                    return;
                }
                else if (Mes.hd.Req == "REPORTS_EDITLOOP")
                {
                    if (null == ReportsList) return;
                    ReportsList.ProcessMessage(Mes);
                    return;
                }
                else if (Mes.hd.Req == "REPORTS_REMOVELOOP")
                {
                    if (null == ReportsList) return;
                    ReportsList.ProcessMessage(Mes);
                    return;
                }
                else if (Mes.hd.Req == "REPORTS_GETALLLOOPS")
                {
                    if (null == ReportsList) return;
                    ReportsList.ProcessMessage(Mes);
                    return;
                }
                else if (Mes.hd.Req == "REPORTS_GETSETTING")
                {
                    if (null == ReportsList) return;
                    ReportsList.ProcessMessage(Mes);
                    return;
                }
                else if (Mes.hd.Req == "REPORTS_ENABLEDISABLELOOP")
                {
                    if (null == ReportsList) return;
                    ReportsList.ProcessMessage(Mes);
                    return;
                }
                else if (Mes.hd.Req == "REPORTS_SENDNOW")
                {
                    if (null == ReportsList) return;
                    ReportsList.ProcessMessage(Mes);
                    return;
                }
                else if (Mes.hd.Req.StartsWith("REPORTS_"))
                {
                    if (null == ReportsList) return;
                    // Catches every REPORTS_ request not named above. Because it comes after the
                    // named tests, those requests never reach it, although all end in the same
                    // call.
                    ReportsList.ProcessMessage(Mes);
                    return;
                }
                else if (Mes.hd.Req == "GETDRIVESINFO")
                {
                    // Drive information is written into the message in place before it is sent.
                    GetDrivesAndSpaces(Mes);
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "SNMP_GETSETTING")
                {
                    // SNMP.GetSetting fills the message, and this branch sends it.
                    SNMP.GetSetting(Mes);
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "SETDRIVESINFO")
                {
                    // The new limits are applied first, then the drives are read again so the
                    // reply shows the state after the change.
                    SetDrivesLimit(Mes);

                    GetDrivesAndSpaces(Mes);
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DBBACKUP_ADD")
                {
                    // Every DBBACKUP_ request that changes data has the same shape: the operation
                    // reads its input from the request, then the reply carries the full current
                    // list. The as cast leaves ListDBBackup null if GetAllOperations returns
                    // anything other than a List<DBBackup>. These branches write into the existing
                    // body, so they expect the client to send one.
                    DataBaseBackup.Add(Mes);
                    Mes.bd.ListDBBackup = DataBaseBackup.GetAllOperations() as List<DBBackup>;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DBBACKUP_EDIT")
                {
                    DataBaseBackup.Edit(Mes);
                    Mes.bd.ListDBBackup = DataBaseBackup.GetAllOperations() as List<DBBackup>;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DBBACKUP_ENABLEDISABLE")
                {
                    DataBaseBackup.DisableEnable(Mes);
                    Mes.bd.ListDBBackup = DataBaseBackup.GetAllOperations() as List<DBBackup>;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DBBACKUP_GETALL")
                {
                    // Only the read-all requests create a body when none was sent, since they need
                    // no input from the client.
                    if(null==Mes.bd) Mes.bd=new MsgBody();
                    Mes.bd.ListDBBackup = DataBaseBackup.GetAllOperations() as List<DBBackup>;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DBBACKUP_GETSETTING")
                {
                    // Looks up one operation from the request. The as cast yields null when the
                    // result is not a DBBackup.
                    Mes.bd.DBBackup = DataBaseBackup.GetOperationByID(Mes) as DBBackup;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DBBACKUP_REMOVE")
                {
                    DataBaseBackup.Remove(Mes);
                    Mes.bd.ListDBBackup = DataBaseBackup.GetAllOperations() as List<DBBackup>;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DBBACKUP_REMOVEALL")
                {
                    DataBaseBackup.RemoveAll();
                    Mes.bd.ListDBBackup = DataBaseBackup.GetAllOperations() as List<DBBackup>;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DBBACKUP_BACKUPNOW")
                {
                    DataBaseBackup.Backup_Now(Mes);
                    Mes.bd.ListDBBackup = DataBaseBackup.GetAllOperations() as List<DBBackup>;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DBEXPORT_ADD")
                {
                    // The DBEXPORT_ branches mirror the DBBACKUP_ ones above, using DataExport and
                    // DBExport lists and the same read-back of the full list after each change.
                    DataExport.Add(Mes);
                    Mes.bd.ListDBExport = DataExport.GetAllOperations() as List<DBExport>;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DBEXPORT_EDIT")
                {
                    DataExport.Edit(Mes);
                    Mes.bd.ListDBExport = DataExport.GetAllOperations() as List<DBExport>;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DBEXPORT_ENABLEDISABLE")
                {
                    DataExport.DisableEnable(Mes);
                    Mes.bd.ListDBExport = DataExport.GetAllOperations() as List<DBExport>;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DBEXPORT_GETALL")
                {
                    if (null == Mes.bd) Mes.bd = new MsgBody();
                    Mes.bd.ListDBExport = DataExport.GetAllOperations() as List<DBExport>;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DBEXPORT_GETSETTING")
                {
                    Mes.bd.DBExport = DataExport.GetOperationByID(Mes) as DBExport;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DBEXPORT_REMOVE")
                {
                    DataExport.Remove(Mes);
                    Mes.bd.ListDBExport = DataExport.GetAllOperations() as List<DBExport>;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DBEXPORT_REMOVEALL")
                {
                    DataExport.RemoveAll();
                    Mes.bd.ListDBExport = DataExport.GetAllOperations() as List<DBExport>;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                else if (Mes.hd.Req == "DBEXPORT_BACKUPNOW")
                {
                    DataExport.Backup_Now(Mes);
                    Mes.bd.ListDBExport = DataExport.GetAllOperations() as List<DBExport>;
                    queues.SerializeAndSend(Mes);
                    return;
                }
                
                //topology id
                else if ((UInt64)Mes.hd.Device != 0 || Mes.hd.Req == "ADDDEVICE")
                {
                    // Reached only when no fixed-name request above matched. ADDDEVICE is let into
                    // this branch even when the header's device id is 0, and it is handled before
                    // the positive-id check. It sends two replies: the device list right after
                    // adding, then the list again after DevList.Identify has run.
                    if (Mes.hd.Req == "ADDDEVICE")
                    {
                        DevList.AddDev(Mes);
                        // Req is set back to ADDDEVICE before the first reply, so that reply
                        // carries this name whatever AddDev left in the header.
                        Mes.hd.Req = "ADDDEVICE";
                        Mes.bd.ListAvailableDevice = DevList.GetList();

                        queues.SerializeAndSend(Mes);

                        DevList.Identify(Mes);

                        Mes.bd.ListAvailableDevice = DevList.GetList();
                        queues.SerializeAndSend(Mes);

                        return;
                    }

                    //else device id
                    else if (Mes.hd.Device > 0)
                    {
                        // Per-device requests are dispatched only for a positive device id. Each
                        // branch below either sends its own reply or leaves the reply to the
                        // handler it calls.
                        if (Mes.hd.Req == "ARCLOOPSTATS")
                        {
                            GetArcloopStats(Mes);
                        }
                        else if (Mes.hd.Req == "REMOVEARCLOOP")
                        {
                            RemoveArcLoop(Mes);
                        }
                        else if (Mes.hd.Req == "STARTSTOPALLLOOP")
                        {
                            StartStopAllLoop(Mes);
                        }
                        else if (Mes.hd.Req == "RESETLOOPSTATS")
                        {
                            ArcList.ResetStats(Mes);
                        }
                        else if (Mes.hd.Req == "ALARM_GETALLARMS")
                        {
                            // Alarm list replies use a fresh body that holds only the alarm data.
                            MsgBody mbody = new MsgBody();
                            mbody.ListAlarmC = AlarmsNew.GetAlarms(Mes);
                            Mes.bd = mbody;
                            queues.SerializeAndSend(Mes);
                        }
                        else if (Mes.hd.Req == "ALARM_GETNEWALARM")
                        {
                            MsgBody mbody = new MsgBody();
                            mbody.AlarmC = AlarmsNew.GetForNew(Mes);
                            Mes.bd = mbody;
                            queues.SerializeAndSend(Mes);
                        }
                        else if (Mes.hd.Req == "ALARM_GETNEWALARMEDIT")
                        {
                            AlarmsNew.GetForEdit(Mes);
                            queues.SerializeAndSend(Mes);
                        }
                        else if (Mes.hd.Req == "ALARM_NEWALARMREMOVE")
                        {
                            // Remove here and Add in ALARM_SETALARM change the header device's
                            // alarms, then return that device's full alarm list in the existing
                            // body.
                            AlarmsNew.Remove(Mes);
                            Mes.bd.ListAlarmC = AlarmsNew.GetAlarms(Mes);
                            queues.SerializeAndSend(Mes);
                        }
                        else if (Mes.hd.Req == "ALARM_SETALARM")
                        {
                            AlarmsNew.Add(Mes);
                            Mes.bd.ListAlarmC = AlarmsNew.GetAlarms(Mes);
                            queues.SerializeAndSend(Mes);
                        }
                        else if (Mes.hd.Req == "REMOVEALLLOOP")
                        {
                            RemoveAllLoop(Mes);
                        }
                        else if (Mes.hd.Req == "STARTLOOP")
                        {
                            StartLoop(Mes);
                        }
                        else if (Mes.hd.Req == "STOPLOOP")
                        {
                            StopLoop(Mes);
                        }
                        else if (Mes.hd.Req == "STARTALLLOOP")
                        {
                            StartAllLoop(Mes);
                        }
                        else if (Mes.hd.Req == "STOPALLLOOP")
                        {
                            StopAllLoop(Mes);
                        }
                        else if (Mes.hd.Req == "SKIPWAITING")
                        {
                            ArcList.SkipWaitSet(Mes);
                        }
                        else if (Mes.hd.Req == "EDITLOOP")
                        {
                            SetLoop(Mes);
                        }
                        else if (Mes.hd.Req == "LOADEDARCLOOP")
                        {
                            DownloadingLoop(Mes);
                        }
                        else if (Mes.hd.Req == "ARCLOOP")
                        {
                            AddArcloop(Mes);					
                        }
                        else if (Mes.hd.Req == "ALARMS_STATS")
                        {
                            Alarms_GetStats(Mes);
                        }
                        else if (Mes.hd.Req == "ALARMS_SET")
                        {
                            
                            // The reply text reflects whether AlrmList accepted the settings,
                            // using translated resource strings.
                            if (AlrmList.AddToList(Mes)) Mes.bd.ServiceMessage = Resources.GlobalTR.AlarmsSuccessfullySet;
                            else Mes.bd.ServiceMessage = Resources.GlobalTR.FailedToSetAlarms;
                            queues.SerializeAndSend(Mes);
                        }
                        else if (Mes.hd.Req == "ALARMS_DISABLEALL")
                        {
                            Alarms_DisableALL(Mes);
                        }
                        else if (Mes.hd.Req == "ALARMS_DISABLE")
                        {
                            Alarms_Disable(Mes);
                        }
                        else if (Mes.hd.Req == "ALARMS_LOADED")
                        {
                        }
                        else if (Mes.hd.Req == "BEGINEDITLOOP")
                        {
                            BeginEditLoop(Mes);
                        }
                        else if (Mes.hd.Req == "EDITDEVICE")
                        {
                            // The outcome text reflects what SetDevice returned, and the current
                            // device list is included either way.
                            if (DevList.SetDevice(Mes)) Mes.bd.ServiceMessage = Resources.GlobalTR.DeviceEditedSuccessfully;
                            else Mes.bd.ServiceMessage = Resources.GlobalTR.DeviceEditFailed;
                            Mes.bd.ListAvailableDevice = DevList.GetList();
                            queues.SerializeAndSend(Mes);
                        }
                        else if (Mes.hd.Req == "BEGINEDITDEVICE")
                        {
                            // BEGINEDITDEVICE answers in a fresh body, whereas GETDEVICE below
                            // reuses the request body, so other fields the client sent come back
                            // with it.
                            Mes.bd = new MsgBody();
                            Mes.bd.AvailableDevice = DevList.GetSelectedDevice(Mes);
                            queues.SerializeAndSend(Mes);
                        }
                        else if (Mes.hd.Req == "GETDEVICE")
                        {
                            Mes.bd.AvailableDevice = DevList.GetSelectedDevice(Mes);
                            queues.SerializeAndSend(Mes);
                        }
                        else if (Mes.hd.Req == "REMOVEDEVICE")
                        {
                            // After removal, a fresh body carries the remaining device list.
                            DevList.RemoveDev(Mes);
                            Mes.bd = new MsgBody();
                            Mes.bd.ListAvailableDevice = DevList.GetList();

                            queues.SerializeAndSend(Mes);
                        }
                        else if ("DEVICE_DISCONNECT" == Mes.hd.Req)
                        {
                            // Disconnects the device, then returns its connection state as strings
                            // in the existing body.
                            DevList.Disconnect(Mes);
                            Mes.bd.ListofStrings = DevList.GetStringConnState(Mes);
                            queues.SerializeAndSend(Mes);
                        }
                        else if (Mes.hd.Req == "GETSMPCONFIG")
                        {
                            // Configuration reads and writes for each device family are passed the
                            // whole message, and the called handler does any reply.
                            GetSmpConfig(Mes);
                        }
                        else if (Mes.hd.Req == "GETSMPARCCONFIG")
                        {
                            GetSmpArcConfig(Mes);
                        }
                        else if (Mes.hd.Req == "GETSMPELMERCONFIG")
                        {
                            GetSmpJaltaroConfig(Mes);
                        }
                        else if (Mes.hd.Req == "GETSMPINSTALLCONFIG")
                        {
                            GetSmpInstallConfig(Mes);
                        }
                        else if (Mes.hd.Req == "GETSMPOUTPUTCONFIG")
                        {
                            GetSmpOutputConfig(Mes);
                        }
                        else if (Mes.hd.Req == "GETSMPPQSETTING")
                        {
                            GetSmpPqSettings(Mes);
                        }
                        else if (Mes.hd.Req == "GETSMLMNCONFIG")
                        {
                            GetSmlmnConfig(Mes);
                        }
                        else if (Mes.hd.Req == "GETSMYZINSTALLCONFIG")
                        {
                            GetSmyzInstallConfig(Mes);
                        }
                        else if (Mes.hd.Req == "GETSMYZARCCONFIG")
                        {
                            GetSmyzArcConfig(Mes);
                        }
                        else if (Mes.hd.Req == "GETSMYZELMERCONFIG")
                        {
                            GetSmyzJaltaroConfig(Mes);
                        }
                        else if (Mes.hd.Req == "GETSMYZOUTPUTCONFIG")
                        {
                            GetSmyzOutputConfig(Mes);
                        }
                        else if (Mes.hd.Req == "GETNOVARCONFIG")
                        {
                            GetNovarConfig(Mes);
                        }
                        else if (Mes.hd.Req == "SETSMPCONFIG")
                        {
                            SetSmpConfig(Mes);
                        }
                        else if (Mes.hd.Req == "SETSMPARCCONFIG")
                        {
                            SetSmpArcConfig(Mes);
                        }
                        else if (Mes.hd.Req == "SETSMPELMERCONFIG")
                        {
                            SetSmpJaltaroConfig(Mes);
                        }
                        else if (Mes.hd.Req == "SETSMPINSTALLCONFIG")
                        {
                            SetSmpInstallConfig(Mes);
                        }
                        else if (Mes.hd.Req == "SETSMPOUTPUTCONFIG")
                        {
                            SetSmpOutputConfig(Mes);
                        }
                        else if (Mes.hd.Req == "SETSMPPQSETTING")
                        {
                            SetSmpPqSettings(Mes);
                        }
                        else if (Mes.hd.Req == "SETSMLMNCONFIG")
                        {
                            SetSmlmnConfig(Mes);
                        }
                        else if (Mes.hd.Req == "SETCONFIG")
                        {
                            SetConfig(Mes);
                        }
                        else if (Mes.hd.Req == "SETSMYZINSTALLCONFIG")
                        {
                            SetSmyzInstallConfig(Mes);
                        }
                        else if (Mes.hd.Req == "SETSMYZARCCONFIG")
                        {
                            SetSmyzArcConfig(Mes);
                        }
                        else if (Mes.hd.Req == "SETSMYZELMERCONFIG")
                        {
                            SetSmyzJaltaroConfig(Mes);
                        }
                        else if (Mes.hd.Req == "SETSMYZOUTPUTCONFIG")
                        {
                            SetSmyzOutputConfig(Mes);
                        }
                        else if (Mes.hd.Req == "SETNOVARCONFIG")
                        {
                            SetNovarConfig(Mes);
                        }
                        else if (Mes.hd.Req == "SETNRCCONFIG")
                        {
                            SetNrcConfig(Mes);
                        }
                        else if (Mes.hd.Req == "GETNRCCONFIG")
                        {
                            GetNrcConfig(Mes);
                        }
                        else if (Mes.hd.Req == "GETSMDCONFIG")
                        {
                            GetSmdConfig(Mes);
                        }
                        else if (Mes.hd.Req == "GETSMDOUTPUTCONFIG")
                        {
                            GetSmdOutputConfig(Mes);
                        }
                        else if (Mes.hd.Req == "SETSMDCONFIG")
                        {
                            SetSmdConfig(Mes);
                        }
                        else if (Mes.hd.Req == "SETSMDOUTPUTCONFIG")
                        {
                            SetSmdOutputConfig(Mes);
                        }
                        else if (Mes.hd.Req == "IDENTIFY")
                        {
                            // On success the existing body gets the confirmation text. On failure
                            // the body is replaced, so only the failure text goes back.
                            if (DevList.Identify(Mes)) Mes.bd.ServiceMessage = Resources.GlobalTR.DeviceIdentified;
                            else
                            {
                                Mes.bd = new MsgBody();
                                Mes.bd.ServiceMessage = Resources.GlobalTR.FailedToIdentifyDevice;
                            }
                            queues.SerializeAndSend(Mes);
                        }
                        else if (Mes.hd.Req == "GETCONFIG")
                        {
                            GetConfig(Mes);
                        }
                        else if (Mes.hd.Req == "GETNOTEBOOK")
                        {
                            GetNotebook(Mes);
                        }
                        else if (Mes.hd.Req == "GETSTATUS")
                        {
                            GetStatus(Mes);
                        }
                        else if (Mes.hd.Req == "GETELMERTARIF")
                        {
                            GetJaltaroTarif(Mes);
                        }
                        else if (Mes.hd.Req == "ADJUSTTIME")
                        {
                            AdjustTime(Mes);
                        }
                        else if (Mes.hd.Req == "GETTIME")
                        {
                            GetTime(Mes);
                        }
                        else if (Mes.hd.Req == "SETTIME")
                        {
                            SetPCTime(Mes);
                        }
                        else if (Mes.hd.Req == "SETTIMESYNCOPS")
                        {
                            SetTimeSyncOps(Mes);
                        }
                        else if (Mes.hd.Req == "SMLMNIDENTIFY")
                        {
                            GetSMLMNIdentify(Mes);
                        }
                        else if (Mes.hd.Req == "ADDARCPATCH")
                        {
                            AddArcPatch(Mes);
                        }
                        else if (Mes.hd.Req == "REMOVEARCPATCH")
                        {
                            RemoveArcPatch(Mes);
                        }
                        else if (Mes.hd.Req == "REMOVEALLARCPATCH")
                        {
                            RemoveAllArcPatch(Mes);
                        }
                        else if (Mes.hd.Req == "STARTSTOPARCPATCH")
                        {
                            StartStopArcPatch(Mes);
                        }
                        else if (Mes.hd.Req == "DEVMAINTENANCE_GET")
                        {
                            Mes.bd = new MsgBody();
                            // Builds a fresh body with the device status, the device record and
                            // the time sync setting. GetTimeSync reports through its ref argument
                            // whether sync is enabled, and that is returned in Bool. When the
                            // device is not found, status and time sync are cleared and a fixed
                            // English text is returned.
                            Mes.bd.DeviceStatus = GetDevStatusTesting(Mes);
                            Mes.bd.AvailableDevice = DevList.GetSelectedDevice(Mes);

                            bool enabled = false;
                            Mes.bd.TimeSync = GetTimeSync(Mes, ref enabled);
                            Mes.bd.Bool = enabled;
                            
                            if (Mes.bd.AvailableDevice == null)
                            {
                                Mes.bd.DeviceStatus = null;
                                Mes.bd.TimeSync = null;
                                Mes.bd.ServiceMessage = "Device not exists";
                            }
                            queues.SerializeAndSend(Mes);
                        }   
                        else if (Mes.hd.Req == "DEVMAINTENANCE_SET")
                        {
                            // SetTimeSyncOps is called while bd.TimeSync still holds what the
                            // client sent, before it is overwritten by the value read back in the
                            // next step. The device record is fetched last, after the notebook is
                            // saved. When the device is missing only DeviceStatus is cleared;
                            // TimeSync stays in the reply.
                            Mes.bd.DeviceStatus = SetDevStatusTesting(Mes);

                            SetTimeSyncOps(Mes);

                            bool enabled = false;
                            Mes.bd.TimeSync = GetTimeSync(Mes, ref enabled);
                            Mes.bd.Bool = enabled;

                            DevList.SetNotebook(Mes);

                            Mes.bd.AvailableDevice = DevList.GetSelectedDevice(Mes);
                            if (Mes.bd.AvailableDevice == null)
                            {
                                Mes.bd.DeviceStatus = null;
                                Mes.bd.ServiceMessage = "Device not exists";
                            }
                            queues.SerializeAndSend(Mes);
                        }
                        else if (Mes.hd.Req == "DEVMAINTENANCE_DEVCHECK_ENBLDSBL")
                        {
                            // Toggles the status check for this device only when that service
                            // exists. No reply is sent, as with the time sync toggle below.
                            if(DevStatusTesting != null) DevStatusTesting.EnableDisable(Mes.hd.Device);
                        
                        } else if (Mes.hd.Req == "DEVMAINTENANCE_TIMESYNC_ENBLDSBL")
                        {
                            if (TimeSyncOps != null) TimeSyncOps.EnableDisable(Mes.hd.Device);
                            
                        } else if (Mes.hd.Req == "GETACTDATA" || Mes.hd.Req == "DEBUG_GETACTDATA")
                        {
                            // The data is read before the body is replaced, so GetActData still
                            // sees the client's request. DEBUG_GETACTDATA takes the same path.
                            List<InfoDataMB> idList = GetActData(Mes);
                            Mes.bd = new MsgBody();
                            Mes.bd.ListInfoData = idList;
                            queues.SerializeAndSend(Mes);
                        }
                        else if (Mes.hd.Req == "RECORDINGON")
                        {
                            // RECORDINGON and RECORDINGOFF share one method, told apart by the
                            // flag.
                            Recording(Mes, true);
                        }
                        else if (Mes.hd.Req == "RECORDINGOFF")
                        {
                            Recording(Mes, false);
                        }
                        
                        else
                        {
                            // An unrecognised per-device request gets an error reply: a new Msg
                            // that takes the request's header, with Req set to ERROR.
                            ServiceLog.Error("Unknown request");
                            Msg cm;
                            cm = new Msg();
                            // If the header type is a reference type, setting Req to ERROR also
                            // changes Mes.hd, because both messages then share one header object.
                            cm.hd = Mes.hd;
                            cm.hd.Req = "ERROR";
                            if (cm.bd == null)
                                cm.bd = new MsgBody();
                            cm.bd.ServiceMessage = Resources.GlobalTR.ThisKindOfRequestIsNotAvailableUnknownRequest;
                            queues.SerializeAndSend(cm);
                        }
                    }
                }
                else if ((UInt64)Mes.hd.Device == 0)
                {
                    // Reached with device id 0 and a name not matched above, so id-0 requests get
                    // this error rather than the unknown-request error. Example: GETCONFIG sent
                    // with device 0 is answered with DeviceNotSelected.
                    ServiceLog.Error("Device not selected");
                    Msg cm;
                    cm = new Msg();
                    cm.hd = Mes.hd;
                    cm.hd.Req = "ERROR";
                    if (cm.bd == null)
                        cm.bd = new MsgBody();
                    cm.bd.ServiceMessage = Resources.GlobalTR.DeviceNotSelected;
                    queues.SerializeAndSend(cm);
                }
            }
            catch (Exception ex)
            {
                // Any exception in dispatch is logged as fatal and swallowed. The message gets no
                // reply, and the method returns normally.
                ServiceLog.Fatal(ex);
            }
        }
    }
}
