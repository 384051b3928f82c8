/*
 * Stores the store's groups, roles, permissions, user groups, per-user default configs and user
 * account records as separate binary entries under UNI/Groups in the zip archive zFile, and reads
 * them back. SaveGroups writes only the parts whose change flag is set or whose pending collection
 * holds items, replacing each entry by deleting and re-adding it, and then clears the flags. The
 * Read methods build dictionaries from those entries; when an entry is missing they return an
 * empty result or build defaults and set the matching flag so the next save writes them. Every
 * list on disk is a 4-byte count followed by its items, written by WriteList and read back with
 * ReadUInt32 loops, so each writer and its reader must keep the same field order.
 */
using DevExpress.Xpo;
using ICSharpCode.SharpZipLib.Zip;
using QUADETOR.Types;
using System;
using System.Collections.Generic;
using System.IO;

using System.Text;
using System.Linq;

namespace ENVIS.Model
{
    public partial class UniDataStoreFile : UniDataStore
    {
        /// <summary>
        /// Writes each pending part into zFile: user records from UsersNew first, then the Groups,
        /// Roles, Permissions, UserGroups and UserDefaultCfgs entries whose flags are set, then
        /// config deletions and changed configs. Each entry is replaced by deleting any existing
        /// one and adding a fresh MemoryStream wrapped in StreamDS. The flags are cleared only at
        /// the end, so if a write throws they stay set and a later call tries those parts again.
        /// </summary>
        private void SaveGroups()
        {
            // One variable serves every block, but each block assigns a new stream before writing,
            // so no two entries share a buffer.
            MemoryStream MS;
            if (UsersNew != null)
            {
                // One entry per user, named from the ID in the 32-hex-digit "N" form plus .base;
                // ReadUsers recognises user entries by exactly this 54-character shape.
                foreach (UserInfo U in UsersNew.Values)
                {
                    string FN = "UNI/Groups/Users/" + U.ID.ToString("N") + ".base";
                    var F = zFile.GetEntry(FN);
                    if (F != null)
                        zFile.Delete(F);
                    // leaveOpen is true so disposing the writer keeps MS open for the rewind and
                    // the Add below.
                    using (var BW = new BinaryWriter(MS = new MemoryStream(), System.Text.Encoding.UTF8, true))
                    {
                        // Field order is the record layout: Login comes first and the hash
                        // straight after it, because Login skips one string and then reads exactly
                        // 32 hash bytes; the hash is written raw, without a length.
                        BW.Write(U.Login);
                        BW.Write(U.hashPassword);
                        // Null strings are stored as empty strings and dates as their Int64 Ticks.
                        BW.Write(U.email ?? "");
                        BW.Write(U.emailVerified.Ticks);
                        BW.Write(U.phone ?? "");
                        BW.Write(U.phoneVerified.Ticks);
                        BW.Write(U.name ?? "");
                        BW.Write(U.web ?? "");
                        BW.Write(U.address ?? "");
                        BW.Write(U.registered.Ticks);
                        BW.Write(U.updateCredentials.Ticks);
                        BW.Write(U.lastLogin.Ticks);
                        BW.Write(U.status);
                        // root is 16 raw GUID bytes, followed by the user's group IDs as a counted
                        // list.
                        BW.Write(U.root.ToByteArray());
                        WriteList(U.userGroupsGUID, BW, a => BW.Write(a.ToByteArray()));
                    }
                    // Rewind so the archive copies the record from its start.
                    MS.Position = 0;
                    zFile.Add(new StreamDS(MS), FN);
                }
                // Clearing UsersNew keeps the next call from rewriting the same records.
                UsersNew.Clear();
            }

            // If Groups is null or empty, only the old entry is removed, and ReadGroups then
            // returns an empty dictionary.
            if (GroupsChanged)
            {
                var F = zFile.GetEntry("UNI/Groups/Groups");
                if (F != null)
                    zFile.Delete(F);
                if (Groups != null && Groups.Count > 0)
                {
                    MS = new MemoryStream();
                    BinaryWriter BW = new BinaryWriter(MS);
                    WriteList(Groups, BW, a => WriteGroup(BW, a.Value));
                    MS.Position = 0;
                    zFile.Add(new StreamDS(MS), "UNI/Groups/Groups");
                    // WriteGroup writes the layout of version 1 (each role with its user groups), which
                    // ReadGroup takes from the version in UNI/Groups/Info.
                    if (zFile.GetEntry("UNI/Groups/Info") == null)
                        zFile.Add(new StreamDS(new MemoryStream(new byte[] { 1 })), "UNI/Groups/Info");
                    // savedVersion now matches the layout just written, so ReadGroup reads each
                    // role's UsersG list if the entry is read again in this session.
                    savedVersion = 1;
                }
            }

            // Roles, Permissions and UserGroups are rewritten whenever their flag is set, even for
            // a null or empty collection, in which case WriteList stores a count of 0.
            if (RolesChanged)
            {
                var F = zFile.GetEntry("UNI/Groups/Roles");
                if (F != null)
                    zFile.Delete(F);
                MS = new MemoryStream();
                BinaryWriter BW = new BinaryWriter(MS);
                WriteList(Roles, BW, a => WriteRole(BW, a.Value));
                MS.Position = 0;
                zFile.Add(new StreamDS(MS), "UNI/Groups/Roles");
            }
            if (PermsChanged)
            {
                var F = zFile.GetEntry("UNI/Groups/Permissions");
                if (F != null)
                    zFile.Delete(F);
                MS = new MemoryStream();
                BinaryWriter BW = new BinaryWriter(MS);
                WriteList(Perms, BW, a => WritePerm(BW, a.Value));
                MS.Position = 0;
                zFile.Add(new StreamDS(MS), "UNI/Groups/Permissions");
            }

            if (UGChanged)
            {
                var F = zFile.GetEntry("UNI/Groups/UserGroups");
                if (F != null)
                    zFile.Delete(F);
                MS = new MemoryStream();
                BinaryWriter BW = new BinaryWriter(MS);
                WriteList(UserGroups, BW, a => WriteUG(BW, a.Key, a.Value));
                MS.Position = 0;
                zFile.Add(new StreamDS(MS), "UNI/Groups/UserGroups");
            }

            // This block also needs UserDefaultsCfgs to be non-null; if it is null the flag is
            // still cleared below and the old entry stays.
            if (UserDefaultChanged && UserDefaultsCfgs != null)
            {
                var F = zFile.GetEntry("UNI/Groups/UserDefaultCfgs");
                if (F != null)
                    zFile.Delete(F);
                MS = new MemoryStream();
                BinaryWriter BW = new BinaryWriter(MS);
                WriteList(UserDefaultsCfgs, BW, a => WriteUserDefaultCfg(BW, a.Key, a.Value));
                MS.Position = 0;
                zFile.Add(new StreamDS(MS), "UNI/Groups/UserDefaultCfgs");
            }
            // Config entries are named UNI/Groups/Configs/ plus the 32-digit ID, the same name
            // ReadCfgF looks up; queued deletions are applied and the queue emptied before changed
            // configs are written.
            if (CfgsToDel != null)
            {
                foreach (var id in CfgsToDel)
                {
                    var F = zFile.GetEntry("UNI/Groups/Configs/" + id.ToString("N"));
                    if (F != null)
                        zFile.Delete(F);
                }
                CfgsToDel.Clear();
            }
            if (Cfgs != null)
                foreach (var C in Cfgs.Values.Where(a => a.Changed))
                {
                    WriteCfgF(C);
                    C.ClearData();
                }
            GroupsChanged = false;
            UserDefaultChanged = false;
            PermsChanged = false;
            RolesChanged = false;
            UGChanged = false;
        }

