/*
 * Declares the facade operations that the lower layers and plug-ins call. They cover adding
 * configuration and measurement objects, running database restore, backup, clearing and removal
 * jobs, connecting to and testing the database, computing PQ statistics, running external modules
 * and exporting data. As an interface it holds no state and only fixes the signatures, so every
 * implementation must supply every overload listed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DevExpress.Xpo;
using ENVIS.Model;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

namespace ENVIS.Business
{
    /// <summary>
    /// The facade (ENVIS.Facade.EnvisFacade) as the layers below it and the plug-ins see it
    /// (EnvisFacade.Instance): storing objects, database jobs, PQ statistics, and ExportData,
    /// which StoreClass hands a finished download to for the destination file (.cea, .csv, .xls).
    /// </summary>
    public interface IEnvisFacade
    {
        SmpConfigsDB AddConfigs(SmpArcConfigDB arcConfig, SmpConfigDB config, SmpInstallConfigDB installCfg, SmpOutputConfigDB outputConfig, SmpPQSettingsDB pqSetting, SmpElectricityMeterConfigDB jaltaroTarif);
        QuadetorStructure AddConfigs(QuadetorStructure conf);
        SmpObjectDB AddObject(SmpObjectDB objekt);
        SmpIdentifyDB AddIdentify(SmpIdentifyDB ident);
        SmpMeasNameDB AddMeasName(SmpMeasNameDB mName);
        bool AddXPliteObject(XPLiteObject archive);
        /// <summary>
        /// RestoreDB and BackUpDB work like the clearing and removal methods below: each takes an
        /// IAsyncTaskFinishedCallback instance and returns an SqlNonQueryAsyncResult.
        /// </summary>
        SqlNonQueryAsyncResult RestoreDB(IAsyncTaskFinishedCallback callbackInstance, string DB, string fileName);
        SqlNonQueryAsyncResult BackUpDB(IAsyncTaskFinishedCallback callbackInstance, string DB, string fileName);
        DataSet RetisReportByDateAndMeasure(QUADETOR.Types.DateRange dr, int MeasureId);
        bool ExecuteModule(string fileName, string arguments);
        SqlNonQueryAsyncResult ClearSelectedArchiveBy(ArchDescriptionDB archive, SmpMeasurePathObjectTypes byWhat, int id, IAsyncTaskFinishedCallback callbackInstance);
        SqlNonQueryAsyncResult AsynRemoveObj(int id, SmpMeasurePathObjectTypes byWhat, IAsyncTaskFinishedCallback callbackInstance);
        SqlNonQueryAsyncResult AsynClearObjByDeviceClass(int id, QUADETOR.Lib.CIdentification deviceType, IAsyncTaskFinishedCallback callbackInstance);
        /// <summary>
        /// All three ConnectDbAndTest overloads return an int. The longer two take server, DB,
        /// userId and password by ref, so the implementation can write the values it ends up using
        /// back into the caller's variables. The last one returns ENVISuserID through out and eUser
        /// and ePsw by ref in the same way.
        /// </summary>
        int ConnectDbAndTest(string ApplicationName, string ApplicationRevision, bool autoConnect, object parent, out Guid ENVISuserID);
        int ConnectDbAndTest(string ApplicationName, string ApplicationRevision, bool autoConnect, ref string server, ref string DB, ref string userId, ref string password, object parent, bool testNTASPerms);
        int ConnectDbAndTest(string ApplicationName, string ApplicationRevision, bool autoConnect, ref string server, ref string DB, ref string userId, ref string password, object parent, bool testNTASPerms, out Guid ENVISuserID, ref string eUser, ref string ePsw);
        /// <summary>
        /// The three PqWeekCalculateStatistics overloads differ only in how the period is given:
        /// the bool KalendarniTyden, or one of two distinct ReportInterval types from ENVIS.Model
        /// and QUADETOR.Structures. The two interval overloads also take a list of UniConfig
        /// entries.
        /// </summary>
        PqStatistics PqWeekCalculateStatistics(IEnumerable data, bool KalendarniTyden, SmpPqSettings UserSetting, ProgressChangedEventHandler Progress);
        PqStatistics PqWeekCalculateStatistics(IEnumerable data, ENVIS.Model.ReportInterval interval, SmpPqSettings UserSetting, ProgressChangedEventHandler Progress, IList<UniConfig> confsUNI);
        PqStatistics PqWeekCalculateStatistics(IEnumerable data, QUADETOR.Structures.ReportInterval interval, SmpPqSettings UserSetting, ProgressChangedEventHandler Progress, IList<UniConfig> confsUNI);
        /// <summary>
        /// ExportData returns a DateRange and passes a text back through the out ResultMessage. It
        /// also receives the BackgroundWorker it runs under and an Action&lt;string&gt;
        /// OnFileFinish.
        /// </summary>
        QUADETOR.Types.DateRange ExportData(BackgroundWorker bw, ExportConfig exportConfig, SmpMeasNameDB[] measName, IInstrumentList[] objectsToXml, object ds, SmpArchiveTypes[] arch, QUADETOR.Types.DateRange range, string[] Props, object filters, ENVIS.Model.ReportInterval divison, uint aggMain, uint aggPQ, uint aggJaltaro, bool roundTime, bool syncTick, int average, EEnergyAggType eType, bool fixRatio, bool conversations, out string ResultMessage, Action<string> OnFileFinish);
    }
}
