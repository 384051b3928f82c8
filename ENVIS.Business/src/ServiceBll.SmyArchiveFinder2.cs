/*
 * Downloads the archives of SMY devices, stores them, and finds records in the device's on-board
 * archive by time. DeviceInformation holds one device's connection data and lazily cached reads;
 * Reinitialize clears those caches. Cbw_download_UkladaniDoDatabaze_SMY sends each downloaded
 * record either to an export file (table export or zipped binary) or to the database. It is driven
 * in order: PripravUkladani, SpracujConfigy, SaveRecord4 for each record with periodic
 * dropAndReloadSession, then UkonciSoubor. SmyArchiveFinder2 maps times to record indices. On
 * older firmware it computes them from the recording period; on newer firmware it probes record
 * timestamps over the channel. DeviceInformationSMY caches identity, notebook, configuration and
 * state reads behind retrying properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using DevExpress.Xpo;
using ENVIS.DAL;
using ENVIS.Model;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.Novar;
using QUADETOR.Structures.PA33;
using QUADETOR.Structures.SML_M_N;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Types;
using Resources;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        public partial class DeviceInformation
        {
            /// <summary>
            /// Returns the cached tariff configuration DB object while it still has a session.
            /// Otherwise it rebuilds the object from the raw bytes of smpJaltaroTarif in BwSession.
            /// Any exception, including one raised while reading smpJaltaroTarif, makes the getter
            /// return null instead of throwing.
            /// </summary>
            public ENVIS.Model.SmpElectricityMeterConfigDB jaltaroTarifDB
            {
                get
                {
                    try
                    {
                        if (_jaltaroTarifDB != null)
                        {
                            try
                            {
                                // Any exception while checking the cached object's Session is
                                // swallowed, and the code falls through to rebuilding the object.
                                if (_jaltaroTarifDB.Session != null)
                                {
                                    return _jaltaroTarifDB;
                                }
                            }
                            catch
                            {
                            }
                        }
                        _jaltaroTarifDB = new ENVIS.Model.SmpElectricityMeterConfigDB(smpJaltaroTarif.toByteArray(), BwSession);
                        return _jaltaroTarifDB;
                    }
                    catch { return null; }
                }
            }

            /// <summary>
            /// Creates the universal archive store on first use, bound to this device, and reuses
            /// it for later archives. Returns whatever SaveALL reports.
            /// </summary>
            public bool StoreUniversalArchives(SmpArchiveBase archive)
            {
                if (UniversalArchiveStore == null)
                {
                    UniversalArchiveStore = new StoreUniversalArchiveC(this);
                }
                return UniversalArchiveStore.SaveALL(archive);
            }

            /// <summary>
            /// Reads the meter configuration through the retrying TryGetFromSmpDevice helper and
            /// replaces MeterConfig with the result, even when the result is null.
            /// </summary>
            public void GetMMcfg()
            {
                MeterConfig = TryGetFromSmpDevice<SMPmmConfig>();
            }

            private int lastArchive = -1;

            /// <summary>
            /// The int address is cast to byte, so only its low 8 bits are kept.
            /// </summary>
            public DeviceInformation(bool InNewBackgroundWorker, BackgroundWorker bw, ServiceBll service,AbstractChannel cm, int DeviceAddress, Session session, EnvisBusiness bllToStoreData, string DeviceUrlString)
            {
                this.InNewBackgroundWorker = InNewBackgroundWorker;
                this.Worker = bw;
                this.Channel = cm;
                this.DeviceAddress = (byte)DeviceAddress;
                this.service = service;
                BwSession = session;
                this.bllToStoreData = bllToStoreData;
                this.DeviceUrlString = DeviceUrlString;
            }

            /// <summary>
            /// Takes channel, address, session and URL from the download manager's device. The two
            /// `as` casts leave service or bllToStoreData null if those objects are of another
            /// type.
            /// </summary>
            public DeviceInformation(DownloadManager dowMan)
            {
                devM = dowMan.devM;
                this.dowMan = dowMan;
                Worker = dowMan.bw;
                Channel = dowMan.devM.cm;
                DeviceAddress = dowMan.devM.deviceUrl.deviceAddress;
                service = (dowMan.devM.ServiceBll as ServiceBll);
                BwSession = dowMan.session;
                bllToStoreData = (dowMan.devM.envisBusiness as EnvisBusiness);
                DeviceUrlString = dowMan.devM.deviceUrl.UrlString;
            }

            /// <summary>
            /// Rebinds an existing instance to a new download manager, then drops every cached
            /// device read and DB object. The next property access then rereads from the device or
            /// rebuilds in the new session, instead of reusing objects tied to the previous
            /// session.
            /// </summary>
            public void Reinitialize(DownloadManager dowMan)
            {
                devM = dowMan.devM;
                this.dowMan = dowMan;
                Worker = dowMan.bw;
                Channel = dowMan.devM.cm;
                DeviceAddress = dowMan.devM.deviceUrl.deviceAddress;
                service = (dowMan.devM.ServiceBll as ServiceBll);
                BwSession = dowMan.session;
                bllToStoreData = (dowMan.devM.envisBusiness as EnvisBusiness);
                DeviceUrlString = dowMan.devM.deviceUrl.UrlString;
                // Clearing these caches is what forces fresh reads. A cache left out of this list
                // would keep returning data from the previous device or session.
                lastArchive = -1;
                _ident = null;
                _Information = null;
                _notebook = null;
                _Alist = null;
                _configs = null;
                _smpInstallConfig = null;
                _smpConfig = null;
                _smpPQSetting = null;
                _smpOutputConfig = null;
                _smpJaltaroTarif = null;
                _status = null;
                _mName = null;
                _arcConfigDB = null;
                _arcConfigDeviceDB = null;
                _installConfigDB = null;
                _configDB = null;
                _pqSettingDB = null;
                _outputConfigDB = null;
                _jaltaroTarifDB = null;
                AsyncStoreToDB = null;
                summary = null;
                MainSummary = null;
                TaskList = null;
                WaitForDB = false;
                _arcConfigDeviceDBAct = null;
                _configsAct = null;
            }
        }

        /// <summary>
        /// Drives the storage side of one SMY archive download. Depending on the download manager's
        /// destination and file type, records go to a table export, to a binary export zipped at
        /// the end, or into the database through EnvisBusiness.
        /// </summary>
        public class Cbw_download_UkladaniDoDatabaze_SMY
        {
            ArchiveDownloadTaskList TaskList;

            private AbstractChannel channel;
            private byte DeviceAddress;
            private ServiceBll service;
            private EnvisBusiness bllToStoreData;
            private ENVIS.DAL.ExportBin exportBin;
            private ExportToXlsCsv export;
            private EFileType TypSouboru;
            private DevExpress.Xpo.Session session;
            private WorkerInput workerInput;
            /// <summary>
            /// conf and status hold the configuration and status as read from the device. confDB
            /// and statusDB start equal to them and are replaced by the session-registered copies
            /// in dropAndReloadSession.
            /// </summary>
            private ENVIS.Model.SmyzConfigDB conf;
            public ENVIS.Model.SmyzStatusDB status;
            public ENVIS.Model.SmyzStatusDB statusDB;
            public ENVIS.Model.SmyzConfigDB confDB;
            public ENVIS.Model.SmpMeasNameDB measName;
            private DownloadManager dowMan;
            SmyzIdentify identSMYZ;
            SmyzNotebook notebook;

            /// <summary>
            /// Only copies channel, address, service and store references from the task list.
            /// Session, worker input and export targets are set later by PripravUkladani.
            /// </summary>
            public Cbw_download_UkladaniDoDatabaze_SMY(ArchiveDownloadTaskList TaskList)
            {
                this.channel = TaskList.Channel;
                this.DeviceAddress = TaskList.DeviceAddress;
                this.service = TaskList.service;
                this.bllToStoreData = TaskList.bllToStoreData;
                this.TaskList = TaskList;
            }

            /// <summary>
            /// Must run before SpracujConfigy and SaveRecord4, which use the session and export
            /// objects created here. For database downloads, only the session and worker input are
            /// set.
            /// </summary>
            public void PripravUkladani(WorkerInput wi)
            {
                this.workerInput = wi;
                session = wi.BwSession;

                // ########################## Pokud ukladam do souboru
                if (TaskList.DownloadManager.DestStahovani == EDestinationStahovani.FILE)
                {
                    // Every file type except SINGLE_BIN goes through the table exporter.
                    // SINGLE_BIN writes a binary stream instead.
                    if (TaskList.DownloadManager.FilterIndex != EFileType.SINGLE_BIN)
                    {
                        export = new ExportToXlsCsv(wi.fileName, TaskList.DownloadManager.FilterIndex, new ENVIS.Model.ExportConfig(true));
                    }
                    else
                    {
                        // Builds the identify, object and measurement-name DB objects from the
                        // device manager's identity and SMP notebook. The binary exporter needs
                        // the measurement name to describe the archive.
                        SmpIdentifyDB ident = new ENVIS.Model.SmpIdentifyDB(TaskList.DownloadManager.devM.ident.toByteArray(), TaskList.DownloadManager.session);
                        ident.objekt = new ENVIS.Model.SmpObjectDB(TaskList.DownloadManager.devM.notebookSMP.objekt, TaskList.DownloadManager.session);
                        measName = new ENVIS.Model.SmpMeasNameDB(TaskList.DownloadManager.devM.notebookSMP.measName, TaskList.DownloadManager.session, ident);
                        // The binary export is buffered in a MemoryStream. It reaches disk only
                        // when UkonciSoubor calls Finish and AddToZipFile.
                        exportBin = new ENVIS.DAL.ExportBin(new MemoryStream(),measName, wi.archiveType,false);

                    }
                }
            }

            /// <summary>
            /// Reads status and configuration from the device and writes the export header. For
            /// database storage it fetches the identity and notebook that dropAndReloadSession
            /// needs later. Returns false on any failure, after logging, rather than throwing.
            /// </summary>
            public bool SpracujConfigy(DownloadManager dowMan)
            {
                try
                {
                    this.dowMan = dowMan;
                    List<MessageQuadetorShort> b;
                    // The status is decoded from the body of the first reply message. An empty
                    // reply list throws, and the general catch turns that into false.
                    b = TaskList.Channel.communicate(MessageQuadetorShort.getSMYZStatus(DeviceAddress), new CommunicationControl());
                    status = new SmyzStatusDB(new ByteArray(b[0].getMessageBodyQUADETORShort()), session);
                    statusDB = status;
                    SmyzConfig confSy;
                    // If the configuration read returns null, toByteArray on the next line throws,
                    // and the general catch returns false.
                    confSy = service.deviceOperation._GetSmyData(TaskList.Channel, workerInput.deviceAddress, typeof(SmyzConfig)) as SmyzConfig;
                    conf = new SmyzConfigDB(confSy.toByteArray(), session);

                    confDB = conf;

                    if (TaskList.DownloadManager.DestStahovani == EDestinationStahovani.FILE)
                    {
                        if (TaskList.DownloadManager.FilterIndex != EFileType.SINGLE_BIN)
                        {
                            // The export header needs the archive type resolved against the device
                            // identification, the status, and the expected total record count.
                            // Columns are added only after that.
                            export.SetProps(ArchDescriptionDB.GetArchiveType(workerInput.archiveType, dowMan.devM.ident.Identifycation), statusDB, TaskList.TotalRecords, dowMan.devM.ident.Identifycation.GetDeviceTypeString(true));
                            export.AddExportColumns();
                        }
                        else
                        {
                            exportBin.WriteConfig(new SMYConfigs(conf, statusDB));
                        }
                    }
                    else
                    {
                        // Database path: when the download manager asks for a new notebook, the
                        // user-supplied object and measurement names replace the device's
                        // notebook.
                        identSMYZ = service.deviceOperation._GetSmyData(TaskList.Channel, workerInput.deviceAddress, typeof(SmyzIdentify)) as SmyzIdentify;
                        if (dowMan != null && dowMan.UseNewNotebook)
                        {
                            notebook = new SmyzNotebook();
                            notebook.objekt = dowMan.Objekt;
                            notebook.nazevMereni = dowMan.MeasName;
                        }
                        else
                        {
                            notebook = service.deviceOperation._GetSmyData(TaskList.Channel, workerInput.deviceAddress, typeof(SmyzNotebook),0) as SmyzNotebook;
                        }
                        // A missing notebook or identity aborts the download here. Otherwise the
                        // object/identify chain could not be built when records are stored.
                        if (notebook == null) return false;
                        if (identSMYZ == null) return false;
                    }
                }
                catch (WrongReplyException ex)
                {
                    log.Error(ex.Message, ex);
                    return false;
                }
                catch (Exception ex)
                {
                    log.Fatal("Unsupported exception!", ex);
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Stores one downloaded record and returns false when storing fails. Records flagged
            /// empty are skipped but still count as success, so the caller's loop keeps going.
            /// </summary>
            public bool SaveRecord4(QuadetorStructure archive)
            {
                if ((archive is ENVIS.Model.SmyzArchiveDataDB) && ((archive as ENVIS.Model.SmyzArchiveDataDB).isEmpty))
                {
                    return true;
                }

                //Pokud ukladam do souboru
                if (TaskList.DownloadManager.DestStahovani == EDestinationStahovani.FILE)
                {
                    try
                    {
                        if (TaskList.DownloadManager.FilterIndex != EFileType.SINGLE_BIN)
                        {
                            export.AddCellsData(archive);
                        }
                        else
                        {
                            exportBin.WriteRecord(archive);
                        }
                        
                    }
                    catch (Exception ex)
                    {
                        // File export errors are logged and reported as false instead of
                        // propagating to the download loop.
                        log.Debug("Unexpected exception", ex);
                        log.Fatal("Unexpected exception");
                        return false;
                    }
                    return true;
                }
                else
                {
                    // Database path: the result of AddXPliteObject is returned as is.
                    return bllToStoreData.AddXPliteObject(archive);
                }
            }

            /// <summary>
            /// Finishes a file export: closes the table export, or finalizes the binary stream and
            /// adds it to the zip named in the worker input. For database downloads it only returns
            /// true. Exceptions are logged and give false.
            /// </summary>
            public bool UkonciSoubor()
            {
                try
                {
                    if (TaskList.DownloadManager.DestStahovani == EDestinationStahovani.FILE)
                    {
                        //uzavřu a dokončím zapis
                        if (TaskList.DownloadManager.FilterIndex != EFileType.SINGLE_BIN)
                        {
                            export.Close();
                        }
                        else
                        {
                            exportBin.Finish();
                            exportBin.AddToZipFile(true, workerInput.fileName);
                        }
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
                return false;
            }

            /// <summary>
            /// Keeps a long database download from holding every loaded object in the session.
            /// Periodically it clears the identity map and re-registers the configuration, status,
            /// object, identify, device URL and measurement name in the current session.
            /// </summary>
            public void dropAndReloadSession()
            {
                if (TaskList.DownloadManager.DestStahovani == EDestinationStahovani.FILE)
                {
                    return;
                }

                // A step size of 0 is treated as 1 so that the modulo below never divides by zero.
                uint step = TaskList.CurentTask.StepSize;
                if (step == 0)
                {
                    step = 1;
                }
                // Runs every 50 steps' worth of records. With StepSize 2 it runs when 0, 100, 200
                // and so on records are complete, including at the very start.
                if (TaskList.CurentTask_CompletedRecords % (50* step) == 0)
                {
                    // After DropIdentityMap, objects loaded earlier are no longer tracked by the
                    // session. The parent objects are therefore re-added below before further
                    // records reference them.
                    session.DropIdentityMap();
                    GC.Collect();
                    confDB = (SmyzConfigDB)bllToStoreData.AddObjectByParentType(conf);
                    statusDB = (SmyzStatusDB)bllToStoreData.AddObjectByParentType(status);
                    // Without a notebook only configuration and status are re-registered. The
                    // object, identify and measurement-name chain is then left as it was.
                    if (notebook == null) return;
                    // Order matters here: the object is registered first, the identify refers to
                    // it, the device URL and measurement name refer to the identify. Each Add
                    // call's returned instance replaces the local one.
                    SmpObjectDB obj = new SmpObjectDB(notebook.objekt, session);
                    obj = bllToStoreData.AddObject(obj);
                    SmpIdentifyDB ident = new SmpIdentifyDB(identSMYZ, session, obj);
                    ident = bllToStoreData.AddIdentify(ident);
                    bllToStoreData.addDeviceUrl(workerInput.DeviceUrlString, ident);
                    measName = new SmpMeasNameDB(notebook.nazevMereni, session, ident);
                    measName = bllToStoreData.AddMeasName(measName);
                }
            }
        }

        /// <summary>
        /// Locates records in an SMY device's ring archive. Fields with an underscore hold linear
        /// indices, where 0 means the oldest position after applying Offset; the public properties
        /// convert them to physical slots. Old firmware uses arithmetic on the fixed recording
        /// period. New firmware (newFW) reads individual record times from the device, bisecting
        /// and extrapolating between them.
        /// </summary>
        public class SmyArchiveFinder2
        {
            /// <summary>
            /// One second after the device's last record time, as set by the constructor.
            /// </summary>
            public DateTime LastRecTime;
            public DateTime StartRecTime;
            public int RecorPeriod;

            /// <summary>
            /// True when the archive is full (MaxRecs equals NoRecs). New records then overwrite
            /// the oldest, and indices wrap.
            /// </summary>
            public bool isCycling;

            public int MaxRec;
            public bool newFW;
            public DeviceManager devM;

            /// <summary>
            /// State for the first-record search. FrstRecDefine is set once it is found,
            /// CantFindFrst after a failed search, and FindingFrst while a search runs, so that
            /// TryGetTimeOfRec does not re-enter FindFirstRec.
            /// </summary>
            public int FrstRecIndex;
            public bool FrstRecDefine;
            public bool CantFindFrst;
            public bool FindingFrst;

            private int _CurRec;

            public int CurRec
            {
                get { return TransformRec(_CurRec); }
            }

            /// <summary>
            /// Physical slot of linear index 0. It is set only for new-firmware cycling archives
            /// and stays 0 otherwise, which makes TransformRec add nothing.
            /// </summary>
            public int Offset;
            public int CurNumberOfRec;
            public DateTime CurRecTime;
            /// <summary>
            /// Time of the newest probed record. TryGetTimeOfRec treats a near-start record at or
            /// after this time as overwritten.
            /// </summary>
            public DateTime MaxRecTime;

            /// <summary>
            /// Target time of the last FindRec, reused when TryGetTimeOfRec restarts the
            /// first-record search.
            /// </summary>
            public DateTime FindTime;
            /// <summary>
            /// Set by TryGetTimeOfRec on an unreadable or implausible time. Callers clear it before
            /// each probe.
            /// </summary>
            public bool ErrorTime;

            /// <summary>
            /// Search bounds (linear) used by FindFirstRec, TryFindAt and FindRec, narrowed as
            /// probes come back.
            /// </summary>
            private int _MinIndex;
            public int MinIndex
            {
                get { return TransformRec(_MinIndex); }
            }
            private int _MaxIndex;
            public int MaxIndex
            {
                get { return TransformRec(_MaxIndex); }
            }

            /// <summary>
            /// Perioda is the nominal record interval in seconds. ActPerioda is the interval
            /// measured between the last two probes, and 0 forces TryFindAt to bisect. PocetPokusu
            /// counts probes in FindRec.
            /// </summary>
            public float Perioda;
            public float ActPerioda;
            public int PocetPokusu;

            /// <summary>
            /// Derives ring geometry and recording period from the status. New firmware searches
            /// the device for the oldest valid record at once, so construction already talks to the
            /// device. Old firmware computes the start time from the period.
            /// </summary>
            public SmyArchiveFinder2(SmyzStatus status, DeviceManager devM)
            {
                this.devM = devM;
                if (status.MaxRecs == status.NoRecs)
                {
                    isCycling = true;
                }
                MaxRec = (int)status.MaxRecs;
                _CurRec = (int)status.CurrRecNo;
                // Bit 0 of Reserve5 selects the new-firmware mode, which reads timestamps from the
                // device.
                newFW = (status.Reserve5 & 0x1) == 1;
                LastRecTime = status.LastRecTime.AddSeconds(1);
                // RecInt encodes minutes and seconds as four decimal digits in nibbles. For RecInt
                // {0x15, 0x30}: 1*600 + 5*60 + 3*10 + 0 = 930 seconds.
                RecorPeriod = (status.RecInt[0] >> 4) * 10 * 60;
                RecorPeriod += (status.RecInt[0] & 0xF) * 60;
                RecorPeriod += (status.RecInt[1] >> 4) * 10;
                RecorPeriod += (status.RecInt[1] & 0xF);

                if (newFW)
                {
                    FrstRecDefine = false;
                    CantFindFrst = false;
                    FindingFrst = false;
                    FrstRecIndex = 0;
                    StartRecTime = new DateTime(2000, 2, 2);

                    Perioda = RecorPeriod;
                    ActPerioda = Perioda;
                    MaxRecTime = LastRecTime;
                    _MinIndex = 0;
                    _MaxIndex = MaxRec - 1;
                    if (isCycling)
                    {
                        isCycling = true;
                        CurNumberOfRec = MaxRec;
                        // Offset is still 0 here, so CurRec is just CurrRecNo wrapped into range.
                        // That slot becomes linear index 0.
                        Offset = CurRec;
                        // Searches from linear CurrRecNo for the first record older than 5 s
                        // before the last one. The search is not limited by target time.
                        FindFirstRec(new DateTime(2000, 2, 2), (int)status.CurrRecNo, LastRecTime.AddSeconds(-5));
                    }
                    else
                    {
                        // A non-full archive holds CurrRecNo records, so the upper bound is the
                        // current record number and the search starts at 0.
                        CurNumberOfRec = CurRec;
                        isCycling = false;
                        _MaxIndex = CurRec;
                        _CurRec = CurRec;
                        FindFirstRec(new DateTime(2000, 2, 2), 0, LastRecTime.AddSeconds(-5));
                    }
                    // Whatever FindFirstRec left in _CurRec and CurRecTime becomes the recorded
                    // start, even if the search failed.
                    FrstRecIndex = _CurRec;
                    StartRecTime = CurRecTime;
                }
                else
                {
                    // Old firmware assumes evenly spaced records. With a 900 s period, CurrRecNo
                    // 10 and LastRecTime 10:00:01, the non-cycling start is 10:00:01 - 8100 s - 2
                    // s = 07:44:59.
                    if (isCycling)
                    {
                        StartRecTime = LastRecTime.AddSeconds(-RecorPeriod * (status.MaxRecs - 1) - 2);
                    }
                    else
                    {
                        StartRecTime = LastRecTime.AddSeconds(RecorPeriod * -(int)(status.CurrRecNo - 1) - 2);
                    }
                }
            }

            /// <summary>
            /// Reads one record header from the device and decodes its big-endian time field at
            /// byte offset 8. Any communication or decode failure returns QuadetorInvalidTime instead of
            /// throwing, and callers test for that value.
            /// </summary>
            public DateTime GetTimeOfRec2(int rec)
            {
                // Callers pass linear indices. The device is addressed by physical slot.
                rec = TransformRec(rec);

                try
                {
                    MessageQuadetorShort m = MessageQuadetorShort.getArchive(devM.deviceUrl.deviceAddress, 0, (uint)rec, 4);

                    List<MessageQuadetorShort> mr = devM.cm.communicate(m, new CommunicationControl());
                    // A reply that is missing, or that is not exactly one message, is treated like
                    // a decode failure.
                    if (mr == null || mr.Count != 1 || mr[0] == null)
                    {
                        return QUADETORTime.QuadetorInvalidTime;
                    }
                    try
                    {
                        return QUADETORTime.GetSMYArchiveTime(mr[0].read_u32_BE(8));
                    }
                    catch
                    {
                        return QUADETORTime.QuadetorInvalidTime;
                    }
                }
                catch
                {
                    return QUADETORTime.QuadetorInvalidTime;
                }
            }

            /// <summary>
            /// New firmware reads the time from the device. Old firmware computes it from CurRec
            /// and the period: with CurRec 10, record 9 gets LastRecTime and record 10 gets
            /// LastRecTime plus one period.
            /// </summary>
            public DateTime GetTimeOfRec(int rec)
            {
                if (newFW)
                {
                    return GetTimeOfRec2(rec);
                }
                else
                {

                    if (isCycling)
                    {
                        if (rec <= CurRec)
                        {
                            return LastRecTime.AddSeconds(RecorPeriod * (rec - CurRec + 1));
                        }
                        else
                        {
                            // Slots after CurRec in a full ring are older data, so they are
                            // shifted back by MaxRec records.
                            return LastRecTime.AddSeconds(RecorPeriod * (rec - MaxRec - CurRec + 1));
                        }
                    }
                    else
                    {
                        return LastRecTime.AddSeconds(RecorPeriod * (rec - CurRec + 1));
                    }
                }
            }

            /// <summary>
            /// Makes one extrapolation step from the current position, without the bounded search
            /// of FindRec, and returns the raw linear index.
            /// </summary>
            public int GetRecByTime2(DateTime time)
            {
                TryFindAt(time);
                return _CurRec;
            }

            /// <summary>
            /// Old firmware: rounds the time up to a whole period, counts whole periods back from
            /// LastRecTime, and steps back that many records from CurRec. New firmware delegates to
            /// GetRecByTime2.
            /// </summary>
            public int GetRecByTime(DateTime time)
            {
                if (newFW)
                {
                    return GetRecByTime2(time);
                }
                else
                {
                    long ticksPerPeriod = RecorPeriod * 10000000L;
                    // Rounds up to a multiple of the period counted from DateTime ticks zero. With
                    // a 60 s period, 09:57:30 becomes 09:58:00.
                    time = new DateTime((time.Ticks + ticksPerPeriod - 1) / ticksPerPeriod * ticksPerPeriod);
                    TimeSpan time_N_korekce = LastRecTime - time;
                    // Continuing the example with LastRecTime 10:00:01 and CurRec 10: 121 s / 60
                    // gives 2, so ret = 10 - 2 - 1 = 7, whose computed time is 09:58:01.
                    int numOfRecordonCorrectPeriod = (int)((float)(time_N_korekce.TotalSeconds) / RecorPeriod);
                    int ret;
                    if (numOfRecordonCorrectPeriod <= 0)
                    {
                        ret = CurRec;
                    }
                    else
                    {
                        ret = CurRec - numOfRecordonCorrectPeriod - 1;
                    }
                    // In a full ring, a negative index wraps to the end. A result that lands at or
                    // before CurRec lies beyond the oldest record, so the oldest slot CurRec + 1
                    // (or 0 past the end) is returned instead.
                    if (isCycling)
                    {
                        if (ret < 0)
                        {
                            ret = MaxRec + ret;
                            if (ret <= CurRec)
                            {
                                ret = CurRec + 1;
                                if (ret >= MaxRec)
                                {
                                    ret = 0;
                                }
                            }
                        }
                        return ret;
                    }
                    else
                    {
                        // A non-full archive clamps times older than its first record to index 0.
                        if (ret < 0)
                        {
                            ret = 0;
                        }
                        return ret;
                    }
                }
            }

            /// <summary>
            /// Maps a linear index (0 = oldest) to a physical ring slot by adding Offset; identity
            /// when the archive has not wrapped. Results below zero or at or above MaxRec are
            /// wrapped back into the ring.
            /// </summary>
            public int TransformRec(int rec)
            {
                if (isCycling)
                {
                    // With MaxRec 1000 and Offset 700, linear 400 gives 1100, which wraps to slot
                    // 100.
                    rec += Offset;
                    if (rec < 0)
                    {
                        rec = MaxRec + rec;
                    }
                    else if (rec >= MaxRec)
                    {
                        rec -= MaxRec;
                    }
                }
                return rec;
            }

            /// <summary>
            /// Reverses TransformRec by subtracting Offset. Only results at or above MaxRec are
            /// wrapped back.
            /// </summary>
            public int TransformRecToLinear(int rec)
            {
                if (isCycling)
                {
                    rec -= Offset;
                    if (rec >= MaxRec)
                    {
                        rec -= MaxRec;
                    }
                }
                return rec;
            }

            /// <summary>
            /// A full ring wraps from MaxRec - 1 to 0. A non-full archive returns MaxRec at or past
            /// the last index, which callers can test as the end.
            /// </summary>
            public int GetNextRec(int rec)
            {
                if (isCycling)
                {
                    rec++;
                    if (rec > MaxRec - 1)
                    {
                        rec = 0;
                    }
                    return rec;
                }
                else
                {
                    if (rec >= MaxRec - 1)
                    {
                        return MaxRec;
                    }
                    else
                    {
                        return rec + 1;
                    }
                }
            }

            /// <summary>
            /// A full ring wraps from 0 to MaxRec - 1. A non-full archive stops at 0.
            /// </summary>
            public int GetPreviousRec(int rec)
            {
                if (isCycling)
                {
                    rec--;
                    if (rec < 0)
                    {
                        rec = MaxRec - 1;
                    }
                    return rec;
                }
                else
                {
                    if (rec <= 0)
                    {
                        return 0;
                    }
                    return rec - 1;
                }
            }

            /// <summary>
            /// Every caller passes _CurRec, and the time read is always that of _CurRec. rec only
            /// decides whether the near-start recovery applies. Times that are invalid or not after
            /// 2000-02-02 set ErrorTime, but nothing here clears it.
            /// </summary>
            public DateTime TryGetTimeOfRec(int rec)
            {
                DateTime ret = GetTimeOfRec(_CurRec);
                if (ret == QUADETORTime.QuadetorInvalidTime || ret.Subtract(new DateTime(2000, 2, 2)).TotalSeconds <= 0)
                {
                    ErrorTime = true;
                }
                // Recovery runs only for full rings, outside a first-record search, and in the
                // first 1% of linear indices (below 1000 when MaxRec is 100000). There, records
                // may already be overwritten.
                if (!FindingFrst && isCycling && rec < MaxRec * 0.01)
                {
                    // An unreadable time, or one not older than the newest probed record, means
                    // this slot holds new data. The first-record search then runs, and its start
                    // time is returned in place of the read time.
                    if (ErrorTime || ret.Subtract(MaxRecTime).TotalSeconds >= 0)
                    {
                        FindFirstRec(FindTime, (int)(MaxRec * 0.0005), new DateTime(2100, 1, 1));
                        if (FrstRecDefine)
                        {
                            ret = StartRecTime;
                            ErrorTime = false;
                        }
                        else
                        {
                            ErrorTime = true;
                        }
                    }
                }
                return ret;
            }

            /// <summary>
            /// Finds the oldest valid record in linear order, that is, the first readable record
            /// timed before MaxTime. It stores it as FrstRecIndex and StartRecTime. Results are
            /// cached: a found record is reused, and a failure sets CantFindFrst so later calls
            /// return at once.
            /// </summary>
            public void FindFirstRec(DateTime time, int minIndex, DateTime MaxTime)
            {
                // Set for the whole search so that probes through TryGetTimeOfRec do not start a
                // nested search.
                FindingFrst = true;
                if (FrstRecDefine)
                {
                    _CurRec = FrstRecIndex;
                    CurRecTime = StartRecTime;
                    // A known first record also raises the lower search bound, so that later
                    // searches never go below it.
                    if (_MinIndex < FrstRecIndex)
                    {
                        _MinIndex = FrstRecIndex;
                    }
                    FindingFrst = false;
                    return;
                }
                if (CantFindFrst)
                {
                    FindingFrst = false;
                    return;
                }
                _CurRec = minIndex;
                _MinIndex = 0;
                int maxIndex = _MaxIndex;
                DateTime t;
                bool mozno = false;
                float delitel = (float)0.0005;
                // Step size for the coarse scan is MaxRec * 0.0005, at least 100. For MaxRec
                // 100000 that gives 50, raised to 100, so the ten probes cover minIndex through
                // minIndex + 900.
                float proMinuta = MaxRec * delitel;
                if (proMinuta < 100)
                {
                    proMinuta = 100;
                }
                for (int a = 0; a < 10; a++)
                {
                    ErrorTime = false;
                    t = TryGetTimeOfRec(_CurRec);
                    if (!ErrorTime)
                    {
                        // The first readable probe before MaxTime ends the coarse scan. The failed
                        // probe before it stays in _MinIndex as the lower bisection bound.
                        if (t.Subtract(MaxTime).TotalSeconds < 0) // doba ulozeni prvniho zaznamu v prehratem archivu
                        {
                            maxIndex = _CurRec;
                            CurRecTime = t;
                            mozno = true;
                            break;
                        }
                    }
                    if (a == 5)
                    {
                        delitel *= 3;
                    }
                    if (a == 8)
                    {
                        delitel *= 10;
                    }
                    // Each failed probe becomes the new lower bound before stepping on.
                    _MinIndex = _CurRec;
                    _CurRec += (int)proMinuta;

                }
                if (mozno)
                {
                    // Accepts the probe without refining when its time is at or after 2002-01-01
                    // and not after the target time. With the constructor's target of 2000-02-02
                    // both cannot hold, so the bisection always runs there.
                    if (CurRecTime.Subtract(new DateTime(2002, 1, 1)).TotalSeconds >= 0)
                    {
                        if (CurRecTime.Subtract(time).TotalSeconds <= 0)
                        {
                            _CurRec = maxIndex;
                            _MinIndex = maxIndex;
                            FrstRecDefine = true;
                            FrstRecIndex = _CurRec;
                            StartRecTime = CurRecTime;
                            FindingFrst = false;
                            return;
                        }
                    }
                    // Bisects between the last failed probe and the first good one, at most ten
                    // times, for the earliest readable record before MaxTime. For bounds 100 and
                    // 200, the first probe is 150, which becomes maxIndex if good and _MinIndex if
                    // not.
                    int lastRec = -1;
                    for (int a = 0; a < 10; a++)
                    {
                        _CurRec = (_MinIndex + maxIndex) / 2;
                        // When the midpoint repeats, the bounds are adjacent and nothing is left
                        // to narrow.
                        if (_CurRec == lastRec)
                        {
                            break;
                        }
                        lastRec = _CurRec;
                        ErrorTime = false;
                        t = TryGetTimeOfRec(_CurRec);
                        if (!ErrorTime)
                        {
                            if (t.Subtract(MaxTime).TotalSeconds < 0) // doba ulozeni prvniho zaznamu v prehratem archivu
                            {
                                maxIndex = _CurRec;
                                CurRecTime = t;
                                continue;
                            }
                        }
                        _MinIndex = _CurRec;
                    }

                    // The earliest good probe found becomes the first record and the new lower
                    // bound.
                    _CurRec = maxIndex;
                    _MinIndex = maxIndex;
                    FrstRecDefine = true;
                    FrstRecIndex = _CurRec;
                    StartRecTime = CurRecTime;
                }
                else
                {
                    // No readable record before MaxTime within the ten coarse probes. Later calls
                    // return immediately without searching.
                    CantFindFrst = true;
                }

                FindingFrst = false;
            }

            /// <summary>
            /// Moves _CurRec by the number of periods between the current record time and the
            /// target, clamps it to the bounds, and reads that record. Returns true when the record
            /// is at the target or less than one nominal period after it.
            /// </summary>
            public bool TryFindAt(DateTime time)
            {
                TimeSpan b;
                if (ActPerioda != 0)
                {
                    b = CurRecTime.Subtract(time);
                    // With CurRecTime 12:00, target 11:30 and ActPerioda 600, dif is 3, so the
                    // estimate moves back three records.
                    int dif = (int)System.Math.Round(b.TotalSeconds / ActPerioda);
                    _CurRec -= dif;
                }
                else
                {
                    // An ActPerioda of 0 means the measured spacing was not trusted, so the search
                    // falls back to the midpoint of the bounds.
                    _CurRec = (_MaxIndex + _MinIndex) / 2;
                }

                if (_CurRec < _MinIndex)
                {
                    _CurRec = _MinIndex;
                }
                else if (_CurRec > _MaxIndex)
                {
                    _CurRec = _MaxIndex;
                }
                CurRecTime = TryGetTimeOfRec(_CurRec);
                b = CurRecTime.Subtract(time);

                // With a zero nominal period, only a time within one second at or after the target
                // counts as a match.
                if (Perioda == 0 && b.TotalSeconds >= 0 && b.TotalSeconds < 1)
                {
                    return true;
                }
                if (b.TotalSeconds >= 0 && b.TotalSeconds < Perioda)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Searches new-firmware records for the first one at or after the time. It starts from
            /// the newest end and alternates extrapolation, bound narrowing and re-measuring the
            /// record spacing, for up to 20 rounds. Returns true on a match or when the bounds
            /// cross; _CurRec and CurRecTime then hold the result.
            /// </summary>
            public bool FindRec(DateTime time)
            {
                FindTime = time;
                // Starts near the top of the linear range. The lower bound is not reset, so it
                // keeps any first-record bound from earlier searches.
                if (isCycling)
                {
                    _CurRec = MaxRec - 2;
                }
                else
                {
                    _CurRec = MaxRec - 1;
                }

                CurRecTime = TryGetTimeOfRec(_CurRec);
                // The starting record's time becomes the newest known time for TryGetTimeOfRec's
                // overwrite check.
                MaxRecTime = CurRecTime;
                ActPerioda = Perioda;

                _MaxIndex = _CurRec;

                int prevRecord = _CurRec;
                long secondsDif = 0;
                DateTime prevTime = CurRecTime;
                PocetPokusu = 0;
                for (int a = 0; a < 20; a++)
                {
                    prevTime = CurRecTime;
                    prevRecord = _CurRec;
                    ActPerioda = Perioda;
                    PocetPokusu++;
                    ErrorTime = false;
                    if (TryFindAt(time))
                    {
                        return true;
                    }

                    // A landed record older than the target raises the lower bound past it. A
                    // newer one lowers the upper bound below it.
                    TimeSpan dur = (CurRecTime.Subtract(time));
                    if (dur.TotalSeconds < 0)
                    {
                        if (_MinIndex <= _CurRec)
                        {
                            _MinIndex = _CurRec + 1;
                        }
                    }
                    else
                    {
                        if (_MaxIndex > _CurRec)
                        {
                            _MaxIndex = _CurRec - 1;
                        }
                    }
                    // Crossed bounds mean no exact match exists. The lower bound, clamped to the
                    // last index, is taken as the first record after the target.
                    if (_MaxIndex <= _MinIndex)
                    {
                        if (_MinIndex > MaxRec - 1)
                        {
                            _MinIndex = MaxRec - 1;
                        }
                        if (_CurRec != _MinIndex)
                        {
                            _CurRec = _MinIndex;
                            CurRecTime = GetTimeOfRec(_CurRec);
                        }
                        return true;
                    }
                    // Re-measures seconds per record from the last two probes. For example, record
                    // 900 at 12:00 and record 880 at 11:00 give -3600 / -20 = 180 s.
                    if (Perioda != 0)
                    {
                        secondsDif = _CurRec - prevRecord;
                        TimeSpan ref_diff = CurRecTime.Subtract(prevTime);
                        ActPerioda = (float)ref_diff.TotalSeconds / secondsDif;
                        // A measured spacing above three times the nominal one is discarded, which
                        // makes the next TryFindAt bisect.
                        if (ActPerioda > 3 * Perioda && _MaxIndex != MaxRec)
                        {
                            ActPerioda = 0;
                        }
                        // Retries from the previous position with the measured spacing, then
                        // applies the same bound narrowing as above.
                        _CurRec = prevRecord;
                        CurRecTime = prevTime;
                        PocetPokusu++;
                        ErrorTime = false;
                        if (TryFindAt(time))
                        {
                            return true;
                        }

                        dur = (CurRecTime.Subtract(time));
                        if (dur.TotalSeconds < 0)
                        {
                            if (_MinIndex <= _CurRec)
                            {
                                _MinIndex = _CurRec + 1;
                            }
                        }
                        else
                        {
                            if (_MaxIndex > _CurRec)
                            {
                                _MaxIndex = _CurRec - 1;
                            }
                        }
                        if (_MaxIndex <= _MinIndex)
                        {
                            if (_MinIndex > MaxRec - 1)
                            {
                                _MinIndex = MaxRec - 1;
                            }
                            if (_CurRec != _MinIndex)
                            {
                                _CurRec = _MinIndex;
                                CurRecTime = GetTimeOfRec(_CurRec);
                            }
                            return true;
                        }
                    }
                }
                return false;

            }
        }

        public partial class DeviceInformationSMY
        {
            /// <summary>
            /// Cached device reads and their DB objects for SMY-family devices. Each cache stays
            /// until cleared. configChange is shared by smlmnActData and novState and holds the
            /// last configuration-change counter seen.
            /// </summary>
            SmyzIdentify _identY;
            public SmyzNotebook _notebook;
            SmlmnConfig _smlmnConfig;
            byte configChange;
            SmlmnAllActData _smlmnActData;
            NovState _novState;
            NovConfig _novConfig;
            PA33Config _PA33Config;
            SmpActData _PA33ActData;
            SmpIdentifyDB _identDB;
            public SmpMeasNameDB _mName;
            PA33ConfigDB _PA33ConfigDB;
            PA33ArchivedActDataDB _PA33ActDataDB;
            SmlmnConfigDB _smlmnConfigDB;
            SmlmnAllActDataDB _smlmnActDataDB;
            NovConfigDB _novConfigDB;
            NovStateDB _novStateDB;
            public DownloadManager dowMan;
            public Session BwSession;
            public AbstractChannel cm;
            public byte DeviceAddress;
            public ServiceBll service;
            public EnvisBusiness bllToStoreData;
            public string DeviceUrlString;
            public DateTime time;
            public CasynchronousStoreToDB_SMP AsyncStoreToDB;

            /// <summary>
            /// Reads a structure of type T from the device, retrying when the read returns null. It
            /// gives up after the fourth consecutive null, then asks the user through
            /// tryAgainQuestionDelegate whether to start another round of four. Returns null if it
            /// gives up or no delegate is set.
            /// </summary>
            public T TryGetFromSmyDevice<T>()
            {
                bool zkusitZnovu; // promenna signalizuje jestli se ma zkusit provest akce znovu
                object ret = null;
                int count = 0; // kolikrat se to ma pokusit provest
                do // opakovat dokud je zkusit znovu true
                {
                    zkusitZnovu = false;
                    ret = service.deviceOperation._GetSmyData(cm, DeviceAddress, typeof(T), 0);
                    if (ret == null)
                    {
                        // Sleeps one second after every failed read, including the last one before
                        // giving up.
                        Thread.Sleep(1000);
                        count++;
                        zkusitZnovu = true;
                        if (count > 3)
                        {
                            zkusitZnovu = false;
                            count = 0;
                            // The failure counter is capped at 254 so that it cannot grow past
                            // that.
                            if (NepovedenaStazeni < 254)
                            {
                                NepovedenaStazeni++;
                            }
                            // A yes from the user restarts the loop with the attempt count already
                            // reset to 0.
                            if (ServiceBll.tryAgainQuestionDelegate != null && ServiceBll.tryAgainQuestionDelegate(Resources.Translation.Question, GlobalTR.ErrorWithCommunicationCancelWillStopDownloadArchiveTryAgain))
                            {
                                zkusitZnovu = true;
                            }
                        }
                    }
                } while (zkusitZnovu);
                return (T)ret;
            }

            /// <summary>
            /// Cached identity. Callers can also overwrite it through the setter.
            /// </summary>
            public SmyzIdentify identY
            {
                get
                {
                    if (_identY != null)
                    {
                        return _identY;
                    }
                    _identY = this.TryGetFromSmyDevice<SmyzIdentify>();
                    return _identY;

                }
                set { _identY = value; }
            }

            /// <summary>
            /// Builds a blank notebook of 0x81 bytes instead of reading one. Names come from the
            /// download manager when a new notebook is requested; otherwise both come from the
            /// device type string of the identity, which may trigger an identity read.
            /// </summary>
            public SmyzNotebook notebook
            {
                get
                {
                    if (_notebook != null)
                    {
                        return _notebook;
                    }
                    if (dowMan != null && dowMan.UseNewNotebook)
                    {
                        _notebook = new SmyzNotebook(new ByteArray(0x81));
                        _notebook.nazevMereni = dowMan.MeasName;
                        _notebook.objekt = dowMan.Objekt;
                    }
                    else
                    {
                        _notebook = new SmyzNotebook(new ByteArray(0x81));
                        SmpIdentify tmpDI = new SmpIdentify(identY);
                        _notebook.nazevMereni = tmpDI.Identifycation.GetDeviceTypeString(false);
                        _notebook.objekt = tmpDI.Identifycation.GetDeviceTypeString(false);
                    }
                    return _notebook;
                }
            }

            public SmlmnConfig smlmnConfig
            {
                get
                {
                    if (_smlmnConfig != null)
                    {
                        return _smlmnConfig;
                    }
                    _smlmnConfig = this.TryGetFromSmyDevice<SmlmnConfig>();
                    return _smlmnConfig;
                }
            }

            /// <summary>
            /// A fresh read compares the device's configuration-change counter with the last one
            /// seen. On a change, the cached SML configuration and its DB object are dropped so
            /// that they are reread. Because configChange starts at 0, a nonzero counter
            /// invalidates them on the first read.
            /// </summary>
            public SmlmnAllActData smlmnActData
            {
                get
                {
                    if (_smlmnActData != null)
                    {
                        return _smlmnActData;
                    }
                    _smlmnActData = this.TryGetFromSmyDevice<SmlmnAllActData>();
                    if (_smlmnActData != null)
                    {
                        if (_smlmnActData.CFGChng != configChange)//////SmyDevices === pokud se zmenila konfigurace
                        {
                            configChange = _smlmnActData.CFGChng;
                            _smlmnConfig = null;
                            _smlmnConfigDB = null;
                        }
                    }
                    return _smlmnActData;
                }
            }

            /// <summary>
            /// Same invalidation scheme as smlmnActData, but a change clears only the Nov
            /// configuration and state DB objects. _novConfig itself is kept.
            /// </summary>
            public NovState novState
            {
                get
                {
                    if (_novState != null)
                    {
                        return _novState;
                    }
                    _novState = this.TryGetFromSmyDevice<NovState>();
                    if (_novState != null)
                    {
                        if (_novState.confChange != configChange)//////SmyDevices === pokud se zmenila konfigurace
                        {
                            configChange = _novState.confChange;
                            _novConfigDB = null;
                            _novStateDB = null;
                        }
                    }
                    return _novState;
                }
            }

            /// <summary>
            /// Read once through the retrying helper and cached after the first non-null result.
            /// Null results are not cached, so the next access retries.
            /// </summary>
            public NovConfig novConfig
            {
                get
                {
                    if (_novConfig != null)
                    {
                        return _novConfig;
                    }
                    _novConfig = this.TryGetFromSmyDevice<NovConfig>();
                    return _novConfig;
                }
            }

            public PA33Config PA33Config
            {
                get
                {
                    if (_PA33Config != null)
                    {
                        return _PA33Config;
                    }
                    _PA33Config = this.TryGetFromSmyDevice<PA33Config>();
                    return _PA33Config;
                }
            }

            public SmpActData PA33ActData
            {
                get
                {
                    if (_PA33ActData != null)
                    {
                        return _PA33ActData;
                    }
                    _PA33ActData = this.TryGetFromSmyDevice<SmpActData>();
                    return _PA33ActData;
                }
            }

            /// <summary>
            /// Builds a new object DB record on every call, not cached, from the download manager's
            /// name or the notebook. When a store is present, it returns the instance that
            /// AddObject gives back instead of the new one.
            /// </summary>
            public SmpObjectDB objekt
            {
                get
                {
                    SmpObjectDB a = null;
                    if (dowMan != null && dowMan.UseNewNotebook)
                    {
                        a = new ENVIS.Model.SmpObjectDB(dowMan.Objekt, BwSession);
                    }
                    else
                    {
                        a = new ENVIS.Model.SmpObjectDB(notebook.objekt, BwSession);
                    }

                    if (bllToStoreData == null)
                    {
                        return a;
                    }
                    else
                    {
                        return bllToStoreData.AddObject(a);
                    }
                }
            }
        }
    }
}
