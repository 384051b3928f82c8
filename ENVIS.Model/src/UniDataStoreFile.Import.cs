/*
 * Merges groups, users and configurations read from another data store into this file-backed
 * store. Import collects the configuration and user IDs referenced by the incoming group tree,
 * reads those records from the source store, and matches users by login. It asks the
 * MessagesImportI callbacks how to resolve each conflict, then calls ImportGroup recursively to
 * build detached GroupF copies keyed by source group ID. Every callback and every early false
 * return happens before Users, UsersNew, Groups or Cfgs is written, so cancelling leaves this
 * store unchanged. Two helpers return the IDs of roles that grant or deny a given permission.
 */
using DevExpress.Xpo;
using QUADETOR;
using QUADETOR.Lib;
using QUADETOR.Security;
using QUADETOR.Types;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ENVIS.Model
{
  public partial class UniDataStoreFile : UniDataStore
  {
    #region Import

    /// <summary>
    /// Returns false as soon as a callback gives an answer other than the ones handled, otherwise
    /// applies the merge and returns true. The local functions GetAllCFGs and GetAllUsers fill the
    /// cIds and uIds sets declared here by walking every subgroup recursively.
    /// </summary>
    public override bool Import(List<GroupInfo> groups, MessagesImportI msg, UniDataStore ds, Session dsS, Session s)
    {
      // Get all IDs from all groups which are going to be imported
      var cIds = new HashSet<Guid>();
      foreach (var gr in groups)
      {
        // A configuration referenced by several groups is collected once because cIds is a set.
        GetAllCFGs(gr);
      }
      // Try to find source configurations in target data source
      var cDict = ds.ReadCfgData(cIds, dsS);
      // Get all users for all groups and users who modified configurations + 1 for current user
      var uIds = new HashSet<Guid>() { ds.UserID };
      // We need to get all users which created configurations so we can create user records in target
      // database if nessesery.
      foreach (var cd in cDict.Values)
      {
        // Creator and modifier references may be null; those are skipped rather than added as
        // empty IDs.
        if (cd.CreatedBy != null)
        {
          uIds.Add(cd.CreatedBy.ID);
        }
        if (cd.ModifiedBy != null)
        {
          uIds.Add(cd.ModifiedBy.ID);
        }
        if (cd.ModifiedSBy != null)
        {
          uIds.Add(cd.ModifiedSBy.ID);
        }
      }
      foreach (var gr in groups)
      {
        GetAllUsers(gr);
      }
      // Source-side user keys come from ds through dsS, while this store's users with the same
      // logins are read through s.
      var usersK = ds.GetUserK(uIds, dsS);
      var currentU = GetUserK(from a in usersK select a.Login, s);

      var usersNew = new List<UserK>();
      var usersAdd = new List<User>();
      var changedUserIDs = new Dictionary<Guid, Guid>();
      // GroupJoin on login pairs each imported user with the first local user of that login, or
      // null when this store has none.
      foreach (var (im, cur) in usersK.GroupJoin(currentU, im => im.Login, cur => cur.Login, (im, cur) => (im, cur.FirstOrDefault())))
      {
        // An unknown login is added with its source ID and password hash.
        if (cur == null)
        {
          usersAdd.Add(new User(im.ID, im.Login));
          usersNew.Add(new UserK(im.ID, im.Login, im.HK));
          continue;
        }
        // Same login but a different password hash needs a decision from the callback.
        if (!QUADETORConvert.CompareByteArrays(cur.HK, im.HK))
        {
          var r = msg.UserPasswordDiff(im.Login);
          switch (r)
          {
            case MsgTypeE.KeepOriginal:
              break;
            case MsgTypeE.Change:
              // Change keeps the local user's ID but takes the imported hash.
              usersNew.Add(new UserK(cur.ID, im.Login, im.HK));
              break;
            default:
              // Any other answer aborts before anything in this store is modified.
              return false;
          }
          // Apply same policy for user's ID. If passwords are not equal
          // then apply same policy to user's ID as well.
          if (im.ID != cur.ID)
          {
            // This mapping is later used by the role comparison in ImportGroup and by getUser, so
            // references to the imported ID resolve to the local user. It is only recorded when
            // the hashes differ and the import was not aborted.
            changedUserIDs.Add(im.ID, cur.ID);
          }
        }
      }
      // newGroups is keyed by source group ID. defNodes receives only top-level groups, because
      // only this call passes it to ImportGroup.
      var newGroups = new Dictionary<Guid, GroupF>();
      var defNodes = new List<GroupF>();
      foreach (var gr in groups)
      {
        if (!ImportGroup(gr, newGroups, changedUserIDs, msg, defNodes))
        {
          return false;
        }
      }
      // Move Configurations to default group
      var cIds2 = cDict.Values.Select(a => a.Id).Except(cIds).ToList();
      if (defNodes.Count > 0 || cIds2.Count > 0)
      {
        if (!newGroups.TryGetValue(DefaultGroupId, out var g))
        {
          // The default group is copied with fresh lists, so appending below does not change the
          // existing group before the merge step.
          g = Groups.TryGetValue(DefaultGroupId, out var dg)
            ? new GroupF() { Name = dg.Name, ID = DefaultGroupId, Roles = dg.Roles, Filters = dg.Filters, Subgroups = dg.Subgroups?.ToList(), ConfigIDs = dg.ConfigIDs?.ToList() }
            : new GroupF() { Name = "DEFAULT", ID = DefaultGroupId };
          newGroups.Add(DefaultGroupId, g);
        }
        if (g.Subgroups == null)
        {
          g.Subgroups = new List<GroupF>();
        }
        var subGroups = g.Subgroups;
        foreach (var dn in defNodes)
        {
          subGroups.Add(dn);
        }
        if (g.ConfigIDs == null)
        {
          g.ConfigIDs = new List<Guid>();
        }
        var configIDs2 = g.ConfigIDs;
        foreach (var cId in cIds2)
        {
          configIDs2.Add(cId);
        }
      }
      // Import users list to new users
      foreach (var ukNew in usersNew)
      {
        // Applies the imported hash both to newly added logins and to logins answered with Change.
        UsersNew[ukNew.Login].hashPassword = ukNew.HK;
      }
      // Import users list to new users
      foreach (var uNew in usersAdd)
      {
        Users.Add(uNew.ID, uNew);
      }
      // Import groups list to config
      var newRoots = new List<GroupF>();
      var changed = new List<GroupF>();
      // New groups are added to Groups before any subgroup is resolved, so the loops below can
      // also find groups introduced by this import.
      foreach (var nG in newGroups.Values)
      {
        var id = nG.ID;
        if (Groups.TryGetValue(id, out var g))
        {
          changed.Add(nG);
          continue;
        }
        newRoots.Add(nG);
        Groups.Add(id, nG);
      }
      // Import groups nested list to config
      foreach (var nG in changed)
      {
        // Subgroup entries from ImportGroup carry only an ID; each is replaced by the live
        // instance from Groups, and IDs not found there are dropped.
        var newSubgroups = new List<GroupF>();
        if (nG.Subgroups != null)
        {
          foreach (var sg in nG.Subgroups)
          {
            if (Groups.TryGetValue(sg.ID, out var g))
            {
              newSubgroups.Add(g);
            }
          }
        }
        var pg = Groups[nG.ID];
        pg.Subgroups = newSubgroups;
        pg.Name = nG.Name;
        pg.Roles = nG.Roles;
        // For groups that already existed, ImportGroup leaves Filters and ConfigIDs null, so ??
        // keeps the current values.
        pg.Filters = nG.Filters ?? pg.Filters;
        pg.ConfigIDs = nG.ConfigIDs ?? pg.ConfigIDs;
      }
      // Import groups nested list to config
      foreach (var nG in newRoots)
      {
        var newSubgroups = new List<GroupF>();
        if (nG.Subgroups != null)
        {
          foreach (var sg in nG.Subgroups)
          {
            if (Groups.TryGetValue(sg.ID, out var g))
            {
              newSubgroups.Add(g);
            }
          }
          // New groups get the same placeholder-to-instance replacement, without touching their
          // other fields.
          nG.Subgroups = newSubgroups;
        }
      }
      // Import configurations
      foreach (var cd in cDict.Values)
      {
        // Overwrites any configuration with the same ID and marks it Changed.
        Cfgs[cd.Id] = new CfgF()
        {
          Changed = true,
          Id = cd.Id,
          Name = cd.Name,
          Data = cd.Data,
          Result = cd.Result,
          State = cd.State,
          Type = cd.Type,
          SubCfgs = cd.SubCfgs?.Select(a => a.Id).ToArray(),
          Created = cd.Created,
          CreatedBy = getUser(cd.CreatedBy),
          Modified = cd.Modified,
          ModifiedBy = getUser(cd.ModifiedBy),
          ModifiedS = cd.Modified,
          ModifiedSBy = getUser(cd.ModifiedBy),
        };
      }
      // Notify about groups change
      SetGroupsChanged();
      return true;

      // Maps a source user ID through changedUserIDs, then looks it up in Users; returns null when
      // the user is not known here.
      User getUser(User fi)
      {
        if (fi == null)
        {
          return null;
        }
        var id = changedUserIDs.TryGetValue(fi.ID, out var id2) ? id2 : fi.ID;
        if (!Users.TryGetValue(id, out fi))
        {
          return null;
        }
        return fi;
      }
      void GetAllUsers(GroupInfo gi)
      {
        if (gi.Roles != null)
        {
          foreach (var ri in gi.Roles)
          {
            uIds.Add(ri.User.ID);
          }
        }
        if (gi.Subgroups != null)
        {
          foreach (var sg in gi.Subgroups)
          {
            GetAllUsers(sg);
          }
        }
      }
      void GetAllCFGs(GroupInfo gi)
      {
        if (gi.Cfgs != null)
        {
          foreach (var ci in gi.Cfgs)
          {
            cIds.Add(ci.Id);
          }
        }
        if (gi.Subgroups != null)
        {
          foreach (var sg in gi.Subgroups)
          {
            GetAllCFGs(sg);
          }
        }
      }
    }
    /// <summary>
    /// Converts one source group and, recursively, its subgroups into GroupF entries in newGroups.
    /// It reads Groups but never writes it, and it returns false when a callback answer is not
    /// handled.
    /// </summary>
    bool ImportGroup(GroupInfo gFrom, Dictionary<Guid, GroupF> newGroups, Dictionary<Guid, Guid> changedUserIDs, MessagesImportI msg, List<GroupF> defNodes = null)
    {
      var id = gFrom.ID;
      // A group reached a second time is skipped, together with its children, so each source ID is
      // processed once.
      if (newGroups.ContainsKey(id))
      {
        return true; // Parent changed its ID so skip child because it has aiready been passed here.
      }
      var gTo = new GroupF()
      {
        ID = id,
        Name = gFrom.Name
      };
      // Does group exist in target database?
      if (Groups.TryGetValue(id, out var gConfig))
      {
        // Are names different.
        if (gConfig.Name != gFrom.Name)
        {
          var r = msg.GroupNameDiff(gConfig.Name, gFrom.Name);
          if (r == MsgTypeE.KeepOriginal)
          {
            gTo.Name = gConfig.Name;
          }
          else if (r == MsgTypeE.Change)
          {
            // We alredy have a new name ready - no need to so smth
          }
          else if (r == MsgTypeE.CreateNew)
          {
            // The entry is still stored under the source ID, so in Import the new ID is not found
            // in Groups and the group is added as a new one.
            gTo.ID = Guid.NewGuid(); // Assign new ID to group
          }
          else
          {
            return false;
          }
        }
        // Compare roles
        var rFrom = gFrom.Roles?.Select(a => (a.RoleID, changedUserIDs.TryGetValue(a.User.ID, out var id2) ? id2 : a.User.ID)).ToHashSet();
        var rCurrent = gConfig.Roles?.SelectMany(a => from b in a.Users select (a.ID, b)).ToHashSet();
        // Treated as equal when both sides are non-empty with identical pairs, or when both are
        // null or empty.
        if ((rFrom != null && rFrom.Count > 0 ? (rCurrent != null && rCurrent.Count > 0 ? rCurrent.SetEquals(rFrom) : false) : (rCurrent == null || rCurrent.Count == 0)))
        {
          // No differences we can just apply what was before
          gTo.Roles = rCurrent == null ? null : (from a in gConfig.Roles select new RoleF() { ID = a.ID, Users = new List<Guid>(a.Users) }).ToList();
        }
        else
        {
          var r = msg.GroupUserDiff(gTo.Name);
          if (r == MsgTypeE.KeepOriginal)
          {
            // KeepOriginal reuses the target's role list as-is; the equal case above copies it
            // instead.
            gTo.Roles = gConfig.Roles;
          }
          else if (r == MsgTypeE.Change)
          {
            // Change rebuilds roles from the imported pairs, grouping the users by role ID.
            gTo.Roles = rFrom == null ? null : (from rk in rFrom
                         group rk by rk.Item1 into rG
                         select new RoleF()
                         {
                           ID = rG.Key,
                           Users = (from rIn in rG select rIn.Item2).ToList()
                         }).ToList();
          }
          else if (r == MsgTypeE.CreateNew)
          {
            if (rFrom == null)
            {
              gTo.Roles = gConfig.Roles;
            }
            else
            {
              if (rCurrent != null)
              {
                // CreateNew merges both sides. For example, imported (R1, U1) and current (R1, U2)
                // give R1 with U1 and U2.
                rFrom.UnionWith(rCurrent);
              }
              gTo.Roles = (from rk in rFrom
                           group rk by rk.Item1 into rG
                           select new RoleF()
                           {
                             ID = rG.Key,
                             Users = (from rIn in rG select rIn.Item2).ToList()
                           }).ToList();
            }
          }
          else
          {
            return false;
          }
        }
        // Compare subgroups
        if ((gFrom.Subgroups != null && gFrom.Subgroups.Count > 0 ? (gConfig.Subgroups != null && gConfig.Subgroups.Count > 0 ? gFrom.Subgroups.Select(a => a.ID).ToHashSet().SetEquals(from a in gConfig.Subgroups select a.ID) : false) : (gConfig.Subgroups == null || gConfig.Subgroups.Count == 0)))
        {
          // No differences we can just apply what was before
          gTo.Subgroups = gFrom.Subgroups == null ? null : (from g in gFrom.Subgroups select new GroupF() { ID = g.ID }).ToList();
        }
        else
        {
          var r = msg.SubgroupDiff(gTo.Name);
          if (r == MsgTypeE.KeepOriginal)
          {
            gTo.Subgroups = gConfig.Subgroups == null ? null : (from g in gConfig.Subgroups select new GroupF() { ID = g.ID }).ToList();
          }
          else if (r == MsgTypeE.Change)
          {
            gTo.Subgroups = gFrom.Subgroups == null ? null : (from g in gFrom.Subgroups select new GroupF() { ID = g.ID }).ToList();
          }
          else if (r == MsgTypeE.CreateNew)
          {
            // Different
            if (gFrom.Subgroups == null)
            {
              gTo.Subgroups = gConfig.Subgroups == null ? null : (from a in gConfig.Subgroups select new GroupF() { ID = a.ID }).ToList();
            }
            else if (gConfig.Subgroups == null)
            {
              gTo.Subgroups = (from g in gFrom.Subgroups select new GroupF() { ID = g.ID }).ToList();
            }
            else
            {
              // Union keeps the target's subgroup IDs first, then appends imported IDs it did not
              // contain.
              gTo.Subgroups = (from g in gConfig.Subgroups.Select(a => a.ID).Union(gFrom.Subgroups.Select(a => a.ID)) select new GroupF() { ID = g }).ToList();
            }
          }
          else
          {
            return false;
          }
        }
      }
      else
      {
        // Convert group with all it's entities from GroupInfo structure to importing GroupF structure
        if (gFrom.Subgroups != null)
        {
          // A group new to this store is converted directly: roles are grouped by role ID and
          // filters are cloned.
          gTo.Subgroups = (from a in gFrom.Subgroups select new GroupF() { ID = a.ID }).ToList();
        }
        if (gFrom.Roles != null)
        {
          gTo.Roles = (from rk in gFrom.Roles
                       group rk by rk.RoleID into rG
                       select new RoleF()
                       {
                         ID = rG.Key,
                         Users = (from rIn in rG select rIn.User.ID).ToList()
                       }).ToList();
        }
        if (gFrom.Filters != null)
        {
          gTo.Filters = (from a in gFrom.Filters select a.Clone()).ToList();
        }
        if (gFrom.Cfgs != null)
        {
          gTo.ConfigIDs = (from a in gFrom.Cfgs select a.Id).ToList();
        }
      }
      // Only on the top-level call, a group for which AnyUser() is false is also queued for the
      // default group.
      if (defNodes != null && !gTo.AnyUser())
      {
        defNodes.Add(gTo);
      }
      newGroups.Add(id, gTo);
      // Now do the same to subgroups
      if (gFrom.Subgroups != null)
      {
        // Children are processed in every case, whatever was decided for the parent, and a false
        // result from any child aborts the whole import.
        foreach (var g in gFrom.Subgroups)
        {
          if (!ImportGroup(g, newGroups, changedUserIDs, msg))
          {
            return false;
          }
        }
      }
      return true;
    }
    HashSet<Guid> GetRolesWithPerm(Guid perm)
    {
      // A role whose Permissions list is null is treated as not granting perm.
      return (from a in Roles.Values where a.Permissions?.Any(b => b.Id == perm) ?? false select a.Id).ToHashSet();
    }
    HashSet<Guid> GetRolesWithPermDeny(Guid perm)
    {
      // Same as GetRolesWithPerm, but checks the PermissionsDeny list.
      return (from a in Roles.Values where a.PermissionsDeny?.Any(b => b.Id == perm) ?? false select a.Id).ToHashSet();
    }
    #endregion
  }
}
