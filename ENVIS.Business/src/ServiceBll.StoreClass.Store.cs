/*
 * Prepares a measurement record for a device archive download, gathers checked archive records
 * into per-archive buffers as blocks arrive, and afterwards derives further archives from what was
 * stored. PrepareDownload must run before Store or CalculateArchives, because it builds the
 * identify entity and the measurement record `mName` that later steps attach data to. Store keeps
 * one StoreList per archive type in the shared `list` and writes every accepted record's raw bytes
 * to that entry's stream. It reports a status for each requested address through `AP.InfoD`. The
 * nested SREST class maps named archive items of a REST device to property descriptors.
 * CalculateArchives reads the stored rows back inside a data-store transaction and exports
 * interval and oscillogram results.
 */
using DevExpress.Xpo;
using ENVIS.Model;
using QUADETOR;
using QUADETOR.Types;
using QUADETOR.Lib;
using QUADETOR.Structures;
using log4net;
using System;
using ENVIS.DAL;
using System.Collections.Generic;

namespace ENVIS.Business
{
	public partial class ServiceBll
	{
		public partial class UniversalArchiveDownloader
		{
			public partial class StoreClass
			{
				/// <summary>
				/// Returns false when adding the record to the SQL database throws or leaves
				/// `mName` null, and true otherwise.
				/// </summary>
				public bool PrepareDownload()
				{
					// The identify entity is created in the download session and filled from the
					// identification read from the device.
					identDB = new SmpIdentifyDB(downloadManager.session);
					identDB.Identifycation = devM.ident.Identifycation;
					identDB.DeviceNo = devM.ident.DeviceNo;
					identDB.DeviceAddr = devM.ident.DeviceAddr;
					identDB.BootloaderVersion = devM.ident.BootloaderVersion;
					identDB.HardwareVersion = devM.ident.HardwareVersion;
					identDB.SoftwareModules = devM.ident.SoftwareModules;
					identDB.SoftwareVersion = devM.ident.SoftwareVersion;
					// Stores the archive list obtained from `devM.aList.GetAllnum()`, not a copy
					// of the device identification.
					identDB.Archives = devM.aList.GetAllnum();
					// Clones the record chosen as the download target into the same session, so
					// the new download gets its own measurement record.
					mName = (downloadManager.RecPath as SmpMeasNameDB).Clone(downloadManager.session, true);
					// The object link is taken from the clone's old identify entity before that
					// entity is replaced by the new one on the next line.
					identDB.objekt = mName.identifyDB.objekt;
					mName.identifyDB = identDB;
					try
					{
						// Only the SQL destination persists the record here; other destinations
						// keep the in-memory clone.
						if (downloadManager.DestStahovani == EDestinationStahovani.ToSqlDB)
						{
							// `AddRecordAndParents` may hand back a different instance, so `mName`
							// is reassigned and its Id is taken from the returned record.
							mName = (devM.envisBusiness as EnvisBusiness).AddRecordAndParents(mName);
							downloadManager.MName_ID = mName.Id;
							(devM.envisBusiness as EnvisBusiness).addDeviceUrl(devM.deviceUrl.UrlString, mName.identifyDB);
						}
					}
					catch (Exception e)
					{
						// Any failure during persisting is logged and reported as false instead of
						// being thrown to the caller.
						log.Error(e);
						return false;
					}
					
					// This check also catches a null returned by `AddRecordAndParents`, which the
					// try block does not treat as an error.
					if (mName == null)
					{
						log.Error("mName==null in PrepareDownload");
						return false;
					}
					return true;
				}

				private static object LockSession = new object();

