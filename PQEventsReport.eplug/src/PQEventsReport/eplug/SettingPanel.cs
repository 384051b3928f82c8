/*
 * Report option panel: each read of setting builds a new Setting from the current control values,
 * and the constructor sets the localized texts for the labels and check boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUADETOR.GUILib.TT.Reports;
using System.Windows.Forms;
using Resources;
using ENVIS.Model;
using QUADETOR.Structures;

namespace PQEventsReport.eplug
{
    /// <summary>
    /// Panel dole pro nastaveni reportu
    /// </summary>
    public partial class SettingPanel : QUADETOR.GUILib.TT.Reports.ReportPage
    {
        /// <summary>
        /// Vrací nastavení
        /// </summary>
        public override object setting
        {
            get
            {
                // The selected types are listed as dip, swell, then failure, followed by TVSS
                // whenever three phases are checked. CreateReport prints one row pair per entry in
                // this order.
                var set = new Setting(null);
                set.Interval = (int)numMinInterval.Value;
                set.MaxInterval = (int)numMaxInterval.Value;
                set.Phases1 = chkBoxPhases1.Checked;
                set.Phases3 = chkBoxPhases3.Checked;
                var selEvents = new List<byte>();
                if (chkBoxDip.Checked)
                    selEvents.Add(contracts.PowerQuality380.PQEventType.DIP);
                if (chkBoxSwell.Checked)
                    selEvents.Add(contracts.PowerQuality380.PQEventType.SWELL);
                if (chkBoxFail.Checked)
                    selEvents.Add(contracts.PowerQuality380.PQEventType.FAIL);
                if (set.Phases3)
                    selEvents.Add(contracts.PowerQuality380.PQEventType.TVSS);
                set.selEvents = selEvents.ToArray();
                return set;
            }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SettingPanel()
        {
            InitializeComponent();
            
            // TrimEnd keeps exactly one trailing colon, whether or not the translated text already
            // ends with one.
            labInterval.Text = GlobalTR.Interval.TrimEnd(':') + ':';
            labMax.Text = GlobalTR.Maximum + ':';
            chkBoxPhases1.Text = GlobalTR.UniversalPhase;
            chkBoxPhases3.Text = GlobalTR.ThreePhases;
            chkBoxDip.Text = GlobalTR.VoltageDip;
            chkBoxFail.Text = GlobalTR.InterruptionOfSupplyVoltage;
            chkBoxSwell.Text = GlobalTR.TemporaryVoltageSwell;
        }

        private void SettingPanel_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
    }
}
