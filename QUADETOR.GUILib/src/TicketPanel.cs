/*
 * Shows tickets in a tree list, with one root node per ticket and that ticket's comments as child
 * nodes. Under the tree are an author box, a comment box and Add, Delete, Bookmark and Close
 * buttons. Every node keeps its object in the Message column, and TicketOf climbs from any node to
 * the ticket above it, so a selected comment acts for its ticket. Add writes a comment into the
 * focused ticket, raises TicketChanged, and then redraws or drops the node according to what the
 * handler left in the arguments. Delete raises TicketsDelete and removes only the nodes the
 * handler reports. The Ticket objects held in the nodes are the panel's only state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ENVIS.Model;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Conversations (tickets) over a graph: one node per ticket (column "Message" holds the
    /// ticket) with its comments below. A comment added to the focused ticket raises
    /// TicketChanged; Delete raises TicketsDelete for the selected tickets and drops the nodes the
    /// handler reports deleted.
    /// </summary>
    public class TicketPanel : XtraUserControl
    {
        public class TicketArgs : EventArgs
        {
            public Ticket Ticket;
            public string User;
            /// <summary>Set by the handler when someone else changed or deleted the ticket meanwhile.</summary>
            public bool ModifiedOutside;

            public TicketArgs(Ticket ticket, string user)
            {
                Ticket = ticket;
                User = user;
            }
        }

        public class TicketsDeleteArgs : EventArgs
        {
            public List<TreeListNode> ToDelete;
            /// <summary>
            /// Only nodes the handler puts in Deleted leave the tree; nodes in ToDelete that are
            /// not moved here stay shown.
            /// </summary>
            public List<TreeListNode> Deleted = new List<TreeListNode>();
            public List<TreeListNode> Modified = new List<TreeListNode>();

            public TicketsDeleteArgs(List<TreeListNode> toDelete)
            {
                ToDelete = toDelete;
            }
        }

        public event EventHandler<TicketArgs> TicketChanged;
        public event EventHandler<TicketsDeleteArgs> TicketsDelete;

        public TreeList TreeList;
        public SimpleButton AddToBookMark;
        /// <summary>Tickets are shown as plain text (no formatting).</summary>
        public bool SimpleText { get; set; }
        public bool AddCommentCollapsed
        {
            // Collapsing hides the author and comment boxes only; the Add button stays visible in
            // the button row.
            get { return !pComment.Visible; }
            set { pComment.Visible = !value; }
        }
        public bool ShowCloseButton
        {
            get { return bClose.Visible; }
            set { bClose.Visible = value; }
        }

        /// <summary>
        /// Default author, used by Add when the author box is left empty.
        /// </summary>
        string autor;
        readonly Panel pComment;
        readonly TextBox tComment, tAutor;
        readonly SimpleButton bAdd, bDelete, bClose;

        public TicketPanel()
        {
            TreeList = new TreeList();
            TreeList.Dock = DockStyle.Fill;
            TreeList.Columns.AddVisible("Message", global::Resources.GlobalTR.Message);
            // Multi-selection lets Delete and GetSelectedTickets act on several tickets at once.
            TreeList.OptionsSelection.MultiSelect = true;

            pComment = new Panel() { Dock = DockStyle.Bottom, Height = 90 };
            tAutor = new TextBox() { Dock = DockStyle.Top };
            tComment = new TextBox() { Dock = DockStyle.Fill, Multiline = true };
            FlowLayoutPanel buttons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 32 };
            bAdd = new SimpleButton() { Text = global::Resources.GlobalTR.Add };
            bDelete = new SimpleButton() { Text = global::Resources.GlobalTR.Delete };
            bClose = new SimpleButton() { Text = global::Resources.GlobalTR.Close, Visible = false };
            AddToBookMark = new SimpleButton() { Text = "Bookmark", Visible = false };
            buttons.Controls.AddRange(new Control[] { bAdd, bDelete, AddToBookMark, bClose });
            pComment.Controls.Add(tComment);
            pComment.Controls.Add(tAutor);
            // The tree is added first so its Fill docking gets only the space the bottom panels
            // leave; of those, the button row is added last and so sits lowest, with the comment
            // panel above it.
            Controls.Add(TreeList);
            Controls.Add(pComment);
            Controls.Add(buttons);
            Size = new Size(350, 400);

            bAdd.Click += bAdd_Click;
            bDelete.Click += bDelete_Click;
            // Close only hides the panel; nothing is saved or raised.
            bClose.Click += delegate { Visible = false; };
        }

        public void SetAutor(string value)
        {
            autor = value;
            // A null author shows an empty box, while autor keeps the null.
            tAutor.Text = value ?? "";
        }

        /// <summary>Shows the tickets (replacing those shown); user is the author of new comments.</summary>
        public void SetTickets(List<Ticket> tickets, object filter, string user, object order)
        {
            SetAutor(user);
            // Begin/EndUpdate makes the tree redraw once after all nodes are added, and the
            // finally unlocks it even if adding a node throws.
            TreeList.BeginUpdate();
            try
            {
                TreeList.ClearNodes();
                if (tickets != null)
                    foreach (Ticket t in tickets)
                        AddNode(t);
            }
            finally
            {
                TreeList.EndUpdate();
            }
        }

        void AddNode(Ticket t)
        {
            // The Ticket itself is the node's Message value; TicketOf and FindNodeTicket tell
            // tickets from comments by that value's type.
            TreeListNode n = TreeList.AppendNode(new object[] { t }, null);
            FillComments(n, t);
        }

        void FillComments(TreeListNode n, Ticket t)
        {
            // Old children are cleared first so refilling after a change does not duplicate
            // comments.
            n.Nodes.Clear();
            if (t.coments != null)
                foreach (Comment c in t.coments)
                    TreeList.AppendNode(new object[] { c }, n);
        }

        public Ticket[] GetSelectedTickets()
        {
            List<Ticket> l = new List<Ticket>();
            // A selected comment counts as its ticket, and Contains drops repeats: selecting a
            // ticket and two of its comments gives one entry.
            foreach (TreeListNode n in TreeList.Selection)
            {
                Ticket t = TicketOf(n);
                if (t != null && !l.Contains(t))
                    l.Add(t);
            }
            // With nothing selected the focused node is used; the result is null rather than an
            // empty array when no ticket is found.
            if (l.Count == 0 && TreeList.FocusedNode != null && TicketOf(TreeList.FocusedNode) != null)
                l.Add(TicketOf(TreeList.FocusedNode));
            return l.Count == 0 ? null : l.ToArray();
        }

        static Ticket TicketOf(TreeListNode n)
        {
            // Climbs from a comment to its parent ticket; a node with no ticket above it gives
            // null.
            while (n != null && !(n.GetValue("Message") is Ticket))
                n = n.ParentNode;
            return n == null ? null : n.GetValue("Message") as Ticket;
        }

        /// <summary>The node of the ticket with the same Id, or null.</summary>
        public TreeListNode FindNodeTicket(Ticket ticket, UniDataStore ds)
        {
            if (ticket == null)
                return null;
            // Only root nodes are searched, which is where AddNode puts tickets. A match is by
            // reference or by equal Id, so a reloaded copy of a ticket still finds the old node.
            foreach (TreeListNode n in TreeList.Nodes)
            {
                Ticket t = n.GetValue("Message") as Ticket;
                if (t != null && (t == ticket || t.Id == ticket.Id))
                    return n;
            }
            return null;
        }

        /// <summary>Shows the changed ticket in place of its node; false when it is not shown.</summary>
        public bool ChangedNodeTicket(Ticket ticket, UniDataStore ds)
        {
            TreeListNode n = FindNodeTicket(ticket, ds);
            if (n == null)
                return false;
            // The node takes the new ticket object before its comment children are rebuilt from
            // it.
            n.SetValue("Message", ticket);
            FillComments(n, ticket);
            return true;
        }

        void bAdd_Click(object sender, EventArgs e)
        {
            Ticket t = TicketOf(TreeList.FocusedNode);
            // A missing focused ticket or an empty comment makes Add do nothing.
            if (t == null || string.IsNullOrEmpty(tComment.Text))
                return;
            if (t.coments == null)
                t.coments = new List<Comment>();
            string user = string.IsNullOrEmpty(tAutor.Text) ? autor : tAutor.Text;
            // The comment goes into the Ticket object before the event, so the handler receives
            // the ticket already holding it.
            t.coments.Add(new Comment(DateTime.Now, user, tComment.Text, TicketStatus.All));
            TicketArgs a = new TicketArgs(t, user);
            if (TicketChanged != null)
                TicketChanged(this, a);
            // The node is found by the original ticket t, since the handler may replace a.Ticket.
            // A null a.Ticket removes the node; otherwise the children are rebuilt from a.Ticket.
            TreeListNode n = FindNodeTicket(t, null);
            if (a.Ticket == null)
            {
                if (n != null)
                    TreeList.Nodes.Remove(n);
            }
            else if (n != null)
                FillComments(n, a.Ticket);
            // When the handler reports ModifiedOutside, the typed text is kept so it is not lost.
            if (!a.ModifiedOutside)
                tComment.Text = "";
        }

        void bDelete_Click(object sender, EventArgs e)
        {
            List<TreeListNode> l = new List<TreeListNode>();
            // Only ticket nodes are collected here: a selected comment is skipped, unlike in
            // GetSelectedTickets, which maps it to its ticket.
            foreach (TreeListNode n in TreeList.Selection)
                if (n.GetValue("Message") is Ticket && !l.Contains(n))
                    l.Add(n);
            // The focused node is the fallback only when it is a ticket itself; a focused comment
            // deletes nothing.
            if (l.Count == 0 && TreeList.FocusedNode != null && TreeList.FocusedNode.GetValue("Message") is Ticket)
                l.Add(TreeList.FocusedNode);
            if (l.Count == 0)
                return;
            TicketsDeleteArgs a = new TicketsDeleteArgs(l);
            if (TicketsDelete != null)
                TicketsDelete(this, a);
            // Removal happens after the handler returns, and only for the nodes it moved into
            // Deleted.
            foreach (TreeListNode n in a.Deleted)
                TreeList.Nodes.Remove(n);
        }
    }
}
