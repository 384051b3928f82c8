/*
 * Converts a device calibration image between raw bytes and typed objects, and also loads the same
 * model from XML. fromByteArray reads the buffer in a fixed order: a 5-byte header, then a basic
 * table whose width depends on the header version. After that come the main, correction and
 * special tables, whose lengths are taken from the basic table, and finally a CRC from the
 * buffer's last two bytes. The header's type code selects one layout class for each of the three
 * tables, and toByteArray writes the same parts back in the same order before generating the
 * checksum. The device-type constructor builds a blank image whose type code, table lengths and
 * total length agree, so its bytes reload into the same layout classes. The Deserialize overloads
 * rewrite list-style XML elements into numbered elements and then pass the text to one shared
 * XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

namespace QUADETOR.Structures
{
    #region Classes
    /// <summary>
    /// This is the full calibration image: a 5-byte header, the basic table, the main, correction
    /// and special tables, and a CRC in the last two bytes. len is the size of the whole image,
    /// including any unused bytes before the CRC.
    /// </summary>
    [Serializable]
    [DevExpress.Xpo.NonPersistentAttribute]
    public class UniversalConstants : QuadetorStructure
    {
        /// <summary>
        /// One serializer instance is built once and shared by every Deserialize overload. The
        /// XmlInclude attributes on the nested table classes give it the variants for the d fields.
        /// </summary>
        public static readonly XmlSerializer serializer = new XmlSerializer(typeof(UniversalConstants));

        /* #####DESCRIPTION##############################################################
         * - SMP1,SMP2,SMP3,SMPBUS,SIMON+
         * - kalibrační tabulka zvyklé klasické verze 2.2.1 s přidáním pomocné verze a šířky tabulky
         * - rohodnutí kdy se kterou tabulkou se pracuje je na základě verze
         *   - B tabulka musí vždycky existovat , a musí mít na začátku typ a délku u verze 2.2.1
         *   pro tyto zařízení se používá tabulka s touto maskou
         *
         * #####CHANGELOG################################################################
         * [2017-01-31] - zavedení funkčnosti s různě velkými tabulkami
         * [2017-02-13] - zavedení šířky tabulky a typu do tabulky B   
         * [2017-02-20] - oprava chybného rozdělení kalibračních koeficientů do B a D - nyní 3D SMPLUS odpovídá frimwaru  
         * [2017-08-16] - oprava chyby v S_NOVAR kdy podle starého programu byli v tabulce S_NOVAR prohozeni typ a délka v tabulce B
         * [2020-06-30] - oprava chyby při zapisování / čtení  
         * - XmlSerializer se nedokáže serializovat do velikost, od ověřené 80K je tam nějaký chyba (přetečení apod.)
         */
        #region PodpůrnéStruktury

        public class TCalibHeader : QuadetorStructure
        {
            /// <summary>
            /// ident0 to ident2 are compared with three fixed byte values at the end of
            /// UniversalConstants.fromByteArray. They must equal the first three bytes that
            /// UniversalConstantsInt builds its default header from, or the outer parse throws
            /// after all tables are filled.
            /// </summary>
            public byte ident0;
            public byte ident1;
            public byte ident2;
            /// <summary>
            /// The outer parse passes this code to all three table constructors. Codes 1 to 10
            /// select layout classes there, and any other value, 0 included, leaves each table's d
            /// null when the image is reparsed.
            /// </summary>
            public byte TypOfCalibrTab;
            /// <summary>
            /// In this file only zero versus non-zero matters. Values 1 and above all give the
            /// wider basic table and the 4-byte Device_Number, and no code distinguishes 1 from 2
            /// or higher.
            /// </summary>
            public byte Version; // 0 = FW 2.2.1 compatible, 1 = NEW version

            /// <summary>
            /// XmlSerializer needs this parameterless constructor to create the object before it
            /// fills the public fields. Every field stays 0 until it is assigned.
            /// </summary>
            public TCalibHeader()
            { }

            /// <summary>
            /// Reads five single bytes from the current position of ba, so the caller hands in the
            /// 5-byte slice taken from the start of the image.
            /// </summary>
            public TCalibHeader(ByteArray ba) : this()
            {
                fromByteArray(ba);
            }

            /// <summary>
            /// Field order here is the byte order on the wire, one byte each. Version decides the
            /// width of the basic table that follows.
            /// </summary>
            public override void fromByteArray(ByteArray ba)
            {
                // The read order here is the only record of which byte holds which field. Swapping
                // two lines would silently exchange identifier bytes with the type code or
                // version.
                this.ident0 = ba.read_u8();
                this.ident1 = ba.read_u8();
                this.ident2 = ba.read_u8();
                this.TypOfCalibrTab = ba.read_u8();
                this.Version = ba.read_u8();
            }

            /// <summary>
            /// Writes the same five fields in the same order fromByteArray reads them, so a parsed
            /// header written back gives identical bytes.
            /// </summary>
            public override ByteArray toByteArray()
            {
                // 5 bytes: three identifier bytes, the type code and the version.
                ByteArray ba = new ByteArray(5);

                ba.append_u8(ident0);
                ba.append_u8(ident1);
                ba.append_u8(ident2);
                ba.append_u8(TypOfCalibrTab);
                ba.append_u8(Version);

                return ba;
            }
        }

        /// <summary>
        /// BASIC
        /// tabulka pro hlavičku kalibr. tabulek
        /// </summary>
        public class TCalibBasic : QuadetorStructure
        {
            //Table B
            //tabulka hlavičky
            public byte Version; // 0 = FW 2.2.1 compatible, 1 = NEW version
            /// <summary>
            /// This is stored as the raw millisecond value used by the device. Cal_Date_Time
            /// converts it through QUADETORTime on each access.
            /// </summary>
            private ulong _Cal_Date_Time; //Date and time of calibration
            public ushort Kalibrovano; // 0 = nekalibrovano , 1 = kalibrováno v tovární kalibraci ,2 = zkalibrováno přes kalibrační rozhraní
            public ushort Props_Type; // 0 = SMP-XX
            public ushort Device_Type; // (unsigned int) make from 4 types!! - from previous version
            /// <summary>
            /// In memory this is always a 32-bit value. Only the serialized width changes with
            /// Version: 2 bytes at Version 0 and 4 bytes at Version 1 or higher.
            /// </summary>
            public uint Device_Number; // Identify number from previous versions   2.2.1
            public ushort Software_Version; // vypoctena z verze FW
            public ushort Hardware_Version; // 1K+1J+1C = 0x111;
            // new from SMP verze A.2.2.8    n
            public ushort TABLE_1_LEN;
            /// <summary>
            /// TABLE_1_LEN, TABLE_2_LEN and TABLE_3_LEN are byte counts that
            /// UniversalConstants.fromByteArray uses, in that order, to slice out the main,
            /// correction and special tables. Each is 16 bits, so one table can span at most 65535
            /// bytes, and a wrong value shifts every table after it.
            /// </summary>
            public ushort TABLE_2_LEN;
            public ushort TABLE_3_LEN;
            /// <summary>
            /// XmlSerializer ignores private fields, so XML carries the calibration date through
            /// this public read-write property. In the byte image only the 8-byte millisecond value
            /// behind it is written.
            /// </summary>
            public DateTime Cal_Date_Time
            {
                // Each get converts again from the stored milliseconds, so reading the property
                // twice does the conversion twice and never caches a DateTime.
                get { return QUADETORTime.milisecondsToTime(this._Cal_Date_Time); }
                set { this._Cal_Date_Time = QUADETORTime.timeToMiliseconds(value); }
            }

            /// <summary>
            /// Version stays 0 here, so toByteArray produces the 26-byte form unless Version is
            /// assigned later, as the Version 1 promotion in UniversalConstants.toByteArray does.
            /// </summary>
            public TCalibBasic() { }
            /// <summary>
            /// Version must be assigned before fromByteArray, because parsing reads it to choose
            /// the Device_Number width.
            /// </summary>
            public TCalibBasic(byte Version, ByteArray ba) : this()
            {
                this.Version = Version; fromByteArray(ba);
            }

            /// <summary>
            /// The basic table uses the big-endian readers, while the calibration tables use the
            /// plain readers. Byte order therefore differs between this table and the others.
            /// </summary>
            public override void fromByteArray(ByteArray ba)
            {
                // The 8-byte timestamp takes bytes 0 to 7 of the basic table, followed by three
                // 16-bit words at bytes 8, 10 and 12.
                this._Cal_Date_Time = ba.read_u64_BE();
                this.Kalibrovano = ba.read_u16_BE();
                this.Props_Type = ba.read_u16_BE();
                this.Device_Type = ba.read_u16_BE();

                // Version 0 and Version 1 or higher are exclusive here, so exactly one width is
                // read: 2 bytes for 0 and 4 bytes for 1 or higher.
                if (Version == 0)
                {
                    this.Device_Number = ba.read_u16_BE();
                }

                if (Version >= 1)
                {
                    this.Device_Number = ba.read_u32_BE();
                }
                // Offsets from here on depend on the branch above. Software_Version starts at byte
                // 16 for Version 0 (8 + 2 + 2 + 2 + 2) and at byte 18 for Version 1 or higher,
                // where Device_Number took 4 bytes.
                this.Software_Version = ba.read_u16_BE();
                this.Hardware_Version = ba.read_u16_BE();
                // The three table lengths are the last six bytes of the basic table. They lie at
                // bytes 20 to 25 for Version 0 and at 22 to 27 for Version 1 or higher.
                this.TABLE_1_LEN = ba.read_u16_BE();
                this.TABLE_2_LEN = ba.read_u16_BE();
                this.TABLE_3_LEN = ba.read_u16_BE();
            }

            public override ByteArray toByteArray()
            {
                // 26 bytes for Version 0 and 28 for Version 1 or higher, matching the basicLen
                // chosen in UniversalConstants.fromByteArray.
                int len = 26;

                if (Version == 0)
                {
                    len = 26;
                }
                if (Version >= 1)
                {
                    len = 28;
                }

                ByteArray ba = new ByteArray(len);
                // The write order mirrors fromByteArray field by field and uses the same
                // big-endian writers. Changing the order on one side alone moves every later field
                // to a different offset.
                ba.append_u64_BE(this._Cal_Date_Time);
                ba.append_u16_BE(this.Kalibrovano);
                ba.append_u16_BE(this.Props_Type);
                ba.append_u16_BE(this.Device_Type);
                // Example: Device_Number 70000 at Version 0 would be stored as 70000 - 65536 =
                // 4464. A reload would then give 4464, because only two bytes carry the number in
                // this form.
                if (Version == 0)
                {
                    // Under Version 0 only the low 16 bits are written.
                    // UniversalConstants.toByteArray promotes the version before this point when
                    // the number does not fit.
                    ba.append_u16_BE((ushort)this.Device_Number);
                }

                if (Version >= 1)
                {
                    ba.append_u32_BE(this.Device_Number);
                }

                ba.append_u16_BE(this.Software_Version);
                ba.append_u16_BE(this.Hardware_Version);
                ba.append_u16_BE(this.TABLE_1_LEN);
                ba.append_u16_BE(this.TABLE_2_LEN);
                ba.append_u16_BE(this.TABLE_3_LEN);

                return ba;
            }
        }


        /// <summary>
        /// SAMPLES
        /// tabulka pro kalibraci vzorkování
        /// </summary>

        [XmlInclude(typeof(TCalibMain.M_SMP))]
        [XmlInclude(typeof(TCalibMain.M_SIMON_PQ))]
        [XmlInclude(typeof(TCalibMain.M_SIMON_PLUS))]
        [XmlInclude(typeof(TCalibMain.M_SMC))]
        [XmlInclude(typeof(TCalibMain.M_NOVAR))]
        [XmlInclude(typeof(TCalibMain.M_F4))]
        [XmlInclude(typeof(TCalibMain.M_F4_R3))]
        [XmlInclude(typeof(TCalibMain.M_F4_I8))]
        [XmlInclude(typeof(TCalibMain.M_F4_12))]
        [XmlInclude(typeof(TCalibMain.M_H7.Channel))]
        [XmlInclude(typeof(TCalibMain.M_H7))]
        public class TCalibMain : QuadetorStructure
        {
            /// <summary>
            /// d holds the layout chosen by TypOfCalibrTab, and its XML form depends on the
            /// XmlInclude list above. A new variant needs both a branch in the byte constructor and
            /// an attribute here.
            /// </summary>
            public QuadetorStructure d;            // přiřazuje se podle TypOfCalibrTab
            /// <summary>
            /// Both the byte constructor and UniversalConstantsInt set this from the header. This
            /// class does not read it again after construction, and the variant in d is never
            /// rechecked against it.
            /// </summary>
            public byte TypOfCalibrTab;       // declarated on this level !!
            /// <summary>
            /// Version is kept here so that it agrees with the header and the basic table, but
            /// neither fromByteArray nor toByteArray of this class reads it.
            /// </summary>
            public byte Version;
            /// <summary>
            /// The default 200 equals the TABLE_1_LEN that UniversalConstantsInt assigns for the
            /// smaller device types. The byte constructor overwrites it with the length from the
            /// parsed basic table.
            /// </summary>
            public ushort Len = 200;    // delka tabulky v byte

            /// <summary>
            /// Leaves d null, so toByteArray writes only the empty Len-sized buffer until a variant
            /// is assigned, either by UniversalConstantsInt or by XmlSerializer through the
            /// XmlInclude list.
            /// </summary>
            public TCalibMain() { }
            /// <summary>
            /// Codes 1 to 10 select a layout. Any other code leaves d null, and the table is then
            /// written without content and skipped on reparse.
            /// </summary>
            public TCalibMain(byte TypOfCalibrTab, byte Version, ushort Len, ByteArray ba)
            {
                this.TypOfCalibrTab = TypOfCalibrTab;
                this.Version = Version;
                this.Len = Len;
                // Each branch passes the whole table slice to the variant constructor, which
                // parses it from the start. The checks are separate ifs, but one byte can equal
                // only one code, so at most one variant is built.
                if (TypOfCalibrTab == 1) d = new M_SMP(ba);
                if (TypOfCalibrTab == 2) d = new M_SIMON_PQ(ba);
                if (TypOfCalibrTab == 3) d = new M_SIMON_PLUS(ba);
                if (TypOfCalibrTab == 4) d = new M_SMC(ba);
                if (TypOfCalibrTab == 5) d = new M_NOVAR(ba);
                if (TypOfCalibrTab == 6) d = new M_F4(ba);
                if (TypOfCalibrTab == 7) d = new M_F4_R3(ba);
                if (TypOfCalibrTab == 8) d = new M_F4_I8(ba);
                if (TypOfCalibrTab == 9) d = new M_F4_12(ba);
                // Code 10 is the only variant whose own parse reads a type word from inside the
                // data and can stop early when that word is not 1.
                if (TypOfCalibrTab == 10) d = new M_H7(ba);
            }

            /// <summary>
            /// Reparses into the variant already in d instead of choosing a new one from
            /// TypOfCalibrTab. Replacing d before this call changes how the slice is interpreted.
            /// </summary>
            public override void fromByteArray(ByteArray ba)
            {
                // Without a variant there is no layout to parse with, so the slice is ignored and
                // the table keeps no data from it.
                if (this.d == null) return;
                this.d.fromByteArray(ba);
            }

            public override ByteArray toByteArray()
            {
                // The buffer is created with the table length from the basic table, so the next
                // table starts at the same offset that fromByteArray expects.
                ByteArray ba = new ByteArray(Len);
                // With a null d only the empty Len-sized buffer is appended, so the table still
                // occupies its full slot in the image.
                if (this.d != null)
                    ba.append_ByteArray(this.d.toByteArray());
                return ba;
            }

            #region Main_Calibration_Structures
            /// <summary>
            /// Layout for type code 1: six calibration floats followed by ten 16-bit coefficient
            /// words.
            /// </summary>
            public class M_SMP : QuadetorStructure
            {
                public float KalibracniU;//[4];
                public float KalibracniI;//[4];
                public float KalibracniUin;//[4];
                public float KalibracniIin;//[4];
                public float KalibracniUout;
                public float KalibracniIout;
                /// <summary>
                /// The eight k coefficients are signed in memory but are written and read as
                /// unsigned 16-bit words, so their raw bits are kept.
                /// </summary>
                public short kUL1;//[4]; //unsigned short
                public short kUL2;
                public short kUL3;
                public short kUn;
                public short kIL1;
                public short kIL2;
                public short kIL3;
                public short kIn;
                public ushort kAnal; // from 2.2.8 for all analog input and output
                public short qAnal;

                public M_SMP() { }
                /// <summary>
                /// The 16-bit coefficients are moved as raw bits. The short cast maps 0xFFFF to -1
                /// on read, and the ushort cast maps it back on write.
                /// </summary>
                public M_SMP(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    // The content is 6 floats and 10 sixteen-bit values: 24 + 20 = 44 bytes.
                    ByteArray ba = new ByteArray(150); // 150 = fixed lenght

                    // The floats come first and take 6 × 4 = 24 bytes, so kUL1 starts at byte 24
                    // of the table and qAnal ends at byte 43.
                    ba.append_float(KalibracniU);
                    ba.append_float(KalibracniI);
                    ba.append_float(KalibracniUin);
                    ba.append_float(KalibracniIin);
                    ba.append_float(KalibracniUout);
                    ba.append_float(KalibracniIout);
                    // Example of the raw-bit cast: kUL1 = -2 is written as 65534, and the
                    // read-side cast turns 65534 back into -2.
                    ba.append_u16((ushort)kUL1);
                    ba.append_u16((ushort)kUL2);
                    ba.append_u16((ushort)kUL3);
                    ba.append_u16((ushort)kUn);
                    ba.append_u16((ushort)kIL1);
                    ba.append_u16((ushort)kIL2);
                    ba.append_u16((ushort)kIL3);
                    ba.append_u16((ushort)kIn);
                    // kAnal is already unsigned and needs no cast. qAnal is signed, so it goes
                    // through the same reinterpreting cast as the k words.
                    ba.append_u16(kAnal);
                    ba.append_u16((ushort)qAnal);
                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    // An empty slice keeps every field at its default instead of reading past the
                    // data.
                    if (ba.bytes.Length == 0)
                        return;
                    // The read order matches toByteArray, so the 44 content bytes land in the same
                    // fields. Any bytes left in the slice after qAnal are not read.
                    this.KalibracniU = ba.read_float();
                    this.KalibracniI = ba.read_float();
                    this.KalibracniUin = ba.read_float();
                    this.KalibracniIin = ba.read_float();
                    this.KalibracniUout = ba.read_float();
                    this.KalibracniIout = ba.read_float();

                    // Example: a stored word 0x8000 becomes -32768 after the cast, and 0x7FFF
                    // becomes 32767.
                    this.kUL1 = (short)ba.read_u16();
                    this.kUL2 = (short)ba.read_u16();
                    this.kUL3 = (short)ba.read_u16();
                    this.kUn = (short)ba.read_u16();
                    this.kIL1 = (short)ba.read_u16();
                    this.kIL2 = (short)ba.read_u16();
                    this.kIL3 = (short)ba.read_u16();
                    this.kIn = (short)ba.read_u16();
                    this.kAnal = ba.read_u16();
                    this.qAnal = (short)ba.read_u16();
                }
            }

            /// <summary>
            /// Layout for type code 2: the float block, the voltage words with two extra correction
            /// sets, the current words, and an 18-word block of range constants at the end.
            /// </summary>
            public class M_SIMON_PQ : QuadetorStructure
            {
                public float KalibracniU;//[4];
                public float KalibracniI;//[4];
                public float KalibracniUin;//[4];
                public float KalibracniIin;//[4];
                public float KalibracniUout;
                public float KalibracniIout;

                /// <summary>
                /// kUL1 to kUn are the base voltage words. The _1 and _2 sets follow on the wire in
                /// the same pattern of L1, L2, L3 and n.
                /// </summary>
                public short kUL1;
                public short kUL2;
                public short kUL3;
                public short kUn;
                public short kUL1_1; // korekční
                public short kUL2_1;
                public short kUL3_1;
                public short kULn_1;
                public short kUL1_2;
                public short kUL2_2;
                public short kUL3_2;
                public short kULn_2;
                public short kIL1;
                public short kIL2;
                public short kIL3;
                public short kIn;
                public ushort kAnal;
                public short qAnal;


                // New constants for FlexRogowski

                public ushort Flex_Constants_I1_Range_100;
                /// <summary>
                /// The 16 range words run channel by channel, I1 to I4, and each channel lists the
                /// _100, _300, _1000 and _3000 suffixes in that order. The sn and model words come
                /// after them.
                /// </summary>
                public ushort Flex_Constants_I1_Range_300;
                public ushort Flex_Constants_I1_Range_1000;
                public ushort Flex_Constants_I1_Range_3000;
                public ushort Flex_Constants_I2_Range_100;
                public ushort Flex_Constants_I2_Range_300;
                public ushort Flex_Constants_I2_Range_1000;
                public ushort Flex_Constants_I2_Range_3000;
                public ushort Flex_Constants_I3_Range_100;
                public ushort Flex_Constants_I3_Range_300;
                public ushort Flex_Constants_I3_Range_1000;
                public ushort Flex_Constants_I3_Range_3000;
                public ushort Flex_Constants_I4_Range_100;
                public ushort Flex_Constants_I4_Range_300;
                public ushort Flex_Constants_I4_Range_1000;
                public ushort Flex_Constants_I4_Range_3000;
                public ushort Flex_Constants_sn;
                public ushort Flex_Constants_model;

                // end new

                public M_SIMON_PQ() { }
                public M_SIMON_PQ(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    // The content is 6 floats, 22 coefficient words and 18 Flex words: 24 + 44 +
                    // 36 = 104 bytes.
                    ByteArray ba = new ByteArray(150); // 150 = fixed lenght

                    // Offsets: floats take bytes 0 to 23, the 22 coefficient words take 24 to 67,
                    // and the 18 words of the range block take 68 to 103.
                    ba.append_float(KalibracniU);
                    ba.append_float(KalibracniI);
                    ba.append_float(KalibracniUin);
                    ba.append_float(KalibracniIin);
                    ba.append_float(KalibracniUout);
                    ba.append_float(KalibracniIout);
                    ba.append_u16((ushort)kUL1);
                    ba.append_u16((ushort)kUL2);
                    ba.append_u16((ushort)kUL3);
                    ba.append_u16((ushort)kUn);

                    // Here the _1 and _2 sets sit between kUn and kIL1. In M_SMP kIL1 follows kUn
                    // directly, so bytes from one layout cannot be parsed with the other.
                    ba.append_u16((ushort)kUL1_1);
                    ba.append_u16((ushort)kUL2_1);
                    ba.append_u16((ushort)kUL3_1);
                    ba.append_u16((ushort)kULn_1);
                    ba.append_u16((ushort)kUL1_2);
                    ba.append_u16((ushort)kUL2_2);
                    ba.append_u16((ushort)kUL3_2);
                    ba.append_u16((ushort)kULn_2);

                    ba.append_u16((ushort)kIL1);
                    ba.append_u16((ushort)kIL2);
                    ba.append_u16((ushort)kIL3);
                    ba.append_u16((ushort)kIn);
                    ba.append_u16(kAnal);
                    ba.append_u16((ushort)qAnal);

                    // new constants for flex rogowski
                    ba.append_u16(Flex_Constants_I1_Range_100);
                    ba.append_u16(Flex_Constants_I1_Range_300);
                    ba.append_u16(Flex_Constants_I1_Range_1000);
                    ba.append_u16(Flex_Constants_I1_Range_3000);
                    ba.append_u16(Flex_Constants_I2_Range_100);
                    ba.append_u16(Flex_Constants_I2_Range_300);
                    ba.append_u16(Flex_Constants_I2_Range_1000);
                    ba.append_u16(Flex_Constants_I2_Range_3000);
                    ba.append_u16(Flex_Constants_I3_Range_100);
                    ba.append_u16(Flex_Constants_I3_Range_300);
                    ba.append_u16(Flex_Constants_I3_Range_1000);
                    ba.append_u16(Flex_Constants_I3_Range_3000);
                    ba.append_u16(Flex_Constants_I4_Range_100);
                    ba.append_u16(Flex_Constants_I4_Range_300);
                    ba.append_u16(Flex_Constants_I4_Range_1000);
                    ba.append_u16(Flex_Constants_I4_Range_3000);
                    // sn and model close the layout at offsets 100 and 102, directly after the
                    // sixteen range words that start at 68.
                    ba.append_u16(Flex_Constants_sn);
                    ba.append_u16(Flex_Constants_model);
                    // end new
                    return ba;
                }

                /// <summary>
                /// The field order here must match toByteArray exactly, including the Flex block
                /// after qAnal.
                /// </summary>
                public override void fromByteArray(ByteArray ba)
                {
                    this.KalibracniU = ba.read_float();
                    this.KalibracniI = ba.read_float();
                    this.KalibracniUin = ba.read_float();
                    this.KalibracniIin = ba.read_float();
                    this.KalibracniUout = ba.read_float();
                    this.KalibracniIout = ba.read_float();
                    this.kUL1 = (short)ba.read_u16();
                    this.kUL2 = (short)ba.read_u16();
                    this.kUL3 = (short)ba.read_u16();
                    this.kUn = (short)ba.read_u16();

                    // The correction sets are read in write order: L1, L2, L3 and n of set 1, then
                    // the same four of set 2.
                    this.kUL1_1 = (short)ba.read_u16();
                    this.kUL2_1 = (short)ba.read_u16();
                    this.kUL3_1 = (short)ba.read_u16();
                    this.kULn_1 = (short)ba.read_u16();
                    this.kUL1_2 = (short)ba.read_u16();
                    this.kUL2_2 = (short)ba.read_u16();
                    this.kUL3_2 = (short)ba.read_u16();
                    this.kULn_2 = (short)ba.read_u16();

                    this.kIL1 = (short)ba.read_u16();
                    this.kIL2 = (short)ba.read_u16();
                    this.kIL3 = (short)ba.read_u16();
                    this.kIn = (short)ba.read_u16();
                    this.kAnal = ba.read_u16();
                    this.qAnal = (short)ba.read_u16();

                    // new constants for flex rogowski
                    this.Flex_Constants_I1_Range_100 = ba.read_u16();
                    this.Flex_Constants_I1_Range_300 = ba.read_u16();
                    this.Flex_Constants_I1_Range_1000 = ba.read_u16();
                    this.Flex_Constants_I1_Range_3000 = ba.read_u16();
                    this.Flex_Constants_I2_Range_100 = ba.read_u16();
                    this.Flex_Constants_I2_Range_300 = ba.read_u16();
                    this.Flex_Constants_I2_Range_1000 = ba.read_u16();
                    this.Flex_Constants_I2_Range_3000 = ba.read_u16();
                    this.Flex_Constants_I3_Range_100 = ba.read_u16();
                    this.Flex_Constants_I3_Range_300 = ba.read_u16();
                    this.Flex_Constants_I3_Range_1000 = ba.read_u16();
                    this.Flex_Constants_I3_Range_3000 = ba.read_u16();
                    this.Flex_Constants_I4_Range_100 = ba.read_u16();
                    this.Flex_Constants_I4_Range_300 = ba.read_u16();
                    this.Flex_Constants_I4_Range_1000 = ba.read_u16();
                    this.Flex_Constants_I4_Range_3000 = ba.read_u16();
                    this.Flex_Constants_sn = ba.read_u16();
                    this.Flex_Constants_model = ba.read_u16();
                    // end new
                }
            }

            /// <summary>
            /// Layout for type code 3, which UniversalConstantsInt also assigns for a blank SIMON
            /// PQ image. It has two voltage sets of three words and two current sets of four words.
            /// </summary>
            public class M_SIMON_PLUS : QuadetorStructure
            {
                public float KalibracniU;//[4];
                public float KalibracniI;//[4];
                public float KalibracniUin;//[4];
                public float KalibracniIin;//[4];
                public float KalibracniUout;
                public float KalibracniIout;
                /// <summary>
                /// There is no kUL1 or kUn word here. The voltage words begin directly with the _1
                /// set, so this layout shares only the float block with M_SMP.
                /// </summary>
                public short kUL1_1;
                public short kUL2_1;
                public short kUL3_1;
                public short kUL1_2;
                public short kUL2_2;
                public short kUL3_2;
                /// <summary>
                /// Each current set has four channel words, L1 to L4, while each voltage set has
                /// three.
                /// </summary>
                public short kIL1_1;
                public short kIL2_1;
                public short kIL3_1;
                public short kIL4_1;
                public short kIL1_2;
                public short kIL2_2;
                public short kIL3_2;
                public short kIL4_2;
                public ushort kAnal;
                public short qAnal;

                public M_SIMON_PLUS() { }
                public M_SIMON_PLUS(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    // The content is 6 floats and 16 sixteen-bit values: 24 + 32 = 56 bytes.
                    ByteArray ba = new ByteArray(150); // 150 = fixed lenght

                    // Offsets: floats at bytes 0 to 23, voltage words at 24 to 35, current words
                    // at 36 to 51, kAnal at 52 and qAnal at 54.
                    ba.append_float(KalibracniU);
                    ba.append_float(KalibracniI);
                    ba.append_float(KalibracniUin);
                    ba.append_float(KalibracniIin);
                    ba.append_float(KalibracniUout);
                    ba.append_float(KalibracniIout);
                    ba.append_u16((ushort)kUL1_1);
                    ba.append_u16((ushort)kUL2_1);
                    ba.append_u16((ushort)kUL3_1);
                    ba.append_u16((ushort)kUL1_2);
                    ba.append_u16((ushort)kUL2_2);
                    ba.append_u16((ushort)kUL3_2);
                    ba.append_u16((ushort)kIL1_1);
                    ba.append_u16((ushort)kIL2_1);
                    ba.append_u16((ushort)kIL3_1);
                    ba.append_u16((ushort)kIL4_1);
                    ba.append_u16((ushort)kIL1_2);
                    ba.append_u16((ushort)kIL2_2);
                    ba.append_u16((ushort)kIL3_2);
                    ba.append_u16((ushort)kIL4_2);
                    ba.append_u16(kAnal);
                    ba.append_u16((ushort)qAnal);

                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    // An empty slice returns before any read, so every field keeps its current
                    // value. On a freshly built object that is its default.
                    if (ba.bytes.Length == 0)
                        return;

                    this.KalibracniU = ba.read_float();
                    this.KalibracniI = ba.read_float();
                    this.KalibracniUin = ba.read_float();
                    this.KalibracniIin = ba.read_float();
                    this.KalibracniUout = ba.read_float();
                    this.KalibracniIout = ba.read_float();
                    this.kUL1_1 = (short)ba.read_u16();
                    this.kUL2_1 = (short)ba.read_u16();
                    this.kUL3_1 = (short)ba.read_u16();
                    this.kUL1_2 = (short)ba.read_u16();
                    this.kUL2_2 = (short)ba.read_u16();
                    this.kUL3_2 = (short)ba.read_u16();
                    this.kIL1_1 = (short)ba.read_u16();
                    this.kIL2_1 = (short)ba.read_u16();
                    this.kIL3_1 = (short)ba.read_u16();
                    this.kIL4_1 = (short)ba.read_u16();
                    this.kIL1_2 = (short)ba.read_u16();
                    this.kIL2_2 = (short)ba.read_u16();
                    this.kIL3_2 = (short)ba.read_u16();
                    this.kIL4_2 = (short)ba.read_u16();
                    this.kAnal = ba.read_u16();
                    this.qAnal = (short)ba.read_u16();
                }
            }

            /// <summary>
            /// Layout for type code 4: the eight k words of M_SMP, two count words, four input and
            /// four output k and q pairs, and eight ss words.
            /// </summary>
            public class M_SMC : QuadetorStructure
            {
                public float KalibracniU;//[4];
                public float KalibracniI;//[4];
                public float KalibracniUin;//[4];
                public float KalibracniIin;//[4];
                public float KalibracniUout;
                public float KalibracniIout;
                public short kUL1; //unsigned short
                public short kUL2;
                public short kUL3;
                public short kUn;
                public short kIL1;
                public short kIL2;
                public short kIL3;
                public short kIn;

                /// <summary>
                /// The two count words are only stored and loaded. No code in this class compares
                /// them with the four input and four output pairs, which are written every time.
                /// </summary>
                public ushort kAnalICnt;
                public ushort kAnalOCnt;

                /// <summary>
                /// Each analog channel has an unsigned k word followed by a signed q word, so pairs
                /// alternate k, q, k, q on the wire.
                /// </summary>
                public ushort kAnalI1;
                public short qAnalI1;
                public ushort kAnalI2;
                public short qAnalI2;

                public ushort kAnalI3;
                public short qAnalI3;
                public ushort kAnalI4;
                public short qAnalI4;
                /// <summary>
                /// The output pairs O1 to O4 follow the input pairs I1 to I4 in both the
                /// declaration order and the wire order.
                /// </summary>
                public ushort kAnalO1;
                public short qAnalO1;
                public ushort kAnalO2;
                public short qAnalO2;
                public ushort kAnalO3;
                public short qAnalO3;
                public ushort kAnalO4;
                public short qAnalO4;

                /// <summary>
                /// The ss words come last, four voltage values and then four current values, at
                /// bytes 76 to 91.
                /// </summary>
                public short ssU1;
                public short ssU2;
                public short ssU3;
                public short ssU4;
                public short ssI1;
                public short ssI2;
                public short ssI3;
                public short ssI4;



                public M_SMC() { }
                public M_SMC(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    // The content is 6 floats and 34 sixteen-bit values: 24 + 68 = 92 bytes. The
                    // kAnal and qAnal pairs alternate per channel, with inputs before outputs.
                    ByteArray ba = new ByteArray(150); // 150 = fixed lenght

                    ba.append_float(KalibracniU);
                    ba.append_float(KalibracniI);
                    ba.append_float(KalibracniUin);
                    ba.append_float(KalibracniIin);
                    ba.append_float(KalibracniUout);
                    ba.append_float(KalibracniIout);
                    ba.append_u16((ushort)kUL1);
                    ba.append_u16((ushort)kUL2);
                    ba.append_u16((ushort)kUL3);
                    ba.append_u16((ushort)kUn);
                    ba.append_u16((ushort)kIL1);
                    ba.append_u16((ushort)kIL2);
                    ba.append_u16((ushort)kIL3);
                    ba.append_u16((ushort)kIn);

                    // The count words take bytes 40 and 42, right after the eighth k word, and the
                    // first input pair starts at byte 44.
                    ba.append_u16(kAnalICnt);
                    ba.append_u16(kAnalOCnt);

                    ba.append_u16(kAnalI1);
                    ba.append_u16((ushort)qAnalI1);
                    ba.append_u16(kAnalI2);
                    ba.append_u16((ushort)qAnalI2);

                    ba.append_u16(kAnalI3);
                    ba.append_u16((ushort)qAnalI3);
                    ba.append_u16(kAnalI4);
                    ba.append_u16((ushort)qAnalI4);
                    ba.append_u16(kAnalO1);
                    ba.append_u16((ushort)qAnalO1);
                    ba.append_u16(kAnalO2);
                    ba.append_u16((ushort)qAnalO2);
                    ba.append_u16(kAnalO3);
                    ba.append_u16((ushort)qAnalO3);
                    ba.append_u16(kAnalO4);
                    ba.append_u16((ushort)qAnalO4);

                    ba.append_u16((ushort)this.ssU1);
                    ba.append_u16((ushort)this.ssU2);
                    ba.append_u16((ushort)this.ssU3);
                    ba.append_u16((ushort)this.ssU4);
                    ba.append_u16((ushort)this.ssI1);
                    ba.append_u16((ushort)this.ssI2);
                    ba.append_u16((ushort)this.ssI3);
                    ba.append_u16((ushort)this.ssI4);

                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    if (ba.bytes.Length == 0)
                        return;

                    this.KalibracniU = ba.read_float();
                    this.KalibracniI = ba.read_float();
                    this.KalibracniUin = ba.read_float();
                    this.KalibracniIin = ba.read_float();
                    this.KalibracniUout = ba.read_float();
                    this.KalibracniIout = ba.read_float();
                    this.kUL1 = (short)ba.read_u16();
                    this.kUL2 = (short)ba.read_u16();
                    this.kUL3 = (short)ba.read_u16();
                    this.kUn = (short)ba.read_u16();
                    this.kIL1 = (short)ba.read_u16();
                    this.kIL2 = (short)ba.read_u16();
                    this.kIL3 = (short)ba.read_u16();
                    this.kIn = (short)ba.read_u16();
                    this.kAnalICnt = ba.read_u16();
                    this.kAnalOCnt = ba.read_u16();

                    this.kAnalI1 = ba.read_u16();
                    this.qAnalI1 = (short)ba.read_u16();
                    this.kAnalI2 = ba.read_u16();
                    this.qAnalI2 = (short)ba.read_u16();

                    this.kAnalI3 = ba.read_u16();
                    this.qAnalI3 = (short)ba.read_u16();
                    this.kAnalI4 = ba.read_u16();
                    this.qAnalI4 = (short)ba.read_u16();
                    this.kAnalO1 = ba.read_u16();
                    this.qAnalO1 = (short)ba.read_u16();
                    this.kAnalO2 = ba.read_u16();
                    this.qAnalO2 = (short)ba.read_u16();
                    this.kAnalO3 = ba.read_u16();
                    this.qAnalO3 = (short)ba.read_u16();
                    this.kAnalO4 = ba.read_u16();
                    this.qAnalO4 = (short)ba.read_u16();

                    // The ss values are read as raw words and then cast, so a stored 0xFFFF
                    // becomes -1.
                    this.ssU1 = (short)ba.read_u16();
                    this.ssU2 = (short)ba.read_u16();
                    this.ssU3 = (short)ba.read_u16();
                    this.ssU4 = (short)ba.read_u16();
                    this.ssI1 = (short)ba.read_u16();
                    this.ssI2 = (short)ba.read_u16();
                    this.ssI3 = (short)ba.read_u16();
                    this.ssI4 = (short)ba.read_u16();
                }
            }

            /// <summary>
            /// Layout for type code 5, which UniversalConstantsInt assigns for T_SMP_DAC_OUT: four
            /// voltage words and three sets of three current words.
            /// </summary>
            public class M_NOVAR : QuadetorStructure
            {
                public float KalibracniU;//[4];
                public float KalibracniI;//[4];
                public float KalibracniUin;//[4];
                public float KalibracniIin;//[4];
                public float KalibracniUout;
                public float KalibracniIout;

                public short kUL1; //unsigned short
                public short kUL2;
                public short kUL3;
                public short kUn;
                /// <summary>
                /// Current words are grouped by set: L1 to L3 of set 1, then set 2, then set 3. No
                /// set has a neutral word.
                /// </summary>
                public short kIL1_1;
                public short kIL2_1;
                public short kIL3_1;
                public short kIL1_2;
                public short kIL2_2;
                public short kIL3_2;
                public short kIL1_3;
                public short kIL2_3;
                public short kIL3_3;
                public ushort kAnal;
                public short qAnal;

                public M_NOVAR() { }
                public M_NOVAR(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    // The content is 6 floats and 15 sixteen-bit values: 24 + 30 = 54 bytes.
                    ByteArray ba = new ByteArray(150); // 150 = fixed lenght

                    // Offsets: floats at bytes 0 to 23, voltage words at 24 to 31, the nine
                    // current words at 32 to 49, kAnal at 50 and qAnal at 52.
                    ba.append_float(KalibracniU);
                    ba.append_float(KalibracniI);
                    ba.append_float(KalibracniUin);
                    ba.append_float(KalibracniIin);
                    ba.append_float(KalibracniUout);
                    ba.append_float(KalibracniIout);
                    ba.append_u16((ushort)kUL1);
                    ba.append_u16((ushort)kUL2);
                    ba.append_u16((ushort)kUL3);
                    ba.append_u16((ushort)kUn);
                    ba.append_u16((ushort)kIL1_1);
                    ba.append_u16((ushort)kIL2_1);
                    ba.append_u16((ushort)kIL3_1);
                    ba.append_u16((ushort)kIL1_2);
                    ba.append_u16((ushort)kIL2_2);
                    ba.append_u16((ushort)kIL3_2);
                    ba.append_u16((ushort)kIL1_3);
                    ba.append_u16((ushort)kIL2_3);
                    ba.append_u16((ushort)kIL3_3);
                    ba.append_u16(kAnal);
                    ba.append_u16((ushort)qAnal);
                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    if (ba.bytes.Length == 0)
                        return;

                    this.KalibracniU = ba.read_float();
                    this.KalibracniI = ba.read_float();
                    this.KalibracniUin = ba.read_float();
                    this.KalibracniIin = ba.read_float();
                    this.KalibracniUout = ba.read_float();
                    this.KalibracniIout = ba.read_float();
                    this.kUL1 = (short)ba.read_u16();
                    this.kUL2 = (short)ba.read_u16();
                    this.kUL3 = (short)ba.read_u16();
                    this.kUn = (short)ba.read_u16();
                    this.kIL1_1 = (short)ba.read_u16();
                    this.kIL2_1 = (short)ba.read_u16();
                    this.kIL3_1 = (short)ba.read_u16();
                    this.kIL1_2 = (short)ba.read_u16();
                    this.kIL2_2 = (short)ba.read_u16();
                    this.kIL3_2 = (short)ba.read_u16();
                    this.kIL1_3 = (short)ba.read_u16();
                    this.kIL2_3 = (short)ba.read_u16();
                    this.kIL3_3 = (short)ba.read_u16();
                    this.kAnal = ba.read_u16();
                    this.qAnal = (short)ba.read_u16();
                }
            }

            /// <summary>
            /// Layout for type code 6, which UniversalConstantsInt uses for T_F4_V, T_F4_12 and
            /// T_SMP_ONLINE. It holds 41 floats, and the table size follows len.
            /// </summary>
            public class M_F4 : QuadetorStructure
            {
                /// <summary>
                /// len remembers the size of the slice read from the device so a write-back uses
                /// the same size. A freshly built object has 0 here until a constructor or
                /// toByteArray sets it.
                /// </summary>
                public int len;
                /// <summary>
                /// Every coefficient in this layout is a 4-byte float, unlike the 16-bit words of
                /// the older layouts.
                /// </summary>
                public float KalibracniU;//[4];
                public float KalibracniI;//[4];
                /// <summary>
                /// On the wire the four-channel groups follow in this order: kUL, kIL, ssU, ssI,
                /// Fi, smU, smI, kFi and kIe. The three single values eX, eC and eC2 come after
                /// them.
                /// </summary>
                public float kUL1;
                public float kUL2;
                public float kUL3;
                public float kUL4;
                public float kIL1;
                public float kIL2;
                public float kIL3;
                public float kIL4;
                public float ssU1;
                public float ssU2;
                public float ssU3;
                public float ssU4;
                public float ssI1;
                public float ssI2;
                public float ssI3;
                public float ssI4;
                public float Fi1;
                public float Fi2;
                public float Fi3;
                public float Fi4;
                public float smU1;
                public float smU2;
                public float smU3;
                public float smU4;
                public float smI1;
                public float smI2;
                public float smI3;
                public float smI4;
                public float kFi1;
                public float kFi2;
                public float kFi3;
                public float kFi4;
                public float kIe1;
                public float kIe2;
                public float kIe3;
                public float kIe4;
                /// <summary>
                /// eX, eC and eC2 are the last three floats, at bytes 152, 156 and 160, so the
                /// content ends at byte 163.
                /// </summary>
                public float eX;
                public float eC;
                public float eC2;

                #region Konstruktory
                /// <summary>
                /// A new instance starts with len 0. toByteArray substitutes 200, while
                /// UniversalConstantsInt sets 1500 for T_F4_12 and T_SMP_ONLINE.
                /// </summary>
                public M_F4() { }
                public M_F4(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }
                #endregion

                public override ByteArray toByteArray()
                {
                    // 41 floats take 164 bytes, so the 200-byte default leaves room. Larger device
                    // tables keep the len captured on read.
                    if (len == 0) len = 200;
                    ByteArray ba = new ByteArray(len); // 200 = default lenght

                    // KalibracniU and KalibracniI take bytes 0 to 7, so kUL1 starts at byte 8.
                    ba.append_float(KalibracniU);
                    ba.append_float(KalibracniI);
                    ba.append_float(kUL1);
                    ba.append_float(kUL2);
                    ba.append_float(kUL3);
                    ba.append_float(kUL4);
                    ba.append_float(kIL1);
                    ba.append_float(kIL2);
                    ba.append_float(kIL3);
                    ba.append_float(kIL4);
                    ba.append_float(ssU1);
                    ba.append_float(ssU2);
                    ba.append_float(ssU3);
                    ba.append_float(ssU4);
                    ba.append_float(ssI1);
                    ba.append_float(ssI2);
                    ba.append_float(ssI3);
                    ba.append_float(ssI4);
                    ba.append_float(Fi1);
                    ba.append_float(Fi2);
                    ba.append_float(Fi3);
                    ba.append_float(Fi4);
                    ba.append_float(smU1);
                    ba.append_float(smU2);
                    ba.append_float(smU3);
                    ba.append_float(smU4);
                    ba.append_float(smI1);
                    ba.append_float(smI2);
                    ba.append_float(smI3);
                    ba.append_float(smI4);
                    ba.append_float(kFi1);
                    ba.append_float(kFi2);
                    ba.append_float(kFi3);
                    ba.append_float(kFi4);
                    ba.append_float(kIe1);
                    ba.append_float(kIe2);
                    ba.append_float(kIe3);
                    ba.append_float(kIe4);
                    ba.append_float(eX);
                    ba.append_float(eC);
                    ba.append_float(eC2); // delka tabulky 200 = navýšeno o 1 float
                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {

                    // The early return also leaves len unchanged, so an empty slice does not reset
                    // the size remembered from an earlier read.
                    if (ba.bytes.Length == 0) return;
                    // The byte length read is kept so toByteArray reproduces it.
                    this.len = ba.bytes.Length;
                    this.KalibracniU = ba.read_float();
                    this.KalibracniI = ba.read_float();
                    this.kUL1 = ba.read_float();
                    this.kUL2 = ba.read_float();
                    this.kUL3 = ba.read_float();
                    this.kUL4 = ba.read_float();
                    this.kIL1 = ba.read_float();
                    this.kIL2 = ba.read_float();
                    this.kIL3 = ba.read_float();
                    this.kIL4 = ba.read_float();
                    this.ssU1 = ba.read_float();
                    this.ssU2 = ba.read_float();
                    this.ssU3 = ba.read_float();
                    this.ssU4 = ba.read_float();
                    this.ssI1 = ba.read_float();
                    this.ssI2 = ba.read_float();
                    this.ssI3 = ba.read_float();
                    this.ssI4 = ba.read_float();
                    this.Fi1 = ba.read_float();
                    this.Fi2 = ba.read_float();
                    this.Fi3 = ba.read_float();
                    this.Fi4 = ba.read_float();
                    this.smU1 = ba.read_float();
                    this.smU2 = ba.read_float();
                    this.smU3 = ba.read_float();
                    this.smU4 = ba.read_float();
                    this.smI1 = ba.read_float();
                    this.smI2 = ba.read_float();
                    this.smI3 = ba.read_float();
                    this.smI4 = ba.read_float();
                    this.kFi1 = ba.read_float();
                    this.kFi2 = ba.read_float();
                    this.kFi3 = ba.read_float();
                    this.kFi4 = ba.read_float();
                    this.kIe1 = ba.read_float();
                    this.kIe2 = ba.read_float();
                    this.kIe3 = ba.read_float();
                    this.kIe4 = ba.read_float();
                    this.eX = ba.read_float();
                    this.eC = ba.read_float();
                    this.eC2 = ba.read_float();
                }
            }

            /// <summary>
            /// Layout for type code 7, which UniversalConstantsInt uses for T_F4_V_R3 and T_F4_R3.
            /// Each current channel has three range values, and 1500-byte tables add an operative
            /// block.
            /// </summary>
            public class M_F4_R3 : QuadetorStructure
            {
                /// <summary>
                /// len is taken from the slice on read and set to 200 or 1500 by
                /// UniversalConstantsInt. Besides sizing the buffer, it decides whether the
                /// operative block is read and written.
                /// </summary>
                public int len;
                public float KalibracniU;//[4];
                public float KalibracniI;//[4];
                /// <summary>
                /// The voltage k names have no L suffix here, unlike M_F4. When the XML converter
                /// finds &lt;kIr1&gt;, it maps a kU list onto these kU1 to kU4 names.
                /// </summary>
                public float kU1; // checked
                public float kU2;
                public float kU3;
                public float kU4;

                #region PerPhaseCalib
                /// <summary>
                /// For each current channel the three range values sit together: kI1_R1, kI1_R2 and
                /// kI1_R3, then the three values of channel 2, and so on.
                /// </summary>
                public float kI1_R1; // checked
                public float kI1_R2;
                public float kI1_R3;
                public float kI2_R1;
                public float kI2_R2;
                public float kI2_R3;
                public float kI3_R1;
                public float kI3_R2;
                public float kI3_R3;
                public float kI4_R1;
                public float kI4_R2;
                public float kI4_R3;
                #endregion

                /// <summary>
                /// ssU, ssI, Fi and smU keep the four-channel grouping of M_F4.
                /// </summary>
                public float ssU1;
                public float ssU2;
                public float ssU3;
                public float ssU4;
                public float ssI1;
                public float ssI2;
                public float ssI3;
                public float ssI4;
                public float Fi1;
                public float Fi2;
                public float Fi3;
                public float Fi4;
                public float smU1;
                public float smU2;
                public float smU3;
                public float smU4;

                #region PerPhaseCalib
                /// <summary>
                /// The sm current values use the same channel-then-range order as the k current
                /// values above.
                /// </summary>
                public float smI1_R1; // !!
                public float smI1_R2;
                public float smI1_R3;
                public float smI2_R1;
                public float smI2_R2;
                public float smI2_R3;
                public float smI3_R1;
                public float smI3_R2;
                public float smI3_R3;
                public float smI4_R1;
                public float smI4_R2;
                public float smI4_R3;
                #endregion

                #region OperativeCalib
                /// <summary>
                /// Only three phases have operative values. They exist in the bytes only when len
                /// is at least 1500.
                /// </summary>
                public float kU1_op;
                public float kU2_op;
                public float kU3_op;
                public float smU1_op;
                public float smU2_op;
                public float smU3_op;
                public float Fi1_op;
                public float Fi2_op;
                public float Fi3_op;
                #endregion

                /// <summary>
                /// A default-constructed instance has len 0. UniversalConstantsInt replaces it with
                /// 200 or 1500 before any write, and a parse replaces it with the slice length.
                /// </summary>
                public M_F4_R3() { }
                public M_F4_R3(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    // The first block is 46 floats, 184 bytes, so len must be at least that. No
                    // default is applied here, unlike M_F4.
                    ByteArray ba = new ByteArray(len);

                    // Offsets: the two floats at bytes 0 to 7, kU1 to kU4 at 8 to 23, and the
                    // twelve kI range values at 24 to 71.
                    ba.append_float(KalibracniU);
                    ba.append_float(KalibracniI);
                    ba.append_float(kU1);
                    ba.append_float(kU2);
                    ba.append_float(kU3);
                    ba.append_float(kU4);
                    ba.append_float(kI1_R1);
                    ba.append_float(kI1_R2);
                    ba.append_float(kI1_R3);
                    ba.append_float(kI2_R1);
                    ba.append_float(kI2_R2);
                    ba.append_float(kI2_R3);
                    ba.append_float(kI3_R1);
                    ba.append_float(kI3_R2);
                    ba.append_float(kI3_R3);
                    ba.append_float(kI4_R1);
                    ba.append_float(kI4_R2);
                    ba.append_float(kI4_R3);
                    // ssU starts at byte 72, ssI at 88, Fi at 104, smU at 120, and the twelve smI
                    // values take bytes 136 to 183.
                    ba.append_float(ssU1);
                    ba.append_float(ssU2);
                    ba.append_float(ssU3);
                    ba.append_float(ssU4);
                    ba.append_float(ssI1);
                    ba.append_float(ssI2);
                    ba.append_float(ssI3);
                    ba.append_float(ssI4);
                    ba.append_float(Fi1);
                    ba.append_float(Fi2);
                    ba.append_float(Fi3);
                    ba.append_float(Fi4);
                    ba.append_float(smU1);
                    ba.append_float(smU2);
                    ba.append_float(smU3);
                    ba.append_float(smU4);
                    ba.append_float(smI1_R1);
                    ba.append_float(smI1_R2);
                    ba.append_float(smI1_R3);
                    ba.append_float(smI2_R1);
                    ba.append_float(smI2_R2);
                    ba.append_float(smI2_R3);
                    ba.append_float(smI3_R1);
                    ba.append_float(smI3_R2);
                    ba.append_float(smI3_R3);
                    ba.append_float(smI4_R1);
                    ba.append_float(smI4_R2);
                    ba.append_float(smI4_R3);
                    // Tables shorter than 1500 bytes end after the smI block. Only 1500-byte
                    // tables carry the 9 operative floats, 36 more bytes for 220 in all.
                    if (len < 1500) return ba; // konec staré tabulky
                    // The nine operative floats take bytes 184 to 219, right after smI4_R3.
                    ba.append_float(kU1_op);
                    ba.append_float(kU2_op);
                    ba.append_float(kU3_op);
                    ba.append_float(smU1_op);
                    ba.append_float(smU2_op);
                    ba.append_float(smU3_op);
                    ba.append_float(Fi1_op);
                    ba.append_float(Fi2_op);
                    ba.append_float(Fi3_op);
                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    // An empty slice returns before len is assigned, so len and every field keep
                    // their current values.
                    if (ba.bytes.Length == 0) return;
                    // Example: a 200-byte slice sets len to 200, which is below 1500, so the read
                    // stops after smI4_R3 and leaves the operative fields as they were.
                    this.len = ba.bytes.Length;
                    this.KalibracniU = ba.read_float();
                    this.KalibracniI = ba.read_float();
                    this.kU1 = ba.read_float();
                    this.kU2 = ba.read_float();
                    this.kU3 = ba.read_float();
                    this.kU4 = ba.read_float();
                    this.kI1_R1 = ba.read_float();
                    this.kI1_R2 = ba.read_float();
                    this.kI1_R3 = ba.read_float();
                    this.kI2_R1 = ba.read_float();
                    this.kI2_R2 = ba.read_float();
                    this.kI2_R3 = ba.read_float();
                    this.kI3_R1 = ba.read_float();
                    this.kI3_R2 = ba.read_float();
                    this.kI3_R3 = ba.read_float();
                    this.kI4_R1 = ba.read_float();
                    this.kI4_R2 = ba.read_float();
                    this.kI4_R3 = ba.read_float();
                    this.ssU1 = ba.read_float();
                    this.ssU2 = ba.read_float();
                    this.ssU3 = ba.read_float();
                    this.ssU4 = ba.read_float();
                    this.ssI1 = ba.read_float();
                    this.ssI2 = ba.read_float();
                    this.ssI3 = ba.read_float();
                    this.ssI4 = ba.read_float();
                    this.Fi1 = ba.read_float();
                    this.Fi2 = ba.read_float();
                    this.Fi3 = ba.read_float();
                    this.Fi4 = ba.read_float();
                    this.smU1 = ba.read_float();
                    this.smU2 = ba.read_float();
                    this.smU3 = ba.read_float();
                    this.smU4 = ba.read_float();
                    this.smI1_R1 = ba.read_float();
                    this.smI1_R2 = ba.read_float();
                    this.smI1_R3 = ba.read_float();
                    this.smI2_R1 = ba.read_float();
                    this.smI2_R2 = ba.read_float();
                    this.smI2_R3 = ba.read_float();
                    this.smI3_R1 = ba.read_float();
                    this.smI3_R2 = ba.read_float();
                    this.smI3_R3 = ba.read_float();
                    this.smI4_R1 = ba.read_float();
                    this.smI4_R2 = ba.read_float();
                    this.smI4_R3 = ba.read_float();
                    // The same 1500-byte threshold as in toByteArray. When it is not reached, the
                    // operative fields keep their previous values.
                    if (len < 1500) return; // konec staré tabulky
                    this.kU1_op = ba.read_float();
                    this.kU2_op = ba.read_float();
                    this.kU3_op = ba.read_float();
                    this.smU1_op = ba.read_float();
                    this.smU2_op = ba.read_float();
                    this.smU3_op = ba.read_float();
                    this.Fi1_op = ba.read_float();
                    this.Fi2_op = ba.read_float();
                    this.Fi3_op = ba.read_float();
                }
            }

            /// <summary>
            /// Layout for type code 8, which UniversalConstantsInt assigns for T_F4_V_12. It holds
            /// one voltage value and eight current values in each of four groups.
            /// </summary>
            public class M_F4_I8 : QuadetorStructure
            {
                public float KalibracniU;//[4];
                public float KalibracniI;//[4];
                /// <summary>
                /// The k, ss and sm groups each start with the voltage value and then list currents
                /// 1 to 8, nine floats per group. The Fi group has eight entries and no separate
                /// voltage value.
                /// </summary>
                public float kUL1;
                public float kIL1;
                public float kIL2;
                public float kIL3;
                public float kIL4;
                public float kIL5;
                public float kIL6;
                public float kIL7;
                public float kIL8;
                public float ssU1;
                public float ssI1;
                public float ssI2;
                public float ssI3;
                public float ssI4;
                public float ssI5;
                public float ssI6;
                public float ssI7;
                public float ssI8;
                public float Fi1;
                public float Fi2;
                public float Fi3;
                public float Fi4;
                public float Fi5;
                public float Fi6;
                public float Fi7;
                public float Fi8;
                public float smU1;
                public float smI1;
                public float smI2;
                public float smI3;
                public float smI4;
                public float smI5;
                public float smI6;
                public float smI7;
                public float smI8;

                #region Konstruktory
                public M_F4_I8() { }
                public M_F4_I8(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }
                #endregion

                public override ByteArray toByteArray()
                {
                    // 37 floats take 148 bytes of the 150.
                    ByteArray ba = new ByteArray(150); // 150 = fixed lenght

                    // Offsets: the two floats at bytes 0 to 7, the k group at 8 to 43, the ss
                    // group at 44 to 79, the Fi group at 80 to 111 and the sm group at 112 to 147.
                    ba.append_float(KalibracniU);
                    ba.append_float(KalibracniI);
                    ba.append_float(kUL1);
                    ba.append_float(kIL1);
                    ba.append_float(kIL2);
                    ba.append_float(kIL3);
                    ba.append_float(kIL4);
                    ba.append_float(kIL5);
                    ba.append_float(kIL6);
                    ba.append_float(kIL7);
                    ba.append_float(kIL8);
                    ba.append_float(ssU1);
                    ba.append_float(ssI1);
                    ba.append_float(ssI2);
                    ba.append_float(ssI3);
                    ba.append_float(ssI4);
                    ba.append_float(ssI5);
                    ba.append_float(ssI6);
                    ba.append_float(ssI7);
                    ba.append_float(ssI8);
                    ba.append_float(Fi1);
                    ba.append_float(Fi2);
                    ba.append_float(Fi3);
                    ba.append_float(Fi4);
                    ba.append_float(Fi5);
                    ba.append_float(Fi6);
                    ba.append_float(Fi7);
                    ba.append_float(Fi8);
                    ba.append_float(smU1);
                    ba.append_float(smI1);
                    ba.append_float(smI2);
                    ba.append_float(smI3);
                    ba.append_float(smI4);
                    ba.append_float(smI5);
                    ba.append_float(smI6);
                    ba.append_float(smI7);
                    ba.append_float(smI8);
                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    // This layout keeps no len field, so the size read is not remembered, and
                    // every write asks for 150 bytes.
                    if (ba.bytes.Length == 0) return;

                    this.KalibracniU = ba.read_float();
                    this.KalibracniI = ba.read_float();
                    this.kUL1 = ba.read_float();
                    this.kIL1 = ba.read_float();
                    this.kIL2 = ba.read_float();
                    this.kIL3 = ba.read_float();
                    this.kIL4 = ba.read_float();
                    this.kIL5 = ba.read_float();
                    this.kIL6 = ba.read_float();
                    this.kIL7 = ba.read_float();
                    this.kIL8 = ba.read_float();
                    this.ssU1 = ba.read_float();
                    this.ssI1 = ba.read_float();
                    this.ssI2 = ba.read_float();
                    this.ssI3 = ba.read_float();
                    this.ssI4 = ba.read_float();
                    this.ssI5 = ba.read_float();
                    this.ssI6 = ba.read_float();
                    this.ssI7 = ba.read_float();
                    this.ssI8 = ba.read_float();
                    this.Fi1 = ba.read_float();
                    this.Fi2 = ba.read_float();
                    this.Fi3 = ba.read_float();
                    this.Fi4 = ba.read_float();
                    this.Fi5 = ba.read_float();
                    this.Fi6 = ba.read_float();
                    this.Fi7 = ba.read_float();
                    this.Fi8 = ba.read_float();
                    this.smU1 = ba.read_float();
                    this.smI1 = ba.read_float();
                    this.smI2 = ba.read_float();
                    this.smI3 = ba.read_float();
                    this.smI4 = ba.read_float();
                    this.smI5 = ba.read_float();
                    this.smI6 = ba.read_float();
                    this.smI7 = ba.read_float();
                    this.smI8 = ba.read_float();
                }
            }

            /// <summary>
            /// Layout for type code 9, which UniversalConstantsInt assigns for T_F4_UI. It has
            /// twelve channels, each with k, ss, Fi and sm values, and no separate voltage entries.
            /// </summary>
            public class M_F4_12 : QuadetorStructure
            {
                public float KalibracniU;//[4];
                public float KalibracniI;//[4];
                /// <summary>
                /// The four groups of twelve follow in the order kIL, ssI, Fi and smI, 48 bytes per
                /// group.
                /// </summary>
                public float kIL1;
                public float kIL2;
                public float kIL3;
                public float kIL4;
                public float kIL5;
                public float kIL6;
                public float kIL7;
                public float kIL8;
                public float kIL9;
                public float kIL10;
                public float kIL11;
                public float kIL12;
                public float ssI1;
                public float ssI2;
                public float ssI3;
                public float ssI4;
                public float ssI5;
                public float ssI6;
                public float ssI7;
                public float ssI8;
                public float ssI9;
                public float ssI10;
                public float ssI11;
                public float ssI12;
                public float Fi1;
                public float Fi2;
                public float Fi3;
                public float Fi4;
                public float Fi5;
                public float Fi6;
                public float Fi7;
                public float Fi8;
                public float Fi9;
                public float Fi10;
                public float Fi11;
                public float Fi12;
                public float smI1;
                public float smI2;
                public float smI3;
                public float smI4;
                public float smI5;
                public float smI6;
                public float smI7;
                public float smI8;
                public float smI9;
                public float smI10;
                public float smI11;
                public float smI12;

                #region Konstruktory
                public M_F4_12() { }
                public M_F4_12(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }
                #endregion

                public override ByteArray toByteArray()
                {
                    // 50 floats take exactly 200 bytes, so this layout fills the table with no
                    // spare room.
                    ByteArray ba = new ByteArray(200); // 200 = fixed lenght

                    // Offsets: the two floats at bytes 0 to 7, then kIL starts at 8, ssI at 56, Fi
                    // at 104 and smI at 152, ending at byte 199.
                    ba.append_float(KalibracniU);
                    ba.append_float(KalibracniI);
                    ba.append_float(kIL1);
                    ba.append_float(kIL2);
                    ba.append_float(kIL3);
                    ba.append_float(kIL4);
                    ba.append_float(kIL5);
                    ba.append_float(kIL6);
                    ba.append_float(kIL7);
                    ba.append_float(kIL8);
                    ba.append_float(kIL9);
                    ba.append_float(kIL10);
                    ba.append_float(kIL11);
                    ba.append_float(kIL12);
                    ba.append_float(ssI1);
                    ba.append_float(ssI2);
                    ba.append_float(ssI3);
                    ba.append_float(ssI4);
                    ba.append_float(ssI5);
                    ba.append_float(ssI6);
                    ba.append_float(ssI7);
                    ba.append_float(ssI8);
                    ba.append_float(ssI9);
                    ba.append_float(ssI10);
                    ba.append_float(ssI11);
                    ba.append_float(ssI12);
                    ba.append_float(Fi1);
                    ba.append_float(Fi2);
                    ba.append_float(Fi3);
                    ba.append_float(Fi4);
                    ba.append_float(Fi5);
                    ba.append_float(Fi6);
                    ba.append_float(Fi7);
                    ba.append_float(Fi8);
                    ba.append_float(Fi9);
                    ba.append_float(Fi10);
                    ba.append_float(Fi11);
                    ba.append_float(Fi12);
                    ba.append_float(smI1);
                    ba.append_float(smI2);
                    ba.append_float(smI3);
                    ba.append_float(smI4);
                    ba.append_float(smI5);
                    ba.append_float(smI6);
                    ba.append_float(smI7);
                    ba.append_float(smI8);
                    ba.append_float(smI9);
                    ba.append_float(smI10);
                    ba.append_float(smI11);
                    ba.append_float(smI12);
                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    // An empty slice leaves all 50 floats at their current values.
                    if (ba.bytes.Length == 0) return;

                    this.KalibracniU = ba.read_float();
                    this.KalibracniI = ba.read_float();
                    this.kIL1 = ba.read_float();
                    this.kIL2 = ba.read_float();
                    this.kIL3 = ba.read_float();
                    this.kIL4 = ba.read_float();
                    this.kIL5 = ba.read_float();
                    this.kIL6 = ba.read_float();
                    this.kIL7 = ba.read_float();
                    this.kIL8 = ba.read_float();
                    this.kIL9 = ba.read_float();
                    this.kIL10 = ba.read_float();
                    this.kIL11 = ba.read_float();
                    this.kIL12 = ba.read_float();
                    this.ssI1 = ba.read_float();
                    this.ssI2 = ba.read_float();
                    this.ssI3 = ba.read_float();
                    this.ssI4 = ba.read_float();
                    this.ssI5 = ba.read_float();
                    this.ssI6 = ba.read_float();
                    this.ssI7 = ba.read_float();
                    this.ssI8 = ba.read_float();
                    this.ssI9 = ba.read_float();
                    this.ssI10 = ba.read_float();
                    this.ssI11 = ba.read_float();
                    this.ssI12 = ba.read_float();
                    this.Fi1 = ba.read_float();
                    this.Fi2 = ba.read_float();
                    this.Fi3 = ba.read_float();
                    this.Fi4 = ba.read_float();
                    this.Fi5 = ba.read_float();
                    this.Fi6 = ba.read_float();
                    this.Fi7 = ba.read_float();
                    this.Fi8 = ba.read_float();
                    this.Fi9 = ba.read_float();
                    this.Fi10 = ba.read_float();
                    this.Fi11 = ba.read_float();
                    this.Fi12 = ba.read_float();
                    this.smI1 = ba.read_float();
                    this.smI2 = ba.read_float();
                    this.smI3 = ba.read_float();
                    this.smI4 = ba.read_float();
                    this.smI5 = ba.read_float();
                    this.smI6 = ba.read_float();
                    this.smI7 = ba.read_float();
                    this.smI8 = ba.read_float();
                    this.smI9 = ba.read_float();
                    this.smI10 = ba.read_float();
                    this.smI11 = ba.read_float();
                    this.smI12 = ba.read_float();
                }
            }

            /// <summary>
            /// Layout for type code 10, which UniversalConstantsInt assigns for T_PLUS_MOBILITY. It
            /// holds a type word, a channel count and a variable list of 80-byte channel records.
            /// </summary>
            public class M_H7 : QuadetorStructure
            {
                /// <summary>
                /// len is the table size captured on read, or 4000 when unset, so a write-back
                /// keeps the device's size.
                /// </summary>
                public int len;
                /// <summary>
                /// knownType records whether the last parse saw layout type 1. toByteArray does not
                /// consult it.
                /// </summary>
                public bool knownType;
                /// <summary>
                /// type is written back exactly as stored, whether or not it was 1 when read.
                /// </summary>
                public uint type;
                /// <summary>
                /// cnt is the record count that is written and read. It is kept separately and is
                /// not derived from ch.Count.
                /// </summary>
                public uint cnt;
                /// <summary>
                /// The list holds H7_Channel objects from QUADETOR.Lib. The nested Channel class
                /// below is a separate type that this parser does not create.
                /// </summary>
                public List<H7_Channel> ch;

                /// <summary>
                /// ch stays null until a type 1 parse, so a newly built instance needs cnt and ch
                /// filled before toByteArray can write any channel.
                /// </summary>
                public M_H7() { }
                public M_H7(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    // The layout is a 4-byte type and 4-byte count, then 80 bytes per channel: 2
                    // words, 14 floats, PolyId and 3 reserve words. For example, 12 channels need
                    // 8 + 12 * 80 = 968 bytes.
                    if (len == 0) len = 4000;
                    ByteArray ba = new ByteArray(len);
                    // The type and count words take bytes 0 to 7, and the first channel record
                    // starts at byte 8.
                    ba.append_u32(type);
                    ba.append_u32(cnt);
                    // cnt drives the loop, not ch.Count. ch must hold at least cnt entries, each
                    // with RESERVE of at least 3 elements.
                    for (int i = 0; i < this.cnt; i++)
                    {
                        // Within a record, Type is at offset 0, GainId at 4, the 14 floats at 8 to
                        // 63, PolyId at 64 and the three reserve words at 68 to 79.
                        ba.append_u32(ch[i].Type);
                        ba.append_u32(ch[i].GainId);
                        ba.append_float(ch[i].kADC);
                        ba.append_float(ch[i].k);
                        ba.append_float(ch[i].sm);
                        ba.append_float(ch[i].CPL);
                        ba.append_float(ch[i].CPM);
                        ba.append_float(ch[i].CPH);
                        ba.append_float(ch[i].CkM);
                        ba.append_float(ch[i].ss);
                        ba.append_float(ch[i].Fi);
                        ba.append_float(ch[i].kFi);
                        ba.append_float(ch[i].fGC);
                        ba.append_float(ch[i].fFic);
                        ba.append_float(ch[i].RelLin);
                        ba.append_float(ch[i].ZeroLim);
                        ba.append_u32(ch[i].PolyId);

                        for (int w = 0; w < 3; w++)
                            ba.append_u32(ch[i].RESERVE[w]);
                    }

                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    // An empty slice returns before anything is set, so len, type, cnt and ch keep
                    // their current values.
                    if (ba.bytes.Length == 0) return;
                    // len is captured before the type check, so even an unknown type keeps the
                    // slice size for a write-back.
                    len = ba.bytes.Length;
                    type = ba.read_u32();
                    // Only layout type 1 is parsed. For any other type, knownType is false and cnt
                    // and ch are not read, so they keep their previous values.
                    if (type == 1)
                    {
                        knownType = true;
                    }
                    else
                    {
                        // For an unknown type, a later toByteArray writes the stored type with the
                        // old cnt and ch, not the bytes that followed the type word.
                        knownType = false;
                        return;
                    }
                    // cnt comes straight from the data, and the loop below reads that many records
                    // from the slice.
                    cnt = ba.read_u32();
                    // The list is rebuilt on every parse, so channels from an earlier read do not
                    // remain.
                    ch = new List<QUADETOR.Lib.H7_Channel>();
                    for (int i = 0; i < this.cnt; i++)
                    {
                        // Each record's object is added before its fields are set, so ch[i] always
                        // refers to the record being read.
                        ch.Add(new QUADETOR.Lib.H7_Channel());
                        ch[i].Type = ba.read_u32();
                        ch[i].GainId = ba.read_u32();
                        ch[i].kADC = ba.read_float();
                        ch[i].k = ba.read_float();
                        ch[i].sm = ba.read_float();
                        ch[i].CPL = ba.read_float();
                        ch[i].CPM = ba.read_float();
                        ch[i].CPH = ba.read_float();
                        ch[i].CkM = ba.read_float();
                        ch[i].ss = ba.read_float();
                        ch[i].Fi = ba.read_float();
                        ch[i].kFi = ba.read_float();
                        ch[i].fGC = ba.read_float();
                        ch[i].fFic = ba.read_float();
                        ch[i].RelLin = ba.read_float();
                        ch[i].ZeroLim = ba.read_float();
                        ch[i].PolyId = ba.read_u32();
                        // A fresh 3-element array is allocated for each channel, which the
                        // writer's fixed loop of 3 relies on.
                        ch[i].RESERVE = new uint[3];

                        for (int j = 0; j < 3; j++)
                            ch[i].RESERVE[j] = ba.read_u32();
                    }
                }

                /// <summary>
                /// A channel record with text and color helpers. Its Type word packs a kind, a
                /// channel number and two flag bits.
                /// </summary>
                public class Channel
                {
                    public const uint N_A = 0x00;
                    public const uint U = 0x01;
                    public const uint I = 0x2;
                    public const uint CALIBRATED = 0x80000000;
                    public const uint REVERSEPHASE = 0x40000000;

                    /// <summary>
                    /// Type combines kind, number and flags. For example, 0x40000102 is kind I,
                    /// number 1, reversed and not calibrated.
                    /// </summary>
                    public uint Type;
                    /// <summary>
                    /// ToString shows GainId as the x suffix, and GetBackColor uses it to choose a
                    /// shade.
                    /// </summary>
                    public uint GainId;
                    public float kADC;
                    public float k;
                    public float sm;
                    public float CPL;
                    public float CPM;
                    public float CPH;
                    public float CkM;
                    public float ss;
                    public float Fi;
                    public float kFi;
                    public float fGC;
                    public float fFic;
                    public float RelLin;
                    public uint PolyId;
                    /// <summary>
                    /// RESERVE is null on a new instance, and Clear keeps it null in that case.
                    /// </summary>
                    public uint[] RESERVE;

                    /// <summary>
                    /// Type (bits 0-3):
                    /// value 1 = U
                    /// value 2 = I
                    /// bit 31 = calibrated
                    /// bit 30 = reversed
                    /// Number (bits 8-15):
                    /// 0-15
                    /// </summary>
                    public string GetFomattedType()
                    {
                        // The bit layout is: bits 0-3 for the kind, bits 8-15 for the number, bit
                        // 31 for calibrated and bit 30 for reversed. For example, 0x80000201 gives
                        // "I2 ✅", and 0x00000001 gives "U" because a number of 0 is left out.
                        uint t = this.Type;
                        String nameOfMeasurement = "";
                        // Bits 4 to 7 and 16 to 29 are ignored by this formatting, so they never
                        // change the text.
                        uint typeOfMeasurement = t & 0x0F;
                        // The mask allows numbers from 0 to 255 here, while GetChannelType can
                        // produce only 0 to 15.
                        uint numberOfMeasurment = (t & 0xFF00) >> 8;
                        bool isCalibrated = (t & CALIBRATED) != 0;
                        bool isReversed = (t & (REVERSEPHASE)) != 0;

                        // A kind other than 0, 1 or 2 leaves the name empty but still adds the
                        // number and markers.
                        switch (typeOfMeasurement)
                        {
                            // Kind 0 returns empty text at once, so the number and both flags are
                            // not shown even when they are set.
                            case N_A:
                                return "";
                            case U:
                                nameOfMeasurement = "U";
                                break;
                            case I:
                                nameOfMeasurement = "I";
                                break;
                        }
                        string numText = "";
                        if (numberOfMeasurment == 0)
                            numText = "";
                        else numText = numberOfMeasurment.ToString();
                        // The reversed marker is placed before the calibrated marker.
                        // GetChannelType accepts either order, because it searches the whole text
                        // for each one.
                        return nameOfMeasurement + numText + ((isReversed) ? " ↺" : "") + ((isCalibrated) ? " ✅" : "");
                    }

                    /// <summary>
                    /// This is the reverse of GetFomattedType. For example, "U3 ↺ ✅" gives 1 |
                    /// 0x300 | 0x80000000 | 0x40000000 = 0xC0000301. Null or empty text gives 0.
                    /// </summary>
                    public uint GetChannelType(string sType)
                    {
                        try
                        {
                            uint result = 0;
                            uint typeOfMeasurement = 0;
                            uint nCh = 0;
                            bool isCalibrated = false;
                            bool isReversed = false;
                            if (string.IsNullOrEmpty(sType))
                                return 0;
                            // Only the text before the first space is searched for the kind and
                            // number. Markers in later words still count, through the whole-text
                            // checks below.
                            string[] split = sType.Split(' ');
                            string mainPart = split[0];

                            // "I" is tested after "U", so text containing both letters is treated
                            // as a current channel.
                            if (mainPart.Contains("U")) typeOfMeasurement = U;
                            if (mainPart.Contains("I")) typeOfMeasurement = I;
                            // The test is a substring check, so the highest matching number wins.
                            // "U12" contains 1, 2 and 12 and gives 12, and "U10" gives 10. Numbers
                            // above 15 are never matched.
                            for (uint i = 0; i < 16; i++)
                            {
                                if (mainPart.Contains(i.ToString())) nCh = i;
                            }
                            // The markers are searched in the whole text, not only in the first
                            // word.
                            if (sType.Contains("✅")) isCalibrated = true;
                            if (sType.Contains("↺")) isReversed = true;

                            // Example: "I2 ✅" gives kind 2, number 2 and the calibrated flag, so 2
                            // | (2 << 8) | 0x80000000 = 0x80000202, which GetFomattedType turns
                            // back into "I2 ✅".
                            result = typeOfMeasurement;
                            result |= (nCh << 8);
                            if (isCalibrated)
                                result |= CALIBRATED;
                            if (isReversed)
                                result |= REVERSEPHASE;

                            return result;
                        }
                        catch (Exception)
                        {
                            // Any failure in parsing yields 0, which GetFomattedType shows as an
                            // empty type.
                            return 0;
                        }
                    }

                    /// <summary>
                    /// The gain-like factors kADC, k and kFi reset to 1 and the offsets reset to 0.
                    /// RESERVE is zeroed in place only when it is already allocated.
                    /// </summary>
                    public void Clear()
                    {
                        // After Clear, Type is 0, so GetFomattedType and ToString return empty
                        // text and GetBackColor returns white for this channel.
                        Type = 0;
                        GainId = 0;
                        kADC = 1.0f;
                        k = 1.0f;
                        sm = 0.0f;
                        CPL = 0.0f;
                        CPM = 0.0f;
                        CPH = 0.0f;
                        CkM = 0.0f;
                        ss = 0.0f;
                        Fi = 0.0f;
                        kFi = 1.0f;
                        fGC = 0.0f;
                        fFic = 0.0f;
                        RelLin = 0.0f;
                        PolyId = 0;
                        // An allocated RESERVE is zeroed whatever its length, not only the first
                        // three elements.
                        if (RESERVE != null)
                            for (int i = 0; i < RESERVE.Length; i++)
                                RESERVE[i] = 0;
                    }

                    public override string ToString()
                    {

                        // A channel whose kind is 0 shows as empty text rather than " x0".
                        if (string.IsNullOrEmpty(this.GetFomattedType())) return "";
                        // Example: Type 0x00000201 with GainId 3 gives kind U and number 2, so the
                        // result is "U2 x3".
                        return String.Format("{0} x{1}", GetFomattedType(), GainId);
                    }

                    /// <returns>Color in RGB</returns>
                    public uint GetBackColor()
                    {
                        // Only the kind bits count here, so the calibrated and reversed flags do
                        // not change the color. For a kind of 1 or 2, gains 0 to 2 get
                        // increasingly strong shades. Any other gain, or any other kind, falls
                        // back to white.
                        uint ct = this.Type & 0x0F;
                        if (ct == N_A)
                            return (uint)0xFFFFFF;
                        uint gi = this.GainId;

                        if (ct == U)
                        {
                            if (gi == 0) return (uint)0xFFD7D7;
                            if (gi == 1) return (uint)0xFFA6A6;
                            if (gi == 2) return (uint)0xFF6D6D;
                        }
                        if (ct == I)
                        {
                            if (gi == 0) return (uint)0xF6F9D4;
                            if (gi == 1) return (uint)0xE8F2A1;
                            if (gi == 2) return (uint)0xD4EA6B;

                        }
                        // A kind of 1 or 2 with GainId 3 or higher also reaches this line and gets
                        // white, like an empty channel.
                        return 0xffffff;
                    }


                }
            }
            #endregion
        }

        /// <summary>
        /// Corrections
        /// korekční tabulka kalibrace
        /// </summary>

        [XmlInclude(typeof(TCalibCorection.C_SMP))]
        [XmlInclude(typeof(TCalibCorection.C_SIMON_PQ))]
        [XmlInclude(typeof(TCalibCorection.C_SIMON_PLUS))]
        [XmlInclude(typeof(TCalibCorection.C_SMC))]
        [XmlInclude(typeof(TCalibCorection.C_NOVAR))]
        [XmlInclude(typeof(TCalibCorection.C_F4))]
        public class TCalibCorection : QuadetorStructure
        {
            /// <summary>
            /// The variant follows the same type code as the main table. Codes 6 to 10 all share
            /// C_F4.
            /// </summary>
            public QuadetorStructure d;             // přiřazuje se podle TypOfCalibrTab
            /// <summary>
            /// Set from the header both when bytes are parsed and when UniversalConstantsInt builds
            /// a blank image. This class does not read it again after construction.
            /// </summary>
            public byte TypOfCalibrTab;        // declarated on this level !!
            public byte Version;
            /// <summary>
            /// The default 200 matches the blank TABLE_2_LEN of the smaller device types, and the
            /// larger F4 and H7 types use 1500.
            /// </summary>
            public ushort Len = 200;    // 200

            public TCalibCorection() { }
            public TCalibCorection(byte TypOfCalibrTab, byte Version, ushort Len, ByteArray ba)
            {
                this.TypOfCalibrTab = TypOfCalibrTab;
                this.Version = Version;
                this.Len = Len;
                // Codes 1 to 5 each pick their own variant, and 6 to 10 share C_F4. As in the main
                // table, any other code leaves d null.
                if (TypOfCalibrTab == 1) d = new C_SMP(ba);
                if (TypOfCalibrTab == 2) d = new C_SIMON_PQ(ba);
                if (TypOfCalibrTab == 3) d = new C_SIMON_PLUS(ba);
                if (TypOfCalibrTab == 4) d = new C_SMC(ba);
                if (TypOfCalibrTab == 5) d = new C_NOVAR(ba);
                if (TypOfCalibrTab == 6) d = new C_F4(ba);
                if (TypOfCalibrTab == 7) d = new C_F4(ba);
                if (TypOfCalibrTab == 8) d = new C_F4(ba);
                if (TypOfCalibrTab == 9) d = new C_F4(ba);
                if (TypOfCalibrTab == 10) d = new C_F4(ba);
            }

            #region Main_Calibration_Structures
            /// <summary>
            /// Reparses into whatever variant d already holds, so the same slice reads differently
            /// if d was replaced first.
            /// </summary>
            public override void fromByteArray(ByteArray ba)
            {
                if (this.d == null) return;
                this.d.fromByteArray(ba);
            }
            public override ByteArray toByteArray()
            {
                // Len, not the variant's own buffer request, decides how much of the image this
                // table takes, so the special table begins right after it.
                ByteArray ba = new ByteArray(Len);
                if (this.d != null)
                    ba.append_ByteArray(this.d.toByteArray());
                return ba;
            }
            /// <summary>
            /// Layout for type code 1: eight single correction floats, four 5-element harmonic
            /// arrays and KHsgFi.
            /// </summary>
            public class C_SMP : QuadetorStructure
            {
                /// <summary>
                /// The eight single floats are k and q pairs, first for U and then for I. The _50
                /// set comes first and the _60 set second.
                /// </summary>
                public float korekceF_k_U_50;
                public float korekceF_q_U_50;
                public float korekceF_k_I_50;
                public float korekceF_q_I_50;
                public float korekceF_k_U_60;
                public float korekceF_q_U_60;
                public float korekceF_k_I_60;
                public float korekceF_q_I_60;
                public float KHsgFi;
                /// <summary>
                /// The arrays are created at declaration, so parsing fills them in place and does
                /// not replace the array objects.
                /// </summary>
                public float[] korekceHarmU_50 = new float[5];
                public float[] korekceHarmI_50 = new float[5];
                public float[] korekceHarmU_60 = new float[5];
                public float[] korekceHarmI_60 = new float[5];

                public C_SMP() { }
                public C_SMP(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    // 8 floats, 4 arrays of 5 floats and KHsgFi make 29 floats, 116 bytes. KHsgFi
                    // is written last even though it is declared before the arrays.
                    ByteArray ba = new ByteArray(150); // 150 = fixed lenght

                    // Offsets: the single floats take bytes 0 to 31, the four arrays 32 to 111 and
                    // KHsgFi 112 to 115.
                    ba.append_float(korekceF_k_U_50);
                    ba.append_float(korekceF_q_U_50);
                    ba.append_float(korekceF_k_I_50);
                    ba.append_float(korekceF_q_I_50);
                    ba.append_float(korekceF_k_U_60);
                    ba.append_float(korekceF_q_U_60);
                    ba.append_float(korekceF_k_I_60);
                    ba.append_float(korekceF_q_I_60);
                    // The loops assume each array has at least 5 elements.
                    for (var i = 0; i < 5; i++)
                        ba.append_float(korekceHarmU_50[i]);
                    for (var i = 0; i < 5; i++)
                        ba.append_float(korekceHarmI_50[i]);
                    for (var i = 0; i < 5; i++)
                        ba.append_float(korekceHarmU_60[i]);
                    for (var i = 0; i < 5; i++)
                        ba.append_float(korekceHarmI_60[i]);
                    ba.append_float(KHsgFi);

                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    if (ba.bytes.Length == 0) return;
                    this.korekceF_k_U_50 = ba.read_float();
                    this.korekceF_q_U_50 = ba.read_float();
                    this.korekceF_k_I_50 = ba.read_float();
                    this.korekceF_q_I_50 = ba.read_float();
                    this.korekceF_k_U_60 = ba.read_float();
                    this.korekceF_q_U_60 = ba.read_float();
                    this.korekceF_k_I_60 = ba.read_float();
                    this.korekceF_q_I_60 = ba.read_float();
                    for (var i = 0; i < 5; i++)
                        this.korekceHarmU_50[i] = ba.read_float();
                    for (var i = 0; i < 5; i++)
                        this.korekceHarmI_50[i] = ba.read_float();
                    for (var i = 0; i < 5; i++)
                        this.korekceHarmU_60[i] = ba.read_float();
                    for (var i = 0; i < 5; i++)
                        this.korekceHarmI_60[i] = ba.read_float();
                    // KHsgFi is read last, matching its write position rather than its place among
                    // the declarations.
                    this.KHsgFi = ba.read_float();
                }
            }

            /// <summary>
            /// Layout for type code 2. Its byte arrangement matches C_SMP field for field, 116
            /// content bytes in a 150-byte buffer.
            /// </summary>
            public class C_SIMON_PQ : QuadetorStructure
            {
                public float korekceF_k_U_50;
                public float korekceF_q_U_50;
                public float korekceF_k_I_50;
                public float korekceF_q_I_50;
                public float korekceF_k_U_60;
                public float korekceF_q_U_60;
                public float korekceF_k_I_60;
                public float korekceF_q_I_60;
                public float KHsgFi;
                public float[] korekceHarmU_50 = new float[5];
                public float[] korekceHarmI_50 = new float[5];
                public float[] korekceHarmU_60 = new float[5];
                public float[] korekceHarmI_60 = new float[5];

                public C_SIMON_PQ() { }
                public C_SIMON_PQ(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    ByteArray ba = new ByteArray(150); // 150 = fixed lenght

                    ba.append_float(korekceF_k_U_50);
                    ba.append_float(korekceF_q_U_50);
                    ba.append_float(korekceF_k_I_50);
                    ba.append_float(korekceF_q_I_50);
                    ba.append_float(korekceF_k_U_60);
                    ba.append_float(korekceF_q_U_60);
                    ba.append_float(korekceF_k_I_60);
                    ba.append_float(korekceF_q_I_60);
                    for (var i = 0; i < 5; i++)
                        ba.append_float(korekceHarmU_50[i]);
                    for (var i = 0; i < 5; i++)
                        ba.append_float(korekceHarmI_50[i]);
                    for (var i = 0; i < 5; i++)
                        ba.append_float(korekceHarmU_60[i]);
                    for (var i = 0; i < 5; i++)
                        ba.append_float(korekceHarmI_60[i]);
                    ba.append_float(KHsgFi);

                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    this.korekceF_k_U_50 = ba.read_float();
                    this.korekceF_q_U_50 = ba.read_float();
                    this.korekceF_k_I_50 = ba.read_float();
                    this.korekceF_q_I_50 = ba.read_float();
                    this.korekceF_k_U_60 = ba.read_float();
                    this.korekceF_q_U_60 = ba.read_float();
                    this.korekceF_k_I_60 = ba.read_float();
                    this.korekceF_q_I_60 = ba.read_float();
                    for (var i = 0; i < 5; i++)
                        this.korekceHarmU_50[i] = ba.read_float();
                    for (var i = 0; i < 5; i++)
                        this.korekceHarmI_50[i] = ba.read_float();
                    for (var i = 0; i < 5; i++)
                        this.korekceHarmU_60[i] = ba.read_float();
                    for (var i = 0; i < 5; i++)
                        this.korekceHarmI_60[i] = ba.read_float();
                    this.KHsgFi = ba.read_float();
                }
            }

            /// <summary>
            /// Layout for type code 3, which a blank SIMON PQ image also uses. Its bytes are
            /// arranged exactly like C_SMP.
            /// </summary>
            public class C_SIMON_PLUS : QuadetorStructure
            {
                public float korekceF_k_U_50;
                public float korekceF_q_U_50;
                public float korekceF_k_I_50;
                public float korekceF_q_I_50;
                public float korekceF_k_U_60;
                public float korekceF_q_U_60;
                public float korekceF_k_I_60;
                public float korekceF_q_I_60;
                public float KHsgFi;
                public float[] korekceHarmU_50 = new float[5];
                public float[] korekceHarmI_50 = new float[5];
                public float[] korekceHarmU_60 = new float[5];
                public float[] korekceHarmI_60 = new float[5];

                public C_SIMON_PLUS() { }
                public C_SIMON_PLUS(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    ByteArray ba = new ByteArray(150); // 150 = fixed lenght

                    ba.append_float(korekceF_k_U_50);
                    ba.append_float(korekceF_q_U_50);
                    ba.append_float(korekceF_k_I_50);
                    ba.append_float(korekceF_q_I_50);
                    ba.append_float(korekceF_k_U_60);
                    ba.append_float(korekceF_q_U_60);
                    ba.append_float(korekceF_k_I_60);
                    ba.append_float(korekceF_q_I_60);
                    for (var i = 0; i < 5; i++)
                        ba.append_float(korekceHarmU_50[i]);
                    for (var i = 0; i < 5; i++)
                        ba.append_float(korekceHarmI_50[i]);
                    for (var i = 0; i < 5; i++)
                        ba.append_float(korekceHarmU_60[i]);
                    for (var i = 0; i < 5; i++)
                        ba.append_float(korekceHarmI_60[i]);
                    ba.append_float(KHsgFi);

                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    if (ba.bytes.Length == 0) return;
                    this.korekceF_k_U_50 = ba.read_float();
                    this.korekceF_q_U_50 = ba.read_float();
                    this.korekceF_k_I_50 = ba.read_float();
                    this.korekceF_q_I_50 = ba.read_float();
                    this.korekceF_k_U_60 = ba.read_float();
                    this.korekceF_q_U_60 = ba.read_float();
                    this.korekceF_k_I_60 = ba.read_float();
                    this.korekceF_q_I_60 = ba.read_float();
                    for (var i = 0; i < 5; i++)
                        this.korekceHarmU_50[i] = ba.read_float();
                    for (var i = 0; i < 5; i++)
                        this.korekceHarmI_50[i] = ba.read_float();
                    for (var i = 0; i < 5; i++)
                        this.korekceHarmU_60[i] = ba.read_float();
                    for (var i = 0; i < 5; i++)
                        this.korekceHarmI_60[i] = ba.read_float();
                    this.KHsgFi = ba.read_float();
                }
            }

            /// <summary>
            /// Layout for type code 4, again with the same 116-byte arrangement as C_SMP.
            /// </summary>
            public class C_SMC : QuadetorStructure
            {
                public float korekceF_k_U_50;
                public float korekceF_q_U_50;
                public float korekceF_k_I_50;
                public float korekceF_q_I_50;
                public float korekceF_k_U_60;
                public float korekceF_q_U_60;
                public float korekceF_k_I_60;
                public float korekceF_q_I_60;
                public float KHsgFi;
                public float[] korekceHarmU_50 = new float[5];
                public float[] korekceHarmI_50 = new float[5];
                public float[] korekceHarmU_60 = new float[5];
                public float[] korekceHarmI_60 = new float[5];

                public C_SMC() { }
                public C_SMC(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    ByteArray ba = new ByteArray(150); // 150 = fixed lenght

                    ba.append_float(korekceF_k_U_50);
                    ba.append_float(korekceF_q_U_50);
                    ba.append_float(korekceF_k_I_50);
                    ba.append_float(korekceF_q_I_50);
                    ba.append_float(korekceF_k_U_60);
                    ba.append_float(korekceF_q_U_60);
                    ba.append_float(korekceF_k_I_60);
                    ba.append_float(korekceF_q_I_60);
                    for (var i = 0; i < 5; i++)
                        ba.append_float(korekceHarmU_50[i]);
                    for (var i = 0; i < 5; i++)
                        ba.append_float(korekceHarmI_50[i]);
                    for (var i = 0; i < 5; i++)
                        ba.append_float(korekceHarmU_60[i]);
                    for (var i = 0; i < 5; i++)
                        ba.append_float(korekceHarmI_60[i]);
                    ba.append_float(KHsgFi);

                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    if (ba.bytes.Length == 0) return;
                    this.korekceF_k_U_50 = ba.read_float();
                    this.korekceF_q_U_50 = ba.read_float();
                    this.korekceF_k_I_50 = ba.read_float();
                    this.korekceF_q_I_50 = ba.read_float();
                    this.korekceF_k_U_60 = ba.read_float();
                    this.korekceF_q_U_60 = ba.read_float();
                    this.korekceF_k_I_60 = ba.read_float();
                    this.korekceF_q_I_60 = ba.read_float();
                    for (var i = 0; i < 5; i++)
                        this.korekceHarmU_50[i] = ba.read_float();
                    for (var i = 0; i < 5; i++)
                        this.korekceHarmI_50[i] = ba.read_float();
                    for (var i = 0; i < 5; i++)
                        this.korekceHarmU_60[i] = ba.read_float();
                    for (var i = 0; i < 5; i++)
                        this.korekceHarmI_60[i] = ba.read_float();
                    this.KHsgFi = ba.read_float();
                }
            }

            /// <summary>
            /// Layout for type code 5: only the eight single k and q floats of the _50 and _60
            /// sets.
            /// </summary>
            public class C_NOVAR : QuadetorStructure
            {
                public float korekceF_k_U_50;
                public float korekceF_q_U_50;
                public float korekceF_k_I_50;
                public float korekceF_q_I_50;
                public float korekceF_k_U_60;
                public float korekceF_q_U_60;
                public float korekceF_k_I_60;
                public float korekceF_q_I_60;

                public C_NOVAR() { }
                public C_NOVAR(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    // 8 floats, 32 bytes. This variant has no harmonic arrays.
                    ByteArray ba = new ByteArray(150); // 150 = fixed lenght

                    ba.append_float(korekceF_k_U_50);
                    ba.append_float(korekceF_q_U_50);
                    ba.append_float(korekceF_k_I_50);
                    ba.append_float(korekceF_q_I_50);
                    ba.append_float(korekceF_k_U_60);
                    ba.append_float(korekceF_q_U_60);
                    ba.append_float(korekceF_k_I_60);
                    ba.append_float(korekceF_q_I_60);
                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    if (ba.bytes.Length == 0) return;
                    this.korekceF_k_U_50 = ba.read_float();
                    this.korekceF_q_U_50 = ba.read_float();
                    this.korekceF_k_I_50 = ba.read_float();
                    this.korekceF_q_I_50 = ba.read_float();
                    this.korekceF_k_U_60 = ba.read_float();
                    this.korekceF_q_U_60 = ba.read_float();
                    this.korekceF_k_I_60 = ba.read_float();
                    this.korekceF_q_I_60 = ba.read_float();
                }
            }

            /// <summary>
            /// Correction layout shared by codes 6 to 10: harmonic and phase arrays, TU and TI
            /// values, F, kTe, qTe and several two-element arrays, 49 floats in all.
            /// </summary>
            public class C_F4 : QuadetorStructure
            {
                /// <summary>
                /// Single floats and arrays are interleaved on the wire in a different order than
                /// they are declared here, as the offsets in toByteArray show.
                /// </summary>
                public float TU1;
                public float TU2;
                public float TU3;
                public float TU4;
                public float TI1;
                public float TI2;
                public float TI3;
                public float TI4;
                public float F;
                public float kTe;
                public float qTe;
                /// <summary>
                /// The read and write loops fix the array sizes: 5, 5, 4, 4, 4 and 4, then six
                /// arrays of 2. XML input with shorter arrays cannot supply every element those
                /// loops touch.
                /// </summary>
                public float[] HU = new float[5];
                public float[] HI = new float[5];
                public float[] FIU = new float[4];
                public float[] FII = new float[4];
                public float[] Ak = new float[4];
                public float[] Aq = new float[4];
                public float[] Ak2 = new float[2];
                public float[] Aq2 = new float[2];
                public float[] Ircmkk = new float[2];
                public float[] Ircmk = new float[2];
                public float[] Ircmq = new float[2];
                public float[] Ircmqdc = new float[2];

                #region Konstruktory
                public C_F4() { }
                public C_F4(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }
                #endregion

                public override ByteArray toByteArray()
                {
                    // 49 floats take 196 bytes. The byte order groups harmonics and phases first,
                    // which differs from the declaration order, so read and write must be changed
                    // together.
                    ByteArray ba = new ByteArray(200); // 200 = fixed lenght

                    // Offsets: HU at bytes 0 to 19, HI at 20 to 39, FIU at 40 to 55, FII at 56 to
                    // 71, and TU1 through TI4 at 72 to 103.
                    for (int i = 0; i < 5; i++)
                        ba.append_float(this.HU[i]);
                    for (int i = 0; i < 5; i++)
                        ba.append_float(this.HI[i]);
                    for (int i = 0; i < 4; i++)
                        ba.append_float(this.FIU[i]);
                    for (int i = 0; i < 4; i++)
                        ba.append_float(this.FII[i]);
                    ba.append_float(this.TU1);
                    ba.append_float(this.TU2);
                    ba.append_float(this.TU3);
                    ba.append_float(this.TU4);
                    ba.append_float(this.TI1);
                    ba.append_float(this.TI2);
                    ba.append_float(this.TI3);
                    ba.append_float(this.TI4);
                    // Ak takes bytes 104 to 119 and Aq 120 to 135, then F, kTe and qTe sit at 136,
                    // 140 and 144.
                    for (int i = 0; i < 4; i++)
                        ba.append_float(this.Ak[i]);
                    for (int i = 0; i < 4; i++)
                        ba.append_float(this.Aq[i]);
                    ba.append_float(this.F);
                    ba.append_float(this.kTe);
                    ba.append_float(this.qTe);
                    // The six two-element arrays fill bytes 148 to 195, so 4 of the 200 bytes stay
                    // unused.
                    for (int i = 0; i < 2; i++)
                        ba.append_float(this.Ak2[i]);
                    for (int i = 0; i < 2; i++)
                        ba.append_float(this.Aq2[i]);
                    for (int i = 0; i < 2; i++)
                        ba.append_float(this.Ircmkk[i]);
                    for (int i = 0; i < 2; i++)
                        ba.append_float(this.Ircmk[i]);
                    for (int i = 0; i < 2; i++)
                        ba.append_float(this.Ircmq[i]);
                    for (int i = 0; i < 2; i++)
                        ba.append_float(this.Ircmqdc[i]);

                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    // An empty slice leaves every array and every single value as it was.
                    if (ba.bytes.Length == 0) return;
                    for (int i = 0; i < 5; i++)
                        this.HU[i] = ba.read_float();
                    for (int i = 0; i < 5; i++)
                        this.HI[i] = ba.read_float();
                    for (int i = 0; i < 4; i++)
                        this.FIU[i] = ba.read_float();
                    for (int i = 0; i < 4; i++)
                        this.FII[i] = ba.read_float();
                    this.TU1 = ba.read_float();
                    this.TU2 = ba.read_float();
                    this.TU3 = ba.read_float();
                    this.TU4 = ba.read_float();
                    this.TI1 = ba.read_float();
                    this.TI2 = ba.read_float();
                    this.TI3 = ba.read_float();
                    this.TI4 = ba.read_float();
                    for (int i = 0; i < 4; i++)
                        this.Ak[i] = ba.read_float();
                    for (int i = 0; i < 4; i++)
                        this.Aq[i] = ba.read_float();

                    this.F = ba.read_float();
                    this.kTe = ba.read_float();
                    this.qTe = ba.read_float();
                    for (int i = 0; i < 2; i++)
                        this.Ak2[i] = ba.read_float();
                    for (int i = 0; i < 2; i++)
                        this.Aq2[i] = ba.read_float();
                    for (int i = 0; i < 2; i++)
                        this.Ircmkk[i] = ba.read_float();
                    for (int i = 0; i < 2; i++)
                        this.Ircmk[i] = ba.read_float();
                    for (int i = 0; i < 2; i++)
                        this.Ircmq[i] = ba.read_float();
                    for (int i = 0; i < 2; i++)
                        this.Ircmqdc[i] = ba.read_float();
                }
            }
            #endregion
        }

        /// <summary>
        /// Special
        /// Speciální tabulka
        /// </summary>

        [XmlInclude(typeof(TCalibSpecial.S_SMP))]
        [XmlInclude(typeof(TCalibSpecial.S_SIMON_PQ))]
        [XmlInclude(typeof(TCalibSpecial.S_SIMON_PLUS))]
        [XmlInclude(typeof(TCalibSpecial.S_SMC))]
        [XmlInclude(typeof(TCalibSpecial.S_NOVAR))]
        [XmlInclude(typeof(TCalibSpecial.S_F4))]
        public class TCalibSpecial : QuadetorStructure
        {
            /// <summary>
            /// The default of 70 matches the TABLE_3_LEN used for the smaller device types. Codes 6
            /// to 10 all share S_F4.
            /// </summary>
            public QuadetorStructure d;            // přiřazuje se podle TypOfCalibrTab
            public byte TypOfCalibrTab;       // declarated on this level !!
            public byte Version;
            /// <summary>
            /// The default 70 matches the blank TABLE_3_LEN of the smaller device types, and the
            /// larger F4 and H7 types use 1000.
            /// </summary>
            public ushort Len = 70;     // = 70

            public TCalibSpecial() { }
            public TCalibSpecial(byte TypOfCalibrTab, byte Version, ushort Len, ByteArray ba)
            {
                this.TypOfCalibrTab = TypOfCalibrTab;
                this.Version = Version;
                this.Len = Len;
                // Codes 1 to 5 each pick their own variant, and 6 to 10 share S_F4. Any other code
                // leaves d null.
                if (TypOfCalibrTab == 1) d = new S_SMP(ba);
                if (TypOfCalibrTab == 2) d = new S_SIMON_PQ(ba);
                if (TypOfCalibrTab == 3) d = new S_SIMON_PLUS(ba);
                if (TypOfCalibrTab == 4) d = new S_SMC(ba);
                if (TypOfCalibrTab == 5) d = new S_NOVAR(ba);
                if (TypOfCalibrTab == 6) d = new S_F4(ba);
                if (TypOfCalibrTab == 7) d = new S_F4(ba);
                if (TypOfCalibrTab == 8) d = new S_F4(ba);
                if (TypOfCalibrTab == 9) d = new S_F4(ba);
                if (TypOfCalibrTab == 10) d = new S_F4(ba);
            }

            #region Special_Tables

            public override void fromByteArray(ByteArray ba)
            {
                if (this.d == null) return;
                this.d.fromByteArray(ba);
            }
            public override ByteArray toByteArray()
            {
                // Every special variant asks for a 50-byte buffer, which fits inside the smallest
                // Len of 70 that UniversalConstantsInt assigns.
                ByteArray ba = new ByteArray(Len);
                if (this.d != null)
                    ba.append_ByteArray(this.d.toByteArray());
                return ba;
            }

            /// <summary>
            /// Layout for type code 1: two 16-bit words, a 32-bit SMP_PLUS, SubDeviceType, one
            /// reserve word and a 64-bit MAC.
            /// </summary>
            public class S_SMP : QuadetorStructure
            {
                public ushort SaveToFlash;
                public ushort HW_Modules;
                public uint SMP_PLUS;
                public ushort SubDeviceType;
                public ushort Res0;
                public ulong MAC;

                public S_SMP() { }
                public S_SMP(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    // 2 + 2 + 4 + 2 + 2 + 8 = 20 bytes.
                    ByteArray ba = new ByteArray(50); // 50 = fixed lenght

                    // Offsets: SaveToFlash at byte 0, HW_Modules at 2, SMP_PLUS at 4,
                    // SubDeviceType at 8, Res0 at 10, and MAC at 12 to 19.
                    ba.append_u16(this.SaveToFlash);
                    ba.append_u16(this.HW_Modules);
                    ba.append_u32(this.SMP_PLUS);
                    ba.append_u16(this.SubDeviceType);
                    ba.append_u16(this.Res0);
                    // MAC is written here as one 64-bit value. S_F4 instead splits it into two
                    // 32-bit words.
                    ba.append_u64(this.MAC);

                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    if (ba.bytes.Length == 0) return;
                    this.SaveToFlash = ba.read_u16();
                    this.HW_Modules = ba.read_u16();
                    this.SMP_PLUS = ba.read_u32();
                    this.SubDeviceType = ba.read_u16();
                    this.Res0 = ba.read_u16();
                    this.MAC = ba.read_u64();
                }
            }

            /// <summary>
            /// Layout for type code 2, with the same 20 bytes in the same order as S_SMP.
            /// </summary>
            public class S_SIMON_PQ : QuadetorStructure
            {
                public ushort SaveToFlash;
                public ushort HW_Modules;
                public uint SMP_PLUS;
                public ushort SubDeviceType;
                public ushort Res0;
                public ulong MAC;

                public S_SIMON_PQ() { }
                public S_SIMON_PQ(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    ByteArray ba = new ByteArray(50); // 50 = fixed lenght

                    ba.append_u16(this.SaveToFlash);
                    ba.append_u16(this.HW_Modules);
                    ba.append_u32(this.SMP_PLUS);
                    ba.append_u16(this.SubDeviceType);
                    ba.append_u16(this.Res0);
                    ba.append_u64(this.MAC);

                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    if (ba.bytes.Length == 0) return;
                    this.SaveToFlash = ba.read_u16();
                    this.HW_Modules = ba.read_u16();
                    this.SMP_PLUS = ba.read_u32();
                    this.SubDeviceType = ba.read_u16();
                    this.Res0 = ba.read_u16();
                    this.MAC = ba.read_u64();
                }
            }

            /// <summary>
            /// Layout for type code 3: four 16-bit values and no MAC.
            /// </summary>
            public class S_SIMON_PLUS : QuadetorStructure
            {
                public ushort SaveToFlash;
                public ushort HW_Modules;
                public ushort SubDeviceType;
                /// <summary>
                /// RTC_SINCH takes 2 bytes in this layout, but 4 bytes in S_SMC, S_NOVAR and S_F4.
                /// </summary>
                public short RTC_SINCH;

                #region Konstruktory
                public S_SIMON_PLUS() { }
                public S_SIMON_PLUS(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }
                #endregion

                public override ByteArray toByteArray()
                {
                    // 4 sixteen-bit values make 8 bytes. RTC_SINCH is moved as raw bits.
                    ByteArray ba = new ByteArray(50); // 50 = fixed lenght

                    ba.append_u16(this.SaveToFlash);
                    ba.append_u16(this.HW_Modules);
                    ba.append_u16(this.SubDeviceType);
                    ba.append_u16((ushort)this.RTC_SINCH);

                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    if (ba.bytes.Length == 0) return;
                    this.SaveToFlash = ba.read_u16();
                    this.HW_Modules = ba.read_u16();
                    this.SubDeviceType = ba.read_u16();
                    this.RTC_SINCH = (short)ba.read_u16();
                }
            }

            /// <summary>
            /// Layout for type code 4. The fields are declared in a different order than
            /// toByteArray writes them.
            /// </summary>
            public class S_SMC : QuadetorStructure
            {
                public ushort SaveToFlash;
                public ushort HW_Modules;
                public ushort SubDeviceType;
                public ushort res0;		// reserved
                public ushort res1;		// reserved
                public ulong MAC;       // MAC ADRESA
                /// <summary>
                /// RTC_SINCH and TMP_CAL are shorts in memory, but each takes 4 bytes on the wire.
                /// </summary>
                public short RTC_SINCH;
                public short TMP_CAL;
                public ushort Outputs;
                public uint SMP_PLUS;

                public S_SMC() { }
                public S_SMC(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    // The wire order differs from the declaration order: Outputs and res1 follow
                    // MAC, and RTC_SINCH and TMP_CAL each take 4 bytes. The total is 8 + 8 + 4 + 8
                    // + 4 = 32 bytes.
                    ByteArray ba = new ByteArray(50); // 50 = fixed lenght

                    // Offsets: the four leading words at bytes 0 to 7, MAC at 8 to 15, Outputs at
                    // 16, res1 at 18, RTC_SINCH at 20, TMP_CAL at 24 and SMP_PLUS at 28 to 31.
                    ba.append_u16(this.SaveToFlash);
                    ba.append_u16(this.HW_Modules);
                    ba.append_u16(this.SubDeviceType);
                    ba.append_u16(this.res0);

                    ba.append_u64(this.MAC);
                    ba.append_u16(this.Outputs);
                    ba.append_u16(this.res1);
                    // The short goes to a 32-bit writer, and the reader keeps only the low 16
                    // bits. Every value from -32768 to 32767 therefore survives a write and read.
                    ba.append_s32(this.RTC_SINCH);
                    ba.append_s32(this.TMP_CAL);
                    ba.append_u32(this.SMP_PLUS);

                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    if (ba.bytes.Length == 0) return;
                    this.SaveToFlash = ba.read_u16();
                    this.HW_Modules = ba.read_u16();
                    this.SubDeviceType = ba.read_u16();
                    this.res0 = ba.read_u16();

                    this.MAC = ba.read_u64();
                    this.Outputs = ba.read_u16();
                    this.res1 = ba.read_u16();
                    // Only the low 16 bits of the 4-byte value are kept. A value written by
                    // append_s32 from a short therefore reads back unchanged.
                    this.RTC_SINCH = (short)ba.read_u32();
                    this.TMP_CAL = (short)ba.read_u32();
                    this.SMP_PLUS = ba.read_u32();
                }
            }

            /// <summary>
            /// Layout for type code 5. It uses the same bytes as S_SMC, though SMP_PLUS is declared
            /// before RTC_SINCH here.
            /// </summary>
            public class S_NOVAR : QuadetorStructure
            {
                public ushort SaveToFlash;
                public ushort HW_Modules;
                public ushort SubDeviceType;
                public ushort res0;		// reserved
                public ushort res1;		// reserved
                public ulong MAC;       // MAC ADRESA
                public ushort Outputs;
                /// <summary>
                /// SMP_PLUS is declared before RTC_SINCH and TMP_CAL, but it is written and read
                /// after them.
                /// </summary>
                public uint SMP_PLUS;
                public short RTC_SINCH;
                public short TMP_CAL;

                public S_NOVAR() { }
                public S_NOVAR(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    // This uses the same 32-byte layout and order as S_SMC, so the two must stay
                    // in step.
                    ByteArray ba = new ByteArray(50); // 50 = fixed lenght

                    ba.append_u16(this.SaveToFlash);
                    ba.append_u16(this.HW_Modules);
                    ba.append_u16(this.SubDeviceType);
                    ba.append_u16(this.res0);
                    ba.append_u64(this.MAC);
                    ba.append_u16(this.Outputs);
                    ba.append_u16(this.res1);
                    ba.append_s32(this.RTC_SINCH);
                    ba.append_s32(this.TMP_CAL);
                    ba.append_u32(this.SMP_PLUS);

                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    if (ba.bytes.Length == 0) return;
                    this.SaveToFlash = ba.read_u16();
                    this.HW_Modules = ba.read_u16();
                    this.SubDeviceType = ba.read_u16();
                    this.res0 = ba.read_u16();

                    this.MAC = ba.read_u64();
                    this.Outputs = ba.read_u16();
                    this.res1 = ba.read_u16();
                    this.RTC_SINCH = (short)ba.read_u32();
                    this.TMP_CAL = (short)ba.read_u32();
                    this.SMP_PLUS = ba.read_u32();
                }
            }

            /// <summary>
            /// Special layout shared by codes 6 to 10: words for flags and reserves, MAC split into
            /// two 32-bit words, the signed values, six SubDeviceType words and GUID32.
            /// </summary>
            public class S_F4 : QuadetorStructure
            {
                public ushort SaveToFlash;
                public ushort HW_Modules;
                public ushort res0;		// reserved
                public ushort res1;		// reserved
                public ushort res2;		// reserved
                public ushort res3;		// reserved
                public ulong MAC;       // MAC ADRESA
                public short RTC_SINCH;
                public short TMP_CAL;
                public ushort Outputs;
                public uint SMP_PLUS;
                /// <summary>
                /// The six SubDeviceType words take the place of the single SubDeviceType word
                /// found in the older special layouts.
                /// </summary>
                public ushort SubDeviceType1;
                public ushort SubDeviceType2;
                public ushort SubDeviceType3;
                public ushort SubDeviceType4;
                public ushort SubDeviceType5;
                public ushort SubDeviceType6;
                public uint GUID32;

                public S_F4() { }
                public S_F4(ByteArray ba) : this()
                {
                    fromByteArray(ba);
                }

                public override ByteArray toByteArray()
                {
                    // The total is 8 + 8 + 4 + 8 + 4 + 12 + 4 = 48 bytes of the 50.
                    ByteArray ba = new ByteArray(50); // 50 = fixed lenght

                    // Offsets: the four leading words at bytes 0 to 7, the MAC words at 8 to 15,
                    // Outputs at 16, res2 at 18, RTC_SINCH at 20, TMP_CAL at 24, SMP_PLUS at 28,
                    // the six sub-device words at 32 to 43 and GUID32 at 44 to 47.
                    ba.append_u16(this.SaveToFlash);
                    ba.append_u16(this.HW_Modules);
                    ba.append_u16(this.res0);
                    ba.append_u16(this.res1);
                    UInt32 lo, hi;
                    // The high 32 bits of MAC are written first, despite the variable names.
                    // fromByteArray shifts the first word back up, so a round trip keeps the
                    // value.
                    lo = (uint)((this.MAC >> 32) & 0xFFFFFFFF);
                    // Example: MAC 0x0000000100000002 gives lo = 1 and hi = 2. lo is written
                    // first, and the read side shifts it back into the upper half.
                    hi = (uint)(this.MAC & 0xFFFFFFFF);
                    ba.append_u32(lo);
                    ba.append_u32(hi);
                    ba.append_u16(this.Outputs);
                    ba.append_u16(this.res2);
                    ba.append_s32(this.RTC_SINCH);
                    ba.append_s32(this.TMP_CAL);
                    ba.append_u32(this.SMP_PLUS);

                    ba.append_u16(this.SubDeviceType1);
                    ba.append_u16(this.SubDeviceType2);
                    ba.append_u16(this.SubDeviceType3);
                    ba.append_u16(this.SubDeviceType4);
                    ba.append_u16(this.SubDeviceType5);
                    ba.append_u16(this.SubDeviceType6);
                    ba.append_u32(this.GUID32);

                    return ba;
                }

                public override void fromByteArray(ByteArray ba)
                {
                    if (ba.bytes.Length == 0) return;
                    this.SaveToFlash = ba.read_u16();
                    this.HW_Modules = ba.read_u16();
                    this.res0 = ba.read_u16();
                    this.res1 = ba.read_u16();

                    UInt32 loPart = ba.read_u32();
                    UInt32 hiPart = ba.read_u32();
                    // The first word read becomes the high half, mirroring the write order.
                    this.MAC = ((ulong)loPart << 32) + hiPart;
                    this.Outputs = ba.read_u16();
                    this.res2 = ba.read_u16();
                    this.RTC_SINCH = (short)ba.read_u32();
                    this.TMP_CAL = (short)ba.read_u32();
                    this.SMP_PLUS = ba.read_u32();
                    this.SubDeviceType1 = ba.read_u16();
                    this.SubDeviceType2 = ba.read_u16();
                    this.SubDeviceType3 = ba.read_u16();
                    this.SubDeviceType4 = ba.read_u16();
                    this.SubDeviceType5 = ba.read_u16();
                    this.SubDeviceType6 = ba.read_u16();
                    this.GUID32 = ba.read_u32();
                }
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// toByteArray writes header, basic, main, corection and special in that order. All five
        /// must be non-null before it is called.
        /// </summary>
        public TCalibHeader header;
        public TCalibMain main;
        public TCalibCorection corection;
        public TCalibSpecial special;
        /// <summary>
        /// toByteArray ignores this field and lets genCrc produce the checksum. Only fromByteArray
        /// fills it, for example from bytes 510 and 511 of a 512-byte image.
        /// </summary>
        public ushort CRC;
        public byte SetCMD;
        public byte SetId;
        public SmpIdentify ident;
        /// <summary>
        /// basic.Version must agree with header.Version. toByteArray writes the basic table at its
        /// own version, while fromByteArray sizes the table by the header's version.
        /// </summary>
        public TCalibBasic basic { get; set; }
        /// <summary>
        /// len is the size of the whole image: 512 by default, 4096 or 7168 for the larger device
        /// types, and the buffer length after a parse.
        /// </summary>
        public int len = 512;

        #region Proměnné

        /// <summary>
        /// These shortcuts return null when main.d holds a different variant, and they throw when
        /// main itself is null.
        /// </summary>
        public TCalibMain.M_F4 M_F4
        {
            get
            {
                return (this.main.d as TCalibMain.M_F4);
            }
        }
        public TCalibMain.M_F4_R3 M_F4_R3
        {
            get
            {
                return (this.main.d as TCalibMain.M_F4_R3);
            }
        }
        public TCalibMain.M_F4_I8 M_F4_I8
        {
            get
            {
                return (this.main.d as TCalibMain.M_F4_I8);
            }
        }
        public TCalibMain.M_F4_12 M_F4_12
        {
            get
            {
                return (this.main.d as TCalibMain.M_F4_12);
            }
        }
        public TCalibMain.M_H7 M_H7
        {
            get
            {
                return (this.main.d as TCalibMain.M_H7);
            }
        }

        /// <summary>
        /// Codes 6 to 10 all build C_F4, so this shortcut returns a value for every image parsed or
        /// built with one of those codes.
        /// </summary>
        public TCalibCorection.C_F4 C_F4
        {
            get
            {
                return (this.corection.d as TCalibCorection.C_F4);
            }
        }
        public TCalibSpecial.S_F4 S_F4
        {
            get
            {
                return (this.special.d as TCalibSpecial.S_F4);
            }
        }

        #endregion

        #region konstruktory
        /// <summary>
        /// Leaves every part null, with len at 512. fromByteArray or XmlSerializer fills the parts
        /// afterwards.
        /// </summary>
        public UniversalConstants() { }
        /// <summary>
        /// Only a SIMON PQ identification is treated specially. Every other device type gets the
        /// T_SMP layout.
        /// </summary>
        public UniversalConstants(SmpIdentify ident)
        {
            // Only the device type reported by ident decides the layout.
            if (ident.Identifycation.isDeviceType(EDeviceType.T_SIMON_PQ))
            {
                // The early return keeps the SMP layout below from replacing the SIMON PQ layout
                // just built.
                UniversalConstantsInt(EDeviceType.T_SIMON_PQ);
                return;
            }
            else UniversalConstantsInt(EDeviceType.T_SMP);
        }
        /// <summary>
        /// Any device type that UniversalConstantsInt does not list falls through to the M_SMP,
        /// C_SMP and S_SMP layouts.
        /// </summary>
        public UniversalConstants(EDeviceType DT)
        {
            UniversalConstantsInt(DT);
        }

        /// <summary>
        /// This builds a blank table set for a device type. Header type code, table lengths and
        /// total buffer length must match the variants chosen for main, correction and special,
        /// because fromByteArray picks those variants from the same numbers.
        /// </summary>
        private void UniversalConstantsInt(EDeviceType DT)
        {
            // These 5 bytes become ident0, ident1, ident2, TypOfCalibrTab and Version, in that
            // order. That means the type code starts at 0 and the layout version at 0, which is
            // the 26-byte basic table.
            this.header = new TCalibHeader(new ByteArray(new byte[] { 0x43, 0x41, 0x4c, 0x00, 0x00 }));
            // basic starts at Version 0 with a zero date, which agrees with the version byte of
            // the header built just above.
            this.basic = new TCalibBasic();
            this.basic.Kalibrovano = 0;
            this.basic.Props_Type = 0;
            this.basic.Device_Type = 0;
            this.basic.Device_Number = 0;
            this.basic.Software_Version = 0;
            this.basic.Hardware_Version = 0;
            // These defaults are the table sizes in bytes: 200 + 200 + 70 plus a 5-byte header and
            // 26-byte basic table gives 501, which fits the default 512-byte buffer.
            this.basic.TABLE_1_LEN = 200;
            this.basic.TABLE_2_LEN = 200;
            this.basic.TABLE_3_LEN = 70;

            // Each listed type gets a float-based main variant together with C_F4 and S_F4. Every
            // other type takes one of the older 16-bit layouts in the else branch.
            if (DT == EDeviceType.T_F4_V ||
                DT == EDeviceType.T_F4_V_R3 ||
                DT == EDeviceType.T_F4_V_12 ||
                DT == EDeviceType.T_F4_UI ||
                DT == EDeviceType.T_F4_R3 ||
                DT == EDeviceType.T_F4_12 ||
                DT == EDeviceType.T_SMP_ONLINE ||
                DT == EDeviceType.T_PLUS_MOBILITY)
            {
                main = new TCalibMain();
                // These are separate ifs, but a device type can equal only one of the listed
                // values, so exactly one branch runs.
                if (DT == EDeviceType.T_F4_V)
                {
                    main.d = new TCalibMain.M_F4();
                    // Type code 6 makes fromByteArray build M_F4 again on reload.
                    header.TypOfCalibrTab = 6;
                }
                // T_F4_V_R3 uses the R3 layout in a 200-byte table, which is below 1500, so the
                // operative block is not part of this image.
                if (DT == EDeviceType.T_F4_V_R3)
                {
                    main.d = new TCalibMain.M_F4_R3();
                    ((main.d as TCalibMain.M_F4_R3)).len = 200;
                    header.TypOfCalibrTab = 7;
                }
                // The T_F4_V_12 type gets the eight-current M_F4_I8 layout with code 8, not the
                // twelve-channel M_F4_12.
                if (DT == EDeviceType.T_F4_V_12)
                {
                    main.d = new TCalibMain.M_F4_I8();
                    header.TypOfCalibrTab = 8;
                }
                if (DT == EDeviceType.T_F4_UI)
                {
                    main.d = new TCalibMain.M_F4_12();
                    header.TypOfCalibrTab = 9;
                }
                if (DT == EDeviceType.T_F4_R3)
                {
                    // This 1500 must stay at or above M_F4_R3's threshold, or the operative values
                    // drop out. The image then takes 5 + 26 + 1500 + 1500 + 1000 = 4031 bytes of
                    // the 4096.
                    main.d = new TCalibMain.M_F4_R3();
                    ((main.d as TCalibMain.M_F4_R3)).len = 1500;
                    header.TypOfCalibrTab = 7;
                    basic.TABLE_1_LEN = 1500;
                    basic.TABLE_2_LEN = 1500;
                    basic.TABLE_3_LEN = 1000;
                    this.len = 4096;
                }
                if (DT == EDeviceType.T_F4_12)
                {
                    // The T_F4_12 type uses the M_F4 layout and type code 6, with the larger
                    // 1500-byte table, not M_F4_12.
                    main.d = new TCalibMain.M_F4();
                    (main.d as TCalibMain.M_F4).len = 1500;
                    header.TypOfCalibrTab = 6;
                    basic.TABLE_1_LEN = 1500;
                    basic.TABLE_2_LEN = 1500;
                    basic.TABLE_3_LEN = 1000;
                    this.len = 4096;
                }

                // T_SMP_ONLINE gets the same layout, code and table sizes as T_F4_12.
                if (DT == EDeviceType.T_SMP_ONLINE)
                {
                    main.d = new TCalibMain.M_F4();
                    (main.d as TCalibMain.M_F4).len = 1500;
                    header.TypOfCalibrTab = 6;
                    basic.TABLE_1_LEN = 1500;
                    basic.TABLE_2_LEN = 1500;
                    basic.TABLE_3_LEN = 1000;
                    this.len = 4096;
                }
                if (DT == EDeviceType.T_PLUS_MOBILITY)
                {
                    // The M_H7 layout is 8 bytes of type and count followed by 80 bytes per
                    // channel, so a 4000-byte table holds at most (4000 - 8) / 80 = 49 channels.
                    // The total is 5 + 26 + 4000 + 1500 + 1000 = 6531 bytes within the 7168-byte
                    // buffer.
                    main.d = new TCalibMain.M_H7();
                    (main.d as TCalibMain.M_H7).len = 4000;
                    header.TypOfCalibrTab = 10;
                    basic.TABLE_1_LEN = 4000;
                    basic.TABLE_2_LEN = 1500;
                    basic.TABLE_3_LEN = 1000;
                    this.len = 7168;
                }



                // Every table copies the header type code, version and its own length from the
                // basic table. On reload fromByteArray takes all three from the header and basic
                // table, so they must agree.
                main.TypOfCalibrTab = header.TypOfCalibrTab;
                main.Version = header.Version;
                main.Len = basic.TABLE_1_LEN;

                corection = new TCalibCorection();
                // Every F4 and H7 type uses the same correction and special variants, matching
                // type codes 6 to 10 in their byte constructors.
                corection.d = new TCalibCorection.C_F4();
                corection.TypOfCalibrTab = header.TypOfCalibrTab;
                corection.Version = header.Version;
                corection.Len = basic.TABLE_2_LEN;

                // S_F4 writes 48 bytes, which fits within the special lengths of 70 and 1000 used
                // by these branches.
                special = new TCalibSpecial();
                special.d = new TCalibSpecial.S_F4();
                special.TypOfCalibrTab = header.TypOfCalibrTab;
                special.Version = header.Version;
                special.Len = basic.TABLE_3_LEN;
            }
            else
            {
                // T_SMP_DAC_OUT uses the NOVAR variants under code 5 and keeps the default lengths
                // of 200, 200 and 70, 501 bytes in total.
                if (DT == EDeviceType.T_SMP_DAC_OUT)
                {
                    this.main = new TCalibMain();
                    this.main.d = new TCalibMain.M_NOVAR();
                    this.header.TypOfCalibrTab = 5;
                    // Code 5 is copied into each table after the header changes, so the header and
                    // the three tables agree on the code, as in the F4 branch.
                    this.main.TypOfCalibrTab = this.header.TypOfCalibrTab;
                    this.main.Version = this.header.Version;
                    this.main.Len = this.basic.TABLE_1_LEN;

                    this.corection = new TCalibCorection();
                    this.corection.d = new TCalibCorection.C_NOVAR();
                    this.corection.TypOfCalibrTab = this.header.TypOfCalibrTab;
                    this.corection.Version = this.header.Version;
                    this.corection.Len = this.basic.TABLE_2_LEN;

                    this.special = new TCalibSpecial();
                    this.special.d = new TCalibSpecial.S_NOVAR();
                    this.special.TypOfCalibrTab = this.header.TypOfCalibrTab;
                    this.special.Version = this.header.Version;
                    this.special.Len = this.basic.TABLE_3_LEN;
                }
                else if (DT == EDeviceType.T_SIMON_PQ)
                {
                    this.main = new TCalibMain();
                    // The SIMON PQ device gets the SIMON PLUS variants and type code 3, so a
                    // reload builds M_SIMON_PLUS, C_SIMON_PLUS and S_SIMON_PLUS.
                    this.main.d = new TCalibMain.M_SIMON_PLUS();
                    this.header.TypOfCalibrTab = 3;
                    this.main.TypOfCalibrTab = this.header.TypOfCalibrTab;
                    this.main.Version = this.header.Version;
                    this.main.Len = this.basic.TABLE_1_LEN;

                    this.corection = new TCalibCorection();
                    this.corection.d = new TCalibCorection.C_SIMON_PLUS();
                    this.corection.TypOfCalibrTab = this.header.TypOfCalibrTab;
                    this.corection.Version = this.header.Version;
                    this.corection.Len = this.basic.TABLE_2_LEN;

                    this.special = new TCalibSpecial();
                    this.special.d = new TCalibSpecial.S_SIMON_PLUS();
                    this.special.TypOfCalibrTab = this.header.TypOfCalibrTab;
                    this.special.Version = this.header.Version;
                    this.special.Len = this.basic.TABLE_3_LEN;
                }
                else
                {
                    // The header type code is not changed here, so it stays at the 0 from the
                    // initial header bytes. The tables copy that 0 as well.
                    this.main = new TCalibMain();
                    this.main.d = new TCalibMain.M_SMP();
                    this.main.TypOfCalibrTab = this.header.TypOfCalibrTab;
                    this.main.Version = this.header.Version;
                    this.main.Len = this.basic.TABLE_1_LEN;

                    this.corection = new TCalibCorection();
                    this.corection.d = new TCalibCorection.C_SMP();
                    this.corection.TypOfCalibrTab = this.header.TypOfCalibrTab;
                    this.corection.Version = this.header.Version;
                    this.corection.Len = this.basic.TABLE_2_LEN;

                    this.special = new TCalibSpecial();
                    this.special.d = new TCalibSpecial.S_SMP();
                    this.special.TypOfCalibrTab = this.header.TypOfCalibrTab;
                    this.special.Version = this.header.Version;
                    this.special.Len = this.basic.TABLE_3_LEN;
                }
            }

            // CRC starts at zero here. toByteArray generates the checksum through genCrc rather
            // than from this field.
            this.CRC = 0;
        }

        /// <summary>
        /// len starts at 512 from its initializer and is then replaced by the length of the parsed
        /// buffer.
        /// </summary>
        public UniversalConstants(ByteArray ba) : this()
        {
            fromByteArray(ba);
        }
        #endregion

        /// <summary>
        /// The promotion below changes this object permanently. A later write keeps Version 1 even
        /// if Device_Number drops back to 65535 or less.
        /// </summary>
        public override ByteArray toByteArray()
        {
            #region Opravy starších souborů
            // The basic table stores Device_Number as 16 bits when Version is 0, so any number
            // above 65535 would be cut to its low 16 bits. Promoting every part to Version 1
            // stores it as 32 bits instead. This also grows the basic table from 26 to 28 bytes
            // and moves every later table by 2 bytes. All five Version fields are set together so
            // the header, basic and table objects agree on the layout.
            if (this.basic.Device_Number > 65535 && this.header.Version == 0)
            { // padl naše FW !!
                 // Serial number v UC převyšuje velikost v2.2.1
                 // V starším FW by to prohodilo hlavičku a tabulku A->B->C->D
                 // proto pro tyto ucelě bychom museli zvýšit data safety
                this.header.Version = 1;
                this.basic.Version = 1;
                this.main.Version = 1;
                this.corection.Version = 1;
                this.special.Version = 1;
            }
            #endregion

            // The order header, basic, main, correction, special is the wire layout that
            // fromByteArray reads back, so neither method may be reordered alone. With the default
            // sizes the parts take 5 + 26 + 200 + 200 + 70 = 501 bytes of the 512-byte buffer, or
            // 503 after the Version 1 promotion.
            ByteArray ba = new ByteArray(len);
            // Each part's own toByteArray sizes its piece, so the offsets follow from five sizes:
            // header 5, basic 26 or 28, then the three table lengths.
            ba.append_ByteArray(this.header.toByteArray());
            ba.append_ByteArray(this.basic.toByteArray());
            ba.append_ByteArray(this.main.toByteArray());
            ba.append_ByteArray(this.corection.toByteArray());
            ba.append_ByteArray(this.special.toByteArray());
            // The checksum is generated over the assembled buffer, so it must stay the last step.
            // Any append after it would not be covered.
            ba.genCrc();
            return ba;
        }

        /// <summary>
        /// Slices are taken one after another from ba, so each length has to be right for the next
        /// part to line up. Only the CRC read uses an absolute offset.
        /// </summary>
        public override void fromByteArray(ByteArray ba)
        {
            // The whole buffer length is kept so that toByteArray writes a buffer of the same size
            // and the CRC can be found at its end.
            len = ba.bytes.Length;
            // The header always takes the first 5 bytes, and its Version decides how long the
            // basic table is.
            header = new TCalibHeader(ba.read_ByteArray(5)); //(0-4)
            // A Version 0 basic table is 26 bytes: 8 date bytes, then 2 each for Kalibrovano,
            // Props_Type and Device_Type, 2 for Device_Number, and 2 each for the two versions and
            // three table lengths. Version 1 widens Device_Number to 4 bytes, giving 28.
            int basicLen = 26;
            if (this.header.Version == 0)
            {
                basicLen = 26;
            }
            if (this.header.Version >= 1)
            {
                basicLen = 28;
            }

            // The version is passed in before parsing, because TCalibBasic needs it to know how
            // wide Device_Number is.
            basic = new TCalibBasic(this.header.Version, ba.read_ByteArray(basicLen)); // 26 nebo 28

            // The three table lengths come from the basic table just read, so a wrong length there
            // shifts every table after it. All three tables receive the same type code from the
            // header, and each chooses its own variant from it.
            this.main = new TCalibMain(this.header.TypOfCalibrTab, this.header.Version, this.basic.TABLE_1_LEN, ba.read_ByteArray(this.basic.TABLE_1_LEN)); // A, Calibrační koeficienty
            // With the default sizes the main table occupies bytes 31 to 230, so this slice covers
            // 231 to 430, and the special slice then covers 431 to 500.
            this.corection = new TCalibCorection(this.header.TypOfCalibrTab, this.header.Version, this.basic.TABLE_2_LEN, ba.read_ByteArray(this.basic.TABLE_2_LEN)); // B, Korekční koeficienty
            // special is the last sequential slice. After it the parse jumps straight to the
            // buffer's final two bytes for the CRC.
            this.special = new TCalibSpecial(this.header.TypOfCalibrTab, this.header.Version, this.basic.TABLE_3_LEN, ba.read_ByteArray(this.basic.TABLE_3_LEN)); // C, Speciální koeficienty

            // The CRC is read from the last two bytes of the whole buffer, not from right after
            // the special table. Bytes between the end of the tables and the CRC are skipped.
            this.CRC = ba.read_u16(this.len - 2);
            // The identifier is checked only after all tables are parsed. A buffer with a
            // different identifier still fills every field before this throws. The three expected
            // bytes are the same as the first three bytes the default header is built from in
            // UniversalConstantsInt.
            if (!(this.header.ident0 == 0x43 && this.header.ident1 == 0x41 && this.header.ident2 == 0x4C))
            {
                throw new Exception("Old calibration table");
            }
        }

        /// <summary>
        /// Copies element by element into the existing array. It does nothing when either array is
        /// null or the lengths differ, so a size mismatch never partially overwrites dest.
        /// </summary>
        public void Set(ref float[] dest, float[] src)
        {
            // A null on either side ends the call before any element of dest changes.
            if (dest == null || src == null)
                return;
            if (dest.Length != src.Length)
                return;
            // Example: two 5-element arrays copy all five values, while a 4-element src returns
            // above and leaves all five dest values unchanged.
            for (int i = 0; i < dest.Length; i++)
                dest[i] = src[i];
        }

        #region Deserializace

        /// <summary>
        /// The text path runs first because it also converts older XML layouts. Any failure there
        /// is logged, and the raw bytes are then parsed without conversion. An exception on that
        /// second attempt reaches the caller.
        /// </summary>
        public static UniversalConstants Deserialize(byte[] data)
        {
            try
            {
                // The bytes are first decoded as UTF-8 text so the renaming and list conversion
                // can run. A null result also falls through to the raw attempt.
                UniversalConstants ret = Deserialize(System.Text.Encoding.UTF8.GetString(data));
                if (ret != null) return ret;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            // The raw attempt gives the original bytes to the serializer without any renaming or
            // list conversion.
            using (MemoryStream es = new MemoryStream(data))
            {
                return serializer.Deserialize(es) as UniversalConstants;
            }
        }

        /// <summary>
        /// The stream is copied into memory so it can be read twice, once as text for conversion
        /// and once raw if that fails.
        /// </summary>
        public static UniversalConstants Deserialize(Stream stream)
        {
            using (MemoryStream mem = new MemoryStream())
            {
                // The 10000 is only the copy buffer size for each read step, not a limit on how
                // much of the stream is copied.
                stream.CopyTo(mem, 10000);
                try
                {
                    // GetBuffer can return an array longer than the data written, so decoding is
                    // limited to the first mem.Length bytes.
                    UniversalConstants ret = Deserialize(System.Text.Encoding.UTF8.GetString(mem.GetBuffer(), 0, (int)mem.Length));
                    if (ret != null) return ret;
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
                // Position is reset because CopyTo leaves the memory stream at its end, and the
                // serializer reads from the current position.
                mem.Position = 0;
                return serializer.Deserialize(mem) as UniversalConstants;
            }
        }

        /// <summary>
        /// All rewriting is plain string replacement on the whole document, done before a single
        /// serializer pass. An exception from the rewriting or the serializer reaches the caller.
        /// </summary>
        public static UniversalConstants Deserialize(string str)
        {
            #region inner
            // This rewrites a newer XML layout, where a tag holds a list of <float> items, into
            // the numbered elements these classes serialize. Each "$" in tagOld is replaced by the
            // 1-based item index. For example, <kU><float>1.5</float>\r\n<float>2</float></kU>
            // with "kU$" becomes <kU1>1.5</kU1> and <kU2>2</kU2>. Only the first occurrence of the
            // tag is converted.
            void ConvertToOld(string tagNew, string tagOld)
            {
                // l is the length of the tag name, used to step over the opening and closing tags
                // around the list content.
                int l = tagNew.Length;
                // The search includes the angle brackets, so "kU" does not match <kU_op> or <kU1>,
                // and "Fi" does not match <kFi>.
                int start = str.IndexOf("<" + tagNew + ">");
                int end = str.IndexOf("</" + tagNew + ">");
                // The offset start + l + 2 skips "<" + tag + ">", and end + l + 3 below skips "</"
                // + tag + ">". Items are separated only at CRLF line breaks. If the tag is
                // missing, IndexOf returns -1 and Substring throws.
                string[] parts = str.Substring(start + l + 2, end - (start + l + 2)).Replace("<float>", "").Replace("</float>", "").Replace("\r\n", "|").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                // Blank entries are dropped, so whitespace-only lines between items do not consume
                // an index number.
                parts = parts.Where(x => !string.IsNullOrWhiteSpace(x)).ToArray();
                // middle collects the rewritten elements, each ending with CRLF, and takes the
                // place of the whole list element.
                string middle = "";
                for (int i = 0; i < parts.Length; i++)
                {
                    // Example: tagOld "kI$_R2" with the third item gives the element name kI3_R2.
                    string tOld = tagOld.Replace("$", string.Format("{0}", (i + 1)));
                    middle += "<" + tOld + ">" + parts[i].Trim() + "</" + tOld + ">\r\n";
                }
                // The text before the opening tag and after the closing tag is kept unchanged, so
                // only the converted list element is replaced.
                str = str.Substring(0, start)
                + middle
                + str.Substring(end + l + 3);
            }
            #endregion
            // The element name used by this model keeps the spelling "Identifycation", so the
            // other spelling is mapped onto it before parsing.
            str = str.Replace("Identification>", "Identifycation>");
            // Only files that use the list form need converting. The presence of <kIr1> marks the
            // per-range layout stored in M_F4_R3 fields.
            if (str.Contains("<kU>"))
            {
                if (str.Contains("<kIr1>"))
                {
                    // Here kU items become kU1, kU2 and so on, the names M_F4_R3 uses for its
                    // voltage k values.
                    ConvertToOld("kU", "kU$");
                    ConvertToOld("smU", "smU$");
                    ConvertToOld("ssU", "ssU$");
                    ConvertToOld("ssI", "ssI$");
                    ConvertToOld("Fi", "Fi$");
                    // For the _op lists the $ sits before the suffix, so the second kU_op item
                    // becomes kU2_op, matching M_F4_R3's operative field names.
                    ConvertToOld("kU_op", "kU$_op");
                    ConvertToOld("smU_op", "smU$_op");
                    ConvertToOld("Fi_op", "Fi$_op");
                    // Each kIr list holds one range across the channels, so the items of kIr1
                    // become kI1_R1, kI2_R1, kI3_R1 and so on.
                    ConvertToOld("kIr1", "kI$_R1");
                    ConvertToOld("kIr2", "kI$_R2");
                    ConvertToOld("kIr3", "kI$_R3");
                    ConvertToOld("smIr1", "smI$_R1");
                    ConvertToOld("smIr2", "smI$_R2");
                    ConvertToOld("smIr3", "smI$_R3");
                }
                // <kI> marks the layout of M_F4 fields, whose old names use the L suffix, as in
                // kUL1 and kIL1.
                if (str.Contains("<kI>"))
                {

                    // In this block kU items become kUL1 to kUL4, the M_F4 names, whereas the R3
                    // block above produces kU1 to kU4.
                    ConvertToOld("kU", "kUL$");
                    ConvertToOld("smU", "smU$");
                    ConvertToOld("ssU", "ssU$");
                    ConvertToOld("ssI", "ssI$");
                    ConvertToOld("Fi", "Fi$");
                    ConvertToOld("kFi", "kFi$");
                    // kI is converted after kFi, Fi and the other lists. The bracketed search
                    // keeps "kI" from matching <kIe> or <kIr1>.
                    ConvertToOld("kI", "kIL$");
                    ConvertToOld("smI", "smI$");
                    ConvertToOld("kIe", "kIe$");
                }
            }
            // The rewritten text is encoded back to UTF-8 bytes so that the serializer can read it
            // as a stream.
            using (MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(str)))
            {
                return serializer.Deserialize(stream) as UniversalConstants;
            }
        }
        #endregion
    }
    #endregion
}
