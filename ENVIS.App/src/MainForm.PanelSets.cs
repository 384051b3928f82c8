/*
 * Decides which dock panels and View-menu buttons the main form shows for the selected
 * measurement's device type, and keeps that choice when the dock layout is reset.
 * SetPanelsAssociation pairs each dock panel with its menu button in PanelAssociation.Panels and
 * stores each pair in its panel's Tag. setVisiblePanels walks that array to show the requested
 * panels and retag their buttons, and barB1_ItemClick and dockPanelMain_VisibilityChanged read
 * those tags back. ResetPanels restores a layout from a stream, re-points the pairs at the current
 * panel fields through ResetPanelsAssociation and reruns SetPanels. AddPanelsControlsFirst fills
 * the tree, group tree and cursor panels with their controls and wires the group tree's events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Timers;
using System.Windows.Forms;
using ENVIS.Model;
using QUADETOR;
using static QUADETOR.GUILib.GuiHelper;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Easy.Logger;
using log4net.Appender;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraCharts;
using DevExpress.XtraDiagram;
using DevExpress.XtraDiagram.Behaviors;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace ENVIS.App{
	public partial class MainForm : Form
	{
		/// <summary>
		/// The branches are tested in order and the first match wins. An archive definition beats
		/// everything, a null identification gets only the panels every set includes, and a
		/// universal archive is tested before any device type. The nested tests show that
		/// isDeviceType can hold for several types at once, so moving a branch changes which panel
		/// set an identification gets.
		/// </summary>
		public void SetPanels(SmpIdentifyDB ident, bool isDS)
		{
			try
			{
				// Both managers stay in update mode until the panel set is final, so the many hide
				// and show changes below are batched.
				barManager1.BeginUpdate();
				dockManager1.BeginUpdate();
				CIdentification _identification = null;
				if (ident != null) _identification = ident.Identifycation;

				// Buttons are hidden before any branch runs, so each call starts from no buttons
				// and only the chosen set's associations are switched on again in
				// setVisiblePanels.
				HideAllButtons();
				// This test comes before the null-identification test, so an ident with an
				// ArchiveDef gets dockPanelUni even when its Identifycation is null.
				if (ident != null && ident.ArchiveDef != null)
				{
					setVisiblePanels(isDS, dockPanelUni);
				}
				else if (_identification == null)
				{
					setVisiblePanels(isDS);
				}
				else if (ident.IsUniArch)
				{
					// ALL_SWITCHING_PS gets three universal panels; any other universal archive
					// gets the full set of thirteen.
					if (ident.PropsTypeDB == UniFlags.Flags.ALL_SWITCHING_PS)
					{
						setVisiblePanels(isDS, dockPanelUni, dockPanelUniJaltaro, dockPanelUniPQMain);
					}
					else
					{
						setVisiblePanels(isDS, dockPanelUni, dockPanelUniLog, dockPanelUniJaltaro, dockPanelUniWave,
							dockPanelUniPQMain,
							dockPanelUniPQEvent, dockPanelUniHistogram, dockPanelUniUnbalance,
							dockPanelUniElog, dockPanelUniTrend, dockPanelUniSprofile, dockPanelUniMprofile,
							dockPanelUniMaxMin);
					}
				}
				else if (_identification.isDeviceType(EDeviceType.POWERPAD_MAIN))
				{
					setVisiblePanels(isDS, dockPanelPA33);
				}
				else if (_identification.isDeviceType(EDeviceType.GSM_MAIN))
				{
					setVisiblePanels(isDS, dockPanelMain, dockPanelJaltaro, dockPanelLog);
				}
				else if (_identification.isDeviceType(EDeviceType.DIRIS_B45))
				{
					// Every DIRIS_B45 variant starts from the main, Jaltaro and log panels, and
					// the extras are appended below.
					var dl = new List<DockPanel>
					{
						dockPanelMain,
						dockPanelJaltaro,
						dockPanelLog
					};
					// PQE is tested first, so an identification that matches PQE and also
					// DIRIS_B45_WITH_LOG or VECTIS gets only dockPanelPQEvents added.
					if (_identification.isDeviceType(EDeviceType.PQE))
						dl.Add(dockPanelPQEvents);
					else if (_identification.isDeviceType(EDeviceType.DIRIS_B45_WITH_LOG, EDeviceType.VECTIS))
						dl.AddRange(new[] { dockPanelProfil, dockPanelPmax, dockPanelPQMain, dockPanelPQEvents, dockPanelPQWeek, dockPanelPQWave, dockPanelPQHalfWaves });
					else
						dl.AddRange(new[] { dockPanelProfil, dockPanelPmax });

					// The DIR_400 and DIR_500 tests are independent of each other and of the
					// branch above, so a device matching both gets both panels.
					if (_identification.isDeviceType(EDeviceType.DIR_400))
						dl.Add(dockPanelHDO);
					if (_identification.isDeviceType(EDeviceType.DIR_500))
						dl.Add(dockPanelRawWave);
					setVisiblePanels(isDS, dl.ToArray());
				}
				else if (_identification.isDeviceType(EDeviceType.VECTIS_MAIN))
				{
					var dl = new List<DockPanel>
					{
						dockPanelMain,
						dockPanelJaltaro,
						dockPanelLog,
						
						dockPanelPQMain,
						dockPanelPQEvents,
						dockPanelPQWeek,
						dockPanelPQWave,
						dockPanelPQHalfWaves
					};
					if (_identification.isDeviceType(EDeviceType.DIR_400))
						dl.Add(dockPanelHDO);
					if (_identification.isDeviceType(EDeviceType.DIR_500))
						dl.Add(dockPanelRawWave);
					setVisiblePanels(isDS, dl.ToArray());
				}
				else if (_identification.isDeviceType(EDeviceType.VS))
				{
					setVisiblePanels(isDS, dockPanelNovar);
				}
				else if (_identification.isDeviceType(EDeviceType.CU_EM))
				{
					setVisiblePanels(isDS, dockPanelSMZJaltaro, dockPanelSMZMain, dockPanelSMZMProflie);
				}
				else if (_identification.isDeviceType(EDeviceType.CICOVA_SML2_LOG))
				{
					setVisiblePanels(isDS, dockPanelSML);
				}
				else if (_identification.isDeviceType(EDeviceType.ROUTER))
				{
					setVisiblePanels(isDS, dockPanelJaltaro);
				}
				else if (_identification.isDeviceType(EDeviceType.ROUTER_V4))
				{
					setVisiblePanels(isDS, dockPanelLog, dockPanelJaltaro, dockPanelMain, dockPanelCursorValue);
				}
				else if (_identification.isDeviceType(EDeviceType.CICOVA_SMG1_EXT))
				{
					setVisiblePanels(isDS, dockPanelMain, dockPanelJaltaro, dockPanelCursorValue);
				}
				else if (_identification.isDeviceType(EDeviceType.VECTIS_EXT))
				{
					var dl = new List<DockPanel> { dockPanelMain, dockPanelJaltaro, dockPanelLog, dockPanelCursorValue };
					if (_identification.isDeviceType(EDeviceType.DIR_400))
						dl.Add(dockPanelHDO);
					if (_identification.isDeviceType(EDeviceType.DIR_500))
						dl.Add(dockPanelRawWave);
					setVisiblePanels(isDS, dl.ToArray());
				}
				else if (_identification.isDeviceType(EDeviceType.SMART_METER))
				{
					setVisiblePanels(isDS, dockPanelNRC);
				}
				else if (_identification.isDeviceType(EDeviceType.CIRCUTOR_ES_1_Z1_1))
				{
					setVisiblePanels(isDS, dockPanelSMD);
				}
				else
				{
					setVisiblePanels(isDS);
				}


				if (dockPanelTree.Visibility == DockVisibility.Visible)
					dockPanelTree.Show();
				if (dockPanelGroupTree.Visibility == DockVisibility.Visible)
					dockPanelGroupTree.Show();

				// HiddenInstrumentList follows isGroups, the same flag that makes setVisiblePanels
				// add dockPanelGroupTree.
				panelTree.HiddenInstrumentList = isGroups;

				dockManager1.EndUpdate();
				barManager1.EndUpdate();
			}
			catch (Exception ex)
			{
				log.Error("Error in SetPanels", ex);
			}
		}

		/// <summary>
		/// Adds the panels that every set gets to the requested ones: the tree and log panels
		/// always, the group tree when isGroups is set, and the cursor and ticket panels when isDS
		/// is true. A panel can appear twice, for example dockPanelCursorValue from the ROUTER_V4
		/// branch together with isDS. Only membership counts, so duplicates do no harm.
		/// </summary>
		void setVisiblePanels(bool isDS, params DockPanel[] panels)
		{
			try
			{
				var panelsList = new List<DockPanel>(panels);
				panelsList.Add(dockPanelTree);
				if (isGroups)
					panelsList.Add(dockPanelGroupTree);
				if (isDS)
				{
					panelsList.Add(dockPanelCursorValue);
					panelsList.Add(dockPanelCursorGraph);
					panelsList.Add(dockPanelCursorsStats);
					panelsList.Add(dockPanelTickets);
				}

				panelsList.Add(dockPanelLog4Net);

				// Only panels listed in PanelAssociation.Panels are shown or hidden here; any
				// other panel, such as dockPanelDashboard, keeps its state. Membership is tested
				// by reference, so each association must point at the current panel object.
				foreach (var panelAssociation in PanelAssociation.Panels)
				{
					bool isVisible = false;
					foreach (var item in panelsList)
					{
						if (item == panelAssociation.panel)
						{
							isVisible = true;
							break;
						}
					}

					if (isVisible)
					{
						// Several associations share one button. The array is walked in order, so
						// when two of them are visible the later one keeps the Tag that
						// barB1_ItemClick reads.
						panelAssociation.button.Tag = panelAssociation;
						panelAssociation.setVisibility(true);
					}
					else if (panelAssociation.panel.Visibility != DockVisibility.Hidden)
						panelAssociation.panel.Visibility = DockVisibility.Hidden;
				}
			}
			catch (Exception ex)
			{
				log.Error("Error in setVisiblePanels", ex);
			}
		}

		/// <summary>
		/// Builds the View menu from the general panel buttons at top level and three submenus with
		/// localized captions that group the rest. Each call adds another three submenus to
		/// barSubItemView.
		/// </summary>
		public void setView()
		{
			barSubItemView.AddItem(barBDashboard);
			barSubItemView.AddItem(barBTree);
			barSubItemView.AddItem(barBGroups);
			barSubItemView.AddItem(barBCursorValue);
			barSubItemView.AddItem(barBCursorGraph);
			barSubItemView.AddItem(barBCursorsStats);

			barSubItemView.AddItem(barBLog4Net);
			barSubItemView.AddItem(barBComments);

			DevExpress.XtraBars.BarSubItem bs1 = new DevExpress.XtraBars.BarSubItem(barManager1, Resources.GlobalTR.ElectricityMeter);
			barSubItemView.AddItem(bs1);
			bs1.AddItem(barBJaltaro);
			bs1.AddItem(barBPmax);

			bs1 = new DevExpress.XtraBars.BarSubItem(barManager1, Resources.GlobalTR.PQArchive);
			barSubItemView.AddItem(bs1);
			bs1.AddItem(barBPQMain);
			bs1.AddItem(barBPQEvents);
			bs1.AddItem(barBPQWeek);
			bs1.AddItem(barBPQOscilogram);
			bs1.AddItem(barBPQTrend);
			bs1.AddItem(barBTrend);
			bs1.AddItem(barBHDO);
			bs1.AddItem(barBRawData);
			bs1.AddItem(barBUnbalance);

			bs1 = new DevExpress.XtraBars.BarSubItem(barManager1, Resources.GlobalTR.Main);
			barSubItemView.AddItem(bs1);
			bs1.AddItem(barBMain);
			bs1.AddItem(barBLog);
			bs1.AddItem(barBMProfile);
			bs1.AddItem(barBHistogram);
			bs1.AddItem(barBELog);
			bs1.AddItem(barBSProfileUNI);
			bs1.AddItem(barBMProfileUNI);
			bs1.AddItem(barBMaxMin);
		}

		/// <summary>
		/// The button's Tag is the association that setVisiblePanels stored last. A button that was
		/// never tagged, or that carries something else in its Tag, does nothing.
		/// </summary>
		void barB1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (e.Item is DevExpress.XtraBars.BarButtonItem)
			{
				PanelAssociation pa = ((DevExpress.XtraBars.BarButtonItem)e.Item).Tag as PanelAssociation;
				if (pa != null)
				{
					pa.setByButton();
					// The button opens the voltage events table without a filter and with all its
					// columns: neither stays from an earlier Table of Selected Values.
					if (pa.panel == dockPanelUniPQEvent)
					{
						panelUniPQEvent.SetFilter(null);
						panelUniPQEvent.OnResetButton(null, null);
					}
				}
			}
		}

		/// <summary>
		/// Reads the association from the sender's Tag, so it works for any panel that
		/// SetPanelsAssociation tagged, not only dockPanelMain.
		/// </summary>
		private void dockPanelMain_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e)
		{
			if (sender is DevExpress.XtraBars.Docking.DockPanel)
			{
				DevExpress.XtraBars.Docking.DockPanel p = sender as DevExpress.XtraBars.Docking.DockPanel;
				if (p.Tag is PanelAssociation)
				{
					(p.Tag as PanelAssociation).setByPanelVisibility(true);
				}
			}
		}

		/// <summary>
		/// Wraps the bytes in a MemoryStream that is disposed once the reset has finished.
		/// </summary>
		void ResetPanels(byte[] layoutBytes)
		{
			using (MemoryStream ms = new MemoryStream(layoutBytes))
			{
				ResetPanels(ms);
			}
		}

		void ResetPanels(Stream layoutStream)
		{
			try
			{
				// Drawing stays suspended for the whole reset; the finally block resumes it even
				// when the restore throws.
				SuspendDrawing();
				// Removes the file at panel_File, if it exists, before the new layout is applied.
				if (File.Exists(panel_File)) File.Delete(panel_File);

				// Panels whose Tag is an AdvPanel are captured before the restore and docked back
				// afterwards as tabs.
				DevExpress.XtraBars.Docking.DockPanel[] panels = dockManager1.Panels.Where(item => item.Tag is QUADETOR.GUILib.GuiHelper.AdvPanel).ToArray();

				// Rewinds the stream so the layout is read from its start even when the stream was
				// read before.
				layoutStream.Position = 0;
				dockManager1.RestoreLayoutFromStream(layoutStream);
				ResetPanelsControls();
				// This must run before SetPanels, because setVisiblePanels matches panels by
				// reference against the associations.
				ResetPanelsAssociation();
				// With a selected measurement its identification is used and the cursor panels are
				// included. Without one there is no identification, and the cursor panels appear
				// only when a data source is loaded.
				if (panelDataNavig.MeasureSelected != null)
					SetPanels(panelDataNavig.MeasureSelected.identifyDB, true);
				else
					SetPanels(null, dataSource != null);

				// Searches from the end for the last panel with no child panels (Count 0) to use
				// as the tab target, and falls back to Panels[0] if every panel has children. For
				// example, with [A(2 children), B(0), C(1)] the loop checks C, then B, and picks
				// B.
				DevExpress.XtraBars.Docking.DockPanel m = null;
				for (int i = dockManager1.Panels.Count - 1; i >= 0; i--)
				{
					var mm = dockManager1.Panels[i];
					if (mm.Count == 0)
					{
						m = mm;
						break;
					}
				}
				if (m == null)
					m = dockManager1.Panels[0];

				foreach (var item in panels)
				{
					// Each captured panel is added with Fill docking and then tabbed into the
					// target found above.
					dockManager1.AddPanel(DevExpress.XtraBars.Docking.DockingStyle.Fill, item);
					item.DockAsTab(m);
				}
				panelUniHistogram.PanelResetDefault();
				dockPanelDashboard.Show();
			}
			catch (Exception ex)
			{
				log.Error("Error while reset Panels", ex);
			}
			finally
			{
				ResumeDrawing();
			}
		}
		/// <summary>
		/// The order of this array is relied on by the fixed indices in ResetPanelsAssociation.
		/// Several panels share one button (barBMain, barBJaltaro, etc.); setVisiblePanels resolves
		/// this by rewriting the button's Tag.
		/// </summary>
		void SetPanelsAssociation()
		{
			// Builds forty associations at indices 0 to 39, and the second constructor argument is
			// null in every entry. Each entry holds the panel object that its field refers to at
			// the time of the call.
			PanelAssociation.Panels = new PanelAssociation[]
			{
					new PanelAssociation(dockPanelTree, null, barBTree),
					new PanelAssociation(dockPanelMain, null, barBMain),
					new PanelAssociation(dockPanelJaltaro, null, barBJaltaro),
					new PanelAssociation(dockPanelLog, null, barBLog),
					new PanelAssociation(dockPanelProfil, null, barBMProfile),
					new PanelAssociation(dockPanelPQMain, null, barBPQMain),
					new PanelAssociation(dockPanelPQEvents, null, barBPQEvents),
					new PanelAssociation(dockPanelCursorValue, null, barBCursorValue),
					new PanelAssociation(dockPanelCursorGraph, null, barBCursorGraph),
					new PanelAssociation(dockPanelCursorsStats, null, barBCursorsStats),
					new PanelAssociation(dockPanelPQWeek, null, barBPQWeek),
					new PanelAssociation(dockPanelPQWave, null, barBPQOscilogram),
					new PanelAssociation(dockPanelPmax, null, barBPmax),
					new PanelAssociation(dockPanelPQHalfWaves, null, barBPQTrend),
					new PanelAssociation(dockPanelSML, null, barBMain),
					new PanelAssociation(dockPanelNovar, null, barBMain),
					new PanelAssociation(dockPanelSMZMain, null, barBMain),
					new PanelAssociation(dockPanelSMZMProflie, null, barBMProfile),
					new PanelAssociation(dockPanelSMZJaltaro, null, barBJaltaro),
					new PanelAssociation(dockPanelPA33, null, barBMain),
					new PanelAssociation(dockPanelNRC, null, barBMain),
					new PanelAssociation(dockPanelSMD, null, barBMain),
					new PanelAssociation(dockPanelLog4Net, null, barBLog4Net),
					new PanelAssociation(dockPanelUni, null, barBMain),
					new PanelAssociation(dockPanelUniJaltaro, null, barBJaltaro),
					new PanelAssociation(dockPanelUniLog, null, barBLog),
					new PanelAssociation(dockPanelUniWave, null, barBRawData),
					new PanelAssociation(dockPanelUniPQMain, null, barBPQMain),
					new PanelAssociation(dockPanelUniPQEvent, null, barBPQEvents),
					new PanelAssociation(dockPanelHDO, null, barBHDO),
					new PanelAssociation(dockPanelRawWave, null, barBRawData),
					new PanelAssociation(dockPanelUniHistogram, null, barBHistogram),
					new PanelAssociation(dockPanelUniUnbalance, null, barBUnbalance),
					new PanelAssociation(dockPanelUniElog, null, barBELog),
					new PanelAssociation(dockPanelUniTrend, null, barBTrend),
					new PanelAssociation(dockPanelUniSprofile, null, barBSProfileUNI),
					new PanelAssociation(dockPanelUniMprofile, null, barBMProfileUNI),
					new PanelAssociation(dockPanelUniMaxMin, null, barBMaxMin),
					new PanelAssociation(dockPanelTickets, null, barBComments),
					new PanelAssociation(dockPanelGroupTree, null, barBGroups)
			};
			// Each panel's Tag points back to its association, which
			// dockPanelMain_VisibilityChanged relies on.
			foreach (var item in PanelAssociation.Panels)
			{
				item.panel.Tag = item;
			}
		}

		void ResetPanelsAssociation()
		{
			// Only the panel field is rebound; the buttons and the array order stay as they are. A
			// new entry in SetPanelsAssociation needs a line here at the same index, or its
			// association keeps the panel reference it was built with.
			PanelAssociation.Panels[0 /*"dockPanelTree"*/].panel = dockPanelTree;
			PanelAssociation.Panels[1 /*"dockPanelMain"*/].panel = dockPanelMain;
			PanelAssociation.Panels[2 /*"dockPanelJaltaro"*/].panel = dockPanelJaltaro;
			PanelAssociation.Panels[3 /*"dockPanelLog"*/].panel = dockPanelLog;
			PanelAssociation.Panels[4 /*"dockPanelProfil"*/].panel = dockPanelProfil;
			PanelAssociation.Panels[5 /*"dockPanelPQMain"*/].panel = dockPanelPQMain;
			PanelAssociation.Panels[6 /*"dockPanelPQEvents"*/].panel = dockPanelPQEvents;
			PanelAssociation.Panels[7 /*"dockPanelCursorValue"*/].panel = dockPanelCursorValue;
			PanelAssociation.Panels[8 /*"dockPanelCursorGraph"*/].panel = dockPanelCursorGraph;
			PanelAssociation.Panels[9 /*"dockPanelCursorsStats"*/].panel = dockPanelCursorsStats;
			PanelAssociation.Panels[10 /*"dockPanelPQWeek"*/].panel = dockPanelPQWeek;
			PanelAssociation.Panels[11 /*"dockPanelPQWave"*/].panel = dockPanelPQWave;
			PanelAssociation.Panels[12 /*"dockPanelPmax"*/].panel = dockPanelPmax;
			PanelAssociation.Panels[13 /*"dockPanelPQHalfWaves"*/].panel = dockPanelPQHalfWaves;
			PanelAssociation.Panels[14 /*"dockPanelSML"*/].panel = dockPanelSML;
			PanelAssociation.Panels[15 /*"dockPanelNovar"*/].panel = dockPanelNovar;
			PanelAssociation.Panels[16 /*"dockPanelSMZMain"*/].panel = dockPanelSMZMain;
			PanelAssociation.Panels[17 /*"dockPanelSMZMProflie"*/].panel = dockPanelSMZMProflie;
			PanelAssociation.Panels[18 /*"dockPanelSMZJaltaro"*/].panel = dockPanelSMZJaltaro;
			PanelAssociation.Panels[19 /*"dockPanelPA33"*/].panel = dockPanelPA33;
			PanelAssociation.Panels[20 /*"dockPanelNRC"*/].panel = dockPanelNRC;
			PanelAssociation.Panels[21 /*"dockPanelSMD"*/].panel = dockPanelSMD;
			PanelAssociation.Panels[22 /*"dockPanelLog4Net"*/].panel = dockPanelLog4Net;
			PanelAssociation.Panels[23 /*"dockPanelUni"*/].panel = dockPanelUni;
			PanelAssociation.Panels[24 /*"dockPanelUniJaltaro"*/].panel = dockPanelUniJaltaro;
			PanelAssociation.Panels[25 /*"dockPanelUniLog"*/].panel = dockPanelUniLog;
			PanelAssociation.Panels[26 /*"dockPanelUniWave"*/].panel = dockPanelUniWave;
			PanelAssociation.Panels[27 /*"dockPanelUniPQMain"*/].panel = dockPanelUniPQMain;
			PanelAssociation.Panels[28 /*"dockPanelUniPQEvent"*/].panel = dockPanelUniPQEvent;
			PanelAssociation.Panels[29 /*"dockPanelHDO"*/].panel = dockPanelHDO;
			PanelAssociation.Panels[30 /*"dockPanelRawWave"*/].panel = dockPanelRawWave;
			PanelAssociation.Panels[31 /*"dockPanelUniHistogram"*/].panel = dockPanelUniHistogram;
			PanelAssociation.Panels[32 /*"dockPanelUniUnbalance"*/].panel = dockPanelUniUnbalance;
			PanelAssociation.Panels[33 /*"dockPanelUniElog"*/].panel = dockPanelUniElog;
			PanelAssociation.Panels[34 /*"dockPanelUniTrend"*/].panel = dockPanelUniTrend;
			PanelAssociation.Panels[35 /*"dockPanelUniSprofile"*/].panel = dockPanelUniSprofile;
			PanelAssociation.Panels[36 /*"dockPanelUniMprofile"*/].panel = dockPanelUniMprofile;
			PanelAssociation.Panels[37 /*"dockPanelUniMaxMin"*/].panel = dockPanelUniMaxMin;
			PanelAssociation.Panels[38 /*"dockPanelTickets"*/].panel = dockPanelTickets;
			PanelAssociation.Panels[39 /*"dockPanelGroupTree"*/].panel = dockPanelGroupTree;
		}


		/// <summary>
		/// Creates the controls of the tree, group tree and cursor panels and places them in their
		/// dock panels. It also wires the group tree's events to the tree, the data source and the
		/// removal queue, and sets three panel titles.
		/// </summary>
		void AddPanelsControlsFirst()
		{
			panelTree = new ENVIS.App.UI_panels.PanelTree(this);
			dockPanelTree.Controls.Add(panelTree);
			panelDashboard.mainForm = this;

			panelGroupTree = new ENVIS.App.UI_panels.PanelGroupTree(this);
			// Selecting a measurement in the group tree is passed on to the instrument tree.
			panelGroupTree.SelectMeasure += (s, a) => { panelTree.SelectMeasure(a.Record); };
			// The lambda reads the dataSource field when the event fires, so the group tree always
			// gets the current data source, not the one present at wiring time.
			panelGroupTree.GetDS += (s, a) => { a.DS = dataSource; };
			// Queues one removal per record, and clears the navigation, measurement text and tree
			// quantities afterwards if the currently selected measurement was among the records.
			panelGroupTree.DeleteMeasures += (s, a) => 
			{ 
				bool hadSelected = false;

				var selectedDateRange = a.Range;

				dockManager1.BeginUpdate();
				var selectedMeasure = panelDataNavig.MeasureSelected;

				string name;
				string addStr = a.AddStr;
				// The space is added only when there is a suffix. For example, record "M1" with
				// AddStr "part" gives "M1 part", and with an empty AddStr gives just "M1".
				if (!string.IsNullOrEmpty(addStr))
					addStr = " " + addStr;

				
				// Each record gets its own erase progress panel, created while the dock manager is
				// in update mode, and its own queued WIRem operation carrying the shared date
				// range.
				foreach (var record in a.RecordsToDelete)
				{
					// This is an equality test against the selection taken before the loop, so it
					// is unaffected by anything the queued operations change.
					if (record == selectedMeasure)
						hadSelected = true;

					name = record.ToString() + addStr;
					UI_panels.MySqlTimerPanel panelWR = new UI_panels.MySqlTimerPanel(dockManager1,
						Resources.GlobalTR.Erase + " " + name,
						Resources.GlobalTR.Erase.ToUpper() + " " + name,
						string.Format(Resources.GlobalTR.DeletingAllFrom0, name),
						string.Format(Resources.GlobalTR.DeletedAllFrom0, name),
						500, 10);

					AddRemoveOperation(new WIRem(record, null, null, panelWR, selectedDateRange));
				}
				dockManager1.EndUpdate();

				// The clearing runs once after all removals have been queued, not once per record.
				if (hadSelected)
				{
					panelDataNavig.clearDataNavig();
					SetMeasureTxt(null);
					panelTree.ClearVeliciny();
				}
			};
			dockPanelGroupTree.Controls.Add(panelGroupTree);

			panelCursorValue = new ENVIS.App.UI_panels.PanelCursorValue(this);
			dockPanelCursorValue.Controls.Add(panelCursorValue);

			// dockPanelCursorValue hosts two controls. The universal variant starts hidden, so
			// only PanelCursorValue shows at first; dockPanelCursorGraph is set up the same way
			// below.
			panelCursorValueUni = new UI_panels.PanelCursorValUni(this) { Dock = DockStyle.Fill, Visible = false };
			dockPanelCursorValue.Controls.Add(panelCursorValueUni);

			panelCursorGraph = new ENVIS.App.UI_panels.PanelCursorGraph(this);
			dockPanelCursorGraph.Controls.Add(panelCursorGraph);

			panelCursorGraphUni = new UI_panels.PanelCursorGraphUni() { Dock = DockStyle.Fill, Visible = false };
			dockPanelCursorGraph.Controls.Add(panelCursorGraphUni);

			// The two universal cursor panels point at each other's bar manager, so both must
			// exist before these two lines. SetByReg runs only after both links are set.
			panelCursorGraphUni.secondBarManager = panelCursorValueUni.barManager1;
			panelCursorValueUni.secondBarManager = panelCursorGraphUni.barManager1;
			panelCursorValueUni.SetByReg();


			panelCursorsStats = new ENVIS.App.UI_panels.PanelMultiStats(this) { Dock = DockStyle.Fill };
			dockPanelCursorsStats.Controls.Add(panelCursorsStats);

			// The titles are read from fixed positions in SmpArchiveBase.archiveNames, so
			// reordering that table changes these three captions.
			dockPanelHDO.Text = SmpArchiveBase.archiveNames[10];
			dockPanelRawWave.Text = SmpArchiveBase.archiveNames[11];
			dockPanelPQEvents.Text = SmpArchiveBase.archiveNames[5];
		}
	}
}
