/*
 * Report options are gathered from a window into a serializable SettingReport and put back from
 * one. The setting getter walks the window's controls and stores each named control's state as
 * text. It also stores the page check boxes by tab caption, the checked archives, each report
 * page's own PageSetup, the interval and the PQ percentile rows; the setter applies the same
 * pieces back. SaveToString and LoadFromString turn that object into XML and need the page setting
 * types from GetET so that derived PageSetup classes can be read. Percentile rows and the archive
 * overview start from values read through RegENVIS, and ReportPanel zooms a built report's
 * preview.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraPrinting.Control;
using DevExpress.XtraTab;
using ENVIS.Model;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;

namespace QUADETOR.GUILib.TT.Reports
{
    /// <summary>
    /// Everything the report window was set to: the state of its controls by name, the
    /// percentile sets and PQ settings, the archive overview, the interval and the settings of the
    /// report pages (plug-ins), stored as XML text.
    /// </summary>
    public class SettingReport
    {
        /// <summary>
        /// PQSet uses each value as an array index, so the members must stay numbered 0, 1, 2…
        /// without gaps.
        /// </summary>
        public enum EPercType { Neharm, Plt, THDU, Harm, UN, UH }

        /// <summary>One percentile row: pType 0 lists the percentiles Perc1/Perc2 that are shown.</summary>
        public class PercSet
        {
            public EPercType Type;
            /// <summary>
            /// Stored as an int under the row's own key, next to the percentile values and their
            /// show flags.
            /// </summary>
            public int pType;
            public float Perc1 = 95;
            public bool Perc1Show = true;
            public float Perc2 = 99;
            public bool Perc2Show;

            public PercSet() { }

            /// <summary>The name of the quantity the row is for, as reports show it.</summary>
            public string NameTranslated
            {
                get { return Type.ToString(); }
            }

            /// <summary>
            /// Each field is read under Reports\Percentile\&lt;type&gt;, with its current value
            /// passed as the last argument. Floats travel as invariant-culture text, so "99.5"
            /// reads the same under any culture, and text that does not parse keeps the initializer
            /// value through ParseF.
            /// </summary>
            public PercSet(EPercType type)
            {
                Type = type;
                string key = @"Reports\Percentile\" + type;
                pType = RegENVIS.Read(key, "pType", pType);
                Perc1 = ParseF(RegENVIS.Read(key, "Perc1", Perc1.ToString(CultureInfo.InvariantCulture)), Perc1);
                Perc1Show = RegENVIS.Read(key, "Perc1Show", Perc1Show ? 1 : 0) == 1;
                Perc2 = ParseF(RegENVIS.Read(key, "Perc2", Perc2.ToString(CultureInfo.InvariantCulture)), Perc2);
                Perc2Show = RegENVIS.Read(key, "Perc2Show", Perc2Show ? 1 : 0) == 1;
            }

            static float ParseF(string s, float def)
            {
                float f;
                return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : def;
            }

            /// <summary>
            /// Writes under the same key and value names the constructor reads, with invariant text
            /// for floats and 1/0 for flags, so a later PercSet(Type) restores these values.
            /// </summary>
            public void Save()
            {
                string key = @"Reports\Percentile\" + Type;
                RegENVIS.writeInt(key, "pType", pType);
                RegENVIS.writeString(key, "Perc1", Perc1.ToString(CultureInfo.InvariantCulture));
                RegENVIS.writeInt(key, "Perc1Show", Perc1Show ? 1 : 0);
                RegENVIS.writeString(key, "Perc2", Perc2.ToString(CultureInfo.InvariantCulture));
                RegENVIS.writeInt(key, "Perc2Show", Perc2Show ? 1 : 0);
            }
        }

        public class PQSet
        {
            public PercSet[] PercentileSet;
            public SmpPqSettings userSetting;

            /// <summary>
            /// Builds one row per EPercType in enum order, so PercentileSet[(int)t] is the row for
            /// t and each row is loaded through its own constructor.
            /// </summary>
            public PQSet()
            {
                Array types = Enum.GetValues(typeof(EPercType));
                PercentileSet = new PercSet[types.Length];
                foreach (EPercType t in types)
                    PercentileSet[(int)t] = new PercSet(t);
            }
        }

        /// <summary>Which archives the archive overview shows (registry Reports\ArchivesOverview, 1 = shown).</summary>
        public class ArchivesOverview
        {
            public List<SmpArchiveTypes> Hidden = new List<SmpArchiveTypes>();

            /// <summary>
            /// Rebuilds Hidden from scratch. Each archive type is read with 1 as the last argument,
            /// and any type whose result is not 1 is hidden.
            /// </summary>
            public void Load()
            {
                Hidden.Clear();
                foreach (SmpArchiveTypes a in Enum.GetValues(typeof(SmpArchiveTypes)))
                    if (!Hidden.Contains(a) && RegENVIS.Read("Reports\\ArchivesOverview", a.ToString(), 1) != 1)
                        Hidden.Add(a);
            }

            /// <summary>
            /// True unless Load put the type in Hidden.
            /// </summary>
            public bool GetArch(SmpArchiveTypes a)
            {
                return !Hidden.Contains(a);
            }
        }

        public class RepXSetting
        {
            public string Path;
        }

        public class ControlValue
        {
            public string Name;
            public string Value;
        }

        /// <summary>
        /// Values holds each named control's state as GetValue text; CheckedPages holds the
        /// captions of tab pages whose check boxes are on.
        /// </summary>
        public List<ControlValue> Values = new List<ControlValue>();
        public List<string> CheckedPages = new List<string>();
        public List<string> Archives = new List<string>();
        public List<PageSetup> Pages = new List<PageSetup>();
        public IntervalSetting Interval;
        public ArchivesOverview archiveOverview = new ArchivesOverview();
        public PQSet pqSet = new PQSet();
        public RepXSetting repXSetting;

        /// <summary>
        /// Not serialized, so the types must be supplied again when reading; LoadFromString takes
        /// them through its extraTypes argument.
        /// </summary>
        [XmlIgnore]
        public Type[] ExtraTypes = new Type[0];

        /// <summary>
        /// The serializer is given ExtraTypes so that the derived PageSetup objects in Pages can be
        /// written; any failure is logged and yields null instead of throwing.
        /// </summary>
        public string SaveToString()
        {
            try
            {
                using (StringWriter w = new StringWriter())
                {
                    new XmlSerializer(typeof(SettingReport), ExtraTypes).Serialize(w, this);
                    return w.ToString();
                }
            }
            catch (Exception ex)
            {
                Zapamatuj.LogException(ex);
                return null;
            }
        }

        /// <summary>The settings stored by SaveToString; extraTypes are the report pages' setting types. Null when unreadable.</summary>
        public static SettingReport LoadFromString(string xml, Type[] extraTypes)
        {
            if (string.IsNullOrEmpty(xml))
                return null;
            try
            {
                using (StringReader r = new StringReader(xml))
                {
                    // The extra types must match those used when saving, or the derived page
                    // settings cannot be read and null is returned. They are also kept on the
                    // result so it can be saved again.
                    SettingReport s = (SettingReport)new XmlSerializer(typeof(SettingReport), extraTypes ?? new Type[0]).Deserialize(r);
                    s.ExtraTypes = extraTypes ?? new Type[0];
                    return s;
                }
            }
            catch (Exception ex)
            {
                Zapamatuj.LogException(ex);
                return null;
            }
        }
    }

    /// <summary>
    /// The report window: the interval, the header, the statistic analysis, energies, PQ and
    /// archive overview pages, and one page per report plug-in. A page takes part in the report
    /// when its check box is on. OK (or Save) ends it with OK set.
    /// </summary>
    public class MainInputForm : XtraForm
    {
        /// <summary>Stores the settings (saveTo: as a new named setting).</summary>
        public delegate void SaveChanges(Form parentForm, SettingReport setting, bool saveTo);

        /// <summary>A plug-in name (str) shown by its localized text.</summary>
        public class StringLocal
        {
            public string str;
            public string local;

            /// <summary>
            /// An empty localized text falls back to str, so an item without a translated name
            /// shows str.
            /// </summary>
            public StringLocal(string str, string local)
            {
                this.str = str;
                this.local = string.IsNullOrEmpty(local) ? str : local;
            }

            public override string ToString()
            {
                return local;
            }
        }

        public IntervalPanel intervalPanel1;
        public XtraTabControl tabs;
        public XtraTabPage xtraTabHeader, xtraTabStatAnalysis, xtraTabEnergy, xtraTabPQSet, xtraTabArchiveOverview;

        public TextEdit tHeaderText, teHeaderSubtitle;
        public MemoEdit meHeaderName, mHeaderDescription;
        public CheckEdit chkHeaderCreationTime, chkHeaderDataSource, chkHeaderInterval, chkAbbreviations;

        public CheckEdit chkStatACurrent, chkStatAOther, chkStatAPower, chkStatAVoltage, chkStatAAC, chkStatADC;
        public CheckEdit chkHarmEnabled, chkHarmSude, chkHarmInterharm, chkSupraharmonics;
        public ComboBoxEdit cmbHarmOrder;
        public CheckedListBoxControl chkPlugins;

        public CheckEdit cJaltaroGraphs, cJaltaroDetails, cElmDetailGraph, cElmDetailTable;
        public SpinEdit sedit_MaxRow;
        public RadioGroup rgJaltaroDS;
        public CheckedListBoxControl chkBoxType, chkBoxEnergy;

        public SpinEdit sePQtimeInterval;
        public ComboBoxEdit cPQDataSource, cbDISDIPZero;
        public CheckEdit cPQconfig, cPQShowDescription, cbShowDISDIP, chkShowZeroDD;
        public RadioButton rPQNone, rPQNonCompliant, rPQAll;
        public GridControl gridPercentil;
        public CheckedListBoxControl chkPQFlags;

        public CheckEdit chkArchivesGraphs, chkArchivesTable, chkSummary, chkDetails, chkExplanatoryNotes, chkDeviceImages,
            chkSummaryAllIntervals, chkDetailsIntervals, chkConfigs;
        public CheckedListBoxControl chkArchives;

        /// <summary>The user chose OK.</summary>
        public bool OK;
        /// <summary>The window was closed.</summary>
        public bool isClosed;
        /// <summary>Every page takes part, whatever its check box.</summary>
        public bool ShowAll;

        readonly List<ReportPage> pages;
        readonly List<SmpMeasNameDB> records;
        /// <summary>
        /// Maps each tab page built by AddPage to its participation check box. The setting property
        /// keys these by tab caption, so two pages with one caption get the same stored state.
        /// </summary>
        readonly Dictionary<XtraTabPage, CheckEdit> pageChecks = new Dictionary<XtraTabPage, CheckEdit>();
        ProgressBarControl marquee;
        SimpleButton bSave;
        SaveChanges saveChanges;
        SaveChangesN saveChangesN;
        ComboBoxEdit cbTemplate;
        /// <summary>
        /// Bound to gridPercentil, so grid edits change these rows directly; the setting getter
        /// hands out this same object, not a copy.
        /// </summary>
        SettingReport.PQSet pqSet = new SettingReport.PQSet();
        SettingReport.RepXSetting repXSetting;

        public MainInputForm(List<ReportPage> pages, List<SmpMeasNameDB> records, List<PluginInfo> plugins)
        {
            // A null page list becomes empty, so the loops here, in GetET and in setting need no
            // null checks.
            this.pages = pages ?? new List<ReportPage>();
            this.records = records;
            InitializeComponent();
            // Each item's value is the plugin type's full name when Plugin is set, otherwise its
            // Name; every item starts checked.
            if (plugins != null)
                foreach (PluginInfo p in plugins)
                    chkPlugins.Items.Add(new CheckedListBoxItem(new StringLocal(p.Plugin != null ? p.Plugin.FullName : p.Name, p.Name), true));
            foreach (ReportPage rp in this.pages)
            {
                XtraTabPage tp = AddPage(rp.caption);
                rp.parentTab = tp;
                rp.Dock = DockStyle.Fill;
                tp.Controls.Add(rp);
                // A page whose stored setting fails to load or refresh is logged and still shown,
                // so one failing page does not stop the window from opening.
                try
                {
                    rp.LoadSetting();
                    rp.RefreshUI();
                }
                catch (Exception ex)
                {
                    Zapamatuj.LogException(ex);
                }
            }
            gridPercentil.DataSource = pqSet.PercentileSet;
        }

        /// <summary>The setting types of the report pages, for reading stored settings.</summary>
        public Type[] GetET()
        {
            // Collects each distinct setting type once; a page with a null setting adds nothing.
            List<Type> l = new List<Type>();
            foreach (ReportPage rp in pages)
                if (rp.setting != null && !l.Contains(rp.setting.GetType()))
                    l.Add(rp.setting.GetType());
            return l.ToArray();
        }

        public SettingReport setting
        {
            get
            {
                // Reading this property has side effects: every page runs Save(false), and the
                // archive overview is reloaded through RegENVIS instead of being taken from
                // chkArchives.
                SettingReport s = new SettingReport();
                s.ExtraTypes = GetET();
                foreach (Control c in AllControls(this))
                {
                    string v = GetValue(c);
                    // Controls with no Name, such as the check boxes made by AddPage, or of an
                    // unhandled type are skipped; the page check boxes are stored by caption
                    // below.
                    if (v != null && !string.IsNullOrEmpty(c.Name))
                        s.Values.Add(new SettingReport.ControlValue() { Name = c.Name, Value = v });
                }
                foreach (KeyValuePair<XtraTabPage, CheckEdit> p in pageChecks)
                    if (p.Value.Checked)
                        s.CheckedPages.Add(p.Key.Text);
                foreach (SmpArchiveTypes a in GetSelectedArchives(CheckState.Checked))
                    s.Archives.Add(a.ToString());
                foreach (ReportPage rp in pages)
                {
                    rp.Save(false);
                    if (rp.setting != null)
                        s.Pages.Add(rp.setting);
                }
                s.Interval = intervalPanel1.setting;
                s.archiveOverview.Load();
                s.pqSet = pqSet;
                s.repXSetting = repXSetting;
                return s;
            }
            set
            {
                // Null leaves the window as it is. Values are matched by control name, so a
                // renamed control loses its stored state and unknown names are ignored; a later
                // duplicate name overwrites an earlier one.
                if (value == null)
                    return;
                Dictionary<string, string> vals = new Dictionary<string, string>();
                foreach (SettingReport.ControlValue v in value.Values)
                    vals[v.Name] = v.Value;
                foreach (Control c in AllControls(this))
                {
                    string v;
                    if (!string.IsNullOrEmpty(c.Name) && vals.TryGetValue(c.Name, out v))
                        SetValue(c, v);
                }
                foreach (KeyValuePair<XtraTabPage, CheckEdit> p in pageChecks)
                    p.Value.Checked = value.CheckedPages.Contains(p.Key.Text);
                // An empty archive list leaves the current check states alone instead of
                // unchecking every archive.
                if (value.Archives.Count > 0)
                    foreach (CheckedListBoxItem i in chkArchives.Items)
                        i.CheckState = value.Archives.Contains(i.Value.ToString()) ? CheckState.Checked : CheckState.Unchecked;
                // A stored PageSetup goes to each page whose current setting has exactly the same
                // type; pages with a null setting are skipped.
                foreach (ReportPage rp in pages)
                    foreach (PageSetup ps in value.Pages)
                        if (rp.setting != null && ps.GetType() == rp.setting.GetType())
                        {
                            rp.setting = ps;
                            rp.RefreshUI();
                        }
                // The grid is rebound because it would otherwise keep showing the old rows.
                if (value.pqSet != null)
                {
                    pqSet = value.pqSet;
                    gridPercentil.DataSource = pqSet.PercentileSet;
                }
                repXSetting = value.repXSetting;
                if (value.Interval != null)
                {
                    // The stored bounds are converted to UTC before the range is built.
                    intervalPanel1.SetInterval(new QUADETOR.Types.DateRange(value.Interval.DateFromR.ToUniversalTime(), value.Interval.DateToR.ToUniversalTime()));
                }
            }
        }

        /// <summary>
        /// Depth-first, with each parent before its children. It does not descend into ReportPage
        /// or IntervalPanel, whose contents travel through rp.setting and Interval, so their inner
        /// controls never enter Values.
        /// </summary>
        static IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control ch in c.Controls)
            {
                yield return ch;
                if (!(ch is ReportPage) && !(ch is IntervalPanel))
                    foreach (Control g in AllControls(ch))
                        yield return g;
            }
        }

        /// <summary>
        /// The order of the type tests matters: SpinEdit, ComboBoxEdit and MemoEdit derive from
        /// TextEdit, so the TextEdit test must stay last. A combo with items stores its index
        /// (cmbHarmOrder, with items 2 to 50, stores "48" for order 50), and one without items
        /// stores its text. A check list stores one flag per item, e.g. "1,0,1".
        /// </summary>
        static string GetValue(Control c)
        {
            if (c is CheckEdit) return ((CheckEdit)c).Checked ? "1" : "0";
            if (c is RadioButton) return ((RadioButton)c).Checked ? "1" : "0";
            if (c is SpinEdit) return ((SpinEdit)c).Value.ToString(CultureInfo.InvariantCulture);
            if (c is RadioGroup) return ((RadioGroup)c).SelectedIndex.ToString(CultureInfo.InvariantCulture);
            if (c is ComboBoxEdit) return ((ComboBoxEdit)c).Properties.Items.Count > 0 ? ((ComboBoxEdit)c).SelectedIndex.ToString(CultureInfo.InvariantCulture) : c.Text;
            if (c is CheckedListBoxControl)
            {
                List<string> l = new List<string>();
                foreach (CheckedListBoxItem i in ((CheckedListBoxControl)c).Items)
                    l.Add(i.CheckState == CheckState.Checked ? "1" : "0");
                return string.Join(",", l.ToArray());
            }
            if (c is TextEdit) return c.Text;
            return null;
        }

        /// <summary>
        /// Tests types in the same order as GetValue. Text that does not parse leaves a SpinEdit or
        /// RadioGroup unchanged. A check list takes flags by position up to the shorter length, so
        /// items beyond the stored text keep their state.
        /// </summary>
        static void SetValue(Control c, string v)
        {
            if (c is CheckEdit) ((CheckEdit)c).Checked = v == "1";
            else if (c is RadioButton) ((RadioButton)c).Checked = v == "1";
            else if (c is SpinEdit) { decimal d; if (decimal.TryParse(v, NumberStyles.Number, CultureInfo.InvariantCulture, out d)) ((SpinEdit)c).Value = d; }
            else if (c is RadioGroup) { int i; if (int.TryParse(v, out i)) ((RadioGroup)c).SelectedIndex = i; }
            else if (c is ComboBoxEdit)
            {
                int i;
                if (((ComboBoxEdit)c).Properties.Items.Count > 0 && int.TryParse(v, out i)) ((ComboBoxEdit)c).SelectedIndex = i;
                else c.Text = v;
            }
            else if (c is CheckedListBoxControl)
            {
                string[] s = v.Split(',');
                CheckedListBoxItemCollection items = ((CheckedListBoxControl)c).Items;
                for (int i = 0; i < s.Length && i < items.Count; i++)
                    items[i].CheckState = s[i] == "1" ? CheckState.Checked : CheckState.Unchecked;
            }
            else if (c is TextEdit) c.Text = v;
        }

        /// <summary>Whether the page takes part; def for a page that has no check box.</summary>
        public bool IsPageChecked(XtraTabPage page, bool def = true)
        {
            CheckEdit c;
            // Only pages built by AddPage have a check box, so def applies to null and to any
            // other page.
            if (page == null || !pageChecks.TryGetValue(page, out c))
                return def;
            return c.Checked;
        }

        /// <summary>
        /// Does nothing for a page without a check box.
        /// </summary>
        public void CheckPage(XtraTabPage page, bool check)
        {
            CheckEdit c;
            if (page != null && pageChecks.TryGetValue(page, out c))
                c.Checked = check;
        }

        /// <summary>The archives offered in the archive overview; show[i] checks archives[i].</summary>
        public void SetArchives(List<SmpArchiveTypes> archives, List<bool> show)
        {
            // Items carry the enum values themselves, which GetSelectedArchives casts back; a show
            // list shorter than archives leaves the remaining items unchecked.
            chkArchives.Items.Clear();
            for (int i = 0; i < archives.Count; i++)
                chkArchives.Items.Add(new CheckedListBoxItem(archives[i], i < show.Count && show[i]));
        }

        /// <summary>
        /// Only exact matches count, so asking for Checked skips indeterminate items.
        /// </summary>
        public List<SmpArchiveTypes> GetSelectedArchives(CheckState state)
        {
            List<SmpArchiveTypes> l = new List<SmpArchiveTypes>();
            foreach (CheckedListBoxItem i in chkArchives.Items)
                if (i.CheckState == state)
                    l.Add((SmpArchiveTypes)i.Value);
            return l;
        }

        /// <summary>Offers Save, which hands the settings to saveChanges under the description desc.</summary>
        public void SetSaveChanges(string desc, SaveChanges saveChanges)
        {
            // Save is shown only when a callback is given; desc is appended to the window caption.
            this.saveChanges = saveChanges;
            bSave.Visible = saveChanges != null;
            if (!string.IsNullOrEmpty(desc))
                Text = Text + " - " + desc;
        }

        /// <summary>The report template chosen (null: the built-in report).</summary>
        public UniDataStore.Group ReportType
        {
            // The empty first item is not a Group, so selecting it gives null.
            get { return cbTemplate.SelectedItem as UniDataStore.Group; }
        }

        /// <summary>Offers the stored report templates besides the built-in report.</summary>
        public void SetAvailableTemplates(UniDataStore.Group[] templates)
        {
            // Item 0 is the empty built-in choice and is selected, so ReportType starts as null.
            cbTemplate.Properties.Items.Clear();
            cbTemplate.Properties.Items.Add("");
            if (templates != null)
                foreach (UniDataStore.Group g in templates)
                    cbTemplate.Properties.Items.Add(g);
            cbTemplate.SelectedIndex = 0;
            cbTemplate.Visible = true;
        }

        /// <summary>
        /// The window edits the stored report setting at path (id reportSetId, template the
        /// template it uses): Save hands the settings text to saveChanges.
        /// </summary>
        public void SetEreporter(string path, Guid reportSetId, SaveChangesN saveChanges, UniDataStore ds, UniDataStore.Group template)
        {
            // The template is looked up only among items already in cbTemplate, so
            // SetAvailableTemplates must run first. Matching is by ID, and when nothing matches
            // the current choice stays.
            saveChangesN = saveChanges;
            bSave.Visible = saveChanges != null;
            if (!string.IsNullOrEmpty(path))
                Text = Text + " - " + path;
            if (template != null)
                foreach (object o in cbTemplate.Properties.Items)
                    if (o is UniDataStore.Group && ((UniDataStore.Group)o).ID == template.ID)
                        cbTemplate.SelectedItem = o;
        }

        /// <summary>
        /// Save has no DialogResult, so the window stays open. The first callback gets the setting
        /// object. The second gets it as UTF-8 XML with the chosen template's ID, or null for the
        /// built-in report, and nothing is sent when the XML cannot be built.
        /// </summary>
        void bSave_Click(object sender, EventArgs e)
        {
            if (saveChanges != null)
                saveChanges(this, setting, false);
            if (saveChangesN != null)
            {
                string xml = setting.SaveToString();
                if (xml == null)
                    return;
                UniDataStore.Group t = ReportType;
                Guid id;
                saveChangesN(this, System.Text.Encoding.UTF8.GetBytes(xml), t == null ? null : new Guid[] { t.ID }, BtnTypeE.Save, out id);
            }
        }

        /// <summary>Runs (or stops) the busy bar while the data range is read.</summary>
        public void Marquee(bool run)
        {
            marquee.Visible = run;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Set before the base call, so FormClosed handlers already see it.
            isClosed = true;
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Each added page starts with a checked box docked at its top, so a new page takes part
        /// until it is unchecked.
        /// </summary>
        XtraTabPage AddPage(string caption)
        {
            XtraTabPage tp = new XtraTabPage();
            tp.Text = caption;
            CheckEdit c = new CheckEdit();
            c.Text = caption;
            c.Checked = true;
            c.Dock = DockStyle.Top;
            tp.Controls.Add(c);
            pageChecks[tp] = c;
            tabs.TabPages.Add(tp);
            return tp;
        }

        /// <summary>
        /// name is the key under which GetValue and SetValue store this control's state; a null
        /// text keeps the control's own text.
        /// </summary>
        static T Add<T>(Control parent, T c, string name, string text) where T : Control
        {
            c.Name = name;
            if (text != null)
                c.Text = text;
            c.Width = 300;
            parent.Controls.Add(c);
            return c;
        }

        static FlowLayoutPanel Flow(XtraTabPage tp)
        {
            FlowLayoutPanel f = new FlowLayoutPanel();
            f.Dock = DockStyle.Fill;
            f.FlowDirection = FlowDirection.TopDown;
            f.AutoScroll = true;
            f.WrapContents = false;
            tp.Controls.Add(f);
            // BringToFront puts the panel first in z-order, so it is docked last and fills the
            // space below the page's top-docked check box.
            f.BringToFront();
            return f;
        }

        /// <summary>
        /// Pages are built in tab order. Controls added to the form later are docked first, so the
        /// buttons take the bottom, intervalPanel1 the top and pMain the rest. OK both sets OK and
        /// closes the window through its DialogResult, and Cancel also serves as the Esc button.
        /// </summary>
        void InitializeComponent()
        {
            SuspendLayout();
            Name = "MainInputForm";
            Text = global::Resources.GlobalTR.Report;
            ClientSize = new Size(900, 640);

            intervalPanel1 = new IntervalPanel();
            intervalPanel1.Name = "intervalPanel1";
            intervalPanel1.RegKey = "Reports";
            intervalPanel1.Dock = DockStyle.Top;
            intervalPanel1.Height = 200;

            Panel pMain = new Panel() { Dock = DockStyle.Fill };
            Panel pTabs = new Panel() { Dock = DockStyle.Fill };
            tabs = new XtraTabControl() { Dock = DockStyle.Fill };
            pTabs.Controls.Add(tabs);
            pMain.Controls.Add(pTabs);

            xtraTabHeader = AddPage(global::Resources.GlobalTR.Header);
            FlowLayoutPanel f = Flow(xtraTabHeader);
            cbTemplate = Add(f, new ComboBoxEdit(), "cbTemplate", null);
            cbTemplate.Visible = false;
            tHeaderText = Add(f, new TextEdit(), "tHeaderText", "");
            teHeaderSubtitle = Add(f, new TextEdit(), "teHeaderSubtitle", "");
            meHeaderName = Add(f, new MemoEdit(), "meHeaderName", "");
            mHeaderDescription = Add(f, new MemoEdit(), "mHeaderDescription", "");
            chkHeaderCreationTime = Add(f, new CheckEdit(), "chkHeaderCreationTime", "Creation time");
            chkHeaderDataSource = Add(f, new CheckEdit(), "chkHeaderDataSource", "Data source");
            chkHeaderInterval = Add(f, new CheckEdit(), "chkHeaderInterval", global::Resources.GlobalTR.Interval);
            chkAbbreviations = Add(f, new CheckEdit(), "chkAbbreviations", "Abbreviations");

            xtraTabStatAnalysis = AddPage("Statistic analysis");
            f = Flow(xtraTabStatAnalysis);
            chkStatAVoltage = Add(f, new CheckEdit(), "chkStatAVoltage", "Voltage");
            chkStatACurrent = Add(f, new CheckEdit(), "chkStatACurrent", "Current");
            chkStatAPower = Add(f, new CheckEdit(), "chkStatAPower", "Power");
            chkStatAOther = Add(f, new CheckEdit(), "chkStatAOther", "Other");
            chkStatAAC = Add(f, new CheckEdit(), "chkStatAAC", "AC");
            chkStatADC = Add(f, new CheckEdit(), "chkStatADC", "DC");
            chkHarmEnabled = Add(f, new CheckEdit(), "chkHarmEnabled", "Harmonics");
            chkHarmSude = Add(f, new CheckEdit(), "chkHarmSude", "Even harmonics");
            cmbHarmOrder = Add(f, new ComboBoxEdit(), "cmbHarmOrder", null);
            for (int i = 2; i <= 50; i++)
                cmbHarmOrder.Properties.Items.Add(i);
            cmbHarmOrder.SelectedIndex = cmbHarmOrder.Properties.Items.Count - 1;
            chkHarmInterharm = Add(f, new CheckEdit(), "chkHarmInterharm", "Interharmonics");
            chkSupraharmonics = Add(f, new CheckEdit(), "chkSupraharmonics", "Supraharmonics");
            chkPlugins = Add(f, new CheckedListBoxControl(), "chkPlugins", null);
            chkPlugins.Height = 120;

            xtraTabEnergy = AddPage("Energy");
            f = Flow(xtraTabEnergy);
            chkBoxType = Add(f, new CheckedListBoxControl(), "chkBoxType", null);
            chkBoxType.Items.AddRange(new object[] { "3 phase", "Tariffs", "Phases" });
            chkBoxType.Height = 60;
            chkBoxEnergy = Add(f, new CheckedListBoxControl(), "chkBoxEnergy", null);
            chkBoxEnergy.Items.AddRange(new object[] { "Active energy", "Reactive energy" });
            chkBoxEnergy.Height = 44;
            cJaltaroGraphs = Add(f, new CheckEdit(), "cJaltaroGraphs", "Graphs");
            cJaltaroDetails = Add(f, new CheckEdit(), "cJaltaroDetails", "Details");
            cElmDetailGraph = Add(f, new CheckEdit(), "cElmDetailGraph", "Detail graph");
            cElmDetailTable = Add(f, new CheckEdit(), "cElmDetailTable", "Detail table");
            sedit_MaxRow = Add(f, new SpinEdit(), "sedit_MaxRow", null);
            sedit_MaxRow.Value = 1000;
            rgJaltaroDS = Add(f, new RadioGroup(), "rgJaltaroDS", null);
            rgJaltaroDS.Properties.Items.Add(new RadioGroupItem(0, "Profile"));
            rgJaltaroDS.Properties.Items.Add(new RadioGroupItem(1, "Electricity meter"));
            rgJaltaroDS.SelectedIndex = 0;

            xtraTabPQSet = AddPage("PQ");
            f = Flow(xtraTabPQSet);
            sePQtimeInterval = Add(f, new SpinEdit(), "sePQtimeInterval", null);
            sePQtimeInterval.Value = 7;
            cPQDataSource = Add(f, new ComboBoxEdit(), "cPQDataSource", null);
            cPQDataSource.Properties.Items.AddRange(new object[] { "PQ", "Main archive" });
            cPQDataSource.SelectedIndex = 0;
            cPQconfig = Add(f, new CheckEdit(), "cPQconfig", "User configuration");
            rPQNone = Add(f, new RadioButton(), "rPQNone", "No harmonics");
            rPQNonCompliant = Add(f, new RadioButton(), "rPQNonCompliant", "Non-compliant harmonics");
            rPQAll = Add(f, new RadioButton(), "rPQAll", "All harmonics");
            rPQAll.Checked = true;
            cPQShowDescription = Add(f, new CheckEdit(), "cPQShowDescription", "Description");
            cbShowDISDIP = Add(f, new CheckEdit(), "cbShowDISDIP", "DIS/DIP");
            cbDISDIPZero = Add(f, new ComboBoxEdit(), "cbDISDIPZero", "");
            chkShowZeroDD = Add(f, new CheckEdit(), "chkShowZeroDD", "Empty DIS/DIP");
            chkPQFlags = Add(f, new CheckedListBoxControl(), "chkPQFlags", null);
            chkPQFlags.Height = 60;
            gridPercentil = Add(f, new GridControl(), "gridPercentil", null);
            gridPercentil.Height = 160;

            xtraTabArchiveOverview = AddPage("Archives");
            f = Flow(xtraTabArchiveOverview);
            chkArchivesGraphs = Add(f, new CheckEdit(), "chkArchivesGraphs", "Graphs");
            chkArchivesTable = Add(f, new CheckEdit(), "chkArchivesTable", "Table");
            chkSummary = Add(f, new CheckEdit(), "chkSummary", "Summary");
            chkDetails = Add(f, new CheckEdit(), "chkDetails", "Details");
            chkExplanatoryNotes = Add(f, new CheckEdit(), "chkExplanatoryNotes", "Explanatory notes");
            chkDeviceImages = Add(f, new CheckEdit(), "chkDeviceImages", "Device images");
            chkSummaryAllIntervals = Add(f, new CheckEdit(), "chkSummaryAllIntervals", "Summary of all intervals");
            chkDetailsIntervals = Add(f, new CheckEdit(), "chkDetailsIntervals", "Details by intervals");
            chkConfigs = Add(f, new CheckEdit(), "chkConfigs", "Configurations");
            chkArchives = Add(f, new CheckedListBoxControl(), "chkArchives", null);
            chkArchives.Height = 160;

            FlowLayoutPanel buttons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            SimpleButton bCancel = new SimpleButton() { Text = global::Resources.GlobalTR.Cancel, DialogResult = DialogResult.Cancel };
            SimpleButton bOK = new SimpleButton() { Text = "OK", DialogResult = DialogResult.OK };
            bSave = new SimpleButton() { Text = global::Resources.GlobalTR.Save, Visible = false };
            marquee = new ProgressBarControl() { Width = 200, Visible = false };
            bOK.Click += delegate { OK = true; };
            bSave.Click += bSave_Click;
            buttons.Controls.AddRange(new Control[] { bCancel, bOK, bSave, marquee });
            CancelButton = bCancel;

            Controls.Add(pMain);
            Controls.Add(intervalPanel1);
            Controls.Add(buttons);
            ResumeLayout(false);
        }
    }

    /// <summary>The preview of a built report: its print control, the toolbar of its bar manager and the page width.</summary>
    public class ReportPanel : XtraUserControl
    {
        public PrintControl printControl;
        public BarManager barManager;
        /// <summary>
        /// Uses the same units as printControl.Width, because ZoomToPage divides by it.
        /// </summary>
        public float PageWidth;

        public ReportPanel()
        {
            printControl = new PrintControl();
            printControl.Dock = DockStyle.Fill;
            Controls.Add(printControl);
        }

        /// <summary>Zooms so that the page width fills the panel.</summary>
        public void ZoomToPage()
        {
            // Both values must be positive; e.g. a control 900 wide and a PageWidth of 450 gives a
            // Zoom of 2.
            if (PageWidth > 0 && printControl.Width > 0)
                printControl.Zoom = printControl.Width / PageWidth;
        }
    }
}
