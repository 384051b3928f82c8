/*
 * Holds two helpers nested in the group tree panel: a class that tracks one edited configuration
 * and saves it to the data store, and permission checks for a user list. SChanges keeps the last
 * saved bytes and internal config IDs, so SaveChanges writes only when something differs. If the
 * configuration has no ID yet, or a plain Save is asked for, SaveChanges makes a new entry. It
 * asks the user to pick a group in a dialog, checks permissions and adds a tree node. UserList
 * matches a user against roles given to the user directly and to user groups.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using ENVIS.Model;
using ENVIS.Model;
using System.Linq;
using DevExpress.Utils.Menu;
using static ENVIS.Model.UniDataStore;
using QUADETOR.Types;
using DevExpress.Xpo;
using QUADETOR.GUILib;
using Resources;
using DevExpress.XtraTreeList.Nodes;

namespace ENVIS.App.UI_panels
{
    public partial class PanelGroupTree : XtraUserControl
    {
        #region Privates
        /// <summary>
        /// Tracks one configuration being edited against its last saved state and the tree node of
        /// the group it lives in.
        /// </summary>
        class SChanges
        {
            string Name;
            string Path;
            TreeListNode ParentNode;
            PanelGroupTree Tree;
            public Guid CfgID;
            ENVIS.Model.UniDataStore.CfgTypeEnum CfgType;
            UniDataStore DS;
            /// <summary>
            /// Created on the first save as new and then reused, so later saves open the same
            /// dialog.
            /// </summary>
            NewSettingInTreeForm frmNewSetting = null;
            /// <summary>
            /// Snapshot of the last saved data, compared with the current data to decide whether an
            /// existing configuration needs saving.
            /// </summary>
            byte[] SavedCfgData;
            Guid[] SavedInternalCfgs;
            public Guid Root;

            /// <summary>
            /// Button set for the prompt when the button type is SaveYesNoCancel; CloseBtns is used
            /// for every other button type that asks.
            /// </summary>
            public MessageBoxButtons OkBtns = MessageBoxButtons.YesNoCancel;
            public MessageBoxButtons CloseBtns = MessageBoxButtons.YesNoCancel;

            public SChanges(string name, string path, ENVIS.Model.UniDataStore.CfgTypeEnum cfgType, Guid cfgID, PanelGroupTree tree, TreeListNode parentNode, byte[] savedCfgData, Guid[] savedInternalCfgs, UniDataStore ds, Guid root)
            {
                this.Name = name;
                this.Path = path;
                this.ParentNode = parentNode;
                CfgID = cfgID;
                Tree = tree;
                CfgType = cfgType;
                DS = ds;
                SavedCfgData = savedCfgData;
                SavedInternalCfgs = savedInternalCfgs;
                Root = root;
            }

            /// <summary>
            /// Same as the other overload, but also returns CfgID after the save, which is the new
            /// ID if a new configuration was created.
            /// </summary>
            public string SaveChanges(Form parentForm, byte[] configData, Guid[] internalCfgs, BtnTypeE btnType, out Guid ID)
            {
                var p = SaveChanges(parentForm, configData, internalCfgs, btnType);
                ID = CfgID;
                return p;
            }

            public string SaveChanges(Form parentForm, byte[] configData, Guid[] internalCfgs, BtnTypeE btnType)
            {
                // A plain Save, or a configuration that was never stored (empty ID), always goes
                // through the save-as-new dialog; every other call may only update an existing
                // entry.
                if (btnType == BtnTypeE.Save || CfgID == Guid.Empty)
                {
                    // SaveOk and Save skip the question and act as if the user said OK; other
                    // button types ask first.
                    DialogResult dR = btnType == BtnTypeE.SaveOk || btnType == BtnTypeE.Save ? DialogResult.OK : AdvancedMessageBox.Show(parentForm, string.Format(GlobalTR.DoYouWantToSaveChangesTo0, "'" + Name + "'"),
                            GlobalTR.Save, btnType == BtnTypeE.SaveYesNoCancel ? OkBtns : CloseBtns, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (dR == DialogResult.OK || dR == DialogResult.Yes)
                    {
                        if (frmNewSetting == null)
                        {
                            var s = Session.DefaultSession;
                            // Called by the dialog to create a group: with the permission test on,
                            // it checks a fixed permission ID over the parent's full GUID path. On
                            // failure it warns and returns null with no node.
                            frmNewSetting = new NewSettingInTreeForm(Name, (gName, parent, testPermissions) =>
                            {
                                Guid gr;
                                if (testPermissions)
                                {
                                    Guid[] pathGUID = Tree.GetFullPathGUID(parent);
                                    if (!DS.HasPermission(pathGUID.ToArray(), DS.UserID, new Guid("e5fa0f46-2350-4a9e-8525-23538c8900ac"), Session.DefaultSession))
                                    {
                                        AdvancedMessageBox.Show(parentForm, GlobalTR.YouDontHaveRequiredPermissions,
                                            GlobalTR.Warning, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                        return null;
                                    }
                                }
                                // With a Root set, a new top-level group goes under Root. Without
                                // one, it becomes a user group with the admin role for the current
                                // user.
                                if (Root != Guid.Empty)
                                {
                                    gr = DS.AddSubGroup(gName, parent == null ? Root : ((Guid)parent.GetValue(Tree.colGUID)), s);
                                }
                                else
                                {
                                    gr = parent == null ?
                                        DS.AddUserGroup(gName, DS.UserID, UniDataStore.RoleAdminId, s) :
                                        DS.AddSubGroup(gName, (Guid)parent.GetValue(Tree.colGUID), s);
                                }
                                // creatingTree is raised only while the node is appended, and
                                // lowered straight after.
                                Tree.creatingTree = true;
                                var node = Tree.treeList1.AppendNode(Tree.CreateNodeData(
                                        gr, gName, null, null, null, null, null, null, null, null, null, null), parent);
                                Tree.creatingTree = false;
                                return node;
                            });
                            frmNewSetting.SetFromTree(Tree.treeList1, Tree.colGroup, Tree.colGUID, Tree.colType, ParentNode);
                        }
                        if (frmNewSetting.ShowDialog(parentForm) == DialogResult.OK)
                        {
                            Guid[] pathGUID = Tree.GetFullPathGUID(frmNewSetting.GroupSrcNode);
                            // Saving into the chosen group needs a separate fixed permission ID,
                            // checked over that group's full path.
                            if (DS.HasPermission(pathGUID.ToArray(), DS.UserID, new Guid("f5d5dce3-e5d5-43ff-9018-eec1eef56755"), Session.DefaultSession))
                            {
                                Name = frmNewSetting.SettingName;
                                Path = frmNewSetting.GroupPath;
                                // The snapshot, Name, Path and ParentNode are updated here, so a
                                // later call compares against this save and goes to the update
                                // branch, because CfgID is no longer empty.
                                CfgID = DS.SaveCfg(frmNewSetting.GroupID, Name, CfgType, configData, CfgResultEnum.eUnknown, null, internalCfgs, DS.UserID, Session.DefaultSession);
                                SavedCfgData = configData;
                                SavedInternalCfgs = internalCfgs;
                                Tree.creatingTree = true;
                                ParentNode = frmNewSetting.GroupSrcNode;
                                var node = Tree.treeList1.AppendNode(Tree.CreateNodeData(
                                        CfgID, Name, null, null, null, null, null, null, CfgType, null, null, null), ParentNode);
                                Tree.treeList1.FocusedNode = node;
                                Tree.creatingTree = false;
                            }
                            else
                            {
                                AdvancedMessageBox.Show(parentForm, GlobalTR.YouDontHaveRequiredPermissions,
                                            GlobalTR.Warning, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                // Setting None on the parent form keeps a modal parent open after
                                // a refused or cancelled save.
                                parentForm.DialogResult = DialogResult.None;
                            }
                        }
                        else
                            parentForm.DialogResult = DialogResult.None;
                    }
                    else
                    {
                        // Only Cancel keeps the parent open; No leaves its DialogResult alone, so
                        // it can close without saving.
                        if (dR == DialogResult.Cancel)
                        {
                            parentForm.DialogResult = DialogResult.None;
                        }
                    }
                }
                else if (configData != null)
                {
                    // A write happens only if the bytes differ or the set of internal config IDs
                    // differs from the snapshot.
                    if (!QUADETORConvert.CompareByteArrays(configData, SavedCfgData) || !QUADETORConvert.CompareSets(internalCfgs, SavedInternalCfgs))
                    {
                        DialogResult dR = btnType == BtnTypeE.SaveOk ? DialogResult.OK : AdvancedMessageBox.Show(parentForm, string.Format(GlobalTR.DoYouWantToSaveChangesTo0, "'" + Name + "'"),
                            GlobalTR.Save, btnType == BtnTypeE.SaveYesNoCancel ? OkBtns : CloseBtns, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        if (dR == DialogResult.OK || dR == DialogResult.Yes)
                        {
                            Guid[] pathGUID = Tree.GetFullPathGUID(ParentNode);
                            // Changing an existing configuration needs a third fixed permission
                            // ID, checked over the path of ParentNode.
                            if (DS.HasPermission(pathGUID.ToArray(), DS.UserID, new Guid("499112af-4572-4e05-9f9c-5471f20a99f7"), Session.DefaultSession))
                            {
                                DS.ModifyCfgData(CfgID, configData, internalCfgs, DS.UserID, Session.DefaultSession);
                                SavedCfgData = configData;
                                SavedInternalCfgs = internalCfgs;
                            }
                            else
                            {
                                AdvancedMessageBox.Show(parentForm, GlobalTR.YouDontHaveRequiredPermissions,
                                            GlobalTR.Warning, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                parentForm.DialogResult = DialogResult.None;
                            }
                        }
                        else
                        {
                            if (dR == DialogResult.Cancel)
                            {
                                parentForm.DialogResult = DialogResult.None;
                            }
                        }
                    }
                }
                // Path and name joined with a backslash; for Path "A\B" and Name "cfg" the result
                // is "A\B\cfg".
                return Path + "\\" + Name;
            }

            /// <summary>
            /// Changes only the name shown in prompts and in the returned path; nothing is written
            /// to the store.
            /// </summary>
            public void SetNewName(string name)
            {
                Name = name;
            }
        }

        partial class UserList
        {
            /// <summary>
            /// Checks roles given to the user directly first, then roles given to groups. An empty
            /// or null roleIDs always gives false.
            /// </summary>
            public bool HasRole(Guid user, HashSet<Guid> roleIDs, HashSet<Guid> ug)
            {
                if (roleIDs == null || roleIDs.Count == 0)
                    return false;
                if (Roles != null && Roles.Count > 0 && Roles.Any(a => a.User.ID == user && roleIDs.Contains(a.RoleID)))
                    return true;
                if (RolesG == null || RolesG.Length == 0)
                    return false;
                // A group entry whose first GUID is empty applies to everyone. For example,
                // (Empty, R) matches when roleIDs holds R even if ug is empty. (G, R) matches only
                // when ug contains G.
                if (ug != null && ug.Count > 0)
                    return RolesG.Any(a => (a.Item1 == Guid.Empty || ug.Contains(a.Item1)) && roleIDs.Contains(a.Item2));
                else
                    return RolesG.Any(a => a.Item1 == Guid.Empty && roleIDs.Contains(a.Item2));
            }

            /// <summary>
            /// Returns true when the user, or a matching group entry, has an entry whose role ID is
            /// empty. Groups are matched the same way as in HasRole.
            /// </summary>
            public bool Break(Guid user, HashSet<Guid> ug)
            {
                if (Roles != null && Roles.Count > 0 && Roles.Any(a => a.RoleID == Guid.Empty && a.User.ID == user))
                    return true;
                if (RolesG == null || RolesG.Length == 0)
                    return false;
                if (ug != null && ug.Count > 0)
                    return RolesG.Any(a => (a.Item1 == Guid.Empty || ug.Contains(a.Item1)) && a.Item2 == Guid.Empty);
                else
                    return RolesG.Any(a => a.Item1 == Guid.Empty && a.Item2 == Guid.Empty);
            }
        }
        #endregion
    }
}
