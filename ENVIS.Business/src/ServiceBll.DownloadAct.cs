/*
 * Reads one snapshot of actual, average or electricity-meter values from a connected device and
 * stores it as archive records. DownloadAct works out the archive type from the archive code. It
 * makes sure the configuration objects cached on the device manager are loaded and current:
 * uniAct, or uniAvg/uniMax/uniMin, plus the general uni config. It checks this with a
 * configuration-change counter read from the "Message" block, then refreshes the selected data. It
 * then converts the data into row descriptions and passes each row to DownloadActStore.
 * DownloadActStore wraps one row in an archive processor and a single-record store list and writes
 * it, swapping the record path for rows that carry their own measurement name. The file also has a
 * background identify-and-download handler and a helper that saves the device identity to a
 * database.
 */
using DevExpress.Xpo;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.DEVICES;
using QUADETOR.Structures.MaxMin;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Types.Act;
using QUADETOR.Types.MM;
using QUADETOR_Lib;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static QUADETOR.Lib.DownloadManager;
using static QUADETOR.Structures.UniversalConfigs;

namespace ENVIS.Business
{
    /// <summary>
    /// This class contains business logic used by the service layer. A business layer is other wise known as
    /// the domain layer. Here is where your main business logic should reside. Some type validation would
    /// also go here, and all additional work that needs to take place on the server that is centric to your
    /// application should go in this layer.
    /// </summary>
    public partial class ServiceBll
    {
        /// <summary>
        /// Archive code 0 maps to ACTUAL, 0x12 to AVERAGE and 6 to ELMETER; any other code stays
        /// UNKNOWN. An UNKNOWN type still goes through the uniAct load and refresh below, but no
        /// row-building block runs for it. Every failing step sets UndefinedError on dowMan and
        /// returns at once, without reaching LogEnd.
        /// </summary>
        public void DownloadAct(DownloadManager dowMan, TimeSpan period)
        {
            QUADETOR.Types.EArchiveType type = QUADETOR.Types.EArchiveType.UNKNOWN;
            switch (dowMan.Archive)
            {
                case 0:
                    type = QUADETOR.Types.EArchiveType.ACTUAL;
                    break;
                case 0x12:
                    type = QUADETOR.Types.EArchiveType.AVERAGE;
                    break;
                case 6:
                    type = QUADETOR.Types.EArchiveType.ELMETER;
                    break;
                default:
                    break;
            }

            DeviceManager devM = dowMan.devM;

            // These stay 0 unless the type is ELMETER, where the "El" and "Elmeter" blocks fill
            // them.
            int elm_cfgMode = 0;
            int elm_Icnt = 0;
            int elm_Tcnt = 0;

            if (type == QUADETOR.Types.EArchiveType.AVERAGE)
            {
                // First average download for this device manager: all three configs are created
                // together. On any failed read they are all nulled again, so the next call starts
                // this path from scratch.
                if (devM.uniAvg == null)
                {
                    devM.uniAvgDict = null;
                    devM.uniAvg = new UniversalConfigs(dowMan.devM);
                    devM.uniMax = new UniversalConfigs(dowMan.devM);
                    devM.uniMin = new UniversalConfigs(dowMan.devM);

                    if (!devM.uniAvg.UpdateConfig(UniversalConfigs.EDataType.AvgData))
                    {
                        dowMan.Result = EDownloadResul.UndefinedError;
                        devM.uniAvg = devM.uniMax = devM.uniMin = null;
                        return;
                    }
                    int config = devM.uniAvg.GetConfIC("Message");
                    if (!devM.uniAvg.UpdateConfig(UniversalConfigs.EDataType.AvgData, config))
                    {
                        dowMan.Result = EDownloadResul.UndefinedError;
                        devM.uniAvg = devM.uniMax = devM.uniMin = null;
                        return;
                    }
                    // The counter is stored here as a byte that defaults to 0. Later it is
                    // compared with the same field read as an int that defaults to -1.
                    dowMan.devM.uniAvgcfgChange = devM.uniAvg.GetValue<byte>(config, "Cnfgchange", 0);
                    if (!devM.uni.UpdateConfig(UniversalConfigs.EDataType.Config))
                    {
                        dowMan.Result = EDownloadResul.UndefinedError;
                        devM.uniAvg = devM.uniMax = devM.uniMin = null;
                        return;
                    }
                    if (!devM.uniMax.UpdateConfig(UniversalConfigs.EDataType.MaxData))
                    {
                        dowMan.Result = EDownloadResul.UndefinedError;
                        devM.uniAvg = devM.uniMax = devM.uniMin = null;
                        return;
                    }
                    if (!devM.uniMin.UpdateConfig(UniversalConfigs.EDataType.MinData))
                    {
                        dowMan.Result = EDownloadResul.UndefinedError;
                        devM.uniAvg = devM.uniMax = devM.uniMin = null;
                        return;
                    }
                    // The item dictionary is built at once from AvgDictList and the Avg/Max/Min
                    // flags, so no rebuild is left pending. convertAvgTable is cleared so
                    // ConvertAvgData builds it again for the new descriptions.
                    ActDictList.UpdateuniAvgDict(devM.uniAvg, devM.uniMax, devM.uniMin, ref devM.uniAvgDict, dowMan.AvgDictList, dowMan.Avg, dowMan.Max, dowMan.Min);
                    devM.UpdateuniAvgDict = false;
                    devM.uniAvgMM = ActData.GetList(devM.uni);
                    devM.uniAvgEMI = ActData.GetListEMI(devM.uni, devM.uniAvgDict);
                    devM.convertAvgTable = null;
                }
                else
                {
                    // Cached configs: only the "Message" block is re-read, to learn whether the
                    // device configuration changed since the last download.
                    UniversalConfigs cfg = devM.uniAvg;

                    int config = cfg.GetConfIC("Message");
                    if (!cfg.UpdateConfig(UniversalConfigs.EDataType.AvgData, config))
                    {
                        dowMan.Result = EDownloadResul.UndefinedError;
                        return;
                    }
                    int cfgChange = cfg.GetValue<int>(config, "Cnfgchange", -1);
                    int uniAvgCfgChange = dowMan.devM.uniAvgcfgChange;
                    // The config is reloaded when a stored counter (0 or more) differs from the
                    // device, or when the device gives no counter. Stored 3 with device 4 reloads,
                    // and stored 3 with device 3 does not. A device without the field gives -1 and
                    // reloads. A stored -1 with device 5 does not reload.
                    if ((uniAvgCfgChange >= 0 && uniAvgCfgChange != cfgChange) || cfgChange == -1)
                    {
                        // The cached descriptions of all three configs are dropped so the full
                        // reads below rebuild them from the device.
                        cfg.lInfoConfig.Clear();
                        cfg.lInfoData.Clear();
                        devM.uniMax.lInfoConfig.Clear();
                        devM.uniMax.lInfoData.Clear();
                        devM.uniMin.lInfoConfig.Clear();
                        devM.uniMin.lInfoData.Clear();
                        if (!cfg.UpdateConfig(UniversalConfigs.EDataType.AvgData))
                        {
                            dowMan.Result = EDownloadResul.UndefinedError;
                            return;
                        }
                        config = cfg.GetConfIC("Message");
                        if (!devM.uniAvg.UpdateConfig(UniversalConfigs.EDataType.AvgData, config))
                        {
                            dowMan.Result = EDownloadResul.UndefinedError;
                            return;
                        }
                        if (!devM.uni.UpdateConfig(UniversalConfigs.EDataType.Config))
                        {
                            dowMan.Result = EDownloadResul.UndefinedError;
                            return;
                        }
                        if (!devM.uniMax.UpdateConfig(UniversalConfigs.EDataType.MaxData))
                        {
                            dowMan.Result = EDownloadResul.UndefinedError;
                            return;
                        }
                        if (!devM.uniMin.UpdateConfig(UniversalConfigs.EDataType.MinData))
                        {
                            dowMan.Result = EDownloadResul.UndefinedError;
                            return;
                        }
                        // On reload the dictionary rebuild is only flagged and is done further
                        // down. uniAvgEMI is therefore computed here with the dictionary as it was
                        // before that rebuild.
                        devM.UpdateuniAvgDict = true;
                        devM.uniAvgMM = ActData.GetList(devM.uni);
                        devM.uniAvgEMI = ActData.GetListEMI(devM.uni, devM.uniAvgDict);
                        devM.convertAvgTable = null;
                    }
                    // The counter is saved on every call, whether or not a reload happened, so the
                    // next comparison uses the latest device value.
                    dowMan.devM.uniAvgcfgChange = cfgChange;
                    if (devM.UpdateuniAvgDict)
                    {
                        ActDictList.UpdateuniAvgDict(devM.uniAvg, devM.uniMax, devM.uniMin, ref devM.uniAvgDict, dowMan.AvgDictList, dowMan.Avg, dowMan.Max, dowMan.Min);
                        devM.UpdateuniAvgDict = false;
                    }
                    // With a dictionary, only the selected items are updated. Without one, the
                    // whole "Act" block is read for each requested kind. Either way any failure
                    // stops the download.
                    if (devM.uniAvgDict != null)
                    {
                        if (dowMan.Avg && !cfg.UpdateConfig(UniversalConfigs.EDataType.AvgData, devM.uniAvgDict))
                        {
                            dowMan.Result = EDownloadResul.UndefinedError;
                            return;
                        }
                        if (dowMan.Max && !devM.uniMax.UpdateConfig(UniversalConfigs.EDataType.MaxData, devM.uniAvgDict))
                        {
                            dowMan.Result = EDownloadResul.UndefinedError;
                            return;
                        }
                        if (dowMan.Min && !devM.uniMin.UpdateConfig(UniversalConfigs.EDataType.MinData, devM.uniAvgDict))
                        {
                            dowMan.Result = EDownloadResul.UndefinedError;
                            return;
                        }
                    }
                    else
                    {
                        config = cfg.GetConfIC("Act");
                        if (dowMan.Avg && !devM.uniAvg.UpdateConfig(UniversalConfigs.EDataType.AvgData, config))
                        {
                            dowMan.Result = EDownloadResul.UndefinedError;
                            return;
                        }
                        if (dowMan.Max && !devM.uniMax.UpdateConfig(UniversalConfigs.EDataType.MaxData, config))
                        {
                            dowMan.Result = EDownloadResul.UndefinedError;
                            return;
                        }
                        if (dowMan.Min && !devM.uniMin.UpdateConfig(UniversalConfigs.EDataType.MinData, config))
                        {
                            dowMan.Result = EDownloadResul.UndefinedError;
                            return;
                        }
                    }
                }
            }
            else if (devM.uniAct == null)
            {
                devM.uniActDict = null;
                devM.uniAct = new UniversalConfigs(dowMan.devM);
                UniversalConfigs cfg = devM.uniAct;

                if (!cfg.UpdateConfig(UniversalConfigs.EDataType.ActData))
                {
                    dowMan.Result = EDownloadResul.UndefinedError;
                    devM.uniAct = null;
                    return;
                }
                int config = cfg.GetConfIC("Message");
                if (!devM.uniAct.UpdateConfig(UniversalConfigs.EDataType.ActData, config))
                {
                    dowMan.Result = EDownloadResul.UndefinedError;
                    devM.uniAct = null;
                    return;
                }
                dowMan.devM.uniActcfgChange = cfg.GetValue<byte>(config, "Cnfgchange", 0);
                if (!devM.uni.UpdateConfig(UniversalConfigs.EDataType.Config))
                {
                    dowMan.Result = EDownloadResul.UndefinedError;
                    devM.uniAct = null;
                    return;
                }

                // The meter mode from the "El" block is kept for the ELMETER row description built
                // further down.
                config = cfg.GetConfIC("El");
                elm_cfgMode = cfg.GetValue<int>(config, "Mode", 0);

                // Only an ACTUAL download builds the item dictionary at once. Other types leave
                // the flag set, so the first later ACTUAL download builds it.
                if (type == QUADETOR.Types.EArchiveType.ACTUAL)
                {
                    ActDictList.UpdateuniActDict(cfg, ref devM.uniActDict, dowMan.ActDictList);
                    devM.UpdateuniActDict = false;
                }
                else
                {
                    devM.UpdateuniActDict = true;
                }
                devM.uniActMM = ActData.GetList(devM.uni);
                devM.uniActEMI = ActData.GetListEMI(devM.uni, devM.uniActDict);
                devM.convertActTable = null;
            }
            else
            {
                // Cached act config: same counter check as the average branch, but only uniAct and
                // uni are reloaded.
                UniversalConfigs cfg = devM.uniAct;

                int config = cfg.GetConfIC("Message");
                if (!cfg.UpdateConfig(UniversalConfigs.EDataType.ActData, config))
                {
                    dowMan.Result = EDownloadResul.UndefinedError;
                    return;
                }
                int cfgChange = cfg.GetValue<int>(config, "Cnfgchange", -1);
                int uniActCfgChange = dowMan.devM.uniActcfgChange;
                if ((uniActCfgChange >= 0 && uniActCfgChange != cfgChange) || cfgChange == -1)
                {
                    cfg.lInfoConfig.Clear();
                    cfg.lInfoData.Clear();
                    if (!cfg.UpdateConfig(UniversalConfigs.EDataType.ActData))
                    {
                        dowMan.Result = EDownloadResul.UndefinedError;
                        return;
                    }
                    config = cfg.GetConfIC("Message");
                    if (!devM.uniAct.UpdateConfig(UniversalConfigs.EDataType.ActData, config))
                    {
                        dowMan.Result = EDownloadResul.UndefinedError;
                        return;
                    }
                    if (!devM.uni.UpdateConfig(UniversalConfigs.EDataType.Config))
                    {
                        dowMan.Result = EDownloadResul.UndefinedError;
                        return;
                    }
                    devM.UpdateuniActDict = true;
                    devM.uniActMM = ActData.GetList(devM.uni);
                    devM.uniActEMI = ActData.GetListEMI(devM.uni, devM.uniActDict);
                    devM.convertActTable = null;
                }
                dowMan.devM.uniActcfgChange = cfgChange;
                // ACTUAL refreshes only the dictionary items when a dictionary exists. Otherwise
                // it reads the whole "Act" and "Harm" blocks and rebuilds uniActEMI with a null
                // dictionary.
                if (type == QUADETOR.Types.EArchiveType.ACTUAL)
                {
                    if (devM.UpdateuniActDict)
                    {
                        ActDictList.UpdateuniActDict(cfg, ref devM.uniActDict, dowMan.ActDictList);
                        devM.UpdateuniActDict = false;
                    }

                    if (devM.uniActDict != null)
                    {
                        if (!cfg.UpdateConfig(UniversalConfigs.EDataType.ActData, devM.uniActDict))
                        {
                            dowMan.Result = EDownloadResul.UndefinedError;
                            return;
                        }
                    }
                    else
                    {
                        config = cfg.GetConfIC("Act");
                        if (!devM.uniAct.UpdateConfig(UniversalConfigs.EDataType.ActData, config))
                        {
                            dowMan.Result = EDownloadResul.UndefinedError;
                            return;
                        }
                        config = cfg.GetConfIC("Harm");
                        if (!devM.uniAct.UpdateConfig(UniversalConfigs.EDataType.ActData, config))
                        {
                            dowMan.Result = EDownloadResul.UndefinedError;
                            return;
                        }
                        devM.uniActEMI = ActData.GetListEMI(devM.uni, devM.uniActDict);
                    }
                }
                else if (type == QUADETOR.Types.EArchiveType.ELMETER)
                {
                    config = cfg.GetConfIC("El");
                    if (!cfg.UpdateConfig(UniversalConfigs.EDataType.ActData, cfg.GetConfIC("El")))
                    {
                        dowMan.Result = EDownloadResul.UndefinedError;
                        return;
                    }
                    if ((devM.uniAct.GetValue<byte[]>(devM.uniAct.GetConfIC("El"), "EFF") != null))
                    {
                        if (!cfg.UpdateConfig(UniversalConfigs.EDataType.ActData, cfg.GetConfIC("Act")))
                        {
                            dowMan.Result = EDownloadResul.UndefinedError;
                            return;
                        }
                    }
                    elm_cfgMode = cfg.GetValue<int>(config, "Mode", 0);
                }
            }

            // The "Elmeter" block of the general config gives the current and tariff counts, which
            // only the ELMETER row layout uses.
            int config_El = devM.uni.GetConfIC("Elmeter");
            elm_Icnt = 0;
            elm_Tcnt = 0;
            if (type == QUADETOR.Types.EArchiveType.ELMETER)
            {
                elm_Icnt = devM.uni.GetValue<int>(config_El, "Icnt", 0);
                elm_Tcnt = devM.uni.GetValue<int>(config_El, "Tcnt", 0);
            }

            // A "+Ai" array in the "El" block selects the complete meter save, with the period
            // passed in milliseconds after truncating the seconds. Otherwise one row is built from
            // the counts and mode, followed by optional "EFF" rows.
            if (type == QUADETOR.Types.EArchiveType.ELMETER)
            {
                if (devM.uniAct.GetValue<double[]>(devM.uniAct.GetConfIC("El"), "+Ai") != null)
                {
                    UniversalArchiveDownloader.SaveElmeterAct(dowMan, devM.uniAct, DateTime.Now, (uint)period.TotalSeconds * 1000);
                }
                else
                {
                    UniTypeDescription _utd = CreateJaltaroUTD(elm_Icnt, elm_Tcnt, elm_cfgMode);
                    UniArchiveBase _r = CreateRowElm(_utd.Get(), devM.uniAct, elm_Icnt, elm_Tcnt, elm_cfgMode, dowMan.session);
                    SmpIdentify ident = null;
                    // A null row is skipped without stopping, so the "EFF" rows below are still
                    // stored.
                    if (_r != null && !DownloadActStore(dowMan, _utd, _r, period, type, "", "", false, false, ident))
                        return;

                    if ((devM.uniAct.GetValue<byte[]>(devM.uniAct.GetConfIC("El"), "EFF") != null))
                    {
                        // A one-entry dictionary selects only "EFF" as an Act item, so the EMI
                        // list and the converted descriptions cover just that value. The
                        // conversion table is passed by reference and is the same field the ACTUAL
                        // path uses.
                        Dictionary<string, InfoDataDownload> dict = new Dictionary<string, InfoDataDownload>();
                        dict.Add("EFF", new InfoDataDownload(new InfoData(), InfoDataDownload.EActType.Act)
                        {
                            Download = true
                        });
                        ActData uniActEMI2 = ActData.GetListEMI(devM.uni, dict);

                        List<TupleC<UniTypeDescription, string, int, string, EArchiveType>> effDescriptions = ConvertActData(devM.uniAct, dict, null, uniActEMI2, ref devM.convertActTable);
                        for (int i = 0; i < effDescriptions.Count; i++)
                        {
                            ident = null;
                            // Descriptions with an empty measurement name are skipped here. In the
                            // ACTUAL path such entries form the main row instead.
                            if (!string.IsNullOrEmpty(effDescriptions[i].Item2))
                            {
                                _r = CreateRowEMI(effDescriptions[i].Item1.Get(), devM.uniAct, null, null, dict, dowMan.session, devM.convertActTable as Dictionary<string, UniPropDesc>, uniActEMI2, effDescriptions[i].Item3, effDescriptions[i].Item5, true, false, false, ref ident);
                                if (!DownloadActStore(dowMan, effDescriptions[i].Item1, _r, period, effDescriptions[i].Item5, effDescriptions[i].Item2, "", false, true, ident))
                                    return;
                            }
                        }
                    }
                }
            }
            // Each tuple holds a row description (Item1), a measurement name (Item2), an index
            // into the per-measurement list (Item3), a name prefix (Item4) and the archive type to
            // store under (Item5). An empty Item2 means a row stored under the current path.
            if (type == QUADETOR.Types.EArchiveType.ACTUAL)
            {
                UniArchiveBase r = null;
                List<TupleC<UniTypeDescription, string, int, string, EArchiveType>> list = ConvertActData(devM.uniAct, devM.uniActDict, devM.uniActMM, devM.uniActEMI, ref devM.convertActTable);
                for (int i = 0; i < list.Count; i++)
                {
                    SmpIdentify ident = null;
                    if (string.IsNullOrEmpty(list[i].Item2))
                    {
                        // The main row is stored with the download's own type, without a separate
                        // identity.
                        r = CreateRow(list[i].Item1.Get(), devM.uniAct, devM.uniActDict, dowMan.session, devM.convertActTable as Dictionary<string, UniPropDesc>);

                        if (!DownloadActStore(dowMan, list[i].Item1, r, period, type, "", "", false, false, ident))
                            return;
                    }
                    else
                    {
                        // A named row is built from the MM list when one exists, and from the EMI
                        // list otherwise. An EMI row can fill ident through the ref parameter, and
                        // the store is then prepared with it.
                        if (devM.uniActMM != null)
                        {
                            r = CreateRowMM(list[i].Item1.Get(), devM.uniAct, devM.uniActDict, dowMan.session, devM.convertActTable as Dictionary<string, UniPropDesc>, devM.uniActMM, list[i].Item3);
                        }
                        else if (devM.uniActEMI != null)
                        {
                            r = CreateRowEMI(list[i].Item1.Get(), devM.uniAct, null, null, devM.uniActDict, dowMan.session, devM.convertActTable as Dictionary<string, UniPropDesc>, devM.uniActEMI, list[i].Item3, list[i].Item5, true, false, false, ref ident);
                        }

                        // RecPath must be an SmpMeasNameDB here; the as-cast yields null
                        // otherwise, and reading measName throws. With Item4 "L1" and path name
                        // "Hall", the alias argument becomes "L1 - Hall".
                        string m = list[i].Item4 + " - " + (dowMan.RecPath as SmpMeasNameDB).measName;
                        if (!DownloadActStore(dowMan, list[i].Item1, r, period, list[i].Item5, list[i].Item2, m, false, devM.uniActEMI != null, ident))
                            return;
                    }
                }
            }
            // Same pattern as ACTUAL, but rows combine the average, maximum and minimum configs
            // according to the Avg/Max/Min flags. Each row is stored with the AVG flag, so the
            // processor uses the average archive layout.
            if (type == QUADETOR.Types.EArchiveType.AVERAGE)
            {
                UniArchiveBase r = null;
                List<TupleC<UniTypeDescription, string, int, string, EArchiveType>> list = ConvertAvgData(devM.uniAvg, devM.uniMax, devM.uniMin, devM.uniAvgDict, devM.uniAvgMM, devM.uniAvgEMI, ref devM.convertAvgTable,
                                                                                                            dowMan.Avg, dowMan.Max, dowMan.Min);
                for (int i = 0; i < list.Count; i++)
                {
                    SmpIdentify ident = null;
                    if (string.IsNullOrEmpty(list[i].Item2))
                    {
                        r = CreateRowAvg(list[i].Item1.Get(), devM.uniAvg, devM.uniMax, devM.uniMin, devM.uniAvgDict, dowMan.session, devM.convertAvgTable as Dictionary<string, UniPropDesc>,
                                         dowMan.Avg, dowMan.Max, dowMan.Min);

                        if (!DownloadActStore(dowMan, list[i].Item1, r, period, type, "", "", true, false, ident))
                            return;
                    }
                    else
                    {
                        if (devM.uniAvgMM != null)
                        {
                            r = CreateRowMM(list[i].Item1.Get(), devM.uniAvg, devM.uniAvgDict, dowMan.session, devM.convertAvgTable as Dictionary<string, UniPropDesc>, devM.uniAvgMM, list[i].Item3);
                        }
                        else if (devM.uniAvgEMI != null)
                        {
                            r = CreateRowEMI(list[i].Item1.Get(), devM.uniAvg, devM.uniMax, devM.uniMin, devM.uniAvgDict, dowMan.session, devM.convertAvgTable as Dictionary<string, UniPropDesc>,
                                             devM.uniAvgEMI, list[i].Item3, list[i].Item5, dowMan.Avg, dowMan.Max, dowMan.Min, ref ident);
                        }
                        string m = list[i].Item4 + " - " + (dowMan.RecPath as SmpMeasNameDB).measName;
                        if (!DownloadActStore(dowMan, list[i].Item1, r, period, list[i].Item5, list[i].Item2, m, true, devM.uniAvgEMI != null, ident))
                            return;
                    }
                }
            }

            // A result still Completed_OK when all storing is done is reported as NoData. Any
            // other result that storing set is kept.
            if (dowMan.Result == EDownloadResul.Completed_OK)
                dowMan.Result = EDownloadResul.NoData;
            if (dowMan.downloadReport != null)
                dowMan.downloadReport.RecordsStored = 1;
            dowMan.LogEnd();
        }

