using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DevExpress.Xpo;
using ICSharpCode.SharpZipLib.Zip;
using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;

namespace ENVIS.Model
{
	/// <summary>
	/// The data file (.cea): a ZIP holding the universal store under UNI/ (pack lists, packs,
	/// configurations, status, archive definitions, groups and users) and the record tree in
	/// Info/TreeList.xml. Changed and new pieces live in a temp folder (dir) until SaveFile or
	/// Finish writes them into the ZIP.
	/// </summary>
	public partial class UniDataStoreFile : UniDataStore
	{
		#region fields
		private string file;
		internal ZipFile zFile;
		internal string dir;
		/// <summary>Objects, devices and records of the file.</summary>
		public XMLObjectList OList;
		private Session ses;
		private Action unsavedChange;
		/// <summary>The file cannot be written: saving leaves the ZIP as it is.</summary>
		public bool ReadOnly;
		/// <summary>Called while the ZIP is open for update at the end of Finish, to add more files.</summary>
		public AddFilesD AddFilesToEnd;

		private Dictionary<RecArch, List<UniArchiveBinPack>> zDataList = new Dictionary<RecArch, List<UniArchiveBinPack>>();
		private HashSet<RecArch> RecArchChanged = new HashSet<RecArch>();
		private List<ZipEntry> ToDelete = new List<ZipEntry>();
		private List<string> ToAdd = new List<string>();

		private Dictionary<RecArch, List<Ticket>> ticketsD, ticketsGraphsD;
		private List<RecArch> ticketToWrite = new List<RecArch>();
		private List<RecArch> ticketGraphsToWrite = new List<RecArch>();
		private Dictionary<RecArch, VirtualArch> virtualList;
		private bool rewriteVirtual;

		private List<UniArchiveDefinition> archDefs;
		private bool rewriteArchDefs;

		private RecLists<UniConfig> ConfList;
		private List<UniConfigBin> ConfBinList;
		private bool rewriteCfg, rewriteCfgBin;
		private RecLists<UniStatus> StatusList;
		private List<UniStatusBin> StatusBinList;
		private bool rewriteStatus, rewriteStatusBin;

		private int savedVersion = -1;
		private Dictionary<Guid, User> Users;
		private Dictionary<Guid, GroupF> Groups;
		private Dictionary<string, UserInfo> UsersNew;
		private Dictionary<Guid, List<Guid>> UserDefaultsCfgs;
		private Dictionary<Guid, CfgF> Cfgs;
		private HashSet<Guid> CfgsToDel;
		private Dictionary<Guid, PermF> Perms;
		private Dictionary<Guid, Role> Roles;
		private Dictionary<Guid, string> UserGroups;
		private bool GroupsChanged, UserDefaultChanged, PermsChanged, RolesChanged, UGChanged;

		/// <summary>Login and password hash of the administrator a stored group tree gets.</summary>
		private const string defLogin = "admin";
		private static readonly byte[] defPSW = HashPsw(defLogin, "");

		private const string PackListName = "Packs.bin";
		private const string ArchDefDir = "UNI/ArchDefs/";
		private const string TreeListName = "Info/TreeList.xml";
		#endregion

		#region constructors
		public UniDataStoreFile(string file) : this(file, Guid.Empty, null, null, null) { }

		public UniDataStoreFile(string file, Guid envisUser, string eUser, string ePsw, Action unsavedChange) : base(envisUser, eUser, ePsw)
		{
			this.unsavedChange = unsavedChange;
			this.ses = Session.DefaultSession;
			this.dir = Path.Combine(Path.GetTempPath(), "ENVIS", "Uni", Path.GetRandomFileName());
			Directory.CreateDirectory(this.dir);
			this.Open(file);
		}

		/// <summary>
		/// Opens the ZIP, creating an empty one when the file does not exist, and reads the record
		/// tree from it.
		/// </summary>
		private void Open(string file)
		{
			this.file = file;
			System.IO.FileInfo fi = new System.IO.FileInfo(file);
			if (!fi.Exists)
			{
				using (var zs = new ZipOutputStream(File.Create(file)))
				{
					zs.Finish();
				}
				fi.Refresh();
			}
			this.ReadOnly = fi.IsReadOnly;
			// Opened for writing unless read-only: the data source saves into it in place (direct update).
			this.zFile = this.ReadOnly ? new ZipFile(file) : new ZipFile(File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.Read));
			this.OList = new XMLObjectList(this.ses);
			var entry = this.zFile.GetEntry(TreeListName);
			if (entry != null)
			{
				using (var s = this.zFile.GetInputStream(entry))
					this.OList.LoadFromStream(s);
			}
		}

		public string FileName { get { return this.file; } }

		public ZipFile GetZipFile()
		{
			return this.zFile;
		}
		#endregion

		#region open, save, close
		protected void SetUnsavedChange()
		{
			if (this.unsavedChange != null)
				this.unsavedChange();
		}