        /// <summary>
        /// One record: 16 user-ID bytes, then a counted list of 16-byte config IDs; a null list is
        /// stored as count 0, which ReadUserDefaults drops on reading.
        /// </summary>
        private void WriteUserDefaultCfg(BinaryWriter bw, Guid user, List<Guid> cfgs)
        {
            bw.Write(user.ToByteArray());
            WriteList(cfgs, bw, a => bw.Write(a.ToByteArray()));
        }
        
        /// <summary>
        /// Group layout, read back by ReadGroup in the same order: ID, Name, filters, config IDs,
        /// file IDs, roles, subgroup IDs. Subgroups are stored by ID only, so ReadGroup can meet an
        /// ID before that group's own record.
        /// </summary>
        private void WriteGroup(BinaryWriter bw, GroupF group)
        {
            bw.Write(group.ID.ToByteArray());
            bw.Write(group.Name);
            WriteList(group.Filters, bw, a => WriteFilter(bw, a));
            WriteList(group.ConfigIDs, bw, a => bw.Write(a.ToByteArray()));
            WriteList(group.FileIDs, bw, a => bw.Write(a.ToByteArray()));
            // Each role entry is its ID, a counted list of user IDs and a counted list of UsersG
            // IDs; the UsersG list is what makes this the version 1 layout.
            WriteList(group.Roles, bw, a =>
            {
                bw.Write(a.ID.ToByteArray());
                WriteList(a.Users, bw, b => bw.Write(b.ToByteArray()));
                WriteList(a.UsersG, bw, b => bw.Write(b.ToByteArray()));
            });
            WriteList(group.Subgroups, bw, a => bw.Write(a.ID.ToByteArray()));
        }
        /// <summary>
        /// Layout read back by ReadRole: Id, Name, Description with null stored as empty, then the
        /// allowed and denied permission IDs as counted lists of 16-byte GUIDs.
        /// </summary>
        private void WriteRole(BinaryWriter bw, Role role)
        {
            bw.Write(role.Id.ToByteArray());
            bw.Write(role.Name);
            bw.Write(role.Description ?? "");
            WriteList(role.Permissions, bw, a => bw.Write(a.Id.ToByteArray()));
            WriteList(role.PermissionsDeny, bw, a => bw.Write(a.Id.ToByteArray()));
        }
        /// <summary>
        /// Layout read back by ReadP, which turns the empty strings back into null.
        /// </summary>
        private void WritePerm(BinaryWriter bw, PermF perm)
        {
            bw.Write(perm.Id.ToByteArray());
            bw.Write(perm.Name);
            bw.Write(perm.Description ?? "");
        }
        /// <summary>
        /// Layout read back by ReadUG: 16 ID bytes, then the name with null stored as empty.
        /// </summary>
        private void WriteUG(BinaryWriter bw, Guid id, string name)
        {
            bw.Write(id.ToByteArray());
            bw.Write(name ?? "");
        }
        /// <summary>
        /// Writes the counted format every reader here expects: a 4-byte count, then each item
        /// through action. A null collection writes the int 0, whose four bytes equal an unsigned
        /// 0, so readers see an empty list. Three GUIDs, for example, take 4 + 3 × 16 = 52 bytes.
        /// </summary>
        private void WriteList<T>(ICollection<T> l, BinaryWriter bw, Action<T> action)
        {
            if (l == null)
                bw.Write(0);
            else
            {
                bw.Write((uint)l.Count);
                foreach (T item in l)
                    action(item);
            }
        }
        /// <summary>
        /// Layout read back by ReadFilter: recID (read as Int32), the arch byte, a 4-byte length
        /// and the data bytes. A null array is written as length 0, and ReadFilter turns length 0
        /// into null, so an empty array also comes back as null.
        /// </summary>
        private void WriteFilter(BinaryWriter bw, ArchiveFilter f)
        {
            bw.Write(f.recID);
            bw.Write(f.arch);
            byte[] d = f.data;
            if (d == null)
                bw.Write(0);
            else
            {
                bw.Write((uint)d.Length);
                bw.Write(d);
            }
        }

