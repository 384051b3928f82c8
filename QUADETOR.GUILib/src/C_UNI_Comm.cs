/*
 * Fills a communication settings panel from a UniversalConfigs store. SetToGUI reads each setting
 * by key through uni.GetValue, which takes a fallback default, and writes it into the matching
 * editor, checkbox, combo box or grid row. A group of controls is filled only when its Tag is
 * non-null, so one method covers panels that lack some interfaces. Packed bytes and words are
 * split into flags, IPToStr turns IPv4 addresses into dotted text and MacToStr turns the MAC into
 * hyphenated hex, while IPFromStr reverses IPToStr. An exception anywhere in the fill is logged,
 * and the groups after it stay unfilled.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Types;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QUADETOR.GUILib {
    public partial class C_UNI_Comm : AbstractSettingUniPanel {

        /// <summary>
        /// Loads every communication setting from uni into the panel's controls, using ic as the
        /// key for each read except the GUID.
        /// </summary>
        public override void SetToGUI(UniversalConfigs uni) {
            // With no store, or with devM null, the method returns before anything is touched,
            // including the info hints set below.
            if (uni == null) {
                return;
            }

            if (devM == null) {
                return;
            }

            // Port reference table shown as an information hint on numDefPorts; the columns are
            // aligned with spaces, so the text must keep its spacing.
            string sDefaultPorts = "Default ports\r\nPort    Type    Conf.   Info\r\n25      TCP     Yes     SMTP\r\n53      UDP     No      DNS\r\n68      UDP     No      DHCP client\r\n80      TCP     Yes     HTTP\r\n123     UDP     No      NTP, SNTP\r\n161     UDP     Yes     SNMP\r\n502     TCP     Yes     Modbus\r\n2323    UDP     No      Locator (proprietary)\r\n2404    TCP     No      IEC 104\r\n2101    TCP     Yes     QUADETOR (proprietary)\r\n4001    TCP     Yes     ES modul 1 (proprietary)\r\n4002    TCP     Yes     ES modul 2 (proprietary)";

            // The error provider is used with ErrorType.Information only, so these calls attach
            // help text to controls rather than flag errors.
            dxErrorProvider1.SetError(numDefPorts, sDefaultPorts, ErrorType.Information);
            dxErrorProvider1.SetError(cLocked, global::Resources.GlobalTR.PinProtected, ErrorType.Information);

            // Shared hint for the three service port editors, explaining the two special values 0
            // and 1.
            string ER2 = "0: " + global::Resources.GlobalTR.ResetToDefaultPort + "\r\n" + "1: " + global::Resources.GlobalTR.Disable;

            dxErrorProvider1.SetError(num_QuadetorPort, ER2, ErrorType.Information);
            dxErrorProvider1.SetError(num_ModbusPort, ER2, ErrorType.Information);
            dxErrorProvider1.SetError(num_WebPort, ER2, ErrorType.Information);

            // GUI is held true for the whole fill, and the catch below does not rethrow, so it
            // returns to false even after an error.
            GUI = true;
            try {
                // Only a stored value of exactly 1 counts as locked; a lock disables the address
                // editor and groups G1 to G7 but leaves the values loaded.
                bool locked = uni.GetValue<byte>(ic, "Locked", 0) == 1;
                cLocked.Checked = locked;
                bool anyActive = locked == false;
                numAddress.Enabled = anyActive;
                G1.Enabled = anyActive;
                G2.Enabled = anyActive;
                G3.Enabled = anyActive;
                G4.Enabled = anyActive;
                G5.Enabled = anyActive;
                G6.Enabled = anyActive;
                G7.Enabled = anyActive;

                GuiHelper.setNumValueTT(numAddress, uni.GetValue<byte>(ic, "DeviceAddr", 1));
                // The master combo is rebuilt from the serial groups present, in G1, G2, G3 order,
                // so an item's index follows which of those groups exist.
                cbMM.Properties.Items.Clear();
                if (G1.Tag != null) {
                    string Name = uni.GetValue<string>(ic, "CN1", "");
                    if (!string.IsNullOrEmpty(Name)) {
                        G1.Text = Name;
                    }
                    // Keys use suffix _0 for the first serial group, _1 for the second and _2 for
                    // the third, while the name keys run CN1 to CN3.
                    cbSpeed.Text = uni.GetValue<uint>(ic, "Speed_0", 0).ToString();
                    cbParity.SelectedIndex = uni.GetValue<byte>(ic, "Parity_0", 0);
                    cbDataBits.SelectedIndex = uni.GetValue<byte>(ic, "DataBi_0", 0);
                    cbStopBits.SelectedIndex = uni.GetValue<byte>(ic, "StopBi_0", 0);
                    // The protocol index is worked out from the three indexes just set, so it must
                    // come after them.
                    cbProtocol.SelectedIndex = GetProtocol(cbParity.SelectedIndex, cbDataBits.SelectedIndex, cbStopBits.SelectedIndex);
                    // The item uses the group caption, which is the stored name when one exists
                    // and otherwise the caption the group already had.
                    cbMM.Properties.Items.Add(G1.Text);
                }

                if (G2.Tag != null) {
                    string name2 = uni.GetValue<string>(ic, "CN2", "");
                    if (!string.IsNullOrEmpty(name2)) {
                        G2.Text = name2;
                    }
                    cbSpeed2.Text = uni.GetValue<uint>(ic, "Speed_1", 0).ToString();
                    cbParity2.SelectedIndex = uni.GetValue<byte>(ic, "Parity_1", 0);
                    cbDataBits2.SelectedIndex = uni.GetValue<byte>(ic, "DataBi_1", 0);
                    cbStopBits2.SelectedIndex = uni.GetValue<byte>(ic, "StopBi_1", 0);
                    cbProtocol2.SelectedIndex = GetProtocol(cbParity2.SelectedIndex, cbDataBits2.SelectedIndex, cbStopBits2.SelectedIndex);
                    cbMM.Properties.Items.Add(G2.Text);
                }

                if (G3.Tag != null) {
                    string name3 = uni.GetValue<string>(ic, "CN3", "");
                    if (!string.IsNullOrEmpty(name3)) {
                        G3.Text = name3;
                    }
                    cbSpeed3.Text = uni.GetValue<uint>(ic, "Speed_2", 0).ToString();
                    cbParity3.SelectedIndex = uni.GetValue<byte>(ic, "Parity_2", 0);
                    cbDataBits3.SelectedIndex = uni.GetValue<byte>(ic, "DataBi_2", 0);
                    cbStopBits3.SelectedIndex = uni.GetValue<byte>(ic, "StopBi_2", 0);
                    cbProtocol3.SelectedIndex = GetProtocol(cbParity3.SelectedIndex, cbDataBits3.SelectedIndex, cbStopBits3.SelectedIndex);
                    cbMM.Properties.Items.Add(G3.Text);
                }

                if (G5.Tag != null) {
                    // COM_MM is applied as an index into cbMM, so it has to run after the serial
                    // groups have added their items.
                    cbMM.SelectedIndex = uni.GetValue<byte>(ic, "COM_MM", 0);
                }

                if (G4.Tag != null) {
                    // DHCP is cleared before the address fields are written and set from the
                    // stored value only after them.
                    cETH_DHCP.Checked = false;
                    // Addresses are stored as uint with the first octet in the high byte; see
                    // IPToStr.
                    textIpAddress.Text = IPToStr(uni.GetValue<uint>(ic, "IPAddress", 0));
                    textIpMask.Text = IPToStr(uni.GetValue<uint>(ic, "Netmask", 0));
                    textIpGateway.Text = IPToStr(uni.GetValue<uint>(ic, "Gateway", 0));
                    cETH_DHCP.Checked = uni.GetValue<byte>(ic, "DHCP", 0) == 1;

                    GuiHelper.setNumValueTT(num_QuadetorPort, uni.GetValue<ushort>(ic, "QUADETOR_Port", 0));
                    GuiHelper.setNumValueTT(num_ModbusPort, uni.GetValue<ushort>(ic, "ModBus_Port", 0));
                    GuiHelper.setNumValueTT(num_WebPort, uni.GetValue<ushort>(ic, "Web_Port", 0));

                    // A zero MAC leaves the caption as plain "ETH"; otherwise the hyphenated MAC
                    // is appended when MacToStr can format it.
                    ulong mac = uni.GetValue<ulong>(ic, "MAC", 0);
                    G4.Text = "ETH";
                    if (mac != 0U) {
                        string macStr = MacToStr(mac);
                        if (macStr != null) {
                            G4.Text += " (MAC: " + macStr + ")";
                        }
                    }

                    if (GSNMP.Tag != null) {
                        // SNMPcfg packs three enable flags in bits 0, 1 and 2, one for each SNMP
                        // checkbox.
                        cSNMPenabled.Checked = (uni.GetValue<byte>(ic, "SNMPcfg", 0) & 1) != 0;
                        cSNMPenabled1.Checked = (uni.GetValue<byte>(ic, "SNMPcfg", 0) & 2) != 0;
                        cSNMPenabled2.Checked = (uni.GetValue<byte>(ic, "SNMPcfg", 0) & 4) != 0;

                        GuiHelper.setNumValueTT(sSNMPport, uni.GetValue<ushort>(ic, "SNMP_Port", 0));
                        // Byte array settings are turned into text with
                        // QUADETORConvert.BytesToString, and a one-byte array is the fallback when
                        // a key is missing.
                        tSNMPaddr1.Text = QUADETORConvert.BytesToString(uni.GetValue<byte[]>(ic, "SNMP_Adr1", new byte[1]));
                        tSNMPaddr2.Text = QUADETORConvert.BytesToString(uni.GetValue<byte[]>(ic, "SNMP_Adr2", new byte[1]));
                    }

                    if (GMQTTP.Tag != null) {
                        cMQTTenabled.Checked = (uni.GetValue<byte>(ic, "MQTT_cfg", 0) & 1) != 0;
                        try {
                            // The GUID is read with NemaRegistr.DEFAULT instead of ic, with a
                            // 16-byte fallback; if reading or encoding throws, tGUID keeps its
                            // previous text.
                            tGUID.Text = Zapamatuj.Base64Encode(uni.GetValue<byte[]>(NemaRegistr.DEFAULT, "GUID", new byte[16]));
                        } catch (Exception) {
                            //Nothing
                        }
                    }

                    if (GE.Tag != null) {
                        // The DNS editor and its label are shown only when the e-mail group exists
                        // and are hidden in the else branch.
                        lDNS.Visible = textIpDNS.Visible = true;
                        // EMAIL bit 0 drives the e-mail checkbox and bit 1 the log e-mail
                        // checkbox.
                        cEmail.Checked = (uni.GetValue<byte>(ic, "EMAIL", 0) & 1) != 0;
                        cLogEmail.Checked = (uni.GetValue<byte>(ic, "EMAIL", 0) & 2) != 0;
                        textIpDNS.Text = IPToStr(uni.GetValue<uint>(ic, "DNS", 0));
                        tServerAddr.Text = QUADETORConvert.BytesToString(uni.GetValue<byte[]>(ic, "E_SerAdr", new byte[1]));
                        tUserName.Text = QUADETORConvert.BytesToString(uni.GetValue<byte[]>(ic, "E_UserN", new byte[1]));
                        tPassword.Text = QUADETORConvert.BytesToString(uni.GetValue<byte[]>(ic, "E_Passw", new byte[1]));
                        tFromEmail.Text = QUADETORConvert.BytesToString(uni.GetValue<byte[]>(ic, "E_FromE", new byte[1]));
                        tToEmail.Text = QUADETORConvert.BytesToString(uni.GetValue<byte[]>(ic, "E_ToE", new byte[1]));
                        // The SMTP port falls back to 25 when the key is missing.
                        GuiHelper.setNumValueTT(num_EPort, uni.GetValue<int>(ic, "E_SerPort", 25));
                        // Only the low nibble of E_Security is examined: 1 selects the first
                        // authentication entry and every other value the second; the encryption
                        // combo is always reset to its first entry.
                        switch (uni.GetValue<byte>(ic, "E_Security", 0) & 0xf) {
                            case 1: c_EAuthentication.SelectedIndex = 0; break;
                            default: c_EAuthentication.SelectedIndex = 1; break;
                        }
                        c_EEncryption.SelectedIndex = 0;

                        c_Eint.SelectedIndex = uni.GetValue<byte>(ic, "E_Interval", 0);
                        GuiHelper.setNumValueTT(num_EMin, uni.GetValue<int>(ic, "E_InMinute", 0));
                        GuiHelper.setNumValueTT(num_Eint, uni.GetValue<int>(ic, "E_InInterval", 0));

                        // DNSc falls back to 0xff, which is shown as N/A. Any even value means
                        // unreachable, 1 means ready, and other odd values carry a result code in
                        // the upper bits. lDNSc.Tag is set to 0, 1, 2 or 3 for some outcomes and
                        // cleared for N/A.
                        byte b = uni.GetValue<byte>(ic, "DNSc", 0xff);

                        if (b == 0xff) {
                            lDNSc.Text = "N/A";
                            lDNSc.ForeColor = Color.Black;
                            lDNSc.Tag = null;
                        } else if ((b & 1) == 0) {
                            lDNSc.Text = global::Resources.GlobalTR.SMTPUnreachableClick;
                            lDNSc.ForeColor = Color.Red;
                            lDNSc.Tag = 1;
                        } else if (b == 1) {
                            lDNSc.Text = global::Resources.GlobalTR.Ready;
                            lDNSc.ForeColor = Color.Black;
                            lDNSc.Tag = 0;
                        } else {
                            // Result code is (b >> 1) - 1. For example b = 3 gives 1 - 1 = 0
                            // (sent), b = 11 gives 5 - 1 = 4 (closed) and b = 15 gives 7 - 1 = 6.
                            // Because b is odd and above 1 here, the shift gives at least 1, so
                            // the subtraction cannot wrap.
                            b >>= 1;
                            b -= 1;
                            switch (b) {
                                case 0:
                                    lDNSc.Text = global::Resources.GlobalTR.EmailSended;
                                    lDNSc.ForeColor = Color.Black;
                                    lDNSc.Tag = 0;
                                    break;

                                // Cases 1, 2, 3 and 5 and the default do not assign lDNSc.Tag, so
                                // it keeps whatever value it had before this call.
                                case 1:
                                    lDNSc.Text = "SMTP ERR UNKNOWN";
                                    lDNSc.ForeColor = Color.Red;
                                    break;

                                case 2:
                                    lDNSc.Text = "SMTP ERR CONNECT";
                                    lDNSc.ForeColor = Color.Red;
                                    break;

                                case 3:
                                    lDNSc.Text = "SMTP ERR HOSTNAME";
                                    lDNSc.ForeColor = Color.Red;
                                    break;

                                case 4:
                                    lDNSc.Text = "SMTP ERR CLOSED (click ...)";
                                    lDNSc.ForeColor = Color.Red;
                                    lDNSc.Tag = 2;
                                    break;

                                case 5:
                                    lDNSc.Text = "SMTP ERR TIMEOUT";
                                    lDNSc.ForeColor = Color.Red;
                                    break;

                                case 6:
                                    lDNSc.Text = "SMTP ERR SVR RESP (click ...)";
                                    lDNSc.ForeColor = Color.Red;
                                    lDNSc.Tag = 3;
                                    break;

                                default:
                                    lDNSc.Text = "SMTP ERR UNKNOWN";
                                    lDNSc.ForeColor = Color.Red;
                                    break;
                            }
                        }
                    } else {
                        lDNS.Visible = textIpDNS.Visible = false;
                    }
                }

                if (G6.Tag != null) {
                    // Bit 0 of the mode byte enables the first ES module and bit 1 sets its
                    // convert option; the second module below uses the same layout.
                    byte tmp = uni.GetValue<byte>(ic, "ES_Mode_1", 0);
                    cESe1.Checked = (tmp & 1) == 1;
                    cESconvert1.Checked = (tmp & 2) == 2;
                    GuiHelper.setNumValueTT(num_ESPort1, uni.GetValue<ushort>(ic, "ES_Port_1", 0));
                }

                if (G7.Tag != null) {
                    byte mod = uni.GetValue<byte>(ic, "ES_Mode_2", 0);
                    cESe2.Checked = (mod & 1) == 1;
                    cESconvert2.Checked = (mod & 2) == 2;
                    GuiHelper.setNumValueTT(num_ESPort2, uni.GetValue<ushort>(ic, "ES_Port_2", 0));
                }

                if (GENC.Tag != null) {
                    try {
                        // The text is set to N/A first, so it stays N/A if reading or formatting
                        // the UID throws.
                        cENCuid.Text = "N/A";
                        // The UID is read as at least 12 bytes and shown as six hyphen-separated
                        // groups of four hex digits, each group built from two consecutive bytes;
                        // a shorter array throws when indexed and is logged.
                        byte[] uid = uni.GetValue<byte[]>(ic, "ENC_uid", 0);
                        string s = "";
                        for (int i = 0; i < 6; i++) {
                            s += Zapamatuj.DecToHex(uid[i * 2], 2);
                            s += Zapamatuj.DecToHex(uid[i * 2 + 1], 2);
                            if (i != 5) {
                                s += "-";
                            }
                        }
                        cENCuid.Text = s;
                    } catch (Exception ex) {
                        log.Error(ex);
                    }

                    // The low byte equal to 111 means a key is set. The higher bits are
                    // per-protocol nibbles in ETH, USB, COM1, COM2 order: bits 8-11 QUADETOR,
                    // 12-15 Modbus, 16 MQTT (ETH only), 20-23 Bootloader. A missing row is
                    // skipped.
                    uint cfg = uni.GetValue<uint>(ic, "ENC_cfg", 0);

                    // Only the low byte is compared with 111 here; the protocol bits are read
                    // below whatever its value.
                    if ((cfg & 0xff) == 111) {
                        lENCpsk.Text = global::Resources.GlobalTR.KeyIsSet;
                    } else {
                        lENCpsk.Text = global::Resources.GlobalTR.KeyIsNotSet;
                    }

                    Row quadetorRow = dataTable.FirstOrDefault(a => a.Name == "QUADETOR");
                    if (quadetorRow != null) {
                        quadetorRow.ETH = (cfg & 0x100) != 0;
                        quadetorRow.USB = (cfg & 0x200) != 0;
                        quadetorRow.COM1 = (cfg & 0x400) != 0;
                        quadetorRow.COM2 = (cfg & 0x800) != 0;
                    }
                    Row modbusRow = dataTable.FirstOrDefault(a => a.Name == "Modbus");
                    if (modbusRow != null) {
                        modbusRow.ETH = (cfg & 0x1000) != 0;
                        modbusRow.USB = (cfg & 0x2000) != 0;
                        modbusRow.COM1 = (cfg & 0x4000) != 0;
                        modbusRow.COM2 = (cfg & 0x8000) != 0;
                    }
                    Row mqttRow = dataTable.FirstOrDefault(a => a.Name == "MQTT");
                    if (mqttRow != null) {
                        mqttRow.ETH = (cfg & 0x10000) != 0;
                    }
                    Row bootloaderRow = dataTable.FirstOrDefault(a => a.Name == "Bootloader");
                    if (bootloaderRow != null) {
                        bootloaderRow.ETH = (cfg & 0x100000) != 0;
                        bootloaderRow.USB = (cfg & 0x200000) != 0;
                        bootloaderRow.COM1 = (cfg & 0x400000) != 0;
                        bootloaderRow.COM2 = (cfg & 0x800000) != 0;
                    }

                    // The rows were changed in place, so the grid is refreshed to show the new
                    // flags.
                    gridControl1.RefreshDataSource();
                }

                if (GENABLE.Tag != null) {
                    // In Control a set bit means the interface is off: bit 0 ETH, bit 1 USB, bit 2
                    // COM1, bit 3 COM2. A set bit leaves the item unchecked and a clear bit checks
                    // it.
                    uint cfg2 = uni.GetValue<uint>(ic, "Control", 0);

                    // Items are looked up by name, and an interface this panel does not list is
                    // skipped.
                    if (cENABLED.Items["ETH"] != null) {
                        cENABLED.Items["ETH"].CheckState = ((cfg2 & 0x1) != 0 ? CheckState.Unchecked : CheckState.Checked);
                    }

                    if (cENABLED.Items["USB"] != null) {
                        cENABLED.Items["USB"].CheckState = ((cfg2 & 0x2) != 0 ? CheckState.Unchecked : CheckState.Checked);
                    }

                    if (cENABLED.Items["COM1"] != null) {
                        cENABLED.Items["COM1"].CheckState = ((cfg2 & 0x4) != 0 ? CheckState.Unchecked : CheckState.Checked);
                    }

                    if (cENABLED.Items["COM2"] != null) {
                        cENABLED.Items["COM2"].CheckState = ((cfg2 & 0x8) != 0 ? CheckState.Unchecked : CheckState.Checked);
                    }
                }
            } catch (Exception ex2) {
                // A failure here skips every group after the one that threw, while the groups
                // already filled keep their new values.
                log.Error(ex2);
            }
            GUI = false;
        }

        /// <summary>
        /// Formats the MAC as six hyphen-separated hex pairs, for example 0x001A2B3C4D5E gives
        /// "00-1A-2B-3C-4D-5E".
        /// </summary>
        private string MacToStr(ulong mac) {
            // X12 pads to at least 12 digits, so only values above 48 bits give a longer string,
            // and those return null.
            string macStr = mac.ToString("X12");
            if (macStr.Length == 12)//spravná délka
            {
                string ret;
                ret = macStr[0] + "" + macStr[1] + "-" + macStr[2] + "" + macStr[3] + "-" + macStr[4] + "" + macStr[5] + "-" + macStr[6] + "" + macStr[7] + "-" + macStr[8] + "" + macStr[9] + "-" + macStr[10] + "" + macStr[11];
                return ret;
            }
            return null;
        }

        private static string IPToStr(uint ip) {
            return string.Format("{0:D}.{1:D}.{2:D}.{3:D}",
                (byte)((ip & 0xFF000000) >> 0x18),
                (byte)((ip & 0xFF0000) >> 0x10),
                (byte)((ip & 0xFF00) >> 0x8),
                (byte)((ip & 0xFF) >> 0x0));
        }

        private uint IPFromStr(string ip) {
            uint ret = 0U;
            Array.ForEach(ip.Split('.'), delegate (string num) {
                // uint.Parse throws on a part that is empty or not a number, so the exception
                // reaches the caller.
                ret = (ret << 0x8) | uint.Parse(num);
            });
            return ret;
        }
    }
}