		/// <summary>Closes the ZIP without saving; ReOpen opens it again.</summary>
		public void CloseFile()
		{
			if (this.zFile != null)
			{
				this.zFile.Close();
				this.zFile = null;
			}
		}

		/// <summary>
		/// Opens another file (a copy of this one saved under a new name) and keeps the pending
		/// changes, so a following SaveFile writes them into it.
		/// </summary>
		public void ReOpen(string file)
		{
			this.CloseFile();
			XMLObjectList ol = this.OList;
			// Pending deletions are found again by name in the new file.
			this.Open(file);
			this.OList = ol;
			// Entries read from the old ZIP are found again by name in the new one.
			foreach (var ra in this.zDataList.Keys.ToList())
				this.RecArchChanged.Add(ra);
		}

		/// <summary>Writes every pending change into the ZIP.</summary>
		public void SaveFile()
		{
			if (this.ReadOnly)
				return;
			// In place, as the data source's own save does: the ZIP stays open for writing.
			this.zFile.BeginUpdate(new DiskArchiveStorage(this.zFile, FileUpdateMode.Direct));
			var streams = new List<Stream>();
			try
			{
				this.WriteChanges(streams);
				this.zFile.CommitUpdate();
			}
			finally
			{
				foreach (var s in streams)
					s.Dispose();
			}
			this.ToDelete.Clear();
			this.ToAdd.Clear();
			this.RecArchChanged.Clear();
		}

		private void WriteChanges(List<Stream> streams)
		{
			ZipEntry e;
			// Each name is deleted once: the ZIP counts every Delete of an entry, and a file whose
			// count is short loses its last entries when opened.
			var deleted = new HashSet<string>();
			foreach (ZipEntry ze in this.ToDelete)
			{
				e = this.zFile.GetEntry(ze.Name);
				if (e != null && deleted.Add(ze.Name))
					this.zFile.Delete(e);
			}
			// Packs and download infos changed in the temp folder.
			foreach (string f in this.ToAdd.Distinct())
			{
				string name = "UNI/" + f.Replace('\\', '/');
				e = this.zFile.GetEntry(name);
				if (e != null && deleted.Add(name))
					this.zFile.Delete(e);
				string path = this.dir + "\\" + f;
				if (File.Exists(path))
					this.zFile.Add(path, name);
			}
			// Pack lists.
			foreach (RecArch ra in this.RecArchChanged)
			{
				string name = "UNI/" + ra.Rec.Id.ToString() + "/" + ra.Arch.ToString() + "/" + PackListName;
				e = this.zFile.GetEntry(name);
				if (e != null)
					this.zFile.Delete(e);
				if (this.zDataList.TryGetValue(ra, out var list) && list.Count > 0)
				{
					foreach (var p in list)
						if (p.TimeIndexes == null)
							p.TimeIndexes = new byte[0];
					this.zFile.Add(new UniArchiveBinPackDS(list), name);
				}
			}
			// Archive definitions.
			if (this.rewriteArchDefs && this.archDefs != null)
			{
				foreach (var uad in this.archDefs)
				{
					string name = ArchDefDir + uad.Id.ToString() + "_" + uad.CRC.ToString() + ".xml";
					if (this.zFile.GetEntry(name) == null)
						this.zFile.Add(new ArchDefDS(uad), name);
				}
				this.rewriteArchDefs = false;
			}
			this.WriteData(this.ConfBinList, this.ConfList, "UNI/confData.bin", "UNI/conf.bin", ref this.rewriteCfgBin, ref this.rewriteCfg, streams);
			this.WriteData(this.StatusBinList, this.StatusList, "UNI/statusData.bin", "UNI/status.bin", ref this.rewriteStatusBin, ref this.rewriteStatus, streams);
			var ms = this.SaveVirtualToFile(this.zFile);
			if (ms != null)
				streams.Add(ms);
			this.WriteTickets(this.ticketToWrite, this.ticketsD, "/Comments.xml");
			this.WriteTickets(this.ticketGraphsToWrite, this.ticketsGraphsD, "/CommentsGraphs.xml");
			if (this.Users != null)
				this.SaveGroups();
			// The record tree.
			if (this.OList != null)
			{
				e = this.zFile.GetEntry(TreeListName);
				if (e != null)
					this.zFile.Delete(e);
				var tl = new MemoryStream();
				this.OList.WriteToStream(tl);
				tl.Position = 0;
				streams.Add(tl);
				this.zFile.Add(new StreamDS(tl), TreeListName);
			}
		}

		private void WriteTickets(List<RecArch> toWrite, Dictionary<RecArch, List<Ticket>> dict, string tName)
		{
			if (dict == null)
				return;
			foreach (var ra in toWrite)
			{
				string name = "UNI/" + ra.Rec.Id.ToString() + "/" + ra.Arch.ToString() + tName;
				var e = this.zFile.GetEntry(name);
				if (e != null)
					this.zFile.Delete(e);
				if (dict.TryGetValue(ra, out var list) && list.Count > 0)
					this.zFile.Add(new XmlSerializerDS(list, TicketSerializer), name);
			}
			toWrite.Clear();
		}

