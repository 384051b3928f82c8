/*
 * Declares the device and database services of the business layer, with no state of its own. They
 * cover reading archive lists and finder information from a device and storing archive records
 * into the database. They also cover downloading archives from a DeviceUrl into an EnvisBusiness
 * instance or a file, and enumerating servers, reading database information and dropping a
 * database.
 */
using ENVIS.Model;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.SMO;
using QUADETOR.Structures;
using QUADETOR.Structures.KM_GPRS;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ENVIS.Business
{
    /// <summary>
    /// The device and database services ServiceFacade offers (its "IServiceFacade Members").
    /// </summary>
    public interface IServiceFacade
    {
        List<SmpArchiveBase> getSmpArchive(QUADETOR.Lib.DownloadRequest DR);
        CArchiveFinderInformation GetArchiveFinderInformation(DeviceUrl deviceUrl, int Archive);
        /// <summary>
        /// The two storeArchiveToDB overloads take either an SmpArchiveBase record with its
        /// SmpMeasNameDB and SmpConfigsDB, or a raw ByteArray with its archive number,
        /// SmpMeasNameDB and QuadetorStructure. Both report a bool.
        /// </summary>
        bool storeArchiveToDB(SmpMeasNameDB measureName, SmpConfigsDB configs, SmpArchiveBase archiveRecord);
        bool storeArchiveToDB(ByteArray ba, byte archiveNum, SmpMeasNameDB meas, QuadetorStructure configs);
        /// <summary>
        /// The main archive and the other archives get separate records-per-message and repeat
        /// counts, alongside the single AutoRecInMsg flag and the list of archive numbers to fetch.
        /// </summary>
        void DownloadAllArchiveToFile(List<int> ArchiveNumbers, DownloadProgressSummary MainSummary, BackgroundWorker bw, DeviceUrl deviceUrl, EnvisBusiness SaveToBll, DateTime time1, DateTime time2, SmpArcConfig userArc, EFileType FileType, string FolderPath, EZpusobStahovani Zpusob, bool ToFile, int RecInMsgMainArchive, int RecRepeatMainArchive, int RecInMsgOtherArchive, int RecRepeatOtherArchive, bool AutoRecInMsg);
        void DownloadAndStoreArchive(BackgroundWorker bw, DeviceUrl deviceUrl, EnvisBusiness SaveToBll, int Archive,
            EZpusobStahovani TypStahovani, DateTime time1, DateTime time2, bool SaveToFile, string FileName, EFileType FilterIndex, SmpArcConfig arcConfig,
            int StartRec, int StopRec, int RecInMsg, int RecRepeat, bool AutoRecInMsg);
        /// <summary>
        /// deviceInformationSMY is passed by ref in both device-specific variants, so the
        /// implementation may replace the caller's object.
        /// </summary>
        bool DownloadAndStoreArchive_NOVAR(DeviceUrl deviceUrl, EnvisBusiness SaveToBll, bool SaveToFile, string FileName, int FilterIndex, ref object deviceInformationSMY);
        bool DownloadAndStoreArchive_SMM(DeviceUrl deviceUrl, EnvisBusiness SaveToBll, bool SaveToFile, string FileName, int FilterIndex, ref object deviceInformationSMY);
        bool DownloadAndSaveSMMArchive_ScanMode(BackgroundWorker bw, string DeviceUrlString, EnvisBusiness bllToStoreData, Autoscan_SMM_Data ASCdata, bool SaveToFile, string fileName, int find);
        CAdvancedArchiveInformation GetAdvancedArchiveInformation(byte DeviceAddress, AbstractChannel cm, int Archive);
        List<string> getServerEnumeration(bool fastLocal, bool onlyLocal);
        DbInformation getDbInformation();
        string getDbInformationString();
        bool DropDatabase(string serverName, string databaseName, string user, string password);
    }
}