				/// <summary>
				/// Validates each block in `listA` and adds the accepted records to the StoreList
				/// for `DR.archiveType`, creating that StoreList on the first block of a type.
				/// Status codes go to `AP.InfoD` at `DR.archiveStartAddress + index`. Code 0 with
				/// the record time means accepted, `reason` comes from a failed check, and 1 marks
				/// null input or addresses that were requested but not returned.
				/// </summary>
				public void Store(UniversalConfigs.ArchiveProcessor AP, DownloadRequest DR, List<ByteArray> listA, SortedRec.CheckStats stats)
				{
					SortedRec c= new SortedRec();
					List<SortedRec> l;
					ByteArray ba;
					System.IO.Stream sw;
					int reason = 0;

					// A null block list marks the whole request with status 1 and stores nothing.
					if (listA == null)
					{
						AP.InfoD.Set(DR, 1);
						return;
					}
					// The first StoreList with a matching archive type receives the records, and
					// the method then returns, so each type is expected once in `list`.
					for (int i = 0; i < list.Count; i++)
					{
						if (list[i].Archive == DR.archiveType)
						{
							l = list[i].Records;
							sw = list[i].stream;
							// Locks the existing record list so that records and stream bytes for
							// one archive type are added together, in order.
							lock (l)
							{
								for (int j = 0; j < listA.Count; j++)
								{
									ba = listA[j];
									// The current record count is passed to `SortedRec.Check`, so
									// a record is checked against its position in the accumulated
									// list, not its index in this block.
									if (SortedRec.Check(ba, l.Count, ref c,AP.ArchiveVersion, AP.EccPB, ref reason, AP.AT,stats))
									{		
										if (downloadManager.TypStahovani == EZpusobStahovani.Interval)
										{
											// In interval mode, records whose local time falls
											// outside `time1`..`time2` are skipped before any
											// status is set, so their address keeps whatever
											// status it had.
											if ((c.Time.ToLocalTime() < downloadManager.time1) || (c.Time.ToLocalTime() > downloadManager.time2)) continue;
										}
										AP.InfoD.Set((int)(DR.archiveStartAddress) + j, 0, c.Time);

										// For per-archive actions, the custom event handler sees
										// each accepted block first; a true result means the
										// handler consumed it, and it is not stored.
										if (downloadManager.DestStahovani == EDestinationStahovani.ActionPerDataArchive)
										{
											if (!downloadManager.OnCustomDownloadEvent(ba, AP)) 
											{
												l.Add(c);
												sw.Write(ba.bytes, 0, ba.bytes.Length);
											}
										}
										else
										{
                                            l.Add(c);
                                            sw.Write(ba.bytes, 0, ba.bytes.Length);

                                        }
									}
									else
									{
										// A rejected block gets the `reason` code set by
										// `SortedRec.Check` at its own address.
										AP.InfoD.Set((int)DR.archiveStartAddress + j, reason);
									}
								}
								// The device returned fewer blocks than requested, so the
								// remaining addresses are marked 1. Example: start 100, count 10,
								// 7 blocks returned, so addresses 107 to 109 get 1.
								if (listA.Count < DR.archiveCount)
								{
									for (int j = listA.Count; j < DR.archiveCount; j++)
									{
										AP.InfoD.Set((int)DR.archiveStartAddress + j, 1);
									}
								}
								
							}
							return;
						}
					}

					// No StoreList exists for this archive type yet, so a new one is built around
					// this processor.
					StoreList sl = new StoreList();
					sl.Processor = AP;
					sl.Archive = DR.archiveType;
					sl.Records = new List<SortedRec>();
					String ss = null;
					System.IO.Stream s = null;
					try
					{
						// Raw bytes go to a randomly named file in an `ENVIS` folder under the
						// temp path, and the folder is created when missing.
						ss = SystemInfo.GetTempPath() + "ENVIS";

						if (!System.IO.Directory.Exists(ss))
						{
							System.IO.Directory.CreateDirectory(ss);
						}
						// Failure to create the folder or file is only logged, so the download can
						// still continue.
						s = new System.IO.FileStream(ss + "\\" + System.IO.Path.GetRandomFileName(), System.IO.FileMode.Create);
					}
					catch (Exception e)
					{
						log.Error("can't create temp file:" + ss, e);
					}

					// Falls back to an in-memory stream when the temp file could not be opened.
					sl.stream = (s == null) ? new System.IO.MemoryStream() : s;
					for (int i = 0; i < listA.Count; i++)
					{
						ba = listA[i];
						// Same check, filter and status logic as the existing-list branch, applied
						// to the new list without a lock because it is not yet in `list`.
						if (SortedRec.Check(ba, sl.Records.Count, ref c, AP.ArchiveVersion, AP.EccPB, ref reason, AP.AT,stats))
						{
							if (downloadManager.TypStahovani == EZpusobStahovani.Interval)
							{
								if ((c.Time.ToLocalTime() < downloadManager.time1) || (c.Time.ToLocalTime() > downloadManager.time2)) continue;
							}
							AP.InfoD.Set((int)(DR.archiveStartAddress) + i, 0, c.Time);

							if (downloadManager.DestStahovani == EDestinationStahovani.ActionPerDataArchive)
							{
								if (!downloadManager.OnCustomDownloadEvent(ba, AP))
								{
									sl.Records.Add(c);
									sl.stream.Write(ba.bytes, 0, ba.bytes.Length);
								}

							}
							else
							{
                                sl.Records.Add(c);
                                sl.stream.Write(ba.bytes, 0, ba.bytes.Length);
                            }
						}
						else
						{
							AP.InfoD.Set((int)DR.archiveStartAddress + i, reason);
						}
					}
					// Addresses requested but not returned get status 1, as in the branch above.
					if (listA.Count < DR.archiveCount)
					{
						for (int j = listA.Count; j < DR.archiveCount; j++)
						{
							AP.InfoD.Set((int)DR.archiveStartAddress + j, 1);
						}
					}
					// The StoreList is added only after it has been filled, so a later call for
					// the same archive type takes the locked append path.
					list.Add(sl);
				}

