/*
 * Reads the binary archive files that ExportBin writes. ReadHead parses the tagged header with its
 * notebook and identification blocks and builds the matching database objects. ReadConfigs then
 * reads the configuration table and remembers where the record data begins, and ReadRecord or
 * ReadNextByteArray walk the records one at a time. Records are stored in blocks, each led by a
 * header of record count, configuration index and record length. CurFileIndex holds the current
 * block's header and recWithSameCfg counts the records left in it. One BinaryReader over Stream
 * serves every read, so calls must follow the file order: head, configs, then records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using System.IO;
using ENVIS.Model;
using QUADETOR.Structures;
using QUADETOR.Types;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;

namespace ENVIS.DAL {
    public class CeaReader {

/// <summary>
/// Collects a File_Length and messages_Cfg
/// </summary>
public class FileIndex {
    /// <summary>
    /// Byte length of every record in the block; NextFilePos and the step from one record to the
    /// next are both derived from it.
    /// </summary>
    public int Length;
    /// <summary>
    /// Configuration index of the block's records, used as an index into Configs; -1 until a header
    /// sets it.
    /// </summary>
    public int Cfg = -1;        
    /// <summary>
    /// Number of records in the block; ReadFileIndex fills it from the first int32 of the block
    /// header.
    /// </summary>
    public int Count = -1;
    public long NextFilePos;
    /// <summary>
    /// Stream position of the block's first record, just after its header.
    /// </summary>
    public long CurFilePos;

    public FileIndex() { }
    public FileIndex(int Length, int Cfg, int Count, long CurFilepos) {
        this.Length = Length;
        this.Cfg = Cfg;
        this.Count = Count;
        this.CurFilePos = CurFilepos;
        // End of the block and start of the next header: 40-byte records at position 500 with a
        // count of 3 give 500 + 120 = 620. The long cast keeps large blocks from overflowing int.
        NextFilePos = CurFilePos + (long)this.Length * this.Count;
    }
    /// <summary>
    /// Works back from the block end to its first record, which equals CurFilePos while the fields
    /// are unchanged.
    /// </summary>
    public long GetPrevFilePos() {
        return NextFilePos - (long)Count * Length; 
    }
}
        
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(CeaReader));

        System.IO.Stream _Stream;
        public System.IO.Stream Stream {
            get {
                return _Stream;
            }
            set {
                // A new BinaryReader is made only when a different stream is set, so setting the
                // same stream again keeps the existing reader.
                if (value != _Stream) {
                    br = new System.IO.BinaryReader(value);
                    _Stream = value;
                }
            }

        }

        public SmpNotebook Notebook;
        public SmpIdentify Ident;
        public ENVIS.Model.SmpMeasNameDB Record;
        public QUADETOR.Structures.QuadetorStructure[] Configs;
        public FileIndex CurFileIndex;
        public ENVIS.Model.ArchDescriptionDB Archive;
        public DevExpress.Xpo.Session Session;
        /// <summary>
        /// Record count from the header; only versions 1 and above store it.
        /// </summary>
        public int Records;
        /// <summary>
        /// 0 for the SMPArchive tag, otherwise the byte that follows the Archive tag.
        /// </summary>
        public byte Version;
        public string FileName;
        /// <summary>
        /// Time span stored only in headers of version 2 and above.
        /// </summary>
        public QUADETOR.Types.DateRange Range;
        public ENVIS.Model.ClassInfos classInf;

        /// <summary>
        /// Position of the first record block, set by ReadConfigs; -1 means GoToFirstRecord cannot
        /// rewind.
        /// </summary>
        private long start = -1;
        private System.IO.BinaryReader br;
        /// <summary>
        /// Records still left in the current block; on a zip input stream a new header is read once
        /// it reaches zero.
        /// </summary>
        private int recWithSameCfg = 0;
        /// <summary>
        /// True for versions above 3, where block lengths are 32-bit instead of 16-bit.
        /// </summary>
        public bool isV4 = false;

        public CeaReader(DevExpress.Xpo.Session session) {
            Session = session;            
        }

        public bool ReadHead(System.IO.Stream stream) {
            try {
            Stream = stream;            
            // BinaryReader.ReadString reads a length-prefixed string, so any leading bytes other
            // than the two known tags return false.
            string tag = br.ReadString();
            
            Version = 0xFF;
            if (tag == "Archive") 
                Version = br.ReadByte();
            else if (tag == "SMPArchive")
                Version = 0;
            else
                return false;
            
            // Archive number, later passed to ArchDescriptionDB to choose the archive description.
            byte index = br.ReadByte();            
            if (Version >= 1)
                Records = (int)br.ReadUInt32();
            if (Version >= 2) {
                // Both bounds are stored as unsigned 64-bit millisecond values.
                DateTime from = QUADETORTime.milisecondsToTime(br.ReadUInt64());
                DateTime to = QUADETORTime.milisecondsToTime(br.ReadUInt64());
                Range = new DateRange(from, to);
            }
                
            //Notebook & Ident
            isV4 = (Version > 3);
            // Version 4 prefixes the notebook and identification blocks with 32-bit lengths, older
            // versions with 16-bit ones.
            if (isV4) {
                Notebook = new QUADETOR.Structures.SMP.SmpNotebook(new ByteArray(ReadBlock((int)br.ReadUInt32())));
                Ident = new QUADETOR.Structures.SMP.SmpIdentify(new ByteArray(ReadBlock((int)br.ReadUInt32())));
            } else {
                Notebook = new QUADETOR.Structures.SMP.SmpNotebook(new ByteArray(br.ReadBytes(br.ReadUInt16())));
                Ident = new QUADETOR.Structures.SMP.SmpIdentify(new ByteArray(br.ReadBytes(br.ReadUInt16())));
            }

            // set db structure of SmpMeasNameDB
            ENVIS.Model.SmpObjectDB ob = new ENVIS.Model.SmpObjectDB(Notebook.objekt, Session);
            // The database objects are chained: the object from the notebook, the identification
            // linked to it, the measurement name linked to the identification.
            ENVIS.Model.SmpIdentifyDB iD = new ENVIS.Model.SmpIdentifyDB(Ident.toByteArray(), Session, ob);
            Record = new ENVIS.Model.SmpMeasNameDB(Notebook.measName, Session, iD);
            
            Archive = new ENVIS.Model.ArchDescriptionDB(index, iD);
            // classInf stays null when the archive description has no archive type.
            classInf = (Archive.archType == null) ? null : new ClassInfos(Session, Archive.archType);

            // Versions 0 and above 4 are fully parsed but still reported as unsupported, so the
            // fields are filled even when false comes back.
            if (Version > 4 || Version == 0) return false; 
            return true;
                }
                catch (Exception e) {
                    // Any read or parse error gives false; fields set before the error keep their
                    // values.
                    log.Debug("Error while ReadHead in File",e);
                    return false;
                }
            }
        
        public QUADETOR.Structures.QuadetorStructure[] ReadConfigs() {
            if (Ident == null) 
                return null;

            // The archive's device type decides which configuration class parses each block.
            QUADETOR.Lib.CIdentification id = Archive.devType;
            
            int ConfigCount = br.ReadInt32();
            if (ConfigCount < 0)
                throw new InvalidDataException("Invalid configuration count.");
            // Each configuration needs at least its 4- or 2-byte length prefix, so the count
            // cannot exceed the remaining bytes divided by that size; 100 bytes left allow at most
            // 25 version 4 configurations.
            if (_Stream.CanSeek && ConfigCount > (_Stream.Length - _Stream.Position) / (isV4 ? 4 : 2))
                throw new InvalidDataException("Configuration count exceeds the file size.");
            Configs = new QUADETOR.Structures.QuadetorStructure[ConfigCount];
            ByteArray buf;
                for (int i = 0; i < Configs.Length; i++) {
                    buf = new ByteArray(ReadBlock((isV4) ? ((int)br.ReadUInt32()) : br.ReadUInt16()));
                    // Device types are tested in a fixed order and the first match picks the
                    // class; SmpConfigsDB takes every other device.
                    if (id.isDeviceType(EDeviceType.eDE_UNI_NP30))
                        Configs[i] = new ENVIS.Model.NovConfigDB(buf, Session);
                    else
                        if (id.isDeviceType(EDeviceType.eDE_UNI_SML5))
                            Configs[i] = new ENVIS.Model.SmlmnConfigDB(buf, Session);
					else
						if (id.isDeviceType(EDeviceType.eDE_UNI_SMY12))
							Configs[i] = new ENVIS.Model.SMYConfigs(buf, Session);
                        else
                            if (id.isDeviceType(EDeviceType.eDE_UNI_SMC))
                                Configs[i] = new ENVIS.Model.PA33ConfigDB(buf, Session);
                            else
                                if (id.isDeviceType(EDeviceType.eDE_UNI_SMD))
                                    Configs[i] = new ENVIS.Model.NRCConfigDB(buf, Session);
                                else
                                    if (id.isDeviceType(EDeviceType.eDE_UNI_SMC2))
                                        Configs[i] = new ENVIS.Model.SMCConfigDB(buf, Session);
                                    else
                                        Configs[i] = new ENVIS.Model.SmpConfigsDB(buf, Session);
                }

            // Stored so GoToFirstRecord and ReadAllFileIndex can rewind to the first block;
            // clearing CurFileIndex makes the next record read start with a block header.
            start = _Stream.Position;
            CurFileIndex = null;
            return Configs;
        }

        /// <summary>
        /// Makes CurFileIndex describe the record about to be read, reading a new block header when
        /// needed; returns false only when a non-seekable stream is found past the end of the
        /// current block.
        /// </summary>
        bool ReadCfgAndLength() {
            if (Version < 3) {
                //Muss nicht gelesen werden, hat nur einen Eintrag wie CEV Version 1
                int ConfigCount = br.ReadInt32();
                UInt16 RecLength = br.ReadUInt16();
                // Below version 3 each record carries its own header of an int32 and a 16-bit
                // length, kept here without count or positions.
                CurFileIndex = new FileIndex(RecLength, ConfigCount, -1, -1);
                return true;
            }
            
            bool update = false;
            if (CurFileIndex == null) 
                update = true;
            else 
                if (_Stream is ICSharpCode.SharpZipLib.Zip.ZipInputStream) 
                    update = recWithSameCfg <= 0;               
                else {
                    // At exactly NextFilePos the next header starts; past it, a seekable stream is
                    // first moved back to the block end.
                    if (_Stream.Position >= CurFileIndex.NextFilePos) {
                        if (_Stream.Position > CurFileIndex.NextFilePos) {
                            //jump to the next index if the stream can seek, otherwise give up
                            if (_Stream.CanSeek)
                                _Stream.Position = CurFileIndex.NextFilePos;                            
                            else
                                return false;
                        }
                        update = true;
                    }
                }
            
            if (update) {
                // At the end of a seekable stream ReadFileIndex returns null, the Count access
                // throws, and ReadNextByteArray turns that into a null result.
                CurFileIndex = ReadFileIndex();
                recWithSameCfg = CurFileIndex.Count;
            }
                
            recWithSameCfg--;
            return true;            
        }

        /// <summary>
        /// Reads a block header at the current position as record count, configuration index and
        /// record length; returns null at the end of a stream whose length is known.
        /// </summary>
        FileIndex ReadFileIndex() {
            if (!(_Stream is ICSharpCode.SharpZipLib.Zip.ZipInputStream))
                if (_Stream.Position >= this._Stream.Length)
                    return null;

            // The first int32 is the record count and lands in FileIndex.Count through the
            // constructor's argument order; the second is the configuration index and lands in
            // Cfg.
            int cfg = br.ReadInt32();
            int count = br.ReadInt32();
            int length = isV4 ? (int)br.ReadUInt32() : br.ReadUInt16();
            if (cfg < 0 || length < 0)
                throw new InvalidDataException("Invalid record block header.");
            return new FileIndex(length, count, cfg, _Stream.Position);
        }

        /// <summary>
        /// On a seekable stream, checks the size and then reads exactly length bytes. On other
        /// streams, reads chunks of up to 81920 bytes (200000 bytes come as 81920, 81920 and 36160)
        /// and may return fewer bytes if the stream ends early.
        /// </summary>
        private byte[] ReadBlock(int length) {
            if (length < 0)
                throw new InvalidDataException("Invalid block length.");
            if (_Stream.CanSeek) {
                if (length > _Stream.Length - _Stream.Position)
                    throw new InvalidDataException("Block length exceeds the file size.");
                return br.ReadBytes(length);
            }
            using (MemoryStream ms = new MemoryStream()) {
                byte[] chunk;
                do {
                    chunk = br.ReadBytes((int)Math.Min(81920L, length - ms.Length));
                    ms.Write(chunk, 0, chunk.Length);
                } while (chunk.Length > 0 && ms.Length < length);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Collects every block header by jumping from each header straight to the next, so the
        /// stream must be seekable and ReadConfigs must have run; it rewinds to the first record
        /// before and after.
        /// </summary>
        public List<FileIndex> ReadAllFileIndex() {
            GoToFirstRecord();
            FileIndex fileIndex = null;
            List<FileIndex> fileList = new List<FileIndex>();
            do {
                fileIndex = ReadFileIndex();
                if (fileIndex != null) {
                    fileList.Add(fileIndex);
                    _Stream.Position = fileIndex.NextFilePos;
                }                
            } while (fileIndex != null);
            GoToFirstRecord();
            return fileList;
        }

        /// <summary>
        /// Moves to the first record of a block from ReadAllFileIndex; that position lies before
        /// the block's NextFilePos, so the next read uses this header without reading one.
        /// </summary>
        public void SetFilePos(FileIndex index) {
            CurFileIndex = index;
            _Stream.Position = CurFileIndex.CurFilePos;
        }

        /// <summary>
        /// Builds the model object for the next record with its configuration; any failure,
        /// including the end of the data, gives null.
        /// </summary>
        public QUADETOR.Structures.QuadetorStructure ReadRecord() {
            try {
                QuadetorStructure config;
                return ModelFunc.CreateArchiveNP(ReadNextByteArray(out config), Archive.ArchNum, Record, config, classInf);          
            } catch {
                return null;
            }
        }

        public ByteArray ReadNextByteArray(out QuadetorStructure config) {
            int index;
            ByteArray ba = ReadNextByteArray(out index);
            // An index outside Configs still returns the bytes, paired with a null configuration.
            if (index >= Configs.Length || index < 0) {
                config = null;
                return ba;
            }
            config = Configs[index];
            return ba;
        }

        public ByteArray ReadNextByteArray(out int configInd) {
            configInd = -1;
            try {
                // Any exception below, such as a short stream or a missing header, is caught and
                // yields null.
                if (!ReadCfgAndLength())
                    return null;
                if (CurFileIndex == null)
                    return null;
                configInd = CurFileIndex.Cfg;
                int length = CurFileIndex.Length;
                byte[] bytes = ReadBlock(length);
                return new ByteArray(bytes);
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Fails without moving when ReadConfigs has not run or the stream cannot seek.
        /// </summary>
        public bool GoToFirstRecord() {
            if (start == -1 || _Stream == null || !_Stream.CanSeek)
                return false;
            _Stream.Position = start;
            CurFileIndex = null;
            return true;
        }

        /// <summary>
        /// Errors while closing are logged rather than thrown.
        /// </summary>
        public void Close() {
            try {
                if (_Stream != null && _Stream.CanRead)
                    _Stream.Close();
            }
            catch (Exception e) {log.Error("Unexpected exception.",e);
            }
        }
    }
}
