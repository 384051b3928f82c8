/*
 * Builds the data panels and hosts them in dock panels, re-points dock-panel fields at the
 * manager's own panels, saves and restores the dock layout, and moves between or closes tabbed
 * panels. It also keeps the recent-files nav bar in sync with registry changes made by other
 * instances, and handles dropped .cea files through a context menu. Most methods share
 * dockManager1, while panel_File and panelLayoutId link SavePanels with restorePanels. CMFile.Tag
 * carries the dropped file list from MainForm_DragDrop to the three menu handlers. The resizing,
 * ow and oh fields link the resize and move handlers so that drawing is suspended only while the
 * window is being resized.
 */
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.Utils.VisualEffects;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Base;
using DevExpress.XtraBars.Docking2010.Docking;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Widget;
using DevExpress.XtraDiagram;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraNavBar;
using DevExpress.XtraWizard;
using ENVIS.App.UI_panels;
using ENVIS.Business;
using ENVIS.DAL;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT;
using QUADETOR.GUILib.TT.Reports;
using QUADETOR.Lib;
using QUADETOR.Security;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Win32;
using ResGraphics;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Security.Principal;
using System.Windows.Forms;

namespace ENVIS.App
{
    public partial class MainForm : Form
    {
        #region Prvky předělané z Data2 na reálný panel s daty

