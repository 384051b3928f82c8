/*
 * The panel reads and writes a Wi-Fi module's settings by sending AT command strings through the
 * DeviceManager. Connect enters command mode with "+++", reads the IP address and SSID with ATMY
 * and ATID, and enables the settings group. Apply enters command mode again and sends a fixed
 * sequence of commands built partly from the fields. It then disables the group, so each later
 * edit needs a new Connect. Every exchange runs synchronously on the UI thread, and the
 * UniversalConfigs overrides leave the controls untouched.
 */
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using Resources;

#endregion

namespace QUADETOR.GUILib
{
	/// <summary>
	/// Edition panel for Universalni konfigurace.
	/// </summary>
	public class C_UNI_WIFI : AbstractSettingUniPanel
	{
		private int ic = 0;
		private int gc = 0;
		private bool Connected = false;
		private bool WifiOnline = false;

		#region Component Designer variables

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.SimpleButton bConnect;
		private DevExpress.XtraEditors.GroupControl groupControl2;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.CheckBox cEnabled;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private DevExpress.XtraEditors.TextEdit textIpAddress;
		private DevExpress.XtraEditors.SimpleButton bWriteATcommand;
		private DevExpress.XtraEditors.TextEdit tWifiSite;
		private System.Windows.Forms.Label lbl_IpAddr;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lExpert;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox cExpertMode;

		#endregion

		#region Constructor

		/// <summary>
		/// This constructor leaves devM and uni unassigned, so the Connect and Apply handlers,
		/// which both call devM, rely on the other constructor having supplied a device manager.
		/// </summary>
		public C_UNI_WIFI()
		{
			this.InitializeComponent();

			// Translate must run after InitializeComponent because it writes to controls that
			// InitializeComponent creates.
			this.Translate();
		}

		/// <summary>
		/// devM and uni are stored before the controls exist, but only the button handlers use
		/// devM, and that happens later.
		/// </summary>
		public C_UNI_WIFI(DeviceManager devM, UniversalConfigs uni)
		{
			this.devM = devM;
			this.uni = uni;

			this.InitializeComponent();

			this.Translate();
		}

		/// <summary>
		/// Each assignment overwrites a designer default with a GlobalTR resource string. label6 is
		/// not touched and keeps its designer text.
		/// </summary>
		void Translate()
		{
			this.bConnect.Text = GlobalTR.Connect;
			this.bWriteATcommand.Text = GlobalTR.Apply;
			this.groupControl2.Text = GlobalTR.WifiModuleConfiguration;
			this.label1.Text = GlobalTR.Name + " (SSID):";
			this.label2.Text = GlobalTR.ExpertMode + ":";
			this.label5.Text = GlobalTR.Port + ":";
			this.label7.Text = GlobalTR.Enabled + ":";
			this.lbl_IpAddr.Text = GlobalTR.IPAddress + ":";
			// This replaces the designer's English instruction text with the translated one.
			this.lExpert.Text = GlobalTR.ConfigurationIsDoneViaWEBBrowser1ConnectToWifiSSIDXbeeXxxxxxxxxxx2InWEBBrow4EE40081;
		}

		#endregion



		#region Public interface members

		/// <summary>
		/// The panel name is a fixed literal and is not passed through GlobalTR like the labels.
		/// </summary>
		public override string GetName()
		{
			return "Wi-Fi";
		}

		/// <summary>
		/// Nothing is wired up from the other panels in the list.
		/// </summary>
		public override void Initialize(List<AbstractSettingUniPanel> clist)
		{
		}

		/// <summary>
		/// Wi-Fi values come from the module on Connect, not from UniversalConfigs. A null argument
		/// returns early, and a non-null one also changes nothing.
		/// </summary>
		public override void SetToGUI(UniversalConfigs uni)
		{
			if (uni == null)
				return;
		}

		/// <summary>
		/// Settings are written straight to the module by Apply, so nothing is copied back into
		/// UniversalConfigs.
		/// </summary>
		public override void SetFromGUI(UniversalConfigs uni)
		{
		}

