/*
 * Reads current or archive values from metering devices and stores them as database records
 * through an EnvisBusiness instance. Most entry points are BackgroundWorker DoWork handlers that
 * take a DownloadManager as their argument. They report back by setting dow.Result, updating
 * dow.downloadReport counters and, where a worker is attached, sending a single-operation progress
 * summary. The KWZ, Modbus, ZPA and NZR handlers first register or look up the object, identify
 * record, device URL and measurement name. Each then writes one record keyed by that measurement
 * name and a single UTC timestamp. The SMM scan mode runs its fixed step sequence on a worker
 * obtained from threadManager.
 */
using DevExpress.Xpo;
using ENVIS.Model;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.KM_GPRS;
using QUADETOR.Structures.MBUS;
using QUADETOR.Structures.NRC;
using QUADETOR.Structures.PQP;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures.ZPA;
using QUADETOR.Types;
using log4net;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using ENVIS.DAL;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        /// <summary>
        /// DoWork handler that reads the device's current data once and stores it as a single
        /// archive record, logging both the storage-only time and the total time.
        /// </summary>
        public void DownloadAndSavePA144ActData(object sender, DoWorkEventArgs e)
        {
            Stopwatch all_sw = new Stopwatch();
            all_sw.Start();

            // The DownloadManager carries the device link (devM), the XPO session, the archive
            // number, the stop flag and the result field that callers read back.
            DownloadManager dow = e.Argument as DownloadManager;
            DateTime time = DateTime.Now.ToUniversalTime();

            // The DeviceInformation is cached on the DownloadManager, so repeated runs
            // reinitialize the same instance instead of building a new one; the identify,
            // measurement name, configs and store target below all come from it.
            DeviceInformation di = dow.deviceInformation as DeviceInformation;
            if (di == null)
            {
                di = new DeviceInformation(dow);
                dow.deviceInformation = di;
            }
            else
            {
                di.Reinitialize(dow);
            }

            // A stop request returns without touching dow.Result, so the caller sees whatever
            // result was there before.
            if (dow.Stop) return;

            // A missing identify is reported as DownloadError, while a missing measurement name or
            // config below is reported as IOException, so callers can tell the two failures apart.
            if (di.ident == null)
            {
                dow.Result = DownloadManager.EDownloadResul.DownloadError;
                return;
            }

            SmpMeasNameDB mName = di.mName;
            if (mName == null)
            {
                dow.Result = DownloadManager.EDownloadResul.IOException;
                return;
            }

            if (dow.Stop) return;

            SmpConfigsDB configs_act = di.configsAct;
            if (configs_act == null)
            {
                dow.Result = DownloadManager.EDownloadResul.IOException;
                return;
            }

            // Runs only around the AddXPliteObject call in whichever branch is taken, so "Save Act
            // Time" excludes the device read and record building that "Save Act All Time"
            // includes.
            Stopwatch sw_store_data_only = new Stopwatch();

            // Archive number 6 is read as the Jaltaro act-data structure and stored as an Jaltaro
            // archive record. Every other archive value takes the main-archive path below.
            if(dow.Archive == 6)
            {
                // The Jaltaro act data is read with no message config and turned directly into an
                // archive record stamped with the UTC time taken at entry.
                SmpArchiveJaltaroDB archive_db = SmpArchiveJaltaroDB.FromActData(dow.devM.GetData<QUADETOR.Structures.SMP.SmpJaltaroActData>(),dow.session, configs_act, mName, time);
                sw_store_data_only.Start();

                if (!di.bllToStoreData.AddXPliteObject(archive_db))
                {
                    dow.Result = DownloadManager.EDownloadResul.IOException;
                    return;
                }
                sw_store_data_only.Stop();
            }
            else
            {
                // The message config sent to the device is derived from the stored archive
                // configuration, so the returned act data matches the layout that configs_act
                // describes.
                SmpMsgCfgInt smpMsgCfgNTP = SmpMsgCfgInt.FromArcConfig(configs_act.arcConfig);
                QUADETOR.Structures.SMP.SmpActData filledStruct = dow.devM.GetData<QUADETOR.Structures.SMP.SmpActData>(smpMsgCfgNTP);

                // The act data is first built as a main-archive record, serialized with
                // toByteArray, and then rebuilt from those bytes together with the configs,
                // session and measurement name before it is stored.
                SmpArchiveMainDB am = new SmpArchiveMainDB(SmpArchiveMainDB.FromActData(filledStruct,dow.session, configs_act, mName, time).toByteArray(), configs_act, dow.session, mName);
                sw_store_data_only.Start();

                if (!di.bllToStoreData.AddXPliteObject(am))
                {
                    dow.Result = DownloadManager.EDownloadResul.IOException;
                    return;
                }
                sw_store_data_only.Stop();
            }

            all_sw.Stop();
            // Both timings are logged only on success; each failure path returns before reaching
            // this point.
            log.Info("Save Act Time: " + sw_store_data_only.Elapsed.ToString());
            log.Info("Save Act All Time: " + all_sw.Elapsed.ToString());
            dow.Result = DownloadManager.EDownloadResul.Completed_OK;
        }

        /// <summary>
        /// DoWork handler for SMM devices. It reads and stores nothing itself; it checks that the
        /// DeviceInformationSMY, built or reinitialized with the current UTC time, holds an
        /// identify, a measurement name and act data, and then counts one stored record.
        /// </summary>
        public void DownloadAndSaveSMMArchive(object sender, DoWorkEventArgs e)
        {
            DownloadManager dow = e.Argument as DownloadManager;
            DateTime time = DateTime.Now.ToUniversalTime();

            // The cached DeviceInformationSMY lives on the DownloadManager between runs and is
            // reinitialized with the new timestamp instead of being replaced.
            DeviceInformationSMY diSMY = dow.deviceInformationSMY as DeviceInformationSMY;
            if (diSMY == null)
            {
                diSMY = new DeviceInformationSMY(dow, time);
                dow.deviceInformationSMY = diSMY;
            }
            else
            {
                diSMY.Reinit(dow, time);
            }

            // Unlike the act-data handler above, the stop flag is checked only after the identify
            // check, so a missing identify is still reported even when a stop was requested.
            if (diSMY.identY == null)
            {
                dow.Result = DownloadManager.EDownloadResul.DownloadError;
                return;
            }

            if (dow.Stop) return;
            if (diSMY.mName == null)
            {
                dow.Result = DownloadManager.EDownloadResul.IOException;
                return;
            }
            if (diSMY.smlmnActDataDB == null)
            {
                dow.Result = DownloadManager.EDownloadResul.IOException;
                return;
            }

            // RecordsStored grows by exactly one per successful call, whatever the information
            // object produced internally.
            dow.downloadReport.RecordsStored++;
            dow.Result = DownloadManager.EDownloadResul.Completed_OK;
        }

        /// <summary>
        /// Same checks as the DoWork overload, but the device link, address, store target and URL
        /// are passed in directly, and the outcome is returned as a bool instead of being written
        /// to a DownloadManager.
        /// </summary>
        public bool DownloadAndSaveSMMArchive(string DeviceUrlString, EnvisBusiness bllToStoreData, byte DeviceAddress, AbstractChannel cm, bool SaveToFile, string fileName, int find, ref object deviceInformationSMY)
        {
            // A new XPO Session is created on every call and is handed to the information object
            // when it is built or reinitialized.
            Session session = new Session();

            DateTime time = DateTime.Now.ToUniversalTime();

            // The caller keeps the information object through the ref parameter. On the first call
            // it is null, so a new one is created and written back; later calls pass it in again
            // and it is reinitialized.
            DeviceInformationSMY diSMY = deviceInformationSMY as DeviceInformationSMY;
            if (diSMY == null)
            {
                diSMY = new DeviceInformationSMY(this, cm, DeviceAddress, session, bllToStoreData, DeviceUrlString, time);
                deviceInformationSMY = diSMY;
            }
            else
            {
                diSMY.Reinit(this, cm, DeviceAddress, session, bllToStoreData, DeviceUrlString, time);
            }

            // False means the identify, the measurement name or the act data is missing; the
            // caller cannot tell which.
            if (diSMY.identY == null)
                return false;
            if (diSMY.mName == null)
                return false;
            if (diSMY.smlmnActDataDB == null)
                return false;
            return true;
        }

        /// <summary>
        /// Builds the scan-mode state with its own new Session and the current UTC time and queues
        /// the work on the given BackgroundWorker. It returns true as soon as the work is queued,
        /// so the real outcome arrives later in ASCdata.dow.Result.
        /// </summary>
        public bool DownloadAndSaveSMMArchive_ScanMode(BackgroundWorker bw, string DeviceUrlString, EnvisBusiness bllToStoreData, Autoscan_SMM_Data ASCdata, bool SaveToFile, string fileName, int find)
        {
            DeviceInformationSMM_ScanMode diDMAS = new DeviceInformationSMM_ScanMode(bw, this, ASCdata, new Session(), bllToStoreData, DeviceUrlString, DateTime.Now.ToUniversalTime());
            // bw_SMM_ScanMode_work receives diDMAS as its DoWorkEventArgs.Argument.
            threadManager.AddThread(bw, new DoWorkEventHandler(bw_SMM_ScanMode_work), diDMAS);
            return true;
        }

        /// <summary>
        /// Runs the scan-mode steps in a fixed order: identify, config, database preparation, then
        /// the scan itself. Each step relies on the previous one having succeeded.
        /// </summary>
        void bw_SMM_ScanMode_work(object sender, DoWorkEventArgs e)
        {
            DeviceInformationSMM_ScanMode diSMMAS = e.Argument as DeviceInformationSMM_ScanMode;

            // Any failed step is reported as IOException on the DownloadManager held in ASCdata,
            // and the later steps are skipped.
            if (!diSMMAS.GetIdentify())
            {
                diSMMAS.ASCdata.dow.Result = DownloadManager.EDownloadResul.IOException;
                return;
            }
            // Konec is checked between the steps. When it is set, the method returns without
            // writing a result, so the previous Result value stays.
            if (diSMMAS.ASCdata.Konec) return;

            if (!diSMMAS.GetConfig())
            {
                diSMMAS.ASCdata.dow.Result = DownloadManager.EDownloadResul.IOException;
                return;
            }
            if (diSMMAS.ASCdata.Konec) return;

            if (!diSMMAS.PrepareDB())
            {
                diSMMAS.ASCdata.dow.Result = DownloadManager.EDownloadResul.IOException;
                return;
            }
            if (diSMMAS.ASCdata.Konec) return;
            // ScanMode returns no status, so Completed_OK is set once it returns without throwing.
            diSMMAS.ScanMode();
            diSMMAS.ASCdata.dow.Result = DownloadManager.EDownloadResul.Completed_OK;
        }

        /// <summary>
        /// Stores a KWZ universal-meter data source as an InstrumentProfile in the database given
        /// by the connection parameters. Any exception ends the method silently, and the caller
        /// gets no success indication.
        /// </summary>
        public void KWZ_SaveUeDataSource(DeviceManager devM, string serverName, string databaseName, string userId, string password, QUADETOR.Structures.KWZ.UniversalElmeterData.DataSource dataS)
        {
            try
            {
                DownloadManager.EDownloadResul Result = DownloadManager.EDownloadResul.NotStarted;
                // The Result set by CreateSession is not inspected afterwards; only an exception
                // stops the store below.
                Session s = CreateSession(serverName, databaseName, userId, password, ref Result, true, -1);
                InstrumentProfile ip = new InstrumentProfile(s, dataS);

                EnvisBusiness busineessToStoreData = ((EnvisBusiness)devM.envisBusiness);

                // The bool returned by AddXPliteObject is not used.
                busineessToStoreData.AddXPliteObject(ip);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the named data source into devM.e_uds. Any exception leaves devM.e_uds null, so
        /// callers test that field to see whether the load worked.
        /// </summary>
        public void KWZ_LoadUeDataSource(DeviceManager devM, string serverName, string databaseName, string userId, string password, string name)
        {
            try
            {
                DownloadManager.EDownloadResul Result = DownloadManager.EDownloadResul.NotStarted;
                Session s = CreateSession(serverName, databaseName, userId, password, ref Result, true, -1);
                EnvisBusiness busineessToStoreData = ((EnvisBusiness)devM.envisBusiness);
                devM.e_uds = busineessToStoreData.GetUJaltaro(name, s);
            }
            catch
            {
                devM.e_uds = null;
            }
        }
        /// <summary>
        /// DoWork handler that reads a KWZ data source over the device link and stores its I/O
        /// state (inputs, outputs, up to four counters, analog) as one NRCstatus record.
        /// </summary>
        public void DownloadAndSaveModbusArchive(object sender, DoWorkEventArgs e)
        {
            DownloadManager dow = e.Argument as DownloadManager;
            DeviceManager devM = dow.devM;
            // The summary counts one operation. It is pushed to the worker at start, on error and
            // on finish, but only when dow.bw is set.
            dow.summary1 = new DownloadProgressSummary(1, dow);
            if (dow.bw != null)
                dow.bw.ReportProgress(0, dow.summary1);
            try
            {
                DateTime time = DateTime.Now.ToUniversalTime();

                // AddObject, AddIdentify and AddMeasName return the stored instance, and each
                // variable is reassigned to that result so the next record links to the persisted
                // parent.
                ENVIS.Model.SmpObjectDB object_db_i = new ENVIS.Model.SmpObjectDB(devM.notebookSMP.objekt, dow.session);
                object_db_i = ((EnvisBusiness)devM.envisBusiness).AddObject(object_db_i);
                ENVIS.Model.SmpIdentifyDB ident_db_i = new ENVIS.Model.SmpIdentifyDB(devM.ident.toByteArray(), dow.session, object_db_i);
                ident_db_i.DeviceNo = devM.ident.DeviceNo;
                ident_db_i = ((EnvisBusiness)devM.envisBusiness).AddIdentify(ident_db_i);
                ((EnvisBusiness)devM.envisBusiness).addDeviceUrl(devM.deviceUrl.UrlString, ident_db_i);
                // The measurement name is the key owner for the stored record. A null result from
                // AddMeasName ends the download with IOException before any device read.
                ENVIS.Model.SmpMeasNameDB mName = new ENVIS.Model.SmpMeasNameDB(devM.notebookSMP.measName, dow.session, ident_db_i);
                mName = ((EnvisBusiness)devM.envisBusiness).AddMeasName(mName);
                if (mName == null)
                {
                    log.Error("mName == NULL in DownloadAndSaveModbusArchive");
                    dow.Result = DownloadManager.EDownloadResul.IOException;
                    return;
                }

                // devM.e_uds must already be loaded, for example by KWZ_LoadUeDataSource, because
                // it is used both for this profile and for the device read below.
                ENVIS.Model.InstrumentProfile ip = new ENVIS.Model.InstrumentProfile(dow.session, devM.e_uds);
                ((EnvisBusiness)devM.envisBusiness).AddXPliteObject(ip);

                // The device read is made through the QuadetorDeviceOperations cast of devM.devOp;
                // a null result is reported as IOException and stores nothing.
                QUADETOR.Structures.KWZ.UniversalElmeterData e_data = ((ENVIS.DAL.QuadetorDeviceOperations)devM.devOp).KWZ_GetDataByDataSource(devM, devM.e_uds);
                if (e_data == null)
                {
                    dow.summary1.Caption = "IO Error";
                    if (dow.bw != null)
                        dow.bw.ReportProgress(0, dow.summary1);
                    dow.Result = DownloadManager.EDownloadResul.IOException;
                    log.Error("KWZ_GetDataByDataSource return NULL in DownloadAndSaveModbusArchive");
                    return;
                }

                // The status record is keyed by measurement name and the UTC time taken at the
                // start of the try block, and it has no config attached.
                ENVIS.Model.NRCstatusDB nRCstatus = new ENVIS.Model.NRCstatusDB(dow.session);

                ENVIS.Model.BasicDBKey bdbkey_i;
                bdbkey_i = new ENVIS.Model.BasicDBKey();
                bdbkey_i.measName = mName;
                bdbkey_i.Time = time;
                nRCstatus.key = bdbkey_i;
                nRCstatus.readErrorCount = 0;
                nRCstatus.conf = null;

                nRCstatus.Inputs = (uint)e_data.IO.Inputs;
                nRCstatus.Outputs = (uint)e_data.IO.Outputs;
                // Only as many counters as the device returned are copied. For example, a Counter
                // array of length 2 sets ICounter1 and ICounter2, and ICounter3 and ICounter4 keep
                // whatever value the new object holds.
                if (e_data.IO.Counter.Length >= 1)
                    nRCstatus.ICounter1 = (uint)e_data.IO.Counter[0];
                if (e_data.IO.Counter.Length >= 2)
                    nRCstatus.ICounter2 = (uint)e_data.IO.Counter[1];
                if (e_data.IO.Counter.Length >= 3)
                    nRCstatus.ICounter3 = (uint)e_data.IO.Counter[2];
                if (e_data.IO.Counter.Length >= 4)
                    nRCstatus.ICounter4 = (uint)e_data.IO.Counter[3];
                nRCstatus.Analog1 = e_data.IO.Analog;
                // A failed store increments BadRecords, but the method still ends with
                // Completed_OK; only exceptions and read failures change the result.
                if (((EnvisBusiness)devM.envisBusiness).AddXPliteObject(nRCstatus))
                    dow.downloadReport.RecordsStored++;
                else
                    dow.downloadReport.BadRecords++;

                dow.summary1.OperationsCompleted++;
                dow.summary1.Caption = "IO Finished";
                if (dow.bw != null)
                    dow.bw.ReportProgress(0, dow.summary1);
            }
            catch(Exception ex)
            {
                // Any exception in the sequence, including a failed cast or a null field, lands
                // here and turns into IOException with an "IO Error" caption.
                log.Error("Error in DownloadAndSaveModbusArchive", ex);
                dow.summary1.Caption = "IO Error";
                if (dow.bw != null)
                    dow.bw.ReportProgress(0, dow.summary1);
                dow.Result = DownloadManager.EDownloadResul.IOException;
                return;
            }

            dow.Result = DownloadManager.EDownloadResul.Completed_OK;
        }

        /// <summary>
        /// DoWork handler that reads a KWZ data source and stores its three total current values as
        /// one Jaltaro archive record, tied to a config built from the data source's MTN/MTP
        /// fields.
        /// </summary>
        public void DownloadAndSaveKWZArchive(object sender, DoWorkEventArgs e)
        {
            DownloadManager dow = e.Argument as DownloadManager;
            DeviceManager devM = dow.devM;
            dow.summary1 = new DownloadProgressSummary(1, dow);
            if (dow.bw != null)
                dow.bw.ReportProgress(0, dow.summary1);

            try
            {
                DateTime time = DateTime.Now.ToUniversalTime();

                ENVIS.Model.SmpObjectDB object_db_i = new ENVIS.Model.SmpObjectDB(devM.notebookSMP.objekt, dow.session);
                object_db_i = ((EnvisBusiness)devM.envisBusiness).AddObject(object_db_i);
                ENVIS.Model.SmpIdentifyDB ident_db_i = new ENVIS.Model.SmpIdentifyDB(devM.ident.toByteArray(), dow.session, object_db_i);
                ident_db_i.DeviceNo = devM.ident.DeviceNo;
                ident_db_i = ((EnvisBusiness)devM.envisBusiness).AddIdentify(ident_db_i);
                ((EnvisBusiness)devM.envisBusiness).addDeviceUrl(devM.deviceUrl.UrlString, ident_db_i);
                ENVIS.Model.SmpMeasNameDB mName = new ENVIS.Model.SmpMeasNameDB(devM.notebookSMP.measName, dow.session, ident_db_i);
                mName = ((EnvisBusiness)devM.envisBusiness).AddMeasName(mName);
                if (mName == null)
                {
                    dow.Result = DownloadManager.EDownloadResul.IOException;
                    return;
                }

                ENVIS.Model.InstrumentProfile ip = new ENVIS.Model.InstrumentProfile(dow.session, devM.e_uds);
                ((EnvisBusiness)devM.envisBusiness).AddXPliteObject(ip);

                // The install config takes its four MT values from the loaded data source and a
                // fixed default frequency of 50; these values become part of the stored config
                // that the archive record points to.
                ENVIS.Model.SmpInstallConfigDB miNTP = new ENVIS.Model.SmpInstallConfigDB(dow.session);
                miNTP.MTN = (ushort)devM.e_uds.MTN;
                miNTP.MTP = (ushort)devM.e_uds.MTP;
                miNTP.MTNN = (ushort)devM.e_uds.MTNn;
                miNTP.MTPN = (ushort)devM.e_uds.MTPn;
                miNTP.defFreq = 50;

                ENVIS.Model.SmpConfigsDB configS_db_i = new ENVIS.Model.SmpConfigsDB(null, null, miNTP, null, null, null, null, dow.session);
                configS_db_i = ((EnvisBusiness)devM.envisBusiness).AddConfigs(null, null, miNTP, null, null, null, null);

                // The archive key pairs the measurement name with the single UTC timestamp taken
                // at entry, so one call produces one record.
                ENVIS.Model.SmpArchiveJaltaroDB archiCTU_db = new ENVIS.Model.SmpArchiveJaltaroDB(dow.session);
                archiCTU_db.key = new ENVIS.Model.SmpArchiveDBKey(mName, time);
                archiCTU_db.conf = configS_db_i;

                // Reading is done only after the config and key are prepared. A null result ends
                // with a "KWZ Error" caption and IOException, and no archive record is stored.
                QUADETOR.Structures.KWZ.UniversalElmeterData e_data = ((ENVIS.DAL.QuadetorDeviceOperations)devM.devOp).KWZ_GetDataByDataSource(devM, devM.e_uds);
                if (e_data == null)
                {
                    dow.summary1.Caption = "KWZ Error";
                    if (dow.bw != null)
                        dow.bw.ReportProgress(0, dow.summary1);
                    dow.Result = DownloadManager.EDownloadResul.IOException;
                    return;
                }

                // setDefault runs before the three totals are assigned, so every field not set
                // below keeps its default.
                archiCTU_db.setDefault();
                // Each float total is scaled by 1000 and cast to uint, which drops the fraction:
                // for example, 2.5 becomes 2500 and 1.2345 becomes 1234.
                archiCTU_db.IT0 = (uint)(e_data.Tot_T.I[0] * 1000f);
                archiCTU_db.IT1 = (uint)(e_data.Tot_T.I[1] * 1000f);
                archiCTU_db.IT2 = (uint)(e_data.Tot_T.I[2] * 1000f);

                if (((EnvisBusiness)devM.envisBusiness).AddXPliteObject(archiCTU_db))
                    dow.downloadReport.RecordsStored++;
                else
                    dow.downloadReport.BadRecords++;

                dow.summary1.OperationsCompleted++;
                dow.summary1.Caption = "KWZ Finished";
                if (dow.bw != null)
                    dow.bw.ReportProgress(0, dow.summary1);
            }
            catch(Exception ex)
            {
                log.Debug("Error in DownloadAndSaveKWZArchive", ex);
                dow.summary1.Caption = "KWZ Error";
                if (dow.bw != null)
                    dow.bw.ReportProgress(0, dow.summary1);
                dow.Result = DownloadManager.EDownloadResul.IOException;
                return;
            }

            dow.Result = DownloadManager.EDownloadResul.Completed_OK;
        }

        /// <summary>
        /// DoWork handler that reads ZPA identify data and stores one Jaltaro archive record with
        /// the I, IT, E, ET, L and C values copied over.
        /// </summary>
        public void DownloadAndSaveZPAArchive(object sender, DoWorkEventArgs e)
        {
            DownloadManager dow = e.Argument as DownloadManager;
            DeviceManager devM = dow.devM;
            dow.summary1 = new DownloadProgressSummary(1, dow);
            if (dow.bw != null)
                dow.bw.ReportProgress(0, dow.summary1);

            try
            {
                DateTime time = DateTime.Now.ToUniversalTime();

                ENVIS.Model.SmpObjectDB object_db_i = new ENVIS.Model.SmpObjectDB(devM.notebookSMP.objekt, dow.session);
                object_db_i = ((EnvisBusiness)devM.envisBusiness).AddObject(object_db_i);
                ENVIS.Model.SmpIdentifyDB ident_db_i = new ENVIS.Model.SmpIdentifyDB(devM.ident.toByteArray(), dow.session, object_db_i);
                ident_db_i.DeviceNo = devM.ident.DeviceNo;
                // Unlike the other handlers, the ZPA path also copies the alternative device
                // address into the identify record before it is stored.
                ident_db_i.AdeviceAddress = devM.ident.AdeviceAddress;
                ident_db_i = ((EnvisBusiness)devM.envisBusiness).AddIdentify(ident_db_i);
                ((EnvisBusiness)devM.envisBusiness).addDeviceUrl(devM.deviceUrl.UrlString, ident_db_i);
                ENVIS.Model.SmpMeasNameDB mName = new ENVIS.Model.SmpMeasNameDB(devM.notebookSMP.measName, dow.session, ident_db_i);
                mName = ((EnvisBusiness)devM.envisBusiness).AddMeasName(mName);
                if (mName == null)
                {
                    dow.Result = DownloadManager.EDownloadResul.IOException;
                    return;
                }

                // The install config uses the MT values from devM.identZPA, which is already held
                // by the device manager, while the archive values below come from a new ZPA read.
                ENVIS.Model.SmpInstallConfigDB miNTP = new ENVIS.Model.SmpInstallConfigDB(dow.session);
                miNTP.MTN = devM.identZPA.JaltaroData.MTN;
                miNTP.MTP = devM.identZPA.JaltaroData.MTP;
                miNTP.MTNN = devM.identZPA.JaltaroData.MTNN;
                miNTP.MTPN = devM.identZPA.JaltaroData.MTPN;
                miNTP.defFreq = 50;

                ENVIS.Model.SmpConfigsDB configS_db_i = new ENVIS.Model.SmpConfigsDB(null, null, miNTP, null, null, null, null, dow.session);
                configS_db_i = ((EnvisBusiness)devM.envisBusiness).AddConfigs(null, null, miNTP, null, null, null, null);

                ENVIS.Model.SmpArchiveJaltaroDB archiCTU_db = new ENVIS.Model.SmpArchiveJaltaroDB(dow.session);
                archiCTU_db.key = new ENVIS.Model.SmpArchiveDBKey(mName, time);
                archiCTU_db.conf = configS_db_i;
                archiCTU_db.setDefault();

                // The read goes through the ServiceBll deviceOperation using the URL's alternative
                // address. The cast uses "as", so an unexpected type yields null, and the field
                // access below throws into the catch block, ending with IOException.
                ZPAidentify ident = deviceOperation.GetZPAData(devM.deviceUrl, typeof(ZPAidentify), devM.deviceUrl.AltDevAddr) as ZPAidentify;

                archiCTU_db.I0 = ident.JaltaroData.I[0];
                archiCTU_db.IT0 = ident.JaltaroData.IT[0];
                archiCTU_db.IT1 = ident.JaltaroData.IT[1];
                archiCTU_db.IT2 = ident.JaltaroData.IT[2];

                archiCTU_db.E0 = ident.JaltaroData.E[0];
                archiCTU_db.ET0 = ident.JaltaroData.ET[0];
                archiCTU_db.ET1 = ident.JaltaroData.ET[1];
                archiCTU_db.ET2 = ident.JaltaroData.ET[2];

                archiCTU_db.L0 = ident.JaltaroData.L[0];
                archiCTU_db.L1 = ident.JaltaroData.L[1];
                archiCTU_db.L2 = ident.JaltaroData.L[2];

                archiCTU_db.C0 = ident.JaltaroData.C[0];
                archiCTU_db.C1 = ident.JaltaroData.C[1];
                archiCTU_db.C2 = ident.JaltaroData.C[2];

                if (((EnvisBusiness)devM.envisBusiness).AddXPliteObject(archiCTU_db))
                    dow.downloadReport.RecordsStored++;
                else
                    dow.downloadReport.BadRecords++;

                dow.summary1.OperationsCompleted++;
                dow.summary1.Caption = "ZPA Finished";
                if (dow.bw != null)
                    dow.bw.ReportProgress(0, dow.summary1);
            }
            catch(Exception ex)
            {
                log.Debug("Error in DownloadAndSaveZPAArchive", ex);
                dow.summary1.Caption = "ZPA Error";
                if (dow.bw != null)
                    dow.bw.ReportProgress(0, dow.summary1);
                dow.Result = DownloadManager.EDownloadResul.IOException;
                return;
            }

            dow.Result = DownloadManager.EDownloadResul.Completed_OK;
        }

        /// <summary>
        /// DoWork handler that reads M-Bus meter data and stores one Jaltaro archive record with
        /// all eight value groups copied for indices 0 to 2.
        /// </summary>
        public void DownloadAndSaveNZRArchive(object sender, DoWorkEventArgs e)
        {
            DownloadManager dow = e.Argument as DownloadManager;
            DeviceManager devM = dow.devM;
            dow.summary1 = new DownloadProgressSummary(1, dow);
            if (dow.bw != null)
                dow.bw.ReportProgress(0, dow.summary1);

            try
            {
                DateTime time = DateTime.Now.ToUniversalTime();

                ENVIS.Model.SmpObjectDB object_db_i = new ENVIS.Model.SmpObjectDB(devM.notebookSMP.objekt, dow.session);
                object_db_i = ((EnvisBusiness)devM.envisBusiness).AddObject(object_db_i);
                ENVIS.Model.SmpIdentifyDB ident_db_i = new ENVIS.Model.SmpIdentifyDB(devM.ident.toByteArray(), dow.session, object_db_i);
                ident_db_i.DeviceNo = devM.ident.DeviceNo;
                ident_db_i = ((EnvisBusiness)devM.envisBusiness).AddIdentify(ident_db_i);
                ((EnvisBusiness)devM.envisBusiness).addDeviceUrl(devM.deviceUrl.UrlString, ident_db_i);
                ENVIS.Model.SmpMeasNameDB mName = new ENVIS.Model.SmpMeasNameDB(devM.notebookSMP.measName, dow.session, ident_db_i);
                mName = ((EnvisBusiness)devM.envisBusiness).AddMeasName(mName);
                if (mName == null)
                {
                    dow.Result = DownloadManager.EDownloadResul.IOException;
                    return;
                }

                // No config data is read from the device here, so all four MT values are stored as
                // 1 together with the default frequency of 50.
                ENVIS.Model.SmpInstallConfigDB miNTP = new ENVIS.Model.SmpInstallConfigDB(dow.session);
                miNTP.MTN = 1;
                miNTP.MTP = 1;
                miNTP.MTNN = 1;
                miNTP.MTPN = 1;
                miNTP.defFreq = 50;

                ENVIS.Model.SmpConfigsDB configS_db_i = new ENVIS.Model.SmpConfigsDB(null, null, miNTP, null, null, null, null, dow.session);
                configS_db_i = ((EnvisBusiness)devM.envisBusiness).AddConfigs(null, null, miNTP, null, null, null, null);

                ENVIS.Model.SmpArchiveJaltaroDB archiCTU_db = new ENVIS.Model.SmpArchiveJaltaroDB(dow.session);
                archiCTU_db.key = new ENVIS.Model.SmpArchiveDBKey(mName, time);
                archiCTU_db.conf = configS_db_i;
                archiCTU_db.setDefault();

                // If the request with 1 returns null it is sent once more. When a meter is
                // obtained, the requests with 2 and 3 follow, and meter ends up holding the result
                // of the last request.
                MBUSmeters meter = devM.GetData<MBUSmeters>(1);
                if (meter == null)
                    meter = devM.GetData<MBUSmeters>(1);
                if (meter != null)
                {
                    meter = devM.GetData<MBUSmeters>(2);
                    meter = devM.GetData<MBUSmeters>(3);
                }

                // The null check applies to the final value of meter, so a null from the request
                // with 3 also ends with "NZR Error" and IOException even if the earlier requests
                // succeeded.
                if (meter == null)
                {
                    dow.summary1.Caption = "NZR Error";
                    if (dow.bw != null)
                        dow.bw.ReportProgress(0, dow.summary1);
                    dow.Result = DownloadManager.EDownloadResul.IOException;
                    return;
                }

                // All values come from the last MBUSmeters result, with indices 0 to 2 read from
                // each array; an array shorter than 3 throws into the catch block.
                archiCTU_db.I0 = meter.JaltaroData.I[0];
                archiCTU_db.I1 = meter.JaltaroData.I[1];
                archiCTU_db.I2 = meter.JaltaroData.I[2];

                archiCTU_db.E0 = meter.JaltaroData.E[0];
                archiCTU_db.E1 = meter.JaltaroData.E[1];
                archiCTU_db.E2 = meter.JaltaroData.E[2];

                archiCTU_db.IT0 = meter.JaltaroData.IT[0];
                archiCTU_db.IT1 = meter.JaltaroData.IT[1];
                archiCTU_db.IT2 = meter.JaltaroData.IT[2];

                archiCTU_db.ET0 = meter.JaltaroData.ET[0];
                archiCTU_db.ET1 = meter.JaltaroData.ET[1];
                archiCTU_db.ET2 = meter.JaltaroData.ET[2];

                archiCTU_db.L0 = meter.JaltaroData.L[0];
                archiCTU_db.L1 = meter.JaltaroData.L[1];
                archiCTU_db.L2 = meter.JaltaroData.L[2];

                archiCTU_db.C0 = meter.JaltaroData.C[0];
                archiCTU_db.C1 = meter.JaltaroData.C[1];
                archiCTU_db.C2 = meter.JaltaroData.C[2];

                archiCTU_db.LT0 = meter.JaltaroData.LT[0];
                archiCTU_db.LT1 = meter.JaltaroData.LT[1];
                archiCTU_db.LT2 = meter.JaltaroData.LT[2];

                archiCTU_db.CT0 = meter.JaltaroData.CT[0];
                archiCTU_db.CT1 = meter.JaltaroData.CT[1];
                archiCTU_db.CT2 = meter.JaltaroData.CT[2];

                // As in the other handlers, a failed store counts as a bad record but does not
                // change the Completed_OK result set at the end.
                if (((EnvisBusiness)devM.envisBusiness).AddXPliteObject(archiCTU_db))
                    dow.downloadReport.RecordsStored++;
                else
                    dow.downloadReport.BadRecords++;

                dow.summary1.OperationsCompleted++;
                dow.summary1.Caption = "NZR Finished";
                if (dow.bw != null)
                    dow.bw.ReportProgress(0, dow.summary1);
            }
            catch(Exception ex)
            {
                log.Debug("Error in DownloadAndSaveNZRArchive", ex);
                dow.summary1.Caption = "NZR Error";
                if (dow.bw != null)
                    dow.bw.ReportProgress(0, dow.summary1);
                dow.Result = DownloadManager.EDownloadResul.IOException;
                return;
            }

            dow.Result = DownloadManager.EDownloadResul.Completed_OK;
        }
    }
}
