/*
 * Names a file on disk and the EFileType format to write it in.
 */
using QUADETOR.Types;

namespace QUADETOR.Remoting.Structures
{
    /// <summary>
    /// Nastaveni ukladani na disk
    /// </summary>
    public class ToFile
    {
        public string FileName { get; set; }

        public EFileType FileType { get; set; }
    }



}
