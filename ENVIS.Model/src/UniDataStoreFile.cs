/*
 * Keeps measurement archives, download history, virtual archive definitions, tickets and user data
 * in a zip archive, with some items also kept as loose files under a directory. Pack lists,
 * virtual archives and ticket lists are read once per record and archive, cached in dictionaries,
 * and then served and edited from memory. Download history sits in DownloadInfo.bin files made of
 * 25-byte records. When such a file is first needed it is extracted from its "UNI/…" zip entry to
 * the loose path and edited there. Edits put the zip entry in ToDelete and the relative file path
 * in ToAdd, while tickets and virtual archives set dirty flags or sets that a later save reads.
 * The transaction hooks do nothing.
 */
using DevExpress.Xpo;
using ENVIS.Model.Interfaces;
using ICSharpCode.SharpZipLib.Zip;
using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;
using ALBEVO.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace ENVIS.Model
{
    public partial class UniDataStoreFile : UniDataStore
    {
        #region forArchive
        /// <summary>
        /// Reads the pack list for the record and archive once and caches it in zDataList.
        /// Descending returns the last pack whose start time is at or before time; ascending
        /// returns the first pack whose endTime is at or after time. For packs starting at 10:00,
        /// 11:00 and 12:00 and a time of 11:30, the descending scan returns the 11:00 pack. The
        /// result is a Clone of the cached entry, and null is returned when the list is empty or no
        /// pack matches.
        /// </summary>
        public override UniArchiveBinPack FindBinPack(SmpMeasNameDB rec, byte arch, bool Descending, DateTime time, Session s)
        {
            RecArch ra = new RecArch(rec, arch);
            List<UniArchiveBinPack> list;
            // An empty list read from storage is cached too, so later lookups for the same key do
            // not call ReadPack again.
            if (!this.zDataList.TryGetValue(ra, out list))
            {
                list = ReadPack(ra);
                this.zDataList.Add(ra, list);
            }
            int count = list.Count;
            if (count > 0)
            {
                if (Descending)
                {
                    for (int i = count - 1; i >= 0; i--)
                    {
                        if (time >= list[i].key.Time)
                        {
                            return list[i].Clone();
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < count; j++)
                    {
                        if (time <= list[j].endTime)
                        {
                            return list[j].Clone();
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Locates the stream by the pack's record, archive and start time and opens it read-only
        /// with shared read access; the session and txContext arguments are not used.
        /// </summary>
        public override Stream GetStreamToRead(UniArchiveBinPack pack, Session session, object txContext)
        {
            RecArch ra = new RecArch(pack.key.measName, pack.key.ArchID);
            return this.GetPackStream(ra, pack.key.Time, FileAccess.Read, FileShare.Read);
        }

        /// <summary>
        /// Transactions are not supported by this store: the begin methods return null as the
        /// context, and commit and rollback do nothing.
        /// </summary>
        public override object BeginTransaction(Session s)
        {
            return null;
        }

        public override void CommitTransaction(Session s)
        {
        }

        public override void RollBackTransaction(Session s)
        {
        }

        public override object BeginTransactionG(Session s)
        {
            return null;
        }

        public override void CommitTransactionG(Session s)
        {
        }

        public override void RollBackTransactionG(Session s)
        {
        }

        /// <summary>
        /// Turns a record, identify or object into a list of records and returns true as soon as
        /// any of them has data. Without a range, the cached pack list only has to be non-empty.
        /// With a range, a row collection is built for that range and its Count is checked.
        /// </summary>
        public override bool ExistSomeArchives(IInstrumentList objekt, byte arch, DateRange range, Session s)
        {
            SmpMeasNameDB[] recs;
            if (objekt is SmpMeasNameDB)
            {
                SmpMeasNameDB rec = objekt as SmpMeasNameDB;
                // A virtual record has no packs of its own. The answer is taken, recursively, from
                // the first entry of UsedRecs only, and false is returned when there is no such
                // entry.
                if (rec.identifyDB.PropsTypeDB == EPropsType.Virtual)
                {
                    VirtualArch varch = this.GetVirtualArchive(rec, arch, rec.Session);
                    return varch != null && varch.UsedRecs != null && varch.UsedRecs.Count > 0 &&
                        this.ExistSomeArchives(varch.UsedRecs[0].Rec, varch.UsedRecs[0].Arch, range, s);
                }
                recs = new SmpMeasNameDB[] { objekt as SmpMeasNameDB };
            }
            else if (objekt is SmpIdentifyDB)
            {
                recs = OList.GetRecord((objekt as SmpIdentifyDB));
            }
            else if (objekt is SmpObjectDB)
            {
                recs = OList.GetRecord((objekt as SmpObjectDB));
            }
            else
                return false;
            if (range == null)
            {
                // RecArch is used here as a value type: its fields are assigned on an unassigned
                // local. The same local is reused on every pass, and each Add stores its current
                // value.
                RecArch ra;
                List<UniArchiveBinPack> list;
                ra.Arch = arch;
                foreach (SmpMeasNameDB rec in recs)
                {
                    ra.Rec = rec;
                    if (!this.zDataList.TryGetValue(ra, out list))
                    {
                        list = this.ReadPack(ra);
                        this.zDataList.Add(ra, list);
                    }
                    if (list.Count > 0)
                        return true;
                }
            }
            else
            {
                ArchDescriptionDB ad;
                UniRowCollection urc;
                foreach (SmpMeasNameDB rec in recs)
                {
                    ad = new ArchDescriptionDB(arch, rec.identifyDB);
                    // The collection is disposed on both the found path and the not-found path
                    // before the next record is tried.
                    urc = new UniRowCollection(this, rec, ad, range, s, 1, false, false);
                    if (urc.Count > 0)
                    {
                        urc.Dispose();
                        return true;
                    }
                    urc.Dispose();
                }
            }
            return false;
        }

        /// <summary>
        /// Without a range, this only checks that a DownloadInfo.bin exists, first as a loose file
        /// and then as a zip entry. With a range, it loads at most one overlapping record for each
        /// record in the list.
        /// </summary>
        public override bool ExistSomeDownloadInfo(IInstrumentList objekt, byte arch, DateRange range, Session s)
        {
            // The session passed in is replaced by the default session; loadDownInfo does the
            // same.
            s = Session.DefaultSession;
            SmpMeasNameDB[] recs;
            if (objekt is SmpMeasNameDB)
            {
                recs = new SmpMeasNameDB[] { objekt as SmpMeasNameDB };
            }
            else if (objekt is SmpIdentifyDB)
            {
                recs = OList.GetRecord((objekt as SmpIdentifyDB));
            }
            else if (objekt is SmpObjectDB)
            {
                recs = OList.GetRecord((objekt as SmpObjectDB));
            }
            else
                return false;
            string fName;
            if (range == null)
            {
                foreach (SmpMeasNameDB rec in recs)
                {
                    // Loose files use backslash paths under dir, while the matching zip entries
                    // use forward slashes under "UNI/"; both paths are built from the same record
                    // Id and archive number.
                    fName = this.dir + "\\" + rec.Id.ToString() + "\\" + arch.ToString() + "\\DownloadInfo.bin";
                    if (File.Exists(fName))
                        return true;
                    fName = "UNI/" + rec.Id.ToString() + "/" + arch.ToString() + "/DownloadInfo.bin";
                    if (this.zFile.GetEntry(fName) != null)
                        return true;
                }
            }
            else
            {
                foreach (SmpMeasNameDB rec in recs)
                {
                    if (this.loadDownInfo(rec, arch, range, 1, s).Count > 0)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each 25-byte record holds a big-endian start time at offset 0 and an end time at offset
        /// 8. The first loop skips records that end before DateMin. Records are then added until
        /// one starts after DateMax, maxCount is reached, or the file ends; a maxCount of 0 means
        /// no limit. For records 1:00–2:00, 2:00–3:00 and 3:00–4:00 with a range of 2:30–3:10, the
        /// second and third records are returned.
        /// </summary>
        private List<DState> loadDownInfo(SmpMeasNameDB record, byte arch, DateRange range, uint maxCount, Session s)
        {
            s = Session.DefaultSession;
            List<DState> list = new List<DState>();
            string fName = this.dir + "\\" + record.Id.ToString() + "\\" + arch.ToString() + "\\DownloadInfo.bin";
            // When the loose file is missing, its zip entry is extracted to the loose path, so
            // this call and later calls read the extracted copy. With no file and no entry, an
            // empty list is returned.
            if (!File.Exists(fName))
            {
                string zName = "UNI/" + record.Id.ToString() + "/" + arch.ToString() + "/DownloadInfo.bin";
                ZipEntry entry = this.zFile.GetEntry(zName);
                if (entry == null)
                    return list;
                DecompressFile(entry, fName);
            }
            using (FileStream fs = File.Open(fName, FileMode.Open, FileAccess.Read))
            {
                var dstate = new byte[25];
                ByteArray ba = new ByteArray(dstate);
                // With no range, dMin is DateTime.MinValue, so the first record already qualifies
                // and every record is added.
                DateTime start, end, dMin = DateTime.MinValue, dMax = DateTime.MaxValue;
                bool rightRange = false;
                if (range != null)
                {
                    dMin = range.DateMin;
                    dMax = range.DateMax;
                }
                // The loop stops with the first qualifying record still in dstate. The do-while
                // loops below add that record before reading the next one. A trailing piece
                // shorter than 25 bytes ends every loop and is never added.
                while (fs.Read(dstate, 0, 25) == 25)
                {
                    end = ba.read_DateTime_BE(8);
                    if (end >= dMin)
                    {
                        rightRange = true;
                        break;
                    }
                }
                if (rightRange)
                {
                    if (maxCount == 0)
                    {
                        if (range == null)
                        {
                            do
                            {
                                list.Add(new DState(record, arch, ba, s));
                            } while (fs.Read(dstate, 0, 25) == 25);
                        }
                        else
                        {
                            do
                            {
                                // The counter is rewound so that start and end are read from
                                // offsets 0 and 8 of the record just read, before the buffer is
                                // passed to DState.
                                ba.counter = 0;
                                start = ba.read_DateTime_BE();
                                end = ba.read_DateTime_BE();
                                if (start > dMax)
                                    break;
                                list.Add(new DState(record, arch, start, end, ba, s));
                            } while (fs.Read(dstate, 0, 25) == 25);
                        }
                    }
                    else
                    {
                        uint count = 0;
                        if (range == null)
                        {
                            do
                            {
                                list.Add(new DState(record, arch, ba, s));
                                count++;
                                if (count >= maxCount)
                                    break;
                            } while (fs.Read(dstate, 0, 25) == 25);
                        }
                        else
                        {
                            do
                            {
                                ba.counter = 0;
                                start = ba.read_DateTime_BE();
                                end = ba.read_DateTime_BE();
                                if (start > dMax)
                                    break;
                                list.Add(new DState(record, arch, start, end, ba, s));
                                count++;
                                if (count >= maxCount)
                                    break;
                            } while (fs.Read(dstate, 0, 25) == 25);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// A maxCount of 0 tells loadDownInfo to return every matching record.
        /// </summary>
        public override IEnumerable LoadDownloadInfo(SmpMeasNameDB record, byte arch, DateRange range, Session s)
        {
            return this.loadDownInfo(record, arch, range, 0, s);
        }

        /// <summary>
        /// Without a range, the whole history is dropped: the zip entry goes into ToDelete, the
        /// loose file is deleted and its path leaves ToAdd. With a range, the overlapping run of
        /// records is cut out of the loose file, and the shorter file is recorded for re-adding.
        /// </summary>
        public override void RemoveDownloadInfo(SmpMeasNameDB record, byte arch, DateRange range, Session s)
        {
            s = Session.DefaultSession;
            string ff = record.Id.ToString() + "\\" + arch.ToString() + "\\DownloadInfo.bin";
            string fName = this.dir + "\\" + ff;
            string zName = "UNI/" + record.Id.ToString() + "/" + arch.ToString() + "/DownloadInfo.bin";
            ZipEntry entry = this.zFile.GetEntry(zName);
            if (!File.Exists(fName))
            {
                if (entry == null)
                    return;
                // When only the zip entry exists and everything is being removed, the entry is
                // queued for deletion without being extracted.
                if (range == null)
                {
                    if (!ToDelete.Contains(entry))
                        ToDelete.Add(entry);
                    return;
                }
                else
                    this.DecompressFile(entry, fName);
            }
            if (range == null)
            {
                if ((entry != null) && (!ToDelete.Contains(entry)))
                    ToDelete.Add(entry);
                if (File.Exists(fName))
                    File.Delete(fName);
                ToAdd.Remove(ff);
                return;
            }
            using (FileStream fs = File.Open(fName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var dstate = new byte[25];
                ByteArray ba = new ByteArray(dstate);
                DateTime start, end, dMin = range.DateMin, dMax = range.DateMax;
                long fLength = fs.Length;
                // delFrom stays at MaxValue when no record ends on or after DateMin, or the first
                // such record starts after DateMax, meaning nothing overlaps and the file is left
                // as it is.
                long delFrom = long.MaxValue;
                long delTo = fLength;
                while (fs.Read(dstate, 0, 25) == 25)
                {
                    end = ba.read_DateTime_BE(8);
                    if (end >= dMin)
                    {
                        if (ba.read_DateTime_BE(0) <= dMax)
                            delFrom = fs.Position - 25;
                        break;
                    }
                }
                if (delFrom != long.MaxValue)
                {
                    // Scanning resumes at the record after delFrom. delTo stays at the file length
                    // when no later record starts after DateMax, which removes everything to the
                    // end. For four records where the 2nd and 3rd overlap and the 4th starts after
                    // DateMax, delFrom is 25 and delTo is 75. MoveInFile then copies bytes 75–100
                    // to offset 25 and cuts the file to 50 bytes.
                    while (fs.Read(dstate, 0, 25) == 25)
                    {
                        start = ba.read_DateTime_BE(0);
                        if (start > dMax)
                        {
                            delTo = fs.Position - 25;
                            break;
                        }
                    }
                    // When the cut would span the whole file, the file is deleted instead and its
                    // path is taken out of ToAdd.
                    if (delTo == fLength && delFrom == 0)
                    {
                        // The read handle is closed first because it still holds the file open at
                        // this point.
                        fs.Close();
                        File.Delete(fName);
                        ToAdd.Remove(ff);
                        return;
                    }
                    // A second handle writes to the same file while the read handle stays open.
                    // This works because the reader shares ReadWrite and the writer shares Read.
                    using (FileStream wfs = File.Open(fName, FileMode.Open, FileAccess.Write, FileShare.Read))
                        UniDataStoreFile.MoveInFile(fs, wfs, delTo, delFrom, 100000);
                    // After the cut, the stale zip entry is queued for deletion and the edited
                    // file's relative path is recorded in ToAdd.
                    if ((entry != null) && (!ToDelete.Contains(entry)))
                        ToDelete.Add(entry);
                    if (!ToAdd.Contains(ff))
                        ToAdd.Add(ff);
                }
            }
        }

        /// <summary>
        /// Inserts the given states into the DownloadInfo.bin of the first state's record and
        /// archive. The insertion point is the first stored record that starts after the earliest
        /// new state. The bytes from there to the end are shifted forward by 25 bytes per new
        /// state, and the new records are written into the gap. With stored starts 1:00, 2:00 and
        /// 4:00 and new states at 3:00 and 3:30, the 4:00 record moves from offset 50 to 100, and
        /// the new records go to offsets 50 and 75.
        /// </summary>
        public override void SaveDownloadInfo(List<DState> dstats)
        {
            if (dstats == null || dstats.Count == 0)
                return;
            int saveCount = dstats.Count;
            // The caller's list is sorted in place, and the insertion point is taken from its
            // earliest entry.
            dstats.Sort(DState.CompareByTime.Default);
            DState firsdstat = dstats[0];
            // Record and archive come from the first state only; every state is written to that
            // one file.
            SmpMeasNameDB record = firsdstat.key.measName;
            byte arch = firsdstat.key.ArchID;
            string ff = record.Id.ToString() + "\\" + arch.ToString() + "\\DownloadInfo.bin";
            string fName = this.dir + "\\" + ff;
            string zName = "UNI/" + record.Id.ToString() + "/" + arch.ToString() + "/DownloadInfo.bin";
            ZipEntry entry = this.zFile.GetEntry(zName);
            if (!File.Exists(fName))
            {
                if (entry != null)
                    this.DecompressFile(entry, fName);
                string fol = this.dir + "\\" + record.Id.ToString() + "\\" + arch.ToString();
                if (!Directory.Exists(fol))
                    Directory.CreateDirectory(fol);
            }
            // The zip entry is queued for deletion and the loose path for adding before the file
            // is written.
            if (entry != null)
                if (!ToDelete.Contains(entry))
                    ToDelete.Add(entry);
            if (!ToAdd.Contains(ff))
                ToAdd.Add(ff);
            // OpenOrCreate gives an empty file when neither a loose file nor a zip entry existed.
            // In that case the scan reads nothing and the new records are written from offset 0.
            using (FileStream fs = File.Open(fName, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite))
            {
                var dstate = new byte[25];
                ByteArray ba = new ByteArray(dstate);
                DateTime start = firsdstat.key.Time;
                long fLength = fs.Length;
                // When no stored record starts after the earliest new state, fLength stays at the
                // file length and the new records are appended.
                while (fs.Read(dstate, 0, 25) == 25)
                {
                    start = ba.read_DateTime_BE(0);
                    if (start > firsdstat.key.Time)
                    {
                        fLength = fs.Position - 25;
                        break;
                    }
                }
                using (FileStream wfs = File.Open(fName, FileMode.Open, FileAccess.Write, FileShare.Read))
                {
                    // When fLength equals the file length there is no tail to move. MoveInFile
                    // then only extends the file by saveCount * 25 bytes through its final
                    // SetLength.
                    UniDataStoreFile.MoveInFile(fs, wfs, fLength, fLength + (saveCount * 25), 100000);

                    wfs.Position = fLength;
                    foreach (DState dstat in dstats)
                    {
                        // Each state is serialized into the shared 25-byte buffer from offset 0
                        // and written straight away.
                        ba.counter = 0;
                        dstat.ToByteArray(ba);
                        wfs.Write(dstate, 0, 25);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the bytes from From to the end of the file so that they start at To. It reads
        /// through one stream and writes through another stream on the same file, then sets the
        /// length to FileLen - (From - To). A From past the end is clamped to the length, and equal
        /// positions return without touching the file.
        /// </summary>
        public static void MoveInFile(FileStream readStream, FileStream writeStream, long From, long To, int bufLen)
        {
            if (From == To)
                return;
            long FileLen = readStream.Length;
            if (From > FileLen)
                From = FileLen;
            readStream.Position = From;
            writeStream.Position = To;
            var buf = new byte[bufLen];
            int fact;
            if (To > From)
            {
                // Moving forward, the tail is copied from its end backward so no bytes are
                // overwritten before they have been read.
                long pos = FileLen;
                while (pos > From)
                {
                    // Chunks are taken from the end toward From. For FileLen 250000, From 50000
                    // and bufLen 100000, the bytes at 150000–250000 are written first, to To +
                    // 100000, and the bytes at 50000–150000 are written next, to To.
                    int n = (int)Math.Min(bufLen, pos - From);
                    pos -= n;
                    readStream.Position = pos;
                    fact = readStream.Read(buf, 0, n);
                    writeStream.Position = To + (pos - From);
                    writeStream.Write(buf, 0, fact);
                }
            }
            else
            {
                // When moving toward the start, the write position stays behind the read position,
                // so a plain front-to-back copy never overwrites unread bytes. The loop stops on a
                // short read, which can be a final read of 0 bytes when the tail is an exact
                // multiple of bufLen.
                do
                {
                    fact = readStream.Read(buf, 0, bufLen);
                    writeStream.Write(buf, 0, fact);
                } while (fact == bufLen);
            }
            writeStream.Flush();
            // The length shrinks when the data moved down and grows when it moved up. A 100-byte
            // file with From 75 and To 25 ends at 50 bytes.
            writeStream.SetLength(FileLen - (From - To));
        }

        /// <summary>
        /// Passes the call on to RemoveByRange, where the range comes before the archive number.
        /// </summary>
        public override void RemoveByDate(SmpMeasNameDB record, byte archive, DateRange dr)
        {
            this.RemoveByRange(record, dr, archive);
        }

        /// <summary>
        /// After the lazy load, an archive definition without TypeXML is replaced by the definition
        /// found through its Id. The cached object itself is updated, so later lookups skip this
        /// step.
        /// </summary>
        public override VirtualArch GetVirtualArchive(SmpMeasNameDB record, byte archive, Session s)
        {
            this.ReadVirtuals();
            VirtualArch rULOC;
            if (this.virtualList.TryGetValue(new RecArch(record, archive), out rULOC))
            {
                if (rULOC.ArchDef != null && rULOC.ArchDef.TypeXML == null)
                    rULOC.ArchDef = FindArchiveDefByID(rULOC.ArchDef.Id);
                return rULOC;
            }
            return null;
        }

        /// <summary>
        /// Only archive numbers 0 to 19 are checked for each record.
        /// </summary>
        public override IList<VirtualArch> GetVirtualArchives(SmpMeasNameDB record, Session s)
        {
            this.ReadVirtuals();
            List<VirtualArch> ret = new List<VirtualArch>();
            VirtualArch vArch;
            for (byte i = 0; i < 20; i++)
            {
                if (this.virtualList.TryGetValue(new RecArch(record, i), out vArch))
                {
                    if (vArch.ArchDef != null && vArch.ArchDef.TypeXML == null)
                        vArch.ArchDef = FindArchiveDefByID(vArch.ArchDef.Id);
                    ret.Add(vArch);
                }
            }
            return ret;
        }

        /// <summary>
        /// When the key already exists with a different ArchDef, null is returned and nothing
        /// changes. Otherwise UsedRecs is copied onto the cached object, which is returned. A new
        /// key stores the passed object itself. Both successful paths mark the virtuals for
        /// rewriting.
        /// </summary>
        public override VirtualArch SaveVirtualArchive(VirtualArch varch)
        {
            this.ReadVirtuals();
            VirtualArch rULOC;
            RecArch ra = new RecArch(varch.key.measName, varch.key.ArchID);
            if (this.virtualList.TryGetValue(ra, out rULOC))
            {
                if (rULOC.ArchDef != varch.ArchDef)
                    return null;
                rULOC.UsedRecs = varch.UsedRecs;
                this.rewriteVirtual = true;
                return rULOC;
            }
            else
            {
                this.virtualList.Add(ra, varch);
                this.rewriteVirtual = true;
                return varch;
            }
        }

        /// <summary>
        /// A negative archive removes numbers 0 to 19 for the record. The rewrite flag is set even
        /// when nothing was removed.
        /// </summary>
        public override void RemoveVirtualArchive(SmpMeasNameDB record, int archive, Session s)
        {
            this.ReadVirtuals();
            if (archive < 0)
            {
                for (byte i = 0; i < 20; i++)
                {
                    this.virtualList.Remove(new RecArch(record, i));
                }
            }
            else
                this.virtualList.Remove(new RecArch(record, (byte)archive));
            this.rewriteVirtual = true;
        }
        /// <summary>
        /// Loads once per instance; a non-null virtualList means the data is already loaded. The
        /// entry holds a version byte of 1 followed by blocks, each a 4-byte length and then that
        /// many bytes. The records are indexed by Id so that FromByteArray can resolve them. Blocks
        /// it returns null for are skipped. Because the empty dictionary is assigned before the
        /// version check, a version mismatch throws once, and later calls see an empty list.
        /// </summary>
        private void ReadVirtuals()
        {
            if (this.virtualList != null)
                return;
            this.virtualList = new Dictionary<RecArch, VirtualArch>();
            var entry = this.zFile.GetEntry("UNI/virtuals.bin");
            if (entry != null)
            {
                Stream s = this.zFile.GetInputStream(entry);
                BinaryReader br = new BinaryReader(s);
                long total = entry.Size;
                long cum = 0;
                var records = OList.GetRecord((SmpObjectDB)null);
                Dictionary<int, SmpMeasNameDB> dict = new Dictionary<int, SmpMeasNameDB>();
                foreach (var r in records)
                    dict.Add(r.Id, r);
                byte version = br.ReadByte();
                cum = 1;
                if (version != 1)
                    throw new Exception("Incompatible version");
                VirtualArch newvar;
                while (cum < total)
                {
                    uint length = br.ReadUInt32();
                    // cum counts the bytes consumed against the entry size; a 30-byte block
                    // advances it by 34.
                    cum += length + 4;

                    newvar = VirtualArch.FromByteArray(new ByteArray(br.ReadBytes((int)length)), Session.DefaultSession, dict);
                    if (newvar != null)
                        this.virtualList.Add(new RecArch(newvar.key.measName, newvar.key.ArchID), newvar);
                }
                s.Close();
                s.Dispose();
            }
            // Freshly loaded data matches the zip, so no rewrite is pending.
            this.rewriteVirtual = false;
        }
        /// <summary>
        /// Runs only when a rewrite is pending. It removes the old entry, serializes every virtual
        /// archive in the same version-1 format into a MemoryStream, and adds that stream under the
        /// same name. The stream is returned rather than disposed. Null is returned when nothing
        /// changed.
        /// </summary>
        private MemoryStream SaveVirtualToFile(ZipFile zFile)
        {
            MemoryStream ms;
            if (this.rewriteVirtual)
            {
                ZipEntry entry = zFile.GetEntry("UNI/virtuals.bin");
                if (entry != null)
                    zFile.Delete(entry);
                ms = new MemoryStream();
                BinaryWriter bw = new BinaryWriter(ms);
                bw.Write(Convert.ToByte(1));
                byte[] data;
                foreach (var kvp in this.virtualList)
                {
                    data = kvp.Value.ToByteArray().bytes;
                    bw.Write(Convert.ToUInt32(data.Length));
                    bw.Write(data);
                }
                ms.Position = 0;
                zFile.Add(new StreamDS(ms), "UNI/virtuals.bin");
                this.rewriteVirtual = false;
                return ms;
            }
            return null;
        }
        #endregion forArchive
        #region forTickets
        /// <summary>
        /// Vrati slovnik vsech Ticketu pro danou tabulku
        /// Pozor nenastavuje jim Session!
        /// </summary>
        /// <param name="record"></param>
        /// <param name="archive"></param>
        /// <returns>Slovnik <kategorie otisku, list jejich ticketu></returns>
        public override Dictionary<TicketKey, List<Ticket>> GetTableTickets(SmpMeasNameDB record, byte archive)
        {
            // Covers only the table tickets, not the graph ones, and groups them by a TicketKey
            // built from each ticket. The lists in the result hold the cached Ticket objects.
            var dict = new Dictionary<TicketKey, List<Ticket>>();
            var list = this.GetTicketsRecArch(record, archive, false);
            if (list == null || list.Count == 0)
                return dict;
            TicketKey key;
            List<Ticket> tList;
            foreach (Ticket t in list)
            {
                key = new TicketKey(t);
                if (!dict.TryGetValue(key, out tList))
                {
                    tList = new List<Ticket>();
                    dict.Add(key, tList);
                }
                tList.Add(t);
            }
            return dict;
        }

        /// <summary>
        /// Vrati list Ticketu pro danou tabulku se shodnym sloupcem a casovym rozsahem
        /// Pozor nenastavuje jim Session!
        /// </summary>
        /// <param name="record"></param>
        /// <param name="archive"></param>
        /// <returns>List vyhovujicich ticketu</returns>
        public override List<Ticket> GetTableTickets(SmpMeasNameDB record, byte archive, string Column, DateTime From, DateTime To)
        {
            // A ticket is kept only when its From, To and Column all match exactly; only table
            // tickets are searched.
            var list = this.GetTicketsRecArch(record, archive, false);
            if (list == null)
                return null;
            var outlist = new List<Ticket>();
            foreach (Ticket t in list)
            {
                if (t.From == From && t.To == To && t.Column == Column)
                {
                    outlist.Add(t);
                }
            }
            return outlist;
        }

        /// <summary>
        /// Vrati seznam se vsemi Tickety bez ohledu na byt graf nebo ne
        /// </summary>
        public override List<Ticket> GetTickets(Session s, List<SmpMeasNameDB> records, int archive, int tableGraf, DateRange range, TicketsOrderE rangeFilter, TicketStatus status,
            string reader, bool readed, int maxCount, TicketsOrderE order, bool ascending)
        {
            // tableGraf 1 takes only table tickets, 2 takes only graph tickets, and any other
            // value takes both. An empty or null record list means every record. Each ticket is
            // then filtered by status, where All keeps every status, and by range on the time
            // chosen by rangeFilter: CreateTime uses Time, FromTime uses From, and any other value
            // uses EditTime. Sorting happens before the cut to maxCount, so the cut keeps the
            // first entries in the requested order. A maxCount of 0 or less means no limit.
            var lists = new List<List<Ticket>>();
            List<Ticket> res;
            int count;
            if (records == null || records.Count == 0)
            {
                var recs = OList.GetRecord((SmpObjectDB)null);
                if (recs == null)
                    return null;
                if (tableGraf != 2)
                    foreach (var rec in recs)
                        this.AddTickets(rec, archive, lists, false);
                if (tableGraf != 1)
                    foreach (var rec in recs)
                        this.AddTickets(rec, archive, lists, true);
            }
            else
            {
                if (tableGraf != 2)
                    foreach (var rec in records)
                        this.AddTickets(rec, archive, lists, false);
                if (tableGraf != 1)
                    foreach (var rec in records)
                        this.AddTickets(rec, archive, lists, true);
            }
            res = new List<Ticket>();
            if (maxCount <= 0)
                maxCount = int.MaxValue;
            count = 0;
            if (status == TicketStatus.All)
            {
                if (range == null)
                {
                    foreach (var list in lists)
                    {
                        foreach (Ticket t in list)
                        {
                            res.Add(t);
                            count++;
                        }
                    }
                }
                else
                {
                    switch (rangeFilter)
                    {
                        case TicketsOrderE.CreateTime:
                            foreach (var list in lists)
                            {
                                foreach (Ticket t in list)
                                {
                                    if (range.inRange(t.Time))
                                    {
                                        res.Add(t);
                                        count++;
                                    }
                                }
                            }
                            break;
                        case TicketsOrderE.FromTime:
                            foreach (var list in lists)
                            {
                                foreach (Ticket t in list)
                                {
                                    if (range.inRange(t.From))
                                    {
                                        res.Add(t);
                                        count++;
                                    }
                                }
                            }
                            break;
                        default:
                            foreach (var list in lists)
                            {
                                foreach (Ticket t in list)
                                {
                                    if (range.inRange(t.EditTime))
                                    {
                                        res.Add(t);
                                        count++;
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            else
            {
                if (range == null)
                {
                    foreach (var list in lists)
                    {
                        foreach (Ticket t in list)
                        {
                            if (t.Status == status)
                            {
                                res.Add(t);
                                count++;
                            }
                        }
                    }
                }
                else
                {
                    switch (rangeFilter)
                    {
                        case TicketsOrderE.CreateTime:
                            foreach (var list in lists)
                            {
                                foreach (Ticket t in list)
                                {
                                    if (t.Status == status && range.inRange(t.Time))
                                    {
                                        res.Add(t);
                                        count++;
                                    }
                                }
                            }
                            break;
                        case TicketsOrderE.FromTime:
                            foreach (var list in lists)
                            {
                                foreach (Ticket t in list)
                                {
                                    if (t.Status == status && range.inRange(t.From))
                                    {
                                        res.Add(t);
                                        count++;
                                    }
                                }
                            }
                            break;
                        default:
                            foreach (var list in lists)
                            {
                                foreach (Ticket t in list)
                                {
                                    if (t.Status == status && range.inRange(t.EditTime))
                                    {
                                        res.Add(t);
                                        count++;
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            if (order != TicketsOrderE.Default)
                res.Sort(Ticket.GetSorting(order, ascending));

            if (res.Count > maxCount)
                res.RemoveRange(maxCount, res.Count - maxCount);
            return res;
        }

        /// <summary>
        /// Searches both the table and the graph lists, keeping tickets whose creation Time equals
        /// the given value exactly.
        /// </summary>
        public override List<Ticket> GetTickets(SmpMeasNameDB record, byte archive, DateTime CreateTime)
        {
            var outlist = new List<Ticket>();
            var list = this.GetTicketsRecArch(record, archive, false);
            foreach (Ticket t in list)
                if (t.Time == CreateTime)
                    outlist.Add(t);
            list = this.GetTicketsRecArch(record, archive, true);
            foreach (Ticket t in list)
                if (t.Time == CreateTime)
                    outlist.Add(t);
            return outlist;
        }

        /// <summary>
        /// A null Graph selects the table list, otherwise the graph list. The record and archive
        /// are marked for writing only when the ticket was found and removed. True is returned in
        /// every case.
        /// </summary>
        public override bool RemoveTicket(Ticket ticket, Session s)
        {
            RecArch ra = new RecArch(ticket.Record, ticket.Archive);
            if (ticket.Graph == null)
            {
                var lst = this.GetTicketsRecArch(ticket.Record, ticket.Archive, false);
                if (lst.Remove(ticket))
                {
                    if (!this.ticketToWrite.Contains(ra))
                        this.ticketToWrite.Add(ra);
                }
            }
            else
            {
                var lst = this.GetTicketsRecArch(ticket.Record, ticket.Archive, true);
                if (lst.Remove(ticket))
                {
                    if (!this.ticketGraphsToWrite.Contains(ra))
                        this.ticketGraphsToWrite.Add(ra);
                }
            }
            return true;
        }

        /// <summary>
        /// Marks the list for writing, stamps EditTime with the current UTC time, copies it into
        /// Time, and appends the ticket to the cached list.
        /// </summary>
        public override void SaveNewTicket(Ticket ticket, Session s)
        {
            List<Ticket> list;
            RecArch ra = new RecArch(ticket.Record, ticket.Archive);
            if (ticket.Graph == null)
            {
                list = this.GetTicketsRecArch(ticket.Record, ticket.Archive, false);
                if (!this.ticketToWrite.Contains(ra))
                    this.ticketToWrite.Add(ra);
            }
            else
            {
                list = this.GetTicketsRecArch(ticket.Record, ticket.Archive, true);
                if (!this.ticketGraphsToWrite.Contains(ra))
                    this.ticketGraphsToWrite.Add(ra);
            }
            ticket.EditTime = DateTime.UtcNow;
            ticket.Time = ticket.EditTime;
            list.Add(ticket);
        }

        /// <summary>
        /// Only stamps EditTime and marks the ticket's record and archive for writing. The
        /// overwrite flag and saveDeleted are not used, and true is always returned.
        /// </summary>
        public override bool SaveTicketChange(Ticket ticket, bool overwriteWithSameEditTime, ref bool saveDeleted, Session s)
        {
            ticket.EditTime = DateTime.UtcNow;
            RecArch ra = new RecArch(ticket.Record, ticket.Archive);
            if (ticket.Graph == null)
            {
                if (!this.ticketToWrite.Contains(ra))
                    this.ticketToWrite.Add(ra);
            }
            else
            {
                if (!this.ticketGraphsToWrite.Contains(ra))
                    this.ticketGraphsToWrite.Add(ra);
            }
            return true;
        }

        /// <summary>
        /// Nothing is reloaded here; the method reports that the ticket was neither reloaded nor
        /// deleted.
        /// </summary>
        public override bool ReloadTicket(Ticket ticket, out bool deleted)
        {
            deleted = false;
            return false;
        }

        /// <summary>
        /// Returns the cached list for the record and archive, creating the dictionary on first
        /// use. It never returns null, and a missing entry or unreadable content gives an empty
        /// list that is cached. The list instance is shared, so the Add and Remove calls in the
        /// other ticket methods change the cache directly. Tickets loaded from the zip get this
        /// Record and Archive assigned.
        /// </summary>
        private List<Ticket> GetTicketsRecArch(SmpMeasNameDB record, byte archive, bool graf)
        {
            Dictionary<RecArch, List<Ticket>> dict;
            string tName;
            if (graf)
            {
                if (this.ticketsGraphsD == null)
                    this.ticketsGraphsD = new Dictionary<RecArch, List<Ticket>>();
                dict = this.ticketsGraphsD;
                tName = "/CommentsGraphs.xml";
            }
            else
            {
                if (this.ticketsD == null)
                    this.ticketsD = new Dictionary<RecArch, List<Ticket>>();
                dict = this.ticketsD;
                tName = "/Comments.xml";
            }
            RecArch ra = new RecArch(record, archive);
            List<Ticket> list;
            if (!dict.TryGetValue(ra, out list))
            {
                string fName = "UNI/" + record.Id.ToString() + "/" + archive.ToString() + tName;
                ZipEntry entry = this.zFile.GetEntry(fName);
                if (entry == null)
                {
                    list = new List<Ticket>();
                    dict.Add(ra, list);
                }
                else
                {
                    using (var s = this.zFile.GetInputStream(entry))
                    {
                        list = TicketSerializer.Deserialize(s) as List<Ticket>;
                        if (list == null)
                            list = new List<Ticket>();
                        foreach (var t in list)
                        {
                            t.Record = record;
                            t.Archive = archive;
                        }
                        dict.Add(ra, list);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// An archive of -1 expands to every archive listed for the record's identify. Only
        /// non-empty lists are added, and they are added by reference.
        /// </summary>
        private void AddTickets(SmpMeasNameDB record, int archive, List<List<Ticket>> lists, bool graf)
        {
            List<Ticket> list;
            if (archive == -1)
            {
                foreach (var arch in ArchDescriptionDB.GetArchiveList(record.identifyDB))
                {
                    list = this.GetTicketsRecArch(record, arch.ArchNum, graf);
                    if (list != null && list.Count > 0)
                        lists.Add(list);
                }
            }
            else
            {
                list = this.GetTicketsRecArch(record, (byte)archive, graf);
                if (list != null && list.Count > 0)
                    lists.Add(list);
            }
        }

        public override bool TicketEqual(Ticket a, Ticket b)
        {
            return a == b;
        }

        /// <summary>
        /// Works like SaveNewTicket but keeps the ticket's own times. Check is not used and true is
        /// returned.
        /// </summary>
        public override bool ImportTicket(Ticket ticket, Session s, bool Check)
        {
            List<Ticket> list;
            RecArch ra = new RecArch(ticket.Record, ticket.Archive);
            if (ticket.Graph == null)
            {
                list = this.GetTicketsRecArch(ticket.Record, ticket.Archive, false);
                if (!this.ticketToWrite.Contains(ra))
                    this.ticketToWrite.Add(ra);
            }
            else
            {
                list = this.GetTicketsRecArch(ticket.Record, ticket.Archive, true);
                if (!this.ticketGraphsToWrite.Contains(ra))
                    this.ticketGraphsToWrite.Add(ra);
            }
            list.Add(ticket);
            return true;
        }
        #endregion forTickets

        #region UserGroup
        /// <summary>
        /// A non-array input is materialized with ToArray. An array input goes to the array
        /// overload, which the compiler picks as the better match, so it does not recurse. Null
        /// gives null.
        /// </summary>
        private static T[] Copy<T>(IEnumerable<T> src)
        {
            if (src != null)
            {
                var arr = src as T[];
                if (arr == null)
                    return src.ToArray<T>();
                return Copy<T>(arr);
            }
            else
                return null;
        }

        /// <summary>
        /// Returns a new array with the same elements, so later changes to the array's slots do not
        /// reach the source.
        /// </summary>
        private static T[] Copy<T>(T[] src)
        {
            if (src == null)
                return null;
            int l = src.Length;
            var arr = new T[l];
            System.Array.Copy(src, arr, l);
            return arr;
        }

        /// <summary>
        /// Both setters raise a specific change flag and also mark the store as having unsaved
        /// changes.
        /// </summary>
        private void SetGroupsChanged()
        {
            this.GroupsChanged = true;
            this.SetUnsavedChange();
        }
        private void SetUserDefaultChanged()
        {
            this.UserDefaultChanged = true;
            this.SetUnsavedChange();
        }
        /// <summary>
        /// Triggers the one-time user and group load before counting.
        /// </summary>
        public int GetUsersCount()
        {
            this.UserGroupInit();
            return this.Users.Count;
        }

        public string[] GetUserNames()
        {
            this.UserGroupInit();
            return this.Users.Values.Select(a => a.Login).ToArray();
        }

        /// <summary>
        /// The version is the first byte of UNI/Groups/Info. When the entry is missing,
        /// savedVersion becomes 0 while -1 is returned. Because savedVersion is no longer -1,
        /// UserGroupInit will not call this method again.
        /// </summary>
        public int GetGroupsVersion()
        {
            ZipEntry entry = this.zFile.GetEntry("UNI/Groups/Info");
            if (entry == null)
            {
                this.savedVersion = 0;
                return -1;
            }
            using (Stream f = this.zFile.GetInputStream(entry))
            using (BinaryReader br = new BinaryReader(f))
            {
                this.savedVersion = br.ReadByte();
                return this.savedVersion;
            }
        }


        /// <summary>
        /// Runs only while Users is null. A savedVersion of -1 is treated as unread, so the version
        /// is fetched before anything else is loaded. UsersNew, Cfgs and CfgsToDel start empty
        /// rather than being read, and the other collections are read from storage in the order
        /// shown.
        /// </summary>
        private void UserGroupInit()
        {
            if (this.Users == null)
            {
                if (this.savedVersion == -1)
                    this.GetGroupsVersion();
                this.Groups = this.ReadGroups();
                this.UsersNew = new Dictionary<string, UserInfo>();
                this.Users = this.ReadUsers();
                this.UserDefaultsCfgs = this.ReadUserDefaults();
                this.Cfgs = new Dictionary<Guid, CfgF>();
                this.CfgsToDel = new HashSet<Guid>();
                this.Perms = this.ReadPerms();
                this.Roles = this.ReadRoles();
                this.UserGroups = this.ReadUG();
            }
        }
        #endregion
    }
}
