/*
 * Builds and maintains an in-memory file store of users, groups, roles and configurations, and
 * answers permission queries against it. Store seeds the store with a default user, gives the root
 * group an admin role if it has none, and copies every configuration referenced anywhere in the
 * group tree from another store. Zip-entry helpers turn archive definitions, ticket lists and
 * binary packs into streams for archive entries. Permission checks walk a group path using the
 * shared Groups, Roles and user tables. Edits set GroupsChanged or RolesChanged and then call
 * SetUnsavedChange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Serialization;

using log4net;

using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.Xpo.DB.Exceptions;

using ICSharpCode.SharpZipLib.Zip;


namespace ENVIS.Model
{
	#region UniDataStore File
	public partial class UniDataStoreFile : UniDataStore
	{
		public void Store(GroupInfo rootGroup, UniDataStore ds, Session dsS)
		{
			
			// Groups
			// users
			// roles with permissions
			// configurations

			UserGroupInit();

			// The default user is registered both by ID in Users and by login in UsersNew, with
			// the supplied root group as its root.
			Guid id = Guid.NewGuid();
			string login = defLogin;
			User us = new User(id, login);

			Users.Add(id, us);

			UsersNew.Add(login, new UserInfo { ID = id, 
				Login = login,
				hashPassword = defPSW, root = rootGroup.ID, status = 0, registered = DateTime.UtcNow });


			// Only an empty or missing role list is replaced, so existing roles on the root group
			// are kept as they are.
			if (rootGroup.Roles == null || rootGroup.Roles.Count == 0)
				rootGroup.Roles = [new RoleUser(RoleAdminId, us)];

			// get cfgIds
			HashSet<Guid> cfgIds = new HashSet<Guid>();
			addCfgIds(rootGroup);
			void addCfgIds(GroupInfo g)
			{
				if (g.ConfigIDs != null)
					cfgIds.UnionWith(g.ConfigIDs);
				if (g.Subgroups != null)
					foreach (var c in g.Subgroups)
						addCfgIds(c);
			}

			var cfgCas = ds.ReadCfgData(cfgIds, dsS);

			foreach (var ca in cfgCas.Values)
			{
				DateTime dt = DateTime.UtcNow;
				// Each copied configuration is marked Changed with all timestamps set to now and
				// no author; Cfgs.Add throws if the ID is already present.
				CfgF cf = new CfgF
				{
					Id = ca.Id,
					Changed = true,
					Name = ca.Name,
					Type = ca.Type,
					Data = ca.Data,
					Result = ca.Result,
					State = ca.State,
					SubCfgs = ca.SubCfgs?.Select(a => a.Id).ToArray(),
					Created = dt, Modified = dt, ModifiedS = dt, 
					CreatedBy = null,
					ModifiedBy = null,
					ModifiedSBy = null
				};
				Cfgs.Add(ca.Id, cf);
			}


			GroupsChanged = true;
			SetUnsavedChange();
		}



		#region class ZipEntryIDCRC
		public struct ZipEntryIDCRC
		{
			public ZipEntry Entry;
			public int ID;
			public UInt32 CRC;
			public UniArchiveDefinition AD;
			/// <summary>
			/// Reads the whole entry as UTF-8 text into a new definition and copies this entry's
			/// CRC and ID onto it.
			/// </summary>
			public void SetArchiveDef(ZipFile zFile)
			{
				Stream stream = zFile.GetInputStream(Entry);
				StreamReader sr = new StreamReader(stream, Encoding.UTF8);

				AD = new UniArchiveDefinition();
				AD.TypeXML = sr.ReadToEnd();
				AD.CRC = CRC;
				AD.Id = ID;
				stream.Close();
			}

			/// <summary>
			/// The static method and the comparer both order entries by ascending ID.
			/// </summary>
			public static int ByID(ZipEntryIDCRC a, ZipEntryIDCRC b) => a.ID.CompareTo(b.ID);
			public static ComparerID comparerID = new ComparerID();
			public class ComparerID : IComparer<ZipEntryIDCRC>
			{
				public int Compare(ZipEntryIDCRC x, ZipEntryIDCRC y) => x.ID.CompareTo(y.ID);
			}
		}
		#endregion

		// Upadate ZipFile
		#region class StreamDS : IStaticDataSource
		private class StreamDS : IStaticDataSource
		{
			private Stream stream;
			/// <summary>
			/// Wraps an existing stream; every GetSource call returns that same instance.
			/// </summary>
			public StreamDS(Stream stream) => this.stream = stream;
			public Stream GetSource() => stream;
		}
		#endregion
		#region class ErrorFlagDS : IStaticDataSource
		/// <summary>
		/// GetSource still returns a stream when serialization fails, so failure is reported only
		/// through the error field.
		/// </summary>
		private abstract class ErrorFlagDS : IStaticDataSource
		{
			public bool error = false;
			public abstract Stream GetSource();
		}
		#endregion
		#region class XmlSerializerDS : ErrorFlagDS
		private class XmlSerializerDS : ErrorFlagDS
		{
			object obj; XmlSerializer serializer;
			public XmlSerializerDS(object obj, XmlSerializer serializer) { this.obj = obj; this.serializer = serializer; }
			public override Stream GetSource()
			{
				var stream = new MemoryStream();
				try
				{
					serializer.Serialize(stream, obj);
				}
				catch (Exception ex)
				{
					error = true;
					log.Error(ex);
				}
				// Rewinding is needed because writing leaves the position at the end; after a
				// failure the stream holds whatever was written before the exception.
				stream.Position = 0;
				return stream;
			}
		}
		#endregion
		private static XmlSerializer TicketSerializer = new(typeof(List<Ticket>));
		#region class ArchDefDS : ErrorFlagDS
		private class ArchDefDS : ErrorFlagDS
		{
			UniArchiveDefinition uad;
			public ArchDefDS(UniArchiveDefinition uad) => this.uad = uad;
			public override Stream GetSource()
			{
				var stream = new MemoryStream();
				try
				{
					// The writer is flushed but not disposed, because disposing a StreamWriter
					// also closes the MemoryStream that is returned.
					var sw = new StreamWriter(stream, Encoding.UTF8);
					uad.NormalizeXML();
					sw.Write(uad.TypeXML);
					sw.Flush();
				}
				catch (Exception ex)
				{
					error = true;
					log.Error(ex);
				}
				stream.Position = 0;
				return stream;
			}
		}
		#endregion
		#region class UniArchiveBinPackDS : ErrorFlagDS
		private class UniArchiveBinPackDS : ErrorFlagDS
		{
			List<UniArchiveBinPack> bp;
			public UniArchiveBinPackDS(List<UniArchiveBinPack> bp) => this.bp = bp;
			public override Stream GetSource()
			{
				var stream = new MemoryStream();
				try
				{
					byte[] b;
					// Packs are written back to back in list order with no separators.
					foreach (var c in bp)
					{
						b = c.ToByteArray().bytes;
						stream.Write(b, 0, b.Length);
					}
				}
				catch (Exception ex)
				{
					error = true;
					log.Error(ex);
				}
				stream.Position = 0;
				return stream;
			}
		}
		#endregion


		#region class GroupF
		internal class GroupF
		{
			public Guid ID;
			public string Name;

			public List<ArchiveFilter> Filters;
			public List<Guid> ConfigIDs, FileIDs;
			public List<RoleF> Roles;
			public List<GroupF> Subgroups;

			public bool AnyUser() => Roles != null && Roles.Any(a => a.Users != null && a.Users.Count > 0);
			public bool ContainsChild(Guid g) => Subgroups != null && Subgroups.Any(a => a.ID == g);

			/// <summary>
			/// The used set records visited group IDs, so cycles in the subgroup graph end the
			/// search. Direct children are checked first, then unvisited children recursively; for
			/// A→B→C, A.HasOffspring(C) finds C through B.
			/// </summary>
			public bool HasOffspring(Guid g, HashSet<Guid> used)
			{
				used.Add(ID);

				if (Subgroups == null)
					return false;

				if (Subgroups.Any(a => a.ID == g))
					return true;

				if (Subgroups.Any(a => !used.Contains(a.ID) && a.HasOffspring(g, used)))
					return true;

				return false;
			}

			/// <summary>
			/// Removes the user from every role, then drops roles whose Users list is missing or
			/// empty; returns how many roles were dropped.
			/// </summary>
			public int RemoveUser(Guid gUser)
			{
				if (Roles != null)
					return Roles.RemoveAll(a =>
					{
						a.Users?.RemoveAll(b => b == gUser);
						return a.Users == null || a.Users.Count == 0;
					});

				return 0;
			}

			public void AddUserRoles(Guid gUser, IEnumerable<Guid> roles)
			{
				if (Roles == null)
				{
					Roles = roles.Select(a => new RoleF { ID = a, Users = new List<Guid> { gUser } })
						.ToList();
				}
				else
				{
					// ToDictionary throws if Roles holds two entries with the same ID. The user is
					// appended to a matching role, or a new single-user role is added.
					var e = Roles.ToDictionary(a => a.ID);
					foreach (Guid a in roles)
					{
						if (e.TryGetValue(a, out RoleF f))
							(f.Users ??= new List<Guid>()).Add(gUser);
						else
							Roles.Add(new RoleF { ID = a, Users = new List<Guid> { gUser } });
					}
				}
			}
		}
		#endregion
		#region class PermF
		private class PermF
		{
			public Guid Id;
			public string Name;
			public string Description;
			
			public PermF(Guid id, string name, string description)
			{
				Id = id;
				Name = name;
				Description = description;
			}
		}
		#endregion

		#region class CfgF : CfgInfo
		private class CfgF : CfgInfo
		{
			public byte[] Data;
			public byte[] State;
			public Guid[] SubCfgs;
			public bool Changed;

			/// <summary>
			/// User references are mapped through CopyUser into the supplied dictionary; Data,
			/// State and SubCfgs are left out.
			/// </summary>
			public CfgInfo ToCfgInfo(Dictionary<Guid, User> to) => new CfgInfo
			{
				Id = Id,
				Name = Name,
				Created = Created,
				CreatedBy = CopyUser(CreatedBy, to),
				CurrentClones = CurrentClones,
				Modified = Modified,
				ModifiedBy = CopyUser(ModifiedBy, to),
				ModifiedS = ModifiedS,
				ModifiedSBy = CopyUser(ModifiedSBy, to),
				Result = Result,
				Type = Type
			};

			/// <summary>
			/// Like ToCfgInfo, but it also carries copies of the Data and State arrays.
			/// </summary>
			public CfgData ToCfgData(Dictionary<Guid, User> to) => new CfgData
			{
				Id = Id,
				Name = Name,
				Created = Created,
				CreatedBy = CopyUser(CreatedBy, to),
				CurrentClones = CurrentClones,
				Modified = Modified,
				ModifiedBy = CopyUser(ModifiedBy, to),
				ModifiedS = ModifiedS,
				ModifiedSBy = CopyUser(ModifiedSBy, to),
				Result = Result,
				Type = Type,

				Data = Copy(Data),
				State = Copy(State)
			};

			/// <summary>
			/// Drops the payload and clears Changed, leaving only the descriptive fields.
			/// </summary>
			public void ClearData()
			{
				Changed = false;
				Data = null;
				State = null;
				SubCfgs = null;
			}
		}
		#endregion


		/// <summary>
		/// Groups on the path are checked in order, and the first group with roles that gives a
		/// result decides it. Within a group, a matching deny role returns false, then a matching
		/// allow role returns true, then a matching role whose ID is Guid.Empty returns false. A
		/// group without roles, or with no matching role, passes to the next group. For path [A, B]
		/// where A has no roles and B has an allow role listing the user, the result is true.
		/// </summary>
		public override bool HasPermission(Guid[] groupPath, Guid user, Guid permission, Session session)
		{
			if (groupPath == null || groupPath.Length == 0)
				return false;

			// Roles with permission
			HashSet<Guid> allow = GetRolesWithPerm(permission);

			// No role grants the permission, so no group can allow it.
			if (allow.Count == 0)
				return false;

			// Roles with deny permission
			HashSet<Guid> deny = GetRolesWithPermDeny(permission);

			// User data
			UserInfo u = ReadUser(user, false);
			if (u == null)
				return false;
			HashSet<Guid> ug = u.userGroupsGUID;
			// With no user groups, a role matches only through its Users list or a Guid.Empty
			// entry in UsersG.
			bool noGu = ug == null || ug.Count == 0;

			foreach (Guid gG in groupPath)
				if (Groups.TryGetValue(gG, out GroupF g))
					if (g.Roles is List<RoleF> rs && rs.Count > 0)
					{
						if (noGu)
						{
							if (deny.Count > 0)
							{
								if (rs.Any(a =>
									deny.Contains(a.ID) && ((a.Users?.Contains(user) ?? false) || (a.UsersG?.Contains(Guid.Empty) ?? false))))
									return false;
							}

							if (rs.Any(a =>
								   allow.Contains(a.ID) && ((a.Users?.Contains(user) ?? false) || (a.UsersG?.Contains(Guid.Empty) ?? false))))
								return true;

							if (rs.Any(a =>
								a.ID == Guid.Empty && ((a.Users?.Contains(user) ?? false) || (a.UsersG?.Contains(Guid.Empty) ?? false))))
								return false;
						}
						else
						{
							if (deny.Count > 0)
							{
								if (rs.Any(a =>
									{
										if(deny.Contains(a.ID))
										{
											if (a.Users?.Contains(user) ?? false)
												return true;
											// In this branch a UsersG entry also matches when it
											// is Guid.Empty or any of the user's groups.
											return a.UsersG?.Any(b => b == Guid.Empty || ug.Contains(b)) ?? false;
										}
										return false;
									}))
									return false;
							}

							if (rs.Any(a =>
							   {
								   if (allow.Contains(a.ID))
								   {
									   if (a.Users?.Contains(user) ?? false)
										   return true;
									   return a.UsersG?.Any(b => b == Guid.Empty || ug.Contains(b)) ?? false;
								   }
								   return false;
							   }))
								return true;

							if (rs.Any(a =>
							   {
								   if (a.ID == Guid.Empty)
								   {
									   if (a.Users?.Contains(user) ?? false)
										   return true;
									   return a.UsersG?.Any(b => b == Guid.Empty || ug.Contains(b)) ?? false;
								   }
								   return false;
							   }))
								return false;
						}
					}

			// Reached when the path is exhausted without a deciding role.
			return false;
		}

		public override Role[] GetRoles(ICollection<Guid> roleIDs, Session session)
		{
			// A null or empty selection returns clones of all roles; IDs not found are skipped
			// silently.
			if (roleIDs == null || roleIDs.Count == 0)
				return Roles.Values.Select(a => a.Clone()).ToArray();

			List<Role> l = new();

			foreach (Guid a in roleIDs)
				if (Roles.TryGetValue(a, out Role b))
					l.Add(b.Clone());

			return l.ToArray();
		}

		public override Guid GetRoot(Guid user, Session session)
		{
			UserInfo u = ReadUser(user, false);
			// An unknown user yields Guid.Empty.
			return u == null ? Guid.Empty : u.root;
		}

		#region ChangeUserRoleForGroup(Guid gGroup, IEnumerable<(Guid gUser, Guid gRole)> remove, IEnumerable<(Guid gUser, Guid gRole)> add, Session session)
		public override void ChangeUserRoleForGroup(Guid gGroup, IEnumerable<(Guid gUser, Guid gRole)> remove,
			IEnumerable<(Guid gUser, Guid gRole)> add, Session session)
		{
			// An unknown group returns without setting any flag.
			if (!Groups.TryGetValue(gGroup, out GroupF g))
				return;

			// Removals are grouped by role. A role is dropped only when both its Users and UsersG
			// end up empty. Removals are ignored if the group has no role list.
			if (remove != null && g.Roles != null)
			{
				GroupsChanged = true;
				var rem = remove.GroupBy(k => k.gRole, e => e.gUser, (k, e) => new RoleF { ID = k, Users = e.ToList() }).ToDictionary(a => a.ID);
				g.Roles.RemoveAll(r =>
				{
					if (rem.TryGetValue(r.ID, out RoleF m))
					{
						r.Users = r.Users?.Except(m.Users).ToList();
						return (r.Users == null || r.Users.Count == 0) && (r.UsersG == null || r.UsersG.Count == 0);
					}
					return false;
				});
			}

			if (add != null)
			{
				GroupsChanged = true;
				if (g.Roles == null)
					g.Roles = new List<RoleF>();
				var rf = g.Roles.ToDictionary(a => a.ID);
				// Added users are merged into an existing role without duplicates, or a new role
				// is appended. GroupsChanged is set whenever add is non-null, even if nothing
				// changes.
				foreach (var h in add.GroupBy(k => k.gRole, e => e.gUser, (k, e) => new RoleF { ID = k, Users = e.ToList() }))
				{
					if (rf.TryGetValue(h.ID, out RoleF r))
						r.Users = (r.Users ?? Enumerable.Empty<Guid>()).Concat(h.Users).Distinct().ToList();
					else
						g.Roles.Add(h);
				}
			}

			if (GroupsChanged)
				SetUnsavedChange();
		}
		#endregion

		#region ChangeRoles(IEnumerable<Role> roles, Session session)
		public override void ChangeRoles(IEnumerable<Role> roles, Session session)
		{
			// Every allow and deny permission ID is registered before the roles that use it are
			// stored.
			AddPerms(roles.SelectMany(a => a.Permissions.Concat(a.PermissionsDeny)).Distinct());
			foreach (var a in roles)
			{
				RolesChanged = true;
				// Replaces or adds the role by ID with a clone, so later changes by the caller do
				// not reach the store.
				Roles[a.Id] = a.Clone();
			}
			if (RolesChanged)
				SetUnsavedChange();
		}
		#endregion
	}
	#endregion
}
