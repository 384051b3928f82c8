using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace QUADETOR.GUILib
{
    public delegate void CustomCalcRowCellsInfoE(CustomTreeListViewInfo viewInfo, RowInfo ri);

    /// <summary>The layout of a CustomTreeList's rows, which its CustomCalcRowCellsInfo handler may change (merge cells).</summary>
    public class CustomTreeListViewInfo : TreeListViewInfo
    {
        public CustomTreeListViewInfo(TreeList treeList) : base(treeList)
        {
        }
    }

    /// <summary>
    /// A tree list whose row layout can be changed per row: when the rows are laid out,
    /// CustomCalcRowCellsInfo gets each row with one cell per visible column.
    /// </summary>
    public class CustomTreeList : TreeList
    {
        public event CustomCalcRowCellsInfoE CustomCalcRowCellsInfo;

        public CustomTreeListViewInfo CustomViewInfo;

        /// <summary>Lays the rows out again (one row per node, one cell per visible column) and hands each to CustomCalcRowCellsInfo.</summary>
        public void CalcRowsInfo()
        {
            CustomViewInfo = new CustomTreeListViewInfo(this);
            int y = 0;
            AddRows(Nodes, ref y);
        }

        void AddRows(TreeListNodes nodes, ref int y)
        {
            foreach (TreeListNode n in nodes)
            {
                RowInfo ri = new RowInfo(n);
                int x = 0;
                foreach (TreeListColumn c in VisibleColumns)
                {
                    CellInfo ci = new CellInfo(ri, c);
                    ci.Value = n.GetValue(c);
                    ci.SetBounds(new Rectangle(x, y, c.Width, 18), new Padding(0));
                    ri.Cells.Add(ci);
                    ri.Lines.Add(new Rectangle(x + c.Width, y, 1, 18));
                    x += c.Width;
                }
                ri.Bounds = new Rectangle(0, y, x, 18);
                y += 18;
                if (CustomCalcRowCellsInfo != null)
                    CustomCalcRowCellsInfo(CustomViewInfo, ri);
                CustomViewInfo.RowsInfo.Add(ri);
                AddRows(n.Nodes, ref y);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            CalcRowsInfo();
            base.OnPaint(e);
        }
    }
}
