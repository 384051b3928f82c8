    /*
     * Builds a tree of GroupInfo objects from the cached GroupF groups, resolving their configs,
     * filters and roles into lookup tables. GetGroupsTreeWithArchBG picks the top entries and
     * walks each one through the local ReadGroupTreeWithArchBG. That function calls ReadGroup once
     * per group ID and reuses the result on every later visit. The groupsI, cfgsI and usersI
     * dictionaries are shared by both local functions and returned with the roots, so one object
     * stands for all occurrences of a group, config or user, and CurrentClones counts those
     * occurrences.
     */
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Xml.Serialization;
    using QUADETOR.Types;
    using QUADETOR.Lib;
    using QUADETOR.Structures;
    using QUADETOR.Lib.Rpt;
    using DevExpress.Xpo;
    using DevExpress.Xpo.DB;
    using System.Linq;
    using DevExpress.Data.Filtering;
    using Crypt703;
    using QUADETOR.Lib.DT;
    using ICSharpCode.SharpZipLib.Zip;

    namespace ENVIS.Model
    {
        public partial class UniDataStoreFile : UniDataStore
        {
            public delegate void AddFilesD(ZipFile zip);

            public UniDataStoreGroupTreeArcBG GetGroupsTreeWithArchBG()
            {
                Dictionary<Guid, GroupInfo> groupsI = new Dictionary<Guid, GroupInfo>();
                Dictionary<Guid, CfgInfo> cfgsI = new Dictionary<Guid, CfgInfo>();
                Dictionary<Guid, User> usersI = new Dictionary<Guid, User>();
                // Every SmpMeasNameDB record is loaded once and keyed by Id, so filter record IDs
                // are resolved below by lookup alone.
                Dictionary<int, SmpMeasNameDB> recs = ses.Query<SmpMeasNameDB>().ToDictionary(r => r.Id);
                List<GroupInfo> roots = new List<GroupInfo>();
                // A group becomes a top entry when its Subgroups list is null or names no ID
                // present in Groups; the ?? true covers the null list, where the negated
                // null-conditional yields null.
                foreach (GroupF g in Groups.Values.Where(gF => !gF.Subgroups?.Exists(sg => Groups.ContainsKey(sg.ID)) ?? true)) 
                    roots.Add(ReadGroupTreeWithArchBG(g, true));

                return new UniDataStoreGroupTreeArcBG() { root = roots, groupsI = groupsI, cfgsI = cfgsI, usersI = usersI };

                GroupInfo ReadGroupTreeWithArchBG(GroupF g, bool top)
                {
                    Guid idP = g.ID;
                    // A group already read comes back as the same instance with its count raised.
                    // ReadGroup registers the ID before the subgroups are walked, so a cycle also
                    // ends here instead of recursing forever.
                    if (groupsI.TryGetValue(idP, out GroupInfo gI))
                    {
                        gI.CurrentClones++;
                        return gI;
                    }

                    gI = ReadGroup(g);

                    // Only a first read from the top sets the count to 1; a top group already
                    // reached as a subgroup just gets the increment above.
                    if (top)
                        gI.CurrentClones = 1;

                    if (gI.Subgroups == null)
                        gI.Subgroups = g.Subgroups?.Select(a => 
                        {
                            GroupInfo r = ReadGroupTreeWithArchBG(a, false);
                            r.Tag = true;
                            return r;
                        }).ToList();

                    return gI;
                }

                GroupInfo ReadGroup(GroupF g)
                {
                    Guid idP = g.ID;

                    GroupInfo gI = new GroupInfo { ID = idP, Name = g.Name };
                    groupsI.Add(idP, gI);

                    if (g.ConfigIDs != null && g.ConfigIDs.Count > 0)
                    {
                        CfgInfo cI;
                        List<CfgInfo> ciL = new List<CfgInfo>();
                        foreach (Guid idC in g.ConfigIDs)
                        {
                            // A config missing from the Cfgs cache is read with ReadCfgF and
                            // cached only on success; one that stays null is left out.
                            if (!Cfgs.TryGetValue(idC, out CfgF cF))
                            {
                                cF = null;
                                if (ReadCfgF(idC, false, ref cF))
                                    Cfgs.Add(idC, cF);
                            }

                            if (cF != null)
                            {
                                // Groups share one CfgInfo per config ID, and CurrentClones counts
                                // references; a config listed by three groups ends at 3.
                                if (cfgsI.TryGetValue(idC, out cI))
                                    cI.CurrentClones++;
                                else
                                {
                                    cI = cF.ToCfgInfo(usersI);
                                    cI.CurrentClones = 1;
                                    cfgsI.Add(idC, cI);
                                }
                                ciL.Add(cI);
                            }
                        }
                        gI.Cfgs = ciL;
                    }

                    if (g.Filters != null && g.Filters.Count > 0)
                    {
                        gI.Filters = g.Filters.Select(a => a.Clone()).ToList();
                        // The first filter's record ID becomes RecId; only when that record is
                        // found are the other filters' IDs, other than -1, looked up too.
                        int r = g.Filters[0].recID;
                        gI.RecId = r;
                        if (r != -1)
                        {
                            gI.Record = recs.TryGetValue(r, out SmpMeasNameDB m) ? m : null;
                            if (m != null)
                                foreach (var f in gI.Filters)
                                {
                                    if (f.recID != -1)
                                        f.record = recs.TryGetValue(f.recID, out SmpMeasNameDB m1) ? m1 : null;
                                }
                        }
                    }

                    if (g.Roles != null && g.Roles.Count > 0)
                    {
                        // Users become RoleUser entries only when CopyUser finds them, while
                        // UsersG IDs stay unresolved (ID, role) pairs; empty results are stored as
                        // null.
                        List<RoleUser> rus = new List<RoleUser>();
                        List<(Guid userG, Guid roleId)> ugrIds = new List<(Guid userG, Guid roleId)>();
                        foreach (RoleF r in g.Roles)
                        {
                            if (r.Users != null)
                                foreach (Guid idU in r.Users)
                                {
                                    if (CopyUser(idU, usersI, out User u))
                                        rus.Add(new RoleUser(r.ID, u));
                                }
                            if (r.UsersG != null)
                                foreach (Guid idG in r.UsersG)
                                    ugrIds.Add((idG, r.ID));
                        }
                        gI.Roles = rus.Count == 0 ? null : rus;
                        gI.UGRoles = ugrIds.Count == 0 ? null : ugrIds.ToArray();
                    }

                    return gI;
                }
            }
        }
    }