		/// <summary>
		/// Saves, lets AddFilesToEnd add its files, closes the ZIP and removes the temp folder.
		/// </summary>
		public override void Finish()
		{
			if (this.zFile == null)
				return;
			if (!this.ReadOnly)
			{
				this.SaveFile();
				if (this.AddFilesToEnd != null)
				{
					this.zFile.BeginUpdate();
					this.AddFilesToEnd(this.zFile);
					this.zFile.CommitUpdate();
				}
			}
			this.Close();
		}

		/// <summary>Closes the ZIP without saving and removes the temp folder; GetZipFile still names the closed file.</summary>
		public override void Close()
		{
			foreach (var list in this.zDataList.Values)
				foreach (var p in list)
					p.CloseStream();
			this.zFile?.Close();
			try
			{
				if (this.dir != null && Directory.Exists(this.dir))
					Directory.Delete(this.dir, true);
				// Paths joined with backslashes are plain names beside the folder on systems
				// whose separator is the slash.
				string parent = Path.GetDirectoryName(this.dir);
				string prefix = Path.GetFileName(this.dir) + "\\";
				if (parent != null && Path.DirectorySeparatorChar != '\\' && Directory.Exists(parent))
					foreach (var f in Directory.GetFileSystemEntries(parent, prefix + "*"))
					{
						if (File.Exists(f))
							File.Delete(f);
						else
							Directory.Delete(f, true);
					}
			}
			catch (Exception ex)
			{
				log.Warn("Temp folder of the data file not removed", ex);
			}
		}

		/// <summary>Unpacks one entry to the given path of the temp folder.</summary>
		private void DecompressFile(ZipEntry entry, string fName)
		{
			string fol = Path.GetDirectoryName(fName);
			if (!string.IsNullOrEmpty(fol) && !Directory.Exists(fol))
				Directory.CreateDirectory(fol);
			using (var zs = this.zFile.GetInputStream(entry))
			using (var fs = File.Create(fName))
				zs.CopyTo(fs);
		}
		#endregion

		#region packs
		private string PackName(RecArch ra, DateTime time)
		{
			return ra.Rec.Id.ToString() + "\\" + ra.Arch.ToString() + "\\" + time.ToString("yyyy-MM-dd-HH-mm-ss-fff") + ".arch";
		}

		/// <summary>Reads the pack list of one record and archive, ordered by start time.</summary>
		private List<UniArchiveBinPack> ReadPack(RecArch ra)
		{
			var list = new List<UniArchiveBinPack>();
			var entry = this.zFile == null ? null : this.zFile.GetEntry("UNI/" + ra.Rec.Id.ToString() + "/" + ra.Arch.ToString() + "/" + PackListName);
			if (entry == null)
				return list;
			byte[] data;
			using (var s = this.zFile.GetInputStream(entry))
			using (var ms = new MemoryStream())
			{
				s.CopyTo(ms);
				data = ms.ToArray();
			}
			ByteArray ba = new ByteArray(data);
			UniArchiveBinPack p;
			while ((p = UniArchiveBinPack.FromByteArray(ba, ra.Rec, ra.Arch)) != null)
			{
				p.ArchDef = this.FindArchiveDefByID(p.ArchDef.Id);
				list.Add(p);
			}
			list.Sort(UniArchiveBinPack.timeComparer);
			return list;
		}

		private List<UniArchiveBinPack> GetBinPacks(RecArch ra)
		{
			if (!this.zDataList.TryGetValue(ra, out var list))
			{
				list = this.ReadPack(ra);
				this.zDataList.Add(ra, list);
			}
			return list;
		}

		/// <summary>
		/// Opens the data of one pack in the temp folder, unpacking it from the ZIP first; a pack
		/// that is neither there nor in the ZIP is made empty when opened for writing.
		/// </summary>
		private Stream GetPackStream(RecArch ra, DateTime time, FileAccess access, FileShare share)
		{
			string f = this.PackName(ra, time);
			if (!this.Decompress(f) && access == FileAccess.Read)
				return new MemoryStream(new byte[0], false);
			string path = this.dir + "\\" + f;
			string fol = Path.GetDirectoryName(path);
			if (access != FileAccess.Read && !string.IsNullOrEmpty(fol) && !Directory.Exists(fol))
				Directory.CreateDirectory(fol);
			return new FileStream(path, access == FileAccess.Read ? FileMode.Open : FileMode.OpenOrCreate, access, share);
		}

		public override IList<UniArchiveBinPack> GetBinPacks(SmpMeasNameDB rec, byte arch, DateRange range, Session s)
		{
			var list = this.GetBinPacks(new RecArch(rec, arch));
			if (range == null)
				return list.Select(a => a.Clone()).ToList();
			return list.Where(a => a.endTime >= range.DateMin && a.key.Time <= range.DateMax).Select(a => a.Clone()).ToList();
		}

