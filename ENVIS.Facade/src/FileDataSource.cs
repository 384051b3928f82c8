/*
 * Extracts a packed data file into a random temp folder, reads the header of each extracted .arch
 * file into a FileInfo entry, and answers IDataSource queries from those entries. Archive types
 * based on UniArchiveBase are served by the UniDataStoreFile in uds. Older binary archives are
 * located through a lazily built index that samples one time per 1000 records, then read in
 * sequence through ImportBin. Init must run before the other calls, and Close releases the streams
 * and deletes the folder. Edits change files in the folder and set the unsaved flag until
 * SaveToFile writes the changed files back into the zip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using ENVIS.Model;
using QUADETOR.Structures;
using QUADETOR.Types;
using QUADETOR.Structures.SMP;
using QUADETOR.GUILib;
using ICSharpCode.SharpZipLib.Zip;
using System.Xml;
using System.Xml.Serialization;
using Resources;
using System.Windows.Forms;
using DevExpress.Xpo;
using log4net;
using static ENVIS.DAL.CeaReader;
using QUADETOR.Lib;
using ENVIS.DAL;
using System.ComponentModel;

namespace ENVIS.Facade
{
    /// <summary>
    /// Keeps one extracted working folder per opened file. Queries are answered either from uds or
    /// from the FileInfo entries in files, and edits mark the source as unsaved until SaveToFile
    /// succeeds.
    /// </summary>
    public class FileDataSource : IDataSource
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(FileDataSource));
        public string debug;
        /// <summary>
        /// True when the packed file has the read-only attribute or the store opened it read-only.
        /// In that case SaveToFile does not write the extracted folder back into the zip.
        /// </summary>
        public bool ReadOnly;
        /// <summary>
        /// Path of the packed file. SaveToFile replaces it with the target path after a successful
        /// save, and Close sets it to null.
        /// </summary>
        string file;
        /// <summary>
        /// Random extraction folder under the temp path, set only after DecompressFile succeeds.
        /// Every relative path used here (Info, UniArchives, Graphs, InstrumentProfiles and the
        /// setting folders) is resolved under it.
        /// </summary>
        private string dir;
        /// <summary>
        /// XPO default session captured by Init after DataLayerHelper.DefaultSessionInit. The model
        /// objects built from file headers are created in it.
        /// </summary>
        Session NULLSession;
        /// <summary>
        /// Object tree loaded from Info/TreeList.xml. Each FileInfo.ReadInfo registers its record
        /// here and keeps the record from the entry it gets back, so rows, graphs and lookups use
        /// the tree's record objects.
        /// </summary>
        private XMLObjectList OList;
        /// <summary>
        /// Archive definitions from the UniArchives folder, keyed by name. GetFilesInfo fills it; a
        /// repeated name makes Dictionary.Add throw, which ends Init with an error.
        /// </summary>
        Dictionary<string, ArchiveDefinition> archDict;
        string _ErrorMsg;
        string _WarningMsg;
        /// <summary>
        /// One entry for each extracted .arch file whose header ReadInfo accepted. Imports add to
        /// it, removals take entries out, and FindFileInfo and FindFilesInfo scan it in order.
        /// </summary>
        public List<FileInfo> files = new List<FileInfo>();
        /// <summary>
        /// FileSession holds no state, so any instance serves equally; Close sets this one to null.
        /// </summary>
        private FileSession _DefaultSession = new FileSession();

        public IDisposable DefaultSession { get { return this._DefaultSession; } }
        public IDisposable NewSession()
        {
            return new FileSession();
        }

        /// <summary>
        /// Block header of a binary archive file with three additions. ArchiveIndex is the
        /// zero-based number, across the whole file, of the record CurFilePos points at. Dates
        /// holds one sampled time per 1000 records of the block, and curTime is the time span of
        /// the record a search found.
        /// </summary>
        public class FileIndexN : FileIndex
        {
            public DateRange curTime;
            public int ArchiveIndex;
            public List<DateRange> Dates = new List<DateRange>();

            public FileIndexN() { }

            /// <summary>
            /// Copies record length, configuration number, record count and the current and next
            /// positions from the header read by ImportBin. Dates starts empty and curTime stays
            /// null until a search sets it.
            /// </summary>
            public FileIndexN(FileIndex cea, int ArchiveIndex)
                : base(cea.Length, cea.Cfg, cea.Count, cea.CurFilePos)
            {
                this.ArchiveIndex = ArchiveIndex;
                this.NextFilePos = cea.NextFilePos;
            }

            /// <summary>
            /// Shallow copy. Searches can move CurFilePos and ArchiveIndex on the clone without
            /// touching the cached index, but the Dates list object stays shared with the source.
            /// </summary>
            public FileIndexN Clone()
            {
                return this.MemberwiseClone() as FileIndexN;
            }
        }


        /// <summary>
        /// Row collection that reads an old-format archive lazily, from a start index entry to an
        /// inclusive end index. It reads through an ImportBin it owns and closes that ImportBin on
        /// Dispose or Close.
        /// </summary>
        public class RowCollectionFile : RowCollection
        {
            int _count;
            public override int Count { get { return _count; } }
            FileIndexN indexStart;
            int indexEnd;
            ImportBin import;
            SmpMeasNameDB record;
            ArchDescriptionDB archive;
            ClassInfos cInfo;
            public override bool Descending { get { return false; } }
            public RowCollectionFile() : base() { }
            /// <summary>
            /// Count is the inclusive span of indexes: a start ArchiveIndex of 40 and an indexEnd
            /// of 59 give 20 rows. With a null start, Count stays 0, the same as the parameterless
            /// form used for empty results.
            /// </summary>
            public RowCollectionFile(ImportBin import, FileIndexN start, int indexEnd, SmpMeasNameDB record, ArchDescriptionDB arch, ClassInfos cInfo)
                : this()
            {
                this.import = import;
                this.indexStart = start;
                this.indexEnd = indexEnd;
                this.record = record;
                this.archive = arch;
                this.cInfo = cInfo;
                if (this.indexStart != null)            
                    this._count = indexEnd - indexStart.ArchiveIndex + 1;
            }

            /// <summary>
            /// Each enumeration seeks back to the start entry and reads consecutive records, so
            /// enumerating twice yields the same rows. Records are read only as the caller
            /// advances, so nothing else may move this stream between steps.
            /// </summary>
            public override IEnumerator<QuadetorStructure> GetEnumerator()
            {
                if (this.indexStart != null)                
                {
                    import.SetFilePos(this.indexStart);
                    for (int i = this.indexStart.ArchiveIndex; i <= this.indexEnd; i++)
                    {
                        QuadetorStructure st;
                        ByteArray ba = import.ReadNextByteArray(out st);
                        yield return ModelFunc.CreateRowNP(ba, archive, record, st, cInfo);
                    }
                }
            }

            /// <summary>
            /// Dispose and Close both close the ImportBin, which holds the stream that
            /// FileInfo.CreateCopy opened for GetRows.
            /// </summary>
            public override void Dispose()
            {
                if (import != null)
                    import.Close();
            }

            public override void Close()
            {
                if (import != null)
                    import.Close();
            }
        }

        /// <summary>
        /// Only stores the path; nothing is read until Init.
        /// </summary>
        public FileDataSource(string fileName)
        {
            this.file = fileName;
        }
        /// <summary>
        /// Serializes index searches and record reads on the shared FileInfo entries, because
        /// FindFileIndexN and ReadNextByteArray move the position of the single stream each entry
        /// holds. Code that works on a CreateCopy has its own stream and takes no lock.
        /// </summary>
        private object Locker = new object();

        /// <summary>
        /// Argument for the removal workers. The first constructor serves RemoveArchive. The second
        /// serves RemoveObjectByDate and leaves arch and DeviceClass null, so the store is given
        /// archive number -1 there.
        /// </summary>
        private class WorkItem
        {
            public IInstrumentList obj;
            public ArchDescriptionDB arch;
            public CIdentification DeviceClass;
            public IAsyncTaskFinishedCallback callBack;
            public DateRange range;
            public WorkItem(IInstrumentList obj, ArchDescriptionDB arch, CIdentification DeviceClass, IAsyncTaskFinishedCallback callBack)
            {
                this.obj = obj;
                this.arch = arch;
                this.DeviceClass = DeviceClass;
                this.callBack = callBack;
            }

            public WorkItem(IInstrumentList obj, DateRange range, IAsyncTaskFinishedCallback callBack)
            {
                this.obj = obj;
                this.range = range;
                this.callBack = callBack;
            }
        }
        /// <summary>
        /// State of one extracted .arch file: the header data copied out by ReadInfo, the ImportBin
        /// holding its open stream, and IndexingN. IndexingN stays null until RefreshFI builds it
        /// on the first time search.
        /// </summary>
        public class FileInfo
        {
            public ImportBin Import;
            public string FileName;
            public SmpMeasNameDB Record;
            public DateRange DateRange;
            public int RecordCount;
            public QuadetorStructure[] Configs;
            public List<FileIndexN> IndexingN;
            public bool Descending;

            public FileInfo(string fileName)
            {
                this.FileName = fileName;
            }
            /// <summary>
            /// Read some file info (not all info. There is not method for reading FileIndex)
            /// 
            /// </summary>
            /// <param name="s"></param>
            /// <param name="zipFile"></param>
            /// <param name="OList"></param>
            /// <param name="archDict"></param>
            /// <returns></returns>
            public bool ReadInfo(Session s, string zipFile, ref XMLObjectList OList, Dictionary<string, ArchiveDefinition> archDict)
            {
                FileStream fs = null;
                try
                {
                    //collect some info in proper sequence.
                    ImportBin import = new ImportBin(s);
                    this.Import = import;
                    //Fill Header to Import and check version of each file
                    fs = File.Open(this.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    // The version comes from the header that ReadHead fills, so when ReadHead
                    // fails the version is not checked.
                    if (import.ReadHead(fs) && (import.Version == 3 || import.Version == 4))
                    {
                        SmpObjectDB obj = new SmpObjectDB(import.Notebook.objekt, s);
                        SmpIdentifyDB ident = new SmpIdentifyDB(((QuadetorStructure)import.Ident).toByteArray(), s, obj);

                        // The definition is mapped only when the dictionary has entries and the
                        // header names a definition; an unknown name sets ArchiveDef to null.
                        // Archive is then rebuilt from this ident so its type follows the
                        // definition, and classInf is null when no type results.
                        if (archDict != null && archDict.Count > 0 && import.Ident.ArchiveDef != null)
                        {
                            ArchiveDefinition archDef;
                            ident.ArchiveDef = archDict.TryGetValue(import.Ident.ArchiveDef.Name, out archDef) ? archDef : null;
                            import.Archive = new ArchDescriptionDB(import.Archive.ArchNum, ident);
                            import.classInf = import.Archive.archType == null ? null : new ClassInfos(s, import.Archive.archType);
                        }

                        //read file configs
                        this.DateRange = import.Range;
                        this.RecordCount = import.Records;
                        this.Configs = import.ReadConfigs();

                        // Record is taken from the entry that OList returns rather than from the
                        // object built here. That is the instance FindFileInfo and the other
                        // lookups later compare with Equals.
                        RecordT tempName = OList.AddRecordID(new SmpMeasNameDB(import.Notebook.measName, s, ident));
                        this.Record = tempName.Record;
                        import.MeasNameSAVED = this.Record;

                        return true;
                    }
                    else log.Info(String.Format("Unsupported type of file:{0} from ZipFile:{1}, version:{2}", this.FileName, zipFile, import.Version));
                }
                catch (Exception e) { log.Error(String.Format("Unexpected error while read temp file:{0} from ZipFile:{1}",this.FileName, zipFile), e); }
                
                // Reached only on failure. CanRead turns false once the stream is closed, which
                // keeps it from being closed twice.
                if (fs != null && fs.CanRead)
                    fs.Close();
                
                return false;
            }

            public FileInfo CreateCopy()
            {
                return this.CreateCopy(false);
            }
            /// <summary>
            /// The copy shares Record, DateRange, Configs and the IndexingN list with the original;
            /// only the ImportBin is cloned, with its own stream. A copy can therefore be read or
            /// rewritten without moving the original's position. If the original has no index yet,
            /// an index built on the copy stays on the copy.
            /// </summary>
            public FileInfo CreateCopy(bool write)
            {
                FileInfo fi = new FileInfo(this.FileName)
                {
                    Import = CopyImportBin(write),
                    Record = this.Record,
                    DateRange = this.DateRange,
                    RecordCount = this.RecordCount,
                    Configs = this.Configs,
                    IndexingN = this.IndexingN,
                    Descending = this.Descending
                };
                return fi;
            }

            /// <summary>
            /// The write copy opens the file ReadWrite with FileShare.None, so it fails while any
            /// other stream on the file is open; this is why bwRemoveObject_DoWork closes the
            /// original's stream first. The read copy starts at the original's current position
            /// when that stream is still readable.
            /// </summary>
            private ImportBin CopyImportBin(bool write)
            {
                ImportBin import = Import.Clone();
                //open file
                if (write)
                {
                    import.Stream = File.Open(this.FileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                }
                else
                {
                    import.Stream = File.Open(this.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    if (this.Import.Stream.CanRead) //set position according the original     
                        import.Stream.Seek(this.Import.Stream.Position, SeekOrigin.Begin);
                }
                return import;
            }
        }

        /// <summary>
        /// Handle returned by the removal methods. Both of them pass a null IAsyncResult, so only
        /// bw carries state.
        /// </summary>
        public class FileAsyncResult : IQuadetorAsyncResult
        {
            private IAsyncResult _result;
            private BackgroundWorker _bw;
            public IAsyncResult asyncResult { get { return this._result; } }
            public BackgroundWorker bw { get { return this._bw; } }

            /// <summary>
            /// Only requests cancellation, and only on workers that allow it. Whether the work
            /// stops depends on the DoWork handler checking CancellationPending.
            /// </summary>
            public void Cancel()
            {
                if (this._bw != null && this._bw.WorkerSupportsCancellation)
                    this._bw.CancelAsync();
            }

            public FileAsyncResult(IAsyncResult r, BackgroundWorker bw)
            {
                this._bw = bw;
                this._result = r;
            }
        }

        /// <summary>
        /// Session token with no state and nothing to release.
        /// </summary>
        public class FileSession : IDisposable
        {
            public FileSession() { }
            public void Dispose() { }
        }

        public bool UnsavedChanges { get { return this._UnsavedChanges; } }
        public string FileName { get { return this.file; } }

        #region IDataSource with file

        public string ErrorMsg { get { return this._ErrorMsg; } }

        public string WarningMsg { get { return this._WarningMsg; } }
        /// <summary>
        /// Read some file info (not all info. No index, e.g.)
        /// </summary>
        /// <param name="bw"></param>
        /// <returns></returns>
        public bool Init(BackgroundWorker bw) { return Init(bw, Guid.Empty, null, null); }
        /// <summary>
        /// Clears both messages, then sets the read-only flag, sets up the default XPO session,
        /// extracts the file, opens the store and reads all file headers. This order is needed
        /// because GetFilesInfo uses dir and NULLSession. On failure it returns false with ErrorMsg
        /// set; a non-null WarningMsg still returns true. It ends by clearing the unsaved flag,
        /// which raises UnsavedChanged.
        /// </summary>
        public bool Init(BackgroundWorker bw, Guid envisUser, string eUser, string ePsw)
        {
            this._WarningMsg = null;
            this._ErrorMsg = null;
            try
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(this.file);
                // A missing file gives false here; it fails later during extraction.
                this.ReadOnly = fi.Exists && fi.IsReadOnly;

                DataLayerHelper.DefaultSessionInit();
                this.NULLSession = DevExpress.Xpo.Session.DefaultSession;

                // DecompressFile sets ErrorMsg on errors. After a cancel it returns false with
                // ErrorMsg still null, which lets a caller tell the two cases apart.
                if (!DecompressFile(this.file, bw))
                {
                    return false;
                }

                // SetUnsavedChange is passed in so that changes made through the store also mark
                // this source as unsaved. A read-only store forces ReadOnly on.
                uds = new UniDataStoreFile(this.file, envisUser, eUser, ePsw, SetUnsavedChange);
                if (uds.ReadOnly) ReadOnly = true;

                //read and process file list in folder 
                this._WarningMsg = this.GetFilesInfo();

                // OList is handed to the store only when GetFilesInfo created it.
                if (this.OList != null)
                    uds.OList = OList;
                this.SetUnsavedChange(false);
            }
            catch (Exception e)
            {
                log.Error("Error in FileDataSource.Init()", e);
                this._ErrorMsg = GlobalTR.AnUnexpectedErrorHasOccurredDuringTheInitializationOfTheFile + " " + GlobalTR.CanTProceed;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Cleans up earlier recorded folders, then records and fills a new random folder under the
        /// temp path, so a folder left by a crash is still listed for the next cleanup. The
        /// progress handler runs every 500 ms and stops extraction once cancellation is pending.
        /// dir is set only on full success.
        /// </summary>
        private bool DecompressFile(string fileName, BackgroundWorker bw)
        {
            //decompress
            string targetDir = "";
            try
            {
                RemoveOldDirs();
                FastZipEvents events = new FastZipEvents();
                events.ProgressInterval = new TimeSpan(0, 0, 0, 0, 500);
                events.Progress = (sender, args) =>
                {
                    if (bw != null && bw.CancellationPending)
                        args.ContinueRunning = false;
                };
                FastZip fz = new FastZip(events);
                //Archive in package has not password, but we are compatibility with old versions

                fz.Password = null;
                targetDir = Path.Combine(SystemInfo.GetTempPath(), "Sample Vendor", "ENVIS", "Old", Path.GetRandomFileName());
                this.AddRemoveDir(targetDir);
                // By SharpZipLib's FastZip parameters: always overwrite, no confirm callback and
                // no file filter. The directory filter "-UNI" excludes folders matching UNI, entry
                // times are restored, and entries reaching outside targetDir are not allowed.
                fz.ExtractZip(fileName, targetDir, FastZip.Overwrite.Always, null, null, "-UNI", true, false);

                // A cancel during extraction returns false without setting ErrorMsg or dir. The
                // partly filled folder stays recorded for a later cleanup.
                if (bw != null && bw.CancellationPending)
                    return false;
            }
            catch (IOException e)
            {
                // An IOException is reported as the file being used by another application; any
                // other exception gets the general decompression message.
                log.Error(e);
                this._ErrorMsg = string.Format(GlobalTR.CannotAccessTheFile0BecauseItIsBeingUsedByAnotherApplication, fileName);
                return false;
            }
            catch (Exception e)
            {
                log.Error(e);
                this._ErrorMsg = GlobalTR.AnErrorOccurredDuringDecompressingFiles;
                return false;
            }
            this.dir = targetDir;
            return true;
        }

        /// <summary>
        /// Appends dir to the stored TempDirectory list, starting a new list when it is missing or
        /// empty. At 100 entries nothing more is recorded, only logged, so such a folder is not
        /// removed by later cleanups. Errors are logged and never stop extraction.
        /// </summary>
        private void AddRemoveDir(string dir)
        {
            try
            {
                string[] def = null;
                string[] inner = RegENVIS.Read(null, "TempDirectory", def);
                if (inner == null || inner.Length == 0)
                {
                    RegENVIS.writeStringArray(null, "TempDirectory", new string[] { dir });
                }
                else if (inner.Length < 100)
                {
                    int len = inner.Length;
                    Array.Resize(ref inner, len + 1);
                    inner[len] = dir;
                    RegENVIS.writeStringArray(null, "TempDirectory", inner);
                }
                else log.Debug("To many Removed folders");
            }
            catch (Exception e) { log.Error("Unexpected Error", e);}
        }

        /// <summary>
        /// Tries to delete every recorded folder. Entries whose folder is gone or was deleted drop
        /// out, failing ones stay for a later run, and the shortened list is written back. The
        /// index steps back after RemoveAt so the entry that moves into the freed slot is not
        /// skipped: with [A, B] and A removed, B is checked next at index 0. All errors are
        /// swallowed.
        /// </summary>
        private void RemoveOldDirs()
        {
            try
            {
                string[] def = null;
                string[] inner = RegENVIS.Read(null, "TempDirectory", def);
                if (inner != null)
                {
                    List<string> InnerList = new List<string>(inner);
                    for (int i = 0; i < InnerList.Count; i++)
                    {
                        if (RemoveDir(InnerList[i]))
                        {
                            InnerList.RemoveAt(i);
                            i--;
                        }
                    }
                    RegENVIS.writeStringArray(null, "TempDirectory", InnerList.ToArray());
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns true for a null path or a folder that no longer exists, which lets RemoveOldDirs
        /// drop such entries; it returns false only when deleting throws. The version history file
        /// is deleted before the folder itself.
        /// </summary>
        private bool RemoveDir(string dir)
        {
            try
            {
                if (dir != null && Directory.Exists(dir))
                {
                    string fileVersion = Path.Combine(dir, "Info", "VersionHistory.txt");
                    if (File.Exists(fileVersion))
                        File.Delete(fileVersion);
                    Directory.Delete(dir, true);
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Used by Close for the current folder. It deletes the folder, then removes every list
        /// entry equal to its path, duplicates included, and writes the list only when something
        /// changed. When the folder is already gone the list is left as it is. A failing delete
        /// returns false and keeps the entry for RemoveOldDirs.
        /// </summary>
        private bool RemoveDirReg(string dir)
        {
            try
            {
                if (dir != null && Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                    string[] def = null;
                    string[] inner = RegENVIS.Read(null, "TempDirectory", def);
                    if (inner != null)
                    {
                        List<string> innerList = new List<string>(inner);
                        bool change = false;
                        for (int i = 0; i < innerList.Count; i++)
                        {
                            if (innerList[i] == dir)
                            {
                                innerList.RemoveAt(i);
                                i--;
                                change = true;
                            }
                        }
                        if (change)
                            RegENVIS.writeStringArray(null, "TempDirectory", innerList.ToArray());
                    }
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Reader on Info/VersionHistory.txt. GetFilesInfo opens it, GetFileVersionWarn reads it to
        /// the end, and Close closes it.
        /// </summary>
        StreamReader fsVH;

        /// <summary>
        /// Loads the tree, the archive definitions and every .arch header, then returns one warning
        /// or null. An XML tree error outranks an empty result, which outranks unsupported files.
        /// Empty means that neither the tree nor any accepted file supplied data.
        /// </summary>
        string GetFilesInfo()
        {
            string fileVersion = Path.Combine(dir, "Info", "VersionHistory.txt");
            // A classic download's file (.arch files only) has no Info folder.
            Directory.CreateDirectory(Path.GetDirectoryName(fileVersion));
            // A file holding only "NEW" has no line with a space. GetFileVersionWarn therefore
            // finds no version, throws on the empty list and returns the bare warning.
            if (!File.Exists(fileVersion))
                File.WriteAllText(fileVersion, "NEW");
            this.fsVH = new StreamReader(fileVersion);

            bool good = true;
            bool empty = true;
            bool XMLException = false;

            // A broken tree file is logged and flagged, but loading continues, and the object
            // count is still checked afterwards.
            this.OList = new XMLObjectList(this.NULLSession);
            string fileTL = Path.Combine(dir, "Info", "TreeList.xml");            
            if (File.Exists(fileTL))
            {
                try
                {
                    this.OList.LoadFromFile(fileTL);
                }
                catch (Exception e)
                {
                    log.Error(String.Format("Error in XML Tree in:{0}", this.file), e);
                    XMLException = true;
                }
                if (OList.Objekts.Count > 0)
                    empty = false;
            }

            //read all archive definitons
            List<ArchiveDefinition> defs = ArchiveDefinition.ReadFromDirectory(Path.Combine(dir, "UniArchives"), this.NULLSession);
            // Rebuilt on every call, so definitions come only from this folder. The dictionary is
            // applied to the tree before any archive header is read.
            archDict = new Dictionary<string, ArchiveDefinition>();
            if (defs != null)
            {
                foreach (ArchiveDefinition ad in defs)
                {
                    archDict.Add(ad.Name, ad);
                }
            }
            this.OList.ApplyArchiveDefinitions(archDict);

            //collect all files and proper info
            foreach (string f in Directory.GetFiles(dir, "*.arch", SearchOption.AllDirectories))
            {
                FileInfo fil = new FileInfo(f);
                if (fil.ReadInfo(NULLSession, this.file, ref OList, archDict))
                {
                    files.Add(fil);
                    empty = false;
                }
                else
                    good = false;
            }

            //append warnings to warnings list and show it.
            if (XMLException)
                return GetFileVersionWarn(GlobalTR.AnUnexpectedErrorHasOccurredDuringTheInitializationOfTheFile);
            if (empty)
                return GetFileVersionWarn(GlobalTR.TheFileDoesnTContainAnyUsableArchive);
            else if (!good)
                return GetFileVersionWarn(GlobalTR.SomeArchivesAreStoredInAnUnsupportedFormat);
            else return null;
        }

        /// <summary>
        /// Each line is cut at its first tab, and the second space-separated word is taken as a
        /// version, matching the "name version&lt;TAB&gt;time" lines ModifyVersionFile writes:
        /// "Tool 4.1.2&lt;TAB&gt;time" gives "4.1.2". Versions are compared by string sort, not
        /// numerically. The largest string counts as the file's version, and the note is added only
        /// when the running version sorts first and differs, for example file 4.2.0 with program
        /// 4.1.0. If there are no version lines, or the reader is already at its end, the bare
        /// warning is returned.
        /// </summary>
        private string GetFileVersionWarn(string warn)
        {
            try
            {
                string[] line;
                List<string> Versions = new List<string>();
                while (!fsVH.EndOfStream)
                {
                    line = fsVH.ReadLine().Split('\t');
                    line = line[0].Split(' ');
                    if (line.Length > 1)
                        Versions.Add(line[1]);
                }
                Versions.Sort();
                string fileVersion = Versions[Versions.Count - 1];
                string appVersion = Application.ProductVersion;

                Versions.Clear();
                Versions.Add(fileVersion);
                Versions.Add(appVersion);

                Versions.Sort();
                if (Versions[0] == appVersion && fileVersion != appVersion)
                    return warn + " " + String.Format(GlobalTR.FileWasSavedInVersion0ButYouUseOlderVersion1, fileVersion, appVersion)
                        + "\r\n\r\n" + string.Format(GlobalTR.Update0OrContactOurTechnicalSupport, Application.ProductName) + "\r\n";
            }
            catch (Exception e) { log.Error(e.Message, e); }
            return warn;
        }

        /// <summary>
        /// Has two paths. Types assignable to UniArchiveBase are read from the store into a
        /// detached XPCollection. Other types are read from the matching .arch file through a
        /// private copy, so no lock is taken. Returns null only when no file holds the record and
        /// archive, and an empty collection when no record lies in the range.
        /// </summary>
        public DevExpress.Xpo.XPBaseCollection GetRows(SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, int MaxRows, object session, bool Preview, bool Last = false, bool AdjustRange = false)
        {
            if (typeof(UniArchiveBase).IsAssignableFrom(archive.archType))
            {
                RowCollection rows;
                //Cgf archive is shared always in the header file
                if (archive.ArchNum == 200)
                    rows = new UniCfgRowCollection(uds, record, range, NULLSession);
                else if (archive.ArchNum == 201)
                    rows = new UniStatusRowCollection(uds, record, range, NULLSession);
                else
                {
                    // For numbers other than 200 and 201, a virtual archive takes precedence over
                    // the plain store rows.
                    VirtualArch va = uds.GetVirtualArchive(record, archive.ArchNum, NULLSession);
                    if (va != null)
                        rows = new VirtualRowCollection(va, uds, record, archive, range, NULLSession, MaxRows, Last, AdjustRange);
                    else
                        rows = new UniRowCollection(uds, record, archive, range, NULLSession, MaxRows, Last, AdjustRange);
                }

                // With LoadingEnabled false the collection holds only the rows added here and does
                // not load from a session. The source row collection is disposed once it has been
                // copied.
                DevExpress.Xpo.XPCollection<UniArchiveBase> ret = new DevExpress.Xpo.XPCollection<UniArchiveBase>();
                ret.LoadingEnabled = false;
                ret.TopReturnedObjects = MaxRows;
                foreach (UniArchiveBase b in rows)
                {
                    ret.Add(b);
                }
                rows.Dispose();
                return ret;
            }
            // else process like old files
            if (range == null)
                range = new DateRange(DateTime.MinValue, DateTime.MaxValue);

            List<QuadetorStructure> sts = new List<QuadetorStructure>();

            DevExpress.Xpo.XPBaseCollection collection;

            collection = new DevExpress.Xpo.XPCollection(NULLSession, archive.archType);
            collection.TopReturnedObjects = MaxRows;
            collection.LoadingEnabled = false;

            // Only SmpArchivePQEventDB rows get the ascending sort on key.stopTime.
            if (archive.archType == typeof(SmpArchivePQEventDB))
                collection.Sorting.Add(new DevExpress.Xpo.SortProperty("key.stopTime", DevExpress.Xpo.DB.SortingDirection.Ascending));

            // FindFileInfo returns the first matching file, so only that one file is read even
            // when several match.
            FileInfo inf = FindFileInfo(record, archive, session as FileSession);
            if (inf == null) return null;
            // record is replaced by the file's record instance, which CreateRowNP then puts into
            // each row.
            inf = inf.CreateCopy();
            record = inf.Record;
            ImportBin import = inf.Import;

            //find first file position
            FileIndexN first = FindFileIndexN(inf, archive, range.DateMin, true, false);
            // first is the first record ending strictly after DateMin, because orEqual false adds
            // one tick. last is the last record starting at or before DateMax. For point records
            // at 10:00, 10:01 and 10:02 with a range of 10:00 to 10:01, both are the 10:01 record,
            // so one row results.
            FileIndexN last = FindFileIndexN(inf, archive, range.DateMax, false, true);

            //if no start pos is found, archive is probably empty in this file
            if (last == null || first == null)
            {
                return collection;
            }

            // When no record lies inside the range, the two searches cross. With records at 10:00
            // and 10:05 and a range of 10:01 to 10:02, first is index 1 and last is index 0; after
            // the swap both neighbouring records are read.
            if (first.ArchiveIndex > last.ArchiveIndex)
            {
                // somehow swap positions, due to descending file
                FileIndexN temp = first;
                first = last;
                last = temp;
            }

            //get indexes to first and last record
            int a = first.ArchiveIndex;
            int last2 = last.ArchiveIndex;

            // With MaxRows, Last keeps the newest rows and otherwise the oldest. Rows 10 to 109
            // with MaxRows 30 become 80 to 109 or 10 to 39; for Last the start entry is found
            // again by record number.
            if (MaxRows > 0 && last2 - a + 1 > MaxRows)
            {
                if (Last)
                {
                    a = last2 - MaxRows + 1;
                    first = this.FindFileIndexN(inf, a);
                }
                else
                {
                    last2 = a + MaxRows - 1;
                }
            }

            import.SetFilePos(first);
            
            // Records are read one after another from first; only the starting position is
            // searched for.
            ENVIS.Model.ClassInfos cInfo = new ENVIS.Model.ClassInfos(this.NULLSession, archive.archType);
            for (int i = a; i <= last2; i++)
            {
                QuadetorStructure st;
                ByteArray ba = import.ReadNextByteArray(out st);
                sts.Add(ModelFunc.CreateRowNP(ba, archive, record, st, cInfo));
            }
            collection.BaseAddRange(sts);
            sts = null; //no not clear, collection inner content on Dispose
            // Closes the stream that CreateCopy opened; the shared entry's stream is not touched.
            inf.Import.Close();
            return collection;
        }

        /// <summary>
        /// Returns the first entry whose record and archive both match by Equals, or null. The
        /// session argument is not used.
        /// </summary>
        private FileInfo FindFileInfo(SmpMeasNameDB record, ArchDescriptionDB archive, FileSession session)
        {
            foreach (FileInfo f in this.files)
            {
                if (f.Record.Equals(record) && f.Import.Archive.Equals(archive))
                {
                    return f;
                }
            }
            return null;
        }

        private FileInfo[] FindFilesInfo(IInstrumentList obj, ArchDescriptionDB archive)
        {
            return FindFilesInfo(obj, archive, null);
        }
        /// <summary>
        /// Filters files by the kind of obj, and optionally by archive and device class. A null
        /// archive matches every archive and a null obj every file. An SmpObjectDB matches files
        /// whose record belongs to one of the objects OList.GetObjectsWithIdents returns for it; an
        /// ident or record matches files with an equal ident or record. Other obj types give an
        /// empty array, and the result is always a new array.
        /// </summary>
        private FileInfo[] FindFilesInfo(IInstrumentList obj, ArchDescriptionDB archive, CIdentification devClass)
        {
            List<FileInfo> files = new List<FileInfo>();
            if (this.files == null)
                return new FileInfo[0];
            // With a device class, an ident or record of another class returns no files at once.
            // For objects and a null obj, the class is checked per file further down.
            if (devClass != null)
            {
                if (obj is SmpIdentifyDB && !((SmpIdentifyDB)obj).Identifycation.isSameDeviceClass(devClass))
                    return files.ToArray();
                if (obj is SmpMeasNameDB && !((SmpMeasNameDB)obj).identifyDB.Identifycation.isSameDeviceClass(devClass))
                    return files.ToArray();
            }

            if (archive == null)
            {
                if (obj is SmpObjectDB)
                {
                    SmpObjectDB objekt;
                    // Each file record's object is compared with == against the listed objects.
                    // The inner break keeps a file from being added twice.
                    SmpObjectDB[] toShow = this.OList.GetObjectsWithIdents(obj as SmpObjectDB);
                    if (devClass == null)
                    {
                        foreach (FileInfo f in this.files)
                        {
                            objekt = f.Record.identifyDB.objekt;
                            foreach (SmpObjectDB o in toShow)
                            {
                                if (o == objekt)
                                {
                                    files.Add(f);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (FileInfo f in this.files)
                        {
                            objekt = f.Record.identifyDB.objekt;
                            if (f.Record.identifyDB.Identifycation.isSameDeviceClass(devClass))
                                foreach (SmpObjectDB o in toShow)
                                {
                                    if (o == objekt)
                                    {
                                        files.Add(f);
                                        break;
                                    }
                                }
                        }
                    }
                }
                else if (obj is SmpIdentifyDB)
                {
                    foreach (FileInfo f in this.files)
                    {
                        if (f.Record.identifyDB.Equals(obj))
                        {
                            files.Add(f);
                        }
                    }
                }
                else if (obj is SmpMeasNameDB)
                {
                    foreach (FileInfo f in this.files)
                    {
                        if (f.Record.Equals(obj))
                        {
                            files.Add(f);
                        }
                    }
                }
                else if (obj == null)
                {
                    // Without a device class every file is returned.
                    if (devClass == null)
                        return this.files.ToArray();
                    foreach (FileInfo f in this.files)
                    {
                        if (f.Record.identifyDB.Identifycation.isSameDeviceClass(devClass))
                            files.Add(f);
                    }
                }
            }
            else
            {
                if (obj is SmpObjectDB)
                {
                    SmpObjectDB objekt;
                    SmpObjectDB[] toShow = this.OList.GetObjectsWithIdents(obj as SmpObjectDB);
                    if (devClass == null)
                    {
                        foreach (FileInfo f in this.files)
                        {
                            objekt = f.Record.identifyDB.objekt;
                            if (f.Import.Archive.Equals(archive))
                            {
                                foreach (SmpObjectDB o in toShow)
                                {
                                    if (o == objekt)
                                    {
                                        files.Add(f);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (FileInfo f in this.files)
                        {
                            objekt = f.Record.identifyDB.objekt;
                            if (f.Import.Archive.Equals(archive) && f.Record.identifyDB.Identifycation.isSameDeviceClass(devClass))
                            {
                                foreach (SmpObjectDB o in toShow)
                                {
                                    if (o == objekt)
                                    {
                                        files.Add(f);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (obj is SmpIdentifyDB)
                {
                    foreach (FileInfo f in this.files)
                    {
                        if (f.Record.identifyDB.Equals(obj) && f.Import.Archive.Equals(archive))
                        {
                            files.Add(f);
                        }
                    }
                }
                else if (obj is SmpMeasNameDB)
                {
                    foreach (FileInfo f in this.files)
                    {
                        if (f.Record.Equals(obj) && f.Import.Archive.Equals(archive))
                        {
                            files.Add(f);
                        }
                    }
                }
                
                else if (obj == null)
                {
                    if (devClass == null)
                    {
                        foreach (FileInfo f in this.files)
                        {
                            if (f.Import.Archive.Equals(archive))
                                files.Add(f);
                        }
                    }
                    else
                    {
                        foreach (FileInfo f in this.files)
                        {
                            if (f.Import.Archive.Equals(archive) && f.Record.identifyDB.Identifycation.isSameDeviceClass(devClass))
                                files.Add(f);
                        }
                    }
                }
            }
            return files.ToArray();
        }

        #region GetStructure
        /// <summary>
        /// These counts come from the tree, not from the archive files. The record count queries
        /// GetRecords with a null ident.
        /// </summary>
        public int GetObjectsCount()
        {
            return this.GetObjects().Length;
        }

        public int GetIdentsCount()
        {
            return this.GetIdents(null).Length;
        }

        public int GetRecordsCount()
        {
            return this.GetRecords((SmpIdentifyDB)null).Length;
        }

        public SmpObjectDB[] GetObjects(SmpObjectDB parent)
        {
            return this.OList.GetObjects(parent);
        }

        public SmpObjectDB[] GetObjects()
        {
            return this.OList.GetObjects();
        }

        public SmpIdentifyDB[] GetIdents(SmpObjectDB objekt)
        {
            return this.OList.GetIdentify(objekt);
        }

        /// <summary>
        /// Returns null until Init has created the tree.
        /// </summary>
        public SmpMeasNameDB[] GetRecords(SmpObjectDB objekt)
        {
            if (this.OList == null)
                return null;
            else
                return this.OList.GetRecord(objekt);
        }

        public SmpMeasNameDB[] GetRecords(SmpIdentifyDB ident)
        {
            return this.OList.GetRecord(ident);
        }

        /// <summary>
        /// For an archive type exactly equal to UniArchiveBase, keeps the tree records under objekt
        /// for which ExistSomeArchives finds data. For other types it checks each matching file.
        /// Without a range, every file's record counts; with a range, the first record ending at or
        /// after DateMin must start before DateMax. Records from several files are added only once,
        /// compared with Equals.
        /// </summary>
        public SmpMeasNameDB[] GetRecords(SmpObjectDB objekt, ArchDescriptionDB arch, DateRange range)
        {
            List<SmpMeasNameDB> records = new List<SmpMeasNameDB>();
            if (arch.archType == typeof(UniArchiveBase))
            {
                foreach (SmpMeasNameDB r in this.GetRecords(objekt))
                {
                    if (this.ExistSomeArchives(r, arch, range))
                        records.Add(r);
                }
            }
            else
            {
                FileInfo[] Files = this.FindFilesInfo(objekt, arch);

                FileIndexN f = null;
                bool find = false;

                foreach (FileInfo file in Files)
                {
                    // The lock is needed because the search moves the shared entry's stream, not a
                    // copy's.
                    lock (this.Locker)
                    {
                        if (range != null)
                            f = this.FindFileIndexN(file, arch, range.DateMin, true, true);
                    }
                    if (range == null || (f != null && f.curTime.DateMin < range.DateMax))
                    {
                        find = false;
                        foreach (SmpMeasNameDB r in records)
                        {
                            if (r.Equals(file.Record))
                            {
                                find = true;
                                break;
                            }
                        }
                        if (!find)
                            records.Add(file.Record);
                    }
                }
            }

            return records.ToArray();
        }
        #endregion

        /// <summary>
        /// Return count of rows for chosen device's archive
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="archive"></param>
        /// <returns></returns>
        public int GetRowsCount(IInstrumentList obj, ArchDescriptionDB archive)
        {
            if (obj is SmpMeasNameDB && archive != null && archive.archType == typeof(UniArchiveBase))
            {
                return (int)DataStore.GetRowsCount(obj as SmpMeasNameDB, archive.ArchNum, null);
            }

            int rows = 0;

            FileInfo[] info = this.FindFilesInfo(obj, archive);
            foreach (FileInfo f in info)
            {
                rows += f.RecordCount;    
            }
            return rows;
        }

        /// <summary>
        /// Return date range for chosen device's archive. If device's archive is null return range for device instead.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="archive"></param>
        /// <returns>If obj and archive has not the same archive type return null!!!</returns>
        public DateRange GetDateRange(IInstrumentList obj, ArchDescriptionDB archive, object session)
        {
            DateRange ret = new DateRange(DateTime.MaxValue, DateTime.MinValue);

            if (archive != null && archive.archType == typeof(UniArchiveBase))
            {
                ret += uds.GetDateRange(obj, archive.ArchNum);
            }
            
            #region Get DateRange from Id, index

            foreach (FileInfo i in this.FindFilesInfo(obj, archive))
            {
                if (i.RecordCount > 0)
                    ret += i.DateRange;
            }
            #endregion

            if (ret.DateMin == DateTime.MaxValue || ret.DateMax == DateTime.MinValue)
                ret = null;
            return ret;
        }

        /// <summary>
        /// Like GetDateRange, but filtered by the archive's devType as device class, and it also
        /// sums record counts. Files with zero records still add their range here.
        /// </summary>
        public ArchiveInfo GetArchiveInfoByDeviceClass(IInstrumentList obj, ArchDescriptionDB arch)
        {
            ArchiveInfo info = new ArchiveInfo(0, new DateRange(DateTime.MaxValue, DateTime.MinValue), arch.Name); ;
            FileInfo[] files = FindFilesInfo(obj, arch, arch.devType);
            if (files != null)
            {
                foreach (FileInfo f in files)
                {
                    info.RecordCount += f.RecordCount;
                    info.DateRange += f.DateRange;
                }
            }
            if (info.DateRange.DateMin == DateTime.MaxValue || info.DateRange.DateMax == DateTime.MinValue)
                info.DateRange = null;
            return info;
        }

        /// <summary>
        /// Streams are closed before RemoveDirReg so the extracted files can be deleted. If
        /// deleting still fails, the folder stays in the TempDirectory list and RemoveOldDirs
        /// retries at the next extraction. Clearing the unsaved flag raises UnsavedChanged before
        /// anything is released.
        /// </summary>
        public void Close()
        {
            if (this.fsVH != null)
                this.fsVH.Close();
            this.SetUnsavedChange(false);
            foreach (FileInfo f in files)
            {
                if (f.Import != null)
                    f.Import.Close();
            }
            this._DefaultSession = null;
            this.RemoveDirReg(this.dir);
            this.file = null;
            this.dir = null;
            if (this.uds != null)
                uds.Close();
        }

        /// <summary>
        /// For old formats it finds a record by time. With Descending false it returns the first
        /// record ending at or after time; with Descending true, the last record starting at or
        /// before time. Missing arguments, a missing file or no such record give null. The search
        /// and read run under Locker because they use the shared entry's stream; the row is built
        /// outside the lock.
        /// </summary>
        public QuadetorStructure FindRow(SmpMeasNameDB record, ArchDescriptionDB archive, bool Descending, DateTime time, bool Preview, object session)
        {
            if (record == null || archive == null || archive.archType == null)
                return null;
            if (archive.archType == typeof(UniArchiveBase))
            {
                return uds.FindRow(record, archive, Descending, time, DBDataSource.GetSessionFromDS(session as IDisposable));
            }

            FileInfo inf = FindFileInfo(record, archive, this._DefaultSession);
            if (inf == null) return null;

            QuadetorStructure st = null;
            ByteArray ba = null;

            lock (this.Locker)
            {
                FileIndexN FI = FindFileIndexN(inf, archive, time, !Descending, true);
                if (FI == null) return null;
                inf.Import.SetFilePos(FI);
                ba = inf.Import.ReadNextByteArray(out st);
            }
            ClassInfos cInfo = new ClassInfos(this.NULLSession, archive.archType);
            return ModelFunc.CreateRowNP(ba, archive, record, st, cInfo);
        }

        /// <summary>
        /// Reads the time from a raw record by setting the ByteArray read cursor to a fixed offset
        /// for each archive type. Most types hold one 8-byte value, read big-endian by read_u64_BE,
        /// which gives a range with equal ends. SmpArchivePQEventDB and SmpArchiveLogDB hold two
        /// consecutive values, read as start and end. Unknown types, null input or read errors give
        /// null.
        /// </summary>
        private DateRange GetTimes(ByteArray ba, ArchDescriptionDB archive)
        {
            try
            {
                if (ba == null)
                    return null;
                Type type = archive.archType;

                if (type.IsSubclassOf(typeof(UniversalArchiveBase)))
                {
                    ba.counter = 0;
                    DateTime d = QUADETORTime.milisecondsToTime(ba.read_u64_BE());
                    return new DateRange(d, d);
                }
                else if (type == typeof(NovStateDB) ||
                    type == typeof(SmlmnAllActDataDB))
                {
                    // The offset here counts from the end: a 100-byte record is read from byte 91.
                    ba.counter = (ushort)(ba.bytes.Length - 9);
                    DateTime d = QUADETORTime.milisecondsToTime(ba.read_u64());
                    return new DateRange(d, d);
                }
                else if (type == typeof(SmyzArchiveDataDB))
                {
                    // Reads the last 8 bytes: a 100-byte record is read from byte 92.
                    ba.counter = (ushort)(ba.bytes.Length - 8);
                    DateTime d = QUADETORTime.milisecondsToTime(ba.read_u64());
                    return new DateRange(d, d);
                }
                else if (type == typeof(SmyzJaltaroActDataDB) ||
                    type == typeof(PA33ArchivedActDataDB) ||
                    type == typeof(NRCstatusDB) ||
                    type == typeof(SMCActDataDB))
                {
                    ba.counter = 0;
                    DateTime d = QUADETORTime.milisecondsToTime(ba.read_u64_BE());
                    return new DateRange(d, d);
                }
                else if (type.IsSubclassOf(typeof(SmpSimonMainDBBase))
                    || type == typeof(SmpArchiveJaltaroDB)
                    || type == typeof(SmpArchivePmaxDB)
                    || type == typeof(SmpArchiveSMProfileRecDB)
                    || type == typeof(SmpArchivePQMainDB)
                    || type == typeof(SmpArchiveHDODB)
                    || type == typeof(SmpArchiveRawDataDB))
                {
                    ba.counter = 1;
                    DateTime d = QUADETORTime.milisecondsToTime(ba.read_u64_BE());
                    return new DateRange(d, d);
                }
                else if (type == typeof(SmpArchivePqOscilogramDB)
                    || type == typeof(SmpArchivePqEventTrendArchiveDB))
                {
                    ba.counter = 9;
                    DateTime d = QUADETORTime.milisecondsToTime(ba.read_u64_BE());
                    return new DateRange(d, d);
                }
                else if (type == typeof(SmpArchivePQEventDB))
                {
                    ba.counter = 2;
                    DateTime start = QUADETORTime.milisecondsToTime(ba.read_u64_BE());
                    DateTime end = QUADETORTime.milisecondsToTime(ba.read_u64_BE());
                    return new DateRange(start, end);
                }
                else if (type == typeof(SmpArchiveLogDB))
                {
                    ba.counter = 3;
                    DateTime start = QUADETORTime.milisecondsToTime(ba.read_u64_BE());
                    DateTime end = QUADETORTime.milisecondsToTime(ba.read_u64_BE());
                    return new DateRange(start, end);
                }
                else
                    return null;
            }
            catch (Exception e)
            {
                log.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Types assignable to UniArchiveBase are answered by the store. Without a range, only the
        /// first matching file's header count is checked. With a range, a file qualifies when its
        /// first record ending strictly after DateMin starts no later than DateMax. The search runs
        /// under Locker because it uses the shared entries.
        /// </summary>
        public bool ExistSomeArchives(IInstrumentList obj, ArchDescriptionDB archive, DateRange range)
        {
            if (typeof(UniArchiveBase).IsAssignableFrom(archive.archType))
            {
                return DataStore.ExistSomeArchives(obj, archive.ArchNum, range, DevExpress.Xpo.Session.DefaultSession);
            }

            FileInfo[] Files = this.FindFilesInfo(obj, archive);

            if (range == null)
                return (Files != null && Files.Length > 0 && Files[0].RecordCount > 0);

            FileIndexN FIS;
            foreach (FileInfo f in Files)
            {
                lock (this.Locker)
                {
                    FIS = FindFileIndexN(f, archive, range.DateMin, true, false);
                }
                if (FIS != null && FIS.curTime.DateMin <= range.DateMax)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Looks at archive number 0 of the record's device class. Returns null unless that type
        /// derives from SmpSimonMainDBBase and a file holds it; otherwise returns the archive
        /// config of each header configuration of that one file, in file order.
        /// </summary>
        public SmpArcConfigDB[] GetAllArcConfigs(SmpMeasNameDB record)
        {
            ArchDescriptionDB archive = new ArchDescriptionDB(0, record.identifyDB.Identifycation);
            if (!archive.archType.IsSubclassOf(typeof(SmpSimonMainDBBase)))
                return null;
            FileInfo inf = FindFileInfo(record, archive, this._DefaultSession);
            if (inf == null)
                return null;
            List<SmpArcConfigDB> l = new List<SmpArcConfigDB>();
            foreach (SmpConfigsDB c in inf.Configs)
            {
                l.Add(c.arcConfig);
            }
            return l.ToArray();
        }

        /// <summary>
        /// Remove device but don't remove notebook (path of this device from SMP Software)
        /// </summary>
        /// <param name="obj"></param>
        public IQuadetorAsyncResult RemoveArchive(IInstrumentList obj, ArchDescriptionDB arch, CIdentification devClass, IAsyncTaskFinishedCallback callbackInstance)
        {
            this.SetUnsavedChange(true);

            BackgroundWorker bw = new BackgroundWorker();
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);

            bw.RunWorkerAsync(new WorkItem(obj, arch, devClass, callbackInstance));

            return new FileAsyncResult(null, bw);
        }
        /// <summary>
        /// Remove device archive
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkItem workItem = e.Argument as WorkItem;
            try
            {
                if (this.uds != null)
                {
                    uds.RemoveByRange(workItem.obj, null, workItem.arch != null ? workItem.arch.ArchNum : -1);
                }

                FileInfo[] files = FindFilesInfo(workItem.obj, workItem.arch, workItem.DeviceClass);
                foreach (FileInfo f in files)
                {
                    RemoveFileInfo(f);
                }
                if (workItem.arch == null && workItem.DeviceClass == null)
                {
                    this.OList.Remove(workItem.obj);
                }
                e.Result = new object[] { workItem.callBack, null };
            }
            catch (IOException ex)
            {
                e.Result = new object[] { workItem == null ? null : workItem.callBack, ex };
                log.Debug(ex.Message);
            }
            catch (Exception ex)
            {
                e.Result = new object[] { workItem == null ? null : workItem.callBack, ex };
                log.Error(ex.Message, ex);
            }
        }

        private void RemoveFileInfo(FileInfo file) { RemoveFileInfo(ref file); }
        /// <summary>
        /// Closes the ImportBin before deleting, because its open stream would block the delete. If
        /// deleting fails, the stream is reopened read-only at its old position and the exception
        /// is rethrown, so the entry stays usable and stays in files. A file already gone from disk
        /// is only dropped from the list.
        /// </summary>
        private void RemoveFileInfo(ref FileInfo file)
        {
            if (file == null)
                return;
            bool read = false;
            if (File.Exists(file.FileName))
            {
                read = file.Import.Stream.CanRead;
                long csPos = read ? file.Import.Stream.Position : 0;
                file.Import.Close();
                try
                {
                    File.Delete(file.FileName);
                }
                catch (Exception e)
                {
                    if (read)
                    {
                        file.Import.Stream = new FileStream(file.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                        file.Import.Stream.Seek(csPos, SeekOrigin.Begin);
                    }
                    throw e;
                }
            }
            this.files.Remove(file);
        }


        /// <summary>
        /// Expects the {callback, exception} pair built by the DoWork handlers; any other shape, or
        /// a null callback, is ignored. The callback's taskFinishedCallback is invoked through its
        /// BeginInvoke. On success it gets three arguments; on failure it gets four, including the
        /// exception and false.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result is object[])
            {
                object[] result = e.Result as object[];
                if (result.Length != 2)
                    return;
                IAsyncTaskFinishedCallback cb = result[0] as IAsyncTaskFinishedCallback;
                if (cb == null)
                    return;
                Exception ex = result[1] as Exception;
                ReportJobFinishedDelegate rj = new ReportJobFinishedDelegate(cb.taskFinishedCallback);
                if (ex == null)
                    cb.BeginInvoke(rj, new object[] { "Execution Remove - Success ", "Remove", "File operation has finished" });
                else
                    cb.BeginInvoke(rj, new object[] { "Execution Remove - Failed! ", "Error", ex, false });
            }
        }

        /// <summary>
        /// Works like RemoveArchive, but bwRemoveObject_DoWork cuts a date range out of every
        /// archive file of obj.
        /// </summary>
        public IQuadetorAsyncResult RemoveObjectByDate(IInstrumentList obj, DateRange range, IAsyncTaskFinishedCallback callbackInstance)
        {
            this.SetUnsavedChange(true);
            BackgroundWorker bw = new BackgroundWorker();
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.DoWork += new DoWorkEventHandler(bwRemoveObject_DoWork);
            bw.RunWorkerAsync(new WorkItem(obj, range, callbackInstance));

            return new FileAsyncResult(null, bw);
        }

        /// <summary>
        /// For every archive file of obj, removes in place the whole records that lie inside range.
        /// It closes the shared stream, makes an exclusive write copy and finds the bounding
        /// records. If every record is in range it deletes the file; otherwise it patches the block
        /// headers, moves the tail down over the cut and shortens the file. entered tells the catch
        /// whether the file was being rewritten, so it either rereads the file or only reopens it
        /// read-only.
        /// </summary>
        private void bwRemoveObject_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkItem workItem = e.Argument as WorkItem;
            FileInfo file = null;
            bool entered = false;
            try
            {

                if (this.uds != null)
                {
                    uds.RemoveByRange(workItem.obj, workItem.range, workItem.arch != null ? workItem.arch.ArchNum : -1);
                }
                // Set to success early; the catch overwrites it when a later step throws.
                e.Result = new object[] { workItem.callBack, null };

                DateRange range = workItem.range;
                FileInfo[] removeFiles = this.FindFilesInfo(workItem.obj, null);
                foreach (FileInfo f in removeFiles)
                {
                    entered = false;
                    file = f;
                    file.Import.Close();
                    FileInfo _file = f.CreateCopy(true);
                    // With OnlyWholeArchInInterval, first is the first record starting strictly
                    // after range.DateMin and last is the last record ending at or before
                    // range.DateMax, so records only partly covered by the range stay.
                    FileIndexN first = this.FindFileIndexN(_file, file.Import.Archive, range.DateMin, true, false, true);
                    FileIndexN last = this.FindFileIndexN(_file, file.Import.Archive, range.DateMax, false, true, true);
                    // A range that touches no whole record in this file skips just this file.
                    if (first == null || last == null || first.ArchiveIndex > last.ArchiveIndex)
                    {
                        // Closes the write copy and reopens the shared entry read-only at position
                        // 0 before moving on to the next file.
                        _file.Import.Close();
                        file.Import.Stream = File.Open(file.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                        continue;
                    }
                    //get indexes which record is in range.
                    //a - is first index that is out of range and
                    // last index is last index that is out of range
                    int all = last.ArchiveIndex - first.ArchiveIndex + 1;
                    int a;
                    int last2;
                    // When first and last are in the same block, a equals all and last2 is 0, so
                    // no header for a later block is written. Otherwise a counts records from
                    // first to the end of its block, and last2 counts the records of last's block
                    // up to and including last. With 20-byte records, first at 1000 and the next
                    // block at 1400 give a = 20; last at 2060 with GetPrevFilePos 2000 gives last2
                    // = 4.
                    if (first.NextFilePos == last.NextFilePos)
                    {
                        a = all;
                        last2 = 0;
                    }
                    else
                    {
                        a = (int)((first.NextFilePos - first.CurFilePos) / first.Length);
                        last2 = (int)((last.CurFilePos - last.GetPrevFilePos()) / last.Length) + 1;
                    }
                    // When the cut covers at least as many records as the header counts, the whole
                    // file is deleted instead of rewritten.
                    if (all >= _file.RecordCount)
                    {
                        //remove whole file.
                        _file.Import.Close();
                        RemoveFileInfo(ref file);
                    }
                    else
                    {
                        //modify this file ... set proper counts to cfgs and recordcounts in index
                        #region Correction of Indexes in file
                        Stream fs = _file.Import.Stream;
                        BinaryWriter bw = new BinaryWriter(fs);
                        entered = true;
                        // csPos is the write cursor and ssPos the read cursor; the bytes between
                        // them are dropped.
                        long csPos = first.CurFilePos;
                        // If first's block keeps records before first, only its count is
                        // rewritten, in the header 12 bytes (version 4) or 10 bytes before
                        // GetPrevFilePos; a count of 500 with a = 20 becomes 480. If the whole
                        // block goes, the write cursor steps back over the block's header so that
                        // header is overwritten as well.
                        if (first.Count != a)
                        {
                            //set new count of removed file index first if it's needed
                            fs.Position = first.GetPrevFilePos() - (_file.Import.isV4 ? 12 : 10);
                            bw.Write(first.Count - a);
                        }
                        else
                        {
                            //first file index will be removed move back to file position of next file index.
                            csPos -= _file.Import.isV4 ? 12 : 10;
                        }
                        long ssPos = last.CurFilePos + last.Length;
                        // If last lies in a later block, a new header with that block's remaining
                        // count, its configuration and its length is written at the write cursor,
                        // and the cursor moves past it. A count of 300 with last2 = 4 gives 296.
                        if ((last2 > 0))
                        {
                            //it's not equal to end of archive so set count and save this index 
                            fs.Position = csPos;
                            bw.Write(last.Count - last2);
                            bw.Write(last.Cfg);
                            bw.Write(last.Length);
                            csPos = fs.Position;
                        }
                        // Copies the rest of the file down from the read cursor to the write
                        // cursor in 10000-byte chunks, and a shorter read marks the end. SetLength
                        // then removes the gap: if the read cursor ends 4600 bytes ahead, the file
                        // shrinks by 4600 bytes.
                        byte[] tempArr = new byte[10000];
                        int ReadBytes;
                        do
                        {
                            //remove Records bites
                            fs.Position = ssPos;
                            ReadBytes = fs.Read(tempArr, 0, 10000);
                            fs.Position = csPos;
                            fs.Write(tempArr, 0, ReadBytes);

                            ssPos += ReadBytes;
                            csPos += ReadBytes;

                        } while (ReadBytes == 10000);

                        fs.SetLength(fs.Length - (ssPos - csPos));
                        // Find min and max time of archives for new index info
                        DateRange dr2 = GetCorrectDateRange(_file.Import);
                        fs.Position = 10;
                        bw.Write(file.RecordCount - all);
                        if (dr2 != null && dr2.DateMin != DateTime.MaxValue)
                        {
                            bw.Write(QUADETORTime.timeToMiliseconds(dr2.DateMin));
                            bw.Write(QUADETORTime.timeToMiliseconds(dr2.DateMax));
                        }
                        // Once the file is flushed and closed it is consistent again, so entered
                        // goes back to false.
                        fs.Flush();
                        fs.Close();
                        entered = false;

                        //Refresh FileInfo;
                        file.ReadInfo(NULLSession, this.file, ref OList, archDict);
                        // ReadInfo rereads the header and opens a new stream. Clearing the shared
                        // index list makes RefreshFI rebuild it on the next search, because an
                        // empty list counts as missing.
                        if (file.IndexingN != null)
                            file.IndexingN.Clear();
                        #endregion
                    }
                }

            }
            catch (Exception ex)
            {
                // After a failure in the middle of a rewrite, the entry is refreshed from the
                // changed file. Before any write it is only reopened read-only, because its stream
                // was closed at the start of the loop.
                if (file != null && file.Import != null)
                {
                    if (entered)
                    {
                        //refresh indexes and other properities 
                        file.ReadInfo(NULLSession, this.file, ref OList, archDict);
                        if (file.IndexingN != null)
                            file.IndexingN.Clear();
                    }
                    else
                    {
                        //open read only
                        file.Import.Stream = File.Open(file.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    }
                }
                e.Result = new object[] { workItem == null ? null : workItem.callBack, ex };
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns date time range from begin to end of ImportBin carrier
        /// </summary>
        /// <param name="import"></param>
        /// <returns></returns>
        private DateRange GetCorrectDateRange(ImportBin import)
        {
            import.GoToFirstRecord();
            int l;
            ByteArray ba;
            DateRange dr = new DateRange(DateTime.MaxValue, DateTime.MinValue);
            do
            {
                ba = import.ReadNextByteArray(out l);
                DateRange temp = GetTimes(ba, import.Archive);
                if (temp != null)
                {
                    if (temp.DateMin > dr.DateMax)
                        dr.DateMax = temp.DateMin;
                    if (temp.DateMin < dr.DateMin)
                        dr.DateMin = temp.DateMin;
                }
            } while ((ba != null) && (ba.bytes.Length != 0));
            return dr;
        }

        /// <summary>
        /// Returns true right after starting the progress form. The import itself runs in
        /// bwImport_DoWork on the form's worker, which adds the imported files to files when done.
        /// </summary>
        public bool Import(string fileName, SmpNotebook notebook, bool UG)
        {
            this.SetUnsavedChange(true);
            FormProgress import = new FormProgress(GlobalTR.Import, bwImport_DoWork, " (" + Path.GetFileName(fileName) + ")");
            import.bw.RunWorkerAsync(new object[] { fileName, notebook });
            import.Show();
            return true;
        }

        /// <summary>
        /// expect argument:
        /// 0. string fileName
        /// 1. SmpNotebook notebook
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwImport_DoWork(object sender, DoWorkEventArgs e)
        {
            string fileName = null;
            SmpNotebook notebook = null;
            if (e.Argument is object[])
            {
                object[] ob = (e.Argument as object[]);
                if (ob.Length >= 2)
                {
                    if (ob[0] is string)
                        fileName = ob[0] as string;
                    if (ob[1] is SmpNotebook)
                        notebook = ob[1] as SmpNotebook;
                }
            }
            if (fileName == null)
                return;
            ZipFile zf = new ZipFile(fileName);
            zf.Password = null;

            Stream s = null, fw = null;
            try
            {
                BackgroundWorker bw = sender as BackgroundWorker;
                foreach (ZipEntry ze in zf)
                {
                    string entryPath = dir + "\\" + ze.Name;
                    // Entry names that resolve outside dir, such as ones with ".." parts, are
                    // skipped.
                    if (!IsInsideDir(entryPath))
                    {
                        log.Warn(String.Format("Entry {0} from {1} lies outside the target folder and is skipped", ze.Name, fileName));
                        continue;
                    }
                    s = zf.GetInputStream(ze);
                    string fN = getFileName(entryPath);
                    fw = new FileStream(fN, System.IO.FileMode.Create);
                    ImportBin import = new ImportBin(this.NULLSession);
                    // Only version 3 headers are copied; ReadInfo accepts versions 3 and 4.
                    if (import.ReadHead(s) && import.Version == 3)
                    {
                        DownloadProgressSummary dps = new DownloadProgressSummary((uint)import.Records, null);
                        if (notebook != null)
                            import.Notebook = notebook;
                        SmpObjectDB objekt = new SmpObjectDB(import.Notebook.objekt, this.NULLSession);

                        SmpIdentifyDB ident = new SmpIdentifyDB(((QuadetorStructure)import.Ident).toByteArray(), this.NULLSession, objekt);

                        SmpMeasNameDB meas = new SmpMeasNameDB(import.Notebook.measName, this.NULLSession, ident);
                        import.MeasNameSAVED = meas;
                        ExportBin export = new ExportBin(fw, meas, import.Archive, false);
                        export.WriteConfig(import.ReadConfigs());
                        for (int i = 0; i < import.Records; i++)
                        {
                            export.WriteRecord(import.ReadRecord());
                            dps.OperationsCompleted++;
                            if ((i % 1000) == 0)
                                bw.ReportProgress(0, dps);
                        }
                        bw.ReportProgress(0, dps);
                        export.Finish();
                        fw.Close();
                        import.Close();
                        FileInfo f = new FileInfo(fN);
                        if (f.ReadInfo(this.NULLSession, this.file, ref this.OList, this.archDict))
                            files.Add(f);

                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            if (s != null && s.CanRead)
                s.Close();
            if (fw != null && fw.CanWrite)
                fw.Close();
            zf.Close();
        }

        /// <summary>
        /// Compares full paths case-insensitively with dir plus one trailing separator. For dir
        /// C:\T\a, the path C:\T\a\x.arch passes, while C:\T\ab\x.arch and C:\T\x.arch do not.
        /// </summary>
        private bool IsInsideDir(string path)
        {
            string baseDir = Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the name unchanged when no file has it. Otherwise it inserts 0 to 999 before the
        /// extension: if a.arch is taken it tries a0.arch, then a1.arch. Returns null when all
        /// thousand names are taken.
        /// </summary>
        private string getFileName(string fileName)
        {
            if (!File.Exists(fileName))
                return fileName;
            string folder = Path.GetDirectoryName(fileName) ?? "";
            string fN = Path.GetFileNameWithoutExtension(fileName);
            string Ext = Path.GetExtension(fileName);
            string temp;
            for (int i = 0; i < 1000; i++)
            {
                temp = Path.Combine(folder, fN + i.ToString() + Ext);
                if (!File.Exists(temp))
                {
                    return temp;
                }
            }
            return null;
        }

        /// <summary>
        /// Chooses rows the same way as the other GetRows overload but returns a collection read
        /// lazily. For old formats the collection owns the private file copy, so the caller must
        /// dispose it to close that stream. No matching file, or no record in the range, gives an
        /// empty RowCollectionFile rather than null.
        /// </summary>
        public RowCollection GetRows(SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, object session, int MaxRows, bool Preview, bool Last = false, bool AdjustRange = false)
        {
            if (typeof(UniArchiveBase).IsAssignableFrom(archive.archType))
            {
                //Cgf archive is shared always in the header file
                if (archive.ArchNum == 200)
                    return new UniCfgRowCollection(uds, record, range, NULLSession);
                else if (archive.ArchNum == 201)
                    return new UniStatusRowCollection(uds, record, range, NULLSession);

                VirtualArch va = uds.GetVirtualArchive(record, archive.ArchNum, NULLSession);
                if (va != null)
                    return new VirtualRowCollection(va, uds, record, archive, range, NULLSession, MaxRows, Last, AdjustRange);
                else
                    return new UniRowCollection(uds, record, archive, range, NULLSession, MaxRows, Last, AdjustRange);
            }

            if (range == null)
                range = new DateRange(DateTime.MinValue, DateTime.MaxValue);

            FileInfo inf = FindFileInfo(record, archive, session as FileSession);
            if (inf == null)
                return new RowCollectionFile();

            inf = inf.CreateCopy();
            //find first file position
            FileIndexN first = FindFileIndexN(inf, archive, range.DateMin, true, false);
            FileIndexN last = FindFileIndexN(inf, archive, range.DateMax, false, true);

            //if no start pos is found, archive is probably empty in this file
            if (first == null || last == null)
            {
                return new RowCollectionFile();
            }

            if (first.ArchiveIndex > last.ArchiveIndex)
            {
                // somehow swap positions, due to descending file
                FileIndexN temp = first;
                first = last;
                last = temp;
            }

            //get indexes to first and last record
            int a = first.ArchiveIndex;
            int last2 = last.ArchiveIndex;

            // Same capping as in the other GetRows overload.
            if (MaxRows > 0 && last2 - a + 1 > MaxRows)
            {
                if (Last)
                {
                    a = last2 - MaxRows + 1;
                    first = this.FindFileIndexN(inf, a);
                }
                else
                {
                    last2 = a + MaxRows - 1;
                }
            }

            return new RowCollectionFile(inf.Import, first, last2, record, archive, new ClassInfos(this.NULLSession, archive.archType));
        }

        /// <summary>
        /// With one or no configurations, or no range, all configurations are returned. Otherwise
        /// it returns the configuration of every index block that overlaps the records from first
        /// to last, once per block, so values can repeat. Blocks of 500 records (cfg 0), 300 (cfg
        /// 1) and 400 (cfg 0) with rows 450 to 900 give cfg 0, cfg 1, cfg 0.
        /// </summary>
        public QuadetorStructure[] GetConfigs(SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, object session)
        {
            FileInfo inf = this.FindFileInfo(record, archive, this._DefaultSession);
            if (inf == null)
                return null;
            if (inf.Configs == null || inf.Configs.Length <= 1 || range == null)
                return inf.Configs;

            FileIndexN first = this.FindFileIndexN(inf, archive, range.DateMin, true, false);
            FileIndexN last = this.FindFileIndexN(inf, archive, range.DateMax, false, true);
            if (inf.IndexingN != null && first != null && last != null)
            {
                int a = first.ArchiveIndex;
                int last2 = last.ArchiveIndex;
                if (last2 < a)
                {
                    //to  must be after from
                    int t = last2;
                    last2 = a;
                    a = t;
                }
                List<QuadetorStructure> varConfigs = new List<QuadetorStructure>();

                foreach (FileIndexN file in inf.IndexingN)
                {
                    // A block overlaps when it starts no later than last2 and ends after a.
                    // Configuration numbers outside Configs are skipped.
                    if (file.ArchiveIndex <= last2 && file.ArchiveIndex + file.Count > a
                        && file.Cfg >= 0 && file.Cfg < inf.Configs.Length)
                    {
                        varConfigs.Add(inf.Configs[file.Cfg]);
                    }
                }
                return varConfigs.ToArray();
            }
            else return inf.Configs;
        }

        #region Indexing

        /// <summary>
        /// Builds the search index: one entry per block, whose ArchiveIndex is the running sum of
        /// the earlier blocks' counts, plus one sampled time per 1000 records, read at CurFilePos +
        /// j·Length·1000. A block of 2500 records gets samples at its records 0, 1000 and 2000, and
        /// a sample position beyond the stream end stops that block. This moves the shared stream,
        /// so callers set the position afterwards.
        /// </summary>
        private List<FileIndexN> ReadFileIndexes(FileInfo inf, ArchDescriptionDB archive)
        {
            List<FileIndex> FileIndexes = inf.Import.ReadAllFileIndex();

            List<FileIndexN> returnValue = new List<FileIndexN>();
            int index = 0;
            for (int i = 0; i < FileIndexes.Count; i++)
            {
                returnValue.Add(new FileIndexN(FileIndexes[i], index));
                index += FileIndexes[i].Count;
                inf.Import.CurFileIndex = FileIndexes[i];

                int s;
                ByteArray bytes;
                DateRange dr;
                for (int j = 0; j <= (FileIndexes[i].Count - 1) / 1000; j++)
                {
                    long position = FileIndexes[i].CurFilePos + j * FileIndexes[i].Length * 1000;

                    if (position > inf.Import.Stream.Length)
                        break;
                    inf.Import.Stream.Position = position;
                    bytes = inf.Import.ReadNextByteArray(out s);
                    
                    dr = this.GetTimes(bytes, archive);
                    // Samples without a readable time are left out of Dates.
                    if (dr != null)
                        returnValue[i].Dates.Add(dr);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Maps a record number to its position. It finds the block containing the record and moves
        /// the clone's CurFilePos by one record length per record: a block at ArchiveIndex 1000
        /// with CurFilePos 5000 and Length 32 gives 5320 for index 1010. Returns null when no block
        /// contains the index.
        /// </summary>
        private FileIndexN FindFileIndexN(FileInfo inf, int index)
        {
            foreach (FileIndexN FIXN in inf.IndexingN)
            {
                if (index >= FIXN.ArchiveIndex && index < FIXN.ArchiveIndex + FIXN.Count)
                {
                    FileIndexN FI = FIXN.Clone();
                    FI.CurFilePos += FI.Length * (index - FI.ArchiveIndex);
                    FI.ArchiveIndex = index;
                    return FI;
                }
            }

            return null;
        }

        private FileIndexN FindFileIndexN(FileInfo inf, ArchDescriptionDB archive, DateTime time, bool greater, bool orEqual)
        {
            return this.FindFileIndexN(inf, archive, time, greater, orEqual, false);
        }

        /// <summary>
        /// Works in two steps. First the sampled Dates pick the sample just before the target, so
        /// the record scan starts short of it; then records are read one by one. With greater, it
        /// returns the first record whose end (its start, with OnlyWholeArchInInterval) is at or
        /// after time. Otherwise it returns the last record whose start (its end, with
        /// OnlyWholeArchInInterval) is at or before time. An unreadable stream, no records, no such
        /// record or any exception gives null.
        /// </summary>
        private FileIndexN FindFileIndexN(FileInfo inf, ArchDescriptionDB archive, DateTime time, bool greater, bool orEqual, bool OnlyWholeArchInInterval)
        {

            try
            {
                if (!inf.Import.Stream.CanRead || inf.RecordCount == 0)
                    return null;

                if (!orEqual)
                {
                    if (greater)
                    {
                        // orEqual false makes the bound strict: for a greater search, 10:00:00
                        // becomes one tick later, so a record at exactly 10:00:00 no longer
                        // qualifies.
                        time = time.AddTicks(1);

                    }
                    else
                    {
                        time = time.AddTicks(-1);
                    }
                }

                QuadetorStructure st;
                ByteArray ba;
                long prevPos;
                bool continuous = false;
                int indexF = -1, indexR = -1;

                // Builds the index on first use.
                this.RefreshFI(inf, archive);

                bool find = false;
                DateTime d;
                // The greater scan stops at the first sample whose chosen time is at or after
                // time. A hit on the file's very first sample, or an exact match, sets continuous,
                // which returns the position chosen below without the record scan.
                if (greater)
                {
                    for (indexF = 0; indexF < inf.IndexingN.Count; indexF++)
                    {
                        for (indexR = 0; indexR < inf.IndexingN[indexF].Dates.Count; indexR++)
                        {
                            if (OnlyWholeArchInInterval)
                                d = inf.IndexingN[indexF].Dates[indexR].DateMin;
                            else
                                d = inf.IndexingN[indexF].Dates[indexR].DateMax;
                            if (d >= time)
                            {
                                if (indexF == 0 && indexR == 0 || d == time)
                                {
                                    continuous = true;
                                }
                                find = true;
                                break;
                            }
                        }
                        if (find)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // The other direction stops at the first sample whose chosen time is after
                    // time.
                    for (indexF = 0; indexF < inf.IndexingN.Count; indexF++)
                    {
                        for (indexR = 0; indexR < inf.IndexingN[indexF].Dates.Count; indexR++)
                        {
                            if (OnlyWholeArchInInterval)
                                d = inf.IndexingN[indexF].Dates[indexR].DateMax;
                            else
                                d = inf.IndexingN[indexF].Dates[indexR].DateMin;

                            if (d > time)
                            {
                                find = true;
                                break;
                            }
                        }
                        if (find)
                        {
                            break;
                        }
                    }
                }
                // Without a hit, the loops leave indexF past the last block and indexR at that
                // block's sample count. The clamp and the step back below then pick the file's
                // last sample.
                if (indexF >= inf.IndexingN.Count)
                    indexF = inf.IndexingN.Count - 1;
                // Steps back one sample, or to the last sample of the previous block, so the scan
                // starts at or before the target record. At the very first sample it stays where
                // it is.
                if (indexR > 0)
                {
                    indexR--;
                }
                else if (indexF > 0)
                {
                    indexF--;
                    indexR = inf.IndexingN[indexF].Dates.Count - 1;
                }

                // Turns the sample into a position: sample 2 of a block at ArchiveIndex 3000 with
                // CurFilePos 8000 and Length 32 gives ArchiveIndex 5000 and CurFilePos 72000.
                FileIndexN FI = inf.IndexingN[indexF].Clone();
                FI.ArchiveIndex = FI.ArchiveIndex + (indexR * 1000);
                FI.CurFilePos = FI.CurFilePos + (indexR * 1000 * FI.Length);
                FI.curTime = FI.Dates[indexR];
                if (continuous)
                    return FI;

                DateRange range, _range = null;
                inf.Import.SetFilePos(FI);
                long __prevPos = -1L;
                int __index = -1;
                FileIndexN tt;
                FileIndex _fi = new FileIndex();
                int index = indexF;
                // A block header is 12 bytes in version 4 files and 10 bytes otherwise; this value
                // is used when stepping back into the previous block.
                int fixNoneArchPart = inf.Import.isV4 ? 12 : 10;
                for (int i = FI.ArchiveIndex; i < inf.RecordCount; i++)
                {
                    // _fi captures CurFileIndex before each read, so the returned entry describes
                    // the block that holds the record at prevPos.
                    prevPos = inf.Import.Stream.Position;
                    _fi = inf.Import.CurFileIndex;
                    ba = inf.Import.ReadNextByteArray(out st);
                    range = GetTimes(ba, archive);
                    range.Sort();

                    // Picks which end of the record's range is compared: the end for greater
                    // searches and the start for the other direction, swapped when
                    // OnlyWholeArchInInterval is set.
                    if (greater ^ OnlyWholeArchInInterval)
                        d = range.DateMax;
                    else
                        d = range.DateMin;

                    if (d > time || d == time && greater)
                    {
                        // A greater search returns the record just read. The other direction
                        // returns the record before it, taken from the previous iteration. If the
                        // very first scanned record already passes time, the method reads again
                        // one record back, or returns null when that is the start of the file.
                        if (greater)
                            tt = new FileIndexN(_fi, i);
                        else
                        {
                            if (__index == -1)
                            {
                                if (indexR > 0)
                                    prevPos -= inf.IndexingN[index].Length;
                                else if (index >= 1)
                                {
                                    index--;
                                    prevPos -= inf.IndexingN[index].Length - fixNoneArchPart;
                                }
                                else
                                    return null;

                                inf.Import.Stream.Position = prevPos;
                                inf.Import.CurFileIndex = inf.IndexingN[index];
                                ba = inf.Import.ReadNextByteArray(out st);
                                range = GetTimes(ba, archive);
                                range.Sort();
                            }
                            else
                            {
                                range = _range;
                                prevPos = __prevPos;
                            }
                            tt = inf.IndexingN[index].Clone();
                            tt.ArchiveIndex = i - 1;
                        }
                        tt.CurFilePos = prevPos;
                        tt.curTime = range;
                        return tt;
                    }
                    __prevPos = prevPos;
                    __index = i;
                    _range = range;
                }
                // A backward search that never passes time ends on the last record read. A greater
                // search that never reaches time returns null.
                if (!greater && __index != -1)
                {
                    tt = new FileIndexN(_fi, __index);
                    tt.CurFilePos = __prevPos;
                    tt.curTime = _range;
                    return tt;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
            }
            return null;
        }

        /// <summary>
        /// An empty list counts as missing, which lets bwRemoveObject_DoWork force a rebuild by
        /// clearing it.
        /// </summary>
        private void RefreshFI(FileInfo inf, ArchDescriptionDB archive)
        {
            if (inf.IndexingN == null || inf.IndexingN.Count == 0)
            {
                inf.IndexingN = this.ReadFileIndexes(inf, archive);
                inf.Descending = false;
            }
        }

        #endregion

        /// <summary>
        /// Writes ip.Data to a file named ip.Name in the InstrumentProfiles folder and sets
        /// argument to a string holding its quoted path. A null profile, or a name already in use,
        /// gives false without writing anything.
        /// </summary>
        public bool AddInstrumentProfile(InstrumentProfile ip, out string argument)
        {
            this.SetUnsavedChange(true);
            argument = null;
            StreamWriter sw = null;
            try
            {
                if (ip != null)
                {
                    string dir = this.dir + @"\InstrumentProfiles";
                    string file = dir + "\\" + ip.Name;
                    if (File.Exists(file))
                        return false;
                    if (!Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                    sw = new StreamWriter(file);
                    sw.Write(ip.Data);
                    argument = "-IPROFILEPATH:\"" + file + "\"";
                }
                else
                    return false;
            }
            catch (Exception e) { log.Error(e.Message, e); }
            finally
            {
                if ((sw != null) && sw.BaseStream.CanWrite)
                    sw.Close();
            }
            return true;
        }

        public InstrumentProfile[] GetInstrumentProfiles()
        {
            StreamReader sr = null;
            try
            {
                string dir = this.dir + @"\InstrumentProfiles";
                string[] files = Directory.GetFiles(dir);
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                if (files == null)
                    return null;
                InstrumentProfile[] ips = new InstrumentProfile[files.Length];
                for (int i = 0; i < ips.Length; i++)
                {
                    sr = new StreamReader(files[i]);
                    ips[i].Data = sr.ReadToEnd();
                    ips[i].Name = Path.GetFileNameWithoutExtension(files[i]);
                }
            }
            catch (Exception e) { log.Error(e.Message, e); }
            finally
            {
                if ((sr != null) && sr.BaseStream.CanRead)
                    sr.Close();
            }
            return null;
        }

        /// <summary>
        /// Deserializes each file in the Graphs folder with DTD processing ignored and no resolver.
        /// Each curve's measName is then replaced by the equal record from the tree, so curves
        /// refer to the tree's instances; a curve whose record is not found keeps its own object.
        /// Any failure is logged and gives null, and serializer errors also log the graph and
        /// packed file paths.
        /// </summary>
        public GrafInfo[] GetGraphs()
        {
            FileStream fs = null;
            string f = null;
            try
            {
                string dir = this.dir + @"\Graphs";
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                string[] files = Directory.GetFiles(dir);
                if (files == null)
                    return null;
                GrafInfo[] grs = new GrafInfo[files.Length];
                XmlSerializer ser = new XmlSerializer(typeof(GrafInfo));
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                for (int i = 0; i < grs.Length; i++)
                {
                    f = files[i];
                    fs = File.Open(f, FileMode.Open, FileAccess.Read, FileShare.Read);
                    using (XmlReader xr = XmlReader.Create(fs, settings))
                        grs[i] = ser.Deserialize(xr) as GrafInfo;
                    fs.Close();
                }
                SmpMeasNameDB measName = null;
                SmpMeasNameDB[] measNames = GetRecords((SmpObjectDB)null);
                foreach (GrafInfo gr in grs)
                {
                    foreach (CurveData c in gr.curves)
                    {
                        measName = null;
                        foreach (SmpMeasNameDB mn in measNames)
                        {
                            if (mn.Equals(c.measName))
                            {
                                measName = mn;
                                break;
                            }
                        }
                        if (measName != null)
                            c.measName = measName;
                    }
                }
                return grs;
            }
            catch (System.InvalidOperationException ioe)
            {
                string msg = ioe.Message;
                msg += "\r\nGraph File: " + f;
                msg += "\r\nCEA File: " + file;
                if (ioe.InnerException != null)
                    msg += "\r\n" + ioe.InnerException.Message;
                log.Error(msg);
            }
            catch (Exception e) { log.Error(e.Message, e); }
            finally
            {
                if ((fs != null) && fs.CanRead)
                    fs.Close();
            }
            return null;
        }

        /// <summary>
        /// The file name comes from the graph's Guid, so saving the same graph again replaces its
        /// file. Returns true only when serialization finished.
        /// </summary>
        public bool SaveGraph(GrafInfo grInfo)
        {
            this.SetUnsavedChange(true);
            FileStream fs = null;
            try
            {
                string dir = this.dir + @"\Graphs";
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                string f = dir + "\\" + grInfo.GuidBytesToString();
                XmlSerializer ser = new XmlSerializer(typeof(GrafInfo));
                fs = File.Open(f, FileMode.Create);
                ser.Serialize(fs, grInfo);
                return true;
            }
            catch (Exception e) { log.Error(e.Message, e); }
            finally
            {
                if ((fs != null) && fs.CanWrite)
                    fs.Close();
            }
            return false;
        }

        /// <summary>
        /// Deletes the file for the graph's Guid if it exists; errors are only logged.
        /// </summary>
        public void RemoveGraph(GrafInfo grInfo)
        {
            this.SetUnsavedChange(true);
            try
            {
                string dir = this.dir + @"\Graphs";
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                string f = dir + "\\" + grInfo.GuidBytesToString();
                if (File.Exists(f))
                    File.Delete(f);
            }
            catch (Exception e) { log.Error(e.Message, e); }
        }


        public bool CanSave { get { return true; } }
        public bool CanRestore { get { return false; } }
        public bool CanBackUp { get { return false; } }

        /// <summary>
        /// Saving to the current path lets the store save in place. Saving to another path closes
        /// the store, copies the packed file there, clears the copy's read-only attribute, and
        /// reopens the store on the copy before saving. Unless the result is read-only, the zip is
        /// then brought in line with the extracted folder. On success the unsaved flag clears and
        /// file points to the new path; any exception gives false.
        /// </summary>
        public bool SaveToFile(string file, BackgroundWorker bw)
        {
            try
            {
                System.IO.FileInfo fi;
                if (file == this.file)
                {
                    this.uds.SaveFile();
                }
                else
                {
                    uds.CloseFile();
                    System.IO.File.Copy(this.file, file, true);
                    fi = new System.IO.FileInfo(file);
                    fi.IsReadOnly = false;
                    // The attribute was just cleared, so this is false for an existing copy unless
                    // the reopened store reports read-only.
                    ReadOnly = fi.Exists && fi.IsReadOnly;

                    uds.ReOpen(file);
                    if (uds.ReadOnly)
                        ReadOnly = true;
                    uds.SaveFile();
                }

                if (!ReadOnly)
                {
                    ZipFile zip = uds.GetZipFile();
                    try
                    {
                        try
                        {
                            // Direct update mode writes the changes straight into the zip.
                            // CommitUpdate in the finally block runs even when the comparison
                            // throws, before the exception propagates.
                            zip.BeginUpdate(new DiskArchiveStorage(zip, FileUpdateMode.Direct));

                            List<ZipEntry> del = new List<ZipEntry>();
                            List<string> add = new List<string>();

                            //add all new files
                            string[] newfiles = Directory.GetFiles(this.dir, "*.*", System.IO.SearchOption.AllDirectories);
                            List<string> resFiles = new List<string>();
                            string ot;
                            // Cuts dir and its separator off each path and converts the rest to
                            // the zip's forward-slash form: dir\Graphs\g1 becomes Graphs/g1. Files
                            // under UNI and Info are left out of the comparison.
                            int or = dir.Length + 1;
                            foreach (string f in newfiles)
                            {
                                ot = f.Remove(0, or);
                                //UniFile is not in Zip File
                                if (ot.StartsWith("UNI" + Path.DirectorySeparatorChar) || ot.StartsWith("Info" + Path.DirectorySeparatorChar))
                                    continue;
                                resFiles.Add(ot.Replace('\\', '/'));
                            }
                            // Sorted so BinarySearch works; found[i] marks the sorted entry that a
                            // zip entry matched.
                            resFiles.Sort();
                            int len = resFiles.Count;
                            bool[] found = new bool[len];
                            int i;


                            foreach (ZipEntry ze in zip)
                            {
                                if (ze.IsFile)
                                {
                                    ot = ze.Name;
                                    //UniFile is not in Zip File
                                    if (ot.StartsWith("UNI/") || ot.StartsWith("Info/"))
                                        continue;

                                    // A zip entry with no extracted file is deleted. One whose
                                    // size or CRC differs is deleted and added again, and a match
                                    // is left alone.
                                    i = resFiles.BinarySearch(ot);
                                    if (i < 0)
                                    {
                                        //if re is deleted 
                                        del.Add(ze);
                                    }
                                    else
                                    {
                                        //if re is found so delete find flag in table
                                        found[i] = true;
                                        //and check if file is changed
                                        fi = new System.IO.FileInfo(dir + "\\" + resFiles[i].Replace('/', '\\'));
                                        if (fi.Length != ze.Size
                                            || (long)CRC32.CalcCRC32File(fi.ToString()) != ze.Crc)
                                        {
                                            //Add only { new, unknown, changed } files
                                            del.Add(ze);
                                            add.Add(ot);
                                        }
                                    }
                                }
                            }
                            //find all new files as not found
                            for (i = 0; i < len; i++)
                            {
                                // Extracted files that no zip entry matched are added.
                                if (!found[i])
                                {
                                    add.Add(resFiles[i]);
                                }
                            }

                            //some algorithm for delete and add files in one operation.
                            foreach (ZipEntry ze in del)
                                zip.Delete(ze);
                            foreach (string ze in add)
                            {
                                zip.Add(dir + "\\" + ze.Replace('/', '\\'), ze);
                            }
                        }
                        catch (Exception e)
                        {
                            log.Error(e);
                            throw;
                        }
                    }
                    finally
                    {
                        zip.CommitUpdate();
                    }
                }
                this.SetUnsavedChange(false);
                this.file = file;
                return true;
            }
            catch (Exception e)
            {
                log.Debug("Can't save to file", e);
            }
            return false;
        }

        private void ModifyVersionFile()
        {
            try
            {
                string dir = Path.Combine(this.dir, "Info");
                string fileVersion = Path.Combine(dir, "VersionHistory.txt");
                List<string> lines = new List<string>();
                if (File.Exists(fileVersion))
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(fileVersion);
                    if (fi.Length < 1000000)
                        lines = new List<string>(File.ReadAllLines(fileVersion, Encoding.UTF8));
                }
                else if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                string t = string.Format("{0}\t{1}", Application.ProductName + " " + Application.ProductVersion, DateTime.Now.ToString("d.M.yyyy HH':'mm':'ss"));
                lines.Add(t);
                int len = lines.Count;
                int max = 100;
                if (len > max)
                {
                    t = lines[0];
                    if (t != null && !t.EndsWith("...."))
                        lines[0] += "....";
                    len -= max;
                    for (int i = 0; i < len; i++)
                    {
                        lines.RemoveAt(1);
                    }
                }
                File.WriteAllLines(fileVersion, lines.ToArray(), Encoding.UTF8);
            }
            catch (Exception e) { log.Error(e.Message, e); }
        }

        /// <summary>
        /// Not supported, matching CanRestore and CanBackUp being false.
        /// </summary>
        public IQuadetorAsyncResult Restore(string file, string newName, IAsyncTaskFinishedCallback callbackInstance)
        {
            throw new NotSupportedException();
        }

        public IQuadetorAsyncResult BackUp(string file, IAsyncTaskFinishedCallback callbackInstance)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds the file details text with &amp;B around the path. Free space below 104857600
        /// bytes (100 MB) is wrapped in &amp;CFF0000 and &amp;C. Any error returns a fixed message
        /// instead.
        /// </summary>
        public string GetInfo(int BackUpWarning)
        {
            try
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(this.file);
                string info = "";
                info += "&B" + GlobalTR.FilePath + ": " + this.file + "&B\r\n";
                info += GlobalTR.FileSize + ": " + this.GetSpace(fi.Length) + "\r\n";
                info += GlobalTR.CreationTime + fi.CreationTime.ToString("F") + "\r\n";
                info += GlobalTR.LastChange + ": " + fi.LastWriteTime.ToString("F") + "\r\n";

                DriveInfo di = new DriveInfo(Path.GetPathRoot(this.file));
                long free = di.AvailableFreeSpace;
                if (free < 104857600) //< 100MB
                    info += "&CFF0000";
                info += GlobalTR.FreeDiskSpace + ": " + this.GetSpace(free) + "\r\n";
                if (free < 104857600)
                    info += "&C";

                return info;
            }
            catch (Exception e) { log.Error("Error in FileDataSource.GetInfo", e); return GlobalTR.ErrorWhileReadingFileDetails; }
        }

        /// <summary>
        /// Uses a unit only above five of it: 6000000 bytes gives 5.72 MB, and exactly 5242880
        /// gives 5120.00 KB, with the decimal separator of the current culture. 5120 bytes or less
        /// are shown as plain bytes.
        /// </summary>
        private string GetSpace(long space)
        {
            if (space > 5368709120) // >5.0GB
                return ((float)space / (float)1073741824).ToString("0.00") + " GB";
            else if (space > 5242880) //>5.0MB
                return ((float)space / (float)1048576).ToString("0.00") + " MB";
            else if (space > 5120) //>5.0KB
                return ((float)space / (float)1024).ToString("0.00") + " KB";
            else return space.ToString() + " B";
        }

        public string TxtClose { get { return GlobalTR.CloseFile; } }

        public string TxtContent { get { return GlobalTR.FileContent; } }
        #endregion
        /// <summary>
        /// Store for archive types based on UniArchiveBase; Init opens it and Close closes it.
        /// </summary>
        UniDataStoreFile uds;
        public UniDataStore DataStore { get { return uds; } }
        #region Unsaved Changes
        bool _UnsavedChanges = false;

        public event EventHandler UnsavedChanged;

        /// <summary>
        /// Set UnsavedChanges to true
        /// </summary>
        public void SetUnsavedChange() { this.SetUnsavedChange(true); }

        /// <summary>
        /// Set UnsavedChanges
        /// </summary>
        /// <param name="change"></param>
        public void SetUnsavedChange(bool change)
        {
            this._UnsavedChanges = change;
            if (this.UnsavedChanged != null)
                this.UnsavedChanged(this, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Both lookups go through the tree; session is not used.
        /// </summary>
        public ENVIS.Model.SmpMeasNameDB GetRecordByID(int ID, object session)
        {
            return OList.GetRecord(ID);
        }
        public ENVIS.Model.SmpMeasNameDB GetRecordByPath(string[] objekt, SmpIdentify ident, string record, object session)
        {
            return OList.GetRecord(objekt, ident, record);
        }

        /// <summary>
        /// Four names, for ENVISSettings only, map straight into dir. Every other setting lives in
        /// a subfolder named after T: T named Foo with Name "x.cfg" gives dir\Foo\x.cfg, and
        /// createDir makes that folder when it is missing.
        /// </summary>
        private string GetFN<T>(string Name, bool createDir)
        {
            //backward compatibility of new settings stored in ENVIS files (ENVIS 4.0.8)
            if (Name == "Exports.EnvExports" || Name == "Quants.QTree" ||
                Name == "Coments.EnvBookmarks" || Name == "Reports.RepCfgs")
            {
                if (typeof(T) == typeof(ENVISSettings))
                    return dir + "\\" + Name;
            }
            string dFN = dir + "\\" + typeof(T).Name;
            if (createDir && !Directory.Exists(dFN))
                Directory.CreateDirectory(dFN);
            return dFN + @"\" + Name;
        }

        /// <summary>
        /// Replaces the file with status.Data; errors are only logged.
        /// </summary>
        public void SaveSetting<T>(T status, object session) where T : SettingBase
        {
            try
            {
                using (FileStream fs = new FileStream(GetFN<T>(status.Name, true), FileMode.Create))
                {
                    fs.Write(status.Data, 0, status.Data.Length);
                    fs.Flush();
                }
            }
            catch (Exception e) { log.Error("Error in SaveSetting", e); }
        }

        /// <summary>
        /// Creates the object through T's constructor that takes a Session, using session when it
        /// is one and the XPO default otherwise. Modified is always DateTime.MinValue. A missing
        /// file or an error gives null.
        /// </summary>
        public T LoadSetting<T>(string Name, object session) where T : SettingBase
        {
            try
            {
                string dFN = GetFN<T>(Name, false);
                if (File.Exists(dFN))
                {
                    byte[] bytes = File.ReadAllBytes(dFN);
                    T ret = (T)Activator.CreateInstance(typeof(T), new object[] { session as Session ?? DevExpress.Xpo.Session.DefaultSession });
                    ret.Name = Name;
                    ret.Data = bytes;
                    ret.Modified = DateTime.MinValue;
                    return ret;
                }
                return null;
            }
            catch (Exception e) { log.Error("Error in LoadSettings", e); return null; }
        }

        /// <summary>
        /// A '%' in Name becomes the '*' wildcard, and every matching file yields one object whose
        /// Name is the pattern itself. There is no try here, so a missing folder for T throws to
        /// the caller.
        /// </summary>
        public List<T> LoadSettingsNewer<T>(string Name, DateTime Newer, object session) where T : SettingBase
        {
            string[] dFN = Directory.GetFiles(dir + "\\" + typeof(T).Name, Name.Replace('%', '*'));
            List<T> rOs = new List<T>();
            T o;
            byte[] bytes;

            Session s = session as Session ?? DevExpress.Xpo.Session.DefaultSession;
            foreach (string f in dFN)
            {
                bytes = File.ReadAllBytes(f);
                o = (T)Activator.CreateInstance(typeof(T), new object[] { s });
                o.Name = Name;
                o.Data = bytes;
                o.Modified = DateTime.MinValue;
                if (o != null)
                    rOs.Add(o);
            }
            return rOs;
        }

        /// <summary>
        /// Opens the file with FileMode.Open and default access; the caller owns the stream and
        /// must dispose it. Lock is not used and Modified stays MinValue. Returns null when the
        /// file is missing or on error.
        /// </summary>
        public Stream LoadSetting<T>(string Name, out DateTime Modified, bool Lock, object session) where T : SettingBase
        {
            Modified = DateTime.MinValue;
            try
            {
                string dFN = GetFN<T>(Name, false);
                if (File.Exists(dFN))
                {
                    return new FileStream(dFN, FileMode.Open);
                }
                return null;
            }
            catch (Exception e) { log.Error("Error in LoadSettings", e); return null; }
        }
        
        /// <summary>
        /// Returns a stream that replaces the setting file; the caller writes and disposes it.
        /// GetModified is not called.
        /// </summary>
        public Stream SaveSetting<T>(string Name, Action<DateTime> GetModified, object session) where T : SettingBase
        {
            try
            {
                return new FileStream(GetFN<T>(Name, true), FileMode.Create);
            }
            catch (Exception e) { log.Error("Error in SaveSetting", e); return null; }
        }
        
        /// <summary>
        /// Deletes every file matching the pattern, with '%' as '*', and returns how many there
        /// were; a missing folder throws.
        /// </summary>
        public int RemoveSetting<T>(string Name, object session) where T : SettingBase
        {
            string[] dFN = Directory.GetFiles(dir + "\\" + typeof(T).Name, Name.Replace('%', '*'));
            foreach (var f in dFN)
            {
                File.Delete(f);
            }
            return dFN.Length;
        }

        /// <summary>
        /// Both always return DateTime.MinValue; this source does not track modified times.
        /// </summary>
        public DateTime GetModifiedTimeSetting<T>(string Name, bool Lock, object session) where T : SettingBase
        {
            return DateTime.MinValue;
        }
        public DateTime GetLastModifiedTimeSetting(Where[] where, bool Lock, object session)
        {
            return DateTime.MinValue;
        }
    }
}
