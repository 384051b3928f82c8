/*
 * Defines the base type for unified archive records, which carry one UTC timestamp that serves as
 * the record key, as its date range and as its 8-byte big-endian binary form. Alongside it sit
 * static helpers used by the archive views. Some turn packed device status words (flags, ADC
 * overflow and underflow, phase codes, IPv4 addresses, event codes) into display text, and some
 * parse that text back into the bits. The Add*Props helpers edit a caller's list of property
 * descriptors in place. Each one finds an anchor descriptor by PropName and inserts virtual
 * descriptors whose Vzorec formulas pick out bits or combine stored quantities, so the list must
 * already hold the stored descriptors. AddELProps renames energy registers into tariff groups
 * before it adds formulas that refer to the new names, so that order of steps has to be kept.
 */
using System;
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Types;
using System.Collections.Generic;

namespace ENVIS.Model
{
  /// <summary>
  /// NonPersistent tells XPO to map no table for this class itself. Its persistent members, such as
  /// key, are stored with the classes that derive from it.
  /// </summary>
  [NonPersistent]
  public class UniArchiveBase : QuadetorStructure
  {
    /// <summary>
    /// The single value that key, GetDateRange, ToString and the byte form are all built from, so
    /// assigning it changes the record's identity as well as its serialized bytes.
    /// </summary>
    public DateTime Time;
    /// <summary>
    /// Read only by GetRecordPeriod, which divides it by 100 with integer division before handing
    /// it on.
    /// </summary>
    public uint Period;
    public UniArchiveDefinition uad;
    public ConfigBase Cfg;
    public object Tag;

    /// <summary>
    /// The key is derived from Time alone. The setter ignores assignments, so the record identity
    /// follows Time.
    /// </summary>
    [Key]
    [Persistent]
    public KeyUniBase key
    {
      // Each read builds a fresh KeyUniBase from the current Time. Two reads therefore return
      // separate objects with equal Time, and a change to Time shows up in the next key read.
      get => new KeyUniBase()
      {
        Time = this.Time
      };
      set
      {
      }
    }

    /// <summary>
    /// Time is kept in UTC. This property converts for display and converts back on write.
    /// </summary>
    [QuantityDescript("record time", "s", "Time")]
    public DateTime TimeLocal
    {
      // ToLocalTime converts a value whose Kind is Utc or Unspecified from UTC. A value already
      // marked Local comes back unchanged, so Time should keep Kind Utc for the display to be
      // right.
      get => this.Time.ToLocalTime();
      // ToUniversalTime treats a value of Kind Unspecified as local time, so text entered without
      // a kind is shifted by the machine's UTC offset before it is stored.
      set => this.Time = value.ToUniversalTime();
    }

    /// <summary>
    /// Start and end are the same instant, so a record of this type covers a single point in time
    /// and not a span.
    /// </summary>
    public override DateRange GetDateRange() => new DateRange(this.Time, this.Time);

    /// <summary>
    /// The session is passed to the base so the object belongs to that XPO unit of work. The
    /// constructor sets no fields, so Time stays at DateTime.MinValue until it is assigned or read
    /// from bytes.
    /// </summary>
    public UniArchiveBase(Session session)
      : base(session)
    {
    }

    /// <summary>
    /// Resets the read position to 0 before reading, so the 8-byte big-endian time is always taken
    /// from the start of the buffer.
    /// </summary>
    public override void fromByteArray(ByteArray structure)
    {
      structure.counter = 0;
      this.Time = structure.read_DateTime_BE();
    }

    public override ByteArray toByteArray()
    {
      // Capacity 8 is exactly the one big-endian timestamp, the same length that GetLen reports
      // for this base type.
      ByteArray byteArray = new ByteArray(8);
      byteArray.append_DateTime_BE(this.Time);
      return byteArray;
    }

    /// <summary>
    /// Formats the stored UTC value with the current culture, not TimeLocal, so the text can differ
    /// from what the TimeLocal property shows.
    /// </summary>
    public override string ToString() => this.Time.ToString();

    /// <summary>
    /// Matches the 8 bytes written by toByteArray.
    /// </summary>
    public virtual int GetLen() => 8;

    /// <summary>
    /// Unknown or missing codes give the localized "undefined" text plus the hex code, for example
    /// "(0x00A3)".
    /// </summary>
    public static string GetLog(ushort key)
    {
      // The null check comes before ContainsKey, so a table that has not been filled falls through
      // to the fallback text and does not throw. A found entry is cast to string, and the code X4
      // pads the key to four hex digits, so key 5 gives "(0x0005)".
      return SmpArchiveLogDB.eventTypeTable != null && SmpArchiveLogDB.eventTypeTable.ContainsKey(key) ? (string) SmpArchiveLogDB.eventTypeTable[key] : global::Resources.GlobalTR.UndefinedType + "(0x" + key.ToString("X4") + ")";
    }

    public static string GetVEType(byte val)
    {
      string vaType;
      // TryGetValue does the lookup and the fetch in one step. X2 pads to two hex digits, so an
      // unknown value 10 gives the localized undefined text followed by "(0x0A)".
      return SmpArchivePQEventDB.eventTypeTable != null && SmpArchivePQEventDB.eventTypeTable.TryGetValue(val, out vaType) ? vaType : global::Resources.GlobalTR.UndefinedType + "(0x" + val.ToString("X2") + ")";
    }

    /// <summary>
    /// When bit 7 is set, bits 0-2 list the three-phase members, so 0x85 gives "3p: 1 3". Otherwise
    /// the values 0-4 map to a single phase or "3p", and any other value gives "N/A".
    /// </summary>
    public static string GetPhase(byte val)
    {
      // Bit 7 selects the three-phase form. Values 0 to 127 fall through to the single-code switch
      // below, and any value 128 or above always takes this branch.
      if ((val & 128) == 128)
      {
        // Each set member bit appends a space and the phase number. 0x80 with no member bits set
        // therefore gives just "3p:", and 0x87 gives "3p: 1 2 3".
        string phase = "3p:";
        if ((val & 1) > 0)
          phase += " 1";
        if ((val & 2) > 0)
          phase += " 2";
        if ((val & 4) > 0)
          phase += " 3";
        return phase;
      }
      // Codes 0 to 3 show as the phase number plus one, so 2 gives "3". Code 4 is the three-phase
      // total, and codes 5 to 127 all give "N/A".
      switch (val)
      {
        case 0:
          return "1";
        case 1:
          return "2";
        case 2:
          return "3";
        case 3:
          return "4";
        case 4:
          return "3p";
        default:
          return "N/A";
      }
    }

    /// <summary>
    /// Period is divided by 100 using integer division, so 150 gives 1.
    /// </summary>
    public override int GetRecordPeriod() => (int) (this.Period / 100U);

    /// <summary>
    /// Formatting is left to QUADETORConvert.IPAdressToString. The reverse direction is TryParseIP
    /// or SetIP, which place the first dotted octet in the top byte of the uint.
    /// </summary>
    public static string GetIP(uint key) => QUADETORConvert.IPAdressToString(key);

    /// <summary>
    /// Returns false for null, for a part count other than four, or for any part that is not a
    /// byte. value is filled one octet at a time, so a false result can leave the octets parsed so
    /// far in it: "10.0.x.1" returns false with value 0x0A000000.
    /// </summary>
    public static bool TryParseIP(string ip, out uint value)
    {
      value = 0U;
      if (ip == null)
        return false;
      // Split keeps empty parts, so "1.2.3" gives three parts and "1.2.3.4." gives five, and both
      // are rejected by the count check.
      string[] octets = ip.Split('.');
      if (octets.Length != 4)
        return false;
      byte octet;
      // byte.TryParse accepts 0 to 255 and rejects "256", "-1" and empty parts. Its default style
      // allows leading and trailing white space, so " 10" is accepted.
      if (!byte.TryParse(octets[0], out octet))
        return false;
      value |= (uint) octet << 24;
      if (!byte.TryParse(octets[1], out octet))
        return false;
      value |= (uint) octet << 16;
      if (!byte.TryParse(octets[2], out octet))
        return false;
      value |= (uint) octet << 8;
      if (!byte.TryParse(octets[3], out octet))
        return false;
      value |= octet;
      return true;
    }

    public static uint SetIP(string ip)
    {
      uint address = 0;
      if (ip == null)
        return 0;
      string[] octets = ip.Split('.');
      if (octets.Length != 4)
        return 0;
      byte octet;
      if (!byte.TryParse(octets[0], out octet))
        return 0;
      address |= (uint) octet << 24;
      if (!byte.TryParse(octets[1], out octet))
        return 0;
      address |= (uint) octet << 16;
      if (!byte.TryParse(octets[2], out octet))
        return 0;
      address |= (uint) octet << 8;
      if (!byte.TryParse(octets[3], out octet))
        return 0;
      address |= octet;
      return address;
    }

