/*
 * Dialog for editing archive-download loops for a device. The constructor tailors the
 * ArcLoopPanel's tabs and archive choices to the device identification. The Load handler fills the
 * panel from an existing loop, and the OK handler turns the panel's generated messages into
 * RunningArcloop objects bound to the stored device URL. Callers read the result from the public
 * Arcloops field.
 */
namespace QUADETOR.GUILib
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Remoting.Message;
    using Remoting.Structures;
    using DevExpress.XtraEditors;
    using ENVIS.Model;

    public partial class ArcLoopForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Logger for exceptions caught while the panel is being prepared.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ArcLoopForm));

        /// <summary>
        /// Result of OK: one loop per message generated by the panel; it stays null until OK yields
        /// a non-null message list.
        /// </summary>
        public List<RunningArcloop> Arcloops;
        Communication.DeviceUrl url;
        RunningArcloop loop;

        public ArcLoopForm()
        {
            InitializeComponent();
            GuiHelper.AddMinimizeParent(this);
            // The OK button belongs to the panel, so its click is hooked here to collect the
            // result.
            PNL_ArcLoops.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
        }

        /// <summary>
        /// Stores the URL and loop for the later handlers, then adjusts tabs at once; ident may be
        /// null, which offers only the download and actual-data tabs.
        /// </summary>
        public ArcLoopForm(RunningArcloop loop, Communication.DeviceUrl url, SmpIdentifyDB ident) : this()
        {
            this.url = url;
            this.loop = loop;
            PreparePanel(ident);
        }

        void BtnOK_Click(object sender, System.EventArgs e)
        {
		    // GenerateMesList may return null, in which case Arcloops keeps its previous value.
		    List<Msg> l =PNL_ArcLoops.GenerateMesList();;
            if (l != null)
            {
                List<RunningArcloop> list = new List<RunningArcloop>();
                // Each message's ArcDown part becomes a loop bound to the URL given at
                // construction.
                foreach (Msg m in l)
                    list.Add(new RunningArcloop(m.bd.ArcDown, url));
                this.Arcloops=list;
            }
        }

        void ArcLoopForm_Load(object sender, EventArgs e)
        {
            // Only an existing loop is shown; it is wrapped in a Msg because SetPanel takes a
            // message, and with no loop the panel keeps its defaults.
            if (loop != null)
            {
                Msg m = new Msg();
                m.bd.RunningArcloop = loop;
                PNL_ArcLoops.SetPanel(m);
            }
        }

        /// <summary>
        /// Collects the tabs to offer in list and removes the others, choosing by whether
        /// identification exists, whether the device reports archives, and the device type.
        /// AvailableTabs is called last with the collected list. Any exception is logged and skips
        /// the remaining steps, including AvailableTabs.
        /// </summary>
        void PreparePanel(SmpIdentifyDB ident)
        {
            try
            {
                List<DevExpress.XtraTab.XtraTabPage> list = new List<DevExpress.XtraTab.XtraTabPage>();
                if (ident == null)
                {
                    list.Add(PNL_ArcLoops.DownArcTab);
                    list.Add(PNL_ArcLoops.ActDataTab);
                    PNL_ArcLoops.RemoveTab(PNL_ArcLoops.TB_DownMethodTab_ArcPatching);
                    PNL_ArcLoops.RemoveTab(PNL_ArcLoops.RESTtab);
                    PNL_ArcLoops.RemoveTab(PNL_ArcLoops.AscTab);
                }
                else
                {

                    // When Archives is zero (UInt64.MinValue), the archive list is derived from
                    // Identifycation instead of the stored Archives value.
                    Types.ArchiveList avArchives = ident.Archives == UInt64.MinValue ? new Types.ArchiveList(ident.Identifycation) : new Types.ArchiveList(ident.Archives);
                    // Devices with at least one archive are offered only the download tab.
                    if (avArchives != null && avArchives.list != null && avArchives.list.Count > 0)
                    {

                        list.Add(PNL_ArcLoops.DownArcTab);
                        PNL_ArcLoops.RemoveTab(PNL_ArcLoops.AscTab);
                        PNL_ArcLoops.RemoveTab(PNL_ArcLoops.TB_DownMethodTab_ArcPatching);
                        PNL_ArcLoops.RemoveTab(PNL_ArcLoops.RESTtab);
                        try
                        {
                            if (ident != null)
                            {
                                // Acoustic flow meters gain the EAvgData2 archive: ESMP2 and
                                // ESMP2RF always, ESMP1 only with software version 126 or higher,
                                // so version 125 gets nothing added.
                                if (ident.Identifycation.isDeviceType(QUADETOR.Lib.EDeviceType.EauAcoustFlowMeter))
                                {
                                    if (ident.Identifycation.isDeviceType(QUADETOR.Lib.EDeviceType.ESMP2, QUADETOR.Lib.EDeviceType.ESMP2RF))
                                        avArchives.list.Add(new Types.ArchiveDescription(Types.EArchiveType.EAvgData2));
                                    else if (ident.Identifycation.isDeviceType(QUADETOR.Lib.EDeviceType.ESMP1))
                                    {
                                        if (ident.SoftwareVersion >= 126)
                                            avArchives.list.Add(new Types.ArchiveDescription(Types.EArchiveType.EAvgData2));
                                    }
                                }
                                // Handset HART devices get 1800 preset in the repeat-time panel.
                                if (ident.Identifycation.isDeviceType(QUADETOR.Lib.EDeviceType.EhandSetHART))
                                {
                                    PNL_ArcLoops.repeatTimePanel.SetValue(1800);
                                }
                            }
                        }
                        catch (Exception ex) { log.Error(ex); }

                        PNL_ArcLoops.SetAvArchives(avArchives);
                        // ESMP3IP devices hide fromLastInDBPanel1 and panel1 after the archives
                        // are set.
                        if (ident.Identifycation.isDeviceType(QUADETOR.Lib.EDeviceType.ESMP3IP))
                        {
                            PNL_ArcLoops.fromLastInDBPanel1.Hide();
                            PNL_ArcLoops.panel1.Hide();
                        }
                    }
                    else if (ident.Identifycation != null && ident.Identifycation.isDeviceType(QUADETOR.Lib.EDeviceType.EfcSMP_pt500))
                    {
                        // A pt500 device without archives loses these four tabs, keeps REST, and
                        // adds nothing to list.
                        PNL_ArcLoops.RemoveTab(PNL_ArcLoops.DownArcTab);
                        PNL_ArcLoops.RemoveTab(PNL_ArcLoops.ActDataTab);
                        PNL_ArcLoops.RemoveTab(PNL_ArcLoops.AscTab);
                        PNL_ArcLoops.RemoveTab(PNL_ArcLoops.TB_DownMethodTab_ArcPatching);
                    }
                    else
                    {
                        // Other devices without archives: VanDemVF is offered only the Asc tab;
                        // ItronL loses the actual-data tab, shows label1 filling the panel and
                        // disables the save-method tab; any other type is offered the actual-data
                        // tab.
                        PNL_ArcLoops.RemoveTab(PNL_ArcLoops.TB_DownMethodTab_ArcPatching);
                        if (ident.Identifycation.isDeviceType(QUADETOR.Lib.EDeviceType.EvanDemVF))
                        {
                            list.Add(PNL_ArcLoops.AscTab);
                            PNL_ArcLoops.RemoveTab(PNL_ArcLoops.ActDataTab);
                            PNL_ArcLoops.RemoveTab(PNL_ArcLoops.DownArcTab);
                            PNL_ArcLoops.RemoveTab(PNL_ArcLoops.RESTtab);
                        }
                        else
                        {
                            if (ident.Identifycation.isDeviceType(QUADETOR.Lib.EDeviceType.EitronL))
                            {
                                PNL_ArcLoops.RemoveTab(PNL_ArcLoops.ActDataTab);
                                PNL_ArcLoops.label1.Visible = true;
                                PNL_ArcLoops.label1.Dock = System.Windows.Forms.DockStyle.Fill;
                                PNL_ArcLoops.label1.BringToFront();
                                PNL_ArcLoops.SaveMethodTab.Enabled = false;
                            }
                            else list.Add(PNL_ArcLoops.ActDataTab);
                            PNL_ArcLoops.RemoveTab(PNL_ArcLoops.AscTab);
                            PNL_ArcLoops.RemoveTab(PNL_ArcLoops.DownArcTab);
                            PNL_ArcLoops.RemoveTab(PNL_ArcLoops.RESTtab);
                        }
                    }
                }
                // Runs for every identified device whichever branch ran above; the null check is
                // needed because the no-identification case also reaches here.
                if (ident != null)
                {
                    // These types lose both average-data entries from the actual-data type list
                    // and hide the filter panel; other devices with software below 4150 lose only
                    // AvgData, so 4149 loses it while 4150 keeps it.
                    if (ident.Identifycation.isDeviceType(QUADETOR.Lib.EDeviceType.ESmpLogDev, QUADETOR.Lib.EDeviceType.ESmartMDev,
                            QUADETOR.Lib.EDeviceType.ESMP2SC, QUADETOR.Lib.EDeviceType.ESMP221, QUADETOR.Lib.EDeviceType.ESMPEIP))
                    {
                        PNL_ArcLoops.lbActTypes.Items.Remove(Structures.SMP.SmpArchiveBase.archiveNames[(int)Types.EArchiveType.EAvgData2]);
                        PNL_ArcLoops.lbActTypes.Items.Remove("AvgData");
                        PNL_ArcLoops.pnl_actfiltr.Visible = false;

                    }
                    else if (ident.SoftwareVersion < 4150)
                    {
                        PNL_ArcLoops.lbActTypes.Items.Remove("AvgData");
                    }
                }

                // Passes the collected tabs to the panel; for a pt500 device without archives the
                // list is empty.
                PNL_ArcLoops.AvailableTabs(list);
            }
            catch (Exception ex) { log.Error(ex); }
        }
    }
}
