/*
 * Converts an output configuration block between its bytes and its fields, in either a 20-byte or
 * a 30-byte layout. fromByteArray reads the fields in a fixed order from offset 0, with 16-bit
 * numbers big-endian, and sets VerzeA when it sees the longer layout. toByteArray writes the same
 * order back and uses VerzeA to pick both the buffer size and whether the analogue output fields
 * are included.
 */
using System;
using System.Windows.Forms;
using QUADETOR.Communication;

namespace QUADETOR.Structures.SMY_Z
{
    public class SmyzOutputConfig : QuadetorStructure
    {
        /// <summary>
        /// Set only when a 30-byte block is read; it selects the 30-byte layout on write.
        /// </summary>
        public bool VerzeA = false;

        /////// PROPERTY //////
        private byte _PulseOut;
        /// <summary>
        /// fromByteArray fills each array with two elements. The parameterless constructor leaves
        /// them null, so they must be assigned before toByteArray indexes them.
        /// </summary>
        private UInt16[] _rkWh;
        private UInt16[] _Limit;
        private UInt16[] _Hysteresis;
        private byte[] _DelayTime;
        private byte[] _ReleCfg;
		/// <summary>
		/// Trailing 3 bytes read and written back unchanged, keeping the block at full length.
		/// </summary>
		private byte[] _Res;
        /// <summary>
        /// These are public fields rather than properties, so changing them raises no
        /// SetPropertyValue notification. Their preset arrays let a 30-byte write go ahead even if
        /// no 30-byte block has been read.
        /// </summary>
        public byte[] AOutCfg = new byte[2];
        public UInt16[] AOutMargin0 = new UInt16[2];
        public UInt16[] AOutMargin20 = new UInt16[2];

        public byte PulseOut
        {
            get { return _PulseOut; }
            set { SetPropertyValue("PulseOut", ref this._PulseOut, value); }
        }
        public UInt16[] rkWh
        {
            get { return _rkWh; }
            set { SetPropertyValue("rkWh", ref this._rkWh, value); }
        }
        public UInt16[] Limit
        {
            get { return _Limit; }
            set { SetPropertyValue("Limit", ref this._Limit, value); }
        }
        public UInt16[] Hysteresis
        {
            get { return _Hysteresis; }
            set { SetPropertyValue("Hysteresis", ref this._Hysteresis, value); }
        }
        public byte[] DelayTime
        {
            get { return _DelayTime; }
            set { SetPropertyValue("DelayTime", ref this._DelayTime, value); }
        }
        public byte[] ReleCfg
        {
            get { return _ReleCfg; }
            set { SetPropertyValue("ReleCfg", ref this._ReleCfg, value); }
        }
        public byte[] Res
        {
            get { return _Res; }
            set { SetPropertyValue("Res", ref this._Res, value); }
        }
        ////////////////////

        public SmyzOutputConfig(ByteArray structure)
        {
            fromByteArray(structure);
        }

        public SmyzOutputConfig()
        {
        }

        public override void fromByteArray(ByteArray structure) //citu struktur
        {
            // Only 20 or 30 bytes are valid; a null structure would fail here before the length
            // check.
            if (structure.bytes.Length != 20 && structure.bytes.Length != 30) throw new QUADETOR.Communication.InvalidStructureException("SmyzOutputConfig", structure);
            structure.counter = 0;
            // Offsets are PulseOut 0, rkWh 1-4, Limit 5-8, Hysteresis 9-12, DelayTime 13-14 and
            // ReleCfg 15-16.
            this.PulseOut = structure.read_u8();
            this.rkWh = new UInt16[2];
            // Values are big-endian, so bytes 0x01 0x2C give 300.
            this.rkWh[0] = structure.read_u16_BE();
            this.rkWh[1] = structure.read_u16_BE();
            this.Limit = new UInt16[2];
            this.Limit[0] = structure.read_u16_BE();
            this.Limit[1] = structure.read_u16_BE();
            this.Hysteresis = new UInt16[2];
            this.Hysteresis[0] = structure.read_u16_BE();
            this.Hysteresis[1] = structure.read_u16_BE();
            this.DelayTime = new byte[2];
            this.DelayTime = structure.read_ByteArray(2).bytes;
            this.ReleCfg = new byte[2];
            this.ReleCfg = structure.read_ByteArray(2).bytes;
            // The 30-byte layout inserts 10 bytes of analogue output settings before the trailing
            // 3 bytes.
            if (structure.bytes.Length == 30)
            {
                VerzeA = true; //ta staci delka
                // The analogue fields take offsets 17-26, which pushes Res from 17-19 to 27-29.
                this.AOutCfg =new byte[2];
                this.AOutCfg = structure.read_ByteArray(2).bytes;
                this.AOutMargin0 = new UInt16[2];
                this.AOutMargin0[0] = structure.read_u16_BE();
                this.AOutMargin0[1] = structure.read_u16_BE();
                this.AOutMargin20 = new UInt16[2];
                this.AOutMargin20[0] = structure.read_u16_BE();
                this.AOutMargin20[1] = structure.read_u16_BE();
            }

            this.Res = new byte[3];
            // Res is read at the current counter, so its offset depends on which layout was
            // parsed.
            this.Res = structure.read_ByteArray(3).bytes;

        }

        public override QUADETOR.Structures.ByteArray toByteArray() // zapis struktury
        {
            ByteArray ba;
            // Layout choice mirrors the read: 1+4+4+4+2+2+3 = 20 bytes, plus 2+4+4 = 30 with
            // VerzeA.
            if(VerzeA)  ba = new ByteArray(30);
            else ba = new ByteArray(20);
            ba.counter = 0;

            // The write order must match the read order exactly, because fromByteArray relies on
            // fixed offsets.
            ba.append_u8(this.PulseOut);
            ba.append_u16_BE(this.rkWh[0]);
            ba.append_u16_BE(this.rkWh[1]);
            ba.append_u16_BE(this.Limit[0]);
            ba.append_u16_BE(this.Limit[1]);
            ba.append_u16_BE(this.Hysteresis[0]);
            ba.append_u16_BE(this.Hysteresis[1]);
            // Array fields are appended as-is, so they must keep 2 and 3 bytes to preserve the
            // layout.
            ba.append_ByteArray(this.DelayTime);
            ba.append_ByteArray(this.ReleCfg);
            if (VerzeA)
            {    
                ba.append_ByteArray(this.AOutCfg);
                ba.append_u16_BE(this.AOutMargin0[0]);
                ba.append_u16_BE(this.AOutMargin0[1]);       
                ba.append_u16_BE(this.AOutMargin20[0]);
                ba.append_u16_BE(this.AOutMargin20[1]);             
            }
            // Res closes both layouts, starting at offset 17 or 27.
            ba.append_ByteArray(this.Res);

            return ba;
        }

    }
}
