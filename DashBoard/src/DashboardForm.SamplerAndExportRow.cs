/*
 * Moves a device's UDP and sampler settings between a UniversalConfigs store and plain fields, and
 * prepares the header rows and property lookups for exporting measured rows as comma-separated
 * text. SamplerCFG loads its fields with SetToGUI, lets a caller edit them, and writes them back
 * with SetFromGUI. In that write-back the low four bits of UDP_Cfg are replaced and the high four
 * are kept. CExport keeps one string label and one PropertyDescEx per export column. SetDataS
 * fills the labels, GetHeaderJ gives a fixed units row, and GetHeader resolves the descriptors
 * from the types of the first rows passed in and returns the label row, so GetHeader has to run
 * before those descriptors are read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;
using ENVIS.Model;
namespace DashBoard
{
    public partial class DashboardForm : Form, IOperationResultProvider, IInvocable
    {
        /// <summary>
        /// One logger is shared by every DashboardForm instance because the field is static and is
        /// keyed by the form's type.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(typeof(DashboardForm));
        /// <summary>
        /// Holds six string lists and has no behaviour of its own.
        /// </summary>
        private class Report
        {
            /// <summary>
            /// Each list is created empty when a Report is constructed, so callers can call Add
            /// straight away without a null check.
            /// </summary>
            public List<string> ident = new List<string>();
            public List<string> identZluty = new List<string>();
            public List<string> modules = new List<string>();
            public List<string> modules2 = new List<string>();
            public List<string> Configs = new List<string>();
            public List<string> Time = new List<string>();
        }
        /// <summary>
        /// An editable copy of the UDP output and sampler settings. SetToGUI fills it from a
        /// UniversalConfigs, and SetFromGUI writes it back into one. The mode is kept as its label
        /// text, so the strings in GetModes, SetToGUI and SetFromGUI must match character for
        /// character.
        /// </summary>
        public class SamplerCFG
        {
            /// <summary>
            /// Returns the four mode labels that the two switch statements below use. A new array
            /// is built on each call, so a caller may change its copy without affecting the next
            /// call.
            /// </summary>
            public static string[] GetModes()
            {
                return new string[] {"Disabled", "Modbus Master", "RS-485 sniffer", "Sampler"};
            }
            public void SetToGUI(UniversalConfigs uni)
            {
                // The index returned here is passed as the first argument to each GetValue call
                // that follows, so all three UDP values are read from the same "ModbusMaster"
                // config.
                int i = uni.GetConfIC("ModbusMaster");
                // Only the low nibble chooses the mode and the high nibble is ignored. For
                // example, 0x35 & 0x0F = 5 gives "Sampler". Any low-nibble value other than 1, 3
                // or 5, such as 0, 2 or 0x0F, falls through to "Disabled".
                switch (uni.GetValue<byte>(i, "UDP_Cfg", 0) & 0x0F)
                {
                    case 1:
                        UDPmode = "Modbus Master";
                        break;
                    case 3:
                        UDPmode = "RS-485 sniffer";
                        break;
                    case 5:
                        UDPmode = "Sampler";
                        break;
                    default:
                        UDPmode = "Disabled";
                        break;
                }
                // The address is stored as a uint and turned into text here. SetFromGUI turns it
                // back with Zapamatuj.IPFromStr.
                ip = Zapamatuj.IPToStr(uni.GetValue<uint>(i, "UDP_IP", 0));
                port = uni.GetValue<ushort>(i, "UDP_Port", 0);
                i = uni.GetConfIC("Sampler");
                U = uni.GetValue<ushort>(i, "U", 0);
                I = uni.GetValue<ushort>(i, "I", 0);
            }
            public void SetFromGUI(UniversalConfigs uni)
            {
                // Writes the fields back into the same two configs that SetToGUI reads. It does so
                // as a read-modify-write of UDP_Cfg, so that the bits outside the mode are
                // preserved.
                int i = uni.GetConfIC("ModbusMaster");
                // The current byte is read first because only its low nibble is replaced. The high
                // nibble must survive the write.
                byte val = uni.GetValue<byte>(i, "UDP_Cfg", 0);
                // Clearing the low nibble before OR-ing the mode code makes the result independent
                // of the previous mode. For example, a stored 0x31 with mode "Sampler" becomes
                // 0x30 | 5 = 0x35.
                val &= 0xF0;
                // A label that matches no case leaves the low nibble at 0 after the clearing
                // above, which is the same code that "Disabled" writes.
                switch (UDPmode)
                {
                    case "Disabled":
                        // OR-ing 0 changes nothing. "Disabled" depends entirely on the clearing
                        // step above to produce a low nibble of 0.
                        val |= 0;
                        break;
                    case "Modbus Master":
                        val |= 1;
                        break;
                    case "RS-485 sniffer":
                        val |= 3;
                        break;
                    case "Sampler":
                        val |= 5;
                        break;
                }
                uni.SetValue<byte>(i, "UDP_Cfg", val);
                // The text address is converted back to a uint before storing, which mirrors the
                // IPToStr call in SetToGUI.
                uni.SetValue<uint>(i, "UDP_IP", Zapamatuj.IPFromStr(ip));
                uni.SetValue<int>(i, "UDP_Port", (int)port);
                i = uni.GetConfIC("Sampler");
                // Both fields are set to 7 before they are written. Whatever SetToGUI loaded, or a
                // caller assigned, is replaced, and the Sampler config receives 7 for U and 7 for
                // I.
                U = 7;
                I = 7;
                uni.SetValue<ushort>(i, "U", U);
                uni.SetValue<ushort>(i, "I", I);
            }
            /// <summary>
            /// These starting values stay in effect only until SetToGUI overwrites them. SetFromGUI
            /// on a fresh instance stores these defaults, apart from U and I, which it sets itself.
            /// </summary>
            public string UDPmode = "Disabled";
            public string ip = "10.0.0.1";
            public ushort port = 2323;
            public ushort U = 7;
            public ushort I = 7;
        }
        public partial class CExport
        {
            /// <summary>
            /// Each string field holds the caption of one export column. SetDataS assigns them, and
            /// they have no value before that call.
            /// </summary>
            public string Time;
            public string UL1;
            public string UL2;
            public string UL3;
            public string IL1;
            public string IL2;
            public string IL3;
            public string APp;
            public string AP1p;
            public string AP2p;
            public string AP3p;
            public string APm;
            public string AP1m;
            public string AP2m;
            public string AP3m;
            public string APpc;
            public string AP1pc;
            public string AP2pc;
            public string AP3pc;
            public string APmc;
            public string AP1mc;
            public string AP2mc;
            public string AP3mc;
            public string Freq;
            public string THDu1;
            public string THDu2;
            public string THDu3;
            public string THDi1;
            public string THDi2;
            public string THDi3;
            public string P1p;
            public string P2p;
            public string P3p;
            public string P1m;
            public string P2m;
            public string P3m;
            public string Pp;
            public string Pm;
            public string P1;
            public string P2;
            public string P3;
            public string PF1;
            public string PF2;
            public string PF3;
            public string QL1;
            public string QL2;
            public string QL3;
            public string Qp;
            public string QL1p;
            public string QL2p;
            public string QL3p;
            public string Qm;
            public string QL1m;
            public string QL2m;
            public string QL3m;
            public string Q1L1;
            public string Q1L2;
            public string Q1L3;
            public string Q2L1;
            public string Q2L2;
            public string Q2L3;
            public string Q3L1;
            public string Q3L2;
            public string Q3L3;
            public string Q4L1;
            public string Q4L2;
            public string Q4L3;
            public string AQp;
            public string AQm;
            public string AQ3L1;
            public string AQ3L2;
            public string AQ3L3;
            public string AQ2L1;
            public string AQ2L2;
            public string AQ2L3;
            public string AQ4L1;
            public string AQ4L2;
            public string AQ4L3;
            public string AQ1L1;
            public string AQ1L2;
            public string AQ1L3;
            public string AQpc;
            public string AQmc;
            public string AQ3c;
            public string AQ3L1c;
            public string AQ3L2c;
            public string AQ3L3c;
            public string AQ2c;
            public string AQ2L1c;
            public string AQ2L2c;
            public string AQ2L3c;
            public string AQ4c;
            public string AQ4L1c;
            public string AQ4L2c;
            public string AQ4L3c;
            public string AQ1c;
            public string AQ1L1c;
            public string AQ1L2c;
            public string AQ1L3c;

            /// <summary>
            /// Each descriptor is the lookup for one export column and pairs by name with the
            /// caption field of the same name minus the leading "e". GetHeader assigns them, so
            /// they are only ready after it has run.
            /// </summary>
            public PropertyDescEx eTime;
            public PropertyDescEx eUL1;
            public PropertyDescEx eUL2;
            public PropertyDescEx eUL3;
            public PropertyDescEx eIL1;
            public PropertyDescEx eIL2;
            public PropertyDescEx eIL3;
            public PropertyDescEx eAPp;
            public PropertyDescEx eAP1p;
            public PropertyDescEx eAP2p;
            public PropertyDescEx eAP3p;
            public PropertyDescEx eAPm;
            public PropertyDescEx eAP1m;
            public PropertyDescEx eAP2m;
            public PropertyDescEx eAP3m;
            public PropertyDescEx eAPpc;
            public PropertyDescEx eAP1pc;
            public PropertyDescEx eAP2pc;
            public PropertyDescEx eAP3pc;
            public PropertyDescEx eAPmc;
            public PropertyDescEx eAP1mc;
            public PropertyDescEx eAP2mc;
            public PropertyDescEx eAP3mc;
            public PropertyDescEx eFreq;
            public PropertyDescEx eTHDu1;
            public PropertyDescEx eTHDu2;
            public PropertyDescEx eTHDu3;
            public PropertyDescEx eTHDi1;
            public PropertyDescEx eTHDi2;
            public PropertyDescEx eTHDi3;
            public PropertyDescEx eP1p;
            public PropertyDescEx eP2p;
            public PropertyDescEx eP3p;
            public PropertyDescEx eP1m;
            public PropertyDescEx eP2m;
            public PropertyDescEx eP3m;
            public PropertyDescEx ePp;
            public PropertyDescEx ePm;
            public PropertyDescEx eP1;
            public PropertyDescEx eP2;
            public PropertyDescEx eP3;
            public PropertyDescEx ePF1;
            public PropertyDescEx ePF2;
            public PropertyDescEx ePF3;
            public PropertyDescEx eQL1;
            public PropertyDescEx eQL2;
            public PropertyDescEx eQL3;
            public PropertyDescEx eQp;
            public PropertyDescEx eQL1p;
            public PropertyDescEx eQL2p;
            public PropertyDescEx eQL3p;
            public PropertyDescEx eQm;
            public PropertyDescEx eQL1m;
            public PropertyDescEx eQL2m;
            public PropertyDescEx eQL3m;
            public PropertyDescEx eQ1L1;
            public PropertyDescEx eQ1L2;
            public PropertyDescEx eQ1L3;
            public PropertyDescEx eQ2L1;
            public PropertyDescEx eQ2L2;
            public PropertyDescEx eQ2L3;
            public PropertyDescEx eQ3L1;
            public PropertyDescEx eQ3L2;
            public PropertyDescEx eQ3L3;
            public PropertyDescEx eQ4L1;
            public PropertyDescEx eQ4L2;
            public PropertyDescEx eQ4L3;
            public PropertyDescEx eAQp;
            public PropertyDescEx eAQm;
            public PropertyDescEx eAQ3L1;
            public PropertyDescEx eAQ3L2;
            public PropertyDescEx eAQ3L3;
            public PropertyDescEx eAQ2L1;
            public PropertyDescEx eAQ2L2;
            public PropertyDescEx eAQ2L3;
            public PropertyDescEx eAQ4L1;
            public PropertyDescEx eAQ4L2;
            public PropertyDescEx eAQ4L3;
            public PropertyDescEx eAQ1L1;
            public PropertyDescEx eAQ1L2;
            public PropertyDescEx eAQ1L3;
            public PropertyDescEx eAQpc;
            public PropertyDescEx eAQmc;
            public PropertyDescEx eAQ3c;
            public PropertyDescEx eAQ3L1c;
            public PropertyDescEx eAQ3L2c;
            public PropertyDescEx eAQ3L3c;
            public PropertyDescEx eAQ2c;
            public PropertyDescEx eAQ2L1c;
            public PropertyDescEx eAQ2L2c;
            public PropertyDescEx eAQ2L3c;
            public PropertyDescEx eAQ4c;
            public PropertyDescEx eAQ4L1c;
            public PropertyDescEx eAQ4L2c;
            public PropertyDescEx eAQ4L3c;
            public PropertyDescEx eAQ1c;
            public PropertyDescEx eAQ1L1c;
            public PropertyDescEx eAQ1L2c;
            public PropertyDescEx eAQ1L3c;

            /// <summary>
            /// Fills every caption field with fixed text. The captions follow the same column order
            /// as the row GetHeader returns, but the first caption here is "Time" while GetHeader
            /// returns a different first label.
            /// </summary>
            public void SetDataS()
            {
                Time = "Time";
                UL1 = "U L1";
                UL2 = "U L2";
                UL3 = "U L3";
                IL1 = "I L1";
                IL2 = "I L2";
                IL3 = "I L3";
                APp = "AP+ int";
                AP1p = "AP1+ int";
                AP2p = "AP2+ int";
                AP3p = "AP3+ int";
                APm = "AP- int";
                AP1m = "AP1- int";
                AP2m = "AP2- int";
                AP3m = "AP3- int";
                APpc = "AP+ cumm";
                AP1pc = "AP1+ cumm";
                AP2pc = "AP2+ cumm";
                AP3pc = "AP3+ cumm";
                APmc = "AP- cumm";
                AP1mc = "AP1- cumm";
                AP2mc = "AP2- cumm";
                AP3mc = "AP3- cumm";
                Freq = "Freq";
                THDu1 = "THD U1";
                THDu2 = "THD U2";
                THDu3 = "THD U3";
                THDi1 = "THD I1";
                THDi2 = "THD I2";
                THDi3 = "THD I3";
                P1p = "P1+";
                P2p = "P2+";
                P3p = "P3+";
                P1m = "P1-";
                P2m = "P2-";
                P3m = "P3-";
                Pp = "P+ ";
                Pm = "P-";
                P1 = "P1";
                P2 = "P2";
                P3 = "P3";
                PF1 = "PF1";
                PF2 = "PF2";
                PF3 = "PF3";
                QL1 = "Q L1";
                QL2 = "Q L2";
                QL3 = "Q L3";
                Qp = "Q+";
                QL1p = "Q L1+";
                QL2p = "Q L2+";
                QL3p = "Q L3+";
                Qm = "Q-";
                QL1m = "Q L1-";
                QL2m = "Q L2-";
                QL3m = "Q L3-";
                Q1L1 = "Q1 L1";
                Q1L2 = "Q1 L2";
                Q1L3 = "Q1 L3";
                Q2L1 = "Q2 L1";
                Q2L2 = "Q2 L2";
                Q2L3 = "Q2 L3";
                Q3L1 = "Q3 L1";
                Q3L2 = "Q3 L2";
                Q3L3 = "Q3 L3";
                Q4L1 = "Q4 L1";
                Q4L2 = "Q4 L2";
                Q4L3 = "Q4 L3";
                AQp = "AQ+ int";
                AQm = "AQ- int";
                AQ3L1 = "AQ3 L1 int";
                AQ3L2 = "AQ3 L2 int";
                AQ3L3 = "AQ3 L3 int";
                AQ2L1 = "AQ2 L1 int";
                AQ2L2 = "AQ2 L2 int";
                AQ2L3 = "AQ2 L3 int";
                AQ4L1 = "AQ4 L1 int";
                AQ4L2 = "AQ4 L2 int";
                AQ4L3 = "AQ4 L3 int";
                AQ1L1 = "AQ1 L1 int";
                AQ1L2 = "AQ1 L2 int";
                AQ1L3 = "AQ1 L3 int";
                AQpc = "AQ+ cumm";
                AQmc = "AQ- cumm";
                AQ3c = "AQ3 cumm";
                AQ3L1c = "AQ3 L1 cumm";
                AQ3L2c = "AQ3 L2 cumm";
                AQ3L3c = "AQ3 L3 cumm";
                AQ2c = "AQ2 cumm";
                AQ2L1c = "AQ2 L1 cumm";
                AQ2L2c = "AQ2 L2 cumm";
                AQ2L3c = "AQ2 L3 cumm";
                AQ4c = "AQ4 cumm";
                AQ4L1c = "AQ4 L1 cumm";
                AQ4L2c = "AQ4 L2 cumm";
                AQ4L3c = "AQ4 L3 cumm";
                AQ1c = "AQ1 cumm";
                AQ1L1c = "AQ1 L1 cumm";
                AQ1L2c = "AQ1 L2 cumm";
                AQ1L3c = "AQ1 L3 cumm";
            }
            /// <summary>
            /// Returns the same constant units row on every call, with one comma-separated entry
            /// per column. The first entry is spaces only and sits under the date/time column. The
            /// padding spaces are part of each entry, so splitting this text on commas gives padded
            /// units such as "V   ".
            /// </summary>
            public string GetHeaderJ(RowCollection data,RowCollection dataE)
            {
                return "           ,V   ,V   ,V   ,A   ,A   ,A   ,Wh     ,Wh      ,Wh      ,Wh      ,Wh     ,Wh      ,Wh      ,Wh      ,Wh      ,Wh       ,Wh       ,Wh       ,Wh      ,Wh       ,Wh       ,Wh       "+
                        ",Hz  ,%     ,%     ,%     ,%     ,%     ,%     ,W  ,W  ,W  ,W  ,W  ,W  ,W ,W ,W ,W ,W ,   ,   ,   ,var ,var ,var ,var,var ,var  ,var  ,var,var ,var  ,var  ,var  ,var  ,var  ,var  ,var  ,var  ,var  ,var  ,var  ,var  ,var  ,var  ,varh   ,varh   ,varh      ,varh      ,varh      ,varh      ,varh      ,varh      ,varh      ,varh      ,varh      ,varh      ,varh      ,varh      ,varh    ,varh    ,varh    ,varh       ,varh       ,varh       ,varh    ,varh       ,varh       ,varh       ,varh    ,varh       ,varh       ,varh       ,varh    ,varh       ,varh       ,varh       ";
            }
            /// <summary>
            /// Takes the runtime type of the first row in data, and of the first row in dataE when
            /// one is supplied. It resolves each descriptor field by passing a fixed name and that
            /// type to PropertyDescEx.GetByName2, stores the results, and returns the caption row.
            /// </summary>
            public string GetHeader(RowCollection data, RowCollection dataE)
            {
                // The result of MoveNext is not checked, so this relies on data holding at least
                // one row. Descriptors are resolved against the first row's type only, so they
                // suit later rows only if those rows share that type.
                IEnumerator<QuadetorStructure> rows = data.GetEnumerator();
                rows.MoveNext();
                Type t = rows.Current.GetType();
                // The enumerator is disposed immediately because only the first row's type was
                // needed.
                rows.Dispose();
                // ex stays null when dataE is null. The block that uses it is guarded by the same
                // test, so GetByName2 is never handed a null type from here.
                Type ex = null;
                if (dataE != null)
                {
                    IEnumerator<QuadetorStructure> rowsE = dataE.GetEnumerator();
                    rowsE.MoveNext();
                    ex = rowsE.Current.GetType();
                    rowsE.Dispose();
                }
                // Voltage and current columns are looked up on the type of the main data rows, t.
                eUL1 = PropertyDescEx.GetByName2("U_avg_U1_C", t);
                eUL2 = PropertyDescEx.GetByName2("U_avg_U2_C", t);
                eUL3 = PropertyDescEx.GetByName2("U_avg_U3_C", t);
                eIL1 = PropertyDescEx.GetByName2("I_avg_I1_C", t);
                eIL2 = PropertyDescEx.GetByName2("I_avg_I2_C", t);
                eIL3 = PropertyDescEx.GetByName2("I_avg_I3_C", t);
                // The cumulative energy descriptors come from the second collection's row type and
                // are resolved only when dataE is given. Without dataE these fields keep whatever
                // they held before this call.
                if (dataE != null)
                {
                    eAPpc = PropertyDescEx.GetByName2("T/+A_+A_C", ex);
                    eAP1pc = PropertyDescEx.GetByName2("T/+A_+A1_C", ex);
                    eAP2pc = PropertyDescEx.GetByName2("T/+A_+A2_C", ex);
                    eAP3pc = PropertyDescEx.GetByName2("T/+A_+A3_C", ex);
                    eAPmc = PropertyDescEx.GetByName2("T/-A_-A_C", ex);
                    eAP1mc = PropertyDescEx.GetByName2("T/-A_-A1_C", ex);
                    eAP2mc = PropertyDescEx.GetByName2("T/-A_-A2_C", ex);
                    eAP3mc = PropertyDescEx.GetByName2("T/-A_-A3_C", ex);
                    eAQpc = PropertyDescEx.GetByName2("", ex);
                    eAQmc = PropertyDescEx.GetByName2("", ex);
                    eAQ3c = PropertyDescEx.GetByName2("T/Rq_-Ri_C", ex);
                    eAQ3L1c = PropertyDescEx.GetByName2("T/Rq_-Ri1_C", ex);
                    eAQ3L2c = PropertyDescEx.GetByName2("T/Rq_-Ri2_C", ex);
                    eAQ3L3c = PropertyDescEx.GetByName2("T/Rq_-Ri3_C", ex);
                    eAQ2c = PropertyDescEx.GetByName2("T/Rq_+Rc_C", ex);
                    eAQ2L1c = PropertyDescEx.GetByName2("T/Rq_+Rc1_C", ex);
                    eAQ2L2c = PropertyDescEx.GetByName2("T/Rq_+Rc2_C", ex);
                    eAQ2L3c = PropertyDescEx.GetByName2("T/Rq_+Rc3_C", ex);
                    eAQ4c = PropertyDescEx.GetByName2("T/Rq_-Rc_C", ex);
                    eAQ4L1c = PropertyDescEx.GetByName2("T/Rq_-Rc1_C", ex);
                    eAQ4L2c = PropertyDescEx.GetByName2("T/Rq_-Rc2_C", ex);
                    eAQ4L3c = PropertyDescEx.GetByName2("T/Rq_-Rc3_C", ex);
                    eAQ1c = PropertyDescEx.GetByName2("T/Rq_+Ri_C", ex);
                    eAQ1L1c = PropertyDescEx.GetByName2("T/Rq_+Ri1_C", ex);
                    eAQ1L2c = PropertyDescEx.GetByName2("T/Rq_+Ri2_C", ex);
                    eAQ1L3c = PropertyDescEx.GetByName2("T/Rq_+Ri3_C", ex);
                }
                // The frequency, distortion, power, power-factor and reactive-power descriptors
                // are resolved against t on every call, whether or not dataE was supplied.
                eFreq = PropertyDescEx.GetByName2("f_avg_f_C", t);
                eTHDu1 = PropertyDescEx.GetByName2("Harmonics/THDU_avg_THDU1_C", t);
                eTHDu2 = PropertyDescEx.GetByName2("Harmonics/THDU_avg_THDU2_C", t);
                eTHDu3 = PropertyDescEx.GetByName2("Harmonics/THDU_avg_THDU3_C", t);
                eTHDi1 = PropertyDescEx.GetByName2("Harmonics/THDI_avg_THDI1_C", t);
                eTHDi2 = PropertyDescEx.GetByName2("Harmonics/THDI_avg_THDI2_C", t);
                eTHDi3 = PropertyDescEx.GetByName2("Harmonics/THDI_avg_THDI3_C",t);
                // Power names carry +, - or 3 as part of the text. P_avg_P1_C, P_avg_P1+_C and
                // P_avg_P1-_C are three separate lookups that fill eP1, eP1p and eP1m.
                eP1p=PropertyDescEx.GetByName2("P_avg_P1+_C",t);
                eP2p = PropertyDescEx.GetByName2("P_avg_P2+_C", t);
                eP3p = PropertyDescEx.GetByName2("P_avg_P3+_C", t);
                eP1m = PropertyDescEx.GetByName2("P_avg_P1-_C", t);
                eP2m = PropertyDescEx.GetByName2("P_avg_P2-_C", t);
                eP3m = PropertyDescEx.GetByName2("P_avg_P3-_C", t);
                ePp = PropertyDescEx.GetByName2("P_avg_3P+_C", t);
                ePm = PropertyDescEx.GetByName2("P_avg_3P-_C", t);
                eP1 = PropertyDescEx.GetByName2("P_avg_P1_C", t);
                eP2 = PropertyDescEx.GetByName2("P_avg_P2_C", t);
                eP3 = PropertyDescEx.GetByName2("P_avg_P3_C", t);
                // The power-factor names have no "_avg" segment, unlike the neighbouring names, so
                // they must be kept exactly as written here.
                ePF1 = PropertyDescEx.GetByName2("PF_PF1_C", t);
                ePF2 = PropertyDescEx.GetByName2("PF_PF2_C", t);
                ePF3 = PropertyDescEx.GetByName2("PF_PF3_C", t);
                eQL1 = PropertyDescEx.GetByName2("Q_avg_Q1_C", t);
                eQL2 = PropertyDescEx.GetByName2("Q_avg_Q2_C", t);
                eQL3 = PropertyDescEx.GetByName2("Q_avg_Q3_C", t);
                eQp = PropertyDescEx.GetByName2("Q_avg_3Q+_C", t);
                eQL1p = PropertyDescEx.GetByName2("Q_avg_Q1+_C", t);
                eQL2p = PropertyDescEx.GetByName2("Q_avg_Q2+_C", t);
                eQL3p = PropertyDescEx.GetByName2("Q_avg_Q3+_C", t);
                eQm = PropertyDescEx.GetByName2("Q_avg_3Q-_C", t);
                eQL1m = PropertyDescEx.GetByName2("Q_avg_Q1-_C", t);
                eQL2m = PropertyDescEx.GetByName2("Q_avg_Q2-_C", t);
                eQL3m = PropertyDescEx.GetByName2("Q_avg_Q3-_C", t);
                eQ1L1 = PropertyDescEx.GetByName2("Q4Q_avg_Q1Ⅰ_C", t);
                eQ1L2 = PropertyDescEx.GetByName2("Q4Q_avg_Q2Ⅰ_C", t);
                eQ1L3 = PropertyDescEx.GetByName2("Q4Q_avg_Q3Ⅰ_C", t);
                eQ2L1 = PropertyDescEx.GetByName2("Q4Q_avg_Q1Ⅱ_C", t);
                eQ2L2 = PropertyDescEx.GetByName2("Q4Q_avg_Q2Ⅱ_C", t);
                eQ2L3 = PropertyDescEx.GetByName2("Q4Q_avg_Q3Ⅱ_C", t);
                eQ3L1 = PropertyDescEx.GetByName2("Q4Q_avg_Q1Ⅲ_C", t);
                eQ3L2 = PropertyDescEx.GetByName2("Q4Q_avg_Q2Ⅲ_C", t);
                eQ3L3 = PropertyDescEx.GetByName2("Q4Q_avg_Q3Ⅲ_C", t);
                eQ4L1 = PropertyDescEx.GetByName2("Q4Q_avg_Q1Ⅳ_C", t);
                eQ4L2 = PropertyDescEx.GetByName2("Q4Q_avg_Q2Ⅳ_C", t);
                eQ4L3 = PropertyDescEx.GetByName2("Q4Q_avg_Q3Ⅳ_C", t);

                // The returned caption row is fixed text. It lists every column whether or not
                // dataE was supplied, so the column layout of the export is the same in both
                // cases, and its order matches GetHeaderJ's units row.
                return "Datum a čas,U L1,U L2,U L3,I L1,I L2,I L3,AP+ int,AP1+ int,AP2+ int,AP3+ int,AP- int,AP1- int,AP2- int,AP3- int,AP+ cumm,AP1+ cumm,AP2+ cumm,AP3+ cumm,AP- cumm,AP1- cumm,AP2- cumm,AP3- cumm" +
                       ",Freq,THD U1,THD U2,THD U3,THD I1,THD I2,THD I3,P1+,P2+,P3+,P1-,P2-,P3-,P+,P-,P1,P2,P3,PF1,PF2,PF3,Q L1,Q L2,Q L3,Q+,Q L1+,Q L2+,Q L3+,Q-,Q L1-,Q L2-,Q L3-,Q1 L1,Q1 L2,Q1 L3,Q2 L1,Q2 L2,Q2 L3,Q3 L1,"+
                       "Q3 L2,Q3 L3,Q4 L1,Q4 L2,Q4 L3,AQ+ int,AQ- int,AQ3 L1 int,AQ3 L2 int,AQ3 L3 int,AQ2 L1 int,AQ2 L2 int,AQ2 L3 int,AQ4 L1 int,AQ4 L2 int,AQ4 L3 int,AQ1 L1 int,AQ1 L2 int,AQ1 L3 int,AQ+ cumm,AQ- cumm,AQ3 cumm," +
                       "AQ3 L1 cumm,AQ3 L2 cumm,AQ3 L3 cumm,AQ2 cumm,AQ2 L1 cumm,AQ2 L2 cumm,AQ2 L3 cumm,AQ4 cumm,AQ4 L1 cumm,AQ4 L2 cumm,AQ4 L3 cumm,AQ1 cumm,AQ1 L1 cumm,AQ1 L2 cumm,AQ1 L3 cumm";
            }
        }
    }
}
