/*
 * Builds and sends a per-device HTML status e-mail and a plain-text loop summary, schedules a
 * daily report, and writes configuration blocks received in messages to devices. CreateHTMLReport
 * walks the device list and, for each device that has a manager, adds a header table plus the
 * tables CreateLoopStats builds from that device's running download loops. CreateLoopStats asks
 * GetMissingRecords for gaps in the main archive over the last 24 hours. Both the on-demand
 * SendMailReport and the scheduled OLD_MailStatus24h loop call SendHTMLReport while holding
 * SendingLock, so these two paths never send at the same time. Each Set*Config handler finds the
 * DeviceManager by the message's device id, calls SetData, replaces the body with a result text,
 * re-identifies the device on success and sends the message back through queues.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DevExpress.Xpo;
using ENVIS.Business;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace ENVIS.Online
{
	public partial class ServiceMainThread
	{
		/// <summary>
		/// Handles a mail-report request. It applies the mail settings carried in the message,
		/// sends a progress reply, then sends the report and a second reply with the outcome, so
		/// the caller receives two messages for one request.
		/// </summary>
		private void SendMailReport(Msg Mes)
		{
			// The settings from the request become the sender's current settings, so the report
			// below goes out with them.
			this.SendMail.Mail_set = Mes.bd.MailStruct;
			Mes.bd.MailStruct = this.SendMail.Mail_set;
			// First reply: the original message, still carrying the settings, with a progress
			// text.
			Mes.bd.ServiceMessage = Resources.GlobalTR.SendingMailReport;
			this.queues.SerializeAndSend(Mes);
			// OLD_MailStatus24h takes the same lock around SendHTMLReport, so an on-demand report
			// waits for a scheduled one already in progress, and the reverse.
			lock (this.SendingLock)
			{
				// The result reply reuses the header with Req set to "ERROR" and a fresh body
				// whose only content is the localized success or failure text.
				Mes.hd.Req = "ERROR";
				Mes.bd = new MsgBody();
				if (this.SendHTMLReport())
				{
					Mes.bd.ServiceMessage = Resources.GlobalTR.MailReportSent;
				}
				else
				{
					Mes.bd.ServiceMessage = Resources.GlobalTR.MailReportSentFailed;
				}
			}
			this.queues.SerializeAndSend(Mes);
		}

		/// <summary>
		/// Builds a plain-text summary with one line per running download loop of the device, each
		/// ending in a newline, or an empty string when the device has no loops. Operation types 0
		/// (archive type name), 4 (REST), 1 (actual data) and 2 (actual data with device addresses)
		/// get a formatted line; any other type adds only the newline.
		/// </summary>
		private string GetLoopListStringSNMP(int DevID, DeviceManager devman)
		{
			List<RunningArcloop> loops = null;
			loops = this.ArcList.GetRLoopsDevice(DevID);
			string result = "";
			if (loops != null && loops.Count > 0)
			{
				foreach (RunningArcloop loop in loops)
				{
					// LoopRepeatTime is in seconds; for example, 900 is shown as 00:15:00.
					TimeSpan repeatTime = new TimeSpan(0, 0, loop.ArcDown.LoopRepeatTime);
					string storage = "";
					// Storage is shown as "server\database" for database targets and as the file
					// name otherwise.
					if (loop.ArcDown.DownDest == EDestinationStahovani.DataBase)
					{
						storage = string.Format(loop.ArcDown.DB.SQLServerName + "\\" + loop.ArcDown.DB.DBName, Array.Empty<object>());
					}
					else
					{
						storage = string.Format(loop.ArcDown.ToFile.FileName, Array.Empty<object>());
					}
					// These defaults stand when nothing has been attempted yet; they also keep the
					// percentage from dividing by zero.
					string percent = "-% ";
					string counts = "(0/0)";
					if (loop.LoopStats.TotalDownload != 0)
					{
						// The success ratio is truncated to a whole percent: 45 of 50 gives "90% "
						// and "(45/50)", and 2 of 3 gives 66%, not 67%.
						percent = string.Format("{0}% ", (int)((double)loop.LoopStats.SucDownload / (double)loop.LoopStats.TotalDownload * 100.0));
						counts = string.Format("({0}/{1})", loop.LoopStats.SucDownload, loop.LoopStats.TotalDownload);
					}
					if (loop.ArcDown.OpType == 0)
					{
						result += string.Format("{0} {5}: {1} {6}: {2} {3} {4}", new object[]
						{
							loop.ArcDown.ArcType.ToString(),
							repeatTime.ToString(),
							percent,
							counts,
							storage,
							Resources.GlobalTR.RepeatTime,
							Resources.GlobalTR.Statistics
						});
					}
					else if (loop.ArcDown.OpType == 4)
					{
						result += string.Format("{0} {5}: {1} {6}: {2} {3} {4}", new object[]
						{
							"REST",
							repeatTime.ToString(),
							percent,
							counts,
							storage,
							Resources.GlobalTR.RepeatTime,
							Resources.GlobalTR.Statistics
						});
					}
					else if (loop.ArcDown.OpType == 1)
					{
						result += string.Format("{0} {5}: {1} {6}: {2} {3} {4}", new object[]
						{
							Resources.GlobalTR.ActData,
							repeatTime.ToString(),
							percent,
							counts,
							storage,
							Resources.GlobalTR.RepeatTime,
							Resources.GlobalTR.Statistics
						});
					}
					else if (loop.ArcDown.OpType == 2)
					{
						// Addresses are joined with ", " in list order, e.g. "1, 5, 12", or shown
						// as "-" when the list is null or empty.
						string addresses = "";
						if (loop.ArcDown.DeviceAddresses != null && loop.ArcDown.DeviceAddresses.Count > 0)
						{
							foreach (byte address in loop.ArcDown.DeviceAddresses)
							{
								if (addresses == "")
								{
									addresses += string.Format("{0}", address);
								}
								else
								{
									addresses += string.Format(", {0}", address);
								}
							}
						}
						else
						{
							addresses = "-";
						}
						// The placeholders are reordered here: type, devices label and addresses,
						// repeat-time label and time, then statistics label, percent, counts and
						// storage.
						result += string.Format("{0} {7}: {1} {6}: {2} {8}:{3} {4} {5}", new object[]
						{
							Resources.GlobalTR.ActData,
							addresses,
							repeatTime.ToString(),
							percent,
							counts,
							storage,
							Resources.GlobalTR.RepeatTime,
							Resources.GlobalTR.Devices,
							Resources.GlobalTR.Statistics
						});
					}
					result += Environment.NewLine;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the wait from now until the next occurrence of a local time of day, kept within
		/// one repeat period; callers pass 24 hours as the period.
		/// </summary>
		private TimeSpan GetTimeSpan(TimeSpan time, TimeSpan repeat)
		{
			TimeSpan span = time;
			TimeSpan period = repeat;
			TimeSpan start = span;
			DateTime now = DateTime.Now;
			DateTime current = DateTime.Now;
			// Subtracting the UTC form of a clock reading from a local reading gives the local UTC
			// offset, so this turns the local target into a UTC time of day; for example, 06:01 at
			// UTC+2 becomes 04:01.
			span = start - (now - current.ToUniversalTime());
			TimeSpan shifted = span;
			current = DateTime.Now;
			current = current.ToUniversalTime();
			// This is the UTC target minus the current UTC time of day, and it is negative when
			// the target has already passed today. Continuing the example at 10:00 UTC, it gives
			// -05:59.
			span = shifted - current.TimeOfDay;
			// When the difference is more than one period in either direction, it is stepped by
			// whole periods toward zero (30h with a 24h period becomes 6h), and any negative
			// leftover is then lifted by one period.
			if (((span.Ticks < 0L) ? span.Negate() : span) > period)
			{
				while (((span.Ticks < 0L) ? span.Negate() : span) > period)
				{
					if (span.Ticks > 0L)
					{
						span -= period;
					}
					if (span.Ticks < 0L)
					{
						span += period;
					}
				}
				if (span.Ticks < 0L)
				{
					span += period;
					return span;
				}
			}
			else if (span.Ticks < 0L)
			{
				// A negative value within one period means the time has already passed today, so
				// the wait runs to tomorrow: -05:59 + 24h = 18:01.
				span += period;
			}
			return span;
		}

		/// <summary>
		/// Blocks the calling thread until the configured daily send time. It sleeps in 10-minute
		/// steps and recomputes the remaining wait after each step, so a send time changed in the
		/// meantime takes effect within 10 minutes.
		/// </summary>
		public void MailStatus24hSleep()
		{
			TimeSpan day = new TimeSpan(24, 0, 0);
			// GetSendTime gives the hour; the target is that hour plus one minute, so 6 gives
			// 06:01 local time.
			TimeSpan remaining = this.GetTimeSpan(new TimeSpan(this.SendMail.GetSendTime(), 1, 0), day);
			TimeSpan step = new TimeSpan(0, 10, 0);
			while (remaining > step)
			{
				Thread.Sleep(step);
				remaining = this.GetTimeSpan(new TimeSpan(this.SendMail.GetSendTime(), 1, 0), day);
				if (remaining < step)
				{
					break;
				}
			}
			// At this point the remaining wait is at most one step, or the whole wait if it was
			// already that short at the start, and is slept in full.
			Thread.Sleep(remaining);
		}

		/// <summary>
		/// Scheduling loop for the daily report; it never returns, so it blocks whichever thread
		/// calls it. If WasOffAtLastSend returns false for the send time, it first waits for the
		/// next send time; otherwise the first report goes out at once. While mailing is disabled
		/// it checks again every 10 minutes. A failed send is retried after 10 minutes, and a
		/// successful one waits for the next daily send time.
		/// </summary>
		public void OLD_MailStatus24h()
		{
			this.SetLanguage();
			if (!this.SendMail.WasOffAtLastSend(this.SendMail.GetSendTime()))
			{
				this.MailStatus24hSleep();
			}
			for (;;)
			{
				if (this.SendMail.isEnabled)
				{
					bool sent = false;
					lock (this.SendingLock)
					{
						sent = this.SendHTMLReport();
					}
					if (!sent)
					{
						Thread.Sleep(new TimeSpan(0, 10, 0));
					}
					else
					{
						this.MailStatus24hSleep();
					}
				}
				else
				{
					Thread.Sleep(new TimeSpan(0, 10, 0));
				}
			}
		}

		/// <summary>
		/// Builds the HTML body of the status mail. For each device in DevList that has a
		/// DeviceManager, it appends a header table, optional instrument status and the loop
		/// tables, then two line breaks. Devices without a manager are left out, and a null device
		/// list gives an empty string.
		/// </summary>
		public string CreateHTMLReport(bool includeInstrumentStatus)
		{
			List<AvailableDevice> devices = null;
			devices = this.DevList.GetList();
			string report = "";
			if (devices != null)
			{
				foreach (AvailableDevice device in devices)
				{
					bool online = false;
					string header = "";
					DeviceManager devMgr = this.DevList.GetDevMgr(device.DevIdentNmbr);
					string objectName = "-";
					string measName = "-";
					if (devMgr != null)
					{
						header += string.Format("<table border=1 bgcolor=#FFFFFF>", Array.Empty<object>());
						if (devMgr.ident != null)
						{
							// The Online/Offline mark comes from calling Connect on each
							// identified device while the report is built.
							if (devMgr.Connect(false, false))
							{
								online = true;
							}
							// Object and measurement names stay "-" when the device has no
							// notebook data.
							if (devMgr.notebookSMP != null)
							{
								objectName = devMgr.notebookSMP.objekt.ToString();
								measName = devMgr.notebookSMP.measName.ToString();
							}
							// Row layout: device label, object\measurement\device type (device
							// number), statistics label, then the online state in bold.
							header += string.Format("<tr><td>{6}:</td><td> {0}\\{1}\\{2} ({3}) </td><td> {5}</td><td><b>{4}</b></td></tr>", new object[]
							{
								objectName,
								measName,
								devMgr.ident.Identifycation.GetDeviceTypeString(false),
								devMgr.ident.DeviceNo.ToString(),
								online ? Resources.GlobalTR.Online : Resources.GlobalTR.Offline,
								Resources.GlobalTR.Statistics,
								Resources.GlobalTR.Device
							});
						}
						else
						{
							// A manager without identification is reported as not identified and
							// offline, with no connection attempt.
							header += string.Format("<tr><td>{0}</td><td> {1} </td><td> {2}</td><td><b>{3}</b></td></tr>", new object[]
							{
								Resources.GlobalTR.Device,
								Resources.GlobalTR.DeviceNotIdentified,
								Resources.GlobalTR.Status,
								Resources.GlobalTR.Offline
							});
						}
						header += string.Format("<tr>", Array.Empty<object>());
						header += string.Format("<td>{0}</td>", Resources.GlobalTR.Location);
						// The location is "IP:port" for TCP connections and the serial port name
						// otherwise; the bus address follows.
						if (devMgr.deviceUrl.isTCP)
						{
							header += string.Format("<td>{0}:{1}</td>", devMgr.deviceUrl.IP, devMgr.deviceUrl.Tcp_Port);
						}
						else
						{
							header += string.Format("<td>{0}</td>", devMgr.deviceUrl.ComName);
						}
						header += string.Format("<td>{0}</td>", Resources.GlobalTR.Address);
						header += string.Format("<td>{0}</td>", devMgr.deviceUrl.deviceAddress);
						header += string.Format("</tr>", Array.Empty<object>());
						header += string.Format("</table>", Array.Empty<object>());
						// Instrument status is added only when requested and when the status
						// tester exists; SendHTMLReport passes false.
						if (includeInstrumentStatus && this.DevStatusTesting != null)
						{
							header += this.DevStatusTesting.GetDeviceStatusHTMLStringForMail(device.DevIdentNmbr);
						}
						string loopStats = "";
						loopStats += this.CreateLoopStats(device.DevIdentNmbr, devMgr);
						report = report + header + loopStats;
						report += string.Format("<br/><br/>", Array.Empty<object>());
					}
				}
			}
			return report;
		}

		/// <summary>
		/// Sends the report without instrument status through ForceStoreAndSend and returns that
		/// result. ArcList.SaveStatsLastReport is called only after a successful send; a failed
		/// send skips it.
		/// </summary>
		public bool SendHTMLReport()
		{
			string report = this.CreateHTMLReport(false);
			bool sent = this.SendMail.ForceStoreAndSend(report, true, false, true);
			if (sent)
			{
				this.ArcList.SaveStatsLastReport();
			}
			return sent;
		}

		/// <summary>
		/// Builds the HTML operations section for one device: a bold title and then up to three
		/// tables, for archive loops (type 0), actual-data loops (type 1) and device-address loops
		/// (type 2). Loops of other types add no rows, and a device with no loops gives an empty
		/// string. Each row shows the all-time success ratio and the ratio since the last report.
		/// </summary>
		private string CreateLoopStats(int DevID, DeviceManager devman)
		{
			List<RunningArcloop> loops = null;
			loops = this.ArcList.GetRLoopsDevice(DevID);
			string result = "";
			if (loops != null && loops.Count > 0)
			{
				string title = string.Format("<b>{0}</b>", Resources.GlobalTR.TableOfOperations.ToUpper());
				// Archive header with two extra columns, the count of empty intervals in the last
				// 24 hours and the five largest of them. It is used only when the device has a
				// main-archive loop.
				string intervalsHeader = string.Format("<table border=1 bgcolor=#FFFFFF>", Array.Empty<object>()) + string.Format("<tr><td><b>{0}</b></td><td><b>{1}</b></td><td><b>{2}</b></td><td><b>{2} ({3})</b></td><td><b>{4}</b></td><td><b>{5} (24h)</b></td><td><b>{5}: {6}</b></td></tr>", new object[]
				{
					Resources.GlobalTR.Type,
					Resources.GlobalTR.RepeatTime,
					Resources.GlobalTR.Statistics,
					Resources.GlobalTR.SinceLastReport,
					Resources.GlobalTR.Storage,
					Resources.GlobalTR.EmptyIntervals,
					string.Format(Resources.GlobalTR.Num0Largest_5, 5)
				});
				string simpleHeader = string.Format("<table border=1 bgcolor=#FFFFFF>", Array.Empty<object>()) + string.Format("<tr><td><b>{0}</b></td><td><b>{1}</b></td><td><b>{2}</b></td><td><b>{2} ({3})</b></td><td><b>{4}</b></td></tr>", new object[]
				{
					Resources.GlobalTR.Type,
					Resources.GlobalTR.RepeatTime,
					Resources.GlobalTR.Statistics,
					Resources.GlobalTR.SinceLastReport,
					Resources.GlobalTR.Storage
				});
				string devicesHeader = string.Format("<table border=1 bgcolor=#FFFFFF>", Array.Empty<object>()) + string.Format("<tr><td><b>{0}</b></td><td><b>{1}</b></td><td><b>{2}</b></td><td><b>{2} ({3})</b></td><td><b>{4}</b></td></tr>", new object[]
				{
					Resources.GlobalTR.Type,
					Resources.GlobalTR.Devices,
					Resources.GlobalTR.Statistics,
					Resources.GlobalTR.SinceLastReport,
					Resources.GlobalTR.Storage
				});
				string archiveRows = "";
				string actDataRows = "";
				string devicesRows = "";
				// This is settled before any row is built because it fixes the column count of
				// every archive row and which header those rows get.
				bool hasMainArchive = false;
				foreach (RunningArcloop loop in loops)
				{
					if (loop.ArcDown.ArcType == EArchiveType.Main)
					{
						hasMainArchive = true;
					}
				}
				using (List<RunningArcloop>.Enumerator enumerator = loops.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						var loop = enumerator.Current;
						TimeSpan repeatTime = new TimeSpan(0, 0, loop.ArcDown.LoopRepeatTime);
						string storage = "";
						if (loop.ArcDown.DownDest == EDestinationStahovani.DataBase)
						{
							storage = string.Format(loop.ArcDown.DB.SQLServerName + "\\" + loop.ArcDown.DB.DBName, Array.Empty<object>());
						}
						else
						{
							storage = string.Format(loop.ArcDown.ToFile.FileName, Array.Empty<object>());
						}
						string percent = "-% ";
						string counts = "(0/0)";
						string percentSinceReport = "-% ";
						string countsSinceReport = "(0/0)";
						if (loop.LoopStats.TotalDownload != 0)
						{
							percent = string.Format("{0}% ", (int)((double)loop.LoopStats.SucDownload / (double)loop.LoopStats.TotalDownload * 100.0));
							counts = string.Format("({0}/{1})", loop.LoopStats.SucDownload, loop.LoopStats.TotalDownload);
							// The since-last-report columns use the growth over the stored
							// last-report counters. They stay "-% (0/0)" when the total equals its
							// last-report value, which avoids a zero divisor. Example: totals of
							// 50 now and 40 before, with successes of 45 and 36, give "90%
							// (9/10)".
							if (loop.LoopStats.TotalDownloadLastReport != loop.LoopStats.TotalDownload)
							{
								percentSinceReport = string.Format("{0}% ", (int)((double)(loop.LoopStats.SucDownload - loop.LoopStats.SucDownloadLastReport) / (double)(loop.LoopStats.TotalDownload - loop.LoopStats.TotalDownloadLastReport) * 100.0));
								countsSinceReport = string.Format("({0}/{1})", loop.LoopStats.SucDownload - loop.LoopStats.SucDownloadLastReport, loop.LoopStats.TotalDownload - loop.LoopStats.TotalDownloadLastReport);
							}
						}
						if (loop.ArcDown.OpType == 0)
						{
							archiveRows += string.Format("<tr>", Array.Empty<object>());
							archiveRows += string.Format("<td>{0}</td><td>{1}</td><td>{2}{3}</td><td>{4}{5}</td><td>{6}</td>", new object[]
							{
								loop.ArcDown.ArcType.ToString(),
								repeatTime.ToString(),
								percent,
								counts,
								percentSinceReport,
								countsSinceReport,
								storage
							});
							List<DateRange> emptyIntervals = null;
							string intervalCount = "";
							List<string> largestIntervals = new List<string>();
							string intervalList = "";
							// Gaps are searched only for database storage. For file targets the
							// list stays null, which shows as "-".
							if (loop.ArcDown.DownDest == EDestinationStahovani.DataBase)
							{
								emptyIntervals = this.GetMissingRecords(loop.ArcDown.ArcType, loop.ArcDown.OpType, devman, 24, loop.ArcDown.DB, loop.Session);
							}
							if (emptyIntervals != null)
							{
								intervalCount = emptyIntervals.Count.ToString();
								if (emptyIntervals.Count > 0)
								{
									// Length of each empty interval in ticks, compared below to
									// pick the largest.
									long[] lengths = new long[emptyIntervals.Count];
									for (int i = 0; i < emptyIntervals.Count; i++)
									{
										lengths[i] = emptyIntervals[i].DateMax.Ticks - emptyIntervals[i].DateMin.Ticks;
									}
									// Interval j is kept when at most five intervals, itself
									// included, are not shorter than it. With lengths 10, 8, 8, 5,
									// 3, 2 and 1, the first five are kept and 2 and 1 are dropped.
									// Kept intervals stay in their original order.
									for (int j = 0; j < emptyIntervals.Count; j++)
									{
										int shorterCount = 0;
										for (int k = 0; k < emptyIntervals.Count; k++)
										{
											if (lengths[j] > lengths[k])
											{
												shorterCount++;
											}
										}
										if (emptyIntervals.Count - shorterCount <= 5)
										{
											// Each interval is printed in local time as
											// "day.month. time - day.month. time", with the time
											// in the current culture's long time format.
											largestIntervals.Add(string.Format("{0}.{1}. {2} - {3}.{4}. {5}", new object[]
											{
												emptyIntervals[j].DateMin.ToLocalTime().Day,
												emptyIntervals[j].DateMin.ToLocalTime().Month,
												emptyIntervals[j].DateMin.ToLocalTime().ToLongTimeString(),
												emptyIntervals[j].DateMax.ToLocalTime().Day,
												emptyIntervals[j].DateMax.ToLocalTime().Month,
												emptyIntervals[j].DateMax.ToLocalTime().ToLongTimeString()
											}));
										}
									}
								}
								if (largestIntervals != null)
								{
									// Each listed interval is followed by ", ", the last one
									// included.
									foreach (string interval in largestIntervals)
									{
										intervalList += interval;
										intervalList += string.Format(", ", Array.Empty<object>());
									}
								}
								else if (loop.ArcDown.ArcType != EArchiveType.Main)
								{
									intervalList += Resources.GlobalTR.NotSupported;
								}
								else
								{
									intervalList += "-";
								}
							}
							else
							{
								intervalCount = "-";
								if (loop.ArcDown.ArcType != EArchiveType.Main)
								{
									intervalList += Resources.GlobalTR.NotSupported;
								}
								else
								{
									intervalList += "-";
								}
							}
							// The two gap columns are added only when the intervals header is
							// used, so each row matches the header chosen below.
							if (hasMainArchive)
							{
								archiveRows += string.Format("<td>{0}</td><td>{1}</td>", intervalCount, intervalList);
							}
							archiveRows += string.Format("</tr>", Array.Empty<object>());
						}
						else if (loop.ArcDown.OpType == 1)
						{
							actDataRows += string.Format("<tr>", Array.Empty<object>());
							actDataRows += string.Format("<td>{0}</td><td>{1}</td><td>{2}{3}</td><td>{4}{5}</td><td>{6}</td>", new object[]
							{
								Resources.GlobalTR.ActData,
								repeatTime.ToString(),
								percent,
								counts,
								percentSinceReport,
								countsSinceReport,
								storage
							});
							actDataRows += string.Format("</tr>", Array.Empty<object>());
						}
						else if (loop.ArcDown.OpType == 2)
						{
							string addresses = "";
							if (loop.ArcDown.DeviceAddresses != null && loop.ArcDown.DeviceAddresses.Count > 0)
							{
								foreach (byte address in loop.ArcDown.DeviceAddresses)
								{
									if (addresses == "")
									{
										addresses += string.Format("{0}", address);
									}
									else
									{
										addresses += string.Format(", {0}", address);
									}
								}
							}
							else
							{
								addresses = "-";
							}
							// Placeholder 2, the repeat time, is not used, so the row has the five
							// columns of devicesHeader.
							devicesRows += string.Format("<tr><td>{0}</td><td>{1}</td><td>{3}{4}</td><td>{5}{6}</td><td>{7}</td></tr>", new object[]
							{
								Resources.GlobalTR.ActData,
								addresses,
								repeatTime.ToString(),
								percent,
								counts,
								percentSinceReport,
								countsSinceReport,
								storage
							});
						}
					}
				}
				result += title;
				// A table is emitted only when it has rows. The actual-data table shares the
				// simple header, so it never has gap columns.
				if (archiveRows.Length > 0)
				{
					if (hasMainArchive)
					{
						result += intervalsHeader + archiveRows + string.Format("</table>", Array.Empty<object>());
					}
					else
					{
						result += simpleHeader + archiveRows + string.Format("</table>", Array.Empty<object>());
					}
				}
				if (actDataRows.Length > 0)
				{
					result += simpleHeader + actDataRows + string.Format("</table>", Array.Empty<object>());
				}
				if (devicesRows.Length > 0)
				{
					result += devicesHeader + devicesRows + string.Format("</table>", Array.Empty<object>());
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the empty intervals of the archive between hours hours ago and now, in UTC, or
		/// null when they cannot be found. Only type-0 operations on the main archive are handled.
		/// Other types, a null session or any exception give null, which the caller shows as "-"
		/// instead of a count.
		/// </summary>
		private List<DateRange> GetMissingRecords(EArchiveType ArcType, int OperType, DeviceManager devman, int hours, ToDB DB, Session ssn)
		{
			DateTime now = DateTime.Now;
			now = now.ToUniversalTime();
			// The start and end of the window come from two separate clock readings, both
			// converted to UTC.
			DateTime since = now.AddHours(-(double)hours);
			now = DateTime.Now;
			DateTime until = now.ToUniversalTime();
			List<DateRange> intervals = null;
			Type archiveType = null;
			SmpMeasNameDB measName = null;
			if (OperType == 0)
			{
				if (ArcType != EArchiveType.Main)
				{
					return null;
				}
				archiveType = typeof(SmpArchiveMainDB);
			}
			else
			{
				return null;
			}
			if (ssn == null)
			{
				return null;
			}
			try
			{
				// The object, identification and measurement name are built from the device's
				// notebook and identification and passed through the EnvisBusiness Add methods in
				// this order, each result feeding the next. getEmptyIntervals queries by the final
				// measurement name.
				SmpObjectDB obj = new SmpObjectDB(devman.notebookSMP.objekt, ssn);
				obj = (devman.envisBusiness as EnvisBusiness).AddObject(obj);
				SmpIdentifyDB identify = new SmpIdentifyDB(devman.ident.toByteArray(), ssn, obj);
				identify = (devman.envisBusiness as EnvisBusiness).AddIdentify(identify);
				measName = new SmpMeasNameDB(devman.notebookSMP.measName, ssn, identify);
				measName = (devman.envisBusiness as EnvisBusiness).AddMeasName(measName);
				if (archiveType != null)
				{
					intervals = ServiceBll.getEmptyIntervals(ssn, archiveType, measName, since, until);
				}
			}
			catch (Exception)
			{
				// Any failure in the chain, such as missing notebook data or a business object
				// that is not an EnvisBusiness, ends here as null.
				return null;
			}
			return intervals;
		}

		/// <summary>
		/// Writes every configuration structure in the message to the device and replies with the
		/// outcome. The &amp;= operator does not short-circuit, so every structure is written even
		/// after one fails. success starts true, so when the device, body or structures are missing
		/// nothing is written and the reply still reports success and triggers re-identification.
		/// </summary>
		private void SetConfig(Msg Mes)
		{
			bool success = true;
			DeviceManager devMgr = this.DevList.GetDevMgr(Mes.hd.Device);
			if (devMgr != null && Mes.bd != null && Mes.bd.ListQuadetorStructure != null && Mes.bd.ListQuadetorStructure.Count > 0)
			{
				foreach (QuadetorStructure structure in Mes.bd.ListQuadetorStructure)
				{
					success &= devMgr.SetData(structure);
				}
			}
			// The request body is replaced, so the reply carries only the result text and not the
			// configuration.
			Mes.bd = new MsgBody();
			if (success)
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice;
				this.DevList.Reidentify(Mes.hd.Device);
			}
			else
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.ErrorWhileSettingTheDevice;
			}
			this.queues.SerializeAndSend(Mes);
		}

		/// <summary>
		/// Writes the modem init string and then the configuration; both must be present. success
		/// starts false here, so a missing device or part gives the error reply. The second write
		/// runs even if the first fails.
		/// </summary>
		private void SetSmpConfig(Msg Mes)
		{
			bool success = false;
			DeviceManager devMgr = this.DevList.GetDevMgr(Mes.hd.Device);
			if (devMgr != null && Mes.bd != null && Mes.bd.SmpConfig != null && Mes.bd.SmpModemInitString != null)
			{
				success = devMgr.SetData(Mes.bd.SmpModemInitString);
				success &= devMgr.SetData(Mes.bd.SmpConfig);
			}
			Mes.bd = new MsgBody();
			if (success)
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice;
				this.DevList.Reidentify(Mes.hd.Device);
			}
			else
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.ErrorWhileSettingTheDevice;
			}
			this.queues.SerializeAndSend(Mes);
		}

		/// <summary>
		/// Same pattern: the notebook is written before the archive configuration, both are
		/// required, and both writes always run.
		/// </summary>
		private void SetSmpArcConfig(Msg Mes)
		{
			bool success = false;
			DeviceManager devMgr = this.DevList.GetDevMgr(Mes.hd.Device);
			if (devMgr != null && Mes.bd != null && Mes.bd.SmpNotebook != null && Mes.bd.SmpArcConfig != null)
			{
				success = devMgr.SetData(Mes.bd.SmpNotebook);
				success &= devMgr.SetData(Mes.bd.SmpArcConfig);
			}
			Mes.bd = new MsgBody();
			if (success)
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice;
				this.DevList.Reidentify(Mes.hd.Device);
			}
			else
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.ErrorWhileSettingTheDevice;
			}
			this.queues.SerializeAndSend(Mes);
		}

		/// <summary>
		/// Writes the electricity-meter configuration before the general configuration; both are
		/// required.
		/// </summary>
		private void SetSmpJaltaroConfig(Msg Mes)
		{
			bool success = false;
			DeviceManager devMgr = this.DevList.GetDevMgr(Mes.hd.Device);
			if (devMgr != null && Mes.bd != null && Mes.bd.SmpConfig != null && Mes.bd.SmpElectricityMeterConfig != null)
			{
				success = devMgr.SetData(Mes.bd.SmpElectricityMeterConfig);
				success &= devMgr.SetData(Mes.bd.SmpConfig);
			}
			Mes.bd = new MsgBody();
			if (success)
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice;
				this.DevList.Reidentify(Mes.hd.Device);
			}
			else
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.ErrorWhileSettingTheDevice;
			}
			this.queues.SerializeAndSend(Mes);
		}

		/// <summary>
		/// Single-part handler: writes only the install configuration, and replies with the error
		/// text when the device or configuration is missing or the write fails.
		/// </summary>
		private void SetSmpInstallConfig(Msg Mes)
		{
			bool success = false;
			DeviceManager devMgr = this.DevList.GetDevMgr(Mes.hd.Device);
			if (devMgr != null && Mes.bd != null && Mes.bd.SmpInstallConfig != null)
			{
				success = devMgr.SetData(Mes.bd.SmpInstallConfig);
			}
			Mes.bd = new MsgBody();
			if (success)
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice;
				this.DevList.Reidentify(Mes.hd.Device);
			}
			else
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.ErrorWhileSettingTheDevice;
			}
			this.queues.SerializeAndSend(Mes);
		}

		/// <summary>
		/// Writes only the output configuration, using the same reply and re-identify pattern.
		/// </summary>
		private void SetSmpOutputConfig(Msg Mes)
		{
			bool success = false;
			DeviceManager devMgr = this.DevList.GetDevMgr(Mes.hd.Device);
			if (devMgr != null && Mes.bd != null && Mes.bd.SmpOutputConfig != null)
			{
				success = devMgr.SetData(Mes.bd.SmpOutputConfig);
			}
			Mes.bd = new MsgBody();
			if (success)
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice;
				this.DevList.Reidentify(Mes.hd.Device);
			}
			else
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.ErrorWhileSettingTheDevice;
			}
			this.queues.SerializeAndSend(Mes);
		}

		/// <summary>
		/// Writes only the power-quality settings; a missing part or a failed write gives the error
		/// reply.
		/// </summary>
		private void SetSmpPqSettings(Msg Mes)
		{
			bool success = false;
			DeviceManager devMgr = this.DevList.GetDevMgr(Mes.hd.Device);
			if (devMgr != null && Mes.bd != null && Mes.bd.SmpPqSettings != null)
			{
				success = devMgr.SetData(Mes.bd.SmpPqSettings);
			}
			Mes.bd = new MsgBody();
			if (success)
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice;
				this.DevList.Reidentify(Mes.hd.Device);
			}
			else
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.ErrorWhileSettingTheDevice;
			}
			this.queues.SerializeAndSend(Mes);
		}

		/// <summary>
		/// Writes the whole configuration object from SmyzConfig as a single block.
		/// </summary>
		private void SetSmyzInstallConfig(Msg Mes)
		{
			bool success = false;
			DeviceManager devMgr = this.DevList.GetDevMgr(Mes.hd.Device);
			if (devMgr != null && Mes.bd != null && Mes.bd.SmyzConfig != null)
			{
				success = devMgr.SetData(Mes.bd.SmyzConfig);
			}
			Mes.bd = new MsgBody();
			if (success)
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice;
				this.DevList.Reidentify(Mes.hd.Device);
			}
			else
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.ErrorWhileSettingTheDevice;
			}
			this.queues.SerializeAndSend(Mes);
		}

		/// <summary>
		/// Writes the configuration and then the notebook; the second write runs even when the
		/// first fails.
		/// </summary>
		private void SetSmyzArcConfig(Msg Mes)
		{
			bool success = false;
			DeviceManager devMgr = this.DevList.GetDevMgr(Mes.hd.Device);
			// The guard checks SmyzConfig, which is what gets written.
			if (devMgr != null && Mes.bd != null && Mes.bd.SmyzConfig != null && Mes.bd.SmpNotebook != null)
			{
				success = devMgr.SetData(Mes.bd.SmyzConfig);
				success &= devMgr.SetData(Mes.bd.SmpNotebook);
			}
			Mes.bd = new MsgBody();
			if (success)
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice;
				this.DevList.Reidentify(Mes.hd.Device);
			}
			else
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.ErrorWhileSettingTheDevice;
			}
			this.queues.SerializeAndSend(Mes);
		}

		/// <summary>
		/// Writes only the tariff block from SmyzJaltaroTarif.
		/// </summary>
		private void SetSmyzJaltaroConfig(Msg Mes)
		{
			bool success = false;
			DeviceManager devMgr = this.DevList.GetDevMgr(Mes.hd.Device);
			if (devMgr != null && Mes.bd != null && Mes.bd.SmyzJaltaroTarif != null)
			{
				success = devMgr.SetData(Mes.bd.SmyzJaltaroTarif);
			}
			Mes.bd = new MsgBody();
			if (success)
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice;
				this.DevList.Reidentify(Mes.hd.Device);
			}
			else
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.ErrorWhileSettingTheDevice;
			}
			this.queues.SerializeAndSend(Mes);
		}

		/// <summary>
		/// Writes only the output configuration from SmyzOutputConfig.
		/// </summary>
		private void SetSmyzOutputConfig(Msg Mes)
		{
			bool success = false;
			DeviceManager devMgr = this.DevList.GetDevMgr(Mes.hd.Device);
			if (devMgr != null && Mes.bd != null && Mes.bd.SmyzOutputConfig != null)
			{
				success = devMgr.SetData(Mes.bd.SmyzOutputConfig);
			}
			Mes.bd = new MsgBody();
			if (success)
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice;
				this.DevList.Reidentify(Mes.hd.Device);
			}
			else
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.ErrorWhileSettingTheDevice;
			}
			this.queues.SerializeAndSend(Mes);
		}

		/// <summary>
		/// Writes only NovConfig; the device is re-identified only after a successful write.
		/// </summary>
		private void SetNovarConfig(Msg Mes)
		{
			bool success = false;
			DeviceManager devMgr = this.DevList.GetDevMgr(Mes.hd.Device);
			if (devMgr != null && Mes.bd != null && Mes.bd.NovConfig != null)
			{
				success = devMgr.SetData(Mes.bd.NovConfig);
			}
			Mes.bd = new MsgBody();
			if (success)
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice;
				this.DevList.Reidentify(Mes.hd.Device);
			}
			else
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.ErrorWhileSettingTheDevice;
			}
			this.queues.SerializeAndSend(Mes);
		}

		/// <summary>
		/// Writes only SmlmnConfig, using the same reply pattern as the handlers above.
		/// </summary>
		private void SetSmlmnConfig(Msg Mes)
		{
			bool success = false;
			DeviceManager devMgr = this.DevList.GetDevMgr(Mes.hd.Device);
			if (devMgr != null && Mes.bd != null && Mes.bd.SmlmnConfig != null)
			{
				success = devMgr.SetData(Mes.bd.SmlmnConfig);
			}
			Mes.bd = new MsgBody();
			if (success)
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice;
				this.DevList.Reidentify(Mes.hd.Device);
			}
			else
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.ErrorWhileSettingTheDevice;
			}
			this.queues.SerializeAndSend(Mes);
		}
	}
}
