/*
 * Hosts a topology canvas where live-value labels are placed by dragging quantity leaves from a
 * device tree on the left. initFill builds that tree from a message listing devices and alarm
 * entries, and each quantity leaf carries an AlarmC_NEW tagged with its device. Releasing a leaf
 * press over the canvas creates a Label_ActData bound to that object. A 500 ms timer gathers the
 * Data of every bound label and sends it through main.queues, and Fill copies values from an
 * incoming message into the matching labels on the UI thread. The View and Edit buttons decide
 * whether the movable panels on the canvas can be edited.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using QUADETOR.Remoting.Message;
using QUADETOR.Remoting.Structures;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Client.Panels
{
    public class PNL_Topology : UserControl
    {
        List<AvailableDevice> device = new List<AvailableDevice>();
        /// <summary>
        /// Supplies the device selection read in Load and the queues the timer sends on. Only the
        /// second constructor sets it.
        /// </summary>
        public Devices_Form main;
        /// <summary>
        /// Set by a left press on a leaf of treeList1 and cleared on every release of that tree.
        /// DragEnter reads it.
        /// </summary>
        private bool mousedowntr = false;
        /// <summary>
        /// Tag of the leaf under the last press, or null. treeList1_MouseUp hands it to the new
        /// label.
        /// </summary>
        private AlarmC_NEW datadrag = null;

        private IContainer components = null;
        private CheckButton BTNc_view;
        private CheckButton BTNc_edit;
        private PanelControl panelControl1;
        private PanelControl panelControl2;
        private PNL_MovableResizablePanel pnL_MovableResizablePanel2;
        private PNL_MovableResizablePanel pnL_MovableResizablePanel1;
        private Timer timer1;
        private CheckButton checkButton1;
        private PanelControl panelControl3;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private Label_ActData label_ActData2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn L;

        public PNL_Topology()
        {
            this.DoubleBuffered = true;
            InitializeComponent();
            // Runs after InitializeComponent, so the resource strings replace designer texts such
            // as "VIEW" and "EDIT".
            Translate();
        }
        public PNL_Topology(Devices_Form Main) : this()
        {
            // Assigned after the chained constructor finishes. Load fires later, when the control
            // is first shown, so PNL_Topology_Load sees this value.
            main = Main;
        }

        private void Translate()
        {
            this.BTNc_edit.Text = global::Client.Resources.GlobalTR.Edit;
            this.BTNc_view.Text = global::Client.Resources.GlobalTR.View;
            this.checkButton1.Text= global::Client.Resources.GlobalTR.Edit;
            this.L.Caption= global::Client.Resources.GlobalTR.Name;
            this.label_ActData2.Text= global::Client.Resources.GlobalTR.Empty;
        }
        #region MOUSEEVENT
        /// <summary>
        /// Not wired to any event in InitializeComponent.
        /// </summary>
        private void panel2_MouseDown(object sender, MouseEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Wired to BTNc_view in InitializeComponent, whatever its name suggests. Checking View
        /// unchecks Edit and makes every movable panel on the canvas read-only. Unchecking View
        /// does the reverse.
        /// </summary>
        private void checkButton1_CheckedChanged(object sender, EventArgs e)
        {
            // Setting the other button raises its handler before this loop runs. That handler's
            // Editable value is then overwritten here.
            BTNc_edit.Checked = !BTNc_view.Checked;
            foreach (Control ctrl in panelControl2.Controls)
            {
                if (ctrl is PNL_MovableResizablePanel)
                {
                    (ctrl as PNL_MovableResizablePanel).Editable = !BTNc_view.Checked;
                }
            }
        }

        private void BTNc_edit_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of the View handler: a checked Edit means an unchecked View and editable
            // movable panels.
            BTNc_view.Checked = !BTNc_edit.Checked;
            foreach (Control ctrl in panelControl2.Controls)
            {
                if (ctrl is PNL_MovableResizablePanel)
                {
                    (ctrl as PNL_MovableResizablePanel).Editable = BTNc_edit.Checked;
                }
            }
        }

        /// <summary>
        /// timer1 is enabled in the designer, so this runs every 500 ms from construction on,
        /// whether or not main is set.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            List<AlarmC_NEW> labelAlarms = new List<AlarmC_NEW>();
            // Labels without Data are skipped. An empty canvas sends nothing.
            foreach (Control ctrl in panelControl2.Controls)
            {
                if (ctrl is Label_ActData)
                {
                    if((ctrl as Label_ActData).Data!=null)
                        labelAlarms.Add((ctrl as Label_ActData).Data);
                }
            }
            if (labelAlarms.Count > 0)
            {
                // The message carries the labels' own Data instances, one entry per label. Two
                // labels that share one instance add it twice.
                MsgBody B = new MsgBody();
                B.ListAlarmC = labelAlarms;
                main.queues.Send("DEBUG_GETDATATOPOLOGY", B);
            }
        }
        public void Fill(Msg Mes)
        {
            // Bad or empty messages are dropped on the calling thread before any marshalling.
            if (Mes == null)
                return;
            if (Mes.bd == null)
                return;
            if (Mes.bd.ListAlarmC == null)
                return;
            if (Mes.bd.ListAlarmC.Count == 0)
                return;

            if (this.InvokeRequired)
            {
                // Invoke blocks the caller until the UI thread has run Fill.
                this.Invoke(new MsgDelegate(Fill), Mes);
                return;
            }
            foreach (Control ctrl in panelControl2.Controls)
            {
                if (ctrl is Label_ActData)
                {
                    if ((ctrl as Label_ActData).Data != null)
                    {
                        // Every incoming entry is compared with every label. A label matched by
                        // several entries keeps the values of the last one. For 3 labels and 5
                        // entries that is 15 Equals calls.
                        foreach (AlarmC_NEW acn in Mes.bd.ListAlarmC)
                        {
                            // Matching relies on AlarmC_NEW.Equals. Only the live fields are
                            // copied into the label's existing instance, so the label keeps its
                            // own Data object.
                            if ((ctrl as Label_ActData).Data.Equals(acn))
                            {
                                (ctrl as Label_ActData).Data.ActValue = acn.ActValue;
                                (ctrl as Label_ActData).Data.IsAlarm = acn.IsAlarm;
                                (ctrl as Label_ActData).Data.IsHist = acn.IsHist;
                                (ctrl as Label_ActData).Refresh();
                            }
                        }
                    }
                }
            }
        }

        private void PNL_Topology_Load(object sender, EventArgs e)
        {
            if (main == null)
                return;
            // GetByIndex(0) is read twice, once for the device lookup and once for DevID, so both
            // refer to the same first entry.
            AvailableDevice ad = main.GetDeviceFromL(main.SlcDevice.GetByIndex(0));
            // This gives the designer label a quantity so the timer polls it. It needs at least
            // one device in SlcDevice.
            label_ActData2.Data = new AlarmC_NEW("U1", 0, 0, 0, 0, 0, null, ad.DeviceUrl, "", "");
            label_ActData2.Data.DevID = main.SlcDevice.GetByIndex(0);
            List<AlarmC_NEW> voltages = new List<AlarmC_NEW>();
            voltages.Add(new AlarmC_NEW("U1", 0, 0, 0, 0, 0, null, ad.DeviceUrl, "", ""));
            voltages.Add(new AlarmC_NEW("U2", 0, 0, 0, 0, 0, null, ad.DeviceUrl, "", ""));
            voltages.Add(new AlarmC_NEW("U3", 0, 0, 0, 0, 0, null, ad.DeviceUrl, "", ""));
        }

        /// <summary>
        /// Unlike Fill, this method checks ListAvailableDevice after marshalling, so a message
        /// without devices still costs one Invoke.
        /// </summary>
        public void initFill(Msg Mes)
        {
            if (Mes == null)
                return;
            if (Mes.bd == null)
                return;
            if (this.InvokeRequired)
            {
                this.Invoke(new MsgDelegate(initFill), Mes);
                return;
            } 

            if (Mes.bd.ListAvailableDevice == null)
                return;

            // BeginUpdate and EndUpdate bracket the appends, so the tree redraws once at the end
            // rather than once per node.
            treeList1.BeginUpdate();
            // Nodes are appended to the existing tree, so a second call lists each device again.
            foreach (AvailableDevice ad in Mes.bd.ListAvailableDevice)
            {
                TreeListNode a = treeList1.AppendNode(new object[] { ad.ToString(), ad }, null);
                a.Tag = ad;
                // A null ListAlarmC counts as empty, which leaves each device as a childless node.
                // Every entry whose DevID matches adds its AllQuantity names, so two matching
                // entries give two sets of leaves.
                foreach (AlarmC_NEW alm in Mes.bd.ListAlarmC ?? new List<AlarmC_NEW>())
                {
                    if (alm.DevID == ad.DevIdentNmbr)
                    {
                        foreach (string ent in alm.AllQuantity)
                        {
                            TreeListNode entit = treeList1.AppendNode(new object[] { ent }, a);
                            // Each quantity leaf carries its own AlarmC_NEW with DevID set.
                            // Dragging a leaf hands out this object.
                            entit.Tag = new AlarmC_NEW(ent, 0, 0, 0, 0, 0, null, ad.DeviceUrl, "", "");
                            (entit.Tag as AlarmC_NEW).DevID = ad.DevIdentNmbr;
                        }
                    }
                }
            }
            treeList1.EndUpdate();
        }

        private void checkButton1_CheckedChanged_1(object sender, EventArgs e)
        {
            // Wired to checkButton1. It only repaints this control and changes no mode.
            Refresh();
        }

        private void checkButton2_CheckedChanged(object sender, EventArgs e)
        {

        }
        #region drag&drop
        private void treeList1_MouseDown(object sender, MouseEventArgs e)
        {
            DevExpress.XtraTreeList.TreeListHitInfo hitInfo = treeList1.CalcHitInfo(e.Location);
            // Only leaves can start a drag. A device with no quantities is also a leaf, but its
            // Tag is an AvailableDevice, so datadrag ends up null.
            if (e.Button == MouseButtons.Left && hitInfo != null && hitInfo.Node != null && !hitInfo.Node.HasChildren)
            {
                TreeListNode item = hitInfo.Node;
                mousedowntr = true;
                datadrag = item.Tag as AlarmC_NEW;
                treeList1.Cursor = Cursors.Hand;
            }
            else
            {
                mousedowntr = false;
                datadrag = null;
                treeList1.Cursor = Cursors.Default;
            }
        }

        private void treeList1_DragEnter(object sender, DragEventArgs e)
        {
            // Nothing is placed here. The label is created in treeList1_MouseUp.
            if (mousedowntr)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void treeList1_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void treeList1_MouseUp(object sender, MouseEventArgs e)
        {
            Rectangle r = panelControl2.Bounds;
            // MouseUp fires on treeList1, so e is in tree coordinates. Adding panelControl3's Y
            // moves it into this control's space; X needs no shift because panelControl3 is docked
            // at X 0. For example, a release at tree (300, 100) tests (300, 130) against bounds
            // (161, 30, 536, 442) and hits.
            if (r.Contains(e.X, e.Y + ((Control)panelControl3).Location.Y))
            {
                Label_ActData l = new Label_ActData();
                l.Parent = panelControl2;
                // Both side panels start at Y 30, so the two Y offsets cancel and tree Y is used
                // as is. The example above places the label at (139, 100).
                l.Location = new Point(e.X - panelControl2.Location.X, e.Y);
                // This is the node's own Tag object, so two drops of one quantity give labels
                // sharing one instance with the tree node. Data stays null when the press was not
                // on a quantity leaf.
                l.Data = datadrag;
                Control y = l;
                // Parent must be set first, because getX and getY read its size.
                y.Location = new Point(getX(y), getY(y));
                ((Control)panelControl2).Controls.Add(y);
            }
            // Reset on every release, dropped or not, so a later release without a new leaf press
            // cannot reuse the old Tag.
            mousedowntr = false;
            datadrag = null;
            treeList1.Cursor = Cursors.Default;
        }
        /// <summary>
        /// This clamps the control inside its parent. With a parent 536 wide, a 30-wide label at X
        /// 520 moves to 506. A control wider than its parent gets a negative X.
        /// </summary>
        private int getX(Control A)
        {
            if (A.Location.X < 0)
                return 0;
            else if (A.Location.X + A.Width > A.Parent.Width)
                return A.Parent.Width - A.Width;
            else
                return A.Location.X;
        }
        /// <summary>
        /// Same clamp on the vertical axis. In a canvas 442 high, a 13-high label at Y 435 would
        /// end at 448, so it moves to 429.
        /// </summary>
        private int getY(Control A)
        {
            if (A.Location.Y < 0)
                return 0;
            else if (A.Location.Y + A.Height > A.Parent.Height)
                return A.Parent.Height - A.Height;
            else
                return A.Location.Y;
        }

        #endregion

        private void pnL_MovableResizablePanel2_MouseUp(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Wired in InitializeComponent but empty. Drops onto the canvas are handled in
        /// treeList1_MouseUp, because the tree that received the press captures the mouse and so
        /// also gets the release.
        /// </summary>
        private void panelControl2_MouseUp(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// components holds timer1, so disposing it stops the polling together with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The docked panels are added in the order canvas, tree, toolbar, and WinForms docks the
        /// last one added first. The toolbar therefore takes the top 30 pixels, the tree the left
        /// 161 below it, and the canvas fills the rest from (161, 30). The coordinate shifts in
        /// treeList1_MouseUp depend on this layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.BTNc_view = new CheckButton();
            this.BTNc_edit = new CheckButton();
            this.panelControl1 = new PanelControl();
            this.checkButton1 = new CheckButton();
            this.panelControl2 = new PanelControl();
            this.label_ActData2 = new Label_ActData();
            this.pnL_MovableResizablePanel2 = new PNL_MovableResizablePanel();
            this.pnL_MovableResizablePanel1 = new PNL_MovableResizablePanel();
            this.timer1 = new Timer(this.components);
            this.panelControl3 = new PanelControl();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.L = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((ISupportInitialize)(this.treeList1)).BeginInit();
            this.SuspendLayout();
            // 
            // BTNc_view
            // 
            this.BTNc_view.Dock = DockStyle.Left;
            this.BTNc_view.Location = new Point(2, 2);
            this.BTNc_view.Name = "BTNc_view";
            this.BTNc_view.Size = new Size(40, 26);
            this.BTNc_view.TabIndex = 1;
            this.BTNc_view.Text = "VIEW";
            this.BTNc_view.CheckedChanged += new EventHandler(this.checkButton1_CheckedChanged);
            // 
            // BTNc_edit
            // 
            this.BTNc_edit.Dock = DockStyle.Left;
            this.BTNc_edit.Location = new Point(42, 2);
            this.BTNc_edit.Name = "BTNc_edit";
            this.BTNc_edit.Size = new Size(43, 26);
            this.BTNc_edit.TabIndex = 2;
            this.BTNc_edit.Text = "EDIT";
            this.BTNc_edit.CheckedChanged += new EventHandler(this.BTNc_edit_CheckedChanged);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.checkButton1);
            this.panelControl1.Controls.Add(this.BTNc_edit);
            this.panelControl1.Controls.Add(this.BTNc_view);
            this.panelControl1.Dock = DockStyle.Top;
            this.panelControl1.Location = new Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(697, 30);
            this.panelControl1.TabIndex = 2;
            // 
            // checkButton1
            // 
            this.checkButton1.Dock = DockStyle.Left;
            this.checkButton1.Location = new Point(85, 2);
            this.checkButton1.Name = "checkButton1";
            this.checkButton1.Size = new Size(43, 26);
            this.checkButton1.TabIndex = 3;
            this.checkButton1.Text = "EDIT";
            this.checkButton1.CheckedChanged += new EventHandler(this.checkButton1_CheckedChanged_1);
            // 
            // panelControl2
            // 
            this.panelControl2.AllowDrop = true;
            this.panelControl2.Appearance.BackColor = Color.DimGray;
            this.panelControl2.Appearance.BackColor2 = Color.FromArgb(192, 0, 0);
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.Controls.Add(this.label_ActData2);
            this.panelControl2.Controls.Add(this.pnL_MovableResizablePanel2);
            this.panelControl2.Controls.Add(this.pnL_MovableResizablePanel1);
            this.panelControl2.Dock = DockStyle.Fill;
            this.panelControl2.Location = new Point(161, 30);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new Size(536, 442);
            this.panelControl2.TabIndex = 5;
            this.panelControl2.MouseUp += new MouseEventHandler(this.panelControl2_MouseUp);
            // 
            // label_ActData2
            // 
            this.label_ActData2.Appearance.BackColor = Color.Transparent;
            this.label_ActData2.Appearance.ForeColor = Color.Black;
            this.label_ActData2.Appearance.Options.UseBackColor = true;
            this.label_ActData2.Appearance.Options.UseForeColor = true;
            this.label_ActData2.Data = null;
            this.label_ActData2.Location = new Point(79, 104);
            this.label_ActData2.Name = "label_ActData2";
            this.label_ActData2.Size = new Size(30, 13);
            this.label_ActData2.TabIndex = 2;
            this.label_ActData2.Text = "Empty";
            // 
            // pnL_MovableResizablePanel2
            // 
            this.pnL_MovableResizablePanel2.BackColor = SystemColors.ActiveCaption;
            this.pnL_MovableResizablePanel2.BorderStyle = BorderStyle.FixedSingle;
            this.pnL_MovableResizablePanel2.Editable = true;
            this.pnL_MovableResizablePanel2.FinImage = null;
            this.pnL_MovableResizablePanel2.Location = new Point(164, 32);
            this.pnL_MovableResizablePanel2.MinimumSize = new Size(30, 30);
            this.pnL_MovableResizablePanel2.Name = "pnL_MovableResizablePanel2";
            this.pnL_MovableResizablePanel2.Size = new Size(273, 194);
            this.pnL_MovableResizablePanel2.TabIndex = 1;
            this.pnL_MovableResizablePanel2.MouseUp += new MouseEventHandler(this.pnL_MovableResizablePanel2_MouseUp);
            // 
            // pnL_MovableResizablePanel1
            // 
            this.pnL_MovableResizablePanel1.BackColor = SystemColors.ActiveCaption;
            this.pnL_MovableResizablePanel1.BorderStyle = BorderStyle.FixedSingle;
            this.pnL_MovableResizablePanel1.Editable = true;
            this.pnL_MovableResizablePanel1.FinImage = null;
            this.pnL_MovableResizablePanel1.Location = new Point(39, 201);
            this.pnL_MovableResizablePanel1.MinimumSize = new Size(30, 30);
            this.pnL_MovableResizablePanel1.Name = "pnL_MovableResizablePanel1";
            this.pnL_MovableResizablePanel1.Size = new Size(273, 194);
            this.pnL_MovableResizablePanel1.TabIndex = 0;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.treeList1);
            this.panelControl3.Dock = DockStyle.Left;
            this.panelControl3.Location = new Point(0, 30);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new Size(161, 442);
            this.panelControl3.TabIndex = 6;
            // 
            // treeList1
            // 
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.L});
            this.treeList1.Dock = DockStyle.Fill;
            this.treeList1.Location = new Point(2, 2);
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.OptionsDragAndDrop.ExpandNodeOnDrag = false;
            this.treeList1.Size = new Size(157, 438);
            this.treeList1.TabIndex = 0;
            this.treeList1.DragEnter += new DragEventHandler(this.treeList1_DragEnter);
            this.treeList1.MouseDown += new MouseEventHandler(this.treeList1_MouseDown);
            this.treeList1.MouseMove += new MouseEventHandler(this.treeList1_MouseMove);
            this.treeList1.MouseUp += new MouseEventHandler(this.treeList1_MouseUp);
            // 
            // L
            // 
            this.L.AllowIncrementalSearch = false;
            this.L.Caption = "Name";
            this.L.FieldName = "dName";
            this.L.Name = "L";
            this.L.OptionsColumn.AllowEdit = false;
            this.L.OptionsColumn.AllowFocus = false;
            this.L.OptionsColumn.AllowMove = false;
            this.L.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.L.OptionsColumn.AllowSize = false;
            this.L.OptionsColumn.AllowSort = false;
            this.L.OptionsColumn.ReadOnly = true;
            this.L.Visible = true;
            this.L.VisibleIndex = 0;
            // 
            // PNL_Topology
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.panelControl3);
            this.Controls.Add(this.panelControl1);
            this.Name = "PNL_Topology";
            this.Size = new Size(697, 472);
            this.Load += new EventHandler(this.PNL_Topology_Load);
            ((ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((ISupportInitialize)(this.treeList1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Lets Fill and initFill re-enter themselves through Control.Invoke on the UI thread.
        /// </summary>
        private delegate void MsgDelegate(Msg Mes);
    }
}
