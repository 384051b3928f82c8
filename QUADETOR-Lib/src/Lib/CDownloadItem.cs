using System;
using System.Collections.Generic;

namespace QUADETOR.Lib
{
    /// <summary>
    /// One line of the download progress tree: the whole download (root) or one archive of it,
    /// with its status and progress texts.
    /// </summary>
    public class CDownloadItem
    {
        public enum Estatus
        {
            none,
            Init,
            Idle,
            Processing,
            Downloaded,
            Downloaded2,
            Ok,
            Error,
            Abort,
            Break_DownloadedChart,
            estatus_Warning,
            estatus_Ok = Ok,
            estatus_Error = Error,
            estatus_Stop = Abort,
        }

        public DownloadManager dowM;
        public CDownloadItem parent;
        public List<CDownloadItem> list;
        public int ArchiveNumber;
        public int ArchiveCnt;
        public int ArchiveDownloaded;
        public int BadDownload;
        public bool Stop;
        public bool Show = true;
        public string UserName;
        public string sDest = "";
        public string sStatus = "";
        public string sProgress = "";
        public float vProgress;
        public Estatus eStatus = Estatus.none;

        /// <summary>
        /// This item or the first item below it with the archive number, or null.
        /// </summary>
        public CDownloadItem GetItemByArchNumber(int number)
        {
            if (parent != null && ArchiveNumber == number)
                return this;
            if (list != null)
            {
                foreach (CDownloadItem item in list)
                {
                    CDownloadItem found = item.GetItemByArchNumber(number);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Progress in percent over the items below (records downloaded of records to download);
        /// the item's own progress when nothing below has records to download.
        /// </summary>
        public float GetvProgressOfList()
        {
            int cnt = 0, prg = 0;
            if (list != null)
                foreach (CDownloadItem item in list)
                    item.GetProgressConsole(ref cnt, ref prg);
            return cnt > 0 ? prg * 100f / cnt : vProgress;
        }

        /// <summary>
        /// Notes in the download report the records of the request that did not come back as a
        /// bad range of its archive.
        /// </summary>
        public void ReportDownload(DownloadRequest rq, List<QUADETOR.Structures.ByteArray> records)
        {
            if (dowM == null || dowM.downloadReport == null || rq == null)
                return;
            int got = records == null ? 0 : records.Count;
            int asked = rq.archiveCount * Math.Max(1, (int)rq.replyCount);
            if (got >= asked)
                return;
            DownloadRepport.ArchiveInfo ai = dowM.downloadReport.list.Find(a => a.Archive == rq.archiveType);
            if (ai == null)
            {
                ai = new DownloadRepport.ArchiveInfo();
                ai.Archive = rq.archiveType;
                dowM.downloadReport.list.Add(ai);
            }
            ai.Add(new DownloadRepport.ArchiveItem((int)rq.archiveStartAddress + got, asked - got));
        }

        /// <summary>
        /// Adds up the records to download (cnt) and those downloaded (prg) over the items below.
        /// </summary>
        public void GetProgressConsole(ref int cnt, ref int prg)
        {
            cnt += ArchiveCnt;
            prg += ArchiveDownloaded;
            if (list != null)
                foreach (CDownloadItem item in list)
                    item.GetProgressConsole(ref cnt, ref prg);
        }
    }
}