        /// <summary>
        /// Creates each data panel and places it in the control container of its dock panel, then
        /// publishes the list that PanelWithDataNavig uses. Most constructors take this form and a
        /// name string, which identifies the panel. Calling this again creates new panel instances
        /// and replaces PanelsList.
        /// </summary>
        private void AddPanelsControls()
        {
            panelArcJaltaro = new PanelArchivElektromeru(this, "Jaltaro", new ArchDescriptionDB(SmpArchiveTypes.Jaltaro));
            dockPanelJaltaro.Controls.Add(panelArcJaltaro);
            panelPQEvents = new PanelPQEvents(this, "PQEvents");
            dockPanelPQEvents.Controls.Add(panelPQEvents);
            panelLog = new PanelLOG(this, "Log");
            dockPanelLog.Controls.Add(panelLog);
            panelMProfile = new PanelProfily(this, true, "MProfile");
            dockPanelProfil.Controls.Add(panelMProfile);
            // dockPanelProfil hosts two panels; this one is hidden, so the panel added just before
            // it is the one shown at first.
            panelSProfile = new PanelProfily(this, false, "SProfile");
            dockPanelProfil.Controls.Add(panelSProfile);
            panelSProfile.Visible = false;
            panelPQMain = new PanelPQMain(this, "PQMain");
            dockPanelPQMain.Controls.Add(panelPQMain);
            panelMain = new PanelMain(this, "Main");
            dockPanelMain.Controls.Add(panelMain);
            // panelDataNavig is created but not added to any dock panel in this method.
            panelDataNavig = new PanelDataNavig(this);
            panelPQweek = new SmpPqWeekPanel();
            dockPanelPQWeek.Controls.Add(panelPQweek);

            // Routes the week panel's grid cell clicks, its Evaluate event and its export menu
            // item to handlers on this form.
            panelPQweek.advBandedGridView1.RowCellClick += new RowCellClickEventHandler(this.advBandedGridView1_RowCellClick);
            panelPQweek.Evaluate += new EventHandler<SmpPqWeekPanel.EvaluateEventArgs>(panelPQweek_Evaluate);
            panelPQweek.exportToolStripMenuItem.Click += new EventHandler(this.exportToolStripMenuItem_Click);
            panelPQWave = new PanelPQWave(this, "PQOscilogram");
            dockPanelPQWave.Controls.Add(panelPQWave);
            panelPQEventTrend = new PanelPQHalfWave("PQTrend");
            dockPanelPQHalfWaves.Controls.Add(panelPQEventTrend);
            panelPmax = new PanelPmax(this, "PMax");
            dockPanelPmax.Controls.Add(panelPmax);
            panelSMZMain = new PanelSMZArchive(this, (byte)0, "SMZMain");
            dockPanelSMZMain.Controls.Add(panelSMZMain);
            // dockPanelSMZMProflie hosts this panel and the next one; this one is hidden, and the
            // one added after it stays visible.
            panelSMZSProfile = new PanelSMZArchive(this, (byte)1, "SMZMProfile");
            dockPanelSMZMProflie.Controls.Add(panelSMZSProfile);
            panelSMZSProfile.Visible = false;
            panelSMZMProfile = new PanelSMZArchive(this, (byte)2, "SMZSProfile");
            dockPanelSMZMProflie.Controls.Add(panelSMZMProfile);
            panelSMZJaltaro = new PanelArchivElektromeru(this, "SMZJaltaro", new ArchDescriptionDB(
                (byte)6, CIdentification.SMZ));
            dockPanelSMZJaltaro.Controls.Add(panelSMZJaltaro);

            panelSml = new PanelSml(this, "SML");
            dockPanelSML.Controls.Add(panelSml);

            panelNovar = new PanelSml(this, new ArchDescriptionDB((byte)0, CIdentification.NOVAR), "Novar");
            dockPanelNovar.Controls.Add(panelNovar);

            panelPA33 = new PanelSml(this, new ArchDescriptionDB((byte)0, CIdentification.PA33), "PA33");
            dockPanelPA33.Controls.Add(panelPA33);

            panelNRC = new PanelSml(this, new ArchDescriptionDB((byte)0, CIdentification.NRC), "NRC");
            dockPanelNRC.Controls.Add(panelNRC);

            panelSMD = new PanelSml(this, new ArchDescriptionDB((byte)0, CIdentification.SMD), "SMD");
            dockPanelSMD.Controls.Add(panelSMD);

            panelHDO = new PanelSml(this, new ArchDescriptionDB(SmpArchiveTypes.HDO), "HDO");
            dockPanelHDO.Controls.Add(panelHDO);

            panelRawWave = new PanelRawWave(this, "RawWave");
            dockPanelRawWave.Controls.Add(panelRawWave);

            // panelLog4Net is added as it is; it is not constructed in this method.
            dockPanelLog4Net.Controls.Add(panelLog4Net);

            panelUni = new PanelUni("UNI", this, true);
            dockPanelUni.Controls.Add(panelUni);

            panelUniJaltaro = new PanelUni("UNIJaltaro", this, false);
            dockPanelUniJaltaro.Controls.Add(panelUniJaltaro);

            panelUniLog = new PanelUni("UNILog", this, false);
            dockPanelUniLog.Controls.Add(panelUniLog);

            panelUniGO = new PanelGOUni(this);
            dockPanelUniWave.Controls.Add(panelUniGO);

            panelUniPQMain = new PanelUniPQMain("UNIPQMain", this, false);
            dockPanelUniPQMain.Controls.Add(panelUniPQMain);

            panelUniPQEvent = new PanelUni("UNIPQEvent", this, false);
            dockPanelUniPQEvent.Controls.Add(panelUniPQEvent);

            panelUniHistogram = new PanelUniHistogram("UNIHistogram", this, false);
            dockPanelUniHistogram.Controls.Add(panelUniHistogram);

            // Interval is set in the object initializer, so it takes effect after the constructor
            // has run with its own arguments.
            panelUniUnbalance = new PanelGOUni(this, (byte)15, "Vdip", false, 3600, false)
            {
                Interval = 15
            };
            dockPanelUniUnbalance.Controls.Add(panelUniUnbalance);

            panelUniELog = new PanelUni("UNIELog", this, false);
            dockPanelUniElog.Controls.Add(panelUniELog);

            panelUniTrend = new PanelGOUni(this, (byte)17, "Trend", true, 3600, false)
            {
                Interval = 1
            };
            dockPanelUniTrend.Controls.Add(panelUniTrend);

            panelUniSprofile = new PanelUni("UNISprofile", this, false);
            dockPanelUniSprofile.Controls.Add(panelUniSprofile);

            panelUniMprofile = new PanelUni("UNIMprofile", this, false);
            dockPanelUniMprofile.Controls.Add(panelUniMprofile);

            panelUniMaxMin = new PanelUni("UNIMaxMin", this, false);
            dockPanelUniMaxMin.Controls.Add(panelUniMaxMin);

            // The array is assigned to a static member, so the list is shared by all panels of
            // that type. panelPQweek, panelUniGO, panelUniUnbalance, panelUniTrend and
            // panelDataNavig are not included in it.
            PanelWithDataNavig.PanelsList = new PanelWithDataNavig[] {
                panelArcJaltaro,
                panelPQEvents, panelLog, panelMProfile, panelSProfile, panelPQMain, panelMain,
                panelPQWave, panelPQEventTrend, panelPmax, panelSMZMain, panelSMZMProfile,
                panelSMZSProfile, panelSMZJaltaro, panelSml, panelNovar, panelPA33, panelUni,
                panelUniJaltaro, panelUniLog, panelUniPQMain, panelUniPQEvent, panelNRC, panelSMD, panelRawWave, panelHDO, panelUniELog, panelUniHistogram, panelUniSprofile, panelUniMprofile, panelUniMaxMin};
        }

