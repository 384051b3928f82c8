/*
 * Builds a calibration protocol as a string table `data` with a row cursor `Gy`, using spreadsheet
 * formulas for the deviation columns. bStart3 reads the form fields into shared state (Ik, tim1,
 * tim2, p4, cmk.fluke), clears the table, writes the header rows and column titles, then hands off
 * to Start3. AddW3 and AddH3 append measured rows at Gy, and may drive the calibrator and call
 * M.Measure first. AddOdch and AddPoz annotate the row just written (Gy - 1), so they must follow
 * an Add call. SetPoz fills the five-slot note array that AddH3 reads.
 */
using DevExpress.XtraEditors;
using QUADETOR.Lib;
using QUADETOR.Structures;
using QUADETOR.Structures.Calibrators;
using static QUADETOR.Structures.Calibrators.CalibratorsBasic;
using System;
using System.Threading;
using System.Windows.Forms;

namespace QUADETOR.GUILib
{
  public partial class Calibration_EN_61557_12 : XtraForm
  {
    private void bStart3()
    {
      // Settings are saved and Stop is reset before anything else, so Start3 begins with the
      // shared values below already set.
      this.SaveToRegister();
      this.DoNotRefresh = false;
      // cmk.fluke is true only for the MT5000 calibrator type; it picks the calibrator name in row
      // 0 and which branches run in AddW3 and AddH3.
      this.cmk.fluke = Globls.TypKalibratoru == ETyp_Kalibratoru.MT5000;
      this.Stop = false;
      bool cKChecked = this.cK.Checked;
      float unom = Zapamatuj.ToFloat(this.tUnom.Text);
      float inom = Zapamatuj.ToFloat(this.tInom.Text);
      float fnom = Zapamatuj.ToFloat(this.tFnom.Text);
      // Ik is the reciprocal of the tIzavit value, e.g. 5 gives 0.2; currents are multiplied by Ik
      // before they reach the calibrator or the skip check. A value that parses to 0 makes the
      // float division give infinity.
      Calibration_EN_61557_12.Ik = 1f / Zapamatuj.ToFloat(this.tIzavit.Text);
      this.tim1 = (int) Zapamatuj.ToFloat(this.tT1.Text);
      this.tim2 = (int) Zapamatuj.ToFloat(this.tT2.Text);
      this.p4 = this.c4p.Checked;
      // Every cell is cleared so rows from an earlier run do not survive; the loops need data to
      // have at least 300 rows of 100 cells.
      for (int index1 = 0; index1 < 300; ++index1)
      {
        for (int index2 = 0; index2 < 100; ++index2)
          this.data[index1][index2] = "";
      }
      this.data[0][0] = "Kalibrator";
      if (this.cmk.fluke)
        this.data[0][1] = "Fluke 6100A SN:984958191";
      else
        this.data[0][1] = "Meatest M133";
      this.data[1][0] = "Typ pristroje";
      this.data[1][1] = this.devM.ident.IdentifyStringL;
      this.data[2][0] = "Seriove cislo";
      this.data[2][1] = this.devM.ident.DeviceNo.ToString();
      this.data[3][0] = "Teplota mistnosti";
      this.data[3][1] = Zapamatuj.ToFloat(this.tTeplota.Text).ToString();
      this.data[4][0] = "Datum mereni";
      this.data[4][1] = DateTime.Now.ToString();
      this.data[5][0] = "Cas mereni";
      this.data[6][0] = "Datum kalibrace";
      this.data[6][1] = this.Const.basic.Cal_Date_Time.ToString();
      this.data[7][0] = "Verze HW";
      this.data[7][1] = this.devM.ident.HardwareVersion.ToString();
      this.data[8][0] = "Verze FW";
      // The firmware cell is filled only when devM.uni exists, otherwise it stays empty from the
      // clear; the text is project version, a dot, then software version, e.g. "3" and 12 give
      // "3.12".
      if (this.devM.uni != null)
      {
        this.data[8][1] = this.devM.uni.GetValue<string>(NemaRegistr.DEFAULT, "ProjectVersion", "0") + "." + this.devM.uni.GetValue<int>(NemaRegistr.DEFAULT, "SoftwareVersion", 0).ToString();
      }
      this.data[9][0] = "Verze bootloaderu";
      this.data[9][1] = this.devM.ident.BootloaderVersion.ToString();
      this.data[10][0] = "";
      this.data[11][0] = "Unom";
      this.data[11][1] = this.tUnom.Text;
      this.data[12][0] = "Inom";
      this.data[12][1] = this.tInom.Text;
      this.data[13][0] = "Fnom";
      this.data[13][1] = this.tFnom.Text;
      this.data[14][0] = "";
      this.data[15][0] = "Zpusob zapojeni";
      this.data[16][0] = "MTN, nasobitel";
      this.data[17][0] = "MTP, nasobitel";
      this.data[18][0] = "";
      this.data[19][0] = "";
      this.data[20][0] = "";
      this.data[21][0] = "";
      this.data[22][0] = "";
      this.data[23][0] = "";
      this.data[24][0] = "";
      this.WriteLN(25, 0, "Velicina", "Hodnota", "Order", "Avg", "Max", "Min", "Std", "", "MaxAbsDev", "MinAbsDev", "AbsDev", "RelDev[%rdg]", "poznámka", "Max.Povolene odchylky pro class", "", "", "", "U", "I", "Cos/Sin Fi", "", "Velicina", "Hodnota", "avg", "max", "min", "std");
      // The grid is refreshed here so the header is visible before the measurements in Start3
      // start.
      this.grc1.RefreshDataSource();
      this.grc1.Refresh();
      this.gv1.BestFitColumns();
      this.Start3();
    }