				public void StoreBW(object sender, System.ComponentModel.DoWorkEventArgs e)
				{
				}
				public partial class SREST
				{
					public ResDevice device;
					public DownloadManager downloadManager;
					public UniDataStore dataStore;
					public UniAppender appender;
					public List<Archive> list = new List<Archive>();

					UniArchiveDefinition archiveDefinition;
					SmpIdentifyDB identDB;
					SmpMeasNameDB mName;

					/// <summary>
					/// Resolves the device's REST archives and picks the data store from the
					/// download destination.
					/// </summary>
					public SREST(DownloadManager dowM)
					{
						this.downloadManager = dowM;
						device = dowM.devM.identREST;
						Archive av;
						// Archives that `ResolveArchive` returns as null are skipped.
						foreach (ResArchive a in device.arch)
						{
							av = ResolveArchive(a);
							if(av!=null)
							list.Add(av);
						}
						// With no resolvable archive, construction stops here and `dataStore`
						// stays null.
						if (list.Count == 0) return;

						// The SQL destination writes through the download session; any other
						// destination writes to `dowM.FileName`.
						if (dowM.DestStahovani == EDestinationStahovani.ToSqlDB)
						{
							dataStore = new UniDataStoreDB(dowM.session);
						}
						else
						{
							dataStore = new UniDataStoreFile(dowM.FileName);
						}
					}


					/// <summary>
					/// Builds descriptors for one quantity: an avg/max/min float triple when
					/// SubGroup is "avg", otherwise a single descriptor with an empty subgroup and
					/// the other two entries null.
					/// </summary>
					private TupleC<UniPropDesc, UniPropDesc, UniPropDesc,bool> GetUP(string UserName, string Unit, string Group, string SubGroup, bool EL)
					{
						UniPropDesc a, b, c;
						// Only the literal "avg" produces the triple; the three entries differ
						// only in subgroup and always use the Unspecified data type.
						if (SubGroup == "avg")
						{
							a = new UniPropDesc(typeof(float), UserName, Unit, Group, "avg", 1.0F, QUADETOR.Structures.DataTypeEnum.Unspecified, 0, 0, 0);
							b = new UniPropDesc(typeof(float), UserName, Unit, Group, "max", 1.0F, QUADETOR.Structures.DataTypeEnum.Unspecified, 0, 0, 0);
							c = new UniPropDesc(typeof(float), UserName, Unit, Group, "min", 1.0F, QUADETOR.Structures.DataTypeEnum.Unspecified, 0, 0, 0);

						}
						else
						{
							// The EL flag selects the Energy data type; the SubGroup argument is
							// not used in this branch.
							a = new UniPropDesc(typeof(float), UserName, Unit, Group, "", 1.0F, (EL ? QUADETOR.Structures.DataTypeEnum.Energy : QUADETOR.Structures.DataTypeEnum.Unspecified), 0, 0, 0); 
							b = null;
							c = null;
						}

						return new TupleC<UniPropDesc, UniPropDesc, UniPropDesc, bool>(a, b, c, EL);
					}