        /// <summary>
        /// Each dock-panel field is passed by ref so that ResetPanelControl can swap the field for
        /// the panel instance the dock manager actually holds.
        /// </summary>
        private void ResetPanelsControls()
        {
            // A single try covers every call, so the first exception stops all the remaining
            // panels from being processed and is only logged.
            try
            {
                ResetPanelControl(ref dockPanelJaltaro);
                ResetPanelControl(ref dockPanelPQEvents);
                ResetPanelControl(ref dockPanelPQWave);
                ResetPanelControl(ref dockPanelLog);
                ResetPanelControl(ref dockPanelProfil);
                ResetPanelControl(ref dockPanelPQMain);
                ResetPanelControl(ref dockPanelMain);
                ResetPanelControl(ref dockPanelTree);
                ResetPanelControl(ref dockPanelCursorValue);
                ResetPanelControl(ref dockPanelCursorGraph);
                ResetPanelControl(ref dockPanelCursorsStats);
                ResetPanelControl(ref dockPanelPQWeek);
                ResetPanelControl(ref dockPanelPQHalfWaves);
                ResetPanelControl(ref dockPanelPmax);
                ResetPanelControl(ref dockPanelSMZMain);
                ResetPanelControl(ref dockPanelSMZMProflie);
                ResetPanelControl(ref dockPanelSMZJaltaro);
                ResetPanelControl(ref dockPanelSML);
                ResetPanelControl(ref dockPanelNovar);
                ResetPanelControl(ref dockPanelPA33);
                ResetPanelControl(ref dockPanelNRC);
                ResetPanelControl(ref dockPanelSMD);
                ResetPanelControl(ref dockPanelUni);
                ResetPanelControl(ref dockPanelUniJaltaro);
                ResetPanelControl(ref dockPanelUniLog);
                ResetPanelControl(ref dockPanelUniWave);
                ResetPanelControl(ref dockPanelUniPQMain);
                ResetPanelControl(ref dockPanelUniPQEvent);
                ResetPanelControl(ref dockPanelHDO);
                ResetPanelControl(ref dockPanelRawWave);
                ResetPanelControl(ref dockPanelUniHistogram);
                ResetPanelControl(ref dockPanelUniUnbalance);
                ResetPanelControl(ref dockPanelUniElog);
                ResetPanelControl(ref dockPanelUniTrend);
                ResetPanelControl(ref dockPanelUniSprofile);
                ResetPanelControl(ref dockPanelUniMprofile);
                ResetPanelControl(ref dockPanelUniMaxMin);
                ResetPanelControl(ref dockPanelTickets);
                ResetPanelControl(ref dockPanelGroupTree);
            }
            catch (Exception ex)
            {
                log.Error("Error in ResetPanelsControls", ex);
            }
        }

