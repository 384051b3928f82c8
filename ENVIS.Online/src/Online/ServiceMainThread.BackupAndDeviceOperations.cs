/*
 * Handles service-wide housekeeping: moving configuration over from an older versioned install,
 * reloading plugins, saving and restoring a full backup, shutdown persistence, uptime statistics
 * and per-device operation management. The operation lists (devices, archive loops, alarms, time
 * sync, archive patching, gadgets, reports, device status, database backup and export) are shared
 * fields, and most methods here check each one for null before touching it. BackupSave gathers
 * every list's backup into one MsgBody and writes it as Unicode XML. BackupLoad reads that file
 * back, clears devices, reports and gadgets, reloads each list and then restarts the loops on
 * background threads. Running acts as a heartbeat: every five minutes it stamps and saves the
 * statistics, and it records downtime on the first success.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using QUADETOR.Communication.Serial;
using QUADETOR.Communication;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;
using ENVIS.Business;
using ENVIS.Model;
using QUADETOR.Lib.Components;
using System.Data;
using DevExpress.Xpo;
using ENVIS.Facade;
using System.Xml.Serialization;
using log4net;
using System.IO;
using System.Text;
using QUADETOR.Remoting;
using QUADETOR.Structures.SMP;
using System.ServiceProcess;
using ICSharpCode.SharpZipLib.Zip;

namespace ENVIS.Online
{
	public partial class ServiceMainThread
	{
		/// <summary>
		/// Looks for an older install's Configs folder next to this one by stepping the version
		/// suffix down. Example: if ConfigsFolderName is "C:\X 2.5\Configs\", the parent "C:\X 2.5"
		/// ends with " 2.5" and the base is "C:\X". It then tries "C:\X 2.4\Configs", "C:\X
		/// 2.3\Configs" and so on while the version stays at or above 2.0, and finally
		/// "C:\X\Configs". It returns the first folder that holds files, or null.
		/// </summary>
		private string FindOldConfigDir()
		{
			// Counts only files directly inside the folder, so a folder holding only subfolders
			// counts as empty. A missing folder also gives false.
			bool AnyData(string path)
			{
				if(Directory.Exists(path))
				{
					string[] files = Directory.GetFiles(path);
					if(files != null && files.Length > 0)
						return true;
				}
				return false;
			}
			// The trailing backslash is stripped because GetParent of "a\b\" returns "a\b" itself
			// rather than "a".
			string oldConfig = Directory.GetParent(ConfigsFolderName.EndsWith("\\") ? ConfigsFolderName.Remove(ConfigsFolderName.Length - 1) : ConfigsFolderName).ToString();
			float cv;
			// If the version constant fails to parse, cv becomes 2.0, the loop below starts at 1.9
			// and never runs, so only the unversioned folder is tried.
			if(!float.TryParse("2.5", System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo, out cv))
				cv = 2.0f;
			// The invariant culture keeps a dot as the separator, giving " 2.5" and not " 2,5" on
			// systems that use a comma.
			string sv = " " + cv.ToString("0.0", System.Globalization.NumberFormatInfo.InvariantInfo);
			// If the current install is not in a folder named with the version suffix, there is no
			// base name to vary, so no migration is attempted.
			if(oldConfig.EndsWith(sv))
				oldConfig = oldConfig.Remove(oldConfig.Length - sv.Length);
			else
				return null;
			;
			for(cv -= 0.1f; cv >= 2.0f; cv -= 0.1f)
			{
				sv = " " + cv.ToString("0.0", System.Globalization.NumberFormatInfo.InvariantInfo);
				string trg = oldConfig + sv + "\\Configs";
				if(AnyData(trg))
					return trg;
			}
			// Last resort: the same base name with no version suffix at all.
			oldConfig = oldConfig + "\\Configs";
			return AnyData(oldConfig) ? oldConfig : null;
		}

		/// <summary>
		/// msg.bd.Int selects the action. A value of 0 or below skips migration. A value of 1 stops
		/// the old service. A value of 2 also disables its automatic start. When an old folder is
		/// found, it is zipped next to itself and then moved to ConfigsFolderName. NewConfigFolder
		/// is cleared only when nothing throws. Any failure is sent back as a MIGRATECONFIGS
		/// message carrying the old path and the error text.
		/// </summary>
		private void CopyOldConfig(Msg msg)
		{
			// Reading DisplayName throws InvalidOperationException when no service of that name is
			// installed, and that case is treated as nothing to stop.
			void StopService(string name, bool manual)
			{
				using (ServiceController sc = new ServiceController(name))
				{
					try { var a = sc.DisplayName; } catch (InvalidOperationException) { return; }
					if (sc.Status == ServiceControllerStatus.Stopped)
						return;
					if (sc.Status != ServiceControllerStatus.StopPending)
					{
						sc.Stop();
						ServiceLog.Error($"{name} service is stopping.");
					}
					// Waits at most 20 seconds. On timeout, WaitForStatus throws, and the outer
					// catch reports the migration as failed.
					sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 20));
					ServiceLog.Error($"{name} service has been stopped.");
					if (manual)
					{
						// Only automatic-type start modes are switched to Disabled. A service
						// already set to Manual or Disabled is left unchanged.
						ServiceStartMode sm = sc.StartType;
						if (sm != ServiceStartMode.Disabled && sm != ServiceStartMode.Manual)
						{
							ServiceHelper.ChangeStartMode(sc, ServiceStartMode.Disabled);
							ServiceLog.Error($"{name} service start mode set to disabled.");
						}
					}
				};
			}
			try
			{
				int action = msg.bd.Int;
				if (action > 0)
				{
					bool manualStop = action == 2;
					string oldConfigDir = FindOldConfigDir();
					// The result is kept in oldCfgDir so that the failure report below can name
					// the folder even after an exception.
					if (this.oldCfgDir != oldConfigDir)
					{
						ServiceLog.Error("OldConfig path changed from '" + this.oldCfgDir + "' to '" + oldConfigDir + "'.");
						this.oldCfgDir = oldConfigDir;
					}
					if (oldConfigDir != null)
					{
						//old service instance should be an update, and should be stopped
						string oldConfigParent = Directory.GetParent(oldConfigDir).ToString();
						// Reads the version back from the parent folder name. For "C:\X 2.4", the
						// text from one character before the last dot is "2.4", which gives the
						// service name "ENVIS.Online.Service-2.4". Only a single digit before the
						// dot is taken.
						int ix = oldConfigParent.LastIndexOf('.');
						float cv;
						if (ix > 0 && float.TryParse(oldConfigParent.Substring(ix - 1), System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo, out cv))
						{
							StopService("ENVIS.Online.Service-" + cv.ToString("0.0", System.Globalization.NumberFormatInfo.InvariantInfo), manualStop);
						}
						else
						{
							// With no parseable version, the legacy service names are stopped
							// instead.
							StopService("ENVIS.Online", manualStop);
							StopService("ENVIS.Online.Service-1.9", manualStop);
							StopService("ENVIS.Online", manualStop); //second time for DisplayName = "ENVIS.Online.Service-2.5.0" as status sometimes obtained wrongly?
							StopService("ENVIS.Online.Service-1.9", manualStop);
						}

						// The archive is made before the move, so the old folder's contents also
						// survive in a zip named with the local time down to the second. The true
						// argument recurses into subfolders, and a null filter includes every
						// file.
						FastZip zip = new FastZip();
						zip.CreateZip(Directory.GetParent(oldConfigDir).ToString() + @"\Config" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".zip", oldConfigDir, true, null);
						// Directory.Move throws if ConfigsFolderName already exists, and that
						// lands in the catch below.
						Directory.Move(oldConfigDir, ConfigsFolderName);
						ServiceLog.Error("Config was moved from '" + oldConfigDir + "' to '" + ConfigsFolderName + "'");
					}
				}
				//configFolder is no more new, even
				NewConfigFolder = false;
			}
			catch (Exception ex)
			{
				ServiceLog.Error(ex);
				// The incoming message object is reused for the reply, and its body is replaced.
				msg.hd.Req = "MIGRATECONFIGS";
				msg.bd = new MsgBody();
				string emsg = ex.InnerException != null ? (ex.Message + "\r\n" + ex.InnerException.Message) : ex.Message;
				msg.bd.ListString = new List<string> { oldCfgDir, emsg };
				queues.SerializeAndSend(msg);
			}
		}

		/// <summary>
		/// Unloads all plugins, registers the plugin interface types to look for, and loads from a
		/// "plugins" folder beside the startup folder's parent. The reports and gadget plugins are
		/// created only if they are null, so existing instances are kept.
		/// </summary>
		public void ReloadPlugins()
		{
			try
			{
				PluginCollection.UnLoadPlugins();
				PluginCollection.AddPluginsInterface(new Type[] { typeof(ENVIS.Facade.IExportPlugin),
				typeof(ENVIS.Facade.IValueListFunction),typeof(ENVIS.Facade.IReportPlugin),
				typeof(ENVIS.Facade.IBasePanelPlugin),typeof(IOnlineGadgetsPlugin),
				typeof(IOnlineReportsPlugin)});
				PluginCollection.LoadPlugins(Directory.GetParent(System.Windows.Forms.Application.StartupPath).ToString() + @"\plugins\");
				if (ReportsList == null)
					LoadReportsPlugin();
				if (Gadget == null)
					LoadGadgetssPlugin();
			}
			catch (Exception ex)
			{
				ServiceLog.Error("Error in PluginManagerClass", ex);
			}
		}

		#region Backup & Restore

		/// <summary>
		/// Mes.bd.String is the backup file path, and the outcome is reported in
		/// Mes.bd.ServiceMessage. Refresh is paused while lists are cleared and reloaded. Reports
		/// and gadgets are cleared through messages. Report loops are reloaded before devices and
		/// gadget loops after them. Every other list is restored only when the backup holds its
		/// section.
		/// </summary>
		private void BackupLoad(Msg Mes)
		{
			if (Mes == null) return;
			if (Mes.bd == null) return;
			if (string.IsNullOrEmpty(Mes.bd.String))
			{
				Mes.bd.ServiceMessage = Resources.GlobalTR.InvalidFilePath;
				return;
			}
			try
			{

				TextReader reader; MsgBody bd = null;
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(MsgBody));
				// The file is read as UTF-16, which matches the encoding BackupSave writes with.
				using (StreamReader s = new StreamReader(string.Format(Mes.bd.String), System.Text.Encoding.Unicode))
				{
					reader = s;
					bd = (MsgBody)xmlSerializer.Deserialize(reader);
				}
				// An empty deserialization result returns without setting any message.
				if (bd == null) return;
				DevList.PauseRefresh = true;
				// Waits 5 seconds after pausing refresh and 10 seconds after clearing, before
				// devices are reloaded.
				Thread.Sleep(5000);
				if (DevList != null)
					DevList.RemoveAll();
				if (ReportsList != null)
				{
					Msg msgR = new Msg();
					msgR.hd = new MsgHead();
					msgR.hd.Req = "REPORTS_REMOVEALL";
					msgR = ReportsList.ProcessMessage(msgR, false);
				}
				if (Gadget != null)
				{
					Msg msgG = new Msg();
					msgG.hd = new MsgHead();
					msgG.hd.Req = "GADGET_REMOVEALL";
					msgG = Gadget.ProcessMessage(msgG, false);
				}
				if (ReportsList != null)
				{
					Msg msgRL = new Msg();
					msgRL.hd = new MsgHead();
					msgRL.hd.Req = "REPORTS_LOADLOOPS";
					msgRL.bd = bd;
					msgRL = ReportsList.ProcessMessage(msgRL, false);
				}
				Thread.Sleep(10000);
				if (DevList == null)
					return;
				// Device loading errors are logged, and the restore carries on with the other
				// lists.
				try
				{
					if (bd.ListSaveDevice != null)
						DevList.LoadFromStructure(bd);
				}
				catch (Exception ex)
				{
					ServiceLog.Error(ex);
				}
				if (Gadget != null)
				{
					Msg msgG = new Msg();
					msgG.hd = new MsgHead();
					msgG.hd.Req = "GADGET_LOADLOOPS";
					msgG.bd = bd;
					msgG = Gadget.ProcessMessage(msgG, false);
				}
				// Each remaining list is restored in its own guarded block, so one failing list
				// does not stop the others.
				try
				{
					if (ArcList != null && bd.ListRunningArcloop != null)
					{
						try
						{
							ArcList.LoadFromStructure(bd);
						}
						catch (Exception ex)
						{
							ServiceLog.Error(ex);
						}
					}
				}
				catch (Exception)
				{
				}

				try
				{
					if (AlrmList != null && bd.ListAlarmsStruct != null)
					{
						try
						{
							AlrmList.LoadStructure(bd);
						}
						catch (Exception ex)
						{
							ServiceLog.Error(ex);
						}
					}
				}
				catch (Exception)
				{
				}
				try
				{
					if (TimeSyncOps != null && bd.ListTimeSync != null)
					{
						try
						{
							TimeSyncOps.LoadFromStructure(bd);
						}
						catch (Exception ex)
						{
							ServiceLog.Error(ex);
						}
					}
				}
				catch (Exception)
				{
				}
				try
				{
					if (DevStatusTesting != null && bd.ListDeviceStatus != null)
					{
						try
						{
							DevStatusTesting.LoadFromStructure(bd.ListDeviceStatus);
						}
						catch (Exception ex)
						{
							ServiceLog.Error(ex);
						}
					}
				}
				catch (Exception)
				{
				}
				try
				{
					if (ArcPatching != null && bd.ListArcPatch != null)
					{
						try
						{
							ArcPatching.LoadFromStructure(bd);
						}
						catch (Exception ex)
						{
							ServiceLog.Error(ex);
						}
						;
					}
				}
				catch (Exception)
				{
				}
				try
				{
					if (DataBaseBackup != null && bd.ListDBBackup != null)
					{
						try
						{
							DataBaseBackup.LoadFromStructure(bd);
						}
						catch (Exception ex)
						{
							ServiceLog.Error(ex);
						}
					}
				}
				catch (Exception)
				{
				}
				try
				{
					if (DataExport != null && bd.ListDBExport != null)
					{
						try
						{
							DataExport.LoadFromStructure(bd);
						}
						catch (Exception ex)
						{
							ServiceLog.Error(ex);
						}
					}
				}
				catch (Exception)
				{
				}
				// The loops are started on background threads, so BackupLoad returns without
				// waiting for them and they do not keep the process alive.
				try
				{
					Thread LoopThread = new Thread(new ThreadStart(StartLoops));
					LoopThread.IsBackground = true;
					LoopThread.Name = "StartLoops";
					LoopThread.Start();
				}
				catch (Exception ex)
				{
					ServiceLog.Error(ex);
				}
				try
				{
					Thread AlarmLoopThread = new Thread(new ThreadStart(StartAlarmLoops));
					AlarmLoopThread.IsBackground = true;
					AlarmLoopThread.Name = "StartAlarms";
					AlarmLoopThread.Start();
				}
				catch (Exception ex)
				{
					ServiceLog.Error(ex);
				}
				try
				{
					Thread TimeSyncOpsThread = new Thread(new ThreadStart(StartAllTimeSyncOps));
					TimeSyncOpsThread.IsBackground = true;
					TimeSyncOpsThread.Name = "StartTimeSyncOps";
					TimeSyncOpsThread.Start();
				}
				catch (Exception ex)
				{
					ServiceLog.Error(ex);
				}
				try
				{
					// The patching list is rebuilt and loaded again before its tasks are started.
					if (DevList != null)
					{
						ArcPatching = new ArcPatchList(this);
						ArcPatching.Load();
						StartPatchTasks();
					}
				}
				catch (Exception ex)
				{
					ServiceLog.Error(ex);
				}
				DevList.PauseRefresh = false;
			}
			catch (Exception ex)
			{
				// On any failure outside the guarded blocks, refresh is resumed and the failure
				// text is returned.
				Mes.bd.ServiceMessage = Resources.GlobalTR.FailedToRestoreBackup;
				ServiceLog.Error(ex);
				if (DevList != null)
					DevList.PauseRefresh = false;
				return;
			}
			DevList.PauseRefresh = false;
			Mes.bd.ServiceMessage = Resources.GlobalTR.BackupRestoredSuccessfully;
		}

		/// <summary>
		/// Builds a MsgBody from each non-null list's backup. A null list leaves its section null,
		/// and BackupLoad then skips that section. Reports and gadgets are asked through a
		/// BACKUP_SAVE message and return their settings in the reply body. The result is written
		/// as UTF-16 XML to the path in Mes.bd.String, and the outcome goes into
		/// Mes.bd.ServiceMessage.
		/// </summary>
		private void BackupSave(Msg Mes)
		{
			try
			{
				if (Mes == null) return;
				if (Mes.bd == null) return;
				if (string.IsNullOrEmpty(Mes.bd.String))
				{
					Mes.bd.ServiceMessage = Resources.GlobalTR.InvalidFilePath;
					return;
				}

				MsgBody bd = new MsgBody();
				if (DevList != null)
				{
					bd.ListSaveDevice = DevList.GetToBackup();
				}

				if (ArcList != null)
				{
					bd.ListRunningArcloop = ArcList.GetToBackup();
				}
				if (AlrmList != null)
				{
					bd.ListAlarmsStruct = AlrmList.GetToBackup();
				}
				if (TimeSyncOps != null)
				{
					bd.ListTimeSync = TimeSyncOps.GetToBackup();
				}
				if (DevStatusTesting != null)
				{
					bd.ListDeviceStatus = DevStatusTesting.GetToBackup();
				}
				if (ReportsList != null)
				{
					Msg msgR = new Msg();
					msgR.hd = new MsgHead();
					msgR.hd.Req = "BACKUP_SAVE";
					msgR = ReportsList.ProcessMessage(msgR, false, true);
					if (msgR != null && msgR.bd != null)
						bd.ListReportSetting = msgR.bd.ListReportSetting;
				}
				if (Gadget != null)
				{
					Msg msgG = new Msg();
					msgG.hd = new MsgHead();
					msgG.hd.Req = "BACKUP_SAVE";
					msgG = Gadget.ProcessMessage(msgG, false, true);
					if (msgG != null && msgG.bd != null)
						bd.GadgetConfig = msgG.bd.GadgetConfig;
				}
				if (ArcPatching != null)
				{
					bd.ListArcPatch = ArcPatching.GetBackup();
				}
				if (DataExport != null)
				{
					bd.ListDBExport = DataExport.GetBackup();
				}
				if (DataBaseBackup != null)
				{
					bd.ListDBBackup = DataBaseBackup.GetBackup();
				}
				// The per-section counts are logged only when Info logging is enabled.
				if (ServiceLog.IsInfoEnabled)
				{
					if (bd.ListSaveDevice != null)
						ServiceLog.Info(string.Format("DeviceList: {0} backed up", bd.ListSaveDevice.Count));
					else
						ServiceLog.Info(string.Format("DeviceList: Empty"));

					if (bd.ListRunningArcloop != null)
						ServiceLog.Info(string.Format("ArchiveOperations: {0} backed up", bd.ListRunningArcloop.Count));
					else
						ServiceLog.Info(string.Format("ArchiveOperations: Empty"));
					if (bd.ListAlarmsStruct != null)
						ServiceLog.Info(string.Format("AlarmOperations: {0} backed up", bd.ListAlarmsStruct.Count));
					else
						ServiceLog.Info(string.Format("AlarmOperations: Empty"));
					if (bd.ListTimeSync != null)
						ServiceLog.Info(string.Format("TimeSyncOperations: {0} backed up", bd.ListTimeSync.Count));
					else
						ServiceLog.Info(string.Format("TimeSyncOperations: Empty"));
					if (bd.ListDeviceStatus != null)
						ServiceLog.Info(string.Format("DeviceMonitoringOperations: {0} backed up", bd.ListDeviceStatus.Count));
					else
						ServiceLog.Info(string.Format("DeviceMonitoringOperations: Empty"));
					if (bd.ListArcPatch != null)
						ServiceLog.Info(string.Format("ArchivePatchingOperations: {0} backed up", bd.ListArcPatch.Count));
					else
						ServiceLog.Info(string.Format("ArchivePatchingOperations: Empty"));
					if (bd.ListDBBackup != null)
						ServiceLog.Info(string.Format("DBBackupOperations: {0} backed up", bd.ListDBBackup.Count));
					else
						ServiceLog.Info(string.Format("DBBackupOperations: Empty"));
					if (bd.ListDBExport != null)
						ServiceLog.Info(string.Format("DBExportOperations: {0} backed up", bd.ListDBExport.Count));
					else
						ServiceLog.Info(string.Format("DBExportOperations: Empty"));
					if (bd.ListReportSetting != null)
						ServiceLog.Info(string.Format("Reports: {0} backed up", bd.ListReportSetting.Count));
					else
						ServiceLog.Info(string.Format("Reports: Empty"));
					// The gadget configuration is a single object, so only its presence is logged.
					if (bd.GadgetConfig != null)
						ServiceLog.Info(string.Format("Gadgets: {0} backed up", ""));
					else
						ServiceLog.Info(string.Format("Gadgets: Empty"));
				}
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(MsgBody));
				// The false argument overwrites any existing file instead of appending to it.
				using (StreamWriter wr = new StreamWriter(string.Format(Mes.bd.String), false, System.Text.Encoding.Unicode))
				{
					xmlSerializer.Serialize(wr, bd);
					wr.Flush();
				}


			}
			catch (Exception ex)
			{
				ServiceLog.Error(ex);
				Mes.bd.ServiceMessage = Resources.GlobalTR.FailedToCreateBackup;
				return;
			}
			Mes.bd.ServiceMessage = Resources.GlobalTR.BackupFileCreatedSuccessfully;
		}
		#endregion


		#region Topology
		/// <summary>
		/// Fills in alarm state and current value for each entry of Mes.bd.ListAlarmC, changing the
		/// entries in place. Actual data is fetched once per distinct device. Each entry takes the
		/// first data item whose Velicina equals its Quantity. Entries with no match, or whose
		/// device returns null data, are left unchanged.
		/// </summary>
		private void GetDataTopology(Msg Mes)
		{
			List<int> DeviceIDs = new List<int>();
			foreach (AlarmC_NEW alrmC in Mes.bd.ListAlarmC)
			{
				if (!DeviceIDs.Contains(alrmC.DevID))
					DeviceIDs.Add(alrmC.DevID);
			}
			foreach (int DevID in DeviceIDs)
			{
				List<InfoDataMB> InfoDataList = ActData.GetData(DevID, 2000L);
				if (InfoDataList != null)
				{
					foreach (AlarmC_NEW alrmC in Mes.bd.ListAlarmC)
					{
						if (alrmC.DevID == DevID)
						{
							foreach (InfoDataMB InfoData in InfoDataList)
							{
								if (InfoData.Velicina == alrmC.Quantity)
								{
									alrmC.IsAlarm = AlarmsNew.isAlarm(alrmC);
									alrmC.IsHist = AlarmsNew.isHist(alrmC);
									alrmC.ActValue = InfoData.ActValue;
									break;
								}
							}
						}
					}
				}
			}
		}
		#endregion
		#region JaltaroAnalyserData
		private void GetActJaltaroData(Msg Mes)
        {
			try
			{
				QUADETOR.Lib.DeviceManager dev = DevList.GetDevMgr(Mes.hd.Device);
				SmpJaltaroActData jaltaro = (SmpJaltaroActData)ServiceFacade.instance.DeviceProvider.GetSmpData(dev.deviceUrl, typeof(SmpJaltaroActData), dev.encryptM);
				float NI = jaltaro.MTN == 65535 ? 1 : jaltaro.MTN; float SI = (jaltaro.MTP & 0x8000) == 0x8000 ? (jaltaro.MTP & 0x7FFF) / 5f : (float)jaltaro.MTP;
				float PFact = NI * SI / 1000f;
			}
			catch
            {

            }
		}

		/// <summary>
		/// Reads the current data for the device named in the message header.
		/// </summary>
		private List<InfoDataMB> GetActData(Msg Mes)
		{
			return GetActData(Mes.hd.Device);
		}
		/// <summary>
		/// Passes 1000L as the second argument to ActData.GetData, whereas the topology lookup uses
		/// 2000L.
		/// </summary>
		private List<InfoDataMB> GetActData(int Device)
		{
			return ActData.GetData(Device, 1000L);
		}

		private void GetActData2(Msg Mes)
		{
			QUADETOR.Lib.DeviceManager dev = DevList.GetDevMgr(Mes.hd.Device);
			try
			{
				SmpActDataC oSmpActDataC = new SmpActDataC(dev);
				SmpActData act;
				float[] NIs = new float[4], SIs = new float[4];
				float ni, si, niz, siz;
				SmpInstallConfig conf = dev.GetData<SmpInstallConfig>();
				act = dev.GetData<SmpActData>(); 
				if (conf.MTN == 65535)ni = 1; else ni = conf.MTN;
				if (conf.MTNN == 65535)niz = 1; else niz = conf.MTNN;
				NIs[0] = NIs[1] = NIs[2] = ni;NIs[3] = niz;
				if ((conf.MTP & 0x8000) != 0)si = (conf.MTP & 0x7FFF) / 5f; else si = (float)conf.MTP;
				if ((conf.MTPN & 0x8000) != 0)siz = (conf.MTPN & 0x7FFF) / 5f; else siz = (float)conf.MTPN;
				SIs[0] = SIs[1] = SIs[2] = si;SIs[3] = siz;
				int idx;float[] Pactp=new float[4];
				for (int i = 0; i < 4; i++)
				{
					if(i == 3)
						idx = 4; else idx = i;
					Pactp[i] = act.pwr[idx] * NIs[i] * SIs[i];
				}
				oSmpActDataC.UpdateConfig();oSmpActDataC.UpdateData();

				SmpJaltaroActData jaltaro = (SmpJaltaroActData)ServiceFacade.instance.DeviceProvider.GetSmpData(dev.deviceUrl, typeof(SmpJaltaroActData), dev.encryptM);
				float NI = jaltaro.MTN == 65535 ? 1 : jaltaro.MTN; float SI = (jaltaro.MTP & 0x8000) == 0x8000 ? (jaltaro.MTP & 0x7FFF) / 5f : (float)jaltaro.MTP;
				float PFact = NI * SI / 1000f;
				float[] Iact=new float[4];
				for (int i = 0; i < 3; i++)
				{
					if (i == 3)
						idx = 3; else idx = i;
					Iact[i] = ((float)jaltaro.I[idx]) * PFact;
				}
			}
			catch (Exception ex)
			{
			}
		}
		#endregion
		#region Structure
		/// <summary>
		/// Closing is set first so that the Running loop ends on its next check. StopLoopsEvent is
		/// then raised and devices are disconnected. The statistics are saved under StatLock with
		/// ExpectedShutdown set, so the next start logs a normal shutdown. When AllLoaded is false,
		/// none of the lists, plugins or configuration are saved.
		/// </summary>
		public void CloseAll()
		{
			ServiceLog.Debug(string.Format("{0} is turning off", AppName));
			Closing = true;
			if (StopLoopsEvent != null)
				StopLoopsEvent(null, null);
			if (DevList != null)
			{
				DevList.DisconnectAll();
			}
			lock (StatLock)
			{
				if (Stat != null)
				{
					Stat.LastTime = DateTime.Now.ToUniversalTime();
					Stat.ExpectedShutdown = true;
					SaveStats(Stat);
				}
			}
			if (AllLoaded)
			{
				if (ArcList != null)
					ArcList.Save();
				if (DevList != null)
					DevList.Save();
				if (AlrmList != null)
					AlrmList.Save();
				if (TimeSyncOps != null)
					TimeSyncOps.Save();
				if (ReportsList != null)
					ReportsList.Save();
				if (Gadget != null)
				{
					Gadget.Save();
					Gadget.Stop();
				}
				if (DataBaseBackup != null)
					DataBaseBackup.Save();
				if (DataExport != null)
					DataExport.Save();
				if (SNMP != null)
					SNMP.Close();
				try
                {
					ServiceLog.Info("Unloading plugins");
					PluginCollection.UnLoadPlugins();
				}
				catch (Exception ex)
                {
					ServiceLog.Error(ex);
                }
				SaveConfig();
				ServiceLog.Debug("All files were saved");
			}

		}

		/// <summary>
		/// Loads every SmpObjectDB in the session, sorted by objekt in ascending order, into an
		/// array.
		/// </summary>
		public SmpObjectDB[] MyGetObjects(Session s)
		{
			XPCollection objs = new XPCollection(s, typeof(SmpObjectDB));
			objs.Sorting.Add(new SortProperty("objekt", DevExpress.Xpo.DB.SortingDirection.Ascending));
			SmpObjectDB[] objects = new SmpObjectDB[objs.Count];
			for (int i = 0; i < objects.Length; i++)
			{
				objects[i] = (SmpObjectDB)objs[i];
			}
			return objects;
		}

		/// <summary>
		/// Disconnects each device whose archive loops on its communication channel are all paused,
		/// unless some other operation still exists for it. The first error is logged and ends the
		/// scan.
		/// </summary>
		public void DisconnectPausedDevices()
		{
			try
			{
				UInt32[] IDs = DevList.GetAllDevIDs().ConvertAll(a => (uint)a).ToArray();
				for (int i = 0; i < IDs.Length; i++)
				{
					if (ArcList.isAllPausedOnSameCommChannel((int)IDs[i]))
					{
						//prvi provjeriti da li postoji kakva uslužna petlja za ovaj uređaj ako postoji ne gasimo ga
						if (!ExistsOtherLoops((int)IDs[i]))
						{
							ArcList.DisconnectDevice((int)IDs[i]);
						}
					}
				}
			}
			catch (Exception ex)
			{
				ServiceLog.Error(ex);
			}
		}

		/// <summary>
		/// True if any non-alarm-archive list holds an operation for the device, whether enabled or
		/// not. The alarm result seeds the flag, and the rest are ORed in.
		/// </summary>
		public bool ExistsOtherLoops(int DevID)
		{
			bool isOtherLoop = false;
			if (AlrmList != null) isOtherLoop = AlrmList.ExistsAlarm(DevID);
			if (TimeSyncOps != null) isOtherLoop |= TimeSyncOps.Exists(DevID);
			if (ArcPatching != null) isOtherLoop |= ArcPatching.Exists(DevID);
			if (Gadget != null) isOtherLoop |= Gadget.Exists(DevID);
			if (DevStatusTesting != null) isOtherLoop |= DevStatusTesting.Exists(DevID);
			return isOtherLoop;
		}

		/// <summary>
		/// Same as ExistsOtherLoops but counts only enabled operations.
		/// </summary>
		public bool ExistsOtherRunningLoops(int DevID)
		{
			bool isOtherLoop = false;
			if (AlrmList != null) isOtherLoop = AlrmList.isEnabled(DevID);
			if (TimeSyncOps != null) isOtherLoop |= TimeSyncOps.isEnabled(DevID);
			if (ArcPatching != null) isOtherLoop |= ArcPatching.isEnabled(DevID);
			if (Gadget != null) isOtherLoop |= Gadget.isEnabled(DevID);
			if (DevStatusTesting != null) isOtherLoop |= DevStatusTesting.isEnabled(DevID);
			return isOtherLoop;
		}

		/// <summary>
		/// Stops or disables the device's operations but keeps them, unlike RemoveAllOperations.
		/// </summary>
		public void StopAllExistingDeviceOperations(int DevID)
		{
			if (ArcList != null) ArcList.StopAll(DevID);
			if (AlrmList != null) AlrmList.DisableAll(DevID);
			if (TimeSyncOps != null) TimeSyncOps.Disable(DevID);
			if (ArcPatching != null) ArcPatching.Stop(DevID);
			// The gadgets plug-in has no stop for one device (its Stop() halts it for all devices).
			if (DevStatusTesting != null) DevStatusTesting.EnableDisable(DevID, false);
		}

		public void RemoveAllOperations(int DevID)
		{
			if (ArcList != null) ArcList.RemoveAllLoop(DevID);
			if (TimeSyncOps != null) TimeSyncOps.Remove(DevID);
			if (AlrmList != null) AlrmList.RemoveAlarms(DevID);
			if (ArcPatching != null) ArcPatching.Remove(DevID);
			if (Gadget != null) Gadget.RemoveByID(DevID);
			if (DevStatusTesting != null) DevStatusTesting.Remove(DevID);
		}

		/// <summary>
		/// Removes the device's archive database loops first, then returns false as soon as any
		/// other list still holds an operation for it. Those other lists are only checked, never
		/// cleared. Device status operations are not checked.
		/// </summary>
		public bool RemoveAllDBOperations(int DevID)
		{
			if (ArcList != null) if (!ArcList.RemoveAllDBLoop(DevID)) return false;
			if (TimeSyncOps != null) if (TimeSyncOps.Exists(DevID)) return false;
			if (AlrmList != null) if (AlrmList.ExistsAlarm(DevID)) return false;
			if (ArcPatching != null) if (ArcPatching.Exists(DevID)) return false;
			if (Gadget != null) if (Gadget.Exists(DevID)) return false;
			return true;
		}

		/// <summary>
		/// Retries every 300000 ms, which is five minutes. firstStart stays true until a call
		/// succeeds, so downtime is recorded on the first successful load. Ten failures in a row
		/// end the thread, and any success resets the count.
		/// </summary>
		private void Running()
		{
			SetLanguage();
			bool firstStart = true;
			int failCount = 0;
			while (true)
			{
				if (Closing)
					return;
				if (Running_Code(firstStart))
				{
					firstStart = false;
					failCount = 0;
				}
				else
					failCount += 1;
				if (failCount == 10)
					return;
				Thread.Sleep(300000);
			}
		}
		/// <summary>
		/// Serves as a heartbeat. Each successful call stamps Stat.LastTime with the current UTC
		/// time and saves it. On first start it loads the stats, returns false if none load, adds
		/// the gap from the last stamp to now as downtime, logs whether the previous shutdown was
		/// expected, and clears that flag for the current run.
		/// </summary>
		private bool Running_Code(bool first_start)
		{
			try
			{
				lock (StatLock)
				{
					TimeRange tr = new TimeRange();
					if (first_start)
					{
						Stat = LoadStats();
						if (Stat == null)
							return false;
						if (Stat.LastTime != null)
						{
							if (Stat.LastTime != DateTime.MinValue)
							{
								string msg = "";
								tr.FromTime = Stat.LastTime;
								tr.ToTime = DateTime.Now.ToUniversalTime();
								Stat.DownTime.Add(tr);
								if (Stat.ExpectedShutdown)
								{
									msg += string.Format("{0} was turned of correctly at ", AppName);
								}
								else
								{
									msg += string.Format("{0} was unexpectedly turned of approximately at ", AppName);
								}
								Stat.ExpectedShutdown = false;
								msg += string.Format("{0} {1}",
									tr.FromTime.ToLocalTime().ToLongTimeString(),
									tr.FromTime.ToLocalTime().ToLongDateString());
								ServiceLog.Debug(msg);
								// Example: a last stamp at 08:00 UTC and a restart at 22:00 UTC
								// give a 14-hour gap, which sets OffLongerThan12h.
								if (tr.ToTime.Subtract(tr.FromTime).TotalHours > 12)
								{
									lock (OffLongerThan12h_lock)
									{
										OffLongerThan12h = true;
										if (OffLongerThan12h)
										{
											OffLongerThan12h = true;
										}
									}
								}
							}
						}
					}
					Stat.LastTime = DateTime.Now.ToUniversalTime();
					SaveStats(Stat);
				}
			}
			catch (Exception ex)
			{
				ServiceLog.Error(ex);
				return false;
			}
			return true;
		}
		#endregion
		#region Local help methods
		/// <summary>
		/// Moves every operation in each non-null list from the old device URL to the new one. The
		/// database backup and export lists are not included.
		/// </summary>
		public void AssignAllOpsToNewDevice(DeviceUrl Old, DeviceUrl New)
		{
			if (ArcList != null)
				ArcList.AsignLoopsToNewDevice(Old, New);
			if (AlrmList != null)
				AlrmList.AsignLoopsToNewDevice(Old, New);
			if (TimeSyncOps != null)
				TimeSyncOps.AsignOpsToNewDevice(Old, New);
			if (ArcPatching != null)
				ArcPatching.AsignOpsToNewDevice(Old, New);
			if (Gadget != null)
				Gadget.AsignToNewDevice(Old, New);
			if (DevStatusTesting != null)
				DevStatusTesting.AsignOpsToNewDevice(Old, New);
		}
		#endregion
	}
}