        /// <summary>
        /// Returns false only after setting UndefinedError, and every caller stops the download on
        /// false. A description with no properties counts as success, and nothing is stored for it.
        /// </summary>
        private bool DownloadActStore(DownloadManager dowMan, UniTypeDescription utd, UniArchiveBase r, TimeSpan period, EArchiveType et, string measName, string alias, bool AVG, bool EMI, SmpIdentify ident)
        {
            if (utd.Props.Count == 0)
                return true;
            DeviceManager devM = dowMan.devM;
            UniversalConfigs.ArchiveProcessor AP = new ArchiveProcessor();
            // Average rows are processed with the average config's archive lists. Their type is
            // treated as ACTUAL unless it is ELMETER. Other rows use the act config's lists with
            // the given type.
            if (AVG)
            {
                if (et != EArchiveType.ELMETER)
                    et = EArchiveType.ACTUAL;
                if (!AP.Initialize2(devM.uniAvg.lInfoArchiveC, devM.uniAvg.lInfoArchiveD, et, devM.uni))
                {
                    dowMan.Result = EDownloadResul.UndefinedError;
                    return false;
                }
            }
            else
            {
                if (!AP.Initialize2(devM.uniAct.lInfoArchiveC, devM.uniAct.lInfoArchiveD, et, devM.uni))
                {
                    dowMan.Result = EDownloadResul.UndefinedError;
                    return false;
                }
            }
            // Seconds are truncated before the multiplication and the result is floored at 5000
            // ms. For example, 2.9 s gives 2, then 2000, then 5000, while 60 s gives 60000.
            AP.period = (uint)period.TotalSeconds * 1000;
            if (AP.period < 5000)
                AP.period = 5000;
            AP.UniDB = utd;
            SmpMeasNameDB save = null;
            // A named row is stored under a clone of the current path that carries the row's own
            // name and an empty alias. The clone is installed in dowMan.RecPath while storing.
            if (!string.IsNullOrEmpty(measName))
            {
                save = (dowMan.RecPath as SmpMeasNameDB);
                SmpMeasNameDB n = save.Clone(dowMan.session, true);
                n.measName = measName;
                n.Alias = "";
                dowMan.RecPath = n;
            }

            // The identity returned by CreateRowEMI, when present, is what the store is prepared
            // with. Otherwise the store uses its default preparation.
            UniversalArchiveDownloader.StoreClass store = new UniversalArchiveDownloader.StoreClass(dowMan);
            if (ident != null)
                store.Prepare(ident);
            else
                store.Prepare();
            // r must be a QuadetorStructure. Its byte image becomes the single record, so both
            // lengths equal the byte count, and the only sorted record points at offset 0 with the
            // row's time.
            byte[] data = (r as QuadetorStructure).toByteArray().bytes;
            AP.Len = data.Length;
            UniversalArchiveDownloader.StoreList _list = new UniversalArchiveDownloader.StoreList()
            {
                Processor = AP,
                Archive = (dowMan.Archive == (int)QUADETOR.Types.EArchiveType.AVERAGE) ? (int)QUADETOR.Types.EArchiveType.ACTUAL : dowMan.Archive,
                Len = data.Length,
                Records = new List<UniversalArchiveDownloader.SortedRec>(),
                stream = new MemoryStream(data),
            };
            _list.Records.Add(new UniversalArchiveDownloader.SortedRec() { index = 0, Time = r.Time });

            // Any earlier store list is replaced by a one-entry list before Finish writes it.
            store.list = new List<UniversalArchiveDownloader.StoreList>();
            store.list.Add(_list);
            store.Finish();
            // The original path is put back after every named row, so later rows are named from
            // and stored under it.
            if (!string.IsNullOrEmpty(measName))
            {
                dowMan.RecPath = save;
            }
            return true;
        }

