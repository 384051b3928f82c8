/*
 * Shows device settings structures on tabs, one editable grid per structure, and writes each
 * edited cell straight back into the structure object. StructurePanel owns the tab control and the
 * show and replace steps; each subclass keeps its structures in public fields, lists the ones to
 * show through Shown and, in Take, picks by runtime type which field a loaded structure replaces.
 * ConfigManager only carries a set of structures: IO_ContoGUI passes each non-null one to Take and
 * then rebuilds every tab. A subclass constructor must assign its fields before it calls
 * ShowStructures, because Shown reads those fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// The settings structures a configuration window works on, one file each when saved or
    /// loaded (con holds them in the order Set was given them).
    /// </summary>
    public class ConfigManager
    {
        /// <summary>
        /// Starts as an empty array, so code that loops over con never meets null before Set is
        /// called.
        /// </summary>
        public QuadetorStructure[] con = new QuadetorStructure[0];

        /// <summary>
        /// Stores the caller's array itself rather than a copy, so later changes to its elements
        /// show through con.
        /// </summary>
        public void Set(params QuadetorStructure[] structures)
        {
            // Calling Set(null) leaves an empty array; calling Set() with no arguments also gives
            // an empty array through params.
            con = structures ?? new QuadetorStructure[0];
        }
    }

    /// <summary>
    /// A settings panel of a classic device: one tab per structure, its values listed by name.
    /// An edited value is written into the structure at once. IO_ContoGUI shows structures loaded
    /// from files in place of those of the same type.
    /// </summary>
    public abstract class StructurePanel : XtraUserControl
    {
        /// <summary>
        /// Holds one page per shown structure; ShowStructures rebuilds all of its pages each time
        /// it runs.
        /// </summary>
        XtraTabControl tabs;
        /// <summary>
        /// Passed negated to each grid, so true gives grids whose values cannot be edited.
        /// </summary>
        protected bool ReadOnly;

        /// <summary>
        /// Does not call ShowStructures itself: the base constructor runs before the subclass
        /// constructor body, so the subclass fields would still be null and every tab would be
        /// skipped.
        /// </summary>
        protected StructurePanel(bool ReadOnly)
        {
            this.ReadOnly = ReadOnly;
            tabs = new XtraTabControl();
            tabs.Dock = DockStyle.Fill;
            Controls.Add(tabs);
            Size = new System.Drawing.Size(600, 480);
        }

        /// <summary>The structures shown, one tab each; null ones are left out.</summary>
        protected abstract QuadetorStructure[] Shown { get; }

        /// <summary>Takes a structure loaded from a file in place of the shown one of its type.</summary>
        protected abstract void Take(QuadetorStructure s);

        /// <summary>
        /// Clears the pages before adding new ones, so repeated calls replace the tabs rather than
        /// append to them.
        /// </summary>
        protected void ShowStructures()
        {
            tabs.TabPages.Clear();
            foreach (QuadetorStructure s in Shown)
            {
                // A null structure gets no tab; for example, an SmpConfigPanel built with a null
                // modem string shows only the SmpConfig tab.
                if (s == null)
                    continue;
                SettingFormManaged.StructureGrid grid = new SettingFormManaged.StructureGrid(s, !ReadOnly);
                grid.Dock = DockStyle.Fill;
                // The grid is declared inside the loop, so each handler captures its own grid, and
                // every changed cell is applied to that tab's structure immediately.
                grid.CellValueChanged += delegate { grid.Apply(); };
                XtraTabPage page = new XtraTabPage();
                // The title is the runtime class name, so two shown structures of the same type
                // would get the same title.
                page.Text = s.GetType().Name;
                page.Controls.Add(grid);
                tabs.TabPages.Add(page);
            }
        }

        /// <summary>
        /// A null manager is ignored and nothing is redrawn. Types the panel does not handle leave
        /// its fields unchanged, and when two loaded structures share a type the later one wins
        /// because Take overwrites. The tabs are rebuilt afterwards so that the replaced objects
        /// are the ones edited.
        /// </summary>
        public void IO_ContoGUI(ConfigManager con)
        {
            if (con == null)
                return;
            foreach (QuadetorStructure s in con.con)
                if (s != null)
                    Take(s);
            ShowStructures();
        }
    }

    public class SmpConfigPanel : StructurePanel
    {
        public SmpConfig config;
        public SmpIdentify identify;
        public SmpModemInitString modemInitString;
        public DeviceUrl deviceUrl;

        public SmpConfigPanel(SmpIdentify ident, SmpConfig cfg, SmpModemInitString modem, DeviceUrl devurl, bool ReadOnly) : base(ReadOnly)
        {
            identify = ident;
            config = cfg;
            modemInitString = modem;
            deviceUrl = devurl;
            ShowStructures();
        }

        /// <summary>
        /// identify and deviceUrl are held but never shown; Take still replaces identify, so a
        /// loaded SmpIdentify is kept without getting a tab.
        /// </summary>
        protected override QuadetorStructure[] Shown { get { return new QuadetorStructure[] { config, modemInitString }; } }

        protected override void Take(QuadetorStructure s)
        {
            // A structure of any other type, including DeviceUrl, leaves all fields as they were.
            if (s is SmpConfig) config = (SmpConfig)s;
            else if (s is SmpModemInitString) modemInitString = (SmpModemInitString)s;
            else if (s is SmpIdentify) identify = (SmpIdentify)s;
        }
    }

    public class SmpArcConfigPanel : StructurePanel
    {
        public SmpArcConfig arcConfig;
        public SmpNotebook notebook;
        public SmpIdentify identify;

        public SmpArcConfigPanel(SmpArcConfig cfg, SmpNotebook note, SmpIdentify ident, bool ReadOnly) : base(ReadOnly)
        {
            arcConfig = cfg;
            notebook = note;
            identify = ident;
            ShowStructures();
        }

        /// <summary>
        /// identify is neither shown nor replaced by Take; only arcConfig and notebook change when
        /// files are loaded.
        /// </summary>
        protected override QuadetorStructure[] Shown { get { return new QuadetorStructure[] { arcConfig, notebook }; } }

        protected override void Take(QuadetorStructure s)
        {
            if (s is SmpArcConfig) arcConfig = (SmpArcConfig)s;
            else if (s is SmpNotebook) notebook = (SmpNotebook)s;
        }
    }

    public class SmpInstallConfigPanel : StructurePanel
    {
        public SmpInstallConfig installConfig;
        public SmpIdentify identify;

        public SmpInstallConfigPanel(SmpIdentify ident, SmpInstallConfig cfg, bool ReadOnly) : base(ReadOnly)
        {
            identify = ident;
            installConfig = cfg;
            ShowStructures();
        }

        /// <summary>
        /// One tab at most; identify is only held and is never replaced by Take.
        /// </summary>
        protected override QuadetorStructure[] Shown { get { return new QuadetorStructure[] { installConfig }; } }

        protected override void Take(QuadetorStructure s)
        {
            if (s is SmpInstallConfig) installConfig = (SmpInstallConfig)s;
        }
    }

    public class SmpOutputConfigPanel : StructurePanel
    {
        public SmpOutputConfig outputConfig;
        public SmpIdentify identify;

        public SmpOutputConfigPanel(SmpIdentify ident, SmpOutputConfig cfg, bool ReadOnly) : base(ReadOnly)
        {
            identify = ident;
            outputConfig = cfg;
            ShowStructures();
        }

        /// <summary>
        /// One tab at most; identify is only held and is never replaced by Take.
        /// </summary>
        protected override QuadetorStructure[] Shown { get { return new QuadetorStructure[] { outputConfig }; } }

        protected override void Take(QuadetorStructure s)
        {
            if (s is SmpOutputConfig) outputConfig = (SmpOutputConfig)s;
        }
    }

    /// <summary>Electricity-meter settings: the meter (JaltaroConfig) and the device settings it goes with (Config).</summary>
    public class SmpJaltaroConfigPanel : StructurePanel
    {
        public SmpElectricityMeterConfig JaltaroConfig;
        public SmpConfig Config;
        public SmpIdentify identify;

        public SmpJaltaroConfigPanel(SmpIdentify ident, SmpElectricityMeterConfig elcfg, SmpConfig cfg, bool ReadOnly) : base(ReadOnly)
        {
            identify = ident;
            JaltaroConfig = elcfg;
            Config = cfg;
            ShowStructures();
        }

        /// <summary>
        /// Two tabs, meter settings first; Take keeps each of them by its own type.
        /// </summary>
        protected override QuadetorStructure[] Shown { get { return new QuadetorStructure[] { JaltaroConfig, Config }; } }

        protected override void Take(QuadetorStructure s)
        {
            if (s is SmpElectricityMeterConfig) JaltaroConfig = (SmpElectricityMeterConfig)s;
            else if (s is SmpConfig) Config = (SmpConfig)s;
        }
    }

    public class SmyJaltaroConfigPanel : StructurePanel
    {
        public QUADETOR.Structures.SMY_Z.SmyzJaltaroTarif conf;

        public SmyJaltaroConfigPanel(QUADETOR.Structures.SMY_Z.SmyzJaltaroTarif cfg, bool ReadOnly) : base(ReadOnly)
        {
            conf = cfg;
            ShowStructures();
        }

        protected override QuadetorStructure[] Shown { get { return new QuadetorStructure[] { conf }; } }

        protected override void Take(QuadetorStructure s)
        {
            if (s is QUADETOR.Structures.SMY_Z.SmyzJaltaroTarif) conf = (QUADETOR.Structures.SMY_Z.SmyzJaltaroTarif)s;
        }
    }

    /// <summary>Installation of an SMC/Comar device.</summary>
    public class SMCInstalPanel : StructurePanel
    {
        public QUADETOR.Structures.Comar.SMCconfig con;

        public SMCInstalPanel(QUADETOR.Structures.Comar.SMCconfig cfg, bool ReadOnly) : base(ReadOnly)
        {
            con = cfg;
            ShowStructures();
        }

        /// <summary>
        /// One tab; a loaded SMCconfig replaces con, and any other type is dropped.
        /// </summary>
        protected override QuadetorStructure[] Shown { get { return new QuadetorStructure[] { con }; } }

        protected override void Take(QuadetorStructure s)
        {
            if (s is QUADETOR.Structures.Comar.SMCconfig) con = (QUADETOR.Structures.Comar.SMCconfig)s;
        }
    }
}

namespace QUADETOR.GUILib.settings_forms
{
    using QUADETOR.Structures.SMY_Z;

    public class SmyInsallConfigPanel : StructurePanel
    {
        public SmyzConfig installConfig;

        public SmyInsallConfigPanel(SmyzConfig cfg, bool ReadOnly) : base(ReadOnly)
        {
            installConfig = cfg;
            ShowStructures();
        }

        /// <summary>
        /// One tab; a loaded SmyzConfig replaces installConfig.
        /// </summary>
        protected override QuadetorStructure[] Shown { get { return new QuadetorStructure[] { installConfig }; } }

        protected override void Take(QuadetorStructure s)
        {
            if (s is SmyzConfig) installConfig = (SmyzConfig)s;
        }
    }

    public class SmyOutputConfigPanel : StructurePanel
    {
        public SmyzOutputConfig conf;
        public SmpIdentify identify;

        public SmyOutputConfigPanel(SmyzOutputConfig cfg, SmpIdentify ident, bool ReadOnly) : base(ReadOnly)
        {
            conf = cfg;
            identify = ident;
            ShowStructures();
        }

        /// <summary>
        /// Only conf is shown; identify is held but not replaced by Take.
        /// </summary>
        protected override QuadetorStructure[] Shown { get { return new QuadetorStructure[] { conf }; } }

        protected override void Take(QuadetorStructure s)
        {
            if (s is SmyzOutputConfig) conf = (SmyzOutputConfig)s;
        }
    }

    /// <summary>Archive settings of an SMY/SMZ meter (its status structure) and the notebook beside them.</summary>
    public class SmyArcConfigPanel : StructurePanel
    {
        public SmyzStatus conf;
        public SmpNotebook notebook;

        public SmyArcConfigPanel(SmyzStatus cfg, SmpNotebook note, bool ReadOnly) : base(ReadOnly)
        {
            conf = cfg;
            notebook = note;
            ShowStructures();
        }

        /// <summary>
        /// Up to two tabs: the status structure and then the notebook, each replaceable by a loaded
        /// structure of the same type.
        /// </summary>
        protected override QuadetorStructure[] Shown { get { return new QuadetorStructure[] { conf, notebook }; } }

        protected override void Take(QuadetorStructure s)
        {
            if (s is SmyzStatus) conf = (SmyzStatus)s;
            else if (s is SmpNotebook) notebook = (SmpNotebook)s;
        }
    }

    public class SmlmnConfigPanel : StructurePanel
    {
        public QUADETOR.Structures.SML_M_N.SmlmnConfig Config;
        public CIdentification identification;

        /// <summary>
        /// Always built editable, because base(false) is fixed here; identification is held but
        /// never shown or replaced.
        /// </summary>
        public SmlmnConfigPanel(QUADETOR.Structures.SML_M_N.SmlmnConfig cfg, CIdentification ident) : base(false)
        {
            Config = cfg;
            identification = ident;
            ShowStructures();
        }

        protected override QuadetorStructure[] Shown { get { return new QuadetorStructure[] { Config }; } }

        protected override void Take(QuadetorStructure s)
        {
            if (s is QUADETOR.Structures.SML_M_N.SmlmnConfig) Config = (QUADETOR.Structures.SML_M_N.SmlmnConfig)s;
        }
    }

    public class NovarConfigPanel : StructurePanel
    {
        public QUADETOR.Structures.Novar.NovConfig Config;
        public SmpIdentify identify;

        /// <summary>
        /// Always built editable, because base(false) is fixed here; identify is held but never
        /// shown or replaced.
        /// </summary>
        public NovarConfigPanel(QUADETOR.Structures.Novar.NovConfig cfg, SmpIdentify ident) : base(false)
        {
            Config = cfg;
            identify = ident;
            ShowStructures();
        }

        protected override QuadetorStructure[] Shown { get { return new QuadetorStructure[] { Config }; } }

        protected override void Take(QuadetorStructure s)
        {
            if (s is QUADETOR.Structures.Novar.NovConfig) Config = (QUADETOR.Structures.Novar.NovConfig)s;
        }
    }

    /// <summary>Inputs and outputs of an SMC/Comar device.</summary>
    public class SMCioPanel : StructurePanel
    {
        public QUADETOR.Structures.Comar.SMCoutput con;

        public SMCioPanel(QUADETOR.Structures.Comar.SMCoutput cfg, bool ReadOnly) : base(ReadOnly)
        {
            con = cfg;
            ShowStructures();
        }

        /// <summary>
        /// One tab; only a loaded SMCoutput replaces con.
        /// </summary>
        protected override QuadetorStructure[] Shown { get { return new QuadetorStructure[] { con }; } }

        protected override void Take(QuadetorStructure s)
        {
            if (s is QUADETOR.Structures.Comar.SMCoutput) con = (QUADETOR.Structures.Comar.SMCoutput)s;
        }
    }
}