		/// <summary>
		/// Connected decides between the two branches. The true branch only resets the UI through
		/// Disconnect_WIFI, and the false branch runs the full query sequence.
		/// </summary>
		private void bConnect_Click(object sender, EventArgs e)
		{
			if (Connected == true)
			{
				Disconnect_WIFI(true);
				Connected = false;
				bConnect.Text = GlobalTR.Connect;
				groupControl2.Enabled = false;
			}
			else
			{
				Connect_WiFi();
			}
		}

		/// <summary>
		/// cmd only builds the request bytes with StringToATCommand, and each reply is a fresh
		/// object from GetData. For example, if the first two tries fail and the third is accepted,
		/// the method returns true after two one-second sleeps plus three exchanges.
		/// </summary>
		private bool ConnectPlusPLusPlus()
		{
			SmpATcommand cmd = new SmpATcommand("+++");
			SmpATcommand atcmd = null;
			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand("+++"));
			if (atcmd == null)
				atcmd = new SmpATcommand("");

			string[] txt = atcmd.GetStrings();

			if (atcmd.isOK2(txt) == true)
				return true;

			// Each "+++" is tried up to three times, one second apart, and the first reply that
			// isOK2 accepts ends the loop. A null reply counts as an empty one. This blocks the UI
			// thread for at least two seconds when the first two tries fail.
			System.Threading.Thread.Sleep(1000);
			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand("+++"));
			if (atcmd == null)
				atcmd = new SmpATcommand("");

			txt = atcmd.GetStrings();

			if (atcmd.isOK2(txt) == true)
				return true;