					/// <summary>
					/// Looks up existing properties by name on type `t`; a name containing `_avg_`
					/// also fetches its `_max_` and `_min_` siblings, so `X_avg_Y` yields
					/// `X_avg_Y`, `X_max_Y` and `X_min_Y`.
					/// </summary>
					private TupleC<PropertyDescEx, PropertyDescEx, PropertyDescEx, bool> GetUPE(string name, bool EL, Type t, Type te)
					{
						PropertyDescEx a, b, c;

						if (name.Contains("_avg_"))
						{
							a = PropertyDescEx.GetByName2(name, t);
							b = PropertyDescEx.GetByName2(name.Replace("_avg_", "_max_"), t);
							c = PropertyDescEx.GetByName2(name.Replace("_avg_", "_min_"), t);

						}
						else
						{
							// Single lookups use `te` instead of `t` when EL is true.
							a = PropertyDescEx.GetByName2(name, (EL ? te : t));
							b = null;
							c = null;
						}

						return new TupleC<PropertyDescEx, PropertyDescEx, PropertyDescEx, bool>(a, b, c, EL);
					}

					/// <summary>
					/// Maps a REST archive item name to a display name, unit and group. Most names
					/// match exactly, `_FFT_*[` prefixes go to harmonic parsing, and anything else
					/// becomes an "Others" avg/max/min triple. Null or empty names return null.
					/// </summary>
					public TupleC<UniPropDesc, UniPropDesc, UniPropDesc, bool> GetUniPropDesc(ResArchItem it)
					{
						string n = it.name;

						if (string.IsNullOrEmpty(n)) return null;

						
						// Names in the list that follow are compared exactly, including the
						// bracketed index, so `_ULN[4]` does not match here and falls through to
						// "Others".
						if (n == "_FREQ")
						{
							return GetUP("f10s", "Hz", "f", "avg", false);
						}
						else
						if (n == "_ULN[0]")
						{
							return GetUP("U1", "V", "U", "avg", false);
						}
						else
						if (n == "_ULN[1]")
						{
							return GetUP("U2", "V", "U", "avg", false);
						}
						else
						if (n == "_ULN[2]")
						{
							return GetUP("U3", "V", "U", "avg", false);
						}
						else
						if (n == "_ULN[3]")
						{
							return GetUP("U4", "V", "U", "avg", false);
						}
						else
						if (n == "_ULL[0]")
						{
							return GetUP("U12", "V", "U", "avg", false);
						}
						else
						if (n == "_ULL[1]")
						{
							return GetUP("U23", "V", "U", "avg", false);
						}
						else
						if (n == "_ULL[2]")
						{
							return GetUP("U31", "V", "U", "avg", false);
						}
						else
						if (n == "_ILN[0]")
						{
							return GetUP("I1", "A", "I", "avg", false);
						}
						else
						if (n == "_ILN[1]")
						{
							return GetUP("I2", "A", "I", "avg", false);
						}
						else
						if (n == "_ILN[2]")
						{
							return GetUP("I3", "A", "I", "avg", false);
						}
						else
						if (n == "_ILN[3]")
						{
							return GetUP("3I", "A", "I", "avg", false);
						}
						else
						if (n == "_PLN[0]")
						{
							return GetUP("P1", "W", "P","avg" ,false);
						}
						else
						if (n == "_PLN[1]")
						{
							return GetUP("P2", "W", "P","avg" ,false);
						}
						else
						if (n == "_PLN[2]")
						{
							return GetUP("P3", "W", "P","avg" ,false);
						}
						else
						if (n == "_PLN[3]")
						{
							return GetUP("3P", "W", "P","avg" ,false);
						}
						else
						if (n == "_SLN[0]")
						{
							return GetUP("S1", "VA", "S","avg" ,false);
						}
						else
						if (n == "_SLN[1]")
						{
							return GetUP("S2", "VA", "S","avg" ,false);
						}
						else
						if (n == "_SLN[2]")
						{
							return GetUP("S3", "VA", "S","avg" ,false);
						}
						else
						if (n == "_SLN[3]")
						{
							return GetUP("3S", "VA", "S","avg" ,false);
						}
						else
						if (n == "_QLN[0]")
						{
							return GetUP("Q1", "var", "Q","avg" ,false);
						}
						else
						if (n == "_QLN[1]")
						{
							return GetUP("Q2", "var", "Q","avg" ,false);
						}
						else
						if (n == "_QLN[2]")
						{
							return GetUP("Q3", "var", "Q","avg" ,false);
						}
						else
						if (n == "_QLN[3]")
						{
							return GetUP("3Q", "var", "Q","avg" ,false);
						}
						else
						if (n == "_COS_PHI[0]")
						{
							// Cosφ and PF items pass an empty subgroup, so they get a single
							// descriptor without max and min.
							return GetUP("Cosφ1", "", "Cos", "",false);
						}
						else
						if (n == "_COS_PHI[1]")
						{
							return GetUP("Cosφ2", "", "Cos", "",false);
						} 
						else
						if (n == "_COS_PHI[2]")
						{
							return GetUP("Cosφ3", "", "Cos", "",false);
						}
						else
						if (n == "_COS_PHI[3]")
						{
							return GetUP("3Cosφ", "", "Cos", "",false);
						}
						else
						if (n == "_THD_ULN[0]")
						{
							return GetUP("THDU1", "%", "Harmonics/THDU","avg" ,false);
						}
						else
						if (n == "_THD_ULN[1]")
						{
							return GetUP("THDU2", "%", "Harmonics/THDU", "avg", false);
						}
						else
						if (n == "_THD_ULN[2]")
						{
							return GetUP("THDU3", "%", "Harmonics/THDU", "avg", false);
						}
						else
						if (n == "_THD_ILN[0]")
						{
							return GetUP("THDI1", "%", "Harmonics/THDI", "avg", false);
						}
						else
						if (n == "_THD_ILN[1]")
						{
							return GetUP("THDI2", "%", "Harmonics/THDI", "avg", false);
						}
						else
						if (n == "_THD_ILN[2]")
						{
							return GetUP("THDI3", "%", "Harmonics/THDI", "avg", false);
						} 
						else
						if (n == "_PF[0]")
						{
							return GetUP("PF1", "", "PF","",false);
						}
						else
						if (n == "_PF[1]")
						{
							return GetUP("PF2", "", "PF", "", false);
						}
						else
						if (n == "_PF[2]")
						{
							return GetUP("PF3", "", "PF", "", false);
						}
						else
						if (n == "_PF[3]")
						{
							return GetUP("3PF", "", "PF", "", false);
						}
						else
						if (n == "_DLN[0]")
						{
							return GetUP("D1", "VA", "D","avg" ,false);
						}
						else
						if (n == "_DLN[1]")
						{
							return GetUP("D2", "VA", "D","avg" ,false);
						}
						else
						if (n == "_DLN[2]")
						{
							return GetUP("D3", "VA", "D","avg" ,false);
						}
						else
						if (n == "_DLN[3]")
						{
							return GetUP("3D", "VA", "D", "avg", false);
						}
						else
						if (n == "_P0[0]")
						{
							return GetUP("Pfh1", "W", "Harmonics/Pfh","avg" ,false);
						}
						else
						if (n == "_P0[1]")
						{
							return GetUP("Pfh2", "W", "Harmonics/Pfh", "avg", false);
						}
						else
						if (n == "_P0[2]")
						{
							return GetUP("Pfh3", "W", "Harmonics/Pfh", "avg", false);
						}
						else
						if (n == "_P0[3]")
						{
							return GetUP("3Pfh", "W", "Harmonics/Pfh", "avg", false);
						}
						else
						if (n == "_WH0[0]")
						{
							// Energy counters pass EL as true, so each gets one Energy-typed
							// descriptor grouped by phase; the sum items use an empty group.
							return GetUP("EP1", "Wh", "Phase 1","",true);
						}
						else
						if (n == "_WH1[0]")
						{
							return GetUP("EP2", "Wh", "Phase 2", "", true);
						}
						else
						if (n == "_WH2[0]")
						{
							return GetUP("EP3", "Wh", "Phase 3", "", true);
						}
						else
						if (n == "_WHSUM[0]")
						{
							return GetUP("3EP", "Wh", "", "", true);
						}
						else
						if (n == "_WH_V0[0]")
						{
							return GetUP("EP1+", "Wh", "Phase 1", "", true);
						}
						else
						if (n == "_WH_V1[0]")
						{
							return GetUP("EP2+", "Wh", "Phase 2", "", true);
						}
						else
						if (n == "_WH_V2[0]")
						{
							return GetUP("EP3+", "Wh", "Phase 3", "", true);
						}
						else
						if (n == "_WH_VSUM[0]")
						{
							return GetUP("3EP+", "Wh", "", "", true);
						}
						else
						if (n == "_WH_Z0[0]")
						{
							return GetUP("EP1-", "Wh", "Phase 1", "", true);
						}
						else
						if (n == "_WH_Z1[0]")
						{
							return GetUP("EP2-", "Wh", "Phase 2", "", true);
						}
						else
						if (n == "_WH_Z2[0]")
						{
							return GetUP("EP3-", "Wh", "Phase 3", "", true);
						}
						else
						if (n == "_WH_ZSUM[0]")
						{
							return GetUP("3EP-", "Wh", "", "", true);
						}
						else 
						if (n == "_WH_S0[0]")
						{
							return GetUP("ES1", "VAh", "Phase 1", "", true);
						}
						else
						if (n == "_WH_S1[0]")
						{
							return GetUP("ES2", "VAh", "Phase 2", "", true);
						}
						else
						if (n == "_WH_S2[0]")
						{
							return GetUP("ES3", "VAh", "Phase 3", "", true);
						}
						else
						if (n == "_WH_SSUM[0]")
						{
							return GetUP("3ES", "VAh", "", "", true);
						}
						else
						if (n == "_QH0[0]")
						{
							return GetUP("EQ1", "var", "Phase 1", "", true);
						}
						else
						if (n == "_QH1[0]")
						{
							return GetUP("EQ2", "var", "Phase 2", "", true);
						}
						else
						if (n == "_QH2[0]")
						{
							return GetUP("EQ3", "var", "Phase 3", "", true);
						}
						else
						if (n == "_QHSUM[0]")
						{
							return GetUP("3EQ", "var", "", "", true);
						}
						else
						if (n == "_CQH0[0]")
						{
							return GetUP("EQC1", "var", "Phase 1", "", true);
						}
						else
						if (n == "_CQH1[0]")
						{
							return GetUP("EQC2", "var", "Phase 2", "", true);
						}
						else
						if (n == "_CQH2[0]")
						{
							return GetUP("EQC3", "var", "Phase 3", "", true);
						}
						else
						if (n == "_CQHSUM[0]")
						{
							return GetUP("3EQC", "var", "", "", true);
						}
						else
						if (n == "_IQH0[0]")
						{
							return GetUP("EQL1", "var", "Phase 1", "", true);
						}
						else
						if (n == "_IQH1[0]")
						{
							return GetUP("EQL2", "var", "Phase 2", "", true);
						}
						else
						if (n == "_IQH2[0]")
						{
							return GetUP("EQL3", "var", "Phase 3", "", true);
						}
						else
						if (n == "_IQHSUM[0]")
						{
							return GetUP("3EQL", "var", "", "", true);
						}
						else
						if (n.StartsWith("_FFT_UL1["))
						{
							// The third argument is the length of the prefix up to and including
							// `[`: 9 for `_FFT_UL1[` and 10 for `_FFT_ULL1[`, where the harmonic
							// index starts.
							return GetUPHarm(n, it.jed, 9, "Harmonics/Uh", "U1");
						}
						else
						if (n.StartsWith("_FFT_UL2["))
						{
							return GetUPHarm(n, it.jed, 9, "Harmonics/Uh", "U2");
						}
						else
						if (n.StartsWith("_FFT_UL3["))
						{
							return GetUPHarm(n, it.jed, 9, "Harmonics/Uh", "U3");
						}
						else
						if (n.StartsWith("_FFT_UL4["))
						{
							return GetUPHarm(n, it.jed, 9, "Harmonics/Uh", "U4");
						}
						else
						if (n.StartsWith("_FFT_ULL1["))
						{
							return GetUPHarm(n, it.jed, 10, "Harmonics/Uh", "U12");
						}
						else
						if (n.StartsWith("_FFT_ULL2["))
						{
							return GetUPHarm(n, it.jed, 10, "Harmonics/Uh", "U23");
						}
						else
						if (n.StartsWith("_FFT_ULL3["))
						{
							return GetUPHarm(n, it.jed, 10, "Harmonics/Uh", "U31");
						}
						else
						if (n.StartsWith("_FFT_IL1["))
						{
							return GetUPHarm(n, it.jed, 9, "Harmonics/Ih", "I1");
						}
						else
						if (n.StartsWith("_FFT_IL2["))
						{
							return GetUPHarm(n, it.jed, 9, "Harmonics/Ih", "I2");
						}
						else
						if (n.StartsWith("_FFT_IL3["))
						{
							return GetUPHarm(n, it.jed, 9, "Harmonics/Ih", "I3");
						}
						else
						if (n.StartsWith("_FFT_IL4["))
						{
							return GetUPHarm(n, it.jed, 9, "Harmonics/Ih", "I4");
						}
						else
						{
							// Only the first leading underscore is removed; `n` is known to be
							// non-empty here, so `n[0]` is valid.
							if (n[0] == '_') n = n.Remove(0, 1);
							return GetUP(n, it.jed, "Others", "avg",false);
						}

					}

