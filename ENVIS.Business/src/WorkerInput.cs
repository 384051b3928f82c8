/*
 * Parameter holders for background archive downloads. WorkerInput describes one download job:
 * channel, device address, archive type, address interval, records per request and repeats, and
 * file output. It is built from explicit values, from a DownloadManager and archive finder data,
 * or as a copy of another job limited to a new address range. adjustCountersToValidRecords shrinks
 * the counts so that a request starting at a given address does not read past the interval end.
 * WorkerInputAllArchive carries the settings for downloading several archives numbers at once.
 */
using DevExpress.Xpo;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace ENVIS.Business
{
    public class WorkerInput
    {
        public UInt16 archiveCount;
        public byte replyCount;
        public byte deviceAddress;
        public AbstractChannel communication;
        public DateTime startDate;
        public byte archiveType;
        public string fileName;
        public bool toFile;
        public EFileType filterIndex;
        public SmpArcConfig userArcConfig;
        public ArchiveInterval interval;
        public bool ZaciklenyZaznam;
        public Int32 ArchiveLength;
        public Int32 ArchiveLengthSaved;
        public string DeviceUrlString;
        public DownloadProgressSummary MainSummary;
        public Session BwSession;
        public string AdditionText;
        public bool Completed;
        protected static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Addresses covered by one full step, e.g. archiveCount 20 and replyCount 5 give 100.
        /// </summary>
        public uint StepSize => (uint)archiveCount * replyCount;

        public WorkerInput(AbstractChannel commIO, byte arcType, byte deviceAddress, ArchiveInterval interval, UInt16 archiveCount, byte replyCount, bool toFile, string fileName, EFileType filterIndex, SmpArcConfig userArc, bool isCyclingyZaznam, string DeviceUrlString, DownloadProgressSummary MainSummary, Session BwSession, string AdditionText)
        {
            startDate = DateTime.Now;
            this.deviceAddress = deviceAddress;
            communication = commIO;
            archiveType = arcType;
            this.interval = interval;
            startDate = DateTime.Now;
            this.archiveCount = archiveCount;
            this.replyCount = replyCount;
            this.fileName = fileName;
            this.toFile = toFile;
            this.filterIndex = filterIndex;
            this.userArcConfig = userArc;
            this.ZaciklenyZaznam = isCyclingyZaznam;
            this.DeviceUrlString = DeviceUrlString;
            this.MainSummary = MainSummary;
            this.BwSession = BwSession;
            this.AdditionText = AdditionText;
        }
        public WorkerInput(DownloadManager dowMan, CArchiveFinderInformation Information, byte arcType, ArchiveInterval interval, string AdditionText)
        {
            startDate = DateTime.Now;
            this.interval = interval;
            archiveType = arcType;
            this.AdditionText = AdditionText;
            // The casts truncate without a check in the default unchecked context, e.g. a
            // RecRepeat of 300 becomes 44.
            archiveCount = (ushort)Information.ArchiveCount;
            replyCount = (byte)Information.RecRepeat;
            ZaciklenyZaznam = Information.isCycling;
            deviceAddress = dowMan.devM.deviceUrl.deviceAddress;
            communication = dowMan.devM.cm;
            fileName = dowMan.FileName;
            // toFile is set only when the manager's destination is ToFile.
            toFile = dowMan.DestStahovani == EDestinationStahovani.ToFile;
            filterIndex = dowMan.FilterIndex;
            userArcConfig = dowMan.arcConfig;
            DeviceUrlString = dowMan.devM.deviceUrl.ToString();
            MainSummary = dowMan.summary1;
            BwSession = dowMan.session;
        }
        /// <summary>
        /// Copies every field of wi except ArchiveLength, ArchiveLengthSaved and Completed, which
        /// keep their defaults. startDate is taken from wi instead of the current time, and the
        /// copied interval is replaced at the end by start to stop.
        /// </summary>
        public WorkerInput(WorkerInput wi, int start, int stop)
        {
            startDate = wi.startDate;
            interval = wi.interval;
            archiveType = wi.archiveType;
            AdditionText = wi.AdditionText;
            archiveCount = wi.archiveCount;
            replyCount = wi.replyCount;
            ZaciklenyZaznam = wi.ZaciklenyZaznam;
            deviceAddress = wi.deviceAddress;
            communication = wi.communication;
            fileName = wi.fileName;
            toFile = wi.toFile;
            filterIndex = wi.filterIndex;
            userArcConfig = wi.userArcConfig;
            DeviceUrlString = wi.DeviceUrlString;
            MainSummary = wi.MainSummary;
            BwSession = wi.BwSession;
            interval = new ArchiveInterval((uint)start, (uint)stop);
        }
        /// <summary>
        /// Needs firstAddress to be at or below interval.stopAddress, since the differences are
        /// computed on unsigned values.
        /// </summary>
        public void adjustCountersToValidRecords(UInt32 firstAddress)
        {
            // If even one request would overrun, a single shortened request is used, e.g. stop
            // 1000, first 990, count 20 gives one request of 10.
            if (firstAddress + archiveCount > interval.stopAddress)
            {
                replyCount = 1;
                archiveCount = (UInt16)(interval.stopAddress - firstAddress);
            }
            else if (firstAddress + archiveCount * replyCount > interval.stopAddress)
            {
                // Integer division keeps whole requests only, e.g. stop 1000, first 900, count 20
                // gives 5 repeats. The result is at least 1, because this branch is reached only
                // when one full request still fits.
                replyCount = (byte)((interval.stopAddress - firstAddress) / archiveCount);
            }
        }
        public override string ToString()
        {
            // A finished job is shown as its interval followed by " - Done".
            return Completed ? interval.ToString() + " - Done" : interval.ToString();
        }
    }
    public class WorkerInputAllArchive
    {
        public string deviceUrl;
        public DownloadProgressSummary MainSummary;
        public BackgroundWorker Worker;
        public byte DeviceAddress;
        public AbstractChannel Channel;
        public DateTime time1;
        public DateTime time2;
        public SmpArcConfig userArc;
        public EFileType FileType;
        public string FolderPath;
        public EZpusobStahovani DownloadMethod;
        public object RetisBLL;
        /// <summary>
        /// The archive numbers to download in one run.
        /// </summary>
        public List<int> ArchiveNumbers;
        public bool AutoRecInMsg;
        /// <summary>
        /// Separate per-message and repeat counts are kept for the main archive and for the other
        /// archives.
        /// </summary>
        public int RecInMsgMainArchive;
        public int RecRepeatMainArchive;
        public int RecInMsgOtherArchive;
        public int RecRepeatOtherArchive;
        /// <summary>
        /// Stores each argument as given; Zpusob becomes DownloadMethod, and bw becomes Worker.
        /// </summary>
        public WorkerInputAllArchive(List<int> ArchiveNumbers, string deviceUrl, BackgroundWorker bw, byte DeviceAddress, AbstractChannel cm, DateTime time1, DateTime time2, SmpArcConfig userArc, DownloadProgressSummary MainSummary, EFileType FileType, string FolderPath, EZpusobStahovani Zpusob, object RetisBll, int RecInMsgMainArchive, int RecRepeatMainArchive, int RecInMsgOtherArchive, int RecRepeatOtherArchive, bool AutoRecInMsg)
        {
            this.deviceUrl = deviceUrl;
            this.Worker = bw;
            this.DeviceAddress = DeviceAddress;
            this.Channel = cm;
            this.time1 = time1;
            this.time2 = time2;
            this.userArc = userArc;
            this.MainSummary = MainSummary;
            this.FileType = FileType;
            this.FolderPath = FolderPath;
            this.DownloadMethod = Zpusob;
            this.RetisBLL = RetisBll;
            this.ArchiveNumbers = ArchiveNumbers;
            this.AutoRecInMsg = AutoRecInMsg;
            this.RecInMsgMainArchive = RecInMsgMainArchive;
            this.RecInMsgOtherArchive = RecInMsgOtherArchive;
            this.RecRepeatMainArchive = RecRepeatMainArchive;
            this.RecRepeatOtherArchive = RecRepeatOtherArchive;
        }
    }
}
