// Stand-in for the DevExpress namespace DevExpress.XtraTreeList.Nodes.Operations (not served by any registry): members as the project calls them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    /// <summary>An operation run on each node a nodes iterator visits.</summary>
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
        public virtual bool CanContinueIteration(TreeListNode node) { return true; }
        public virtual bool NeedsVisitChildren(TreeListNode node) { return true; }
        public virtual bool NeedsFullIteration { get { return true; } }
        public virtual void FinalizeOperation() { }
    }

    public class TreeListOperationAccumulateNodes : TreeListOperation
    {
        public List<TreeListNode> Nodes { get; } = new List<TreeListNode>();
        public override void Execute(TreeListNode node) { Nodes.Add(node); }
    }

    public class TreeListNodesIterator
    {
        readonly TreeList tree;
        public TreeListNodesIterator(TreeList tree) { this.tree = tree; }
        public void DoOperation(TreeListOperation op) { Run(tree.Nodes, op); op.FinalizeOperation(); }
        public void DoOperation(TreeListNodes nodes, TreeListOperation op) { Run(nodes, op); op.FinalizeOperation(); }
        public void DoLocalOperation(TreeListOperation op, TreeListNodes nodes) { foreach (var n in nodes) { op.Execute(n); if (!op.CanContinueIteration(n)) break; } op.FinalizeOperation(); }
        public void DoOperation(Action<TreeListNode> action) { foreach (var n in tree.AllNodes()) action(n); }
        public void Do(Action<TreeListNode> action) { DoOperation(action); }
        public void Do(Action<TreeListNode> action, TreeListNodes nodes) { foreach (var n in nodes.Walk()) action(n); }
        public IEnumerable<TreeListNode> All { get { return tree.AllNodes(); } }
        bool Run(TreeListNodes nodes, TreeListOperation op)
        {
            foreach (var n in nodes)
            {
                op.Execute(n);
                if (!op.CanContinueIteration(n)) return false;
                // Run never reads NeedsFullIteration, so an operation that returns false there
                // still reaches the children of collapsed nodes; in DevExpress such an operation
                // visits only the children of expanded nodes.
                if (op.NeedsVisitChildren(n) && !Run(n.Nodes, op)) return false;
            }
            return true;
        }
    }
}
