/*
 * Moves PFC settings between a UniversalConfigs and five sub-panels laid out on four tabs.
 * SetToGUI converts the config into the shared cCType and reads TU and TI from the install
 * section. It derives an output count and a fast flag from the device identification, hides output
 * rows to match, and cross-links the control, output and alarm panels. It then hands the same
 * cCType, cInst, TU, TI and output count to each panel before calling that panel's SetToGUI.
 * SetFromGUI reverses the flow, collecting every panel and converting the control panel's cCType
 * back into the given config.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using QUADETOR.GUILib;
using QUADETOR.Lib;
using QUADETOR.Structures.Novar;
using QUADETOR.Structures.SMP;
using QUADETOR.Structures;

using Novar = QUADETOR.Structures.Novar;
using Resources;

namespace QUADETOR.GUILib
{
    public partial class C_UNI_PFC : AbstractSettingUniPanel
    {
        /// <summary>
        /// One instance is handed to every sub-panel in SetToGUI, so all panels edit the same
        /// object; SetFromGUI replaces it with the control panel's reference before writing it out.
        /// </summary>
        public Novar.NovPCType cCType = new Novar.NovPCType();
        /// <summary>
        /// Passed to each panel in SetToGUI but never filled from the config in this class.
        /// </summary>
        public QUADETOR.Structures.SMP.SmpInstallConfig cInst= new SmpInstallConfig();
        public C_UNI_PFC()
        {
            InitializeComponent();            
            Translate();
        }

        /// <summary>
        /// Stores devM and uni before building the controls, then looks up the section indexes
        /// "Device" and "Install"; ici is later used to read TU and TI.
        /// </summary>
        public C_UNI_PFC(DeviceManager devM, UniversalConfigs uni)
            : base()
        {
            this.devM = devM;
            this.uni = uni;
            InitializeComponent();
            Translate();
            
            ic = uni.GetConfIC("Device");
            ici = uni.GetConfIC("Install");
           
        }

        public override string GetName()
        {
            return global::Resources.GlobalTR.PFC;
        }

        /// <summary>
        /// The panel list is ignored; only change detection is hooked up here.
        /// </summary>
        public override void Initialize(List<AbstractSettingUniPanel> clist)
        {
            AddChangeDetect();
        }

        /// <summary>
        /// Set to GUI from UniversalConfigs
        /// </summary>
        /// <param name="uni"></param>
        public override void SetToGUI(UniversalConfigs uni)
        {
           
            if (uni == null) 
            {
                return;
            }
            // With no device manager the device type cannot be checked, so the panels are left
            // untouched.
            if (devM == null)
            {
                return;
            }

                try
            {
                // Filled first so that every panel below reads values from the current config.
                cCType.UniToCon(uni);

                // Read through devM.uni with the ici index, not through the uni argument.
                float cTU = devM.uni.GetValue<float>(ici, "TU", 1);
                float cTI =  devM.uni.GetValue<float>(ici, "TI", 1);
               

                // Starts at 18 and the checks below are tried in order, first match wins; e.g. a
                // device matching only the fourth group ends with 9.
                int NOVAR_Outputs = 18;
        
                if (devM.ident.Identifycation.isDeviceType((EDeviceType)602537993, (EDeviceType)602144771, (EDeviceType)602275845))
                {
                    
                    NOVAR_Outputs = 16;
                    
                }
                else if (devM.ident.Identifycation.isDeviceType((EDeviceType)602603531))
                {
                    

                    NOVAR_Outputs = 15;
                }
                else if (devM.ident.Identifycation.isDeviceType( (EDeviceType)602079234,(EDeviceType)602079234))
                {
                    

                    NOVAR_Outputs = 13;
                }
                else if (devM.ident.Identifycation.isDeviceType((EDeviceType)602472456,(EDeviceType)602013697))
                {
                  
                    NOVAR_Outputs = 9;
                }
                else if( devM.ident.Identifycation.isDeviceType( (EDeviceType)602406919, (EDeviceType)601948160))
                {
                    
                    NOVAR_Outputs = 7;
                }

                // Chosen by its own set of types, independent of the output count above.
                bool BFastE = false;
                if (devM.ident.Identifycation.isDeviceType((EDeviceType)602406919, (EDeviceType)602472456, (EDeviceType)602537993,(EDeviceType)602603530))
                {
                    BFastE = true;
                }

                // Hides o8 and o9 for these types whatever the output count.
                if (devM.ident.Identifycation.isDeviceType((EDeviceType)602406919, (EDeviceType)601948160, (EDeviceType)602537993, (EDeviceType)602144771)
                    )
                {
                    
                    
                    novar2500ConfigPanelOutputs1.o8.Visible = novar2500ConfigPanelOutputs1.o9.Visible = false;
                }

                // A count of 7 or 9 hides o10 to o18; counts from 13 to 18 leave those rows as
                // they were.
                if (NOVAR_Outputs <= 9)
                {
                    
                    novar2500ConfigPanelOutputs1.o10.Visible = false;
                    novar2500ConfigPanelOutputs1.o11.Visible = false;
                    novar2500ConfigPanelOutputs1.o12.Visible = false;
                    novar2500ConfigPanelOutputs1.o13.Visible = false;
                    novar2500ConfigPanelOutputs1.o14.Visible = false;
                    novar2500ConfigPanelOutputs1.o15.Visible = false;
                    novar2500ConfigPanelOutputs1.o16.Visible = false;
                    novar2500ConfigPanelOutputs1.o17.Visible = false;
                    novar2500ConfigPanelOutputs1.o18.Visible = false;
                }

                
                
                // Setup Output panel
                novar2500ConfigPanelOutputs1.devM = devM;

                //connect both tabs
                novar2500ConfigPanelPFCcontrol1.PFCalarm = novar2500ConfigPanelAlmar1;
                // The links must exist before the SetToGUI calls below so each panel can reach the
                // others while loading.
                novar2500ConfigPanelPFCcontrol1.PFCoutput = novar2500ConfigPanelOutputs1;
                novar2500ConfigPanelOutputs1.PFCbasic = novar2500ConfigPanelPFCcontrol1;
                novar2500ConfigPanelAlmar1.PFCbasic = novar2500ConfigPanelPFCcontrol1;
                
                novar2500ConfigPanelPFCcontrol1.FastE = BFastE;
                novar2500ConfigPanelPFCcontrol1.cInst = cInst;
                novar2500ConfigPanelPFCcontrol1.cCType = cCType;
                // The control panel is loaded before the output, remote output and alarm panels,
                // which receive the same cCType afterwards.
                novar2500ConfigPanelPFCcontrol1.SetToGUI();

                novar2500ConfigPanelOutputs1.FastE = BFastE;
                novar2500ConfigPanelOutputs1.cInst = cInst;
                novar2500ConfigPanelOutputs1.cCType = cCType;
                novar2500ConfigPanelOutputs1.TU = cTU;
                novar2500ConfigPanelOutputs1.TI = cTI;
                novar2500ConfigPanelOutputs1.NOVAR_Outputs = NOVAR_Outputs;
                novar2500ConfigPanelOutputs1.SetToGUI();
                
                novar2500ConfigKATKA1.devM = devM;
                novar2500ConfigKATKA1.FastE = BFastE;
                novar2500ConfigKATKA1.cInst = cInst;
                novar2500ConfigKATKA1.cCType = cCType;
                novar2500ConfigKATKA1.TU = cTU;
                novar2500ConfigKATKA1.TI = cTI;
                novar2500ConfigKATKA1.NOVAR_Outputs = NOVAR_Outputs;
                novar2500ConfigKATKA1.SetToGUI();

                novar2500ConfigPanelAlmar1.FastE = BFastE;
                novar2500ConfigPanelAlmar1.cInst = cInst;
                novar2500ConfigPanelAlmar1.cCType = cCType;
                novar2500ConfigPanelAlmar1.TU= cTU;
                novar2500ConfigPanelAlmar1.TI = cTI;
                novar2500ConfigPanelAlmar1.NOVAR_Outputs = NOVAR_Outputs;
                novar2500ConfigPanelAlmar1.SetToGUI();

                // For these two types the second cPC_CS entry is forced and locked; this runs
                // after the control panel's SetToGUI so it overrides that choice, and is skipped
                // if fewer than two items exist.
                if (devM.ident.Identifycation.isDeviceType( (EDeviceType)588252672, (EDeviceType)588252416))
                {
                    if (novar2500ConfigPanelPFCcontrol1.cPC_CS.Properties.Items.Count>=2)
                    {
                        novar2500ConfigPanelPFCcontrol1.cPC_CS.SelectedIndex = 1;
                        novar2500ConfigPanelPFCcontrol1.cPC_CS.Enabled = false;
                    }

                  
                }

                // The grid support panel receives only cCType, not TU, TI or the output count.
                novar2500GSC1.cCType = cCType;
                novar2500GSC1.SetToGUI();
            }
            catch
            {
            }
        }

      

        /// <summary>
        /// Get UniversalConfigs from GUI
        /// </summary>
        /// <param name="uni"></param>
        public override void SetFromGUI(UniversalConfigs uni)
        {
            // Each panel writes into the shared cCType before the single conversion back to the
            // config.
            try
            {
                //Control
                novar2500ConfigPanelPFCcontrol1.SetFromGUI();
                //Outputs
                novar2500ConfigPanelOutputs1.SetFromGUI();
                novar2500ConfigKATKA1.SetFromGUI();
                //Alarms
                novar2500ConfigPanelAlmar1.SetFromGUI();
                novar2500GSC1.SetFromGUI();

                //All to universal
                cCType = novar2500ConfigPanelPFCcontrol1.cCType;
                // Writes into the uni argument, not into devM.uni.
                cCType.ConToUni(uni);
            }
            catch
            {
                // Rethrows with the original stack trace, so callers see the panel's exception.
                throw;
            }
        }

        private void novar2500GSC1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Index of the "Install" section, set by the two-argument constructor.
        /// </summary>
        int ici = 0;
        int gc = 0;
    }
}
