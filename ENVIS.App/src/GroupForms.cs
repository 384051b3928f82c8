/*
 * Builds the modal dialogs used around the folder tree of settings, records and users: a generic
 * step dialog, device connection, a read-only folder diagram, role, user-role and user editors,
 * and a chooser of where a new setting goes. The setting editors all derive from
 * SettingConfigForm. It keeps the edited object in config and, on Save, passes the bytes from the
 * overridable GetData and the linked ids from GetInternalCfgs to the SaveChangesN delegate given
 * by SetGDesign. Subclasses either show their object in the shared PropertyGrid through SetConfig,
 * or remove the grid, put their own control in its place and set config themselves so Save does
 * not stop early. Without SetGDesign, Save returns without storing or closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.Communication;
using QUADETOR.GUILib;
using QUADETOR.Remoting.Structures;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Resources;
using static ENVIS.Model.UniDataStore;

namespace ENVIS.App
{
	/// <summary>A step dialog hosting a panel (records or quantities to choose) with a caption and OK / Cancel.</summary>
	public class FormNext : XtraForm
	{
		/// <summary>
		/// Fills the client area; Set docks the hosted panel inside it and SetGCText changes its
		/// caption.
		/// </summary>
		GroupControl gc;
		/// <summary>
		/// Kept as a field so Set can relabel it and SetOKBtnEnabled can gray it out.
		/// </summary>
		SimpleButton bOK;

		public FormNext()
		{
			Size = new Size(500, 600);
			StartPosition = FormStartPosition.CenterParent;
			gc = new GroupControl() { Dock = DockStyle.Fill };
			// With right-to-left flow the first control added sits rightmost, so Cancel ends up on
			// the right and OK to its left.
			var pButtons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			var bCancel = new SimpleButton() { Text = GlobalTR.Cancel, DialogResult = DialogResult.Cancel };
			bOK = new SimpleButton() { Text = GlobalTR.OK, DialogResult = DialogResult.OK };
			pButtons.Controls.Add(bCancel);
			pButtons.Controls.Add(bOK);
			// The fill control is added before the bottom bar: WinForms docks from the end of the
			// collection, so the buttons take their strip first and gc fills what is left.
			Controls.Add(gc);
			Controls.Add(pButtons);
			// Enter and Esc map to these buttons, and their DialogResult values close the modal
			// dialog.
			AcceptButton = bOK;
			CancelButton = bCancel;
		}

		/// <summary>Hosts the panel (it is moved into this form), with the form's caption and the OK button's text.</summary>
		public void Set(Control content, string caption, string okText)
		{
			// Caption and OK text are replaced on each call, but each call adds one more panel to
			// gc.
			Text = caption;
			bOK.Text = okText;
			content.Dock = DockStyle.Fill;
			gc.Controls.Add(content);
		}

		public void SetGCText(string text)
		{
			gc.Text = text;
		}

		public void SetOKBtnEnabled(bool enabled)
		{
			bOK.Enabled = enabled;
		}
	}

	/// <summary>
	/// Connect Device: the device address (connection panel); OK stores it (URL) and, with
	/// Connect, starts the acquisition program connected to it.
	/// </summary>
	public class ConnectForm : XtraForm
	{
		/// <summary>
		/// When false, OK only yields URL and no acquisition program is started; callers set it
		/// before ShowDialog.
		/// </summary>
		public bool Connect = true;
		/// <summary>
		/// Filled from the panel in its Connect handler; stays null if the dialog closes any other
		/// way.
		/// </summary>
		public DeviceUrl URL;
		ConnectionPanel panel;
		string param;

		/// <summary>
		/// Chains with a null address, so the panel keeps its own initial settings.
		/// </summary>
		public ConnectForm(string param, Session session) : this(null, param, session) { }

		public ConnectForm(string deviceUrl, string param, Session session)
		{
			this.param = param;
			Text = GlobalTR.ConnectDevice;
			Size = new Size(460, 360);
			StartPosition = FormStartPosition.CenterParent;
			panel = new ConnectionPanel() { Dock = DockStyle.Fill };
			// Only a nonempty address string is parsed; null or empty leaves the panel untouched.
			if (!string.IsNullOrEmpty(deviceUrl))
				panel.SetGuiByDeviceUrl(new DeviceUrl(deviceUrl));
			panel.Connect += (s, e) =>
			{
				URL = panel.CreateDeviceUrl(true);
				// The program gets the caller's parameters followed by -DEVURL: and the URL string
				// in double quotes, which keeps a URL with spaces as one argument.
				if (Connect && URL != null)
					MainForm.runDaq(param + " -DEVURL:\"" + URL.UrlString + "\"");
				// The dialog closes with OK even when no URL was produced.
				DialogResult = DialogResult.OK;
			};
			Controls.Add(panel);
		}
	}

	/// <summary>Schematic view of the folders (Users and Folders) with their records.</summary>
	public class GroupDiagramForm : XtraForm
	{
		public GroupDiagramForm(UniDataStore ds)
		{
			Text = GlobalTR.Diagram;
			Size = new Size(600, 600);
			var tv = new TreeView() { Dock = DockStyle.Fill };
			Controls.Add(tv);
			// A null store leaves the tree empty instead of failing.
			if (ds == null) return;
			// Reads through the XPO default session rather than a session passed in.
			var s = Session.DefaultSession;
			// Loads the folder hierarchy from the current user's root as nested GroupInfo nodes.
			var root = ds.GetAllGroupInfos(ds.GetRoot(ds.UserID, s), s, out List<User> users);
			if (root != null)
				tv.Nodes.Add(CreateNode(root));
			tv.ExpandAll();
		}

		/// <summary>
		/// Builds the node depth-first; a folder with a record is labelled name plus record in
		/// brackets, e.g. Hall with record R1 gives "Hall [R1]", and null Subgroups means a leaf.
		/// </summary>
		static TreeNode CreateNode(GroupInfo g)
		{
			var n = new TreeNode(g.Record != null ? g.Name + " [" + g.Record + "]" : g.Name);
			if (g.Subgroups != null)
				foreach (var sg in g.Subgroups)
					n.Nodes.Add(CreateNode(sg));
			return n;
		}
	}

	/// <summary>Roles and their names / descriptions; OK stores the changed roles.</summary>
	public class RolesForm : XtraForm
	{
		public RolesForm(UniDataStore ds, Session session)
		{
			Text = GlobalTR.EditRole;
			Size = new Size(760, 400);
			StartPosition = FormStartPosition.CenterParent;
			// Works on clones, so grid and checklist edits touch only copies; the store sees them
			// only through ChangeRoles on OK, and closing otherwise discards them.
			var roles = ds.GetRoles(null, session).Select(r => r.Clone()).ToList();
			var grid = new DataGridView() { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
			grid.Columns.Add("Name", GlobalTR.Name);
			grid.Columns.Add("Description", GlobalTR.Description);
			// Row i is filled from roles[i]; both handlers below find the role by row index.
			foreach (var r in roles)
				grid.Rows.Add(r.Name, r.Description);
			// The permissions of the role in the current row (checked: the role has it).
			var perms = new CheckedListBox() { Dock = DockStyle.Right, Width = 240, CheckOnClick = true };
			// Item i stands for Permission.All[i]; the handlers index both lists with the same
			// number.
			foreach (var p in Permission.All)
				perms.Items.Add(p.Name + " - " + p.Description);
			// The role whose permissions the checklist currently edits.
			Role cur = null;
			grid.CurrentCellChanged += (s, e) =>
			{
				// SetItemChecked raises ItemCheck; clearing cur first makes that handler ignore
				// these programmatic changes, which would otherwise write the new row's
				// permissions into the previous role.
				cur = null;
				var r = grid.CurrentRow == null ? null : roles[grid.CurrentRow.Index];
				for (int i = 0; i < Permission.All.Length; i++)
					perms.SetItemChecked(i, r != null && r.Permissions.Any(p => p.Id == Permission.All[i].Id));
				cur = r;
			};
			perms.ItemCheck += (s, e) =>
			{
				if (cur == null) return;
				// ItemCheck fires before the state changes, so e.NewValue gives the new state;
				// removing every entry with that Id first keeps at most one copy, so checking
				// twice cannot duplicate it.
				cur.Permissions.RemoveAll(p => p.Id == Permission.All[e.Index].Id);
				if (e.NewValue == CheckState.Checked) cur.Permissions.Add(Permission.All[e.Index]);
			};
			var bOK = new SimpleButton() { Text = GlobalTR.OK, Dock = DockStyle.Bottom };
			bOK.Click += (s, e) =>
			{
				for (int i = 0; i < roles.Count; i++)
				{
					// Names and descriptions are read from the cells only here; a cell without a
					// string value gives null.
					roles[i].Name = grid.Rows[i].Cells[0].Value as string;
					roles[i].Description = grid.Rows[i].Cells[1].Value as string;
				}
				// All roles are sent, changed or not.
				ds.ChangeRoles(roles, session);
				DialogResult = DialogResult.OK;
			};
			Controls.Add(grid);
			Controls.Add(perms);
			Controls.Add(bOK);
		}
	}

	/// <summary>Roles of users and user groups in a folder; OK stores the added and removed assignments.</summary>
	public class UserRoleForm : XtraForm
	{
		/// <summary>
		/// current lists the folder's user assignments and currentG its user-group assignments as
		/// (group, role) pairs; both may be null, users may not.
		/// </summary>
		public UserRoleForm(string name, Guid groupId, List<User> users, List<UserGroup> userGroups, Role[] roles, List<RoleUser> current, (Guid userG, Guid roleId)[] currentG, UniDataStore ds, Session session)
		{
			Text = name;
			Size = new Size(520, 480);
			StartPosition = FormStartPosition.CenterParent;
			var list = new CheckedListBox() { Dock = DockStyle.Fill, CheckOnClick = true };
			// Runs parallel to list.Items, so index i names the same entry in both; the flag tells
			// which store call handles it.
			var items = new List<(bool group, Guid who, Guid role)>();
			foreach (var u in users)
				foreach (var r in roles)
				{
					items.Add((false, u.ID, r.Id));
					// One entry per user and role, e.g. 2 users and 3 roles give 6 items, checked
					// when current has an assignment with that user ID and role ID; assignments
					// without a User never match.
					list.Items.Add(u.Login + " - " + r.Name, current != null && current.Any(a => a.User != null && a.User.ID == u.ID && a.RoleID == r.Id));
				}
			if (userGroups != null)
				foreach (var g in userGroups)
					foreach (var r in roles)
					{
						items.Add((true, g.Id, r.Id));
						list.Items.Add(g.Name + " - " + r.Name, currentG != null && currentG.Any(a => a.userG == g.Id && a.roleId == r.Id));
					}
			var bOK = new SimpleButton() { Text = GlobalTR.OK, Dock = DockStyle.Bottom };
			bOK.Click += (s, e) =>
			{
				var addU = new List<(Guid, Guid)>(); var remU = new List<(Guid, Guid)>();
				var addG = new List<(Guid, Guid)>(); var remG = new List<(Guid, Guid)>();
				for (int i = 0; i < items.Count; i++)
				{
					var it = items[i];
					// was is recomputed from the same lists that set the initial checks, so only
					// toggled items produce changes.
					bool was = it.group ? currentG != null && currentG.Any(a => a.userG == it.who && a.roleId == it.role)
						: current != null && current.Any(a => a.User != null && a.User.ID == it.who && a.RoleID == it.role);
					bool now = list.GetItemChecked(i);
					if (was == now) continue;
					(it.group ? (now ? addG : remG) : (now ? addU : remU)).Add((it.who, it.role));
				}
				// User changes are always sent, even when empty; the group call is made only when
				// a group pair changed.
				ds.ChangeUserRoleForGroup(groupId, remU, addU, session);
				if (addG.Count > 0 || remG.Count > 0)
					ds.ChangeUserGroupRoleForGroup(groupId, remG, addG, session);
				DialogResult = DialogResult.OK;
			};
			Controls.Add(list);
			Controls.Add(bOK);
		}
	}

	/// <summary>Users management: the users (login, name, e-mail) and adding a user.</summary>
	public class UsersForm : XtraForm
	{
		DataGridView grid;
		UniDataStore ds;
		Session session;

		public UsersForm(List<UserInfo> users, Role[] roles, Dictionary<Guid, UserGroup> groups, Guid userID, UniDataStore ds, Session session)
		{
			this.ds = ds;
			this.session = session;
			Text = GlobalTR.Users;
			Size = new Size(520, 420);
			StartPosition = FormStartPosition.CenterParent;
			// The grid only displays; users are added through the button, not by editing rows.
			grid = new DataGridView() { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
			grid.Columns.Add("Login", GlobalTR.Name);
			grid.Columns.Add("EMail", "E-mail");
			if (users != null)
				foreach (var u in users)
					grid.Rows.Add(u.Login, u.email);
			var bAdd = new SimpleButton() { Text = GlobalTR.Add, Dock = DockStyle.Bottom };
			bAdd.Click += (s, e) =>
			{
				using (var f = new UserCreateForm(false))
					if (f.ShowDialog(this) == DialogResult.OK)
					{
						// AddUser reports an existing login through exists; only a new login gets
						// a row, with an empty e-mail, so a duplicate adds nothing.
						ds.AddUser(f.UserId, f.Password, session, out bool exists);
						if (!exists)
							grid.Rows.Add(f.UserId, "");
					}
			};
			Controls.Add(grid);
			Controls.Add(bAdd);
		}

		/// <summary>The folder tree the users' home folders are chosen from (the node is the one the menu was opened on).</summary>
		public void SetFromTree(TreeList tree, TreeListColumn colName, TreeListColumn colGUID, TreeListColumn colType, TreeListNode node)
		{
			// Only the caption uses the tree: with a node given it becomes the users title, a dash
			// and the node's name value.
			if (node != null)
				Text = GlobalTR.Users + " - " + node.GetValue(colName);
		}
	}

	/// <summary>Where a new setting is stored in the folder tree: its name and the folder (a new folder can be made).</summary>
	public class NewSettingInTreeForm : XtraForm
	{
		public string SettingName { get { return teName.Text; } }
		/// <summary>
		/// Preselected by SetFromTree, then replaced on OK with the folder chosen in the view.
		/// </summary>
		public TreeListNode GroupSrcNode;
		/// <summary>
		/// Guid.Empty when no node is set or its GUID column value is not a Guid.
		/// </summary>
		public Guid GroupID { get { return GroupSrcNode != null && GroupSrcNode.GetValue(colGUID) is Guid g ? g : Guid.Empty; } }
		/// <summary>
		/// Set on OK from the view's FullPath: the node texts joined by the tree's path separator,
		/// e.g. Root, Plant and Hall give "Root\Plant\Hall" with the default backslash.
		/// </summary>
		public string GroupPath;

		TextEdit teName;
		TreeView tv;
		TreeList srcTree;
		TreeListColumn colName, colGUID, colType;
		/// <summary>
		/// Called with the typed name, the parent node and true; a null result means no folder was
		/// made.
		/// </summary>
		Func<string, TreeListNode, bool, TreeListNode> createFolder;

		public NewSettingInTreeForm(string name, Func<string, TreeListNode, bool, TreeListNode> createFolder)
		{
			this.createFolder = createFolder;
			Text = GlobalTR.NewSetting;
			Size = new Size(420, 480);
			StartPosition = FormStartPosition.CenterParent;
			teName = new TextEdit() { Dock = DockStyle.Top, Text = name };
			tv = new TreeView() { Dock = DockStyle.Fill, HideSelection = false };
			var pButtons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			var bCancel = new SimpleButton() { Text = GlobalTR.Cancel, DialogResult = DialogResult.Cancel };
			// No DialogResult here, so the click handler can keep the dialog open.
			var bOK = new SimpleButton() { Text = GlobalTR.OK };
			var bFolder = new SimpleButton() { Text = GlobalTR.Add + "..." };
			bOK.Click += (s, e) =>
			{
				GroupSrcNode = tv.SelectedNode?.Tag as TreeListNode;
				// Stays open while no folder is selected or the name is empty.
				if (GroupSrcNode == null || string.IsNullOrEmpty(SettingName)) return;
				GroupPath = tv.SelectedNode.FullPath;
				DialogResult = DialogResult.OK;
			};
			bFolder.Click += (s, e) =>
			{
				var parent = tv.SelectedNode?.Tag as TreeListNode;
				// The new folder takes the text typed for the setting and goes under the selected
				// folder, or a null parent when none is selected.
				var node = createFolder(teName.Text, parent, true);
				// Rebuilds the view so the new folder appears; the rebuilt view selects
				// GroupSrcNode again, not the new folder.
				if (node != null) Fill();
			};
			pButtons.Controls.Add(bCancel);
			pButtons.Controls.Add(bOK);
			pButtons.Controls.Add(bFolder);
			Controls.Add(tv);
			Controls.Add(teName);
			Controls.Add(pButtons);
			CancelButton = bCancel;
		}

		/// <summary>The folders of the tree (settings are left out), with the node to preselect.</summary>
		public void SetFromTree(TreeList tree, TreeListColumn colName, TreeListColumn colGUID, TreeListColumn colType, TreeListNode selected)
		{
			// Must run before Fill, which walks srcTree and reads the column fields stored here.
			srcTree = tree;
			this.colName = colName;
			this.colGUID = colGUID;
			this.colType = colType;
			GroupSrcNode = selected;
			Fill();
		}

		void Fill()
		{
			tv.Nodes.Clear();
			foreach (TreeListNode n in srcTree.Nodes)
				AddNode(tv.Nodes, n);
			tv.ExpandAll();
		}

		void AddNode(TreeNodeCollection nodes, TreeListNode n)
		{
			// Nodes whose type value is a CfgTypeEnum are skipped together with their whole
			// subtree, so only folders are shown.
			if (n.GetValue(colType) is CfgTypeEnum) return;
			// Tag keeps the source node; OK and the add-folder button read it back.
			var tn = new TreeNode(n.GetValue(colName) as string) { Tag = n };
			nodes.Add(tn);
			// Reference comparison with the preselected node decides the initial selection.
			if (n == GroupSrcNode) tv.SelectedNode = tn;
			foreach (TreeListNode c in n.Nodes)
				AddNode(tn.Nodes, c);
		}
	}

	/// <summary>
	/// Base of the setting editors of the folder tree: the setting's values, stored through the
	/// tree (SaveChangesN) when saved.
	/// </summary>
	public class SettingConfigForm : XtraForm
	{
		/// <summary>
		/// Null until SetGDesign; Save does nothing while it is null.
		/// </summary>
		protected SaveChangesN saveChanges;
		protected PropertyGrid grid;
		protected Label lStatus;
		/// <summary>
		/// The edited object; subclasses that build their own bytes may store any non-null object
		/// here just so Save proceeds.
		/// </summary>
		protected object config;

		public SettingConfigForm()
		{
			Size = new Size(480, 520);
			StartPosition = FormStartPosition.CenterParent;
			grid = new PropertyGrid() { Dock = DockStyle.Fill, ToolbarVisible = false };
			lStatus = new Label() { Dock = DockStyle.Bottom, Height = 40 };
			var pButtons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			var bClose = new SimpleButton() { Text = GlobalTR.Close, DialogResult = DialogResult.Cancel };
			// No DialogResult: Save closes the dialog itself once it has stored.
			var bSave = new SimpleButton() { Text = GlobalTR.Save };
			bSave.Click += (s, e) => Save();
			pButtons.Controls.Add(bClose);
			pButtons.Controls.Add(bSave);
			Controls.Add(grid);
			Controls.Add(lStatus);
			Controls.Add(pButtons);
			CancelButton = bClose;
		}

		public void SetGDesign(SaveChangesN saveChanges, string path)
		{
			this.saveChanges = saveChanges;
			Text = path;
		}

		protected void SetConfig(object config)
		{
			this.config = config;
			// Wrapped so public fields show up beside properties; grid edits go straight into the
			// config object.
			grid.SelectedObject = new FieldsView(config);
		}

		/// <summary>The setting's stored form (XML unless the setting has its own).</summary>
		protected virtual byte[] GetData()
		{
			using (var ms = new MemoryStream())
			{
				// Default storage: XML of the object's public members, which needs a type
				// XmlSerializer accepts.
				new XmlSerializer(config.GetType()).Serialize(ms, config);
				return ms.ToArray();
			}
		}

		protected virtual Guid[] GetInternalCfgs()
		{
			// By default the setting links no other settings.
			return null;
		}

		void Save()
		{
			if (saveChanges == null || config == null) return;
			// Passes this form, the data, the linked ids and SaveOk; a nonempty returned text
			// becomes the caption, and the dialog then closes with OK either way.
			string txt = saveChanges(this, GetData(), GetInternalCfgs(), BtnTypeE.SaveOk, out Guid id);
			if (!string.IsNullOrEmpty(txt))
				Text = txt;
			DialogResult = DialogResult.OK;
		}

		/// <summary>Shows the public fields and properties of a setting object in the property grid.</summary>
		protected class FieldsView : CustomTypeDescriptor
		{
			readonly object target;

			public FieldsView(object target)
			{
				this.target = target;
			}

			public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
			{
				// Attribute filters are ignored; the grid always gets the full list.
				return GetProperties();
			}

			public override PropertyDescriptorCollection GetProperties()
			{
				var list = new List<PropertyDescriptor>();
				foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(target))
					list.Add(new TargetProperty(p, target));
				foreach (var f in target.GetType().GetFields())
					list.Add(new FieldProperty(f));
				return new PropertyDescriptorCollection(list.ToArray());
			}

			public override object GetPropertyOwner(PropertyDescriptor pd)
			{
				return target;
			}
		}

		/// <summary>
		/// Forwards everything to the wrapped descriptor; reset is off, and ShouldSerializeValue
		/// false keeps every value in normal, not bold, text.
		/// </summary>
		class TargetProperty : PropertyDescriptor
		{
			readonly PropertyDescriptor p;
			public TargetProperty(PropertyDescriptor p, object target) : base(p) { this.p = p; }
			public override Type ComponentType => p.ComponentType;
			public override bool IsReadOnly => p.IsReadOnly;
			public override Type PropertyType => p.PropertyType;
			public override bool CanResetValue(object component) => false;
			public override object GetValue(object component) => p.GetValue(component);
			public override void ResetValue(object component) { }
			public override void SetValue(object component, object value) => p.SetValue(component, value);
			public override bool ShouldSerializeValue(object component) => false;
		}

		/// <summary>
		/// Exposes a field as a grid row; readonly fields show as read-only through IsInitOnly.
		/// </summary>
		class FieldProperty : PropertyDescriptor
		{
			readonly System.Reflection.FieldInfo f;
			public FieldProperty(System.Reflection.FieldInfo f) : base(f.Name, null) { this.f = f; }
			public override Type ComponentType => f.DeclaringType;
			public override bool IsReadOnly => f.IsInitOnly;
			public override Type PropertyType => f.FieldType;
			public override bool CanResetValue(object component) => false;
			public override object GetValue(object component) => f.GetValue(component);
			public override void ResetValue(object component) { }
			public override void SetValue(object component, object value) => f.SetValue(component, value);
			public override bool ShouldSerializeValue(object component) => false;
		}
	}

	/// <summary>E-mail group: the addresses, one a line.</summary>
	public class EmailGroupForm : SettingConfigForm
	{
		TextBox text;

		public EmailGroupForm(byte[] data, string path, SaveChangesN saveChanges)
		{
			SetGDesign(saveChanges, path);
			// Stored bytes are decoded as UTF-8; null data starts with an empty text.
			text = new TextBox() { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical, Text = data == null ? "" : Encoding.UTF8.GetString(data) };
			Controls.Remove(grid);
			Controls.Add(text);
			// Moves the text box to the front of the z-order, so it docks last and fills the space
			// the bottom status and buttons leave.
			text.BringToFront();
			// Set only so Save's null check passes; GetData reads the text box directly.
			config = text;
		}

		protected override byte[] GetData()
		{
			// Stored as UTF-8 text exactly as typed, one address per line.
			return Encoding.UTF8.GetBytes(text.Text);
		}
	}

	/// <summary>SMTP setting (mail server of the online service).</summary>
	public class SMTPSettingForm : SettingConfigForm
	{
		public SMTPSettingForm()
		{
			// Starts from an empty MailStruct so the grid and Save have an object even if SetCfg
			// is never called; SetCfg with null keeps it.
			SetConfig(new MailStruct());
		}

		public void SetCfg(MailStruct cfg)
		{
			if (cfg != null) SetConfig(cfg);
		}
	}

	/// <summary>Online export: period, archives and quantity sets, with its export setting, SMTP setting and e-mail groups.</summary>
	public class ExportOnlineForm : SettingConfigForm
	{
		ComboBoxEdit cbExport, cbSMTP;
		CheckedListBox clEmails;

		public ExportOnlineForm()
		{
			// Added last, this panel docks first and sits at the very bottom, below the Save and
			// Close bar.
			var p = new Panel() { Dock = DockStyle.Bottom, Height = 140 };
			cbExport = new ComboBoxEdit() { Location = new Point(110, 4), Width = 330 };
			cbSMTP = new ComboBoxEdit() { Location = new Point(110, 30), Width = 330 };
			clEmails = new CheckedListBox() { Location = new Point(110, 56), Size = new Size(330, 80), CheckOnClick = true };
			p.Controls.Add(new Label() { Text = GlobalTR.Export + ":", Location = new Point(4, 6), Width = 100 });
			p.Controls.Add(new Label() { Text = "SMTP:", Location = new Point(4, 32), Width = 100 });
			p.Controls.Add(new Label() { Text = "E-mail:", Location = new Point(4, 58), Width = 100 });
			p.Controls.AddRange(new Control[] { cbExport, cbSMTP, clEmails });
			Controls.Add(p);
			SetConfig(new ExportOnlineConfig());
		}

		/// <summary>
		/// Items are GroupItem wrappers, shown by group name and matched later by group ID.
		/// </summary>
		public void SetAvailableExport(Group[] groups) { Fill(cbExport, groups); }
		public void SetAvailableSMTP(Group[] groups) { Fill(cbSMTP, groups); }

		public void SetAvailableEmails(Group[] groups)
		{
			clEmails.Items.Clear();
			if (groups != null)
				foreach (var g in groups) clEmails.Items.Add(new GroupItem(g));
		}

		static void Fill(ComboBoxEdit cb, Group[] groups)
		{
			cb.Properties.Items.Clear();
			if (groups != null)
				foreach (var g in groups) cb.Properties.Items.Add(new GroupItem(g));
		}

		/// <summary>
		/// Call after the SetAvailable methods: selection and checks only match items already in
		/// the lists.
		/// </summary>
		public void SetCfg(ExportOnlineConfig cfg, Group export, Group smtp, Group[] emails)
		{
			if (cfg != null) SetConfig(cfg);
			Select(cbExport, export);
			Select(cbSMTP, smtp);
			for (int i = 0; i < clEmails.Items.Count; i++)
				clEmails.SetItemChecked(i, emails != null && emails.Any(a => a != null && a.ID == (clEmails.Items[i] as GroupItem).Group.ID));
		}

		static void Select(ComboBoxEdit cb, Group g)
		{
			// A null group or one with no matching ID leaves the current selection unchanged.
			if (g == null) return;
			foreach (GroupItem it in cb.Properties.Items)
				if (it.Group.ID == g.ID) cb.SelectedItem = it;
		}

		/// <summary>
		/// Collects export, then SMTP, then checked e-mail IDs, e.g. export E, no SMTP, e-mails M1
		/// and M2 give [E, M1, M2]; missing choices are left out, so positions are not fixed.
		/// </summary>
		protected override Guid[] GetInternalCfgs()
		{
			var ids = new List<Guid>();
			if (cbExport.SelectedItem is GroupItem e) ids.Add(e.Group.ID);
			if (cbSMTP.SelectedItem is GroupItem s) ids.Add(s.Group.ID);
			foreach (GroupItem m in clEmails.CheckedItems) ids.Add(m.Group.ID);
			return ids.ToArray();
		}

		class GroupItem
		{
			public Group Group;
			public GroupItem(Group g) { Group = g; }
			public override string ToString() => Group.Name;
		}
	}

	/// <summary>Online download: the archives downloaded and when, with the last download results.</summary>
	public class DownloadOnlineForm : SettingConfigForm
	{
		public DownloadOnlineForm()
		{
			SetConfig(new DownloadOnlineConfig());
		}

		public void SetCfg(DownloadOnlineConfig cfg)
		{
			if (cfg != null) SetConfig(cfg);
		}

		public void SetStatus(Guid id, byte[] state)
		{
			// Null state leaves the status line as it is; otherwise the decoded devices are joined
			// with commas, or the line is cleared when there are none.
			if (state == null) return;
			var st = new DownloadStatus(state);
			lStatus.Text = st.Devices == null ? "" : string.Join(", ", st.Devices.Select(d => d.ToString()));
		}

		protected override byte[] GetData()
		{
			// Only the bytes member of ToBytes' result is stored.
			return (config as DownloadOnlineConfig).ToBytes().bytes;
		}
	}

	/// <summary>Online connections: the devices the online service connects to, with their state.</summary>
	public class ConnectionsForm : SettingConfigForm
	{
		public ConnectionsForm()
		{
			SetConfig(new ConnectionOnlineConfig());
		}

		public void SetCfg(ConnectionOnlineConfig cfg)
		{
			if (cfg != null) SetConfig(cfg);
		}

		public void SetStatus(ConnectionOnlineStatus status)
		{
			// A null status or null rows clears the line.
			lStatus.Text = status?.Rows == null ? "" : string.Join(", ", status.Rows.Select(r => r.ToString()));
		}

		protected override byte[] GetData()
		{
			return (config as ConnectionOnlineConfig).ToBytes();
		}
	}

	/// <summary>Report template (the reporter's template file): replaced from a file, stored under its name.</summary>
	public class ReportTemplateForm : SettingConfigForm
	{
		byte[] data;
		TextEdit teName;

		public ReportTemplateForm(byte[] data, string path, string setName, SaveChangesN saveChanges, Action<string> setNewName)
		{
			this.data = data;
			// The caption shows the folder path, a backslash and the template name.
			SetGDesign(saveChanges, path + "\\" + setName);
			Controls.Remove(grid);
			teName = new TextEdit() { Dock = DockStyle.Top, Text = setName };
			// Each edit of the name is reported through setNewName right away, not at save; a null
			// callback is skipped.
			teName.EditValueChanged += (s, e) => setNewName?.Invoke(teName.Text);
			var bLoad = new SimpleButton() { Text = GlobalTR.Open + "...", Dock = DockStyle.Top };
			bLoad.Click += (s, e) =>
			{
				using (var dlg = new OpenFileDialog())
					if (dlg.ShowDialog(this) == DialogResult.OK)
					{
						// Replaces the template bytes with the whole file; nothing is stored until
						// Save.
						this.data = File.ReadAllBytes(dlg.FileName);
						lStatus.Text = dlg.FileName;
					}
			};
			Controls.Add(bLoad);
			Controls.Add(teName);
			// Set only so Save's null check passes; GetData returns the template bytes.
			config = this;
		}

		protected override byte[] GetData()
		{
			// With no template loaded, an empty array is stored.
			return data ?? new byte[0];
		}
	}

	/// <summary>Time filter setting: the interval (interval panel) stored as a filter.</summary>
	public class TimeFilterForm : SettingConfigForm
	{
		IntervalPanel interval;
		/// <summary>
		/// The interval as currently set in the panel.
		/// </summary>
		public IntervalSetting Config { get { return interval.setting; } }

		public TimeFilterForm(IntervalSetting filter, string setName, List<SmpMeasNameDB> records, List<SmpArchiveTypes> archives, IDisposable session, UniDataStore store,
			Func<SmpMeasNameDB, ArchDescriptionDB, DateRange, int, object, bool, bool, bool, XPBaseCollection> getRows, Func<IInstrumentList, ArchDescriptionDB, int> getRowsCount)
		{
			Text = setName;
			Controls.Remove(grid);
			interval = new IntervalPanel() { Dock = DockStyle.Fill };
			// An existing filter preloads its range from DateFromR and DateToR; null keeps the
			// panel's initial range.
			if (filter != null)
				interval.SetInterval(new DateRange(filter.DateFromR, filter.DateToR));
			Controls.Add(interval);
			interval.BringToFront();
			// Closes with OK through its DialogResult; callers read Config afterwards, while Save
			// still needs SetGDesign.
			var bOK = new SimpleButton() { Text = GlobalTR.OK, Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
			Controls.Add(bOK);
			config = this;
		}

		protected override byte[] GetData()
		{
			// Stored as the UTF-8 bytes of the setting's string form.
			return Encoding.UTF8.GetBytes(Config.SaveToString());
		}
	}

	/// <summary>Quantity set: the quantities (archive, quantity, unit, group) stored as a set.</summary>
	public class QuantitySetForm : SettingConfigForm
	{
		/// <summary>A stored quantity set.</summary>
		public class QuantitySet
		{
			/// <summary>
			/// Built once and shared for reading and writing sets, since creating an XmlSerializer
			/// is costly.
			/// </summary>
			public static readonly XmlSerializer Serializer = new XmlSerializer(typeof(QuantitySet));
			public List<Quantity> Quantities = new List<Quantity>();
		}

		public class Quantity
		{
			public byte Archive;
			public string PropName;
			public string Unit;
			public string Group;
			public string SubGroup;
			public string Name;

			/// <summary>The key of the quantity in a set (archive and quantity).</summary>
			public string GetKey()
			{
				// Archive number and property joined by a slash, e.g. archive 3 and PropName U1
				// give "3/U1".
				return Archive + "/" + PropName;
			}

			/// <summary>
			/// Shown by Name, or by PropName when it has no name.
			/// </summary>
			public override string ToString() => Name ?? PropName;
		}

		ListBox list;
		QuantitySet set;

		public QuantitySetForm(byte[] data, string path, SaveChangesN saveChanges, SmpMeasNameDB record, string sourceText)
		{
			SetGDesign(saveChanges, path);
			set = null;
			// Null data, or XML that is not a QuantitySet, ends in an empty set; malformed XML
			// makes Deserialize throw.
			if (data != null)
				using (var ms = new MemoryStream(data))
					set = QuantitySet.Serializer.Deserialize(ms) as QuantitySet;
			set = set ?? new QuantitySet();
			Controls.Remove(grid);
			list = new ListBox() { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended };
			foreach (var q in set.Quantities) list.Items.Add(q);
			var bRemove = new SimpleButton() { Text = GlobalTR.Remove, Dock = DockStyle.Top };
			bRemove.Click += (s, e) =>
			{
				// The selection is copied first because removing list items changes SelectedItems
				// during the loop; the same objects sit in the list and the set, so removal by
				// reference hits both.
				foreach (Quantity q in list.SelectedItems.Cast<Quantity>().ToList())
				{
					set.Quantities.Remove(q);
					list.Items.Remove(q);
				}
			};
			Controls.Add(list);
			Controls.Add(bRemove);
			list.BringToFront();
			config = set;
		}

		protected override byte[] GetData()
		{
			using (var ms = new MemoryStream())
			{
				// Written with the same serializer that read it, so stored sets round-trip.
				QuantitySet.Serializer.Serialize(ms, set);
				return ms.ToArray();
			}
		}
	}

	/// <summary>Report window page of the external reporter (its templates are chosen in the report setting).</summary>
	public class EReporterPanel : QUADETOR.GUILib.TT.Reports.ReportPage
	{
		public EReporterPanel()
		{
			// Gives the control a fixed Name; everything else comes from the base report page.
			Name = "ENVIS Reporter";
		}
	}
}
