using System;
using System.IO;
using ENVIS.Model;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// One log folder in SetupForm's log table, with the log level setting of the program that writes it.
    /// </summary>
    public class LogDir
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(LogDir));

        public string Path { get; set; }
        public LogSetting setting;
        public bool exist;

        public LogDir(string path, LogSetting setting)
        {
            this.Path = path;
            this.setting = setting;
            this.exist = Directory.Exists(path);
        }

        public string Name
        {
            get { return setting != null ? setting.name : ""; }
        }

        public string Level
        {
            get { return setting != null && setting.Level != null ? setting.Level.Name : ""; }
        }

        /// <summary>
        /// Size of the log files in the folder, in bytes; 0 when it does not exist.
        /// </summary>
        public long Size
        {
            get
            {
                if (!Directory.Exists(Path))
                    return 0;
                long size = 0;
                foreach (FileInfo f in new DirectoryInfo(Path).GetFiles())
                    size += f.Length;
                return size;
            }
        }

        /// <summary>
        /// Deletes the files of the folder; a file in use is left and logged.
        /// </summary>
        public void ClearDir()
        {
            if (!Directory.Exists(Path))
                return;
            foreach (string f in Directory.GetFiles(Path))
            {
                try
                {
                    File.Delete(f);
                }
                catch (Exception ex)
                {
                    log.Error("Can't delete " + f, ex);
                }
            }
            exist = Directory.Exists(Path);
        }
    }
}
