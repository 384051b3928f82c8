/*
 * Merges a stream of oscilogram fragments into whole records, holding the one being built in
 * COscilogram. Each fragment is passed to Add. If its measurement, start time and event time match
 * the held record, its data is laid into that record at the 512-byte block given by its wave
 * index. If they don't match, the held record is finished and returned, and the fragment starts a
 * new one. A null Add returns the held record and clears it. Padding uses byte pairs 127, 255,
 * which read big-endian as 0x7FFF, the value getWave shows as NaN.
 */
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using System;

namespace ENVIS.Model
{
    public class PQOscilogramCombiner
    {
        /// <summary>
        /// The record being assembled, or null when nothing is held.
        /// </summary>
        SmpArchivePqOscilogramDB COscilogram;
        public PQOscilogramCombiner()
        {
        }

        public SmpArchivePqOscilogramDB Add(SmpArchivePqOscilogramDB oscilogram)
        {
            // A null argument forwards null record and config, which takes the flush path of the
            // other overload.
            return Add(oscilogram, oscilogram == null ? null : oscilogram.key.measName, oscilogram == null ? null : oscilogram.conf );
        }

        public SmpArchivePqOscilogramDB Add(SmpArchivePqOscilogram oscilogram, SmpMeasNameDB record, SmpConfigsDB conf)
        {
            SmpArchivePqOscilogramDB Result;
            if (oscilogram == null)
            {
                Result = COscilogram;
                COscilogram = null;
                return Result;
            }
            // The first fragment only starts a record and returns null, since later fragments may
            // still extend it.
            if (COscilogram == null)
            {
                NewOscilogram(oscilogram, record, conf);
            }
            else
            {
                SmpArchivePqOscilogramDBKey key = COscilogram.key;
                // A difference in any of the three key parts means a different record, so the
                // finished one is returned and the fragment starts the next.
                if ((key.measName != record)
                    || (key.Time != oscilogram.StartTime)
                    || (key.TimeOfEvent != oscilogram.TimeOfEventN))
                {
                    Result = COscilogram;
                    NewOscilogram(oscilogram, record, conf); 
                    return Result;
                }
                byte[] data1, data2;           
                if (oscilogram.Data != null)
                {                    
                    // A wave index of 255 is treated as already placed from block 0, so the data
                    // is not shifted; for example, index 3 shifts it to byte 1536.
                    data1 = ExpandBA(oscilogram.Data, oscilogram.WaveIndexN < 255 ? oscilogram.WaveIndexN : 0);
                    data2 = COscilogram.Data;
                    CombineBA(ref data2, data1);
                    COscilogram.Data = data2;                    
                }
            }
            return null;
        }

        void NewOscilogram(SmpArchivePqOscilogram oscilogram, SmpMeasNameDB record, SmpConfigsDB conf)
        {
            // record must be non-null here, because its Session creates the new object.
            COscilogram = new SmpArchivePqOscilogramDB(record.Session);
            COscilogram.CalI = oscilogram.CalI;
            COscilogram.CalU = oscilogram.CalU;
            COscilogram.conf = conf;
            COscilogram.key = new SmpArchivePqOscilogramDBKey { 
                owner = COscilogram,
                measName = record                
            };
            COscilogram.TimeOfEventN = oscilogram.TimeOfEventN;
            COscilogram.StartTime = oscilogram.StartTime;
            COscilogram.Data = oscilogram.Data;
            if ((oscilogram.WaveIndexN > 0)
                && (oscilogram.WaveIndexN < 255)
                && (COscilogram.Data != null))
            {
                COscilogram.Data = ExpandBA(COscilogram.Data, oscilogram.WaveIndexN);                
            }
            // After this, the held record's data counts as laid out from block 0.
            COscilogram.WaveIndexN = 255;
        }

        /// <summary>
        /// Returns a copy of bytes placed after index filler blocks of 512 bytes; for example,
        /// index 2 and 100 bytes give 1124 bytes with the data starting at byte 1024.
        /// </summary>
        private static byte[] ExpandBA(byte[] bytes, int index)
        {
            int length = bytes.Length;
            byte[] res = new byte[(index * 512) + length];
            int ind = index * 512;
            for (int index1 = 0; index1 < res.Length; index1++)
            {
                res[index1] = (index1 % 2) == 1 ? (byte)255 : (byte)127;
            }
            Array.Copy(bytes, 0, res, ind, length);
            return res;
        }

        /// <summary>
        /// First grows bytes to the length of addBytes and fills the new tail with filler. It then
        /// copies addBytes over bytes block by block. A block made only of filler is skipped, so it
        /// does not erase data already held at that position.
        /// </summary>
        private static void CombineBA(ref byte[] bytes, byte[] addBytes)
        {
            if (bytes == null)
            {
                bytes = addBytes;
                return;
            }

            int length = bytes.Length;
            if (length < addBytes.Length)
                Array.Resize(ref bytes, addBytes.Length);

            for (int i = length; i < bytes.Length; i++)
            {
                bytes[i] = (i % 2) == 1 ? (byte)255 : (byte)127;
            }
            // For example, 1300 bytes give 3 blocks, and the last one is checked over only 276
            // bytes.
            int blocks = (addBytes.Length + 511) / 512;
            int rest = addBytes.Length % 512;
            bool join = true;
            int val;
            for (int index = 0; index < blocks; index++)
            {
                    join = true;
                    length = rest > 0 && blocks == index + 1 ? rest : 512;
                    for (int j = 0; j < length; j++)
                    {
                        val = (j % 2) == 1 ? 255 : 127;
                        if (addBytes[(index * 512) + j] != val)
                        {
                            join = false;
                            break;
                        }
                    }
                if (!join)
                    Array.Copy(addBytes, index * 512,
                    bytes, index * 512, length);
            }
        }

    }
}
