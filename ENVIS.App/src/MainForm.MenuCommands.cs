/*
 * Handles the main form's menu commands: setup, import, statistics, backup, open and save, export
 * of the records selected in the tree, and the Help menu's log and documentation submenus, plus
 * the recent-files popups. The Data menu's export submenu is rebuilt on each popup by
 * SetBarExportMenu, and its check items carry their payload in Tag and Id. bi_ItemClick,
 * bi_CheckedChanged and bExportSel_ItemClick read that payload back, so they depend on the item
 * layout built there. The Help popup rebuilds the documentation and log menus from folders on disk
 * each time it opens.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32.SafeHandles;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Management;
using ENVIS.App.UI_panels;
using ENVIS.Business;
using ENVIS.Model;
using ENVIS.Facade;
using DevExpress.Xpo;
using QUADETOR.Structures;
using QUADETOR.Types;
using ICSharpCode.SharpZipLib.Zip;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraTreeList.Columns;
using QUADETOR.Lib.DT.Structures;
using QUADETOR.GUILib;
using QUADETOR.Structures.SMP;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Repository;
using ResGraphics;
using static ENVIS.Model.ModelFunc;
using DevExpress.Xpo.DB;
using System.ServiceProcess;
using DevExpress.Diagram.Core.Layout.Native;
using DevExpress.Diagram.Core.Themes;
using ZedGraph;
using log4net;
using static QUADETOR.Types.ExtFilter;
using QUADETOR.GUILib.Resources;
using static ENVIS.Model.Comment;

namespace ENVIS.App
{
   /// <summary>
   /// Main Form of ENVIS App
   /// </summary>
   public partial class MainForm : Form
   {
      /// <summary>
      /// Event on Click 'Setup' Button (Launch Setup)
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void bBSetup_ItemClick(object sender, ItemClickEventArgs e)
      {
         string setupExePath = System.IO.Path.Combine(Application.StartupPath, "Prerequisities.Installer.exe");
         // The setup dialog receives the current database session only when the data source is a
         // DBDataSource; any other source passes null.
         using (SetupForm setupForm = new SetupForm(setup, defaultLookAndFeel1, dataSource is DBDataSource? dataSource.DefaultSession as Session : null, setupExePath, 0, false))
         {
            // If the setup dialog restarts the application, the data source is closed first
            // through this callback.
            setupForm.BeforeRestart = new SetupForm.BeforeRestartD(() => CloseDS());
            setupForm.ShowDialog(this);

            if (setupForm.DialogResult == DialogResult.OK) // zmena nastaveni
            {
               setup = setupForm.setup;
               GridFunctions.Digits = setup.digits;
               // The energy prefix is captured before the new format is applied, so the comparison
               // below can tell whether the prefix actually changed.
               string energyPref = GridFunctions.EnergyPref;
               GridFunctions.SetEnergyFormat(setup.JaltaroFormat);
               panelArcJaltaro.SetFormat();
               // Panels refresh their energy columns only when the prefix changed, and only if the
               // list of active panels exists.
               if (GridFunctions.EnergyPref != energyPref && PanelWithDataNavig.activePanelsList != null)
               {
                  foreach (PanelWithDataNavig p in PanelWithDataNavig.activePanelsList)
                  {
                     if (p is PanelUni) (p as PanelUni).RefreshEnergyColumns();
                  }
               }
               // This dock panel refresh runs after every accepted setup, whether or not the
               // prefix changed; it only reaches a MultyRecordTable that is the first child of the
               // dock panel's first control.
               foreach (DockPanel dockPanel in dockManager1.Panels)
               {
                  if (dockPanel.Controls.Count > 0)
                  {
                     Control panel = dockPanel.Controls[0];
                     if (panel != null && panel.Controls.Count > 0)
                     {
                        MultyRecordTable multyRecorTable = panel.Controls[0] as MultyRecordTable;
                        if (multyRecorTable != null) multyRecorTable.RefreshEnergyColumns();
                     }
                  }
               }

               setToolTip();
               Graf.SetDefaulTimeFormat();
            }
         }
      }

      /// <summary>
      /// Event on Click 'Import' Button (Launch Import)
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void bBImport_ItemClick(object sender, ItemClickEventArgs e)
      {
         panelTree.Import(null);
      }

      private void bBStatistics_ItemClick(object sender, ItemClickEventArgs e)
      {
         using (DBStatisticsForm dbf = new DBStatisticsForm())
         {
            dbf.ShowDialog();
         }
      }

      private void bBBackUp_ItemClick(object sender, ItemClickEventArgs e)
      {
         BackUp();
      }

      private void bBOpenFile_ItemClick(object sender, ItemClickEventArgs e)
      {
         OpenFile(null);
      }
      private void bBSaveAs_ItemClick(object sender, ItemClickEventArgs e)
      {
         using (SaveFileDialog sd = new SaveFileDialog())
         {
            sd.Filter = ExtFilter.Cea;
            // The dialog opens in the current data source's folder, with its file name prefilled.
            sd.InitialDirectory = Path.GetDirectoryName(dataSource.FileName);
            sd.FileName = Path.GetFileName(dataSource.FileName);
            if (sd.ShowDialog() == DialogResult.OK)
            {
               SaveToFile(sd.FileName);
            }
         }
      }
      private void bBSave_ItemClick(object sender, ItemClickEventArgs e)
      {
         SaveChanges(false,false);
      }
      private void bsiExportSel_ItemClick(object sender, ItemClickEventArgs e)
      {
         try
         {
            // The export list holds the selected objects first, then identifies, then
            // measurements; all three share the IInstrumentList interface.
            List<SmpMeasNameDB> measures = panelTree.GetSelectedObjects<SmpMeasNameDB>();
            List<IInstrumentList> objects = new List<IInstrumentList>();
            foreach (SmpObjectDB obj in panelTree.GetSelectedObjects<SmpObjectDB>())
            {
               objects.Add(obj);
            }
            foreach (SmpIdentifyDB idn in panelTree.GetSelectedObjects<SmpIdentifyDB>())
            {
               objects.Add(idn);
            }

            foreach (SmpMeasNameDB m in measures)
            {
               objects.Add(m);
            }
            List<SmpArchiveTypes> allArcTypes;
            List<bool> allowed;
            List<ArchDescriptionDB> archDescs;
            // GetArchives returns parallel lists: allowed[i] tells whether allArcTypes[i] may be
            // exported for these measurements.
            panelTree.GetArchives(measures, out allArcTypes, out allowed, out archDescs);
            int count = allArcTypes.Count;
            List<SmpArchiveTypes> selectedArch = new List<SmpArchiveTypes>();
            // Only the allowed archive types are kept, so with types [A, B, C] and allowed [true,
            // false, true] the export receives [A, C].
            for (int i = 0; i < count; i++)
            {
               if (allowed[i]) selectedArch.Add(allArcTypes[i]);
            }
            // A group root is passed only in group mode; otherwise the export gets null for it.
            Export.ExportArchive(selectedArch.ToArray(), measures.ToArray(), objects.ToArray(), panelExport,
                                 setup.exportConfig, dataSource, this, null, null, "Export", isGroups ? panelGroupTree.CreateExportRootGroup() : null);
         }
         catch (Exception ex)
         {
            // Any failure in collecting or exporting goes to CatchSQL instead of reaching the menu
            // handler.
            CatchSQL(ex, null, null, false, false);
         }
      }
      private void bBData_Popup(object sender, EventArgs e)
      {
         // The submenu is reset and cleared on every popup so that it always matches the current
         // tree selection.
         barSubItemData.Reset();
         bsiExportSelOld.ClearLinks();
         SetBarExportMenu();
      }

      /// <summary>
      /// Set Export menu. Available arachives, format
      /// </summary>
      private void SetBarExportMenu()
      {
         try
         {
            List<SmpMeasNameDB> measures = panelTree.GetSelectedObjects<SmpMeasNameDB>();
            List<IInstrumentList> objects = new List<IInstrumentList>();
            foreach (SmpObjectDB obj in panelTree.GetSelectedObjects<SmpObjectDB>())
            {
               objects.Add(obj);
            }
            foreach (SmpIdentifyDB idn in panelTree.GetSelectedObjects<SmpIdentifyDB>())
            {
               objects.Add(idn);
            }
            if (measures != null)
            {
               foreach (SmpMeasNameDB m in measures)
               {
                  objects.Add(m);
               }
            }
            // With nothing selected the export submenu is disabled and left empty.
            if (objects.Count <= 0)
            {
               bsiExportSelOld.Enabled = false;
               return;
            }
            else
            {
               bsiExportSelOld.Enabled = true;
               List<SmpArchiveTypes> allArcTypes;
               List<bool> allowed;
               List<ArchDescriptionDB> archDescs;
               panelTree.GetArchives(measures, out allArcTypes, out allowed, out archDescs);

               BarSubItem sub = bsiExportSelOld;
               if (objects.Count < 1) return;
               if (measures.Count > 0)
               {
                  // The header shows the single record's name, or a count such as "[3]" when
                  // several records are selected.
                  BarStaticItem bsi = new BarStaticItem();
                  bsi.Appearance.Font = FontStaticMenu;
                  bsi.Caption = measures.Count == 1 ? measures[0].RecordAndObject : Resources.GlobalTR.SelectedRecords + "[" + measures.Count + "]";
                  sub.AddItem(bsi);
               }
               int countArch = allArcTypes == null ? 0 : allArcTypes.Count;
               // The object list item starts checked, and its Tag holds the whole selection so the
               // click handlers can tell it apart from archive items.
               BarCheckItem bi = new BarCheckItem(barManager1, true);
               bi.Caption = Resources.GlobalTR.ObjectList;
               bi.Tag = objects == null ? null : objects.ToArray();
               bi.ItemClick += new ItemClickEventHandler(bi_ItemClick);
               bi.CloseSubMenuOnClick = false;
               bi.CheckedChanged += new ItemClickEventHandler(bi_CheckedChanged);
               sub.AddItem(bi);

               if (measures.Count > 0)
               {
                  for (int i = 0; i < countArch; i++)
                  {
                     bool allow = allowed[i];
                     // Each archive item starts checked and enabled only if the type is allowed,
                     // and its Id stores the archive type so handlers can cast it back.
                     bi = new BarCheckItem(barManager1, allow);
                     bi.Caption = ArchDescriptionDB.GetName((byte)allArcTypes[i]);
                     bi.Id = (ushort)allArcTypes[i];
                     bi.ItemClick += new ItemClickEventHandler(bi_ItemClick);
                     bi.Enabled = allow;
                     bi.CloseSubMenuOnClick = false;
                     bi.CheckedChanged += new ItemClickEventHandler(bi_CheckedChanged);
                     sub.AddItem(bi);
                  }
               }
               countArch = countArch + 1;// pridava se tam Objekt 
               sub.Tag = measures == null ? null : measures.ToArray();
               // The Export button is added only when at least one archive type exists besides the
               // object list: 0 archive types gives countArch 1 and no button, 2 archive types
               // give 3 and a button.
               if (countArch > 1)
               {
                  BarButtonItem buttonExp = new BarButtonItem(barManager1, Resources.GlobalTR.ExportSelected);
                  buttonExp.ItemClick += new ItemClickEventHandler(bExportSel_ItemClick);
                  sub.AddItem(buttonExp);
                  // The Export button is separated from the check items by a group line, and it
                  // stays the last link, which bi_CheckedChanged relies on.
                  buttonExp.Links[0].BeginGroup = true;
               }
            }
         }
         catch (Exception e)
         {
            CatchSQL(e, null, null, false, false);
         }
      }

      private void bi_CheckedChanged(object sender, ItemClickEventArgs e)
      {
         BarCheckItem bci;
         bool checkArch = false;
         // The object list item is also a BarCheckItem, so checking only that item is enough to
         // set checkArch.
         foreach (BarItemLink o in bsiExportSelOld.ItemLinks)
         {
            bci = o.Item as BarCheckItem;
            if (bci != null && bci.Checked)
            {
               checkArch = true;
               break;
            }
         }
         int c = bsiExportSelOld.ItemLinks.Count;
         if (c > 1)
         {
            // The last link is the Export button when SetBarExportMenu added one; otherwise the
            // cast gives null and nothing changes.
            BarButtonItem bb = bsiExportSelOld.ItemLinks[c - 1].Item as BarButtonItem;
            if (bb != null) bb.Enabled = checkArch;
         }
      }

      private void bi_ItemClick(object sender, ItemClickEventArgs e)
      {
         if (!(e.Item is BarCheckItem)) return;
         BarCheckItem item = e.Item as BarCheckItem;
         // Few papers of wisdom:
         // The BarCheckItem.ItemClick is invoked when BarCheckItem is clicked regardless of the point the click occured- so you need to check if point of click
         // is in box or not.
         if (e.Link.ScreenToLinkPoint(Cursor.Position).X > 26) //26 / 18 small font / big font (arial)
         {
            // A click right of the box area inverts Checked and then exports only this item at
            // once; clicks inside the box just toggle the check.
            item.Checked = !item.Checked;
            ((BarSelectionInfo)barManagerSelectionInfo.GetValue(barManager1, null)).CloseAllPopups();
            // The menu stays open after clicks because CloseSubMenuOnClick is false, so popups are
            // closed here through the selection info read by reflection from barManager1.
            if (e.Item.Tag is IInstrumentList[])
            {
               // An item whose Tag is an instrument array is the object list item, so only the
               // object list is exported.
               Export.ExportArchive(Resources.GlobalTR.ObjectList, null, null, (IInstrumentList[])e.Item.Tag, panelExport, setup.exportConfig, dataSource, this, null, null, "Export", null, null);
            }
            else
            {
               // The measurements come from the owning submenu's Tag, which SetBarExportMenu set
               // to the selected records.
               SmpMeasNameDB[] measures = e.Link.OwnerItem.Tag as SmpMeasNameDB[];
               if (measures == null || measures.Length == 0) return;
               SmpArchiveTypes type = (SmpArchiveTypes)e.Item.Id;
               // The Id is used as an archive type only if it indexes into
               // SmpArchiveBase.archiveNames; other ids export nothing.
               if (e.Item.Id < SmpArchiveBase.archiveNames.Length)
               {
                  Export.ExportArchive(new SmpArchiveTypes[] { type }, measures, null, panelExport,
                        setup.exportConfig, dataSource, this, null, null, "Export", isGroups ? panelGroupTree.CreateExportRootGroup() : null);
               }
            }
         }
      }
      private void bExportSel_ItemClick(object sender, ItemClickEventArgs e)
      {
         // This handler collects every checked item in the owning submenu: the object list item
         // supplies the objects, and every other checked item contributes its Id as an archive
         // type.
         SmpMeasNameDB[] measures = e.Link.OwnerItem.Tag as SmpMeasNameDB[];
         List<SmpArchiveTypes> arch = new List<SmpArchiveTypes>();
         BarCheckItem chB;
         IInstrumentList[] objects = null;

         if (e.Link.OwnerItem is BarSubItem)
         {
            foreach (BarItemLink o in (e.Link.OwnerItem as BarSubItem).ItemLinks)
            {
               if (o.Item is BarCheckItem)
               {
                  chB = o.Item as BarCheckItem;
                  if (chB.Checked)
                  {
                     if (chB.Tag is IInstrumentList[])
                     {
                        objects = chB.Tag as IInstrumentList[];
                     }
                     else
                     {
                        arch.Add((SmpArchiveTypes)chB.Id);
                     }
                  }
               }
            }
         }
         // If nothing is checked, the export still runs, with empty archives and null objects.
         Export.ExportArchive(arch.ToArray(), measures, objects, panelExport,
                        setup.exportConfig, dataSource, this, null, null, "Export", isGroups ? panelGroupTree.CreateExportRootGroup() : null);
      }

      // Help bar

      private void barSubItemHelp_Popup(object sender, EventArgs e)
      {
         try
         {
            // Both Help submenus are rebuilt on each popup, so they show the files on disk at that
            // moment; any exception is logged rather than shown.
            CreateDocMenu();
            CreateLogMenu();
         }
         catch(Exception ex)
         {
            log.Error("Error in barSubItemHelp_Popup", ex);
         }
      }

      /// <summary>
      /// Create Log sub menu for each program
      /// </summary>
      private void CreateLogMenu()
      {
         barSubItemDaqLog.ClearLinks();
         // User program logs sit under the local application data folder and service logs under
         // the common application data folder, each followed by the company folder.
         string company = "\\" + AssemblyResolve.Company;
         // logy uzivatele
         string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + company;
         // logy systemove
         string pathSys = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + company;
         CreateLogMenu(barSubItemDaqLog, "ENVIS", path + "\\ENVIS\\Log");
         CreateLogMenu(barSubItemDaqLog, "ENVIS.Daq", path + "\\ENVIS.Daq\\Log");
         CreateLogMenu(barSubItemDaqLog, "ENVIS.Online Client", path + "\\ENVIS.Online Client\\Log");
         CreateLogMenu(barSubItemDaqLog, "ENVIS.Online.Service", pathSys + "\\ENVIS.Online 2.5\\Log");
         CreateLogMenu(barSubItemDaqLog, "UpgradeFirmwareTool", path + "\\UpgradeFirmwareTool\\Log");
         CreateLogMenu(barSubItemDaqLog, "erx", path + "\\erx\\Log");
         // These entries are always added and disabled when their folder is missing, while KALIBR
         // below appears only when its log folder exists.
         CreateLogMenu(barSubItemDaqLog, "esg", path + "\\esg\\Log");

         string kalibrPath = path + "\\KALIBR\\Log";
         if (Directory.Exists(kalibrPath))
            CreateLogMenu(barSubItemDaqLog, "KALIBR", kalibrPath);
      }

      /// <summary>
      /// Create a sub menu after log program
      /// </summary>
      /// <param name="item">item of menu</param>
      /// <param name="Name">name</param>
      /// <param name="path">path to log</param>
      private void CreateLogMenu(BarSubItem item, string Name, string path)
      {
         if (item == null) return;
         BarManager m1 = item.Manager;
         BarSubItem itemms = new BarSubItem(m1, Name);
         item.AddItem(itemms);
         // The program's submenu is added first and then disabled when the path is empty, the
         // folder is missing or empty, or it holds no .zip or .txt files.
         if (string.IsNullOrEmpty(path))
         {
            itemms.Enabled = false;
            return;
         }
         DirectoryInfo di = new DirectoryInfo(path);
         if (!di.Exists)
         {
            itemms.Enabled = false;
            return;
         }
         FileSystemInfo[] files = di.GetFileSystemInfos();
         if (files == null || files.Length == 0)
         {
            itemms.Enabled = false;
            return;
         }
         // The extension check is case-insensitive, so LOG.TXT and a.Zip both match.
         List<FileSystemInfo> listFile = files.Where(a => { string extLower = a.Extension.ToLower(); return extLower == ".zip" || extLower == ".txt"; }).ToList();
         if (listFile == null || listFile.Count == 0)
         {
            itemms.Enabled = false;
            return;
         }
         itemms.Enabled = true;
         // The list is sorted newest first, so listFile[0] is the latest log, used by both "open
         // latest" and the first file entry.
         SortFilesByDate(listFile);

         FileSystemInfo file = listFile[0];
         BarButtonItem bbi = new BarButtonItem(m1, Resources.GlobalTR.OpenLatestLog);
         bbi.Tag = file.FullName;
         bbi.ItemClick += new ItemClickEventHandler(LogOpen_ItemClick);
         itemms.AddItem(bbi);

         bbi = new BarButtonItem(m1, Resources.GlobalTR.ClearLog);
         bbi.Tag = path;
         bbi.ItemClick += new ItemClickEventHandler(LogDelete_ItemClick);
         itemms.AddItem(bbi);

         bbi = new BarButtonItem(m1, file.Name);
         bbi.Tag = file.FullName;
         bbi.ItemClick += new ItemClickEventHandler(LogOpen_ItemClick);
         // BeginGroup draws a separator between the command entries and the file list.
         itemms.AddItem(bbi).BeginGroup = true;

         int count = listFile.Count;
         // At most 20 files are listed; with 35 log files only indices 0 to 19 appear.
         if (count > 20) count = 20;
         for (int i = 1; i < count; i++)
         {
            file = listFile[i];
            bbi = new BarButtonItem(m1, file.Name);
            bbi.Tag = file.FullName;
            bbi.ItemClick += new ItemClickEventHandler(LogOpen_ItemClick);
            itemms.AddItem(bbi);
         }
         bbi = new BarButtonItem(m1, Resources.GlobalTR.OpenFolder);
         // After the loop, file is the last listed log, so the folder is opened with that file
         // selected.
         bbi.Tag = file.FullName;
         bbi.ItemClick += new ItemClickEventHandler(LogFolder_ItemClick);
         itemms.AddItem(bbi).BeginGroup = true;
      }

      /// <summary>
      /// sort files by file Date
      /// </summary>
      /// <param name="list"></param>
      void SortFilesByDate(List<FileSystemInfo> list)
      {
         // Comparing b to a sorts descending by last write time, newest first.
         list.Sort((a, b) => b.LastWriteTime.CompareTo(a.LastWriteTime));
      }

      private void LogOpen_ItemClick(object sender, ItemClickEventArgs e)
      {
         if (e.Item.Tag is string)
         {
            LogReaderForm f = new LogReaderForm((string)e.Item.Tag);
            f.Show();
         }
      }
      private void LogDelete_ItemClick(object sender, ItemClickEventArgs e)
      {
         string path = null;
         try
         {
            path = e.Item.Tag as string;
            if (!string.IsNullOrEmpty(path))
            {
               // The owning submenu's caption is the program name, which appears in the
               // confirmation question.
               string caption = e.Link.OwnerItem.Caption;
               if (AdvancedMessageBox.Show(
                  this
                  , string.Format(Resources.GlobalTR.DoYouReallyWantToClear0LOG, caption)
                  , Resources.GlobalTR.ClearLog
                  , MessageBoxButtons.YesNo
                  , MessageBoxIcon.Question
                  , MessageBoxDefaultButton.Button1
                  ) == DialogResult.Yes)
               {
                  // Only the *.txt pattern is passed, so clearing targets text logs; the true
                  // argument is passed on to ModelFunc.DeleteFilesInDir.
                  ModelFunc.DeleteFilesInDir(path, "*.txt", true);
               }
            }
         }
         catch (Exception ee)
         {
            // The failure is logged with the folder path and shown to the user with the exception
            // message.
            log.Error("Can't clear logs dir:" + path);
            AdvancedMessageBox.Show(this,
               Resources.GlobalTR.LogCanTBeClearedBecauseSomeUnhandledException + ":\r\n" + ee.Message
               , Resources.GlobalTR.Error
               , MessageBoxButtons.OK
               , MessageBoxIcon.Error
               , MessageBoxDefaultButton.Button1
            );
         }
      }
      private void LogFolder_ItemClick(object sender, ItemClickEventArgs e)
      {
         try
         {
            string path = e.Item.Tag as string;
            // The Tag must name an existing file, because explorer's /select switch opens the
            // containing folder and highlights that file.
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
               Process.Start("explorer", @"/select,""" + path + @"""");
            }
         }
         catch (Exception ex)
         {
            log.Error("Error in open Folder", ex);
         }
      }

      // Documentation

      void CreateDocMenu()
      {
         bsiDocumentation.ClearLinks();
         // Local documentation is read from the doc folder beside the executable.
         string doc = Path.GetDirectoryName(Application.ExecutablePath) + "\\doc";
         bool load = CreateDocumentSubMenu(doc, bsiDocumentation, false);
         BarButtonItem bbi = new BarButtonItem(barManager1, Resources.GlobalTR.OnlineDocuments);
         bbi.ItemClick += new ItemClickEventHandler(bbi_ItemClick);
         // The separator above the online documents entry appears only when at least one local
         // document was found.
         bsiDocumentation.AddItem(bbi).BeginGroup = load;
      }
      private void bbi_ItemClick(object sender, ItemClickEventArgs e)
      {
         // German settings choose the German download page, and every other language gets the
         // English page.
         openWebPage(setup.language == "de-DE" ? @"www.docs-portal.example/medien-downloads/" : @"www.docs-portal.example/en/medien-downloads/");
      }
      private bool CreateDocumentSubMenu(string dir, BarSubItem SubItem, bool visible)
      {
         // load starts with the caller's value and is passed down into subfolders, so once any
         // file has been found it stays true through the rest of the recursion.
         bool load = visible;

         if (Directory.Exists(dir))
         {
            // Subfolders get nested submenus before this folder's files are added; a subfolder
            // with no files still gets an empty submenu.
            SubItem.Enabled = true;
            foreach (string subD in Directory.GetDirectories(dir))
            {
               BarSubItem docSubItem = new BarSubItem(barManager1, Path.GetFileName(subD));
               SubItem.AddItem(docSubItem);
               load |= CreateDocumentSubMenu(subD, docSubItem, load);
            }
            foreach (string doc in Directory.GetFiles(dir))
            {
               BarButtonItem bbi = new BarButtonItem(barManager1, Path.GetFileNameWithoutExtension(doc));
               bbi.Tag = doc;
               bbi.ItemClick += new ItemClickEventHandler(Document_ItemClick);
               SubItem.AddItem(bbi);
               load = true;
            }
         }
         else SubItem.Enabled = false;
         return load;
      }

      private void Document_ItemClick(object sender, ItemClickEventArgs e)
      {
         // The document's full path is handed to the facade to open.
         EnvisFacade.Instance.ExecuteModule((string)e.Item.Tag, null);
      }
      private void bBCheckForUpdates(object sender, ItemClickEventArgs e)
      {
         openWebPage(@"www.docs-portal.example/medien-downloads/");
      }

      private void openWebPage(string url)
      {
         try
         {
            // The URL is passed to the shell to open; failures are only logged.
            Process.Start(url);
         }
         catch (Exception ex)
         {
            log.Error("Error in open web", ex);
         }
      }

      /// <summary>
      /// Last open files
      /// </summary>
      private void popupRecentFiles_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
      {
         panelDashboard.popupRecentFiles.ClearLinks();
         bool loaded = SetPopupMenu(panelDashboard.popupRecentFiles, RecentFiles, Resources.GlobalTR.RecentlyOpened);
         bool today = false;
         // The popup is cancelled when no recent entries were added, so no empty menu appears.
         if (!loaded && !today) e.Cancel = true;
      }

      /// <summary>
      /// Create popup menu with list recent
      /// </summary>
      /// <param name="menu">PopuMenu</param>
      /// <param name="recent">List</param>
      /// <param name="text">label</param>
      /// <returns></returns>
      private bool SetPopupMenu(PopupMenu menu, RecentFiles recent, string text)
      {
         RecentFile[] items;
         try
         {
            items = recent.GetRecentFiles();
            // An empty or null list returns false without adding the header.
            if (items == null || items.Length == 0) return false;
            BarStaticItem bsi = new BarStaticItem();
            bsi.Caption = text;
            bsi.Appearance.Font = FontStaticMenu; // for better fonts
            menu.AddItem(bsi);

            BarButtonItem bbi;
            Icon ico;
            // The database icon is built once and shared by every database entry; file entries get
            // their associated file icon at 16 and 32 pixels.
            SvgImage dsSvg = GuiHelper.SvgFromBytes(Icons.database);
            for (int i = 0; i < items.Length; i++)
            {
               bbi = new BarButtonItem(barManager1, items[i].ToString(), items[i].isDB ? 1 : 0);
               if (items[i].isDB)
               {
                  bbi.ImageOptions.SvgImage = dsSvg;
               }
               else
               {
                  ico = GuiHelper.GetIcon(items[i].GetFileName());
                  bbi.Glyph = GuiHelper.GetImage( ico, 16, 16);
                  bbi.LargeGlyph = GuiHelper.GetImage(ico, 32, 32);
               }

               // The RecentFile object is stored in Tag for b_ItemClick to reopen.
               bbi.Tag = items[i];
               bbi.ItemClick += new ItemClickEventHandler(b_ItemClick);
               menu.AddItem(bbi);
            }
         }
         catch (Exception ex)
         {
            log.Error("Unexpected", ex);
            // Items added before an exception stay in the menu, but the method reports false.
            return false;
         }
         return true;
      }

      private void barSubItemDS_Popup(object sender, EventArgs e)
      {
         // Save is enabled only when a data source exists and has unsaved changes.
         bBSave.Enabled = dataSource != null && dataSource.UnsavedChanges;
         SetBarRecent(barSubItemDS, barRecentFiles, RecentFiles);
         try
         {
            // A failure while building the demo files menu is logged, so the Close entry below is
            // still added.
            CreateDemoFilesMenu(barSubItemDS);
         }
         catch (Exception ex)
         {
            log.Error("Unexpected", ex);
         }
         AddCloseToMenu();
      }
   }
}
