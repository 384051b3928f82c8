using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using DevExpress.Xpo;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Types.MM;

namespace ENVIS.Business
{
    public partial class ServiceBll
    {
        /// <summary>
        /// Writes the download's log file beside the destination file (DownloadManager.CreateLogFile);
        /// a download into the database has none.
        /// </summary>
        public void AddInfoFiles(DownloadManager man)
        {
            if (man.DestStahovani == EDestinationStahovani.File && !string.IsNullOrEmpty(man.FileName))
                man.CreateLogFile(man.FileName);
        }

        /// <summary>
        /// Archive information of a device without universal configuration, read over the given
        /// channel as DeviceManager.GetArchiveFinderInformation does for such devices: record
        /// length and period of the archive, how many records fit into one transfer, and the record
        /// range (whole capacity once a cyclic archive is full). Null when the device does not
        /// answer.
        /// </summary>
        public CArchiveFinderInformation GetArchiveFinderInformation(QUADETOR.Structures.SMP.SmpIdentify ident, byte DeviceAddress, QUADETOR.Communication.AbstractChannel cm, int Archive)
        {
            CArchiveFinderInformation archiveInformation = new CArchiveFinderInformation();
            try
            {
                int availableData = SmpDevice.CommBufLength - 19 - 6;
                switch (Archive)
                {
                    case 0:
                        var stat = deviceOperation.GetSmpData(cm, DeviceAddress, typeof(QUADETOR.Structures.SMP.SmpStatus)) as QUADETOR.Structures.SMP.SmpStatus;
                        if (stat == null)
                            return null;
                        archiveInformation.ArchiveLength = stat.ArcConfig.getArchiveLength();
                        archiveInformation.RecordInterval = stat.ArcConfig.RecInterval < 0 ? 0.2f : stat.ArcConfig.RecInterval;
                        break;
                    case 1:
                    case 2:
                        archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchiveSMProfileRec().getArcLen();
                        archiveInformation.RecordInterval = 60;
                        break;
                    case 3:
                        archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchiveLog().getArcLen();
                        break;
                    case 4:
                        archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchivePQMain().getArcLen();
                        archiveInformation.RecordInterval = 600;
                        break;
                    case 5:
                        archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchivePqEvent().getArcLen();
                        break;
                    case 6:
                        archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchiveJaltaro().getArcLen();
                        var energyConfig = deviceOperation.GetSmpData(cm, DeviceAddress, typeof(QUADETOR.Structures.SMP.SmpElectricityMeterConfig)) as QUADETOR.Structures.SMP.SmpElectricityMeterConfig;
                        if (energyConfig == null)
                            return null;
                        archiveInformation.RecordInterval = energyConfig.interval * 15 * 60;
                        break;
                    case 7:
                        archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchivePmax().getArcLen();
                        break;
                    case 8:
                        archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchivePqOscilogram().getArcLen();
                        break;
                    case 9:
                        archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchivePqEventTrendArchive().getArcLen();
                        break;
                    case 10:
                        archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchiveHDO().getArcLen();
                        break;
                    case 11:
                        var pqSett = deviceOperation.GetSmpData(cm, DeviceAddress, typeof(QUADETOR.Structures.SMP.SmpPqSettings)) as QUADETOR.Structures.SMP.SmpPqSettings;
                        if (pqSett == null)
                            return null;
                        archiveInformation.ArchiveLength = new QUADETOR.Structures.SMP.SmpArchiveVLNY().getArcLen(pqSett, ident == null ? null : ident.Identifycation);
                        break;
                    case 12:
                        archiveInformation.ArchiveLength = 512;
                        break;
                    default:
                        archiveInformation.ArchiveLength = 0;
                        break;
                }
                archiveInformation.ArchiveCount = (availableData - 50) / archiveInformation.ArchiveLength;

                var archivBase = deviceOperation.GetSmpData(cm, DeviceAddress, typeof(QUADETOR.Structures.SMP.SmpArchiveBase), (byte)Archive) as QUADETOR.Structures.SMP.SmpArchiveBase;
                if (archivBase == null)
                    return null;
                archiveInformation.MMaxRec = (int)archivBase.maxRec;
                if (archivBase.curRec >= 0)
                {
                    archiveInformation.StartRec = 0;
                    archiveInformation.StopRec = archivBase.curRec;
                    archiveInformation.CurRec = archivBase.curRec > 0 ? archivBase.curRec - 1 : 0;
                    archiveInformation.MaxRec = archivBase.curRec;
                    archiveInformation.isCycling = false;
                }
                else
                {
                    archiveInformation.StartRec = 0;
                    archiveInformation.StopRec = (int)archivBase.maxRec;
                    archiveInformation.CurRec = archivBase.curRec;
                    archiveInformation.MaxRec = (int)archivBase.maxRec;
                    archiveInformation.isCycling = true;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return null;
            }
            return archiveInformation;
        }

        /// <summary>
        /// Downloads one archive of a device without universal configuration on the caller's
        /// worker. The record range follows the download mode: StartRec..StopRec for FromRec,
        /// time1..time2 found with ArchiveFinder for FromTime, else the whole archive (from the
        /// oldest record once a cyclic archive is full). Each request asks for RecInMsg records
        /// RecRepeat times (AutoRecInMsg: what fits into one transfer and the device's repeat
        /// count). bw_download_DoWork_Archive then stores the records into FileName (SaveToFile)
        /// or through bllToStoreData. di is the caller's device information; null makes a new one.
        /// </summary>
        public void DownloadAndSaveSmpArchive(string DeviceUrlString, System.ComponentModel.BackgroundWorker bw, EnvisBusiness bllToStoreData, byte DeviceAddress, QUADETOR.Communication.AbstractChannel cm, int Archive, EZpusobStahovani TypStahovani, DateTime time1, DateTime time2, bool SaveToFile, string FileName, EFileType FilterIndex, SmpArcConfig arcConfig, int StartRec, int StopRec, int RecInMsg, int RecRepeat, bool AutoRecInMsg, bool InNewBackgroundWorker, DeviceInformation di, DownloadProgressSummary MainSummary)
        {
            if (di == null)
                di = new DeviceInformation(InNewBackgroundWorker, bw, this, cm, DeviceAddress, new Session(), bllToStoreData, DeviceUrlString);

            CArchiveFinderInformation AFI = di.Information(Archive);
            if (AFI == null)
                return;

            int start, stop;
            if (!GetRecordRange(AFI, TypStahovani, time1, time2, StartRec, StopRec, DeviceAddress, cm, Archive, di.devM == null ? null : di.devM.encryptM, out start, out stop))
                return;

            ushort archiveCount = (ushort)(AutoRecInMsg || RecInMsg <= 0 ? AFI.ArchiveCount : RecInMsg);
            byte replyCount = (byte)(AutoRecInMsg || RecRepeat <= 0 ? AFI.RecRepeat : RecRepeat);
            WorkerInput wi = new WorkerInput(cm, (byte)Archive, DeviceAddress, new ArchiveInterval((uint)start, (uint)stop), archiveCount, replyCount,
                SaveToFile, FileName, FilterIndex, arcConfig, AFI.isCycling, DeviceUrlString, MainSummary, di.BwSession, null);

            ArchiveDownloadTaskList taskList = new ArchiveDownloadTaskList(cm, DeviceAddress, this, bllToStoreData);
            taskList.ArchiveLength = AFI.ArchiveLength;
            taskList.AddTask(wi);
            di.TaskList = taskList;
            bw_download_DoWork_Archive(bw, new System.ComponentModel.DoWorkEventArgs(di));
        }

        /// <summary>
        /// Record range of one archive for a download mode: StartRec..StopRec for FromRec,
        /// time1..time2 found with ArchiveFinder for FromTime, else the whole archive (from the
        /// oldest record once a cyclic archive is full). False when the range is empty.
        /// </summary>
        private static bool GetRecordRange(CArchiveFinderInformation AFI, EZpusobStahovani TypStahovani, DateTime time1, DateTime time2, int StartRec, int StopRec, byte DeviceAddress, QUADETOR.Communication.AbstractChannel cm, int Archive, EncryptionManager encryptM, out int start, out int stop)
        {
            if (TypStahovani == EZpusobStahovani.FromRec)
            {
                start = StartRec;
                stop = StopRec;
            }
            else if (TypStahovani == EZpusobStahovani.FromTime)
            {
                ArchiveFinder AF = new ArchiveFinder(AFI.RecordInterval, AFI.MaxRec, AFI.CurRec, DeviceAddress, cm, Archive, encryptM);
                AF.FindRec(time1);
                start = AF.CurRec;
                AF.FindRec(time2);
                stop = AF.CurRec;
                // A range that runs over the end of a cyclic archive continues from its start.
                if (stop < start)
                    stop += AFI.MaxRec;
            }
            else if (AFI.isCycling)
            {
                start = AFI.CurRec + 1;
                stop = AFI.MaxRec + AFI.CurRec;
            }
            else
            {
                // StopRec is the count of records written (the range's end is not read): all of them.
                start = 0;
                stop = AFI.StopRec;
            }
            return stop >= start;
        }

        /// <summary>
        /// Worker body of DownloadArchive for a device without universal configuration (classic
        /// SMP): each archive of dowMan.ArchiveNumbers that the device's archive list names is read
        /// in the range of the download mode by bw_download_DoWork_Archive, which writes the file
        /// (.arch, .xls, .csv) or the database of dowMan.
        /// </summary>
        private void DownloadClassicWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            DownloadManager dowMan = e.Argument as DownloadManager;
            foreach (int archive in dowMan.ArchiveNumbers)
            {
                if (dowMan.Stop)
                    break;
                // e_get asks every archive number (TaskInfo.AddAllArchives); the device has only those of its type.
                if (dowMan.devM.aList != null && dowMan.devM.aList.GetByNumber(archive).ArchiveType == EArchiveType.Undefined)
                    continue;
                dowMan.Archive = (byte)archive;
                DeviceInformation di = new DeviceInformation(dowMan);
                CArchiveFinderInformation AFI = di.Information(archive);
                if (AFI == null)
                {
                    dowMan.Result = DownloadManager.EDownloadResul.NotConnected;
                    return;
                }
                int start, stop;
                if (!GetRecordRange(AFI, dowMan.TypStahovani, dowMan.time1, dowMan.time2, dowMan.StartRec, dowMan.StopRec, dowMan.devM.deviceUrl.deviceAddress, dowMan.devM.cm, archive, dowMan.devM.encryptM, out start, out stop))
                    continue;
                ArchiveDownloadTaskList taskList = new ArchiveDownloadTaskList(dowMan);
                taskList.ArchiveLength = AFI.ArchiveLength;
                taskList.AddTask(new WorkerInput(dowMan, AFI, (byte)archive, new ArchiveInterval((uint)start, (uint)stop), null));
                di.TaskList = taskList;
                // The download items e_get and ENVIS.Daq show, filled as the universal download fills
                // them: the archive's records downloaded of those to download, and the records stored.
                CDownloadItem item = dowMan.downloadItem?.GetItemByArchNumber(archive) ?? new CDownloadItem();
                CDownloadItem stored = dowMan.downloadItem?.GetItemByArchNumber(-1) ?? new CDownloadItem();
                item.ArchiveCnt = taskList.TotalRecords;
                bw_download_DoWork_Archive(sender, new System.ComponentModel.DoWorkEventArgs(di));
                item.ArchiveDownloaded = taskList.CompletedRecords;
                item.sProgress = item.ArchiveDownloaded + " / " + item.ArchiveCnt;
                stored.ArchiveCnt = stored.ArchiveDownloaded = dowMan.downloadReport.RecordsStored;
                stored.sProgress = stored.ArchiveDownloaded + " / " + stored.ArchiveCnt;
                if (dowMan.bw != null)
                    dowMan.bw.ReportProgress(0, dowMan);
            }
            // On a worker, a result left Running ends as BWQuit (DownloadManager.bw_RunWorkerCompleted).
            if (dowMan.Result == DownloadManager.EDownloadResul.Running)
                dowMan.Result = DownloadManager.EDownloadResul.Completed_OK;
        }

