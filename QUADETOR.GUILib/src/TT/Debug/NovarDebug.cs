/*
 * Polls one device through devM, draws the latest sample on per-step and summary labels, and
 * records switching events for later replay and export. Each tick runs ActNewData, which calls
 * Update2 to fetch the cached configuration if needed, draw the sample and hand it back through
 * debugA. It then feeds debugA to the open NovDItem at the end of listN. Closed events become
 * pairs of list rows, and the selection handler maps those rows back to listN and redraws the
 * stored samples through Update2. ctype is shared: Update2 reads its CLVal, and bset_Click writes
 * the edited text boxes back into it and sends it to the device.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using DevExpress.Utils;
using DevExpress.Tutorials;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraReports.UI;
using ZedGraph;
using DevExpress.XtraWizard;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;

using QUADETOR.Structures;
using QUADETOR.Structures.Novar;
using QUADETOR.Lib;

namespace QUADETOR.GUILib.TT.Debug
{
  /// <summary>
  /// Diagnostic form for one controller. The timer polls live data every 5000 ms, groups switching
  /// events into From/To pairs, and lets the step values be edited and written back.
  /// </summary>
  public class NovarDebug : DevExpress.XtraEditors.XtraForm
  {
    /// <summary>
    /// Cached configuration objects filled by UpdateData. Update2 refetches all four when any of
    /// them is null.
    /// </summary>
    NovPstate state;
    NovPSType stype;
    NovPEESType eestype;
    /// <summary>
    /// Its CLVal table is indexed [column, step] in thousandths, with columns 0 to 2 summed per
    /// phase. Update2, bset_Click and bFiller_Click all share this one object.
    /// </summary>
    NovPCType ctype;
    /// <summary>
    /// The sample most recently drawn by Update2, or null after a call that drew nothing.
    /// ActNewData records it and bAOR_Click passes it on.
    /// </summary>
    NovPDebug debugA;
    /// <summary>
    /// Assigned by the owner after construction. UpdateData and the selection handler return early
    /// while it is null.
    /// </summary>
    public DeviceManager devM = null;
    private System.ComponentModel.IContainer components = null;
    private DevExpress.XtraEditors.PictureEdit pictureEdit1;
    private DevExpress.XtraEditors.LabelControl l1;
    private DevExpress.XtraEditors.LabelControl l2;
    private DevExpress.XtraEditors.LabelControl l3;
    private DevExpress.XtraEditors.LabelControl l6;
    private DevExpress.XtraEditors.LabelControl l5;
    private DevExpress.XtraEditors.LabelControl l4;
    private DevExpress.XtraEditors.LabelControl l9;
    private DevExpress.XtraEditors.LabelControl l8;
    private DevExpress.XtraEditors.LabelControl l7;
    private DevExpress.XtraEditors.LabelControl l12;
    private DevExpress.XtraEditors.LabelControl l11;
    private DevExpress.XtraEditors.LabelControl l10;
    private DevExpress.XtraEditors.LabelControl l15;
    private DevExpress.XtraEditors.LabelControl l14;
    private DevExpress.XtraEditors.LabelControl l13;
    private DevExpress.XtraEditors.LabelControl l18;
    private DevExpress.XtraEditors.LabelControl l17;
    private DevExpress.XtraEditors.LabelControl l16;
    private DevExpress.XtraEditors.LabelControl lkckmin;
    private DevExpress.XtraEditors.LabelControl lksum;
    private DevExpress.XtraEditors.LabelControl ln18;
    private DevExpress.XtraEditors.LabelControl ln17;
    private DevExpress.XtraEditors.LabelControl ln16;
    private DevExpress.XtraEditors.LabelControl ln15;
    private DevExpress.XtraEditors.LabelControl ln14;
    private DevExpress.XtraEditors.LabelControl ln13;
    private DevExpress.XtraEditors.LabelControl ln12;
    private DevExpress.XtraEditors.LabelControl ln11;
    private DevExpress.XtraEditors.LabelControl ln10;
    private DevExpress.XtraEditors.LabelControl ln9;
    private DevExpress.XtraEditors.LabelControl ln8;
    private DevExpress.XtraEditors.LabelControl ln7;
    private DevExpress.XtraEditors.LabelControl ln6;
    private DevExpress.XtraEditors.LabelControl ln5;
    private DevExpress.XtraEditors.LabelControl ln4;
    private DevExpress.XtraEditors.LabelControl ln3;
    private DevExpress.XtraEditors.LabelControl ln2;
    private DevExpress.XtraEditors.LabelControl ln1;
    private DevExpress.XtraEditors.LabelControl lt18;
    private DevExpress.XtraEditors.LabelControl lt17;
    private DevExpress.XtraEditors.LabelControl lt16;
    private DevExpress.XtraEditors.LabelControl lt15;
    private DevExpress.XtraEditors.LabelControl lt14;
    private DevExpress.XtraEditors.LabelControl lt13;
    private DevExpress.XtraEditors.LabelControl lt12;
    private DevExpress.XtraEditors.LabelControl lt11;
    private DevExpress.XtraEditors.LabelControl lt10;
    private DevExpress.XtraEditors.LabelControl lt9;
    private DevExpress.XtraEditors.LabelControl lt8;
    private DevExpress.XtraEditors.LabelControl lt7;
    private DevExpress.XtraEditors.LabelControl lt6;
    private DevExpress.XtraEditors.LabelControl lt5;
    private DevExpress.XtraEditors.LabelControl lt4;
    private DevExpress.XtraEditors.LabelControl lt3;
    private DevExpress.XtraEditors.LabelControl lt2;
    private DevExpress.XtraEditors.LabelControl lt1;
    private DevExpress.XtraEditors.LabelControl lfiact;
    private DevExpress.XtraEditors.LabelControl lfibw;
    private DevExpress.XtraEditors.LabelControl lfides;
    private DevExpress.XtraEditors.LabelControl lqact;
    private DevExpress.XtraEditors.LabelControl lqbw;
    private DevExpress.XtraEditors.LabelControl lqdes;
    private DevExpress.XtraEditors.LabelControl lreg;
    private DevExpress.XtraEditors.LabelControl ldqact;
    private DevExpress.XtraEditors.SimpleButton bR;
    private DevExpress.XtraEditors.LabelControl lstate;
    private DevExpress.XtraEditors.LabelControl lalarm;
    private DevExpress.XtraEditors.ListBoxControl listBoxControl1;
    private DevExpress.XtraEditors.SimpleButton bCLear;
    private System.Windows.Forms.Timer timer1;
    private DevExpress.XtraEditors.LabelControl lQnov;
    private DevExpress.XtraEditors.SimpleButton bSave;
    private System.Windows.Forms.TextBox tk1;
    private System.Windows.Forms.TextBox tk2;
    private System.Windows.Forms.TextBox tk3;
    private System.Windows.Forms.TextBox tk6;
    private System.Windows.Forms.TextBox tk5;
    private System.Windows.Forms.TextBox tk4;
    private System.Windows.Forms.TextBox tk9;
    private System.Windows.Forms.TextBox tk8;
    private System.Windows.Forms.TextBox tk7;
    private System.Windows.Forms.TextBox tk12;
    private System.Windows.Forms.TextBox tk11;
    private System.Windows.Forms.TextBox tk10;
    private System.Windows.Forms.TextBox tk15;
    private System.Windows.Forms.TextBox tk14;
    private System.Windows.Forms.TextBox tk13;
    private System.Windows.Forms.TextBox tk18;
    private System.Windows.Forms.TextBox tk17;
    private System.Windows.Forms.TextBox tk16;
    private DevExpress.XtraEditors.SimpleButton bset;
    private DevExpress.XtraEditors.SimpleButton bFiller;
    private DevExpress.XtraEditors.SimpleButton bAOR;
    /// <summary>
    /// Per-step controls, where index i is step i+1 and matches bit i of the BadSteps and
    /// Con_ActualSwitchState masks. The constructor fills them.
    /// </summary>
    LabelControl[] ls = new LabelControl[18];
    TextBox[] tk = new TextBox[18];
    LabelControl[] ln = new LabelControl[18];
    LabelControl[] lt = new LabelControl[18];
    List<NovPDebug> listD = new List<NovPDebug>();
    /// <summary>
    /// Events in order. Only the last one is still open, and list row 2+2n shows First of listN[n]
    /// while row 3+2n shows its Last.
    /// </summary>
    List<NovDItem> listN = new List<NovDItem>();
    /// <summary>
    /// One switching event. Before the switch state changes it keeps re-seeding on each sample.
    /// After a change it closes once a sample arrives more than 12 s after First.
    /// </summary>
    public class NovDItem
    {
      /// <summary>
      /// Until a change is seen, each new sample replaces this one, so it ends up as the last
      /// sample before the switch state moved.
      /// </summary>
      public NovPDebug First = null;
      /// <summary>
      /// Equals First until a change is latched. After that it is the newest sample.
      /// </summary>
      public NovPDebug Last = null;
      public bool Change = false;
      /// <summary>
      /// Returns true when the event is closed. With 5 s ticks, a change first seen at 10:00:05
      /// after a First of 10:00:00 closes at the 10:00:15 sample, which is 15 s past First.
      /// </summary>
      public bool Updated(NovPDebug data)
      {
        // A fresh item takes its first sample as both ends and never closes on it.
        if(First == null)
        {
          First = data;
          Last = data;
          return false;
        }
        // Change is latched. A later sample that matches First's state again does not clear it.
        if(First.Con_ActualSwitchState != data.Con_ActualSwitchState) Change = true;
        // With no change yet, both ends slide forward to the new sample.
        if(!Change)
        {
          First = data;
          Last = data;
          return false;
        }
        // Last keeps moving until the close, so the To row is the first sample more than 12 s past
        // First.
        Last = data;
        if((data.time-First.time).TotalSeconds>12)
          return true;
        return false;
      }
      /// <summary>
      /// One tab-separated row with the same 18 columns as the header in bSave_Click. fibw is
      /// written as half the band, and the IO column holds the switch state.
      /// </summary>
      public string GetString(NovPDebug data)
      {
        // The "From"/"To" label compares references. An open item with no change has First and
        // Last as the same object, so both of its rows read "From". Values in thousandths are
        // divided by 1000, so 1234 prints as 1.23. The final Replace turns any culture decimal
        // comma, and any comma in the time text, into a point.
        return ("" +
        data.time.ToString() + "\t" +
        (data==First?"From":"To") + "\t" +
        (data.ok?"":"F") + "\t" +
        (data.Qdest[0]/1000.0f).ToString("0.00") + "\t" +
        (data.Q[0]/1000.0f).ToString("0.00") + "\t" +
        (data.dQ[0]/1000.0f).ToString("0.00") + "\t" +
        (data.Qbw[0]/1000.0f).ToString("0.00") + "\t" +
        (data.Qnov[0]/1000.0f).ToString("0.00") + "\t" +
        (data.P[0]/1000.0f).ToString("0.00") + "\t" +
        data.fidest.ToString("0.00") + "\t" +
        data.fi[0].ToString("0.00") + "\t" +
        (data.fibw/2.0f).ToString("0.00") + "\t" +
        data.RegTime[0].ToString("0.00") + "\t" +
        "" + "\t" +
        "0x" + Zapamatuj.DecToHex(data.Alarm,4) + "\t" +
        ((float)data.Ckmin[0]/1000.0f).ToString("0.00") + "\t" +
        "0x" + Zapamatuj.DecToHex(data.Con_ActualSwitchState,4) + "\t" +
        data.State.ToString()
        ).Replace(",", ".");
      }
      /// <summary>
      /// Two lines, one per end, as used by bSave_Click.
      /// </summary>
      public override string ToString()
      {
        return GetString(First) + "\n" + GetString(Last);
      }
    }
    /// <summary>
    /// timer1 is enabled inside InitializeComponent, so ticks can start as soon as the form runs
    /// its message loop.
    /// </summary>
    public NovarDebug()
    {
      InitializeComponent();
      // This must follow InitializeComponent, because InitializeList fills listBoxControl1.
      Clear();
      // Binds the numbered designer controls into the arrays that Update2 indexes by step.
      ls[0]=l1;
      ls[1]=l2;
      ls[2]=l3;
      ls[3]=l4;
      ls[4]=l5;
      ls[5]=l6;
      ls[6]=l7;
      ls[7]=l8;
      ls[8]=l9;
      ls[9]=l10;
      ls[10]=l11;
      ls[11]=l12;
      ls[12]=l13;
      ls[13]=l14;
      ls[14]=l15;
      ls[15]=l16;
      ls[16]=l17;
      ls[17]=l18;
      tk[0]=tk1;
      tk[1]=tk2;
      tk[2]=tk3;
      tk[3]=tk4;
      tk[4]=tk5;
      tk[5]=tk6;
      tk[6]=tk7;
      tk[7]=tk8;
      tk[8]=tk9;
      tk[9]=tk10;
      tk[10]=tk11;
      tk[11]=tk12;
      tk[12]=tk13;
      tk[13]=tk14;
      tk[14]=tk15;
      tk[15]=tk16;
      tk[16]=tk17;
      tk[17]=tk18;
      ln[0]=ln1;
      ln[1]=ln2;
      ln[2]=ln3;
      ln[3]=ln4;
      ln[4]=ln5;
      ln[5]=ln6;
      ln[6]=ln7;
      ln[7]=ln8;
      ln[8]=ln9;
      ln[9]=ln10;
      ln[10]=ln11;
      ln[11]=ln12;
      ln[12]=ln13;
      ln[13]=ln14;
      ln[14]=ln15;
      ln[15]=ln16;
      ln[16]=ln17;
      ln[17]=ln18;
      lt[0]=lt1;
      lt[1]=lt2;
      lt[2]=lt3;
      lt[3]=lt4;
      lt[4]=lt5;
      lt[5]=lt6;
      lt[6]=lt7;
      lt[7]=lt8;
      lt[8]=lt9;
      lt[9]=lt10;
      lt[10]=lt11;
      lt[11]=lt12;
      lt[12]=lt13;
      lt[13]=lt14;
      lt[14]=lt15;
      lt[15]=lt16;
      lt[16]=lt17;
      lt[17]=lt18;
      // devM is still null here, so this returns at once. Update2 loads the data lazily on the
      // first poll.
      UpdateData();
    }

    /// <summary>
    /// Shows the live sample and feeds it to the last, open item in listN. listN always holds at
    /// least one item, so the last index is valid.
    /// </summary>
    public void ActNewData()
    {
      // Each call takes a fresh sample. Update2 handles a null result by drawing nothing.
      Update2(devM.GetData<NovPDebug>());
      // Update2 leaves debugA null when communication failed or no sample came, so nothing is
      // recorded.
      if(debugA==null) return;
      // Only the last item can close, so events never overlap.
      if(listN[listN.Count-1].Updated(debugA))
      {
        // Each closed event adds exactly two rows, First then Last. This keeps the row-to-event
        // mapping in the selection handler in step with listN.
        listBoxControl1.Items.Add(listN[listN.Count-1].First.time.ToString("dd.MM.yy   HH:mm:ss")+" FROM "+(listN[listN.Count-1].First.ok?"":"  -  F"));
        listBoxControl1.Items.Add(listN[listN.Count-1].Last.time.ToString("dd.MM.yy   HH:mm:ss")+"  TO  "+(listN[listN.Count-1].Last.ok?"":"  -  F"));
        // The new open item stays last, so listN keeps at least one item.
        var dt = new NovDItem();
        listN.Add(dt);
        // The closing sample seeds the next event, so no sample is lost between events.
        listN[listN.Count-1].Updated(debugA);
      }
    }
    /// <summary>
    /// Refetches the configuration first, so CLVal values changed on the device show on the next
    /// draw.
    /// </summary>
    private void bR_Click(object sender, EventArgs e)
    {
      UpdateData();
      // When "Act" is already selected, no change event fires, which is why ActNewData is called
      // explicitly as well.
      listBoxControl1.SelectedIndex=1;
      ActNewData();
    }
    /// <summary>
    /// Each GetData result may be null. Update2 checks all four and retries through this method.
    /// </summary>
    public void UpdateData()
    {
      if(devM==null) return;
      state = devM.GetData<NovPstate>();
      stype = devM.GetData<NovPSType>();
      eestype = devM.GetData<NovPEESType>();
      ctype = devM.GetData<NovPCType>();
    }

    /// <summary>
    /// Also mutates the passed sample: Qnov is recomputed, Alarm is masked and ok may be set.
    /// Replaying a history entry recomputes its Qnov from the current CLVal.
    /// </summary>
    public void Update2(NovPDebug debug)
    {
      // Cleared first, so any early return leaves no sample to record.
      debugA=null;
      // Loads lazily on first use and retries after an earlier failure.
      if((state==null)||(stype==null)||(eestype==null)||(ctype==null))
        UpdateData();
      if((state==null)||(stype==null)||(eestype==null)||(ctype==null))
      {
        // Shown on every call while any object is still missing, including every timer tick and
        // every history selection.
        AdvancedMessageBox.Show(global::Resources.GlobalTR.CommunicationError, global::Resources.GlobalTR.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
        return;
      }
      if(debug==null)
      {
        return;
      }
      // sr totals columns 0 to 2 of every step not marked bad, whatever its switch state. pr holds
      // one step's share.
      float sr = 0;
      float pr = 0;
      // Qnov is the sum of CLVal over the switched-on steps, per phase, in the same thousandths as
      // CLVal.
      debug.Qnov[0]=0;
      debug.Qnov[1]=0;
      debug.Qnov[2]=0;
      for(int i=0;i<18;i++)
      {
        // A bad step is left out of lksum, but it still adds to Qnov below when its switch bit is
        // set.
        if((debug.BadSteps&(((UInt32)1)<<i))!=0)
        {
          tk[i].Text="BAD";
        }
        else
        {
          // CLVal is stored in thousandths. For example, 2500+2500+2500 adds 7.50 to the total.
          pr = (ctype.CLVal[0,i] + ctype.CLVal[1,i] + ctype.CLVal[2,i])/1000.0f;
          sr += pr;
          // Six '|'-separated columns, with zeros shown empty. bset_Click parses this layout back
          // by position.
          tk[i].Text= (ctype.CLVal[0,i]==0?"":(ctype.CLVal[0,i]/1000.0f).ToString("0.00"))+"|"+(ctype.CLVal[1,i]==0?"":(ctype.CLVal[1,i]/1000.0f).ToString("0.00"))+"|"+(ctype.CLVal[2,i]==0?"":(ctype.CLVal[2,i]/1000.0f).ToString("0.00"))+"|"+(ctype.CLVal[3,i]==0?"":(ctype.CLVal[3,i]/1000.0f).ToString("0.00"))+"|"+(ctype.CLVal[4,i]==0?"":(ctype.CLVal[4,i]/1000.0f).ToString("0.00"))+"|"+(ctype.CLVal[5,i]==0?"":(ctype.CLVal[5,i]/1000.0f).ToString("0.00"));
        }
        // Bit i of the switch state marks step i+1 as on.
        if((debug.Con_ActualSwitchState&(((UInt32)1)<<i))!=0)
        {
          // The step label is hidden while its output bit is set.
          ls[i].Visible=false;
          debug.Qnov[0]+=ctype.CLVal[0,i];
          debug.Qnov[1]+=ctype.CLVal[1,i];
          debug.Qnov[2]+=ctype.CLVal[2,i];
        }
        else
          ls[i].Visible=true;
        // Switch counts and on-times are shown as raw numbers for every step, bad or not.
        ln[i].Text= debug.OutputSwitchNo[i].ToString();
        lt[i].Text = debug.OutputSwitchOnTime[i].ToString();
      }
      // sr is already in whole units, so it is not divided again.
      lksum.Text = sr.ToString("0.00");
      lkckmin.Text = string.Format("{0:0.00} , {1:0.00} , {2:0.00}",debug.Ckmin[0]/(float)1000.0,debug.Ckmin[1]/(float)1000.0,debug.Ckmin[2]/(float)1000.0);
      lfides.Text = debug.fidest.ToString("0.00");
      lfibw.Text = debug.fibw.ToString("0.00");
      lfiact.Text = string.Format("{0:0.00} , {1:0.00} , {2:0.00}",debug.fi[0],debug.fi[1],debug.fi[2]);
      // The power factor tolerance is half of fibw. For example, fidest 0.95 and fibw 0.04 turn
      // green for 0.93 to 0.97. Q uses the full Qbw instead.
      if(Math.Abs(debug.fi[0]-debug.fidest)<=debug.fibw/2)   lfiact.BackColor = Color.LightGreen;
      else lfiact.BackColor = Color.FromArgb(255,180,180);
      lqdes.Text = string.Format("{0:0.00} , {1:0.00} , {2:0.00}",debug.Qdest[0]/1000f,debug.Qdest[1]/1000f,debug.Qdest[2]/1000f);
      lqbw.Text = string.Format("{0:0.00} , {1:0.00} , {2:0.00}",debug.Qbw[0]/1000f,debug.Qbw[1]/1000f,debug.Qbw[2]/1000f);
      lqact.Text = string.Format("{0:0.00} , {1:0.00} , {2:0.00}",debug.Q[0]/1000f,debug.Q[1]/1000f,debug.Q[2]/1000f);
      // Only phase 0 is compared, although all three phases are shown.
      if(Math.Abs(debug.Q[0]-debug.Qdest[0])<=debug.Qbw[0])
      {
        lqact.BackColor = Color.LightGreen;
        // ok is set true when either Q or dQ is within band, and this method never clears it.
        debug.ok=true;
      }
      else lqact.BackColor = Color.FromArgb(255,180,180);
      ldqact.Text = string.Format("{0:0.00} , {1:0.00} , {2:0.00}",debug.dQ[0]/1000f,debug.dQ[1]/1000f,debug.dQ[2]/1000f);
      // dQ is compared against zero using the same phase 0 band as Q.
      if(Math.Abs(debug.dQ[0])<=debug.Qbw[0])
      {
        ldqact.BackColor = Color.LightGreen;
        debug.ok=true;
      }
      else ldqact.BackColor = Color.FromArgb(255,180,180);
      // Qnov was built from CLVal in the loop above, so a replayed sample shows the current table,
      // not the table at the time it was recorded.
      lQnov.Text = string.Format("{0:0.00} , {1:0.00} , {2:0.00}",debug.Qnov[0]/1000f,debug.Qnov[1]/1000f,debug.Qnov[2]/1000f);
      // 255 is shown as "---". The format items receive strings, so "0.00" has no effect on them.
      lreg.Text = string.Format("{0:0.00} , {1:0.00} , {2:0.00}",debug.RegTime[0]==255?"---":debug.RegTime[0].ToString("0.00"),debug.RegTime[1]==255?"---":debug.RegTime[1].ToString("0.00"),debug.RegTime[2]==255?"---":debug.RegTime[2].ToString("0.00"));
      // The top two bits are cleared before display and before the sample is stored, so the log
      // shows the masked value too.
      debug.Alarm &= 0x3fffffff;

      lalarm.Text = "0x"+Zapamatuj.DecToHex(debug.Alarm,4);
      if(debug.Alarm==0)			lalarm.BackColor = Color.LightGreen;
      else						lalarm.BackColor = Color.FromArgb(255,180,180);

      // A state not matched below shows its number and keeps the previous colour.
      lstate.Text = debug.State.ToString();
      // State is cast to NovPState for each comparison. The branches are exclusive and each one
      // sets its own text and colour.
      if(NovPState.StandBy == (NovPState)debug.State)
      {
        lstate.Text = "Stand By";
        lstate.BackColor = Color.FromArgb(255,180,180);
      }
      else if(NovPState.onAOR == (NovPState)debug.State)
      {
        lstate.Text = "AOR";
        lstate.BackColor = Color.FromArgb(255,180,180);
      }
      else if(NovPState.Auto == (NovPState)debug.State)
      {
        lstate.Text = "AUTO";
        lstate.BackColor = Color.LightGreen;
      }
      else if(NovPState.ManualStepsOnly == (NovPState)debug.State)
      {
        lstate.Text = "Manual S";
        lstate.BackColor = Color.FromArgb(255,180,180);
      }

      // Set only when every step above has finished, so a caller sees either a fully drawn,
      // mutated sample or null.
      debugA = debug;
    }

    /// <summary>
    /// Drops all recorded events and rows, including the open event.
    /// </summary>
    private void bCLear_Click(object sender, EventArgs e)
    {
      Clear();
    }
    public void Clear()
    {
      InitializeList();
    }
    /// <summary>
    /// Restores the fixed rows "Stop" and "Act" and one empty open event, which the index
    /// arithmetic in the selection handler relies on.
    /// </summary>
    public void InitializeList()
    {
      // The open event is discarded along with the others. The new empty item below starts a fresh
      // event on the next sample.
      listN.Clear();
      listD.Clear();
      listBoxControl1.Items.Clear();
      listBoxControl1.Items.Add("Stop");
      listBoxControl1.Items.Add("Act");
      var nd = new NovDItem();
      listN.Add(nd);
    }

    /// <summary>
    /// Runs every 5000 ms on the UI thread, so it never overlaps the click and selection handlers.
    /// </summary>
    private void timer1_Tick(object sender, EventArgs e)
    {
      ActNewData();
      // ActNewData has just drawn live data. Bouncing the selection through 2 forces
      // SelectedIndexChanged to redraw the chosen history entry.
      if(listBoxControl1.SelectedIndex>1)
      {
        int in1 = listBoxControl1.SelectedIndex;
        listBoxControl1.SelectedIndex=2;
        listBoxControl1.SelectedIndex=in1;
      }
    }

    /// <summary>
    /// Row 0 ("Stop") triggers no drawing here. Row 1 ("Act") draws and records a live sample.
    /// </summary>
    private void listBoxControl1_SelectedIndexChanged(object sender, EventArgs e)
    {
      if(devM==null) return;
      if(listBoxControl1.SelectedIndex==0) return;
      if(listBoxControl1.SelectedIndex==1)
      {
        ActNewData();
        return;
      }
      // Maps list rows back to events. For example, index 5 gives n=1 and an odd offset, so it
      // shows Last of the second event.
      int n = (listBoxControl1.SelectedIndex-2)/2;

      // n always addresses a closed event, because rows are added only when an event closes.
      var nd = listN[n];
      if((listBoxControl1.SelectedIndex-2)%2==0) Update2(nd.First);
      else Update2(nd.Last);
    }

    /// <summary>
    /// Writes a header and then two lines per event. If the dialog is cancelled, nothing is
    /// written.
    /// </summary>
    private void bSave_Click(object sender, EventArgs e)
    {
      var save = new SaveFileDialog();
      if(save.ShowDialog()!=DialogResult.OK){save.Dispose(); return;}
      // The file named in the dialog is created, or overwritten if it exists, with the default
      // encoding of StreamWriter.
      StreamWriter sw = new StreamWriter(save.FileName);

      // The blank column matches the empty field in NovDItem.GetString.
      string str1 = "Time"+"\t"+"Action"+"\t"+"Result"+"\t";
      str1 += "Qdest" + "\t" + "Q" + "\t" + "dQ" +"\t" + "Qbw" +"\t" + "Qnov" +"\t" + "P" +"\t" + "fidest" +"\t" + "fi" +"\t" + "fibw" +"\t" + "RegTime" +"\t";
      str1 += "" + "\t";
      str1 += "Alarm" + "\t" + "Ckmin" + "\t" + "IO" +"\t" + "State";

      sw.WriteLine(str1);
      // This includes the last, still-open event.
      for (int i = 0; i < listN.Count; i++)
      {
        // Only a fresh item with no sample yet is skipped.
        if (listN[i].First == null) continue;
        sw.WriteLine(listN[i].ToString());
      }
      
      sw.Close();
      save.Dispose();
    }

    /// <summary>
    /// Reads all 18 boxes into ctype.CLVal and then sends ctype in one SetData call.
    /// </summary>
    private void bset_Click(object sender, EventArgs e)
    {
      for(int i=0;i<18;i++)
      {
        try
        {
          // Each '|' part goes to CLVal[part, step] by position. A row that throws keeps the parts
          // already assigned before the failing part.
          string[] ss = tk[i].Text.Split('|');
          for(int it=0;it<ss.Length;it++)
          {
            // Converts back to thousandths, so "2.50" is stored as 2500. This is the reverse of
            // the display in Update2.
            float val = ss[it].ToFloat()*1000;
            ctype.CLVal[it,i]=val;
          }
        }
        catch
        {}
      }
      // This writes the whole ctype, including rows that failed to parse.
      devM.SetData(ctype);
    }

    /// <summary>
    /// Opens the filler dialog modally on the shared ctype. The boxes are then rebuilt from
    /// whatever ctype.CLVal holds after the dialog closes.
    /// </summary>
    private void bFiller_Click(object sender, EventArgs e)
    {
      NovarDebugFiller dbf = new NovarDebugFiller(ctype);
      dbf.ShowDialog();
      // A rebuilt box has three parts, so a later Set assigns only columns 0 to 2 for that step
      // and leaves columns 3 to 5 as they were.
      for(int i=0;i<18;i++)
      {
        // Only the first three columns are rebuilt here.
        tk[i].Text= (ctype.CLVal[0,i]==0?"":(ctype.CLVal[0,i]/1000.0f).ToString("0.00"))+"|"+(ctype.CLVal[1,i]==0?"":(ctype.CLVal[1,i]/1000.0f).ToString("0.00"))+"|"+(ctype.CLVal[2,i]==0?"":(ctype.CLVal[2,i]/1000.0f).ToString("0.00"));
      }
      dbf.Dispose();
    }

    /// <summary>
    /// Opens a non-modal window, and each click opens another one.
    /// </summary>
    private void bAOR_Click(object sender, EventArgs e)
    {
      NovarDebugAOR nd = new NovarDebugAOR();
      // This is the sample currently shown, and it may be null.
      nd.debugA=debugA;
      nd.Show();
    }

    /// <summary>
    /// components owns timer1, so disposing the form also disposes the timer and stops its ticks.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. It creates timer1 enabled at 5000 ms and wires the list box selection and
    /// all five button handlers.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NovarDebug));
      this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
      this.l1 = new DevExpress.XtraEditors.LabelControl();
      this.l2 = new DevExpress.XtraEditors.LabelControl();
      this.l3 = new DevExpress.XtraEditors.LabelControl();
      this.l6 = new DevExpress.XtraEditors.LabelControl();
      this.l5 = new DevExpress.XtraEditors.LabelControl();
      this.l4 = new DevExpress.XtraEditors.LabelControl();
      this.l9 = new DevExpress.XtraEditors.LabelControl();
      this.l8 = new DevExpress.XtraEditors.LabelControl();
      this.l7 = new DevExpress.XtraEditors.LabelControl();
      this.l12 = new DevExpress.XtraEditors.LabelControl();
      this.l11 = new DevExpress.XtraEditors.LabelControl();
      this.l10 = new DevExpress.XtraEditors.LabelControl();
      this.l15 = new DevExpress.XtraEditors.LabelControl();
      this.l14 = new DevExpress.XtraEditors.LabelControl();
      this.l13 = new DevExpress.XtraEditors.LabelControl();
      this.l18 = new DevExpress.XtraEditors.LabelControl();
      this.l17 = new DevExpress.XtraEditors.LabelControl();
      this.l16 = new DevExpress.XtraEditors.LabelControl();
      this.lkckmin = new DevExpress.XtraEditors.LabelControl();
      this.lksum = new DevExpress.XtraEditors.LabelControl();
      this.ln18 = new DevExpress.XtraEditors.LabelControl();
      this.ln17 = new DevExpress.XtraEditors.LabelControl();
      this.ln16 = new DevExpress.XtraEditors.LabelControl();
      this.ln15 = new DevExpress.XtraEditors.LabelControl();
      this.ln14 = new DevExpress.XtraEditors.LabelControl();
      this.ln13 = new DevExpress.XtraEditors.LabelControl();
      this.ln12 = new DevExpress.XtraEditors.LabelControl();
      this.ln11 = new DevExpress.XtraEditors.LabelControl();
      this.ln10 = new DevExpress.XtraEditors.LabelControl();
      this.ln9 = new DevExpress.XtraEditors.LabelControl();
      this.ln8 = new DevExpress.XtraEditors.LabelControl();
      this.ln7 = new DevExpress.XtraEditors.LabelControl();
      this.ln6 = new DevExpress.XtraEditors.LabelControl();
      this.ln5 = new DevExpress.XtraEditors.LabelControl();
      this.ln4 = new DevExpress.XtraEditors.LabelControl();
      this.ln3 = new DevExpress.XtraEditors.LabelControl();
      this.ln2 = new DevExpress.XtraEditors.LabelControl();
      this.ln1 = new DevExpress.XtraEditors.LabelControl();
      this.lt18 = new DevExpress.XtraEditors.LabelControl();
      this.lt17 = new DevExpress.XtraEditors.LabelControl();
      this.lt16 = new DevExpress.XtraEditors.LabelControl();
      this.lt15 = new DevExpress.XtraEditors.LabelControl();
      this.lt14 = new DevExpress.XtraEditors.LabelControl();
      this.lt13 = new DevExpress.XtraEditors.LabelControl();
      this.lt12 = new DevExpress.XtraEditors.LabelControl();
      this.lt11 = new DevExpress.XtraEditors.LabelControl();
      this.lt10 = new DevExpress.XtraEditors.LabelControl();
      this.lt9 = new DevExpress.XtraEditors.LabelControl();
      this.lt8 = new DevExpress.XtraEditors.LabelControl();
      this.lt7 = new DevExpress.XtraEditors.LabelControl();
      this.lt6 = new DevExpress.XtraEditors.LabelControl();
      this.lt5 = new DevExpress.XtraEditors.LabelControl();
      this.lt4 = new DevExpress.XtraEditors.LabelControl();
      this.lt3 = new DevExpress.XtraEditors.LabelControl();
      this.lt2 = new DevExpress.XtraEditors.LabelControl();
      this.lt1 = new DevExpress.XtraEditors.LabelControl();
      this.lfiact = new DevExpress.XtraEditors.LabelControl();
      this.lfibw = new DevExpress.XtraEditors.LabelControl();
      this.lfides = new DevExpress.XtraEditors.LabelControl();
      this.lqact = new DevExpress.XtraEditors.LabelControl();
      this.lqbw = new DevExpress.XtraEditors.LabelControl();
      this.lqdes = new DevExpress.XtraEditors.LabelControl();
      this.lreg = new DevExpress.XtraEditors.LabelControl();
      this.ldqact = new DevExpress.XtraEditors.LabelControl();
      this.bR = new DevExpress.XtraEditors.SimpleButton();
      this.lstate = new DevExpress.XtraEditors.LabelControl();
      this.lalarm = new DevExpress.XtraEditors.LabelControl();
      this.listBoxControl1 = new DevExpress.XtraEditors.ListBoxControl();
      this.bCLear = new DevExpress.XtraEditors.SimpleButton();
      this.timer1 = new System.Windows.Forms.Timer(this.components);
      this.lQnov = new DevExpress.XtraEditors.LabelControl();
      this.bSave = new DevExpress.XtraEditors.SimpleButton();
      this.tk1 = new System.Windows.Forms.TextBox();
      this.tk2 = new System.Windows.Forms.TextBox();
      this.tk3 = new System.Windows.Forms.TextBox();
      this.tk6 = new System.Windows.Forms.TextBox();
      this.tk5 = new System.Windows.Forms.TextBox();
      this.tk4 = new System.Windows.Forms.TextBox();
      this.tk9 = new System.Windows.Forms.TextBox();
      this.tk8 = new System.Windows.Forms.TextBox();
      this.tk7 = new System.Windows.Forms.TextBox();
      this.tk12 = new System.Windows.Forms.TextBox();
      this.tk11 = new System.Windows.Forms.TextBox();
      this.tk10 = new System.Windows.Forms.TextBox();
      this.tk15 = new System.Windows.Forms.TextBox();
      this.tk14 = new System.Windows.Forms.TextBox();
      this.tk13 = new System.Windows.Forms.TextBox();
      this.tk18 = new System.Windows.Forms.TextBox();
      this.tk17 = new System.Windows.Forms.TextBox();
      this.tk16 = new System.Windows.Forms.TextBox();
      this.bset = new DevExpress.XtraEditors.SimpleButton();
      this.bFiller = new DevExpress.XtraEditors.SimpleButton();
      this.bAOR = new DevExpress.XtraEditors.SimpleButton();
      ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).BeginInit();
      this.SuspendLayout();
      // 
      // pictureEdit1
      // 
      this.pictureEdit1.EditValue = resources.GetObject("pictureEdit1.EditValue");
      this.pictureEdit1.Location = new System.Drawing.Point(2, 0);
      this.pictureEdit1.Name = "pictureEdit1";
      this.pictureEdit1.Properties.PictureAlignment = System.Drawing.ContentAlignment.TopLeft;
      this.pictureEdit1.Size = new System.Drawing.Size(649, 478);
      this.pictureEdit1.TabIndex = 0;
      // 
      // l1
      // 
      this.l1.Appearance.BackColor = System.Drawing.Color.White;
      this.l1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l1.Location = new System.Drawing.Point(48, 28);
      this.l1.Name = "l1";
      this.l1.Size = new System.Drawing.Size(22, 19);
      this.l1.TabIndex = 1;
      this.l1.Text = " ";
      // 
      // l2
      // 
      this.l2.Appearance.BackColor = System.Drawing.Color.White;
      this.l2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l2.Location = new System.Drawing.Point(48, 49);
      this.l2.Name = "l2";
      this.l2.Size = new System.Drawing.Size(22, 19);
      this.l2.TabIndex = 2;
      this.l2.Text = " ";
      // 
      // l3
      // 
      this.l3.Appearance.BackColor = System.Drawing.Color.White;
      this.l3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l3.Location = new System.Drawing.Point(48, 70);
      this.l3.Name = "l3";
      this.l3.Size = new System.Drawing.Size(22, 19);
      this.l3.TabIndex = 3;
      this.l3.Text = " ";
      // 
      // l6
      // 
      this.l6.Appearance.BackColor = System.Drawing.Color.White;
      this.l6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l6.Location = new System.Drawing.Point(48, 136);
      this.l6.Name = "l6";
      this.l6.Size = new System.Drawing.Size(22, 19);
      this.l6.TabIndex = 6;
      this.l6.Text = " ";
      // 
      // l5
      // 
      this.l5.Appearance.BackColor = System.Drawing.Color.White;
      this.l5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l5.Location = new System.Drawing.Point(48, 115);
      this.l5.Name = "l5";
      this.l5.Size = new System.Drawing.Size(22, 19);
      this.l5.TabIndex = 5;
      this.l5.Text = " ";
      // 
      // l4
      // 
      this.l4.Appearance.BackColor = System.Drawing.Color.White;
      this.l4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l4.Location = new System.Drawing.Point(48, 94);
      this.l4.Name = "l4";
      this.l4.Size = new System.Drawing.Size(22, 19);
      this.l4.TabIndex = 4;
      this.l4.Text = " ";
      // 
      // l9
      // 
      this.l9.Appearance.BackColor = System.Drawing.Color.White;
      this.l9.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l9.Location = new System.Drawing.Point(48, 201);
      this.l9.Name = "l9";
      this.l9.Size = new System.Drawing.Size(22, 19);
      this.l9.TabIndex = 9;
      this.l9.Text = " ";
      // 
      // l8
      // 
      this.l8.Appearance.BackColor = System.Drawing.Color.White;
      this.l8.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l8.Location = new System.Drawing.Point(48, 180);
      this.l8.Name = "l8";
      this.l8.Size = new System.Drawing.Size(22, 19);
      this.l8.TabIndex = 8;
      this.l8.Text = " ";
      // 
      // l7
      // 
      this.l7.Appearance.BackColor = System.Drawing.Color.White;
      this.l7.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l7.Location = new System.Drawing.Point(48, 159);
      this.l7.Name = "l7";
      this.l7.Size = new System.Drawing.Size(22, 19);
      this.l7.TabIndex = 7;
      this.l7.Text = " ";
      // 
      // l12
      // 
      this.l12.Appearance.BackColor = System.Drawing.Color.White;
      this.l12.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l12.Location = new System.Drawing.Point(48, 268);
      this.l12.Name = "l12";
      this.l12.Size = new System.Drawing.Size(22, 19);
      this.l12.TabIndex = 12;
      this.l12.Text = " ";
      // 
      // l11
      // 
      this.l11.Appearance.BackColor = System.Drawing.Color.White;
      this.l11.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l11.Location = new System.Drawing.Point(48, 247);
      this.l11.Name = "l11";
      this.l11.Size = new System.Drawing.Size(22, 19);
      this.l11.TabIndex = 11;
      this.l11.Text = " ";
      // 
      // l10
      // 
      this.l10.Appearance.BackColor = System.Drawing.Color.White;
      this.l10.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l10.Location = new System.Drawing.Point(48, 226);
      this.l10.Name = "l10";
      this.l10.Size = new System.Drawing.Size(22, 19);
      this.l10.TabIndex = 10;
      this.l10.Text = " ";
      // 
      // l15
      // 
      this.l15.Appearance.BackColor = System.Drawing.Color.White;
      this.l15.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l15.Location = new System.Drawing.Point(48, 334);
      this.l15.Name = "l15";
      this.l15.Size = new System.Drawing.Size(22, 19);
      this.l15.TabIndex = 15;
      this.l15.Text = " ";
      // 
      // l14
      // 
      this.l14.Appearance.BackColor = System.Drawing.Color.White;
      this.l14.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l14.Location = new System.Drawing.Point(48, 313);
      this.l14.Name = "l14";
      this.l14.Size = new System.Drawing.Size(22, 19);
      this.l14.TabIndex = 14;
      this.l14.Text = " ";
      // 
      // l13
      // 
      this.l13.Appearance.BackColor = System.Drawing.Color.White;
      this.l13.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l13.Location = new System.Drawing.Point(48, 292);
      this.l13.Name = "l13";
      this.l13.Size = new System.Drawing.Size(22, 19);
      this.l13.TabIndex = 13;
      this.l13.Text = " ";
      // 
      // l18
      // 
      this.l18.Appearance.BackColor = System.Drawing.Color.White;
      this.l18.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l18.Location = new System.Drawing.Point(48, 400);
      this.l18.Name = "l18";
      this.l18.Size = new System.Drawing.Size(22, 19);
      this.l18.TabIndex = 18;
      this.l18.Text = " ";
      // 
      // l17
      // 
      this.l17.Appearance.BackColor = System.Drawing.Color.White;
      this.l17.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l17.Location = new System.Drawing.Point(48, 379);
      this.l17.Name = "l17";
      this.l17.Size = new System.Drawing.Size(22, 19);
      this.l17.TabIndex = 17;
      this.l17.Text = " ";
      // 
      // l16
      // 
      this.l16.Appearance.BackColor = System.Drawing.Color.White;
      this.l16.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.l16.Location = new System.Drawing.Point(48, 358);
      this.l16.Name = "l16";
      this.l16.Size = new System.Drawing.Size(22, 19);
      this.l16.TabIndex = 16;
      this.l16.Text = " ";
      // 
      // lkckmin
      // 
      this.lkckmin.Appearance.BackColor = System.Drawing.Color.White;
      this.lkckmin.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lkckmin.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lkckmin.Location = new System.Drawing.Point(179, 451);
      this.lkckmin.Name = "lkckmin";
      this.lkckmin.Size = new System.Drawing.Size(194, 19);
      this.lkckmin.TabIndex = 38;
      this.lkckmin.Text = "0";
      // 
      // lksum
      // 
      this.lksum.Appearance.BackColor = System.Drawing.Color.White;
      this.lksum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lksum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lksum.Location = new System.Drawing.Point(179, 430);
      this.lksum.Name = "lksum";
      this.lksum.Size = new System.Drawing.Size(194, 19);
      this.lksum.TabIndex = 37;
      this.lksum.Text = "0";
      // 
      // ln18
      // 
      this.ln18.Appearance.BackColor = System.Drawing.Color.White;
      this.ln18.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln18.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln18.Location = new System.Drawing.Point(291, 401);
      this.ln18.Name = "ln18";
      this.ln18.Size = new System.Drawing.Size(34, 19);
      this.ln18.TabIndex = 56;
      this.ln18.Text = "0";
      // 
      // ln17
      // 
      this.ln17.Appearance.BackColor = System.Drawing.Color.White;
      this.ln17.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln17.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln17.Location = new System.Drawing.Point(291, 380);
      this.ln17.Name = "ln17";
      this.ln17.Size = new System.Drawing.Size(34, 19);
      this.ln17.TabIndex = 55;
      this.ln17.Text = "0";
      // 
      // ln16
      // 
      this.ln16.Appearance.BackColor = System.Drawing.Color.White;
      this.ln16.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln16.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln16.Location = new System.Drawing.Point(291, 359);
      this.ln16.Name = "ln16";
      this.ln16.Size = new System.Drawing.Size(34, 19);
      this.ln16.TabIndex = 54;
      this.ln16.Text = "0";
      // 
      // ln15
      // 
      this.ln15.Appearance.BackColor = System.Drawing.Color.White;
      this.ln15.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln15.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln15.Location = new System.Drawing.Point(291, 334);
      this.ln15.Name = "ln15";
      this.ln15.Size = new System.Drawing.Size(34, 19);
      this.ln15.TabIndex = 53;
      this.ln15.Text = "0";
      // 
      // ln14
      // 
      this.ln14.Appearance.BackColor = System.Drawing.Color.White;
      this.ln14.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln14.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln14.Location = new System.Drawing.Point(291, 313);
      this.ln14.Name = "ln14";
      this.ln14.Size = new System.Drawing.Size(34, 19);
      this.ln14.TabIndex = 52;
      this.ln14.Text = "0";
      // 
      // ln13
      // 
      this.ln13.Appearance.BackColor = System.Drawing.Color.White;
      this.ln13.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln13.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln13.Location = new System.Drawing.Point(291, 292);
      this.ln13.Name = "ln13";
      this.ln13.Size = new System.Drawing.Size(34, 19);
      this.ln13.TabIndex = 51;
      this.ln13.Text = "0";
      // 
      // ln12
      // 
      this.ln12.Appearance.BackColor = System.Drawing.Color.White;
      this.ln12.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln12.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln12.Location = new System.Drawing.Point(291, 270);
      this.ln12.Name = "ln12";
      this.ln12.Size = new System.Drawing.Size(34, 19);
      this.ln12.TabIndex = 50;
      this.ln12.Text = "0";
      // 
      // ln11
      // 
      this.ln11.Appearance.BackColor = System.Drawing.Color.White;
      this.ln11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln11.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln11.Location = new System.Drawing.Point(291, 249);
      this.ln11.Name = "ln11";
      this.ln11.Size = new System.Drawing.Size(34, 19);
      this.ln11.TabIndex = 49;
      this.ln11.Text = "0";
      // 
      // ln10
      // 
      this.ln10.Appearance.BackColor = System.Drawing.Color.White;
      this.ln10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln10.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln10.Location = new System.Drawing.Point(291, 228);
      this.ln10.Name = "ln10";
      this.ln10.Size = new System.Drawing.Size(34, 19);
      this.ln10.TabIndex = 48;
      this.ln10.Text = "0";
      // 
      // ln9
      // 
      this.ln9.Appearance.BackColor = System.Drawing.Color.White;
      this.ln9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln9.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln9.Location = new System.Drawing.Point(291, 203);
      this.ln9.Name = "ln9";
      this.ln9.Size = new System.Drawing.Size(34, 19);
      this.ln9.TabIndex = 47;
      this.ln9.Text = "0";
      // 
      // ln8
      // 
      this.ln8.Appearance.BackColor = System.Drawing.Color.White;
      this.ln8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln8.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln8.Location = new System.Drawing.Point(291, 182);
      this.ln8.Name = "ln8";
      this.ln8.Size = new System.Drawing.Size(34, 19);
      this.ln8.TabIndex = 46;
      this.ln8.Text = "0";
      // 
      // ln7
      // 
      this.ln7.Appearance.BackColor = System.Drawing.Color.White;
      this.ln7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln7.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln7.Location = new System.Drawing.Point(291, 161);
      this.ln7.Name = "ln7";
      this.ln7.Size = new System.Drawing.Size(34, 19);
      this.ln7.TabIndex = 45;
      this.ln7.Text = "0";
      // 
      // ln6
      // 
      this.ln6.Appearance.BackColor = System.Drawing.Color.White;
      this.ln6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln6.Location = new System.Drawing.Point(291, 136);
      this.ln6.Name = "ln6";
      this.ln6.Size = new System.Drawing.Size(34, 19);
      this.ln6.TabIndex = 44;
      this.ln6.Text = "0";
      // 
      // ln5
      // 
      this.ln5.Appearance.BackColor = System.Drawing.Color.White;
      this.ln5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln5.Location = new System.Drawing.Point(291, 115);
      this.ln5.Name = "ln5";
      this.ln5.Size = new System.Drawing.Size(34, 19);
      this.ln5.TabIndex = 43;
      this.ln5.Text = "0";
      // 
      // ln4
      // 
      this.ln4.Appearance.BackColor = System.Drawing.Color.White;
      this.ln4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln4.Location = new System.Drawing.Point(291, 94);
      this.ln4.Name = "ln4";
      this.ln4.Size = new System.Drawing.Size(34, 19);
      this.ln4.TabIndex = 42;
      this.ln4.Text = "0";
      // 
      // ln3
      // 
      this.ln3.Appearance.BackColor = System.Drawing.Color.White;
      this.ln3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln3.Location = new System.Drawing.Point(291, 70);
      this.ln3.Name = "ln3";
      this.ln3.Size = new System.Drawing.Size(34, 19);
      this.ln3.TabIndex = 41;
      this.ln3.Text = "0";
      // 
      // ln2
      // 
      this.ln2.Appearance.BackColor = System.Drawing.Color.White;
      this.ln2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln2.Location = new System.Drawing.Point(291, 49);
      this.ln2.Name = "ln2";
      this.ln2.Size = new System.Drawing.Size(34, 19);
      this.ln2.TabIndex = 40;
      this.ln2.Text = "0";
      // 
      // ln1
      // 
      this.ln1.Appearance.BackColor = System.Drawing.Color.White;
      this.ln1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ln1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ln1.Location = new System.Drawing.Point(291, 28);
      this.ln1.Name = "ln1";
      this.ln1.Size = new System.Drawing.Size(34, 19);
      this.ln1.TabIndex = 39;
      this.ln1.Text = "0";
      // 
      // lt18
      // 
      this.lt18.Appearance.BackColor = System.Drawing.Color.White;
      this.lt18.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt18.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt18.Location = new System.Drawing.Point(331, 401);
      this.lt18.Name = "lt18";
      this.lt18.Size = new System.Drawing.Size(42, 19);
      this.lt18.TabIndex = 74;
      this.lt18.Text = "0";
      // 
      // lt17
      // 
      this.lt17.Appearance.BackColor = System.Drawing.Color.White;
      this.lt17.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt17.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt17.Location = new System.Drawing.Point(331, 380);
      this.lt17.Name = "lt17";
      this.lt17.Size = new System.Drawing.Size(42, 19);
      this.lt17.TabIndex = 73;
      this.lt17.Text = "0";
      // 
      // lt16
      // 
      this.lt16.Appearance.BackColor = System.Drawing.Color.White;
      this.lt16.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt16.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt16.Location = new System.Drawing.Point(331, 359);
      this.lt16.Name = "lt16";
      this.lt16.Size = new System.Drawing.Size(42, 19);
      this.lt16.TabIndex = 72;
      this.lt16.Text = "0";
      // 
      // lt15
      // 
      this.lt15.Appearance.BackColor = System.Drawing.Color.White;
      this.lt15.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt15.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt15.Location = new System.Drawing.Point(331, 334);
      this.lt15.Name = "lt15";
      this.lt15.Size = new System.Drawing.Size(42, 19);
      this.lt15.TabIndex = 71;
      this.lt15.Text = "0";
      // 
      // lt14
      // 
      this.lt14.Appearance.BackColor = System.Drawing.Color.White;
      this.lt14.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt14.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt14.Location = new System.Drawing.Point(331, 313);
      this.lt14.Name = "lt14";
      this.lt14.Size = new System.Drawing.Size(42, 19);
      this.lt14.TabIndex = 70;
      this.lt14.Text = "0";
      // 
      // lt13
      // 
      this.lt13.Appearance.BackColor = System.Drawing.Color.White;
      this.lt13.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt13.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt13.Location = new System.Drawing.Point(331, 292);
      this.lt13.Name = "lt13";
      this.lt13.Size = new System.Drawing.Size(42, 19);
      this.lt13.TabIndex = 69;
      this.lt13.Text = "0";
      // 
      // lt12
      // 
      this.lt12.Appearance.BackColor = System.Drawing.Color.White;
      this.lt12.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt12.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt12.Location = new System.Drawing.Point(331, 270);
      this.lt12.Name = "lt12";
      this.lt12.Size = new System.Drawing.Size(42, 19);
      this.lt12.TabIndex = 68;
      this.lt12.Text = "0";
      // 
      // lt11
      // 
      this.lt11.Appearance.BackColor = System.Drawing.Color.White;
      this.lt11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt11.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt11.Location = new System.Drawing.Point(331, 249);
      this.lt11.Name = "lt11";
      this.lt11.Size = new System.Drawing.Size(42, 19);
      this.lt11.TabIndex = 67;
      this.lt11.Text = "0";
      // 
      // lt10
      // 
      this.lt10.Appearance.BackColor = System.Drawing.Color.White;
      this.lt10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt10.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt10.Location = new System.Drawing.Point(331, 228);
      this.lt10.Name = "lt10";
      this.lt10.Size = new System.Drawing.Size(42, 19);
      this.lt10.TabIndex = 66;
      this.lt10.Text = "0";
      // 
      // lt9
      // 
      this.lt9.Appearance.BackColor = System.Drawing.Color.White;
      this.lt9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt9.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt9.Location = new System.Drawing.Point(331, 203);
      this.lt9.Name = "lt9";
      this.lt9.Size = new System.Drawing.Size(42, 19);
      this.lt9.TabIndex = 65;
      this.lt9.Text = "0";
      // 
      // lt8
      // 
      this.lt8.Appearance.BackColor = System.Drawing.Color.White;
      this.lt8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt8.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt8.Location = new System.Drawing.Point(331, 182);
      this.lt8.Name = "lt8";
      this.lt8.Size = new System.Drawing.Size(42, 19);
      this.lt8.TabIndex = 64;
      this.lt8.Text = "0";
      // 
      // lt7
      // 
      this.lt7.Appearance.BackColor = System.Drawing.Color.White;
      this.lt7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt7.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt7.Location = new System.Drawing.Point(331, 161);
      this.lt7.Name = "lt7";
      this.lt7.Size = new System.Drawing.Size(42, 19);
      this.lt7.TabIndex = 63;
      this.lt7.Text = "0";
      // 
      // lt6
      // 
      this.lt6.Appearance.BackColor = System.Drawing.Color.White;
      this.lt6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt6.Location = new System.Drawing.Point(331, 136);
      this.lt6.Name = "lt6";
      this.lt6.Size = new System.Drawing.Size(42, 19);
      this.lt6.TabIndex = 62;
      this.lt6.Text = "0";
      // 
      // lt5
      // 
      this.lt5.Appearance.BackColor = System.Drawing.Color.White;
      this.lt5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt5.Location = new System.Drawing.Point(331, 115);
      this.lt5.Name = "lt5";
      this.lt5.Size = new System.Drawing.Size(42, 19);
      this.lt5.TabIndex = 61;
      this.lt5.Text = "0";
      // 
      // lt4
      // 
      this.lt4.Appearance.BackColor = System.Drawing.Color.White;
      this.lt4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt4.Location = new System.Drawing.Point(331, 94);
      this.lt4.Name = "lt4";
      this.lt4.Size = new System.Drawing.Size(42, 19);
      this.lt4.TabIndex = 60;
      this.lt4.Text = "0";
      // 
      // lt3
      // 
      this.lt3.Appearance.BackColor = System.Drawing.Color.White;
      this.lt3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt3.Location = new System.Drawing.Point(331, 70);
      this.lt3.Name = "lt3";
      this.lt3.Size = new System.Drawing.Size(42, 19);
      this.lt3.TabIndex = 59;
      this.lt3.Text = "0";
      // 
      // lt2
      // 
      this.lt2.Appearance.BackColor = System.Drawing.Color.White;
      this.lt2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt2.Location = new System.Drawing.Point(331, 49);
      this.lt2.Name = "lt2";
      this.lt2.Size = new System.Drawing.Size(42, 19);
      this.lt2.TabIndex = 58;
      this.lt2.Text = "0";
      // 
      // lt1
      // 
      this.lt1.Appearance.BackColor = System.Drawing.Color.White;
      this.lt1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lt1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lt1.Location = new System.Drawing.Point(331, 28);
      this.lt1.Name = "lt1";
      this.lt1.Size = new System.Drawing.Size(42, 19);
      this.lt1.TabIndex = 57;
      this.lt1.Text = "0";
      // 
      // lfiact
      // 
      this.lfiact.Appearance.BackColor = System.Drawing.Color.White;
      this.lfiact.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lfiact.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lfiact.Location = new System.Drawing.Point(479, 74);
      this.lfiact.Name = "lfiact";
      this.lfiact.Size = new System.Drawing.Size(156, 19);
      this.lfiact.TabIndex = 77;
      this.lfiact.Text = "0";
      // 
      // lfibw
      // 
      this.lfibw.Appearance.BackColor = System.Drawing.Color.White;
      this.lfibw.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lfibw.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lfibw.Location = new System.Drawing.Point(479, 52);
      this.lfibw.Name = "lfibw";
      this.lfibw.Size = new System.Drawing.Size(156, 19);
      this.lfibw.TabIndex = 76;
      this.lfibw.Text = "0";
      // 
      // lfides
      // 
      this.lfides.Appearance.BackColor = System.Drawing.Color.White;
      this.lfides.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lfides.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lfides.Location = new System.Drawing.Point(479, 30);
      this.lfides.Name = "lfides";
      this.lfides.Size = new System.Drawing.Size(156, 19);
      this.lfides.TabIndex = 75;
      this.lfides.Text = "0";
      // 
      // lqact
      // 
      this.lqact.Appearance.BackColor = System.Drawing.Color.White;
      this.lqact.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lqact.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lqact.Location = new System.Drawing.Point(479, 184);
      this.lqact.Name = "lqact";
      this.lqact.Size = new System.Drawing.Size(156, 19);
      this.lqact.TabIndex = 80;
      this.lqact.Text = "0";
      // 
      // lqbw
      // 
      this.lqbw.Appearance.BackColor = System.Drawing.Color.White;
      this.lqbw.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lqbw.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lqbw.Location = new System.Drawing.Point(479, 231);
      this.lqbw.Name = "lqbw";
      this.lqbw.Size = new System.Drawing.Size(156, 19);
      this.lqbw.TabIndex = 79;
      this.lqbw.Text = "0";
      // 
      // lqdes
      // 
      this.lqdes.Appearance.BackColor = System.Drawing.Color.White;
      this.lqdes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lqdes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lqdes.Location = new System.Drawing.Point(479, 162);
      this.lqdes.Name = "lqdes";
      this.lqdes.Size = new System.Drawing.Size(156, 19);
      this.lqdes.TabIndex = 78;
      this.lqdes.Text = "0";
      // 
      // lreg
      // 
      this.lreg.Appearance.BackColor = System.Drawing.Color.White;
      this.lreg.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lreg.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lreg.Location = new System.Drawing.Point(479, 320);
      this.lreg.Name = "lreg";
      this.lreg.Size = new System.Drawing.Size(156, 19);
      this.lreg.TabIndex = 82;
      this.lreg.Text = "0";
      // 
      // ldqact
      // 
      this.ldqact.Appearance.BackColor = System.Drawing.Color.White;
      this.ldqact.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ldqact.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.ldqact.Location = new System.Drawing.Point(479, 208);
      this.ldqact.Name = "ldqact";
      this.ldqact.Size = new System.Drawing.Size(156, 19);
      this.ldqact.TabIndex = 81;
      this.ldqact.Text = "0";
      // 
      // bR
      // 
      this.bR.Location = new System.Drawing.Point(930, 0);
      this.bR.Name = "bR";
      this.bR.Size = new System.Drawing.Size(75, 23);
      this.bR.TabIndex = 83;
      this.bR.Text = "Refresh";
      this.bR.Click += new System.EventHandler(this.bR_Click);
      // 
      // lstate
      // 
      this.lstate.Appearance.BackColor = System.Drawing.Color.White;
      this.lstate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lstate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lstate.Location = new System.Drawing.Point(479, 363);
      this.lstate.Name = "lstate";
      this.lstate.Size = new System.Drawing.Size(156, 19);
      this.lstate.TabIndex = 84;
      this.lstate.Text = "0";
      // 
      // lalarm
      // 
      this.lalarm.Appearance.BackColor = System.Drawing.Color.White;
      this.lalarm.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lalarm.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lalarm.Location = new System.Drawing.Point(479, 386);
      this.lalarm.Name = "lalarm";
      this.lalarm.Size = new System.Drawing.Size(156, 19);
      this.lalarm.TabIndex = 85;
      this.lalarm.Text = "0";
      // 
      // listBoxControl1
      // 
      this.listBoxControl1.Location = new System.Drawing.Point(657, 0);
      this.listBoxControl1.Name = "listBoxControl1";
      this.listBoxControl1.Size = new System.Drawing.Size(267, 478);
      this.listBoxControl1.TabIndex = 86;
      this.listBoxControl1.SelectedIndexChanged += new System.EventHandler(this.listBoxControl1_SelectedIndexChanged);
      // 
      // bCLear
      // 
      this.bCLear.Location = new System.Drawing.Point(930, 455);
      this.bCLear.Name = "bCLear";
      this.bCLear.Size = new System.Drawing.Size(75, 23);
      this.bCLear.TabIndex = 87;
      this.bCLear.Text = "Clear";
      this.bCLear.Click += new System.EventHandler(this.bCLear_Click);
      // 
      // timer1
      // 
      this.timer1.Enabled = true;
      this.timer1.Interval = 5000;
      this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
      // 
      // lQnov
      // 
      this.lQnov.Appearance.BackColor = System.Drawing.Color.White;
      this.lQnov.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.lQnov.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lQnov.Location = new System.Drawing.Point(479, 254);
      this.lQnov.Name = "lQnov";
      this.lQnov.Size = new System.Drawing.Size(156, 19);
      this.lQnov.TabIndex = 88;
      this.lQnov.Text = "0";
      // 
      // bSave
      // 
      this.bSave.Location = new System.Drawing.Point(930, 426);
      this.bSave.Name = "bSave";
      this.bSave.Size = new System.Drawing.Size(75, 23);
      this.bSave.TabIndex = 89;
      this.bSave.Text = "Save";
      this.bSave.Click += new System.EventHandler(this.bSave_Click);
      // 
      // tk1
      // 
      this.tk1.Location = new System.Drawing.Point(79, 30);
      this.tk1.Multiline = true;
      this.tk1.Name = "tk1";
      this.tk1.Size = new System.Drawing.Size(206, 18);
      this.tk1.TabIndex = 90;
      // 
      // tk2
      // 
      this.tk2.Location = new System.Drawing.Point(79, 50);
      this.tk2.Multiline = true;
      this.tk2.Name = "tk2";
      this.tk2.Size = new System.Drawing.Size(206, 18);
      this.tk2.TabIndex = 91;
      // 
      // tk3
      // 
      this.tk3.Location = new System.Drawing.Point(79, 71);
      this.tk3.Multiline = true;
      this.tk3.Name = "tk3";
      this.tk3.Size = new System.Drawing.Size(206, 18);
      this.tk3.TabIndex = 92;
      // 
      // tk6
      // 
      this.tk6.Location = new System.Drawing.Point(79, 136);
      this.tk6.Multiline = true;
      this.tk6.Name = "tk6";
      this.tk6.Size = new System.Drawing.Size(206, 18);
      this.tk6.TabIndex = 95;
      // 
      // tk5
      // 
      this.tk5.Location = new System.Drawing.Point(79, 115);
      this.tk5.Multiline = true;
      this.tk5.Name = "tk5";
      this.tk5.Size = new System.Drawing.Size(206, 18);
      this.tk5.TabIndex = 94;
      // 
      // tk4
      // 
      this.tk4.Location = new System.Drawing.Point(79, 95);
      this.tk4.Multiline = true;
      this.tk4.Name = "tk4";
      this.tk4.Size = new System.Drawing.Size(206, 18);
      this.tk4.TabIndex = 93;
      // 
      // tk9
      // 
      this.tk9.Location = new System.Drawing.Point(79, 202);
      this.tk9.Multiline = true;
      this.tk9.Name = "tk9";
      this.tk9.Size = new System.Drawing.Size(206, 18);
      this.tk9.TabIndex = 98;
      // 
      // tk8
      // 
      this.tk8.Location = new System.Drawing.Point(79, 181);
      this.tk8.Multiline = true;
      this.tk8.Name = "tk8";
      this.tk8.Size = new System.Drawing.Size(206, 18);
      this.tk8.TabIndex = 97;
      // 
      // tk7
      // 
      this.tk7.Location = new System.Drawing.Point(79, 161);
      this.tk7.Multiline = true;
      this.tk7.Name = "tk7";
      this.tk7.Size = new System.Drawing.Size(206, 18);
      this.tk7.TabIndex = 96;
      // 
      // tk12
      // 
      this.tk12.Location = new System.Drawing.Point(79, 269);
      this.tk12.Multiline = true;
      this.tk12.Name = "tk12";
      this.tk12.Size = new System.Drawing.Size(206, 18);
      this.tk12.TabIndex = 101;
      // 
      // tk11
      // 
      this.tk11.Location = new System.Drawing.Point(79, 248);
      this.tk11.Multiline = true;
      this.tk11.Name = "tk11";
      this.tk11.Size = new System.Drawing.Size(206, 18);
      this.tk11.TabIndex = 100;
      // 
      // tk10
      // 
      this.tk10.Location = new System.Drawing.Point(79, 228);
      this.tk10.Multiline = true;
      this.tk10.Name = "tk10";
      this.tk10.Size = new System.Drawing.Size(206, 18);
      this.tk10.TabIndex = 99;
      // 
      // tk15
      // 
      this.tk15.Location = new System.Drawing.Point(79, 334);
      this.tk15.Multiline = true;
      this.tk15.Name = "tk15";
      this.tk15.Size = new System.Drawing.Size(206, 18);
      this.tk15.TabIndex = 104;
      // 
      // tk14
      // 
      this.tk14.Location = new System.Drawing.Point(79, 313);
      this.tk14.Multiline = true;
      this.tk14.Name = "tk14";
      this.tk14.Size = new System.Drawing.Size(206, 18);
      this.tk14.TabIndex = 103;
      // 
      // tk13
      // 
      this.tk13.Location = new System.Drawing.Point(79, 293);
      this.tk13.Multiline = true;
      this.tk13.Name = "tk13";
      this.tk13.Size = new System.Drawing.Size(206, 18);
      this.tk13.TabIndex = 102;
      // 
      // tk18
      // 
      this.tk18.Location = new System.Drawing.Point(79, 401);
      this.tk18.Multiline = true;
      this.tk18.Name = "tk18";
      this.tk18.Size = new System.Drawing.Size(206, 18);
      this.tk18.TabIndex = 107;
      // 
      // tk17
      // 
      this.tk17.Location = new System.Drawing.Point(79, 380);
      this.tk17.Multiline = true;
      this.tk17.Name = "tk17";
      this.tk17.Size = new System.Drawing.Size(206, 18);
      this.tk17.TabIndex = 106;
      // 
      // tk16
      // 
      this.tk16.Location = new System.Drawing.Point(79, 360);
      this.tk16.Multiline = true;
      this.tk16.Name = "tk16";
      this.tk16.Size = new System.Drawing.Size(206, 18);
      this.tk16.TabIndex = 105;
      // 
      // bset
      // 
      this.bset.Location = new System.Drawing.Point(79, 449);
      this.bset.Name = "bset";
      this.bset.Size = new System.Drawing.Size(94, 18);
      this.bset.TabIndex = 108;
      this.bset.Text = "Set";
      this.bset.Click += new System.EventHandler(this.bset_Click);
      // 
      // bFiller
      // 
      this.bFiller.Location = new System.Drawing.Point(79, 426);
      this.bFiller.Name = "bFiller";
      this.bFiller.Size = new System.Drawing.Size(94, 18);
      this.bFiller.TabIndex = 109;
      this.bFiller.Text = "Filler";
      this.bFiller.Click += new System.EventHandler(this.bFiller_Click);
      // 
      // bAOR
      // 
      this.bAOR.Location = new System.Drawing.Point(930, 29);
      this.bAOR.Name = "bAOR";
      this.bAOR.Size = new System.Drawing.Size(75, 23);
      this.bAOR.TabIndex = 110;
      this.bAOR.Text = "AOR";
      this.bAOR.Click += new System.EventHandler(this.bAOR_Click);
      // 
      // NovarDebug
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1009, 482);
      this.Controls.Add(this.bAOR);
      this.Controls.Add(this.bFiller);
      this.Controls.Add(this.bset);
      this.Controls.Add(this.tk18);
      this.Controls.Add(this.tk17);
      this.Controls.Add(this.tk16);
      this.Controls.Add(this.tk15);
      this.Controls.Add(this.tk14);
      this.Controls.Add(this.tk13);
      this.Controls.Add(this.tk12);
      this.Controls.Add(this.tk11);
      this.Controls.Add(this.tk10);
      this.Controls.Add(this.tk9);
      this.Controls.Add(this.tk8);
      this.Controls.Add(this.tk7);
      this.Controls.Add(this.tk6);
      this.Controls.Add(this.tk5);
      this.Controls.Add(this.tk4);
      this.Controls.Add(this.tk3);
      this.Controls.Add(this.tk2);
      this.Controls.Add(this.tk1);
      this.Controls.Add(this.bSave);
      this.Controls.Add(this.lQnov);
      this.Controls.Add(this.bCLear);
      this.Controls.Add(this.listBoxControl1);
      this.Controls.Add(this.lalarm);
      this.Controls.Add(this.lstate);
      this.Controls.Add(this.bR);
      this.Controls.Add(this.lreg);
      this.Controls.Add(this.ldqact);
      this.Controls.Add(this.lqact);
      this.Controls.Add(this.lqbw);
      this.Controls.Add(this.lqdes);
      this.Controls.Add(this.lfiact);
      this.Controls.Add(this.lfibw);
      this.Controls.Add(this.lfides);
      this.Controls.Add(this.lt18);
      this.Controls.Add(this.lt17);
      this.Controls.Add(this.lt16);
      this.Controls.Add(this.lt15);
      this.Controls.Add(this.lt14);
      this.Controls.Add(this.lt13);
      this.Controls.Add(this.lt12);
      this.Controls.Add(this.lt11);
      this.Controls.Add(this.lt10);
      this.Controls.Add(this.lt9);
      this.Controls.Add(this.lt8);
      this.Controls.Add(this.lt7);
      this.Controls.Add(this.lt6);
      this.Controls.Add(this.lt5);
      this.Controls.Add(this.lt4);
      this.Controls.Add(this.lt3);
      this.Controls.Add(this.lt2);
      this.Controls.Add(this.lt1);
      this.Controls.Add(this.ln18);
      this.Controls.Add(this.ln17);
      this.Controls.Add(this.ln16);
      this.Controls.Add(this.ln15);
      this.Controls.Add(this.ln14);
      this.Controls.Add(this.ln13);
      this.Controls.Add(this.ln12);
      this.Controls.Add(this.ln11);
      this.Controls.Add(this.ln10);
      this.Controls.Add(this.ln9);
      this.Controls.Add(this.ln8);
      this.Controls.Add(this.ln7);
      this.Controls.Add(this.ln6);
      this.Controls.Add(this.ln5);
      this.Controls.Add(this.ln4);
      this.Controls.Add(this.ln3);
      this.Controls.Add(this.ln2);
      this.Controls.Add(this.ln1);
      this.Controls.Add(this.lkckmin);
      this.Controls.Add(this.lksum);
      this.Controls.Add(this.l18);
      this.Controls.Add(this.l17);
      this.Controls.Add(this.l16);
      this.Controls.Add(this.l15);
      this.Controls.Add(this.l14);
      this.Controls.Add(this.l13);
      this.Controls.Add(this.l12);
      this.Controls.Add(this.l11);
      this.Controls.Add(this.l10);
      this.Controls.Add(this.l9);
      this.Controls.Add(this.l8);
      this.Controls.Add(this.l7);
      this.Controls.Add(this.l6);
      this.Controls.Add(this.l5);
      this.Controls.Add(this.l4);
      this.Controls.Add(this.l3);
      this.Controls.Add(this.l2);
      this.Controls.Add(this.l1);
      this.Controls.Add(this.pictureEdit1);
      this.Name = "NovarDebug";
      this.Text = "NovarDebug";
      ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.listBoxControl1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
