/*
 * Hosts a settings page titled "UDP Push" that has no controls of its own. On Initialize it finds
 * each C_UNI_MM in the given list and moves that object's pUDP control into itself, docked to
 * fill. SetToGUI and SetFromGUI only check for null, and GetSummaryRow returns null.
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
    public class C_UNI_ComSender : AbstractSettingUniPanel
    {
        private int ic;
        private int gc;
        private System.ComponentModel.IContainer components;

        public C_UNI_ComSender()
        {
            InitializeComponent();
        }

        public C_UNI_ComSender(DeviceManager devM, UniversalConfigs uni, string n)
        {
            this.devM = devM;
            this.uni = uni;
            InitializeComponent();
        }

        public override string GetName()
        {
            return "UDP Push";
        }

        public override void Initialize(List<AbstractSettingUniPanel> clist)
        {
            foreach (AbstractSettingUniPanel item in clist)
            {
                // Each match reparents its pUDP here. With several C_UNI_MM entries, every pUDP is
                // moved in with Dock Fill, and the last one added lies on top.
                if (item is C_UNI_MM)
                {
                    (item as C_UNI_MM).pUDP.Parent = this;
                    (item as C_UNI_MM).pUDP.Visible = true;
                    (item as C_UNI_MM).pUDP.Location = new Point(0, 0);
                    (item as C_UNI_MM).pUDP.Dock = DockStyle.Fill;
                }
            }


            // Runs only after the loop, once the borrowed panel is already among this control's
            // children.
            AddChangeDetect();
        }

        public override void SetToGUI(UniversalConfigs uni)
        {
            if (uni == null)
                return;
        }

        public override void SetFromGUI(UniversalConfigs uni)
        {
            if (uni == null)
                return;
        }




        public static ConfigSummaryString.SummaryRow GetSummaryRow(UniversalConfigs uni)
        {
            return null;
        }

        /// <summary>
        /// The designer container is disposed only on an explicit dispose, not from a finalizer,
        /// before the base cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

    }
}
