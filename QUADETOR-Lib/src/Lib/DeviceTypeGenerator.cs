/*
 * Builds device identification objects from a property type plus a set of device-type enum flags,
 * and looks up catalogue codes by display name. Both GetName overloads go through
 * GetCIdentificationI, which sorts each flag into one of seven accumulators by its top four bits.
 * It narrows them to 16 bits, stores them on the CIdentificationI, and then calls
 * CreatePropsTypes; the name string comes from GetDeviceTypeString afterwards. GetQUADETORName
 * searches a fixed list of (XLS, Name) pairs by name, with optional looser matching. The generator
 * is nested in CIdentificationI, so it writes that class's private fields directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QUADETOR.Lib
{
    public partial class CIdentificationI
    {
        public partial class DeviceTypeGenerator
        {
            /// <summary>
            /// Builds a new identification from the explicit main device type plus any extra flags,
            /// then renders it with GetDeviceTypeString(false).
            /// </summary>
            public static string GetName(EPropsType PropsType, EDeviceType DeviceType, params EDeviceType[] dts)
            {
                var x = GetCIdentificationI(PropsType, DeviceType, dts);
                return x.GetDeviceTypeString(false);
            }
            /// <summary>
            /// Treats the first flag as the main device type and the rest as extra flags; dts must
            /// hold at least one value, or dts[0] throws IndexOutOfRangeException.
            /// </summary>
            public static string GetName(EPropsType PropsType, params EDeviceType[] dts)
            {                
                // Drops the element already passed as the main device type, so it is not OR-ed in
                // a second time as an extra flag.
                EDeviceType[] otherValues = dts.Skip(1).ToArray();
                var x = GetCIdentificationI(PropsType, dts[0], otherValues);
                return x.GetDeviceTypeString(false);
            }

            /// <summary>
            /// Convenience overload that fills a freshly constructed CIdentificationI.
            /// </summary>
            public static CIdentificationI GetCIdentificationI(EPropsType PropsType, EDeviceType DeviceType, params EDeviceType[] dts)
            {
                return GetCIdentificationI(new CIdentificationI(),PropsType, DeviceType, dts);
            }
            /// <summary>
            /// Fills the given instance in place and returns that same reference. Every call
            /// overwrites selected, _propsType and all seven device-type fields, so values from an
            /// earlier call on the same instance do not carry over.
            /// </summary>
            public static CIdentificationI GetCIdentificationI(CIdentificationI ci, EPropsType PropsType, EDeviceType DeviceType, params EDeviceType[] dts)
            {
                // Keeps the raw, unnarrowed inputs alongside the packed fields.
                ci.selected = new Selected() { PropsType = PropsType, DeviceType = DeviceType, dts = dts };
                ci._propsType = PropsType;

                // The main DeviceType is never classified by its top bits: whatever its high
                // nibble, it seeds the main accumulator only.
                uint v1 = (uint)DeviceType;
                uint v2 = 0, v3 = 0, v4 = 0, v5 = 0, v6 = 0, v7 = 0;
                uint v = 0;

                // Each extra flag lands in exactly one accumulator, because the seven nibble tests
                // are mutually exclusive. A nibble of 0x0 to 0x9 goes to the main type, 0xF to 0xA
                // go to sub types 1 to 6 in that order. Duplicate flags are harmless, since OR-ing
                // a value twice changes nothing. An empty dts leaves all six sub types at zero.
                foreach (EDeviceType et in dts)
                {
                    v = (uint)et;
                    // Worked example: 0x90000005 masks to 0x90000000, which is below 0xA0000000,
                    // so it is OR-ed into v1 together with its tag bits.
                    if ((v & 0xF0000000) < 0xA0000000)
                        v1 |= (v);
                    // Example: 0xF0000012 masks to 0xF0000000, so it feeds v2 and later
                    // _SubDeviceType1.
                    if ((v & 0xF0000000) == 0xF0000000)
                        v2 |= (v);
                    if ((v & 0xF0000000) == 0xE0000000)
                        v3 |= (v);
                    if ((v & 0xF0000000) == 0xD0000000)
                        v4 |= (v);
                    if ((v & 0xF0000000) == 0xC0000000)
                        v5 |= (v);
                    if ((v & 0xF0000000) == 0xB0000000)
                        v6 |= (v);
                    if ((v & 0xF0000000) == 0xA0000000)
                        v7 |= (v);
                }

                // The casts to ushort keep only the low 16 bits, which strips the nibble tag. For
                // example, v2 = 0xF0000012 becomes 0x0012. Any flag bits sitting in bits 16 to 27
                // are also lost, so each group's distinguishing bits must lie in the low 16.
                ci._deviceType = (ushort)v1;
                ci._SubDeviceType1 = (ushort)v2;
                ci._SubDeviceType2 = (ushort)v3;
                ci._SubDeviceType3 = (ushort)v4;
                ci._SubDeviceType4 = (ushort)v5;
                ci._SubDeviceType5 = (ushort)v6;
                ci._SubDeviceType6 = (ushort)v7;

                // Must run after all seven fields are assigned, because it receives the narrowed
                // values rather than the raw flags.
                ci.CreatePropsTypes((ushort)ci._propsType, ci._deviceType, ci._SubDeviceType1, ci._SubDeviceType2,
                    ci._SubDeviceType3, ci._SubDeviceType4, ci._SubDeviceType5, ci._SubDeviceType6);

                // Returns the same object that was passed in, now populated.
                return ci;
            }

            /// <summary>
            /// Returns the (XLS, Name) pairs whose Name matches name. With Precise true, only exact
            /// matches are returned, in table order. With Precise false, an empty exact result
            /// falls back to a substring search, then to a search with an "SP" suffix stripped off,
            /// and those results are sorted by name length.
            /// </summary>
            public static List<(string XLS, string Name)> GetQUADETORName(string name, bool Precise = true)
            {
                // The table is rebuilt on every call. A Name can occur more than once (for example
                // "UMD 97CBM CNN" and "UMD 98LB"), and an XLS code can map to several names, so
                // even an exact lookup may return several pairs.
                List<(string XLS, string Name)> nameConversion = new List<(string XLS, string Name)>
                {
                    ("SMK EFEN 133 S 230 X/333mV N N G2 SP14", "UMD 92S 12V 333mV SP14"),
                    ("SMK EFEN 133 S 230 X/5A N N G2 SP14", "UMD 92S 12V 5A SP14"),
                    ("SMK EFEN 133 S 230 X/333mV N N G2 SP17", "UMD 92S 12V 333mV SP17"),
                    ("SMK EFEN 133 S 230 X/5A N N G2 SP17", "UMD 92S 12V 5A SP17"),
                    ("SMK 133 U 230 X/5A N N", "UMD 94"),
                    ("SMK 133 U 230 X/5A I 4", "UMD 94S"),
                    ("SML 33 U 230 X/5A N", "UMD 95"),
                    ("SML 133 U 230 X/5A N N", "UMD 96L"),
                    ("SML 133 U 230 X/5A II N", "UMD 96"),
                    ("SML 133 U 230 X/5A II 4", "UMD 96S"),
                    ("SML 133 U 230 X/5A II E", "UMD 96EL"),
                    ("SML 133 U 230 X/5A RR E", "UMD 96EL RR"),
                    ("SML 133 U 400 X/5A II N", "UMD 96 690"),
                    ("SML 133 U 400 X/5A II 4", "UMD 96S 690"),
                    ("SML 133 U 400 X/5A II E", "UMD 96EL 690"),
                    ("SML 133 U 400 X/5A II M", "UMD 96M 690"),
                    ("SML 133 U 230 X/5A II E", "EM-71EL"),
                    ("SML 133 S 230 X/5A II E", "UMD 96EL 12V"),
                    ("SML 133 L 230 X/5A II N", "UMD 96 24V"),
                    ("SML 133 L 400 X/5A II N", "UMD 96 24V 690"),
                    ("SML 133 L 230 X/5A II 4", "UMD 96S 24V"),
                    ("SML 133 L 400 X/5A II 4", "UMD 96S 24V 690"),
                    ("SML 133 L 400 X/5A II E", "UMD 96EL 24V 690"),
                    ("SML 133 L 230 X/5A II E", "UMD 96EL 24V"),
                    ("SML 133 L 230 X/5A II M", "UMD 96M 24V"),
                    ("SML 133 L 400 X/5A II M", "UMD 96M 24V 690"),
                    ("SML 133 U 230 X/333mV II N", "UMD 96 333mV"),
                    ("SML 133 L 230 X/333mV II E", "UMD 96EL 24V 333mV"),
                    ("SML 133 U 230 X/333mV II E", "UMD 96EL 333mV"),
                    ("SML 133 U 400 X/333mV II E", "UMD 96EL 690 333mV"),
                    ("SML 133 L 400 X/333mV II E", "UMD 96EL 24V 690 333mV"),
                    ("SML 133 L 230 X/333mV II 4", "UMD 96S 24V 333mV"),
                    ("SML 133 U 230 X/333mV II 4", "UMD 96S 333mV"),
                    ("SML 133 U 230 X/5A II M", "UMD 96M"),
                    ("SML 133 U 230 X/333mV II M", "UMD 96M 333mV"),
                    ("SML 133 U 230 X/5A II M", "PowerCount96"),
                    ("SML 133 U 230 X/5A II E", "PowerCount96 EL"),
                    ("SML 133 U 230 X/5A II 4", "PowerCount96 S"),
                    ("SMY 133 U 230 X/5A II 4", "UMD 97CBM"),
                    ("SMY-CA M 400 X/333mV N E N G3", "MMD 97"),
                    ("SMY-CA PRO SM 400 X/333mV AA LBE N G3", "MMD 98RCM"),
                    ("SMY 133 UC 230 X/5A N 4 SD G3", "UMD 97CBM CNSD"),
                    ("SMY 133 UC 230 X/5A N 4 N G3", "UMD 97CBM CNN"),
                    ("SMY 133 UC 400 X/5A N 4 N G3", "UMD 97CBM CNN"),
                    ("SMY 133 UC 400 X/333mV N 4 N G3", "UMD 97CBM CNN 333mV"),
                    ("SMY 133 UC 230 X/5A N 4 SD G3 SP17", "UMD 97CBM CNSD SP17"),
                    ("SMY 133 U 400 X/5A II 4", "UMD 97CBM 690"),
                    ("SMY 133 L 400 X/5A II 4", "UMD 97CBM 24V 690"),
                    ("SMY 133 U 230 X/5A II E", "UMD 97EL"),
                    ("SMY 133 U 400 X/5A II E", "UMD 97EL 690"),
                    ("SMY 133 L 400 X/5A II E", "UMD 97EL 24V 690"),
                    ("SMY 133 U 230 X/5A V E4", "UMD 97E"),
                    ("SMY 133 L 230 X/5A V E4", "UMD 97E 24V"),
                    ("SMY 133 U 400 X/5A V E4", "UMD 97E 690"),
                    ("SMY 133 L 400 X/5A V E4", "UMD 97E 24V 690"),
                    ("SMY 133 L 230 X/5A II E", "UMD 97EL 24V"),
                    ("SMY 133 L 230 X/5A II 4", "UMD 97CBM 24V"),
                    ("SMY 133 U 230 X/333mV II E4", "UMD 97E 333mV"),
                    ("SMY 133 U 230 X/333mV II E", "UMD 97EL 333mV"),
                    ("SMY 133 L 230 X/333mV II E", "UMD 97EL 24V 333mV"),
                    ("SMY 133 L 400 X/333mV II E", "UMD 97EL 24V 690 333mV"),
                    ("SMY 133 U 230 X/333mV II 4", "UMD 97CBM 333mV"),
                    ("SMY 133 L 230 X/333mV II 4", "UMD 97CBM 24V 333mV"),
                    ("SMY 133 U 230 X/5A RR E", "UMD 97EL RR"),
                    ("SMP 133 S 230 X/5A W E4", "UMD 97EVU"),
                    ("SMV 134 U 400 X/5A AA E4", "UMD 98RCM-EL"),
                    ("SMY 134 U 230 X/5A AA E4", "UMD 98RCM"),
                    ("SMY 134 U 230 X/5A AT E4", "UMD 98RCM-T"),
                    ("SMY 134 U 400 X/5A AA E4", "UMD 98RCM 690"),
                    ("SMY 134 U 400 X/5A AT E4", "UMD 98RCM-T 690"),
                    ("SMY 134 L 230 X/5A AA E4", "UMD 98RCM 24V"),
                    ("SMY 134 L 230 X/5A AT E4", "UMD 98RCM-T 24V"),
                    ("SMY 134 L 400 X/5A AA E4", "UMD 98RCM 24V 690"),
                    ("SMY 134 L 400 X/5A AT E4", "UMD 98RCM-T 24V 690"),
                    ("SMY 134 U 230 FLEX AT E4", "UMD 98RCM-T Flex"),
                    ("SMY 134 S 230 FLEX N LB4", "UMD 98Flex LB"),
                    ("SMY 134 S 230 FLEX N LBE", "UMD 98Flex LB"),
                    ("SMY 134 S 230 X/5A AT LBE", "UMD 98LB"),
                    ("SMY 134 S 230 X/5A N LBE SP10", "UMD 98GC"),
                    ("SMY 134 S 230 X/5A N E SP10", "UMD 98GC EL 12V"),
                    ("SMY 134 S 230 FLEX N LBE SP10", "UMD 98Flex GC"),
                    ("SMY 134 U 230 X/5A DT E4", "UMD 98T"),
                    ("SMY 134 U 230 X/5A DT E4 SP9", "UMD 98T"),
                    ("SMP 134 S 400 X/5A DT E4 N G3", "UMD 98EVU"),
                    ("SMY 134 S 400 X/5A AT LBE G3", "UMD 98LB"),
                    ("SMY 134 S 400 X/5A LB4 G3", "UMD 98LB-CBM"),
                    ("SMP 134 S 400 X/5A AT LB4 G3 SP21", "UMD 98EVU LB-CBM SP21"),
                    ("SMP 134 S 400 X/5A AT LB4 G3", "UMD 98EVU LB-CBM"),
                    ("SMP 134 S 400 X/5A DT LBE G3", "UMD 98EVU LB"),
                    ("SMP 134 S 400 X/333mV DT LBE G3", "UMD 98EVU Flex LB"),
                    ("SMY 134 U 400 X/5A DT E4 G3", "UMD 98T"),
                    ("SMY 134 S 400 FLEX LB E4 G3", "UMD 98Flex LB"),
                    ("SMY 134 S 400 X/333mV AT LBE N G3", "UMD 98Flex LB"),
                    ("SMY 133 U 230 X/5A II 4 G2", "UMD 97CBM"),
                    ("SMY 133 U 400 X/5A II 4 G2", "UMD 97CBM 690"),
                    ("SMY 133 L 400 X/5A II 4 G2", "UMD 97CBM 24V 690"),
                    ("SMY 133 U 230 X/5A II E G2", "UMD 97EL"),
                    ("SMY 133 U 400 X/5A II E G2", "UMD 97EL 690"),
                    ("SMY 133 L 400 X/5A II E G2", "UMD 97EL 24V 690"),
                    ("SMY 133 U 230 X/5A V E4 G2", "UMD 97E"),
                    ("SMY 133 L 230 X/5A V E4 G2", "UMD 97E 24V"),
                    ("SMY 133 U 400 X/5A V E4 G2", "UMD 97E 690"),
                    ("SMY 133 L 400 X/5A V E4 G2", "UMD 97E 24V 690"),
                    ("SMY 133 L 230 X/5A II E G2", "UMD 97EL 24V"),
                    ("SMY 133 L 230 X/5A II 4 G2", "UMD 97CBM 24V"),
                    ("SMY 133 U 230 X/333mV II E4 G2", "UMD 97E 333mV"),
                    ("SMY 133 U 230 X/333mV II E G2", "UMD 97EL 333mV"),
                    ("SMY 133 L 230 X/333mV II E G2", "UMD 97EL 24V 333mV"),
                    ("SMY 133 L 400 X/333mV II E G2", "UMD 97EL 24V 690 333mV"),
                    ("SMY 133 U 230 X/333mV II 4 G2", "UMD 97CBM 333mV"),
                    ("SMY 133 L 230 X/333mV II 4 G2", "UMD 97CBM 24V 333mV"),
                    ("SMY 133 U 230 X/5A RR E G2", "UMD 97EL RR"),
                    ("SMC 118 U X/100mA I D E", "UMD 701"),
                    ("SMC 118 U RCM I D E", "UMD 701RCM"),
                    ("SMD 118 U 230 X/4V I D E", "UMD 701DC"),
                    ("SMD 118 L 230 X/4V I D E", "UMD 701DC 24V"),
                    ("SMM 133 M 230 X/333mV N 4", "UMD 703S"),
                    ("PA 144 U X/100mA I D N", "UMD 704"),
                    ("PA 144 L X/100mA I D N", "UMD 704 24V"),
                    ("PA 144 U X/100mA I M N", "UMD 704M"),
                    ("PA 144 U X/100mA I D E", "UMD 704EL"),
                    ("PA 144 L X/100mA I D E", "UMD 704EL 24V"),
                    ("SMC 144 U X/100mA I D E", "UMD 705"),
                    ("SMC 133 S 230 X/100mA E", "UMD 705X"),
                    ("SMC 133 S 230 X/5A E", "UMD 705X"),
                    ("SMC 133D U 230 X/5A E", "UMD 705E"),
                    ("SMC 133D U 230 X/5A U", "UMD 705CBM"),
                    ("SMC 133D L 230 X/5A E", "UMD 705E 24V"),
                    ("SMC 133D L 230 X/5A U", "UMD 705CBM 24V"),
                    ("SMC 144 U X/100mA I RCM E", "UMD 705RCM"),
                    ("SMC 134D U 400 X/5A AT EE4 G4", "UMD 705RCM-T"),
                    ("SMC 134D S 400 X/5A AT LBEE4 G4", "UMD 705LB"),
                    ("SMC 134D U 400 X/333mV AT EE4 G4", "UMD 705RCM-T Flex"),
                    ("SMC 134D S 400 X/333mV AT LBEE4 G4", "UMD 705LB Flex"),
                    ("ARTIQ 144 U X/100mA E", "UMD 706"),
                    ("ARTIQ 144 U X/100mA E", "UMD 706A"),
                    ("ARTIQ 144 U P005 E", "UMD 706A P005"),
                    ("BC 235 U X/4V E", "UMD 707DC"),
                    ("SMC 235 U RCM E", "UMD 707RCM"),
                    ("SMC 235 U X/5A E", "UMD 708"),
                    ("SMC 235D U X/5A E", "UMD 709"),
                    ("ARTIQ 235D U X/5A E", "UMD 710A"),
                    ("ARTIQ 233D S X/5A E", "UMD 710EVU"),
                    ("ARTIQ 233 S X/5A E", "UMD 710EVU"),
                    ("ARTIQ 233 S 3,25/V3 X/5A E", "UMD 710MVU"),
                    ("BC 233 S 750 X/10V E", "UMD 710SDC"),
                    ("SMZ 133 H 400 X/5A R I N ET", "UMD 807EL"),
                    ("SMZ 133 H 400 X/5A R I A E4", "UMD 807E"),
                    ("EMU 3 S 230", "MMU 3"),
                    ("EMS 3 S 400 EE G4", "MMU 4Plus"),
                    ("EMU 3 S 400 EE G4", "MMU 4"),
                    ("EMI 12 S X/333mV G3", "MMI 12Plus"),
                    ("EMI 12 S X/333mV SP10", "MMI 12GC"),
                    ("EMI 12 S X/333mV SP21", "MMI 12 333mV SP21"),
                    ("EMI 12 S X/333mV", "MMI 12 333mV"),
                    ("EMI 12 S X/100mA", "MMI 12 100mA"),
                    ("EMI 12 S RCM", "MMI 12RCM"),
                    ("EMI 12 S HALL", "MMI 12DC"),
                    ("EMI 12 S FLEX", "MMI 12Flex"),
                    ("MMB 700","BCPM 233.012 S X/5A E"),
                    ("SMZ 134 H 400 X/5A AAV E4 N G3", "UMD 911"),
                    ("SMZ 134 H 400 X/5A AAVT E4 N G3", "UMD 911"),
                    ("SMZ 134 S 400 X/5A AAV LBE4 N G3", "UMD 911LB"),
                    ("SMZ 134 S 400 X/5A AAVT LBE4 N G3", "UMD 911LB"),
                    ("SMZ 244 H 400 X/5A N E4", "UMD 913"),
                    ("SMZ 244 H 400 X/5A F E4", "UMD 913G"),
                    ("MMD 700", "SIMON S 1 W"),
                    ("NOVAR 2400 R09 N", "UMC 2409"),
                    ("NOVAR 2600 R07 NNNN", "UMC 2607"),
                    ("NOVAR 2600 R07 NNNE", "UMC 2607E"),
                    ("NOVAR 2600 R07 HLUE4", "UMC 2607ME"),
                    ("NOVAR 2600 R16 NNNN", "UMC 2616"),
                    ("NOVAR 2600 R16 NNNE", "UMC 2616E"),
                    ("NOVAR 2600 R16 HLUE4", "UMC 2616ME"),
                    ("NOVAR 2600 R18 NNNN", "UMC 2618"),
                    ("NOVAR 2700 R18 H T E4", "UMC 2718TE"),
                    ("NOVAR 2700 R24 H T E4", "UMC 2724TE"),
                    ("MIO 4410 S D R T N", "IO-M 544"),
                    ("SMY-CA M 230 X/333mV N E", "MMD 97"),
                    ("SMY-CA PRO SM 400 X/333mV AA LB E", "MMD 98RCM"),
                    ("PWR 3N 60W 24V", "CAT IV Power Compact"),
                    ("EMH 6", "DC 6"),
                    ("EMI 12 S X/333mV", "MIEZ 37100"),
                    ("SML 133 U 230 X/5A II N", "MIEZ 37000"),
                    ("SML 133 U 230 X/5A II E", "MIEZ 37001"),
                    ("SML 133 L 230 X/5A II E", "MIEZ 37002"),
                    ("SML 133 U 400 X/5A II E N G3", "MIEZ 37001"),
                    ("SML 133 L 400 X/5A II E N G3", "MIEZ 37002"),
                    ("SMY 134 S 230 X/5A AT LBE", "MIEZ 37010"),
                    ("SMY 134 S 400 X/5A AT LBE N G3", "MIEZ 37010"),
                    ("SMC 133D L 230 X/5A E", "MIEZ 37020"),
                    ("SMY 133 U 230 X/5A V E4", "DIOS02C"),
                    ("SMY 133 U 230 X/5A V E4 G2", "DIOS02C G2"),
                    ("SMY 133 U 400 X/5A V E4 N G3", "DIOS02C G3"),
                    ("SML 133 U 400 X/5A II E N G3", "UMD 96EL"),
                };

                // Result list; it is returned empty rather than null when nothing matches.
                List<(string XLS, string Name)> res = new List<(string XLS, string Name)>();

                // Exact, case-sensitive equality against Name; if name is null this simply matches
                // nothing.
                nameConversion.FindAll(x => x.Name == name).ForEach(x => res.Add(x));
                // The looser searches run only when the exact search found nothing and the caller
                // asked for imprecise matching.
                if (res.Count == 0 && !Precise)
                {
                    // Case-insensitive substring match on Name; name must not be null here,
                    // because name.ToUpper() would throw. For example, "97el" matches "UMD 97EL",
                    // "UMD 97EL 690", "UMD 97EL 24V" and other entries.
                    nameConversion.FindAll(x => x.Name.ToUpper().Contains(name.ToUpper())).ForEach(x => res.Add(x));
                    // Still nothing matched, so the search retries without a trailing "SP" suffix
                    // numbered 1 to 39.
                    if (res.Count == 0)
                    {
                        // Suffixes are tested in ascending order and the loop stops at the first
                        // hit. "…SP14" is not caught by i = 1, because "SP14" does not end with
                        // "SP1".
                        for (int i = 1; i < 40; i++)
                        {
                            if (name.EndsWith($"SP{i}"))
                            {
                                // Replace removes every occurrence of the suffix text, not only
                                // the trailing one, and Trim then drops the separating space. For
                                // example, "UMD 701 SP5" becomes "UMD 701".
                                name = name.Replace($"SP{i}", "").Trim();
                                // Repeats the case-insensitive substring search with the shortened
                                // name. For "UMD 701", it finds "UMD 701", "UMD 701RCM", "UMD
                                // 701DC" and "UMD 701DC 24V".
                                nameConversion.FindAll(x => x.Name.ToUpper().Contains(name.ToUpper())).ForEach(x => res.Add(x));
                                // Re-attaches the stripped suffix to both fields of each hit, e.g.
                                // ("SMC 118 U X/100mA I D E SP5", "UMD 701 SP5"). The tuples are
                                // value types, so each list slot has to be reassigned rather than
                                // modified in place.
                                for (int j = 0; j < res.Count; j++)
                                {
                                    res[j] = (res[j].XLS + $" SP{i}", res[j].Name + $" SP{i}");
                                }
                                // Only the first matching suffix number is tried.
                                break;
                            }
                        }
                    }                    
                    // Sorts the loose results so the shortest, and so most closely matching, Name
                    // comes first; in the example "UMD 701 SP5" leads. OrderBy is stable, so equal
                    // lengths keep table order. This sort applies only on the imprecise path.
                    res = res.OrderBy(x => x.Name.Length).ToList();
                }

                // Exact hits are returned in table order, and loose hits are returned sorted by
                // length.
                return res;
            }
        }
    }
}