        /// <summary>
        /// Downloads the listed archives of a device (all of them when ArchiveNumbers is null) on
        /// the caller's worker thread: into files under FolderPath (bw_download_DoWork_AllArchive)
        /// or into the database of SaveToBll (bw_download_DoWork_AllArchive_DB).
        /// </summary>
        public void DownloadAllArchive(List<int> ArchiveNumbers, string deviceUrl, DownloadProgressSummary MainSummary, System.ComponentModel.BackgroundWorker bw, EnvisBusiness SaveToBll, byte DeviceAddress, QUADETOR.Communication.AbstractChannel cm, DateTime time1, DateTime time2, QUADETOR.Structures.SMP.SmpArcConfig userArc, EFileType FileType, string FolderPath, EZpusobStahovani Zpusob, bool ToFile, int RecInMsgMainArchive, int RecRepeatMainArchive, int RecInMsgOtherArchive, int RecRepeatOtherArchive, bool AutoRecInMsg)
        {
            var wia = new WorkerInputAllArchive(ArchiveNumbers, deviceUrl, bw, DeviceAddress, cm, time1, time2, userArc, MainSummary, FileType, FolderPath, Zpusob, SaveToBll,
                RecInMsgMainArchive, RecRepeatMainArchive, RecInMsgOtherArchive, RecRepeatOtherArchive, AutoRecInMsg);
            if (ToFile)
                bw_download_DoWork_AllArchive(bw, new System.ComponentModel.DoWorkEventArgs(wia));
            else
                bw_download_DoWork_AllArchive_DB(bw, new System.ComponentModel.DoWorkEventArgs(wia));
        }

