/*
 * Keeps the group tree of a zip-backed data store. Groups live in the Groups dictionary as GroupF
 * objects, which reference configs in Cfgs by id, users in Users through roles, and archive
 * records through filters keyed by record id from OList. The read methods walk this tree and build
 * GroupInfo, CfgInfo and cloned User objects, using per-call dictionaries so that a node reached
 * twice is built only once. The add and remove methods edit Groups and the GroupF objects in place
 * and then call SetGroupsChanged. WriteCfgF writes one config into zFile under a name derived from
 * its Id.
 */
using DevExpress.Xpo;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ENVIS.Model
{
    public partial class UniDataStoreFile
    {

        /// <summary>
        /// Record layout: Name as a BinaryWriter length-prefixed string, then Type and Result as
        /// Int32, then the three timestamps as Int64 ticks. Next come three 16-byte user guids,
        /// with Guid.Empty written for a missing user. Last are three uint-count-prefixed sections:
        /// Data bytes, State bytes, then SubCfgs as 16-byte guids. A null array is written as count
        /// 0, so a reader sees it exactly like an empty one. Example: two SubCfgs take 4 + 32
        /// bytes.
        /// </summary>
        private void WriteCfgF(CfgF cfg)
        {
            // The entry name is the fixed folder plus the Id in "N" format (32 hex digits, no
            // hyphens). Any entry already stored under that name is removed before the new content
            // is added.
            var z = zFile.GetEntry("UNI/Groups/Configs/" + cfg.Id.ToString("N"));

            if (z != null)
                zFile.Delete(z);

            MemoryStream ms = new MemoryStream();
            System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms);
            bw.Write(cfg.Name);
            bw.Write((int)cfg.Type);
            bw.Write((int)cfg.Result);

            bw.Write(cfg.Created.Ticks);
            bw.Write(cfg.Modified.Ticks);
            bw.Write(cfg.ModifiedS.Ticks);

            bw.Write((cfg.CreatedBy == null ? Guid.Empty : cfg.CreatedBy.ID).ToByteArray());
            bw.Write((cfg.ModifiedBy == null ? Guid.Empty : cfg.ModifiedBy.ID).ToByteArray());
            bw.Write((cfg.ModifiedSBy == null ? Guid.Empty : cfg.ModifiedSBy.ID).ToByteArray());

            if (cfg.Data == null)
                bw.Write(0U);
            else
            {
                bw.Write((uint)cfg.Data.Length);
                bw.Write(cfg.Data);
            }

            if (cfg.State == null)
                bw.Write(0U);
            else
            {
                bw.Write((uint)cfg.State.Length);
                bw.Write(cfg.State);
            }

            if (cfg.SubCfgs == null)
                bw.Write(0U);
            else
            {
                bw.Write((uint)cfg.SubCfgs.Length);
                foreach (var guid in cfg.SubCfgs)
                    bw.Write(guid.ToByteArray());
            }

            // Rewinds the stream so the data source reads the record from its first byte; left at
            // the end, the entry would be written empty.
            ms.Position = 0;

            zFile.Add(new StreamDS(ms), "UNI/Groups/Configs/" + cfg.Id.ToString("N"));
        }

        /// <summary>
        /// Fills every group in Groups into groupsI, then chooses which filled groups become direct
        /// children of a synthetic result root. Configs not reached through any group are attached
        /// to that root as ungrouped. The users out list holds one clone per user found through the
        /// roles.
        /// </summary>
        public override GroupInfo GetAllGroupInfos(Guid rootID, Session session, out List<User> users)
        {
            Dictionary<Guid, GroupInfo> groupsI = new Dictionary<Guid, GroupInfo>();
            Dictionary<Guid, User> usersI = new Dictionary<Guid, User>();
            Dictionary<Guid, CfgInfo> cfgsI = new Dictionary<Guid, CfgInfo>();
            // Filters whose recID has no record here are skipped when building archive entries.
            var recs = OList.GetRecord().ToDictionary(a => a.Id); // int ist die RecordID!
            // The groupsI check builds each group once and stops the recursion on a group already
            // seen. CurrentClones is 1 only when the outer loop reaches the group before it is
            // reached as another group's subgroup.
            void fill(GroupF g, bool isRoot)
            {
                if (groupsI.ContainsKey(g.ID))
                    return;
                var gi = new GroupInfo() { ID = g.ID, Name = g.Name, CurrentClones = isRoot ? 1 : 0 };
                groupsI.Add(g.ID, gi);
                foreach (var a in g.ConfigIDs ?? Enumerable.Empty<Guid>())
                {
                    if (Cfgs.TryGetValue(a, out var cfg))
                    {
                        // A config listed in several groups gets one CfgInfo instance, shared by
                        // each group, with CheckedOut forced to false.
                        if (!cfgsI.TryGetValue(cfg.Id, out var ai))
                        {
                            ai = cfg.ToCfgInfo(usersI);
                            ai.CheckedOut = false;
                            cfgsI.Add(cfg.Id, ai);
                        }
                        gi.AddCfg(ai);
                    }
                }

                foreach (var a in g.Roles ?? Enumerable.Empty<RoleF>())
                {
                    foreach (var uId in a.Users ?? Enumerable.Empty<Guid>())
                    {
                        if (!Users.TryGetValue(uId, out var user))
                            continue;

                        // A clone is taken every time, but only the first one is kept. Each user
                        // therefore appears once, under the first group filled that lists it.
                        // Example: a user in roles of groups A and B, with A filled first, is
                        // added only to A.
                        var ui = user.Clone();

                        if (!usersI.ContainsKey(uId))
                        {
                            usersI.Add(uId, ui);
                            gi.AddUser(ui);
                        }
                    }
                }

                // The recursion puts subgroups into groupsI; it does not attach them to gi.
                foreach (var a in g.Subgroups ?? Enumerable.Empty<GroupF>())
                {
                    fill(a, false);
                }

                foreach (var a in g.Filters ?? Enumerable.Empty<ArchiveFilter>())
                {
                    if (!recs.TryGetValue(a.recID, out var archObj))
                        continue;
                    // The filter is cloned so that changes made by the caller do not reach the
                    // stored filter.
                    var ai = new ArchiveInfo()
                    {
                        Name = archObj.measName,
                        ID = new ArchiveID(a.groupId, a.recID),
                        Filter = a.Clone(),
                        RecObject = archObj,
                    };
                    gi.AddArch(ai);
                }
            };

            foreach (var root in Groups.Values)
            {
                fill(root, true);
            }

            /* remove unused subgroups */
            var us = groupsI.Values.Where(a => !(a.Tag is bool)).ToList();
            foreach (var item in us)
            {
                SetUsed(item);
            }
            var rs = groupsI.Values.Where(a => !(a.Tag is byte)).ToList();
            foreach (var item in rs)
            {
                item.SetMaxDepth();
            }
            // Sorts by MaxDepth descending, then by Name with string.CompareTo. Example: depths 3
            // and 1 put the depth-3 group first, so the deepest unmarked groups are promoted
            // before the groups they contain.
            rs.Sort((a, b) =>
            {
                int bb = a.MaxDepth.CompareTo(b.MaxDepth);
                return bb != 0 ? -bb : a.Name.CompareTo(b.Name);
            });

            // Marks gi and its whole subtree with a byte Tag. Already-marked nodes stop the walk,
            // so a shared subtree is visited once.
            void SetUsed(GroupInfo gi)
            {
                if (gi.Tag is byte)
                    return;
                gi.Tag = (byte)0;
                if (gi.Subgroups != null)
                {
                    foreach (var a in gi.Subgroups)
                        SetUsed(a);
                }
            };

            // Each group still unmarked after the earlier passes becomes an extra top-level entry,
            // with CurrentClones raised. Its subtree is then marked so its descendants are not
            // promoted as well.
            foreach (var item in rs)
            {
                if (item.Tag is byte)
                    continue;

                item.CurrentClones++;
                us.Add(item);
                SetUsed(item);
            }

            /* return also ungrouped documents */
            var ugc = new List<CfgInfo>();
            // Unlike grouped configs, these CfgInfo objects keep whatever CheckedOut value
            // ToCfgInfo produced.
            foreach (var cfg in Cfgs)
            {
                if(!cfgsI.ContainsKey(cfg.Key))
                {
                    var ci = cfg.Value.ToCfgInfo(usersI);
                    ugc.Add(ci);
                    cfgsI.Add(cfg.Key, ci);
                }
            }

            users = usersI.Values.ToList();

            // The result root has no ID or Name. Cfgs stays null unless there is at least one
            // ungrouped config.
            var result = new GroupInfo()
            {
                Subgroups = us,
            };
            if (ugc.Count > 0)
                result.Cfgs = ugc;

            return result;
        }

        /// <summary>
        /// With filter.IDisGroup, ID is a group id, and the result is that group's tree, or null
        /// when the id is unknown. Otherwise ID is a user id, or Guid.Empty for all users, and the
        /// result is a synthetic group named after the user's login or "ALL". links and cfgDir are
        /// bound to the live collections at the start; users and groups are set in finally, so they
        /// are filled on every exit. Example: an unknown user id returns null with empty users and
        /// groups lists.
        /// </summary>
        public override GroupInfo GetGroupInfos(Guid ID, InfoFilter filter, Session session, out List<User> users, out List<Group> groups, out List<GroupLink> links, out Dictionary<Guid, CfgInfo> cfgDir)
        {
            Dictionary<Guid, User> usersI = new Dictionary<Guid, User>();
            users = null;
            Dictionary<Guid, GroupInfo> groupsI = new Dictionary<Guid, GroupInfo>();
            groups = null;
            List<GroupLink> linksI = new List<GroupLink>();
            links = linksI;
            Dictionary<Guid, CfgInfo> cfgsI = new Dictionary<Guid, CfgInfo>();
            cfgDir = cfgsI;
            try
            {
                // With ArchiveInfoType.All, filters are kept even when their record is missing,
                // giving entries with a null Name and RecObject.
                bool read_all_inf = filter.infoType == ArchiveInfoType.All;
                var archs = filter.archs;
                var range = filter.range;
                // A null or empty archs becomes the indices 0 to 19. The archive-index filtering
                // below runs only when archs.Length differs from ArchiveIDX.ArchCount.
                if (archs == null || archs.Length == 0)
                {
                    archs = Enumerable.Range(0, 20).Select(a => (byte)a).ToArray();
                }
                var recs = OList.GetRecord().ToDictionary(a => a.Id); // int ist die RecordID!

                if (filter.IDisGroup)
                {
                    // Both branches end in read_group, which itself checks filter.RecurseSubgroups
                    // before descending.
                    if (Groups.TryGetValue(ID, out var group))
                        return filter.RecurseSubgroups ? read_group(group) : read_group_this(group);
                }
                else
                {
                    string name = "ALL";
                    if (ID != Guid.Empty)
                    {
                        if (!Users.TryGetValue(ID, out var user))
                            return null;
                        usersI.Add(user.ID, user.Clone());
                        name = user.Login;
                    }
                    // The synthetic node is registered in groupsI, so it appears in the groups out
                    // list.
                    var group = new GroupInfo() { ID = ID, Name = name };
                    if(!groupsI.ContainsKey(ID))
                        groupsI.Add(ID, group);
                    if (filter.RecurseSubgroups)
                    {
                        List<GroupInfo> galles;
                        if (ID == Guid.Empty)
                        {
                            // With no user given, every group that has at least one role with any
                            // users is read.
                            galles = Groups.Where(a => a.Value.Roles?.Exists(b => b.Users?.Any() ?? false) ?? false)
                                .Select(ReadAnyGroup).ToList();
                        }
                        else
                        {
                            // With no user groups, the groups are chosen by the user's role. With
                            // one or more user groups, those groups are read together with the
                            // groups where the user has a role of its own (its home folder).
                            var ugu = GetUserGroupsForUser(ID, session);
                            if (ugu == null || ugu.Count == 0)
                            {
                                // All three selectors call read_group; the cases differ only in
                                // which groups they pick.
                                galles = Groups.Where(IsUserGroupRole).Select(ReadAnyGroup).ToList();
                            }
                            else if (ugu.Count == 1)
                            {
                                var ugu0 = ugu.First();
                                galles = Groups.Where(a => a.Value.ID == ugu0 || IsUserGroupRole(a)).Select(ReadSingleGroup).ToList();
                            }
                            else
                            {
                                galles = Groups.Where(a => ugu.Any(b => a.Value.ID == b) || IsUserGroupRole(a)).Select(ReadUserGroup).ToList();
                            }
                        }
                        if (galles != null && galles.Count > 0)
                        {
                            group.Subgroups = galles;
                        }

                        group.Subgroups = galles;
                    }

                    return group;
                }

                bool IsUserGroupRole(KeyValuePair<Guid, GroupF> a) => User_Group_Role(ID, a.Value);
                GroupInfo ReadAnyGroup(KeyValuePair<Guid, GroupF> a) => read_group(a.Value);

                GroupInfo ReadSingleGroup(KeyValuePair<Guid, GroupF> a) => read_group(a.Value);
                GroupInfo ReadUserGroup(KeyValuePair<Guid, GroupF> a) => read_group(a.Value);

                GroupInfo read_group_this(GroupF group)
                {
                    return read_group(group);
                }
                // Memoized through groupsI: a group reached under several parents yields one
                // shared GroupInfo, and the recursion ends on a group already read. Roles add
                // (user-group, role id) pairs to UGRoles and one RoleUser per user found in Users.
                // CopyUser makes one clone per user per call.
                GroupInfo read_group(GroupF group)
                {
                    if (groupsI.TryGetValue(group.ID, out var aa))
                        return aa;

                    aa = new GroupInfo() { ID = group.ID, Name = group.Name };
                    groupsI.Add(group.ID, aa);

                    if (group.Roles != null)
                        foreach (var role in group.Roles)
                        {
                            if (role.UsersG != null)
                                aa.UGRoles = (aa.UGRoles ?? new (Guid, Guid)[0]).Concat(role.UsersG.Select(g => (g, role.ID))).ToArray();
                            if (role.Users == null)
                                continue;
                            foreach (var user in role.Users)
                            {
                                // User ids not present in Users are skipped.
                                if (!CopyUser(user, usersI, out var uu))
                                    continue;

                                (aa.Roles ??= new List<RoleUser>()).Add(new RoleUser(role.ID, uu));
                            }
                        }
                    if (group.ConfigIDs != null)
                    {
                        foreach (var cfg in group.ConfigIDs)
                        {
                            if (Cfgs.TryGetValue(cfg, out var cObj))
                            {
                                // Shared CfgInfo instances are also returned to the caller through
                                // cfgDir.
                                if (!cfgsI.TryGetValue(cfg, out var cInfo))
                                {
                                    cInfo = cObj.ToCfgInfo(usersI);

                                    cfgsI.Add(cfg, cInfo);
                                }
                                aa.AddCfg(cInfo);
                            }
                        }
                    }
                    if (group.Filters != null)
                    {
                        IEnumerable<ArchiveFilter> fts = group.Filters;
                        // The query is built lazily and runs at the ToList below. Without
                        // read_all_inf, filters with no record are dropped. When archs is
                        // restricted, filters with arch 255 or a listed arch are kept. When a
                        // range is also given, a filter must overlap it. Example: archTime 1..5
                        // against range 4..8 is kept; 1..3 is dropped because 3 < 4.
                        if (archs.Length != ArchiveIDX.ArchCount || !read_all_inf)
                        {
                            if (!read_all_inf)
                            {
                                fts = fts.Where(ft => recs.ContainsKey(ft.recID));
                            }
                            if (archs.Length != ArchiveIDX.ArchCount)
                            {
                                // 255 is the arch value that AddSubGroup and
                                // AddUnassignedRecordsToGroup give their filters; such filters
                                // pass whatever archs holds.
                                fts = fts.Where(ft => ft.arch == 255 || archs.Contains(ft.arch));
                                if (range != null)
                                {
                                    fts = fts.Where(ft => ft.archTime.DateMin <= range.DateMax && ft.archTime.DateMax >= range.DateMin &&
                                                ft.archTime.DateMax >= range.DateMin);
                                }
                            }
                        }
                        // Returns null for a missing record unless read_all_inf is set.
                        ArchiveInfo ToArchiveInfo(ArchiveFilter ft)
                        {
                            var found = recs.TryGetValue(ft.recID, out var rec);
                            if (!read_all_inf && !found)
                                return null;

                            return new ArchiveInfo()
                            {
                                Name = rec?.measName,
                                ID = new ArchiveID(ft.groupId, ft.recID),
                                Filter = ft.Clone(),
                                RecObject = rec,
                            };
                        };

                        void AddArchiveInfo(ArchiveInfo a)
                        {
                            if (a != null)
                            {
                                aa.AddArch(a);
                            }
                        }

                        var ftss = fts.Select(ToArchiveInfo).Where(a => a != null).ToList();
                        // When read_all_inf is set and no filter survives, the group gets one
                        // entry per known record instead. Each entry has no Filter and an
                        // ArchiveID built from the method's ID argument rather than group.ID.
                        if (ftss.Count == 0 && read_all_inf)
                        {
                            foreach (var rec in recs.Values)
                            {
                                var ai = new ArchiveInfo()
                                {
                                    Name = rec.measName,
                                    ID = new ArchiveID(ID, rec.Id),
                                    RecObject = rec,
                                };
                                AddArchiveInfo(ai);
                            }
                        }
                        else
                        {
                            ftss.ForEach(AddArchiveInfo);
                        }
                    }
                    // Every parent-child edge is recorded as a GroupLink, including edges to a
                    // group already read through another parent. The links therefore keep the full
                    // graph even though subgroup nodes are shared.
                    if (filter.RecurseSubgroups && group.Subgroups != null)
                    {
                        foreach (var a in group.Subgroups)
                        {
                            var b = read_group(a);

                            aa.AddSubGroup(b);

                            if (groupsI.ContainsKey(a.ID)) // read?
                                linksI.Add(new GroupLink(group.ID, b.ID));
                        }
                    }

                    return aa;
                }
            }
            finally
            {
                // Runs on every return and on exceptions. It lists each node in groupsI as a
                // Group, the synthetic user or "ALL" node included.
                groups = groupsI.Values.Select(a => new Group(a.ID, a.Name)).ToList();
                users = usersI.Values.ToList();
            }
            return null;
        }



        /// <summary>
        /// Returns the clone already in to when there is one. Otherwise it clones the user from
        /// Users and caches it, so each id gets one clone per call. It returns false with user null
        /// when the id is unknown.
        /// </summary>
        bool CopyUser(Guid id, Dictionary<Guid, User> to, out User user)
        {
            if (!to.TryGetValue(id, out user))
            {
                if (Users.TryGetValue(id, out user))
                {
                    user = user.Clone();
                    to.Add(id, user);
                }
                else
                    user = null;
            }

            return user != null;
        }

        /// <summary>
        /// Works only from the given object and never consults Users. A null user gives null; an id
        /// already present returns the stored copy.
        /// </summary>
        static User CopyUser(User user, Dictionary<Guid, User> to)
        {
            if (user == null)
                return null;

            var id = user.ID;

            if (to.TryGetValue(id, out var usr))
                return usr;

            user = user.Clone();
            to.Add(id, user);

            return user;
        }

        /// <summary>
        /// Collects the record ids referenced by any filter of any group. Each record not
        /// referenced gets a new leaf group with one filter (arch 255, null time). The leaf goes
        /// under a folder group named after the record's object path, which is a direct child of
        /// gParent. Returns the number of records added, or 0 for an unknown parent. Example: two
        /// unreferenced records with path P give one folder P and two leaves, and the method
        /// returns 2.
        /// </summary>
        public override int AddUnassignedRecordsToGroup(Guid gParent, Session session)
        {
            if (!Groups.TryGetValue(gParent, out var group))
                return 0;
            var sgr = group.Subgroups;
            if (sgr == null)
                group.Subgroups = sgr = new List<GroupF>();

            var z = new HashSet<int>();
            foreach (var g in Groups)
            {
                if (g.Value.Filters == null)
                    continue;
                foreach (var f in g.Value.Filters)
                {
                    z.Add(f.recID);
                }
            }

            var cac = OList.GetRecord();
            int res = 0;
            foreach (var record in cac)
            {
                var rid = record.Id;
                if (!z.Contains(rid))
                {
                    var pnam = record.identifyDB.objekt.GetPath(null, 0);
                    // Matches by Name among the direct subgroups only; a folder created for an
                    // earlier record is reused.
                    var parent = sgr.Find(a => a.Name == pnam);
                    if (parent == null)
                    {
                        parent = new GroupF { Name = pnam, ID = Guid.NewGuid() };
                        sgr.Add(parent);
                        Groups.Add(parent.ID, parent);
                    }
                    var pg = new GroupF
                    {
                        Name = record.measName,
                        ID = Guid.NewGuid(),
                    };
                    // The filter's group id is the new leaf's own id.
                    pg.Filters = new List<ArchiveFilter>() { new ArchiveFilter(pg.ID, record.Id, 255, null) };
                    (parent.Subgroups ?? (parent.Subgroups = new List<GroupF>())).Add(pg);
                    Groups.Add(pg.ID, pg);
                    res += 1;
                }
            }

            // The change flag is set only when something was added.
            if (res > 0)
                SetGroupsChanged();

            return res;
        }

        /// <summary>
        /// Creates a group that is in Groups but attached to no parent, with one role holding the
        /// user. It throws for an unknown user; gRole is not checked.
        /// </summary>
        public override Guid AddUserGroup(string name, Guid gUser, Guid gRole, Session session)
        {
            if (!Users.ContainsKey(gUser))
                throw new Exception("User not exists!");

            Guid gg = Guid.NewGuid();

            var group = new GroupF()
            {
                Name = name,
                ID = gg,
                Roles = new List<RoleF>() { new RoleF() { ID = gRole, Users = new List<Guid>() { gUser } } }
            };
            Groups.Add(gg, group);

            SetGroupsChanged();

            return gg;
        }

        /// <summary>
        /// The copy gets the source's name, its own single role with the user, and new lists
        /// holding the same elements. Its Subgroups are the same GroupF objects, so edits to a
        /// subgroup show under both groups. The source's roles are not copied.
        /// </summary>
        public override Guid AddUserGroupCopy(Guid sourceGroup, Guid gUser, Guid gRole, Session session)
        {
            if (!Groups.TryGetValue(sourceGroup, out var gparent))
                throw new Exception("Group not exists!");
            if (!Users.ContainsKey(gUser))
                throw new Exception("User not exists!");

            Guid gg = Guid.NewGuid();

            var group = new GroupF()
            {
                Name = gparent.Name,
                ID = gg,
                Roles = new List<RoleF>() { new RoleF() { ID = gRole, Users = new List<Guid>() { gUser } } },

                Subgroups = gparent.Subgroups?.ToList(),
                Filters = gparent.Filters?.ToList(),
                ConfigIDs = gparent.ConfigIDs?.ToList(),
                FileIDs = gparent.FileIDs?.ToList(),
            };
            Groups.Add(gg, group);

            SetGroupsChanged();

            return gg;
        }

        /// <summary>
        /// Creates the role in the group when it is missing. It returns false, without setting the
        /// change flag, when the user is already in that role. It throws for an unknown group or
        /// user.
        /// </summary>
        public override bool AddUserToExistingGroup(Guid gGroup, Guid gUser, Guid gRole, Session session)
        {
            if (!Groups.TryGetValue(gGroup, out var group))
                throw new Exception("Group not exists!");
            if (!Users.TryGetValue(gUser, out var user))
                throw new Exception("User not exists!");

            var reff = group.Roles ?? (group.Roles = new List<RoleF>());
            var role = reff.Find(a => a.ID == gRole);
            if (role == null)
                reff.Add(role = new RoleF() { ID = gRole });

            var uref = role.Users ?? (role.Users = new List<Guid>());
            if (uref.Exists(a => a == gUser))
                return false;
            uref.Add(gUser);

            SetGroupsChanged();

            return true;
        }

        public override bool RemoveGroupConnectionToUser(Guid gGroup, Guid gUser, bool removeUnusedChildGroups, Session session)
        {
            if (!Groups.TryGetValue(gGroup, out var group))
                throw new Exception("Group not exists!");

            // Reports success when RemoveUser returned a count above zero. SetGroupsChanged runs
            // even when nothing was removed.
            bool suc = group.RemoveUser(gUser) > 0;
            if (removeUnusedChildGroups)
            {
                RemoveUnusedGroupAndCfgs(gGroup);
            }

            SetGroupsChanged();

            return suc;
        }

        /// <summary>
        /// The default recID of -1 creates the group without a filter. Any other value adds one
        /// filter with arch 255 for that record. The group is added both to the parent's Subgroups
        /// and to Groups.
        /// </summary>
        public override Guid AddSubGroup(string name, Guid gParent, Session session, int recID = -1)
        {
            if (!Groups.TryGetValue(gParent, out var gparent))
                throw new Exception("Parent not exists!");

            if (gparent.Subgroups == null)
                gparent.Subgroups = new List<GroupF>();

            Guid gg = Guid.NewGuid();
            var group = new GroupF() { Name = name, ID = gg };
            if (recID != -1)
            {
                group.Filters = new List<ArchiveFilter>() { new ArchiveFilter(gg, recID, 255, null) };
            }
            gparent.Subgroups.Add(group);
            Groups.Add(gg, group);

            SetGroupsChanged();

            return gg;
        }

        /// <summary>
        /// Returns the existing name and changes nothing when the id is taken. It returns null
        /// after creating an unattached group.
        /// </summary>
        public override string AddGroupWithID(Guid id, string name, Session session)
        {
            if (Groups.TryGetValue(id, out var gg))
                return gg.Name;

            var group = new GroupF() { Name = name, ID = id };
            Groups.Add(id, group);

            SetGroupsChanged();

            return null;
        }

        /// <summary>
        /// The copy gets a new id and the source's name, with no roles. Its lists are new but hold
        /// the same items, so its subgroups are the source's GroupF objects. It is attached under
        /// gParent.
        /// </summary>
        public override Guid AddShallowCopy(Guid sourceGroup, Guid gParent, Session session)
        {
            if (!Groups.TryGetValue(sourceGroup, out var group0))
                throw new Exception("Group not exists!");
            if (!Groups.TryGetValue(gParent, out var gparent))
                throw new Exception("Parent group not exists!");

            Guid gg = Guid.NewGuid();
            var gshallow = new GroupF()
            {
                Name = group0.Name,
                ID = gg,
                Filters = group0.Filters?.ToList(),
                ConfigIDs = group0.ConfigIDs?.ToList(),
                FileIDs = group0.FileIDs?.ToList(),

                Subgroups = group0.Subgroups?.ToList(),
            };

            if (gparent.Subgroups == null)
                gparent.Subgroups = new List<GroupF>();

            gparent.Subgroups.Add(gshallow);
            Groups.Add(gg, gshallow);

            SetGroupsChanged();

            return gg;
        }

    }
}
