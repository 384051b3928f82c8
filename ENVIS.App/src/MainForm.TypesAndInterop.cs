/*
 * Holds helper types and static state of the main form, plus an adapter that gives shared library
 * code access to the form. PanelAssociation ties a dock panel, an optional parent dock panel and a
 * toolbar button together. It keeps the button's pressed state and the panels' visibility in step
 * in both directions, using the static Panels array to find siblings that share a parent. WIRem
 * groups five related values, and RemoveQ queues them. MainFormIOP implements MainInterop by
 * forwarding to a MainForm instance or to the form's static data source and setup.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using ENVIS.App.UI_panels;
using ENVIS.Facade;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ENVIS.App
{
	public partial class MainForm : Form
	{
		public class WIRem
		{
			public IInstrumentList objekt;

			public ArchDescriptionDB arch;

			public QUADETOR.Lib.CIdentification CIdent;

			public MySqlTimerPanel callback;

			public DateRange range;

			public WIRem(IInstrumentList objekt, ArchDescriptionDB arch, QUADETOR.Lib.CIdentification Cident, MySqlTimerPanel callback, DateRange range)
			{
				this.objekt = objekt;
				this.arch = arch;
				CIdent = Cident;
				this.callback = callback;
				this.range = range;
			}
		}

		public partial class PanelAssociation
		{
			public bool Enabled = true;

			public DockPanel panel;

			public DockPanel parentPanel;

			public BarButtonItem button;

			/// <summary>
			/// Shared by every association. It must be assigned before AutoShowParent runs on an
			/// association with a parent, because that loop reads it without a null check.
			/// </summary>
			public static PanelAssociation[] Panels;

			public PanelAssociation(DockPanel panel, DockPanel parentPanel, BarButtonItem button)
			{
				this.panel = panel;
				this.parentPanel = parentPanel;
				this.button = button;
			}

			/// <summary>
			/// Hides the parent when every child sharing it is hidden, and shows it when any child
			/// is not hidden. For example, if two children are both Hidden, the parent becomes
			/// Hidden. The parent is only touched when its state actually has to change.
			/// </summary>
			public void AutoShowParent()
			{
				if (parentPanel == null)
				{
					return;
				}
				bool anyChildShown = false;
				PanelAssociation[] panels = Panels;
				foreach (PanelAssociation panelAssociation in panels)
				{
					if (panelAssociation.parentPanel == parentPanel)
					{
						// Any visibility other than Hidden, such as AutoHide, counts as shown.
						anyChildShown = (anyChildShown || panelAssociation.panel.Visibility != DockVisibility.Hidden);
					}
				}
				if (!anyChildShown && parentPanel.Visibility != DockVisibility.Hidden)
				{
					parentPanel.Visibility = DockVisibility.Hidden;
				}
				else if (anyChildShown && parentPanel.Visibility == DockVisibility.Hidden)
				{
					parentPanel.Visibility = DockVisibility.Visible;
				}
			}

			/// <summary>
			/// Always marks the button pressed. The panels are shown only when the button is always
			/// visible, and the parent is shown first so the child opens inside a visible
			/// container.
			/// </summary>
			public void setByButton()
			{
				if (panel != null && button != null)
				{
					if (!button.Down)
					{
						button.Down = true;
					}
					if (button.Visibility == BarItemVisibility.Always)
					{
						if (parentPanel != null)
						{
							parentPanel.Show();
						}
						panel.Show();
					}
				}
			}

			public void setByPanelVisibility(bool autoShow)
			{
				if (autoShow)
				{
					AutoShowParent();
				}
				// Tag is compared by reference, so the button is synced only when both hold the
				// same object or both are null.
				if (panel.Tag != button.Tag)
				{
					return;
				}
				if (panel != null && button != null && button.Visibility == BarItemVisibility.Always && button.Enabled)
				{
					// The button is pressed only when the panel is not hidden and, if it has a
					// parent, the parent is not hidden either.
					button.Down = panel.Visibility != DockVisibility.Hidden && (parentPanel == null || parentPanel.Visibility != DockVisibility.Hidden);
				}
			}

			/// <summary>
			/// Returns the associations under the given parent whose panel has a non-null Tag. The
			/// list is empty when Panels is null.
			/// </summary>
			public static List<PanelAssociation> getPanelsByParentPanel(DockPanel panel)
			{
				List<PanelAssociation> list = new List<PanelAssociation>();
				if (Panels != null)
				{
					PanelAssociation[] panels = Panels;
					foreach (PanelAssociation panelAssociation in panels)
					{
						if (panelAssociation.parentPanel == panel && panelAssociation.panel.Tag != null)
						{
							list.Add(panelAssociation);
						}
					}
				}
				return list;
			}

			public override string ToString()
			{
				if (panel != null)
				{
					return panel.Name;
				}
				return base.ToString();
			}
		}

		private class IDSTR
		{
			public uint ID;

			public string Name;

			public override string ToString()
			{
				// Formats the ID as at least six uppercase hex digits, so ID 255 with Name "A"
				// gives "0x0000FF   A".
				return "0x" + ID.ToString("X6") + "   " + Name;
			}
		}

		public static Font FontStaticMenu = new Font(FontFamily.GenericSansSerif, 8.25f);

		protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(MainForm));

		/// <summary>
		/// Resolves to a Panels folder under the per-user local application data path.
		/// </summary>
		private static string panelDir = $"{Application.LocalUserAppDataPath}\\Panels";

		private static Queue<WIRem> RemoveQ = new Queue<WIRem>();

		private static BackgroundWorker bwRemove = new BackgroundWorker();

		public static bool ShowSecrets = false;
	}

	public class MainFormIOP : MainInterop
	{
		private MainForm mainform;

		public override uint Ediv => PanelArchivElektromeru.div;

		public override string EFormat => PanelArchivElektromeru.Format;

		public override string Epref => PanelArchivElektromeru.pref;

		public override bool IsShowMaxCurvesWarning => true;

		public override int MaxCurves => 200;

		public override IDataSource DataSource => MainForm.dataSource;

		public override PanelExportMain PanelExportMain => mainform.panelExport;

		public override ENVISSetup Setup => MainForm.setup;

		public override string TicketAutor
		{
			get
			{
				return mainform.TicketAutor;
			}
			set
			{
				mainform.TicketAutor = value;
			}
		}

		public override string Text
		{
			get
			{
				return mainform.Text;
			}
			set
			{
				mainform.Text = value;
			}
		}

		public MainFormIOP(MainForm mainform)
		{
			this.mainform = mainform;
		}

		public override void SetCurcorPanels(CurveData curData, int kurzorIndex, DateTime t1, DateTime t2, bool zoomedData)
		{
			if (curData != null && curData.measName != null)
			{
				// Expects identifyDB to be an SmpIdentify; any other type throws
				// InvalidCastException. isUni decides which of the two panel pairs is visible.
				bool isUni = ((SmpIdentify)curData.measName.identifyDB).IsUniArch;
				mainform.panelCursorValueUni.Visible = isUni;
				mainform.panelCursorGraphUni.Visible = isUni;
				mainform.panelCursorValue.Visible = !isUni;
				mainform.panelCursorGraph.Visible = !isUni;
			}
			if (curData != null)
			{
				// Cursor 0 is placed at t1 and cursor 1 at t2.
				KurzorData.setData(t1, 0, curData.measName, zoomedData);
				KurzorData.setData(t2, 1, curData.measName, zoomedData);
			}
			mainform.panelCursorGraph.ShowData((byte)kurzorIndex);
			mainform.panelCursorValue.ShowData((byte)kurzorIndex);
			// The Uni panels are skipped for cursor index 2. Otherwise they always receive t1 with
			// index 0.
			if (kurzorIndex != 2 && curData != null)
			{
				mainform.panelCursorValueUni.SetData(t1, curData.measName, 0);
				mainform.panelCursorGraphUni.SetData(t1, curData.measName, 0);
			}
		}

		public override void SetCursorsPanels(CurveData curData, DateRange range)
		{
			// A null curData passes a null measName through.
			mainform.panelCursorsStats.SetData(range, curData?.measName, 0);
		}

		public override void RefreshTicketInCommentPanel(ENVIS.Model.Ticket t)
		{
			mainform.RefreshTicketInCommentPanel(t);
		}

		public override void DeleteTicketInCommentPanel(ENVIS.Model.Ticket t)
		{
			mainform.DeleteTicketInCommentPanel(t);
		}

		public override void TicketsToBookmark(IList<ENVIS.Model.Ticket> tickets)
		{
			mainform.TicketsToBookmark(tickets);
		}

		public override void UnSelectAllCheckBox(object sender)
		{
			// Only PanelTree senders are handled; any other sender is ignored.
			if (sender is PanelTree)
			{
				PanelTree panelTree = sender as PanelTree;
				panelTree.UnSelectAllCheckBox();
			}
		}
	}
}
