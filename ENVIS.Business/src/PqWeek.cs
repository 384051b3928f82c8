/*
 * Evaluates power-quality compliance from a stream of archive records of three kinds. It groups
 * them into calendar weeks, rolling seven-day spans or report intervals, and summarises each group
 * as soon as the next one begins. Each record goes through the AddToRec overload chosen by its
 * type, which adds pass counts for voltage, frequency, unbalance, THD, harmonics and flicker to
 * the one shared TActRec accumulator. Limits come either from the caller's setting or from the
 * device configuration valid at the record's time. When the grouping key changes, ARtoWS turns the
 * counts into percentages and verdicts, appends a TWeekStatus and clears the accumulator. The
 * public static entries build a fresh instance, set limits, run CreateWSlist and return the period
 * list together with the merged status runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using QUADETOR.Types;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;
using ENVIS.Model;
using log4net;
using ENVIS.DAL;
using QUADETOR.Types.DataNodes;

namespace ENVIS.Business
{
  #region public class PqWeek
  /// <summary>
  /// Třída, která na vstupu dostane neomezenou velikost dat, kterou postupně probírá
  /// a na výstupu předává vyhodnocení po týdnech postahu. Po předání vyhodnocení běhen
  /// běhu jednotlivých týdnů tyto dat uvolňuje z paměti. Takže při běhu se zpráva vytváří 
  /// tak rychle jako vznikají data a hned jsou uvolňovány z paměti. Ušetří se tedy paměť
  /// a cyklení nad daty, která se předtím musela dělat.
  /// </summary>
  public class PqWeek
  {
    /// <summary>
    /// Receives only the message of an exception that aborts a CreateWSlist run; the stack trace is
    /// not logged.
    /// </summary>
    protected static readonly ILog log = LogManager.GetLogger(typeof(PqWeek));
    #region event
    /// <summary>
    /// Raised every 100 records (calendar or rolling weeks) or every 500 records (report
    /// intervals), and once at the end of a run.
    /// </summary>
    public event ProgressChangedEventHandler Progress;
    /// <summary>
    /// Passes the record count in the ProgressPercentage slot of ProgressChangedEventArgs, so
    /// subscribers get a count rather than a percentage; every caller in this class ignores the
    /// returned false.
    /// </summary>
    protected virtual bool OnProgress(int Count)
    {
      if (Progress != null) Progress(this, new ProgressChangedEventArgs(Count, null));
      return false;
    }
    #endregion

    /// <summary>
    /// True for calendar weeks numbered by GetCurWeek, false for rolling seven-day spans; ARtoWS
    /// and WStoPQStatus branch on it, and the interval entry forces it to true.
    /// </summary>
    private bool KalendarniTyden;
    /// <summary>
    /// Set only by the interval entry; when non-null it fixes each period's start time in ARtoWS
    /// and the grouping key in GetCurInterval.
    /// </summary>
    private ENVIS.Model.ReportInterval interval;
    #region class TActRec
    /// <summary>
    /// Accumulator for the period being collected: each counter counts records that passed one
    /// check, and ARtoWS divides the counters by PocetMereni (or by f_count for frequency) to get
    /// percentages.
    /// </summary>
    private class TActRec
    {
      /// <summary>
      ///  čas posledního zaznamu do tohoto týdne
      /// </summary>
      public DateTime CasPoslednihoZaznamu;
      /// <summary>
      ///  čas prvního zaznamu do tohoto týdne
      /// </summary>
      public DateTime CasPrvnihoZaznamu;
      /// <summary>
      ///  Počet zápisů, který k tomuto místu týdne odpovídá 
      /// </summary>
      public int Pripraveno;
      /// <summary>
      ///  Ukazatel, že musí být vyhozeno, protože byla zjištěna špatná konfigurace atd.
      /// </summary>
      public bool BadConfig;
      /// <summary>
      /// Pocet mereni v tomto týdnu
      /// </summary>
      public int PocetMereni;
      /// <summary>
      /// há hodnot jsou vždy v tolerančních mezích v tomto týdnu
      /// </summary>
      public int f_allways;
      /// <summary>
      /// há hodnot jsou většinou v tolerančních mezích v tomto týdnu
      /// </summary>
      public int f_mostly;
      /// <summary>
      /// Denominator for the frequency shares; with device counters it adds the above, below and
      /// always counts of each record, otherwise it grows by one per record.
      /// </summary>
      public int f_count;
      /// <summary>
      /// Jednotlivá napětí jsou vždy v tolerančních mezích v tomto týdnu
      /// </summary>
      public int[] U_vzdy = new int[3];
      /// <summary>
      /// Jednotlivá napětí jsou většinou v tolerančních mezích v tomto týdnu
      /// </summary>
      public int[] U_vetsinou = new int[3];
      /// <summary>
      /// Hodnota nesymetrie je vždy v tolerančních mezích v tomto týdnu
      /// </summary>
      public int UNB_vzdy;
      /// <summary>
      /// Hodnota nesymetrie je většinou v tolerančních mezích v tomto týdnu
      /// </summary>
      public int UNB_vetsinou;
      /// <summary>
      /// Per-phase count of records whose THD stayed within the THD limit.
      /// </summary>
      public int[] THD = new int[3];
      /// <summary>
      /// Per-phase count of records in which no checked harmonic order failed.
      /// </summary>
      public int[] Harm = new int[3];
      /// <summary>
      /// Per-phase pass counts per harmonic index; the Simon paths fill indices 1 to 24 and the
      /// universal path fills 1 to 49, where index i reads the property of order i + 1.
      /// </summary>
      public int[][] Harm2 = new int[3][] {
                new int[50], new int[50], new int[50]
            };
      /// <summary>
      /// Pro uchovani indikace flicker fáze - uchovává se v jiném formátu
      /// </summary>
      public bool FlickerOK;
      /// <summary>
      /// Per-phase count of records that pass the Plt check; flickerPst does the same for Pst and
      /// is filled only by the universal path.
      /// </summary>
      public int[] flicker = new int[3];
      public int[] flickerPst = new int[3];

      /// <summary>
      /// Copy of the last overall verdict computed by ARtoWS; ClearActRec resets it immediately
      /// afterwards.
      /// </summary>
      public bool OK;
      /// <summary>
      /// MaxValue means no record has been seen yet, and MaxValue - 1 means records with different
      /// Period values were mixed; any other value is the common Period of the universal records.
      /// </summary>
      public uint Period;

      public TActRec()
      {
        Period = uint.MaxValue;//nemel by se nikdy vyskytnout
      }
    }
    #endregion

    /// <summary>
    /// Settings in force during the current period. ARtoWS hands this list to the TWeekStatus by
    /// reference, so the interval entry replaces it with a new list instead of clearing it.
    /// </summary>
    private System.Collections.Generic.List<SmpPqSettings> PqSets = new System.Collections.Generic.List<SmpPqSettings>();
    /// <summary>
    /// The single accumulator reused for every period; ClearActRec zeroes it in place after each
    /// ARtoWS.
    /// </summary>
    TActRec AR = new TActRec();
    /// <summary>
    /// Finished periods in input order; WStoPQStatus reads this list to build the merged runs in
    /// PQSlist.
    /// </summary>
    List<TWeekStatus> WSlist = new List<TWeekStatus>();
    List<TPQStatus> PQSlist = new List<TPQStatus>();
    int AD;//Adjustment
    SmpPqSettings pqSet;//Pq setting ze zaznamu
    SmpPqSettings PqSettingUser;//Uživatelem zadaný pq setting
    /// <summary>
    /// Raised whenever pqSet is assigned; AddPQSetToList adds to PqSets only while it is set, and
    /// nothing in this class clears it again.
    /// </summary>
    bool isPQSetChanging;
    /// <summary>
    /// Data-availability flags for the current period. The record handlers only ever clear them,
    /// flicker aside, and CreateWSlist replaces the object at each period start so the finished
    /// TWeekStatus keeps its own copy.
    /// </summary>
    TWeekStatus.OKvalues OKv = new TWeekStatus.OKvalues();

    public PqWeek()
    {
      // Shifts day numbers so that weeks start on the culture's first day. Day 0 of DateTime ticks
      // is a Monday, so Monday gives (8 - 1) % 7 = 0 and Sunday gives (8 - 0) % 7 = 1, which moves
      // each Sunday into the following week number in GetCurWeek.
      AD = (8 - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek) % 7;
      // Puts BadConfig and Period into their nothing-collected state before any record arrives.
      ClearActRec();
      WSlist.Clear();
      PQSlist.Clear();
    }

    /// <summary>
    /// Nominal frequency that SetLimits uses to turn the frequency bands into hertz; it is replaced
    /// from the Install configuration's Fnom before SetLimits runs.
    /// </summary>
    float Fnom = 50;//nominalni frekvence ze Simonu
    /// <summary>
    /// Each AddToRec overload overwrites this, so the type of the period's last record decides the
    /// reported source.
    /// </summary>
    TWeekStatus.Esource Vsource = TWeekStatus.Esource.None;

    /// <summary>
    /// Přidá data za jeden simonovský zápis do balíku. Starý Simon
    /// </summary>
    private void AddToRec(SmpArchivePQMainDB d)
    {
      // Old-format records carry ready-made verdict codes, so this overload only adds counts and
      // never compares values against limits.
      Vsource = TWeekStatus.Esource.PQ;

      // The setting is compared by reference, so a new object from the record counts as a change
      // even when its values are equal.
      if (d.conf != null && d.conf.pqSetting != null && pqSet != d.conf.pqSetting)
      {
        pqSet = d.conf.pqSetting;
        isPQSetChanging = true;
      }
      // Clearing BadConfig marks the period as having at least one accepted record; ClearActRec
      // sets it back to true.
      AR.BadConfig = false;
      AR.PocetMereni++;
      AR.CasPoslednihoZaznamu = d.key.TimeLocal;
      if (AR.CasPrvnihoZaznamu == DateTime.MinValue)
        AR.CasPrvnihoZaznamu = d.key.TimeLocal;
      // f_count adds every sample class the device reported for this record, so ARtoWS can later
      // divide f_allways and f_mostly by the real sample total.
      AR.f_count += d.f_above + d.f_below + d.f_always;
      AR.f_mostly += d.f_usualy;
      AR.f_allways += d.f_always;

      byte b;
      for (int Pfz = 0; Pfz < 3; Pfz++)
      {
        // Each phase has a two-bit code: 1 counts only in the always counter, 2 counts in both
        // counters, and any other value counts in neither. For U = 0b100110, phase 1 gets code 2,
        // phase 2 code 1 and phase 3 code 2.
        b = (byte)((d.U >> (Pfz * 2)) & 3);
        if (b == 1)
          AR.U_vzdy[Pfz] += 1;
        else if (b == 2)
        {
          AR.U_vetsinou[Pfz]++;
          AR.U_vzdy[Pfz] += 1;
        }
      }
      // Unbalance uses the same 1/2 coding as the phase voltages.
      byte a = d.unbalance;
      if (a == 1)
        AR.UNB_vzdy += 1;
      else if (a == 2)
      {
        AR.UNB_vetsinou++;
        AR.UNB_vzdy += 1;
      }

      // Bit i - 1 of each phase mask raises Harm2 index i, so bits 0 to 23 fill indices 1 to 24;
      // Harm counts a phase only when all 32 bits are set.
      for (int i = 1; i < 25; i++)
      {
        int j = 1 << (i - 1);
        if ((d.HarmU1 & j) == j) AR.Harm2[0][i]++;
        if ((d.HarmU2 & j) == j) AR.Harm2[1][i]++;
        if ((d.HarmU3 & j) == j) AR.Harm2[2][i]++;
      }
      if (d.HarmU1 == uint.MaxValue) AR.Harm[0]++;
      if (d.HarmU2 == uint.MaxValue) AR.Harm[1]++;
      if (d.HarmU3 == uint.MaxValue) AR.Harm[2]++;

      // THD bits 0, 1 and 2 belong to phases 1, 2 and 3.
      if ((d.THD & 1) != 0) AR.THD[0]++;
      if ((d.THD & 2) != 0) AR.THD[1]++;
      if ((d.THD & 4) != 0) AR.THD[2]++;

      if ((d.conf != null) && (d.conf.config != null))
      {
        // Flicker bits 0x10, 0x20 and 0x40 are counted only with FlickerTshort 10 and FlickerTlong
        // 12; any other configuration, or a missing one, clears the flicker flag, so ARtoWS
        // reports NaN for flicker.
        if (d.conf.config.FlickerTshort == 10 && d.conf.config.FlickerTlong == 12)
        {
          if ((d.flicker & 0x10) != 0) AR.flicker[0]++;
          if ((d.flicker & 0x20) != 0) AR.flicker[1]++;
          if ((d.flicker & 0x40) != 0) AR.flicker[2]++;
          AR.FlickerOK = true;
          OKv.flicker = true;
        }
        else
        {
          OKv.flicker = false;
          AR.FlickerOK = false;
        }
      }
      else
      {
        OKv.flicker = false;
        AR.FlickerOK = false;
      }
    }

    /// <summary>
    /// Přidá data za jeden simonovský zápis do balíku. Nový Simon new
    /// </summary>
    private void AddToRec(SmpSimonMainDBBase d)
    {
      // New-format records carry measured values, so this overload scales them and compares them
      // with the active SmpPqSettings.
      Vsource = TWeekStatus.Esource.Main;

      // The timestamps are taken before the RecInterval check, so a skipped record still stretches
      // the period's time span.
      AR.CasPoslednihoZaznamu = d.key.TimeLocal;
      if (AR.CasPrvnihoZaznamu == DateTime.MinValue)
        AR.CasPrvnihoZaznamu = d.key.TimeLocal;

      // A negative RecInterval drops the record from all counts; if every record of a period is
      // dropped, PocetMereni stays 0 and BadConfig stays true, so ARtoWS reports ConfigErr.
      if (d.conf.arcConfig.RecInterval < 0) return;

      #region Ochrana nedovolenych nastaveni
      if (d.conf.arcConfig.RecInterval < 0) return;
      #endregion

      #region zpristupnění hodnot
      // NaN or missing values clear the matching OKv flag; the flag is not set back within the
      // period, so one gap hides that quantity for the whole period.
      if (d.avg_uLL == null)
        OKv.uLL1 = OKv.uLL2 = OKv.uLL3 = false;
      else
      {
        if (float.IsNaN(d.avg_uLL.u1C))
          OKv.uLL1 = false;
        if (float.IsNaN(d.avg_uLL.u2C))
          OKv.uLL2 = false;
        if (float.IsNaN(d.avg_uLL.u3C))
          OKv.uLL3 = false;
      }
      if (d.avg_uLN == null)
        OKv.uLN1 = OKv.uLN2 = OKv.uLN3 = false;
      else
      {
        if (float.IsNaN(d.avg_uLN.u1C))
          OKv.uLN1 = false;
        if (float.IsNaN(d.avg_uLN.u2C))
          OKv.uLN2 = false;
        if (float.IsNaN(d.avg_uLN.u3C))
          OKv.uLN3 = false;
      }
      if (d.fdb == null)
        OKv.f = false;
      if (float.IsNaN(d.UNBuc))
        OKv.UNBuc = false;
      // Per-phase harmonic arrays need at least 25 entries because indices 1 to 24 are read below.
      if (d.HarmU == null || d.HarmU.Length < 1)
        OKv.HarmU = false;
      else
      {
        if (d.HarmU[0] == null || d.HarmU[0].Length < 25)
          OKv.HarmU1 = false;
        if (d.HarmU.Length < 2 || d.HarmU[1] == null || d.HarmU[1].Length < 25)
          OKv.HarmU2 = false;
        if (d.HarmU.Length < 3 || d.HarmU[2] == null || d.HarmU[2].Length < 25)
          OKv.HarmU3 = false;
      }
      if (d.avg_uTHD == null)
        OKv.uTHD = false;
      else
      {
        if (float.IsNaN(d.avg_uTHD.t1C))
          OKv.uTHD1 = false;
        if (float.IsNaN(d.avg_uTHD.t2C))
          OKv.uTHD2 = false;
        if (float.IsNaN(d.avg_uTHD.t3C))
          OKv.uTHD3 = false;
      }

      #endregion

      // Without a user setting, the record's own setting is adopted when it changes, or a default
      // SmpPqSettings is used when none has been seen; a user setting only fills an empty pqSet.
      if (PqSettingUser == null)
      {
        if (d.conf != null && d.conf.pqSetting != null && pqSet != d.conf.pqSetting)
        {
          pqSet = d.conf.pqSetting;
          isPQSetChanging = true;
        }
        else if (pqSet == null)
        {
          pqSet = new SmpPqSettings();
          isPQSetChanging = true;
        }
      }
      else if (pqSet == null)
      {
        pqSet = PqSettingUser;
        isPQSetChanging = true;
      }
      #region  Přidání týdne

      // CheckToZeroes runs on every record; the frequency counters are skipped while the setting
      // reports Zeroes.
      pqSet.CheckToZeroes();
      AR.BadConfig = false;
      AR.PocetMereni++;
      if (OKv.f && !pqSet.Zeroes)
      {
        int f_above = d.fdb.f_above;
        int f_below = d.fdb.f_below;
        int f_always = d.fdb.f_always;
        AR.f_count += d.fdb.f_above + d.fdb.f_below + d.fdb.f_always;
        AR.f_mostly += d.fdb.f_mostly;
        AR.f_allways += d.fdb.f_always;
      }
      float rek;
      float[] uuu = new float[3];
      // Bit 0 of pqSetup selects line-to-line voltages, which are scaled against NomU times the
      // square root of 3.
      if ((pqSet.pqSetup & 1) != 0)
      {
        // rek turns a voltage into ten-thousandths of nominal, the units of the band limits. With
        // MTNc 1 and NomU 230, 10000 / (230 × 1.732) ≈ 25.1, so 400 V gives about 10041.
        rek = (10000.0F / (d.conf.installConfig.MTNc * d.conf.installConfig.NomU * QUADETOR.Library.Math.SQRT3));
        if (OKv.uLL1) uuu[0] = d.avg_uLL.u1C * rek;
        if (OKv.uLL2) uuu[1] = d.avg_uLL.u2C * rek;
        if (OKv.uLL3) uuu[2] = d.avg_uLL.u3C * rek;
      }
      else
      {
        // Line-to-neutral case: with MTNc 1 and NomU 230, rek ≈ 43.48 and 230 V maps to exactly
        // 10000.
        rek = (10000.0F / (d.conf.installConfig.MTNc * d.conf.installConfig.NomU));
        if (OKv.uLN1) uuu[0] = d.avg_uLN.u1C * rek;
        if (OKv.uLN2) uuu[1] = d.avg_uLN.u2C * rek;
        if (OKv.uLN3) uuu[2] = d.avg_uLN.u3C * rek;
      }


      // Only a value inside the all band can count for the most band, so U_vetsinou never exceeds
      // U_vzdy; an unavailable phase keeps 0 in uuu and is checked as 0.
      for (int Pfz = 0; Pfz < 3; Pfz++)
      {
        if ((uuu[Pfz] >= pqSet.U_allLowBand) && (uuu[Pfz] <= pqSet.U_allHighBand))
        {
          AR.U_vzdy[Pfz]++;
          if ((uuu[Pfz] >= pqSet.U_mostLowBand) && (uuu[Pfz] <= pqSet.U_mostHighBand))
            AR.U_vetsinou[Pfz]++;
        }
      }
      // UNBuc is multiplied by 100 before the comparison; SetLimits divides the same limits by 100
      // for the universal path, so both paths work on one scale.
      rek = d.UNBuc * 100;
      if ((OKv.UNBuc) && (rek <= pqSet.UNB_U_allLimit))
      {

        AR.UNB_vzdy++;
        if (rek <= pqSet.UNB_U_mostLimit)
          AR.UNB_vetsinou++;
      }
      // A phase's Harm count rises unless one of its checked orders exceeds its limit; rek here
      // has no square root of 3 in either voltage mode.
      bool HarmU1ok = true, HarmU2ok = true, HarmU3ok = true;
      rek = 10000.0F / (d.conf.installConfig.MTNc * d.conf.installConfig.NomU);
      if (OKv.HarmU)
        for (int i = 1; i < 25; i++)
        {
          // Orders whose limit is 0 are not checked and leave Harm2 unchanged at that index.
          if (pqSet.harm_Limit[i] != 0)
          {
            if (OKv.HarmU1)
            {
              uuu[0] = d.HarmU[0][i] * rek;
              if (uuu[0] <= pqSet.harm_Limit[i])
                AR.Harm2[0][i]++;
              else
                HarmU1ok = false;
            }
            if (OKv.HarmU2)
            {
              uuu[1] = d.HarmU[1][i] * rek;
              if (uuu[1] <= pqSet.harm_Limit[i])
                AR.Harm2[1][i]++;
              else
                HarmU2ok = false;
            }
            if (OKv.HarmU3)
            {
              uuu[2] = d.HarmU[2][i] * rek;
              if (uuu[2] <= pqSet.harm_Limit[i])
                AR.Harm2[2][i]++;
              else
                HarmU3ok = false;
            }
          }
        }
      if (HarmU1ok)
        AR.Harm[0]++;
      if (HarmU2ok)
        AR.Harm[1]++;
      if (HarmU3ok)
        AR.Harm[2]++;
      // THD is multiplied by 100 to match THDU_Limit, and the three phases are tested only when
      // the whole THD block is present.
      if (OKv.uTHD)
      {
        if (d.avg_uTHD.t1C * 100 <= pqSet.THDU_Limit)
          AR.THD[0]++;
        if (d.avg_uTHD.t2C * 100 <= pqSet.THDU_Limit)
          AR.THD[1]++;
        if (d.avg_uTHD.t3C * 100 <= pqSet.THDU_Limit)
          AR.THD[2]++;
      }
      // Plt is judged against Plt_mostLimit, and only when FlickerTshort is 10 and FlickerTlong is
      // 12.
      if ((d.flikr != null) && (d.conf.config != null) && (d.conf.config.FlickerTshort == 10) && (d.conf.config.FlickerTlong == 12))
      {
        float fl_limit = (float)(pqSet.Plt_mostLimit);
        // A Plt above 9500, or a NaN flikr_Plt1C, counts as passing.
        if ((d.flikr.flikr_Plt1 <= fl_limit) || (d.flikr.flikr_Plt1 > 9500) || (float.IsNaN(d.flikr.flikr_Plt1C)))
          AR.flicker[0]++;
        if ((d.flikr.flikr_Plt2 <= fl_limit) || (d.flikr.flikr_Plt2 > 9500) || (float.IsNaN(d.flikr.flikr_Plt1C)))
          AR.flicker[1]++;
        if ((d.flikr.flikr_Plt3 <= fl_limit) || (d.flikr.flikr_Plt3 > 9500) || (float.IsNaN(d.flikr.flikr_Plt1C)))
          AR.flicker[2]++;
        AR.FlickerOK = true;
        OKv.flicker = true;
      }
      else
      {
        // Without usable flicker data every phase counts as passing, but the cleared flicker flag
        // makes ARtoWS publish NaN for flicker.
        AR.flicker[0]++;
        AR.flicker[1]++;
        AR.flicker[2]++;
        OKv.flicker = false;
        AR.FlickerOK = false;
      }

      #endregion
    }

    /// <summary>
    /// Zformátuje hodnoty podle PqSetting
    /// </summary>
    private void SetLimits(SmpPqSettings set)
    {
      // Turns the per-ten-thousand and per-hundred values of a setting into the absolute limits
      // used by the universal path. Bit 0 of pqSetup also sets LL, which picks the phase-pair
      // property names in AddToRec(UniArchiveBase).
      float U = set.NomU;
      LL = (set.pqSetup & 1) == 1;
      if (LL)
      {
        // 230 maps to exactly 400 rather than 230 × √3 ≈ 398.4, and other values are multiplied by
        // √3; NomU of the passed object is overwritten with the result.
        if (U == 230)
          U = 400;
        else
          U *= (float)Math.Sqrt(3);
      }
      set.NomU = U;

      // Example: U_allLowBand 9000 with U 230 gives 207 V, and U_allHighBand 11000 gives 253 V.
      allL_U = set.U_allLowBand / 10000f * U;
      allH_U = set.U_allHighBand / 10000f * U;
      mostL_U = set.U_mostLowBand / 10000f * U;
      mostH_U = set.U_mostHighBand / 10000f * U;

      // THD, unbalance and flicker limits are stored times 100 in the setting; for example,
      // THDU_Limit 800 becomes 8.
      thdLimit = (float)set.THDU_Limit / 100;
      allH_Unb = (float)set.UNB_U_allLimit / 100;
      mostH_Unb = (float)set.UNB_U_mostLimit / 100;
      flickerLimit = (float)set.Plt_mostLimit / 100;
      flickerLimitPst = (float)set.Pst_mostLimit / 100;

      // Frequency bands are scaled by Fnom: f_allLowBand 9950 with Fnom 50 gives 49.75 Hz.
      allL_f = set.f_allLowBand / 10000f * Fnom;
      allH_f = set.f_allHighBand / 10000f * Fnom;
      mostL_f = set.f_mostLowBand / 10000f * Fnom;
      mostH_f = set.f_mostHighBand / 10000f * Fnom;

      // harmLimit gets one entry per harm_Limit entry; the harmonic Add overload reads indices up
      // to 49, so harm_Limit must have at least 50 entries.
      var har = set.harm_Limit;
      int l = har.Length;
      harmLimit = new float[l];
      for (int i = 0; i < l; i++)
        harmLimit[i] = (float)har[i] / 10000;
    }

    /// <summary>
    /// Absolute limits produced by SetLimits; they stay at 0 until SetLimits runs, which happens
    /// before the first universal record is counted.
    /// </summary>
    float allL_U, allH_U;
    float mostL_U, mostH_U;
    float allL_f, allH_f;
    float mostL_f, mostH_f;
    float thdLimit;
    float allH_Unb, mostH_Unb;
    float[] harmLimit;
    bool LL;
    /// <summary>
    /// Range check for one record. A missing property, or a value rejected by
    /// IsNaNInfinityOrMaxMin, clears ok and counts nothing. Otherwise a value in [allL, allH]
    /// raises allCntr and, if it is also in [mostL, mostH], raises mostCntr. ok is never set to
    /// true here.
    /// </summary>
    private void Add(PropertyDescEx prop, UniArchiveBase d, float allL, float allH, float mostL, float mostH,
      ref int allCntr, ref int mostCntr, ref bool ok)
    {
      if (prop == null)
      {
        ok = false;
        return;
      }
      float val = (float)prop.GetValue(d);
      if (QUADETORConvert.IsNaNInfinityOrMaxMin(val))
      {
        ok = false;
        return;
      }
      if ((val >= allL) && (val <= allH))
      {
        allCntr++;
        if ((val >= mostL) && (val <= mostH))
          mostCntr++;
      }
    }
    /// <summary>
    /// Upper-limit check: a missing property clears ok, while a value rejected by
    /// IsNaNInfinityOrMaxMin counts as passing, just like a value at or below max.
    /// </summary>
    private void Add(PropertyDescEx prop, UniArchiveBase d, float max, ref int Cntr, ref bool ok)
    {
      if (prop == null)
      {
        ok = false;
        return;
      }
      float val = (float)prop.GetValue(d);
      if (QUADETORConvert.IsNaNInfinityOrMaxMin(val) || (val <= max))
        Cntr++;
    }
    /// <summary>
    /// False for a phase when its fundamental property is absent for the current record type; the
    /// harmonic check is then skipped and that phase's OKv harmonic flag is cleared.
    /// </summary>
    bool HarmOK1, HarmOK2, HarmOK3;
    /// <summary>
    /// Checks each order as a ratio to the fundamental read from prop1: a fundamental of 230 and an
    /// order value of 11.5 give 0.05, which passes a harmLimit of 0.06 (harm_Limit 600). Indices
    /// with limit 0 or no property are skipped, a value of 0 passes without division, and Cntr
    /// rises only when no checked order failed.
    /// </summary>
    private void Add(PropertyDescEx[] prop, PropertyDescEx prop1, UniArchiveBase d, int[] Cntrs, ref int Cntr)
    {
      float f = (float)prop1.GetValue(d);
      float val;
      bool ok = true;
      PropertyDescEx pd;
      for (int i = 1; i < 50; i++)
        if (harmLimit[i] != 0)
        {
          pd = prop[i];
          if (pd != null)
          {
            val = (float)pd.GetValue(d);
            if (val == 0)
              Cntrs[i]++;
            else
            {
              val = val / f;
              if (val <= harmLimit[i])
                Cntrs[i]++;
              else
                ok = false;
            }
          }
        }
      if (ok)
        Cntr++;
    }
    /// <summary>
    /// Returns the first property found among the name stems, each built as stem + phase + "_C";
    /// for stem U_U and phase 12 it looks up U_U12_C first, then U_avg_U12_C.
    /// </summary>
    PropertyDescEx GetProp(Type t, string faze, params string[] names)
    {
      foreach (string s in names)
      {
        var p = PropertyDescEx.GetByName2(s + faze + "_C", t);
        if (p != null)
          return p;
      }
      return null;
    }

    float flickerLimit;
    float flickerLimitPst;
    /// <summary>
    /// Set when the device configuration's frequency bands differ from the user setting's bands;
    /// the device's own frequency counters are then not used, and the average frequency is checked
    /// instead.
    /// </summary>
    bool FreqSettingDiff = false;
    /// <summary>
    /// Setting taken from the device configuration valid for the current record; it is restored
    /// into pqSet after each interval reset.
    /// </summary>
    SmpPqSettings curPQSet = null;
    /// <summary>
    /// Time of the next configuration entry: MinValue makes the first universal record load a
    /// configuration, and MaxValue means no further switch.
    /// </summary>
    DateTime NextCfgTime = DateTime.MinValue;
    DateTime prev;
    /// <summary>
    /// Device configurations; the switch loop only walks forward, so entries must be in ascending
    /// key.Time order, and nextCfgID points one past the entry in force.
    /// </summary>
    IList<UniConfig> confsUNI;
    int nextCfgID;
    /// <summary>
    /// Record type whose property descriptors are cached below; a record of another type triggers a
    /// fresh lookup.
    /// </summary>
    Type oTyp;
    PropertyDescEx PU1, PU2, PU3;
    PropertyDescEx PTHD1, PTHD2, PTHD3;
    PropertyDescEx PPst1, PPst2, PPst3;
    PropertyDescEx PPlt1, PPlt2, PPlt3;
    PropertyDescEx PUnb;
    PropertyDescEx PfAbow, PfBelow, Pf95, Pf100;
    PropertyDescEx PHarm1f, PHarm2f, PHarm3f;
    PropertyDescEx[] PHarm1, PHarm2, PHarm3;
    PropertyDescEx PFreq;
    /// <summary>
    /// Přidá data za jeden simonovský zápis do balíku
    /// </summary>
    private void AddToRec(UniArchiveBase d)
    {
      // Reads a device counter stored as byte, uint or UInt16; any other boxed type makes the cast
      // throw, which ends the run in the catch block of CreateWSlist.
      int GetPQ(PropertyDescEx prop)
      {
        object b = prop.GetValue(d);
        if (b is byte)
        {
          return (byte)b;
        }
        else
          if (b is uint)
        {
          uint ui16 = (uint)b;
          return (int)ui16;
        }
        else
        {
          UInt16 ui16 = (UInt16)b;

          return ui16;
        }
      }
      Vsource = TWeekStatus.Esource.Universal;

      // The raw Time drives configuration switching, while its local conversion sets the period's
      // first and last times.
      DateTime gt = d.Time;
      DateTime LocalTime = gt.ToLocalTime();
      AR.CasPoslednihoZaznamu = LocalTime;
      if (AR.CasPrvnihoZaznamu == DateTime.MinValue)
        AR.CasPrvnihoZaznamu = LocalTime;

      // A user setting fills pqSet once; its limits were already set by SetLimits in the entry
      // method.
      if ((PqSettingUser != null) && (pqSet == null))
      {
        pqSet = PqSettingUser;
        isPQSetChanging = true;
      }
      // The device configuration is looked up again only when a record reaches NextCfgTime.
      if (gt >= NextCfgTime)
      {
        #region Nalezení a aplikování pq Setting
        // With no configurations and no user setting, a default setting is used for the rest of
        // the run; with a user setting nothing changes here.
        if ((confsUNI == null) || (confsUNI.Count == 0))
        {
          if (PqSettingUser == null)
          {
            curPQSet = new SmpPqSettings();//novy pokud sender nebude zadan a budou chybet data
            NextCfgTime = DateTime.MaxValue;
          }
        }
        else
        {
          // Advances to the last configuration not later than gt. With entries at T0 < T1 < T2 and
          // gt between T1 and T2, nextCfgID goes to 1, then 2, and stops with NextCfgTime = T2, so
          // entry 1 is used. A record before T0 still gets entry 0.
          do
          {
            nextCfgID++;
            if (nextCfgID >= confsUNI.Count)
            {
              NextCfgTime = DateTime.MaxValue;
              break;
            }
            NextCfgTime = confsUNI[nextCfgID].key.Time;
          }
          while (gt >= NextCfgTime);
          UniversalConfigs uc = confsUNI[nextCfgID - 1].ToUniversalConfigs();
          int icI = uc.GetConfIC("Install");
          // This local Fnom shadows the field; the field is updated only when there is no user
          // setting, and that happens before SetLimits reads it.
          float Fnom = uc.GetValue<float>(icI, "Fnom", 50);
          bool flickerConfig = false;
          curPQSet = uc.GetSMPPQSetting(ref flickerConfig);
          if (curPQSet == null) curPQSet = new SmpPqSettings();
          curPQSet.NomF = Fnom;
          // With a user setting, the device setting only serves for comparing frequency bands, and
          // the field limits stay those of the user setting.
          if (PqSettingUser != null)
          {
            float _allL_f = curPQSet.f_allLowBand / 10000f * Fnom;
            float _allH_f = curPQSet.f_allHighBand / 10000f * Fnom;
            float _mostL_f = curPQSet.f_mostLowBand / 10000f * Fnom;
            float _mostH_f = curPQSet.f_mostHighBand / 10000f * Fnom;
            FreqSettingDiff = (allL_f != _allL_f) || (allH_f != _allH_f) || (mostL_f != _mostL_f) || (mostH_f != _mostH_f);
            //pokud se zmeni zadani z terminalu
          }
          else
            this.Fnom = Fnom;
        }
        // Without a user setting, the device setting becomes the active one: defaults are filled
        // in, the absolute limits are recomputed and LL may change.
        if (PqSettingUser == null)
        {
          curPQSet.CheckToZeroes();
          SetLimits(curPQSet);
          pqSet = curPQSet;
          isPQSetChanging = true;
        }
        #endregion
      }
      else if ((PqSettingUser == null) && (pqSet != curPQSet))
      {
        // After an interval boundary pqSet is null, so the device setting is reinstated and marked
        // as a change, which lets AddPQSetToList record it in the new period's list.
        pqSet = curPQSet;
        isPQSetChanging = true;
      }
      #region param
      Type t = d.GetType();
      // Property descriptors are resolved only when the record type changes, and are reused for
      // all following records of that type.
      if (t != oTyp)
      {
        oTyp = t;
        // LL picks the phase-pair suffixes 12, 23 and 31 instead of 1, 2 and 3, so the same stems
        // find either line-to-line or line-to-neutral values.
        string fa1 = LL ? "12" : "1";
        string fa2 = LL ? "23" : "2";
        string fa3 = LL ? "31" : "3";
        PU1 = GetProp(t, fa1, "U_U", "U_avg_U");
        PU2 = GetProp(t, fa2, "U_U", "U_avg_U");
        PU3 = GetProp(t, fa3, "U_U", "U_avg_U");

        PTHD1 = GetProp(t, fa1, "Harmonics/THDU_THDU", "Harmonics/THDU_avg_THDU", "THDU_THDU", "THDU_avg_THDU", "THD_THDU");
        PTHD2 = GetProp(t, fa2, "Harmonics/THDU_THDU", "Harmonics/THDU_avg_THDU", "THDU_THDU", "THDU_avg_THDU", "THD_THDU");
        PTHD3 = GetProp(t, fa3, "Harmonics/THDU_THDU", "Harmonics/THDU_avg_THDU", "THDU_THDU", "THDU_avg_THDU", "THD_THDU");

        PPlt1 = GetProp(t, fa1, "Flicker_Plt", "Flicker_Plt_Plt");
        PPlt2 = GetProp(t, fa2, "Flicker_Plt", "Flicker_Plt_Plt");
        PPlt3 = GetProp(t, fa3, "Flicker_Plt", "Flicker_Plt_Plt");

        PPst1 = GetProp(t, fa1, "Flicker_Pst", "Flicker_Pst_Pst");
        PPst2 = GetProp(t, fa2, "Flicker_Pst", "Flicker_Pst_Pst");
        PPst3 = GetProp(t, fa3, "Flicker_Pst", "Flicker_Pst_Pst");

        // Unbalance has no phase, so the suffix is empty, for example "Symmetrical
        // Components_u2_C".
        PUnb = GetProp(t, "", "Symmetrical Components_u2", "Symmetrical Components_unbU", "Symmetrical components_UnbU");

        // Whether these device frequency counters exist decides, in the check below, if the
        // average frequency is used instead.
        PfAbow = PropertyDescEx.GetByName2("Frequency_Counters_Above_C", t);
        PfBelow = PropertyDescEx.GetByName2("Frequency_Counters_Bellow_C", t);
        Pf95 = PropertyDescEx.GetByName2("Frequency_Counters_Mostly_C", t);
        Pf100 = PropertyDescEx.GetByName2("Frequency_Counters_Always_C", t);
        // Frequency names are tried in the order listed, and the first match is kept.
        PFreq = PropertyDescEx.GetByName2("f_avg_f10s_C", t);
        if (PFreq == null)
        {
          PFreq = PropertyDescEx.GetByName2("f_avg_f_C", t);
          if (PFreq == null)
          {
            PFreq = PropertyDescEx.GetByName2("f_f10s_C", t);
            if (PFreq == null)
            {
              PFreq = PropertyDescEx.GetByName2("f_f_C", t);
              if (PFreq == null)
                PFreq = PropertyDescEx.GetByName2("Frequency_f_C", t);
            }
          }
        }
        // Order 1, the fundamental, is the divisor for the harmonic ratios.
        PHarm1f = PropertyDescEx.GetByName2("Harmonics/Uh_U" + fa1 + "_h,1_C", t);
        PHarm2f = PropertyDescEx.GetByName2("Harmonics/Uh_U" + fa2 + "_h,1_C", t);
        PHarm3f = PropertyDescEx.GetByName2("Harmonics/Uh_U" + fa3 + "_h,1_C", t);

        PHarm1 = new PropertyDescEx[50];
        PHarm2 = new PropertyDescEx[50];
        PHarm3 = new PropertyDescEx[50];
        // Index i holds the property of order i + 1, so index 1 is order 2 and index 49 is order
        // 50; index 0 stays null.
        for (int i = 1; i < 50; i++)
        {
          string h = (i + 1).ToString() + "_C";
          PHarm1[i] = PropertyDescEx.GetByName2("Harmonics/Uh_U" + fa1 + "_h," + h, t);
          PHarm2[i] = PropertyDescEx.GetByName2("Harmonics/Uh_U" + fa2 + "_h," + h, t);
          PHarm3[i] = PropertyDescEx.GetByName2("Harmonics/Uh_U" + fa3 + "_h," + h, t);
        }

        HarmOK1 = HarmOK2 = HarmOK3 = true;

        // A missing fundamental disables the harmonic check for that phase for every record of
        // this type.
        if (PHarm1f == null) HarmOK1 = false;
        if (PHarm2f == null) HarmOK2 = false;
        if (PHarm3f == null) HarmOK3 = false;

      }
      #endregion
      // Every universal record counts in PocetMereni, even if all of its properties are missing.
      AR.BadConfig = false;
      AR.PocetMereni++;

      if (LL)
      {
        Add(PU1, d, allL_U, allH_U, mostL_U, mostH_U, ref AR.U_vzdy[0], ref AR.U_vetsinou[0], ref OKv.uLL1);
        Add(PU2, d, allL_U, allH_U, mostL_U, mostH_U, ref AR.U_vzdy[1], ref AR.U_vetsinou[1], ref OKv.uLL2);
        Add(PU3, d, allL_U, allH_U, mostL_U, mostH_U, ref AR.U_vzdy[2], ref AR.U_vetsinou[2], ref OKv.uLL3);
      }
      else
      {
        Add(PU1, d, allL_U, allH_U, mostL_U, mostH_U, ref AR.U_vzdy[0], ref AR.U_vetsinou[0], ref OKv.uLN1);
        Add(PU2, d, allL_U, allH_U, mostL_U, mostH_U, ref AR.U_vzdy[1], ref AR.U_vetsinou[1], ref OKv.uLN2);
        Add(PU3, d, allL_U, allH_U, mostL_U, mostH_U, ref AR.U_vzdy[2], ref AR.U_vetsinou[2], ref OKv.uLN3);
      }
      // Device counters are used only when the always counter and at least one of the mostly,
      // above or below counters exist, and the user bands match the device's; otherwise each
      // record adds one sample judged from the average frequency.
      if (FreqSettingDiff || (Pf100 == null) || ((Pf95 == null) && (PfAbow == null) && (PfBelow == null)))
      {
        Add(PFreq, d, allL_f, allH_f, mostL_f, mostH_f, ref AR.f_allways, ref AR.f_mostly, ref OKv.f);
        AR.f_count++;
      }
      else
      {
        // The always counter enters both the total and f_allways, and above + below + always makes
        // the total.
        int a = GetPQ(Pf100);
        AR.f_count += GetPQ(PfAbow) + GetPQ(PfBelow) + a;
        AR.f_mostly += GetPQ(Pf95);
        AR.f_allways += a;
      }

      Add(PTHD1, d, thdLimit, ref AR.THD[0], ref OKv.uTHD1);
      Add(PTHD2, d, thdLimit, ref AR.THD[1], ref OKv.uTHD2);
      Add(PTHD3, d, thdLimit, ref AR.THD[2], ref OKv.uTHD3);

      // Lower bounds of minus infinity leave only the upper unbalance limits in effect.
      Add(PUnb, d, float.NegativeInfinity, allH_Unb, float.NegativeInfinity, mostH_Unb, ref AR.UNB_vzdy, ref AR.UNB_vetsinou, ref OKv.UNBuc);
      if (HarmOK1)
        Add(PHarm1, PHarm1f, d, AR.Harm2[0], ref AR.Harm[0]);
      else
        OKv.HarmU1 = false;
      if (HarmOK2)
        Add(PHarm2, PHarm2f, d, AR.Harm2[1], ref AR.Harm[1]);
      else
        OKv.HarmU2 = false;
      if (HarmOK3)
        Add(PHarm3, PHarm3f, d, AR.Harm2[2], ref AR.Harm[2]);
      else
        OKv.HarmU3 = false;

      // ok collects whether any phase had a Plt property. Because this Add overload clears ok1
      // only for a missing property, OKv.flicker is cleared only when all three are missing; the
      // Pst block below repeats this for flickerPst.
      bool ok = false, ok1 = true;
      Add(PPlt1, d, flickerLimit, ref AR.flicker[0], ref ok1);
      ok |= ok1;
      ok1 = true;
      Add(PPlt2, d, flickerLimit, ref AR.flicker[1], ref ok1);
      ok |= ok1;
      ok1 = true;
      Add(PPlt3, d, flickerLimit, ref AR.flicker[2], ref ok1);
      if (!(ok | ok1))
        OKv.flicker = false;

      ok = false; ok1 = true;
      Add(PPst1, d, flickerLimitPst, ref AR.flickerPst[0], ref ok1);
      ok |= ok1;
      ok1 = true;
      Add(PPst2, d, flickerLimitPst, ref AR.flickerPst[1], ref ok1);
      ok |= ok1;
      ok1 = true;
      Add(PPst3, d, flickerLimitPst, ref AR.flickerPst[2], ref ok1);
      if (!(ok | ok1))
        OKv.flickerPst = false;


      // The first record stores its Period; a later record with a different Period switches to the
      // mixed marker MaxValue - 1, which then stays.
      if (AR.Period == uint.MaxValue)
        AR.Period = d.Period;
      else if (AR.Period != uint.MaxValue - 1 && AR.Period != d.Period)
        AR.Period = uint.MaxValue - 1;
    }

    /// <summary>
    /// Vybere, který typ zápisu je vstupním parametrem a provolá korektní funkci pro zpracování do balíku
    /// </summary>
    private void AddToRec(object d)
    {
      // SmpSimonMainDBBase is tested first; records of any other type are ignored here, and the
      // grouping helpers already reject them.
      if (d is SmpSimonMainDBBase) AddToRec(d as SmpSimonMainDBBase);
      else
        if (d is SmpArchivePQMainDB) AddToRec(d as SmpArchivePQMainDB);
      else
        if (d is UniArchiveBase) AddToRec(d as UniArchiveBase);
    }
    /// <summary>
    /// Closes the current period: turns the counters in AR into a TWeekStatus appended to WSlist,
    /// then clears AR. CurentStart, when not MinValue, is the period start supplied by the interval
    /// entry.
    /// </summary>
    private void ARtoWS(DateTime CurentStart)
    {

      TWeekStatus WS = new TWeekStatus();
      WS.pqSet = pqSet;
      WS.pqSets = PqSets;
      WS.Vsource = Vsource;
      // A period with no accepted record, or still flagged BadConfig, gets all-false OKv flags and
      // status ConfigErr or charcteristic_Missing, with no percentages.
      if ((AR.PocetMereni == 0) || (AR.BadConfig))
      {
        WS.OKv = new TWeekStatus.OKvalues(false);
        WS.OK = false;
        WS.OK100 = false;
        WS.PocetMereni = 0;
        WS.BadConfig = AR.BadConfig;
        WS.PlatnaData = false;
        // Start time: the given interval start; otherwise the interval start of the first record,
        // then the calendar week start, then the first record's own time.
        if (interval != null)
        {
          WS.CasZacatkuTydne = CurentStart == DateTime.MinValue ? interval.GetStartOfInterval(AR.CasPrvnihoZaznamu) : CurentStart;
        }
        else if (KalendarniTyden)
          WS.CasZacatkuTydne = QUADETOR.Types.QUADETORTime.GetStartOfWeek(AR.CasPrvnihoZaznamu);
        else
          WS.CasZacatkuTydne = AR.CasPrvnihoZaznamu;
        WS.CasKonceTydne = AR.CasPoslednihoZaznamu;
        if (WS.BadConfig)
          WS.Status = EPQStatusTydne.ConfigErr;
        else
          WS.Status = EPQStatusTydne.charcteristic_Missing;
        WSlist.Add(WS);
        ClearActRec();
        return;
      }
      // OKv is stored by reference; CreateWSlist replaces the object before the next period, so
      // later records do not change this entry.
      WS.OKv = OKv;
      int PM = AR.PocetMereni;
      bool OK = true;
      bool OK100 = true;

      WS.PlatnaData = true;
      WS.BadConfig = AR.BadConfig;
      if (interval != null)
        WS.CasZacatkuTydne = CurentStart == DateTime.MinValue ? interval.GetStartOfInterval(AR.CasPrvnihoZaznamu) : CurentStart;
      else if (KalendarniTyden)
        WS.CasZacatkuTydne = QUADETOR.Types.QUADETORTime.GetStartOfWeek(AR.CasPrvnihoZaznamu);
      else
        WS.CasZacatkuTydne = AR.CasPrvnihoZaznamu;
      WS.CasKonceTydne = AR.CasPoslednihoZaznamu;
      WS.PocetMereni = PM;

      // Frequency shares use f_count as the denominator, while all other shares use PocetMereni.
      if (WS.OKv.f)
      {
        WS.f_vzdy = (float)AR.f_allways / (float)AR.f_count * 100;
        WS.f_vetsinou = (float)AR.f_mostly / (float)AR.f_count * 100;
        WS.f_count = AR.f_count;
      }
      bool[] harmU = new bool[3] { WS.OKv.HarmU1, WS.OKv.HarmU2, WS.OKv.HarmU3 };
      // Voltage availability follows the same pqSetup bit 0 that chose line-to-line or
      // line-to-neutral scaling.
      bool[] voltages = (pqSet != null && (pqSet.pqSetup & 1) != 0) ? new bool[3] { WS.OKv.uLL1, WS.OKv.uLL2, WS.OKv.uLL3 } : new bool[3] { WS.OKv.uLN1, WS.OKv.uLN2, WS.OKv.uLN3 };
      for (int Pfz = 0; Pfz < 3; Pfz++)
      {
        if (voltages[Pfz])
        {
          WS.U_vzdy[Pfz] = (float)AR.U_vzdy[Pfz] / (float)PM * 100;
          WS.U_vetsinou[Pfz] = (float)AR.U_vetsinou[Pfz] / (float)PM * 100;
        }
        if (WS.OKv.uTHD)
          WS.THD[Pfz] = (float)AR.THD[Pfz] / (float)PM * 100;
        if (WS.OKv.flicker)
          WS.flicker[Pfz] = (float)AR.flicker[Pfz] / (float)PM * 100;
        if (WS.OKv.flickerPst)
          WS.flickerPst[Pfz] = (float)AR.flickerPst[Pfz] / (float)PM * 100;
        if (WS.OKv.HarmU && harmU[Pfz])
        {
          WS.Harm[Pfz] = (float)AR.Harm[Pfz] / (float)PM * 100;
          for (int i = 0; i < 50; i++)
            WS.Harm2[Pfz][i] = (float)AR.Harm2[Pfz][i] / (float)PM * 100;
        }
      }
      if (WS.OKv.UNBuc)
      {
        WS.UNB_vetsinou = (float)AR.UNB_vetsinou / (float)PM * 100;
        WS.UNB_vzdy = (float)AR.UNB_vzdy / (float)PM * 100;
      }
      // Every frequency sample must be in the always count, otherwise both OK and OK100 fail; OK
      // then also needs at least 99.5 % in the mostly count. With 1000 samples, 996 mostly passes,
      // while 994 fails OK and leaves OK100 true.
      if (WS.OKv.f && AR.f_count > 0)
      {
        if (AR.f_allways == AR.f_count)
        {
          if (!((float)AR.f_mostly / (float)AR.f_count >= 0.995)) OK = false;
        }
        else
        { OK = false; OK100 = false; }
      }
      // Voltages use the same rule with a 95 % threshold. With 1008 records all in the all band
      // and 950 in the most band, 950 / 1008 ≈ 0.942 fails OK while OK100 stays true.
      for (int Pfz = 0; Pfz < 3; Pfz++)
      {
        if (voltages[Pfz])
        {
          if (AR.U_vzdy[Pfz] == PM)
          {
            if (!((float)AR.U_vetsinou[Pfz] / (float)PM >= 0.95)) OK = false;
          }
          else
          { OK = false; OK100 = false; }
        }
      }

      if (WS.OKv.UNBuc)
      {
        if (AR.UNB_vzdy == PM)
        {
          if (!((float)AR.UNB_vetsinou / (float)PM >= 0.95)) OK = false;
        }
        else
        { OK = false; OK100 = false; }
      }
      // For harmonics, OK100 needs a pass in every record, while OK needs at least 95 %.
      if (WS.OKv.HarmU)
      {
        if (WS.OKv.HarmU1)
        {
          if (AR.Harm[0] != PM) OK100 = false;
          if (!((float)AR.Harm[0] / (float)PM >= 0.95)) OK = false;
        }
        if (WS.OKv.HarmU2)
        {
          if (AR.Harm[1] != PM) OK100 = false;
          if (!((float)AR.Harm[1] / (float)PM >= 0.95)) OK = false;
        }
        if (WS.OKv.HarmU3)
        {
          if (AR.Harm[2] != PM) OK100 = false;
          if (!((float)AR.Harm[2] / (float)PM >= 0.95)) OK = false;
        }
      }
      // THD judges all three phases together: any phase below 100 % clears OK100, and any phase
      // below 95 % clears OK.
      if (WS.OKv.uTHD)
      {
        if ((AR.THD[0] != PM) || (AR.THD[1] != PM) || (AR.THD[2] != PM))
          OK100 = false;
        if (!(((float)AR.THD[0] / (float)PM >= 0.95) && ((float)AR.THD[1] / (float)PM >= 0.95) && ((float)AR.THD[2] / (float)PM >= 0.95)))
          OK = false;
      }
      if (WS.OKv.flicker)
      {
        WS.flicker[0] = (float)AR.flicker[0] / (float)PM * 100;
        WS.flicker[1] = (float)AR.flicker[1] / (float)PM * 100;
        WS.flicker[2] = (float)AR.flicker[2] / (float)PM * 100;
        if ((AR.flicker[0] != PM) || (AR.flicker[1] != PM) || (AR.flicker[2] != PM))
          OK100 = false;
        if (!(((float)AR.flicker[0] / (float)PM >= 0.95) && (((float)AR.flicker[1] / (float)PM >= 0.95)) && ((float)AR.flicker[2] / (float)PM >= 0.95)))
          OK = false;
      }
      else
      {
        WS.flicker[0] = float.NaN;
        WS.flicker[1] = float.NaN;
        WS.flicker[2] = float.NaN;
      }
      // Pst affects only OK100, never OK.
      if (WS.OKv.flickerPst)
      {
        WS.flickerPst[0] = (float)AR.flickerPst[0] / (float)PM * 100;
        WS.flickerPst[1] = (float)AR.flickerPst[1] / (float)PM * 100;
        WS.flickerPst[2] = (float)AR.flickerPst[2] / (float)PM * 100;
        if ((AR.flickerPst[0] != PM) || (AR.flickerPst[1] != PM) || (AR.flickerPst[2] != PM))
          OK100 = false;
      }
      else
      {
        WS.flickerPst[0] = float.NaN;
        WS.flickerPst[1] = float.NaN;
        WS.flickerPst[2] = float.NaN;
      }
      AR.OK = OK;
      WS.OK = OK;
      WS.OK100 = OK100;
      // Any failed check gives Bad_settings; OK100 is stored but does not change the status.
      if (OK) WS.Status = EPQStatusTydne.OK;
      else WS.Status = EPQStatusTydne.Bad_settings;
      WS.Period = AR.Period;
      WSlist.Add(WS);
      ClearActRec();
    }

    /// <summary>
    /// Merges consecutive entries with equal status into TPQStatus runs and inserts a
    /// charcteristic_Missing run across each gap; only the calendar or rolling-week CreateWSlist
    /// calls it.
    /// </summary>
    private void WStoPQStatus()
    {
      if (WSlist.Count == 0) return;
      TPQStatus info;
      if (KalendarniTyden)
      {
        int CurWeek, PrevWeek;
        PrevWeek = GetCurWeek(WSlist[0].CasZacatkuTydne);
        info = new TPQStatus();
        info.StartTime = WSlist[0].CasZacatkuTydne;
        info.EndTime = WSlist[0].CasKonceTydne;
        info.Status = WSlist[0].Status;
        EPQStatusTydne Posledni = WSlist[0].Status;
        for (int i = 1; i < WSlist.Count; i++)
        {
          CurWeek = GetCurWeek(WSlist[i].CasZacatkuTydne);
          // Example: weeks 100 OK, 101 OK and 104 Bad give an OK run over weeks 100 and 101, a
          // missing run from the end of 101 to the start of 104, and a Bad run for 104. A current
          // week number of 0 never opens a gap.
          if ((CurWeek > PrevWeek + 1) && (CurWeek != 0))
          {
            PQSlist.Add(info);
            TPQStatus previousInfo = info;
            info = new TPQStatus();
            info.StartTime = previousInfo.EndTime;
            info.EndTime = WSlist[i].CasZacatkuTydne;
            info.Status = EPQStatusTydne.charcteristic_Missing;
            Posledni = EPQStatusTydne.charcteristic_Missing;
          }
          // After a gap, Posledni is charcteristic_Missing, so the next week starts a new run
          // unless it is itself missing.
          if (WSlist[i].Status == Posledni)
            info.EndTime = WSlist[i].CasKonceTydne;
          else
          {
            PQSlist.Add(info);
            info = new TPQStatus();
            info.StartTime = WSlist[i].CasZacatkuTydne;
            info.EndTime = WSlist[i].CasKonceTydne;
            info.Status = WSlist[i].Status;
            Posledni = WSlist[i].Status;
          }
          PrevWeek = CurWeek;
        }
        PQSlist.Add(info);
      }
      else
      {
        info = new TPQStatus();
        info.StartTime = WSlist[0].CasZacatkuTydne;
        info.EndTime = WSlist[0].CasKonceTydne;
        info.Status = WSlist[0].Status;
        EPQStatusTydne Posledni = WSlist[0].Status;
        for (int i = 1; i < WSlist.Count; i++)
        {
          // Rolling weeks have no numbers, so a gap is at least 7 whole days between the end of
          // the current run and the next start.
          TimeSpan cas = WSlist[i].CasZacatkuTydne.Subtract(info.EndTime);
          if (cas.Days >= 7)
          {
            PQSlist.Add(info);
            TPQStatus previousInfo = info;
            info = new TPQStatus();
            info.StartTime = previousInfo.EndTime;
            info.EndTime = WSlist[i].CasZacatkuTydne;
            info.Status = EPQStatusTydne.charcteristic_Missing;
            Posledni = EPQStatusTydne.charcteristic_Missing;
          }
          if (WSlist[i].Status == Posledni)
            info.EndTime = WSlist[i].CasKonceTydne;
          else
          {
            PQSlist.Add(info);
            info = new TPQStatus();
            info.StartTime = WSlist[i].CasZacatkuTydne;
            info.EndTime = WSlist[i].CasKonceTydne;
            info.Status = WSlist[i].Status;
            Posledni = WSlist[i].Status;
          }
        }
        PQSlist.Add(info);
      }
    }

    /// <summary>
    /// Smaže obsah paměti akumulující zápisy před zahájením dalším tydnem.
    /// </summary>
    private void ClearActRec()
    {
      // MinValue timestamps mean no record yet, which the AddToRec overloads test before setting
      // CasPrvnihoZaznamu.
      AR.CasPoslednihoZaznamu = DateTime.MinValue;
      AR.CasPrvnihoZaznamu = DateTime.MinValue;
      // BadConfig starts true and is cleared by the first accepted record, so a period without one
      // gets ConfigErr in ARtoWS.
      AR.BadConfig = true;
      AR.Pripraveno = 0;
      AR.PocetMereni = 0;
      AR.f_allways = 0;
      AR.f_mostly = 0;
      AR.f_count = 0;
      for (int i = 0; i < 3; i++)
      {
        AR.U_vzdy[i] = AR.U_vetsinou[i] = AR.THD[i] = AR.Harm[i] = AR.flicker[i] = AR.flickerPst[i] = 0;
        int[] j = AR.Harm2[i];
        // All harmonic counters are reset, including indices up to 49 filled by the UNI path.
        for (int l = 0; l < j.Length; l++)
          j[l] = 0;
      }
      AR.UNB_vzdy = 0;
      AR.UNB_vetsinou = 0;
      AR.FlickerOK = false;
      AR.OK = false;
      AR.Period = uint.MaxValue;
    }

    /// <summary>
    /// Vrátí číslo týdne pro daný časový údaj
    /// </summary>
    public int GetCurWeek(DateTime time)
    {
      // With AD 0, day number 7 (the second Monday from day 0) gives week 1; with AD 1, the Sunday
      // before it (day 6) already gives (6 + 1) / 7 = 1.
      return (int)((time.Ticks / TimeSpan.TicksPerDay + AD) / 7);
    }

    /// <summary>
    /// Groups records into calendar weeks or rolling seven-day spans and closes each group with
    /// ARtoWS; all lists, the accumulator, OKv and pqSet are reset first.
    /// </summary>
    private void CreateWSlist(IEnumerable data, bool KalendarniTyden)
    {
      try
      {
        WSlist.Clear();
        ClearActRec();
        PQSlist.Clear();
        this.KalendarniTyden = KalendarniTyden;
        int TaskID = 0;
        OKv = new TWeekStatus.OKvalues();
        Vsource = TWeekStatus.Esource.None;
        pqSet = null;
        // A null or empty input leaves WSlist and PQSlist empty.
        if (data == null) return;
        IEnumerator i = data.GetEnumerator();
        if (!i.MoveNext()) return;
        object current = i.Current;
        if (KalendarniTyden)
        {
          int PrevWeek;
          // If the first record is of an unknown type, the run ends with empty lists.
          if (!GetCurWeek(current, out PrevWeek)) return;

          do
          {
            current = i.Current;
            int CurWeek;
            // Later records of unknown type are skipped and do not count towards progress.
            if (GetCurWeek(current, out CurWeek))
            {
              if (CurWeek == PrevWeek)
                AddToRec(current);
              else
              {
                ARtoWS(DateTime.MinValue);
                PrevWeek = CurWeek;
                // A new OKvalues object per group keeps the closed group's flags in its
                // TWeekStatus.
                OKv = new TWeekStatus.OKvalues();
                AddToRec(current);
              }
              TaskID++;
              if (TaskID % 100 == 0) OnProgress(TaskID);
            }
          } while (i.MoveNext());
          ARtoWS(DateTime.MinValue);
          OnProgress(TaskID);
        }
        else
        {
          int PrevDay;
          // Rolling spans key on DayOfYear, and a span stays open while the day differs from its
          // first day by less than 7. A span started on day 10 takes day 16, day 17 opens a new
          // span, and a year change such as 363 to 2 always opens one.
          if (!GetCD(current, out PrevDay)) return;

          do
          {
            current = i.Current;
            int CurDay;
            if (GetCD(current, out CurDay))
            {
              if (Math.Abs(CurDay - PrevDay) < 7)
                AddToRec(current);
              else
              {
                ARtoWS(DateTime.MinValue);
                PrevDay = CurDay;
                OKv = new TWeekStatus.OKvalues();
                AddToRec(current);
              }
              TaskID++;
              if (TaskID % 100 == 0) OnProgress(TaskID);
            }
          } while (i.MoveNext());
          ARtoWS(DateTime.MinValue);
          OnProgress(TaskID);
        }
        // Runs are built only after the last group has been closed.
        WStoPQStatus();
      }
      catch (Exception ex)
      {
        // Only the message is logged; entries added to WSlist and PQSlist before the exception are
        // still returned by the entry method.
        log.Error(ex.Message);
      }
    }
    /// <summary>
    /// Groups records by report interval start; PQSlist is cleared but not rebuilt here, so this
    /// entry returns only period entries.
    /// </summary>
    private void CreateWSlist(IEnumerable data, ENVIS.Model.ReportInterval interval)
    {
      try
      {
        WSlist.Clear();
        ClearActRec();
        PQSlist.Clear();
        // KalendarniTyden is forced true, but ARtoWS takes the interval branch first because
        // interval is set.
        KalendarniTyden = true;
        this.interval = interval;
        int TaskID = 0;
        OKv = new TWeekStatus.OKvalues();
        Vsource = TWeekStatus.Esource.None;
        pqSet = null;
        if (data == null) return;
        IEnumerator i = data.GetEnumerator();
        // prevInterval stays MinValue in the all-data case, so ARtoWS derives the start from the
        // first record.
        DateTime prevInterval = DateTime.MinValue;

        #region simon
        // The all-data interval collects every record into one period and never calls ARtoWS
        // inside the loop; the single closing call below produces the only entry.
        if (interval.Value == ENVIS.Model.ReportIntervalEnum.AllData)
        {
          while (i.MoveNext())
          {
            AddToRec(i.Current);
            // Called after every record, so each setting adopted by AddToRec lands in PqSets.
            AddPQSetToList();
            TaskID++;
            if (TaskID % 500 == 0) OnProgress(TaskID);
          }
        }
        else
        {
          if (!i.MoveNext()) return;
          object current = i.Current;
          if (!GetCurInterval(current, out prevInterval)) return;

          do
          {
            current = i.Current;
            DateTime curInterval;
            if (GetCurInterval(current, out curInterval))
            {
              if (curInterval == prevInterval)
                AddToRec(current);
              else
              {
                // The closing period is stamped with its own interval start; pqSet and PqSets are
                // then reset so the next period lists only the settings used within it.
                ARtoWS(prevInterval);
                prevInterval = curInterval;
                OKv = new TWeekStatus.OKvalues();
                pqSet = null;
                // A new list rather than Clear, because the closed TWeekStatus holds a reference
                // to the old one.
                PqSets = new List<SmpPqSettings>();
                AddToRec(current);
              }
              AddPQSetToList();

              TaskID++;
              if (TaskID % 500 == 0) OnProgress(TaskID);
            }
          } while (i.MoveNext());
        }
        #endregion
        // Closes the final period; with an empty all-data input this still adds one entry that has
        // no records.
        ARtoWS(prevInterval);
        OnProgress(TaskID);
      }
      catch (Exception ex)
      {
        log.Error(ex.Message);
      }
    }

    /// <summary>
    /// After a change, adds pqSet to PqSets unless the same object is already listed; the
    /// comparison is by reference.
    /// </summary>
    private void AddPQSetToList()
    {
      if (isPQSetChanging)
      {
        foreach (var t in PqSets)
        {
          if (t == pqSet) return;
        }
        PqSets.Add(pqSet);
      }
    }

    /// <summary>
    /// Vrací den v roce, který patří ke dni, kamresponduje daná vstupní hodnota
    /// </summary>
    private bool GetCD(object data, out int Day)
    {
      // Day stays -1 and false is returned for unknown record types.
      Day = -1;
      if (data is SmpSimonMainDBBase)
      {
        DateTime dt = (data as SmpSimonMainDBBase).key.TimeLocal;
        // Stepping back one tick puts a record stamped exactly at midnight into the previous day;
        // universal records step back 199 ticks instead.
        dt = dt.AddTicks(-1);
        Day = dt.DayOfYear;
      }
      else
        if (data is SmpArchivePQMainDB)
      {
        DateTime dt = (data as SmpArchivePQMainDB).key.TimeLocal;
        dt = dt.AddTicks(-1);
        Day = dt.DayOfYear;
      }
      else
        if (data is UniArchiveBase)
      {
        DateTime dt = (data as UniArchiveBase).TimeLocal;
        dt = dt.AddTicks(-199);
        Day = dt.DayOfYear;
      }
      else return false;
      return true;
    }
    /// <summary>
    /// Vrací týden, který patří ke dni, kamresponduje daná vstupní hodnota
    /// </summary>
    private bool GetCurWeek(object data, out int week)
    {
      // Applies the same one-tick or 199-tick step back before the week number is taken.
      week = -1;
      if (data is SmpSimonMainDBBase)
        week = GetCurWeek((data as SmpSimonMainDBBase).key.TimeLocal.AddTicks(-1));
      else
        if (data is SmpArchivePQMainDB)
        week = GetCurWeek((data as SmpArchivePQMainDB).key.TimeLocal.AddTicks(-1));
      else
          if (data is UniArchiveBase)
        week = GetCurWeek((data as UniArchiveBase).TimeLocal.AddTicks(-199));
      else return false;
      return true;
    }
    /// <summary>
    /// Vrací interval, který patří ke dni, který reprezentuje daná vstupní hodnota v lokálním čase
    /// </summary>
    private bool GetCurInterval(object data, out DateTime start)
    {
      // Simon records step back one tick before the interval start is taken, while universal
      // records get the millisecond correction below.
      start = DateTime.MinValue;
      if (data is SmpSimonMainDBBase)
        start = interval.GetStartOfInterval((data as SmpSimonMainDBBase).key.TimeLocal.AddTicks(-1));
      else
        if (data is SmpArchivePQMainDB)
        start = interval.GetStartOfInterval((data as SmpArchivePQMainDB).key.TimeLocal.AddTicks(-1));
      else
          if (data is UniArchiveBase)
      {
        UniArchiveBase d = data as UniArchiveBase;
        var p = d.TimeLocal;
        var p1 = p;
        // Only records at second 0 of a quarter hour with under 290 ms are candidates for being
        // moved back by ms + 1 ms into the previous interval; all other records keep their time.
        if ((p.Second == 0) && (p.Minute % 15 == 0) && (p.Millisecond < 290))
        {
          int ms = p.Millisecond;
          uint uP = d.Period;
          // With a Period of 400 or more, every candidate is moved back.
          if (uP >= 400)
            if (ms < 290)
              p1 = p1.AddMilliseconds(-ms - 1);
            else { }
          else
          {
            // Below a Period of 400, the limits are 290 and 139, or Period × 1.45 and Period /
            // 1.45 when Period is under 200; for Period 150 that gives 217 and 103. Milliseconds
            // up to refmin always move the record back. Between refmin and refMS, the record moves
            // back only if the previous record came less than refMS earlier and was not itself at
            // second 0 with non-zero milliseconds.
            uint refMS = 290, refmin = 139;
            if (uP < 200)
            {
              refMS = (uint)(uP * 1.45);
              refmin = (uint)(uP / 1.45);
            }
            if (ms < refMS)
            {
              if (ms <= refmin)
                p1 = p1.AddMilliseconds(-ms - 1);
              else
                if ((p - prev).TotalMilliseconds < refMS)
              {
                if ((prev.Second != 0) || (prev.Millisecond == 0))
                  p1 = p1.AddMilliseconds(-ms - 1);
              }
            }
          }
        }
        start = interval.GetStartOfInterval(p1);
        // prev keeps the unshifted time of the last universal record for this comparison; as a
        // field, it carries over between calls.
        prev = p;
      }
      else return false;
      return true;
    }
    /// <summary>
    /// Spustí rutinu pro vyhodnocení dat. Kterýkoliv typ dat mu lze předat. 
    /// </summary>
    public static PqStatistics PqWeekCalculateStatistics(IEnumerable data, bool KalendarniTyden, SmpPqSettings UserSetting, ProgressChangedEventHandler Progress)
    {
      // Calendar or rolling-week entry with no configuration list: unless UserSetting is given,
      // universal records use a default setting, and Fnom stays 50.
      PqWeek pq = new PqWeek();
      pq.Progress += Progress;
      pq.PqSettingUser = UserSetting;
      if (UserSetting != null)
      {
        // An all-zero setting (the PQ week panel's new one) takes the defaults first, as the
        // device settings do before SetLimits.
        UserSetting.CheckToZeroes();
        // SetLimits also rewrites NomU of the caller's object when pqSetup bit 0 is set.
        pq.SetLimits(UserSetting);
      }
      pq.CreateWSlist(data, KalendarniTyden);
      return new PqStatistics(pq.PQSlist, pq.WSlist);
    }
    /// <summary>
    /// Spustí rutinu pro vyhodnocení dat. Kterýkoliv typ dat mu lze předat. 
    /// </summary>
    public static PqStatistics PqWeekCalculateStatistics(IEnumerable data, ENVIS.Model.ReportInterval interval, SmpPqSettings UserSetting, ProgressChangedEventHandler Progress, IList<UniConfig> confsUNI)
    {
      // Interval entry: universal records switch settings according to confsUNI, and for a user
      // setting the nominal frequency comes from the last configuration entry.
      PqWeek pq = new PqWeek();
      pq.confsUNI = confsUNI;
      pq.Progress += Progress;
      pq.PqSettingUser = UserSetting;
      if (UserSetting != null)
      {
        if ((confsUNI != null) && (confsUNI.Count > 0))
        {
          var uc = confsUNI[confsUNI.Count - 1].ToUniversalConfigs();

          int icI = uc.GetConfIC("Install");
          pq.Fnom = uc.GetValue<float>(icI, "Fnom", 50);
          UserSetting.NomF = pq.Fnom;
        }
        // The limits are fixed here once; AddToRec then only compares the device's frequency bands
        // against them.
        pq.SetLimits(UserSetting);
      }

      pq.CreateWSlist(data, interval);
      return new PqStatistics(pq.PQSlist, pq.WSlist);
    }
  }
  #endregion
}
