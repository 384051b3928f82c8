/*
 * Builds archive rows and quantity lists from a device's universal configuration for the ENVIS
 * service layer. CreateRowElm reads six float arrays from configuration index 6 and copies them
 * onto a row created by reflection, choosing property names and array offsets by phase count,
 * tariff count and a mode bit. DownloadModbus fetches current data, serializes one row and sends
 * it as a single-record store list through a StoreClass Prepare/Finish sequence. GetUniActDictList
 * turns the configuration into display items named by GetUserNameUniPropDesc, which prefixes a
 * feeder label from GetFeeder, and caches the result on the DeviceManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ENVIS.DAL;
using ENVIS.Model;
using System.Data;
using System.ComponentModel;
using System.IO;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using QUADETOR.Lib;
using log4net;
using QUADETOR.Structures;
using System.IO.Compression;
using QUADETOR.Types;
using QUADETOR.Types.Act;
using InfoDataDownload = QUADETOR.Structures.UniversalConfigs.InfoDataDownload;


namespace ENVIS.Business
{
	public partial class ServiceBll
	{
		private UniArchiveBase CreateRowElm(Type t, UniversalConfigs data, int Icnt, int Tcnt, int mode, Session s)
		{
			// Bit 0 of mode selects the layout where each block of values carries one extra slot
			// holding a total.
			bool gapSampl = ((mode & 1) != 0);
			UniArchiveBase avg = Activator.CreateInstance(t, s) as UniArchiveBase;
			avg.Time = DateTime.Now.ToUniversalTime();

			// All six arrays come from configuration index 6; only pP is tested for null, and the
			// other five are read with the same offsets.
			var pP = data.GetValue<float[]>(6, "Pi");
			var pQ = data.GetValue<float[]>(6, "Pe");
			var qP = data.GetValue<float[]>(6, "Li");
			var qQ = data.GetValue<float[]>(6, "Le");
			var sP = data.GetValue<float[]>(6, "Ci");
			var sQ = data.GetValue<float[]>(6, "Ce");
			// If "Pi" is missing the caller gets null instead of a row.
			if (pP == null) return null;

			PropertyDescEx pi;
			int ofs;
			if (Icnt == 1)
			{
				if (Tcnt == 1)
				{
					// With one phase and one tariff the single value sits at index 0, or at index
					// 1 when the gap slot is present.
					ofs = gapSampl ? 1 : 0;
					pi = PropertyDescEx.GetByName2("3EP+_C", t);
					// GetByName2 returns null when type t lacks the named property, so that value
					// is skipped and a row type may expose any subset of these fields.
					if (pi != null) pi.SetValue(avg, (double)pP[ofs]);    // Total +P
					pi = PropertyDescEx.GetByName2("3EP-_C", t);
					if (pi != null) pi.SetValue(avg, (double)pQ[ofs]);
					pi = PropertyDescEx.GetByName2("3EQL+_C", t);
					if (pi != null) pi.SetValue(avg, (double)qP[ofs]);
					pi = PropertyDescEx.GetByName2("3EQL-_C", t);
					if (pi != null) pi.SetValue(avg, (double)qQ[ofs]);
					pi = PropertyDescEx.GetByName2("3EQC+_C", t);
					if (pi != null) pi.SetValue(avg, (double)sP[ofs]);
					pi = PropertyDescEx.GetByName2("3EQC-_C", t);
					if (pi != null) pi.SetValue(avg, (double)sQ[ofs]);
				}
				else
				{
					string sr;
					for (int sn = 0; sn < Tcnt; sn++)
					{    // Total tariffs
						// Each tariff takes two slots when gapSampl is set, with the value in the
						// second; for example tariff 2 (sn=1) reads index 3 with the gap and index
						// 1 without.
						ofs = gapSampl ? (sn * 2 + 1) : sn;
						// For sn=1 the prefix is "T2_T2.", giving names such as "T2_T2.3EP+_C".
						sr = "T" + (sn + 1) + "_T" + (sn + 1) + ".";
						pi = PropertyDescEx.GetByName2(sr + "3EP+_C", t);
						if (pi != null) pi.SetValue(avg, (double)pP[ofs]);
						pi = PropertyDescEx.GetByName2(sr + "3EP-_C", t);
						if (pi != null) pi.SetValue(avg, (double)pQ[ofs]);
						pi = PropertyDescEx.GetByName2(sr + "3EQL+_C", t);
						if (pi != null) pi.SetValue(avg, (double)qP[ofs]);
						pi = PropertyDescEx.GetByName2(sr + "3EQL-_C", t);
						if (pi != null) pi.SetValue(avg, (double)qQ[ofs]);
						pi = PropertyDescEx.GetByName2(sr + "3EQC+_C", t);
						if (pi != null) pi.SetValue(avg, (double)sP[ofs]);
						pi = PropertyDescEx.GetByName2(sr + "3EQC-_C", t);
						if (pi != null) pi.SetValue(avg, (double)sQ[ofs]);
					}
				}
			}
			else
			{
				if (Tcnt == 1)
				{
					// With several phases and one tariff, the total sits after the phase values at
					// index Icnt; for Icnt=3 it is index 3.
					if (gapSampl)
					{
						pi = PropertyDescEx.GetByName2("3EP+_C", t);
						if (pi != null) pi.SetValue(avg, (double)pP[Icnt]);
						pi = PropertyDescEx.GetByName2("3EP-_C", t);
						if (pi != null) pi.SetValue(avg, (double)pQ[Icnt]);
						pi = PropertyDescEx.GetByName2("3EQL+_C", t);
						if (pi != null) pi.SetValue(avg, (double)qP[Icnt]);
						pi = PropertyDescEx.GetByName2("3EQL-_C", t);
						if (pi != null) pi.SetValue(avg, (double)qQ[Icnt]);
						pi = PropertyDescEx.GetByName2("3EQC+_C", t);
						if (pi != null) pi.SetValue(avg, (double)sP[Icnt]);
						pi = PropertyDescEx.GetByName2("3EQC-_C", t);
						if (pi != null) pi.SetValue(avg, (double)sQ[Icnt]);
					}
					string ph;
					for (int ph_n = 0; ph_n < Icnt; ph_n++)
					{    // Phase totals
						ph = (ph_n + 1).ToString();
						string ph_ = "Phase " + ph + "_";
						// For ph_n=0 the name is "Phase 1_EP1+_C"; phase values always come from
						// indices 0 to Icnt-1.
						pi = PropertyDescEx.GetByName2(ph_ + "EP" + ph + "+_C", t);
						if (pi != null) pi.SetValue(avg, (double)pP[ph_n]);
						pi = PropertyDescEx.GetByName2(ph_ + "EP" + ph + "-_C", t);
						if (pi != null) pi.SetValue(avg, (double)pQ[ph_n]);
						pi = PropertyDescEx.GetByName2(ph_ + "EQL" + ph + "+_C", t);
						if (pi != null) pi.SetValue(avg, (double)qP[ph_n]);
						pi = PropertyDescEx.GetByName2(ph_ + "EQL" + ph + "-_C", t);
						if (pi != null) pi.SetValue(avg, (double)qQ[ph_n]);
						pi = PropertyDescEx.GetByName2(ph_ + "EQC" + ph + "+_C", t);
						if (pi != null) pi.SetValue(avg, (double)sP[ph_n]);
						pi = PropertyDescEx.GetByName2(ph_ + "EQC" + ph + "-_C", t);
						if (pi != null) pi.SetValue(avg, (double)sQ[ph_n]);
					}
				}
				else
				{
					// mult is the stride of one tariff block: Icnt phase slots plus the total slot
					// when gapSampl is set. For Icnt=3, Tcnt=2 with the gap, mult is 4, so tariff
					// 2 has phases at 4, 5, 6 and its total at 7.
					int mult = gapSampl ? (Icnt + 1) : Icnt;
					string tr, ph;
					for (int tr_n = 0; tr_n < Tcnt; tr_n++)
					{  // Tariff totals then phases
						tr = "T" + (tr_n + 1);
						if (gapSampl)
						{
							string tr_ = tr + "_" + tr;
							ofs = tr_n * mult + Icnt;
							pi = PropertyDescEx.GetByName2(tr_ + ".3EP+_C", t);
							if (pi != null) pi.SetValue(avg, (double)pP[ofs]);
							pi = PropertyDescEx.GetByName2(tr_ + ".3EP-_C", t);
							if (pi != null) pi.SetValue(avg, (double)pQ[ofs]);
							pi = PropertyDescEx.GetByName2(tr_ + ".3EQL+_C", t);
							if (pi != null) pi.SetValue(avg, (double)qP[ofs]);
							pi = PropertyDescEx.GetByName2(tr_ + ".3EQL-_C", t);
							if (pi != null) pi.SetValue(avg, (double)qQ[ofs]);
							pi = PropertyDescEx.GetByName2(tr_ + ".3EQC+_C", t);
							if (pi != null) pi.SetValue(avg, (double)sP[ofs]);
							pi = PropertyDescEx.GetByName2(tr_ + ".3EQC-_C", t);
							if (pi != null) pi.SetValue(avg, (double)sQ[ofs]);
						}
						for (int ph_n = 0; ph_n < Icnt; ph_n++)
						{
							ph = (ph_n + 1).ToString();
							// For phase 1 of tariff 2 this yields names such as "Phase
							// 1_T2_EP1+_C".
							var ph_ = "Phase " + ph + "_" + tr;
							ofs = tr_n * mult + ph_n;
							pi = PropertyDescEx.GetByName2(ph_ + "_EP" + ph + "+_C", t);
							if (pi != null) pi.SetValue(avg, (double)pP[ofs]);
							pi = PropertyDescEx.GetByName2(ph_ + "_EP" + ph + "-_C", t);
							if (pi != null) pi.SetValue(avg, (double)pQ[ofs]);
							pi = PropertyDescEx.GetByName2(ph_ + "_EQL" + ph + "+_C", t);
							if (pi != null) pi.SetValue(avg, (double)qP[ofs]);
							pi = PropertyDescEx.GetByName2(ph_ + "_EQL" + ph + "-_C", t);
							if (pi != null) pi.SetValue(avg, (double)qQ[ofs]);
							pi = PropertyDescEx.GetByName2(ph_ + "_EQC" + ph + "+_C", t);
							if (pi != null) pi.SetValue(avg, (double)sP[ofs]);
							pi = PropertyDescEx.GetByName2(ph_ + "_EQC" + ph + "-_C", t);
							if (pi != null) pi.SetValue(avg, (double)sQ[ofs]);
						}
					}
				}
			}
			return avg;
		}
		private UniTypeDescription CreateModbusrUTD(object data)
		{
			// Returns an empty description whatever data holds.
			return new UniTypeDescription();
		}
		private UniArchiveBase CreateRowModbus(Type t, object data, Session s)
		{
			// The row gets only its timestamp; data is not read.
			var avg = Activator.CreateInstance(t, s) as UniArchiveBase;
			avg.Time = DateTime.Now.ToUniversalTime();
			return avg;
		}
		private void DownloadModbus(DownloadManager dowMan, TimeSpan period)
		{
			DeviceManager dm = dowMan.devM;
			var actData = DownloadDataFromDevice.GetData(dm, dm.MUDS, dowMan.session);
			if (actData == null)
			{
                log.Error("GetData return NULL in DownloadModbus");
				dowMan.Result = DownloadManager.EDownloadResul.UndefinedError;
				return;
			}
			var uac = new UniversalConfigs.ArchiveProcessor();
			var db = CreateModbusrUTD(actData);
			db.CheckProps();
			// The cast applies to TotalSeconds before the multiplication, so fractional seconds
			// are dropped: 2.5 s gives 2000 ms, which the next line then raises to the 4000 ms
			// minimum.
			uac.period = (UInt32)period.TotalSeconds * 1000;
			if (uac.period < 4000) uac.period = 4000;
			uac.UniDB = db;
			var type = db.Get();
			var ss = new UniversalArchiveDownloader.StoreClass(dowMan);
			// Prepare runs before the list is assigned and Finish after, so the single item is
			// stored during Finish.
			ss.Prepare();
			var row = CreateRowModbus(type, actData, dowMan.session);
			var bytes = row.toByteArray().bytes;
			var item = new UniversalArchiveDownloader.StoreList();
			item.Processor = uac;
			item.Processor.Len = bytes.Length;
			item.Archive = dowMan.Archive;
			item.Len = bytes.Length;
			item.Records = new List<UniversalArchiveDownloader.SortedRec>();
			item.stream = new MemoryStream(bytes);
			// One record at stream index 0, stamped with the row's time.
			item.Records.Add(new UniversalArchiveDownloader.SortedRec() { index = 0, Time = row.Time });
			ss.list = new List<UniversalArchiveDownloader.StoreList>();
			ss.list.Add(item);
			ss.Finish();
			// A result other than Running means an earlier step already set an outcome,
			// which is kept.
			if (dowMan.Result == DownloadManager.EDownloadResul.Running) // otherwise something bad happened
			{
				dowMan.Result = DownloadManager.EDownloadResul.Completed_OK;
			}
			// The report always counts one stored record, whatever result was set.
			dowMan.downloadReport.RecordsStored = 1;
			dowMan.LogEnd();
		}
		public string GetUserNameUniPropDesc(UniPropDesc p)
		{
			string name = p.UserName;
			string grp = p.Group;
			string sgrp = p.SubGroup;
            string feeder = GetFeeder(grp);
			// A group such as "T2/..." with no subgroup gives the feeder, then "T2.", then the
			// translated name; a non-feeder group makes GetFeeder return null, which concatenates
			// as empty.
			if (sgrp == null && grp != null && grp.Length > 2 && grp[0] == 'T' && grp[2] == '/')
			{
				return feeder + "T" + grp[1] + "." + QuantityDescriptAttribute.Translate(name);
			}
			// These subgroups and groups show only the translated name, without a subgroup prefix.
			if (sgrp == null || sgrp == "" || sgrp == "status" ||
				sgrp == "Ih" || sgrp == "Uh" || grp == "Flicker" || grp == "Inputs" || grp == "Outputs" ||
				grp.StartsWith("Slow transients"))
			{
				return feeder + QuantityDescriptAttribute.Translate(name);
			}
			int cnt = name.Length;
			// The dot is left out when the name ends in a digit 1 to 8 followed by "fh" (e.g.
			// "…5fh") or contains a comma.
			string separator = ((cnt >= 3 && name[cnt - 3] >= '1' && name[cnt - 3] <= '8' && name[cnt - 2] == 'f' && name[cnt - 1] == 'h') || name.Contains(",")) ? "" : ".";
			return feeder + QuantityDescriptAttribute.Translate(sgrp) + separator + QuantityDescriptAttribute.Translate(name);
		}
		/// <summary>
		/// Accepts "F" followed by characters from '.' to '9' (digits, '.', '/'), stops at the
		/// first '/' and returns the part before it plus a dot; "F12/abc" gives "F12.", "F12" gives
		/// "F12.", "Fx" or "F" gives null.
		/// </summary>
		private string GetFeeder(string str)
		{
			if (str == null) return null;
			int len = str.Length;
			if (len < 2 || str[0] != 'F') return null;
			char ch;
			int br = 1;
			for (; br < len; br++)
			{
				ch = str[br];
				if (ch < '.' || ch > '9') return null;
				if (ch == '/')
				{
					break;
				}
			}
			// br equals len only when no '/' was found, in which case the whole string is kept.
			if (br != len) str = str.Remove(br);
			return str + ".";
		}
		public ActDictList GetUniActDictList(DeviceManager devM, UniversalConfigs.EDataType dataType)
		{
            if (devM == null) return null;

			var actLst = new ActDictList();
            ActDictList.ActDictItem item;
			InfoDataDownload.EActType nGroup;
			var uc = new UniversalConfigs(devM);
            // When the configuration cannot be updated the cached list for the requested data type
            // is cleared.
            if (!uc.UpdateConfig(dataType))
            {
                if (dataType == UniversalConfigs.EDataType.ActData) { devM.ListOfActData = null; } else { devM.ListOfAvgData = null; }
                return null;
            }
            int ic = uc.GetConfIC("Message");
			// The configuration-change counter is read from the "Message" configuration block.
			actLst.Cnfgchange = uc.GetValue<byte>(ic, "Cnfgchange", 0);
            bool haveMM = false;
            bool haveEMI = false;
            bool haveEMIE = false;
            object dict = null;
            if (dataType == UniversalConfigs.EDataType.ActData)
            {
                // Called with null inputs, only to fill dict with the property descriptions by id
                // name, which supply units and display names below.
                ConvertActData(null, null, null, null, ref dict);
            }
            else
            {
                ConvertAvgData(null, null, null, null, null, null, ref dict, true, true, true);
            }
            var pDesc = dict as Dictionary<string, UniPropDesc>;
			for (int iConf = 0; iConf < uc.lInfoConfig.Count; iConf++)
			{
				UniversalConfigs.InfoConfig ic1 = uc.lInfoConfig[iConf];
				// Configuration blocks with other names leave nGroup at 0 and add no items; "El"
				// is still scanned for an "EFF" entry.
				nGroup = 0;
				if (ic1.name == "Act") nGroup = InfoDataDownload.EActType.Act;
				if (ic1.name == "Harm") nGroup = InfoDataDownload.EActType.Harm;
				if (ic1.name == "MM") { nGroup = InfoDataDownload.EActType.MM; haveMM = true; }
				if (ic1.name == "Device") nGroup = InfoDataDownload.EActType.Device;
                if (ic1.name == "El")
                {
                    foreach (var dataInfo in ic1.lDataInfo)
                    {
                        if (dataInfo.name == "EFF")
                        {
                            haveEMIE = true;
                            break;
                        }
                    }
                }
				if (nGroup != 0)
				{
					for (int iData = 0; iData < ic1.lDataInfo.Count; iData++)
					{
						UniversalConfigs.InfoData id = ic1.lDataInfo[iData];
                        if (ic1.name == "Act" && id.name == "FF") haveEMI = true;
						// Only ids that have a property description become items.
						if (pDesc.TryGetValue(id.name, out var pd))
						{
							item = new ActDictList.ActDictItem(GetUserNameUniPropDesc(pd), id.name)
							{
								Unit = pd.Unit,
								Category = nGroup
							};
							if (nGroup == InfoDataDownload.EActType.Harm)
							{
								// MaxHarm is overwritten by each harmonic item, so the last one
								// wins; pH holds 144 flags, of which indices 1 to 25 are set.
								actLst.MaxHarm = id.pb;
								item.pH = new bool[144];
								for (int pi = 1; pi < 26; pi++) { item.pH[pi] = true; }
							}
							actLst.list.Add(item);
						}
					}
				}
			}
			// The EMI, EMIE and MM entries are appended after all configuration items, in that
			// order.
			if (haveEMI)
			{
				item = new ActDictList.ActDictItem("EMI", "EMI");
				item.Category = InfoDataDownload.EActType.EMI;
				actLst.list.Add(item);
			}
            if (haveEMIE)
            {
                item = new ActDictList.ActDictItem("EMIE", "EMIE");
                item.Category = InfoDataDownload.EActType.EMI;
                actLst.list.Add(item);
            }
			if (haveMM)
			{
				item = new ActDictList.ActDictItem("MM", "MM");
				item.Category = InfoDataDownload.EActType.MM;
				actLst.list.Add(item);
			}
			// An empty list returns null and clears the cached list instead of caching it.
			if (actLst.list.Count == 0)
			{
                if (dataType == UniversalConfigs.EDataType.ActData) { devM.ListOfActData = null; }
                devM.ListOfAvgData = null;
                return null;
			}

			// The list is cached on the DeviceManager under the requested data type.
			if (dataType == UniversalConfigs.EDataType.ActData)
            {
                devM.ListOfActData = actLst;
            }
            else
            {
                devM.ListOfAvgData = actLst;
            }
			return actLst;
		}
	}
}