					/// <summary>
					/// Reads the bracketed index after the first `r` characters, dropping the last
					/// character, and names the quantity `h,` plus the index plus one. Example:
					/// `_FFT_UL1[4]` has length 11, r = 9, the substring "4" gives m = 4, and the
					/// name is "h,5".
					/// </summary>
					private TupleC<UniPropDesc, UniPropDesc, UniPropDesc,bool> GetUPHarm(string n, string j,int r, string g, string sg)
					{
						int m;

						// The length test needs at least one character between the prefix and the
						// closing character, so `_FFT_UL1[]` (length 10) fails.
						if ((n.Length > r + 1) && (int.TryParse(n.Substring(r, n.Length - 1 - r), out m)))
						{
							return new TupleC<UniPropDesc, UniPropDesc, UniPropDesc,bool>(new UniPropDesc(typeof(float),
								"h," + (m + 1).ToString(), j, g, sg,

								 1.0F, QUADETOR.Structures.DataTypeEnum.Unspecified, 0, 0, 0), null, null,false);
						}

						// A missing or non-numeric index makes the item unmappable.
						return null;

					}


				}

				/// <summary>
				/// Runs inside one data-store transaction, which is committed after both passes and
				/// rolled back on any exception.
				/// </summary>
				private void CalculateArchives(UniDataStore ds, SmpMeasNameDB record, Session session)
				{
					try
					{
						// A null store returns before a transaction is opened.
						if (ds == null) return;
						ds.BeginTransactionG(session);
					
					
					// The interval export runs only when an `ExportFileUniD` handler is set; the
					// oscillogram pass that follows runs either way.
					if (ExportFileUniD != null)
					{
						// Rows of archive description 0 for this record are the source for the
						// four derived records.
						ArchDescriptionDB ad = new ArchDescriptionDB(0, record.identifyDB);

						using (UniRowCollection rs = new UniRowCollection(ds, record, ad, null, session, 0, false, false))
						{
							if (rs.Count > 0)
							{
								// The device-type test result goes to every export call as the
								// same flag.
								bool sl3ph = record.identifyDB.Identifycation.isDeviceType(QUADETOR.Lib.EDeviceType.C_DEV_EPM_I1 );
								// Each derived record is named after the source record plus a
								// suffix and shares its identify entity.
								SmpMeasNameDB MDa = new SmpMeasNameDB(record.measName + "_10min", session, record.identifyDB);
								SmpMeasNameDB MD3s = new SmpMeasNameDB(record.measName + "_3s", session, record.identifyDB);
								SmpMeasNameDB MD10s = new SmpMeasNameDB(record.measName + "_10s", session, record.identifyDB);
								SmpMeasNameDB MD2h = new SmpMeasNameDB(record.measName + "_2h", session, record.identifyDB);

								QUADETOR.Types.DownloadProgressSummary rus = new QUADETOR.Types.DownloadProgressSummary(0, null);

								// The interval values match the record suffixes when read as
								// milliseconds: 600000 for _10min, 3000 for _3s, 10000 for _10s
								// and 7200000 for _2h. All four calls share one progress summary.
								ExportFileUniD(ds, MDa, ad, rs, null, null, rus, session, 600000,false,sl3ph, 1);
								ExportFileUniD(ds, MD3s, ad, rs, null, null, rus, session, 3000, false, sl3ph, 1);
								ExportFileUniD(ds, MD10s, ad, rs, null, null, rus, session, 10000, false, sl3ph, 1);
								ExportFileUniD(ds, MD2h, ad, rs, null, null, rus, session, 7200000, false, sl3ph, 1);
							}
						}

					}


					// Rows of archive description 11 feed the oscillogram calculators.
					ArchDescriptionDB ad2 = new ArchDescriptionDB(11, record.identifyDB);

					using (UniRowCollection rs2 = new UniRowCollection(ds, record, ad2, null, session, 0, false, false))
					{
						if (rs2.Count > 0)
						{
							PropertyDescEx prop = null;
							PropertyDescEx propST = null;
							PropertyDescEx propSP = null;
							ushort samercy;
							ushort skipc;
							float sampleRate;
							DateTime time;
							Type tp;
							Type ctp=null;

							// One calculator per voltage channel, fed from the `_C` columns u_u1
							// to u_u3.
							List<OscilogramCalculator> ocL = new List<OscilogramCalculator>();
							ocL.Add(new OscilogramCalculator("u_u1_C", new QuantityDescriptAttribute("U1", "V", "U",null,QUADETOR.Structures.DataTypeEnum.Unspecified,false), ds, session, record));
							ocL.Add(new OscilogramCalculator("u_u2_C", new QuantityDescriptAttribute("U2", "V", "U",null,QUADETOR.Structures.DataTypeEnum.Unspecified, false), ds, session, record));
							ocL.Add(new OscilogramCalculator("u_u3_C", new QuantityDescriptAttribute("U3", "V", "U", null, QUADETOR.Structures.DataTypeEnum.Unspecified, false), ds, session, record));

							List<OscilogramCalculator> ocL2=null;

							// Rows may have different runtime types, so property accessors are
							// looked up per type, not once for the whole collection.
							foreach (UniArchiveBase rr in rs2)
							{
								time = rr.Time;
								tp = rr.GetType();
								// When the type changes, the skip, samples-per-period and
								// sample-rate accessors are fetched again, and `ocL2` is rebuilt
								// with only the calculators whose `SetType` accepts the new type.
								if (tp != ctp)
								{
									prop = PropertyDescEx.GetByName2("Skip_C", tp);
									propSP = PropertyDescEx.GetByName2("Samples per Period_C", tp);
									propST = PropertyDescEx.GetByName2("Sample Rate_C", tp);
									ocL2 = new List<OscilogramCalculator>();
									foreach (OscilogramCalculator oc in ocL) if (oc.SetType(tp)) ocL2.Add(oc);
									
									ctp = tp;
								}

								// The casts expect ushort for samples per period and skip, and
								// float for the sample rate, from these properties.
								samercy = (ushort)propSP.GetValue(rr);
								skipc = (ushort)prop.GetValue(rr);
								sampleRate = (float)propST.GetValue(rr);

								// Only calculators that accepted the current row type receive
								// data, together with the row time.
								foreach (OscilogramCalculator oc in ocL2) oc.AddData(rr, skipc, samercy, sampleRate, time);
							}
							// Finish runs on every calculator in `ocL`, including any that never
							// accepted a row type.
							foreach (OscilogramCalculator oc in ocL) oc.Finish();
						}
					}


						// Committing after both passes means the interval exports and oscillogram
						// results are stored together or not at all.
						ds.CommitTransactionG(session);
					}
					catch (Exception e)
					{
						// Any exception is logged and rolls back everything written since the
						// transaction began.
						log.Error("Erro in CalculateArchives", e);
						ds.RollBackTransactionG(session);
					}
				}

			}
		}
	}
}