    /// <summary>
    /// Builds text such as "UIP: 1 3 Pst: 2 Freq", where each group lists channels 1-4 with a
    /// leading space. The result is "OK" when no known bit is set, and bits outside this map are
    /// ignored.
    /// </summary>
    public static string GetFlags(uint val)
    {
      // Each group starts as null to mean "nothing set". Appending to a null string with += treats
      // it as empty, so the first channel gives " 1" with its leading space.
      string uip = null;
      if ((val & 1U) != 0)
        uip += " 1";
      if ((val & 2U) != 0)
        uip += " 2";
      if ((val & 4U) != 0)
        uip += " 3";
      if ((val & 8U) != 0)
        uip += " 4";
      string pst = null;
      if ((val & 16U) != 0)
        pst += " 1";
      if ((val & 32U) != 0)
        pst += " 2";
      if ((val & 64U) != 0)
        pst += " 3";
      if ((val & 128U) != 0)
        pst += " 4";
      string plt = null;
      if ((val & 256U) != 0)
        plt += " 1";
      if ((val & 512U) != 0)
        plt += " 2";
      if ((val & 1024U) != 0)
        plt += " 3";
      if ((val & 2048U) != 0)
        plt += " 4";
      string lw = null;
      if ((val & 65536U) != 0)
        lw += " 1";
      if ((val & 131072U) != 0)
        lw += " 2";
      if ((val & 262144U) != 0)
        lw += " 3";
      if ((val & 524288U) != 0)
        lw += " 4";
      // Groups are joined in a fixed order: UIP, Pst, Plt and LW, then the single words for bits
      // 12-15 and 20-22. For example, 0x1011 sets bits 0, 4 and 12 and gives "UIP: 1 Pst: 1 Freq".
      // Bits 23 and above never appear.
      string result = uip == null ? null : "UIP:" + uip;
      if (pst != null)
        result = result == null ? "Pst:" + pst : result + " Pst:" + pst;
      if (plt != null)
        result = result == null ? "Plt:" + plt : result + " Plt:" + plt;
      if (lw != null)
        result = result == null ? "LW:" + lw : result + " LW:" + lw;
      if ((val & 4096U) != 0)
        result = result == null ? "Freq" : result + " Freq";
      if ((val & 8192U) != 0)
        result = result == null ? "FLEX" : result + " FLEX";
      if ((val & 16384U) != 0)
        result = result == null ? "Time" : result + " Time";
      if ((val & 32768U) != 0)
        result = result == null ? "10mTick" : result + " 10mTick";
      if ((val & 1048576U) != 0)
        result = result == null ? "SyncError" : result + " SyncError";
      if ((val & 2097152U) != 0)
        result = result == null ? "SlaveTimeout" : result + " SlaveTimeout";
      if ((val & 4194304U) != 0)
        result = result == null ? "ADCdesync" : result + " ADCdesync";
      if (result == null)
        result = "OK";
      return result;
    }

    /// <summary>
    /// The inverse of GetFlags. After each label, the scan skips the label plus one space and reads
    /// digits 2 characters apart, in ascending order only. A gap such as " 1 3" still works,
    /// because the mismatched digit just falls through to the next test. The plain words are found
    /// by IndexOf, except "Time", which has to be a whole space-separated word, so a label merely
    /// containing "Time" does not set bit 14.
    /// </summary>
    public static uint SetFlags(string flag)
    {
      // An empty string passes this test, finds no label and returns 0, the same as "OK".
      if (flag == null || flag == "OK")
        return 0;
      uint bits = 0;
      int length = flag.Length;
      // The offset 5 steps over the four label characters and the single space that GetFlags puts
      // before each channel digit, so pos lands on the first digit.
      int pos = flag.IndexOf("UIP:");
      if (pos >= 0)
      {
        pos += 5;
        // A label at the very end with no digit after it is skipped. After each match, end is set
        // once the next digit slot, two characters further on, lies past the string, so flag[pos]
        // is not read out of range.
        if (pos < length)
        {
          bool end = false;
          if (flag[pos] == '1')
          {
            bits |= 1U;
            pos += 2;
            end = pos >= length;
          }
          if (!end && flag[pos] == '2')
          {
            bits |= 2U;
            pos += 2;
            end = pos >= length;
          }
          if (!end && flag[pos] == '3')
          {
            bits |= 4U;
            pos += 2;
            end = pos >= length;
          }
          if (!end && flag[pos] == '4')
            bits |= 8U;
        }
      }
      // Same scan as for UIP, but on bits 4-7. For "UIP: 2 Pst: 4", pos lands on '4', the tests
      // for 1 to 3 fail, and bit 7 is set.
      pos = flag.IndexOf("Pst:");
      if (pos >= 0)
      {
        pos += 5;
        if (pos < length)
        {
          bool end = false;
          if (flag[pos] == '1')
          {
            bits |= 16U;
            pos += 2;
            end = pos >= length;
          }
          if (!end && flag[pos] == '2')
          {
            bits |= 32U;
            pos += 2;
            end = pos >= length;
          }
          if (!end && flag[pos] == '3')
          {
            bits |= 64U;
            pos += 2;
            end = pos >= length;
          }
          if (!end && flag[pos] == '4')
            bits |= 128U;
        }
      }
      // Same scan on bits 8-11. The three Plt channels at bits 8-10 and the fourth at bit 11
      // follow the same 2-character step.
      pos = flag.IndexOf("Plt:");
      if (pos >= 0)
      {
        pos += 5;
        if (pos < length)
        {
          bool end = false;
          if (flag[pos] == '1')
          {
            bits |= 256U;
            pos += 2;
            end = pos >= length;
          }
          if (!end && flag[pos] == '2')
          {
            bits |= 512U;
            pos += 2;
            end = pos >= length;
          }
          if (!end && flag[pos] == '3')
          {
            bits |= 1024U;
            pos += 2;
            end = pos >= length;
          }
          if (!end && flag[pos] == '4')
            bits |= 2048U;
        }
      }
      // "LW:" is one character shorter than the other labels, so the offset is 4 here to land on
      // the first digit after its space. Its channels map to bits 16-19.
      pos = flag.IndexOf("LW:");
      if (pos >= 0)
      {
        pos += 4;
        if (pos < length)
        {
          bool end = false;
          if (flag[pos] == '1')
          {
            bits |= 65536U;
            pos += 2;
            end = pos >= length;
          }
          if (!end && flag[pos] == '2')
          {
            bits |= 131072U;
            pos += 2;
            end = pos >= length;
          }
          if (!end && flag[pos] == '3')
          {
            bits |= 262144U;
            pos += 2;
            end = pos >= length;
          }
          if (!end && flag[pos] == '4')
            bits |= 524288U;
        }
      }
      // These single words are found as substrings anywhere in the text, so their order in the
      // input does not matter. "FLEX Freq" sets bits 12 and 13 just as "Freq FLEX" does.
      pos = flag.IndexOf("Freq");
      if (pos >= 0)
        bits |= 4096U;
      pos = flag.IndexOf("FLEX");
      if (pos >= 0)
        bits |= 8192U;
      // Split on spaces yields whole words. For "UIP: 1 Time" the parts are "UIP:", "1" and
      // "Time", so bit 14 is set, while "10mTick" alone leaves it clear.
      pos = Array.IndexOf(flag.Split(' '), "Time");
      if (pos >= 0)
        bits |= 16384U;
      pos = flag.IndexOf("10mTick");
      if (pos >= 0)
        bits |= 32768U;
      pos = flag.IndexOf("SyncError");
      if (pos >= 0)
        bits |= 1048576U;
      pos = flag.IndexOf("SlaveTimeout");
      if (pos >= 0)
        bits |= 2097152U;
      pos = flag.IndexOf("ADCdesync");
      if (pos >= 0)
        bits |= 4194304U;
      return bits;
    }

