// Stand-in for the DevExpress namespace DevExpress.XtraTreeList.Nodes (not served by any registry): members as the project calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node of a tree list: its cell values by column, its child nodes, and the TreeNode that shows it.</summary>
    public class TreeListNode : IEnumerable<TreeListNode>
    {
        readonly Dictionary<int, object> values = new Dictionary<int, object>();
        bool expanded;
        CheckState checkState;
        bool visible = true;
        object tag;
        internal TreeNode TreeNode;
        public TreeListNode(int id, TreeListNodes owner)
        {
            Id = id;
            Owner = owner;
            Nodes = new TreeListNodes(owner.TreeList, this);
            TreeNode = new TreeNode { Tag = this };
        }
        public int Id { get; private set; }
        public TreeListNodes Owner { get; internal set; }
        public TreeListNodes Nodes { get; private set; }
        public TreeList TreeList { get { return Owner.TreeList; } }
        public TreeListNode ParentNode { get { return Owner.ParentNode; } }
        public TreeListNode RootNode { get { var n = this; while (n.ParentNode != null) n = n.ParentNode; return n; } }
        public int Level { get { int l = 0; var p = ParentNode; while (p != null) { l++; p = p.ParentNode; } return l; } }
        public int Index { get { return Owner.IndexOf(this); } }
        public object Tag { get { return tag; } set { tag = value; } }
        public object DataRecord { get; internal set; }
        /// <summary>
        /// Setting HasChildren is ignored in this stub, so a node without child nodes shows no
        /// expand button; in DevExpress setting it to true shows that button, so children can be
        /// loaded on demand.
        /// </summary>
        public bool HasChildren { get { return Nodes.Count > 0; } set { } }
        public bool Focused { get { return TreeList.FocusedNode == this; } }
        public bool IsSelected { get { return Selected; } }
        public bool Selected { get { return TreeList.Selection.Contains(this); } set { if (value) TreeList.Selection.Add(this); else TreeList.Selection.Remove(this); } }
        public int ImageIndex { get { return TreeNode.ImageIndex; } set { TreeNode.ImageIndex = value; } }
        public int SelectImageIndex { get { return TreeNode.SelectedImageIndex; } set { TreeNode.SelectedImageIndex = value; } }
        /// <summary>
        /// When the view shows check boxes, a new state image index is dropped here, because the
        /// TreeView uses state images for its check boxes; DevExpress keeps check boxes and state
        /// images apart.
        /// </summary>
        public int StateImageIndex { get { return TreeNode.StateImageIndex; } set { if (!TreeList.View.CheckBoxes) TreeNode.StateImageIndex = value; } }
        public bool Expanded
        {
            get { return expanded; }
            set { expanded = value; if (value) TreeNode.Expand(); else TreeNode.Collapse(); }
        }
        internal void SetExpandedQuiet(bool value) { expanded = value; }
        public bool Checked { get { return checkState == CheckState.Checked; } set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; } }
        public CheckState CheckState
        {
            get { return checkState; }
            set { if (checkState == value) return; checkState = value; TreeList.ShowCheck(this); TreeList.RaiseNodeChanged(this, NodeChangeTypeEnum.CheckedState); }
        }
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) return;
                visible = value;
                var parentNodes = ParentNode == null ? TreeList.View.Nodes : ParentNode.TreeNode.Nodes;
                if (!value) TreeNode.Remove();
                else if (!parentNodes.Contains(TreeNode))
                {
                    int pos = 0;
                    foreach (var n in Owner) { if (n == this) break; if (n.visible) pos++; }
                    parentNodes.Insert(Math.Min(pos, parentNodes.Count), TreeNode);
                }
            }
        }
        public bool IsVisible { get { return visible; } }
        public TreeListNode FirstNode { get { return Nodes.FirstNode; } }
        public TreeListNode LastNode { get { return Nodes.LastNode; } }
        public TreeListNode NextNode { get { int i = Index; return i + 1 < Owner.Count ? Owner[i + 1] : null; } }
        public TreeListNode PrevNode { get { int i = Index; return i > 0 ? Owner[i - 1] : null; } }
        public TreeListNode NextVisibleNode { get { return (TreeNode.NextVisibleNode?.Tag) as TreeListNode; } }
        public TreeListNode PrevVisibleNode { get { return (TreeNode.PrevVisibleNode?.Tag) as TreeListNode; } }
        public object this[object columnId] { get { return GetValue(columnId); } set { SetValue(columnId, value); } }
        int Key(object columnId)
        {
            if (columnId is int) return (int)columnId;
            var c = columnId as TreeListColumn;
            if (c != null) return c.AbsoluteIndex;
            var s = columnId as string;
            if (s != null) { var col = TreeList.Columns.ColumnByFieldName(s) ?? TreeList.Columns.ColumnByName(s); return col == null ? int.MinValue : col.AbsoluteIndex; }
            return int.MinValue;
        }
        /// <summary>A cell value by column, field name or column index.</summary>
        public object GetValue(object columnId)
        {
            int k = Key(columnId);
            object v;
            if (k != int.MinValue && values.TryGetValue(k, out v)) return v;
            if (DataRecord != null)
            {
                var c = columnId as TreeListColumn;
                string field = c != null ? c.FieldName : columnId as string ?? (k >= 0 && k < TreeList.Columns.Count ? TreeList.Columns[k].FieldName : null);
                return TreeList.FieldValue(DataRecord, field);
            }
            return null;
        }
        public void SetValue(object columnId, object value) { SetValue(columnId, value, false); }
        internal void SetValue(object columnId, object value, bool byUser)
        {
            int k = Key(columnId);
            if (k == int.MinValue) return;
            var col = k >= 0 && k < TreeList.Columns.Count ? TreeList.Columns[k] : null;
            TreeList.RaiseCellValueChanging(this, col, value, byUser);
            values[k] = value;
            UpdateText();
            TreeList.RaiseCellValueChanged(this, col, value, byUser);
        }
        public string GetDisplayText(object columnId)
        {
            var c = columnId as TreeListColumn;
            if (c == null) { int k = Key(columnId); c = k >= 0 && k < TreeList.Columns.Count ? TreeList.Columns[k] : null; }
            return c == null ? Convert.ToString(GetValue(columnId)) : TreeList.DisplayText(this, c);
        }
        internal object[] Values() { int n = TreeList.Columns.Count; var a = new object[n]; for (int i = 0; i < n; i++) a[i] = GetValue(i); return a; }
        internal void Load(object nodeData)
        {
            var arr = nodeData as object[];
            if (arr != null) { for (int i = 0; i < arr.Length; i++) values[i] = arr[i]; }
            else if (nodeData != null && !(nodeData is CheckState)) DataRecord = nodeData;
            UpdateText();
        }
        internal void UpdateText() { if (TreeList != null) TreeNode.Text = TreeList.LineText(this); }
        public bool HasAsParent(TreeListNode node) { var p = ParentNode; while (p != null) { if (p == node) return true; p = p.ParentNode; } return false; }
        public bool HasAsChild(TreeListNode node) { return node != null && node.HasAsParent(this); }
        public void Expand() { Expanded = true; }
        public void Expand(bool recursive) { if (recursive) ExpandAll(); else Expand(); }
        public void Collapse() { Expanded = false; }
        public void ExpandAll() { Expanded = true; foreach (var n in Nodes) n.ExpandAll(); }
        public void CollapseAll() { foreach (var n in Nodes) n.CollapseAll(); Expanded = false; }
        public void CheckAll() { Checked = true; foreach (var n in Nodes) n.CheckAll(); }
        public void UncheckAll() { Checked = false; foreach (var n in Nodes) n.UncheckAll(); }
        public void Remove() { TreeList.DeleteNode(this); }
        public void Select() { Selected = true; }
        public IEnumerator<TreeListNode> GetEnumerator() { return Nodes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public override string ToString() { return TreeNode.Text; }
    }

    /// <summary>The filter row of a tree list (never shown here).</summary>
    public class TreeListAutoFilterNode : TreeListNode { public TreeListAutoFilterNode(int id, TreeListNodes owner) : base(id, owner) { } }
    /// <summary>The new-item row of a tree list (never shown here).</summary>
    public class TreeListNewItemNode : TreeListNode { public TreeListNewItemNode(int id, TreeListNodes owner) : base(id, owner) { } }

    /// <summary>The child nodes of a node (or the root nodes).</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly List<TreeListNode> list = new List<TreeListNode>();
        public TreeListNodes(TreeList treeList, TreeListNode parent) { TreeList = treeList; ParentNode = parent; }
        public TreeList TreeList { get; private set; }
        public TreeListNode ParentNode { get; private set; }
        public int Count { get { return list.Count; } }
        public TreeListNode this[int index] { get { return list[index]; } }
        public TreeListNode FirstNode { get { return list.FirstOrDefault(); } }
        public TreeListNode LastNode { get { return list.LastOrDefault(); } }
        public bool Contains(TreeListNode node) { return list.Contains(node); }
        public int IndexOf(TreeListNode node) { return list.IndexOf(node); }
        TreeNodeCollection ViewNodes { get { return ParentNode == null ? TreeList.View.Nodes : ParentNode.TreeNode.Nodes; } }
        internal void AddNode(TreeListNode n)
        {
            n.Owner = this;
            list.Add(n);
            if (n.IsVisible) ViewNodes.Add(n.TreeNode);
            n.UpdateText();
        }
        internal void RemoveNode(TreeListNode n) { list.Remove(n); n.TreeNode.Remove(); }
        internal void Move(TreeListNode n, int index)
        {
            list.Remove(n); n.TreeNode.Remove();
            index = Math.Max(0, Math.Min(index, list.Count));
            list.Insert(index, n);
            ViewNodes.Insert(Math.Min(index, ViewNodes.Count), n.TreeNode);
        }
        public TreeListNode Add(object nodeData) { return TreeList.AppendNode(nodeData, ParentNode); }
        public TreeListNode Add(params object[] nodeData) { return TreeList.AppendNode(nodeData, ParentNode); }
        public void Remove(TreeListNode node) { TreeList.DeleteNode(node); }
        public void RemoveAt(int index) { TreeList.DeleteNode(list[index]); }
        /// <summary>Deletes the nodes: the tree's focus and selection leave them.</summary>
        public void Clear() { foreach (var n in list.ToList()) TreeList.DeleteNode(n); TreeList.RaiseSelectionChanged(); }
        public TreeListNode FirstNodeEx { get { return FirstNode; } }
        internal IEnumerable<TreeListNode> Walk() { foreach (var n in list.ToList()) { yield return n; foreach (var c in n.Nodes.Walk()) yield return c; } }
        public IEnumerator<TreeListNode> GetEnumerator() { return list.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
