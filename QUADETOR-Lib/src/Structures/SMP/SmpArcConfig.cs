/*
 * Models a configuration block of bit-mask registers, reads and writes it as a 33-byte message (35
 * bytes when it carries two function bytes), and works out from those registers how many bytes one
 * record described by the configuration takes. fromByteArray sets MessageVerzion from the buffer
 * size, and toByteArray uses that version to choose the output size, so a parsed object is written
 * back in the same form. The get*Length methods each total one group of registers and multiply
 * per-feeder parts by NumberOfActiveFeeders, which lives in bits 8 to 15 of iL. getArchiveLength
 * adds those totals to a fixed base size chosen by the isSMC and isSMC2 modes. The | and &
 * operators merge two configurations register by register, and the IsPropertyMeasuredByArc
 * overloads test an attribute mask against a register to decide whether a value is present.
 */
using DevExpress.Xpo;

using QUADETOR.Communication;
using QUADETOR.Types;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Reflection;

namespace QUADETOR.Structures.SMP
{
    [TypeConverter(typeof(SmpArcConfigConverter))]
    [Description("Expand to see the property types.")]
    [NonPersistent]
    public class SmpArcConfig : QuadetorStructure

    {
        #region Graphs

        /// <summary>
        /// Flags of harm_degree sit in the top two bits; the low six bits (mask 0x3f) hold a number
        /// that getHarmLength turns into a count of values and that the merge methods combine by
        /// max or min.
        /// </summary>
        public const byte Mharm_degreeEven = 1 << 7;
        public const byte Mharm_degreeAngle = 1 << 6;
        public const byte MharmU1 = 1 << 0;
        public const byte MharmU2 = 1 << 1;
        public const byte MharmU3 = 1 << 2;

        public const byte MharmUN = 1 << 3;
        public const byte MharmI1 = 1 << 4;
        public const byte MharmI2 = 1 << 5;
        public const byte MharmI3 = 1 << 6;
        public const byte MharmIN = 1 << 7;

        /// <summary>
        /// Bit masks for flicker: three Pst bits in the low nibble and three Plt bits in the high
        /// nibble, each adding 2 bytes in getFlicker_and_UnbalanceLength; bits 3 and 7 are not read
        /// there.
        /// </summary>
        public const byte MFlickerPst1 = 1 << 0;
        public const byte MFlickerPst2 = 1 << 1;
        public const byte MFlickerPst3 = 1 << 2;

        public const byte MFlickerPlt1 = 1 << 4;
        public const byte MFlickerPlt2 = 1 << 5;
        public const byte MFlickerPlt3 = 1 << 6;

        /// <summary>
        /// Bit masks shared by the channel registers: bits 0 to 3 select channels (only 0 to 2 for
        /// uLL), MMinMax triples the size of each selected channel, and MImportExport doubles each
        /// selected pwr, pwrfh, var and varfh channel.
        /// </summary>
        public const byte MPhase1 = 1 << 0;
        public const byte MPhase2 = 1 << 1;
        public const byte MPhase3 = 1 << 2;
        public const byte MPhaseN = 1 << 3;
        public const byte MMinMax = 1 << 4;
        public const byte MImportExport = 1 << 5;


        /// <summary>
        /// Bit masks for FreqAnal; each min-max bit only counts when its average bit is also set,
        /// as getfLength shows.
        /// </summary>
        public const byte MFreqAvg = 1 << 0;
        public const byte MFreqMinMax = 1 << 1;
        public const byte MAnalogAvg = 1 << 2;
        public const byte MAnalogMinMax = 1 << 3;
        /// <summary>
        /// All bits set, the same value the unbalance getter reports for any non-zero stored value.
        /// </summary>
        public const byte MUnbalance = 0xff;
        #endregion
        /// <summary>
        /// Size in bytes of the version-0 message; fromByteArray also accepts two more bytes, and
        /// toByteArray adds those two for version 1.
        /// </summary>
        public static ushort GetLength()
        {
            return 33;
        }
        #region Constructors

        /// <summary>
        /// Creates an empty session-bound configuration; MessageVerzion stays 0, so toByteArray
        /// writes the 33-byte form.
        /// </summary>
        public SmpArcConfig(Session session) : base(session) { }


        /// <summary>
        /// Parses the buffer into a session-bound object; throws InvalidStructureException on null
        /// or a length other than 33 or 35.
        /// </summary>
        public SmpArcConfig(ByteArray structure, Session session) : base(session)
        {
            fromByteArray(structure);
        }

        public SmpArcConfig(ByteArray structure)
        {
            fromByteArray(structure);
        }

        /// <summary>
        /// Creates an unbound configuration, as the Values* presets do.
        /// </summary>
        public SmpArcConfig()
        { }
        #endregion



        #region Propertie definition schovano v SMPMeasure

        #region VNY.FFT.harm
        /// <summary>
        /// Decides whether a property's value is present under the configuration arccfg. A missing
        /// configuration or attribute counts as present. An attribute that names a register (cnfg)
        /// becomes the parent written back through the ref argument, so when a caller passes one
        /// variable along a sequence of properties, later attributes without cnfg test their mask
        /// against that parent's register; with no parent yet the property counts as present.
        /// IfEqual keeps it only when register &amp; mask equals cValue, otherwise only when it
        /// differs. Example: mask 0x10, cValue 0x10, IfEqual, register 0x13 gives 0x10 and true;
        /// register 0x03 gives 0 and false. Registers that are neither byte nor uint always pass.
        /// </summary>
        public static bool IsPropertyMeasuredByArc(PropertyInfo prop, QuadetorStructure arccfg, ref ArcConfigAtrAttribute parentArcAtr)
        {
            if (arccfg == null)
                return true;
            ArcConfigAtrAttribute arcatr = prop.GetArcAtr();
            if (arcatr == null)
                return true;
            if (arcatr.cnfg != null)
                parentArcAtr = arcatr;
            else if (parentArcAtr == null)
                return true;


            object arccfgReg = arccfg.GetMemberValue(parentArcAtr.cnfg);
            if (arcatr.IfEqual)
            {
                if (arccfgReg is byte)
                {
                    if (((byte)arccfgReg & arcatr.mask) != arcatr.cValue)
                        return false;
                }
                else
                if (arccfgReg is uint)
                    if (((uint)arccfgReg & arcatr.mask) != arcatr.cValue)
                        return false;

            }
            else
            {
                if (arccfgReg is byte)
                {
                    if (((byte)arccfgReg & arcatr.mask) == arcatr.cValue)
                        return false;
                }
                else
                if (arccfgReg is uint)
                    if (((uint)arccfgReg & arcatr.mask) == arcatr.cValue)
                        return false;
            }
            return true;
        }

