/*
 * Handles a group of main-form menu actions and keeps graph panels and the comment panel in step
 * with tickets. Tool actions read archive rows from the active graph's cursor and copy
 * tab-separated results to the clipboard, list plugin IDs, copy or zip plugin build folders,
 * reconnect after a database restore, and run a three-stage database check. The check chains
 * ChecknigDB calls. Each stage shows a modal marquee form while a BackgroundWorker does the work,
 * and the worker's completion handler closes the form and leaves a status code in its Tag. That
 * code decides whether the next stage runs and whether the database is set back to multi-user
 * mode. Ticket methods walk the dock panels tagged as graphs and pass each ticket to the GrafN
 * control nested inside.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using log4net;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QUADETOR.GUILib;
using QUADETOR.Types;
using ENVIS.Facade;
using ENVIS.Model;
using DevExpress.Xpo;
using ZedGraph;
using Resources;
using QUADETOR.Lib;
using DevExpress.XtraCharts;
using ICSharpCode.SharpZipLib.Zip;
using Meziantou.Framework.Win32;
using System.Runtime.CompilerServices;
using Microsoft.Web.WebView2.WinForms;
using ENVIS.App.UI_panels;
using System.Data.SqlClient;

namespace ENVIS.App
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Reads every row from the active graph's first cursor onward and, for each of three
		/// channels, splits time into repeating 30-second periods. The first 22 seconds of each
		/// period are collected and the last 8 seconds are skipped. Collected rows are grouped in
		/// blocks of tabStep[index] rows. The average of the block maxima becomes finals[index,
		/// channel], and the largest block maximum becomes maximales[index, channel]. The result
		/// table goes to the clipboard, and any exception is shown in a message box.
		/// </summary>
		private void bbFlikrPinst_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				// The three tables run in parallel with gn = 15 entries, one per window. Only
				// tabStep affects the calculation, as the block size; tabBegin and tabEnd are
				// copied straight into the output columns.
				double[] tabBegin = { 0.5, 3.5, 8.8, 18, 21.5, 25, 28, 30.5, 33.333333, 0.5, 1.5, 8.8, 20, 25, 33.333333 };
				double[] tabEnd	= { 0.509, 0.342, 0.196, 0.446, 0.592, 0.764, 0.915, 0.847, 1.671, 2.325, 1.067, 0.25, 0.704, 1.037, 2.128 };
				int[] tabStep = { 10, 3, 3, 3, 3, 3, 3, 3, 3, 10, 3, 3, 3, 3, 3 };
				int gn = tabBegin.Length;

				IDataSource dss = dataSource;
				SmpMeasNameDB smp = panelDataNavig.MeasureSelected;
				ArchDescriptionDB adb = new ArchDescriptionDB(0, smp.identifyDB);
				// Throws if the active dock panel does not hold a GrafN two controls deep; the
				// catch below turns that into an error message.
				DateTime start = XDate.XLDateToDateTime(((GrafN)((DockPanel)dockManager1.ActivePanel).Controls[0].Controls[0]).grdata.KurzorPos[0].Kur1.X);
				// The far-future upper bound makes the range open-ended, so all rows after the
				// cursor are returned.
				DateRange range = new DateRange(start, new DateTime(2200, 1, 1));
				RowCollection rows = dss.GetRows(smp, adb, range, dss.DefaultSession, 0, false, false, false);

				float sec = 0;
				float maxAct = 0;
				int index = 0;
				int steps = 0;
				int cmps = 0;
				// Rows are window indexes and columns are channels; both arrays start at zero, so
				// unfilled cells print as 0.
				float[,] finals = new float[gn, 4];
				float[,] maximales = new float[gn, 4];

				DateTime begin, end;
				// Each channel pass re-enumerates the same row collection from its first row, with
				// all window state reset.
				for (int i = 0; i < 3; i++)
				{
					index = 0;
					steps = 0;
					cmps = 0;
					sec = 0;
					maxAct = 0;
					begin = start.AddSeconds(22);
					end = begin.AddSeconds(8);

					Type lastType = null;
					DateTime tim;
					PropertyDescEx dsc = null;
					float val;

					foreach (UniArchiveBase uni in rows)
					{
						Type type = uni.GetType();
						// The property descriptor is looked up only when the row's runtime type
						// changes, so rows of one type share one lookup.
						if (type != lastType)
						{
							PropertyDescEx.GetProperties(type, null);
							// For i = 0 the requested name is "Flicker_Pinst,max_Pinst1,max_C";
							// only the channel digit changes between passes.
							dsc = PropertyDescEx.GetByName2("Flicker_Pinst,max_Pinst" + (i + 1) + ",max_C", type);
							lastType = type;
						}

						tim = uni.Time;
						val = (float)dsc.GetValue(uni);
						// Rows with begin <= tim < end fall in the skipped 8 seconds and are
						// ignored. The row that reaches end also closes the window without its
						// value being counted.
						if (tim < begin)
						{
							if (val > maxAct) maxAct = val;
							steps++;
							// With tabStep[0] = 10, every tenth collected row closes a block: its
							// running maximum is added to sec and counted in cmps, then reset.
							if (steps >= tabStep[index])
							{
								if (maximales[index, i] < maxAct) maximales[index, i] = maxAct;
								sec += maxAct;
								maxAct = 0;
								steps = 0;
								cmps++;
							}
						}

						else if (tim >= end)
						{
							// For example, block maxima 0.4, 0.5 and 0.6 give sec = 1.5 and cmps =
							// 3, so finals gets 0.5. If no block completed, this is 0/0 in float
							// arithmetic, which yields NaN.
							sec /= cmps;
							finals[index++, i] = sec;
							sec = 0;

							steps = 0;
							cmps = 0;
							maxAct = 0;
							// After all 15 windows are filled, the remaining rows are not read for
							// this channel.
							if (index == gn)
								break;
							// Moves to the next period: with end at start+30, the next window
							// collects until start+52 and closes at start+60.
							begin = end.AddSeconds(22);
							end = end.AddSeconds(30);
						}
					}
				}
				rows.Dispose();

				string str = "";
				for (int i = 0; i < gn; i++)
				{
					// Each output line holds tabBegin and tabEnd, then an average and maximum pair
					// for each channel column, tab-separated with CRLF endings.
					str += tabBegin[i].ToString() + "\t" +
							tabEnd[i].ToString() + "\t" +
							finals[i, 0].ToString() + "\t" +
							maximales[i, 0].ToString() + "\t" +
							finals[i, 1].ToString() + "\t" +
							maximales[i, 1].ToString() + "\t" +
							finals[i, 2].ToString() + "\t" +
							maximales[i, 2].ToString() + "\t" +
							finals[i, 3].ToString() + "\t" +
							maximales[i, 3].ToString() + "\r\n";
				}
				Clipboard.SetText(str);
			}
			catch (Exception ex)
			{
				AdvancedMessageBox.Show(ex.Message, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Hands the record to the dashboard panel before showing it, so the panel appears with the
		/// new measurement.
		/// </summary>
		public void SetDashboardMeasure(SmpMeasNameDB record)
		{
            panelDashboard.SetMeasure(record);
            dockPanelDashboard.Show();
        }

        private void bbDashboard_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			dockPanelDashboard.Show();
		}

		private void barManager1_ShortcutItemClick(object sender, DevExpress.XtraBars.ShortcutItemClickEventArgs e)
		{
			// Cancelling the shortcut lets either panel use Escape itself when it reports that it
			// wants it.
			if (e.Shortcut.Key == (Keys.Escape))
			{
				e.Cancel = panelCursorValueUni.EscapeWanted || panelTree.EscapeWanted;
			}
		}

		private void barButtonItem13_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The second full collection can reclaim objects whose finalizers ran during the
			// first.
			GC.Collect();
			GC.Collect();
		}

		private void bBNewWindow_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Launches another process of this same executable through the facade, with no
			// arguments.
			EnvisFacade.Instance.ExecuteModule(Application.ExecutablePath, null);
		}

		private void barButtonItem14_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Collects plugins that carry a PluginIDAttribute, using only the first attribute's
			// ID, and sorts them by ID. Each plugin becomes a line such as { 0x0000001A,
			// "Full.Type.Name" }, and the text goes to the clipboard.
			List<PluginInfo> plugins = PluginCollection.GetAllPlugins();

			string str = null;
			List<PluginIDAttribute> attribs;

			List<IDSTR> lys = new List<IDSTR>();
			foreach (PluginInfo pi in plugins)
			{
				attribs = pi.GetAtributes<PluginIDAttribute>();
				if (attribs.Count > 0)
				{
					lys.Add(new IDSTR { ID = attribs[0].ID, Name = pi.Plugin.FullName });
				}
			}
			lys.Sort((a, b) => a.ID.CompareTo(b.ID));
			foreach (IDSTR n in lys)
			{
				str += string.Format("{{ 0x{0:X8}, \"{1}\" }},\r\n", n.ID, n.Name);
			}

			Clipboard.SetText(str);
		}

		/// <summary>
		/// Copies each plugin project's build output into the Plugins folder next to the
		/// executable. bindir is the name of the executable's own folder, so the matching bin
		/// subfolder of each project is used. The copied and sameFiles counters are fields that the
		/// recursive Copy updates, so they are reset here before counting.
		/// </summary>
		private void barButtonItem15_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			copied = 0;
			sameFiles = 0;
			string appDir = Path.GetDirectoryName(Application.ExecutablePath);
			string bindir = Path.GetFileName(appDir);

			string pldir = appDir + @"\Plugins";

			// Climbs four folders from the executable's folder. For an executable in
			// R\a\b\c\Debug, the source root becomes R\Plugins.
			appDir = Path.GetDirectoryName(appDir);
			appDir = Path.GetDirectoryName(appDir);
			appDir = Path.GetDirectoryName(appDir);
			appDir = Path.GetDirectoryName(appDir);
			appDir += @"\Plugins";

			string[] dirs = Directory.GetDirectories(appDir);
			foreach (string dir in dirs)
			{
				// Project folders whose names end in "TBD" are left out.
				if (dir.EndsWith("TBD")) continue;
				appDir = dir + @"\bin\" + bindir;

				if (Directory.Exists(appDir))
					Copy(appDir, pldir);
			}

			AdvancedMessageBox.Show(this, string.Format("Copied: {0}\r\nAlready Exists: {1}", copied, sameFiles), null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Copies a folder tree recursively and never overwrites. A file already at the target only
		/// increments sameFiles; new files are copied and increment copied. Missing target folders
		/// are created at each level.
		/// </summary>
		void Copy(string sourceDir, string targetDir)
		{
			if (!Directory.Exists(targetDir))
				Directory.CreateDirectory(targetDir);

			foreach (var file in Directory.GetFiles(sourceDir))
			{
				string dest = Path.Combine(targetDir, Path.GetFileName(file));
				if (File.Exists(dest))
					sameFiles++;
				else
				{
					File.Copy(file, dest);
					copied++;
				}
			}
				
			foreach (var directory in Directory.GetDirectories(sourceDir))
				Copy(directory, Path.Combine(targetDir, Path.GetFileName(directory)));
		}

		/// <summary>
		/// Deletes .pdb files from the top level of sourceDir only, because GetFiles without a
		/// search option does not recurse. It then zips the whole tree recursively with no file
		/// filter. A missing source folder produces no file.
		/// </summary>
		void ZipLug(string sourceDir, string targetFile)
		{
			if (!Directory.Exists(sourceDir)) return;

			foreach (string file in Directory.GetFiles(sourceDir, "*.pdb"))
				File.Delete(file);

			FastZip zip = new FastZip();
			zip.CreateZip(targetFile, sourceDir, true, null);
		}

		/// <summary>
		/// Packs every plugin project's bin\Debug folder into &lt;project folder name&gt;.eplug at
		/// the Plugins root. It always uses Debug, unlike the copy action, which follows the
		/// executable's folder name.
		/// </summary>
		private void bBCreatePlugs_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			string appDir = Path.GetDirectoryName(Application.ExecutablePath);

			string pldir = appDir + @"\Plugins";

			appDir = Path.GetDirectoryName(appDir);
			appDir = Path.GetDirectoryName(appDir);
			appDir = Path.GetDirectoryName(appDir);
			appDir = Path.GetDirectoryName(appDir);
			appDir += @"\Plugins";

			string[] dirs = Directory.GetDirectories(appDir);
			foreach (string dir in dirs)
			{
				ZipLug(dir + @"\bin\Debug", appDir + @"\" + Path.GetFileName(dir) + ".eplug");
			}
		}

		private void barButtonItem16_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			EnvisFacade.InstallDriver(this);
		}

		private void barSubItemReport_Popup(object sender, EventArgs e)
		{
			panelTree.CreateReportMenu(barSubItemReport);
		}

		private void bbRestoreDB_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			using (RestoreDBForm frm = new RestoreDBForm())
			{
				// The handler runs while the dialog is open; it may close the dialog and schedule
				// the reconnect.
				frm.AfterRestoreDB += new EventHandler<RestoreDBForm.RestoreEventArgs>(frm_AfterRestoreDB);
				_ = frm.ShowDialog(this);
            }
		}

		private void frm_AfterRestoreDB(object sender, RestoreDBForm.RestoreEventArgs e)
		{
			Form f = sender as Form;
			// On Yes, the restore arguments are kept in resp, the restore form is closed, and the
			// reconnect is deferred through a 50 ms timer. The reconnect therefore runs on a later
			// message-loop tick, after ShowDialog has returned.
			if (AdvancedMessageBox.Show(f, string.Format(GlobalTR.RestoreDatabase0FinishedConnect, e.DB), GlobalTR.Information, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				resp = e;
				f.Close();
				Timer tr = new Timer { Interval = 50 };
				tr.Tick += trest_Tick;
				tr.Start();
			}
		}

		/// <summary>
		/// The timer fires once, because it is stopped and disposed on its first tick. resp is
		/// cleared only after DBReConnect returns.
		/// </summary>
		private void trest_Tick(object sender, EventArgs e)
		{
			(sender as Timer).Stop();
			(sender as Timer).Dispose();
			DBReConnect(resp.server, resp.DB, resp.user, resp.password, true, int.MinValue, null, null, null);
			resp = null;
        }

		/// <summary>
		/// Runs one check stage. The modal form is passed to the worker as its argument, and
		/// ShowDialog blocks until the completion handler closes it. The handler leaves a status in
		/// Tag: 0 = failed, 1 = passed, 2 = failed and multi-user must be restored, 3 = passed and
		/// multi-user must be restored. The method returns true for 1 or 3. setMultiUser is only
		/// ever set, never cleared, so a request from any stage survives later ones.
		/// </summary>
		private bool ChecknigDB(string txt, DoWorkEventHandler work, RunWorkerCompletedEventHandler completed, ref bool setMultiUser)
		{
			using (Form frm = new Form())
			{
				frm.ShowInTaskbar = false;
				frm.ControlBox = false;
				frm.Text = GlobalTR.DatabaseCheck + txt;
				frm.FormBorderStyle = FormBorderStyle.FixedSingle;
				frm.ClientSize = new Size(300, 30);
				frm.StartPosition = FormStartPosition.CenterParent;
				MarqueeProgressBarControl prb = new MarqueeProgressBarControl();
				prb.Dock = DockStyle.Fill;
				prb.Text = GlobalTR.CheckingDB + "...";
				prb.Properties.ShowTitle = true;
				frm.Controls.Add(prb);
				BackgroundWorker bw = new BackgroundWorker();
				bw.DoWork += work;
				if (completed != null)
					bw.RunWorkerCompleted += completed;
				// The worker is created on the UI thread, so RunWorkerCompleted runs there and can
				// show dialogs and close frm.
				bw.RunWorkerAsync(frm);
				frm.ShowDialog(this);
				int st = (int)frm.Tag;
				if (st == 2 || st == 3)
					setMultiUser = true;
				return st == 1 || st == 3;
			}
		}

		private void bbCheckDB_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Each stage runs only if the previous one returned true; the third stage's result is
			// not used.
			Session session = dataSource.DefaultSession as Session;
			bool setMultiUser = false;
            try
			{
                if (AdvancedMessageBox.Show(this, GlobalTR.TheDatabaseWillBeSwitchedToSingleUseModeWeRecommendClosingAllATD, GlobalTR.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) != DialogResult.OK)
					return;

				if (ChecknigDB(": " + GlobalTR.SwitchingToSingleUserMode, bwCheckDB0_DoWork, bwCheckDB0_RunWorkerCompleted, ref setMultiUser))
					if (ChecknigDB(": " + GlobalTR.SearchingForInconsistentData, bwCheckDB1_DoWork, bwCheckDB1_RunWorkerCompleted, ref setMultiUser))
						ChecknigDB(": " + GlobalTR.SearchingForFragmentedData, bwCheckDB2_DoWork, bwCheckDB2_RunWorkerCompleted, ref setMultiUser);
			}
			catch (Exception err)
			{
				log.Error("Error in check DB", err);
			}

			finally
			{
                try
                {
					// The database name comes from DB_NAME() inside dynamic SQL, because ALTER
					// DATABASE needs the name written out. This runs even after an exception,
					// whenever a stage reported that it had switched to single-user mode.
					if (setMultiUser)
						session.ExecuteNonQuery("DECLARE @sql NVARCHAR(MAX)='ALTER DATABASE [' + DB_NAME() + '] SET MULTI_USER';EXEC(@sql)");
				}
                catch (Exception exe)
				{
					log.Error("Error in SET MULTI_USER", exe);
				}
            }
        }

		#region Single User And duplicates

		/// <summary>
		/// The query returns 'S' if the database is already single-user. Otherwise it switches the
		/// database with ROLLBACK IMMEDIATE and returns no value, so setMultiUser marks that this
		/// check must switch it back. The result array is always { form, int or Exception,
		/// setMultiUser }. A failed switch reports -1 after showing its error on the form's thread
		/// through Invoke.
		/// </summary>
		private void bwCheckDB0_DoWork(object sender, DoWorkEventArgs e)
        {
            Session session = dataSource.DefaultSession as Session;
			bool setMultiUser = false;
            Form frm = e.Argument as Form;
            try
            {
                try
                {
                    if ((session.ExecuteScalar("IF (SELECT user_access_desc FROM sys.databases WHERE name = DB_NAME())='SINGLE_USER' SELECT 'S' ELSE " +
                        "BEGIN DECLARE @sql NVARCHAR(MAX)='ALTER DATABASE [' + DB_NAME() + '] SET SINGLE_USER WITH ROLLBACK IMMEDIATE';EXEC(@sql); END") as string) != "S")
                        setMultiUser = true;
                }
                catch (Exception ex)
                {
                    log.Error("Error in check DB", ex);
                    DialogResult dr = DialogResult.Cancel;
                    frm.Invoke(new Action(() => dr = AdvancedMessageBox.Show(frm, GlobalTR.FailedToSwitchTheDatabaseToSingleUserMode + "\r\n\r\n" + ex.GetExceptionMsg(), GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1)));
                    e.Result = new object[] { e.Argument, -1, setMultiUser };
                    return;
                }
                frm.Invoke(new Action(() => frm.Text = GlobalTR.DatabaseCheck + "-" + GlobalTR.SearchingForDuplicateArchiveDescriptions));
                // The return code drives the completion handler: 0 means nothing found, and a
                // positive value is passed to FixDBMessageBox.
                int res = FixDBMessageBox.CheckDB2025_1(session);
                e.Result = new object[] { e.Argument, res, setMultiUser };
            }
            catch (Exception err)
            {
                log.Error("Database Check Failed", err);
                e.Result = new object[] { e.Argument, err, setMultiUser };
            }
        }

        /// <summary>
        /// Maps the stage result to a Tag code. For example, res = 0 with setMultiUser true gives
        /// 3: continue, and restore multi-user later. With res &gt; 0, the fix dialog decides:
        /// Ignore continues, and any other result stops the chain.
        /// </summary>
        private void bwCheckDB0_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            object[] vals = e.Result as object[];
            Form frm = vals[0] as Form;
            frm.Close();
            frm.Dispose();
            bool setMultiUser = (bool)vals[2];
            if (vals[1] is int res)
            {
                if (res == -1)
                    frm.Tag = setMultiUser ? 2 : 0;
                else if (res == 0)
                    frm.Tag = setMultiUser ? 3 : 1;
                else if (res > 0)
                {
                    using (FixDBMessageBox f = new FixDBMessageBox(dataSource.DefaultSession as Session, res, DataLayerHelper.databaseName, true))
                        if (f.ShowDialog(this) == DialogResult.Ignore)
                            frm.Tag = setMultiUser ? 3 : 1;
                        else
                            frm.Tag = setMultiUser ? 2 : 0;
                }
            }
            else
            {
                AdvancedMessageBox.Show(this, (vals[1] as Exception).Message, GlobalTR.DatabaseCheck + " " + GlobalTR.Failed + "!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                frm.Tag = setMultiUser ? 2 : 0;
            }
        }

        #endregion

        #region Database Check

        /// <summary>
        /// The result array has four elements on success and two on exception; the completion
        /// handler tells them apart by Length.
        /// </summary>
        private void bwCheckDB1_DoWork(object sender, DoWorkEventArgs e)
        {
			Session session = dataSource.DefaultSession as Session;
			try
			{
				bool res = FixDBMessageBox.CheckDB(session, out long miss, out int bads);
				e.Result = new object[] { e.Argument, res, miss, bads };
			}
			catch (Exception ex)
			{
				log.Error("Database Check Failed", ex);
				e.Result = new object[] { e.Argument, ex };
			}
		}

		/// <summary>
		/// A passing check continues directly. Otherwise the fix dialog receives the miss and bads
		/// counts, and only Ignore lets the last stage run.
		/// </summary>
		private void bwCheckDB1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			object[] vals = e.Result as object[];
			Form frm = vals[0] as Form;
			frm.Close();
			frm.Dispose();
			if (vals.Length == 4)
			{
				if ((bool)vals[1])
					frm.Tag = 1;
				else
					using (FixDBMessageBox f = new FixDBMessageBox(dataSource.DefaultSession as Session, (long)vals[2], (int)vals[3], DataLayerHelper.databaseName, true))
						frm.Tag = f.ShowDialog(this) == DialogResult.Ignore ? 1 : 0;
			}
			else
			{
				frm.Tag = 0;
				AdvancedMessageBox.Show(this, (vals[1] as Exception).Message, GlobalTR.DatabaseCheck + " " + GlobalTR.Failed + "!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
		}

		#endregion

		#region Dedicated

		/// <summary>
		/// If ColsExists reports that the columns do not exist, null is passed on, and the handler
		/// shows the older-SQL-Server warning. When neither ded nor mer is set, the stage passes
		/// without running CheckDB2025_2.
		/// </summary>
		private void bwCheckDB2_DoWork(object sender, DoWorkEventArgs e)
		{
			Session session = dataSource.DefaultSession as Session;
			try
			{
				FixDBMessageBox.ColsExists(session, out bool ded, out bool mer, out bool exists);
                if (exists)
				{
                    if (ded || mer)
                    {
						bool res = FixDBMessageBox.CheckDB2025_2(session, ded, mer);
						e.Result = new object[] { e.Argument, res, ded, mer };
					}
					else
						e.Result = new object[] { e.Argument, true, ded, mer };
				}
				else
					e.Result = new object[] { e.Argument, null };
			}
			catch (Exception ex)
			{
				log.Error("Database Check Failed", ex);
				e.Result = new object[] { e.Argument, ex };
			}
		}

		/// <summary>
		/// Final stage: it sets Tag only to 0 or 1 and never requests a multi-user restore. A
		/// passing check shows the database-OK message; a failing one opens the fix dialog with the
		/// ded and mer flags.
		/// </summary>
		private void bwCheckDB2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			object[] vals = e.Result as object[];
			Form frm = vals[0] as Form;
			frm.Close();
			frm.Dispose();
			object res = vals[1];
			if (res is bool b)
			{
				frm.Tag = 0;
				if (b)
					AdvancedMessageBox.Show(this, GlobalTR.DatabaseIsOK, GlobalTR.DatabaseCheck, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				else
					using (FixDBMessageBox f = new FixDBMessageBox(dataSource.DefaultSession as Session, (bool)vals[2], (bool)vals[3], DataLayerHelper.databaseName, false))
						frm.Tag = f.ShowDialog(this) == DialogResult.Ignore ? 1 : 0;
			}
			else if (res is Exception exe)
			{
				frm.Tag = 0;
				AdvancedMessageBox.Show(this, exe.Message, GlobalTR.DatabaseCheck + " " + GlobalTR.Failed + "!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
            else
            {
                frm.Tag = 0;
                AdvancedMessageBox.Show(this, GlobalTR.YouAreUsingAnOlderVersionOfSQLServerThisFeatureIsSupportedInSQLServer2016AndNewer, GlobalTR.DatabaseCheck, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        #endregion

        public string TicketAutor
		{
			get => _TicketAutor;
			// The comment panel is updated first. If that throws, the backing field keeps its old
			// value and no graph is changed; the error is only logged. Otherwise every GrafN in a
			// graph-tagged panel gets the new author.
			set
			{
				try
				{
					panelComments1.SetAutor(value);
					_TicketAutor = value;
					foreach (DockPanel dp in dockManager1.Panels)
						if (dp.Tag == GuiHelper.GraphTag)
							if (dp.Controls.Count > 0 && dp.Controls[0].Controls.Count > 0)
							{
								GrafN gn = dp.Controls[0].Controls[0] as GrafN;
								if (gn != null)
									gn.SetAutor(value);
							}
				}
				catch (Exception e)
				{
					log.Error(e);
				}
			}
		}

		private void ReadTicketUserName()
		{
			// An empty or missing registry value falls back to the Windows user name.
			string un = RegENVIS.Read("Comments", "UserName", "");
			TicketAutor = string.IsNullOrEmpty(un)
				? Environment.UserName
				: un;
		}

		/// <summary>
		/// Clears old dashboard graphs first. If a graph panel already shows the ticket, that panel
		/// is brought forward and no new graph is made. Otherwise a new ticket graph is created and
		/// given the form's drag-and-drop handlers, unless the creator returns something that is
		/// not a Control.
		/// </summary>
		public void AddNewGrafTicket(Ticket ticket)
		{
			panelDashboard.ClearOldGraphs();

            foreach (DockPanel dp in dockManager1.Panels)
				if (dp.Tag == GuiHelper.GraphTag)
					if (dp.Controls.Count > 0 && dp.Controls[0].Controls.Count > 0)
					{
						GrafN gn = dp.Controls[0].Controls[0] as GrafN;
						if (gn != null && gn.IsTicket(ticket))
						{
							dp.Show();
							return;
						}
					}

            Control ctrl = GrafN.CreateGrafTicket(ticket, dockManager1, miop, dataSource, DevExpress.Xpo.Session.DefaultSession) as Control;
			if (ctrl == null)
				return;
			ctrl.DragEnter += MainForm_DragEnter;
			ctrl.DragDrop += MainForm_DragDrop;
		}

		/// <summary>
		/// Stops at the first graph that reports it refreshed the ticket, so later graphs are not
		/// asked.
		/// </summary>
		public void RefreshTicketGraphs(Ticket t)
		{
			try
			{
				foreach (DockPanel dp in dockManager1.Panels)
					if (dp.Tag == GuiHelper.GraphTag)
						if (dp.Controls.Count > 0 && dp.Controls[0].Controls.Count > 0)
						{
							if (dp.Controls[0].Controls[0] is GrafN gn && gn.RefreshTicket(t))
								break;
						}
			}
			catch (Exception e)
			{
				log.Error(e);
			}
		}

		/// <summary>
		/// Collects the graphs that hold any ticket once. Then, for each ticket, it tries them in
		/// panel order until one accepts the refresh.
		/// </summary>
		public void RefreshTicketsGraphs(List<Ticket> ts)
		{
			try
			{
				List<GrafN> gns = new List<GrafN>();
				foreach (DockPanel dp in dockManager1.Panels)
					if (dp.Tag == GuiHelper.GraphTag)
						if (dp.Controls.Count > 0 && dp.Controls[0].Controls.Count > 0)
						{
							if (dp.Controls[0].Controls[0] is GrafN gn)
							{
								gn = dp.Controls[0].Controls[0] as GrafN;
								if (gn.IsAnyTicket())
									gns.Add(gn);
							}
						}
				int cg = gns.Count;
				if (cg > 0)
					foreach (Ticket t in ts)
						for (int i = 0; i < cg; i++)
							if (gns[i].RefreshTicket(t))
								break;
			}
			catch (Exception e)
			{
				log.Error(e);
			}
		}

		/// <summary>
		/// Stops at the first graph that reports it removed the ticket.
		/// </summary>
		public void RemoveTicketGraphs(Ticket t)
		{
			try
			{
				foreach (DockPanel dp in dockManager1.Panels)
					if (dp.Tag == GuiHelper.GraphTag)
						if (dp.Controls.Count > 0 && dp.Controls[0].Controls.Count > 0)
						{
							if (dp.Controls[0].Controls[0] is GrafN gn && gn.RemoveTicket(t))
								break;
						}
			}
			catch (Exception e)
			{
				log.Error(e);
			}
		}

		/// <summary>
		/// A graph that removes a ticket is dropped from the candidate list for later tickets. For
		/// example, with two graphs, after the first removes ticket A, only the second is tried for
		/// ticket B. If it removes B while it is the only candidate left, the method returns.
		/// </summary>
		public void RemoveTicketsGraphs(List<Ticket> ts)
		{
			try
			{
				List<GrafN> gns = new List<GrafN>();
				foreach (DockPanel dp in dockManager1.Panels)
					if (dp.Tag == GuiHelper.GraphTag)
						if (dp.Controls.Count > 0 && dp.Controls[0].Controls.Count > 0)
						{
							if (dp.Controls[0].Controls[0] is GrafN gn && gn.IsAnyTicket())
								gns.Add(gn);
						}
				int cg = gns.Count;
				if (cg > 0)
					foreach (Ticket t in ts)
					{
						for (int i = 0; i < cg; i++)
						{
							if (gns[i].RemoveTicket(t))
							{
								if (cg == 1)
									return;
								gns.RemoveAt(i);
								cg--;
								break;
							}
						}
					}
			}
			catch (Exception e)
			{
				log.Error(e);
			}
		}

		/// <summary>
		/// These three methods pass ticket changes straight to the comment panel; graph panels are
		/// updated separately by the methods above.
		/// </summary>
		public void RefreshTicketInCommentPanel(Ticket t)
		{
			panelComments1.UpdateTicket(t);
		}

		public void RefreshTicketsInCommentPanel(List<Ticket> ts)
		{
			panelComments1.UpdateTickets(ts);
		}

		public void DeleteTicketInCommentPanel(Ticket t)
		{
			panelComments1.RemoveTicket(t);
		}
	}
}
