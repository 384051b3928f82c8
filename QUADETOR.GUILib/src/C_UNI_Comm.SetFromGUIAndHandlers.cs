/*
 * Copies the communication panel's editor values into a UniversalConfigs store and handles the
 * panel's interactive events. SetFromGUI writes a settings group only when that group box has a
 * non-null Tag, packing check boxes into bit masks and text into 32-byte zero-terminated buffers
 * under fixed key names. The encryption grid and the pending key state (UsePSK, EmptyPSK, PSK, set
 * by the key dialog) are merged into the ENC_cfg word read back from the store. A shared GUI flag
 * makes handlers return early while code itself changes the protocol combos or the lock check box.
 * The ES locator starts a scan through devM, then a timer counts ticks until an estimated duration
 * has passed, fetches the results and shows them in a new window.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;
using Resources;
using SmpDevice = QUADETOR.Structures.SMP.SmpDevice;

namespace QUADETOR.GUILib
{
	public partial class C_UNI_Comm : AbstractSettingUniPanel
	{
		/// <summary>
		/// Returns without writing anything when uni or devM is null. Groups whose Tag is null are
		/// skipped entirely, so their stored keys keep whatever values they already had.
		/// </summary>
		public override void SetFromGUI(UniversalConfigs uni)
		{
			if (uni == null)
				return;
			if (devM == null)
				return;

			// Locked is stored as a 1/0 byte; the PIN comes from the pin dialog object rather than
			// from an editor on this panel.
			uni.SetValue<byte>(ic, "Locked", cLocked.Checked ? 1 : 0);
			uni.SetValue<ushort>(ic, "Pin", pin.pin);
			uni.SetValue<byte>(ic, "DeviceAddr", numAddress.Value);

			// One speed variable serves all three serial groups. If a speed text does not parse as
			// an int, that Speed key is left unchanged, but parity, data bits and stop bits are
			// still written as raw SelectedIndex values, so the combo item order is the stored
			// encoding.
			int speed;
			if (G1.Tag != null)
			{
				if (int.TryParse(cbSpeed.Text, out speed))
					uni.SetValue<uint>(ic, "Speed_0", speed);
				uni.SetValue<byte>(ic, "Parity_0", cbParity.SelectedIndex);
				uni.SetValue<byte>(ic, "DataBi_0", cbDataBits.SelectedIndex);
				uni.SetValue<byte>(ic, "StopBi_0", cbStopBits.SelectedIndex);
			}
			if (G2.Tag != null)
			{
				if (int.TryParse(cbSpeed2.Text, out speed))
					uni.SetValue<uint>(ic, "Speed_1", speed);
				uni.SetValue<byte>(ic, "Parity_1", cbParity2.SelectedIndex);
				uni.SetValue<byte>(ic, "DataBi_1", cbDataBits2.SelectedIndex);
				uni.SetValue<byte>(ic, "StopBi_1", cbStopBits2.SelectedIndex);
			}
			if (G3.Tag != null)
			{
				if (int.TryParse(cbSpeed3.Text, out speed))
					uni.SetValue<uint>(ic, "Speed_2", speed);
				uni.SetValue<byte>(ic, "Parity_2", cbParity3.SelectedIndex);
				uni.SetValue<byte>(ic, "DataBi_2", cbDataBits3.SelectedIndex);
				uni.SetValue<byte>(ic, "StopBi_2", cbStopBits3.SelectedIndex);
			}
			if (G5.Tag != null)
				uni.SetValue<byte>(ic, "COM_MM", cbMM.SelectedIndex);
			if (G4.Tag != null)
			{
				// All three addresses are parsed up front but stored only when DHCP is off; with
				// DHCP on, the previously stored IPAddress, Netmask and Gateway remain in the
				// store.
				uint val = IPFromStr(textIpAddress.Text);
				uint val2 = IPFromStr(textIpMask.Text);
				uint val3 = IPFromStr(textIpGateway.Text);

				uni.SetValue<uint>(ic, "QUADETOR_Port", num_QuadetorPort.Value);
				uni.SetValue<uint>(ic, "ModBus_Port", num_ModbusPort.Value);
				uni.SetValue<uint>(ic, "Web_Port", num_WebPort.Value);
				uni.SetValue<uint>(ic, "DHCP", cETH_DHCP.Checked);
				if (!cETH_DHCP.Checked)
				{
					uni.SetValue<uint>(ic, "IPAddress", val);
					uni.SetValue<uint>(ic, "Netmask", val2);
					uni.SetValue<uint>(ic, "Gateway", val3);
				}

				if (GSNMP.Tag != null)
				{
					// SNMPcfg bits: bit 0 from cSNMPenabled, bit 1 from cSNMPenabled1, bit 2 from
					// cSNMPenabled2. For example, the first and third boxes checked give 5.
					byte val4 = 0;
					if (cSNMPenabled.Checked)
						val4 |= 1;
					if (cSNMPenabled1.Checked)
						val4 |= 2;
					if (cSNMPenabled2.Checked)
						val4 |= 4;

					uni.SetValue<byte>(ic, "SNMPcfg", val4);
					uni.SetValue<uint>(ic, "SNMP_Port", sSNMPport.Value);
					// Each text value goes into a fresh 32-byte buffer; forcing byte 31 to zero
					// keeps the value zero-terminated whatever StringToBytes wrote into the
					// buffer.
					var bytes = new byte[32];
					QUADETORConvert.StringToBytes(tSNMPaddr1.Text, bytes);
					bytes[31] = 0;
					uni.SetValue<byte[]>(ic, "SNMP_Adr1", bytes);

					bytes = new byte[32];
					QUADETORConvert.StringToBytes(tSNMPaddr2.Text, bytes);
					bytes[31] = 0;
					uni.SetValue<byte[]>(ic, "SNMP_Adr2", bytes);
				}

				if (GMQTTP.Tag != null)
				{
					byte val4 = 0;
					if (cMQTTenabled.Checked)
						val4 |= 1;

					uni.SetValue<byte>(ic, "MQTT_cfg", val4);
				}

				if (GE.Tag != null)
				{
					// EMAIL bits: bit 0 enables email, bit 1 enables log email, so both checked
					// gives 3.
					byte val4 = 0;
					if (cEmail.Checked)
						val4 |= 1;
					if (cLogEmail.Checked)
						val4 |= 2;

					uni.SetValue<byte>(ic, "EMAIL", val4);
					uni.SetValue<uint>(ic, "DNS", IPFromStr(textIpDNS.Text));
					// Only the authentication choice sets a bit in E_Security. When authentication
					// index 0 is selected, the user name and password boxes are also cleared, so
					// empty credentials are written further down.
					val4 = 0;
					if (c_EEncryption.SelectedIndex == 0)
						val4 |= 0;
					if (c_EAuthentication.SelectedIndex == 0)
					{
						tUserName.Text = "";
						tPassword.Text = "";
						val4 |= 1;
					}

					uni.SetValue<byte>(ic, "E_Security", val4);
					uni.SetValue<byte>(ic, "E_Interval", c_Eint.SelectedIndex);
					uni.SetValue<int>(ic, "E_InMinute", num_EMin.Value);
					uni.SetValue<int>(ic, "E_InInterval", num_Eint.Value);
					var bytes = new byte[32];
					QUADETORConvert.StringToBytes(tServerAddr.Text, bytes);
					bytes[31] = 0;
					uni.SetValue<byte[]>(ic, "E_SerAdr", bytes);

					bytes = new byte[32];
					QUADETORConvert.StringToBytes(tUserName.Text, bytes);
					bytes[31] = 0;
					uni.SetValue<byte[]>(ic, "E_UserN", bytes);

					bytes = new byte[32];
					QUADETORConvert.StringToBytes(tPassword.Text, bytes);
					bytes[31] = 0;
					uni.SetValue<byte[]>(ic, "E_Passw", bytes);

					bytes = new byte[32];
					QUADETORConvert.StringToBytes(tFromEmail.Text, bytes);
					bytes[31] = 0;
					uni.SetValue<byte[]>(ic, "E_FromE", bytes);

					bytes = new byte[32];
					QUADETORConvert.StringToBytes(tToEmail.Text, bytes);
					bytes[31] = 0;
					uni.SetValue<byte[]>(ic, "E_ToE", bytes);
					uni.SetValue<int>(ic, "E_SerPort", num_EPort.Value);
				}
			}

			if (G6.Tag != null)
			{
				// ES_Mode_1 bits: bit 0 from cESe1, bit 1 from cESconvert1; both checked gives 3.
				// The second block below uses the same layout for ES_Mode_2.
				byte val5 = 0;
				if (cESe1.Checked)
				{
					val5 |= 1;
				}

				if (cESconvert1.Checked)
				{
					val5 |= 2;
				}

				uni.SetValue<byte>(ic, "ES_Mode_1", val5);
				uni.SetValue<uint>(ic, "ES_Port_1", num_ESPort1.Value);
			}

			if (G7.Tag != null)
			{
				byte val6 = 0;
				if (cESe2.Checked)
				{
					val6 |= 1;
				}

				if (cESconvert2.Checked)
				{
					val6 |= 2;
				}

				uni.SetValue<byte>(ic, "ES_Mode_2", val6);
				uni.SetValue<uint>(ic, "ES_Port_2", num_ESPort2.Value);
			}

			if (GENC.Tag != null)
			{
				// Starts from the stored word, defaulting to 0, so bits for hidden columns and for
				// the low PSK byte survive unless changed below.
				var encCfg = uni.GetValue<uint>(ic, "ENC_cfg", 0);
				// Each protocol row owns one nibble: bit order ETH, USB, COM1, COM2. QUADETOR uses
				// 0x100-0x800, Modbus 0x1000-0x8000, MQTT only 0x10000, Bootloader
				// 0x100000-0x800000. For example, Modbus with ETH and COM1 gives 0x5000.
				var row = dataTable.FirstOrDefault(a => a.Name == "QUADETOR");
				// Only visible columns update their bit; a hidden column leaves its stored bit as
				// it was.
				if (row != null)
				{
					if (colETH.Visible)
					{
						if (row.ETH)
							encCfg |= 0x100u;
						else
							encCfg &= ~0x100u;
					}

					if (colUSB.Visible)
					{
						if (row.USB)
							encCfg |= 0x200u;
						else
							encCfg &= ~0x200u;
					}

					if (colCOM1.Visible)
					{
						if (row.COM1)
							encCfg |= 0x400u;
						else
							encCfg &= ~0x400u;
					}

					if (colCOM2.Visible)
					{
						if (row.COM2)
							encCfg |= 0x800u;
						else
							encCfg &= ~0x800u;
					}
				}

				row = dataTable.FirstOrDefault(a => a.Name == "Modbus");
				if (row != null)
				{
					if (colETH.Visible)
					{
						if (row.ETH)
							encCfg |= 0x1000u;
						else
							encCfg &= ~0x1000u;
					}

					if (colUSB.Visible)
					{
						if (row.USB)
							encCfg |= 0x2000u;
						else
							encCfg &= ~0x2000u;
					}

					if (colCOM1.Visible)
					{
						if (row.COM1)
							encCfg |= 0x4000u;
						else
							encCfg &= ~0x4000u;
					}

					if (colCOM2.Visible)
					{
						if (row.COM2)
							encCfg |= 0x8000u;
						else
							encCfg &= ~0x8000u;
					}
				}

				// MQTT has only an ETH bit, which matches the grid handlers that leave its other
				// cells blank and uneditable.
				row = dataTable.FirstOrDefault(a => a.Name == "MQTT");
				if (row != null && colETH.Visible)
				{
					if (row.ETH)
						encCfg |= 0x10000u;
					else
						encCfg &= ~0x10000u;
				}

				row = dataTable.FirstOrDefault(a => a.Name == "Bootloader");
				if (row != null)
				{
					if (colETH.Visible)
					{
						if (row.ETH)
							encCfg |= 0x100000u;
						else
							encCfg &= ~0x100000u;
					}

					if (colUSB.Visible)
					{
						if (row.USB)
							encCfg |= 0x200000u;
						else
							encCfg &= ~0x200000u;
					}

					if (colCOM1.Visible)
					{
						if (row.COM1)
							encCfg |= 0x400000u;
						else
							encCfg &= ~0x400000u;
					}

					if (colCOM2.Visible)
					{
						if (row.COM2)
							encCfg |= 0x800000u;
						else
							encCfg &= ~0x800000u;
					}
				}

				// The PSK state is applied only after the encryption dialog has set UsePSK. With a
				// non-empty key the low byte becomes 0x6F and the key is stored only if it is
				// exactly 32 bytes; with EmptyPSK the low byte stays 0.
				if (UsePSK)
				{
					encCfg &= ~0xFFu; //remove first PSK byte
					if (!EmptyPSK)
					{
						encCfg |= 0x6Fu;
						if (PSK != null && PSK.Length == 32)
							uni.SetValue<byte[]>(ic, "ENC_psk", PSK);
					}
				}

				uni.SetValue<uint>(ic, "ENC_cfg", encCfg);
			}

			if (GENABLE.Tag != null)
			{
				// Control collects disabled interfaces: one bit for each interface whose item is
				// present and unchecked. For example, USB and COM2 unchecked give 0xA. A missing
				// item leaves its bit clear.
				uint disableMask = 0u;
				if (cENABLED.Items["ETH"] != null && cENABLED.Items["ETH"].CheckState == CheckState.Unchecked)
					disableMask |= 1u;
				if (cENABLED.Items["USB"] != null && cENABLED.Items["USB"].CheckState == CheckState.Unchecked)
					disableMask |= 2u;
				if (cENABLED.Items["COM1"] != null && cENABLED.Items["COM1"].CheckState == CheckState.Unchecked)
					disableMask |= 4u;
				if (cENABLED.Items["COM2"] != null && cENABLED.Items["COM2"].CheckState == CheckState.Unchecked)
					disableMask |= 8u;
				uni.SetValue<uint>(ic, "Control", disableMask);
			}
		}

		/// <summary>
		/// Manual address fields are editable only when DHCP is off, matching SetFromGUI, which
		/// stores them only in that case.
		/// </summary>
		private void cETH_DHCP_CheckedChanged(object sender, EventArgs e)
		{
			if (cETH_DHCP.Checked)
			{
				textIpAddress.Enabled = false;
				textIpMask.Enabled = false;
				textIpGateway.Enabled = false;
			}
			else
			{
				textIpAddress.Enabled = true;
				textIpMask.Enabled = true;
				textIpGateway.Enabled = true;
			}
		}

		/// <summary>
		/// Changing the lock requires the PIN dialog. On failure the check box is set back while
		/// GUI is true, so the re-raised event returns early instead of showing the dialog again.
		/// On success, unlocking enables the address and groups G1 to G5, and locking disables
		/// them.
		/// </summary>
		private void cLocked_CheckedChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;

			pin.StartPosition = FormStartPosition.CenterParent;
			pin.ShowDialog(this);
			if (!pin.Result)
			{
				GUI = true;
				cLocked.Checked = !cLocked.Checked ? true : false;
				GUI = false;
				return;
			}

			var enabled = !cLocked.Checked;
			numAddress.Enabled = enabled;
			G1.Enabled = enabled;
			G2.Enabled = enabled;
			G3.Enabled = enabled;
			G4.Enabled = enabled;
			G5.Enabled = enabled;
		}

		/// <summary>
		/// Accepts digits, backspace (char 8), and any key while Control is held so clipboard
		/// shortcuts still work; everything else is swallowed.
		/// </summary>
		private void cbSpeed_KeyPress(object sender, KeyPressEventArgs e)
		{
			if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8 || Control.ModifierKeys == Keys.Control)
			{
				e.Handled = false;
				return;
			}

			e.Handled = true;
		}

		/// <summary>
		/// Starts a locator scan with Cmd 1, and does nothing while a scan's timer is already
		/// running. The data object is kept and reused by timerES_Tick. An unparseable speed is
		/// sent as 0. The tick budget grows with the address range: start 1 and stop 247 give 247 /
		/// 5 + 2 = 51 ticks.
		/// </summary>
		private void bESLocator_Click(object sender, EventArgs e)
		{
			try
			{
				if (timerES.Enabled)
					return;
				lESlStatus.Text = "Start";
				if (data == null)
					data = new ESLocatorGet();
				data.Cmd = 1;
				data.Start = (int)sESstart.Value;
				data.Stop = (int)sESstop.Value;
				if (!int.TryParse(sESspeed.Text, out data.Speed))
				{
					data.Speed = 0;
				}

				// A null reply means the start command failed, so the timer is not started.
				var eSLocatorGet = devM.GetData<ESLocatorGet>(data);
				if (eSLocatorGet == null)
				{
					lESlStatus.Text = "Error";
					return;
				}

				ES_Time = 0;
				ES_Check_Time = (data.Stop - data.Start + 1) / 5 + 2;
				timerES.Enabled = true;
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
		}

		/// <summary>
		/// Each tick advances ES_Time. When it reaches ES_Check_Time, the timer stops and Cmd 0
		/// requests the results, retrying once on a null reply. Otherwise progress is shown, for
		/// example tick 10 of 51 gives 19 %. Any exception stops the timer and shows Error.
		/// </summary>
		private void timerES_Tick(object sender, EventArgs e)
		{
			try
			{
				ES_Time++;
				if (ES_Time >= ES_Check_Time)
				{
					timerES.Enabled = false;
					data.Cmd = 0;
					var eSLocatorGet = devM.GetData<ESLocatorGet>(data);
					if (eSLocatorGet == null)
					{
						eSLocatorGet = devM.GetData<ESLocatorGet>(data);
					}

					if (eSLocatorGet == null)
					{
						lESlStatus.Text = "Error";
						return;
					}

					lESlStatus.Text = "Completed";
					ShowESresults(eSLocatorGet);
					return;
				}
			}
			catch (Exception ex)
			{
				log.Error(ex);
				timerES.Enabled = false;
				lESlStatus.Text = "Error";
				return;
			}

			var percent = ES_Time * 100 / ES_Check_Time;
			lESlStatus.Text = percent + " %";
		}

		/// <summary>
		/// Builds a result window in code. For each of at most three COM lines, TableI[i] is the
		/// number of addresses in row i of Table. Each entry also shows a path using the matching
		/// ES_Port key; for non-TCP connections the host part is empty.
		/// </summary>
		private void ShowESresults(ESLocatorGet r)
		{
			var resultForm = new Form();
			var text = "";
			if (devM.deviceUrl.isTCP)
				text = "tcp://" + devM.deviceUrl.IP;
			var esPorts = new string[3];
			esPorts[0] = uni.GetValue<ushort>(ic, "ES_Port_1", 0).ToString();
			esPorts[1] = uni.GetValue<ushort>(ic, "ES_Port_2", 0).ToString();
			esPorts[2] = uni.GetValue<ushort>(ic, "ES_Port_3", 0).ToString();
			resultForm.Text = "ES Locator: " + devM.deviceUrl.communicationChannel;
			resultForm.Visible = true;
			resultForm.Size = new Size(400, 200);
			var listBox = new ListBox();
			listBox.Parent = resultForm;
			listBox.Dock = DockStyle.Fill;
			listBox.Visible = true;
			resultForm.Controls.Add(listBox);
			for (var i = 0; i < r.TableI.Length; i++)
			{
				if (i >= 3)
					break;
				for (var j = 0; j < r.TableI[i]; j++)
				{
					listBox.Items.Add("COM" + (i + 1) + " address " + r.Table[i, j] + "   ( " + text + ":" +
						esPorts[i] + "/" + r.Table[i, j] + " )");
				}
			}

			if (listBox.Items.Count == 0)
				listBox.Items.Add(GlobalTR.NoDeviceFound);
			// The window grows 20 pixels per line from a base of 50 and is capped at 500; three
			// lines give 110.
			resultForm.Height = 50 + listBox.Items.Count * 20;
			if (resultForm.Height > 500)
				resultForm.Height = 500;
			resultForm.Show();
		}

		/// <summary>
		/// Applies a protocol preset to the port group that owns the sender: index 1 sets parity,
		/// data bits and stop bits to 0/0/0, index 2 sets 1/1/0, and other indexes leave them
		/// alone. GUI is held true so the parity handler does not recompute the protocol combos
		/// while these fields change.
		/// </summary>
		private void cbProtocol_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			GUI = true;

			try
			{
				var selectedIndex = (sender as ComboBoxEdit).SelectedIndex;
				var parityBox = cbParity;
				var dataBitsBox = cbDataBits;
				var stopBitsBox = cbStopBits;
				if (sender == cbProtocol)
				{
					parityBox = cbParity;
					dataBitsBox = cbDataBits;
					stopBitsBox = cbStopBits;
				}

				if (sender == cbProtocol2)
				{
					parityBox = cbParity2;
					dataBitsBox = cbDataBits2;
					stopBitsBox = cbStopBits2;
				}

				if (sender == cbProtocol3)
				{
					parityBox = cbParity3;
					dataBitsBox = cbDataBits3;
					stopBitsBox = cbStopBits3;
				}

				switch (selectedIndex)
				{
					case 1:
						parityBox.SelectedIndex = 0;
						dataBitsBox.SelectedIndex = 0;
						stopBitsBox.SelectedIndex = 0;
						break;
					case 2:
						parityBox.SelectedIndex = 1;
						dataBitsBox.SelectedIndex = 1;
						stopBitsBox.SelectedIndex = 0;
						break;
				}
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}

			GUI = false;
		}

		/// <summary>
		/// For a parity box, shows an information hint whenever parity is not index 0. It then
		/// recomputes all three protocol combos from their current fields, with GUI set so
		/// cbProtocol_SelectedIndexChanged does not reapply presets.
		/// </summary>
		private void cbParity_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GUI)
				return;
			if (sender == cbParity || sender == cbParity2 || sender == cbParity3)
			{
				var comboBoxEdit = sender as ComboBoxEdit;
				if (comboBoxEdit.SelectedIndex == 0)
					dxErrorProvider1.SetError(comboBoxEdit, null, ErrorType.None);
				else
					dxErrorProvider1.SetError(comboBoxEdit,
						string.Format(GlobalTR.DontForgetToAddParityBitTo0Field,
							GlobalTR.DataBits + " + " + GlobalTR.Parity), ErrorType.Information);
			}

			GUI = true;
			cbProtocol.SelectedIndex = GetProtocol(cbParity.SelectedIndex, cbDataBits.SelectedIndex,
				cbStopBits.SelectedIndex);
			cbProtocol2.SelectedIndex = GetProtocol(cbParity2.SelectedIndex, cbDataBits2.SelectedIndex,
				cbStopBits2.SelectedIndex);
			cbProtocol3.SelectedIndex = GetProtocol(cbParity3.SelectedIndex, cbDataBits3.SelectedIndex,
				cbStopBits3.SelectedIndex);
			GUI = false;
		}

		/// <summary>
		/// Inverse of the presets in cbProtocol_SelectedIndexChanged: 0/0/0 maps to 1, 1/1/0 maps
		/// to 2, and any other combination maps to 0.
		/// </summary>
		private int GetProtocol(int Parity, int Databits, int StopBits)
		{
			if (Parity == 0 && Databits == 0 && StopBits == 0)
			{
				return 1;
			}

			if (Parity == 1 && Databits == 1 && StopBits == 0)
			{
				return 2;
			}

			return 0;
		}

		/// <summary>
		/// Without a connection, the two actions that send commands to the device are disabled.
		/// </summary>
		public override void SetNoConnection()
		{
			bESLocator.Enabled = false;
			b_EtestEmail.Enabled = false;
		}

		/// <summary>
		/// Shows or hides every email-related editor and label together and resizes the group to
		/// 449 pixels when enabled or 60 when disabled.
		/// </summary>
		private void cEmail_CheckedChanged(object sender, EventArgs e)
		{
			var visible = cEmail.Checked;
			num_EPort.Visible = visible;
			lEport.Visible = visible;
			tToEmail.Visible = visible;
			tFromEmail.Visible = visible;
			tPassword.Visible = visible;
			tUserName.Visible = visible;
			tServerAddr.Visible = visible;
			lToEmail.Visible = visible;
			lFromEmail.Visible = visible;
			lPassword.Visible = visible;
			lUserName.Visible = visible;
			lServerAddr.Visible = visible;
			b_EtestEmail.Visible = visible;
			num_Eint.Visible = visible;
			c_Eint.Visible = visible;
			num_EMin.Visible = visible;
			labelControl38.Visible = visible;
			labelControl37.Visible = visible;
			labelControl35.Visible = visible;
			lDNSc.Visible = visible;
			labelControl39.Visible = visible;
			c_EAuthentication.Visible = visible;
			c_EEncryption.Visible = visible;
			labelControl40.Visible = visible;
			labelControl41.Visible = visible;
			GE.Height = cEmail.Checked ? 449 : 60;
		}

		/// <summary>
		/// Runs only after the user confirms with OK, and the dialog defaults to the second button.
		/// A true result from ResetCmd only sets a pending status; the outcome of sending is read
		/// back later from the device configuration.
		/// </summary>
		private void b_EtestEmail_Click(object sender, EventArgs e)
		{
			if (AdvancedMessageBox.Show(this, GlobalTR.DeviceWillSendTestEmailMakeSureYouHaveSendConfigToDevice +
					"\r\nSending the email takes approximately 6 seconds.\r\nTo check result of this operation, execute Receive (refresh configuration from device).",
					GlobalTR.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation,
					MessageBoxDefaultButton.Button2) != DialogResult.OK)
				return;
			if (devM.ResetCmd(SmpDevice.SmpResetCodes.COMM_EMAIL_TEST))
			{
				devM.BackGroudInfo = new BackGroundInfo(GlobalTR.AttemptingToSendEmail);
			}
			else
			{
				devM.BackGroudInfo = new BackGroundInfo(GlobalTR.OperationFail, true);
			}
		}

		/// <summary>
		/// Authentication index 0 hides the credential fields; SetFromGUI also clears them in that
		/// case.
		/// </summary>
		private void c_EAuthentication_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (c_EAuthentication.SelectedIndex == 0)
			{
				lUserName.Visible = tUserName.Visible = lPassword.Visible = tPassword.Visible = false;
			}
			else
			{
				lUserName.Visible = tUserName.Visible = lPassword.Visible = tPassword.Visible = true;
			}
		}

		/// <summary>
		/// The label Tag holds an int status code: 1 to 3 each show a specific explanation, while
		/// null, non-int or 0 show nothing. Any other int shows an empty message. All exceptions
		/// are swallowed.
		/// </summary>
		private void lDNSc_Click(object sender, EventArgs e)
		{
			try
			{
				var text = "";
				if (lDNSc.Tag == null)
					return;
				if (!(lDNSc.Tag is int))
					return;
				if ((int)lDNSc.Tag == 0)
					return;
				if ((int)lDNSc.Tag == 1)
					text = GlobalTR.SMTPUnreachablePossibleReasonsInternetConnectionBadGatewayBEDD97326;
				if ((int)lDNSc.Tag == 2)
					text = GlobalTR.SMTPERRCLOSEDPossibleReasonsBadServerAddressBadPortTipsCheckSMTPServerAddre7955A3AC;
				if ((int)lDNSc.Tag == 3)
					text = GlobalTR
						.SMTPERRSVRRESPPossibleReasonBadUsernameBadPasswordBadFromEmailTipsCheckYo62CDDB8C;
				AdvancedMessageBox.Show(this, text, GlobalTR.Warning, MessageBoxButtons.OK, MessageBoxIcon.Hand,
					MessageBoxDefaultButton.Button1);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Opens the key dialog centred over this panel. The result is kept only when the dialog
		/// reports UsePSK; the panel is then marked changed and the pending key is written later by
		/// SetFromGUI's encryption section.
		/// </summary>
		private void bENCkey_Click(object sender, EventArgs e)
		{
			var encryptionForm = new EncryptionForm();
			encryptionForm.Setuid(cENCuid.Text, true);

			encryptionForm.Left = Left + Width / 2 - encryptionForm.Width / 2;
			encryptionForm.Top = Top + Height / 2 - encryptionForm.Height / 2;
			encryptionForm.ShowDialog(this);

			if (encryptionForm.UsePSK)
			{
				Changed = true;
				UsePSK = encryptionForm.UsePSK;
				EmptyPSK = encryptionForm.EmptyPSK;
				PSK = encryptionForm.PSK;
				if (!EmptyPSK)
					lENCpsk.Text = "Key change pending";
				else
					lENCpsk.Text = "Key removal pending";
			}
		}

		/// <summary>
		/// Row headers show each protocol row's Name instead of an image; handles outside dataTable
		/// keep the default text.
		/// </summary>
		private void gridView1_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
		{
			e.Info.ImageIndex = -1;
			var rowHandle = e.RowHandle;
			if (rowHandle >= 0 && rowHandle < dataTable.Length)
			{
				e.Info.DisplayText = dataTable[rowHandle].Name;
			}
		}

		/// <summary>
		/// For the MQTT row, all cells except ETH are marked handled and drawn empty.
		/// </summary>
		private void gridView1_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			var rowHandle = e.RowHandle;
			if (dataTable[rowHandle].Name == "MQTT" && e.Column != colETH)
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Editing is cancelled for the same MQTT cells, so only MQTT's ETH value can change.
		/// </summary>
		private void gridView1_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			var focusedRowHandle = gridView1.FocusedRowHandle;
			if (dataTable[focusedRowHandle].Name == "MQTT" && gridView1.FocusedColumn != colETH)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Releases designer components before the base class disposes the control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