		/// <summary>
		/// Same rules as the database store: rows are added to the pack that holds the time or to
		/// the neighbour with the same definition and period; a pack of another kind there gives
		/// null with from/to set to its span.
		/// </summary>
		public override UniArchiveBinPack BinPackToWrite(SmpMeasNameDB rec, byte archID, DateTime time, ref DateTime from, ref DateTime to, UniArchiveDefinition uad, uint period, Session s, object txContext, bool directFS, bool DBReload, ref int savedOtherUTD, ref uint savedOtherPeriod)
		{
			RecArch ra = new RecArch(rec, archID);
			var list = this.GetBinPacks(ra);
			UniArchiveBinPack prevBP = null, nextBP = null, curBP = null;
			for (int i = list.Count - 1; i >= 0; i--)
			{
				var a = list[i];
				if (a.key.Time <= time && a.endTime > from)
				{
					if (time <= a.endTime)
					{
						curBP = a;
						if (i > 0 && list[i - 1].endTime > from)
							prevBP = list[i - 1];
					}
					else
						prevBP = a;
					break;
				}
			}
			foreach (var a in list)
			{
				if (a.key.Time > time && a.key.Time <= to)
				{
					nextBP = a;
					break;
				}
			}
			UniArchiveBinPack arch = null;
			if (curBP != null)
			{
				if (curBP.Period == period && SameUAD(curBP, uad))
				{
					arch = curBP;
					if (curBP.key.Time < from || curBP.endTime > to)
					{
						from = curBP.key.Time.AddMilliseconds(-1);
						to = curBP.endTime;
					}
				}
				else
				{
					from = curBP.key.Time.AddMilliseconds(-1);
					to = curBP.endTime;
					savedOtherUTD = curBP.ArchDef.Id;
					savedOtherPeriod = curBP.Period;
					return null;
				}
			}
			else if (prevBP != null && SameUAD(prevBP, uad) && prevBP.Period == period && prevBP.key.Time > from)
				arch = prevBP;
			else if (nextBP != null && SameUAD(nextBP, uad) && nextBP.Period == period && nextBP.endTime <= to)
				arch = nextBP;
			if (prevBP != null && prevBP != arch) { from = prevBP.endTime; }
			if (nextBP != null && nextBP != arch) { to = nextBP.key.Time.AddMilliseconds(-1); }

			if (arch == null)
			{
				arch = new UniArchiveBinPack(s)
				{
					key = new UniArchiveKey() { measName = rec, ArchID = archID, Time = time },
					ArchDef = uad,
					Count = 0,
					endTime = time,
					Period = period,
				};
				// A pack file left from an earlier pack with the same start is emptied.
				string f = this.dir + "\\" + this.PackName(ra, time);
				if (File.Exists(f))
					File.Delete(f);
			}
			var stream = this.GetPackStream(ra, arch.key.Time, FileAccess.ReadWrite, FileShare.None);
			stream.Seek(0, SeekOrigin.End);
			arch.stream = stream;
			return arch;
		}

		/// <summary>
		/// Stores the written pack under its (possibly new) start time in the pack list; the file
		/// goes into the ZIP on the next save.
		/// </summary>
		public override void CommitBinPack(UniArchiveBinPack pack, DateTime newKeyTime, Session s)
		{
			pack.CloseStream();
			RecArch ra = new RecArch(pack.key.measName, pack.key.ArchID);
			var list = this.GetBinPacks(ra);
			string oldName = this.PackName(ra, pack.key.Time);
			list.RemoveAll(a => a.key.Time == pack.key.Time);
			if (newKeyTime != pack.key.Time)
			{
				string newName = this.PackName(ra, newKeyTime);
				string np = this.dir + "\\" + newName;
				if (File.Exists(np))
					File.Delete(np);
				File.Move(this.dir + "\\" + oldName, np);
				this.ToAdd.Remove(oldName);
				var e = this.zFile.GetEntry("UNI/" + oldName.Replace('\\', '/'));
				if (e != null && !this.ToDelete.Contains(e))
					this.ToDelete.Add(e);
				pack.key.Time = newKeyTime;
				oldName = newName;
			}
			if (pack.TimeIndexes == null)
				pack.TimeIndexes = new byte[0];
			list.Add(pack.Clone(Session.DefaultSession));
			list.Sort(UniArchiveBinPack.timeComparer);
			if (!this.ToAdd.Contains(oldName))
				this.ToAdd.Add(oldName);
			this.RecArchChanged.Add(ra);
			this.SetUnsavedChange();
		}