        /// <summary>
        /// Returns the user's ID when the hash matches the stored one, or Guid.Empty when the login
        /// is unknown, has no record entry, or the hash differs. UserGroupInit is called first;
        /// Users and UsersNew are used right after it.
        /// </summary>
        public override Guid Login(string ENVISUser, byte[] ENVISPasswordHash, Session session)
        {
            UserGroupInit();
            User U = Users.Values.FirstOrDefault(a => a.Login == ENVISUser);
            if (U == null)
                return Guid.Empty;
            // A pending record in UsersNew is checked instead of the archive, since SaveGroups has
            // not yet written it and the entry on disk may be absent or older.
            if (UsersNew.TryGetValue(ENVISUser, out UserInfo UI))
            {
                if (!QUADETORConvert.CompareByteArrays(ENVISPasswordHash, UI.hashPassword))
                    return Guid.Empty;
                return UI.ID;
            }
            string FN = "UNI/Groups/Users/" + U.ID.ToString("N") + ".base";
            var F = zFile.GetEntry(FN);
            if (F == null)
                return Guid.Empty;
            using (Stream S = zFile.GetInputStream(F))
            using (BinaryReader BR = new BinaryReader(S))
            {
                // Skips Login, the record's first field, then takes the 32 hash bytes SaveGroups
                // wrote right after it.
                BR.ReadString();
                byte[] hash = BR.ReadBytes(32);
                return QUADETORConvert.CompareByteArrays(ENVISPasswordHash, hash) ? U.ID : Guid.Empty;
            }
        }


