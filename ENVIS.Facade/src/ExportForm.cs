/*
 * Edits one export configuration in a dialog. The type combo lists three built-in entries (CEA,
 * XLS and CSV at indices 0 to 2), followed by entries taken from plugin filters. Changing the type
 * shows the matching settings group or hosts the plugin's own panel. SetConfig loads an
 * ExportConfig into the controls, and GetConfig rebuilds Config from them. Every editor is wired
 * to Any_EditValueChanged, which compares the current values with the loaded baseline to enable
 * Save. Saving goes through one of three routes: the SaveChanges delegate from SetSaveChanges, the
 * SaveChangesN callback from SetGDesign, or the plugin setting's registry save. While the form is
 * shown, timer1 refreshes the live previews of the time and file name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ENVIS.Model;
using QUADETOR.GUILib;
using QUADETOR.Types;
using log4net;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace ENVIS.Facade
{
	public partial class ExportForm : DevExpress.XtraEditors.XtraForm
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ExportForm));

		/// <summary>
		/// saveTo is true only when the sender was btnSaveAs; a plain Save passes false, and so
		/// does the Yes answer in SaveChangesMSG.
		/// </summary>
		public delegate void SaveChanges(Form parentForm, ExportConfig report, bool saveTo);

		/// <summary>
		/// Created by GetConfig on first use and then refilled in place on every call, including
		/// each change-tracking check, so it always mirrors the controls as last read.
		/// </summary>
		public ExportConfig Config;
		/// <summary>
		/// Baseline for change detection. It is null when SetConfig was called with isNew, and in
		/// that case Any_EditValueChanged never touches the Save button.
		/// </summary>
		private ExportConfig SavedConfig;
		/// <summary>
		/// Either the panel of the selected plugin type, created anew on each type change and
		/// disposed on the next one, or the fixed panel given to the registry constructor.
		/// </summary>
		private SettingPanel currentPanel = null;
		/// <summary>
		/// Layout item that hosts the plugin UI inside layoutControl2; it is removed before another
		/// type is shown.
		/// </summary>
		private BaseLayoutItem currentLCPlugin = null;
		private bool toRegistry;
		private List<IExportPlugin> plugins;
		/// <summary>
		/// Zones used only for the preview labels in timer1_Tick; the time-zone handlers replace
		/// them.
		/// </summary>
		private TimeZoneInfo tziCsv = TimeZoneInfo.Local;
		private TimeZoneInfo tziXls = TimeZoneInfo.Local;
		/// <summary>
		/// Shown in quotes in the unsaved-changes prompt.
		/// </summary>
		private string cfgName;

		/// <summary>
		/// Set by SetSaveChanges and SetGDesign respectively. When saveChangesN is set, it takes
		/// over the Save buttons and closing, and the OK and Cancel prompts are skipped.
		/// </summary>
		private SaveChanges saveChanges = null;
		private SaveChangesN saveChangesN = null;

		/// <summary>
		/// Must run after InitializeComponent because it fills lists on the designer's controls.
		/// Several lists are index-coded, so reordering their items changes how saved configs are
		/// read.
		/// </summary>
		private void Translate()
		{
			this.Text = global::Resources.GlobalTR.ExportSetting;
			gcType.Text = global::Resources.GlobalTR.Type;
			gcSetting.Text = global::Resources.GlobalTR.Setting;

			// Order matters: GetConfig stores SelectedIndex as decimalInd, and NumberFormatChange
			// picks its culture by this index (0 for ",", 1 for ".").
			eCsvDecSeparator.Properties.Items.AddRange(new object[] { ",", "." });
			eCsvDecSeparator.SelectedIndex = 0;
			eCsvDecSeparator.ToolTip = global::Resources.GlobalTR.SetDecimalSeparatorInExportedFilexlscsv;
			// The empty first entry means no number format; GetConfig turns "" into null.
			eCsvNumber.Properties.Items.AddRange(new object[] { "", "#.000", "#.00", "#.0", "#", "#.###", "#.##", "#.#", "#,#.#" });
			eCsvNumber.ToolTip = global::Resources.GlobalTR.SetNumberFormatInExportedFilexlscsv;
			eXlsNumber.Properties.Items.AddRange(new object[] { "", "#.000", "#.00", "#.0", "#", "#.###", "#.##", "#.#", "#,#.#" });
			eXlsNumber.ToolTip = global::Resources.GlobalTR.SetNumberFormatInExportedFilexlscsv;
			// GetConfig stores this index as separatorInd and SetConfig restores it by index, so
			// positions 0 to 2 are part of the saved data.
			eCsvSeparator.Properties.Items.AddRange(new object[] { ";", ",", global::Resources.GlobalTR.Tabulator });
			eCsvSeparator.SelectedIndex = 0;
			eCsvSeparator.ToolTip = global::Resources.GlobalTR.ThisCharIsUsedToSeparateTwoColumnsInCsvOrTextFile;

			eXlsTime.ToolTip = global::Resources.GlobalTR.SetTimeFormatInExportedFilexlscsv;
			eCsvTime.ToolTip = global::Resources.GlobalTR.SetTimeFormatInExportedFilexlscsv;
			lCsvNumS.ToolTip = string.Format(global::Resources.GlobalTR.ShowNumber0InSelectedFormat, "-1234.123456");
			lXlsNumS.ToolTip = string.Format(global::Resources.GlobalTR.ShowNumber0InSelectedFormat, "-1234.123456");
			lCsvTimeS.Text = global::Resources.GlobalTR.Time;
			lCsvTimeS.ToolTip = global::Resources.GlobalTR.ShowActualTimeInSelectedFormat;
			lXlsTimeS.Text = global::Resources.GlobalTR.Time;
			lXlsTimeS.ToolTip = global::Resources.GlobalTR.ShowActualTimeInSelectedFormat;

			lcCsvDecSeparator.Text = global::Resources.GlobalTR.DecimalSeparator + ":";
			lcCsvDecSeparator.OptionsToolTip.ToolTip = global::Resources.GlobalTR.SetDecimalSeparatorInExportedFilexlscsv;
			lcCsvNumber.Text = global::Resources.GlobalTR.NumberFormat + ":";
			lcCsvNumber.OptionsToolTip.ToolTip = global::Resources.GlobalTR.SetNumberFormatInExportedFilexlscsv;
			lcXlsNumber.Text = global::Resources.GlobalTR.NumberFormat + ":";
			lcXlsNumber.OptionsToolTip.ToolTip = global::Resources.GlobalTR.SetNumberFormatInExportedFilexlscsv;

			lcCsvTimeZone.Text = global::Resources.GlobalTR.TimeZone + ":";
			lcXlsTimeZone.Text = global::Resources.GlobalTR.TimeZone + ":";
			lcCsvDaylightSaving.Text = global::Resources.GlobalTR.DaylightSaving + ":";
			lcXlsDaylightSaving.Text = global::Resources.GlobalTR.DaylightSaving + ":";
			lcCsvEmpty.Text = global::Resources.GlobalTR.EmptyValue + ":";
			lcCsvUndefined.Text = global::Resources.GlobalTR.UndefinedValue + ":";
			lcXlsEmpty.Text = global::Resources.GlobalTR.EmptyValue + ":";
			lcXlsUndefined.Text = global::Resources.GlobalTR.UndefinedValue + ":";
			lcCsvSeparator.Text = global::Resources.GlobalTR.Separator + ":";
			lcCsvSeparator.OptionsToolTip.ToolTip = global::Resources.GlobalTR.ThisCharIsUsedToSeparateTwoColumnsInCsvOrTextFile;

			lcXlsTime.Text = global::Resources.GlobalTR.TimeFormat + ":";
			lcXlsTime.OptionsToolTip.ToolTip = global::Resources.GlobalTR.SetTimeFormatInTables;
			lcCsvTime.Text = global::Resources.GlobalTR.TimeFormat + ":";
			lcCsvTime.OptionsToolTip.ToolTip = global::Resources.GlobalTR.SetTimeFormatInTables;

			lcFileName.Text = global::Resources.GlobalTR.FileName + ":";
			lcPath.Text = global::Resources.GlobalTR.Path + ":";
			lcXlsHeader.Text = global::Resources.GlobalTR.Header + ":";
			lcCsvHeader.Text = global::Resources.GlobalTR.Header + ":";
			btnCancel.Text = global::Resources.GlobalTR.Cancel;
			btnOK.Text = global::Resources.GlobalTR.OK;
			btnSaveAs.Text = global::Resources.GlobalTR.SaveAs;
			btnSaveAs.ToolTip = global::Resources.GlobalTR.SavesAsNewSetting;
			btnSaveChanges.Text = global::Resources.GlobalTR.SaveChanges;
			btnSaveChanges.ToolTip = global::Resources.GlobalTR.SavesChangesToSelectedSetting;
			chkCreateEmptyFiles.Text = global::Resources.GlobalTR.CreateEmptyFiles;

			eXlsMax.Properties.Items.Clear();
			// 65534 is also the ceiling GetConfig clamps to.
			eXlsMax.Properties.Items.AddRange(new object[] { 10000, 20000, 50000, 65534 });
			eXlsMax.SelectedIndex = 0;

			// Numeric mask on top of the designer's MaxLength of 5 keeps the typed row count to at
			// most five digits.
			eXlsMax.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			eXlsMax.Properties.Mask.EditMask = @"####0";

			eCsvTime.Properties.Items.Clear();
			// The last five entries are display forms of setting codes. GetConfig and the preview
			// convert them back with ConvertTimeExToSetting, and the codes "ms", "u" and "r" get
			// special handling there.
			eCsvTime.Properties.Items.AddRange(new object[] { "ddd dd.MM.yyyy HH:mm:ss.f", "dd.MM.yyyy HH:mm:ss.f", "dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy HH:mm", "dd.MM.yy HH:mm:ss", "dd.MM.yy HH:mm",
				"dd.MM HH:mm:ss", "dd.MM hh:mm:ss tt", 
				SetupForm.ConvertTimeExFromSetting("ms"), SetupForm.ConvertTimeExFromSetting("o"), SetupForm.ConvertTimeExFromSetting("s"), SetupForm.ConvertTimeExFromSetting("r"), SetupForm.ConvertTimeExFromSetting("u") });
			eCsvTime.SelectedIndex = 1;
			eXlsTime.Properties.Items.Clear();
			eXlsTime.Properties.Items.AddRange(new object[] { "ddd dd.MM.yyyy HH:mm:ss.f", "dd.MM.yyyy HH:mm:ss.f", "dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy HH:mm", "dd.MM.yy HH:mm:ss", "dd.MM.yy HH:mm",
				"dd.MM HH:mm:ss", "dd.MM hh:mm:ss tt",
				SetupForm.ConvertTimeExFromSetting("ms"), SetupForm.ConvertTimeExFromSetting("o"), SetupForm.ConvertTimeExFromSetting("s"), SetupForm.ConvertTimeExFromSetting("r"), SetupForm.ConvertTimeExFromSetting("u") });
			eXlsTime.SelectedIndex = 1;

			cbFileName.Properties.Items.Clear();

			// Templates with %-delimited tokens; timer1_Tick resolves them into the example label.
			cbFileName.Properties.Items.AddRange(new object[] { "%DTB yyyy-MM-dd-HH%h_%RPATH%", "%DTB yyyy-MM-dd-HH%h_%OB%_%DN%_(nr. %SN%)_%RE%",
				"%DTB yyyy-MM-dd% - %DTE yyyy-MM-dd%", "%DTE yyyy-MM-dd%_%OB%_%RE%", "%DTN yyyy-MM-dd-HH-ss%_%OB%_%RE%"});
			cbFileName.SelectedIndex = 0;

			// Chained assignment gives every path, file name and header editor the same tooltip
			// text.
			lcPath.OptionsToolTip.ToolTip = lcFileName.OptionsToolTip.ToolTip = lblFilenameExample.OptionsToolTip.ToolTip =
			lcXlsHeader.OptionsToolTip.ToolTip = lcCsvHeader.OptionsToolTip.ToolTip =
			bePath.ToolTip = cbFileName.ToolTip = eCsvHeader.ToolTip = eXlsHeader.ToolTip = global::Resources.GlobalTR.DTNDdMMYyHhMmSsUserFormatedActualTime;

			lcCsvBOM.Text = global::Resources.GlobalTR.AddBOMBytes + ":";
			lcCsvBOM.OptionsToolTip.ToolTip = global::Resources.GlobalTR.AddedBOMBytesInTheFileHelpsSomeWindowsApplicationsIncludingOfficeAppsToChoose;
			lcCsvEmptyColumns.Text = global::Resources.GlobalTR.AddEmptyColumns + ":";
			lcXlsEmptyColumns.Text = global::Resources.GlobalTR.AddEmptyColumns + ":";
			chkCompress.Text = global::Resources.GlobalTR.Compress;

			lcXlsMax.Text = global::Resources.GlobalTR.MaximumXLSRows + ":";

			// An empty first option maps to null in GetConfig.
			eCsvEmpty.Properties.Items.AddRange(new object[] { "", "NULL", "-", "- -" });
			eCsvUndefined.Properties.Items.AddRange(new object[] { "", "NaN", "-", "- -" });
			eXlsEmpty.Properties.Items.AddRange(new object[] { "", "NULL", "-", "- -" });
			eXlsUndefined.Properties.Items.AddRange(new object[] { "", "NaN", "-", "- -" });
		}

		/// <summary>
		/// Order matters. The built-in filters must land at indices 0 to 2 before any plugin
		/// entries are appended. Setting SelectedIndex raises the type handler, which runs before
		/// the time-zone lists exist.
		/// </summary>
		public ExportForm()
		{
			InitializeComponent();

			Translate();

			GuiHelper.AddMinimizeParent(this);

			bePath.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

			// The plugin is null for built-in types; only the first '|' part of each ExtFilter
			// string is used as the display text.
			cbTyp.Properties.Items.Add(new ExportFilter(null, ExtFilter.Cea.Split('|')[0], ".cea"));
			cbTyp.Properties.Items.Add(new ExportFilter(null, ExtFilter.Xls.Split('|')[0], ".xls"));
			cbTyp.Properties.Items.Add(new ExportFilter(null, ExtFilter.CSV.Split('|')[0], ".csv"));

			cbTyp.SelectedIndex = 0;
			InitTimezones();
		}

		/// <param name="plugins">List of export plugins.</param>
		/// <param name="btnOKText">Text of OK button.</param>
		/// <param name="Name">Name of export setup.</param>
		public ExportForm(List<IExportPlugin> plugins, string btnOKText, string Name) : this()
		{
			// When given, the name is appended to the window title and used in the save prompt.
			cfgName = Name;
			if (Name != null)
				Text = $"{Text} - {(Name)}";

			this.plugins = plugins;
			// Without OK text the Export button is hidden and Save becomes both the accept button
			// and the source of DialogResult.OK.
			if (btnOKText == null)
			{
				lcOK.Visibility = LayoutVisibility.Never;
				btnOK.DialogResult = DialogResult.None;
				AcceptButton = btnSaveChanges;
				btnSaveChanges.DialogResult = DialogResult.OK;
			}
			else
			{
				btnOK.Text = btnOKText;
				lcOK.Visibility = LayoutVisibility.Always;
			}
			// A filter holds description and extension pairs. For example, "A|.a|B|.b" splits into
			// 4 parts and adds two entries. An odd part count is logged, and that plugin's entries
			// are skipped.
			foreach (IExportPlugin plugin in plugins)
			{
				string filter = plugin.GetFilter();
				if (filter != null)
				{
					string[] formats = filter.Split('|');
					int fl = formats.Length;
					if (fl % 2 == 0)
					{
						for (int i = 0; i < fl; i += 2)
						{
							cbTyp.Properties.Items.Add(new ExportFilter(plugin, formats[i], formats[i + 1]));
						}
					}
					else
					{
						log.Error("Incorrect filter format in plugin: " + plugin.ToString());
					}
				}
			}
		}
		/// <param name="plugin">Export plugin.</param>
		/// <param name="panel">Setting panel of the plugin.</param>
		/// <param name="toRegistry">Save settings to registry on OK.</param>
		public ExportForm(IExportPlugin plugin, SettingPanel panel, bool toRegistry) : this()
		{
			// Registry mode shows a single plugin panel in place of the type selector and the
			// built-in settings.
			Root.Padding = new DevExpress.XtraLayout.Utils.Padding(10);
			this.toRegistry = toRegistry;
			currentPanel = panel;

			// The plugin's setting object is created from its type, loaded from the registry, then
			// handed to the panel for display.
			IExportSetting setting = Activator.CreateInstance(plugin.GetSettingType()) as IExportSetting;
			setting.LoadReg();
			currentPanel.SetSetting(setting);

			lcTypeG.Visibility = LayoutVisibility.Never;

			layoutControl2.Visible = false;

			gcSetting.Controls.Add(currentPanel);
			currentPanel.Dock = DockStyle.Fill;
			currentPanel.AutoScroll = true;
			currentPanel.BringToFront();
			gcSetting.ShowCaption = false;

			// When the panel's first child is a LayoutControl, the form shrinks by the layout's
			// spare height. For example, a layout Height of 400 with a root MinSize height of 250
			// gives padding 150, so a form Height of 600 becomes 450. MinimumSize is lowered first
			// when the new height would fall below it; otherwise the Height assignment could not
			// go that low.
			if (currentPanel.Controls.Count > 0)
			{
				if (currentPanel.Controls[0] is LayoutControl lc)
				{
					int padding = lc.Height - lc.Root.MinSize.Height;

					if (padding > 0)
					{
						int imsize = Height - padding;

						if (imsize < MinimumSize.Height)
							MinimumSize = new Size(MinimumSize.Width, imsize);

						this.Height = imsize;
					}
				}
			}
		}
		/// <summary>
		/// Index 0 is a text entry for the system-defined zone and the installed zones follow.
		/// Selecting index 0 therefore yields a null TimeZoneInfo, and SetConfig's searches start
		/// at 1.
		/// </summary>
		private void InitTimezones()
		{
			var tzis = TimeZoneInfo.GetSystemTimeZones();
			eCsvTimeZone.Properties.Items.Add(global::Resources.GlobalTR.SystemDefined);
			eXlsTimeZone.Properties.Items.Add(global::Resources.GlobalTR.SystemDefined);
			foreach (TimeZoneInfo tzi in tzis)
			{
				eCsvTimeZone.Properties.Items.Add(tzi);
				eXlsTimeZone.Properties.Items.Add(tzi);
			}
		}
		/// <summary>
		/// Tears down any previous plugin UI and hides both format groups, then shows what the new
		/// index needs. Compress is offered only for XLS and CSV.
		/// </summary>
		private void comboBoxEdit1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (currentLCPlugin != null)
				layoutControl2.Remove(currentLCPlugin, true);
			currentLCPlugin = null;
			currentPanel?.Dispose();
			currentPanel = null;
			lcgXLS.Visibility = LayoutVisibility.Never;
			lcgCSV.Visibility = LayoutVisibility.Never;
			switch (cbTyp.SelectedIndex)
			{
				case 0:// CEA
					lcCompress.Visibility = LayoutVisibility.Never;
					break;
				case 1:// XLS
					lcgXLS.Visibility = LayoutVisibility.Always;
					lcCompress.Visibility = LayoutVisibility.Always;
					break;
				case 2://CSV
					lcgCSV.Visibility = LayoutVisibility.Always;
					lcCompress.Visibility = LayoutVisibility.Always;
					break;
				default:// Plugin
					lcCompress.Visibility = LayoutVisibility.Never;

					// Index 3 and above are plugin entries. Their panel gets change tracking so
					// edits inside it also update the Save button.
					currentPanel = (cbTyp.EditValue as ExportFilter).Plugin.CreatePanel();
					if (currentPanel != null)
					{
						// Add edit changed event
						AddEditChagedEvents(currentPanel);

						// A panel built on a LayoutControl has its root group merged into
						// layoutControl2. Any other panel is hosted whole, with its current height
						// fixed as the minimum.
						if (currentPanel.Controls.Count > 0 && currentPanel.Controls[0] is LayoutControl lc)
						{
							currentLCPlugin = layoutControl2.AddGroup(lc.Root);
							currentLCPlugin.Spacing = new DevExpress.XtraLayout.Utils.Padding(0);
						}
						else
						{
							// Set Min and Max size
							currentPanel.MinimumSize = new Size(0, currentPanel.Height);
							if (currentPanel.Controls.Count > 1)
							{
								currentPanel.Controls[1].SizeChanged += ExportForm_SizeChanged;
							}

							currentLCPlugin = layoutControl2.Root.AddItem("test", currentPanel);
							currentLCPlugin.TextVisible = false;

							currentPanel.SizeChanged += CurrentPanel_SizeChanged;
						}
					}
					break;
			}

			// Called directly so the Save button state reflects the newly selected type.
			Any_EditValueChanged(null, null);
		}
		private void ExportForm_SizeChanged(object sender, EventArgs e)
		{
		}
		private void CurrentPanel_SizeChanged(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Walks the control tree recursively. Unsubscribing before subscribing keeps exactly one
		/// handler per editor, because SetConfig runs this over the whole form on each load.
		/// </summary>
		private void AddEditChagedEvents(Control control)
		{
			if (control is BaseEdit be)
			{
				// Remove event is for removing event duplicity
				be.EditValueChanged -= Any_EditValueChanged;
				be.EditValueChanged += Any_EditValueChanged;
			}

			foreach (Control cont in control.Controls)
				AddEditChagedEvents(cont);
		}
		/// <summary>
		/// With saveChangesN set, nothing happens here and ExportForm_FormClosing does the work. In
		/// registry mode the plugin setting is written to the registry; otherwise the user may be
		/// asked about unsaved changes.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (saveChangesN == null)
			{
				if (toRegistry)
				{
					GetConfig();
					// Save settings from current panel to registry
					if (currentPanel != null)
						Config.PluginConfig.SaveReg();
				}
				else
					SaveChangesMSG();
			}
		}

		/// <summary>
		/// Reads the visible controls into the reused Config object. FilePath joins the folder, a
		/// backslash when one is missing, the file-name template and the type's extension; for
		/// example "C:\Data", "x" and ".csv" give "C:\Data\x.csv".
		/// </summary>
		private ExportConfig GetConfig()
		{
			if (Config == null)
				Config = new ExportConfig();

			ExportFilter eFilter = cbTyp.EditValue as ExportFilter;
			Config.Plugin = eFilter.Plugin?.GetType().ToString();

			string path = bePath.Text;
			if (!path.EndsWith("\\"))
				path += "\\";
			Config.FilePath = path + cbFileName.Text + (cbTyp.EditValue as ExportFilter).Typ;

			Config.Compress = chkCompress.Checked;
			Config.CreateEmptyFiles = chkCreateEmptyFiles.Checked;

			Config.BOM = chkCsvBOM.Checked;

			Config.decimalInd = (byte)eCsvDecSeparator.SelectedIndex;
			Config.separatorInd = (byte)eCsvSeparator.SelectedIndex;

			int maxXlsRow;
			int.TryParse(eXlsMax.Text, out maxXlsRow);
			// A failed parse leaves 0. Values below 1 become 10000 and values above 65534 are
			// capped: "70000" gives 65534, "abc" gives 10000, and "20000" stays as it is.
			Config.MaxXls = maxXlsRow > 65534 ? 65534 :
				maxXlsRow < 1 ? 10000 : maxXlsRow;

			string ts, n, h, u, e;
			bool te;
			string tz;
			bool ad;
			// Only index 2 reads the CSV editors. CEA, XLS and plugin types all read the XLS
			// editors.
			if (cbTyp.SelectedIndex == 2)//CSV
			{
				ts = eCsvTime.Text;
				n = eCsvNumber.Text;
				h = eCsvHeader.Text;
				u = eCsvUndefined.Text;
				e = eCsvEmpty.Text;
				te = chkCsvEmptyColumns.Checked;
				tz = (eCsvTimeZone.SelectedItem as TimeZoneInfo)?.Id;
				ad = chkCsvDaylightSaving.Checked;
			}
			else//XLS
			{
				ts = eXlsTime.Text;
				n = eXlsNumber.Text;
				h = eXlsHeader.Text;
				u = eXlsUndefined.Text;
				e = eXlsEmpty.Text;
				te = chkXlsEmptyColumns.Checked;
				tz = (eXlsTimeZone.SelectedItem as TimeZoneInfo)?.Id;
				ad = chkXlsDaylightSaving.Checked;
			}
			// Each text is stored in setting form, and empty strings become null.
			ts = SetupForm.ConvertTimeExToSetting(ts);

			Config.timeFormatEx = (ts == "" ? null : ts);
			Config.numberFormat = (n == "" ? null : n);
			Config.Header = (h == "" ? null : h);
			Config.NaNStr = (u == "" ? null : u);
			Config.NullStr = (e == "" ? null : e);
			Config.AddEmptyProps = te;
			Config.TimeZoneID = tz;
			Config.DaylightSaving = ad;

			// Null for the built-in types because they have no panel.
			Config.PluginConfig = currentPanel == null ? null : currentPanel.GetSetting();

			return Config;
		}
		public bool SetConfig(ExportConfig Config, out bool findPlugin)
		{
			return SetConfig(Config, false, out findPlugin);
		}
		/// <summary>
		/// Loads the same values into both the CSV and XLS editors. A new config has no baseline
		/// and Save stays enabled; an existing one is cloned as the baseline and Save starts
		/// disabled.
		/// </summary>
		public bool SetConfig(ExportConfig Config, bool isNew, out bool findPlugin)
		{
			SavedConfig = isNew ? null : Config.Clone();

			btnSaveChanges.Enabled = isNew;

			eXlsTime.Text = eCsvTime.Text = SetupForm.ConvertTimeExFromSetting(Config.timeFormatEx);
			eXlsHeader.Text = eCsvHeader.Text = Config.Header;
			eXlsNumber.Text = eCsvNumber.Text = Config.numberFormat;
			eCsvSeparator.SelectedIndex = Config.separatorInd;
			// A config culture, when present, supplies the separator. Otherwise decimalInd 0 gives
			// "," and any other value gives ".".
			eCsvDecSeparator.EditValue = Config.culture == null ? (Config.decimalInd == 0 ? "," : ".") : Config.culture.NumberFormat.NumberDecimalSeparator;
			eXlsMax.EditValue = Config.MaxXls;
			chkCompress.Checked = Config.Compress;
			chkCreateEmptyFiles.Checked = Config.CreateEmptyFiles;
			eXlsEmpty.Text = eCsvEmpty.Text = Config.NullStr;
			eXlsUndefined.Text = eCsvUndefined.Text = Config.NaNStr;
			chkXlsEmptyColumns.Checked = chkCsvEmptyColumns.Checked = Config.AddEmptyProps;
			chkCsvBOM.Checked = Config.BOM;
			eXlsTimeZone.Text = Config.TimeZoneID;
			eCsvTimeZone.Text = Config.TimeZoneID;
			chkXlsDaylightSaving.Checked = Config.DaylightSaving;
			chkCsvDaylightSaving.Checked = Config.DaylightSaving;

			// Xls TimeZone
			string tzid = Config.TimeZoneID;
			// Defaults to the system-defined entry and then looks for an installed zone with a
			// matching Id. A null or unknown Id stays at index 0.
			eXlsTimeZone.SelectedIndex = 0;
			int le = eXlsTimeZone.Properties.Items.Count;
			for (int i = 1; i < le; i++)
			{
				if (eXlsTimeZone.Properties.Items[i] is TimeZoneInfo tzi && tzi.Id == tzid)
				{
					eXlsTimeZone.SelectedIndex = i;
					break;
				}
			}
			// Csv TimeZone
			eCsvTimeZone.SelectedIndex = 0;
			le = eCsvTimeZone.Properties.Items.Count;
			for (int i = 1; i < le; i++)
			{
				if (eCsvTimeZone.Properties.Items[i] is TimeZoneInfo tzi && tzi.Id == tzid)
				{
					eCsvTimeZone.SelectedIndex = i;
					break;
				}
			}

			// Split path into path and filename
			ExportFilter.SplitPath(Config.FilePath, out string path, out string filename, out string ext);
			cbFileName.Text = filename;
			bePath.Text = path;

			findPlugin = false;
			// Without a plugin the type comes from the extension, with anything other than .xls or
			// .csv falling back to CEA. Change tracking is attached only after these assignments.
			if (Config.Plugin == null)
			{
				switch (ext)
				{
					case ".xls":
						cbTyp.SelectedIndex = 1;
						break;
					case ".csv":
						cbTyp.SelectedIndex = 2;
						break;
					default:
						cbTyp.SelectedIndex = 0;
						break;
				}

				AddEditChagedEvents(this);
				return true;
			}
			else
			{
				findPlugin = false;
				// findPlugin reports whether the plugin exists at all, even when no entry of it
				// has the file's extension. Selecting the entry creates the plugin panel through
				// the type handler, which then receives PluginConfig. The method returns false
				// when no plugin entry matches both name and extension.
				foreach (object item in cbTyp.Properties.Items)
				{
					if (item is ExportFilter ef && ef.Plugin != null && ef.Plugin.GetType().ToString() == Config.Plugin)
					{
						findPlugin = true;
						if (ef.Typ == ext)
						{
							cbTyp.EditValue = item;
							if (currentPanel != null)
								currentPanel.SetSetting(Config.PluginConfig);
							AddEditChagedEvents(this);
							return true;
						}
					}
				}
			}
			return false;
		}

		private void eXlsNumber_EditValueChanged(object sender, EventArgs e)
		{
			NumberFormatChange(eXlsNumber, lXlsNumS);
		}
		private void eCsvNumber_EditValueChanged(object sender, EventArgs e)
		{
			NumberFormatChange(eXlsNumber, lXlsNumS);
			NumberFormatChange(eCsvNumber, lCsvNumS);
		}
		private void eCsvDecSeparator_SelectedIndexChanged(object sender, EventArgs e)
		{
			NumberFormatChange(eCsvNumber, lCsvNumS);
		}
		/// <summary>
		/// Formats -1234.1234f with the editor's text as the format string. The culture is cs-CZ
		/// for separator index 0 and en-US otherwise. Any exception switches the label to the red
		/// "incorrect format" text.
		/// </summary>
		private void NumberFormatChange(DevExpress.XtraEditors.TextEdit edit, DevExpress.XtraEditors.LabelControl lbl)
		{
			try
			{
				lbl.Appearance.Options.UseForeColor = false;
				CultureInfo ci = new CultureInfo(eCsvDecSeparator.SelectedIndex == 0 ? "cs-CZ" : "en-US", false);
				lbl.Text = (-1234.1234f).ToString(edit.Text, ci);
			}
			catch
			{
				lbl.Appearance.Options.UseForeColor = true;
				lbl.Text = global::Resources.GlobalTR.IncorrectFormat;
			}
		}
		/// <summary>
		/// Shared by Save and Save As, which are told apart by sender. The SaveChangesN route sends
		/// the serialized config as UTF-8 bytes and shows the returned text in the caption. On the
		/// delegate route, a plain Save first makes the current config the new baseline and
		/// disables Save, while Save As leaves the baseline untouched.
		/// </summary>
		private void btnSaveChanges_Click(object sender, EventArgs e)
		{
			if (saveChangesN != null)
			{

				byte[] pluginData = Encoding.UTF8.GetBytes(GetConfig().SerializeToString());

				lblCaption.Text = saveChangesN(this, pluginData, null, sender == btnSaveAs ? BtnTypeE.SaveAsXMLClose : BtnTypeE.SaveChangesXMLClose, out _);

			}
			else if (saveChanges != null)
			{
				bool saveTo = sender == btnSaveAs;
				GetConfig();
				if (!saveTo)
				{
					SavedConfig = Config.Clone();
					btnSaveChanges.Enabled = false;
				}
				saveChanges(this, Config, saveTo);
			}
		}
		/// <summary>
		/// Enable save setting
		/// </summary>
		/// <param name="description">Tooltip of the save button</param>
		/// <param name="saveChanges">Event on button SAVE CLICK</param>
		public void SetSaveChanges(string description, SaveChanges saveChanges)
		{
			// With a null description only Save As becomes visible.
			if (description != null)
			{
				lcSaveChanges.Visibility = LayoutVisibility.Always;
				btnSaveChanges.ToolTip = description;
			}
			lcSaveAs.Visibility = LayoutVisibility.Always;
			this.saveChanges = saveChanges;
		}

		/// <summary>
		/// Refreshes the previews once per tick. The codes u, U, r and R are formatted from UTC
		/// now, ignoring the chosen zone. "ms" shows seconds since 2000-01-01 with at most three
		/// decimals, so 90.25 s past that instant shows "90.25". All other formats use the zone
		/// chosen for that format.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			DateTime now = DateTime.UtcNow;
			DateTime nowL = now.ToLocalTime();
			DateTime nowCsv = TimeZoneInfo.ConvertTimeFromUtc(now, tziCsv);
			DateTime nowXls = TimeZoneInfo.ConvertTimeFromUtc(now, tziXls);
			try
			{
				string ts = SetupForm.ConvertTimeExToSetting(eCsvTime.Text);
				string time;
				if (ts == "u" || ts == "U" || ts == "r" || ts == "R")
					time = now.ToString(ts);
				else if (ts == "ms")
					time = (now - new DateTime(2000, 1, 1)).TotalSeconds.ToString("0.###");
				else
					time = nowCsv.ToString(ts);
				lCsvTimeS.Text = time;
				lCsvTimeS.Appearance.Options.UseForeColor = false;
			}
			catch
			{
				lCsvTimeS.Text = global::Resources.GlobalTR.IncorrectFormat;
				lCsvTimeS.Appearance.Options.UseForeColor = true;
			}
			try
			{
				string ts = SetupForm.ConvertTimeExToSetting(eXlsTime.Text);
				string time;
				if (ts == "u" || ts == "U" || ts == "r" || ts == "R")
					time = now.ToString(ts);
				else if (ts == "ms")
					time = (now - new DateTime(2000, 1, 1)).TotalSeconds.ToString("0.###");
				else
					time = nowXls.ToString(ts);
				lXlsTimeS.Text = time;
				lXlsTimeS.Appearance.Options.UseForeColor = false;
			}
			catch
			{
				lXlsTimeS.Text = global::Resources.GlobalTR.IncorrectFormat;
				lXlsTimeS.Appearance.Options.UseForeColor = true;
			}

			try
			{
				string path = bePath.Text;
				if (!path.EndsWith("\\"))
					path += "\\";
				string ext = (cbTyp.EditValue as ExportFilter).Typ;
				// The example shows .zip only when Compress is both offered and checked.
				if (lcCompress.Visibility == LayoutVisibility.Always && chkCompress.Checked)
					ext = ".zip";
				string finfo = path + cbFileName.Text + ext;
				// %RPATH% is replaced before conversion, and the other tokens are filled from
				// fixed sample values. The date range runs from local midnight yesterday to local
				// midnight today.
				finfo = finfo.Replace("%RPATH%", "Object_ Record");
				nowL = nowL.Date;
				lblFilenameExample.Text = QUADETORConvert.ConvertFilename(finfo, "Object", "Record", "123", "SMC235", ArchDescriptionDB.GetName(0), nowL.AddDays(-1), nowL);
			}
			catch
			{
			}
		}
		private void ExportForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Stops the preview refresh that ExportForm_Shown started.
			timer1.Enabled = false;
		}
		private void ExportForm_Shown(object sender, EventArgs e)
		{
			timer1.Enabled = true;
		}

		/// <summary>
		/// Climbs from the typed path to its nearest existing ancestor, so "C:\a\b" with only
		/// "C:\a" present starts at "C:\a". If the climb throws, for example past a root where
		/// GetParent returns null or on an empty path, the dialog starts in the Personal folder.
		/// </summary>
		private void bePath_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			string initPath = bePath.Text;
			try
			{
				while (!Directory.Exists(initPath))
				{
					initPath = Directory.GetParent(initPath).FullName;
				}
			}
			catch
			{
				initPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}

			using (FolderBrowserDialog fbd = new FolderBrowserDialog() { SelectedPath = initPath })
			{
				if (fbd.ShowDialog(this) == DialogResult.OK)
				{
					bePath.Text = fbd.SelectedPath;
				}
			}
		}

		/// <summary>
		/// Active only with the SaveChanges delegate and a baseline. Save is enabled exactly when
		/// the rebuilt config compares unequal to the baseline.
		/// </summary>
		private void Any_EditValueChanged(object sender, EventArgs e)
		{
			if (saveChanges != null && SavedConfig != null)
				btnSaveChanges.Enabled = !SavedConfig.Compare(GetConfig());
		}

		/// <summary>
		/// Asks only while Save is enabled, meaning there are unsaved changes. Yes saves through
		/// the delegate as a plain save and No just lets the close proceed. Cancel resets
		/// DialogResult to None, so the close started by the clicked button's DialogResult does not
		/// happen.
		/// </summary>
		private void SaveChangesMSG()
		{
			GetConfig();
			if (btnSaveChanges.Enabled)
			{
				DialogResult result = AdvancedMessageBox.Show(this,
					string.Format(global::Resources.GlobalTR.DoYouWantToSaveChangesTo0, "'" + cfgName + "'"), global::Resources.GlobalTR.Save,
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (result == DialogResult.Yes)
				{
					saveChanges(this, Config, false);
					return;
				}
				else if (result == DialogResult.No)
				{
					return;
				}
				else
				{
					this.DialogResult = DialogResult.None;
					return;
				}
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Registry mode and SaveChangesN mode close without asking.
			if (!toRegistry && saveChangesN == null)
				SaveChangesMSG();
		}

		private void eXlsTime_TextChanged(object sender, EventArgs e)
		{
			string exportFormat = SetupForm.ConvertTimeExToSetting(eXlsTime.Text);
			// These codes are previewed without the selected zone, so the zone and daylight-saving
			// editors are disabled while one of them is chosen.
			bool bEnabled = !(exportFormat == "ms" || exportFormat == "u" || exportFormat == "U" || exportFormat == "r" || exportFormat == "R");
			eXlsTimeZone.Enabled = bEnabled;
			chkXlsDaylightSaving.Enabled = bEnabled;
		}

		private void eCsvTime_TextChanged(object sender, EventArgs e)
		{
			string exportFormat = SetupForm.ConvertTimeExToSetting(eCsvTime.Text);
			bool bEnabled = !(exportFormat == "ms" || exportFormat == "u" || exportFormat == "U" || exportFormat == "r" || exportFormat == "R");
			eCsvTimeZone.Enabled = bEnabled;
			chkCsvDaylightSaving.Enabled = bEnabled;
		}

		/// <summary>
		/// Also wired to the daylight-saving checkbox. When it is unchecked, the zone is copied
		/// with the same offset and rules but with daylight saving disabled, so the preview stays
		/// on standard time.
		/// </summary>
		private void eXlsTimeZone_SelectedIndexChanged(object sender, EventArgs e)
		{
			tziXls = (eXlsTimeZone.SelectedItem as TimeZoneInfo) ?? TimeZoneInfo.Local;
			if (!chkXlsDaylightSaving.Checked)
				tziXls = TimeZoneInfo.CreateCustomTimeZone(tziXls.Id, tziXls.BaseUtcOffset, tziXls.DisplayName, tziXls.StandardName, tziXls.DaylightName, tziXls.GetAdjustmentRules(), true);
		}

		private void eCsvTimeZone_SelectedIndexChanged(object sender, EventArgs e)
		{
			tziCsv = (eCsvTimeZone.SelectedItem as TimeZoneInfo) ?? TimeZoneInfo.Local;
			if (!chkCsvDaylightSaving.Checked)
				tziCsv = TimeZoneInfo.CreateCustomTimeZone(tziCsv.Id, tziCsv.BaseUtcOffset, tziCsv.DisplayName, tziCsv.StandardName, tziCsv.DaylightName, tziCsv.GetAdjustmentRules(), true);
		}

		private void ExportForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// In SaveChangesN mode the config is sent on every close: FormClosingXML after an OK
			// result, Delete otherwise. If DialogResult is None after the callback, the close is
			// cancelled.
			if (btnOK.Enabled && saveChangesN != null)
			{
				byte[] pluginData = Encoding.UTF8.GetBytes(GetConfig().SerializeToString());

				saveChangesN(this, pluginData, null, DialogResult == DialogResult.OK? BtnTypeE.FormClosingXML : BtnTypeE.Delete, out _);
				if (DialogResult == DialogResult.None)
					e.Cancel = true;
			}
		}

		public void SetGDesign(SaveChangesN saveChanges, string name)
		{
			// Switches the form to the SaveChangesN route: shows the given name as the caption and
			// makes both save buttons visible.
			saveChangesN = saveChanges;
			lblCaption.Text = name;
			lblCaption.Visibility = LayoutVisibility.Always;
			lcSaveAs.Visibility = LayoutVisibility.Always;
			lcSaveChanges.Visibility = LayoutVisibility.Always;
		}
	}
}
