using System;
using System.Windows.Forms;
using QUADETOR.Lib;

namespace QUADETOR.GUILib
{
    public partial class SmpActDataPanel
    {
        /// <summary>Refresh periods of the choices in repositoryItemComboBox1 (index = choice); the last, "infinity", stops the refresh.</summary>
        static readonly int[] RefreshMs = { 200, 1000, 5000, 10000, 15000, 20000, 30000, 45000, 60000, 90000, 120000 };
        bool timerHooked;

        /// <summary>Refresh period k as barEditItem2 hands it (the choice index minus one).</summary>
        private void UpdateRefreshTime(int k)
        {
            int idx = k + 1;
            if (idx < 0 || idx >= RefreshMs.Length)
            {
                timer1.Enabled = false;
                return;
            }
            timer1.Interval = RefreshMs[idx];
            timer1.Enabled = devM != null;
        }

        /// <summary>Hooks the refresh timer; the grids are filled by NovarD/NRC and the graphs by GrafINI.</summary>
        private void createTables()
        {
            if (!timerHooked)
            {
                timerHooked = true;
                timer1.Tick += delegate { UpdateValues(true); };
            }
            GrafINI();
        }

        /// <summary>The device's identification in the panel's title.</summary>
        private void UpdateIdentify()
        {
            if (devM != null && devM.ident != null)
                Text = devM.ident.ToString();
        }

        /// <summary>Shows the actual values; read: read them from the device first.</summary>
        public void UpdateValues(bool force)
        {
            try
            {
                if (force && devM != null && ActDataC != null)
                    ActDataC.UpdateData();
                if (ActDataC == null)
                    return;
                NovarD();
                NRC();
                UpdateGraf();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>Rounds to Mist decimals, one at most above 1000 and none above 10000.</summary>
        public static float FloatFormat(float value, int Mist)
        {
            return ElmeterTabUNI.FloatFormat(value, Mist);
        }

        /// <summary>As FloatFormat, showing values of 1000 and more in k (and 1e6 and more in M); the prefix goes into the unit cell's text.</summary>
        public static float FloatFormat(float value, int Mist, DataGridViewCell unitCell)
        {
            string unit = Convert.ToString(unitCell.Value) ?? "";
            if (unit.StartsWith("k") || unit.StartsWith("M"))
                unit = unit.Substring(1);
            string prefix = "";
            if (Math.Abs(value) >= 1e6f)
            {
                value /= 1e6f;
                prefix = "M";
            }
            else if (Math.Abs(value) >= 1000f)
            {
                value /= 1000f;
                prefix = "k";
            }
            unitCell.Value = prefix + unit;
            return FloatFormat(value, Mist);
        }

        /// <summary>Rounds to Mist decimals.</summary>
        public static float FloatFormat2(float value, int Mist)
        {
            return (float)Math.Round((double)value, Mist);
        }
    }
}
