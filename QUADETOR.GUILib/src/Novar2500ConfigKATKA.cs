/*
 * Fills twelve step items and a serial-number combo box from the public fields a caller sets on
 * this control. SetToGUI reads cCType, TU, TI, NOVAR_Outputs and devM each time it runs, so they
 * must be assigned before it is called. It passes the same values to every item together with that
 * item's zero-based index, and labels the items K1.1 to K1.12. SetToGUI and SetFromGUI both return
 * at once when GuiHelper.GetVisibleState reports false.
 */
using System;
using QUADETOR.Structures.Novar;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using ENVIS.Business;

namespace QUADETOR.GUILib
{
    public partial class Novar2500ConfigKATKA : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Passed unchanged to every step item's SetValue; 18 holds until a caller assigns another
        /// value.
        /// </summary>
        public int NOVAR_Outputs = 18;//defaultní hodnota
        public QUADETOR.Lib.DeviceManager devM = null;
        /// <summary>
        /// Both start at 1 and are handed to each step item as they are.
        /// </summary>
        public float TU = 1, TI = 1;
        public NovPCType cCType;
        public bool FastE = false, Fast = false;
        public SmpInstallConfig cInst = null;
        public Novar2500ConfigKATKA()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Dostane data z DPS a vloží je do VZ
        /// </summary>
        public void SetToGUI()
        {
            // Nothing on the panel changes while this check fails, so hidden panels keep their old
            // values.
            if (!GuiHelper.GetVisibleState(this))
                return;

            // An exception stops the remaining steps, so later items keep their earlier values. It
            // goes to Zapamatuj.LogException and is not rethrown.
            try
            {
                // The index is the label number minus one: index 0 shows K1.1 and index 11 shows
                // K1.12.
                this.o1.SetValue(0, cCType, TU, TI, NOVAR_Outputs, devM);
                this.o1.lNumber.Text = "K1.1";

                this.o2.SetValue(1, cCType, TU, TI, NOVAR_Outputs, devM);
                this.o2.lNumber.Text = "K1.2";

                this.o3.SetValue(2, cCType, TU, TI, NOVAR_Outputs, devM);
                this.o3.lNumber.Text = "K1.3";

                this.o4.SetValue(3, cCType, TU, TI, NOVAR_Outputs, devM);
                this.o4.lNumber.Text = "K1.4";

                this.o5.SetValue(4, cCType, TU, TI, NOVAR_Outputs, devM);
                this.o5.lNumber.Text = "K1.5";

                this.o6.SetValue(5, cCType, TU, TI, NOVAR_Outputs, devM);
                this.o6.lNumber.Text = "K1.6";

                this.o7.SetValue(6, cCType, TU, TI, NOVAR_Outputs, devM);
                this.o7.lNumber.Text = "K1.7";

                this.o8.SetValue(7, cCType, TU, TI, NOVAR_Outputs, devM);
                this.o8.lNumber.Text = "K1.8";

                this.o9.SetValue(8, cCType, TU, TI, NOVAR_Outputs, devM);
                this.o9.lNumber.Text = "K1.9";

                this.o10.SetValue(9, cCType, TU, TI, NOVAR_Outputs, devM);
                this.o10.lNumber.Text = "K1.10";

                this.o11.SetValue(10, cCType, TU, TI, NOVAR_Outputs, devM);
                this.o11.lNumber.Text = "K1.11";

                this.o12.SetValue(11, cCType, TU, TI, NOVAR_Outputs, devM);
                this.o12.lNumber.Text = "K1.12";

                // Every call sets the text to "1", whatever values the fields hold.
                this.cSN.Text = "1";
            }
            catch (Exception ex)
            {
                QUADETOR.Lib.Zapamatuj.LogException(ex);
            }
        }

        /// <summary>
        /// Dostane data z VZ a vloží je do DPS
        /// </summary>
        public void SetFromGUI()
        {
            if (!GuiHelper.GetVisibleState(this))
                return;
        }
    }
}
