/*
 * Handles the tab and time-selection events of this meter tab and redraws its data. Each of the
 * two outer views (TabControl pages 0 and 1) owns an inner tab control, tc4 or tc6. On page 0 the
 * inner control shows the span from ELA.TimeClear; on page 1 it shows the span between a begin
 * chooser (…F) and an end chooser (…T). Time changes from the choosers, the TimeChooser3
 * navigators and the quick buttons pass through Rec.GetTimeL and load ELF or ELT with ReadArchive.
 * They then call UpdateData1 to redraw and CheckButtonVisibility to enable only the moves Rec
 * allows. TimeTmpF and TimeTmpSF are shared by both inner tab controls and hold a begin chooser's
 * state while it shows the clear time.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Resources;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPrintingLinks;
using DevExpress.Printing;
using DevExpress.XtraTab;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraRichEdit.Services;
using DevExpress.XtraRichEdit;
using QUADETOR.GUILib.TT;
using GridIO;

namespace QUADETOR.GUILib
{
  public partial class ElmeterTabUNI : XtraUserControl
  {
    /// <summary>
    /// The three demand pages return early, so pcP4 and the parked begin time stay untouched; only
    /// the two data pages move the panel and switch mode.
    /// </summary>
    private void tc4_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
    {
      if (tc4.SelectedTabPage == xtraTabPageD)
      {
        return;
      }

      if (tc4.SelectedTabPage == xtraTabPageDp)
      {
        return;
      }

      if (tc4.SelectedTabPage == xtraTabPageDm)
      {
        return;
      }

      // pcP4 is a single panel that is moved onto whichever data page is selected, so both pages
      // share the same controls.
      pcP4.Parent = tc4.SelectedTabPage;

      // In actual-reading mode the begin chooser is frozen at ELA.TimeClear after its time and
      // segment are parked in TimeTmpF and TimeTmpSF. The else branch puts them back when the
      // interval page is selected again.
      if (tc4.SelectedTabPage == tc4.TabPages[0])
      {
        timeChooser3Q4F.baR.Text = GlobalTR.ActualReading;
        timeChooser3Q6F.baR.Text = GlobalTR.ActualReading;
        timeChooser3Q4T.baR.Text = GlobalTR.ActualReading;
        timeChooser3Q6T.baR.Text = GlobalTR.ActualReading;
        timeChooser3Q4F.Visible = false;
        timeChooser3Q6F.Visible = false;

        timeChooserQ4F.Enabled = false;
        TimeTmpF = timeChooserQ4F.Time;
        TimeTmpSF = timeChooserQ4F.Segment;
        timeChooserQ4F.Segment = TimeChooser2.ETimeSehment.Cas;
        timeChooserQ4F.Time = this.ELA.TimeClear.ToLocalTime();
      }
      else
      {
        timeChooser3Q4F.baR.Text = ">>|";
        timeChooser3Q6F.baR.Text = ">>|";
        timeChooser3Q4T.baR.Text = ">>|";
        timeChooser3Q6T.baR.Text = ">>|";
        timeChooser3Q4F.Visible = true;
        timeChooser3Q6F.Visible = true;
        timeChooserQ4F.BringToFront();
        timeChooserQ4F.Enabled = true;
        timeChooserQ4F.Segment = TimeTmpSF;
        timeChooserQ4F.Time = TimeTmpF;
      }

      UpdateData1();
      CheckButtonVisibility();
    }

    /// <summary>
    /// Mirrors tc4_SelectedPageChanged for view 6 and timeChooserQ6F. TimeTmpF and TimeTmpSF are
    /// the same fields tc4 uses, so whichever tab control saved last is what gets restored.
    /// </summary>
    private void tc6_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
    {
      if (tc6.SelectedTabPage == xtraTabPageD2)
      {
        return;
      }

      if (tc6.SelectedTabPage == xtraTabPageDp2)
      {
        return;
      }

      if (tc6.SelectedTabPage == xtraTabPageDm2)
      {
        return;
      }

      pcP6.Parent = tc6.SelectedTabPage;

      if (tc6.SelectedTabPage == tc6.TabPages[0])
      {
        timeChooser3Q4F.baR.Text = GlobalTR.ActualReading;
        timeChooser3Q6F.baR.Text = GlobalTR.ActualReading;
        timeChooser3Q4T.baR.Text = GlobalTR.ActualReading;
        timeChooser3Q6T.baR.Text = GlobalTR.ActualReading;
        timeChooser3Q4F.Visible = false;
        timeChooser3Q6F.Visible = false;

        timeChooserQ6F.Enabled = false;
        TimeTmpF = timeChooserQ6F.Time;
        TimeTmpSF = timeChooserQ6F.Segment;
        timeChooserQ6F.Segment = TimeChooser2.ETimeSehment.Cas;
        timeChooserQ6F.Time = this.ELA.TimeClear.ToLocalTime();
      }
      else
      {
        timeChooser3Q4F.baR.Text = ">>|";
        timeChooser3Q6F.baR.Text = ">>|";
        timeChooser3Q4T.baR.Text = ">>|";
        timeChooser3Q6T.baR.Text = ">>|";
        timeChooser3Q4F.Visible = true;
        timeChooser3Q6F.Visible = true;
        timeChooserQ6F.Enabled = true;
        timeChooserQ6F.Segment = TimeTmpSF;
        timeChooserQ6F.Time = TimeTmpF;
      }

      UpdateData1();
      CheckButtonVisibility();
    }

    /// <summary>
    /// Keeps the two views in step when the outer tab changes. The end time is copied from the view
    /// being left, the begin time is copied or restored, the inner page index is mirrored, and the
    /// demand panels are moved onto the shown view's demand pages.
    /// </summary>
    private void TabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
    {
      if (TabControl.SelectedTabPage == TabControl.TabPages[0])
      {
        this.timeChooserQ4T.Segment = this.timeChooserQ6T.Segment;
        this.timeChooserQ4T.Time = this.timeChooserQ6T.Time;

        // When tc4 is on an interval or demand page and tc6 sits in actual-reading mode,
        // timeChooserQ6F still shows the clear time, so its parked value is put back. Otherwise
        // tc6's begin time is carried over to timeChooserQ4F.
        if (tc4.SelectedTabPage != tc4.TabPages[0])
        {
          if (tc6.SelectedTabPage == tc6.TabPages[0])
          {
            this.timeChooserQ6F.Segment = TimeTmpSF;
            this.timeChooserQ6F.Time = TimeTmpF;
          }
          else
          {
            this.timeChooserQ4F.Segment = this.timeChooserQ6F.Segment;
            this.timeChooserQ4F.Time = this.timeChooserQ6F.Time;
          }
        }

        // Only pages 0 and 1 are mirrored; a demand page selected on tc6 leaves tc4's page as it
        // was.
        if (tc6.SelectedTabPage == tc6.TabPages[0])
        {
          tc4.SelectedTabPage = tc4.TabPages[0];
        }

        if (tc6.SelectedTabPage == tc6.TabPages[1])
        {
          tc4.SelectedTabPage = tc4.TabPages[1];
        }

        // pcD, pcDp and pcDm are single instances, reparented onto the demand pages of whichever
        // view is shown.
        pcD.Parent = xtraTabPageD;
        pcDp.Parent = xtraTabPageDp;
        pcDm.Parent = xtraTabPageDm;
      }

      if (TabControl.SelectedTabPage == TabControl.TabPages[1])
      {
        this.timeChooserQ6T.Segment = this.timeChooserQ4T.Segment;
        this.timeChooserQ6T.Time = this.timeChooserQ4T.Time;

        if (tc6.SelectedTabPage != tc6.TabPages[0])
        {
          if (tc4.SelectedTabPage == tc4.TabPages[0])
          {
            this.timeChooserQ6F.Segment = TimeTmpSF;
            this.timeChooserQ6F.Time = TimeTmpF;
          }
          else
          {
            this.timeChooserQ6F.Segment = this.timeChooserQ4F.Segment;
            this.timeChooserQ6F.Time = this.timeChooserQ4F.Time;
          }
        }

        if (tc4.SelectedTabPage == tc4.TabPages[0])
        {
          tc6.SelectedTabPage = tc6.TabPages[0];
        }

        if (tc4.SelectedTabPage == tc4.TabPages[1])
        {
          tc6.SelectedTabPage = tc6.TabPages[1];
        }

        pcD.Parent = xtraTabPageD2;
        pcDp.Parent = xtraTabPageDp2;
        pcDm.Parent = xtraTabPageDm2;
      }

      CheckButtonVisibility();
    }

    /// <summary>
    /// Handles the step and aR buttons of the four TimeChooser3 navigators. The active outer view
    /// picks the TimeChooser2 pair to edit (tcTradD for the begin, tcTradE for the end). The sender
    /// decides whether the step starts from the begin time (F set) or the end time.
    /// </summary>
    private void timeChooser3Q4F_ChangeValue(object sender, System.EventArgs e)
    {
      TimeChooser3 tc = sender as TimeChooser3;

      TimeChooser2 tcTradE = null;
      TimeChooser2 tcTradD = null;

      if (tc == null)
      {
        return;
      }

      // Q4 means the active view's inner tab is on page 0 (actual-reading mode); for view 6 it is
      // recomputed from tc6 below.
      bool Q4 = tc4.SelectedTabPage == tc4.TabPages[0];

      bool QQ = TabControl.SelectedTabPage == TabControl.TabPages[0];

      bool F = false;

      if (QQ)
      {
        tcTradE = this.timeChooserQ4T;
        tcTradD = this.timeChooserQ4F;
      }
      else
      {
        tcTradE = this.timeChooserQ6T;
        tcTradD = this.timeChooserQ6F;
        Q4 = tc6.SelectedTabPage == tc6.TabPages[0];
      }
      // Now is only a fallback for a sender that is none of the four navigators.
      DateTime t = System.DateTime.Now;
      if (tc == timeChooser3Q4F)
      {
        t = tcTradD.Time;
        F = true;
      }

      if (tc == timeChooser3Q4T)
      {
        t = tcTradE.Time;
      }

      if (tc == timeChooser3Q6F)
      {
        t = tcTradD.Time;
        F = true;
      }

      if (tc == timeChooser3Q6T)
      {
        t = tcTradE.Time;
      }

      switch (tc.TimeState)
      {
        // Previous steps subtract one second before snapping, so a time already on a boundary
        // moves to the period before. At 14:30 pD gives midnight of the same day; at exactly
        // midnight it gives the previous midnight.
        case TimeChooser3.ETimeState.pD:
          t = t.AddSeconds(-1).Date;
          break;

        // Next steps land on the last second of a period. At 14:30 nD gives 23:59:59 of the same
        // day; at 23:59:59 the added second moves it to 23:59:59 of the following day.
        case TimeChooser3.ETimeState.nD:
          t = t.AddSeconds(1).Date.AddDays(1).AddSeconds(-1);
          break;

        // Weeks and months use ReportInterval's period starts the same way. The next-week end is
        // that start plus seven days minus one second, and the next-month end is the start plus
        // one month minus one second. aR leaves t unchanged.
        case TimeChooser3.ETimeState.pW:
          t = QUADETOR.Structures.ReportInterval.Week.GetStartOfInterval(t.AddSeconds(-1));
          break;

        case TimeChooser3.ETimeState.nW:
          t = QUADETOR.Structures.ReportInterval.Week.GetStartOfInterval(t.AddSeconds(1)).AddDays(7).AddSeconds(-1);
          break;

        case TimeChooser3.ETimeState.pM:
          t = QUADETOR.Structures.ReportInterval.Month.GetStartOfInterval(t.AddSeconds(-1));
          break;

        case TimeChooser3.ETimeState.nM:
          t = QUADETOR.Structures.ReportInterval.Month.GetStartOfInterval(t.AddSeconds(1)).AddMonths(1).AddSeconds(-1);
          break;
      }
      // Actual-reading mode moves only the end. aR returns it to live data (Ted, ELA.Time) without
      // an archive read, because UpdateData1 shows ELA directly when the end is Ted.
      if (Q4)
      {
        if (tc.TimeState == TimeChooser3.ETimeState.aR)
        {
          tcTradE.Segment = TimeChooser2.ETimeSehment.Ted;
          tcTradE.Time = ELA.Time.ToLocalTime();
          UpdateData1();
        }
        else
        {
          // Otherwise the target goes through Rec.GetTimeL, and the archive record at that time,
          // converted to UTC, is read into ELT.
          t = this.Rec.GetTimeL(t);
          tcTradE.Segment = TimeChooser2.ETimeSehment.Cas;
          tcTradE.Time = t;
          this.ReadArchive(this.ELT, t.ToUniversalTime(), false);
          UpdateData1();
        }
      }
      else
      {
        // Interval mode, aR: the chosen side moves to ELA.Time, clamped so the begin is never
        // after ELT's time and the end never before ELF's time. That side's archive is then read
        // into ELF or ELT.
        if (tc.TimeState == TimeChooser3.ETimeState.aR)
        {
          if (F)
          {
            tcTradD.Segment = TimeChooser2.ETimeSehment.Ted;
            tcTradD.Time = ELA.Time.ToLocalTime();

            if (this.ELT.Time.ToLocalTime() < tcTradD.Time)
              tcTradD.Time = this.ELT.Time.ToLocalTime();
            this.ReadArchive(this.ELF, tcTradD.Time.ToUniversalTime(), true);
          }
          else
          {
            tcTradE.Segment = TimeChooser2.ETimeSehment.Ted;
            tcTradE.Time = ELA.Time.ToLocalTime();
            if (tcTradE.Time < this.ELF.Time.ToLocalTime())
              tcTradE.Time = this.ELF.Time.ToLocalTime();

            this.ReadArchive(this.ELT, tcTradE.Time.ToUniversalTime(), false);
          }
        }
        else
        {
          // Stepped targets get the same begin/end clamps, applied after GetTimeL.
          t = this.Rec.GetTimeL(t);

          if (F)
          {
            if (this.ELT.Time.ToLocalTime() < t)
              t = this.ELT.Time.ToLocalTime();

            tcTradD.Segment = TimeChooser2.ETimeSehment.Cas;
            tcTradD.Time = t;
            this.ReadArchive(ELF, t.ToUniversalTime(), true);
          }
          else
          {
            if (t < this.ELF.Time.ToLocalTime())
              t = this.ELF.Time.ToLocalTime();

            tcTradE.Segment = TimeChooser2.ETimeSehment.Cas;
            tcTradE.Time = t;
            this.ReadArchive(this.ELT, t.ToUniversalTime(), false);
          }
        }
        UpdateData1();
      }

      CheckButtonVisibility();
    }

    /// <summary>
    /// Handles direct edits of the four TimeChooser2 pickers, choosing the view and side like the
    /// navigator handler. In actual-reading mode the edited time always goes to the end chooser and
    /// ELT, whichever picker sent it. In interval mode it goes to the edited side and to ELF or
    /// ELT.
    /// </summary>
    private void timeChooserQ4F_ChangeValue(object sender, System.EventArgs e)
    {
      TimeChooser2 tc = sender as TimeChooser2;

      TimeChooser2 tcTradE = null;
      TimeChooser2 tcTradD = null;

      if (tc == null)
      {
        return;
      }

      bool Q4 = tc4.SelectedTabPage == tc4.TabPages[0];

      bool QQ = TabControl.SelectedTabPage == TabControl.TabPages[0];

      bool F = false;

      if (QQ)
      {
        tcTradE = this.timeChooserQ4T;
        tcTradD = this.timeChooserQ4F;
      }
      else
      {
        tcTradE = this.timeChooserQ6T;
        tcTradD = this.timeChooserQ6F;
        Q4 = tc6.SelectedTabPage == tc6.TabPages[0];
      }
      DateTime t = System.DateTime.Now;

      if (tc == timeChooserQ4F)
      {
        t = tcTradD.Time;
        F = true;
      }

      if (tc == timeChooserQ4T)
      {
        t = tcTradE.Time;
      }

      if (tc == timeChooserQ6F)
      {
        t = tcTradD.Time;
        F = true;
      }

      if (tc == timeChooserQ6T)
      {
        t = tcTradE.Time;
      }

      if (Q4)
      {
        t = this.Rec.GetTimeL(t);
        tcTradE.Segment = TimeChooser2.ETimeSehment.Cas;
        tcTradE.Time = t;
        this.ReadArchive(this.ELT, t.ToUniversalTime(), false);
        UpdateData1();
      }
      else
      {
        t = this.Rec.GetTimeL(t);
        if (F)
        {
          tcTradD.Segment = TimeChooser2.ETimeSehment.Cas;
          tcTradD.Time = t;
          this.ReadArchive(this.ELF, t.ToUniversalTime(), true);
        }
        else
        {
          tcTradE.Segment = TimeChooser2.ETimeSehment.Cas;
          tcTradE.Time = t;
          this.ReadArchive(this.ELT, t.ToUniversalTime(), false);
        }
        UpdateData1();
      }

      CheckButtonVisibility();
    }

    /// <summary>
    /// Handles the eight quick-range buttons of both views. The bLM/bLW buttons set the end to the
    /// start of the current month or week and the begin to the start of the period before it. The
    /// bCM/bCW buttons run from the current period's start up to Now.
    /// </summary>
    private void bLM4Q_Click(object sender, System.EventArgs e)
    {
      TimeChooser2 tcTradE = null;
      TimeChooser2 tcTradD = null;

      bool Q4 = this.tc4.SelectedTabPage == this.tc4.TabPages[0];

      if (this.TabControl.SelectedTabPage == this.TabControl.TabPages[0])
      {
        tcTradE = this.timeChooserQ4T;
        tcTradD = this.timeChooserQ4F;
      }
      else
      {
        tcTradE = this.timeChooserQ6T;
        tcTradD = this.timeChooserQ6F;
        Q4 = this.tc6.SelectedTabPage == this.tc6.TabPages[0];
      }
      DateTime tk = System.DateTime.Now;
      DateTime tE = tcTradE.Time;
      DateTime tD = tcTradD.Time;

      if (sender == this.bLM4Q || sender == this.bLM6Q)
      {
        // Each period lookup is taken one second before its input time. A click at any moment
        // after a month's first instant therefore gives tE at that month's start and tD at the
        // previous month's start.
        tE = QUADETOR.Structures.ReportInterval.Month.GetStartOfInterval(tk.AddSeconds(-1));
        tD = QUADETOR.Structures.ReportInterval.Month.GetStartOfInterval(tE.AddSeconds(-1));
      }

      if (sender == this.bLW4Q || sender == this.bLW6Q)
      {
        tE = QUADETOR.Structures.ReportInterval.Week.GetStartOfInterval(tk.AddSeconds(-1));
        tD = QUADETOR.Structures.ReportInterval.Week.GetStartOfInterval(tE.AddSeconds(-1));
      }

      if (sender == this.bCM4Q || sender == this.bCM6Q)
      {
        tD = QUADETOR.Structures.ReportInterval.Month.GetStartOfInterval(tk.AddSeconds(-1));
        tE = System.DateTime.Now;
      }

      if (sender == this.bCW4Q || sender == this.bCW6Q)
      {
        tD = QUADETOR.Structures.ReportInterval.Week.GetStartOfInterval(tk.AddSeconds(-1));
        tE = System.DateTime.Now;
      }

      // In actual-reading mode the computed range is not used; the end simply returns to live ELA
      // data.
      if (Q4)
      {
        tcTradE.Segment = TimeChooser2.ETimeSehment.Ted;
        tcTradE.Time = ELA.Time.ToLocalTime();
        UpdateData1();
      }
      else
      {
        // The end is read first, then the begin. Each target passes through GetTimeL and is
        // converted to UTC for ReadArchive, since the choosers hold local time.
        tk = this.Rec.GetTimeL(tE);
        tcTradE.Segment = TimeChooser2.ETimeSehment.Cas;
        tcTradE.Time = tk;
        this.ReadArchive(this.ELT, tk.ToUniversalTime(), false);

        tk = this.Rec.GetTimeL(tD);
        tcTradD.Segment = TimeChooser2.ETimeSehment.Cas;
        tcTradD.Time = tk;
        this.ReadArchive(this.ELF, tk.ToUniversalTime(), true);

        UpdateData1();
      }

      CheckButtonVisibility();
    }

    /// <summary>
    /// Refreshes the step buttons of all four navigators from their paired choosers, then the quick
    /// buttons for the active view's mode.
    /// </summary>
    private void CheckButtonVisibility()
    {
      CheckButtonVisibility2(this.timeChooser3Q4F, this.timeChooserQ4F.Time);
      CheckButtonVisibility2(this.timeChooser3Q4T, this.timeChooserQ4T.Time);

      CheckButtonVisibility2(this.timeChooser3Q6F, this.timeChooserQ6F.Time);
      CheckButtonVisibility2(this.timeChooser3Q6T, this.timeChooserQ6T.Time);

      bool Q4 = this.tc4.SelectedTabPage == this.tc4.TabPages[0];

      if (!(this.TabControl.SelectedTabPage == this.TabControl.TabPages[0]))
      {
        Q4 = this.tc6.SelectedTabPage == this.tc6.TabPages[0];
      }

      DateTime t = System.DateTime.Now;
      t = QUADETOR.Structures.ReportInterval.Month.GetStartOfInterval(t.AddSeconds(-1));
      t = System.DateTime.Now;

      // tNM is the start of the current month, which is the end point the bLM buttons use. tNW is
      // taken one second before the current week's start, so it is the previous week's start,
      // which is the begin point the bLW buttons use.
      DateTime tNM = QUADETOR.Structures.ReportInterval.Month.GetStartOfInterval(t.AddSeconds(-1));
      t = QUADETOR.Structures.ReportInterval.Week.GetStartOfInterval(t.AddSeconds(-1));

      DateTime tNW = QUADETOR.Structures.ReportInterval.Week.GetStartOfInterval(t.AddSeconds(-1));
      t = System.DateTime.Now;

      DateTime tCM = QUADETOR.Structures.ReportInterval.Month.GetStartOfInterval(t.AddSeconds(-1));
      t = System.DateTime.Now;

      DateTime tCW = QUADETOR.Structures.ReportInterval.Week.GetStartOfInterval(t.AddSeconds(-1));

      // A quick button is disabled when GetTimeL maps its point to a later time.
      if (tNM < this.Rec.GetTimeL(tNM))
      {
        bLM4Q.Enabled = false;
        bLM6Q.Enabled = false;
      }
      else
      {
        bLM4Q.Enabled = true;
        bLM6Q.Enabled = true;
      }

      if (tNW < this.Rec.GetTimeL(tNW))
      {
        bLW4Q.Enabled = false;
        bLW6Q.Enabled = false;
      }
      else
      {
        bLW4Q.Enabled = true;
        bLW6Q.Enabled = true;
      }

      // In actual-reading mode bCM4Q is hidden and bCM6Q disabled, and the bCW buttons are
      // relabelled as the actual-reading action. This matches bLM4Q_Click, which only returns to
      // live data in that mode.
      if (Q4)
      {
        bCM4Q.Visible = false;
        bCM6Q.Enabled = false;
      }
      else
      {
        bCM4Q.Visible = true;
        bCM6Q.Enabled = true;
      }

      if (Q4)
      {
        bCW4Q.Text = GlobalTR.ActualReading;
        bCW6Q.Text = GlobalTR.ActualReading;
      }
      else
      {
        bCW4Q.Text = GlobalTR.CurrentWeek;
        bCW6Q.Text = GlobalTR.CurrentWeek;
      }
    }

    /// <summary>
    /// Enables the six step buttons of one navigator from reference time t. It uses the same
    /// targets as timeChooser3Q4F_ChangeValue, except that the previous-day target is just t minus
    /// one second. tL* targets drive the bn* buttons and tR* targets the bp* buttons. A next button
    /// is disabled when GetTimeL maps its target earlier; a previous button is disabled when it
    /// maps it later.
    /// </summary>
    private void CheckButtonVisibility2(TimeChooser3 tc, System.DateTime t)
    {
      bool bLD = true;
      bool bRD = true;

      bool bLW = true;
      bool bRW = true;
      bool bLM = true;
      bool bRM = true;

      DateTime tRD = t.AddSeconds(-1);
      DateTime tLD = t.AddSeconds(1);

      DateTime tRW = QUADETOR.Structures.ReportInterval.Week.GetStartOfInterval(t.AddSeconds(-1));
      DateTime tLW = QUADETOR.Structures.ReportInterval.Week.GetStartOfInterval(t.AddSeconds(1)).AddDays(7).AddSeconds(-1);

      DateTime tRM = QUADETOR.Structures.ReportInterval.Month.GetStartOfInterval(t.AddSeconds(-1));
      DateTime tLM = QUADETOR.Structures.ReportInterval.Month.GetStartOfInterval(t.AddSeconds(1)).AddMonths(1).AddSeconds(-1);

      // The later checks can only clear flags, so an invalid Rec leaves all six buttons disabled.
      if (!this.Rec.Valid)
      {
        bLD = false;
        bRD = false;

        bLW = false;
        bRW = false;
        bLM = false;
        bRM = false;
      }

      if (tLD > this.Rec.GetTimeL(tLD))
      {
        bLD = false;
      }

      if (tRD < this.Rec.GetTimeL(tRD))
      {
        bRD = false;
      }

      if (tLW > this.Rec.GetTimeL(tLW))
      {
        bLW = false;
      }

      if (tRW < this.Rec.GetTimeL(tRW))
      {
        bRW = false;
      }

      if (tLM > this.Rec.GetTimeL(tLM))
      {
        bLM = false;
      }

      if (tRM < this.Rec.GetTimeL(tRM))
      {
        bRM = false;
      }

      tc.bnD.Enabled = bLD;
      tc.bpD.Enabled = bRD;

      tc.bnW.Enabled = bLW;
      tc.bpW.Enabled = bRW;

      tc.bnM.Enabled = bLM;
      tc.bpM.Enabled = bRM;
    }

    /// <summary>
    /// Takes the newest actual data from ActDataC.EL into ELA and redraws. A null EL keeps the
    /// previous ELA and skips the redraw.
    /// </summary>
    public void UpdateData()
    {
      if (ActDataC.EL == null)
      {
        return;
      }

      this.ELA = ActDataC.EL;
      UpdateData1();
    }

    /// <summary>
    /// Chooses the data set to show and builds the From/duration/To caption. bE is true only in
    /// actual-reading mode with the end on live data (Ted). Live mode shows ELA from ELA.TimeClear
    /// to ELA.Time. Actual mode with an archived end shows ELT, measured from ELA.TimeClear.
    /// Interval mode shows ELP built from ELF and ELT.
    /// </summary>
    public void UpdateData1()
    {
      string pPosD = "";
      string pPosB = "";
      string pPosE = "";
      string pPos = "";

      QUADETOR.Structures.SMP.SmpActDataC.Cel tGG = null;
      bool bQ4 = tc4.SelectedTabPage == tc4.TabPages[0];
      bool bE = false;

      if (this.TabControl.SelectedTabPage == this.TabControl.TabPages[0])
      {
        bE = bQ4 && (this.timeChooserQ4T.Segment == TimeChooser2.ETimeSehment.Ted);
      }
      else
      {
        bQ4 = this.tc6.SelectedTabPage == this.tc6.TabPages[0];
        bE = bQ4 && (this.timeChooserQ6T.Segment == TimeChooser2.ETimeSehment.Ted);
      }

      bool sbCel = true;

      // An invalid Rec blocks only the interval case; both actual-reading branches set sbCel
      // again.
      if (!this.Rec.Valid)
      {
        sbCel = false;
      }

      TimeSpan TSD = new TimeSpan(0);
      if (bQ4)
      {
        if (bE)
        {
          tGG = ELA;
          pPosE = ELA.Time.ToLocalTime().ToString("F");
          pPosB = ELA.TimeClear.ToLocalTime().ToString("F");
          TSD = ELA.Time - ELA.TimeClear;
          sbCel = true;
          // An ELA.Time of DateTime.MinValue turns the caption into dashes even though tGG is
          // already ELA.
          if (ELA.Time == System.DateTime.MinValue)
            sbCel = false;
        }
        else
        {
          pPosB = ELA.TimeClear.ToLocalTime().ToString("F");
          // An ELT time of DateTime.MinValue shows dashes instead of a span, and tGG stays null.
          if (ELT.Time == System.DateTime.MinValue)
            sbCel = false;
          else
          {
            tGG = ELT;

            pPosE = ELT.Time.ToLocalTime().ToString("F");
            TSD = ELT.Time - ELA.TimeClear;
            sbCel = true;
          }
        }
      }
      else if (ELF.Time == System.DateTime.MinValue || ELT.Time == System.DateTime.MinValue || !sbCel)
      {
        sbCel = false;
      }
      else
      {
        // ELP.Dif is called with ELF and ELT, and ELP is then passed on as the displayed data.
        ELP.Dif(this.ELF, this.ELT);

        tGG = ELP;

        pPosB = ELF.Time.ToLocalTime().ToString("F");
        pPosE = ELT.Time.ToLocalTime().ToString("F");

        TSD = ELT.Time - ELF.Time;
        sbCel = true;
      }
      if (sbCel)
      {
        // The duration is split with fixed units: 525600 minutes per 365-day year, 43200 per
        // 30-day month and 1440 per day. For example, 400 days 3 h 5 min 7 s is 34571107 s, giving
        // y=1, M=1, d=5, h=3, m=5 and the text "1y 1m 5d  03:05:07". A unit is printed once it or
        // any larger unit is nonzero, so 3 h alone prints "03:00:00".
        int iL = (int)TSD.TotalSeconds;

        int m = iL / 60;

        int y = m / 525600;

        m -= y * 525600;
        int M = m / 43200;
        m -= M * 43200;
        int d = m / 1440;
        m -= d * 1440;
        int h = m / 60;
        m -= h * 60;
        if (y > 0)
        {
          pPos += y.ToString() + "y ";
        }

        if (y > 0 || M > 0)
        {
          pPos += M.ToString() + "m ";
        }

        if (y > 0 || M > 0 || d > 0)
        {
          pPos += d.ToString() + "d  ";
        }

        pPos += string.Format("{0:00}:{1:00}:{2:00}", h, m, iL % 60);
        pPosD = pPos;
      }
      else
      {
        pPosB = "---";
        pPosE = "---";
        pPosD = "---";
      }
      // The begin text is left-aligned in 10 characters, the duration right-aligned in 45 and the
      // To part right-aligned in 52. Both views' captions get the same string.
      pPos = string.Format(GlobalTR.From + ": {0,-10}{1,45}{2,52}", pPosB, pPosD, GlobalTR.To + ": " + pPosE);
      nbQ4.Caption = pPos;
      nbQ6.Caption = pPos;
      // tGG is null whenever no data set was chosen; sbCel tells UpdateData2 whether the shown
      // span is usable.
      UpdateData2(tGG, sbCel);

      // The demand grids are filled only when ActDataC.Demand exists and is ready; the dp and dm
      // grids also need Demand.ie.
      if (ActDataC.Demand != null)
      {
        if (ActDataC.Demand.ready)
        {
          QUADETOR.GUILib.TT.MyGridFunctions GFd = this.gcD.Tag as QUADETOR.GUILib.TT.MyGridFunctions;
          // Writes one CData set into the MyGridFunctions helper kept in a grid's Tag; a grid
          // without that helper is skipped. Demand values are divided by 1000 before formatting.
          void SetGF(QUADETOR.GUILib.TT.MyGridFunctions GF, QUADETOR.Structures.SMP.SmpActDataC.CDemand.CData q)
          {
            if (GF == null)
            {
              return;
            }

            // For i from 0 to 4, index 1+i holds last/act/est in slots 1–3, index 11+2i holds
            // Tot/LM/CM, and 12+2i holds their times. So i=0 uses 1, 11 and 12, i=4 uses 5, 19 and
            // 20, and index 8 stays free for the clear time.
            for (int i = 0; i < 5; i++)
            {
              GF.SetValue(1, 1 + i, QUADETOR.Types.QUADETORConvert.DoubleToString(q.last[i] / 1000f, GridFunctions.Digits));
              GF.SetValue(2, 1 + i, QUADETOR.Types.QUADETORConvert.DoubleToString(q.act[i] / 1000f, GridFunctions.Digits));
              GF.SetValue(3, 1 + i, QUADETOR.Types.QUADETORConvert.DoubleToString(q.est[i] / 1000f, GridFunctions.Digits));
              GF.SetValue(1, 11 + 2 * i, QUADETOR.Types.QUADETORConvert.DoubleToString(q.Tot[i] / 1000f, GridFunctions.Digits));
              GF.SetValue(2, 11 + 2 * i, QUADETOR.Types.QUADETORConvert.DoubleToString(q.LM[i] / 1000f, GridFunctions.Digits));
              GF.SetValue(3, 11 + 2 * i, QUADETOR.Types.QUADETORConvert.DoubleToString(q.CM[i] / 1000f, GridFunctions.Digits));
              // Times are written only when devM.DevV.isRTC is set; otherwise each cell gets "---"
              // behind the same "$FAR$" prefix.
              if (devM.DevV.isRTC)
              {
                GF.SetValue(1, 12 + 2 * i, "$FAR$" + QUADETOR.Lib.Zapamatuj.DateTimeToString(q.TTot[i].ToLocalTime(), "", ""));
                GF.SetValue(2, 12 + 2 * i, "$FAR$" + QUADETOR.Lib.Zapamatuj.DateTimeToString(q.TLM[i].ToLocalTime(), "", ""));
                GF.SetValue(3, 12 + 2 * i, "$FAR$" + QUADETOR.Lib.Zapamatuj.DateTimeToString(q.TCM[i].ToLocalTime(), "", ""));
              }
              else
              {
                GF.SetValue(1, 12 + 2 * i, "$FAR$" + "---");
                GF.SetValue(2, 12 + 2 * i, "$FAR$" + "---");
                GF.SetValue(3, 12 + 2 * i, "$FAR$" + "---");
              }
            }

            GF.SetValue(1, 8, devM.DevV.isRTC ? ActDataC.Demand.ClearTime.ToLocalTime().ToString() : "---");
          }

          QUADETOR.GUILib.TT.MyGridFunctions GFp = this.gcDp.Tag as QUADETOR.GUILib.TT.MyGridFunctions;
          QUADETOR.GUILib.TT.MyGridFunctions GFm = this.gcDm.Tag as QUADETOR.GUILib.TT.MyGridFunctions;
          SetGF(GFd, ActDataC.Demand.d);
          if (ActDataC.Demand.ie)
          {
            SetGF(GFp, ActDataC.Demand.dp);
            SetGF(GFm, ActDataC.Demand.dm);
          }
        }
      }
    }
  }
}
