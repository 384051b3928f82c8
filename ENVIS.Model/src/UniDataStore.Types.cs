using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DevExpress.Xpo;
using QUADETOR.Types;

namespace ENVIS.Model
{
	public abstract partial class UniDataStore
	{
		#region Ids
		/// <summary>Role of a group administrator: every permission on the group and below.</summary>
		public static readonly Guid RoleAdminId = new Guid("6f1b3a52-0c1d-4d0e-9a51-2b7c4f0e8a01");
		/// <summary>Root group that holds the records no other group holds.</summary>
		public static readonly Guid DefaultGroupId = new Guid("6f1b3a52-0c1d-4d0e-9a51-2b7c4f0e8a02");
		/// <summary>Group that holds the report templates shipped with the program.</summary>
		public static readonly Guid DefaultGroupReportTemlateId = new Guid("6f1b3a52-0c1d-4d0e-9a51-2b7c4f0e8a03");
		/// <summary>Group of all users.</summary>
		public static readonly Guid UsersGroupId = new Guid("6f1b3a52-0c1d-4d0e-9a51-2b7c4f0e8a04");
		/// <summary>User group of administrators.</summary>
		public static readonly Guid UG_Admins = new Guid("6f1b3a52-0c1d-4d0e-9a51-2b7c4f0e8a05");
		/// <summary>User group of plain users.</summary>
		public static readonly Guid UG_Users = new Guid("6f1b3a52-0c1d-4d0e-9a51-2b7c4f0e8a06");

		/// <summary>Shows debugging columns and menus (switched from the main window).</summary>
		public static bool IsDebug;

		/// <summary>
		/// Password hash stored for a user: SHA-256 of the lower-case login and the password, so
		/// two users with one password get different hashes.
		/// </summary>
		public static byte[] HashPsw(string user, string psw)
		{
			using (var sha = SHA256.Create())
				return sha.ComputeHash(Encoding.UTF8.GetBytes((user ?? "").ToLowerInvariant() + "\n" + (psw ?? "")));
		}

		/// <summary>A user of the target dictionary for the given one, added to it on first use.</summary>
		protected static User CopyUser(User u, Dictionary<Guid, User> to)
		{
			if (u == null)
				return null;
			if (!to.TryGetValue(u.ID, out User r))
			{
				r = new User(u.ID, u.Login) { root = u.root };
				to.Add(u.ID, r);
			}
			return r;
		}
		#endregion

		/// <summary>Whether a pack was written with this archive definition (same object or Id).</summary>
		protected static bool SameUAD(UniArchiveBinPack bp, UniArchiveDefinition uad)
		{
			if (bp.ArchDef == uad)
				return true;
			if (bp.ArchDef == null || uad == null)
				return false;
			return bp.ArchDef.Id == uad.Id;
		}

		#region enums
		public enum CfgTypeEnum
		{
			Unknown = 0,
			Report = 1,
			ReportTemplate = 2,
			Export = 3,
			Connection = 4,
			SMTP = 5,
			Emails = 6,
			Path = 7,
			Dashboard = 8,
			Diagram = 9,
			QuantitySet = 10,
			Filter = 11,
			OnlineDownload = 12,
			OnlineExport = 13,
			AppSetting = 14,
			ReportShortcut = 15,
			SoftLink = 16,
			ReportMultiFileGeneratorSetting = 17,
			AntrHist = 18,
			TYPE_SQL_USERSGROUPS = 19,
			WebReportOld = 20,
			DiagramTemplate = 21,
			DashboardTemplate = 22,
		}

		public enum CfgResultEnum
		{
			eUnknown = 0,
			OK = 1,
			Error = 2,
		}

		public enum MSGResult { mrOk, mrCancel, mrNew }

		public enum ArchiveInfoType { All, Group, GroupsOnly, SmpMeasName, eCfgInfo }

		public enum FuncName { ChangeSysPassword, CreateSysUser }
		#endregion

		#region users, roles, permissions
		public class User
		{
			public Guid ID;
			public string Login;
			/// <summary>Root group of the user.</summary>
			public Guid root;
			public User(Guid id, string login)
			{
				ID = id;
				Login = login;
			}
			public override string ToString() => Login;
			public User Clone() => (User)MemberwiseClone();
		}

