/*
 * Holds nested helper types of the dashboard form and the process entry point. CExport.GetDataS
 * turns one archive record, plus an optional second record, into a single comma-separated text
 * line. TaskBW lets a background worker carry its own managers and counters, and MessageContext
 * and ErrorContext show an error box owned by the form. Main sets up assembly resolution and
 * logging, hands control to RunMain.Run, and offers a restart if an exception still reaches it.
 */
using System;
using System.ComponentModel;
using System.IO.Compression;
using System.Reflection;
using System.Windows.Forms;
using CEZMDTSExport.eplug;
using DashBoard.Properties;
using DevExpress.Data;
using DevExpress.Data.Helpers;
using ENVIS.BusinessInt;
using ENVIS.Lib;
using ENVIS.Model;
using QUADETOR;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Lib.Archive;
using QUADETOR.Lib.DataProcessing;
using QUADETOR.Lib.DT;
using QUADETOR.Lib.DT.Descriptor;
using QUADETOR.Lib.DT.Device;
using QUADETOR.Lib.DT.Instance;
using QUADETOR.Lib.DT.Staff;
using QUADETOR.Lib.DT.TabRef;
using QUADETOR.Lib.Events;
using QUADETOR.Lib.Parametrizable;
using QUADETOR.Types;
using QUADETOR.Types.Send;
using Microsoft.Win32;
using Resources;

namespace DashBoard
{
    public partial class DashboardForm : Form, IOperationResultProvider, IInvocable
    {
        /// <summary>
        /// A BackgroundWorker that carries its own public task state, so code holding the worker
        /// can reach the device and download managers, a start time and counters without a separate
        /// state object.
        /// </summary>
        public class TaskBW : BackgroundWorker
        {
            public DeviceManager devM;

            public DownloadManager dowM;

            /// <summary>
            /// Set by the field initializer when the worker is constructed, not when its work
            /// starts.
            /// </summary>
            public DateTime time = DateTime.Now;

            public int CursorTop;

            public int CursorLeft;

            public int ActCnt;
        }

