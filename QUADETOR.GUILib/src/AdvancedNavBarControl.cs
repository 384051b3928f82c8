/*
 * A DevExpress NavBarControl subclass that lets the user drag a group caption to reorder groups,
 * drag just below a group to change its client height, toggle a group's expansion with a delayed
 * single click, and switch between two skin paint styles with a double click. MouseDown picks the
 * mode from two hit tests five pixels apart and records the group and pointer position. MouseMove
 * applies the drag using the position change stored in oldP. MouseUp ends the drag and, after a
 * caption press, starts the timer so the toggle waits out the double-click time. A later press
 * cancels that pending toggle, while pointer movement fires it at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraNavBar;


namespace QUADETOR.GUILib
{
    public class AdvancedNavBarControl : NavBarControl
    {
        /// <summary>
        /// Last pointer position from MouseDown, or from MouseMove while a group is selected; the
        /// resize step uses the Y difference from it.
        /// </summary>
        private Point oldP;
        /// <summary>
        /// The group being moved or resized, or waiting for its delayed expand toggle; MouseUp
        /// clears it unless a toggle is pending.
        /// </summary>
        private NavBarGroup selNbg;
        private bool MoveGroup = false;
        private bool ResizeGroup = false;
        /// <summary>
        /// Set when a caption is pressed and cleared once the pointer leaves that caption;
        /// timer_Tick toggles Expanded only while it is true.
        /// </summary>
        private bool expand = false;
        private IContainer components;
        /// <summary>
        /// Ticks once after the interval that MouseUp sets to the double-click time, replacing the
        /// 200 set in InitializeComponent.
        /// </summary>
        private Timer timer;

        public AdvancedNavBarControl()
        {
            InitializeComponent();

            this.MouseMove += new MouseEventHandler(navBarControl1_MouseMove);
            this.MouseUp += new MouseEventHandler(navBarControl1_MouseUp);
            this.MouseDown += new MouseEventHandler(navBarControl1_MouseDown);
            this.MouseLeave += new EventHandler(navBarControl1_MouseLeave);

            Appearance.GroupHeaderHotTracked.ForeColor = Color.Black;
            Appearance.GroupHeaderHotTracked.Font = new Font(Appearance.GroupHeaderHotTracked.Font, FontStyle.Bold);
            Appearance.GroupHeaderPressed.ForeColor = Color.Blue;
        }

        void navBarControl1_MouseMove(object sender, MouseEventArgs e)
        {
            // While a toggle is pending, any real movement runs the tick now instead of waiting
            // for the timer.
            if (timer.Enabled)
            {
                if (oldP.X != e.X || oldP.Y != e.Y)
                {
                    timer_Tick(null, null);
                }
            }
            if (DesignMode) return;

            NavBarControl nbc = sender as NavBarControl;
            Cursor = GetCursor(e.Location, nbc);

            if (selNbg != null)
            {
                selNbg.NavBar.BeginUpdate();
                if (ResizeGroup)
                {
                    // Adds the vertical change since the last event: oldP.Y 100 and e.Y 112 grow
                    // the height by 12, with a floor of 25.
                    selNbg.GroupClientHeight += e.Y - oldP.Y;
                    if (selNbg.GroupClientHeight < 25)
                    {
                        selNbg.GroupClientHeight = 25;
                    }
                }
                if (MoveGroup && nbc != null)
                {
                    NavBarHitInfo nChi = nbc.CalcHitInfo(e.Location);
                    // Dragging off the pressed caption collapses the group and cancels the pending
                    // toggle, so a drag does not end in a toggle.
                    if (nChi == null || nChi.Group != selNbg || nChi.InGroupCaption == false)
                    {
                        selNbg.Expanded = false;
                        expand = false;
                    }

                    if (nChi != null)
                    {
                        int iCurr = nbc.Groups.IndexOf(selNbg);
                        int iDest = -1;

                        // Below the last group no group is hit, so a probe 10 pixels higher checks
                        // whether the pointer sits under the last group or in empty space; either
                        // case targets one past the end, and any other case leaves iDest at -1 and
                        // nothing moves.
                        if (nChi.Group == null)
                        {
                            Point p = e.Location;
                            p.Y -= 10;
                            NavBarHitInfo nChi2 = nbc.CalcHitInfo(p);
                            if ((nChi2.Group == nbc.Groups[nbc.Groups.Count - 1]) || (nChi2.Group == null))
                            {
                                iDest = nbc.Groups.Count;
                            }
                        }
                        else
                        {
                            iDest = nbc.Groups.IndexOf(nChi.Group);
                        }
                        if ((iDest >= 0) && (iCurr >= 0) && (iDest != iCurr))
                        {
                            // With groups A, B, C and A dragged onto C, iCurr 0 and iDest 2 give
                            // Move(0, 1); the past-the-end index 3 becomes 2.
                            if (iDest >= 1) iDest--;
                            nbc.Groups.Move(iCurr, iDest);
                        }
                    }
                }
                // BeginUpdate and EndUpdate wrap both the resize and the move in one batch per
                // mouse event.
                selNbg.NavBar.EndUpdate();

                oldP = e.Location;
            }
        }

        /// <summary>
        /// Uses the same hit tests as MouseDown so the cursor shows what a press here would start,
        /// but it also requires the upper group to be expanded before showing HSplit.
        /// </summary>
        Cursor GetCursor(Point p, NavBarControl navbar)
        {

            if (MoveGroup)
            {
                return Cursors.Hand;
            }
            else
            {
                if (ResizeGroup)
                {
                    return Cursors.HSplit;
                }
                else
                {
                    if (navbar == null)
                    {
                        return Cursors.Default;
                    }
                    NavBarHitInfo nChi = navbar.CalcHitInfo(p);

                    p.Y -= 5;
                    NavBarHitInfo nChi2 = navbar.CalcHitInfo(p);

                    if (nChi2.InGroup && nChi.Group != nChi2.Group && nChi2.Group.Expanded)
                    {
                        return Cursors.HSplit;
                    }
                    else
                    {
                        if (nChi.InGroupCaption)
                        {
                            return Cursors.Hand;
                        }
                    }
                }
            }
            return Cursors.Default;
        }

        /// <summary>
        /// Ends any drag but leaves selNbg and expand as they are.
        /// </summary>
        void navBarControl1_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
            MoveGroup = false;
            ResizeGroup = false;
        }

        /// <summary>
        /// A caption press arms the timer and keeps selNbg until the tick; any other release drops
        /// the selection.
        /// </summary>
        void navBarControl1_MouseUp(object sender, MouseEventArgs e)
        {
            MoveGroup = false;
            ResizeGroup = false;
            if (expand)
            {
                timer.Interval = SystemInformation.DoubleClickTime;
                timer.Enabled = true;
            }
            else
            {
                selNbg = null;
            }
        }
        /// <summary>
        /// Also called directly from MouseMove with null arguments, which it does not use; it
        /// toggles at most once, then disarms.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            if (expand && selNbg != null)
            {
                selNbg.Expanded = !selNbg.Expanded;
            }
            expand = false;
            timer.Enabled = false;
        }
        void navBarControl1_MouseDown(object sender, MouseEventArgs e)
        {
            if (DesignMode) return;

            // Any press cancels a pending toggle, so the second click of a double click does not
            // toggle the group.
            timer.Enabled = false;
            expand = false;
            // A double click flips between the two skin style names and expands the group under
            // the pointer, if there is one.
            if (e.Clicks == 2)
            {
                NavBarControl nbc = sender as NavBarControl;
                if (nbc != null)
                {
                    NavBarHitInfo nChi = (sender as NavBarControl).CalcHitInfo(e.Location);
                    if (nbc.PaintStyleName == "SkinExplorerBarView")
                    {
                        nbc.PaintStyleName = "SkinNavigationPane";
                    }
                    else
                    {
                        nbc.PaintStyleName = "SkinExplorerBarView";
                    }
                    if (nChi.Group != null)
                    {
                        nChi.Group.Expanded = true;
                    }
                }
            }
            else
            {
                if (e.Button == MouseButtons.Left)
                {
                    Point p = e.Location;
                    NavBarControl nbc = sender as NavBarControl;
                    if (nbc != null)
                    {
                        NavBarHitInfo nChi = nbc.CalcHitInfo(p);
                        p.Y -= 5;
                        NavBarHitInfo nChi2 = nbc.CalcHitInfo(p);

                        // A press whose point 5 pixels higher lies in a different group starts
                        // resizing that upper group; otherwise a press on a caption starts a move
                        // and arms the toggle.
                        ResizeGroup = nChi2.InGroup && nChi.Group != nChi2.Group;
                        MoveGroup = !ResizeGroup && nChi.InGroupCaption;
                        if (ResizeGroup)
                        {
                            selNbg = nChi2.Group;
                        }
                        else
                        {
                            if (MoveGroup)
                            {
                                selNbg = nChi.Group;
                                expand = true;
                            }
                        }
                    }
                }
            }
            // Stored for every press so the first MouseMove delta is measured from the press
            // point.
            oldP = e.Location;
        }
        /// <summary>
        /// The components container owns the timer, so disposing it also disposes the timer.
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
        /// Creates the timer inside components, wires its Tick event and sets the expanded
        /// navigation-pane width to 140.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // timer
            this.timer.Interval = 200;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // AdvancedNavBarControl
            this.OptionsNavPane.ExpandedWidth = 140;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
