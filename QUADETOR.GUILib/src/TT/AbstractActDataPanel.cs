/*
 * Base user control for the actual-data panels hosted by ActDataPanelManaged. Initialize stores
 * the device manager, the host panel and the data container. GetGroupControls then gathers the
 * enabled group boxes, both those placed directly on the control and those one level down inside
 * tab pages, sorts them by TabIndex, and records each one's caption, anchor, location and size in
 * listInfo. UpdateInfo later compares that record with the live groups to restore anchors and to
 * shift children when a caption is shown or hidden. Enabling or disabling a collected group is
 * passed on to the host panel, and GetPhaseIndex maps a quantity name to an index from the
 * characters it contains.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using QUADETOR.GUILib.TT.Act_Data;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QUADETOR.GUILib.TT
{
    /// <summary>
    /// Abstraktní třída pro okrádání dialogů
    /// </summary>
    public partial class AbstractActDataPanel : XtraUserControl
    {
        protected static readonly ILog log = LogManager.GetLogger(typeof(AbstractActDataPanel));

        /// <summary>
        /// Set by Initialize and null until then.
        /// </summary>
        public QUADETOR.Lib.DeviceManager devM;
        /// <summary>
        /// Host panel, which must be set through Initialize before any collected group changes its
        /// Enabled state, because the EnabledChanged handler calls into it.
        /// </summary>
        public ActDataPanelManaged actPanel;
        public SmpActDataC ActDataC;

        public List<GroupControl> list;

        /// <summary>
        /// Holds one entry per group from the last GetGroupControls call, in the same sorted order.
        /// UpdateInfo works only from this list, so it does nothing until groups have been
        /// collected.
        /// </summary>
        public List<GroupInfo> listInfo = new List<GroupInfo>();
        
        /// <summary>
        /// Layout snapshot of a group taken when it is collected. UpdateInfo rewrites ShowCaption
        /// each time it applies a caption change, so the field holds the caption state the children
        /// were last shifted for.
        /// </summary>
        public class GroupInfo
        {
            public bool ShowCaption;
            public GroupControl gc;
            public AnchorStyles anchor;
            public Point location = new Point(0, 0);
            public Size size = new Size(0, 0);
            public GroupInfo(GroupControl gc)
            {
                this.gc = gc;
                ShowCaption = gc.ShowCaption;
                anchor = gc.Anchor;
                location = gc.Location;
                size = gc.Size;
            }
        }

        public Color[] colors = new Color[] { 
                            Color.FromArgb(255, 230, 230), Color.FromArgb(225, 255, 225), Color.FromArgb(230, 230, 255),
                            Color.LightCyan, Color.LightYellow,
                            Color.FromArgb(255, 232, 210), Color.FromArgb(230, 255, 214),
        Color.FromArgb(210, 232, 255), Color.FromArgb(210, 255, 242)};

        public Color[] colors2 = new Color[] { Color.FromArgb(255, 255, 224), Color.FromArgb(235, 235, 204) }; // důležité jscreeny

        public Color[] colors3 = new Color[] { Color.Red, Color.Green, Color.Blue, Color.Black,
                            Color.Orange, Color.LightGreen, Color.LightBlue, Color.Gray };

        public Color[] colors4 = new Color[] { 
                            Color.Red, Color.Green, Color.Blue, Color.FromArgb(0, 200, 200), 
                            Color.Red, Color.Green, Color.Blue, Color.DarkCyan,
                            Color.Orange ,Color.LightGreen , Color.LightBlue , Color.Cyan};

        public AbstractActDataPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Virtual so derived panels can extend it; the base only stores the three references for
        /// later use by the event handler and by subclasses.
        /// </summary>
        public virtual void Initialize(QUADETOR.Lib.DeviceManager devM, ActDataPanelManaged actPanel, SmpActDataC ActDataC)
        {
            this.devM = devM;
            this.actPanel = actPanel;
            this.ActDataC = ActDataC;
        }

        /// <summary>
        /// Rebuilds both list and listInfo from scratch on each call. Only the direct children of
        /// the control and of each tab page are searched; a group nested deeper is not collected.
        /// </summary>
        public virtual List<GroupControl> GetGroupControls()
        {
            List<GroupControl> list = new List<GroupControl>();
            this.list = list;
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is GroupControl && Controls[i].Enabled)
                    list.Add(Controls[i] as GroupControl);

                if (Controls[i] is XtraTabControl)
                {
                    XtraTabControl tab = Controls[i] as XtraTabControl;
                    for (int t = 0; t < tab.TabPages.Count; t++)
                    {
                        for (int j = 0; j < tab.TabPages[t].Controls.Count; j++)
                        {
                            if (tab.TabPages[t].Controls[j] is GroupControl && tab.TabPages[t].Controls[j].Enabled)
                            {
                                // The owning tab page is kept in the group's Tag, so a caller can
                                // tell which page holds the group.
                                tab.TabPages[t].Controls[j].Tag = tab.TabPages[t];
                                list.Add(tab.TabPages[t].Controls[j] as GroupControl);
                            }
                        }
                    }
                }
            }
            // List.Sort is not stable, so groups that share a TabIndex keep no guaranteed relative
            // order.
            list.Sort(SortByTabIndex);

            listInfo.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                // Ties the group's later Enabled changes to the host panel and takes the layout
                // snapshot in the same sorted order as the list.
                list[i].EnabledChanged += AbstractActDataPanel_EnabledChanged;
                listInfo.Add(new GroupInfo(list[i]));
            }

                return list;
        }

        private void AbstractActDataPanel_EnabledChanged(object sender, EventArgs e)
        {
            GroupControl gc = sender as GroupControl;
            if (gc == null)
                return;
            // The matching panel is shown or hidden according to the group's new Enabled value.
            actPanel.MakePanelVisible(gc, gc.Enabled);
        }

        private int SortByTabIndex(GroupControl A, GroupControl B)
        {
            if (A.TabIndex == B.TabIndex)
                return 0;
            if (A.TabIndex < B.TabIndex)
                return -1;
            return 1;
        }
        /// <summary>
        /// Empty in the base; derived panels override it to refresh their controls from new data.
        /// </summary>
        public virtual void UpdateData(SmpActDataC data)
        {
            
        }

        public virtual void SetSetup(ActDataPanelManaged.TT_SaveSetup setup)
        {

        }

        public void UpdateInfo()
        {
            foreach (GroupInfo info in listInfo)
            {
                // Docked groups are sized by their dock, so only undocked groups get their
                // recorded anchor back.
                if (info.gc.Dock == DockStyle.None)
                    info.gc.Anchor = info.anchor;

                if (info.ShowCaption != info.gc.ShowCaption) // Zmena velikosti - panel nebude videt akorat gui
                {
                    info.ShowCaption = info.gc.ShowCaption;

                    // Hiding the caption frees 18 pixels at the top. A child at Top 25 moves to 7,
                    // and a bottom-anchored child also grows by 18 so its bottom edge stays in
                    // place. Showing the caption again reverses both steps.
                    if (info.gc.ShowCaption == false)
                    {
                        foreach (Control c in info.gc.Controls)
                        {
                            c.Top -= 18;
                            if ((c.Anchor & AnchorStyles.Bottom) == AnchorStyles.Bottom)
                                c.Height += 18;
                        }
                    }
                    else
                    {
                        foreach (Control c in info.gc.Controls)
                        {
                            c.Top += 18;
                            if ((c.Anchor & AnchorStyles.Bottom) == AnchorStyles.Bottom)
                                c.Height -= 18;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Checks run in a fixed order and the first match wins. A name starting with "3" returns 8
        /// before any other test. Pair checks come before single digits, so "U31" gives 2 rather
        /// than the 0 its "1" would give. "I2" gives 1, "N" maps to 3 (the same as "4"), and a name
        /// with no match gives -1.
        /// </summary>
        internal int GetPhaseIndex(String name)
        {
            if(name.StartsWith("3"))
                return 8;

            if (name.Contains("12"))
                return 0;
            if (name.Contains("23"))
                return 1;
            if (name.Contains("31"))
                return 2;
            
            if(name.Contains("1"))
                return 0;
            if (name.Contains("2"))
                return 1;
            if (name.Contains("3"))
                return 2;
            if(name.Contains("4"))
                return 3;
            if(name.Contains("5"))
                return 4;
            if(name.Contains("6"))
                return 5;
            if(name.Contains("7"))
                return 6;
            if(name.Contains("8"))
                return 7;
            if (name.Contains("N"))
                return 3;// neutrál
            return -1;
        }
    }
}
