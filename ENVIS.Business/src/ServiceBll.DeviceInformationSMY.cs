/*
 * Turns data read from measuring devices into stored database records. DeviceInformationSMY
 * exposes getters that build a record from a raw device structure, pass it to the EnvisBusiness
 * store, and keep the result while its Session is non-null. Reinit clears those cached records so
 * they are rebuilt for a new session. DeviceInformationSMM_ScanMode fills per-device lists that
 * share one index, and needs GetIdentify, then GetConfig, then PrepareDB before ScanMode, whose
 * loop hands each separated message to ScanData_Execute. FakeDownload stores a whole archive from
 * in-memory lists, and SmyArchiveFinder locates the first and last archive records from a status
 * structure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using DevExpress.Xpo;
using ENVIS.Model;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.KM_GPRS;
using QUADETOR.Structures.Novar;
using QUADETOR.Structures.PA33;
using QUADETOR.Structures.SML_M_N;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Types;
using Resources;

namespace ENVIS.Business;

public partial class ServiceBll
{
	public partial class DeviceInformationSMY
	{
		/// <summary>
		/// Each read builds a new SmpIdentifyDB from identY and objekt. When a store is set, the
		/// object is replaced by what AddIdentify returns and the device URL is linked to it.
		/// Reading this repeatedly repeats those store calls, and mName reads it whenever it
		/// rebuilds.
		/// </summary>
		public SmpIdentifyDB identDB
		{
			get
			{
				_identDB = new SmpIdentifyDB(identY, BwSession, objekt);
				if (bllToStoreData == null)
				{
					return _identDB;
				}
				_identDB = bllToStoreData.AddIdentify(_identDB);
				bllToStoreData.addDeviceUrl(DeviceUrlString, _identDB);
				return _identDB;
			}
		}

		/// <summary>
		/// Returns the cached measurement name while its Session is set. Otherwise it builds a new
		/// one from notebook.nazevMereni, which stores the identify record first through identDB.
		/// The stored Id is copied to dowMan.MName_ID when a DownloadManager is attached. Returns
		/// null when there is no notebook.
		/// </summary>
		public SmpMeasNameDB mName
		{
			get
			{
				if (_mName != null)
				{
					// Any exception while reading Session is treated like a missing session, so
					// the code falls through and rebuilds the record.
					try
					{
						if (_mName.Session != null)
						{
							return _mName;
						}
					}
					catch
					{
					}
				}
				if (notebook != null)
				{
					_mName = new SmpMeasNameDB(notebook.nazevMereni, BwSession, identDB);
					_mName = bllToStoreData.AddMeasName(_mName);
					if (dowMan != null && _mName != null)
					{
						dowMan.MName_ID = _mName.Id;
					}
					return _mName;
				}
				return null;
			}
		}

		/// <summary>
		/// Uses the same caching rule as mName. The store result is cast with 'as', so if
		/// AddConfigs returns another type the field becomes null and the next read rebuilds it.
		/// </summary>
		public PA33ConfigDB PA33ConfigDB
		{
			get
			{
				if (_PA33ConfigDB != null)
				{
					try
					{
						if (_PA33ConfigDB.Session != null)
						{
							return _PA33ConfigDB;
						}
					}
					catch
					{
					}
				}
				if (PA33Config == null)
				{
					return null;
				}
				_PA33ConfigDB = new PA33ConfigDB(PA33Config.toByteArray(), BwSession);
				_PA33ConfigDB = (bllToStoreData.AddConfigs(_PA33ConfigDB) as PA33ConfigDB);
				return _PA33ConfigDB;
			}
		}

		/// <summary>
		/// Reading this first evaluates mName and PA33ConfigDB, which may store those parent
		/// records. The current NepovedenaStazeni value goes into the new record. Returns null if
		/// AddXPliteObject reports failure.
		/// </summary>
		public PA33ArchivedActDataDB PA33ActDataDB
		{
			get
			{
				if (_PA33ActDataDB != null)
				{
					try
					{
						if (_PA33ActDataDB.Session != null)
						{
							return _PA33ActDataDB;
						}
					}
					catch
					{
					}
				}
				if (PA33ActData == null)
				{
					return null;
				}
				_PA33ActDataDB = new PA33ArchivedActDataDB(PA33ActData.BA, BwSession, mName, PA33ConfigDB, time, NepovedenaStazeni);
				if (!bllToStoreData.AddXPliteObject(_PA33ActDataDB))
				{
					return null;
				}
				// The counter is reset only after a successful store, so it is still nonzero for
				// the next record if storing failed.
				NepovedenaStazeni = 0;
				return _PA33ActDataDB;
			}
		}

		/// <summary>
		/// Unlike PA33ConfigDB, the configuration is stored through AddObjectByParentType, and a
		/// result of another type leaves the cache null.
		/// </summary>
		public SmlmnConfigDB smlmnConfigDB
		{
			get
			{
				if (_smlmnConfigDB != null)
				{
					try
					{
						if (_smlmnConfigDB.Session != null)
						{
							return _smlmnConfigDB;
						}
					}
					catch
					{
					}
				}
				if (smlmnConfig == null)
				{
					return null;
				}
				_smlmnConfigDB = new SmlmnConfigDB(smlmnConfig.toByteArray(), BwSession);
				_smlmnConfigDB = (bllToStoreData.AddObjectByParentType(_smlmnConfigDB) as SmlmnConfigDB);
				return _smlmnConfigDB;
			}
		}

		/// <summary>
		/// Depends on smlmnConfigDB and mName, so one read may store the configuration and the
		/// measurement name before the data record itself.
		/// </summary>
		public SmlmnAllActDataDB smlmnActDataDB
		{
			get
			{
				if (_smlmnActDataDB != null)
				{
					try
					{
						if (_smlmnActDataDB.Session != null)
						{
							return _smlmnActDataDB;
						}
					}
					catch
					{
					}
				}
				if (smlmnActData == null)
				{
					return null;
				}
				_smlmnActDataDB = new SmlmnAllActDataDB(smlmnActData.toByteArray(), smlmnConfigDB, BwSession, mName, time, NepovedenaStazeni);
				if (!bllToStoreData.AddXPliteObject(_smlmnActDataDB))
				{
					return null;
				}
				NepovedenaStazeni = 0;
				return _smlmnActDataDB;
			}
		}

		/// <summary>
		/// Uses the same cache-then-build pattern, storing through AddObjectByParentType.
		/// </summary>
		public NovConfigDB novConfigDB
		{
			get
			{
				if (_novConfigDB != null)
				{
					try
					{
						if (_novConfigDB.Session != null)
						{
							return _novConfigDB;
						}
					}
					catch
					{
					}
				}
				if (novConfig == null)
				{
					return null;
				}
				_novConfigDB = new NovConfigDB(novConfig.toByteArray(), BwSession);
				_novConfigDB = (bllToStoreData.AddObjectByParentType(_novConfigDB) as NovConfigDB);
				return _novConfigDB;
			}
		}

		/// <summary>
		/// The state record links to mName and novConfigDB, so reading it can store both of those
		/// first. The counter is reset only on a successful store.
		/// </summary>
		public NovStateDB novStateDB
		{
			get
			{
				if (_novStateDB != null)
				{
					try
					{
						if (_novStateDB.Session != null)
						{
							return _novStateDB;
						}
					}
					catch
					{
					}
				}
				if (novState == null)
				{
					return null;
				}
				_novStateDB = new NovStateDB(novState.toByteArray(), BwSession, mName, time, novConfigDB, NepovedenaStazeni);
				if (!bllToStoreData.AddXPliteObject(_novStateDB))
				{
					return null;
				}
				NepovedenaStazeni = 0;
				return _novStateDB;
			}
		}

		/// <summary>
		/// Starts at byte.MaxValue (255), so a record built before any successful store receives
		/// 255.
		/// </summary>
		private byte NepovedenaStazeni = byte.MaxValue;

		public bool WaitForDB = true;

		public DeviceInformationSMY(ServiceBll service, AbstractChannel cm, int DeviceAddress, Session session, EnvisBusiness bllToStoreData, string DeviceUrlString, DateTime time)
		{
			this.cm = cm;
			this.DeviceAddress = (byte)DeviceAddress;
			this.service = service;
			BwSession = session;
			this.bllToStoreData = bllToStoreData;
			this.DeviceUrlString = DeviceUrlString;
			this.time = time;
		}

		/// <summary>
		/// Takes the channel, address, session and store from the DownloadManager's device manager,
		/// and clears _identY and _notebook.
		/// </summary>
		public DeviceInformationSMY(DownloadManager dowMan, DateTime time)
		{
			cm = dowMan.devM.cm;
			DeviceAddress = dowMan.devM.deviceUrl.deviceAddress;
			service = (dowMan.devM.ServiceBll as ServiceBll);
			BwSession = dowMan.session;
			bllToStoreData = (dowMan.devM.envisBusiness as EnvisBusiness);
			DeviceUrlString = dowMan.devM.deviceUrl.UrlString;
			this.time = time;
			this.dowMan = dowMan;
			_identY = null;
			_notebook = null;
		}

		/// <summary>
		/// Drops the cached identify, name, SMLMN and Nov records so the getters rebuild them
		/// against the new session. Unlike the DownloadManager overload, this one leaves the PA33
		/// cached fields as they are.
		/// </summary>
		public void Reinit(ServiceBll service, AbstractChannel cm, int DeviceAddress, Session session, EnvisBusiness bllToStoreData, string DeviceUrlString, DateTime time)
		{
			this.cm = cm;
			this.DeviceAddress = (byte)DeviceAddress;
			this.service = service;
			BwSession = session;
			this.bllToStoreData = bllToStoreData;
			this.DeviceUrlString = DeviceUrlString;
			this.time = time;
			_identDB = null;
			_mName = null;
			_smlmnActData = null;
			_smlmnActDataDB = null;
			_smlmnConfigDB = null;
			_novState = null;
			_novStateDB = null;
			_novConfigDB = null;
		}

		public void Reinit(DownloadManager dowMan, DateTime time)
		{
			cm = dowMan.devM.cm;
			DeviceAddress = dowMan.devM.deviceUrl.deviceAddress;
			service = (dowMan.devM.ServiceBll as ServiceBll);
			BwSession = dowMan.session;
			bllToStoreData = (dowMan.devM.envisBusiness as EnvisBusiness);
			DeviceUrlString = dowMan.devM.deviceUrl.UrlString;
			this.time = time;
			this.dowMan = dowMan;
			_identDB = null;
			_mName = null;
			_smlmnActData = null;
			_smlmnActDataDB = null;
			_smlmnConfigDB = null;
			_novState = null;
			_novStateDB = null;
			_novConfigDB = null;
			_PA33ActData = null;
			_PA33ActDataDB = null;
			_PA33ConfigDB = null;
		}
	}

	/// <summary>
	/// Identfy, smlmnConfig, mName, smlmnConfigDB and cfgChng are parallel lists indexed by device
	/// position in ASCdata.DeviceAddresses. Null entries hold the place of devices that failed, so
	/// every index stays aligned.
	/// </summary>
	public class DeviceInformationSMM_ScanMode
	{
		public List<QUADETOR.Structures.SMY_Z.SmyzIdentify> Identfy;

		public List<SmlmnConfig> smlmnConfig;

		public List<SmpMeasNameDB> mName;

		public List<SmlmnConfigDB> smlmnConfigDB;

		/// <summary>
		/// Holds the last CFGChng seen for each device; 0 means no value has been seen yet.
		/// </summary>
		public List<int> cfgChng;

		/// <summary>
		/// Set by ScanData_Execute when a device's CFGChng changes, and polled by the ScanMode
		/// loop, which then calls ReloadConfigs.
		/// </summary>
		private bool CReoladed;

		public int ExecuteError;

		public Session BwSession;

		public AbstractChannel cm;

		public byte DeviceAddress;

		public ServiceBll service;

		public EnvisBusiness bllToStoreData;

		public string DeviceUrlString;

		public DateTime time;

		public Autoscan_SMM_Data ASCdata;

		public int ActualDevice;

		public BackgroundWorker bw;

		private int NepovedenaStazeni = 255;

		/// <summary>
		/// Starts with DeviceAddress 254; SetDevice and ScanMode overwrite it before each request.
		/// </summary>
		public DeviceInformationSMM_ScanMode(BackgroundWorker bw, ServiceBll service, Autoscan_SMM_Data ASCdata, Session session, EnvisBusiness bllToStoreData, string DeviceUrlString, DateTime time)
		{
			cm = ASCdata.cm;
			DeviceAddress = 254;
			this.service = service;
			BwSession = session;
			this.bllToStoreData = bllToStoreData;
			this.DeviceUrlString = DeviceUrlString;
			this.time = time;
			this.ASCdata = ASCdata;
			this.bw = bw;
			Identfy = new List<QUADETOR.Structures.SMY_Z.SmyzIdentify>();
			smlmnConfig = new List<SmlmnConfig>();
			mName = new List<SmpMeasNameDB>();
			smlmnConfigDB = new List<SmlmnConfigDB>();
			cfgChng = new List<int>();
		}

		public DeviceInformationSMM_ScanMode(DeviceManager devM, DateTime time)
		{
			cm = devM.cm;
			DeviceAddress = 254;
			service = (devM.ServiceBll as ServiceBll);
			BwSession = devM.dowMan.session;
			bllToStoreData = (devM.envisBusiness as EnvisBusiness);
			DeviceUrlString = devM.deviceUrl.UrlString;
			this.time = time;
			ASCdata = devM.dowMan.ASCdata;
			bw = devM.dowMan.bw;
			Identfy = new List<QUADETOR.Structures.SMY_Z.SmyzIdentify>();
			smlmnConfig = new List<SmlmnConfig>();
			mName = new List<SmpMeasNameDB>();
			smlmnConfigDB = new List<SmlmnConfigDB>();
			cfgChng = new List<int>();
		}

		/// <summary>
		/// Polls the device until it returns data. After each null it sleeps one second. After six
		/// misses in a row it bumps NepovedenaStazeni, capped at 254, and asks the user through
		/// tryAgainQuestionDelegate. A yes starts another six attempts. With no delegate, or a no,
		/// it returns null after about six seconds, so T must be a reference type for the final
		/// cast.
		/// </summary>
		public T TryGetFromSmyDevice<T>()
		{
			bool retry;
			object result = null;
			int attempts = 0;
			do
			{
				retry = false;
				result = service.deviceOperation._GetSmyData(cm, DeviceAddress, typeof(T), 0);
				if (result == null)
				{
					Thread.Sleep(1000);
					attempts++;
					retry = true;
					if (attempts > 5)
					{
						retry = false;
						attempts = 0;
						if (NepovedenaStazeni < 254)
						{
							NepovedenaStazeni++;
						}
						if (ServiceBll.tryAgainQuestionDelegate != null && ServiceBll.tryAgainQuestionDelegate(Resources.Translation.Question, GlobalTR.ErrorWithCommunicationCancelWillStopDownloadArchiveTryAgain))
						{
							retry = true;
						}
					}
				}
			}
			while (retry);
			return (T)result;
		}

		/// <summary>
		/// Same retry and question logic as TryGetFromSmyDevice, but it reads through
		/// _quadetorDeviceOperation.GetSmpData and leaves NepovedenaStazeni unchanged.
		/// </summary>
		public T TryGetFromSmpDevice<T>()
		{
			bool retry;
			int attempts = 0;
			object result = null;
			do
			{
				retry = false;
				result = service._quadetorDeviceOperation.GetSmpData(cm, DeviceAddress, typeof(T));
				if (result == null)
				{
					Thread.Sleep(1000);
					attempts++;
					retry = true;
					if (attempts > 5)
					{
						retry = false;
						attempts = 0;
						if (ServiceBll.tryAgainQuestionDelegate != null && ServiceBll.tryAgainQuestionDelegate(Resources.Translation.Question, GlobalTR.ErrorWithCommunicationCancelWillStopDownloadArchiveTryAgain))
						{
							retry = true;
						}
					}
				}
			}
			while (retry);
			return (T)result;
		}

		/// <summary>
		/// Appends one entry to Identfy and a 0 to cfgChng for every device. A failed read is still
		/// added as null unless ASCdata.Konec stops the loop, so later passes can index by
		/// position. The lists are not cleared here, so calling it twice appends twice.
		/// </summary>
		public bool GetIdentify()
		{
			ASCdata.Status = Autoscan_SMM_Data.EStatus.Indetify;
			for (int i = 0; i < ASCdata.NumberOfDevices; i++)
			{
				SetDevice(i);
				SmyzIdentify smyzIdentify = TryGetFromSmyDevice<SmyzIdentify>();
				if (smyzIdentify == null)
				{
					ASCdata.OnFatalError();
					if (ASCdata.Konec)
					{
						return false;
					}
				}
				Identfy.Add(smyzIdentify);
				cfgChng.Add(0);
			}
			return true;
		}

		/// <summary>
		/// Needs Identfy filled first. Devices without an identify get a null configuration without
		/// being queried, which keeps smlmnConfig aligned with Identfy.
		/// </summary>
		public bool GetConfig()
		{
			ASCdata.Status = Autoscan_SMM_Data.EStatus.GetConfig;
			for (int i = 0; i < ASCdata.NumberOfDevices; i++)
			{
				// Konec is checked on the null path too, so a stop raised during identification
				// also ends this loop.
				if (Identfy[i] == null)
				{
					smlmnConfig.Add(null);
					if (ASCdata.Konec)
					{
						return false;
					}
				}
				else
				{
					SetDevice(i);
					SmlmnConfig smlmnConfig = TryGetFromSmyDevice<SmlmnConfig>();
					if (smlmnConfig == null)
					{
						ASCdata.OnFatalError();
						if (ASCdata.Konec)
						{
							return false;
						}
					}
					this.smlmnConfig.Add(smlmnConfig);
				}
			}
			return true;
		}

		/// <summary>
		/// For each configured device it stores records in dependency order: object, then identify
		/// (which references the object) and its URL, then measurement name, then configuration.
		/// Both names come from the device type. Any exception raises a fatal error and returns
		/// false, possibly leaving mName and smlmnConfigDB shorter than the device count.
		/// </summary>
		public bool PrepareDB()
		{
			ASCdata.Status = Autoscan_SMM_Data.EStatus.PreparingDB;
			try
			{
				for (int i = 0; i < ASCdata.NumberOfDevices; i++)
				{
					if (smlmnConfig[i] == null)
					{
						mName.Add(null);
						this.smlmnConfigDB.Add(null);
						continue;
					}
					SetDevice(i);
					SmyzNotebook smyzNotebook = new SmyzNotebook(new ByteArray(129));
					smyzNotebook.nazevMereni = Identfy[ActualDevice].DeviceType.ToString();
					smyzNotebook.objekt = Identfy[ActualDevice].DeviceType.ToString();
					SmpObjectDB smpObjectDB = new SmpObjectDB(smyzNotebook.objekt, BwSession);
					smpObjectDB = bllToStoreData.AddObject(smpObjectDB);
					SmpIdentifyDB smpIdentifyDB = new SmpIdentifyDB(Identfy[ActualDevice], BwSession, smpObjectDB);
					smpIdentifyDB = bllToStoreData.AddIdentify(smpIdentifyDB);
					bllToStoreData.addDeviceUrl(DeviceUrlString, smpIdentifyDB);
					SmpMeasNameDB smpMeasNameDB = new SmpMeasNameDB(smyzNotebook.nazevMereni, BwSession, smpIdentifyDB);
					smpMeasNameDB = bllToStoreData.AddMeasName(smpMeasNameDB);
					SmlmnConfigDB smlmnConfigDB = new SmlmnConfigDB(smlmnConfig[ActualDevice].toByteArray(), BwSession);
					// The return value of AddObjectByParentType is not used; the list keeps the
					// instance built here.
					bllToStoreData.AddObjectByParentType(smlmnConfigDB);
					mName.Add(smpMeasNameDB);
					this.smlmnConfigDB.Add(smlmnConfigDB);
				}
			}
			catch
			{
				ASCdata.OnFatalError();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Refreshes configurations after a device reported a configuration change. It first
		/// queries the gateway with errors ignored, then reads the channel until it returns null,
		/// so pending bytes are discarded before GetConfig sends its requests. Identfy and mName
		/// are kept; only the config lists are rebuilt. The GetConfig result is ignored, and a new
		/// request is sent at the end.
		/// </summary>
		public void ReloadConfigs()
		{
			CReoladed = false;
			try
			{
				service._quadetorDeviceOperation.GetSmpData(cm, ASCdata.GPRS_Address, typeof(SmpIdentify));
			}
			catch
			{
			}
			try
			{
				while (cm.read(null, 50) != null)
				{
				}
			}
			catch
			{
			}
			smlmnConfigDB.Clear();
			smlmnConfig.Clear();
			GetConfig();
			try
			{
				for (int i = 0; i < smlmnConfig.Count; i++)
				{
					if (smlmnConfig[i] == null)
					{
						this.smlmnConfigDB.Add(null);
						continue;
					}
					SetDevice(i);
					SmlmnConfigDB smlmnConfigDB = new SmlmnConfigDB(smlmnConfig[ActualDevice].toByteArray(), BwSession);
					bllToStoreData.AddObjectByParentType(smlmnConfigDB);
					this.smlmnConfigDB.Add(smlmnConfigDB);
				}
			}
			catch
			{
				ASCdata.OnFatalError();
			}
			ASCdata.SendRequest();
		}

		/// <summary>
		/// An index past the end of DeviceAddresses is ignored, so the previous DeviceAddress and
		/// ActualDevice stay in effect for the next request.
		/// </summary>
		public void SetDevice(int number)
		{
			if (number >= ASCdata.DeviceAddresses.Count)
			{
				return;
			}
			DeviceAddress = ASCdata.DeviceAddresses[number];
			ActualDevice = number;
		}

		/// <summary>
		/// Points DeviceAddress at the gateway and re-registers only devices that have a
		/// configuration. It checks the gateway's ASCType, then loops until ASCdata.Konec, too many
		/// consecutive execute errors (fatal), or data silence longer than the timeout (not fatal).
		/// Every exit path runs OnOperationStoped, except the early fatal returns before the loop.
		/// </summary>
		public void ScanMode()
		{
			ASCdata.Status = Autoscan_SMM_Data.EStatus.SetScanMode;
			DeviceAddress = ASCdata.GPRS_Address;
			ASCdata.NumberOfDevices = 0;
			for (int i = 0; i < smlmnConfig.Count; i++)
			{
				if (smlmnConfig[i] != null)
				{
					ASCdata.AddDevice_ServiceBll(ASCdata.DeviceAddresses[i]);
				}
			}
			try
			{
				ASCType aSCType = TryGetFromSmpDevice<ASCType>();
				// With && short-circuiting, SetSmpData runs only when the reported configuration
				// is not accepted. Each further attempt runs only if the previous one returned
				// false, so at most three writes are made before the fatal error.
				if (!ASCdata.SpravnyASCconfig(aSCType) && !service.quadetorDeviceOperation.SetSmpData(ASCdata.deviceUrl, ASCdata.gpr, 0) && !service.quadetorDeviceOperation.SetSmpData(ASCdata.deviceUrl, ASCdata.gpr, 0) && !service.quadetorDeviceOperation.SetSmpData(ASCdata.deviceUrl, ASCdata.gpr, 0))
				{
					ASCdata.OnFatalError();
					return;
				}
			}
			catch
			{
				ASCdata.OnFatalError();
				return;
			}
			ASCdata.SendRequest();
			ASCdata.Status = Autoscan_SMM_Data.EStatus.ScanMode;
			// The refresh time is divided by 3 and truncated. For example, 10 gives a request
			// every 3 seconds, and a value below 3 gives 0, so a request goes out on every pass.
			int refreshSeconds = (int)((float)(int)ASCdata.gpr.ASModeRefreshTime / 3f);
			// Silence timeout in seconds. For example, ASAfterSynchroDelayTime 2 gives 2*15+60 =
			// 90.
			int timeoutSeconds = ASCdata.gpr.ASAfterSynchroDelayTime * 15 + 60;
			DateTime lastDataTime = DateTime.Now;
			DateTime lastRequestTime = DateTime.Now;
			byte[] message = null;
			ExecuteError = 0;
			while (!ASCdata.Konec)
			{
				if ((DateTime.Now - lastRequestTime).TotalSeconds > (double)refreshSeconds)
				{
					lastRequestTime = DateTime.Now;
					ASCdata.SendRequest();
				}
				if (ASCdata.ReadData(10))
				{
					lastDataTime = DateTime.Now;
				}
				// Waits until the buffer holds at least a full message plus two separator lengths,
				// then executes every complete message it can separate.
				if (ASCdata.separrer.NumberOfDataToExecute >= ASCdata.PozadovanaDelkaSpravy + ASCdata.separrer.SepareMsg.bytes.Length * 2)
				{
					while ((message = ASCdata.separrer.Execute()) != null)
					{
						ScanData_Execute(message);
					}
				}
				if (ExecuteError > 10)
				{
					ASCdata.OnFatalError();
					break;
				}
				if ((DateTime.Now - lastDataTime).TotalSeconds > (double)timeoutSeconds)
				{
					break;
				}
				// Resetting lastDataTime after a reload keeps the time spent reloading from
				// counting as silence.
				if (CReoladed)
				{
					ReloadConfigs();
					lastDataTime = DateTime.Now;
				}
			}
			ASCdata.Status = Autoscan_SMM_Data.EStatus.Stopping;
			ASCdata.OnOperationStoped();
		}

		/// <summary>
		/// A message holds one frame per configured device, in list order: address byte, length
		/// byte, command byte, length-3 payload bytes, then a checksum byte. The checksum is the
		/// 8-bit sum of the payload bytes, command, length and address. For example, a payload
		/// summing to 250 with command 3, length 5 and address 2 gives 260, kept as 4.
		/// </summary>
		public void ScanData_Execute(byte[] data)
		{
			try
			{
				QUADETOR.Structures.ByteArray reader = new QUADETOR.Structures.ByteArray(data);
				time = DateTime.Now.ToUniversalTime();
				byte remoteAddr = 0;
				int length = 0;
				int command = 0;
				byte checksum = 0;
				for (int i = 0; i < smlmnConfig.Count; i++)
				{
					if (smlmnConfig[i] != null)
					{
						remoteAddr = reader.read_u8();
						if (remoteAddr != Identfy[i].RemoteAddr)
						{
							// A wrong address or checksum abandons the rest of the message.
							// Because the return is inside the try, the reset to 0 at the end is
							// skipped and the counter carries over to later messages.
							NepovedenaStazeni++;
							return;
						}
						length = reader.read_u8();
						command = reader.read_u8();
						QUADETOR.Structures.ByteArray payload = reader.read_ByteArray((ushort)(length - 3));
						byte receivedChecksum = reader.read_u8();
						checksum = (byte)(payload.calcSum(0, (ushort)payload.bytes.Length) + command + length + remoteAddr);
						if (receivedChecksum != checksum)
						{
							NepovedenaStazeni++;
							return;
						}
						SmlmnAllActDataDB smlmnAllActDataDB = new SmlmnAllActDataDB(payload, smlmnConfigDB[i], BwSession, mName[i], time, (byte)NepovedenaStazeni);
						if (smlmnAllActDataDB != null)
						{
							// The first CFGChng seen is adopted. A later different value is saved,
							// the record is not stored, and CReoladed makes the ScanMode loop
							// reload configurations.
							if (cfgChng[i] == 0)
							{
								cfgChng[i] = smlmnAllActDataDB.CFGChng;
							}
							else if (cfgChng[i] != smlmnAllActDataDB.CFGChng)
							{
								cfgChng[i] = smlmnAllActDataDB.CFGChng;
								CReoladed = true;
								continue;
							}
						}
						// A failed store adds to ExecuteError and a successful one resets it to 0,
						// so ScanMode's limit counts consecutive failures.
						if (!bllToStoreData.AddXPliteObject(smlmnAllActDataDB))
						{
							if (bw != null)
							{
								bw.ReportProgress(0);
							}
							ExecuteError++;
						}
						else
						{
							ExecuteError = 0;
						}
					}
				}
				if (bw != null)
				{
					bw.ReportProgress(1);
				}
			}
			catch
			{
				if (bw != null)
				{
					bw.ReportProgress(0);
				}
				ExecuteError++;
				if (NepovedenaStazeni < 250)
				{
					NepovedenaStazeni++;
				}
			}
			// Runs after normal completion and after the catch, but not after the early returns
			// above.
			NepovedenaStazeni = 0;
		}
	}

	/// <summary>
	/// All work happens in the constructor. It stores an object, an identify with DeviceNo 1, a
	/// measurement name and a configs set. It then adds every main record to one SmpMainPack before
	/// a single Save, and stores each Jaltaro and log record one at a time. An empty main list
	/// stores nothing, even if the other lists have entries. Exceptions are logged and swallowed,
	/// and records already stored stay.
	/// </summary>
	public class FakeDownload
	{
		public FakeDownload(List<SmpArchiveMain> list, List<SmpArchiveJaltaro> elist, List<SmpArchiveLog> llist, SmpArcConfig arcConfig, SmpInstallConfig Install, EnvisBusiness bllToStoreData, string sobj, string smname)
		{
			try
			{
				if (list.Count == 0)
				{
					return;
				}
				Session session = new Session();
				SmpObjectDB smpObjectDB = new SmpObjectDB(sobj, session);
				smpObjectDB = bllToStoreData.AddObject(smpObjectDB);
				SmpIdentifyDB smpIdentifyDB = new SmpIdentifyDB(session);
				smpIdentifyDB.DeviceNo = 1u;
				smpIdentifyDB.objekt = smpObjectDB;
				smpIdentifyDB.Identifycation = CIdentification.SIMONPQ;
				smpIdentifyDB = bllToStoreData.AddIdentify(smpIdentifyDB);
				SmpMeasNameDB smpMeasNameDB = new SmpMeasNameDB(smname, session, smpIdentifyDB);
				smpMeasNameDB = bllToStoreData.AddMeasName(smpMeasNameDB);
				SmpArcConfigDB smpArcConfigDB = new SmpArcConfigDB(arcConfig.toByteArray(), session);
				SmpConfigDB smpConfigDB = null;
				// These defaults of 1 apply only when no Install configuration is given, because a
				// given one replaces the whole object.
				SmpInstallConfigDB smpInstallConfigDB = new SmpInstallConfigDB(session);
				smpInstallConfigDB.MTN = 1;
				smpInstallConfigDB.MTNN = 1;
				smpInstallConfigDB.MTP = 1;
				smpInstallConfigDB.MTPN = 1;
				if (Install != null)
				{
					smpInstallConfigDB = new SmpInstallConfigDB(Install.toByteArray(), session);
				}
				SmpOutputConfigDB smpOutputConfigDB = null;
				SmpPQSettingsDB smpPQSettingsDB = null;
				SmpElectricityMeterConfigDB smpElectricityMeterConfigDB = null;
				SmpConfigsDB smpConfigsDB = new SmpConfigsDB(smpArcConfigDB, smpConfigDB, smpInstallConfigDB, smpOutputConfigDB, smpPQSettingsDB, smpElectricityMeterConfigDB, null, session);
				smpConfigsDB = (bllToStoreData.AddConfigs(smpConfigsDB) as SmpConfigsDB);
				SmpMainPack smpMainPack = new SmpMainPack(smpConfigsDB, session, smpMeasNameDB, smpIdentifyDB.Identifycation.isDeviceType(EDeviceType.SMP_6U));
				for (int i = 0; i < list.Count; i++)
				{
					smpMainPack.addData(list[i].toByteArray());
				}
				smpMainPack.Save();
				SmpArchiveJaltaroDB smpArchiveJaltaroDB = null;
				for (int j = 0; j < elist.Count; j++)
				{
					smpArchiveJaltaroDB = new SmpArchiveJaltaroDB(elist[j].toByteArray(), session, smpMeasNameDB, smpConfigsDB);
					bllToStoreData.AddXPliteObject(smpArchiveJaltaroDB);
				}
				SmpArchiveLogDB smpArchiveLogDB = null;
				for (int k = 0; k < llist.Count; k++)
				{
					smpArchiveLogDB = new SmpArchiveLogDB(llist[k].toByteArray(), session, smpMeasNameDB, smpConfigsDB);
					bllToStoreData.AddXPliteObject(smpArchiveLogDB);
				}
			}
			catch (Exception ex)
			{
				Zapamatuj.LogException(ex);
			}
		}
	}

	public partial class SmyArchiveFinder
	{
		public RecT First;

		public RecT Last;

		public RecT Result;

		public bool isCycling;

		public int RecorPeriod;

		public int MaxRec;

		public int CurRec;

		public int NoRecs;

		public int offset;

		public bool newFW;

		public DeviceManager devM;

		public SmyzStatus status;

		/// <summary>
		/// The archive counts as cycling when the record count equals the capacity. The
		/// new-firmware flag is bit 0 of Reserve5. On that path a cycling archive uses CurRec as
		/// offset, and the finder searches for Last and then First. On the other path both bounds
		/// are estimated from LastRecTime.
		/// </summary>
		public SmyArchiveFinder(SmyzStatus status, DeviceManager devM)
		{
			this.devM = devM;
			this.status = status;
			if (status.MaxRecs == status.NoRecs)
			{
				isCycling = true;
			}
			newFW = ((status.Reserve5 & 1) == 1);
			MaxRec = (int)status.MaxRecs;
			CurRec = (int)status.CurrRecNo;
			NoRecs = (int)status.NoRecs;
			RecorPeriod = status.RecorPeriod;
			if (newFW)
			{
				if (isCycling)
				{
					offset = CurRec;
				}
				FindLast();
				FindFirst();
				return;
			}
			else if (isCycling)
			{
				// Estimates the oldest record time by stepping back one period per remaining
				// record, minus 2 seconds. For example, with period 60 and MaxRecs 100 that is
				// 60*99+2 = 5942 seconds before LastRecTime.
				First = new RecT(CurRec, status.LastRecTime.AddSeconds((double)(-RecorPeriod * (status.MaxRecs - 1) - 2)));
			}
			else
			{
				// For example, CurrRecNo 10 and period 60 give 60*(1-10)-2 = -542 seconds from
				// LastRecTime.
				First = new RecT(0, status.LastRecTime.AddSeconds((double)(RecorPeriod * (int)((0 - status.CurrRecNo) + 1) - 2)));
			}
			Last = new RecT(CurRec, status.LastRecTime.AddSeconds(1.0));
		}

		/// <summary>
		/// Maps a device record number to a position counted from the offset. For example, with
		/// MaxRec 100 and offset 30, record 10 becomes 80, and ToCircular(80) gives back 10. This
		/// holds for inputs in 0..MaxRec-1.
		/// </summary>
		public int ToLinear(int r)
		{
			r -= offset;
			if (r < 0)
			{
				r += MaxRec;
			}
			return r;
		}

		public int ToCircular(int r)
		{
			r += offset;
			if (r >= MaxRec)
			{
				r -= MaxRec;
			}
			return r;
		}

		/// <summary>
		/// Requests the single archive record at that position and returns its timestamp, which is
		/// read as a big-endian 32-bit value.
		/// </summary>
		public DateTime GetTimeOfRec(int rec)
		{
			try
			{
				MessageQuadetorShort message = MessageQuadetorShort.getArchive(devM.deviceUrl.deviceAddress, 0, (uint)rec, 4);
				List<MessageQuadetorShort> list = devM.cm.communicate(message, new CommunicationControl());
				// Any failed, missing or extra reply gives QuadetorInvalidTime instead of an exception,
				// so callers must check for that value.
				if (list == null || list.Count != 1 || list[0] == null)
				{
					return QUADETORTime.QuadetorInvalidTime;
				}
				return QUADETORTime.GetSMYArchiveTime(list[0].read_u32_BE(8));
			}
			catch
			{
				return QUADETORTime.QuadetorInvalidTime;
			}
		}

		/// <summary>
		/// The newest record is the one before CurRec. In a cycling archive, CurRec 0 wraps to
		/// MaxRec-1 (for example 99 when MaxRec is 100). Last stays unset for an empty archive or a
		/// non-cycling one at CurRec 0, and its time can be QuadetorInvalidTime when the read
		/// fails.
		/// </summary>
		public void FindLast()
		{
			if (NoRecs == 0)
			{
				return;
			}
			if (!isCycling)
			{
				if (CurRec != 0)
				{
					Last = new RecT(CurRec - 1, GetTimeOfRec(CurRec - 1));
				}
			}
			else if (CurRec == 0)
			{
				Last = new RecT(MaxRec - 1, GetTimeOfRec(MaxRec - 1));
			}
			else
			{
				Last = new RecT(CurRec - 1, GetTimeOfRec(CurRec - 1));
			}
		}
	}
}
