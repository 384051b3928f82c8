/*
 * Hosts one device-configuration panel at a time and lets the user save its structures to files or
 * load them back. Each Create method first calls RemoveControls, which detaches every panel and
 * sets every panel field to null. It then builds the new panel and passes it to SetSize, which
 * fits the form around it and adds it, or calls FailedToGetCfg to show the error panel instead.
 * DisablePanel greys out the current panel and brings the marquee progress bar to the front, and
 * SetSize sends it back again. The save and load handlers build a ConfigManager from the single
 * non-null panel field through GetCon, and load pushes the result back with ConToGui.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using QUADETOR.Lib;
using QUADETOR.GUILib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Windows.Forms;
using QUADETOR.Communication;
using QUADETOR.Structures.Novar;
using System.IO;
using System.Reflection;
using QUADETOR.Structures.SML_M_N;
using QUADETOR.Structures.Comar;
using QUADETOR.Structures.SMY_Z;
using QUADETOR.Structures.NRC;
using log4net;

namespace Client
{
	public partial class DevConfigForm : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Logger keyed to this form's type, used only by the save and load error handlers.
		/// </summary>
		public readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		#region construct
		public DevConfigForm()
		{
			InitializeComponent();
			// This button is assigned as the form's CancelButton without being added to Controls,
			// so it is never shown. Its Click handler closes the form.
			Button b = new Button();
			b.Click += new EventHandler(Close);
			this.CancelButton = b;
		}

		/// <summary>
		/// Calling this.Close() with no arguments resolves to the inherited Form.Close(), not to
		/// this two-argument overload, so the method does not recurse.
		/// </summary>
		void Close(object sender, EventArgs e)
		{
			this.Close();
		}
		#endregion
		#region remove all controls
		private void RemoveControls()
		{
			// Can be reached from a non-UI thread through the Create methods, so it re-posts
			// itself with Invoke and returns before touching any control.
			if (this.InvokeRequired)
			{
				this.Invoke(new VoidDelegate(RemoveControls));
				return;
			}
			if (this.Controls.Contains(PANEL_NovarConfig))
			{
				this.Controls.Remove(PANEL_NovarConfig);
			}
			if (this.Controls.Contains(PANEL_SmpConfig))
			{
				this.Controls.Remove(PANEL_SmpConfig);
			}
			if (this.Controls.Contains(PANEL_SmyInsallConfigPanel))
			{
				this.Controls.Remove(PANEL_SmyInsallConfigPanel);
			}
			if (this.Controls.Contains(PANEL_SmlmnConfig))
			{
				this.Controls.Remove(PANEL_SmlmnConfig);
			}
			if (this.Controls.Contains(PANEL_SmpArcConfigPanel))
			{
				this.Controls.Remove(PANEL_SmpArcConfigPanel);
			}
			if (this.Controls.Contains(PANEL_SmpJaltaroConfigPanel))
			{
				this.Controls.Remove(PANEL_SmpJaltaroConfigPanel);
			}
			if (this.Controls.Contains(PANEL_SmpInstallConfigPanel))
			{
				this.Controls.Remove(PANEL_SmpInstallConfigPanel);
			}
			if (this.Controls.Contains(PANEL_SmpOutputConfigPanel))
			{
				this.Controls.Remove(PANEL_SmpOutputConfigPanel);
			}
			if (this.Controls.Contains(PANEL_SmpPqSettingsPanel))
			{
				this.Controls.Remove(PANEL_SmpPqSettingsPanel);
			}
			if (this.Controls.Contains(PANEL_SmyArcConfigPanel))
			{
				this.Controls.Remove(PANEL_SmyArcConfigPanel);
			}
			if (this.Controls.Contains(PANEL_SmyJaltaroConfigPanel))
			{
				this.Controls.Remove(PANEL_SmyJaltaroConfigPanel);
			}
			if (this.Controls.Contains(PANEL_SmyOutputConfigPanel))
			{
				this.Controls.Remove(PANEL_SmyOutputConfigPanel);
			}
			if (this.Controls.Contains(PANEL_NRCoutput))
			{
				this.Controls.Remove(PANEL_NRCoutput);
			}
			if (this.Controls.Contains(PANEL_SMCInstalPanel))
			{
				this.Controls.Remove(PANEL_SMCInstalPanel);
			}
			if (this.Controls.Contains(PANEL_SMCioPanel))
			{
				this.Controls.Remove(PANEL_SMCioPanel);
			}
			// Setting every field to null is what GetCon, GetConType, ConToGui and DisablePanel
			// rely on, because they treat the first non-null field as the current panel.
			PANEL_NovarConfig = null;
			PANEL_SmpConfig = null;
			PANEL_SmyInsallConfigPanel = null;
			PANEL_SmlmnConfig = null;
			PANEL_SmpArcConfigPanel = null;
			PANEL_SmpJaltaroConfigPanel = null;
			PANEL_SmpInstallConfigPanel = null;
			PANEL_SmpOutputConfigPanel = null;
			PANEL_SmpPqSettingsPanel = null;
			PANEL_SmyArcConfigPanel = null;
			PANEL_SmyJaltaroConfigPanel = null;
			PANEL_SmyOutputConfigPanel = null;
			PANEL_NRCoutput = null;
			PANEL_SMCInstalPanel = null;
			PANEL_SMCioPanel = null;
			// Send stays disabled until SetSize shows a new panel.
			BTN_send.Enabled = false;
		}
		#endregion

		#region Create panel
		/// <summary>
		/// Used by SetSize to marshal its Control argument onto the UI thread.
		/// </summary>
		private delegate void delegat(Control ctrl);
		/// <summary>
		/// Used by RemoveControls and FailedToGetCfg to marshal themselves onto the UI thread.
		/// </summary>
		private delegate void VoidDelegate();

		public void CreateSmpConfigPanel(SmpIdentify ident, SmpConfig cfg, SmpModemInitString modem,
			DeviceUrl devurl, bool ReadOnly)
		{
			// Each Create method clears the previous panel first, so after the call at most one
			// panel field is non-null.
			RemoveControls();

			// Unlike most Create methods, this one requires all four inputs to be present. If any
			// one is null, the error panel is shown instead.
			if (ident != null && modem != null && cfg != null && devurl != null)
			{
				PANEL_SmpConfig = new SmpConfigPanel(ident, cfg, modem, devurl, ReadOnly);
				PANEL_SmpConfig.Location = new Point(0, 0);
				// Anchoring to left, right and top keeps the panel at full form width when the
				// form is resized. Every Create method uses the same placement.
				PANEL_SmpConfig.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				SetSize(PANEL_SmpConfig);
			}
			else
				FailedToGetCfg();
		}

		public void CreateSmpArcConfigPanel(SmpArcConfig cfg, SmpIdentify ident, SmpNotebook note, bool ReadOnly)
		{
			RemoveControls();

			// Only cfg is checked here. The note and ident arguments are passed to the panel even
			// if they are null.
			if (cfg != null)
			{
				PANEL_SmpArcConfigPanel = new SmpArcConfigPanel(cfg, note, ident, ReadOnly);
				PANEL_SmpArcConfigPanel.Location = new Point(0, 0);
				PANEL_SmpArcConfigPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				SetSize(PANEL_SmpArcConfigPanel);
			}
			else
				FailedToGetCfg();

		}

		public void CreateSmpInstallConfigPanel(SmpInstallConfig cfg, SmpIdentify ident, bool ReadOnly)
		{
			RemoveControls();

			if (cfg != null)
			{
				PANEL_SmpInstallConfigPanel = new SmpInstallConfigPanel(ident, cfg, ReadOnly);
				PANEL_SmpInstallConfigPanel.Location = new Point(0, 0);
				PANEL_SmpInstallConfigPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				SetSize(PANEL_SmpInstallConfigPanel);
			}
			else
				FailedToGetCfg();

		}

		public void CreateSmpOutputConfigPanel(SmpOutputConfig cfg, SmpIdentify ident, bool ReadOnly)
		{
			RemoveControls();

			if (cfg != null)
			{
                PANEL_SmpOutputConfigPanel = new SmpOutputConfigPanel(ident, cfg, ReadOnly);
				PANEL_SmpOutputConfigPanel.Location = new Point(0, 0);
				PANEL_SmpOutputConfigPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				SetSize(PANEL_SmpOutputConfigPanel);
			}
			else
				FailedToGetCfg();

		}

		public void CreateSmpPqSettingsPanel(SmpPqSettings cfg, SmpIdentify ident, bool ReadOnly)
		{
			RemoveControls();

			if (cfg != null)
			{
				PANEL_SmpPqSettingsPanel = new SmpPqSettingsPanel(ident, cfg, ReadOnly);
				PANEL_SmpPqSettingsPanel.Location = new Point(0, 0);
				PANEL_SmpPqSettingsPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				SetSize(PANEL_SmpPqSettingsPanel);
			}
			else
				FailedToGetCfg();
		}

		public void CreateSmpJaltaroConfigPanel(SmpElectricityMeterConfig elcfg, SmpConfig cfg, SmpIdentify ident, bool ReadOnly)
		{
			RemoveControls();

			// Only the SmpConfig argument is checked. elcfg is handed to the panel as it is.
			if (cfg != null)
			{
				PANEL_SmpJaltaroConfigPanel = new SmpJaltaroConfigPanel(ident, elcfg, cfg, ReadOnly);
				PANEL_SmpJaltaroConfigPanel.Location = new Point(0, 0);
				PANEL_SmpJaltaroConfigPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				SetSize(PANEL_SmpJaltaroConfigPanel);
			}
			else
				FailedToGetCfg();

		}

		public void CreateSmyInsallConfigPanel(SmyzConfig cfg, bool ReadOnly)
		{
			RemoveControls();

			if (cfg != null)
			{
				PANEL_SmyInsallConfigPanel = new QUADETOR.GUILib.settings_forms.SmyInsallConfigPanel(cfg, ReadOnly);
				PANEL_SmyInsallConfigPanel.Location = new Point(0, 0);
				PANEL_SmyInsallConfigPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				SetSize(PANEL_SmyInsallConfigPanel);
			}
			else
				FailedToGetCfg();

		}
		public void CreateSmyJaltaroConfigPanel(SmyzJaltaroTarif cfg, bool ReadOnly)
		{
			RemoveControls();

			if (cfg != null)
			{
				PANEL_SmyJaltaroConfigPanel = new SmyJaltaroConfigPanel(cfg, ReadOnly);
				PANEL_SmyJaltaroConfigPanel.Location = new Point(0, 0);
				PANEL_SmyJaltaroConfigPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				SetSize(PANEL_SmyJaltaroConfigPanel);
			}
			else
				FailedToGetCfg();

		}

		public void CreateSmyOutputConfigPanel(SmyzOutputConfig cfg, SmpIdentify ident, bool ReadOnly)
		{
			RemoveControls();

			if (cfg != null)
			{
				PANEL_SmyOutputConfigPanel = new QUADETOR.GUILib.settings_forms.SmyOutputConfigPanel(cfg, ident, ReadOnly);
				PANEL_SmyOutputConfigPanel.Location = new Point(0, 0);
				PANEL_SmyOutputConfigPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				SetSize(PANEL_SmyOutputConfigPanel);
			}
			else
				FailedToGetCfg();

		}


		public void CreateSmyArcConfigPanel(SmyzStatus cfg, SmpNotebook note, bool ReadOnly)
		{
			RemoveControls();

			if (cfg != null)
			{
				PANEL_SmyArcConfigPanel = new QUADETOR.GUILib.settings_forms.SmyArcConfigPanel(cfg, note, ReadOnly);
				PANEL_SmyArcConfigPanel.Location = new Point(0, 0);
                PANEL_SmyArcConfigPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				SetSize(PANEL_SmyArcConfigPanel);
			}
			else
				FailedToGetCfg();

		}

		public void CreateSmlmnConfigPanel(SmpIdentify ident, SmlmnConfig cfg)
		{
			RemoveControls();

			// ident must be non-null because its Identifycation member is read when the panel is
			// built.
			if (ident != null && cfg != null)
			{
				PANEL_SmlmnConfig = new QUADETOR.GUILib.settings_forms.SmlmnConfigPanel(cfg, ident.Identifycation);
				PANEL_SmlmnConfig.Location = new Point(0, 0);
				PANEL_SmlmnConfig.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				SetSize(PANEL_SmlmnConfig);
			}
			else
				FailedToGetCfg();
		}


		public void CreateNovarConfigPanel(SmpIdentify ident, NovConfig cfg)
		{
			RemoveControls();

			if (ident != null && cfg != null)
			{
				PANEL_NovarConfig = new QUADETOR.GUILib.settings_forms.NovarConfigPanel(cfg, ident);
				PANEL_NovarConfig.Location = new Point(0, 0);
				PANEL_NovarConfig.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				SetSize(PANEL_NovarConfig);
			}
			else
				FailedToGetCfg();
		}
		public void CreateNrcConfigPanel(SmpIdentify ident, NRCconfig cfg)
		{
			RemoveControls();

			if (ident != null && cfg != null)
			{
				// This panel is built with no arguments, and its data is supplied afterwards
				// through its con and ident fields.
				PANEL_NRCoutput = new QUADETOR.GUILib.NRCoutput();
				PANEL_NRCoutput.Location = new Point(0, 0);
				PANEL_NRCoutput.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;

                PANEL_NRCoutput.con = cfg;
                PANEL_NRCoutput.ident = ident;
				// The panel's own bSet and bReceive buttons are hidden, so only the form's button
				// strip is shown.
				PANEL_NRCoutput.bSet.Visible = false;
				PANEL_NRCoutput.bReceive.Visible = false;
				
				SetSize(PANEL_NRCoutput);
			}
			else
				FailedToGetCfg();
		}
		public void CreateSmdConfigPanel(SmpIdentify ident, SMCconfig cfg, bool ReadOnly)
		{
			RemoveControls();

			// ident is required to be non-null, although only cfg is passed to the panel.
			if (ident != null && cfg != null)
			{
				PANEL_SMCInstalPanel = new QUADETOR.GUILib.SMCInstalPanel(cfg, ReadOnly);
				PANEL_SMCInstalPanel.Location = new Point(0, 0);
				PANEL_SMCInstalPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				SetSize(PANEL_SMCInstalPanel);
			}
			else
				FailedToGetCfg();
		}
		public void CreateSmdOutputConfigPanel(SMCoutput cfg,
				bool ReadOnly)
		{
			RemoveControls();

			if (cfg != null)
			{
				PANEL_SMCioPanel = new QUADETOR.GUILib.settings_forms.SMCioPanel(cfg, ReadOnly);
				PANEL_SMCioPanel.Location = new Point(0, 0);
				PANEL_SMCioPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				SetSize(PANEL_SMCioPanel);
			}
			else
				FailedToGetCfg();

		}
		#endregion
		#region disable panel
		public void DisablePanel()
		{
			// Used while a device operation is running. It disables the config panels, hides the
			// error panel and the NRC and SMC panels, turns off Send, and raises the marquee bar
			// above everything.
			if (PANEL_SmpConfig != null)
				PANEL_SmpConfig.Enabled = false;

			if (PANEL_SmpArcConfigPanel != null)
				PANEL_SmpArcConfigPanel.Enabled = false;
			if (PANEL_SmpInstallConfigPanel != null)
				PANEL_SmpInstallConfigPanel.Enabled = false;

			if (PANEL_SmpOutputConfigPanel != null)
				PANEL_SmpOutputConfigPanel.Enabled = false;

			if (PANEL_SmpPqSettingsPanel != null)
				PANEL_SmpPqSettingsPanel.Enabled = false;
			
			if (PANEL_SmpJaltaroConfigPanel != null)
				PANEL_SmpJaltaroConfigPanel.Enabled = false;

			if(PANEL_SmyInsallConfigPanel!=null)
				PANEL_SmyInsallConfigPanel.Enabled = false;

			if (PANEL_SmyArcConfigPanel != null)
				PANEL_SmyArcConfigPanel.Enabled = false;
			if (PANEL_SmyJaltaroConfigPanel != null)
				PANEL_SmyJaltaroConfigPanel.Enabled = false;

			if (PANEL_SmlmnConfig != null)
				PANEL_SmlmnConfig.Enabled = false;


			if (PANEL_NovarConfig != null)
				PANEL_NovarConfig.Enabled = false;

			if (PANEL_Error.Visible == true)
				PANEL_Error.Visible = false;

			if (PANEL_NRCoutput != null && PANEL_NRCoutput.Visible)
				PANEL_NRCoutput.Visible = false;

			if (PANEL_SMCInstalPanel != null && PANEL_SMCInstalPanel.Visible)
				PANEL_SMCInstalPanel.Visible = false;

			if (PANEL_SMCioPanel != null && PANEL_SMCioPanel.Visible)
				PANEL_SMCioPanel.Visible = false;
			BTN_send.Enabled = false;
			progressBar1.BringToFront();

		}
		#endregion
		#region setSize
		public void SetDefaultSize()
		{
			// Fixed outer size in pixels. It is not derived from any panel, unlike SetSize.
			this.Height = 350;
			this.Width = 385;
		}
		private void SetSize(Control ctrl)
		{
			// Create methods may run off the UI thread, so the resize and the Controls.Add are
			// re-invoked on it.
			if (this.InvokeRequired)
			{
				this.Invoke(new delegat(SetSize), new object[] { ctrl });
				return;
			}
			// Showing any panel, including the error panel, enables Send. FailedToGetCfg turns it
			// off again afterwards.
			BTN_send.Enabled = true;
			progressBar1.SendToBack();
			// Height minus ClientSize.Height is the border and title overhead. For example, with
			// Height 350 and ClientSize.Height 330 the overhead is 20. A 400-pixel panel and a
			// 40-pixel panel2 then give a form Height of 460, so the panel plus the button strip
			// fill the client area exactly.
			this.Height = ctrl.Height + panel2.Height + this.Height - this.ClientSize.Height;
			// The width uses the same overhead rule without panel2. For example, a 500-pixel panel
			// with 385 outer and 369 client width gives a Width of 516.
			this.Width = ctrl.Width + this.Width - this.ClientSize.Width;
			// The bar is centred in the new client area. With a client width of 500 and a bar
			// width of 200, its x is 250 − 100 = 150.
			progressBar1.Location = new Point(this.ClientSize.Width / 2 - progressBar1.Width / 2, this.ClientSize.Height / 2 - progressBar1.Height / 2);
			this.Controls.Add(ctrl);
			// BringToFront puts the new panel above the progress bar, which was sent back above,
			// and above any earlier control still in Controls.
			ctrl.BringToFront();
		}
		#endregion
		private void FailedToGetCfg()
		{
			// Marshals onto the UI thread like RemoveControls, because it is called from the
			// Create methods.
			if (this.InvokeRequired)
			{
				this.Invoke(new VoidDelegate(FailedToGetCfg));
				return;
			}
			// Clears any panel field, so GetCon returns null and the save and load buttons do
			// nothing while the error is shown.
			RemoveControls();

			PANEL_Error.Location = new Point(0, 0);
			PANEL_Error.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			// The error panel gets a fixed 500 × 400 size, so SetSize sizes the form from these
			// numbers rather than from a device panel.
			PANEL_Error.Size = new Size(500, 400);
			SetSize(PANEL_Error);
			LBL_error.Text = Client.Resources.Translation.CannotReadDeviceConfiguration;
			// This must come after SetSize, because the centring uses the resized ClientSize. With
			// a client width of 500 and a label width of 200, the label's x is 150.
			LBL_error.Location = new Point(this.ClientSize.Width / 2 - LBL_error.Width / 2, this.ClientSize.Height / 2 - LBL_error.Height / 2);

			PANEL_Error.Visible = true;
			// Overrides the Send enabling done inside SetSize, because there is no configuration
			// to send.
			BTN_send.Enabled = false;
		}

		#region IO contrl
		/// <summary>
		/// Hands a loaded ConfigManager to the current panel's IO_ContoGUI so the panel displays
		/// it. Nothing happens when no panel field is set.
		/// </summary>
		private void ConToGui(ConfigManager con)
		{
			// Same first-non-null rule as GetCon, but the SmpJaltaro panel is tested before
			// SmpInstall here, so the two orders differ for those fields.
			if (PANEL_SmpConfig != null)
			{
				PANEL_SmpConfig.IO_ContoGUI(con);
				return;
			}
			if (PANEL_SmpArcConfigPanel != null)
			{
				PANEL_SmpArcConfigPanel.IO_ContoGUI(con);
				return;
			}
			if (PANEL_SmpJaltaroConfigPanel != null)
			{
				PANEL_SmpJaltaroConfigPanel.IO_ContoGUI(con);
				return;
			}
			if (PANEL_SmpInstallConfigPanel != null)
			{
				PANEL_SmpInstallConfigPanel.IO_ContoGUI(con);
				return;
			}
			if (PANEL_SmpOutputConfigPanel != null)
			{
				PANEL_SmpOutputConfigPanel.IO_ContoGUI(con);
				return;
			}
			if (PANEL_SmpPqSettingsPanel != null)
			{
				PANEL_SmpPqSettingsPanel.IO_ContoGUI(con);
				return;
			}
			if (PANEL_SmyInsallConfigPanel != null)
			{
				PANEL_SmyInsallConfigPanel.IO_ContoGUI(con);
				return;
			}
			if (PANEL_SmyArcConfigPanel != null)
			{
				PANEL_SmyArcConfigPanel.IO_ContoGUI(con);
				return;
			}
			if (PANEL_SmyJaltaroConfigPanel != null)
			{
				PANEL_SmyJaltaroConfigPanel.IO_ContoGUI(con);
				return;
			}
			if (PANEL_SmyOutputConfigPanel != null)
			{
				PANEL_SmyOutputConfigPanel.IO_ContoGUI(con);
				return;
			}

			if (PANEL_SmlmnConfig != null)
			{
				PANEL_SmlmnConfig.IO_ContoGUI(con);
				return;
			}

			if (PANEL_NovarConfig != null)
			{
				PANEL_NovarConfig.IO_ContoGUI(con);
				return;
			}
			// The NRC panel has no IO_ContoGUI call here, so a load into it returns without
			// changing the panel.
			if (PANEL_NRCoutput != null)
			{
				return;
			}

			if (PANEL_SMCInstalPanel != null)
			{
				PANEL_SMCInstalPanel.IO_ContoGUI(con);
				return;
			}
			if (PANEL_SMCioPanel != null)
			{
				PANEL_SMCioPanel.IO_ContoGUI(con);
				return;
			}
		}
		private ConfigManager GetCon()
		{
			// Returns null when no panel is set, which is the state after FailedToGetCfg. Both
			// file handlers stop early on null.
			ConfigManager con = new ConfigManager();
			// The first non-null panel field in this fixed order decides what is saved.
			// RemoveControls detaches panels from Controls and clears these fields, so only the
			// panel from the latest Create call is non-null.
			if (PANEL_SmpConfig != null)
			{
				// This panel contributes three structures, and the later branches contribute one
				// or two. The number of entries in con.con therefore depends on the panel, and
				// both file handlers loop over it.
				con.Set(PANEL_SmpConfig.config, PANEL_SmpConfig.identify, PANEL_SmpConfig.modemInitString);
			}
			else if (PANEL_SmpArcConfigPanel != null)
			{
				con.Set(PANEL_SmpArcConfigPanel.arcConfig,
												PANEL_SmpArcConfigPanel.notebook);
			}
			else if (PANEL_SmpJaltaroConfigPanel != null)
			{
				con.Set(PANEL_SmpJaltaroConfigPanel.Config, PANEL_SmpJaltaroConfigPanel.JaltaroConfig);
			}
			else if (PANEL_SmpInstallConfigPanel != null)
			{
				QuadetorStructure s = PANEL_SmpInstallConfigPanel.installConfig;
				con.Set(s);
			}
			else if (PANEL_SmpOutputConfigPanel != null)
			{
				QuadetorStructure s = PANEL_SmpOutputConfigPanel.outputConfig;
				con.Set(s);
			}
			else if (PANEL_SmpPqSettingsPanel != null)
			{
				QuadetorStructure s = PANEL_SmpPqSettingsPanel.pqSettings;
				con.Set(s);
			}



			else if (PANEL_SmyInsallConfigPanel != null)
			{
				QuadetorStructure s = PANEL_SmyInsallConfigPanel.installConfig;
				con.Set(s);
			}

			else if (PANEL_SmyArcConfigPanel != null)
			{
				QuadetorStructure s = PANEL_SmyArcConfigPanel.conf;
				con.Set(s);
			}
			else if (PANEL_SmyJaltaroConfigPanel != null)
			{
				QuadetorStructure s = PANEL_SmyJaltaroConfigPanel.conf;
				con.Set(s);
			}
			else if (PANEL_SmyOutputConfigPanel != null)
			{
				QuadetorStructure s = PANEL_SmyOutputConfigPanel.conf;
				con.Set(s);
			}
			else if (PANEL_SmlmnConfig != null)
			{
				QuadetorStructure v = PANEL_SmlmnConfig.Config;
				con.Set(v);
			}
			else if (PANEL_NovarConfig != null)
			{
				QuadetorStructure v = PANEL_NovarConfig.Config;
				con.Set(v);
			}
            else if (PANEL_NRCoutput != null)
            {
                QuadetorStructure v = PANEL_NRCoutput.con;
                con.Set(v);
            }
			else if (PANEL_SMCInstalPanel != null)
			{
                QuadetorStructure v = PANEL_SMCInstalPanel.con;
				con.Set(v);
			}
			else if (PANEL_SMCioPanel != null)
			{
                QuadetorStructure v = PANEL_SMCioPanel.con;
				con.Set(v);
			}
            else
				return null;
			return con;
		}
		private System.Type[] GetConType()
		{
			// For the current panel, lists the types that button1_Click may save each structure
			// under. It checks panels in the same order as GetCon. The ConfigManager created here
			// is not used.
			ConfigManager con = new ConfigManager();

			if (PANEL_SmpConfig != null)
			{
				// A structure matches an entry if its runtime type equals that type or derives
				// from it. The first match in this array order wins.
				return new System.Type[] { typeof(SmpIdentify), typeof(SmpModemInitString), typeof(SmpConfig) };
			}
			else if (PANEL_SmpArcConfigPanel != null)
			{
				return new System.Type[] { typeof(SmpIdentify), typeof(SmpNotebook), typeof(SmpArcConfig), typeof(SmpInstallConfig) };
			}
			else if (PANEL_SmpJaltaroConfigPanel != null)
			{
				return new System.Type[] { typeof(SmpIdentify), typeof(SmpConfig), typeof(SmpElectricityMeterConfig) };
			}
			else if (PANEL_SmpInstallConfigPanel != null)
			{
				return new System.Type[] { typeof(SmpIdentify), typeof(SmpInstallConfig) };
			}
			else if (PANEL_SmpOutputConfigPanel != null)
			{
				return new System.Type[] { typeof(SmpIdentify), typeof(SmpOutputConfig), typeof(SmpInstallConfig) };
			}
			else if (PANEL_SmpPqSettingsPanel != null)
			{
				return new System.Type[] { typeof(SmpIdentify), typeof(SmpPqSettings) };
			}



			else if (PANEL_SmyInsallConfigPanel != null)
			{
                return new System.Type[] { typeof(SmpIdentify), typeof(SmpInstallConfig) };
			}

			else if (PANEL_SmyArcConfigPanel != null)
			{
                return new System.Type[] { typeof(SmyzStatus), typeof(SmpNotebook) };
			}
			else if (PANEL_SmyJaltaroConfigPanel != null)
			{
                return new System.Type[] { typeof(SmyzJaltaroTarif) };
			}
			else if (PANEL_SmyOutputConfigPanel != null)
			{
                return new System.Type[] { typeof(SmpIdentify), typeof(SmyzOutputConfig) };
			}
			else if (PANEL_SmlmnConfig != null)
			{
                return new System.Type[] { typeof(SmpIdentify), typeof(SmlmnConfig) };
			}
			else if (PANEL_NovarConfig != null)
			{
				return new System.Type[] { typeof(SmpIdentify), typeof(NovConfig) };
			}

            else if (PANEL_NRCoutput != null)
            {
                // For the NRC panel this returns null, so button1_Click returns before opening any
                // dialog.
                return null;
            }

            else if (PANEL_SMCInstalPanel != null)
            {
                return new System.Type[] { typeof(SMCconfig) };
            }
            else if (PANEL_SMCioPanel != null)
            {
                return new System.Type[] { typeof(SMCoutput) };
            }

			else
				return null;
		}
		/// <summary>
		/// Writes each structure from GetCon to its own file, with one save dialog per structure in
		/// con.con order.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			ConfigManager con = GetCon();
			if (con == null)
				return;
			Type[] types = GetConType();
			if (types == null)
				return;

			Type tp = null;
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				// The same dialog object is reused, with its extension and filter reset on every
				// pass.
				for (int i = 0; i < con.con.Length; i++)
				{
					tp = null;
					// Picks the first listed type that equals, or is a base of, the structure's
					// runtime type. For example, an SmpConfig structure on the Smp panel matches
					// typeof(SmpConfig).
					foreach(Type tp2 in types)
					if(tp2==con.con[i].GetType() || con.con[i].GetType().IsSubclassOf(tp2) ){
						tp = tp2;
						break;
					}
					if (tp == null)
					{
						// If a structure matches no listed type, the user is told and no further
						// structures are saved. Files already written stay.
						System.Windows.Forms.MessageBox.Show(Client.Resources.Translation.OperationFail);
						break; 
					}
					string name = tp.Name;

					dialog.AddExtension = true;
					dialog.DefaultExt = name;
					// The matched type's Name serves as both the extension and the filter. For an
					// SmpConfig structure this gives "*.SmpConfig | *.SmpConfig".
					dialog.Filter = "*." + name + " | *." + name;
					// Cancelling any dialog stops the loop, so later structures are not saved.
					if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
						break;//end
					Stream stream = null;
					try
					{
						stream = dialog.OpenFile();
						// The matched type, which may be a base of the runtime type, is what
						// saveStructureToStream is given.
						QuadetorStructure.saveStructureToStream(stream, con.con[i], tp);
					}
					catch (Exception ex)
					{
						// A failed write is reported and logged, and the loop then goes on to the
						// next structure.
						System.Windows.Forms.MessageBox.Show(ex.Message);
						log.Error(ex.Message);
						log.Debug(ex.StackTrace);
					}
					finally
					{
						if (stream != null)
						{
							stream.Close();
						}
					}
				}//-for
			}
		}

		/// <summary>
		/// Reads one file per structure of the current panel. It pushes the results into the panel
		/// only if every read succeeds.
		/// </summary>
		private void BTN_Load_Click(object sender, EventArgs e)
		{
			bool ok = true;
			// GetCon is used here as a template: it fixes how many structures to read and, through
			// their runtime types, what type each file is parsed as.
			ConfigManager con = GetCon();
			if (con == null)
				return;
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				for (int i = 0; i < con.con.Length; i++)
				{
					// Unlike the save handler, the extension here is the runtime type's own Name,
					// not a matched base type from GetConType.
					string name = con.con[i].GetType().Name;

					dialog.AddExtension = true;
					dialog.DefaultExt = name;
					dialog.Filter = "*." + name + " | *." + name;
					if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						Stream stream = null;
						try
						{
							stream = dialog.OpenFile();
							
							// Each entry of con.con is replaced in place by the loaded object of
							// the same runtime type.
							con.con[i] = QuadetorStructure.loadStructureFromStream(stream, con.con[i].GetType());
							// A null result counts as a failure. The loop still continues to the
							// next file.
							if(con.con[i]==null)
							{
								ok = false;
								System.Windows.Forms.MessageBox.Show(Client.Resources.Translation.OperationFail);

							}
						}
						catch (Exception ex)
						{
							System.Windows.Forms.MessageBox.Show(ex.Message);
							log.Error(ex);
							// An exception also marks the load as failed, but the remaining files
							// are still asked for.
							ok = false;
						}
						finally
						{
							if (stream != null)
							{
								stream.Close();
							}
						}
					}//--if ok
					else
					{
						// Cancelling a dialog marks the load as failed and stops asking for
						// further files.
						ok = false;
						break; //end
					}
				}//-for
			}
			// With even one failed or cancelled file, ConToGui is skipped and the panel keeps its
			// previous values.
			if (ok)
			{
				ConToGui(con);
			}
		}
		#endregion
	}//-class
}//-namespace