    /// <summary>
    /// Adds one virtual bit per flag, clamped to at most 3 channels. The bit layout is the one used
    /// by GetFlags: UIP 0-3, Pst 4-7, Plt 8-11, LW 16-19, Freq 12, FLEX 13, Time 14, 10mTick 15.
    /// Only the measurement variant also exposes bits 20-22. Nothing is added when HW_U is 0 or
    /// less, or when neither status property is present.
    /// </summary>
    public static void AddFlagsProps(List<PropDesc> props, int HW_U)
    {
      // A count of 0 or less exits before any search, so the list is left as it was.
      if (HW_U <= 0)
        return;
      // When Status_Flags is present, the Status_Measurement_Flags branch is never tried, even if
      // both anchors are in the list.
      int index = props.FindIndex(a => a.PropName == "Status_Flags");
      if (index >= 0)
      {
        // The clamp changes only the local copy of HW_U, so HW_U 4 still gives three channels per
        // group, named 1 to 3.
        if (HW_U > 3)
          HW_U = 3;
        List<PropDesc> propDescList = new List<PropDesc>();
        // Channel i reads bit i-1, so UIP1 to UIP3 use Bit(0) to Bit(2), matching the UIP bits
        // that GetFlags prints.
        for (int i = 1; i <= HW_U; ++i)
          propDescList.Add(new VirtualPropDesc("UIP" + i.ToString(), "", "Status", "Flagging", DataTypeEnum.Virtual)
          {
            Vzorec = $"Bit({i - 1};'Status_Flags')"
          });
        // The offset i+3 puts Pst1 on bit 4, the first Pst bit in GetFlags.
        for (int i = 1; i <= HW_U; ++i)
          propDescList.Add(new VirtualPropDesc("Pst" + i.ToString(), "", "Status", "Flagging", DataTypeEnum.Virtual)
          {
            Vzorec = $"Bit({i + 3};'Status_Flags')"
          });
        // The offset i+7 puts Plt1 on bit 8.
        for (int i = 1; i <= HW_U; ++i)
          propDescList.Add(new VirtualPropDesc("Plt" + i.ToString(), "", "Status", "Flagging", DataTypeEnum.Virtual)
          {
            Vzorec = $"Bit({i + 7};'Status_Flags')"
          });
        // The offset i+15 puts LW1 on bit 16, skipping the word flags held in bits 12-15.
        for (int i = 1; i <= HW_U; ++i)
          propDescList.Add(new VirtualPropDesc("LW" + i.ToString(), "", "Status", "Flagging", DataTypeEnum.Virtual)
          {
            Vzorec = $"Bit({i + 15};'Status_Flags')"
          });
        propDescList.Add(new VirtualPropDesc("Freq", "", "Status", "Flagging", DataTypeEnum.Virtual)
        {
          Vzorec = "Bit(12;'Status_Flags')"
        });
        propDescList.Add(new VirtualPropDesc("FLEX", "", "Status", "Flagging", DataTypeEnum.Virtual)
        {
          Vzorec = "Bit(13;'Status_Flags')"
        });
        propDescList.Add(new VirtualPropDesc("Time", "", "Status", "Flagging", DataTypeEnum.Virtual)
        {
          Vzorec = "Bit(14;'Status_Flags')"
        });
        propDescList.Add(new VirtualPropDesc("10mTick", "", "Status", "Flagging", DataTypeEnum.Virtual)
        {
          Vzorec = "Bit(15;'Status_Flags')"
        });
        // Inserting at index+1 places the whole block directly after Status_Flags: UIP, Pst, Plt
        // and LW channels first, then the four word flags.
        props.InsertRange(index + 1, propDescList);
      }
      else
      {
        // This fallback builds the same channel and word virtuals under the group
        // "Status/Measurement" and reads them from Status_Measurement_Flags. When neither anchor
        // exists the method returns having added nothing.
        int index1 = props.FindIndex(a => a.PropName == "Status_Measurement_Flags");
        if (index1 < 0)
          return;
        if (HW_U > 3)
          HW_U = 3;
        List<PropDesc> propDescList = new List<PropDesc>();
        for (int i = 1; i <= HW_U; ++i)
          propDescList.Add(new VirtualPropDesc("UIP" + i.ToString(), "", "Status/Measurement", "Flagging", DataTypeEnum.Virtual)
          {
            Vzorec = $"Bit({i - 1};'Status_Measurement_Flags')"
          });
        for (int i = 1; i <= HW_U; ++i)
          propDescList.Add(new VirtualPropDesc("Pst" + i.ToString(), "", "Status/Measurement", "Flagging", DataTypeEnum.Virtual)
          {
            Vzorec = $"Bit({i + 3};'Status_Measurement_Flags')"
          });
        for (int i = 1; i <= HW_U; ++i)
          propDescList.Add(new VirtualPropDesc("Plt" + i.ToString(), "", "Status/Measurement", "Flagging", DataTypeEnum.Virtual)
          {
            Vzorec = $"Bit({i + 7};'Status_Measurement_Flags')"
          });
        for (int i = 1; i <= HW_U; ++i)
          propDescList.Add(new VirtualPropDesc("LW" + i.ToString(), "", "Status/Measurement", "Flagging", DataTypeEnum.Virtual)
          {
            Vzorec = $"Bit({i + 15};'Status_Measurement_Flags')"
          });
        propDescList.Add(new VirtualPropDesc("Freq", "", "Status/Measurement", "Flagging", DataTypeEnum.Virtual)
        {
          Vzorec = "Bit(12;'Status_Measurement_Flags')"
        });
        propDescList.Add(new VirtualPropDesc("FLEX", "", "Status/Measurement", "Flagging", DataTypeEnum.Virtual)
        {
          Vzorec = "Bit(13;'Status_Measurement_Flags')"
        });
        propDescList.Add(new VirtualPropDesc("Time", "", "Status/Measurement", "Flagging", DataTypeEnum.Virtual)
        {
          Vzorec = "Bit(14;'Status_Measurement_Flags')"
        });
        propDescList.Add(new VirtualPropDesc("10mTick", "", "Status/Measurement", "Flagging", DataTypeEnum.Virtual)
        {
          Vzorec = "Bit(15;'Status_Measurement_Flags')"
        });
        propDescList.Add(new VirtualPropDesc("SyncError", "", "Status/Measurement", "Flagging", DataTypeEnum.Virtual)
        {
          Vzorec = "Bit(20;'Status_Measurement_Flags')"
        });
        propDescList.Add(new VirtualPropDesc("SlaveTimeout", "", "Status/Measurement", "Flagging", DataTypeEnum.Virtual)
        {
          Vzorec = "Bit(21;'Status_Measurement_Flags')"
        });
        propDescList.Add(new VirtualPropDesc("ADCdesync", "", "Status/Measurement", "Flagging", DataTypeEnum.Virtual)
        {
          Vzorec = "Bit(22;'Status_Measurement_Flags')"
        });
        // As in the first branch, the block goes directly after its anchor, so the anchor's own
        // position in the list is unchanged.
        props.InsertRange(index1 + 1, propDescList);
      }
    }

    /// <summary>
    /// Returns "OK" when no bit is set. Otherwise it lists the high-word (overflow) channels and
    /// low-word (underflow) channels, separated by commas, and the trailing comma is cut off. For
    /// example, bits 32 and 4 give "Overflow:U1 Underflow:I1", with localized labels.
    /// </summary>
    public static string GetFlow(ulong val)
    {
      // The high 32 bits hold the overflow channels and the low 32 bits hold underflow. Both
      // halves use the same layout: U1-U4 on bits 0-3 and I1-I8 on bits 4-11. Bits 12-31 of either
      // half are not shown.
      bool hasOverflow = false;
      string overflow = global::Resources.GlobalTR.Overflow + ":";
      // The shift keeps only the upper word. For example, val 0x0000001000000001 gives high 0x10,
      // which is I1, and low 1, which is U1, so the result is "Overflow:I1 Underflow:U1" with
      // localized labels.
      uint high = (uint) (val >> 32);
      if ((high & 1U) == 1U)
      {
        overflow += "U1,";
        hasOverflow = true;
      }
      if ((high & 2U) == 2U)
      {
        overflow += "U2,";
        hasOverflow = true;
      }
      if ((high & 4U) == 4U)
      {
        overflow += "U3,";
        hasOverflow = true;
      }
      if ((high & 8U) == 8U)
      {
        overflow += "U4,";
        hasOverflow = true;
      }
      if ((high & 16U) == 16U)
      {
        overflow += "I1,";
        hasOverflow = true;
      }
      if ((high & 32U) == 32U)
      {
        overflow += "I2,";
        hasOverflow = true;
      }
      if ((high & 64U) == 64U)
      {
        overflow += "I3,";
        hasOverflow = true;
      }
      if ((high & 128U) == 128U)
      {
        overflow += "I4,";
        hasOverflow = true;
      }
      if ((high & 256U) == 256U)
      {
        overflow += "I5,";
        hasOverflow = true;
      }
      if ((high & 512U) == 512U)
      {
        overflow += "I6,";
        hasOverflow = true;
      }
      if ((high & 1024U) == 1024U)
      {
        overflow += "I7,";
        hasOverflow = true;
      }
      if ((high & 2048U) == 2048U)
      {
        overflow += "I8,";
        hasOverflow = true;
      }
      // Masking with uint.MaxValue keeps the lower word for the underflow channels, whatever the
      // upper word holds.
      uint low = (uint) (val & uint.MaxValue);
      bool hasUnderflow = false;
      string underflow = global::Resources.GlobalTR.Underflow + ":";
      if ((low & 1U) == 1U)
      {
        underflow += "U1,";
        hasUnderflow = true;
      }
      if ((low & 2U) == 2U)
      {
        underflow += "U2,";
        hasUnderflow = true;
      }
      if ((low & 4U) == 4U)
      {
        underflow += "U3,";
        hasUnderflow = true;
      }
      if ((low & 8U) == 8U)
      {
        underflow += "U4,";
        hasUnderflow = true;
      }
      if ((low & 16U) == 16U)
      {
        underflow += "I1,";
        hasUnderflow = true;
      }
      if ((low & 32U) == 32U)
      {
        underflow += "I2,";
        hasUnderflow = true;
      }
      if ((low & 64U) == 64U)
      {
        underflow += "I3,";
        hasUnderflow = true;
      }
      if ((low & 128U) == 128U)
      {
        underflow += "I4,";
        hasUnderflow = true;
      }
      if ((low & 256U) == 256U)
      {
        underflow += "I5,";
        hasUnderflow = true;
      }
      if ((low & 512U) == 512U)
      {
        underflow += "I6,";
        hasUnderflow = true;
      }
      if ((low & 1024U) == 1024U)
      {
        underflow += "I7,";
        hasUnderflow = true;
      }
      if ((low & 2048U) == 2048U)
      {
        underflow += "I8,";
        hasUnderflow = true;
      }
      // When a channel was added, this strips the trailing comma. When none was added, it strips
      // the colon instead, but that string is then never returned because its has-flag is false.
      overflow = overflow.Remove(overflow.Length - 1);
      underflow = underflow.Remove(underflow.Length - 1);
      // With both halves set, they are joined by one space, with overflow first. SetFlow reads
      // them back in either order because it finds each label on its own.
      if (hasOverflow)
        return hasUnderflow ? overflow + " " + underflow : overflow;
      return !hasUnderflow ? "OK" : underflow;
    }

