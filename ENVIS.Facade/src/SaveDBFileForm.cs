/*
 * Lets the user pick a backup file or a folder on the SQL Server machine's file system, browsing
 * it entirely through extended stored procedures run on the caller's connection and transaction.
 * Drive letters form the root nodes, and each folder carries one empty placeholder child until it
 * is expanded. At that point LoadDir queries its real contents, and collapsing drops them again.
 * Focusing a node fills the path and name boxes, and OK joins the two into File and checks the
 * result on the server. The open and selectDir flags switch between save (forces .bak), open (file
 * must exist) and directory selection.
 */
#region Using

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

using ENVIS.Model;
using QUADETOR.GUILib;

using Microsoft.Data.SqlClient;

using System;
using System.Linq;

using Resources;

#endregion Using

namespace ENVIS.Facade
{
    public partial class SaveDBFileForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Shared logger; the handlers log caught exceptions here instead of showing them.
        /// </summary>
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SaveDBFileForm));

        /// <summary>
        /// Every command in this form runs on this connection and transaction; the form opens the
        /// connection if needed but never closes it.
        /// </summary>
        private SqlConnection con;
        private SqlTransaction tr;
        /// <summary>
        /// Result of the dialog, built in btnOK_Click as selected path + "\" + name; the caller
        /// reads it after OK.
        /// </summary>
        public string File;
        bool selectDir, open;

        #region Translate
        /// <summary>
        /// Replaces the designer's fixed captions with localized ones; the directory-mode
        /// constructor later overwrites three of them.
        /// </summary>
        private void Translate()
        {
            Text = GlobalTR.LocateDatabaseFiles;
            lblSelectFile.Text = GlobalTR.SelectFile + ":";
            lblSelPath.Text = GlobalTR.SelectedPath + ":";
            lblFile.Text = GlobalTR.FileName + ":";
            btnCancel.Text = GlobalTR.Cancel;
            btnOK.Text = GlobalTR.OK;
        }
        #endregion Translate

        #region public SaveDBFileForm()
        public SaveDBFileForm()
        {
            InitializeComponent();
            Translate();
            GuiHelper.AddMinimizeParent(this);
            IconOptions.SvgImage = GuiHelper.SvgFromBytes(ResGraphics.Icons.database_search);

            // Order matters: index 0 is the folder icon and index 1 the file icon, matching the
            // ImageIndex values that Init and LoadDir give to drives, folders (0) and files (1).
            svgImageCollection1.Add(GuiHelper.SvgFromBytes(ResGraphics.Icons.folder_outline));
            svgImageCollection1.Add(GuiHelper.SvgFromBytes(ResGraphics.Icons.file_outline));
        }
        #endregion public SaveDBFileForm()

        #region public SaveDBFileForm(DevExpress.Xpo.Session s, string selPath = null, bool selectDir=false, bool open = false)

        /// <summary>
        /// Uses the session's connection as a SqlConnection, plus the transaction that
        /// UniDataStoreDB.GetTransaction returns for the session, so queries see the same
        /// transaction.
        /// </summary>
        public SaveDBFileForm(DevExpress.Xpo.Session s, string selPath = null, bool selectDir = false, bool open = false)
            : this(s.Connection as SqlConnection, UniDataStoreDB.GetTransaction(s), selPath, selectDir, open)
        { }

        #endregion public SaveDBFileForm(DevExpress.Xpo.Session s, string selPath = null, bool selectDir=false, bool open = false)

        #region public SaveDBFileForm(SqlConnection con, SqlTransaction tr, string selPath = null, bool selectDir=false, bool open = false)
        public SaveDBFileForm(SqlConnection con, SqlTransaction tr, string selPath = null, bool selectDir = false, bool open = false)
            : this()
        {
            this.con = con;
            if (con.State == System.Data.ConnectionState.Closed)
                con.Open();
            this.tr = tr;
            this.selectDir = selectDir;
            this.open = open;

            if (selectDir)
            {
                Text = GlobalTR.LocateDatabaseDirectories;
                lblSelectFile.Text = GlobalTR.SelectDirectory + ":";
                lblFile.Text = GlobalTR.NewDirectory + ":";
            }
            // With no starting path in file mode, it reads the server's default backup folder from
            // the registry through xp_instance_regread. Column 1 of its row is the value data;
            // with no row, selPath stays null and nothing is preselected.
            if (!selectDir && selPath == null)
            {
                // Select the backupdirectory 
                using (SqlCommand dcmd = new SqlCommand(@"EXECUTE xp_instance_regread N'HKEY_LOCAL_MACHINE', N'SOFTWARE\Microsoft\MSSQLServer\MSSQLServer', N'BackupDirectory'", con, tr))
                using (SqlDataReader dr = dcmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        selPath = dr.GetString(1);
                    }
                }
            }
            // Init needs con and tr set first, because it queries the server immediately.
            Init(selPath);
        }
        #endregion public SaveDBFileForm(SqlConnection con, SqlTransaction tr, string selPath = null, bool selectDir=false, bool open = false)

        #region private void Init(string selPath)
        private void Init(string selPath)
        {
            // Select the driveletters
            using (SqlCommand cmd = new SqlCommand("EXECUTE master.dbo.xp_fixeddrives", con, tr))
            using (SqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    // xp_fixeddrives returns bare letters, so ":" is appended; GetPath then joins
                    // "C:" and "Backup" into "C:\Backup".
                    TreeListNode rootNode = treeFiles.Nodes.Add(new object[] { dr.GetString(0) + ":" });
                    rootNode.ImageIndex = 0;
                    // A null placeholder child makes the expand button appear without listing the
                    // drive yet.
                    rootNode.Nodes.Add(new object[] { null });
                }
            }
            try
            {
                if (selPath != null)
                {
                    TreeListNodes nodes = treeFiles.Nodes;
                    TreeListNode sel = null, node = null;
                    // It walks the path level by level. "C:\Backup\Old" splits into "C:", "Backup"
                    // and "Old". Each part is matched by exact, case-sensitive text among the
                    // current level's nodes, and expanding a match fires BeforeExpand, which loads
                    // the next level. The walk stops at the first part not found, leaving sel at
                    // the deepest match and node null.
                    string[] paths = selPath.Split('\\');
                    foreach (string path in paths)
                    {
                        node = nodes.FirstOrDefault(a => a.GetValue(colFile) as string == path);
                        if (node == null)
                            break;
                        sel = node;
                        node.Expand();
                        nodes = node.Nodes;
                    }
                    // Setting FocusedNode raises FocusedNodeChanged, which fills the path box (and
                    // the name box for a file node).
                    if (sel != null)
                        treeFiles.FocusedNode = selectDir && node != null && sel.ParentNode != null ? sel.ParentNode : sel;
                    // In directory mode the last part of the path is also shown as the name in the
                    // file box, and a fully found path focuses its parent folder. Because OK joins
                    // the path and this name, the folder passed in can be accepted again as it is.
                    if (selectDir)
                        teFile.Text = paths[paths.Length - 1];
                }
            }
            catch (Exception ex)
            {
                // A failed preselection is only logged; the drive list already loaded stays
                // usable.
                log.Error(ex);
            }
        }
        #endregion private void Init(string selPath)

        #region private void btnOK_Click(object sender, EventArgs e)
        private void btnOK_Click(object sender, EventArgs e)
        {
            string selFile = teFile.Text;

            // Save mode appends the extension unless it is already there in any case: "db" becomes
            // "db.bak", "DB.BAK" is kept.
            if (!open && !selectDir && !selFile.ToLower().EndsWith(".bak"))
                selFile += ".bak";

            File = teSelPath.Text + "\\" + selFile;

            try
            {
                // xp_fileexist returns one row whose first byte says whether a file exists and
                // whose second says whether the path is a directory.
                using (SqlCommand cmd = new SqlCommand("EXECUTE master.dbo.xp_fileexist @file", con, tr))
                {
                    cmd.Parameters.AddWithValue("@file", File);
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            byte fileCount = dr.GetByte(0);
                            // An existing directory under that name is rejected in every mode.
                            // Setting DialogResult to None cancels the OK that the button's
                            // DialogResult would apply, so the form stays open.
                            if (dr.GetByte(1) == 1)
                            {
                                AdvancedMessageBox.Show(this, string.Format(GlobalTR.Directory0AlreadyExists, selFile), GlobalTR.Warning, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                DialogResult = System.Windows.Forms.DialogResult.None;
                            }
                            else
                                if (fileCount == 1)
                                {
                                    // An existing file is fine when opening; in directory mode it
                                    // blocks the name, and in save mode the user must confirm
                                    // overwriting.
                                    if (!open)
                                    {
                                        if (selectDir)
                                        {
                                            AdvancedMessageBox.Show(this, string.Format(GlobalTR.File0AlreadyExists, selFile), GlobalTR.Warning, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                            DialogResult = System.Windows.Forms.DialogResult.None;
                                        }
                                        else if (AdvancedMessageBox.Show(this, string.Format(GlobalTR.File0AlreadyExistsOverwrite, selFile), GlobalTR.Question, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Cancel)
                                            DialogResult = System.Windows.Forms.DialogResult.None;
                                    }
                                }
                                else
                                {
                                    // A missing file blocks only open mode; save and directory
                                    // modes accept a new name.
                                    if (open)
                                    {
                                        AdvancedMessageBox.Show(this, string.Format(GlobalTR.File0DoesNotExist, selFile), GlobalTR.Warning, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                                        DialogResult = System.Windows.Forms.DialogResult.None;
                                    }
                                }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On a query error the exception is only logged, DialogResult keeps the button's
                // OK, and the form closes with File already set.
                log.Error(ex);
            }
        }
        #endregion private void btnOK_Click(object sender, EventArgs e)

        #region private void teFile_EditValueChanged(object sender, EventArgs e)
        private void teFile_EditValueChanged(object sender, EventArgs e)
        {
            // OK stays disabled until the name box holds non-blank text; the designer starts it
            // disabled.
            btnOK.Enabled = !string.IsNullOrWhiteSpace(teFile.Text);
        }
        #endregion private void teFile_EditValueChanged(object sender, EventArgs e)

        #region private string GetPath(TreeListNode node)
        /// <summary>
        /// It builds the path from the node up through its ancestors: a node "Old" under "Backup"
        /// under "C:" gives "C:\Backup\Old".
        /// </summary>
        private string GetPath(TreeListNode node)
        {
            string path = node.GetValue(colFile) as string;
            for (TreeListNode n = node.ParentNode; n != null; n = n.ParentNode)
            {
                path = n.GetValue(colFile) as string + "\\" + path;
            }
            return path;
        }
        #endregion private string GetPath(TreeListNode node)

        #region private void treeFiles_BeforeExpand(object sender, BeforeExpandEventArgs e)
        private void treeFiles_BeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            // Every expand reloads the folder from the server, replacing the placeholder or stale
            // children.
            LoadDir(e.Node);
        }
        #endregion private void treeFiles_BeforeExpand(object sender, BeforeExpandEventArgs e)

        #region private void treeFiles_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
        private void treeFiles_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            // Collapsing discards the loaded children and restores a single placeholder, so the
            // expand button remains and the next expand reads fresh contents.
            e.Node.Nodes.Clear();
            e.Node.Nodes.Add(new object[] { null });
        }
        #endregion private void treeFiles_BeforeCollapse(object sender, BeforeCollapseEventArgs e)

        #region private void treeFiles_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        private void treeFiles_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            TreeListNode node = e.Node;
            if (node != null)
            {
                // Folders, and every node in directory mode, only set the path. A file node sets
                // its parent folder as the path and its own text as the name.
                if (selectDir || node.ImageIndex == 0)
                {
                    teSelPath.Text = GetPath(node);
                    return;
                }
                teSelPath.Text = GetPath(node.ParentNode);
                teFile.Text = node.GetValue(colFile) as string;
            }
        }
        #endregion private void treeFiles_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)

        #region private void treeFiles_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        private void treeFiles_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // The built-in invert-sorting item is found by its TreeListStringId tag and removed.
            DevExpress.Utils.Menu.DXMenuItem item = e.Menu.Items.FirstOrDefault(a => a.Tag is TreeListStringId sid && sid == TreeListStringId.MenuColumnInvertSorting);
            if (item != null)
                e.Menu.Items.Remove(item);

            if (e.MenuType == TreeListMenuType.Node)
            {
                TreeListNode node = e.HitInfo.Node;
                if (node != null)
                {
                    // The clicked node is focused first because the create-directory handler reads
                    // treeFiles.FocusedNode rather than the hit node.
                    treeFiles.FocusedNode = node;
                    e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem(GlobalTR.CreateNewDirectory, createDirToolStripMenuItem_Click));
                }
            }
        }
        #endregion private void treeFiles_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)

        #region private void createDirToolStripMenuItem_Click(object sender, EventArgs e)
        private void createDirToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // It prompts for a name of at most 128 characters in which "/" and "|" cannot be
                // typed; any server error from CreateDir is logged.
                using (AdvancedMessageBox frm = new AdvancedMessageBox(GlobalTR.CreateNewDirectory, GlobalTR.EnterNameOfNewDirectory, System.Windows.Forms.MessageBoxIcon.Question, null, false, System.Windows.Forms.MessageBoxButtons.OKCancel) { MaxEditLength = 128, IgnoredChars = "/|" })
                {
                    if (frm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        CreateDir(treeFiles.FocusedNode, frm.EditText);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        #endregion private void createDirToolStripMenuItem_Click(object sender, EventArgs e)

        #region private void LoadDir(TreeListNode pnode)
        private void LoadDir(TreeListNode pnode)
        {
            try
            {
                // Clearing first removes the placeholder or previously loaded children before the
                // fresh listing is added.
                pnode.Nodes.Clear();
                TreeListNode fileNode;
                string path = GetPath(pnode);
                // xp_dirtree with depth 1 and files included lists only direct children. Its rows
                // go into a table variable so they can be filtered: folders always, and outside
                // directory mode also names ending in .bak.
                string sql = @"Declare @t Table (dir nvarchar(max),depth int, isFile int);Insert @t EXECUTE master.dbo.xp_dirtree @path, 1, 1;SELECT dir, isFile FROM @t WHERE isFile = 0";
                if (!selectDir)
                    sql += @" or dir LIKE '%.bak'";
                using (SqlCommand cmd = new SqlCommand(sql, con, tr))
                {
                    cmd.Parameters.AddWithValue("@path", path);
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            fileNode = pnode.Nodes.Add(new object[] { dr.GetString(0) });
                            // The isFile column (0 folder, 1 file) doubles as the image index, and
                            // only folders get a placeholder so they can be expanded.
                            int index = dr.GetInt32(1);
                            fileNode.ImageIndex = index;
                            fileNode.SelectImageIndex = index;
                            if (index == 0)
                                fileNode.Nodes.Add(new object[] { null });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        #endregion private void LoadDir(TreeListNode pnode)

        #region private void CreateDir(TreeListNode node, string newDir)
        private void CreateDir(TreeListNode node, string newDir)
        {
            // When a file node is focused, the new folder goes into the folder that holds it.
            if (node.ImageIndex > 0)
                node = node.ParentNode;

            string path = GetPath(node);
            using (SqlCommand cmd = new SqlCommand("EXECUTE master.dbo.xp_create_subdir @dir", con, tr))
            {
                cmd.Parameters.AddWithValue("@dir", path + "\\" + newDir);
                cmd.ExecuteNonQuery();
            }
            // Only an expanded folder is reloaded; a collapsed one will list the new folder on its
            // next expand.
            if (node.Expanded)
                LoadDir(node);
        }
        #endregion private void CreateDir(TreeListNode node, string newDir)
    }
}
