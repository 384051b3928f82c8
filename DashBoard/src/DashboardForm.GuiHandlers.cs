/*
 * Event handlers and helpers for the dashboard form, covering several areas. They custom-paint
 * "$0"/"$1" cells in the tData tree as empty or filled circles. They rescale fonts and relay out
 * the archive panel and status bar when the form is resized, and pick per-row editors in the
 * tConfigSet tree. They also handle the archive download links and run the
 * disconnect-and-reconnect loop. The handlers share form state such as oldD (the last applied font
 * delta), devM (the current device manager), OdpojSeZnova and trUpdating, which the disconnect
 * flow polls before tearing down the connection. The remaining helpers translate configuration
 * section names and show, hide or fill tree nodes found by a field value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ENVIS.Business;
using ENVIS.Facade;
using ENVIS.Facade.Results;
using ENVIS.Model;
using ENVIS.Model.BOReports;
using ENVIS.Model.Enums;
using ENVIS.Model.Search;
using ENVIS.Model.TreeListArgs;
using QUADETOR.Communication;
using QUADETOR.Financial;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Lib.DT;
using QUADETOR.Lib.MultiProtocol;
using QUADETOR.Logger;
using QUADETOR.Net.Ntp.Messages;
using QUADETOR.Protocols;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using QUADETOR.Utilities;
using QUADETOR.Utilities.SystemMetrics;
using Resources;
using EasyLogger.Extensions;
using DevExpress.Utils;

namespace DashBoard
{
	public partial class DashboardForm : Form, IOperationResultProvider, IInvocable
	{
		#region GUI

		/// <summary>
		/// Before any custom painting, cells in column C3p are centred when the node has no value
		/// in CL1, CL2 or CL3. Cell text of exactly "$0" or "$1" is then drawn as an I/O indicator
		/// by DrawIO, and every other cell is left to the tree list.
		/// </summary>
		private void tData_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
		{
			if (e.Column == C3p && e.Node.GetValue(CL1) == null && e.Node.GetValue(CL2) == null && e.Node.GetValue(CL3) == null)
			{
				e.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
			}
			if (e.CellText == "$0")
			{
				DrawIO(val: false, e);
			}
			else if (e.CellText == "$1")
			{
				DrawIO(val: true, e);
			}
			else
			{
				// Handled = false lets the tree list paint the cell itself, still using any
				// centring set above.
				e.Handled = false;
			}
		}

		/// <summary>
		/// Because Handled is set to true, the default painting is skipped entirely, so the cell
		/// background has to be filled here first. Otherwise the previous content would show
		/// through behind the circle.
		/// </summary>
		private void DrawIO(bool val, CustomDrawNodeCellEventArgs e)
		{
			Brush backgroundBrush = e.Appearance.GetBackBrush(e.Cache);
			e.Graphics.FillRectangle(backgroundBrush, e.Bounds);
			// The radius scales with row height. For example, a bounds height of 18 gives 18 / 3.6
			// = 5, so a 10x10 circle is centred in the cell.
			int rad = (int)(e.Bounds.Height / 3.6f);
			int cx = e.Bounds.Left + e.Bounds.Width / 2;
			int cy = e.Bounds.Top + e.Bounds.Height / 2;
			Rectangle r = new Rectangle(cx - rad, cy - rad, 2 * rad, 2 * rad);
			System.Drawing.Drawing2D.SmoothingMode smoothingMode = e.Graphics.SmoothingMode;
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			e.Graphics.DrawEllipse(penBlack2, r);
			// For a set value, a solid circle 2.5 px smaller in radius is filled inside the
			// outline. With radius 5 that is a 5x5 dot, leaving a visible ring drawn by penBlack2.
			if (val)
			{
				float rad2 = rad - 2.5f;
				RectangleF r2 = new RectangleF(cx - rad2, cy - rad2, 2 * rad2, 2 * rad2);
				e.Graphics.FillEllipse(Brushes.Black, r2);
			}
			// The smoothing mode is restored because the same Graphics is used for painting the
			// rest of the tree.
			e.Graphics.SmoothingMode = smoothingMode;
			e.Handled = true;
		}

		/// <summary>
		/// The width used for scaling is capped at 4/3 of the height, so very wide windows do not
		/// enlarge the fonts. For example, at 1920x1080 the cap is 1440, so c = 1440 / 100 - 8 = 6.
		/// At 1280x720 the cap is 960, giving c = 1.
		/// </summary>
		private void DashboardForm_Resize(object sender, EventArgs e)
		{
			int refD = base.Height * 4 / 3;
			int width = base.Width;
			if (refD < width)
			{
				width = refD;
			}
			int max = 10;
			int min = 0;
			int c = width / 100 - 8;
			// c is clamped to 0..10. Any effective width below 900 gives 0, and 1800 or more gives
			// 10.
			if (c > max)
			{
				c = max;
			}
			if (c < min)
			{
				c = min;
			}
			// The whole relayout is skipped while the delta is unchanged, so ordinary resize
			// events that do not cross a 100 px step cost nothing.
			if (c == oldD)
			{
				return;
			}
			try
			{
				// The base font size 8.25 plus the delta is passed as a concrete Font to
				// phasorDiagram1, while the DevExpress controls only receive FontSizeDelta.
				Font font = new Font("Tahoma", 8.25f + c, FontStyle.Regular);
				this.lblStatus.Appearance.FontSizeDelta = c;
				this.cEMIWave.Properties.Appearance.FontSizeDelta = c;
				this.cEMIWave.Properties.AppearanceDropDown.FontSizeDelta = c;
				this.btnDisconnect.Appearance.FontSizeDelta = c;
				this.tConfig.Appearance.Row.FontSizeDelta = c;
				this.tConfig.Appearance.HeaderPanel.FontSizeDelta = c;
				this.tConfigCh.Appearance.Row.FontSizeDelta = c;
				this.tConfigCh.Appearance.HeaderPanel.FontSizeDelta = c;
				this.tConfigSet.Appearance.Row.FontSizeDelta = c;
				this.tConfigSet.Appearance.HeaderPanel.FontSizeDelta = c;
				this.tData.Appearance.Row.FontSizeDelta = c;
				this.tData.Appearance.HeaderPanel.FontSizeDelta = c;
				this.xtraTabControl1.AppearancePage.Header.FontSizeDelta = c;
				this.bSetConfig.Appearance.FontSizeDelta = c;
				this.groupControl4.AppearanceCaption.FontSizeDelta = c;
				this.riCBUnom.AppearanceDropDown.FontSizeDelta = c;
				this.riCBMTP.AppearanceDropDown.FontSizeDelta = c;
				this.riCBMTPs.AppearanceDropDown.FontSizeDelta = c;
				this.riCB32RmodB1.AppearanceDropDown.FontSizeDelta = c;
				this.riCBsampMode.AppearanceDropDown.FontSizeDelta = c;
				this.phasorDiagram1.SetFontDelta(c, font);
				this.labelControl5.Appearance.FontSizeDelta = c;
				this.labelControl11.Appearance.FontSizeDelta = c;
				this.lDirectory.Appearance.FontSizeDelta = c;
				this.lStart.Appearance.FontSizeDelta = c;
				this.lFileName.Appearance.FontSizeDelta = c;
				this.lFileName2.Appearance.FontSizeDelta = c;
				this.lStop.Appearance.FontSizeDelta = c;
				this.lMain.Appearance.FontSizeDelta = c;
				this.lMainD.Appearance.FontSizeDelta = c;
				this.lJaltaro.Appearance.FontSizeDelta = c;
				this.lJaltaroD.Appearance.FontSizeDelta = c;
				this.lFileNameD.Appearance.FontSizeDelta = c;
				this.lProgress.Appearance.FontSizeDelta = c;
				this.bStop.Appearance.FontSizeDelta = c;
				this.bDownload.Appearance.FontSizeDelta = c;
				this.chkNow.Properties.Appearance.FontSizeDelta = c;
				this.dStartTime.Properties.Appearance.FontSizeDelta = c;
				this.dEndTime.Properties.Appearance.FontSizeDelta = c;
				this.bPath.Properties.Appearance.FontSizeDelta = c;
				this.cFileName.Properties.Appearance.FontSizeDelta = c;
				this.gReport.AppearanceCaption.FontSizeDelta = c;
				this.mReport.Properties.Appearance.FontSizeDelta = c;
				this.cFileName.Properties.AppearanceDropDown.FontSizeDelta = c;
				this.dStartTime.Properties.AppearanceCalendar.Button.FontSizeDelta = c;
				this.dStartTime.Properties.AppearanceCalendar.Header.FontSizeDelta = c;
				this.dStartTime.Properties.AppearanceCalendar.HeaderHighlighted.FontSizeDelta = c;
				this.dStartTime.Properties.AppearanceCalendar.HeaderPressed.FontSizeDelta = c;
				this.dStartTime.Properties.AppearanceCalendar.DayCell.FontSizeDelta = c;
				this.dStartTime.Properties.AppearanceCalendar.DayCellDisabled.FontSizeDelta = c;
				this.dStartTime.Properties.AppearanceCalendar.DayCellHighlighted.FontSizeDelta = c;
				this.dStartTime.Properties.AppearanceCalendar.DayCellHoliday.FontSizeDelta = c;
				this.dStartTime.Properties.AppearanceCalendar.DayCellInactive.FontSizeDelta = c;
				this.dStartTime.Properties.AppearanceCalendar.DayCellPressed.FontSizeDelta = c;
				this.dStartTime.Properties.AppearanceCalendar.DayCellSelected.FontSizeDelta = c;
				this.dStartTime.Properties.AppearanceCalendar.DayCellToday.FontSizeDelta = c;
				this.dStartTime.Properties.AppearanceCalendar.WeekDay.FontSizeDelta = c;
				this.dStartTime.Properties.AppearanceCalendar.WeekNumber.FontSizeDelta = c;
				this.dStartTime.Properties.AppearanceCalendar.CalendarHeader.FontSizeDelta = c;
				this.dEndTime.Properties.AppearanceCalendar.Button.FontSizeDelta = c;
				this.dEndTime.Properties.AppearanceCalendar.Header.FontSizeDelta = c;
				this.dEndTime.Properties.AppearanceCalendar.HeaderHighlighted.FontSizeDelta = c;
				this.dEndTime.Properties.AppearanceCalendar.HeaderPressed.FontSizeDelta = c;
				this.dEndTime.Properties.AppearanceCalendar.DayCell.FontSizeDelta = c;
				this.dEndTime.Properties.AppearanceCalendar.DayCellDisabled.FontSizeDelta = c;
				this.dEndTime.Properties.AppearanceCalendar.DayCellHighlighted.FontSizeDelta = c;
				this.dEndTime.Properties.AppearanceCalendar.DayCellHoliday.FontSizeDelta = c;
				this.dEndTime.Properties.AppearanceCalendar.DayCellInactive.FontSizeDelta = c;
				this.dEndTime.Properties.AppearanceCalendar.DayCellPressed.FontSizeDelta = c;
				this.dEndTime.Properties.AppearanceCalendar.DayCellSelected.FontSizeDelta = c;
				this.dEndTime.Properties.AppearanceCalendar.DayCellToday.FontSizeDelta = c;
				this.dEndTime.Properties.AppearanceCalendar.WeekDay.FontSizeDelta = c;
				this.dEndTime.Properties.AppearanceCalendar.WeekNumber.FontSizeDelta = c;
				this.dEndTime.Properties.AppearanceCalendar.CalendarHeader.FontSizeDelta = c;
				// r is the scale factor relative to the base 8.25 pt font. For example, c = 1
				// gives 9.25 / 8.25 ≈ 1.12, so gArchive becomes (int)(610 * 1.12) = 683 px wide. c
				// = 10 gives about 2.21 and 1349 px.
				float r = (c + 8.25f) / 8.25f;
				int dw = (int)(610f * r);
				this.gArchive.Width = dw;
				this.gArchive.Left = (this.pArchiveDownload.Width - dw) / 2;
				dw = (int)(100f * r);
				// Left is set from the current Right before Width changes, so the right edge stays
				// where it was. Reversing the two assignments would shift the button.
				this.bStop.Left = this.bStop.Right - dw;
				this.bStop.Width = dw;
				// bDownload sits immediately left of bStop with a 6 px gap, using the right edge
				// restored by the line above.
				this.bDownload.Left = this.bStop.Right - dw * 2 - 6;
				this.bDownload.Width = dw;
				dw = (int)(90f * r);
				// dw2 is the width left for the value column: everything from dw + 6 up to 12 px
				// short of bDownload.
				int dw2 =  this.bDownload.Left -  12 -  dw;
				int dw3 = (int)(50f * r);
				// Each row is as tall as cFileName, and rows are spaced dh + 6 apart starting at
				// lMain's current top.
				int dh =  this.cFileName.Height;
				int dt =  this.lMain.Top;
				int dt2 = dh + 6;
				this.lMain.Width = dw;
				this.lMain.Height = dh;
				this.lMainD.Width = dw2;
				this.lMainD.Height = dh;
				this.lMainD.Left = dw + 6;
				dt += dt2;
				this.lJaltaro.Top = dt;
				this.lJaltaro.Width = dw;
				this.lJaltaro.Height = dh;
				this.lJaltaroD.Top = dt;
				this.lJaltaroD.Width = dw2;
				this.lJaltaroD.Height = dh;
				this.lJaltaroD.Left = dw + 6;
				dt += dt2;
				this.lStart.Top = dt;
				this.lStart.Width = dw;
				this.lStart.Height = dh;
				this.dStartTime.Top = dt;
				this.dStartTime.Width = dw2;
				this.dStartTime.Height = dh;
				this.dStartTime.Left = dw + 6;
				dt += dt2;
				this.lStop.Top = dt;
				this.lStop.Width = dw;
				this.lStop.Height = dh;
				this.chkNow.Top = dt;
				this.chkNow.Width = dw3;
				this.chkNow.Left = dw + 6;
				this.dEndTime.Top = dt;
				// The end-time row is shared by the chkNow checkbox (width dw3) and dEndTime,
				// which takes the rest of the value column.
				this.dEndTime.Width = dw2 - dw3;
				this.dEndTime.Height = dh;
				this.dEndTime.Left = dw + 6 + dw3;
				dt += dt2;
				this.lDirectory.Top = dt;
				this.lDirectory.Width = dw;
				this.lDirectory.Height = dh;
				this.bPath.Top = dt;
				this.bPath.Width = dw2;
				this.bPath.Height = dh;
				this.bPath.Left = dw + 6;
				dt += dt2;
				this.lFileName.Top = dt;
				this.lFileName.Width = dw;
				this.lFileName.Height = dh;
				this.cFileName.Top = dt;
				this.cFileName.Width = dw2;
				this.cFileName.Left = dw + 6;
				dt += dt2;
				this.lFileName2.Top = dt;
				this.lFileName2.Width = dw;
				this.lFileName2.Height = dh;
				this.lFileNameD.Top = dt;
				this.lFileNameD.Width = dw2;
				this.lFileNameD.Height = dh;
				this.lFileNameD.Left = dw + 6;
				dt += dt2;
				this.pDownload.Top = dt;
				this.pDownload.Height = dh;
				this.bDownload.Top = this.dStartTime.Top;
				// Both buttons start on the start-time row and span three rows plus two 6 px gaps,
				// covering the start, stop and directory rows.
				this.bDownload.Height = dh * 3 + 12;
				this.bStop.Top = this.dStartTime.Top;
				this.bStop.Height = dh * 3 + 12;
				dt += dt2;
				// After the last row, dt is the total content height, which sizes gArchive and
				// centres it vertically in pArchiveDownload.
				this.gArchive.Height = dt;
				this.gArchive.Top = (this.pArchiveDownload.Height - dt) / 2;
				dw = (int)(r * 75f);
				this.btnDisconnect.Left = this.btnDisconnect.Right - dw;
				this.btnDisconnect.Width = dw;
				// The disconnect button is 23 px tall at scale 1 and grows by 14 px per unit of
				// scale above 1.
				this.btnDisconnect.Height = 23 + (int)((r - 1f) * 14f);
				dw = (int)(r * 40f);
				this.lblStatus.Left = this.btnDisconnect.Left - 6 - dw;
				this.lblStatus.Width = dw;
				this.lblStatus.Height = dh;
				dw = (int)(r * 100f);
				// cEMIWave is moved to btnDisconnect's parent so its Top and Left are measured in
				// the same coordinates. It is placed 12 px left of lblStatus.
				this.cEMIWave.Parent = this.btnDisconnect.Parent;
				this.cEMIWave.Top = this.btnDisconnect.Top;
				this.cEMIWave.Left = this.lblStatus.Left - 12 - dw;
				this.cEMIWave.Width = dw;
				this.cEMIWave.Height = dh;
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			// oldD is updated even after a logged failure, so the same delta is not retried until
			// the size crosses another step.
			oldD = c;
		}

		/// <summary>
		/// Only cells in treeListColumn2 get a custom editor, chosen by the option name stored in
		/// treeListColumn1 of the same node. Names not listed, and nodes whose value is not a
		/// string, keep the column's default editor.
		/// </summary>
		private void tConfigSet_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
		{
			if (!object.ReferenceEquals(e.Column, treeListColumn2))
			{
				return;
			}
			string opt = e.Node.GetValue(treeListColumn1) as string;
			switch (opt)
			{
				case "Device Address":
					e.RepositoryItem = riSpinAddress;
					break;
				case "Unom":
					e.RepositoryItem = riCBUnom;
					break;
				case "MTP":
					e.RepositoryItem = riCBMTP;
					break;
				case "MTPs":
					e.RepositoryItem = riCBMTPs;
					break;
				case "ANSI32R_ModB":
					e.RepositoryItem = riCB32RmodB1;
					break;
				case "Sampler_Mode":
					e.RepositoryItem = riCBsampMode;
					break;
				case "Sampler_ip":
					e.RepositoryItem = riTsampIp;
					break;
				case "Sampler_port":
					e.RepositoryItem = riSsampPort;
					break;
				case "Slave_Start_Address":
					e.RepositoryItem = riSpinAddress;
					break;
				case "Slave_EMI_1_F1":
				case "Slave_EMI_2_F1":
				case "Slave_EMI_3_F1":
				case "Slave_EMI_1_F2":
				case "Slave_EMI_2_F2":
				case "Slave_EMI_3_F2":
				case "Slave_EMI_1_F3":
				case "Slave_EMI_2_F3":
				case "Slave_EMI_3_F3":
				case "Slave_EMI_1_F4":
				case "Slave_EMI_2_F4":
				case "Slave_EMI_3_F4":
				case "Slave_EMI_1":
				case "Slave_EMI_2":
				case "Slave_EMI_3":
					// All Slave_EMI entries share the riSsampPort editor used for Sampler_port.
					e.RepositoryItem = riSsampPort;
					break;
				case "GMT":
					e.RepositoryItem = riSpinGMT;
					break;
				case "Summer Detection":
					e.RepositoryItem = riCheckSummer;
					break;
				case "WDCOM":
					e.RepositoryItem = riSpinWDCOM;
					break;
			}
		}

		#endregion GUI

		#region Archive downloads

		private void chkNow_CheckedChanged(object sender, EventArgs e)
		{
			// Checking chkNow disables the end-time picker.
			this.dEndTime.Enabled = !this.chkNow.Checked;
		}

		/// <summary>
		/// Drop-down items may carry extra text after a tab. For example, picking "data\tinfo"
		/// leaves "data" in the box as the file name.
		/// </summary>
		private void cFileName_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.cFileName.SelectedIndex >= 0)
			{
				string s = this.cFileName.Text;
				int i = s.IndexOf('\t');
				if (i > -1)
				{
					s = s.Remove(i);
				}
				this.cFileName.Text = s;
			}
		}

		/// <summary>
		/// Opens the folder typed in bPath with the shell, only if it exists. Any exception from
		/// the launch is swallowed.
		/// </summary>
		private void lDirectory_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
		{
			try
			{
				string s = this.bPath.Text;
				if (!Directory.Exists(s))
				{
					return;
				}
				Process.Start(s);
			}
			catch (Exception ex)
			{
				string text = ex.Message;
			}
		}

		/// <summary>
		/// For an existing FileName, link "1" opens the file with its associated program. Any other
		/// link starts Explorer with the file selected.
		/// </summary>
		private void lProgress_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
		{
			try
			{
				string s = this.FileName;
				if (File.Exists(s))
				{
					if (e.Link == "1")
					{
						Process.Start(s);
					}
					else
					{
						Process.Start("explorer", "/select,\"" + s + "\"");
					}
				}
			}
			catch (Exception ex)
			{
				string text = ex.Message;
			}
		}

		#endregion Archive downloads

		#region Disconnect

		private void btnDisconnect_Click(object sender, EventArgs e)
		{
			lblStatus.Visible = false;
			cEMIWave.Visible = false;
			initEMIWave = true;

			// This branch runs on a later click after a background download was asked to stop
			// below. It waits up to 3000 × 10 ms (about 30 s) for the thread to finish, then
			// continues with the disconnect.
			if (OdpojSeZnova) //pokud se uz znova odpojujem
			{
				OdpojSeZnova = false;
				for (int i = 0; i < 3000; i++)
				{
					if (!ENVIS.Business.ServiceFacade.instance.GetServiceBll().threadManager.ThreadIsRunning())
					{
						break;
					}
					Thread.Sleep(10);
				}
			}
			else if (ENVIS.Business.ServiceFacade.instance.GetServiceBll().threadManager.ThreadIsRunning())
			{
				// When downloads are running, answering anything but Yes cancels the disconnect.
				if (AdvancedMessageBox.Show(this, GlobalTR.ActiveDownloadSOnTheBackgroundIfYouLlCloseTheWindowNowTheyWillBeTerminatedDo35861535, GlobalTR.Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				{
					return;
				}
				try
				{
					// After requesting a stop, the handler returns and marks OdpojSeZnova, leaving
					// the actual disconnect to the next call. If dowMan is null, execution falls
					// through and disconnects at once.
					if (devM.dowMan != null)
					{
						devM.dowMan.StopDownload();
						OdpojSeZnova = true;
						return;
					}
				}
				catch (Exception ex)
				{
					log.Error(ex);
				}
			}
			btnDisconnect.Enabled = false;
			// Waits up to about 30 s for trUpdating to clear before ActDataC is reset, so the data
			// being updated is not cleared mid-update.
			for (int i = 0; i < 3000; i++)
			{
				if (!trUpdating)
				{
					break;
				}
				Thread.Sleep(10);
			}
			ActDataC = null;
			dtArchive = DateTime.MinValue;
			lMainD.Text = "........";
			lJaltaroD.Text = "........";
			lFileNameD.Text = "........";
			if (devM != null)
			{
				devM.Disconnect(false);
				displayMessage(GlobalTR.Disconnected);
				devM = null;
			}
			// The current tab is remembered so it can be restored once a new connection succeeds.
			lastPage = xtraTabControl1.SelectedTabPage;
			pageDisconnected.PageVisible = true;
			xtraTabControl1.SelectedTabPage = pageDisconnected;
			Text = "Dashboard";
			ConnectForm myForm = new ConnectForm();
			do
			{
				// deviceUrl is cleared before each dialog so that cancelling reads as null rather
				// than the previous address.
				myForm.deviceUrl = null;
				myForm.ShowDialog(this);
				if (myForm.deviceUrl == null)
				{
					// devM is always null on the first pass (cleared above), so cancelling right
					// away closes the form. Cancelling after a failed attempt leaves the form open
					// on the disconnected page with the button enabled.
					if (devM == null)
					{
						Close();
					}
					btnDisconnect.Enabled = true;
					return;
				}
				// A fresh DeviceManager is built for every attempt. The loop repeats until
				// TestConnect returns true or the user cancels.
				devM = new DeviceManager(ENVIS.Business.ServiceFacade.serviceBll.deviceOperation, ENVIS.Facade.EnvisFacade.GetMRetisBll, ENVIS.Business.ServiceFacade.serviceBll, ENVIS.Facade.EnvisFacade.Instance, this, "QUADETOR-Lib", "2.5.24.17692");
				devM.AssignDevice(myForm.deviceUrl);
			} while (!TestConnect());
			xtraTabControl1.SelectedTabPage = lastPage;
			pageDisconnected.PageVisible = false;
			btnDisconnect.Enabled = true;
		}

		/// <summary>
		/// Maps configuration section keys to localized GlobalTR captions; note that "HDO" maps to
		/// GlobalTR.RCS. Any unknown name is returned unchanged.
		/// </summary>
		private string TranslateCfgName(string name)
		{
			switch (name)
			{
				case "Message":
					return GlobalTR.Message;
				case "Identify":
					return GlobalTR.Identification;
				case "Install":
					return GlobalTR.Install;
				case "General":
					return GlobalTR.General;
				case "Communication":
					return GlobalTR.Communication;
				case "Elmeter":
					return GlobalTR.Elmeter;
				case "Archive":
					return GlobalTR.Archive;
				case "InputOutput":
					return GlobalTR.InputOutput;
				case "GeneralOscillogram":
					return GlobalTR.GeneralOscillograms;
				case "PowerQuality":
					return GlobalTR.PowerQuality;
				case "Modules":
					return GlobalTR.Modules;
				case "Display":
					return GlobalTR.Display;
				case "CommMaster":
					return GlobalTR.CommMaster;
				case "HDO":
					return GlobalTR.RCS;
				case "ModbusMaster":
					return GlobalTR.ModbusMaster;
				case "Histogram":
					return GlobalTR.Histogram;
				case "Unbalance":
					return GlobalTR.Unbalance;
				case "Users":
					return GlobalTR.Users;
				case "Slaves":
					return GlobalTR.Slaves;
				case "Debug":
					return GlobalTR.Debug;
				case "Device":
					return GlobalTR.Device;
				default:
					return name;
			}
		}

		/// <summary>
		/// For each value, the first node whose fieldName cell equals it is shown or hidden
		/// together with its whole subtree. Values with no matching node are skipped.
		/// </summary>
		private void SetNodesVisible(TreeList treelist, bool visible, string fieldName, params string[] values)
		{
			for (int i = 0; i < values.Length; i++)
				this.SetNodeVisible(treelist, fieldName, values[i], visible);
		}
		private void SetNodeVisible(TreeList treelist, string fieldName, object cellValue, bool visible)
		{
			TreeListNode node = treelist.FindNodeByFieldValue(fieldName, cellValue);
			if (node != null)
				this.SetNodeVisible(node, visible);
		}

		/// <summary>
		/// The recursion applies the same visibility to every descendant, not only the direct
		/// children.
		/// </summary>
		private void SetNodeVisible(TreeListNode node, bool visible)
		{
			node.Visible = visible;
			foreach (TreeListNode subNode in node.Nodes)
				this.SetNodeVisible(subNode, visible);
		}

		#endregion Disconnect

		#region Other
		/// <summary>
		/// Finds the first node whose keyCol equals keyValue and writes value into its valCol. It
		/// returns false without changing anything when no node matches.
		/// </summary>
		private bool SetValue(TreeList treelist, string keyCol, object keyValue, string valCol, object value)
		{
			TreeListNode node = treelist.FindNodeByFieldValue(keyCol, keyValue);
			if (node == null)
			{
				return false;
			}
			else
			{
				node.SetValue(valCol, value);
				return true;
			}
		}
		#endregion
	}
}