		/// <summary>
		/// Removes the rows of the range from every pack of the records under obj (all archives
		/// when archive is negative); a null range removes the packs whole.
		/// </summary>
		public void RemoveByRange(IInstrumentList obj, DateRange range, int archive)
		{
			SmpMeasNameDB[] recs;
			if (obj is SmpMeasNameDB)
				recs = new SmpMeasNameDB[] { obj as SmpMeasNameDB };
			else if (obj is SmpIdentifyDB)
				recs = OList.GetRecord(obj as SmpIdentifyDB);
			else if (obj is SmpObjectDB)
				recs = OList.GetRecord(obj as SmpObjectDB);
			else
				recs = OList.GetRecord((SmpObjectDB)null);
			foreach (var rec in recs)
			{
				for (int a = 0; a < 256; a++)
				{
					if (archive >= 0 && a != archive)
						continue;
					RecArch ra = new RecArch(rec, (byte)a);
					if (archive < 0 && !this.zDataList.ContainsKey(ra) && this.zFile.GetEntry("UNI/" + rec.Id.ToString() + "/" + a.ToString() + "/" + PackListName) == null)
						continue;
					var list = this.GetBinPacks(ra);
					foreach (var p in list.ToList())
					{
						bool all;
						bool something;
						all = p.RemoveAllByTime(range, out something);
						if (!something)
							continue;
						string f = this.PackName(ra, p.key.Time);
						if (!all)
						{
							using (var rs = this.GetPackStream(ra, p.key.Time, FileAccess.Read, FileShare.ReadWrite))
							using (var ws = new FileStream(this.dir + "\\" + f, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
							{
								p.PrepareBA(rs);
								p.RemoveStreamByTime(range, out all, ws);
								p.stream = null;
							}
						}
						var e = this.zFile.GetEntry("UNI/" + f.Replace('\\', '/'));
						if (e != null && !this.ToDelete.Contains(e))
							this.ToDelete.Add(e);
						if (all)
						{
							list.Remove(p);
							this.ToAdd.Remove(f);
							if (File.Exists(this.dir + "\\" + f))
								File.Delete(this.dir + "\\" + f);
						}
						else if (!this.ToAdd.Contains(f))
							this.ToAdd.Add(f);
						this.RecArchChanged.Add(ra);
					}
					this.RemoveDownloadInfo(rec, (byte)a, range, Session.DefaultSession);
				}
			}
			this.SetUnsavedChange();
		}

		public override DateRange GetDateRange(IInstrumentList objekt, byte arch)
		{
			SmpMeasNameDB[] recs;
			if (objekt is SmpMeasNameDB)
				recs = new SmpMeasNameDB[] { objekt as SmpMeasNameDB };
			else if (objekt is SmpIdentifyDB)
				recs = OList.GetRecord(objekt as SmpIdentifyDB);
			else if (objekt is SmpObjectDB)
				recs = OList.GetRecord(objekt as SmpObjectDB);
			else
				return null;
			DateTime min = DateTime.MaxValue, max = DateTime.MinValue;
			foreach (var rec in recs)
			{
				foreach (var p in this.GetBinPacks(new RecArch(rec, arch)))
				{
					if (p.Count == 0)
						continue;
					if (p.key.Time < min) min = p.key.Time;
					if (p.endTime > max) max = p.endTime;
				}
			}
			if (min > max)
			{
				// A virtual record has no packs: the range of its first source (as UniDataStoreDB gives it).
				VirtualArch va = objekt is SmpMeasNameDB r && r.identifyDB.PropsTypeDB == EPropsType.Virtual ? this.GetVirtualArchive(r, arch, r.Session) : null;
				return va != null && va.UsedRecs != null && va.UsedRecs.Count > 0 ? GetDateRange(va.UsedRecs[0].Rec, va.UsedRecs[0].Arch) : null;
			}
			return new DateRange(min, max);
		}
		#endregion

		#region archive definitions
		private void ReadArchDefs()
		{
			if (this.archDefs != null)
				return;
			var list = new List<ZipEntryIDCRC>();
			if (this.zFile != null)
			{
				foreach (ZipEntry ze in this.zFile)
				{
					if (!ze.IsFile || !ze.Name.StartsWith(ArchDefDir) || !ze.Name.EndsWith(".xml"))
						continue;
					string[] n = ze.Name.Substring(ArchDefDir.Length, ze.Name.Length - ArchDefDir.Length - 4).Split('_');
					if (n.Length != 2 || !int.TryParse(n[0], out int id) || !uint.TryParse(n[1], out uint crc))
						continue;
					var z = new ZipEntryIDCRC() { Entry = ze, ID = id, CRC = crc };
					z.SetArchiveDef(this.zFile);
					list.Add(z);
				}
			}
			list.Sort(ZipEntryIDCRC.comparerID);
			this.archDefs = list.Select(a => a.AD).ToList();
		}

		private UniArchiveDefinition FindArchiveDefByID(int id)
		{
			this.ReadArchDefs();
			var uad = this.archDefs.FirstOrDefault(a => a.Id == id);
			if (uad != null && uad.tbd == null && uad.TypeXML != null)
			{
				uad.tbd = UniTypeDescription.Deserialize(uad.TypeXML);
				uad.tbd.CheckProps();
			}
			return uad;
		}

		/// <summary>
		/// An identical definition (same CRC and text) already in the file is reused; a new one
		/// gets the next free Id.
		/// </summary>
		public override UniArchiveDefinition SaveArchiveDef(UniArchiveDefinition nua)
		{
			this.ReadArchDefs();
			nua.NormalizeXML();
			nua.UpdateCRCByTypeXML();
			foreach (var old in this.archDefs)
			{
				if (old.CRC == nua.CRC && old.TypeXML == nua.TypeXML)
				{
					if (nua.tbd != null)
						old.tbd = nua.tbd;
					return old;
				}
			}
			var uad = new UniArchiveDefinition() { Id = this.archDefs.Count == 0 ? 1 : this.archDefs.Max(a => a.Id) + 1, TypeXML = nua.TypeXML, CRC = nua.CRC, tbd = nua.tbd };
			this.archDefs.Add(uad);
			this.rewriteArchDefs = true;
			this.SetUnsavedChange();
			return uad;
		}

		public override List<UniArchiveDefinition> GetArchDefs(SmpMeasNameDB rec, byte arch, DateRange range)
		{
			var ret = new List<UniArchiveDefinition>();
			// A virtual archive's rows are of its own definition (as UniDataStoreDB gives it).
			VirtualArch va = this.GetVirtualArchive(rec, arch, rec.Session);
			if (va != null && va.ArchDef != null)
			{
				ret.Add(va.ArchDef);
				return ret;
			}
			foreach (var p in this.GetBinPacks(rec, arch, range, this.ses))
				if (p.ArchDef != null && !ret.Contains(p.ArchDef))
					ret.Add(p.ArchDef);
			return ret;
		}
		#endregion

		#region records
		/// <summary>
		/// Adds the record (with its device and object) to the tree of the file and returns the
		/// tree's record: an equal record already there is returned instead of the one given.
		/// </summary>
		public override SmpMeasNameDB SaveRecord(SmpMeasNameDB record)
		{
			var recT = this.OList.AddRecord(record);
			this.SetUnsavedChange();
			return recT.Record;
		}
		#endregion

		#region configurations and status
		/// <summary>
		/// Configurations (or status) of each record: a record without any reads as null, and a
		/// null list is not kept (the record has none), as the deep copy expects.
		/// </summary>
		private class RecLists<T> : Dictionary<SmpMeasNameDB, List<T>>
		{
			public new List<T> this[SmpMeasNameDB rec] { get { return this.TryGetValue(rec, out var l) ? l : null; } set { base[rec] = value; } }
			public new void Add(SmpMeasNameDB rec, List<T> l) { if (l != null) base.Add(rec, l); }
		}

		private void ReadConfs()
		{
			this.ReadData<UniConfig, UniConfigBin>("UNI/confData.bin", "UNI/conf.bin", ref this.ConfBinList, ref this.ConfList, ref this.rewriteCfgBin, ref this.rewriteCfg);
		}

		private void ReadStatus()
		{
			this.ReadData<UniStatus, UniStatusBin>("UNI/statusData.bin", "UNI/status.bin", ref this.StatusBinList, ref this.StatusList, ref this.rewriteStatusBin, ref this.rewriteStatus);
		}

		/// <summary>
		/// Reads a list of configurations (or status) once: the data entry holds the blobs as
		/// [u32 length][Id, CRC, data], the list entry 20 bytes per item (time, record Id,
		/// description Id, data Id).
		/// </summary>
		private void ReadData<T, TBin>(string dataName, string listName, ref List<TBin> binList, ref RecLists<T> list, ref bool rewriteBin, ref bool rewrite)
		{
			if (list != null)
				return;
			binList = new List<TBin>();
			list = new RecLists<T>();
			rewriteBin = false;
			rewrite = false;
			var bins = new Dictionary<int, object>();
			var entry = this.zFile.GetEntry(dataName);
			if (entry != null)
			{
				using (var s = this.zFile.GetInputStream(entry))
				using (var br = new BinaryReader(s))
				{
					for (long cum = 0; cum < entry.Size;)
					{
						uint l = br.ReadUInt32();
						var ba = new ByteArray(br.ReadBytes((int)l));
						cum += 4 + l;
						object bin = typeof(TBin) == typeof(UniConfigBin) ? (object)new UniConfigBin(ba, this.ses) : new UniStatusBin(ba, this.ses);
						binList.Add((TBin)bin);
						bins[typeof(TBin) == typeof(UniConfigBin) ? ((UniConfigBin)bin).Id : ((UniStatusBin)bin).Id] = bin;
					}
				}
			}
			entry = this.zFile.GetEntry(listName);
			if (entry == null)
				return;
			var records = new Dictionary<int, SmpMeasNameDB>();
			foreach (var r in this.OList.GetRecord((SmpObjectDB)null))
				records[r.Id] = r;
			using (var s = this.zFile.GetInputStream(entry))
			using (var br = new BinaryReader(s))
			{
				for (long cum = 0; cum + 20 <= entry.Size; cum += 20)
				{
					var ba = new ByteArray(br.ReadBytes(20));
					DateTime time = ba.read_DateTime();
					int recId = ba.read_s32();
					int descId = ba.read_s32();
					int dataId = ba.read_s32();
					if (!records.TryGetValue(recId, out var rec))
						continue;
					bins.TryGetValue(descId, out object desc);
					bins.TryGetValue(dataId, out object data);
					object item;
					if (typeof(T) == typeof(UniConfig))
						item = new UniConfig(this.ses) { key = new UniConfigKey { measName = rec, Time = time }, Description = desc as UniConfigBin, Data = data as UniConfigBin };
					else
						item = new UniStatus(this.ses) { key = new UniConfigKey { measName = rec, Time = time }, Description = desc as UniStatusBin, Data = data as UniStatusBin };
					if (!list.TryGetValue(rec, out var l))
						list.Add(rec, l = new List<T>());
					l.Add((T)item);
				}
			}
		}

		private void WriteData<T, TBin>(List<TBin> binList, Dictionary<SmpMeasNameDB, List<T>> list, string dataName, string listName, ref bool rewriteBin, ref bool rewrite, List<Stream> streams)
		{
			if (list == null || !(rewrite || rewriteBin))
				return;
			var ms = new MemoryStream();
			foreach (var b in binList)
			{
				byte[] bytes = b is UniConfigBin cb ? cb.ToByteArray().bytes : (b as UniStatusBin).ToByteArray().bytes;
				ms.Write(BitConverter.GetBytes((uint)bytes.Length), 0, 4);
				ms.Write(bytes, 0, bytes.Length);
			}
			this.ReplaceEntry(dataName, ms, streams);
			ms = new MemoryStream();
			foreach (var l in list.Values)
				foreach (var c in l)
				{
					byte[] bytes = c is UniConfig uc ? uc.ToByteArray().bytes : (c as UniStatus).ToByteArray().bytes;
					ms.Write(bytes, 0, bytes.Length);
				}
			this.ReplaceEntry(listName, ms, streams);
			rewrite = false;
			rewriteBin = false;
		}

		private void ReplaceEntry(string name, MemoryStream ms, List<Stream> streams)
		{
			var e = this.zFile.GetEntry(name);
			if (e != null)
				this.zFile.Delete(e);
			ms.Position = 0;
			streams.Add(ms);
			this.zFile.Add(new StreamDS(ms), name);
		}

		protected override UniConfig FindConf(SmpMeasNameDB rec, DateTime time, Session s)
		{
			this.ReadConfs();
			return this.ConfList.TryGetValue(rec, out var l) ? l.FirstOrDefault(a => a.key.Time == time) : null;
		}

		protected override List<UniConfigBin> FindConfData(uint CRC, Session s)
		{
			this.ReadConfs();
			return this.ConfBinList.Where(a => a.CRC == CRC).ToList();
		}

		protected override UniConfigBin SaveConfDataDS(UniConfigBin cfg)
		{
			this.ReadConfs();
			cfg.Id = this.ConfBinList.Count == 0 ? 1 : this.ConfBinList.Max(a => a.Id) + 1;
			this.ConfBinList.Add(cfg);
			this.rewriteCfgBin = true;
			return cfg;
		}

		protected override UniConfig SaveConfDS(UniConfig cfg)
		{
			this.ReadConfs();
			if (!this.ConfList.TryGetValue(cfg.key.measName, out var l))
				this.ConfList.Add(cfg.key.measName, l = new List<UniConfig>());
			if (!l.Contains(cfg))
			{
				l.Add(cfg);
				l.Sort(UniConfig.comparerTime);
			}
			this.rewriteCfg = true;
			this.SetUnsavedChange();
			return cfg;
		}

		public override IList<UniConfig> GetConfs(SmpMeasNameDB rec, DateRange range, Session s)
		{
			this.ReadConfs();
			if (!this.ConfList.TryGetValue(rec, out var l))
				return new List<UniConfig>();
			return InForce(l, range, a => a.key.Time);
		}

		public override UniConfig GetConf(SmpMeasNameDB rec, DateTime time, Session s)
		{
			return this.GetConf(rec, time, out DateTime next, s);
		}

		/// <summary>
		/// The configuration in force at the time, else the earliest later one; null only when
		/// the record has none.
		/// </summary>
		public override UniConfig GetConf(SmpMeasNameDB rec, DateTime time, out DateTime nextCfgTime, Session s)
		{
			this.ReadConfs();
			nextCfgTime = DateTime.MaxValue;
			if (!this.ConfList.TryGetValue(rec, out var l) || l.Count == 0)
				return null;
			int i = l.FindLastIndex(a => a.key.Time <= time);
			if (i < 0)
				i = 0;
			if (i + 1 < l.Count)
				nextCfgTime = l[i + 1].key.Time;
			return l[i];
		}

		protected override UniStatus FindStatus(SmpMeasNameDB rec, DateTime time)
		{
			this.ReadStatus();
			return this.StatusList.TryGetValue(rec, out var l) ? l.FirstOrDefault(a => a.key.Time == time) : null;
		}

		protected override List<UniStatusBin> FindStatusData(uint CRC, Session s)
		{
			this.ReadStatus();
			return this.StatusBinList.Where(a => a.CRC == CRC).ToList();
		}

		protected override UniStatusBin SaveStatusDataDS(UniStatusBin cfg)
		{
			this.ReadStatus();
			cfg.Id = this.StatusBinList.Count == 0 ? 1 : this.StatusBinList.Max(a => a.Id) + 1;
			this.StatusBinList.Add(cfg);
			this.rewriteStatusBin = true;
			return cfg;
		}

		protected override UniStatus SaveStatusDS(UniStatus cfg)
		{
			this.ReadStatus();
			if (!this.StatusList.TryGetValue(cfg.key.measName, out var l))
				this.StatusList.Add(cfg.key.measName, l = new List<UniStatus>());
			if (!l.Contains(cfg))
			{
				l.Add(cfg);
				l.Sort(UniStatus.comparerTime);
			}
			this.rewriteStatus = true;
			this.SetUnsavedChange();
			return cfg;
		}

		public override IList<UniStatus> GetStatus(SmpMeasNameDB rec, DateRange range, Session s)
		{
			this.ReadStatus();
			if (!this.StatusList.TryGetValue(rec, out var l))
				return new List<UniStatus>();
			return InForce(l, range, a => a.key.Time);
		}

		public override UniStatus GetStatus(SmpMeasNameDB rec, DateTime time)
		{
			this.ReadStatus();
			if (!this.StatusList.TryGetValue(rec, out var l))
				return null;
			return l.LastOrDefault(a => a.key.Time <= time);
		}

		public override IList<UniStatus> GetStatus(SmpMeasNameDB rec, int MaxCnt, bool asc)
		{
			this.ReadStatus();
			if (!this.StatusList.TryGetValue(rec, out var l))
				return new List<UniStatus>();
			IEnumerable<UniStatus> r = asc ? l : Enumerable.Reverse(l);
			return (MaxCnt > 0 ? r.Take(MaxCnt) : r).ToList();
		}

		public override void ClearStatus(SmpMeasNameDB rec)
		{
			this.ReadStatus();
			if (this.StatusList.Remove(rec))
			{
				this.rewriteStatus = true;
				this.SetUnsavedChange();
			}
		}

		/// <summary>Drops the status blobs no status refers to.</summary>
		public override void DeleteUnusedStatus(Session s)
		{
			this.ReadStatus();
			var used = new HashSet<UniStatusBin>();
			foreach (var l in this.StatusList.Values)
				foreach (var st in l)
				{
					if (st.Data != null) used.Add(st.Data);
					if (st.Description != null) used.Add(st.Description);
				}
			if (this.StatusBinList.RemoveAll(a => !used.Contains(a)) > 0)
				this.rewriteStatusBin = true;
		}

		/// <summary>
		/// Items of a time-ordered list in force over the range, as the database store gives
		/// them: those inside it, led by the one in force at its start; with none inside, the last
		/// before it or else the first after it.
		/// </summary>
		private static List<T> InForce<T>(List<T> l, DateRange range, Func<T, DateTime> time)
		{
			if (range == null)
				return l.ToList();
			var ret = l.Where(a => time(a) >= range.DateMin && time(a) <= range.DateMax).ToList();
			if (ret.Count == 0 || time(ret[0]) > range.DateMin)
			{
				var before = l.LastOrDefault(a => time(a) < range.DateMin);
				if (before != null)
					ret.Insert(0, before);
			}
			if (ret.Count == 0)
			{
				var after = l.FirstOrDefault(a => time(a) > range.DateMax);
				if (after != null)
					ret.Add(after);
			}
			return ret;
		}
		#endregion

		#region tickets
		public override int GetTicketCount(SmpMeasNameDB record, byte archive, int tableGraf)
		{
			int n = 0;
			if (tableGraf != 2)
				n += this.GetTicketsRecArch(record, archive, false).Count;
			if (tableGraf != 1)
				n += this.GetTicketsRecArch(record, archive, true).Count;
			return n;
		}
		#endregion

		public override string ToString()
		{
			return this.file;
		}

		/// <summary>Whether the user has a role of its own in the group.</summary>
		private bool User_Group_Role(Guid user, GroupF g)
		{
			return g.Roles != null && g.Roles.Any(r => r.Users != null && r.Users.Contains(user));
		}

		internal class RoleF
		{
			public Guid ID;
			public List<Guid> Users;
			public List<Guid> UsersG;
		}
	}
}
