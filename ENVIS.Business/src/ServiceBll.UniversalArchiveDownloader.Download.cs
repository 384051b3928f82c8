/*
 * Downloads device archives over a locked communication channel and plans which record ranges to
 * fetch. Download is a BackgroundWorker DoWork handler: it checks the device identity and configs,
 * optionally reads min/max configs and the device time, and prepares a StoreClass. Then, for each
 * requested archive, it builds an ArchiveDownloadTaskList of WorkerInput intervals chosen by the
 * download mode and hands the list to Download2. AddTask splits an interval around ranges that
 * DownloadStats marks with other reasons. GetArchive performs one request and cuts the reply into
 * records, while TryGetArchive repeats it and resumes from partial replies. GetRecByTime maps a
 * time to a record index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Xpo;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Microsoft.Data.SqlClient;
using Resources;
using ArchiveInterval = QUADETOR.Types.ArchiveInterval;
using DateRange = QUADETOR.Types.DateRange;

namespace ENVIS.Business {
	public partial class ServiceBll {
		public partial class UniversalArchiveDownloader {
			/// <summary>
			/// Holds the lock on the communication manager for the whole exchange, so calls sharing
			/// one channel run one at a time. Returns null when the channel is closed, there is no
			/// usable reply, the header is too short, the archive type differs, or a
			/// WrongReplyException occurs.
			/// </summary>
			public List<ByteArray> GetArchive(DownloadRequest DR, SortedRec.CheckStats stats) {
				lock (DR.devM.cm) {
					if (isComOpen(DR.devM.cm) == false) {
						return null;
					}

					try {
						// The request is encrypted and the reply decrypted with the device's
						// encryption manager, giving a list of reply messages.
						List<MessageQuadetorLong> l = MessageQuadetorLong.DecryptData(DR.devM.cm.communicate(DR.devM.deviceUrl, MessageQuadetorLong.getArchive(DR).EncryptData(DR.devM.encryptM), DR.cmControl), DR.devM.encryptM);

						if (l == null) {
							// When decoding yields nothing, the messages kept in ANSpartial are
							// used instead, so records received before an interruption are not
							// lost.
							if (DR.devM.cm.ANSpartial != null) {
								l = DR.devM.cm.ANSpartial;
							}
						}

						if (l == null) {
							return null;
						}
						if (l.Count == 0) {
							return null;
						}

						if (l[0].bytes.Length < 20) {
							return null;
						}

						// The header of the first message carries the archive type; a reply for
						// another archive is rejected as a whole.
						var m = new QUADETOR.Structures.SMP.SmpArchiveBase(l[0].read_ByteArray(4, 19));
						if (m.archiveType != DR.archiveType) {
							return null;
						}

						int recordLen = DR.recordLength;
						List<ByteArray> retData = new List<ByteArray>();
						ByteArray BA;
						foreach (MessageQuadetorLong msg in l) {
							// Messages under 20 bytes are skipped. The first bad CRC ends the
							// loop, so records from earlier messages are returned and later
							// messages are dropped.
							if (msg.bytes.Length >= 20) {
								if (msg.checkCrc() == false) {
									break;
								}

								// Setting counter to 19 positions the reads at the first record.
								// The count uses integer division, so a trailing partial record is
								// ignored. Example: messageLength 115 and recordLen 20 give (119 -
								// 19) / 20 = 5 records.
								msg.counter = 19;
								for (int i = 0; i < ((msg.messageLength + 4) - 19) / recordLen; i++) {
									BA = msg.read_ByteArray(recordLen);

									SortedRec sr = new SortedRec();
									int errorCount = 0;
									// Only a failed check while DR.FirstCheck is set aborts the
									// call with null. The flag is cleared at that point, so later
									// failures are accepted and their records are still added.
									if (SortedRec.Check(BA, 0, ref sr, DR.ArchiveVersion, DR.EccPB, ref errorCount, EArchiveType.Unknown, stats) == false) {
										if (DR.FirstCheck) {
											DR.FirstCheck = false;
											return null;
										}
									}
									retData.Add(BA);
								}
							}
						}

						return retData;
					}
					catch (WrongReplyException ex) {
						log.Error("Bad reply", ex);
					}

					return null;
				}
			}

			/// <summary>
			/// For RecordByParts requests, GetArchiveByParts is retried once on null. Otherwise the
			/// method expects archiveCount × replyCount records and makes up to nine further
			/// attempts, each asking only for what is still missing.
			/// </summary>
			public List<ByteArray> TryGetArchive(DownloadRequest DR, SortedRec.CheckStats stats) {
				try {
					if (DR.RecordByParts) {
						List<ByteArray> recS;
						recS = GetArchiveByParts(DR, stats);
						if (recS == null) {
							recS = GetArchiveByParts(DR, stats);
						}
						return recS;
					}
					// Example: archiveCount 4 and replyCount 10 require 40 records.
					int required = DR.archiveCount * DR.replyCount;
					var r = GetArchive(DR, stats);
					if (r != null && r.Count >= required) {
						return r;
					}

					// The original start address is kept so each resume address is StartOrig plus
					// the records collected so far, not an offset from the already shifted DR
					// value.
					int StartOrig = (int)DR.archiveStartAddress;

					int repOrig = DR.replyCount;

					for (int h = 0; h < 3; h++) {
						for (int i = 0; i < 3; i++) {
							// Cancellation is checked before every attempt, and a stopped download
							// returns null even if some records were already collected.
							if (DR.cmControl.Stop == true) {
								return null;
							}
							if (r == null) {
								r = GetArchive(DR, stats);
							}
							else {
								// rem is always positive here because complete results return
								// earlier. Trace: required 40 with 25 collected gives rem 15;
								// replyCount stays 10, the start moves to StartOrig + 25, and
								// archiveCount becomes 15 / 10 = 1. On the next round rem 5
								// shrinks replyCount to 5. DR keeps these changed values after the
								// method returns.
								int rem = required - r.Count;
								if (rem < repOrig) {
									repOrig = rem;
								}
								DR.archiveStartAddress = (uint)(StartOrig + r.Count);
								DR.archiveCount = (ushort)(rem / repOrig);
								DR.replyCount = (byte)repOrig;
								// A null partial result leaves r unchanged, so the next attempt
								// recomputes the same remainder.
								var ra = GetArchive(DR, stats);
								if (ra != null) {
									r.AddRange(ra);
								}
							}


							if (r != null && r.Count >= required) {
								return r;
							}
						}
					}

					// After all attempts, whatever was collected is returned: possibly fewer
					// records than required, or null.
					return r;
				}
				catch (Exception ex) {
					Zapamatuj.LogException(ex);
				}

				return null;
			}

			/// <summary>
			/// DateTime.MinValue is replaced by 2000-01-01 before querying. The device is asked up
			/// to three times, and the first non-null answer is returned.
			/// </summary>
			public SmpGetRecByTime GetRecByTime(DateTime time, int archive, DeviceManager devM) {
				if (time == DateTime.MinValue) {
					time = new DateTime(2000, 1, 1);
				}

				for (int i = 0; i < 3; i++) {
					var ret = devM.GetData<SmpGetRecByTime>(new SmpGetRecByTime(archive, time));
					if (ret != null) {
						return ret;
					}
				}
				return null;
			}

			/// <summary>
			/// Queues only the parts of wi's address interval that do not overlap status entries
			/// whose reason is anything other than notdefined, OK or ArchiveRecordMissing. Without
			/// stats or entries, wi is queued unchanged. Entries are walked in list order, and the
			/// walk stops at the first one starting past the stop address, so it relies on entries
			/// ordered by From.
			/// </summary>
			public void AddTask(ServiceBll.ArchiveDownloadTaskList TaskList, WorkerInput wi) {
				try {
					var downloadStats = TaskList.DStats as ENVIS.Model.DownloadStats;
					if (downloadStats == null) {
						TaskList.AddTask(wi);
						return;
					}

					if (downloadStats.status.Count == 0) {
						TaskList.AddTask(wi);
						return;
					}

					var wStop = wi.interval.stopAddress;

					WorkerInput wit;

					int wsInt = (int)wi.interval.startAddress;

					int g = wsInt;
					int StopAdd = (int)wStop;

					for (int ij = 0; ij < downloadStats.status.Count; ij++) {
						if (downloadStats.status[ij].reason == ENVIS.Model.Reason.notdefined) {
							continue;
						}
						if (downloadStats.status[ij].reason == ENVIS.Model.Reason.OK) {
							continue;
						}
						if (downloadStats.status[ij].reason == ENVIS.Model.Reason.ArchiveRecordMissing) {
							continue;
						}

						int skipFrom = downloadStats.status[ij].From;
						int skipTo = downloadStats.status[ij].To;

						// Entries ending before g are ignored. Trace: interval 0..100 and a
						// skipped range 30..40 queue 0..29 and move g to 41; the tail 41..100 is
						// queued after the loop.
						if (skipTo >= g) {
							if (skipFrom > StopAdd) {
								break;
							}
							if (skipFrom > g) {
								wit = new WorkerInput(wi, g, skipFrom - 1);
								TaskList.AddTask(wit);
							}
							g = skipTo + 1;
						}
					}
					// If g never moved, no range overlapped and wi is queued whole. Otherwise the
					// tail from g to StopAdd is queued when StopAdd is above g.
					if (wsInt != g) {
						if (StopAdd > g) {
							wit = new WorkerInput(wi, g, StopAdd);
							TaskList.AddTask(wit);
						}
					}
					else {
						TaskList.AddTask(wi);
					}
				}
				catch (Exception ex) {
					log.Error("AddTask", ex);
				}
			}

			/// <summary>
			/// e.Argument must be a DownloadManager, since it is dereferenced right away. Results
			/// go to man.Result and man.downloadItem and are reported through bw when a worker is
			/// present.
			/// </summary>
			public void Download(object sender, DoWorkEventArgs e) {
				DownloadManager man = e.Argument as DownloadManager;
				DeviceManager devM = man.devM;
				ServiceBll bll = devM.ServiceBll as ServiceBll;

				DownloadProgressSummary dps = new DownloadProgressSummary(2, man);

				EZpusobStahovani TypStahovani = man.TypStahovani;
				CDownloadItem.Estatus neco = CDownloadItem.Estatus.Downloaded;
				BackgroundWorker bw = man.bw;
				WorkerInput wi;

				Session session = man.session;
				byte Archive = man.Archive;

				if (man.downloadItem == null) {
					man.downloadItem = new CDownloadItem();
				}
				man.downloadItem.sStatus = Resources.Translation.Downloading;
				man.downloadItem.sProgress = "";
				man.downloadItem.vProgress = 0f;
				man.downloadItem.eStatus = CDownloadItem.Estatus.Idle;
				if (bw != null) {
					bw.ReportProgress(0, man);
				}

				bool configOk = true;
				// A missing ident or notebookSMP marks DeviceNotAnswer and skips every later
				// config read.
				if (devM.ident == null) {
					man.Result = DownloadManager.EDownloadResul.DeviceNotAnswer;
					configOk = false;

					log.Error("Download - Ident = NULL");
				}

				if (devM.notebookSMP == null) {
					man.Result = DownloadManager.EDownloadResul.DeviceNotAnswer;
					configOk = false;

					log.Error("Download - notebookSMP = NULL");
				}

				if (configOk) {
					// Each config read here follows the same rule: a false result gets one retry
					// before counting as a failure.
					if (devM.uni.UpdateConfig(UniversalConfigs.EDataType.Config) == false) {
						if (devM.uni.UpdateConfig(UniversalConfigs.EDataType.Config) == false) {
							log.Error("Config == false in Download");
							configOk = false;
						}
					}
				}

				if (configOk) {
					// After the first failed read, OkMM short-circuits the remaining ones. Then
					// all four configs are set to null so no partial set is kept. The device time
					// is read regardless, and a missing reply stores DateTime.MinValue.
					if (man.SaveMinMax) {
						bool OkMM = true;
						devM.uniMaxArch = new UniversalConfigs(devM);
						devM.uniMinArch = new UniversalConfigs(devM);
						devM.uniMaxArchTime = new UniversalConfigs(devM);
						devM.uniMinArchTime = new UniversalConfigs(devM);

						if (OkMM && devM.uniMaxArch.UpdateConfig(UniversalConfigs.EDataType.MaxData) == false) {
							if (devM.uniMaxArch.UpdateConfig(UniversalConfigs.EDataType.MaxData) == false) {
								OkMM = false;
							}
						}

						if (OkMM && devM.uniMaxArchTime.UpdateConfig(UniversalConfigs.EDataType.MaxDataT) == false) {
							if (devM.uniMaxArchTime.UpdateConfig(UniversalConfigs.EDataType.MaxDataT) == false) {
								OkMM = false;
							}
						}

						if (OkMM && devM.uniMinArch.UpdateConfig(UniversalConfigs.EDataType.MinData) == false) {
							if (devM.uniMinArch.UpdateConfig(UniversalConfigs.EDataType.MinData) == false) {
								OkMM = false;
							}
						}

						if (OkMM && devM.uniMinArchTime.UpdateConfig(UniversalConfigs.EDataType.MinDataT) == false) {
							if (devM.uniMinArchTime.UpdateConfig(UniversalConfigs.EDataType.MinDataT) == false) {
								OkMM = false;
							}
						}

						if (OkMM == false) {
							devM.uniMaxArch = null;
							devM.uniMinArch = null;
							devM.uniMaxArchTime = null;
							devM.uniMinArchTime = null;
						}

						var dt = devM.GetData<SmpRTCTime>();

						devM.CfgReadDeviceTime =
						(dt == null) ? DateTime.MinValue :
						dt.deviceDateUTC;
					}

					// Both the archive info configs and the info data must succeed; the pair is
					// retried once as a whole.
					if ((devM.uniA.GetData(UniversalConfigs.ERezim.InfoConfigs, UniversalConfigs.EDataType.Archive) && devM.uniA.GetData(UniversalConfigs.ERezim.InfoData, UniversalConfigs.EDataType.Archive)) == false) {
						if ((devM.uniA.GetData(UniversalConfigs.ERezim.InfoConfigs, UniversalConfigs.EDataType.Archive) && devM.uniA.GetData(UniversalConfigs.ERezim.InfoData, UniversalConfigs.EDataType.Archive)) == false) {
							log.Error("Archive == false in Download");
							configOk = false;
						}
					}

				}

				// On this path AddInfoFiles still runs, and the method returns before store is
				// created.
				if (configOk == false) {
					man.Result = DownloadManager.EDownloadResul.DeviceNotAnswer;
					neco = CDownloadItem.Estatus.Error;
					man.downloadItem.eStatus = neco;
					if (bw != null) {
						bw.ReportProgress(0, man);
					}
					bll.AddInfoFiles(man);
					return;
				}

				// store is shared with Download2 and the helpers. Prepare must succeed before any
				// task runs, and Finish runs once after all archives.
				store = new StoreClass(man);

				try {
					if (store.Prepare() == false) {
						man.downloadItem.sStatus = GlobalTR.ErrorWithCommunication;
						man.downloadItem.eStatus = CDownloadItem.Estatus.Error;
						man.Result = DownloadManager.EDownloadResul.DeviceNotAnswer;
						return;
					}

					// Resuming with LastTaskList skips the per-archive planning below entirely.
					if (man.UseLastTasklist && (man.LastTaskList != null)) {
						Download2(man, man.LastTaskList as ArchiveDownloadTaskList);
					}
					else {
						bool SomeArchiveGood = false;
						bool GoodArchiveOnStart = false;
						for (int iI = 0; iI < man.ArchiveNumbers.Count; iI++) {

							Archive = (byte)man.ArchiveNumbers[iI];
							man.Archive = Archive;

							EZpusobStahovani TypStahovani2 = TypStahovani;
							var Ainfo = bll.GetAdvancedArchiveInformationUNI(man.devM, Archive);

							// A null Ainfo skips the archive. While no archive has answered, the
							// error status is reported; once a later archive answers,
							// GoodArchiveOnStart restores the Downloading and Running status.
							if (Ainfo == null) {
								if (SomeArchiveGood == false) {
									GoodArchiveOnStart = true;
									man.downloadItem.sStatus = GlobalTR.ErrorWithCommunication;
									man.downloadItem.eStatus = CDownloadItem.Estatus.Error;
									man.Result = DownloadManager.EDownloadResul.DeviceNotAnswer;
									log.Error("SomeArchiveGood == false in Download");
									if (bw != null) {
										bw.ReportProgress(0, man);
									}
								}
								continue;
							}
							SomeArchiveGood = true;
							if (GoodArchiveOnStart) {
								man.downloadItem.sStatus = Resources.Translation.Downloading;
								man.downloadItem.eStatus = CDownloadItem.Estatus.Idle;
								man.Result = DownloadManager.EDownloadResul.Running;
								if (bw != null) {
									bw.ReportProgress(0, man);
								}
							}
							var ai = Ainfo.Info;
							ArchiveDownloadTaskList downloadTaskList = new ArchiveDownloadTaskList(man);

							downloadTaskList.ArchiveLength = ai.ArchiveLength;
							downloadTaskList.Ainfo = Ainfo;

							downloadTaskList.DStats = new ENVIS.Model.DownloadStats(store.mName, Archive, Ainfo.TimeOfRec_Start, Ainfo.TimeOfRec_Last, Ainfo.Rec_Start, Ainfo.Rec_Last, Ainfo.Rec_MAX, session, man.DestStahovani == EDestinationStahovani.Database);

							// TypStahovani2 is reset from TypStahovani for each archive. In
							// TimeInterval mode, archive 0 and the listed numbers keep that mode,
							// and every other archive switches to AutoGetNotUploaded.
							if ((TypStahovani2 == EZpusobStahovani.TimeInterval) && (Archive != 0)) {
								if (!(Archive == 4 || Archive == 6 || Archive == 8 || Archive == 11 || Archive == 14 || Archive == 15 || Archive == 17)) {
									TypStahovani2 = EZpusobStahovani.AutoGetNotUploaded;
								}
							}

							SmpGetRecByTime recByTime;
							// The start is the record at time1 if its time is not earlier than
							// time1, else the next record. StopRec is one past the record at
							// time2; the decrement near the end turns it back into an inclusive
							// index.
							if (TypStahovani2 == EZpusobStahovani.ByTimeRange || TypStahovani2 == EZpusobStahovani.FromToTime) {
								recByTime = GetRecByTime(man.time1.ToUniversalTime(), Archive, devM);
								if (recByTime != null) {
									if (recByTime.time >= man.time1.ToUniversalTime()) {
										ai.StartRec = recByTime.cur;
									}
									else {
										ai.StartRec = recByTime.cur + 1;
									}
								}

								recByTime = GetRecByTime(man.time2.ToUniversalTime(), Archive, devM);
								if (recByTime != null) {
									ai.StopRec = recByTime.cur + 1;
								}
							}

							// The archive's own time span, narrowed to time1 and time2 where set,
							// is compared against the store. Only the gaps returned by
							// getEmptyIntervalsUni are downloaded. The start is moved back 1 ms so
							// the first record time lies inside the span.
							if ((TypStahovani2 == EZpusobStahovani.TimeInterval) && (Archive != 3)) {
								DateRange AIT = new DateRange(Ainfo.TimeOfRec_Start.AddMilliseconds(-1), Ainfo.TimeOfRec_Last);
								log.Debug(string.Format("Range of data in archive {0}: {1}", Archive, AIT));

								// An inverted span (last record time before the first) is opened
								// up to DateTime.MaxValue.
								if (AIT.DateMax < AIT.DateMin) {
									AIT.DateMax = DateTime.MaxValue;
								}

								DateTime Dt2 = man.time1.ToUniversalTime();

								if (Dt2 != DateTime.MinValue) {
									if (AIT.DateMin < Dt2) {
										AIT.DateMin = Dt2;
									}
								}

								Dt2 = man.time2.ToUniversalTime();

								if (Dt2 != DateTime.MinValue) {
									if (AIT.DateMax > Dt2) {
										AIT.DateMax = Dt2;
									}
								}
								List<DateRange> EmptyIntervals = getEmptyIntervalsUni(session, Archive, store.mName, AIT);

								// Gaps of 10 ms or less are discarded. A null result makes the
								// whole span one gap.
								if (EmptyIntervals != null) {
									EmptyIntervals =
									EmptyIntervals.Where(ei => {
										return ((ei.DateMax - ei.DateMin).TotalMilliseconds > 10);
									}).ToList();
								}
								else {
									EmptyIntervals = new List<DateRange> { new DateRange(AIT.DateMin, AIT.DateMax) };
								}
								// planB means the record found at a gap's start is skipped by
								// incrementing StartRec. It is cleared for the first gap when the
								// archive holds a single record or the gap starts exactly at the
								// first record time. After the first gap is processed, planB is
								// set back to true. A first gap that becomes empty after the 1 ms
								// shift is removed.
								bool planB = true;
								if (EmptyIntervals.Count > 0) {
									EmptyIntervals[0].DateMin = EmptyIntervals[0].DateMin.AddMilliseconds(1);

									DateTime dtm = EmptyIntervals[0].DateMin;
									if (Ainfo.Info.MaxRec == 1) {
										planB = false;
									}
									else if (EmptyIntervals[0].DateMin == EmptyIntervals[0].DateMax) {
										EmptyIntervals.RemoveAt(0);
										planB = true;
									}
									else if (dtm == Ainfo.TimeOfRec_Start) {
										planB = false;
									}
								}
								// Gaps shorter than 1.5 record intervals (interval floored at 0.2
								// s) are removed; gaps ending at the last record time are kept.
								// Example: a 1 s interval gives 1.5 s, so a 1.2 s gap is dropped.
								if (EmptyIntervals.Count > 0) {
									float ArInt = ai.RecordInterval;
									if (ArInt < 0.2) {
										ArInt = 0.2f;
									}
									ArInt *= 1.5f;

									for (int i = 0; i < EmptyIntervals.Count; i++) {
										if (EmptyIntervals[i].DateMax == Ainfo.TimeOfRec_Last) {
											continue;
										}
										if ((EmptyIntervals[i].DateMax - EmptyIntervals[i].DateMin).TotalSeconds < ArInt) {
											EmptyIntervals.RemoveAt(i);
											i--;
											continue;
										}
									}
								}
								// With no gaps left, the archive counts as complete, and the loop
								// moves to the next archive without creating tasks.
								if (EmptyIntervals.Count == 0) {
									man.Result = DownloadManager.EDownloadResul.Completed_OK;
									man.downloadItem.sStatus = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
									man.downloadItem.eStatus = neco = CDownloadItem.Estatus.Downloaded;
									if (bw != null) {
										bw.ReportProgress(0, man);
									}
									bll.AddInfoFiles(man);
									continue;
								}
								else {
									for (int j = 0; j < EmptyIntervals.Count; j++) {
										// A gap is skipped when either end has no answer or the
										// answer's cur is -1.
										var r = GetRecByTime(EmptyIntervals[j].DateMin, Archive, devM);
										if (r != null) {
											if (r.cur == -1) {
												continue;
											}
										}
										else {
											continue;
										}

										int startCur = ai.StartRec = r.cur;
										if (planB) {
											ai.StartRec++;
										}
										else {
											planB = true;
										}

										r = GetRecByTime(EmptyIntervals[j].DateMax, Archive, devM);
										if (r != null) {
											if (r.cur == -1) {
												continue;
											}

											int d = r.cur;
											// The record at the gap end is included only for the
											// last gap when that gap ends at the archive's last
											// record time; otherwise the gap stops one record
											// before it. Trace: start cur 50 becomes StartRec 51
											// and end cur 51 gives StopRec 50; because 50 <= 51,
											// StopRec is raised to 51, giving one record.
											if ((j == (EmptyIntervals.Count - 1)) && (EmptyIntervals[(EmptyIntervals.Count - 1)].DateMax == Ainfo.TimeOfRec_Last)) {
												ai.StopRec = r.cur;
											}
											else {
												ai.StopRec = r.cur - 1;
											}

											if ((ai.StartRec > ai.StopRec) && (startCur <= d)) {
												ai.StopRec = ai.StartRec;
											}

											// On a cycling archive, a start above the stop means
											// the range wraps, so it becomes 0..StopRec plus
											// StartRec..MaxRec. A non-cycling archive with a start
											// above the stop queues nothing.
											if (ai.isCycling) {
												if (ai.StartRec > ai.StopRec) {
													wi = new WorkerInput(man, ai, Archive, new ArchiveInterval(0, (uint)ai.StopRec), dps.AdditionText);
													AddTask(downloadTaskList, wi);

													wi = new WorkerInput(man, ai, Archive, new ArchiveInterval((uint)ai.StartRec, (uint)ai.MaxRec), dps.AdditionText);
													AddTask(downloadTaskList, wi);
												}
												else if (ai.StartRec <= ai.StopRec) {
													wi = new WorkerInput(man, ai, Archive, new ArchiveInterval((uint)ai.StartRec, (uint)ai.StopRec), dps.AdditionText);
													AddTask(downloadTaskList, wi);
												}
											}
											else {
												if (ai.StartRec <= ai.StopRec) {
													wi = new WorkerInput(man, ai, Archive, new ArchiveInterval((uint)ai.StartRec, (uint)ai.StopRec), dps.AdditionText);
													AddTask(downloadTaskList, wi);
												}
											}
										}
									}
									// All gap tasks are run together, and continue bypasses the
									// general planning below.
									downloadTaskList.SetTaskListToStart();
									Download2(man, downloadTaskList);
									continue;
								}
							}

							// The start time is the last time already stored for this archive,
							// raised to the main archive's start time when
							// UseTimeIntervalByMainArchive is set, and to time1 when that is set.
							// The start index is the record after the one found, except that index
							// 0 stays 0.
							if (TypStahovani2 == EZpusobStahovani.AutoGetNotUploaded) {
								DateTime DT = DateTime.MinValue;

								if (Archive == 25) {
									DT = StoreClass.EmiArchiveBuilder.GetLastTimeInDB(man);
								}
								else if (Archive == 13) {
									DT = StoreClass.MeasurementBatch.GetLastTimeInDB(man);
								}
								else {
									DT = ENVIS.Model.ModelFunc.GetLastTimeInDB(Archive, store.mName);
								}

								if (log.IsDebugEnabled) {
									log.Debug(string.Format("Last time in DB({0}): {1:dd.MM.yyyy HH':'mm':'ss.ff}", Archive, DT));
								}

								if (man.UseTimeIntervalByMainArchive) {
									if (DT < man.MA_StartTime.ToUniversalTime()) {
										DT = man.MA_StartTime.ToUniversalTime();
									}
								}

								DateTime Dt2 = man.time1.ToUniversalTime();

								if (Dt2 != DateTime.MinValue) {
									if (DT < Dt2) {
										DT = Dt2;
									}
								}

								if (DT != DateTime.MinValue) {
									var r = GetRecByTime(DT, Archive, devM);
									if (r != null) {

										ai.StartRec = (r.cur == 0) ? 0 : (r.cur + 1);
									}

									// For cycling archives the stop is MaxRec - 1 + CurRec, which
									// can exceed MaxRec and so usually leaves StartRec below it.
									if (ai.isCycling) {
										ai.StopRec = (ai.MaxRec - 1) + ai.CurRec;
									}
								}
							}

							// In DefinedRange mode the manager's indexes, record count per message
							// and repeat count are used as given, and cycling is switched off.
							if (TypStahovani2 == EZpusobStahovani.DefinedRange) {
								ai.isCycling = false;
								ai.StartRec = man.StartRec;
								ai.StopRec = man.StopRec;
								ai.ArchiveCount = man.RecInMsg;
								ai.RecRepeat = man.RecRepeat;
							}

							if (ai.isCycling) {
								// StartRec is placed just past StopRec, so the check below always
								// queues the two wrapping parts.
								if (TypStahovani2 == EZpusobStahovani.TillCurrentRecord) {
									ai.StopRec = ai.MaxRec + ai.CurRec;

									if (ai.StopRec == ai.MaxRec) {
										ai.StopRec--;
									}

									ai.StartRec = ai.StopRec + 1;
								}

								// This split also covers ranges from the earlier modes whose start
								// lies above the stop on a cycling archive.
								if (ai.StartRec > ai.StopRec) {
									wi = new WorkerInput(man, ai, Archive, new ArchiveInterval(0, (uint)ai.StopRec), dps.AdditionText);
									downloadTaskList.AddTask(wi);

									wi = new WorkerInput(man, ai, Archive, new ArchiveInterval((uint)ai.StartRec, (uint)ai.MaxRec), dps.AdditionText);
									downloadTaskList.AddTask(wi);

									downloadTaskList.SetTaskListToStart();
									Download2(man, downloadTaskList);
									continue;
								}
							}

							// Both indexes zero means nothing to read. The archive's progress item
							// is marked 0 / 0 and Downloaded without a task.
							if (ai.StartRec == 0 && ai.StopRec == 0) {
								var itm = man.downloadItem;
								var itm_Arh = itm.GetItemByArchNumber(man.Archive);
								if (itm_Arh != null) {
									itm_Arh.sProgress = "0 / 0";
									itm_Arh.vProgress = 100;
									itm.vProgress = itm.GetvProgressOfList();
									itm_Arh.eStatus = CDownloadItem.Estatus.Downloaded;
								}
							}
							else {
								// This decrement turns the exclusive stop into the last index to
								// read. Equal indexes produce a one-record task.
								if (ai.StopRec > ai.StartRec) {
									ai.StopRec--;
								}
								wi = new WorkerInput(man, ai, Archive, new ArchiveInterval((uint)ai.StartRec, (uint)ai.StopRec), dps.AdditionText);
								downloadTaskList.AddTask(wi);

								downloadTaskList.SetTaskListToStart();
								Download2(man, downloadTaskList);
							}
						}
					}

					// When Finish fails, the method returns without setting a completion result.
					if (store.Finish() == false) {
						return;
					}

					// Clearing UseLastTasklist makes the next run plan its tasks anew.
					man.UseLastTasklist = false;

					man.Result = DownloadManager.EDownloadResul.Completed_OK;

					if (man.SkipDownload) {
						man.Result = man.GetSkipReasson();
					}

					man.downloadItem.sStatus = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
					if (man.downloadItem.list != null) {
						for (int iI = 0; iI < man.downloadItem.list.Count; iI++) {
							// Unfinished items with ArchiveNumber of -1 or more and no records are
							// marked complete at 100 %. Any other unfinished item leaves the
							// overall status as Downloaded2.
							if ((man.downloadItem.list[iI].ArchiveNumber >= -1) && (man.downloadItem.list[iI].eStatus != CDownloadItem.Estatus.Downloaded)) {
								if (man.downloadItem.list[iI].ArchiveCnt == 0) {
									man.downloadItem.list[iI].eStatus = CDownloadItem.Estatus.Downloaded;
									man.downloadItem.list[iI].sProgress = "0 / 0";
									man.downloadItem.list[iI].vProgress = 100f;
									man.downloadItem.list[iI].parent.vProgress = man.downloadItem.list[iI].parent.GetvProgressOfList();
								}
								else {
									neco = CDownloadItem.Estatus.Downloaded2;
								}
							}
						}
					}

					if (man.downloadItem != null) {
						// Item -2, when shown, is reported on its own. With no database
						// destination, it also turns a plain Downloaded status into Downloaded2.
						var q = man.downloadItem.GetItemByArchNumber(-2);
						if (q != null) {
							if (q.Show) {
								if (bw != null) {
									bw.ReportProgress(0, q);
								}

								if ((man.DestStahovani == EDestinationStahovani.NoDatabase) && (neco == CDownloadItem.Estatus.Downloaded)) {
									neco = CDownloadItem.Estatus.Downloaded2;
								}
							}
						}
					}
					bll.AddInfoFiles(man);
					man.downloadItem.eStatus = neco;
					if (bw != null) {
						bw.ReportProgress(0, man);
					}

					man.downloadReport.RecordsStored = store.AllArchivesItem.ArchiveDownloaded;
					man.downloadReport.BadRecords = store.AllArchivesItem.BadDownload;
				}
				catch (Exception ex) {
					// DeviceNotAnswer is the default, and the InnerException chain is then walked.
					// Win32 codes 112 or 39 give DBFullDisk and SQL numbers 1101–1105 give DBFull,
					// both returning at once. Any other SqlException in the chain makes
					// store.TestDBERR run after the walk.
					log.Error(ex);

					man.downloadItem.sStatus = GlobalTR.ErrorWithCommunication;
					man.downloadItem.eStatus = CDownloadItem.Estatus.Error;
					man.Result = DownloadManager.EDownloadResul.DeviceNotAnswer;

					bool downloaded = false;

					do {
						Win32Exception win32Exception = ex as Win32Exception;
						if (win32Exception != null) {
							if ((win32Exception.NativeErrorCode == 112) || (win32Exception.NativeErrorCode == 39)) {
								man.Result = DownloadManager.EDownloadResul.DBFullDisk;

								if (man.downloadItem != null) {
									man.downloadItem.sStatus = GlobalTR.DBDiskIsFull;
								}
								return;
							}
						}
						var sqlException = ex as SqlException;
						if (sqlException != null) {
							if ((sqlException.Number >= 1101) && (sqlException.Number <= 1105)) {
								man.Result = DownloadManager.EDownloadResul.DBFull;

								if (man.downloadItem != null) {
									man.downloadItem.sStatus = GlobalTR.DBIsFull;
								}
								return;
							}
							else {
								downloaded = true;
							}
						}
						ex = ex.InnerException;
					} while (ex != null);
					if (downloaded) {
						store.TestDBERR();
					}
				}
			}
		}
	}
}
