/*
 * Moves archive records read from SMP meters into the XPO database and holds the per-device state
 * that this work needs. CasynchronousStoreToDB_SMP runs a consumer loop over its archiveList. It
 * takes records in order and sorts each by archive type. Each record is either converted straight
 * to a database object or passed through a combiner, and the result goes to
 * DeviceInformation.bllToStoreData. StoreUniversalArchiveC turns Modbus-master archive entries
 * into universal archive objects, building one measurement name per address and filling each
 * object field by field from raw bytes. DeviceInformation reads identity and configuration blocks
 * from the device over Channel on first use, caches them, and wraps them in session-bound database
 * objects that are rebuilt once their session is gone.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;

using Meziantou.Framework.Win32;
using ENVIS.Model;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using DevExpress.Xpo;
using QUADETOR.Lib;
using System.Data.SqlClient;


using QUADETOR.Communication;
using System.Threading;

using System.Xml.Serialization;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using schneider_conf;
using QUADETOR.KOP1;
using System.ComponentModel;

using System.Windows.Forms;
using System.IO.Compression;
using System.Runtime.Remoting.Messaging;
using ICSharpCode.SharpZipLib.Zip;
using DevExpress.Utils;
using System.Runtime.CompilerServices;
using DevExpress.Xpo.DB;
using DevExpress.XtraSplashScreen;
using QUADETOR_Lib;
using Microsoft.Data.SqlClient;
using ENVIS.DAL;



namespace ENVIS.Business
{
    public partial class ServiceBll
    {



        public partial class Cbw_download_UkladaniDoDatabaze
        {


            /// <summary>
            /// Returns true without doing any other work.
            /// </summary>
            public bool UkonciSoubor()
            {

                return true;


            }




            /// <summary>
            /// Has an empty body, so calling it changes no session.
            /// </summary>
            public void dropAndReloadSession()
            {

            }
        }




        /// <summary>
        /// Consumer side of the asynchronous database store for one device. The list is read
        /// through an advancing index and items are never removed, so PoziceArchiveList always
        /// equals the number of records already taken. LastCount holds the list size seen on the
        /// last pass. Both are public, so a caller can compare them to follow progress.
        /// </summary>
        public class CasynchronousStoreToDB_SMP
        {

            /// <summary>
            /// The consumer reads this list only inside lock(archiveList); appending under the same
            /// lock keeps the count and the index in step.
            /// </summary>
            public List<QUADETOR.Structures.SMP.SmpArchiveBase> archiveList = new List<QUADETOR.Structures.SMP.SmpArchiveBase>();
            DeviceInformation DevInfo;
            /// <summary>
            /// Each combiner is created on the first record of its kind and kept for the whole run,
            /// because it may hold partial data between calls. A field still null at the end means
            /// no such record arrived and there is nothing to flush.
            /// </summary>
            PQOscilogramCombiner CombPQOsc;
            PQTrendCombiner CombPQTrend;
            RawDataCombiner CombRaw;
            
            /// <summary>
            /// Set by the worker's completion event. Together with an exhausted list, it is the
            /// only way the loop in AsynchronousStoreToDB ends without an exception.
            /// </summary>
            public bool CloseWhenAllIsDone = false;
            public int PoziceArchiveList = 0;
            /// <summary>
            /// AsynchronousOperationStarted becomes true when the loop starts and KonecAsynchronous
            /// when it ends, whether it finishes or fails.
            /// </summary>
            public bool AsynchronousOperationStarted = false;
            public bool KonecAsynchronous = false;
            public int LastCount = 0;
            /// <summary>
            /// Counts the records passed to Store; it is incremented after each one returns.
            /// </summary>
            public int Refresh = 0;

            /// <summary>
            /// Subscribes to the device's BackgroundWorker so that the end of the download sets
            /// CloseWhenAllIsDone. With no Worker the flag stays false unless it is set directly,
            /// and the store loop then keeps polling.
            /// </summary>
            public CasynchronousStoreToDB_SMP(DeviceInformation DevInfo)
            {
                this.DevInfo = DevInfo;
                if(DevInfo.Worker != null)
                {
                    DevInfo.Worker.RunWorkerCompleted += bw_RunWorkerCompleted;
                }
            }

            void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                CloseWhenAllIsDone = true;

            }

            /// <summary>
            /// Tells whether a main-archive time lies in any of the gaps the database still lacks.
            /// Both ends of each DateRange are inclusive. With one gap from 10:00 to 11:00, the
            /// times 10:00, 10:30 and 11:00 give true and 11:01 gives false. An empty gap list
            /// gives false, so Store then skips every main record.
            /// </summary>
            private bool InsideEmptyIntervals(DateTime time)
            {
                if (DevInfo.MainEmptyIntervals.Count == 0)
                    return false;

                for (int n = 0; n < DevInfo.MainEmptyIntervals.Count; n++)
                {
                    if (DevInfo.MainEmptyIntervals[n].DateMin <= time && DevInfo.MainEmptyIntervals[n].DateMax >= time)
                        return true;
                }

                return false;
            }

            /// <summary>
            /// Worker started by Cbw_download_UkladaniDoDatabaze.SaveRecord3. It stores the queued
            /// archives in order until the download is over (CloseWhenAllIsDone) and the queue is
            /// empty, then sets KonecAsynchronous. Main-archive records outside the empty intervals
            /// of the database are already stored and are skipped. Oscillogram, PQ trend and raw
            /// records go through their combiners as in Cbw_download_UkladaniDoSouboru.SaveRecord5.
            /// </summary>
            public void AsynchronousStoreToDB(object state)
            {
                // Set before the try, so an observer sees the start even if the first pass throws.
                AsynchronousOperationStarted = true;
                try
                {
                    while (true)
                    {
                        QUADETOR.Structures.SMP.SmpArchiveBase archive = null;
                        // The lock covers only picking the next record. Store runs outside it, so
                        // records can still be appended while a slow database write is going on.
                        lock (archiveList)
                        {
                            LastCount = archiveList.Count;
                            // With 5 records in the list and the index at 3, record 3 is taken and
                            // the index becomes 4. The loop exits only when the index has reached
                            // the count and the end flag is set.
                            if (PoziceArchiveList < archiveList.Count)
                                archive = archiveList[PoziceArchiveList++];
                            else if (CloseWhenAllIsDone)
                                break;
                        }
                        // When there is no record and no end signal yet, the loop waits 10 ms and
                        // looks again.
                        if (archive == null)
                        {
                            Thread.Sleep(10);
                            continue;
                        }
                        Store(archive);
                        Refresh++;
                    }
                    // A null input flushes what each combiner still holds.
                    if (CombPQTrend != null)
                        Save(CombPQTrend.Add((SmpArchivePqEventTrendArchiveDB)null));
                    if (CombPQOsc != null)
                        Save(CombPQOsc.Add((SmpArchivePqOscilogramDB)null));
                    if (CombRaw != null)
                        Save(CombRaw.Add(null, DevInfo.mName, DevInfo.configs));
                }
                catch (Exception ex)
                {
                    // Any exception ends the loop for good. Records after PoziceArchiveList are
                    // then not stored, and combiner contents are not flushed.
                    log.Error("AsynchronousStoreToDB", ex);
                }
                finally
                {
                    // Set in finally, so code waiting for the store to finish is released even
                    // after a failure.
                    KonecAsynchronous = true;
                }
            }

            /// <summary>
            /// Sorts one record by its runtime type. The checks run in the order shown and the
            /// first match wins. A type not listed is converted directly, like a main record, but
            /// without the gap filter.
            /// </summary>
            private void Store(QUADETOR.Structures.SMP.SmpArchiveBase archive)
            {
                if (archive is SmpArchiveMain)
                {
                    // Main records are stored only when the gaps are known and the time falls
                    // inside one of them. When MainEmptyIntervals is null the filter is off and
                    // every main record is stored.
                    if (DevInfo.MainEmptyIntervals != null && !InsideEmptyIntervals((archive as SmpArchiveMain).Time))
                        return;
                    Save(ModelFunc.ArchiveToArchiveDB(archive, DevInfo.configs, DevInfo.mName));
                }
                else if (archive is SmpArchivePqOscilogram)
                {
                    if (CombPQOsc == null)
                        CombPQOsc = new PQOscilogramCombiner();
                    // Add may return null while the combiner is still collecting parts. Save
                    // ignores null, so nothing is written until a complete object comes back.
                    Save(CombPQOsc.Add(archive as SmpArchivePqOscilogram, DevInfo.mName, DevInfo.configs));
                }
                else if (archive is SmpArchivePqEventTrendArchive)
                {
                    if (CombPQTrend == null)
                        CombPQTrend = new PQTrendCombiner();
                    Save(CombPQTrend.Add(archive as SmpArchivePqEventTrendArchive, DevInfo.mName, DevInfo.configs));
                }
                else if (archive is SmpArchiveVLNY)
                {
                    if (CombRaw == null)
                        CombRaw = new RawDataCombiner();
                    Save(CombRaw.Add(archive as SmpArchiveVLNY, DevInfo.mName, DevInfo.configs));
                }
                else
                    Save(ModelFunc.ArchiveToArchiveDB(archive, DevInfo.configs, DevInfo.mName));
            }

            /// <summary>
            /// Shared sink for every converted record. A null result from a combiner is dropped
            /// silently. An insert that AddXPliteObject refuses is only logged at debug level, so
            /// the loop goes on after a failed record.
            /// </summary>
            private void Save(object record)
            {
                if (record == null)
                    return;
                if (!DevInfo.bllToStoreData.AddXPliteObject(record as XPLiteObject))
                    log.Debug("Can't store " + record);
            }
        }


        /// <summary>
        /// Turns Modbus-master archive entries into universal archive objects. For each entry's
        /// address index, the byte at con.MM.dC picks an archive-definition slot and the byte at
        /// con.MM.dA gives the device address. The resulting measurement name and type description
        /// are cached per address index in list, and definitions are cached per slot in
        /// archiveDefinitions.
        /// </summary>
        public class StoreUniversalArchiveC
        {
            DeviceInformation devInfo;
            /// <summary>
            /// Cached result for one address index: the measurement name that records are stored
            /// under, and the type description used to decode their bytes.
            /// </summary>
            public class cData
            {
                public SmpMeasNameDB mName;
                public int AddressIndex;
                public QUADETOR.Lib.TypeBuildDesc TypeDescription;
                public cData(int adrI, SmpMeasNameDB mName, QUADETOR.Lib.TypeBuildDesc MUDSt)
                {
                    this.AddressIndex = adrI;
                    this.mName = mName;
                    this.TypeDescription = MUDSt;
                }
            }

            List<cData> list = new List<cData>();
            /// <summary>
            /// Ten slots, matching the foundIndex limit in GetByAdr. A slot filled once is reused
            /// for every address that maps to it.
            /// </summary>
            QUADETOR.Lib.ArchiveDefinition[] archiveDefinitions = new QUADETOR.Lib.ArchiveDefinition[10];

            public StoreUniversalArchiveC(DeviceInformation devInfo)
            {
                this.devInfo = devInfo;
            }


            /// <summary>
            /// Returns the cached or newly built entry for an address index. It returns null when
            /// the index is 50 or more, when its slot is 10 or more, when the config has no type
            /// description for the slot, or when anything throws (the exception is logged). Each
            /// address index is built once; later calls find it in list.
            /// </summary>
            public cData GetByAdr(int adrI, QUADETOR.Structures.SMP.SMPmmConfig con)
            {
                try
                {
                    if (adrI >= 50)
                        return null;


                    var dowM = devInfo.dowMan;
                    var devM = dowM.devM;


                    #region búhví proč lepit na foundIndex, to umožní nahrát 10 různých defu na stejnou url 
                    foreach (var item in list)
                    {
                        if (item.AddressIndex == adrI)
                        {
                            try
                            {
                                // Reading Session serves as a liveness test. If it throws, the
                                // cached measurement name is cloned into the download session, its
                                // archive definition is saved again there, and the record is
                                // re-added before it is returned. A null Session alone does not
                                // trigger this.
                                var ss = item.mName.Session;
                            }

                            catch
                            {
                                item.mName = item.mName.Clone(dowM.session, true);

                                if (item.mName.identifyDB.ArchiveDef != null)
                                {
                                    item.mName.identifyDB.ArchiveDef = QUADETOR.Lib.ArchiveDefinition.SaveToDBandCreate(dowM.session, item.mName.identifyDB.ArchiveDef.GetTypeBuilder(), false);
                                }

                                item.mName = (
                                    devM.envisBusiness as EnvisBusiness
                                    ).AddRecordAndParents(item.mName);

                            }


                            return item;

                        }
                    }

                    #endregion


                    // The address index selects a definition slot. Two addresses that map to the
                    // same slot share one ArchiveDefinition but still get separate measurement
                    // names below.
                    byte foundIndex = con.MM.dC[adrI];
                    if (foundIndex >= 10)
                        return null;

                    QUADETOR.Lib.ArchiveDefinition ares = archiveDefinitions[foundIndex];


                    if (ares == null)
                    {
                        TypeBuildDesc ty = con.GetMUDSByIndex(foundIndex);
                        if (ty == null)
                            return null;


                        ares = QUADETOR.Lib.ArchiveDefinition.SaveToDBandCreate(dowM.session, ty, false);

                        // tbd is set explicitly so that the cached definition carries the exact
                        // description used to decode later entries for this slot.
                        ares.tbd = ty;

                        archiveDefinitions[foundIndex] = ares;
                    }






                    // A new identity of universal kind is built for this address, with both
                    // DeviceNo and DeviceAddr taken from the same byte.
                    SmpIdentifyDB smpIdentify = new SmpIdentifyDB(dowM.session);



                    smpIdentify.Identifycation = QUADETOR.Lib.CIdentification.Universal;

                    smpIdentify.ArchiveDef = ares;

                    byte adr = con.MM.dA[adrI];

                    smpIdentify.DeviceNo = adr;
                    smpIdentify.DeviceAddr = adr;



                    // The measurement name is a clone of the download's record path with the new
                    // identity swapped in. It keeps the objekt value of the cloned identity.
                    var newMeasName = (dowM.RecPath as SmpMeasNameDB).Clone(dowM.session, true);

                    smpIdentify.objekt = newMeasName.identifyDB.objekt;

                    newMeasName.identifyDB = smpIdentify;





                    // AddRecordAndParents may return a different instance, so its result replaces
                    // newMeasName before the device URL is linked to that record's identity.
                    newMeasName = (
                        devM.envisBusiness as EnvisBusiness
                        ).AddRecordAndParents(newMeasName);
                    (
                        devM.envisBusiness as EnvisBusiness
                        ).addDeviceUrl(devM.deviceUrl.UrlString, newMeasName.identifyDB);






                    if (newMeasName == null)
                        return null;

                    var newItem = new cData(adrI,  newMeasName,  ares.tbd);

                    list.Add(newItem);

                    return newItem;

                }catch(Exception e)
                {
                    Zapamatuj.LogException(e);
                    return null;
                }


            }

            /// <summary>
            /// Creates an object of type t, passing the session to its constructor, and also stores
            /// it in MUDS.obj. It then fills the fields in the order of MUDS.Props, each read
            /// taking the next bytes from ba, so the property list must follow the byte layout. Any
            /// failure logs the error and returns null for the whole object. Failures include a
            /// field name that is not found, or a value that Convert.ChangeType cannot fit into the
            /// declared type, such as 300 into a byte.
            /// </summary>
            public static object ConvertData(QUADETOR.Structures.ByteArray ba, QUADETOR.Lib.TypeBuildDesc MUDS, Session ses, Type t)
            {
                
                MUDS.obj = Activator.CreateInstance(t, new object[] { ses });
                object obj = MUDS.obj;

                System.Reflection.FieldInfo field;
                int count = MUDS.Props.Count;


                float f= 0;
                int i=0;
                for (int n = 0; n < count; n++)
                {
                    try
                    {
                        // The lookup uses default binding, so only public fields match; a property
                        // of the same name is not found.
                        field = t.GetField(MUDS.Props[n].PropName);

                        // A conversion type that is not listed here reads no bytes and sets
                        // nothing.
                        switch (MUDS.Props[n].convert)
                        {
                            // Each pair of cases differs only in which ByteArray reader is called.
                            // The 16-bit value goes through int so that Convert.ChangeType can
                            // widen or narrow it to the declared type.
                            case QUADETOR.Lib.PropBuildDesc.EConversionType.u16_be:
                                {
                                    i = ba.read_u16_BE();
                                    field.SetValue(obj, Convert.ChangeType(i, MUDS.Props[n].Type));
                                    break;
                                }
                            case QUADETOR.Lib.PropBuildDesc.EConversionType.u16_nbe:
                                {
                                    i = ba.read_u16();
                                    field.SetValue(obj, Convert.ChangeType(i, MUDS.Props[n].Type));
                                    break;
                                }

                            case QUADETOR.Lib.PropBuildDesc.EConversionType.u32_be:
                                {
                                    // 32-bit integers are routed through double before conversion,
                                    // so values above 2^24 keep their precision.
                                    field.SetValue(obj, Convert.ChangeType((double)ba.read_u32_BE(), MUDS.Props[n].Type));
                                    break;
                                }
                            case QUADETOR.Lib.PropBuildDesc.EConversionType.u32_nbe:
                                {
                                    field.SetValue(obj, Convert.ChangeType((double)ba.read_u32(), MUDS.Props[n].Type));
                                    break;
                                }
                            case QUADETOR.Lib.PropBuildDesc.EConversionType.float_be:
                                {
                                    f = (float)ba.read_float_BE();

                                    // NaN is stored as negative infinity, and magnitudes below
                                    // 2E-38 are stored as exactly zero. For example, 1E-39 and
                                    // -1.5E-38 become 0, while 3E-38 is kept. The NaN test comes
                                    // first because NaN fails both comparisons and would otherwise
                                    // pass through unchanged.
                                    if (float.IsNaN(f))
                                        f = float.NegativeInfinity;
                                    else if (f < 2E-38f && f > -2E-38f) // u float.NaN je absolutní hodnota vždy nenulová
                                        f = 0;


                                    field.SetValue(obj, Convert.ChangeType(f, MUDS.Props[n].Type));


                                    break;
                                }
                            case QUADETOR.Lib.PropBuildDesc.EConversionType.float_nbe:
                                {
                                    f = (float)ba.read_float();

                                    // Same filtering as the case above, applied to the value from
                                    // the other reader.
                                    if (float.IsNaN(f))
                                        f = float.NegativeInfinity;
                                    else if (f < 2E-38f && f > -2E-38f) // u float.NaN je absolutní hodnota vždy nenulová
                                        f = 0;


                                    field.SetValue(obj, Convert.ChangeType(f, MUDS.Props[n].Type));


                                    break;
                                }
                        }
                    }catch(Exception e)
                    {
                        Zapamatuj.LogException(e);

                        return null;
                    }

                }

                return obj;


            }


            /// <summary>
            /// Builds the runtime type from the description once and keeps it in MUDS.t, so later
            /// calls with the same description skip Get.
            /// </summary>
            public object ConvertData(QUADETOR.Structures.ByteArray ba, QUADETOR.Lib.TypeBuildDesc MUDS, DevExpress.Xpo.Session ses)
            {
                if (MUDS.t == null)
                    MUDS.t = MUDS.Get(false);

                return ConvertData(ba, MUDS, ses,  MUDS.t);
                
            }

            /// <summary>
            /// Stores one Modbus-master archive. It returns false for any other archive type or on
            /// an exception, and true otherwise, even when entries were skipped. An entry is
            /// skipped when GetByAdr gives null or when its decoded object is not a
            /// UniversalArchiveBase. Entries handled before an exception stay added.
            /// </summary>
            public bool SaveALL(QUADETOR.Structures.SMP.SmpArchiveBase archive)
            {

                var dowM = devInfo.dowMan;
                var devM = dowM.devM;

                try
                {
                    if (archive is QUADETOR.Structures.SMP.SMPArchiveModbusMaster == false)
                        return false;
                    

                    var sa = (archive as QUADETOR.Structures.SMP.SMPArchiveModbusMaster);

                    // LastTime only ever moves forward, and years up to 1800 are ignored, so a
                    // default DateTime value (year 1) never becomes LastTime.
                    if (sa.time > devInfo.mName.LastTime && sa.time.Year > 1800)
                    {
                        devInfo.mName.LastTime = sa.time;
                        devInfo.mName.Save();
                    }


                    cData resultData = null;

                    foreach (var d in sa.list)
                    {
                        resultData = GetByAdr(d.AddrI, sa.con);

                        if (resultData == null)
                            continue;

                        var obj = ConvertData(new QUADETOR.Structures.ByteArray(d.data), resultData.TypeDescription, dowM.session);
                        

                        var univArchive = obj as UniversalArchiveBase;
                        if (univArchive != null)
                        {
                            // The key ties the object to the per-address measurement name and to
                            // the entry's own timestamp before the object is handed to
                            // AddXPliteObject.
                            univArchive.key.measName = resultData.mName;
                            univArchive.key.Time = d.Time;
                            (devM.envisBusiness as EnvisBusiness).AddXPliteObject((XPLiteObject)obj);


                            continue;
                        }






                    }

                }
                catch (Exception e)
                {
                    Zapamatuj.LogException(e);

                    return false;
                }
                return true;
            }



        }




        public partial class DeviceInformation
        {

            #region device information fields
            /// <summary>
            /// The Smp* structure fields hold blocks read from the device once and cached for the
            /// life of this object. The *DB fields hold session-bound copies, which the properties
            /// below rebuild when their session is gone.
            /// </summary>
            private QUADETOR.Structures.SMP.SmpIdentify _ident;

            public QUADETOR.Structures.SMP.SmpNotebook _notebook;

            private SmpMeasNameDB _mName;

            public QUADETOR.Types.ArchiveList _Alist;

            private QUADETOR.Types.CArchiveFinderInformation _Information;

            public SmpConfigsDB _configs;

            private SmpArcConfigDB _arcConfigDeviceDBAct;

            private SmpElectricityMeterConfigDB _jaltaroTarifDBAct;

            public SmpConfigsDB _configsAct;

            QUADETOR.Structures.Novar.NovPCType _novPCType;

            QUADETOR.Structures.SMP.SmpInstallConfig _smpInstallConfig;

            QUADETOR.Structures.SMP.SmpConfig _smpConfig;

            QUADETOR.Structures.SMP.SmpPqSettings _smpPQSetting;

            QUADETOR.Structures.SMP.SmpOutputConfig _smpOutputConfig;

            QUADETOR.Structures.SMP.SmpElectricityMeterConfig _smpJaltaroTarif;

            QUADETOR.Structures.SMP.SmpStatus _status;

            SmpArcConfigDB _arcConfigDB;

            SmpArcConfigDB _arcConfigDeviceDB;

            NovPCTypeDB _novPCTypeDB;

            SmpInstallConfigDB _installConfigDB;

            SmpConfigDB _configDB;

            SmpPQSettingsDB _pqSettingDB;

            SmpOutputConfigDB _outputConfigDB;

            SmpElectricityMeterConfigDB _jaltaroTarifDB;
            #endregion

            public QUADETOR.Structures.SMP.SMPmmConfig MeterConfig;
            public CAdvancedArchiveInformation MainAinfo;
            /// <summary>
            /// Gaps in the main archive, used by CasynchronousStoreToDB_SMP. A null value turns its
            /// filter off, and an empty list makes it store no main records.
            /// </summary>
            public List<DateRange> MainEmptyIntervals;
            public SmpMainPack smpMainPack;


            public CasynchronousStoreToDB_SMP AsyncStoreToDB;



            /// <summary>
            /// Reads one block of type T from the device and retries while the result is null. Each
            /// failed read waits 1 s. After the fourth failure (counter above 3), the user is asked
            /// through tryAgainQuestionDelegate whether to go on. Yes starts another four attempts;
            /// no, or having no delegate, returns the null result. A set dowMan.Stop ends the loop
            /// before the next read.
            /// </summary>
            public T TryGetFromSmpDevice<T>()
            {

                bool TryAgain;

                int counter = 0;

                object data = null;

                do
                {
                    TryAgain = false;

                    if (dowMan != null && dowMan.Stop == true) return (T)data;

                    data = service._quadetorDeviceOperation.GetSmpData(Channel, DeviceAddress, typeof(T));



                    if (data == null)
                    {
                        Thread.Sleep(1000);
                        counter++;
                        TryAgain = true;
                        if (counter > 3)
                        {
                            TryAgain = false;
                            counter = 0;
                            if (tryAgainQuestionDelegate != null && tryAgainQuestionDelegate(Resources.Translation.Question, global::Resources.GlobalTR.ErrorWithCommunicationCancelWillStopDownloadArchiveTryAgain))
                                TryAgain = true;
                        }
                    }

                } while (TryAgain);

                return (T)data;



            }




            /// <summary>
            /// The getter talks to the device only while nothing is cached. A null read is not
            /// kept, so the next access tries the device again. The setter replaces the cached
            /// value.
            /// </summary>
            public QUADETOR.Structures.SMP.SmpIdentify ident
            {
                get
                {
                    if (_ident != null)
                        return _ident;
                    _ident = TryGetFromSmpDevice<QUADETOR.Structures.SMP.SmpIdentify>();

                    return _ident;
                }
                set
                {
                    _ident = value;
                }

            }



            /// <summary>
            /// Caches by archive number. A repeated call for the same archive returns the stored
            /// result with no communication, and a call for another archive replaces it. Unlike
            /// TryGetFromSmpDevice, there is no delay and no automatic retry: a null result is
            /// retried only when the user answers yes. Stop returns null.
            /// </summary>
            public QUADETOR.Types.CArchiveFinderInformation Information(int Archive)
            {
                if (lastArchive == Archive && _Information != null)
                    return _Information;

                lastArchive = Archive;

                bool TryAgain;

                do
                {
                    TryAgain = false;
                    if (dowMan != null && dowMan.Stop == true) return null;

                    _Information = service.GetArchiveFinderInformation(ident, DeviceAddress, Channel, Archive);

                    if (_Information == null)
                    {
                        TryAgain = false;
                        if(tryAgainQuestionDelegate != null)
                        if (tryAgainQuestionDelegate(Resources.Translation.Question, global::Resources.GlobalTR.ErrorWithCommunicationCancelWillStopDownloadArchiveTryAgain))
                            TryAgain = true;
                    }

                } while (TryAgain == true);




                return _Information;
            }

            public QUADETOR.Structures.SMP.SmpNotebook notebook
            {
                get
                {
                    if (_notebook != null)
                        return _notebook;
                    _notebook = TryGetFromSmpDevice<QUADETOR.Structures.SMP.SmpNotebook>();
                    return _notebook;
                }
            }

            /// <summary>
            /// Session in which the *DB wrappers and the cloned measurement name are created.
            /// </summary>
            public DevExpress.Xpo.Session BwSession;
            public QUADETOR.Lib.DeviceManager devM;

            /// <summary>
            /// Supplies RecPath, RecInterval, the Stop flag and the session used by
            /// StoreUniversalArchiveC.
            /// </summary>
            public QUADETOR.Lib.DownloadManager dowMan;


            public StoreUniversalArchiveC UniversalArchiveStore;

            /// <summary>
            /// The cached record is reused only while reading its Session succeeds and gives a
            /// non-null value. A throw or a null means it is bound to a discarded session, so it is
            /// cloned again from dowMan.RecPath into BwSession. When bllToStoreData is set, the
            /// clone is registered with its parents, linked to DeviceUrlString, and its Id is
            /// copied to dowMan.MName_ID. Any failure is logged and gives null.
            /// </summary>
            public SmpMeasNameDB mName
            {
                get
                {

                    try
                    {
                        if (_mName != null)
                        {
                            try
                            {
                                if (_mName.Session != null)
                                    return _mName;
                            }
                            catch
                            {

                            }
                        }

                        try
                        {
                            _mName = (dowMan.RecPath as SmpMeasNameDB).Clone(BwSession, true);
                        }catch(Exception e)
                        {
                            Zapamatuj.LogException(e);
                            return null;
                        }


                        if (bllToStoreData != null)
                        {
                            _mName = bllToStoreData.AddRecordAndParents(_mName);
                            bllToStoreData.addDeviceUrl(DeviceUrlString, _mName.identifyDB);
                            if (dowMan != null && _mName != null)
                                dowMan.MName_ID = _mName.Id;
                        }

                        return _mName;

                    }
                    catch(Exception e)
                    {
                        Zapamatuj.LogException(e);
                        return null;
                    }


                }
            }

            #region device summary for backgroundworker
            public ArchiveDownloadTaskList TaskList;

            public QUADETOR.Types.DownloadProgressSummary summary;

            public QUADETOR.Types.DownloadProgressSummary MainSummary;

            public bool WaitForDB = false;

            /// <summary>
            /// Built once from the identity's device identification. Any failure, including a null
            /// ident, gives null and is tried again on the next access.
            /// </summary>
            public QUADETOR.Types.ArchiveList Alist
            {
                get
                {
                    try
                    {
                        if (_Alist != null)
                            return _Alist;
                        _Alist = (new QUADETOR.Types.ArchiveList(ident.Identifycation));
                        return _Alist;
                    }
                    catch
                    {
                        return null;
                    }
                }
            }



            /// <summary>
            /// Uses the same session liveness test as mName. Without bllToStoreData, the bundle is
            /// built directly in BwSession from the seven *DB parts; with it, AddConfigs builds the
            /// bundle. Any exception leaves the field null, so the next access rebuilds it.
            /// </summary>
            public SmpConfigsDB configs
            {

                get
                {





                    try
                    {
                        if (_configs != null)
                        {
                            // je cache mismatch
                            try
                            {
                                if (_configs.Session != null)
                                    return _configs;
                            }
                            catch
                            {

                            }

                        }

                        if (bllToStoreData == null)
                        {
                            _configs = new SmpConfigsDB(arcConfigDeviceDB,   configDB,  installConfigDB,  outputConfigDB,  pqSettingDB,  jaltaroTarifDB,  novPCTypeDB, BwSession);
                        }
                        else
                        {




                                try
                                {
                                _configs = bllToStoreData.AddConfigs(arcConfigDeviceDB, configDB, installConfigDB, outputConfigDB, pqSettingDB, jaltaroTarifDB, novPCTypeDB);
                                }catch
                                {
                                    _configs = null;
                                }
                            
                        }
                        return _configs;

                    }
                    catch
                    {
                        return null;
                    }
                }
            }

            /// <summary>
            /// Working copy of the device-limited archive config used for recording. It is rebuilt
            /// from the bytes of arcConfigDeviceDB into a new object, so the masks below change
            /// only this copy.
            /// </summary>
            public SmpArcConfigDB arcConfigDeviceDBAct
            {

                get
                {

                    try
                    {
                        if (_arcConfigDeviceDBAct != null)
                        {
                            // je cache mismatch
                            try
                            {
                                if (_arcConfigDeviceDBAct.Session != null)
                                    return _arcConfigDeviceDBAct;
                            }
                            catch
                            {

                            }

                        }

                        _arcConfigDeviceDBAct = new SmpArcConfigDB(arcConfigDeviceDB.toByteArray(), BwSession);

                        var magic = _arcConfigDeviceDBAct;


                        // AND with 0xCF clears bits 4 and 5 of each listed setting and keeps the
                        // rest. For example, 0xFF becomes 0xCF and 0x35 becomes 0x05. FreqAnal
                        // keeps only bits 0 and 2, so 0x07 becomes 0x05.
                        magic.D &= 0xCF;
                        magic.iL &= 0xCF;
                        magic.iTHD &= 0xCF;
                        magic.pwr &= 0xCF;
                        magic.pwrfh &= 0xCF;
                        magic.uLL &= 0xCF;
                        magic.uLN &= 0xCF;
                        magic.uTHD &= 0xCF;
                        magic.VA &= 0xCF;
                        magic.var &= 0xCF;
                        magic.varfh &= 0xCF;

                        magic.FreqAnal &= 0x5;






                        // The record interval comes from the download manager and is raised to at
                        // least 5: a value of 3 becomes 5, while 60 stays 60.
                        _arcConfigDeviceDBAct.RecInterval = dowMan.RecInterval;
                        if (_arcConfigDeviceDBAct.RecInterval < 5)
                            _arcConfigDeviceDBAct.RecInterval = 5;

                        return _arcConfigDeviceDBAct;

                    }
                    catch
                    {
                        return null;
                    }





                }
            }

            public SmpElectricityMeterConfigDB jaltaroTarifDBAct
            {
                get
                {
                    try
                    {
                        if (_jaltaroTarifDBAct != null)
                        {
                            // je cache mismatch
                            try
                            {
                                if (_jaltaroTarifDBAct.Session != null)
                                    return _jaltaroTarifDBAct;
                            }
                            catch
                            {

                            }

                        }

                        _jaltaroTarifDBAct = new SmpElectricityMeterConfigDB(jaltaroTarifDB.toByteArray(), BwSession);

                        // RecInterval seconds are rounded up to whole 15-minute blocks. Adding 899
                        // before the two integer divisions gives the ceiling of RecInterval/900.
                        // So 60 gives 1, 900 gives 1, 901 gives 2, and 0 gives 0.
                        _jaltaroTarifDBAct.interval = (ushort)((dowMan.RecInterval + 900 - 1) / 60/* sec to minut */ / 15/* minut na 15 */);

                        return _jaltaroTarifDBAct;

                    }
                    catch
                    {
                        return null;
                    }
                }
            }

            /// <summary>
            /// Built the same way as configs, but from the two *Act parts. The bundle therefore
            /// carries the masked archive config and the recomputed tariff interval instead of the
            /// device's own values.
            /// </summary>
            public SmpConfigsDB configsAct
            {

                get
                {





                    try
                    {

                        if (_configsAct != null)
                        {
                            // je cache mismatch
                            try
                            {
                                if (_configsAct.Session != null)
                                    return _configsAct;
                            }
                            catch
                            {

                            }

                        }



                        if (bllToStoreData == null)
                        {
                            _configsAct = new SmpConfigsDB(arcConfigDeviceDBAct,  configDB,  installConfigDB,  outputConfigDB,  pqSettingDB,  jaltaroTarifDBAct,  novPCTypeDB, BwSession);
                        }
                        else
                        {


                            try
                            {
                                _configsAct = bllToStoreData.AddConfigs(arcConfigDeviceDBAct, configDB, installConfigDB, outputConfigDB, pqSettingDB, jaltaroTarifDBAct, novPCTypeDB);
                            }
                            catch
                            {
                                _configsAct = null;
                            }

                        }
                        return _configsAct;

                    }
                    catch
                    {
                        return null;
                    }
                }
            }

            /// <summary>
            /// Read only for SMP_NOVA_PC devices; any other device gets null without communication.
            /// </summary>
            public QUADETOR.Structures.Novar.NovPCType novPCType
            {
                get
                {
                    if (ident.Identifycation.isDeviceType(QUADETOR.Lib.EDeviceType.SMP_NOVA_PC))
                    {
                        if (_novPCType != null)
                            return _novPCType;
                        _novPCType = TryGetFromSmpDevice<QUADETOR.Structures.Novar.NovPCType>();
                        return _novPCType;
                    }
                    return null;
                }
            }

            /// <summary>
            /// Sent together with Channel on every device read.
            /// </summary>
            public byte DeviceAddress;

            /// <summary>
            /// Like ident, this and the following device blocks are read on first use and then
            /// kept. A null read is tried again on the next access, and nothing here refreshes a
            /// value once it is cached.
            /// </summary>
            public QUADETOR.Structures.SMP.SmpInstallConfig smpInstallConfig
            {
                get
                {
                    if (_smpInstallConfig != null)
                        return _smpInstallConfig;
                    _smpInstallConfig = TryGetFromSmpDevice<QUADETOR.Structures.SMP.SmpInstallConfig>();
                    return _smpInstallConfig;
                }
            }

            public QUADETOR.Structures.SMP.SmpConfig smpConfig
            {
                get
                {
                    if (_smpConfig != null)
                        return _smpConfig;
                    _smpConfig = TryGetFromSmpDevice<QUADETOR.Structures.SMP.SmpConfig>();
                    return _smpConfig;
                }
            }

            public QUADETOR.Structures.SMP.SmpPqSettings smpPQSetting
            {
                get
                {
                    if (_smpPQSetting != null)
                        return _smpPQSetting;
                    _smpPQSetting = TryGetFromSmpDevice<QUADETOR.Structures.SMP.SmpPqSettings>();
                    return _smpPQSetting;
                }
            }

            public QUADETOR.Structures.SMP.SmpOutputConfig smpOutputConfig
            {
                get
                {
                    if (_smpOutputConfig != null)
                        return _smpOutputConfig;
                    _smpOutputConfig = TryGetFromSmpDevice<QUADETOR.Structures.SMP.SmpOutputConfig>();
                    return _smpOutputConfig;
                }
            }

            public QUADETOR.Structures.SMP.SmpElectricityMeterConfig smpJaltaroTarif
            {
                get
                {
                    if (_smpJaltaroTarif != null)
                        return _smpJaltaroTarif;
                    _smpJaltaroTarif = TryGetFromSmpDevice<QUADETOR.Structures.SMP.SmpElectricityMeterConfig>();
                    return _smpJaltaroTarif;
                }
            }

            public QUADETOR.Structures.SMP.SmpStatus status //aktuální konfigurace
            {
                get
                {
                    if (_status != null)
                        return _status;
                    _status = TryGetFromSmpDevice<QUADETOR.Structures.SMP.SmpStatus>();
                    return _status;
                }
            }

            /// <summary>
            /// Built from the ArcConfig inside status, and null when status cannot be read. Types
            /// other than SMP_x75 and SMP_24_48_96 get NumberOfActiveFeeders forced to 1. The
            /// listed P10 types get isSMC or isSMC2 set.
            /// </summary>
            public SmpArcConfigDB arcConfigDB                   //z aktuální konfigurace
            {
                get
                {
                    try
                    {
                        if (_arcConfigDB != null)
                        {
                            // je cache mismatch
                            try
                            {
                                if (_arcConfigDB.Session != null)
                                    return _arcConfigDB;
                            }
                            catch
                            {

                            }

                        }
                        if (status == null)     //aktuální konfigurace
                            return null;

                        _arcConfigDB = new SmpArcConfigDB(status.ArcConfig.toByteArray(), BwSession);

                        // někdy není původní konfigurace kompatibilní s aktuální konfigurační verzí, I3, B8, ...
                        if (!ident.Identifycation.isDeviceType(new EDeviceType[] { EDeviceType.SMP_x75, EDeviceType.SMP_24_48_96 }))
                            _arcConfigDB.NumberOfActiveFeeders = 1;

                        if (ident.Identifycation.isDeviceType(new EDeviceType[] { EDeviceType.SMP_P10_I4_C1 }))
                            _arcConfigDB.isSMC = true;

                        if (ident.Identifycation.isDeviceType(new EDeviceType[] { EDeviceType.SMP_P10_I4_B8, EDeviceType.SMP_P10_I4_I3 }))
                            _arcConfigDB.isSMC2 = true;

                        return _arcConfigDB;
                    }
                    catch
                    {
                        return null;
                    }

                }
            }

            /// <summary>
            /// Combines arcConfigDB with the device's full config through the &amp; operator of
            /// SmpArcConfigDB. Any exception gives null, which is not cached.
            /// </summary>
            public SmpArcConfigDB arcConfigDeviceDB           // z DeviceDefinition
            {
                get
                {

                    try
                    {



                        if (_arcConfigDeviceDB != null)
                        {
                            // je cache mismatch
                            try
                            {
                                if (_arcConfigDeviceDB.Session != null)
                                    return _arcConfigDeviceDB;
                            }
                            catch
                            {

                            }

                        }


                        _arcConfigDeviceDB = arcConfigDB & SmpArcConfigDB.CreateFullConfigByDevice(BwSession, ident.Identifycation);
                        return _arcConfigDeviceDB;


                    }
                    catch
                    {
                        return null;
                    }


                }
            }

            /// <summary>
            /// Only SMP_NOVA_PC devices get a value; for any other type this returns null.
            /// </summary>
            public NovPCTypeDB novPCTypeDB
            {
                get
                {
                    try
                    {
                        if (ident.Identifycation.isDeviceType(QUADETOR.Lib.EDeviceType.SMP_NOVA_PC))
                        {
                            if (_novPCTypeDB != null)
                            {
                                // je cache mismatch
                                try
                                {
                                    if (_novPCTypeDB.Session != null)
                                        return _novPCTypeDB;
                                }
                                catch
                                {

                                }

                            }
                            _novPCTypeDB = new NovPCTypeDB(novPCType.toByteArray(), BwSession);
                            return _novPCTypeDB;
                        }
                        return null;
                    }
                    catch
                    {
                        return null;
                    }
                }
            }

            /// <summary>
            /// This wrapper and the ones after it copy the cached device block's bytes into a new
            /// object in BwSession. Any exception during the read or the copy gives null.
            /// </summary>
            public SmpInstallConfigDB installConfigDB
            {
                get
                {
                    try
                    {
                        if (_installConfigDB != null)
                        {
                            // je cache mismatch
                            try
                            {
                                if (_installConfigDB.Session != null)
                                    return _installConfigDB;
                            }
                            catch
                            {

                            }

                        }
                        _installConfigDB = new SmpInstallConfigDB(smpInstallConfig.toByteArray(), BwSession);
                        return _installConfigDB;
                    }
                    catch
                    {
                        return null;
                    }
                }
            }

            public SmpConfigDB configDB
            {
                get
                {
                    try
                    {
                        if (_configDB != null)
                        {
                            // je cache mismatch
                            try
                            {
                                if (_configDB.Session != null)
                                    return _configDB;
                            }
                            catch
                            {

                            }

                        }
                        _configDB = new SmpConfigDB(smpConfig.toByteArray(), BwSession);
                        return _configDB;
                    }
                    catch
                    {
                        return null;
                    }
                }
            }

            /// <summary>
            /// Unlike its neighbours, it checks for a null read explicitly, so a missing block
            /// gives null without relying on an exception.
            /// </summary>
            public SmpPQSettingsDB pqSettingDB
            {
                get
                {
                    try
                    {
                        if (_pqSettingDB != null)
                        {
                            // je cache mismatch
                            try
                            {
                                if (_pqSettingDB.Session != null)
                                    return _pqSettingDB;
                            }
                            catch
                            {

                            }

                        }
                        var smpPQSetting = this.smpPQSetting;
                        if (smpPQSetting == null)
                            return null;

                        _pqSettingDB = new SmpPQSettingsDB(smpPQSetting.toByteArray(), BwSession);
                        return _pqSettingDB;
                    }
                    catch
                    {
                        return null;
                    }
                }
            }

            public SmpOutputConfigDB outputConfigDB
            {
                get
                {
                    try
                    {
                        if (_outputConfigDB != null)
                        {
                            // je cache mismatch
                            try
                            {
                                if (_outputConfigDB.Session != null)
                                    return _outputConfigDB;
                            }
                            catch
                            {

                            }

                        }
                        _outputConfigDB = new SmpOutputConfigDB(smpOutputConfig.toByteArray(), BwSession);
                        return _outputConfigDB;
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
            #endregion /* using for backgroundworker */



            public bool InNewBackgroundWorker;


            /// <summary>
            /// Communication channel used, with DeviceAddress, for every device read.
            /// </summary>
            public AbstractChannel Channel;


            public ServiceBll service;
            /// <summary>
            /// When set, mName, configs and configsAct register their records through it, and
            /// CasynchronousStoreToDB_SMP saves through it. When it is null, the configs are built
            /// only in BwSession.
            /// </summary>
            public EnvisBusiness bllToStoreData;

            public string DeviceUrlString;

            /// <summary>
            /// The completion event of this worker ends the asynchronous store loop.
            /// </summary>
            public BackgroundWorker Worker;

        }

    }
}