		/// <summary>User name with the password hash, as the login checks read it.</summary>
		public class UserK
		{
			public Guid ID;
			public string Login;
			public byte[] HK;
			public UserK(Guid id, string login, byte[] hk)
			{
				ID = id;
				Login = login;
				HK = hk;
			}
		}

		public class UserInfo
		{
			public Guid ID;
			public string Login;
			public byte[] hashPassword;
			/// <summary>Plain password typed when the user is made; never stored.</summary>
			public string PSWX;
			public string email;
			public DateTime emailVerified;
			public string phone;
			public DateTime phoneVerified;
			public string name;
			public string web;
			public string address;
			public DateTime registered;
			public DateTime updateCredentials;
			public DateTime lastLogin;
			public byte status;
			public Guid root;
			public HashSet<Guid> rootRoles;
			public HashSet<Guid> userGroupsGUID;
			public UserInfo Clone() => (UserInfo)MemberwiseClone();
		}

		public class UserGroup
		{
			public Guid Id;
			public string Name;
			/// <summary>Set by the editor when the name was changed.</summary>
			public bool Changed;
		}

		public class Permission
		{
			public Guid Id;
			public string Name;
			public string Description;
			public Permission(Guid id) { Id = id; }
			public Permission(Guid id, string name, string description)
			{
				Id = id;
				Name = name;
				Description = description;
			}
			/// <summary>
			/// Permissions of the interval panel's filters, in the order the groups tree hands them
			/// to IntervalPanel.LimitByPermsAll.
			/// </summary>
			public static readonly Permission[] Intervals = {
				new Permission(new Guid("b026e94d-ed69-461a-9ac5-912031471e9f"), "Interval 1", "Interval filter 1 of the interval panel"),
				new Permission(new Guid("d1ad8c8c-e24a-4368-84e8-1688bff2d4d0"), "Interval 2", "Interval filter 2 of the interval panel"),
				new Permission(new Guid("9330f29a-7ac6-4419-9ed0-4903f11e2f2c"), "Interval 3", "Interval filter 3 of the interval panel"),
				new Permission(new Guid("d1ecf3bd-48b0-4875-92b4-3566d1004329"), "Interval 4", "Interval filter 4 of the interval panel"),
				new Permission(new Guid("3d8304de-3481-4bae-8936-fa06dbfd736e"), "Interval 5", "Interval filter 5 of the interval panel"),
				new Permission(new Guid("abf16351-42d8-48dc-9d06-aa74b23f7c12"), "Interval 6", "Interval filter 6 of the interval panel"),
				new Permission(new Guid("00652f0d-fe39-4014-861b-7e9653cddfc0"), "Interval 7", "Interval filter 7 of the interval panel"),
				new Permission(new Guid("9c3fdb4f-2c98-4327-a1a7-baa5663d6421"), "Interval 8", "Interval filter 8 of the interval panel"),
				new Permission(new Guid("6a9a3432-dd45-43d1-bafa-8e7c1ac46518"), "Interval 9", "Interval filter 9 of the interval panel"),
				new Permission(new Guid("20c30b52-898d-492e-b724-fc380414c178"), "Interval 10", "Interval filter 10 of the interval panel"),
				new Permission(new Guid("567bfac4-b63c-4206-8da9-07c4307e46a0"), "Interval 11", "Interval filter 11 of the interval panel"),
				new Permission(new Guid("95eadb80-2497-4574-b4e8-3b2f1c7abcf9"), "Interval 12", "Interval filter 12 of the interval panel"),
				new Permission(new Guid("7f63bccb-c6b8-4b95-9423-3c61233b7b25"), "Interval 13", "Interval filter 13 of the interval panel"),
				new Permission(new Guid("411f6998-8d05-45fb-8c1a-779c167041b7"), "Interval 14", "Interval filter 14 of the interval panel"),
				new Permission(new Guid("ff79df30-f162-4573-8b29-e65af3091078"), "Interval 15", "Interval filter 15 of the interval panel"),
				new Permission(new Guid("9f2efccb-d5bc-4cd1-b9db-7a2615c2337a"), "Interval 16", "Interval filter 16 of the interval panel"),
				new Permission(new Guid("b387fde7-4ecc-4809-b06f-fd972d32b523"), "Interval 17", "Interval filter 17 of the interval panel"),
				new Permission(new Guid("1b806224-c168-4e71-a3e5-c5edbad9d439"), "Interval 18", "Interval filter 18 of the interval panel"),
				new Permission(new Guid("cbf9be72-502d-45d0-8ec6-76b29c8f8916"), "Interval 19", "Interval filter 19 of the interval panel"),
			};
			/// <summary>Every permission the program checks, with the IDs its callers test.</summary>
			public static readonly Permission[] All = new[] {
				new Permission(new Guid("6e3d016e-64c5-4a84-8eac-4bbe0946214b"), "ViewRoot", "View every folder from the root"),
				new Permission(new Guid("7dfbfb5e-ea79-4323-a6b6-b0bb7b7c80fc"), "Read", "Read the folders, records and settings"),
				new Permission(new Guid("e5fa0f46-2350-4a9e-8525-23538c8900ac"), "Folders", "Add folders and place folders or records in a folder"),
				new Permission(new Guid("f5d5dce3-e5d5-43ff-9018-eec1eef56755"), "Settings", "Add settings and place settings in a folder"),
				new Permission(new Guid("499112af-4572-4e05-9f9c-5471f20a99f7"), "ModifySetting", "Save changes of a setting"),
				new Permission(new Guid("b8765350-4184-4b54-8d16-6b27da93020a"), "Rename", "Rename folders and settings"),
				new Permission(new Guid("b734bca7-4cc7-4e17-8f25-6c3bf3fe8273"), "RemoveFolder", "Remove or move folders and records"),
				new Permission(new Guid("68b50613-3641-4482-941a-a32a0055de66"), "RemoveSetting", "Remove or move settings"),
				new Permission(new Guid("a06d122e-ffa6-4e4d-be50-59a30f98679d"), "DeleteData", "Delete records' data"),
				new Permission(new Guid("aeea31a1-957c-4dcc-862e-3b1dbccf89e6"), "AddUnassignedRecords", "Add the records no folder holds"),
				new Permission(new Guid("e56047af-88b6-4227-ab63-e2629b3cafaa"), "AssignRole", "Assign roles in a folder"),
				new Permission(new Guid("108caae1-4684-4f2f-82ea-2bf247f544d5"), "Link", "Link folders with their roles"),
				new Permission(new Guid("86cec8aa-f40c-41d7-b6fc-60a3a2027b2e"), "Users", "Manage users"),
				new Permission(new Guid("4680e1db-e172-427b-8e49-88a72bd60f83"), "EditRole", "Edit roles"),
				new Permission(new Guid("fd9245d9-a23d-4ea7-8b06-dd4add53e57a"), "ImportReportTemplates", "Import report templates"),
			}.Concat(Intervals).ToArray();
			/// <summary>Name and description; invariant gives the stored (not translated) texts.</summary>
			public (string, string) GetText(bool invariant) => (Name, Description);
			/// <summary>The permissions of a plain user: reading and the interval filters.</summary>
			public static readonly Permission[] User = new[] { All[1] }.Concat(Intervals).ToArray();
		}

