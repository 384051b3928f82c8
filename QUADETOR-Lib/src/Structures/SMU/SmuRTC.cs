/*
 * Converts a 7-byte BCD clock record to a DateTime and back: seconds, minutes, hours, one unused
 * byte, then day, month and a two-digit year. Both directions skip offset 3.
 */
using System;
using QUADETOR.Types;

namespace QUADETOR.Structures.SMU
{
    public class SmuRTC : QuadetorStructure
    {
        private DateTime _insTime;

        public SmuRTC(ByteArray structure)
        {
            fromByteArray(structure);
        }

        #region implementace abstraktnich metod
        public override void fromByteArray(ByteArray structure)
        {
            ByteArray.checkNullAndLength(structure, "SmuRTC", 7);

            structure.counter = 0;
            // Each BCD byte holds two decimal digits, so 0x45 decodes to 45.
            int sec = ByteArray.BCDToDec(structure.read_u8());
            int min = ByteArray.BCDToDec(structure.read_u8());
            int hour = ByteArray.BCDToDec(structure.read_u8());
            structure.counter++;
            int day = ByteArray.BCDToDec(structure.read_u8());
            int month = ByteArray.BCDToDec(structure.read_u8());
            // The year byte counts from 2000, so only the years 2000 to 2099 can be expressed.
            int year = ByteArray.BCDToDec(structure.read_u8()) + 2000;

            // The DateTime constructor throws ArgumentOutOfRangeException for impossible values
            // such as month 0 or hour 25.
            insTime = new DateTime(year, month, day, hour, min, sec);
        }
        #endregion

        public DateTime insTime
        {
            get { return _insTime; }
            set { SetPropertyValue<DateTime>("insTime", ref _insTime, value); }
        }

        #region implementace abstraktnich metod
        public override ByteArray toByteArray()
        {
            ByteArray structure = new ByteArray(7);

            structure.counter = 0;
            structure.append_u8(ByteArray.decToBCD(insTime.Second));
            structure.append_u8(ByteArray.decToBCD(insTime.Minute));
            structure.append_u8(ByteArray.decToBCD(insTime.Hour));
            structure.counter++;
            structure.append_u8(ByteArray.decToBCD(insTime.Day));
            structure.append_u8(ByteArray.decToBCD(insTime.Month));
            // The year is sent as its offset from 2000, and two BCD digits hold that offset only
            // between 0 and 99.
            structure.append_u8(ByteArray.decToBCD(insTime.Year - 2000));

            return structure;
        }
        #endregion
    }
}
