/*
 * Implements group, setting and user editing for the file-backed store. AddDeepCopy walks a group
 * tree through CopyGroup, CopyFilter and CopySetting, which share three maps from source IDs to
 * copies, so each group, record and setting is copied once per call. The archive files of the
 * copied records are then extracted from the zip if needed and duplicated under the new record
 * IDs. The removal methods gather the config IDs of dropped groups and pass them to
 * RemoveUnusedCfgs, which deletes only those no longer referenced by any remaining group. User
 * methods keep Users, the pending UsersNew records keyed by login and the root-group roles in
 * step, and mutating paths end by raising a changed flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUADETOR.Types;
using SmpMeasNameDB = ENVIS.Model.SmpMeasNameDB;
using DevExpress.Xpo;
using QUADETOR.PackBuilder;
using CompressionLevel = System.IO.Compression.CompressionLevel;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace ENVIS.Model
{
    public partial class UniDataStoreFile : UniDataStore
    {
        /// <summary>
        /// Copies the listed groups (with their filters, settings and subgroups) and the listed
        /// settings under gParent, stamping new settings with the given user, then duplicates the
        /// archive files of every record that a copied filter uses. Throws when the parent group or
        /// the user is missing. cancel is polled before each file, and the groups, settings and
        /// records created before cancellation stay in place.
        /// </summary>
        public override void AddDeepCopy(Guid gParent, Guid user, Guid[] groups, Guid[] settings, Guid[] files,
        Session session, Func<bool> cancel, ReportCopyProgressDelegate reportProgress = null)
        {
            if (!Groups.TryGetValue(gParent, out GroupF g))
                throw new Exception("Parent group not exists!");
            if (!Users.TryGetValue(user, out var u))
                throw new Exception("User not exists!");

            // The parent maps to null, so a subtree that leads back to gParent yields null for it
            // in CopyGroup, and the Where there drops it instead of copying the parent into
            // itself.
            var cG = new Dictionary<Guid, GroupF>();
            cG.Add(gParent, null);

            // cS maps a source setting ID to its new ID, or to Guid.Empty when the source could
            // not be read; cR maps a source record ID to the record copy made by CopyFilter.
            var cS = new Dictionary<Guid, Guid>();
            var cR = new Dictionary<int, SmpMeasNameDB>();
            
            if (groups != null && groups.Length > 0)
            {
                // Configurations and status data are loaded first, because CopyFilter reads
                // ConfList and StatusList for each source record.
                ReadConfs();
                ReadData<UniStatus, UniStatusBin> ("UNI/statusData.bin", "UNI/status.bin",
                    ref StatusBinList, ref StatusList, ref rewriteStatusBin, ref rewriteStatus);
                if (g.Subgroups == null) g.Subgroups = new List<GroupF>();
                foreach (var gid in groups)
                {
                    // The parent itself and unknown IDs are skipped.
                    if (gid != gParent && Groups.TryGetValue(gid, out var gs))
                        g.Subgroups.Add(CopyGroup(gs, u, cG, cS, cR));
                }
            }

            if (settings != null && settings.Length > 0)
            {
                if (g.ConfigIDs == null) g.ConfigIDs = new List<Guid>();
                // Settings that cannot be read come back as Guid.Empty and are left out.
                g.ConfigIDs.AddRange(
                    settings.Select(a => CopySetting(a, u, cS))
                    .Where(a => a != Guid.Empty));
            }
            

            // First pass: list every archive pack of every copied record and sum the file sizes,
            // so that progress is reported against a known total before any file is copied.
            var toCopy = new List<(int rec, RecArch recArch, DateTime time, uint len, UniArchiveBinPack p)>();
            var tLen = 0L;
            foreach (var kv in cR)
            {
                
                var recO = OList.GetRecord(kv.Key);
                var newRec = kv.Value;

                // Archive indexes 0 through 29 are probed for each record; an index with no packs
                // is skipped and gets no directory.
                for (byte arch = 0; arch < 30; arch++)
                {
                    var lp = GetBinPacks(new RecArch(recO, arch));
                    if (lp != null && lp.Count > 0)
                    {
                        var newRecArch = new RecArch(newRec, arch);
                        Directory.CreateDirectory(dir + "\\" + newRec.Id + "\\" + arch);
                        foreach (var p in lp)
                        {
                            // This name format must match the one built in the copy pass below,
                            // since the length is looked up under this name.
                            var fn = recO.Id + "\\" + arch + "\\" + p.key.Time.ToString("yyyy-MM-dd-HH-mm-ss-fff") + ".arch";
                            // The length is the size on disk or, for a file still in the zip, the
                            // entry's uncompressed size; it is 0 when the file is in neither
                            // place.
                            var len = (uint) GetLen(fn);
                            toCopy.Add((recO.Id, newRecArch, p.key.Time, len, p.Copy(newRec)));
                            tLen += len;
                        }
                    }
                }
            }
            
            // A total of zero sends no initial report.
            if (reportProgress != null && tLen != 0)
                reportProgress(0, tLen);

            var cLen = 0L;
            foreach (var x in toCopy)
            {
                // Cancelling stops only the file copies; SetGroupsChanged still runs below for the
                // groups already added.
                if (cancel())
                    break;
                var ra = x.recArch;
                var fn1 = x.rec + "\\" + ra.Arch + "\\" + x.time.ToString("yyyy-MM-dd-HH-mm-ss-fff") + ".arch";
                // A source present only in the zip is extracted to disk first. If it is in neither
                // place the pack is skipped, but its length still counts toward progress.
                if (Decompress(fn1))
                {
                    var fn2 = ra.Rec.Id + "\\" + ra.Arch + "\\" + x.time.ToString("yyyy-MM-dd-HH-mm-ss-fff") + ".arch";
                    System.IO.File.Copy(dir + "\\" + fn1, dir + "\\" + fn2);
                    // The new file goes into ToAdd and its pack into the in-memory list for its
                    // record and archive; a list created here is also marked in RecArchChanged.
                    ToAdd.Add(fn2);
                    if (!zDataList.TryGetValue(ra, out var l))
                    {
                        l = new List<UniArchiveBinPack>();
                        zDataList.Add(ra, l);
                        RecArchChanged.Add(ra);
                    }
                    l.Add(x.p);
                }

                if (reportProgress != null)
                {
                    cLen += x.len;
                    reportProgress(cLen, tLen);
                }
            }
            
            SetGroupsChanged();
        }

        /// <summary>
        /// Returns true when the file is on disk under dir, first extracting it from the zip entry
        /// under "UNI/" with forward slashes if needed; returns false when it exists in neither
        /// place. The existence check and the extraction both run under the lock, so two callers
        /// cannot extract the same file at once.
        /// </summary>
        private bool Decompress(string fileName)
        {
            var f1 = dir + "\\" + fileName;
            lock (this)
            {
                if (System.IO.File.Exists(f1))
                    return true;
                var entry = zFile.GetEntry("UNI/" + fileName.Replace('\\', '/'));
                if (entry != null)
                {
                    DecompressFile(entry, f1);
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Uses the same lookup order as Decompress but neither extracts nor locks.
        /// </summary>
        private long GetLen(string fileName)
        {
            var f1 = dir + "\\" + fileName;
            if (System.IO.File.Exists(f1))
                return new FileInfo (f1).Length;
            var entry = zFile.GetEntry("UNI/" + fileName.Replace('\\', '/'));
            if (entry != null)
                return entry.Size;
            return 0;
        }
        
        
        
        /// <summary>
        /// Returns the copy of g, creating it once per source ID. The copy is entered in Groups and
        /// cG before its children are copied, so a subgroup chain that leads back to g gets this
        /// same copy instead of recursing without end.
        /// </summary>
        private GroupF CopyGroup(GroupF g, User u, Dictionary<Guid, GroupF> cG, Dictionary<Guid, Guid> cS, Dictionary<int, SmpMeasNameDB> cR)
        {
            if (cG.TryGetValue(g.ID, out var ng))
                return ng;
            
            var gId = Guid.NewGuid();
            ng = new GroupF{Name = g.Name, ID = gId};
            Groups.Add(gId, ng);
            cG.Add(g.ID, ng);

            // Filters are rebound to the new group ID; null lists stay null.
            ng.Filters = g.Filters?
                .Select(a => CopyFilter(a, gId, cR))
                .ToList();

            ng.ConfigIDs = g.ConfigIDs?.Select(a => CopySetting(a, u, cS))
                .Where(a => a != Guid.Empty)
                .ToList();

            ng.Subgroups = g.Subgroups?.Select(a => CopyGroup(a, u, cG, cS, cR))
                .Where(a => a != null)
                .ToList();

            return ng;
        }


        /// <summary>
        /// Returns a clone of f bound to group g and to a copy of its record. Through cR each
        /// source record is copied once per deep copy, so several filters on one record share a
        /// single copy.
        /// </summary>
        private UniDataStore.ArchiveFilter CopyFilter(UniDataStore.ArchiveFilter f, Guid g, Dictionary<int, SmpMeasNameDB> cR)
        {
            f = f.Clone();
            f.groupId = g;
            var recID = f.recID;
            if (!cR.TryGetValue(recID, out var rec))
            {
                rec = OList.AddRecordCopy(recID, out SmpMeasNameDB oldRec);
                // Status and configuration lists are indexed by the old record; a record without
                // entries reads as null and the copy gets none.
                StatusList.Add(rec, StatusList[oldRec]?.Select(a => new UniStatus(a.Session){key = new UniConfigKey {measName = rec, Time = a.key.Time}, Data = a.Data, Description = a.Description}).ToList());
                ConfList.Add(rec, ConfList[oldRec]?.Select(a => new UniConfig(a.Session){key = new UniConfigKey{measName = rec, Time = a.key.Time}, Data = a.Data, Description = a.Description}).ToList());
                cR.Add(recID, rec);
                // Both lists gained entries, so both must be written back.
                rewriteStatus = true;
                rewriteCfg = true;
            }

            f.record = rec;
            f.recID = rec.Id;
            return f;
        }



        /// <summary>
        /// Returns the ID of a new copy of setting g, or Guid.Empty when it cannot be found. An
        /// in-memory setting marked Changed is copied field by field; any other setting is read
        /// again from storage to get a fresh instance. Results, misses included, are memoized in
        /// cS, so a setting shared by many groups is copied once.
        /// </summary>
        private Guid CopySetting(Guid g, User u, Dictionary<Guid, Guid> cS)
        {
            if (cS.TryGetValue(g, out var id))
                return id;
            if (Cfgs.TryGetValue(g, out var cfg))
            {
                if (cfg.Changed)
                {
                    cfg = new CfgF
                    {
                        Name = cfg.Name,
                        Type = cfg.Type,
                        Result = cfg.Result,
                        Data = Copy(cfg.Data),
                        State = Copy(cfg.State),
                        SubCfgs = Copy(cfg.SubCfgs)
                    };
                }
                else
                    cfg = ReadCfgF(g, true, false);
            }
            else
                cfg = ReadCfgF(g, true, false);

            if (cfg == null)
            {
                cS.Add(g, Guid.Empty);
                return Guid.Empty;
            }
            
            id = Guid.NewGuid();
            cfg.Id = id;
            // The copy is marked changed so it gets written. Creator, both modifiers and all three
            // timestamps take the copying user and one shared UTC time.
            cfg.Changed = true;
            cfg.CreatedBy = u;
            cfg.ModifiedBy = u;
            cfg.ModifiedSBy = u;
            var d = DateTime.UtcNow;
            cfg.Created = d;
            cfg.Modified = d;
            cfg.ModifiedS = d;
            
            Cfgs.Add(id, cfg);
            cS.Add(g, id);
            return id;
        }

        /// <summary>
        /// Links an existing group as a child of another and returns false, changing nothing, when
        /// it is already a direct child. The same GroupF instance is shared rather than copied, so
        /// a group can sit under several parents.
        /// </summary>
        public override bool AddGroupConnection(Guid gParent, Guid gChild, Session session)
        {
            if (!Groups.TryGetValue(gParent, out GroupF g))
                throw new Exception("Parent not exists!");

            if (!Groups.TryGetValue(gChild, out GroupF gc))
                throw new Exception("Child not exists!");

            var sg = g.Subgroups;
            if (sg == null)
                g.Subgroups = sg = new List<GroupF>();
            else
                if (sg.Exists(a => a.ID == gChild))
                    return false;
            
            sg.Add(gc);
            SetGroupsChanged();
            return true;
        }

        /// <summary>
        /// Removes every link from gParent to gChild. Returns false when there was none, also when
        /// the parent has no subgroup list, since the nullable count is then null. With
        /// removeUnusedChildGroups the child is removed only if RemoveUnusedGroup finds it
        /// unreferenced and not a user's root.
        /// </summary>
        public override bool RemoveGroupConnection(Guid gParent, Guid gChild, bool removeUnusedChildGroups, Session session)
        {
            if (!Groups.TryGetValue(gParent, out GroupF g))
                throw new Exception("Parent not exists!");

            var f = g.Subgroups?.RemoveAll(a => a.ID == gChild);

            if (removeUnusedChildGroups)
                RemoveUnusedGroupAndCfgs(gChild);
            
            SetGroupsChanged();
            return f > 0;
        }

        /// <summary>
        /// Detaches all subgroups of gParent at once. With no list it returns false without
        /// flagging a change; otherwise it returns true only if the list had entries.
        /// </summary>
        public override bool RemoveSubGroups(Guid gParent, bool removeUnusedChildGroups, Session session)
        {
            if (!Groups.TryGetValue(gParent, out GroupF g))
                throw new Exception("Parent not exists!");

            var sg = g.Subgroups;
            if (sg == null) return false;
            // The list is cleared before cleanup so that gParent no longer counts as referencing
            // the detached children.
            g.Subgroups = null;

            if (removeUnusedChildGroups)
            {
                var cfgs = new HashSet<Guid>();
                var roots = Users.Values.Select(u => u.root).ToHashSet();
                foreach (var gr in sg)
                    RemoveUnusedGroup(gr.ID, cfgs, roots);
                RemoveUnusedCfgs(cfgs);
            }
            SetGroupsChanged();
            return sg.Count > 0;
        }


        /// <summary>
        /// The root groups of all users are protected. Configs of the removed groups are then
        /// deleted if no other group uses them.
        /// </summary>
        private void RemoveUnusedGroupAndCfgs(Guid id)
        {
            var cfgs = new HashSet<Guid>();
            var roots = Users.Values.Select(u => u.root).ToHashSet();
            
            RemoveUnusedGroup(id, cfgs, roots);
            RemoveUnusedCfgs(cfgs);
        }


        /// <summary>
        /// Candidates still listed by any group in Groups are kept and the rest are deleted. Call
        /// it after the groups are removed from Groups, or their own lists keep the candidates
        /// alive.
        /// </summary>
        private void RemoveUnusedCfgs(HashSet<Guid> cfgs)
        {
            var usedCfgs = new HashSet<Guid>();
            foreach (var gr in Groups)
            {
                if (gr.Value.ConfigIDs != null)
                    foreach (var c in gr.Value.ConfigIDs)
                        usedCfgs.Add(c);
            }

            foreach (var c in cfgs.Except(usedCfgs))
                RemoveCfg(c);
        }


        /// <summary>
        /// Queues the setting in CfgsToDel, drops it from memory and strips it from every user's
        /// default list. Null or emptied default lists are collected and removed after the loop,
        /// since the dictionary cannot change while it is enumerated.
        /// </summary>
        private void RemoveCfg(Guid cfg)
        {
            CfgsToDel.Add(cfg);
            Cfgs.Remove(cfg);

            var changed = false;
            var rm = new List<Guid>();
            foreach (var kv in UserDefaultsCfgs)
            {
                var udc = kv.Value;
                if (udc == null)
                {
                    rm.Add(kv.Key);
                    continue;
                }
                if (udc.RemoveAll(a => a == cfg) > 0)
                    changed = true;
                if (udc.Count == 0)
                    rm.Add(kv.Key);
            }

            foreach (var k in rm)
                UserDefaultsCfgs.Remove(k);

            if (changed || rm.Count > 0)
                SetUserDefaultChanged();
        }
        
        
        
        
        
        
        /// <summary>
        /// Removes group id when it exists, is not a user's root and ContainsChild finds it under
        /// no group, then tries the same on each of its subgroups. The group leaves Groups before
        /// the recursion, so its own subgroup list no longer counts as a reference to its children.
        /// Config IDs of removed groups are added to cfgs.
        /// </summary>
        private void RemoveUnusedGroup(Guid id, HashSet<Guid> cfgs, HashSet<Guid> roots)
        {
            if (Groups.TryGetValue(id, out var g) && !roots.Contains(id) && !Groups.Any(a => a.Value.ContainsChild(id)))
            {
                
                Groups.Remove(id);
                
                if (g.ConfigIDs != null)
                    foreach (var cfg in g.ConfigIDs)
                        cfgs.Add(cfg);

                if (g.Subgroups != null)
                    foreach (var gr in g.Subgroups)
                        RemoveUnusedGroup(gr.ID, cfgs, roots);
            }
        }

        /// <summary>
        /// Removes g and its whole subtree regardless of other references, gathering config IDs. A
        /// failed Remove means the group is already gone, which ends the walk on shared or cyclic
        /// subgroups.
        /// </summary>
        private void DeleteGroupI(GroupF g, HashSet<Guid> cfgs)
        {
            if (!Groups.Remove(g.ID))
                return;

            if (g.ConfigIDs != null)
                foreach (var cfg in g.ConfigIDs)
                    cfgs.Add(cfg);

            if (g.Subgroups != null)
                foreach (var gr in g.Subgroups)
                    DeleteGroupI(gr, cfgs);
        }





        public override bool RenameGroup(string name, Guid gID, Session session)
        {
            if (!Groups.TryGetValue(gID, out GroupF g))
                return false;

            g.Name = name;
            SetGroupsChanged();
            return true;
        }


        /// <summary>
        /// Returns false for an unknown ID. Subgroups are deleted even when other groups also list
        /// them, and the pruning below removes those references.
        /// </summary>
        public override bool DeleteGroup(Guid gID, Session session)
        {
            if (!Groups.TryGetValue(gID, out GroupF g))
                return false;
            var c = new HashSet<Guid>();
            DeleteGroupI(g, c);
            // The deleted groups are dropped from the subgroup lists that still name them.
            foreach (var p in Groups.Values) p.Subgroups?.RemoveAll(a => !Groups.ContainsKey(a.ID));
            RemoveUnusedCfgs(c);
            SetGroupsChanged();
            return true;
        }

        /// <summary>
        /// Returns the existing ID when the login is taken. Otherwise it creates the user with
        /// status 0, a hashed password and a new root group named after the login, and queues the
        /// record in UsersNew under the login.
        /// </summary>
        public override Guid AddUser(string user, string psw, Session session, out bool alreadyExists)
        {
            var u = Users.Values.FirstOrDefault(a => a.Login == user);
            alreadyExists = u != null;
            if (alreadyExists)
                return u.ID;
            
            SetUnsavedChange();
            var id = Guid.NewGuid();
            var hP = HashPsw(user, psw);
            GroupsChanged = true;
            var rootGroup = Guid.NewGuid();
            Groups.Add(rootGroup, new GroupF{ID = rootGroup, Name = user.CorrectFileName()});
            Users.Add(id, new User(id, user){root = rootGroup});
            UsersNew.Add(user, new UserInfo{ID = id, Login = user, hashPassword = hP, status = 0, root = rootGroup});
            return id;
        }

        /// <summary>
        /// Adds the user unless the login exists and returns true only when it was added. On a
        /// match, alreadyExistsUser gets a copy of the existing record, from UsersNew or read from
        /// storage, with rootRoles set to the roles of its root group that list its ID. Throws on a
        /// null or empty login.
        /// </summary>
        public override bool AddUser(UserInfo user, Session session, out UserInfo alreadyExistsUser)
        {
            if (user.Login == null)
                throw new ArgumentNullException("user");
            if (user.Login == "")
                throw new ArgumentException("user");
            // ModifyUser treats 255 as "leave unchanged", so a new user gets status 0 instead.
            if (user.status == 255)
                user.status = 0;

            alreadyExistsUser = null;
            var login = user.Login;

            if (UsersNew.TryGetValue(login, out var i))
            {
                alreadyExistsUser = i.Clone();
                if (i.root != Guid.Empty && Groups.TryGetValue(i.root, out var rg))
                {
                    var id = i.ID;
                    alreadyExistsUser.rootRoles = rg.Roles.Where(a => a.Users != null && a.Users.Contains(id)).Select(a => a.ID)
                        .ToHashSet();
                }
                return false;
            }

            var u = Users.Values.FirstOrDefault(a => a.Login == login);
            if (u == null)
            {
                var id = Guid.NewGuid();
                // ID, registration time and root are written to the caller's object as well,
                // before a clone of it is queued.
                user.ID = id;
                user.registered = DateTime.UtcNow;
                // Without a given root the user gets a new root group, placed under the shared
                // Users group, which is created if missing.
                if (user.root == Guid.Empty)
                {
                    user.root = Guid.NewGuid();
                    GroupsChanged = true;
                    var rg = new GroupF {ID = user.root, Name = user.Login.CorrectFileName()};
                    Groups.Add(user.root, rg);

                    if (!Groups.TryGetValue(UsersGroupId, out var s))
                    {
                        s = new GroupF {ID = UsersGroupId, Name = "Users"};
                        Groups.Add(UsersGroupId, s);
                    }

                    if (s.Subgroups == null) s.Subgroups = new List<GroupF>();
                    s.Subgroups.Add(rg);
                        
                    if (user.rootRoles != null && user.rootRoles.Count > 0)
                        rg.AddUserRoles(id, user.rootRoles);
                }
                else if (user.rootRoles != null && user.rootRoles.Count > 0 && Groups.TryGetValue(user.root, out var rg))
                {
                    // With a given root, roles are assigned only when that group exists; the group
                    // itself is not created.
                    GroupsChanged = true;
                    rg.AddUserRoles(id, user.rootRoles);
                }

                UsersNew.Add(login, user.Clone());
                Users.Add(id, new User(id, user.Login){root = user.root});
                SetUnsavedChange();
                return true;
            }
            else
            {
                alreadyExistsUser = ReadUser(u.ID, false);
                if (alreadyExistsUser.root != Guid.Empty && Groups.TryGetValue(alreadyExistsUser.root, out var rg))
                {
                    var id = alreadyExistsUser.ID;
                    alreadyExistsUser.rootRoles = rg.Roles.Where(a => a.Users != null && a.Users.Contains(id)).Select(a => a.ID)
                        .ToHashSet();
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the non-null fields of user to the stored user: null means unchanged, and so
        /// does status 255. Login and password hash must be given together. Returns false for an
        /// unknown ID or when nothing changed.
        /// </summary>
        public override bool ModifyUser(UserInfo user, Session session)
        {
            var nLogin = user.Login;
            if ((nLogin == null) ^ (user.hashPassword == null))
                throw new Exception("Must enter both Login and Password");

            var id = user.ID;
            if (!Users.TryGetValue(id, out var u))
                return false;

            var change = false;
            // A pending record in UsersNew is edited in place. Without one, x is the default pair
            // with a null Key, and the record is read from storage and queued at the end.
            var x = UsersNew.FirstOrDefault(a => a.Value.ID == id);
            var z = x.Value;
            if (z == null)
            {
                z = ReadUser(id, true);
                if (z == null)
                    return false;
                // A new login must not be used by any user.
                if (nLogin != null && z.Login != nLogin)
                {
                    if (Users.Any(a => a.Value.Login == nLogin))
                        throw new Exception("User already exists");
                    u.Login = nLogin;
                    z.updateCredentials = DateTime.UtcNow;
                    z.Login = nLogin;
                    change = true;
                }
            }
            else if (nLogin != null && z.Login != nLogin)
            {
                if (Users.Any(a => a.Value.Login == nLogin))
                    throw new Exception("User already exists");
                u.Login = nLogin;
                z.updateCredentials = DateTime.UtcNow;
                z.Login = nLogin;
                change = true;
                // UsersNew is keyed by login, so a renamed pending record is re-keyed.
                UsersNew.Remove(x.Key);
                UsersNew.Add(nLogin, z);
            }
            if (user.hashPassword != null)
            {
                z.updateCredentials = DateTime.UtcNow;
                user.updateCredentials = z.updateCredentials;
                // The hash is cloned so that later changes to the caller's array do not reach the
                // stored record.
                z.hashPassword = (byte[])user.hashPassword.Clone();
                change = true;
            }

            if (user.email != null)
            {
                z.email = user.email;
                // A new email or phone clears its verification time, and the caller's object is
                // set to match.
                z.emailVerified = DateTime.MinValue;
                user.emailVerified = DateTime.MinValue;
                change = true;
            }

            if (user.phone != null)
            {
                z.phone = user.phone;
                z.phoneVerified = DateTime.MinValue;
                user.phoneVerified = DateTime.MinValue;
                change = true;
            }

            if (user.name != null)
            {
                z.name = user.name;
                change = true;
            }

            if (user.web != null)
            {
                z.web = user.web;
                change = true;
            }

            if (user.address != null)
            {
                z.address = user.address;
                change = true;
            }

            if (user.status != 255)
            {
                z.status = user.status;
                change = true;
            }

            var hGroupChange = false;
            // Guid.Empty keeps the current root. rootRoles, if given, then replaces the user's
            // roles in that root, and an empty set removes them all.
            if (user.root == Guid.Empty)
            {
                if (user.rootRoles != null && z.root != Guid.Empty && Groups.TryGetValue(z.root, out var g))
                {
                    hGroupChange = true;
                    g.RemoveUser(id);
                    if (user.rootRoles.Count > 0)
                        g.AddUserRoles(id, user.rootRoles);
                }
            }
            else
            {
                // A new root removes the user from the roles of every group before granting roles
                // in the new root.
                change = true;
                hGroupChange = true;
                z.root = user.root;
                u.root = user.root;
                foreach (var g in Groups.Values)
                    g.RemoveUser(id);
                if (user.rootRoles != null && user.rootRoles.Count > 0 && Groups.TryGetValue(z.root, out var rg))
                    rg.AddUserRoles(id, user.rootRoles);
            }


            // This check runs before role changes set change, so a role-only change flags the
            // groups but does not queue a record read from storage.
            if (change && x.Key == null)
                UsersNew.Add(z.Login, z);
            
            if (hGroupChange)
            {
                GroupsChanged = true;
                change = true;
            }

            if (change)
            {
                SetUnsavedChange();
                return true;
            }

            return false;
        }

    } // class UniDataStoreFile
}
