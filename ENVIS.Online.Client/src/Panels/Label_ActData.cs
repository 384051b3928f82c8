using System;
using System.Drawing;
using DevExpress.XtraEditors;
using QUADETOR.Remoting.Structures;

namespace Client.Panels
{
    /// <summary>
    /// A label of the topology canvas (PNL_Topology) bound to one quantity of one device (Data): it shows
    /// the quantity and its last actual value, red while in alarm and orange when the alarm is in its
    /// history, as the alarm table colours its rows.
    /// </summary>
    public class Label_ActData : LabelControl
    {
        private AlarmC_NEW data;

        public Label_ActData()
        {
            AutoSize = true;
        }

        public AlarmC_NEW Data
        {
            get { return data; }
            set { data = value; ShowData(); }
        }

        public override void Refresh()
        {
            ShowData();
            base.Refresh();
        }

        private void ShowData()
        {
            if (data == null)
                return;
            Text = string.Format("{0}: {1}", data.dQuantity, InfoDataMB.FormatValue(data.ActValue));
            ForeColor = data.IsAlarm ? Color.Red : data.IsHist ? Color.Orange : Color.Black;
        }
    }
}