		public class Role
		{
			public Guid Id;
			public string Name;
			public string Description;
			public List<Permission> Permissions = new List<Permission>();
			public List<Permission> PermissionsDeny = new List<Permission>();
			public Role(Guid id, string name, string description)
			{
				Id = id;
				Name = name;
				Description = description;
			}
			public Role Clone()
			{
				var r = (Role)MemberwiseClone();
				r.Permissions = Permissions?.ToList();
				r.PermissionsDeny = PermissionsDeny?.ToList();
				return r;
			}
		}

		/// <summary>A user with its role in a group.</summary>
		public class RoleUser
		{
			public Guid RoleID;
			public User User;
			public RoleUser(Guid roleId, User user)
			{
				RoleID = roleId;
				User = user;
			}
		}
		#endregion

		#region groups and configurations
		/// <summary>Records (and their archives) a group shows; recID -1 is no record.</summary>
		public class ArchiveFilter
		{
			public Guid groupId;
			public int recID;
			public byte arch;
			public byte[] data;
			public SmpMeasNameDB record;
			/// <summary>Span of the records the filter shows.</summary>
			public DateRange archTime = new DateRange(DateTime.MinValue, DateTime.MaxValue);
			public ArchiveFilter(Guid groupId, int recID, byte arch, byte[] data)
			{
				this.groupId = groupId;
				this.recID = recID;
				this.arch = arch;
				this.data = data;
			}
			public ArchiveFilter Clone() => new ArchiveFilter(groupId, recID, arch, data) { record = record, archTime = archTime };
		}

