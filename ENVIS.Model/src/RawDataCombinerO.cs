/*
 * Groups raw sample blocks into one-minute records per measurement channel. Add places each block
 * in a 200 ms slot of the current minute. When a block falls outside that minute or has a
 * different block length, Add first flushes the buffered minute through Build. Build trims the
 * record to the first and last filled slots, joins each channel's blocks into one byte array, and
 * then resets all buffers through Clear. Passing a null block to Add flushes whatever is buffered.
 */
using System;
using DevExpress.Xpo;
using QUADETOR.Structures.SMP;

namespace ENVIS.Model
{
    public class RawDataCombinerO
    {
        /// <summary>
        /// Byte length of one block in the current minute; every stored block is expected to have
        /// this length.
        /// </summary>
        private int len;
        /// <summary>
        /// Set when a block of the matching channel arrived this minute; Build leaves channels
        /// without one as null.
        /// </summary>
        private bool U1e;
        private bool U2e;        
        private bool U3e;
        private bool UNe;
        private bool I1e;
        private bool I2e;
        private bool I3e;
        private bool INe;

        /// <summary>
        /// Each channel array holds 300 slots, one per 200 ms of the minute; a null slot means no
        /// block arrived for that slot.
        /// </summary>
        private byte[][] U1;
        private byte[][] U2;
        private byte[][] U3;
        private byte[][] UN;

        private byte[][] I1;
        private byte[][] I2;
        private byte[][] I3;
        private byte[][] IN;

        /// <summary>
        /// Start of the buffered minute, inclusive; MinValue means nothing is buffered.
        /// </summary>
        private DateTime Time = DateTime.MinValue;
        /// <summary>
        /// End of the buffered minute, exclusive, always one minute after Time.
        /// </summary>
        private DateTime Time2 = DateTime.MinValue;


        public RawDataCombinerO()
	    {
            
	    }

        /// <summary>
        /// Returns the finished record of the previous minute when this block starts a new one,
        /// otherwise null.
        /// </summary>
        public SmpArchiveRawDataDB Add(SmpArchiveVLNY data, SmpMeasNameDB record, SmpConfigsDB confs)
        {
            if (data == null)
                return Build(record, confs);

            SmpArchiveRawDataDB result = null;

            DateTime t = data.TimeN;
            int l = data.VLNY.Length;

            // On the first call the slot arrays have not been allocated yet, but Build then sees
            // Time at MinValue and calls Clear, which allocates them.
            if (t < Time || t >= Time2 || l != len)
            {
                result = Build(record, confs);

                // Rounds down to the whole minute, for example 12:34:56.7 becomes 12:34:00.
                Time = new DateTime(t.Ticks / (long)TimeSpan.TicksPerSecond / 60 * 60 * (long)TimeSpan.TicksPerSecond);
                Time2 =  Time.AddMinutes(1);

                len = l;
                
            }


            // For example, 56.7 s after the minute start gives 56700 / 200 = slot 283.
            int n = (int)((t - Time).Ticks / (200 * TimeSpan.TicksPerMillisecond)); //index 0...299 per minute



            // Phases 0 to 3 are the voltage channels and 128 to 131 the current channels; any
            // other phase stores nothing.
            switch (data.phase)
            {
                case 0:
                    U1[n] = data.VLNY;
                    U1e = true;
                    break;

                case 1:
                    U2[n] = data.VLNY;
                    U2e = true;
                    break;

                case 2:
                    U3[n] = data.VLNY;
                    U3e = true;
                    break;

                case 3:
                    UN[n] = data.VLNY;
                    UNe = true;
                    break;

                case 128:
                    I1[n] = data.VLNY;
                    I1e = true;
                    break;

                case 129:
                    I2[n] = data.VLNY;
                    I2e = true;
                    break;

                case 130:
                    I3[n] = data.VLNY;
                    I3e = true;
                    break;

                case 131:
                    IN[n] = data.VLNY;
                    INe = true;
                    break;
            }

            return result;
        }

        public void Clear()
        {
            U1e = false;
            U2e = false;
            U3e = false;
            UNe = false;
            I1e = false;
            I2e = false;
            I3e = false;
            INe = false;

            // A block seen twice for the same slot keeps only the later one.
            U1 = new byte[300][];
            U2 = new byte[300][];
            U3 = new byte[300][];
            UN = new byte[300][];
            I1 = new byte[300][];
            I2 = new byte[300][];
            I3 = new byte[300][];
            IN = new byte[300][];
            Time = DateTime.MinValue;
            Time2 = DateTime.MinValue;
        }

        /// <summary>
        /// Returns null when nothing is buffered; in every case the buffers are cleared afterwards.
        /// </summary>
        public SmpArchiveRawDataDB Build(SmpMeasNameDB rec, SmpConfigsDB confs)
        {
            if (Time == DateTime.MinValue)
            {
                Clear();
                return null;
            }

            int min = -1;//index első ciklus
            int max = -1;//index utolsó ciklus
            
            for (int i = 0; i < 300; i++)
            {
                if  (U1[i] != null || U2[i] != null || U3[i] != null || UN[i] != null ||
                     I1[i] != null || I2[i] != null  || I3[i] != null || IN[i] != null)
                {
                    min = i;
                    break;
                }
            }
            for (int i = 299; i >= min && i >= 0; i--)
            {
                if (U1[i] != null || U2[i] != null || U3[i] != null || UN[i] != null ||
                    I1[i] != null || I2[i] != null || I3[i] != null || IN[i] != null)
                {
                    max = i;
                    break;
                }
            }
            if (min == -1 || max == -1)
            {
                Clear();
                return null;
            } 

            // The record starts at the first filled slot, for example slot 2 gives Time plus 400
            // ms.
            SmpArchiveRawDataDB result = new SmpArchiveRawDataDB(rec.Session)
            {
                key = new SmpArchiveDBKey(rec, Time.AddMilliseconds(200 * min)),
                conf = confs
            };
            // For example, slots 2 to 4 with 8-byte blocks give 8 * 3 = 24 bytes per channel.
            int l = len * (max - min + 1);

            result.U1 = U1e ? CreateArray(U1, min, max, len, l) : null;
            result.U2 = U2e ? CreateArray(U2, min, max, len, l) : null;
            result.U3 = U3e ? CreateArray(U3, min, max, len, l) : null;
            result.UN = UNe ? CreateArray(UN, min, max, len, l) : null;
            result.I1 = I1e ? CreateArray(I1, min, max, len, l) : null;
            result.I2 = I2e ? CreateArray(I2, min, max, len, l) : null;
            result.I3 = I3e ? CreateArray(I3, min, max, len, l) : null;
            result.IN = INe ? CreateArray(IN, min, max, len, l) : null;

            Clear();

            return result;
        }

        /// <summary>
        /// Lays the blocks of slots min to max end to end, each at offset (slot - min) * len.
        /// </summary>
        private byte[] CreateArray(byte[][] data, int min, int max, int len, int l)
        {
            byte[] result = new byte[l];

            for (int i = min; i <= max; i++)
            {
                if (data[i] != null)
                    Array.Copy(data[i], 0, result, (i - min) * len, data[i].Length);
                else
                {
                    // An empty slot is filled with alternating bytes 127 and 255, so every slot
                    // takes up the same length.
                    int lenNext = (i - min + 1) * len;

                    for (int j = (i - min) * len; j < lenNext; j++)
                        result[j] = (j % 2 == 0) ? (byte)127 : (byte)255;
                }
            }

            return result;
        }
    }
}
