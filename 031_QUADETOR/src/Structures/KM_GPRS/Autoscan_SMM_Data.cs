namespace QUADETOR.Structures.KM_GPRS
{
    /// <summary>
    /// State of a GPRS auto-scan download; Konec asks the scan to finish.
    /// </summary>
    public class Autoscan_SMM_Data
    {
        public bool Konec;
        public QUADETOR.Lib.DownloadManager dow;
    }
}
