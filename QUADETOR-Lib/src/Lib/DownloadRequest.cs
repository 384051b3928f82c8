using QUADETOR.Communication;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

namespace QUADETOR.Lib
{
    /// <summary>
    /// One archive read: which archive, from which record, how many records per answer and how many
    /// answers, with the settings needed to parse the records and the counters the parsers fill in.
    /// </summary>
    public class DownloadRequest
    {
        public DeviceManager devM;
        public DownloadManager dowMan;
        public byte archiveType;
        public uint archiveStartAddress;
        public ushort archiveCount;
        public byte replyCount;
        public int recordLength;
        public int ArchiveVersion;
        public int EccPB;
        public DownloadProgressSummary summary;
        public SmpArcConfig arcConfig;
        public SmpPqSettings pqs;
        public SMPmmConfig mm;
        public CommunicationControl cmControl = new CommunicationControl();

        /// <summary>
        /// Counted by the archive parsers: records with a bad check and empty records.
        /// </summary>
        public int BadRecords;
        public int EmptyRecords;
        public int BadRecordsAdr;
        public bool AcceptBadRecords;
        /// <summary>
        /// Set until the first part of a record read by parts has been checked.
        /// </summary>
        public bool FirstCheck = true;

        public DownloadRequest(DeviceManager devM, byte archiveType, uint archiveStartAddress, ushort archiveCount, byte replyCount, int recordLength, int ArchiveVersion, int EccPB)
        {
            this.devM = devM;
            this.archiveType = archiveType;
            this.archiveStartAddress = archiveStartAddress;
            this.archiveCount = archiveCount;
            this.replyCount = replyCount;
            this.recordLength = recordLength;
            this.ArchiveVersion = ArchiveVersion;
            this.EccPB = EccPB;
        }

        public DownloadRequest(DownloadManager dowMan, byte archiveType, uint archiveStartAddress, ushort archiveCount, byte replyCount, DownloadProgressSummary summary, SmpArcConfig arcConfig, SmpPqSettings pqs, SMPmmConfig mm)
            : this(dowMan == null ? null : dowMan.devM, archiveType, archiveStartAddress, archiveCount, replyCount, 0, 0, 0)
        {
            this.dowMan = dowMan;
            this.summary = summary;
            this.arcConfig = arcConfig;
            this.pqs = pqs;
            this.mm = mm;
        }

        /// <summary>
        /// Largest part of a record one answer carries: the -PACKED: size of the address, else the
        /// device communication buffer.
        /// </summary>
        public int PartLen
        {
            get
            {
                int packed = devM != null && devM.deviceUrl != null ? devM.deviceUrl.PackedSize : 0;
                return packed > 0 ? packed : SmpDevice.CommBufLength;
            }
        }

        public int PartsCnt
        {
            get { return (recordLength + PartLen - 1) / PartLen; }
        }

        /// <summary>
        /// A record longer than one answer can carry is read in parts (getArchiveByParts).
        /// </summary>
        public bool RecordByParts
        {
            get { return recordLength > PartLen; }
        }
    }
}
