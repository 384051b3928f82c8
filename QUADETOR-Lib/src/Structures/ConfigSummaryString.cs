/*
 * Turns a device configuration held in UniversalConfigs into one-line text summaries per
 * configuration area, in plain text or HTML. CreateList asks HasConfig which areas are active,
 * then calls one GetSummaryRow builder per active area. Each builder reads values, wraps them
 * through Add into a list of SummaryItem, and passes that list to the SummaryRow constructor,
 * which renders cValue at once. SummaryRow.Compare pairs the items of two rows by position and
 * sets their Change flags, so a later HTML rendering shows the differing values in red. Each
 * builder logs its own exception and returns null instead of a row.
 */
using System;
using System.Collections.Generic;

using QUADETOR.Lib;
using Resources;
using QUADETOR.Structures.SMP;
using QUADETOR.Types;

namespace QUADETOR.Structures
{
	/// <summary>
	/// Static builders and formatting helpers, plus the two nested types that hold the rendered
	/// rows; all members are static, so no instance state is shared between calls.
	/// </summary>
	public class ConfigSummaryString
	{
		/// <summary>
		/// One logger serves every nested and static member; it is named after SummaryRow, so all
		/// entries from this class appear under that type name.
		/// </summary>
		protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SummaryRow));

		/// <summary>
		/// Třída reprezentující celou jednu konfigurační oblast - název a list hodnot.
		/// </summary>
		public class SummaryRow
		{
			/// <summary>
			/// Read by Create. The constructor calls Create while this is still false, so a row
			/// built by the constructor is plain text; to get HTML with change highlighting, set
			/// this and call Create again.
			/// </summary>
			public bool HTML;
			public string cValue { get; set; }
			public string cChange { get; set; }
			public string cName { get; set; }
			/// <summary>
			/// Builders pass the index returned by GetConfIC, or a fixed value: 1 for the
			/// identification row, -1 for notes, -3 for time and -4 for memory.
			/// </summary>
			public int ic;

			/// <summary>
			/// The constructor replaces this initial list with the caller's list, so the row and
			/// its builder share the same SummaryItem objects, and Compare sets Change flags on
			/// those shared items.
			/// </summary>
			public List<SummaryItem> list = new List<SummaryItem>();

			/// <summary>
			/// Konstruktor.
			/// </summary>
			public SummaryRow(string n, List<SummaryItem> list, int ic)
			{
				cName  = n;
				cValue = "";
				this.ic = ic;
				this.list = list;
				// Renders cValue immediately, so a row is never left with the cValue of "" from
				// the line above unless its list is empty.
				Create();
			}

			/// <summary>
			/// Vytvori jeden radek s hodnotami
			/// </summary>
			public void Create()
			{
				// An empty list gives an empty cValue. Otherwise, runs of consecutive items with
				// the same Group are wrapped as "Group: [a, b]", and ungrouped items stand alone;
				// e.g. items A (no group), B and C (group ETH), D (no group) render as "A: 1, ETH:
				// [B: x, C: y], D: z".
				int cnt = list.Count;
				if (cnt == 0) { cValue = ""; return; }
				var sb = new System.Text.StringBuilder();
				SummaryItem si = list[0];
				string g = si.Group;
				string currg = g;
				bool has = !string.IsNullOrEmpty(g);
				sb.Append(has ? g + ": [" + si.ToString(HTML) : si.ToString(HTML) );
				for (int i = 1; i < cnt; i++)
				{
					si = list[i];
					g = si.Group;
					// Only adjacent items are merged: a group name that reappears after another
					// group opens a second bracket. null and "" count as different groups here,
					// but neither gets a bracket.
					if (g == currg)
					{
						sb.Append(", " + si.ToString(HTML));
					}
					else
					{
						// has still describes the previous run, so a bracket is closed only if
						// that run had a group name.
						if (has) sb.Append("]");
						currg = g;
						has = !string.IsNullOrEmpty(g);
						sb.Append(", " + (has ? g + ": [" + si.ToString(HTML) : si.ToString(HTML)) );
					}
				}
				// Closes the bracket of the last run, which the loop never closes because no later
				// item follows it.
				if (has) sb.Append("]");
				cValue = sb.ToString();
			}

			/// <summary>
			/// Porovna ciste konfigurace a nastavi priznakbox
			/// </summary>
			public void Compare(List<SummaryItem> l2)
			{
				// Items are matched by index, not by nCfg. Both lists must therefore come from the
				// same builder with the same enabled sections, or unrelated settings get compared.
				// An exception, for example when l2 is null, is logged and leaves the flags set so
				// far.
				try
				{
					int c1 = list.Count >= l2.Count ? l2.Count : list.Count;
					// c1 ends up as the longer count, so that items beyond the end of the shorter
					// list are also visited.
					c1 = list.Count >= l2.Count ? list.Count : l2.Count;
					for (int i = 0; i < c1; i++)
					{
						if (i >= list.Count)
						{
							// An item with no counterpart in the other list is always marked
							// changed; its Change flag is never cleared here.
							if (i < l2.Count) l2[i].Change = true;
						}
						else
						{
							if (i >= l2.Count)
							{
								if (i < list.Count) list[i].Change = true;
							}
							else
							{
								// Overlapping items get their flag set on both sides: true when
								// the values differ, false when they match, so an older flag is
								// overwritten.
								l2[i].CompareValue(list[i]);
							}
						}
					}
				}
				catch (Exception ex)
				{
					log.Error(ex);
				}
			}
		}
		/// <summary>
		/// class reprezentující jeden nastavovací prvek
		/// </summary>
		public class SummaryItem
		{
			/// <summary>
			/// The configuration key. ToString also checks it, so the key "Pnom" selects the kVA
			/// display.
			/// </summary>
			public string nCfg;
			public string Group;//nazev skupiny (pokud je "" nebo null je to samostatna konfigurace)
			public string Name; //nazev nastaveni
			public string Unit; //jednotka
			public bool Change; //priznak zmeny
			/// <summary>
			/// Holds whatever the builder produced: a raw config value, or the result of a convert
			/// function (often a string or bool). ToString formats it according to its runtime
			/// type.
			/// </summary>
			public object Value;

			/// <summary>
			/// This overload always gives plain text, so Change is never shown through it.
			/// </summary>
			public override string ToString() { return ToString(false); }
			/// <summary>
			/// Formats the item as "Name: value unit". A bool becomes the localized Yes or No. A
			/// float with Unit "B" is scaled to a prefixed unit. Under key Pnom, a float is divided
			/// by 1000 and shown in kVA, so 5000 becomes "5 kVA". A null Value becomes empty, and
			/// any other value uses its own ToString. Name must not be null; both Add overloads
			/// fill it from the key when no name is given.
			/// </summary>
			public string ToString(bool HTML)
			{
				string val;
				string unit = Unit;
				if (Value is bool) val = (bool)Value ? Resources.GlobalTR.Yes : Resources.GlobalTR.No;
				else
				{
					if (Value is float)
					{
						float f = (float)Value;
						if (Unit == "B")
						{
							double mul = 1;
							// GetPrefixUnit returns the prefixed unit text and sets mul through
							// ref, and the value is multiplied by mul before formatting.
							unit = QUADETORConvert.GetPrefixUnit("B", f, ref mul);
							val = QUADETORConvert.DoubleToString2(f * mul);
						}
						else if (nCfg == "Pnom")
						{
							val = (f / 1000f).ToString();
							unit = "kVA";
						}
						else val = f.ToString();
					}
					else if (Value == null) val = "";
					else val = Value.ToString();
				}
				string name;
				if (HTML)
				{
					// Spaces become &nbsp; so an HTML cell does not wrap inside a name, value or
					// unit.
					name = Name.Replace(" ", "&nbsp;") + ":&nbsp;";
					val = string.IsNullOrEmpty(val) ? "" : val.Replace(" ", "&nbsp;");
					unit = string.IsNullOrEmpty(unit) ? "" : "&nbsp;" + unit.Replace(" ", "&nbsp;");
				}
				else
				{
					name = Name + ": ";
					unit = string.IsNullOrEmpty(unit) ? "" : " " + unit;
				}
				// Highlighting needs all three conditions: HTML output, a set Change flag and a
				// non-empty value. Otherwise the text is the same as plain output, apart from the
				// HTML spaces.
				if (!(HTML && Change && !string.IsNullOrEmpty(val))) return name + val + unit;
				return name + "<b><font color='red' size='1' face='tahoma'>" + val + "</font></b>" + unit;
			}

			/// <summary>
			/// Porovna hodnotu a nastavi priznak
			/// </summary>
			/// <param name="nci"></param>
			public void CompareValue(SummaryItem nci)
			{
				// Uses object.Equals on the boxed values, so the runtime types must match: a boxed
				// 5f and a boxed 5u compare as different. null equals only null. Both items
				// receive the same flag.
				object v2 = nci.Value;
				bool ch = Value == null ? (v2 != null) : !Value.Equals(v2);
				Change = ch;
				nci.Change = ch;
			}
		}

		/// <summary>
		/// Adds an already computed value. The display name defaults to the key, a null group means
		/// a standalone item, and items are appended in call order, which is both the display order
		/// and the pairing order for Compare.
		/// </summary>
		public static void Add(string cfgName, List<SummaryItem> list, object val, string name = null, string group = null, string unit = "")
		{
			SummaryItem si = new SummaryItem();
			si.nCfg  = cfgName;
			si.Name  = name == null ? cfgName : name;
			si.Unit  = unit;
			si.Group = group;
			si.Value = val;
			list.Add(si);
		}

		/// <summary>
		/// Reads key cfgName of configuration ic as type T, falling back to defValue, and
		/// optionally maps the result through convert before storing it. For example, convert x
		/// =&gt; x == 1 turns a stored byte 1 into true, which is shown as Yes.
		/// </summary>
		public static void Add<T>(UniversalConfigs uni, int ic, string cfgName, object defValue, List<SummaryItem> list, string name = null, string group = null, string unit = "", Func<T, object> convert = null)
		{
			SummaryItem si = new SummaryItem();
			si.nCfg  = cfgName;
			si.Name  = name == null ? cfgName : name;
			si.Unit  = unit;
			si.Group = group;
			if (convert == null)
			{
				si.Value = uni.GetValue<T>(ic, cfgName, defValue);
			}
			else
			{
				si.Value = convert.Invoke(uni.GetValue<T>(ic, cfgName, defValue));
			}
			list.Add(si);
		}

		/// <summary>
		/// Vrací GC konfigurace s daným číslem nebo 0 pokud tam není
		/// </summary>
		public static int GetGcByCon(UniversalConfigs uni, int c)
		{
			// Scans the slots GUI_0 to GUI_19 of configuration 0. The first slot whose value
			// equals c returns the value stored under the same key with 'S' appended, such as
			// "GUI_3S". If no slot matches, the result is 0.
			string gc = "";
			for (int i = 0; i < 20; i++)
			{
				gc = "GUI_" + i;
				if (uni.GetValue<int>(0, gc, 0) == c) return uni.GetValue<int>(0, gc + 'S', 0);
			}
			return 0;
		}
		/// <summary>
		/// Vrací true, pokud je aktivni konfigurace s danym cislem
		/// </summary>
		public static bool HasConfig(UniversalConfigs uni, int c)
		{
			// Same slot scan as GetGcByCon: true as soon as any of the 20 slots holds c.
			string gc = "";
			for (int i = 0; i < 20; i++)
			{
				gc = "GUI_" + i;
				if (uni.GetValue<int>(0, gc, 0) == c) return true;
			}
			return false;
		}

		/// <summary>
		/// vytvori list radku s obsahem konfigurace
		/// </summary>
		/// <param name="ListR"></param>
		/// <param name="uni"></param>
		public static void CreateList(List<SummaryRow> ListR, UniversalConfigs uni)
		{
			try
			{
				// Rows are added in this fixed order, and the identification row always comes
				// last. An area can add more than one row: archive adds two and the PFC area adds
				// three. A builder that returns null still has its result added. An exception
				// stops the sequence, leaving only the rows added so far.
				ListR.Clear(); //vyprázdnění seznamu
				if (HasConfig(uni, 10)) ListR.Add(GetSummaryRowInstall(uni)); //Installace
				if (HasConfig(uni, 13)) ListR.Add(GetSummaryRowTime(uni));    //ČAS
				if (HasConfig(uni, 2))  ListR.Add(GetSummaryRowGeneral(uni)); //General
				if (HasConfig(uni, 3))  ListR.Add(GetSummaryRowComm(uni));    //Comunication
				if (HasConfig(uni, 12)) ListR.Add(GetSummaryRowDisplay(uni)); //Display
				if (HasConfig(uni, 11)) ListR.Add(GetSummaryRowFlash(uni));   //Flash
				if (HasConfig(uni, 4))  ListR.Add(GetSummaryRowArchive(uni, 0));  //ArchiveProperty
				if (HasConfig(uni, 4))  ListR.Add(GetSummaryRowArchive(uni, 1));  //ArchiveQuantity
				if (HasConfig(uni, 5))  ListR.Add(GetSummaryRowJaltaro(uni));   //ELMETER
				if (HasConfig(uni, 8))  ListR.Add(GetSummaryRowPQMain(uni));  //PowerQuality
				if (HasConfig(uni, 14))  ListR.Add(GetSummaryRowHDO(uni));    //HDO
				if (HasConfig(uni, 16))  ListR.Add(GetSummaryRowNovar(uni, 0));    //Novar
				if (HasConfig(uni, 16))  ListR.Add(GetSummaryRowNovar(uni, 1));    //Novar
				if (HasConfig(uni, 16))  ListR.Add(GetSummaryRowNovar(uni, 2));    //Novar
				if (HasConfig(uni, 9))  ListR.Add(GetSummaryRowModules(uni)); //Modules
				if (HasConfig(uni, 20))  ListR.Add(GetSummaryRowNotes(uni));  //Notes
				ListR.Add(GetSummaryRowIdent(uni));  //Identification je vzdy
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
		}

		public static SummaryRow GetSummaryRowIdent(UniversalConfigs uni)
		{
			List<SummaryItem> list = new List<SummaryItem>();
			try
			{
				// Joins the string ProjectVersion and the integer SoftwareVersion, both from
				// configuration 1, with a dot; for example "1.2" and 34 give "1.2.34".
				Add("FWVersion",   list, uni.GetValue<string>(1, "ProjectVersion", "") + '.' + uni.GetValue<int>(1, "SoftwareVersion", 0), GlobalTR.FirmwareVersion);

				return new SummaryRow(GlobalTR.Identification, list, 1);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowNovar(UniversalConfigs uni, int k)
		{
			try
			{
				// k chooses the sub-row; any other value of k returns null.
				if (k == 0) return GetSummaryRowNovarBasic(uni);
				if (k == 1) return GetSummaryRowNovarOutputs(uni);
				if (k == 2) return GetSummaryRowNovarAlarm(uni);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowNovarOutputs(UniversalConfigs uni)
		{
			try
			{
				List<SummaryItem> list = new List<SummaryItem>();
				int ic = uni.GetConfIC("Device");
				// The list stays empty, so this row's cValue is "".
				return new SummaryRow("PFC Output", list, ic);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowNovarAlarm(UniversalConfigs uni)
		{
			try
			{
				List<SummaryItem> list = new List<SummaryItem>();
				int ic = uni.GetConfIC("Device");
				return new SummaryRow("PFC Alarm Setting", list, ic);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowNovarBasic(UniversalConfigs uni)
		{
			try
			{
				List<SummaryItem> list = new List<SummaryItem>();
				int ic = uni.GetConfIC("Device");
				Structures.Novar.NovPCType NovPC = new Structures.Novar.NovPCType(); //jen proto že potřebuji strukturu typu
				NovPC.UniToCon(uni);
	
				// Nothing is added to list, so this row also renders as an empty string.
				return new SummaryRow("PFC Control", list, ic);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowModules(UniversalConfigs uni)
		{
			try
			{
				List<SummaryItem> list = new List<SummaryItem>();
				int ic = uni.GetConfIC("Modules");
				// Both values are bit masks indexed by module position; only the eleven positions
				// listed below are shown.
				int state = uni.GetValue<int>(ic, "Active");
				int supp = uni.GetValue<int>(ic, "Supported");
				string GetModule(int p)
				{
					// A clear bit in Supported shows NotSupported; otherwise the same bit of
					// Active selects between Yes and No.
					if ((supp & (1 << p)) == 0) return GlobalTR.NotSupported;
					return ((state & (1 << p)) == 0) ? GlobalTR.Yes : GlobalTR.No;
				}
				Add("HDO"       , list, GetModule(0));
				Add("GO"        , list, GetModule(1));
				Add("MM"        , list, GetModule(2));
				Add("PQ"        , list, GetModule(5));
				Add("SAMP"      , list, GetModule(6));
				Add("ES"        , list, GetModule(7));
				Add("ComS"      , list, GetModule(9));
				Add("SH"        , list, GetModule(10));
				Add("IEC"       , list, GetModule(11));
				Add("PMU"       , list, GetModule(12));
				Add("MQTT"      , list, GetModule(13));
				return new SummaryRow(GlobalTR.Modules, list, ic);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowComm(UniversalConfigs uni)
		{
			try
			{
				List<SummaryItem> list = new List<SummaryItem>();
				int ic = uni.GetConfIC("Communication");
				// The bits of the communication slot value enable the sections below; e.g. Gc = 9
				// (1 + 8) shows serial port 0 and the Ethernet block only.
				int Gc = GetGcByCon(uni, 3);
				bool Ser = (Gc & 1) != 0; //GSM? "Serial";
				bool Seria2 = (Gc & 2) != 0; //Seriove modemy
				bool PLC = (Gc & 4) != 0; //PLC modemy
				bool Eth = (Gc & 8) != 0; //Ethernet
				bool MM = (Gc & 16) != 0; //Modbus Master
				bool EthSer1 = (Gc & 32) != 0; //ETH na seriovou linku 1
				bool EthSer2 = (Gc & 64) != 0; //ETH na seriovou linku 2

				// The stored byte 1 becomes true (shown as Yes); any other value becomes false.
				Add<byte>(uni, ic, "Locked", 0, list, Resources.GlobalTR.Locked, convert: x => (x == 1 ? true : false));
				Add<byte>(uni, ic, "DeviceAddr", 1, list, Resources.GlobalTR.DeviceAddress);
				List<string> mmStr = new List<string>();
				// For port index i, the display name comes from key CN(i+1) and falls back to "COM
				// n" with n = i + 1. The setting keys use i itself, so port 0 reads "CN1" but
				// "Speed_0". Unknown codes show as "E" followed by the code. The name is returned
				// so that the Modbus Master entry can refer to it.
				Func<int, string> addSerialPort = i =>
				{
					string s = (i + 1).ToString();
					string name = uni.GetValue<string>(ic, "CN" + s);
					if (string.IsNullOrEmpty(name)) name = "COM " + s;
					s = i.ToString();
					Add<uint>(uni, ic, "Speed_" + s, 0, list, Resources.GlobalTR.PortSpeed,group: name);
					Add<byte>(uni, ic, "Parity_" + s, 0, list, Resources.GlobalTR.Parity, group: name, convert: e =>
					{
						switch (e)
						{
							case 2: return Resources.GlobalTR.Odd;
							case 1: return Resources.GlobalTR.Even;
							case 0: return Resources.GlobalTR.None;
						}
						return "E" + e;
					});
					Add<uint>(uni, ic, "DataBi_" + s, 0, list, Resources.GlobalTR.DataBits + " + " + Resources.GlobalTR.Parity, group: name, convert: f =>
					{
						switch (f)
						{
							// The stored data-bit code is shown as the count including parity, 1
							// as 9 and 0 as 8; these are boxed ints, unlike the string fallback.
							case 1: return 9;
							case 0: return 8;
						}
						return "E" + f;
					});
					Add<uint>(uni, ic, "StopBi_" + s, 0, list, Resources.GlobalTR.StopBits, group: name, convert: g =>
					{
						switch (g)
						{
							case 1: return Resources.GlobalTR.Two;
							case 0: return Resources.GlobalTR.One;
						}
						return "E" + g;
					});
					return name;
				};
				// mmStr holds only the enabled ports, in this order. Its indexes therefore shift
				// with the bits: with Ser off and Seria2 and PLC on, COM_MM value 0 names the
				// Seria2 port.
				if (Ser) mmStr.Add(addSerialPort(0));
				if (Seria2) mmStr.Add(addSerialPort(1));
				if (PLC) mmStr.Add(addSerialPort(2));
				int cnt = mmStr.Count;
				// cnt is captured before the convert runs; an index outside the enabled ports
				// shows as "E" and the index.
				if (MM) Add<byte>(uni, ic, "COM_MM", 0, list, Resources.GlobalTR.ModbusMaster, convert: a => (a < cnt) ? mmStr[a] : "E" + (int)a);
				if (Eth)
				{
					//ethernet 192.168.1.240 255.255.255.0 gw 192.168.1.1 dns 0.0.0.0 dhcp 1 quadetor 1000 modbus 502 web 80
					byte e = uni.GetValue<byte>(ic, "EMAIL", 255);
					// A value of 255 (the default) means no e-mail settings. It gates both the DNS
					// entry and the whole e-mail group.
					bool hasEmail = e != 255;
					string gp = "ETH";
					// No display name is given, so the key "DHCP" is used as the label.
					Add<byte>(uni, ic, "DHCP", 0, list, group: gp, convert: a => (a == 1));
					Add<uint>(uni, ic, "IPAddress", 0, list, Resources.GlobalTR.IPAddress, gp, convert: QUADETORConvert.IPAdressToString);
					Add<uint>(uni, ic, "Netmask", 0, list, Resources.GlobalTR.NetMask, gp, convert: QUADETORConvert.IPAdressToString);
					Add<uint>(uni, ic, "Gateway", 0, list, Resources.GlobalTR.DefaultGateway, gp, convert: QUADETORConvert.IPAdressToString);
					if (hasEmail) Add<uint>(uni, ic, "DNS", 0, list, group: gp, convert: QUADETORConvert.IPAdressToString);
					Add<ushort>(uni, ic, "QUADETOR_Port", 0, list, Resources.GlobalTR.PortQUADETOR, gp);
					Add<ushort>(uni, ic, "ModBus_Port", 0, list, Resources.GlobalTR.PortModbus, gp);
					Add<ushort>(uni, ic, "Web_Port", 0, list, Resources.GlobalTR.PortWeb, gp);
					// 255 means no SNMP block. Bit 0 enables SNMP, and bits 1 and 2 enable traps 1
					// and 2.
					byte sNMP = uni.GetValue<byte>(ic, "SNMPcfg", 255);
					if (sNMP != 255)
					{
						string g = "SNMP";
						Add("SNMPcfg_1", list, (sNMP & 1) != 0, Resources.GlobalTR.Enabled, group: g);
						Add<ushort>(uni, ic, "SNMP_Port", 0, list, Resources.GlobalTR.Port, group: g);
						Add<byte[]>(uni, ic, "SNMP_Adr1", null, list, Resources.GlobalTR.SNMPHostAddressTrap + " 1", group: g, convert: QUADETORConvert.BytesToString);
						Add("SNMPcfg_2", list, (sNMP & 2) != 0, Resources.GlobalTR.SNMPtrap + " 1 " + Resources.GlobalTR.Enabled, group: g);
						Add<byte[]>(uni, ic, "SNMP_Adr2", null, list, Resources.GlobalTR.SNMPHostAddressTrap + " 2", group: g, convert: QUADETORConvert.BytesToString);
						Add("SNMPcfg_3", list, (sNMP & 4) != 0, Resources.GlobalTR.SNMPtrap + " 2 " + Resources.GlobalTR.Enabled, group: g);
					}
					// The GUID is read from configuration 1, not from ic, and shown as Base64. A
					// failed encoding is logged and gives null, which is shown empty.
					if (uni.GetValue<int>(ic, "MQTT_ver", 0) == 1)
					{
						string m = "MQTT";
						Add<byte>(uni, ic, "MQTT_cfg", 0, list, Resources.GlobalTR.Enabled, group: m, convert: a => ((a & 1) != 0));
						Add<byte[]>(uni, 1, "GUID", null, list, group: m, convert: a =>
						{
							try
							{
								return Zapamatuj.Base64Encode(a);
							}
							catch (Exception ex)
							{
								LogFnc.LogDebug(ex);
								return null;
							}
						});
					}
					if (hasEmail)
					{
						string gE = Resources.GlobalTR.Email;
						// Bit 0 of the EMAIL byte enables e-mail; bit 1, used at the end of the
						// group, turns on logging of all sent e-mails.
						Add("EMAIL_1", list, (e & 1) != 0, Resources.GlobalTR.Enabled, group: gE);
						Add<byte[]>(uni, ic, "E_SerAdr", null, list, Resources.GlobalTR.ServerAddress, group: gE, convert: QUADETORConvert.BytesToString);
						Add<int>(uni, ic, "E_SerPort", 0, list, Resources.GlobalTR.Port, group: gE);
						Add<byte[]>(uni, ic, "E_UserN", null, list, Resources.GlobalTR.UserName, group: gE, convert: QUADETORConvert.BytesToString);
						Add<byte[]>(uni, ic, "E_FromE", null, list, Resources.GlobalTR.FromEmail, group: gE, convert: QUADETORConvert.BytesToString);
						Add<byte[]>(uni, ic, "E_ToE", null, list, Resources.GlobalTR.ToEmail, group: gE, convert: QUADETORConvert.BytesToString);
						Add<byte>(uni, ic, "E_Security", 0, list, Resources.GlobalTR.Authentication, group: gE, convert: a => (a & 15) == 0 ? Resources.GlobalTR.PlainPassword : Resources.GlobalTR.None);
						Add<int>(uni, ic, "E_InMinute", 0, list, Resources.GlobalTR.In1Minute, group: gE);
						Add<byte>(uni, ic, "E_Interval", 0, list, Resources.GlobalTR.Interval, group: gE,
							convert: a => 
							{
								switch (a)
								{
									case 3: return Resources.GlobalTR.Month;
									case 2: return Resources.GlobalTR.Week;
									case 1: return Resources.GlobalTR.Day;
									case 0: return Resources.GlobalTR.Hour;
								}
								return "E" + a;
							});
						Add<int>(uni, ic, "E_InInterval", 0, list, Resources.GlobalTR.InInterval, group: gE);
						Add("EMAIL_2", list, (e & 2) != 0, Resources.GlobalTR.LogAllSentEmails, group: gE);
					}
				}
				if (EthSer1)
				{
					// Bit 0 of ES_Mode_1 enables the first Ethernet-to-serial bridge and bit 1
					// selects Modbus RTU/TCP; the group title is the resource format filled with
					// the bridge number.
					string gS = string.Format(Resources.GlobalTR.ETHToSerialCOM0, 1);
					byte e1 = uni.GetValue<byte>(ic, "ES_Mode_1", 0);
					Add("ES_Mode_1_1", list, (e1 & 1) != 0, Resources.GlobalTR.Enabled, gS);
					Add("ES_Mode_1_2", list, (e1 & 2) != 0, Resources.GlobalTR.ModbusRTUTCP, gS);
					Add<ushort>(uni, ic, "ES_Port_1", 0, list, Resources.GlobalTR.Port, gS);
				}
				if (EthSer2)
				{
					string gS = string.Format(Resources.GlobalTR.ETHToSerialCOM0, 2);
					byte e1 = uni.GetValue<byte>(ic, "ES_Mode_2", 0);
					Add("ES_Mode_2_1", list, (e1 & 1) != 0, Resources.GlobalTR.Enabled, gS);
					Add("ES_Mode_2_2", list, (e1 & 2) != 0, Resources.GlobalTR.ModbusRTUTCP, gS);
					Add<ushort>(uni, ic, "ES_Port_2", 0, list, Resources.GlobalTR.Port, gS);
				}
				// All bits set (the default) means the key is absent. Otherwise bits 0 to 3 show
				// as ETH, USB, COM1 and COM2.
				uint c = uni.GetValue<uint>(ic, "Control", 0xffffffff); //Enabled
				if (c != 0xffffffff)
				{
					string g = Resources.GlobalTR.Enabled;
					Add("Control_1", list, (c & 1) != 0, "ETH", g);
					Add("Control_2", list, (c & 2) != 0, "USB", g);
					Add("Control_3", list, (c & 4) != 0, "COM1", g);
					Add("Control_4", list, (c & 8) != 0, "COM2", g);
				}
				uint enc = uni.GetValue<uint>(ic, "ENC_cfg", 0xffffffff); //Encryption
				// Shown only when Ethernet is enabled and the key exists. Each key suffix is the
				// bit number plus one; e.g. mask 0x100 is bit 8, so its key is ENC_cfg_9. Bits 8
				// to 11 are QUADETOR, 12 to 15 Modbus, 16 MQTT and 20 to 23 bootloader.
				if (Eth && enc != 0xffffffff)
				{
					string gP = Resources.GlobalTR.Encryption;
					string protocol = "QUADETOR.";
					Add("ENC_cfg_9", list, (enc & 0x00000100) != 0, protocol + "ETH", gP);
					Add("ENC_cfg_10", list, (enc & 0x00000200) != 0, protocol + "USB", gP);
					Add("ENC_cfg_11", list, (enc & 0x00000400) != 0, protocol + "COM1", gP);
					Add("ENC_cfg_12", list, (enc & 0x00000800) != 0, protocol + "COM2", gP);
					protocol = Resources.GlobalTR.Modbus + ".";
					Add("ENC_cfg_13", list, (enc & 0x00001000) != 0, protocol + "ETH", gP);
					Add("ENC_cfg_14", list, (enc & 0x00002000) != 0, protocol + "USB", gP);
					Add("ENC_cfg_15", list, (enc & 0x00004000) != 0, protocol + "COM1", gP);
					Add("ENC_cfg_16", list, (enc & 0x00008000) != 0, protocol + "COM2", gP);
					protocol = "MQTT.";
					Add("ENC_cfg_17", list, (enc & 0x00010000) != 0, protocol + "ETH", gP);
					protocol = Resources.GlobalTR.Bootloader + ".";
					Add("ENC_cfg_21", list, (enc & 0x00100000) != 0, protocol + "ETH", gP);
					Add("ENC_cfg_22", list, (enc & 0x00200000) != 0, protocol + "USB", gP);
					Add("ENC_cfg_23", list, (enc & 0x00400000) != 0, protocol + "COM1", gP);
					Add("ENC_cfg_24", list, (enc & 0x00800000) != 0, protocol + "COM2", gP);
				}
				return new SummaryRow(GlobalTR.Communication, list, ic);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowJaltaro(UniversalConfigs uni)
		{
			try
			{
				List<SummaryItem> list = new List<SummaryItem>();
				int ic = uni.GetConfIC("Elmeter");
				// The interval is stored in seconds and shown in whole minutes by integer
				// division: 900 gives 15, and 90 gives 1.
				Add("intervalEL", list, uni.GetValue<uint>(ic, "interval", 60) / 60, Resources.GlobalTR.Interval, unit: "min");
				// Any non-zero TarifCnt means tariffs follow a digital input; zero means the
				// time-of-use table.
				Add("TarifCnt", list, uni.GetValue<ushort>(ic, "TarifCnt", 0) != 0 ? Resources.GlobalTR.DigitalInput : Resources.GlobalTR.TimeOfUseScheduleTable, Resources.GlobalTR.TariffControl);

				return new SummaryRow(GlobalTR.ElectricityMeter, list, ic);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowGeneral(UniversalConfigs uni)
		{
			List<SummaryItem> list = new List<SummaryItem>();
			try
			{
				int ic = uni.GetConfIC("General");
					// AVGi selects which element of the averaging arrays is shown, and it defaults
					// to 1. The arrays are read without defaults, so a missing or too short array
					// throws, and the exception is logged and the row becomes null.
					int indA = uni.GetValue<byte>(ic, "AVGi", 1);
					byte[] avM = uni.GetValue<byte[]>(ic, "AV_type");
					byte[] avM2 = uni.GetValue<byte[]>(ic, "AV_type2");
					byte avM3 = uni.GetValue<byte>(ic, "AV_typeP");
					int[] avI = uni.GetValue<int[]>(ic, "AV_Interval");
					int[] avI2 = uni.GetValue<int[]>(ic, "AV_Interval2");
					int avI3 = uni.GetValue<int>(ic, "AV_IntervalP");
					int ici = uni.GetConfIC("Install");
					// Period comes from Install, default 10. HW_1s = 50 / Period and HW_200ms = 20
					// * Period, so 10 gives 5 and 200. A Period of 0 throws a decimal division by
					// zero, which the catch logs.
					decimal i = (decimal)uni.GetValue<float>(ici, "Period", 10);
					float HW_1s = (float)(50 / i);		//jeden interval
					float HW_200ms = (float)(20 * i);		//dvacetina intervalu

					Add("AV_type"     , list, AvgMetodToString(avM[indA]), Resources.GlobalTR.AveragingMethodOfUIF);
					Add("AV_Interval" , list, WindowLengthToString(avI[indA], HW_1s, HW_200ms), Resources.GlobalTR.Period);
					Add("AV_type2"    , list, AvgMetodToString(avM2[indA]), Resources.GlobalTR.AveragingMethodOfPQS);
					Add("AV_Interval2", list, WindowLengthToString(avI2[indA], HW_1s, HW_200ms), Resources.GlobalTR.Period);
					Add("AV_typeP"    , list, AvgMetodToString(avM3), Resources.GlobalTR.MethodOfMaximumDemand);
					Add("AV_IntervalP", list, WindowLengthPToString(avI3), Resources.GlobalTR.Period);

				return new SummaryRow(GlobalTR.Aggregation, list, ic);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowHDO(UniversalConfigs uni)
		{
			try
			{
				List<SummaryItem> list = new List<SummaryItem>();
				int ic = uni.GetConfIC("HDO");
				Add("HDO_f", list, uni.GetValue<float>(ic, "f", 0), Resources.GlobalTR.Frequency, unit: "Hz");
				Add("HDO_tr", list, uni.GetValue<float>(ic, "tr", 0), Resources.GlobalTR.UrcTrigger, unit: "V");
				int SPH = uni.GetValue<ushort>(ic, "SPH", 0);
				int SPL = uni.GetValue<ushort>(ic, "SPL", 0);
				int SPH2 = uni.GetValue<ushort>(ic, "SPH2", 0);
				int PH = uni.GetValue<ushort>(ic, "PH", 0);
				int PL = uni.GetValue<ushort>(ic, "PL", 0);
				int MD = uni.GetValue<int>(ic, "MD", 0);
				// GetHDOTypeByValues names a known pulse code only for exact value combinations
				// and returns "Custom" otherwise.
				Add("HDO_PulseCode", list, GetHDOTypeByValues(SPH, SPL, SPH2, PH, PL, MD), Resources.GlobalTR.PulseCode);

				return new SummaryRow(GlobalTR.RCS, list, ic);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowInstall(UniversalConfigs uni)
		{
			try
			{
				List<SummaryItem> list = new List<SummaryItem>();
				int ic = uni.GetConfIC("Install");
				// Pnom is read as a float, so SummaryItem.ToString turns it into kVA.
				Add<float>(uni, ic, "Fnom", 0, list, unit: "Hz");
				Add<float>(uni, ic, "Unom", 0, list, unit: "V");
				Add<float>(uni, ic, "Pnom", 0, list, unit: "VA");
				Add<int>(uni, ic, "cMode", 0, list, convert: a => ((a & 1) == 1 ? Resources.GlobalTR.Direct : Resources.GlobalTR.VTRatio));
				// Codes 0 to 7 map to the connection names; any other code, like the default 5,
				// shows as "4Y".
				Add<byte>(uni, ic, "cType", 5, list, Resources.GlobalTR.Type, convert: a =>
				{
					switch (a)
					{
						case 0: return "1Y";
						case 1: return "2Y";
						case 2: return "3Y";
						case 3: return "3D";
						case 4: return "3A";
						case 5: return "4Y";
						case 6: return "Y3-LN";
						case 7: return "Y3-LL";
					}
					return "4Y";
				});
				// The stored type of MTN chooses the read width. When it is 32-bit, all
				// transformer ratios are read as uint; otherwise they are read as ushort. The
				// multipliers are floats in both cases.
				if (uni.GetType(ic, "MTN") == UniversalConfigs.Etyp.ET_u32)
				{
					Add<uint>(uni, ic, "MTN", 1, list, Resources.GlobalTR.PrimaryVT);
					Add<uint>(uni, ic, "MTNs", 1, list, Resources.GlobalTR.SecondaryVT);
					Add<float>(uni, ic, "MultU", 1, list, Resources.GlobalTR.MultiplierVT);
					Add<uint>(uni, ic, "MTP", 1, list, Resources.GlobalTR.PrimaryCT);
					Add<uint>(uni, ic, "MTPs", 1, list, Resources.GlobalTR.SecondaryCT);
					Add<float>(uni, ic, "MultI", 1, list, Resources.GlobalTR.MultiplierCT);

					Add<uint>(uni, ic, "MTN_N", 1, list, Resources.GlobalTR.PrimaryVTN);
					Add<uint>(uni, ic, "MTNs_N", 1, list, Resources.GlobalTR.SecondaryVTN);
					Add<float>(uni, ic, "MultU_N", 1, list, Resources.GlobalTR.MultiplierVTN);
					Add<uint>(uni, ic, "MTP_N", 1, list, Resources.GlobalTR.PrimaryCTN);
					Add<uint>(uni, ic, "MTPs_N", 1, list, Resources.GlobalTR.SecondaryCTN);
					Add<float>(uni, ic, "MultI_N", 1, list, Resources.GlobalTR.MultiplierCTN);
				}
				else
				{
					Add<ushort>(uni, ic, "MTN", 1, list, Resources.GlobalTR.PrimaryVT);
					Add<ushort>(uni, ic, "MTNs", 1, list, Resources.GlobalTR.SecondaryVT);
					Add<float>(uni, ic, "MultU", 1, list, Resources.GlobalTR.MultiplierVT);
					Add<ushort>(uni, ic, "MTP", 1, list, Resources.GlobalTR.PrimaryCT);
					Add<ushort>(uni, ic, "MTPs", 1, list, Resources.GlobalTR.SecondaryCT);
					Add<float>(uni, ic, "MultI", 1, list, Resources.GlobalTR.MultiplierCT);

					Add<ushort>(uni, ic, "MTN_N", 1, list, Resources.GlobalTR.PrimaryVTN);
					Add<ushort>(uni, ic, "MTNs_N", 1, list, Resources.GlobalTR.SecondaryVTN);
					Add<float>(uni, ic, "MultU_N", 1, list, Resources.GlobalTR.MultiplierVTN);
					Add<ushort>(uni, ic, "MTP_N", 1, list, Resources.GlobalTR.PrimaryCTN);
					Add<ushort>(uni, ic, "MTPs_N", 1, list, Resources.GlobalTR.SecondaryCTN);
					Add<float>(uni, ic, "MultI_N", 1, list, Resources.GlobalTR.MultiplierCTN);
				}
				uint mt5 = uni.GetValue<uint>(ic, "MT5_N", 0xffffffff);
				// All bits set marks an absent key. When the key is present, its uint value is
				// added directly, followed by its secondary and multiplier.
				if (mt5 != 0xffffffff)
				{
					Add("MT5_N", list, mt5, Resources.GlobalTR.PrimaryRCT);
					Add<uint>(uni, ic, "MT5s_N", 1, list, Resources.GlobalTR.SecondaryRCT);
					Add<float>(uni, ic, "Mult5_N", 1, list, Resources.GlobalTR.MultiplierRCT);
				}
				Add<byte>(uni, ic, "CrossM", 1, list, Resources.GlobalTR.Advanced, convert: a => (a == 1));

				return new SummaryRow(GlobalTR.DeviceInstallation, list, ic);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowArchive(UniversalConfigs uni, int k)
		{
			try
			{
				List<SummaryItem> list = new List<SummaryItem>();
				int ic = uni.GetConfIC("Archive");

				int ici = uni.GetConfIC("Install");
				decimal i = (decimal)uni.GetValue<float>(ici, "Period", 10);
				// Equals 50 / Period; with the default Period 10, HW_Per is 5. As in the general
				// row, a Period of 0 throws into the catch.
				float HW_Per = (float)(1 / i / 0.02m);		//mereni na konci periodu

				byte[] noteb = uni.GetValue<byte[]>(ic, "Notebook");
				// Without notebook bytes, a default SmpNotebook is used, so the Record text still
				// has the "objekt/measName" shape.
				SmpNotebook notebook = noteb == null ? new SmpNotebook() : new SmpNotebook(new ByteArray(noteb));
				byte m_SMP_Mode = uni.GetValue<byte>(ic, "Mode_0");		//0x00, 0x02, 0x04, 0x08, rozšířeno 0x10=bit4 0x001C00
				int rIn = uni.GetValue<int>(ic, "Interval_0");
				if (rIn == 0) rIn = 1; //stejne jako firmware
				if (rIn < 0 || rIn > 432000) rIn = 3000; //nesmysly filtruju, pokud bude 0 firmware to nastaví na 1s
				Period m_SMP_Interval = new Period(rIn, HW_Per);		//"Interval nahravani (HwTick2=(HwTick1/2)). (100=0.1s; 63999 = 0h:3m:19s:99x10ms; 319999 = 0h:17m:39s:99x10ms)):
				// The size is converted to float. The division by 1024 * 1024 in the next call is
				// undone by the multiplication inside SetEstimatedTime2, so the estimate uses this
				// value directly.
				float FlashSpace = uni.GetValue<uint>(ic, "FlashSpace_0");  //"Velikost pro zaznam v MB";
				float recLen = uni.GetValue<uint>(ic, "RecordLen_0");	//"Delka zaznamu 0 = neomezeno";
				string strEstimated2 = SetEstimatedTime2("_0", rIn, FlashSpace / 1024f / 1024f, recLen, HW_Per);

				if (k == 0)
				{
					Add("Record", list, notebook.objekt + "/" + notebook.measName, Resources.GlobalTR.Record);
					string strHod = "";
					// Bit 0x02 takes precedence and shows Immediately. Without 0x04 and 0x10 the
					// start is "Never"; with only 0x10 it is "StartTime". Otherwise "Di" and
					// "Time" are joined, so mode 0x14 gives "DiTime", while 0x06 gives
					// Immediately.
					if ((m_SMP_Mode & 0x0002) == 0x0002) strHod = GlobalTR.Immediately;
					else if (((m_SMP_Mode & 0x0004) != 0x0004) && ((m_SMP_Mode & 0x0010) != 0x0010)) strHod = "Never"; //Pokud není pevná perioda (0x00000002), nebo načasované nahrání (0x00000004), po nebo čas (0x00000010) do prázdného stringu.;
					else if (((m_SMP_Mode & 0x0004) != 0x0004) && ((m_SMP_Mode & 0x0010) == 0x0010)) strHod = "StartTime"; //y Pokud jsou pouze pevná perioda a čas (  0x00000010) dej do stringu "Start Time".
					else //jinak dej
					{
						strHod = "";
						if ((m_SMP_Mode & 0x0004) == 0x0004)
							strHod = strHod + "Di";
						if ((m_SMP_Mode & 0x0010) == 0x0010)
							strHod = strHod + "Time";
					}
					Add("Arch_Start", list, strHod, Resources.GlobalTR.Start);
					// Added as the int 0 or 1, not as a bool, so it shows as a number rather than
					// Yes or No.
					Add("Arch_Cyclic", list, m_SMP_Mode & 1, Resources.GlobalTR.CycleRecording); //0x0001
					Add("Arch_Interval", list, m_SMP_Interval.ToString(), Resources.GlobalTR.Interval); //PRM_RECORDER_INTERVAL0
					// Added as a float with unit "B", so SummaryItem.ToString scales it to a
					// prefixed unit.
					Add("Arch_FlashSpace", list, FlashSpace, Resources.GlobalTR.Size, unit: "B"); //PRM_RECORDER_FLASH_SIZE0
					Add("Arch_RecordTime", list, strEstimated2, Resources.GlobalTR.RecordTime);// PRM_RECORDER_RECORD_LEN = RecordSize
					return new SummaryRow(GlobalTR.ArchiveProperty, list, ic);
				}
				else
				{
					byte aULL = uni.GetValue<byte>(ic, "ULL_0");
					byte aU = uni.GetValue<byte>(ic, "U_0");
					byte aI = uni.GetValue<byte>(ic, "I_0");
					byte aPQ = uni.GetValue<byte>(ic, "PQSD_0");
					byte aF = uni.GetValue<byte>(ic, "F_0");
					byte aIO = uni.GetValue<byte>(ic, "IO_0");
					byte afL = uni.GetValue<byte>(ic, "flic_0");
					byte afn1 = uni.GetValue<byte>(ic, "Fnc1_0");
					byte afn2 = uni.GetValue<byte>(ic, "Fnc2_0");
					byte aAdv = uni.GetValue<byte>(ic, "Adv_0");
					byte[] aHarU = uni.GetValue<byte[]>(ic, "HarU_0");
					ushort ahU = uni.GetValue<ushort>(ic, "HarUc_0");
					ushort ahI = uni.GetValue<ushort>(ic, "HarIc_0");
					Add("Arch_uLL", list, aULL != 0, "uLL"); //0x0001
					Add("Arch_uLN", list, aU != 0, "uLN");
					Add("Arch_iL", list, aI != 0, "iL");
					Add("Arch_pwr", list, aPQ != 0, "pwr");
					Add("Arch_F", list, aF != 0, "F");
					Add("Arch_IO", list, aIO != 0, "IO");
					Add("Arch_Flicker", list, afL != 0, "Flicker");
					// Adv is true if any of the two function bytes or the advanced byte is
					// non-zero.
					Add("Arch_Adv", list, (afn1 != 0 || afn2 != 0 || aAdv != 0), "Adv");
					// Only the low four bits of the harmonic counts decide whether harmonics are
					// recorded.
					Add("Arch_HarU", list, (ahU & 0xf) != 0, "HarU");
					Add("Arch_HarI", list, (ahI & 0xf) != 0, "HarI");
					return new SummaryRow(GlobalTR.ArchiveQuantity, list, ic);
				}
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowPQMain(UniversalConfigs uni)
		{
			try
			{
				List<SummaryItem> list = new List<SummaryItem>();
				int ic = uni.GetConfIC("PowerQuality");

				// RecInt is in seconds. Listed values get fixed labels, 3 becomes "150 T", and any
				// other value shows as "<n> s", e.g. 20 gives "20 s".
				int interval = uni.GetValue<int>(ic, "RecInt");
				string recInt = interval + " s";
				if (interval == 3) recInt = "150 T";
				if (interval == 10) recInt = "10 s";
				if (interval == 60) recInt = "1 min";
				if (interval == 300) recInt = "5 min";
				if (interval == 600) recInt = "10 min";
				if (interval == 900) recInt = "15 min";
				Add("PQ_Interval", list, recInt, Resources.GlobalTR.RecordInterval);

				Add("PQ_F100L", list, uni.GetValue<float>(ic, "F100L"), Resources.GlobalTR.Frequency + " 100L", "%"); 
				Add("PQ_F100H", list, uni.GetValue<float>(ic, "F100H"), Resources.GlobalTR.Frequency + " 100H", "%"); 
				Add("PQ_F95L", list, uni.GetValue<float>(ic, "F95L"), Resources.GlobalTR.Frequency + " 95L", "%"); 
				Add("PQ_F95H", list, uni.GetValue<float>(ic, "F95H"), Resources.GlobalTR.Frequency + " 95H", "%"); 

				Add("PQ_U100L", list, uni.GetValue<float>(ic, "U100L"), Resources.GlobalTR.Voltage + " 100L", "%"); 
				Add("PQ_U100H", list, uni.GetValue<float>(ic, "U100H"), Resources.GlobalTR.Voltage + " 100H", "%"); 
				Add("PQ_U95L", list, uni.GetValue<float>(ic, "U95L"), Resources.GlobalTR.Voltage + " 95L", "%"); 
				Add("PQ_U95H", list, uni.GetValue<float>(ic, "U95H"), Resources.GlobalTR.Voltage + " 95H", "%");

				Add("PQ_Unb100", list, uni.GetValue<float>(ic, "Unb100"), Resources.GlobalTR.Unbalance + " 100", unit: "%");
				Add("PQ_Unb95", list, uni.GetValue<float>(ic, "Unb95"), Resources.GlobalTR.Unbalance + " 95", unit: "%");

				Add("PQ_PST", list, uni.GetValue<float>(ic, "PST"), "PST"); 

				Add("PQ_PLT", list, uni.GetValue<float>(ic, "PLT"), "PLT");

				Add("PQ_HDO", list, uni.GetValue<float>(ic, "HDO"), "HDO", unit: "%");

				Add("PQ_THDu", list, uni.GetValue<float>(ic, "THDu"), "THDu", unit: "%");
				
				//Hodnoty pro detekci událostí
				Add("PQ_VEpre", list, uni.GetValue<float>(ic, "VEpre"), Resources.GlobalTR.Overvoltage, unit: "%");
				Add("PQ_VEpod", list, uni.GetValue<float>(ic, "VEpod"), Resources.GlobalTR.Undervoltage, unit: "%");
				Add("PQ_VEv", list, uni.GetValue<float>(ic, "VEv"), Resources.GlobalTR.PowerFailure, unit: "%");
				Add("PQ_VEh", list, uni.GetValue<float>(ic, "VEh"), Resources.GlobalTR.Hysteresis, unit: "%");
				return new SummaryRow(GlobalTR.PowerQuality, list, ic);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowNotes(UniversalConfigs uni)
		{
			List<SummaryItem> list = new List<SummaryItem>();
			try
			{
				int ic = uni.GetConfIC("General");
				byte[] bs = uni.GetValueArray<byte[]>(ic, "Notebook2");
				// Without the Notebook2 bytes there is no notes row, so CreateList adds null.
				if (bs == null) return null;
				string str = QUADETORConvert.BytesToString(bs);
				// The text is split into alternating key and value parts: "a|1|b|2" becomes "a =
				// 1; b = 2; ". An odd trailing part has no value and is dropped.
				string[] ss = str.Split('|');
				str = "";
				for(int i = 0; i < ss.Length / 2; i++)
				{
					str += ss[i*2] + " = " + ss[i*2+1] + "; ";
				}
				Add("Notes", list, str, Resources.GlobalTR.Notes);
				return new SummaryRow(GlobalTR.Notes, list, -1);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowTime(UniversalConfigs uni)
		{
			try
			{
				List<SummaryItem> list = new List<SummaryItem>();
				int ic = uni.GetConfIC("General");
				Add<byte>(uni, ic, "TimeZone", 0, list, Resources.GlobalTR.TimeZone, convert: a => {
					if (a < 12) return "GMT" + (a & 0x33);
					return "GMT+" + (a & 0x33);
				});
				Add<byte>(uni, ic, "SummerTime", 0, list, Resources.GlobalTR.DaylightSaving, convert: a => (a != 0));
				// Codes 0 to 5 map to synchronization sources; any other code shows as None.
				Add<byte>(uni, ic, "TimeSync", 0, list, Resources.GlobalTR.Synchronization, convert: a =>
				{
					switch (a)
					{
						case 0: return GlobalTR.None;
						case 1: return GlobalTR.PPSOnDI;
						case 2: return GlobalTR.PPMOnDI;
						case 3: return GlobalTR.NMEAGPSOnCOM;
						case 4: return GlobalTR.NTPOnETH;
						case 5: return GlobalTR.SystemFrequency;
					}
					return GlobalTR.None;
				});
				return new SummaryRow(GlobalTR.TimeAndDate, list, -3);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowDisplay(UniversalConfigs uni)
		{
			try
			{
				List<SummaryItem> list = new List<SummaryItem>();
				int ic = uni.GetConfIC("Display");
				// The fraction is turned into a percent rounded half up: 0.456 gives 45.6 + 0.5 =
				// 46.1, so 46.
				Add<float>(uni, ic, "Brightness", 0.5f, list, Resources.GlobalTR.Brightness, unit: "%", convert: a => (float)(int)(a * 100 + 0.5f));
				Add<float>(uni, ic, "Contrast", 0.5f, list, Resources.GlobalTR.Contrast, unit: "%", convert: a => (float)(int)(a * 100 + 0.5f));
				// The stored count is in units of 0.2 s, so 5 shows as 1 s; the result is a float.
				Add<uint>(uni, ic, "Refresh", 1, list, Resources.GlobalTR.Refresh, unit: "s", convert: a => (a * 0.2f));
				Add<uint>(uni, ic, "Language", 1, list, Resources.GlobalTR.Language, convert: a => {
					var ss = new string[] {"EN", "CZ", "HR", "RU", "DE", "PL" };
					// An index beyond the six codes returns null, which is shown as an empty
					// value.
					if (a >= ss.Length) return null;
					return ss[a];
				});
				return new SummaryRow(GlobalTR.Display, list, ic);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowFlash(UniversalConfigs uni)
		{
			try
			{
				List<SummaryItem> list = new List<SummaryItem>();
				int ic = uni.GetConfIC("Modules");
				void AddArchiveSize(string name, EArchiveType arch)
				{
					// Each size is stored as a count of 2048-byte units, default 1, and shown in
					// bytes with a prefix; e.g. 512 gives 1048576 B before scaling.
					int c = uni.GetValue<int>(ic, name, 1);
					Add(name, list, c * 2048f, ArchiveDescription.GetArchiveName(arch), unit: "B");
				}
				AddArchiveSize("F_MAIN", EArchiveType.MainArchive);
				AddArchiveSize("F_EL", EArchiveType.JaltaroArchive);
				AddArchiveSize("F_LOG", EArchiveType.LOG);
				AddArchiveSize("F_PQEVENTS", EArchiveType.PQEvents);
				AddArchiveSize("F_GO", EArchiveType.VLNYArchive);
				AddArchiveSize("F_PQ", EArchiveType.PQMainArchive);
				AddArchiveSize("F_MM", EArchiveType.MMArchive);
				AddArchiveSize("F_HIST", EArchiveType.HistArchive);
				AddArchiveSize("F_UNB", EArchiveType.UNBArchive);
				AddArchiveSize("F_ELOG", EArchiveType.ELOGArchive);
				AddArchiveSize("F_TREND", EArchiveType.TrendArchive);
				return new SummaryRow(GlobalTR.Memory, list, -4);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowMM(UniversalConfigs uni)
		{
			try
			{
				List<SummaryItem> list = new List<SummaryItem>();
				int ic = uni.GetConfIC("ModbusMaster");
				//blokovy zapis, a i jednotlive adresy zrovna nepotrebuji
				return new SummaryRow(GlobalTR.ModbusMaster, list, ic);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		public static SummaryRow GetSummaryRowSampler(UniversalConfigs uni)
		{
			try
			{
				return null;
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return null;
		}

		/// <summary>
		/// val is in hardware units. A value of at least 60 * HW_1s shows as minutes, which can be
		/// fractional; at least HW_1s shows as seconds; smaller values show tenths. With HW_1s 5
		/// and HW_200ms 200: 300 gives "1m", 10 gives "2s", and 1 gives (1 * 200 / 100 + 0.5)
		/// truncated to 2, shown as "0.2s".
		/// </summary>
		public static string WindowLengthToString(int val, float HW_1s, float HW_200ms)
		{
			if (val >= 60 * HW_1s) return String.Format("{0}m", val / (60 * HW_1s));
			if (val >= HW_1s) return String.Format("{0}s", val / HW_1s);
			return String.Format("0.{0}s", (int)(val * HW_200ms / 100 + 0.5f));
		}
		public static string WindowLengthPToString(int val)
		{
			// The value is in seconds. Minutes use integer division, so 90 gives "1m"; values
			// below 1 are printed as they are.
			if (val >= 60) return String.Format("{0}m", val / 60);
			if (val >= 1) return String.Format("{0}s", val / 1);
			return String.Format("{0}s", val);
		}

		public static int StrToWindowLength(string str, float HW_1s)
		{
			try
			{
				// Strips the final unit letter, multiplies by 60 for 'm', scales by HW_1s and
				// rounds, reversing WindowLengthToString: "1m" with HW_1s 5 gives 300. An empty
				// string throws, is logged, and gives 0.
				float fVal = (Zapamatuj.ToFloat(str.Substring(0, str.Length - 1)));
				if (str[str.Length - 1] == 'm') fVal *= 60;
				return (int)(fVal * HW_1s + 0.5f);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return 0;
		}
		public static int StrToWindowPLength(string str)
		{
			try
			{
				// Same parsing without hardware scaling: "2m" gives 120 and "30s" gives 30.
				float fVal = (Zapamatuj.ToFloat(str.Substring(0, str.Length - 1)));
				if (str[str.Length - 1] == 'm') fVal *= 60;
				return (int)(fVal * 1 + 0.5f);
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
			return 0;
		}

		public static string AvgMetodToString(int val)
		{
			switch(val) 
			{
				case 0: return "Fixed"; 
				case 1: return "Floating"; 
				case 2: return "Thermal";
			}
			// Codes outside 0 to 2 are shown as Fixed.
			return "Fixed";
		}

		public static string GetHDOTypeByValues(int SPH, int SPL, int SPH2, int PH, int PL, int MD)
		{
			// MD picks the candidate profiles, and only the exact SPH and SPL pairs below are
			// named; any other combination gives "Custom".
			if (MD == 31680)
			{
				if (SPH == 1650 && SPL == 990) return "I-I (32s)";
			}
			else if (MD == 33120)
			{
				if (SPH == 880 && SPL == 560) return "Ricontic b (33s)";
			}
			else if (MD == 64000)
			{
				if (SPH == 2330 && SPL == 2330) return "I-I (64s)";
				if (SPH == 1000 && SPL == 1600) return "I-M (64s)";
			}
			else if (MD == 101600)
			{
				if (SPH == 1600 && SPL == 1360) return "Ricontic s (102s)";
			}
			return "Custom";
		}

		public static string SetEstimatedTime2(string ids, int ri, float FlashSpace, float recLen, float HW_Per)
		{
			// Seconds of recording = size * 1024 * 1024 / recLen * ri / HW_Per, truncated and
			// clamped at 0. For example, size 1, recLen 100, ri 5 and HW_Per 5 give 10485 s.
			long sec = (long)(FlashSpace * 1024 * 1024 / recLen * ri / HW_Per);
			if (sec < 0) sec = 0;
			DateTime dt;
			string ss1;
			// The check keeps AddSeconds within the DateTime range. Beyond it, only whole years of
			// 365.25 days are shown.
			if ((sec <= DateTime.MaxValue.Ticks / 10000000))
			{
				// Adding the seconds to DateTime zero (1 January of year 1) makes elapsed days and
				// months readable as Day - 1 and Month - 1. 10485 s gives 02:54 on day 1, so the
				// text shows 0 days and 2 hours.
				dt = new DateTime(0);
				dt = dt.AddSeconds(sec);
				if ((dt.Year <= 1))
				{
					if ((dt.Month <= 1))
					{
						ss1 = ReportInterval.GetPadString("Day", dt.Day - 1) + " " + ReportInterval.GetPadString("Hour", dt.Hour);
					}
					else
					{
						ss1 = ReportInterval.GetPadString("Month", dt.Month - 1) + " " + ReportInterval.GetPadString("Day", dt.Day - 1);
					}
				}
				else
				{
					ss1 = ReportInterval.GetPadString("Year", dt.Year - 1) + " " + ReportInterval.GetPadString("Month", dt.Month - 1) + " " + ReportInterval.GetPadString("Day", dt.Day - 1);
				}
			}
			else
			{
				ss1 = ReportInterval.GetPadString("Year", (int)(sec / 365.25 / 3600 / 24));
			}
			string ss2 = "";
			string s1 = ss1 + ss2;
			// The record length in bytes is appended in parentheses after the duration text.
			string s2 = recLen.ToString() + " bytes" + ss2;
			return s1 + " (" + s2 + ")";
		}

		public static void CreateListStatus(List<SummaryRow> ListR, UniversalConfigs uni, bool isSMP133)
		{
			try
			{
				// Replaces the list contents with four status rows in fixed order; isSMP133 is
				// passed only to DevV. An exception is logged and leaves the rows added so far.
				ListR.Clear(); //vyprázdnění seznamu
				ListR.Add(Status.GetSummary(uni));
				ListR.Add(DevV.GetSummary(uni, isSMP133));
				ListR.Add(NAND.GetSummary(uni));
				ListR.Add(CommInfo.GetSummary(uni));
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}
		}
	}
}
