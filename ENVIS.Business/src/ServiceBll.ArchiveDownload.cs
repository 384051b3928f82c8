/*
 * Downloads measurement archives from a device in background-worker handlers and derives archive
 * boundary information. The single-archive handler walks the DeviceInformation task list. It
 * fetches each address interval in blocks with retries and user prompts, and hands the records to
 * a Cbw_download_Archive writer that stores them to a file or a database. It also records good,
 * empty and bad counts in the download report. The two all-archive handlers filter the device's
 * archive list, call DownloadAndSaveSmpArchive once per archive with a shared DeviceInformation
 * and main progress summary, and then either zip a temporary folder of per-archive files or wait
 * for the asynchronous database writer. The remaining methods compute the first, start, last and
 * maximum record index and time of an archive, for cyclic and non-cyclic archives.
 */
using DevExpress.Xpo;
using ENVIS.DAL;
using ENVIS.Model;
using ICSharpCode.SharpZipLib.Zip;
using QUADETOR.Communication;
using QUADETOR.Lib;
using static QUADETOR.Lib.DownloadRepport;
using QUADETOR.Lib.Networking;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Types.Delegates;
using log4net;
using Meziantou.Framework.Win32;
using Microsoft.Data.SqlClient;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.DirectoryServices.Protocols;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using static QUADETOR.Lib.DownloadManager;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        #region Downloading

        /// <summary>
        ///     Method for downloading archives.
        /// </summary>
        /// <param name="sender" />
        /// <param name="e" />
        public void bw_download_DoWork_Archive(object sender, DoWorkEventArgs e)
        {
            // Any argument that is not a DeviceInformation, including null, ends the handler
            // silently without setting e.Result.
            var di = e.Argument as DeviceInformation;

            // zkontrolovat argument
            if (di == null)
                return;

            #region Získání task listu ar

            var mainTaskList = di.TaskList;

            // Without a task list there is nothing to walk, so the handler logs and returns before
            // any storage is prepared.
            if (mainTaskList == null)
            {
                log.Fatal("Incorrect parameter " + sender + ", " + e.Argument);
                return;
            }
            // Rewinds the list so CurentTask is its first task; the outer do loop below then
            // advances it with NextTask until CurentTask becomes null.
            mainTaskList.SetTaskListToStart();

            #endregion

            // The first task decides the caption text and the storage mode for the whole run; wi
            // is reassigned to the current task at the top of every outer iteration.
            WorkerInput wi = mainTaskList.CurentTask;

            // smallSummary is the per-run progress object that is reported to the UI and finally
            // returned as e.Result.
            var smallSummary = new DownloadProgressSummary((uint)mainTaskList.TotalRecords, di.dowMan);

            // innerSummary is only handed to each DownloadRequest, so the device layer reports
            // into it and not into smallSummary.
            var innerSummary = new DownloadProgressSummary((uint)mainTaskList.TotalRecords, di.dowMan);

            // Shown only during the final packing step of file storage; its count stays at
            // uint.MaxValue until both counters are set to 1 after the file is closed.
            var savingSummary = new DownloadProgressSummary(uint.MaxValue, di.dowMan)
            {
                Caption = "Packing",
                TT_Enabled = true
            };

            smallSummary.AdditionText = wi.AdditionText;

            var bw = sender as BackgroundWorker;
            if (bw != null)  
                bw.ReportProgress(0, smallSummary);

            // The storage target is fixed once from the first task's toFile flag and applies to
            // every later task in the list.
            Cbw_download_Archive.EtypUkladani typUlozeni;
            if (wi.toFile)
                typUlozeni = Cbw_download_Archive.EtypUkladani.Soubor;
            else
                typUlozeni = Cbw_download_Archive.EtypUkladani.Databaze;

            var bw2 = new Cbw_download_Archive(typUlozeni, di);

            SmpArcConfigDB archiveConfigDB = null;

            // For archive type 12 the device's MM configuration is loaded before the writer is
            // prepared, so PripravUkladani and SpracujConfigy can use it.
            wi.ArchiveLengthSaved = di.arcConfigDeviceDB.getArchiveLength();
            if (wi.archiveType == 12)
            {
                di.GetMMcfg();
            }

            bw2.PripravUkladani(wi);

            // If the configurations cannot be processed, no records are requested: the summary
            // becomes the result and the writer is closed.
            bool configsOk = bw2.SpracujConfigy();

            // Read after SpracujConfigy and passed into every DownloadRequest below.
            archiveConfigDB = di.arcConfigDB;

            if (!configsOk)
            {
                e.Result = smallSummary;

                bw2.UkonciSoubor();
                return;
            }

            uint curAdr;

            // Reset at the start of every block, so it only affects the block in which the user
            // chose it.
            bool badDeviceRespond = false;

            // Unlike badDeviceRespond this persists across blocks and tasks, so once set, the
            // question is not asked again and later blocks accept bad records after their first
            // failed attempt.
            bool TriesExhausted = false;

            // Reset per task together with bytesDownloaded, so TransferSpeed is an average over
            // the current task only.
            DateTime time_skip = DateTime.Now;;

            ulong bytesDownloaded = 0;

            var EndStoreAndContinue = false;

            // If a stop was requested before starting, the outer loop ends after its first pass.
            if (di.dowMan != null && di.dowMan.Stop)
                EndStoreAndContinue = true;

            if (mainTaskList.CurentTask != null && mainTaskList.CurentTask.MainSummary != null && mainTaskList.CurentTask.archiveType == 0)
            {
                // Sizes the main bar so the main archive fills about 80% of it; for example 8000
                // records give an OperationCount of 10000, matching the 8000/10000 split used by
                // the all-archive handlers.
                mainTaskList.CurentTask.MainSummary.OperationCount = (uint)(mainTaskList.TotalRecords / 0.8f);
            }

            // One ArchiveInfo per call collects the empty-record count and the bad intervals of
            // every task and block of this run.
            DownloadRepport.ArchiveInfo ai = new DownloadRepport.ArchiveInfo();
            ai.Archive = mainTaskList.CurentTask.archiveType;
            di.dowMan.downloadReport.list.Add(ai);

            // t2 and t3 throttle ReportProgress for smallSummary and MainSummary to at most one
            // report per 200 ms.
            var t2 = DateTime.Now;
            var t3 = DateTime.Now;
            do
            {
                time_skip = DateTime.Now;

                bytesDownloaded = 0;

                if (bw != null)  
                    bw.ReportProgress(0, smallSummary);

                wi = mainTaskList.CurentTask;

                // curAdr starts at the interval's stop address and is lowered by one step before
                // each block, so blocks are fetched from the highest address down while adr counts
                // up; with start 0, stop 300 and step 100 the requests start at 200, 100 and 0.
                curAdr = wi.interval.stopAddress;
                // Intervals with either bound at 0xFFFFFFFA or above are not downloaded; the task
                // is still reported and advanced.
                if (wi.interval.startAddress < 0xFFFFFFFA && wi.interval.stopAddress < 0xFFFFFFFA)
                {
                    for (uint adr = wi.interval.startAddress; adr < wi.interval.stopAddress; adr += wi.StepSize)
                    {

                        // The writer's session is dropped and reloaded before every block.
                        bw2.dropAndReloadSession();

                        try
                        {
                            wi.adjustCountersToValidRecords(adr);
                            curAdr = curAdr - wi.StepSize;

                            // Three attempts per block before the user is asked; BadDeviceCom caps
                            // the failed attempts of one block at 20 however often the user
                            // chooses to retry.
                            int tries = 3;
                            badDeviceRespond = false;
                            List<SmpArchiveBase> newData = null;

                            // Forced to at least 1 because it is the divisor in the replycount and
                            // arCount formulas below.
                            if (wi.archiveCount == 0) { wi.archiveCount = 1; }
                            uint startadr = curAdr;
                            int arCount = wi.archiveCount;
                            int replycount = wi.replyCount;

                            int BadDeviceCom = 20;

                            // The request asks for arCount records in each of replycount replies
                            // starting at startadr; its address and counts are moved forward after
                            // every partial answer.
                            var dr = new DownloadRequest(
                                di.dowMan,
                                wi.archiveType,
                                startadr,
                                (ushort)arCount,
                                (byte)replycount,
                                innerSummary,
                                archiveConfigDB, 
                                di.smpPQSetting, di.MeterConfig);
                            // The retry loop accumulates records over attempts, asking each time
                            // only for the part of the block not yet covered.
                            do
                            {
                                if (di.dowMan != null && di.dowMan.Stop)
                                    break;

                                if (badDeviceRespond || TriesExhausted)
                                {
                                    if (tries <= 2)
                                    {
                                        dr.AcceptBadRecords = true;
                                    }
                                }
                                var data = _quadetorDeviceOperation.getSmpArchive(dr);
                                // The first non-null answer becomes the list and later answers are
                                // appended; a null answer leaves the collected data unchanged.
                                if (newData == null) { newData = data; }
                                else if (newData != null && data != null) { newData.AddRange(data); }
                                // When the device reports bad records, their count becomes the
                                // rest of the block not covered by received and empty records,
                                // e.g. step 100 with 60 received and 10 empty gives 30; a positive
                                // count also ends the retry loop.
                                if (dr.BadRecords > 0)
                                {
                                    dr.BadRecords = (int)(wi.StepSize - (newData.Count + dr.EmptyRecords));
                                }

                                if (newData != null)
                                {
                                    // Remembers where this attempt started; the report below
                                    // places the bad interval relative to it.
                                    dr.BadRecordsAdr = (int)startadr;
                                    // The next attempt starts after everything covered so far;
                                    // with curAdr 200, 60 received and 10 empty it starts at 270.
                                    startadr = (uint)(curAdr + newData.Count + dr.EmptyRecords + dr.BadRecords);
                                    // Subtracts the replies already used, rounded up: replyCount
                                    // 10, arCount 10 and 70 covered leave 3 replies.
                                    replycount = wi.replyCount - (newData.Count + dr.EmptyRecords + dr.BadRecords + arCount - 1) / arCount;
                                    if (replycount <= 0)
                                    {
                                        // When no replies remain, a single reply asks for
                                        // archiveCount minus the remainder; archiveCount 10 with
                                        // 95 covered asks for 5 records.
                                        arCount = wi.archiveCount - (newData.Count + dr.EmptyRecords + dr.BadRecords) % wi.archiveCount;
                                        replycount = 1;
                                    }
                                    if (arCount > wi.archiveCount)
                                    {
                                        arCount = wi.archiveCount;
                                        log.Error("archiveCount > wi.archiveCount");
                                    }
                                    dr.archiveStartAddress = startadr;
                                    dr.replyCount = (byte)replycount;
                                    dr.archiveCount = (ushort)arCount;
                                }

                                // Cancel or skip leaves the retry loop before the completeness
                                // check, so no retry, pause or question follows.
                                if ((bw != null && bw.CancellationPending) || (smallSummary.SkipArchive))
                                {
                                    break;
                                }

                                // An attempt that does not cover the whole block costs one try and
                                // one of the 20 attempts and waits 200 ms.
                                if ((newData == null) || (newData.Count + dr.EmptyRecords + dr.BadRecords) != wi.StepSize)
                                {
                                    log.Error(Resources.Translation.DeviceIsNotAnsweringCorrectly);
                                    Thread.Sleep(200);
                                    tries--;
                                    BadDeviceCom--;
                                    // The question is asked only once tries reach zero and no
                                    // earlier answer has set TriesExhausted; without a handler
                                    // tries stays at zero and the loop ends.
                                    if (tries == 0 && TriesExhausted == false)
                                    {
                                        if (TryAgainSkipBadRecordsSkipWholeArchiveQuestion != null)
                                        {
                                            switch (TryAgainSkipBadRecordsSkipWholeArchiveQuestion(Resources.Translation.DeviceIsNotAnsweringCorrectly, Resources.Translation.TryAgainDownloadSameRecordsSkipAllBadArchivesOrSkipCurrentArchive))
                                            {
                                                // Answer 0 grants three more attempts.
                                                case 0:
                                                    tries = 3;
                                                    break;
                                                // Answer 1 sets TriesExhausted and allows one more
                                                // attempt, which accepts bad records because tries
                                                // is then at most 2.
                                                case 1:
                                                    TriesExhausted = true;
                                                    tries = 1;
                                                    break;
                                                // Answer 2 sets badDeviceRespond, which ends the
                                                // retry loop at its condition without a further
                                                // attempt.
                                                case 2:
                                                    badDeviceRespond = true;
                                                    tries = 1;
                                                    break;
                                                // Answer 3 marks the archive skipped; tries stays at
                                                // zero, so the loop ends. Any other answer also ends
                                                // it.
                                                case 3:
                                                    TriesExhausted = true;
                                                    smallSummary.SkipArchive = true;
                                                    break;
                                            }
                                        }
                                    }
                                }
                                // A block is complete when received, empty and bad records
                                // together equal the step size.
                                if (newData != null && newData.Count + dr.EmptyRecords + dr.BadRecords == wi.StepSize)
                                {
                                    break;
                                }
                            } while (dr.BadRecords <= 0 && !badDeviceRespond && tries != 0 && BadDeviceCom != 0 && !(tries == 0 && TriesExhausted));

                            if (di.dowMan.downloadReport != null)
                            {
                                // The report gets empty records for every block; a null result
                                // books the whole block as bad at startadr. A partial result books
                                // only the missing count, placed at BadRecordsAdr minus
                                // BadRecords.
                                ai.EmptyArchives += dr.EmptyRecords;

                                if (newData == null)
                                {
                                    di.dowMan.downloadReport.BadRecords += (int)wi.StepSize;
                                    ArchiveItem ai2 = new ArchiveItem((int)startadr, (int)wi.StepSize);
                                    ai.Add(ai2);
                                }
                                else if ((newData.Count + dr.EmptyRecords) != wi.StepSize)
                                {
                                    di.dowMan.downloadReport.BadRecords += (int)(wi.StepSize - (newData.Count + dr.EmptyRecords));
                                    di.dowMan.downloadReport.RecordsStored += newData.Count;

                                    ArchiveItem ai2 = new ArchiveItem(dr.BadRecordsAdr - dr.BadRecords, (int)(wi.StepSize - (newData.Count + dr.EmptyRecords)));
                                    ai.Add(ai2);
                                }
                                else
                                    di.dowMan.downloadReport.RecordsStored += newData.Count;
                            }

                            // jestli jsme se nepokusili stáhnout opakovaně, vypadla ze smyčky
                            if (!TriesExhausted && !badDeviceRespond && newData == null)
                            {
                                // Getting no data without any user choice abandons the rest of
                                // this task's interval, and the outer loop moves on to the next
                                // task.
                                log.Debug("Repeatedly not able to communicate with the device.");
                                break;
                            }
                            // jestli se něco nepodařilo stáhnout, nastavit a pokračovat dál mimo smyčku
                            if ((newData == null) || (newData.Count + dr.EmptyRecords) != wi.StepSize)
                            {
                                // Partial or missing blocks get special handling only after the
                                // user chose a skip option; otherwise the received records are
                                // counted and saved as usual.
                                if (TriesExhausted || badDeviceRespond)
                                {
                                    // de/aktivovano z textBoxu a cancel
                                    if (bw != null && bw.CancellationPending)
                                        break;
                                    // de/aktivovano z tlacitka preskoc tento archiv
                                    if (smallSummary.SkipArchive)
                                    {
                                        // nakonec jsme ho přeskočili, není čeho litovat
                                        TriesExhausted = false;
                                        // The skip was carried out, so TriesExhausted is cleared
                                        // and the next archive can ask the question again.
                                        break;
                                    }
                                    // velký nešťastný timeout komunikace se zařízením
                                    if (newData == null)
                                    {
                                        // A block with no data at all is counted as done and
                                        // marked as a bad interval; continue skips saving and
                                        // CompletedRecords for it.
                                        smallSummary.OperationsCompleted += (int)wi.StepSize;

                                        if (wi.MainSummary != null && wi.archiveType == 0)
                                        {
                                            wi.MainSummary.OperationsCompleted += (int)wi.StepSize;
                                            if (bw != null)
                                                bw.ReportProgress(0, wi.MainSummary);
                                        }

                                        smallSummary.AddBadReply(new ArchiveInterval(curAdr, curAdr + wi.StepSize - 1));
                                        if (bw != null)  
                                            bw.ReportProgress(0, smallSummary);
                                        // prerušení, pokud jsme ani jednou nedostali žádná data, ani hlášení centrály
                                        continue;
                                    }
                                    // prerušení, pokud jsme vůbec ničem smysluplneho nedostali
                                    smallSummary.AddBadReply(new ArchiveInterval(curAdr, (uint)(curAdr + wi.StepSize - newData.Count - 1)));

                                }
                            }

                            // Counted as a full step even when part of the block was missing.
                            smallSummary.OperationsCompleted += (int)wi.StepSize;

                            if (wi.MainSummary != null && wi.archiveType == 0)
                            {
                                wi.MainSummary.OperationsCompleted += (int)wi.StepSize;
                                if (bw != null)
                                    if ((DateTime.Now - t3).TotalMilliseconds > 200)
                                    {
                                        bw.ReportProgress(0, wi.MainSummary);
                                        t3 = DateTime.Now;
                                    }
                            }

                            if (di.dowMan != null && di.dowMan.Stop)
                                break;

                            // Records are saved from the last received to the first; a failed save
                            // is logged at address curAdr plus its index and saving goes on.
                            for (int i = newData.Count - 1; i >= 0; i--)
                            {
                                if ((bw != null && bw.CancellationPending) || (smallSummary.SkipArchive))
                                {
                                    break;
                                }
                                if (!bw2.SaveRecord2(newData[i]))
                                {
                                    smallSummary.AddStoreError((uint)(curAdr + i));
                                    continue;
                                }
                            }

                            // The amount is the full step size times the record length, e.g. 500
                            // records of 64 bytes in 4 s give 8 (thousands of bytes per second).
                            bytesDownloaded += wi.StepSize * (ulong)mainTaskList.ArchiveLength;
                            smallSummary.TransferSpeed = (float) (bytesDownloaded / (DateTime.Now - time_skip).TotalSeconds / 1000);

                            // Both counters advance by the full step whether or not every record
                            // arrived.
                            mainTaskList.CompletedRecords += (int)wi.StepSize;
                            mainTaskList.CurentTask_CompletedRecords += (int)wi.StepSize;

                            #region Progress Bar

                            if (bw != null)
                                if ((DateTime.Now - t2).TotalMilliseconds > 200)
                                {
                                    bw.ReportProgress(0, smallSummary);
                                    t2 = DateTime.Now;
                                }

                            #endregion

                            // Stop, cancel and skip are checked again after saving so a block is
                            // never left half-stored by these exits.
                            if (di.dowMan != null && di.dowMan.Stop)
                                break;

                            if (bw != null && bw.CancellationPending)
                                break;

                            if (smallSummary.SkipArchive)
                            {
                                break;
                            }

                        }
                        catch (Exception ex)
                        {
                            // Any exception in a block ends the whole run: the writer is closed,
                            // the result is marked BadRecordsAreInFile and the wait for the
                            // database writer is skipped.
                            e.Result = smallSummary;
                            log.Fatal("Unhandled exception",ex);
                            if (bw != null)  
                                bw.ReportProgress(0, smallSummary);
                            // stop storing thread - end UkladaciThread
                            bw2.UkonciSoubor();
                            di.dowMan.Result = QUADETOR.Lib.DownloadManager.EDownloadResul.BadRecordsAreInFile;
                            return;
                        }
                    }
                }

                // A stop or cancel ends the outer loop after the current task; SkipArchive ends it
                // as well through the loop condition.
                if (di.dowMan != null && di.dowMan.Stop)
                {
                    EndStoreAndContinue = true;
                }


                if (bw != null)
                {
                    if (bw.CancellationPending)
                    {
                        EndStoreAndContinue = true;
                    }
                    bw.ReportProgress(0, smallSummary);
                }

                // goto next task
                mainTaskList.NextTask();

            }
            while ((mainTaskList.CurentTask != null) && (!(smallSummary.SkipArchive)) && !(EndStoreAndContinue));

            // In file mode the packing summary is shown while UkonciSoubor finishes the file; a
            // failed close only changes its caption.
            if (typUlozeni == Cbw_download_Archive.EtypUkladani.Soubor)
            {
                if (bw != null) 
                    bw.ReportProgress(0, savingSummary);
             
                if (!bw2.UkonciSoubor())
                {
                    savingSummary.Caption = "Can't Save File";
                }

                savingSummary.OperationCount = 1;
                savingSummary.OperationsCompleted = 1;
                if (bw != null)  
                    bw.ReportProgress(0, savingSummary);
            }
            else
            {
                bw2.UkonciSoubor();
            }
            
            e.Result = smallSummary;
            if (bw != null) bw.ReportProgress(0, smallSummary);
            // Cleared after the result is set; e.Result refers to this same object, so the caller
            // sees the cleared flag.
            smallSummary.SkipArchive = false;

            // wait for DB Thread to exit
            if (di.WaitForDB && null != di.AsyncStoreToDB)
            {
                // CloseWhenAllIsDone lets the asynchronous writer finish its queue; the worker
                // then polls every 200 ms until KonecAsynchronous is set, with no timeout.
                if (!di.AsyncStoreToDB.KonecAsynchronous)
                {
                    di.AsyncStoreToDB.CloseWhenAllIsDone = true;
                    while (!di.AsyncStoreToDB.KonecAsynchronous)
                    {
                        System.Threading.Thread.Sleep(200);
                    }
                }
            }
        }

        /// <summary>
        ///     Method for downloading all archives.
        /// </summary>
        /// <param name="sender" />
        /// <param name="e" />
        public void bw_download_DoWork_AllArchive(object sender, DoWorkEventArgs e)
        {
            // The argument is used without a null check.
            var wia = e.Argument as WorkerInputAllArchive;

            #region InitDevice

            // Every run opens its own Session and DeviceInformation; the same DeviceInformation is
            // handed to each DownloadAndSaveSmpArchive call.
            var session = new Session();

            var di = new DeviceInformation(false, wia.Worker, this, wia.Channel, wia.DeviceAddress, session, wia.RetisBLL as EnvisBusiness, wia.deviceUrl);
            var MainSummary = wia.MainSummary;
            DownloadProgressSummary summary;
            EZpusobStahovani Zpusob = wia.DownloadMethod;

            int maxoperations;
            int curoperation = 0;

            bool AllArchive = false;

            // Send progress with initialisation mark
            if (di.ident == null)
            {
                // Without device identification only an error summary is reported and nothing is
                // downloaded.
                summary = new DownloadProgressSummary(1, di.dowMan);
                summary.ErrorMessage = GlobalTR.ErrorWithCommunication;
                wia.Worker.ReportProgress(0, summary);
                return;
            }

            string s1 = di.ident.Identifycation.GetDeviceTypeString(false) + ",   " +
                          Resources.Translation.DevNumber + ": " +
                          di.ident.DeviceNo.ToString();

            #endregion


            #region Get archives numbers

            // The device's archive list is filtered in place; the index advances only when an
            // entry is kept, so removals never skip the next entry. With no ArchiveNumbers every
            // archive stays.
            ArchiveList almanac = di.Alist;

            if (wia.ArchiveNumbers != null)
            {
                for (int i = 0; i < almanac.list.Count; )
                {
                    ArchiveDescription ad = (almanac.list[i]);
                    if (!wia.ArchiveNumbers.Contains((int)ad.ArchiveType))
                        almanac.list.Remove(ad);
                    else
                        i++;
                }

                // Selecting archive 0 switches the main bar to the 80/20 weighting below.
                AllArchive = wia.ArchiveNumbers.Contains(0); //Main archive
            }
            #endregion


            // Create main progress bar, make it more smooth
            MainSummary.ResetProgress((uint)almanac.list.Count + 1);

            // One operation per archive plus compression and finish, so with 3 archives the
            // caption runs from 1/5 to 5/5.
            maxoperations = almanac.list.Count + 2;

            MainSummary.Caption = s1 + "\n" +
                                  Resources.Translation.Operation + " " + (curoperation + 1) + "/" + maxoperations;
            wia.Worker.ReportProgress(0, MainSummary);

            // Create temp folder
            string dir = SystemInfo.GetTempPath() + "Temp Archive download nr(" + di.ident.DeviceNo.ToString() + ")";

            // For non-BIN output the temporary folder is deleted with a 500 ms pause and
            // recreated; on failure the user may retry, a refusal aborts, and without a handler
            // the loop ends and the run goes on.
            if (wia.FileType != EFileType.BIN)
            {
                bool TryAgain = false;
                do
                {
                    try
                    {
                        TryAgain = false;
                        if (System.IO.Directory.Exists(dir))
                        {
                            System.IO.Directory.Delete(dir, true);
                            System.Threading.Thread.Sleep(500);
                        }
                        System.IO.Directory.CreateDirectory(dir);
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex.Message, ex);
                        if (tryAgainQuestionDelegate != null)
                        {
                            if (tryAgainQuestionDelegate(Resources.Translation.Question, GlobalTR.ErrorWithTemporaryFolderTryAgain))
                            { TryAgain = true; }
                            else
                            {
                                return;
                            }
                        }
                    }
                } while (TryAgain);
            }

            int cAr = 0;


            #region Zápis do souborů

            EFileType ft = wia.FileType;
            // The extension is the enum name, so the ".xls" default is always replaced.
            string fileExtension = ".xls";
            fileExtension = "." + ft.ToString();
            for (int curArchive = 0; curArchive < almanac.list.Count; curArchive++)
            {
                string fileName_arch;

                // Each archive gets its own timestamp suffix with minute resolution.
                string date = "_" + DateTime.Now.ToString("dd.MM.yy HH_mm");

                cAr = (int)almanac.list[curArchive].ArchiveType;
                // Non-BIN output writes one file per archive into the temporary folder; BIN output
                // passes FolderPath for every archive.
                if (wia.FileType != EFileType.BIN)
                {
                    fileName_arch = dir + @"\" + almanac.list[curArchive].ArchiveName + date + fileExtension;
                }
                else
                {
                    fileName_arch = wia.FolderPath;
                }

                MainSummary.Caption = s1 + "\n" +
                                      Resources.Translation.Operation + " " + (curoperation + 1) + "/" + maxoperations + " - " + almanac.list[curArchive].ArchiveName;
                wia.Worker.ReportProgress(0, MainSummary);

                // Record count per message and repeat count come from the main-archive settings
                // for archive 0 and from the other-archive settings for the rest.
                DownloadAndSaveSmpArchive(
                    wia.deviceUrl,
                    wia.Worker,
                    null,//RetisBLLArc
                    wia.DeviceAddress,
                    wia.Channel,
                    cAr,
                    Zpusob,
                    wia.time1,
                    wia.time2,
                    true,
                    fileName_arch,
                    ft,
                    wia.userArc,
                    0,
                    0,
                    (cAr == 0) ? wia.RecInMsgMainArchive : wia.RecInMsgOtherArchive,
                    (cAr == 0) ? wia.RecRepeatMainArchive : wia.RecRepeatOtherArchive,
                    wia.AutoRecInMsg,
                    false,
                    di,
                    MainSummary);

                curoperation++;

                // With the main archive selected, the bar jumps to 8000 of 10000 after archive 0
                // and each other archive adds an equal part of the remaining 2000; with 5 archives
                // that is 500 each. Otherwise each archive adds one step.
                if (AllArchive)
                {
                    // All archive must take 80% of MainSummary.OperationCount
                    if (cAr == 0)
                    {
                        MainSummary.OperationCount = 10000;
                        MainSummary.OperationsCompleted = 8000;
                    }
                    else
                    {
                        MainSummary.OperationsCompleted += 2000 / (almanac.list.Count - 1);
                    }
                }
                else
                {
                    MainSummary.OperationsCompleted++;
                }
                MainSummary.Caption = s1 + "\n" +
                                      Resources.Translation.Operation + " " + (curoperation + 1) + "/" + maxoperations + " - " + almanac.list[curArchive].ArchiveName;
                wia.Worker.ReportProgress(0, MainSummary);

                if (wia.Worker.CancellationPending)
                    break;
            }
            // A cancellation returns before compression, so the temporary folder and its files are
            // kept.
            if (wia.Worker.CancellationPending)  
                return;
            #endregion

            #region Compress files
            MainSummary.Caption = s1 + "\n" + Resources.Translation.Operation + " " + (curoperation + 1) + "/" + maxoperations + " - " + Resources.Translation.Compresing + ": " + System.IO.Path.GetFileName(wia.FolderPath);
            wia.Worker.ReportProgress(0, MainSummary);

            // A separate one-step summary tracks the compression stage.
            summary = new DownloadProgressSummary(1, di.dowMan);
            summary.TT_Enabled = true;
            summary.Caption = Resources.Translation.Compresing + ":" + System.IO.Path.GetFileName(wia.FolderPath);
            wia.Worker.ReportProgress(0, summary);

            #region Compress files
            // The temporary folder's files are zipped into FolderPath, with the same retry, abort
            // or continue handling as folder creation.
            if (wia.FileType != EFileType.BIN)
            {
                bool TryAgain = false;
                do
                {
                    try
                    {
                        TryAgain = false;

                        CompressDir(dir, wia.FolderPath);

                    }
                    catch (Exception ex)
                    {
                        log.Error(ex.Message, ex);
                        if (tryAgainQuestionDelegate != null)
                        {
                            if (tryAgainQuestionDelegate(Resources.Translation.Question, GlobalTR.ErrorWhileCompressingTryAgain))
                            { TryAgain = true; }
                            else
                            {
                                return;
                            }
                        }
                    }
                } while (TryAgain);
            }
            #endregion

            #region Delete Temporary directory
            // The temporary folder is removed only after a successful zip or a retry chain that
            // ends without a handler.
            if (wia.FileType != EFileType.BIN)
            {
                bool TryAgain = false;
                do
                {
                    try
                    {
                        TryAgain = false;
                        Directory.Delete(dir, true);
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex.Message, ex);
                        if (tryAgainQuestionDelegate != null)
                        {
                            if (tryAgainQuestionDelegate(Resources.Translation.Question, GlobalTR.ErrorWithTemporaryFolderTryAgain))
                            { TryAgain = true; }
                            else
                            {
                                return;
                            }
                        }
                    }
                } while (TryAgain);
            }
            #endregion

            summary.OperationsCompleted++;
            wia.Worker.ReportProgress(0, summary);

            #endregion
            // The last step of the main bar and the final caption, reading count+2 of count+2.
            MainSummary.OperationsCompleted++;
            curoperation++;

            MainSummary.Caption = s1 + "\n" +
                                  Resources.Translation.Operation + " " + (curoperation + 1) + "/" + maxoperations + " - " + GlobalTR.Finished;
            wia.Worker.ReportProgress(0, MainSummary);
        }

        /// <summary>
        ///     Method for downloading all archives to DB.
        /// </summary>
        /// <param name="sender" />
        /// <param name="e" />
        public void bw_download_DoWork_AllArchive_DB(object sender, DoWorkEventArgs e)
        {
            var wia = e.Argument as WorkerInputAllArchive;
            
            #region InitDevice

            var session = new Session();

            var di = new DeviceInformation(false, wia.Worker, this, wia.Channel, wia.DeviceAddress, session, wia.RetisBLL as EnvisBusiness, wia.deviceUrl);
            var MainSummary = wia.MainSummary;
            DownloadProgressSummary summary;
            EZpusobStahovani Zpusob = wia.DownloadMethod;
            // Passing the business object and toFile false below makes DownloadAndSaveSmpArchive
            // store to the database.
            EnvisBusiness envisBusiness = wia.RetisBLL as EnvisBusiness;

            int maxoperations;
            int curoperation = 0;

            // Send progress with initialisation mark
            if (di.ident == null)
            {
                // Without device identification only an error summary is reported.
                summary = new DownloadProgressSummary(1, di.dowMan);
                summary.ErrorMessage = GlobalTR.ErrorWithCommunication;
                wia.Worker.ReportProgress(0, summary);
                return;
            }

            string s1 = di.ident.Identifycation.GetDeviceTypeString(false) + ",   "
                + Resources.Translation.DevNumber + ": " + di.ident.DeviceNo.ToString();

            #endregion


            #region Get archives numbers

            // The archive list is filtered in place exactly as in the file variant.
            ArchiveList almanac = di.Alist;

            bool AllArchive = false;
            if (wia.ArchiveNumbers != null)
            {
                for (int i = 0; i < almanac.list.Count; )
                {
                    ArchiveDescription ad = (almanac.list[i]);
                    if (!wia.ArchiveNumbers.Contains((int)ad.ArchiveType))
                        almanac.list.Remove(ad);
                    else
                        i++;
                }

                AllArchive = wia.ArchiveNumbers.Contains(0); //Main archive
            }
            #endregion



            // Create main progress bar, make it more smooth
            MainSummary.ResetProgress((uint)almanac.list.Count);

            // One operation per archive plus the final one; unlike the file variant there is no
            // compression step.
            maxoperations = almanac.list.Count + 1;

            MainSummary.Caption = s1 + "\n" +
                                  Resources.Translation.Operation + " " + (curoperation + 1) + "/" + maxoperations;
            wia.Worker.ReportProgress(0, MainSummary);


            int cAr = 0;
            #region Zápis do souborů

            for (int curArchive = 0; curArchive < almanac.list.Count; curArchive++)
            {
                cAr = (int)almanac.list[curArchive].ArchiveType;

                {
                    MainSummary.Caption = s1 + "\n" +
                                          Resources.Translation.Operation + " " + (curoperation + 1) + "/" + maxoperations + " - " + almanac.list[curArchive].ArchiveName;
                    wia.Worker.ReportProgress(0, MainSummary);

                    // The empty file name and EFileType.BIN are passed because nothing is written
                    // to a file.
                    DownloadAndSaveSmpArchive(
                        wia.deviceUrl,
                        wia.Worker,
                        envisBusiness,
                        wia.DeviceAddress,
                        wia.Channel,
                        cAr,
                        Zpusob,
                        wia.time1,
                        wia.time2,
                        false,
                        "",
                        EFileType.BIN,
                        wia.userArc,
                        0,
                        0,
                        (cAr == 0) ? wia.RecInMsgMainArchive : wia.RecInMsgOtherArchive,
                        (cAr == 0) ? wia.RecRepeatMainArchive : wia.RecRepeatOtherArchive,
                        wia.AutoRecInMsg,
                        false,
                        di,
                        MainSummary);
                    curoperation++;

                    MainSummary.Caption = s1 + "\n" +
                                          Resources.Translation.Operation + " " + (curoperation + 1) + "/" + maxoperations + " - " + almanac.list[curArchive].ArchiveName;
                    // The same 8000/10000 main-archive weighting as in the file variant.
                    if (AllArchive)
                    {
                        if (cAr == 0)
                        {
                            MainSummary.OperationCount = 10000;
                            MainSummary.OperationsCompleted = 8000;
                        }
                        else
                        {
                            MainSummary.OperationsCompleted += 2000 / (almanac.list.Count - 1);
                        }
                    }
                    else
                    {
                        MainSummary.OperationsCompleted++;
                    }
                    wia.Worker.ReportProgress(0, MainSummary);
                }
                if (wia.Worker.CancellationPending)
                    break;
            }
            // A cancellation returns without waiting for the asynchronous database writer.
            if (wia.Worker.CancellationPending) { return; }
            #endregion

            #region WaitForEndOfDBThread
            // wait for DB Thread to exit
            if (null != di.AsyncStoreToDB)
            {
                // Here the wait happens whenever an asynchronous writer exists, with no WaitForDB
                // check; it polls every 200 ms until KonecAsynchronous is set.
                if (!di.AsyncStoreToDB.KonecAsynchronous)
                {
                    di.AsyncStoreToDB.CloseWhenAllIsDone = true;
                    while (!di.AsyncStoreToDB.KonecAsynchronous)
                    {
                        System.Threading.Thread.Sleep(200);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Zips the top-level files of dir into zipFile, which is created or overwritten; entries
        /// carry only the file name, so subfolders are ignored.
        /// </summary>
        private void CompressDir(string dir, string zipFile)
        {
            using (ZipOutputStream Zipstream = new ZipOutputStream(System.IO.File.Create(zipFile)))
            {
                Zipstream.Password = null;
                // Compression level 3 on the 0 to 9 scale of the zip library.
                Zipstream.SetLevel(3);

                byte[] buffer = new byte[4096];
                var filename = Directory.GetFiles(dir);
                foreach (var file in filename)
                {
                    ZipEntry entry = new ZipEntry(Path.GetFileName(file));
                    Zipstream.PutNextEntry(entry);
                    int count;
                    using (var fstream = System.IO.File.OpenRead(file))
                    {
                        while (true)
                        {
                            // Copies in 4096-byte chunks and stops after the first read shorter
                            // than the buffer, which includes the zero-byte read at end of file.
                            count = fstream.Read(buffer, 0, 4096);
                            Zipstream.Write(buffer, 0, count);
                            if (count != 4096)
                            {
                                break;
                            }
                        }
                    }
                }
                // Finish writes the zip central directory before the stream is closed.
                Zipstream.Finish();
                Zipstream.Close();
            }
        }
        #endregion

        /// <summary>
        /// Builds a channel from the URL and delegates to the overload that takes the channel.
        /// </summary>
        public CAdvancedArchiveInformation GetAdvancedArchiveInformation(DeviceUrl deviceUrl, int Archive, EncryptionManager encryptM)
        {
            AbstractChannel cm = CommunicationChannelFactory.GetAbstractChannel(deviceUrl);
            byte DeviceAddress = deviceUrl.deviceAddress;
            return GetAdvancedArchiveInformation(cm, DeviceAddress, Archive, encryptM);
        }
        /// <summary>
        /// Uses ArchiveFinder over the channel to read record times; returns null when the finder
        /// information cannot be read.
        /// </summary>
        private CAdvancedArchiveInformation GetAdvancedArchiveInformation(AbstractChannel cm, byte DeviceAddress, int Archive, EncryptionManager encryptM)
        {
            CAdvancedArchiveInformation AAI = new CAdvancedArchiveInformation();


            CArchiveFinderInformation AFI = GetArchiveFinderInformation(null, DeviceAddress, cm, Archive);
            if (AFI == null) return null;


            // The finder converts record numbers to linear addresses and reads the time stored at
            // each address.
            ArchiveFinder AF = new ArchiveFinder(AFI.RecordInterval, AFI.MaxRec, AFI.CurRec, DeviceAddress, cm, Archive, encryptM);

            // UNCYKLICKY
            if (!AFI.isCycling)
            {
                // A non-cyclic archive starts at record 0, so the first and start records are the
                // same, and the last record is the current one.
                AAI.isCycling = false;

                AAI.Rec_0 = 0;
                AAI.TimeOfRec_0 = AF.GetTimeOfRec(AF.TransformRecToLinear(0));

                AAI.Rec_Start = 0;
                AAI.TimeOfRec_Start = AAI.TimeOfRec_0;

                AAI.Rec_MAX = AFI.MMaxRec - 1;

                AAI.Rec_Last = AFI.CurRec;
                AAI.TimeOfRec_Last = AF.GetTimeOfRec(AF.TransformRecToLinear(AAI.Rec_Last));

                return AAI;
            }
            // CYKLICKY
            else
            {
                // A cyclic archive wraps around, so its maximum index is MaxRec-2 and the last
                // record's time is read at CurRec-2.
                AAI.isCycling = true;

                // Rec 0
                AAI.TimeOfRec_0 = AF.GetTimeOfRec(AF.TransformRecToLinear(0));

                // Rec MAX
                AAI.TimeOfRec_MAX = AF.GetTimeOfRec(AF.TransformRecToLinear(AFI.MaxRec - 2));

                // Rec 0
                AAI.Rec_0 = 0;

                // Rec MAX
                AAI.Rec_MAX = AFI.MaxRec - 2;

                // Rec Last
                AAI.TimeOfRec_Last = AF.GetTimeOfRec(AF.TransformRecToLinear(AFI.CurRec - 2));
                // The last record index is MaxRec plus CurRec.
                AAI.Rec_Last = AFI.MaxRec + AFI.CurRec;

                // First rec A Time
                AF.FindFirstRec(new DateTime(2001, 1, 1), 0, AAI.TimeOfRec_Last.AddSeconds(-5));
                AAI.Rec_Start = AF.CurRec;
                AAI.TimeOfRec_Start = AF.CurRecTime;
                // A year of 1 means the search returned an unset time, so 2001-01-01 is used
                // instead.
                if (AAI.TimeOfRec_Start.Year == 1) AAI.TimeOfRec_Start = new DateTime(2001, 1, 1);

                return AAI;
            }
        }

        /// <summary>
        /// Asks the device for the record at a given time, up to three attempts; null means every
        /// attempt failed.
        /// </summary>
        private QUADETOR.Structures.SMP.SmpGetRecByTime GetRecByTime(DateTime time, int archive, DeviceManager devM)
        {
            // DateTime.MinValue is replaced by 2000-01-01 before the request is built.
            if (time == DateTime.MinValue) { time = new DateTime(2000, 1, 1); }

            QUADETOR.Structures.SMP.SmpGetRecByTime ret = null;
            for (int i = 0; i < 3; i++)
            {
                ret = devM.GetData<QUADETOR.Structures.SMP.SmpGetRecByTime>(new QUADETOR.Structures.SMP.SmpGetRecByTime(archive, time));
                if (ret != null) return ret;
            }
            return null;
        }

        /// <summary>
        /// Does the same as GetAdvancedArchiveInformation but uses the device's own time lookup
        /// through DeviceManager instead of ArchiveFinder, and stores the finder information in
        /// Info.
        /// </summary>
        public CAdvancedArchiveInformation GetAdvancedArchiveInformationUNI(DeviceManager DevM, int Archive)
        {
            AbstractChannel cm = DevM.cm;
            byte DeviceAddress = DevM.deviceUrl.deviceAddress;

            CAdvancedArchiveInformation AAI = new CAdvancedArchiveInformation();

            CArchiveFinderInformation AFI = DevM.GetArchiveFinderInformation(Archive);
            if (AFI == null) return null;

            // A packet size below 1500 limits records per reply to what fits after 50 bytes: 1000
            // bytes with 64-byte records give 14, never less than 1, with one repeat.
            if (DevM.deviceUrl.PackedSize != 0 && DevM.deviceUrl.PackedSize < 1500)
            {
                AFI.ArchiveCount = (DevM.deviceUrl.PackedSize - 50) / AFI.ArchiveLength;
                if (AFI.ArchiveCount == 0) AFI.ArchiveCount = 1;
                AFI.RecRepeat = 1;
            }
            // TCP connections always use a single repeat.
            if (DevM.deviceUrl.isTCP)
            {
                AFI.RecRepeat = 1;
            }
            AAI.Info = AFI;

            // UNCYKLICKY
            if (!AFI.isCycling)
            {
                AAI.isCycling = false;

                AAI.Rec_0 = 0;

                // The first record's time is the device's answer to the earliest-time query; any
                // failed lookup makes the whole method return null.
                QUADETOR.Structures.SMP.SmpGetRecByTime tm = GetRecByTime(DateTime.MinValue, Archive, DevM);
                if (tm == null) { log.Error("GetAdvancedArchiveInformationUNI - GetRecByTime(...) = null"); return null; }

                AAI.TimeOfRec_0 = tm.time;

                AAI.Rec_Start = 0;
                AAI.TimeOfRec_Start = AAI.TimeOfRec_0;

                AAI.Rec_MAX = AFI.MMaxRec - 1;

                AAI.Rec_Last = AFI.CurRec;

                // The last record's time comes from the latest-time query.
                tm = GetRecByTime(DateTime.MaxValue, Archive, DevM);
                if (tm == null) { log.Error("GetAdvancedArchiveInformationUNI - GetRecByTime(...) = null"); return null; }

                AAI.TimeOfRec_Last = tm.time;
                return AAI;
            }
            // CYKLICKY
            else
            {
                // For a cyclic archive the record 0 and maximum times are left as
                // DateTime.MinValue and DateTime.MaxValue.
                AAI.isCycling = true;

                // Rec 0
                AAI.TimeOfRec_0 = DateTime.MinValue;

                // Rec MAX
                AAI.TimeOfRec_MAX = DateTime.MaxValue;

                // Rec 0
                AAI.Rec_0 = 0;

                // Rec MAX
                AAI.Rec_MAX = AFI.MaxRec - 2;

                // Rec Last
                QUADETOR.Structures.SMP.SmpGetRecByTime tm = GetRecByTime(DateTime.MaxValue, Archive, DevM);
                if (tm == null) { log.Error("GetAdvancedArchiveInformationUNI - GetRecByTime(...) = null"); return null; }

                AAI.TimeOfRec_Last = tm.time;
                // The last index is MaxRec plus CurRec, the same formula as the ArchiveFinder
                // variant.
                AAI.Rec_Last = AFI.MaxRec + AFI.CurRec;

                // First rec A Time
                tm = GetRecByTime(DateTime.MinValue, Archive, DevM);
                if (tm == null)
                { log.Error("GetAdvancedArchiveInformationUNI - GetRecByTime(...) = null"); return null; }

                // The start record and its time come from the device's answer to the earliest-time
                // query.
                AAI.Rec_Start = tm.cur;
                AAI.TimeOfRec_Start = tm.time;


                // A year of 1 means the device returned an unset time, so 2001-01-01 is used
                // instead.
                if (AAI.TimeOfRec_Start.Year == 1) AAI.TimeOfRec_Start = new DateTime(2001, 1, 1);
                return AAI;
            }
        }
    }
}
