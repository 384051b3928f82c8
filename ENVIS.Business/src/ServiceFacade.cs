/*
 * Singleton front end that forwards device, archive and database requests to the shared ServiceBll
 * instance, which is exposed here as serviceBll. Device-facing methods turn a DeviceUrl into a
 * communication channel from CommunicationChannelFactory plus the URL's device address. They then
 * hand both, along with the caller's arguments, to the matching ServiceBll download or lookup
 * method. Callback delegates and the language are stored on ServiceBll rather than on the facade,
 * so the facade holds no state beyond the singleton and its logger. Database info, server listing
 * and dropping call static ServiceBll members, while the structure load and save helpers work on
 * caller-supplied streams and log failures through log4net.
 */
using ENVIS.Model;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.SMO;
using QUADETOR.Structures;
using QUADETOR.Structures.KM_GPRS;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Types.Delegates;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace ENVIS.Business
{
    public sealed class ServiceFacade : IServiceFacade
    {
        /// <summary>
        /// Static and instance routes lead to the same ServiceBll.serviceBll object, and every
        /// forwarding method below goes through it.
        /// </summary>
        public static ServiceBll serviceBll { get { return ServiceBll.serviceBll; } }
        public ServiceBll GetServiceBll() { return ServiceBll.serviceBll; }
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ServiceFacade));

        /// <summary>
        /// Private so that the only instance comes from the instance property.
        /// </summary>
        private ServiceFacade() { }
        private static ServiceFacade _instance = null;
        private static readonly object padlock = new object();
        /// <summary>
        /// Creates the facade lazily on first read. Taking padlock on every read makes concurrent
        /// first calls still share one object, at the cost of a lock on each access.
        /// </summary>
        public static ServiceFacade instance
        {
            get
            {
                lock (padlock)
                {
                    if (_instance == null)
                    {
                        _instance = new ServiceFacade();
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Stored in a static ServiceBll member, so the value is shared by all code that reaches
        /// ServiceBll, not just by this facade.
        /// </summary>
        public DelegateTryAgainQuestion tryAgainQuestionDelegate
        {
            get { return ServiceBll.tryAgainQuestionDelegate; }
            set { ServiceBll.tryAgainQuestionDelegate = value; }
        }

        public DelegateTryAgainSkipBadRecordsSkipWholeArchiveQuestion TryAgainSkipBadRecordsSkipWholeArchiveQuestion
        {
            get { return ServiceBll.TryAgainSkipBadRecordsSkipWholeArchiveQuestion; }
            set { ServiceBll.TryAgainSkipBadRecordsSkipWholeArchiveQuestion = value; }
        }

        /// <summary>
        /// Write-only: the delegate goes onto the ServiceBll instance, and there is no getter to
        /// read it back.
        /// </summary>
        public DelegateShowMessageErrCode ShowMessageErrCode
        {
            set { serviceBll.ShowMessageErrCode = value; }
        }

        public void SetLang(string lang)
        {
            serviceBll.Lang = lang;
        }

        public IQuadetorDeviceOperations DeviceProvider
        {
            get
            {
                return serviceBll.quadetorDeviceOperation;
            }
        }

        #region IServiceFacade Members
        /// <summary>
        /// Uses the device operations object directly with the caller's request; no channel is
        /// created here.
        /// </summary>
        public List<SmpArchiveBase> getSmpArchive(QUADETOR.Lib.DownloadRequest DR)
        {
            return serviceBll.quadetorDeviceOperation.getSmpArchive(DR);
        }

        /// <summary>
        /// A fresh channel is built from the URL on each call. ServiceBll receives null for its
        /// first argument, plus the URL's device address.
        /// </summary>
        public CArchiveFinderInformation GetArchiveFinderInformation(DeviceUrl deviceUrl, int Archive)
        {
            AbstractChannel cm = CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            byte DeviceAddress = deviceUrl.deviceAddress;
            return serviceBll.GetArchiveFinderInformation(null, DeviceAddress, cm, Archive);
        }

        public bool storeArchiveToDB(SmpMeasNameDB measureName, SmpConfigsDB configs, SmpArchiveBase archiveRecord)
        {
            return serviceBll.storeArchiveToDB(measureName, configs, archiveRecord);
        }

        public bool storeArchiveToDB(ByteArray ba, byte archiveNum, SmpMeasNameDB meas, QuadetorStructure configs)
        {
            return serviceBll.storeArchiveToDB(ba, archiveNum, meas, configs);
        }

        public void DownloadAllArchiveToFile(List<int> ArchiveNumbers, DownloadProgressSummary MainSummary, BackgroundWorker bw, DeviceUrl deviceUrl, EnvisBusiness SaveToBll, DateTime time1, DateTime time2, SmpArcConfig userArc, EFileType FileType, string FolderPath, EZpusobStahovani Zpusob, bool ToFile, int RecInMsgMainArchive, int RecRepeatMainArchive, int RecInMsgOtherArchive, int RecRepeatOtherArchive, bool AutoRecInMsg)
        {
            AbstractChannel cm = CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            byte DeviceAddress = deviceUrl.deviceAddress;

            // Both the channel and the raw UrlString are passed on, with separate
            // records-per-message and repeat counts for the main archive and for the other
            // archives.
            serviceBll.DownloadAllArchive(ArchiveNumbers, deviceUrl.UrlString, MainSummary, bw, SaveToBll, DeviceAddress, cm, time1, time2, userArc, FileType, FolderPath, Zpusob, ToFile, RecInMsgMainArchive, RecRepeatMainArchive, RecInMsgOtherArchive, RecRepeatOtherArchive, AutoRecInMsg);
        }

        public void DownloadAndStoreArchive(BackgroundWorker bw, DeviceUrl deviceUrl, EnvisBusiness SaveToBll, int Archive,
            EZpusobStahovani TypStahovani, DateTime time1, DateTime time2, bool SaveToFile, string FileName, EFileType FilterIndex, SmpArcConfig arcConfig,
            int StartRec, int StopRec, int RecInMsg, int RecRepeat, bool AutoRecInMsg)
        {
            AbstractChannel cm = CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            byte DeviceAddress = deviceUrl.deviceAddress;

            // The last three arguments are fixed here as true, null and null; the rest come
            // straight from the caller in a reordered list.
            serviceBll.DownloadAndSaveSmpArchive(deviceUrl.UrlString, bw, SaveToBll, DeviceAddress, cm, Archive, TypStahovani, time1, time2, SaveToFile, FileName, FilterIndex, arcConfig, StartRec, StopRec, RecInMsg, RecRepeat, AutoRecInMsg, true, null, null);
        }

        /// <summary>
        /// Returns whatever ServiceBll reports. deviceInformationSMY is passed by ref, so
        /// ServiceBll can replace the caller's object.
        /// </summary>
        public bool DownloadAndStoreArchive_NOVAR(DeviceUrl deviceUrl, EnvisBusiness SaveToBll, bool SaveToFile, string FileName, int FilterIndex, ref object deviceInformationSMY)
        {
            AbstractChannel cm = CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            byte DeviceAddress = deviceUrl.deviceAddress;

            return serviceBll.DownloadAndSaveNovarArchive(deviceUrl.UrlString, SaveToBll, DeviceAddress, cm, SaveToFile, FileName, FilterIndex, ref deviceInformationSMY);
        }

        /// <summary>
        /// Same shape as the NOVAR variant, but routed to the SMM download.
        /// </summary>
        public bool DownloadAndStoreArchive_SMM(DeviceUrl deviceUrl, EnvisBusiness SaveToBll, bool SaveToFile, string FileName, int FilterIndex, ref object deviceInformationSMY)
        {
            AbstractChannel cm = CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            byte DeviceAddress = deviceUrl.deviceAddress;

            return serviceBll.DownloadAndSaveSMMArchive(deviceUrl.UrlString, SaveToBll, DeviceAddress, cm, SaveToFile, FileName, FilterIndex, ref deviceInformationSMY);
        }

        public bool DownloadAndSaveSMMArchive_ScanMode(BackgroundWorker bw, string DeviceUrlString, EnvisBusiness bllToStoreData, Autoscan_SMM_Data ASCdata, bool SaveToFile, string fileName, int find)
        {
            // Reports true once the call returns; a failure reaches the caller only as an
            // exception from ServiceBll.
            serviceBll.DownloadAndSaveSMMArchive_ScanMode(bw, DeviceUrlString, bllToStoreData, ASCdata, SaveToFile, fileName, find);
            return true;
        }

        public CAdvancedArchiveInformation GetAdvancedArchiveInformation(byte DeviceAddress, AbstractChannel cm, int Archive)
        {
            return null;
        }

        public List<string> getServerEnumeration(bool fastLocal, bool onlyLocal)
        {
            // Forwards both flags unchanged to the static ServiceBll lookup.
            return ServiceBll.getServerEnumeration(fastLocal, onlyLocal);
        }

        public DbInformation getDbInformation()
        {
            return ServiceBll.getDatastoreInfo();
        }

        /// <summary>
        /// Builds one localized summary line. Every failure path, including a null info object or
        /// any exception while reading or formatting, yields the same translated error text.
        /// </summary>
        public string getDbInformationString()
        {
            try
            {
                DbInformation dbi = getDbInformation();
                if (dbi == null)
                {
                    return Resources.Translation.DBInfoErrorWhileReadingDatabaseDetails;
                }
                string lastBackup = null;
                // Both DateTime.MinValue and the device library's invalid-time marker count as no
                // backup and are shown as the localized Never.
                if (dbi.lastBackupTime == DateTime.MinValue || dbi.lastBackupTime == QUADETORTime.QuadetorInvalidTime)
                {
                    lastBackup = global::Resources.GlobalTR.Never;
                }
                else
                {
                    // F is the full date and long time pattern of the current culture.
                    lastBackup = dbi.lastBackupTime.ToString("F");
                }
                // Arguments fill placeholders 0 to 6 in order. A null user name becomes empty, and
                // spaceAvailable keeps up to three decimals, so 1234.5678 gives 1234.568 and 12.0
                // gives 12.
                return string.Format(global::Resources.GlobalTR.SQLServer01UserName2Database3FreeSpace4MbCreated47C3F343, dbi.serverName, dbi.serverProduct, dbi.userName == null ? "" : dbi.userName, dbi.databaseName, dbi.spaceAvailable.ToString("0.###"), dbi.createDate.ToString("F"), lastBackup);
            }
            catch
            {
                return Resources.Translation.DBInfoErrorWhileReadingDatabaseDetails;
            }
        }

        public bool DropDatabase(string serverName, string databaseName, string user, string password)
        {
            // Credentials pass through unchanged, and the result is ServiceBll's.
            return ServiceBll.DropDatabase(serverName, databaseName, user, password);
        }


        #endregion

        /// <summary>
        /// Returns null instead of throwing when the stream can't be read or loading throws. A null
        /// stream ends the same way, since the NullReferenceException is caught and logged.
        /// </summary>
        public QuadetorStructure loadStructure(Stream stream, Type structureType)
        {
            try
            {
                if (stream.CanRead)
                {
                    return QuadetorStructure.loadStructureFromStream(stream, structureType);
                }
                else
                {
                    log.Error("Stream can not be read");
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return null;
        }

        /// <summary>
        /// Unlike loadStructure, this throws. An unwritable stream is logged and raises
        /// IOException, and exceptions from saveStructureToStream reach the caller without being
        /// logged.
        /// </summary>
        public void saveStructure(Stream stream, QuadetorStructure serializableStructure)
        {
            if (stream.CanWrite)
            {
                QuadetorStructure.saveStructureToStream(stream, serializableStructure);
            }
            else
            {
                log.Error("Stream can not save this structure");
                throw new System.IO.IOException("Stream can not write");
            }
        }
    }
}