    public void AddW3(
      string n,
      float v,
      Calibration_EN_61557_12.Mpoint p,
      Calibration_EN_61557_12.DataItem d,
      int tim,
      bool measure,
      bool SkipMeasure)
    {
      // When cmk.fluke is false and the scaled current p.i * Ik is positive but under 0.01, the
      // row is left blank and only Gy advances; e.g. p.i 0.04 with Ik 0.2 gives 0.008, so the row
      // is skipped.
      if (!this.cmk.fluke && p.i > 0f && p.i * Calibration_EN_61557_12.Ik < 0.01)
      {
        ++this.Gy;
      }
      else
      {
        // Without measure, only the name n is written, as a section label row.
        if (!measure)
        {
          this.data[this.Gy][0] = n;
          ++this.Gy;
          this.UpdateGrid();
        }
        else
        {
          // With SkipMeasure the row reuses whatever d already holds, with no calibrator change or
          // new measurement.
          if (!SkipMeasure)
          {
            this.cmk.Set(p);
            Thread.Sleep(tim);
            this.M.Measure();
            // One repeat measurement is made when max/min minus 1 exceeds 10%, e.g. max 1.12 and
            // min 1.0 give 0.12.
            if (Math.Abs(d.max / d.min - 1f) > 0.1f)
              this.M.Measure();
          }
          this.data[this.Gy][0] = n;
          this.data[this.Gy][1] = v.ToString();
          this.data[this.Gy][3] = ((float) d.avg).ToString();
          this.data[this.Gy][4] = d.max.ToString();
          this.data[this.Gy][5] = d.min.ToString();
          this.data[this.Gy][6] = ((float) d.std).ToString();
          this.data[this.Gy][8] = string.Format("=E{0}-B{0}", this.Gy + 1);
          this.data[this.Gy][9] = string.Format("=F{0}-B{0}", this.Gy + 1);
          this.data[this.Gy][10] = string.Format("=IF(OR(ABS(I{0})>ABS(J{0});ABS(I{0})=ABS(J{0}));I{0};J{0})", this.Gy + 1);
          // L is K as a percent of the nominal value, e.g. K 0.02 with B 10 gives 0.2.
          this.data[this.Gy][11] = string.Format("=(K{0}/B{0})*100", this.Gy + 1);
          this.data[this.Gy][12] = "";
          this.data[this.Gy][13] = "";
          this.data[this.Gy][14] = "";
          this.data[this.Gy][15] = "";
          this.data[this.Gy][16] = "";
          // Columns 17 and 18 record the point's u1 and i1.
          this.data[this.Gy][17] = p.u1.ToString();
          this.data[this.Gy][18] = p.i1.ToString();
          ++this.Gy;
          this.UpdateGrid();
        }
      }
    }

