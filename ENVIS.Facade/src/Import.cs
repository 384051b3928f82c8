/*
 * Imports measurement archives into the database, either from a single archive file or from a zip
 * whose entries each hold one archive. Each archive has a header: a length-prefixed marker string,
 * an archive type byte, notebook and identify blocks, and six configuration blocks. Fixed-length
 * records follow the header. The header is parsed on the calling thread. The records are then read
 * and stored by bw_DoWork on the BackgroundWorker of a non-modal FormProgress. For zip files, each
 * entry's RunWorkerCompleted starts the next entry, so entries are imported one after another, and
 * the bw field always points at the current worker.
 */
using System;
using ENVIS.Model;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using Resources;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using QUADETOR.GUILib;
using QUADETOR.Types;
using DevExpress.Xpo;
using ENVIS.Business;
using log4net;

namespace ENVIS.Facade
{
    public class Import
    {
        /// <summary>
        /// One logger shared by every Import instance; errors on both the UI and the worker thread
        /// go here.
        /// </summary>
        public static readonly ILog Log = LogManager.GetLogger(typeof(Import));

        /// <summary>
        /// Carries the parsed header and the open source from the calling thread to bw_DoWork. The
        /// first constructor sets br for plain files and leaves zIS null. The second passes a null
        /// br and sets zIS, so bw_DoWork can tell the two sources apart.
        /// </summary>
        private class WorkItem
        {
            public ZipInputStream zIS;
            public SmpConfigsDB configs;
            public SmpNotebook notebook;
            public SmpIdentify ident;
            public BinaryReader br;
            public byte archType;
            public Session s;
            /// <summary>
            /// True when the caller supplied a notebook; it is kept so every later zip entry makes
            /// the same choice instead of using the notebook read from the previous entry.
            /// </summary>
            public bool useUserNotebook;
            public string fileName;

            public WorkItem(SmpIdentify ident, SmpConfigsDB configs, SmpNotebook notebook, byte archType, BinaryReader br, Session s)
            {
                this.notebook = notebook;
                this.ident = ident;
                this.configs = configs;
                this.br = br;
                this.archType = archType;
                this.s = s;
            }

            public WorkItem(SmpIdentify ident, SmpConfigsDB configs, SmpNotebook notebook, byte archType, ZipInputStream zIS, Session s, string fileName, bool useUserNotebook)
                : this(ident, configs, notebook, archType, null, s)
            {
                this.zIS = zIS;
                this.fileName = fileName;
                this.useUserNotebook = useUserNotebook;
            }
        }

        /// <summary>
        /// bw_DoWork calls ReportProgress and reads CancellationPending through this field, so it
        /// must be assigned before RunWorkerAsync; readNextEntry reassigns it for each zip entry.
        /// </summary>
        BackgroundWorker bw;
        /// <summary>
        /// Set to false only when the constructor catches an exception. It stays true when the
        /// header does not match, when the type byte is rejected, and for any failure inside the
        /// worker.
        /// </summary>
        public bool ok = true;

