/*
 * Merges a stream of PQ event trend records into combined records, one per measurement,
 * configuration, start time, event time and phase group. Callers feed records to Add in order. The
 * record being built is kept in CTrend and is handed back only when a non-matching record arrives,
 * or when Add is called with null to flush it. Single-phase parts carry their phase in bits 4 and
 * 5 of a working phase value. That value decides whether their voltage and current land in the
 * first, second or third channel pair.
 */
using QUADETOR.Structures.SMP;

namespace ENVIS.Model
{
    public class PQTrendCombiner
    {
        SmpArchivePqEventTrendArchiveDB CTrend;

        public PQTrendCombiner() { }

        /// <summary>
        /// Takes the measurement and configuration from the record itself; a null record acts as a
        /// flush.
        /// </summary>
        public SmpArchivePqEventTrendArchiveDB Add(SmpArchivePqEventTrendArchiveDB PQ)
        {
            return Add(PQ, PQ == null ? null : PQ.key.measName, PQ == null ? null : PQ.conf);
        }

        /// <summary>
        /// Returns null while a record is merged or starts the first trend, and returns the
        /// finished trend otherwise. When PQ is not null, record must be non-null, because a new
        /// trend takes its session from it.
        /// </summary>
        public SmpArchivePqEventTrendArchiveDB Add(SmpArchivePqEventTrendArchive PQ, SmpMeasNameDB record, SmpConfigsDB confs)
        {
            if (PQ == null)
            {
                SmpArchivePqEventTrendArchiveDB ret = CTrend;
                CTrend = null;
                return ret;
            }

            int ph = PQ.PhaseN - 1;

            bool nph = false;
            // A record without current data and without the extra channels is a single-phase part.
            // Its phase is moved into bits 4 and 5 so its channels move to the matching slot.
            if (ph < 3)
            {
                if (PQ is SmpArchivePqEventTrendArchiveDB)
                {
                    SmpArchivePqEventTrendArchiveDB a = PQ as SmpArchivePqEventTrendArchiveDB;
                    nph = a.DataI == null && a.DataI2 == null && a.DataI3 == null && a.DataU2 == null && a.DataU3 == null;
                }
                else
                {
                    nph = PQ.DataI == null;
                }
            }
            // Example: PhaseN 2 gives ph 1, which is shifted to 16. Its low four bits are then 0,
            // and pPhase later reads 1.
            if (nph)
                ph = ph << 4;
            if (CTrend == null)
            {
                NewTrend(PQ, record, confs, (byte)(ph + 1));
            }
            else
            {
                // Matching compares only the low four phase bits. Single-phase parts of phases 1
                // to 3 therefore all match a trend whose stored phase bits are 0.
                if (record == CTrend.key.measName && confs == CTrend.conf && PQ.StartTime == CTrend.StartTime && PQ.TimeOfEventN == CTrend.TimeOfEventN && (ph & 15) == (CTrend.PhaseN - 1 & 15))
                {
                    SmpArchivePqEventTrendArchiveDB temp = new SmpArchivePqEventTrendArchiveDB(PQ.Session);

                    int pPhase = ((ph & 48) >> 4);
                    // The incoming arrays go into a temporary record, so they can be moved to the
                    // channel pair for their phase without altering PQ.
                    CopyBytes(PQ, temp);
                    if (pPhase == 1)
                    {
                        temp.DataI2 = temp.DataI;
                        temp.DataU2 = temp.Data;
                        temp.DataI = null;
                        temp.Data = null;
                    }
                    else if (pPhase == 2)
                    {
                        temp.DataI3 = temp.DataI;
                        temp.DataU3 = temp.Data;
                        temp.DataI = null;
                        temp.Data = null;
                    }

                    // Only channels that are not absent (null or all 0xFF) overwrite the trend.
                    // Parts of different phases thus fill different slots, and a later part
                    // replaces an earlier one in the same slot.
                    if (!SmpArchivePqEventTrendArchiveDB.isNull(temp.DataI))
                        CTrend.DataI = temp.DataI;
                    if (!SmpArchivePqEventTrendArchiveDB.isNull(temp.DataI2))
                        CTrend.DataI2 = temp.DataI2;
                    if (!SmpArchivePqEventTrendArchiveDB.isNull(temp.DataI3))
                        CTrend.DataI3 = temp.DataI3;

                    if (!SmpArchivePqEventTrendArchiveDB.isNull(temp.Data))
                        CTrend.Data = temp.Data;
                    if (!SmpArchivePqEventTrendArchiveDB.isNull(temp.DataU2))
                        CTrend.DataU2 = temp.DataU2;
                    if (!SmpArchivePqEventTrendArchiveDB.isNull(temp.DataU3))
                        CTrend.DataU3 = temp.DataU3;
                }
                else
                {
                    // A non-matching record closes the current trend and starts a new one from
                    // itself.
                    SmpArchivePqEventTrendArchiveDB preRet = CTrend;
                    NewTrend(PQ, record, confs, (byte)(ph + 1));
                    return preRet;                    
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps the phase exactly as the record carries it, with no shift into bits 4 and 5.
        /// </summary>
        private void NewTrend(SmpArchivePqEventTrendArchive PQ, SmpMeasNameDB record, SmpConfigsDB confs)
        {
            NewTrend(PQ, record, confs, PQ.PhaseN);
        }

        private void NewTrend(SmpArchivePqEventTrendArchive PQ, SmpMeasNameDB record, SmpConfigsDB confs, byte PhasePQ)
        {
            CTrend = new SmpArchivePqEventTrendArchiveDB(record.Session);
            CTrend.conf = confs;
            CTrend.key = new SmpArchivePqEventTrendArchiveDBKey() { owner = CTrend, measName = (SmpMeasNameDB)record };
            
            CTrend.StartTime = PQ.StartTime;
            CTrend.TimeOfEventN = PQ.TimeOfEventN;
            CTrend.PhaseN = PhasePQ;


            // pPhase 1 or 2 moves the copied voltage and current pair to the second or third slot;
            // pPhase 0 leaves it in the first.
            int pPhase = ((CTrend.PhaseN - 1 & 48) >> 4);
            CopyBytes(PQ, CTrend);
            if (pPhase == 1)
            {
                CTrend.DataI2 = CTrend.DataI;
                CTrend.DataU2 = CTrend.Data;
                CTrend.Data = null;
                CTrend.DataI = null;
            }
            else if (pPhase == 2)
            {
                CTrend.DataI3 = CTrend.DataI;
                CTrend.DataU3 = CTrend.Data;
                CTrend.Data = null;
                CTrend.DataI = null;
            }

            // Mask 0xcf clears bits 4 and 5, so the stored phase keeps only the low bits; for
            // example, working value 16 is stored as PhaseN 1.
            CTrend.PhaseN = (byte)((CTrend.PhaseN - 1 & 0xcf) + 1);
        }

        /// <summary>
        /// Assigns array references, not contents, so source and target share the same arrays
        /// afterwards. The four extra channels are copied only when both records are of the DB
        /// type.
        /// </summary>
        private void CopyBytes(SmpArchivePqEventTrendArchive From, SmpArchivePqEventTrendArchive To)
        {
            To.Data = From.Data;
            To.DataI = From.DataI;
            if (From is SmpArchivePqEventTrendArchiveDB && To is SmpArchivePqEventTrendArchiveDB)
            {
                SmpArchivePqEventTrendArchiveDB p = (From as SmpArchivePqEventTrendArchiveDB);
                (To as SmpArchivePqEventTrendArchiveDB).DataU2 = p.DataU2;
                (To as SmpArchivePqEventTrendArchiveDB).DataI2 = p.DataI2;
                (To as SmpArchivePqEventTrendArchiveDB).DataU3 = p.DataU3;
                (To as SmpArchivePqEventTrendArchiveDB).DataI3 = p.DataI3;
            }
        }
    }
}
