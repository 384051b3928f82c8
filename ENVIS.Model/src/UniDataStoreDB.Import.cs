/*
 * Imports a set of groups, with their nested subgroups, configurations, users and archive-filter
 * records, from another store into this SQL-backed store, and calls the msg callbacks to decide
 * how each detected difference is resolved. A first pass walks the group trees to collect IDs.
 * Imported users, configs and groups are then compared with what the target already holds, and
 * each needed change is queued in its own list or ID-remap dictionary. Remaps built early (user,
 * config and record IDs) are applied to the later comparisons. After the comparisons one
 * transaction is opened, the queued changes are written in dependency order, and the transaction
 * is committed or rolled back.
 */
using DevExpress.Xpo;
using QUADETOR.Types;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ENVIS.Model
{
    public partial class UniDataStoreDB : UniDataStore
    {
        /// <summary>
        /// Returns false as soon as any msg callback gives an answer that is not handled for that
        /// case; this happens before the transaction opens, so no queued change is written. Returns
        /// true after the commit; an exception in the write phase rolls back and propagates.
        /// </summary>
        public override bool Import(List<GroupInfo> groups, MessagesImportI msg, UniDataStore ds, 
            Session dsS, Session s)
        {
            // The session must not already carry a transaction, because the method begins, commits
            // and rolls back its own on s; cn is kept for all later commands.
            GetConnectionAndTransaction(s, out SqlConnection cn, out SqlTransaction? tr);
            if (tr != null)
                throw new Exception("Import function cannot be run in transaction. It control transactions itself!");

            // The source store's own user is included in the users fetched from ds even if no role
            // references it, unless its ID is Guid.Empty.
            Guid userId = ds.UserID;
            HashSet<Guid> cfgIds = new();
            HashSet<Guid> userIds = new();
            if (userId != Guid.Empty)
                userIds.Add(userId);
            // groupIDs collects every group of the trees once by ID; recsD collects the distinct
            // filter records by their int Id.
            Dictionary<Guid, GroupInfo> groupIDs = new();
            Dictionary<int, SmpMeasNameDB> recsD = new();
            for (int i = 0; i < groups.Count; i++)
                GetAllIDs(groups[i], groupIDs, cfgIds, userIds, recsD);
            // Configs are read from both sides for the same ID set; a key present in cfgsImp but
            // absent from cfgsCur means the config is new to this store.
            Dictionary<Guid, CfgData> cfgsImp = ds.ReadCfgData(cfgIds, dsS);
            Dictionary<Guid, CfgData> cfgsCur = ReadCfgData(cfgIds, s);
            Dictionary<Guid, User> users = new();
            // Makes every config share one User instance per user ID across CreatedBy, ModifiedBy
            // and ModifiedSBy. The first instance seen for an ID is kept in users and later
            // duplicates are replaced by it, so rewriting that one instance's ID further down
            // updates every config that references the user. Each such ID also joins userIds so
            // its credentials are fetched.
            foreach (CfgData a in cfgsImp.Values)
            {
                if (a.CreatedBy != null)
                {
                    if (users.TryGetValue(a.CreatedBy.ID, out User? b))
                    {
                        if (b != a.CreatedBy)
                            a.CreatedBy = b;
                    }
                    else
                    {
                        users.Add(a.CreatedBy.ID, a.CreatedBy);
                        userIds.Add(a.CreatedBy.ID);
                    }
                }
                if (a.ModifiedBy != null)
                {
                    if (users.TryGetValue(a.ModifiedBy.ID, out User? b))
                    {
                        if (b != a.ModifiedBy)
                            a.ModifiedBy = b;
                    }
                    else
                    {
                        users.Add(a.ModifiedBy.ID, a.ModifiedBy);
                        userIds.Add(a.ModifiedBy.ID);
                    }
                }
                if (a.ModifiedSBy != null)
                {
                    if (users.TryGetValue(a.ModifiedSBy.ID, out User? b))
                    {
                        if (b != a.ModifiedSBy)
                            a.ModifiedSBy = b;
                    }
                    else
                    {
                        users.Add(a.ModifiedSBy.ID, a.ModifiedSBy);
                        userIds.Add(a.ModifiedSBy.ID);
                    }
                }
            }
            // Imported users are matched with existing users by login, not by ID.
            UserK[] userImp = ds.GetUserK(userIds, dsS);
            UserK[] userCur = GetUserK(userImp.Select(a => a.Login), s);
            List<UserK> users2pswCng = new List<UserK>();
            List<UserK> users2add = new List<UserK>();
            Dictionary<Guid, Guid> changedUserIDs = new();
            // GroupJoin acts as a left join: cur is the first target user with the same login, or
            // null when the login is unknown here.
            foreach (var a in userImp.GroupJoin(userCur, im => im.Login, cur => cur.Login,
                    (im, cur) => new { im, cur = cur.FirstOrDefault() }))
            {
                if (a.cur == null)
                {
                    users2add.Add(a.im);
                    continue;
                }
                // Same login but different HK byte arrays: Change queues a credential update keyed
                // by the existing user's ID, KeepOriginal leaves the target untouched, and any
                // other answer aborts.
                if (!QUADETORConvert.CompareByteArrays(a.cur.HK, a.im.HK))
                {
                    MsgTypeE res = msg.UserPasswordDiff(a.im.Login);
                    switch (res)
                    {
                        case MsgTypeE.Change:
                            users2pswCng.Add(new UserK(a.cur.ID, a.im.Login, a.im.HK));
                            break;
                        case MsgTypeE.KeepOriginal:
                            break;
                        default: return false;
                    }
                }
                // The existing user keeps its ID and the imported ID is mapped onto it; for
                // example, imported A and target B with the same login record A -> B for later
                // role translation.
                if (a.im.ID != a.cur.ID)
                    changedUserIDs.Add(a.im.ID, a.cur.ID);
            }
            // A brand-new login may still carry an ID already used by another user here. Each such
            // user gets a fresh Guid, written onto the queued UserK and recorded in
            // changedUserIDs, so NewUser below inserts it under the new ID.
            if (users2add.Count > 0)
            {
                userCur = GetUserK(users2add.Select(a => a.ID), s);
                if (userCur.Length > 0)
                {
                    Dictionary<Guid, UserK> import = users2add.ToDictionary(a => a.ID);
                    foreach (UserK aa in userCur)
                    {
                        if (import.TryGetValue(aa.ID, out UserK? bb))
                        {
                            Guid newId = Guid.NewGuid();
                            changedUserIDs.Add(aa.ID, newId);
                            bb.ID = newId;
                        }
                    }
                }
            }
            // Applies the user remaps to the shared User instances from the config loop, which
            // updates the creator and modifier references of all imported configs in one step;
            // userId is reused only as the out target.
            foreach (var a in users)
            {
                if (changedUserIDs.TryGetValue(a.Value.ID, out userId))
                    a.Value.ID = userId;
            }
            List<CfgData> cfgs2Add = new();
            Dictionary<Guid, CfgData> newGUIDCfgs = new();
            List<CfgData> cfgs2NameCng = new();
            List<CfgData> cfgs2DataCng = new();
            List<CfgData> cfgs2SubCfgsCng = new();
            // Sorts each imported config into new (cfgs2Add), recreated under a new ID
            // (newGUIDCfgs, keyed by its old ID), renamed, data changed, or subconfig links
            // changed.
            foreach (var a in cfgsImp)
            {
                CfgData ci = a.Value, cc;
                if (cfgsCur.TryGetValue(a.Key, out cc))
                {
                    bool saveName = false;
                    if (cc.Name != ci.Name)
                    {
                        MsgTypeE res = msg.ConfigNameDiff(cc.Name, ci.Name);
                        switch (res)
                        {
                            case MsgTypeE.Change:
                                saveName = true;
                                break;
                            case MsgTypeE.KeepOriginal:
                                ci.Name = cc.Name;
                                break;
                            // CreateNew gives the imported config a fresh ID and skips the data
                            // comparison; the old-to-new mapping is used later when group config
                            // lists are translated.
                            case MsgTypeE.CreateNew:
                                Guid oldID = ci.Id;
                                ci.Id = Guid.NewGuid();
                                newGUIDCfgs.Add(oldID, ci);
                                continue;
                            default: return false;
                        }
                    }
                    // dataD and cfgsD are checked separately, so a change to only the data or only
                    // the subconfig links queues only that write.
                    bool dataD = !cc.EqualData(ci), cfgsD = !cc.EqualSubCfgs(ci);
                    if (dataD || cfgsD)
                    {
                        MsgTypeE res = msg.ConfigDataDiff(ci.Name);
                        switch (res)
                        {
                            case MsgTypeE.Change:
                                // A data change takes over the name handling: an accepted rename
                                // is dropped from the separate rename list, otherwise Name is set
                                // to null before the config is queued for ModCfgData.
                                if (dataD)
                                {
                                    if (saveName)
                                        saveName = false;
                                    else
                                        ci.Name = null;
                                    cfgs2DataCng.Add(ci);
                                }
                                if (cfgsD)
                                    cfgs2SubCfgsCng.Add(ci);
                                break;
                            // Creating a new config here also cancels any accepted rename, because
                            // the copy is saved whole under its new ID.
                            case MsgTypeE.CreateNew:
                                Guid oldID = ci.Id;
                                ci.Id = Guid.NewGuid();
                                newGUIDCfgs.Add(oldID, ci);
                                saveName = false;
                                break;
                            case MsgTypeE.KeepOriginal:
                                break;
                            default: return false;
                        }
                    }
                    // A config is queued for a rename alone only when the rename was accepted and
                    // no data change took its place.
                    if (saveName)
                        cfgs2NameCng.Add(ci);
                }
                else
                {
                    cfgs2Add.Add(ci);
                }
            }
            // Records referenced by filters go through SaveRecord. Whenever the returned Id
            // differs, for example 5 becomes 12, the pair is kept so that filters can be pointed
            // at the new Id.
            Dictionary<int, int> changedRecIDs = new();
            foreach (var a in recsD.Values)
            {
                SmpMeasNameDB nr = SaveRecord(a);
                if (nr.Id != a.Id)
                    changedRecIDs.Add(a.Id, nr.Id);
            }
            // Target groups are read for every collected ID; groups missing here are added whole,
            // without any comparison.
            Dictionary<Guid, GroupRow> current = GetGroups(groupIDs.Select(a => a.Key), s);
            List<GroupInfo> group2Add = new();
            List<GroupInfo> group2Init = new();
            List<GroupInfo> group2NameCng = new();
            Dictionary<Guid, (Guid, Guid)[]> group2RolesCng = new();
            Dictionary<Guid, (Guid, Guid)[]> group2RolesInit = new();
            List<(Guid, Guid[])> groupNA2ChangeAdd = new();
            List<(Guid, Guid[])> groupNA2Change = new();
            List<(Guid, Guid[])> groupNA2InitAdd = new();
            List<(Guid, Guid[])> groupNA2Init = new();
            Dictionary<Guid, ArchiveFilter[]> group2FilterRec = new();
            foreach (var a in groupIDs.Values)
            {
                if (!current.TryGetValue(a.ID, out GroupRow? b))
                {
                    group2Add.Add(a);
                    continue;
                }
                string name = b.Name;
                if (name != a.Name)
                {
                    MsgTypeE res = msg.GroupNameDiff(name, a.Name);
                    switch (res)
                    {
                        case MsgTypeE.Change:
                            group2NameCng.Add(a);
                            break;
                        case MsgTypeE.KeepOriginal:
                            name = a.Name;
                            break;
                        // CreateNew queues the whole group for creation under a new ID and skips
                        // all of its remaining comparisons.
                        case MsgTypeE.CreateNew:
                            group2Init.Add(a);
                            continue;
                        default: return false;
                    }
                }
                // Role pairs are compared as (RoleID, user ID) sets, and imported user IDs are
                // first translated through changedUserIDs.
                HashSet<(Guid, Guid)>? imp = a.Roles?.Select(a =>
                  {
                      if (changedUserIDs.TryGetValue(a.User.ID, out Guid u))
                          return (a.RoleID, u);
                      return (a.RoleID, a.User.ID);
                  }).ToHashSet();
                HashSet<(Guid, Guid)>? curr = b.Roles?.SelectMany(a => a.Value.Select(b => { return (a.Key, b); })).ToHashSet();
                bool ri, rs;
                // ri means the role sets are equal. rs means the user set is the same and only the
                // roles differ, which selects GroupRoleDiff over GroupUserDiff. For example,
                // imported {(R1,U1)} against current {(R2,U1)} gives ri false and rs true; a
                // non-empty import against an empty current set gives both false; both empty gives
                // ri true.
                if (imp != null && imp.Count > 0)
                {
                    if (curr == null || curr.Count == 0)
                        ri = rs = false;
                    else
                    {
                        ri = curr.SetEquals(imp);
                        rs = ri ? true : imp.Select(a => a.Item2).ToHashSet().SetEquals(curr.Select(a => a.Item2));
                    }
                }
                else
                {
                    ri = curr == null || curr.Count == 0;
                    rs = false;
                }
                if (!ri)
                {
                    MsgTypeE res = rs ? msg.GroupRoleDiff(name) : msg.GroupUserDiff(name);
                    switch (res)
                    {
                        case MsgTypeE.Change:
                            // Change replaces the roles with the imported set; CreateNew queues
                            // ExceptNA of the two sets, which is written later by AddRoles in
                            // non-replace mode.
                            group2RolesCng.Add(a.ID, imp?.ToArray());
                            break;
                        case MsgTypeE.KeepOriginal:
                            break;
                        case MsgTypeE.CreateNew:
                            group2RolesInit.Add(a.ID, ExceptNA(imp, curr));
                            break;
                        default: return false;
                    }
                }
                // Subgroups are compared by ID set, and a null list counts the same as an empty
                // one.
                HashSet<Guid>? gi = a.Subgroups?.Select(a => a.ID).ToHashSet();
                bool gsi;
                if (gi != null && gi.Count > 0)
                {
                    if (b.Subgroups == null || b.Subgroups.Count == 0)
                        gsi = false;
                    else
                        gsi = gi.SetEquals(b.Subgroups);
                }
                else
                    gsi = b.Subgroups == null || b.Subgroups.Count == 0;
                if (!gsi)
                {
                    MsgTypeE res = msg.SubgroupDiff(name);
                    switch (res)
                    {
                        case MsgTypeE.Change:
                            // Change replaces the subgroup links with the imported list; CreateNew
                            // queues ExceptNA of the imported and current IDs for non-replacing
                            // insertion.
                            groupNA2ChangeAdd.Add((a.ID, a.Subgroups?.Select(a => a.ID).ToArray()));
                            break;
                        case MsgTypeE.KeepOriginal:
                            break;
                        case MsgTypeE.CreateNew:
                            groupNA2Init.Add((a.ID, ExceptNA(a.Subgroups?.Select(a => a.ID), b.Subgroups)));
                            break;
                        default: return false;
                    }
                }
                // Config IDs are translated through newGUIDCfgs, so a config recreated under a new
                // ID is compared and stored under that ID.
                Guid[]? gc = a.Cfgs?.Select(a =>
                {
                    if (newGUIDCfgs.TryGetValue(a.Id, out CfgData? b))
                        return b.Id;
                    else
                        return a.Id;
                }).ToArray();
                bool gci;
                if (gc != null && gc.Length > 0)
                {
                    if (b.CfgIDs == null || b.CfgIDs.Count == 0)
                        gci = false;
                    else
                        gci = gc.ToHashSet().SetEquals(b.CfgIDs);
                }
                else
                    gci = b.CfgIDs == null || b.CfgIDs.Count == 0;
                if (!gci)
                {
                    MsgTypeE res = msg.GroupConfigDiff(name);
                    switch (res)
                    {
                        case MsgTypeE.Change:
                            groupNA2Change.Add((a.ID, gc));
                            break;
                        case MsgTypeE.KeepOriginal:
                            break;
                        case MsgTypeE.CreateNew:
                            groupNA2InitAdd.Add((a.ID, ExceptNA(gc, b.CfgIDs)));
                            break;
                        default: return false;
                    }
                }
                // Each filter is cloned, and its recID is remapped on the copy; the resulting set
                // is then compared with the current filters.
                HashSet<ArchiveFilter>? filters = a.Filters?.Select(a =>
                {
                    ArchiveFilter f = a.Clone();
                    if (changedRecIDs.TryGetValue(f.recID, out int i))
                        f.recID = i;
                    return f;
                }).ToHashSet();
                bool ai;
                if (filters != null && filters.Count > 0)
                {
                    if (b.Filters == null || b.Filters.Count == 0)
                        ai = false;
                    else
                    {
                        ai = filters.SetEquals(b.Filters);
                        // rs is reused here. It is true when both sides reference the same record
                        // IDs, so the filters differ in something other than their record and
                        // GroupFilterDiff is asked; otherwise GroupRecordDiff is asked.
                        rs = ai ? false : filters.Select(a => a.recID).ToHashSet().SetEquals(b.Filters.Select(a => a.recID));
                    }
                }
                else
                {
                    ai = b.Filters == null || b.Filters.Count == 0;
                    rs = false;
                }
                // Equal filters end this group's checks; a filter difference offers no CreateNew
                // choice.
                if (ai)
                    continue;
                MsgTypeE fRes = rs ? msg.GroupFilterDiff(name) : msg.GroupRecordDiff(name);
                switch (fRes)
                {
                    case MsgTypeE.Change:
                        group2FilterRec.Add(a.ID, filters?.ToArray());
                        break;
                    case MsgTypeE.KeepOriginal:
                        break;
                    default: return false;
                }
            }
            // This transaction writes everything queued above, ordered so that each step's
            // references already exist: configs before their config links, users before the groups
            // that carry their roles, and all groups before subgroup links.
            try
            {
                BeginTransaction(s);
                tr = GetTransaction(s);
                // Every new or recreated config is saved before any SaveCfgCfg call for them, so a
                // link can point at a config that comes later in the lists.
                foreach (var a in cfgs2Add)
                    SaveCfg(a, false, cn, tr);
                foreach (var a in newGUIDCfgs)
                    SaveCfg(a.Value, false, cn, tr);
                foreach (var a in cfgs2Add)
                    SaveCfgCfg(a, false, cn, tr);
                foreach (var a in newGUIDCfgs)
                    SaveCfgCfg(a.Value, false, cn, tr);
                foreach (var a in cfgs2NameCng)
                    ModCfgName(a, cn, tr);
                foreach (var a in cfgs2DataCng)
                    ModCfgData(a, cn, tr);
                foreach (var a in cfgs2SubCfgsCng)
                    SaveCfgCfg(a, true, cn, tr);
                foreach (var a in users2pswCng)
                    ChangePSW(a, cn, tr);
                foreach (var a in users2add)
                    NewUser(a, cn, tr);
                // Subgroup links of added groups are collected and written only after all groups
                // exist, because a subgroup may come later in group2Add.
                Dictionary<Guid, List<Guid>> subgroups = new();
                foreach (var a in group2Add)
                {
                    AddGroup(a.ID, a.Name, a.Roles?.Select(a =>
                    {
                        if (changedUserIDs.TryGetValue(a.User.ID, out Guid u))
                            return (a.RoleID, u);
                        return (a.RoleID, a.User.ID);
                    }), a.Cfgs?.Select(a =>
                    {
                        if (newGUIDCfgs.TryGetValue(a.Id, out CfgData? b))
                            return b.Id;
                        else
                            return a.Id;
                    }).ToArray(), a.Filters?.Select(a =>
                    {
                        ArchiveFilter f = a.Clone();
                        if (changedRecIDs.TryGetValue(f.recID, out int i))
                            f.recID = i;
                        return f;
                    }), cn, tr);
                    if (a.Subgroups != null && a.Subgroups.Count > 0)
                        subgroups.Add(a.ID, a.Subgroups.Select(a => a.ID).ToList());
                }
                // A group recreated under CreateNew gets a new ID, and every imported group that
                // lists the old ID as a subgroup is also linked to the new one; for example,
                // parent P with subgroup G ends up linked to both G and the new copy.
                foreach (var a in group2Init)
                {
                    Guid id = Guid.NewGuid();
                    AddGroup(id, a.Name, a.Roles?.Select(a =>
                    {
                        if (changedUserIDs.TryGetValue(a.User.ID, out Guid u))
                            return (a.RoleID, u);
                        return (a.RoleID, a.User.ID);
                    }), a.Cfgs?.Select(a =>
                    {
                        if (newGUIDCfgs.TryGetValue(a.Id, out CfgData? b))
                            return b.Id;
                        else
                            return a.Id;
                    }).ToArray(), a.Filters?.Select(a =>
                    {
                        ArchiveFilter f = a.Clone();
                        if (changedRecIDs.TryGetValue(f.recID, out int i))
                            f.recID = i;
                        return f;
                    }), cn, tr);
                    if (a.Subgroups != null && a.Subgroups.Count > 0)
                        subgroups.Add(id, a.Subgroups.Select(a => a.ID).ToList());
                    foreach (GroupInfo b in groupIDs.Values.Where(g => g.Subgroups != null && g.Subgroups.Exists(b => b.ID == a.ID)))
                    {
                        if (!subgroups.TryGetValue(b.ID, out List<Guid>? ss))
                        {
                            ss = new List<Guid>();
                            subgroups.Add(b.ID, ss);
                        }
                        ss.Add(id);
                    }
                }
                foreach (var a in subgroups)
                    AddSubgroups(a.Key, a.Value, false, cn, tr);
                // Accepted group renames are written directly with a parameterized UPDATE, and the
                // name parameter is declared as NVarChar(128).
                foreach (var a in group2NameCng)
                {
                    using SqlCommand c = new("UPDATE dbo.ENVGroup SET Name=@n WHERE Id=@i", cn, tr);
                    c.Parameters.Add("@i", SqlDbType.UniqueIdentifier).Value = a.ID;
                    c.Parameters.Add("@n", SqlDbType.NVarChar, 128).Value = a.Name;
                    c.ExecuteNonQuery();
                }
                // The bool passed to AddRoles, AddCfgs and AddSubgroups is true for Change entries
                // and false for CreateNew entries; filters are only ever written with true.
                foreach (var a in group2RolesInit)
                    AddRoles(a.Key, a.Value, false, cn, tr);
                foreach (var a in group2RolesCng)
                    AddRoles(a.Key, a.Value, true, cn, tr);
                foreach (var a in groupNA2InitAdd)
                    AddCfgs(a.Item1, a.Item2, false, cn, tr);
                foreach (var a in groupNA2Change)
                    AddCfgs(a.Item1, a.Item2, true, cn, tr);
                foreach (var a in groupNA2Init)
                    AddSubgroups(a.Item1, a.Item2, false, cn, tr);
                foreach (var a in groupNA2ChangeAdd)
                    AddSubgroups(a.Item1, a.Item2, true, cn, tr);
                foreach (var a in group2FilterRec)
                    AddFilters(a.Key, a.Value, true, cn, tr);
                CommitTransaction(s);
            }
            catch (Exception)
            {
                // Any failure in the write phase rolls back the transaction and rethrows the
                // original exception.
                RollBackTransaction(s);
                throw;
            }

            return true;

            // Walks a group tree depth-first and fills the shared collections. A group already in
            // groupIDs is skipped, so a group reached twice is visited once and a cycle in the
            // subgroup graph cannot recurse forever.
            void GetAllIDs(GroupInfo group, Dictionary<Guid, GroupInfo> groupIDs, HashSet<Guid> cfgIDs,
                HashSet<Guid> userIDs, Dictionary<int, SmpMeasNameDB> recsD)
            {
                if (groupIDs.ContainsKey(group.ID))
                    return;
                groupIDs.Add(group.ID, group);
                if (group.Roles != null)
                {
                    foreach (RoleUser role in group.Roles)
                        userIDs.Add(role.User.ID);
                }
                if (group.Cfgs != null)
                {
                    foreach (CfgInfo cfg in group.Cfgs)
                        cfgIDs.Add(cfg.Id);
                }
                if (group.Subgroups != null)
                {
                    foreach (GroupInfo sub in group.Subgroups)
                        GetAllIDs(sub, groupIDs, cfgIDs, userIDs, recsD);
                }
                if (group.Filters != null)
                {
                    foreach (ArchiveFilter filter in group.Filters)
                    {
                        // Filters without a record are ignored, and for records sharing an Id the
                        // first one seen is kept.
                        if (filter.record != null && !recsD.ContainsKey(filter.record.Id))
                            recsD.Add(filter.record.Id, filter.record);
                    }
                }
            }
        }
    }
}
