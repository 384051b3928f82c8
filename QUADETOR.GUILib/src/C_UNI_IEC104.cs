/*
 * Hosts the "IEC104" settings page by borrowing the pIEC104 control from any C_UNI_MM in the list
 * passed to Initialize. It reparents that control here and docks it to fill this panel. The two
 * constructors that take devM and uni store them before the designer layout is built. Moving
 * settings to and from the GUI only checks for null, and GetSummaryRow returns null, so callers
 * building a summary get no row from this page.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUADETOR.Lib;
using QUADETOR.Structures;

namespace QUADETOR.GUILib
{
    public class C_UNI_IEC104 : AbstractSettingUniPanel
    {
        private int ic;
        private int gc;
        private System.ComponentModel.IContainer components;

        public C_UNI_IEC104()
        {
            InitializeComponent();
        }

        public C_UNI_IEC104(DeviceManager devM,UniversalConfigs uni)
        {
            this.devM = devM;
            this.uni = uni;
            InitializeComponent();
        }


        public C_UNI_IEC104(DeviceManager devM, UniversalConfigs uni, string n)
        {
            this.devM = devM;
            this.uni = uni;
            InitializeComponent();
        }

        public override string GetName()
        {
            return "IEC104";
        }

        public override void Initialize(List<AbstractSettingUniPanel> clist)
        {
            foreach (AbstractSettingUniPanel item in clist)
            {
                // Setting Parent removes pIEC104 from its C_UNI_MM and places it in this panel.
                // Dock Fill then sizes it to this panel, so the Location of 0,0 is overridden by
                // docking.
                if (item is C_UNI_MM)
                {
                    (item as C_UNI_MM).pIEC104.Parent = this;
                    (item as C_UNI_MM).pIEC104.Visible = true;
                    (item as C_UNI_MM).pIEC104.Location = new Point(0,0);
                    (item as C_UNI_MM).pIEC104.Dock = DockStyle.Fill;
                }
            }


            // Called after the borrowed control has been moved in.
            AddChangeDetect();
        }

        public override void SetToGUI(UniversalConfigs uni)
        {
            if (uni == null)
                return ;
        }

        public override void SetFromGUI(UniversalConfigs uni)
        {
            if (uni == null)
                return ;
        }




        public static ConfigSummaryString.SummaryRow GetSummaryRow(UniversalConfigs uni)
        {
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while properties are set, and ResumeLayout(false) skips an immediate
        /// layout pass. AutoScaleMode None keeps the 217 by 164 design size unscaled, unlike the
        /// Font scaling used by the UDP page.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "C_UNI_IEC104";
            this.Size = new System.Drawing.Size(217, 164);
            this.ResumeLayout(false);
        }
    }
}