        /// <summary>
        /// Same test as the PropertyInfo overload, starting from an attribute already in hand; the
        /// two bodies mirror each other, so a change to one rule belongs in both.
        /// </summary>
        public static bool IsPropertyMeasuredByArc(ArcConfigAtrAttribute arcatr, QuadetorStructure arccfg, ref ArcConfigAtrAttribute parentArcAtr)
        {
            if (arccfg == null)
                return true;
            if (arcatr == null)
                return true;
            if (arcatr.cnfg != null)
                parentArcAtr = arcatr;
            else if (parentArcAtr == null)
                return true;


            object arccfgReg = arccfg.GetMemberValue(parentArcAtr.cnfg);
            if (arcatr.IfEqual)
            {
                if (arccfgReg is byte)
                {
                    if (((byte)arccfgReg & arcatr.mask) != arcatr.cValue)
                        return false;
                }
                else
                if (arccfgReg is uint)
                    if (((uint)arccfgReg & arcatr.mask) != arcatr.cValue)
                        return false;

            }
            else
            {
                if (arccfgReg is byte)
                {
                    if (((byte)arccfgReg & arcatr.mask) == arcatr.cValue)
                        return false;
                }
                else
                if (arccfgReg is uint)
                    if (((uint)arccfgReg & arcatr.mask) == arcatr.cValue)
                        return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the mask bits of the attribute found for the property path in the register that
        /// attribute names. Bits are only set, never cleared; a missing attribute or a register
        /// that is neither byte nor uint leaves the object unchanged.
        /// </summary>
        public void AddByProperty(List<PropertyInfo> pr)
        {
            ArcConfigAtrAttribute attr = ArcConfigAtrAttribute.GetByProperty(pr);
            if (attr == null)
                return;
            object val = GetMemberValue(attr.cnfg);
            if (val is byte)
            {
                SetMemberValue(attr.cnfg, (byte)((byte)val | attr.mask));
                return;
            }
            if (val is uint)
            {
                SetMemberValue(attr.cnfg, (uint)val | attr.mask);
                return;
            }
        }
        #endregion
        /// <summary>
        /// Fills novy with the union of a and b: bit registers are ORed, counts take the larger
        /// value, and RecInterval, RecordMode and MainStartRecTime come from a. When a == b or b is
        /// null, novy is replaced by a itself instead of being filled; when only a is null, b is
        /// merged with itself, so novy becomes a field copy of b.
        /// </summary>
        public static void OrArcConfig(ref SmpArcConfig novy, SmpArcConfig a, SmpArcConfig b)
        {

            if (a == b || b == null)
            {
                novy = a;
                return;
            }
            if (a == null) a = b;

            novy.RecInterval = a.RecInterval;
            novy.uLN = (byte)(a.uLN | b.uLN);
            novy.uLL = (byte)(a.uLL | b.uLL);
            novy.uTHD = (byte)(a.uTHD | b.uTHD);
            novy.iTHD = (byte)(a.iTHD | b.iTHD);
            novy.pwr = (byte)(a.pwr | b.pwr);
            novy.pwrfh = (byte)(a.pwrfh | b.pwrfh);
            novy.var = (byte)(a.var | b.var);
            novy.varfh = (byte)(a.varfh | b.varfh);
            novy.VA = (byte)(a.VA | b.VA);
            novy.D = (byte)(a.D | b.D);
            novy.FreqAnal = (byte)(a.FreqAnal | b.FreqAnal);
            novy.harm = (byte)(a.harm | b.harm);
            novy.interharm = (byte)(a.interharm | b.interharm);
            novy.flicker = (byte)(a.flicker | b.flicker);
            novy.unbalance = (byte)(a.unbalance | b.unbalance);
            novy.RecordMode = a.RecordMode;
            novy.MainStartRecTime = a.MainStartRecTime;
            novy.harm_degree = (byte)(a.harm_degree | b.harm_degree);
            // Keeps only the two flag bits from the OR, then puts back the larger six-bit number:
            // 0x85 and 0x4A give 0xCF, then 0xC0, then 0xC0 | max(5, 10) = 0xCA.
            novy.harm_degree &= 192;
            novy.harm_degree |= (byte)Math.Max(a.harm_degree & 63, b.harm_degree & 63);

            // The OR is cut to the low eight channel bits, dropping bits 8 to 31; the larger of
            // bits 8 to 11 is put back, and the next line then rewrites bits 8 to 15 with the
            // larger feeder count.
            novy.iL = a.iL | b.iL;
            novy.iL &= 0xff;
            novy.iL |= Math.Max(a.iL & 0xf00, b.iL & 0xf00);
            // Must follow the iL lines, because assigning iL afterwards would replace bits 8 to
            // 15; the getter turns a zero count into 1, so the result is at least 1.
            novy.NumberOfActiveFeeders = Math.Max(a.NumberOfActiveFeeders, b.NumberOfActiveFeeders);
            novy.Function1 = (byte)(a.Function1 | b.Function1);
            novy.Function2 = (byte)(a.Function2 | b.Function2);
            // The merged version is the higher one, so merging with a version-1 block makes
            // toByteArray write 35 bytes.
            novy.MessageVerzion = a.MessageVerzion > b.MessageVerzion ? a.MessageVerzion : b.MessageVerzion;

        }

        /// <summary>
        /// Merges through OrArcConfig into a new object on the first non-null operand's session.
        /// null | null is null, a | null and a | a yield a itself, and null | b yields a new copy
        /// of b.
        /// </summary>
        public static SmpArcConfig operator |(SmpArcConfig a, SmpArcConfig b)
        {
            SmpArcConfig novy;
            if (a == null)
            {
                if (b == null)
                    return null;
                else
                    novy = new SmpArcConfig(b.Session);
            }
            else
                novy = new SmpArcConfig(a.Session);

            OrArcConfig(ref novy, a, b);
            return novy;
        }
        /// <summary>
        /// Same steps as OrArcConfig but takes the intersection: registers are ANDed, counts take
        /// the smaller value, and MessageVerzion comes from a rather than the higher one. The null
        /// and equality cases behave as in OrArcConfig.
        /// </summary>
        public static void AndArcConfig(ref SmpArcConfig novy, SmpArcConfig a, SmpArcConfig b)
        {

            if (a == b || b == null)
            {
                novy = a;
                return;
            }
            if (a == null) a = b;

            novy.RecInterval = a.RecInterval;
            novy.uLN = (byte)(a.uLN & b.uLN);
            novy.uLL = (byte)(a.uLL & b.uLL);
            novy.uTHD = (byte)(a.uTHD & b.uTHD);
            novy.iTHD = (byte)(a.iTHD & b.iTHD);
            novy.pwr = (byte)(a.pwr & b.pwr);
            novy.pwrfh = (byte)(a.pwrfh & b.pwrfh);
            novy.var = (byte)(a.var & b.var);
            novy.varfh = (byte)(a.varfh & b.varfh);
            novy.VA = (byte)(a.VA & b.VA);
            novy.D = (byte)(a.D & b.D);
            novy.FreqAnal = (byte)(a.FreqAnal & b.FreqAnal);
            novy.harm = (byte)(a.harm & b.harm);
            novy.interharm = (byte)(a.interharm & b.interharm);
            novy.flicker = (byte)(a.flicker & b.flicker);
            novy.unbalance = (byte)(a.unbalance & b.unbalance);
            novy.RecordMode = a.RecordMode;
            novy.MainStartRecTime = a.MainStartRecTime;
            novy.harm_degree = (byte)(a.harm_degree & b.harm_degree);
            novy.harm_degree &= 192;
            // Example: 0x85 and 0x4A give 0x00 after the AND and the flag mask, then min(5, 10) =
            // 5, so 0x05; both flags drop because neither is set in both.
            novy.harm_degree |= (byte)Math.Min(a.harm_degree & 63, b.harm_degree & 63);

            novy.iL = a.iL & b.iL;
            novy.iL &= 0xff;
            novy.iL |= Math.Min(a.iL & 0xf00, b.iL & 0xf00);
            // Placed after the iL lines for the same reason as in OrArcConfig; the getter turns 0
            // into 1, so the minimum is never below 1.
            novy.NumberOfActiveFeeders = Math.Min(a.NumberOfActiveFeeders, b.NumberOfActiveFeeders);
            novy.Function1 = (byte)(a.Function1 & b.Function1);
            novy.Function2 = (byte)(a.Function2 & b.Function2);
            novy.MessageVerzion = a.MessageVerzion;
        }
        /// <summary>
        /// null &amp; null is null, a &amp; null and a &amp; a yield a itself, and null &amp; b
        /// yields a new copy of b.
        /// </summary>
        public static SmpArcConfig operator &(SmpArcConfig a, SmpArcConfig b)
        {
            SmpArcConfig novy;
            if (a == null)
            {
                if (b == null)
                    return null;
                else
                    novy = new SmpArcConfig(b.Session);
            }
            else
                novy = new SmpArcConfig(a.Session);

            AndArcConfig(ref novy, a, b);
            return novy;
        }



        public ushort getHarmLength()
        {
            byte i;
            int length = 0;

            // With Mharm_degreeEven clear the six-bit number is halved (0x31 gives 24), with it
            // set it is used whole (49); one is added and the result doubled, giving 50 or 100.
            int oneLength = (harm_degree & Mharm_degreeEven) == 0 ? (harm_degree & 0x3f) / 2 : harm_degree & 0x3f;
            oneLength++;
            oneLength *= 2;

            i = 4; //vynechani U i I L1 az L3
            for (; i < 8; i++)
            {
                int mask = 1 << i;
                if ((harm & mask) != 0)
                    length += oneLength;
                if ((interharm & mask) != 0)
                    length += oneLength;

            }
            if ((harm_degree & Mharm_degreeAngle) != 0)
            {//zvysi to o uhly, ale neznam vynechani AN
                i = 4; //vynechani U i I L1 az L3
                for (; i < 8; i++)
                {
                    if ((harm & (1 << i)) != 0)
                        length += oneLength;
                }
            }
            // Multiplying here, before the U channels are added, is what keeps bits 0 to 3 out of
            // the per-feeder total.
            length *= NumberOfActiveFeeders;//pro kazdou cast

            for (i = 0; i < 4; i++)
            {
                int mask = 1 << i;
                if ((harm & mask) != 0)
                    length += oneLength;
                if ((interharm & mask) != 0)
                    length += oneLength;
            }
            return (ushort)length;
        }
        /// <summary>
        /// 2 bytes per selected uLN channel (bits 0 to 3) and uLL channel (bits 0 to 2), tripled
        /// when that register's MMinMax bit is set; not multiplied by feeders. Example: uLN 0x13
        /// and uLL 0 give two channels, 4 bytes, times 3 = 12.
        /// </summary>
        public ushort getULength()
        {
            byte i;
            ushort length = 0;
            for (i = 0; i < 4; i++)
            {
                if ((uLN & (0x1 << i)) != 0)
                    length += 2;
            }
            // The two extra passes each repeat the channel sum, so MMinMax triples it.
            if ((uLN & (SmpArcConfig.MMinMax)) != 0) //pokud jsou tam max a min
            {
                for (i = 0; i < 4; i++)
                {
                    if ((uLN & (0x1 << i)) != 0)
                        length += 2;
                }
                for (i = 0; i < 4; i++)
                {
                    if ((uLN & (0x1 << i)) != 0)
                        length += 2;
                }
            }
            for (i = 0; i < 3; i++)
            {
                if ((uLL & (0x1 << i)) != 0)
                    length += 2;
            }
            if ((uLL & MMinMax) != 0) //pokud jsou tam max a min
            {
                for (i = 0; i < 3; i++)
                {
                    if ((uLL & (0x1 << i)) != 0)
                        length += 2;
                }
                for (i = 0; i < 3; i++)
                {
                    if ((uLL & (0x1 << i)) != 0)
                        length += 2;
                }
            }
            return length;
        }

        /// <summary>
        /// 2 bytes per selected iL channel (bits 0 to 3), tripled by MMinMax, all times
        /// NumberOfActiveFeeders; bits 8 to 15 of iL hold that count and are not tested as
        /// channels. Example: iL 0x211 gives one channel, 2 * 3 = 6, times 2 feeders = 12.
        /// </summary>
        public ushort getILength()
        {
            byte i;
            ushort length = 0;
            for (i = 0; i < 4; i++)
            {
                if ((iL & (0x1 << i)) != 0)
                    length += 2;
            }
            if ((iL & MMinMax) != 0) //pokud jsou tam max a min
            {
                for (i = 0; i < 4; i++)
                {
                    if ((iL & (0x1 << i)) != 0)
                        length += 2;
                }
                for (i = 0; i < 4; i++)
                {
                    if ((iL & (0x1 << i)) != 0)
                        length += 2;
                }
            }
            return (ushort)(length * NumberOfActiveFeeders);
        }

        /// <summary>
        /// iTHD channels are counted per feeder before the multiply and uTHD channels once after
        /// it; both take 2 bytes per channel and triple with their own MMinMax.
        /// </summary>
        public ushort getTHDLength()
        {
            byte i;
            ushort length = 0;
            for (i = 0; i < 4; i++)
            {
                if ((iTHD & (0x1 << i)) != 0)
                    length += 2;
            }
            if ((iTHD & MMinMax) != 0) //pokud jsou tam max a min
            {
                for (i = 0; i < 4; i++)
                {
                    if ((iTHD & (0x1 << i)) != 0)
                        length += 2;
                }
                for (i = 0; i < 4; i++)
                {
                    if ((iTHD & (0x1 << i)) != 0)
                        length += 2;
                }
            }
            length *= NumberOfActiveFeeders;//pro kazdou cast

            for (i = 0; i < 4; i++)
            {
                if ((uTHD & (0x1 << i)) != 0)
                    length += 2;
            }
            if ((uTHD & MMinMax) != 0) //pokud jsou tam max a min
            {
                for (i = 0; i < 4; i++)
                {
                    if ((uTHD & (0x1 << i)) != 0)
                        length += 2;
                }
                for (i = 0; i < 4; i++)
                {
                    if ((uTHD & (0x1 << i)) != 0)
                        length += 2;
                }
            }
            return length;
        }

        /// <summary>
        /// Bytes for pwr, pwrfh, var and varfh, each channel 4 bytes plus 4 more with
        /// MImportExport, then VA and D at 4 bytes without the import/export term; every group
        /// triples with its own MMinMax and the whole sum is multiplied by the feeder count.
        /// </summary>
        public ushort getPowersLength()
        {

            byte i;
            ushort length = 0;
            //pwr
            for (i = 0; i < 4; i++)
            {
                // Example: pwr 0x31 (channel 0, MMinMax, MImportExport) gives 8 bytes, tripled to
                // 24; alone with two feeders the method returns 48.
                if ((pwr & (0x1 << i)) != 0)
                {
                    length += 4;
                    if ((pwr & MImportExport) != 0) length += 4;
                }
            }
            if ((pwr & MMinMax) != 0) //pokud jsou tam max a min
            {
                for (i = 0; i < 4; i++)
                {
                    if ((pwr & (0x1 << i)) != 0)
                    {
                        length += 4;
                        if ((pwr & MImportExport) != 0) length += 4;
                    }
                }
                for (i = 0; i < 4; i++)
                {
                    if ((pwr & (0x1 << i)) != 0)
                    {
                        length += 4;
                        if ((pwr & MImportExport) != 0) length += 4;
                    }
                }
            }
            //pwrfh
            for (i = 0; i < 4; i++)
            {
                if ((pwrfh & (0x1 << i)) != 0)
                {
                    length += 4;
                    if ((pwrfh & MImportExport) != 0) length += 4;
                }
            }
            if ((pwrfh & MMinMax) != 0)
            {
                for (i = 0; i < 4; i++)
                {
                    if ((pwrfh & (0x1 << i)) != 0)
                    {
                        length += 4;
                        if ((pwrfh & MImportExport) != 0) length += 4;
                    }
                }
                for (i = 0; i < 4; i++)
                {
                    if ((pwrfh & (0x1 << i)) != 0)
                    {
                        length += 4;
                        if ((pwrfh & MImportExport) != 0) length += 4;
                    }
                }
            }
            //var
            for (i = 0; i < 4; i++)
            {
                if ((var & (0x1 << i)) != 0)
                {
                    length += 4;
                    if ((var & MImportExport) != 0) length += 4;
                }
            }
            if ((var & MMinMax) != 0)
            {
                for (i = 0; i < 4; i++)
                {
                    if ((var & (0x1 << i)) != 0)
                    {
                        length += 4;
                        if ((var & MImportExport) != 0) length += 4;
                    }
                }
                for (i = 0; i < 4; i++)
                {
                    if ((var & (0x1 << i)) != 0)
                    {
                        length += 4;
                        if ((var & MImportExport) != 0) length += 4;
                    }
                }
            }
            //varfh
            for (i = 0; i < 4; i++)
            {
                if ((varfh & (0x1 << i)) != 0)
                {
                    length += 4;
                    if ((varfh & MImportExport) != 0) length += 4;
                }
            }
            if ((varfh & MMinMax) != 0)
            {
                for (i = 0; i < 4; i++)
                {
                    if ((varfh & (0x1 << i)) != 0)
                    {
                        length += 4;
                        if ((varfh & MImportExport) != 0) length += 4;
                    }
                }
                for (i = 0; i < 4; i++)
                {
                    if ((varfh & (0x1 << i)) != 0)
                    {
                        length += 4;
                        if ((varfh & MImportExport) != 0) length += 4;
                    }
                }
            }
            //VA
            for (i = 0; i < 4; i++)
            {
                if ((VA & (0x1 << i)) != 0)
                {
                    length += 4;
                }
            }
            if ((VA & MMinMax) != 0)
            {
                for (i = 0; i < 4; i++)
                {
                    if ((VA & (0x1 << i)) != 0)
                    {
                        length += 4;
                    }
                }
                for (i = 0; i < 4; i++)
                {
                    if ((VA & (0x1 << i)) != 0)
                    {
                        length += 4;
                    }
                }
            }
            //D
            for (i = 0; i < 4; i++)
            {
                if ((D & (0x1 << i)) != 0)
                {
                    length += 4;
                }
            }
            if ((D & MMinMax) != 0)
            {
                for (i = 0; i < 4; i++)
                {
                    if ((D & (0x1 << i)) != 0)
                    {
                        length += 4;
                    }
                }
                for (i = 0; i < 4; i++)
                {
                    if ((D & (0x1 << i)) != 0)
                    {
                        length += 4;
                    }
                }
            }

            return (ushort)(length * NumberOfActiveFeeders);
        }

        /// <summary>
        /// Bytes selected by FreqAnal: 6 for MFreqAvg plus 4 for MFreqMinMax, 2 for MAnalogAvg plus
        /// 4 for MAnalogMinMax. ValuesDefault's 0x0F gives 16; the isSMC value 0x0C gives 6.
        /// </summary>
        public ushort getfLength()
        {
            ushort length = 0;
            if ((FreqAnal & 1) != 0)
            {
                length += 6;
                if ((FreqAnal & 2) != 0)
                    length += 4;
            }
            if ((FreqAnal & 4) != 0)
            {
                length += 2;
                if ((FreqAnal & 8) != 0)
                    length += 4;
            }

            return length;
        }

        /// <summary>
        /// Unbalance adds 16 bytes plus 16 per feeder; each set Pst bit (0 to 2) and Plt bit (4 to
        /// 6) of flicker adds 2. Example: unbalance set, one feeder, flicker 0x11 gives 32 + 2 + 2
        /// = 36.
        /// </summary>
        public ushort getFlicker_and_UnbalanceLength()
        {
            byte i;
            ushort length = 0;

            // Testing bit 0 is enough because the unbalance getter returns 0xff for any non-zero
            // stored value.
            if ((unbalance & 1) != 0)
                length += (ushort)(16 + 16 * NumberOfActiveFeeders);
            for (i = 0; i < 3; i++)
            {
                if ((flicker & (0x1 << i)) != 0)
                    length += 2;
            }

            for (i = 0; i < 3; i++)
            {
                if ((flicker & (0x10 << i)) != 0)
                    length += 2;
            }

            return length;
        }
        /// <summary>
        /// Bytes added by Function1: 12 for bit 0, 4 each for bits 1 and 2, and for bit 3 a size
        /// taken from the low nibbles of uLN and iL; not multiplied by feeders.
        /// </summary>
        public ushort getFunctionLen()
        {
            ushort length = 0;

            if ((Function1 & 1) == 1)
                length += 12;
            if ((Function1 & 2) == 2)
                length += 4;
            if ((Function1 & 4) == 4)
                length += 4;
            if ((Function1 & 8) == 8)
            {
                ushort dl;
                // dl is the QUADETORConvert.NumberOfOnes entry for the low four channel bits,
                // tripled when bit 4 (MMinMax) is set, then 4 bytes each; iL is read the same way
                // with its feeder bits masked off.
                dl = QUADETORConvert.NumberOfOnes[uLN & 0xf];
                if ((uLN & 16) == 16)
                    dl *= 3;
                length += (ushort)(dl * 4);
                dl = QUADETORConvert.NumberOfOnes[(int)iL & 0xf];
                if ((iL & 16) == 16)
                    dl *= 3;
                length += (ushort)(dl * 4);
            }
            return length;
        }
        #endregion

        #region Items
        /// <summary>
        /// The feeder count is kept in bits 8 to 15 of iL, so it travels inside the serialized iL
        /// word. Assigning clears those bits and writes the new value there; values up to 255 fit
        /// in them.
        /// </summary>
        [NonPersistent]
        public ushort NumberOfActiveFeeders
        {
            get
            {
                ushort act = (ushort)((iL & 0xff00) >> 8);
                // A stored zero reads as one, so the length methods never multiply by zero and
                // configurations that never set the count, such as the phase presets, act as
                // single-feeder.
                if (act == 0) act = 1;
                return act;
            }
            set
            {
                iL &= 0xffff00ff;
                iL |= (uint)value << 8;
            }
        }
        /// <summary>
        /// Maska odpovidajici poctu bodu v jedne casti
        /// </summary>
        public uint pocetCastiMask
        {
            // Mask with the low NumberOfActiveFeeders bits set: one feeder gives 0xffff - 0xfffe =
            // 1, three give 0xffff - 0xfff8 = 7; from 16 feeders on the shifted part truncates to
            // 0 and the mask is 0xffff.
            get
            {
                return (ushort)(0xffff - (ushort)(0xffff << NumberOfActiveFeeders));
            }
        }
        /// <summary>
        /// Setting true overwrites the configuration with a fixed layout: analog average and
        /// min-max, channel 0 plus MMinMax in iL and uLL, every other register cleared; iL = 0x11
        /// also clears the feeder bits, so the count reads as 1. Setting false changes only the
        /// flag, and getArchiveLength returns a fixed 19 while it is true.
        /// </summary>
        [NonPersistent]
        public bool isSMC
        {
            get { return _isSMC; }
            set
            {
                _isSMC = value;
                if (value)
                {
                    FreqAnal = MAnalogAvg | MAnalogMinMax;
                    iL = 0x11;
                    uLL = 0x11;
                    uLN = 0;
                    D = 0;
                    flicker = 0;
                    harm = 0;
                    harm_degree = 0;
                    interharm = 0;
                    iTHD = 0;
                    pwr = 0;
                    pwrfh = 0;
                    unbalance = 0;
                    uTHD = 0;
                    VA = 0;
                    var = 0;
                    varfh = 0;
                }
            }
        }
        bool _isSMC;
        /// <summary>
        /// Setting true clears flicker and the harmonic registers, whose sizes getArchiveLength
        /// also leaves out in this mode; false only changes the flag.
        /// </summary>
        [NonPersistent]
        public bool isSMC2
        {
            get { return _isSMC2; }
            set
            {
                _isSMC2 = value;
                if (value)
                {
                    flicker = 0;
                    harm = 0;
                    harm_degree = 0;
                    interharm = 0;
                }
            }
        }

        bool _isSMC2;

        /// <summary>
        /// isSMC is checked first and wins over isSMC2. The isSMC2 case uses base 11 and leaves out
        /// the harmonic and Function1 sizes; the normal case uses base 17 and adds every group.
        /// </summary>
        public ushort getArchiveLength()
        {
            if (isSMC)
                return 19;
            if (isSMC2)
                return (ushort)(11 + getULength() + getILength() + getTHDLength() + getPowersLength() +
                        getfLength() + getFlicker_and_UnbalanceLength());
            else
                return (ushort)(17 + getULength() + getILength() + getTHDLength() + getPowersLength() +
                      getfLength() + getHarmLength() + getFlicker_and_UnbalanceLength() + getFunctionLen());
        }
        int _RecInterval;
        public int RecInterval
        {
            get { return _RecInterval; }
            set { SetPropertyValue<int>("RecInterval", ref _RecInterval, value); }
        }
        byte _uLN;
        public byte uLN
        {
            get { return _uLN; }
            set { SetPropertyValue<byte>("uLN", ref _uLN, value); }
        }
        byte _uLL;
        public byte uLL
        {
            get { return _uLL; }
            set { SetPropertyValue<byte>("uLL", ref _uLL, value); }
        }
        /// <summary>
        /// Channel bits in the low byte (bits 0 to 3, MMinMax in bit 4) and the feeder count in
        /// bits 8 to 15; read and written whole as a 32-bit big-endian value.
        /// </summary>
        uint _iL;
        public uint iL
        {
            get { return _iL; }
            set { SetPropertyValue<uint>("iL", ref _iL, value); }
        }
        byte _uTHD;
        public byte uTHD
        {
            get { return _uTHD; }
            set { SetPropertyValue<byte>("uTHD", ref _uTHD, value); }
        }
        byte _iTHD;
        public byte iTHD
        {
            get { return _iTHD; }
            set { SetPropertyValue<byte>("iTHD", ref _iTHD, value); }
        }
        byte _pwr;
        public byte pwr
        {
            get { return _pwr; }
            set { SetPropertyValue<byte>("pwr", ref _pwr, value); }
        }
        byte _pwrfh;
        public byte pwrfh
        {
            get { return _pwrfh; }
            set { SetPropertyValue<byte>("pwrfh", ref _pwrfh, value); }
        }
        byte _var;
        public byte var
        {
            get { return _var; }
            set { SetPropertyValue<byte>("var", ref _var, value); }
        }
        byte _varfh;
        public byte varfh
        {
            get { return _varfh; }
            set { SetPropertyValue<byte>("varfh", ref _varfh, value); }
        }
        byte _VA;
        public byte VA
        {
            get { return _VA; }
            set { SetPropertyValue<byte>("VA", ref _VA, value); }
        }
        byte _D;
        public byte D
        {
            get { return _D; }
            set { SetPropertyValue<byte>("D", ref _D, value); }
        }
        byte _FreqAnal;
        public byte FreqAnal
        {
            get { return _FreqAnal; }
            set { SetPropertyValue<byte>("FreqAnal", ref _FreqAnal, value); }
        }
        byte _harm;
        public byte harm
        {
            get { return _harm; }
            set { SetPropertyValue<byte>("harm", ref _harm, value); }
        }
        byte _interharm;
        public byte interharm
        {
            get { return _interharm; }
            set { SetPropertyValue<byte>("interharm", ref _interharm, value); }
        }
        byte _harm_degree;
        public byte harm_degree
        {
            get { return _harm_degree; }
            set { SetPropertyValue<byte>("harm_degree", ref _harm_degree, value); }
        }
        byte _flicker;
        public byte flicker
        {
            get { return _flicker; }
            set { SetPropertyValue<byte>("flicker", ref _flicker, value); }
        }
        /// <summary>
        /// Any non-zero stored value reads as 0xff, so serialization and the merges only ever see 0
        /// or 0xff, while the raw value is what is stored.
        /// </summary>
        byte _unbalance;
        public byte unbalance
        {
            get
            {
                if (_unbalance > 0)
                    return 0xff;
                else
                    return 0;
            }
            set { SetPropertyValue<byte>("unbalance", ref _unbalance, value); }
        }
        byte _RecordMode;
        public byte RecordMode
        {
            get { return _RecordMode; }
            set { SetPropertyValue<byte>("RecordMode", ref _RecordMode, value); }
        }
        DateTime _MainStartRecTime;
        public DateTime MainStartRecTime
        {
            get { return _MainStartRecTime; }
            set
            {
                // The value is normalised through QUADETORTime before it is stored, so reading it
                // back may not return exactly what was assigned.
                DateTime vysl = QUADETORTime.QuadetorDateTimeToSqlTime(value);
                SetPropertyValue<DateTime>("MainStartRecTime", ref _MainStartRecTime, vysl);
            }
        }
        /// <summary>
        /// Copies of uLN and the low byte of iL taken when Function1 is assigned with bit 3 set;
        /// they do not follow later changes to those registers.
        /// </summary>
        byte _uS;
        public byte uS { get { return _uS; } }
        byte _iS;
        public byte iS { get { return _iS; } }

        /// <summary>
        /// Skips SetPropertyValue and takes uS and iS from the current uLN and iL, so those must be
        /// set first, as fromByteArray does by reading them earlier.
        /// </summary>
        byte _Function1;
        public byte Function1
        {
            get { return _Function1; }
            set
            {
                _Function1 = value;
                if ((_Function1 & 8) == 8)
                {
                    _uS = uLN;
                    _iS = (byte)iL;
                }
                else
                {
                    _uS = 0;
                    _iS = 0;
                }
            }
        }
        /// <summary>
        /// Only read and written in the 35-byte form.
        /// </summary>
        public byte Function2 { get; set; }

        /// <summary>
        /// Set to 0 or 1 by fromByteArray from the buffer size; toByteArray adds the two function
        /// bytes when it is 1.
        /// </summary>
        int _MessageVerzion;
        public int MessageVerzion { get { return _MessageVerzion; } set { _MessageVerzion = value; } }
        #endregion
        #region Serialization
        public override void fromByteArray(ByteArray structure)
        {
            // Serializace smp_arch_config_m
            if (structure == null)
                throw new InvalidStructureException("SmpArcConfig", structure);


            // The version comes from the size alone: 33 bytes is version 0, 35 is version 1, and
            // anything else throws before any field is touched.
            _MessageVerzion = -1;
            if (structure.bytes.Length == 33) _MessageVerzion = 0;
            if (structure.bytes.Length == 35) _MessageVerzion = 1;

            if (_MessageVerzion == -1)
                throw new InvalidStructureException("SmpArcConfig", structure);


            // Reading starts at offset 0 wherever the buffer's counter was left.
            structure.counter = 0;

            // Field order and widths: 4-byte interval, two single bytes, 4-byte iL, fifteen single
            // bytes, 8-byte start time, together 33 bytes.
            RecInterval = structure.read_s32_BE();
            uLN = structure.read_u8();
            uLL = structure.read_u8();
            iL = structure.read_u32_BE();
            uTHD = structure.read_u8();
            iTHD = structure.read_u8();
            pwr = structure.read_u8();
            pwrfh = structure.read_u8();
            var = structure.read_u8();
            varfh = structure.read_u8();
            VA = structure.read_u8();
            D = structure.read_u8();
            FreqAnal = structure.read_u8();
            harm = structure.read_u8();
            interharm = structure.read_u8();
            harm_degree = structure.read_u8();
            flicker = structure.read_u8();
            unbalance = structure.read_u8();
            RecordMode = structure.read_u8();
            // An all-ones 64-bit value marks "no start time" and maps to QuadetorInvalidTime; any
            // other value is milliseconds converted by QUADETORTime.
            ulong us = structure.read_u64_BE();
            if (us == 0xffffffffffffffff)
                MainStartRecTime = QUADETORTime.QuadetorInvalidTime;
            else
                MainStartRecTime = QUADETORTime.milisecondsToTime(us);
            // The version-1 tail; Function1 is read after uLN and iL, so its setter takes the
            // received values.
            if (_MessageVerzion >= 1)
            {
                Function1 = structure.read_u8();
                Function2 = structure.read_u8();
            }
        }


        /// <summary>
        /// Writes the fields in the order fromByteArray reads them, into a buffer of 33 bytes, or
        /// 35 when MessageVerzion is 1.
        /// </summary>
        public override ByteArray toByteArray()
        {
            int size = GetLength();
            if (_MessageVerzion == 1)
                size += 2;
            ByteArray structure = new ByteArray(size);


            structure.counter = 0;
            structure.append_s32_BE(RecInterval);
            structure.append_u8(uLN);
            structure.append_u8(uLL);
            structure.append_u32_BE(iL);
            structure.append_u8(uTHD);
            structure.append_u8(iTHD);
            structure.append_u8(pwr);
            structure.append_u8(pwrfh);
            structure.append_u8(var);
            structure.append_u8(varfh);
            structure.append_u8(VA);
            structure.append_u8(D);
            structure.append_u8(FreqAnal);
            structure.append_u8(harm);
            structure.append_u8(interharm);
            structure.append_u8(harm_degree);
            structure.append_u8(flicker);
            structure.append_u8(unbalance);
            structure.append_u8(RecordMode);

            // Any time at or before QuadetorInvalidTime is written as the all-ones marker that
            // fromByteArray turns back into QuadetorInvalidTime.
            if (MainStartRecTime <= QUADETORTime.QuadetorInvalidTime)
                structure.append_u64(0xffffffffffffffff);
            else
                structure.append_u64_BE(QUADETORTime.timeToMiliseconds(MainStartRecTime));
            // Appended for version 1 and above, matching the two bytes fromByteArray reads from a
            // 35-byte buffer.
            if (_MessageVerzion >= 1)
            {
                structure.append_u8(Function1);
                structure.append_u8(Function2);
            }
            return structure;
        }
        #endregion
        /// <summary>
        /// A new unbound configuration on each call: record mode 1, interval 60, one feeder (iL
        /// 0x100), unbalance on and all four FreqAnal bits (0x0F), every other register zero.
        /// </summary>
        public static SmpArcConfig ValuesDefault
        {
            get
            {
                return new SmpArcConfig()
                {
                    RecordMode = 1,
                    RecInterval = 60,
                    NumberOfActiveFeeders = 1,
                    unbalance = MUnbalance
                    ,
                    FreqAnal = MFreqAvg | MAnalogAvg
                    | MFreqMinMax | MAnalogMinMax
                };
            }
        }

        /// <summary>
        /// Selects only bit 0 (MPhase1) in every channel register, with harm_degree 0xF1: both
        /// flags and 49 in the low six bits. In harm and interharm bit 0 is MharmU1, in flicker
        /// MFlickerPst1; the feeder bits stay 0 and read as 1.
        /// </summary>
        public static SmpArcConfig ValuesL1
        {
            get
            {
                return new SmpArcConfig() { harm_degree = (byte)(0x30 | 0xc0 | 0x01),
                  iL = MPhase1, uLL = MPhase1, uLN = MPhase1, interharm = MPhase1, harm = MPhase1, varfh = MPhase1, @var = MPhase1, pwrfh = MPhase1, pwr = MPhase1, VA = MPhase1, D = MPhase1, iTHD = MPhase1, uTHD = MPhase1, flicker = MPhase1 };
            }
        }

        /// <summary>
        /// Same as ValuesL1 with bit 1 (MPhase2) in every channel register.
        /// </summary>
        public static SmpArcConfig ValuesL2
        {
            get
            {

                return new SmpArcConfig() { harm_degree = (byte)(0x30 | 0xc0 | 0x01),
                  iL = MPhase2, uLL = MPhase2, uLN = MPhase2, interharm = MPhase2, harm = MPhase2, varfh = MPhase2, @var = MPhase2, pwrfh = MPhase2, pwr = MPhase2, VA = MPhase2, D = MPhase2, iTHD = MPhase2, uTHD = MPhase2, flicker = MPhase2 };
            }
        }

        /// <summary>
        /// Same as ValuesL1 with bit 2 (MPhase3) in every channel register.
        /// </summary>
        public static SmpArcConfig ValuesL3
        {
            get
            {
                return new SmpArcConfig() { harm_degree = (byte)(0x30 | 0xc0 | 0x01),
                  iL = MPhase3, uLL = MPhase3, uLN = MPhase3, interharm = MPhase3, harm = MPhase3, varfh = MPhase3, @var = MPhase3, pwrfh = MPhase3, pwr = MPhase3, VA = MPhase3, D = MPhase3, iTHD = MPhase3, uTHD = MPhase3, flicker = MPhase3 };
            }
        }
        /// <summary>
        /// Same as ValuesL1 with bit 3 (MPhaseN); in harm this is MharmUN, and flicker bit 3 is not
        /// counted by getFlicker_and_UnbalanceLength.
        /// </summary>
        public static SmpArcConfig ValuesLN
        {
            get
            {
                return new SmpArcConfig() { harm_degree = (byte)(0x30 | 0xc0 | 0x01),
                  iL = MPhaseN, uLL = MPhaseN, uLN = MPhaseN, interharm = MPhaseN, harm = MPhaseN, varfh = MPhaseN, @var = MPhaseN, pwrfh = MPhaseN, pwr = MPhaseN, VA = MPhaseN, D = MPhaseN, iTHD = MPhaseN, uTHD = MPhaseN, flicker = MPhaseN };
            }
        }
        /// <summary>
        /// Sets bit 4 (MMinMax) everywhere; with no channel bits it adds nothing to the uLN, iL or
        /// power sizes, while in harm and interharm the same bit is MharmI1 and in flicker
        /// MFlickerPlt1, so those sizes do grow.
        /// </summary>
        public static SmpArcConfig ValuesMaxMin
        {
            get
            {
                return new SmpArcConfig() { harm_degree = (byte)(0x30 | 0xc0 | 0x01),
                  iL = MMinMax, uLL = MMinMax, uLN = MMinMax, interharm = MMinMax, harm = MMinMax, varfh = MMinMax, @var = MMinMax, pwrfh = MMinMax, pwr = MMinMax, VA = MMinMax, D = MMinMax, iTHD = MMinMax, uTHD = MMinMax, flicker = MMinMax };
            }
        }
        /// <summary>
        /// Sets bit 5 (MImportExport) everywhere; it adds size only in harm and interharm, where it
        /// is MharmI2, and in flicker, where it is MFlickerPlt2, because the power registers need a
        /// channel bit for it to count.
        /// </summary>
        public static SmpArcConfig ValuesExportImport
        {
            get
            {
                return new SmpArcConfig() { harm_degree = (byte)(0x30 | 0xc0 | 0x01),
                  iL = MImportExport, uLL = MImportExport, uLN = MImportExport, interharm = MImportExport, harm = MImportExport, varfh = MImportExport, @var = MImportExport, pwrfh = MImportExport, pwr = MImportExport, VA = MImportExport, D = MImportExport, iTHD = MImportExport, uTHD = MImportExport, flicker = MImportExport };
            }
        }
    }
}
