/*
 * Holds one stored oscilogram and turns its raw bytes into plot data. Data is a run of 16-byte
 * samples, grouped 32 to a 512-byte block. Each sample carries a big-endian 16-bit current and
 * voltage per phase, and 0x7FFF means no value. getTimeSeries gives sample times relative to the
 * event. getWave scales one channel and, for currents, can also report which set each run of
 * blocks belongs to, using marker blocks in the data.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace ENVIS.Model
{
	public class SmpArchivePqOscilogramDB : QUADETOR.Structures.SMP.SmpArchivePqOscilogram
    {
        public float[] getTimeSeries()
        {
            // Times are shifted so the event instant falls at zero; at 50 Hz, an event 0.1 s after
            // the start gives sample 160 a time of 0.
            float offset = (float)(TimeOfEventN - StartTime).TotalSeconds;
            int defFreq = conf != null ? conf.installConfig.defFreq : 50;
            float oneSample = defFreq == 60 ? 0.00069444446f : 1.0f / 50.0f / 32.0f;
            // One time per 16-byte sample, with a partial sample rounded up.
            int len = (Data.Length + 15) / 16;
            float[] result = new float[len];
            for (int i = 0; i < len; i++)
            {
                result[i] = i * oneSample - offset;
            }
            return result;
        }

        public float[] getWave(bool U, byte faze)
        {
            List<SetRange> sets;
            return getWave(U, faze, out sets, false);
        }

        public float[] getWave(bool U, byte faze, out List<SetRange> sets)
        {
            return getWave(U, faze, out sets, true);
        }

        float[] getWave(bool U, byte faze, out List<SetRange> sets, bool getSets)
        {
            // Set ranges are only gathered for currents.
            getSets &= !U;
            sets = new List<SetRange>();
            if (Data == null)
                return new float[] { };

            if (faze > 3)
                faze = 3;

            // Phase 3 sits at byte 0 of a sample and phase 0 at byte 12, with voltage 2 bytes
            // after current; for example, the voltage of phase 1 is read from bytes 10 and 11.
            int offset = U ? 2 : 0;
            offset += 4 * (3 - faze);

            float koeff;

            MTNMTP mtnmtp = new MTNMTP(conf, key.measName);

            if (U)
            {
                if (faze == (byte)3)
                    koeff = (float)CalU * mtnmtp.MTNNc;
                else
                    koeff = (float)CalU * mtnmtp.MTNc;
            }
            else
                koeff = (float)CalI * mtnmtp.MTPc[faze];

            int count = Data.Length / 16;
            float[] res = new float[count];

            int index;
            short val;
            // Blocks round up, so a partial trailing block is still read.
            int blocks = (count + 31) / 32;
            int blockLen = 32;
            byte cSet = 255;
            bool setRange = false;
            int start = 0;
            int outind = 0;
            bool is60hz = (conf != null ? conf.installConfig.defFreq : 50) == 60;
            for (int i = 0; i < blocks; i++)
            {
                if (i + 1 == blocks)
                {
                    // The last block may be short; blockLen is count mod 32, with 32 when the remainder
                    // is zero.
                    blockLen = count % 32;
                    if (blockLen == 0)
                        blockLen = 32;
                }
                if (is60hz)
                {
                    // At 60 Hz, every tenth block is dropped and the remaining blocks are packed
                    // together; for example, block 9 writes nothing and block 10 writes to output
                    // block 9.
                    outind = (i + 1) * 9 / 10;
                    if ((i % 10) == 9)
                        continue;
                }
                else
                    outind = i;
                if (!U && blockLen >= 2)
                {
                    index = i * 512;
                    val = (short)((Data[index] << 8) + Data[index + 1]);
                    // A current block is a marker when its first value is 0x7FFF and its second
                    // sample starts with a set number other than 255. A marker closes any open
                    // range under that set and is shown as NaN.
                    if (val == 0x7fff)
                    {
                        cSet = (byte)((Data[index + 16] << 8) + Data[index + 17]);
                        if (cSet != 255)
                        {
                            if (setRange)
                            {
                                sets.Add(new SetRange(cSet, start, outind * 32));
                                setRange = false;
                            }
                            for (int j = 0; j < blockLen; j++)
                                res[outind * 32 + j] = float.NaN;
                            continue;
                        }
                    }
                }
                // A range opens at the first data block after a marker.
                if (!setRange && getSets)
                {
                    start = outind * 32;
                    setRange = true;
                }
                for (int j = 0; j < blockLen; j++)
                {
                    index = offset + j * 16 + i * 512;
                    val = (short)((Data[index] << 8) + Data[index + 1]);
                    if (val == 0x7fff)
                        res[outind * 32 + j] = float.NaN;
                    else
                        res[outind * 32 + j] = val * koeff;
                }
            }
            if (is60hz && outind > 0)
            {
                // Trims the buffer to the blocks actually written; if the last block was a dropped
                // one, none of it is counted.
                count = outind * 32 + ((blocks - 1) % 10 == 9 ? 0 : blockLen);
                Array.Resize(ref res, count);
            }
            if (setRange && sets.Count > 0)
            {
                // The still-open final range is assigned to the next set after the last one
                // recorded, wrapping to 0 at the active feeder count when a configuration is
                // present.
                cSet = (byte)(sets[sets.Count - 1].Set + 1);
                if (conf != null)
                {
                    int feeders = conf.arcConfig.NumberOfActiveFeeders;
                    if (cSet >= feeders)
                        cSet = 0;
                }
                sets.Add(new SetRange(cSet, start, count));
            }
            return res;
        }

        /// <summary>
        /// Persisted key, set through SetPropertyValue so XPO tracks the change.
        /// </summary>
        SmpArchivePqOscilogramDBKey _key;
        [QUADETOR.Structures.QuantityDescript]
        [Persistent]
        [Key]
        public SmpArchivePqOscilogramDBKey key
        {
            get { return _key; }
            set { SetPropertyValue<SmpArchivePqOscilogramDBKey>("key", ref _key, value); }
        }

        SmpConfigsDB _conf;
        public SmpConfigsDB conf
        {
            get { return _conf; }
            set { _conf = value; }
        }

        public SmpArchivePqOscilogramDB(QUADETOR.Structures.ByteArray structure, Session session, SmpMeasNameDB measName, SmpConfigsDB config)
            : base(session)
        {
            fromByteArray(structure);
            conf = config;
            // Assigning through the field changes the stored struct itself, and the key's time and
            // wave index properties then forward to this object.
            _key.owner = this;
            _key.measName = measName;
        }

        public SmpArchivePqOscilogramDB(Session session)
            : base(session)
        {
            _key.owner = this;
        }
    }
}
