/*
 * Runs an archive download from the connected device into a file and writes edited configuration
 * back to the device. The download button checks the folder and file-name template and saves them
 * to the registry. PrepareFile then picks a free file name, a DownloadManager is built,
 * GetBWforDownload attaches a TaskBW worker and a tree of CDownloadItem entries, and the service
 * starts the download. The worker's progress and completion handlers update lProgress and
 * pDownload, and on success a second BackgroundWorker runs Bw2_DoWork. The config button copies
 * edited values into devM.uni, writes them, sets the clock and re-identifies the device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.ViewInfo;
using ENVIS.Business;
using ENVIS.Model.Model;
using Easy.Logger;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Resources;
using System.Runtime.Remoting.Contexts;
using CEZMDTSExport;
using DevExpress.XtraTreeList.Nodes;
using System.IO;
using System.Security.Policy;
using System.Globalization;
using DevExpress.XtraTreeList;

namespace DashBoard
{
    /// <summary>
    /// DashBoard
    /// </summary>
    public partial class DashboardForm : Form, IOperationResultProvider, IInvocable
    {
        /// <summary>
        /// Starts a download. Any failed check shows a message and returns before the registry or
        /// the UI is touched.
        /// </summary>
        private void bDownload_Click_1(System.Object sender, System.EventArgs e)
        {
            // The target folder must already exist. PrepareFile can create subfolders only inside
            // a path that passed this check.
            if (!Directory.Exists(bPath.Text))
            {
                AdvancedMessageBox.Show(this, String.Format(GlobalTR.Path0DoesnTExist, bPath.Text), GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            if (String.IsNullOrEmpty(cFileName.Text))
            {
                AdvancedMessageBox.Show(this, GlobalTR.FileNameIsEmpty, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            // The start time is stored as DateTime ticks in text form, next to the folder and the
            // file-name template, all under the "DAQ" registry key.
            QUADETOR.Lib.RegENVIS.writeString("DAQ", "DashBoardTime", dStartTime.DateTime.Ticks.ToString());

            RegENVIS.writeString("DAQ", "DashBoardPath", bPath.Text);
            RegENVIS.writeString("DAQ", "DashBoardFile", cFileName.Text);
            // Calls the name-preview handler directly so lFileNameD shows the expanded name. The
            // handler ignores its sender and event arguments, so nulls are fine.
            cFileName_EditValueChanged_1(null, null);

            // On success PrepareFile leaves the final path in FileName. On failure it leaves the
            // exception text in Error, which is what the message box shows.
            if (!PrepareFile())
            {
                AdvancedMessageBox.Show(Error, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            // trLoopActive stays false while the download runs. Download and config stay disabled
            // and only Stop is usable until bw_RunWorkerCompleted switches them back.
            trLoopActive = false;
            bDownload.Enabled = false;
            bSetConfig.Enabled = false;

            bStop.Enabled = true;
            lProgress.Text = GlobalTR.DownloadStarted;
            pDownload.Position = 0;

            // Archive numbers 0, 6, 5 and 3 are passed to the manager in this order.
            // bw_ProgressChanged has a special case when the first two download items are archives
            // 0 and 6.
            List<int> destForArchives = new List<int>() { 0, 6, 5, 3 };
            // The download selects data by a from–to time range and writes it to a file. No
            // database destination is used here.
            devM.dowMan = new DownloadManager(devM, null, EZpusobStahovani.FromToTime, EDestinationStahovani.File, destForArchives);
            devM.dowMan.Dest_Set(FileName, EFileType.DRALETO);
            // With chkNow checked, the end of the range is the moment of the click, not the value
            // in dEndTime.
            devM.dowMan.Typ_Set(dStartTime.DateTime, chkNow.Checked ? DateTime.Now : dEndTime.DateTime);
            devM.dowMan.SaveStatus = true;
            devM.dowMan.RecPath = new ENVIS.Model.SmpMeasNameDB(devM.notebookSMP, devM.ident, DevExpress.Xpo.Session.DefaultSession);

            // Must run after dowMan is created and configured, because it reads devM.dowMan and
            // its ArchiveNumbers to build the worker and the item list.
            GetBWforDownload();

            // The service runs the download and reports through the TaskBW worker attached by
            // GetBWforDownload.
            ENVIS.Business.ServiceBll.serviceBll.DownloadArchive(devM.dowMan);
        }

        /// <summary>
        /// Turns the template into a full path. It returns true only when both the .cea file and
        /// the matching .CSV file can be created in the target folder. Errors are reported through
        /// Error, not thrown.
        /// </summary>
        public bool PrepareFile()
        {
            try
            {
                string file;
                file = cFileName.Text;
                // Expands the template with the notebook object and measurement names, device
                // number, identify string, start time and current time. The same call drives the
                // preview label.
                file = QUADETORConvert.ConvertFilename(file, devM.notebookSMP.objekt, devM.notebookSMP.measName, devM.ident.DeviceNo.ToString(), devM.ident.IdentifyString, "", dStartTime.DateTime, DateTime.Now);
                // Adds a backslash only when the folder text lacks one, so "C:\out" and "C:\out\"
                // both give "C:\out\name".
                if (bPath.Text.EndsWith("\\"))
                    FileName = bPath.Text + file;
                else
                    FileName = bPath.Text + "\\" + file;

                string fileC = FileName;

                string fI = ".cea";
                // Removes a trailing ".csv" in any letter case before the extension is set.
                // Example: "meas.CSV" becomes "meas". Any other extension stays part of the base
                // name.
                string f = Path.GetFileName(fileC.EndsWith(".csv", StringComparison.CurrentCultureIgnoreCase) ? fileC.Remove(fileC.Length - 4) : fileC);
                string p = Path.GetDirectoryName(fileC) + "\\";
                // Characters not allowed in file names or folder paths are replaced with '_' by
                // the library helpers.
                f = QUADETORConvert.CorrectFileName(f, '_');
                p = QUADETORConvert.CorrectPathName(p, '_');

                fileC = p + f + fI;
                string workFile = fileC;
                int suffix = 1;
                string fileI = p + f + ".CSV";
                // Both the .cea and the .CSV name must be free, so the pair always shares a
                // suffix. Example: if meas.cea exists, the loop moves to meas(1).cea and
                // meas(1).CSV, then meas(2), and so on.
                while (File.Exists(workFile) || File.Exists(fileI))
                {
                    workFile = p + f + "(" + suffix.ToString() + ")" + fI;
                    fileI = p + f + "(" + suffix.ToString() + ").CSV";
                    suffix++;
                }
                fileC = workFile;
                file = fileI;

                try
                {
                    // Creates missing folders, including any made by correcting characters in the
                    // path.
                    if (!Directory.Exists(p))
                        Directory.CreateDirectory(p);

                    // Creating and then deleting each file checks write access. Neither file is
                    // left on disk.
                    File.Create(fileC).Close();
                    File.Delete(fileC);

                    File.Create(file).Close();
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    // Keeps the full exception text, including the stack, which bDownload_Click_1
                    // shows to the user.
                    Error = ex.ToString();
                    return false;
                }

                // FileName ends as the .cea path. The .CSV name was only tested, not stored here.
                FileName = fileC;
                return true;
            }
            catch (Exception ex)
            {
                Error = ex.ToString();
            }
            return false;
        }

        /// <summary>
        /// Sets up the progress worker and the item tree that the download manager and
        /// bw_ProgressChanged read. The items are a root with one child per archive in
        /// ArchiveNumbers order, then twelve fixed entries numbered -1 to -12.
        /// </summary>
        public void GetBWforDownload()
        {
            DeviceManager devM = this.devM;
            DownloadManager dowM = devM.dowMan;


            // The worker reports progress and can be cancelled. Its ProgressChanged and
            // RunWorkerCompleted events lead back to this form.
            TaskBW bw = new TaskBW();
            bw.devM = devM;
            bw.dowM = dowM;
            bw.CursorTop += 1;
            bw.CursorLeft = 0;

            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;

            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

            // The manager keeps the worker and the root item. bw_ProgressChanged reaches the item
            // list through the worker's dowM.downloadItem.
            dowM.bw = bw;

            CDownloadItem allDownload = new CDownloadItem();
            dowM.downloadItem = allDownload;
            allDownload.dowM = dowM;

            allDownload.sStatus = "";
            allDownload.eStatus = CDownloadItem.Estatus.none;
            allDownload.sProgress = "";
            allDownload.vProgress = 0;
            allDownload.list = new List<CDownloadItem>();

            int i;
            CDownloadItem next;
            // Real archives come first, in the order of ArchiveNumbers. Each child is named after
            // the archive that devM.aList holds for its number.
            for (i = 0; i < dowM.ArchiveNumbers.Count; i++)
            {
                next = new CDownloadItem();
                next.parent = allDownload;
                next.ArchiveNumber = dowM.ArchiveNumbers[i];
                next.dowM = dowM;
                allDownload.list.Add(next);
                String storeNameToDownload = dowM.devM.aList.GetByNumber(dowM.ArchiveNumbers[i]).ArchiveName;
                next.sDest = storeNameToDownload;

                next.sStatus = "";
                next.sProgress = "";
                next.vProgress = 0;
            };
            // From here the children use negative ArchiveNumbers as fixed labels, from -1 ("Store
            // Records") to -12 ("STORE_ERR"). -1 is the only one whose ArchiveCnt is not set to 0
            // here.
            next = new CDownloadItem();
            next.parent = allDownload;
            next.ArchiveNumber = -1;
            next.dowM = dowM;
            allDownload.list.Add(next);
            next.sDest = "Store Records";
            next.sStatus = "";
            next.sProgress = "";
            next.vProgress = 0;

            next = new CDownloadItem();
            next.parent = allDownload;
            next.ArchiveNumber = -2;
            next.dowM = dowM;
            allDownload.list.Add(next);
            next.sDest = "Info";
            next.sStatus = "";
            next.sProgress = "";
            next.vProgress = 0;
            next.ArchiveCnt = 0;

            next = new CDownloadItem();
            next.parent = allDownload;
            next.ArchiveNumber = -3;
            next.dowM = dowM;
            allDownload.list.Add(next);
            next.sDest = "COM_ERR";
            next.sStatus = "";
            next.sProgress = "";
            next.vProgress = 0;
            next.ArchiveCnt = 0;

            next = new CDownloadItem();
            next.parent = allDownload;
            next.ArchiveNumber = -4;
            next.dowM = dowM;
            allDownload.list.Add(next);
            next.sDest = "BAD_BA_NULL";
            next.sStatus = "";
            next.sProgress = "";
            next.vProgress = 0;
            next.ArchiveCnt = 0;

            next = new CDownloadItem();
            next.parent = allDownload;
            next.ArchiveNumber = -5;
            next.dowM = dowM;
            allDownload.list.Add(next);
            next.sDest = "BAD_BA_DATA";
            next.sStatus = "";
            next.sProgress = "";
            next.vProgress = 0;
            next.ArchiveCnt = 0;

            next = new CDownloadItem();
            next.parent = allDownload;
            next.ArchiveNumber = -6;
            next.dowM = dowM;
            allDownload.list.Add(next);
            next.sDest = "BAD_BA_EMPTY";
            next.sStatus = "";
            next.sProgress = "";
            next.vProgress = 0;
            next.ArchiveCnt = 0;

            next = new CDownloadItem();
            next.parent = allDownload;
            next.ArchiveNumber = -7;
            next.dowM = dowM;
            allDownload.list.Add(next);
            next.sDest = "BAD_BA_Time";
            next.sStatus = "";
            next.sProgress = "";
            next.vProgress = 0;
            next.ArchiveCnt = 0;
            next = new CDownloadItem();
            next.parent = allDownload;
            next.ArchiveNumber = -8;
            next.dowM = dowM;
            allDownload.list.Add(next);
            next.sDest = "BAD_BA_Time2";
            next.sStatus = "";
            next.sProgress = "";
            next.vProgress = 0;
            next.ArchiveCnt = 0;

            next = new CDownloadItem();
            next.parent = allDownload;
            next.ArchiveNumber = -9;
            next.dowM = dowM;
            allDownload.list.Add(next);
            next.sDest = "BAD_BA_Len";
            next.sStatus = "";
            next.sProgress = "";
            next.vProgress = 0;
            next.ArchiveCnt = 0;
            next = new CDownloadItem();
            next.parent = allDownload;
            next.ArchiveNumber = -10;
            next.dowM = dowM;
            allDownload.list.Add(next);
            next.sDest = "BAD_BA_SUM";
            next.sStatus = "";
            next.sProgress = "";
            next.vProgress = 0;
            next.ArchiveCnt = 0;

            next = new CDownloadItem();
            next.parent = allDownload;
            next.ArchiveNumber = -11;
            next.dowM = dowM;
            allDownload.list.Add(next);
            next.sDest = "STORE_ALREADY_AT_DB";
            next.sStatus = "";
            next.sProgress = "";
            next.vProgress = 0;
            next.ArchiveCnt = 0;

            next = new CDownloadItem();
            next.parent = allDownload;
            next.ArchiveNumber = -12;
            next.dowM = dowM;
            allDownload.list.Add(next);
            next.sDest = "STORE_ERR";
            next.sStatus = "";
            next.sProgress = "";
            next.vProgress = 0;
            next.ArchiveCnt = 0;
        }

        /// <summary>
        /// Runs when the download worker ends. It re-enables the download and config controls, then
        /// sets the label by the manager's Result.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                TaskBW bw = sender as TaskBW;

                // Undoes the UI locking done in bDownload_Click_1, whatever the result.
                trLoopActive = true;
                bDownload.Enabled = true;
                bSetConfig.Enabled = true;

                bStop.Enabled = false;
                lProgress.Text = GlobalTR.DownloadFinished;
                pDownload.Position = 100;
                // A user stop resets the bar to 0 after it was first set to 100 above.
                if (bw.devM.dowMan.Result == DownloadManager.EDownloadResul.StopedByUser)
                {
                    lProgress.Text = GlobalTR.StoppedByUser;
                    pDownload.Refresh();
                    pDownload.Position = 0;
                }

                // Only a fully successful download starts the export worker. Other results keep
                // the "finished" text.
                if (bw.devM.dowMan.Result == DownloadManager.EDownloadResul.Completed_OK)
                {
                    lProgress.Text = GlobalTR.Exporting;
                    // The current culture is switched to en-US while the export worker is created
                    // and started. The finally block restores it even if starting throws.
                    System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    try
                    {
                        BackgroundWorker bw2 = new BackgroundWorker();
                        bw2.WorkerReportsProgress = true;
                        bw2.DoWork += new DoWorkEventHandler(Bw2_DoWork);
                        bw2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Bw2_RunWorkerCompleted);
                        bw2.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        Error = ex.Message;
                    }
                    finally
                    {

                        System.Threading.Thread.CurrentThread.CurrentCulture = ci;
                    }

                    // The label carries two <href> markers numbered 1 and 2, for the Open and
                    // Show-in-folder texts.
                    lProgress.Text = GlobalTR.DownloadFinished + "        <href=1>" + GlobalTR.Open + "</href>        <href=2>" + GlobalTR.ShowInFolder + "</href>";
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Shows any exception thrown by Bw2_DoWork in a message box. A normal finish shows
        /// nothing.
        /// </summary>
        private void Bw2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                AdvancedMessageBox.Show(this, e.Error.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Works out totals, remaining time and percent from the item list on each progress report.
        /// Exceptions are logged, never shown.
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                TaskBW bw = sender as TaskBW;
                int cnt = 0, cur = 0;
                List<CDownloadItem> downloadList = bw.dowM.downloadItem.list;

                // This case applies to the layout archive 0, archive 6, then "Store Records" (-1),
                // as made from the list passed in bDownload_Click_1. It counts only archives 0 and
                // 6.
                if (downloadList[0].ArchiveNumber == 0 && downloadList[1].ArchiveNumber == 6 && downloadList[2].ArchiveNumber == -1)
                {
                    cnt += downloadList[0].ArchiveCnt;
                    cnt += downloadList[1].ArchiveCnt;

                    cur += downloadList[0].ArchiveDownloaded;
                    cur += downloadList[1].ArchiveDownloaded;
                    // When archive 6 and Store Records both have a count of 0, archive 0's count
                    // is added a second time. Example: archive 0 count 100 with 50 downloaded
                    // gives cnt 200 and cur 50, so 25%.
                    if (downloadList[1].ArchiveCnt == 0 && downloadList[2].ArchiveCnt == 0)
                    {
                        cnt += downloadList[0].ArchiveCnt;
                    }
                }
                else
                    bw.dowM.downloadItem.GetProgressConsole(ref cnt, ref cur);

                // A stop request on the manager is copied to the root item and the first three
                // children.
                if (bw.dowM.Stop)
                {
                    bw.dowM.downloadItem.Stop = true;
                    downloadList[0].Stop = true;
                    downloadList[1].Stop = true;
                    downloadList[2].Stop = true;
                };

                TimeSpan ts = DateTime.Now - bw.time;
                string s = "";

                // Updates at most about once per second. ans is the number of items done since the
                // last sample. The remaining time is ticks per item times the items left. Example:
                // 2 s and 10 items, with 90 left, gives 180 s, shown as "0h 3m 0s".
                if (ts.TotalSeconds > 1)
                {
                    float ans = cur - bw.ActCnt;
                    long diff = (long)((ts.Ticks / ans) * (cnt - cur));
                    ts = new TimeSpan(diff);

                    s = ts.Hours.ToString() + "h " + ts.Minutes.ToString() + "m " + ts.Seconds.ToString() + "s          ";
                    // Resets the sample window, so each estimate uses only the rate of the last
                    // interval.
                    bw.time = DateTime.Now;
                    bw.ActCnt = cur;
                    lProgress.Text = cur.ToString() + " / " + cnt.ToString() + "\t\t" + s + "\t" + bw.dowM.downloadItem.sStatus;

                    // When the third item has a nonzero count, the label shows the exporting text
                    // instead of the counts.
                    if (downloadList[2].ArchiveCnt != 0)
                    {
                        lProgress.Text = GlobalTR.Exporting;
                    }

                    // Integer percentage. If cnt is 0 the division throws, and the catch below
                    // logs it.
                    pDownload.Position = 100 * cur / cnt;
                };
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Shows the expanded file name in lFileNameD, using the current time as the second time
        /// value.
        /// </summary>
        private void cFileName_EditValueChanged_1(object sender, EventArgs e)
        {
            try
            {
                // Does nothing until a device with notebook and identification data is present.
                if (devM == null || devM.notebookSMP == null || devM.ident == null)
                    return;
                lFileNameD.Text = QUADETORConvert.ConvertFilename(cFileName.Text, devM.notebookSMP.objekt, devM.notebookSMP.measName, devM.ident.DeviceNo.ToString(), devM.ident.IdentifyString, "", dStartTime.DateTime, DateTime.Now);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Asks the manager to stop. bw_ProgressChanged then copies the stop flag to the items, and
        /// bw_RunWorkerCompleted shows the stopped-by-user text.
        /// </summary>
        private void bStop_Click_1(object sender, EventArgs e)
        {
            try
            {
                devM.dowMan.StopDownload();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Writes the edited configuration to the device. It copies changed values from uniC into
        /// devM.uni and reads the device-specific fields from the tConfigSet tree. It then sends
        /// the config, sets the device clock, waits, re-identifies and refreshes the tree and the
        /// title.
        /// </summary>
        private void bSetConfig_Click(object sender, EventArgs e)
        {
            // For slave d (0–2) and slot i (0–3), reads child i of node "Slave_EMI_{d+1}". A 0
            // clears status bit 0x10<<i. Any other value sets that bit and writes the serial into
            // PTP slots i*3 to i*3+2. Example: d=1, i=2 gives bit 0x40 and PTP[6..8].
            void SetSlaveEMI(int d, int i)
            {
                int sn = Convert.ToInt32(tConfigSet.FindNodeByFieldValue("CName", string.Format("Slave_EMI_{0}", d + 1)).Nodes[i].GetValue("CValue"));

                if (sn == 0)
                {
                    decoder.list[d].Status &= ~(0x10 << i);
                }
                else
                {
                    decoder.list[d].Status |= (0x10 << i);
                    decoder.list[d].install.PTP[i * 3 + 0] = (uint)sn;
                    decoder.list[d].install.PTP[i * 3 + 1] = (uint)sn;
                    decoder.list[d].install.PTP[i * 3 + 2] = (uint)sn;
                }
            }

            UniversalConfigs UNIout = devM.uni;
            int IC;
            byte d;
            double dd;
            bool ok;
            // Copies values that have Store 1 on both sides from uniC into devM.uni. Entries are
            // matched by ic, typ, name and pb.
            for (int iInfoConfig = 0; iInfoConfig < uniC.lInfoConfig.Count; iInfoConfig++)
            {
                for (int icfgTree = 0; icfgTree < uniC.lInfoConfig[iInfoConfig].lDataInfo.Count; icfgTree++)
                {
                    UniversalConfigs.InfoData ifoDataEn = uniC.lInfoConfig[iInfoConfig].lDataInfo[icfgTree];
                    // Changed is cleared for every entry first, so afterwards it marks only values
                    // copied in this run.
                    ifoDataEn.Changed = false;
                    // only store with value 1
                    if (ifoDataEn.Store == 1)
                        for (int j = 0; j < UNIout.lInfoData.Count; j++)
                        {
                            if (ifoDataEn.ic == UNIout.lInfoData[j].ic && ifoDataEn.typ == UNIout.lInfoData[j].typ && ifoDataEn.name == UNIout.lInfoData[j].name && ifoDataEn.pb == UNIout.lInfoData[j].pb)
                                if (UNIout.lInfoData[j].Store == 1) // only store with value 1
                                {
                                    // Copies only when the device has a value and it differs. IP
                                    // address, netmask, gateway, DNS, ModBus port and Web port are
                                    // never copied here.
                                    if (UNIout.lInfoData[j].val != null &&
                                         !uniC.EqualValues(ifoDataEn.val, UNIout.lInfoData[j].val) &&
                                         ifoDataEn.name != "IPAddress" && ifoDataEn.name != "Netmask" &&
                                         ifoDataEn.name != "Gateway" && ifoDataEn.name != "DNS" &&
                                         ifoDataEn.name != "ModBus_Port" && ifoDataEn.name != "Web_Port")
                                    {
                                        ifoDataEn.Changed = true;
                                        UNIout.lInfoData[j].val = ifoDataEn.val;
                                        break;
                                    }
                                    // The search stops at the first match with Store 1, whether or
                                    // not its value was copied.
                                    break;
                                }
                        }
                }
            }
            IC = 0;
            try
            {
                // Object and record names go into the "Archive" group as a serialized notebook. A
                // failure here is logged, and the remaining settings are still written.
                SmpNotebook nB = new SmpNotebook();
                nB.objekt = tConfigSet.FindNodeByFieldValue("CName", "Object Name").GetValue("CValue").ToString();
                nB.measName = tConfigSet.FindNodeByFieldValue("CName", "Record Name").GetValue("CValue").ToString();

                IC = devM.uni.GetConfIC("Archive");
                devM.uni.SetValue<byte[]>(IC, "Notebook", nB.toByteArray().bytes);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            // The device address must fit in a byte, or Convert.ToByte throws.
            d = Convert.ToByte(tConfigSet.FindNodeByFieldValue("CName", "Device Address").GetValue("CValue"));
            IC = devM.uni.GetConfIC("Communication");
            devM.uni.SetValue<byte>(IC, "DeviceAddr", d);

            // When isD matches these two device types, only WDCOM is written, as Pnom in the
            // "Install" group.
            if (isD(EDeviceType.DD_MSG_TYPE_VT_250kV | EDeviceType.DD_MSG_TYPE_CaPa))
            {
                dd = Zapamatuj.ToFloat(tConfigSet.FindNodeByFieldValue("CName", "WDCOM").GetValue("CValue").ToString());
                IC = devM.uni.GetConfIC("Install");
                devM.uni.SetValue<float>(IC, "Pnom", Convert.ToSingle(dd));
            }
            else if (isD(EDeviceType.DD_MSG_TYPE_VT_6171 | EDeviceType.DD_MSG_TYPE_VT_6172 | EDeviceType.DD_MSG_TYPE_VT_6173 | EDeviceType.DD_MSG_TYPE_VT_617 | EDeviceType.DD_MSG_TYPE_VT_617_ONLINE | EDeviceType.DD_MSG_TYPE_VT_617_NEW))
            {
                dd = Zapamatuj.ToFloat(tConfigSet.FindNodeByFieldValue("CName", "Unom").GetValue("CValue").ToString());
                IC = devM.uni.GetConfIC("Install");
                devM.uni.SetValue<float>(IC, "Unom", Convert.ToSingle(dd));

                IC = UNIout.GetConfIC("General");
                bool SummerTime = Convert.ToUInt32(tConfigSet.FindNodeByFieldValue("CName", "Summer Detection").GetValue("CValue")) != 0;
                sbyte TimeZone = (sbyte)Convert.ToInt32(tConfigSet.FindNodeByFieldValue("CName", "GMT").GetValue("CValue"));
                devM.uni.SetValue<byte>(IC, "SummerTime", (SummerTime ? 1 : 0));
                // The time zone is stored offset by 12. Example: GMT -5 is written as 7 and GMT +1
                // as 13.
                devM.uni.SetValue<sbyte>(IC, "TimeZone", (TimeZone + 12));



                UInt32 slaveStartAddress = Convert.ToUInt32(tConfigSet.FindNodeByFieldValue("CName", "Slave_Start_Address").GetValue("CValue"));

                IC = UNIout.GetConfIC("Slaves");
                // Devices without a "Slaves" group get the start address in "SlavesExt", since
                // GetConfIC returns -1 for a missing group.
                if (IC == -1)
                    IC = UNIout.GetConfIC("SlavesExt");
                UNIout.SetValue<Int32>(IC, "E_M_SA", (Int32)slaveStartAddress);


                int slaveEmi1Serial = Convert.ToInt32(tConfigSet.FindNodeByFieldValue("CName", "Slave_EMI_1").GetValue("CValue"));
                // A serial of 0 is stored as 0xffff in the decoder's identS_SN.
                slaveEmi1Serial = slaveEmi1Serial == 0 ? 0xffff : slaveEmi1Serial;
                decoder.list[0].identS_SN = slaveEmi1Serial;

                int slaveEmi2Serial = Convert.ToInt32(tConfigSet.FindNodeByFieldValue("CName", "Slave_EMI_2").GetValue("CValue"));
                slaveEmi2Serial = slaveEmi2Serial == 0 ? 0xffff : slaveEmi2Serial;
                decoder.list[1].identS_SN = slaveEmi2Serial;

                int slaveEmi3Serial = Convert.ToInt32(tConfigSet.FindNodeByFieldValue("CName", "Slave_EMI_3").GetValue("CValue"));
                slaveEmi3Serial = slaveEmi3Serial == 0 ? 0xffff : slaveEmi3Serial;
                decoder.list[2].identS_SN = slaveEmi3Serial;

                // Covers all twelve slots: three slaves with four slots each.
                SetSlaveEMI(0, 0);
                SetSlaveEMI(0, 1);
                SetSlaveEMI(0, 2);
                SetSlaveEMI(0, 3);

                SetSlaveEMI(1, 0);
                SetSlaveEMI(1, 1);
                SetSlaveEMI(1, 2);
                SetSlaveEMI(1, 3);

                SetSlaveEMI(2, 0);
                SetSlaveEMI(2, 1);
                SetSlaveEMI(2, 2);
                SetSlaveEMI(2, 3);

                // The decoder writes its slave settings into UNIout after the per-slot updates.
                decoder.SetToUNI(UNIout);
            }
            else
            {
                // All other device types: Unom, MTP and MTPs go to "Install", summer time and time
                // zone to "General".
                dd = Zapamatuj.ToFloat(tConfigSet.FindNodeByFieldValue("CName", "Unom").GetValue("CValue").ToString());
                UInt32 MTP = Convert.ToUInt32(tConfigSet.FindNodeByFieldValue("CName", "MTP").GetValue("CValue"));
                UInt32 MTPs = Convert.ToUInt32(tConfigSet.FindNodeByFieldValue("CName", "MTPs").GetValue("CValue"));

                IC = devM.uni.GetConfIC("Install");
                devM.uni.SetValue<float>(IC, "Unom", Convert.ToSingle(dd));
                devM.uni.SetValue<UInt32>(IC, "MTP", MTP);
                devM.uni.SetValue<UInt32>(IC, "MTPs", MTPs);

                IC = UNIout.GetConfIC("General");
                bool SummerTime = Convert.ToUInt32(tConfigSet.FindNodeByFieldValue("CName", "Summer Detection").GetValue("CValue")) != 0;
                sbyte TimeZone = (sbyte)Convert.ToInt32(tConfigSet.FindNodeByFieldValue("CName", "GMT").GetValue("CValue"));
                devM.uni.SetValue<byte>(IC, "SummerTime", (SummerTime ? 1 : 0));
                devM.uni.SetValue<sbyte>(IC, "TimeZone", (TimeZone + 12));

                IC = devM.uni.GetConfIC("InputOutput");

                // ANSI32R settings are written only when their node is visible in the tree.
                if (tConfigSet.FindNodeByFieldValue("CName", "ANSI32R_ModB").Visible)
                {
                    string ANSI32R_ModB = tConfigSet.FindNodeByFieldValue("CName", "ANSI32R_ModB").GetValue("CValue").ToString();
                    float ANSI32R_Pth = Zapamatuj.ToFloat(tConfigSet.FindNodeByFieldValue("CName", "ANSI32R_Pth").GetValue("CValue").ToString());

                    ANSI32R.SetMode(0, ANSI32R_ModB);
                    ANSI32R.stages[0].P = ANSI32R_Pth;
                    // The device's current ANSI32R_D bytes set the buffer size. Nothing is written
                    // if there are none or ANSI32R is null.
                    byte[] a = UNIout.GetValue<byte[]>(IC, "ANSI32R_D", null);
                    if (ANSI32R != null && a != null)
                    {
                        ByteArray ba = new ByteArray(a.Length);
                        ANSI32R.ToBA(ba);
                        UNIout.SetValue<byte[]>(IC, "ANSI32R_D", ba.bytes);
                    }
                }
                // Sampler mode, IP and port are written only when a Sampler object exists.
                if (Sampler != null)
                {
                    Sampler.UDPmode = tConfigSet.FindNodeByFieldValue("CName", "Sampler_Mode").GetValue("CValue").ToString();
                    Sampler.ip = tConfigSet.FindNodeByFieldValue("CName", "Sampler_ip").GetValue("CValue").ToString();
                    Sampler.port = (ushort)Zapamatuj.ToInt(tConfigSet.FindNodeByFieldValue("CName", "Sampler_port").GetValue("CValue").ToString());
                    Sampler.SetFromGUI(UNIout);
                }


            }

            ok = true;
            // The config write is tried twice. ok becomes false only when both tries fail.
            if (!devM.uni.SetData(UniversalConfigs.EDataType.Config))
            {
                if (!devM.uni.SetData(UniversalConfigs.EDataType.Config))
                    ok = false;
            }

            if (ok)
                devM.BackGroudInfo = new BackGroundInfo("SettingsWasSucessfullyWrittenToTheDevice");
            else
            {
                // On failure the method returns before the clock is set or the device is
                // re-identified.
                devM.BackGroudInfo = new BackGroundInfo("OperationFail", true);
                return;
            }

            // Sets the device clock to the PC's current UTC time.
            SmpRTCTime rtc = new SmpRTCTime();
            rtc.deviceDateUTC = System.DateTime.UtcNow;
            devM.SetData(rtc);

            // Blocks the UI thread for 2.5 s before identification.
            System.Threading.Thread.Sleep(2500);    //dame zarizeni chvili na inicializaci

            CIdentification id;
            id = devM.IdentifyDevice(false, false);

            // Without identification data the device error is shown and the operation is marked
            // failed.
            if (id == null || id.ident == null)
            {
                AdvancedMessageBox.Show(devM.Error, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                devM.BackGroudInfo = new BackGroundInfo("OperationFail", true);
                return;
            }

            // The Identify row and the window title show the new identification, together with the
            // notebook object and measurement names.
            tConfig.FindNodeByFieldValue("CName", "Identify").SetValue("CValue", (id.ident.IdentifyStringL + " (" + id.ident.DeviceNo.ToString() + ")"));

            string nname = devM.notebookSMP.objekt + "/" + devM.notebookSMP.measName + "\t  " + id.ident.IdentifyStringL + " (" + id.ident.DeviceNo.ToString() + ")";

            Text = "Dashboard - " + nname;

            SetTreeList();
            cFileName_EditValueChanged_1(null, null);
        }

        /// <summary>
        /// When the user closes the window during background downloads, asks for confirmation, with
        /// No as the default. It then saves the window state and stops updates and the device
        /// connection.
        /// </summary>
        private void DashboardForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user-started closes ask. Other close reasons go straight to cleanup.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                ServiceBll f = ServiceFacade.instance.GetServiceBll();
                if (f.threadManager.ThreadIsRunning())
                {
                    if (AdvancedMessageBox.Show(this, GlobalTR.ActiveDownloadSOnTheBackgroundIfYouLlCloseTheWindowNowTheyWillBeTerminatedDo35861535, GlobalTR.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }

            // Saves the maximized state before cleanup. If cleanup throws, the exception is logged
            // and the form still closes.
            RegENVIS.writeString("DAQ", "DashBoardMaximized", WindowState == FormWindowState.Maximized ? "1" : "0");
            try
            {
                // trExit and trLoopActive are set so other code can see the form is closing.
                // Live-data updating is stopped before the device disconnects.
                trExit = true;
                trLoopActive = false;
                if (ActDataC != null)
                {
                    ActDataC.StopUpdating = true;
                }

                if (devM != null)
                {
                    devM.Disconnect(false);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Merges a row's cells when only column 1 has a value. Cell 1 then spans to the right edge
        /// of the last cell and its text is centred.
        /// </summary>
        private void tData_CustomCalcRowCellsInfo(QUADETOR.GUILib.CustomTreeListViewInfo viewInfo, RowInfo ri)
        {
            int ii = ri.Cells.Count;
            if (ii > 1 && ri.Cells[1].Value!=null)
            {
                // Any value in columns 2 and beyond leaves the row unchanged.
                for (int i = 2; i < ii; i++)
                {
                    if (ri.Cells[i].Value != null)
                        return;
                }

                CellInfo cis = ri.Cells[1];
                CellInfo cie = ri.Cells[ii-1];

                // Removes the row's line entries from index 2 onward.
                ri.Lines.RemoveRange(2, ri.Lines.Count - 2);

                Rectangle r = cis.Bounds;
                // The new bounds start 1 px inside cell 1 and end 1 px inside the last cell's
                // right edge. Example: cell 1 at X=100 and the last cell ending at 400 gives X=101
                // and width 298.
                Rectangle nr = new Rectangle(r.X + 1, r.Y + 1, cie.Bounds.Right - r.Left - 2, r.Height - 2);
                cis.SetBounds(nr, new Padding(0));
                cis.CalcViewInfo(viewInfo.GInfo.Cache, Point.Empty);

                cis.PaintAppearance.TextOptions.HAlignment = HorzAlignment.Center;
                // Drops the cells now covered by the merged cell, then rebuilds cell 1's view info
                // for its node.
                ri.Cells.RemoveRange(2, ii - 2);
                viewInfo.UpdateCellInfo(cis, cis.RowInfo.Node);
            }
        }



    }
}