		public class CfgInfo
		{
			public Guid Id;
			public string Name;
			public CfgTypeEnum Type;
			public CfgResultEnum Result;
			public DateTime Created;
			public DateTime Modified;
			public DateTime ModifiedS;
			public User CreatedBy;
			public User ModifiedBy;
			public User ModifiedSBy;
			/// <summary>How many groups of a read tree hold this configuration.</summary>
			public int CurrentClones;
			/// <summary>Taken for editing by a user.</summary>
			public bool CheckedOut;
		}

		public class CfgData : CfgInfo
		{
			public byte[] Data;
			public byte[] State;
			public CfgData[] SubCfgs;
			/// <summary>What a reader of the configuration keeps with it (the online service its running operations).</summary>
			public object Tag;

			/// <summary>The configuration as a pickable item (its id and name), as the setting forms list them.</summary>
			public Group ToGroup() => new Group(Id, Name);

			public bool EqualData(CfgData o) => o != null && UniConfigBin.CompByteArray(Data, o.Data) && UniConfigBin.CompByteArray(State, o.State) && Result == o.Result;
			public bool EqualSubCfgs(CfgData o)
			{
				if (o == null)
					return false;
				var a = SubCfgs?.Select(c => c.Id).OrderBy(c => c).ToArray() ?? new Guid[0];
				var b = o.SubCfgs?.Select(c => c.Id).OrderBy(c => c).ToArray() ?? new Guid[0];
				return a.SequenceEqual(b);
			}
		}

		public class GroupInfo
		{
			public Guid ID;
			public string Name;
			public List<GroupInfo> Subgroups;
			public List<Guid> ConfigIDs;
			public List<CfgInfo> Cfgs;
			public List<ArchiveFilter> Filters;
			public List<RoleUser> Roles;
			public (Guid userG, Guid roleId)[] UGRoles;
			public int RecId = -1;
			public SmpMeasNameDB Record;
			/// <summary>How many places of a read tree hold this group.</summary>
			public int CurrentClones;
			public object Tag;
			public List<User> Users;
			public List<ArchiveInfo> Archs;
			/// <summary>Levels of subgroups below this group (0 for none), set by SetMaxDepth.</summary>
			public int MaxDepth;

			public void AddCfg(CfgInfo c) => (Cfgs ??= new List<CfgInfo>()).Add(c);
			public void AddUser(User u) => (Users ??= new List<User>()).Add(u);
			/// <summary>Adds the record's entry; the first one with a filter names the group's record (as the database reader sets Record and RecId).</summary>
			public void AddArch(ArchiveInfo a)
			{
				(Archs ??= new List<ArchiveInfo>()).Add(a);
				if (Record == null && a.Filter != null) { Record = a.RecObject; RecId = a.Filter.recID; }
			}
			public void AddSubGroup(GroupInfo g) => (Subgroups ??= new List<GroupInfo>()).Add(g);

