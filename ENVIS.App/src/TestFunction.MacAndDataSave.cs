/*
 * Creates test data and times database, threading, calendar and export operations. TestGetMAC and
 * TestMacOffline read every ENVDevice Id and call GetMAC for each one, either from four background
 * workers on the shared data source or one by one through a DeviceLogger. SaveDeviceLog,
 * TestSaveDeviceLog and TestImportBIO open their own sessions or loggers from fixed connection
 * settings. TestDataSave calls StoreData, which uses GetVoltage and GetHarm to fill synthetic
 * voltage and harmonic archives. TestWeek puts week-number tables on the clipboard, and TestXLSX
 * times the writing of a large spreadsheet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using DevExpress.Export.Xl;
using DevExpress.Utils;
using DevExpress.Utils.Behaviors;
using DevExpress.Xpo;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraNavBar;
using DevExpress.XtraPrinting;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using ENVIS.App.Forms.ProtocolIZU;
using ENVIS.App.UserControls;
using ENVIS.Business;
using ENVIS.Facade;
using ENVIS.Model;

using QUADETOR;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

using log4net;

using Meziantou.Framework.Win32;

using Microsoft.Data.SqlClient;

using Resources;

namespace ENVIS.App {
    public partial class TestFunction {

        // TESTS

        private void TestGetMAC() {
            try {
                // The connection comes from a new session of the shared data source, so the Id
                // query runs outside any transaction that this method opens.
                SqlConnection cnn = ((Session)MainForm.dataSource.NewSession()).Connection as SqlConnection;
                String sql = $"SELECT Id FROM ENVDevice";

                List<Guid> l = new List<Guid>();
                using(SqlCommand cmd = new SqlCommand(sql, cnn)) {
                    using(SqlDataReader reader = cmd.ExecuteReader()) {
                        while(reader.Read()) {
                            l.Add(reader.GetGuid(0));
                        }
                    }
                }
                // Each call starts its own BackgroundWorker on the same list, so four workers
                // query MACs for the same devices at the same time.
                this.TestGetMACThread(l);
                this.TestGetMACThread(l);
                this.TestGetMACThread(l);
                this.TestGetMACThread(l);
            } catch (Exception e) {
            }
        }

        private void TestGetMACThread(List<Guid> devs) {
            BackgroundWorker bw = new();
            bw.DoWork += this.Bw_DoWork3; ;
            bw.RunWorkerAsync(devs);
        }

        /// <summary>
        /// Runs on a worker thread with a session of its own; the shared DataStore is cast to
        /// UniDataStoreDB to reach its transaction and GetMAC members.
        /// </summary>
        private void Bw_DoWork3(object sender, DoWorkEventArgs e) {
            Session session = (Session)MainForm.dataSource.NewSession();
            UniDataStoreDB ds = MainForm.dataSource.DataStore as UniDataStoreDB;
            try {
                // Ordering by a fresh Guid per element shuffles this worker's copy of the list, so
                // concurrent workers reach the devices in different orders. The shared list itself
                // is not reordered.
                List<Guid> l = ((List<Guid>)e.Argument).OrderBy(a => Guid.NewGuid()).ToList();
                long ms;
                List<(UniDataStoreDB.MacState, Guid, long, DateTime)> ll =new();

                foreach(Guid g in l) {
                    // Each GetMAC call sits inside its own begin/commit pair, so a device's result
                    // is committed before the next device is queried.
                    ds.BeginTransaction(session);
                    ms = ds.GetMAC(g, 1, 10_000, out UniDataStoreDB.MacState result, session);
                    // Each entry stores the state, the device Id, the value GetMAC returned, and
                    // the local time at which the call finished.
                    ll.Add((result, g, ms, DateTime.Now));
                    ds.CommitTransaction(session);
                }
            } catch (Exception) {
            } finally {
                ds.CommitTransaction(session);
                // The session was created in this method, so it is disposed here whether the loop
                // finishes or throws.
                session.Dispose();
            }
        }

        private void TestMacOffline() {
            try {
                SqlConnection cnn = ((Session)MainForm.dataSource.NewSession()).Connection as SqlConnection;
                String sql = $"SELECT Id FROM ENVDevice";

                List<Guid> l = new List<Guid>();
                using(SqlCommand cmd = new SqlCommand(sql, cnn)) {
                    using(SqlDataReader reader = cmd.ExecuteReader()) {
                        while(reader.Read()) {
                            l.Add(reader.GetGuid(0));
                        }
                    }
                }
                // The logger gets explicit server, database and account arguments instead of
                // MainForm.dataSource, so the GetMAC calls below run through that separate path.
                ServiceBll.DeviceLogger logger = new("DEVPC01\\SQL2017", "DB", null, null, "DEVPC01\\devuser", "");

                foreach(Guid g in l) {
                    logger.GetMAC(g);
                }
            } catch (Exception e) {
            }
        }


        /// <summary>
        /// Starts a worker and a thread, then shows the reuse pattern: a static BackgroundWorker is
        /// created once, and a finished thread is replaced.
        /// </summary>
        private void TestThread() {
            BackgroundWorker bw = new();
            bw.DoWork += this.Bw_DoWork4;
            bw.RunWorkerAsync();
            Thread t = new Thread(this.THXXX);
            t.Start();

            for(int i = 0; i < 1000000; i++) {
            }

            // bwX is static, so the first call creates it and wires the handler once. Later calls
            // on any instance reuse it instead of adding handlers again.
            if(TestFunction.bwX == null) {
                TestFunction.bwX = new();
                TestFunction.bwX.DoWork += this.Bw_DoWork4;
            }

            // RunWorkerAsync throws InvalidOperationException on a busy worker, so it is only
            // started when idle.
            if(!TestFunction.bwX.IsBusy)
                TestFunction.bwX.RunWorkerAsync();

            // A Thread cannot be started twice, so a new one is created only after the first has
            // ended.
            if(!t.IsAlive)
                (t = new Thread(this.THXXX)).Start();

            for(int i = 0; i < 1000000; i++) {
            }

        }

        public void THXXX() {

        }

        private void Bw_DoWork4(object sender, DoWorkEventArgs e) {

        }

        private void TestWeek() {
            try {
                DateTime dt = new DateTime(2010, 1, 1);
                string txt = null;
                DateTime w;
                CultureInfo ci = CultureInfo.CurrentCulture;
                // Each of the 54 passes moves dt forward one year. For that year it writes three
                // rows: the week before the week that GetStartOfWeek returns for dt, that week
                // itself, and the week after.
                for(int i = 0; i < 54; i++) {
                    dt = dt.AddYears(1);
                    // The row for the previous week starts seven days before the start of dt's
                    // week. Each row shows its first day, then week numbers under the FirstDay,
                    // FirstFullWeek and FirstFourDayWeek rules.
                    w = dt.GetStartOfWeek().AddDays(-7);
                    txt += "||" + w.ToString("dd.MM.yyyy") + "||";

                    // The year printed with these first-day week numbers is w's calendar year,
                    // with no correction for weeks that belong to the previous year.
                    int week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstDay, ci.DateTimeFormat.FirstDayOfWeek);
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + w.ToString("yyyy") + '|' + '|';

                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstFullWeek, ci.DateTimeFormat.FirstDayOfWeek);
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + w.ToString("yyyy") + '|' + '|';

                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstFourDayWeek, ci.DateTimeFormat.FirstDayOfWeek);
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + w.ToString("yyyy") + '|' + '|';

                    // w moves to the week's last day, and the same three rules are applied again.
                    w = w.AddDays(6);
                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstDay, ci.DateTimeFormat.FirstDayOfWeek);
                    int year = w.Year;
                    // In January, a week number above 50 means the day is counted in the last week
                    // of the previous year. So a January day with week 52 or 53 is labelled with
                    // the previous year.
                    if(w.Month == 1 && week > 50)
                        year--;
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + year.ToString() + '|' + '|';

                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstFullWeek, ci.DateTimeFormat.FirstDayOfWeek);
                    year = w.Year;
                    if(w.Month == 1 && week > 50)
                        year--;
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + year.ToString() + '|' + '|';

                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstFourDayWeek, ci.DateTimeFormat.FirstDayOfWeek);
                    year = w.Year;
                    if(w.Month == 1 && week > 50)
                        year--;
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + year.ToString() + '|' + '|';


                    // A CRLF ends this row. The separators around each cell make one table line
                    // per week.
                    txt += "\r\n";


                    // Middle row: the week that contains the start of the week returned for dt,
                    // with no offset.
                    w = dt.GetStartOfWeek().AddDays(0);
                    txt += "||" + w.ToString("dd.MM.yyyy") + "||";

                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstDay, ci.DateTimeFormat.FirstDayOfWeek);
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + w.ToString("yyyy") + '|' + '|';

                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstFullWeek, ci.DateTimeFormat.FirstDayOfWeek);
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + w.ToString("yyyy") + '|' + '|';

                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstFourDayWeek, ci.DateTimeFormat.FirstDayOfWeek);
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + w.ToString("yyyy") + '|' + '|';

                    w = w.AddDays(6);
                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstDay, ci.DateTimeFormat.FirstDayOfWeek);
                    year = w.Year;
                    if(w.Month == 1 && week > 50)
                        year--;
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + year.ToString() + '|' + '|';

                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstFullWeek, ci.DateTimeFormat.FirstDayOfWeek);
                    year = w.Year;
                    if(w.Month == 1 && week > 50)
                        year--;
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + year.ToString() + '|' + '|';

                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstFourDayWeek, ci.DateTimeFormat.FirstDayOfWeek);
                    year = w.Year;
                    if(w.Month == 1 && week > 50)
                        year--;
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + year.ToString() + '|' + '|';

                    txt += "\r\n";


                    // Third row: the week following the one that starts at GetStartOfWeek.
                    w = dt.GetStartOfWeek().AddDays(7);
                    txt += "||" + w.ToString("dd.MM.yyyy") + "||";

                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstDay, ci.DateTimeFormat.FirstDayOfWeek);
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + w.ToString("yyyy") + '|' + '|';

                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstFullWeek, ci.DateTimeFormat.FirstDayOfWeek);
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + w.ToString("yyyy") + '|' + '|';

                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstFourDayWeek, ci.DateTimeFormat.FirstDayOfWeek);
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + w.ToString("yyyy") + '|' + '|';

                    w = w.AddDays(6);
                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstDay, ci.DateTimeFormat.FirstDayOfWeek);
                    year = w.Year;
                    if(w.Month == 1 && week > 50)
                        year--;
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + year.ToString() + '|' + '|';

                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstFullWeek, ci.DateTimeFormat.FirstDayOfWeek);
                    year = w.Year;
                    if(w.Month == 1 && week > 50)
                        year--;
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + year.ToString() + '|' + '|';

                    week = ci.Calendar.GetWeekOfYear(w, CalendarWeekRule.FirstFourDayWeek, ci.DateTimeFormat.FirstDayOfWeek);
                    year = w.Year;
                    if(w.Month == 1 && week > 50)
                        year--;
                    txt += week.ToString() + '.' + GlobalTR.W_WeekShort + ' ' + year.ToString() + '|' + '|';

                    // A row of empty cells separates one year's block from the next.
                    txt += "\r\n|| || || || ||\r\n";

                    // The clipboard is overwritten on every pass with the text built so far, so
                    // after the loop it holds all 54 blocks.
                    Clipboard.SetText(txt);
                }
            } catch (Exception e) {
            }
        }


        /// <summary>
        /// Connects with fixed settings, finds or creates the current Windows user, then writes a
        /// device record, a log entry and a file tied to that entry.
        /// </summary>
        private void SaveDeviceLog() {
            string server = "DEVPC01\\SQL2017";
            string db = "DB";
            string u = null;
            string p = null;
            string user = WindowsIdentity.GetCurrent().Name;
            string pass = "";

            DownloadManager.EDownloadResul edr = DownloadManager.EDownloadResul.ERROR;
            // CreateSession reports its outcome through edr, which the message below shows when no
            // session is returned.
            DevExpress.Xpo.Session session = ServiceBll.serviceBll.CreateSession(server, db, u, p, ref edr, true, -1);
            if(session == null) {
                AdvancedMessageBox.Show("Nepodarilo se pripojit! " + edr.ToString(), Resources.GlobalTR.Information, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            UniDataStoreDB ds = new UniDataStoreDB(session);
            Guid gUser = ds.Login(user, pass, session);

            // Login returns Guid.Empty when no user matches, and only then does AddUser try to
            // create one with the same name and password.
            if(gUser == Guid.Empty)
                gUser = ds.AddUser(user, pass, session, out bool alreadyExist);

            // If AddUser also returns Guid.Empty, the method stops before writing any device data.
            if(gUser == Guid.Empty) {
                AdvancedMessageBox.Show($"Bad user", Resources.GlobalTR.Information, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            Guid idDevice = new Guid(1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11);
            SmpIdentify ident = new SmpIdentify();
            ulong archives = 0xFFFF;
            string fileName = "Test.txt";
            byte[] data = Encoding.UTF8.GetBytes("Test adgsdj hgsfd gashf asgfhasgfg asf gashf ahsgf kaghshjagfasfagf gk");
            string msg = "Add file:" + fileName;

            // The device is saved first, with an empty SmpIdentify and an archives value with the
            // low 16 bits set. The log entry below then uses the same idDevice.
            ds.SaveDeviceByIdent(idDevice, ident, archives, session, long.MaxValue);
            // The log time that SaveDeviceLog returns is passed on to SaveDeviceLogFile together
            // with the file name and its UTF-8 bytes.
            DateTime dtLog = ds.SaveDeviceLog(idDevice, gUser, msg, 0, 0, session);
            ds.SaveDeviceLogFile(dtLog, fileName, data, session);
            // Finish is called before the session is disposed, because ds was built on that
            // session.
            ds.Finish();
            session.Dispose();

        }

        /// <summary>
        /// Times one million SaveDeviceLog calls for one device and keeps each call's elapsed time
        /// in tss.
        /// </summary>
        private void TestSaveDeviceLog() {
            string server = "DEVPC01\\SQL2017";
            string db = "DB";
            string u = null;
            string p = null;
            string user = WindowsIdentity.GetCurrent().Name;
            string pass = "";

            DownloadManager.EDownloadResul edr = DownloadManager.EDownloadResul.ERROR;
            DevExpress.Xpo.Session session = ServiceBll.serviceBll.CreateSession(server, db, u, p, ref edr, true, -1);
            if(session == null) {
                AdvancedMessageBox.Show("Nepodarilo se pripojit! " + edr.ToString(), Resources.GlobalTR.Information, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            UniDataStoreDB ds = new UniDataStoreDB(session);
            Guid gUser = ds.Login(user, pass, session);
            Guid gLog = Guid.Empty;
            Guid idDev = new Guid("1632F41E-CB40-EB43-8389-4654BEEE44A1");
            string msg = "TestAAA 3";
            // The first timestamp lies 1,000,000 seconds in the past, and the loop adds one second
            // per entry. So the last loop entry is stamped about one second before that run began.
            DateTime dt0 = DateTime.Now.AddSeconds(-1000000);
            Stopwatch sw = new Stopwatch(); 
            List<TimeSpan> tss = new List<TimeSpan>();
            for(int i = 0; i < 1000000; i++) {
                msg = "TestAAA " + i.ToString();
                // The stopwatch brackets only the save and the timestamp step. Reset after each
                // read makes every entry in tss the duration of one call, not a running total.
                sw.Start();
                DateTime dtN = ds.SaveDeviceLog(idDev, gUser, dt0, msg, 0, 0, out gLog, session);
                dt0 = dt0.AddSeconds(1);
                sw.Stop();
                tss.Add(sw.Elapsed);
                sw.Reset();

            }
            // Both extra calls pass the same dt0, one second after the last loop entry, and the
            // last message. So they write two entries with the same timestamp.
            ds.SaveDeviceLog(idDev, gUser, dt0, msg, 0, 0, out gLog, session);
            ds.SaveDeviceLog(idDev, gUser, dt0, msg, 0, 0, out gLog, session);
            ds.Finish();
            session.Dispose();

        }

        private void TestImportBIO() {
            try {
                List<string> l1 = new List<string>();
                ServiceBll.DeviceLogger logger = new("DEVPC01\\SQL2017", "DB", null, null, "DEVPC01\\devuser", "");

                using(FolderBrowserDialog dFolder = new()) {
                    // The dialog is owned by m. When the user cancels, nothing is imported.
                    if(dFolder.ShowDialog(m) == DialogResult.OK) {
                        // AllDirectories makes the search include every zip file in subfolders of
                        // the chosen folder.
                        var files = Directory.GetFiles(dFolder.SelectedPath, "*.zip", SearchOption.AllDirectories);
                        l1 = new List<string>();
                        foreach(string fileName in files) {
                            // Each file has its own try, so a failed import records the file name
                            // in l1 and moves on to the next file.
                            try {
                                FileInfo fi = new FileInfo(fileName);
                                long len = fi.Length;
                                logger.ImportBIOZIP(fileName);
                            } catch(Exception e) {
                                l1.Add(fileName);
                            }
                        }
                    }
                }

            } catch(Exception e) {
                // Only errors from outside the per-file loop reach this log call, such as creating
                // the logger or listing the folder.
                log.Error(e);
            }
        }

    
        /// <summary>
        /// Stores synthetic archives for device numbers 1 to 200, each in a new session, and shows
        /// the total elapsed time in the caption of m.
        /// </summary>
        private void TestDataSave() {
            try {
                IDataSource ids = MainForm.dataSource;
                UniDataStore ds = MainForm.dataSource.DataStore;

                Stopwatch sw = new();
                sw.Start();
                for(uint i = 1; i <= 200; i++) {
                    using(Session session = (Session)ids.NewSession()) {
                        // Each call asks for 5,000,000 bytes. With a 1976-byte row that is
                        // 5,000,000 / 1976 = 2530 rows per device, and the remainder of 720 bytes
                        // is dropped.
                        StoreData(ds, session, i, "Test", "Test", 5_000_000);
                    }
                }
                sw.Stop();
                this.m.Text = sw.Elapsed.ToString();
            } catch(Exception e1) {
                AdvancedMessageBox.Show(this.m, e1.Message);
            }
        }

        /// <summary>
        /// Builds identify and record objects for device SN and saves the record. It defines an
        /// archive layout of twelve scalar floats and four 120-value harmonic arrays, then appends
        /// one generated row per ss milliseconds through a UniAppender.
        /// </summary>
        private void StoreData(UniDataStore ds, Session s, uint SN, string objekt, string record, int bytes) {
            uint ss = 1000;
            SmpObjectDB so = new SmpObjectDB(objekt, s);
            SmpIdentifyDB sid = new SmpIdentifyDB(s);
            sid.objekt = so;
            sid.DeviceNo = SN;
            sid.SoftwareVersion = 6666;
            sid.HardwareVersion = 4;
            sid.SoftwareModules = 687;
            sid.DeviceAddr = 1;
            sid.BootloaderVersion = 43;
            sid.DeviceTypeDB = 33552;
            sid.SubDeviceTypeDB = 33;
            sid.SubDeviceType2DB = 801;
            sid.SubDeviceType3DB = 256;
            sid.SubDeviceType4DB = 17;
            sid.SubDeviceType5DB = 0;
            sid.SubDeviceType6DB = 0;
            sid.PropsTypeDB = EPropsType.Single | EPropsType.PQ;
            sid.Archives = 2169;

            SmpMeasNameDB sm = new SmpMeasNameDB(record, s, sid);
            // SaveRecord returns the record object, which replaces sm, so the date range and the
            // appender below use the returned object.
            sm = ds.SaveRecord(sm);

            UniTypeDescription ut = new UniTypeDescription() {
                Props = {


                new UniPropDesc(typeof(float), "U1", "V", "U", "avg", 1000f/1000f, DataTypeEnum.Undefined, 0, 1, 4) { BigEndian = true},
                new UniPropDesc(typeof(float), "U1", "V", "U", "min", 1000f/1000f, DataTypeEnum.Undefined, 0, 2, 4) { BigEndian = true},
                new UniPropDesc(typeof(float), "U1", "V", "U", "max", 1000f/1000f, DataTypeEnum.Undefined, 0, 3, 4) { BigEndian = true},

                new UniPropDesc(typeof(float), "U2", "V", "U", "avg", 1000f/1000f, DataTypeEnum.Undefined, 0, 1, 4) { BigEndian = true},
                new UniPropDesc(typeof(float), "U2", "V", "U", "min", 1000f/1000f, DataTypeEnum.Undefined, 0, 2, 4) { BigEndian = true},
                new UniPropDesc(typeof(float), "U2", "V", "U", "max", 1000f/1000f, DataTypeEnum.Undefined, 0, 3, 4) { BigEndian = true},

                new UniPropDesc(typeof(float), "U3", "V", "U", "avg", 1000f/1000f, DataTypeEnum.Undefined, 0, 1, 4) { BigEndian = true},
                new UniPropDesc(typeof(float), "U3", "V", "U", "min", 1000f/1000f, DataTypeEnum.Undefined, 0, 2, 4) { BigEndian = true},
                new UniPropDesc(typeof(float), "U3", "V", "U", "max", 1000f/1000f, DataTypeEnum.Undefined, 0, 3, 4) { BigEndian = true},

                new UniPropDesc(typeof(float), "U4", "V", "U", "avg", 1000f/1000f, DataTypeEnum.Undefined, 0, 1, 4) { BigEndian = true},
                new UniPropDesc(typeof(float), "U4", "V", "U", "min", 1000f/1000f, DataTypeEnum.Undefined, 0, 2, 4) { BigEndian = true},
                new UniPropDesc(typeof(float), "U4", "V", "U", "max", 1000f/1000f, DataTypeEnum.Undefined, 0, 3, 4) { BigEndian = true},
                new UniPropDesc(typeof(float[]), "h,", "V", "Harmonics/Uh", "U1", 1000f/1000f, DataTypeEnum.Undefined, 5, 200, 120) { AInd = "1-120", BigEndian = true},
                new UniPropDesc(typeof(float[]), "h,", "V", "Harmonics/Uh", "U2", 1000f/1000f, DataTypeEnum.Undefined, 5, 200, 120) { AInd = "1-120", BigEndian = true},
                new UniPropDesc(typeof(float[]), "h,", "V", "Harmonics/Uh", "U3", 1000f/1000f, DataTypeEnum.Undefined, 5, 200, 120) { AInd = "1-120", BigEndian = true},
                new UniPropDesc(typeof(float[]), "h,", "V", "Harmonics/Uh", "U4", 1000f/1000f, DataTypeEnum.Undefined, 5, 200, 120) { AInd = "1-120", BigEndian = true} } };

            // CheckProps runs on the complete property list before the list is wrapped in an
            // archive definition and saved.
            ut.CheckProps();
            UniArchiveDefinition uad = new UniArchiveDefinition(ut, s);
            uad = ds.SaveArchiveDef(uad);

            Random r = new Random();
            DateRange dr = ds.GetDateRange(sm, 0);
            // If GetDateRange returns null, the first row uses a fixed start date converted to
            // UTC. Otherwise rows continue ss milliseconds (one second) after the newest stored
            // row, so running this again appends data instead of overlapping it.
            DateTime start = dr == null ? new DateTime(2020, 1, 1).ToUniversalTime() : dr.DateMax.AddMilliseconds(ss);
            DateTime endL;


            UniAppender u = new UniAppender(sm, uad, 0, ss, ds, s, 0, false);
            // One buffer is reused for every row. The floats take 12 × 4 + 4 × 120 × 4 = 1968
            // bytes of its 1976 bytes, and the timestamp goes before them.
            ByteArray bytes1 = new ByteArray(1976);
            int read = bytes / bytes1.bytes.Length;
            for(int b = 0; b < read; b++) {
                // Resetting counter rewinds the write position, so each row overwrites the
                // previous row's bytes.
                bytes1.counter = 0;
                bytes1.append_DateTime_BE(start);
                // The stored timestamp is start, but the voltage profile is calculated from local
                // time, so the day and weekend shape follows the local clock.
                endL = start.ToLocalTime();
                float V1 = GetVoltage(endL, r, 245);
                float V2 = GetVoltage(endL, r, 245);
                float V3 = GetVoltage(endL, r, 245);
                float Un = GetVoltage(endL, r, 10);
                bytes1.append_float_BE(V1);
                // min and max are the average scaled down or up by at most 0.1 %. For example, an
                // average of 230 gives a min between 229.77 and 230 and a max between 230 and
                // 230.23.
                bytes1.append_float_BE(V1 * (1 - (float)r.NextDouble() * 0.001f));
                bytes1.append_float_BE(V1 * (1 + (float)r.NextDouble() * 0.001f));

                bytes1.append_float_BE(V2);
                bytes1.append_float_BE(V2 * (1 - (float)r.NextDouble() * 0.001f));
                bytes1.append_float_BE(V2 * (1 + (float)r.NextDouble() * 0.001f));

                bytes1.append_float_BE(V3);
                bytes1.append_float_BE(V3 * (1 - (float)r.NextDouble() * 0.001f));
                bytes1.append_float_BE(V3 * (1 + (float)r.NextDouble() * 0.001f));

                bytes1.append_float_BE(Un);
                bytes1.append_float_BE(Un * (1 - (float)r.NextDouble() * 0.001f));
                bytes1.append_float_BE(Un * (1 + (float)r.NextDouble() * 0.001f));

                // Harmonic orders 1 to 120 of each channel fill that channel's 120-value array, in
                // the same U1, U2, U3, U4 order as the property list.
                for(int h = 1; h <= 120; h++) {
                    bytes1.append_float_BE(this.GetHarm(endL, r, h, V1));
                }


                for(int h = 1; h <= 120; h++) {
                    bytes1.append_float_BE(this.GetHarm(endL, r, h, V2));
                }

                for(int h = 1; h <= 120; h++) {
                    bytes1.append_float_BE(this.GetHarm(endL, r, h, V3));
                }

                for(int h = 1; h <= 120; h++) {
                    bytes1.append_float_BE(this.GetHarm(endL, r, h, Un));
                }

                // start moves forward before AddRow, but the buffer already holds the old
                // timestamp. The next row therefore gets the next second.
                start = start.AddMilliseconds(ss);
                
                u.AddRow(bytes1, out bool changed);
            }
            // Finish(true) is called once after the last row, following every AddRow call.
            u.Finish(true);

        }

        /// <summary>
        /// Returns max at midnight and dips toward noon by a sine over the day. The dip is 10 % of
        /// max on weekdays and 3 % on weekends, then ±0.5 % noise is applied. For example, with max
        /// 245 at noon the value is 220.5 on a weekday and 237.65 on a weekend, before the noise.
        /// </summary>
        private float GetVoltage(DateTime timeL, Random r, float max) {
            double twetyint = timeL.DayOfWeek == DayOfWeek.Saturday || timeL.DayOfWeek == DayOfWeek.Sunday ? max * 0.03f : max * 0.1f;
            return (float)(max - Math.Sin(timeL.TimeOfDay.TotalDays * Math.PI) * twetyint) * (0.995f + (float)r.NextDouble() * 0.01f);
        }

        /// <summary>
        /// Scales U down by o² for odd orders and by o³ for even orders, adds ±0.5 % noise, then
        /// adds up to 0.3. For U = 230, order 3 gives about 25.6 and order 2 gives 28.75, before
        /// the noise. Order 1 stays near U.
        /// </summary>
        private float GetHarm(DateTime timeL, Random r, int o, float U) {
            return U / (o % 2 == 0 ? o * o * o : o * o) * (0.995f + (float)r.NextDouble() * 0.01f) + (float)r.NextDouble() * 0.3f;
        }

        private void TestMessageBox() {
            string text = "Caption";
            string body = "Text Text Text Text Text Text Text Text Text Text Text Text Text\r\nA\r\nA\r\nA\r\nA\r\nA\r\nA\r\nA";
            // The dialog is given five result/caption pairs, and the last caption is lengthened to
            // see how a long button label is shown.
            new AdvancedMessageBox(text, body, MessageBoxIcon.Asterisk, true, true,
                DialogResult.OK, GlobalTR.OK, DialogResult.Cancel, GlobalTR.Cancel, DialogResult.Abort, GlobalTR.Abort, DialogResult.Retry, GlobalTR.Retry, DialogResult.Ignore, GlobalTR.Ignore + " Dlouhý název").ShowDialog(this.m);
        }
        private void TestTemp() {
            Path.GetTempPath();
            SystemInfo.GetTempPath();
        }

        /// <summary>
        /// Writes 100,000 rows of 500 numeric cells each, 50,000,000 cells in all, to an xlsx file
        /// and shows the elapsed time.
        /// </summary>
        private void TestXLSX() {
            Stopwatch sw = new();
            sw.Start();
            IXlExporter exporter = XlExport.CreateExporter(XlDocumentFormat.Xlsx);
            using(FileStream stream = new FileStream(@"E:\Dev\tmp\Test.xlsx", FileMode.Create))
            using(IXlDocument document = exporter.CreateDocument(stream))
            using(IXlSheet sheet = document.CreateSheet()) {
                document.Properties.Application = Application.ProductName;
                int rr = 100_000;
                int cc = 500;
                for(int i = 1; i <= rr; i++) {
                    // The exporter writes rows and cells one after another. Each cell is disposed
                    // before the next is created, and each row before the next row.
                    using(IXlRow firstRow = sheet.CreateRow()) {
                        for(int j = 1; j <= cc; j++) {
                            using(IXlCell cell = firstRow.CreateCell()) {
                                // The value is the row index plus the column index divided by
                                // 20,000. For example, row 3, column 10 holds 3.0005.
                                cell.Value = i + j / 20_000.0f;
                            }
                        }
                    }
                }
            }
            // The stopwatch stops after the using block has closed the sheet, document and stream,
            // so the time includes writing the file out.
            sw.Stop();
            MessageBox.Show(sw.Elapsed.ToString());

            GC.Collect();
            GC.Collect();
        }


    }
}