        /// <summary>
        /// Deletes the temporary download folder with everything in it. A failure is only logged,
        /// the download result stays as it is.
        /// </summary>
        private void DeleteFolder(DownloadManager dMan, string path)
        {
            try
            {
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
            }
            catch (Exception ex)
            {
                log.Error("Can't delete " + path + " (" + dMan.FileName + ")", ex);
            }
        }

        /// <summary>
        /// SQL for AddUser that declares @rr and adds the default roles the database does not
        /// have yet, like the file store's defaults (UniDataStoreFile.ReadRoles): READONLY with
        /// the view-root permission only and USER with the user permissions. The permission ids
        /// are parameters, added to names and values.
        /// </summary>
        private static string ChangeRoles(List<string> names, List<object> values)
        {
            var viewRootTop = new Guid("7dfbfb5e-ea79-4323-a6b6-b0bb7b7c80fc");
            var sb = new StringBuilder();
            sb.AppendLine("DECLARE @rr uniqueidentifier;");
            sb.AppendLine("IF NOT EXISTS (SELECT 1 FROM dbo.ENVRole WHERE Name='READONLY') BEGIN SET @rr = NEWID(); INSERT INTO dbo.ENVRole(Id,Name) VALUES(@rr, 'READONLY');");
            names.Add("@pv");
            values.Add(viewRootTop);
            sb.AppendLine("INSERT INTO dbo.ENVPermissionRelation(PermissionId,RoleId) VALUES(@pv,@rr); END");
            sb.AppendLine("IF NOT EXISTS (SELECT 1 FROM dbo.ENVRole WHERE Name='USER') BEGIN DECLARE @ru uniqueidentifier = NEWID(); INSERT INTO dbo.ENVRole(Id,Name) VALUES(@ru, 'USER');");
            foreach (var p in UniDataStore.Permission.User)
            {
                string n = "@pu" + names.Count;
                names.Add(n);
                values.Add(p.Id);
                sb.AppendLine("INSERT INTO dbo.ENVPermissionRelation(PermissionId,RoleId) VALUES(" + n + ",@ru);");
            }
            sb.AppendLine("END");
            return sb.ToString();
        }