        /// <summary>
        /// Returns an empty dictionary when the Permissions entry is absent; defaults are added
        /// only through AddPerms when roles are defaulted.
        /// </summary>
        private Dictionary<Guid, PermF> ReadPerms()
        {
            Dictionary<Guid, PermF> P = new Dictionary<Guid, PermF>();
            var F = zFile.GetEntry("UNI/Groups/Permissions");
            if (F != null)
            {
                using (Stream S = zFile.GetInputStream(F))
                using (BinaryReader R = new BinaryReader(S))
                {
                    uint C = R.ReadUInt32();
                    for (int I = 0; I < C; I++)
                        ReadP(R, P);
                }
            }
            return P;
        }
        /// <summary>
        /// Without a UserGroups entry, returns the two built-in groups UG_Admins and UG_Users and
        /// sets UGChanged so SaveGroups writes them.
        /// </summary>
        private Dictionary<Guid, string> ReadUG()
        {
            Dictionary<Guid, string> ret = new Dictionary<Guid, string>();
            var F = zFile.GetEntry("UNI/Groups/UserGroups");
            if (F == null)
            {
                ret.Add(UG_Admins, "Admins");
                ret.Add(UG_Users, "Users");
                UGChanged = true;
            }
            else
            {
                using (Stream S = zFile.GetInputStream(F))
                using (BinaryReader R = new BinaryReader(S))
                {
                    uint C = R.ReadUInt32();
                    for (int I = 0; I < C; I++)
                        ReadUG(R, ret);
                }
            }
            return ret;
        }
        /// <summary>
        /// Turns the empty string the writers store for null back into null.
        /// </summary>
        private string ReadString(BinaryReader br)
        {
            string ret = br.ReadString();
            return ret == "" ? null : ret;
        }

        /// <summary>
        /// Name and Description are read in that order because C# evaluates constructor arguments
        /// left to right; a repeated ID throws, naming the archive.
        /// </summary>
        private void ReadP(BinaryReader br, Dictionary<Guid, PermF> roles)
        {
            Guid id = new Guid(br.ReadBytes(16));
            if (roles.ContainsKey(id))
                throw new Exception(String.Format("Duplicate Permission ({0}) in file {1}", id, zFile.Name));

            roles.Add(id, new PermF(id, ReadString(br), ReadString(br)));
        }
        /// <summary>
        /// Reads one user-group record; a repeated ID throws, and an empty name becomes null.
        /// </summary>
        private void ReadUG(BinaryReader br, Dictionary<Guid, string> ugs)
        {
            Guid id = new Guid(br.ReadBytes(16));
            if (ugs.ContainsKey(id))
                throw new Exception(String.Format("Duplicate UserGroup ({0}) in file {1}", id, zFile.Name));
            string name = ReadString(br);
            ugs.Add(id, name);
        }

