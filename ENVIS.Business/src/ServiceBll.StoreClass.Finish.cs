/*
 * Finishes an archive download by writing each sorted record list into a store chosen by
 * destination (database, a temporary file, or nothing for callback delivery), then optionally
 * exporting files and turning failures into download results. Finish drives the flow: it picks the
 * store, saves status and min/max records, sorts every StoreList, hands min/max-average and
 * histogram lists to dedicated savers, and otherwise reads each record from the list stream by
 * index and appends it through a UniAppender. Good, already-stored and bad rows are tallied in
 * AllArchivesItem and two side items, and ReportProgress turns those counters into progress text.
 * On failure the exception chain is classified, and TestDBERR checks whether the catalog exists.
 * The finally block closes leftover lists and the store, rolling back when an appender was left
 * open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Data.SqlClient;
using QUADETOR.Lib;
using DevExpress.Xpo;
using QUADETOR.Structures;
using System.Diagnostics;                                                  
using ENVIS.Model;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Lib.DT;
using Resources;

namespace ENVIS.Business
{
  public partial class ServiceBll
  {

    public partial class UniversalArchiveDownloader
    {

      public partial class StoreClass
      {
        /// <summary>
        /// Builds output only when debug logging is on. With period 0 it logs just the first and
        /// last time and the count. Otherwise it splits the records into runs whose neighbouring
        /// times are at most 1.5 periods apart, and prints each run's start, end and count.
        /// </summary>
        private void LogDownloaded(ServiceBll.UniversalArchiveDownloader.StoreList sl,UniversalConfigs.ArchiveProcessor AP) {
          if (log.IsDebugEnabled) {
            try {
              uint period = AP.period;
              List<SortedRec> lRec = sl.Records;
              int cnt = lRec.Count;
              if (period == 0)
                switch (cnt) {
                  case 0: log.Debug(string.Format("Downloaded data times({0},Period:{1}ms): {2}", sl.Archive, period, cnt)); break;
                  case 1: log.Debug(string.Format("Downloaded data times({0},Period:{1}ms): {2:dd.MM.yyyy HH':'mm':'ss.ff} : {3}", sl.Archive, period, lRec[0].Time, cnt)); break;
                  default: log.Debug(string.Format("Downloaded data times({0},Period:{1}ms): {2:dd.MM.yyyy HH':'mm':'ss.ff} - {3:dd.MM.yyyy HH':'mm':'ss.ff} : {4}", sl.Archive, period, lRec[0].Time, lRec[cnt - 1].Time, cnt)); break;
                }
              else {
                // A gap above one and a half periods starts a new run, so period 1000 gives a
                // limit of 1500 ms.
                float maxDiffMs = period * 1.5F;
                StringBuilder sb = new StringBuilder(string.Format("Downloaded data times({0},Period:{1}ms):", sl.Archive, period));
                DateTime CdT, pDT = DateTime.MinValue;
                int periodicCounter = 0;
                foreach (SortedRec sr in lRec) {
                  CdT = sr.Time;
                  periodicCounter++;
                  // Trace with period 1000 and times 0,1,2,5,6 s: the first record starts a run
                  // and resets the counter to 0. The counter reaches 3 at 5 s, where the 3 s gap
                  // closes the run as "0 - 2 : 3" and resets it again. The 6 s record leaves it at
                  // 1.
                  if ((CdT - pDT).TotalMilliseconds > maxDiffMs) {
                    if (pDT == DateTime.MinValue)
                      sb.Append("\r\n" + CdT.ToString("dd.MM.yyyy HH':'mm':'ss.ff"));
                    else
                      sb.Append(" - " + pDT.ToString("dd.MM.yyyy HH':'mm':'ss.ff") + " : " + periodicCounter + "\r\n" + CdT.ToString("dd.MM.yyyy HH':'mm':'ss.ff"));
                    periodicCounter = 0;
                  }
                  pDT = CdT;
                }
                // The closing run adds one because its first record was counted before the reset.
                // In the trace, 1+1 prints "5 - 6 : 2".
                sb.Append(" - " + pDT.ToString("dd.MM.yyyy HH':'mm':'ss.ff") + " : " + (periodicCounter + 1));
                log.Debug(sb.ToString());
              }
            }
            catch (Exception ex) {
              // Logging errors are recorded and swallowed, so a formatting problem cannot stop
              // Finish.
              Zapamatuj.LogException(ex);
            }
          }
        }
        /// <summary>
        /// Two null arrays compare equal and a single null does not. Arrays of different lengths
        /// differ. Only indexes from start upward are compared, so earlier bytes are ignored, and a
        /// start at or past the length returns true.
        /// </summary>
        public static bool CompByteArray(byte[] A, byte[] B, int start) {
          if (A == null) return B == null;
          if (B == null) return false;
          int length = A.Length;
          if (length != B.Length) return false;
          for (int i = start; i < length; ++i) if (A[i] != B[i]) return false;
          return true;
        }
        /// <summary>
        /// Writes one min/max record of archive type 19, stamped with the device config read time,
        /// inside its own transaction. Returns false when there is no read time or min archive, or
        /// when an exception occurs. When an identical record already exists it sets alredyAtDB,
        /// rolls back and returns true.
        /// </summary>
        private bool SaveMinMax(UniDataStore ds, out bool alredyAtDB) {
          alredyAtDB = false;
          if (devM.CfgReadDeviceTime == DateTime.MinValue || devM.uniMinArch == null) return false;
          Session session = downloadManager.session;
          try {
            ds.BeginTransactionG(session);
            byte AT = 19;
            UniversalConfigs confcfg = devM.uni;
            int cfgIDG = confcfg.GetConfIC("General");
            // The AV_ClearT values are read as seconds and multiplied by 1000, so 60 becomes 60000
            // ms. A missing value defaults to 0.
            DateTime reset_U = QUADETOR.Types.QUADETORTime.milisecondsToTime((ulong)(confcfg.GetValue<int>(cfgIDG, "AV_ClearT", 0)) * 1000);
            DateTime reset_P = QUADETOR.Types.QUADETORTime.milisecondsToTime((ulong)(confcfg.GetValue<int>(cfgIDG, "AV_ClearT2", 0)) * 1000);
            UniTypeDescription utd = new UniTypeDescription();
            QUADETOR.Structures.ByteArray ba = utd.AddDataMinMax(devM.CfgReadDeviceTime, reset_U, reset_P, devM.uniMinArch, devM.uniMaxArch, devM.uniMinArchTime, devM.uniMaxArchTime);
            ArchDescriptionDB adb = new ArchDescriptionDB(AT, mName.identifyDB);
            // Looks up an existing type-19 row at the same read time, so a repeated download can
            // be detected.
            UniArchiveBase aux = ds.FindRow(mName, adb, true,devM.CfgReadDeviceTime, session) as UniArchiveBase;
            if (aux != null) {
              Type auxType = aux.GetType();
              PropertyDescEx pdR = PropertyDescEx.GetByName2("Reset Times_Reset U_C", auxType);
              PropertyDescEx pdPR = PropertyDescEx.GetByName2("Reset Times_Reset P_C", auxType);
              // Stored reset times are converted to UTC before being compared with the config
              // values.
              DateTime Rset = ((DateTime)pdR.GetValue(aux)).ToUniversalTime();
              DateTime pReset = ((DateTime)pdPR.GetValue(aux)).ToUniversalTime();
              if (reset_U == Rset && reset_P == pReset) {
                // Only bytes from offset 8 onward are compared, so differences in the first eight
                // bytes do not count as a change.
                bool l = CompByteArray(ba.bytes, aux.toByteArray().bytes, 8);
                if (l) {
                  alredyAtDB = true;
                  ds.RollBackTransactionG(session);
                  return true;
                }
                else ds.RemoveByDate(mName, AT, new DateRange(aux.Time, aux.Time));
              }
            }
            utd.CheckProps();
            UniArchiveDefinition uad = ds.SaveArchiveDef(new UniArchiveDefinition(utd, session));
            uad.CreateType();
            // reloadDB is set on the appender before the single row is added, and the appender is
            // finished before the commit.
            UniAppender uap = new UniAppender(mName, uad, AT, 0, ds, session);
            uap.reloadDB = true;
            bool ret = uap.AddRow(ba, out alredyAtDB);
            uap.Finish(true);
            ds.CommitTransactionG(session);
            return ret;
          }
          catch (Exception x) {
            log.Error("Error in SaveMinMax", x);
            // A rollback failure is only logged, so the method still returns false.
            try { ds.RollBackTransactionG(session); }
            catch (Exception e) { log.Error("Error in SaveMinMax/RollBackTransactionG", e); }
            return false;
          }
        }
        /// <summary>
        /// Saves the device status config, with the constants block inserted as an extra u8-array
        /// entry. Returns true even when there is no status config (nothing is saved), and false
        /// after a logged exception.
        /// </summary>
        private bool SaveStatus(UniDataStore ds) {
          try {
            if (devM.uniS != null) {
              // Constants are loaded once and cached on devM. A load failure leaves them null,
              // which skips the insertion below.
              if (devM.Const == null) try { devM.Const = devM.GetUniversalConstants() as UniversalConstants; } catch { devM.Const = null; }
              UniversalConfigs a = new UniversalConfigs(devM.uniS);
              if (devM.Const != null) {
                UniversalConfigs.InfoData idConst = new QUADETOR.Structures.UniversalConfigs.InfoData();
                idConst.ic = 2;
                idConst.name = "Const";
                idConst.pb = devM.Const.len;
                idConst.typ = UniversalConfigs.Etyp.ET_u8Array;
                idConst.val = devM.Const.toByteArray().bytes;
                for (int i = 0; i < a.lInfoData.Count; ++i)
                  if (a.lInfoData[i].ic == 2) {
                    a.lInfoData.Insert(i, idConst);
                    break;
                  }
              }
              // Every entry is marked with Store = 1 before the description and data are
              // serialised.
              foreach (UniversalConfigs.InfoData id in a.lInfoData) id.Store = 1;
              ByteArray Desc = a.GetConfigDescriptionBA();
              ByteArray Data = a.GetConfigDataBA();
              // Status is stored with DateTime.MinValue as its time.
              ds.SaveStatus(new UniStatus(mName, DateTime.MinValue, Desc.bytes, Data.bytes, downloadManager.session));
            }
            return true;
          }
          catch (Exception x) {
            log.Error("Error in SaveStatus", x);
            return false;
          }
        }
        /// <summary>
        /// Returns false when a stop was requested before work started or when an exception occurs.
        /// It returns true after all lists are processed, even if a stop ended the loop early;
        /// AllArchivesItem.eStatus then tells Abort, Ok or Warning apart.
        /// </summary>
        public bool Finish() {
          UniDataStore ds = null;
          bool transOpened = false;
          try {
            CDownloadItem dpItem = null, epItem = null;
            if (downloadManager.downloadItem != null) {
              // Items numbered -11 and -12 collect the counts of rows already stored and of bad
              // rows. Detached items stand in when none exist, so the counting code never needs
              // null checks.
              dpItem = downloadManager.downloadItem.GetItemByArchNumber(-11);
              epItem = downloadManager.downloadItem.GetItemByArchNumber(-12);
            }
            if (dpItem == null) dpItem = new CDownloadItem();
            if (epItem == null) epItem = new CDownloadItem();
            dpItem.ArchiveCnt = 0;
            dpItem.sProgress = "0";
            epItem.ArchiveCnt = 0;
            epItem.sProgress = "0";
            UniversalConfigs.ArchiveProcessor AP;
            DateTime t1 = DateTime.Now;
            downloadManager.isXMLTreeSaved = true;
            if (AllArchivesItem == null) {
              AllArchivesItem = new CDownloadItem();
            }

            if (AllArchivesItem.Stop || downloadManager.Stop) {
              downloadManager.downloadItem.sStatus = "Stoped by user";
              downloadManager.downloadItem.eStatus = CDownloadItem.Estatus.Abort;
              downloadManager.Result = DownloadManager.EDownloadResul.StopedByUser; //abort download
              return false;
            }
            UniConfig ucfg = null;
            UniAppender uap = null;
            UniTypeDescription utd;
            bool alredyAtDB;
            // Database destination uses a DB store that saves records with their parents. Callback
            // leaves ds null. Every other destination writes a randomly named .cea file in the
            // target file's directory, which is deleted after export.
            if (downloadManager.DestStahovani == EDestinationStahovani.DataBase) {
              ds = new UniDataStoreDB(downloadManager.session) { saveRecordD = ((EnvisBusiness)devM.envisBusiness).AddRecordAndParents };
            }
            else if (downloadManager.DestStahovani != EDestinationStahovani.CallBack) {
              string fp = Path.GetDirectoryName(Path.GetFullPath(downloadManager.FileName));
              if (!Directory.Exists(fp)) Directory.CreateDirectory(fp);
              ds = new UniDataStoreFile(fp + "\\" + Path.GetRandomFileName() + ".cea");
              try {
                // The device URL is attached to the measurement before it is written into the file
                // store. A failure is only logged.
                if (mName.identifyDB.deviceUrl.Count == 0) mName.identifyDB.deviceUrl.Add(new SmpDeviceUrl(mName.identifyDB.Session, devM.deviceUrl.UrlString, mName.identifyDB));
              }
              catch (Exception ex) {
                log.Error("Can't add deviceUrl", ex);
              }
              // mName is replaced by the instance the store returns, and later saves use that
              // instance.
              mName = ds.SaveRecord(mName);
            }
            // Return values of SaveStatus and SaveMinMax are ignored; both log their own errors.
            if (downloadManager.SaveStatus) {
              SaveStatus(ds);
            }
            if (downloadManager.SaveMinMax) {
              SaveMinMax(ds,out alredyAtDB);
            }
            QUADETOR.Structures.ByteArray Desc = null, Data = null;
            // Config description and data are captured once and saved with the first list that
            // reaches the appender path.
            if (devM.uni != null) {
              Desc = devM.uni.GetConfigDescriptionBA();
              Data = devM.uni.GetConfigDataBAfix();
            }
            List<SmpArchiveTypes> lArch = new List<SmpArchiveTypes>();
            AllArchivesItem.ArchiveCnt = 0;
            // Totals are summed over all lists before processing, so progress has a fixed
            // denominator. lArch records the types of non-empty lists for the export.
            for (int i = 0; i < list.Count; ++i) {
              if (list[i].Records!=null) {
                AllArchivesItem.ArchiveCnt += list[i].Records.Count;
                if (list[i].Records.Count > 0) lArch.Add(QUADETOR.Types.ArchiveDescription.ToSmpArchiveTypes(list[i].Processor.AT));
              }
            }
            bool TimeStpList = false;
            bool debugFinishChain = true;
            for (int i = 0; i < list.Count; ++i) {
              StoreList myList = list[i];
              // Sorts by time, then by original index, so records with equal times keep stream
              // order. The index is also the record's slot in the stream, as read at Len × index.
              myList.Records.Sort(delegate(SortedRec a, SortedRec b) { return a.Time == b.Time ? a.index.CompareTo(b.index) : a.Time.CompareTo(b.Time); });
              AP = list[i].Processor;
              uint period = AP.period;
              LogDownloaded(myList,AP);
              utd = AP.UniDB as UniTypeDescription;
              UniGo preAv = null;
              EmiArchiveBuilder preEmi = null;
              int remBytes = utd.RemBytes;
              // Averages are rebuilt through UniGo, which supplies its own type description.
              // Period is forced to 200 and no leading bytes are skipped.
              if (AP.AT == EArchiveType.Averages) {
                preAv = new UniGo(devM.uni, utd);
                utd = preAv.utd;
                period = 200;
                remBytes = 0;
                if (preAv.isTimeNs) {
                  if (AP.ArchiveVersion == 4) {
                    for (int RecI = 0; RecI < myList.Records.Count; RecI++) {
                      var arr = new byte[8];
                      // For version 4 the time sits at Len × index + 8 + EccPB + 8 as a big-endian
                      // 32-bit seconds value followed by 32-bit nanoseconds. Bytes 00 00 00 05 00
                      // 00 00 07 give sec 5 and nsec 7, combined as 5 << 32 | 7.
                      myList.stream.Position = (AP.Len * myList.Records[RecI].index) + (8 + AP.EccPB + 8);
                      myList.stream.Read(arr, 0, 8);
                      var sec = (UInt32)(arr[0] << 24 | arr[1] << 16 | arr[2] << 8 | arr[3]);
                      var nsec = (UInt32)(arr[4] << 24 | arr[5] << 16 | arr[6] << 8 | arr[7]);
                      myList.Records[RecI] = myList.Records[RecI].SetTimeNs(((ulong)sec) << 32 | nsec);
                    }
                    // Re-sorts by the new nanosecond time, again falling back to stream index.
                    myList.Records.Sort((recA, recB) => recA.TimeNs != recB.TimeNs ? recA.TimeNs.CompareTo(recB.TimeNs) : recA.index.CompareTo(recB.index));
                  }
                }
              }
              uap = null;
              if (downloadManager.DestStahovani != EDestinationStahovani.CallBack) {
                // Min/max averages and histograms are saved by their own savers, which skip the
                // appender below. TimeStpList adds the Aggregated and HistogramM types to the
                // export list.
                if (AP.AT == EArchiveType.MinMaxAverages) {
                  TimeStpList = true;
                  new MeasurementBatch(downloadManager, AP, utd, ds).SaveAll(myList, ref t1, this, dpItem, epItem);
                  continue;
                }
                if (AP.AT == EArchiveType.HistogramM) {
                  TimeStpList = true;
                  new H2mArchiveSaver(downloadManager, AP, utd, ds, mName).SaveAll(myList, ref t1, this, dpItem, epItem);
                  continue;
                }
                if (AP.AT == EArchiveType.DefValues || AP.AT == EArchiveType.UserDefined || AP.AT == EArchiveType.FEMTO) {
                  // For these types an EMI builder may strip a byte range from each record before
                  // appending. It then saves its own data after the loop.
                  if (EmiArchiveBuilder.WriteEMI(AP)) {
                    TimeStpList = true;
                    preEmi = new EmiArchiveBuilder(downloadManager, AP, utd, ds, mName);
                  }
                }
                utd.CheckProps();
                UniArchiveDefinition uad = ds.SaveArchiveDef(new UniArchiveDefinition(utd, downloadManager.session));
                uad.tbd.CheckProps();
                uad.CreateType();
                // Desc is nulled after saving, so the config is stored once per Finish. ucfg is
                // kept for the EMI builder.
                if (Desc != null) {
                  ucfg = ds.SaveConf(new UniConfig(mName, AP.cfgTime, Desc.bytes, Data.bytes, downloadManager.session));
                  Desc = null; // save cfg only once
                }
                // Marks that an appender may hold uncommitted work. If an exception escapes before
                // this is cleared, finally rolls the transaction back.
                transOpened = true;
                // The last flag is true when the list's total size exceeds 9,900,000 bytes. For
                // example, Len 1000 with 10,000 records gives 10,000,000.
                uap = new UniAppender(mName, uad, (byte)AP.AT, period, ds,downloadManager.session,remBytes, utd.Len*myList.Records.Count>9900000);
              }
              Stream strList = myList.stream;
              int ArchLength = myList.Processor.Len;
              ByteArray B = new ByteArray(ArchLength);
              ByteArray dA = null;
              int dArchiveCnt = 0;
              // User-defined and FEMTO records are only counted here. Any saving of them happens
              // through preEmi after the loop.
              if (AP.AT == EArchiveType.UserDefined || AP.AT == EArchiveType.FEMTO) {
                AllArchivesItem.ArchiveDownloaded += myList.Records.Count;
                ReportProgress(ref t1);
              }
              else {
                using (LogEx le = new LogEx("Finish()", true)) {
                  for (int ii = 0; ii < myList.Records.Count; ii++) {
                    try {
                      // One buffer B is reused for every record, so when dA = B the appended row
                      // shares that buffer.
                      strList.Position = ArchLength * myList.Records[ii].index;
                      strList.Read(B.bytes, 0, ArchLength);
                      if (preAv == null) {
                        if (preEmi == null) {
                          dA = B;
                        }
                        else if (preEmi.StartPos < 0) dA = B;
                        else {
                          // dA is allocated once per list, shorter by RemoveLen, and receives the
                          // bytes before StartPos and from StopPos on. With Len 100, Start 20 and
                          // Stop 30, bytes 0–19 and 30–99 land at 0–19 and 20–89.
                          if (dA == null) dA = new ByteArray(ArchLength - preEmi.RemoveLen);
                          System.Array.Copy(B.bytes, 0, dA.bytes, 0, preEmi.StartPos);
                          System.Array.Copy(B.bytes, preEmi.StopPos, dA.bytes, preEmi.StartPos, ArchLength - preEmi.StopPos);
                          dA.counter = 0;
                        }
                        // A raw record is one pending archive, credited to good or bad once AddRow
                        // reports.
                        dArchiveCnt = 1;
                      }
                      else if ((preAv.isFixed || preAv.isTimeNs)) {
                        // Fixed or nanosecond averages write through UniGo's own link to the
                        // appender and keep separate counters. Those counters are folded into
                        // progress once, at the last record, and nothing is appended here.
                        preAv.fd.uap = uap;
                        preAv.Add(B, AP.ArchiveVersion, AP.EccPB, myList.Records[ii].OK, ii == myList.Records.Count - 1);
                        dA = null;
                        if (ii == myList.Records.Count - 1) {
                          AllArchivesItem.ArchiveDownloaded += preAv.fd.ArchiveDownloaded;
                          dpItem.ArchiveCnt += preAv.fd.ArchiveCnt;
                          AllArchivesItem.BadDownload += preAv.fd.BadDownload;
                          epItem.ArchiveCnt += preAv.fd.dArchiveCnt;
                        }
                      }
                      else {
                        // Other averages accumulate inside UniGo, which returns a finished row or
                        // null. dArchiveCnt counts the inputs folded into the pending row, so they
                        // are credited together.
                        dA = preAv.Add(B, AP.ArchiveVersion, AP.EccPB, myList.Records[ii].OK, ii == myList.Records.Count - 1);
                        dArchiveCnt++;
                      }
                      if (dA != null) {
                        if (uap != null) {
                          // A successful add counts as downloaded. A refusal because the row
                          // already exists still counts as downloaded and is tallied in dpItem.
                          // Any other refusal is bad and goes to epItem.
                          if (uap.AddRow(dA, out alredyAtDB)) {
                            AllArchivesItem.ArchiveDownloaded += dArchiveCnt;
                          }
                          else if (alredyAtDB) {
                            AllArchivesItem.ArchiveDownloaded += dArchiveCnt;
                            dpItem.ArchiveCnt += dArchiveCnt;
                          }
                          else {
                            AllArchivesItem.BadDownload += dArchiveCnt;
                            epItem.ArchiveCnt += dArchiveCnt;
                          }
                          dArchiveCnt = 0;
                        }
                        else {
                          if (downloadManager.DestStahovani == EDestinationStahovani.CallBack) {
                            // Callback delivery hands each row to the custom save event, built
                            // with remBytes as its offset argument.
                            downloadManager.OnCustomSaveEvent(new QUADETOR.Structures.ByteArray(dA.bytes, remBytes, dA.bytes.Length), AP);
                          }
                          else {
                            AllArchivesItem.ArchiveDownloaded += dArchiveCnt;
                            dArchiveCnt = 0;
                          }
                        }
                      }
                    }
                    catch (AddRowException) {
                      // AddRowException escapes to abort the whole Finish. Other per-record errors
                      // are logged in le and move the pending count to bad.
                      throw;
                    }
                    catch (Exception x) {
                      le.Add(x);
                      AllArchivesItem.BadDownload += dArchiveCnt;
                      epItem.ArchiveCnt += dArchiveCnt;
                      dArchiveCnt = 0;
                    }
                    // Progress is reported at most about once per second, plus once after each
                    // list.
                    if ((DateTime.Now - t1).TotalSeconds > 1) ReportProgress(ref t1);
                    if (AllArchivesItem.Stop) {
                      // Every stop check breaks. debugFinishChain only keeps the stop message from
                      // being logged twice.
                      if (debugFinishChain) {
                        log.Debug("d.Stop=true");
                        debugFinishChain = false;
                        break;
                      }
                      else break;
                    }
                  }
                  ReportProgress(ref t1);
                  // The appender is finished even when the loop was stopped, so rows already added
                  // are flushed.
                  if (uap != null) uap.Finish(true);
                  le.Finished();
                }
              }
              transOpened = false;
              if (preEmi != null) preEmi.SaveAll(myList, ucfg);
              myList.Close();
              // Download statistics attached to the processor are finalised with the store.
              if (AP.InfoD != null && AP.InfoD.DStats != null) (AP.InfoD.DStats as DownloadStats).Finish(AP.InfoD, downloadManager, ds);
              if (AllArchivesItem.Stop) {
                if (debugFinishChain) {
                  log.Debug("d.Stop=true");
                  debugFinishChain = false;
                  break;
                }
                else break;
              }
            }
            list.Clear();
            // Nulling the list keeps finally from closing the lists again.
            list = null;
            if (downloadManager.SaveAgg) {
              CalculateArchives(ds, mName, downloadManager.session);
            }
            if (ds != null) {
              // File export converts the temporary store into the requested format. CSV and Excel
              // filters replace the extension and choose compression, so out\data.cea with
              // ff_CSV_ZIP becomes out\data.csv with Compress true. Other filters keep FileName
              // unchanged.
              if (downloadManager.DestStahovani == EDestinationStahovani.Files) {
                BackgroundWorker backgroundWorker = new System.ComponentModel.BackgroundWorker();
                backgroundWorker.WorkerReportsProgress = true;
                SmpMeasNameDB[] smpAll = new SmpMeasNameDB[] { mName };
                if (TimeStpList) {
                  lArch.Add(SmpArchiveTypes.Aggregated);
                  lArch.Add(SmpArchiveTypes.HistogramM);
                }
                SmpArchiveTypes[] SAT = lArch.Distinct().ToArray();
                ExportConfig ec = new ExportConfig(true);
                ec.CreateEmptyFiles = true;
                ec.Plugin = downloadManager.ExportPlugin?.ToString();
                string fp = downloadManager.FileName;
                if (downloadManager.FilterIndex == QUADETOR.Types.EFileType.ff_CSV) {
                  fp = Path.GetDirectoryName(downloadManager.FileName) + "\\" + Path.GetFileNameWithoutExtension(downloadManager.FileName) + ".csv";
                  ec.Compress = false;
                }
                if (downloadManager.FilterIndex == QUADETOR.Types.EFileType.ff_CSV_ZIP) {
                  fp = Path.GetDirectoryName(downloadManager.FileName) + "\\" + Path.GetFileNameWithoutExtension(downloadManager.FileName) + ".csv";
                  ec.Compress = true;
                }
                if (downloadManager.FilterIndex == QUADETOR.Types.EFileType.ff_EXCEL) {
                  fp = Path.GetDirectoryName(downloadManager.FileName) + "\\" + Path.GetFileNameWithoutExtension(downloadManager.FileName) + ".xls";
                  ec.Compress = false;
                }
                if (downloadManager.FilterIndex == QUADETOR.Types.EFileType.ff_EXCEL_ZIP) {
                  fp = Path.GetDirectoryName(downloadManager.FileName) + "\\" + Path.GetFileNameWithoutExtension(downloadManager.FileName) + ".xls";
                  ec.Compress = true;
                }
                ec.FilePath = fp;
                string firstFile = null;
                // An empty type list becomes a one-element array holding the enum's default value.
                if (SAT == null || SAT.Length == 0) SAT = new SmpArchiveTypes[1];
                string ResultMSG;
                // The callback captures the first file written. FileName is then switched to it,
                // and the requested name is kept in FileNameRepeat.
                envisFacade.ExportData(backgroundWorker,ec, smpAll, smpAll, ds, SAT,
                  null,null,null,
                  ENVIS.Model.ReportInterval.AllData,0,0,0,false,false,0,0,false,
                  false,out ResultMSG,
                  (a)=>{ if (firstFile == null) firstFile = a; });
                log.Debug("ResultMSG=" + ResultMSG);
                downloadManager.FileNameRepeat = downloadManager.FileName;
                if (firstFile != null) downloadManager.FileName = firstFile;
                ds.Close();
                // The temporary store is closed first, then its zip file is deleted.
                File.Delete((ds as UniDataStoreFile).GetZipFile().Name);
              }
              else {
                ds.Finish();
              }
              // Clearing ds keeps finally from closing the store a second time.
              ds = null;
            }
            epItem.sProgress = epItem.ArchiveCnt.ToString();
            dpItem.sProgress = dpItem.ArchiveCnt.ToString();
            // Stop wins over counts. Without a stop, zero bad rows gives Ok and any bad row gives
            // Warning.
            if (AllArchivesItem.Stop) {
              AllArchivesItem.eStatus = CDownloadItem.Estatus.Abort;
            }
            else if (AllArchivesItem.BadDownload == 0) {
              AllArchivesItem.eStatus = CDownloadItem.Estatus.Ok;
            }
            else {
              AllArchivesItem.eStatus = CDownloadItem.Estatus.estatus_Warning;
            }
            return true;
          }
          catch (Exception x) {

            log.Error(x);
            // The total is forced to at least 1 before the Error status is set.
            if (AllArchivesItem.ArchiveCnt == 0) AllArchivesItem.ArchiveCnt = 1;
            AllArchivesItem.eStatus = CDownloadItem.Estatus.Error;
            downloadManager.Result = DownloadManager.EDownloadResul.DownloadFinishedWithErrors;
            if (downloadManager.downloadItem != null) {
              downloadManager.downloadItem.sStatus = GlobalTR.Error;
              downloadManager.downloadItem.eStatus = CDownloadItem.Estatus.Error;
            }

            Boolean findSqlEx = false;
            // Walks the exception and its inner exceptions. Windows codes 112 and 39 map to
            // DBFullDisk and SQL errors 1101–1105 to DBFull, each returning at once. Any other
            // SqlException is remembered.
            do {
              System.ComponentModel.Win32Exception w32Ex = x as System.ComponentModel.Win32Exception;
              if (w32Ex != null) {
                if (w32Ex.NativeErrorCode == 112 || w32Ex.NativeErrorCode == 39) {
                    downloadManager.Result = DownloadManager.EDownloadResul.DBFullDisk;
                  if (downloadManager.downloadItem != null) {
                    downloadManager.downloadItem.sStatus = GlobalTR.DBDiskIsFull;
                  }
                  return false;
                }
              }
              if (x is SqlException ex) {
                if (ex.Number >= 1101 && ex.Number <= 1105) {
                  downloadManager.Result = DownloadManager.EDownloadResul.DBFull;
                  if (downloadManager.downloadItem != null) {
                    downloadManager.downloadItem.sStatus = GlobalTR.DBIsFull;
                  }
                  return false;
                }
                findSqlEx = true;
              }
              x = x.InnerException;
            } while (x != null);
            // Other SQL errors trigger a check of whether the database exists, which may refine
            // the result.
            if (findSqlEx) TestDBERR();
            return false;
          }
          finally {
            try {
              if (list != null) {
                foreach (StoreList stLi in list) stLi.Close();
              }
              if (ds != null) {
                // Rolls back only while an appender transaction is marked open. Cleanup errors are
                // only logged.
                if (transOpened) ds.RollBackTransaction(downloadManager.session);
                ds.Close();
              }
            }
            catch (Exception ex) {
              log.Error(ex);
            }
          }
        }
        /// <summary>
        /// Writes "downloaded / total", plus " Bad: n" when there are bad rows, and an integer
        /// percentage that is 100 when the total is 0. For 37 of 150 this gives 3700 / 150 = 24. It
        /// then resets the timer and notifies the background worker.
        /// </summary>
        private void ReportProgress(ref DateTime dt) {
          AllArchivesItem.sProgress = AllArchivesItem.ArchiveDownloaded.ToString() + " / " + AllArchivesItem.ArchiveCnt.ToString();
          if (AllArchivesItem.BadDownload != 0) AllArchivesItem.sProgress = AllArchivesItem.sProgress + " Bad: " + AllArchivesItem.BadDownload.ToString();
          AllArchivesItem.vProgress = AllArchivesItem.ArchiveCnt == 0 ? 100 : (AllArchivesItem.ArchiveDownloaded * 100) / AllArchivesItem.ArchiveCnt;
          if (DownloadItems != null) DownloadItems.vProgress = DownloadItems.GetvProgressOfList();
          dt = DateTime.Now;
          if (downloadManager.bw != null) downloadManager.bw.ReportProgress(0, downloadManager);
        }
        /// <summary>
        /// Returns the largest len among properties whose return type is float[], or 0 when there
        /// are none. defLen is returned only after an exception.
        /// </summary>
        private int GetMaxLen(UniTypeDescription utd, int defLen) {
          try {
            int LenF = 0;
            foreach (PropDesc aPD in utd.Props) {
              UniPropDesc pd = aPD as UniPropDesc;
              if (pd != null) if (pd.len > LenF && pd.retType == typeof(float[])) LenF = pd.len;
            }
            return LenF;
          }
          catch (Exception x) {
            log.Error("Error in GetMaxLen", x);
            return defLen;
          }
        }
        /// <summary>
        /// Sets the result to DbError, then takes the catalog name between "Initial Catalog=" (16
        /// characters) and the next ';'. It removes that part, including the ';', from the
        /// connection string, connects at server level and queries master.sys.databases. For
        /// "…;Initial Catalog=Envis;…" it looks up "Envis", and an empty answer gives DBNoExist.
        /// Errors are only logged, and the connection is always closed.
        /// </summary>
        public void TestDBERR() {
          SqlConnection conn = null;
          try {
            downloadManager.Result = DownloadManager.EDownloadResul.DbError;
            downloadManager.downloadItem.sStatus = Resources.Translation.DatabaseError;
            downloadManager.downloadItem.eStatus = CDownloadItem.Estatus.Error;
            string ConnectionString = BwSession.ConnectionString;
            int initB = ConnectionString.IndexOf("Initial Catalog=");
            int endB = ConnectionString.IndexOf(";", initB);
            string databaseName = ConnectionString.Substring(initB + 16, endB - initB - 16);
            ConnectionString = ConnectionString.Remove(initB, (endB - initB) + 1);
            conn = new SqlConnection(ConnectionString);
            conn.Open();
            string sql = "SELECT name FROM master.sys.databases WHERE name = @name";
            using (SqlCommand cmd = new SqlCommand(sql, conn)) {
              cmd.Parameters.AddWithValue("@name", databaseName);
              String response = cmd.ExecuteScalar() as String;
              if ((response == null) || (response == String.Empty)) {
                  downloadManager.downloadItem.sStatus = Resources.Translation.DatabaseDoesNotExist;
                downloadManager.Result = DownloadManager.EDownloadResul.DBNoExist;
                return;
              }
            }
          }
          catch (Exception x) {
            log.Error("Test DB Error", x);
          }
          finally {
            if (conn != null) {
              conn.Close();
              conn.Dispose();
            }
          }
        }
      }
    }
  }
}