        /// <summary>
        /// Archive download with no act snapshot and a zero period.
        /// </summary>
        public void DownloadArchive(DownloadManager dowMan)
        {
            DownloadArchive(dowMan, false, TimeSpan.Zero);
        }

        /// <summary>
        /// BackgroundWorker DoWork handler whose argument must be a DownloadManager. Locking the
        /// device manager keeps connect, identify and download from interleaving with other code
        /// that locks the same object. When connecting fails or a historical COM3 device is found,
        /// the result is set and the manager's worker is started. The download itself runs only
        /// when that worker exists.
        /// </summary>
        private void IdentifyDevice(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            DownloadManager dowMan = e.Argument as DownloadManager;
            DeviceManager _devM = dowMan.devM;

            lock (_devM)
            {
                if (!_devM.Connect(false, false))
                {
                    dowMan.Result = DownloadManager.EDownloadResul.NotConnected;
                    if (dowMan.bw != null)
                        dowMan.bw.RunWorkerAsync();
                    return;
                }

                if (_devM.IdentifyDevice(false, false).isDeviceType(QUADETOR.Lib.EDeviceType.COM3_HISTORICAL))
                {
                    dowMan.Result = DownloadManager.EDownloadResul.NoDevice;
                    if (dowMan.bw != null)
                        dowMan.bw.RunWorkerAsync();
                    return;
                }

                if (dowMan.bw != null)
                    DownloadArchive(dowMan, dowMan.DownloadAct, dowMan.DownloadPeriod);
            }
        }
        /// <summary>
        /// Opens a session with the given credentials and stores the device's object record, then
        /// its identity record (identity bytes, device number and address), then its URL. Each add
        /// goes through EnvisBusiness, and the returned instance is used for the next step. Any
        /// exception, including a failed cast of envisBusiness, is logged at debug level and
        /// swallowed, so the caller gets no sign of failure.
        /// </summary>
        public void Device_SaveToDB(DeviceManager devM, string serverName, string databaseName, string userId, string password)
        {
            try
            {
                DownloadManager.EDownloadResul ires = EDownloadResul.Completed_OK;
                Session session = CreateSession(serverName, databaseName, userId, password, ref ires, true);

                SmpObjectDB objekt = new SmpObjectDB(devM.notebookSMP.objekt, session);
                objekt = (devM.envisBusiness as EnvisBusiness).AddObject(objekt);
                SmpIdentifyDB ident = new SmpIdentifyDB((devM.ident as QuadetorStructure).toByteArray(), session, objekt);
                ident.DeviceNo = devM.ident.DeviceNo;
                ident.AdeviceAddress = devM.ident.AdeviceAddress;
                ident = (devM.envisBusiness as EnvisBusiness).AddIdentify(ident);
                (devM.envisBusiness as EnvisBusiness).addDeviceUrl(devM.deviceUrl.UrlString, ident);
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
            }
        }
    }
}