    public void AddH3(
      bool mU,
      string n,
      float v,
      Calibration_EN_61557_12.Mpoint p,
      int tim,
      bool measure,
      bool SkipMeasure,
      string[] poz)
    {
      // Without measure, only the name n is written as a label row, the same as in AddW3.
      if (!measure)
      {
        this.data[this.Gy][0] = n;
        ++this.Gy;
        this.UpdateGrid();
      }
      else
      {
        // The calibrator is programmed and M.Measure called only when cmk.fluke is set and
        // SkipMeasure is false; otherwise the rows below come from the results already stored in
        // M.r.
        if (!SkipMeasure && this.cmk.fluke)
        {
          // Both harmonic lists are cleared, so only voltage or only current harmonics are sent,
          // chosen by mU.
          FlukeKalibrator.ClearHarmonics();
          FlukeKalibrator.Gvalues.Uh.Clear();
          FlukeKalibrator.Gvalues.Ih.Clear();
          FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(1, p.H_Unom, 0f));
          if (mU)
          {
            FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(3, p.H_Amp, 0f));
            FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(9, p.H_Amp, 0f));
            FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(19, p.H_Amp, 0f));
            FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(31, p.H_Amp, 0f));
            FlukeKalibrator.Gvalues.Uh.Add(new FlukeKalibrator.Gvalues.SHarm(49, p.H_Amp, 0f));
          }
          else
          {
            // Current amplitudes are scaled by Ik, like the current check in AddW3.
            FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(1, p.H_Inom * Calibration_EN_61557_12.Ik, 0f));
            FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(3, p.H_Ampi * Calibration_EN_61557_12.Ik, 0f));
            FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(9, p.H_Ampi * Calibration_EN_61557_12.Ik, 0f));
            FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(19, p.H_Ampi * Calibration_EN_61557_12.Ik, 0f));
            FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(31, p.H_Ampi * Calibration_EN_61557_12.Ik, 0f));
            FlukeKalibrator.Gvalues.Ih.Add(new FlukeKalibrator.Gvalues.SHarm(49, p.H_Ampi * Calibration_EN_61557_12.Ik, 0f));
          }
          // The current range is twice the scaled fundamental, e.g. H_Inom 5 with Ik 0.2 gives 2.
          FlukeKalibrator.SetRange(p.H_Unom, p.H_Inom * Calibration_EN_61557_12.Ik * 2f);
          FlukeKalibrator.SetHarmonics();
          // Phase 1 current output is switched off when there is no fundamental current.
          if (p.H_Inom == 0f)
            FlukeKalibrator.SendCmd("PHASe1:CURRent OFF");
          else
            FlukeKalibrator.SendCmd("PHASe1:CURRent ON");
          FlukeKalibrator.SendCmd("OUTPut ON");
          // A fixed 5 s wait is used here instead of tim.
          Thread.Sleep(5000);
          this.M.Measure();
        }
        // index1 is the zero-based harmonic index: 2, 8, 18, 30 and 48 match harmonics 3, 9, 19,
        // 31 and 49 set above, and column 2 shows index1 + 1.
        int index1 = 2;
        // Hu is read for voltage harmonics and Hi for current harmonics.
        DataItem[,] hu = this.M.r.Hu;
        if (!mU)
          hu = this.M.r.Hi;
        for (int index2 = 0; index2 < 5; ++index2)
        {
          if (index2 == 0)
            index1 = 2;
          if (index2 == 1)
            index1 = 8;
          if (index2 == 2)
            index1 = 18;
          if (index2 == 3)
            index1 = 30;
          if (index2 == 4)
            index1 = 48;
          this.data[this.Gy][0] = n;
          this.data[this.Gy][1] = v.ToString();
          this.data[this.Gy][2] = (index1 + 1).ToString();
          this.data[this.Gy][3] = ((float) hu[4, index1].avg).ToString();
          this.data[this.Gy][4] = hu[4, index1].max.ToString();
          this.data[this.Gy][5] = hu[4, index1].min.ToString();
          this.data[this.Gy][6] = ((float) hu[4, index1].std).ToString();
          this.data[this.Gy][8] = string.Format("=E{0}-B{0}", this.Gy + 1);
          this.data[this.Gy][9] = string.Format("=F{0}-B{0}", this.Gy + 1);
          this.data[this.Gy][10] = string.Format("=IF(OR(ABS(I{0})>ABS(J{0});ABS(I{0})=ABS(J{0}));I{0};J{0})", this.Gy + 1);
          this.data[this.Gy][11] = string.Format("=(K{0}/B{0})*100", this.Gy + 1);
          this.data[this.Gy][12] = "";
          // poz must hold at least five entries; slots 2 to 4 go into columns 13 to 15 of every
          // harmonic row.
          this.data[this.Gy][13] = poz[2];
          this.data[this.Gy][14] = poz[3];
          this.data[this.Gy][15] = poz[4];
          this.data[this.Gy][16] = "";
          this.data[this.Gy][17] = p.u1.ToString();
          this.data[this.Gy][18] = p.i1.ToString();
          ++this.Gy;
        }
        // The extra increment leaves one blank row after the five harmonic rows.
        ++this.Gy;
        this.UpdateGrid();
      }
    }

    public void AddOdch(string[] ss)
    {
      // Annotates the row last written, at Gy - 1; ss needs at least five entries: order, note,
      // then three limits.
      this.data[this.Gy - 1][2] = ss[0];
      this.data[this.Gy - 1][12] = ss[1];
      // A limit that parses to 0 is kept as its original text; a non-zero one is rewritten from
      // its parsed float.
      if (Zapamatuj.ToFloat(ss[2]) == 0.0)
      {
        this.data[this.Gy - 1][13] = ss[2];
      }
      else
      {
        this.data[this.Gy - 1][13] = Zapamatuj.ToFloat(ss[2]).ToString();
      }
      if (Zapamatuj.ToFloat(ss[3]) == 0.0)
      {
        this.data[this.Gy - 1][14] = ss[3];
      }
      else
      {
        this.data[this.Gy - 1][14] = Zapamatuj.ToFloat(ss[3]).ToString();
      }
      if (Zapamatuj.ToFloat(ss[4]) == 0.0)
      {
        this.data[this.Gy - 1][15] = ss[4];
      }
      else
      {
        this.data[this.Gy - 1][15] = Zapamatuj.ToFloat(ss[4]).ToString();
      }
      this.UpdateGrid();
    }

    public void AddPoz(string s)
    {
      // Overwrites the note in column 12 of the last written row, the same cell AddOdch fills from
      // ss[1].
      this.data[this.Gy - 1][12] = s;
      this.UpdateGrid();
    }

    public void SetPoz(string[] poz, string n1, string n2, string n3, string n4, string n5)
    {
      // The caller's array is filled in place and needs at least five slots; AddH3 reads slots 2
      // to 4.
      poz[0] = n1;
      poz[1] = n2;
      poz[2] = n3;
      poz[3] = n4;
      poz[4] = n5;
    }
  }
}
