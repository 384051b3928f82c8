/*
 * Shows live measurement data for one connected device in a user control of docked panels: grids,
 * a harmonics table, graphs, and check boxes for relays and inputs/outputs. The constructor that
 * takes a DeviceManager takes the device operations and URL from it, creates SmpActDataC, fills
 * checkB, builds the tables, forces a first update and starts the one-second timer. The dock
 * layout has three steps. LoadPanelPosition copies the designer layout into a memory stream before
 * it may restore a saved XML file. The reset item reads that stream back, and the save item writes
 * the XML plus the host form's size to the registry through RegENVIS. NovarD and NRC copy fields
 * of ActDataC.dataNovar and ActDataC.dataNRC into the controls, and each ignores any exception it
 * hits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using Resources;

namespace QUADETOR.GUILib
{
	public partial class SmpActDataPanel : XtraUserControl
	{
		/// <summary>
		/// Holds the designer-built dock layout, saved by LoadPanelPosition before any stored
		/// layout is restored. tsmResetPanels_Click reads it back.
		/// </summary>
		private MemoryStream DefaultPanelPosition = new MemoryStream();

		/// <summary>
		/// Set only by LoadPanelPosition. tsmSavePosition_Click writes the layout to whatever path
		/// this holds, so LoadPanelPosition has to run first.
		/// </summary>
		private string LastPositionFile = "";

		/// <summary>
		/// Created in the DeviceManager constructor and in SetProvider. NovarD and NRC read
		/// dataNovar and dataNRC from it, and the constructor sets its configVersion to -1 before
		/// the first forced update.
		/// </summary>
		public SmpActDataC ActDataC;

		private SmpIdentify ident;

		/// <summary>
		/// Five slots filled with barCheckItem1 to barCheckItem5 in that order by the DeviceManager
		/// constructor and by SetProvider. They stay null if only the parameterless constructor
		/// runs.
		/// </summary>
		private DevExpress.XtraBars.BarCheckItem[] checkB = new DevExpress.XtraBars.BarCheckItem[5];

		/// <summary>
		/// Five row colours, handed to harmonicsTable1 each time NovarD refreshes it.
		/// </summary>
		private Color[] colors = new Color[5]
		{
			Color.FromArgb(225, 255, 225),
			Color.FromArgb(230, 230, 255),
			Color.LightYellow,
			Color.LightCyan,
			Color.FromArgb(255, 230, 230)
		};

		private int pocetRadku;

		/// <summary>
		/// Taken from devM.devOp in both the DeviceManager constructor and SetProvider.
		/// </summary>
		public IQuadetorDeviceOperations DeviceProvider;

		/// <summary>
		/// Set only by the DeviceManager constructor. SetProvider leaves it unchanged.
		/// </summary>
		public DeviceUrl deviceUrl;

		public DeviceManager devM;

		private bool CanDataUpdated = true;

		private int BestFit;

		private float LastFi;

		private PolinomRegresForm poliForm;

		/// <summary>
		/// Index 0 to 13 mirror dataNovar.relayState1 to relayState14 in NovarD. The array is only
		/// allocated here, so every entry must hold a control before NovarD runs.
		/// </summary>
		private DevExpress.XtraEditors.CheckEdit[] NovarRelay = new DevExpress.XtraEditors.CheckEdit[14];

		/// <summary>
		/// One check box per bit of the 16-bit dataNRC.Inputs mask: index i shows bit i.
		/// </summary>
		private DevExpress.XtraEditors.CheckEdit[] NRCInput = new DevExpress.XtraEditors.CheckEdit[16];

		/// <summary>
		/// One check box per bit of dataNRC.Outputs, indexed the same way as NRCInput.
		/// </summary>
		private DevExpress.XtraEditors.CheckEdit[] NRCOutput = new DevExpress.XtraEditors.CheckEdit[16];

		private string Zaloha = "";

		private System.ComponentModel.IContainer components;

		private DevExpress.XtraBars.BarManager barManager1;

		private DevExpress.XtraBars.Bar bar2;

		private DevExpress.XtraBars.BarDockControl barDockControlTop;

		private DevExpress.XtraBars.BarDockControl barDockControlBottom;

		private DevExpress.XtraBars.BarDockControl barDockControlLeft;

		private DevExpress.XtraBars.BarDockControl barDockControlRight;

		private DevExpress.XtraBars.BarStaticItem barStaticItem1;

		private DevExpress.XtraBars.BarCheckItem barCheckItem1;

		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;

		private DevExpress.XtraBars.BarCheckItem barCheckItem2;

		private DevExpress.XtraBars.BarCheckItem barCheckItem3;

		private DevExpress.XtraBars.BarCheckItem barCheckItem4;

		private DevExpress.XtraBars.Docking.DockManager dockManager1;

		private DevExpress.XtraBars.Docking.DockPanel panelContainer1;

		private DevExpress.XtraBars.Docking.DockPanel dockPanel2;

		private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;

		private DevExpress.XtraBars.Docking.DockPanel dockPanel1;

		private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;

		private DevExpress.XtraBars.Docking.DockPanel dockPanel3;

		private DevExpress.XtraBars.Docking.ControlContainer dockPanel3_Container;

		private System.Windows.Forms.DataGridView dataGridView1;

		private System.Windows.Forms.DataGridView dataGridView2;

		private DevExpress.XtraBars.BarCheckItem barCheckItem5;

		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;

		private System.Windows.Forms.DataGridView dataGridView3;

		private DevExpress.XtraBars.BarStaticItem barStaticItem2;

		private DevExpress.XtraBars.BarStaticItem barStaticItem3;

		private DevExpress.XtraEditors.Repository.RepositoryItemTrackBar repositoryItemTrackBar1;

		private DevExpress.XtraBars.BarButtonItem barButtonItem1;

		private System.Windows.Forms.DataGridView dataGridView4;

		private System.Windows.Forms.DataGridView dataGridView5;

		private DevExpress.XtraBars.BarStaticItem barStaticItem5;

		public System.Windows.Forms.Timer timer1;

		private DevExpress.XtraBars.Docking.DockPanel dockPanel4;

		private DevExpress.XtraBars.Docking.ControlContainer dockPanel4_Container;

		private DevExpress.XtraBars.Docking.DockPanel dockPanel5;

		private DevExpress.XtraBars.Docking.ControlContainer dockPanel5_Container;

		private DevExpress.XtraBars.BarDockControl barDockControl3;

		private DevExpress.XtraBars.BarDockControl barDockControl4;

		private DevExpress.XtraBars.BarDockControl barDockControl2;

		private DevExpress.XtraBars.BarDockControl barDockControl1;

		private DevExpress.XtraBars.BarManager barManager2;

		private DevExpress.XtraBars.Bar bar3;

		private DevExpress.XtraBars.BarCheckItem barCheckOdd;

		private DevExpress.XtraBars.BarCheckItem barCheckEven;

		private DevExpress.XtraBars.BarCheckItem barCheckHarmonics;

		private DevExpress.XtraBars.BarCheckItem barCheckInterharmonics;

		private DevExpress.XtraBars.BarCheckItem barCheckU;

		private DevExpress.XtraBars.BarCheckItem barCheckI;

		private DevExpress.XtraBars.BarCheckItem barCheckAngle;

		private DevExpress.XtraBars.Docking.DockPanel dockPanel6;

		private DevExpress.XtraBars.Docking.ControlContainer dockPanel6_Container;

		private HarmonicsTable harmonicsTable1;

		private PhasorDiagram phasorDiagram1;

		private GrafWave grafWave1;

		private System.Windows.Forms.Button button1;

		private System.Windows.Forms.Panel panelFluke;

		private System.Windows.Forms.Button bFlukeVypni;

		private System.Windows.Forms.Button bFlukeNastav;

		private System.Windows.Forms.TextBox tbFlukeI;

		private System.Windows.Forms.Label label3;

		private System.Windows.Forms.TextBox tbFlukeU;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.Button bFluke1;

		private System.Windows.Forms.Button bFluke2;

		private System.Windows.Forms.Button bFluke3;

		private System.Windows.Forms.Label lFLuke;

		private System.Windows.Forms.Button button2;

		private System.Windows.Forms.Button bXML;

		private DevExpress.XtraBars.Docking.DockPanel dockPanel7;

		private DevExpress.XtraBars.Docking.ControlContainer dockPanel7_Container;

		private System.Windows.Forms.DataGridView dataGridView6;

		private DevExpress.XtraEditors.LabelControl labelControl2;

		private DevExpress.XtraEditors.ProgressBarControl NovarRegulationStep;

		private DevExpress.XtraEditors.LabelControl labelControl1;

		private System.Windows.Forms.Button bOtestujPristroj;

		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.Button button3;

		private System.Windows.Forms.Panel panel1;

		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;

		private System.Windows.Forms.ToolStripMenuItem tabToolStripMenuItem;

		private System.Windows.Forms.ToolStripMenuItem tilePanelsToolStripMenuItem;

		private DevExpress.XtraBars.Docking.DockPanel dockPanel8;

		private DevExpress.XtraBars.Docking.ControlContainer dockPanel8_Container;

		private HarmonicGraf harmonicGraf_U;

		private AdvancedNavBarControl advancedNavBarControl1;

		private DevExpress.XtraNavBar.NavBarGroup navBarGroup_U;

		private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer1;

		private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer2;

		private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer3;

		private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer4;

		private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer5;

		private DevExpress.XtraNavBar.NavBarGroup navBarGroup_I;

		private DevExpress.XtraNavBar.NavBarGroup navBarGroup_iU;

		private DevExpress.XtraNavBar.NavBarGroup navBarGroup_iI;

		private DevExpress.XtraNavBar.NavBarGroup navBarGroup_Fi;

		private HarmonicGraf harmonicGraf_I;

		private HarmonicGraf harmonicGraf_iU;

		private HarmonicGraf harmonicGraf_iI;

		private HarmonicGraf harmonicGraf_Fi;

		private System.Windows.Forms.ToolStripMenuItem tsmRemembr;

		private System.Windows.Forms.ToolStripMenuItem tsmSavePosition;

		private System.Windows.Forms.ToolStripMenuItem tsmResetPanels;

		private DevExpress.XtraBars.Docking.DockPanel dockPanel9;

		private DevExpress.XtraBars.Docking.ControlContainer dockPanel9_Container;

		private Graf graf1;

		private DevExpress.XtraBars.BarEditItem barEditItem2;

		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;

		private DevExpress.XtraBars.Docking.DockPanel dockPanel10;

		private DevExpress.XtraBars.Docking.ControlContainer dockPanel10_Container;

		private Graf graf2;

		private System.Windows.Forms.Label label4;

		private System.Windows.Forms.TextBox tbFlukeFi;

		private DevExpress.XtraEditors.PanelControl relayPanel;

		private System.Windows.Forms.Button bPolinom;

		private DevExpress.XtraBars.Docking.DockPanel dockPanel11;

		private DevExpress.XtraBars.Docking.ControlContainer dockPanel11_Container;

		private DevExpress.XtraEditors.PanelControl relayPanelOutput;

		private DevExpress.XtraEditors.PanelControl relayPanelInput;

		private DevExpress.XtraEditors.LabelControl labelControl4;

		private DevExpress.XtraEditors.LabelControl labelControl3;

		private DevExpress.XtraEditors.GroupControl groupControl2;

		private DevExpress.XtraEditors.LabelControl labelControl5;

		private NRCoutput NRCoutput1;

		private DevExpress.XtraEditors.GroupControl groupControl1;

		private DevExpress.XtraBars.Docking.DockPanel dockPanel12;

		private DevExpress.XtraBars.Docking.ControlContainer dockPanel12_Container;

		private DevExpress.XtraEditors.GroupControl groupControl3;

		private DevExpress.XtraEditors.LabelControl labelControl6;

		private DevExpress.XtraEditors.LabelControl labelControl14;

		private DevExpress.XtraEditors.LabelControl labelControl13;

		private DevExpress.XtraEditors.LabelControl labelControl12;

		private DevExpress.XtraEditors.LabelControl labelControl11;

		private DevExpress.XtraEditors.LabelControl labelControl10;

		private DevExpress.XtraEditors.LabelControl labelControl9;

		private DevExpress.XtraEditors.LabelControl labelControl8;

		private DevExpress.XtraEditors.LabelControl labelControl7;

		private DevExpress.XtraEditors.LabelControl lSMCtmpMax;

		private DevExpress.XtraEditors.LabelControl lSMCtmpMin;

		private DevExpress.XtraEditors.LabelControl lSMCtmpAct;

		private DevExpress.XtraEditors.LabelControl lSMCidcMax;

		private DevExpress.XtraEditors.LabelControl lSMCidcMin;

		private DevExpress.XtraEditors.LabelControl lSMCidcAvg;

		private DevExpress.XtraEditors.LabelControl lSMCidcAct;

		private DevExpress.XtraEditors.LabelControl lSMCiacOut;

		private DevExpress.XtraEditors.LabelControl lSMCiacErr;

		private DevExpress.XtraEditors.LabelControl lSMCiacMax;

		private DevExpress.XtraEditors.LabelControl lSMCiacMin;

		private DevExpress.XtraEditors.LabelControl lSMCiacAvg;

		private DevExpress.XtraEditors.LabelControl lSMCiacAct;

		private DevExpress.XtraEditors.SimpleButton bNRCoutput;

		private DevExpress.XtraEditors.SimpleButton bNRCled;

		private DevExpress.XtraEditors.SimpleButton bNRCclearMinMax;

		/// <summary>
		/// Sets every visible caption from GlobalTR. It must run after InitializeComponent, because
		/// it writes to the designer-created controls.
		/// </summary>
		private void Translate()
		{
			bar2.Text = GlobalTR.MainMenu;
			bar3.Text = GlobalTR.MainMenu;
			barButtonItem1.Caption = GlobalTR.Update;
			barEditItem2.Caption = GlobalTR.TimeInterval;
			barCheckAngle.Caption = GlobalTR.Angle;
			barCheckEven.Caption = GlobalTR.Even;
			barCheckHarmonics.Caption = GlobalTR.Harmonics;
			barCheckInterharmonics.Caption = GlobalTR.Interharmonics;
			barCheckOdd.Caption = GlobalTR.Odd;
			barStaticItem1.Caption = GlobalTR.Phase + ":";
			barStaticItem2.Caption = GlobalTR.PhaseOrder + ":";
			barStaticItem5.Caption = GlobalTR.Online;
			bFluke1.Text = GlobalTR.ClearHarmonic;
			bFlukeNastav.Text = GlobalTR.Set;
			bOtestujPristroj.Text = GlobalTR.TestDevice;
			button1.Text = GlobalTR.Prepare;
			button3.Text = GlobalTR.Debug;
			dockPanel1.Text = GlobalTR.Power;
			dockPanel10.Text = GlobalTR.Graphs + " P,Q";
			dockPanel11.Text = GlobalTR.Status;
			dockPanel3.Text = GlobalTR.Flicker;
			dockPanel4.Text = GlobalTR.PhasorDiagram;
			dockPanel5.Text = GlobalTR.Harmonics;
			dockPanel6.Text = GlobalTR.Waves;
			dockPanel8.Text = GlobalTR.HarmBar;
			dockPanel9.Text = GlobalTR.Graphs + " U,I";
			groupControl1.Text = GlobalTR.Status;
			groupControl2.Text = GlobalTR.Config;
			label2.Text = GlobalTR.Test + ": " + GlobalTR.NA;
			labelControl1.Text = GlobalTR.Relays + ":";
			labelControl12.Text = GlobalTR.Temp;
			labelControl13.Text = GlobalTR.Err + ":";
			labelControl14.Text = GlobalTR.Outputs + ":";
			labelControl2.Text = GlobalTR.NextRegulationStep + ":";
			labelControl3.Text = GlobalTR.Inputs + ":";
			labelControl4.Text = GlobalTR.Outputs + ":";
			labelControl5.Text = GlobalTR.Outputs + ":";
			labelControl6.Text = GlobalTR.Act + ":";
			labelControl7.Text = GlobalTR.Avg + ":";
			labelControl8.Text = GlobalTR.Min + ":";
			labelControl9.Text = GlobalTR.Max + ":";
			lFLuke.Text = GlobalTR.Procedure;
			navBarGroup_Fi.Caption = GlobalTR.HarmonicsAngle;
			navBarGroup_I.Caption = GlobalTR.HarmonicsI;
			navBarGroup_iI.Caption = GlobalTR.InterHarmonicsI;
			navBarGroup_iU.Caption = GlobalTR.InterHarmonicsU;
			navBarGroup_U.Caption = GlobalTR.HarmonicsU;
			// The list is cleared first so that calling Translate again does not add the interval
			// entries twice.
			repositoryItemComboBox1.Items.Clear();
			// Order matters. The parameterless constructor selects Items[1], the "1s" entry, as
			// the default interval. The last entry is the translated Infinity text rather than a
			// time.
			repositoryItemComboBox1.Items.AddRange(new object[12]
			{
				"200ms",
				"1s",
				"5s",
				"10s",
				"15s",
				"20s",
				"30s",
				"45s",
				"60s",
				"90s",
				"120s",
				GlobalTR.Infinity
			});
			tabToolStripMenuItem.Text = GlobalTR.TabPanels;
			tilePanelsToolStripMenuItem.Text = GlobalTR.TilePanels;
			tsmRemembr.Text = GlobalTR.LoadSavedTabPositionAtStart;
			tsmResetPanels.Text = GlobalTR.ResetPanels;
			tsmSavePosition.Text = GlobalTR.SaveTabPosition;
		}

		public SmpActDataPanel()
		{
			InitializeComponent();
			Translate();
			// Sizes the control to end 20 pixels above the bottom of panelContainer1 as laid out
			// by the designer.
			base.Height = panelContainer1.Top + panelContainer1.Height - 20;
			grafWave1.MasterPane.Title.Text = GlobalTR.Wave;
			// Picks the second combo entry, "1s", as the starting interval.
			barEditItem2.EditValue = repositoryItemComboBox1.Items[1];
		}

		/// <summary>
		/// Runs the parameterless constructor first, so the controls exist and are translated
		/// before any device data is shown.
		/// </summary>
		public SmpActDataPanel(DeviceManager devM)
			: this()
		{
			this.devM = devM;
			DeviceProvider = devM.devOp;
			deviceUrl = devM.deviceUrl;
			ActDataC = new SmpActDataC(devM);
			ActDataC.configVersion = -1;
			// checkB is filled here, before UpdateIdentify, createTables and the first forced
			// UpdateValues.
			checkB[0] = barCheckItem1;
			checkB[1] = barCheckItem2;
			checkB[2] = barCheckItem3;
			checkB[3] = barCheckItem4;
			checkB[4] = barCheckItem5;
			UpdateIdentify();
			createTables();
			UpdateValues(force: true);
			// The timer is switched on and then set to a 1000 ms interval.
			timer1.Enabled = true;
			timer1.Interval = 1000;
			// Raises panelContainer1 to 2000 pixels high both when floating and when docked.
			panelContainer1.FloatSize = new Size(panelContainer1.FloatSize.Width, 2000);
			panelContainer1.Size = new Size(panelContainer1.Size.Width, 2000);
			GrafINI();
		}

		/// <summary>
		/// Must be called once the control has a parent. The default layout is saved to
		/// DefaultPanelPosition before anything is restored, so a later reset returns to the
		/// designer layout and not to the saved file. A saved layout is applied only when the
		/// registry flag LastPosition is 1 and the XML file exists. Any exception is ignored.
		/// Because the form is resized before RestoreLayoutFromXml, a failure while finding the
		/// form, such as a null parent four levels up, also skips the layout restore.
		/// </summary>
		public void LoadPanelPosition()
		{
			try
			{
				LastPositionFile = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ActDataPanelPosition.xml";
				// Keeps panel captions from the saved XML, so the translated texts set by
				// Translate stay in place.
				dockManager1.SerializationOptions.RestoreDockPanelsText = false;
				dockManager1.SaveLayoutToStream(DefaultPanelPosition);
				tsmRemembr.Checked = RegENVIS.Read("ActData", "LastPosition", 0) == 1;
				if (tsmRemembr.Checked && File.Exists(LastPositionFile))
				{
					bool maximized = RegENVIS.Read("ActData", "Maximized", 0) == 1;
					// 828 by 425 are used when the registry has no stored size. Both values are
					// ignored when Maximized is 1.
					int width = RegENVIS.Read("ActData", "Width", 828);
					int height = RegENVIS.Read("ActData", "Height", 425);
					if (maximized)
					{
						// The host form is looked for only as the direct parent or four parent
						// levels up. The parent levels in between are not checked here.
						if (base.Parent is Form)
						{
							(base.Parent as Form).WindowState = FormWindowState.Maximized;
						}
						else if (base.Parent.Parent.Parent.Parent is Form)
						{
							(base.Parent.Parent.Parent.Parent as Form).WindowState = FormWindowState.Maximized;
						}
					}
					else if (base.Parent is Form)
					{
						(base.Parent as Form).Size = new Size(width, height);
					}
					else if (base.Parent.Parent.Parent.Parent is Form)
					{
						(base.Parent.Parent.Parent.Parent as Form).Size = new Size(width, height);
					}
					dockManager1.RestoreLayoutFromXml(LastPositionFile);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// SaveLayoutToStream leaves the stream at its end, so Position is set to 0 first. Without
		/// that, the restore would start reading at the end of the data.
		/// </summary>
		private void tsmResetPanels_Click(object sender, EventArgs e)
		{
			if (DefaultPanelPosition != null)
			{
				DefaultPanelPosition.Position = 0L;
				dockManager1.RestoreLayoutFromStream(DefaultPanelPosition);
			}
		}

		/// <summary>
		/// Writes the dock layout to LastPositionFile. It then climbs at most four parent levels,
		/// checking each for null, and stores the size of the first Form it finds. If no Form is
		/// found, only the layout is saved. Any exception, including an empty LastPositionFile, is
		/// ignored.
		/// </summary>
		private void tsmSavePosition_Click(object sender, EventArgs e)
		{
			try
			{
				dockManager1.SaveLayoutToXml(LastPositionFile);
				if (base.Parent is Form)
				{
					SaveFormPos(base.Parent as Form);
				}
				else if (base.Parent != null)
				{
					if (base.Parent.Parent is Form)
					{
						SaveFormPos(base.Parent.Parent as Form);
					}
					else if (base.Parent.Parent != null)
					{
						if (base.Parent.Parent.Parent is Form)
						{
							SaveFormPos(base.Parent.Parent.Parent as Form);
						}
						else if (base.Parent.Parent.Parent != null && base.Parent.Parent.Parent.Parent is Form)
						{
							SaveFormPos(base.Parent.Parent.Parent.Parent as Form);
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Width and Height are written even when the form is maximized. LoadPanelPosition then
		/// maximizes the form and skips the stored size.
		/// </summary>
		private void SaveFormPos(Form frm)
		{
			RegENVIS.writeInt("ActData", "Maximized", (frm.WindowState == FormWindowState.Maximized) ? 1 : 0);
			RegENVIS.writeInt("ActData", "Width", frm.Width);
			RegENVIS.writeInt("ActData", "Height", frm.Height);
		}

		private void tsmRemembr_Click(object sender, EventArgs e)
		{
			// Stores the item's current Checked state as 1 or 0. LoadPanelPosition reads it back
			// under the same key.
			RegENVIS.writeInt("ActData", "LastPosition", tsmRemembr.Checked ? 1 : 0);
		}

		/// <summary>
		/// Swaps in another DeviceManager and rebuilds the tables. Unlike the constructor, it
		/// leaves deviceUrl and configVersion alone, forces no UpdateValues and does not touch the
		/// timer. It also calls createTables before UpdateIdentify, the reverse of the
		/// constructor's order.
		/// </summary>
		public void SetProvider(DeviceManager devM)
		{
			this.devM = devM;
			DeviceProvider = devM.devOp;
			ActDataC = new SmpActDataC(devM);
			checkB[0] = barCheckItem1;
			checkB[1] = barCheckItem2;
			checkB[2] = barCheckItem3;
			checkB[3] = barCheckItem4;
			checkB[4] = barCheckItem5;
			createTables();
			UpdateIdentify();
		}

		/// <summary>
		/// Turns a signed percent byte into text. 127 gives " - -" and 100 gives "1.00". Zero and
		/// positive values give value/100 with "L", so 95 gives 0.95 followed by "L". Negative
		/// values are divided by -100 and get "C", so byte 161 reads as sbyte -95 and gives 0.95
		/// followed by "C". The value -128 gives 1.28 followed by "C".
		/// </summary>
		public string calculateKos(byte b)
		{
			if (b == 127)
			{
				return " - -";
			}
			// Reading the byte as sbyte makes 128 to 255 the negative values -128 to -1.
			sbyte b2 = (sbyte)b;
			if (b2 == 100)
			{
				return "1.00";
			}
			if (b2 >= 0)
			{
				return FloatFormat((float)(int)b2 / 100f, 2).ToString() + "L";
			}
			return FloatFormat((float)(int)b2 / -100f, 2).ToString() + "C";
		}

		/// <summary>
		/// Decodes a byte with three step sizes: 0.1 up to 100, then 0.5 up to 200, then 2.5. So 50
		/// gives 5.0, 150 gives 35, and 220 gives 110. The ranges meet smoothly: 100 gives 10 and
		/// 101 gives 10.5, 200 gives 60 and 201 gives 62.5. The largest decoded value is 254, which
		/// gives 195. The value 255 gives negative infinity.
		/// </summary>
		public static float calculateHarm(byte b)
		{
			if (b == byte.MaxValue)
			{
				return float.NegativeInfinity;
			}
			if (b <= 100)
			{
				return (float)(int)b * 0.1f;
			}
			if (b <= 200)
			{
				return (float)(int)b * 0.5f - 40f;
			}
			return (float)(int)b * 2.5f - 440f;
		}

		/// <summary>
		/// Fills the grid, harmonics table, regulation progress bar and relay boxes from
		/// ActDataC.dataNovar, and does nothing while that is null. Values go into odd columns of
		/// rows 0 to 3. Most FloatFormat calls also get the even-column cell to their left. Any
		/// exception, such as a missing grid row, a short Har array or a null relay box, ends the
		/// update at that point and is ignored, leaving later cells with their old values.
		/// </summary>
		private void NovarD()
		{
			try
			{
				if (ActDataC.dataNovar == null)
				{
					return;
				}
				dataGridView6.Rows[0].Cells[1].Value = calculateKos(ActDataC.dataNovar.Kos);
				// The three power cells use the same pattern: u50C times a current field times 3.
				// For example, u50C 230 and iRC 2 give 1380.
				dataGridView6.Rows[0].Cells[3].Value = FloatFormat(ActDataC.dataNovar.u50C * ActDataC.dataNovar.iRC * 3f, 0, dataGridView6.Rows[0].Cells[2]);
				dataGridView6.Rows[0].Cells[5].Value = FloatFormat(ActDataC.dataNovar.iC, 3, dataGridView6.Rows[0].Cells[4]);
				dataGridView6.Rows[0].Cells[7].Value = FloatFormat(ActDataC.dataNovar.ThdIC, 1);
				dataGridView6.Rows[1].Cells[1].Value = FloatFormat(ActDataC.dataNovar.fiC, 3, dataGridView6.Rows[1].Cells[0]);
				dataGridView6.Rows[1].Cells[3].Value = FloatFormat(ActDataC.dataNovar.u50C * ActDataC.dataNovar.iIC * 3f, 0, dataGridView6.Rows[1].Cells[2]);
				dataGridView6.Rows[1].Cells[5].Value = FloatFormat(ActDataC.dataNovar.i50C, 3, dataGridView6.Rows[1].Cells[4]);
				dataGridView6.Rows[1].Cells[7].Value = FloatFormat(ActDataC.dataNovar.ThdUC, 1);
				dataGridView6.Rows[2].Cells[1].Value = FloatFormat(ActDataC.dataNovar.uC, 1, dataGridView6.Rows[2].Cells[0]);
				dataGridView6.Rows[2].Cells[3].Value = FloatFormat(ActDataC.dataNovar.u50C * ActDataC.dataNovar.deltaIC * 3f, 0, dataGridView6.Rows[2].Cells[2]);
				dataGridView6.Rows[2].Cells[5].Value = FloatFormat(ActDataC.dataNovar.iIC, 3, dataGridView6.Rows[2].Cells[4]);
				dataGridView6.Rows[2].Cells[7].Value = FloatFormat(ActDataC.dataNovar.chlC, 1, dataGridView6.Rows[2].Cells[6]);
				dataGridView6.Rows[3].Cells[1].Value = FloatFormat(ActDataC.dataNovar.frC, 1);
				// The input cell is written only for device types other than NR_C_300 and
				// NR_C_301. For those types it keeps whatever it held before. Any Input above 0
				// shows as 1.
				if (!devM.DeviceConnected.isDeviceType(EDeviceType.NR_C_300, EDeviceType.NR_C_301))
				{
					dataGridView6.Rows[3].Cells[3].Value = FloatFormat((ActDataC.dataNovar.Input > 0) ? 1 : 0, 0);
				}
				dataGridView6.Rows[3].Cells[5].Value = FloatFormat(ActDataC.dataNovar.deltaIC, 3, dataGridView6.Rows[3].Cells[4]);
				dataGridView6.Rows[3].Cells[7].Value = FloatFormat(ActDataC.dataNovar.TC, 1);
				float[][] harmU = new float[1][];
				float[][] harmI = new float[1][];
				float[][] harmUhel = null;
				float[][] interHarmU = null;
				float[][] interHarmI = null;
				bool[] colored = new bool[4] { true, true, true, false };
				colored[0] = true;
				// 19 slots per series: slot 0 is set to 100 and slots 2, 4, ..., 18 get the
				// decoded Har values. Odd slots stay 0.
				harmU[0] = new float[19];
				harmI[0] = new float[19];
				// Har needs at least 18 entries. The first nine fill harmU and the next nine fill
				// harmI, for example Har[9] goes to harmI slot 2.
				for (int i = 0; i < 9; i++)
				{
					harmU[0][i * 2 + 2] = FloatFormat2(calculateHarm(ActDataC.dataNovar.Har[i]), 1);
					harmI[0][i * 2 + 2] = FloatFormat2(calculateHarm(ActDataC.dataNovar.Har[i + 9]), 1);
				}
				harmU[0][0] = FloatFormat2(100f, 0);
				harmI[0][0] = FloatFormat2(100f, 0);
				// Angles and interharmonics are passed as null because only the harmonic
				// magnitudes are filled here. The Even and Odd toolbar checks decide which orders
				// the table shows.
				harmonicsTable1.setData(harmU, harmI, harmUhel, interHarmU, interHarmI, colored, null, barCheckEven.Checked, barCheckOdd.Checked, setBF: true);
				harmonicsTable1.colors = colors;
				harmonicsTable1.BestFit();
				// RegTime is written straight into the progress bar position.
				NovarRegulationStep.Position = ActDataC.dataNovar.RegTime;
				NovarRelay[0].CheckState = (ActDataC.dataNovar.relayState1 ? CheckState.Checked : CheckState.Unchecked);
				NovarRelay[1].CheckState = (ActDataC.dataNovar.relayState2 ? CheckState.Checked : CheckState.Unchecked);
				NovarRelay[2].CheckState = (ActDataC.dataNovar.relayState3 ? CheckState.Checked : CheckState.Unchecked);
				NovarRelay[3].CheckState = (ActDataC.dataNovar.relayState4 ? CheckState.Checked : CheckState.Unchecked);
				NovarRelay[4].CheckState = (ActDataC.dataNovar.relayState5 ? CheckState.Checked : CheckState.Unchecked);
				NovarRelay[5].CheckState = (ActDataC.dataNovar.relayState6 ? CheckState.Checked : CheckState.Unchecked);
				NovarRelay[6].CheckState = (ActDataC.dataNovar.relayState7 ? CheckState.Checked : CheckState.Unchecked);
				NovarRelay[7].CheckState = (ActDataC.dataNovar.relayState8 ? CheckState.Checked : CheckState.Unchecked);
				NovarRelay[8].CheckState = (ActDataC.dataNovar.relayState9 ? CheckState.Checked : CheckState.Unchecked);
				NovarRelay[9].CheckState = (ActDataC.dataNovar.relayState10 ? CheckState.Checked : CheckState.Unchecked);
				NovarRelay[10].CheckState = (ActDataC.dataNovar.relayState11 ? CheckState.Checked : CheckState.Unchecked);
				NovarRelay[11].CheckState = (ActDataC.dataNovar.relayState12 ? CheckState.Checked : CheckState.Unchecked);
				NovarRelay[12].CheckState = (ActDataC.dataNovar.relayState13 ? CheckState.Checked : CheckState.Unchecked);
				NovarRelay[13].CheckState = (ActDataC.dataNovar.relayState14 ? CheckState.Checked : CheckState.Unchecked);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Sets each input and output box from one bit of the masks. For example, Inputs 0x0005
		/// checks NRCInput[0] and NRCInput[2] and clears the other 14. There is no null check on
		/// dataNRC: if it is null, the exception is ignored and every box keeps its previous state.
		/// </summary>
		private void NRC()
		{
			try
			{
				for (int i = 0; i < 16; i++)
				{
					// The mask for bit i, for example 1 << 3 = 0x0008 for index 3.
					ushort bit = (ushort)(1 << i);
					NRCInput[i].CheckState = (((ActDataC.dataNRC.Inputs & bit) == 0) ? CheckState.Unchecked : CheckState.Checked);
					NRCOutput[i].CheckState = (((ActDataC.dataNRC.Outputs & bit) == 0) ? CheckState.Unchecked : CheckState.Checked);
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
