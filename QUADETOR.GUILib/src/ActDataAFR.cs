/*
 * Holds one live snapshot of the device, read over Modbus by ReadData and shown through string and
 * value properties. ReadData can first fetch an ADC waveform of up to 512 samples in 8 blocks,
 * then always reads an 11-register state block whose bytes fill the private fields. After a state
 * read it calls CalcRMS on the fresh waveform, which sets p1, p3, _f and _U. The properties only
 * format what the last successful ReadData stored.
 */
using System;
using System.ComponentModel;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace QUADETOR.GUILib
{
    public class ActDataAFR
    {
        /// <summary>
        /// Fractional sample positions of the first and third detected zero crossings, so p1..p3
        /// spans one full period; when no period is found they fall back to 0 and the buffer
        /// length.
        /// </summary>
        public float p1, p3;
        /// <summary>
        /// Waveform samples centred on zero, filled as (byte - 128) * c; replaced with a new
        /// 512-element array on every waveform read.
        /// </summary>
        public float[] wave;
        /// <summary>
        /// Scale factor applied to each centred ADC byte.
        /// </summary>
        internal float c = 2.83f;

        private byte[] Data;
        private float Temp;
        private byte ActR;
        private byte Typ;
        private byte PrevTyp;
        private byte MinR;
        private byte ResetSrc;
        private float _U, _f;
        private float Min,Max;
        private bool _Fan;
        public TimeSpan _Duration;

        public ActDataAFR()
        {

        }

        /// <summary>
        /// Reads the optional waveform and then the state block from devM.deviceUrl with function
        /// code 3. Each read is retried once on a null result, and the method returns whenever bw
        /// requests cancellation, leaving earlier fields unchanged.
        /// </summary>
        public void ReadData(DeviceManager devM, BackgroundWorker bw, bool readWave)
        {
            var dev = devM.devOp;
            ByteArray bar;
            if (readWave)
            {
                //Update ADC waveform register
                dev.GetModbusData(devM.deviceUrl, 3, 0x800, 1); // ADC waveform
                System.Threading.Thread.Sleep(25);

                //read Waveform
                wave = new float[0x200];
                byte[] bs;
                int j;
                // Block i covers 0x20 registers from 0x1000 + i * 0x20, and its bytes go to wave[i
                // * 0x40 ...]; e.g. block 2 reads from 0x1040 into samples 128 to 191.
                for (int i = 0; i < 8; i++)
                {
                    bar = devM.devOp.GetModbusData(devM.deviceUrl, 3, 0x1000 + i * 0x20, 32); // ADC waveform
                    if (bw.CancellationPending) return;
                    if (bar == null) bar = devM.devOp.GetModbusData(devM.deviceUrl, 3, 0x1000 + i * 0x20, 32); // ADC waveform
                    if (bw.CancellationPending) return;
                    // On a second failure the remaining blocks are skipped and their samples stay
                    // 0.
                    if (bar == null) break;
                    bs = bar.bytes;
                    if (bs == null)
                        break;
                    j = bs.Length;
                    for (int k = 0; k < j; k++)
                    {
                        // Centres the unsigned byte; e.g. byte 138 gives (138 - 128) * 2.83 = 28.3
                        // and byte 128 gives 0.
                        wave[i * 0x40 + k] = (bs[k] - 128) * c;
                    }
                    // A short block is treated as the end of the waveform.
                    if (j < 0x40) break;
                }
            }
            //read state
            bar = devM.devOp.GetModbusData(devM.deviceUrl, 3, 0x1100, 11); // system state
            if (bw.CancellationPending) return;
            if (bar == null) bar = devM.devOp.GetModbusData(devM.deviceUrl, 3, 0x1100, 11); // actual values
            if (bw.CancellationPending) return;
            // If both state reads fail, all state fields and the last waveform results keep their
            // previous values.
            if (bar == null) return;
            Data = bar.bytes;
            Typ = Data[2];
            PrevTyp = Data[3];
            Temp = DataLogerItem.CalcT((Data[4] << 8) | (Data[5]));
            ResetSrc = Data[7];
            // Bytes 8..11 form a big-endian count of seconds, scaled by 10,000,000 ticks per
            // second; e.g. 00 00 0E 10 = 3600 gives one hour.
            _Duration = new TimeSpan(((Data[8] << 24) | (Data[9] << 16) | (Data[10] << 8) | Data[11]) * 10000000L);
            // Inverts the 5-bit stage; e.g. Data[12] = 0x1F gives 0 and Data[12] = 0 gives 31.
            // CalcRMS uses this value to pick the sample rate.
            ActR = (byte)(0x1f - Data[12]);
            MinR = Data[13];
            _Fan = ((Data[15] & 0x01) == 0x01);
            if(readWave)
                CalcRMS(wave, ActR);
        }

        /// <summary>
        /// Finds zero crossings with hysteresis, derives frequency from the span p1..p3 and the
        /// stage-dependent sample rate, and takes the RMS of the samples inside that span.
        /// </summary>
        private void CalcRMS(float[] wave ,byte R)
        {
            int l = wave.Length;
            int p1n = 0;
            // A crossing counts only after the signal has gone above +10 and below -10, in either
            // order, so noise near zero is not counted.
            float lev1 = 10, lev0 = -10;
            int i0 = -1, i1 = -1;
            float i;
            float cross;
            double pom;
            // Defaults used when fewer than three crossings are found: p1 stays 0 until the first
            // crossing, and p3 stays l until the third.
            p1 = 0; p3 = l;

            Min = 0;Max = 0;
            for (int k = 0; k < l; k++)
            {
                i = wave[k];
                if (i > lev1)
                {
                    i0 = k;
                    if (i1 != -1)
                    {
                        // Linear interpolation between the last samples beyond each threshold;
                        // e.g. i1 = 5 at -12 and i0 = 6 at +12 give (6 - 5) * 12 / (-24) + 6 =
                        // 5.5. Both indices are then reset, so the next crossing needs both
                        // thresholds passed again.
                        cross = (i0 - i1) * wave[i0] / (wave[i1] - wave[i0]) + i0; // using linear approximation
                        if (p1n == 0) p1 = cross; else if (p1n == 2) p3 = cross;
                        i0 = -1; i1 = -1; p1n++;
                    }
                }
                else if (i < lev0)
                {
                    i1 = k;
                    if (i0 != -1)
                    {
                        cross = (i0 - i1) * wave[i0] / (wave[i1] - wave[i0]) + i0; // using linear approximation
                        if (p1n == 0) p1 = cross; else if (p1n == 2) p3 = cross;
                        i0 = -1; i1 = -1; p1n++;
                    }
                }
                if (i > Max) Max = i;
                if (i < Min) Min = i;
            }
            // Min starts at 0 and Max at 0, so a peak below about 6.67 on either side discards the
            // crossings and uses the whole buffer.
            if (Min * 1.5 > lev0 || Max * 1.5 < lev1) { p1 = 0; p3 = l; } // if amplitude is small

            // Sample rate in Hz: 11520 for stage 0, 11333 for stages 16 and above, and 11400
            // otherwise.
            float fs=11400;
            switch (R)
            {
                case 0: fs = 11520; break;
                default: if (R >= 16) fs = 11333; break;
            }
            // For example, p1 = 10 and p3 = 238 at 11400 give 11400 / 228 = 50. With no crossing
            // at all the result is negative infinity.
            _f = p1n > 0 ? 1 / (p3 - p1) * fs : float.NegativeInfinity;
            pom = 0;
            // Rounds the fractional crossings to sample indices; the upper index is exclusive.
            int p1i = (int)(p1 + 0.5f), p3i = (int)(p3 + 0.5f);
            for (int k = p1i;k < p3i; k++)
            {
                pom += (wave[k] * wave[k]);
            }
            // Square root of the mean square over p1i..p3i; with the fallback span this covers the
            // whole buffer.
            _U = (float)Math.Sqrt(pom / (p3i - p1i));
        }

        public string DataS
        {
            get { return new ByteArray(Data).toHexString(); }
        }
        public string Temperature
        {
            get { return QUADETORConvert.DoubleToString(Temp, 3); }
        }
        public byte Rstage
        {
            get { return ActR; }
        }
        public byte MaxRStage
        {
            get { return MinR; }
        }
        public string TypStr
        {
            get {
                // The top three bits select the state group; the lower five bits are not used
                // here.
                switch (Typ >> 5) {
                    case 0: return global::Resources.GlobalTR.MicrocontrollerStart;
                    case 1: return global::Resources.GlobalTR.NormalSystemVoltage;
                    case 2: return global::Resources.GlobalTR.Activation;
                    case 3: return global::Resources.GlobalTR.DCActivation;
                    case 4: return global::Resources.GlobalTR.Overtemperature;
                    case 5: return global::Resources.GlobalTR.LowSystemVoltage;
                    // In group 7, the values 254 and 255 are shown as top of record; 224 to 253
                    // use the other text.
                    case 7: if (Typ >= 254) return global::Resources.GlobalTR.TopOfRecord; else return global::Resources.GlobalTR.OffLowMikrocontrolerSupplyVoltage;
                    default: return "N/A";
                }
            }
        }
        public string PrevState
        {
            get
            {
                switch (PrevTyp >> 5)
                {
                    case 0: return global::Resources.GlobalTR.MicrocontrollerStart;
                    case 1: return global::Resources.GlobalTR.NormalSystemVoltage;
                    case 2: return global::Resources.GlobalTR.Activation;
                    case 3: return global::Resources.GlobalTR.DCActivation;
                    case 4: return global::Resources.GlobalTR.Overtemperature;
                    case 5: return global::Resources.GlobalTR.LowSystemVoltage;
                    case 7: if (PrevTyp >= 254) return global::Resources.GlobalTR.TopOfRecord; else return global::Resources.GlobalTR.OffLowMikrocontrolerSupplyVoltage;
                    default: return "N/A";
                }
            }
        }
        public TimeSpan Duration 
        {
            get { return _Duration; }
        }
        public string ResetSource
        {
            get
            {
                // Codes 1, 2, 4, 5 and 8 have fixed texts; any other value is shown as two hex
                // digits, e.g. 16 gives "0x10".
                switch (ResetSrc)
                {
                    case 0: return "No reset ~!!!";
                    case 1: return "Power-on reset (" + global::Resources.GlobalTR.NormalStart + ")";
                    case 2: return "External reset (" + global::Resources.GlobalTR.AfterProgramming + ")";
                    case 4: return "Brown-out reset (" + global::Resources.GlobalTR.NormalStart + ")";
                    case 5: return "Power-on + Brown-out reset";
                    case 8: return "Watchdog reset (" + global::Resources.GlobalTR.AbnormalSituation + ")";
                    default: return "0x" + ResetSrc.ToString("X2");
                }
            }
        }
        public string U
        {
            get { return QUADETORConvert.DoubleToString(_U, 3); }
        }
        public string f
        {
            get { return QUADETORConvert.DoubleToString(_f, 3); }
        }
        public bool Fan
        {
            get { return _Fan; }
        }
    }
}