        public partial class CExport
        {
            /// <summary>
            /// Builds one CSV line. Each value is read through its descriptor field, and a null
            /// descriptor yields an empty string so its column stays in place. The line always has
            /// 99 fields joined by 98 commas, with no trailing comma, whichever descriptors are
            /// set. Each converted value is also stored in the matching string member, so after the
            /// call those members hold the text of the last record converted. r must be non-null
            /// because its TimeLocal is read unconditionally; re may be null.
            /// </summary>
            public string GetDataS(UniArchiveBase r, UniArchiveBase re)
            {
                // 300/3600 is about 0.0833 hours, so a reading of 1200 becomes 100 after the
                // multiplications below.
                float interval = 300.0f / 3600.0f;  //vzorec výpočtu wattu z W[W/300s]-reálná timebase je každých 300s
                // Hyphens, not colons, separate hours, minutes and seconds in this stamp.
                Time = r.TimeLocal.ToString("yyyy-MM-dd HH-mm-ss");
                UL1 = eUL1 == null ? "" : eUL1.GetValue(r).ToString();
                UL2 = eUL2 == null ? "" : eUL2.GetValue(r).ToString();
                UL3 = eUL3 == null ? "" : eUL3.GetValue(r).ToString();
                IL1 = eIL1 == null ? "" : eIL1.GetValue(r).ToString();
                IL2 = eIL2 == null ? "" : eIL2.GetValue(r).ToString();
                IL3 = eIL3 == null ? "" : eIL3.GetValue(r).ToString();
                Freq = eFreq == null ? "" : eFreq.GetValue(r).ToString();
                THDu1 = eTHDu1 == null ? "" : eTHDu1.GetValue(r).ToString();
                THDu2 = eTHDu2 == null ? "" : eTHDu2.GetValue(r).ToString();
                THDu3 = eTHDu3 == null ? "" : eTHDu3.GetValue(r).ToString();
                THDi1 = eTHDi1 == null ? "" : eTHDi1.GetValue(r).ToString();
                THDi2 = eTHDi2 == null ? "" : eTHDi2.GetValue(r).ToString();
                THDi3 = eTHDi3 == null ? "" : eTHDi3.GetValue(r).ToString();
                P1p = eP1p == null ? "" : eP1p.GetValue(r).ToString();
                P2p = eP2p == null ? "" : eP2p.GetValue(r).ToString();
                P3p = eP3p == null ? "" : eP3p.GetValue(r).ToString();
                P1m = eP1m == null ? "" : eP1m.GetValue(r).ToString();
                P2m = eP2m == null ? "" : eP2m.GetValue(r).ToString();
                P3m = eP3m == null ? "" : eP3m.GetValue(r).ToString();
                Pp = ePp == null ? "" : ePp.GetValue(r).ToString();
                Pm = ePm == null ? "" : ePm.GetValue(r).ToString();
                P1 = eP1 == null ? "" : eP1.GetValue(r).ToString();
                P2 = eP2 == null ? "" : eP2.GetValue(r).ToString();
                P3 = eP3 == null ? "" : eP3.GetValue(r).ToString();
                PF1 = ePF1 == null ? "" : ePF1.GetValue(r).ToString();
                PF2 = ePF2 == null ? "" : ePF2.GetValue(r).ToString();
                PF3 = ePF3 == null ? "" : ePF3.GetValue(r).ToString();
                QL1 = eQL1 == null ? "" : eQL1.GetValue(r).ToString();
                QL2 = eQL2 == null ? "" : eQL2.GetValue(r).ToString();
                QL3 = eQL3 == null ? "" : eQL3.GetValue(r).ToString();
                Qp = eQp == null ? "" : eQp.GetValue(r).ToString();
                QL1p = eQL1p == null ? "" : eQL1p.GetValue(r).ToString();
                QL2p = eQL2p == null ? "" : eQL2p.GetValue(r).ToString();
                QL3p = eQL3p == null ? "" : eQL3p.GetValue(r).ToString();
                Qm = eQm == null ? "" : eQm.GetValue(r).ToString();
                QL1m = eQL1m == null ? "" : eQL1m.GetValue(r).ToString();
                QL2m = eQL2m == null ? "" : eQL2m.GetValue(r).ToString();
                QL3m = eQL3m == null ? "" : eQL3m.GetValue(r).ToString();
                Q1L1 = eQ1L1 == null ? "" : eQ1L1.GetValue(r).ToString();
                Q1L2 = eQ1L2 == null ? "" : eQ1L2.GetValue(r).ToString();
                Q1L3 = eQ1L3 == null ? "" : eQ1L3.GetValue(r).ToString();
                Q2L1 = eQ2L1 == null ? "" : eQ2L1.GetValue(r).ToString();
                Q2L2 = eQ2L2 == null ? "" : eQ2L2.GetValue(r).ToString();
                Q2L3 = eQ2L3 == null ? "" : eQ2L3.GetValue(r).ToString();
                Q3L1 = eQ3L1 == null ? "" : eQ3L1.GetValue(r).ToString();
                Q3L2 = eQ3L2 == null ? "" : eQ3L2.GetValue(r).ToString();
                Q3L3 = eQ3L3 == null ? "" : eQ3L3.GetValue(r).ToString();
                Q4L1 = eQ4L1 == null ? "" : eQ4L1.GetValue(r).ToString();
                Q4L2 = eQ4L2 == null ? "" : eQ4L2.GetValue(r).ToString();
                Q4L3 = eQ4L3 == null ? "" : eQ4L3.GetValue(r).ToString();
                // These columns reuse the same descriptors as the power columns above, scaled by
                // interval, so ePp feeds both Pp and APp.
                APp = ePp == null ? "" : (((float)ePp.GetValue(r)) * interval).ToString();
                APm = ePm == null ? "" : (((float)ePm.GetValue(r)) * interval).ToString();
                AP1p = eP1p == null ? "" : (((float)eP1p.GetValue(r)) * interval).ToString();
                AP2p = eP2p == null ? "" : (((float)eP2p.GetValue(r)) * interval).ToString();
                AP3p = eP3p == null ? "" : (((float)eP3p.GetValue(r)) * interval).ToString();
                AP1m = eP1m == null ? "" : (((float)eP1m.GetValue(r)) * interval).ToString();
                AP2m = eP2m == null ? "" : (((float)eP2m.GetValue(r)) * interval).ToString();
                AP3m = eP3m == null ? "" : (((float)eP3m.GetValue(r)) * interval).ToString();
                AQp = eQp == null ? "" : (((float)eQp.GetValue(r)) * interval).ToString();
                AQm = eQm == null ? "" : (((float)eQm.GetValue(r)) * interval).ToString();
                AQ1L1 = eQ1L1 == null ? "" : (((float)eQ1L1.GetValue(r)) * interval).ToString();
                AQ1L2 = eQ1L2 == null ? "" : (((float)eQ1L2.GetValue(r)) * interval).ToString();
                AQ1L3 = eQ1L3 == null ? "" : (((float)eQ1L3.GetValue(r)) * interval).ToString();
                AQ2L1 = eQ2L1 == null ? "" : (((float)eQ2L1.GetValue(r)) * interval).ToString();
                AQ2L2 = eQ2L2 == null ? "" : (((float)eQ2L2.GetValue(r)) * interval).ToString();
                AQ2L3 = eQ2L3 == null ? "" : (((float)eQ2L3.GetValue(r)) * interval).ToString();
                AQ3L1 = eQ3L1 == null ? "" : (((float)eQ3L1.GetValue(r)) * interval).ToString();
                AQ3L2 = eQ3L2 == null ? "" : (((float)eQ3L2.GetValue(r)) * interval).ToString();
                AQ3L3 = eQ3L3 == null ? "" : (((float)eQ3L3.GetValue(r)) * interval).ToString();
                AQ4L1 = eQ4L1 == null ? "" : (((float)eQ4L1.GetValue(r)) * interval).ToString();
                AQ4L2 = eQ4L2 == null ? "" : (((float)eQ4L2.GetValue(r)) * interval).ToString();
                AQ4L3 = eQ4L3 == null ? "" : (((float)eQ4L3.GetValue(r)) * interval).ToString();
                // Without a second record every column read from re is blanked, while the columns
                // from r are still filled, so the line keeps its 99 fields.
                if (re == null)
                {
                    APpc = "";
                    AP1pc = "";
                    AP2pc = "";
                    AP3pc = "";
                    APmc = "";
                    AP1mc = "";
                    AP2mc = "";
                    AP3mc = "";

                    AQpc = "";
                    AQmc = "";
                    AQ3c = "";
                    AQ3L1c = "";
                    AQ3L2c = "";
                    AQ3L3c = "";
                    AQ2c = "";
                    AQ2L1c = "";
                    AQ2L2c = "";
                    AQ2L3c = "";
                    AQ4c = "";
                    AQ4L1c = "";
                    AQ4L2c = "";
                    AQ4L3c = "";
                    AQ1c = "";
                    AQ1L1c = "";
                    AQ1L2c = "";
                    AQ1L3c = "";
                }
                else
                {
                    // From here on, values come from re, not r.
                    APpc = eAPpc == null ? "" : eAPpc.GetValue(re).ToString();
                    AP1pc = eAP1pc == null ? "" : eAP1pc.GetValue(re).ToString();
                    AP2pc = eAP2pc == null ? "" : eAP2pc.GetValue(re).ToString();
                    AP3pc = eAP3pc == null ? "" : eAP3pc.GetValue(re).ToString();
                    APmc = eAPmc == null ? "" : eAPmc.GetValue(re).ToString();
                    AP1mc = eAP1mc == null ? "" : eAP1mc.GetValue(re).ToString();
                    AP2mc = eAP2mc == null ? "" : eAP2mc.GetValue(re).ToString();
                    AP3mc = eAP3mc == null ? "" : eAP3mc.GetValue(re).ToString();

                    // Both sums need all four descriptors. If any one is null, AQpc and AQmc are
                    // both blank, while the individual AQ1c to AQ4c columns below are still filled
                    // from whichever descriptors are set. Example: AQ1c of 10 and AQ4c of 2.5 give
                    // AQpc of 12.5.
                    if (eAQ1c != null && eAQ2c != null && eAQ3c != null && eAQ4c != null)
                    {
                        AQpc = (((double)eAQ1c.GetValue(re))        + ((double)eAQ4c.GetValue(re))).ToString();
                        AQmc = (((double)eAQ2c.GetValue(re))        + ((double)eAQ3c.GetValue(re))).ToString();
                    }
                    else
                    {
                        AQpc = "";
                        AQmc = "";
                    }
                    AQ3c = eAQ3c == null ? "" : eAQ3c.GetValue(re).ToString();
                    AQ3L1c = eAQ3L1c == null ? "" : eAQ3L1c.GetValue(re).ToString();
                    AQ3L2c = eAQ3L2c == null ? "" : eAQ3L2c.GetValue(re).ToString();
                    AQ3L3c = eAQ3L3c == null ? "" : eAQ3L3c.GetValue(re).ToString();
                    AQ2c = eAQ2c == null ? "" : eAQ2c.GetValue(re).ToString();
                    AQ2L1c = eAQ2L1c == null ? "" : eAQ2L1c.GetValue(re).ToString();
                    AQ2L2c = eAQ2L2c == null ? "" : eAQ2L2c.GetValue(re).ToString();
                    AQ2L3c = eAQ2L3c == null ? "" : eAQ2L3c.GetValue(re).ToString();
                    AQ4c = eAQ4c == null ? "" : eAQ4c.GetValue(re).ToString();
                    AQ4L1c = eAQ4L1c == null ? "" : eAQ4L1c.GetValue(re).ToString();
                    AQ4L2c = eAQ4L2c == null ? "" : eAQ4L2c.GetValue(re).ToString();
                    AQ4L3c = eAQ4L3c == null ? "" : eAQ4L3c.GetValue(re).ToString();
                    AQ1c = eAQ1c == null ? "" : eAQ1c.GetValue(re).ToString();
                    AQ1L1c = eAQ1L1c == null ? "" : eAQ1L1c.GetValue(re).ToString();
                    AQ1L2c = eAQ1L2c == null ? "" : eAQ1L2c.GetValue(re).ToString();
                    AQ1L3c = eAQ1L3c == null ? "" : eAQ1L3c.GetValue(re).ToString();
                }
                // Column order here defines the file layout and differs from the assignment order
                // above. Moving, adding or removing a term shifts every later column for whatever
                // reads the file.
                var str = Time + "," + UL1 + "," + UL2 + "," + UL3 + "," + IL1 + "," + IL2 + "," + IL3 + "," + APp + "," + AP1p + "," + AP2p + "," + AP3p + ",";
                str += APm + "," + AP1m + "," + AP2m + "," + AP3m + "," + APpc + "," + AP1pc + "," + AP2pc + "," + AP3pc + "," + APmc + "," + AP1mc + "," + AP2mc + "," + AP3mc + ",";
                str += Freq + "," + THDu1 + "," + THDu2 + "," + THDu3 + "," + THDi1 + "," + THDi2 + "," + THDi3 + ",";
                str += P1p + "," + P2p + "," + P3p + "," + P1m + "," + P2m + "," + P3m + "," + Pp + "," + Pm + "," + P1 + "," + P2 + "," + P3 + ",";
                str += PF1 + "," + PF2 + "," + PF3 + "," + QL1 + "," + QL2 + "," + QL3 + "," + Qp + "," + QL1p + "," + QL2p + "," + QL3p + "," + Qm + "," + QL1m + "," + QL2m + "," + QL3m + ",";
                str += Q1L1 + "," + Q1L2 + "," + Q1L3 + "," + Q2L1 + "," + Q2L2 + "," + Q2L3 + "," + Q3L1 + "," + Q3L2 + "," + Q3L3 + "," + Q4L1 + "," + Q4L2 + "," + Q4L3 + ",";
                // In this group and the next, the reactive columns run in the order Q3, Q2, Q4,
                // Q1, not Q1 to Q4 as in the previous group.
                str += AQp + "," + AQm + "," + AQ3L1 + "," + AQ3L2 + "," + AQ3L3 + "," + AQ2L1 + "," + AQ2L2 + "," + AQ2L3 + "," + AQ4L1 + "," + AQ4L2 + "," + AQ4L3 + "," + AQ1L1 + "," + AQ1L2 + "," + AQ1L3 + ",";
                str += AQpc + "," + AQmc + "," + AQ3c + "," + AQ3L1c + "," + AQ3L2c + "," + AQ3L3c + "," + AQ2c + "," + AQ2L1c + "," + AQ2L2c + "," + AQ2L3c + "," + AQ4c + "," + AQ4L1c + "," + AQ4L2c + "," + AQ4L3c + "," + AQ1c + "," + AQ1L1c + "," + AQ1L2c + "," + AQ1L3c;
                return str;
            }
        }
        /// <summary>
        /// Bundles an owner form and a message so both travel together to ShowResult, which shows
        /// the message in a modal error box owned by that form.
        /// </summary>
        private sealed class MessageContext
        {
            public DashboardForm form;