			System.Threading.Thread.Sleep(1000);
			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand("+++"));
			if (atcmd == null)
				atcmd = new SmpATcommand("");

			txt = atcmd.GetStrings();

			if (atcmd.isOK2(txt) == true)
				return true;

			return false;
		}

		/// <summary>
		/// ConnectPlusPLusPlus must succeed before any query is sent. After that, ATMY fills the IP
		/// field and ATID fills the SSID field or switches on expert mode. Only a run that gets
		/// both replies enables the settings group.
		/// </summary>
		private void Connect_WiFi()
		{
			SmpATcommand cmd = new SmpATcommand("+++");
			SmpATcommand atcmd = null;

			if (ConnectPlusPLusPlus() == false)
			{
				AdvancedMessageBox.Show(GlobalTR.ConnectionFailed, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
				return;
			}

			// Command mode must be entered first, or ATMY and ATID are not answered as queries. An
			// empty reply leaves groupControl2 disabled and the fields unchanged.
			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand("ATMY" + "\r"));

			if (atcmd == null)
				atcmd = new SmpATcommand("");

			string[] txt = atcmd.GetStrings();

			if (txt.Length == 0)
				return;

			// Only the first line of the reply is used, and it is copied into the field as text.
			this.textIpAddress.Text = txt[0];

			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand("ATID" + "\r"));

			if (atcmd == null)
				atcmd = new SmpATcommand("");

			txt = atcmd.GetStrings();

			// If ATID gets no reply, the IP field keeps the new value but the group stays
			// disabled.
			if (txt.Length == 0)
				return;

			// A bare "OK" reply to ATID carries no network name, so the panel switches to expert
			// mode.
			if (txt[0] == "OK")
			{
				// Setting Checked raises cExpertMode_CheckedChanged only if the value changes.
				// That handler also sets lExpert and tWifiSite, so the explicit Enabled lines keep
				// the state right when the value was already set.
				this.cExpertMode.Checked = true;
				this.tWifiSite.Enabled = false;
			}
			else
			{
				this.tWifiSite.Text = txt[0];
				this.cExpertMode.Checked = false;
				this.tWifiSite.Enabled = true;
			}

			WifiOnline = true;

			// bConnect stays disabled until Apply or Disconnect_WIFI enables it again, so Connect
			// cannot run twice in a row.
			this.bConnect.Enabled = false;
			this.groupControl2.Enabled = true;
		}

		private void bWriteATcommand_Click(object sender, EventArgs e)
		{
			WriteATcommand_WIFI(cEnabled.Checked);
		}

		private void WriteATcommand_WIFI(bool enabled)
		{
			string IDdata;

			string WRITE_STRING;
			string MY_data;
			bool expertMode = this.cExpertMode.Checked;

			IDdata = "ATID" + this.tWifiSite.Text + "\r";
			MY_data = "ATMY" + this.textIpAddress.Text + "\r";

			// The SSID check runs before command mode is entered, so a rejected entry sends
			// nothing to the module.
			if (expertMode == false && string.IsNullOrEmpty(this.tWifiSite.Text))
			{
				AdvancedMessageBox.Show(GlobalTR.IncorrectSSID, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
				return;
			}


			// As in Connect_WiFi, cmd only builds requests. atcmd receives each reply but is never
			// inspected.
			SmpATcommand cmd = new SmpATcommand("+++");
			SmpATcommand atcmd = null;

			if (ConnectPlusPLusPlus() == false)
			{
				AdvancedMessageBox.Show(GlobalTR.ConnectionFailed, GlobalTR.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
				return;
			}

			// Replies to these commands are not checked. The sequence runs through to the end even
			// if one is refused.
			WRITE_STRING = "ATBDA" + "\r";
			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand(WRITE_STRING));

			WRITE_STRING = "ATAH1" + "\r";
			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand(WRITE_STRING));

			WRITE_STRING = "ATCE1" + "\r";
			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand(WRITE_STRING));


			// Expert mode sends ATNR in place of the SSID, so whatever tWifiSite holds is ignored.
			if (expertMode == true)
				WRITE_STRING = "ATNR" + "\r";
			else
				WRITE_STRING = IDdata;
			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand(WRITE_STRING));
			
			WRITE_STRING = "ATIP1" + "\r";
			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand(WRITE_STRING));

			WRITE_STRING = "ATMA1" + "\r";
			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand(WRITE_STRING));

			WRITE_STRING = "ATC0835" + "\r";
			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand(WRITE_STRING));

			WRITE_STRING = "ATDE835" + "\r";
			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand(WRITE_STRING));

			// The IP string captured at the start is sent between the ATDE command and the ATMK
			// subnet mask, so a field edit during the sequence has no effect.
			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand(MY_data));

			WRITE_STRING = "ATMK255.255.255.0" + "\r";
			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand(WRITE_STRING));

			// ATWR and ATAC go out before ATCN, whose reply alone decides the success box.
			WRITE_STRING = "ATWR" + "\r";
			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand(WRITE_STRING));

			WRITE_STRING = "ATAC" + "\r";
			atcmd = devM.GetData<SmpATcommand>(cmd.StringToATCommand(WRITE_STRING));

			// Only a non-null reply to ATCN shows the success box. A null reply skips the box but
			// does not stop the steps that follow.
			if (devM.GetData<SmpATcommand>(cmd.StringToATCommand("ATCN" + "\r")) != null)
				AdvancedMessageBox.Show(GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice, GlobalTR.Information, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

			WifiOnline = false;

			WifiOnline = true;

			// After a write the panel returns to the state it had before Connect, so editing again
			// needs a new Connect.
			this.bConnect.Enabled = true;
			this.groupControl2.Enabled = false;

			// The status message shows the success text whether or not the success box appeared.
			devM.BackGroudInfo = new BackGroundInfo(GlobalTR.SettingsWasSuccessfullyWrittenToTheDevice, false);
		}

		private void Disconnect_WIFI(bool enabled)
		{
			// Only the UI is reset here. Nothing is sent to the module.
			WifiOnline = false;
			this.bConnect.Enabled = true;
			this.groupControl2.Enabled = false;
		}
		#endregion

		/// <summary>
		/// The instruction label and the SSID field switch together. Apply reads Checked directly,
		/// so this checkbox also decides whether ATNR or the SSID is sent.
		/// </summary>
		private void cExpertMode_CheckedChanged(object sender, EventArgs e)
		{
			this.lExpert.Visible = this.cExpertMode.Checked;
			this.tWifiSite.Enabled = !this.cExpertMode.Checked;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.bConnect = new DevExpress.XtraEditors.SimpleButton();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.lExpert = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cExpertMode = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cEnabled = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.textIpAddress = new DevExpress.XtraEditors.TextEdit();
			this.bWriteATcommand = new DevExpress.XtraEditors.SimpleButton();
			this.tWifiSite = new DevExpress.XtraEditors.TextEdit();
			this.lbl_IpAddr = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textIpAddress.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tWifiSite.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// bConnect
			// 
			this.bConnect.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.bConnect.Appearance.Options.UseFont = true;
			this.bConnect.Location = new System.Drawing.Point(222, 161);
			this.bConnect.Name = "bConnect";
			this.bConnect.Size = new System.Drawing.Size(77, 23);
			this.bConnect.TabIndex = 42;
			this.bConnect.Text = "Connect";
			this.bConnect.Click += new System.EventHandler(this.bConnect_Click);
			// 
			// groupControl2
			// 
			this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.groupControl2.Appearance.Options.UseFont = true;
			this.groupControl2.Controls.Add(this.lExpert);
			this.groupControl2.Controls.Add(this.label2);
			this.groupControl2.Controls.Add(this.cExpertMode);
			this.groupControl2.Controls.Add(this.label7);
			this.groupControl2.Controls.Add(this.cEnabled);
			this.groupControl2.Controls.Add(this.label6);
			this.groupControl2.Controls.Add(this.label5);
			this.groupControl2.Controls.Add(this.textIpAddress);
			this.groupControl2.Controls.Add(this.bWriteATcommand);
			this.groupControl2.Controls.Add(this.tWifiSite);
			this.groupControl2.Controls.Add(this.lbl_IpAddr);
			this.groupControl2.Controls.Add(this.label1);
			this.groupControl2.Enabled = false;
			this.groupControl2.Location = new System.Drawing.Point(3, 3);
			this.groupControl2.Name = "groupControl2";
			this.groupControl2.Size = new System.Drawing.Size(552, 152);
			this.groupControl2.TabIndex = 41;
			this.groupControl2.Text = "Wi-fi Module Configuration";
			// 
			// lExpert
			// 
			this.lExpert.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lExpert.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lExpert.Location = new System.Drawing.Point(305, 50);
			this.lExpert.Name = "lExpert";
			this.lExpert.Size = new System.Drawing.Size(242, 95);
			this.lExpert.TabIndex = 53;
			this.lExpert.Text = "Configuration is done via WEB browser.\r\n1) Connect to Wifi SSID = xbee - xxxxxxx" +
    "xxx\r\n2) In WEB browser type IP Address\r\n3) Configure WIFI (SSID, IP, Passwords," +
    " ...)\r\n4) Apply Changes";
			this.lExpert.Visible = false;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label2.Location = new System.Drawing.Point(305, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(118, 13);
			this.label2.TabIndex = 52;
			this.label2.Text = "Expert Mode:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cExpertMode
			// 
			this.cExpertMode.AutoSize = true;
			this.cExpertMode.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cExpertMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cExpertMode.Location = new System.Drawing.Point(429, 27);
			this.cExpertMode.Name = "cExpertMode";
			this.cExpertMode.Size = new System.Drawing.Size(15, 14);
			this.cExpertMode.TabIndex = 51;
			this.cExpertMode.UseVisualStyleBackColor = true;
			this.cExpertMode.CheckedChanged += new System.EventHandler(this.cExpertMode_CheckedChanged);
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label7.Location = new System.Drawing.Point(13, 28);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(118, 13);
			this.label7.TabIndex = 50;
			this.label7.Text = "Enabled:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label7.Visible = false;
			// 
			// cEnabled
			// 
			this.cEnabled.AutoSize = true;
			this.cEnabled.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cEnabled.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cEnabled.Location = new System.Drawing.Point(137, 27);
			this.cEnabled.Name = "cEnabled";
			this.cEnabled.Size = new System.Drawing.Size(15, 14);
			this.cEnabled.TabIndex = 49;
			this.cEnabled.UseVisualStyleBackColor = true;
			this.cEnabled.Visible = false;
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label6.Location = new System.Drawing.Point(137, 100);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(141, 13);
			this.label6.TabIndex = 48;
			this.label6.Text = "2101";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label5.Location = new System.Drawing.Point(50, 100);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(81, 13);
			this.label5.TabIndex = 47;
			this.label5.Text = "Port:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textIpAddress
			// 
			this.textIpAddress.Location = new System.Drawing.Point(137, 73);
			this.textIpAddress.Name = "textIpAddress";
			this.textIpAddress.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.textIpAddress.Properties.Appearance.Options.UseFont = true;
			this.textIpAddress.Properties.AutoHeight = false;
			this.textIpAddress.Properties.Mask.EditMask = @"(([0-1]?[0-9]{1,2}\.)|(2[0-4][0-9]\.)|(25[0-5]\.)){3}(([0-1]?[0-9]{1,2})|(2[0-4][0-9])|(25[0-5]))";
			this.textIpAddress.Properties.Mask.IgnoreMaskBlank = false;
			this.textIpAddress.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.textIpAddress.Properties.Mask.SaveLiteral = false;
			this.textIpAddress.Properties.Mask.ShowPlaceHolders = false;
			this.textIpAddress.Size = new System.Drawing.Size(159, 20);
			this.textIpAddress.TabIndex = 29;
			// 
			// bWriteATcommand
			// 
			this.bWriteATcommand.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.bWriteATcommand.Appearance.Options.UseFont = true;
			this.bWriteATcommand.Location = new System.Drawing.Point(219, 122);
			this.bWriteATcommand.Name = "bWriteATcommand";
			this.bWriteATcommand.Size = new System.Drawing.Size(77, 23);
			this.bWriteATcommand.TabIndex = 45;
			this.bWriteATcommand.Text = "Apply";
			this.bWriteATcommand.Click += new System.EventHandler(this.bWriteATcommand_Click);
			// 
			// tWifiSite
			// 
			this.tWifiSite.Location = new System.Drawing.Point(137, 47);
			this.tWifiSite.Name = "tWifiSite";
			this.tWifiSite.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tWifiSite.Properties.Appearance.Options.UseFont = true;
			this.tWifiSite.Properties.AutoHeight = false;
			this.tWifiSite.Size = new System.Drawing.Size(159, 20);
			this.tWifiSite.TabIndex = 39;
			// 
			// lbl_IpAddr
			// 
			this.lbl_IpAddr.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lbl_IpAddr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lbl_IpAddr.Location = new System.Drawing.Point(51, 76);
			this.lbl_IpAddr.Name = "lbl_IpAddr";
			this.lbl_IpAddr.Size = new System.Drawing.Size(80, 13);
			this.lbl_IpAddr.TabIndex = 33;
			this.lbl_IpAddr.Text = "IP Address:";
			this.lbl_IpAddr.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(13, 50);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(118, 13);
			this.label1.TabIndex = 40;
			this.label1.Text = "Name (SSID):";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// C_UNI_WIFI
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.Controls.Add(this.bConnect);
			this.Controls.Add(this.groupControl2);
			this.Name = "C_UNI_WIFI";
			this.Size = new System.Drawing.Size(558, 190);
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			this.groupControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textIpAddress.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tWifiSite.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The components container is disposed only on an explicit dispose, and only when it is
		/// non-null. The base class is then disposed in both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

	}
}
