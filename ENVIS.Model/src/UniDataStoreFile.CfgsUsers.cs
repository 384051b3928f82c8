/*
 * Keeps configurations, their links to groups, per-user default configurations, user credentials
 * and user-group role assignments in in-memory dictionaries (Cfgs, Groups, UserDefaultsCfgs,
 * UsersNew, UserGroups), with user records read from a zip archive through zFile. A configuration
 * found in Cfgs with Changed set is taken as the current copy, and any other lookup goes through
 * ReadCfgF. Each write to a configuration sets Changed and then calls SetUnsavedChange or
 * SetGroupsChanged. A user record comes from the pending UserInfo in UsersNew when one exists, and
 * otherwise from the archive entry UNI/Groups/Users/<id>.base. ChangePassword, GetUserK and
 * GetUsersInfo call UserGroupInit before they look at Users.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Xpo;
using ICSharpCode.SharpZipLib.Zip;
using QUADETOR.Common;
using QUADETOR.Types;

namespace ENVIS.Model
{
    public partial class UniDataStoreFile : UniDataStore
    {
        #region SaveCfgs
        /// <summary>
        /// Creates a new configuration and links it to group gID. An unknown group or user throws
        /// before anything is stored, so a failed call leaves Cfgs and the group untouched. The
        /// returned id is a fresh Guid, and the entry starts with Changed set so later reads use it
        /// instead of ReadCfgF.
        /// </summary>
        public override Guid SaveCfg(Guid gID, string name, CfgTypeEnum type, byte[] data, CfgResultEnum result, byte[] state
            , IEnumerable<Guid> internalCfgs, Guid user, Session session)
        {
            GroupF gF;
            if (!Groups.TryGetValue(gID, out gF))
            {
                throw new Exception("Group not exists!");
            }
            User u;
            if (!Users.TryGetValue(user, out u))
            {
                throw new Exception("User not exists!");
            }
            Guid ID = Guid.NewGuid();
            DateTime now = DateTime.UtcNow;
            // All three timestamps share one UtcNow value, and the given user is recorded as
            // creator and as both kinds of modifier.
            CfgF cfgF = new CfgF()
            {
                Id = ID,
                Changed = true,
                Name = name,
                Type = type,
                Data = Copy(data),
                Result = result,
                State = Copy(state),
                SubCfgs = Copy(internalCfgs),
                Created = now,
                Modified = now,
                ModifiedS = now,
                CreatedBy = u,
                ModifiedBy = u,
                ModifiedSBy = u
            };
            Cfgs.Add(ID, cfgF);
            // ConfigIDs may still be null for a group that has never held a configuration, so the
            // list is created on first use.
            if (gF.ConfigIDs == null)
                gF.ConfigIDs = new List<Guid>() { ID };
            else
                gF.ConfigIDs.Add(ID);
            // The group's ConfigIDs list changed, so the group side is flagged as well as the new
            // Cfgs entry.
            SetGroupsChanged();
            return ID;
        }
        /// <summary>
        /// Replaces Result and State of an existing configuration and returns the UTC time written
        /// to Modified. DateTime.MinValue is returned when the configuration is neither changed in
        /// memory nor readable through ReadCfgF. ModifiedS and ModifiedSBy are not touched here.
        /// </summary>
        public override DateTime ModifyCfgState(Guid cID, CfgResultEnum result, byte[] state, Guid user, Session session)
        {
            User u;
            if (!Users.TryGetValue(user, out u))
            {
                throw new Exception("User not exists!");
            }
            CfgF cfgF = null;
            // An entry counts as current only when it is in Cfgs and marked Changed; in every
            // other case it is reloaded through ReadCfgF.
            if (!Cfgs.TryGetValue(cID, out cfgF) || !cfgF.Changed)
            {
                if (!ReadCfgF(cID, true, ref cfgF))
                {
                    return DateTime.MinValue;
                }
            }
            // ReadCfgF can report success while cfgF is still null, so both results are checked.
            if (cfgF == null)
            {
                return DateTime.MinValue;
            }
            DateTime now = DateTime.UtcNow;
            cfgF.Changed = true;
            cfgF.State = Copy(state);
            cfgF.Result = result;
            cfgF.ModifiedBy = u;
            cfgF.Modified = now;
            SetUnsavedChange();
            return now;
        }
        /// <summary>
        /// Replaces Data and the sub-configuration id list of an existing configuration and returns
        /// the new Modified time. It uses the same lookup and DateTime.MinValue rule as
        /// ModifyCfgState. Result and State stay as they were.
        /// </summary>
        public override DateTime ModifyCfgData(Guid cID, byte[] data, IEnumerable<Guid> newInternalCfgs, Guid user, Session session)
        {
            User u;
            if (!Users.TryGetValue(user, out u))
            {
                throw new Exception("User not exists!");
            }
            CfgF cfgF = null;
            if (!Cfgs.TryGetValue(cID, out cfgF) || !cfgF.Changed)
            {
                if (!ReadCfgF(cID, true, ref cfgF))
                {
                    return DateTime.MinValue;
                }
            }
            if (cfgF == null)
            {
                return DateTime.MinValue;
            }
            cfgF.SubCfgs = Copy(newInternalCfgs);
            DateTime now = DateTime.UtcNow;
            cfgF.Changed = true;
            cfgF.Data = Copy(data);
            cfgF.ModifiedBy = u;
            cfgF.Modified = now;
            SetUnsavedChange();
            return now;
        }
        /// <summary>
        /// The gID argument is a configuration id. Only Name and Changed are updated, with no user
        /// or timestamp. Returns false when the configuration cannot be read.
        /// </summary>
        public override bool RenameCfg(string name, Guid gID, Session session)
        {
            CfgF cfgF=null;
            if (Cfgs.TryGetValue(gID, out cfgF))
            {
                // An in-memory entry that is not marked Changed is replaced by a fresh read before
                // it is renamed.
                if(!cfgF.Changed && !ReadCfgF(gID, true, ref cfgF))
                {
                    return false;
                }
            }
            else
            {
                if(!ReadCfgF(gID, true, ref cfgF))
                {
                    return false;
                }
                // A configuration read from storage is added to Cfgs, so the rename and its
                // Changed flag stay in memory for later lookups.
                Cfgs.Add(gID, cfgF);
            }
            cfgF.Name = name;
            cfgF.Changed = true;
            SetUnsavedChange();
            return true;
        }
        #endregion

        #region GetCfgs
        /// <summary>
        /// Returns one configuration as CfgData, and unless readMainCfgOnly is set also its direct
        /// sub-configurations, one level deep. It returns null when the main configuration cannot
        /// be resolved.
        /// </summary>
        public override CfgData ReadCfgData(Guid cID, bool readMainCfgOnly, bool readUsers, Session session)
        {
            CfgF cfgF;
            if (!Cfgs.TryGetValue(cID, out cfgF) || !cfgF.Changed)
            {
                cfgF = null;
                if (!ReadCfgF(cID, true, ref cfgF))
                {
                    return null;
                }
            }
            if (cfgF == null)
            {
                return null;
            }
            // One dictUser instance is passed to every ToCfgData call made by this read, main and
            // sub-configurations alike.
            var dictUser = new Dictionary<Guid, User>();
            CfgData cfgData = cfgF.ToCfgData(dictUser);
            if (!readMainCfgOnly)
            {
                Guid[] subCfgs = cfgF.SubCfgs;
                if (subCfgs != null && subCfgs.Length > 0)
                {
                    int l = subCfgs.Length;
                    Guid sg;
                    CfgData[] data = new CfgData[l];
                    for (int i = 0; i < l; i++)
                    {
                        cfgF = null;
                        sg = subCfgs[i];
                        if (!Cfgs.TryGetValue(sg, out cfgF) || !cfgF.Changed)
                        {
                            cfgF = null;
                            ReadCfgF(sg, true, ref cfgF);
                        }
                        // A sub-configuration that cannot be resolved leaves null at its index, so
                        // the array stays aligned with SubCfgs; for example, SubCfgs [A, B] with B
                        // missing gives [dataA, null].
                        data[i] = cfgF?.ToCfgData(dictUser);
                    }
                    cfgData.SubCfgs = data;
                }
            }
            return cfgData;
        }
        /// <summary>
        /// Returns a map covering every requested id that could be resolved, plus the direct
        /// sub-configurations of each. Sub-configurations become map keys of their own, and objects
        /// already in the map are reused. Returns null only when cID is null.
        /// </summary>
        public override Dictionary<Guid, CfgData> ReadCfgData(HashSet<Guid> cID, Session session)
        {
            if (cID == null)
                return null;
            var result = new Dictionary<Guid, CfgData>();
            CfgF cfgF = null;
            CfgData cfgData;
            CfgData cfgData2;
            Guid[] subs;
            Dictionary<Guid, User> dictUser = new Dictionary<Guid, User>();
            foreach (var ID in cID)
            {
                // An id can already be in result because an earlier id listed it as a
                // sub-configuration. If its SubCfgs is still null it is processed again so its own
                // children are filled in, and the existing CfgData object is kept.
                if (!result.TryGetValue(ID, out cfgData) || cfgData.SubCfgs == null)
                {
                    cfgF = null;
                    if (!Cfgs.TryGetValue(ID, out cfgF) || !cfgF.Changed)
                    {
                        cfgF = null;
                        if (!ReadCfgF(ID, true, ref cfgF))
                        {
                            // Ids that cannot be read are left out of the result, with no null
                            // placeholder.
                            continue;
                        }
                    }
                    if (cfgF != null)
                    {
                        // cfgData is null here when TryGetValue found nothing, and only then is a
                        // new entry created and added.
                        if (cfgData == null)
                        {
                            cfgData = cfgF.ToCfgData(dictUser);
                            result.Add(ID, cfgData);
                        }
                        subs = cfgF.SubCfgs;
                        if (subs != null && subs.Length > 0)
                        {
                            List<CfgData> subData = new List<CfgData>();
                            foreach (var sg in subs)
                            {
                                // A sub-configuration that is already in the map is shared instead
                                // of converted again, so one CfgData object can appear under its
                                // own key and inside a parent.
                                if (result.TryGetValue(sg, out cfgData2))
                                {
                                    subData.Add(cfgData2);
                                }
                                else
                                {
                                    cfgF = null;
                                    if (!Cfgs.TryGetValue(sg, out cfgF) || !cfgF.Changed)
                                    {
                                        cfgF = null;
                                        ReadCfgF(sg, true, ref cfgF);
                                    }
                                    // Unlike the single-id overload, unresolved sub-configurations
                                    // are dropped, so SubCfgs can be shorter than the stored id
                                    // list.
                                    if (cfgF != null)
                                    {
                                        cfgData2 = cfgF.ToCfgData(dictUser);
                                        result.Add(sg, cfgData2);
                                        subData.Add(cfgData2);
                                    }
                                }
                            }
                            cfgData.SubCfgs = subData.ToArray();
                        }
                    }
                }
            }
            return result;
        }
        #endregion
        /// <summary>
        /// Removes every occurrence of cfg from the group's ConfigIDs and returns whether at least
        /// one was removed. An unknown group throws. SetGroupsChanged runs even when nothing
        /// matched.
        /// </summary>
        public override bool RemoveCfgConnection(Guid group, Guid cfg, bool removeCfgIfUnused, Session session)
        {
            GroupF gF;
            if (!Groups.TryGetValue(group, out gF))
            {
                throw new Exception("Group not exists!");
            }
            int l = gF.ConfigIDs?.RemoveAll(a => a == cfg) ?? 0;
            if (removeCfgIfUnused)
            {
                // The configuration itself is deleted only after the removal above, and only when
                // no group lists it any more.
                if(!Groups.Any(a => a.Value.ConfigIDs!=null && a.Value.ConfigIDs.Contains(cfg)))
                {
                    RemoveCfg(cfg);
                }
            }
            SetGroupsChanged();
            return l > 0;
        }
        /// <summary>
        /// Links an existing id to a group. Returns false without flagging a change when the link
        /// already exists. The cfg id is not checked against Cfgs.
        /// </summary>
        public override bool AddCfgConnection(Guid group, Guid cfg, Session session)
        {
            GroupF gF;
            if (!Groups.TryGetValue(group, out gF))
            {
                throw new Exception("Group not exists!");
            }
            if (gF.ConfigIDs == null)
                gF.ConfigIDs = new List<Guid>();
            if (gF.ConfigIDs.Contains(cfg))
            {
                return false;
            }
            gF.ConfigIDs.Add(cfg);
            SetGroupsChanged();
            return true;
        }
        /// <summary>
        /// Copies sourceCfg under a fresh id into group gParent, stamped with the given user and
        /// the current time. Returns Guid.Empty when the source cannot be resolved. An unknown
        /// group or user throws.
        /// </summary>
        public override Guid AddCfgCopy(Guid sourceCfg, Guid gParent, Guid user, Session session)
        {
            GroupF gF;
            if (!Groups.TryGetValue(gParent, out gF))
            {
                throw new Exception("Group not exists!");
            }
            User u;
            if (!Users.TryGetValue(user, out u))
            {
                throw new Exception("User not exists!");
            }
            CfgF cfgF = null;
            if (!Cfgs.TryGetValue(sourceCfg, out cfgF) || !cfgF.Changed)
            {
                if (!ReadCfgF(sourceCfg, true, ref cfgF))
                {
                    return Guid.Empty;
                }
            }
            if (cfgF == null)
            {
                return Guid.Empty;
            }
            Guid ID = Guid.NewGuid();
            DateTime now = DateTime.UtcNow;
            var newCfg = new CfgF()
            {
                Id = ID,
                Changed=true,
                Name = cfgF.Name,
                Type = cfgF.Type,
                Data = Copy(cfgF.Data),
                Result = cfgF.Result,
                State = Copy(cfgF.State),
                SubCfgs = Copy(cfgF.SubCfgs),
                Created = now,
                Modified = now,
                ModifiedS = now,
                CreatedBy = u,
                ModifiedBy = u,
                ModifiedSBy = u
            };
            Cfgs.Add(ID, newCfg);
            if (gF.ConfigIDs == null)
                gF.ConfigIDs = new List<Guid>() { ID };
            else
                gF.ConfigIDs.Add(ID);
            SetGroupsChanged();
            return ID;
        }
        /// <summary>
        /// Makes cID the user's default for its configuration type. The configuration must be in
        /// Cfgs, otherwise this throws. Returns false when it is already among the user's defaults.
        /// </summary>
        public override bool SetCfgAsUserDefault(Guid cID, Guid user, Session session)
        {
            CfgF cfg;
            if (!Cfgs.TryGetValue(cID, out cfg))
            {
                throw new Exception("Config not exists!");
            }
            List<Guid> ucfgs;
            if (!UserDefaultsCfgs.TryGetValue(user, out ucfgs))
            {
                ucfgs = new List<Guid>();
                UserDefaultsCfgs.Add(user, ucfgs);
            }
            if (ucfgs.Contains(cID))
            {
                return false;
            }
            CfgTypeEnum typ = cfg.Type;
            // Keeps at most one default per type: a list [X of type T1, Y of type T2] with Z of
            // type T1 ends as [Y, Z]. Ids with no Cfgs entry cannot be matched by type and stay in
            // the list.
            ucfgs.RemoveAll(a => Cfgs.TryGetValue(a, out cfg) && cfg.Type == typ);
            ucfgs.Add(cID);
            SetUserDefaultChanged();
            return true;
        }
        /// <summary>
        /// Returns the first of the user's defaults whose in-memory configuration has the given
        /// type, or Guid.Empty when there is none or the user has no list.
        /// </summary>
        public override Guid GetCfgUserDefault(Guid user, CfgTypeEnum type, Session session)
        {
            List<Guid> ucfgs;
            if (!UserDefaultsCfgs.TryGetValue(user, out ucfgs))
            {
                return Guid.Empty;
            }
            return ucfgs.FirstOrDefault(a => Cfgs.TryGetValue(a, out CfgF cfg) && cfg.Type == type);
        }
        public override List<Guid> GetCfgUserDefault(Guid user, Session session)
        {
            List<Guid> ucfgs;
            if (!UserDefaultsCfgs.TryGetValue(user, out ucfgs))
            {
                return new List<Guid>();
            }
            // A new list is returned, so callers can change it without touching UserDefaultsCfgs.
            return new List<Guid>(ucfgs);
        }
        /// <summary>
        /// Removes cID from the user's defaults. An emptied list is dropped from UserDefaultsCfgs,
        /// so later lookups behave as for a user who never had defaults. Returns false when nothing
        /// was removed.
        /// </summary>
        public override bool RemoveCfgUserDefault(Guid cID, Guid user, Session session)
        {
            List<Guid> ucfgs;
            if (UserDefaultsCfgs.TryGetValue(user, out ucfgs) && ucfgs.RemoveAll(a => a==cID) > 0)
            {
                if (ucfgs.Count == 0)
                {
                    UserDefaultsCfgs.Remove(user);
                }
                SetUserDefaultChanged();
                return true;
            }
            return false;
        }
        /// <summary>
        /// The user id and login must match an entry in Users. The old password is checked against
        /// the stored hash from HashPsw(userName, password). The new hash is kept only in UsersNew,
        /// keyed by login, and is not written to the archive here.
        /// </summary>
        public override bool ChangePassword(Guid userID, string userName, string oldPassword, string newPassword, Session session)
        {
            UserGroupInit();
            User user;
            if (!Users.TryGetValue(userID, out user) || user.Login!=userName)
            {
                return false;
            }
            byte[] oldHash = HashPsw(userName, oldPassword);
            UserInfo ui;
            // A pending record in UsersNew takes precedence, and in that case the archive entry is
            // not read.
            if(UsersNew.TryGetValue(userName, out ui))
            {
                if(QUADETORConvert.CompareByteArrays(oldHash, ui.hashPassword))
                {
                    ui.hashPassword = HashPsw(userName, newPassword);
                    SetUnsavedChange();
                    return true;
                }
                return false;
            }
            // ReadUser is called with readHPSW set so that hashPassword is filled and can be
            // compared.
            ui = ReadUser(user.ID, true);
            if (ui != null && QUADETORConvert.CompareByteArrays(oldHash, ui.hashPassword))
            {
                ui.hashPassword = HashPsw(userName, newPassword);
                // From this point the record lives in UsersNew, so the next password change or
                // read for this login uses it.
                UsersNew.Add(userName, ui);
                SetUnsavedChange();
                return true;
            }
            return false;
        }
        /// <summary>
        /// User creation is always reported as possible for this store.
        /// </summary>
        public override bool CanCreateUser(Session s)
        {
            return true;
        }

        /// <summary>
        /// Every FuncName value, including the default case, returns null.
        /// </summary>
        public override string GetFunctionName(FuncName fnc)
        {
            switch(fnc)
            {
                case FuncName.CreateSysUser:
                    return null;
                case FuncName.ChangeSysPassword:
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds login and password-hash pairs for the given user ids, in input order. Ids found
        /// neither among pending records nor in Users, and users without an archive entry, are
        /// skipped, so the result can be shorter than the input.
        /// </summary>
        public override UserK[] GetUserK(IEnumerable<Guid> users, Session session)
        {
            UserGroupInit();
            List<UserK> lst = new List<UserK>();
            string entryName;
            ZipEntry ent;
            UserInfo ui;
            User user;
            byte[] hashPassword;

            // Pending records are indexed by ID for lookup; ToDictionary throws if two of them
            // share an ID.
            Dictionary<Guid, UserInfo> d = UsersNew.Values.ToDictionary(a => a.ID);
            foreach (var u in users)
            {
                if (d.TryGetValue(u, out ui))
                {
                    lst.Add(new UserK(u, ui.Login, ui.hashPassword));
                }
                else if (Users.TryGetValue(u, out user))
                {
                    entryName = "UNI/Groups/Users/" + user.ID.ToString("N") + ".base";
                    ent = zFile.GetEntry(entryName);
                    if (ent != null)
                    {
                        using (Stream s = zFile.GetInputStream(ent))
                        using (BinaryReader r = new BinaryReader(s))
                        {
                            // The entry starts with the login string followed by a 32-byte hash,
                            // as in ReadUser; the login is skipped because user.Login is used
                            // instead.
                            r.ReadString();
                            hashPassword = r.ReadBytes(32);
                            lst.Add(new UserK(u, user.Login, hashPassword));
                        }
                    }
                }
            }
            return lst.ToArray();
        }
        /// <summary>
        /// Same as the id overload but keyed by login. UsersNew is already keyed by login, while
        /// Users is indexed by Login here, which throws if two users share a login.
        /// </summary>
        public override UserK[] GetUserK(IEnumerable<string> users, Session session)
        {
            UserGroupInit();
            List<UserK> lst = new List<UserK>();
            string entryName;
            ZipEntry ent;
            UserInfo ui;
            User user;
            byte[] hashPassword;

            Dictionary<string, User> d = Users.Values.ToDictionary(a => a.Login);
            foreach (var u in users)
            {
                if (UsersNew.TryGetValue(u, out ui))
                {
                    lst.Add(new UserK(ui.ID, u, ui.hashPassword));
                }
                else if (d.TryGetValue(u, out user))
                {
                    entryName = "UNI/Groups/Users/" + user.ID.ToString("N") + ".base";
                    ent = zFile.GetEntry(entryName);
                    if (ent != null)
                    {
                        using (Stream s = zFile.GetInputStream(ent))
                        using (BinaryReader r = new BinaryReader(s))
                        {
                            r.ReadString();
                            hashPassword = r.ReadBytes(32);
                            lst.Add(new UserK(user.ID, u, hashPassword));
                        }
                    }
                }
            }
            return lst.ToArray();
        }
        /// <summary>
        /// Returns one UserInfo for each id in Users that resolves, taking a Clone of the pending
        /// record when there is one and otherwise the archive record read without its password
        /// hash.
        /// </summary>
        public override List<UserInfo> GetUsersInfo(Session session)
        {
            UserGroupInit();
            Dictionary<Guid, UserInfo> uiDict = UsersNew.Values.ToDictionary(a => a.ID);
            List<UserInfo> res = new List<UserInfo>();
            UserInfo ui;
            foreach (var uid in Users.Keys)
            {
                if (uiDict.TryGetValue(uid, out ui))
                {
                    // The pending record is cloned so that setting rootRoles below does not change
                    // the object held in UsersNew.
                    ui = ui.Clone();
                }
                else
                {
                    ui = ReadUser(uid, false);
                    if (ui == null)
                    {
                        continue;
                    }
                }
                // Role membership is derived from the user's root group: every role in that group
                // listing the user's id. A user with no readable archive entry is left out.
                if (ui.root != Guid.Empty && Groups.TryGetValue(ui.root, out GroupF gF))
                {
                    var uid2 = ui.ID;
                    // Only a role's Users list is matched here; a role's UsersG list plays no part
                    // in rootRoles.
                    ui.rootRoles = gF.Roles.Where(a => a.Users != null && a.Users.Contains(uid2)).Select(a=>a.ID).ToHashSet();
                }
                res.Add(ui);
            }
            return res;
        }
        /// <summary>
        /// Loads one user record: a pending UsersNew entry (cloned) wins over the archive. Returns
        /// null when neither exists. The archive entry is read in this order: login, 32-byte hash,
        /// email, email-verified ticks, phone, phone-verified ticks, name, web, address,
        /// registered, updateCredentials and lastLogin ticks, status byte, 16-byte root Guid,
        /// uint32 count, then that many Guids.
        /// </summary>
        UserInfo ReadUser(Guid id, bool readHPSW)
        {
            UserInfo ui = null;
            try
            {
                UserInfo ui3 = UsersNew.Values.FirstOrDefault(a => a.ID == id);
                if (ui3 != null)
                {
                    return ui3.Clone();
                }
                ZipEntry ent = zFile.GetEntry("UNI/Groups/Users/" + id.ToString("N") + ".base");
                if (ent == null)
                {
                    return null;
                }
                using (Stream r = zFile.GetInputStream(ent))
                using (BinaryReader stream = new BinaryReader(r))
                {
                    // If the stream ends while the login is being read, the initializer never
                    // completes and ui stays null; a later end of stream returns a UserInfo with
                    // only the fields read so far.
                    ui = new UserInfo()
                    {
                        ID = id,
                        Login = stream.ReadString(),
                        email = "",
                        phone = "",
                        name = "",
                        web = "",
                        address = "",
                        status = 0
                    };
                    if (readHPSW)
                    {
                        ui.hashPassword = stream.ReadBytes(32);
                    }
                    else
                    {
                        // The hash bytes are still consumed so that the following fields are read
                        // from the right positions.
                        stream.ReadBytes(32);
                    }
                    ui.email = stream.ReadString();
                    ui.emailVerified = new DateTime(stream.ReadInt64());
                    ui.phone = stream.ReadString();
                    ui.phoneVerified = new DateTime(stream.ReadInt64());
                    ui.name = stream.ReadString();
                    ui.web = stream.ReadString();
                    ui.address = stream.ReadString();
                    ui.registered = new DateTime(stream.ReadInt64());
                    ui.updateCredentials = new DateTime(stream.ReadInt64());
                    ui.lastLogin = new DateTime(stream.ReadInt64());
                    ui.status = stream.ReadByte();
                    byte[] b = stream.ReadBytes(16);
                    // ReadBytes returns fewer bytes at the end of the stream instead of throwing,
                    // so a short read means the record has no root or group section and root
                    // becomes Guid.Empty.
                    if (b != null && b.Length == 16)
                    {
                        ui.root = new Guid(b);
                        int l = (int)stream.ReadUInt32();
                        HashSet<Guid> guids = new HashSet<Guid>();
                        for (int i = 0; i < l; i++)
                        {
                            b = stream.ReadBytes(16);
                            // The group list stops at a truncated Guid instead of failing, keeping
                            // the Guids already read.
                            if (b.Length < 16)
                            {
                                break;
                            }
                            guids.Add(new Guid(b));
                        }
                        ui.userGroupsGUID = guids;
                    }
                    else
                    {
                        ui.root = Guid.Empty;
                    }
                }
            }
            catch (EndOfStreamException)
            {
            }
            return ui;
        }
        /// <summary>
        /// Adds or renames each user group whose Changed flag is set. UGChanged is never cleared
        /// here, so once set it makes every later call report an unsaved change.
        /// </summary>
        public override void ModifyUserGroups(IEnumerable<UserGroup> userGroups, Session session)
        {
            foreach (var ug in userGroups.Where(a => a.Changed))
            {
                UserGroups[ug.Id] = ug.Name;
                UGChanged = true;
            }
            if (UGChanged)
            {
                SetUnsavedChange();
            }
        }
        public override List<UserGroup> GetUserGroups(Session session)
        {
            return UserGroups.Select(a => new UserGroup() { Id = a.Key, Name = a.Value }).ToList();
        }
        /// <summary>
        /// Reads the user's group ids through ReadUser without the hash. Returns null for an
        /// unknown user or for a record without a group section.
        /// </summary>
        public override HashSet<Guid> GetUserGroupsForUser(Guid userId, Session session)
        {
            UserInfo ui = ReadUser(userId, false);
            return ui?.userGroupsGUID;
        }
        /// <summary>
        /// Each pair is (user-group id, role id) for roles inside group gGroup, and pairs are
        /// grouped by role id. An unknown gGroup is ignored. GroupsChanged is set whenever a
        /// non-null list is applied, even an empty one.
        /// </summary>
        public override void ChangeUserGroupRoleForGroup(Guid gGroup, IEnumerable<(Guid, Guid)> remove, IEnumerable<(Guid, Guid)> add, Session session)
        {
            GroupF gF;
            if (!Groups.TryGetValue(gGroup, out gF))
            {
                return;
            }
            if (remove != null && gF.Roles!=null)
            {
                GroupsChanged = true;
                // For example, removing (A, R) and (B, R) groups into role R with UsersG [A, B],
                // which is then taken out of R's own UsersG list.
                Dictionary<Guid, RoleF> rem = remove.GroupBy(k => k.Item2, e => e.Item1, (k, e) => new RoleF() { ID = k, UsersG = e.ToList() }).ToDictionary(a => a.ID);
                gF.Roles.RemoveAll(r =>
                {
                    if (rem.TryGetValue(r.ID, out RoleF rf))
                    {
                        r.UsersG = r.UsersG?.Except(rf.UsersG).ToList();
                        // A role is dropped from the group only when neither direct users nor user
                        // groups remain in it.
                        return (r.Users == null || r.Users.Count == 0) && (r.UsersG == null || r.UsersG.Count == 0);
                    }
                    return false;
                });
            }
            if (add != null)
            {
                GroupsChanged = true;
                if (gF.Roles == null)
                {
                    gF.Roles = new List<RoleF>();
                }
                // Existing roles are indexed by ID; ToDictionary throws if two of the group's
                // roles share an ID.
                Dictionary<Guid, RoleF> rol = gF.Roles.ToDictionary(a => a.ID);
                foreach (RoleF rf in add.GroupBy(k => k.Item2, e => e.Item1, (k, e) => new RoleF() { ID = k, UsersG = e.ToList() }))
                {
                    if (rol.TryGetValue(rf.ID, out RoleF r))
                    {
                        // The role keeps one copy of each user group, and a role with no UsersG
                        // takes the new list as it is.
                        r.UsersG = r.UsersG?.Concat(rf.UsersG).Distinct().ToList() ?? rf.UsersG;
                    }
                    else
                    {
                        // A role not yet in the group is added holding only user groups, with
                        // Users left unset.
                        gF.Roles.Add(rf);
                    }
                }
            }
            if (GroupsChanged)
            {
                SetUnsavedChange();
            }
        }
    }
}