        /// <summary>
        /// Without a Roles entry, builds defaults: ADMIN under RoleAdminId with every permission of
        /// Permission.All except viewRoot, READ with only viewRootTop, and USER with
        /// Permission.User. READ and USER get new random IDs each time the defaults are built, and
        /// RolesChanged is set so they are saved.
        /// </summary>
        private Dictionary<Guid, Role> ReadRoles()
        {
            Dictionary<Guid, Role> roles = new Dictionary<Guid, Role>();
            var F = zFile.GetEntry("UNI/Groups/Roles");
            if (F == null)
            {
                // Puts the permissions of Permission.All into Perms before the default roles refer
                // to them.
                AddPerms(Permission.All);
                Guid viewRoot = new Guid("6e3d016e-64c5-4a84-8eac-4bbe0946214b");

                roles.Add(RoleAdminId, new Role(RoleAdminId, "ADMIN", null) { Permissions = Permission.All.Where(a => a.Id != viewRoot).ToList() });
                Guid g = Guid.NewGuid();
                Guid viewRootTop = new Guid("7dfbfb5e-ea79-4323-a6b6-b0bb7b7c80fc");
                roles.Add(g, new Role(g, "READ", null) { Permissions = new List<Permission>() { new Permission(viewRootTop) } });
                g = Guid.NewGuid();
                roles.Add(g, new Role(g, "USER", null) { Permissions = Permission.User.ToList() });
                RolesChanged = true;
            }
            else
            {
                using (Stream S = zFile.GetInputStream(F))
                using (BinaryReader R = new BinaryReader(S))
                {
                    uint C = R.ReadUInt32();
                    for (int I = 0; I < C; I++)
                        ReadRole(R, roles);
                }
            }
            return roles;
        }

        /// <summary>
        /// Adds to Perms each permission whose ID is not already there, setting PermsChanged only
        /// when one is added. Name and Description are read while the thread's UI culture is
        /// invariant, so the stored text does not depend on the caller's culture; finally restores
        /// the previous culture even if an add throws.
        /// </summary>
        private void AddPerms(IEnumerable<Permission> perms)
        {
            var CUIC = System.Threading.Thread.CurrentThread.CurrentUICulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;
                foreach (var p in perms)
                {
                    if (!Perms.ContainsKey(p.Id))
                    {
                        Perms.Add(p.Id, new PermF(p.Id, p.Name, p.Description));
                        PermsChanged = true;
                    }
                }
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = CUIC;
            }
        }

