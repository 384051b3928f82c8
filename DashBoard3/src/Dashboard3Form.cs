/*
 * Runs a tabbed dashboard window whose first instance becomes the main form, holding the Devices
 * and Status pages and the Manager that the device list and status controls share. The device
 * list's buttons open tool tabs (upgrade, download, config, CEA, server), each built in its own
 * content container, skinned to the current default skin, and then handed the manager. Dragging a
 * tab out creates a secondary instance with its pages cleared, and the static sForm, spStatus and
 * spServer fields let any window find the shared pages wherever they now sit. OpenFormCount counts
 * the windows so that disposing the last one exits the application, while closing the main form
 * asks the manager first and then closes every other window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using QUADETOR.Lib;
using QUADETOR.GUILib;
using Resources;
using System.Linq;
using System.Runtime.InteropServices;
using ENVIS.Facade;

namespace DashBoard3
{
	/// <summary>
	/// A tabbed window. Whether an instance is the main form or a secondary one depends on whether
	/// sForm was already set when it was constructed.
	/// </summary>
	public class Dashboard3Form : TabForm
	{
		/// <summary>
		/// Used only to record exceptions raised while the main form closes the other windows.
		/// </summary>
		protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Dashboard3Form));

		/// <summary>
		/// Set by the first instance constructed. Every later instance sees it non-null and takes
		/// the secondary path in the constructor.
		/// </summary>
		public static Dashboard3Form sForm = null;
		/// <summary>
		/// The main form's Status page. Because it can be dragged into another window, lookups
		/// search every open form for it.
		/// </summary>
		public static TabFormPage spStatus = null;
		/// <summary>
		/// Null until a server tab is first opened. Both server-button handlers reuse it while it
		/// still has a content container.
		/// </summary>
		public static TabFormPage spServer = null;
		private bool bCreatingForm,ForceExit;
		private static int OpenFormCount = 1;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraBars.TabFormControl TC;
		private TabFormDefaultManager tabFormDefaultManager1;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private TabFormContentContainer tabFormContentContainer1;
		private TabFormPage pDevices;
		private BarStaticItem barStaticItem1;
		private DeviceListControl DL;
		private SkinDropDownButtonItem skinDropDownButtonItem1;
		private TabFormPage pStatus;
		private TabFormContentContainer tabFormContentContainer2;
		private StatusControl SC;

		[DllImport("user32.dll", EntryPoint = "ShowWindow")]
		private static extern int ShowWindow(IntPtr hWnd, uint Msg);

		/// <summary>
		/// Overwrites the designer captions, so it must run after InitializeComponent. The main
		/// form sets the language earlier in the constructor, so these strings resolve in the
		/// chosen language.
		/// </summary>
		private void Translate()
		{
			Text = GlobalTR.Dashboard;
			barStaticItem1.Caption = GlobalTR.Dashboard;
			pDevices.Text = GlobalTR.Devices;
			pStatus.Text = GlobalTR.Status;
		}
		/// <summary>
		/// Every instance creates its own Manager, but only the main form passes it to the list and
		/// status controls. The button handlers are wired only there, so tool tabs always open in
		/// the main window.
		/// </summary>
		public Dashboard3Form()
		{
			this.m = new Manager();

			// One-time startup that only the first instance runs: registry migration, language,
			// beta gate and temp-file cleanup.
			if (sForm == null)
			{
				RegENVIS.CopyOlderRegistry();
				DevExpress.Utils.ToolTipController.DefaultController.AutoPopDelay = 500000;
				m.setLanguage(RegENVIS.Read("Language", null));
				// Uses 0 as the default, so any stored value other than 1, including no value,
				// shows the dialog.
				if (RegENVIS.Read("BetaFnc", "Dashboard3", 0) != 1)
				{
					AdvancedMessageBox frm = new AdvancedMessageBox(GlobalTR.Warning, GlobalTR.ThisFeatureIsStillInActiveDevelopment + "\r\n" + string.Format(GlobalTR.ToProceedItMustBeEnabledIn012TabIn3Application, GlobalTR.Setup, GlobalTR.ApplicationSetup, GlobalTR.BetaFunctions, "ENVIS"), MessageBoxIcon.Warning, true, MessageBoxButtons.OK);
					frm.SetCheckEditText(string.Format(GlobalTR.Enable0Feature, Application.ProductName));
					frm.StartPosition = FormStartPosition.CenterScreen;
					if (frm.ShowDialog(this) == DialogResult.OK && frm.Checked)
					{
						// Stored so that the dialog is not shown again at the next launch.
						RegENVIS.writeInt("BetaFnc", "Dashboard3", 1);
					}
					else
					{
						// Declining or leaving the box unchecked ends the process at once, before
						// any form is shown.
						Environment.Exit(-1);
					}
				}
				m.DeleteTempFiles();
			}


			InitializeComponent();

			Icon = DashBoard3.Properties.Resources.appIcon;

			Translate();

			// Only the main form wires the device-list buttons and initializes the list, status
			// and manager. Outer forms only host moved tabs.
			if (sForm == null)
			{
				sForm = this;
				spStatus = pStatus;

				DL.bUpgrade.Click += new EventHandler(BUpgrade_Click);
				DL.bDownload.Click += new EventHandler(BDownload_Click);
				DL.bConfig.Click += new EventHandler(BConfig_Click);
				DL.bCEA.Click += new EventHandler(BCEA_Click);
				DL.dbServer.Click += new EventHandler(DbServer_Click);
				// Devices is selected first, so dragging must start disabled; SelectedPageChanged
				// keeps it in step after that.
				TC.AllowMoveTabs = TC.AllowMoveTabsToOuterForm = false;
				DL.InitializeManager(this.m);
				SC.InitializeManager(this.m);
				TC.SelectedPage = pDevices;
				// Runs last, after both controls already hold the manager.
				m.AIdentify(true);
			}
			else
			{
				// Outer windows open normal-sized instead of inheriting the designer's Maximized
				// state.
				this.WindowState = FormWindowState.Normal;
			}
		}

		/// <summary>
		/// The manager belonging to this instance; only the main form's manager is initialized and
		/// closed.
		/// </summary>
		Manager m;

		private void OnOuterFormCreating(object sender, OuterFormCreatingEventArgs e)
		{
			// The constructor sees sForm already set, so the new window skips startup and button
			// wiring.
			Dashboard3Form dbf = new Dashboard3Form();
			// Clears the new window's own Devices and Status pages, so it holds only the tab being
			// dragged out. Clearing them also makes it a secondary form in the closing and
			// collection handlers.
			dbf.TabFormControl.Pages.Clear();
			e.Form = dbf;
			// Counted so that Dispose reaches zero only after every outer form has gone as well.
			OpenFormCount++;
		}

		private void tabFormControl1_SelectedPageChanged(object sender, TabFormSelectedPageChangedEventArgs e)
		{
			// The Devices tab must never leave the main window, so dragging is disabled while it
			// is selected.
			if (e.Page == pDevices)
			{
				TC.AllowMoveTabs = TC.AllowMoveTabsToOuterForm = false;
			}
			else
				TC.AllowMoveTabs = TC.AllowMoveTabsToOuterForm = true;
		}

		/// <summary>
		/// Keeps Devices as the first tab after any reordering. In outer forms Devices was cleared,
		/// so Contains stops here.
		/// </summary>
		private void tabFormControl1_PageCollectionChanged(object sender, EventArgs e)
		{
			if (TC.Pages.Count == 0)
				return;
			if ((TC.Pages[0] == pDevices))
				return;
			if (!TC.Pages.Contains(pDevices))
				return;
			// Example: the pages [Status, Devices] become [Devices, Status].
			TC.Pages.Move(0, pDevices);
		}
		private void Form1_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				// Only the window whose first page is Devices (the main form) closes all others.
				// It closes each other form once, from the last index of a snapshot of OpenForms.
				if (TC.Pages.Count > 0 && TC.Pages[0] == pDevices)
				{
					// Copied to an array because closing a form removes it from OpenForms during
					// the loop.
					Form[] forms = Application.OpenForms.Cast<Form>().ToArray();
					for (int i = forms.Length - 1; i >= 0; i--)
					{
						if (forms[i] != this)
							forms[i].Close();
					}
				}
			}
			catch (Exception ex)
			{
				// Logged and swallowed so that a failing Close does not interrupt the main form's
				// own closing.
				log.Error(ex);
			}
		}

		/// <summary>
		/// Searches its own pages first, then every open form. If the Status page is found nowhere,
		/// nothing happens.
		/// </summary>
		public void FocusStatusPage()
		{
			foreach (TabFormPage p in TC.Pages)
			{
				if (p == spStatus)
				{
					TC.SelectedPage = spStatus;
					return;
				}
			}
			// Assumes every open form is a Dashboard3Form, since foreach casts each entry.
			foreach (Dashboard3Form f in Application.OpenForms)
			{
				foreach (TabFormPage p in f.TC.Pages)
				{
					if (p == spStatus)
					{
						f.TC.SelectedPage = spStatus;
						if (f.WindowState == FormWindowState.Minimized)
						{
							// Restores a minimized window so that Activate actually brings it into
							// view.
							ShowWindow(f.Handle, 9);
						}
						f.Activate();
						f.Focus();
						return;
					}
				}
			}
		}

		/// <summary>
		/// Same search as FocusStatusPage, but returns at once while no server page has been
		/// created.
		/// </summary>
		public void FocusServerPage()
		{
			if (spServer == null)
				return;
			foreach (TabFormPage p in TC.Pages)
			{
				if (p == spServer)
				{
					TC.SelectedPage = spServer;
					return;
				}
			}
			foreach (Dashboard3Form f in Application.OpenForms)
			{
				foreach (TabFormPage p in f.TC.Pages)
				{
					if (p == spServer)
					{
						f.TC.SelectedPage = spServer;
						if (f.WindowState == FormWindowState.Minimized)
						{
							ShowWindow(f.Handle, 9);
						}
						f.Activate();
						f.Focus();
						return;
					}
				}
			}
		}

		private void Dashboard3Form_Load(object sender, EventArgs e)
		{
			string skinname=RegENVIS.Read("Dashboard2", "SkinName", "");
			// Subscribed before assigning SkinName, so the style change from that assignment also
			// reaches the page containers. The skin is stored under the same key on close.
			DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged+=new EventHandler(Default_StyleChanged);
			DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName=skinname;
		}

		private void Default_StyleChanged(object sender, EventArgs e)
		{
			// Each page's container has its own look-and-feel, so a change of default skin has to
			// be pushed to each one. Pages created later set their skin when they are built.
			foreach(TabFormPage p in TC.Pages)
			{
				TabFormContentContainer tfcc=p.ContentContainer as TabFormContentContainer;
				if(tfcc!=null)
				{
					tfcc.LookAndFeel.SetSkinStyle(DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName);
				}
			}
			// Needed because the designer sets UseDefaultLookAndFeel to false, so the form does
			// not follow the default skin by itself.
			LookAndFeel.UpdateStyleSettings();
		}

		private void Dashboard3Form_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (sForm == this)
			{
				// Only the main form can veto closing, and only it shuts down the list and
				// manager.
				if (!m.CanClose())
				{
					e.Cancel = true;
					return;
				}
				// Reached only after CanClose allows it. The list is closed before the manager,
				// and the skin is saved under the key that Load reads.
				DL.Close();
				m.Close();
				RegENVIS.writeString("Dashboard2", "SkinName", DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName);
			}
			else
			{
				// A secondary window hands the shared Status page back to the main form before
				// closing, so the page is not disposed along with it.
				for (int i = 0; i < TC.Pages.Count; i++)
				{
					// Only the Status page is moved back; any tool pages in this window close
					// along with it.
					if (TC.Pages[i] == spStatus)
					{
						TC.Pages.RemoveAt(i);
						sForm.TC.Pages.Add(spStatus);
						break;
					}
				}
			}
		}
		private void BUpgrade_Click(object sender, EventArgs e)
		{
			m.GetFocused(true);
			// Opens one upgrade tab per device group. Nodes, unidentified devices and servers are
			// skipped, and an empty selection opens no tab.
			var dnames = m.md.FocusedD.FindAll(new Predicate<Device>((x) => { return !x.isNode && x.devM.ident != null && !x.devM.isD(EDeviceType.DT_SERVER); } )).GroupBy(new Func<Device, int>((x) => { return CIdentification.GetGroupID(x.devM); }));
			// Example: three focused devices, two in group A and one in group B, give two tabs,
			// each titled with its group name and given only that group's devices.
			foreach (IGrouping<int, Device> tstGroup in dnames)
			{
				UpgradeControl uc = new UpgradeControl() { Dock = DockStyle.Fill };
				TabFormContentContainer tfcc = new TabFormContentContainer() { Dock = DockStyle.Fill };
				TabFormPage tfp = new TabFormPage() { ContentContainer = tfcc, ShowCloseButton = DevExpress.Utils.DefaultBoolean.True, Text = "Upgrade " + CIdentificationI.GetNameByID(tstGroup.Key)};
				TC.Pages.Add(tfp);
				TC.SelectedPage = tfp;
				tfcc.Controls.Add(uc);
				tfcc.LookAndFeel.SetSkinStyle(DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName);
				tfcc.LookAndFeel.UpdateStyleSettings();
				// Called last, once the control sits in a skinned container on a page.
				uc.InitializeManager(m, DL.td, tstGroup.ToList());
			}
		}

		/// <summary>
		/// Uses the same filter as upgrade, but opens a single tab for all qualifying devices
		/// instead of one per group.
		/// </summary>
		private void BDownload_Click(object sender, EventArgs e)
		{
			m.GetFocused(true);
			// No tab is opened when no focused device qualifies.
			List<Device> l = m.md.FocusedD.FindAll(new Predicate<Device>((x) => { return !x.isNode && x.devM.ident != null && !x.devM.isD(EDeviceType.DT_SERVER); } ));
			if (l.Count == 0)
				return;

			DownloadControl dc = new DownloadControl() { Dock = DockStyle.Fill };
			TabFormContentContainer tfcc = new TabFormContentContainer() { Dock = DockStyle.Fill };
			TabFormPage tfp = new TabFormPage() { ContentContainer = tfcc, ShowCloseButton = DevExpress.Utils.DefaultBoolean.True, Text = "Download" };
			TC.Pages.Add(tfp);
			TC.SelectedPage = tfp;
			tfcc.Controls.Add(dc);
			tfcc.LookAndFeel.SetSkinStyle(DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName);
			tfcc.LookAndFeel.UpdateStyleSettings();
			dc.InitializeManager(m, DL.td, l);
		}

		/// <summary>
		/// Needs no device selection, and every click opens a new tab because there is no reuse
		/// check.
		/// </summary>
		private void BCEA_Click(object sender, EventArgs e)
		{
			CEAControl dc = new CEAControl() { Dock = DockStyle.Fill };
			TabFormContentContainer tfcc = new TabFormContentContainer() { Dock = DockStyle.Fill };
			TabFormPage tfp = new TabFormPage() { ContentContainer = tfcc, ShowCloseButton = DevExpress.Utils.DefaultBoolean.True, Text = "CEA Manager" };
			TC.Pages.Add(tfp);
			TC.SelectedPage = tfp;
			tfcc.Controls.Add(dc);
			tfcc.LookAndFeel.SetSkinStyle(DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName);
			tfcc.LookAndFeel.UpdateStyleSettings();
			dc.InitializeManager(m);
		}

		private void BServer_Click(object sender, EventArgs e)
		{
			// Reuses the existing server page while it still has a content container. Otherwise a
			// new page is built and becomes the shared spServer.
			if (spServer != null && spServer.ContentContainer != null)
			{
				FocusServerPage();
				return;
			}

			ServerControl dc = new ServerControl() { Dock = DockStyle.Fill };
			TabFormContentContainer tfcc = new TabFormContentContainer() { Dock = DockStyle.Fill };
			TabFormPage tfp = new TabFormPage() { ContentContainer = tfcc, ShowCloseButton = DevExpress.Utils.DefaultBoolean.True, Text = "Server Manager" };
			spServer = tfp;
			TC.Pages.Add(tfp);
			TC.SelectedPage = tfp;
			tfcc.Controls.Add(dc);
			tfcc.LookAndFeel.SetSkinStyle(DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName);
			tfcc.LookAndFeel.UpdateStyleSettings();
			dc.InitializeManager(m);
		}

		/// <summary>
		/// Wired to the device list's server button. Since spServer is static, the reuse check
		/// still finds the page after it was dragged into another window.
		/// </summary>
		private void DbServer_Click(object sender, EventArgs e)
		{
			if (spServer != null && spServer.ContentContainer != null)
			{
				FocusServerPage();
				return;
			}

			ServerControl dc = new ServerControl() { Dock = DockStyle.Fill };
			TabFormContentContainer tfcc = new TabFormContentContainer() { Dock = DockStyle.Fill };
			TabFormPage tfp = new TabFormPage() { ContentContainer = tfcc, ShowCloseButton = DevExpress.Utils.DefaultBoolean.True, Text = "Server Manager" };
			spServer = tfp;
			TC.Pages.Add(tfp);
			TC.SelectedPage = tfp;
			tfcc.Controls.Add(dc);
			tfcc.LookAndFeel.SetSkinStyle(DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName);
			tfcc.LookAndFeel.UpdateStyleSettings();
			dc.InitializeManager(m);
		}

		/// <summary>
		/// Uses the same device filter as download. Only this tab ties its control's Close to the
		/// page's disposal.
		/// </summary>
		private void BConfig_Click(object sender, EventArgs e)
		{
			m.GetFocused(true);
			List<Device> l = m.md.FocusedD.FindAll(new Predicate<Device>((x) => { return !x.isNode && x.devM.ident != null && !x.devM.isD(EDeviceType.DT_SERVER); } ));
			if (l.Count == 0)
				return;

			ConfigControl cc = new ConfigControl() { Dock = DockStyle.Fill };
			TabFormContentContainer tfcc = new TabFormContentContainer() { Dock = DockStyle.Fill };
			TabFormPage tfp = new TabFormPage() { ContentContainer = tfcc, ShowCloseButton = DevExpress.Utils.DefaultBoolean.True, Text = "Config" };
			TC.Pages.Add(tfp);
			TC.SelectedPage = tfp;
			tfcc.Controls.Add(cc);
			// The config control is closed whenever its page is disposed, whether the user closes
			// it or its window does.
			tfp.Disposed += cc.Close;
			tfcc.LookAndFeel.SetSkinStyle(DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName);
			tfcc.LookAndFeel.UpdateStyleSettings();
			cc.InitializeManager(m, l);
		}

		protected override void Dispose(bool disposing)
		{
			// Read before base.Dispose, because disposal detaches the component's site, and
			// DesignMode depends on that site.
			bool bDesignMode = DesignMode;

			// The default look-and-feel is a static object, so without this it would keep the
			// disposed form referenced and go on calling its handler. Removing a new delegate
			// works because delegates compare equal by target and method.
			DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged -= new EventHandler(Default_StyleChanged);
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);

			// The count starts at 1 for the main form and grows once per outer form. The
			// application exits when the last form is disposed, but not for designer instances.
			if (((OpenFormCount = OpenFormCount - 1) == 0) && !bDesignMode)
				Application.Exit();
		}

		/// <summary>
		/// Adds Devices before Status, so Devices starts at index 0, and attaches the tab and form
		/// event handlers. Setting TabFormControl to TC is what lets OnOuterFormCreating clear a
		/// new window's pages through that property.
		/// </summary>
		private void InitializeComponent()
		{
            TC = new TabFormControl();
            barStaticItem1 = new BarStaticItem();
            skinDropDownButtonItem1 = new SkinDropDownButtonItem();
            tabFormDefaultManager1 = new TabFormDefaultManager();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            pDevices = new TabFormPage();
            tabFormContentContainer1 = new TabFormContentContainer();
            DL = new DeviceListControl();
            pStatus = new TabFormPage();
            tabFormContentContainer2 = new TabFormContentContainer();
            SC = new StatusControl();
            ((ISupportInitialize)TC).BeginInit();
            ((ISupportInitialize)tabFormDefaultManager1).BeginInit();
            tabFormContentContainer1.SuspendLayout();
            tabFormContentContainer2.SuspendLayout();
            SuspendLayout();
            // 
            // TC
            // 
            TC.Items.AddRange(new BarItem[] { barStaticItem1, skinDropDownButtonItem1 });
            TC.Location = new Point(0, 0);
            TC.Manager = tabFormDefaultManager1;
            TC.Name = "TC";
            TC.Pages.Add(pDevices);
            TC.Pages.Add(pStatus);
            TC.SelectedPage = pDevices;
            TC.ShowAddPageButton = false;
            TC.ShowTabCloseButtons = false;
            TC.ShowTabsInTitleBar = ShowTabsInTitleBar.True;
            TC.Size = new Size(1005, 31);
            TC.TabForm = this;
            TC.TabIndex = 0;
            TC.TabLeftItemLinks.Add(barStaticItem1);
            TC.TabLeftItemLinks.Add(skinDropDownButtonItem1);
            TC.TabStop = false;
            TC.OuterFormCreating += new OuterFormCreatingEventHandler(OnOuterFormCreating);
            TC.SelectedPageChanged += new TabFormSelectedPageChangedEventHandler(tabFormControl1_SelectedPageChanged);
            TC.PageCollectionChanged += new EventHandler(tabFormControl1_PageCollectionChanged);
            // 
            // barStaticItem1
            // 
            barStaticItem1.Caption = "Dashboard";
            barStaticItem1.Id = 5;
            barStaticItem1.Name = "barStaticItem1";
            // 
            // skinDropDownButtonItem1
            // 
            skinDropDownButtonItem1.Id = 6;
            skinDropDownButtonItem1.Name = "skinDropDownButtonItem1";
            // 
            // tabFormDefaultManager1
            // 
            tabFormDefaultManager1.DockControls.Add(barDockControlTop);
            tabFormDefaultManager1.DockControls.Add(barDockControlBottom);
            tabFormDefaultManager1.DockControls.Add(barDockControlLeft);
            tabFormDefaultManager1.DockControls.Add(barDockControlRight);
            tabFormDefaultManager1.DockingEnabled = false;
            tabFormDefaultManager1.Form = this;
            tabFormDefaultManager1.Items.AddRange(new BarItem[] { barStaticItem1, skinDropDownButtonItem1 });
            tabFormDefaultManager1.MaxItemId = 7;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point(0, 31);
            barDockControlTop.Manager = null;
            barDockControlTop.Size = new Size(1005, 0);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new Point(0, 496);
            barDockControlBottom.Manager = null;
            barDockControlBottom.Size = new Size(1005, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 31);
            barDockControlLeft.Manager = null;
            barDockControlLeft.Size = new Size(0, 465);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point(1005, 31);
            barDockControlRight.Manager = null;
            barDockControlRight.Size = new Size(0, 465);
            // 
            // pDevices
            // 
            pDevices.ContentContainer = tabFormContentContainer1;
            pDevices.Name = "pDevices";
            pDevices.ShowCloseButton = DevExpress.Utils.DefaultBoolean.False;
            pDevices.Text = "Devices";
            // 
            // tabFormContentContainer1
            // 
            tabFormContentContainer1.Controls.Add(DL);
            tabFormContentContainer1.Dock = DockStyle.Fill;
            tabFormContentContainer1.Location = new Point(0, 31);
            tabFormContentContainer1.Name = "tabFormContentContainer1";
            tabFormContentContainer1.Size = new Size(1005, 465);
            tabFormContentContainer1.TabIndex = 1;
            // 
            // DL
            // 
            DL.Dock = DockStyle.Fill;
            DL.Location = new Point(0, 0);
            DL.Name = "DL";
            DL.Size = new Size(1005, 465);
            DL.TabIndex = 0;
            // 
            // pStatus
            // 
            pStatus.ContentContainer = tabFormContentContainer2;
            pStatus.Name = "pStatus";
            pStatus.ShowCloseButton = DevExpress.Utils.DefaultBoolean.False;
            pStatus.Text = "Status";
            // 
            // tabFormContentContainer2
            // 
            tabFormContentContainer2.Controls.Add(SC);
            tabFormContentContainer2.Dock = DockStyle.Fill;
            tabFormContentContainer2.Location = new Point(0, 27);
            tabFormContentContainer2.Name = "tabFormContentContainer2";
            tabFormContentContainer2.Size = new Size(641, 469);
            tabFormContentContainer2.TabIndex = 4;
            // 
            // SC
            // 
            SC.Dock = DockStyle.Fill;
            SC.Location = new Point(0, 0);
            SC.Name = "SC";
            SC.Size = new Size(641, 469);
            SC.TabIndex = 0;
            // 
            // Dashboard3Form
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1005, 496);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Controls.Add(tabFormContentContainer1);
            Controls.Add(TC);
            LookAndFeel.UseDefaultLookAndFeel = false;
            Name = "Dashboard3Form";
            TabFormControl = TC;
            Text = "Dashboard";
            WindowState = FormWindowState.Maximized;
            FormClosing += new FormClosingEventHandler(Dashboard3Form_FormClosing);
            FormClosed += new FormClosedEventHandler(Form1_FormClosed);
            Load += new EventHandler(Dashboard3Form_Load);
            ((ISupportInitialize)TC).EndInit();
            ((ISupportInitialize)tabFormDefaultManager1).EndInit();
            tabFormContentContainer1.ResumeLayout(false);
            tabFormContentContainer2.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

		}
	}
}
