/*
 * Routines on TestFunction that write test data through the main form's data source and time
 * background work, writing results to the form title, the clipboard or a message box.
 * CreateArcLoop adds one device with four archive loops to the stored loop list inside a single
 * transaction. TestLock and its worker hold and contend for a row lock on that list.
 * CreateOscillogramCea writes a synthetic sine archive to a file store. The others time zip
 * writes, parallel loops, background workers, device-log inserts and concurrent MAC-range
 * allocation, several on worker threads with their own sessions, and many discard exceptions.
 */
using DevExpress.Xpo;
using ENVIS.Business;
using ENVIS.Facade;
using ENVIS.Model;
using ENVIS.Model.Device;
using ENVIS.Model.Fast;
using ICSharpCode.SharpZipLib.Zip;
using QUADETOR.Communication;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Xpo;
using Meziantou.Framework.Win32;
using Microsoft.Data.SqlClient;
using Resources;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;
using ENVIS.Business.Settings;
using DevExpress.XtraCharts;

namespace ENVIS.App {
	public partial class TestFunction {
		/// <summary>
		/// Registers one fixed device URL with four archive loops. It does nothing if an equal
		/// device is already in the loop list. The list update, the loop settings and the status
		/// records all run in one transaction, which is committed in finally only while lck is
		/// still true.
		/// </summary>
		public void CreateArcLoop() {
			bool lck = false;
			var ds = MainForm.dataSource;
			UniDataStore ds1 = null;
			Session session = null;
			try {
				ds = MainForm.dataSource;
				ds1 = ds.DataStore;
				session = DBDataSource.GetSessionFromDS(ds.DefaultSession);
				DeviceUrl du = new DeviceUrl("tcp://10.20.30.40:1234/1");
				// The flag is set after BeginTransactionG succeeds, so the finally block commits
				// only an open transaction.
				ds1.BeginTransactionG(session);
				lck = true;
				// The stored list is parsed into a tree under the "ARCLOOP" tag. A null root means
				// no list exists yet, so a new empty root is used.
				Stream s = ds.LoadSetting<ENVISSettings>("DS.ArcloopList", out var dt, true, session);
				SettingTreeNode root = SettingTreeNode.LoadNodes(s, "ARCLOOP");
				if (root == null)
					root = new SettingTreeNode();
				else {
					// Compares the URL of each top-level node with du through isSameDevice, so a
					// duplicate stops the method before anything is written.
					foreach (SettingTreeNode node in root.Nodes) {
						DeviceUrl du1 = new DeviceUrl(node.Data);
						if (du.isSameDevice(du1)) {
							// Rolls back here and clears lck, so the finally block does not call
							// CommitTransactionG after this return.
							ds1.RollBackTransactionG(session);
							lck = false;
							AdvancedMessageBox.Show(m, GlobalTR.DeviceIsAlreadyInList, GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
					}
				}
				// The four loops share the URL, byte limit and time to live, and differ only in
				// loop ID, archive type and sample statistics.
				RunningArcloop al1 = new RunningArcloop {
					DevUrl = du, ArcDown = new ArcDown { LoopID = 1, ArcType = EArchiveType.LongTermHistory_p24, bytelimit = 512, TimeToLive = 180 }, LoopStats = new LoopStats { TotalDownload = 2, SucDownload = 1 },
				}, al2 = new RunningArcloop {
					DevUrl = du, ArcDown = new ArcDown { LoopID = 2, ArcType = EArchiveType.ShortTermHistory180sec, bytelimit = 512, TimeToLive = 180 }, LoopStats = new LoopStats { TotalDownload = 3, SucDownload = 2 },
				}, al3 = new RunningArcloop {
					DevUrl = du, ArcDown = new ArcDown { LoopID = 3, ArcType = EArchiveType.MonthlyProfiles, bytelimit = 512, TimeToLive = 180 }, LoopStats = new LoopStats { TotalDownload = 4, SucDownload = 3 },
				}, al4 = new RunningArcloop {
					DevUrl = du, ArcDown = new ArcDown { LoopID = 4, ArcType = EArchiveType.ArchivesEvent, bytelimit = 512, TimeToLive = 180 }, LoopStats = new LoopStats { TotalDownload = 5, SucDownload = 4 },
				};
				// The statistics are taken off each loop before the XML serialization below, so
				// the .Arcloop setting holds only the loop definition. The statistics are saved
				// separately as status records under the same name at 110-113.
				LoopStats ls1 = al1.LoopStats, ls2, ls3, ls4;
				al1.LoopStats = null;
				ls2 = al2.LoopStats;
				al2.LoopStats = null;
				ls3 = al3.LoopStats;
				al3.LoopStats = null;
				ls4 = al4.LoopStats;
				al4.LoopStats = null;
				// Each GUID name keys both a loop's setting and its status record, and becomes the
				// name of the loop's child node.
				string name1 = Guid.NewGuid().ToString(), name2 = Guid.NewGuid().ToString(), name3 = Guid.NewGuid().ToString(), name4 = Guid.NewGuid().ToString();
				var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(RunningArcloop));
				// Each setting stream is closed by its using block as soon as the loop has been
				// serialized into it.
				using (var fs = s = ds.SaveSetting<ENVISSettings>(name1 + ".Arcloop", null, null))
					xmlSerializer.Serialize(fs, al1);
				using (var fs = s = ds.SaveSetting<ENVISSettings>(name2 + ".Arcloop", null, null))
					xmlSerializer.Serialize(fs, al2);
				using (var fs = s = ds.SaveSetting<ENVISSettings>(name3 + ".Arcloop", null, null))
					xmlSerializer.Serialize(fs, al3);
				using (var fs = s = ds.SaveSetting<ENVISSettings>(name4 + ".Arcloop", null, null))
					xmlSerializer.Serialize(fs, al4);
				string id = Guid.NewGuid().ToString();
				// The device node is named by a fresh id, holds the URL string as data and hangs
				// under the loaded root, so existing entries are kept.
				SettingTreeNode nd = new SettingTreeNode(id, du.UrlString, root);
				// Child data is "0," followed by the archive type as a byte, so each loop node
				// records its archive type without reading the loop setting.
				new SettingTreeNode(name1, 0 + "," + (byte)al1.ArcDown.ArcType, nd);
				new SettingTreeNode(name2, 0 + "," + (byte)al2.ArcDown.ArcType, nd);
				new SettingTreeNode(name3, 0 + "," + (byte)al3.ArcDown.ArcType, nd);
				new SettingTreeNode(name4, 0 + "," + (byte)al4.ArcDown.ArcType, nd);
				// Writes the whole tree back, including the entries loaded at 59 and the new
				// device node.
				root.SaveNodes(ds.SaveSetting<ENVISSettings>("DS.ArcloopList", null, session), "ARCLOOP");
				var xs = new System.Xml.Serialization.XmlSerializer(typeof(LoopStats));
				ds.SaveSetting(new ENVISStatus(session) { Name = name1 + ".Arcloop", Data = QUADETORConvert.SerializeToBytes(xs, ls1) }, session);
				ds.SaveSetting(new ENVISStatus(session) { Name = name2 + ".Arcloop", Data = QUADETORConvert.SerializeToBytes(xs, ls2) }, session);
				ds.SaveSetting(new ENVISStatus(session) { Name = name3 + ".Arcloop", Data = QUADETORConvert.SerializeToBytes(xs, ls3) }, session);
				ds.SaveSetting(new ENVISStatus(session) { Name = name4 + ".Arcloop", Data = QUADETORConvert.SerializeToBytes(xs, ls4) }, session);
				// Builds a device identification record and saves its extended byte form as
				// "<id>.ArcUrl", tied to the device node through the same id.
				byte[] sms = null;
				var sm = new SmpIdentifyDB();
				sm.DeviceNo = 666;
				sm.SoftwareModules = 128;
				sm.Identifycation = new CIdentification(80, 13056, 512, 0, 0, 4, 0, 0);
				sm.Identifycation.SetByIdent(sm);
				sm.Archives = 2196;
				sms = sm.ToByteArrayExtended().bytes;
				ds.SaveSetting(new ENVISStatus(session) { Name = id + ".ArcUrl", Data = sms }, session);
			} catch (Exception ex) {
				// A failure after the transaction opened rolls it back and clears lck, so the
				// finally block does not commit it.
				log.Error(ex);
				if (lck == true) {
					ds1.RollBackTransactionG(session);
					lck = false;
				}
			} finally {
				if (lck == true)
					ds1.CommitTransactionG(session);
			}
		}

		/// <summary>
		/// Opens a transaction, takes an exclusive lock on the DS.ArcloopList row and updates the
		/// row. It then starts a worker that asks for the same lock from another session. The
		/// worker's query waits until the commit 10 seconds later, or until its command timeout.
		/// </summary>
		public void TestLock() {
			var session = DBDataSource.GetSessionFromDS(MainForm.dataSource.DefaultSession);
			UniDataStore dds = MainForm.dataSource.DataStore;
			dds.BeginTransactionG(session);
			// The XLOCK hint keeps the exclusive row lock until the transaction ends, not just for
			// this statement.
			session.ExecuteScalar("SELECT [Modified] FROM [ENVISSettings] WITH(XLOCK, ROWLOCK) WHERE [Name]='DS.ArcloopList'");
			session.ExecuteNonQuery("UPDATE [ENVISSettings] SET [Modified] = CURRENT_TIMESTAMP WHERE[Name] = 'DS.ArcloopList'");
			BackgroundWorker bw1 = new BackgroundWorker();
			bw1.DoWork += new DoWorkEventHandler(BwLock_DoWork);
			bw1.RunWorkerAsync();
			Thread.Sleep(10000);
			dds.CommitTransactionG(session);
		}

		/// <summary>
		/// Saves one TestC1X and two TestC2X objects through the default session. Any exception is
		/// discarded.
		/// </summary>
		public void TestTest() {
			try {
				var session = Session.DefaultSession;
				var r1 = new TestC1X(session);
				r1.Name = "A";
				r1.Data = new byte[1];
				r1.Save();
				var r2 = new TestC2X(session);
				r2.Name = "B";
				r2.Data = new byte[1] { 1 };
				r2.Save();
				r2 = new TestC2X(session);
				r2.Name = "C";
				r2.Data = new byte[1] { 2 };
				r2.Save();
			} catch (Exception ex) { }
		}

		private void BwLock_DoWork(object sender, DoWorkEventArgs e) {
			var ds1 = MainForm.dataSource.DataStore;
			// Uses a new session rather than the one holding the lock, so this query contends for
			// the row lock.
			Session session = MainForm.dataSource.NewSession() as Session;
			session.ExecuteScalar("SELECT [Modified] FROM [ENVISSettings] WITH(XLOCK, ROWLOCK) WHERE [Name]='DS.ArcloopList'");
			session.Dispose();
		}

		/// <summary>
		/// Copies the selected measurement into a new file store and defines an archive with six
		/// header values and one float array. It then appends 300 rows of a 50 Hz sine through an
		/// appender and finishes both appender and store.
		/// </summary>
		public void CreateOscillogramCea() {
			UniDataStore ds1 = null;
			UniAppender app = null;
			try {
				ds1 = new UniDataStoreFile(@"d:\C#\TMP\xxx.cea");
				Session session = DBDataSource.GetSessionFromDS(MainForm.dataSource.DefaultSession);
				SmpMeasNameDB mn = m.panelDataNavig.MeasureSelected;
				mn = ds1.SaveRecord(mn);
				ushort spp = 288;
				// 288 samples per period over 10 periods gives 2880 samples per row. The sample
				// rate is 288 * 50 = 14400 Hz.
				int samples = spp * 10;
				float Freq = 50f, SR = spp * Freq;
				UniArchiveDefinition ad = new UniArchiveDefinition(
					new UniTypeDescription() {
						Props = {
							new UniPropDesc(typeof(DateTime), "Time of event", "s", "Time", null, 1f, DataTypeEnum.UChar, 0, 0, 1) { BigEndian = true },
							new UniPropDesc(typeof(ushort), "Samples per Period", "", null, null, 1f, DataTypeEnum.UChar, 0, 0, 1) { BigEndian = true },
							new UniPropDesc(typeof(float), "Sample Rate", "Hz", null, null, 1f, DataTypeEnum.UChar, 0, 0, 1) { BigEndian = true },
							new UniPropDesc(typeof(ushort), "Skip", "", null, null, 1f, DataTypeEnum.UChar, 0, 0, 1) { BigEndian = true },
							new UniPropDesc(typeof(uint), "Flags", "", null, null, 1f, DataTypeEnum.UChar, 0, 0, 1) { BigEndian = true },
							new UniPropDesc(typeof(ulong), "Flow", "", null, null, 1f, DataTypeEnum.UChar, 0, 0, 1) { BigEndian = true },
							new UniPropDesc(typeof(float[]), "u1", "V", "u", null, 1f, DataTypeEnum.UChar, 0, 0, (ushort)samples) { BigEndian = true }
						}
					}, session
				);
				ad = ds1.SaveArchiveDef(ad);
				var archiveType = ad.CreateType();
				// Looks up the generated type's properties by their "_C" names, and gets a setter
				// for the u_u1 field that takes the raw big-endian bytes.
				var pSpp = PropertyDescEx.GetByName2("Samples per Period_C", archiveType);
				var pSR = PropertyDescEx.GetByName2("Sample Rate_C", archiveType);
				var pSkip = PropertyDescEx.GetByName2("Skip_C", archiveType);
				var pFlags = PropertyDescEx.GetByName2("Flags_C", archiveType);
				var pFlow = PropertyDescEx.GetByName2("Flow_C", archiveType);
				var pValues = FieldAcces.GetFieldSetDelegate<byte[]>(archiveType.GetField("u_u1"));

				app = new UniAppender(mn, ad, 11, 200, ds1, session, 0, false);
				UniArchiveBase arc;
				var t1 = DateTime.UtcNow;
				// 2880 floats * 4 bytes = 11520 bytes. The buffer is reused for every row, and its
				// counter is reset at 211.
				ByteArray ba = new ByteArray(samples * 4);
				for (int testi = 0; testi < 300; testi++) {
					ba.counter = 0;
					// Sample j is sin(2π·50·j/14400) = sin(2π·j/288), so each row holds exactly
					// ten periods. The amplitude grows from 230 on row 0 to 529 on row 299.
					for (int testj = 0; testj < samples; testj++) ba.append_float_BE((230 + testi) * (float)Math.Sin(2 * Math.PI * Freq * testj / SR));
					arc = Activator.CreateInstance(archiveType, session) as UniArchiveBase;
					arc.Time = t1;
					pSpp.SetValue(arc, spp);
					pSR.SetValue(arc, SR);
					pSkip.SetValue(arc, (ushort)0);
					pFlags.SetValue(arc, (uint)0);
					pFlow.SetValue(arc, (ulong)0);
					// The field gets the shared buffer itself, which is safe here because
					// toByteArray serializes the row before 212 overwrites the buffer.
					pValues(arc, ba.bytes);
					app.AddRow(arc.toByteArray(), out var rs);
					// Rows are 200 ms apart, so 300 rows span 59.8 s from the first timestamp.
					t1 = t1.AddMilliseconds(200);
				}
				app.Finish();
				ds1.Finish();
			} catch (Exception ex) {
			} finally {
				if (app != null) app.Finish();
				if (ds1 != null) ds1.Finish();
			}
		}

		/// <summary>
		/// Expects names shaped like "dd.MM.yyyy HH:mm - dd.MM.yyyy HH:mm &lt;text&gt; [..." and
		/// keeps only &lt;text&gt;. Names shorter than 35 characters are skipped.
		/// </summary>
		public void FixRecordNames() {
			var records = MainForm.dataSource.GetRecords();
			// Only names containing '[' are considered. The doc comment above describes the shape
			// that is parsed.
			var dtr = records.Where(a => a.measName.Contains('[')).ToArray();
			string s;
			var di = CultureInfo.CurrentCulture.DateTimeFormat;
			DateTime dt1, dt2;
			int i;
			foreach (var r in dtr) {
				s = r.measName;
				// The second date starts at 19: 16 characters of the first date plus the
				// 3-character separator. 19 + 16 = 35 is why the length check is 35.
				if (s.Length >= 35 && DateTime.TryParseExact(s.Substring(0, 16), "dd.MM.yyyy HH:mm", di, DateTimeStyles.None, out dt1) && DateTime.TryParseExact(s.Substring(19, 16), "dd.MM.yyyy HH:mm", di, DateTimeStyles.None, out dt2)) {
					i = s.IndexOf('[');
					if (i > 30) {
						// The text starts at 36, which is the two 16-character dates, a
						// 3-character separator, and one more character. It ends one character
						// before '['.
						s = s.Substring(36, i - 37);
						// Example: with '[' at 45, Substring(36, 8) keeps characters 36 to 43 and
						// drops the character at 44 just before '['.
						r.measName = s;
						r.Save();
					}
				}
			}
		}

		/// <summary>
		/// Looks up a record by a five-level path for an identification with device number 7 and
		/// the given device and props types, using the default session. The result is discarded.
		/// </summary>
		public void TestGetRecordByPath() {
			var sm = new SmpIdentify {
				DeviceNo = 7
			};
			sm.Identifycation.deviceType = 0x3000;
			sm.Identifycation.propsType = EPropsType.PA6_FirstVersion;
			MainForm.dataSource.GetRecordByPath(["A", "B", "C", "D", "E"], sm, "F", Session.DefaultSession);
		}

		/// <summary>
		/// Loads the SmpIdentifyDB with key 1 and saves ulong.MaxValue in Archives, so it stores
		/// the largest unsigned 64-bit value.
		/// </summary>
		public void TestBIGINT() {
			var sidb = DevExpress.Xpo.Session.DefaultSession.GetObjectByKey<SmpIdentifyDB>(1);
			sidb.Archives = ulong.MaxValue;
			sidb.Save();
		}

		/// <summary>
		/// Lists the credentials matching a wildcard target and sorts them oldest first by
		/// LastWritten. It then writes ten targets ending in %1 to %10, whose user name and secret
		/// are the index, persisted for the local machine.
		/// </summary>
		public void TestCredential() {
			try {
				var cs = CredentialManager.EnumerateCredentials($"ENVIS%devhost.example\\SQL2017*").ToList();
				cs.Sort((a, b) => a.LastWritten.CompareTo(b.LastWritten));
				for (int i = 1; i <= 10; i++) CredentialManager.WriteCredential($"ENVIS%devhost.example\\SQL2017%{i}", $"{i}", $"{i}", CredentialPersistence.LocalMachine);
			} catch (Exception ex) { }
		}

		/// <summary>
		/// Adds up to ten entries named "0" to "9" to one zip update, each built from the same
		/// 1,000,000,000-byte random buffer. It records how long each Add call takes and stops at
		/// the first error. The report goes to the clipboard.
		/// </summary>
		public void TestZip() {
			try {
				int count = 10;
				byte[] data = new byte[1_000_000_000];
				new Random().NextBytes(data);
				List<TimeSpan> ls = new List<TimeSpan>();
				Stopwatch sw = new Stopwatch();
				StringBuilder sb = new StringBuilder();
				Exception ex;
				using (var zf = ZipFile.Create(@"G:\Test.zip")) {
					zf.BeginUpdate();
					for (int i = 0; i < count; i++) {
						GC.Collect();
						sw.Start();
						ex = AddCreateZip(data, i.ToString(), zf);
						sw.Stop();
						ls.Add(sw.Elapsed);
						sb.AppendLine(sw.Elapsed.ToString());
						if (ex != null) {
							sb.AppendLine(ex.Message);
							break;
						}
						sw.Reset();
						sw.Start();
					}
					// SharpZipLib writes the queued entries during CommitUpdate. If no Add failed,
					// the stopwatch restarted after the last Add keeps running through the commit
					// and the closing of the file, and "end" reports that time.
					zf.CommitUpdate();
				}
				sw.Stop();
				sb.AppendLine("end: " + sw.Elapsed.ToString());
				Clipboard.SetText(sb.ToString());
				GC.Collect();
				GC.Collect();
				GC.Collect();
				GC.Collect();
			} catch (Exception ex) { }
		}

		/// <summary>
		/// Returns null on success and the caught exception otherwise. The entry's stream is read
		/// into data with a single Read call.
		/// </summary>
		private Exception ReadZip(byte[] data, string name, ZipFile zf) {
			try {
				var ze = zf.GetEntry(name);
				using (Stream ss = zf.GetInputStream(ze)) {
					ss.Read(data, 0, data.Length);
				}
				return null;
			} catch (Exception ex) {
				return ex;
			}
		}

		/// <summary>
		/// Returns null on success and the caught exception otherwise. Each call wraps the caller's
		/// array in a new MemoryStream, which reads that array directly.
		/// </summary>
		private Exception AddCreateZip(byte[] data, string name, ZipFile zf) {
			try {
				zf.Add(new StreamDataSource(new MemoryStream(data)), name);
				return null;
			} catch (Exception ex) {
				return ex;
			}
		}

		/// <summary>
		/// Runs 100 busy loops in parallel on up to ProcessorCount threads and shows the elapsed
		/// time in the form title. The second timing follows because Parallel.ForEach returns only
		/// after every iteration has finished.
		/// </summary>
		private void TestParallel2() {
			ParallelLoopResult rs;
			try {
				Stopwatch sw = new Stopwatch();
				sw.Start();
				var data = Enumerable.Range(1, 100).Select(a => (uint)a).ToArray();
				List<TupleC<uint, DateTime>> dateTimes = new List<TupleC<uint, DateTime>>();
				rs = Parallel.ForEach(data, new ParallelOptions { MaxDegreeOfParallelism = Environment.ProcessorCount }, a => {
					try { Thread.CurrentThread.Name = a.ToString(); } catch (Exception ex) { }
					// The loop length is (a % 10 + 1) * 400,000,000: a = 10 spins 400 million
					// times and a = 9 spins 4 billion times, which still fits in uint.
					for (uint j = (a % 10 + 1) * 400_000_000, i = 0; i < j; i++) { }
					dateTimes.Add(new TupleC<uint, DateTime>(a, DateTime.Now));
				});
				sw.Stop();
				m.Text = sw.Elapsed.ToString();
				sw.Reset();
				sw.Start();
				while (!rs.IsCompleted) Thread.Sleep(100);
				sw.Stop();
				m.Text += $"; {sw.Elapsed}";
			} catch (Exception ex) { }
		}

		/// <summary>
		/// Runs 100 rounds. Each round starts a worker that spins for ElapsedMs5 ms and then
		/// cancels a token, while this thread waits on a 500 ms delay bound to that token.
		/// Cancellation makes Wait throw, so the inner catch ends a round at whichever comes first.
		/// </summary>
		private void TestTask() {
			Stopwatch sw = new Stopwatch();
			try {
				sw.Start();
				BackgroundWorker bw;
				for (int i = 0; i < 100; i++) {
					try {
						bw = new BackgroundWorker();
						CancellationTokenSource cts = new CancellationTokenSource();
						bw.DoWork += Bw_DoWork1;
						bw.RunWorkerAsync(cts);
						Task.Delay(GlobalSettings.Milliseconds500, cts.Token).Wait();
					} catch (Exception ex) { }
				}
				sw.Stop();
				m.Text = sw.Elapsed.ToString();
				var dt1 = DateTime.Now;
				var dt2 = dt1;
				// Spins until DateTime.Now changes, so the appended value is the step of the
				// clock's resolution.
				do dt2 = DateTime.Now; while (dt1 == dt2);
				m.Text += $"; {dt2 - dt1}";
			} catch (Exception ex) {
				sw.Stop();
				m.Text = $"{ex.Message} {sw.Elapsed}";
			}
		}

		private void Bw_DoWork1(object sender, DoWorkEventArgs e) {
			CancellationTokenSource cts = e.Argument as CancellationTokenSource;
			Stopwatch sw = new Stopwatch();
			sw.Start();
			do { } while (sw.ElapsedMilliseconds < GlobalSettings.ElapsedMs5);
			sw.Stop();
			cts.Cancel(false);
		}

		private void TestDevice() {
			try {
				var dt1 = new DateTime(2023, 11, 12);
				// DateTime subtraction ignores Kind, so the unspecified dt1 is measured against
				// the UTC epoch as raw ticks. The whole seconds are cast to uint.
				var sec1 = (uint)(dt1 - new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
				var g1 = new Guid([1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 0, 0, 0, 0]);
				var uuid1 = g1.GetUUID(sec1);
				var session = DevExpress.Xpo.Session.DefaultSession;
				var u = MainForm.dataSource.DataStore.UserID;
				var ds = MainForm.dataSource.DataStore as UniDataStoreDB;
				Stopwatch sw = new Stopwatch();
				StringBuilder sb = new StringBuilder();
				string[] exs = [".txt", ".csv", ".pdf", ".ini", ".xls", ".stl", ".cea", ".zip", ".rar", ".sys"];
				// p takes only the value 0, so one device is saved under a fresh GUID and its
				// UUID.
				for (int p = 0; p < 1; p++) {
					sw.Start();
					g1 = Guid.NewGuid();
					uuid1 = g1.GetUUID(sec1);
					ds.SaveDevice(uuid1, g1, 1, 2, p + 1, [1, 2, 3, 4, 5, 6], $"SMY666", $"SMY666 H E L L", dt1, 0, session);
					for (int i = 0; i < 100; i++) {
						var dtl = ds.SaveDeviceLog(uuid1, u, $"Test {i}", (byte)ELogCategory.Info, (byte)ELogType.User, session);
						var data = Encoding.UTF8.GetBytes($"Test XXXX");
						// Log entry i gets i % 10 files, with extensions taken from the start of
						// exs: entry 3 gets .txt, .csv and .pdf. 100 entries give 10 × 45 = 450
						// files.
						for (int j = 0; j < i % 10; j++) ds.SaveDeviceLogFile(dtl, $"Test{p}{exs[j]}", data, session);
					}
					sw.Stop();
					sb.AppendLine(sw.Elapsed.ToString());
					sw.Reset();
				}
				Clipboard.SetText(sb.ToString());
			} catch (Exception ex) {
				// Shows the SQL error number from the exception or its inner exception, and 0 if
				// neither is a SqlException.
				int e = 0;
				if (ex is SqlException sqlEx) {
					e = sqlEx.Number;
				}
				else if (ex.InnerException is SqlException iSqlEx) {
					e = iSqlEx.Number;
				}
				AdvancedMessageBox.Show($"{e}\r\n{ex.Message}", GlobalTR.Information, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void TestReadDevice() {
			try {
				var session = DevExpress.Xpo.Session.DefaultSession;
				(MainForm.dataSource.DataStore as UniDataStoreDB).GetDeviceLogs(null, null, null, null, null, null, null, Guid.Empty, null, null, out _, session);
			} catch (Exception ex) { }
		}

		/// <summary>
		/// Starts four workers at once, each with a different user GUID. This method returns
		/// without waiting for them.
		/// </summary>
		private void TestAddMACRanges() {
			try {
				TestAddMACRangeThread(new Guid("29BF3915-7E35-45FB-929F-0FB1748C2CCF"));
				TestAddMACRangeThread(new Guid("8326276C-06C7-468E-8FF8-2E29ED4C2C7C"));
				TestAddMACRangeThread(new Guid("BFA7E146-5B47-40E2-AC00-D7D4F62D6C28"));
				TestAddMACRangeThread(new Guid("43620259-696A-4090-AA91-FDDC7A18534A"));
			} catch (Exception ex) { }
		}

		private void TestAddMACRangeThread(Guid user) {
			var bw = new BackgroundWorker();
			bw.DoWork += Bw_DoWork2;
			bw.RunWorkerAsync(user);
		}

		/// <summary>
		/// Each worker uses its own session and commits after every allocation of 10, so
		/// allocations from the four workers interleave one transaction at a time. An exception
		/// ends that worker's loop without a report.
		/// </summary>
		private void Bw_DoWork2(object sender, DoWorkEventArgs e) {
			try {
				var u = (Guid)e.Argument;
				var session = MainForm.dataSource.NewSession() as Session;
				var ds = MainForm.dataSource.DataStore as UniDataStoreDB;
				for (int i = 0; i < 10_000; i++) {
					ds.BeginTransaction(session);
					ds.GetNewMacRange(u, 10, session);
					ds.CommitTransaction(session);
				}
			} catch (Exception ex) { }
		}
	}
}
