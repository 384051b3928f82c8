/*
 * Decodes one M-Bus style long frame from a ByteArray into header fields and a list of variable
 * data blocks. TryDecodeJaltaroData drives the work: it resets the shared read cursor ba.counter
 * and checks the frame start with ContainJaltaroData. It then reads the secondary address, the
 * manufacturer and the rest of the header in that fixed order, because each call continues from
 * where the previous one left the cursor. Next it builds VDB objects until the cursor reaches the
 * end given by the length byte, and it finishes by checking a checksum and an end byte. Each VDB
 * constructor reads one block and tags it with a kind and a storage kind that says which value
 * field holds the result; Contain then filters the decoded blocks by kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QUADETOR.Lib;

namespace QUADETOR.Structures.MBUS
{
    public class MBUSdecoder
    {


        /// <summary>
        /// Length byte taken from the frame header; TryDecodeJaltaroData treats the bytes from
        /// index 4 up to len + 4 as the block area that is decoded and summed for the checksum.
        /// </summary>
        public int len;
        public byte PrimaryAddres;
        /// <summary>
        /// Decimal number built from four BCD bytes in decodeSecondaryAddress.
        /// </summary>
        public int SecondaryAddres;
        public byte version;
        public byte medium;
        public byte metercaledUpon;
        public byte status;
        /// <summary>
        /// Read big-endian, unlike the secondary address and manufacturer words, which use
        /// ByteArray's default reads.
        /// </summary>
        public ushort signature;


        public string Manufacturer = "";


        /// <summary>
        /// Filled by TryDecodeJaltaroData in frame order and cleared at its start, so it holds only
        /// the blocks of the last attempt, including any decoded before a failure.
        /// </summary>
        public List<VDB> vdbs = new List<VDB>();

        /// <summary>
        /// Returns a new list of the blocks whose containedData equals CD and that carry a value;
        /// blocks with storage inNone are skipped even if their kind matches. The result is empty,
        /// not null, when nothing matches.
        /// </summary>
        public List<VDB> Contain(MBUSdecoder.VDB.EContainedData CD)
        {
            List<VDB> ret = new List<VDB>();
            foreach (VDB vdb in vdbs)
            {
                if (vdb.containedDataStorage != MBUSdecoder.VDB.EContainedDataStorage.inNone)
                {
                    if (vdb.containedData == CD)
                    {
                        ret.Add(vdb);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Build Variable Data Block
        /// </summary>
        public class VDB
        {
            /// <summary>
            /// Leaves every field at its default: containedData None, storage inNone and an empty
            /// value string.
            /// </summary>
            public VDB()
            {

            }
            /// <summary>
            /// Builds Variable Data Block and decodes data from byte array
            /// </summary>
            /// <param name="ba"></param>
            public VDB(ByteArray ba)
            {
                // Reads exactly one block starting at ba.counter and leaves the cursor just after
                // it: first the DIF and its DIFE extensions, then the VIF and its VIFE extensions,
                // then the value bytes, whose count depends on the DIF coding.
                bool handlemore = false;
                int storageNumber = 0;
                int subUnit = 0;
                int tariff = 0;
                EtypeOfData typeOfData = EtypeOfData.Instantaneousvalue;
                EdataCoding dataCoding = EdataCoding.noData0;

                // Byte DIF
                byte b = ba.read_u8();
                // Bit 7 of the DIF announces a DIFE; bit 6 is the lowest storage-number bit, bits
                // 5-4 are the value type and bits 3-0 are the data coding, matching the numeric
                // values of EtypeOfData and EdataCoding.
                handlemore = (b & 0x80) == 0x80;
                storageNumber = (b & 0x40) == 0x40 ? 1 : 0;
                typeOfData = (EtypeOfData)((b & 0x30) >> 4);
                dataCoding = (EdataCoding)(b & 0x0f);
                // DIF values 0x0F and 0x1F are remapped to a coding that no case of the value
                // switch handles, so no value bytes are read and storage stays inNone.
                if (b == 0xf || b == 0x1f)
                { // special functions
                    dataCoding = EdataCoding.ManufacturerSpecificDataBlock;
                };
                // Running weights for each extension byte: the subunit gains one bit per DIFE (k
                // doubles), the tariff gains two bits (kkk times 4) and the storage number gains
                // four bits placed above the DIF bit (2 * kk, kk times 16). Example: DIF 0xC4 then
                // DIFE 0x12 gives storage 1 + 2*2 = 5, tariff 1, subunit 0 and coding byte4.
                int kk = 1;
                int k = 1;
                int kkk = 1;
                while (handlemore)
                {
                    b = ba.read_u8(); // next DIFE
                    handlemore = (b & 0x80) == 0x80;
                    subUnit += ((b & 0x40) >> 6) * k;
                    tariff += ((b & 0x30) >> 4) * kkk;
                    storageNumber += (b & 0x0f) * 2 * kk;
                    kk *= 0x10;
                    k *= 0x2;
                    kkk *= 0x4;
                }

                // data

                byte VIF = 0;
                // While VIFvalid is false, a VIFE that follows a 0xFF VIFE is taken as VIFEdata,
                // which later becomes the phase.
                bool VIFvalid = false;
                int dataType = 0;

                bool VIFEmore = false;
                int VIFEdata = 0;

                b = ba.read_u8(); //VIF
                VIF = b;
                handlemore = (b & 0x80) == 0x80;

                // VIFs up to 0x7B (ignoring the extension bit) are classified here, and dataType
                // keeps the low bits that later pick the scale or time unit. Example: 0x04 gives
                // Energy with dataType 4, 0x2B gives Power with dataType 3, 0x22 gives
                // OperatingHours with dataType 2. A VIF matching none of these leaves
                // containedData at None.
                if ((b & 0x7f) <= 0x7b)
                {
                    byte vb = (byte)(b & 0x7f);
                    if (vb == 0x6c) { containedData = EContainedData.SystemTime; dataType = 0; }
                    if (vb == 0x6d) { containedData = EContainedData.SystemTime; dataType = 1; }

                    if ((vb & 0x7c) == 0x20) { containedData = EContainedData.OperatingHours; dataType = vb & 3; }

                    if ((vb & 0x78) == 0x00) { containedData = EContainedData.Energy; dataType = vb & 7; }
                    if ((vb & 0x78) == 0x28) { containedData = EContainedData.Power; dataType = vb & 7; }
                    if (vb == 0x78) { containedData = EContainedData.FabricationNo; }
                }
                else
                {
                    // Bytes whose low seven bits exceed 0x7B reach here; this branch only decides
                    // VIFvalid.
                    switch (b)
                    {
                        case 0xfd: VIFvalid = true; break;
                        case 0xfc: VIFvalid = true; break;
                        case 0xfb: VIFvalid = true; break;
                        default:
                            VIFvalid = false; break;
                    }
                }
                // Each VIFE is consumed until one without bit 7 appears. After VIF 0xFD the first
                // VIFE chooses the kind, and VIF is then zeroed so later VIFEs are not classified
                // again.
                while (handlemore)
                {
                    b = ba.read_u8(); // next VIFE
                    handlemore = (b & 0x80) == 0x80;
                    if (VIF == 0xfd)
                    {
                        VIFvalid = false;
                        byte vb = (byte)(b & 0x7f);
                        // Example: VIF 0xFD then VIFE 0x48 gives Voltage with dataType 8 (later
                        // scaled by 10^-1), and VIFE 0x5C gives Current with dataType 12 (scale
                        // 10^0).
                        if ((b & 0x7f) == 0xb) { containedData = EContainedData.Identification; }

                        if ((vb & 0x70) == 0x40) { containedData = EContainedData.Voltage; dataType = vb & 15; }
                        if ((vb & 0x70) == 0x50) { containedData = EContainedData.Current; dataType = vb & 15; }
                        if (vb == 0x60) { containedData = EContainedData.NumberofResets; }
                        if (vb == 0x17) { containedData = EContainedData.ErrorFlags; }
                        if (vb == 0x18) { containedData = EContainedData.ErrorMask; }
                        if (vb == 0x61) { containedData = EContainedData.CumulationCounter; }
                        if (vb == 0x3A) { containedData = EContainedData.DimensionLess; }
                        VIF = 0;
                    }
                    else if (b == 0xff)
                    {
                        // A 0xFF VIFE only arms VIFEmore, and the next VIFE supplies the data.
                        // Example: VIF 0x84, VIFE 0xFF, VIFE 0x01 gives Energy with VIFEdata 1.
                        VIFEmore = true;
                    }
                    else
                    {
                        if (!VIFvalid && VIFEmore)
                        {
                            VIFEdata = b & 0x7f;
                        }
                        // Cleared after any ordinary VIFE, so only the byte right after 0xFF is
                        // captured.
                        VIFEmore = false;
                    }
                }

                // Value

                long intValue = 0;
                float floatValue = 0;


                // A variable-length value starts with a count byte, and each following byte is
                // prepended, so the string comes out in reverse byte order: bytes 'A','B','C' give
                // "CBA". A count of 0 gives an empty string that is still marked inString.
                if (dataCoding == EdataCoding.variableLenght)
                {
                    byte len = ba.read_u8();
                    string s = "";
                    for (int j = 0; j < len; j++)
                    {
                        s = ((char)ba.read_u8()).ToString() + s;
                    }
                    containedDataValueS = s;
                    containedDataStorage = EContainedDataStorage.inString;
                }
                else
                {
                    // Codings with no case here, such as specialFunctions and
                    // ManufacturerSpecificDataBlock, read no value bytes and keep storage inNone.
                    switch (dataCoding)
                    {
                        case EdataCoding.noData0:
                            containedDataStorage = EContainedDataStorage.inNone;
                            break;

                        case EdataCoding.byte1:
                            intValue = ba.read_u8();
                            containedDataStorage = EContainedDataStorage.inInt;
                            break;
                        case EdataCoding.byte2:
                            intValue = ba.read_u16();
                            containedDataStorage = EContainedDataStorage.inInt;
                            break;
                        case EdataCoding.byte3:
                            // Three bytes are assembled with the first byte least significant:
                            // 0x01 0x02 0x03 gives 0x030201.
                            intValue = ba.read_u8();
                            intValue += ba.read_u8() * 0x100;
                            intValue += ba.read_u8() * 0x100 * 0x100;
                            containedDataStorage = EContainedDataStorage.inInt;
                            break;
                        case EdataCoding.byte4:
                            intValue = ba.read_u32();
                            containedDataStorage = EContainedDataStorage.inInt;
                            break;
                        case EdataCoding.real4:
                            floatValue = ba.read_float();
                            containedDataStorage = EContainedDataStorage.inFloat;
                            break;
                        case EdataCoding.byte6:
                            // The 0x100L factors keep the arithmetic in long, since the weights of
                            // the fifth and sixth bytes exceed the int range.
                            intValue = ba.read_u8();
                            intValue += ba.read_u8() * 0x100L;
                            intValue += ba.read_u8() * 0x100L * 0x100L;
                            intValue += ba.read_u8() * 0x100L * 0x100L * 0x100L;
                            intValue += ba.read_u8() * 0x100L * 0x100L * 0x100L * 0x100L;
                            intValue += ba.read_u8() * 0x100L * 0x100L * 0x100L * 0x100L * 0x100L;
                            containedDataStorage = EContainedDataStorage.inInt;
                            break;
                        case EdataCoding.byte8:
                            intValue = (long)ba.read_u64();
                            containedDataStorage = EContainedDataStorage.inInt;
                            break;
                        case EdataCoding.selectionForReadout:
                            containedDataStorage = EContainedDataStorage.inNone;
                            break;
                        case EdataCoding.BCD2:
                            // BCD codings take one packed byte per two digits, with the first byte
                            // lowest. If BCDtoByte yields each byte's two-digit value, BCD4 bytes
                            // 0x34 0x12 give 34 + 12 * 100 = 1234.
                            intValue = QUADETOR.Lib.Zapamatuj.BCDtoByte(ba.read_u8());
                            containedDataStorage = EContainedDataStorage.inInt;
                            break;
                        case EdataCoding.BCD4:
                            intValue = QUADETOR.Lib.Zapamatuj.BCDtoByte(ba.read_u8());
                            intValue += QUADETOR.Lib.Zapamatuj.BCDtoByte(ba.read_u8()) * 100;
                            containedDataStorage = EContainedDataStorage.inInt;
                            break;
                        case EdataCoding.BCD6:
                            intValue = QUADETOR.Lib.Zapamatuj.BCDtoByte(ba.read_u8());
                            intValue += QUADETOR.Lib.Zapamatuj.BCDtoByte(ba.read_u8()) * 100;
                            intValue += QUADETOR.Lib.Zapamatuj.BCDtoByte(ba.read_u8()) * 10000;
                            containedDataStorage = EContainedDataStorage.inInt;
                            break;
                        case EdataCoding.BCD8:
                            intValue = QUADETOR.Lib.Zapamatuj.BCDtoByte(ba.read_u8());
                            intValue += QUADETOR.Lib.Zapamatuj.BCDtoByte(ba.read_u8()) * 100;
                            intValue += QUADETOR.Lib.Zapamatuj.BCDtoByte(ba.read_u8()) * 10000;
                            intValue += QUADETOR.Lib.Zapamatuj.BCDtoByte(ba.read_u8()) * 1000000;
                            containedDataStorage = EContainedDataStorage.inInt;
                            break;

                        case EdataCoding.BCD12:
                            intValue = QUADETOR.Lib.Zapamatuj.BCDtoByte(ba.read_u8());
                            intValue += QUADETOR.Lib.Zapamatuj.BCDtoByte(ba.read_u8()) * 100;
                            intValue += QUADETOR.Lib.Zapamatuj.BCDtoByte(ba.read_u8()) * 10000;
                            intValue += QUADETOR.Lib.Zapamatuj.BCDtoByte(ba.read_u8()) * 1000000;
                            // The last two weights use long literals because their products can
                            // exceed int.
                            intValue += QUADETOR.Lib.Zapamatuj.BCDtoByte(ba.read_u8()) * 100000000L;
                            intValue += QUADETOR.Lib.Zapamatuj.BCDtoByte(ba.read_u8()) * 10000000000L;
                            containedDataStorage = EContainedDataStorage.inInt;
                            break;
                    }
                }
                // From here the raw value is converted by kind. Each branch writes one value
                // field, switches the storage tag to match and returns, so at most one conversion
                // applies; kinds without a branch fall to the generic switch at the end.
                if (containedData == EContainedData.Identification && containedDataStorage == EContainedDataStorage.inInt)
                {
                    containedDataValueI = (int)intValue;
                    return;
                }
                if (containedData == EContainedData.SystemTime && containedDataStorage == EContainedDataStorage.inInt)
                {
                    // Date form: swapping the two low bytes puts the low byte of intValue on top.
                    // Day comes from bits 8-12 and month from bits 0-3, and the year joins bits
                    // 13-15 (low part) with bits 4-7 (times 8), counted from 2000. Example:
                    // intValue 0x23EF becomes 0xEF23, giving day 15, month 3 and year 2000 + 7 +
                    // 2*8 = 2000 + 23. A zero month or an impossible day makes the DateTime
                    // constructor throw.
                    if (dataType == 0)
                    {
                        int data = (int)intValue;
                        int data2 = ((data & 0x0000ff00) >> 8) +
                            ((data & 0x000000ff) << 8);
                        int day = (data2 >> 8) & 0x1f;
                        int month = (data2 >> 0) & 0xf;
                        int year = ((data2 >> 13) & 0x7) + ((data2 >> 4) & 0xf) * 8;
                        containedDataValueDT = new DateTime(year + 2000, month, day);
                        containedDataStorage = MBUSdecoder.VDB.EContainedDataStorage.inDatetime;
                        return;
                    }
                    else
                    {
                        // Date-time form: all four bytes are reversed, so the lowest byte of
                        // intValue supplies minutes (bits 24-29) and the next byte supplies hours
                        // (bits 16-20). The upper two bytes hold the date fields laid out as in
                        // the date form, and seconds are always 0.
                        int data = (int)intValue;
                        int data2 = (data >> 24) +
                            ((data & 0x00ff0000) >> 8) +
                            ((data & 0x0000ff00) << 8) +
                            ((data & 0x000000ff) << 24);
                        int minutes = (data2 >> 24) & 0x3f;
                        int hours = (data2 >> 16) & 0x1f;
                        int day = (data2 >> 8) & 0x1f;
                        int month = (data2 >> 0) & 0xf;
                        int year = ((data2 >> 13) & 0x7) + ((data2 >> 4) & 0xf) * 8;
                        containedDataValueDT = new DateTime(year + 2000, month, day, hours, minutes, 0);
                        containedDataStorage = MBUSdecoder.VDB.EContainedDataStorage.inDatetime;
                        return;
                    }
                }
                if (containedData == EContainedData.OperatingHours && containedDataStorage == EContainedDataStorage.inInt)
                {
                    // dataType 0 to 3 selects seconds, minutes, hours or days; for example, VIF
                    // 0x22 with value 5 gives 5 hours.
                    if (dataType == 0) containedDataValueTS = new TimeSpan(0, 0, 0, (int)intValue);
                    if (dataType == 1) containedDataValueTS = new TimeSpan(0, 0, (int)intValue, 0);
                    if (dataType == 2) containedDataValueTS = new TimeSpan(0, (int)intValue, 0, 0);
                    if (dataType == 3) containedDataValueTS = new TimeSpan((int)intValue, 0, 0, 0);
                    containedDataStorage = MBUSdecoder.VDB.EContainedDataStorage.inTimeSpan;
                    return;
                }
                if (containedData == EContainedData.Energy || containedData == EContainedData.Power)
                {
                    if (containedDataStorage == EContainedDataStorage.inInt)
                    {
                        containedDataValueTUS = new CTarifUnitStorage();
                        containedDataValueTUS.tariff = tariff;
                        containedDataValueTUS.phase = VIFEdata;
                        containedDataValueTUS.deviceUnit = subUnit;
                        containedDataValueTUS.storageNumber = storageNumber;
                        containedDataValueTUS.TypeOfData = typeOfData;
                        // Scaled by 10^(dataType - 3): raw 1234 with dataType 4 gives 12340, and
                        // with dataType 0 gives 1.234. The DIF/DIFE fields and VIFEdata travel
                        // with the value in CTarifUnitStorage.
                        containedDataValueTUS.value = (float)((float)intValue * Math.Pow(10.0, (double)dataType - 3));
                        containedDataStorage = EContainedDataStorage.inTarifUnitStorage;
                        return;
                    }
                }
                if (containedData == EContainedData.Voltage || containedData == EContainedData.Current)
                {
                    if (containedDataStorage == EContainedDataStorage.inInt)
                    {
                        containedDataValueTUS = new CTarifUnitStorage();
                        containedDataValueTUS.tariff = tariff;
                        containedDataValueTUS.phase = VIFEdata;
                        containedDataValueTUS.deviceUnit = subUnit;
                        containedDataValueTUS.storageNumber = storageNumber;
                        containedDataValueTUS.TypeOfData = typeOfData;

                        if (containedData == EContainedData.Voltage) 
                        {
                            // Voltage uses 10^(dataType - 9) and current uses 10^(dataType - 12);
                            // raw 2300 with dataType 8 gives 230.
                            containedDataValueTUS.value = (float)((float)intValue * Math.Pow(10.0, (double)dataType - 9));
                        }
                        else
                        {
                            containedDataValueTUS.value = (float)((float)intValue * Math.Pow(10.0, (double)dataType - 12));
                        }
                        containedDataStorage = EContainedDataStorage.inTarifUnitStorage;
                        return;
                    }
                }
                if (containedData == EContainedData.NumberofResets && containedDataStorage == EContainedDataStorage.inInt)
                {
                    containedDataValueI = (int)intValue;
                    return;
                }
                if (containedData == EContainedData.ErrorFlags && containedDataStorage == EContainedDataStorage.inInt)
                {
                    containedDataValueI = (int)intValue;
                    return;
                }
                // The remaining kinds keep the raw value: FabricationNo, ErrorMask,
                // CumulationCounter, DimensionLess and None, plus any kind above whose storage did
                // not match. Float codings go to containedDataValueF, integers are cast to int in
                // containedDataValueI, and inString was already set.
                switch (containedDataStorage)
                {
                    case EContainedDataStorage.inFloat: containedDataValueF = floatValue; break;
                    case EContainedDataStorage.inInt: containedDataValueI = (int)intValue; break;
                    case EContainedDataStorage.inNone: break;
                    default: break;
                }
            }


            /// <summary>
            /// Numeric values equal DIF bits 5-4.
            /// </summary>
            public enum EtypeOfData : byte
            {
                Instantaneousvalue = 0,
                Maximumvalue = 1,
                Minimumvalue = 2,
                Valueduringerrorstate = 3
            }
            public enum EContainedData
            {
                None,
                Identification,
                FabricationNo,
                SystemTime,
                OperatingHours,
                Energy,
                Power,
                Voltage,
                Current,
                NumberofResets,
                ErrorFlags,
                ErrorMask,
                CumulationCounter,
                DimensionLess
            }
            public enum EContainedDataStorage
            {
                inNone,
                inFloat,
                inInt,
                inString,
                inDatetime,
                inTimeSpan,
                inTarifUnitStorage
            }

            /// <summary>
            /// Values 0x0 to 0xF equal the DIF's low nibble; ManufacturerSpecificDataBlock lies
            /// outside that range and is set only by the 0x0F/0x1F remap.
            /// </summary>
            public enum EdataCoding : byte
            {
                noData0 = 0x0,
                byte1 = 0x1,
                byte2 = 0x2,
                byte3 = 0x3,
                byte4 = 0x4,
                real4 = 0x5,
                byte6 = 0x6,
                byte8 = 0x7,
                selectionForReadout = 0x8,
                BCD2 = 0x9,
                BCD4 = 0xA,
                BCD6 = 0xB,
                BCD8 = 0xC,
                variableLenght = 0xD,
                BCD12 = 0xE,
                specialFunctions = 0xF,
                ManufacturerSpecificDataBlock = 0x10
            }

            public EContainedData containedData;
            /// <summary>
            /// Tells ToString and callers which of the value fields below holds the decoded result;
            /// the other fields keep their defaults.
            /// </summary>
            public EContainedDataStorage containedDataStorage;

            public float containedDataValueF;
            public int containedDataValueI;
            public string containedDataValueS = "";
            public DateTime containedDataValueDT = DateTime.MinValue;
            public TimeSpan containedDataValueTS;

            /// <summary>
            /// Holds a scaled numeric value together with the tariff, subunit, storage number,
            /// phase and value type decoded from the same block.
            /// </summary>
            public class CTarifUnitStorage
            {
                public int tariff;
                public int phase;
                public int deviceUnit;
                public float value;
                public int storageNumber;
                public MBUSdecoder.VDB.EtypeOfData TypeOfData;

                public CTarifUnitStorage()
                {
                }

                /// <summary>
                /// Leaves out a zero tariff, phase, device unit or storage number. Example:
                /// Maximumvalue with tariff 1 and value 12.5 gives "Maximumvalue Tariff: 1 Value:
                /// 12.5", with the number formatted in the current culture.
                /// </summary>
                public override string ToString()
                {
                    string ret = TypeOfData.ToString();
                    if (tariff != 0) { ret += " Tariff: " + tariff.ToString(); }
                    if (phase != 0) { ret += " Phase: " + phase.ToString(); }
                    if (deviceUnit != 0) { ret += " DeviceUnit: " + deviceUnit.ToString(); }
                    if (storageNumber != 0) { ret += " History: " + storageNumber.ToString(); }
                    ret += " Value: " + value.ToString();
                    return ret;
                }
            }
            /// <summary>
            /// Preallocated so it is not null, even for blocks that are not stored as
            /// inTarifUnitStorage.
            /// </summary>
            public CTarifUnitStorage containedDataValueTUS = new CTarifUnitStorage();

            /// <summary>
            /// Convert to string       
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Prints the kind followed by the field selected by containedDataStorage; inNone
                // gives just the kind and ": ".
                string s = containedData.ToString() + ": ";
                switch (containedDataStorage)
                {
                    case EContainedDataStorage.inFloat: s += containedDataValueF.ToString(); break;
                    case EContainedDataStorage.inInt: s += containedDataValueI.ToString(); break;
                    case EContainedDataStorage.inString: s += containedDataValueS; break;
                    case EContainedDataStorage.inDatetime: s += containedDataValueDT.ToString(); break;
                    case EContainedDataStorage.inTimeSpan: s += containedDataValueTS.ToString(); break;
                    case EContainedDataStorage.inTarifUnitStorage: s += containedDataValueTUS.ToString(); break;
                    case EContainedDataStorage.inNone: break;
                    default: break;
                }
                return s;
            }
        }

        public bool ContainJaltaroData(ByteArray ba)
        {
            // Checks only the first seven bytes, from the start of ba: start byte 0x68, two equal
            // length bytes, a second 0x68, a control byte whose low nibble is 0x08, the primary
            // address and a 0x72 byte. len and PrimaryAddres are written as they are reached, even
            // when a later check fails. On success the cursor rests on the byte after 0x72.
            ba.counter = 0;
            if (ba.bytes.Length < 7)
            {
                return false;
            }
            byte b;
            byte b2 = 0;
            b = ba.read_u8();
            if (b != 0x68)
            {
                return false;
            }
            b = ba.read_u8();
            b2 = ba.read_u8();
            if (b != b2)
            {
                return false;
            }
            this.len = b;
            b = ba.read_u8();
            if (b != 0x68)
            {
                return false;
            }
            b = ba.read_u8(); // control field, 0x08 response
            if ((b & 0x0f) != 0x08)
            {
                return false;
            }

            PrimaryAddres = ba.read_u8();
            b = ba.read_u8();
            if (b != 0x72)
            {
                return false;
            }
            return true;
        }

        public void decodeSecondaryAddress(ByteArray ba)
        {
            // Takes the four BCD bytes of the read value, highest byte first, each weighted by a
            // power of 100; 0x12345678 gives 12345678 if BCDtoByte yields each byte's two-digit
            // value.
            uint temp = ba.read_u32();
            int sa = 0;
            sa += Lib.Zapamatuj.BCDtoByte((byte)(temp >> 24)) * 1000000;
            sa += Lib.Zapamatuj.BCDtoByte((byte)(temp >> 16)) * 10000;
            sa += Lib.Zapamatuj.BCDtoByte((byte)(temp >> 8)) * 100;
            sa += Lib.Zapamatuj.BCDtoByte((byte)(temp >> 0));

            SecondaryAddres = sa;
        }

        public void decodeManufacturer(ByteArray ba)
        {
            // Three 5-bit groups, each plus 0x40, become capital letters with the top group first:
            // 0x0443 splits into 1, 2, 3 and gives "ABC".
            ushort man = ba.read_u16();
            byte b1 = (byte)((man & 0x1f) + 0x40);
            byte b2 = (byte)(((man >> 5) & 0x1f) + 0x40);
            byte b3 = (byte)(((man >> 10) & 0x1f) + 0x40);
            Manufacturer = new string(new char[] { (char)b3, (char)b2, (char)b1 });
        }

        public void decodeRestOfHeader(ByteArray ba)
        {
            // Continues the fixed header order after the manufacturer word; signature alone is
            // read big-endian.
            version = ba.read_u8();
            medium = ba.read_u8();
            metercaledUpon = ba.read_u8();
            status = ba.read_u8();
            signature = ba.read_u16_BE();
        }

        public bool TryDecodeJaltaroData(ByteArray ba)
        {
            try
            {
                // Resets the cursor and the block list first, so each call decodes from byte 0 and
                // does not append to a previous result.
                ba.counter = 0;
                vdbs.Clear(); // if caller does not check return value,...
                // start character
                if (!ContainJaltaroData(ba))
                {
                    ba.counter = 0;
                    return false;
                }

                decodeSecondaryAddress(ba);
                decodeManufacturer(ba);
                decodeRestOfHeader(ba);
                // Frames with a medium byte other than 0x2 are rejected after the header is read,
                // and the header fields keep their new values.
                if (medium != 0x2)
                {   // it is not Jaltaro device
                    ba.counter = 0;
                    return false;
                }


                // Blocks are read until the cursor reaches the end of the length-byte area; a
                // block that crosses that end is still kept, and the loop stops after it.
                while (ba.counter < len + 4)
                {
                    VDB vdb = new VDB(ba);
                    vdbs.Add(vdb);
                }
                byte ch = 0;
                byte ch2;
                // The checksum is the byte sum of everything from index 4 up to the cursor,
                // wrapping at 256, and it must equal the next byte; 0x16 must follow it.
                for (int i = 4; i < ba.counter; i++)
                {
                    ch += ba.bytes[i];
                }
                ch2 = ba.read_u8();
                if (ch != ch2)
                {
                    return false;
                }
                if (ba.read_u8() != 0x16)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, such as one from the DateTime constructor, is logged and ends in
                // false; vdbs keeps the blocks decoded before it.
                LogFnc.LogDebug(ex, "TryDecodeJaltaroData", 840);
            }
            return false;
        }
    }
}