        /// <summary>
        /// Acts only when the panel has no DockManager. It then looks up the panel with the same ID
        /// in dockManager1. If one is found, that panel's current children are discarded, Tag is
        /// copied, this panel's children are moved into it, and the caller's field is replaced with
        /// it. If the panel is still managed, or no match exists, the field stays unchanged.
        /// </summary>
        private void ResetPanelControl(ref DockPanel panel)
        {
            DockPanel subPanel = null;
            if (panel.DockManager == null)
            {
                subPanel = dockManager1.Panels[panel.ID];
                if (subPanel != null)
                {
                    // The target is cleared first so that it does not hold both its old children
                    // and the moved ones.
                    subPanel.ControlContainer.Controls.Clear();
                    // Tag is carried over because code such as KillZombiesPanels identifies panels
                    // by their Tag.
                    subPanel.Tag = panel.Tag;
                    // Adding a control to another container removes it from this collection, so
                    // a copy of the children is enumerated instead.
                    foreach (Control c in panel.ControlContainer.Controls.Cast<Control>().ToArray())
                    {
                        subPanel.ControlContainer.Controls.Add(c);
                    }
                    // Replaces the caller's field, so later uses of dockPanelX refer to the
                    // managed panel.
                    panel = subPanel;
                }
            }
        }
        #endregion

        #region Prvky pro ukládání pohledu na panely

        /// <summary>
        /// Writes the current dock layout into a new MemoryStream held in panelStream, replacing
        /// any earlier stream. Returns true only when the save completed without an exception.
        /// </summary>
        private bool SavePanelsToMemory()
        {
            bool ret = false;

            try
            {
                panelStream = new MemoryStream();
                dockManager1.SaveLayoutToStream(panelStream);
                ret = true;
            }
            catch (Exception ex)
            {
                log.Error("Error while save DockManager", ex);
                log.Debug(ex.Message, ex);
            }
            return ret;
        }

