/*
 * A user control that sizes one archive: the trackbar holds a whole-number value and the spin edit
 * shows the same value in MB (value times k). Every property setter calls UpdateItem to redraw
 * both editors, and UpdateItem sets GUIchange while it writes to them so their change handlers
 * return early instead of looping back into Value. User edits go through Value, which raises
 * ChangeValue, and a warning icon stays visible until RemoveWarning accepts the new value.
 */
using QUADETOR.Structures;
using Resources;
using System;
using System.Windows.Forms;

namespace QUADETOR.GUILib
{
    public partial class C_Flash_Item : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Converts units to MB: 50 units × 0.002048 = 0.1024, shown as "0.1 MB".
        /// </summary>
        const float k = 0.002048f;

        public string _Aname = "Archive Name";
        public float _ValueI = 10;
        public float _Value = 10;
        public float _Max = 50;
        public float _Min = 50;
        public bool _Fixed = false;
        public int Len = 0;
        public bool Change = false;
        public bool Used = false;

        public bool Fixed
        { get { return _Fixed; } set { _Fixed = value; UpdateItem(); } }

        public string Aname
        { get { return _Aname; } set { _Aname = value; UpdateItem(); } }

        public float Value
        { get { return _Value; } set { _Value = value; UpdateItem(); OnChangeValue(); } }

        public float Max
        { get { return _Max; } set { _Max = value; UpdateItem(); } }
        public float Min
        { get { return _Min; } set { _Min = value; UpdateItem(); } }

        public bool GUIchange=false;

        void Translate()
        {
            lName.Text      = GlobalTR.MainArchive;
        }


        public C_Flash_Item()
        {
            InitializeComponent();
            Translate();
        }

        public void UpdateItem()
        {
            GUIchange = true;
            lName.Text = _Aname;
            // Drops the fraction, so 1 MB typed into the spin edit becomes 1 / k = 488.28, stored
            // as 488.
            _Value = (int)_Value;
            // Len of 0 is handled separately to avoid dividing by zero; value 100 with Len 64
            // gives 100 × 2048 / 64 = 3200 records.
            lLen.Text = (Len == 0) ? String.Format(GlobalTR.Num0Record_5, 0) + " (0 B)" : ReportInterval.GetPadString("Record", (int)(_Value * 1024 * 2 / Len)) + "(" + Len + " B)";
            lSize.Text = String.Format("{0:0.##} MB", _Value * k);

            tB.Properties.Maximum = (int)_Max;
            tB.Properties.Minimum = (int)_Min;
            tB.Value = (int)_Value;
            tB.Enabled = !_Fixed;

            tValue.Properties.MinValue = (decimal)(_Min * k);
            tValue.Properties.MaxValue = (decimal)(_Max * k);
            // Rounds to two decimals: 488 × k = 0.999424, ×100 + 0.5 = 100.44, truncated to 100,
            // giving 1.00.
            tValue.Value = (decimal)((int)(_Value*k*100+0.5))/100;
            tValue.Properties.ReadOnly = _Fixed;

            GUIchange = false;
            if (_ValueI != _Value) { pWarning.Visible = true; Change = true; }
            else { pWarning.Visible = false; Change = false; }
        }
        public void RemoveWarning()
        {
            _ValueI = _Value;
            Change = false;
            pWarning.Visible = false;
        }
        private void tB_EditValueChanged(object sender, EventArgs e)
        {
            if (GUIchange) return;
            Value = tB.Value;
        }

        private void tValue_EditValueChanged(object sender, EventArgs e)
        {
            if (GUIchange) return;
            Value = (float)tValue.Value / k;
        }
        public event EventHandler<EventArgs> ChangeValue;
        protected virtual void OnChangeValue()
        {
            // Raised with null event arguments, so handlers must not read them.
            if(ChangeValue!=null)
            ChangeValue(this, null);
        }
    }
}