			/// <summary>This group and the groups below it that hold the configuration.</summary>
			public HashSet<GroupInfo> GetGroupsByCfgId(Guid cfgId)
			{
				var res = new HashSet<GroupInfo>();
				var seen = new HashSet<GroupInfo>();
				var todo = new Stack<GroupInfo>();
				todo.Push(this);
				while (todo.Count > 0)
				{
					var g = todo.Pop();
					if (!seen.Add(g))
						continue;
					if ((g.ConfigIDs != null && g.ConfigIDs.Contains(cfgId)) || (g.Cfgs != null && g.Cfgs.Any(c => c.Id == cfgId)))
						res.Add(g);
					if (g.Subgroups != null)
						foreach (var s in g.Subgroups)
							todo.Push(s);
				}
				return res;
			}

			/// <summary>The records of the groups that hold the configuration and of every group below them.</summary>
			public List<SmpMeasNameDB> GetRecordsByCfgID(Guid cfgId)
			{
				var res = new HashSet<SmpMeasNameDB>();
				GetRecordsByCfgID(cfgId, res, new HashSet<GroupInfo>());
				return res.ToList();
			}

			/// <summary>Adds those records to <paramref name="records"/>; <paramref name="seen"/> holds the groups already walked.</summary>
			public void GetRecordsByCfgID(Guid cfgId, HashSet<SmpMeasNameDB> records, HashSet<GroupInfo> seen)
			{
				var todo = new Stack<GroupInfo>(GetGroupsByCfgId(cfgId));
				while (todo.Count > 0)
				{
					var g = todo.Pop();
					if (!seen.Add(g))
						continue;
					if (g.Record != null)
						records.Add(g.Record);
					if (g.Subgroups != null)
						foreach (var s in g.Subgroups)
							todo.Push(s);
				}
			}

			/// <summary>This group or the first one below it with the ID; null when none.</summary>
			public GroupInfo GetByID(Guid id)
			{
				return Find(this, id, new HashSet<GroupInfo>());
			}
			private static GroupInfo Find(GroupInfo g, Guid id, HashSet<GroupInfo> seen)
			{
				if (g.ID == id)
					return g;
				if (g.Subgroups == null || !seen.Add(g))
					return null;
				foreach (var c in g.Subgroups)
				{
					var r = Find(c, id, seen);
					if (r != null)
						return r;
				}
				return null;
			}

			/// <summary>Roles the user has in this group and in every group below it.</summary>
			public HashSet<Guid> GetAllRoleIDs(Guid userId)
			{
				var ret = new HashSet<Guid>();
				var seen = new HashSet<GroupInfo>();
				void add(GroupInfo g)
				{
					if (!seen.Add(g))
						return;
					if (g.Roles != null)
						foreach (var r in g.Roles)
							if (r.User != null && r.User.ID == userId)
								ret.Add(r.RoleID);
					if (g.Subgroups != null)
						foreach (var c in g.Subgroups)
							add(c);
				}
				add(this);
				return ret;
			}

			/// <summary>Number of direct subgroups.</summary>
			public int GetSubgroupsCount() => Subgroups == null ? 0 : Subgroups.Count;

			public void SetMaxDepth()
			{
				MaxDepth = Depth(this, new HashSet<GroupInfo>());
			}
			private static int Depth(GroupInfo g, HashSet<GroupInfo> seen)
			{
				if (g.Subgroups == null || !seen.Add(g))
					return 0;
				int d = 0;
				foreach (var c in g.Subgroups)
					d = Math.Max(d, Depth(c, seen) + 1);
				seen.Remove(g);
				return d;
			}
		}

		public class Group
		{
			public Guid ID;
			public string Name;
			public Group(Guid id, string name)
			{
				ID = id;
				Name = name;
			}
		}

		public class GroupLink
		{
			public Guid Parent;
			public Guid Child;
			public GroupLink() { }
			public GroupLink(Guid parent, Guid child)
			{
				Parent = parent;
				Child = child;
			}
		}

		public class InfoFilter
		{
			public bool IDisGroup;
			public ArchiveInfoType infoType;
			/// <summary>Read the subgroups too, not only the group itself.</summary>
			public bool RecurseSubgroups = true;
			/// <summary>Archives to list (all when null or empty).</summary>
			public byte[] archs;
			/// <summary>Only records with data in this range (all when null).</summary>
			public DateRange range;
		}
		#endregion
	}

	public delegate void ReportCopyProgressDelegate(long done, long total);
}
