/*
 * Holds two public flags, Stop defaulting to false and Sleep to true, and DownloadManager keeps
 * one instance in cmControl.
 */
namespace QUADETOR.Lib
{
    public class CommunicationControl
    {
        public bool Stop = false;
        public bool Sleep = true;
    }
}
