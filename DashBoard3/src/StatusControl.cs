/*
 * Shows a list of Status entries in a DevExpress tree list, one root node per status, and lets the
 * user stop an entry that is in the Work state. A Manager feeds it: InitializeManager subscribes
 * to its add and update events, which are moved onto the UI thread before they touch the list.
 * AddStatus links each Status and its node both ways, and updates find the node only through that
 * link, so a status must be added before it is updated. Type and State cells get an icon drawn at
 * their right edge, and the Stop button is enabled only while the focused entry is in Work.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Easy.Logger;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace DashBoard3
{
    public partial class StatusControl : DevExpress.XtraEditors.XtraUserControl
    {
        public Manager m=null;
        /// <summary>
        /// Runs after InitializeComponent, because the columns and button must exist; it replaces
        /// the designer's English captions with localized strings.
        /// </summary>
        private void Translate()
        {
            bStop.Text = Resources.GlobalTR.Stop;
            cAction.Caption = Resources.GlobalTR.Action;
            cDescription.Caption = Resources.GlobalTR.Description;
            cDeviceType.Caption = Resources.GlobalTR.DeviceType;
            cStart.Caption = Resources.GlobalTR.StartTime;
            cState.Caption = Resources.GlobalTR.State;
            cStop.Caption = Resources.GlobalTR.LastTime;
            cType.Caption = Resources.GlobalTR.Type;
            cProgress.Caption = Resources.GlobalTR.Progress;
        }
        /// <summary>
        /// Only M_UpdateStatusEvent takes this lock.
        /// </summary>
        private object lockSetNode = new object();
        public StatusControl()
        {
            InitializeComponent();
            Translate();
        }
        public void InitializeManager(Manager m)
        {
            this.m = m;
            m.AddStatusEvent += M_AddStatusEvent;
            m.UpdateStatusEvent += M_UpdateStatusEvent;
            // Type and state are None, so no icon is drawn for this first entry.
            AddStatus(new Status(Resources.GlobalTR.DashboardStarted, "", Status.EState.None, "", Status.EState.None, DateTime.Now, DateTime.Now, "", ""));
        }
        public void AddStatus(Status st)
        {
            // A null parent makes the node top-level; GetPole() supplies the initial cell values.
            var  n=tlStatus.AppendNode(st.GetPole(), null);
            n.Tag = st;
            // M_UpdateStatusEvent and M_UpdateStatusEvent's node lookup rely on this back-link.
            st.tln = n;
        }
        private void tlStatus_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
        {
            Status s = e.Node.Tag as Status;
            // Nodes without a Status tag keep their default drawing.
            if (s == null)
                return;

            Image i = null;
			
            // The image index follows the key names set in the designer: OK 0, Err 1, Stop 2, Info
            // 3, Work 4; None leaves i null so nothing is drawn.
            if (e.Column==cType)
            {
                if (s.eType == Status.EState.None)
                    i = null;
                if (s.eType == Status.EState.OK)
                    i = imageList1.Images[0];
                if (s.eType == Status.EState.Err)
                    i = imageList1.Images[1];
                if (s.eType == Status.EState.Stop)
                    i = imageList1.Images[2];
                if (s.eType == Status.EState.Info)
                    i = imageList1.Images[3];
                if (s.eType == Status.EState.Work)
                    i = imageList1.Images[4];
            }
            else if(e.Column == cState)
            {
				if (s.eState == Status.EState.None)
					i = null; 
				if (s.eState == Status.EState.OK)
                    i = imageList1.Images[0];
                if (s.eState == Status.EState.Err)
                    i = imageList1.Images[1];
                if (s.eState == Status.EState.Stop)
                    i = imageList1.Images[2];
                if (s.eState == Status.EState.Info)
                    i = imageList1.Images[3];
                if (s.eState == Status.EState.Work)
                    i = imageList1.Images[4];
            }
            else
                return;

            if (i == null)
                return;

            // Centers the icon vertically, for example a 20-pixel row and a 16-pixel icon give y =
            // 2; an icon taller than the row is clamped to the top.
            int y = (e.Bounds.Height - i.Height) / 2;
            if (y < 0)
                y = 0;
            e.Graphics.DrawImage(i, new Rectangle(e.Bounds.Right-i.Width, e.Bounds.Top + y, i.Width, i.Height));
        }


        private void tlStatus_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // Any case other than a focused Work status falls through to disable the button.
            if (tlStatus.FocusedNode != null)
            {
                Status s = tlStatus.FocusedNode.Tag as Status;
                if (s != null)
                {
                    if (s.eState == Status.EState.Work)
                    {
                        bStop.Enabled = true;
                        return;
                    }
                }
            }
            bStop.Enabled = false;
        }

        private void M_AddStatusEvent(Status st)
        {
            // BeginInvoke re-enters this method on the UI thread without making the raising thread
            // wait.
            if(this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)(() =>
                {
                    M_AddStatusEvent(st);
                }));
                return;
            }
            AddStatus(st);
        }

        private void M_UpdateStatusEvent(Status st)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)(() =>
                {
                    M_UpdateStatusEvent(st);
                }));
                return;
            }

            // EndUpdate sits after the try/catch, so it still runs when an exception is swallowed.
            tlStatus.BeginUpdate();
            try
            {
                lock (lockSetNode)
                {
                    // If the status was never added, tln is null and the resulting exception is
                    // swallowed, leaving the list unchanged.
                    TreeListNode n = st.tln;
                    n.SetValue(cAction, st.cAction);
                    n.SetValue(cType, st.cType);
                    n.SetValue(cState, st.cState);
                    n.SetValue(cStart, st.cStart);
                    n.SetValue(cStop, st.cStop);
                    n.SetValue(cDeviceType, st.cDeviceType);
                    n.SetValue(cDescription, st.cDescription);
                    n.SetValue(cProgress, st.cProgress);

                    n.TreeList.RefreshNode(n);

                    // Keeps the button in step when the focused entry changes state without a
                    // focus change.
                    if (tlStatus.FocusedNode == st.tln)
                        bStop.Enabled = st.eState == Status.EState.Work;
                }
            }
            catch(Exception)
            {

            }
            tlStatus.EndUpdate();

        }



        private void bStop_Click(object sender, EventArgs e)
        {
            if (tlStatus.FocusedNode == null)
                return;
            Status s = tlStatus.FocusedNode.Tag as Status;
            if (s == null)
                return;

            // Repeats the enabling rule, so a click only acts on a Work entry.
            if (s.eState != Status.EState.Work)
                return;
            
            // The flag is set first; dm and loc are each stopped only when present.
            s.stop = true;
            if(s.dm!=null)
                s.dm.Stop();
            if (s.loc != null)
                s.loc.Stop();
        }

    }
}