    /// <summary>
    /// Parses GetFlow output. Channels have to appear in U1..U4, I1..I8 order, each taking 3
    /// characters ("U1,"), and a channel out of order stops the scan. The English label is tried
    /// first, then the localized one. "last" is the final index, so flow[pos+1] stays in range
    /// while pos &lt; last.
    /// </summary>
    public static ulong SetFlow(string flow)
    {
      if (flow == null || flow == "OK")
        return 0;
      ulong num = 0;
      int last = flow.Length - 1;
      string label = "Overflow:";
      // The English label is tried first, so text written while English was active still parses
      // after the language changes. The localized label is the fallback.
      int pos = flow.IndexOf(label);
      if (pos == -1)
      {
        label = global::Resources.GlobalTR.Overflow + ":";
        pos = flow.IndexOf(label);
      }
      if (pos >= 0)
      {
        // GetFlow puts no space after the colon, so after the label is skipped pos points straight
        // at the first channel letter.
        pos += label.Length;
        // Requiring pos < last means at least two characters follow the label, enough for the
        // letter and digit read at pos and pos+1.
        if (pos < last)
        {
          bool end = false;
          if (flow[pos] == 'U' && flow[pos + 1] == '1')
          {
            // Overflow channels sit in the upper word: U1 is 1<<32, each later channel doubles the
            // value, and I8 is 1<<43.
            num |= 4294967296UL;
            pos += 3;
            // Each channel takes three characters. For "Overflow:U1,U2" (length 14, last 13), pos
            // goes 9 to 12, the U2 test reads indexes 12 and 13, pos becomes 15, and end stops the
            // scan.
            end = pos >= last;
          }
          if (!end && flow[pos] == 'U' && flow[pos + 1] == '2')
          {
            num |= 8589934592UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'U' && flow[pos + 1] == '3')
          {
            num |= 17179869184UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'U' && flow[pos + 1] == '4')
          {
            num |= 34359738368UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'I' && flow[pos + 1] == '1')
          {
            num |= 68719476736UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'I' && flow[pos + 1] == '2')
          {
            num |= 137438953472UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'I' && flow[pos + 1] == '3')
          {
            num |= 274877906944UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'I' && flow[pos + 1] == '4')
          {
            num |= 549755813888UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'I' && flow[pos + 1] == '5')
          {
            num |= 1099511627776UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'I' && flow[pos + 1] == '6')
          {
            num |= 2199023255552UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'I' && flow[pos + 1] == '7')
          {
            num |= 4398046511104UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'I' && flow[pos + 1] == '8')
            num |= 8796093022208UL;
        }
      }
      // The capital O means "Overflow:" never matches inside "Underflow:", so each half's label
      // search finds only its own label.
      label = "Underflow:";
      pos = flow.IndexOf(label);
      if (pos == -1)
      {
        label = global::Resources.GlobalTR.Underflow + ":";
        pos = flow.IndexOf(label);
      }
      if (pos >= 0)
      {
        pos += label.Length;
        if (pos < last)
        {
          bool end = false;
          if (flow[pos] == 'U' && flow[pos + 1] == '1')
          {
            // Underflow channels use the lower word with the same order: U1 is bit 0 and I8 is bit
            // 11, so "Underflow:I1" gives 16.
            num |= 1UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'U' && flow[pos + 1] == '2')
          {
            num |= 2UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'U' && flow[pos + 1] == '3')
          {
            num |= 4UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'U' && flow[pos + 1] == '4')
          {
            num |= 8UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'I' && flow[pos + 1] == '1')
          {
            num |= 16UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'I' && flow[pos + 1] == '2')
          {
            num |= 32UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'I' && flow[pos + 1] == '3')
          {
            num |= 64UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'I' && flow[pos + 1] == '4')
          {
            num |= 128UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'I' && flow[pos + 1] == '5')
          {
            num |= 256UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'I' && flow[pos + 1] == '6')
          {
            num |= 512UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'I' && flow[pos + 1] == '7')
          {
            num |= 1024UL;
            pos += 3;
            end = pos >= last;
          }
          if (!end && flow[pos] == 'I' && flow[pos + 1] == '8')
            num |= 2048UL;
        }
      }
      return num;
    }

    public static void AddFlowProps(List<PropDesc> props, int HW_U, int HW_I)
    {
      if (HW_U <= 0 && HW_I <= 0)
        return;
      int index = props.FindIndex(a => a.PropName == "Status_Flow");
      if (index >= 0)
      {
        List<PropDesc> propDescList = new List<PropDesc>();
        // 0xF00000000 covers bits 32-35, the overflow U1-U4 bits, and 0xFF000000000 covers bits
        // 36-43, the overflow I1-I8 bits, so each aggregate shows whether any channel of that kind
        // clipped.
        if (HW_U > 0)
          propDescList.Add(new VirtualPropDesc("U", "", "Status", "ADC Clipping", DataTypeEnum.Virtual)
          {
            Vzorec = "BitsMask(0xF00000000;'Status_Flow')"
          });
        if (HW_I > 0)
          propDescList.Add(new VirtualPropDesc("I", "", "Status", "ADC Clipping", DataTypeEnum.Virtual)
          {
            Vzorec = "BitsMask(0xFF000000000;'Status_Flow')"
          });
        // Bit(i+31) maps U1 to bit 32 and U4 to bit 35, inside the U mask above.
        for (int i = 1; i <= HW_U; ++i)
          propDescList.Add(new VirtualPropDesc("U" + i.ToString(), "", "Status", "ADC Clipping", DataTypeEnum.Virtual)
          {
            Vzorec = $"Bit({i + 31};'Status_Flow')"
          });
        for (int i = 1; i <= HW_I; ++i)
          propDescList.Add(new VirtualPropDesc("I" + i.ToString(), "", "Status", "ADC Clipping", DataTypeEnum.Virtual)
          {
            Vzorec = $"Bit({i + 35};'Status_Flow')"
          });
        // 0xF covers bits 0-3 (underflow U1-U4) and 0xFF0 covers bits 4-11 (underflow I1-I8).
        if (HW_U > 0)
          propDescList.Add(new VirtualPropDesc("U", "", "Status", "ADC Zeroing", DataTypeEnum.Virtual)
          {
            Vzorec = "BitsMask(0xF;'Status_Flow')"
          });
        if (HW_I > 0)
          propDescList.Add(new VirtualPropDesc("I", "", "Status", "ADC Zeroing", DataTypeEnum.Virtual)
          {
            Vzorec = "BitsMask(0xFF0;'Status_Flow')"
          });
        // In the lower word U1 is bit 0, so Bit(i-1) matches the underflow layout that GetFlow
        // decodes.
        for (int i = 1; i <= HW_U; ++i)
          propDescList.Add(new VirtualPropDesc("U" + i.ToString(), "", "Status", "ADC Zeroing", DataTypeEnum.Virtual)
          {
            Vzorec = $"Bit({i - 1};'Status_Flow')"
          });
        // Bit(i+3) puts I1 on bit 4, directly after the four voltage bits.
        for (int i = 1; i <= HW_I; ++i)
          propDescList.Add(new VirtualPropDesc("I" + i.ToString(), "", "Status", "ADC Zeroing", DataTypeEnum.Virtual)
          {
            Vzorec = $"Bit({i + 3};'Status_Flow')"
          });
        // The block goes directly after Status_Flow. The order is: clipping aggregates, clipping
        // channels, zeroing aggregates, zeroing channels.
        props.InsertRange(index + 1, propDescList);
      }
      else
      {
        // Tried only when Status_Flow is absent. It builds the same bit layout under
        // "Status/Measurement" from Status_Measurement_Flow, and returns without change when that
        // anchor is also missing.
        int index1 = props.FindIndex(a => a.PropName == "Status_Measurement_Flow");
        if (index1 < 0)
          return;
        List<PropDesc> propDescList = new List<PropDesc>();
        if (HW_U > 0)
          propDescList.Add(new VirtualPropDesc("U", "", "Status/Measurement", "ADC Clipping", DataTypeEnum.Virtual)
          {
            Vzorec = "BitsMask(0xF00000000;'Status_Measurement_Flow')"
          });
        if (HW_I > 0)
          propDescList.Add(new VirtualPropDesc("I", "", "Status/Measurement", "ADC Clipping", DataTypeEnum.Virtual)
          {
            Vzorec = "BitsMask(0xFF000000000;'Status_Measurement_Flow')"
          });
        for (int i = 1; i <= HW_U; ++i)
          propDescList.Add(new VirtualPropDesc("U" + i.ToString(), "", "Status/Measurement", "ADC Clipping", DataTypeEnum.Virtual)
          {
            Vzorec = $"Bit({i + 31};'Status_Measurement_Flow')"
          });
        for (int i = 1; i <= HW_I; ++i)
          propDescList.Add(new VirtualPropDesc("I" + i.ToString(), "", "Status/Measurement", "ADC Clipping", DataTypeEnum.Virtual)
          {
            Vzorec = $"Bit({i + 35};'Status_Measurement_Flow')"
          });
        if (HW_U > 0)
          propDescList.Add(new VirtualPropDesc("U", "", "Status/Measurement", "ADC Zeroing", DataTypeEnum.Virtual)
          {
            Vzorec = "BitsMask(0xF;'Status_Measurement_Flow')"
          });
        if (HW_I > 0)
          propDescList.Add(new VirtualPropDesc("I", "", "Status/Measurement", "ADC Zeroing", DataTypeEnum.Virtual)
          {
            Vzorec = "BitsMask(0xFF0;'Status_Measurement_Flow')"
          });
        for (int i = 1; i <= HW_U; ++i)
          propDescList.Add(new VirtualPropDesc("U" + i.ToString(), "", "Status/Measurement", "ADC Zeroing", DataTypeEnum.Virtual)
          {
            Vzorec = $"Bit({i - 1};'Status_Measurement_Flow')"
          });
        for (int i = 1; i <= HW_I; ++i)
          propDescList.Add(new VirtualPropDesc("I" + i.ToString(), "", "Status/Measurement", "ADC Zeroing", DataTypeEnum.Virtual)
          {
            Vzorec = $"Bit({i + 3};'Status_Measurement_Flow')"
          });
        props.InsertRange(index1 + 1, propDescList);
      }
    }

