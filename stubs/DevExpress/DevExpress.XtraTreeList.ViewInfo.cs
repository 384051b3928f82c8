// Stand-in for the DevExpress namespace DevExpress.XtraTreeList.ViewInfo (not served by any registry): members as the project calls them.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>Drawing state of a tree list: the cache its rows are measured with.</summary>
    public class GraphicsInfo
    {
        public GraphicsCache Cache { get; set; }
    }

    /// <summary>Layout of a tree list's rows and cells (the stand-in's TreeView lays out its own nodes; this holds what a caller computes).</summary>
    public class TreeListViewInfo
    {
        public TreeListViewInfo(TreeList treeList) { TreeList = treeList; }
        public TreeList TreeList { get; private set; }
        public GraphicsInfo GInfo { get; } = new GraphicsInfo();
        public List<RowInfo> RowsInfo { get; } = new List<RowInfo>();
        /// <summary>Height of one row as the tree shows it.</summary>
        public int TotalRowHeight { get { return TreeList?.View.ItemHeight ?? 0; } }
        /// <summary>Takes the cell's value again from the node it shows.</summary>
        public virtual void UpdateCellInfo(CellInfo cell, TreeListNode node)
        {
            if (cell == null || node == null) return;
            cell.Value = cell.Column != null ? node.GetValue(cell.Column) : cell.Value;
        }
    }

    /// <summary>One row of a tree list: its node, its cells and the grid lines drawn between them.</summary>
    public class RowInfo
    {
        public RowInfo(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
        public Rectangle Bounds { get; set; }
        public List<CellInfo> Cells { get; } = new List<CellInfo>();
        public List<Rectangle> Lines { get; } = new List<Rectangle>();
    }

    /// <summary>One cell of a tree list row: value, bounds and how its text is laid out.</summary>
    public class CellInfo
    {
        public CellInfo(RowInfo row, Columns.TreeListColumn column) { RowInfo = row; Column = column; }
        public RowInfo RowInfo { get; private set; }
        public Columns.TreeListColumn Column { get; private set; }
        public object Value { get; set; }
        public Rectangle Bounds { get; private set; }
        public Padding Padding { get; private set; }
        public AppearanceObject PaintAppearance { get; } = new AppearanceObject();
        public void SetBounds(Rectangle bounds, Padding padding) { Bounds = bounds; Padding = padding; }
        /// <summary>Measures the cell's text area from its bounds and padding.</summary>
        public Rectangle CalcViewInfo(GraphicsCache cache, Point mousePos)
        {
            var r = Bounds;
            return new Rectangle(r.X + Padding.Left, r.Y + Padding.Top, r.Width - Padding.Horizontal, r.Height - Padding.Vertical);
        }
    }
}
