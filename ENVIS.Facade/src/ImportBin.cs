/*
 * Imports a zipped archive file into the database and shows progress in a form whose
 * BackgroundWorker does the heavy work. Import makes a first pass over the zip entries to store
 * archive definitions and the object, identify and record tree, and to count records. When the
 * file holds uni-format bin packs or user groups, bw_DoWorkUNI stores them first, then reopens the
 * zip and switches the worker to bw_DoWork. ReadNextEntry then takes the ".arch" entries one by
 * one, saving configs through ReloadAndSave and running bw_DoWork, which feeds each record to
 * ReadAndSaveRecord. bw_RunWorkerCompleted calls ReadNextEntry again until the zip is exhausted.
 * Finish flushes the pending pack and combiners after each entry.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using log4net;
using Meziantou.Framework.Win32;
using Microsoft.Data.SqlClient;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.Xpo;

using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.GUILib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using ENVIS.Model;

using ICSharpCode.SharpZipLib.Zip;
using ENVIS.DAL;
using ResGraphics;
using ENVIS.Business;
using ENVIS.Facade;

namespace ENVIS.Facade
{
    /// <summary>
    /// Class used for import reading.
    /// </summary>
    public class ImportBin : CeaReader
    {
        /// <summary>
        /// Static so the static worker and completion handlers can log through it too.
        /// </summary>
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ImportBin));
        /// <summary>
        /// Config index of the records held in the current pack; -1 means no pack yet, so the first
        /// main-archive record always creates one.
        /// </summary>
        private int oldcnfg = -1;
        /// <summary>
        /// Combiners keep partial rows between calls: Add returns a finished row or null while it
        /// is still collecting, and Finish calls Add(null) to get whatever is left.
        /// </summary>
        private PQOscilogramCombiner PQOscilogramCombiner = new PQOscilogramCombiner();
        private PQTrendCombiner PQTrendCombiner = new PQTrendCombiner();
        /// <summary>
        /// Stored measurement record that all imported rows are attached to; ReloadAndSave sets it
        /// for each entry.
        /// </summary>
        public SmpMeasNameDB MeasNameSAVED;
        /// <summary>
        /// Notebook defined by user during import. Doesn't overwrite notebook from file if not specified.
        /// </summary>
        public SmpNotebook UserNotebook;
        /// <summary>
        /// Stored counterparts of Configs with the same indexes; ReloadAndSave fills it, and
        /// ReadAndSaveRecord picks one by the config index read with each record.
        /// </summary>
        QuadetorStructure[] configsSAVED;
        /// <summary>
        /// One form is used for the whole import; its worker first runs bw_DoWorkUNI or bw_DoWork
        /// and is then restarted by ReadNextEntry for every further entry.
        /// </summary>
        private FormProgress formProgress;
        /// <summary>
        /// Shared progress counter created once in Import; its total is the sum of .arch head
        /// record counts and bin pack counts.
        /// </summary>
        private DownloadProgressSummary dps;
        /// <summary>
        /// Set by the worker handlers when an exception occurs; ReadNextEntry checks it once the
        /// zip is exhausted and shows FailMessage.
        /// </summary>
        private bool Fail;
        private string FailMessage;

        /// <summary>
        /// Collects main-archive records that share one config; it is saved when the config changes
        /// and in Finish.
        /// </summary>
        private SmpMainPack pack;
        /// <summary>
        /// Definitions stored from "UniArchives/" entries, keyed by the name they have in the file;
        /// ReadNextEntry looks the Ident's ArchiveDef up here by that name.
        /// </summary>
        private Dictionary<string, ArchiveDefinition> archDict;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="session">Session.</param>
        public ImportBin(Session session) : base(session)
        {
        }
        /// <summary>
        /// Whether user groups are imported; Import sets it and bw_DoWorkUNI clears it before
        /// importing them, so groups are imported at most once.
        /// </summary>
        private bool UG = false;
        /// <summary>
        /// Maps a record Id from the file's tree list to the Id of its stored record; ReloadAndSave
        /// uses it to find the record named by a "#id" suffix in Notebook.measName.
        /// </summary>
        public Dictionary<int, int> RecIDs;
        /// <summary>
        /// Empty time intervals of the target record for main archives, computed in bw_DoWork and
        /// passed to every SmpMainPack created afterwards.
        /// </summary>
        internal List<DateRange> EInterval;

        /// <summary>
        /// Reads and save a record.
        /// </summary>
        /// <param name="AlreadyAtDB">returns if metera is alread in the db.</param>
        /// <returns>Returns true if record was stored to DB successfully or was already in it, false if something went wrong.</returns>
        public bool ReadAndSaveRecord(out bool AlreadyAtDB)
        {
            // Set first so that the exception path reports "not in DB", which bw_DoWork counts as
            // a store error.
            AlreadyAtDB = false;
            int cnfg;
            ByteArray ba;
            QuadetorStructure cfg;
            bool res;
            try
            {
                // Reads the next record's bytes and the index of the config it was written under.
                ba = ReadNextByteArray(out cnfg);
                // An index outside the config range leaves the row without a config instead of
                // failing.
                if (cnfg >= Configs.Length || cnfg < 0)
                    cfg = null;
                else
                    cfg = configsSAVED[cnfg];
                // Main-archive types are gathered in a pack and not stored row by row.
                if (Archive.archType.IsSubclassOf(typeof(SmpSimonMainDBBase)))
                {
                    // A new pack is needed when the config index changes; the old pack is saved
                    // first so its rows are stored under the config they belong to.
                    if (oldcnfg != cnfg || pack == null)
                    {
                        if (pack != null)
                            pack.Save();
                        pack = new SmpMainPack(cfg as SmpConfigsDB, MeasNameSAVED.Session, MeasNameSAVED,
                                   Archive.archType == typeof(SIMONArchiveMainDB), EInterval);
                    }
                    // Remembered so the next record can tell whether its config differs.
                    oldcnfg = cnfg;
                    // The pack reports success and whether the row was already stored.
                    res = pack.addData(ba, out AlreadyAtDB);
                    return res;
                }

                // Trend rows go through the combiner; a null result means the row was absorbed
                // into a pending one, which counts as success.
                if (Archive.archType == typeof(SmpArchivePqEventTrendArchiveDB))
                {
                    SmpArchivePqEventTrendArchiveDB st = PQTrendCombiner.Add(new SmpArchivePqEventTrendArchiveDB(ba, Session, MeasNameSAVED, cfg as SmpConfigsDB));
                    if (st != null)
                        return EnvisFacade.GetMRetisBll.AddXPliteObject(st, out AlreadyAtDB);
                    else 
                        return true;
                }

                // Oscillogram rows are handled the same way as trend rows, through their own
                // combiner.
                if (Archive.archType == typeof(SmpArchivePqOscilogramDB))
                {
                    SmpArchivePqOscilogramDB st = PQOscilogramCombiner.Add(new SmpArchivePqOscilogramDB(ba, Session, MeasNameSAVED, cfg as SmpConfigsDB));
                    if (st != null)
                        return EnvisFacade.GetMRetisBll.AddXPliteObject(st, out AlreadyAtDB);
                    else
                        return true;
                }

                // All other archive types are built as generic rows; a null row means the bytes
                // could not be turned into a row and the record fails.
                QuadetorStructure st2 = ModelFunc.CreateRow(ba, Archive, MeasNameSAVED, cfg);
                if (st2 == null)
                    return false;

                // Stores the row; AlreadyAtDB tells bw_DoWork to count a failure as a bad
                // structure instead of a store error.
                return EnvisFacade.GetMRetisBll.AddXPliteObject(st2, out AlreadyAtDB);

            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into a false result so that the record loop in
                // bw_DoWork keeps going.
                log.Error(ex);
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Loads and saves configs, object and identify to database.
        /// </summary>
        public void ReloadAndSave()
        {
            // Dropping the identity map forces objects to be loaded again from the DB. This runs
            // once per entry and every 20000 records, so the pack references are rebound below.
            Session.DropIdentityMap();
            // Rebuilt on every call because the identity map was just dropped.
            configsSAVED = new QuadetorStructure[Configs.Length];
            for (int i = 0; i < Configs.Length; i++)
            {
                // AddConfigs returns the stored instance, which is kept at the same index as in
                // Configs.
                configsSAVED[i] = EnvisFacade.Instance.AddConfigs(Configs[i]);
            }
            // The file's notebook gives the defaults; a user notebook can override them below.
            string obj = Notebook.objekt;
            string meas = Notebook.measName;
            var userIsSt = false;
            // Without a user notebook, a name ending in "#id" can point to a record already stored
            // from the tree list. For example, "Line A#12": ind is 6, "12" parses, RecIDs maps 12
            // to 57, and record 57 is used only if its name starts with "Line A".
            if (UserNotebook == null)
            {
                var ind = meas.LastIndexOf('#');
                // TryGetValue writes the stored Id into newMeasNameId, so the lookup below uses
                // the DB Id, not the file Id.
                if (ind > 0 && int.TryParse(meas.Remove(0, ind + 1), out var newMeasNameId) && RecIDs != null && RecIDs.TryGetValue(newMeasNameId, out newMeasNameId))
                {
                    var st = Session.GetObjectByKey<SmpMeasNameDB>(newMeasNameId);
                    if (st != null && st.measName.StartsWith(meas.Remove(ind)))
                    {
                        MeasNameSAVED = st;
                        userIsSt = true;
                    }
                }
            }
            else
            {
                // Only non-empty user values replace the file's values.
                if (!string.IsNullOrEmpty(UserNotebook.measName))
                    meas = UserNotebook.measName;
                if (!string.IsNullOrEmpty(UserNotebook.objekt))
                    obj = UserNotebook.objekt;
            }

            // When no stored record was found, the object, identify and record are added in
            // parent-first order; each Add returns the stored instance, which the next one links
            // to.
            if (!userIsSt)
            {
                SmpObjectDB objdb = EnvisFacade.Instance.AddObject(new SmpObjectDB(obj, Session));
                SmpIdentifyDB ident = EnvisFacade.Instance.AddIdentify(new SmpIdentifyDB(Ident.toByteArray(), Session, objdb));
                MeasNameSAVED = EnvisFacade.Instance.AddMeasName(new SmpMeasNameDB(meas, Session, ident));
            }

            // The pack keeps references loaded before the identity map was dropped, so it is
            // pointed at the freshly stored config and record.
            if (oldcnfg >= 0 && oldcnfg < configsSAVED.Length && pack != null)
                pack.avgMain.conf = configsSAVED[oldcnfg] as SmpConfigsDB;

            if (pack != null)
            {
                // The pack's key also holds the record, so both references are replaced.
                pack.measName = MeasNameSAVED;
                pack.avgMain.key.measName = MeasNameSAVED;

                if (oldcnfg >= 0 && oldcnfg < configsSAVED.Length)
                {
                    pack.avgMain.conf = configsSAVED[oldcnfg] as SmpConfigsDB;
                    pack.configs = configsSAVED[oldcnfg] as SmpConfigsDB;
                }
            }
        }

        /// <summary>
        /// Initializes the import process and starts to load the data to the DB. Use this to import QUADETOR Archive files. 
        /// </summary>
        /// <param name="fileName">Full path of file to be opened.</param>
        /// <returns>True when initialization succeeded, false otherwise.</returns>
        public static bool Import(string fileName, SmpNotebook notebook, IDataSource ds, bool UG)
        {
            // Stays null until construction so the catch blocks close the import only if it
            // exists.
            ImportBin import = null;

            try
            {
                // The first pass only scans entries; this stream is closed after the loop and a
                // new one is opened for reading records.
                ZipInputStream zs = new ZipInputStream(new FileStream(fileName, FileMode.Open, FileAccess.Read));
                zs.Password = null;
                // Falls back to a plain Session when the data source does not return one.
                DevExpress.Xpo.Session session = ds.NewSession() as DevExpress.Xpo.Session;
                if (session == null)
                    session = new Session();
                import = new ImportBin(session);
                import.UserNotebook = notebook;
                import.Stream = zs;
                import.FileName = fileName;
                ZipEntry ze;
                // Total number of records across .arch heads and bin packs, used to size the
                // progress summary.
                uint records = 0;
                XMLObjectList OList = null;
                Dictionary<string, ArchiveDefinition> ArchDict = new Dictionary<string, ArchiveDefinition>();
                // Reads entries until GetNextEntry returns null.
                do
                {
                    ze = zs.GetNextEntry();
                    if (ze == null)
                        break;

                    // "UNI/" entries are not read here; UniDataStoreFile reads them from the same
                    // file later.
                    if (!ze.Name.StartsWith("UNI/"))
                    {
                        if (ze.Name.EndsWith(".arch"))
                        {
                            // ReadHead parses the archive header; only entries with a readable
                            // head add their Records to the total.
                            if (import.ReadHead(import.Stream))
                                records += (uint)import.Records;
                        }
                        else if (ze.Name == "Info/TreeList.xml")
                        {
                            // The tree list gives the objects, identifies and records that are
                            // stored below.
                            OList = new XMLObjectList(import.Session);
                            OList.LoadFromStream(import.Stream);
                        }
                        else if (ze.Name.StartsWith("UniArchives/"))
                        {
                            // Reading archive description.
                            TypeBuildDesc tbd = TypeBuildDesc.formatter.Deserialize(zs) as TypeBuildDesc;
                            // Entries that don't deserialize to a TypeBuildDesc are skipped.
                            if (tbd != null)
                            {
                                string Name = tbd.Name;
                                // Stored under a corrected name, but the key stays the file's name
                                // so later lookups by the file's definition name still match. A
                                // repeated name makes Dictionary.Add throw, which the general
                                // catch handles.
                                ArchiveDefinition arch = ArchiveDefinition.SaveToDBCorrectName(session, tbd);
                                if (arch != null)
                                    ArchDict.Add(Name, arch);
                            }
                        }
                    }
                } while (ze != null);

                // Closing the stream ends the first pass.
                zs.Close();
                import.archDict = ArchDict;
                // Stores the tree list's hierarchy: objects, then their identifies, then their
                // records.
                if (OList != null)
                {
                    int maxId = 0;
                    Dictionary<int, int> RecIDs = new Dictionary<int, int>();
                    // User notebook values replace the object of every tree entry and the name of
                    // every record.
                    bool userObjekt = notebook != null && !string.IsNullOrEmpty(notebook.objekt);
                    bool userMeasName = notebook != null && !string.IsNullOrEmpty(notebook.measName);

                    OList.ApplyArchiveDefinitions(ArchDict);
                    foreach (var it in OList.Objekts)
                    {
                        if (userObjekt)
                            it.Objekt = new SmpObjectDB(session, notebook.objekt);
                        // The stored object replaces the in-memory one so identifies link to the
                        // DB instance.
                        it.Objekt = EnvisFacade.Instance.AddObject(it.Objekt);
                        foreach (var it2 in it.Idents)
                        {
                            it2.Identify.objekt = it.Objekt;
                            it2.Identify = EnvisFacade.Instance.AddIdentify(it2.Identify);
                            // An identify that was not stored gets none of its records stored.
                            if (it2.Identify != null)
                            {
                                foreach (var it3 in it2.Records)
                                {
                                    it3.Record.identifyDB = it2.Identify;
                                    if (userMeasName)
                                        it3.Record.measName = notebook.measName;
                                    else
                                        maxId = it3.Record.Id;
                                    it3.Record = EnvisFacade.Instance.AddMeasName(it3.Record);
                                    if (!userMeasName)
                                        if (!RecIDs.ContainsKey(maxId))
                                            RecIDs.Add(maxId, it3.Record.Id);
                                }
                            }
                        }
                    }
                    import.RecIDs = RecIDs;
                }

                // Becomes true when there are user groups or non-empty bin packs, and then the uni
                // worker path is taken.
                bool WithProgressBar = false;
                UniDataStoreFile uds = new UniDataStoreFile(fileName);
                // Group version -1 means the file has no groups; any version above 1 shows a
                // warning and Import returns false whichever button is pressed.
                if (UG)
                {
                    int DBGVer = uds.GetGroupsVersion();
                    if (DBGVer == -1)
                        UG = false;
                    if (DBGVer > 1)
                    {
                        var Result = AdvancedMessageBox.Show(global::Resources.GlobalTR.FileIsNewerThanSoftwarePleaseUpdateSoftware,
                                                             global::Resources.GlobalTR.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        if (Result == DialogResult.OK)
                        {
                            UG = false;
                        }
                        return false;
                    }
                    // Files with groups always go through the uni worker, which imports the
                    // groups.
                    WithProgressBar = true;
                }
                import.UG = UG;

                // Read meas names.
                var measList = uds.OList.GetRecord((SmpObjectDB)null);
                List<UniArchiveBinPack> binPackList = new List<UniArchiveBinPack>();
                foreach (var meas in measList)
                {
                    // Virtual archives are read before the record is saved, so they can be copied
                    // onto the stored record.
                    var virtArchives = uds.GetVirtualArchives(meas, session);
                    var m = SaveRec(meas, import.UserNotebook, session);

                    // Copy virtual archive.
                    foreach (var va in virtArchives)
                    {
                        // The copy is keyed to the stored record but keeps the file's archive ID.
                        VirtualArch nva = new VirtualArch(session) { key = new VirtualArchKey() { measName = m, ArchID = va.key.ArchID } };

                        if (va.ArchDef == null)
                            nva.ArchDef = null;
                        else
                        {
                            // The type description comes from TypeXML when it was not already
                            // deserialized.
                            va.ArchDef.tbd = va.ArchDef.tbd == null ? UniTypeDescription.Deserialize(va.ArchDef.TypeXML) : va.ArchDef.tbd;
                            nva.ArchDef = ds.DataStore.SaveArchiveDef(new UniArchiveDefinition(va.ArchDef.tbd, session));
                        }

                        nva.UsedRecs = new List<RecArch>();
                        foreach (var ur in va.UsedRecs)
                        {
                            // Each record a virtual archive uses is stored too, keeping its
                            // archive number.
                            nva.UsedRecs.Add(new RecArch(SaveRec(ur.Rec, import.UserNotebook, session), ur.Arch));
                        }

                        ds.DataStore.SaveVirtualArchive(nva);
                    }

                    // Read binary data.
                    if (meas.identifyDB.PropsTypeDB != EPropsType.Virtual)
                    {
                        // Archive IDs 0 to 19 are scanned for bin packs.
                        for (byte i = 0; i < 20; i++)
                        {
                            IList<UniArchiveBinPack> packs = uds.GetBinPacks(meas, i, null, session);
                            if (packs != null && packs.Count != 0)
                            {
                                binPackList.AddRange(packs);
                                foreach (var bpack in packs)
                                {
                                    records += bpack.Count;
                                    // A single non-empty pack is enough to take the uni path.
                                    if (bpack.Count > 0)
                                        WithProgressBar = true;
                                }
                            }
                        }
                    }
                }

                import.dps = new DownloadProgressSummary(records, null);

                // On the uni path the worker gets its arguments in a fixed order (data store, file
                // store, bin packs, import, record list), and bw_DoWorkUNI reads them by these
                // indexes.
                if (WithProgressBar)
                {
                    import.formProgress = new FormProgress(global::Resources.GlobalTR.Import, bw_DoWorkUNI);
                    import.formProgress.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                    import.formProgress.AutoClose = false;
                    import.formProgress.additionalInfo = " (" + Path.GetFileName(fileName) + ")";

                    // Run process in background.
                    import.formProgress.bw.RunWorkerAsync(new object[] { ds.DataStore, uds, binPackList, import, measList });

                    import.formProgress.Show();
                    import.formProgress.Refresh();

                    // Returns at once; the import goes on in the worker, and bw_DoWorkUNI later
                    // hands over to bw_DoWork through ReadNextEntry.
                    return true;
                }

                // The file store is not needed when there is no uni data.
                uds.Finish();
            
                // OLD Version.
                import.formProgress = new FormProgress(global::Resources.GlobalTR.Import, bw_DoWork);
                import.formProgress.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                import.formProgress.AutoClose = false;
                
                // A fresh stream for the second pass, because the first one was closed.
                zs = new ZipInputStream(new FileStream(fileName, FileMode.Open, FileAccess.Read));
                zs.Password = null;
                import.Stream = zs;
                // Read first entry.
                return ReadNextEntry(import);
            }
            catch (UnauthorizedAccessException ex)
            {
                // Access and IO errors only show their message; the import is not closed here.
                log.Error(ex);
                AdvancedMessageBox.Show(ex.Message, global::Resources.GlobalTR.Error, MessageBoxButtons.OK,
                                                 MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            catch (IOException ex)
            {
                log.Error(ex);
                AdvancedMessageBox.Show(ex.Message, global::Resources.GlobalTR.Error, MessageBoxButtons.OK,
                                         MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            catch (SqlExecutionErrorException sex)
            {
                   // The inner SqlException message is logged when present; any other cause is
                   // logged with the whole exception.
                   if (sex.InnerException is SqlException)
                       log.Debug(string.Format("Error in SQL - {0}", sex.InnerException.Message));
                    else
                        log.Debug("Unexpected SQL exception", sex);
    
                Debug.WriteLine(sex.ToString());
                AdvancedMessageBox.Show(global::Resources.GlobalTR.AnSQLErrorOccurredWhileImportingData,
                                         global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning,
                                         MessageBoxDefaultButton.Button1);
                // SQL and unexpected errors close the import before returning.
                if (import != null)
                    import.Close();
            }
            catch (Exception ex)
            {
                log.Fatal("Unexpected exception.", ex);
                Debug.WriteLine(ex.ToString());
                AdvancedMessageBox.Show(global::Resources.GlobalTR.AnErrorOccurredWhileImportingDataFileMayBeCorrupted,
                                         global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error,
                                         MessageBoxDefaultButton.Button1);
                if (import != null)
                    import.Close();
            }
            // Reached only through one of the catch blocks or the early return above.
            return false;
        }

        /// <summary>
        /// Moves to the next .arch entry with a readable head and starts the worker on it. Import
        /// calls it first and bw_RunWorkerCompleted calls it after each entry. When no entry is
        /// left it closes the import, frees the session, reports any failure and closes the form.
        /// </summary>
        private static bool ReadNextEntry(ImportBin import)
        {
            try
            {
                ZipEntry ze;
                ZipInputStream zs = import.Stream as ZipInputStream;
                do
                {
                    // Continues from wherever the stream stopped after the previous entry.
                    ze = zs.GetNextEntry();
                    // End of zip: the session is freed before the final message, and nothing uses
                    // it after this point.
                    if (ze == null)
                    {
                        import.Close();
                        // Free memory.
                        import.Session.Disconnect();
                        import.Session.DropIdentityMap();
                        import.Session.Dispose();
                        import.Session = null;

                        // A failure flagged by a worker is shown with its message, and the result
                        // is false.
                        if (import.Fail)
                        {
                            AdvancedMessageBox.Show(import.formProgress, global::Resources.GlobalTR.WhenImportingAnErrorOccurred + "\r\n\r\n" + import.FailMessage, 
                                                    global::Resources.GlobalTR.Error,
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error,
                                                    MessageBoxDefaultButton.Button1);
                            import.formProgress.DoClosing(true);
                            return false;
                        }

                        import.formProgress.DoClosing(true);
                        return true;
                    }
                } while (ze.Name.StartsWith("UNI/") || !ze.Name.EndsWith(".arch") || !import.ReadHead(import.Stream));
                // Points the identify's definition at the stored one with the same file name; it
                // becomes null when that name was not stored in the first pass.
                if (import.archDict != null && import.archDict.Count > 0 &&
                    import.Ident.ArchiveDef != null)
                {
                    ArchiveDefinition arch;
                    import.Ident.ArchiveDef = import.archDict.TryGetValue(import.Ident.ArchiveDef.Name, out arch) ? arch : null;
                }

                import.formProgress.additionalInfo = " (" + import.Archive.Name + ", " +
                                                     Path.GetFileName(import.FileName) + ")";
                import.ReadConfigs();
                import.ReloadAndSave();
                import.Archive = new ArchDescriptionDB(import.Archive.ArchNum, import.MeasNameSAVED.identifyDB);
                // Run process in background.
                import.formProgress.bw.RunWorkerAsync(import);

                import.formProgress.Show();
                import.formProgress.Refresh();
                return true;
            }
            catch (DevExpress.Xpo.DB.Exceptions.SqlExecutionErrorException sex)
            {
                // Same SQL handling as in Import.
                if (sex.InnerException is SqlException)
                    log.Debug(string.Format("Error in SQL - {0}", sex.InnerException.Message));
                else
                    log.Debug("Unexpected SQL exception", sex);

                Debug.WriteLine(sex.ToString());
                AdvancedMessageBox.Show(global::Resources.GlobalTR.AnSQLErrorOccurredWhileImportingData,
                                         global::Resources.GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning,
                                         MessageBoxDefaultButton.Button1);
                if (import != null)
                    import.Close();
            }
            catch (Exception ex)
            {
                log.Fatal("Unexpected exception.", ex);
                Debug.WriteLine(ex.ToString());
                AdvancedMessageBox.Show(global::Resources.GlobalTR.AnErrorOccurredWhileImportingDataFileMayBeCorrupted,
                                         global::Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error,
                                         MessageBoxDefaultButton.Button1);
                if (import != null)
                    import.Close();
            }
            
            return false;
        }

        /// <summary>
        /// Chains the per-entry workers. An ImportBin result starts the next entry. A Session
        /// result, set by bw_DoWork on cancel, is freed and the chain ends. A null result, as when
        /// group import fails in bw_DoWorkUNI, also ends the chain.
        /// </summary>
        private static void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result is ImportBin)
            {
                ReadNextEntry(e.Result as ImportBin);
            }
            else if (e.Result is Session)
            {
                Session s = e.Result as Session;
                s.Disconnect();
                s.DropIdentityMap();
                s.Dispose();
            }
        }

        /// <summary>
        /// Worker body for one .arch entry: reads all records through ReadAndSaveRecord and updates
        /// the shared progress summary.
        /// </summary>
        private static void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = sender as BackgroundWorker;
            ImportBin import = e.Argument as ImportBin;
            // Result defaults to the import so that the next entry follows even after an
            // exception.
            e.Result = e.Argument;
            try
            {
                DownloadProgressSummary status = import.dps;

                // An empty entry with a zero total reports a one-step summary that is already
                // complete, so the progress form still reaches its end.
                if (import.Record == null) // It means there is no records in the file.
                {
                    // Empty data.
                    if (status != null && status.OperationCount == 0)
                    {
                        DownloadProgressSummary empty = new DownloadProgressSummary(1, null);
                        empty.OperationsCompleted++;
                        bw.ReportProgress(0, empty);
                    }
                    return;
                }
                
                bw.ReportProgress(0, status);

                import.EInterval = null;
                Type type = import.Archive.archType;
                // Only main archives with a known date range get empty intervals; the packs then
                // use them.
                if (type.IsSubclassOf(typeof(SmpSimonMainDBBase)) && import.Range != null)
                    import.EInterval = ServiceBll.getEmptyIntervals(import.Session, type, import.MeasNameSAVED, import.Range.DateMin, import.Range.DateMax);

                bool AlreadyAtDB;
                for (int i = 0; i < import.Records; i++)
                {
                    // True at i = 19999, 39999 and so on, so every 20000 records the identity map
                    // is dropped and references are rebound to keep the session small.
                    if (i % 20000 == 19999)
                    {
                        import.ReloadAndSave();
                    }
                    // On cancel, Result becomes the session, so the completion handler frees it
                    // instead of reading the next entry.
                    if (bw.CancellationPending)
                    {
                        e.Result = import.Session;
                        import.Close();
                        break;
                    }
                    // Incremented before the record, so failures are recorded at their 1-based
                    // position.
                    status.OperationsCompleted++;
                    if (!import.ReadAndSaveRecord(out AlreadyAtDB))
                    {
                        // A failed record that is already stored counts as a bad structure; any
                        // other failure counts as a store error.
                        if (AlreadyAtDB)
                            status.AddBadStructure((uint)status.OperationsCompleted);
                        else
                            status.AddStoreError((uint)status.OperationsCompleted);
                    }
                    // Progress is reported every 50 records.
                    if (status.OperationsCompleted % 50 == 0)
                    {
                        bw.ReportProgress(0, status);
                    }
                }

                bw.ReportProgress(0, status);
            }
            catch (Exception ex)
            {
                import.Fail = true;
                import.FailMessage = ex.Message;
                // Result is still the import, so ReadNextEntry goes on and reports FailMessage
                // when the zip ends.
                log.Fatal("Unexpected exception.", ex);
            }

            // Flushes the pack and combiners after normal end, cancel or exception.
            if (import != null)
                import.Finish();
        }

        /// <summary>
        /// Clones a file record into session s, applies non-empty user notebook values, and stores
        /// it with its parents; the returned record is the stored one.
        /// </summary>
        private static SmpMeasNameDB SaveRec(SmpMeasNameDB rec, SmpNotebook notebook, Session s)
        {
            SmpMeasNameDB nrec = rec.Clone(s, true);
            if (notebook != null)
            {
                if (!string.IsNullOrEmpty(notebook.measName))
                    nrec.measName = notebook.measName;
                if (!string.IsNullOrEmpty(notebook.objekt))
                    nrec.identifyDB.objekt = new SmpObjectDB(s, notebook.objekt);
            }
            return EnvisFacade.GetMRetisBll.AddRecordAndParents(nrec);
        }

        /// <summary>
        /// Imports the file's user groups into the data store, with messages shown on the progress
        /// form. It returns true when there are no subgroups; false stops bw_DoWorkUNI before any
        /// data is read.
        /// </summary>
        private static bool ImportUG(UniDataStore ds, UniDataStoreFile uds, ImportBin import)
        {
            UniDataStore.InfoFilter filter = new UniDataStore.InfoFilter { IDisGroup = false, infoType = UniDataStore.ArchiveInfoType.Group };
            // Called before GetGroupInfos, keeping the order these store calls run in.
            uds.GetUsersCount();

            UniDataStore.GroupInfo rg;
            List<UniDataStore.User> Users;
            // Guid.Empty with IDisGroup false asks for group info not tied to a specific group ID.
            rg = uds.GetGroupInfos(Guid.Empty, filter, import.Session, out Users);
            // Subgroups are imported only when there is at least one.
            if ((rg?.Subgroups != null) && (rg != null) && (rg.Subgroups.Count > 0))
                return ds.Import(rg.Subgroups, new MessagesImport(import.formProgress), uds, null, import.Session);
            return true;
        }

        /// <summary>
        /// Worker body for uni data: groups, then configs, statuses and comments per record, then
        /// bin pack rows. At the end it reopens the zip and switches the worker to bw_DoWork for
        /// the .arch entries.
        /// </summary>
        private static void bw_DoWorkUNI(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = sender as BackgroundWorker;
            UniAppender ua = null;
            UniDataStoreFile uds = null;
            ImportBin import = null;
            Stream str = null;
            try
            {
                object[] arg = (e.Argument as object[]);
                import = arg[3] as ImportBin;
                UniDataStore ds = arg[0] as UniDataStore;
                uds = arg[1] as UniDataStoreFile;
                List<UniArchiveBinPack> binPackList = arg[2] as List<UniArchiveBinPack>;

                Session s = import.Session;

                // Cleared first so groups are imported only once.
                if (import.UG)
                {
                    import.UG = false;
                    if (!ImportUG(ds, uds, import))
                        return;
                }

                // Set only after groups succeed; an early return leaves Result null, and the chain
                // ends.
                e.Result = import;

                DownloadProgressSummary status = import.dps;

                // These hold the target of the current appender; a pack that differs in any of
                // them needs a new appender.
                SmpMeasNameDB lastMeasName = null;
                UniArchiveDefinition lastArch = null;
                byte lastArchID = 0;
                uint lastPeriod = 0;

                // The record list is used only when argument 4 is an SmpMeasNameDB array.
                SmpMeasNameDB[] mns = arg[4] as SmpMeasNameDB[];
                if (mns != null)
                {
                    // Import configs and comments.
                    Dictionary<SmpMeasNameDB, SmpMeasNameDB> FileToDBRec = new Dictionary<SmpMeasNameDB, SmpMeasNameDB>();
                    Dictionary<int, int> FileToDBRecId = new Dictionary<int, int>();

                    // Each file record is stored, and both maps pair the file record with its
                    // stored one; configs and statuses are cloned into s and keyed to the stored
                    // record.
                    foreach (var rec in mns)
                    {
                        SmpMeasNameDB m = SaveRec(rec, import.UserNotebook, s);
                        FileToDBRec.Add(rec, m);
                        FileToDBRecId.Add(rec.Id, m.Id);
                        // Read configs.
                        var confs = uds.GetConfs(rec, null);
                        foreach (var conf in confs)
                        {
                            UniConfig nconf = conf.Clone(s);
                            nconf.key.measName = m;
                            ds.SaveConf(nconf);
                        }
                        // Read status.
                        var sts = uds.GetStatus(rec, 0, true);
                        foreach (var st in sts)
                        {
                            UniStatus nst = (UniStatus)st.Clone(s);
                            nst.key.measName = m;
                            ds.SaveStatus(nst);
                        }
                    }

                    // Runs after all records are mapped, because graph tickets can refer to any
                    // record through FileToDBRecId.
                    ImportComments(FileToDBRec, FileToDBRecId, ds, uds);
                }

                // Packs are processed in list order; cancel stops before the next pack.
                foreach (UniArchiveBinPack bpack in binPackList)
                {
                    if (bw.CancellationPending)
                        break;

                    // Config changed?
                    if (lastMeasName != bpack.key.measName || lastArch != bpack.ArchDef ||
                                    lastArchID != bpack.key.ArchID || lastPeriod != bpack.Period)
                    {
                        // The previous appender is finished before a new one replaces it. For
                        // example, consecutive packs for the same record, archive ID 3 and period
                        // 600 share one appender.
                        if (ua != null)
                            ua.Finish(true);
                        // The file's definition object is kept for the reference comparison,
                        // before bpack.ArchDef is replaced with the stored one.
                        lastArch = bpack.ArchDef;
                        UniTypeDescription ar = bpack.ArchDef.tbd == null ? UniTypeDescription.Deserialize(bpack.ArchDef.TypeXML) : bpack.ArchDef.tbd;
                        bpack.ArchDef = ds.SaveArchiveDef(new UniArchiveDefinition(ar, s));
                        ua = new UniAppender(SaveRec(bpack.key.measName, import.UserNotebook, s), bpack.ArchDef, bpack.key.ArchID, bpack.Period, ds, s, 0);
                        // The type description is cached on the file's definition so later packs
                        // using it skip deserialization.
                        lastArch.tbd = bpack.ArchDef.tbd;
                        lastMeasName = bpack.key.measName;
                        lastArchID = bpack.key.ArchID;
                        lastPeriod = bpack.Period;
                    }

                    // Read parts!!
                    str = uds.GetStreamToRead(bpack, s);
                    // Each pack reads its rows from its own stream.
                    bpack.PrepareBA(str);

                    bool AlreadyAtDB;
                    while (bpack.ReadRowBA() != null)
                    {
                        // Cancel leaves the row loop; the outer loop then stops at its own check.
                        if (bw.CancellationPending)
                        {
                            break;
                        }

                        // AlreadyAtDB is not used here; progress is reported every 20000 rows.
                        ua.AddRow(bpack.BA, out AlreadyAtDB);
                        if (++status.OperationsCompleted % 20000 == 0)
                        {
                            bw.ReportProgress(0, status);
                        }
                    }
                    // The file name is taken before the stream is closed; that file is then
                    // deleted, and deletion errors are ignored.
                    string fileForClose = null;
                    if (bpack.stream is FileStream)
                        fileForClose = ((FileStream)bpack.stream).Name;
                    bpack.CloseStream();
                    str = null;
                        if (fileForClose != null)
                            try { File.Delete(fileForClose); }
                                catch { }

                }

                bw.ReportProgress(0, status);
            }
            catch (Exception ex)
            {
                // The failure is kept for ReadNextEntry to report, and any open pack stream is
                // disposed.
                log.Fatal("Unexpected exception.", ex);
                if (import != null)
                {
                    import.Fail = true;
                    import.FailMessage = ex.Message;
                }
                if (str != null)
                    str.Dispose();
            }
            finally
            {
                // The last appender is always finished; if that throws, the first failure message
                // is kept and it is finished again with false.
                try
                {
                    if (ua != null)
                        ua.Finish(true);
                }
                catch (Exception ex)
                {
                    if (import != null && !import.Fail)
                    {
                        import.Fail = true;
                        import.FailMessage = ex.Message;
                    }
                    log.Error(ex);
                    ua.Finish(false);
                }
                // The file store is closed on every path.
                if (uds != null)
                    uds.Close();
            }

            // Read end.
            ZipInputStream zs = new ZipInputStream(new FileStream(import.FileName, FileMode.Open, FileAccess.Read));
            zs.Password = null;
            import.Stream = zs;
            // The next RunWorkerAsync, from ReadNextEntry, then runs bw_DoWork on the same worker.
            bw.DoWork -= bw_DoWorkUNI;
            bw.DoWork += bw_DoWork;
        }

        /// <summary>
        /// Imports the comments and graphs of every file record onto the stored record paired with
        /// it.
        /// </summary>
        private static void ImportComments(Dictionary<SmpMeasNameDB, SmpMeasNameDB> FileToDBRec, Dictionary<int, int> FileToDBRecId, UniDataStore ds, UniDataStoreFile uds)
        {
            foreach (var it in FileToDBRec)
            {
                ImportComments(it.Key, it.Value, ds, uds, FileToDBRecId);
            }
        }

        /// <summary>
        /// For each archive of the file record's identify, reads comment and then graph tickets
        /// from the file and imports them onto the stored record. Errors are logged and only end
        /// this record's import.
        /// </summary>
        private static void ImportComments(SmpMeasNameDB recFile, SmpMeasNameDB recDS, UniDataStore ds, UniDataStoreFile uds, Dictionary<int, int> FileToDBRecId)
        {
            try
            {
                var rec = new List<SmpMeasNameDB>();
                rec.Add(recFile);

                // Archives are listed from the file record's identify, because that is where the
                // tickets are read from.
                ArchDescriptionDB[] archs = ArchDescriptionDB.GetArchiveList(recFile.identifyDB);
                // Read comments and graphs.

                foreach (var it2 in archs)
                {
                    List<Ticket> result;
                    byte archNum = it2.ArchNum;

                    // Tickets are read for a list holding only the file record.
                    result = uds.GetTickets(Session.DefaultSession, rec, (int)archNum, (int)Graph_OR_Comment.Comment, null, TicketsOrderE.Default, TicketStatus.All, null, false, 0, TicketsOrderE.Default, true);
                    if (result != null && result.Count > 0)
                    {
                        // The flag passed to ImportTicket is whether the stored record already has
                        // tickets of this kind in this archive.
                        int existingCount = ds.GetTicketCount(recDS, archNum, (int)Graph_OR_Comment.Comment);
                        if (result != null)
                            foreach (var it3 in result)
                                {
                                    it3.Record = recDS;
                                    ds.ImportTicket(it3, ((PersistentBase)recDS).Session, existingCount > 0);
                                }
                    }

                    result = uds.GetTickets(Session.DefaultSession, rec, (int)archNum, (int)Graph_OR_Comment.Graph, null, TicketsOrderE.Default, TicketStatus.All, null, false, 0, TicketsOrderE.Default, true);
                    if (result != null && result.Count > 0)
                    {
                        int existingCount = ds.GetTicketCount(recDS, archNum, (int)Graph_OR_Comment.Graph);
                        if (result != null)
                            foreach (var it3 in result)
                            {
                                it3.Record = recDS;
                                // Record Ids inside a graph are mapped from file Ids to DB Ids
                                // before the graph is stored.
                                GrafN.ChangeRecordIds(it3.Graph, FileToDBRecId);
                                ds.ImportTicket(it3, ((PersistentBase)recDS).Session, existingCount > 0);
                            }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// True when a ticket has the same creation time, edit time and title.
        /// </summary>
        static bool ExistTicket(List<Ticket> tickets, DateTime createTime, DateTime editTime, string Title)
        {
            foreach (var it in tickets)
                if ((it.Time == createTime) && (it.EditTime == editTime) && (it.Title == Title))
                    return true;
            return false;
        }

        /// <summary>
        /// Like the overload above, but matches only the edit time and the title.
        /// </summary>
        static bool ExistTicket(List<Ticket> tickets, DateTime editTime, string Title)
        {
            foreach (var it in tickets)
                if ((it.EditTime == editTime) && (it.Title == Title))
                    return true;
            return false;
        }
                
        /// <summary>
        ///  Free memory.
        /// </summary>
        /// <returns>True if success.</returns>
        private bool Finish()
        {
            // The pack is saved and dropped, so the next entry starts a new one.
            if (pack != null)
            {
                pack.Save();
                pack = null;
            }
            if (PQOscilogramCombiner != null)
            {
                // Add(null) returns any oscillogram still held; if there is one, its store result
                // is returned at once.
                var pq = PQOscilogramCombiner.Add(null);
                if (pq != null)
                {
                    return EnvisFacade.GetMRetisBll.AddXPliteObject(pq);
                }
            }
            if (PQTrendCombiner != null)
            {
                // Add(null) returns any trend row still held, which is then stored.
                var pq = PQTrendCombiner.Add(null);
                if (pq != null)
                {
                    return EnvisFacade.GetMRetisBll.AddXPliteObject(pq);
                }
            }

            // True when there was nothing left to store, or only the pack.
            return true;
        }

        /// <summary>
        /// Created clone of ImportBin.
        /// </summary>
        /// <returns>ImportBin that is independent of current.</returns>
        public ImportBin Clone()
        {
            // MemberwiseClone is shallow: the copy shares the session, pack, combiners, form and
            // dictionaries with this instance.
            return this.MemberwiseClone() as ImportBin;
        }
    }
}
