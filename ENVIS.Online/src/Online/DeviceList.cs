namespace ENVIS.Online {
	#region Using directives

	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Threading;
	using System.Xml.Serialization;

	using log4net;

	using ENVIS.Business;
	using ENVIS.DAL;
	using ENVIS.Facade;
	using ENVIS.Model;

	using DevExpress.Xpo;
	using QUADETOR.Communication;
	using QUADETOR.Lib;
	using QUADETOR.Remoting.Message;
	using QUADETOR.Remoting.Structures;
	using QUADETOR.Structures.SMP;
	using QUADETOR.Types;

	using ICSharpCode.SharpZipLib.Zip;

	using static QUADETOR.Lib.SW;

    using static QUADETOR.Remoting.Structures.Progress;

    #endregion Using directives

    /// <summary>
    /// Contains all devicemanagers. 
    /// </summary>
    public class DeviceList {
		#region Private Data
		/// <summary>
		/// Log4Net instance.
		/// </summary>
		public static readonly ILog ServiceLog = LogManager.GetLogger(typeof(DeviceList));
		/// <summary>
		/// ServiceMainThread instance.
		/// </summary>
		private ServiceMainThread main;
	    private bool _PauseRefresh = false;

        /// <summary>
        /// Returns all devices IDs on the same comChannel.
        /// </summary>
        /// <param name="devM"> /Device manager/</param>
        /// <returns>All devices on channel.</returns>
        public List<int> GetDevIDOnSameCM(DeviceManager devM)
        {
            using var Track = Start(0);
            var ret = new List<int>();
            if (devM == null)
            {
                return ret;
            }
            lock (List_Lock)
            {
                foreach (var item in AvDevD)
                {
                    if (item.Value.cm == devM.cm)
                    {
                        ret.Add(item.Key);
                    }
                }

                return ret;
            }
        }
        /// <summary>
        /// Returns all devices IDs on the same comChannel.
        /// </summary>
        /// <param name="ID">ID of the device.</param>
        /// <returns>All devices on channel.</returns>
        private List<int> GetDevIDOnSameCM(int ID)
        {
            DeviceManager devM = GetDevMgr(ID);
            return GetDevIDOnSameCM(devM);
        }

		/// <summary>
		/// Contains List of devices.
		/// Key = Device ID
		/// Value = Device manager
		/// </summary>
		private Dictionary<int, DeviceManager> AvDevD = new Dictionary<int, DeviceManager>();
		/// <summary>
		/// Lock used for lists of recent urls, avaliable devices and ListRunArcLoop.
		/// </summary>
		private Object List_Lock = new object();
		#endregion

#region CCH

		//=====================================================================

		public DeviceList(ServiceMainThread mainT) {
			main = mainT;
		} // DeviceList.DeviceList

		#endregion

		#region Public Methods

		/// <summary>
		/// Adds new device from incoming message. Typicaly url is send by service console.
		/// </summary>
		/// <param name="Mes">Incoming message with new device url.</param>
		public void AddDev(Msg Mes) {
			using var Track = Start(1);
			DeviceManager devMgr;
			MsgBody bdOut = new MsgBody();
			if (Mes.bd.AvailableDevice == null || Mes.bd.AvailableDevice.DeviceUrl == null) {
				bdOut.ServiceMessage = "Failed to add device";
				Mes.bd = bdOut;
				ServiceLog.Debug(string.Format("Failed to add device"));
				return;
			}
			var devUrl = Mes.bd.AvailableDevice.DeviceUrl;
			ServiceLog.Debug($"Adding new device: {devUrl.UrlString}");
			devMgr = new DeviceManager(ServiceFacade.serviceBll.deviceOperation, EnvisFacade.GetMRetisBll, ServiceFacade.serviceBll, EnvisFacade.Instance, null, "ENVIS", "2.5.24.17692");
			devMgr.AssignDevice(devUrl);
			devMgr.urlTime = Mes.bd.UrlTime;
			devMgr.e_uds = Mes.bd.KWZDataSource;
			devMgr.MUDS = Mes.bd.TypeBuildDesc;
			try {
				lock (List_Lock) {
					// Kontrola jestli url neni ve slozce uz pridana
					foreach (var item in AvDevD) {
						if (item.Value.deviceUrl.isSameDevice(devUrl)) {
							bdOut.ServiceMessage = "Device already in list";
							Mes.bd = bdOut;
							ServiceLog.Debug(string.Format("Device already exists: {0}", devUrl.UrlString));
							return;
						}
					}
					int newID = GetNextDevID();
					AvDevD.Add(newID, devMgr);                 
					ServiceLog.Debug($"Device added to list {Environment.NewLine}{devUrl.UrlString}: Not identified");

					Mes.hd.Device = newID;
				}
			} catch(Exception e ) {
				ServiceLog.Error("Failed to add device", e);
			}
			Save();
		} // DeviceList.AddDev

		#region Devlist Operation

		/// <summary>
		/// Saves device list to DBfile.
		/// </summary>
		public void Save() {
			using var Track = Start(2);
			XmlSerializer sr = new XmlSerializer(typeof(MsgBody));
			MsgBody DevList = new MsgBody {
				ListDeviceUrl = new List<DeviceUrl>(),
				ListSaveDevice = new List<SaveDevice>()
			};
			lock (List_Lock) {
				try {
					main.CheckAndCreateFolder(main.ConfigsFolderName);
					using StreamWriter swr = new StreamWriter(string.Format("{0}DevList.xml",main.ConfigsFolderName) , false, Encoding.Unicode);
					foreach (var item in AvDevD) {
						DevList.ListSaveDevice.Add(new SaveDevice(item.Value.deviceUrl, item.Value.e_uds, item.Value.MUDS));
					}
					sr.Serialize(swr, DevList);
					swr.Flush();
					ServiceLog.Debug(string.Format("Device list saved"));
				} catch(IOException ex) {
					ServiceLog.Error("Error while saving list of devices: " + ex);
				} catch(Exception ex) {
					ServiceLog.Fatal("Unsuported exception: ", ex);
				}
			}
		} // DeviceList.Save

		//---------------------------------------------------------------------

		/// <summary>
		/// Loads saved devices from DBfile.
		/// </summary>
		public void Load() {
			using var Track = Start(3);
			try {
				if (File.Exists(string.Format("{0}DevList.xml", main.ConfigsFolderName))) {
					XmlSerializer sr = new XmlSerializer(typeof(MsgBody));
					MsgBody DevList;
					using (StreamReader file = new StreamReader(string.Format("{0}DevList.xml", main.ConfigsFolderName), Encoding.Unicode)) {
						DevList = (MsgBody)sr.Deserialize(file);
					}
					LoadFromStructure(DevList);
				}
			} catch (IOException ex) {
				ServiceLog.Error("DevList.xml read error", ex);
			} catch (InvalidOperationException ex) {
				ServiceLog.Error("Failed to load saved devices. Wrong format of Devlist.xml", ex);
			} catch (Exception ex) {
				ServiceLog.Fatal("Unsuported exception", ex);
			}
			ServiceLog.Info("List of devices loaded");

		} // DeviceList.Load

		/// <summary>
		/// Loads devices from Service database.
		/// </summary>
		internal void LoadFromStructure(MsgBody bd) {
			using var Track = Start(4);
			string log = string.Format("{1}{0}{2}", "LIST OF DEVICES", Environment.NewLine, Environment.NewLine);
			if (bd.ListSaveDevice != null && bd.ListSaveDevice.Count > 0) {
				lock (List_Lock) {
					for (int i = 0; i < bd.ListSaveDevice.Count; i++) {
						DeviceManager tempDevManager = null;

						tempDevManager = new DeviceManager(ServiceFacade.serviceBll.deviceOperation, EnvisFacade.GetMRetisBll, ServiceFacade.serviceBll, EnvisFacade.Instance, null, "ENVIS", "2.5.24.17692");
						tempDevManager.AssignDevice(bd.ListSaveDevice[i].DeviceUrl);

						tempDevManager.e_uds = bd.ListSaveDevice[i].KWZDataSource;
						tempDevManager.MUDS = bd.ListSaveDevice[i].TypeBuildDesc;

						if (tempDevManager.deviceUrl == null) {
							System.Console.WriteLine("ERROR");
						}
						try {
							if (tempDevManager.Connect(false,false))
								tempDevManager.IdentifyDevice(false,false);
						} catch (Exception e) {
							ServiceLog.Error(e);
						}
						try {
							int newDevID = GetNextDevID();

							foreach (DeviceManager item in AvDevD.Values) {
                                if (item.deviceUrl == null)
                                {
                                    System.Console.WriteLine("ERROR");
                                    continue;
                                }
                                if (item.deviceUrl.isSameDevice(bd.ListSaveDevice[i].DeviceUrl)) {
									System.Console.WriteLine("ERROR");
								}
							}
							AvDevD.Add(newDevID, tempDevManager);

							if (tempDevManager != null && tempDevManager.deviceUrl != null) {
								log += $"{tempDevManager.deviceUrl.UrlString}   ";
								if (tempDevManager.ident != null) {
									// aktualizuj info o licenci
									main.LicDevManage.isLicensedNew(tempDevManager);
									log += tempDevManager.ident.Identifycation.GetDeviceTypeString(false);
								} else {
									log += "Not Identified";
								}
								log += $"  ID: #{newDevID}";
								log += Environment.NewLine;
								if (tempDevManager.ident != null) {
									ServiceLog.Debug($"Device added to list {Environment.NewLine}{tempDevManager.deviceUrl.UrlString}: {tempDevManager.ident.Identifycation.GetDeviceTypeString(false)}");
								} else {
									ServiceLog.Debug($"Device added to list {Environment.NewLine}{tempDevManager.deviceUrl.UrlString}: Not identified");
								}
							}
						} catch (Exception e) {
							ServiceLog.Error("Failed to add device", e);
						}
					}
					ServiceLog.Debug(log);
				}
			} else if (bd.ListDeviceUrl != null && bd.ListDeviceUrl.Count > 0) {
				foreach (DeviceUrl item in bd.ListDeviceUrl) {
					DeviceManager tempDevManager = new DeviceManager(ServiceFacade.serviceBll.deviceOperation, EnvisFacade.GetMRetisBll, ServiceFacade.serviceBll, EnvisFacade.Instance, null, "ENVIS", "2.5.24.17692");
					tempDevManager.AssignDevice(item);
					try  {
						if (tempDevManager.Connect(false,false))
							tempDevManager.IdentifyDevice(false,false);
					} catch (Exception e) {
						ServiceLog.Error(e);
					}

					try {
						lock (List_Lock) {
							int newDevID = GetNextDevID();
							AvDevD.Add(newDevID, tempDevManager);
						}
					} catch (Exception e) {
						ServiceLog.Error("Failed to add device", e);
					}
				}
			}
			Save();
		} // DeviceList.LoadFromStructure

		#endregion

		#region Import/ Export/ Save/ Load/ Remove
		/// <summary>
		/// Import from ENVIS Zip to database.
		/// </summary>
		/// <param name="Mes"> Message with path to file.</param>
		public void Import(Msg Mes) {
			using var Track = Start(5);
			if (Mes == null)
				return;
			if (Mes.bd == null)
				return;
			if (Mes.bd.ListSaveDevice == null)
				return;
			if (Mes.bd.LoadDevSetting == null)
				return;
			try {
				LoadBackup(Mes.bd, Mes.bd.LoadDevSetting.ReplaceList, Mes.bd.LoadDevSetting.OverwriteExistingDevs, Mes);
			} catch (InvalidOperationException ex) {
				ServiceLog.Error(string.Format("Backup file is invalid, Path: {0}", Mes.bd.LoadDevSetting.PathToFile), ex);
				Mes.bd.ServiceMessage = Resources.GlobalTR.BackupFileIsInvalid;
			} catch (Exception ex) {
				ServiceLog.Error(string.Format("Error occured when loading backup file", Mes.bd.LoadDevSetting.PathToFile), ex);
				Mes.bd.ServiceMessage = Resources.GlobalTR.FailedToLoadDeviceBackup;
			}
		}

		/// <summary>
		/// Export from database to .ENVIS.
		/// </summary>
		/// <param name="Mes">Message with path to file and list of devices.</param>
		/// <returns>True in sucess, otherway fail.</returns>
		public bool Export(Msg Mes) {
			using var Track = Start(6);
			try {
				if (Mes == null) {
					return false;
				}
				if (Mes.bd == null) {
					return false;
				}
				if (Mes.bd.String == string.Empty) {
					return false;
				}
				if (Mes.bd.ListDevsToSave == null) {
					return false;
				}

				String path = Mes.bd.String;
				XMLObjectList theXmlMarkup = new XMLObjectList();

				lock (List_Lock) {
					Session session = Session.DefaultSession;
					List<DeviceManager> devMgrToWrie = new List<DeviceManager>();
					foreach (DevsToSave item in Mes.bd.ListDevsToSave) {
						DeviceManager tempDevManager;
						if (AvDevD.TryGetValue(item.DevID, out tempDevManager))
							devMgrToWrie.Add(tempDevManager);
					}
					foreach (var item in devMgrToWrie) {
						var tempUrlpath = item.deviceUrl.UrlString;
						theXmlMarkup.RefreshXML();

						if (item.ident == null) {
							theXmlMarkup.WriteTextNode(theXmlMarkup.TreeTistNode, "DeviceURL", tempUrlpath);
						} else {
							string smp = "DEFAULT";
							string measname = "DEFAULT";
							if (item.notebookSMP != null) {
								smp = item.notebookSMP.objekt;
								measname = item.notebookSMP.measName;
							}
							SmpObjectDB SmpObjectDBItem = new SmpObjectDB(smp, session);

							SmpIdentifyDB SmpIdentifyDBItem = new SmpIdentifyDB(item.ident.toByteArray(), session, SmpObjectDBItem);
							SmpIdentifyDBItem.deviceUrl.Add(new SmpDeviceUrl(session, tempUrlpath));
							theXmlMarkup.AddItem(new SmpMeasNameDB(measname, session, SmpIdentifyDBItem));
						}
					}
				}
				ZipFile TheZipFile = ZipFile.Create(path);
				
				TheZipFile.Password = null;

				TheZipFile.BeginUpdate();
				var stream = new MemoryStream();
				theXmlMarkup.WriteToStream(stream);
				stream.Position = 0;
				TheZipFile.IsStreamOwner = true;
				TheZipFile.Add(new MyDataSource(stream), @"Info\TreeList.xml");

				TheZipFile.CommitUpdate();
				TheZipFile.Close();
				return true;
			} catch (Exception e) {
				ServiceLog.Error(e);
			}
			return false;
		}

		/// <summary>
		/// Loads backup file.
		/// </summary>
		/// <param name="bd">Body of incomming message with infromation about devices.</param>
		/// <param name="replace">Replace.</param>
		/// <param name="overwrite">Overwrite.</param>
		private void LoadBackup(MsgBody bd, bool replace, bool overwrite, Msg Mes) {
			using var Track = Start(7);
			try {
				if (bd.ListSaveDevice != null && bd.ListSaveDevice.Count > 0) {
					lock (List_Lock) {
						if (replace) {
							var listremove = new List<int>();
							foreach (var item in AvDevD) {
								main.RemoveAllOperations(item.Key);
								listremove.Add(item.Key);
							}
							foreach (var item in listremove) {
								AvDevD.Remove(item);
							}
						}
						foreach (SaveDevice item in bd.ListSaveDevice) {
							DeviceManager tmpDevMgr;
							tmpDevMgr = new DeviceManager(ServiceFacade.serviceBll.deviceOperation, EnvisFacade.GetMRetisBll, ServiceFacade.serviceBll, EnvisFacade.Instance, null, "ENVIS", "2.5.24.17692");
							tmpDevMgr.AssignDevice(item.DeviceUrl);

							tmpDevMgr.e_uds = item.KWZDataSource;
							tmpDevMgr.MUDS = item.TypeBuildDesc;
							
							bool added = false;
							foreach (var dev in AvDevD) {
								if (dev.Value.deviceUrl.isSameDevice(item.DeviceUrl)) {
									added = true;
									break;
								}
							}

							if (!added) {
								int newDevID = GetNextDevID();
								AvDevD.Add(newDevID, tmpDevMgr);
								main.ArcList.AddLoops(tmpDevMgr.deviceUrl, bd);
							} else if (overwrite && added) {
								main.ArcList.AddLoops(tmpDevMgr.deviceUrl, bd);
							}
							Mes.bd.ServiceMessage = Resources.GlobalTR.DeviceBackupLoaded;
						}
					}
					Save();
					main.ArcList.Save();
				}
			} catch (Exception e) {
				ServiceLog.Error("Failed to load device backup", e);
				Mes.bd.ServiceMessage = Resources.GlobalTR.FailedToLoadDeviceBackup;
			}
		}

		#endregion

		#region Remove

		/// <summary>
		/// Removes device defined in incoming message. Typicaly deviceID is send by service console.
		/// </summary>
		/// <param name="Mes">Incoming message with ID of the device to remove.</param>
		public void RemoveDev(Msg Mes) {
			using var Track = Start(8);
			if (Mes == null) {
				return;
			}
			if (Mes.hd == null) {
				return;
			}
			lock (List_Lock) {
				if (Mes.bd != null)
					if (Mes.bd.ListInt != null)
						foreach (var item in Mes.bd.ListInt) {
							if (AvDevD.ContainsKey(item)) {
								main.RemoveAllOperations(item);
								DisconnectChannel(item);
								AvDevD.Remove(item);
							}
						}
				if (AvDevD.ContainsKey(Mes.hd.Device)) {
					main.RemoveAllOperations(Mes.hd.Device);
					DisconnectChannel(Mes.hd.Device);
					AvDevD.Remove(Mes.hd.Device);
				}
			}
			Save();
		} // DeviceList.RemoveDev

		/// <summary>
		/// Remove ony in database.
		/// </summary>
		/// <param name="devIDs">List of devIDs to remove.</param>
		internal void RemoveDevIfDBOnly(List<int> devIDs) {
			using var Track = Start(9);
			lock (List_Lock) {
				foreach (var item in devIDs) {
					if (AvDevD.ContainsKey(item) &&
					    main.RemoveAllDBOperations(item)) {
						DisconnectChannel(item);
						AvDevD.Remove(item);
					}
				}
			}
			Save();
		} // DeviceList.RemoveDevIfDBOnly

		/// <summary>
		/// Removes all devices in list.
		/// </summary>
		public void RemoveAll() {
			using var Track = Start(10);
			lock (List_Lock) {
				var tempList = new List<int>();
				tempList.AddRange(AvDevD.Keys);
				while (0 < tempList.Count) {
					main.RemoveAllOperations(tempList[0]);
					DisconnectChannel(tempList[0],false);
					AvDevD.Remove(tempList[0]);
					tempList.RemoveAt(0);
				}
			}
		} // DeviceList.RemoveAll

		/// <summary>
		/// Disconnects communication channel from device.
		/// </summary>
		/// <param name="p">ID within devicelist.</param>
		private void DisconnectChannel(int p, bool checkotherdevs = true ) {
			using var Track = Start(11);
			lock (List_Lock) {
				try {
					if ( ! checkotherdevs || GetDevIDOnSameCM(AvDevD[p]).Count <= 1) {
						Console.WriteLine( AvDevD[p].ConnectedState);
						AvDevD[p].Disconnect(false);
					}
				} catch (Exception e) {
					ServiceLog.Error(e);
				}
			}
		} // DeviceList.DisconnectChannel

		#endregion

		#region GetSelectedDevice

		/// <summary>
		/// Gets selected device defined by incoming message.
		/// </summary>
		/// <param name="Mes">Incoming message with device ID.</param>
		/// <returns>AvailableDevice.</returns>
		public AvailableDevice GetSelectedDevice(Msg Mes) {
			using var Track = Start(12);
			try {
				AvailableDevice avDevice;
				int devID = Mes.hd.Device;
				lock (List_Lock) {
					DeviceManager tmpDevMgr;
					if (AvDevD.TryGetValue(devID, out tmpDevMgr)) {
						avDevice = CreateAvDevice(devID, tmpDevMgr);
					} else {
						Mes.bd.ServiceMessage = Resources.GlobalTR.DeviceNotFound;
						avDevice = null;
					}
				}
				return avDevice;
			} catch (Exception e) {
				Mes.bd.ServiceMessage = Resources.GlobalTR.DeviceNotFound;
				ServiceLog.Error(e);
				return null;
			}
		} // DeviceList.GetSelectedDevice

		/// <summary>
		/// Gets selected device defined by device ID.
		/// </summary>
		/// <param name="DevID">ID of the device.</param>
		/// <returns>AvailableDevice.</returns>
		public AvailableDevice GetSelectedDevice(int DevID) {
			using var Track = Start(13);
			try {
				AvailableDevice avDevice;
				lock (List_Lock) {
					DeviceManager tmpDevMgr;
					if (AvDevD.TryGetValue(DevID, out tmpDevMgr)) {
						avDevice = CreateAvDevice(DevID, tmpDevMgr);
					} else {
						avDevice = null;
					}
				}
				return avDevice;
			} catch (Exception e) {
				ServiceLog.Error(e);
				return null;
			}
		} // DeviceList.GetSelectedDevice

		/// <summary>
		/// Gets availbale device and returns deviceurl string.
		/// </summary>
		/// <param name="DevID">ID of availbale device</param>
		/// <returns>Device url string.</returns>
		public string GetSelectedDeviceUrlString(int DevID) {
			using var Track = Start(14);
			try {
				AvailableDevice avDevice = null;
				lock (List_Lock) {
					DeviceManager tmpDevMgr;
					if (AvDevD.TryGetValue(DevID, out tmpDevMgr)) {
						avDevice = CreateAvDevice(DevID, tmpDevMgr);
					} else {
						avDevice = null;
					}
				}
				if (avDevice != null && avDevice.DeviceUrl != null) {
					return avDevice.DeviceUrl.UrlString;
				}
			} catch (Exception e) {
				ServiceLog.Error(e);
			}
			return string.Empty;
		} // DeviceListGetSelectedDeviceUrlString

		#endregion

		#region GetDevice


		/// <summary>
		/// Gets device ID from url.
		/// </summary>
		public int GetDevID(string url) {
			return GetDevID(url, out var time);
		}

		/// <summary>
		/// Gets device ID from url.
		/// </summary>
		/// <param name="url">Device url.</param>
		/// <returns>DeviceID.</returns>
		public int GetDevID(string url, out DateTime urlTime) {
			using var Track = Start(15);
			urlTime = DateTime.MinValue;
			int ret = 0;
			if (url != null) {
				lock (List_Lock) {
					DeviceUrl devUrl = new DeviceUrl(url);
					foreach (var item in AvDevD) {
						if (item.Value.deviceUrl.isSameDevice(devUrl)) {
							ret = item.Key;
							urlTime = item.Value.urlTime;
							break;
						}
					}
				}
			}
			return ret;
		} // DeviceList.GetDevID

		/// <summary>
		/// Gets device url of the device with given ID.
		/// </summary>
		/// <param name="ID">ID of the device.</param>
		/// <returns>DeviceUrl.</returns>
		public DeviceUrl GetDeviceUrl(int ID) {
			using var Track = Start(16);
			try {
				lock (List_Lock) {
					DeviceManager tmpDevMgr;
					return AvDevD.TryGetValue(ID, out tmpDevMgr) ? tmpDevMgr.deviceUrl : null;
				}
			} catch(Exception e) {
				ServiceLog.Error(e);
				return null;
			}
		} // DeviceList.GetDeviceUrl
		/// <summary>
		/// Returns the lowest free device ID.
		/// </summary>
		/// <returns>Free device ID.</returns>
		private int GetNextDevID() {
			using var Track = Start(17);
			int ret = 0;
			lock (List_Lock) {
				for (ret = 1; ret <= AvDevD.Count; ret++) {
					if ( ! AvDevD.ContainsKey(ret))
						break;
				}
			}
			return ret;
		}

		/// <summary>
		/// Returns all device IDs from List of avaliable devices.
		/// </summary>
		/// <returns>List of all device IDs.</returns>
		public List<int> GetAllDevIDs() {
			using var Track = Start(18);
			List<int> lst = new List<int>();
			lock (List_Lock) {
				lst.AddRange(AvDevD.Keys);
			}
			return lst;
		} // DeviceList.GetAllDevIDs

		/// <summary>
		/// A copy of the devices by ID (the old licence manager walks it).
		/// </summary>
		public Dictionary<int, DeviceManager> GetDict() {
			lock (List_Lock) {
				return new Dictionary<int, DeviceManager>(AvDevD);
			}
		} // DeviceList.GetDict

		/// <summary>
		/// Whether the device's clock can be synchronised by the service (as GetListSuppTimeSync lists it).
		/// </summary>
		public bool SuppTimeSync(int DevID) {
			lock (List_Lock) {
				if (AvDevD == null || !AvDevD.TryGetValue(DevID, out DeviceManager dm) || dm == null)
					return false;
				return dm.ident == null || dm.ident.Identifycation.isDeviceType(EDeviceType.Meter_EREG_TP_Compact, EDeviceType.Meter_EREG_TP_Terminal);
			}
		} // DeviceList.SuppTimeSync

		/// <summary>
		/// Creates available device from device manager.
		/// </summary>
		/// <param name="devid">ID of device.</param>
		/// <param name="devmgr">Device manager.</param>
		/// <returns>AvalibaleDevice.</returns>
		private AvailableDevice CreateAvDevice(int devid, DeviceManager devmgr) {
			using var Track = Start(19);
			try {
				lock (List_Lock) {
					AvailableDevice tmpA = null;
					string err = string.Empty;
					if (devmgr != null) {
						SmpIdentify smpid = null;
						if (devmgr.ident != null) {
							smpid = new SmpIdentify(devmgr.ident.toByteArray());
						}
						if (devmgr.errCode != null)
							err = devmgr.errCode.ToString();
						else
							err = "N/A";
						byte[] key = main.LicDevManage.GetKey(smpid);

						tmpA = new AvailableDevice(devid, devmgr.ident, devmgr.notebookSMP, devmgr.deviceUrl, devmgr.aList, key != null ? 2 : ( (main.LicDevManage.IsTrial) ? 1 : 0), err, 2) {
							LicenseKey = key,
							ListOfActData = devmgr.ListOfActData
						};
						if (devmgr.identREST != null) {
							tmpA.ResDevice = devmgr.identREST;
						}
						if (devmgr.ident != null)
							tmpA.DevSerNr = devmgr.ident.DeviceNo;
					}
					return tmpA;
				}
			} catch (Exception e) {
				ServiceLog.Error(e);
				return null;
			}	
		} // DeviceList.CreateAvDevice

		#endregion

		#region GetList

		/// <summary>
		/// Gets list of devices that support time synchronization.
		/// </summary>
		/// <returns> List of Available devices that support time synchronization.</returns>
		public List<AvailableDevice> GetListSuppTimeSync()  {
			using var Track = Start(20);
			var tmpList = new List<AvailableDevice>();

			lock (List_Lock) {
				if (AvDevD != null) {
					foreach (var item in AvDevD) {
						if (item.Value.ident == null || item.Value.ident.Identifycation.isDeviceType(EDeviceType.Meter_EREG_TP_Compact, EDeviceType.Meter_EREG_TP_Terminal)) {
							tmpList.Add(CreateAvDevice(item.Key, item.Value));
						}
					}
				} else
					return null;
			}
			return tmpList;			
		} // DeviceList.GetListSuppTimeSync
        /// <summary>
        /// Returns all available devices with statistics of their archive loops.
        /// </summary>
        /// <returns>List of available devices.</returns>
		public List<AvailableDevice> GetList() {
			using var Track = Start(22);

            if (AvDevD == null)
                return null;
            var retList = new List<AvailableDevice>();
            AvailableDevice[] AvDevData = null;
            
            lock (List_Lock)
            {
                AvDevData = AvDevD.Select(a =>
                {
                    return CreateAvDevice(a.Key, a.Value);
                })
                .ToArray();
            }

            foreach (var item in AvDevData)
            {
                if (item != null)
                {
                    List<RunningArcloop> rLoops = main.ArcList.GetRLoopsDevice(item.DevIdentNmbr);
                    item.LastDownSucc = true;
                    item.kRunning = 0;
                    item.kPaused = 0;
                    item.kQueued = 0;
                    item.kWaiting = 0;
                    item.kOther = 0;
                    if ((rLoops != null) && (rLoops.Count > 0))
                        foreach (var l in rLoops)
                            if (l != null && l.LoopStats != null)
                            {
                                switch (l.LoopStats.Progress)
                                {
                                case Running: item.kRunning += 1; break;
                                case Paused: item.kPaused += 1; break;
                                case Queued: item.kQueued += 1; break;
                                case Waiting : item.kWaiting += 1; break;
                                default: item.kOther += 1; break;
                                }
                                item.SucDown += l.LoopStats.SucDownload;
                                item.TotDown += l.LoopStats.TotalDownload;
                                if (l.LoopStats.TotalDownload > 0) 
                                    item.LastDownSucc = item.LastDownSucc && l.LoopStats.LastDownload;
                            }
                    retList.Add(item);
                }
            }

            return retList;
		} // DeviceList.GetList

		#endregion

		#region Setup device

		/// <summary>
		/// Identifies device and sets up ident in avaliable device. 
		/// Typicaly device ID is send by service console.
		/// </summary>
		/// <param name="Mes">Incoming message with device ID.</param>
		/// <returns>Returns false if failed to find device or on connect error.</returns>
		public bool Identify(Msg Mes) {
			using var Track = Start(23);
			DeviceManager dev;
			lock (List_Lock) {
				if (!AvDevD.TryGetValue(Mes.hd.Device, out dev))
					dev = null;
			}
			if (dev == null)
				return false;
			return CheckDev(Mes.hd.Device);
		} // DeviceList.Identify

		/// <summary>
		/// Sets device from incoming message. 
		/// Theoricly with identification.
		/// </summary>
		/// <param name="Mes">Incoming message with device url.</param>
		/// <returns>Returns true in case of sucess. Returns false on error.</returns>
		public bool SetDevice(Msg Mes) {
			using var Track = Start(24);
			try {
				DeviceManager tmpDevMgr;
				DeviceUrl tempUrl = Mes.bd.AvailableDevice.DeviceUrl;
				DeviceUrl selectedDevUrl = GetDeviceUrl(Mes.hd.Device);
				DateTime tempUrlTime = Mes.bd.UrlTime;
				if (tempUrlTime != DateTime.MinValue && tempUrl.UrlString == selectedDevUrl.UrlString) {
					lock (List_Lock) {
						AvDevD[Mes.hd.Device].urlTime = tempUrlTime;
					}
					return true;
				}
				lock (List_Lock) {
					foreach (var item in AvDevD) {
						if (item.Value.deviceUrl.isSameDevice(tempUrl) && item.Key != Mes.hd.Device) {
							ServiceLog.Debug(string.Format("Device Exists: {0}", tempUrl.UrlString));
							return false;
						}
					}
				}
				if (tempUrl.Login == null) {
					tempUrl.Login = selectedDevUrl.Login;
				}
				tmpDevMgr = new DeviceManager(ServiceFacade.serviceBll.deviceOperation, EnvisFacade.GetMRetisBll, ServiceFacade.serviceBll, EnvisFacade.Instance, null, "ENVIS", "2.5.24.17692");
				tmpDevMgr.AssignDevice(tempUrl);
				tmpDevMgr.urlTime = tempUrlTime;
				ServiceLog.Debug(string.Format("Setting device: {0}", tempUrl.UrlString));
				if (Mes.bd.KWZDataSource != null || Mes.bd.TypeBuildDesc != null) {
					if (Mes.bd.KWZDataSource != null)
						tmpDevMgr.e_uds = Mes.bd.KWZDataSource;
					if (Mes.bd.TypeBuildDesc != null)
						tmpDevMgr.MUDS = Mes.bd.TypeBuildDesc;
				} else {
					lock (List_Lock) {
						tmpDevMgr.e_uds = AvDevD[Mes.hd.Device].e_uds;
						tmpDevMgr.MUDS = AvDevD[Mes.hd.Device].MUDS;
					}
				}
					
				lock (List_Lock) {
					if (AvDevD.ContainsKey(Mes.hd.Device)) {
						if (tmpDevMgr != null) {
							AvDevD[Mes.hd.Device] = tmpDevMgr;
							if (ServiceLog.IsDebugEnabled) {
								if (tmpDevMgr.ident != null)
									ServiceLog.Debug(string.Format(
										"Device set: {0} {1}",
										tempUrl.UrlString,
										tmpDevMgr.ident.Identifycation.GetDeviceTypeString(false)
										));
								else
									ServiceLog.Debug(string.Format("Device set: {0}", tempUrl.UrlString));
							}
						} else {
							ServiceLog.Debug(string.Format("Failed to set device: {0}", tempUrl.UrlString));
							return false;
						}
					} else {
						return false;
					}
				}
				if (selectedDevUrl.UrlString != tempUrl.UrlString) {
					main.AssignAllOpsToNewDevice(selectedDevUrl, tempUrl);
				}
				Save();
				return true;
			} catch (Exception e) {
				ServiceLog.Error(e);
			}
			return false;
		} // DeviceList.SetDevice
		#endregion

		#endregion
		#region Check devices
		/// <summary>
		/// Pauses periodic reidentification of devices.
		/// </summary>
		public bool PauseRefresh {
			get
			{
				return _PauseRefresh;
			}
			set
			{
				_PauseRefresh = value;
			}
		}

		public void ReidentifyAll() {
			main.SetLanguage();
			List<int> keys = new List<int>();
			DateTime lastDebug = DateTime.MinValue;
			while (true) {
				if (!_PauseRefresh) {
					using (var Track = Start(26)) {
						keys.Clear();
						lock (List_Lock) {
							if (AvDevD != null)
								keys.AddRange(AvDevD.Keys);
						}
						if (SW.IsDebugEnabled) {
							if ((DateTime.Now - lastDebug).TotalHours > 1) {
								(int DevCount, int LoopCount) c = main.ArcList.GetCount();
								ServiceLog.Debug($"{keys.Count} devices in  DeviceList, {c.LoopCount} loops in {c.DevCount} devices.");
								lastDebug = DateTime.Now;
							}
						}
						foreach (var item in keys)
							try {
								CheckDev(item);
							} catch (Exception e) {
								ServiceLog.Error(e);
							}

						main.DisconnectPausedDevices();
					}
					Thread.Sleep(new TimeSpan(0, 4, 59));
				}
				Thread.Sleep(new TimeSpan(0, 0, 1));
			}
		} // DeviceList.ReidentifyAll

        private enum eResult
        {
            Failed,
            True,
            False,
        }

        /// <summary>
        /// Checks device for license and update everything.
        /// </summary>
        /// <param name="id">id of device in List of devices.</param>
        /// <returns>True if support licensing. False if does not support licensing..</returns>
        private bool CheckDev (int id) {
			using var Track = Start(27);
			DeviceUrl tempUrl = GetDeviceUrl(id);
			DeviceManager tmpDevMgr = GetDevMgr(id);
			ushort oldDevType = 0xFFFF;
			if (tmpDevMgr == null)
				return false;
			if (tmpDevMgr.ident != null)
				oldDevType = tmpDevMgr.ident.Identifycation.deviceType;
			if (tempUrl == null)
				return false;
			DeviceList.eResult ris = eResult.Failed;
			try  {
				lock ( main.GetCmChannelLockProperty(tmpDevMgr.deviceUrl) ) {
					try {
						ServiceLog.Debug("CompareIdentify");
						if (tmpDevMgr.Connect(false,false)) {
							if (tmpDevMgr.CompareIdentify()) {
								ris = IdentifyAndCheckLicense(id, tmpDevMgr, oldDevType, tmpDevMgr) ? eResult.True : eResult.False;
							} else if (!tmpDevMgr.IdentifyDevice(false,false).isDeviceType(EDeviceType.UNKNOWN_DEVICE) && tmpDevMgr.ident != null) {
								ris = IdentifyAndCheckLicense(id, tmpDevMgr, oldDevType, tmpDevMgr) ? eResult.True : eResult.False;
							}
						}
						if (ris == eResult.Failed && ! main.DisconnectionDebug) {
							tmpDevMgr.Disconnect(false);
							if (tmpDevMgr.Connect(false,false)) {
								if (tmpDevMgr.CompareIdentify()) {
									ris = IdentifyAndCheckLicense(id, tmpDevMgr, oldDevType, tmpDevMgr) ? eResult.True : eResult.False;
								} else if (!tmpDevMgr.IdentifyDevice(false,false).isDeviceType(EDeviceType.UNKNOWN_DEVICE)) {
									ris = IdentifyAndCheckLicense(id, tmpDevMgr, oldDevType, tmpDevMgr) ? eResult.True : eResult.False;
								}
							}
						}
						if (tmpDevMgr.GetCnfgchange(false) != tmpDevMgr.GetCnfgchange(true)) {
							ServiceBll.serviceBll.GetUniActDictList(tmpDevMgr, QUADETOR.Structures.UniversalConfigs.EDataType.BSC);
						}
					} catch(Exception e ) {
						ServiceLog.Error(e);
					}
				}
				System.Threading.Thread.Sleep(2200);
				if (ris == eResult.True)
					return true;
				else if (ris == eResult.False)
					return false;
			}  catch ( Exception e) {
				ServiceLog.Error(e);
			}
			return false;
		}

		/// <summary>
		/// Identifies device and checks for license and updates license.
		/// </summary>
		/// <param name="id">ID of the device.</param>
		/// <param name="devMold">Former device manager.</param>
		/// <param name="devtype">Former device type.</param>
		/// <param name="deviceManager">Device manager to store.</param>
		/// <returns>True if the device is identified.</returns>
		private bool IdentifyAndCheckLicense(int id, DeviceManager devMold, ushort devtype, DeviceManager deviceManager) {
			using var Track = Start(28);
			lock (List_Lock) {
				if (!AvDevD.TryGetValue(id, out DeviceManager current) || current != devMold) {
					return false;
				}
				
				AvDevD[id] = deviceManager;
			}
			if (deviceManager.ident != null) {
				main.LicDevManage.isLicensedNew(deviceManager);
				return true;
			}
			return false;
		}


		/// <summary>
		/// Gets device manager defined by id.
		/// </summary>
		/// <param name="DevID">Id of device.</param>
		/// <returns>Device Manager.</returns>
		public DeviceManager GetDevMgr(int DevID) {
			using var Track = Start(29);
			try {
				DeviceManager tmpDevMgr;
				lock (List_Lock) {
					if (!AvDevD.TryGetValue(DevID, out tmpDevMgr))
						tmpDevMgr = null;
				}
				return tmpDevMgr;
			}catch (Exception e) {
				ServiceLog.Error(e);
				return null;
			}
		}

		/// <summary>
		/// Reidentifies device on coomunication channel.
		/// </summary>
		/// <param name="DevID">Device ID.</param>
		public void Reidentify(int DevID) {
			CheckDev(DevID);
		}
		#endregion

		#region Connecting/Disconnecting devices
		/// <summary>
		/// Returns dictionary of all communication channels in devicelist. Bool inside is if communication channel is open. 
		/// </summary>
		/// <returns></returns>
		public Dictionary<string, bool> GetCommChannels() {
			using var Track = Start(30);
			var retValue = new Dictionary<string, bool>();
			lock (List_Lock) {
				foreach (var item in AvDevD.Values) {
					if (!retValue.ContainsKey(item.deviceUrl.communicationChannel)) {
						retValue.Add(item.deviceUrl.communicationChannel, item.cm.isOpen);
					}
				}
			}

			return retValue;
		} // Vraci dictionary ke vsem komunikacnim kanalum .. Bool uvnitr pro stav kanalu(Otevreny/uzavreny).

		/// <summary>
		/// Returns dictionary of all communication channels in devicelist. Bool inside is if communication channel is open. IN this version you need list of devices in which to search.
		/// </summary>
		/// <param name="list">List of devices for searching comm channels</param>
		/// <returns></returns>
		public Dictionary<string, bool> GetCommChannels(List<int> list) {
			using var Track = Start(31);
			var retValue = new Dictionary<string, bool>();
			lock (List_Lock) {
				foreach (var item in AvDevD) {
					if (list.Contains(item.Key))
						if (!retValue.ContainsKey(item.Value.deviceUrl.communicationChannel)) {
							retValue.Add(item.Value.deviceUrl.communicationChannel, item.Value.cm.isOpen);
						}
				}
			}

			return retValue;
		} // Vraci dictionary ke vsem komunikacnim kanalum v seznamu .. Bool uvnitr pro stav kanalu(Otevreny/uzavreny).


		/// <summary>
		/// Disconnects all device managers in devicelist.
		/// </summary>
		public void DisconnectAll() {
			using var Track = Start(32);
			try {
				lock (List_Lock) {
					if (AvDevD != null) {
						foreach (var item in AvDevD) {
							if (item.Value != null)
								item.Value.Disconnect(false);
						}
					}
				}
			} catch (Exception e) {
				ServiceLog.Error(e);
			}
		} // Vypne vsechny pripojenye DeviceManagery

		/// <summary>
		/// Disconects all providet devices.
		/// </summary>
		/// <param name="Mes">Message containing list of devices ID.</param>
		public void Disconnect (Msg Mes) {
			using var Track = Start(33);
			if (main == null)
				return;
			if (Mes == null)
				return;
			if (Mes.bd == null)
				return;
			if (Mes.bd.ListInt == null)
				return;
			if (Mes.bd.ListInt.Count <= 0)
				return;
			var lstOther = new List<int>();
			var lstcm = new List<int>();
			foreach (var item in Mes.bd.ListInt) {
				List<int> tmp = GetDevIDOnSameCM(item);
				if (tmp != null && tmp.Count > 0) {
					if ( ! lstcm.Contains(tmp[0]) ) {
						lstcm.Add(item);
					}
					foreach (var dev in tmp) {
						if (!lstOther.Contains(dev)) {
							lstOther.Add(dev);
						}
					}
				}
			}
			foreach (var item in lstOther) {
				main.StopAllExistingDeviceOperations(item);
			}
			foreach (var item in lstcm) {
				DisconnectChannel(item, false);
			}
		} // DeviceList.Disconnect

		/// <summary>
		/// Gets list of supported communication devices on communication channel. In console log you get to see all devices with supported communication devices.
		/// </summary>
		/// <param name="Mes"></param>
		/// <returns></returns>
		public List<string> GetStringConnState(Msg Mes) {
			using var Track = Start(34);
			var ret = new List<string>();
			if (Mes == null)
				return null;
			if (Mes.bd == null)
				return null;
			if (Mes.bd.ListInt == null)
				return null;
			if (Mes.bd.ListInt.Count <= 0)
				return null;
			var listCm = GetCommChannels(Mes.bd.ListInt);
			if (listCm == null)
				return null;
			foreach (var item in listCm) {
				ret.Add($"Communication Channel {item.Key} {(item.Value ? "Connected" : "Disconnected")}");
			}
			return ret;
		} // DeviceList.GetStringConnState

		#endregion

		/// <summary>
		/// Sets notebook .. Typicaly from UI
		/// </summary>
		/// <param name="Mes"></param>
		public void SetNotebook(Msg Mes) {
			using var Track = Start(35);
			if (Mes == null)
				return;
			if (Mes.hd == null)
				return;
			if (Mes.bd == null)
				return;
			if (Mes.bd.ListofStrings == null)
				return;
			if (Mes.bd.ListofStrings.Count < 2)
				return;
			DeviceManager devMgr = GetDevMgr(Mes.hd.Device);
			if (devMgr == null)
				return;
			SmpNotebook smpNo = new SmpNotebook();
			smpNo.measName = Mes.bd.ListofStrings[1];
			smpNo.objekt = Mes.bd.ListofStrings[0];
			if (string.IsNullOrEmpty(smpNo.measName))
				smpNo.measName = "DEFAULT";
			if (string.IsNullOrEmpty(smpNo.objekt))
				smpNo.objekt = "DEFAULT";

			if (devMgr.Connect(false,false))
				devMgr.IdentifyDevice(false,false);
			
			if (devMgr.DeviceConnected == null)
				return;
			if (devMgr.DeviceConnected.isDeviceType(EDeviceType.Meter_EREG_TP_Compact, EDeviceType.Meter_EREG_UT_Compact)) {
				QUADETOR.Structures.Comar.SMCconfig smcConfig = devMgr .GetData<QUADETOR.Structures.Comar.SMCconfig>();
				if (smcConfig != null) {
					byte[] bytes = Zapamatuj.StringToQuadetorLong(smpNo.objekt).bytes;
					for (int i = 0; i < smcConfig.Notebook.Length; i++)
						smcConfig.Notebook[i] = 0;
					for (int i = 0; i < Math.Min(smcConfig.Notebook.Length, bytes.Length); i++)
						smcConfig.Notebook[i] = bytes[i];
					devMgr.SetData(smcConfig);
					Thread.Sleep(1500);
				}
			} else {
				devMgr.SetData(smpNo);
			}
			if (devMgr.Connect(false,false))
				devMgr.IdentifyDevice(false,false);
		}

        internal List<SaveDevice> GetToBackup()
        {
            using var Track = Start(36);
            List<SaveDevice> list = new List<SaveDevice>();
            if (AvDevD == null)
                return null;
            lock (List_Lock)
                foreach (var item in AvDevD)
                    list.Add(new SaveDevice(item.Value.deviceUrl, item.Value.e_uds, item.Value.MUDS));
            return list;
        }
    } // public class DeviceList
} // ENVIS.Online
