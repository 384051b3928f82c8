/*
 * Handles the events of the UVN and RCT settings panel. When the UVNo fraction, the primary or
 * secondary voltage, or the rated power changes, the handlers recompute the derived target
 * voltage, the nominal phase voltage and the UVNo fraction, and may fill a preset table row. The
 * shared GUIchange flag must be false for the handlers to recompute UVNo or load the presets. The
 * RCT selector switches label texts and the visibility of a spin edit, and the THD input is
 * checked against MHO before it is accepted.
 */
using DevExpress.XtraCharts;
using QUADETOR.Lib;
using System;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// User control pro konfiguraci CT do standardního panelu
    /// </summary>
    public partial class C_UNI_Install_KLASA : AbstractSettingUniPanel
    {
        #region Rozdělánný Designer

        //=======================================================================================================
        // nauzávorkovaný obsah tohoto regionu byl vytvořen automaticky a normálně nespadající do ruky programátora
        //-------------------------------------------------------------------------------------------------------


        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
          // Owned components are released only on an explicit dispose; the base dispose runs in
          // every case.
          if (disposing && (components != null))
          {
            components.Dispose();
          }
          base.Dispose(disposing);
        }



        #endregion
        //-------------------------------------------------------------------------------------------------------
        // konec nauzávorkovaného oddílu
        //=======================================================================================================


        #endregion
        #region UVN setting

        private void numUVNo_EditValueChanged(object sender, EventArgs e)
        {
          // Any parse or assignment exception is swallowed, so controls updated before the failure
          // keep their new values.
          try
          {
            // Example: numUVNo 0.05, Upn 22000 and Usn 400 give 1.05 × 55 = 57.75.
            GuiHelper.setNumValueTT(numUVNp, (1 + Zapamatuj.ToFloat(numUVNo.Text)) * (Zapamatuj.ToFloat(cUVNUpn.Text) / Zapamatuj.ToFloat(cUVNUsn.Text))); //převod na cílové napětí vtřední = (20V vstup na UVN) * (11000/63,5) = 3464,8V;

            // The cast truncates, so Usn 400 gives 400/√3 ≈ 230.94, shown as 230.
            tUnom.Text = ((Int32)((Zapamatuj.ToFloat(cUVNUsn.Text)) / Math.Sqrt(3))).ToString();
            if (!GUIchange)
            {
              #region Výpočet UVNo napětí forbiden stavu
              // Example: Uo 23100 over Upn 22000 gives 1.05 − 1 = 0.05.
              float fUVNo = Zapamatuj.ToFloat(cUVNUo.Text) / Zapamatuj.ToFloat(cUVNUpn.Text) - 1;
              GuiHelper.setNumValueTT(numUVNo, fUVNo);
              #endregion Výpočet UVNo napětí forbiden stavu
            }
            #region Poněkud raketový start - nastavení UVNo podle primárního a sekundárního napětí
            // Presets are reloaded only when the primary or secondary voltage field raised the
            // event, not when UVNo itself changed.
            if (sender == cUVNUpn || sender == cUVNUsn)
            {
              if (!GUIchange)
              {
                UVNtableSet();
              }
            }
            #endregion Poněkud raketový start - nastavení UVNo podle primárního a sekundárního napětí
          }
          catch { }
        }



        void cUVN_CheckedChanged(object sender, EventArgs e)
        { }

        private void cUVNIsn_EditValueChanged(object sender, EventArgs e)
        {
          // Values are copied only while the UVN group is visible and cUVN is checked.
          if (GuiHelper.GetVisibleState(gUVN) && (cUVN.Checked))
          {
            try
            {
              numPnom.Value = (decimal)Zapamatuj.ToFloat(cUVNSn.Text);
              numInom.Value = (decimal)Zapamatuj.ToFloat(cUVNIsn.Text);
              // Of the fields wired here, only a change of rated power reloads the preset row.
              if (sender == cUVNSn && !GUIchange)
              {
                UVNtableSet();
              }
            }
            catch { }
          }
		  }





        /// <summary>
        /// Defaultní hodnoty k UVN/TVN
        /// </summary> 
        void UVNtableSet()
        {
          try
          {
            // The key is an exact text match of Sn, Usn and Upn joined by single spaces, so a
            // value written differently, such as "400.0", matches no case and leaves the fields
            // unchanged. Example: "250 420 22000" sets Isn 344, uk 4 and Pk 2.7.
            switch (cUVNSn.Text + " " + cUVNUsn.Text + " " + cUVNUpn.Text)
            {
              case "50 400 22000": SetUVNtableRow("72", "4", "1"); break;
              case "50 420 22000": SetUVNtableRow("68", "4", "1"); break;
              case "63 400 22000": SetUVNtableRow("91", "4", "1.2"); break;
              case "63 420 22000": SetUVNtableRow("86", "4", "1.2"); break;
              case "100 400 22000": SetUVNtableRow("144", "4", "1.4"); break;
              case "100 420 22000": SetUVNtableRow("138", "4", "1.4"); break;
              case "160 400 22000": SetUVNtableRow("230", "4", "2"); break;
              case "160 420 22000": SetUVNtableRow("220", "4", "2"); break;
              case "250 400 22000": SetUVNtableRow("361", "4", "2.7"); break;
              case "250 420 22000": SetUVNtableRow("344", "4", "2.7"); break;
              case "400 400 22000": SetUVNtableRow("577", "4", "4"); break;
              case "400 420 22000": SetUVNtableRow("550", "4", "4"); break;
              case "630 400 22000": SetUVNtableRow("909", "5.8", "6"); break;
              case "630 420 22000": SetUVNtableRow("866", "5.8", "6"); break;
            }
          }
          catch { }
        }

        /// <summary>
        /// Nastaví jeden řádek tabulky UVN, ztráty a proud naprázdno nuluje
        /// </summary>
        void SetUVNtableRow(string isn, string uk, string pk)
        {
          // Values are written as text, so the target controls parse them with their own
          // formatting.
          cUVNIsn.Text = isn;   //maximální proud (ve výkonu) na sekundár
          cUVNuk.Text = uk;     //napětí nakrátko UkU
          cUVNPk.Text = pk;     //ztráty nakrátko při jm. zatížení
          cUVNP0.Text = "0";    //ztráty naprázdno
          cUVNi0.Text = "0";    //proud naprázdno
        }






        private void cUVNUo_SelectedIndexChanged(object sender, EventArgs e)
        {
          // Uses the same formula as the recalculation in numUVNo_EditValueChanged, but runs
          // regardless of GUIchange.
          float fUVNo = Zapamatuj.ToFloat(cUVNUo.Text) / Zapamatuj.ToFloat(cUVNUpn.Text) - 1;
          GuiHelper.setNumValueTT(numUVNo, fUVNo);
        }
        public void SetRatioEditOnly()
        {


          // The three groups are made read-only first, and then cmbVoltCon is made editable again,
          // so that combo stays editable even if it belongs to one of these groups.
          GuiHelper.setControlsReadOnly(groupControl2.Controls, true, 20);
          GuiHelper.setControlsReadOnly(gUVN.Controls, true, 20);
          GuiHelper.setControlsReadOnly(gAdvanced.Controls, true, 20);
          cmbVoltCon.Properties.ReadOnly = false;
        }

        private void labelControl14_Click(object sender, EventArgs e)
        {

        }
        #endregion
        #region RCT
        private void cRCT_EditValueChanged(object sender, EventArgs e)
        {
          // Index −1, meaning typed text, and index 0 both use the multiplier layout.
          if (cRCT.SelectedIndex == -1 || cRCT.SelectedIndex == 0)
          {
            // Selecting the first item replaces its text with "1.0".
            if (cRCT.SelectedIndex == 0)//první volba a tedy nesmazat
              cRCT.Text = "1.0";
            lRCT.Text = global::Resources.GlobalTR.MultiplierRCT + ":";
            lRCTRatio.Text = global::Resources.GlobalTR.RCTRatio + ":";
            lRCTlomeno.Text = "/";
            numMTs_RCM.Visible = true;
          }
          else
          {
            // Every other index switches to the type and current layout and hides the multiplier
            // spin edit.
            lRCT.Text = global::Resources.GlobalTR.RCTType + ":";
            lRCTRatio.Text = global::Resources.GlobalTR.RCTCurrent + ":";
            lRCTlomeno.Text = "mA @ 20mA";
            numMTs_RCM.Visible = false;//schová spinedit
          }
        }

        #endregion

        private void cTHDMO_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
          // The trimmed text is stored back as the new value, while parsing uses the untrimmed
          // text, whose surrounding whitespace Double.TryParse accepts by default.
          string text = Convert.ToString(e.NewValue);
          e.NewValue = text.Trim();
          // When parsing fails, varNumber is 0, so the change is rejected by this line alone.
          // Example: " 12.5 " is stored as "12.5" and is kept only if 12.5 is not above MHO.
          e.Cancel = !Double.TryParse(text, out double varNumber);
          if (varNumber > MHO)
            e.Cancel = true;
        }
  }



}
