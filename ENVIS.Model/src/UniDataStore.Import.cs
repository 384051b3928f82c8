using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Xpo;

namespace ENVIS.Model
{
	public abstract partial class UniDataStore
	{
		/// <summary>Name of the folder group that holds the imported report templates.</summary>
		public const string ReportTemplateFolderName = "Report templates";

		static readonly string[] notTemplateExt = { ".exe", ".dll", ".pdb", ".config", ".erx" };

		/// <summary>
		/// Imports the report templates found beside the EReporter (dir\Templates when that folder
		/// exists, else dir itself; every file except programs and libraries, named by its file name
		/// without extension) as ReportTemplate configurations of the folder group
		/// DefaultGroupReportTemlateId, linked under groupId (DefaultGroupId when empty).
		/// When the folder already exists, message(folderName, groupName) decides: mrOk updates it
		/// (templates of the same name get the new data, others are added), mrNew makes a new folder,
		/// mrCancel stops. Returns true when the group tree changed.
		/// </summary>
		public virtual bool ImportReportTemplate(string dir, Guid user, Guid groupId, string groupName, Session s,
			Func<string, string, MSGResult> message, out bool configChange)
		{
			configChange = false;
			if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
				return false;
			string src = Directory.Exists(Path.Combine(dir, "Templates")) ? Path.Combine(dir, "Templates") : dir;
			var files = Directory.GetFiles(src)
				.Where(f => !notTemplateExt.Contains(Path.GetExtension(f).ToLowerInvariant()))
				.OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToArray();
			if (files.Length == 0)
				return false;
			Guid parent = groupId == Guid.Empty ? DefaultGroupId : groupId;

			Guid folder = DefaultGroupReportTemlateId;
			bool treeChanged = false;
			string existing = AddGroupWithID(folder, ReportTemplateFolderName, s);
			if (existing != null)
			{
				var r = message != null ? message(existing, groupId == Guid.Empty ? null : groupName) : MSGResult.mrOk;
				if (r == MSGResult.mrCancel)
					return false;
				if (r == MSGResult.mrNew)
				{
					folder = AddSubGroup(ReportTemplateFolderName, parent, s);
					treeChanged = true;
				}
				else if (groupId != Guid.Empty)
				{
					try { treeChanged |= AddGroupConnection(parent, folder, s); } catch (Exception) { /* already linked */ }
				}
			}
			else
			{
				AddGroupConnection(parent, folder, s);
				treeChanged = true;
			}

			var present = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);
			var gi = GetGroupInfos(folder, new InfoFilter { IDisGroup = true, RecurseSubgroups = false }, s, out _);
			if (gi?.Cfgs != null)
				foreach (var c in gi.Cfgs.Where(c => c.Type == CfgTypeEnum.ReportTemplate && c.Name != null))
					present[c.Name] = c.Id;

			foreach (var f in files)
			{
				string name = Path.GetFileNameWithoutExtension(f);
				byte[] data = File.ReadAllBytes(f);
				if (present.TryGetValue(name, out Guid id))
					ModifyCfgData(id, data, null, user, s);
				else
					SaveCfg(folder, name, CfgTypeEnum.ReportTemplate, data, CfgResultEnum.OK, null, null, user, s);
				configChange = true;
			}
			return treeChanged || configChange;
		}
	}
}
