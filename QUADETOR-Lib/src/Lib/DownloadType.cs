using QUADETOR.Types;

namespace QUADETOR.Lib
{
    /// <summary>
    /// A download mode as a list item (choice boxes show its name).
    /// </summary>
    public class DownloadType
    {
        public EZpusobStahovani ZpusobStahovani;

        public DownloadType(EZpusobStahovani zpusob)
        {
            ZpusobStahovani = zpusob;
        }

        public override string ToString()
        {
            return ZpusobStahovani.ToString();
        }
    }
}