    /// <summary>
    /// Adds sums and extremes per quadrant. Quadrants i and iv give P+, ii and iii give P-, and all
    /// four give |P|. For Q, i with iii gives L, ii with iv gives C, i with ii gives +, and iii
    /// with iv gives -. Each block goes in front of its own first quadrant property, so an
    /// InsertRange moves the indices found earlier. That is why each prefix is looked up again.
    /// </summary>
    public static void AddQ4Props(List<PropDesc> props)
    {
      // The FindIndex lambdas capture the sPrefix variable and not its current value. Each later
      // assignment to sPrefix therefore changes what the next search looks for, and the addTotals
      // search still uses "P4Q_avg_" because it runs before the first reassignment.
      string sPrefix = "P4Q_avg_";
      // Keeps the averaged P prefix for the power-factor formulas at the end, after sPrefix has
      // moved on to the other sets.
      string pAvgPrefix = sPrefix;
      int index = props.FindIndex(a => a.PropName == sPrefix + "3Pⅰ");
      bool addTotals;
      if (index != -1)
      {
        List<PropDesc> propDescList = new List<PropDesc>();
        // Unit, group, subgroup and data type are copied from the 3Pⅰ anchor, so each virtual is
        // listed beside the stored quadrant values and shares their unit.
        PropDesc prop = props[index];
        // The formula syntax quotes each property name and joins the names with '+'. For prefix
        // "P4Q_avg_" this gives 'P4Q_avg_3Pⅰ'+'P4Q_avg_3Pⅳ'.
        propDescList.Add(new VirtualPropDesc("3P+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "3Pⅰ'+'" + sPrefix + "3Pⅳ'"
        });
        propDescList.Add(new VirtualPropDesc("3P-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "3Pⅱ'+'" + sPrefix + "3Pⅲ'"
        });
        propDescList.Add(new VirtualPropDesc("|3P|", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "3Pⅰ'+'" + sPrefix + "3Pⅱ'+'" + sPrefix + "3Pⅲ'+'" + sPrefix + "3Pⅳ'"
        });
        // Per-phase entries follow the three-phase totals in this order: P1-P3 positive, P1-P3
        // negative, then |P1|-|P3|, with the same quadrant pairs as the totals.
        propDescList.Add(new VirtualPropDesc("P1+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "P1ⅰ'+'" + sPrefix + "P1ⅳ'"
        });
        propDescList.Add(new VirtualPropDesc("P2+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "P2ⅰ'+'" + sPrefix + "P2ⅳ'"
        });
        propDescList.Add(new VirtualPropDesc("P3+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "P3ⅰ'+'" + sPrefix + "P3ⅳ'"
        });
        propDescList.Add(new VirtualPropDesc("P1-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "P1ⅱ'+'" + sPrefix + "P1ⅲ'"
        });
        propDescList.Add(new VirtualPropDesc("P2-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "P2ⅱ'+'" + sPrefix + "P2ⅲ'"
        });
        propDescList.Add(new VirtualPropDesc("P3-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "P3ⅱ'+'" + sPrefix + "P3ⅲ'"
        });
        propDescList.Add(new VirtualPropDesc("|P1|", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "P1ⅰ'+'" + sPrefix + "P1ⅱ'+'" + sPrefix + "P1ⅲ'+'" + sPrefix + "P1ⅳ'"
        });
        propDescList.Add(new VirtualPropDesc("|P2|", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "P2ⅰ'+'" + sPrefix + "P2ⅱ'+'" + sPrefix + "P2ⅲ'+'" + sPrefix + "P2ⅳ'"
        });
        propDescList.Add(new VirtualPropDesc("|P3|", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "P3ⅰ'+'" + sPrefix + "P3ⅱ'+'" + sPrefix + "P3ⅲ'+'" + sPrefix + "P3ⅳ'"
        });
        props.InsertRange(index, propDescList);
      }
      // After the avg insert, addTotals is true when no averaged 3P+ exists. The max and min blocks
      // add their own 3P+/3P- and 3Q totals only when it is true. Their |3P| formulas always refer
      // to max/min 3P+ and 3P- names.
      addTotals = props.FindIndex(a => a.PropName == sPrefix + "3P+") == -1;
      sPrefix = "P4Q_max_";
      index = props.FindIndex(a => a.PropName == sPrefix + "3Pⅰ");
      if (index != -1)
      {
        List<PropDesc> propDescList = new List<PropDesc>();
        PropDesc prop = props[index];
        // Max entries combine two quadrant maxima with Max(a;b), using ';' to separate the
        // arguments. The 3P+ and 3P- totals are added only when the averaged block has not already
        // supplied them.
        if (addTotals)
          propDescList.Add(new VirtualPropDesc("3P+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
          {
            Vzorec = "Max('" + sPrefix + "3Pⅰ';'" + sPrefix + "3Pⅳ')"
          });
        if (addTotals)
          propDescList.Add(new VirtualPropDesc("3P-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
          {
            Vzorec = "Max('" + sPrefix + "3Pⅱ';'" + sPrefix + "3Pⅲ')"
          });
        propDescList.Add(new VirtualPropDesc("|3P|", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "3P+';'" + sPrefix + "3P-')"
        });
        propDescList.Add(new VirtualPropDesc("P1+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "P1ⅰ';'" + sPrefix + "P1ⅳ')"
        });
        propDescList.Add(new VirtualPropDesc("P2+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "P2ⅰ';'" + sPrefix + "P2ⅳ')"
        });
        propDescList.Add(new VirtualPropDesc("P3+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "P3ⅰ';'" + sPrefix + "P3ⅳ')"
        });
        propDescList.Add(new VirtualPropDesc("P1-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "P1ⅱ';'" + sPrefix + "P1ⅲ')"
        });
        propDescList.Add(new VirtualPropDesc("P2-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "P2ⅱ';'" + sPrefix + "P2ⅲ')"
        });
        propDescList.Add(new VirtualPropDesc("P3-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "P3ⅱ';'" + sPrefix + "P3ⅲ')"
        });
        // Each per-phase absolute maximum is the larger of that phase's P+ and P- maxima built
        // just above, so these names have to come out of this same block.
        propDescList.Add(new VirtualPropDesc("|P1|", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "P1+';'" + sPrefix + "P1-')"
        });
        propDescList.Add(new VirtualPropDesc("|P2|", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "P2+';'" + sPrefix + "P2-')"
        });
        propDescList.Add(new VirtualPropDesc("|P3|", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "P3+';'" + sPrefix + "P3-')"
        });
        props.InsertRange(index, propDescList);
      }
      sPrefix = "P4Q_min_";
      index = props.FindIndex(a => a.PropName == sPrefix + "3Pⅰ");
      if (index != -1)
      {
        List<PropDesc> propDescList = new List<PropDesc>();
        PropDesc prop = props[index];
        // Built the same way as the max block, with Min4Q in place of Max and the same addTotals
        // condition on the 3P totals.
        if (addTotals)
          propDescList.Add(new VirtualPropDesc("3P+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
          {
            Vzorec = "Min4Q('" + sPrefix + "3Pⅰ';'" + sPrefix + "3Pⅳ')"
          });
        if (addTotals)
          propDescList.Add(new VirtualPropDesc("3P-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
          {
            Vzorec = "Min4Q('" + sPrefix + "3Pⅱ';'" + sPrefix + "3Pⅲ')"
          });
        propDescList.Add(new VirtualPropDesc("|3P|", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "3P+';'" + sPrefix + "3P-')"
        });
        propDescList.Add(new VirtualPropDesc("P1+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "P1ⅰ';'" + sPrefix + "P1ⅳ')"
        });
        propDescList.Add(new VirtualPropDesc("P2+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "P2ⅰ';'" + sPrefix + "P2ⅳ')"
        });
        propDescList.Add(new VirtualPropDesc("P3+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "P3ⅰ';'" + sPrefix + "P3ⅳ')"
        });
        propDescList.Add(new VirtualPropDesc("P1-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "P1ⅱ';'" + sPrefix + "P1ⅲ')"
        });
        propDescList.Add(new VirtualPropDesc("P2-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "P2ⅱ';'" + sPrefix + "P2ⅲ')"
        });
        propDescList.Add(new VirtualPropDesc("P3-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "P3ⅱ';'" + sPrefix + "P3ⅲ')"
        });
        propDescList.Add(new VirtualPropDesc("|P1|", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "P1+';'" + sPrefix + "P1-')"
        });
        propDescList.Add(new VirtualPropDesc("|P2|", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "P2+';'" + sPrefix + "P2-')"
        });
        propDescList.Add(new VirtualPropDesc("|P3|", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "P3+';'" + sPrefix + "P3-')"
        });
        props.InsertRange(index, propDescList);
      }
      // The averaged Q block has no addTotals gate. It always adds the 3Q totals (L, C, + and -)
      // and then the L, C, + and - entries for each of phases 1-3, sixteen entries in all.
      sPrefix = "Q4Q_avg_";
      index = props.FindIndex(a => a.PropName == sPrefix + "3Qⅰ");
      if (index != -1)
      {
        List<PropDesc> propDescList = new List<PropDesc>();
        PropDesc prop = props[index];
        // With prefix "Q4Q_avg_", 3QL becomes 'Q4Q_avg_3Qⅰ'+'Q4Q_avg_3Qⅲ', following the quadrant
        // pairs set out in the method summary.
        propDescList.Add(new VirtualPropDesc("3QL", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "3Qⅰ'+'" + sPrefix + "3Qⅲ'"
        });
        propDescList.Add(new VirtualPropDesc("3QC", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "3Qⅱ'+'" + sPrefix + "3Qⅳ'"
        });
        propDescList.Add(new VirtualPropDesc("3Q+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "3Qⅰ'+'" + sPrefix + "3Qⅱ'"
        });
        propDescList.Add(new VirtualPropDesc("3Q-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "3Qⅲ'+'" + sPrefix + "3Qⅳ'"
        });
        propDescList.Add(new VirtualPropDesc("Q1L", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "Q1ⅰ'+'" + sPrefix + "Q1ⅲ'"
        });
        propDescList.Add(new VirtualPropDesc("Q2L", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "Q2ⅰ'+'" + sPrefix + "Q2ⅲ'"
        });
        propDescList.Add(new VirtualPropDesc("Q3L", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "Q3ⅰ'+'" + sPrefix + "Q3ⅲ'"
        });
        propDescList.Add(new VirtualPropDesc("Q1C", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "Q1ⅱ'+'" + sPrefix + "Q1ⅳ'"
        });
        propDescList.Add(new VirtualPropDesc("Q2C", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "Q2ⅱ'+'" + sPrefix + "Q2ⅳ'"
        });
        propDescList.Add(new VirtualPropDesc("Q3C", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "Q3ⅱ'+'" + sPrefix + "Q3ⅳ'"
        });
        propDescList.Add(new VirtualPropDesc("Q1+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "Q1ⅰ'+'" + sPrefix + "Q1ⅱ'"
        });
        propDescList.Add(new VirtualPropDesc("Q2+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "Q2ⅰ'+'" + sPrefix + "Q2ⅱ'"
        });
        propDescList.Add(new VirtualPropDesc("Q3+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "Q3ⅰ'+'" + sPrefix + "Q3ⅱ'"
        });
        propDescList.Add(new VirtualPropDesc("Q1-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "Q1ⅲ'+'" + sPrefix + "Q1ⅳ'"
        });
        propDescList.Add(new VirtualPropDesc("Q2-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "Q2ⅲ'+'" + sPrefix + "Q2ⅳ'"
        });
        propDescList.Add(new VirtualPropDesc("Q3-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "'" + sPrefix + "Q3ⅲ'+'" + sPrefix + "Q3ⅳ'"
        });
        props.InsertRange(index, propDescList);
      }
      sPrefix = "Q4Q_max_";
      index = props.FindIndex(a => a.PropName == sPrefix + "3Qⅰ");
      if (index != -1)
      {
        List<PropDesc> propDescList = new List<PropDesc>();
        PropDesc prop = props[index];
        // The same addTotals flag, which was decided by the averaged P block, also gates the four
        // 3Q totals here and in the min block.
        if (addTotals)
          propDescList.Add(new VirtualPropDesc("3QL", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
          {
            Vzorec = "Max('" + sPrefix + "3Qⅰ';'" + sPrefix + "3Qⅲ')"
          });
        if (addTotals)
          propDescList.Add(new VirtualPropDesc("3QC", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
          {
            Vzorec = "Max('" + sPrefix + "3Qⅱ';'" + sPrefix + "3Qⅳ')"
          });
        if (addTotals)
          propDescList.Add(new VirtualPropDesc("3Q+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
          {
            Vzorec = "Max('" + sPrefix + "3Qⅰ';'" + sPrefix + "3Qⅱ')"
          });
        if (addTotals)
          propDescList.Add(new VirtualPropDesc("3Q-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
          {
            Vzorec = "Max('" + sPrefix + "3Qⅲ';'" + sPrefix + "3Qⅳ')"
          });
        // Per-phase Q maxima are always added, with the quadrant pairs i with iii, ii with iv, i
        // with ii, and iii with iv, in the same order as the averaged block.
        propDescList.Add(new VirtualPropDesc("Q1L", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "Q1ⅰ';'" + sPrefix + "Q1ⅲ')"
        });
        propDescList.Add(new VirtualPropDesc("Q2L", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "Q2ⅰ';'" + sPrefix + "Q2ⅲ')"
        });
        propDescList.Add(new VirtualPropDesc("Q3L", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "Q3ⅰ';'" + sPrefix + "Q3ⅲ')"
        });
        propDescList.Add(new VirtualPropDesc("Q1C", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "Q1ⅱ';'" + sPrefix + "Q1ⅳ')"
        });
        propDescList.Add(new VirtualPropDesc("Q2C", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "Q2ⅱ';'" + sPrefix + "Q2ⅳ')"
        });
        propDescList.Add(new VirtualPropDesc("Q3C", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "Q3ⅱ';'" + sPrefix + "Q3ⅳ')"
        });
        propDescList.Add(new VirtualPropDesc("Q1+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "Q1ⅰ';'" + sPrefix + "Q1ⅱ')"
        });
        propDescList.Add(new VirtualPropDesc("Q2+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "Q2ⅰ';'" + sPrefix + "Q2ⅱ')"
        });
        propDescList.Add(new VirtualPropDesc("Q3+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "Q3ⅰ';'" + sPrefix + "Q3ⅱ')"
        });
        propDescList.Add(new VirtualPropDesc("Q1-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "Q1ⅲ';'" + sPrefix + "Q1ⅳ')"
        });
        propDescList.Add(new VirtualPropDesc("Q2-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "Q2ⅲ';'" + sPrefix + "Q2ⅳ')"
        });
        propDescList.Add(new VirtualPropDesc("Q3-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Max('" + sPrefix + "Q3ⅲ';'" + sPrefix + "Q3ⅳ')"
        });
        props.InsertRange(index, propDescList);
      }
      sPrefix = "Q4Q_min_";
      index = props.FindIndex(a => a.PropName == sPrefix + "3Qⅰ");
      if (index != -1)
      {
        List<PropDesc> propDescList = new List<PropDesc>();
        PropDesc prop = props[index];
        // Mirrors the max Q block with Min4Q, including the addTotals gate on the four 3Q totals.
        if (addTotals)
          propDescList.Add(new VirtualPropDesc("3QL", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
          {
            Vzorec = "Min4Q('" + sPrefix + "3Qⅰ';'" + sPrefix + "3Qⅲ')"
          });
        if (addTotals)
          propDescList.Add(new VirtualPropDesc("3QC", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
          {
            Vzorec = "Min4Q('" + sPrefix + "3Qⅱ';'" + sPrefix + "3Qⅳ')"
          });
        if (addTotals)
          propDescList.Add(new VirtualPropDesc("3Q+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
          {
            Vzorec = "Min4Q('" + sPrefix + "3Qⅰ';'" + sPrefix + "3Qⅱ')"
          });
        if (addTotals)
          propDescList.Add(new VirtualPropDesc("3Q-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
          {
            Vzorec = "Min4Q('" + sPrefix + "3Qⅲ';'" + sPrefix + "3Qⅳ')"
          });
        propDescList.Add(new VirtualPropDesc("Q1L", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "Q1ⅰ';'" + sPrefix + "Q1ⅲ')"
        });
        propDescList.Add(new VirtualPropDesc("Q2L", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "Q2ⅰ';'" + sPrefix + "Q2ⅲ')"
        });
        propDescList.Add(new VirtualPropDesc("Q3L", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "Q3ⅰ';'" + sPrefix + "Q3ⅲ')"
        });
        propDescList.Add(new VirtualPropDesc("Q1C", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "Q1ⅱ';'" + sPrefix + "Q1ⅳ')"
        });
        propDescList.Add(new VirtualPropDesc("Q2C", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "Q2ⅱ';'" + sPrefix + "Q2ⅳ')"
        });
        propDescList.Add(new VirtualPropDesc("Q3C", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "Q3ⅱ';'" + sPrefix + "Q3ⅳ')"
        });
        propDescList.Add(new VirtualPropDesc("Q1+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "Q1ⅰ';'" + sPrefix + "Q1ⅱ')"
        });
        propDescList.Add(new VirtualPropDesc("Q2+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "Q2ⅰ';'" + sPrefix + "Q2ⅱ')"
        });
        propDescList.Add(new VirtualPropDesc("Q3+", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "Q3ⅰ';'" + sPrefix + "Q3ⅱ')"
        });
        propDescList.Add(new VirtualPropDesc("Q1-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "Q1ⅲ';'" + sPrefix + "Q1ⅳ')"
        });
        propDescList.Add(new VirtualPropDesc("Q2-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "Q2ⅲ';'" + sPrefix + "Q2ⅳ')"
        });
        propDescList.Add(new VirtualPropDesc("Q3-", prop.Unit, prop.Group, prop.SubGroup, prop.DataType)
        {
          Vzorec = "Min4Q('" + sPrefix + "Q3ⅲ';'" + sPrefix + "Q3ⅳ')"
        });
        props.InsertRange(index, propDescList);
      }
      // Power factor virtuals need the averaged S-set. They are inserted after S4Q_avg_S3-, and
      // they divide the averaged P+/- totals built above by the S+/- values. When S3- is missing,
      // no PF virtuals are added.
      sPrefix = "S4Q_avg_";
      // Kept separately so that the PF formulas below name the S set even though sPrefix is not
      // reassigned again.
      string sAvgPrefix = sPrefix;
      // The PF block is anchored on the last averaged S entry, S3-, and the method returns here
      // without PF entries when that entry is absent.
      index = props.FindIndex(a => a.PropName == sPrefix + "S3-");
      if (index == -1)
        return;
      List<PropDesc> pfList = new List<PropDesc>();
      // Subgroup and data type come from the S3- anchor, while the group is fixed to "PF4Q" and
      // the unit is left empty because a ratio has none.
      PropDesc propDesc = props[index];
      // For example, 3PF+ becomes 'P4Q_avg_3P+'/'S4Q_avg_3S+'. The numerator names refer to the
      // averaged P+/- totals the first block adds.
      pfList.Add(new VirtualPropDesc("3PF+", "", "PF4Q", propDesc.SubGroup, propDesc.DataType)
      {
        Vzorec = "'" + pAvgPrefix + "3P+'/'" + sAvgPrefix + "3S+'"
      });
      pfList.Add(new VirtualPropDesc("3PF-", "", "PF4Q", propDesc.SubGroup, propDesc.DataType)
      {
        Vzorec = "'" + pAvgPrefix + "3P-'/'" + sAvgPrefix + "3S-'"
      });
      pfList.Add(new VirtualPropDesc("PF1+", "", "PF4Q", propDesc.SubGroup, propDesc.DataType)
      {
        Vzorec = "'" + pAvgPrefix + "P1+'/'" + sAvgPrefix + "S1+'"
      });
      pfList.Add(new VirtualPropDesc("PF2+", "", "PF4Q", propDesc.SubGroup, propDesc.DataType)
      {
        Vzorec = "'" + pAvgPrefix + "P2+'/'" + sAvgPrefix + "S2+'"
      });
      pfList.Add(new VirtualPropDesc("PF3+", "", "PF4Q", propDesc.SubGroup, propDesc.DataType)
      {
        Vzorec = "'" + pAvgPrefix + "P3+'/'" + sAvgPrefix + "S3+'"
      });
      pfList.Add(new VirtualPropDesc("PF1-", "", "PF4Q", propDesc.SubGroup, propDesc.DataType)
      {
        Vzorec = "'" + pAvgPrefix + "P1-'/'" + sAvgPrefix + "S1-'"
      });
      pfList.Add(new VirtualPropDesc("PF2-", "", "PF4Q", propDesc.SubGroup, propDesc.DataType)
      {
        Vzorec = "'" + pAvgPrefix + "P2-'/'" + sAvgPrefix + "S2-'"
      });
      pfList.Add(new VirtualPropDesc("PF3-", "", "PF4Q", propDesc.SubGroup, propDesc.DataType)
      {
        Vzorec = "'" + pAvgPrefix + "P3-'/'" + sAvgPrefix + "S3-'"
      });
      // Unlike the P and Q blocks, which go in front of their anchor, the PF block goes right
      // after S3-.
      props.InsertRange(index + 1, pfList);
    }

    /// <summary>
    /// Reshapes energy-register descriptors whose names start with T and a tariff number. First it
    /// counts tariffs and phases, then moves the stored quadrant registers into per-tariff groups.
    /// Next it builds virtual totals, net, absolute, apparent and power-factor entries for each
    /// tariff, plus cross-tariff sums when there are several tariffs. Finally it sorts the new
    /// entries and inserts them as one block.
    /// </summary>
    public static void AddELProps(List<PropDesc> props)
    {
      // Tcnt ends as the highest tariff 1-8 for which any of the four name forms exists, and Icnt
      // as the highest phase index seen on tariff 1. Both stay 0 when nothing matches, and then no
      // regrouping or virtual is produced.
      float Tcnt = 0.0f;
      float Icnt = 0.0f;
      List<PropDesc> nProps = new List<PropDesc>();
      // The loop runs i from 1 to 8, so tariffs and phases above 8 are not counted.
      for (int i = 1; i < 9; ++i)
      {
        if (props.FindIndex(a => a.PropName == string.Format("T{0}_+Ai", i)) != -1)
          Tcnt = i;
        if (props.FindIndex(a => a.PropName == string.Format("T{0}_+A", i)) != -1)
          Tcnt = i;
        if (props.FindIndex(a => a.PropName == string.Format("T{0}_+Ai1", i)) != -1)
          Tcnt = i;
        if (props.FindIndex(a => a.PropName == string.Format("T{0}_+A1", i)) != -1)
          Tcnt = i;
        // Phases are counted only from tariff 1's names, and that one Icnt is used for every
        // tariff when phase copies are renamed or created.
        if (props.FindIndex(a => a.PropName == string.Format("T1_+Ai{0}", i)) != -1)
          Icnt = i;
        if (props.FindIndex(a => a.PropName == string.Format("T1_+A{0}", i)) != -1)
          Icnt = i;
      }
      // Orders the new virtuals by tariff, then energy group, then totals before per-phase
      // entries, then quantity name, then phase number. Two UniPropDesc compare by id only.
      int SortEL(PropDesc A, PropDesc B)
      {
        // Reference equality handles a descriptor compared with itself, which some sort
        // implementations do.
        if (A == B)
          return 0;
        if (A is UniPropDesc && B is UniPropDesc)
          return A.id.CompareTo(B.id);
        // Tariff rank comes first, so every T1 entry sorts before every T2 entry no matter which
        // quantity it holds.
        if (GetTarif(A.Group) < GetTarif(B.Group))
          return -1;
        if (GetTarif(A.Group) > GetTarif(B.Group))
          return 1;
        if (GetGroup(A.Group) < GetGroup(B.Group))
          return -1;
        if (GetGroup(A.Group) > GetGroup(B.Group))
          return 1;
        if (GetPhase3(A.UserName) < GetPhase3(B.UserName))
          return -1;
        if (GetPhase3(A.UserName) > GetPhase3(B.UserName))
          return 1;
        if (GetName(A.UserName) < GetName(B.UserName))
          return -1;
        if (GetName(A.UserName) > GetName(B.UserName))
          return 1;
        if (GetPhase(A.UserName) < GetPhase(B.UserName))
          return -1;
        return GetPhase(A.UserName) > GetPhase(B.UserName) ? 1 : 0;
      }
      // A plain "T/" group is checked first and ranks 0, the same as an unknown group.
      int GetTarif(string s)
      {
        if (s.Contains("T/"))
          return 0;
        if (s.Contains("T1/"))
          return 1;
        if (s.Contains("T2/"))
          return 2;
        if (s.Contains("T3/"))
          return 3;
        if (s.Contains("T4/"))
          return 4;
        if (s.Contains("T5/"))
          return 5;
        if (s.Contains("T6/"))
          return 6;
        if (s.Contains("T7/"))
          return 7;
        // Tariff numbers are tested in ascending order, and the first one found in the group text
        // decides the rank.
        return s.Contains("T8/") ? 8 : 0;
      }
      // Called by SortEL with a string, so this local GetPhase(string) is used and not the static
      // GetPhase(byte). It returns the first digit found when testing 1 through 8, and 0 for a
      // name without a digit such as "|A|".
      int GetPhase(string s)
      {
        if (s.Contains("1"))
          return 1;
        if (s.Contains("2"))
          return 2;
        if (s.Contains("3"))
          return 3;
        if (s.Contains("4"))
          return 4;
        if (s.Contains("5"))
          return 5;
        if (s.Contains("6"))
          return 6;
        if (s.Contains("7"))
          return 7;
        return s.Contains("8") ? 8 : 0;
      }
      // Returns 1 for any name carrying a phase digit and 0 otherwise. This places a group's total
      // ahead of its per-phase entries.
      int GetPhase3(string s)
      {
        if (s.Contains("1"))
          return 1;
        if (s.Contains("2"))
          return 1;
        if (s.Contains("3"))
          return 1;
        if (s.Contains("4"))
          return 1;
        if (s.Contains("5"))
          return 1;
        if (s.Contains("6"))
          return 1;
        if (s.Contains("7"))
          return 1;
        return s.Contains("8") ? 1 : 0;
      }
      // Ranks by the text after the first '/'. For example, "T2/Aq" becomes "Aq" and ranks 50, and
      // a group with no '/' or no text ranks last at 10000.
      int GetGroup(string s)
      {
        if (string.IsNullOrEmpty(s))
          return 10000;
        if (s.IndexOf('/') == -1)
          return 10000;
        s = s.Remove(0, s.IndexOf('/') + 1);
        switch (s)
        {
          case "+A":
            return 10;
          case "-A":
            return 20;
          case "+R-R":
            return 30;
          case "RiRc":
            return 40;
          case "Aq":
            return 50;
          case "Rq":
            return 60;
          case "+PF-PF":
            return 70;
          case "A":
            return 80;
          case "|A|":
            return 90;
          case "+S-S":
            return 100;
          default:
            return 10000;
        }
      }
      // Removes the digits so that a quantity and its per-phase copies get the same rank. Names
      // that are not listed sort last at 10000.
      int GetName(string s)
      {
        // For example, "+Ai3" becomes "+Ai" and ranks 10. Removing digits also strips nothing
        // else, so "+S-S" names like "+S" keep their sign.
        if (string.IsNullOrEmpty(s))
          return 10000;
        s = s.Replace("1", "").Replace("2", "").Replace("3", "").Replace("4", "").Replace("5", "").Replace("6", "").Replace("7", "").Replace("8", "");
        switch (s)
        {
          case "+Ai":
            return 10;
          case "-Ac":
            return 20;
          case "-Ai":
            return 30;
          case "+Ac":
            return 40;
          case "+Ri":
            return 50;
          case "+Rc":
            return 60;
          case "-Ri":
            return 70;
          case "-Rc":
            return 80;
          // Plain +A, -A, A and |A| are not listed and rank 10000, but each one sits alone in its
          // own group, so the group rank already orders them.
          case "+R":
            return 100;
          case "-R":
            return 110;
          case "Ri":
            return 120;
          case "Rc":
            return 130;
          case "+PF":
            return 140;
          case "-PF":
            return 150;
          case "+S":
            return 160;
          case "-S":
            return 170;
          default:
            return 10000;
        }
      }
      // Regroups tariff t's stored quantity and its per-phase copies (pn1..pnIcnt) into the group
      // "T{t+1}/group", or "T/group" when there is just one tariff. PropName is rebuilt as
      // Group_UserName, so the formulas added afterwards have to use that new naming.
      void MoveToTarifGroup(string pn, int t, string group)
      {
        // With a single tariff the group prefix is plain "T", which matches the names the virtual
        // formulas build with the same rule below.
        string tarif = Tcnt == 1.0f ? "T" : string.Format("T{0}", t + 1);
        // Find returns the first match or null, so a register that is absent for this tariff is
        // skipped without error.
        PropDesc propDesc = props.Find(a => a.PropName == pn);
        if (propDesc != null)
        {
          propDesc.Group = tarif + "/" + group;
          // PropName is rebuilt from the new group and the UserName. A UserName of "+Ai" in group
          // "T2/Aq" would give "T2/Aq_+Ai", which is the form the formulas in this method quote.
          propDesc.PropName = propDesc.Group + "_" + propDesc.UserName;
        }
        // Phase copies are expected as the base name plus a digit, such as "T1_+Ai2", for phases 1
        // to Icnt. Each is moved into the same group as its total.
        for (int i = 0; i < Icnt; ++i)
        {
          string prop = string.Format("{0}{1}", pn, i + 1);
          PropDesc propDesc1 = props.Find(a => a.PropName == prop);
          if (propDesc1 != null)
          {
            propDesc1.Group = tarif + "/" + group;
            propDesc1.PropName = propDesc1.Group + "_" + propDesc1.UserName;
          }
        }
      }
      // The "#" in vzorec marks where a phase number goes. The total gets it removed, and phase n
      // gets n, so '..._+A#' becomes '..._+A' and then '..._+A1', '..._+A2' and so on. A name
      // already present in props or nProps stops the whole call, phase variants included, so the
      // first definition of a name wins.
      void AddVirtual(string gn, string un, string unit, string vzorec, DataTypeEnum dt = DataTypeEnum.VACurrent)
      {
        // Built with an empty subgroup. The PropName checked against props and nProps is whatever
        // VirtualPropDesc derives from the group and user name given here.
        VirtualPropDesc virtualPropDesc = new VirtualPropDesc(un, unit, gn, "", dt);
        virtualPropDesc.Vzorec = vzorec.Replace("#", "");
        if (props.Find(b => b.PropName == virtualPropDesc.PropName) != null || nProps.Find(d => d.PropName == virtualPropDesc.PropName) != null)
          return;
        nProps.Add(virtualPropDesc);
        for (int n = 0; n < Icnt; ++n)
        {
          // Phase variants are named un1 to unIcnt and share the total's group, unit and data
          // type.
          virtualPropDesc = new VirtualPropDesc(string.Format("{0}{1}", un, n + 1), unit, gn, "", dt);
          virtualPropDesc.Vzorec = vzorec.Replace("#", string.Format("{0}", n + 1));
          if (props.Find(e => e.PropName == virtualPropDesc.PropName) != null || nProps.Find(f => f.PropName == virtualPropDesc.PropName) != null)
            return;
          nProps.Add(virtualPropDesc);
        }
      }
      // Joins the per-tariff members of one quantity. With Tcnt 3 and v "+A_+A" it yields
      // 'T1/+A_+A'+'T2/+A_+A'+'T3/+A_+A'. The names refer to the groups that MoveToTarifGroup and
      // AddVirtual give each tariff.
      string SumTarifs(string v)
      {
        // With Tcnt 0 the loop does not run and the result is empty, but the caller only calls
        // this when Tcnt is 2 or more.
        string sum = "";
        for (int n = 0; n < Tcnt; ++n)
        {
          sum += string.Format("'T{0}/{1}'", n + 1, v);
          // The '+' goes only between terms, so the last tariff has no trailing operator.
          if (n < Tcnt - 1.0f)
            sum += "+";
        }
        return sum;
      }
      // Summed totals across tariffs are built only when there are two or more tariffs. With a
      // single tariff, its group is already named plain "T", so a sum group would clash with it.
      if (Tcnt != 0.0f && Tcnt != 1.0f)
      {
        DataTypeEnum dt = DataTypeEnum.VACurrent;
        // Each cross-tariff sum sits in a "T/" group, and its formula sums the per-tariff virtuals
        // or regrouped registers named "T{n}/group_name".
        AddVirtual("T/+A", "+A", "Wh", SumTarifs("+A_+A"), dt);
        AddVirtual("T/-A", "-A", "Wh", SumTarifs("-A_-A"), dt);
        AddVirtual("T/+R-R", "+R", "varh", SumTarifs("+R-R_+R"), dt);
        AddVirtual("T/+R-R", "-R", "varh", SumTarifs("+R-R_-R"), dt);
        AddVirtual("T/RiRc", "Ri", "varh", SumTarifs("RiRc_Ri"), dt);
        AddVirtual("T/RiRc", "Rc", "varh", SumTarifs("RiRc_Rc"), dt);
        // The cross-tariff PF divides the summed +A by the summed +S built in this same block, and
        // the '#' gives each phase its own ratio.
        AddVirtual("T/+PF-PF", "+PF", "", "'T/+A_+A#'/'T/+S-S_+S#'", DataTypeEnum.Virtual);
        AddVirtual("T/+PF-PF", "-PF", "", "'T/-A_-A#'/'T/+S-S_-S#'", DataTypeEnum.Virtual);
        AddVirtual("T/A", "A", "Wh", SumTarifs("A_A"), dt);
        AddVirtual("T/|A|", "|A|", "Wh", SumTarifs("|A|_|A|"), dt);
        AddVirtual("T/+S-S", "+S", "VAh", SumTarifs("+S-S_+S"), dt);
        AddVirtual("T/+S-S", "-S", "VAh", SumTarifs("+S-S_-S"), dt);
        AddVirtual("T/Aq", "+Ai", "Wh", SumTarifs("Aq_+Ai"), dt);
        AddVirtual("T/Aq", "-Ac", "Wh", SumTarifs("Aq_-Ac"), dt);
        AddVirtual("T/Aq", "-Ai", "Wh", SumTarifs("Aq_-Ai"), dt);
        AddVirtual("T/Aq", "+Ac", "Wh", SumTarifs("Aq_+Ac"), dt);
        AddVirtual("T/Rq", "+Ri", "varh", SumTarifs("Rq_+Ri"), dt);
        AddVirtual("T/Rq", "+Rc", "varh", SumTarifs("Rq_+Rc"), dt);
        AddVirtual("T/Rq", "-Ri", "varh", SumTarifs("Rq_-Ri"), dt);
        AddVirtual("T/Rq", "-Rc", "varh", SumTarifs("Rq_-Rc"), dt);
      }
      // MoveToTarifGroup has to run before AddVirtual for the same tariff. The virtual formulas
      // refer to names such as "T1/Aq_+Ai", and those names only exist once the regrouping has
      // renamed the properties.
      for (int t = 0; t < Tcnt; ++t)
      {
        // The stored +A register moves to the "+A" group, and the eight quadrant registers go to
        // "Aq" (active) or "Rq" (reactive).
        MoveToTarifGroup(string.Format("T{0}_+A", t + 1), t, "+A");
        MoveToTarifGroup(string.Format("T{0}_+Ai", t + 1), t, "Aq");
        MoveToTarifGroup(string.Format("T{0}_-Ac", t + 1), t, "Aq");
        MoveToTarifGroup(string.Format("T{0}_-Ai", t + 1), t, "Aq");
        MoveToTarifGroup(string.Format("T{0}_+Ac", t + 1), t, "Aq");
        MoveToTarifGroup(string.Format("T{0}_+Ri", t + 1), t, "Rq");
        MoveToTarifGroup(string.Format("T{0}_+Rc", t + 1), t, "Rq");
        MoveToTarifGroup(string.Format("T{0}_-Ri", t + 1), t, "Rq");
        MoveToTarifGroup(string.Format("T{0}_-Rc", t + 1), t, "Rq");
        // The same prefix rule as in MoveToTarifGroup, so the names in these formulas match the
        // renamed registers.
        string str = Tcnt == 1.0f ? "T" : string.Format("T{0}", t + 1);
        DataTypeEnum dt = DataTypeEnum.VACurrent;
        // Import active energy is the sum of its inductive and capacitive quadrant parts. For
        // example, +Ai 80 Wh and +Ac 40 Wh give +A 120 Wh.
        AddVirtual(str + "/+A", "+A", "Wh", "'" + str + "/Aq_+Ai#'+'" + str + "/Aq_+Ac#'", dt);
        AddVirtual(str + "/-A", "-A", "Wh", "'" + str + "/Aq_-Ac#'+'" + str + "/Aq_-Ai#'", dt);
        // +R joins the two positive reactive quadrants and -R joins the two negative ones. Ri and
        // Rc on the following lines pair by inductive and capacitive instead.
        AddVirtual(str + "/+R-R", "+R", "varh", "'" + str + "/Rq_+Ri#'+'" + str + "/Rq_+Rc#'", dt);
        AddVirtual(str + "/+R-R", "-R", "varh", "'" + str + "/Rq_-Ri#'+'" + str + "/Rq_-Rc#'", dt);
        AddVirtual(str + "/RiRc", "Ri", "varh", "'" + str + "/Rq_+Ri#'+'" + str + "/Rq_-Ri#'", dt);
        AddVirtual(str + "/RiRc", "Rc", "varh", "'" + str + "/Rq_+Rc#'+'" + str + "/Rq_-Rc#'", dt);
        // Power factor is active energy divided by the apparent energy from the +S-S group. The
        // result has no unit and is stored as a Virtual type.
        AddVirtual(str + "/+PF-PF", "+PF", "", "'" + str + "/+A_+A#'/'" + str + "/+S-S_+S#'", DataTypeEnum.Virtual);
        AddVirtual(str + "/+PF-PF", "-PF", "", "'" + str + "/-A_-A#'/'" + str + "/+S-S_-S#'", DataTypeEnum.Virtual);
        // Net active energy is import minus export. Absolute energy (|A|) on the next line is
        // their sum. For example, +A 120 Wh and -A 20 Wh give A 100 Wh and |A| 140 Wh.
        AddVirtual(str + "/A", "A", "Wh", "'" + str + "/+A_+A#'-'" + str + "/-A_-A#'", dt);
        AddVirtual(str + "/|A|", "|A|", "Wh", "'" + str + "/+A_+A#'+'" + str + "/-A_-A#'", dt);
        // Apparent energy is taken as the root of active squared plus reactive squared. For
        // example, +A 30 and reactive 40 give +S 50 VAh.
        AddVirtual(str + "/+S-S", "+S", "VAh", "Sqrt(('" + str + "/+A_+A#')^2+('" + str + "/Rq_+Ri#'+'" + str + "/Rq_-Rc#')^2)", dt);
        // Export apparent energy uses -A with the other reactive pair, +Rc and -Ri, mirroring the
        // +S formula above.
        AddVirtual(str + "/+S-S", "-S", "VAh", "Sqrt(('" + str + "/-A_-A#')^2+('" + str + "/Rq_+Rc#'+'" + str + "/Rq_-Ri#')^2)", dt);
      }
      // List.Sort is not stable, so entries that SortEL ranks as equal can come out in any order.
      nProps.Sort(new Comparison<PropDesc>(SortEL));
      // The insert point is the index after the last property starting with "T". If any PropName
      // contains "-A", the index is reset to -1, and the new virtuals then go at the front of the
      // list.
      int insertIndex = -1;
      for (int i = 0; i < props.Count; ++i)
      {
        if (props[i].PropName.Contains("-A"))
        {
          insertIndex = -1;
          break;
        }
        if (props[i].PropName.StartsWith("T"))
          insertIndex = i;
      }
      // Nothing is inserted when no virtuals were produced.
      if (nProps.Count <= 0)
        return;
      // insertIndex -1 makes this InsertRange(0, …), so the sorted virtuals go at the head of the
      // list. Otherwise they go right after the last property whose name starts with "T".
      props.InsertRange(insertIndex + 1, nProps);
    }
  }
}
