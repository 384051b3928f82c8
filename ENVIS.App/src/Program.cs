/*
 * Builds and drives parts of the main window of the ENVIS power analyzer, a partial piece of
 * MainForm that shares state such as barManager1, dockManager1, dataSource, setup and the registry
 * values read and written through RegENVIS. ENVISInit sets up logging, plugins, skin and session,
 * then calls InitializeComponent, and only after that restores the toolbar toggle states,
 * tooltips, window size, recent-file list and time interval, because those steps need the designer
 * controls to exist. Menu handlers route recent entries, demo files and the Exit item to
 * OpenRecent, OpenFile or Close, and CloseDS tears down the data source only after SaveChanges
 * succeeds. GetHarmonics expands an archive's bit-coded harmonic configuration into indexed
 * property names, and AddNewGrafUniStr resolves such names into curves for a new graph control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net.Config;
using log4net;
using ENVIS.Model;
using System.Data.SqlClient;
using DevExpress.XtraBars;
using System.Diagnostics;
using ENVIS.Facade;
using Microsoft.Web.WebView2.WinForms;
using ResGraphics;

namespace ENVIS.App {
    /// <summary>
    /// Class for ENVIS power analyzer
    /// </summary>
    public partial class MainForm : Form {

        #region Log
        #endregion

        #region Variables
        #endregion

        #region MainForm
        #endregion

        #region MainMenu
        #region bMenu

        #region bCreateNewFile
        #endregion

        #region bBOpen
        #endregion

        #region AddCloseToMenu
        /// <summary>
        /// Add Close button to menu bar
        /// </summary>
        private void AddCloseToMenu() {
            // Any exception while building the item is logged and swallowed, so a missing icon or
            // resource leaves the menu without Exit instead of stopping start-up.
            try {
                // The leading "&" makes the first letter of the localized Exit text the menu
                // mnemonic.
                BarButtonItem item = new BarButtonItem(barManager1, "&" + Resources.GlobalTR.Exit);
                item.ImageOptions.SvgImage = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.close_box_outline);
                item.ItemClick += new ItemClickEventHandler(bBExit_ItemClick);
                item.ItemShortcut = new BarShortcut(Keys.X | Keys.Alt);
                // Appended at the end of barSubItemDS; BeginGroup draws a separator line above it.
                barSubItemDS.AddItem(item).BeginGroup = true;
            } catch (Exception e) { log.Error("Unexpected", e); }
        }
        #endregion

        #region SetBarRecent
        /// <summary>
        /// Set Bar Recent
        /// </summary>
        /// <param name="barSubItem">Bar Sub Item</param>
        /// <param name="barStaticItem">Bar Static Item</param>
        /// <param name="recent">Recent</param>
        private void SetBarRecent(BarSubItem barSubItem, BarStaticItem barStaticItem, RecentFiles recent) {
            // Rebuilds a recent-items submenu from scratch each time it is called; errors are
            // logged and not rethrown.
            try {
                // Reset removes the items from earlier calls, so repeated refreshes do not pile up
                // duplicates.
                barSubItem.Reset();
                var tmp = recent.GetRecentFiles();
                // With no recent entries, the static header item is hidden and the submenu stays
                // empty.
                if (tmp == null || tmp.Length == 0) {
                    barStaticItem.Visibility = BarItemVisibility.Never;
                } else {
                    barStaticItem.Visibility = BarItemVisibility.Always; 
                    BarButtonItem item;
                    // The database icon is converted once and shared by every database entry in
                    // the loop.
                    var dbSvg = QUADETOR.GUILib.GuiHelper.SvgFromBytes(ResGraphics.Icons.database);
                    for (int i = 0; i < tmp.Length; i++) {
                        // Each caption starts with an accelerator digit (i+1)%10: the first nine
                        // entries get &1 to &9, the tenth gets &0, and an eleventh would get &1
                        // again.
                        item = new BarButtonItem(barManager1, string.Format("&{0} {1}", (i + 1) % 10, tmp[i]));
                        if (tmp[i].isDB)
                            item.ImageOptions.SvgImage = dbSvg;
                        else {
                            // File entries use the icon associated with the file name, rendered at
                            // 16 and 32 pixels for the small and large glyphs.
                            var ico = QUADETOR.GUILib.GuiHelper.GetIcon(tmp[i].GetFileName());
                            item.Glyph = QUADETOR.GUILib.GuiHelper.GetImage(ico, 16, 16);
                            item.LargeGlyph = QUADETOR.GUILib.GuiHelper.GetImage(ico, 32, 32);
                        }
                        // The RecentFile object is kept in Tag so that b_ItemClick can hand it
                        // back to OpenRecent.
                        item.Tag = tmp[i];
                        item.ItemClick += new ItemClickEventHandler(b_ItemClick);
                        barSubItem.AddItem(item);
                    }
                }
            } catch (Exception e) { log.Error("Unexpected", e); }
        }
        #endregion

        #region OpenRecent
        /// <summary>
        /// Reopens a recent entry. A database entry reconnects with the stored credentials. A .cea
        /// file is opened in this form, and any other existing file is passed to the facade's
        /// module executor. A null entry does nothing, and exceptions are logged.
        /// </summary>
        private void OpenRecent(RecentFile recent) {
            try {
                if (recent != null) {
                    if (recent.isDB) {
                        string dbName, userName, password, server;
                        SmpMeasNameDB record;
                        // The connection parameters and the measuring point record are read back
                        // through the default XPO session.
                        recent.GetDB(DevExpress.Xpo.Session.DefaultSession, out dbName, out userName, out password, out server, out record);
                        DBReConnect(dbName, userName, password, null, true, int.MinValue, record, server, null);
                    } else {
                        string fileName = recent.GetFileName();
                        if (System.IO.File.Exists(fileName)) {
                            // The extension is lowercased first, so ".CEA" and ".cea" both open as
                            // a data file.
                            if (System.IO.Path.GetExtension(fileName).ToLower() == ".cea")
                                OpenFile(fileName);
                            else EnvisFacade.Instance.ExecuteModule(fileName, null);
                        } else {
                            // When the file no longer exists, nothing is opened and the
                            // dashboard's recent list is rebuilt instead; no message is shown.
                            SetNavBarRecent(panelDashboard.nbgRecentOpened, RecentFiles);
                        }
                    }
                }
            } catch (Exception e) { log.Error("Unexpected", e); }
        }
        #endregion

        #region b_ItemClick
        private void b_ItemClick(object sender, ItemClickEventArgs e) {
            // The `as` cast turns any non-RecentFile tag into null, and OpenRecent ignores null.
            OpenRecent(e.Item.Tag as RecentFile);
        }
        #endregion

        #region CreateDemoFilesMenu
        /// <summary>
        /// Create Demo Files Menu
        /// </summary>
        /// <param name="subItem">SubItem</param>
        private void CreateDemoFilesMenu(BarSubItem subItem) {
            // Builds a "Demo files" submenu from the .cea files in the "data" folder next to the
            // executable and attaches it only if at least one file was found.
            BarSubItem menu = new BarSubItem(barManager1, "&" + Resources.GlobalTR.DemoFiles);
            BarButtonItem item;
            bool Add = false;
            string filtr = "*.cea";
            // The folder is resolved from the executable's location, not from the current working
            // directory.
            string DataDir =  System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\data";
            if (System.IO.Directory.Exists(DataDir)) {
                foreach (string f in System.IO.Directory.GetFiles(DataDir, filtr)) {
                    item = new BarButtonItem(barManager1, System.IO.Path.GetFileNameWithoutExtension(f), 0);
                    var ico = QUADETOR.GUILib.GuiHelper.GetIcon(f);
                    item.Glyph = QUADETOR.GUILib.GuiHelper.GetImage(ico, 16, 16);
                    item.LargeGlyph = QUADETOR.GUILib.GuiHelper.GetImage(ico, 32, 32);
                    // The full path is stored in Tag and opened directly by bDemo_ItemClick.
                    item.Tag = f;
                    item.ItemClick += new ItemClickEventHandler(bDemo_ItemClick);
                    menu.AddItem(item);
                    Add = true;
                }
            }
            // Add stays false when the folder is missing or holds no matching file, so no empty
            // submenu is shown.
            if (Add) subItem.AddItem(menu).BeginGroup = true;
        }

        private void bDemo_ItemClick(object sender, ItemClickEventArgs e) { OpenFile(e.Item.Tag as string); }
        #endregion

        #region bBExit_ItemClick
        /// <summary>
        /// Close goes through the form's normal closing path rather than exiting the process
        /// directly.
        /// </summary>
        private void bBExit_ItemClick(object sender, ItemClickEventArgs e) { Close(); }
        #endregion
        #endregion

        #region bMenu

        #region bBClose_ItemClick
        private void bBClose_ItemClick(object sender, ItemClickEventArgs e) { CloseDS(); }

        /// <summary>
        /// Close DataSource
        /// </summary>
        /// <returns>return true or false</returns>
        public bool CloseDS() {
            bool idok = SaveChanges();
            if (idok) {
                // Views bound to the data are cleared before the source itself is closed.
                ClearDataSource();
                if (dataSource != null) {
                    dataSource.Close();
                    // Setting the field to null makes a second CloseDS skip the Close call.
                    dataSource = null;
                }
                // With no source left, the panels are reset and the UI is disabled until a new
                // file or database is opened.
                SetPanels(null, false);
                Disable();
            }
            return idok;
        }
        #endregion

        #region bBTest_ItemClick
        private void bBTest_ItemClick(object sender, ItemClickEventArgs e) {
            TestFunction.Test(this);
        }
        #endregion        
        #endregion

        #endregion

        #region dataSource functions
        #endregion

        #region GetHarmonics functions
        #region GetHarmonics(ArchiveType)
        /// <summary>
        /// Expands an archive configuration into property names. The low 6 bits of harm_degree give
        /// the order count minus one, bit 0x80 selects every order, and bit 0x40 adds the HarmUhel
        /// group. For example, harm_degree 0x93 gives 0x13+1 = 20 orders with even set.
        /// </summary>
        private static List<string> GetHarmonics(Type ArchiveType, QUADETOR.Structures.SMP.SmpArcConfig ac, bool Calculated) {
            List<string> list = new List<string>();
            ushort degree = (ushort)((ac.harm_degree & 0x3f) + 1);
            bool even = ((ac.harm_degree & 0x80) != 0);
            // The main archive type and its subclasses always count as a single feeder; other
            // archives use the configured number of active feeders.
            ushort feeders = ((ArchiveType == typeof(SmpArchiveMainDB)) || (ArchiveType.IsSubclassOf(typeof(SmpArchiveMainDB)))) ? (ushort)1 : ac.NumberOfActiveFeeders;
            // Names get the "R" suffix when Calculated is false and no suffix when it is true.
            string ucur = Calculated ? "" : "R";
            // Bits 0 to 3 of harm select voltage channels 0 to 3; bits 4 to 7 select current
            // channels, which repeat per feeder at index i*4+j. With two feeders and bit 4 set,
            // current indexes 0 and 4 are added.
            for (int j = 0; j < 4; j++) if ((ac.harm & (1 << j)) != 0) GetHarm(ref list, j, "HarmU" + ucur, degree, even);
            for (int i = 0; i < feeders; i++) for (int j = 0; j < 4; j++) if ((ac.harm & (1 << (j + 4))) != 0) GetHarm(ref list, i * 4 + j, "HarmI" + ucur, degree, even); ;
            // Interharmonics use the same bit layout in interharm, so voltage channels come from
            // bits 0 to 3 and current channels come from bits 4 to 7 for each feeder.
            for (int j = 0; j < 4; j++) if ((ac.interharm & (1 << j)) != 0) GetHarm(ref list, j, "InterHarmU" + ucur, degree, even);
            for (int i = 0; i < feeders; i++) for (int j = 0; j < 4; j++) if ((ac.interharm & (1 << (j + 4))) != 0) GetHarm(ref list, i * 4 + j, "InterHarmI" + ucur, degree, even);
            // The HarmUhel group is gated by bit 0x40 and follows the current bits of harm with
            // per-feeder indexing, the same as the harmonic currents.
            if ((ac.harm_degree & 0x40) != 0) for (int i = 0; i < feeders; i++) for (int j = 0; j < 4; j++) if ((ac.harm & (1 << (j + 4))) != 0) GetHarm(ref list, i * 4 + j, "HarmUhel" + ucur, degree, even);
            return list;
        }
        #endregion

        #region GetHarmonics(ENVISCacheObjectClass)
        #endregion

        #region GetHarm
        /// <summary>
        /// Appends names in the form pr[phase[index. When even is false, only every second index
        /// starting at 0 is added. For example, delka 5 with phase 1 gives HarmU[1[0, HarmU[1[2 and
        /// HarmU[1[4.
        /// </summary>
        private static void GetHarm(ref List<string> props, int phase, string pr, int delka, bool even) {
            if (even) { for (int j = 0; j < delka; j++) props.Add(string.Format(pr + "[{0}[{1}", phase, j)); }
            else { for (int j = 0; j < delka; j += 2) props.Add(string.Format(pr + "[{0}[{1}", phase, j)); }
        }
        #endregion
        #endregion        

        #region Help
        #region showAboutDialog
        /// <summary>
        /// Shows the shared About dialog with version data from the facade assembly; the using
        /// block disposes the form after the modal dialog closes.
        /// </summary>
        private void showAboutDialog() {
            System.Reflection.Assembly[] list = new System.Reflection.Assembly[] {
						System.Reflection.Assembly.GetAssembly(typeof(Facade.VersionInformation)),
				};
            using (QUADETOR.GUILib.AboutForm form = new QUADETOR.GUILib.AboutForm(this.Icon, list)) {
                // The executable's folder and the MainForm type are passed to the dialog as its
                // reference path and type.
                form.ReferenceTestPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                form.ReferenceType = typeof(MainForm);
                form.ShowDialog(this);
            }
        }
        
        #endregion
        #endregion

        #region panels
        #region bActive changed
        #endregion
        #endregion

        #region  init subForms

        #region SetBarButtons
        /// <summary>
        /// Set Bar Buttons
        /// </summary>
        private void SetBarButtons() {
            // The position of each button in this array matches the character position in the
            // "Buttons" registry string, so the order must not change. The null at index 1 keeps
            // later positions aligned and is skipped.
            Buttons = new DevExpress.XtraBars.BarButtonItem[] { 
            this.barBTree,
            null,
            this.barBCursorsStats,
            this.barBCursorValue,
            this.barBCursorGraph,
            this.barBMain, 
            this.barBLog,
            this.barBMProfile,
            this.barBJaltaro,
            this.barBPmax,
            this.barBPQMain,
            this.barBPQEvents,
            this.barBPQWeek,
            this.barBPQOscilogram,
            this.barBPQTrend,
            this.barBLog4Net,
            this.barBRawData,
            this.barBHistogram,
            this.barBUnbalance,
            this.barBELog,
            this.barBTrend,
            this.barBSProfileUNI,
            this.barBMProfileUNI,
            this.barBMaxMin,
            this.barBComments,
            this.barBGroups
           };
            string st = QUADETOR.Lib.RegENVIS.Read("Buttons", "");
            // No stored string leaves every button at its designer state.
            if (string.IsNullOrEmpty(st)) return;
            // Only as many characters as both lengths allow are read, and any character other than
            // '0' presses the button. For example, "1101" sets barBTree down, skips the null slot,
            // leaves barBCursorsStats up and sets barBCursorValue down.
            for (int i = Math.Min(st.Length, Buttons.Length), j = 0; j < i; j++) if (Buttons[j] != null) Buttons[j].Down = st[j] != '0';
        }
        #endregion

        #region setToolTip
        /// <summary>
        /// Set Tool Tip
        /// </summary>
        private void setToolTip() {
            // Each call sets the button caption, the super tooltip and the keyboard shortcut
            // together through addSuperTip.
            this.addSuperTip(this.barBDashboard, Resources.GlobalTR.Dashboard, Resources.GlobalTR.BasicOverviewOfTheRecordedData, System.Windows.Forms.Shortcut.Ctrl0);
            this.addSuperTip(this.barBTree, Resources.GlobalTR.ObjectList, Resources.GlobalTR.ShowTreeOfDevicesConstructedFromObjectDeviceTypeMeasureName, System.Windows.Forms.Shortcut.CtrlT);
            this.addSuperTip(this.barBGroups, Resources.GlobalTR.Folders, Resources.GlobalTR.ShowFolders, System.Windows.Forms.Shortcut.CtrlG);
            this.addSuperTip(this.barBCursorValue, Resources.GlobalTR.CursorValues, Resources.GlobalTR.ShowValuesOfSelectedMainArchiveInTables, System.Windows.Forms.Shortcut.CtrlK);
            this.addSuperTip(this.barBCursorGraph, Resources.GlobalTR.CursorGraphs, Resources.GlobalTR.ShowValuesOfSelectedMainArchiveInGraphs, System.Windows.Forms.Shortcut.CtrlShiftK);
            this.addSuperTip(this.barBCursorsStats, Resources.GlobalTR.CursorStatistics, Resources.GlobalTR.ShowStatisticsForDataSelectedByGraphCursorsAsBoxplots, null);
            this.addSuperTip(this.barBLog4Net, Resources.GlobalTR.LogConsole, Resources.GlobalTR.ShowLogsForCurrentApplicationRunWithErrorsWarnings, null);
            this.addSuperTip(this.barBComments, Resources.GlobalTR.Comments, Resources.GlobalTR.ShowConversationsFilteredBySelectedFilters, null);
            this.addSuperTip(this.barBMain, Resources.GlobalTR.MainArchive, Resources.GlobalTR.ShowTableWithMainArchiveRecordsVoltagecurrentpowers, System.Windows.Forms.Shortcut.CtrlM);
            this.addSuperTip(this.barBLog, Resources.GlobalTR.Log, Resources.GlobalTR.ShowLOGs, System.Windows.Forms.Shortcut.CtrlL);
            this.addSuperTip(this.barBMProfile, Resources.GlobalTR.SMProfile, Resources.GlobalTR.ShowMProfileSProfileRecords, System.Windows.Forms.Shortcut.CtrlShiftM);
            this.addSuperTip(this.barBHistogram, Resources.GlobalTR.Histogram, Resources.GlobalTR.ShowArchivedHistogramData, System.Windows.Forms.Shortcut.CtrlH);
            this.addSuperTip(this.barBELog, Resources.GlobalTR.EventLog, Resources.GlobalTR.ShowArchivedEventLogData, System.Windows.Forms.Shortcut.CtrlShiftE);
            // Shortcuts with no predefined Shortcut enum value are built from combined Keys flags,
            // here Ctrl+Alt+S.
            this.addSuperTip(this.barBSProfileUNI, Resources.GlobalTR.SProfile, Resources.GlobalTR.ShowSProfileRecords, new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.S));
            this.addSuperTip(this.barBMProfileUNI, Resources.GlobalTR.MProfile, Resources.GlobalTR.ShowMProfileRecords, System.Windows.Forms.Shortcut.CtrlShiftM);
            this.addSuperTip(this.barBMaxMin, Resources.GlobalTR.MinMax, Resources.GlobalTR.ShowArchivedMinMaxData, new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.M));
            this.addSuperTip(this.barBJaltaro, Resources.GlobalTR.ElectricityMeter, Resources.GlobalTR.ShowTableWithElectricityMeterRecords, System.Windows.Forms.Shortcut.CtrlE);
            this.addSuperTip(this.barBPmax, Resources.GlobalTR.PmaxMonth, Resources.GlobalTR.ShowMaximalPowerForMonth, System.Windows.Forms.Shortcut.CtrlX);
            this.addSuperTip(this.barBPQMain, Resources.GlobalTR.PQMain, Resources.GlobalTR.ShowPQMainRecords, System.Windows.Forms.Shortcut.CtrlP);
            this.addSuperTip(this.barBPQEvents, Resources.GlobalTR.VoltageEvents, Resources.GlobalTR.ShowVoltageEvents, System.Windows.Forms.Shortcut.CtrlShiftP);
            this.addSuperTip(this.barBPQWeek, Resources.GlobalTR.PQWeek, Resources.GlobalTR.EvaluationOfPQByWeek, System.Windows.Forms.Shortcut.CtrlW);
            this.addSuperTip(this.barBPQOscilogram, Resources.GlobalTR.PQOscillogram, Resources.GlobalTR.ShowPQOscillogramByPQEvent, System.Windows.Forms.Shortcut.CtrlShiftO);
            this.addSuperTip(this.barBPQTrend, Resources.GlobalTR.PQTrend, Resources.GlobalTR.ShowGraphWithPQTrendByPQEvent, System.Windows.Forms.Shortcut.CtrlShiftT);
            this.addSuperTip(this.barBTrend, Resources.GlobalTR.Trend, Resources.GlobalTR.ShowPanelWithTrend, System.Windows.Forms.Shortcut.CtrlShiftT);
            this.addSuperTip(this.barBHDO, Resources.GlobalTR.RCS, Resources.GlobalTR.ShowTableWithRCSRecords, System.Windows.Forms.Shortcut.CtrlShiftT);
            this.addSuperTip(this.barBRawData, Resources.GlobalTR.GeneralOscillograms, Resources.GlobalTR.ShowGeneralOscillograms, System.Windows.Forms.Shortcut.CtrlShiftW);
            // This title is a literal string, not a localized resource.
            this.addSuperTip(this.barBUnbalance, "V-dip", Resources.GlobalTR.ShowArchivedVdipData, System.Windows.Forms.Shortcut.CtrlU);
            // The layout submenu and its four entries only get localized captions; their handlers
            // are the barBLayout ItemClick methods.
            this.barSPanelsLayout.Caption = Resources.GlobalTR.PanelLayout;
            this.barBLayout1.Caption = Resources.GlobalTR.Num2ColumnLayout;
            this.barBLayout2.Caption = Resources.GlobalTR.Num3ColumnLayout;
            this.barBLayout3.Caption = Resources.GlobalTR.TabbedLayout;
            this.barBLayout4.Caption = Resources.GlobalTR.SplittedTabbedLayout;


            // These items get shortcuts directly, without a super tooltip.
            this.barConnectDatabase.ItemShortcut = new BarShortcut(Shortcut.CtrlD);
            this.bBOpenFile.ItemShortcut = new BarShortcut(Shortcut.CtrlO);
            this.bBSave.ItemShortcut = new BarShortcut(Shortcut.CtrlS);
            this.bBSaveAs.ItemShortcut = new BarShortcut(Shortcut.CtrlShiftS);
            this.bBNewWindow.ItemShortcut = new BarShortcut(Shortcut.CtrlN);
        }
        #endregion

        #region addSuperTip
        /// <summary>
        /// The caption keeps a single "&amp;" as its mnemonic, while the tooltip title doubles it
        /// so the ampersand is shown literally. The last tooltip line shows the shortcut text, or
        /// the localized "None" in parentheses when no shortcut is given.
        /// </summary>
        private void addSuperTip(DevExpress.XtraBars.BarButtonItem item, string title, string contents, DevExpress.XtraBars.BarShortcut shortCut) {
            item.Caption = title;
            DevExpress.Utils.SuperToolTip superTip = new DevExpress.Utils.SuperToolTip();
            title = title.Replace("&", "&&");
            superTip.Items.AddTitle(title);
            superTip.Items.Add(contents);
            // The shortcut is assigned before the tooltip text is built because that text is read
            // back from item.ItemShortcut.
            item.ItemShortcut = shortCut;
            superTip.Items.AddSeparator();
            superTip.Items.Add(shortCut == null ? "(" + Resources.GlobalTR.None + ")" : item.ItemShortcut.ToString());
            item.SuperTip = superTip;
        }

        private void addSuperTip(DevExpress.XtraBars.BarButtonItem item, string title, string contents, Shortcut shortCut) {
            // Wraps the WinForms Shortcut enum into a BarShortcut and delegates to the main
            // overload.
            addSuperTip(item, title, contents, new DevExpress.XtraBars.BarShortcut(shortCut));
        }
        #endregion

        /// <summary>
        /// Supplies the bar customization form and removes its second tab page, which assumes the
        /// default form has at least two pages.
        /// </summary>
        private void barManager1_CreateCustomizationForm(object sender, DevExpress.XtraBars.CreateCustomizationFormEventArgs e) {
            e.CustomizationForm = new DevExpress.XtraBars.Customization.CustomizationForm();
            e.CustomizationForm.LManager.tabControl.TabPages.RemoveAt(1);
        }
        #endregion

        #region dockmenu 
        #region setLayout
        private void barBLayout1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // Each layout handler rebuilds the dock panels from a layout source and stores its
            // index, 0 to 3, for later restoring; the two-column layout reads from panelStream
            // instead of a resource.
            ResetPanels(panelStream);
            SetPanelLayoutID(0);
        }
        private void barBLayout2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            ResetPanels(Properties.Resources.layout3col);
            SetPanelLayoutID(1);
        }
        private void barBLayout3_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            ResetPanels(Properties.Resources.layoutTabbed);
            SetPanelLayoutID(2);
        }
        private void barBLayout4_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            ResetPanels(Properties.Resources.layoutSplittedTabbed);
            SetPanelLayoutID(3);
        }
        #endregion
        #region  create new panel
        /// <summary>
        /// Docks the control to fill a new panel tagged with OtherTag and shows it. A null control
        /// is ignored, and the tab text is changed only when one is supplied.
        /// </summary>
        public void AddPanel(Control control, string Text, string tabText = null) {
            if (control == null) return;
            control.Dock = DockStyle.Fill;
            DevExpress.XtraBars.Docking.DockPanel dp = QUADETOR.GUILib.GuiHelper.AddPanel(dockManager1, null, QUADETOR.GUILib.GuiHelper.OtherTag);
            dp.Controls.Add(control);
            dp.Text = Text;
            if (tabText != null) dp.TabText = tabText;
            dp.Show();
        }
        #region AddNewGrafUniStr
        /// <summary>
        /// Metoda pro přidání grafu s danými daty
        /// </summary>
        /// <param name="range">čas</param>
        /// <param name="record">měřicí bod</param>
        /// <param name="arch">archiv</param>
        /// <param name="names">jména proměnných</param>
        public void AddNewGrafUniStr(QUADETOR.Types.DateRange range, SmpMeasNameDB record, byte arch, string[] names) {
            AddNewGrafUniStr(range, record, arch, names, null, null);
        }
        /// <summary>
        /// Metoda pro přidání grafu s danými daty
        /// </summary>
        /// <param name="range">čas</param>
        /// <param name="record">měřicí bod</param>
        /// <param name="arch">archiv</param>
        /// <param name="names">jména proměnných</param>
        /// <param name="c1">kursor 1</param>
        /// <param name="c2">kursor 2</param>
        public void AddNewGrafUniStr(QUADETOR.Types.DateRange range, SmpMeasNameDB record, byte arch, string[] names, ZedGraph.PointPair c1, ZedGraph.PointPair c2) {

            // Without a setup object, the counters view falls back to 0.
            int CountersView = setup == null ? 0 : setup.CountersView;
            var curves = new List<CurveData>();
            foreach (string s in names) {
                // Null names and names for which the data store returns no property are skipped,
                // so the graph gets only the curves that resolved.
                if (s != null) {
                    var desc = dataSource.DataStore.GetProperty(s, record, arch, range);
                    // The unit of each curve comes from the property's quantity attribute, and the
                    // curve is bound to the given record, archive and default session.
                    if (desc != null) curves.Add(new CurveData(desc.QuantityAtribute.unit, desc, null, arch, CountersView, record, DevExpress.Xpo.Session.DefaultSession));
                }
            }
            AddNewGraf(range, curves, c1, c2);
        }

        /// <summary>
        /// Add new Graf
        /// </summary>
        /// <param name="range">Range</param>
        /// <param name="curves">Curves</param>
        /// <param name="c1">C1</param>
        /// <param name="c2">C2</param>
        public void AddNewGraf(QUADETOR.Types.DateRange range, List<CurveData> curves, ZedGraph.PointPair c1, ZedGraph.PointPair c2) {
            // Passes 0 for the interval, which leaves the JALTARO interval unset.
            AddNewGraf(range, curves, c1, c2, 0);
        }

        /// <summary>
        /// Add new Graf
        /// </summary>
        /// <param name="range">Range</param>
        /// <param name="curves">Curves</param>
        /// <param name="c1">C1</param>
        /// <param name="c2">C2</param>
        /// <param name="elm">ELM</param>
        public void AddNewGraf(QUADETOR.Types.DateRange range, List<CurveData> curves, ZedGraph.PointPair c1, ZedGraph.PointPair c2, int elm) {
            GrafInfo grafInfo = new GrafInfo(range);
            // The JALTARO interval is set only for positive values; 0 means none.
            if (elm > 0)
                grafInfo.JALTAROInterval = elm;
            foreach (CurveData tmp in curves) grafInfo.AddCurve(tmp);
            // Old graphs on the dashboard are cleared before the new graph control is created.
            panelDashboard.ClearOldGraphs();
            var control = new GrafN(grafInfo, dockManager1, miop, dataSource, true, true, true, true, c1, c2, null, true, false, null, int.MaxValue) as Control;
            // Drag-and-drop on the graph is routed to the form's own handlers, so files dropped on
            // it are handled as if dropped on the window.
            control.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            control.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
        }
        #endregion
        #region ClearAdvPanels
        private void ClearAdvPanels() {
            // Drawing is suspended so that removing several panels does not repaint after each
            // one.
            SuspendDrawing();
            // A snapshot array is taken because panels are removed from the same collection during
            // the loop; only panels tagged as AdvPanel are removed.
            foreach (DevExpress.XtraBars.Docking.DockPanel dp in dockManager1.Panels.ToArray()) {
                if (dp.Tag is QUADETOR.GUILib.GuiHelper.AdvPanel)
                    dockManager1.RemovePanel(dp);
            }
            ResumeDrawing();
        }
        #endregion
        #region Size set,save
        #region setSize
        /// <summary>
        /// Set Size
        /// </summary>
        public void SetSize() {
            // A stored Maximize flag of 1 wins, and the stored bounds are then ignored.
            if (QUADETOR.Lib.RegENVIS.Read("InitForm", "Maximize", 0) == 1) {
                WindowState = FormWindowState.Maximized;
            } else {
                int left = QUADETOR.Lib.RegENVIS.Read("InitForm", "Left", int.MinValue);
                int top = QUADETOR.Lib.RegENVIS.Read("InitForm", "Top", int.MinValue);
                int width = QUADETOR.Lib.RegENVIS.Read("InitForm", "Width", int.MinValue);
                int height = QUADETOR.Lib.RegENVIS.Read("InitForm", "Height", int.MinValue);
                // Bounds are applied only if the stored top-left corner lies inside some screen's
                // working area with a 20-pixel margin. On a screen spanning x 0 to 1920, left 1910
                // fails because it is not below 1900, and the window keeps its default position.
                if (left != int.MinValue && top != int.MinValue) {
                    foreach (Screen s in Screen.AllScreens) {
                        Rectangle r = s.WorkingArea;
                        if (left > r.Left - 20 && left < r.Right - 20 && top > r.Top - 20 && top < r.Bottom - 20) {
                            if (width != int.MinValue && height != int.MinValue) {
                                // Stored sizes are capped at 20000 by 15000 pixels, and the size
                                // is restored only together with an accepted position.
                                if (width > 20000) width = 20000;
                                if (height > 15000) height = 15000;
                                Width = width; Height = height;
                            }
                            // The first matching screen decides, and the method returns without
                            // checking other screens.
                            Left = left; Top = top; return;
                        }
                    }
                }
            }
        }
        #endregion
        #region saveSize
        /// <summary>
        /// Save Size
        /// </summary>
        private void SaveSize() {
            // In report mode the small centered window is not written, so the user's normal bounds
            // are kept.
            if (ReportMode) return;
            // The current bounds are written even when the window is maximized, alongside the
            // Maximize flag that SetSize checks first.
            QUADETOR.Lib.RegENVIS.writeInt("InitForm", "Maximize", WindowState == FormWindowState.Maximized ? 1 : 0);
            QUADETOR.Lib.RegENVIS.writeInt("InitForm", "Left", Left);
            QUADETOR.Lib.RegENVIS.writeInt("InitForm", "Top", Top);
            QUADETOR.Lib.RegENVIS.writeInt("InitForm", "Width", Width);
            QUADETOR.Lib.RegENVIS.writeInt("InitForm", "Height", Height);
        }
        #endregion
        #endregion

        #region ENVISInit
        /// <summary>
        /// ENVIS Init
        /// </summary>
        private void ENVISInit() {
            // Runs before InitializeComponent, so its first steps use only non-UI services; each
            // StopW call records timing for the step before it.
            miop = new MainFormIOP(this);
            SetRemWorker();
            QUADETOR.Types.QUADETORTime.SetTimeZoneOffset();
            QUADETOR.GUILib.GridFunctions.Digits = setup.digits;
            QUADETOR.Lib.SystemInfo.StopW("Start ENVISInit");
            QUADETOR.Lib.RegENVIS.CopyOlderRegistry();
            LogSetting.SetLogByReg("LOG\\ENVIS", "Level", log4net.Core.Level.Error);
            QUADETOR.Lib.SystemInfo.StopW("Set Log by reg");
            // A value left in "UnexpectedClose" from a previous run is logged as an error, then
            // overwritten with this run's start time.
            string unExpClose = QUADETOR.Lib.RegENVIS.Read("UnexpectedClose", null);
            if (!string.IsNullOrEmpty(unExpClose))
                log.Error(String.Format("Application wasn't terminated correctly last time. ({0})", unExpClose));
            QUADETOR.Lib.RegENVIS.writeString("UnexpectedClose", String.Format("Start time:{0}", DateTime.Now));
            QUADETOR.Lib.SystemInfo.StopW("...");
            if (log.IsDebugEnabled) log.Debug("DEBUG is enabled");
            if (log.IsInfoEnabled) log.Info("INFO is enabled");
            QUADETOR.Lib.SystemInfo.StopW("Log");
            QUADETOR.GUILib.Graf.SetDefaulTimeFormat();
            QUADETOR.Lib.SystemInfo.StopW("Set default time format");
            //plugins
            PluginCollection.LoadPlugins(new Type[] { typeof(PluginCollection.NULLPLUGIN), typeof(Facade.IExportPlugin), typeof(Facade.IValueListFunction), typeof(Facade.IReportPlugin), typeof(Facade.IBasePanelPlugin), typeof(Facade.IOnlineGadgetsPlugin), typeof(Facade.IOnlineReportsPlugin), typeof(PluginCollection.SkinBase), typeof(IDataProcessing) });
            QUADETOR.GUILib.SetupForm.SetHighContrastSkin(this, setup);
            QUADETOR.Lib.SystemInfo.StopW("Load plugins");
            // Every step from here on needs the designer-created controls, such as the bar
            // buttons, panels and interval panel.
            InitializeComponent();
            Translate();
            AddSVGIcons();
            SuspendDrawing();
            QUADETOR.Lib.SystemInfo.StopW("Init Component");
            defaultLookAndFeel1.LookAndFeel.StyleChanged +=LookAndFeel_StyleChanged;
            SetBarButtons();
            Icon = Properties.Resources.appIcon;
            // When the default session cannot be initialized, an error box is shown and the method
            // continues with the remaining steps.
            if (!DataLayerHelper.DefaultSessionInit()) {
                QUADETOR.GUILib.AdvancedMessageBox.Show(Resources.GlobalTR.ErrorWhileInitializingTheDefaultSessionApplicationWillBeClosed, Resources.GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            bool reportMode = false;
            if (parameters != null) {
                foreach (string str in parameters) {
                    // A REPORT argument sets a fixed 280 by 600 window centered in the working
                    // area. For a 1920 by 1040 area at 0,0 the location is (820, 220).
                    if (str == "REPORT") {
                        WindowState = FormWindowState.Normal;
                        this.Size = new System.Drawing.Size(280, 600);
                        Screen s = Screen.FromControl(this);
                        this.Location = new Point((s.WorkingArea.Width - 280) / 2 + s.WorkingArea.Left, (s.WorkingArea.Height - 600) / 2 + s.WorkingArea.Top);
                        reportMode = true;
                        break;
                    }
                }
            }
            // Stored bounds are restored only outside report mode, matching SaveSize, which skips
            // writing in that mode.
            if (!reportMode) SetSize();
            Text = Application.ProductName + " " + Application.ProductVersion;
            // The plain title is kept in DefaultText, separate from later changes to Text.
            DefaultText = Text;
            QUADETOR.GUILib.GrafFunctions.setSkin(setup.skin, defaultLookAndFeel1, setup.Swatch);
            QUADETOR.GUILib.GrafFunctions.setLOGGroups();
            setToolTip();
            QUADETOR.Lib.SystemInfo.StopW("...");
            AddPanelsControlsFirst();
            QUADETOR.Lib.SystemInfo.StopW("AddPanelsControlsFirst");
            panelExport = new QUADETOR.GUILib.PanelExportMain();
            // The tree panels stay disabled until a data source is opened.
            panelTree.Enabled = false;
            panelGroupTree.Enabled = false;
            SetNavBarRecent(panelDashboard.nbgRecentOpened, RecentFiles);
            InitRegWatcher();
            QUADETOR.Remoting.Structures.Fce.CheckUniqueAndSetToRegistry();
            // The interval panel loads from the "Interval" registry key, and Interval takes a
            // clone of its setting.
            intervalPanel1.RegKey = "Interval"; intervalPanel1.LoadFromReg();
            barPopupInterval.Visibility = BarItemVisibility.Always;
            Interval = intervalPanel1.setting.Clone();
            // The ALL interval gives a null range and the localized "all data" caption; otherwise
            // the caption is built from DateFromR and DateToR. ", Agg" is appended when
            // aggregation is enabled.
            bool all = Interval.IntervalE == QUADETOR.Structures.ReportIntervalEnum.ALL;
            QUADETOR.Types.DateRange dr = all ? null : new QUADETOR.Types.DateRange(Interval.DateFromR, Interval.DateToR);
            barPopupInterval.EditValue = (all ? Resources.GlobalTR.AllData : dr.InteliString(true)) + (Interval.AggEnabled ? ", " + Resources.GlobalTR.Agg : "");
            // The tree receives the same range, null when all data is selected.
            panelTree.selRange = dr;    // set intervals
            QUADETOR.Lib.SystemInfo.StopW("End Init");
        }
        #endregion
        #endregion
        #endregion

    }
}
