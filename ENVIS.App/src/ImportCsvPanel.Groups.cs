/*
 * Builds the quantity catalogue for CSV column matching in one method that runs in three passes
 * over shared panel fields. The first pass creates subgroups in one of three ways: from name/unit
 * pairs, from explicit Quant lists, or from harmonic order ranges. It wraps them in Group objects
 * and stores them per record kind, generating the energy kind with two local functions. The second
 * pass walks the finished catalogue under a temporarily switched UI culture to fill English lookup
 * names, so it has to run after every group has been added. The last pass sorts the same instances
 * into regular and harmonic lists and refills the group selector.
 */
using DevExpress.XtraEditors;
using QUADETOR;
using QUADETOR.Structures;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace ENVIS.App
{
    public partial class ImportCsvPanel : XtraUserControl
    {
        /// <summary>
        /// Builds the quantity catalogue used to match CSV columns. GroupsAll keeps every group per
        /// record kind, Groups holds the same minus the six per-order harmonic groups, GroupsHarms
        /// holds those six, and EN plus the lTranslationEN fields hold lower-case English names for
        /// matching. Everything is rebuilt on each call, so a second call replaces the dictionaries
        /// rather than adding to them.
        /// </summary>
        void InitGroups()
        {
            // The unnamed Comm subgroup keeps "Cleared" as a timestamp in the date format given,
            // with unit "s".
            SG sgComm = new SG(null as string, "dd.MM.yyyy HH:mm:ss", new string[] { "Cleared", "s" });
            // Subgroups built with the name-only constructor get their quantities one by one
            // through Quants.Add, so each quantity can carry its own data type. The Add calls rely
            // on this constructor leaving Quants as a usable list.
            SG sg485 = new SG("485");
            // Quant takes the name, the unit and a type string in that order; an empty unit string
            // gives the column no unit.
            sg485.Quants.Add(new Quant("RX M. ALL", "", "U32C"));
            sg485.Quants.Add(new Quant("RX M. ACK", "", "U32C"));
            sg485.Quants.Add(new Quant("RX Data", "B", "U32C"));
            sg485.Quants.Add(new Quant("TX Message", "", "U32C"));
            sg485.Quants.Add(new Quant("TX Data", "", "floatC"));
            // The ETH subgroup repeats "RX M. ALL", "TX Message" and "TX Data" from the 485
            // subgroup, so those names are only distinct together with their subgroup name.
            SG sgETH = new SG("ETH");
            sgETH.Quants.Add(new Quant("Open Sockets(min)", "", "U8"));
            sgETH.Quants.Add(new Quant("RX M. ALL", "", "U32C"));
            sgETH.Quants.Add(new Quant("RX M. QUADETOR", "", "U32C"));
            sgETH.Quants.Add(new Quant("RX M. WEB", "", "U32C"));
            sgETH.Quants.Add(new Quant("RX M. ES", "", "U32C"));
            sgETH.Quants.Add(new Quant("RX M. MODBUS", "", "U32C"));
            sgETH.Quants.Add(new Quant("TX Message", "", "U32C"));
            sgETH.Quants.Add(new Quant("TX Data", "B", "floatC"));
            sgETH.Quants.Add(new Quant("SYN RCV", "", "U32C"));
            sgETH.Quants.Add(new Quant("SYN QUADETOR", "", "U32C"));
            sgETH.Quants.Add(new Quant("SYN WEB", "", "U32C"));
            sgETH.Quants.Add(new Quant("SYN ES", "", "U32C"));
            sgETH.Quants.Add(new Quant("SYN MODBUS", "", "U32C"));
            // Six channels, numbered 0 to 5, each get the same four quantities in the same order:
            // Locked, IP, Port and Time. A further channel would take all four with the next
            // number.
            SG sgETHCH = new SG("ETH CH");
            sgETHCH.Quants.Add(new Quant("Locked 0", "", "U8"));
            // The IP columns carry "IP" in the unit slot instead of a physical unit, and share the
            // "U32" type string with the Status counters further down.
            sgETHCH.Quants.Add(new Quant("IP 0", "IP", "U32"));
            sgETHCH.Quants.Add(new Quant("Port 0", "", "U16"));
            // The type slot holds either a numeric type name or a date pattern; the Time columns
            // use the same "dd.MM.yyyy HH:mm:ss" pattern as the record time columns.
            sgETHCH.Quants.Add(new Quant("Time 0", "s", "dd.MM.yyyy HH:mm:ss"));
            sgETHCH.Quants.Add(new Quant("Locked 1", "", "U8"));
            sgETHCH.Quants.Add(new Quant("IP 1", "IP", "U32"));
            sgETHCH.Quants.Add(new Quant("Port 1", "", "U16"));
            sgETHCH.Quants.Add(new Quant("Time 1", "s", "dd.MM.yyyy HH:mm:ss"));
            sgETHCH.Quants.Add(new Quant("Locked 2", "", "U8"));
            sgETHCH.Quants.Add(new Quant("IP 2", "IP", "U32"));
            sgETHCH.Quants.Add(new Quant("Port 2", "", "U16"));
            sgETHCH.Quants.Add(new Quant("Time 2", "s", "dd.MM.yyyy HH:mm:ss"));
            sgETHCH.Quants.Add(new Quant("Locked 3", "", "U8"));
            sgETHCH.Quants.Add(new Quant("IP 3", "IP", "U32"));
            sgETHCH.Quants.Add(new Quant("Port 3", "", "U16"));
            sgETHCH.Quants.Add(new Quant("Time 3", "s", "dd.MM.yyyy HH:mm:ss"));
            sgETHCH.Quants.Add(new Quant("Locked 4", "", "U8"));
            sgETHCH.Quants.Add(new Quant("IP 4", "IP", "U32"));
            sgETHCH.Quants.Add(new Quant("Port 4", "", "U16"));
            sgETHCH.Quants.Add(new Quant("Time 4", "s", "dd.MM.yyyy HH:mm:ss"));
            sgETHCH.Quants.Add(new Quant("Locked 5", "", "U8"));
            sgETHCH.Quants.Add(new Quant("IP 5", "IP", "U32"));
            sgETHCH.Quants.Add(new Quant("Port 5", "", "U16"));
            sgETHCH.Quants.Add(new Quant("Time 5", "s", "dd.MM.yyyy HH:mm:ss"));
            // grComm also appears in the analysis list further down; the same instances are
            // shared, not copied.
            Group grComm = new Group("Comm", new SG[4] { sgComm, sg485, sgETH, sgETHCH });
            // sgMeasurement and sgStatus start with the same "Flags" and "Flow" columns. sgStatus
            // adds its three time quantities, while sgMeasurement is left with only those two, and
            // both stay reachable through their fields after the catalogue is built.
            sgMeasurement = new SG(null as string, dtValue, new string[] { "Flags", "", "Flow", "" });
            // Both subgroups take the data type held in dtValue when this method runs, like most
            // subgroups below. The field is read on every construction, so all of them share one
            // type.
            sgStatus = new SG(null as string, dtValue, new string[] { "Flags", "", "Flow", "" });
            // These three are added after construction because their types differ from dtValue:
            // two use "U32" and "10mTS" uses the date pattern.
            sgStatus.Quants.Add(new Quant("Time Sync.", "", "U32"));
            sgStatus.Quants.Add(new Quant("10mSN", "", "U32"));
            sgStatus.Quants.Add(new Quant("10mTS", "ts", "dd.MM.yyyy HH:mm:ss"));
            // The Status group repeats "Time Sync.", "10mSN" and "10mTS" in both sgStatus and the
            // "Time" subgroup, so a column with one of these names can match in two places.
            grStatus = new Group("Status", new SG[] { sgStatus, new SG("Flagging", dtBinary, new string[] { "UIP1", "", "UIP2", "", "UIP3", "", "UIP4", "", "Pst1", "", "Pst2", "", "Pst3", "", "Pst4", "", "Plt1", "", "Plt2", "", "Plt3", "", "Plt4", "", "LW1", "", "LW2", "", "LW3", "", "LW4", "", "Freq", "", "FLEX", "", "Time", "", "10mTick", "" }), new SG("ADC Clipping", dtBinary, new string[] { "U", "", "I", "", "U1", "", "U2", "", "U3", "", "U4", "", "I1", "", "I2", "", "I3", "", "I4", "", "I5", "", "I6", "", "I7", "", "I8", "" }), new SG("ADC Zeroing", dtBinary, new string[] { "U", "", "I", "", "U1", "", "U2", "", "U3", "", "U4", "", "I1", "", "I2", "", "I3", "", "I4", "", "I5", "", "I6", "", "I7", "", "I8", "" }), new SG("General", dtValue, Array.Empty<string>()) { Quants = new List<Quant>() { new Quant("ErrCode", "", "U32"), new Quant("Cfg change", "", "U16"), new Quant("Cfg CRC", "", "U16"), new Quant("Reset", "", "U16"), new Quant("Watchdog", "", "U16") } }, sgMeasurement, new SG("Time") { Quants = new List<Quant>() { new Quant("TimeS", "s", "dd.MM.yyyy HH:mm:ss"), new Quant("TimeNs", "ns", "U64"), new Quant("TimeSNs", "ns", "U64"), new Quant("Time Sync.", "", "U32"), new Quant("10mSN", "", "U32"), new Quant("10mTS", "ts", "dd.MM.yyyy HH:mm:ss") } } });
            // Both capitalisations of the record time column are listed as separate quantities, so
            // either header form is recognised; the fields keep them reachable for time handling
            // elsewhere in the panel.
            qRecTime = new Quant("Record time", "s", "dd.MM.yyyy HH:mm:ss");
            qrecTime = new Quant("record time", "s", "dd.MM.yyyy HH:mm:ss");
            // grTime holds one unnamed subgroup with only the two record time quantities and comes
            // first in the analysis list. The energy kind builds its own Time group from pairs
            // with the same names, so its quantities are separate objects from qRecTime and
            // qrecTime.
            grTime = new Group("Time", new SG[] { new SG(null as string) { Quants = new List<Quant>() { qRecTime, qrecTime } } });
            //----------------------------------
            GroupsAll = new Dictionary<byte, Group[]>();
            // The array size must equal the number of groups listed; adding or removing a group
            // without changing 42 will not compile.
            GroupsAll.Add((byte)EiGrupy.Analiza, new Group[42]
            {
                grTime,
                new Group("U", new SG[5] { new SG("avg", dtValue, new string[16] { "U1", "V", "U2", "V", "U3", "V", "U4", "V", "U12", "V", "U23", "V", "U31", "V", "UVN", "V" }), new SG("min", dtValue, new string[16] { "U1", "V", "U2", "V", "U3", "V", "U4", "V", "U12", "V", "U23", "V", "U31", "V", "UVN", "V" }), new SG("max", dtValue, new string[16] { "U1", "V", "U2", "V", "U3", "V", "U4", "V", "U12", "V", "U23", "V", "U31", "V", "UVN", "V" }), new SG("Deviation", dtValue, new string[28] { "U1under", "%", "U2under", "%", "U3under", "%", "U4under", "%", "U1over", "%", "U2over", "%", "U3over", "%", "U4over", "%", "U12under", "%", "U23under", "%", "U31under", "%", "U12over", "%", "U23over", "%", "U31over", "%" }), new SG(null as string, dtValue, new string[16] { "U1", "V", "U2", "V", "U3", "V", "U4", "V", "U12", "V", "U23", "V", "U31", "V", "UVN", "V" }) }),
                new Group("I", new SG[4] { new SG("avg", dtValue, new string[24] { "I1", "A", "I2", "A", "I3", "A", "I4", "A", "I5", "A", "I6", "A", "I7", "A", "I8", "A", "IN", "A", "3I", "A", "INc", "A", "IPEc", "A" }), new SG("min", dtValue, new string[24] { "I1", "A", "I2", "A", "I3", "A", "I4", "A", "I5", "A", "I6", "A", "I7", "A", "I8", "A", "IN", "A", "3I", "A", "INc", "A", "IPEc", "A" }), new SG("max", dtValue, new string[24] { "I1", "A", "I2", "A", "I3", "A", "I4", "A", "I5", "A", "I6", "A", "I7", "A", "I8", "A", "IN", "A", "3I", "A", "INc", "A", "IPEc", "A" }), new SG(null as string, dtValue, new string[24] { "I1", "A", "I2", "A", "I3", "A", "I4", "A", "I5", "A", "I6", "A", "I7", "A", "I8", "A", "IN", "A", "3I", "A", "INc", "A", "IPEc", "A" }) }),
                new Group("P", new SG[4] { new SG("avg", dtValue, new string[54] { "3P", "W", "3P+", "W", "3P-", "W", "P1", "W", "P1+", "W", "P1-", "W", "P2", "W", "P2+", "W", "P2-", "W", "P3", "W", "P3+", "W", "P3-", "W", "P4", "W", "P4+", "W", "P4-", "W", "P5", "W", "P5+", "W", "P5-", "W", "P6", "W", "P6+", "W", "P6-", "W", "P7", "W", "P7+", "W", "P7-", "W", "P8", "W", "P8+", "W", "P8-", "W" }), new SG("min", dtValue, new string[54] { "3P", "W", "3P+", "W", "3P-", "W", "P1", "W", "P1+", "W", "P1-", "W", "P2", "W", "P2+", "W", "P2-", "W", "P3", "W", "P3+", "W", "P3-", "W", "P4", "W", "P4+", "W", "P4-", "W", "P5", "W", "P5+", "W", "P5-", "W", "P6", "W", "P6+", "W", "P6-", "W", "P7", "W", "P7+", "W", "P7-", "W", "P8", "W", "P8+", "W", "P8-", "W" }), new SG("max", dtValue, new string[54] { "3P", "W", "3P+", "W", "3P-", "W", "P1", "W", "P1+", "W", "P1-", "W", "P2", "W", "P2+", "W", "P2-", "W", "P3", "W", "P3+", "W", "P3-", "W", "P4", "W", "P4+", "W", "P4-", "W", "P5", "W", "P5+", "W", "P5-", "W", "P6", "W", "P6+", "W", "P6-", "W", "P7", "W", "P7+", "W", "P7-", "W", "P8", "W", "P8+", "W", "P8-", "W" }), new SG(null as string, dtValue, new string[54] { "3P", "W", "3P+", "W", "3P-", "W", "P1", "W", "P1+", "W", "P1-", "W", "P2", "W", "P2+", "W", "P2-", "W", "P3", "W", "P3+", "W", "P3-", "W", "P4", "W", "P4+", "W", "P4-", "W", "P5", "W", "P5+", "W", "P5-", "W", "P6", "W", "P6+", "W", "P6-", "W", "P7", "W", "P7+", "W", "P7-", "W", "P8", "W", "P8+", "W", "P8-", "W" }) }),
                new Group("Q", new SG[4] { new SG("avg", dtValue, new string[54] { "3Q", "var", "3Q+", "var", "3Q-", "var", "Q1", "var", "Q1+", "var", "Q1-", "var", "Q2", "var", "Q2+", "var", "Q2-", "var", "Q3", "var", "Q3+", "var", "Q3-", "var", "Q4", "var", "Q4+", "var", "Q4-", "var", "Q5", "var", "Q5+", "var", "Q5-", "var", "Q6", "var", "Q6+", "var", "Q6-", "var", "Q7", "var", "Q7+", "var", "Q7-", "var", "Q8", "var", "Q8+", "var", "Q8-", "var" }), new SG("min", dtValue, new string[54] { "3Q", "var", "3Q+", "var", "3Q-", "var", "Q1", "var", "Q1+", "var", "Q1-", "var", "Q2", "var", "Q2+", "var", "Q2-", "var", "Q3", "var", "Q3+", "var", "Q3-", "var", "Q4", "var", "Q4+", "var", "Q4-", "var", "Q5", "var", "Q5+", "var", "Q5-", "var", "Q6", "var", "Q6+", "var", "Q6-", "var", "Q7", "var", "Q7+", "var", "Q7-", "var", "Q8", "var", "Q8+", "var", "Q8-", "var" }), new SG("max", dtValue, new string[54] { "3Q", "var", "3Q+", "var", "3Q-", "var", "Q1", "var", "Q1+", "var", "Q1-", "var", "Q2", "var", "Q2+", "var", "Q2-", "var", "Q3", "var", "Q3+", "var", "Q3-", "var", "Q4", "var", "Q4+", "var", "Q4-", "var", "Q5", "var", "Q5+", "var", "Q5-", "var", "Q6", "var", "Q6+", "var", "Q6-", "var", "Q7", "var", "Q7+", "var", "Q7-", "var", "Q8", "var", "Q8+", "var", "Q8-", "var" }), new SG(null as string, dtValue, new string[54] { "3Q", "var", "3Q+", "var", "3Q-", "var", "Q1", "var", "Q1+", "var", "Q1-", "var", "Q2", "var", "Q2+", "var", "Q2-", "var", "Q3", "var", "Q3+", "var", "Q3-", "var", "Q4", "var", "Q4+", "var", "Q4-", "var", "Q5", "var", "Q5+", "var", "Q5-", "var", "Q6", "var", "Q6+", "var", "Q6-", "var", "Q7", "var", "Q7+", "var", "Q7-", "var", "Q8", "var", "Q8+", "var", "Q8-", "var" }) }),
                new Group("S", new SG[4] { new SG("avg", dtValue, new string[18] { "3S", "VA", "S1", "VA", "S2", "VA", "S3", "VA", "S4", "VA", "S5", "VA", "S6", "VA", "S7", "VA", "S8", "VA" }), new SG("min", dtValue, new string[18] { "3S", "VA", "S1", "VA", "S2", "VA", "S3", "VA", "S4", "VA", "S5", "VA", "S6", "VA", "S7", "VA", "S8", "VA" }), new SG("max", dtValue, new string[18] { "3S", "VA", "S1", "VA", "S2", "VA", "S3", "VA", "S4", "VA", "S5", "VA", "S6", "VA", "S7", "VA", "S8", "VA" }), new SG(null as string, dtValue, new string[18] { "3S", "VA", "S1", "VA", "S2", "VA", "S3", "VA", "S4", "VA", "S5", "VA", "S6", "VA", "S7", "VA", "S8", "VA" }) }),
                new Group("PF", new SG[1] { new SG(null as string, dtValue, new string[18] { "3PF", "", "PF1", "", "PF2", "", "PF3", "", "PF4", "", "PF5", "", "PF6", "", "PF7", "", "PF8", "" }) }),
                new Group("Cos", new SG[1] { new SG(null as string, dtValue, new string[18] { "3Cosφ", "(COS)", "Cosφ1", "(COS)", "Cosφ2", "(COS)", "Cosφ3", "(COS)", "Cosφ4", "(COS)", "Cosφ5", "(COS)", "Cosφ6", "(COS)", "Cosφ7", "(COS)", "Cosφ8", "(COS)" }) }),
                new Group("D", new SG[4] { new SG("avg", dtValue, new string[18] { "3D", "VA", "D1", "VA", "D2", "VA", "D3", "VA", "D4", "VA", "D5", "VA", "D6", "VA", "D7", "VA", "D8", "VA" }), new SG("min", dtValue, new string[18] { "3D", "VA", "D1", "VA", "D2", "VA", "D3", "VA", "D4", "VA", "D5", "VA", "D6", "VA", "D7", "VA", "D8", "VA" }), new SG("max", dtValue, new string[18] { "3D", "VA", "D1", "VA", "D2", "VA", "D3", "VA", "D4", "VA", "D5", "VA", "D6", "VA", "D7", "VA", "D8", "VA" }), new SG(null as string, dtValue, new string[18] { "3D", "VA", "D1", "VA", "D2", "VA", "D3", "VA", "D4", "VA", "D5", "VA", "D6", "VA", "D7", "VA", "D8", "VA" }) }),
                new Group("f", new SG[4] { new SG("avg", dtValue, new string[4] { "f10s", "Hz", "f", "Hz" }), new SG("min", dtValue, new string[4] { "f10s", "Hz", "f", "Hz" }), new SG("max", dtValue, new string[4] { "f10s", "Hz", "f", "Hz" }), new SG(null as string, dtValue, new string[4] { "f10s", "Hz", "f", "Hz" }) }),
                new Group("DC/U", new SG[3] { new SG("avg", dtValue, new string[24] { "U1rms", "V", "U2rms", "V", "U3rms", "V", "U4rms", "V", "U1dc", "V", "U2dc", "V", "U3dc", "V", "U4dc", "V", "U1ac", "V", "U2ac", "V", "U3ac", "V", "U4ac", "V" }), new SG("min", dtValue, new string[16] { "U1dc", "V", "U2dc", "V", "U3dc", "V", "U4dc", "V", "U1ac", "V", "U2ac", "V", "U3ac", "V", "U4ac", "V" }), new SG("max", dtValue, new string[16] { "U1dc", "V", "U2dc", "V", "U3dc", "V", "U4dc", "V", "U1ac", "V", "U2ac", "V", "U3ac", "V", "U4ac", "V" }) }),
                new Group("DC/I", new SG[3] { new SG("avg", dtValue, new string[48] { "I1rms", "A", "I2rms", "A", "I3rms", "A", "I4rms", "A", "I5rms", "A", "I6rms", "A", "I7rms", "A", "I8rms", "A", "I1dc", "A", "I2dc", "A", "I3dc", "A", "I4dc", "A", "I5dc", "A", "I6dc", "A", "I7dc", "A", "I8dc", "A", "I1ac", "A", "I2ac", "A", "I3ac", "A", "I4ac", "A", "I5ac", "A", "I6ac", "A", "I7ac", "A", "I8ac", "A" }), new SG("min", dtValue, new string[32] { "I1dc", "A", "I2dc", "A", "I3dc", "A", "I4dc", "A", "I5dc", "A", "I6dc", "A", "I7dc", "A", "I8dc", "A", "I1ac", "A", "I2ac", "A", "I3ac", "A", "I4ac", "A", "I5ac", "A", "I6ac", "A", "I7ac", "A", "I8ac", "A" }), new SG("max", dtValue, new string[32] { "I1dc", "A", "I2dc", "A", "I3dc", "A", "I4dc", "A", "I5dc", "A", "I6dc", "A", "I7dc", "A", "I8dc", "A", "I1ac", "A", "I2ac", "A", "I3ac", "A", "I4ac", "A", "I5ac", "A", "I6ac", "A", "I7ac", "A", "I8ac", "A" }) }),
                new Group("DC/P", new SG[3] { new SG("avg", dtValue, new string[16] { "P1rms", "W", "P2rms", "W", "P3rms", "W", "P4rms", "W", "P5rms", "W", "P6rms", "W", "P7rms", "W", "P8rms", "W" }), new SG("min", dtValue, new string[16] { "P1rms", "W", "P2rms", "W", "P3rms", "W", "P4rms", "W", "P5rms", "W", "P6rms", "W", "P7rms", "W", "P8rms", "W" }), new SG("max", dtValue, new string[16] { "P1rms", "W", "P2rms", "W", "P3rms", "W", "P4rms", "W", "P5rms", "W", "P6rms", "W", "P7rms", "W", "P8rms", "W" }) }),
                new Group("Harmonics/THDU", new SG[4] { new SG("avg", dtValue, new string[28] { "THDU1", "%", "THDU2", "%", "THDU3", "%", "THDU4", "%", "THDU12", "%", "THDU23", "%", "THDU31", "%", "THD-RU1", "%", "THD-RU2", "%", "THD-RU3", "%", "THD-RU4", "%", "THD-RU12", "%", "THD-RU23", "%", "THD-RU31", "%" }), new SG("min", dtValue, new string[28] { "THDU1", "%", "THDU2", "%", "THDU3", "%", "THDU4", "%", "THDU12", "%", "THDU23", "%", "THDU31", "%", "THD-RU1", "%", "THD-RU2", "%", "THD-RU3", "%", "THD-RU4", "%", "THD-RU12", "%", "THD-RU23", "%", "THD-RU31", "%" }), new SG("max", dtValue, new string[28] { "THDU1", "%", "THDU2", "%", "THDU3", "%", "THDU4", "%", "THDU12", "%", "THDU23", "%", "THDU31", "%", "THD-RU1", "%", "THD-RU2", "%", "THD-RU3", "%", "THD-RU4", "%", "THD-RU12", "%", "THD-RU23", "%", "THD-RU31", "%" }), new SG(null as string, dtValue, new string[28] { "THDU1", "%", "THDU2", "%", "THDU3", "%", "THDU4", "%", "THDU12", "%", "THDU23", "%", "THDU31", "%", "THD-RU1", "%", "THD-RU2", "%", "THD-RU3", "%", "THD-RU4", "%", "THD-RU12", "%", "THD-RU23", "%", "THD-RU31", "%" }) }),
                new Group("Harmonics/Uh", new SG[7] { new SG("U1", dtValue, 1, 200, "h,", "V"), new SG("U2", dtValue, 1, 200, "h,", "V"), new SG("U3", dtValue, 1, 200, "h,", "V"), new SG("U4", dtValue, 1, 200, "h,", "V"), new SG("U12", dtValue, 1, 200, "h,", "V"), new SG("U23", dtValue, 1, 200, "h,", "V"), new SG("U31", dtValue, 1, 200, "h,", "V") }),
                new Group("Harmonics/Uih", new SG[7] { new SG("U1", dtValue, 1, 200, "ih,", "V"), new SG("U2", dtValue, 1, 200, "ih,", "V"), new SG("U3", dtValue, 1, 200, "ih,", "V"), new SG("U4", dtValue, 1, 200, "ih,", "V"), new SG("U12", dtValue, 1, 200, "ih,", "V"), new SG("U23", dtValue, 1, 200, "ih,", "V"), new SG("U31", dtValue, 1, 200, "ih,", "V") }),
                new Group("Harmonics/φUh", new SG[7] { new SG("φU1", dtValue, 1, 200, "h,", "°"), new SG("φU2", dtValue, 1, 200, "h,", "°"), new SG("φU3", dtValue, 1, 200, "h,", "°"), new SG("φU4", dtValue, 1, 200, "h,", "°"), new SG("φU12", dtValue, 1, 200, "h,", "°"), new SG("φU23", dtValue, 1, 200, "h,", "°"), new SG("φU31", dtValue, 1, 200, "h,", "°") }),
                new Group("Harmonics/Ufh", new SG[3] { new SG("U", dtValue, new string[8] { "1fh", "V", "2fh", "V", "3fh", "V", "4fh", "V" }), new SG("φU", dtValue, new string[8] { "1fh", "°", "2fh", "°", "3fh", "°", "4fh", "°" }), new SG(null as string, "S8", new string[2] { "Phase Order", "" }) }),
                new Group("Harmonics/THDI", new SG[4] { new SG("avg", dtValue, new string[32] { "THDI1", "%", "THDI2", "%", "THDI3", "%", "THDI4", "%", "THDI5", "%", "THDI6", "%", "THDI7", "%", "THDI8", "%", "THD-RI1", "%", "THD-RI2", "%", "THD-RI3", "%", "THD-RI4", "%", "THD-RI5", "%", "THD-RI6", "%", "THD-RI7", "%", "THD-RI8", "%" }), new SG("min", dtValue, new string[32] { "THDI1", "%", "THDI2", "%", "THDI3", "%", "THDI4", "%", "THDI5", "%", "THDI6", "%", "THDI7", "%", "THDI8", "%", "THD-RI1", "%", "THD-RI2", "%", "THD-RI3", "%", "THD-RI4", "%", "THD-RI5", "%", "THD-RI6", "%", "THD-RI7", "%", "THD-RI8", "%" }), new SG("max", dtValue, new string[32] { "THDI1", "%", "THDI2", "%", "THDI3", "%", "THDI4", "%", "THDI5", "%", "THDI6", "%", "THDI7", "%", "THDI8", "%", "THD-RI1", "%", "THD-RI2", "%", "THD-RI3", "%", "THD-RI4", "%", "THD-RI5", "%", "THD-RI6", "%", "THD-RI7", "%", "THD-RI8", "%" }), new SG(null as string, dtValue, new string[32] { "THDI1", "%", "THDI2", "%", "THDI3", "%", "THDI4", "%", "THDI5", "%", "THDI6", "%", "THDI7", "%", "THDI8", "%", "THD-RI1", "%", "THD-RI2", "%", "THD-RI3", "%", "THD-RI4", "%", "THD-RI5", "%", "THD-RI6", "%", "THD-RI7", "%", "THD-RI8", "%" }) }),
                new Group("Harmonics/Ih", new SG[8] { new SG("I1", dtValue, 1, 200, "h,", "A"), new SG("I2", dtValue, 1, 200, "h,", "A"), new SG("I3", dtValue, 1, 200, "h,", "A"), new SG("I4", dtValue, 1, 200, "h,", "A"), new SG("I5", dtValue, 1, 200, "h,", "A"), new SG("I6", dtValue, 1, 200, "h,", "A"), new SG("I7", dtValue, 1, 200, "h,", "A"), new SG("I8", dtValue, 1, 200, "h,", "A") }),
                new Group("Harmonics/Iih", new SG[8] { new SG("I1", dtValue, 1, 200, "ih,", "A"), new SG("I2", dtValue, 1, 200, "ih,", "A"), new SG("I3", dtValue, 1, 200, "ih,", "A"), new SG("I4", dtValue, 1, 200, "ih,", "A"), new SG("I5", dtValue, 1, 200, "ih,", "A"), new SG("I6", dtValue, 1, 200, "ih,", "A"), new SG("I7", dtValue, 1, 200, "ih,", "A"), new SG("I8", dtValue, 1, 200, "ih,", "A") }),
                new Group("Harmonics/φIh", new SG[8] { new SG("φI1", dtValue, 1, 200, "h,", "°"), new SG("φI2", dtValue, 1, 200, "h,", "°"), new SG("φI3", dtValue, 1, 200, "h,", "°"), new SG("φI4", dtValue, 1, 200, "h,", "°"), new SG("φI5", dtValue, 1, 200, "h,", "°"), new SG("φI6", dtValue, 1, 200, "h,", "°"), new SG("φI7", dtValue, 1, 200, "h,", "°"), new SG("φI8", dtValue, 1, 200, "h,", "°") }),
                new Group("Harmonics/Ifh", new SG[2] { new SG("I", dtValue, new string[16] { "1fh", "A", "2fh", "A", "3fh", "A", "4fh", "A", "5fh", "A", "6fh", "A", "7fh", "A", "8fh", "A" }), new SG("φI", dtValue, new string[16] { "1fh", "°", "2fh", "°", "3fh", "°", "4fh", "°", "5fh", "°", "6fh", "°", "7fh", "°", "8fh", "°" }) }),
                new Group("Harmonics/Pfh", new SG[4] { new SG("avg", dtValue, new string[54] { "3Pfh", "W", "3Pfh+", "W", "3Pfh-", "W", "Pfh1", "W", "Pfh1+", "W", "Pfh1-", "W", "Pfh2", "W", "Pfh2+", "W", "Pfh2-", "W", "Pfh3", "W", "Pfh3+", "W", "Pfh3-", "W", "Pfh4", "W", "Pfh4+", "W", "Pfh4-", "W", "Pfh5", "W", "Pfh5+", "W", "Pfh5-", "W", "Pfh6", "W", "Pfh6+", "W", "Pfh6-", "W", "Pfh7", "W", "Pfh7+", "W", "Pfh7-", "W", "Pfh8", "W", "Pfh8+", "W", "Pfh8-", "W" }), new SG("min", dtValue, new string[54] { "3Pfh", "W", "3Pfh+", "W", "3Pfh-", "W", "Pfh1", "W", "Pfh1+", "W", "Pfh1-", "W", "Pfh2", "W", "Pfh2+", "W", "Pfh2-", "W", "Pfh3", "W", "Pfh3+", "W", "Pfh3-", "W", "Pfh4", "W", "Pfh4+", "W", "Pfh4-", "W", "Pfh5", "W", "Pfh5+", "W", "Pfh5-", "W", "Pfh6", "W", "Pfh6+", "W", "Pfh6-", "W", "Pfh7", "W", "Pfh7+", "W", "Pfh7-", "W", "Pfh8", "W", "Pfh8+", "W", "Pfh8-", "W" }), new SG("max", dtValue, new string[54] { "3Pfh", "W", "3Pfh+", "W", "3Pfh-", "W", "Pfh1", "W", "Pfh1+", "W", "Pfh1-", "W", "Pfh2", "W", "Pfh2+", "W", "Pfh2-", "W", "Pfh3", "W", "Pfh3+", "W", "Pfh3-", "W", "Pfh4", "W", "Pfh4+", "W", "Pfh4-", "W", "Pfh5", "W", "Pfh5+", "W", "Pfh5-", "W", "Pfh6", "W", "Pfh6+", "W", "Pfh6-", "W", "Pfh7", "W", "Pfh7+", "W", "Pfh7-", "W", "Pfh8", "W", "Pfh8+", "W", "Pfh8-", "W" }), new SG(null as string, dtValue, new string[54] { "3Pfh", "W", "3Pfh+", "W", "3Pfh-", "W", "Pfh1", "W", "Pfh1+", "W", "Pfh1-", "W", "Pfh2", "W", "Pfh2+", "W", "Pfh2-", "W", "Pfh3", "W", "Pfh3+", "W", "Pfh3-", "W", "Pfh4", "W", "Pfh4+", "W", "Pfh4-", "W", "Pfh5", "W", "Pfh5+", "W", "Pfh5-", "W", "Pfh6", "W", "Pfh6+", "W", "Pfh6-", "W", "Pfh7", "W", "Pfh7+", "W", "Pfh7-", "W", "Pfh8", "W", "Pfh8+", "W", "Pfh8-", "W" }) }),
                new Group("Harmonics/Qfh", new SG[4] { new SG("avg", dtValue, new string[54] { "3Qfh", "var", "3Qfh+", "var", "3Qfh-", "var", "Qfh1", "var", "Qfh1+", "var", "Qfh1-", "var", "Qfh2", "var", "Qfh2+", "var", "Qfh2-", "var", "Qfh3", "var", "Qfh3+", "var", "Qfh3-", "var", "Qfh4", "var", "Qfh4+", "var", "Qfh4-", "var", "Qfh5", "var", "Qfh5+", "var", "Qfh5-", "var", "Qfh6", "var", "Qfh6+", "var", "Qfh6-", "var", "Qfh7", "var", "Qfh7+", "var", "Qfh7-", "var", "Qfh8", "var", "Qfh8+", "var", "Qfh8-", "var" }), new SG("min", dtValue, new string[54] { "3Qfh", "var", "3Qfh+", "var", "3Qfh-", "var", "Qfh1", "var", "Qfh1+", "var", "Qfh1-", "var", "Qfh2", "var", "Qfh2+", "var", "Qfh2-", "var", "Qfh3", "var", "Qfh3+", "var", "Qfh3-", "var", "Qfh4", "var", "Qfh4+", "var", "Qfh4-", "var", "Qfh5", "var", "Qfh5+", "var", "Qfh5-", "var", "Qfh6", "var", "Qfh6+", "var", "Qfh6-", "var", "Qfh7", "var", "Qfh7+", "var", "Qfh7-", "var", "Qfh8", "var", "Qfh8+", "var", "Qfh8-", "var" }), new SG("max", dtValue, new string[54] { "3Qfh", "var", "3Qfh+", "var", "3Qfh-", "var", "Qfh1", "var", "Qfh1+", "var", "Qfh1-", "var", "Qfh2", "var", "Qfh2+", "var", "Qfh2-", "var", "Qfh3", "var", "Qfh3+", "var", "Qfh3-", "var", "Qfh4", "var", "Qfh4+", "var", "Qfh4-", "var", "Qfh5", "var", "Qfh5+", "var", "Qfh5-", "var", "Qfh6", "var", "Qfh6+", "var", "Qfh6-", "var", "Qfh7", "var", "Qfh7+", "var", "Qfh7-", "var", "Qfh8", "var", "Qfh8+", "var", "Qfh8-", "var" }), new SG(null as string, dtValue, new string[54] { "3Qfh", "var", "3Qfh+", "var", "3Qfh-", "var", "Qfh1", "var", "Qfh1+", "var", "Qfh1-", "var", "Qfh2", "var", "Qfh2+", "var", "Qfh2-", "var", "Qfh3", "var", "Qfh3+", "var", "Qfh3-", "var", "Qfh4", "var", "Qfh4+", "var", "Qfh4-", "var", "Qfh5", "var", "Qfh5+", "var", "Qfh5-", "var", "Qfh6", "var", "Qfh6+", "var", "Qfh6-", "var", "Qfh7", "var", "Qfh7+", "var", "Qfh7-", "var", "Qfh8", "var", "Qfh8+", "var", "Qfh8-", "var" }) }),
                new Group("Symmetrical Components", new SG[4] { new SG("Negative", dtValue, new string[14] { "U2", "V", "I2", "A", "P2", "W", "Q2", "var", "φU2", "°", "φI2", "°", "φ2", "°" }), new SG("Positive", dtValue, new string[14] { "U1", "V", "I1", "A", "P1", "W", "Q1", "var", "φU1", "°", "φI1", "°", "φ1", "°" }), new SG("Zero", dtValue, new string[14] { "U0", "V", "I0", "A", "P0", "W", "Q0", "var", "φU0", "°", "φI0", "°", "φ0", "°" }), new SG(null as string, dtValue, new string[10] { "u2", "%", "u0", "%", "i2", "%", "i0", "%", "Unba", "%" }) }),
                new Group("Flicker", new SG[3] { new SG("Pst", dtValue, new string[8] { "Pst1", "", "Pst2", "", "Pst3", "", "Pst4", "" }), new SG("Plt", dtValue, new string[8] { "Plt1", "", "Plt2", "", "Plt3", "", "Plt4", "" }), new SG("Pinst,max", dtValue, new string[8] { "Pinst1,max", "", "Pinst2,max", "", "Pinst3,max", "", "Pinst4,max", "" }) }),
                new Group("RCS", new SG[3] { new SG("avg", dtValue, new string[8] { "U1rcs50ms", "V", "U2rcs50ms", "V", "U3rcs50ms", "V", "U4rcs50ms", "V" }), new SG("min", dtValue, new string[8] { "U1rcs50ms", "V", "U2rcs50ms", "V", "U3rcs50ms", "V", "U4rcs50ms", "V" }), new SG("max", dtValue, new string[8] { "U1rcs50ms", "V", "U2rcs50ms", "V", "U3rcs50ms", "V", "U4rcs50ms", "V" }) }),
                new Group("Inputs", new SG[4] { new SG("DI", dtBinary, new string[4] { "DI1", "", "RI1", "" }), new SG("PC", "floatC", new string[2] { "PC1", "" }), new SG("FC", dtValue, new string[2] { "FC1", "" }), new SG("AI", dtValue, new string[2] { "AI1", "" }) }),
                new Group("Inputs/HM", new SG[1] { new SG(null as string, "U32C", new string[6] { "HM1  Uptime", "s", "HM1  Downtime", "s", "HM1  Counter", "" }) }),
                new Group("Inputs/Temperature", new SG[4] { new SG("avg", dtValue, new string[4] { "Ti", "°C", "Te", "°C" }), new SG("min", dtValue, new string[4] { "Ti", "°C", "Te", "°C" }), new SG("max", dtValue, new string[4] { "Ti", "°C", "Te", "°C" }), new SG(null as string, dtValue, new string[4] { "Ti", "°C", "Te", "°C" }) }),
                new Group("Outputs", new SG[3] { new SG("DO", dtBinary, new string[4] { "DO1", "", "RO1", "" }), new SG("AS", dtBinary, new string[4] { "A1", "", "A2", "" }), new SG("AO", dtValue, new string[2] { "AO1", "" }) }),
                new Group("Slow transients/10ms", new SG[2] { new SG("max", dtValue, new string[24] { "U1max10ms", "V", "U2max10ms", "V", "U3max10ms", "V", "U4max10ms", "V", "I1max10ms", "A", "I2max10ms", "A", "I3max10ms", "A", "I4max10ms", "A", "I5max10ms", "A", "I6max10ms", "A", "I7max10ms", "A", "I8max10ms", "A" }), new SG("min", dtValue, new string[8] { "U1min10ms", "V", "U2min10ms", "V", "U3min10ms", "V", "U4min10ms", "V" }) }),
                new Group("Slow transients/20ms", new SG[2] { new SG("max", dtValue, new string[24] { "U1max20ms", "V", "U2max20ms", "V", "U3max20ms", "V", "U4max20ms", "V", "I1max20ms", "A", "I2max20ms", "A", "I3max20ms", "A", "I4max20ms", "A", "I5max20ms", "A", "I6max20ms", "A", "I7max20ms", "A", "I8max20ms", "A" }), new SG("min", dtValue, new string[8] { "U1min20ms", "V", "U2min20ms", "V", "U3min20ms", "V", "U4min20ms", "V" }) }),
                new Group("Slow transients/peak", new SG[1] { new SG(null as string, dtValue, new string[40] { "U1peak+", "V", "U2peak+", "V", "U3peak+", "V", "U4peak+", "V", "U1peak-", "V", "U2peak-", "V", "U3peak-", "V", "U4peak-", "V", "I1peak+", "A", "I2peak+", "A", "I3peak+", "A", "I4peak+", "A", "I1peak-", "A", "I2peak-", "A", "I3peak-", "A", "I4peak-", "A", "CFi1", "", "CFi2", "", "CFi3", "", "CFi4", "" }) }),
                new Group("Slow transients/RVC", new SG[1] { new SG(null as string) { Quants = new List<Quant>() { new Quant("U1cnt", "", "U32"), new Quant("U2cnt", "", "U32"), new Quant("U3cnt", "", "U32"), new Quant("3Ucnt", "", "U32"), new Quant("U1max", "V", dtValue), new Quant("U2max", "V", dtValue), new Quant("U3max", "V", dtValue), new Quant("3Umax", "V", dtValue) } } }),
                grComm,
                new Group("Battery", new SG[1] { new SG(null as string, dtValue, new string[4] { "PWR", "V", "ACU", "V" }) }),
                new Group("Relative/U", new SG[4] { new SG("avg", dtValue, new string[16] { "U1", "%Unom", "U2", "%Unom", "U3", "%Unom", "U4", "%Unom", "U12", "%Unom", "U23", "%Unom", "U31", "%Unom", "UVN", "%Unom" }), new SG("min", dtValue, new string[16] { "U1", "%Unom", "U2", "%Unom", "U3", "%Unom", "U4", "%Unom", "U12", "%Unom", "U23", "%Unom", "U31", "%Unom", "UVN", "%Unom" }), new SG("max", dtValue, new string[16] { "U1", "%Unom", "U2", "%Unom", "U3", "%Unom", "U4", "%Unom", "U12", "%Unom", "U23", "%Unom", "U31", "%Unom", "UVN", "%Unom" }), new SG(null as string, dtValue, new string[16] { "U1", "%Unom", "U2", "%Unom", "U3", "%Unom", "U4", "%Unom", "U12", "%Unom", "U23", "%Unom", "U31", "%Unom", "UVN", "%Unom" }) }),
                new Group("Relative/I", new SG[4] { new SG("avg", dtValue, new string[24] { "I1", "%Inom", "I2", "%Inom", "I3", "%Inom", "I4", "%Inom", "I5", "%Inom", "I6", "%Inom", "I7", "%Inom", "I8", "%Inom", "IN", "%Inom", "3I", "%Inom", "INc", "%Inom", "IPEc", "%Inom" }), new SG("min", dtValue, new string[24] { "I1", "%Inom", "I2", "%Inom", "I3", "%Inom", "I4", "%Inom", "I5", "%Inom", "I6", "%Inom", "I7", "%Inom", "I8", "%Inom", "IN", "%Inom", "3I", "%Inom", "INc", "%Inom", "IPEc", "%Inom" }), new SG("max", dtValue, new string[24] { "I1", "%Inom", "I2", "%Inom", "I3", "%Inom", "I4", "%Inom", "I5", "%Inom", "I6", "%Inom", "I7", "%Inom", "I8", "%Inom", "IN", "%Inom", "3I", "%Inom", "INc", "%Inom", "IPEc", "%Inom" }), new SG(null as string, dtValue, new string[24] { "I1", "%Inom", "I2", "%Inom", "I3", "%Inom", "I4", "%Inom", "I5", "%Inom", "I6", "%Inom", "I7", "%Inom", "I8", "%Inom", "IN", "%Inom", "3I", "%Inom", "INc", "%Inom", "IPEc", "%Inom" }) }),
                grStatus,
                new Group("Status_Measurement", new SG[3] { new SG("Flagging", dtBinary, new string[40] { "UIP1", "", "UIP2", "", "UIP3", "", "UIP4", "", "Pst1", "", "Pst2", "", "Pst3", "", "Pst4", "", "Plt1", "", "Plt2", "", "Plt3", "", "Plt4", "", "LW1", "", "LW2", "", "LW3", "", "LW4", "", "Freq", "", "FLEX", "", "Time", "", "10mTick", "" }), new SG("ADC Clipping", dtBinary, new string[28] { "U", "", "I", "", "U1", "", "U2", "", "U3", "", "U4", "", "I1", "", "I2", "", "I3", "", "I4", "", "I5", "", "I6", "", "I7", "", "I8", "" }), new SG("ADC Zeroing", dtBinary, new string[28] { "U", "", "I", "", "U1", "", "U2", "", "U3", "", "U4", "", "I1", "", "I2", "", "I3", "", "I4", "", "I5", "", "I6", "", "I7", "", "I8", "" }) })
            });

            // Order of the energy counters used by Energies; each unit in eUnits belongs to the
            // name at the same index.
            string[] eNames = new[] { "EP", "EQ", "ES", "EP+", "EP-", "EPL+", "EPL-", "EPC+", "EPC-", "EQL", "EQC", "EQL+", "EQL-", "EQC+", "EQC-" };
            // The unit follows the letter after E: names with P take Wh, names with Q take varh,
            // and ES takes VAh.
            string[] eUnits = new[] { "Wh", "varh", "VAh", "Wh", "Wh", "Wh", "Wh", "Wh", "Wh", "varh", "varh", "varh", "varh", "varh", "varh" };
            // phase 0 gives the three-phase totals ("3EP", ...), otherwise the phase number goes before the sign ("EPL1+")
            string[] Energies(string prefix, int phase)
            {
                // li receives a name and then its unit, alternately, which is the same pair layout
                // the SG constructor is given elsewhere in this method.
                List<string> li = new List<string>();
                // j indexes eNames and eUnits together. The local function reads both arrays from
                // the enclosing method, so the compiler requires them to be assigned before the
                // first call below.
                for (int j = 0; j < eNames.Length; j++)
                {
                    string n = eNames[j];
                    // The prefix is used only in this branch. For phases 1 to 4 it is ignored, and
                    // the calls below pass an empty one anyway.
                    if (phase == 0)
                    {
                        // With a prefix the totals read "T3.3EP", "T3.3EQ" and so on, matching the
                        // unprefixed totals in the energy group's own list.
                        li.Add(prefix + "3" + n);
                    }
                    else
                    {
                        // Only a trailing sign is moved behind the phase number; names without one
                        // get the number appended, e.g. "EQL" with phase 2 gives "EQL2" and "EPC-"
                        // gives "EPC2-".
                        string sign = n.EndsWith("+") || n.EndsWith("-") ? n.Substring(n.Length - 1) : "";
                        // Worked example: "EPL+" with phase 4 gives the sign "+" and keeps the
                        // first three characters "EPL", yielding "EPL4+". "EP" with phase 1 has an
                        // empty sign and yields "EP1".
                        li.Add(n.Substring(0, n.Length - sign.Length) + phase + sign);
                    }
                    // Every name is followed by its unit, so the result has twice as many entries
                    // as eNames, here 30. eNames and eUnits must stay the same length and in the
                    // same order.
                    li.Add(eUnits[j]);
                }
                // A new array is returned on every call, so no two subgroups share the same name
                // list.
                return li.ToArray();
            }
            // Collects the eight tariff groups followed by the four phase groups, 12 in all, in
            // the order they are later concatenated after the totals.
            List<Group> gsTariffs = new List<Group>();
            // Tariffs T1 to T8 each get one group of three-phase totals.
            for (int t = 1; t < 9; t++)
            {
                // Tariff t gets a group named "T" + t with one unnamed counter subgroup. The
                // prefix "T1." turns the first column into "T1.3EP", which keeps tariff totals
                // distinct from the untariffed "3EP".
                gsTariffs.Add(new Group("T" + t, new SG[1] { new SG(null as string, dtCounter, Energies("T" + t + ".", 0)) }));
            }
            // Phases 1 to 4 each get one group whose first, unnamed subgroup holds the phase
            // totals and whose subgroups "T1" to "T8" hold the same names per tariff, so sgs needs
            // 9 slots.
            for (int ph = 1; ph < 5; ph++)
            {
                SG[] sgs = new SG[9];
                // The unnamed subgroup uses no prefix, so phase 2 gives "EP2", "EQ2", "ES2",
                // "EP2+" and so on: 15 names, each followed by its unit.
                sgs[0] = new SG(null as string, dtCounter, Energies("", ph));
                for (int t = 1; t < 9; t++)
                {
                    // Every tariff subgroup of a phase receives the same 15 names as the phase
                    // totals, so only the subgroup name, "T1" to "T8", tells them apart.
                    sgs[t] = new SG("T" + t, dtCounter, Energies("", ph));
                }
                // The groups are named "Phase 1" to "Phase 4", each with nine subgroups. Added to
                // the eight tariff groups, this gives the 12 groups in gsTariffs.
                gsTariffs.Add(new Group("Phase " + ph, sgs));
            }
            // The energy record kind starts with its time group and the untariffed totals,
            // followed by the tariff and phase groups; the band groups are appended below.
            GroupsAll.Add((byte)EiGrupy.Plus, new Group[2]
            {
                new Group("Time", new SG[1] { new SG (null as string, "dd.MM.yyyy HH:mm:ss", new string[4] { "Record time", "s", "record time", "s" }) }),
                new Group (null as string, new SG[1] { new SG (null as string, dtCounter, new string[30] { "3EP", "Wh", "3EQ", "varh", "3ES", "VAh", "3EP+", "Wh", "3EP-", "Wh", "3EPL+", "Wh", "3EPL-", "Wh", "3EPC+", "Wh", "3EPC-", "Wh", "3EQL", "varh", "3EQC", "varh", "3EQL+", "varh", "3EQL-", "varh", "3EQC+", "varh", "3EQC-", "varh" }) })
            }.Concat(gsTariffs).ToArray());
            // gsBand ends with 108 groups. The block that follows confines sig, units, qNames,
            // Generuj and N to building this list.
            List<Group> gsBand = new List<Group>();
            {
                // sig, units and qNames are parallel arrays of 12 entries. A sig entry becomes
                // part of the group name and need not spell out the column names, as with "Aq" for
                // "+Ai;-Ac;-Ai;+Ac".
                string[] sig = new[] { "+A", "-A", "+R-R", "RiRc", "+PF-PF", "A", "|A|", "+S-S", "Aq", "Rq", "|R|", "|S|" };
                // All names in one qNames entry share the unit at the same index; "+PF;-PF" takes
                // an empty unit.
                string[] units = new[] { "Wh", "Wh", "varh", "varh", "", "Wh", "Wh", "VAh", "Wh", "varh", "varh", "VAh" };
                // Each entry lists one or more names separated by ';', at the same index as sig
                // and units. sig gives the group name, and qNames gives the column names inside
                // it.
                string[] qNames = new[] { "+A", "-A", "+R;-R", "Ri;Rc", "+PF;-PF", "A", "|A|", "+S;-S", "+Ai;-Ac;-Ai;+Ac", "+Ri;+Rc;-Ri;-Rc", "|R|", "|S|" };
                // Generuj turns one qNames entry into a flat name/unit list for the SG
                // constructor, reading units and qNames from the enclosing block.
                string[] Generuj(int j)
                {
                    // The unit is read once per entry because every column that entry generates
                    // uses the same one.
                    var u = units[j];
                    List<string> li = new List<string>();
                    // Each name yields six columns: the bare name, channels 1 to 4, and an "x"
                    // variant, each followed by its unit. For example, "+R;-R" gives 12 name/unit
                    // pairs, from "+R" and "+R1" to "-Rx".
                    foreach (string s in qNames[j].Split(';'))
                    {
                        // Split on an entry without ';', such as "+A", returns a one-element
                        // array, so single names take the same path and give 12 strings. The
                        // four-name entry at index 8 gives 4 × 12 = 48 strings.
                        li.Add(s);
                        li.Add(u);
                        // i runs from 1 to 4, giving the numbered channel columns between the bare
                        // name and the "x" variant.
                        for (int i = 1; i < 5; i++)
                        {
                            // The channel number is appended straight after the name, so "|A|"
                            // gives "|A|1" and "+PF" gives "+PF1".
                            li.Add(s + i);
                            li.Add(u);
                        }
                        li.Add(s + "x");
                        li.Add(u);
                    }
                    // A new array is built on every call, so each band subgroup owns its list even
                    // though the same j comes round again for all nine prefixes.
                    return li.ToArray();
                }

                // N follows sig. units and qNames are indexed with the same j inside Generuj, so
                // they must have at least as many entries as sig.
                int N = sig.Length;
                for (int i = 0; i < 9; i++)
                {
                    // Index 0 gives the "T/" prefix without a number, and 1 to 8 give "T1/" to
                    // "T8/", so there are 9 times 12 = 108 band groups.
                    string p = (i == 0 ? "T" : "T" + i) + "/";

                    // The inner loop keeps sig order within each prefix, so the list runs from
                    // "T/+A" to "T/|S|", then "T1/+A" and onwards to "T8/|S|".
                    for (int j = 0; j < N; j++)
                    {
                        // Example: i = 3 and j = 2 give the group "T3/+R-R" with columns "+R",
                        // "+R1" to "+R4", "+Rx", then "-R" to "-Rx", all in varh. Column names
                        // repeat across all nine prefixes, and only the group name differs.
                        gsBand.Add(new Group(p + sig[j], new SG[1] { new SG(null as string, dtCounter, Generuj(j)) }));
                    }
                }
            }
            // The band groups are appended after the tariff and phase groups, so the existing
            // order of the energy groups is kept.
            GroupsAll[(byte)EiGrupy.Plus] = GroupsAll[(byte)EiGrupy.Plus].Concat(gsBand).ToArray();

            // The UI culture in effect before the switch is kept here so the finally block can put
            // it back.
            CultureInfo cc = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // Translations are taken under en-US so matching works on English column names
                // whatever the user interface language is; the finally block restores the previous
                // culture even if a translation throws.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                // EN holds the English words for time and record time, read from the resources
                // while en-US is active and then lower-cased.
                EN = new[] { Resources.GlobalTR.Time.ToLower(), Resources.GlobalTR.RecordTime.ToLower() };
                // The walk covers every record kind, so the 42 analysis groups and the 122 energy
                // groups all get English names. The harmonic groups are translated here as well,
                // before they are split off below.
                foreach (var groupArr in GroupsAll.Values)
                {
                    foreach(var group in groupArr)
                    {
                        // Group names are run through TranslateSplit while subgroup and quantity
                        // names go through Translate, because group names such as "Harmonics/Uh"
                        // or "T3/+A" carry a path. The ?. keeps a null name, as on the unnamed
                        // energy group, from throwing; the translation is then left null.
                        group.lTranslationEN = QuantityDescriptAttribute.TranslateSplit(group.Name)?.ToLower();
                        
                        // A group without a subgroup array still gets its own translation above
                        // and is then skipped.
                        if(group.SubGroups != null)
                        {
                            foreach(var subgroup in group.SubGroups)
                            {
                                subgroup.lTranslationEN = QuantityDescriptAttribute.Translate(subgroup.Name)?.ToLower();
                                // Quants is checked before the walk, so a subgroup with no list
                                // still keeps the translation of its name.
                                if(subgroup.Quants != null)
                                {
                                    foreach(var quant in subgroup.Quants)
                                    {
                                        // Each quantity's lookup name comes from its own name
                                        // alone. Equal names in different subgroups, such as "RX
                                        // M. ALL" in 485 and ETH, therefore get the same English
                                        // text, and only the surrounding group and subgroup names
                                        // tell them apart.
                                        quant.lTranslationEN = QuantityDescriptAttribute.Translate(quant.Name)?.ToLower();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Only the UI culture is switched and restored here; the thread's CurrentCulture
                // is never changed by this method.
                Thread.CurrentThread.CurrentUICulture = cc;
            }

            // Groups is replaced with a new dictionary, so a second run starts empty. Calling Add
            // again on the old dictionary would throw on the duplicate record kind keys.
            Groups = new Dictionary<byte, Group[]>();
            // gHarms collects harmonic groups across all record kinds. With the lists above it
            // ends as Uh, Uih, φUh, Ih, Iih and φIh, the order in which they appear in the
            // analysis list.
            var gHarms = new List<Group>();
            // Every record kind in GroupsAll gets an entry in Groups, including the energy kind,
            // which has no harmonic groups and keeps all 122.
            foreach (var kvp in GroupsAll)
            {
                var rGroups = new List<Group>();
                
                // Groups are passed on by reference, so GroupsAll, Groups and GroupsHarms share
                // the same instances along with their English names.
                foreach (var group in kvp.Value)
                {
                    // These six groups are split off by exact name, so renaming any of them above
                    // moves it back into the regular list for its record kind. Each holds one
                    // subgroup per channel built from a harmonic order range, which is why they
                    // are kept apart from the fixed-column groups.
                    if (group.Name == "Harmonics/φIh"
                    || group.Name == "Harmonics/Ih"
                    || group.Name == "Harmonics/Iih"
                    || group.Name == "Harmonics/φUh"
                    || group.Name == "Harmonics/Uh"
                    || group.Name == "Harmonics/Uih")
                    {
                        // Harmonic groups from every record kind share one list, so GroupsHarms is
                        // not keyed by record kind; only the analysis kind defines them here.
                        gHarms.Add(group);
                    }
                    else
                    {
                        // Regular groups keep their relative order, so the analysis kind goes from
                        // 42 to 36 groups with grTime still first.
                        rGroups.Add(group);
                    }
                }
                // The key is the same record kind byte used in GroupsAll, so one key works for
                // both dictionaries.
                Groups.Add(kvp.Key, rGroups.ToArray());
            }
            // GroupsHarms is assigned only after every record kind has been scanned, so it holds
            // the complete harmonic list.
            GroupsHarms = gHarms.ToArray();

            // The selector is cleared first so that a second call does not leave the old entries
            // next to the new ones. Each added entry pairs a record kind with its full group
            // array.
            riCBGroup.Items.Clear();
            // The selector is filled from GroupsAll, not Groups, so harmonic groups can still be
            // chosen there.
            riCBGroup.Items.AddRange(GroupsAll);
        }
    }
}
