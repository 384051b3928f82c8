/*
 * Abstract base of the stores. Storage operations every store must provide are declared abstract.
 * User, group and configuration edits are declared virtual and throw NotSupportedException unless
 * a store overrides them. On top of these hooks it implements shared logic: saving configurations
 * and statuses so that equal blobs are stored once and one entry per record and time remains,
 * reading a single archive row inside a transaction, computing the spans with and without data
 * from an archive's bin packs, and overloads that fall back to Session.DefaultSession.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DevExpress.Xpo;
using QUADETOR.Types;
using QUADETOR.Structures;
using log4net;

namespace ENVIS.Model
{
	/// <summary>
	/// Base of the two stores of universal archives, users, groups and configurations: the data
	/// file (UniDataStoreFile) and the SQL Server database (UniDataStoreDB).
	/// </summary>
	public abstract partial class UniDataStore
	{
		/// <summary>
		/// Protected and static, so every derived store logs under this base type's name.
		/// </summary>
		protected static readonly ILog log = LogManager.GetLogger(typeof(UniDataStore));

		protected UniDataStore(Guid envisUser, string eUser, string ePsw)
		{
			this.UserID = envisUser;
			this.eUser = eUser;
			this.ePsw = ePsw;
		}

		/// <summary>Signed-in ENVIS user, Guid.Empty when none.</summary>
		public Guid UserID;
		/// <summary>
		/// Credentials the store was opened with, readable and replaceable through EUser and EPsw.
		/// </summary>
		protected string eUser;
		protected string ePsw;

		// Users, groups and configurations: the data file store keeps them itself; the database store
		// has only the reads and role changes it overrides, so the other edits are refused there.
		public virtual bool AddCfgConnection(Guid group, Guid cfg, Session session) { throw new NotSupportedException(); }
		public virtual Guid AddCfgCopy(Guid sourceCfg, Guid gParent, Guid user, Session session) { throw new NotSupportedException(); }
		public virtual void AddDeepCopy(Guid gParent, Guid user, Guid[] groups, Guid[] settings, Guid[] files, Session session, Func<bool> cancel, ReportCopyProgressDelegate reportProgress = null) { throw new NotSupportedException(); }
		public virtual bool AddGroupConnection(Guid gParent, Guid gChild, Session session) { throw new NotSupportedException(); }
		public virtual string AddGroupWithID(Guid id, string name, Session session) { throw new NotSupportedException(); }
		public virtual Guid AddShallowCopy(Guid sourceGroup, Guid gParent, Session session) { throw new NotSupportedException(); }
		public virtual Guid AddSubGroup(string name, Guid gParent, Session session, int recID = -1) { throw new NotSupportedException(); }
		public virtual int AddUnassignedRecordsToGroup(Guid gParent, Session session) { throw new NotSupportedException(); }
		public virtual bool AddUser(UserInfo user, Session session, out UserInfo alreadyExistsUser) { throw new NotSupportedException(); }
		public virtual Guid AddUser(string user, string psw, Session session, out bool alreadyExists) { throw new NotSupportedException(); }
		public virtual Guid AddUserGroup(string name, Guid gUser, Guid gRole, Session session) { throw new NotSupportedException(); }
		public virtual Guid AddUserGroupCopy(Guid sourceGroup, Guid gUser, Guid gRole, Session session) { throw new NotSupportedException(); }
		public virtual bool AddUserToExistingGroup(Guid gGroup, Guid gUser, Guid gRole, Session session) { throw new NotSupportedException(); }
		/// <summary>
		/// Returns a context object that FindRow hands to GetStreamToRead as txContext and then
		/// closes with CommitTransaction on the same session. The G variants form their own set of
		/// begin, commit and rollback.
		/// </summary>
		public abstract object BeginTransaction(Session s);
		public abstract object BeginTransactionG(Session s);
		public abstract UniArchiveBinPack BinPackToWrite(SmpMeasNameDB rec, byte archID, DateTime time, ref DateTime from, ref DateTime to, UniArchiveDefinition uad, uint period, Session s, object txContext, bool directFS, bool DBReload, ref int savedOtherUTD, ref uint savedOtherPeriod);
		public abstract bool CanCreateUser(Session session);
		public virtual bool ChangePassword(Guid userID, string userName, string oldPassword, string newPassword, Session session) { throw new NotSupportedException(); }
		public abstract void ChangeRoles(IEnumerable<Role> roles, Session session);
		public virtual void ChangeUserGroupRoleForGroup(Guid gGroup, IEnumerable<(Guid, Guid)> remove, IEnumerable<(Guid, Guid)> add, Session session) { throw new NotSupportedException(); }
		public virtual void ChangeUserRoleForGroup(Guid gGroup, IEnumerable<(Guid gUser, Guid gRole)> remove, IEnumerable<(Guid gUser, Guid gRole)> add, Session session) { throw new NotSupportedException(); }
		public abstract void ClearStatus(SmpMeasNameDB rec);
		public virtual void Close() { }
		public abstract void CommitBinPack(UniArchiveBinPack pack, DateTime newKeyTime, Session s);
		public abstract void CommitTransaction(Session s);
		public abstract void CommitTransactionG(Session s);
		public virtual bool DeleteGroup(Guid gID, Session session) { throw new NotSupportedException(); }
		public abstract void DeleteUnusedStatus(Session s);
		public abstract bool ExistSomeArchives(IInstrumentList objekt, byte arch, DateRange range, Session s);
		public abstract bool ExistSomeDownloadInfo(IInstrumentList objekt, byte arch, DateRange range, Session s);
		public abstract UniArchiveBinPack FindBinPack(SmpMeasNameDB rec, byte arch, bool Descending, DateTime time, Session s);
		protected abstract UniConfig FindConf(SmpMeasNameDB rec, DateTime time, Session s);
		/// <summary>
		/// May return several blobs, since different contents can share a CRC; SaveConfData
		/// compares their bytes before reusing one.
		/// </summary>
		protected abstract List<UniConfigBin> FindConfData(uint CRC, Session s);
		protected abstract UniStatus FindStatus(SmpMeasNameDB rec, DateTime time);
		protected abstract List<UniStatusBin> FindStatusData(uint CRC, Session s);
		public virtual void Finish() { }
		public abstract GroupInfo GetAllGroupInfos(Guid rootID, Session session, out List<User> users);
		public abstract List<UniArchiveDefinition> GetArchDefs(SmpMeasNameDB rec, byte arch, DateRange range);
		public abstract IList<UniArchiveBinPack> GetBinPacks(SmpMeasNameDB rec, byte arch, DateRange range, Session s);
		public virtual List<Guid> GetCfgUserDefault(Guid user, Session session) { throw new NotSupportedException(); }
		public virtual Guid GetCfgUserDefault(Guid user, CfgTypeEnum type, Session session) { throw new NotSupportedException(); }
		public abstract UniConfig GetConf(SmpMeasNameDB rec, DateTime time, Session s);
		public abstract UniConfig GetConf(SmpMeasNameDB rec, DateTime time, out DateTime nextCfgTime, Session s);
		public abstract IList<UniConfig> GetConfs(SmpMeasNameDB rec, DateRange range, Session s);
		public abstract DateRange GetDateRange(IInstrumentList objekt, byte arch);
		public virtual string GetFunctionName(FuncName fnc) { throw new NotSupportedException(); }
		public virtual GroupInfo GetGroupInfos(Guid ID, InfoFilter filter, Session session, out List<User> users, out List<Group> groups, out List<GroupLink> links, out Dictionary<Guid, CfgInfo> cfgDir) { throw new NotSupportedException(); }
		public abstract Role[] GetRoles(ICollection<Guid> roleIDs, Session session);
		public abstract Guid GetRoot(Guid user, Session session);
		public abstract UniStatus GetStatus(SmpMeasNameDB rec, DateTime time);
		public abstract IList<UniStatus> GetStatus(SmpMeasNameDB rec, DateRange range, Session s);
		public abstract IList<UniStatus> GetStatus(SmpMeasNameDB rec, int MaxCnt, bool asc);
		public abstract Stream GetStreamToRead(UniArchiveBinPack pack, Session session, object txContext);
		public abstract Dictionary<TicketKey, List<Ticket>> GetTableTickets(SmpMeasNameDB record, byte archive);
		public abstract List<Ticket> GetTableTickets(SmpMeasNameDB record, byte archive, string Column, DateTime From, DateTime To);
		public abstract int GetTicketCount(SmpMeasNameDB record, byte archive, int tableGraf);
		public abstract List<Ticket> GetTickets(SmpMeasNameDB record, byte archive, DateTime CreateTime);
		public abstract List<Ticket> GetTickets(Session s, List<SmpMeasNameDB> records, int archive, int tableGraf, DateRange range, TicketsOrderE rangeFilter, TicketStatus status, string reader, bool readed, int maxCount, TicketsOrderE order, bool ascending);
		public virtual List<UserGroup> GetUserGroups(Session session) { throw new NotSupportedException(); }
		public virtual HashSet<Guid> GetUserGroupsForUser(Guid userId, Session session) { throw new NotSupportedException(); }
		public abstract UserK[] GetUserK(IEnumerable<string> users, Session session);
		public abstract UserK[] GetUserK(IEnumerable<Guid> users, Session session);
		public virtual List<UserInfo> GetUsersInfo(Session session) { throw new NotSupportedException(); }
		public abstract VirtualArch GetVirtualArchive(SmpMeasNameDB record, byte archive, Session s);
		public abstract IList<VirtualArch> GetVirtualArchives(SmpMeasNameDB record, Session s);
		public abstract bool HasPermission(Guid[] groupPath, Guid user, Guid permission, Session session);
		public abstract bool Import(List<GroupInfo> groups, MessagesImportI msg, UniDataStore ds, Session dsS, Session s);
		public abstract bool ImportTicket(Ticket ticket, Session s, bool Check);
		public abstract IEnumerable LoadDownloadInfo(SmpMeasNameDB record, byte arch, DateRange range, Session s);
		public abstract Guid Login(string ENVISUser, byte[] ENVISPasswordHash, Session session);
		public virtual DateTime ModifyCfgData(Guid cID, byte[] data, IEnumerable<Guid> newInternalCfgs, Guid user, Session session) { throw new NotSupportedException(); }
		public virtual DateTime ModifyCfgState(Guid cID, CfgResultEnum result, byte[] state, Guid user, Session session) { throw new NotSupportedException(); }
		public virtual bool ModifyUser(UserInfo user, Session session) { throw new NotSupportedException(); }
		public virtual void ModifyUserGroups(IEnumerable<UserGroup> userGroups, Session session) { throw new NotSupportedException(); }
		public virtual Dictionary<Guid, CfgData> ReadCfgData(HashSet<Guid> cID, Session session) { throw new NotSupportedException(); }
		public virtual CfgData ReadCfgData(Guid cID, bool readMainCfgOnly, bool readUsers, Session session) { throw new NotSupportedException(); }
		public abstract bool ReloadTicket(Ticket ticket, out bool deleted);
		public abstract void RemoveByDate(SmpMeasNameDB record, byte archive, DateRange range);
		public virtual bool RemoveCfgConnection(Guid group, Guid cfg, bool removeCfgIfUnused, Session session) { throw new NotSupportedException(); }
		public virtual bool RemoveCfgUserDefault(Guid cID, Guid user, Session session) { throw new NotSupportedException(); }
		public abstract void RemoveDownloadInfo(SmpMeasNameDB record, byte arch, DateRange range, Session s);
		public virtual bool RemoveGroupConnection(Guid gParent, Guid gChild, bool removeUnusedChildGroups, Session session) { throw new NotSupportedException(); }
		public virtual bool RemoveGroupConnectionToUser(Guid gGroup, Guid gUser, bool removeUnusedChildGroups, Session session) { throw new NotSupportedException(); }
		public virtual bool RemoveSubGroups(Guid gParent, bool removeUnusedChildGroups, Session session) { throw new NotSupportedException(); }
		public abstract bool RemoveTicket(Ticket ticket, Session s);
		public abstract void RemoveVirtualArchive(SmpMeasNameDB record, int archive, Session s);
		public virtual bool RenameCfg(string name, Guid gID, Session session) { throw new NotSupportedException(); }
		public virtual bool RenameGroup(string name, Guid gID, Session session) { throw new NotSupportedException(); }
		public abstract void RollBackTransaction(Session s);
		public abstract void RollBackTransactionG(Session s);
		public abstract UniArchiveDefinition SaveArchiveDef(UniArchiveDefinition nua);
		public virtual Guid SaveCfg(Guid gID, string name, CfgTypeEnum type, byte[] data, CfgResultEnum result, byte[] state , IEnumerable<Guid> internalCfgs, Guid user, Session session) { throw new NotSupportedException(); }
		protected abstract UniConfig SaveConfDS(UniConfig cfg);
		protected abstract UniConfigBin SaveConfDataDS(UniConfigBin cfg);
		public abstract void SaveDownloadInfo(List<DState> dstats);
		public abstract void SaveNewTicket(Ticket ticket, Session s);
		public abstract SmpMeasNameDB SaveRecord(SmpMeasNameDB record);
		protected abstract UniStatus SaveStatusDS(UniStatus cfg);
		protected abstract UniStatusBin SaveStatusDataDS(UniStatusBin cfg);
		public abstract bool SaveTicketChange(Ticket ticket, bool overwriteWithSameEditTime, ref bool saveDeleted, Session s);
		public abstract VirtualArch SaveVirtualArchive(VirtualArch varch);
		public virtual bool SetCfgAsUserDefault(Guid cID, Guid user, Session session) { throw new NotSupportedException(); }
		public abstract bool TicketEqual(Ticket a, Ticket b);


		#region configurations and status
		/// <summary>
		/// Stores a configuration: equal description and data blobs already stored are reused, and
		/// an entry with the same record and time is replaced.
		/// </summary>
		public UniConfig SaveConf(UniConfig cfg)
		{
			Session s = cfg.Session;
			// Blobs are stored or matched first, so that both cfg and an older entry end up
			// pointing at the same stored blob objects.
			cfg.Description = SaveConfData(cfg.Description, s);
			cfg.Data = SaveConfData(cfg.Data, s);
			// Looks for an entry with the same record and time. When it is a different object, its
			// blobs are replaced and it is saved instead, so cfg itself stays unsaved and callers
			// must use the returned object. When cfg is the stored entry itself, it is simply
			// saved again.
			UniConfig old = FindConf(cfg.key.measName, cfg.key.Time, s);
			if (old != null && old != cfg)
			{
				old.Description = cfg.Description;
				old.Data = cfg.Data;
				return SaveConfDS(old);
			}
			return SaveConfDS(cfg);
		}

		private UniConfigBin SaveConfData(UniConfigBin bin, Session s)
		{
			// A missing description or data stays null, and nothing is stored for it.
			if (bin == null)
				return null;
			// The CRC only narrows the candidates; an old blob is reused only when its bytes
			// match. E.g. two configurations with identical data share one blob, while two with
			// equal CRC but different bytes are both stored.
			foreach (var old in FindConfData(bin.CRC, s))
				if (UniConfigBin.CompByteArray(old.Data, bin.Data))
					return old;
			return SaveConfDataDS(bin);
		}

		/// <summary>Stores a device status the same way SaveConf stores a configuration.</summary>
		public UniStatus SaveStatus(UniStatus st)
		{
			Session s = st.Session;
			st.Description = SaveStatusData(st.Description, s);
			st.Data = SaveStatusData(st.Data, s);
			// Unlike FindConf in SaveConf, FindStatus receives no session; the session is passed
			// only to the blob lookups.
			UniStatus old = FindStatus(st.key.measName, st.key.Time);
			if (old != null && old != st)
			{
				old.Description = st.Description;
				old.Data = st.Data;
				return SaveStatusDS(old);
			}
			return SaveStatusDS(st);
		}

		private UniStatusBin SaveStatusData(UniStatusBin bin, Session s)
		{
			if (bin == null)
				return null;
			// Status blobs are compared with UniConfigBin.CompByteArray as well, and an equal CRC
			// alone never leads to reuse.
			foreach (var old in FindStatusData(bin.CRC, s))
				if (UniConfigBin.CompByteArray(old.Data, bin.Data))
					return old;
			return SaveStatusDataDS(bin);
		}
		#endregion

		#region rows
		/// <summary>
		/// The first row at or after the time, or with Descending the last one at or before it;
		/// null when there is none.
		/// </summary>
		public QuadetorStructure FindRow(SmpMeasNameDB record, ArchDescriptionDB archive, bool Descending, DateTime time, Session s)
		{
			// Picks the pack that holds the wanted time. A missing or empty pack, or one without
			// an archive definition to read rows with, ends the search before any transaction is
			// begun.
			UniArchiveBinPack pack = FindBinPack(record, (byte)archive.ArchNum, Descending, time, s);
			if (pack == null || pack.Count == 0 || pack.ArchDef == null)
				return null;
			// The transaction is begun before the stream is opened and committed in the finally
			// block, so every return inside the try, and every exception thrown there while
			// reading, still commits.
			object tx = BeginTransaction(s);
			Stream stream = GetStreamToRead(pack, s, tx);
			try
			{
				pack.Prepare(stream);
				DateTime t = time;
				// FindGreater may change t, which is passed by ref; the copy keeps time as the
				// requested value for the comparison below.
				uint index = pack.FindGreater(ref t, stream);
				// In descending mode the result steps back one row when the index is past the end
				// or its time lies after the request. E.g. with rows at 10:00, 10:15 and 10:30 and
				// a request for 10:20, an index at 10:30 gives t later than 10:20, so the 10:15
				// row is read. An index at the first row with a later time gives null.
				if (Descending && (index >= pack.Count || t > time))
				{
					if (index == 0)
						return null;
					index--;
				}
				// An ascending search that ends past the last row finds nothing.
				if (index >= pack.Count)
					return null;
				pack.SeekToRow(index, stream);
				UniArchiveBase row = pack.ReadRow(stream);
				if (row != null)
				{
					// The row gets the configuration valid at its own time, converted to a
					// ConfigBase, or null when none is stored.
					UniConfig cfg = GetConf(record, row.Time, s);
					row.Cfg = cfg == null ? null : new ConfigBase(cfg.ToUniversalConfigs());
				}
				return row;
			}
			finally
			{
				// The stream is closed and detached from the pack before the commit, so the pack
				// keeps no reference to a closed stream.
				stream.Close();
				pack.stream = null;
				CommitTransaction(s);
			}
		}
		#endregion

		/// <summary>The group tree seen from a group or a user, without the flat lists.</summary>
		public GroupInfo GetGroupInfos(Guid ID, InfoFilter filter, Session session, out List<User> users)
		{
			// Discards the groups, links and configuration directory. On a store that does not
			// override the full overload, this throws NotSupportedException.
			return GetGroupInfos(ID, filter, session, out users, out _, out _, out _);
		}

		/// <summary>Called for each record an import stores, to save it (and its parents) first.</summary>
		public delegate SmpMeasNameDB SaveRecordD(SmpMeasNameDB record);

		public IList<UniConfig> GetConfs(SmpMeasNameDB rec, DateRange range)
		{
			return GetConfs(rec, range, Session.DefaultSession);
		}

		/// <summary>Every status of the record.</summary>
		public IList<UniStatus> GetStatus(SmpMeasNameDB rec)
		{
			return GetStatus(rec, (DateRange)null, Session.DefaultSession);
		}

		public Stream GetStreamToRead(UniArchiveBinPack pack, Session session)
		{
			return GetStreamToRead(pack, session, null);
		}

		/// <summary>Rows stored in one archive of the record.</summary>
		public uint GetRowsCount(SmpMeasNameDB rec, byte arch, Session s)
		{
			// Counts are summed in a long and narrowed to uint at the end. No range is passed, so
			// every pack GetBinPacks returns for a null range counts.
			long n = 0;
			foreach (var p in GetBinPacks(rec, arch, null, s))
				n += p.Count;
			return (uint)n;
		}

		/// <summary>The spans inside the range that hold data of one archive (the packs' spans, joined where they touch).</summary>
		public List<DateRange> getIntervals(Session s, byte archNum, SmpMeasNameDB record, DateRange range)
		{
			var spans = new List<DateRange>();
			foreach (var p in GetBinPacks(record, archNum, range, s))
			{
				// Each pack's span is clipped to the range, and spans left empty after clipping
				// (start after end) are dropped.
				DateTime a = p.key.Time, b = p.endTime;
				if (range != null)
				{
					if (a < range.DateMin) a = range.DateMin;
					if (b > range.DateMax) b = range.DateMax;
				}
				if (a <= b)
					spans.Add(new DateRange(a, b));
			}
			// Sorting by start lets one pass do the merge. A span starting at or before the end of
			// the last merged span joins it, and extends it only if it ends later. E.g. packs 1–5,
			// 4–8 and 10–12 with range 2–11 clip to 2–5, 4–8, 10–11 and merge to 2–8 and 10–11.
			// Spans 2–5 and 5–7 would also join, as 5 <= 5.
			spans.Sort((x, y) => x.DateMin.CompareTo(y.DateMin));
			var res = new List<DateRange>();
			foreach (var r in spans)
			{
				if (res.Count > 0 && r.DateMin <= res[res.Count - 1].DateMax)
				{
					var last = res[res.Count - 1];
					if (r.DateMax > last.DateMax)
						res[res.Count - 1] = new DateRange(last.DateMin, r.DateMax);
				}
				else
					res.Add(r);
			}
			return res;
		}

		/// <summary>The gaps inside the range where one archive holds no data.</summary>
		public List<DateRange> getEmptyIntervals(Session s, byte archNum, SmpMeasNameDB record, DateRange range)
		{
			var res = new List<DateRange>();
			// Without a range there is no span to search, so the list is empty.
			if (range == null)
				return res;
			// from is the end of the data seen so far. A gap is added where the next span starts
			// after it, and from only moves forward. With range 0–12 and data spans 2–8 and 10–11,
			// the gaps are 0–2, 8–10 and the tail 11–12; with range 2–11, only 8–10 remains.
			DateTime from = range.DateMin;
			foreach (var r in getIntervals(s, archNum, record, range))
			{
				if (r.DateMin > from)
					res.Add(new DateRange(from, r.DateMin));
				if (r.DateMax > from)
					from = r.DateMax;
			}
			if (from < range.DateMax)
				res.Add(new DateRange(from, range.DateMax));
			return res;
		}

		/// <summary>
		/// The span the packs of one archive cover inside the range; isnull tells that no pack lies
		/// in it (the range is then returned as it was).
		/// </summary>
		public virtual DateRange GetDataRange(SmpMeasNameDB record, byte archive, DateRange range, Session s, object transaction, out bool isnull)
		{
			// Starting from opposite extremes means that without packs min stays above max, which
			// is what sets isnull.
			DateTime min = DateTime.MaxValue, max = DateTime.MinValue;
			foreach (var p in GetBinPacks(record, archive, range, s))
			{
				if (p.key.Time < min) min = p.key.Time;
				if (p.endTime > max) max = p.endTime;
			}
			isnull = min > max;
			if (isnull)
				return range;
			// Otherwise the packs' span is clipped to the range. Packs 3–6 and 5–9 give 4–8 for
			// range 4–8, and 3–9 for range 1–20.
			return new DateRange(min > range.DateMin ? min : range.DateMin, max < range.DateMax ? max : range.DateMax);
		}

		/// <summary>The ENVIS user and password the store was opened with.</summary>
		public string EUser { get => eUser; set => eUser = value; }
		public string EPsw { get => ePsw; set => ePsw = value; }

		/// <summary>
		/// Hashes the password with the user name through HashPsw, then logs in with the hash on
		/// the default session.
		/// </summary>
		public Guid Login(string user, string psw)
		{
			return Login(user, HashPsw(user, psw), Session.DefaultSession);
		}

		public Guid Login(string user, byte[] hash)
		{
			return Login(user, hash, Session.DefaultSession);
		}

		/// <summary>
		/// Uses the default session. Stores that do not override the session overload throw
		/// NotSupportedException.
		/// </summary>
		public int AddUnassignedRecordsToGroup(Guid gParent)
		{
			return AddUnassignedRecordsToGroup(gParent, Session.DefaultSession);
		}
	}
}
