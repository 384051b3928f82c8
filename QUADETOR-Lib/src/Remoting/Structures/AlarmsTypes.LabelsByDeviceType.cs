/*
 * Turns an alarm code and a device family into a readable label and a unit. A single static method
 * switches first on the device family and then on the alarm code, and each family has its own
 * table; several families repeat the same measurement labels in separate copies. Bit codes are
 * labelled either from the text of the enum member name or from fixed cases. Measurement codes are
 * first checked against an inclusive range of enum values. A code or family that the tables do not
 * cover comes back as its member name with an empty unit, except in the one family whose default
 * marks the unit with "?".
 */
using System;
using System.Linq;
using QUADETOR.Lib;
using System.Xml.Serialization;

namespace QUADETOR.Remoting.Structures
{
  public partial class AlarmsTypes
  {
    #region Alarms type to string
    /// <summary>
    /// Get AlarmDevTypes in output string
    /// </summary>
    /// <param name="devtyp">Device Type</param>
    /// <param name="etype">AlarmType</param>
    /// <param name="unit">AlarmUnit</param>
    /// <returns>Output string</returns>
    public static string AlarmTypeToStringTest(EDeviceType devtyp, AlarmsTypes.AlarmTypes etype, ref string unit)
    {
      // The label defaults to the enum member name before any device test. A code or device family
      // with no matching entry therefore returns that name as its label.
      string value = etype.ToString();
      // The unit is cleared up front, so nothing the caller put into unit survives the call.
      // The unit comes back only through this parameter; the return value holds just the label.
      unit = "";

      // Device families are matched exactly. A device type with no case here takes no branch and
      // keeps the defaults above.
      switch (devtyp)
      {
        // Labels here are built from member names at run time, so a new member named like b16
        // would read "Output 17" with no new case. Any member whose name holds a "b" or "in" is
        // parsed, whatever group of codes it belongs to.
        case EDeviceType.DEV_REG3_PACK: //= 0x16_11_00_00
          {
            // value already holds the unchanged member name, so editing this copy leaves that
            // fallback intact when parsing fails.
            var str_types = etype.ToString();
            // Labels for this family come from the text of the enum member name, not from a table.
            // Contains is an ordinal, case-sensitive match here, and the "b" test runs first, so a
            // name holding both "b" and "in" always takes the output path. Zero-based names become
            // one-based labels: b2 gives "Output 3" and in0 gives "Input 1". The unit stays empty
            // for every code in this family.
            if (str_types.Contains("b"))
            {
              // Replace drops every "b" in the name, not only a leading one. If the remainder is
              // not a whole number, TryParse fails and value keeps the full member name set at the
              // top.
              str_types = str_types.Replace("b", "");
              // Example: b12 loses its "b", leaving "12", which parses to 12 and gives "Output
              // 13". A name such as b1b2 also becomes "12", because every "b" is removed, so two
              // different names can end up with the same label.
              int bNum = 0;
              // TryParse reads the remainder with the current culture and accepts surrounding
              // white space and a leading sign. On failure bNum is zeroed but never used, because
              // value is assigned only on success.
              if (int.TryParse(str_types, out bNum))
                value = string.Format("Output {0}", bNum + 1);
            }
            else if (str_types.Contains("in"))
            {
              // Reached only for names without any "b". The same rules apply as for outputs: every
              // "in" is removed, the rest must parse as an integer, and numbering starts at one,
              // so a name in3 would become "Input 4".
              str_types = str_types.Replace("in", "");
              // This bNum is a separate local that belongs only to the input branch. A name like
              // bin2 never reaches this branch, because its "b" sends it to the output branch.
              // Removing "b" there leaves "in2", which fails to parse, so bin2 keeps its full
              // member name as its label.
              int bNum = 0;
              // Example: in10 becomes "10" after the Replace, parses to 10 and gives "Input 11". A
              // name such as in_x leaves "_x", which fails to parse, so the member name stays as
              // the label.
              if (int.TryParse(str_types, out bNum))
                value = string.Format("Input {0}", bNum + 1);
            }
            // A code that matches neither pattern leaves this case with its member name and an
            // empty unit.
            break;
          }
        // Two range tests run in turn, bits first and measurements second. A code that fits
        // neither, such as b7 or any member declared outside uLL_0 to frekvence, leaves this case
        // with its member name and an empty unit.
        case EDeviceType.DT1_SMP:
          {
            // && binds tighter than ||, so this reads as "b0 to b3, or b15". The range part relies
            // on b0 to b3 having consecutive ascending values in AlarmTypes. b4 to b14 are not
            // labelled by this branch.
            if (etype >= AlarmTypes.b0 && etype <= AlarmTypes.b3 || etype == AlarmTypes.b15)
            {
              // There are exactly five cases, matching the five codes the test admits. As long as
              // b0 to b3 stay consecutive, every code that enters this switch finds a case.
              switch (etype)
              {
                // Example: DT1_SMP with b0 passes the bit test and returns "LED 1". The unit stays
                // empty from the start of the method, because no bit case on this family writes
                // it.
                case AlarmTypes.b0:
                  {
                    // On this family b0 and b1 are LEDs and b2 and b3 are outputs. Numbering
                    // restarts at 1 for each kind, so b2 reads "Output 1" here but "Output 3" on
                    // DEV_REG3_PACK.
                    value = "LED 1";
                    break;
                  }
                case AlarmTypes.b1:
                  {
                    value = "LED 2";
                    break;
                  }
                // Output labels in this branch are fixed strings and are not built with
                // string.Format as on DEV_REG3_PACK. So b3 can only read "Output 2" here, never
                // "Output 4".
                case AlarmTypes.b2:
                  {
                    value = "Output 1";
                    break;
                  }
                case AlarmTypes.b3:
                  {
                    value = "Output 2";
                    break;
                  }
                // b15 gets in through the equality half of the test, not the b0 to b3 range.
                // Adding another single bit would need both a new equality term above and a new
                // case here.
                case AlarmTypes.b15:
                  {
                    // b15 is the single input of this family and gets no number.
                    value = "Input";
                    break;
                  }
              }
            }
            else if (etype >= AlarmTypes.uLL_0 && etype <= AlarmTypes.frekvence)
            {
              // The test above is an inclusive range over the declared numeric order of
              // AlarmTypes, with uLL_0 as the lowest and frekvence as the highest member handled.
              // A case written below for a member declared outside those bounds is never reached.
              // Reordering the enum can pull other members into the range, and any of them without
              // a case keep their names.
              switch (etype)
              {
                // Example: DT1_SMP with uLL_0 fails the bit test, passes this range test and
                // returns "U12" with unit "V". The uLL labels carry two phase digits, while the
                // uLN labels below carry one.
                case AlarmTypes.uLL_0:
                  {
                    value = "U12";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLL_1:
                  {
                    value = "U23";
                    unit = "V";
                    break;
                  }
                // uLL_2 wraps the phase pair round to "U31", after "U12" and "U23".
                case AlarmTypes.uLL_2:
                  {
                    value = "U31";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLL_3:
                  {
                    value = "U23";
                    unit = "V";
                    break;
                  }
                // From here on the suffixes follow one pattern. _0, _1 and _2 give phases 1 to 3,
                // and _3 gives the label ending in N. Where present, _4 gives the three-phase
                // entry with a leading "3", as in "3P", "3IL" or "3cos φ".
                case AlarmTypes.uLN_0:
                  {
                    value = "U1";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLN_1:
                  {
                    value = "U2";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLN_2:
                  {
                    value = "U3";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLN_3:
                  {
                    value = "UN";
                    unit = "V";
                    break;
                  }
                // Voltage and current THD share the "%" unit. Only the letter after THD, U or I,
                // tells the two kinds apart in the label.
                case AlarmTypes.uTHD_0:
                  {
                    value = "THDU1";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.uTHD_1:
                  {
                    value = "THDU2";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.uTHD_2:
                  {
                    value = "THDU3";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.uTHD_3:
                  {
                    value = "THDUN";
                    unit = "%";
                    break;
                  }
                // Example: iTHD_2 returns "THDI3" with "%", because suffix 2 maps to phase 3 under
                // the zero-based pattern.
                case AlarmTypes.iTHD_0:
                  {
                    value = "THDI1";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.iTHD_1:
                  {
                    value = "THDI2";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.iTHD_2:
                  {
                    value = "THDI3";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.iTHD_3:
                  {
                    value = "THDIN";
                    unit = "%";
                    break;
                  }
                // Pst, Plt, PF and cos φ codes are dimensionless, so their unit is written as an
                // empty string and the caller shows the label alone.
                case AlarmTypes.pst_0:
                  {
                    value = "Pst1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.pst_1:
                  {
                    value = "Pst2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.pst_2:
                  {
                    value = "Pst3";
                    unit = "";
                    break;
                  }
                case AlarmTypes.pst_3:
                  {
                    value = "PstN";
                    unit = "";
                    break;
                  }
                // The Plt labels follow the Pst labels exactly, with the letters changed. Both
                // write an empty unit, which is the same value the unit was given at the top of
                // the method.
                case AlarmTypes.plt_0:
                  {
                    value = "Plt1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.plt_1:
                  {
                    value = "Plt2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.plt_2:
                  {
                    value = "Plt3";
                    unit = "";
                    break;
                  }
                case AlarmTypes.plt_3:
                  {
                    value = "PltN";
                    unit = "";
                    break;
                  }
                // Power is the first group in this table with an _4 case. The uLL, uLN, uTHD,
                // iTHD, pst and plt groups above have no _4 case, so they have no three-phase
                // label.
                case AlarmTypes.pwr_0:
                  {
                    value = "P1";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwr_1:
                  {
                    value = "P2";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwr_2:
                  {
                    value = "P3";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwr_3:
                  {
                    value = "PN";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwr_4:
                  {
                    value = "3P";
                    unit = "W";
                    break;
                  }
                // The pwrfh and varfh codes keep the phase numbering and unit of the plain power
                // codes above. Only the "1.h" suffix tells them apart in a report.
                case AlarmTypes.pwrfh_0:
                  {
                    value = "P1 1.h";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwrfh_1:
                  {
                    value = "P2 1.h";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwrfh_2:
                  {
                    value = "P3 1.h";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwrfh_3:
                  {
                    value = "PN 1.h";
                    unit = "W";
                    break;
                  }
                // pwrfh_4 combines both markers, the leading 3 and the trailing " 1.h", and gives
                // "3P 1.h" in "W".
                case AlarmTypes.pwrfh_4:
                  {
                    value = "3P 1.h";
                    unit = "W";
                    break;
                  }
                // Reactive power is reported in "VAr", while D and S below use "VA".
                case AlarmTypes.var_0:
                  {
                    value = "Q1";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.var_1:
                  {
                    value = "Q2";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.var_2:
                  {
                    value = "Q3";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.var_3:
                  {
                    value = "QN";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.var_4:
                  {
                    value = "3Q";
                    unit = "VAr";
                    break;
                  }
                // The varfh labels add " 1.h" to the var labels just as pwrfh does to pwr, and
                // keep the unit at "VAr". Example: varfh_2 returns "Q3 1.h".
                case AlarmTypes.varfh_0:
                  {
                    value = "Q1 1.h";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.varfh_1:
                  {
                    value = "Q2 1.h";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.varfh_2:
                  {
                    value = "Q3 1.h";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.varfh_3:
                  {
                    value = "QN 1.h";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.varfh_4:
                  {
                    value = "3Q 1.h";
                    unit = "VAr";
                    break;
                  }
                // Current labels drop the L of the member name, so iL_0 gives "I1". Only iL_4
                // keeps it, as "3IL".
                case AlarmTypes.iL_0:
                  {
                    value = "I1";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.iL_1:
                  {
                    value = "I2";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.iL_2:
                  {
                    value = "I3";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.iL_3:
                  {
                    value = "IN";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.iL_4:
                  {
                    value = "3IL";
                    unit = "A";
                    break;
                  }
                // D and S both use "VA", so only the leading letter tells a D alarm from an S
                // alarm on the same phase.
                case AlarmTypes.D_0:
                  {
                    value = "D1";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.D_1:
                  {
                    value = "D2";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.D_2:
                  {
                    value = "D3";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.D_3:
                  {
                    value = "DN";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.D_4:
                  {
                    value = "3D";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.S_0:
                  {
                    value = "S1";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.S_1:
                  {
                    value = "S2";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.S_2:
                  {
                    value = "S3";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.S_3:
                  {
                    value = "SN";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.S_4:
                  {
                    value = "3S";
                    unit = "VA";
                    break;
                  }
                // PF and cos φ labels both have empty units and use the same suffix pattern,
                // running from PF1 to 3PF and from cos φ1 to 3cos φ.
                case AlarmTypes.PF_0:
                  {
                    value = "PF1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.PF_1:
                  {
                    value = "PF2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.PF_2:
                  {
                    value = "PF3";
                    unit = "";
                    break;
                  }
                case AlarmTypes.PF_3:
                  {
                    value = "PFN";
                    unit = "";
                    break;
                  }
                case AlarmTypes.PF_4:
                  {
                    value = "3PF";
                    unit = "";
                    break;
                  }
                // The cos φ labels hold a space and the non-ASCII letter φ, so anything that
                // stores or prints them needs an encoding able to carry φ.
                case AlarmTypes.CosFi_0:
                  {
                    value = "cos φ1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.CosFi_1:
                  {
                    value = "cos φ2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.CosFi_2:
                  {
                    value = "cos φ3";
                    unit = "";
                    break;
                  }
                case AlarmTypes.CosFi_3:
                  {
                    value = "cos φN";
                    unit = "";
                    break;
                  }
                case AlarmTypes.CosFi_4:
                  {
                    value = "3cos φ";
                    unit = "";
                    break;
                  }
                // Analog is the only code in this table whose label depends on the device type as
                // well as on the code.
                case AlarmTypes.Analog:
                  {
                    if (devtyp == EDeviceType.DEV_TEMPERATURE_SENSOR_RTU)
                    {
                      value = "Temp";
                      unit = "°C";
                    }
                    else
                    {
                      value = "Analog";
                      unit = "";
                    }
                  }
                  // This break sits after the case block instead of inside it, and it ends the
                  // Analog case just as the breaks inside the other blocks do.
                  break;

                // frekvence is also the upper bound of the range test, so a case for a member
                // declared after it would never be reached.
                case AlarmTypes.frekvence:
                  {
                    value = "f";
                    unit = "Hz";
                    break;
                  }
              }
            }
            // The DT1_SMP case ends here whether the bit branch ran, the measurement branch ran,
            // or neither did.
            break;
          }
        // This family has no branch for the b codes, so b0 to b15 keep their member names here.
        // The measurement labels are a separate copy of the DT1_SMP table, and changing a label
        // in one copy leaves the others as they were.
        case EDeviceType.DT1_PA33:
          {
            // Since this family has no bit branch, a bit code fails this test and leaves the case
            // at once. Example: DT1_PA33 with b0 returns "b0" and an empty unit.
            if (etype >= AlarmTypes.uLL_0 && etype <= AlarmTypes.frekvence)
            {
              // The cases below follow the order and labels of the DT1_SMP table, apart from
              // Analog. The suffix pattern described there applies here unchanged.
              switch (etype)
              {
                case AlarmTypes.uLL_0:
                  {
                    value = "U12";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLL_1:
                  {
                    value = "U23";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLL_2:
                  {
                    value = "U31";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLL_3:
                  {
                    value = "U23";
                    unit = "V";
                    break;
                  }
                // The uLN labels carry one phase digit, U1 to U3, where the uLL labels above carry
                // a pair.
                case AlarmTypes.uLN_0:
                  {
                    value = "U1";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLN_1:
                  {
                    value = "U2";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLN_2:
                  {
                    value = "U3";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLN_3:
                  {
                    value = "UN";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uTHD_0:
                  {
                    value = "THDU1";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.uTHD_1:
                  {
                    value = "THDU2";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.uTHD_2:
                  {
                    value = "THDU3";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.uTHD_3:
                  {
                    value = "THDUN";
                    unit = "%";
                    break;
                  }
                // Example: DT1_PA33 with iTHD_0 passes the range test and returns "THDI1" with
                // "%". Every THD case in this table uses percent.
                case AlarmTypes.iTHD_0:
                  {
                    value = "THDI1";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.iTHD_1:
                  {
                    value = "THDI2";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.iTHD_2:
                  {
                    value = "THDI3";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.iTHD_3:
                  {
                    value = "THDIN";
                    unit = "%";
                    break;
                  }
                // The empty unit written here is the same as the value set at the top of the
                // method, so these cases return the same unit whether or not the assignment is
                // kept.
                case AlarmTypes.pst_0:
                  {
                    value = "Pst1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.pst_1:
                  {
                    value = "Pst2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.pst_2:
                  {
                    value = "Pst3";
                    unit = "";
                    break;
                  }
                case AlarmTypes.pst_3:
                  {
                    value = "PstN";
                    unit = "";
                    break;
                  }
                case AlarmTypes.plt_0:
                  {
                    value = "Plt1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.plt_1:
                  {
                    value = "Plt2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.plt_2:
                  {
                    value = "Plt3";
                    unit = "";
                    break;
                  }
                case AlarmTypes.plt_3:
                  {
                    value = "PltN";
                    unit = "";
                    break;
                  }
                // Example: DT1_PA33 with pwr_2 passes the range test, lands on the pwr_2 case and
                // returns "P3" with "W".
                case AlarmTypes.pwr_0:
                  {
                    value = "P1";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwr_1:
                  {
                    value = "P2";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwr_2:
                  {
                    value = "P3";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwr_3:
                  {
                    value = "PN";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwr_4:
                  {
                    value = "3P";
                    unit = "W";
                    break;
                  }
                // These labels match the DT1_SMP pwrfh labels character for character, including
                // the space before "1.h".
                case AlarmTypes.pwrfh_0:
                  {
                    value = "P1 1.h";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwrfh_1:
                  {
                    value = "P2 1.h";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwrfh_2:
                  {
                    value = "P3 1.h";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwrfh_3:
                  {
                    value = "PN 1.h";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwrfh_4:
                  {
                    value = "3P 1.h";
                    unit = "W";
                    break;
                  }
                // Reactive power codes keep "VAr" in every var and varfh case of this table, from
                // _0 to _4.
                case AlarmTypes.var_0:
                  {
                    value = "Q1";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.var_1:
                  {
                    value = "Q2";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.var_2:
                  {
                    value = "Q3";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.var_3:
                  {
                    value = "QN";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.var_4:
                  {
                    value = "3Q";
                    unit = "VAr";
                    break;
                  }
                // Example: varfh_4 returns "3Q 1.h" in "VAr", joining the three-phase 3 with the "
                // 1.h" marker.
                case AlarmTypes.varfh_0:
                  {
                    value = "Q1 1.h";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.varfh_1:
                  {
                    value = "Q2 1.h";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.varfh_2:
                  {
                    value = "Q3 1.h";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.varfh_3:
                  {
                    value = "QN 1.h";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.varfh_4:
                  {
                    value = "3Q 1.h";
                    unit = "VAr";
                    break;
                  }
                // The iL group has five members. iL_3 is labelled "IN", and iL_4 is the
                // three-phase "3IL".
                case AlarmTypes.iL_0:
                  {
                    value = "I1";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.iL_1:
                  {
                    value = "I2";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.iL_2:
                  {
                    value = "I3";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.iL_3:
                  {
                    value = "IN";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.iL_4:
                  {
                    value = "3IL";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.D_0:
                  {
                    value = "D1";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.D_1:
                  {
                    value = "D2";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.D_2:
                  {
                    value = "D3";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.D_3:
                  {
                    value = "DN";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.D_4:
                  {
                    value = "3D";
                    unit = "VA";
                    break;
                  }
                // S labels carry "VA" like the D labels above. Only the Q group uses "VAr" in this
                // table.
                case AlarmTypes.S_0:
                  {
                    value = "S1";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.S_1:
                  {
                    value = "S2";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.S_2:
                  {
                    value = "S3";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.S_3:
                  {
                    value = "SN";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.S_4:
                  {
                    value = "3S";
                    unit = "VA";
                    break;
                  }
                // Example: DT1_PA33 with PF_4 returns "3PF" with an empty unit.
                case AlarmTypes.PF_0:
                  {
                    value = "PF1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.PF_1:
                  {
                    value = "PF2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.PF_2:
                  {
                    value = "PF3";
                    unit = "";
                    break;
                  }
                case AlarmTypes.PF_3:
                  {
                    value = "PFN";
                    unit = "";
                    break;
                  }
                case AlarmTypes.PF_4:
                  {
                    value = "3PF";
                    unit = "";
                    break;
                  }
                // Example: DT1_PA33 with CosFi_1 returns "cos φ2" and an empty unit.
                case AlarmTypes.CosFi_0:
                  {
                    value = "cos φ1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.CosFi_1:
                  {
                    value = "cos φ2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.CosFi_2:
                  {
                    value = "cos φ3";
                    unit = "";
                    break;
                  }
                case AlarmTypes.CosFi_3:
                  {
                    value = "cos φN";
                    unit = "";
                    break;
                  }
                case AlarmTypes.CosFi_4:
                  {
                    value = "3cos φ";
                    unit = "";
                    break;
                  }
                // Here Analog is always the plain label with no unit. The M4M4 table below labels
                // the same code "Temp" in °C.
                case AlarmTypes.Analog:
                  {
                    value = "Analog";
                    unit = "";
                    break;
                  }
                // frekvence is the last member the range admits. Its label "f" with "Hz" is the
                // same in all three generic tables.
                case AlarmTypes.frekvence:
                  {
                    value = "f";
                    unit = "Hz";
                    break;
                  }
              }
            }
            // Codes outside the range skip the switch and reach this break still holding the
            // defaults set at the top of the method.
            break;
          }
        // This family is labelled in three stages: the bit test, then the measurement range, then
        // an analog switch that runs for every code whatever the first two did.
        case EDeviceType.DEV_M4M4_PACK: //= 0x1A_00_00_00
          {
            // Unlike the DT1_SMP case, b14 is labelled as well. The parentheses give the same
            // grouping that operator precedence would.
            if ((etype >= AlarmTypes.b0 && etype <= AlarmTypes.b3) || (etype == AlarmTypes.b15 || etype == AlarmTypes.b14))
            {
              // Six cases match the six codes the test admits, provided b0 to b3 stay consecutive
              // in AlarmTypes.
              switch (etype)
              {
                // Example: M4M4 with b2 returns "Output 1". The unit stays empty, because no bit
                // case writes it and the analog switch below does not match b2.
                case AlarmTypes.b0: { value = "LED 1"; break; }
                case AlarmTypes.b1: { value = "LED 2"; break; }
                case AlarmTypes.b2: { value = "Output 1"; break; }
                case AlarmTypes.b3: { value = "Output 2"; break; }
                // Input numbering runs down from the top bit: b15 is "Input 1" and b14 is "Input
                // 2".
                case AlarmTypes.b14: { value = "Input 2"; break; }
                // b15 is listed after b14, but a switch matches by value, so the order of these
                // two cases has no effect.
                case AlarmTypes.b15: { value = "Input 1"; break; }
              };
            }
            else if (etype >= AlarmTypes.uLL_0 && etype <= AlarmTypes.frekvence)
            {
              // The measurement labels here are a separate copy. Edits to the DT1_SMP or
              // DT1_PA33 tables do not reach this one.
              switch (etype)
              {
                // Example: M4M4 with uLL_0 fails the bit test, passes the range test and gets
                // "U12" and "V" here. It then passes through the analog switch unchanged.
                case AlarmTypes.uLL_0:
                  {
                    value = "U12";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLL_1:
                  {
                    value = "U23";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLL_2:
                  {
                    value = "U31";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLL_3:
                  {
                    value = "U23";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLN_0:
                  {
                    value = "U1";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLN_1:
                  {
                    value = "U2";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLN_2:
                  {
                    value = "U3";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.uLN_3:
                  {
                    value = "UN";
                    unit = "V";
                    break;
                  }
                // Example: M4M4 with uTHD_1 gets "THDU2" and "%" here, and the analog switch
                // afterwards leaves both as they are.
                case AlarmTypes.uTHD_0:
                  {
                    value = "THDU1";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.uTHD_1:
                  {
                    value = "THDU2";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.uTHD_2:
                  {
                    value = "THDU3";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.uTHD_3:
                  {
                    value = "THDUN";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.iTHD_0:
                  {
                    value = "THDI1";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.iTHD_1:
                  {
                    value = "THDI2";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.iTHD_2:
                  {
                    value = "THDI3";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.iTHD_3:
                  {
                    value = "THDIN";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.pst_0:
                  {
                    value = "Pst1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.pst_1:
                  {
                    value = "Pst2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.pst_2:
                  {
                    value = "Pst3";
                    unit = "";
                    break;
                  }
                case AlarmTypes.pst_3:
                  {
                    value = "PstN";
                    unit = "";
                    break;
                  }
                case AlarmTypes.plt_0:
                  {
                    value = "Plt1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.plt_1:
                  {
                    value = "Plt2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.plt_2:
                  {
                    value = "Plt3";
                    unit = "";
                    break;
                  }
                case AlarmTypes.plt_3:
                  {
                    value = "PltN";
                    unit = "";
                    break;
                  }
                // Example: M4M4 with pwr_4 reaches the pwr_4 case below and returns "3P" in "W".
                // The later analog switch does not touch it.
                case AlarmTypes.pwr_0:
                  {
                    value = "P1";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwr_1:
                  {
                    value = "P2";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwr_2:
                  {
                    value = "P3";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwr_3:
                  {
                    value = "PN";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwr_4:
                  {
                    value = "3P";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwrfh_0:
                  {
                    value = "P1 1.h";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwrfh_1:
                  {
                    value = "P2 1.h";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwrfh_2:
                  {
                    value = "P3 1.h";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwrfh_3:
                  {
                    value = "PN 1.h";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.pwrfh_4:
                  {
                    value = "3P 1.h";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.var_0:
                  {
                    value = "Q1";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.var_1:
                  {
                    value = "Q2";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.var_2:
                  {
                    value = "Q3";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.var_3:
                  {
                    value = "QN";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.var_4:
                  {
                    value = "3Q";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.varfh_0:
                  {
                    value = "Q1 1.h";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.varfh_1:
                  {
                    value = "Q2 1.h";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.varfh_2:
                  {
                    value = "Q3 1.h";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.varfh_3:
                  {
                    value = "QN 1.h";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.varfh_4:
                  {
                    value = "3Q 1.h";
                    unit = "VAr";
                    break;
                  }
                // Current codes on this family stay in "A". Only AnalogI_0 and AnalogO_0, in the
                // later switch, use "mA".
                case AlarmTypes.iL_0:
                  {
                    value = "I1";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.iL_1:
                  {
                    value = "I2";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.iL_2:
                  {
                    value = "I3";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.iL_3:
                  {
                    value = "IN";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.iL_4:
                  {
                    value = "3IL";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.D_0:
                  {
                    value = "D1";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.D_1:
                  {
                    value = "D2";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.D_2:
                  {
                    value = "D3";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.D_3:
                  {
                    value = "DN";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.D_4:
                  {
                    value = "3D";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.S_0:
                  {
                    value = "S1";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.S_1:
                  {
                    value = "S2";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.S_2:
                  {
                    value = "S3";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.S_3:
                  {
                    value = "SN";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.S_4:
                  {
                    value = "3S";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.PF_0:
                  {
                    value = "PF1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.PF_1:
                  {
                    value = "PF2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.PF_2:
                  {
                    value = "PF3";
                    unit = "";
                    break;
                  }
                case AlarmTypes.PF_3:
                  {
                    value = "PFN";
                    unit = "";
                    break;
                  }
                case AlarmTypes.PF_4:
                  {
                    value = "3PF";
                    unit = "";
                    break;
                  }
                case AlarmTypes.CosFi_0:
                  {
                    value = "cos φ1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.CosFi_1:
                  {
                    value = "cos φ2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.CosFi_2:
                  {
                    value = "cos φ3";
                    unit = "";
                    break;
                  }
                case AlarmTypes.CosFi_3:
                  {
                    value = "cos φN";
                    unit = "";
                    break;
                  }
                case AlarmTypes.CosFi_4:
                  {
                    value = "3cos ";
                    unit = "";
                    break;
                  }
                // On this family Analog always reads as a temperature in °C, with no check of the
                // device type.
                case AlarmTypes.Analog:
                  {
                    value = "Temp";
                    unit = "°C";
                    break;
                  }
                case AlarmTypes.frekvence:
                  {
                    value = "f";
                    unit = "Hz";
                    break;
                  }
              }
            }
            // This switch sits outside the range tests above and runs after them for every code
            // that reaches the M4M4 case. Whatever the earlier branches assigned, AnalogI_0 and
            // AnalogO_0 end up as "A I1" and "A O1" in mA, and these two codes are labelled even
            // when their enum values lie outside uLL_0 to frekvence. Every other code passes
            // through untouched, so this switch never clears a label or unit written above.
            switch (etype)
            {
              // Example: M4M4 with AnalogI_0 matches no bit case. If its value lies in the
              // measurement range it finds no case there either, and this case then writes "A I1"
              // and "mA".
              case AlarmTypes.AnalogI_0:
                {
                  value = "A I1";
                  unit = "mA";
                  break;
                }
              // No other analog code has a case in this switch, so these two are the only codes on
              // this family that get the "mA" unit.
              case AlarmTypes.AnalogO_0:
                {
                  value = "A O1";
                  unit = "mA";
                  break;
                }
            }
            // The M4M4 case ends only after the analog switch above has run, whichever branch
            // handled the code before it.
            break;
          }
        // Start_SMLMN and End_SMLMN are compared with the code's integer value. They must be kept
        // in step with the numbering of the SMLMN members in AlarmTypes, or codes at either end
        // will lose their labels.
        case EDeviceType.DEV_SMLMN_PACK:
          {
            // Only codes from Start_SMLMN to End_SMLMN, both included, are labelled for this
            // family, so bit codes and the generic measurement codes keep their member names. A
            // code inside the range without a case below also keeps its name, with an empty unit.
            if ((int)etype >= Start_SMLMN && (int)etype <= End_SMLMN)
            {
              switch (etype)
              {
                // Example: SMLMN with SMLMN_uLN1C passes the range test and returns "U1" in "V".
                // That is the same text the generic uLN_0 gives on DT1_SMP.
                case AlarmTypes.SMLMN_uLN1C:
                  {
                    value = "U1";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.SMLMN_uLN2C:
                  {
                    value = "U2";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.SMLMN_uLN3C:
                  {
                    value = "U3";
                    unit = "V";
                    break;
                  }
                // The line-to-line labels here run U12, U13, U23. The generic tables use U12, U23,
                // U31, so the same pair of phases can appear under a different text in a report
                // that mixes families.
                case AlarmTypes.SMLMN_uLL1C:
                  {
                    value = "U12";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.SMLMN_uLL2C:
                  {
                    value = "U13";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.SMLMN_uLL3C:
                  {
                    value = "U23";
                    unit = "V";
                    break;
                  }
                // The per-phase THD labels match the generic THDU and THDI text, but this family
                // has no N entry for either.
                case AlarmTypes.SMLMN_uTHD1C:
                  {
                    value = "THDU1";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.SMLMN_uTHD2C:
                  {
                    value = "THDU2";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.SMLMN_uTHD3C:
                  {
                    value = "THDU3";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.SMLMN_iTHD1C:
                  {
                    value = "THDI1";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.SMLMN_iTHD2C:
                  {
                    value = "THDI2";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.SMLMN_iTHD3C:
                  {
                    value = "THDI3";
                    unit = "%";
                    break;
                  }
                // The THDA codes are labelled by phase pair (THDU12, THDU23, THDU31), unlike the
                // per-phase THDU1 to THDU3 above.
                case AlarmTypes.SMLMN_uTHDA1C:
                  {
                    value = "THDU12";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.SMLMN_uTHDA2C:
                  {
                    value = "THDU23";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.SMLMN_uTHDA3C:
                  {
                    value = "THDU31";
                    unit = "%";
                    break;
                  }
                // SMLMN current labels run from I1 to I4, with no IN label and no three-phase
                // total.
                case AlarmTypes.SMLMN_i1C:
                  {
                    value = "I1";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.SMLMN_i2C:
                  {
                    value = "I2";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.SMLMN_i3C:
                  {
                    value = "I3";
                    unit = "A";
                    break;
                  }
                // I4 has no counterpart in the generic iL table, which ends with IN and 3IL.
                case AlarmTypes.SMLMN_i4C:
                  {
                    value = "I4";
                    unit = "A";
                    break;
                  }
                // Power, PF, S and Q each have three phase cases and a three-phase total. The
                // total member always ends in 3PC and its label starts with 3.
                case AlarmTypes.SMLMN_p1C:
                  {
                    value = "P1";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.SMLMN_p2C:
                  {
                    value = "P2";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.SMLMN_p3C:
                  {
                    value = "P3";
                    unit = "W";
                    break;
                  }
                // Example: SMLMN_p3PC returns "3P" in "W", the same text pwr_4 gives in the
                // generic tables.
                case AlarmTypes.SMLMN_p3PC:
                  {
                    value = "3P";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.SMLMN_PF1C:
                  {
                    value = "PF1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.SMLMN_PF2C:
                  {
                    value = "PF2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.SMLMN_PF3C:
                  {
                    value = "PF3";
                    unit = "";
                    break;
                  }
                case AlarmTypes.SMLMN_PF3PC:
                  {
                    value = "3PF";
                    unit = "";
                    break;
                  }
                case AlarmTypes.SMLMN_S1C:
                  {
                    value = "S1";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.SMLMN_S2C:
                  {
                    value = "S2";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.SMLMN_S3C:
                  {
                    value = "S3";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.SMLMN_S3PC:
                  {
                    value = "3S";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.SMLMN_var1C:
                  {
                    value = "Q1";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.SMLMN_var2C:
                  {
                    value = "Q2";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.SMLMN_var3C:
                  {
                    value = "Q3";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.SMLMN_var3PC:
                  {
                    value = "3Q";
                    unit = "VAr";
                    break;
                  }
                // Phase angles are given in degrees, with the degree sign as the unit.
                case AlarmTypes.SMLMN_fi1C:
                  {
                    value = "φ1";
                    unit = "°";
                    break;
                  }
                case AlarmTypes.SMLMN_fi2C:
                  {
                    value = "φ2";
                    unit = "°";
                    break;
                  }
                case AlarmTypes.SMLMN_fi3C:
                  {
                    value = "φ3";
                    unit = "°";
                    break;
                  }
                // Frequency and temperature close this table. The temperature label here is "T",
                // where M4M4 uses "Temp" for its Analog code.
                case AlarmTypes.SMLMN_frequencyc:
                  {
                    value = "f";
                    unit = "Hz";
                    break;
                  }
                case AlarmTypes.SMLMN_temperaturec:
                  {
                    value = "T";
                    unit = "°C";
                    break;
                  }
              }
            }
          }
          // This break sits outside the case block. It ends the SMLMN case after the range test
          // whether or not a label was written.
          break;
        // Each case in the switch below is reached only when its code lies between Start_NOVAR and
        // End_NOVAR. A NOVAR member numbered outside those bounds never gets its label, and never
        // gets the "?" unit either.
        case EDeviceType.DEV_NOVAR_PACK:
          {
            // The same inclusive range rule applies as for SMLMN. Inside the range, though, the
            // default case below marks codes that have no label. Codes outside the range still
            // come back with their name and an empty unit.
            if ((int)etype >= Start_NOVAR && (int)etype <= End_NOVAR)
            {
              switch (etype)
              {
                // Example: NOVAR with NOVAR_Input passes the range test and returns "Input" with
                // an empty unit. The Input and Phase codes all have labels without a unit.
                case AlarmTypes.NOVAR_Input:
                  {
                    value = "Input";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_Phase1:
                  {
                    value = "Phase 1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_Phase2:
                  {
                    value = "Phase 2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_Phase3:
                  {
                    value = "Phase 3";
                    unit = "";
                    break;
                  }
                // The codes from here to NOVAR_Unom carry no phase digit in their labels.
                case AlarmTypes.NOVAR_uC:
                  {
                    value = "U";
                    unit = "V";
                    break;
                  }
                // The 50 in the member name becomes "fh" in the label, so u50C gives "Ufh" and
                // i50C gives "Ifh".
                case AlarmTypes.NOVAR_u50C:
                  {
                    value = "Ufh";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.NOVAR_iC:
                  {
                    value = "I";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.NOVAR_i50C:
                  {
                    value = "Ifh";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.NOVAR_iRC:
                  {
                    value = "Ir";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.NOVAR_iIC:
                  {
                    value = "Ii";
                    unit = "A";
                    break;
                  }
                // The fi of the member name becomes the letter φ, with the degree sign as unit, as
                // for the SMLMN angles.
                case AlarmTypes.NOVAR_fiC:
                  {
                    value = "φI";
                    unit = "°";
                    break;
                  }
                case AlarmTypes.NOVAR_ThdIC:
                  {
                    value = "ThdI";
                    unit = "%";
                    break;
                  }
                // Example: NOVAR_ThdUC returns "ThdU" with "%". This family writes Thd in mixed
                // case, where the other tables use "THD".
                case AlarmTypes.NOVAR_ThdUC:
                  {
                    value = "ThdU";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_frC:
                  {
                    value = "f";
                    unit = "Hz";
                    break;
                  }
                case AlarmTypes.NOVAR_chlC:
                  {
                    value = "CHL";
                    unit = "%";
                    break;
                  }
                // The label spells delta in letters instead of using a symbol, and it keeps the
                // current unit "A".
                case AlarmTypes.NOVAR_deltaIC:
                  {
                    value = "deltaI";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.NOVAR_TC:
                  {
                    value = "T";
                    unit = "°C";
                    break;
                  }
                // The three-phase fh totals put the 3 first and fh last, as in "3Pfh". The
                // per-phase fh labels put the phase digit in the middle, as in "U1fh".
                case AlarmTypes.NOVAR_Pfh3PC:
                  {
                    value = "3Pfh";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.NOVAR_Qfh3PC:
                  {
                    value = "3Qfh";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.NOVAR_Sfh3PC:
                  {
                    value = "3Sfh";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.NOVAR_S3PC:
                  {
                    value = "3S";
                    unit = "VA";
                    break;
                  }
                // NOVAR cos φ labels use a capital C, unlike the lowercase "cos φ" of the generic,
                // SMYZ and SMLMN-free tables, so the two spellings differ as strings.
                case AlarmTypes.NOVAR_CosFi:
                  {
                    value = "3Cos φ";
                    unit = "";
                    break;
                  }
                // Relay codes are states and carry no unit. The number in the label matches the
                // suffix of the member name, from 1 to 14.
                case AlarmTypes.NOVAR_relayState1:
                  {
                    value = "Relay 1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_relayState2:
                  {
                    value = "Relay 2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_relayState3:
                  {
                    value = "Relay 3";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_relayState4:
                  {
                    value = "Relay 4";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_relayState5:
                  {
                    value = "Relay 5";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_relayState6:
                  {
                    value = "Relay 6";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_relayState7:
                  {
                    value = "Relay 7";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_relayState8:
                  {
                    value = "Relay 8";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_relayState9:
                  {
                    value = "Relay 9";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_relayState10:
                  {
                    value = "Relay 10";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_relayState11:
                  {
                    value = "Relay 11";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_relayState12:
                  {
                    value = "Relay 12";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_relayState13:
                  {
                    value = "Relay 13";
                    unit = "";
                    break;
                  }
                // relayState14 is the last relay with a case. Any other code in the range without
                // a case, relay or not, falls to the default below.
                case AlarmTypes.NOVAR_relayState14:
                  {
                    value = "Relay 14";
                    unit = "";
                    break;
                  }
                // Harmonic levels are in percent for the odd orders 3 to 19. The order follows the
                // comma in the label, as in "Ih, 11".
                case AlarmTypes.NOVAR_HarmI3:
                  {
                    value = "Ih, 3";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_HarmI5:
                  {
                    value = "Ih, 5";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_HarmI7:
                  {
                    value = "Ih, 7";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_HarmI9:
                  {
                    value = "Ih, 9";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_HarmI11:
                  {
                    value = "Ih, 11";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_HarmI13:
                  {
                    value = "Ih, 13";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_HarmI15:
                  {
                    value = "Ih, 15";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_HarmI17:
                  {
                    value = "Ih, 17";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_HarmI19:
                  {
                    value = "Ih, 19";
                    unit = "%";
                    break;
                  }
                // Voltage harmonics cover the same odd orders as the current harmonics, with U in
                // place of I. Example: NOVAR_HarmU9 returns "Uh, 9" with "%".
                case AlarmTypes.NOVAR_HarmU3:
                  {
                    value = "Uh, 3";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_HarmU5:
                  {
                    value = "Uh, 5";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_HarmU7:
                  {
                    value = "Uh, 7";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_HarmU9:
                  {
                    value = "Uh, 9";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_HarmU11:
                  {
                    value = "Uh, 11";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_HarmU13:
                  {
                    value = "Uh, 13";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_HarmU15:
                  {
                    value = "Uh, 15";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_HarmU17:
                  {
                    value = "Uh, 17";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_HarmU19:
                  {
                    value = "Uh, 19";
                    unit = "%";
                    break;
                  }
                // NovarPhase is labelled "A" and Unom "Unom" in the aggregate group and in each of
                // the three per-phase groups. These labels alone therefore do not tell the groups
                // apart, and the caller needs the code itself for that.
                case AlarmTypes.NOVAR_NovarPhase:
                  {
                    value = "A";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_Unom:
                  {
                    value = "Unom";
                    unit = "V";
                    break;
                  }
                // The _1, _2 and _3 groups repeat the aggregate codes above for single phases,
                // with the phase digit placed after the leading letter. For example, u50C of group
                // 2 becomes "U2fh" and HarmI7 of group 3 becomes "I3h, 7".
                case AlarmTypes.NOVAR_1_uC:
                  {
                    value = "U1";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.NOVAR_1_u50C:
                  {
                    value = "U1fh";
                    unit = "V";
                    break;
                  }
                // Example: NOVAR_1_iC returns "I1" in "A", the same text that the SMLMN and SMYZ
                // tables give for their first current.
                case AlarmTypes.NOVAR_1_iC:
                  {
                    value = "I1";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.NOVAR_1_i50C:
                  {
                    value = "I1fh";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.NOVAR_1_iRC:
                  {
                    value = "I1r";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.NOVAR_1_iIC:
                  {
                    value = "I1i";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.NOVAR_1_fiC:
                  {
                    value = "φI1";
                    unit = "°";
                    break;
                  }
                case AlarmTypes.NOVAR_1_ThdIC:
                  {
                    value = "ThdI1";
                    unit = "%";
                    break;
                  }
                // The per-phase cos φ labels have no leading 3 and keep the capital C of the
                // aggregate label.
                case AlarmTypes.NOVAR_1_CosFi:
                  {
                    value = "Cos φ1";
                    unit = "";
                    break;
                  }
                // Only current harmonics have per-phase codes. No per-phase HarmU case appears in
                // any of the three groups.
                case AlarmTypes.NOVAR_1_HarmI3:
                  {
                    value = "I1h, 3";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_1_HarmI5:
                  {
                    value = "I1h, 5";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_1_HarmI7:
                  {
                    value = "I1h, 7";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_1_HarmI9:
                  {
                    value = "I1h, 9";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_1_HarmI11:
                  {
                    value = "I1h, 11";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_1_HarmI13:
                  {
                    value = "I1h, 13";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_1_HarmI15:
                  {
                    value = "I1h, 15";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_1_HarmI17:
                  {
                    value = "I1h, 17";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_1_HarmI19:
                  {
                    value = "I1h, 19";
                    unit = "%";
                    break;
                  }
                // In the per-phase groups, NovarPhase and Unom are the only labels that do not
                // carry the group's digit.
                case AlarmTypes.NOVAR_1_NovarPhase:
                  {
                    value = "A";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_1_Unom:
                  {
                    value = "Unom";
                    unit = "V";
                    break;
                  }
                // Group 2 repeats group 1 case for case, with 2 in place of 1 in each label and
                // the same units.
                case AlarmTypes.NOVAR_2_uC:
                  {
                    value = "U2";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.NOVAR_2_u50C:
                  {
                    value = "U2fh";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.NOVAR_2_iC:
                  {
                    value = "I2";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.NOVAR_2_i50C:
                  {
                    value = "I2fh";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.NOVAR_2_iRC:
                  {
                    value = "I2r";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.NOVAR_2_iIC:
                  {
                    value = "I2i";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.NOVAR_2_fiC:
                  {
                    value = "φI2";
                    unit = "°";
                    break;
                  }
                case AlarmTypes.NOVAR_2_ThdIC:
                  {
                    value = "ThdI2";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_2_CosFi:
                  {
                    value = "Cos φ2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_2_HarmI3:
                  {
                    value = "I2h, 3";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_2_HarmI5:
                  {
                    value = "I2h, 5";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_2_HarmI7:
                  {
                    value = "I2h, 7";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_2_HarmI9:
                  {
                    value = "I2h, 9";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_2_HarmI11:
                  {
                    value = "I2h, 11";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_2_HarmI13:
                  {
                    value = "I2h, 13";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_2_HarmI15:
                  {
                    value = "I2h, 15";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_2_HarmI17:
                  {
                    value = "I2h, 17";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_2_HarmI19:
                  {
                    value = "I2h, 19";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_2_NovarPhase:
                  {
                    value = "A";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_2_Unom:
                  {
                    value = "Unom";
                    unit = "V";
                    break;
                  }
                // Group 3 does the same with the digit 3. Example: NOVAR_3_ThdIC returns "ThdI3"
                // with "%".
                case AlarmTypes.NOVAR_3_uC:
                  {
                    value = "U3";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.NOVAR_3_u50C:
                  {
                    value = "U3fh";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.NOVAR_3_iC:
                  {
                    value = "I3";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.NOVAR_3_i50C:
                  {
                    value = "I3fh";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.NOVAR_3_iRC:
                  {
                    value = "I3r";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.NOVAR_3_iIC:
                  {
                    value = "I3i";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.NOVAR_3_fiC:
                  {
                    value = "φI3";
                    unit = "°";
                    break;
                  }
                case AlarmTypes.NOVAR_3_ThdIC:
                  {
                    value = "ThdI3";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_3_CosFi:
                  {
                    value = "Cos φ3";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_3_HarmI3:
                  {
                    value = "I3h, 3";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_3_HarmI5:
                  {
                    value = "I3h, 5";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_3_HarmI7:
                  {
                    value = "I3h, 7";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_3_HarmI9:
                  {
                    value = "I3h, 9";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_3_HarmI11:
                  {
                    value = "I3h, 11";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_3_HarmI13:
                  {
                    value = "I3h, 13";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_3_HarmI15:
                  {
                    value = "I3h, 15";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_3_HarmI17:
                  {
                    value = "I3h, 17";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_3_HarmI19:
                  {
                    value = "I3h, 19";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.NOVAR_3_NovarPhase:
                  {
                    value = "A";
                    unit = "";
                    break;
                  }
                case AlarmTypes.NOVAR_3_Unom:
                  {
                    value = "Unom";
                    unit = "V";
                    break;
                  }
                // Only this family has a default. A NOVAR code without a label keeps its member
                // name and gets "?" as its unit, so the missing label shows up in the unit column.
                default:
                  {
                    // value already holds this member name from the top of the method, so this
                    // line leaves the label as it was. The case matters for the "?" unit it
                    // writes.
                    value = etype.ToString();
                    unit = "?";
                    break;
                  }
              }
            }
            break;
          }
        // Example: SMYZ with SMYZ_U2c passes the range test against Start_SMYZ and End_SMYZ and
        // returns "U2" in "V".
        case EDeviceType.DEV_SMYZ_PACK:
          {
            // Codes are labelled only within Start_SMYZ to End_SMYZ inclusive, and there is no
            // default. The cases below are listed alphabetically rather than by enum value, which
            // is fine because a switch does not depend on case order.
            if ((int)etype >= Start_SMYZ && (int)etype <= End_SMYZ)
            {
              switch (etype)
              {
                case AlarmTypes.SMYZ_Cos1c:
                  {
                    value = "cos φ1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.SMYZ_Cos2c:
                  {
                    value = "cos φ2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.SMYZ_Cos3c:
                  {
                    value = "cos φ3";
                    unit = "";
                    break;
                  }
                // The unit here carries square brackets, so as a string it differs from the "Hz"
                // returned for frequency by the other families.
                case AlarmTypes.SMYZ_Frc:
                  {
                    value = "f";
                    unit = "[Hz]";
                    break;
                  }
                case AlarmTypes.SMYZ_I1c:
                  {
                    value = "I1";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.SMYZ_I2c:
                  {
                    value = "I2";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.SMYZ_I3c:
                  {
                    value = "I3";
                    unit = "A";
                    break;
                  }
                // This family has per-phase cases only. No 3P, 3Q or 3S total appears in its
                // table.
                case AlarmTypes.SMYZ_P1c:
                  {
                    value = "P1";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.SMYZ_P2c:
                  {
                    value = "P2";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.SMYZ_P3c:
                  {
                    value = "P3";
                    unit = "W";
                    break;
                  }
                case AlarmTypes.SMYZ_PF1c:
                  {
                    value = "PF1";
                    unit = "";
                    break;
                  }
                case AlarmTypes.SMYZ_PF2c:
                  {
                    value = "PF2";
                    unit = "";
                    break;
                  }
                case AlarmTypes.SMYZ_PF3c:
                  {
                    value = "PF3";
                    unit = "";
                    break;
                  }
                case AlarmTypes.SMYZ_Q1c:
                  {
                    value = "Q1";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.SMYZ_Q2c:
                  {
                    value = "Q2";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.SMYZ_Q3c:
                  {
                    value = "Q3";
                    unit = "VAr";
                    break;
                  }
                case AlarmTypes.SMYZ_S1c:
                  {
                    value = "S1";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.SMYZ_S2c:
                  {
                    value = "S2";
                    unit = "VA";
                    break;
                  }
                case AlarmTypes.SMYZ_S3c:
                  {
                    value = "S3";
                    unit = "VA";
                    break;
                  }
                // Example: SMYZ_Tc returns "T" in "°C", the same label and unit as the SMLMN and
                // NOVAR temperature codes.
                case AlarmTypes.SMYZ_Tc:
                  {
                    value = "T";
                    unit = "°C";
                    break;
                  }
                // The Thd member names use mixed case, but the labels are written "THDI" and
                // "THDU", as in the generic tables.
                case AlarmTypes.SMYZ_ThdI1c:
                  {
                    value = "THDI1";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.SMYZ_ThdI2c:
                  {
                    value = "THDI2";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.SMYZ_ThdI3c:
                  {
                    value = "THDI3";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.SMYZ_ThdU1c:
                  {
                    value = "THDU1";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.SMYZ_ThdU2c:
                  {
                    value = "THDU2";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.SMYZ_ThdU3c:
                  {
                    value = "THDU3";
                    unit = "%";
                    break;
                  }
                case AlarmTypes.SMYZ_U1c:
                  {
                    value = "U1";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.SMYZ_U2c:
                  {
                    value = "U2";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.SMYZ_U3c:
                  {
                    value = "U3";
                    unit = "V";
                    break;
                  }
                // The Upp codes are labelled by phase pair rather than by single phase.
                case AlarmTypes.SMYZ_Upp1c:
                  {
                    value = "U12";
                    unit = "V";
                    break;
                  }
                // Upp2c gives "U13", the same text SMLMN_uLL2C gives, so these two families share
                // the U12, U13, U23 order.
                case AlarmTypes.SMYZ_Upp2c:
                  {
                    value = "U13";
                    unit = "V";
                    break;
                  }
                case AlarmTypes.SMYZ_Upp3c:
                  {
                    value = "U23";
                    unit = "V";
                    break;
                  }
              }
            }
            // A code inside the range without a case, or one outside the range, leaves here with
            // its member name and an empty unit.
            break;
          }
        // Example: SMD with SMD_iL_4 passes the range test against Start_SMD and End_SMD and
        // returns "Idc1" in "A".
        case EDeviceType.DEV_SMD_PACK:
          {
            // Only SMD_iL_0, SMD_iL_4 and SMD_iL_8 get labels. Any other code between Start_SMD
            // and End_SMD keeps its member name and an empty unit.
            if ((int)etype >= Start_SMD && (int)etype <= End_SMD)
            {
              switch (etype)
              {
                // The suffixes with cases, 0, 4 and 8, are not consecutive. Any other code in the
                // range, including ones between them, gets no label.
                case AlarmTypes.SMD_iL_0:
                  {
                    value = "Iac1";
                    unit = "A";
                    break;
                  }
                case AlarmTypes.SMD_iL_4:
                  {
                    value = "Idc1";
                    unit = "A";
                    break;
                  }
                // This code is a temperature in °C even though its member name contains iL.
                case AlarmTypes.SMD_iL_8:
                  {
                    value = "T";
                    unit = "°C";
                    break;
                  }
              }
            }
            // Like the other families, SMD has no default, so unlabelled codes return the values
            // set at the top of the method.
            break;
          }
      }
      // Only the label is returned; read the unit from the unit parameter after the call.
      return value;
    }



    #endregion
  }
}