        /// <summary>
        /// Makes the foreign keys that point at a measurement (SmpMeasNameDB) delete their rows
        /// with it (ON DELETE CASCADE). A key the server refuses to change, e.g. for a second
        /// cascade path, is logged and left as it is.
        /// </summary>
        private void AddDelCas(Session ses, StringBuilder sb)
        {
            var sw = Stopwatch.StartNew();
            var fks = ses.ExecuteQuery("SELECT name FROM sys.foreign_keys WHERE referenced_object_id = OBJECT_ID('dbo.SmpMeasNameDB') AND delete_referential_action = 0").ResultSet[0].Rows;
            foreach (var row in fks)
            {
                var fk = row.Values[0] as string;
                try
                {
                    ses.ExecuteNonQuery(@"DECLARE @t nvarchar(300), @rt nvarchar(300), @c nvarchar(max), @rc nvarchar(max), @id int;
SELECT @id = object_id, @t = QUOTENAME(OBJECT_SCHEMA_NAME(parent_object_id)) + N'.' + QUOTENAME(OBJECT_NAME(parent_object_id)),
 @rt = QUOTENAME(OBJECT_SCHEMA_NAME(referenced_object_id)) + N'.' + QUOTENAME(OBJECT_NAME(referenced_object_id))
 FROM sys.foreign_keys WHERE name = @fk;
SELECT @c = STUFF((SELECT N',' + QUOTENAME(COL_NAME(parent_object_id, parent_column_id)) FROM sys.foreign_key_columns WHERE constraint_object_id = @id ORDER BY constraint_column_id FOR XML PATH('')), 1, 1, N''),
 @rc = STUFF((SELECT N',' + QUOTENAME(COL_NAME(referenced_object_id, referenced_column_id)) FROM sys.foreign_key_columns WHERE constraint_object_id = @id ORDER BY constraint_column_id FOR XML PATH('')), 1, 1, N'');
DECLARE @sql nvarchar(max) = N'ALTER TABLE ' + @t + N' DROP CONSTRAINT ' + QUOTENAME(@fk) + N'; ALTER TABLE ' + @t + N' ADD CONSTRAINT ' + QUOTENAME(@fk)
 + N' FOREIGN KEY (' + @c + N') REFERENCES ' + @rt + N' (' + @rc + N') ON DELETE CASCADE';
BEGIN TRAN; EXEC(@sql); COMMIT;", new string[] { "@fk" }, new object[] { fk });
                }
                catch (Exception ex)
                {
                    log.Error("Can't set ON DELETE CASCADE on " + fk, ex);
                }
            }
            sw.Stop();
            sb.AppendLine(" - AddDelCas in " + sw.Elapsed);
        }

        public partial class UniversalArchiveDownloader
        {
            /// <summary>
            /// What CreateElMeasures and AddChannelValues share while the meter values of one
            /// reading are stored.
            /// </summary>
            internal struct DownloadContext
            {
                public DownloadManager dowMan;
                public UniversalConfigs uniAct;
                public UniDataStore ds;
                public SmpMeasNameDB m;
                public UniTypeConstructor utc;
                public DateTime t;
                public uint period;
            }

            internal struct DeviceListHolder
            {
                public List<EMIdecoder.DeviceInfo> ld;
            }

            internal struct IndexHolder
            {
                public int i;
            }

            /// <summary>
            /// Stores one electricity-meter reading whose "El" block carries the counters of every
            /// metered device: one measurement per device, into the database or into the
            /// destination file of dowMan.
            /// </summary>
            public static void SaveElmeterAct(DownloadManager dowMan, UniversalConfigs uniAct, DateTime t, uint period)
            {
                DownloadContext context = default(DownloadContext);
                context.dowMan = dowMan;
                context.uniAct = uniAct;
                context.t = t;
                context.period = period;
                if (dowMan.DestStahovani == EDestinationStahovani.DataBase)
                    context.ds = new UniDataStoreDB(dowMan.session) { saveRecordD = ((EnvisBusiness)dowMan.devM.envisBusiness).AddRecordAndParents };
                else
                    context.ds = new UniDataStoreFile(dowMan.FileName);
                CreateElMeasures(ref context);
                context.ds.Finish();
            }

            public partial class StoreClass
            {
                public partial class EmiArchiveBuilder
                {
                    /// <summary>
                    /// The decoder and the two items (values and meter) being filled for the
                    /// current device in Init.
                    /// </summary>
                    internal struct DecoderState
                    {
                        public EMIdecoder decoder;
                        public int id;
                        public Mitem ItemA;
                        public Mitem ItemE;
                    }

                    /// <summary>
                    /// Description shared by the total and the three phase items of one energy value.
                    /// </summary>
                    internal struct EnergyArgs
                    {
                        public DataTypeEnum datatype;
                        public string Unit;
                        public string group;
                        public string UserName;
                        public string Vzorec;
                    }
                }
            }
        }
    }
}