        /// <summary>
        /// Reads one role in WriteRole's layout; counts are unsigned and cast to int only for list
        /// capacity, and each permission is rebuilt from its ID alone. A repeated role ID throws.
        /// </summary>
        private void ReadRole(BinaryReader br, Dictionary<Guid, Role> roles)
        {
            Guid id = new Guid(br.ReadBytes(16));
            if (roles.ContainsKey(id))
                throw new Exception(String.Format("Duplicate Role ({0}) in file {1}", id, zFile.Name));

            Role r = new Role(id, ReadString(br), ReadString(br));
            uint d = br.ReadUInt32();
            List<Permission> perms = new List<Permission>((int)d);
            for (int i = 0; i < d; i++)
                perms.Add(new Permission(new Guid(br.ReadBytes(16))));
            r.Permissions = perms;
            d = br.ReadUInt32();
            perms = new List<Permission>((int)d);
            for (int i = 0; i < d; i++)
                perms.Add(new Permission(new Guid(br.ReadBytes(16))));
            r.PermissionsDeny = perms;

            roles.Add(id, r);

        }
        /// <summary>
        /// Builds Users from the archive's user entries, taking the ID from the entry name: 17
        /// prefix characters + 32 hex digits + 5 for .base = 54, so Substring(17, 32) is the GUID.
        /// Groups must already be loaded, since a user without a root group gets one here.
        /// </summary>
        private Dictionary<Guid, User> ReadUsers()
        {
            Dictionary<Guid, User> users = new Dictionary<Guid, User>();
            foreach (ZipEntry ze in zFile)
            {
                string n = ze.Name;
                if (n.StartsWith("UNI/Groups/Users/") && n.EndsWith(".base") && n.Length == 54)
                {
                    Guid uid = new Guid(n.Substring(17, 32));
                    UserInfo ui = ReadUser(uid, true);
                    // A user with no root gets a new group named after the user, with RoleAdminId
                    // holding that user, whose subgroups are the existing groups for which
                    // RemoveUser(uid) returns more than zero. That list is built before the new
                    // group is added, so it never contains itself. The user goes into UsersNew so
                    // SaveGroups rewrites the record with the new root.
                    if (ui.root == Guid.Empty)
                    {
                        Guid g = Guid.NewGuid();
                        ui.root = g;
                        Groups.Add(g, new GroupF() { Name = ui.name, Subgroups = Groups.Values.Where(a => a.RemoveUser(uid) > 0).ToList(), Roles = new List<RoleF>() { new RoleF() { ID = RoleAdminId, Users = new List<Guid>() { uid } } } });
                        GroupsChanged = true;
                        UsersNew[ui.Login] = ui;
                    }

                    users.Add(uid, new User(uid, ui.Login) { root = ui.root });
                }
            }
            return users;
        }
        /// <summary>
        /// Reads per-user default config lists; users stored with a count of 0 are left out of the
        /// result.
        /// </summary>
        private Dictionary<Guid, List<Guid>> ReadUserDefaults()
        {
            var F = zFile.GetEntry("UNI/Groups/UserDefaultCfgs");
            Dictionary<Guid, List<Guid>> ret = new Dictionary<Guid, List<Guid>>();
            if (F != null)
            {
                using (Stream S = zFile.GetInputStream(F))
                using (BinaryReader R = new BinaryReader(S))
                {
                    uint C = R.ReadUInt32();
                    for (int I = 0; I < C; I++)
                    {
                        Guid g = new Guid(R.ReadBytes(16));
                        uint C2 = R.ReadUInt32();
                        if (C2 != 0)
                        {
                            List<Guid> cfgs = new List<Guid>();
                            for (int i2 = 0; i2 < C2; i2++)
                                cfgs.Add(new Guid(R.ReadBytes(16)));
                            ret.Add(g,cfgs);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns an empty dictionary when the Groups entry is absent.
        /// </summary>
        private Dictionary<Guid, GroupF> ReadGroups()
        {
            Dictionary<Guid, GroupF> groups = new Dictionary<Guid, GroupF>();
            var F = zFile.GetEntry("UNI/Groups/Groups");
            if (F != null)
            {
                using (Stream S = zFile.GetInputStream(F))
                using (BinaryReader R = new BinaryReader(S))
                {
                    uint C = R.ReadUInt32();
                    for (int I = 0; I < C; I++)
                        ReadGroup(R, groups);
                }
            }
            return groups;
        }
        /// <summary>
        /// An ID met earlier only as a subgroup reference already has a placeholder with a null
        /// Name, which this record fills in; a Name already set means the record appears twice and
        /// throws. Names use br.ReadString directly, so a read group's Name is never null.
        /// </summary>
        private void ReadGroup(BinaryReader br, Dictionary<Guid, GroupF> groups)
        {
            Guid id = new Guid(br.ReadBytes(16));
            GroupF gr;
            if (groups.TryGetValue(id, out gr))
            {
                if (gr.Name != null)
                    throw new Exception(String.Format("Duplicate Group ({0}) in file {1}", id, zFile.Name));
            }
            else
            {
                gr = new GroupF() { ID = id };
                groups.Add(id, gr);
            }
            gr.Name = br.ReadString();
            uint d = br.ReadUInt32();
            // Filters and Subgroups are always replaced, while ConfigIDs, FileIDs and Roles are
            // assigned only for a non-zero count, so a count of 0 leaves what the GroupF already
            // holds.
            List<ArchiveFilter> filters = new List<ArchiveFilter>();
            for (int i = 0; i < d; i++)
                filters.Add(ReadFilter(gr.ID, br));
            gr.Filters = filters;
            d = br.ReadUInt32();
            if (d != 0)
            {
                List<Guid> cfgs = new List<Guid>((int)d);
                for (int i = 0; i < d; i++)
                    cfgs.Add(new Guid(br.ReadBytes(16)));
                gr.ConfigIDs = cfgs;
            }
            d = br.ReadUInt32();
            if (d != 0)
            {
                List<Guid> cfgs = new List<Guid>((int)d);
                for (int i = 0; i < d; i++)
                    cfgs.Add(new Guid(br.ReadBytes(16)));
                gr.FileIDs = cfgs;
            }


            d = br.ReadUInt32();
            if (d != 0)
            {
                List<RoleF> roles = new List<RoleF>((int)d);
                for (int i = 0; i < d; i++)
                {
                    id = new Guid(br.ReadBytes(16));
                    uint d2 = br.ReadUInt32();
                    List<Guid> users = new List<Guid>((int)d2);
                    RoleF rf = new RoleF() { ID = id, Users = users };
                    roles.Add(rf);
                    for (int j = 0; j < d2; j++)
                        users.Add(new Guid(br.ReadBytes(16)));
                    // Only the version 1 layout has a UsersG list after each role's users; for
                    // other versions UsersG is not set.
                    if (savedVersion == 1)
                    {
                        d2 = br.ReadUInt32();
                        users = new List<Guid>((int)d2);
                        for (int j = 0; j < d2; j++)
                            users.Add(new Guid(br.ReadBytes(16)));
                        rf.UsersG = users;
                    }
                }
                gr.Roles = roles;
            }
            // gr.Subgroups is assigned before the loop because the loop reuses gr for each
            // subgroup; unknown subgroup IDs get placeholders that a later record fills in.
            d = br.ReadUInt32();
            List<GroupF> subgroups = new List<GroupF>();
            gr.Subgroups = subgroups;
            for (int i = 0; i < d; i++)
            {
                id = new Guid(br.ReadBytes(16));
                if (!groups.TryGetValue(id, out gr))
                {
                    gr = new GroupF() { ID = id };
                    groups.Add(id, gr);
                }
                subgroups.Add(gr);
            }
        }
        /// <summary>
        /// Reads a filter in WriteFilter's layout and ties it to groupId; a length of 0 yields null
        /// data.
        /// </summary>
        private ArchiveFilter ReadFilter(Guid groupId, BinaryReader br)
        {
            int recid = br.ReadInt32();
            byte arch = br.ReadByte();
            uint len = br.ReadUInt32();
            byte[] data = len == 0 ? null : br.ReadBytes((int)len);
            return new ArchiveFilter(groupId, recid, arch, data);
        }

        /// <summary>
        /// Reads the config entry for id into ret, creating a CfgF if ret is null, and returns
        /// false without touching ret when the entry is missing. Layout: Name, Type and Result as
        /// Int32, Created, Modified and ModifiedS as ticks, three 16-byte user IDs, then if
        /// readData the Data and State bytes and the SubCfgs GUIDs, each preceded by a 4-byte
        /// count.
        /// </summary>
        private bool ReadCfgF(Guid id, bool readData, ref CfgF ret)
        {
            var F = zFile.GetEntry("UNI/Groups/Configs/" + id.ToString("N"));
            if (F == null)
                return false;
            using (Stream S = zFile.GetInputStream(F))
            using (BinaryReader br = new BinaryReader(S))
            {
                // User IDs not found in Users give null.
                User ReadUser()
                {
                    Guid uid = new Guid(br.ReadBytes(16));
                    if (!Users.TryGetValue(uid, out User U))
                        return null;
                    return U;
                }

                try
                {
                    if (ret == null)
                        ret = new CfgF();
                    ret.Id = id;
                    ret.Name = br.ReadString();
                    ret.Type = (CfgTypeEnum)br.ReadInt32();
                    ret.Result = (CfgResultEnum)br.ReadInt32();
                    ret.Created = new DateTime(br.ReadInt64());
                    ret.Modified = new DateTime(br.ReadInt64());
                    ret.ModifiedS = new DateTime(br.ReadInt64());
                    ret.CreatedBy = ReadUser();
                    ret.ModifiedBy = ReadUser();
                    ret.ModifiedSBy = ReadUser();

                    if (readData)
                    {
                        uint l = br.ReadUInt32();
                        // A length of 0 leaves ret.Data as it was, which matters when an existing
                        // CfgF is passed in; the same holds for State and SubCfgs.
                        if (l > 0)
                            ret.Data = br.ReadBytes((int)l);
                        l = br.ReadUInt32();
                        if (l > 0)
                            ret.State = br.ReadBytes((int)l);

                        l = br.ReadUInt32();
                        if (l > 0)
                        {
                            Guid[] subs = new Guid[l];
                            for (int i = 0; i < l; i++)
                            {
                                id = new Guid(br.ReadBytes(16));
                                subs[i] = id;
                            }
                            ret.SubCfgs = subs;
                        }
                    }
                    return true;
                }
                finally
                {
                    if (br != null)
                        br.Dispose();
                }
            }

        }

        /// <summary>
        /// Returns a new CfgF in the same layout as the other overload, or null when the entry is
        /// missing; readUser decides whether the dates and users are read.
        /// </summary>
        private CfgF ReadCfgF(Guid id, bool readData, bool readUser)
        {
            var F = zFile.GetEntry("UNI/Groups/Configs/" + id.ToString("N"));
            if (F == null)
                return null;
            using (Stream S = zFile.GetInputStream(F))
            using (BinaryReader br = new BinaryReader(S))
            {
                User ReadUser()
                {
                    Guid uid = new Guid(br.ReadBytes(16));
                    if (!Users.TryGetValue(uid, out User U))
                        return null;
                    return U;
                }

                try
                {
                    CfgF ret = new CfgF();
                    ret.Id = id;
                    ret.Name = br.ReadString();
                    ret.Type = (CfgTypeEnum)br.ReadInt32();
                    ret.Result = (CfgResultEnum)br.ReadInt32();

                    if (readUser)
                    {
                        ret.Created = new DateTime(br.ReadInt64());
                        ret.Modified = new DateTime(br.ReadInt64());
                        ret.ModifiedS = new DateTime(br.ReadInt64());
                        ret.CreatedBy = ReadUser();
                        ret.ModifiedBy = ReadUser();
                        ret.ModifiedSBy = ReadUser();
                    }

                    if (readData)
                    {
                        // When dates and users were not read, their 72 bytes are skipped to reach
                        // Data: three Int64 ticks (3 × 8 = 24) and three user IDs (3 × 16 = 48).
                        if (!readUser)
                            br.ReadBytes(8 * 3 + 16 * 3);

                        uint l = br.ReadUInt32();
                        if (l > 0)
                            ret.Data = br.ReadBytes((int)l);
                        l = br.ReadUInt32();
                        if (l > 0)
                            ret.State = br.ReadBytes((int)l);

                        l = br.ReadUInt32();
                        if (l > 0)
                        {
                            Guid[] subs = new Guid[l];
                            for (int i = 0; i < l; i++)
                            {
                                id = new Guid(br.ReadBytes(16));
                                subs[i] = id;
                            }
                            ret.SubCfgs = subs;
                        }
                    }
                    return ret;
                }
                finally
                {
                    if (br != null)
                        br.Dispose();
                }
            }

        }
    }
}
