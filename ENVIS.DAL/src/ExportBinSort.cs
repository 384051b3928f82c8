/*
 * Exports fixed-length records sorted by time. WriteRecord stores each record in a buffer through
 * SortedWrite instead of writing it directly. Finish writes all records as one block with
 * configuration index 0, ordered by time, before the base class patches the header.
 * CreateExportClass chooses between this sorting export and the plain ExportBin and sets up the
 * buffer.
 */
namespace ENVIS.DAL {
    using ENVIS.Model;
    using QUADETOR.Structures;
    using System;
    using System.IO;

    public class ExportBinSort : ExportBin {

        SortedWrite sw;

        public ExportBinSort(Stream stream, Stream buffer, SmpMeasNameDB record, ArchDescriptionDB arch, int Capacity, ushort MessageLength)
            : base(stream, record, arch, false) {

            sw = new SortedWrite(buffer, Capacity, MessageLength);
        }

        public ExportBinSort(Stream stream, Stream buffer, SmpMeasNameDB record, Byte arch, int Capacity, ushort MessageLength)
            : base(stream, record, arch, false) {
            sw = new SortedWrite(buffer, Capacity, MessageLength);
            
        }

        /// <summary>
        /// Records whose time cannot be read, or whose byte length differs from the buffer's record
        /// length, are refused. PQ events are sorted by their stop time, and the base ordering
        /// check and configuration lookup are not used.
        /// </summary>
        public override bool WriteRecord(QuadetorStructure record) {            
            try {
                if (record == null)
                    return false;
                ByteArray ba = record.toByteArray(true);
                if (ba == null)
                    return false;
                DateTime record_time = DateTime.MinValue;
                try {
                    if (record is QUADETOR.Structures.SMP.SmpArchivePqEvent)
                        record_time = (record as QUADETOR.Structures.SMP.SmpArchivePqEvent).stopTimeN;
                    else
                        record_time = (DateTime)((DevExpress.Xpo.XPBaseObject)record).GetMemberValue("key" + ".Time");
                } catch {
                    return false;
                }

                if (!sw.AddRec(ba.bytes, record_time))
                    return false;
                //time check
                if (record_time < from)
                    from = record_time;
                if (record_time > to)
                    to = record_time;

                return true;
            }
            catch (Exception exc) {
                log.Error("Unexpected error", exc);
                return false;
            }
        }

        /// <summary>
        /// The sorted block must follow the configuration table, so WriteConfig comes before
        /// Finish; the base Finish then finds no open block of its own to patch.
        /// </summary>
        public override void Finish() {
            sw.WriteToCea(bw, 0);
            records = sw.cntr;
            base.Finish();
        }

        /// <summary>
        /// The three mixed event types get a plain ExportBin; other archive types with a
        /// description get a sorting export whose buffer holds arcCount times arcLen bytes.
        /// </summary>
        public static ExportBin CreateExportClass(Stream stream, SmpMeasNameDB record, bool reverseOrder, byte arch, int arcCount, ushort arcLen) {
            QUADETOR.Structures.SMP.SmpArchiveTypes archType = (QUADETOR.Structures.SMP.SmpArchiveTypes)(arch);

            //Datum Zeit abfall - Gemischte
            if (archType == QUADETOR.Structures.SMP.SmpArchiveTypes.Event_Das_GM || archType == QUADETOR.Structures.SMP.SmpArchiveTypes.Event_Start_GM ||
                archType == QUADETOR.Structures.SMP.SmpArchiveTypes.Event_Stop_GM) {
                return new ExportBin(stream, record, arch, reverseOrder);
            }
            ArchDescriptionDB archDesc = ArchDescriptionDB.CreateArchiveDescription(arch, record.identifyDB);
            if (archDesc != null) {
                Stream buffer;
                long bufferSize = (long)arcCount * arcLen;
                // Buffers above 100,000,000 bytes go to a temp file (2,000,000 records of 60 bytes
                // make 120,000,000). The file is deleted right after opening, which
                // FileShare.Delete permits while the handle stays open, and a failed delete is
                // only logged.
                if (bufferSize > 100000000) {
                    string tempFile = ModelFunc.GetAppTempPath();
                    if (!Directory.Exists(tempFile))
                        Directory.CreateDirectory(tempFile);
                    tempFile = Path.Combine(tempFile, Path.GetRandomFileName());
                    buffer = new FileStream(tempFile, FileMode.Create, FileAccess.ReadWrite, FileShare.Delete);
                    try {
                        File.Delete(tempFile);
                    }
                    catch (Exception exc) {
                        log.Error(exc);
                    }
                }
                else {
                    buffer = new MemoryStream((int)bufferSize);
                }
                // SmpSimonMainDBBase types keep the caller's arcLen. Other types are instantiated
                // to ask getArcLen, which replaces arcLen while the buffer keeps the size computed
                // from the caller's value.
                if (archDesc.archType.IsSubclassOf(typeof(SmpSimonMainDBBase))) {
                    return new ExportBinSort(stream, buffer, record, arch, arcCount, arcLen);
                }
                else {
                    Object archiv = Activator.CreateInstance(archDesc.archType, new Object[] { record.Session });
                    if (archiv is QUADETOR.Structures.SMP.SmpArchiveBase) {
                        arcLen = (archiv as QUADETOR.Structures.SMP.SmpArchiveBase).getArcLen();
                        return new ExportBinSort(stream, buffer, record, arch, arcCount, arcLen);
                    }
                }
            }
            // Reached when no description exists or the type is not an SmpArchiveBase.
            return new ExportBin(stream, record, arch, reverseOrder);
        }
    }
}
