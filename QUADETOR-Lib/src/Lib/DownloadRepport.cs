using System.Collections.Generic;
using System.Text;

namespace QUADETOR.Lib
{
    /// <summary>
    /// Report of one download: header text, the archives read with their bad record ranges, the
    /// counts of stored and bad records, and the closing text.
    /// </summary>
    public class DownloadRepport
    {
        public DownloadManager dowMan;
        public string Hlavicka = "";
        public string Konec = "";
        public int RecordsStored;
        public int BadRecords;
        public List<ArchiveInfo> list = new List<ArchiveInfo>();

        public DownloadRepport(DownloadManager dowMan)
        {
            this.dowMan = dowMan;
        }

        /// <summary>
        /// One bad range: first record and record count.
        /// </summary>
        public class ArchiveItem
        {
            public int Start;
            public int Count;

            public ArchiveItem(int start, int count)
            {
                Start = start;
                Count = count;
            }
        }

        public class ArchiveInfo
        {
            public byte Archive;
            public int EmptyArchives;
            public List<ArchiveItem> items = new List<ArchiveItem>();

            public void Add(ArchiveItem item)
            {
                items.Add(item);
            }
        }

        /// <summary>
        /// One line per archive with its bad ranges, e.g. "Archive 0: 120-129 (10)".
        /// </summary>
        public string CreateReport()
        {
            StringBuilder sb = new StringBuilder();
            foreach (ArchiveInfo ai in list)
            {
                sb.Append("Archive " + ai.Archive + ":");
                foreach (ArchiveItem it in ai.items)
                    sb.Append(" " + it.Start + "-" + (it.Start + it.Count - 1) + " (" + it.Count + ")");
                if (ai.EmptyArchives > 0)
                    sb.Append(" empty: " + ai.EmptyArchives);
                sb.AppendLine();
            }
            return sb.ToString();
        }
    }
}