        /// <summary>
        /// Returns as soon as the first worker is started, before any record is stored; ownership
        /// of the opened stream passes to the worker or to the zip entry chain.
        /// </summary>
        public Import(string fileName, SmpNotebook notebook)
        {
            Stream fs = null;
            try
            {
                // On success this stream is not closed here: bw_DoWork's finally closes it for
                // plain files, and readNextEntry closes it after the last zip entry.
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                //Spracuj podla pripony subora. Odoslame dalej.
                if (Path.GetExtension(fileName).ToLower() == ".zip")
                {
                    ZipInputStream zipStream = new ZipInputStream(fs);
                    // The flag is computed once from the caller's argument, because the notebook
                    // variable is replaced per entry when no notebook was supplied.
                    readNextEntry(zipStream, notebook, fileName, notebook != null);
                }
                else
                {
                    BinaryReader br = null;
                    br = new BinaryReader(fs);
                    const string expectedPassword = "SMPArchive";
                    // BinaryReader.ReadString reads a length-prefixed string; on a mismatch
                    // nothing is imported and ok stays true.
                    if (br.ReadString() == expectedPassword)
                    {
                        Session ss = new Session();
                        byte archType = br.ReadByte();
                        // archType indexes SmpArchiveBase.archiveNames and selects the record
                        // length, so values above 9 end the import with the stream closed.
                        if (archType > 9)
                        {
                            fs.Close();
                            return;
                        }
                        // The notebook block is always read so the stream advances past it, even
                        // when the caller's notebook is used.
                        SmpNotebook notebookTmp = new SmpNotebook(new ByteArray(br.ReadBytes((int)SmpNotebook.GetLength())));
                        if (notebook == null)
                        {
                            notebook = notebookTmp;
                        }
                        SmpIdentifyDB ident = new SmpIdentifyDB(new ByteArray(br.ReadBytes((int)SmpIdentify.GetLength())), ss);
                        // Stores the object, identify and measurement name before the worker
                        // starts; the worker stores them again at record 0 and uses that result.
                        SaveMeasName(notebook, ident, ss);
                        SmpConfigsDB configs = readAndSave_Configs(br, ss);
                        // The progress form runs bw_DoWork; its title shows the archive type name
                        // and the file name.
                        FormProgress fp = new FormProgress(GlobalTR.Import, new DoWorkEventHandler(bw_DoWork), " (" + SmpArchiveBase.archiveNames[archType] + ", " + Path.GetFileName(fileName) + ")");
                        bw = fp.bw;
                        // No RunWorkerCompleted handler is attached here, because a plain file
                        // holds a single archive.
                        bw.RunWorkerAsync(new WorkItem(ident, configs, notebook, archType, br, ss));
                        fp.Show();
                        fp.Refresh();
                    }
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                Log.Error(ex);
                AdvancedMessageBox.Show(ex.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                // Closing is skipped when the stream is no longer readable, which is the case once
                // it has already been closed.
                if (fs != null)
                {
                    if (fs.CanRead)
                        fs.Close();
                }
                ok = false;
            }
            catch (IOException ex)
            {
                Log.Error(ex);
                AdvancedMessageBox.Show(ex.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                if (fs != null)
                {
                    if (fs.CanRead)
                        fs.Close();
                }
                ok = false;
            }
            catch (Exception ex)
            {
                Log.Fatal("Unexpected exception.", ex);
                if (fs != null)
                {
                    if (fs.CanRead)
                        fs.Close();
                }
                ok = false;
            }
        }

        /// <summary>
        /// Returns null when one Read call yields fewer bytes than requested. For example, asking
        /// for 100 bytes and getting 60 gives null. bw_DoWork treats that null as the end of the
        /// records.
        /// </summary>
        static byte[] readBytes(ZipInputStream stream, int length)
        {
            byte[] bytes = new byte[length];
            if (stream.Read(bytes, 0, bytes.Length) < bytes.Length)
                return null;
            return bytes;
        }

        /// <summary>
        /// Reads one length byte and then that many bytes as chars. For short ASCII text this
        /// matches what BinaryReader.ReadString reads. At end of stream ReadByte gives -1, so the
        /// loop does not run and "" is returned.
        /// </summary>
        static string readString(ZipInputStream stream)
        {
            string s = "";
            int length = stream.ReadByte();
            for (int i = 0; i < length; i++)
            {
                s += (char)stream.ReadByte();
            }
            return s;
        }

        /// <summary>
        /// Processes one zip entry per call. When no entry is left, it closes the stream and ends
        /// the chain. An entry whose marker does not match returns without starting a worker, so
        /// later entries are not imported.
        /// </summary>
        void readNextEntry(ZipInputStream zipStream, SmpNotebook notebook, string fileName, bool useUserNotebook)
        {
            try
            {
                if (zipStream == null)
                    return;
                // GetNextEntry positions the stream at the start of this entry's data, so the
                // reads below stay within the entry.
                ZipEntry zipEntry = zipStream.GetNextEntry();
                if (zipEntry == null)
                {
                    if (zipStream.CanRead)
                        zipStream.Close();
                    return;
                }

                const string expectedPassword = "SMPArchive";
                if (readString(zipStream) == expectedPassword)
                {
                    Session ss = new Session();
                    byte archType = (byte)zipStream.ReadByte();
                    if (archType > 9)
                    {
                        zipStream.Close();
                        return;
                    }
                    SmpNotebook notebookTmp = new SmpNotebook(new ByteArray(readBytes(zipStream, (int)SmpNotebook.GetLength())));
                    if (!useUserNotebook)
                    {
                        notebook = notebookTmp;
                    }
                    SmpIdentifyDB ident = new SmpIdentifyDB(new ByteArray(readBytes(zipStream, (int)SmpIdentify.GetLength())), ss);
                    SaveMeasName(notebook, ident, ss);
                    SmpConfigsDB configs = readAndSave_Configs(zipStream, ss);
                    // The title joins the zip file name and the entry name with a backslash.
                    FormProgress fp = new FormProgress(GlobalTR.Import, new DoWorkEventHandler(bw_DoWork), " (" + SmpArchiveBase.archiveNames[archType] + ", " + Path.GetFileName(fileName) + "\\" + zipEntry.Name + ")");
                    bw = fp.bw;
                    // Continues with the next entry once this worker finishes.
                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                    bw.RunWorkerAsync(new WorkItem(ident, configs, notebook, archType, zipStream, ss, fileName, useUserNotebook));
                    fp.Show();
                    fp.Refresh();
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                Log.Error(ex);
                AdvancedMessageBox.Show(ex.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                if (zipStream != null)
                {
                    if (zipStream.CanRead)
                        zipStream.Close();
                }
            }
            catch (IOException ex)
            {
                Log.Error(ex);
                AdvancedMessageBox.Show(ex.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                if (zipStream != null)
                {
                    if (zipStream.CanRead)
                        zipStream.Close();
                }
            }
            catch (Exception ex)
            {
                Log.Fatal("Unexpected exception.", ex);
                if (zipStream != null)
                {
                    if (zipStream.CanRead)
                        zipStream.Close();
                }
            }
        }

        /// <summary>
        /// e.Result is the WorkItem that bw_DoWork copied from its argument, so the chain resumes
        /// on the same zip stream; after a cancel no further entry is read.
        /// </summary>
        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled && e.Result is WorkItem wi)
            {
                readNextEntry(wi.zIS, wi.notebook, wi.fileName, wi.useUserNotebook);
            }
        }

        /// <summary>
        /// Zip counterpart of the BinaryReader overload, reading the six blocks in the same order;
        /// a short read gives readBytes' null.
        /// </summary>
        SmpConfigsDB readAndSave_Configs(ZipInputStream zs, Session s)
        {
            SmpArcConfigDB arcConfig = new SmpArcConfigDB(new ByteArray(readBytes(zs, (int)SmpArcConfig.GetLength())), s);
            SmpInstallConfigDB installConfig = new SmpInstallConfigDB(new ByteArray(readBytes(zs, (int)SmpInstallConfig.GetLength())), s);
            SmpConfigDB config = new SmpConfigDB(new ByteArray(readBytes(zs, (int)SmpConfig.GetLength())), s);
            SmpPQSettingsDB pqSetting = new SmpPQSettingsDB(new ByteArray(readBytes(zs, (int)SmpPqSettings.GetLength())), s);
            SmpOutputConfigDB outputConfig = new SmpOutputConfigDB(new ByteArray(readBytes(zs, (int)SmpOutputConfig.GetLength())), s);
            SmpElectricityMeterConfigDB jaltaroTarif = new SmpElectricityMeterConfigDB(new ByteArray(readBytes(zs, (int)SmpElectricityMeterConfig.GetLength())), s);

            // The returned SmpConfigsDB wraps the parsed blocks, not AddConfigs' result; bw_DoWork
            // calls AddConfigs again and stores records against that result.
            EnvisFacade.Instance.AddConfigs(arcConfig, config, installConfig, outputConfig, pqSetting, jaltaroTarif);
            return new SmpConfigsDB(arcConfig, config, installConfig, outputConfig, pqSetting, jaltaroTarif, null, s);
        }

        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkItem wi = e.Argument as WorkItem;
            // Result is set first so bw_RunWorkerCompleted receives the WorkItem even when an
            // exception is caught below.
            e.Result = e.Argument;
            try
            {
                int length = SmpArchiveBase.getArcLength(wi.archType, wi.configs.arcConfig);
                ByteArray quadetorArc = null;
                uint len = 0;
                if (wi.br != null)
                {
                    // Remaining bytes divided by the record length, with integer division dropping
                    // a partial tail. For example, 1000 bytes left and a 96-byte record give 10
                    // records, and the last 40 bytes are ignored.
                    len = (uint)((wi.br.BaseStream.Length - wi.br.BaseStream.Position) / length);
                }
                else
                    if (wi.zIS != null)
                {
                    // Sums the same header blocks readNextEntry consumed, so the rest of the entry
                    // divided by the record length gives the record count.
                    int headLen =
                        SmpArcConfig.GetLength() +
                        SmpInstallConfig.GetLength() +
                        SmpConfig.GetLength() +
                        SmpPqSettings.GetLength() +
                        SmpOutputConfig.GetLength() +
                        SmpElectricityMeterConfig.GetLength() +
                        SmpNotebook.GetLength() +
                        SmpIdentify.GetLength() +
                        11 + // "SMPArchive" with its length byte
                        1 +  // typ archivu
                        0;
                    len = (uint)((wi.zIS.Length - headLen) / length);
                }

                DownloadProgressSummary dps = new DownloadProgressSummary(len);
                bw.ReportProgress(0, dps);

                Session ss = wi.s;
                SmpMeasNameDB identNew = null;
                SmpConfigsDB configs = null;
                for (dps.OperationsCompleted = 0; dps.OperationsCompleted < len; dps.OperationsCompleted++)
                {
                    // Progress is reported once every 50 records to limit UI updates.
                    if (dps.OperationsCompleted % 50 == 0)
                        bw.ReportProgress(0, dps);

                    // Runs at records 0, 20000, 40000 and so on. It drops the session's cached
                    // objects and re-saves the measurement name and configs, which also makes
                    // identNew and configs non-null before the first store.
                    if (dps.OperationsCompleted % 20000 == 0)
                    {
                        ss.DropIdentityMap();
                        GC.Collect();
                        identNew = SaveMeasName(wi.notebook, wi.ident, ss);
                        configs = EnvisFacade.Instance.AddConfigs(
                        wi.configs.arcConfig, wi.configs.config, wi.configs.installConfig, wi.configs.outputConfig, wi.configs.pqSetting, wi.configs.jaltaroTarif);
                    }

                    // Checked before reading, so a cancel stops without consuming the next record.
                    if (bw.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }

                    // Thousands of bytes per second so far. For example, 5000 records of 100 bytes
                    // after 10 s give 50.0.
                    dps.TransferSpeed = (float)Math.Round(dps.OperationsCompleted * length / 1000f / (DateTime.Now - dps.StartTime).TotalSeconds, 1);
                    if (wi.br != null)
                    {
                        quadetorArc = new ByteArray(wi.br.ReadBytes(length));
                    }
                    else
                        if (wi.zIS != null)
                    {
                        quadetorArc = new ByteArray(readBytes(wi.zIS, length));
                    }
                    // A short or missing read ends the loop early, before len records are reached.
                    if (quadetorArc.bytes == null || quadetorArc.bytes.Length < length)
                        break;

                    // A failed store does not stop the import; the record index is kept in the
                    // summary instead.
                    if (!ServiceFacade.instance.storeArchiveToDB(quadetorArc, wi.archType, identNew, configs))
                    {
                        dps.AddStoreError((uint)dps.OperationsCompleted);
                    }
                }
                // A final report so the form shows the count reached, including after an early
                // break.
                bw.ReportProgress(0, dps);
            }
            catch (UnauthorizedAccessException ex)
            {
                Log.Error(ex);
                AdvancedMessageBox.Show(ex.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            catch (IOException ex)
            {
                Log.Error(ex);
                AdvancedMessageBox.Show(ex.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            catch (Exception ex)
            {
                Log.Fatal("Unexpected exception.", ex);
            }
            finally
            {
                // Only the plain-file stream is closed; the zip stream stays open for
                // readNextEntry to read the next entry.
                if (wi.br != null)
                {
                    if (wi.br.BaseStream != null)
                    {
                        if (wi.br.BaseStream.CanRead)
                            wi.br.BaseStream.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the six configuration blocks in file order: archive, install, general, PQ
        /// settings, output, then electricity meter. BinaryReader.ReadBytes returns fewer bytes at
        /// end of stream.
        /// </summary>
        SmpConfigsDB readAndSave_Configs(BinaryReader br, Session s)
        {
            SmpArcConfigDB arcConfig = new SmpArcConfigDB(new ByteArray(br.ReadBytes((int)SmpArcConfig.GetLength())), s);
            SmpInstallConfigDB installConfig = new SmpInstallConfigDB(new ByteArray(br.ReadBytes((int)SmpInstallConfig.GetLength())), s);
            SmpConfigDB config = new SmpConfigDB(new ByteArray(br.ReadBytes((int)SmpConfig.GetLength())), s);
            SmpPQSettingsDB pqSetting = new SmpPQSettingsDB(new ByteArray(br.ReadBytes((int)SmpPqSettings.GetLength())), s);
            SmpOutputConfigDB outputConfig = new SmpOutputConfigDB(new ByteArray(br.ReadBytes((int)SmpOutputConfig.GetLength())), s);
            SmpElectricityMeterConfigDB jaltaroTarif = new SmpElectricityMeterConfigDB(new ByteArray(br.ReadBytes((int)SmpElectricityMeterConfig.GetLength())), s);

            EnvisFacade.Instance.AddConfigs(arcConfig, config, installConfig, outputConfig, pqSetting, jaltaroTarif);
            return new SmpConfigsDB(arcConfig, config, installConfig, outputConfig, pqSetting, jaltaroTarif, null, s);
        }


        /// <summary>
        /// Each Add call's returned DB object becomes the parent of the next: the object, then the
        /// identify linked to it, then the measurement name linked to that identify. bw_DoWork
        /// passes the returned measurement name to storeArchiveToDB.
        /// </summary>
        SmpMeasNameDB SaveMeasName(SmpNotebook notebook, SmpIdentify ident, Session s)
        {
            SmpObjectDB objectDb = EnvisFacade.Instance.AddObject(new SmpObjectDB(notebook.objekt, s));
            SmpIdentifyDB identDB = EnvisFacade.Instance.AddIdentify(new SmpIdentifyDB(ident.toByteArray(), s, objectDb));
            return EnvisFacade.Instance.AddMeasName(new SmpMeasNameDB(notebook.measName, s, identDB));
        }
    }
}
