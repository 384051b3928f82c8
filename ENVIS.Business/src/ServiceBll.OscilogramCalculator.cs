/*
 * Turns waveform arrays stored in archive rows into a running RMS series written to a new archive.
 * The OscilogramCalculator constructor creates a measurement record and a one-float archive
 * definition, then opens a UniAppender on them. SetType must bind the float[] source property
 * before AddData is called for each row in turn. AddData aligns to a zero crossing and sums
 * squared samples into half-period totals that carry over between calls. Each time a half period
 * closes after an earlier one, it writes the RMS of those two halves. Finish closes the appender;
 * Dinfo and I4Info are field holders used by EmiArchiveBuilder.
 */
using DevExpress.Xpo;
using ENVIS.Model;
using QUADETOR.Structures;
using QUADETOR.Types;
using System;
using System.ComponentModel;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        public partial class UniversalArchiveDownloader
        {
            public partial class StoreClass
            {
                public partial class EmiArchiveBuilder
                {
                    public class Dinfo
                    {

                        public PropDesc Descriptor;
                        public bool IsEl;
                        public bool IsSecondary;
                        public bool master;
                        public string name = "";
                        public int phase;
                        public int len;
                        public int cnt;
                        /// <summary>
                        /// Starts at -1 until a position is assigned.
                        /// </summary>
                        public int StartPos = -1;




                        #region ICloneable Members
                        /// <summary>
                        /// MemberwiseClone copies every field, and Descriptor is then replaced by
                        /// its own clone, so the copy never shares the descriptor with the
                        /// original; Descriptor must not be null here.
                        /// </summary>
                        public Dinfo Clone()
                        {
                            Dinfo res = MemberwiseClone() as Dinfo;
                            res.Descriptor = Descriptor.Clone();
                            return res;
                        }

                        public override string ToString()
                        {
                            if (Descriptor != null)
                            {
                                // Shows the descriptor, EL or MAIN from IsEl, V for a
                                // VirtualPropDesc, then StartPos.
                                return Descriptor + "   " + (IsEl ? "EL " : "MAIN ") + (Descriptor is VirtualPropDesc ? "V " : "") + StartPos;
                            }

                            return base.ToString();
                        }
                        #endregion
                    }
                    public class I4Info
                    {
                        public int idDevice;
                        public int idFeeder;
                        public int idDataPos;
                        public Mitem Item;
                    }
                }

                private class OscilogramCalculator
                {
                    string propNameSrc;
                    PropertyDescEx prop;
                    UniAppender appender;
                    /// <summary>
                    /// Running state shared across AddData calls: sampleCounter and sum cover the
                    /// half period now filling, and lastSampleCounter and sumL cover the previous
                    /// completed one.
                    /// </summary>
                    int sampleCounter, lastSampleCounter;
                    double sum, sumL;
                    /// <summary>
                    /// vytvoření zprostředkovatele výpočtu osciligramů
                    /// </summary>
                    /// <param name="propNameSrc">jméno property zdrojového osciligramu</param>
                    /// <param name="quant">odkaz na skupinu dat výsledné veličiny</param>
                    /// <param name="ds">úložiště dat</param>
                    /// <param name="s">Session dat</param>
                    /// <param name="record">původní SmpMeasNamedDB</param>
                    public OscilogramCalculator(string propNameSrc, QuantityDescriptAttribute quant, UniDataStore ds, Session s, SmpMeasNameDB record)
                    {
                        this.propNameSrc = propNameSrc;
                        // The new record's name is the source name plus "_" plus the quantity's
                        // user name, and it keeps the source record's identify object.
                        SmpMeasNameDB mn = new SmpMeasNameDB(record.measName + "_" + quant.userName, s, record.identifyDB);
                        // The record returned by the store is used from here on, not the locally
                        // built instance.
                        mn = ds.SaveRecord(mn);

                        //tvorba nové archivní definice
                        UniTypeDescription ttdesc = new UniTypeDescription();
                        // The definition holds one big-endian float column described by the
                        // quantity's name, unit, group and subgroup.
                        ttdesc.Props.Add(new UniPropDesc(typeof(float), quant.userName, quant.unit, quant.group, quant.subgroup, 1, quant.DataType, 0, 0, 4) { BigEndian=true});
                        ttdesc.CheckProps();//optimalizuje velikosti
                        UniArchiveDefinition aroDef = new UniArchiveDefinition(ttdesc, s);
                        aroDef = ds.SaveArchiveDef(aroDef);

                        appender = new UniAppender(mn, aroDef, 0, 10, ds, s);
                    }

                    /// <summary>
                    /// nastavit source Structure, pro offline používání, kde není prop připojeno
                    /// </summary>
                    /// <param name="t">Source Type</param>
                    /// <returns>Jestli je prop float[]</returns>
                    public bool SetType(Type t)
                    {
                        // prop stays null when the name is not found, and then the method returns
                        // false; AddData relies on prop, so it should only be called after this
                        // returned true.
                        prop = PropertyDescEx.GetByName2(propNameSrc, t);
                        return prop != null && prop.GetReturnType() == typeof(float[]);
                    }

                    /// <summary>
                    /// Data ve float[] 60s, filter 
                    /// </summary>
                    /// <param name="row"></param>
                    /// <param name="spp"></param>
                    public void AddData(UniArchiveBase row, ushort skip, ushort spp, float sampling, DateTime time)
                    {
                        float[] data = (float[])prop.GetValue(row);
                        int osclen = data.Length;
                        float f;
                        // One buffer is reused for every output row; resetting counter to 0 before
                        // each append writes the timestamp and value from the start again.
                        ByteArray ba = new ByteArray(12);
                        bool Dirty = false;
                        bool TooFar;
                        int spp2 = spp / 2;

                        // Passes half a period as the largest gap between the threshold crossings
                        // that findFirstZero accepts.
                        int fz = findFirstZero(data, spp2, skip);
                        if (fz >= 0)
                        {
                            // Folds the crossing into the first half period after skip, e.g. skip
                            // 0, spp2 64, crossing at 70 gives 6.
                            fz = (fz - skip) % spp2 + skip;
                            // halfPeriodLength is the length the half-period split by this block would have;
                            // if it is more than 5 samples away from spp2, the carried sums are
                            // dropped and counting starts again.
                            int halfPeriodLength = sampleCounter + fz - skip;
                            // With spp2 64 the accepted lengths are 59 to 69, e.g. 58 samples
                            // carried from the last row plus a crossing at 6 gives 64, which
                            // closes the half period.
                            if (halfPeriodLength > spp2 + 5 || halfPeriodLength < spp2 - 5)
                            {
                                // After a reset, the samples before the crossing are dropped and
                                // the main loop starts counting at fz.
                                sampleCounter = 0; sum = 0; lastSampleCounter = 0; sumL = 0;
                            }
                            else
                            {
                                for (int i = skip; i < fz; i++) { f = data[i]; sum += f * f; sampleCounter++; }
                                if (lastSampleCounter > 0)
                                {
                                    ba.counter = 0;
                                    // The point is stamped at the last sample before the crossing,
                                    // (fz - 1) / sampling seconds after the row time.
                                    ba.append_DateTime_BE(time.AddSeconds((fz - 1) / sampling));
                                    // The RMS spans both half periods, e.g. sums over 64 + 64
                                    // samples are divided by 128 before the square root.
                                    ba.append_float_BE((float)Math.Sqrt((sum + sumL) / (sampleCounter + lastSampleCounter)));
                                    Dirty |= appender.AddRow(ba, out TooFar);
                                }

                                lastSampleCounter = sampleCounter; sumL = sum; sampleCounter = 0; sum = 0;
                            }
                        }
                        else
                        {
                            // With no crossing found, the loop starts at skip and keeps adding to
                            // the carried sums without realigning.
                            fz = skip;
                        }

                        for (int i = fz; i < osclen; i++)
                        {
                            f = data[i]; sum += f * f; sampleCounter++;
                            // A half period closes every spp2 samples from the aligned start;
                            // output points are therefore half a period apart, each covering a
                            // full period that overlaps the previous one.
                            if (sampleCounter >= spp2)
                            {
                                if (lastSampleCounter > 0)
                                {
                                    ba.counter = 0;
                                    // The timestamp is the sample index divided by the sampling
                                    // rate, in seconds after the row time.
                                    ba.append_DateTime_BE(time.AddSeconds(i / sampling));
                                    ba.append_float_BE((float)Math.Sqrt((sum + sumL) / (sampleCounter + lastSampleCounter)));
                                    Dirty |= appender.AddRow(ba, out TooFar);
                                }

                                lastSampleCounter = sampleCounter; sumL = sum; sampleCounter = 0; sum = 0;
                            }
                        }
                    }
                    /// <summary>
                    /// Scans from skip for the last sample below -10 and the last above +10. Once
                    /// both exist and are fewer than maxInd samples apart, it returns the first
                    /// sample from the earlier one onward that is at or past zero in the direction
                    /// of travel, or -1.
                    /// </summary>
                    int findFirstZero(float[] data, int maxInd, int skip)
                    {
                        int maxMin = -maxInd;
                        float min = -10, max = 10;
                        int N = data.Length;
                        int fMin = -1, fMax = -1, item;
                        for (int i = skip; i < N; i++)
                        {
                            if (data[i] < min) fMin = i;
                            if (data[i] > max) fMax = i;

                            item = fMax - fMin;
                            if (item > 0 && item < maxInd)
                            {
                                if (fMax >= 0 && fMin >= 0)
                                {
                                    // Rising case: the low sample comes first, so the result is
                                    // the first non-negative value after it.
                                    for (i = fMin + 1; i <= fMax; i++) if (data[i] >= 0) return i;
                                    return -1;
                                }
                            }
                            else if (item < 0 && item > maxMin)
                            {
                                if (fMax >= 0 && fMin >= 0)
                                {
                                    // Falling case: the high sample comes first, so the result is
                                    // the first value at or below zero after it.
                                    for (i = fMax + 1; i <= fMin; i++) if (data[i] <= 0) return i;
                                    return -1;
                                }
                            }
                        }
                        return -1;
                    }
                    /// <summary>
                    /// Half-period sums still held in the running state are not written; only the
                    /// appender is finished.
                    /// </summary>
                    public void Finish()
                    {
                        appender.Finish(true);
                    }
                }



                public delegate DateRange ExportFileUniDelegate(UniDataStore ds, SmpMeasNameDB record, ArchDescriptionDB archive, RowCollection rc, BackgroundWorker worker, DateRange range, DownloadProgressSummary dps, Object s, uint aggregation, bool roundTime, bool syncTick, int average);

            }
        }
    }
}
