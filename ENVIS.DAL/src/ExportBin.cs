/*
 * Writes measurement records in the binary archive format that CeaReader reads. The constructor
 * writes a header with a placeholder count and time range, and WriteConfig writes the
 * configuration table. WriteRecord appends records in blocks that share a configuration index and
 * length, and Finish patches the count, time range and last block count back in place, so the
 * stream must be seekable. Reverse-order exports take records newest first; ReverseStream,
 * CloseStreamAndCreateReverseFile and AddToZipFile reread the finished file with CeaReader and
 * copy it from the end into a new ExportBin. MyDataSource hands a stream to the zip library.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using System.IO;
using QUADETOR.Structures;
using QUADETOR.Types;
using ENVIS.Model;
using QUADETOR.Structures.SMP;

namespace ENVIS.DAL {
    public class ExportBin {

        Stream stream;
        internal BinaryWriter bw;
        SmpMeasNameDB measName;
        ArchDescriptionDB archive;
        /// <summary>
        /// Records written so far, patched into the header by Finish.
        /// </summary>
        internal uint records;
        /// <summary>
        /// Records written since the current block header; WriteOldCfgCount stores it in that
        /// header.
        /// </summary>
        int recWithSameCfg;
        /// <summary>
        /// Position of the current block header's count field; 0 means no block has been started.
        /// </summary>
        long cfgFilePosition;
        /// <summary>
        /// When true, records must come newest first and the finished file needs reversing.
        /// </summary>
        bool ReverseOrder;
        bool isV4 = false;

        /// <summary>
        /// Maps each configuration object to its position in the written table.
        /// </summary>
        Hashtable configs = new Hashtable();
        /// <summary>
        /// Configuration index and record length of the current block; a change in either starts a
        /// new block.
        /// </summary>
        int oldCfgIndex = -1;
        int oldArchLength = -1;
        /// <summary>
        /// Earliest and latest record times, written into the header by Finish.
        /// </summary>
        internal DateTime from = DateTime.MaxValue;
        internal DateTime to = DateTime.MinValue;
        /// <summary>
        /// Begin time of the last accepted record, used for the ordering check.
        /// </summary>
        DateTime lastTime = DateTime.MinValue;
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ExportBin));
      
        public ExportBin(Stream stream, SmpMeasNameDB measName, ArchDescriptionDB archive, bool ReverseOrder) {
            this.ReverseOrder = ReverseOrder;
            WriteHead(stream, measName, archive);
        }

        public ExportBin(Stream stream, SmpMeasNameDB measName, byte archNum, bool ReverseOrder) {
            this.ReverseOrder = ReverseOrder;
            // The archive description is built from the number and the measurement's
            // identification.
            WriteHead(stream, measName, new ArchDescriptionDB(archNum, measName.identifyDB));
        }

        /// <summary>
        /// Writes the count, then each configuration with its length prefix; the index stored for
        /// each object is what WriteRecord puts in block headers. Hashtable.Add throws if the same
        /// key appears twice.
        /// </summary>
        public void WriteConfig(params QuadetorStructure[] configs) {
            this.configs = new Hashtable();
            bw.Write(configs.Length);
            for (int i = 0; i < configs.Length; i++) {
                this.configs.Add(configs[i], i);
                WriteBAWithLenght(configs[i].toByteArray().bytes);
            }
        }

        public virtual bool WriteRecord(QuadetorStructure record) {
            try {
                if (record == null)
                    return false;
                // UniversalArchiveBase records are written without a configuration; others read
                // theirs from the conf member.
                object config = ((record is ENVIS.Model.UniversalArchiveBase)?null:((DevExpress.Xpo.XPBaseObject)record).GetMemberValue("conf"));
                            

                // An unknown configuration gets the index one past the table, 3 with three
                // configurations, which CeaReader turns into a null configuration.
                int ConfigIndex = configs.Count;
                if(config is ENVIS.Model.SMYConfigs)
                {
                    ENVIS.Model.SMYConfigs smyconfig=(config as ENVIS.Model.SMYConfigs);
                    // SMYConfigs are matched by their config and status values, not by object
                    // identity, so an equal configuration held by another object still finds its
                    // index.
                    foreach(var cfg in configs.Keys)
                    {
                        if(((ENVIS.Model.SMYConfigs)(cfg)).config==smyconfig.config && ((ENVIS.Model.SMYConfigs)(cfg)).status==smyconfig.status)
                        {
                            ConfigIndex=(int)configs[cfg];
                            break;
                        }
                    }
                }
                else
                    ConfigIndex = (config == null || configs[config] == null) ? configs.Count : (int)configs[config];

                DateTime record_beg_time = DateTime.MinValue;
                DateTime record_end_time = DateTime.MinValue;
                try {
                    // PQ events carry start and stop times; other records use key.Time for both. A
                    // failure leaves both at DateTime.MinValue.
                    if (record is QUADETOR.Structures.SMP.SmpArchivePqEvent) {
                        QUADETOR.Structures.SMP.SmpArchivePqEvent qe = (record as QUADETOR.Structures.SMP.SmpArchivePqEvent);
                        record_beg_time = qe.TimeN;
                        record_end_time = qe.stopTimeN;
                    }
                    else {
                        record_beg_time = (DateTime)((DevExpress.Xpo.XPBaseObject)record).GetMemberValue("key" + ".Time");
                        record_end_time = record_beg_time;
                    }
                } catch {
                }



                // A record with the same begin time always passes. Otherwise, in forward order a
                // record ending before the last begin time is refused (last 10:00, new 09:00); in
                // reverse order a record must end before it.
                if (lastTime != DateTime.MinValue && lastTime != record_beg_time && ReverseOrder != (lastTime > record_end_time)) {
                    log.Debug("Data can't be written in different order");
                    return false;//man kann nicht in der umgekehrte Reihenfolge schreiben
                }

                if (record_beg_time != DateTime.MinValue) lastTime = record_beg_time;

                //time check
                if (record_beg_time < from)
                    from = record_beg_time;
                if (record_beg_time > to)
                    to = record_beg_time;


                // The record's byte count sets the block length, so records of differing length go
                // into separate blocks.
                byte[] b = record.toByteArray(true).bytes;
                WriteCfgAndLength(ConfigIndex, b.Length);
                bw.Write(b);
                records++;
                return true;
            }
            catch (Exception exc) {
                log.Error("Unexpected error", exc);
                return false;
            }
        }
        /// <summary>
        /// Must follow all records, since it moves the write position back into the header.
        /// </summary>
        virtual public void Finish() {
            //Records
            bw.Seek(10, SeekOrigin.Begin);
            bw.Write(records);

            if (records == 0) {
                // With no records, the time range is written as all-ones values instead of
                // converted times.
                bw.Write(UInt64.MaxValue);
                bw.Write(UInt64.MaxValue);
            }
            else {

                bw.Write(QUADETORTime.timeToMiliseconds(from));
                bw.Write(QUADETORTime.timeToMiliseconds(to));
            } 
            // Patches the count of the last block, which no later block header would write.
            WriteOldCfgCount();
            stream.Flush();
        }

        /// <summary>
        /// Only reverse-order exports change. The reversed copy goes to the name with a trailing 2,
        /// which fails if that file exists. On success the original is deleted and the copy takes
        /// its name; on failure the copy is removed.
        /// </summary>
        public bool ReverseStream(string fileName) {
            if (!ReverseOrder)
                return true;
            try {
                FileStream oStream = new FileStream(fileName + "2", FileMode.CreateNew);
                bool ok = CreateStreamInReverseOrder(stream, oStream, DevExpress.Xpo.Session.DefaultSession);
                stream.Close();
                oStream.Close();
                if (!ok) {
                    File.Delete(fileName + "2");
                    return false;
                }
                File.Delete(fileName);
                System.Threading.Thread.Sleep(200);
                File.Move(fileName + "2", fileName);
            }
            catch (Exception exc) {
                log.Error(exc);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closes the export; for reverse order, the reversed copy is written to outputFile, which
        /// must not exist yet, and the unreversed file stays where it was.
        /// </summary>
        public bool CloseStreamAndCreateReverseFile(string outputFile) {
            try {
                if (!ReverseOrder) {
                    stream.Close();
                    return true;
                }
                FileStream iStream = new FileStream(outputFile, FileMode.CreateNew);
                bool ret = CreateStreamInReverseOrder(stream, iStream, DevExpress.Xpo.Session.DefaultSession);
                stream.Close();
                iStream.Close();
                return ret;
            }
            catch (Exception e) {
                log.Error(e.Message, e);
                return false;
            }
        }


        /// <summary>
        /// Adds the export as one zip entry, opening the existing archive when append is set and it
        /// exists, otherwise creating a new one. Reverse-order exports are first copied reversed
        /// into a temp file. The entry's stream must stay open until CommitUpdate, so closing comes
        /// afterwards.
        /// </summary>
        public bool AddToZipFile(bool append, string fileName) {
            ICSharpCode.SharpZipLib.Zip.ZipFile zipFile = null;
            Stream os = null;
            string tempfileName = null;
            string oldFilename = null;
            try {
                if (stream is FileStream)
                    oldFilename = (stream as FileStream).Name;
                string FilePath = Path.GetDirectoryName(fileName);
                if (!Directory.Exists(FilePath))
                    Directory.CreateDirectory(FilePath);
                zipFile = File.Exists(fileName) && append ? new ICSharpCode.SharpZipLib.Zip.ZipFile(fileName) : ICSharpCode.SharpZipLib.Zip.ZipFile.Create(fileName);
                zipFile.Password = null;
                // The zip object closes its own file when it is closed.
                zipFile.IsStreamOwner = true;
                zipFile.BeginUpdate();
                if (ReverseOrder) {
                    tempfileName = QUADETOR.Lib.SystemInfo.GetTempPath() + Path.GetRandomFileName();
                    os = File.Open(tempfileName, FileMode.Create);
                    if (!CreateStreamInReverseOrder(stream, os, DevExpress.Xpo.Session.DefaultSession)) {
                        return false;
                    }
                }
                else
                    os = stream;
                os.Position = 0;
                // The entry name joins identification, archive name and current time, then goes
                // through CorrectFileName.
                string name = QUADETORConvert.CorrectFileName((measName.identifyDB).ToString() + "_" + archive.Name + "_" + DateTime.Now.ToString("dd_MM_yyyy-HH_mm_ss") + ".arch", '_');
                zipFile.Add(new MyDataSource(os), name);
                zipFile.CommitUpdate();
                if (tempfileName != null) {
                    os.Close();
                    os = null;
                    File.Delete(tempfileName);
                }
                return true;
            }
            catch (Exception exc) {
                log.Debug("Error in AddToZipFile", exc);
                return false;
            }
            finally {
                if (zipFile != null)
                    zipFile.Close();
                if (os != stream) {
                    if (stream != null && stream.CanRead) {
                        stream.Close();
                        stream = null;
                    }
                }
                if (os != null && os.CanRead) {
                    os.Close();
                    os = null;
                }
                if (oldFilename != null && File.Exists(oldFilename))
                    File.Delete(oldFilename);
            }
        }

        /// <summary>
        /// Writes the tag, then version 4 for raw-data archives and 3 otherwise, the archive
        /// number, a zero record count and two time placeholders that Finish overwrites, and then
        /// the notebook and identification blocks.
        /// </summary>
        private void WriteHead(Stream stream, SmpMeasNameDB measName, ArchDescriptionDB archive) {
            isV4 = archive.archType == typeof(ENVIS.Model.SmpArchiveRawDataDB);
            this.stream = stream;
            this.measName = measName;
            this.archive = archive;
            bw = new BinaryWriter(stream);
            bw.Write("Archive");
            bw.Write(isV4 ? (byte)4 : (byte)3);
            bw.Write(archive.ArchNum);
            bw.Write(0);
            bw.Write(QUADETORTime.timeToMiliseconds(DateTime.MinValue));
            bw.Write(QUADETORTime.timeToMiliseconds(DateTime.MinValue));
            SmpNotebook notebook = new SmpNotebook();
            notebook.SetRecWithID(measName.measName, measName.Id);
            notebook.objekt = measName.identifyDB.objekt.objekt;
            WriteBAWithLenght(notebook.toByteArray().bytes);
            WriteBAWithLenght(measName.identifyDB.toByteArray().bytes);
            records = 0;
            lastTime = DateTime.MinValue;
        }

        /// <summary>
        /// Writes the pending count into the current block header and returns to the write
        /// position; this seek needs a seekable stream.
        /// </summary>
        void WriteOldCfgCount() {
            long old_ptr = stream.Position;
            // The file header always comes first, so no block header can sit at 0 and 0 marks that
            // no block exists yet.
            if (cfgFilePosition > 0 && recWithSameCfg > 0) {
                stream.Position = cfgFilePosition;
                bw.Write(recWithSameCfg);
                stream.Position = old_ptr;
            }
            recWithSameCfg = 0;
        }

        void WriteCfgAndLength(int curCfgInd, int curLength) {

            // A new block starts when the configuration or the length changes: records of 100, 100
            // and 120 bytes with one configuration give blocks counted 2 and 1.
            if (curCfgInd != oldCfgIndex || curLength != oldArchLength) {
                //Config und CfgCount schreiben
                //Alten Schreiben
                WriteOldCfgCount();
                //Aktuellen schreiben, Position sichern
                cfgFilePosition = stream.Position;
                // Count placeholder for WriteOldCfgCount; the order count, configuration, length
                // is what CeaReader.ReadFileIndex reads.
                bw.Write(0);
                bw.Write(curCfgInd);
                if (isV4)
                    bw.Write((UInt32)curLength);
                else
                    bw.Write((UInt16)curLength);
                oldArchLength = curLength;
                oldCfgIndex = curCfgInd;
            }
            recWithSameCfg++;
        }

        /// <summary>
        /// The length prefix is 32-bit in version 4 files and 16-bit in version 3, matching how
        /// CeaReader reads these blocks.
        /// </summary>
        void WriteBAWithLenght(byte[] ba) {
            if (isV4)
                bw.Write((UInt32)ba.Length);
            else
                bw.Write((UInt16)ba.Length);
            bw.Write(ba);
        }

        /// <summary>
        /// Rereads the finished file and writes a forward-order copy, taking blocks and the records
        /// inside each from last to first; a block at 500 with 40-byte records and count 3 is read
        /// at 580, 540, then 500. Finish must have run so every block count is set.
        /// </summary>
        bool CreateStreamInReverseOrder(Stream iStream, Stream oStream, Session session) {
            try {
                iStream.Position = 0;
                oStream.Position = 0;
                CeaReader ceaReader = new CeaReader(session);
                ceaReader.ReadHead(iStream);
                ExportBin res = new ExportBin(oStream, ceaReader.Record, ceaReader.Archive, false);
                QuadetorStructure[] config = ceaReader.ReadConfigs();
                res.WriteConfig(config);
                QUADETOR.Structures.QuadetorStructure rec;
                List<CeaReader.FileIndex> fileList = ceaReader.ReadAllFileIndex();
                for (int i = fileList.Count - 1; i >= 0; i--) {
                    // With CurFileIndex set, the reader does not look for a header, since each
                    // record position lies before NextFilePos.
                    ceaReader.CurFileIndex = fileList[i];
                    for (int j = 1; j <= fileList[i].Count; j++) {
                        ceaReader.Stream.Position = fileList[i].NextFilePos - j * fileList[i].Length;
                        rec = ceaReader.ReadRecord();
                        if (rec == null)
                            return false;
                        // The result is not checked, so a record the ordering check refuses is
                        // left out of the copy.
                        res.WriteRecord(rec);
                    }
                }
                res.Finish();
                return true;
            }
            catch (Exception exc) {
                log.Debug("Error in CreateFileInReverseOrder", exc);
                return false;
            }
        }
    }

    /// <summary>
    /// Hands the given stream to the zip library when it writes the entry; it neither copies nor
    /// closes the stream.
    /// </summary>
    public class MyDataSource : ICSharpCode.SharpZipLib.Zip.IStaticDataSource {
        Stream stream;
        public MyDataSource(Stream stream) {
            this.stream = stream;
        }

        public Stream GetSource() {
            return stream;
        }
    }
}