        /// <summary>
        /// Restores the layout from panel_File only when the file exists. Then it applies the
        /// LayoutID saved in the registry, which defaults to 0. If the restore throws, the layout
        /// ID is not applied.
        /// </summary>
        private void restorePanels()
        {
            try
            {
                if (File.Exists(panel_File))
                {
                    dockManager1.RestoreLayoutFromXml(panel_File);
                    SetPanelLayoutID(RegENVIS.Read("LayoutID", 0));
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Error while restore DockManager:{0}", ex.Message));
                log.Debug("Error while restore DockManager:", ex);
            }
        }

        /// <summary>
        /// Stores the ID and copies the icon of the matching layout button onto barSPanelsLayout.
        /// IDs 0 to 3 map to barBLayout1 to barBLayout4; for example, 2 shows barBLayout3's image.
        /// Any other value is stored, but the icon is left unchanged.
        /// </summary>
        private void SetPanelLayoutID(int ID)
        {
            panelLayoutId = ID;

            if (ID == 0) { barSPanelsLayout.ImageOptions.SvgImage = barBLayout1.ImageOptions.SvgImage; return; }

            if (ID == 1) { barSPanelsLayout.ImageOptions.SvgImage = barBLayout2.ImageOptions.SvgImage; return; }

            if (ID == 2) { barSPanelsLayout.ImageOptions.SvgImage = barBLayout3.ImageOptions.SvgImage; return; }

            if (ID == 3) { barSPanelsLayout.ImageOptions.SvgImage = barBLayout4.ImageOptions.SvgImage; return; }
        }

        /// <summary>
        /// Removes every panel whose Tag equals MyTimerPanel.PanelTag, with drawing suspended
        /// during the removal.
        /// </summary>
        private void KillZombiesPanels()
        {
            try
            {
                SuspendDrawing();
                // The loop runs from the last index down to 0, because RemovePanel shrinks the
                // collection and a forward loop would skip the element after each removed one.
                for (int i = dockManager1.Panels.Count - 1; i >= 0; i--)
                {
                    if (dockManager1.Panels[i].Tag as string == MyTimerPanel.PanelTag)
                    {
                        dockManager1.RemovePanel(dockManager1.Panels[i]);
                    }
                }
                ResumeDrawing();
            }
            catch (Exception ex)
            {
                log.Debug("Error while removing MyTimerPanels", ex);
            }
        }

        /// <summary>
        /// Calls ClearAdvPanels before saving so that the layout XML reflects its result. The panel
        /// directory is created if missing. The layout goes to panel_File and panelLayoutId to the
        /// registry under LayoutID, which is where restorePanels reads both.
        /// </summary>
        private void SavePanels()
        {
            try
            {
                ClearAdvPanels();
                if (!Directory.Exists(panelDir))
                {
                    Directory.CreateDirectory(panelDir);
                }
                dockManager1.SaveLayoutToXml(panel_File);
                RegENVIS.writeInt("LayoutID", panelLayoutId);
            }
            catch (Exception ex)
            {
                log.Error("Error in backup DockManager", ex);
                log.Debug(ex.Message, ex);
            }
        }
        #endregion Prvky pro ukládání pohledu na panely

        #region Panels visibility & Order
        /// <summary>
        /// Moves the active tab within the tab container of the active panel, wrapping around at
        /// either end. Does nothing when no panel is active or the container has no active child
        /// (index below 0).
        /// </summary>
        private void MoveToNextPanel(bool prev)
        {
            DockPanel oPanel = GetActivePanel();
            if (oPanel == null) return;
            // GetActivePanel usually returns a tab, so the parent container holds the index to
            // change.
            DockPanel panel = oPanel.IsTab ? oPanel.ParentPanel : oPanel;
            if (panel != null)
            {
                int current = panel.ActiveChildIndex;
                if (current >= 0)
                {
                    if (prev)
                    {
                        if (current == 0)
                        {
                            // Backward wrap: with 3 tabs, index 0 becomes 2.
                            panel.ActiveChildIndex = panel.Count - 1;
                        }
                        else
                        {
                            panel.ActiveChildIndex--;
                        }
                    }
                    else
                    {
                        panel.ActiveChildIndex++;
                        // Reaching the end is detected when the increment does not change the
                        // index. For example, with 3 tabs at index 2, setting 3 leaves 2, so the
                        // index wraps to 0.
                        if (panel.ActiveChildIndex == current)
                        {
                            panel.ActiveChildIndex = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes the active tab, but only if its close button is enabled. Before closing, it
        /// selects a neighbouring tab so focus does not land on the tab being closed.
        /// </summary>
        private void ClosePanel()
        {
            DockPanel oPanel = GetActivePanel();
            if (oPanel != null)
            {
                if (oPanel.ActiveChild != null)
                {
                    // GetActivePanel has already descended one level; this descends one more level
                    // when the returned panel itself has an active child.
                    oPanel = oPanel.ActiveChild;
                }
                if (oPanel.Options.ShowCloseButton)
                {
                    if (oPanel.ParentPanel != null)
                    {
                        int current = oPanel.ParentPanel.ActiveChildIndex;
                        // Prefers the next tab. If the index does not change because the tab is
                        // the last one, it selects the previous tab instead. For example, when
                        // closing index 2 of 3, the index stays at 2 and then becomes 1.
                        oPanel.ParentPanel.ActiveChildIndex += 1;
                        if (oPanel.ParentPanel.ActiveChildIndex == current)
                        {
                            oPanel.ParentPanel.ActiveChildIndex -= 1;
                        }
                    }
                    oPanel.Close();
                }
            }
        }

        /// <summary>
        /// Returns the manager's active panel, or that panel's active child when it has one;
        /// returns null when no panel is active.
        /// </summary>
        private DockPanel GetActivePanel()
        {
            DockPanel panel = dockManager1.ActivePanel;

            if (panel != null && panel.ActiveChild != null) panel = panel.ActiveChild;

            return panel;
        }
        #endregion

        #region Recent files
        /// <summary>
        /// Rebuilds the recent-files items from recent.GetRecentFiles(). Items.Clear works on the
        /// whole NavBarControl, so items in its other groups are removed as well. A null array
        /// leaves the bar empty. Any exception is logged, and the bar stays in whatever partial
        /// state it reached.
        /// </summary>
        private void SetNavBarRecent(NavBarGroup nbg, RecentFiles recent)
        {
            try
            {
                NavBarControl nbc = nbg.NavBar;
                RecentFile[] rfa = recent.GetRecentFiles();
                nbc.Items.Clear();
                if (rfa != null)
                {
                    NavBarItem nbi;
                    Icon icon;
                    string sdev;

                    // Database entries share one SVG icon decoded once, before the loop.
                    SvgImage imgDB = GuiHelper.SvgFromBytes(Icons.database);
                    foreach (RecentFile rf in rfa)
                    {
                        nbi = nbg.AddItem().Item;
                        nbi.Caption = rf.ToString();
                        if (rf.isDB)
                        {
                            nbi.ImageOptions.SvgImage = imgDB;
                            nbi.Hint = nbi.Caption;
                        }
                        else
                        {
                            // File entries use the icon associated with the file name at 16 and 32
                            // pixels, and show the file name as the hint; database entries show
                            // their caption as the hint instead.
                            sdev = rf.GetFileName();
                            icon = GuiHelper.GetIcon(sdev);
                            nbi.SmallImage = GuiHelper.GetImage(icon, 16, 16);
                            nbi.LargeImage = GuiHelper.GetImage(icon, 32, 32);
                            nbi.Hint = sdev;
                        }
                        // The RecentFile is stored in Tag, because item_LinkClicked reads it back
                        // from there to open the entry.
                        nbi.Tag = rf;
                        nbi.LinkClicked += item_LinkClicked;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Unexpected", ex);
            }
        }

        private void item_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            OpenRecent(e.Link.Item.Tag as RecentFile);
        }

        /// <summary>
        /// Creates a WMI watcher for changes to the RecentFiles value under the current user's
        /// ENVIS key in HKEY_USERS, where the user's key is named by the SID. The watcher is only
        /// created and subscribed here; it delivers events only after its Start method is called.
        /// </summary>
        private void InitRegWatcher()
        {
            try
            {
                //Zachycení událost změny v registru, které jsou sděleny z jiné instance EnvisApp
                WindowsIdentity wi = WindowsIdentity.GetCurrent();
                // Backslashes are doubled for WQL string escaping. The C# literal {0}\\\\{1}
                // becomes {0}\\{1} in the query, which WQL reads as SID\key, and each backslash in
                // EnvisRegKey is doubled in the same way.
                WqlEventQuery wql = new WqlEventQuery(string.Format("SELECT * FROM RegistryValueChangeEvent "
                 + "WHERE Hive='HKEY_USERS' "
                 + "AND (KeyPath='{0}\\\\{1}' AND ValueName='{2}')",
                 wi.User.Value,
                 RegENVIS.EnvisRegKey.Replace("\\", "\\\\"),
                 "RecentFiles"));

                wRecent = new ManagementEventWatcher(wql);
                wRecent.EventArrived += new EventArrivedEventHandler(wRecent_EventArrived);
            }
            catch (Exception ex)
            {
                log.Error("Error in Registry watcher", ex);
            }
        }

        /// <summary>
        /// Management events are raised on a thread other than the UI thread, so the nav bar is
        /// rebuilt through SetNavBarRecentDel. The value name is checked again before rebuilding.
        /// </summary>
        private void wRecent_EventArrived(object sender, EventArrivedEventArgs e)
        {
            try
            {
                if (e.NewEvent.Properties["ValueName"].Value.ToString() == "RecentFiles")
                {
                    SetNavBarRecentDel(panelDashboard.nbgRecentOpened, RecentFiles);
                }
            }
            catch (Exception ex)
            {
                log.Error("Error in Registry watcher", ex);
            }
        }

        /// <summary>
        /// Invoke runs SetNavBarRecent on the form's UI thread and blocks the calling thread until
        /// it finishes.
        /// </summary>
        private void SetNavBarRecentDel(NavBarGroup nbg, RecentFiles rf)
        {
            SimpleDelegate sd = delegate ()
            {
                SetNavBarRecent(nbg, rf);
            };

            this.Invoke(sd);
        }
        #endregion
     
        #region principal buttons
        /// <summary>
        /// Starts the online client executable from the application's startup folder, and shows a
        /// warning naming the module and its path when ExecuteModule returns false.
        /// </summary>
        private void bbEOnlineClient_ItemClick(object sender, ItemClickEventArgs e)
        {
            string sModuleName = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "ENVIS.Online Client.exe");
            if (!EnvisFacade.Instance.ExecuteModule(sModuleName, null))
            {
                AdvancedMessageBox.Show(string.Format(Resources.GlobalTR.Num0ExecutionFailedFor1, "ENVIS.Online Client", sModuleName),
                Resources.GlobalTR.Warning, MessageBoxButtons.OK,
                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }
        #endregion Principal buttons

        /// <summary>
        /// Puts panelTree into wizard mode and shows the report wizard modally with it. The
        /// wizard's exceptions are logged and not rethrown. Afterwards, panelTree is restored to
        /// Fill docking and normal mode, is added back to its original parent if the wizard left it
        /// elsewhere, and has its InstrumentListSelectionChanged callback reset to null.
        /// </summary>
        public void ReportWizard(string settingXML, string saveDesc, MainInputForm.SaveChanges saveChanges)
        {
            // The parent is captured before the wizard opens, so panelTree can be returned to it
            // afterwards.
            Control parent = panelTree.Parent;
            //open Report Wizard instead of user control
            panelTree.SetWizardMode(true);
            try
            {
                new ReportWizard(panelTree, dataSource, dockManager1, settingXML, saveDesc, saveChanges, panelTree.ValueListBack).ShowDialog(this);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
            panelTree.Dock = DockStyle.Fill;
            panelTree.SetWizardMode(false);
            if (parent != panelTree.Parent)
            {
                parent.Controls.Add(panelTree);
            }
            panelTree.InstrumentListSelectionChanged = null;
        }
        /// <summary>
        /// Opens the wizard with no settings XML, description or save callback.
        /// </summary>
        public void ReportWizard()
        {
            ReportWizard(null, null, null);
        }

        #region filedrop
        /// <summary>
        /// Collects dropped paths whose extension is exactly ".cea", a case-sensitive comparison,
        /// so ".CEA" is skipped. The list is stored in CMFile.Tag for the menu handlers, even when
        /// it is empty. If any files remain, the menu tooltips are set and the context menu is
        /// shown at the cursor.
        /// </summary>
        public void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            DataObject da = e.Data as DataObject;
            if (da == null) return;

            StringCollection sc = da.GetFileDropList();
            if (sc == null || sc.Count <= 0) return;

            List<string> lstOpen = new List<string>();

            foreach (string fn in sc)
            {
                FileInfo oFileInfo = new FileInfo(fn);
                if (oFileInfo.Extension == ".cea")
                {
                    lstOpen.Add(fn);
                }
            }
            CMFile.Tag = lstOpen;
            if (lstOpen.Count > 0)
            {
                string filename = Path.GetFileName(lstOpen[0]);
                openToolStripMenuItem.ToolTipText = string.Format(Resources.GlobalTR.Open0InActualWindow, filename);
                // A single file is named in the tooltips; for several files, the text comes from
                // GetPadString with "File" and the count.
                if (lstOpen.Count == 1)
                {
                    openInNewAppInstanceToolStripMenuItem.ToolTipText = string.Format(Resources.GlobalTR.Open0InNewWindow, filename);
                    importToolStripMenuItem.ToolTipText = string.Format(Resources.GlobalTR.Import0IntoCurrentDatabase1, filename, SourceText);
                }
                else
                {
                    string filenames = QUADETOR.Structures.ReportInterval.GetPadString("File", lstOpen.Count);
                    openInNewAppInstanceToolStripMenuItem.ToolTipText = string.Format(Resources.GlobalTR.Open0InNewWindows, filenames);
                    importToolStripMenuItem.ToolTipText = string.Format(Resources.GlobalTR.Import0IntoCurrentDatabase1, filenames, SourceText);
                }
                // Import is offered only when the current data source is a DBDataSource.
                importToolStripMenuItem.Visible = dataSource is DBDataSource;
                CMFile.Show(Cursor.Position);
                CMFile.BringToFront();
            }
        }
        #endregion FILEDROP

        #region Drag and drop support
        /// <summary>
        /// Sets the Link effect as soon as one ".cea" path is found. Otherwise, the effect is left
        /// as it was, so drops that contain no .cea file are not accepted through this handler.
        /// </summary>
        public void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            DataObject da = e.Data as DataObject;

            if (da == null) return;

            StringCollection sc = da.GetFileDropList();
            if (sc == null || sc.Count <= 0) return;

            foreach (string fn in sc)
            {
                FileInfo oFileInfo = new FileInfo(fn);
                if (oFileInfo.Extension == ".cea")
                {
                    e.Effect = DragDropEffects.Link;
                    return;
                }
            }
        }

        /// <summary>
        /// Opens only the first dropped file, in the current window.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<string> lstOpen = CMFile.Tag as List<string>;
            if (lstOpen == null || lstOpen.Count <= 0) return;

            OpenFile(lstOpen[0]);
        }

        /// <summary>
        /// Starts one new application instance for each dropped file. The path is quoted so that
        /// paths with spaces arrive as a single argument. Failures returned by ExecuteModule are
        /// not reported here.
        /// </summary>
        private void openInNewAppInstanceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<string> lstOpen = CMFile.Tag as List<string>;
            if (lstOpen == null || lstOpen.Count <= 0) return;

            foreach (string fn in lstOpen)
            {
                EnvisFacade.Instance.ExecuteModule(System.Windows.Forms.Application.ExecutablePath, string.Concat(@"""", fn, @""""));
            }
        }

        /// <summary>
        /// Hands all dropped files to panelTree for import into the current database.
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<string> lstOpen = CMFile.Tag as List<string>;
            if (lstOpen == null || lstOpen.Count <= 0) return;

            panelTree.Import(lstOpen);
        }
        #endregion Drag and drop support

        #region PhasesManager
        /// <summary>
        /// Opens the phase dialog for the first selected measurement only; nothing happens when
        /// none is selected. The using block disposes the dialog after it closes.
        /// </summary>
        private void barButtonItem8_ItemClick_1(object sender, ItemClickEventArgs e)
        {
            List<SmpMeasNameDB> listMeas = panelTree.GetSelectedObjects<SmpMeasNameDB>();
            if (listMeas.Count > 0)
            {
                using (TurnPhasesForm turnPhasesForm = new TurnPhasesForm(listMeas[0], dataSource))
                {
                    turnPhasesForm.ShowDialog(this);
                }
            }
        }
        #endregion

        #region Resize methods
        /// <summary>
        /// Both helpers act on xtraUserControlMain, which contains the docked panels.
        /// </summary>
        public void SuspendDrawing() { GuiHelper.SuspendDrawing(xtraUserControlMain); }
        public void ResumeDrawing() { GuiHelper.ResumeDrawing(xtraUserControlMain); }

        /// <summary>
        /// While a resize drag is in progress, each Resize event briefly resumes drawing and then
        /// suspends it again.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (resizing)
            {
                ResumeDrawing();
                SuspendDrawing();
            }
        }

        /// <summary>
        /// The starting size is stored because ResizeBegin also fires when the window is only
        /// moved; MainForm_Move compares against it.
        /// </summary>
        private void MainForm_ResizeBegin(object sender, EventArgs e)
        {
            ow = Width;
            oh = Height;
            resizing = true;
            SuspendDrawing();
        }

        private void MainForm_ResizeEnd(object sender, EventArgs e)
        {
            resizing = false;
            ResumeDrawing();
        }

        /// <summary>
        /// A move with the size unchanged since ResizeBegin means the user is dragging the window
        /// and not resizing it, so resizing is cleared and drawing resumes at once.
        /// </summary>
        private void MainForm_Move(object sender, EventArgs e)
        {
            if (resizing && ow == this.Width && oh == this.Height)
            {
                resizing = false;
                ResumeDrawing();
            }
        }
        #endregion
    }
}
