/*
 * Decodes and encodes a 96-byte status block. It holds a profile start date, two groups (S and M)
 * of four maximum readings with a time stamp each, a clear time and an MTP value. The raw maxima
 * stay as integers. The properties ending in C scale them through MTPc, which only the MTP setter
 * derives. Those properties report negative infinity for the marker value that means no reading.
 * fromByteArray overwrites every field in wire order, and toByteArray writes them back in that
 * same order.
 */
using System;
using System.Windows.Forms;
using QUADETOR.Communication;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMY_Z
{
    public class SmyzProfileStatus : QuadetorStructure
    {
        public DateTime SProfilTime;
        public DateTime ClrProfilTime;
        public DateTime ImaxS1Time;
        public DateTime ImaxS2Time;
        public DateTime ImaxS3Time;
        public DateTime ImaxS3PTime;
        public Int16 IMaxS1;
        public Int16 IMaxS2;
        public Int16 IMaxS3;
        public UInt16 IMaxS3P;
        public DateTime ImaxM1Time;
        public DateTime ImaxM2Time;
        public DateTime ImaxM3Time;
        public DateTime ImaxM3PTime;
        public Int16 IMaxM1;
        public Int16 IMaxM2;
        public Int16 IMaxM3;
        public UInt16 IMaxM3P;


        /////// PROPERTY //////
        private UInt32 _MTP;
        /// <summary>
        /// Assigning MTPc directly leaves MTP unchanged. MTPc stays 0 until MTP is set, so until
        /// then every non-marker reading scales to 0.
        /// </summary>
        public float MTPc;
        public UInt32 MTP
        {
            get { return _MTP; }
            set
            {
                // With the top bit set, the low 31 bits are divided by 5, so 0x80000064 gives 100
                // / 5 = 20.0. Without the top bit, the value is used as it is, so 20 gives 20.0.
                _MTP = value; if (value > 0x7FFFFFFF) MTPc = (float)(value & 0x7FFFFFFF) / 5;
                else MTPc = (float)value;
            }
        }

        public float IMaxS1C
        {
            // The scaled value is raw * MTPc / 3200, so raw 1600 with MTPc 20 gives 10.0. The
            // marker 0x7FFF, the largest Int16, maps to negative infinity. The other signed
            // getters follow the same rule.
            get { if (IMaxS1 != 0x7FFF) return (IMaxS1 * MTPc / 3200); else return Single.NegativeInfinity; }
        }

        public float IMaxS2C
        {
            get { if (IMaxS2 != 0x7FFF) return (IMaxS2 * MTPc / 3200); else return Single.NegativeInfinity; }
        }

        public float IMaxS3C
        {
            get { if (IMaxS3 != 0x7FFF) return (IMaxS3 * MTPc / 3200); else return Single.NegativeInfinity; }
        }

        public float IMaxS3PC
        {
            // The unsigned S3P and M3P maxima use 0xFFFF as their no-reading marker instead of
            // 0x7FFF.
            get { if (IMaxS3P != 0xFFFF) return (IMaxS3P * MTPc / 3200); else return Single.NegativeInfinity; }

        }

        public float IMaxM1C
        {
            get { if (IMaxM1 != 0x7FFF) return (IMaxM1 * MTPc / 3200); else return Single.NegativeInfinity; }

        }

        public float IMaxM2C
        {
            get { if (IMaxM2 != 0x7FFF) return (IMaxM2 * MTPc / 3200); else return Single.NegativeInfinity; }

        }

        public float IMaxM3C
        {
            get { if (IMaxM3 != 0x7FFF) return (IMaxM3 * MTPc / 3200); else return Single.NegativeInfinity; }

        }

        public float IMaxM3PC
        {
            get { if (IMaxM3P != 0xFFFF) return (IMaxM3P * MTPc / 3200); else return Single.NegativeInfinity; }

        }
        
        public SmyzProfileStatus()
        {
            // Seeding the markers makes every scaled property report negative infinity until real
            // data is read.
            IMaxS1 = 0x7fff; IMaxS2 = 0x7fff; IMaxS3 = 0x7fff; IMaxS3P = 0xffff;
            IMaxM1 = 0x7fff; IMaxM2 = 0x7fff; IMaxM3 = 0x7fff; IMaxM3P = 0xffff;
        }

        public SmyzProfileStatus(ByteArray structure)
        {
            fromByteArray(structure);
        }


        public override void fromByteArray(ByteArray structure) //citu struktur
        {
            structure.counter = 0;
            ByteArray.checkNullAndLength(structure, "SmyzProfileStatus", 96);
            // The header is three BCD bytes: year, month and day. Byte 0x12 decodes to 12, and the
            // year then gets 2000 added.
            int rok = ByteArray.BCDToDec(structure.read_u8()) + 2000;
            int mesic = ByteArray.BCDToDec(structure.read_u8());
            int den = ByteArray.BCDToDec(structure.read_u8());
            // Skips three bytes after the date. toByteArray writes these three bytes as zeros.
            structure.counter += 3;
            // A zero month or day means there is no start date and yields DateTime.MinValue, so an
            // invalid date never reaches the DateTime constructor.
            if (mesic == 0 || den == 0) this.SProfilTime = DateTime.MinValue;
            else this.SProfilTime = new DateTime(rok, mesic, den);
            // The four S time stamps fill offsets 6 to 29, and the four big-endian S maxima follow
            // at 30 to 37.
            this.ImaxS1Time = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            this.ImaxS2Time = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            this.ImaxS3Time = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            this.ImaxS3PTime = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            this.IMaxS1 = structure.read_s16_BE();
            this.IMaxS2 = structure.read_s16_BE();
            this.IMaxS3 = structure.read_s16_BE();
            this.IMaxS3P = structure.read_u16_BE();
            // The M group repeats the S layout at offsets 38 to 69.
            this.ImaxM1Time = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            this.ImaxM2Time = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            this.ImaxM3Time = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            this.ImaxM3PTime = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            this.IMaxM1 = structure.read_s16_BE();
            this.IMaxM2 = structure.read_s16_BE();
            this.IMaxM3 = structure.read_s16_BE();
            this.IMaxM3P = structure.read_u16_BE();
            // The clear time sits at offsets 70 to 75, after both groups, and MTP follows at 76 to
            // 79. Assigning MTP through the property also updates MTPc.
            this.ClrProfilTime = QUADETORTime.SMYZtimeToDateTime(structure.read_ByteArray(6).bytes);
            this.MTP = structure.read_u32_BE();
        }

        public override QUADETOR.Structures.ByteArray toByteArray() // zapis struktury
        {
            // Both sides rely on fixed offsets, so the write order below mirrors fromByteArray
            // field by field.
            ByteArray ba = new ByteArray(96);
            // Only the two-digit year is stored, matching the +2000 on read. A DateTime.MinValue
            // start date is written as zeros.
            if (this.SProfilTime == DateTime.MinValue)
            {
                ba.append_u16((UInt16)0);
                ba.append_u8((byte)0);
            }
            else
            {
                ba.append_u8(ByteArray.decToBCD(this.SProfilTime.Year % 100));
                ba.append_u8(ByteArray.decToBCD(this.SProfilTime.Month));
                ba.append_u8(ByteArray.decToBCD(this.SProfilTime.Day));
            }
            // These three zero bytes fill the gap that fromByteArray skips after the date.
            ba.append_u16((UInt16)0);
            ba.append_u8((byte)0);
            ba.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(ImaxS1Time));
            ba.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(ImaxS2Time));
            ba.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(ImaxS3Time));
            ba.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(ImaxS3PTime));
            ba.append_s16_BE(IMaxS1);
            ba.append_s16_BE(IMaxS2);
            ba.append_s16_BE(IMaxS3);
            ba.append_u16_BE(IMaxS3P);
            ba.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(ImaxM1Time));
            ba.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(ImaxM2Time));
            ba.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(ImaxM3Time));
            ba.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(ImaxM3PTime));
            ba.append_s16_BE(IMaxM1);
            ba.append_s16_BE(IMaxM2);
            ba.append_s16_BE(IMaxM3);
            ba.append_u16_BE(IMaxM3P);
            ba.append_ByteArray(QUADETORTime.dateTimeToSMYZtime(ClrProfilTime));
            ba.append_u32_BE(this.MTP);

            return ba;
        }

    }

}