            public string stringresualt;

            internal void ShowResult()
            {
                AdvancedMessageBox.Show(form, stringresualt, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private sealed class ErrorContext
        {
            public Exception ex;

            public MessageContext context;

            /// <summary>
            /// context and its form must be set before this is called. Only the exception's Message
            /// is shown, not its stack trace or inner exceptions.
            /// </summary>
            internal void ShowError()
            {
                AdvancedMessageBox.Show(context.form, ex.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Delegate signatures for passing a message-showing method as a value; showMessageDelegate
        /// also returns the button the user chose.
        /// </summary>
        private delegate DialogResult showMessageDelegate(string message);

        private delegate void displayMessageDelegate(string message);
    }

    static class Program
    {
        /// <summary>
        /// Windows Forms needs the UI thread in a single-threaded apartment for dialogs, clipboard
        /// and drag and drop.
        /// </summary>
        [STAThread]
        static void Main(string[] parameters)
        {
            // Application startup
            try
            {
                // Order matters: assembly resolution is registered first, then logging with this
                // assembly's name and version, then the UI loop. RunMain.Run blocks until the form
                // closes.
                AssemblyResolve.AddResolve();
                AssemblyResolve.SetupLog4Net(VersionInformation.AssemblyName, VersionInformation.AssemblyVersion, false);
                RunMain.Run(parameters);
            }
            catch (Exception e)
            {
                // RunMain.Run catches its own exceptions, so this dialog appears only for failures
                // in the two setup calls or for exceptions escaping Run's own handler. Yes starts
                // a new instance through Application.Restart.
                if (MessageBox.Show(String.Format("Application was closed because some Unhandled exception:\n\n{0}\n\nRestart application?",
                    ((e != null) && (e.Message != null) ? e.Message : "Unknown")), "Unexpected exception",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Stop) == DialogResult.Yes)
                {
                    Application.Restart();
                }
            }
        }
    }
}
