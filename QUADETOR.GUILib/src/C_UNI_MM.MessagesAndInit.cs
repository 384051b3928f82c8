/*
 * Builds plain-text descriptions of the byte layouts of several UDP packets and sets up the Modbus
 * master settings panel. SetSamplerMessage writes a fixed description of a sampler data packet and
 * a time stamp packet into mSampler. SetUDPmessage uses the configuration object con and the set
 * collection cs to number the bytes of three packets: a map message, a set-definition message and
 * a values message. These go into mUDP, mUDPdt and mUDPdv. Initialize creates con and cs, fills
 * the conversion list and adds one tree node and one empty Set for each configured set, so
 * SetUDPmessage depends on it having run first.
 */
namespace QUADETOR.GUILib
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using QUADETOR.Types;

    public partial class C_UNI_MM : AbstractSettingUniPanel
    {
        /// <summary>
        /// Builds a fixed layout text one line per byte, in the form "offset:field", with an
        /// optional tab-padded description after it. A multi-byte field gets one line per byte,
        /// with the byte index in parentheses, and its first line shows the type, where _BE marks
        /// big-endian order. The whole text replaces mSampler.Text in one assignment at the end.
        /// </summary>
        private void SetSamplerMessage()
        {
            string s = "";
            // Local function that captures s and appends a line ending in CRLF, so every call adds
            // exactly one line to the result.
            void AddS1(string s1) { s += s1 + "\r\n"; }
            // Pads with cnt tab characters before the description so the descriptions line up in a
            // column; for example, cnt 5 inserts five tabs, and cnt 0 or less inserts none.
            void AddS2(string s1, string s2, int cnt)
            {
                string d = "";
                int i = 0;
                for(i=0; i< cnt; i++)
                {
                    d += "\t";
                }
                s += s1 +d + s2 + "\r\n";
            }
            AddS1("HEADER - START");
            // Bytes 0 to 3 are listed as characters, and byte 3 marks the packet as a sampler
            // packet.
            AddS2("0:'K'","UDP message identificator of QUADETOR packets 'QUADETOR'",5);
            AddS1("1:'M'");
            AddS1("2:'B'");
            AddS2("3:'S'", "Specific identificator for Sampler data packet", 5);
            AddS2("4:2", "Version of message structure", 5);
            AddS2("5:GUID(0)(u128_BE)", "GUID", 3);
            AddS1("6:GUID(1)");
            AddS1("7:GUID(2)");
            AddS1("8:GUID(3)");
            AddS1("9:GUID(4)");
            AddS1("10:GUID(5)");
            AddS1("11:GUID(6)");
            AddS1("12:GUID(7)");
            AddS1("13:GUID(8)");
            AddS1("14:GUID(9)");
            AddS1("15:GUID(10)");
            AddS1("16:GUID(11)");
            AddS1("17:GUID(12)");
            AddS1("18:GUID(13)");
            AddS1("19:GUID(14)");
            AddS1("20:GUID(15)");
            AddS1("21:PROPS_TYPE(0)(u16_BE)");
            AddS1("22:PROPS_TYPE(1)");
            AddS1("23:DEVICE_TYPE(0)(u16_BE)");
            AddS1("24:DEVICE_TYPE(1)");
            AddS1("25:DEVICE_NUMBER(0)(u16_BE)");
            AddS1("26:DEVICE_NUMBER(1)");
            // Bytes 27 to 34 carry the interval id, the packet id within the interval, the packet
            // count and the timeout, all as two-byte big-endian values.
            AddS2("27:p_uid(0)(u16_BE)", "Id of measuring interval - incrementing every cca 200ms (depend on aktual frequency of line)", 3);
            AddS1("28:p_uid(1)");
            AddS2("29:p_id(0)(u16_BE)", "Id of packet in this measuring interval - every measuring interval (cca 200ms) start from 0", 4);
            AddS1("30:p_id(1)");
            AddS2("31:p_cnt(0)(u16_BE)", "Number of packets in this measuring interval", 3);
            AddS1("32:p_cnt(1)");
            AddS2("33:p_timeout(0)(u16_BE)", "Maximum time between packets in ms. (use for detect lost packets)", 3);
            AddS1("34:p_timeout(1)");
            AddS1("HEADER - END");
            AddS1("INFO - START");
            AddS2("35:1", "CMD sample data", 5);
            AddS2("36:3", "Version of sample data structure", 5);
            AddS2("37:con.Change(0)(u16_BE)", "Detect change in configuration of device", 3);
            AddS1("38:con.Change(1)");
            AddS2("39:st.ErrCode(0)(u32_BE)", "Error code of device", 3);
            AddS1("40:st.ErrCode(1)");
            AddS1("41:st.ErrCode(2)");
            AddS1("42:st.ErrCode(3)");
            AddS2("43:Di.PhaseOrder(0)(u16_BE)", "Detected phase order", 2);
            AddS1("44:Di.PhaseOrder(1)");
            AddS2("45:freq.f_200m(0)(float_BE)", "Actual measured frequency of this measuring interval", 3);
            AddS1("46:freq.f_200m(1)");
            AddS1("47:freq.f_200m(2)");
            AddS1("48:freq.f_200m(3)");
            AddS2("49:freq.f_10s(0)(float_BE)", "10s average of frequency - Start at fix 10s intervals by rtc", 3);
            AddS1("50:freq.f_10s(1)");
            AddS1("51:freq.f_10s(2)");
            AddS1("52:freq.f_10s(3)");
            AddS2("53:Di.overfl(0)(u16_BE)", "Indication of ADC clipping", 3);
            AddS1("54:Di.overfl(1)");
            // The description packs several bit groups into the four-byte flags word; for example,
            // bits 0x01 to 0x08 are the four UIP bits and 0x000F0000 holds the four voltage
            // disconnection bits.
            AddS2("55:Di.flags(0)(u32_BE)", "4 - UIP 0x01 0x02 0x04 0x08; 4 - PST 0x10 0x20 0x40 0x80; 4 - PLT 0x100 0x200 0x400 0x800; 1 - Freq 0x1000; 1 - FLEX 0x2000; 1 - TIMEADJUST 0x4000; 1 - 10MinuteFirst 0x8000; 4 - Voltage Disconection 0x000F0000;", 3);
            AddS1("56:Di.flags(1)");
            AddS1("57:Di.flags(2)");
            AddS1("58:Di.flags(3)");
            AddS2("59:IO.Inputs(0)(u16_BE)", "State of actual IO inputs of device", 3);
            AddS1("60:IO.Inputs(1)");
            AddS2("61:IO.Outputs(0)(u32_BE)", "State of actual IO outputs of device", 3);
            AddS1("62:IO.Outputs(1)");
            AddS1("63:IO.Outputs(2)");
            AddS1("64:IO.Outputs(3)");
            AddS2("65:IO.Variables(0)(u16_BE)", "State of actual IO Variables of device", 3);
            AddS1("66:IO.Variables(1)");
            AddS2("67:IO.Event(0)(u16_BE)", "State of IO event (0x01 = VDIP event)", 3);
            AddS1("68:IO.Event(1)");
            AddS2("69:IO.TimeOfEvent(0)(u64_BE)", "Time of IO event (VDIP event, ...) (QUADETOR Time: ms from 1.1.2000)", 2);
            AddS1("70:IO.TimeOfEvent(1)");
            AddS1("71:IO.TimeOfEvent(2)");
            AddS1("72:IO.TimeOfEvent(3)");
            AddS1("73:IO.TimeOfEvent(4)");
            AddS1("74:IO.TimeOfEvent(5)");
            AddS1("75:IO.TimeOfEvent(6)");
            AddS1("76:IO.TimeOfEvent(7)");
            // The reserved bytes 77 to 100 are listed as three groups of eight, and the index in
            // parentheses restarts at 0 for each group.
            AddS1("77:Reserved(0)");
            AddS1("78:Reserved(1)");
            AddS1("79:Reserved(2)");
            AddS1("80:Reserved(3)");
            AddS1("81:Reserved(4)");
            AddS1("82:Reserved(5)");
            AddS1("83:Reserved(6)");
            AddS1("84:Reserved(7)");
            AddS1("85:Reserved(0)");
            AddS1("86:Reserved(1)");
            AddS1("87:Reserved(2)");
            AddS1("88:Reserved(3)");
            AddS1("89:Reserved(4)");
            AddS1("90:Reserved(5)");
            AddS1("91:Reserved(6)");
            AddS1("92:Reserved(7)");
            AddS1("93:Reserved(0)");
            AddS1("94:Reserved(1)");
            AddS1("95:Reserved(2)");
            AddS1("96:Reserved(3)");
            AddS1("97:Reserved(4)");
            AddS1("98:Reserved(5)");
            AddS1("99:Reserved(6)");
            AddS1("100:Reserved(7)");
            AddS1("INFO - END");
            AddS1("HEADER OF SAMPLE DATA - START");
            // The per-channel sample header begins at byte 101, directly after the last reserved
            // byte.
            AddS2("101:DataType", "Type of Data: U=1,I=2, ... ", 4);
            AddS2("102:Phase", "Phase of DataType: 0=undefined, 1=1.Phase, 2=2.Phase, 3=3.Phase, ... ", 5);
            AddS2("103:Filter", "0=No filter,1=used internal filter", 4);
            AddS2("104:RTC(0)(u64_BE)", "Time of last sampled value (corresponds to RTC time in archives)", 2);
            AddS1("105:RTC(1)");
            AddS1("106:RTC(2)");
            AddS1("107:RTC(3)");
            AddS1("108:RTC(4)");
            AddS1("109:RTC(5)");
            AddS1("110:RTC(6)");
            AddS1("111:RTC(7)");
            AddS2("112:Runtime_ns(0)(u64_BE)","Time of last ADC sampled value",2);
            AddS1("113:Runtime_ns(1)");
            AddS1("114:Runtime_ns(2)");
            AddS1("115:Runtime_ns(3)");
            AddS1("116:Runtime_ns(4)");
            AddS1("117:Runtime_ns(5)");
            AddS1("118:Runtime_ns(6)");
            AddS1("119:Runtime_ns(7)");
            AddS2("120:PacketFirstSampleRuntimeNS(0)(u64_BE)", "PacketFirstSampleRuntimeNS", 2);
            AddS1("121:PacketFirstSampleRuntimeNS(1)");
            AddS1("122:PacketFirstSampleRuntimeNS(2)");
            AddS1("123:PacketFirstSampleRuntimeNS(3)");
            AddS1("124:PacketFirstSampleRuntimeNS(4)");
            AddS1("125:PacketFirstSampleRuntimeNS(5)");
            AddS1("126:PacketFirstSampleRuntimeNS(6)");
            AddS1("127:PacketFirstSampleRuntimeNS(7)");
            AddS2("128:PacketFirstSampleOffsetInChannel(0)(u32_BE)", "Offset of sample data in this packet from 1st sample in channel ", 3);
            AddS1("129:PacketFirstSampleOffsetInChannel(1)");
            AddS1("130:PacketFirstSampleOffsetInChannel(2)");
            AddS1("131:PacketFirstSampleOffsetInChannel(3)");
            AddS2("132:SampleRate(0)(float_BE)", "Sample Rate (Hz)", 3);
            AddS1("133:SampleRate(1)");
            AddS1("134:SampleRate(2)");
            AddS1("135:SampleRate(3)");
            AddS2("136:ChannelSampleCount(0)(u32_BE)", "Total number of samples in this channel over the interval", 3);
            AddS1("137:ChannelSampleCount(1)");
            AddS1("138:ChannelSampleCount(2)");
            AddS1("139:ChannelSampleCount(3)");
            AddS2("140:PacketSampleCount(0)(u16_BE)", "Number of samples in this packet", 3);
            AddS1("141:PacketSampleCount(1)");
            AddS1("HEADER OF SAMPLE DATA - END");
            AddS1("SAMPLE DATA - START");
            // Samples start at byte 142 and take four bytes each, so sample k starts at 142 + 4k;
            // for example, Sample[2] starts at 150. Only the first three are spelled out, followed
            // by ellipsis lines.
            AddS2("142:Sample[0](0)(float_BE)", "Sample[0]", 3);
            AddS1("143:Sample[0](1)");
            AddS1("144:Sample[0](2)");
            AddS1("145:Sample[0](3)");
            AddS2("146:Sample[1](0)(float_BE)", "Sample[1]", 3);
            AddS1("147:Sample[1](1)");
            AddS1("148:Sample[1](2)");
            AddS1("149:Sample[1](3)");
            AddS2("150:Sample[2](0)(float_BE)", "Sample[2]", 3);
            AddS1("151:Sample[2](1)");
            AddS1("152:Sample[2](2)");
            AddS1("153:Sample[2](3)");
            AddS1("...");
            AddS1("...");
            AddS1("...");
            AddS1("...");
            AddS1("...");
            AddS1("SAMPLE DATA - END");

            // Blank lines separate the description of the second, time stamp packet.
            AddS1("");
            AddS1("");
            AddS1("");
            AddS1("Additional posible packets");
            AddS1("");
            AddS1("Time Stamp packet");
            AddS1("");
            AddS1("HEADER - START");
            // The time stamp packet repeats header bytes 0 to 34 unchanged. Only byte 35 tells the
            // two apart: it is 2 here and 1 in the sample packet.
            AddS2("0:'K'", "UDP message identificator of QUADETOR packets 'QUADETOR'", 5);
            AddS1("1:'M'");
            AddS1("2:'B'");
            AddS2("3:'S'", "Specific identificator for Sampler data packet", 5);
            AddS2("4:2", "Version of message structure", 5);
            AddS2("5:GUID(0)(u128_BE)", "GUID", 3);
            AddS1("6:GUID(1)");
            AddS1("7:GUID(2)");
            AddS1("8:GUID(3)");
            AddS1("9:GUID(4)");
            AddS1("10:GUID(5)");
            AddS1("11:GUID(6)");
            AddS1("12:GUID(7)");
            AddS1("13:GUID(8)");
            AddS1("14:GUID(9)");
            AddS1("15:GUID(10)");
            AddS1("16:GUID(11)");
            AddS1("17:GUID(12)");
            AddS1("18:GUID(13)");
            AddS1("19:GUID(14)");
            AddS1("20:GUID(15)");
            AddS1("21:PROPS_TYPE(0)(u16_BE)");
            AddS1("22:PROPS_TYPE(1)");
            AddS1("23:DEVICE_TYPE(0)(u16_BE)");
            AddS1("24:DEVICE_TYPE(1)");
            AddS1("25:DEVICE_NUMBER(0)(u16_BE)");
            AddS1("26:DEVICE_NUMBER(1)");
            AddS2("27:p_uid(0)(u16_BE)", "Id of measuring interval - incrementing every cca 200ms (depend on aktual frequency of line)", 3);
            AddS1("28:p_uid(1)");
            AddS2("29:p_id(0)(u16_BE)", "Id of packet in this measuring interval - every measuring interval (cca 200ms) start from 0", 4);
            AddS1("30:p_id(1)");
            AddS2("31:p_cnt(0)(u16_BE)", "Number of packets in this measuring interval", 3);
            AddS1("32:p_cnt(1)");
            AddS2("33:p_timeout(0)(u16_BE)", "Maximum time between packets in ms. (use for detect lost packets)", 3);
            AddS1("34:p_timeout(1)");
            AddS1("HEADER - END");
            AddS1("INFO - START");
            AddS2("35:2", "Time Stamp", 5);
            AddS2("36:1", "Version of Time Event structure", 5);
            AddS1("INFO - END");
            AddS1("DATA - START");
            AddS2("37:Runtime_ns(0)(u64_BE)", "Time of Time Event", 2);
            AddS1("38:Runtime_ns(1)");
            AddS1("39:Runtime_ns(2)");
            AddS1("40:Runtime_ns(3)");
            AddS1("41:Runtime_ns(4)");
            AddS1("42:Runtime_ns(5)");
            AddS1("43:Runtime_ns(6)");
            AddS1("44:Runtime_ns(7)");
            AddS2("45:Offset_ns(0)(u64_BE)", "Offset of sampled data(HW filters+Digital Filters+...) and Pulse on DI (Time of Time Event)", 2);
            AddS1("46:Offset_ns(1)");
            AddS1("47:Offset_ns(2)");
            AddS1("48:Offset_ns(3)");
            AddS1("49:Offset_ns(4)");
            AddS1("50:Offset_ns(5)");
            AddS1("51:Offset_ns(6)");
            AddS1("52:Offset_ns(7)");
            AddS1("DATA - END");

            // The combined text of both packet descriptions becomes the contents of the sampler
            // text box.
            mSampler.Text = s;
        }
        /// <summary>
        /// Produces three layout listings from the current sets and items and writes each to its
        /// text box as soon as it is complete. Any exception is passed to log.Error. Because of
        /// that order, a failure partway through leaves the earlier boxes updated and the later
        /// ones with their previous text.
        /// </summary>
        private void SetUDPmessage()
        {
            try
            {
                int idx = 0;
                string s = "";
                string n = "";
                int i = 0;
                #region header
                // Bytes 0 to 13 of the map message are fixed; both of the first two bytes are
                // 0x4D.
                s += "0:0x4D\r\n";
                s += "1:0x4D\r\n";
                s += "2:Version\r\n";
                s += "3:ID(0)\r\n";
                s += "4:ID(1)\r\n";
                s += "5:ID(2)\r\n";
                s += "6:ID(3)\r\n";
                s += "7:PROPS_TYPE(0)\r\n";
                s += "8:PROPS_TYPE(1)\r\n";
                s += "9:DEVICE_TYPE(0)\r\n";
                s += "10:DEVICE_TYPE(1)\r\n";
                s += "11:DEVICE_NUMBER(0)\r\n";
                s += "12:DEVICE_NUMBER(1)\r\n";
                s += "13:MM_MTVT_CNT\r\n";
                // After the 14 fixed bytes come two ID bytes per set and then two count bytes per
                // set. For example, with MTVT_CNT = 2 the IDs occupy 14 to 17, the counts 18 to
                // 21, VAL_CNT 22 to 23, and item bytes start at 24.
                idx = 14;
                for (int j = 0; j < con.MTVT_CNT; j++)
                {
                    s += idx.ToString()+":SET_"+(j+1).ToString()+"_ID(0)\r\n";
                    idx++;
                    s += idx.ToString() + ":SET_" + (j+1).ToString() + "_ID(1)\r\n";
                    idx++;
                }
                for (int j = 0; j < con.MTVT_CNT; j++)
                {
                    s += idx.ToString()+":SET_"+(j+1).ToString()+"_CNT(0)\r\n";
                    idx++;
                    s += idx.ToString() + ":SET_" + (j + 1).ToString() + "_CNT(1)\r\n";
                    idx++;
                }
                s += idx.ToString() + ":VAL_CNT(0)\r\n";
                idx++;
                s += idx.ToString() + ":VAL_CNT(1)\r\n";
                idx++;
                #endregion start message
                #region fill from maps
                QUADETOR.Types.MM.Set set;
                QUADETOR.Types.MM.Item it;
                int bs, j2;
                // For every item in every set, GetPBbyETtype on the item's conversion code gives
                // how many bytes the item occupies, and one line is written per byte. An item that
                // yields 0 bytes produces no lines.
                for (int a = 0; a < cs.list.Count; a++)
                {
                    set = cs.list[a];
                    for (int ii = 0; ii < set.list.Count; ii++)
                    {
                        it = set.list[ii];
                        bs = cs.GetPBbyETtype(it.Convert);
                        for (j2 = 0; j2 < bs; j2++)
                        {
                            // The bracketed number is 24578 + 2 * ii, where ii is the item's
                            // position inside its own set, so it restarts for each set; for
                            // example, the third item (ii = 2) shows 24582.
                            s += idx.ToString() + ":[" + (24578 + 2 * ii).ToString() + " : " + GetItemName(it) + "](" + j2.ToString() + ")\r\n";
                            idx++;
                        }
                    }
                }
                #endregion fill and display UDP message
                mUDP.Text = s;
                #region Data message
                // The set-definition message differs from the map message at byte 1 (0x44 instead
                // of 0x4D). Bytes 13 to 18 hold the packet number, the continue flag, identifier
                // 0x01, the set count and a two-byte length.
                idx = 0;
                s = "";
                s += "0:0x4D\r\n";
                s += "1:0x44\r\n";
                s += "2:Version\r\n";
                s += "3:ID(0)\r\n";
                s += "4:ID(1)\r\n";
                s += "5:ID(2)\r\n";
                s += "6:ID(3)\r\n";
                s += "7:PROPS_TYPE(0)\r\n";
                s += "8:PROPS_TYPE(1)\r\n";
                s += "9:DEVICE_TYPE(0)\r\n";
                s += "10:DEVICE_TYPE(1)\r\n";
                s += "11:DEVICE_NUMBER(0)\r\n";
                s += "12:DEVICE_NUMBER(1)\r\n";
                s += "13:Packet_num\r\n";
                s += "14:Lastpacket=0=last,1=continue\r\n";
                s += "15:Set Identificator=0x01\r\n";
                s += "16:MTVT_CNT=" + con.MTVT_CNT.ToString() + "\r\n";
                s += "17:Len(0)\r\n";
                s += "18:Len(1)\r\n";
                idx = 19;
                // Each set takes one number byte and two ID bytes, then its name at one byte per
                // character up to 31 characters, then a zero terminator, so at most 35 bytes. A
                // name of five characters gives 3 + 5 + 1 = 9 lines. cs.list[j] must exist for
                // every j below MTVT_CNT, which Initialize provides by adding one Set per
                // configured set.
                for (int j = 0; j < con.MTVT_CNT; j++)
                {
                    s += idx.ToString() + ":SET_" + (j + 1).ToString() + "_Number=" + j.ToString() + "\r\n";
                    idx++;
                    s += idx.ToString() + ":SET_" + (j + 1).ToString() + "_ID(0)\r\n";
                    idx++;
                    s += idx.ToString() + ":SET_" + (j + 1).ToString() + "_ID(1)\r\n";
                    idx++;
                    n = cs.list[j].Name;
                    i = n.Length;
                    // Names longer than 31 characters are cut to their first 31 characters,
                    // leaving room for the terminator within 32 bytes.
                    if (i > 31) i = 31;
                    for (int a = 0; a < i; a++)
                    {
                        // The cast shows the low byte of the character code next to the character
                        // itself; for example, 'A' shows 65.
                        s += idx.ToString() + ":SET_" + (j + 1).ToString() + "_Name='" + n[a].ToString() + "' " + ((byte)n[a]).ToString() + "\r\n";
                        idx++;
                    }
                    s += idx.ToString() + ":SET_" + (j + 1).ToString() + "_Name=0\r\n";
                    idx++;
                }
                mUDPdt.Text = s;
                #endregion
                #region Values message
                // The values message reuses the same first 15 bytes as the set-definition message
                // and is marked by identifier 0x02 at byte 15.
                it = null;
                idx = 0;
                s = "";
                s += "0:0x4D\r\n";
                s += "1:0x44\r\n";
                s += "2:Version\r\n";
                s += "3:ID(0)\r\n";
                s += "4:ID(1)\r\n";
                s += "5:ID(2)\r\n";
                s += "6:ID(3)\r\n";
                s += "7:PROPS_TYPE(0)\r\n";
                s += "8:PROPS_TYPE(1)\r\n";
                s += "9:DEVICE_TYPE(0)\r\n";
                s += "10:DEVICE_TYPE(1)\r\n";
                s += "11:DEVICE_NUMBER(0)\r\n";
                s += "12:DEVICE_NUMBER(1)\r\n";
                s += "13:Packet_num\r\n";
                s += "14:Lastpacket=0=last,1=continue\r\n";
                int setbyonne = 0, valcnt = 0;
                // valcnt is the total item count across all sets, so the values are numbered
                // globally rather than per set.
                for (int a = 0; a < cs.list.Count; a++) valcnt += cs.list[a].list.Count;
                s += "15:Values Identificator=0x02\r\n";
                s += "16:VAL_CNT=" + valcnt.ToString() + "\r\n";
                s += "17:Len(0)\r\n";
                s += "18:Len(1)\r\n";
                idx = 19;
                // For each global index j, the nested scan walks the sets in order and counts
                // items until the counter equals j, then records the item and its set index. Once
                // it is found, every remaining inner loop exits at once. For example, with sets of
                // 2 and 3 items, j = 3 selects set index 1, item index 1.
                for (int j = 0; j < valcnt; j++)
                {
                    it = null;
                    i = 0;
                    for (int k1 = 0; k1 < cs.list.Count; k1++)
                    {
                        for (int k2 = 0; k2 < cs.list[k1].list.Count; k2++)
                        {
                            if (it != null) break;
                            if (j == i)
                            {
                                it = cs.list[k1].list[k2];
                                setbyonne = k1;
                            }
                            i++;
                        }
                    }

                    // Stops the listing if no item matched index j.
                    if (it == null) break;
                    // Each value entry consists of two number bytes (the first written as 0, the
                    // second as j), the device address of its set, the set index as block, and the
                    // conversion code with its name.
                    s += idx.ToString() + ":VAL_" + (j + 1).ToString() + "_Number(0)=0\r\n"; idx++;
                    s += idx.ToString() + ":VAL_" + (j + 1).ToString() + "_Number(1)=" + j.ToString() + "\r\n"; idx++;
                    s += idx.ToString() + ":VAL_" + (j + 1).ToString() + "_DeviceAddres=" + cs.list[setbyonne].Adr.ToString() + "\r\n"; idx++;
                    s += idx.ToString() + ":VAL_" + (j + 1).ToString() + "_Block=" + setbyonne.ToString() + "\r\n"; idx++;
                    s += idx.ToString() + ":VAL_" + (j + 1).ToString() + "_Type=" + it.Convert.ToString() + " " + cs.GetConvertion(it.Convert) + "\r\n"; idx++;
                    // The register is split big-endian into Reg / 256 and Reg % 256; for example,
                    // Reg 1000 gives 3 and 232.
                    s += idx.ToString() + ":VAL_" + (j + 1).ToString() + "_Register(0)=" + (it.Reg / 256).ToString() + "\r\n"; idx++;
                    s += idx.ToString() + ":VAL_" + (j + 1).ToString() + "_Register(1)=" + (it.Reg % 256).ToString() + "\r\n"; idx++;
                    // Name and unit each follow the same rule as set names: at most 31 character
                    // bytes plus a zero terminator.
                    n = it.Name;
                    i = n.Length;
                    if (i > 31) i = 31;
                    for (int a = 0; a < i; a++)
                    {
                        s += idx.ToString() + ":VAL_" + (j + 1).ToString() + "_Name='" + n[a].ToString() + "' " + ((byte)n[a]).ToString() + "\r\n";
                        idx++;
                    }
                    s += idx.ToString() + ":VAL_" + (j + 1).ToString() + "_Name=0\r\n";
                    idx++;
                    n = it.Unit;
                    i = n.Length;
                    if (i > 31) i = 31;
                    for (int a = 0; a < i; a++)
                    {
                        s += idx.ToString() + ":VAL_" + (j + 1).ToString() + "_Unit='" + n[a].ToString() + "' " + ((byte)n[a]).ToString() + "\r\n";
                        idx++;
                    }
                    s += idx.ToString() + ":VAL_" + (j + 1).ToString() + "_Unit=0\r\n";
                    idx++;
                    // The check runs only after a whole value entry has been written, so the last
                    // entry can carry idx past 1300. One entry is at most 7 + 32 + 32 = 71 bytes.
                    if (idx >= 1300)
                    {
                        s += "Rest will be in next packets\r\n";
                        break;
                    }
                }
                mUDPdv.Text = s;
                #endregion 
            }
            catch (Exception ei)
            {
                // Logs the failure instead of rethrowing, so the panel keeps working with whatever
                // text was already set.
                log.Error(ei);
            }
        }
        private QUADETOR.Types.MM.Item pendingItem = new QUADETOR.Types.MM.Item();

        /// <summary>
        /// Builds the controls and translates them, but sets none of devM, uni, ic or gc.
        /// </summary>
        public C_UNI_MM()
        {
            InitializeComponent();
            Translate();
        }
        /// <summary>
        /// The order matters: the controls must exist before Translate and before the group boxes
        /// are moved. ic and gc are read before Init104 runs. The four property groups are placed
        /// inside gProperty, with gRegister positioned at (0, 21) below its top edge.
        /// </summary>
        public C_UNI_MM(QUADETOR.Lib.DeviceManager devM, QUADETOR.Structures.UniversalConfigs uni, String n)
        {
            this.devM = devM;
            this.uni = uni;
            InitializeComponent();
            Translate();
            this.ic = uni.GetConfIC("ModbusMaster");
            // gc is read from the key formed by n followed by "S", with a default of 0; for
            // example, n "MM1" reads "MM1S". GetName relies on its low bit.
            this.gc = uni.GetValue<int>(0, n + "S", 0);
            this.Init104();
            this.gRegister.Parent = this.gProperty;
            this.gRegister.Location = new System.Drawing.Point(0, 21);
            this.gMaps.Parent = this.gProperty;
            this.gMaps2.Parent = this.gProperty;
            this.gMultiSelect.Parent = this.gProperty;
            this.mRn.ChangeEvent += MRn_ChangeEvent;
            this.Width = 860;
        }
        /// <summary>
        /// Returns the panel title from gc. Zero or any odd value gives the Modbus master title. A
        /// nonzero even value hides the wizard button, sets DeviceOnly and returns "Modbus", so
        /// calling this method also changes the panel state.
        /// </summary>
        public override string GetName()
        {
            if (this.gc == 0)
            {
                return global::Resources.GlobalTR.ModbusMaster;
            }
            else if ((this.gc & 0x01) == 0)
            {
                this.bWizard.Visible = false;
                DeviceOnly = true;
                return "Modbus";
            }
            else
            {
                return global::Resources.GlobalTR.ModbusMaster;
            }
        }
        public override void Initialize(List<AbstractSettingUniPanel> clist)
        {
            // Change detection is attached before the configuration objects are created.
            this.AddChangeDetect();
            try
            {
                // con is built from the device manager's universal config and the "ModbusMaster"
                // section read in the constructor, and cs is built on top of con.
                this.con = new QUADETOR.Types.MM.Conf(devM.uni, this.ic);
                this.cs = new QUADETOR.Types.MM.ContoSet(con);

                // The list is cleared and then filled with 18 conversion names in a fixed order
                // that is not the numeric order, so a position in the list is not the conversion
                // code; for example, position 1 holds code 6.
                this.cRc.Properties.Items.Clear();
                this.cRc.Properties.Items.Add(cs.GetConvertion(0));
                this.cRc.Properties.Items.Add(cs.GetConvertion(6));
                this.cRc.Properties.Items.Add(cs.GetConvertion(1));
                this.cRc.Properties.Items.Add(cs.GetConvertion(7));
                this.cRc.Properties.Items.Add(cs.GetConvertion(25));
                this.cRc.Properties.Items.Add(cs.GetConvertion(30));
                this.cRc.Properties.Items.Add(cs.GetConvertion(2));
                this.cRc.Properties.Items.Add(cs.GetConvertion(8));
                this.cRc.Properties.Items.Add(cs.GetConvertion(26));
                this.cRc.Properties.Items.Add(cs.GetConvertion(31));
                this.cRc.Properties.Items.Add(cs.GetConvertion(3));
                this.cRc.Properties.Items.Add(cs.GetConvertion(9));
                this.cRc.Properties.Items.Add(cs.GetConvertion(27));
                this.cRc.Properties.Items.Add(cs.GetConvertion(32));
                this.cRc.Properties.Items.Add(cs.GetConvertion(4));
                this.cRc.Properties.Items.Add(cs.GetConvertion(28));
                this.cRc.Properties.Items.Add(cs.GetConvertion(5));
                this.cRc.Properties.Items.Add(cs.GetConvertion(29));

                // Two root nodes, Settings and Maps, are created, and one child node per
                // configured set is added under Maps. Each child is linked to a new Set through
                // set.n and appended to cs.list in tree order.
                this.nSet = this.tl.AppendNode(global::Resources.GlobalTR.Settings, null);
                this.nSet.SetValue(this.tl.Columns[0], global::Resources.GlobalTR.Settings);
                this.nMap = this.tl.AppendNode("Maps", null);
                this.nMap.SetValue(this.tl.Columns[0], "Maps");
                DevExpress.XtraTreeList.Nodes.TreeListNode t;
                QUADETOR.Types.MM.Set set;
                for (int ti = 0; ti < this.con.MTVT_CNT; ti++)
                {
                    t = this.tl.AppendNode("Set " + (ti + 1).ToString(), this.nMap);
                    t.SetValue(this.tl.Columns[0], "Set " + (ti + 1).ToString());
                    set = new QUADETOR.Types.MM.Set();
                    set.n = t;
                    cs.list.Add(set);
                }
                // Selection starts on the Settings node, and Maps is expanded so that its set
                // nodes are visible.
                nSel = nSet;
                this.nMap.Expanded = true;
                this.tl.SetFocusedNode(this.nSet);
                // All four property groups are placed in gProperty again and docked to fill it.
                this.gRegister.Parent = this.gProperty;
                this.gRegister.Dock = DockStyle.Fill;
                this.gMaps.Parent = this.gProperty;
                this.gMaps.Dock = DockStyle.Fill;
                this.gMaps2.Parent = this.gProperty;
                this.gMaps2.Dock = DockStyle.Fill;
                this.gMultiSelect.Parent = this.gProperty;
                this.gMultiSelect.Dock = DockStyle.Fill;
            }
            catch (Exception ei)
            {
                // Logs the error, which can leave the panel partly initialised, for example with
                // con set but no set nodes.
                log.Error(ei);
            }
        }
    }
}
